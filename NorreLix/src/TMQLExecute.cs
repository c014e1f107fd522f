/*
 * Runs one parsed TMQL statement by choosing a method from the command name, and holds the SELECT
 * path and the line scan it shares with other commands. For a SELECT, SelectOutputs expands * into
 * field outputs and ExecuteSelect gives each output a string column. SelectRows compiles a getter
 * per output and the WHERE condition, then ScanLines reads the connection line by line and hands
 * each matching line to SelectRows. SelectRows builds a row or feeds the aggregates, and
 * ExecuteSelect keeps the rows that fall in the partial-read window. Execute creates Statistics
 * before any command runs, and ScanLines adds its counts to it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;

namespace NorreLix
{
    /// <summary>Runs one parsed TMQL statement.</summary>
    public partial class TMQLExecute
    {
        /// <summary>
        /// Can be set before Execute so several statements share them; Execute creates them only
        /// when they are null.
        /// </summary>
        public TMQLBatchVariables BatchVariables;
        public List<string> BatchReport;
        public string DLLFolderPath = "";
        public bool GenerateCode = true;
        public int FunctionIndex = 0;
        public int WhereIndex = 0;
        /// <summary>
        /// Partial read: with PartialReadOffset 10, PartialReadCount 5 and PartialReadContinue
        /// false, rows 11 to 15 are kept and the scan stops after row 15. With PartialReadContinue
        /// true and PartialReadCount 5, rows 1 to 5 are kept and the scan reads to the end.
        /// </summary>
        public bool PartialReadContinue = false;
        public int PartialReadCount = 0;
        public int PartialReadOffset = 0;
        /// <summary>
        /// Replaced on every Execute, so its counts cover only the last statement.
        /// </summary>
        public TMExecuteStatistics Statistics;
        /// <summary>
        /// Replaced by each SELECT; other commands leave it as it is.
        /// </summary>
        public DataTable ResultTable = new DataTable();

        public TMQLExecute() { }

        /// <summary>
        /// Runs the statement; StatementExt is the inner SELECT of INSERT ... SELECT. A failure is
        /// thrown. FillResult is true from the batch (SELECT fills ResultTable).
        /// </summary>
        public void Execute(TMQLParser Statement, TMQLParser StatementExt, bool FillResult, string ExecPath)
        {
            if (BatchVariables == null)
            {
                BatchVariables = new TMQLBatchVariables();
            }
            if (BatchReport == null)
            {
                BatchReport = new List<string>();
            }
            // EndTime is set in the finally block, so a statement that throws still records its
            // start and end times.
            Statistics = new TMExecuteStatistics();
            Statistics.StartTime = DateTime.Now;

            try
            {
                switch (Statement.CommandParsed.Command)
                {
                    case "SELECT": ExecuteSelect(Statement, FillResult); break;
                    case "UPDATE": ExecuteUpdate(Statement); break;
                    case "INSERT": ExecuteInsert(Statement, StatementExt); break;
                    case "DELETE": ExecuteDelete(Statement); break;
                    case "TMHSPLIT": ExecuteHSplit(Statement); break;
                    case "TMDEDUP": ExecuteDeDup(Statement); break;
                    case "TMVJOIN": ExecuteVJoin(Statement); break;
                    case "TMKEEP": ExecuteKeep(Statement); break;
                    case "TMFILE": ExecuteTMFile(Statement); break;
                    // Each type keyword declares a batch variable, and "_" is the command name of
                    // an assignment.
                    case "STRING": case "INT": case "LONG": case "DECIMAL": case "DATETIME": case "CHAR": case "BOOL":
                        ExecuteDeclare(Statement); break;
                    case "_": ExecuteAssign(Statement); break;
                    case "REPORT": ExecuteReport(Statement); break;
                    case "ERROR": ExecuteError(Statement); break;
                    default:
                        throw new ApplicationException("Statement " + Statement.CommandParsed.Command + " is not supported.");
                }
            }
            finally
            {
                Statistics.EndTime = DateTime.Now;
            }
        }

        /// <summary>Value of an expression that uses no field (batch variables only).</summary>
        internal string EvaluateText(string Expression)
        {
            // The expression is compiled with no connection and run once on an empty value array,
            // so only batch variables can give its value.
            return CompileExpression(Expression, null)(new string[0]);
        }

        /// <summary>Value of a condition that uses no field (batch variables only).</summary>
        internal bool EvaluateCondition(string Condition)
        {
            return CompileCondition(Condition, null)(new string[0]);
        }

        #region Select

        private void ExecuteSelect(TMQLParser Statement, bool FillResult)
        {
            List<TMOutput> outs = SelectOutputs(Statement);
            ResultTable = new DataTable();
            foreach (TMOutput op in outs)
            {
                // A plain field output is named after its field. Otherwise Text names the column
                // when it is not blank, and the function text names it when it is.
                string strColumn = IsFieldOutput(op) ? op.INFieldName : (op.Text.Trim() != string.Empty ? op.Text : op.INFieldFunction);
                // Duplicate names get underscores: three outputs named NAME give the columns NAME,
                // NAME_ and NAME__.
                while (ResultTable.Columns.Contains(strColumn))
                {
                    strColumn = strColumn + "_";
                }
                ResultTable.Columns.Add(strColumn, typeof(string));
            }

            long lngRow = 0;
            SelectRows(Statement, outs, delegate(string[] Values)
            {
                // with PartialReadContinue the first PartialReadCount rows are kept and the scan
                // goes on counting; without it the rows from PartialReadOffset on
                lngRow++;
                // Rows are still counted, and returning true keeps the scan going to the end of
                // the file.
                if (!FillResult)
                {
                    return true;
                }
                if (PartialReadContinue || PartialReadCount <= 0)
                {
                    if (PartialReadCount <= 0 || lngRow <= PartialReadCount)
                    {
                        ResultTable.Rows.Add(Values);
                    }
                    return true;
                }
                if (lngRow > PartialReadOffset)
                {
                    ResultTable.Rows.Add(Values);
                }
                // Returning false stops the scan. With offset 10 and count 5, row 15 gives 15 <
                // 15, which is false.
                return lngRow < (long)PartialReadOffset + PartialReadCount;
            });
        }

        /// <summary>The outputs of a SELECT, * giving every field of its connection.</summary>
        private List<TMOutput> SelectOutputs(TMQLParser Statement)
        {
            List<TMOutput> outs = new List<TMOutput>();
            foreach (TMOutput op in Statement.Output)
            {
                // * expands in place, so "A, *, B" keeps A before the fields and B after them.
                if (IsFieldOutput(op) && op.INFieldName.Trim() == "*")
                {
                    outs.AddRange(AllFieldOutputs(Statement.Connection));
                }
                else
                {
                    outs.Add(op);
                }
            }
            // A SELECT with no outputs returns every field.
            if (outs.Count == 0)
            {
                outs.AddRange(AllFieldOutputs(Statement.Connection));
            }
            return outs;
        }

        private static List<TMOutput> AllFieldOutputs(TMConnection Conn)
        {
            List<TMOutput> outs = new List<TMOutput>();
            // A connection with no FieldArray gives an empty list.
            for (int i = 0; Conn.FieldArray != null && i < Conn.FieldArray.Length; i++)
            {
                TMOutput op = new TMOutput();
                op.INFieldName = Conn.FieldArray[i].Name;
                // Field i of the connection feeds column i of the output.
                op.INFieldInd = i;
                op.OutFieldInd = i;
                outs.Add(op);
            }
            return outs;
        }

        private static bool IsFieldOutput(TMOutput op)
        {
            // A plain field output has no constant, no aggregate and no function.
            return !op.Constant && !op.IsAggregate && op.INFieldFunction.Trim() == string.Empty;
        }

        /// <summary>
        /// Scans the SELECT's connection and hands OnRow the output values of each line that
        /// passes WHERE (OnRow returns false to stop); aggregates give one row at the end.
        /// </summary>
        private void SelectRows(TMQLParser Statement, List<TMOutput> outs, Func<string[], bool> OnRow)
        {
            TMConnection Conn = Statement.Connection;
            Func<string[], string>[] getters = new Func<string[], string>[outs.Count];
            bool boAggregate = false;
            for (int i = 0; i < outs.Count; i++)
            {
                TMOutput op = outs[i];
                if (op.Constant)
                {
                    string strConstant = op.Text;
                    getters[i] = delegate(string[] v) { return strConstant; };
                }
                else if (!op.IsAggregate && op.INFieldFunction.Trim() != string.Empty)
                {
                    getters[i] = CompileExpression(op.INFieldFunction, Conn);
                }
                else
                {
                    // The name is matched case-insensitively, and the parsed index is used when
                    // the name is not found.
                    int intIndex = Conn.FieldIndex(op.INFieldName);
                    if (intIndex < 0)
                    {
                        intIndex = op.INFieldInd;
                    }
                    // intIndex is declared inside the loop, so each getter captures its own index.
                    getters[i] = delegate(string[] v) { return v[intIndex]; };
                }
                boAggregate = boAggregate || op.IsAggregate;
            }

            // A blank WHERE gives null, and ScanLines then treats every line as matched.
            Func<string[], bool> where = Statement.Where != null && Statement.Where.Trim() != string.Empty ? CompileCondition(Statement.Where, Conn) : null;

            ScanLines(Conn, where, null, delegate(string[] Values, string Line)
            {
                // In an aggregate query no row is produced per line; each aggregate output takes
                // its value from the line, and the only row is built after the scan.
                if (boAggregate)
                {
                    for (int i = 0; i < outs.Count; i++)
                    {
                        if (outs[i].IsAggregate)
                        {
                            outs[i].Aggregate.Update(getters[i](Values));
                        }
                    }
                    return true;
                }
                string[] row = new string[outs.Count];
                for (int i = 0; i < outs.Count; i++)
                {
                    row[i] = getters[i](Values);
                }
                return OnRow(row);
            });

            if (boAggregate)
            {
                string[] row = new string[outs.Count];
                for (int i = 0; i < outs.Count; i++)
                {
                    // Outputs that are not aggregates are evaluated once, on an empty value array.
                    row[i] = outs[i].IsAggregate ? outs[i].Aggregate.Text : getters[i](new string[0]);
                }
                // The return value is ignored because no further row follows.
                OnRow(row);
            }
        }

        #endregion

        #region Scan

        /// <summary>
        /// Reads every data line of Conn. Matched gets the field values and raw text of each line
        /// that passes Where (all lines when it is null) and returns false to stop. With Rewrite
        /// set, the names line and every line not matched (or invalid and skipped) are written to
        /// it as they are.
        /// </summary>
        private void ScanLines(TMConnection Conn, Func<string[], bool> Where, StreamWriter Rewrite, Func<string[], string, bool> Matched)
        {
            if (!File.Exists(Conn.ConnectionString))
            {
                // The check comes before Open, so a missing file raises this message.
                throw new ApplicationException("Data file " + Conn.ConnectionString + " does not exist.");
            }
            // The whole file size is counted even when the scan stops early. ProcessedBytes counts
            // the characters of matched lines.
            Statistics.TotalBytes += new FileInfo(Conn.ConnectionString).Length;

            // Open reads the names line first when ColumnNamesInFirstLine is set, so the loop sees
            // only data lines.
            Conn.Open(true);
            try
            {
                if (Rewrite != null && Conn.ColumnNamesInFirstLine)
                {
                    // The names line is written first, so it stays at the top of the rewritten
                    // file.
                    Rewrite.WriteLine(Conn.NamesLine);
                }
                while (Conn.ReadNextLineParsed())
                {
                    Statistics.LinesScanned++;
                    string strLine = Conn.CurrentLine;
                    // An invalid line is always counted. When SkipInvalidLine is set, it is copied
                    // unchanged and never matched; otherwise it goes on to WHERE like any other
                    // line.
                    if (!Conn.CurrentLineValid)
                    {
                        Statistics.LinesInvalid++;
                        if (Conn.SkipInvalidLine)
                        {
                            if (Rewrite != null)
                            {
                                Rewrite.WriteLine(strLine);
                            }
                            continue;
                        }
                    }

                    // Values go into a new array, so the callback's copy is not overwritten when
                    // the next line is read into FieldArray.
                    string[] values = new string[Conn.FieldArray.Length];
                    for (int i = 0; i < values.Length; i++)
                    {
                        values[i] = Conn.FieldArray[i].Text ?? "";
                    }

                    if (Where == null || Where(values))
                    {
                        Statistics.LinesProcessed++;
                        Statistics.ProcessedBytes += strLine.Length;
                        if (!Matched(values, strLine))
                        {
                            // After a stop, the remaining lines are neither read nor written to
                            // Rewrite.
                            break;
                        }
                    }
                    else if (Rewrite != null)
                    {
                        // Lines that do not match are copied unchanged. Matched lines are not
                        // written here, so Matched decides what becomes of them.
                        Rewrite.WriteLine(strLine);
                    }
                }
            }
            finally
            {
                // The reader is closed even when WHERE or Matched throws.
                Conn.Close();
            }
        }

        #endregion
    }
}
