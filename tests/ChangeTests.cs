/*
 * Runs TMQL UPDATE, INSERT and DELETE statements through TestFiles on small fixed-width and
 * delimited files, each test in a fresh folder. The tests then compare the data file's lines and
 * the executing statement's statistics. Some tests first edit the saved profile through
 * TMConnection LoadProfile/SaveProfile. AssertRan must pass before any content check, so a parse
 * or run error shows with its text. The last test drives a transactional batch step by step and
 * shows Restore undoing a run that failed partway.
 */
using System.IO;
using NorreLix;
using Xunit;

namespace Tests
{
    public class ChangeTests
    {
        /// <summary>
        /// Three data lines under a names line; the WHERE clauses below pick by City (two in Paris)
        /// or by Age (two above 30).
        /// </summary>
        private static string People(string folder)
        {
            return TestFiles.Delimited(folder, "people", "Name,City,Age", "Ann,Paris,41", "Bob,Paris,25", "Cid,Rome,50");
        }

        /// <summary>
        /// DataFile maps the profile path to its data file, so comparisons see what the statement
        /// wrote.
        /// </summary>
        private static string[] Lines(string tmc)
        {
            return File.ReadAllLines(TestFiles.DataFile(tmc));
        }

        private static void AssertRan(TMQLBatch batch)
        {
            // Fails on a parse error or a run error and shows ErrorText as the message.
            Assert.False(batch.ExecutionFailed || !batch.IsParseOK, TestFiles.ErrorText(batch));
        }

        [Fact]
        public void UpdateChangesOnlyTheSetFields()
        {
            string folder = TestFiles.NewFolder();
            // Each record is 15 characters (6+6+3); "bad" is too short to parse, so the profile is
            // switched to skip invalid lines.
            string fix = TestFiles.Fix(folder, "fix", "Name 6|City 6|Age 3", "ann   Paris  41", "bob   Rome   25", "bad", "cid   Paris  50");
            string del = People(folder);
            TMConnection conn = new TMConnection();
            // The batch gets only the profile path, so the setting reaches it only once saved.
            conn.LoadProfile(fix);
            conn.SkipInvalidLine = true;
            conn.SaveProfile(fix);

            // Name is rewritten only on the Paris lines: "ann   " trims to "ann", becomes "ANN"
            // and is padded back to six; City and Age stay as they were.
            TMQLBatch batch = TestFiles.Run(folder, "UPDATE " + fix + " SET Name = Name.Trim().ToUpper() WHERE City.Trim() = 'Paris'");
            AssertRan(batch);
            Assert.Equal(new[] { "ANN   Paris  41", "bob   Rome   25", "bad", "CID   Paris  50" }, Lines(fix));
            // LinesProcessed counts the two matched lines and LinesInvalid counts the skipped
            // "bad" line; the Rome line is in neither.
            Assert.Equal(new long[] { 2, 1 }, new[] { batch.ExecutingObject.Statistics.LinesProcessed, batch.ExecutingObject.Statistics.LinesInvalid });

            // Age + '0' joins strings, so Bob's 25 becomes 250.
            batch = TestFiles.Run(folder, "UPDATE " + del + " SET City = 'Lyon', Age = Age + '0' WHERE Name = 'Bob'");
            AssertRan(batch);
            Assert.Equal(new[] { "Name,City,Age", "Ann,Paris,41", "Bob,Lyon,250", "Cid,Rome,50" }, Lines(del));
        }

        [Fact]
        public void InsertValuesIntoExistingAndMissingFile()
        {
            string folder = TestFiles.NewFolder();
            string del = People(folder);
            string fix = TestFiles.Fix(folder, "fix", "Name 6|City 6|Age 3");
            TMConnection conn = new TMConnection();
            conn.LoadProfile(fix);
            // City gets a saved default; the data file is then deleted, so the second INSERT has
            // to create it.
            conn.FieldArray[1].Default = "Rome";
            conn.SaveProfile(fix);
            File.Delete(TestFiles.DataFile(fix));

            AssertRan(TestFiles.Run(folder, "INSERT INTO " + del + " VALUES ('Eve', 'Oslo', '29')", "INSERT INTO " + fix + " VALUES ('Zed')"));
            Assert.Equal(new[] { "Name,City,Age", "Ann,Paris,41", "Bob,Paris,25", "Cid,Rome,50", "Eve,Oslo,29" }, Lines(del));
            // Only Name is given: City takes the default Rome and Age is three spaces, keeping the
            // full 15-character width.
            Assert.Equal(new[] { "Zed   Rome     " }, Lines(fix));
        }

