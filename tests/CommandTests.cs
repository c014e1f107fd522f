/*
 * Runs TMQL file commands (TMHSPLIT, TMDEDUP, TMVJOIN, TMKEEP, TMFILE) and script statements
 * (variables, REPORT, ERROR) against files written into a folder for each test. The tests then
 * check the resulting files, result tables and report or error rows. Run fails the test on any
 * parse or run error, so the content checks only see batches that succeeded. Tests that expect a
 * failure, or that need the transactional steps, call TestFiles directly. xUnit makes one instance
 * per test, so each test has its own Dir, which Dispose deletes.
 */
using System;
using System.Data;
using System.IO;
using NorreLix;
using Xunit;

namespace Tests
{
    /// <summary>TMQL file commands and scripts run through TMQLBatch on files written here.</summary>
    public class CommandTests : IDisposable
    {
        private readonly string Dir = TestFiles.NewFolder();

        public void Dispose() { Directory.Delete(Dir, true); }

        private TMQLBatch Run(params string[] Script)
        {
            TMQLBatch batch = TestFiles.Run(Dir, Script);
            Assert.False(batch.ExecutionFailed || !batch.IsParseOK, TestFiles.ErrorText(batch));
            return batch;
        }

        /// <summary>
        /// Names are file names inside Dir, such as the split files the commands write beside their
        /// source.
        /// </summary>
        private string[] Lines(string Name) { return File.ReadAllLines(Path.Combine(Dir, Name)); }

        [Fact]
        public void HSplitByOneAndTwoKeys()
        {
            string tmc = TestFiles.Delimited(Dir, "people", "City,Name,Age", "Paris,Ann,30", "Rome,Bob,40", "Paris,Cid,30");
            // ResultTable has one row per written file: column 0 holds the path and column 1 the
            // number of lines written.
            DataTable files = Run("TMHSPLIT City FROM " + tmc).ExecutingObject.ResultTable;
            Assert.Equal(2, files.Rows.Count);
            Assert.Equal(Path.Combine(Dir, "people_Paris.txt"), files.Rows[0][0]);
            // Paris gets "3": its two data lines plus the names line, which is repeated in every
            // split file; Rome gets "2".
            Assert.Equal("3", files.Rows[0][1]);
            Assert.Equal("2", files.Rows[1][1]);
            Assert.Equal(new[] { "City,Name,Age", "Paris,Ann,30", "Paris,Cid,30" }, Lines("people_Paris.txt"));
            Assert.Equal(new[] { "City,Name,Age", "Rome,Bob,40" }, Lines("people_Rome.txt"));

            // With two keys, the values are joined into the name with underscores; Paris_30 still
            // holds both Paris lines, since both ages are 30.
            files = Run("TMHSPLIT City, Age FROM " + tmc).ExecutingObject.ResultTable;
            Assert.Equal(Path.Combine(Dir, "people_Paris_30.txt"), files.Rows[0][0]);
            Assert.Equal("3", files.Rows[0][1]);
            Assert.Equal(new[] { "City,Name,Age", "Rome,Bob,40" }, Lines("people_Rome_40.txt"));

            // a data file without an extension gives files without one
            TMConnection conn = new TMConnection();
            conn.LoadProfile(tmc);
            // The data file is renamed to have no extension and the profile points at it, so the
            // split file names get no extension either.
            File.Move(conn.ConnectionString, Path.Combine(Dir, "plain"));
            conn.ConnectionString = Path.Combine(Dir, "plain");
            conn.SaveProfile(tmc);
            Run("TMHSPLIT City FROM " + tmc);
            Assert.Equal(new[] { "City,Name,Age", "Rome,Bob,40" }, Lines("plain_Rome"));
        }

        [Fact]
        public void DeDupKeepsFirstLineOfEachKey()
        {
            string tmc = TestFiles.Delimited(Dir, "people", "City,Name", "Paris,Ann", "Rome,Bob", "Paris,Cid");
            // Cid is dropped because Paris already appeared on an earlier line; the kept lines
            // stay in order.
            Run("TMDEDUP City FROM " + tmc);
            Assert.Equal(new[] { "City,Name", "Paris,Ann", "Rome,Bob" }, Lines("people.txt"));
        }

        [Fact]
        public void VJoinAppendsSecondFilesDataLines()
        {
            string first = TestFiles.Delimited(Dir, "first", "City,Name", "Paris,Ann");
            string second = TestFiles.Delimited(Dir, "second", "City,Name", "Rome,Bob", "Oslo,Cid");
            // Only second's data lines are appended; its names line is not copied into first.
            Run("TMVJOIN " + first + " FROM " + second);
            Assert.Equal(new[] { "City,Name", "Paris,Ann", "Rome,Bob", "Oslo,Cid" }, Lines("first.txt"));
        }

