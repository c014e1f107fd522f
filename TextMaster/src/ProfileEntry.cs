/*
 * Collects the match rules for one profile entry in public controls and serializes whatever they
 * hold when EntryString is read. The type combo drives the delimiter: index 0 (FIXED) disables and
 * empties the delimiter box, and StrDelimiter reports "" for that index even if text was typed.
 * CancelEntry is reset when the form becomes visible and changed only by the two buttons. Because
 * the hide that follows Close is ignored, the value a button set survives until the dialog shows
 * again.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace TextMaster
{
    /// <summary>
    /// Dialog that edits one profile entry: the rules a file must meet to match (extension, name
    /// start, name part, type, delimiter, line count range, line length), the connection
    /// template to apply and the query to execute. One instance is reused; each showing lists
    /// the templates again and sets CancelEntry, which only OK clears.
    /// </summary>
    public class ProfileEntry : Form
    {
        /// <summary>
        /// Stays null because InitializeComponent adds nothing to a container; Dispose checks for
        /// null before using it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
        /// <summary>
        /// Public so code outside the form can set and read the values directly; EntryString reads
        /// these same controls.
        /// </summary>
        public System.Windows.Forms.TextBox txtProfileName;
        public System.Windows.Forms.TextBox txtFileExtension;
        public System.Windows.Forms.TextBox txtStartsWith;
        public System.Windows.Forms.TextBox txtContains;
        public System.Windows.Forms.ComboBox cbType;
        public System.Windows.Forms.ComboBox cbDelimiter;
        public System.Windows.Forms.TextBox txtMinLines;
        public System.Windows.Forms.TextBox txtMaxLines;
        public System.Windows.Forms.TextBox txtLength;
        public System.Windows.Forms.TextBox txtExecute;
        public System.Windows.Forms.ComboBox cbTemplate;
        public System.Windows.Forms.TextBox txtComments;

        /// <summary>
        /// True unless the user closed the dialog with OK.
        /// </summary>
        public bool CancelEntry = true;

        public ProfileEntry()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The delimiter as the profile search writes it: "TAB", ",", ";", "|" or the typed
        /// character, and "" for a fixed-width file.
        /// </summary>
        public string StrDelimiter
        {
            // Index 0 is FIXED from the item list, so FIXED gives "" even with a stale delimiter.
            // With no type selected the index is -1 and the typed delimiter is returned. For
            // example, DELIMITED with "TAB" gives "TAB", and FIXED with "," gives "".
            get { return cbType.SelectedIndex == 0 ? "" : cbDelimiter.Text; }
        }

        /// <summary>
        /// The entry as XML, one &lt;Entry&gt; with the twelve elements of a profile's Entry table
        /// in their column order, under an &lt;Entries&gt; root.
        /// </summary>
        public string EntryString
        {
            get
            {
                // Each call appends one element from the control's current text. FileType takes
                // the drop-down list's text, so an unselected type writes an empty value, and
                // Delimiter goes through StrDelimiter.
                StringBuilder sb = new StringBuilder("<Entries><Entry>");
                LogEntry.AddElement(sb, "ProfileName", txtProfileName.Text);
                LogEntry.AddElement(sb, "FileExtension", txtFileExtension.Text);
                LogEntry.AddElement(sb, "FileNameStart", txtStartsWith.Text);
                LogEntry.AddElement(sb, "FileNameContains", txtContains.Text);
                LogEntry.AddElement(sb, "FileType", cbType.Text);
                LogEntry.AddElement(sb, "Delimiter", StrDelimiter);
                LogEntry.AddElement(sb, "MinNoLines", txtMinLines.Text);
                LogEntry.AddElement(sb, "MaxNoLines", txtMaxLines.Text);
                LogEntry.AddElement(sb, "LineLength", txtLength.Text);
                LogEntry.AddElement(sb, "Execute", txtExecute.Text);
                LogEntry.AddElement(sb, "Template", cbTemplate.Text);
                LogEntry.AddElement(sb, "Comment", txtComments.Text);
                sb.Append("</Entry></Entries>");
                return sb.ToString();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void ProfileEntry_VisibleChanged(object sender, EventArgs e)
        {
            // VisibleChanged also fires when Close hides the dialog; returning here keeps the
            // CancelEntry value the button just set.
            if (!Visible) return;
            CancelEntry = true;
            // The templates are the .tmt files of the per-user template folder.
            cbTemplate.Items.Clear();
            // The template box is editable, so its text is cleared separately to drop a value left
            // from the previous showing.
            cbTemplate.Text = "";
            // Any failure, such as the folder not existing, leaves the list empty and the dialog
            // still opens.
            try
            {
                string folder = Path.Combine(Application.UserAppDataPath, "Template");
                foreach (string f in Directory.GetFiles(folder, "*.tmt"))
                {
                    // Only the file name is listed, so the Template element holds a name relative
                    // to the template folder.
                    cbTemplate.Items.Add(Path.GetFileName(f));
                }
            }
            catch { }
        }

        private void cbType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Index 0 is FIXED. DELIMITED, and -1 when nothing is selected, leave the box enabled.
            cbDelimiter.Enabled = cbType.SelectedIndex != 0;
            if (cbType.SelectedIndex == 0) cbDelimiter.Text = "";
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // Set before Close, because the VisibleChanged handler skips the hide and leaves this
            // value in place.
            CancelEntry = false;
            this.Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // CancelButton points here, so Esc also runs this path. Closing through the title bar
            // leaves CancelEntry at the true set when the dialog was shown.
            CancelEntry = true;
            this.Close();
        }

        /// <summary>
        /// cbType is a drop-down list limited to its two items, while cbDelimiter stays editable so
        /// any character can be typed besides the four listed.
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.txtProfileName = new System.Windows.Forms.TextBox();
            this.txtFileExtension = new System.Windows.Forms.TextBox();
            this.txtStartsWith = new System.Windows.Forms.TextBox();
            this.txtContains = new System.Windows.Forms.TextBox();
            this.cbType = new System.Windows.Forms.ComboBox();
            this.cbDelimiter = new System.Windows.Forms.ComboBox();
            this.txtMinLines = new System.Windows.Forms.TextBox();
            this.txtMaxLines = new System.Windows.Forms.TextBox();
            this.txtLength = new System.Windows.Forms.TextBox();
            this.cbTemplate = new System.Windows.Forms.ComboBox();
            this.txtExecute = new System.Windows.Forms.TextBox();
            this.txtComments = new System.Windows.Forms.TextBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 15);
            this.label1.Name = "label1";
            this.label1.Text = "Profile Name";
            // 
            // txtProfileName
            // 
            this.txtProfileName.Location = new System.Drawing.Point(100, 12);
            this.txtProfileName.Name = "txtProfileName";
            this.txtProfileName.Size = new System.Drawing.Size(340, 20);
            this.txtProfileName.TabIndex = 0;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 41);
            this.label2.Name = "label2";
            this.label2.Text = "File Extension";
            // 
            // txtFileExtension
            // 
            this.txtFileExtension.Location = new System.Drawing.Point(100, 38);
            this.txtFileExtension.Name = "txtFileExtension";
            this.txtFileExtension.Size = new System.Drawing.Size(110, 20);
            this.txtFileExtension.TabIndex = 1;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(12, 67);
            this.label3.Name = "label3";
            this.label3.Text = "Name Starts With";
            // 
            // txtStartsWith
            // 
            this.txtStartsWith.Location = new System.Drawing.Point(100, 64);
            this.txtStartsWith.Name = "txtStartsWith";
            this.txtStartsWith.Size = new System.Drawing.Size(110, 20);
            this.txtStartsWith.TabIndex = 2;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(230, 67);
            this.label4.Name = "label4";
            this.label4.Text = "Name Contains";
            // 
            // txtContains
            // 
            this.txtContains.Location = new System.Drawing.Point(330, 64);
            this.txtContains.Name = "txtContains";
            this.txtContains.Size = new System.Drawing.Size(110, 20);
            this.txtContains.TabIndex = 3;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(12, 93);
            this.label5.Name = "label5";
            this.label5.Text = "File Type";
            // 
            // cbType
            // 
            this.cbType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbType.Items.AddRange(new object[] {
            "FIXED",
            "DELIMITED"});
            this.cbType.Location = new System.Drawing.Point(100, 90);
            this.cbType.Name = "cbType";
            this.cbType.Size = new System.Drawing.Size(110, 21);
            this.cbType.TabIndex = 4;
            this.cbType.SelectedIndexChanged += new System.EventHandler(this.cbType_SelectedIndexChanged);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(230, 93);
            this.label6.Name = "label6";
            this.label6.Text = "Delimiter";
            // 
            // cbDelimiter
            // 
            this.cbDelimiter.Items.AddRange(new object[] {
            "TAB",
            ",",
            ";",
            "|"});
            this.cbDelimiter.Location = new System.Drawing.Point(330, 90);
            this.cbDelimiter.Name = "cbDelimiter";
            this.cbDelimiter.Size = new System.Drawing.Size(110, 21);
            this.cbDelimiter.TabIndex = 5;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(12, 120);
            this.label7.Name = "label7";
            this.label7.Text = "Min. No. Lines";
            // 
            // txtMinLines
            // 
            this.txtMinLines.Location = new System.Drawing.Point(100, 117);
            this.txtMinLines.Name = "txtMinLines";
            this.txtMinLines.Size = new System.Drawing.Size(110, 20);
            this.txtMinLines.TabIndex = 6;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(230, 120);
            this.label8.Name = "label8";
            this.label8.Text = "Max. No. Lines";
            // 
            // txtMaxLines
            // 
            this.txtMaxLines.Location = new System.Drawing.Point(330, 117);
            this.txtMaxLines.Name = "txtMaxLines";
            this.txtMaxLines.Size = new System.Drawing.Size(110, 20);
            this.txtMaxLines.TabIndex = 7;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(12, 146);
            this.label9.Name = "label9";
            this.label9.Text = "Line Length";
            // 
            // txtLength
            // 
            this.txtLength.Location = new System.Drawing.Point(100, 143);
            this.txtLength.Name = "txtLength";
            this.txtLength.Size = new System.Drawing.Size(110, 20);
            this.txtLength.TabIndex = 8;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(12, 172);
            this.label10.Name = "label10";
            this.label10.Text = "Template";
            // 
            // cbTemplate
            // 
            this.cbTemplate.Location = new System.Drawing.Point(100, 169);
            this.cbTemplate.Name = "cbTemplate";
            this.cbTemplate.Size = new System.Drawing.Size(340, 21);
            this.cbTemplate.TabIndex = 9;
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(12, 199);
            this.label11.Name = "label11";
            this.label11.Text = "Execute";
            // 
            // txtExecute
            // 
            this.txtExecute.Location = new System.Drawing.Point(100, 196);
            this.txtExecute.Multiline = true;
            this.txtExecute.Name = "txtExecute";
            this.txtExecute.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtExecute.Size = new System.Drawing.Size(340, 50);
            this.txtExecute.TabIndex = 10;
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(12, 257);
            this.label12.Name = "label12";
            this.label12.Text = "Comment";
            // 
            // txtComments
            // 
            this.txtComments.Location = new System.Drawing.Point(100, 254);
            this.txtComments.Name = "txtComments";
            this.txtComments.Size = new System.Drawing.Size(340, 20);
            this.txtComments.TabIndex = 11;
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(284, 286);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 12;
            this.btnOK.Text = "OK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(365, 286);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 13;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // ProfileEntry
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(454, 321);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.txtProfileName);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.txtFileExtension);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.txtStartsWith);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.txtContains);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.cbType);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.cbDelimiter);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.txtMinLines);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.txtMaxLines);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.txtLength);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.cbTemplate);
            this.Controls.Add(this.label11);
            this.Controls.Add(this.txtExecute);
            this.Controls.Add(this.label12);
            this.Controls.Add(this.txtComments);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ProfileEntry";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Profile Entry";
            this.VisibleChanged += new System.EventHandler(this.ProfileEntry_VisibleChanged);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
