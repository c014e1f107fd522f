/*
 * Parses the text of one TMQL statement into a TMQLCommandParsed record, a TMConnection, a
 * TMOutputs list and the public string parts that the executor reads. ParseQuery resets all state
 * and reads the leading word. It then runs ScanLiterals to build the per-character Level map and
 * dispatches to one Parse* method per command. Every later search for keywords, '=' or commas
 * reads Level, so text inside literals, [names] and parentheses is passed over. Faults found while
 * parsing are recorded as Type 0 structured errors through Syntax and Error, which set IsOK false,
 * and most statement methods carry on so that several errors can be collected. Without late
 * binding, LoadConnection reads the .tmc and sets FieldsKnown, which gates every field-name check.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;

namespace NorreLix
{
    /// <summary>
    /// One parse error; From and To are character offsets into the statement text, with To usually
    /// one past the faulty part.
    /// </summary>
    public class TMStructuredError
    {
        /// <summary>
        /// Error always passes 0 here.
        /// </summary>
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
        /// <summary>
        /// The upper-cased leading word, or "_" when the statement starts with an underscore (an
        /// assignment).
        /// </summary>
        public string Command = "";
        /// <summary>
        /// TMFILE only: the upper-cased verb COPY, MOVE, RENAME or DELETE.
        /// </summary>
        public string CommandPlus = "";
        /// <summary>
        /// TMFILE only: the first file name as written, trimmed.
        /// </summary>
        public string From = "";
        /// <summary>
        /// Stays null unless a TMFILE COPY, MOVE or RENAME has a target after INTO.
        /// </summary>
        public string Into = null;
        /// <summary>
        /// INSERT ... SELECT only: the text from the SELECT keyword to the end, and that keyword's
        /// position in Value and ValueInd.
        /// </summary>
        public string Value = "";
        public int ValueInd = -1;
        /// <summary>
        /// True only for INSERT ... SELECT, whose SELECT part is kept as text and not parsed here.
        /// </summary>
        public bool IsExtended = false;
        public bool IsOK = true;
        public List<TMStructuredError> ErrorsStructures = new List<TMStructuredError>();
        /// <summary>Appends an error; the statement is then not OK.</summary>
        public void AddStructuredError(int Type, string Source, string Part, int From, int To, string ErrorCode, string ErrorMessage)
        {
            TMStructuredError error = new TMStructuredError();
            error.Type = Type;
            error.Source = Source;
            error.Part = Part;
            error.From = From;
            error.To = To;
            error.ErrorCode = ErrorCode;
            error.ErrorMessage = ErrorMessage;
            ErrorsStructures.Add(error);
            // Nothing sets IsOK back to true; ParseQuery starts each statement with a new instance
            // instead.
            IsOK = false;
        }
    }

    /// <summary>Parses one TMQL statement.</summary>
    public class TMQLParser
    {
        /// <summary>
        /// May be null: a declaration then skips the duplicate check, and every assignment is
        /// reported as undeclared.
        /// </summary>
        public TMQLBatchVariables BatchVariables;
        /// <summary>
        /// Replaced by ParseQuery on each call, so errors never carry over from one statement to
        /// the next.
        /// </summary>
        public TMQLCommandParsed CommandParsed = new TMQLCommandParsed();
        public TMConnection Connection = new TMConnection();
        public TMOutputs Output = new TMOutputs();
        /// <summary>
        /// Read by the Parse* methods after steps that may add errors, to stop before work that
        /// needs a valid path.
        /// </summary>
        public bool IsOK { get { return CommandParsed.IsOK; } }

        // Parts read by TMQLExecute (texts as written in the statement, not yet turned into C#).
        /// <summary>Path of the statement's .tmc (target of UPDATE/INSERT/DELETE/TMVJOIN, source of SELECT/TMHSPLIT/TMDEDUP/TMKEEP).</summary>
        public string ConnectionPath = "";
        /// <summary>TMVJOIN: the second connection (after FROM) and its path.</summary>
        public TMConnection SecondConnection = null;
        public string SecondConnectionPath = "";
        /// <summary>WHERE condition text, null when none (SELECT, UPDATE, DELETE, ERROR).</summary>
        public string Where = null;
        /// <summary>UPDATE: SET field names and their expressions, same order (Output holds them too: INFieldName, INFieldInd, INFieldFunction = the expression).</summary>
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

        /// <summary>
        /// The statement being parsed; all positions kept by this class index into it.
        /// </summary>
        private string Query = "";
        /// <summary>
        /// Copy of LateBinding; when true, LoadConnection and the TMFILE check touch no files.
        /// </summary>
        private bool Late;
        /// <summary>False until the statement's .tmc is loaded: fields are checked only then.</summary>
        private bool FieldsKnown;
        /// <summary>Per character of Query: -1 inside a literal or a [name], else the depth of parentheses.</summary>
        private int[] Level = new int[0];
        /// <summary>
        /// Closed literals found by ScanLiterals, with their start and length, for IsLiteral.
        /// </summary>
        private List<TMSimpleComponent> Literals = new List<TMSimpleComponent>();

        /// <summary>
        /// Leading words that make ParseQuery treat the statement as a variable declaration.
        /// </summary>
        private static string[] Declarations = { "STRING", "INT", "LONG", "DECIMAL", "DATETIME", "CHAR", "BOOL" };
        /// <summary>Keywords that end an unquoted path.</summary>
        private static string[] PathKeywords = { "WHERE", "SET", "VALUES", "SELECT", "INTO", "FROM" };
        /// <summary>Index k gives CreateAggregate((k + 3) / 4, k == 0 ? 0 : (k - 1) % 4).</summary>
        private static string[] Aggregates = { "COUNT", "MINI", "MINL", "MINN", "MIND", "MAXI", "MAXL", "MAXN", "MAXD", "SUMI", "SUML", "SUMN" };
        /// <summary>
        /// Whole-string match: an identifier, or any text in brackets without ']'; "a b" fails, "[a
        /// b]" passes.
        /// </summary>
        private static Regex NamePattern = new Regex(@"^([A-Za-z_][A-Za-z0-9_]*|\[[^\]]+\])$");

        public TMQLParser() { }
        public TMQLParser(TMPEntitiesFlex TemplateRepository, TMPEntitiesFlex DirectoryAssociations, TMPEntitiesFlex GlobalAssociations) { }

        /// <summary>
        /// Fills CommandParsed, Connection, Output and the parts above. Faults become structured
        /// errors of Type 0 (IsOK false). LateBinding true checks the syntax only; false also loads
        /// the .tmc and checks the data file and the field names.
        /// </summary>
        public void ParseQuery(string QueryText, bool LateBinding)
        {
            // A null text becomes empty so that every later index works on a string.
            Query = QueryText == null ? "" : QueryText;
            Late = LateBinding;
            // All state is reset, so a parser reused for several statements keeps nothing from the
            // previous one.
            FieldsKnown = false;
            CommandParsed = new TMQLCommandParsed();
            Connection = new TMConnection();
            Output = new TMOutputs();
            ConnectionPath = ""; SecondConnection = null; SecondConnectionPath = ""; Where = null;
            SetFields = new List<string>(); SetValues = new List<string>(); Values = new List<string>();
            Expression = ""; VariableName = ""; VariableType = ""; BaseType = "";

            // The leading word is letters only: "INT _a = 5" gives "INT", while "_x = 1" gives an
            // empty word because '_' is not a letter.
            int start = SkipSpace(0);
            int p = start;
            while (p < Query.Length && char.IsLetter(Query[p]))
            {
                p++;
            }
            string word = Query.Substring(start, p - start).ToUpper();
            bool assign = start < Query.Length && Query[start] == '_';
            CommandParsed.Command = assign ? "_" : word;

            // Runs before dispatch because every Parse* method relies on Level; an open literal,
            // bracket or parenthesis stops the parse here.
            ScanLiterals();
            if (!IsOK)
            {
                return;
            }
            if (assign)
            {
                ParseAssign(start);
                return;
            }

            // word was upper-cased, so commands are case-insensitive.
            switch (word)
            {
                case "SELECT": ParseSelect(p); break;
                case "UPDATE": ParseUpdate(p); break;
                case "INSERT": ParseInsert(p); break;
                case "DELETE": ParseDelete(p); break;
                case "TMHSPLIT": case "TMDEDUP": ParseKeys(p); break;
                case "TMVJOIN": ParseVJoin(p); break;
                case "TMKEEP": ParseKeep(p); break;
                case "TMFILE": ParseFile(p); break;
                case "REPORT": ParseReport(p); break;
                case "ERROR": ParseError(p); break;
                default:
                    if (Array.IndexOf(Declarations, word) >= 0)
                    {
                        ParseDeclare(p);
                    }
                    else
                    {
                        // The message quotes the word as written; a statement starting with a
                        // digit or sign quotes an empty word.
                        Syntax("Unknown command '" + Query.Substring(start, p - start) + "'.", start, p);
                    }
                    break;
            }
        }

        #region Statements

        /// <summary>
        /// "SELECT a, COUNT(b) FROM x.tmc WHERE a &gt; 1": outputs lie between the command word and
        /// FROM, the path between FROM and WHERE or the end.
        /// </summary>
        private void ParseSelect(int p)
        {
            int fromKw = FindKeyword("FROM", p, Query.Length);
            if (fromKw < 0)
            {
                Syntax("FROM is missing.", p, Query.Length);
                return;
            }
            // Only WHERE may end the path; any other path keyword there is reported, but its
            // position is still used as the end.
            int end = PathEnd(fromKw + 4, "WHERE");
            // The connection is loaded before ReadOutputs, which needs FieldsKnown and FieldArray
            // to expand '*' and check names.
            Connection = LoadConnection(ReadPath(fromKw + 4, end, out ConnectionPath), fromKw + 4, end, false);
            // With no WHERE, end equals Query.Length, which ReadWhere treats as none.
            ReadWhere(end);
            ReadOutputs(p, fromKw);
        }

        private void ParseUpdate(int p)
        {
            // The path runs from after UPDATE to SET; if another path keyword comes first, PathEnd
            // has already reported it and returned its position.
            int setKw = PathEnd(p, "SET");
            if (setKw == Query.Length)
            {
                Syntax("SET is missing.", p, Query.Length);
            }
            // Stops on the missing SET and also on an unexpected keyword reported by PathEnd.
            if (!IsOK)
            {
                return;
            }
            // Loaded before the SET items so that FieldIndex can check their names.
            Connection = LoadConnection(ReadPath(p, setKw, out ConnectionPath), p, setKw, false);
            int whereKw = FindKeyword("WHERE", setKw + 3, Query.Length);
            int setEnd = whereKw < 0 ? Query.Length : whereKw;
            // Only top-level commas split the list, so "a = 1, b = f(2, 3)" gives two items.
            foreach (int[] item in SplitTop(setKw + 3, setEnd, 0))
            {
                // FindAssign skips ==, <=, >= and !=, so "flag = a == b" splits at the first '='.
                int eq = FindAssign(item[0], item[1]);
                string name = eq < 0 ? "" : StripBrackets(Part(item[0], eq));
                string value = eq < 0 ? "" : Part(eq + 1, item[1]);
                if (name.Length == 0 || value.Length == 0)
                {
                    Syntax("SET expects field = value.", item[0], item[1]);
                    // The remaining items are still checked, so each bad item gets its own error.
                    continue;
                }
                TMOutput op = new TMOutput();
                op.INFieldName = name;
                // -1 with late binding or an unloaded connection; otherwise an unknown name also
                // adds TC00004.
                op.INFieldInd = FieldIndex(name, item[0], eq);
                op.INFieldFunction = value;
                op.Text = Part(item[0], item[1]);
                Output.Add(op);
                SetFields.Add(name);
                SetValues.Add(value);
            }
            ReadWhere(whereKw);
        }

        private void ParseInsert(int p)
        {
            int intoKw = FindKeyword("INTO", p, Query.Length);
            // INTO must follow INSERT with nothing in between.
            if (intoKw < 0 || Part(p, intoKw).Length > 0)
            {
                Syntax("INSERT expects INTO.", p, Query.Length);
                return;
            }
            int end = PathEnd(intoKw + 4, "VALUES", "SELECT");
            if (end == Query.Length)
            {
                Syntax("VALUES or SELECT is missing.", intoKw, Query.Length);
            }
            if (!IsOK)
            {
                return;
            }
            // The target's data file may be missing: INSERT creates it.
            Connection = LoadConnection(ReadPath(intoKw + 4, end, out ConnectionPath), intoKw + 4, end, true);
            // INSERT ... SELECT keeps the whole SELECT text for later and parses no values.
            if (IsKeyword("SELECT", end))
            {
                CommandParsed.IsExtended = true;
                CommandParsed.ValueInd = end;
                CommandParsed.Value = Query.Substring(end).Trim();
                return;
            }
            // end + 6 skips "VALUES"; b is the end of the statement without trailing spaces.
            int a = SkipSpace(end + 6);
            int b = Query.TrimEnd().Length;
            // The value list must be a single parenthesis pair spanning the rest: every inner
            // character has Level above 0 or -1 (inside a literal). In "(1),(2)" the first ')' is
            // at level 0, so the check fails.
            bool enclosed = a < b - 1 && Query[a] == '(' && Query[b - 1] == ')';
            for (int i = a + 1; enclosed && i < b - 1; i++)
            {
                enclosed = Level[i] != 0;
            }
            if (!enclosed)
            {
                Syntax("VALUES expects (value, value, ...).", end, Query.Length);
                return;
            }
            // Depth 1 splits at commas directly inside the outer parentheses; "()" gives one empty
            // item, which is reported below.
            foreach (int[] item in SplitTop(a + 1, b - 1, 1))
            {
                string value = Part(item[0], item[1]);
                if (value.Length == 0)
                {
                    Syntax("Empty value in VALUES.", item[0], item[1]);
                }
                // Empty values are still added, so Values.Count always equals the number of
                // top-level commas plus one.
                Values.Add(value);
            }
            // Only more values than fields is an error; fewer are accepted here.
            if (FieldsKnown && Values.Count > Connection.FieldArray.Length)
            {
                Syntax("VALUES holds " + Values.Count + " values, the connection " + Connection.FieldArray.Length + " fields.", a, b);
            }
        }

        private void ParseDelete(int p)
        {
            int fromKw = FindKeyword("FROM", p, Query.Length);
            // FROM must follow DELETE with nothing in between.
            if (fromKw < 0 || Part(p, fromKw).Length > 0)
            {
                Syntax("DELETE expects FROM.", p, Query.Length);
                return;
            }
            int end = PathEnd(fromKw + 4, "WHERE");
            Connection = LoadConnection(ReadPath(fromKw + 4, end, out ConnectionPath), fromKw + 4, end, false);
            ReadWhere(end);
        }

        /// <summary>TMHSPLIT and TMDEDUP: key fields FROM tmc.</summary>
        private void ParseKeys(int p)
        {
            int fromKw = FindKeyword("FROM", p, Query.Length);
            if (fromKw < 0)
            {
                Syntax("FROM is missing.", p, Query.Length);
                return;
            }
            // No keyword is allowed after the path, so any path keyword there is reported.
            int end = PathEnd(fromKw + 4);
            Connection = LoadConnection(ReadPath(fromKw + 4, end, out ConnectionPath), fromKw + 4, end, false);
            // The key fields are the top-level comma items between the command word and FROM.
            foreach (int[] item in SplitTop(p, fromKw, 0))
            {
                AddKeyField(item[0], item[1]);
            }
        }

        private void ParseVJoin(int p)
        {
            // The first path (target) runs from after TMVJOIN to FROM; a different path keyword
            // first is reported by PathEnd.
            int fromKw = PathEnd(p, "FROM");
            if (fromKw == Query.Length)
            {
                Syntax("FROM is missing.", p, Query.Length);
            }
            if (!IsOK)
            {
                return;
            }
            int end = PathEnd(fromKw + 4);
            Connection = LoadConnection(ReadPath(p, fromKw, out ConnectionPath), p, fromKw, false);
            // FieldsKnown is saved and restored so that it keeps describing Connection, which
            // field checks read, and not the second connection.
            bool known = FieldsKnown;
            SecondConnection = LoadConnection(ReadPath(fromKw + 4, end, out SecondConnectionPath), fromKw + 4, end, false);
            FieldsKnown = known;
        }

        /// <summary>TMKEEP field basetype FROM tmc.</summary>
        private void ParseKeep(int p)
        {
            int fromKw = FindKeyword("FROM", p, Query.Length);
            if (fromKw < 0)
            {
                Syntax("FROM is missing.", p, Query.Length);
                return;
            }
            int end = PathEnd(fromKw + 4);
            Connection = LoadConnection(ReadPath(fromKw + 4, end, out ConnectionPath), fromKw + 4, end, false);
            // last is the end of the text before FROM without trailing spaces.
            int last = Query.Substring(0, fromKw).TrimEnd().Length;
            int space = last - 1;
            // Scans back to the last top-level whitespace: "TMKEEP [Zip Code] DIGITS FROM a.tmc"
            // skips the space inside the brackets (Level -1), giving the field "[Zip Code]" and
            // BaseType "DIGITS".
            while (space > p && !(char.IsWhiteSpace(Query[space]) && Level[space] == 0))
            {
                space--;
            }
            // space <= p means there is no separator, so only one word was given.
            if (space <= p || Part(p, space).Length == 0)
            {
                Syntax("TMKEEP expects a field and a base type.", p, fromKw);
                return;
            }
            BaseType = Part(space, last);
            AddKeyField(p, space);
        }

        /// <summary>TMFILE COPY|MOVE|RENAME file INTO file, TMFILE DELETE file.</summary>
        private void ParseFile(int p)
        {
            int v = SkipSpace(p);
            int verbEnd = v;
            while (verbEnd < Query.Length && char.IsLetter(Query[verbEnd]))
            {
                verbEnd++;
            }
            // The verb is the letters after TMFILE, upper-cased.
            CommandParsed.CommandPlus = Query.Substring(v, verbEnd - v).ToUpper();
            bool delete = CommandParsed.CommandPlus == "DELETE";
            if (!delete && Array.IndexOf(new string[] { "COPY", "MOVE", "RENAME" }, CommandParsed.CommandPlus) < 0)
            {
                Syntax("TMFILE expects COPY, MOVE, RENAME or DELETE.", v, verbEnd);
                return;
            }
            // DELETE takes a single name up to the end; the other verbs stop the first name at
            // INTO.
            int end = delete ? PathEnd(verbEnd) : PathEnd(verbEnd, "INTO");
            CommandParsed.From = Part(verbEnd, end);
            if (CommandParsed.From.Length == 0)
            {
                Syntax("File name is missing.", verbEnd, end);
            }
            else if (!Late && !File.Exists(FileArgument(CommandParsed.From)))
            {
                Error("TC00005", "File", verbEnd, end, "File " + CommandParsed.From + " not found.");
            }
            if (!delete)
            {
                // Fails when INTO is absent (end is Query.Length) or nothing follows it.
                if (end == Query.Length || Part(end + 4, PathEnd(end + 4)).Length == 0)
                {
                    Syntax("TMFILE " + CommandParsed.CommandPlus + " expects INTO file.", v, Query.Length);
                    return;
                }
                // Into takes everything after INTO, trimmed; its file is not checked for
                // existence.
                CommandParsed.Into = Part(end + 4, Query.Length);
            }
        }

        private void ParseReport(int p)
        {
            // The whole rest of the statement is the expression; it is not split or checked
            // further.
            Expression = Part(p, Query.Length);
            if (Expression.Length == 0)
            {
                Syntax("REPORT expects a value.", p, Query.Length);
            }
        }

        private void ParseError(int p)
        {
            int whereKw = FindKeyword("WHERE", p, Query.Length);
            // The message runs up to WHERE or the end; the condition is optional.
            Expression = Part(p, whereKw < 0 ? Query.Length : whereKw);
            if (Expression.Length == 0)
            {
                Syntax("ERROR expects a message.", p, Query.Length);
            }
            ReadWhere(whereKw);
        }

        /// <summary>STRING|INT|LONG|DECIMAL|DATETIME|CHAR|BOOL _name = value.</summary>
        private void ParseDeclare(int p)
        {
            // Command holds the upper-cased type keyword, e.g. "DECIMAL".
            VariableType = CommandParsed.Command;
            // The duplicate check runs only when the name was read and batch variables are
            // present.
            if (ReadVariable(p) && BatchVariables != null && BatchVariables.Exists(VariableName))
            {
                Syntax("Variable " + VariableName + " is already declared.", p, Query.Length);
            }
        }

        /// <summary>_name = expr: the variable must be declared already.</summary>
        private void ParseAssign(int p)
        {
            // p points at the '_', so the name read starts there.
            if (ReadVariable(p) && (BatchVariables == null || !BatchVariables.Exists(VariableName)))
            {
                Syntax("Variable " + VariableName + " is not declared.", p, Query.Length);
            }
        }

        #endregion

        #region Parts

        /// <summary>name = value from p on into VariableName and Expression; false on a syntax error.</summary>
        private bool ReadVariable(int p)
        {
            // The first lone top-level '=' separates the name from the expression.
            int eq = FindAssign(p, Query.Length);
            VariableName = eq < 0 ? "" : Part(p, eq);
            Expression = eq < 0 ? "" : Part(eq + 1, Query.Length);
            // The name must start with '_', be longer than "_" alone and match NamePattern:
            // "_total" passes; "_" and "_a b" fail.
            if (!VariableName.StartsWith("_") || VariableName.Length < 2 || !NamePattern.IsMatch(VariableName) || Expression.Length == 0)
            {
                Syntax("Expected _name = value.", p, Query.Length);
                return false;
            }
            return true;
        }

        /// <summary>The outputs of a SELECT between from and to.</summary>
        private void ReadOutputs(int from, int to)
        {
            // Counters used at the end to forbid mixing aggregates with other outputs and to
            // detect an empty list.
            int aggregates = 0;
            int plain = 0;
            List<int[]> items = SplitTop(from, to, 0);
            foreach (int[] item in items)
            {
                string text = Part(item[0], item[1]);
                if (text.Length == 0)
                {
                    // An empty item is an error only in a list ("a,,b" or a trailing comma); a
                    // single empty item leaves both counters at zero and is reported as missing
                    // outputs below.
                    if (items.Count > 1)
                    {
                        Syntax("Output is missing.", item[0], item[1]);
                    }
                    continue;
                }
                plain++;
                if (text == "*")
                {
                    // '*' adds every field only when the fields are known; with late binding it
                    // adds nothing but still counts as a plain output.
                    for (int i = 0; FieldsKnown && i < Connection.FieldArray.Length; i++)
                    {
                        AddOutput(Connection.FieldArray[i].Name, i, Connection.FieldArray[i].Name);
                    }
                    continue;
                }
                TMOutput op = new TMOutput();
                op.Text = text;
                // Matches name(args) spanning the whole item; only names in Aggregates give k >=
                // 0, so "UPPER(a)" becomes an expression.
                Match agr = Regex.Match(text, @"^(\w+)\s*\((.*)\)$");
                int k = agr.Success ? Array.IndexOf(Aggregates, agr.Groups[1].Value.ToUpper()) : -1;
                string name = StripBrackets(k >= 0 ? agr.Groups[2].Value : text);
                // An aggregate needs a single name as argument: "SUMN(amount)" and "COUNT([Order
                // Id])" qualify, "SUMN(a+b)" does not and is counted as a plain expression.
                bool isName = NamePattern.IsMatch(k >= 0 ? agr.Groups[2].Value.Trim() : text);
                // A declared batch variable such as "_rate" is evaluated as an expression, not
                // read as a field.
                bool isVariable = name.StartsWith("_") && BatchVariables != null && BatchVariables.Exists(name);
                if (k >= 0 && isName)
                {
                    op.CreateAggregate((k + 3) / 4, k == 0 ? 0 : (k - 1) % 4);
                    aggregates++;
                    plain--;
                }
                // The item is a constant only when one literal covers all of it; Text then drops
                // the quotes.
                if (IsLiteral(item[0], item[1]))
                {
                    op.Constant = true;
                    op.Text = text.Substring(1, text.Length - 2);
                }
                else if (op.IsAggregate || (!isVariable && (isName || (FieldsKnown && Connection.FieldIndex(name) >= 0))))
                {
                    op.INFieldName = name;
                    op.INFieldInd = FieldIndex(name, item[0], item[1]);
                }
                else
                {
                    op.INFieldFunction = text;
                }
                // Plain fields keep their field name as output name; aggregates, constants and
                // expressions use the item text as written, quotes included.
                op.OutFieldName = op.INFieldName.Length > 0 && !op.IsAggregate ? op.INFieldName : text;
                // Output positions follow the order outputs are added.
                op.OutFieldInd = Output.Count;
                Output.Add(op);
            }
            if (aggregates > 0 && plain > 0)
            {
                Syntax("Aggregates can not be mixed with other outputs.", from, to);
            }
            if (aggregates + plain == 0)
            {
                Syntax("Outputs are missing.", from, to);
            }
        }

        private void AddOutput(string Name, int Index, string Text)
        {
            TMOutput op = new TMOutput();
            op.INFieldName = Name;
            op.INFieldInd = Index;
            op.Text = Text;
            op.OutFieldName = Name;
            op.OutFieldInd = Output.Count;
            Output.Add(op);
        }

        /// <summary>A key field (TMHSPLIT, TMDEDUP, TMKEEP) into Output.</summary>
        private void AddKeyField(int from, int to)
        {
            string text = Part(from, to);
            // Accepts a NamePattern name or, once fields are known, any text the connection
            // resolves as a field.
            if (!NamePattern.IsMatch(text) && !(FieldsKnown && Connection.FieldIndex(text) >= 0))
            {
                Syntax("Field name expected, found '" + text + "'.", from, to);
                return;
            }
            // The field is looked up without brackets, while Text keeps the item as written.
            AddOutput(StripBrackets(text), FieldIndex(StripBrackets(text), from, to), text);
        }

        private void ReadWhere(int whereKw)
        {
            // Both -1 (from FindKeyword) and Query.Length (from PathEnd) mean there is no WHERE;
            // Where then stays null.
            if (whereKw < 0 || whereKw >= Query.Length)
            {
                return;
            }
            // whereKw + 5 skips "WHERE"; an empty condition leaves Where as "" with an error.
            Where = Part(whereKw + 5, Query.Length);
            if (Where.Length == 0)
            {
                Syntax("WHERE condition is missing.", whereKw, Query.Length);
            }
        }

        /// <summary>The trimmed path between from and to; a syntax error when it is empty.</summary>
        private string ReadPath(int from, int to, out string Path)
        {
            // Path is the caller's public field passed by reference, so it holds the text even
            // when empty.
            Path = Part(from, to);
            if (Path.Length == 0)
            {
                Syntax("Connection file is missing.", from, to);
            }
            return Path;
        }

        /// <summary>
        /// The connection of a .tmc; with late binding, or on a fault, an empty FIX connection.
        /// DataMayBeMissing: an INSERT target's data file is created when it runs.
        /// </summary>
        private TMConnection LoadConnection(string Path, int From, int To, bool DataMayBeMissing)
        {
            // With late binding or an empty path, a blank connection is returned and FieldsKnown
            // stays false from the reset.
            if (Late || Path.Length == 0)
            {
                return new TMConnection();
            }
            if (!File.Exists(Path))
            {
                Error("TC00003", "Connection", From, To, "Connection file " + Path + " not found.");
                return new TMConnection();
            }
            TMConnection conn = new TMConnection();
            try
            {
                // Any exception from LoadProfile becomes a TC00003 error carrying its message.
                conn.LoadProfile(Path);
            }
            catch (Exception e)
            {
                Error("TC00003", "Connection", From, To, "Connection file " + Path + " can not be read. " + e.Message);
                return new TMConnection();
            }
            // ConnectionString is checked as the path of the data file; INSERT passes true because
            // it can create it.
            if (!DataMayBeMissing && !File.Exists(conn.ConnectionString))
            {
                Error("TC00005", "Connection", From, To, "Data file " + conn.ConnectionString + " of " + Path + " not found.");
            }
            // A missing data file does not stop the fields from being known; only a filled
            // FieldArray sets this.
            FieldsKnown = conn.FieldArray != null;
            return conn;
        }

        /// <summary>Index of a field of Connection; an unknown field is a TC00004 error once the fields are known.</summary>
        private int FieldIndex(string Name, int From, int To)
        {
            // Returns -1 with no error while fields are unknown, so late binding never flags field
            // names.
            if (!FieldsKnown)
            {
                return -1;
            }
            int ind = Connection.FieldIndex(Name);
            if (ind < 0)
            {
                Error("TC00004", "Field", From, To, "Unknown field " + Name + " in " + ConnectionPath + ".");
            }
            return ind;
        }

        #endregion

        #region Scanning

        /// <summary>
        /// Finds the '...' and "..." literals and fills Level. As in TMQLBatch.FindAllLiterals, a
        /// quote right after a letter or digit (Bob's) opens none, and a literal is closed by its
        /// own quote not after a backslash. An open literal, [name] or parenthesis is a syntax error.
        /// </summary>
        private void ScanLiterals()
        {
            Literals = new List<TMSimpleComponent>();
            // Every character starts at -1; only characters outside literals and brackets receive
            // a depth.
            Level = new int[Query.Length];
            TMSimpleComponent literal = null;
            int depth = 0;
            int bracket = -1;
            for (int i = 0; i < Query.Length; i++)
            {
                char c = Query[i];
                Level[i] = -1;
                if (literal != null)
                {
                    // Characters are appended including the closing quote, so TextAll holds the
                    // literal with both quotes.
                    literal.TextAll += c;
                    // Closes on the same quote character unless it follows a backslash: 'it\'s'
                    // stays open past \'. For '' the previous character is the opening quote, so
                    // it closes with an empty Text.
                    if (c == literal.TextAll[0] && Query[i - 1] != '\\')
                    {
                        literal.To = i;
                        literal.Length = literal.TextAll.Length;
                        // Text is the inner text with any escapes kept as written.
                        literal.Text = literal.TextAll.Substring(1, literal.Length - 2);
                        literal.IsOK = true;
                        Literals.Add(literal);
                        literal = null;
                    }
                }
                else if (bracket >= 0)
                {
                    // Everything up to and including ']' stays at -1; brackets do not nest.
                    bracket = c == ']' ? -1 : bracket;
                }
                else if ((c == '\'' || c == '"') && (i == 0 || !char.IsLetterOrDigit(Query[i - 1])))
                {
                    literal = new TMSimpleComponent();
                    literal.From = i;
                    literal.TextAll = c.ToString();
                }
                else if (c == '[')
                {
                    bracket = i;
                }
                else
                {
                    // ')' gets the depth after closing and '(' the depth before opening, so both
                    // parentheses share the outer level: in "f(a)" f, ( and ) are 0 and a is 1.
                    depth -= c == ')' ? 1 : 0;
                    Level[i] = depth;
                    depth += c == '(' ? 1 : 0;
                    // Parsing stops at the first unmatched ')'.
                    if (depth < 0)
                    {
                        Syntax("')' without '('.", i, i + 1);
                        return;
                    }
                }
            }
            // Only one unclosed construct is reported, checked in the order literal, bracket,
            // parenthesis.
            if (literal != null)
            {
                Syntax("Literal is not closed.", literal.From, Query.Length);
            }
            else if (bracket >= 0)
            {
                Syntax("'[' is not closed.", bracket, Query.Length);
            }
            else if (depth > 0)
            {
                Syntax("'(' is not closed.", 0, Query.Length);
            }
        }

        private bool IsLiteral(int From, int To)
        {
            // A literal must start at the item's first non-space character and be as long as the
            // trimmed item; "'a' + 'b'" is not a literal.
            string text = Part(From, To);
            int start = SkipSpace(From);
            foreach (TMSimpleComponent literal in Literals)
            {
                if (literal.From == start && literal.Length == text.Length)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>Whole word Keyword (any case) at position i, outside literals and parentheses.</summary>
        private bool IsKeyword(string Keyword, int i)
        {
            int after = i + Keyword.Length;
            // Level 0 excludes literals, brackets and parenthesised text. The word must be
            // preceded by the start, whitespace or ')' and followed by the end, whitespace or '(',
            // so "xFROM" and "FROM_x" do not match. The comparison ignores case.
            return after <= Query.Length && Level[i] == 0
                && string.Compare(Query, i, Keyword, 0, Keyword.Length, true) == 0
                && (i == 0 || char.IsWhiteSpace(Query[i - 1]) || Query[i - 1] == ')')
                && (after == Query.Length || char.IsWhiteSpace(Query[after]) || Query[after] == '(');
        }

        /// <summary>Position of the first Keyword in [From, To), -1 when none.</summary>
        private int FindKeyword(string Keyword, int From, int To)
        {
            for (int i = From; i < To; i++)
            {
                if (IsKeyword(Keyword, i))
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// End of an unquoted path that starts at From: the next path keyword or the end. A keyword
        /// there that is not Allowed is a syntax error.
        /// </summary>
        private int PathEnd(int From, params string[] Allowed)
        {
            // Every position is tried against all path keywords; the first found ends the path.
            for (int i = From; i < Query.Length; i++)
            {
                foreach (string keyword in PathKeywords)
                {
                    if (IsKeyword(keyword, i))
                    {
                        if (Array.IndexOf(Allowed, keyword) < 0)
                        {
                            // The error is recorded, but the position is still returned so the
                            // caller can go on.
                            Syntax("Unexpected " + keyword + ".", i, i + keyword.Length);
                        }
                        return i;
                    }
                }
            }
            return Query.Length;
        }

        /// <summary>The lone '=' in [From, To), not part of ==, &lt;=, &gt;= or !=; -1 when none.</summary>
        private int FindAssign(int From, int To)
        {
            for (int i = From; i < To; i++)
            {
                // The '=' must be at level 0, not followed by '=' and not preceded by '=', '<',
                // '>' or '!'; in "a==b" neither '=' qualifies.
                if (Query[i] == '=' && Level[i] == 0 && (i + 1 >= Query.Length || Query[i + 1] != '=') && (i == 0 || "=<>!".IndexOf(Query[i - 1]) < 0))
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>The parts of [From, To) between commas at parenthesis depth Depth, as {from, to}.</summary>
        private List<int[]> SplitTop(int From, int To, int Depth)
        {
            List<int[]> items = new List<int[]>();
            int start = From;
            for (int i = From; i < To; i++)
            {
                // Literals (-1) and deeper parentheses have other levels, so their commas never
                // split.
                if (Query[i] == ',' && Level[i] == Depth)
                {
                    items.Add(new int[] { start, i });
                    start = i + 1;
                }
            }
            // The last part is always added, so the list is never empty; an empty range gives one
            // empty item.
            items.Add(new int[] { start, To });
            return items;
        }

        private string Part(int From, int To)
        {
            // Returns "" when To <= From, so callers may pass a reversed or empty range.
            return To > From ? Query.Substring(From, To - From).Trim() : "";
        }

        private int SkipSpace(int i)
        {
            while (i < Query.Length && char.IsWhiteSpace(Query[i]))
            {
                i++;
            }
            return i;
        }

        private static string StripBrackets(string Name)
        {
            Name = Name.Trim();
            // "[a b]" becomes "a b"; a lone "[" is returned unchanged because the length must
            // exceed 1.
            return Name.Length > 1 && Name.StartsWith("[") && Name.EndsWith("]") ? Name.Substring(1, Name.Length - 2) : Name;
        }

        /// <summary>A TMFILE file name without trailing (parameters), as TMQLBatch reads it.</summary>
        internal static string FileArgument(string FileName)
        {
            // Cuts from the last '(' only when the name ends with ')' and the '(' is not at index
            // 0: "a.txt(2)" gives "a.txt".
            return FileName.EndsWith(")") && FileName.LastIndexOf("(") > 0 ? FileName.Substring(0, FileName.LastIndexOf("(")).Trim() : FileName;
        }

        private void Syntax(string Message, int From, int To)
        {
            // Every syntax fault uses code TC00002 and the "Syntax error. " prefix.
            Error("TC00002", "Syntax", From, To, "Syntax error. " + Message);
        }

        private void Error(string Code, string Part, int From, int To, string Message)
        {
            // All errors from the parser get Type 0 and the source "Parser".
            CommandParsed.AddStructuredError(0, "Parser", Part, From, To, Code, Message);
        }

        #endregion
    }
}
