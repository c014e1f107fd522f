/*
 * Shows a DataTable of matching profile entries that is filled outside the form, and writes a
 * connection file for FileName from the template of the selected row. FileName and ProfileMatch
 * must be set before the form loads, since Load binds the grid and builds the title from them.
 * ApplyTemplate reports problems by throwing, and the Apply button turns them into a message box.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using NorreLix;

namespace TextMaster
{
    /// <summary>
    /// Lists the profile entries that match the checked file (profile name, template, execute
    /// text). Applying a row's template writes the file's connection (.tmc beside the file) from
    /// the template, as Load Test Data does for the sample files.
    /// </summary>
    public class ProfileMatchForm : Form
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.DataGridView dataGridViewMatch;
        private System.Windows.Forms.Button btnApply;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.Label label1;

        /// <summary>
        /// Folder of the templates; "" means the Template folder under UserAppDataPath.
        /// </summary>
        public string TemplatePath = "";
        /// <summary>
        /// The checked file the templates are applied to.
        /// </summary>
        public string FileName = "";
        /// <summary>
        /// The matches: [0] profile name, [1] template, [2] execute text.
        /// </summary>
        public DataTable ProfileMatch;

        public ProfileMatchForm()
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
        /// Writes FileName's connection from the template of match row <paramref name="row"/> and
        /// returns the path of the .tmc written.
        /// </summary>
        public string ApplyTemplate(int row)
        {
            // A DBNull template also reads as "" here and gives the no-template error.
            string template = ProfileMatch.Rows[row][1].ToString().Trim();
            if (template == "")
                throw new ApplicationException("Profile " + ProfileMatch.Rows[row][0].ToString() + " has no template.");
            // TemplatePath, when set, replaces the per-user Template folder.
            string folder = TemplatePath != "" ? TemplatePath : Path.Combine(Application.UserAppDataPath, "Template");
            string tmt = Path.Combine(folder, template);
            // Checked first so the error names the full template path.
            if (!File.Exists(tmt))
                throw new FileNotFoundException("Template " + tmt + " not found.");
            TMConnection TMC = new TMConnection();
            TMC.LoadProfile(tmt);
            // Set after LoadProfile so the file's path replaces whatever connection string the
            // template held.
            TMC.ConnectionString = FileName;
            // Puts the .tmc beside the file, e.g. "C:\data\sales.txt" gives "C:\data\sales.tmc".
            string tmc = Path.ChangeExtension(FileName, ".tmc");
            TMC.SaveProfile(tmc);
            return tmc;
        }

        private void ProfileMatchForm_Load(object sender, EventArgs e)
        {
            label1.Text = "Profile entries matching " + FileName;
            // The grid takes its columns straight from the table's columns.
            dataGridViewMatch.DataSource = ProfileMatch;
        }

        private void btnApply_Click(object sender, EventArgs e)
        {
            // CurrentRow is null when the table has no rows.
            if (dataGridViewMatch.CurrentRow == null)
            {
                MessageBox.Show("Select the profile entry whose template you want to apply.", "Apply Template", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                return;
            }
            try
            {
                // The grid row's index is passed as the row number into ProfileMatch.
                string tmc = ApplyTemplate(dataGridViewMatch.CurrentRow.Index);
                MessageBox.Show("Connection " + tmc + " was saved.", "Apply Template", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception ex)
            {
                // Shows missing-template, missing-file and load or save errors alike.
                MessageBox.Show(ex.Message, "Apply Template Error", MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// The grid is read-only with single full-row selection, so CurrentRow is the one row Apply
        /// uses.
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.dataGridViewMatch = new System.Windows.Forms.DataGridView();
            this.btnApply = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewMatch)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.label1.AutoEllipsis = true;
            this.label1.Location = new System.Drawing.Point(12, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(536, 18);
            // 
            // dataGridViewMatch
            // 
            this.dataGridViewMatch.AllowUserToAddRows = false;
            this.dataGridViewMatch.AllowUserToDeleteRows = false;
            this.dataGridViewMatch.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.dataGridViewMatch.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dataGridViewMatch.Location = new System.Drawing.Point(12, 30);
            this.dataGridViewMatch.MultiSelect = false;
            this.dataGridViewMatch.Name = "dataGridViewMatch";
            this.dataGridViewMatch.ReadOnly = true;
            this.dataGridViewMatch.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridViewMatch.Size = new System.Drawing.Size(536, 190);
            this.dataGridViewMatch.TabIndex = 0;
            // 
            // btnApply
            // 
            this.btnApply.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnApply.Location = new System.Drawing.Point(362, 230);
            this.btnApply.Name = "btnApply";
            this.btnApply.Size = new System.Drawing.Size(105, 23);
            this.btnApply.TabIndex = 1;
            this.btnApply.Text = "Apply Template";
            this.btnApply.Click += new System.EventHandler(this.btnApply_Click);
            // 
            // btnClose
            // 
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClose.Location = new System.Drawing.Point(473, 230);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 2;
            this.btnClose.Text = "Close";
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // ProfileMatchForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(560, 265);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.dataGridViewMatch);
            this.Controls.Add(this.btnApply);
            this.Controls.Add(this.btnClose);
            this.MinimizeBox = false;
            this.Name = "ProfileMatchForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Profile Match";
            this.Load += new System.EventHandler(this.ProfileMatchForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewMatch)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
