/*
 * A query window that runs its text as a batch on a worker thread and shows the resulting tables
 * in tabs. ExecuteQuery builds a fresh Batch from the two check boxes, copies the editor lines on
 * the UI thread and starts RunBatch, which checks the batch, optionally backs up, executes,
 * restores after a transactional failure, and then hands ShowResults back to the UI thread through
 * BeginInvoke. Batch, RunError and RunExecuted are written by the worker and read by ShowResults
 * to choose the status text and the tab brought forward. Open and Save read or write the editor
 * text and keep QueryFileName and the caption in step. Set Value loads a connection's field names
 * into a CreateFunction dialog and inserts the value it builds at the cursor.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Text;
using System.IO;
using System.Threading;

namespace TextMaster
{
    /// <summary>
    /// The query window: TMQL text in txtTMQL is run as one NorreLix.TMQLBatch on a worker thread
    /// of the priority chosen in the main form, and the result table, errors, report lines,
    /// statistics and activity of the run are shown in the tabs below. Queries are saved and
    /// opened in the Query folder under Application.UserAppDataPath.
    /// </summary>
    public class TMQL : Form
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Panel panelTop;
        private System.Windows.Forms.Button btnNew;
        private System.Windows.Forms.Button btnOpen;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.Button btnExecute;
        private System.Windows.Forms.Button btnSetValue;
        private System.Windows.Forms.CheckBox cbLateBinding;
        private System.Windows.Forms.CheckBox cbTransactional;
        private System.Windows.Forms.Label lblStatus;
        private System.Windows.Forms.SplitContainer splitContainer1;
        /// <summary>
        /// Each line of this box becomes one entry of the array handed to the batch in
        /// ExecuteQuery.
        /// </summary>
        public System.Windows.Forms.TextBox txtTMQL;
        private System.Windows.Forms.TabControl tabControlResults;
        private System.Windows.Forms.TabPage tpResult;
        private System.Windows.Forms.TabPage tpErrors;
        private System.Windows.Forms.TabPage tpReport;
        private System.Windows.Forms.TabPage tpStatistics;
        private System.Windows.Forms.TabPage tpActivity;
        private System.Windows.Forms.DataGridView dataGridViewResult;
        private System.Windows.Forms.DataGridView dataGridViewErrors;
        private System.Windows.Forms.DataGridView dataGridViewReport;
        private System.Windows.Forms.DataGridView dataGridViewStatistics;
        private System.Windows.Forms.DataGridView dataGridViewActivity;
        private System.Windows.Forms.OpenFileDialog openQueryDialog;
        private System.Windows.Forms.SaveFileDialog saveQueryDialog;
        private System.Windows.Forms.OpenFileDialog openConnectionDialog;
        private System.Windows.Forms.ToolTip toolTip1;

        /// <summary>
        /// The main form's priority combo box ("Highest" ... "Lowest"). When it is not set, the
        /// query runs at normal priority.
        /// </summary>
        public System.Windows.Forms.ComboBox ExecutionPriority;
        /// <summary>
        /// The batch of the last run; its tables are the ones shown.
        /// </summary>
        public NorreLix.TMQLBatch Batch = new NorreLix.TMQLBatch();
        /// <summary>
        /// Worker of the last run.
        /// </summary>
        public Thread QueryThread;
        /// <summary>
        /// File the query was last opened from or saved to, "" for a new query.
        /// </summary>
        public string QueryFileName = "";
        /// <summary>
        /// Message of an exception thrown on the worker, "" when none; reset before each run and
        /// read by ShowResults.
        /// </summary>
        private string RunError = "";
        /// <summary>
        /// Set just before Batch.Execute, so ShowResults can tell a run that never got past
        /// checking from one that executed and failed.
        /// </summary>
        private bool RunExecuted = false;

        public TMQL()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Runs the lines of txtTMQL as one batch on a worker thread and shows the results when it
        /// ends. A transactional run backs up the files it will change and restores them when the
        /// run fails.
        /// </summary>
        public void ExecuteQuery()
        {
            // Only one run at a time: while the previous worker is alive a new request only
            // updates the status label.
            if (QueryThread != null && QueryThread.IsAlive)
            {
                lblStatus.Text = "A query is still running.";
                return;
            }
            // A new batch per run keeps tables from an earlier run out of the grids; ShowResults
            // binds whatever Batch holds when it runs.
            Batch = new NorreLix.TMQLBatch();
            Batch.DLLTempPath = Application.UserAppDataPath + "\\TMQLCode\\";
            Batch.BackupPath = Application.UserAppDataPath + "\\TMQLBackup\\";
            Batch.LateBinding = cbLateBinding.Checked;
            Batch.Transactional = cbTransactional.Checked;
            // The lines are read here on the UI thread and captured by the delegate, because the
            // worker does not touch the controls.
            string[] lines = txtTMQL.Lines;

            // The button stays disabled until ShowResults re-enables it.
            btnExecute.Enabled = false;
            lblStatus.Text = "Executing...";
            RunError = "";
            RunExecuted = false;
            QueryThread = new Thread(delegate() { RunBatch(lines); });
            // A background thread does not keep the process alive if the application exits during
            // a long query.
            QueryThread.IsBackground = true;
            // Priority is set before Start, from the main form's combo box text.
            SetExecutionThreadPriority(QueryThread);
            QueryThread.Start();
        }

        private void RunBatch(string[] lines)
        {
            try
            {
                // Both the return value of CheckBatch and IsParseOK must be true; otherwise
                // nothing executes, RunExecuted stays false and ShowResults reports "Parse
                // failed.".
                if (Batch.CheckBatch(lines) && Batch.IsParseOK)
                {
                    // LoadDataSources, LoadBackup and Backup run in that order, and only for a
                    // transactional run without late binding.
                    if (Batch.Transactional && !Batch.LateBinding)
                    {
                        Batch.LoadDataSources();
                        Batch.LoadBackup();
                        Batch.Backup();
                    }
                    RunExecuted = true;
                    Batch.Execute();
                    if (Batch.Transactional && Batch.ExecutionFailed)
                    {
                        Batch.Restore();
                    }
                }
            }
            catch (Exception er)
            {
                // An exception from any step (check, backup, execute or restore) ends the run
                // here; ShowResults then shows "Failed:" with the message and brings the Activity
                // tab forward.
                RunError = er.Message;
            }
            try
            {
                // Results are shown through BeginInvoke because the grids belong to the UI thread;
                // nothing is posted once the form is disposed or has no handle.
                if (!this.IsDisposed && this.IsHandleCreated)
                {
                    this.BeginInvoke(new MethodInvoker(ShowResults));
                }
            }
            catch (InvalidOperationException)
            {
                // the window was closed while the query ran
            }
        }

        /// <summary>
        /// Shows the tables of the last run. The errors tab is brought forward when there are errors.
        /// </summary>
        public void ShowResults()
        {
            // Runs on the UI thread; all five grids are bound to the batch tables whether the run
            // succeeded or not.
            dataGridViewResult.DataSource = Batch.ExecutingObject.ResultTable;
            dataGridViewErrors.DataSource = Batch.Errors;
            dataGridViewReport.DataSource = Batch.ReportLines;
            dataGridViewStatistics.DataSource = Batch.Statistics;
            dataGridViewActivity.DataSource = Batch.Activity;
            btnExecute.Enabled = true;

            // Checked in order: a thrown exception first, then a parse or execution failure, then
            // success.
            if (RunError != "")
            {
                lblStatus.Text = "Failed: " + RunError;
                tabControlResults.SelectedTab = tpActivity;
            }
            else if (!RunExecuted || Batch.ExecutionFailed)
            {
                // Not executed gives "Parse failed."; executed and failed gives "Execution failed,
                // files restored." when transactional, otherwise "Execution failed.".
                lblStatus.Text = RunExecuted ? (Batch.Transactional ? "Execution failed, files restored." : "Execution failed.") : "Parse failed.";
                tabControlResults.SelectedTab = tpErrors;
            }
            else
            {
                lblStatus.Text = "Done: " + Batch.ExecutingObject.ResultTable.Rows.Count.ToString() + " row(s), " + Batch.ExecutingObject.Statistics.LinesProcessed.ToString() + " line(s) processed.";
                // The Report tab is preferred only when the result table is empty and report lines
                // exist; for example 0 rows with 3 report lines shows Report, and 5 rows shows
                // Result.
                tabControlResults.SelectedTab = Batch.ExecutingObject.ResultTable.Rows.Count == 0 && Batch.ReportLines.Rows.Count > 0 ? tpReport : tpResult;
            }
            // Setting SelectedTab to the tab already shown raises no SelectedIndexChanged, so the
            // resize is called directly to size the freshly bound columns.
            tabControlResults_SelectedIndexChanged(null, EventArgs.Empty);
        }

        /// <summary>
        /// Takes Controls[0] as the page's grid; every page built in InitializeComponent holds
        /// exactly one DataGridView.
        /// </summary>
        private void tabControlResults_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Sized when shown: a grid on a hidden tab page measures no cells.
            ((DataGridView)tabControlResults.SelectedTab.Controls[0]).AutoResizeColumns(DataGridViewAutoSizeColumnsMode.DisplayedCells);
        }

        private void SetExecutionThreadPriority(Thread INThread)
        {
            // The combo text must match one of the four names exactly; any other text, or no combo
            // box at all, gives Normal. For example "Above Normal" maps to
            // ThreadPriority.AboveNormal.
            switch (ExecutionPriority == null ? "Normal" : ExecutionPriority.Text)
            {
                case "Highest":
                    INThread.Priority = ThreadPriority.Highest;
                    break;
                case "Above Normal":
                    INThread.Priority = ThreadPriority.AboveNormal;
                    break;
                case "Below Normal":
                    INThread.Priority = ThreadPriority.BelowNormal;
                    break;
                case "Lowest":
                    INThread.Priority = ThreadPriority.Lowest;
                    break;
                default:
                    INThread.Priority = ThreadPriority.Normal;
                    break;
            }
        }

        private static string QueryPath
        {
            // Start folder for the open dialog, and for the save dialog while the query has no
            // file name yet.
            get { return Application.UserAppDataPath + "\\Query\\"; }
        }

        public void OpenQuery(string FileName)
        {
            // Read errors propagate to the caller; btnOpen_Click shows them in a message box.
            txtTMQL.Text = File.ReadAllText(FileName);
            QueryFileName = FileName;
            this.Text = "TMQL - " + Path.GetFileName(FileName);
        }

        public void SaveQuery(string FileName)
        {
            // WriteAllText replaces an existing file's contents; write errors propagate to
            // btnSave_Click.
            File.WriteAllText(FileName, txtTMQL.Text);
            QueryFileName = FileName;
            this.Text = "TMQL - " + Path.GetFileName(FileName);
        }

        /// <summary>
        /// Lists the fields of a connection (.tmc) in the set-value dialog.
        /// </summary>
        public void LoadSetValueFields(CreateFunction SetValue, string ConnectionFile)
        {
            NorreLix.TMConnection myConnection = new NorreLix.TMConnection();
            // LoadProfile reads the chosen .tmc; the field list is replaced, not appended to, with
            // names in FieldArray order.
            myConnection.LoadProfile(ConnectionFile);
            SetValue.cbFields.Items.Clear();
            foreach (NorreLix.TMField myField in myConnection.FieldArray)
            {
                SetValue.cbFields.Items.Add(myField.Name);
            }
        }

        /// <summary>
        /// Puts the value the set-value dialog built into the query at the cursor, unless it was cancelled.
        /// </summary>
        public void InsertSetValue(CreateFunction SetValue)
        {
            // Nothing is inserted when the dialog was cancelled or its value is blank; the trimmed
            // value replaces any text selected in the editor.
            if (!SetValue.RCancel && SetValue.txtReturnValue.Text.Trim() != "")
            {
                txtTMQL.SelectedText = SetValue.txtReturnValue.Text.Trim();
            }
        }

        private void btnNew_Click(object sender, EventArgs e)
        {
            // With QueryFileName cleared, the next Save starts in the Query folder with no
            // suggested name.
            txtTMQL.Text = "";
            QueryFileName = "";
            this.Text = "TMQL";
        }

        private void btnOpen_Click(object sender, EventArgs e)
        {
            openQueryDialog.InitialDirectory = QueryPath;
            if (openQueryDialog.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    OpenQuery(openQueryDialog.FileName);
                }
                catch (Exception er)
                {
                    MessageBox.Show(er.Message, "Open Query Failed", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                }
            }
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            // For a saved query the dialog opens in that file's folder with its name filled in;
            // for a new one it opens in the Query folder with an empty name.
            saveQueryDialog.InitialDirectory = QueryFileName == "" ? QueryPath : Path.GetDirectoryName(QueryFileName);
            saveQueryDialog.FileName = Path.GetFileName(QueryFileName);
            if (saveQueryDialog.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    SaveQuery(saveQueryDialog.FileName);
                }
                catch (Exception er)
                {
                    MessageBox.Show(er.Message, "Save Query Failed", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                }
            }
        }

        private void btnExecute_Click(object sender, EventArgs e)
        {
            ExecuteQuery();
        }

        private void btnSetValue_Click(object sender, EventArgs e)
        {
            // Connection profiles are looked for in the Connection folder under the per-user
            // application data path.
            openConnectionDialog.InitialDirectory = Application.UserAppDataPath + "\\Connection\\";
            if (openConnectionDialog.ShowDialog() != DialogResult.OK)
            {
                return;
            }
            // The dialog is disposed after both the normal path and a caught error, since the
            // catch does not rethrow.
            CreateFunction mySetValue = new CreateFunction();
            try
            {
                LoadSetValueFields(mySetValue, openConnectionDialog.FileName);
                mySetValue.ShowDialog();
                InsertSetValue(mySetValue);
            }
            catch (Exception er)
            {
                MessageBox.Show(er.Message, "Create Set Value Failed", MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
            mySetValue.Dispose();
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.panelTop = new System.Windows.Forms.Panel();
            this.btnNew = new System.Windows.Forms.Button();
            this.btnOpen = new System.Windows.Forms.Button();
            this.btnSave = new System.Windows.Forms.Button();
            this.btnExecute = new System.Windows.Forms.Button();
            this.btnSetValue = new System.Windows.Forms.Button();
            this.cbLateBinding = new System.Windows.Forms.CheckBox();
            this.cbTransactional = new System.Windows.Forms.CheckBox();
            this.lblStatus = new System.Windows.Forms.Label();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.txtTMQL = new System.Windows.Forms.TextBox();
            this.tabControlResults = new System.Windows.Forms.TabControl();
            this.tpResult = new System.Windows.Forms.TabPage();
            this.tpErrors = new System.Windows.Forms.TabPage();
            this.tpReport = new System.Windows.Forms.TabPage();
            this.tpStatistics = new System.Windows.Forms.TabPage();
            this.tpActivity = new System.Windows.Forms.TabPage();
            this.dataGridViewResult = new System.Windows.Forms.DataGridView();
            this.dataGridViewErrors = new System.Windows.Forms.DataGridView();
            this.dataGridViewReport = new System.Windows.Forms.DataGridView();
            this.dataGridViewStatistics = new System.Windows.Forms.DataGridView();
            this.dataGridViewActivity = new System.Windows.Forms.DataGridView();
            this.openQueryDialog = new System.Windows.Forms.OpenFileDialog();
            this.saveQueryDialog = new System.Windows.Forms.SaveFileDialog();
            this.openConnectionDialog = new System.Windows.Forms.OpenFileDialog();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.panelTop.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.tabControlResults.SuspendLayout();
            this.tpResult.SuspendLayout();
            this.tpErrors.SuspendLayout();
            this.tpReport.SuspendLayout();
            this.tpStatistics.SuspendLayout();
            this.tpActivity.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewResult)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewErrors)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewReport)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewStatistics)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewActivity)).BeginInit();
            this.SuspendLayout();
            // 
            // panelTop
            // 
            this.panelTop.Controls.Add(this.btnNew);
            this.panelTop.Controls.Add(this.btnOpen);
            this.panelTop.Controls.Add(this.btnSave);
            this.panelTop.Controls.Add(this.btnExecute);
            this.panelTop.Controls.Add(this.btnSetValue);
            this.panelTop.Controls.Add(this.cbLateBinding);
            this.panelTop.Controls.Add(this.cbTransactional);
            this.panelTop.Controls.Add(this.lblStatus);
            this.panelTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelTop.Location = new System.Drawing.Point(0, 0);
            this.panelTop.Name = "panelTop";
            this.panelTop.Size = new System.Drawing.Size(784, 34);
            this.panelTop.TabIndex = 0;
            // 
            // btnNew
            // 
            this.btnNew.Location = new System.Drawing.Point(6, 5);
            this.btnNew.Name = "btnNew";
            this.btnNew.Size = new System.Drawing.Size(60, 23);
            this.btnNew.TabIndex = 0;
            this.btnNew.Text = "New";
            this.btnNew.UseVisualStyleBackColor = true;
            this.btnNew.Click += new System.EventHandler(this.btnNew_Click);
            // 
            // btnOpen
            // 
            this.btnOpen.Location = new System.Drawing.Point(70, 5);
            this.btnOpen.Name = "btnOpen";
            this.btnOpen.Size = new System.Drawing.Size(60, 23);
            this.btnOpen.TabIndex = 1;
            this.btnOpen.Text = "Open...";
            this.btnOpen.UseVisualStyleBackColor = true;
            this.btnOpen.Click += new System.EventHandler(this.btnOpen_Click);
            // 
            // btnSave
            // 
            this.btnSave.Location = new System.Drawing.Point(134, 5);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(60, 23);
            this.btnSave.TabIndex = 2;
            this.btnSave.Text = "Save...";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnExecute
            // 
            this.btnExecute.Location = new System.Drawing.Point(206, 5);
            this.btnExecute.Name = "btnExecute";
            this.btnExecute.Size = new System.Drawing.Size(70, 23);
            this.btnExecute.TabIndex = 3;
            this.btnExecute.Text = "Execute";
            this.btnExecute.UseVisualStyleBackColor = true;
            this.btnExecute.Click += new System.EventHandler(this.btnExecute_Click);
            // 
            // btnSetValue
            // 
            this.btnSetValue.Location = new System.Drawing.Point(280, 5);
            this.btnSetValue.Name = "btnSetValue";
            this.btnSetValue.Size = new System.Drawing.Size(80, 23);
            this.btnSetValue.TabIndex = 4;
            this.btnSetValue.Text = "Set Value...";
            this.toolTip1.SetToolTip(this.btnSetValue, "Build a value from the fields of a connection (.tmc) and insert it at the cursor");
            this.btnSetValue.UseVisualStyleBackColor = true;
            this.btnSetValue.Click += new System.EventHandler(this.btnSetValue_Click);
            // 
            // cbLateBinding
            // 
            this.cbLateBinding.AutoSize = true;
            this.cbLateBinding.Location = new System.Drawing.Point(372, 9);
            this.cbLateBinding.Name = "cbLateBinding";
            this.cbLateBinding.Size = new System.Drawing.Size(86, 17);
            this.cbLateBinding.TabIndex = 5;
            this.cbLateBinding.Text = "Late Binding";
            this.toolTip1.SetToolTip(this.cbLateBinding, "Check files and fields of each statement just before it runs");
            this.cbLateBinding.UseVisualStyleBackColor = true;
            // 
            // cbTransactional
            // 
            this.cbTransactional.AutoSize = true;
            this.cbTransactional.Location = new System.Drawing.Point(464, 9);
            this.cbTransactional.Name = "cbTransactional";
            this.cbTransactional.Size = new System.Drawing.Size(90, 17);
            this.cbTransactional.TabIndex = 6;
            this.cbTransactional.Text = "Transactional";
            this.toolTip1.SetToolTip(this.cbTransactional, "Back up the files before the run and restore them if it fails");
            this.cbTransactional.UseVisualStyleBackColor = true;
            // 
            // lblStatus
            // 
            this.lblStatus.AutoSize = true;
            this.lblStatus.Location = new System.Drawing.Point(564, 10);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(0, 13);
            this.lblStatus.TabIndex = 7;
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 34);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.splitContainer1.Panel1.Controls.Add(this.txtTMQL);
            this.splitContainer1.Panel2.Controls.Add(this.tabControlResults);
            this.splitContainer1.Size = new System.Drawing.Size(784, 528);
            this.splitContainer1.SplitterDistance = 200;
            this.splitContainer1.TabIndex = 1;
            // 
            // txtTMQL
            // 
            this.txtTMQL.AcceptsReturn = true;
            this.txtTMQL.AcceptsTab = true;
            this.txtTMQL.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtTMQL.Font = new System.Drawing.Font("Courier New", 9.75F);
            this.txtTMQL.Location = new System.Drawing.Point(0, 0);
            this.txtTMQL.Multiline = true;
            this.txtTMQL.Name = "txtTMQL";
            this.txtTMQL.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.txtTMQL.Size = new System.Drawing.Size(784, 200);
            this.txtTMQL.TabIndex = 0;
            this.txtTMQL.WordWrap = false;
            // 
            // tabControlResults
            // 
            this.tabControlResults.Controls.Add(this.tpResult);
            this.tabControlResults.Controls.Add(this.tpErrors);
            this.tabControlResults.Controls.Add(this.tpReport);
            this.tabControlResults.Controls.Add(this.tpStatistics);
            this.tabControlResults.Controls.Add(this.tpActivity);
            this.tabControlResults.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControlResults.Location = new System.Drawing.Point(0, 0);
            this.tabControlResults.Name = "tabControlResults";
            this.tabControlResults.SelectedIndex = 0;
            this.tabControlResults.Size = new System.Drawing.Size(784, 324);
            this.tabControlResults.TabIndex = 0;
            this.tabControlResults.SelectedIndexChanged += new System.EventHandler(this.tabControlResults_SelectedIndexChanged);
            // 
            // tpResult
            // 
            this.tpResult.Controls.Add(this.dataGridViewResult);
            this.tpResult.Location = new System.Drawing.Point(4, 22);
            this.tpResult.Name = "tpResult";
            this.tpResult.Size = new System.Drawing.Size(776, 298);
            this.tpResult.TabIndex = 0;
            this.tpResult.Text = "Result";
            this.tpResult.UseVisualStyleBackColor = true;
            // 
            // dataGridViewResult
            // 
            this.dataGridViewResult.AllowUserToAddRows = false;
            this.dataGridViewResult.AllowUserToDeleteRows = false;
            this.dataGridViewResult.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewResult.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridViewResult.Name = "dataGridViewResult";
            this.dataGridViewResult.ReadOnly = true;
            this.dataGridViewResult.TabIndex = 0;
            // 
            // tpErrors
            // 
            this.tpErrors.Controls.Add(this.dataGridViewErrors);
            this.tpErrors.Location = new System.Drawing.Point(4, 22);
            this.tpErrors.Name = "tpErrors";
            this.tpErrors.Size = new System.Drawing.Size(776, 298);
            this.tpErrors.TabIndex = 1;
            this.tpErrors.Text = "Errors";
            this.tpErrors.UseVisualStyleBackColor = true;
            // 
            // dataGridViewErrors
            // 
            this.dataGridViewErrors.AllowUserToAddRows = false;
            this.dataGridViewErrors.AllowUserToDeleteRows = false;
            this.dataGridViewErrors.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewErrors.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridViewErrors.Name = "dataGridViewErrors";
            this.dataGridViewErrors.ReadOnly = true;
            this.dataGridViewErrors.TabIndex = 0;
            // 
            // tpReport
            // 
            this.tpReport.Controls.Add(this.dataGridViewReport);
            this.tpReport.Location = new System.Drawing.Point(4, 22);
            this.tpReport.Name = "tpReport";
            this.tpReport.Size = new System.Drawing.Size(776, 298);
            this.tpReport.TabIndex = 2;
            this.tpReport.Text = "Report";
            this.tpReport.UseVisualStyleBackColor = true;
            // 
            // dataGridViewReport
            // 
            this.dataGridViewReport.AllowUserToAddRows = false;
            this.dataGridViewReport.AllowUserToDeleteRows = false;
            this.dataGridViewReport.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewReport.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridViewReport.Name = "dataGridViewReport";
            this.dataGridViewReport.ReadOnly = true;
            this.dataGridViewReport.TabIndex = 0;
            // 
            // tpStatistics
            // 
            this.tpStatistics.Controls.Add(this.dataGridViewStatistics);
            this.tpStatistics.Location = new System.Drawing.Point(4, 22);
            this.tpStatistics.Name = "tpStatistics";
            this.tpStatistics.Size = new System.Drawing.Size(776, 298);
            this.tpStatistics.TabIndex = 3;
            this.tpStatistics.Text = "Statistics";
            this.tpStatistics.UseVisualStyleBackColor = true;
            // 
            // dataGridViewStatistics
            // 
            this.dataGridViewStatistics.AllowUserToAddRows = false;
            this.dataGridViewStatistics.AllowUserToDeleteRows = false;
            this.dataGridViewStatistics.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewStatistics.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridViewStatistics.Name = "dataGridViewStatistics";
            this.dataGridViewStatistics.ReadOnly = true;
            this.dataGridViewStatistics.TabIndex = 0;
            // 
            // tpActivity
            // 
            this.tpActivity.Controls.Add(this.dataGridViewActivity);
            this.tpActivity.Location = new System.Drawing.Point(4, 22);
            this.tpActivity.Name = "tpActivity";
            this.tpActivity.Size = new System.Drawing.Size(776, 298);
            this.tpActivity.TabIndex = 4;
            this.tpActivity.Text = "Activity";
            this.tpActivity.UseVisualStyleBackColor = true;
            // 
            // dataGridViewActivity
            // 
            this.dataGridViewActivity.AllowUserToAddRows = false;
            this.dataGridViewActivity.AllowUserToDeleteRows = false;
            this.dataGridViewActivity.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewActivity.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridViewActivity.Name = "dataGridViewActivity";
            this.dataGridViewActivity.ReadOnly = true;
            this.dataGridViewActivity.TabIndex = 0;
            // 
            // openQueryDialog
            // 
            this.openQueryDialog.Filter = "TMQL Query|*.tmq|All Files|*.*";
            this.openQueryDialog.Title = "Open Query";
            // 
            // saveQueryDialog
            // 
            this.saveQueryDialog.DefaultExt = "tmq";
            this.saveQueryDialog.Filter = "TMQL Query|*.tmq|All Files|*.*";
            this.saveQueryDialog.Title = "Save Query";
            // 
            // openConnectionDialog
            // 
            this.openConnectionDialog.Filter = "Text Master Connection|*.tmc";
            this.openConnectionDialog.Title = "Connection For The Set Value";
            // 
            // TMQL
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(784, 562);
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.panelTop);
            this.Name = "TMQL";
            this.Text = "TMQL";
            this.panelTop.ResumeLayout(false);
            this.panelTop.PerformLayout();
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel1.PerformLayout();
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.tabControlResults.ResumeLayout(false);
            this.tpResult.ResumeLayout(false);
            this.tpErrors.ResumeLayout(false);
            this.tpReport.ResumeLayout(false);
            this.tpStatistics.ResumeLayout(false);
            this.tpActivity.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewResult)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewErrors)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewReport)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewStatistics)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewActivity)).EndInit();
            this.ResumeLayout(false);
        }

    }
}
