/*
 * Tests the NorreLix TMQL parser and batch checker against delimited files that TestFiles creates
 * on disk. Parse builds a parser with null collaborators and runs ParseQuery. Codes joins the
 * parsed command's structured error codes into one space-separated string. FirstError reads three
 * columns from the first row of a batch's error table. The cases cover the line numbers reported
 * for batch errors, how multi-line statements get their command, how paths with spaces and quoted
 * keywords are cut, the error codes for different faults, and late binding.
 */
using System.Data;
using System.IO;
using NorreLix;
using Xunit;

namespace Tests
{
    public class ParserTests
    {
        private static TMQLParser Parse(string text, bool lateBinding = false)
        {
            TMQLParser parser = new TMQLParser(null, null, null);
            parser.ParseQuery(text, lateBinding);
            return parser;
        }

        private static string Codes(TMQLParser parser)
        {
            // With no errors the result is the empty string; the tests pass this string as the
            // assertion message.
            string codes = "";
            foreach (TMStructuredError error in parser.CommandParsed.ErrorsStructures)
            {
                codes += error.ErrorCode + " ";
            }
            return codes.Trim();
        }

        private static object[] FirstError(TMQLBatch batch)
        {
            DataRow row = batch.Errors.Rows[0];
            return new object[] { row[2], row[3], row[4] };
        }

        [Fact]
        public void CheckBatchReportsUnknownCommandAndMissingConnectionWithTheirLines()
        {
            string folder = TestFiles.NewFolder();
            string tmc = TestFiles.Delimited(folder, "people", "Name,City", "Ann,Paris");
            TMQLBatch batch = TestFiles.Batch(folder);
            Assert.False(batch.CheckBatch(new[] { "SELECT Name FROM " + tmc, "", "FETCH Name FROM " + tmc }));
            Assert.Equal(new object[] { "3", "3", "TM00001" }, FirstError(batch));

            batch = TestFiles.Batch(folder);
            Assert.False(batch.CheckBatch(new[] { "SELECT Name FROM " + tmc, "", "SELECT Name", "FROM " + Path.Combine(folder, "none.tmc") }));
            Assert.Equal(1, batch.Errors.Rows.Count);
            Assert.Equal(new object[] { "3", "4", "TC00003" }, FirstError(batch));

            // a batch that checked a script with variables checks the next script's statements again
            Assert.True(batch.CheckBatch(new[] { "INT _n = 3" }));
            Assert.False(batch.CheckBatch(new[] { "SELECT Name FROM " + Path.Combine(folder, "none.tmc") }));
        }

        [Fact]
        public void StatementClosedByAKeywordLineKeepsItsOwnCommand()
        {
            TMQLBatch batch = new TMQLBatch();
            batch.LateBinding = true;
            // Late binding lets a.tmc be absent. A line that starts with a keyword such as DELETE
            // ends the statement before it.
            Assert.True(batch.CheckBatch(new[] { "SELECT Name", "FROM a.tmc", "DELETE FROM a.tmc", "INSERT INTO a.tmc VALUES ('7')", "SELECT * FROM a.tmc",
                "UPDATE a.tmc SET Name = 'x'", "INSERT INTO b.tmc", "SELECT Name FROM a.tmc" }));
            // Eight lines give six statements: "SELECT Name" with "FROM a.tmc" forms one SELECT,
            // and "INSERT INTO b.tmc" followed by the last SELECT forms one INSERT.
            Assert.Equal(new[] { "SELECT", "DELETE", "INSERT", "SELECT", "UPDATE", "INSERT" }, batch.StatementList.ConvertAll(line => line.Command).ToArray());
        }

