using System;
using System.Collections.Generic;
using System.IO;

namespace NorreLix
{
    /// <summary>The file commands and script statements of TMQL.</summary>
    public partial class TMQLExecute
    {
        /// <summary>
        /// TMHSPLIT: one file per key value beside the input, the names line copied into each.
        /// ResultTable lists the files and their line counts.
        /// </summary>
        private void ExecuteHSplit(TMQLParser Statement)
        {
            TMConnection conn = Statement.Connection;
            TMHSplitTemp hSplit = new TMHSplitTemp(Statement);
            hSplit.ContainsHeader = conn.ColumnNamesInFirstLine;
            System.Text.Encoding encoding = conn.WriteEncoding();
            try
            {
                ScanLines(conn, null, null, delegate(string[] Values, string Line)
                {
                    // the names line is read when ScanLines opens the file
                    hSplit.Header = conn.NamesLine;
                    // Key values name the files, so FIX padding is cut off.
                    hSplit.GetStreamWriter(KeyRow(Statement, true), encoding).WriteLine(Line);
                    return true;
                });
            }
            finally
            {
                hSplit.CloseStreamWriters();
            }
            ResultTable = hSplit.FileComponents;
        }

        /// <summary>TMDEDUP: keeps the first line of each key and rewrites the file.</summary>
        private void ExecuteDeDup(TMQLParser Statement)
        {
            TMDeDupTemp deDup = new TMDeDupTemp(Statement);
            // a line whose key was seen before is removed, as DELETE removes the lines its WHERE matches
            RewriteFile(Statement.Connection, delegate(string[] Values) { return deDup.IsIn(KeyRow(Statement, false)); },
                delegate(string[] Values, string Line) { return null; });
        }

        /// <summary>TMVJOIN: appends the data lines of the second connection's file to the first's.</summary>
        private void ExecuteVJoin(TMQLParser Statement)
        {
            TMConnection target = Statement.Connection;
            TMConnection source = Statement.SecondConnection;
            if (target.Type.ToUpper() != source.Type.ToUpper() || target.ExpectedLineLength != source.ExpectedLineLength)
            {
                throw new ApplicationException("TMVJOIN: " + Statement.ConnectionPath + " and " + Statement.SecondConnectionPath + " differ in type or line length.");
            }
            using (StreamWriter sw = target.OpenAppend())
            {
                ScanLines(source, null, null, delegate(string[] Values, string Line)
                {
                    sw.WriteLine(Line);
                    return true;
                });
            }
        }

        /// <summary>
        /// TMKEEP: the field keeps only the characters of the base type read from BaseTypes.xml
        /// beside NorreLix.dll; FIX fields are padded back to their length when the line is built.
        /// </summary>
        private void ExecuteKeep(TMQLParser Statement)
        {
            // CodeBase, not Location: a shadow copy of the DLL has no BaseTypes.xml beside it.
            string typesFile = Path.Combine(Path.GetDirectoryName(new Uri(typeof(TMQLExecute).Assembly.CodeBase).LocalPath), "BaseTypes.xml");
            string chars = new BaseTypeControler().RetrieveValue(typesFile, Statement.BaseType);
            if (chars.Length == 0 || chars.StartsWith("ERROR:"))
            {
                throw new ApplicationException("TMKEEP: unknown base type " + Statement.BaseType + " in " + typesFile + ". " + chars);
            }
            // The filter of RetriveFixText is used on the whole field text.
            TMField keeper = new TMField();
            keeper.chrKeepBaseType = chars.ToCharArray();
            keeper.KeepIndex = 0;
            keeper.Start = 1;
            int fieldInd = Statement.Output.Item(0).INFieldInd;
            RewriteFile(Statement.Connection, null, delegate(string[] Values, string Line)
            {
                TMField field = Statement.Connection.FieldArray[fieldInd];
                keeper.Length = field.Text.Length;
                keeper.RetriveFixText(field.Text);
                field.Text = keeper.Text;
                return Statement.Connection.BuildLine();
            });
        }

