/*
 * Event handlers for the main form's menus, toolbar buttons and grids, plus the profile search and
 * a quoted-field line splitter. Each row in the profile setup grid (dataGridView6) holds a profile
 * name in column 0 and a folder in column 1. Together they give an XML profile file, which is
 * created when missing and loaded into dataGridView7 through dataSetProfile. The resolved path is
 * kept in the shared ProfileName field, which the profile search and profile export read later.
 * The search loads that file's entries as FileProfile objects and compares them with the current
 * file's name, type, delimiter, line length and line count. It collects the matches in
 * dtProfileMatch and shows them in a ProfileMatchForm.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Threading;
using System.Xml;
using System.Drawing;
using NorreLix;
using System.Data;

namespace TextMaster
{
	public partial class Form1 : Form
	{
		/// <summary>
		/// Validates a profile setup row before focus leaves it, and returns at once while
		/// ProfileDeleteInProgress is true. Setting e.Cancel keeps the user on the row until it is
		/// fixed.
		/// </summary>
		private void dataGridView6_RowValidating(object sender, DataGridViewCellCancelEventArgs e)
		{
			if (ProfileDeleteInProgress == true)
			{
				return;
			}

			string path="";
			if (dataGridView6.RowCount > 0)
			{
				try
				{
					// A row with both cells empty is dropped without a message, and a row with
					// only one empty cell is refused. A null cell value throws on ToString and
					// ends in the catch below, which reports it and cancels.
					if (dataGridView6.CurrentRow.Cells[0].Value.ToString() == "" 
						&& dataGridView6.CurrentRow.Cells[1].Value.ToString() == "")
					{
						//discard empty 
						dataGridView6.CurrentRow.Dispose();
						return;
					} 
					if (dataGridView6.CurrentRow.Cells[0].Value.ToString() == "" )
					{
						MessageBox.Show("Profile Name cannot be empty", "Profile Error", 
							MessageBoxButtons.OK, MessageBoxIcon.Stop);
						e.Cancel = true; 
						return;						
					}
					if (dataGridView6.CurrentRow.Cells[1].Value.ToString() == "")
					{
						MessageBox.Show("Profile File name Cannot be empty","Profile Error",
							MessageBoxButtons.OK,MessageBoxIcon.Stop);
						e.Cancel = true; 
						return;
					}
					// Directory.CreateDirectory also builds any missing parent folders, so the
					// profile file can be written into a folder that did not exist yet.
					if (!Directory.Exists(dataGridView6.CurrentRow.Cells[1].Value.ToString()))
					{
						Directory.CreateDirectory(dataGridView6.CurrentRow.Cells[1].Value.ToString());
					}
					// Worked example: folder C:\Profiles with name Daily gives
					// C:\Profiles\Daily.xml, and so does folder C:\Profiles\. The same rule is
					// used in SelectionChanged and in the profile search, so all three reach the
					// same file.
					path = dataGridView6.CurrentRow.Cells[1].Value.ToString();
					if (path.EndsWith("\\"))
					{
						path = dataGridView6.CurrentRow.Cells[1].Value.ToString() + 
							dataGridView6.CurrentRow.Cells[0].Value.ToString() + ".xml";
					}
					else
					{
						path = dataGridView6.CurrentRow.Cells[1].Value.ToString() + "\\" + 
							dataGridView6.CurrentRow.Cells[0].Value.ToString() + ".xml";
					}
					// A new profile starts as an empty Entries root, so later ReadXml and
					// XmlDocument.Load calls find a document. An existing file is left untouched,
					// and the setup is saved only when a file is created here.
					if (! File.Exists(path))
					{
						StreamWriter sw = new StreamWriter(path,false,System.Text.Encoding.Default);
						sw.WriteLine("<?xml version=\"1.0\" encoding=\"utf-8\" ?>");
						sw.WriteLine("<Entries>");
						sw.WriteLine("</Entries>");
						sw.Close();
						sw.Dispose();
						SaveProfilesSetup();
					}
				}
				catch (Exception ex)
				{
					// Any failure above, such as a bad path or denied access, is shown and the row
					// edit is cancelled.
					MessageBox.Show(ex.Message,"Profile Error", 
						MessageBoxButtons.OK,MessageBoxIcon.Stop);
					e.Cancel = true; 
				}
			}
		}

		/// <summary>
		/// Recomputes ProfileName from the current row on every selection change, using the same
		/// folder-plus-name rule as row validation, and reloads dataGridView7. ProfileName is set
		/// even when the file does not exist, and then the grid keeps its old contents.
		/// </summary>
		private void dataGridView6_SelectionChanged(object sender, EventArgs e)
		{
			try
			{
				if (dataGridView6.CurrentRow.Cells[1].Value.ToString().EndsWith("\\"))
				{
					ProfileName = dataGridView6.CurrentRow.Cells[1].Value.ToString() + 
						dataGridView6.CurrentRow.Cells[0].Value.ToString() + ".xml";
				}
				else
				{
					ProfileName = dataGridView6.CurrentRow.Cells[1].Value.ToString() + "\\" + 
						dataGridView6.CurrentRow.Cells[0].Value.ToString() + ".xml";
				}
				if (File.Exists(ProfileName))
				{
					// Clearing first stops entries of the previously selected profile from mixing
					// with the new ones. The DataMember "Entry" binds the grid to the Entry
					// elements read from the file.
					this.dataSetProfile.Clear();
					this.dataSetProfile.ReadXml(ProfileName);
					this.dataGridView7.DataSource = this.dataSetProfile;
					this.dataGridView7.DataMember = "Entry";
					this.dataGridView7.Refresh();
				}
			}
			catch(Exception)
			{  }
		}

		private void menuItem2_Click_1(object sender, EventArgs e)
		{
			this.CheckFileThread();
		}

		private void menuItem3_Click_1(object sender, EventArgs e)
		{
			this.ExportFile();
		}

		private void menuExit_Click_1(object sender, EventArgs e)
		{
			// Disposing the main form closes it.
			this.Dispose();
		}

		private void menuItem7_Click_1(object sender, EventArgs e)
		{
			this.SaveLogsSetup();
		}

		private void menuItem8_Click_1(object sender, EventArgs e)
		{
			this.DeleteLog();
		}

		private void menuItem11_Click_1(object sender, EventArgs e)
		{
			About ab = new About();
			ab.Show();
		}

		private void menuItem12_Click_1(object sender, EventArgs e)
		{
			LicenseAgreement la = new LicenseAgreement();
			la.Show();
		}

		/// <summary>
		/// Opening the profile tab disables menuItem2 and menuItem3, enables the profile menus,
		/// shows dataGridView7 in place of the text and log grids, and refreshes the setup.
		/// </summary>
		private void tbProfile_Click(object sender, EventArgs e)
		{
            this.menuItem2.Enabled = false;
            this.menuItem3.Enabled = false;
			this.profileToolStripMenuItem.Enabled = true;
			this.menuItem6.Enabled = true;
			this.txtFileLines.Visible = false;
			this.dataGridView5.Visible = false;
			this.dataGridView7.Visible = true;
			this.RefreshProfilesSetup();
		}

		private void toolStripButtonAddToLog_Click(object sender, EventArgs e)
		{
			NewLogEntry();
		}

		/// <summary>
		/// The confirmation text depends on rbOverride. Only OK runs ExportFile, and Cancel leaves
		/// the output file alone.
		/// </summary>
		private void toolStripButtonExport_Click(object sender, EventArgs e)
		{
			string strMessage;
			DialogResult ret;
			if (rbOverride.Checked)
			{
				strMessage="Export will Overwrite Output File.  Do you want to continue?";
			}
			else
			{
				strMessage="Export will Appened Input File lines to Output File.  Do you want to continue?";
			}
			ret = MessageBox.Show(strMessage,"Export",
				MessageBoxButtons.OKCancel,MessageBoxIcon.Question) ;
			if (ret == DialogResult.OK)
			{
				ExportFile();
			}
		}

		private void toolStripButtonSizeCheck_Click(object sender, EventArgs e)
		{
			CheckFileThread();
		}

        /// <summary>
        /// Maps the combo box text to a priority for the calling thread. Unrecognised text falls
        /// back to Normal and writes "Normal" back, so the combo box shows the priority actually
        /// used.
        /// </summary>
        private void SetExecutionThreadPriority()
        {
            switch (comboBoxExecutionPriority.Text)
            {
                case "Highest":
                    Thread.CurrentThread.Priority = ThreadPriority.Highest;
                    break;
                case "Above Normal":
                    Thread.CurrentThread.Priority = ThreadPriority.AboveNormal;
                    break;
                case "Normal":
                    Thread.CurrentThread.Priority = ThreadPriority.Normal;
                    break;
                case "Below Normal":
                    Thread.CurrentThread.Priority = ThreadPriority.BelowNormal;
                    break;
                case "Lowest":
                    Thread.CurrentThread.Priority = ThreadPriority.Lowest;
                    break;
                default:
                    Thread.CurrentThread.Priority = ThreadPriority.Normal;
                    comboBoxExecutionPriority.Text = "Normal";
                    break;
            }
        }

        /// <summary>
        /// Same mapping and fallback as the overload above, but applied to the given thread instead
        /// of the current one.
        /// </summary>
        private void SetExecutionThreadPriority(Thread INThread)
        {
            switch (comboBoxExecutionPriority.Text)
            {
                case "Highest":
                    INThread.Priority = ThreadPriority.Highest;
                    break;
                case "Above Normal":
                    INThread.Priority = ThreadPriority.AboveNormal;
                    break;
                case "Normal":
                    INThread.Priority = ThreadPriority.Normal;
                    break;
                case "Below Normal":
                    INThread.Priority = ThreadPriority.BelowNormal;
                    break;
                case "Lowest":
                    INThread.Priority = ThreadPriority.Lowest;
                    break;
                default:
                    INThread.Priority = ThreadPriority.Normal;
                    comboBoxExecutionPriority.Text = "Normal";
                    break;
            }
        }

		/// <summary>
		/// Runs FileStats on the file named in txtFileName. A type of "FIX" selects fixed width,
		/// and anything else selects delimited and sets the delimiter controls.
		/// </summary>
		private void CheckFileType()
		{
			FileStats fs = new FileStats();
			fs.ProcessFile(txtFileName.Text);
			if (fs.FileType == "FIX")
			{
				rbFixed.Select(); 
				rbFixed.Checked = true; 
				return;
			}
			rbDelimited.Select(); 
			rbDelimited.Checked = true; 
			// Tab and comma have their own buttons. Semicolon and pipe are shown through rbOther
			// with the character placed in txtDelimiter. Any other detected delimiter leaves the
			// delimiter buttons as they were.
			switch (Convert.ToString(fs.Delimiter))
			{
                case "\t":
                    rbTAB.Checked = true; 
					return;
				case ",":
					rbComma.Checked = true; 
					return;
				case ";":
					rbOther.Checked = true; 
					txtDelimiter.Text = ";";
					return;
				case "|":
					rbOther.Checked = true; 
					txtDelimiter.Text = "|";
					return;
			}
		}

		private void toolStripButtonAddToProfile_Click(object sender, EventArgs e)
		{
			this.NewProfileEntry();
		}

		private void saveSetupToolStripMenuItem2_Click(object sender, EventArgs e)
		{
			this.SaveProfilesSetup();
		}

		private void deleteProfileToolStripMenuItem1_Click(object sender, EventArgs e)
		{
			this.DeleteProfile();
		}

		private void saveEntriesToolStripMenuItem1_Click(object sender, EventArgs e)
		{
			this.SaveProfilesEntries();
		}

		/// <summary>
		/// Deletes the selected profile entry and saves at once. The grid's last row is refused
		/// together with "nothing selected", and exceptions are ignored.
		/// </summary>
		private void deleteEntryToolStripMenuItem1_Click(object sender, EventArgs e)
		{
			try 
			{
				if (dataGridView7.SelectedRows.Count > 0 
					&& dataGridView7.SelectedRows[0].Index != dataGridView7.Rows.Count - 1 )
				{
					dataGridView7.Rows.RemoveAt(dataGridView7.SelectedRows[0].Index);
					this. SaveProfilesEntries();
				}
				else
				{
					MessageBox.Show("You must select profile entry to be deleted.","Profile Entry Error", 
						MessageBoxButtons.OK,MessageBoxIcon.Stop);
				}
			}
			catch {}
		}

		/// <summary>
		/// Finds the entries of one profile that fit the file named in txtFileName. It needs a file
		/// name and a fixed line length in dataGridView1 row 1, column 1, and a value starting with
		/// "Var" means variable length and aborts.
		/// </summary>
		private void toolStripButtonSearchProfile_Click(object sender, EventArgs e)
		{
			string strFileNameStart="";
            int i;
            string strFileType="";
            string strDelimiter="";
            string strFileExtension="";
            string strMatchedProfile="";
			// The array has 200 slots. A profile with more entries throws IndexOutOfRangeException
			// while loading, which the catch below reports.
			FileProfile [] proflist= new FileProfile[200];
			int prof=0;
			int profcount=0;
			string strProfileMatch="";
			bool matchfound=false;
			bool contains=false;
			int Length;

			if (txtFileName.Text == "" )
			{
				MessageBox.Show("Invalid file name. Profile search aborted.","Profile Search Error", 
					MessageBoxButtons.OK,MessageBoxIcon.Stop);
				return;
			}
			if (dataGridView1.Rows[1].Cells[1].Value.ToString() == "" )
			{
				MessageBox.Show("Invalid file size. Profile search aborted.","Profile Search Error", 
					MessageBoxButtons.OK,MessageBoxIcon.Stop);
				return;
			}
			if (dataGridView1.Rows[1].Cells[1].Value.ToString().StartsWith("Var") )
			{
				MessageBox.Show("File size is variable. Profile search aborted.","Profile Search Error", 
					MessageBoxButtons.OK,MessageBoxIcon.Stop);
				return;
			}
			// The combo box is used only when ProfileName is still empty. A path already set by
			// selecting a row in dataGridView6 wins even if the combo box names another profile.
			// The loop does not break, so the last matching setup row decides.
			if (ProfileName =="")
			{
				DataTableReader dtr = dataSet2.Tables[0].CreateDataReader();
				while (dtr.Read())
				{
					if (dtr.GetValue(0).ToString() == comboBoxProfiles.Text)
					{
						if(dtr.GetValue(1).ToString().EndsWith("\\"))
						{
							ProfileName = dtr.GetValue(1).ToString() + 
								dtr.GetValue(0).ToString() + ".xml";
						}
						else
						{
							ProfileName = dtr.GetValue(1).ToString() + "\\" + 
								dtr.GetValue(0).ToString() + ".xml";
						}
						if (!File.Exists(ProfileName))
						{
							MessageBox.Show("Profile " + ProfileName + " not found." + "Profile search aborted.","Profile Search Error", 
								MessageBoxButtons.OK,MessageBoxIcon.Stop);
							return;
						}
					}
				}
				if (ProfileName =="")
				{
					MessageBox.Show("Profile " + comboBoxProfiles.Text + " does not exist." + "Profile search aborted.","Profile Search Error", 
						MessageBoxButtons.OK,MessageBoxIcon.Stop);
					return;
				}
			}
			try 
			{
				// The length text may carry thousands separators of the current culture, so
				// "1,024" under en-US parses to 1024. Non-numeric text throws FormatException into
				// the catch.
				Length = int.Parse(dataGridView1.Rows[1].Cells[1].Value.ToString(), System.Globalization.NumberStyles.Integer | System.Globalization.NumberStyles.AllowThousands, System.Globalization.CultureInfo.CurrentCulture);
				if (Length <= 0)
				{
					MessageBox.Show("Invalid Line length. Profile cannot be determined.","Line Length Error", 
						MessageBoxButtons.OK,MessageBoxIcon.Stop);
					return;
				}

				//Open profile xml file and match based whether file name, feilds, field sizes,
				//and delimiter match
				XmlDocument doc = new XmlDocument();
				// Only the children of the top-level Entries element become FileProfile objects,
				// and the XML declaration and other top-level nodes are skipped.
				doc.Load(ProfileName);
				foreach(XmlNode d in doc)
				{
					if (d.Name=="Entries")
					{
						foreach (XmlNode f in d.ChildNodes)
						{
							proflist[profcount]= new FileProfile();
							proflist[profcount].LoadFileProfile(f);
							profcount++;
						}
					}
				}

				strFileType="";
				strDelimiter="";
				strFileNameStart="";
				strFileExtension="";

				// split file into directory and file name
				i = txtFileName.Text.LastIndexOfAny(new char[] { '\\', '/' }); 
				// With no slash or backslash, a drive colon is used instead, so "C:data.txt" gives
				// "data.txt". A name with no separator, or one ending in a separator, aborts.
				if (i == -1 )
				{
					i = txtFileName.Text.LastIndexOf(":"); 
				}
				if ( i == -1 || i == txtFileName.Text.Length-1)
				{
					MessageBox.Show("Invalid file name. Profile save aborted.","Profile Save Error", 
						MessageBoxButtons.OK,MessageBoxIcon.Stop);
					return;
				}
				strFileNameStart = txtFileName.Text.Substring(i+1);
				// The type and delimiter are rebuilt from the radio buttons so they can be
				// compared with the stored profile fields, and tab is stored as the word "TAB".
				if (rbFixed.Checked)
				{
					strFileType="FIXED";
				}
				else
				{
					strFileType="DELIMITED";
					if (rbTAB.Checked)
					{	
						strDelimiter="TAB";
					}
					if (rbComma.Checked)
					{	
						strDelimiter=",";
					}
					if (rbSemicolumn.Checked)
					{
						strDelimiter=";";
					}
					if (rbPipe.Checked)
					{
						strDelimiter="|";
					}
					if (rbOther.Checked)
					{
						strDelimiter=txtDelimiter.Text;
					}
				}
				// The extension is the text after the last dot, so "report.csv" gives "csv".
				// Requiring i > 0 means ".profile" and names without a dot give an empty
				// extension, which matches only entries with an empty extension.
				i = strFileNameStart.LastIndexOf("."); 
				if (i > 0 )
				{
					strFileExtension = strFileNameStart.Substring(i+1); 
				}

				// Walks only the first profcount slots, because the rest of the array is null.
				// matchfound is reset for each entry.
				prof=0;
				foreach(FileProfile A in proflist)
				{
					matchfound=true;
					if (strFileType == ""  || prof >= profcount)
					{
						break;
					}
					// The nested ifs act as one AND. The type check compares only the second
					// character: "FIXED" and "FIX" both give "I", and "DELIMITED" gives "E". Line
					// length, extension and delimiter must then match exactly.
					if (strFileType.Substring(1,1)== A.FileType.Substring(1,1))
					if (Length == A.LineLength)
					if (strFileExtension==A.FileExtension)
					if (strDelimiter==A.Delimiter)
					{
						// Optional filters, each ignored when blank or zero: the name must start
						// with FileNameStart and contain FileNameContains anywhere. The line count
						// in txtNoLines must lie within MinNoLines and MaxNoLines. Example: Min
						// 100, Max 0, 50 lines means rejected. Non-numeric txtNoLines throws into
						// the catch.
						if ((A.FileNameStart.Trim() !="") && (!strFileNameStart.StartsWith(A.FileNameStart.Trim()))  )
						{
							matchfound=false;
						}
						if ((A.FileNameContains.Trim() != "") && (strFileNameStart.LastIndexOf(A.FileNameContains.Trim()) == -1)) 
						{
							matchfound=false;
						}
						if ((A.MinNoLines > Convert.ToInt32(txtNoLines.Text)) && (A.MinNoLines > 0))
						{
							matchfound=false;
						}
						if ((A.MaxNoLines < Convert.ToInt32(txtNoLines.Text)) && (A.MaxNoLines > 0))
						{
							matchfound=false;
						}
						// The first match clears dtProfileMatch, so rows from an earlier search do
						// not remain, and each later match is appended. strProfileMatch grows as a
						// comma-separated list of the matched profile names.
						if (matchfound)
						{
							strMatchedProfile=A.ProfileName;
							if (!contains)
							{
								strProfileMatch=strMatchedProfile;
                                this.dtProfileMatch.Clear();
                                myRow = dtProfileMatch.NewRow();
                                myRow[0] = A.ProfileName;
                                myRow[1] = A.Template; //TemplatePath
                                myRow[2] = A.Execute;
                                dtProfileMatch.Rows.Add(myRow);
							}
							else
							{
								strProfileMatch += ",";
								strProfileMatch +=strMatchedProfile;
                                myRow = dtProfileMatch.NewRow();
                                myRow[0] = A.ProfileName;
                                myRow[1] = A.Template; //TemplatePath
                                myRow[2] = A.Execute;
                                dtProfileMatch.Rows.Add(myRow);
							}
							contains=true; 
						}
					}
					prof++;
				}
		
				// With no match only a notice is shown. Otherwise the match table, template path
				// and file name go to a modal ProfileMatchForm, which is disposed once it closes.
				if (!contains)
				{
					MessageBox.Show("No match found in profile " + ProfileName,"Profile Search", 
						MessageBoxButtons.OK,MessageBoxIcon.Information);
				}
				else
				{
					ProfileMatchForm PMFrm = new ProfileMatchForm();
					PMFrm.Text="Profile Match - " + ProfileName; 
					PMFrm.TemplatePath=TemplatePath; 
					PMFrm.FileName=txtFileName.Text; 
					PMFrm.ProfileMatch = this.dtProfileMatch; 
					PMFrm.ShowDialog();
					PMFrm.Dispose();
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message,"Profile Search Error", 
					MessageBoxButtons.OK,MessageBoxIcon.Stop);
			}
		}

		private void groupBox1_Enter(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Fills comboBoxProfiles from column 0 of the first setup table and selects the first
		/// item, so the search has a default profile. With no table the list is just emptied.
		/// </summary>
		private void RefreshProfileList()
		{
			if (dataSet2.Tables.Count > 0)
			{
				DataTableReader dtr = dataSet2.Tables[0].CreateDataReader();
				comboBoxProfiles.Items.Clear();
				while (dtr.Read())
				{
					comboBoxProfiles.Items.Add(dtr.GetValue(0).ToString());
				}
				if ( comboBoxProfiles.Items.Count > 0)
				{
					comboBoxProfiles.SelectedIndex=0;
				}
			}
			else
			{
				comboBoxProfiles.Items.Clear();
			}
		}

		/// <summary>
		/// Same as RefreshProfileList, but for the log setup in dataSet1 and comboBoxLogs.
		/// </summary>
		private void RefreshLogList()
		{
			if (dataSet1.Tables.Count > 0)
			{
				DataTableReader dtr = dataSet1.Tables[0].CreateDataReader();
				comboBoxLogs.Items.Clear();
				while (dtr.Read())
				{
					comboBoxLogs.Items.Add(dtr.GetValue(0).ToString());
				}
				if ( comboBoxLogs.Items.Count > 0)
				{
					comboBoxLogs.SelectedIndex=0;
				}
			}
			else
			{
				comboBoxLogs.Items.Clear();
			}
		}

		/// <summary>
		/// Shows or hides the tbExport page to follow the check state of the menu item.
		/// </summary>
		private void exportToolStripMenuItem_Click(object sender, EventArgs e)
		{
			if (this.exportToolStripMenuItem.Checked)
			{
                tbExport.Hide();
			}
			else
			{
                tbExport.Show();
			}
		}

		/// <summary>
		/// Keeps a single Help window: a new one is made only when none exists or the last one was
		/// closed, and otherwise the open one is brought forward. When more than 250 pixels lie
		/// beside tabControl1, the window is placed in that space.
		/// </summary>
		private void toolStripButton1_Click(object sender, EventArgs e)
		{
            if (hl == null || hl.IsDisposed)
            {
                hl = new Help();
                hl.Show();
                if ((this.Width - this.tabControl1.Width) > 250)
                {
                    hl.Height = this.Height-10;
                    hl.Width = this.Width-this.tabControl1.Width - 20;
                    hl.Location = new Point(this.tabControl1.Width + 20, 0);
                } 
            }
            else
            {
                hl.Activate();
            }
		}

		private void saveSetupToolStripMenuItem2_Click_1(object sender, EventArgs e)
		{
			this.SaveProfilesSetup();
		}

		private void deleteToolStripMenuItem_Click(object sender, EventArgs e)
		{
			this.DeleteProfile();
		}

		/// <summary>
		/// Export needs ProfileName, which is set by selecting a setup row or by a profile search,
		/// and opens a non-modal ExportLogProfile for that file.
		/// </summary>
		private void exportToolStripMenuItem1_Click(object sender, EventArgs e)
		{
			if (ProfileName=="")
			{
				MessageBox.Show("Profile not selected.Profile export aborted.","Profile Export Error", 
					MessageBoxButtons.OK,MessageBoxIcon.Stop);
				return;
			}
			ExportLogProfile exprt = new ExportLogProfile();
			exprt.Text = "Export Profile";
			exprt.LoadName(ProfileName);
			exprt.Show();
		}

		/// <summary>
		/// Same as the profile export, but for the log file path held in LogName.
		/// </summary>
		private void menuItem9_Click(object sender, EventArgs e)
		{
			if (LogName=="")
			{
				MessageBox.Show("Log not selected.Log export aborted.","Log Export Error", 
					MessageBoxButtons.OK,MessageBoxIcon.Stop);
				return;
			}
			ExportLogProfile exprt = new ExportLogProfile();
			exprt.Text = "Export Log";
			exprt.LoadName(LogName);
			exprt.Show();
		}

		private void toolStripMenuItem1_Click(object sender, EventArgs e)
		{
			this.SaveLogsEntries();
		}

		/// <summary>
		/// Deletes the selected log entry under the same rules as profile entries: the last row is
		/// refused, the change is saved at once and exceptions are ignored.
		/// </summary>
		private void toolStripMenuItem2_Click(object sender, EventArgs e)
		{
			try 
			{
				if (dataGridView5.SelectedRows.Count > 0 
					&& dataGridView5.SelectedRows[0].Index != dataGridView5.Rows.Count - 1 )
				{
					dataGridView5.Rows.RemoveAt(dataGridView5.SelectedRows[0].Index);
					this. SaveLogsEntries();
				}
				else
				{
					MessageBox.Show("You must select log entry to be deleted.","Log Entry Delete Error", 
						MessageBoxButtons.OK,MessageBoxIcon.Stop);
				}
			}
			catch {}
		}

		private void toolStripMenuItem3_Click(object sender, EventArgs e)
		{
			this.SaveProfilesEntries();
		}

		/// <summary>
		/// Same delete-and-save logic as deleteEntryToolStripMenuItem1_Click, with a different
		/// error caption.
		/// </summary>
		private void toolStripMenuItem4_Click(object sender, EventArgs e)
		{
			try 
			{
				if (dataGridView7.SelectedRows.Count > 0 
					&& dataGridView7.SelectedRows[0].Index != dataGridView7.Rows.Count - 1 )
				{
					dataGridView7.Rows.RemoveAt(dataGridView7.SelectedRows[0].Index);
					this.SaveProfilesEntries();
				}
				else
				{
					MessageBox.Show("You must select profile entry to be deleted.","Profile Entry Delete Error", 
						MessageBoxButtons.OK,MessageBoxIcon.Stop);
				}
			}
			catch {}
		}

		private void registrationToolStripMenuItem_Click(object sender, EventArgs e)
		{
			Registration reg = new Registration();
			reg.Show();
		}

		private void fAQToolStripMenuItem_Click(object sender, EventArgs e)
		{
			OnLineHelp ol = new OnLineHelp();
			ol.Show();	
		}

		private void howDoIToolStripMenuItem_Click(object sender, EventArgs e)
		{
			HowDoI hdi = new HowDoI();
			hdi.Show();	
		}

		/// <summary>
		/// Each Leave handler asks about saving only when its dataset reports changes, and
		/// answering No saves nothing.
		/// </summary>
		private void dataGridView4_Leave(object sender, EventArgs e)
		{
			if (dataSet1.HasChanges())
			{
				string message = "Do you want to save changes to Log setup?";
				string caption = "Logs Setup Change";
				MessageBoxButtons btns = MessageBoxButtons.YesNo;
				DialogResult result;
				result = MessageBox.Show(message, caption, btns,
					MessageBoxIcon.Question);
				if (result == DialogResult.Yes)
				{
					SaveLogsSetup();
				}
			}
		}

		private void dataGridView6_Leave(object sender, EventArgs e)
		{
			if (dataSet2.HasChanges())
			{
				string message = "Do you want to save changes to Profile setup?";
				string caption = "Profiles Setup Change";
				MessageBoxButtons btns = MessageBoxButtons.YesNo;
				DialogResult result;
				// Displays the MessageBox.
				result = MessageBox.Show(message, caption, btns,
					MessageBoxIcon.Question);
				if (result == DialogResult.Yes)
				{
					SaveProfilesSetup();
				}
			}
		}

		private void dataGridView5_Leave(object sender, EventArgs e)
		{
			if (dataSetLog.HasChanges())
			{
				string message = "Do you want to save changes to Log entries?";
				string caption = "Log Entry Change";
				MessageBoxButtons btns = MessageBoxButtons.YesNo;
				DialogResult result;
				// Displays the MessageBox.
				result = MessageBox.Show(message, caption, btns,
					MessageBoxIcon.Question);
				if (result == DialogResult.Yes)
				{
					SaveLogsEntries();
				}
			}
		}

		private void dataGridView7_Leave(object sender, EventArgs e)
		{
			if (dataSetProfile.HasChanges())
			{
				string message = "Do you want to save changes to Profile entries?";
				string caption = "Profile Entry Change";
				MessageBoxButtons btns = MessageBoxButtons.YesNo;
				DialogResult result;
				// Displays the MessageBox.
				result = MessageBox.Show(message, caption, btns,
					MessageBoxIcon.Question);
				if (result == DialogResult.Yes)
				{
					SaveProfilesEntries();
				}
			}
		}

		/// <summary>
		/// Splits one line into fields on Delimiter. Fields may be wrapped in double quotes, or in
		/// single quotes when INQuote is a single quote. Front is true while an unquoted field is
		/// read and false inside quotes. Example: a,"b,c",d gives a, b,c and d, because the comma
		/// inside the quotes is kept as text. Reading also stops at a newline character.
		/// </summary>
		private List<string> TMSplitLine(string Line,char Delimiter,char INQuote)
		{
			List<string> LineFields = new List<string>();
			if (Line.Length <= 0)
			{
				return LineFields;
			}
			char Quote=	Convert.ToChar("\"");
			if (INQuote == Convert.ToChar("'"))
			{
				Quote = Convert.ToChar("'");
			}
			bool Front = true;
			bool Last = false;
			bool DoLoop = false;
			int i=0;
			int j=0;
			System.Text.StringBuilder x = new System.Text.StringBuilder("",10000);
			// The empty-line return above keeps this index read in range.
			if (Line[i] == Quote)
			{
				Front= false;
				i++;
			}
			int Len = Line.Length-1;
			// The stop test at the bottom of the loop also holds before the first pass: a line of
			// just a quote, or an empty quoted field (""), has nothing left to read.
			DoLoop = (i+1 > Len) && (Front == false);
			while(DoLoop != true)
			{
				if (Front)
				{
					if (Line[i] != Delimiter)
					{
						// An unquoted field can still end on a quote directly before the
						// delimiter; the pair is skipped together and the next field is read as
						// quoted. A quote that ends the line is kept as text.
						if ((i+1 < Line.Length) && (Line[i] == Quote) && (Line[i+1] == Delimiter))
						{
							LineFields.Add(x.ToString());
							x.Length= 0;
							i+=2;
							j +=1;
							Front= false;
						}
						else
						{
							x.Append(Line[i]);
							i++;
						}
					}
					else
					{
						LineFields.Add(x.ToString());
						x.Length= 0;
						i++;
						j +=1;
						if (i < Line.Length)
						{
							if (Line[i] == Quote)
							{
								i++;
								Front= false;
							}
						}
					}
				}
				else
				{
					// Inside quotes, Line[i+1] stays in range because the stop test below ends the
					// loop whenever quoted reading has one character or fewer left. A quote not
					// followed by the delimiter or a newline is kept as text.
					if (((Line[i] == Quote) && (Line[i+1] == Delimiter)) ||
						((Line[i] == Quote) && (Line[i+1] == Convert.ToChar("\n"))))
					{
						LineFields.Add(x.ToString());
						// A closing quote before a newline sets Last, so the field just added is
						// not added again after the loop.
						if ((Line[i] == Quote) && (Line[i+1] == Convert.ToChar("\n")))
						{
							Last = true;
							DoLoop = true;
						}
						else
						{
							x.Length= 0;
							i+=2;
							j +=1;
							if (Line.Length < i)
							{
								Last = true;
							}
							else
							{
								// When the closing quote and delimiter reach the end, reading
								// returns to unquoted mode with x empty. So "a", gives a and then
								// an empty last field.
								if (Len <= i)
								{
									Front= true;
								}
								else
								{
									if (Line[i] == Quote)
									{
										i++;
										Front= false;
									}
									else
									{
										Front= true;
									}
								}
							}
						}
					}
					else
					{
						x.Append(Line[i]);
						i++;
					}
				}
				// The loop stops past the end, at a newline in unquoted text, or inside quotes
				// with one character left. That last case drops the closing quote, so "abc" yields
				// abc.
				if (i > Len)
				{
					DoLoop = true;
				}
				else if ((i+1 > Len) && (Front == false))
				{
					DoLoop = true;
				}
				else if (Line[i] == Convert.ToChar("\n"))
				{
					DoLoop = true;
				}
			}
			// Adds the field still being built unless it was already added at a quote-newline
			// close.
			if (Last != true)
			{
				LineFields.Add(x.ToString());
			}

			return LineFields;
		}


		/// <summary>
		/// The free-text delimiter box is enabled only while rbOther is checked. Each of these
		/// radio handlers reapplies that rule.
		/// </summary>
		private void rbPipe_CheckedChanged(object sender, EventArgs e)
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

		private void rbSemicolumn_CheckedChanged(object sender, EventArgs e)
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

		private void rbComma_CheckedChanged_1(object sender, EventArgs e)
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
        /// Keeps a single TMQL window, like the Help window. It hands over the
        /// comboBoxExecutionPriority control itself, not its text, on each open or activation.
        /// </summary>
        private void toolStripButton2_Click(object sender, EventArgs e)
        {
            if (TMQuery == null || TMQuery.IsDisposed)
            {
                TMQuery = new TMQL();
                TMQuery.ExecutionPriority = comboBoxExecutionPriority;
                TMQuery.Show();
            }
            else
            {
                TMQuery.ExecutionPriority = comboBoxExecutionPriority;
                TMQuery.Activate();
            }
        }

        /// <summary>
        /// Adds or removes the profile tab at index 3 to follow the check state of the menu item.
        /// </summary>
        private void profilesSetupToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (profilesSetupToolStripMenuItem.Checked) 
            {
                this.tabControl1.TabPages.Insert(3, this.tbProfile);
            }
            else
            {
                // Mono keeps a removed page's index selected, so another tab is chosen first.
                if (this.tabControl1.SelectedTab == this.tbProfile) this.tabControl1.SelectedIndex = 0;
                this.tabControl1.TabPages.Remove(this.tbProfile);
            }
        }
	}
}
