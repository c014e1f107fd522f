using System;
using System.Collections.Generic;
using System.Data;

namespace NorreLix
{
    /// <summary>Runs one parsed TMQL statement.</summary>
    public partial class TMQLExecute
    {
        public TMQLBatchVariables BatchVariables;
        public List<string> BatchReport;
        public string DLLFolderPath = "";
        public bool GenerateCode = true;
        public int FunctionIndex = 0;
        public int WhereIndex = 0;
        public bool PartialReadContinue = false;
        public int PartialReadCount = 0;
        public int PartialReadOffset = 0;
        public TMExecuteStatistics Statistics;
        public DataTable ResultTable = new DataTable();

        public TMQLExecute() { }
        public void Execute(TMQLParser Statement, TMQLParser StatementExt, bool FillResult, string ExecPath)
        {
            switch (Statement.CommandParsed.Command)
            {
                case "TMHSPLIT": ExecuteHSplit(Statement); break;
                case "TMDEDUP": ExecuteDeDup(Statement); break;
                case "TMVJOIN": ExecuteVJoin(Statement); break;
                case "TMKEEP": ExecuteKeep(Statement); break;
                case "TMFILE": ExecuteTMFile(Statement); break;
                case "STRING": case "INT": case "LONG": case "DECIMAL": case "DATETIME": case "CHAR": case "BOOL":
                    ExecuteDeclare(Statement); break;
                case "_": ExecuteAssign(Statement); break;
                case "REPORT": ExecuteReport(Statement); break;
                case "ERROR": ExecuteError(Statement); break;
                default:
                    throw new ApplicationException("Statement " + Statement.CommandParsed.Command + " is not supported yet.");
            }
        }

        /// <summary>Value of an expression that uses no field (batch variables only).</summary>
        internal string EvaluateText(string Expression) { return ""; }
        /// <summary>Value of a condition that uses no field (batch variables only).</summary>
        internal bool EvaluateCondition(string Condition) { return false;
        }
    }
}