        [Fact]
        public void KeepDigitsInFixField()
        {
            string tmc = TestFiles.Fix(Dir, "codes", "Code 6|Name 4", "A1-2B3John", "x9 y  Mary");
            // Only digits stay in Code, left-aligned and padded to six: "A1-2B3" gives "123   "
            // and "x9 y  " gives "9     "; Name is untouched.
            Run("TMKEEP Code DIGITS FROM " + tmc);
            Assert.Equal(new[] { "123   John", "9     Mary" }, Lines("codes.txt"));
        }

        [Fact]
        public void CopyTakesTmcAlongAndDeleteRemovesFile()
        {
            string from = TestFiles.DataFile(TestFiles.Delimited(Dir, "people", "City,Name", "Paris,Ann"));
            string into = Path.Combine(Dir, "copy.txt");
            // DELETE runs after COPY in the same batch, so the copy holds the file as it was
            // before deletion.
            Run("TMFILE COPY " + from + " INTO " + into, "TMFILE DELETE " + from);
            Assert.False(File.Exists(from));
            Assert.Equal(new[] { "City,Name", "Paris,Ann" }, Lines("copy.txt"));
            TMConnection copy = new TMConnection();
            copy.LoadProfile(Path.Combine(Dir, "copy.tmc"));
            // COPY also writes copy.tmc beside the copy, with its ConnectionString set to the new
            // data file.
            Assert.Equal(into, copy.ConnectionString);

            // a transactional copy of a file without an extension takes its .tmc along too
            string plain = Path.Combine(Dir, "plain");
            File.Move(into, plain);
            File.Move(Path.Combine(Dir, "copy.tmc"), plain + ".tmc");
            TMQLBatch batch = TestFiles.Batch(Dir);
            batch.Transactional = true;
            // The target is the source name plus "2", so the profile looked for afterwards is
            // plain2.tmc.
            Assert.True(batch.CheckBatch(new[] { "TMFILE COPY " + plain + " INTO " + plain + "2" }), TestFiles.ErrorText(batch));
            batch.LoadDataSources();
            batch.LoadBackup();
            batch.Backup();
            batch.Execute();
            Assert.False(batch.ExecutionFailed, TestFiles.ErrorText(batch));
            copy.LoadProfile(plain + "2.tmc");
            Assert.Equal(plain + "2", copy.ConnectionString);
        }

        [Fact]
        public void ScriptWithVariableSelectAssignAndReport()
        {
            string tmc = TestFiles.Delimited(Dir, "people", "City,Name", "Paris,Ann", "Rome,Bob", "Paris,Cid");
            TMQLBatch batch = Run("STRING _city = 'Paris'", "SELECT * FROM " + tmc + " WHERE City = _city", "_city = 'Ro' + 'me'", "REPORT 'City: ' + _city");
            // Statistics row 1, column 3 holds 2: the two Paris lines the SELECT matched while
            // _city was still Paris.
            Assert.Equal("2", batch.Statistics.Rows[1][3]);
            // The assignment changes _city to "Rome" before REPORT runs, so the report sees the
            // new value.
            Assert.Equal("City: Rome", batch.ReportLines.Rows[0][0]);

            // values that are not C# literals as written: backslashes, a group separator, a capital True
            batch = Run("STRING _dir = 'C:\\new'", "CHAR _sep = '/'", "_sep = (char)92", "INT _n = 1,000", "REPORT _dir + _sep + (_n + 1)");
            // 'C:\new' keeps its backslash and n, (char)92 gives the backslash that replaces '/',
            // and 1,000 reads as 1000, so _n + 1 is 1001.
            Assert.Equal("C:\\new\\1001", batch.ReportLines.Rows[0][0]);
            batch = TestFiles.Batch(Dir);
            batch.BatchVariables = new TMQLBatchVariables();
            // The variable is supplied ready-made rather than from a script line, with its value
            // written as True.
            batch.BatchVariables.Add("_ok", "BOOL", "True");
            Assert.True(batch.CheckBatch(new[] { "REPORT _ok" }));
            batch.Execute();
            Assert.Equal("True", batch.ReportLines.Rows[0][0]);
        }

        [Fact]
        public void ErrorStopsBatchOnlyWhenItsConditionHolds()
        {
            // 3 > 5 is false, so ERROR does nothing and REPORT runs.
            TMQLBatch batch = Run("INT _n = 3", "ERROR 'too many: ' + _n WHERE _n > 5", "REPORT 'checked'");
            Assert.Equal("checked", batch.ReportLines.Rows[0][0]);

            // This calls TestFiles.Run rather than the local Run, because this batch is meant to
            // fail.
            batch = TestFiles.Run(Dir, "INT _n = 3", "ERROR 'too many: ' + _n WHERE _n > 2", "REPORT 'checked'");
            Assert.True(batch.ExecutionFailed);
            // Column 4 holds the kind, "CUSTOM " with its trailing space, and column 5 holds the
            // evaluated message.
            Assert.Equal("CUSTOM ", batch.Errors.Rows[0][4]);
            Assert.Equal("too many: 3", batch.Errors.Rows[0][5]);
            // The failure stops the batch before REPORT, so there is no report row.
            Assert.Equal(0, batch.ReportLines.Rows.Count);
        }
    }
}
