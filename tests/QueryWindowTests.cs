/*
 * Drives the TextMaster query window like a user. Run types text into txtTMQL, starts
 * ExecuteQuery, waits on QueryThread and then pumps the message loop so pending UI work is done
 * before the grids are read. Other tests save and reopen a query file, build a SET value in
 * CreateFunction and insert it at the caret, and load tab-separated text into PasteFromClipboard.
 * Choose and Call reach non-public members by reflection, so form steps run without modal
 * confirmations.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using TextMaster;
using Xunit;

namespace Tests
{
    /// <summary>The query window (TMQL), its set-value join to CreateFunction, and PasteFromClipboard.</summary>
    public class QueryWindowTests
    {
        private static void Run(TMQL query, string text)
        {
            query.txtTMQL.Text = text;
            query.ExecuteQuery();
            // Join blocks until the background query ends. Without it, the asserts could read the
            // grids before the batch finished.
            query.QueryThread.Join();
            // DoEvents lets the form handle messages queued during the run before any grid is
            // inspected.
            Application.DoEvents();
        }

        [Fact]
        public void QueryWindowRunsBatchAndShowsResult()
        {
            string tmc = TestFiles.Delimited(TestFiles.NewFolder(), "people", "Name,Age", "Ann,41", "Bob,25");
            TMQL query = new TMQL();
            query.Show();
            // REPORT writes "done" to the report grid, and the select fills the result grid with
            // both rows in file order, so Bob is row 1.
            Run(query, "REPORT 'done'\nselect * from " + tmc);
            // Find with true searches all nested child controls by name.
            DataGridView result = (DataGridView)query.Controls.Find("dataGridViewResult", true)[0];
            DataGridView report = (DataGridView)query.Controls.Find("dataGridViewReport", true)[0];
            Assert.False(query.Batch.ExecutionFailed, TestFiles.ErrorText(query.Batch));
            Assert.Equal(2, result.Rows.Count);
            Assert.Equal("Bob", result.Rows[1].Cells["Name"].Value);
            Assert.Equal("done", report.Rows[0].Cells[0].Value);
            query.Close();
        }

        [Fact]
        public void SavedQueryOpensAgain()
        {
            string file = Path.Combine(TestFiles.NewFolder(), "q.tmq");
            TMQL query = new TMQL();
            query.txtTMQL.Text = "select *\r\nfrom a.tmc";
            // The CRLF inside the text must survive the save and reopen unchanged.
            query.SaveQuery(file);
            TMQL other = new TMQL();
            other.OpenQuery(file);
            Assert.Equal("select *\r\nfrom a.tmc", other.txtTMQL.Text);
        }

        [Fact]
        public void SetValueFromCreateFunctionUpdatesTheFile()
        {
            string folder = TestFiles.NewFolder();
            string tmc = TestFiles.Delimited(folder, "people", "Name,Age", "ann,41");
            TMQL query = new TMQL();
            query.Show();
            CreateFunction setValue = new CreateFunction();
            // The fields offered are the file's columns, in order.
            query.LoadSetValueFields(setValue, tmc);
            Assert.Equal(new object[] { "Name", "Age" }, setValue.cbFields.Items.Cast<object>().ToArray());
            setValue.Show();
            setValue.cbConstant.Checked = false;
            // The steps mirror the dialog: pick Name and add it, pick ToUpper and append it, then
            // OK. The value inserted at the caret becomes Name.ToUpper().
            Choose(setValue, "cbFields", "CbFieldsSelectedIndexChanged", "Name");
            Call(setValue, "BtnAddFieldClick", null, EventArgs.Empty);
            Choose(setValue, "cbFunctions", "CbFunctionsSelectedIndexChanged", "ToUpper");
            Call(setValue, "AddFunction");
            Call(setValue, "BtnOKClick", null, EventArgs.Empty);
            query.txtTMQL.Text = "update " + tmc + " set Name = ";
            // The caret goes to the end so the value lands after "set Name =".
            query.txtTMQL.SelectionStart = query.txtTMQL.Text.Length;
            query.InsertSetValue(setValue);
            Assert.EndsWith("set Name = Name.ToUpper()", query.txtTMQL.Text);
            Run(query, query.txtTMQL.Text);
            Assert.False(query.Batch.ExecutionFailed, TestFiles.ErrorText(query.Batch));
            // Running the update rewrites people.txt with the name upper-cased and the header line
            // kept.
            Assert.Equal(new[] { "Name,Age", "ANN,41" }, File.ReadAllLines(Path.Combine(folder, "people.txt")));
            query.Close();
        }

        [Fact]
        public void PastedColumnsAreOfferedByZeroBasedIndex()
        {
            PasteFromClipboard paste = new PasteFromClipboard();
            // Two tab-separated lines give two columns, offered as Column0 and Column1 after an
            // empty first entry.
            paste.LoadText("Name\tLength\r\nCity\t12\r\n");
            Assert.Equal(new object[] { "", "Column0", "Column1" }, paste.cbLength.Items.Cast<object>().ToArray());
            // A BindingContext is needed for the DataGridView to build rows from its data source
            // while the form is not shown.
            paste.BindingContext = new BindingContext();
            DataGridView grid = (DataGridView)paste.Controls.Find("dataGridViewPaste", true)[0];
            Assert.Equal(2, grid.Rows.Count);
            // The first text line is a data row too, so "12" sits in the second grid row.
            Assert.Equal("12", grid.Rows[1].Cells["Column1"].Value);
        }

        /// <summary>Selects a combo item without the handler that asks the user to confirm (a modal box).</summary>
        private static void Choose(Form form, string combo, string handler, string item)
        {
            // Looks up the field by name, whether private or public, and reads the combo from this
            // form instance.
            ComboBox box = (ComboBox)form.GetType().GetField(combo, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(form);
            // Binds the named non-public handler to this form, so an equal delegate exists to
            // remove from the event.
            EventHandler confirm = (EventHandler)Delegate.CreateDelegate(typeof(EventHandler), form, form.GetType().GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic));
            // With the handler removed, setting SelectedIndex raises no confirmation.
            box.SelectedIndexChanged -= confirm;
            box.SelectedIndex = box.Items.IndexOf(item);
        }

        private static void Call(Form form, string method, params object[] args)
        {
            // Only non-public instance methods are found. args must match the method's parameters,
            // as with the null sender and EventArgs.Empty passed to click handlers.
            form.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, args);
        }
    }
}
