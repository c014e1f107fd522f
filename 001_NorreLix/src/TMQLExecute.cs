using System;
using System.Collections.Generic;
using System.Data;

namespace NorreLix
{
    /// <summary>Runs one parsed TMQL statement.</summary>
    public class TMQLExecute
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
            throw new ApplicationException("Statement " + Statement.CommandParsed.Command + " is not supported yet.");
        }
    }
}
