using System;
using System.Collections.Generic;

namespace NorreLix
{
    public class TMStructuredError
    {
        public int Type;
        public string Source = "";
        public string Part = "";
        public int From;
        public int To;
        public string ErrorCode = "";
        public string ErrorMessage = "";
    }

    /// <summary>What TMQLParser found in one statement.</summary>
    public class TMQLCommandParsed
    {
        public string Command = "";
        public string CommandPlus = "";
        public string From = "";
        public string Into = null;
        public string Value = "";
        public int ValueInd = -1;
        public bool IsExtended = false;
        public bool IsOK = true;
        public List<TMStructuredError> ErrorsStructures = new List<TMStructuredError>();
        public void AddStructuredError(int Type, string Source, string Part, int From, int To, string ErrorCode, string ErrorMessage) { }
    }

    /// <summary>Parses one TMQL statement.</summary>
    public class TMQLParser
    {
        public TMQLBatchVariables BatchVariables;
        public TMQLCommandParsed CommandParsed = new TMQLCommandParsed();
        public TMConnection Connection = new TMConnection();
        public TMOutputs Output = new TMOutputs();
        public bool IsOK { get { return CommandParsed.IsOK; } }

        // Parts read by TMQLExecute (texts as written in the statement, not yet turned into C#).
        /// <summary>Path of the statement's .tmc (target of UPDATE/INSERT/DELETE/TMVJOIN, source of SELECT/TMHSPLIT/TMDEDUP/TMKEEP).</summary>
        public string ConnectionPath = "";
        /// <summary>TMVJOIN: the second connection (after FROM) and its path.</summary>
        public TMConnection SecondConnection = null;
        public string SecondConnectionPath = "";
        /// <summary>WHERE condition text, null when none (SELECT, UPDATE, DELETE, ERROR).</summary>
        public string Where = null;
        /// <summary>UPDATE: SET field names and their expressions, same order.</summary>
        public List<string> SetFields = new List<string>();
        public List<string> SetValues = new List<string>();
        /// <summary>INSERT ... VALUES: the value texts in order.</summary>
        public List<string> Values = new List<string>();
        /// <summary>REPORT/ERROR text, the value of a declaration or of a `_name = expr` assignment.</summary>
        public string Expression = "";
        /// <summary>Declarations and assignments: the variable name (with its _) and, for declarations, its type keyword.</summary>
        public string VariableName = "";
        public string VariableType = "";
        /// <summary>TMKEEP: the base type name (DIGITS, ...).</summary>
        public string BaseType = "";

        public TMQLParser() { }
        public TMQLParser(TMPEntitiesFlex TemplateRepository, TMPEntitiesFlex DirectoryAssociations, TMPEntitiesFlex GlobalAssociations) { }
        public void ParseQuery(string QueryText, bool LateBinding) { }
    }
}
