using System;
using System.Collections.Generic;
using System.IO;

namespace NorreLix
{
    /// <summary>The file commands and script statements of TMQL.</summary>
    public partial class TMQLExecute
    {
        private void ExecuteHSplit(TMQLParser Statement) { throw new ApplicationException("Statement TMHSPLIT is not supported yet."); }
        private void ExecuteDeDup(TMQLParser Statement) { throw new ApplicationException("Statement TMDEDUP is not supported yet."); }
        private void ExecuteVJoin(TMQLParser Statement) { throw new ApplicationException("Statement TMVJOIN is not supported yet."); }
        private void ExecuteKeep(TMQLParser Statement) { throw new ApplicationException("Statement TMKEEP is not supported yet."); }
        private void ExecuteTMFile(TMQLParser Statement) { throw new ApplicationException("Statement TMFILE is not supported yet."); }
        private void ExecuteDeclare(TMQLParser Statement) { throw new ApplicationException("Statement " + Statement.CommandParsed.Command + " is not supported yet."); }
        private void ExecuteAssign(TMQLParser Statement) { throw new ApplicationException("Statement _ is not supported yet."); }
        private void ExecuteReport(TMQLParser Statement) { throw new ApplicationException("Statement REPORT is not supported yet."); }
        private void ExecuteError(TMQLParser Statement) { throw new ApplicationException("Statement ERROR is not supported yet."); }
    }
}
