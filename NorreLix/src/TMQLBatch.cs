/*
 * Splits a multi-line TMQL script into separate statements, parses each with TMQLParser and runs
 * them in order through TMQLExecute. Errors, statistics, activity and REPORT output are kept in
 * DataTables. CheckBatch must run first: it fills NormalizedLines and, unless variables are in
 * use, stores a parser on every line for Execute to reuse. With late binding or variables, Execute
 * reparses each line just before running it. BatchVariables, BatchReport and two index counters
 * pass from one statement's executor to the next. For transactional runs, file paths become
 * BackupElements entries whose files are copied or moved to BackupPath before they change, and
 * Restore moves them back.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.ComponentModel;

namespace NorreLix
{
    public class TMQLBatch

    {
        /// <summary>
        /// Scratch row shared by ReportLines and the Add/Update helpers. Each one assigns it before
        /// writing, so no value carries over from one call to the next.
        /// </summary>
        private DataRow myRow;
        /// <summary>
        /// Both constructors replace this initializer's table through CreateTableParseResults. The
        /// Errors setter can swap in another table. AddParseError writes by column position, so a
        /// replacement table needs at least six columns.
        /// </summary>
        private DataTable dtParsingResults = new DataTable(); // structure: Type|Source|Line from|Line to| Error Code| Message
        /// <summary>
        /// Gets one row per executed statement. AddStatistics adds it as a placeholder and
        /// UpdateStatistics overwrites it after the statement has run.
        /// </summary>
        private DataTable dtStatistics = new DataTable();  // structure: Start | End | Scanned | Processed | Invalid | Query text
        /// <summary>
        /// Append-only log written through AddActivity. Times are stored as short time strings, so
        /// entries from the same minute cannot be ordered by this column alone.
        /// </summary>
        private DataTable dtActivity = new DataTable(); // structure: Activity | Time | Details
        /// <summary>
        /// Holds a single "Line" column and is rebuilt from BatchReport each time ReportLines is
        /// read.
        /// </summary>
        private DataTable dtReportLine = new DataTable();

        /// <summary>
        /// Reset to true at the start of CheckBatch and before each statement in Execute.
        /// ParseQuery and AddParseError set it to false, so it reflects the most recent parse run.
        /// </summary>
        private bool boParsedOK;
        /// <summary>
        /// Each entry is one statement in script order. Its Index is its 1-based position, and
        /// ParseQuery relies on Index - 1 to write the parser back into this list.
        /// </summary>
        private List<TMQLBatchLine> NormalizedLines = new List<TMQLBatchLine>();
        /// <summary>
        /// IsInLiterals tests character positions against this list. It holds whatever the last
        /// FindAllLiterals call found and is empty until such a call.
        /// </summary>
        private List<TMSimpleComponent> AllLiterals = new List<TMSimpleComponent>();

        /// <summary>
        /// Matched by prefix against the upper-cased line, in this order, and the first hit wins.
        /// "INSERT" comes before "INT", so an INSERT line is never read as INT. Positions 0 to 10
        /// are statement keywords; 11 to 17 plus "_" are declarations that CheckBatch treats as
        /// using variables.
        /// </summary>
        private string[] AllCommands = {"SELECT", "UPDATE", "INSERT", "DELETE", "TMHSPLIT", "TMDEDUP", "TMVJOIN", "TMKEEP", "TMFILE", "ERROR", "REPORT", "STRING", "INT", "LONG", "DECIMAL", "DATETIME", "CHAR", "BOOL", "_" };
        /// <summary>
        /// Position in AllCommands of the last keyword tested. If no keyword matches, the loop
        /// leaves it at the last position, 18.
        /// </summary>
        private int AllCommandsIndex = -1;
        /// <summary>
        /// CheckBatch looks for these words in INSERT lines. Until one of them appears exactly once
        /// outside literals, every following line is appended to the INSERT, even a line that
        /// starts with a keyword.
        /// </summary>
        private string[] InsertExtensions = { "SELECT", "VALUES" };

        /// <summary>
        /// Parser for the inner statement of an extended statement. It is replaced only when an
        /// extended statement is parsed, so it can still hold a parser from an earlier statement.
        /// </summary>
        private TMQLParser TMQLStatementExt;
        /// <summary>
        /// Parser of the statement most recently parsed or selected for execution. CheckBatch and
        /// Execute read it right after ParseQuery or the stored-parser assignment sets it.
        /// </summary>
        private TMQLParser TMQLStatement;
        /// <summary>
        /// Execute replaces this with a fresh executor for every statement. After a failure,
        /// ExecutingObject still exposes the executor that failed.
        /// </summary>
        private TMQLExecute TMQLExec = new TMQLExecute();
        /// <summary>
        /// Execute resets this to 10000 per statement. It is the SELECT chunk size handed to the
        /// executor and the threshold used for TotalRecords.
        /// </summary>
        private int ReadChunkSize = 10000;
        /// <summary>
        /// Set after each SELECT. It holds LinesProcessed when that exceeds ReadChunkSize,
        /// otherwise -1. For example, 25000 processed rows give 25000, and 800 give -1.
        /// </summary>
        private long TotalRecords;
        /// <summary>
        /// This private flag is only ever assigned false, so Execute always takes the ReadChunkSize
        /// branch for SELECT. From and To matter only on the other branch.
        /// </summary>
        private bool ViewRefresh = false;
        private int From=0;
        private int To = 10000;
        /// <summary>
        /// Carried across statements: passed into each executor and read back after it runs. Each
        /// statement continues from the value the previous one left.
        /// </summary>
        private int FunctionNameIndex=1;
        private int WhereNameIndex=1;
        /// <summary>
        /// Execute requires this to be non-empty and creates the folder if it is missing.
        /// </summary>
        private string strExecPath = "";
        /// <summary>
        /// Joined directly with "BackupFile" and an index, with no separator added. "C:\bk\" gives
        /// "C:\bk\BackupFile0", but "C:\bk" gives "C:\bkBackupFile0", so the path must end with a
        /// separator.
        /// </summary>
        private string strBackUpPath = "";

        // Current Line in execution 
        private TMQLBatchLine blCurrentLine=new TMQLBatchLine();

        // In Memory Data Sets
        private List<TMQLBatchDataSource> DataSources = new List<TMQLBatchDataSource>();
        /// <summary>
        /// Holds one entry per Destination path. No method here clears it, so an instance reused
        /// for another run keeps the old entries unless BackupStructure is reset.
        /// </summary>
        private List<TMQLBackupRestoreElement> BackupElements = new List<TMQLBackupRestoreElement>();
        /// <summary>
        /// Suffix for the next backup file. It grows by one after each file copied or moved, so an
        /// element's data and connection files get consecutive names. Starting at 3, the data file
        /// goes to BackupFile3, the connection file to BackupFile4, and the index ends at 5.
        /// </summary>
        int intBackupTempIndex=0;

        /// <summary>
        /// True from just after the path check in Execute until the method ends. The catch block
        /// also sets it back to false.
        /// </summary>
        private bool boExecuting=false;
        /// <summary>
        /// Execute clears it once the path is known to be set. It becomes true on the first parse
        /// or execution failure, and Execute stops at that statement.
        /// </summary>
        private bool boExecuteFailed=false;
        /// <summary>
        /// Handed to each executor and replaced by the executor's list afterwards, so REPORT output
        /// builds up across the statements of a run.
        /// </summary>
        public List<string> BatchReport = new List<string>();

        /// <summary>
        /// Passed to every parser and executor, then replaced by the executor's copy after each
        /// statement. Values set by one statement are therefore visible when later statements are
        /// parsed and run.
        /// </summary>
        public TMQLBatchVariables BatchVariables;

        /// <summary>
        /// ParseQuery passes this to the parser only for stored parses. When it is set,
        /// LoadDataSources returns without loading anything and Execute reparses every line.
        /// </summary>
        private bool bLateBinding;
        /// <summary>
        /// Read only in Execute, and only on the late-binding or variables path, where it triggers
        /// a per-statement Backup before the statement runs.
        /// </summary>
        private bool bTransactional;
        /// <summary>
        /// Set by CheckBatch when a line starts with "_" or with a declaration keyword. It makes
        /// CheckBatch skip parsing and makes Execute parse each line just before running it.
        /// </summary>
        private bool bUsingVariables;

        /// <summary>
        /// Passed to every TMQLParser this class creates. The parameterless constructor leaves all
        /// three null.
        /// </summary>
        public TMPEntitiesFlex TemplateRepository;
        public TMPEntitiesFlex GlobalAssociations;
        public TMPEntitiesFlex DirectoryAssociations;


        /// <summary>
        /// Stored as an int in TMQLBackupRestoreElement.Action. Copy and Move make Backup save the
        /// file and Restore move it back. Delete makes Restore remove a file created during the
        /// run. Nothing in this class assigns Move.
        /// </summary>
        private enum BackupRestoreAction
        {
            /// <summary>
            /// Action value for entries with nothing to copy, such as a file that has only been
            /// read. Backup and Restore skip the file for these entries.
            /// </summary>
            None=0,
            Move=1,
            Copy=2,
            Delete=3
        }


        /// <summary>
        /// Execute refuses to run when this is empty and creates the folder when it does not exist.
        /// The same path is passed to TMQLExecute both as DLLFolderPath and as an Execute argument.
        /// </summary>
        [Browsable(true), Category("Execute"), Description("Execution path. Path to the folder where temp dlls will be stored (Application.UserAppDataPath + \\TMQLCode\\)"), ReadOnly(true)]
        public string DLLTempPath
        {
            get { return strExecPath; }
            set { strExecPath = value; }
        }

        /// <summary>
        /// Backup creates this folder if needed and throws when it is blank. File names are formed
        /// by plain concatenation, so the value needs a trailing separator.
        /// </summary>
        [Browsable(true), Category("Execute"), Description("Backup path. Path to the folder where backup files will be stored (Application.UserAppDataPath + \\TMQLBackup\\"), ReadOnly(true)]
        public string BackupPath
        {
            get { return strBackUpPath; }
            set { strBackUpPath = value; }
        }


        /// <summary>
        /// Replaced at the start of each statement in Execute. After a run or a failure, it is the
        /// executor of the last statement attempted.
        /// </summary>
        [Browsable(true), Category("Execute"), Description("TMQL Execute object which is currently being executed or the last object which was executed"), ReadOnly(true)]
        public TMQLExecute ExecutingObject
        {
            
            get { return TMQLExec; }
            set { TMQLExec = value; }
        }


        /// <summary>
        /// Set before each statement is parsed or run. The Execute catch block uses its Start and
        /// End as the source lines of the error it records.
        /// </summary>
        [Browsable(true), Category("Execute"), Description("Batch line which is currently being executed or the last object which was executed"), ReadOnly(true)]
        public TMQLBatchLine ExecutingLine
        {
            get { return blCurrentLine; }
            set { blCurrentLine = value; }
        }


        [Browsable(true), Category("Execute"), Description("Batch is in execution (TRUE) or not (FALSE)"), ReadOnly(true)]
        public bool Executing
        {
            get { return boExecuting; }
        }

        [Browsable(true), Category("Execute"), Description("Execute failed (errors in Error table)"), ReadOnly(true)]
        public bool ExecutionFailed
        {
            get { return boExecuteFailed; }
        }

        /// <summary>
        /// Execute iterates this list directly. Without late binding or variables, each entry must
        /// already carry ParsedStatament from CheckBatch.
        /// </summary>
        [Browsable(true), Category("Global Settings"), Description("Get or set list of the TMQL statment list"), ReadOnly(true)]
        public List<TMQLBatchLine> StatementList
        {
            get { return NormalizedLines; }
            set { NormalizedLines = value; }
        }

        /// <summary>
        /// CheckBatch adds parse errors here without clearing earlier ones. Execute clears all rows
        /// first and then adds any parse or execution failure of the run.
        /// </summary>
        [Browsable(true), Category("Errors"), Description("Parse error(s) table or parse and execute error table"), ReadOnly(true)]
        public DataTable Errors
        {
            // returns table from memory 
            get { return dtParsingResults; }
            set { dtParsingResults = value; }
        }

        /// <summary>
        /// Each read clears and refills the same table instance from BatchReport, so a table
        /// obtained earlier changes when this property is read again.
        /// </summary>
        [Browsable(true), Category("Errors"), Description("Results of the REPORT TMQL statments (if any)"), ReadOnly(true)]
        public DataTable ReportLines
        {
            get
            {

                // Rows from a previous read are dropped so that lines are not duplicated.
                dtReportLine.Rows.Clear();

                foreach (string rl in BatchReport)
                {
                    myRow = dtReportLine.NewRow();
                    myRow[0] = rl;
                    dtReportLine.Rows.Add(myRow);
                }

                return dtReportLine;

            }
        }


        /// <summary>
        /// Rows come in pairs of calls: AddStatistics before a statement runs and UpdateStatistics
        /// after it. A statement that throws leaves its placeholder row with an empty End.
        /// </summary>
        [Browsable(true), Category("Execute"), Description("Execution statistics table"), ReadOnly(true)]
        public DataTable Statistics
        {
            // returns table from memory 
            get { return dtStatistics; }
        }

        [Browsable(true), Category("Execute"), Description("Execution activity table"), ReadOnly(true)]
        public DataTable Activity
        {
            // returns table from memory 
            get { return dtActivity; }
        }

        


        /// <summary>
        /// After CheckBatch, true only if no statement recorded an error. During Execute it is
        /// reset per statement, so afterwards it reflects the last statement parsed.
        /// </summary>
        [Browsable(true), Category("Errors"), Description("Return true if all lines (statements) were parsed with no errors"), ReadOnly(true)]
        public bool IsParseOK
        {

            get { return boParsedOK; }
        }

        /// <summary>
        /// When true, LoadDataSources loads nothing and Execute reparses each statement just before
        /// running it. Stored parses made by CheckBatch pass this value to TMQLParser.ParseQuery.
        /// </summary>
        [Browsable(true), Category("Global Settings"), Description("Get or set late binding indicator. False (default) will check all command parameters and files before execution. True - check before line is executed."), ReadOnly(true)]
        public bool LateBinding
        {
            

            get { return bLateBinding; }
            set { bLateBinding = value; }
        }

        /// <summary>
        /// Execute acts on this only when late binding or variables are in use. On the stored-parse
        /// path, backup depends on LoadDataSources, LoadBackup and Backup being called around
        /// Execute.
        /// </summary>
        [Browsable(true), Category("Global Settings"), Description("Create backup of files before execution and restore them if batch had any errors during the execution."), ReadOnly(true)]
        public bool Transactional
        {
            

            get { return bTransactional; }
            set { bTransactional = value; }
        }

        /// <summary>
        /// True when NormalizedLines has no entries, including after CheckBatch receives an empty
        /// array or a script made only of blank and comment lines.
        /// </summary>
        [Browsable(true), Category("Errors"), Description("Return true if list of the statements is empty"), ReadOnly(true)]
        public bool IsListEmpty
        {
            // if there are any statements in the List NormalizedLines
            get 
            {
                if (NormalizedLines.Count > 0)
                {
                    return false;
                }

                return true;

            }
        }


        // add public exposure of backup engine 
        [Browsable(true), Category("System"), Description("List of backup files"), ReadOnly(false)]
        public List<TMQLBackupRestoreElement> BackupStructure
        {
            // Exposed together with BackupFileIndex so that the backup list and the next file
            // suffix can be saved and handed back, letting Restore run on a different instance.
            get { return BackupElements; }
            set { BackupElements = value; }
        }

        /// <summary>
        /// When restoring a saved BackupStructure, set this as well. Otherwise new backups restart
        /// at the old suffixes, and Backup deletes any file already at a reused name before
        /// writing.
        /// </summary>
        [Browsable(true), Category("System"), Description("Backup temporary file index"), ReadOnly(false)]
        public int BackupFileIndex
        {
            get { return intBackupTempIndex; }
            set { intBackupTempIndex = value; }
        }

        #region Core Procedures 

        /// <summary>
        /// Parse results, statistics, activity and report tables are created here. Repositories
        /// stay null and are passed as null to every parser.
        /// </summary>
        public TMQLBatch()
        {
            // create empty results table
            CreateTableParseResults();
            CreateTableStatistics();
            CreateTableActivity();
            CreateTableReportLine();
        }

        /// <summary>
        /// The three repositories are stored as given and passed unchanged to each TMQLParser.
        /// </summary>
        public TMQLBatch(TMPEntitiesFlex INTemplateRepository, TMPEntitiesFlex INDirectoryAssociations, TMPEntitiesFlex INGlobalAssociations)
        {

            TemplateRepository = INTemplateRepository;
            DirectoryAssociations = INDirectoryAssociations;
            GlobalAssociations = INGlobalAssociations;
            // create empty results table
            CreateTableParseResults();
            CreateTableStatistics();
            CreateTableActivity();
            CreateTableReportLine();
        }

        // this will parse each line 
        // (if next line does not start with TMQL command name 
        // will concatenate lines  

        public bool CheckBatch(string[] BatchLines)
        {
            string currentLine = "";
            // Discards statements and stored parsers from an earlier call. The Errors table is not
            // cleared here.
            NormalizedLines = new List<TMQLBatchLine>();

            // temp string to concatente lines 
            string tmpCommand = "";
            // True while a statement is being collected. The next blank or comment line, the next
            // keyword line, or the end of input closes it.
            bool IsConcatenationActiveOn = false;
            int lineIndexFrom = 0;
            bool IsExtension = false;
            string TMQLCommandName = "";
            // 1-based number of the input line being read. Every line, blank ones included,
            // advances it, so Start and End match the caller's line numbers.
            int tmpLineCount = 1;
            bool WhatTMQLCommand=false;

            // using and setting global variable 
            boParsedOK = true;
            bUsingVariables = false;

            try
            {

                AddActivity("Parse", DateTime.Now, "Parse Batch Start");
                
                TMQLBatchLine myBatchLine;

                foreach (string stringLine in BatchLines)
                {
                    currentLine = stringLine;

                    // Only whole-line comments are removed. Text after "//" on a line that starts
                    // with code stays in the statement.
                    if (stringLine.Contains("//"))
                    {
                        if (stringLine.Trim().StartsWith("//"))
                        {
                            currentLine = "";
                        }
                    }


                    // empty lines terminate commands 
                    if (stringLine.Trim() == string.Empty || currentLine.Trim() == string.Empty)
                    {
                        if (IsConcatenationActiveOn)
                        {
                            // create a line and add to a list of parsed lines
                            myBatchLine = new TMQLBatchLine();
                            myBatchLine.CommandLine = tmpCommand;
                            myBatchLine.Command = TMQLCommandName.ToUpper();
                            myBatchLine.Start = lineIndexFrom;
                            // End is the line before this blank one, which has not been counted
                            // yet.
                            myBatchLine.End = tmpLineCount - 1;
                            myBatchLine.Index = NormalizedLines.Count + 1;
                            NormalizedLines.Add(myBatchLine);

                            IsConcatenationActiveOn = false;
                            TMQLCommandName = "";
                        }

                        // Blank lines outside a statement still advance the line count.
                        tmpLineCount += 1;
                    }
                    else
                    {
                        // check if concatenation flag is off = TRUE 
                        //     if off start saving lines from original until chr(10) 
                        // search for keyword. If keyword found continue to next line 


                        // check if concatenation flag is off = TRUE 
                        if (!IsConcatenationActiveOn)
                        {

                            // check if this is TMQL variable declaration 
                            if (currentLine.Trim().StartsWith("_"))
                            {
                                myBatchLine = new TMQLBatchLine();
                                myBatchLine.CommandLine = currentLine;

                                // detect what TMQL command 
                                myBatchLine.Command = "_";

                                // set source line start number 
                                myBatchLine.Start = tmpLineCount;
                                myBatchLine.End = tmpLineCount;
                                // set normalized line number  
                                myBatchLine.Index = NormalizedLines.Count + 1;
                                NormalizedLines.Add(myBatchLine);
                                tmpLineCount += 1;

                                bUsingVariables = true;

                                // The declaration is stored whole and collection stays off, so the
                                // next line must start a statement of its own.
                                continue;
                            }


                            // start extracting lines 
                            tmpCommand = "";
                            TMQLCommandName = "";
                            AllCommandsIndex = -1;
                           
                            // Matching is on the upper-cased line, so lower-case keywords are
                            // accepted and stored in upper case.
                            foreach (string TMQLCommandString in AllCommands)
                            {

                                AllCommandsIndex += 1;
                                if (currentLine.ToUpper().StartsWith(TMQLCommandString))
                                {
                                    TMQLCommandName = TMQLCommandString;
                                    break;
                                }

                            }

                            // if match for variable found use logic for concatenation 
                            if (AllCommandsIndex > 10)
                            {
                                bUsingVariables = true;
                            }


                            // check if TMQL command is invalid 
                            if (TMQLCommandName == string.Empty)
                            {
                                AddParseError("Error", "Parser", tmpLineCount, tmpLineCount, "TM00001", "Batch Parse - Invalid Command." + currentLine);
                                return false;
                            }

                            IsConcatenationActiveOn = true;
                            lineIndexFrom = tmpLineCount;
                            // For a one-line INSERT such as "INSERT INTO t VALUES (1)", VALUES
                            // occurs once, so IsExtension is already true and keyword lines that
                            // follow open new statements.
                            if (TMQLCommandName == "INSERT")
                            {
                                IsExtension = CheckLineForExtensions(currentLine.ToUpper(), currentLine.IndexOf(TMQLCommandName) + 2, InsertExtensions);
                            }

                            tmpCommand = currentLine.Trim();
                        }
                        else
                        {
                            // Until an extension word is seen, the line is appended whatever it
                            // starts with. For example, after "INSERT INTO t", a line "SELECT a
                            // FROM b" joins the INSERT, and that SELECT also sets IsExtension.
                            if (TMQLCommandName == "INSERT" && IsExtension == false)
                            {
                                IsExtension = CheckLineForExtensions(currentLine.ToUpper(), currentLine.IndexOf(TMQLCommandName) + 2, InsertExtensions);
                                tmpCommand = tmpCommand + " " + currentLine.Trim();
                            }
                            else
                            {
                                WhatTMQLCommand = false;
                                AllCommandsIndex = -1; 
                                foreach (string TMQLCommandString in AllCommands)
                                {
                                    AllCommandsIndex += 1;
                                    if (currentLine.ToUpper().StartsWith(TMQLCommandString))
                                    {
                                        WhatTMQLCommand = true;

                                            myBatchLine = new TMQLBatchLine();
                                            // The collected text is closed under its own keyword
                                            // before TMQLCommandName switches to the keyword of
                                            // this line.
                                            myBatchLine.CommandLine = tmpCommand;

                                            // the closed statement keeps its own keyword; the new statement takes the line's
                                            myBatchLine.Command = TMQLCommandName.ToUpper();
                                            TMQLCommandName = TMQLCommandString;

                                            // set source line start number 
                                            myBatchLine.Start = lineIndexFrom;
                                            // End is the previous input line, because this line
                                            // opens the next statement.
                                            myBatchLine.End = tmpLineCount - 1;
                                            // set normalized line number  
                                            myBatchLine.Index = NormalizedLines.Count + 1;
                                            NormalizedLines.Add(myBatchLine);

                                            lineIndexFrom = tmpLineCount;
                                            // Unlike a statement's first line in the branch above,
                                            // the text is stored untrimmed here.
                                            tmpCommand = currentLine;
                                            if (TMQLCommandName == "INSERT")
                                            {
                                                IsExtension = CheckLineForExtensions(currentLine.ToUpper(), currentLine.IndexOf(TMQLCommandName) + 2, InsertExtensions);
                                            }


                                        // In this branch, ERROR and REPORT (positions 9 and 10)
                                        // also set bUsingVariables, together with the declaration
                                        // keywords and "_".
                                        if (AllCommandsIndex > 8)
                                        {
                                            bUsingVariables = true;
                                        }

                                        break;
                                    }
                                }


                                // No keyword at the start of the line, so it continues the current
                                // statement.
                                if (!WhatTMQLCommand)
                                {
                                    // concatenating lines 
                                    tmpCommand = tmpCommand + " " + currentLine.Trim();
                                }
                            }
                        }


                        tmpLineCount += 1;
                    }
                }

                // if last line in batch is not processed need to be added 
                if (IsConcatenationActiveOn)
                {
                    myBatchLine = new TMQLBatchLine();
                    myBatchLine.CommandLine = tmpCommand;

                    // detect what TMQL command 
                    myBatchLine.Command = TMQLCommandName.ToUpper();

                    // set source line start number 
                    myBatchLine.Start = lineIndexFrom;
                    myBatchLine.End = tmpLineCount - 1;
                    // set normalized line number  
                    myBatchLine.Index = NormalizedLines.Count + 1;
                    NormalizedLines.Add(myBatchLine);
                }



                // With variables present, nothing is parsed here. Execute parses each statement
                // right before running it, after earlier statements have updated BatchVariables.
                if (!bUsingVariables)
                {
                    // parse normalized lines with no execute 
                    foreach (TMQLBatchLine BatchLine in NormalizedLines)
                    {

                        AddActivity("Parse Query Start", DateTime.Now, BatchLine.CommandLine);

                        // ParseOnly false means the parse honours bLateBinding and the parser is
                        // stored on the line for Execute to reuse.
                        ParseQuery(BatchLine, false);

                        // TMQLStatement is the parser that ParseQuery just created for this line.
                        if (TMQLStatement.IsOK)
                        {
                            AddActivity("Parse Query End", DateTime.Now, "OK - Late Binding " + bLateBinding.ToString());
                        }
                        else
                        {
                            AddActivity("Parse Query End", DateTime.Now, "FAILED - Late Binding " + bLateBinding.ToString());
                        }

                    }
                }

                
            }
            catch (Exception e)
            {
                // Any exception, from a failing ParseQuery for example, is logged and rethrown as
                // an ApplicationException with Source "System" and the original message appended.
                AddActivity("Batch Parse", DateTime.Now, e.Message);
                ApplicationException AppEx = new ApplicationException("Batch Parse Error:" + e.Message);
                AppEx.Source = "System";
                throw AppEx;
            }



            // False if an unknown command stopped the scan or any statement's parse recorded an
            // error.
            return boParsedOK;


            
        }
        #endregion  

        #region Parse And Normalize Newlines 
        /// <summary>
        /// Parses one statement with a new TMQLParser and sets TMQLStatement. ParseOnly true parses
        /// with late binding off and stores nothing. ParseOnly false parses with bLateBinding and
        /// saves the parser into NormalizedLines at Index - 1, so Index must match the line's
        /// position. Type 0 errors are copied into the Errors table under the statement's source
        /// line range.
        /// </summary>
        private void ParseQuery(TMQLBatchLine QueryString, bool ParseOnly)
        {

            TMQLStatement = new TMQLParser(TemplateRepository, DirectoryAssociations, GlobalAssociations);
            // The parser sees the current variables, so during Execute values set by earlier
            // statements are available.
            TMQLStatement.BatchVariables = BatchVariables;

            try
            {
                if (ParseOnly)
                {
                    TMQLStatement.ParseQuery(QueryString.CommandLine, false);
                }
                else
                {
                    TMQLStatement.ParseQuery(QueryString.CommandLine, bLateBinding);
                }

            }

            catch (Exception e)
            {
                // A parser exception is turned into a structured TC00001 error with -1 positions,
                // so it reaches the Errors table through the same loop as ordinary parse errors.
                TMQLStatement.CommandParsed.AddStructuredError(0, "Parser", "Query", -1, -1, "TC00001", "Parsing Error." + e.Message);
                TMQLStatement.CommandParsed.IsOK = false;
                
            }

            try
            {
                // For an extended statement, CommandParsed.Value holds the inner statement text. A
                // second parser checks it with the same late-binding choice as the outer one.
                if (TMQLStatement.CommandParsed.IsExtended)
                {
                    TMQLStatementExt = new TMQLParser(TemplateRepository, DirectoryAssociations, GlobalAssociations);
                    TMQLStatementExt.BatchVariables = BatchVariables;

                    if (ParseOnly)
                    {
                        TMQLStatementExt.ParseQuery(TMQLStatement.CommandParsed.Value, false);
                    }
                    else
                    {
                        TMQLStatementExt.ParseQuery(TMQLStatement.CommandParsed.Value, bLateBinding);
                    }

                    // A failing inner statement marks the outer one as failed too, so callers only
                    // need to check TMQLStatement.
                    if (TMQLStatementExt.CommandParsed.IsOK == false)
                    {
                        TMQLStatement.CommandParsed.IsOK = false;
                    }
                }

            }
            catch (Exception e2)
            {
                // ValueInd is recorded as the error position so that the failure points into the
                // inner text.
                TMQLStatement.CommandParsed.AddStructuredError(0, "Parser", "Extended Query", TMQLStatement.CommandParsed.ValueInd, -1, "TC00001", "Parsing Insert Select Error." + e2.Message);
                TMQLStatement.CommandParsed.IsOK = false;
            }


            // add parsing/validation errors to the batch error table 
            if (TMQLStatement.IsOK == false)
            {
                // Set explicitly, because the statement counts as failed even when none of its
                // errors has Type 0 and nothing is copied to the table.
                boParsedOK = false;

                foreach (TMStructuredError Error in TMQLStatement.CommandParsed.ErrorsStructures)
                {
                    // Only entries with Type 0 are copied. Entries of any other Type stay on the
                    // parser.
                    if (Error.Type == 0)
                    {
                        AddParseError("Error", Error.Source, QueryString.Start, QueryString.End, Error.ErrorCode, Error.ErrorMessage);
                    }
                }

            }

            // Inner-statement errors are reported under the outer statement's line range, because
            // the inner text has no source lines of its own.
            if (TMQLStatement.CommandParsed.IsExtended && TMQLStatementExt.IsOK == false)
            {
                boParsedOK = false;

                foreach (TMStructuredError ErrorExt in TMQLStatementExt.CommandParsed.ErrorsStructures)
                {
                    if (ErrorExt.Type == 0)
                    {
                        AddParseError("Error", ErrorExt.Source, QueryString.Start, QueryString.End, ErrorExt.ErrorCode, ErrorExt.ErrorMessage);
                    }
                }

            }


            // save parsed statement 
            if (ParseOnly == false)
            {

                // Overwrites the entry in the list rather than the QueryString argument, so the
                // parser lands in NormalizedLines even if the two are different objects.
                NormalizedLines[QueryString.Index - 1].ParsedStatament = TMQLStatement;
                if (TMQLStatement.CommandParsed.IsExtended)
                {
                    NormalizedLines[QueryString.Index - 1].ParsedStatamentExtended = TMQLStatementExt;
                }

            }

        }

        /// <summary>
        /// Creates six read-only string columns that AddParseError fills by position: type, source,
        /// first line, last line, code and message. The first column's name is four spaces.
        /// </summary>
        private void CreateTableParseResults()
        {

            dtParsingResults = new DataTable();

            DataColumn myColumn;

            for (int i = 0; i < 6; i++)
            {
                myColumn = new DataColumn();
                myColumn.DataType = System.Type.GetType("System.String");
                myColumn.ReadOnly = true;


                switch (i)
                {
                    case 0:
                        myColumn.ColumnName = "    ";
                        break;
                    case 1:
                        myColumn.ColumnName = "Source";
                        break;
                    case 2:
                        myColumn.ColumnName = "From";
                        break;
                    case 3:
                        myColumn.ColumnName = "To";
                        break;
                    case 4:
                        myColumn.ColumnName = "Code";
                        break;
                    case 5:
                        myColumn.ColumnName = "Description";
                        break;
                }

                dtParsingResults.Columns.Add(myColumn);

            }

        }

        /// <summary>
        /// Columns are writable because UpdateStatistics edits the last row in place after a
        /// statement finishes.
        /// </summary>
        private void CreateTableStatistics()
        {

            dtStatistics = new DataTable();
            DataColumn myColumn;

            for (int i = 0; i < 6; i++)
            {
                myColumn = new DataColumn();
                myColumn.DataType = System.Type.GetType("System.String");
                myColumn.ReadOnly = false;


                switch (i)
                {
                    case 0:
                        myColumn.ColumnName = "Start";
                        break;
                    case 1:
                        myColumn.ColumnName = "End";
                        break;
                    case 2:
                        myColumn.ColumnName = "Scanned";
                        break;
                    case 3:
                        myColumn.ColumnName = "Processed";
                        break;
                    case 4:
                        myColumn.ColumnName = "Invalid";
                        break;
                    case 5:
                        myColumn.ColumnName = "Query";
                        break;
                }

                dtStatistics.Columns.Add(myColumn);

            }

        }

        /// <summary>
        /// Three string columns matching AddActivity's arguments in order.
        /// </summary>
        private void CreateTableActivity()
        {

            dtActivity = new DataTable();
            DataColumn myColumn;

            for (int i = 0; i < 3; i++)
            {
                myColumn = new DataColumn();
                myColumn.DataType = System.Type.GetType("System.String");
                myColumn.ReadOnly = false;


                switch (i)
                {
                    case 0:
                        myColumn.ColumnName = "Activity";
                        break;
                    case 1:
                        myColumn.ColumnName = "Time";
                        break;
                    case 2:
                        myColumn.ColumnName = "Details";
                        break;
                }

                dtActivity.Columns.Add(myColumn);

            }

        }

        /// <summary>
        /// One writable string column, refilled from BatchReport by the ReportLines getter.
        /// </summary>
        private void CreateTableReportLine()
        {

            dtReportLine = new DataTable();
            DataColumn myColumn;

            myColumn = new DataColumn();
            myColumn.DataType = System.Type.GetType("System.String");
            myColumn.ColumnName = "Line";
            myColumn.ReadOnly = false;
            dtReportLine.Columns.Add(myColumn);
            

        }

        /// <summary>
        /// Line numbers are stored as text. Adding any row also clears boParsedOK, so an execution
        /// error recorded through this method also makes IsParseOK false.
        /// </summary>
        private void AddParseError(string Type, string Source, int LineFrom, int LineTo, string ErrorCode, string ErrorMessage)
        {

            myRow = dtParsingResults.NewRow();
            myRow[0] = Type;
            myRow[1] = Source;
            myRow[2] = LineFrom.ToString();
            myRow[3] = LineTo.ToString();
            myRow[4] = ErrorCode;
            myRow[5] = ErrorMessage;
            dtParsingResults.Rows.Add(myRow);
            boParsedOK = false;
            
        }

        /// <summary>
        /// Adds the placeholder row for a statement about to run. The End column is left empty here
        /// and filled by UpdateStatistics.
        /// </summary>
        private void AddStatistics(DateTime Start, DateTime End, long Scanned, long Processed, long Invalid, string Query)
        {

            myRow = dtStatistics.NewRow();
            myRow[0] = Start.ToShortTimeString();
            myRow[1] = "";
            myRow[2] = Scanned.ToString();
            myRow[3] = Processed.ToString();
            myRow[4] = Invalid.ToString();
            myRow[5] = Query;
            dtStatistics.Rows.Add(myRow);

        }

        /// <summary>
        /// Public, so the host can add its own entries to the same log. Only the short time form of
        /// Start is kept.
        /// </summary>
        public void AddActivity(string Activity, DateTime Start, string Details)
        {

            myRow = dtActivity.NewRow();
            myRow[0] = Activity;
            myRow[1] = Start.ToShortTimeString();
            myRow[2] = Details;
            dtActivity.Rows.Add(myRow);

        }

        /// <summary>
        /// Rewrites the last statistics row, so it must follow the matching AddStatistics. With no
        /// rows, Rows[-1] throws. AcceptChanges commits every pending change in the table, not just
        /// this row.
        /// </summary>
        private void UpdateStatistics(DateTime Start, DateTime End, long Scanned, long Processed, long Invalid, string Query)
        {

            myRow = dtStatistics.Rows[dtStatistics.Rows.Count-1];
            myRow[0] = Start.ToShortTimeString();
            myRow[1] = End.ToShortTimeString();
            myRow[2] = Scanned.ToString();
            myRow[3] = Processed.ToString();
            myRow[4] = Invalid.ToString();
            myRow[5] = Query;
            dtStatistics.AcceptChanges();

        }

        #endregion 

        #region Strings and literals functions / logic

        /// <summary>
        /// Scans one text for quoted literals and "//" comments, storing each with inclusive From
        /// and To positions. TextAll keeps the quotes, and Text drops them. A quote opens a literal
        /// only after a delimiter or at the start. A quote preceded by a backslash does not close
        /// it. Example: "WHERE n = 'ab'" gives From 10, To 13, TextAll "'ab'", Text "ab", Type 0.
        /// </summary>
        private void FindAllLiterals(string LineText)
        {
            // load literals from a given line of text 
            AllLiterals = new List<TMSimpleComponent>();

            char[] Chars = LineText.ToCharArray();
            bool LiteralIsOn = false;
            bool CommentIsOn = false;
            // Holds the previous character. It starts as a space, so a quote in the first position
            // still opens a literal.
            char tmpCurrentChar = Convert.ToChar(" ");
            bool IsSingleQuote = false;
            char[] CommandDelimiters = { ' ', '(', ')', '+', '-', '/', '*', ',', 
                                        '[' ,']', '{', '}'};

            // internally saving last literal until its parsed 
            TMSimpleComponent tmpLiterCommand = new TMSimpleComponent();

            int i = 0;

            // Parse for Literals 
            for (; i < LineText.Length; i++)
            {
                if (LiteralIsOn)
                {
                    // we have a single quote will deal  with other literals 
                    if (IsSingleQuote)
                    {
                        // check for end of single quote liter End Char is not Escape
                        // and next char is single quote 
                        if (tmpCurrentChar != '\\' && Chars[i] == Convert.ToChar("'"))
                        {
                            LiteralIsOn = false;
                            // The closing quote is added here because LiteralIsOn is already false
                            // when the shared append runs at the bottom of the loop.
                            tmpLiterCommand.To = i;

                            tmpLiterCommand.TextAll += Chars[i];
                            tmpLiterCommand.Length = tmpLiterCommand.TextAll.Length;

                            tmpLiterCommand.Text = "";

                            // An empty literal "''" has length 2 and keeps an empty Text.
                            if (tmpLiterCommand.TextAll.Length > 2)
                            {
                                tmpLiterCommand.Text = tmpLiterCommand.TextAll.Substring(1, tmpLiterCommand.TextAll.Length - 2);
                            }

                            tmpLiterCommand.IsOK = true;
                            tmpLiterCommand.Level = 0;
                            tmpLiterCommand.Type = 0;
                            AllLiterals.Add(tmpLiterCommand);

                        }
                    }
                    else
                    {

                        if (tmpCurrentChar != '\\' && Chars[i] == Convert.ToChar("\""))
                        {
                            LiteralIsOn = false;
                            tmpLiterCommand.To = i;

                            tmpLiterCommand.TextAll += Chars[i];
                            tmpLiterCommand.Length = tmpLiterCommand.TextAll.Length;

                            tmpLiterCommand.Text = "";

                            if (tmpLiterCommand.TextAll.Length > 2)
                            {
                                tmpLiterCommand.Text = tmpLiterCommand.TextAll.Substring(1, tmpLiterCommand.TextAll.Length - 2);
                            }

                            tmpLiterCommand.IsOK = true;
                            tmpLiterCommand.Level = 0;
                            tmpLiterCommand.Type = 0;
                            AllLiterals.Add(tmpLiterCommand);

                        }
                    }

                }
                else
                {

                    // find start of the comment /
                    if (Chars[i] == '/' && tmpCurrentChar == '/' && CommentIsOn == false)
                    {
                        CommentIsOn = true;
                        tmpLiterCommand = new TMSimpleComponent();
                        tmpLiterCommand.From = i - 1;
                        tmpLiterCommand.TextAll += Chars[i];
                        tmpLiterCommand.IsOK = true;

                    }

                    // The newline ends the comment but is not part of it: To is the character
                    // before it, and the flag is off before the shared append.
                    if (CommentIsOn && Chars[i] == '\n')
                    {
                        CommentIsOn = false;
                        tmpLiterCommand.To = i-1;

                        tmpLiterCommand.Length = tmpLiterCommand.TextAll.Length;
                        tmpLiterCommand.Text = tmpLiterCommand.TextAll;
                        tmpLiterCommand.IsOK = true;
                        tmpLiterCommand.Level = 0;
                        tmpLiterCommand.Type = 1;
                        AllLiterals.Add(tmpLiterCommand);
                    }



                    // find start of the single quoted literal
                    if (Chars[i] == Convert.ToChar("'") && CommentIsOn==false && IsInDelimiters(tmpCurrentChar, CommandDelimiters))
                    {
                        tmpLiterCommand = new TMSimpleComponent();
                        tmpLiterCommand.From = i;
                        tmpLiterCommand.IsOK = true;

                        LiteralIsOn = true;
                        IsSingleQuote = true;
                    }

                    // find start of the double quoted literal
                    if (Chars[i] == Convert.ToChar("\"") && CommentIsOn == false && IsInDelimiters(tmpCurrentChar, CommandDelimiters))
                    {
                        tmpLiterCommand = new TMSimpleComponent();
                        tmpLiterCommand.From = i;

                        LiteralIsOn = true;
                        IsSingleQuote = false;
                    }
                }

                // Adds the current character to the open literal or comment. On an opening
                // character this is what puts the opening quote into TextAll.
                if (LiteralIsOn || CommentIsOn)
                {
                    tmpLiterCommand.TextAll += Chars[i];
                }

                tmpCurrentChar = Chars[i];
            }

            if (LiteralIsOn)
            {
                // The loop left i at the text length, so this steps back to the last index.
                i--;
                // mark Literal as broken - not closed 

                if ((Chars[i] == Convert.ToChar("'") && IsSingleQuote != false)
                    || (Chars[i] == Convert.ToChar("\"") && IsSingleQuote == false))
                {

                    tmpLiterCommand.To = i;
                    tmpLiterCommand.TextAll += Chars[i];
                    tmpLiterCommand.Length = tmpLiterCommand.TextAll.Length;
                    tmpLiterCommand.Text = "";
                    if (tmpLiterCommand.TextAll.Length > 2)
                    {
                        tmpLiterCommand.Text = tmpLiterCommand.TextAll.Substring(1, tmpLiterCommand.TextAll.Length - 2);
                    }
                    tmpLiterCommand.IsOK = true;
                    tmpLiterCommand.Type = 0;

                }
                else
                {
                    // Otherwise the literal is stored unclosed with IsOK false. "x 'ab" gives
                    // TextAll "'ab", Text "ab" and To 4.
                    tmpLiterCommand.IsOK = false;
                    tmpLiterCommand.To = i;
              
                    tmpLiterCommand.Length = tmpLiterCommand.TextAll.Length;

                    tmpLiterCommand.Text = "";
                    if (tmpLiterCommand.TextAll.Length > 1)
                    {
                        tmpLiterCommand.Text = tmpLiterCommand.TextAll.Substring(1);
                    }

                    tmpLiterCommand.Type = 0;
     
                }



                tmpLiterCommand.Level = 0;
                AllLiterals.Add(tmpLiterCommand);


            }


            // mark comment as broken - not closed 
            if (CommentIsOn)
            {
                tmpLiterCommand.To = i-1;

                tmpLiterCommand.Length = tmpLiterCommand.TextAll.Length;
                tmpLiterCommand.Text = tmpLiterCommand.TextAll;
                tmpLiterCommand.IsOK = true;
                tmpLiterCommand.Level = 0;
                tmpLiterCommand.Type = 1;
                AllLiterals.Add(tmpLiterCommand);

            }

        }

        /// <summary>
        /// Linear search of the delimiter array; false for an empty array.
        /// </summary>
        private bool IsInDelimiters(char InChar, char[] Delimiters)
        {
            for (int i = 0; i < Delimiters.Length; i++)
            {
                if (InChar == Delimiters[i])
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Tests both ends inclusively against every stored literal and comment. Positions inside
        /// comments therefore count as well.
        /// </summary>
        private bool IsInLiterals(int INCharPos)
        {
            int tmpLitcount = 0;
            int tmpLitTotal = AllLiterals.Count;

            if (tmpLitTotal <= 0)
            {
                return false;
            }

            for (tmpLitcount = 0; tmpLitcount < tmpLitTotal; tmpLitcount++)
            {
                if (INCharPos >= AllLiterals[tmpLitcount].From && INCharPos <= AllLiterals[tmpLitcount].To)
                {
                    return true;
                }
            }

            return false;

        }


        #endregion

        #region Normalization functions.
        /// <summary>
        /// Returns true as soon as any word in Extensions occurs exactly once in the whole INLine
        /// outside literals. The order of Extensions only changes which word is tested first.
        /// </summary>
        private bool CheckLineForExtensions(string INLine, int StartFrom, string[] Extensions)
        {
            string tmpCommandText = INLine.Substring(StartFrom);

            foreach (string TMQLCommandString in Extensions)
            {

                if (OccursOnce(INLine, TMQLCommandString))
                {
                    return true;
                }
            }

            return false;
        }


        /// <summary>
        /// Counts plain substring matches, so a word inside a longer one also counts. The literal
        /// test uses the match position plus one. Example: "INSERT INTO t SELECT a FROM (SELECT b)"
        /// has two matches for SELECT, so the result is false.
        /// </summary>
        private bool OccursOnce(string CommandText, string INCommandComponent)
        {

            // simplest parse 
            int TmpOccurences = 0;

            // Quick case: the first and last match are the same and that match is outside
            // literals.
            if (CommandText.IndexOf(INCommandComponent) == CommandText.LastIndexOf(INCommandComponent)
                && CommandText.IndexOf(INCommandComponent) > -1 && !IsInLiterals(CommandText.IndexOf(INCommandComponent)+1))
            {
                return true;

            }

            int count = 0;
            int StartIndex = 0;
            // Otherwise every match is visited, each search starting one character after the
            // previous match, and only matches outside literals are counted. Exactly one such
            // match returns true.
            while (CommandText.IndexOf(INCommandComponent,StartIndex) > -1)
            {
                if (!IsInLiterals(CommandText.IndexOf(INCommandComponent,StartIndex) + 1))
                {
                    count++;
                    TmpOccurences++;
                    // keep going 
                    StartIndex = CommandText.IndexOf(INCommandComponent,StartIndex) + 1;
                    if (count!=2)
                    {
                        continue;
                    }
                }
                else
                {
                    StartIndex = CommandText.IndexOf(INCommandComponent,StartIndex) + 1;
                }
            }
            if (TmpOccurences == 1)
            {
                return true;
            }


            return false;

        }

        #endregion

        #region Backup / Restore Operations 

        /// <summary>
        /// Builds DataSources from the parsers that CheckBatch stored on each line, so it needs the
        /// stored-parse path. Per statement it adds a file or table source, a second source for a
        /// TMFILE Into target, and one for the inner statement of an extended statement. With late
        /// binding it leaves the list empty.
        /// </summary>
        public void LoadDataSources()
        {
            // load all files needed for execution 
            DataSources = new List<TMQLBatchDataSource>();


            if (NormalizedLines.Count > 0)
            {
                // if this is late binding exit 

                if (bLateBinding)
                {
                    return;
                }

                TMQLBatchDataSource tmpTMQLBatchSource;

                foreach (TMQLBatchLine BatchLine in NormalizedLines)
                {
                    tmpTMQLBatchSource = new TMQLBatchDataSource();
                    // Reads ParsedStatament on every line, which is set only when CheckBatch
                    // parsed without variables.
                    tmpTMQLBatchSource.SourceCommand = BatchLine.ParsedStatament.CommandParsed.Command.ToUpper();

                    // detect if this is file operation 
                    if (tmpTMQLBatchSource.SourceCommand == "TMFILE")
                    {
                        tmpTMQLBatchSource = LoadTMFileCommand(tmpTMQLBatchSource, BatchLine.ParsedStatament,true);
                    }
                    else if (BatchLine.ParsedStatament.Connection.Type.ToUpper().Substring(0, 3) == "FIX" ||
                        BatchLine.ParsedStatament.Connection.Type.ToUpper().Substring(0, 3) == "DEL")
                    {
                        tmpTMQLBatchSource.Type = 0;
                        tmpTMQLBatchSource.Connection = BatchLine.ParsedStatament.Connection.Name;
                        tmpTMQLBatchSource.Destination = BatchLine.ParsedStatament.Connection.ConnectionString;
                        tmpTMQLBatchSource.ConnectionPermanent = BatchLine.ParsedStatament.Connection.Permanent;
                    }
                    else
                    {
                        // Type 1 sources keep the connection string and table name. LoadBackup
                        // ignores them, so they are never backed up.
                        tmpTMQLBatchSource.Type = 1;
                        tmpTMQLBatchSource.Connection = BatchLine.ParsedStatament.Connection.ConnectionString;
                        tmpTMQLBatchSource.Destination = BatchLine.ParsedStatament.Connection.TableName;
                        tmpTMQLBatchSource.ConnectionPermanent = BatchLine.ParsedStatament.Connection.Permanent;

                    }
                    DataSources.Add(tmpTMQLBatchSource);

                    // process INTO if applicable 
                    if (tmpTMQLBatchSource.SourceCommand == "TMFILE" && BatchLine.ParsedStatament.CommandParsed.Into != null)
                    {
                        tmpTMQLBatchSource = new TMQLBatchDataSource();
                        tmpTMQLBatchSource = LoadTMFileCommand(tmpTMQLBatchSource, BatchLine.ParsedStatament, false);
                        DataSources.Add(tmpTMQLBatchSource);
                    }

                    // deal with any extended data source that may exists 
                    if (BatchLine.ParsedStatament.CommandParsed.IsExtended == true)
                    {
                        tmpTMQLBatchSource = new TMQLBatchDataSource();
                        tmpTMQLBatchSource.SourceCommand = BatchLine.ParsedStatamentExtended.CommandParsed.Command.ToUpper();

                        if (BatchLine.ParsedStatamentExtended.Connection.Type.ToUpper().Substring(0, 3) == "FIX" ||
                            BatchLine.ParsedStatamentExtended.Connection.Type.ToUpper().Substring(0, 3) == "DEL")
                        {
                            tmpTMQLBatchSource.Type = 0;
                            tmpTMQLBatchSource.Connection = BatchLine.ParsedStatamentExtended.Connection.Name;
                            tmpTMQLBatchSource.Destination = BatchLine.ParsedStatamentExtended.Connection.ConnectionString;
                            tmpTMQLBatchSource.ConnectionPermanent = BatchLine.ParsedStatamentExtended.Connection.Permanent;
                        }
                        else
                        {
                            tmpTMQLBatchSource.Type = 1;
                            tmpTMQLBatchSource.Connection = BatchLine.ParsedStatamentExtended.Connection.ConnectionString;
                            tmpTMQLBatchSource.Destination = BatchLine.ParsedStatamentExtended.Connection.TableName;
                            tmpTMQLBatchSource.ConnectionPermanent = BatchLine.ParsedStatamentExtended.Connection.Permanent;

                        }

                        DataSources.Add(tmpTMQLBatchSource);
                    }
                }

            }

        }

        /// <summary>
        /// Single-statement version used by Backup(TMQLParser, TMQLParser). It covers only the
        /// statement's main source; that Backup method adds the inner statement and the TMFILE Into
        /// target itself.
        /// </summary>
        public TMQLBatchDataSource LoadDataSource(TMQLParser ParsedStatament)
        {

            // process one and return 

            // load all files needed for execution 
            
                TMQLBatchDataSource tmpTMQLBatchSource = new TMQLBatchDataSource();

                    tmpTMQLBatchSource.SourceCommand = ParsedStatament.CommandParsed.Command.ToUpper();

                    // detect if this is file operation 
                    if (tmpTMQLBatchSource.SourceCommand == "TMFILE")
                    {
                        tmpTMQLBatchSource = LoadTMFileCommand(tmpTMQLBatchSource, ParsedStatament,true);
                    }
                    else if (ParsedStatament.Connection.Type.ToUpper().Substring(0, 3) == "FIX" || ParsedStatament.Connection.Type.ToUpper().Substring(0, 3) == "DEL")
                    {
                        tmpTMQLBatchSource.Type = 0;
                        tmpTMQLBatchSource.Connection = ParsedStatament.Connection.Name;
                        tmpTMQLBatchSource.Destination = ParsedStatament.Connection.ConnectionString;
                        tmpTMQLBatchSource.ConnectionPermanent = ParsedStatament.Connection.Permanent;

                    }
                    else
                    {
                        tmpTMQLBatchSource.Type = 1;
                        tmpTMQLBatchSource.Connection = ParsedStatament.Connection.ConnectionString;
                        tmpTMQLBatchSource.Destination = ParsedStatament.Connection.TableName;
                        tmpTMQLBatchSource.ConnectionPermanent = ParsedStatament.Connection.Permanent;

                    }
                

            return tmpTMQLBatchSource;
        }

        /// <summary>
        /// Describes the From or Into file of a TMFILE statement as a Type 0 source with the path
        /// as Destination. Parameters in trailing parentheses are removed: "c:\d\a.csv (X)" becomes
        /// "c:\d\a.csv". A ".tmc" companion file is added only for COPY, MOVE and RENAME.
        /// </summary>
        private TMQLBatchDataSource LoadTMFileCommand(TMQLBatchDataSource TMQLBDSource, TMQLParser ParsedStatament, bool IsFrom)
        {
            TMQLBDSource.Type = 0;
            TMQLBDSource.Connection = "";
            TMQLBDSource.ConnectionPermanent = false;
            TMQLBDSource.SourceCommand = ParsedStatament.CommandParsed.Command;
            string tmpFileName = "";

            if (IsFrom)
            {
                tmpFileName = ParsedStatament.CommandParsed.From.Trim();
            }
            else
            {
                tmpFileName = ParsedStatament.CommandParsed.Into.Trim();
            }


            // strip trailing parameters in parentheses 
            if (tmpFileName.EndsWith(")"))
            {
                tmpFileName = tmpFileName.Substring(0, tmpFileName.LastIndexOf("(")).Trim();
            }

            // for copy, move and rename include the connection (.tmc) file if it exists 
            if (ParsedStatament.CommandParsed.CommandPlus == "COPY" || ParsedStatament.CommandParsed.CommandPlus == "MOVE" || ParsedStatament.CommandParsed.CommandPlus == "RENAME")
            {
                System.IO.FileInfo myFileInfo = new System.IO.FileInfo(tmpFileName);
                // The connection file sits next to the data file with a ".tmc" extension. For
                // example, "c:\d\data.csv" gives "c:\d\data.tmc", and "c:\d\data" gives "c:\d\data.tmc".
                string tmpConnName = tmpFileName.Substring(0, tmpFileName.Length - myFileInfo.Extension.Length) + ".tmc";

                // The companion file is used only if it exists and no backup element already lists
                // it as its Connection, so one companion is not saved twice.
                if (System.IO.File.Exists(tmpConnName))
                {
                    bool ChangedConnInd = false;
                    foreach (TMQLBackupRestoreElement blItem in BackupElements)
                    {
                        if (tmpConnName == blItem.Connection)
                        {
                            ChangedConnInd = true;
                            break;
                        }
                    }

                    if (ChangedConnInd == false)
                    {
                        TMQLBDSource.Connection = tmpConnName;
                        TMQLBDSource.ConnectionPermanent = true;
                    }
                }

            }


            TMQLBDSource.Destination = tmpFileName;
            TMQLBDSource.SourceCommand = ParsedStatament.CommandParsed.Command;


            return TMQLBDSource;

        }

        /// <summary>
        /// Converts every Type 0 source in DataSources into a BackupElements entry and picks the
        /// Action from the command. DELETE, UPDATE, TMVJOIN, TMKEEP and TMDEDUP copy the file.
        /// INSERT and TMFILE copy it if it exists; otherwise Delete is chosen, so Restore removes
        /// the file created by the run. Other commands get no Action assigned here.
        /// </summary>
        public void LoadBackup()
        {
            TMQLBackupRestoreElement bkupElem;
            bool ExistsInd=false;

            foreach (TMQLBatchDataSource bkupItem in DataSources)
            {
                bkupElem = new TMQLBackupRestoreElement();
                if (bkupItem.Type == 0)
                {

                    bkupElem.Type = bkupItem.Type;
                    bkupElem.Connection = bkupItem.Connection;
                    bkupElem.Destination = bkupItem.Destination;
                    bkupElem.SourceCommand = bkupItem.SourceCommand.ToUpper();
                    bkupElem.IncludeConnection = bkupItem.ConnectionPermanent;


                    switch (bkupItem.SourceCommand.ToUpper())
                    {
                        case "DELETE":
                            bkupElem.Action = (int)BackupRestoreAction.Copy;
                            break;
                        case "UPDATE":
                            bkupElem.Action = (int)BackupRestoreAction.Copy;
                            break;
                        case "INSERT":
                            if (System.IO.File.Exists(bkupItem.Destination))
                            {
                                bkupElem.Action = (int)BackupRestoreAction.Copy;
                            }
                            else
                            {
                                bkupElem.Action = (int)BackupRestoreAction.Delete;
                            }

                            break;
                        case "TMVJOIN":
                            bkupElem.Action = (int)BackupRestoreAction.Copy;
                            break;
                        case "TMKEEP":
                            bkupElem.Action = (int)BackupRestoreAction.Copy;
                            break;
                        case "TMDEDUP":
                            bkupElem.Action = (int)BackupRestoreAction.Copy;
                            break;

                        case "TMFILE":
                            // A TMFILE element includes a companion file only when
                            // LoadTMFileCommand found one, whatever the ConnectionPermanent value
                            // copied above.
                            bkupElem.IncludeConnection = false;


                            if (!System.IO.File.Exists(bkupItem.Destination))
                            {
                                bkupElem.Action = (int)BackupRestoreAction.Delete;
                            }
                            else
                            {
                                bkupElem.Action = (int)BackupRestoreAction.Copy;
                            }

                            if (bkupItem.Connection.Trim() != string.Empty)
                            {
                                bkupElem.IncludeConnection = true;
                            }
                            break;

                        default:
                            break;
                    }


                    // search for existing file name 
                    ExistsInd = false;
                    // BackupElements holds one entry per Destination path, compared by exact
                    // string. A repeat only widens IncludeConnection (or replaces an element with
                    // nothing to back up), so the first backup of a file, taken before any
                    // statement touched it, is the one restored.
                    foreach (TMQLBackupRestoreElement bkupExisting in BackupElements)
                    {
                        if (bkupExisting.Destination == bkupElem.Destination)
                        {
                            // A file that was only read so far (SELECT: Action None) gets the
                            // backup of the first statement that changes it.
                            if (bkupExisting.Action == (int)BackupRestoreAction.None)
                            {
                                // Removing and then breaking leaves the foreach before the changed
                                // list is enumerated again. ExistsInd stays false, so the new
                                // element is added at the end. Example: SELECT on a.csv followed
                                // by UPDATE on a.csv leaves one Copy element.
                                BackupElements.Remove(bkupExisting);
                                break;
                            }

                            if (bkupElem.IncludeConnection)
                            {
                                // A later statement can only widen an existing entry to include
                                // its companion file. The entry's Action stays as first chosen.
                                bkupExisting.IncludeConnection = true;
                            }

                            ExistsInd = true;
                            break;
                        }
                    }

                    if (ExistsInd == false)
                    {
                        BackupElements.Add(bkupElem);
                    }
                }

            }

        }

        /// <summary>
        /// This single-statement variant returns the new element only when it was added. It returns
        /// null for a destination already backed up or a non-file (Type != 0) source, and callers take null
        /// to mean nothing more to back up. Unlike the list variant, TMKEEP here always backs up
        /// the connection file too.
        /// </summary>
        public TMQLBackupRestoreElement LoadBackup(TMQLBatchDataSource TMQLBDS)
        {
            // Created before the Type test, but stored and returned only when it is a new file
            // destination.
            TMQLBackupRestoreElement bkupElem= new TMQLBackupRestoreElement();
            bool ExistsInd = false;

                if (TMQLBDS.Type == 0)
                {

                    bkupElem.Type = TMQLBDS.Type;
                    bkupElem.Connection = TMQLBDS.Connection;
                    bkupElem.Destination = TMQLBDS.Destination;
                    bkupElem.SourceCommand = TMQLBDS.SourceCommand.ToUpper();
                    bkupElem.IncludeConnection = TMQLBDS.ConnectionPermanent;


                    switch (TMQLBDS.SourceCommand.ToUpper())
                    {
                        case "DELETE":
                            bkupElem.Action = (int)BackupRestoreAction.Copy;
                            break;
                        case "UPDATE":
                            bkupElem.Action = (int)BackupRestoreAction.Copy;
                            break;
                        case "INSERT":
                            if (System.IO.File.Exists(TMQLBDS.Destination))
                            {
                                bkupElem.Action = (int)BackupRestoreAction.Copy;
                            }
                            else
                            {
                                bkupElem.Action = (int)BackupRestoreAction.Delete;
                            }
                            break;
                        case "TMVJOIN":
                            bkupElem.Action = (int)BackupRestoreAction.Copy;
                            break;
                        case "TMKEEP":
                            bkupElem.Action = (int)BackupRestoreAction.Copy;
                            // TMKEEP also backs up its companion file. Backup and Restore then use
                            // Connection, so a TMKEEP source without a companion file fails when
                            // copied.
                            bkupElem.IncludeConnection = true;
                            break;
                        case "TMDEDUP":
                            bkupElem.Action = (int)BackupRestoreAction.Copy;
                            break;

                        case "TMFILE":
                            bkupElem.IncludeConnection = false;

                            if (!System.IO.File.Exists(TMQLBDS.Destination))
                            {
                                bkupElem.Action = (int)BackupRestoreAction.Delete;
                            }
                            else
                            {
                                bkupElem.Action = (int)BackupRestoreAction.Copy;
                            }

                            if (TMQLBDS.Connection.Trim() != string.Empty)
                            {
                                bkupElem.IncludeConnection = true;
                            }
                            break;

                        default:
                            break;
                    }


                    // search for existing file name 
                    ExistsInd = false;
                    foreach (TMQLBackupRestoreElement bkupExisting in BackupElements)
                    {
                        if (bkupExisting.Destination == bkupElem.Destination)
                        {
                            // A file that was only read so far (SELECT: Action None) gets the
                            // backup of the first statement that changes it.
                            if (bkupExisting.Action == (int)BackupRestoreAction.None)
                            {
                                BackupElements.Remove(bkupExisting);
                                break;
                            }

                            if (bkupElem.IncludeConnection)
                            {
                                bkupExisting.IncludeConnection = true;
                            }

                            ExistsInd = true;
                            break;
                        }
                    }

                    if (ExistsInd == false)
                    {
                        // Returning the element lets Backup(TMQLParser, TMQLParser) copy just this
                        // file right away, since an already listed destination returns null.
                        BackupElements.Add(bkupElem);

                        return bkupElem;
                    }
                }


            return null;

        }

        /// <summary>
        /// Copies or moves every element's file to BackupPath under numbered names and records the
        /// name on the element. Delete and other actions copy nothing and use no number. Any file
        /// error is rethrown as an ApplicationException, and backups already made stay in place.
        /// </summary>
        public void Backup()
        {

            if (BackupElements.Count == 0)
            {
                return;
            }

            // check for valid backup path 
            if (BackupPath.Trim() == string.Empty)
            {
                ApplicationException backupEx = new ApplicationException("Backup path is not set");
                backupEx.Source = "System";
                throw backupEx;
            }


            // if there is no backup folder this will create it automatically 
            if (!System.IO.Directory.Exists(BackupPath))
            {
                try
                {
                    System.IO.Directory.CreateDirectory(BackupPath);
                }
                catch (Exception e)
                {
                    ApplicationException backupEx = new ApplicationException("Create Backup directory " + BackupPath + " failed." + e.Message);
                    backupEx.Source = "System";
                    throw backupEx;
                }
            }



            foreach (TMQLBackupRestoreElement bkupItem in BackupElements)
            {

                // backup data file 
                try
                {
                    // A file left at this name from an earlier run is removed first, because
                    // File.Copy does not overwrite an existing file here.
                    if (System.IO.File.Exists(strBackUpPath + "BackupFile" + intBackupTempIndex.ToString()))
                    {
                        System.IO.File.Delete(strBackUpPath + "BackupFile" + intBackupTempIndex.ToString());
                    }

                    if (bkupItem.Action == (int)BackupRestoreAction.Copy)
                    {
                        AddActivity("Backup ", DateTime.Now, "Action COPY - " + bkupItem.Destination + " into " + strBackUpPath + "BackupFile" + intBackupTempIndex.ToString());
                        System.IO.File.Copy(bkupItem.Destination, strBackUpPath + "BackupFile" + intBackupTempIndex.ToString());
                        bkupItem.BackupFileName = strBackUpPath + "BackupFile" + intBackupTempIndex.ToString();
                        intBackupTempIndex += 1;

                    }

                    if (bkupItem.Action == (int)BackupRestoreAction.Move)
                    {
                        AddActivity("Backup ", DateTime.Now, "Action MOVE - " + bkupItem.Destination + " into " + strBackUpPath + "BackupFile" + intBackupTempIndex.ToString());
                        System.IO.File.Move(bkupItem.Destination, strBackUpPath + "BackupFile" + intBackupTempIndex.ToString());
                        bkupItem.BackupFileName = strBackUpPath + "BackupFile" + intBackupTempIndex.ToString();
                        intBackupTempIndex += 1;

                    }

                }
                catch (Exception e)
                {
                    ApplicationException backupEx = new ApplicationException("File " + bkupItem.Destination + " backup failed." + e.Message);
                    backupEx.Source = "System";
                    throw backupEx;
                }

                // backup connection files 
                if (bkupItem.IncludeConnection)
                {
                    try
                    {
                        if (System.IO.File.Exists(strBackUpPath + "BackupFile" + intBackupTempIndex.ToString()))
                        {
                            System.IO.File.Delete(strBackUpPath + "BackupFile" + intBackupTempIndex.ToString());
                        }

                        if (bkupItem.Action == (int)BackupRestoreAction.Copy)
                        {
                            AddActivity("Backup ", DateTime.Now, "Action COPY - " + bkupItem.Connection + " into " + strBackUpPath + "BackupFile" + intBackupTempIndex.ToString());
                            System.IO.File.Copy(bkupItem.Connection, strBackUpPath + "BackupFile" + intBackupTempIndex.ToString());
                            bkupItem.BackupConnectionName = strBackUpPath + "BackupFile" + intBackupTempIndex.ToString();
                            intBackupTempIndex += 1;

                        }

                        if (bkupItem.Action == (int)BackupRestoreAction.Move)
                        {
                            AddActivity("Backup ", DateTime.Now, "Action MOVE - " + bkupItem.Connection + " into " + strBackUpPath + "BackupFile" + intBackupTempIndex.ToString());
                            System.IO.File.Move(bkupItem.Connection, strBackUpPath + "BackupFile" + intBackupTempIndex.ToString());
                            bkupItem.BackupConnectionName = strBackUpPath + "BackupFile" + intBackupTempIndex.ToString();
                            intBackupTempIndex += 1;
                        }

                    }
                    catch (Exception e)
                    {
                        // A companion file failure is reported under the data file's Destination
                        // path.
                        ApplicationException backupEx = new ApplicationException("File " + bkupItem.Destination + " backup failed." + e.Message);
                        backupEx.Source = "System";
                        throw backupEx;
                    }
                }

            }


        }

        /// <summary>
        /// Backup for one statement during Execute. The statement's source, its inner statement and
        /// any TMFILE Into target are each added to BackupElements, and a file is copied only when
        /// it is new to the list. Across a run, each file is saved before the first statement that
        /// changes it. Statements that failed to parse are skipped.
        /// </summary>
        public void Backup(TMQLParser INStatement, TMQLParser INStatementExt)
        {
            if (!INStatement.IsOK)
            {
                return ;
            }

            // check for valid backup path 
            if (BackupPath.Trim() == string.Empty)
            {
                ApplicationException backupEx = new ApplicationException("Backup path is not set");
                backupEx.Source = "System";
                throw backupEx;
            }


            // if there is no backup folder this will create it automatically 
            if (!System.IO.Directory.Exists(BackupPath))
            {
                try
                {
                    System.IO.Directory.CreateDirectory(BackupPath);
                }
                catch (Exception e)
                {
                    ApplicationException backupEx = new ApplicationException("Create Backup directory " + BackupPath + " failed." + e.Message);
                    backupEx.Source = "System";
                    throw backupEx;
                }
            }




            // LoadDataSource reads the connection of the statement, and LoadBackup returns null
            // for a file already listed or for a Type 1 source.
            TMQLBatchDataSource tmpBatchDataSource = LoadDataSource(INStatement);
            TMQLBackupRestoreElement tmpTMQLBackupRestoreElement= LoadBackup(tmpBatchDataSource);

            // support extented clauses if exits 
            TMQLBatchDataSource tmpBatchDataSourceExtended = null;
            TMQLBackupRestoreElement tmpTMQLBackupRestoreElementExtended=null; 

           if (INStatement.CommandParsed.IsExtended)
            {
                

                    tmpBatchDataSourceExtended = LoadDataSource(INStatementExt);
                   tmpTMQLBackupRestoreElementExtended = LoadBackup(tmpBatchDataSourceExtended);
                

            }

           // The Into target is handled after the inner statement and replaces it in the same
           // variables, so that only one of the two is copied below.
           if (INStatement.CommandParsed.Command == "TMFILE" && INStatement.CommandParsed.Into != null)
           {

               tmpBatchDataSourceExtended = new TMQLBatchDataSource();
               tmpBatchDataSourceExtended = LoadTMFileCommand(tmpBatchDataSourceExtended, INStatement, false);
               tmpTMQLBackupRestoreElementExtended = LoadBackup(tmpBatchDataSourceExtended);
           }



           // Null means there is nothing new to copy for this statement's main file.
           if (tmpTMQLBackupRestoreElement != null)
            {
                try
                {
                    BackupSingleElement(tmpTMQLBackupRestoreElement);
                   }
                catch (Exception e)
                {
                    throw e;
                }
            }

            if (tmpTMQLBackupRestoreElementExtended != null)
            {
                try
                {
                    BackupSingleElement(tmpTMQLBackupRestoreElementExtended);
                }
                catch (Exception e)
                {
                    throw e;
                }
            }


           

        }

        /// <summary>
        /// Copies or moves one element's data file, then its companion file if included, using the
        /// shared numbering of intBackupTempIndex. The same rules apply as in Backup: stale names
        /// are deleted first, and errors are rethrown with the Destination path.
        /// </summary>
        private void BackupSingleElement(TMQLBackupRestoreElement TMQLBRE)
        {

            try
            {
                if (System.IO.File.Exists(strBackUpPath + "BackupFile" + intBackupTempIndex.ToString()))
                {
                    System.IO.File.Delete(strBackUpPath + "BackupFile" + intBackupTempIndex.ToString());
                }

                if (TMQLBRE.Action == (int)BackupRestoreAction.Copy)
                {
                    AddActivity("Backup ", DateTime.Now, "Action COPY - " + TMQLBRE.Destination + " into " + strBackUpPath + "BackupFile" + intBackupTempIndex.ToString());
                    System.IO.File.Copy(TMQLBRE.Destination, strBackUpPath + "BackupFile" + intBackupTempIndex.ToString());
                    TMQLBRE.BackupFileName = strBackUpPath + "BackupFile" + intBackupTempIndex.ToString();
                    intBackupTempIndex += 1;

                }

                if (TMQLBRE.Action == (int)BackupRestoreAction.Move)
                {
                    AddActivity("Backup ", DateTime.Now, "Action MOVE - " + TMQLBRE.Destination + " into " + strBackUpPath + "BackupFile" + intBackupTempIndex.ToString());
                    System.IO.File.Move(TMQLBRE.Destination, strBackUpPath + "BackupFile" + intBackupTempIndex.ToString());
                    TMQLBRE.BackupFileName = strBackUpPath + "BackupFile" + intBackupTempIndex.ToString();
                    intBackupTempIndex += 1;

                }

            }
            catch (Exception e)
            {
                ApplicationException backupEx = new ApplicationException("File " + TMQLBRE.Destination + " backup failed." + e.Message);
                backupEx.Source = "System";
                throw backupEx;
            }

            // backup connection files 
            if (TMQLBRE.IncludeConnection)
            {
                try
                {
                    if (System.IO.File.Exists(strBackUpPath + "BackupFile" + intBackupTempIndex.ToString()))
                    {
                        System.IO.File.Delete(strBackUpPath + "BackupFile" + intBackupTempIndex.ToString());
                    }

                    if (TMQLBRE.Action == (int)BackupRestoreAction.Copy)
                    {
                        AddActivity("Backup ", DateTime.Now, "Action COPY - " + TMQLBRE.Connection + " into " + strBackUpPath + "BackupFile" + intBackupTempIndex.ToString());
                        System.IO.File.Copy(TMQLBRE.Connection, strBackUpPath + "BackupFile" + intBackupTempIndex.ToString());
                        TMQLBRE.BackupConnectionName = strBackUpPath + "BackupFile" + intBackupTempIndex.ToString();
                        intBackupTempIndex += 1;

                    }

                    if (TMQLBRE.Action == (int)BackupRestoreAction.Move)
                    {
                        AddActivity("Backup ", DateTime.Now, "Action MOVE - " + TMQLBRE.Connection + " into " + strBackUpPath + "BackupFile" + intBackupTempIndex.ToString());
                        System.IO.File.Move(TMQLBRE.Connection, strBackUpPath + "BackupFile" + intBackupTempIndex.ToString());
                        TMQLBRE.BackupConnectionName = strBackUpPath + "BackupFile" + intBackupTempIndex.ToString();
                        intBackupTempIndex += 1;
                    }

                }
                catch (Exception e)
                {
                    ApplicationException backupEx = new ApplicationException("File " + TMQLBRE.Destination + " backup failed." + e.Message);
                    backupEx.Source = "System";
                    throw backupEx;
                }
            }
        }
        

        /// <summary>
        /// Reverses the run for every element. For Copy or Move, the current file is deleted and
        /// the saved copy is moved back. For Delete, the file created during the run is removed.
        /// Moving consumes the saved copy, so a second Restore finds no backup file. Every Copy or
        /// Move element needs a BackupFileName from Backup before this runs.
        /// </summary>
        public void Restore()

        {

            if (BackupElements.Count == 0)
            {
                return;
            }

            foreach (TMQLBackupRestoreElement bkupItem in BackupElements)
            {
                // restore everything 
                // test if backup file is there 
                try
                {
                    if (bkupItem.Action == (int)BackupRestoreAction.Move || bkupItem.Action == (int)BackupRestoreAction.Copy)
                    {
                        AddActivity("Restore ", DateTime.Now, bkupItem.Destination + " from " + bkupItem.BackupFileName);
                        if (System.IO.File.Exists(bkupItem.Destination))
                        {
                            System.IO.File.Delete(bkupItem.Destination);
                        }
                        // File.Move fails when Backup never ran for this element. The failure is
                        // rethrown and stops the remaining elements from being restored.
                        System.IO.File.Move(bkupItem.BackupFileName, bkupItem.Destination);
                    }
                    if (bkupItem.Action == (int)BackupRestoreAction.Delete)
                    {
                        AddActivity("Restore ", DateTime.Now, "Delete " + bkupItem.Destination);
                        if (System.IO.File.Exists(bkupItem.Destination))
                        {
                            System.IO.File.Delete(bkupItem.Destination);
                        }

                    }
                }
                catch (Exception e)
                {
                    ApplicationException backupEx = new ApplicationException("Restore file " + bkupItem.Destination + " failed." + e.Message);
                    backupEx.Source = "System";
                    throw backupEx;
                }

                if (bkupItem.IncludeConnection)
                {
                    // A companion file is restored only when its path is non-blank and it was
                    // saved by a Copy or Move backup.
                    if (bkupItem.Connection.Trim() != string.Empty)
                    {
                        try
                        {
                            if (bkupItem.Action == (int)BackupRestoreAction.Move || bkupItem.Action == (int)BackupRestoreAction.Copy)
                            {
                                AddActivity("Restore ", DateTime.Now, bkupItem.Connection + " from " + bkupItem.BackupConnectionName);
                                if (System.IO.File.Exists(bkupItem.Connection))
                                {
                                    System.IO.File.Delete(bkupItem.Connection);
                                }
                                System.IO.File.Move(bkupItem.BackupConnectionName, bkupItem.Connection);
                            }
                            // With a Delete action the connection file was there before the run
                            // and was not backed up, so it stays.
                        }
                        catch (Exception e)
                        {
                            ApplicationException backupEx = new ApplicationException("Backup file " + bkupItem.Destination + " failed." + e.Message);
                            backupEx.Source = "System";
                            throw backupEx;
                        }
                    }
                }



            }

        }


        #endregion


        #region Execute Queries

        /// <summary>
        /// Runs NormalizedLines in order, one TMQLExecute per statement, and stops at the first
        /// statement that fails. Failures, a missing execution path included, are caught and
        /// written to Errors with ExecutionFailed set, not thrown. With late binding or variables,
        /// each statement is parsed, and if transactional backed up, just before it runs. Otherwise
        /// the parsers stored by CheckBatch are used. Execute does not call Restore itself.
        /// </summary>
        public void Execute()
        {

            try
            {
                AddActivity("Execute", DateTime.Now, "Execute Batch Start");

                // Thrown inside the try, so the catch below records it as an execution error
                // against the previously executed line.
                if (strExecPath == string.Empty)
                {
                    ApplicationException PathEx = new ApplicationException("Temporary execution path is empty. Suggested path - Application.UserAppDataPath + \\TMQLCode\\)");
                    PathEx.Source = "System";
                    boExecuteFailed = true;
                    throw PathEx;
                }

                boExecuting = true;

                if (!System.IO.Directory.Exists(strExecPath))
                {
                    System.IO.Directory.CreateDirectory(strExecPath);
                }

                // Parse errors kept from CheckBatch are dropped here, so after Execute the Errors
                // table describes this run only.
                boExecuteFailed = false;

                // clear parse table for executions 
                dtParsingResults.Rows.Clear();

                // parse normalized lines with execute

                foreach (TMQLBatchLine BatchLine in NormalizedLines)
                {
                    
                    // The full statement text is logged before any parsing or execution of this
                    // line.
                    AddActivity("Execute Query Start", DateTime.Now, BatchLine.CommandLine);


                    // clean from prev executes 
                    TMQLExec = new TMQLExecute();
                    // The executor shares the batch's variables and report list, so its updates
                    // are seen by later statements.
                    TMQLExec.BatchVariables = BatchVariables;
                    TMQLExec.BatchReport = BatchReport;

                    blCurrentLine = BatchLine;
                
                    // VLD - counters 
                    TotalRecords = 0;
                    // Counters are reset for every statement, so one SELECT's paging state does
                    // not reach the next statement.
                    ReadChunkSize = 10000;
                    ViewRefresh = false;
                    From = 0;
                    To = 10000;
                    // Reset so that IsParseOK reflects only the current statement's parse.
                    boParsedOK = true; 


                    // load data on the fly 
                    if (bLateBinding || bUsingVariables)
                    {

                        // ParseOnly true parses with late binding off and leaves the stored parser
                        // on the line unchanged. The current BatchVariables are used.
                        ParseQuery(BatchLine, true);

                        // Parse errors are already in the Errors table from ParseQuery. The run
                        // stops quietly here without an exception.
                        if (!TMQLStatement.IsOK)
                        {
                            AddActivity("Execute Query Parse Failed", DateTime.Now, BatchLine.CommandLine);
                            boExecuteFailed = true;
                            boExecuting = false;
                            return;
                        }

                        // do backup on the fly 
                        if (bTransactional)
                        {
                            // The backup is taken after a successful parse and before the
                            // statement changes anything, covering the inner statement too when
                            // there is one.
                            if (TMQLStatement.CommandParsed.IsExtended)
                            {
                                Backup(TMQLStatement, TMQLStatementExt);
                            }
                            else
                            {
                                Backup(TMQLStatement, null);
                            }
                        }




                    }
                    else
                    {
                        // Without late binding or variables, the statement parsed during
                        // CheckBatch is used, so CheckBatch must have run with the same lines.
                        // The inner SELECT of an extended statement is the one stored with it.
                        TMQLStatement = BatchLine.ParsedStatament;
                        // For a statement that is not extended, this is whatever CheckBatch
                        // stored, and it is passed to the executor as is.
                        TMQLStatementExt = BatchLine.ParsedStatamentExtended;
                    }

                    // create TMQL program object 
                    TMQLExec.DLLFolderPath = strExecPath;
                    // The executor continues the function and where counters from the previous
                    // statement.
                    TMQLExec.GenerateCode = true;
                    TMQLExec.FunctionIndex = this.FunctionNameIndex;
                    TMQLExec.WhereIndex = this.WhereNameIndex;
                 
                    


                    // setting up partial reading/refres logic for Selects 
                    if (TMQLStatement.CommandParsed.Command == "SELECT")
                    {
                        // ViewRefresh is false here, so a SELECT reads in chunks of ReadChunkSize
                        // with continuation on.
                        if (this.ViewRefresh == true)
                        {
                            TMQLExec.PartialReadContinue = false;
                            TMQLExec.PartialReadCount = To - From;
                            TMQLExec.PartialReadOffset = From;

                        }
                        else
                        {
                            TMQLExec.PartialReadCount = ReadChunkSize;
                            TMQLExec.PartialReadContinue = true;
                        }

                    }

                    // Execute single statement 
                    AddStatistics(DateTime.Now, DateTime.Now, 0, 0, 0, BatchLine.CommandLine);


                    



                    // Any exception from the executor goes straight to the catch block, and the
                    // remaining statements do not run.
                    TMQLExec.Execute(TMQLStatement, TMQLStatementExt, true, this.strExecPath);


                    // save counters for new batch export 
                    this.BatchVariables = TMQLExec.BatchVariables;
                    // The executor's lists replace the batch's own, so ReportLines and the next
                    // statement see its output.
                    this.BatchReport = TMQLExec.BatchReport;


                    // Fills the placeholder row added before execution with the executor's timing
                    // and line counts.
                    UpdateStatistics(TMQLExec.Statistics.StartTime, TMQLExec.Statistics.EndTime,
                        TMQLExec.Statistics.LinesScanned, TMQLExec.Statistics.LinesProcessed,
                        TMQLExec.Statistics.LinesInvalid, BatchLine.CommandLine);


                    AddActivity("Execute Query End", DateTime.Now, "OK");

                    // Read back so that the next executor continues numbering from here.
                    FunctionNameIndex = TMQLExec.FunctionIndex;
                    WhereNameIndex = TMQLExec.WhereIndex;


                    if (TMQLStatement.CommandParsed.Command == "SELECT")
                    {
                        if (!this.ViewRefresh)
                        {
                            // TotalRecords records the processed count only when it exceeds one
                            // chunk. Exactly 10000 processed rows give -1.
                            if (TMQLExec.Statistics.LinesProcessed > ReadChunkSize)
                            {
                                TotalRecords = TMQLExec.Statistics.LinesProcessed;
                            }
                            else
                            {
                                TotalRecords = -1;
                            }
                        }
                    }
                }

                // Reached only when every statement ran. Early returns and the catch block clear
                // the flag themselves.
                boExecuting = false;

            }
            catch (Exception e)
            {
                // A message containing the ":<!>" marker carries its own text for the user. Only
                // the part after the marker is recorded, with code "CUSTOM ".
                if (e.Message.Contains(":<!>"))
                {
                    AddActivity("Execute Query End", DateTime.Now, "Failed " + e.Message);
                    string tmpExceptionMessage = e.Message;

                    // The marker is cut only when it is not at the very start. "Step failed:<!>Bad
                    // value" gives "Bad value", and a message that begins with the marker is kept
                    // whole.
                    if (tmpExceptionMessage.IndexOf(":<!>") > 0)
                    {
                        tmpExceptionMessage = tmpExceptionMessage.Substring(tmpExceptionMessage.IndexOf(":<!>") + 4);
                    }

                    // Custom errors point at the last source line of the failing statement, while
                    // other errors span its Start to End.
                    this.AddParseError("Error", "Execute", blCurrentLine.End, blCurrentLine.End, "CUSTOM ", tmpExceptionMessage);
                }
                else
                {
                    AddActivity("Execute Query End", DateTime.Now, "Failed " + e.Message);
                    this.AddParseError("Error", "Execute", blCurrentLine.Start, blCurrentLine.End, "TE00001", e.Message);
                }
                boExecuting = false;
                // Set together with the error row, so Errors and ExecutionFailed agree after a
                // failed run.
                boExecuteFailed = true;
            }
        }

        #endregion 

    }

}