        /// <summary>
        /// TMFILE COPY|MOVE|RENAME file INTO file, TMFILE DELETE file. COPY, MOVE and RENAME take
        /// the file's .tmc along when it exists and point it at the new file.
        /// </summary>
        private void ExecuteTMFile(TMQLParser Statement)
        {
            string verb = Statement.CommandParsed.CommandPlus.ToUpper();
            string fromFile = TMQLParser.FileArgument(Statement.CommandParsed.From.Trim());
            if (verb == "DELETE")
            {
                File.Delete(fromFile);
                return;
            }
            if (Statement.CommandParsed.Into == null)
            {
                throw new ApplicationException("TMFILE " + verb + ": INTO is missing.");
            }
            string intoFile = TMQLParser.FileArgument(Statement.CommandParsed.Into.Trim());
            // A new name alone renames the file in its own folder.
            if (verb == "RENAME" && Path.GetDirectoryName(intoFile) == string.Empty)
            {
                intoFile = Path.Combine(Path.GetDirectoryName(Path.GetFullPath(fromFile)), intoFile);
            }
            if (verb == "COPY")
            {
                File.Copy(fromFile, intoFile, true);
            }
            else if (verb == "MOVE" || verb == "RENAME")
            {
                if (File.Exists(intoFile))
                {
                    File.Delete(intoFile);
                }
                File.Move(fromFile, intoFile);
            }
            else
            {
                throw new ApplicationException("TMFILE: unknown action " + verb + ".");
            }
            // The .tmc sits beside the data file under the same name, as TMQLBatch backs it up.
            string fromTmc = Path.ChangeExtension(fromFile, ".tmc");
            if (File.Exists(fromTmc))
            {
                TMConnection tmc = new TMConnection();
                tmc.LoadProfile(fromTmc);
                tmc.ConnectionString = Path.GetFullPath(intoFile);
                tmc.SaveProfile(Path.ChangeExtension(intoFile, ".tmc"));
                if (verb != "COPY")
                {
                    File.Delete(fromTmc);
                }
            }
        }

        /// <summary>STRING|INT|... _name = value: declares a batch variable (the value without its quotes).</summary>
        private void ExecuteDeclare(TMQLParser Statement)
        {
            string value = Statement.Expression.Trim();
            if (value.Length > 1 && (value[0] == '\'' || value[0] == '"') && value[value.Length - 1] == value[0])
            {
                value = value.Substring(1, value.Length - 2);
            }
            BatchVariables.Add(Statement.VariableName, Statement.VariableType, BoolLiteral(Statement.VariableType, value));
        }

        /// <summary>_name = expr: gives a declared variable the value of the expression.</summary>
        private void ExecuteAssign(TMQLParser Statement)
        {
            string value = EvaluateText(Statement.Expression);
            BatchVariables.Update(Statement.VariableName, BoolLiteral(BatchVariables.VarType(Statement.VariableName), value));
        }

        /// <summary>REPORT expr: adds the value to BatchReport.</summary>
        private void ExecuteReport(TMQLParser Statement)
        {
            BatchReport.Add(EvaluateText(Statement.Expression));
        }

        /// <summary>
        /// ERROR expr [WHERE cond]: when the condition holds, or there is none, stops the batch;
        /// the text after ":&lt;!&gt;" is reported under CUSTOM.
        /// </summary>
        private void ExecuteError(TMQLParser Statement)
        {
            if (Statement.Where == null || EvaluateCondition(Statement.Where))
            {
                throw new ApplicationException("ERROR:<!>" + EvaluateText(Statement.Expression));
            }
        }

        /// <summary>The key field values of the line read last, in the order of Statement.Output.</summary>
        private static List<string> KeyRow(TMQLParser Statement, bool Trim)
        {
            List<string> keyRow = new List<string>();
            foreach (TMOutput op in Statement.Output)
            {
                string text = Statement.Connection.FieldArray[op.INFieldInd].Text;
                keyRow.Add(Trim ? text.Trim() : text);
            }
            return keyRow;
        }

        /// <summary>bool values are stored lower-case, so VariableDefinitions writes C#'s true/false.</summary>
        private static string BoolLiteral(string Type, string Value)
        {
            return Type.ToLower() == "bool" ? Value.Trim().ToLower() : Value;
        }
    }
}
