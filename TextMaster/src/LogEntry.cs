/*
 * Lets the user review and edit one log entry before the caller records it. The caller fills the
 * public text and combo boxes, shows the dialog, and then reads CancelEntry. When that is false,
 * it reads EntryString, which assembles the boxes' trimmed and escaped text into XML through
 * AddElement. Choosing FIXED as the type clears and disables the delimiter, and the OK and Cancel
 * buttons set CancelEntry just before closing.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Security;
using System.Text;
using System.Windows.Forms;

namespace TextMaster
{
    /// <summary>
    /// Dialog that shows one log entry for the checked file and lets the user edit it before
    /// Form1 writes it into the log. One instance is reused; CancelEntry is set again each time
    /// it is shown, and closing it any way other than OK counts as a cancel.
    /// </summary>
    public class LogEntry : Form
    {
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
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
        /// <summary>
        /// Public so the caller can fill these before showing the dialog and read or serialise them
        /// afterwards.
        /// </summary>
        public System.Windows.Forms.TextBox txtDate;
        public System.Windows.Forms.TextBox txtTime;
        public System.Windows.Forms.TextBox txtFileName;
        public System.Windows.Forms.TextBox txtFilePath;
        public System.Windows.Forms.TextBox txtFileSize;
        public System.Windows.Forms.ComboBox cbType;
        public System.Windows.Forms.ComboBox cbDelimiter;
        public System.Windows.Forms.TextBox txtNoLines;
        public System.Windows.Forms.TextBox txtLineLength;
        public System.Windows.Forms.TextBox txtComments;

        /// <summary>
        /// True unless the user closed the dialog with OK.
        /// </summary>
        public bool CancelEntry = true;

        public LogEntry()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The entry as XML, one &lt;Entry&gt; with the ten elements of a log's Entry table in
        /// their column order, under an &lt;Entries&gt; root.
        /// </summary>
        public string EntryString
        {
            get
            {
                StringBuilder sb = new StringBuilder("<Entries><Entry>");
                AddElement(sb, "Date", txtDate.Text);
                AddElement(sb, "Time", txtTime.Text);
                AddElement(sb, "FileName", txtFileName.Text);
                AddElement(sb, "FilePath", txtFilePath.Text);
                AddElement(sb, "FileSize", txtFileSize.Text);
                // Combo boxes give their Text: cbType is a drop-down list, so it holds only FIXED
                // or DELIMITED, while cbDelimiter is editable, so a typed character is recorded as
                // typed.
                AddElement(sb, "FileType", cbType.Text);
                AddElement(sb, "Delimiter", cbDelimiter.Text);
                AddElement(sb, "NoLines", txtNoLines.Text);
                AddElement(sb, "LineLength", txtLineLength.Text);
                AddElement(sb, "Comment", txtComments.Text);
                sb.Append("</Entry></Entries>");
                return sb.ToString();
            }
        }

        internal static void AddElement(StringBuilder sb, string name, string value)
        {
            // The value is trimmed, then XML-escaped, so a comment " a & b " becomes <Comment>a
            // &amp; b</Comment>. The element name is written as given, so it must already be a
            // valid XML name.
            sb.Append("<" + name + ">" + SecurityElement.Escape(value.Trim()) + "</" + name + ">");
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void LogEntry_VisibleChanged(object sender, EventArgs e)
        {
            // Because this acts only when the dialog is shown, a reused dialog starts as cancelled
            // each time, while hiding it on close leaves whatever flag the buttons set.
            if (Visible) CancelEntry = true;
        }

        private void cbType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // A fixed-width file has no delimiter.
            cbDelimiter.Enabled = cbType.SelectedIndex != 0;
            // Index 0 is FIXED, the first item added; with no selection (index -1) the delimiter
            // stays enabled.
            if (cbType.SelectedIndex == 0) cbDelimiter.Text = "";
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // Set before Close so the caller sees false once the dialog returns.
            CancelEntry = false;
            this.Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            CancelEntry = true;
            this.Close();
        }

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
            this.txtDate = new System.Windows.Forms.TextBox();
            this.txtTime = new System.Windows.Forms.TextBox();
            this.txtFileName = new System.Windows.Forms.TextBox();
            this.txtFilePath = new System.Windows.Forms.TextBox();
            this.txtFileSize = new System.Windows.Forms.TextBox();
            this.cbType = new System.Windows.Forms.ComboBox();
            this.cbDelimiter = new System.Windows.Forms.ComboBox();
            this.txtNoLines = new System.Windows.Forms.TextBox();
            this.txtLineLength = new System.Windows.Forms.TextBox();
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
            this.label1.Text = "Date";
            // 
            // txtDate
            // 
            this.txtDate.Location = new System.Drawing.Point(90, 12);
            this.txtDate.Name = "txtDate";
            this.txtDate.Size = new System.Drawing.Size(120, 20);
            this.txtDate.TabIndex = 0;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(230, 15);
            this.label2.Name = "label2";
            this.label2.Text = "Time";
            // 
            // txtTime
            // 
            this.txtTime.Location = new System.Drawing.Point(300, 12);
            this.txtTime.Name = "txtTime";
            this.txtTime.Size = new System.Drawing.Size(120, 20);
            this.txtTime.TabIndex = 1;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(12, 41);
            this.label3.Name = "label3";
            this.label3.Text = "File Name";
            // 
            // txtFileName
            // 
            this.txtFileName.Location = new System.Drawing.Point(90, 38);
            this.txtFileName.Name = "txtFileName";
            this.txtFileName.Size = new System.Drawing.Size(330, 20);
            this.txtFileName.TabIndex = 2;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(12, 67);
            this.label4.Name = "label4";
            this.label4.Text = "File Path";
            // 
            // txtFilePath
            // 
            this.txtFilePath.Location = new System.Drawing.Point(90, 64);
            this.txtFilePath.Name = "txtFilePath";
            this.txtFilePath.Size = new System.Drawing.Size(330, 20);
            this.txtFilePath.TabIndex = 3;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(12, 93);
            this.label5.Name = "label5";
            this.label5.Text = "File Size";
            // 
            // txtFileSize
            // 
            this.txtFileSize.Location = new System.Drawing.Point(90, 90);
            this.txtFileSize.Name = "txtFileSize";
            this.txtFileSize.Size = new System.Drawing.Size(120, 20);
            this.txtFileSize.TabIndex = 4;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(230, 93);
            this.label6.Name = "label6";
            this.label6.Text = "No. of Lines";
            // 
            // txtNoLines
            // 
            this.txtNoLines.Location = new System.Drawing.Point(300, 90);
            this.txtNoLines.Name = "txtNoLines";
            this.txtNoLines.Size = new System.Drawing.Size(120, 20);
            this.txtNoLines.TabIndex = 5;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(12, 119);
            this.label7.Name = "label7";
            this.label7.Text = "File Type";
            // 
            // cbType
            // 
            this.cbType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbType.Items.AddRange(new object[] {
            "FIXED",
            "DELIMITED"});
            this.cbType.Location = new System.Drawing.Point(90, 116);
            this.cbType.Name = "cbType";
            this.cbType.Size = new System.Drawing.Size(120, 21);
            this.cbType.TabIndex = 6;
            this.cbType.SelectedIndexChanged += new System.EventHandler(this.cbType_SelectedIndexChanged);
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(230, 119);
            this.label8.Name = "label8";
            this.label8.Text = "Delimiter";
            // 
            // cbDelimiter
            // 
            this.cbDelimiter.Items.AddRange(new object[] {
            "TAB",
            ",",
            ";",
            "|"});
            this.cbDelimiter.Location = new System.Drawing.Point(300, 116);
            this.cbDelimiter.Name = "cbDelimiter";
            this.cbDelimiter.Size = new System.Drawing.Size(120, 21);
            this.cbDelimiter.TabIndex = 7;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(12, 146);
            this.label9.Name = "label9";
            this.label9.Text = "Line Length";
            // 
            // txtLineLength
            // 
            this.txtLineLength.Location = new System.Drawing.Point(90, 143);
            this.txtLineLength.Name = "txtLineLength";
            this.txtLineLength.Size = new System.Drawing.Size(120, 20);
            this.txtLineLength.TabIndex = 8;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(12, 172);
            this.label10.Name = "label10";
            this.label10.Text = "Comment";
            // 
            // txtComments
            // 
            this.txtComments.Location = new System.Drawing.Point(90, 169);
            this.txtComments.Multiline = true;
            this.txtComments.Name = "txtComments";
            this.txtComments.Size = new System.Drawing.Size(330, 50);
            this.txtComments.TabIndex = 9;
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(264, 232);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 10;
            this.btnOK.Text = "OK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(345, 232);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 11;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // LogEntry
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(434, 267);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.txtDate);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.txtTime);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.txtFileName);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.txtFilePath);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.txtFileSize);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.txtNoLines);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.cbType);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.cbDelimiter);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.txtLineLength);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.txtComments);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "LogEntry";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Log Entry";
            this.VisibleChanged += new System.EventHandler(this.LogEntry_VisibleChanged);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
