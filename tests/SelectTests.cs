/*
 * Runs TMQL SELECT scripts against small data files and checks the batch's result table,
 * statistics and error rows. Each test makes a fresh temp folder, writes a data file with its .tmc
 * profile through TestFiles, and runs the script with TestFiles.Run, which executes only when
 * CheckBatch accepts the script. The asserts then read ExecutionFailed, ResultTable, Statistics or
 * Errors from that batch.
 */
using System.Collections.Generic;
using System.Data;
using NorreLix;
using Xunit;

namespace Tests
{
    public class SelectTests
    {
        private static string People(string folder)
        {
            // The first line gives the field names; of the four data rows, Ann (41), Bob (25) and
            // Dan (33) are in Paris.
            return TestFiles.Delimited(folder, "people", "Name,City,Age", "Ann,Paris,41", "Bob,Paris,25", "Cid,Rome,50", "Dan,Paris,33");
        }

        [Fact]
        public void SelectWithWhereFillsResultAndStatistics()
        {
            string folder = TestFiles.NewFolder();
            // Bob is in Paris but 25 is not over 30, so only Ann and Dan should pass.
            TMQLBatch batch = TestFiles.Run(folder, "SELECT Name, City FROM " + People(folder) + " WHERE City = 'Paris' AND int.Parse(Age) > 30");
            Assert.False(batch.ExecutionFailed, TestFiles.ErrorText(batch));
            DataTable result = batch.ExecutingObject.ResultTable;
            Assert.Equal(new[] { "Name", "City" }, new[] { result.Columns[0].ColumnName, result.Columns[1].ColumnName });
            Assert.Equal(2, result.Rows.Count);
            Assert.Equal(new object[] { "Ann", "Paris" }, result.Rows[0].ItemArray);
            Assert.Equal(new object[] { "Dan", "Paris" }, result.Rows[1].ItemArray);
            TMExecuteStatistics stats = batch.ExecutingObject.Statistics;
            // The header line is not counted as scanned: four lines are scanned, two pass the
            // filter and none is invalid.
            Assert.Equal(new long[] { 4, 2, 0 }, new[] { stats.LinesScanned, stats.LinesProcessed, stats.LinesInvalid });
            // A year after 2000 shows StartTime was set rather than left at the DateTime default.
            Assert.True(stats.EndTime >= stats.StartTime && stats.StartTime.Year > 2000);
        }

        [Fact]
        public void AggregatesGiveOneRow()
        {
            string folder = TestFiles.NewFolder();
            TMQLBatch batch = TestFiles.Run(folder, "SELECT COUNT(Name), SUMI(Age), MAXI(Age) FROM " + People(folder));
            Assert.False(batch.ExecutionFailed, TestFiles.ErrorText(batch));
            DataTable result = batch.ExecutingObject.ResultTable;
            Assert.Equal(1, result.Rows.Count);
            // Values come back as strings: 4 names, 41+25+50+33 = 149, and a maximum of 50.
            Assert.Equal(new object[] { "4", "149", "50" }, result.Rows[0].ItemArray);
        }

        [Fact]
        public void SelectOverMoreThanOneChunkFillsOneChunkAndCountsAll()
        {
            string folder = TestFiles.NewFolder();
            List<string> lines = new List<string>();
            for (int i = 0; i < 10050; i++)
            {
                lines.Add(i.ToString().PadLeft(6));
            }
            string tmc = TestFiles.Fix(folder, "numbers", "No 6", lines.ToArray());
            TMQLBatch batch = TestFiles.Run(folder, "SELECT * FROM " + tmc);
            Assert.False(batch.ExecutionFailed, TestFiles.ErrorText(batch));
            // The result table is expected to stop at 10000 rows, while the statistics still count
            // all 10050 lines.
            Assert.Equal(10000, batch.ExecutingObject.ResultTable.Rows.Count);
            Assert.Equal(10050, batch.ExecutingObject.Statistics.LinesProcessed);
        }

        [Fact]
        public void WhereThatDoesNotCompileFailsWithCompilerMessage()
        {
            string folder = TestFiles.NewFolder();
            TMQLBatch batch = TestFiles.Run(folder, "SELECT Name FROM " + People(folder) + " WHERE int.Parse(Age) > 'x'");
            Assert.True(batch.ExecutionFailed);
            // CS0019 is the C# compiler error for an operator that cannot take the given operand
            // types.
            Assert.Contains("CS0019", TestFiles.ErrorText(batch));
        }
    }
}
