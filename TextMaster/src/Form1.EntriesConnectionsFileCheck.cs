/*
 * Handles three jobs for the main form. It appends an entry describing the current input file to a
 * chosen log or profile XML file. It opens the connection wizard and passes any query the wizard
 * returns to a single shared TMQL window to run. It checks a text file in the background, counting
 * lines by length in characters for fixed files or by field count for delimited ones. All of them
 * read the same txtFileName box and the fixed/delimited and delimiter radio buttons.
 * CheckFileThread must run first: it shows a preview and starts both the worker and timer1, the
 * worker writes only into FileCheckStatistics and FileCheckError, and timer1_Tick displays those
 * once the worker has ended, unless Cancel aborts it and stops the timer.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Data;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Data.SqlClient;
using System.Threading;

namespace TextMaster
{
    public partial class Form1 : Form
    {
        #region Log Entry
        /// <summary>
        /// Builds a log entry from the current file and check results, lets the user edit it in
        /// LogActiveForm, then appends it to the selected log's XML file. It reads the file name
        /// and type settings from this form, so it expects txtFileName and the radio buttons to
        /// describe the checked file.
        /// </summary>
        private void NewLogEntry()
        {
            try
            {
                // An empty selection or an empty list stops here, before any file or dialog is
                // touched.
                if (comboBoxLogs.Text.Trim() == "" || comboBoxLogs.Items.Count == 0)
                {
                    MessageBox.Show("Log is not selected." + "File logging aborted.", "Log Error", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    return;
                }
                // Find Log Path
                DataTableReader dr = dataSet1.Tables[0].CreateDataReader();

                // dataSet1's first table lists the logs as name in column 0 and folder in column
                // 1; every row is scanned, so if two rows share the selected name the later one
                // sets LogName.
                while (dr.Read())
                {
                    if (dr.GetValue(0).ToString() == comboBoxLogs.Text)
                    {
                        // The folder and name are joined with exactly one backslash: "C:\Logs" or
                        // "C:\Logs\" with name "Daily" both give "C:\Logs\Daily.xml".
                        if (dr.GetValue(1).ToString().EndsWith("\\"))
                            LogName = dr.GetValue(1).ToString() + dr.GetValue(0).ToString() + ".xml";
                        else
                            LogName = dr.GetValue(1).ToString() + "\\" + dr.GetValue(0).ToString() + ".xml";
                        // The log file must already exist; this method only adds to it and never
                        // creates it.
                        if (!File.Exists(LogName))
                        {
                            MessageBox.Show("Log " + LogName + " not found." + "File logging aborted.", "Log Error", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                            return;
                        }
                    }
                }

                // Check Filename

                int pos;
                // The file name is split at the last backslash or slash, or at a drive colon if
                // there is none. Input with neither, or that ends in the separator, counts as
                // having no file name.
                pos = txtFileName.Text.LastIndexOfAny(new char[] { '\\', '/' });
                // With no slash at all, a drive colon still splits the name: "D:in.txt" gives pos
                // 1, so the name is "in.txt" and the path is "D:".
                if (pos == -1) pos = txtFileName.Text.LastIndexOf(":");
                // A bare "in.txt" has pos -1 and "C:\data\" ends in its separator, so both are
                // rejected before the dialog opens.
                if (pos == -1 || pos == txtFileName.Text.Length - 1)
                {
                    MessageBox.Show("Invalid file name." + " File logging aborted.", "Invalid File Name", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    return;
                }

                // For "C:\data\in.txt" pos is 7, so the name is "in.txt" and the path "C:\data\"
                // keeps its trailing backslash.
                LogActiveForm.txtFileName.Text = txtFileName.Text.Substring(pos + 1);
                LogActiveForm.txtFilePath.Text = txtFileName.Text.Substring(0, pos + 1);
                LogActiveForm.Text = "Log Entry into - " + comboBoxLogs.Text;

                // Type index 0 is fixed width and 1 is delimited; a fixed file gets an empty
                // delimiter with nothing selected.
                if (rbFixed.Checked)
                {
                    LogActiveForm.cbType.SelectedIndex = 0;
                    LogActiveForm.cbDelimiter.Text = "";
                    LogActiveForm.cbDelimiter.SelectedIndex = -1;
                }
                else
                {
                    LogActiveForm.cbType.SelectedIndex = 1;
                    // The indices follow the dialog's delimiter list order: tab, comma, semicolon,
                    // pipe. Other has no list item, so its character goes in as free text.
                    if (rbTAB.Checked) LogActiveForm.cbDelimiter.SelectedIndex = 0;
                    if (rbComma.Checked) LogActiveForm.cbDelimiter.SelectedIndex = 1;
                    if (rbSemicolumn.Checked) LogActiveForm.cbDelimiter.SelectedIndex = 2;
                    if (rbPipe.Checked) LogActiveForm.cbDelimiter.SelectedIndex = 3;
                    if (rbOther.Checked)
                    {
                        LogActiveForm.cbDelimiter.Text = txtDelimiter.Text;
                    }

                }
                // The date and time are taken when the dialog is filled, not when the user
                // confirms it.
                LogActiveForm.txtComments.Text = "Manual Entry";
                LogActiveForm.txtDate.Text = DateTime.Now.ToShortDateString();
                LogActiveForm.txtTime.Text = DateTime.Now.ToShortTimeString();
                LogActiveForm.txtNoLines.Text = txtNoLines.Text;
                // File size and line length come from fixed cells of two result grids; if a grid
                // lacks that row, the index throws and the catch at the end shows the message.
                LogActiveForm.txtFileSize.Text = dataGridView3.Rows[0].Cells[1].Value.ToString();
                LogActiveForm.txtLineLength.Text = dataGridView1.Rows[1].Cells[1].Value.ToString();
                // Shown modally, so the code below runs only after the user closes the dialog;
                // CancelEntry set there means nothing is written.
                LogActiveForm.ShowDialog();
                if (LogActiveForm.CancelEntry) return;

                // Clear empties the rows but keeps any tables, and the reload then picks up the
                // file as it is on disk now, so entries written elsewhere since the last call are
                // kept.
                dataSetLog.Clear();
                dataSetLog.ReadXml(LogName);

                // dataSetLog holds the designer's "Entry" table, so a row is appended to it by column
                // position, also for an empty log; only without a table is an "Entry" schema built
                // and the dialog's XML read into it.
                if (dataSetLog.Tables.Count == 0)
                {
                    // Built only when the file gave no table at all. The column order here is the
                    // same order the else branch fills by position.
                    DataTable dt1 = new DataTable("Entry");

                    dt1.Columns.Add("Date", typeof(System.String));
                    dt1.Columns.Add("Time", typeof(System.String));
                    dt1.Columns.Add("FileName", typeof(System.String));
                    dt1.Columns.Add("FilePath", typeof(System.String));
                    dt1.Columns.Add("FileSize", typeof(System.String));
                    dt1.Columns.Add("FileType", typeof(System.String));
                    dt1.Columns.Add("Delimiter", typeof(System.String));
                    dt1.Columns.Add("NoLines", typeof(System.String));
                    dt1.Columns.Add("LineLength", typeof(System.String));
                    dt1.Columns.Add("Comment", typeof(System.String));

                    dataSetLog.Tables.Add(dt1);
                    // IgnoreSchema loads the dialog's XML into the Entry table just defined,
                    // dropping any element that does not match its columns.
                    string str = LogActiveForm.EntryString;
                    StringReader sr = new StringReader(str);
                    dataSetLog.ReadXml(sr, XmlReadMode.IgnoreSchema);
                    dataSetLog.WriteXml(LogName);
                    // Only this first-entry path rebinds the grid and refreshes the log setup. An
                    // append reuses the binding the dataset already has.
                    dataGridView5.DataSource = dataSetLog;
                    dataGridView5.DataMember = "Entry";
                    dataGridView5.Refresh();
                    RefreshLogsSetup();
                }
                else
                {
                    // The positions 0 to 9 assume the file's table has Date, Time, FileName,
                    // FilePath, FileSize, FileType, Delimiter, NoLines, LineLength and Comment in
                    // that order; a file with a different column order gets values in the wrong
                    // columns.
                    dt = dataSetLog.Tables[0].NewRow();
                    dt[0] = LogActiveForm.txtDate.Text.Trim();
                    dt[1] = LogActiveForm.txtTime.Text.Trim();
                    dt[2] = LogActiveForm.txtFileName.Text.Trim();
                    dt[3] = LogActiveForm.txtFilePath.Text.Trim();
                    dt[4] = LogActiveForm.txtFileSize.Text.Trim();
                    dt[5] = LogActiveForm.cbType.Text.Trim();
                    dt[6] = LogActiveForm.cbDelimiter.Text.Trim();
                    dt[7] = LogActiveForm.txtNoLines.Text.Trim();
                    dt[8] = LogActiveForm.txtLineLength.Text.Trim();
                    dt[9] = LogActiveForm.txtComments.Text.Trim();
                    dataSetLog.Tables[0].Rows.Add(dt);
                    // WriteXml rewrites the whole file from the dataset, so the file holds exactly
                    // the rows loaded plus the new one.
                    dataSetLog.WriteXml(LogName);
                }

            }
            catch (Exception ex)
            {
                // Any failure in lookup, grid reads, XML reading or writing ends here with only a
                // message; an exception before WriteXml leaves the file unchanged.
                MessageBox.Show(ex.Message, "Log Entry Error", MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
        }
        /// <summary>
        /// Menu entry for adding a log entry by hand.
        /// </summary>
        private void newEntryToolStripMenuItem_Click(object sender, EventArgs e)
        {
            NewLogEntry();
        }
        #endregion
        #region Profile Entry
        /// <summary>
        /// Same flow as NewLogEntry, but for profiles: builds a profile row from the current file
        /// name, type and line length, lets ProfileActiveForm edit it, and appends it to the
        /// selected profile XML file.
        /// </summary>
        private void NewProfileEntry()
        {
            try
            {
                if (comboBoxProfiles.Text.Trim() == "" || comboBoxProfiles.Items.Count == 0)
                {
                    MessageBox.Show("Profile is not selected." + "Profile save aborted.", "Profile Entry Error", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    return;
                }
                // Find Profile Path
                DataTableReader dr = dataSet2.Tables[0].CreateDataReader();

                while (dr.Read())
                {
                    if (dr.GetValue(0).ToString() == comboBoxProfiles.Text)
                    {
                        if (dr.GetValue(1).ToString().EndsWith("\\"))
                            ProfileName = dr.GetValue(1).ToString() + dr.GetValue(0).ToString() + ".xml";
                        else
                            ProfileName = dr.GetValue(1).ToString() + "\\" + dr.GetValue(0).ToString() + ".xml";
                        if (!File.Exists(ProfileName))
                        {
                            MessageBox.Show("Profile " + ProfileName + " not found." + "Profile save aborted.", "Profile Entry Error", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                            return;
                        }
                    }
                }
                // Check Filename
                string fileName = "";
                int pos;
                pos = txtFileName.Text.LastIndexOfAny(new char[] { '\\', '/' });
                if (pos == -1) pos = txtFileName.Text.LastIndexOf(":");
                if (pos == -1 || pos == txtFileName.Text.Length - 1)
                {
                    MessageBox.Show("Invalid file name." + " Profile save aborted.", "Profile Save Error", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    return;
                }
                // Only the name part is kept; unlike a log entry, a profile stores no folder.
                fileName = txtFileName.Text.Substring(pos + 1);

                if (rbFixed.Checked)
                {
                    ProfileActiveForm.cbType.SelectedIndex = 0;
                    ProfileActiveForm.cbDelimiter.Text = "";
                    ProfileActiveForm.cbDelimiter.SelectedIndex = -1;
                }
                else
                {
                    ProfileActiveForm.cbType.SelectedIndex = 1;
                    if (rbTAB.Checked) ProfileActiveForm.cbDelimiter.SelectedIndex = 0;
                    if (rbComma.Checked) ProfileActiveForm.cbDelimiter.SelectedIndex = 1;
                    if (rbSemicolumn.Checked) ProfileActiveForm.cbDelimiter.SelectedIndex = 2;
                    if (rbPipe.Checked) ProfileActiveForm.cbDelimiter.SelectedIndex = 3;
                    if (rbOther.Checked)
                    {
                        ProfileActiveForm.cbDelimiter.Text = txtDelimiter.Text;
                    }

                }
                // The name is split at its last dot, so "a.b.txt" gives profile name "a.b" and
                // extension "txt". A dot at position 0, as in ".cfg", is not treated as a
                // separator, so the whole text stays the name with an empty extension.
                pos = fileName.LastIndexOf(".");
                ProfileActiveForm.txtProfileName.Text = fileName;
                ProfileActiveForm.txtFileExtension.Text = "";
                if (pos > 0)
                {
                    ProfileActiveForm.txtProfileName.Text = fileName.Substring(0, pos);
                    ProfileActiveForm.txtFileExtension.Text = fileName.Substring(pos + 1);
                }

                // The line length comes from the same grid cell that NewLogEntry reads.
                ProfileActiveForm.txtLength.Text = dataGridView1.Rows[1].Cells[1].Value.ToString();

                // Filter fields start blank and both line limits start at "0"; the user sets them
                // in the dialog.
                ProfileActiveForm.txtComments.Text = "Manual Profile Entry";
                ProfileActiveForm.txtContains.Text = "";
                ProfileActiveForm.txtExecute.Text = "";
                ProfileActiveForm.txtMaxLines.Text = "0";
                ProfileActiveForm.txtMinLines.Text = "0";
                ProfileActiveForm.txtStartsWith.Text = "";

                ProfileActiveForm.ShowDialog();
                if (ProfileActiveForm.CancelEntry) return;

                // Reloaded from disk just before the append, as with the log file.
                dataSetProfile.Clear();
                dataSetProfile.ReadXml(ProfileName);

                if (dataSetProfile.Tables.Count == 0)
                {
                    // Twelve columns, in the order the else branch fills by position.
                    DataTable dt1 = new DataTable("Entry");
                    dt1.Columns.Add("ProfileName", typeof(System.String));
                    dt1.Columns.Add("FileExtension", typeof(System.String));
                    dt1.Columns.Add("FileNameStart", typeof(System.String));
                    dt1.Columns.Add("FileNameContains", typeof(System.String));
                    dt1.Columns.Add("FileType", typeof(System.String));
                    dt1.Columns.Add("Delimiter", typeof(System.String));
                    dt1.Columns.Add("MinNoLines", typeof(System.String));
                    dt1.Columns.Add("MaxNoLines", typeof(System.String));
                    dt1.Columns.Add("LineLength", typeof(System.String));
                    dt1.Columns.Add("Execute", typeof(System.String));
                    dt1.Columns.Add("Template", typeof(System.String));
                    dt1.Columns.Add("Comment", typeof(System.String));
                    dataSetProfile.Tables.Add(dt1);
                    string str = ProfileActiveForm.EntryString;
                    StringReader sr = new StringReader(str);
                    dataSetProfile.ReadXml(sr, XmlReadMode.IgnoreSchema);
                    dataSetProfile.WriteXml(ProfileName);
                    dataGridView7.DataSource = dataSetProfile;
                    dataGridView7.DataMember = "Entry";
                    dataGridView7.Refresh();
                    RefreshProfilesSetup();
                }
                else
                {
                    // The delimiter comes from the dialog's StrDelimiter property, not from the
                    // combo box text that the log entry uses.
                    dt = dataSetProfile.Tables[0].NewRow();
                    dt[0] = ProfileActiveForm.txtProfileName.Text.Trim();
                    dt[1] = ProfileActiveForm.txtFileExtension.Text.Trim();
                    dt[2] = ProfileActiveForm.txtStartsWith.Text.Trim();
                    dt[3] = ProfileActiveForm.txtContains.Text.Trim();
                    dt[4] = ProfileActiveForm.cbType.Text.Trim();
                    dt[5] = ProfileActiveForm.StrDelimiter;
                    dt[6] = ProfileActiveForm.txtMinLines.Text.Trim();
                    dt[7] = ProfileActiveForm.txtMaxLines.Text.Trim();
                    dt[8] = ProfileActiveForm.txtLength.Text.Trim();
                    dt[9] = ProfileActiveForm.txtExecute.Text.Trim();
                    dt[10] = ProfileActiveForm.cbTemplate.Text.Trim();
                    dt[11] = ProfileActiveForm.txtComments.Text.Trim();
                    dataSetProfile.Tables[0].Rows.Add(dt);
                    dataSetProfile.WriteXml(ProfileName);
                }

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Profile Save Error", MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
        }
        private void newEntryToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            NewProfileEntry();
        }
        #endregion
        #region File Connections


        /// <summary>
        /// Opens the connection wizard for the current input file; the same code runs from the
        /// toolbar in toolStripConnection_Click.
        /// </summary>
        private void newToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {

                if (txtFileName.Text.Trim() == "")
                {
                    // With no input file, the user can still open a blank wizard, which gets only
                    // the template path. Any query it builds is not passed on to TMQL.
                    if (MessageBox.Show("Input Text File not specified. Do you want to proceed? ", "File Check",
                          MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        WizardConnection wC = new WizardConnection();
                        wC.TemplatePath = TemplatePath;
                        wC.ShowDialog();
                        wC.Dispose();
                        return;
                    }
                    else
                    {
                        txtFileName.Focus();
                        return;
                    }
                }
                WizardConnection wConnection = new WizardConnection();
                wConnection.TemplatePath = TemplatePath;
                // The delimiter stays empty for a fixed file; the wizard gets "FIX" or "DELIMITED"
                // as the file type.
                string delimiter = "";
                string fType = "DELIMITED";
                if (rbFixed.Checked)
                    fType = "FIX";
                else
                {
                    if (rbTAB.Checked) delimiter = "\t";
                    if (rbComma.Checked) delimiter = ",";
                    if (rbSemicolumn.Checked) delimiter = ";";
                    if (rbPipe.Checked) delimiter = "|";
                    // Other takes only the first character, so "||" gives "|". An empty box makes
                    // Substring throw, and the catch shows the message instead of opening the
                    // wizard.
                    if (rbOther.Checked) delimiter = txtDelimiter.Text.Substring(0, 1);
                }
                wConnection.FillFields(txtFileName.Text, delimiter, fType);
                wConnection.ShowDialog();
                // A blank ExecuteQuery after the dialog closes means the user produced nothing to
                // run.
                if (wConnection.ExecuteQuery.Trim() != "")
                {
                    // Only one TMQL window is kept: it is created again only if it never existed
                    // or was closed, and otherwise brought to the front.
                    if (TMQuery == null || TMQuery.IsDisposed)
                    {
                        TMQuery = new TMQL();
                        TMQuery.Show();
                    }
                    else
                        TMQuery.Activate();

                    // The query text is set before ExecuteQuery, which runs what the window holds.
                    TMQuery.txtTMQL.Text = wConnection.ExecuteQuery.Trim();
                    TMQuery.ExecuteQuery();
                }
                wConnection.Dispose();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Connection Load Fail", MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
        }

        /// <summary>
        /// Puts a path into the file name box and lets FileStats detect whether the file is fixed
        /// or delimited, then sets the radio buttons to match.
        /// </summary>
        private void ProcessFileNameChange(string INFileName)
        {
            try
            {
                txtFileName.Text = INFileName;

                FileStats fS = new FileStats();
                // FileType and Delimiter are read from fS after ProcessFile has examined the file.
                fS.ProcessFile(txtFileName.Text);
                // Both Select and Checked are set, so the button gets focus as well as the check.
                if (fS.FileType == "FIX")
                {
                    rbFixed.Select();
                    rbFixed.Checked = true;
                }
                else
                {
                    rbDelimited.Select();
                    rbDelimited.Checked = true;
                    // The detected delimiter is compared as a string against the four characters
                    // that have their own buttons.
                    switch (Convert.ToString(fS.Delimiter))
                    {
                        case "\t":
                            {
                                rbTAB.Checked = true;
                                break;
                            }
                        case ",":
                            {
                                rbComma.Checked = true;
                                break;
                            }
                        case ";":
                            {
                                rbSemicolumn.Checked = true;
                                break;
                            }
                        case "|":
                            {
                                rbPipe.Checked = true;
                                break;
                            }
                        // Any other delimiter selects Other, clears the box and focuses it, so the
                        // user has to type the character before a delimited check can run.
                        default:
                            {
                                rbOther.Checked = true;
                                txtDelimiter.Text = "";
                                txtDelimiter.Focus();
                                break;
                            }


                    }

                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "File Name Change Error", MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
        }
        /// <summary>
        /// Runs on every change to the box, so while a path is typed the prompt appears only at
        /// points where the text names an existing file; a Yes runs detection and then starts a
        /// check.
        /// </summary>
        private void txtFileName_TextChanged(object sender, EventArgs e)
        {
            if (File.Exists(txtFileName.Text) && MessageBox.Show("Do you want to perform file check on file " + txtFileName.Text, "File Check",
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                ProcessFileNameChange(txtFileName.Text);
                CheckFileThread();
            }

        }

        /// <summary>
        /// Toolbar copy of newToolStripMenuItem_Click with the same checks and the same hand-off to
        /// TMQL.
        /// </summary>
        private void toolStripConnection_Click(object sender, EventArgs e)
        {
            try
            {

                if (txtFileName.Text.Trim() == "")
                {
                    if (MessageBox.Show("Input Text File not specified. Do you want to proceed? ", "File Check",
                          MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        WizardConnection wC = new WizardConnection();
                        wC.TemplatePath = TemplatePath;
                        wC.ShowDialog();
                        wC.Dispose();
                        return;
                    }
                    else
                    {
                        txtFileName.Focus();
                        return;
                    }
                }
                WizardConnection wConnection = new WizardConnection();
                wConnection.TemplatePath = TemplatePath;
                string delimiter = "";
                string fType = "DELIMITED";
                if (rbFixed.Checked)
                    fType = "FIX";
                else
                {
                    if (rbTAB.Checked) delimiter = "\t";
                    if (rbComma.Checked) delimiter = ",";
                    if (rbSemicolumn.Checked) delimiter = ";";
                    if (rbPipe.Checked) delimiter = "|";
                    if (rbOther.Checked) delimiter = txtDelimiter.Text.Substring(0, 1);
                }
                wConnection.FillFields(txtFileName.Text, delimiter, fType);
                wConnection.ShowDialog();
                if (wConnection.ExecuteQuery.Trim() != "")
                {
                    if (TMQuery == null || TMQuery.IsDisposed)
                    {
                        TMQuery = new TMQL();
                        TMQuery.Show();
                    }
                    else
                        TMQuery.Activate();

                    TMQuery.txtTMQL.Text = wConnection.ExecuteQuery.Trim();
                    TMQuery.ExecuteQuery();
                }
                wConnection.Dispose();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Connection Load Fail", MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
        }

        /// <summary>
        /// Opens a saved connection file in the wizard instead of filling it from the current input
        /// file, then runs any query it returns, as the other wizard handlers do.
        /// </summary>
        private void openToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                openConnectionDialog.Title = "Open Text Master Connection";
                if (openConnectionDialog.ShowDialog() == DialogResult.Cancel) return;


                WizardConnection wConnection = new WizardConnection();
                wConnection.TemplatePath = TemplatePath;
                wConnection.Text = "Connection";
                // The wizard gets only the file name here; reading it is left to WizardConnection.
                wConnection.LoadConnection = openConnectionDialog.FileName;
                wConnection.ShowDialog();
                if (wConnection.ExecuteQuery.Trim() != "")
                {
                    if (TMQuery == null || TMQuery.IsDisposed)
                    {
                        TMQuery = new TMQL();
                        TMQuery.Show();
                    }
                    else
                        TMQuery.Activate();

                    TMQuery.txtTMQL.Text = wConnection.ExecuteQuery.Trim();
                    TMQuery.ExecuteQuery();
                }
                wConnection.Dispose();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Open Connection Error", MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
        }

        /// <summary>
        /// Reuses the open dialog with a delete title and deletes the chosen connection file after
        /// a Yes.
        /// </summary>
        private void deleteToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            openConnectionDialog.Title = "Delete Text Master Connection";
            if (openConnectionDialog.ShowDialog() == DialogResult.Cancel) return;

            // The name is checked again after the dialog closes; only a non-blank name gets the
            // confirmation prompt.
            if (openConnectionDialog.FileName.Trim() != "" && MessageBox.Show("Are you sure that you want to delete connection " + openConnectionDialog.FileName, "Connection Delete",
                MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                try
                {
                    // File.Delete does not throw for a file that is already gone, so the success
                    // message also appears in that case.
                    File.Delete(openConnectionDialog.FileName);
                    MessageBox.Show("Connection " + openConnectionDialog.FileName + " has been deleted.", "Connection Delete", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, "Connection Delete Error", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                }

            }
        }

        #endregion

        #region File Check



        /// <summary>
        /// Resets the results, checks that the delimiter settings are usable, shows up to 100 lines
        /// as a preview, then starts FileCheckThreadCore on a new thread and timer1 to poll it. It
        /// returns right after starting the thread; results appear later through timer1_Tick.
        /// </summary>
        private void CheckFileThread()
        {
            // The line count and the field length display are hidden or blanked until the new
            // results arrive.
            lblLinesNo.Visible = false;
            txtNoLines.Visible = false;
            DisplayFieldsLength("", "", "");
            // The count table is emptied and given one blank row, so the grid shows an empty line
            // instead of counts from the last file.
            dtFileCount.Clear();
            myRow = dtFileCount.NewRow();
            myRow["Number of Lines"] = "";
            myRow["Line Length"] = "";
            dtFileCount.Rows.Add(myRow);
            // For a fixed file no element is assigned, so the statistics get the default char '\0'
            // as delimiter.
            char[] delimiter = new char[1];
            if (rbDelimited.Checked)
            {
                try
                {
                    // Check Delimiter


                    if (rbOther.Checked)
                    {
                        if (txtDelimiter.Text == "")
                        {
                            MessageBox.Show("Delimiter must be specified.", "Delimiter Error", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                            txtDelimiter.Focus();
                            return;
                        }
                        // Convert.ToChar needs a string of exactly one character, so "ab" throws;
                        // the catch below shows the message and the check does not start.
                        delimiter[0] = Convert.ToChar(txtDelimiter.Text);

                    }
                    if (rbTAB.Checked)
                        delimiter[0] = Convert.ToChar("\t");

                    if (rbComma.Checked)
                        delimiter[0] = Convert.ToChar(",");

                    if (rbPipe.Checked)
                        delimiter[0] = Convert.ToChar("|");
                    if (rbSemicolumn.Checked)
                        delimiter[0] = Convert.ToChar(";");
                    // The empty file name test sits inside the delimited branch. For a fixed file,
                    // an empty name reaches FileInfo below, and the second catch reports that.
                    if (txtFileName.Text.Trim() == "")
                    {
                        MessageBox.Show("Input Text File not specified", "File Check Error", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                        txtFileName.Focus();
                        return;
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, "File Check Error", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    txtExportLineLength.Focus();
                    return;
                }
            }

            // A check still running is stopped first, so only one worker writes the statistics.
            if (FileCheckWorker != null && FileCheckWorker.IsAlive)
            {
                FileCheckWorker.Abort();
                // Abort only requests the stop, so Join waits until the old thread has really
                // ended. The worker reads the FileCheckStatistics field on each access, so a
                // thread still running would write into the object created next.
                FileCheckWorker.Join();
            }
            // The statistics object and the error are replaced on every check, so the timer never
            // sees counts from an earlier run.
            FileCheckStatistics = new Statistics(100000, 0, 100, 0);
            FileCheckError = "";
            // The worker takes its delimiter and file type from this object, not from the radio
            // buttons.
            FileCheckStatistics.Delimiter = delimiter[0];
            if (rbFixed.Checked)
                FileCheckStatistics.FileType = "FIX";
            else
                FileCheckStatistics.FileType = "DELIMITED";
            string wRow = "";
            txtFileLines.Text = "";
            txtNoLines.Text = "";
            txtFirstLineLength.Text = "";
            txtLastLineLength.Text = "";
            txtLineLenght.Text = "";

            sBar.Panels[0].Text = "";
            sBar.Panels[1].Text = "";
            sBar.Panels[2].Text = "";
            // Panel 1 gets the start time; panel 0 later gets the line total and panel 2 the end
            // time.
            sBar.Panels[1].Text = "Start " + DateTime.Now.ToShortTimeString();
            FileCheckStatistics.EstimatedComplition = System.DateTime.Now;
            // Refresh paints the cleared boxes before the preview read, which runs on the UI
            // thread and can block it.
            this.Refresh();

            long rCount = 0;
            this.Cursor = Cursors.WaitCursor;
            try
            {
                FileInfo fInfo = new FileInfo(txtFileName.Text);
                FileCheckStatistics.FileSize = fInfo.Length;

                // This reader is only for the preview and is closed before the worker opens the
                // file again. Encoding.Default is the system's default code page, the same one the
                // worker uses.
                StreamReader srFile = new StreamReader(txtFileName.Text, Encoding.Default);
                rCount = 0;
                wRow = srFile.ReadLine();
                while (wRow != null && rCount < 100)
                {
                    txtFileLines.Text = txtFileLines.Text + wRow + "\r\n";
                    wRow = srFile.ReadLine();
                    rCount++;
                }
                srFile.Close();
                srFile.Dispose();
                this.Refresh();
                FileCheckWorker = new Thread(FileCheckThreadCore);
                // The thread's priority is set before Start.
                SetExecutionThreadPriority(FileCheckWorker);
                FileCheckWorker.Start();

                toolStripButtonCancel.Visible = true;
                toolStripButtonSizeCheck.Visible = false;
                // The timer checks the worker once a second. The first tick after the thread ends
                // shows the results.
                timer1.Interval = 1000;
                timer1.Enabled = true;
                progressBar1.Visible = true;
                this.Cursor = Cursors.WaitCursor;
            }
            catch (Exception ex)
            {
                this.Cursor = Cursors.Default;
                MessageBox.Show(ex.Message, "File Check Error", MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
        }
        /// <summary>
        /// Runs on a worker thread started by CheckFileThread and reads the whole file a second
        /// time; results go only into FileCheckStatistics, and an error into FileCheckError, which
        /// timer1_Tick reads on the UI thread once the thread has ended.
        /// </summary>
        private void FileCheckThreadCore()
        {

            // tMString carries a line's fields from the counting step into the first-line and
            // variable-length checks below.
            List<string> tMString = new List<string>();
            string[] parts;
            bool RowLengthSet = false;
            int rowLength = 0;
            int LineLength = 0;



            StreamReader srFile = null;
            try
            {
                // Opened by this thread, independent of the preview reader, and read from the
                // first line to the end.
                srFile = new StreamReader(txtFileName.Text, Encoding.Default);
                int rCount = 0;
                string wRow = srFile.ReadLine();

                while (wRow != null)
                {
                    // In a fixed file the key is the line's length in characters, stored as a
                    // string: two lines of 80 characters give "80" with count 2.
                    if (FileCheckStatistics.FileType == "FIX")
                    {
                        if (!FileCheckStatistics.lineLengthCounts.ContainsKey(wRow.Length.ToString()))
                            FileCheckStatistics.lineLengthCounts.Add(wRow.Length.ToString(), 1);
                        else
                            FileCheckStatistics.lineLengthCounts[wRow.Length.ToString()] = (int)FileCheckStatistics.lineLengthCounts[wRow.Length.ToString()] + 1;
                        FileCheckStatistics.LastLineLength = wRow.Length;
                    }
                    else
                        if (wRow.Length > 0)
                        {
                            // Non-blank delimited lines are split by TMSplitLine with the
                            // delimiter and '"' as the quote character, and counted by number of
                            // fields, stored as an int key.
                            tMString = TMSplitLine(wRow, FileCheckStatistics.Delimiter, Convert.ToChar(@""""));
                            if (!FileCheckStatistics.lineLengthCounts.ContainsKey(tMString.Count))
                                FileCheckStatistics.lineLengthCounts.Add(tMString.Count, 1);
                            else
                                FileCheckStatistics.lineLengthCounts[tMString.Count] = (int)FileCheckStatistics.lineLengthCounts[tMString.Count] + 1;
                            FileCheckStatistics.LastLineLength = tMString.Count;
                        }
                        else
                        {
                            // A blank line in a delimited file records a last length of 0, but
                            // Split of an empty string returns one element, so blank lines are
                            // counted under 1 field.
                            FileCheckStatistics.LastLineLength = 0;
                            parts = wRow.Split(new char[] { FileCheckStatistics.Delimiter });
                            if (!FileCheckStatistics.lineLengthCounts.ContainsKey(parts.Length))
                                FileCheckStatistics.lineLengthCounts.Add(parts.Length, 1);
                            else
                                FileCheckStatistics.lineLengthCounts[parts.Length] = (int)FileCheckStatistics.lineLengthCounts[parts.Length] + 1;
                        }
                    // Blank lines take no part in the first-line values or the variable-length
                    // test, in either file type.
                    if (wRow.Length > 0)
                    {
                        // Only the file's very first line can set the first and expected length;
                        // if it is blank, they are not set here.
                        if (rCount == 0)
                        {
                            if (FileCheckStatistics.FileType == "FIX")
                            {
                                FileCheckStatistics.FirstLineLength = wRow.Length;
                                FileCheckStatistics.ExpectedLineLength = wRow.Length;
                            }
                            else
                            {
                                FileCheckStatistics.FirstLineLength = tMString.Count;
                                FileCheckStatistics.ExpectedLineLength = tMString.Count;
                            }
                        }
                        // The first non-blank line sets the reference length; each later non-blank
                        // line is compared with it.
                        if (!RowLengthSet)
                        {
                            RowLengthSet = true;
                            if (FileCheckStatistics.FileType == "FIX")
                            {
                                rowLength = wRow.Length;
                            }
                            else
                            {
                                tMString = TMSplitLine(wRow, FileCheckStatistics.Delimiter, Convert.ToChar(@""""));
                                rowLength = tMString.Count;
                            }
                        }
                        else
                        {
                            // Lines of 80, 80 and 79 characters set VariableLength on the third.
                            // Delimited lines of 5, 5, blank and 5 fields do not, because the
                            // blank line is skipped.
                            if (FileCheckStatistics.FileType == "FIX")
                            {
                                if (rowLength != wRow.Length)
                                    FileCheckStatistics.VariableLength = true;
                            }
                            else
                            {
                                if (rowLength != tMString.Count)
                                    FileCheckStatistics.VariableLength = true;
                            }
                        }
                    }
                    rCount++;
                    // AddLine gets every line, blank or not.
                    FileCheckStatistics.AddLine(wRow);
                    if (FileCheckStatistics.FileType == "FIX")
                        LineLength = wRow.Length;
                    else
                        if (wRow.Length > 0)
                        {
                            tMString = TMSplitLine(wRow, FileCheckStatistics.Delimiter, Convert.ToChar(@""""));
                            LineLength = tMString.Count;
                        }
                        else LineLength = 0;

                    // The loop ends when ReadLine returns null at the end of the file.
                    wRow = srFile.ReadLine();
                }
            }
            catch (Exception ex)
            {
                // Left unhandled, an error on this thread would end the program; timer1_Tick
                // shows it instead of the partial counts.
                FileCheckError = ex.Message;
            }
            finally
            {
                // Closes the file after the last line, after an error, and when Cancel aborts the thread.
                if (srFile != null) srFile.Close();
            }

        }

        #endregion


        /// <summary>
        /// Starts a check directly, without the prompt that the file name box shows.
        /// </summary>
        private void tESTNEWCHECKToolStripMenuItem_Click(object sender, EventArgs e)
        {
            CheckFileThread();
        }


        /// <summary>
        /// Polls the worker every second. While it runs, only the progress bar moves; after it
        /// ends, this shows either its error or its results and restores the toolbar.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            if (FileCheckWorker != null && FileCheckWorker.IsAlive)
            {
                // The FileSize test stops an empty file from causing a division by zero.
                // 50,000,000 bytes read of 200,000,000 shows 25.
                if (FileCheckStatistics.FileSize > 0)
                {
                    // The bar counts percent read, as an int bar cannot hold the byte count of a
                    // file over 2 GB.
                    progressBar1.Maximum = 100;
                    progressBar1.Minimum = 0;
                    progressBar1.Value = (int)(FileCheckStatistics.ProcessedFileSize * 100 / FileCheckStatistics.FileSize);
                }
                // Returning here leaves the timer running, so results are shown only on the first
                // tick after the thread has ended.
                return;
            }
            try
            {
                // The timer is stopped first, so one finished check is displayed only once.
                timer1.Enabled = false;
                progressBar1.Visible = false;
                this.Cursor = Cursors.Default;

                // A worker that failed read only part of the file, so its error is shown and no
                // counts.
                if (FileCheckError != "")
                {
                    toolStripButtonCancel.Visible = false;
                    toolStripButtonSizeCheck.Visible = true;
                    MessageBox.Show(FileCheckError, "File Check Error", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    return;
                }

                // The "#" format drops zero: 1234567 gives "1,234,567", but 0 gives an empty
                // panel.
                sBar.Panels[0].Text = FileCheckStatistics.TotalNoLines.ToString("###,###,###,###,###");
                sBar.Panels[2].Text = "End " + DateTime.Now.ToShortTimeString();


                // The plain number goes into txtNoLines, which NewLogEntry copies into a log
                // entry.
                txtNoLines.Text = FileCheckStatistics.TotalNoLines.ToString();

                // In the random modes the box holds the number of lines to pick from, as their
                // buttons set it.
                txtFromLine.Text = rbSequential.Checked ? "1" : txtNoLines.Text;
                // The sample size starts at the full line count.
                txtNoSampleLines.Text = FileCheckStatistics.TotalNoLines.ToString();

                // The same format leaves these boxes empty when a length is 0, for example when
                // the last line is blank.
                txtFirstLineLength.Text = FileCheckStatistics.FirstLineLength.ToString("###,###,###,###,###");
                txtLastLineLength.Text = FileCheckStatistics.LastLineLength.ToString("###,###,###,###,###");
            
                // One length is shown only when every non-blank line matched the first; otherwise
                // "Variable".
                if (!FileCheckStatistics.VariableLength)
                    txtLineLenght.Text = FileCheckStatistics.FirstLineLength.ToString("###,###,###,###,###");
                else
                    txtLineLenght.Text = "Variable";
                    
                // The field length display gets the formatted texts just set, and the other
                // displays are refreshed for the checked file.
                DisplayFieldsLength(txtFirstLineLength.Text, txtLineLenght.Text, txtLastLineLength.Text);
                DisplayFieldsCounts();
                DisplayFileStats(txtFileName.Text);
                // One row is added for each length found, in the order the collection enumerates.
                // Convert.ToInt64 reads both string keys from fixed files and int keys from
                // delimited files.
                foreach (DictionaryEntry dE in FileCheckStatistics.lineLengthCounts)
                {
                    myRow = dtFileCount.NewRow();
                    double l = Convert.ToInt64(dE.Value);
                    myRow["Number of Lines"] = l.ToString("###,###,###,###,###");
                    l = Convert.ToInt64(dE.Key);
                    myRow["Line Length"] = l.ToString("###,###,###,###,###");
                    dtFileCount.Rows.Add(myRow);
                }

                // Log Entry is enabled here, once the results of a finished check are shown.
                btnLogEntry.Enabled = true;
                toolStripButtonCancel.Visible = false;
                toolStripButtonSizeCheck.Visible = true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Refresh Error", MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }




        }

        private void toolStrip1_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {

        }

        /// <summary>
        /// Stops a running check at the user's request; does nothing if no worker is alive.
        /// </summary>
        private void toolStripButtonCancel_Click(object sender, EventArgs e)
        {
            if (FileCheckWorker != null && FileCheckWorker.IsAlive)
            {
                // Thread.Abort stops the worker wherever it is (its finally still closes the file),
                // so FileCheckStatistics may hold partial counts; the timer is stopped so those
                // counts are not shown.
                FileCheckWorker.Abort();
                timer1.Enabled = false;
                // Restores the toolbar, cursor and progress bar that CheckFileThread changed when
                // it started the worker.
                toolStripButtonCancel.Visible = false;
                toolStripButtonSizeCheck.Visible = true;
                this.Cursor = Cursors.Default;
                progressBar1.Visible = false;
            }
        }


    }
}
