using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace TextMaster
{
    /// <summary>
    /// Frequently asked questions.
    /// </summary>
    public class OnLineHelp : Form
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.TextBox txtText;
        private System.Windows.Forms.Button btnClose;

        public OnLineHelp()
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

        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void InitializeComponent()
        {
            this.txtText = new System.Windows.Forms.TextBox();
            this.btnClose = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // txtText
            // 
            this.txtText.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.txtText.BackColor = System.Drawing.SystemColors.Window;
            this.txtText.Location = new System.Drawing.Point(12, 12);
            this.txtText.Multiline = true;
            this.txtText.Name = "txtText";
            this.txtText.ReadOnly = true;
            this.txtText.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtText.Size = new System.Drawing.Size(576, 401);
            this.txtText.TabStop = false;
            this.txtText.Lines = new string[] {
            "Which files can TextMaster read?",
            "Plain text files with one record per line, either fixed-width or delimited by a TAB, comma, semicolon, pipe or another single character.",
            "",
            "Why is the line length \"Variable\"?",
            "The lines of the file have different lengths (for a delimited file, different numbers of fields). Profile search needs a file whose lines all have the same length.",
            "",
            "Why is a log or profile entry refused?",
            "A log or profile must be selected, its file must exist, and the file to record must have been checked first.",
            "",
            "Where are my logs, profiles, templates and queries kept?",
            "Logs and profiles are kept in the folders you gave them. The lists of logs and profiles and the Connection, Template and Query folders are in TextMaster's folder under your user application data.",
            "",
            "What is the difference between a connection and a template?",
            "A connection (.tmc) points at one data file. A template (.tmt) holds only the field layout, so it can be applied to any file with that layout.",
            "",
            "Can a check be stopped?",
            "Yes, with Cancel on the toolbar.",
            "",
            "How long can TextMaster be evaluated?",
            "For 30 days from installation. After that a registration key is needed; Registration in the Help menu shows whether this copy is registered."};
            // 
            // btnClose
            // 
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClose.Location = new System.Drawing.Point(513, 425);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 0;
            this.btnClose.Text = "Close";
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // OnLineHelp
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(600, 460);
            this.Controls.Add(this.txtText);
            this.Controls.Add(this.btnClose);
            this.Name = "OnLineHelp";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "TextMaster FAQ";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