        [Fact]
        public void InsertFromSelectAppendsMappedRows()
        {
            string folder = TestFiles.NewFolder();
            string target = TestFiles.Delimited(folder, "target", "Who,Years", "Old,99");
            // Selected columns map to the target's fields by position (Name to Who, Age to Years);
            // int.Parse makes the ages numbers, so 41 and 50 pass.
            TMQLBatch batch = TestFiles.Run(folder, "INSERT INTO " + target + " SELECT Name, Age FROM " + People(folder) + " WHERE int.Parse(Age) > 30");
            AssertRan(batch);
            Assert.Equal(new[] { "Who,Years", "Old,99", "Ann,41", "Cid,50" }, Lines(target));
            Assert.Equal(2, batch.ExecutingObject.Statistics.LinesProcessed);
        }

        [Fact]
        public void DeleteRemovesMatchingLines()
        {
            string folder = TestFiles.NewFolder();
            string del = People(folder);
            TMQLBatch batch = TestFiles.Run(folder, "DELETE FROM " + del + " WHERE City = 'Paris'");
            AssertRan(batch);
            Assert.Equal(new[] { "Name,City,Age", "Cid,Rome,50" }, Lines(del));
            Assert.Equal(2, batch.ExecutingObject.Statistics.LinesProcessed);
        }

        [Fact]
        public void EachInsertSelectTakesItsOwnRows()
        {
            string folder = TestFiles.NewFolder();
            string target = TestFiles.Delimited(folder, "target", "Who");
            string other = TestFiles.Delimited(folder, "other", "Nick", "Zoe");
            // Both statements write to the same target; each must read only its own source, so Zoe
            // follows the three people instead of repeating them.
            AssertRan(TestFiles.Run(folder, "INSERT INTO " + target + " SELECT Name FROM " + People(folder), "INSERT INTO " + target + " SELECT Nick FROM " + other));
            Assert.Equal(new[] { "Who", "Ann", "Bob", "Cid", "Zoe" }, Lines(target));
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void FailedTransactionalBatchRestoresFiles(bool lateBinding)
        {
            string folder = TestFiles.NewFolder();
            string people = People(folder);
            string target = TestFiles.Delimited(folder, "target", "Who");
            // With no data file before the run, Restore must leave none behind.
            File.Delete(TestFiles.DataFile(target));
            string[] before = Lines(people);
            // The profile text is kept to check that Restore leaves it exactly as it was.
            string tmcBefore = File.ReadAllText(target);

            TMQLBatch batch = TestFiles.Batch(folder);
            batch.Transactional = true;
            batch.LateBinding = lateBinding;
            // The third statement fails at run time, since int.Parse("X") throws on the City just
            // set to X; the first two statements have already written their files by then.
            Assert.True(batch.CheckBatch(new[] {
                "INSERT INTO " + target + " SELECT Name FROM " + people,
                "UPDATE " + people + " SET City = 'X'",
                "UPDATE " + people + " SET Age = int.Parse(City).ToString()" }), TestFiles.ErrorText(batch));
            // Early binding has the caller load and back up the sources before Execute; the
            // late-binding case calls Execute straight after CheckBatch and still expects Restore
            // to work.
            if (!lateBinding)
            {
                batch.LoadDataSources();
                batch.LoadBackup();
                batch.Backup();
            }
            batch.Execute();
            Assert.True(batch.ExecutionFailed);
            // The second UPDATE reached the file before the failure, so there is something to
            // undo.
            Assert.Equal("Bob,X,25", Lines(people)[2]);
            batch.Restore();

            // Restore must bring back the people lines and remove the data file the INSERT
            // created.
            Assert.Equal(before, Lines(people));
            Assert.False(File.Exists(TestFiles.DataFile(target)));
            Assert.Equal(tmcBefore, File.ReadAllText(target));
        }
    }
}
