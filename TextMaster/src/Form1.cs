/*
 * Scans a fixed-width or delimited text file and exports a chosen set of its lines to another
 * file. On load, the form creates per-user setup files and folders, fills the summary tables with
 * blank rows, and runs a loop that checks a key file and the age of the startup folder. CheckFile
 * reads the input line by line. It builds a histogram of line lengths or field counts in a
 * Hashtable and fills the preview, the length summary, the file statistics and the count grid. It
 * also writes txtFromLine and txtNoSampleLines, which ExportFile later reads. ExportFile either
 * copies a block of consecutive lines, optionally filtered by length, or copies the lines whose
 * numbers RandomRows picked, testing each with IsInRandom.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.IO;
using System.Threading;
using System.Reflection;

namespace TextMaster
{
	/// <summary>
	/// Summary description for Form1.
	/// </summary>
	public partial class Form1 : System.Windows.Forms.Form
	{
		
		/// <summary>
		/// Windows Forms needs a single-threaded apartment on the UI thread, and the common file
		/// dialogs used below depend on it.
		/// </summary>
		[STAThread]
		static void Main() 
		{
			Application.Run(new Form1());
		}

		private void btnFileSelect_Click(object sender, System.EventArgs e)
		{
			// Only a confirmed choice replaces the path; cancelling keeps whatever path was
			// already typed.
			if (openFileDialog.ShowDialog() != DialogResult.Cancel) 
			{
				txtFileName.Text = openFileDialog.FileName;
			}
		}

		private void Form1_Load(object sender, System.EventArgs e)
		{
            try
            {
                // The empty XML skeleton with a Logs root is written only when the file is
                // missing, because opening the writer with append set to false would otherwise
                // erase existing entries.
                if (!(File.Exists(Application.UserAppDataPath + "\\SetupLogs.xml")))
                {
                    StreamWriter sw = new StreamWriter(Application.UserAppDataPath + "\\SetupLogs.xml", false, System.Text.Encoding.Default);
                    sw.WriteLine("<?xml version=\"1.0\" encoding=\"utf-8\" ?>");
                    sw.WriteLine("<Logs>");
                    sw.WriteLine("</Logs>");
                    sw.Close();
                    sw.Dispose();
                }

                // Same rule as above for the profiles file: an existing file is left untouched.
                if (!(File.Exists(Application.UserAppDataPath + "\\SetupProfiles.xml")))
                {
                    StreamWriter sw = new StreamWriter(Application.UserAppDataPath + "\\SetupProfiles.xml", false, System.Text.Encoding.Default);
                    sw.WriteLine("<?xml version=\"1.0\" encoding=\"utf-8\" ?>");
                    sw.WriteLine("<Profiles>");
                    sw.WriteLine("</Profiles>");
                    sw.Close();
                    sw.Dispose();
                }

                // Pressing Escape on the form raises button1's click, which is the handler that
                // asks for confirmation and then runs the export.
                this.CancelButton = button1;



                this.comboBoxExecutionPriority.SelectedText = "Normal";

                // The default sample size of 100 stays until a scan replaces it with the file's
                // full line count.
                this.txtNoSampleLines.Text = "100";
                this.lbSelection.Select();
                // SetSelected(0, true) needs lbSelection to hold at least one item; otherwise it
                // throws, and the catch at the end of this method reports it.
                this.lbSelection.SetSelected(0, true);


              
                // Placeholder blank rows let the grids show their columns before any file is
                // scanned. CheckFile and DisplayFileStats clear these rows later.
                DisplayFieldsLength("", "", "");
                dtFileCount.Clear();
                myRow = dtFileCount.NewRow();

                myRow["Number of Lines"] = "";
                myRow["Line Length"] = "";

                dtFileCount.Rows.Add(myRow);

                myRow = dtFileCount.NewRow();

                myRow["Number of Lines"] = "";
                myRow["Line Length"] = "";

                dtFileCount.Rows.Add(myRow);

                myRow = dtFileCount.NewRow();

                myRow["Number of Lines"] = "";
                myRow["Line Length"] = "";

                dtFileCount.Rows.Add(myRow);

                // Three blank statistics rows are added here; DisplayFileStats later clears them
                // and writes five real rows.
                dtFileStats.Clear();
                myRow = dtFileStats.NewRow();

                myRow["Attribute"] = "";
                myRow["Value"] = "";

                dtFileStats.Rows.Add(myRow);

                myRow = dtFileStats.NewRow();

                myRow["Attribute"] = "";
                myRow["Value"] = "";

                dtFileStats.Rows.Add(myRow);


                myRow = dtFileStats.NewRow();

                myRow["Attribute"] = "";
                myRow["Value"] = "";

                dtFileStats.Rows.Add(myRow);


                // menuItem3 stays disabled until tbExport_Click enables it and disables menuItem2.
                this.menuItem3.Enabled = false;

                // These two calls run after the XML files above have been created, so both files
                // are present when the calls start.
                RefreshLogsSetup();
                RefreshProfilesSetup();

     
                this.WindowState = FormWindowState.Maximized;

                // check evaluation license


                while (true)
                {
                    // ExitApp is set to true just before each break that follows a No answer. This
                    // check therefore acts only when the flag is already true at the top of a
                    // pass.
                    if (ExitApp) { Dispose(); }

                    // The loop only ends through a break. Each branch below either breaks or shows
                    // EvaluationVersion and goes round again, which re-reads the key file on the
                    // next pass.
                    if (File.Exists(Application.StartupPath + "\\LSCK0001.TML"))
                    {
                        // A fresh instance is created on each pass. ProvjeriKljuc is given the key
                        // file path, and the code below reads its outcome through UsingExpireDate,
                        // Expires, OK and Error.
                        Kljucevi = new ProvjeriKljuceve();
                        Kljucevi.ProvjeriKljuc(Application.StartupPath + "\\LSCK0001.TML");

                        // This branch runs only when the key uses an expiry date and that date has
                        // passed. A No answer ends the loop with ExitApp set. A Yes answer shows
                        // the dialog and repeats the loop without a break.
                        if ((Kljucevi.UsingExpireDate) && (DateTime.Now > Kljucevi.Expires))
                        {

                            if (System.Windows.Forms.MessageBox.Show("Evaluation period expired (" + Kljucevi.Expires.ToString() + "). Do you want to continue?", "Evaluation Period", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
                            {
                                ExitApp = true;
                                break;
                            }
                            else
                            {

                                EvaluationVersion vf = new EvaluationVersion();
                                vf.ShowDialog();
                                vf.Dispose();
                            }
                        }
                        else
                        {
                            // check to see if maybe the key is valid now
                            if (Kljucevi.OK)
                            {
                                break;
                            }
                            else
                            {
                                // When the key is not OK, the error text is shown along with the
                                // dialog. Execution then falls through to the folder-age check
                                // below rather than leaving the loop.
                                System.Windows.Forms.MessageBox.Show(Kljucevi.Error, "Invalid Registration Keys", MessageBoxButtons.OK, MessageBoxIcon.Error);

                                EvaluationVersion vf = new EvaluationVersion();
                                vf.ShowDialog();

                            }

                            // Age is measured from the creation time of the startup folder.
                            // TimeSpan.Days truncates, so an age of 30 days and 23 hours counts as
                            // 30 and still passes the check at 175.
                            DateTime Pocetak = Directory.GetCreationTime(Application.StartupPath);
                            DateTime Kraj = DateTime.Now;

                            TimeSpan RazlikaUDanima = Kraj - Pocetak;

                            if (RazlikaUDanima.Days <= 30)
                            {
                                break;
                            }
                            else
                            {
                                // check to see if maybe the key is valid now
                                Kljucevi = new ProvjeriKljuceve();
                                // Here the folder is older than 30 days, so the key file is read
                                // again with the same expiry and OK rules as the first check.
                                Kljucevi.ProvjeriKljuc(Application.StartupPath + "\\LSCK0001.TML");

                                if ((Kljucevi.UsingExpireDate) && (DateTime.Now > Kljucevi.Expires))
                                {

                                    if (System.Windows.Forms.MessageBox.Show("Evaluation period expired (" + Kljucevi.Expires.ToString() + "). Do you want to continue?", "Evaluation Period", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
                                    {
                                        ExitApp = true;
                                        break;
                                    }
                                    else
                                    {

                                        EvaluationVersion vf = new EvaluationVersion();
                                        vf.ShowDialog();
                                        vf.Dispose();
                                    }


                                }
                                else
                                {
                                    if (Kljucevi.OK)
                                    {
                                        break;
                                    }
                                    else
                                    {

                                        // Both conditions failed: the folder is over 30 days old
                                        // and the key is not OK. No exits the loop; Yes shows the
                                        // dialog and loops again.
                                        if (System.Windows.Forms.MessageBox.Show("Evaluation period of 30 days has expired and registration keys are not correct. Do you want to continue?", "Evaluation Period", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
                                        {
                                            ExitApp = true;
                                            break;
                                        }
                                        else
                                        {

                                            EvaluationVersion vf = new EvaluationVersion();
                                            vf.ShowDialog();
                                            vf.Dispose();
                                        }
 
                                    }
                                 }
                            }

                        }
                    }
                    else
                    {
                        // With no key file present, the dialog is shown first. The folder age then
                        // decides whether the loop ends.
                        EvaluationVersion sf = new EvaluationVersion();
                        sf.ShowDialog();

                        DateTime Pocetak = Directory.GetCreationTime(Application.StartupPath);
                        DateTime Kraj = DateTime.Now;

                        TimeSpan RazlikaUDanima = Kraj - Pocetak;

                        if (RazlikaUDanima.Days <= 30)
                        {
                            break;
                        }
                        else
                        {
                            // check to see if maybe the key is valid now

                            Kljucevi.ProvjeriKljuc(Application.StartupPath + "\\LSCK0001.TML");

                            // This branch reuses the existing Kljucevi instance instead of
                            // creating a new one, then applies the same expiry test as the
                            // branches above.
                            if ((Kljucevi.UsingExpireDate) && (DateTime.Now > Kljucevi.Expires))
                            {

                                if (System.Windows.Forms.MessageBox.Show("Evaluation period expired (" + Kljucevi.Expires.ToString() + "). Do you want to continue?", "Evaluation Period", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
                                {
                                    ExitApp = true;
                                    break;
                                }
                                else
                                {

                                    EvaluationVersion vf = new EvaluationVersion();
                                    vf.ShowDialog();
                                    vf.Dispose();
                                }
                            }
                            else
                            {
                                if (Kljucevi.OK)
                                {
                                    break;
                                }
                                else
                                {

                                    // A No answer here also sets ExitApp and breaks. A Yes answer
                                    // shows the dialog and restarts the loop.
                                    if (System.Windows.Forms.MessageBox.Show("Evaluation period expired. Do you want to continue?", "Evaluation Period", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
                                    {
                                        ExitApp = true;
                                        break;
                                    }
                                    else
                                    {

                                        EvaluationVersion vf = new EvaluationVersion();
                                        vf.ShowDialog();
                                        vf.Dispose();
                                    }
 
                                }
                            }

                        }

                    }
                }



                // This code runs after every break out of the loop, including a No answer. The
                // three per-user folders are therefore created whenever the loop ends.
                DirectoryInfo updatedir = new DirectoryInfo(Application.UserAppDataPath + "\\Connection\\");

                if (!(updatedir.Exists)) updatedir.Create();

                updatedir = new DirectoryInfo(Application.UserAppDataPath + "\\Template\\");

                if (!(updatedir.Exists)) updatedir.Create();

                updatedir = new DirectoryInfo(Application.UserAppDataPath + "\\Query\\");

                if (!(updatedir.Exists)) updatedir.Create();




            }
            catch (Exception ex2)
            {
                // Any failure during load, including one from the key checks, is reported here.
                // Application.Run then still shows the form.
                MessageBox.Show(ex2.Message, "Form Load Error", MessageBoxButtons.OK, MessageBoxIcon.Error);

            }

		}

		private void btnProcess_Click(object sender, System.EventArgs e)
		{
			CheckFile();
		}
		
		private void CheckFile()
		{
            // The line-count label and box are hidden at the start of each scan.
            lblLinesNo.Visible = false;
            txtNoLines.Visible = false;

			// Each scan starts by resetting the length summary to empty values and the count grid
			// to a single blank row.
			DisplayFieldsLength("", "", "");
			dtFileCount.Clear();
			myRow = dtFileCount.NewRow();

			myRow["Number of Lines"] = "";
			myRow["Line Length"] = "";

			dtFileCount.Rows.Add(myRow);


			string[] properties;

			// A one-element array is used so the same value can be passed directly to string.Split
			// for empty lines below.
			System.Char[] delimiter = new System.Char[1];

			// The en-us culture fixes the group separator used by the "###,###" formats below. For
			// example, 1234567 becomes 1,234,567.
			System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("en-us");
			SetExecutionThreadPriority();
			try
			{
				// The radio buttons are tested one after another. If none of them is checked, as
				// in fixed-width mode, delimiter[0] stays '\0'. Convert.ToChar throws a
				// FormatException for text that is not exactly one character, such as "||", and
				// the catch below reports it.
				if (rbOther.Checked == true)
				{
					if (txtDelimiter.Text == "")
					{
						MessageBox.Show("Delimiter must be specified.", "Delimiter Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
						txtDelimiter.Focus();
						return;
					}
					else
					{
						delimiter[0] = System.Convert.ToChar(txtDelimiter.Text);
					}
				}
				if (rbTAB.Checked == true)
				{
					// The string "\x09" is the tab character.
					delimiter[0] = System.Convert.ToChar("\x09");
				}
				if (rbComma.Checked == true)
				{
					delimiter[0] = System.Convert.ToChar(",");
				}
				if (rbPipe.Checked == true)
				{
					delimiter[0] = System.Convert.ToChar("|");
				}
				if (rbSemicolumn.Checked == true)
				{
					delimiter[0] = System.Convert.ToChar(";");
				}
			
				// The file name is checked after the delimiter, so a delimiter error is reported
				// before a missing-file error.
				if (txtFileName.Text.Trim() == "")
				{
					MessageBox.Show("Input Text File not specified", "File Check Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
					txtFileName.Focus();
					return;
				}
			}
			catch (Exception exx)
			{
				MessageBox.Show(exx.Message, "File Check Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				txtExportLineLength.Focus();
				return;
			}
			
			// In fixed mode the keys are line lengths stored as strings, such as "80". In
			// delimited mode they are field counts stored as boxed ints. Each value is the number
			// of lines with that key.
			Hashtable ht = new Hashtable();

			// st tracks progress. AddLine feeds it, and GranularNoLines compared with Granularity
			// decides when the status bar is refreshed below.
			Statistics st = new Statistics(100000,0,100,0);

			
		
			String LineRead="";

			txtFileLines.Text = "";
			txtNoLines.Text = "";
			txtFirstLineLength.Text = "";
			txtLastLineLength.Text="";
			txtLineLenght.Text="";

			this.sBar.Panels[0].Text = "";
			this.sBar.Panels[1].Text = "";
			this.sBar.Panels[2].Text = "";
			// Only the start time is shown now. Panels 0 and 2 are filled during and after the
			// read.
			this.sBar.Panels[1].Text = "Start " + DateTime.Now.ToShortTimeString();

			st.EstimatedComplition = DateTime.Now;

			this.Refresh();

			// counter counts every physical line, including empty ones, so after the loop it
			// equals the file's line count.
			Int64 counter = new Int64();
			int LineLength = 0;
			int CurrentLineLength = 0;
			
			// BeginFileLenght records whether a non-empty line has been seen yet. VariableLenght
			// becomes true once any later non-empty line differs from the first one.
			bool BeginFileLenght=false;
			bool VariableLenght=false;

			List<string> fields = new List<string>();
			this.Cursor = Cursors.WaitCursor;
			
			try
			{
				FileInfo fileinfo = new FileInfo(txtFileName.Text);

				st.FileSize = fileinfo.Length;

				StreamReader SR = new StreamReader(txtFileName.Text, System.Text.Encoding.Default);

				// ReadLine strips the line terminator, so Length excludes CR and LF. It returns
				// null at end of file, which ends the loop.
				LineRead = SR.ReadLine();

				while (LineRead != null)
				{
					if (rbFixed.Checked== true)
					{
						// Example in fixed mode: lines of length 80, 80 and 0 give the table
						// {"80": 2, "0": 1}.
						if (!ht.ContainsKey(LineRead.Length.ToString()))
						{
							ht.Add(LineRead.Length.ToString(), 1);
						}
						else
						{
							// The boxed count is unboxed with Convert.ToInt32, incremented, and
							// stored back under the same key.
							ht[LineRead.Length.ToString()] = System.Convert.ToInt32(ht[LineRead.Length.ToString()]) + 1;
						}
					}
					else
					{
						if (LineRead.Length > 0)
						{
							// TMSplitLine receives the delimiter and the double-quote character
							// (0x22) as its quote character.
							fields = TMSplitLine(LineRead, delimiter[0], System.Convert.ToChar("\x22"));

							if (!ht.ContainsKey(fields.Count))
							{
								ht.Add(fields.Count, 1);
							}
							else
							{
								ht[fields.Count] = System.Convert.ToInt32(ht[fields.Count]) + 1;

							}
						}
						else
						{
							// An empty line is split with string.Split, which returns a single
							// empty element. Empty lines are therefore counted under a field count
							// of 1.
							properties = LineRead.Split(delimiter);
							if (!ht.ContainsKey(properties.Length))
							{
								ht.Add(properties.Length, 1);
							}
							else
							{
								ht[properties.Length] = System.Convert.ToInt32(ht[properties.Length]) + 1;
							}
						}
					}

					if (LineRead.Length > 0)
					{
						// counter is 0 only on the first physical line. If the file starts with an
						// empty line, the first-line length box stays empty.
						if (counter == 0)
						{
							if (rbFixed.Checked == true)
							{
								txtFirstLineLength.Text = LineRead.Length.ToString();
								st.ExpectedLineLength = LineRead.Length;
							}
							else
							{
								fields = TMSplitLine(LineRead, delimiter[0], System.Convert.ToChar("\x22"));
								txtFirstLineLength.Text = fields.Count.ToString();
								st.ExpectedLineLength = fields.Count;
							}
						}

						// The preview adds non-empty lines among the first 100 physical lines, by
						// repeated string concatenation.
						if (counter < 100)
						{
							txtFileLines.Text = txtFileLines.Text  + LineRead + "\r\n";
						}
					
						// The first non-empty line sets the baseline length or field count that
						// every later non-empty line is compared with.
						if (BeginFileLenght == false)
						{
							BeginFileLenght = true;

							if (rbFixed.Checked == true)
							{
								LineLength = LineRead.Length;
							}
							else
							{
								fields = TMSplitLine(LineRead, delimiter[0], System.Convert.ToChar("\x22"));
								LineLength = fields.Count;
							}
						}
						else
						{
							if (rbFixed.Checked == true)
							{
								if (LineLength != LineRead.Length)
								{
									VariableLenght = true;
								}
							}
							else
							{
								fields = TMSplitLine(LineRead, delimiter[0], System.Convert.ToChar("\x22"));

								if (LineLength != fields.Count)
								{
									VariableLenght = true;
								}
						
							}
						}

					}
					
					counter = counter + 1;

                    st.AddLine(LineRead);

					// The status bar is redrawn only when Statistics reports that a full batch of
					// lines has been reached, not on every line.
					if (st.GranularNoLines  == st.Granularity)
					{
						// A "#" format prints nothing for zero, so a count of 0 shows as an empty
						// panel.
						this.sBar.Panels[0].Text = st.TotalNoLines.ToString("###,###,###,###,###");
						this.sBar.Panels[2].Text = "Est. End " + st.EstimatedComplition.ToShortTimeString();
						this.Refresh();
					}

					// The value is overwritten on every line, so after the loop it holds the last
					// line's value. A trailing empty line makes it 0.
					if (rbFixed.Checked == true)
					{
						CurrentLineLength = LineRead.Length;
					}
					else
					{
						if (LineRead.Length >0)
						{
							fields = TMSplitLine(LineRead, delimiter[0], System.Convert.ToChar("\x22"));
							CurrentLineLength = fields.Count;
						}
						else
						{
							CurrentLineLength= 0;
						}


					}
					LineRead = SR.ReadLine();
				}
				this.Cursor = Cursors.Default;

				// A last line of length 0 is displayed as an empty string because of the "#"
				// format.
				txtLastLineLength.Text=CurrentLineLength.ToString("###,###,###,###,###");
				SR.Close();
				SR.Dispose();

				this.sBar.Panels[0].Text = st.TotalNoLines.ToString("###,###,###,###,###");
				this.sBar.Panels[2].Text = "End " + DateTime.Now.ToShortTimeString();
				txtNoLines.Text = counter.ToString() ;
				// In random modes txtFromLine receives the total line count. ExportFile's random
				// modes read that value as the number of lines to pick from.
				txtFromLine.Text = rbSequential.Checked ? "1" : txtNoLines.Text;
				// After a scan, the export fields default to the whole file: start at line 1 (in
				// the random modes, pick from every line) and sample every line.
				txtNoSampleLines.Text = counter.ToString();


				// The box shows either the single shared length or field count, or "Variable" when
				// non-empty lines differed.
				if (VariableLenght == false)
				{
				    txtLineLenght.Text = LineLength.ToString("###,###,###,###,###");
				}
				else
				{
				    txtLineLenght.Text = "Variable";
				}
		
				DisplayFieldsLength(txtFirstLineLength.Text, txtLineLenght.Text, txtLastLineLength.Text);
				// DisplayFieldsCounts clears dtFileCount. This removes the blank row added at the
				// start before the histogram rows go in.
				DisplayFieldsCounts();
				DisplayFileStats(txtFileName.Text);

				Double dtemp;

				// A Hashtable has no defined order, so the count grid rows are not sorted by
				// length.
				foreach (DictionaryEntry de in ht)
				{
					myRow = dtFileCount.NewRow();

					// Keys may be strings (fixed mode) or ints (delimited mode). Convert.ToInt64
					// accepts both, and the result goes through a Double only for formatting.
					dtemp = System.Convert.ToInt64(de.Value);
					myRow["Number of Lines"] = dtemp.ToString("###,###,###,###,###");

					dtemp = System.Convert.ToInt64(de.Key);
					myRow["Line Length"] = dtemp.ToString("###,###,###,###,###");

					dtFileCount.Rows.Add(myRow);
				}

				// The log entry button is enabled only after a scan finishes without an exception.
				btnLogEntry.Enabled  = true;


			}
			catch (Exception ex)
			{
				// The wait cursor is restored here; otherwise it would remain after a failed scan.
				this.Cursor = Cursors.Default;

				MessageBox.Show(ex.Message, "File Check Error", MessageBoxButtons.OK, MessageBoxIcon.Error);

			}

		}
	
		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			// Disposing the form closes it. Because it is the main form passed to Application.Run,
			// the application ends.
			Dispose();
		}

		private void btnOutputFileSelect_Click(object sender, System.EventArgs e)
		{
			// The overwrite prompt is shown only when not appending, since in append mode choosing
			// an existing file is expected.
			if (rbAppend.Checked == false)
			{
				saveFileDialog.OverwritePrompt = true;

				saveFileDialog.ShowDialog();
			}
			else
			{

				saveFileDialog.OverwritePrompt = false;

				saveFileDialog.ShowDialog();
			}
		}

		/// <summary>
		/// FileOk fires only when the user confirms a name, so cancelling leaves txtOutputFile
		/// unchanged.
		/// </summary>
		private void saveFileDialog_FileOk(object sender, System.ComponentModel.CancelEventArgs e)
		{
			txtOutputFile.Text = saveFileDialog.FileName;
		}

		/// <summary>
		/// Any text that Convert.ToInt32 rejects, such as letters, an empty string or a value above
		/// int range, is cleared. A negative number like "-5" passes this check and is rejected
		/// later by ExportFile.
		/// </summary>
		private void txtNoSampleLines_TextChanged(object sender, System.EventArgs e)
		{
			try
			{
				System.Convert.ToInt32(txtNoSampleLines.Text);
			}
			catch (Exception )
			{
				txtNoSampleLines.Text = "";
			}

		}

		/// <summary>
		/// The preview box and both grids keep a 40-pixel margin from the form width and share one
		/// height taken from the preview box.
		/// </summary>
		private void Form1_Resize(object sender, System.EventArgs e)
		{
			if (this.Width - 40 > 0)
			{
				txtFileLines.Width = this.Width -40;
				dataGridView5.Width = this.Width -40;
				dataGridView7.Width = this.Width -40;
			}

			if (this.Height  > (txtFileLines.Location.Y +40))
			{
				txtFileLines.Height = this.Height - txtFileLines.Location.Y - 60;
				dataGridView5.Height = txtFileLines.Height;
				dataGridView7.Height = txtFileLines.Height;
			}

		    
			// The progress bar is placed relative to the form's bottom-right corner, so it moves
			// on every resize.
			progressBar1.Location = new System.Drawing.Point(this.Width-this.progressBar1.Width  - 24,this.Height -54);
		}

		private void txtExportLineLength_TextChanged(object sender, System.EventArgs e)
		{
			try
			{
				System.Convert.ToInt32(txtExportLineLength.Text);
			}
			catch (Exception )
			{
				txtExportLineLength.Text = "";
			}
		}

		private void button1_Click(object sender, System.EventArgs e)
		{
			string messagestring;

			// The message depends only on rbOverride; any other state is described as an append.
			if (rbOverride.Checked == true)
			{
				messagestring = "Export will Overwrite Output File.  Do you want to continue?";
			}
			else
			{
				messagestring = "Export will Appened Input File lines to Output File.  Do you want to continue?";
			}
			// Only Cancel stops the export; OK runs ExportFile.
			if (!(MessageBox.Show(messagestring, "Export File Question", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.Cancel))
			{
				ExportFile();
			}
		}

		/// <summary>
		/// Validates the input path, output path, sample size and delimiter first, then copies
		/// lines in one pass. Any validation failure returns before the output file is opened.
		/// </summary>
		private void ExportFile()
		{
			List<string> fields= new List<string>();

			System.Char[] delimiter = new System.Char[1];


			try
			{
				if (txtFileName.Text.Trim() == "")
				{
					MessageBox.Show("Input Text File not specified", "Input File Missing", MessageBoxButtons.OK, MessageBoxIcon.Error);
					txtFileName.Focus();
					return;
				}
				else
				{
					if (txtOutputFile.Text.Trim() == "")
					{
						MessageBox.Show("Output Text File name not specified", "Output File Missing", MessageBoxButtons.OK, MessageBoxIcon.Error);
						txtOutputFile.Focus();
						return;
					}
					else
					{
						// An empty or non-numeric sample size makes Convert.ToInt32 throw, and the
						// catch below reports it under the export error title.
						if (System.Convert.ToInt32(txtNoSampleLines.Text) < 1)
						{
							MessageBox.Show("Number of Sample Lines must be greater than zero", "Lines Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
							txtNoSampleLines.Focus();
							return;
						}
						else
						{
							// The delimiter is chosen exactly as in CheckFile and stays '\0' when
							// no delimiter radio button is checked.
							if (rbOther.Checked == true)
							{
								if (txtDelimiter.Text == "")
								{
									MessageBox.Show("Delimiter must be specified.", "Delimiter Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
									txtDelimiter.Focus();
									return;
								}
								else
								{
									delimiter[0] = System.Convert.ToChar(txtDelimiter.Text);
								}
							}
							if (rbTAB.Checked == true)
							{
								delimiter[0] = System.Convert.ToChar("\x09");
							}
							if (rbComma.Checked == true)
							{
								delimiter[0] = System.Convert.ToChar(",");
							}
							if (rbPipe.Checked == true)
							{
								delimiter[0] = System.Convert.ToChar("|");
							}
							if (rbSemicolumn.Checked == true)
							{
								delimiter[0] = System.Convert.ToChar(";");
							}
						}
					}
				}

			}
			catch (Exception exx)
			{
				MessageBox.Show(exx.Message, "Export File Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				txtExportLineLength.Focus();
				return;
			}


			this.sBar.Panels[0].Text = "";
			this.sBar.Panels[1].Text = "";
			this.sBar.Panels[2].Text = "";

                    


			Statistics st = new Statistics(100000, 0, 100, 0);

			String LineRead = "";

			txtFileLines.Text = "";
			txtNoLines.Text = "";
			txtFirstLineLength.Text = "";
			txtLastLineLength.Text = "";
			txtLineLenght.Text = "";

			this.sBar.Panels[1].Text = "Start " + DateTime.Now.ToShortTimeString();
		
			// An empty length filter is treated as 0, which turns the length filter off at the
			// test further down.
			if (txtExportLineLength.Text.Trim() == "")
			{
				txtExportLineLength.Text = "0";
			}

			
			st.EstimatedComplition = DateTime.Now;
			this.Refresh();

			Int64 counter = new Int64();
			Int64 myNoSampleLines = new Int64();

			int LineLength = 0;

			long FromLineNo = new long();
			int ExportLineLength =0;
			
			
			bool BeginFileLenght = false;
			bool VariableLenght = false;
			bool continueexport = true;

            int CurrentLineLen;
            int CurrentLineNo = 1;
            StreamWriter SW;

            // The default single entry 0 never matches, because line numbers start at 1. In
            // sequential mode IsInRandom is never consulted anyway.
            int[] myRandomRow = new int[1];
            myRandomRow[0] = 0;

			Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("en-us");
			SetExecutionThreadPriority();

            if (rbSequential.Checked == true)
            {
                myRandomRow = new int[1];
                myRandomRow[0] = 0;
            }
            else
            {
                if (rbRandomNo.Checked == true)
                {
                    // The fixed-count random mode picks txtNoSampleLines line numbers out of
                    // txtFromLine lines. After a random-mode scan, txtFromLine holds the file's
                    // line count.
                    myRandomRow = RandomRows(System.Convert.ToInt32(txtNoSampleLines.Text), System.Convert.ToInt32(txtFromLine.Text));
                }

                if (rbRandomPerc.Checked == true)
                {
                    // In percentage mode the count is a percentage of the total. For example, 10
                    // percent of 1000 lines gives 10 * 1000 / 100 = 100 picks, and RandomRows then
                    // spaces them 10 lines apart.
                    myRandomRow = RandomRows(System.Convert.ToInt32(txtNoSampleLines.Text) * System.Convert.ToInt32(txtFromLine.Text) / 100, System.Convert.ToInt32(txtFromLine.Text));
                }
            }


	
			this.Cursor = Cursors.WaitCursor;
			int counter2 = 0;
			
			CurrentLineNo = 1;
			try
			{
				
				// Values below 1 are raised to 1, so the window can never start before the first
				// line.
				FromLineNo = System.Convert.ToInt32(txtFromLine.Text);

				if (FromLineNo <= 0)
				{
					FromLineNo = 1;
				}

                // In random modes myNoSampleLines takes the line count, but it is used only by the
                // sequential branch.
                if (rbSequential.Checked == true)
                {
                    myNoSampleLines = System.Convert.ToInt32(txtNoSampleLines.Text);
				}
				else
				{
					myNoSampleLines = System.Convert.ToInt32(txtFromLine.Text);
				}


				string OutputFileName = txtOutputFile.Text;

				FileInfo fileinfo = new FileInfo(txtFileName.Text);

				st.FileSize = fileinfo.Length;

				// Override opens the output with append set to false, which truncates it.
				// Otherwise new lines are added to the end.
				if (rbOverride.Checked == true)
				{
					SW= new StreamWriter(txtOutputFile.Text, false, System.Text.Encoding.Default);
				}
				else
				{
					SW= new StreamWriter(txtOutputFile.Text, true, System.Text.Encoding.Default);
				}

				StreamReader SR = new StreamReader(txtFileName.Text, System.Text.Encoding.Default);


				CurrentLineLen = 0;
                LineRead = SR.ReadLine();


				// The loop ends either at end of file or once the sequential window has been
				// passed.
				while ((LineRead != null) & (continueexport != false) )
				{
                    if (rbSequential.Checked == true)
                    {
                        // Empty lines and lines before FromLineNo are not written, but they still
                        // advance both counter and CurrentLineNo.
                        if ((LineRead.Length > 0) && (CurrentLineNo >= FromLineNo))
                        {
                            // counter rises on every line read, so it is 0 here only when the
                            // first physical line is non-empty and FromLineNo is 1.
                            if (counter == 0)
                            {

                                txtFirstLineLength.Text = LineRead.Length.ToString("###,###,###,###");
                            }


                            st.ExpectedLineLength = LineRead.Length;

                            if (counter < (myNoSampleLines + FromLineNo - 1))
                            {
                                // The length filter applies only when the checkbox is ticked and
                                // the target length is above 0. Fixed mode measures characters;
                                // delimited mode measures the field count from TMSplitLine.
                                if (((System.Convert.ToInt32(txtExportLineLength.Text)) > 0) && (cbSpecificLine.Checked == true))
                                {
                                    if (rbDelimited.Checked == false)
                                    {
                                        CurrentLineLen = LineRead.Length;
                                    }
                                    else
                                    {
                                        fields = TMSplitLine(LineRead, delimiter[0], System.Convert.ToChar("\x22"));
                                        CurrentLineLen = fields.Count;
                                    }



                                    // Not-equal mode writes lines whose length differs from the
                                    // target. Equal mode, below, writes matching lines. If neither
                                    // button is checked, no line is written.
                                    if ((rbNotEqual.Checked == true) && (CurrentLineLen != System.Convert.ToInt32(txtExportLineLength.Text)))
                                    {
                                        SW.WriteLine(LineRead);
                                        // The preview is capped at 100 written lines by counter2,
                                        // independently of the file output.
                                        if (counter2 < 100)
                                        {
                                            txtFileLines.Text = txtFileLines.Text + LineRead + "\r\n";
                                            counter2 = counter2 + 1;
                                        }

                                    }
                                    if ((rbEqual.Checked == true) && (CurrentLineLen == System.Convert.ToInt32(txtExportLineLength.Text)))
                                    {
                                        SW.WriteLine(LineRead);
                                        if (counter2 < 100)
                                        {
                                            txtFileLines.Text = txtFileLines.Text + LineRead + "\r\n";
                                            counter2 = counter2 + 1;
                                        }
                                    }


                                }
                                else
                                {
                                    SW.WriteLine(LineRead);
                                    if (counter2 < 100)
                                    {
                                        txtFileLines.Text = txtFileLines.Text + LineRead + "\r\n";
                                        counter2 = counter2 + 1;
                                    }
                                }
                            }
                            else
                            {
                                // The first non-empty line past the window stops the loop, so the
                                // rest of the file is never read.
                                continueexport = false;
                            }

                            if (BeginFileLenght == false)
                            {
                                // if first not empty line

                                BeginFileLenght = true;
                                // The baseline uses character length even in delimited mode,
                                // unlike CheckFile, which compares field counts.
                                ExportLineLength = LineRead.Length;
                            }
                            else
                            {
                                if (ExportLineLength != LineRead.Length)
                                {
                                    VariableLenght = true;
                                }
                            }

                        }


                        if (continueexport == true)
                        {
                            counter = counter + 1;

                            st.AddLine(LineRead);

                            if (st.GranularNoLines == st.Granularity)
                            {
                                // The "N" format adds two decimals, so 200000 lines shows as
                                // 200,000.00.
                                this.sBar.Panels[0].Text = st.TotalNoLines.ToString("N");
                                this.sBar.Panels[2].Text = "Est. End " + st.EstimatedComplition.ToShortTimeString();
                                this.Refresh();
                            }

                            // After the loop this holds the length of the last line counted before
                            // the stop, and it is shown as the last line length.
                            LineLength = LineRead.Length;
                        }
                    }

                    // In random modes a line is written when its number is in the picked set. This does
                    // not depend on the length filter or on FromLineNo.
                    if ((rbSequential.Checked == false) && (IsInRandom(myRandomRow, CurrentLineNo)  ) )
                    {
                        // Write a copy to the ouput file
                        if ( cbIncludeLineNo .Checked == true)
                        {
                            LineRead = "("+System.Convert.ToString (CurrentLineNo)+")-"+LineRead;
                        }

                        // Unlike the sequential branch, the random-mode preview has no 100-line
                        // cap.
                        txtFileLines.Text = txtFileLines.Text + LineRead + "\r\n";
                        SW.WriteLine(LineRead);
                    }



                    // CurrentLineNo counts every physical line read, starting at 1, and is the
                    // number that IsInRandom tests.
                    CurrentLineNo = CurrentLineNo + 1;

	                LineRead = SR.ReadLine();
				}

				this.Cursor = Cursors.Default;
				// LineLength is only set in sequential mode; after a random export it still shows
				// 0.
				txtLastLineLength.Text = LineLength.ToString() ;
				SR.Close();
				SR.Dispose();
				SW.Close();
				SW.Dispose();
				this.sBar.Panels[0].Text = "";
				this.sBar.Panels[1].Text = "";
				this.sBar.Panels[2].Text = "";

				txtNoLines.Text = counter.ToString() ;

                if (VariableLenght == false)
                {
                    txtLineLenght.Text = ExportLineLength.ToString();
                }
                else
                {
                    txtLineLenght.Text = "Variable";
                }

			}
			catch (Exception ex)
			{
                // The wait cursor is restored here; otherwise it would remain after a failed
                // export.
                this.Cursor = Cursors.Default;
				MessageBox.Show(ex.Message, "Export File Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		
		}

		private void dataGridView1_CellContentClick(object sender, System.Windows.Forms.DataGridViewCellEventArgs e)
		{

		}

		/// <summary>
		/// Replaces the table with exactly three rows, for the first, middle and last line, using
		/// the given display strings as they are.
		/// </summary>
		private void DisplayFieldsLength( string First, string Mid, string Last)
		{
			try
			{
				dtFileLength.Clear();
				myRow = dtFileLength.NewRow();
				myRow["Position"] = "First Line";
				myRow["Length"] = First;

				dtFileLength.Rows.Add(myRow);

				myRow = dtFileLength.NewRow();
				myRow["Position"] = "Mid Lines";
				myRow["Length"] = Mid;

				dtFileLength.Rows.Add(myRow);

				myRow = dtFileLength.NewRow();
				myRow["Position"] = "Last Line";
				myRow["Length"] = Last;

				dtFileLength.Rows.Add(myRow);
			}
			catch (Exception exx)
			{
				MessageBox.Show(exx.Message, "Display Fields Length", MessageBoxButtons.OK, MessageBoxIcon.Error);


			}
		}

		/// <summary>
		/// Rebuilds the statistics table with five rows taken from FileInfo. The size uses a "#"
		/// format, so a zero-byte file shows an empty value. The dates and the read-only flag are
		/// stored unformatted.
		/// </summary>
		private void DisplayFileStats(String FileName)
		{
			try
			{
				dtFileStats.Clear();
				Double length=0;

				FileInfo fileinfo = new FileInfo(FileName);

				myRow = dtFileStats.NewRow();

				myRow["Attribute"] = "Size (bytes)";
				length = fileinfo.Length;
				myRow["Value"] = length.ToString("###,###,###,###,###");

				dtFileStats.Rows.Add(myRow);

				myRow = dtFileStats.NewRow();

				myRow["Attribute"] = "Created";
				myRow["Value"] = fileinfo.CreationTime;

				dtFileStats.Rows.Add(myRow);

				myRow = dtFileStats.NewRow();

				myRow["Attribute"] = "Modified";
				myRow["Value"] = fileinfo.LastWriteTime;

				dtFileStats.Rows.Add(myRow);

				myRow = dtFileStats.NewRow();

				myRow["Attribute"] = "Accessed";
				myRow["Value"] = fileinfo.LastAccessTime;

				dtFileStats.Rows.Add(myRow);

				myRow = dtFileStats.NewRow();

				myRow["Attribute"] = "Read Only";
				myRow["Value"] = fileinfo.IsReadOnly;

				dtFileStats.Rows.Add(myRow);

				// The widths are set after filling, and dataGridView3 needs at least two columns
				// or this throws.
				dataGridView3.Columns[0].Width= 65;
				dataGridView3.Columns[1].Width= 135;

			}
			catch (Exception exx)
			{
				MessageBox.Show(exx.Message, "Display Fields Statistics", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}

		}


		private void DisplayFieldsCounts()
		{
			// Clears the table so the caller can add the histogram rows without the blank
			// placeholder.
			dtFileCount.Clear();
		}

		private int[] RandomRows(int SampleSize, int TotalNo)
		{
			int StartingRow=1;

			int count=0;
			int count2=0;
			
			int Interval=1;
			// The guard avoids dividing by zero when SampleSize is 0. The array is then empty and
			// the loop does not run.
			if (SampleSize<=0)
			{
				Interval = 1;
			}
			else
			{
				// Integer division drops the remainder. For example, 105/10 gives 10, and the last
				// 5 lines can never be picked except through the clamp below.
				Interval = TotalNo/SampleSize;
			}
		
			int[] rows = new int[SampleSize];
			int RandomNumber = 0;

			double Curent = 0;

			// A new Random is created on each call, so separate exports pick different lines.
			System.Random ran = new System.Random();

			while (count<SampleSize) 
			{
				// NextDouble returns a value from 0 up to but not including 1. A 0 is replaced by
				// 1, so the offset Curent*Interval, rounded by Convert.ToInt32, ranges from 0 to
				// Interval.
				Curent=(ran.NextDouble());

				if (Curent==0) 
				{
					Curent=1;
				};

				RandomNumber = StartingRow + System.Convert.ToInt32(Curent*Interval);
	
				StartingRow+=Interval;
			
				count+=1;
											// need this so we don't go past total number lines

				if 	(RandomNumber > TotalNo) 
				{
					RandomNumber = TotalNo;
				}

				rows[count2] = RandomNumber;
				count2+=1;

			}
			return rows;
		}

		

		/// <summary>
		/// Scans RandomNumbers from the start and stops as soon as LineNo is found or a larger
		/// value appears. This early exit depends on the ascending order that RandomRows produces.
		/// Example: with [3, 12, 25] and LineNo 10, 3 does not match, 12 exceeds 10, and the result
		/// is false.
		/// </summary>
		private bool IsInRandom(int[] RandomNumbers, int LineNo)
		{
			int counter=0;
			bool found=false;
			bool exitn=false;

			// The non-short-circuit & is harmless here, because the condition only reads counter
			// and the two flags, never the array.
			while (counter < RandomNumbers.Length & ((found ==false)&(exitn==false))) 
			{
				if (RandomNumbers[counter]==LineNo)
				{
					found = true;
				}

				if (RandomNumbers[counter]>LineNo)
				{
					exitn = true;
				}

				counter+=1;

			}
			if (found == true)
			{
				return true;
			}
			else
			{
				return false;
			}

		}

		/// <summary>
		/// Switches the menu state: menuItem2 is disabled and menuItem3 enabled.
		/// </summary>
		private void tbExport_Click(object sender, System.EventArgs e)
		{
			this.menuItem2.Enabled = false;
			this.menuItem3.Enabled = true;
		}

		/// <summary>
		/// This runs when focus enters the group box, not when a radio button changes. In random
		/// modes it disables txtFromLine and sets txtNoLines to "1".
		/// </summary>
		private void groupBoxOrder_Enter(object sender, System.EventArgs e)
		{
			if (rbSequential.Checked == false)
			{
				txtFromLine.Enabled = false;
				txtNoLines.Text = "1";
			}
			else
			{
				txtFromLine.Enabled = true;
			}

		}

		/// <summary>
		/// Both branches reset the target length to "0", so ticking or unticking the box always
		/// starts from a disabled filter value.
		/// </summary>
		private void cbSpecificLine_CheckedChanged(object sender, System.EventArgs e)
		{
			if (cbSpecificLine.Checked == true)
			{
				groupBoxLength.Enabled = true;
				txtExportLineLength.Text = "0";
				txtExportLineLength.Enabled = true;
			}
			else
			{
				groupBoxLength.Enabled = false;
				txtExportLineLength.Text = "0";
				txtExportLineLength.Enabled = false;
			}
		}
	}
}
