/*
 * Turns clipboard text into rows the user can map onto field properties. On Load, the clipboard's
 * text goes to LoadText, which writes it to a temporary file and saves a tab-delimited connection
 * for that file. It then parses and executes a select over the connection, binds the grid to the
 * result and refills the four mapping boxes. Errors at any step are shown in a message box and
 * leave the dialog open.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Text;
using System.IO;

namespace TextMaster
{
    /// <summary>
    /// Dialog that reads tab-separated clipboard text (as a spreadsheet copies it) into
    /// TMQLExec.ResultTable and lets the user say which column holds the field name, length,
    /// start and end. The columns are offered as "Column0", "Column1", ... (0-based), and ""
    /// means not mapped. The caller reads Cancel, the four combo boxes and the result table.
    /// </summary>
    public class PasteFromClipboard : Form
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.DataGridView dataGridViewPaste;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        public System.Windows.Forms.ComboBox cbFieldName;
        public System.Windows.Forms.ComboBox cbLength;
        public System.Windows.Forms.ComboBox cbStart;
        public System.Windows.Forms.ComboBox cbEnd;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;

        /// <summary>
        /// True unless the user confirmed with OK.
        /// </summary>
        public bool Cancel = true;
        /// <summary>
        /// Runs "select * from" the temporary connection over the pasted text; its ResultTable
        /// holds the pasted rows.
        /// </summary>
        public NorreLix.TMQLExecute TMQLExec = new NorreLix.TMQLExecute();

        public PasteFromClipboard()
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

        private void PasteFromClipboard_Load(object sender, EventArgs e)
        {
            IDataObject newDataObj = Clipboard.GetDataObject();
            // With no text on the clipboard the dialog still opens, with an empty grid and mapping
            // boxes that have no items.
            if (newDataObj == null || !newDataObj.GetDataPresent(DataFormats.Text))
            {
                MessageBox.Show("Data not in correct format.Could not retrieve data off the clipboard.", "Format Error", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                return;
            }
            try
            {
                // Any exception from LoadText, including the no-text case and parse errors, is
                // shown with its message instead of ending the program.
                LoadText((string)newDataObj.GetData(DataFormats.Text));
            }
            catch (Exception er)
            {
                MessageBox.Show(er.Message, "Paste From Clipboard Failed", MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
        }

        /// <summary>
        /// Writes the text to a temporary file with a DELIMITED (tab) connection whose fields are
        /// Column0..ColumnN, selects all of it into TMQLExec.ResultTable and fills the combo boxes.
        /// </summary>
        public void LoadText(string Buffer)
        {
            string tmpPath = Path.Combine(Path.GetTempPath(), "TextMasterPaste");
            string execPath = Application.UserAppDataPath + "\\TMQLCode\\";
            // CreateDirectory does nothing when the folder exists. Every paste reuses
            // Clipboard.txt and Clipboard.tmc in the temp folder, overwriting the previous ones.
            Directory.CreateDirectory(tmpPath);
            Directory.CreateDirectory(execPath);

            // Windows line ends become \n before splitting, and trailing blank lines are dropped,
            // so "Name\tLen\r\nId\t5\r\n" gives two lines, not three.
            List<string> lines = new List<string>(Buffer.Replace("\r\n", "\n").Split('\n'));
            while (lines.Count > 0 && lines[lines.Count - 1].Trim() == "")
            {
                lines.RemoveAt(lines.Count - 1);
            }
            // columns is the largest field count of any line: "a\tb" and "c\td\te" give 3, so
            // shorter rows still fit. It stays 0 only when no line is left, since Split always
            // returns at least one part.
            int columns = 0;
            foreach (string line in lines)
            {
                columns = Math.Max(columns, line.Split('\t').Length);
            }
            if (columns == 0)
            {
                throw new ApplicationException("The clipboard holds no text.");
            }

            string dataFile = Path.Combine(tmpPath, "Clipboard.txt");
            string connectionFile = Path.Combine(tmpPath, "Clipboard.tmc");
            // Written as UTF-8 without a byte-order mark, one pasted line per file line.
            File.WriteAllLines(dataFile, lines.ToArray(), new UTF8Encoding(false));

            NorreLix.TMConnection pasteConnection = new NorreLix.TMConnection();
            pasteConnection.ConnectionString = dataFile;
            pasteConnection.Type = "DELIMITED";
            pasteConnection.Delimiter = "\t";
            pasteConnection.Quote = "NONE";
            pasteConnection.TMCFileEncoding = Encoding.UTF8;
            pasteConnection.FieldArray = new NorreLix.TMField[columns];
            for (int i = 0; i < columns; i++)
            {
                pasteConnection.FieldArray[i] = new NorreLix.TMField();
                pasteConnection.FieldArray[i].Name = "Column" + i.ToString();
            }
            pasteConnection.Count = columns;
            // Saved before parsing, because the query text below names this .tmc file by its path.
            pasteConnection.SaveProfile(connectionFile);

            NorreLix.TMQLParser pasteQuery = new NorreLix.TMQLParser();
            pasteQuery.ParseQuery("select * from " + connectionFile, false);
            // A failed parse joins every structured error, one "code message" line each, into one
            // exception, which the Load handler shows.
            if (!pasteQuery.IsOK)
            {
                string errors = "";
                foreach (NorreLix.TMStructuredError er in pasteQuery.CommandParsed.ErrorsStructures)
                {
                    errors += er.ErrorCode + " " + er.ErrorMessage + "\n";
                }
                throw new ApplicationException(errors);
            }
            // A fresh executor replaces the one from any earlier load, so ResultTable and the grid
            // hold only the latest paste.
            TMQLExec = new NorreLix.TMQLExecute();
            TMQLExec.DLLFolderPath = execPath;
            TMQLExec.PartialReadContinue = true;
            TMQLExec.PartialReadCount = int.MaxValue;
            TMQLExec.Execute(pasteQuery, null, true, execPath);
            dataGridViewPaste.DataSource = TMQLExec.ResultTable;

            // The wizard reads the number after "Column" as the index into ResultTable.
            foreach (ComboBox cb in new ComboBox[] { cbFieldName, cbLength, cbStart, cbEnd })
            {
                cb.Items.Clear();
                cb.Items.Add("");
                // Item 0 is the empty "not mapped" choice, so item k+1 is Columnk: with three
                // result columns each box lists "", Column0, Column1, Column2.
                for (int i = 0; i < TMQLExec.ResultTable.Columns.Count; i++)
                {
                    cb.Items.Add("Column" + i.ToString());
                }
                cb.SelectedIndex = 0;
            }
            // The field name defaults to the first column; length, start and end stay unmapped.
            cbFieldName.SelectedIndex = 1;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            Cancel = false;
            this.Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Escape also lands here through CancelButton. Closing by the title bar runs neither
            // handler, so Cancel keeps its starting value of true.
            Cancel = true;
            this.Close();
        }

        private void InitializeComponent()
        {
            this.dataGridViewPaste = new System.Windows.Forms.DataGridView();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.cbFieldName = new System.Windows.Forms.ComboBox();
            this.cbLength = new System.Windows.Forms.ComboBox();
            this.cbStart = new System.Windows.Forms.ComboBox();
            this.cbEnd = new System.Windows.Forms.ComboBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewPaste)).BeginInit();
            this.SuspendLayout();
            // 
            // dataGridViewPaste
            // 
            this.dataGridViewPaste.AllowUserToAddRows = false;
            this.dataGridViewPaste.AllowUserToDeleteRows = false;
            this.dataGridViewPaste.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dataGridViewPaste.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewPaste.Location = new System.Drawing.Point(12, 12);
            this.dataGridViewPaste.Name = "dataGridViewPaste";
            this.dataGridViewPaste.ReadOnly = true;
            this.dataGridViewPaste.Size = new System.Drawing.Size(460, 200);
            this.dataGridViewPaste.TabIndex = 0;
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 225);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(60, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "Field Name";
            // 
            // cbFieldName
            // 
            this.cbFieldName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.cbFieldName.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbFieldName.Location = new System.Drawing.Point(90, 222);
            this.cbFieldName.Name = "cbFieldName";
            this.cbFieldName.Size = new System.Drawing.Size(120, 21);
            this.cbFieldName.TabIndex = 2;
            // 
            // label2
            // 
            this.label2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(240, 225);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(40, 13);
            this.label2.TabIndex = 3;
            this.label2.Text = "Length";
            // 
            // cbLength
            // 
            this.cbLength.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.cbLength.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbLength.Location = new System.Drawing.Point(300, 222);
            this.cbLength.Name = "cbLength";
            this.cbLength.Size = new System.Drawing.Size(120, 21);
            this.cbLength.TabIndex = 4;
            // 
            // label3
            // 
            this.label3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(12, 252);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(29, 13);
            this.label3.TabIndex = 5;
            this.label3.Text = "Start";
            // 
            // cbStart
            // 
            this.cbStart.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.cbStart.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbStart.Location = new System.Drawing.Point(90, 249);
            this.cbStart.Name = "cbStart";
            this.cbStart.Size = new System.Drawing.Size(120, 21);
            this.cbStart.TabIndex = 6;
            // 
            // label4
            // 
            this.label4.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(240, 252);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(26, 13);
            this.label4.TabIndex = 7;
            this.label4.Text = "End";
            // 
            // cbEnd
            // 
            this.cbEnd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.cbEnd.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbEnd.Location = new System.Drawing.Point(300, 249);
            this.cbEnd.Name = "cbEnd";
            this.cbEnd.Size = new System.Drawing.Size(120, 21);
            this.cbEnd.TabIndex = 8;
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.Location = new System.Drawing.Point(316, 282);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 9;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(397, 282);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 10;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // PasteFromClipboard
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(484, 317);
            this.Controls.Add(this.dataGridViewPaste);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.cbFieldName);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.cbLength);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.cbStart);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.cbEnd);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.MinimizeBox = false;
            this.Name = "PasteFromClipboard";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Paste From Clipboard";
            this.Load += new System.EventHandler(this.PasteFromClipboard_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewPaste)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
