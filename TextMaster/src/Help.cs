/*
 * Shows the help text in one read-only, vertically scrolling text box that fills the form and is
 * skipped by Tab. The lines are set once in InitializeComponent, and StartPosition Manual leaves
 * the form's place on screen to the caller.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace TextMaster
{
    /// <summary>
    /// The help window Form1 places beside its tabs: what each part of the program does.
    /// Declared here so that "new Help()" in Form1 means this form, not System.Windows.Forms.Help.
    /// </summary>
    public class Help : Form
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.TextBox txtText;

        public Help()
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

        private void InitializeComponent()
        {
            this.txtText = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // txtText
            // 
            this.txtText.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtText.BackColor = System.Drawing.SystemColors.Window;
            this.txtText.Location = new System.Drawing.Point(12, 12);
            this.txtText.Multiline = true;
            this.txtText.Name = "txtText";
            this.txtText.ReadOnly = true;
            this.txtText.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtText.Size = new System.Drawing.Size(396, 576);
            this.txtText.TabStop = false;
            this.txtText.Lines = new string[] {
            "TEXTMASTER HELP",
            "",
            "TextMaster checks and handles text files with one record per line: fixed-width files (every line the same length) and delimited files (fields separated by a TAB, comma, semicolon, pipe or another character).",
            "",
            "CHECK",
            "Choose a file with the \"...\" button. TextMaster asks whether to check it, works out whether it is fixed-width or delimited and which delimiter it uses, and then shows:",
            "- the length of the first, middle and last lines (for a delimited file, their number of fields), or \"Variable\" when the lines differ;",
            "- how many lines have each length or number of fields;",
            "- the size and dates of the file;",
            "- the first 100 lines.",
            "Cancel on the toolbar stops a long check. Execution Priority sets the priority of checks, exports and queries.",
            "",
            "EXPORT",
            "Writes lines of the checked file to an output file: in order from a given line, a random number of lines, or a random percentage of them. The lines can be limited to those of a given length (or number of fields), or to those of any other length, and can start with their line number. The output file is overwritten or appended to.",
            "",
            "LOG",
            "A log is an XML file with a name, kept in a folder you choose. Type a name and a folder in a new row of the log list to create one. Add to Log records the checked file in the selected log: name, folder, size, type, delimiter, number of lines, line length and a comment. Entries can be deleted, and a log can be exported to a delimited text file.",
            "",
            "PROFILE",
            "A profile is a list of file descriptions: extension, how the name starts or what it contains, type, delimiter, line length, least and most number of lines, a connection template and a query. Add to Profile makes an entry from the checked file. Search Profile lists the entries that match the checked file; from that list a template can be applied to the file, which writes its connection.",
            "",
            "CONNECTIONS AND TEMPLATES",
            "A connection (.tmc) describes the fields of one text file. The connection wizard defines the fields of a fixed-width file (name, start, end, length) or of a delimited file (names, taken from the first line, typed or pasted from the clipboard) and saves the connection. A template (.tmt) is a connection without a file: it is saved from the wizard, applied to other files of the same layout, imported, exported and deleted.",
            "",
            "QUERY",
            "The query window runs TMQL statements over connections, for example",
            "    select * from C:\\Data\\people.tmc",
            "SELECT shows rows; UPDATE, INSERT, DELETE and the TM commands change files. Queries can be saved and opened again.",
            "",
            "LOAD TEST DATA",
            "Copies the sample files into a folder you choose and writes a connection for each file there."};
            // 
            // Help
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(420, 600);
            this.Controls.Add(this.txtText);
            this.Name = "Help";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "TextMaster Help";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
