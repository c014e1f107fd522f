/*
 * Manages connection template files and opens the query and help tool windows from the main form's
 * menus. Template delete, import and export first work out the template folder, from TemplatePath
 * or a default under the user's application data. They then copy or delete files through file
 * dialogs, asking before any overwrite and showing failures in message boxes. The sample data
 * command copies bundled files to a chosen folder and writes a .tmc profile next to each non-.tmc
 * file found there. The query and help windows are kept as single instances in TMQuery and hl.
 */
#region Using Directives
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using NorreLix;
#endregion




namespace TextMaster
{
    public partial class Form1 : Form
    {
        private void templateDeleteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            openTemplateDialog.Title = "Delete Text Master Connection Template";
            // The default folder is a Template subfolder of the per-user application data path. A
            // non-empty TemplatePath replaces it and gets a trailing backslash if it lacks one, so
            // "C:\Tpl" becomes "C:\Tpl\".
            string CurrentPath = System.Windows.Forms.Application.UserAppDataPath + @"\Template\";
            if (TemplatePath != "")
            {
                CurrentPath = TemplatePath;
                if (!TemplatePath.EndsWith(@"\"))
                {
                    CurrentPath += @"\";
                }

            }
            openTemplateDialog.InitialDirectory = CurrentPath;
            // Cancel ends the command with nothing changed; any other dialog result goes on to the
            // checks below.
            if (openTemplateDialog.ShowDialog() == DialogResult.Cancel)
            {
                return;
            }

            // A blank or whitespace-only file name skips deletion without any message.
            if (openTemplateDialog.FileName.Trim() != "")
            {
                // The file is removed only after an explicit Yes; answering No ends the command
                // silently.
                if (MessageBox.Show("Are you sure that you want to delete template " + openTemplateDialog.FileName, "Connection Template Delete", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    try
                    {
                        // Errors such as a locked file or missing permission are caught below and
                        // shown. The success message appears only after Delete returns.
                        System.IO.File.Delete(openTemplateDialog.FileName);
                        MessageBox.Show("Connection Template " + openTemplateDialog.FileName + " has been deleted.", "Connection Template Delete", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.Message, "Connection Delete Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    }
                }
            }
        }

        private void templateImportToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The same importexportTemplateDialog serves both import and export, so the title is
            // set on each use to tell the two apart.
            importexportTemplateDialog.Title = "Import Connection Template(s)";
            // Imported files land in this folder, which is resolved the same way as for deletion.
            string CurrentPath = System.Windows.Forms.Application.UserAppDataPath + @"\Template\";
            if (TemplatePath != "")
            {
                CurrentPath = TemplatePath;
                if (!TemplatePath.EndsWith(@"\"))
                {
                    CurrentPath += @"\";
                }

            }
            if (importexportTemplateDialog.ShowDialog() != DialogResult.Cancel)
            {
                try
                {
                    int nImportedCount = 0;
                    System.IO.FileInfo fi;
                    string szDestinationFile = "";
                    foreach (string szFile in importexportTemplateDialog.FileNames)
                    {
                        // Copy File
                        fi = new System.IO.FileInfo(szFile);
                        // The destination keeps the source file name, so "D:\x\a.tmc" is copied to
                        // CurrentPath + "a.tmc".
                        szDestinationFile = CurrentPath + fi.Name;
                        // Each clash is asked about separately; answering No skips that file and
                        // leaves it out of the count.
                        if (System.IO.File.Exists(szDestinationFile))
                        {
                            if (MessageBox.Show("File " + szDestinationFile + " already exists. Do you want to overwrite it?", "File Exists", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.Yes)
                            {
                                System.IO.File.Copy(szFile, szDestinationFile, true);
                                nImportedCount++;
                            }
                        }
                        else
                        {
                            // No overwrite flag is needed here, because the Exists check just
                            // above found no file at the destination.
                            System.IO.File.Copy(szFile, szDestinationFile);
                            nImportedCount++;
                        }
                    }

                    // The count picks singular or plural wording. When every overwrite was
                    // declined the count is zero and no message appears.
                    if (nImportedCount == 1)
                    {
                        MessageBox.Show("Connection template has been successfully imported.", "Template Import", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                    if (nImportedCount > 1)
                    {
                        MessageBox.Show("Connection templates have been successfully imported.", "Template Import", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }

                }
                catch (Exception ex)
                {
                    // An exception stops the loop partway through; files copied before it stay in
                    // place.
                    MessageBox.Show(ex.Message, "Import Connection Template Failed", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
            }
        }

        private void templateExportToolStripMenuItem_Click(object sender, EventArgs e)
        {
            importexportTemplateDialog.Title = "Export Connection Template(s)";
            string CurrentPath = System.Windows.Forms.Application.UserAppDataPath + @"\Template\";
            if (TemplatePath != "")
            {
                CurrentPath = TemplatePath;
                if (!TemplatePath.EndsWith(@"\"))
                {
                    CurrentPath += @"\";
                }

            }
            // The source dialog opens in the template folder so that templates to export are
            // picked from there.
            importexportTemplateDialog.InitialDirectory = CurrentPath;
            if (importexportTemplateDialog.ShowDialog() != DialogResult.Cancel)
            {
                try
                {
                    // The target folder is asked for only after templates are chosen; cancelling
                    // here returns with nothing copied.
                    folderBrowserDialog.Description = "Select path to the folder you want template(s) to export to. If folder does not exist you can create it.";
                    if (folderBrowserDialog.ShowDialog() == DialogResult.Cancel)
                    {
                        return;
                    }

                    int nExportedCount = 0;
                    System.IO.FileInfo fi;
                    string szDestinationFile = "";
                    foreach (string szFile in importexportTemplateDialog.FileNames)
                    {
                        // Copy File
                        fi = new System.IO.FileInfo(szFile);
                        // The chosen folder, a backslash and the source file name together form
                        // the target path.
                        szDestinationFile = folderBrowserDialog.SelectedPath + @"\" + fi.Name;
                        if (System.IO.File.Exists(szDestinationFile))
                        {
                            if (MessageBox.Show("File " + szDestinationFile + " already exists. Do you want to overwrite it?", "File Exists", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.Yes)
                            {
                                System.IO.File.Copy(szFile, szDestinationFile, true);
                                nExportedCount++;
                            }
                        }
                        else
                        {
                            System.IO.File.Copy(szFile, szDestinationFile);
                            nExportedCount++;
                        }
                    }

                    // As with import, declined overwrites are not counted and a zero count shows
                    // no message.
                    if (nExportedCount == 1)
                    {
                        MessageBox.Show("Connection template has been successfully exported.", "Template Export", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                    if (nExportedCount > 1)
                    {
                        MessageBox.Show("Connection templates have been successfully exported.", "Template Export", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }

                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, "Export Connection Template Failed", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
            }
        }


        private void queryToolStripMenuItem_Click(object sender, EventArgs e)
        {

            // Only one query window is kept. A new one is created when none exists yet or the
            // previous one has been disposed.
            if (TMQuery == null || TMQuery.IsDisposed)
            {
                TMQuery = new TMQL();
                // The form's execution priority combo box is handed to the window both when it is
                // created and when an existing one is reactivated.
                TMQuery.ExecutionPriority = comboBoxExecutionPriority;
                TMQuery.Show();
                
            }
            else
            {
                TMQuery.ExecutionPriority = comboBoxExecutionPriority;
                TMQuery.Activate();
            }
        }



        private void loadTestDataToolStripMenuItem_Click(object sender, EventArgs e)
        {
            folderBrowserDialog.Description = "Select path to the folder you want sample data to be copied to. If folder does not exist you can create it. C:\\TMSampleData folder would be recommended.";
            if (folderBrowserDialog.ShowDialog() != DialogResult.Cancel)
            {
                try
                {
                    // The source is the SampleData folder under the application's startup path,
                    // and every file in it is copied.
                    System.IO.DirectoryInfo di = new System.IO.DirectoryInfo(System.Windows.Forms.Application.StartupPath + @"\SampleData");
                    System.IO.FileInfo[] fiSourceFiles = di.GetFiles();
                    string szDestinationFile = "";
                    int nImportedCount = 0;
                    foreach (System.IO.FileInfo fi in fiSourceFiles)
                    {
                        // Copy File
                        szDestinationFile = folderBrowserDialog.SelectedPath + @"\" + fi.Name;
                        // Unlike template import, existing files are overwritten here without
                        // asking.
                        System.IO.File.Copy(fi.FullName, szDestinationFile, true);
                        nImportedCount++;
                    }

                    // This second pass lists the whole destination folder, so files that were
                    // already there also get profiles, not just the copied ones.
                    System.IO.DirectoryInfo di2 = new System.IO.DirectoryInfo(folderBrowserDialog.SelectedPath);
                    fiSourceFiles = di2.GetFiles();
                    TMConnection TMC;
                    foreach (System.IO.FileInfo fi in fiSourceFiles)
                    {
                        // The extension check is an exact, case-sensitive string comparison, so
                        // every other file is treated as a data file.
                        if (fi.Extension != ".tmc")
                        {
                            TMC = new TMConnection();
                            // The profile path takes the file's extension to .tmc, so "a.csv" gives
                            // "a.tmc"; existing profile settings are loaded first so only the
                            // connection string is replaced.
                            TMC.LoadProfile(System.IO.Path.ChangeExtension(fi.FullName, ".tmc"));
                            TMC.ConnectionString = fi.FullName;
                            TMC.SaveProfile(System.IO.Path.ChangeExtension(fi.FullName, ".tmc"));
                        }
                    }
                    // The reported number counts copied files, not the profiles written
                    // afterwards.
                    MessageBox.Show("Sample data successfully copied (" + nImportedCount.ToString() + " files).", "Copy Sample Data", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, "Import Sample Data Failed", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
            }
        }




        private void showToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Only one help window is kept, and it is recreated after it has been disposed.
            if (hl == null || hl.IsDisposed)
            {

                hl = new Help();
                hl.Show();
                // The help window is placed beside the tab control only when the form has more
                // than 250 pixels to spare. For example, with Width 1200 and tabControl1.Width 800
                // the gap is 400, giving a help window 380 wide at x 820, y 0, and Height minus 10
                // tall.
                if (this.Width - tabControl1.Width > 250)
                {
                    hl.Height = this.Height - 10;
                    hl.Width = this.Width - tabControl1.Width - 20;
                    hl.Location = new System.Drawing.Point(tabControl1.Width + 20, 0);

                }
            }
            else
            {
                // An already open help window is brought to the front without being resized or
                // moved.
                hl.Activate();
            }
        }




        private void Form1_Shown(object sender, EventArgs e)
        {
            // When ExitApp is already set by the time the form first appears, the form is disposed
            // right away instead of staying open.
            if (ExitApp)
            {
                this.Dispose();
            }
        }

        private void contextMenuLogEntries_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            
        }


    }
}
