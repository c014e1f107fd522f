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
            Statistics.StartTime = DateTime.Now;
            TMConnection conn = Statement.Connection;
            TMHSplitTemp hSplit = new TMHSplitTemp(Statement);
            conn.Open(true);
            try
            {
                hSplit.ContainsHeader = conn.ColumnNamesInFirstLine;
                hSplit.Header = conn.NamesLine;
                while (conn.ReadNextLineParsed())
                {
                    if (SkipInvalid(conn))
                    {
                        continue;
                    }
                    // Key values name the files, so FIX padding is cut off.
                    List<string> keyRow = KeyRow(Statement, true);
                    hSplit.GetStreamWriter(keyRow, conn.WriteEncoding()).WriteLine(conn.CurrentLine);
                    Statistics.LinesProcessed++;
                }
            }
            finally
            {
                conn.Close();
                hSplit.CloseStreamWriters();
            }
            ResultTable = hSplit.FileComponents;
            Statistics.EndTime = DateTime.Now;
        }

        /// <summary>TMDEDUP: keeps the first line of each key and rewrites the file.</summary>
        private void ExecuteDeDup(TMQLParser Statement)
        {
            TMDeDupTemp deDup = new TMDeDupTemp(Statement);
            RewriteFile(Statement.Connection, delegate(TMConnection conn, StreamWriter sw)
            {
                if (deDup.IsIn(KeyRow(Statement, false)))
                {
                    Statistics.LinesProcessed++;
                }
                else
                {
                    sw.WriteLine(conn.CurrentLine);
                }
            });
        }

        /// <summary>TMVJOIN: appends the data lines of the second connection's file to the first's.</summary>
        private void ExecuteVJoin(TMQLParser Statement)
        {
            Statistics.StartTime = DateTime.Now;
            TMConnection target = Statement.Connection;
            TMConnection source = Statement.SecondConnection;
            if (target.Type.ToUpper() != source.Type.ToUpper() || target.ExpectedLineLength != source.ExpectedLineLength)
            {
                throw new ApplicationException("TMVJOIN: " + Statement.ConnectionPath + " and " + Statement.SecondConnectionPath + " differ in type or line length.");
            }
            source.Open(true);
            try
            {
                using (StreamWriter sw = target.OpenAppend())
                {
                    while (source.ReadNextLineParsed())
                    {
                        if (SkipInvalid(source))
                        {
                            continue;
                        }
                        sw.WriteLine(source.CurrentLine);
                        Statistics.LinesProcessed++;
                    }
                }
            }
            finally
            {
                source.Close();
            }
            Statistics.EndTime = DateTime.Now;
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
            RewriteFile(Statement.Connection, delegate(TMConnection conn, StreamWriter sw)
            {
                TMField field = conn.FieldArray[fieldInd];
                keeper.Length = field.Text.Length;
                keeper.RetriveFixText(field.Text);
                field.Text = keeper.Text;
                sw.WriteLine(conn.BuildLine());
                Statistics.LinesProcessed++;
            });
        }

        /// <summary>
        /// TMFILE COPY|MOVE|RENAME file INTO file, TMFILE DELETE file. COPY, MOVE and RENAME take
        /// the file's .tmc along when it exists and point it at the new file.
        /// </summary>
        private void ExecuteTMFile(TMQLParser Statement)
        {
            Statistics.StartTime = DateTime.Now;
            string verb = Statement.CommandParsed.CommandPlus.ToUpper();
            string fromFile = FileArgument(Statement.CommandParsed.From);
            if (verb == "DELETE")
            {
                File.Delete(fromFile);
                Statistics.EndTime = DateTime.Now;
                return;
            }
            if (Statement.CommandParsed.Into == null)
            {
                throw new ApplicationException("TMFILE " + verb + ": INTO is missing.");
            }
            string intoFile = FileArgument(Statement.CommandParsed.Into);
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
            string fromTmc = fromFile.Replace(new FileInfo(fromFile).Extension, "") + ".tmc";
            if (File.Exists(fromTmc))
            {
                TMConnection tmc = new TMConnection();
                tmc.LoadProfile(fromTmc);
                tmc.ConnectionString = Path.GetFullPath(intoFile);
                tmc.SaveProfile(intoFile.Replace(new FileInfo(intoFile).Extension, "") + ".tmc");
                if (verb != "COPY")
                {
                    File.Delete(fromTmc);
                }
            }
            Statistics.EndTime = DateTime.Now;
        }

        /// <summary>STRING|INT|... _name = value: declares a batch variable (the value without its quotes).</summary>
        private void ExecuteDeclare(TMQLParser Statement)
        {
            Statistics.StartTime = DateTime.Now;
            if (BatchVariables == null)
            {
                BatchVariables = new TMQLBatchVariables();
            }
            string value = Statement.Expression.Trim();
            if (value.Length > 1 && (value[0] == '\'' || value[0] == '"') && value[value.Length - 1] == value[0])
            {
                value = value.Substring(1, value.Length - 2);
            }
            BatchVariables.Add(Statement.VariableName, Statement.VariableType, BoolLiteral(Statement.VariableType, value));
            Statistics.EndTime = DateTime.Now;
        }

        /// <summary>_name = expr: gives a declared variable the value of the expression.</summary>
        private void ExecuteAssign(TMQLParser Statement)
        {
            Statistics.StartTime = DateTime.Now;
            if (BatchVariables == null)
            {
                BatchVariables = new TMQLBatchVariables();
            }
            string value = EvaluateText(Statement.Expression);
            BatchVariables.Update(Statement.VariableName, BoolLiteral(BatchVariables.VarType(Statement.VariableName), value));
            Statistics.EndTime = DateTime.Now;
        }

        /// <summary>REPORT expr: adds the value to BatchReport.</summary>
        private void ExecuteReport(TMQLParser Statement)
        {
            Statistics.StartTime = DateTime.Now;
            if (BatchReport == null)
            {
                BatchReport = new List<string>();
            }
            BatchReport.Add(EvaluateText(Statement.Expression));
            Statistics.EndTime = DateTime.Now;
        }

        /// <summary>
        /// ERROR expr [WHERE cond]: when the condition holds, or there is none, stops the batch;
        /// the text after ":&lt;!&gt;" is reported under CUSTOM.
        /// </summary>
        private void ExecuteError(TMQLParser Statement)
        {
            Statistics.StartTime = DateTime.Now;
            if (Statement.Where == null || EvaluateCondition(Statement.Where))
            {
                throw new ApplicationException("ERROR:<!>" + EvaluateText(Statement.Expression));
            }
            Statistics.EndTime = DateTime.Now;
        }

        /// <summary>
        /// Rewrites the connection's file through a temporary file: the names line is kept, invalid
        /// lines (with SkipInvalidLine) are copied as they are, every other line goes to WriteLine.
        /// </summary>
        private void RewriteFile(TMConnection conn, Action<TMConnection, StreamWriter> WriteLine)
        {
            Statistics.StartTime = DateTime.Now;
            string tempFile;
            conn.Open(true);
            StreamWriter sw = null;
            try
            {
                sw = conn.CreateTempWriter(out tempFile);
                try
                {
                    if (conn.ColumnNamesInFirstLine)
                    {
                        sw.WriteLine(conn.NamesLine);
                    }
                    while (conn.ReadNextLineParsed())
                    {
                        if (SkipInvalid(conn))
                        {
                            sw.WriteLine(conn.CurrentLine);
                        }
                        else
                        {
                            WriteLine(conn, sw);
                        }
                    }
                }
                catch
                {
                    sw.Close();
                    File.Delete(tempFile);
                    throw;
                }
                sw.Close();
            }
            finally
            {
                conn.Close();
            }
            conn.ReplaceWith(tempFile);
            Statistics.EndTime = DateTime.Now;
        }

        /// <summary>Counts the line read last; true when it is invalid and SkipInvalidLine leaves it out of the work.</summary>
        private bool SkipInvalid(TMConnection conn)
        {
            Statistics.LinesScanned++;
            if (conn.CurrentLineValid)
            {
                return false;
            }
            Statistics.LinesInvalid++;
            return conn.SkipInvalidLine;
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

        /// <summary>A TMFILE path, without the trailing "(...)" that TMQLBatch also strips.</summary>
        private static string FileArgument(string FileName)
        {
            FileName = FileName.Trim();
            if (FileName.EndsWith(")") && FileName.LastIndexOf("(") > 0)
            {
                FileName = FileName.Substring(0, FileName.LastIndexOf("(")).Trim();
            }
            return FileName;
        }

        /// <summary>bool values are stored lower-case, so VariableDefinitions writes C#'s true/false.</summary>
        private static string BoolLiteral(string Type, string Value)
        {
            return Type.ToLower() == "bool" ? Value.Trim().ToLower() : Value;
        }
    }
}
