/*
 * Exercises GardeZo pieces with xUnit: command-line parsing, the BamWeb encrypt and decrypt round
 * trip, the cached external SQL connection, ComboInfo display text, and the DevExpress editors
 * that a service-properties object assigns to a property grid. Tests that would reach a database
 * run without one. They either dismiss the error box through Form1Tests.Answering, or expect the
 * failure and then inspect what was done before it. The Row helper finds a grid row's properties
 * by field name, so editor checks can be made against the grid the service adjusted.
 */
using System;
using System.Data.SqlClient;
using DevExpress.XtraEditors.Mask;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraVerticalGrid;
using DevExpress.XtraVerticalGrid.Rows;
using GardeZo;
using Xunit;

namespace Tests
{
    public class GardeZoTests
    {
        [Fact]
        public void ReadsCommandLineArguments()
        {
            // The keys come in mixed case and an empty server: entry comes last. Server still
            // reads sql01, so as asserted an empty value does not replace an earlier one, and db
            // values split on commas into an array.
            CommandLineArguments args = new CommandLineArguments(new[] { "Server:sql01", "db:Main,Archive", "DGUID:g1", "dkey:k1", "authentication:Sql", "server:" });
            Assert.Equal("sql01", args.Server);
            Assert.Equal(new[] { "Main", "Archive" }, args.DBs);
            Assert.Equal("g1", args.DocGUID);
            Assert.Equal("k1", args.DocKey);
            Assert.Equal((int)AuthenticationType.SQLServer, args.Authentication);
            // Parse can be called again on the same object and updates Authentication. An
            // unrecognised value such as kerberos yields -1 instead of keeping the previous
            // setting.
            args.Parse(new[] { "AUTHENTICATION:windows" });
            Assert.Equal((int)AuthenticationType.Windows, args.Authentication);
            args.Parse(new[] { "authentication:kerberos" });
            Assert.Equal(-1, args.Authentication);
        }

        [Fact]
        public void DecryptBamWebGivesBackEncryptedText()
        {
            AdminConsoleCE ace = new AdminConsoleCE();
            // The text holds a space, a non-ASCII letter and digits, so the round trip covers more
            // than plain ASCII letters.
            string secret = ace.EncryptBamWeb("pass wörd 42");
            Assert.NotEqual("pass wörd 42", secret);
            Assert.Equal("pass wörd 42", ace.DecryptBamWeb(secret));
        }

        [Fact]
        public void ExternalConnectionGivesTheStoredOneWhenAsked()
        {
            // A one-second timeout keeps the attempt to reach localhost short.
            AdminConsoleCE ace = new AdminConsoleCE { ServerName = "localhost", ConnectionTimeOut = 1 };
            // The external catalog's name comes from the database, which is not here: its error box is closed.
            SqlConnection stored = null;
            // Answering runs the call while dismissing the window named MessageBoxForm, so the
            // test does not stop on a modal box.
            Form1Tests.Answering(() => stored = ace.GetExternalSQLConnection(), null, "MessageBoxForm");
            Assert.NotNull(stored);
            // Passing false hands back the same instance already held, which Assert.Same checks by
            // reference.
            Assert.Same(stored, ace.GetExternalSQLConnection(false));
        }

        [Fact]
        public void ComboInfoTextFollowsReturnStringType()
        {
            // The last constructor argument picks the text: 1 gives the code, 2 the description, 3
            // "code - description" and 4 "description - code". An unlisted value such as 9 falls
            // back to the code.
            Assert.Equal("LTD", new ComboInfo("LTD", "Long term", 1, 2, 1).ToString());
            Assert.Equal("Long term", new ComboInfo("LTD", "Long term", 1, 2, 2).ToString());
            Assert.Equal("LTD - Long term", new ComboInfo("LTD", "Long term", 1, 2, 3).ToString());
            Assert.Equal("Long term - LTD", new ComboInfo("LTD", "Long term", 1, 2, 4).ToString());
            Assert.Equal("LTD", new ComboInfo("LTD", "Long term", 1, 2, 9).ToString());
        }

        /// <summary>
        /// Walks two levels, categories and then their child rows, and returns the first row whose
        /// FieldName matches. An unknown name throws ArgumentException carrying that name.
        /// </summary>
        static RowProperties Row(PropertyGridControl grid, string fieldName)
        {
            foreach (BaseRow category in grid.Rows)
                foreach (BaseRow row in category.ChildRows)
                    if (row.Properties.FieldName == fieldName)
                        return row.Properties;
            throw new ArgumentException(fieldName);
        }

        [Fact]
        public void AdjustEditorsSetsEditorsUpToTheFirstLookup()
        {
            PropertyGridControl grid = new PropertyGridControl();
            BAMServiceProperties service = new BAMServiceProperties { BAMControlEnvironment = new AdminConsoleCE() };
            grid.SelectedObject = service;
            // The Nomenclature lookup reads the database; there is no connection string.
            Assert.Throws<InvalidOperationException>(() => service.AdjustEditors(grid));
            // Editors assigned before the failing lookup stay on the grid, so they can still be
            // read after the exception.
            RepositoryItemTextEdit cost = Assert.IsType<RepositoryItemTextEdit>(Row(grid, "EstimatedCost").RowEdit);
            Assert.Equal("c", cost.Mask.EditMask);
            Assert.Equal(MaskType.Numeric, cost.Mask.MaskType);
            Assert.Equal("n", Assert.IsType<RepositoryItemTextEdit>(Row(grid, "WeightFactor").RowEdit).Mask.EditMask);
            // The service name is text: its editor takes letters.
            Assert.Equal(MaskType.None, Assert.IsType<RepositoryItemTextEdit>(Row(grid, "Description").RowEdit).Mask.MaskType);
            Assert.False(Assert.IsType<RepositoryItemCheckEdit>(Row(grid, "RushEnabled").RowEdit).AutoHeight);
            // Nomenclature and IsActive are left without an editor, showing that the work stopped
            // at the lookup.
            Assert.Null(Row(grid, "Nomenclature").RowEdit);
            Assert.Null(Row(grid, "IsActive").RowEdit);

            // The FR variant goes through the same path: it also throws at a lookup and leaves
            // Description unmasked.
            FR_BAMServiceProperties frService = new FR_BAMServiceProperties { BAMControlEnvironment = new AdminConsoleCE() };
            grid.SelectedObject = frService;
            Assert.Throws<InvalidOperationException>(() => frService.AdjustEditors(grid));
            Assert.Equal(MaskType.None, Assert.IsType<RepositoryItemTextEdit>(Row(grid, "Description").RowEdit).Mask.MaskType);
        }

        [Fact]
        public void LoadWithoutConnectionStringFails()
        {
            BAMServiceProperties service = new BAMServiceProperties { BAMControlEnvironment = new AdminConsoleCE() };
            // With no connection string, Load wraps the failure in an ApplicationException whose
            // message starts with "Load properties failed".
            ApplicationException error = Assert.Throws<ApplicationException>(() => service.Load());
            Assert.StartsWith("Load properties failed", error.Message);
        }
    }
}
