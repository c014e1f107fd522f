using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace TextMaster
{
    /// <summary>
    /// Shows the entries of a log or profile XML file and exports them to a delimited text file,
    /// one line per entry, optionally with the column names in the first line.
    /// </summary>
    public class ExportLogProfile : Form
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label lblFile;
        private System.Windows.Forms.DataGridView dataGridViewEntries;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox cbDelimiter;
        private System.Windows.Forms.CheckBox cbNamesLine;
        private System.Windows.Forms.Button btnExport;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.SaveFileDialog saveFileDialog;

        DataSet dsEntries = new DataSet();

        public ExportLogProfile()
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
        /// Reads the log or profile file <paramref name="xmlPath"/> and shows its entries; a file
        /// that cannot be read is reported and leaves nothing to export.
        /// </summary>
        public void LoadName(string xmlPath)
        {
            lblFile.Text = xmlPath;
            dsEntries = new DataSet();
            try
            {
                dsEntries.ReadXml(xmlPath);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Export Error", MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
            dataGridViewEntries.DataSource = dsEntries.Tables.Count > 0 ? dsEntries.Tables[0] : null;
            btnExport.Enabled = dsEntries.Tables.Count > 0;
            saveFileDialog.InitialDirectory = Path.GetDirectoryName(xmlPath);
            saveFileDialog.FileName = Path.GetFileNameWithoutExtension(xmlPath) + ".txt";
        }

        /// <summary>
        /// Writes the entries to <paramref name="fileName"/>, separated by the chosen delimiter,
        /// and returns the number of entries written.
        /// </summary>
        public int Export(string fileName)
        {
            string del = cbDelimiter.Text == "TAB" ? "\t" : cbDelimiter.Text;
            int count = 0;
            using (StreamWriter sw = new StreamWriter(fileName, false))
            {
                if (dsEntries.Tables.Count == 0) return 0;
                DataTable table = dsEntries.Tables[0];
                string[] values = new string[table.Columns.Count];
                if (cbNamesLine.Checked)
                {
                    for (int i = 0; i < values.Length; i++) values[i] = table.Columns[i].ColumnName;
                    sw.WriteLine(string.Join(del, values));
                }
                foreach (DataRow row in table.Rows)
                {
                    for (int i = 0; i < values.Length; i++) values[i] = row[i].ToString();
                    sw.WriteLine(string.Join(del, values));
                    count++;
                }
            }
            return count;
        }

        private void btnExport_Click(object sender, EventArgs e)
        {
            if (cbDelimiter.Text == "")
            {
                MessageBox.Show("Select a delimiter.", "Export Error", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                return;
            }
            if (saveFileDialog.ShowDialog() == DialogResult.Cancel) return;
            try
            {
                int n = Export(saveFileDialog.FileName);
                MessageBox.Show(n.ToString() + " entries exported to " + saveFileDialog.FileName + ".", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Export Error", MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void InitializeComponent()
        {
            this.lblFile = new System.Windows.Forms.Label();
            this.dataGridViewEntries = new System.Windows.Forms.DataGridView();
            this.label1 = new System.Windows.Forms.Label();
            this.cbDelimiter = new System.Windows.Forms.ComboBox();
            this.cbNamesLine = new System.Windows.Forms.CheckBox();
            this.btnExport = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.saveFileDialog = new System.Windows.Forms.SaveFileDialog();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewEntries)).BeginInit();
            this.SuspendLayout();
            // 
            // lblFile
            // 
            this.lblFile.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.lblFile.AutoEllipsis = true;
            this.lblFile.Location = new System.Drawing.Point(12, 9);
            this.lblFile.Name = "lblFile";
            this.lblFile.Size = new System.Drawing.Size(676, 18);
            // 
            // dataGridViewEntries
            // 
            this.dataGridViewEntries.AllowUserToAddRows = false;
            this.dataGridViewEntries.AllowUserToDeleteRows = false;
            this.dataGridViewEntries.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.dataGridViewEntries.Location = new System.Drawing.Point(12, 30);
            this.dataGridViewEntries.Name = "dataGridViewEntries";
            this.dataGridViewEntries.ReadOnly = true;
            this.dataGridViewEntries.Size = new System.Drawing.Size(676, 260);
            this.dataGridViewEntries.TabIndex = 0;
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 305);
            this.label1.Name = "label1";
            this.label1.Text = "Delimiter";
            // 
            // cbDelimiter
            // 
            this.cbDelimiter.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.cbDelimiter.Items.AddRange(new object[] {
            "TAB",
            ",",
            ";",
            "|"});
            this.cbDelimiter.Location = new System.Drawing.Point(70, 302);
            this.cbDelimiter.Name = "cbDelimiter";
            this.cbDelimiter.Size = new System.Drawing.Size(60, 21);
            this.cbDelimiter.TabIndex = 1;
            this.cbDelimiter.Text = "TAB";
            // 
            // cbNamesLine
            // 
            this.cbNamesLine.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.cbNamesLine.AutoSize = true;
            this.cbNamesLine.Checked = true;
            this.cbNamesLine.Location = new System.Drawing.Point(150, 304);
            this.cbNamesLine.Name = "cbNamesLine";
            this.cbNamesLine.TabIndex = 2;
            this.cbNamesLine.Text = "Column names in first line";
            // 
            // btnExport
            // 
            this.btnExport.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnExport.Location = new System.Drawing.Point(532, 300);
            this.btnExport.Name = "btnExport";
            this.btnExport.Size = new System.Drawing.Size(75, 23);
            this.btnExport.TabIndex = 3;
            this.btnExport.Text = "Export...";
            this.btnExport.Click += new System.EventHandler(this.btnExport_Click);
            // 
            // btnClose
            // 
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClose.Location = new System.Drawing.Point(613, 300);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 4;
            this.btnClose.Text = "Close";
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // saveFileDialog
            // 
            this.saveFileDialog.Filter = "Text files|*.txt|Comma separated|*.csv|All files|*.*";
            this.saveFileDialog.Title = "Export To";
            // 
            // ExportLogProfile
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(700, 335);
            this.Controls.Add(this.lblFile);
            this.Controls.Add(this.dataGridViewEntries);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.cbDelimiter);
            this.Controls.Add(this.cbNamesLine);
            this.Controls.Add(this.btnExport);
            this.Controls.Add(this.btnClose);
            this.Name = "ExportLogProfile";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Export";
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewEntries)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
