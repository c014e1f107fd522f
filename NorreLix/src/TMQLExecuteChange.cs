/*
 * Runs UPDATE, DELETE and INSERT against a connection's data file. UPDATE and DELETE both go
 * through RewriteFile, which streams the file through ScanLines into a temporary file and hands
 * each line that passes Where to a callback. UPDATE's callback returns the rebuilt line, and
 * DELETE's returns null to drop it. INSERT first collects every row, either from literal VALUES or
 * from an inner SELECT, and only then appends them through Conn.OpenAppend. WHERE conditions and
 * value expressions are compiled to code, except plain literals, which ValueGetter returns
 * directly.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;

namespace NorreLix
{
    /// <summary>The TMQL statements that change a file: UPDATE, INSERT (VALUES and SELECT), DELETE.</summary>
    public partial class TMQLExecute
    {
        private void ExecuteUpdate(TMQLParser Statement)
        {
            TMConnection Conn = Statement.Connection;
            // fields and setters are parallel arrays: fields[i] is the target field index and
            // setters[i] computes its new value. Both are built before RewriteFile runs, so an
            // unknown field or a compile error throws while the file is still untouched.
            int[] fields = new int[Statement.SetFields.Count];
            Func<string[], string>[] setters = new Func<string[], string>[fields.Length];
            for (int i = 0; i < fields.Length; i++)
            {
                // Brackets are stripped so that "[Last Name]" and "Last Name" resolve alike;
                // spaces inside the brackets stay part of the name.
                fields[i] = Conn.FieldIndex(Statement.SetFields[i].Trim().TrimStart('[').TrimEnd(']'));
                if (fields[i] < 0)
                {
                    throw new ApplicationException("Field " + Statement.SetFields[i] + " does not exist in " + Conn.Name + ".");
                }
                // Conn is passed so that the value expression can refer to fields of the line
                // being updated.
                setters[i] = ValueGetter(Statement.SetValues[i], Conn);
            }

            RewriteFile(Conn, Where(Statement), delegate(string[] Values, string Line)
            {
                // every new value is worked out from the line as it was read
                string[] newValues = new string[fields.Length];
                for (int i = 0; i < fields.Length; i++)
                {
                    newValues[i] = setters[i](Values);
                }

                // This is a prefix test on the upper-cased type, so any type starting with FIX
                // takes the positional branch.
                if (Conn.Type.ToUpper().StartsWith("FIX"))
                {
                    // FIX: each value padded or cut to its field, the rest of the line kept
                    for (int i = 0; i < fields.Length; i++)
                    {
                        TMField f = Conn.FieldArray[fields[i]];
                        // Start is 1-based. The line is padded first so that a short line still
                        // reaches the field's end: for Start 5, Length 3 and line "ab", it becomes
                        // 7 characters and positions 4 to 6 are replaced.
                        Line = Line.PadRight(f.Start - 1 + f.Length);
                        // The value is padded and then cut to exactly Length characters, so in a
                        // 3-wide field "abcdef" becomes "abc" and "x" becomes "x  ". The line's
                        // length is therefore unchanged once it is long enough.
                        Line = Line.Substring(0, f.Start - 1) + newValues[i].PadRight(f.Length).Substring(0, f.Length) + Line.Substring(f.Start - 1 + f.Length);
                    }
                    return Line;
                }

                // For other types, the new texts go into FieldArray. BuildLine then joins all
                // fields, and the untouched ones keep the texts read for this line.
                for (int i = 0; i < fields.Length; i++)
                {
                    Conn.FieldArray[fields[i]].Text = newValues[i];
                }
                return Conn.BuildLine();
            });
        }

        private void ExecuteDelete(TMQLParser Statement)
        {
            // A null result drops the line, so every line that passes Where is left out of the
            // rewritten file.
            RewriteFile(Statement.Connection, Where(Statement), delegate(string[] Values, string Line) { return null; });
        }

        /// <summary>
        /// INSERT ... VALUES appends one line; INSERT ... SELECT (StatementExt the inner SELECT)
        /// appends one line per selected row, outputs mapped to the target's fields in order.
        /// </summary>
        private void ExecuteInsert(TMQLParser Statement, TMQLParser StatementExt)
        {
            TMConnection Conn = Statement.Connection;
            List<string[]> rows = new List<string[]>();

            if (Statement.CommandParsed.IsExtended)
            {
                if (StatementExt == null)
                {
                    throw new ApplicationException("INSERT ... SELECT has no parsed SELECT.");
                }
                // Each output's OutFieldInd is set to its position, so the i-th selected column
                // fills the target's i-th field.
                List<TMOutput> outs = SelectOutputs(StatementExt);
                for (int i = 0; i < outs.Count; i++)
                {
                    outs[i].OutFieldInd = i;
                }
                SelectRows(StatementExt, outs, delegate(string[] Row)
                {
                    // The array has at least as many slots as the target has fields. With 5 fields
                    // and 3 outputs, slots 3 and 4 stay null and later take defaults. With 7
                    // outputs, the length is 7 and the check before writing rejects the row.
                    string[] values = new string[Math.Max(Conn.FieldArray.Length, outs.Count)];
                    for (int i = 0; i < outs.Count; i++)
                    {
                        values[outs[i].OutFieldInd] = Row[i];
                    }
                    rows.Add(values);
                    return true;
                });
            }
            else
            {
                string[] values = new string[Statement.Values.Count];
                for (int i = 0; i < values.Length; i++)
                {
                    // The value is compiled without a connection and evaluated once against an
                    // empty field array, so a VALUES item cannot read line fields.
                    values[i] = ValueGetter(Statement.Values[i], null)(new string[0]);
                }
                rows.Add(values);
            }

            // The statistics are reset so that they count only the lines this INSERT appends.
            Statistics.LinesProcessed = 0;
            Statistics.ProcessedBytes = 0;
            // All rows are gathered before the file is opened for appending, so a failure while
            // selecting leaves the file unchanged. A row rejected in the loop does not undo rows
            // already written.
            using (StreamWriter w = Conn.OpenAppend())
            {
                foreach (string[] values in rows)
                {
                    if (values.Length > Conn.FieldArray.Length)
                    {
                        throw new ApplicationException("INSERT has more values than " + Conn.Name + " has fields.");
                    }
                    for (int i = 0; i < Conn.FieldArray.Length; i++)
                    {
                        TMField f = Conn.FieldArray[i];
                        // A missing or null value takes the field's Default when DefaultFlag is
                        // set, otherwise empty text. For example, VALUES ('a') into 3 fields gives
                        // "a" and then two defaults.
                        f.Text = i < values.Length && values[i] != null ? values[i] : (f.DefaultFlag ? f.Default : "");
                    }
                    string strLine = Conn.BuildLine();
                    w.WriteLine(strLine);
                    Statistics.LinesProcessed++;
                    // This counts the characters of the built line and does not include the line
                    // terminator.
                    Statistics.ProcessedBytes += strLine.Length;
                }
            }
        }

        private Func<string[], bool> Where(TMQLParser Statement)
        {
            // A missing or blank WHERE yields a null predicate instead of a compiled one, so no
            // DLL is produced for it.
            if (Statement.Where == null || Statement.Where.Trim() == string.Empty)
            {
                return null;
            }
            return CompileCondition(Statement.Where, Statement.Connection);
        }

        /// <summary>A value text: a plain literal is taken as it is, anything else is compiled.</summary>
        private Func<string[], string> ValueGetter(string Text, TMConnection Conn)
        {
            // Three literal forms are accepted, with spaces around them: single-quoted text with
            // no inner single quote, double-quoted text with no quote or backslash, or a signed
            // decimal. For example, " 'abc' " gives abc and "-12.5" gives -12.5, while 'it''s'
            // falls through to compilation.
            Match m = Regex.Match(Text, "^\\s*(?:'([^']*)'|\"([^\"\\\\]*)\"|(-?[0-9]+(?:\\.[0-9]+)?))\\s*$");
            if (m.Success)
            {
                string strValue = m.Groups[1].Success ? m.Groups[1].Value : (m.Groups[2].Success ? m.Groups[2].Value : m.Groups[3].Value);
                // The constant delegate ignores the field values it receives.
                return delegate(string[] v) { return strValue; };
            }
            return CompileExpression(Text, Conn);
        }

        /// <summary>
        /// Rewrites Conn's data file through a temporary file in its folder: NewLine gives the new
        /// text of each line that passes Where, null to remove it; other lines stay as they are.
        /// </summary>
        private void RewriteFile(TMConnection Conn, Func<string[], bool> Where, Func<string[], string, string> NewLine)
        {
            if (!File.Exists(Conn.ConnectionString))
            {
                throw new ApplicationException("Data file " + Conn.ConnectionString + " does not exist.");
            }
            string strTemp;
            // The temporary path comes back through strTemp so that it can be deleted on failure
            // or swapped in on success.
            StreamWriter w = Conn.CreateTempWriter(out strTemp);
            try
            {
                ScanLines(Conn, Where, w, delegate(string[] Values, string Line)
                {
                    string strNew = NewLine(Values, Line);
                    if (strNew != null)
                    {
                        w.WriteLine(strNew);
                    }
                    return true;
                });
                // The writer is closed before ReplaceWith so that the temporary file is complete
                // and not held open when it replaces the data file.
                w.Close();
            }
            catch
            {
                // On any failure the temporary file is closed and deleted and the exception
                // rethrown. ReplaceWith is then never reached, so the data file keeps its old
                // content.
                w.Close();
                File.Delete(strTemp);
                throw;
            }
            Conn.ReplaceWith(strTemp);
        }
    }
}
