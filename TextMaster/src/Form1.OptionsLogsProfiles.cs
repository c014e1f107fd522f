/*
 * Runs the option, log and profile parts of the main form. The radio handlers enable or disable
 * the export-length, line-range and delimiter controls. The tab Enter and Click handlers switch
 * menu items and toolbar buttons, and choose which of txtFileLines, dataGridView5 and
 * dataGridView7 is visible. Log setup rows are stored in SetupLogs.xml under
 * Application.UserAppDataPath, loaded into dataSet1 and bound to dataGridView4; selecting a row
 * builds the shared LogName path and loads that log's Entry table into dataSetLog for
 * dataGridView5. Profiles use SetupProfiles.xml, dataSet2, dataGridView6 and ProfileName in the
 * same way, and deletes set LogDeleteInProgress or ProfileDeleteInProgress around the row removal
 * so that row validation stands aside.
 */
using System;
using System.Data;
using System.Drawing.Printing;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace TextMaster
{
	public partial class Form1 : System.Windows.Forms.Form
	{
        /// <summary>
        /// Sets the length and line-range controls from the current radio state, reading
        /// rbSequential and rbRandomPerc rather than the sender. rbRandomNo_CheckedChanged and
        /// rbRandomPerc_CheckedChanged have the same body, so the controls end in the same state
        /// whichever handler fires, and whichever button raises CheckedChanged first as one is
        /// unchecked and another checked.
        /// </summary>
        private void rbSequential_CheckedChanged(object sender, System.EventArgs e)
        {
            try
            {
                if (rbSequential.Checked)
                {
                    groupBoxLength.Enabled = true;
                    // Both branches reset the export line length to "0", so switching mode always
                    // discards a length typed earlier.
                    txtExportLineLength.Text = "0";
                    txtExportLineLength.Enabled = true;
                    txtFromLine.Enabled = true;
                    cbSpecificLine.Enabled = true;
                    lblNoLines.Text = "Number of Lines";
                    lblFromLine.Text = "From Line";
                    // Sequential mode hides cbIncludeLineNo, and the random branch below shows it
                    // again.
                    cbIncludeLineNo.Visible = false;

                }
                else
                {
                    groupBoxLength.Enabled = false;
                    txtExportLineLength.Text = "0";
                    txtExportLineLength.Enabled = false;
                    cbSpecificLine.Enabled = false;
                    // cbSpecificLine is unchecked as well as disabled, so a choice made in
                    // sequential mode does not stay set while the box cannot be changed.
                    cbSpecificLine.Checked = false;
                    cbIncludeLineNo.Visible = true;
                    txtFromLine.Enabled = true;
                    // In the random modes the From Lines box starts with the current line count,
                    // so txtNoLines "500" copies "500". lblNoLines then asks for a count or, with
                    // rbRandomPerc, a percentage of those lines.
                    txtFromLine.Text = txtNoLines.Text;

                    if (!rbRandomPerc.Checked)
                    {
                        lblNoLines.Text = "Select No Lines";
                        lblFromLine.Text = "From Lines";
                    }
                    else
                    {
                        lblNoLines.Text = "Select % of Lines";
                        lblFromLine.Text = "From Lines";
                    }

                }
            }

            catch (Exception exc)
            {
                MessageBox.Show(exc.Message, "Radio Button Sequential",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Same body as rbSequential_CheckedChanged, so it depends only on the radio states and not
        /// on which button raised the event; only the error box caption differs.
        /// </summary>
        private void rbRandomNo_CheckedChanged(object sender, System.EventArgs e)
        {
            try
            {
                if (rbSequential.Checked)
                {
                    groupBoxLength.Enabled = true;
                    txtExportLineLength.Text = "0";
                    txtExportLineLength.Enabled = true;
                    txtFromLine.Enabled = true;
                    cbSpecificLine.Enabled = true;
                    lblNoLines.Text = "Number of Lines";
                    lblFromLine.Text = "From Line";
                    cbIncludeLineNo.Visible = false;

                }
                else
                {
                    groupBoxLength.Enabled = false;
                    txtExportLineLength.Text = "0";
                    txtExportLineLength.Enabled = false;
                    cbSpecificLine.Enabled = false;
                    cbSpecificLine.Checked = false;
                    cbIncludeLineNo.Visible = true;
                    txtFromLine.Enabled = true;
                    txtFromLine.Text = txtNoLines.Text;

                    if (!rbRandomPerc.Checked)
                    {
                        lblNoLines.Text = "Select No Lines";
                        lblFromLine.Text = "From Lines";
                    }
                    else
                    {
                        lblNoLines.Text = "Select % of Lines";
                        lblFromLine.Text = "From Lines";
                    }

                }
            }

            catch (Exception exc)
            {
                MessageBox.Show(exc.Message, "Radio Button Random",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Same body as rbSequential_CheckedChanged again; with rbRandomPerc checked, the else
        /// branch picks the percentage label.
        /// </summary>
        private void rbRandomPerc_CheckedChanged(object sender, System.EventArgs e)
        {
            try
            {
                if (rbSequential.Checked)
                {
                    groupBoxLength.Enabled = true;
                    txtExportLineLength.Text = "0";
                    txtExportLineLength.Enabled = true;
                    txtFromLine.Enabled = true;
                    cbSpecificLine.Enabled = true;
                    lblNoLines.Text = "Number of Lines";
                    lblFromLine.Text = "From Line";
                    cbIncludeLineNo.Visible = false;

                }
                else
                {
                    groupBoxLength.Enabled = false;
                    txtExportLineLength.Text = "0";
                    txtExportLineLength.Enabled = false;
                    cbSpecificLine.Enabled = false;
                    cbSpecificLine.Checked = false;
                    cbIncludeLineNo.Visible = true;
                    txtFromLine.Enabled = true;
                    txtFromLine.Text = txtNoLines.Text;

                    if (!rbRandomPerc.Checked)
                    {
                        lblNoLines.Text = "Select No Lines";
                        lblFromLine.Text = "From Lines";
                    }
                    else
                    {
                        lblNoLines.Text = "Select % of Lines";
                        lblFromLine.Text = "From Lines";
                    }

                }
            }

            catch (Exception exc)
            {
                MessageBox.Show(exc.Message, "Radio Button Percentage",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Convert.ToInt32 is called only to test the text, and its result is dropped. Text that
        /// won't parse, such as "12a", or that overflows an int, such as "3000000000", throws and
        /// the box is cleared, while "-5" parses and stays.
        /// </summary>
        private void txtFromLine_TextChanged(object sender, System.EventArgs e)
        {
            try
            {
                Convert.ToInt32(txtFromLine.Text);

            }
            catch(Exception)
            {
                txtFromLine.Text = "";
            }
            
        }

        private void lblNoLines_Click(object sender, System.EventArgs e)
        {

        }
       

        /// <summary>
        /// Fixed-width mode disables the delimiter group. Leaving fixed mode re-enables the group
        /// with TAB checked and the custom-delimiter box off until Other is chosen.
        /// </summary>
        private void rbFixed_CheckedChanged(object sender, System.EventArgs e)
        {
            if (rbFixed.Checked)
            {
                groupBoxDelimiter.Enabled = false;
            }
            else
            {
                groupBoxDelimiter.Enabled = true;
                txtDelimiter.Enabled = false;
                rbTAB.Checked = true;
            }
        }

        /// <summary>
        /// Checking Delimited resets the delimiter choice to TAB each time, so a comma or custom
        /// delimiter chosen earlier is not kept.
        /// </summary>
        private void rbDelimited_CheckedChanged(object sender, System.EventArgs e)
        {
            if (rbDelimited.Checked)
            {
                groupBoxDelimiter.Enabled = true;
                txtDelimiter.Enabled = false;
                rbTAB.Checked = true;
            }
            else { groupBoxDelimiter.Enabled = false; }
        }

        /// <summary>
        /// The rbComma and rbTAB handlers below test rbOther too, so whichever of these three
        /// fires, txtDelimiter ends enabled exactly when Other is checked.
        /// </summary>
        private void rbOther_CheckedChanged(object sender, System.EventArgs e)
        {
            if (rbOther.Checked)
            {
                txtDelimiter.Enabled = true;
            }
            else
            {
                txtDelimiter.Enabled = false;
            }
        }

        /// <summary>
        /// Reads rbOther, not rbComma, so the result depends only on whether Other is checked.
        /// </summary>
        private void rbComma_CheckedChanged(object sender, System.EventArgs e)
        {
            if (rbOther.Checked)
            {
                txtDelimiter.Enabled = true;
            }
            else
            {
                txtDelimiter.Enabled = false;
            }
        }

        private void rbTAB_CheckedChanged(object sender, System.EventArgs e)
        {
            if (rbOther.Checked)
            {
                txtDelimiter.Enabled = true;
            }
            else
            {
                txtDelimiter.Enabled = false;
            }
        }

        private void txtDelimiter_TextChanged(object sender, System.EventArgs e)
        {
            dataGridView1.Focus();
        }

        /// <summary>
        /// Clicking the check tab enables menuItem1 and shows txtFileLines in place of the two
        /// entry grids; tpCkeck_Enter sets the rest of the check-tab state.
        /// </summary>
        private void tpCkeck_Click(object sender, System.EventArgs e)
        {
            menuItem1.Enabled = true;
            menuItem2.Enabled = false;
            menuItem6.Enabled = false;
            txtFileLines.Visible = true;
            dataGridView5.Visible = false;
            dataGridView7.Visible = false;
            

            
        }

        /// <summary>
        /// Each tab's Enter handler sets the same group of menus, buttons and panels, so the tab
        /// entered last decides their state. Here only export is enabled, and txtFileLines is the
        /// visible panel.
        /// </summary>
        private void tbExport_Enter(object sender, System.EventArgs e)
        {
            menuItem2.Enabled = false;
            profileToolStripMenuItem.Enabled=false;
            menuItem3.Enabled = true;
            menuItem6.Enabled = false;
            txtFileLines.Visible = true;
            dataGridView5.Visible = false;
            dataGridView7.Visible = false;
            toolStripButtonExport.Enabled = true;
            toolStripButtonSizeCheck.Enabled = false;
        }

        /// <summary>
        /// The check tab turns on the size-check button and menuItem2, and turns off export and the
        /// profile menu.
        /// </summary>
        private void tpCkeck_Enter(object sender, System.EventArgs e)
        {
            menuItem2.Enabled = true;
            menuItem3.Enabled = false;
            menuItem6.Enabled = false;
            profileToolStripMenuItem.Enabled = false;
            txtFileLines.Visible = true;
            dataGridView5.Visible = false;
            dataGridView7.Visible = false;
            toolStripButtonExport.Enabled = false;
            toolStripButtonSizeCheck.Enabled = true;

        }

        /// <summary>
        /// Repeats rbDelimited_CheckedChanged. Both depend only on rbDelimited.Checked, so running
        /// both leaves the same state.
        /// </summary>
        private void rbDelimited_CheckedChanged_1(object sender, System.EventArgs e)
        {
            if (rbDelimited.Checked)
            {
                groupBoxDelimiter.Enabled = true;
                txtDelimiter.Enabled = false;
                rbTAB.Checked = true;
            }
            else { groupBoxDelimiter.Enabled = false; }
        }

        /// <summary>
        /// Repeats rbFixed_CheckedChanged, again depending only on rbFixed.Checked.
        /// </summary>
        private void rbFixed_CheckedChanged_1(object sender, System.EventArgs e)
        {
            if (rbFixed.Checked)
            {
                groupBoxDelimiter.Enabled = false;
            }
            else
            {
                groupBoxDelimiter.Enabled = true;
                txtDelimiter.Enabled = false;
                rbTAB.Checked = true;
            }
        }

        /// <summary>
        /// Repeats rbOther_CheckedChanged, so txtDelimiter follows rbOther.Checked whichever copy
        /// runs.
        /// </summary>
        private void rbOther_CheckedChanged_1(object sender, System.EventArgs e)
        {
            if (rbOther.Checked)
            {
                txtDelimiter.Enabled = true;
            }
            else
            {
                txtDelimiter.Enabled = false;
            }
        }

        /// <summary>
        /// Reloads the log setup from disk into dataSet1, binds dataGridView4 to its Log table,
        /// fills comboBoxLogs with the log names and sizes the Path column. If no table was read,
        /// it builds an empty Log table so that rows can still be entered.
        /// </summary>
        private void RefreshLogsSetup()
        {
            try
            {
                // Clearing first drops rows from the previous read; without it ReadXml would add
                // every log row again.
                dataSet1.Clear();
                // A missing SetupLogs.xml makes ReadXml throw, which ends in the error box below
                // and leaves dataGridView4 as it was.
                dataSet1.ReadXml(Application.UserAppDataPath + "\\SetupLogs.xml");

                if (dataSet1.Tables.Count > 0)
                {
                    dataGridView4.DataSource = dataSet1;
                    dataGridView4.DataMember = "Log";
                    // The combo box is filled from column 0 of Tables[0], which is the Name column
                    // when Log is the first table read.
                    DataTableReader dr = dataSet1.Tables[0].CreateDataReader();
                    comboBoxLogs.Items.Clear();

                    while (dr.Read())
                    {
                        comboBoxLogs.Items.Add(dr.GetValue(0).ToString());

                    }

                    // With at least one log, the first one is preselected. An empty list leaves no
                    // selection, which btnLogEntry_Click rejects.
                    if (comboBoxLogs.Items.Count > 0)
                    {
                        comboBoxLogs.SelectedIndex = 0;
                    }

                    // The Path column takes the rest of a 675-pixel total, but only when that
                    // leaves more than 100. A Name column 150 wide gives Path 525, while one 600
                    // wide leaves Path unchanged.
                    if ((675 - dataGridView4.Columns[0].Width) > 100)
                    {
                        dataGridView4.Columns[1].Width = 675 - dataGridView4.Columns[0].Width;
                    }
                }
                else
                {
                    // The file was read but gave no table, so an empty Log table with Name and
                    // Path columns is built. The grid then still shows the columns that a new log
                    // row needs.
                    System.Data.DataTable tableSetup = new DataTable("Log");
                    tableSetup.Columns.Add("Name");
                    tableSetup.Columns.Add("Path");
                    dataSet1.Tables.Add(tableSetup);

                    dataGridView4.DataSource = dataSet1;
                    dataGridView4.DataMember = "Log";

                    if ((675 - dataGridView4.Columns[0].Width) > 100)
                    {
                        dataGridView4.Columns[1].Width = 675 - dataGridView4.Columns[0].Width;
                    }

                }

                dataGridView4.Refresh();

            }
            catch (Exception e)
            { MessageBox.Show(e.Message, "Refresh Log Setup Error", MessageBoxButtons.OK, MessageBoxIcon.Error); }
        }

        /// <summary>
        /// Writes the whole of dataSet1, which includes rows added or edited in the bound
        /// dataGridView4, and then refreshes the log list.
        /// </summary>
        private void SaveLogsSetup()
        {
            try
            {
                dataSet1.WriteXml(Application.UserAppDataPath + "\\SetupLogs.xml");
                RefreshLogList();
            }
            catch (Exception e)
            { MessageBox.Show(e.Message, "Save Log Setup Error", MessageBoxButtons.OK, MessageBoxIcon.Error); }
        }

        /// <summary>
        /// Writes dataSetLog to LogName, the path last set by dataGridView4_SelectionChanged or
        /// btnLogEntry_Click.
        /// </summary>
        private void SaveLogsEntries()
        {
            try
            {
                dataSetLog.WriteXml(LogName);
            }
            catch (Exception e)
            { MessageBox.Show(e.Message, "Save Log Entry Error", MessageBoxButtons.OK, MessageBoxIcon.Error); }
        }

        private void SaveProfilesEntries()
        {
            try
            {
                dataSetProfile.WriteXml(ProfileName);
            }
            catch (Exception e)
            { MessageBox.Show(e.Message, "Save Profile Entry Error", MessageBoxButtons.OK, MessageBoxIcon.Error); }
        }

        /// <summary>
        /// Clicking the log tab shows dataGridView5 in place of txtFileLines and reloads the log
        /// setup; tbLog_Enter repeats this and also sets the toolbar and grid styles.
        /// </summary>
        private void tbLog_Click(object sender, System.EventArgs e)
        {
            try
            {
                menuItem2.Enabled = false;
                menuItem3.Enabled = false;
                menuItem6.Enabled = true;
                txtFileLines.Visible = false;
                dataGridView5.Visible = true;
                dataGridView7.Visible = false;
                RefreshLogsSetup();
            }
            catch (Exception exc)
            { MessageBox.Show(exc.Message, "Log Activated", MessageBoxButtons.OK, MessageBoxIcon.Error); }
        }

    

        private void menuItem5_Click(object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// Copies dataGridView4's header and cell styles to dataGridView5 so the two log grids look
        /// alike, then reloads the setup and stretches the last column of each grid.
        /// </summary>
        private void tbLog_Enter(object sender, System.EventArgs e)
        {
            try
            {
                toolStripButtonExport.Enabled = false;
                toolStripButtonSizeCheck.Enabled = false;
                profileToolStripMenuItem.Enabled = false;
                menuItem2.Enabled = false;
                menuItem3.Enabled = false;
                menuItem6.Enabled = true;
                txtFileLines.Visible = false;
                dataGridView5.Visible = true;
                dataGridView7.Visible = false;
                dataGridView5.RowHeadersBorderStyle = dataGridView4.RowHeadersBorderStyle;
                dataGridView5.ColumnHeadersBorderStyle = dataGridView4.ColumnHeadersBorderStyle;
                dataGridView5.RowHeadersDefaultCellStyle = dataGridView4.RowHeadersDefaultCellStyle;
                dataGridView5.ColumnHeadersDefaultCellStyle = dataGridView4.ColumnHeadersDefaultCellStyle;
                dataGridView5.DefaultCellStyle = dataGridView4.DefaultCellStyle;
                RefreshLogsSetup();

                // Once the two setup columns exist and the grid is over 200 pixels wide, Path gets
                // the grid width minus 143, so a 700-wide grid gives 557.
                if (dataGridView4.ColumnCount == 2 && dataGridView4.Width > 200)
                {
                    dataGridView4.Columns[1].Width = dataGridView4.Width - 143;
                }


                // The entry grid's tenth column stretches only when all ten columns exist and the
                // grid is over 1000 pixels wide. A 1200-wide grid gives that column 257.
                if (dataGridView5.ColumnCount == 10 && dataGridView5.Width > 1000)
                {
                    dataGridView5.Columns[9].Width = dataGridView5.Width - 943;
                }


            }
            catch (Exception exc)
            { MessageBox.Show(exc.Message, "Log Enter", MessageBoxButtons.OK, MessageBoxIcon.Error); }
        }

        

        private void deleteRowToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            DeleteLog();
        }

        /// <summary>
        /// Removes the selected log from the setup after the user confirms, deletes its XML file,
        /// clears the loaded entries and rewrites SetupLogs.xml.
        /// </summary>
        private void DeleteLog()
        {
            try
            {

               

                // The grid's last row is excluded, so a selection on it counts as no selection.
                if (dataGridView4.SelectedRows.Count > 0 &&
                    dataGridView4.SelectedRows[0].Index != dataGridView4.Rows.Count - 1)
                {
                    // The prompt names LogName, the file of the current row as set by
                    // dataGridView4_SelectionChanged.
                    if (MessageBox.Show("Log " + LogName + " will be deleted." +
                        "Do you want to proceed?", "Log Delete", MessageBoxButtons.OKCancel,
                        MessageBoxIcon.Question) == DialogResult.OK)
                    {

                        // LogName is saved before RemoveAt because removing the row moves the
                        // selection. dataGridView4_SelectionChanged then rewrites LogName for the
                        // new current row.
                        string tempLogName = LogName;
                        int i = dataGridView4.SelectedRows[0].Index;
                        // While this flag is set, dataGridView4_RowValidating cancels and returns
                        // at once, so the removal skips its empty-cell checks and file creation.
                        LogDeleteInProgress = true;
                        dataGridView4.Rows.RemoveAt(i);
                        LogDeleteInProgress = false;
                        // File.Delete does nothing when the file is already gone, so a log row
                        // without a file is still removed cleanly.
                        File.Delete(tempLogName);
                        dataSetLog.Clear();
                        // Removing a bound row deletes it from dataSet1, so this save rewrites
                        // SetupLogs.xml without it.
                        SaveLogsSetup();
                        RefreshLogList();
                    }
                }
                else
                {
                    MessageBox.Show("You must select log to be deleted.", "Log Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            catch (Exception e)
            { MessageBox.Show(e.Message, "Log Error", MessageBoxButtons.OK, MessageBoxIcon.Error); }
        }





        /// <summary>
        /// Follows the same steps as DeleteLog, for profiles. ProfileName is captured before
        /// RemoveAt, ProfileDeleteInProgress is set around the removal, and then the profile file
        /// is deleted, dataSetProfile cleared and SetupProfiles.xml rewritten.
        /// </summary>
        private void DeleteProfile()
        {
            try
            {



                if (dataGridView6.SelectedRows.Count > 0 &&
                    dataGridView6.SelectedRows[0].Index != dataGridView6.Rows.Count - 1)
                {
                    if (MessageBox.Show("Profile " + ProfileName + " will be deleted." +
                        "Do you want to proceed?", "Profile Delete", MessageBoxButtons.OKCancel,
                        MessageBoxIcon.Question) == DialogResult.OK)
                    {

                        string tempProfileName = ProfileName;
                        int i = dataGridView6.SelectedRows[0].Index;
                        ProfileDeleteInProgress = true;
                        dataGridView6.Rows.RemoveAt(i);
                        ProfileDeleteInProgress = false;
                        File.Delete(tempProfileName);
                        dataSetProfile.Clear();
                        SaveProfilesSetup();
                        RefreshProfileList();
                    }
                }
                else
                {
                    MessageBox.Show("You must select profile to be deleted.", "Profile Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            catch (Exception e)
            { MessageBox.Show(e.Message, "Profile Error", MessageBoxButtons.OK, MessageBoxIcon.Error); }
        }


        private void saveSetupToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SaveLogsSetup();
        }

        /// <summary>
        /// Runs as a setup row loses focus. A row with both cells empty is disposed. A row with
        /// only one cell filled is refused with Cancel set, which keeps the user on that row. A
        /// complete row gets its folder created and, if missing, an empty log file.
        /// </summary>
        private void dataGridView4_RowValidating(object sender, DataGridViewCellCancelEventArgs e)
        {
            if (LogDeleteInProgress)
            {
                e.Cancel = true;
                return;
            }
            
        string tempName = "";
        // Bound cells with no data hold DBNull, whose ToString gives "", so such cells count as
        // empty in the checks below.
        if (dataGridView4.RowCount > 0)
        {
            try
            {
                if (dataGridView4.CurrentRow.Cells[0].Value.ToString() == "" &&
                     dataGridView4.CurrentRow.Cells[1].Value.ToString() == "")
                {
                    dataGridView4.CurrentRow.Dispose();

                }
                
                else
                {
                    if (dataGridView4.CurrentRow.Cells[0].Value.ToString() == "")
                    {
                        MessageBox.Show("Log Name cannot be empty", "Log Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        e.Cancel = true;
                        return;
                    }
                    else if (dataGridView4.CurrentRow.Cells[1].Value.ToString() == "")
                    {
                        MessageBox.Show("Log File name Cannot be empty", "Log Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        e.Cancel = true; return;

                    }
                    else
                    {
                        // The Path cell is treated as a folder and created when missing, so the
                        // log file below can be written at once.
                        if (!Directory.Exists(dataGridView4.CurrentRow.Cells[1].Value.ToString()))
                        {
                            Directory.CreateDirectory(dataGridView4.CurrentRow.Cells[1].Value.ToString());
                        }

                        // The log file is Path + Name + ".xml", with a backslash added only when
                        // Path lacks one. Path "D:\Logs" and Name "Daily" give
                        // "D:\Logs\Daily.xml", and so does Path "D:\Logs\".
                        // dataGridView4_SelectionChanged and btnLogEntry_Click build the name by
                        // the same rule and must stay in step with it.
                        tempName = dataGridView4.CurrentRow.Cells[1].Value.ToString();
                        if (tempName.EndsWith(@"\"))
                        {
                            tempName = dataGridView4.CurrentRow.Cells[1].Value.ToString() +
                                dataGridView4.CurrentRow.Cells[0].Value.ToString() + ".xml";
                        }

                        else
                        {
                            tempName = dataGridView4.CurrentRow.Cells[1].Value.ToString() + @"\" +
                            dataGridView4.CurrentRow.Cells[0].Value.ToString() + ".xml";
                        }

                        // An existing file is kept as it is. Only a new file gets the XML header
                        // and an empty Entries root, and only then is the setup saved.
                        if (!File.Exists(tempName))
                        {

                            StreamWriter s = new StreamWriter(tempName, false, System.Text.Encoding.Default);
                            s.WriteLine("<?xml version=\"1.0\" encoding=\"utf-8\" ?>");
                            s.WriteLine("<Entries>"); s.WriteLine("</Entries>");
                            s.Close(); s.Dispose();
                            SaveLogsSetup();
                        }

                    }
                }
            }
            catch (Exception e1)
            { MessageBox.Show(e1.Message, "Log Row Validation Error", MessageBoxButtons.OK, MessageBoxIcon.Error); 
                    // Any failure, such as a folder that can't be created, keeps the user on the
                    // row.
                    e.Cancel = true; 
            }
        }
        }

        /// <summary>
        /// Rebuilds LogName from the current row by the same Path + Name + ".xml" rule as
        /// dataGridView4_RowValidating. This happens before the existence check, so LogName follows
        /// the selection even when no file is there.
        /// </summary>
        private void dataGridView4_SelectionChanged(object sender, EventArgs e)
        {
            // Exceptions are swallowed, for example when there is no current row or the file isn't
            // valid XML, and dataGridView5 then keeps what it showed.
            try
            {
                if (dataGridView4.CurrentRow.Cells[1].Value.ToString().EndsWith(@"\"))
                {
                    LogName = dataGridView4.CurrentRow.Cells[1].Value.ToString() +
                            dataGridView4.CurrentRow.Cells[0].Value.ToString() + ".xml";
                }
                else
                {
                    LogName = dataGridView4.CurrentRow.Cells[1].Value.ToString() + @"\" +
                    dataGridView4.CurrentRow.Cells[0].Value.ToString() + ".xml";
                }

                if (File.Exists(LogName))
                {
                    // Clearing before ReadXml keeps the entries of the log selected before from
                    // mixing with this one.
                    dataSetLog.Clear();
                    dataSetLog.ReadXml(LogName);
                    dataGridView5.DataSource = dataSetLog;
                    dataGridView5.DataMember = "Entry";
                    dataGridView5.Refresh();
                }

            }
            catch (Exception)
            {
            }

        }

        private void button1_Click_1(object sender, EventArgs e)
        {
            this.Close();
            this.Dispose();
        }

        /// <summary>
        /// Adds a manual entry to the log chosen in comboBoxLogs. It resolves that log's file,
        /// splits txtFileName into folder and name, and fills LogActiveForm from the current
        /// options and grids. After the dialog it rereads the log, appends the entry and writes the
        /// file back.
        /// </summary>
        private void btnLogEntry_Click(object sender, EventArgs e)
        {
            try
            {
                if (comboBoxLogs.Text.Trim() == "" || comboBoxLogs.Items.Count == 0)
                {
                    MessageBox.Show("Log is not selected." +
                             "File logging aborted.", "Log Entry Error", MessageBoxButtons.OK,
                             MessageBoxIcon.Error);
                    return;
                }

                // Looks up the chosen name in the setup rows and builds LogName from that row's
                // Path. The loop doesn't stop at a match, so with duplicate names the last
                // matching row wins, and with no match LogName keeps its previous value.
                DataTableReader dr = dataSet1.Tables[0].CreateDataReader();

                while (dr.Read())
                {
                    if (dr.GetValue(0).ToString() == comboBoxLogs.Text)
                    {
                        if (dr.GetValue(1).ToString().EndsWith(@"\"))
                        {
                            LogName = dr.GetValue(1).ToString() + dr.GetValue(0).ToString() + ".xml";
                        }
                        else
                        {
                            LogName = dr.GetValue(1).ToString() + @"\" + dr.GetValue(0).ToString() + ".xml";
                        }

                        // A setup row whose file is gone ends the entry here, before any dialog is
                        // shown.
                        if (!File.Exists(LogName))
                        {
                            MessageBox.Show("Log " + LogName + " not found." +
                            "File logging aborted.", "Log Entry Error", MessageBoxButtons.OK,
                            MessageBoxIcon.Error);
                            return;
                        }

                    }
                }

                // These hold the values written into the new row when the log already has its
                // Entry table.
                string fType = "";
                string del = "";
                string fPath = "";
                string fName = "";

               

                // The file name is split at the last backslash or slash. If there is none, it is
                // split at a drive colon, so "C:a.txt" gives path "C:" and name "a.txt".
                int index = txtFileName.Text.LastIndexOfAny(new char[] { '\\', '/' });

                if (index == -1)
                {
                    index = txtFileName.Text.LastIndexOf(":");
                }

                // A name with no separator, or one ending in a separator such as "C:\data\", is
                // refused. "C:\data\in.txt" splits at index 7 into "C:\data\" and "in.txt".
                if (index == -1 || (index == txtFileName.Text.Length - 1))
                {
                    MessageBox.Show("Invalid file name. File logging aborted.",
                         "Log Entry Error", MessageBoxButtons.OK,
                          MessageBoxIcon.Error);
                    return;
                }

                fPath = txtFileName.Text.Substring(0, index + 1);
                fName = txtFileName.Text.Substring(index + 1);
                LogActiveForm.txtFileName.Text = txtFileName.Text.Substring(index + 1);
                LogActiveForm.txtFilePath.Text = txtFileName.Text.Substring(0, index + 1);

                // In LogActiveForm.cbType, fixed is item 0 and delimited is item 1. TAB, comma,
                // semicolon and pipe map to cbDelimiter items 0 to 3, and a custom delimiter is
                // typed in as text.
                if (rbFixed.Checked)
                {
                    fType = "FIXED"; LogActiveForm.cbType.SelectedIndex = 0;
                    LogActiveForm.cbDelimiter.Text = "";
                }
                else
                {
                    fType = "DELIMITED"; LogActiveForm.cbType.SelectedIndex = 1;
                    // These checks are separate ifs rather than else-ifs, so when more than one is
                    // true the last one sets del.
                    if (rbTAB.Checked)
                    {
                        del = "TAB";
                        LogActiveForm.cbDelimiter.SelectedIndex = 0;
                    }
                    if (rbComma.Checked)
                    {
                        del = ","; LogActiveForm.cbDelimiter.SelectedIndex = 1;
                    }
                    if (rbSemicolumn.Checked)
                    {
                        del = ";"; LogActiveForm.cbDelimiter.SelectedIndex = 2;
                    }
                    if (rbPipe.Checked)
                    {
                        del = "|"; LogActiveForm.cbDelimiter.SelectedIndex = 3;
                    }
                    if (rbOther.Checked)
                    {
                        del = txtDelimiter.Text;
                        LogActiveForm.cbDelimiter.Text = txtDelimiter.Text;
                    }
                }

                LogActiveForm.txtComments.Text = "Manual Entry";
                LogActiveForm.txtDate.Text = DateTime.Now.ToShortDateString();
                LogActiveForm.txtTime.Text = DateTime.Now.ToShortTimeString();
                LogActiveForm.txtNoLines.Text = txtNoLines.Text;
                // File size and line length are read from column 1 of dataGridView3 row 0 and
                // dataGridView1 row 1. If those rows don't exist yet, the indexer throws and the
                // entry ends in the error box.
                LogActiveForm.txtFileSize.Text = dataGridView3.Rows[0].Cells[1].Value.ToString();
                LogActiveForm.txtLineLength.Text = dataGridView1.Rows[1].Cells[1].Value.ToString();
                // ShowDialog blocks until LogActiveForm closes, and its CancelEntry then decides
                // whether the entry is dropped.
                LogActiveForm.ShowDialog();
                if (LogActiveForm.CancelEntry) return;

                // The log is reread from disk so that the entry is added to the file's current
                // contents, not to what dataSetLog held before.
                dataSetLog.Clear();
                dataSetLog.ReadXml(LogName);
                // The designer gives dataSetLog its Entry table, so an empty <Entries/> log is read into
                // it too; only without a table is it defined by hand, with these ten columns in this
                // order.
                if (dataSetLog.Tables.Count == 0)
                {
                    System.Data.DataTable table = new DataTable("Entry");
                    table.Columns.Add("Date", typeof(string));
                    table.Columns.Add("Time", typeof(string));
                    table.Columns.Add("FileName", typeof(string));
                    table.Columns.Add("FilePath", typeof(string));
                    table.Columns.Add("FileSize", typeof(string));
                    table.Columns.Add("FileType", typeof(string));
                    table.Columns.Add("Delimiter", typeof(string));
                    table.Columns.Add("NoLines", typeof(string));
                    table.Columns.Add("LineLength", typeof(string));
                    table.Columns.Add("Comment", typeof(string));
                    dataSetLog.Tables.Add(table);
                    // In this branch the row comes from LogActiveForm.EntryString. The string is
                    // read as XML into the hand-made table with its schema ignored, then the log
                    // is written back.
                    string sEntry = LogActiveForm.EntryString;
                    System.IO.StringReader reader = new System.IO.StringReader(sEntry);
                    dataSetLog.ReadXml(reader, XmlReadMode.IgnoreSchema);
                    dataSetLog.WriteXml(LogName);

                }
                else
                {
                    // This branch builds the row from this form's own values (fType, del, fName,
                    // fPath and the two grids), by position 0 to 9 in the Date to Comment order
                    // above. A log whose Entry columns are in another order would get these values
                    // in the wrong fields.
                    dt = dataSetLog.Tables[0].NewRow();
                    dt[0] = DateTime.Now.ToShortDateString();
                    dt[1] = DateTime.Now.ToShortTimeString();
                    dt[2] = fName;
                    dt[3] = fPath;
                    dt[4] = dataGridView3.Rows[0].Cells[1].Value.ToString();
                    dt[5] = fType;
                    dt[6] = del;
                    dt[7] = txtNoLines.Text;
                    dt[8] = dataGridView1.Rows[1].Cells[1].Value.ToString();
                    dt[9] = "Manual Log Entry";
                    dataSetLog.Tables[0].Rows.Add(dt);
                    dataSetLog.WriteXml(LogName);
                }
            }
            catch (Exception e1)
            { MessageBox.Show(e1.Message, "Log Entry Error", MessageBoxButtons.OK, MessageBoxIcon.Error); }
        }

        /// <summary>
        /// Removing the selected row from dataGridView5 drops it from dataSetLog's Entry table, and
        /// the log is then written to LogName. Any exception is swallowed without a message.
        /// </summary>
        private void deleteEntryToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                if (dataGridView5.SelectedRows.Count > 0 &&
                    dataGridView5.SelectedRows[0].Index != dataGridView5.Rows.Count - 1)
                {
                    dataGridView5.Rows.RemoveAt(dataGridView5.SelectedRows[0].Index);
                    SaveLogsEntries();
                }
                else
                {
                    MessageBox.Show("You must select log entry to be deleted.", "Log Delete Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            catch
            { }
        }

        private void saveEntriesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SaveLogsEntries();
        }


        /// <summary>
        /// Shows dataGridView7 in place of txtFileLines and dataGridView5 and enables only the
        /// profile menu. It copies dataGridView4's styles to both profile grids, then reloads the
        /// profile setup.
        /// </summary>
        private void tbProfile_Enter(object sender, EventArgs e)
        {

            toolStripButtonExport.Enabled = false;
            toolStripButtonSizeCheck.Enabled = false;
            profileToolStripMenuItem.Enabled = true;
            menuItem2.Enabled = false;
            menuItem3.Enabled = false;
            menuItem6.Enabled = false;
            txtFileLines.Visible = false;
            dataGridView5.Visible = false;
            dataGridView7.Visible = true;


            dataGridView6.RowHeadersBorderStyle = dataGridView4.RowHeadersBorderStyle;
            dataGridView6.ColumnHeadersBorderStyle = dataGridView4.ColumnHeadersBorderStyle;
            dataGridView6.RowHeadersDefaultCellStyle = dataGridView4.RowHeadersDefaultCellStyle;
            dataGridView6.ColumnHeadersDefaultCellStyle = dataGridView4.ColumnHeadersDefaultCellStyle;
            dataGridView6.DefaultCellStyle = dataGridView4.DefaultCellStyle;

            dataGridView7.RowHeadersBorderStyle = dataGridView4.RowHeadersBorderStyle;
            dataGridView7.ColumnHeadersBorderStyle = dataGridView4.ColumnHeadersBorderStyle;
            dataGridView7.RowHeadersDefaultCellStyle = dataGridView4.RowHeadersDefaultCellStyle;
            dataGridView7.ColumnHeadersDefaultCellStyle = dataGridView4.ColumnHeadersDefaultCellStyle;
            dataGridView7.DefaultCellStyle = dataGridView4.DefaultCellStyle;
            RefreshProfilesSetup();

            if (dataGridView6.ColumnCount == 2 && dataGridView6.Width > 200)
            {
                dataGridView6.Columns[1].Width = dataGridView4.Width - 143;
            }


            // As on the log tab, the tenth column stretches only when all ten columns exist and
            // the grid is over 1000 pixels wide; an 1100-wide grid gives 157.
            if (dataGridView7.ColumnCount == 10 && dataGridView7.Width > 1000)
            {
                dataGridView7.Columns[9].Width = dataGridView7.Width - 943;
            }
        }


        /// <summary>
        /// Follows RefreshLogsSetup for profiles. It clears dataSet2, reads SetupProfiles.xml,
        /// binds dataGridView6 to the Profile table and fills comboBoxProfiles from column 0, or
        /// builds an empty Name/Path table when none was read.
        /// </summary>
        private void RefreshProfilesSetup()
        {
            try
            {
                dataSet2.Clear();
                dataSet2.ReadXml(Application.UserAppDataPath + "\\SetupProfiles.xml");

                if (dataSet2.Tables.Count > 0)
                {
                    dataGridView6.DataSource = dataSet2;
                    dataGridView6.DataMember = "Profile";
                    DataTableReader dr = dataSet2.Tables[0].CreateDataReader();
                    comboBoxProfiles.Items.Clear();

                    while (dr.Read())
                    {
                        comboBoxProfiles.Items.Add(dr.GetValue(0).ToString());

                    }

                    if (comboBoxProfiles.Items.Count > 0)
                    {
                        comboBoxProfiles.SelectedIndex = 0;
                    }

                    // Uses the same 675-pixel rule as the log grid, so a Name column of 200 gives
                    // Path 475.
                    if ((675 - dataGridView6.Columns[0].Width) > 100)
                    {
                        dataGridView6.Columns[1].Width = 675 - dataGridView6.Columns[0].Width;
                    }

                    dataGridView6.Refresh();
                }
                else
                {
                    System.Data.DataTable tableSetup = new DataTable("Profile");
                    tableSetup.Columns.Add("Name");
                    tableSetup.Columns.Add("Path");
                    dataSet2.Tables.Add(tableSetup);

                    dataGridView6.DataSource = dataSet2;
                    dataGridView6.DataMember = "Profile";

                    if ((675 - dataGridView6.Columns[0].Width) > 100)
                    {
                        dataGridView6.Columns[1].Width = 675 - dataGridView6.Columns[0].Width;
                    }
                }

            }
            catch (Exception e)
            { MessageBox.Show(e.Message, "Profile Refresh Error", MessageBoxButtons.OK, MessageBoxIcon.Error); }
        }

        /// <summary>
        /// Writing dataSet2 saves every edit made in the bound dataGridView6, and the profile list
        /// is refreshed after that.
        /// </summary>
        private void SaveProfilesSetup()
        {
            try
            {
                dataSet2.WriteXml(Application.UserAppDataPath + "\\SetupProfiles.xml");
                RefreshProfileList();
            }
            catch (Exception e)
            { MessageBox.Show(e.Message, "Save Profile Setup Error", MessageBoxButtons.OK, MessageBoxIcon.Error); }
        }

        private void saveSetupToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            SaveProfilesSetup();
        }

        /// <summary>
        /// Follows the same steps as DeleteProfile, except that dataSetProfile isn't cleared and
        /// RefreshProfileList runs only through SaveProfilesSetup.
        /// </summary>
        private void deleteProfileToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                if (dataGridView6.SelectedRows.Count > 0 &&
                    dataGridView6.SelectedRows[0].Index != dataGridView6.Rows.Count - 1)
                {
                    if (MessageBox.Show("Profile " + ProfileName + " will be deleted. Do you want to proceed?", "Profile Delete", MessageBoxButtons.OKCancel,
                    MessageBoxIcon.Question) == DialogResult.OK)
                    {
                        // ProfileName is captured before RemoveAt, as in DeleteProfile: the
                        // selection moves when the row is removed.
                        string tempProfileName = ProfileName;
                        int i = dataGridView6.SelectedRows[0].Index;
                        ProfileDeleteInProgress = true;
                        dataGridView6.Rows.RemoveAt(i);
                        ProfileDeleteInProgress = false;
                        File.Delete(tempProfileName);
                        SaveProfilesSetup();
                    }
                }
                else
                {
                    MessageBox.Show("You must select profile to be deleted.", "Profile Delete Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            catch (Exception e1)
            { MessageBox.Show(e1.Message, "Profile Delete Error", MessageBoxButtons.OK, MessageBoxIcon.Error); }
        }
    }

    }
