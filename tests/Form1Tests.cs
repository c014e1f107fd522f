using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using TextMaster;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The main form's jobs, driven through Form1's own handlers and methods. Paths that ask a
    /// question are avoided: the file name is set before the file exists (so TextChanged asks
    /// nothing) and the worker methods behind the buttons are called directly. The modal dialogs
    /// the jobs open are answered by a timer, as a user would.
    /// </summary>
    public class Form1Tests
    {
        const BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        static T Get<T>(object o, string name) { return (T)o.GetType().GetField(name, All).GetValue(o); }

        static object Call(object o, string name, params object[] args)
        {
            MethodInfo m = o.GetType().GetMethods(All).First(x => x.Name == name && x.GetParameters().Length == args.Length);
            return m.Invoke(o, args);
        }

        static void Click(object o, string handler) { Call(o, handler, null, EventArgs.Empty); }

        static string Folder(string name)
        {
            string dir = Path.Combine(Path.GetTempPath(), "Form1Tests", name);
            if (Directory.Exists(dir)) Directory.Delete(dir, true);
            Directory.CreateDirectory(dir);
            return dir;
        }

        /// <summary>
        /// Runs act while a timer handles every visible form of the named types (default: closes it).
        /// Returns the type names it met.
        /// </summary>
        internal static List<string> Answering(Action act, Action<Form> answer, params string[] types)
        {
            List<string> seen = new List<string>();
            System.Windows.Forms.Timer t = new System.Windows.Forms.Timer();
            t.Interval = 50;
            t.Tick += delegate
            {
                foreach (Form o in Application.OpenForms.Cast<Form>().ToList())
                {
                    if (types.Contains(o.GetType().Name) && o.Visible)
                    {
                        seen.Add(o.GetType().Name);
                        if (answer != null) answer(o); else o.Close();
                    }
                }
            };
            t.Start();
            try { act(); }
            finally { t.Stop(); t.Dispose(); }
            return seen;
        }

        static void PressOK(Form dialog) { ((Button)dialog.Controls.Find("btnOK", true)[0]).PerformClick(); }

        /// <summary>
        /// A Form1 as the jobs find it, without Form1_Load: the start-up check runs against the test
        /// host's folder, whose trial may be over. A binding context binds the grids as showing does.
        /// </summary>
        static Form1 Started()
        {
            Form1 f = new Form1();
            f.BindingContext = new BindingContext();
            return f;
        }

        /// <summary>
        /// A Form1 that has chosen and checked the file, as btnFileSelect and the "check?" Yes do.
        /// </summary>
        static Form1 Checked(string path, string content)
        {
            Form1 f = Started();
            Get<TextBox>(f, "txtFileName").Text = path;
            File.WriteAllText(path, content);
            Call(f, "ProcessFileNameChange", path);
            Call(f, "CheckFileThread");
            Get<Thread>(f, "FileCheckWorker").Join();
            Click(f, "timer1_Tick");
            return f;
        }

        static string Lines(string prefix, int n, int width)
        {
            return string.Concat(Enumerable.Range(1, n).Select(i => (prefix + i.ToString("D4")).PadRight(width, 'x') + "\n"));
        }

        static void AnswerNo(Form box)
        {
            foreach (Control c in box.Controls)
            {
                if (c is Button && c.Text.Replace("&", "") == "No") ((Button)c).PerformClick();
            }
        }

        /// <summary>
        /// Without keys the start shows the evaluation notice; inside the 30 days (counted from the
        /// program folder, here the test host's) the program runs, after them it asks and a No ends it.
        /// </summary>
        [Fact]
        public void Startup_EvaluationNoticeAndTrial()
        {
            int daysLeft = 30 - (DateTime.Now - Directory.GetCreationTime(Application.StartupPath)).Days;
            Assert.False(File.Exists(Path.Combine(Application.StartupPath, "LSCK0001.TML")));
            Form1 f = new Form1();
            List<string> seen = Answering(() => { f.Show(); Application.DoEvents(); },
                box => { if (box is EvaluationVersion) box.Close(); else AnswerNo(box); }, "EvaluationVersion", "MessageBoxForm");
            Assert.Equal("EvaluationVersion", seen[0]);
            if (daysLeft >= 0)
            {
                Assert.Equal(new[] { "EvaluationVersion" }, seen.ToArray());
                Assert.False(f.IsDisposed);
                f.Dispose();
            }
            else
            {
                Assert.Equal(new[] { "EvaluationVersion", "MessageBoxForm" }, seen.ToArray());
                Assert.True(f.IsDisposed);
            }
        }

        [Fact]
        public void CheckFixedFile_LengthsCountsStatsPreview()
        {
            string path = Path.Combine(Folder("check"), "fixed.txt");
            Form1 f = Checked(path, Lines("R", 120, 20) + "SHORT\n");
            Assert.True(Get<RadioButton>(f, "rbFixed").Checked);
            DataTable len = Get<DataTable>(f, "dtFileLength");
            Assert.Equal("20", len.Rows[0]["Length"]);
            Assert.Equal("Variable", len.Rows[1]["Length"]);
            Assert.Equal("5", len.Rows[2]["Length"]);
            DataTable count = Get<DataTable>(f, "dtFileCount");
            Assert.Contains(count.Rows.Cast<DataRow>(), r => (string)r["Line Length"] == "20" && (string)r["Number of Lines"] == "120");
            Assert.Equal("121", Get<TextBox>(f, "txtNoLines").Text);
            DataTable stats = Get<DataTable>(f, "dtFileStats");
            Assert.Equal(new FileInfo(path).Length.ToString("###,###"), stats.Rows[0]["Value"]);
            Assert.Equal(100, Get<TextBox>(f, "txtFileLines").Text.Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries).Length);
            Assert.Equal("20", Get<DataGridView>(f, "dataGridView1").Rows[0].Cells[1].Value);

            // the file gone while the worker reads it: its error is shown, and the program goes on
            File.Delete(path);
            Call(f, "FileCheckThreadCore");
            Assert.Equal(new[] { "MessageBoxForm" }, Answering(() => Click(f, "timer1_Tick"), null, "MessageBoxForm").ToArray());

            // while a 3 GB file is read, the bar shows the share read
            ManualResetEvent done = new ManualResetEvent(false);
            Thread worker = new Thread(() => done.WaitOne());
            worker.Start();
            f.GetType().GetField("FileCheckWorker", All).SetValue(f, worker);
            Statistics reading = Get<Statistics>(f, "FileCheckStatistics");
            reading.FileSize = 3000000000;
            reading.ProcessedFileSize = 1000000000;
            Click(f, "timer1_Tick");
            ProgressBar bar = Get<ProgressBar>(f, "progressBar1");
            Assert.Equal(1.0 / 3, (double)bar.Value / bar.Maximum, 2);
            done.Set();

            // more than 100 lengths: each is counted in full, by the check and by Process
            f = Checked(path, string.Concat(Enumerable.Range(21, 120).Select(n => new string('x', n) + "\n")) + Lines("R", 600, 20));
            count = Get<DataTable>(f, "dtFileCount");
            Assert.Contains(count.Rows.Cast<DataRow>(), r => (string)r["Line Length"] == "20" && (string)r["Number of Lines"] == "600");
            Call(f, "CheckFile");
            Assert.Contains(count.Rows.Cast<DataRow>(), r => (string)r["Line Length"] == "20" && (string)r["Number of Lines"] == "600");
        }

        [Fact]
        public void CheckDelimitedFile_FieldCounts()
        {
            string path = Path.Combine(Folder("checkdelim"), "people.csv");
            Form1 f = Checked(path, "name,age,town\n" + string.Concat(Enumerable.Range(1, 30).Select(i => "n" + i + "," + i + ",\"Split, Town\"\n")));
            Assert.True(Get<RadioButton>(f, "rbDelimited").Checked);
            Assert.True(Get<RadioButton>(f, "rbComma").Checked);
            Assert.Equal("3", Get<DataTable>(f, "dtFileLength").Rows[1]["Length"]);
            Assert.Equal("31", Get<DataTable>(f, "dtFileCount").Rows[0]["Number of Lines"]);

            // a blank record written as "" and a last field that ends in a quote (inches)
            string content = "name,size,town\n" + string.Concat(Enumerable.Range(1, 30).Select(i => "n" + i + "," + i + ",\"Split, Town\"\n")) + "\"\"\nn31,31,Size 5\"\n";
            Assert.Empty(Answering(() => f = Checked(Path.Combine(Path.GetDirectoryName(path), "sizes.csv"), content), null, "MessageBoxForm"));
            Assert.True(Get<RadioButton>(f, "rbComma").Checked);
            DataRow[] counts = Get<DataTable>(f, "dtFileCount").Rows.Cast<DataRow>().ToArray();
            Assert.Contains(counts, r => (string)r["Line Length"] == "3" && (string)r["Number of Lines"] == "32");
            Assert.Contains(counts, r => (string)r["Line Length"] == "1" && (string)r["Number of Lines"] == "1");
        }

        static Form1 ForExport(string name, out string output)
        {
            string dir = Folder(name);
            Form1 f = Started();
            string input = Path.Combine(dir, "in.txt");
            Get<TextBox>(f, "txtFileName").Text = input;
            File.WriteAllText(input, Lines("L", 100, 12));
            output = Path.Combine(dir, "out.txt");
            Get<TextBox>(f, "txtOutputFile").Text = output;
            return f;
        }

        [Fact]
        public void ExportSequential_WritesLinesFromLine()
        {
            string output;
            Form1 f = ForExport("expseq", out output);
            Get<TextBox>(f, "txtFromLine").Text = "3";
            Get<TextBox>(f, "txtNoSampleLines").Text = "2";
            Click(f, "menuItem3_Click_1");
            Assert.Equal(new[] { "L0003xxxxxxx", "L0004xxxxxxx" }, File.ReadAllLines(output));
        }

        [Fact]
        public void ExportRandomCount_WritesAtMostCountLinesLabelledWithTheirNumber()
        {
            string output;
            Form1 f = ForExport("exprnd", out output);
            Get<RadioButton>(f, "rbRandomNo").Checked = true;
            Get<CheckBox>(f, "cbIncludeLineNo").Checked = true;
            Get<TextBox>(f, "txtFromLine").Text = "100";
            Get<TextBox>(f, "txtNoSampleLines").Text = "10";
            Click(f, "menuItem3_Click_1");
            string[] lines = File.ReadAllLines(output);
            Assert.InRange(lines.Length, 1, 10);
            // the label is the number of the line written: "(5)-L0005xxxxxxx"
            Assert.All(lines, l => Assert.Matches(@"^\((\d+)\)-L0*\1x{7}$", l));

            // a scan in this mode leaves the number of lines to pick from, so the export picks
            // from the whole file
            Call(f, "CheckFileThread");
            Get<Thread>(f, "FileCheckWorker").Join();
            Click(f, "timer1_Tick");
            Assert.Equal("100", Get<TextBox>(f, "txtFromLine").Text);
            Get<TextBox>(f, "txtNoSampleLines").Text = "10";
            Click(f, "menuItem3_Click_1");
            Assert.InRange(File.ReadAllLines(output).Length, 5, 10);
        }

        [Fact]
        public void ExportRandomPercent_WritesAtMostPercentOfLines()
        {
            string output;
            Form1 f = ForExport("expperc", out output);
            Get<RadioButton>(f, "rbRandomPerc").Checked = true;
            Get<TextBox>(f, "txtFromLine").Text = "100";
            Get<TextBox>(f, "txtNoSampleLines").Text = "5";
            Click(f, "menuItem3_Click_1");
            string[] lines = File.ReadAllLines(output);
            Assert.InRange(lines.Length, 1, 5);
            Assert.Equal(lines.OrderBy(l => l, StringComparer.Ordinal).Distinct(), lines);
            Assert.All(lines, l => Assert.Matches("^L0[01][0-9][0-9]x{7}$", l));
        }

        /// <summary>
        /// Runs body with an empty setup file of the given name in UserAppDataPath and puts the
        /// user's own file back afterwards.
        /// </summary>
        static void WithSetup(string file, string root, Action body)
        {
            string setup = Path.Combine(Application.UserAppDataPath, file);
            string saved = File.Exists(setup) ? File.ReadAllText(setup) : null;
            try
            {
                File.WriteAllText(setup, "<?xml version=\"1.0\" encoding=\"utf-8\" ?>\n<" + root + ">\n</" + root + ">\n");
                body();
            }
            finally
            {
                if (saved != null) File.WriteAllText(setup, saved); else File.Delete(setup);
            }
        }

        [Fact]
        public void LogEntries_AddThreeThenDeleteOne()
        {
            WithSetup("SetupLogs.xml", "Logs", () =>
            {
                string dir = Folder("log");
                Form1 f = Checked(Path.Combine(dir, "data.txt"), Lines("D", 5, 8));
                Call(f, "RefreshLogsSetup");
                Get<DataSet>(f, "dataSet1").Tables["Log"].Rows.Add("Daily", dir);
                // the empty log file that dataGridView4_RowValidating writes for a new row
                File.WriteAllText(Path.Combine(dir, "Daily.xml"), "<?xml version=\"1.0\" encoding=\"utf-8\" ?>\n<Entries>\n</Entries>\n");
                Call(f, "SaveLogsSetup");
                // as a user: Log tab, the new log's row (its entries grid binds the empty log), Add to Log twice, the Check tab's Log Entry
                Get<TabControl>(f, "tabControl1").SelectedIndex = 2;
                Application.DoEvents();
                DataGridView logs = Get<DataGridView>(f, "dataGridView4");
                logs.CurrentCell = logs.Rows[0].Cells[0];
                Application.DoEvents();
                Answering(() => { Call(f, "NewLogEntry"); Call(f, "NewLogEntry"); Click(f, "btnLogEntry_Click"); },
                    dialog => { ((TextBox)dialog.Controls.Find("txtComments", true)[0]).Text = "a & <b>"; PressOK(dialog); }, "LogEntry");

                DataSet log = new DataSet();
                log.ReadXml(Path.Combine(dir, "Daily.xml"));
                Assert.Equal(3, log.Tables["Entry"].Rows.Count);
                Assert.Equal("data.txt", log.Tables["Entry"].Rows[0]["FileName"]);
                Assert.Equal(dir + "/", log.Tables["Entry"].Rows[0]["FilePath"]);
                Assert.Equal(new object[] { "data.txt", dir + "/" }, log.Tables["Entry"].Rows[2].ItemArray.Skip(2).Take(2));
                Assert.Equal("8", log.Tables["Entry"].Rows[1]["LineLength"]);
                Assert.Equal("a & <b>", log.Tables["Entry"].Rows[1]["Comment"]);

                // the entries show at once, then the user deletes one
                DataGridView entries = Get<DataGridView>(f, "dataGridView5");
                Assert.Equal("data.txt", entries.Rows[1].Cells["FileName"].Value);
                entries.CurrentCell = entries.Rows[0].Cells[0];
                Application.DoEvents();
                Click(f, "deleteEntryToolStripMenuItem_Click");
                log = new DataSet();
                log.ReadXml(Path.Combine(dir, "Daily.xml"));
                Assert.Equal(2, log.Tables["Entry"].Rows.Count);
            });
        }

        [Fact]
        public void LogSetup_NameAndFolderTypedInNewRow_CreateTheLog()
        {
            WithSetup("SetupLogs.xml", "Logs", () =>
            {
                string dir = Path.Combine(Folder("newlog"), "logs");
                Form1 f = Started();
                f.Load -= (EventHandler)Delegate.CreateDelegate(typeof(EventHandler), f, "Form1_Load");
                f.Show();
                Get<TabControl>(f, "tabControl1").SelectedIndex = 2;
                Call(f, "RefreshLogsSetup");
                DataGridView logs = Get<DataGridView>(f, "dataGridView4");
                logs.Focus();
                // as a user: the new row's Name, Tab to Path, then down to the next row
                Type(logs, 0, 0, "Daily");
                Type(logs, 0, 1, dir);
                Type(logs, logs.NewRowIndex, 0, null);

                Assert.True(File.Exists(Path.Combine(dir, "Daily.xml")));
                DataSet setup = new DataSet();
                setup.ReadXml(Path.Combine(Application.UserAppDataPath, "SetupLogs.xml"));
                Assert.Equal("Daily", setup.Tables["Log"].Rows[0]["Name"]);
                Assert.Equal(1, Get<DataSet>(f, "dataSet1").Tables["Log"].Rows.Count);
                // nothing left unsaved, so closing asks nothing
                Get<DataSet>(f, "dataSet1").AcceptChanges();
                f.Dispose();
            });
        }

        [Fact]
        public void ProfileEntry_AddThenSearchFindsIt()
        {
            WithSetup("SetupProfiles.xml", "Profiles", () =>
            {
                string dir = Folder("profile");
                Form1 f = Checked(Path.Combine(dir, "cust.dat"), Lines("C", 7, 1200));
                Call(f, "RefreshProfilesSetup");
                Get<DataSet>(f, "dataSet2").Tables["Profile"].Rows.Add("Customers", dir);
                File.WriteAllText(Path.Combine(dir, "Customers.xml"), "<?xml version=\"1.0\" encoding=\"utf-8\" ?>\n<Entries>\n</Entries>\n");
                Call(f, "SaveProfilesSetup");
                Answering(() => Call(f, "NewProfileEntry"), PressOK, "ProfileEntry");

                DataSet profile = new DataSet();
                profile.ReadXml(Path.Combine(dir, "Customers.xml"));
                DataRow entry = profile.Tables["Entry"].Rows[0];
                Assert.Equal("cust", entry["ProfileName"]);
                Assert.Equal("dat", entry["FileExtension"]);
                Assert.Equal("1,200", entry["LineLength"]);

                List<string> seen = Answering(() => Click(f, "toolStripButtonSearchProfile_Click"), null, "ProfileMatchForm", "MessageBoxForm");
                Assert.Equal(new[] { "ProfileMatchForm" }, seen.Distinct().ToArray());
                Assert.Equal("cust", Get<DataTable>(f, "dtProfileMatch").Rows[0][0]);
            });
        }

        [Fact]
        public void ProfilesSetup_HidesAndShowsTheProfileTab()
        {
            Form1 f = Started();
            ToolStripMenuItem item = Get<ToolStripMenuItem>(f, "profilesSetupToolStripMenuItem");
            TabControl tabs = Get<TabControl>(f, "tabControl1");
            TabPage profile = tabs.TabPages[3];
            for (int i = 0; i < 2; i++)
            {
                tabs.SelectedTab = profile;
                item.PerformClick();
                Assert.Equal(new[] { "Check", "Export", "Log" }, tabs.TabPages.Cast<TabPage>().Select(p => p.Text.Trim()));
                Assert.Equal(0, tabs.SelectedIndex);
                item.PerformClick();
                Assert.Same(profile, tabs.TabPages[3]);
            }
        }

        static void Type(DataGridView grid, int row, int column, string text)
        {
            grid.CurrentCell = grid.Rows[row].Cells[column];
            if (text == null) return;
            grid.BeginEdit(true);
            grid.EditingControl.Text = text;
        }

        [Fact]
        public void Wizard_FixFieldsTypedByHand_SaveTheConnection()
        {
            // a dot in the folder's name is not the data file's extension
            string path = Path.Combine(Folder("wizard.fix"), "people.txt");
            File.WriteAllText(path, "1  Ana       Zagreb    \n");
            WizardConnection w = Wizard(path, "", "FIX");
            DataGridView grid = Get<DataGridView>(w, "dataGridViewFields");
            grid.Focus();
            // as a user: each field on the new-row line; Start (after the first) and Length fill in on entering them; Save
            Answering(() =>
            {
                foreach (string[] field in new[] { new[] { "Id", "1", "3" }, new[] { "Name", null, "13" }, new[] { "City", null, "23" } })
                {
                    int row = grid.NewRowIndex;
                    Type(grid, row, 0, field[0]);
                    Type(grid, row, 1, field[1]);
                    Type(grid, row, 2, field[2]);
                    Type(grid, row, 3, null);
                }
                Type(grid, grid.NewRowIndex, 0, null);
                Click(w, "btnSave_Click");
            }, null, "MessageBoxForm");
            w.Dispose();

            NorreLix.TMConnection c = new NorreLix.TMConnection();
            c.LoadProfile(Path.ChangeExtension(path, ".tmc"));
            Assert.Equal(new[] { "Id 1-3/3", "Name 4-13/10", "City 14-23/10" }, c.FieldArray.Select(x => x.Name + " " + x.Start + "-" + x.End + "/" + x.Length));
        }

        [Fact]
        public void LicenceKeys_MissingOrInvalid_NotOK()
        {
            string dir = Folder("keys");
            string key = Path.Combine(dir, "LSCK0001.TML");
            ProvjeriKljuceve k = new ProvjeriKljuceve();
            k.ProvjeriKljuc(key);
            Assert.False(k.OK);
            Assert.NotEqual("", k.Error);

            File.WriteAllText(key, "Some Registered Company Ltd\n");
            File.WriteAllText(Path.Combine(dir, "LSCK0002.TML"), "Some Registered Company Ltd|1|1.0|5||\n");
            k.ProvjeriKljuc(key);
            Assert.False(k.OK);
            Assert.NotEqual("", k.Error);
        }

        static WizardConnection Wizard(string path, string delimiter, string type)
        {
            WizardConnection w = new WizardConnection();
            w.FillFields(path, delimiter, type);
            w.Show();
            return w;
        }

        [Fact]
        public void Wizard_DelimitedNames_FirstLineBoxAndPastedNamesAreSaved()
        {
            string path = Path.Combine(Folder("wizard.delim"), "people.csv");
            File.WriteAllText(path, "Name,City\nAna,Zagreb\n");
            string tmc = Path.ChangeExtension(path, ".tmc");
            WizardConnection w = Wizard(path, ",", "DELIMITED");
            CheckBox skip = Get<CheckBox>(w, "cbSkipFirstLine");
            NorreLix.TMConnection c = new NorreLix.TMConnection();
            // as a user: tick Skip First Line (names from line 1), Save, untick it (generated names), Save again
            foreach (bool names in new[] { true, false })
            {
                skip.Checked = names;
                Answering(() => Click(w, "btnSave_Click"), AnswerNo, "MessageBoxForm");
                c.LoadProfile(tmc);
                Assert.Equal(names, c.ColumnNamesInFirstLine);
                Assert.Equal(names ? new[] { "Name", "City" } : new[] { "FIELD0", "FIELD1" }, c.FieldArray.Select(x => x.Name));
            }

            // as a user: paste names copied as a text list (lines end in carriage return and newline), Save
            Clipboard.SetText("Id\r\nTown\r\n");
            Click(w, "pasteToolStripMenuItem_Click");
            Answering(() => Click(w, "btnSave_Click"), AnswerNo, "MessageBoxForm");
            c.LoadProfile(tmc);
            Assert.Equal(new[] { "Id", "Town" }, c.FieldArray.Select(x => x.Name));
            w.Dispose();
        }

        [Fact]
        public void Wizard_TemplateThatCannotBeBuilt_IsNotReportedSaved()
        {
            string path = Path.Combine(Folder("template"), "people.txt");
            File.WriteAllText(path, "1  Ana\n");
            WizardConnection w = Wizard(path, "", "FIX");
            Get<DataTable>(w, "dtFixFields").Rows.Add("Id", "one", "3", "3");
            // as a user: Create Template, Save in the file dialog; the start "one" is no number, so only the error shows
            List<string> seen = Answering(() => Click(w, "btnSaveAsTemplate_Click"), dialog =>
            {
                foreach (Control c in dialog.Controls) if (c is Button && c.Text == "Save") ((Button)c).PerformClick();
                if (dialog.Visible) dialog.Close();
            }, "DialogForm", "MessageBoxForm");
            w.Dispose();
            Assert.Equal(new[] { "DialogForm", "MessageBoxForm" }, seen.ToArray());
        }

        /// <summary>
        /// Ten minutes in, with 60 % of a file read, the end is about 16 2/3 minutes after the start.
        /// </summary>
        [Fact]
        public void Statistics_EstimatedCompletion_ScalesTheTimeByTheShareRead()
        {
            Statistics st = new Statistics(100000, 0, 100, 1000);
            typeof(Statistics).GetField("dtStartTime", All).SetValue(st, DateTime.Now.AddMinutes(-10));
            st.EstimatedComplition = DateTime.Now;
            for (int i = 0; i < 6; i++) st.AddLine(new string('x', 100));
            st.RecalculateComplitionTime();
            Assert.InRange(st.EstimatedComplition, DateTime.Now.AddMinutes(6), DateTime.Now.AddMinutes(7));
        }
    }
}