        [Fact]
        public void PathsWithSpacesEndAtKeywordsOutsideLiterals()
        {
            // The folder name holds a space and an apostrophe, so the path contains characters the
            // parser must not take as a literal start or a word break.
            string folder = Path.Combine(TestFiles.NewFolder(), "Bob's data");
            Directory.CreateDirectory(folder);
            string tmc = TestFiles.Delimited(folder, "people", "Name,City,Age", "Ann,Paris,41");
            // The select list holds a quoted constant containing "from", a bracketed field and an
            // expression, and the where literal contains WHERE. Only the unquoted from and where
            // cut the path and the condition.
            TMQLParser parser = Parse("select Name, 'from x', [City], Age + 1 from " + tmc + " where City = 'a WHERE b'");
            Assert.True(parser.IsOK, Codes(parser));
            Assert.Equal(tmc, parser.ConnectionPath);
            Assert.Equal("City = 'a WHERE b'", parser.Where);
            Assert.Equal(4, parser.Output.Count);
            // Fields resolve to their column index in the file (Name 0, City 1). The quoted item
            // becomes a constant with its quotes removed, and "Age + 1" is kept as function text.
            Assert.Equal(new object[] { "Name", 0, true, "from x", "City", 1, "Age + 1" }, new object[] {
                parser.Output.Item(0).INFieldName, parser.Output.Item(0).INFieldInd, parser.Output.Item(1).Constant,
                parser.Output.Item(1).Text, parser.Output.Item(2).INFieldName, parser.Output.Item(2).INFieldInd, parser.Output.Item(3).INFieldFunction });

            string target = TestFiles.Delimited(folder, "target", "Name,City,Age");
            // Only the target's data file is removed. INSERT still parses here, while a SELECT
            // from such a file later gives TC00005.
            File.Delete(TestFiles.DataFile(target));
            string insert = "INSERT INTO " + target + " SELECT Name FROM " + tmc;
            parser = Parse(insert);
            Assert.True(parser.IsOK, Codes(parser));
            // The nested SELECT is kept as the command's Value, and ValueInd is its character
            // offset within the whole statement.
            Assert.True(parser.CommandParsed.IsExtended);
            Assert.Equal("SELECT Name FROM " + tmc, parser.CommandParsed.Value);
            Assert.Equal(insert.IndexOf("SELECT"), parser.CommandParsed.ValueInd);

            // Commas and parentheses inside quotes, and the parentheses of the nested call, do not
            // split values, so three items result.
            parser = Parse("insert into " + target + " values ('a, (b', int.Parse(\"3\"), 'x')");
            Assert.True(parser.IsOK, Codes(parser));
            Assert.Equal(new[] { "'a, (b'", "int.Parse(\"3\")", "'x'" }, parser.Values.ToArray());
        }

        [Fact]
        public void FaultsAreStructuredErrorsAndLateBindingChecksSyntaxOnly()
        {
            string folder = TestFiles.NewFolder();
            string tmc = TestFiles.Delimited(folder, "people", "Name,City,Age", "Ann,Paris,41");
            string lost = TestFiles.Delimited(folder, "lost", "Name,City,Age");
            File.Delete(TestFiles.DataFile(lost));
            // TC00002 covers syntax faults: an aggregate mixed with a plain field, an unclosed
            // quote, and a bare "_total = 1" line.
            Assert.Equal("TC00002", Codes(Parse("SELECT COUNT(Name), City FROM " + tmc)));
            Assert.Equal("TC00002", Codes(Parse("SELECT Name FROM " + tmc + " WHERE City = 'Paris")));
            Assert.Equal("TC00002", Codes(Parse("_total = 1")));
            // TC00004 is reported once even though the UPDATE names two unknown fields, Nmae and
            // Agee.
            Assert.Equal("TC00004", Codes(Parse("UPDATE " + tmc + " SET Nmae = 'x', City = Name WHERE Agee = '2'")));
            Assert.Equal("TC00004", Codes(Parse("TMDEDUP Name, Cty FROM " + tmc)));
            Assert.Equal("TC00005", Codes(Parse("SELECT * FROM " + lost)));

            // Under late binding both the misspelt field and the missing file pass, and the
            // connection type reads FIX.
            TMQLParser late = Parse("SELECT Nmae FROM " + Path.Combine(folder, "none.tmc"), true);
            Assert.True(late.IsOK, Codes(late));
            Assert.Equal("FIX", late.Connection.Type);
        }
    }
}
