/*
 * Runs a three-step wizard that describes a text file's layout and saves it as a connection
 * profile: pick a source file, define its fields as fixed-width rows (name, start, end, length) or
 * delimited names with delimiter, quote and header-line settings, then save as a .tmc connection
 * or a .tmt template. The two layouts live in separate DataTables, shown one at a time through
 * DataViews in a single grid that ActiveStep rebinds, resizes and pairs with the matching
 * clipboard menu. Saving copies the active table into INConnection's field array and calls
 * SaveProfile. OpenConnection, FillFields and template application go the other way, writing
 * profile values into the tables and controls. The Internal flag and the LoadConnection string
 * keep control-change handlers from re-analysing the file or reloading names while code fills the
 * form.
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
    /// Steps are revealed by showing group boxes and growing the form height, so the wizard has no
    /// page navigation of its own.
    /// </summary>
    public class WizardConnection : Form
    {
        /// <summary>
        /// Designer container that owns the tooltip and both context menus; Dispose releases it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.OpenFileDialog openFileDialog;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.RadioButton rbDelimited;
        private System.Windows.Forms.RadioButton rbFix;
        private System.Windows.Forms.GroupBox gbStep1;
        private System.Windows.Forms.GroupBox gbStep2;
        private BoundDataGridView dataGridViewFields;
        private System.Windows.Forms.GroupBox gbStep3;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox txtConnectionFileName;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ComboBox comboBoxDelimiter;
        private System.Windows.Forms.GroupBox gbDelimited;
        private System.Windows.Forms.CheckBox cbSkipFirstLine;
        private System.Windows.Forms.Button button3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.ComboBox comboBoxQuote;
        private System.Windows.Forms.SaveFileDialog saveFileDialog;
        private System.Windows.Forms.Button btnSaveAsTemplate;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.SaveFileDialog saveFileDialogTemplate;
        private System.Windows.Forms.Button btnTemplate;
        private System.Windows.Forms.OpenFileDialog openTemplateDialog;
        private System.Windows.Forms.ContextMenuStrip contextMenuStripFixCutPaste;
        private System.Windows.Forms.ToolStripMenuItem cutNamesOnlyToolStripMenuItem;
        private System.Windows.Forms.ContextMenuStrip contextMenuStripDelimitedCutPaste;
        private System.Windows.Forms.ToolStripMenuItem pasteToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem cutToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem pasteToolStripMenuItem1;
        /// <summary>
        /// Public so a caller can read the chosen source path; writing it while Internal is true
        /// fires txtFileName_TextChanged and expands the form to step 2.
        /// </summary>
        public System.Windows.Forms.TextBox txtFileName;

        /// <summary>
        /// Profile path the Load handler opens when non-empty. While it is non-empty,
        /// FileNameChange and cbSkipFirstLine_CheckedChanged return at once; OpenConnection and
        /// FillFields set it back to "" when they finish without error.
        /// </summary>
        public string LoadConnection = "";
        /// <summary>
        /// Fixed-width rows with four text columns in the order Name, Start, End, Length. Saving,
        /// copying and template loading index them by position 0 to 3, so that order must not
        /// change.
        /// </summary>
        DataTable dtFixFields = new DataTable();
        /// <summary>
        /// Delimited rows with one text column, Name.
        /// </summary>
        DataTable dtDelimitedFields = new DataTable();
        /// <summary>
        /// Scratch row shared by every method that builds or reads table rows; it holds nothing
        /// between calls.
        /// </summary>
        DataRow myRow;
        DataColumn myColumn;
        /// <summary>
        /// Views bound to the grid; btnTemplate_Click replaces them with new views over the same
        /// tables.
        /// </summary>
        DataView dvFixFields;
        DataView dvDelimitedFields;
        /// <summary>
        /// Profile that btnSave_Click and SaveTemplate fill and save, and that LoadDelimitedFields
        /// uses to read field names from the source file. OpenConnection and btnTemplate_Click load
        /// into their own local instances instead.
        /// </summary>
        NorreLix.TMConnection INConnection = new NorreLix.TMConnection();
        NorreLix.TMConnection OUTConnection = new NorreLix.TMConnection();
        NorreLix.TMap AAMap = new NorreLix.TMap();
        /// <summary>
        /// Folder for the template dialogs. Empty means Application.UserAppDataPath plus
        /// "\Template\"; otherwise a backslash is appended when missing, so "C:\tpl" becomes
        /// "C:\tpl\".
        /// </summary>
        public string TemplatePath = "";
        /// <summary>
        /// True while control-change handlers may react. FillFields sets it false before the form
        /// loads, the Load handler then skips its own setup and sets it back to true, and
        /// btnTemplate_Click drops it briefly around ticking cbSkipFirstLine.
        /// </summary>
        public bool Internal = true;
        /// <summary>
        /// Query left for the caller after the form closes: "" unless the user chose to view data
        /// after a save, then "select * from " plus the connection file name.
        /// </summary>
        public string ExecuteQuery = "";
        public WizardConnection()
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
        /// Designer layout. Fix is the default type, the Apply Template button starts hidden, the
        /// grid starts with the fixed-width context menu, and the Save and Close buttons are the
        /// form's accept and cancel buttons, so Enter saves and Esc closes.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WizardConnection));
            this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.txtFileName = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.rbDelimited = new System.Windows.Forms.RadioButton();
            this.rbFix = new System.Windows.Forms.RadioButton();
            this.gbStep1 = new System.Windows.Forms.GroupBox();
            this.btnTemplate = new System.Windows.Forms.Button();
            this.button1 = new System.Windows.Forms.Button();
            this.gbStep2 = new System.Windows.Forms.GroupBox();
            this.gbDelimited = new System.Windows.Forms.GroupBox();
            this.comboBoxQuote = new System.Windows.Forms.ComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this.button3 = new System.Windows.Forms.Button();
            this.cbSkipFirstLine = new System.Windows.Forms.CheckBox();
            this.label3 = new System.Windows.Forms.Label();
            this.comboBoxDelimiter = new System.Windows.Forms.ComboBox();
            this.dataGridViewFields = new BoundDataGridView();
            this.contextMenuStripFixCutPaste = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.cutNamesOnlyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pasteToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.gbStep3 = new System.Windows.Forms.GroupBox();
            this.btnSaveAsTemplate = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnSave = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.txtConnectionFileName = new System.Windows.Forms.TextBox();
            this.button2 = new System.Windows.Forms.Button();
            this.saveFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.saveFileDialogTemplate = new System.Windows.Forms.SaveFileDialog();
            this.openTemplateDialog = new System.Windows.Forms.OpenFileDialog();
            this.contextMenuStripDelimitedCutPaste = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.cutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pasteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.groupBox1.SuspendLayout();
            this.gbStep1.SuspendLayout();
            this.gbStep2.SuspendLayout();
            this.gbDelimited.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewFields)).BeginInit();
            this.contextMenuStripFixCutPaste.SuspendLayout();
            this.gbStep3.SuspendLayout();
            this.contextMenuStripDelimitedCutPaste.SuspendLayout();
            this.SuspendLayout();
            // 
            // openFileDialog
            // 
            this.openFileDialog.FileName = "openFileDialog1";
            this.openFileDialog.Title = "Open Text Master Connection";
            // 
            // txtFileName
            // 
            this.txtFileName.Location = new System.Drawing.Point(100, 28);
            this.txtFileName.Name = "txtFileName";
            this.txtFileName.Size = new System.Drawing.Size(266, 20);
            this.txtFileName.TabIndex = 1;
            this.toolTip1.SetToolTip(this.txtFileName, "File name to create connection for and / or use as a base for connection template");
            this.txtFileName.TextChanged += new System.EventHandler(this.txtFileName_TextChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(6, 31);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(54, 13);
            this.label1.TabIndex = 2;
            this.label1.Text = "File Name";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.rbDelimited);
            this.groupBox1.Controls.Add(this.rbFix);
            this.groupBox1.Location = new System.Drawing.Point(9, 52);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(211, 37);
            this.groupBox1.TabIndex = 3;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "File Type";
            // 
            // rbDelimited
            // 
            this.rbDelimited.AutoSize = true;
            this.rbDelimited.Location = new System.Drawing.Point(125, 14);
            this.rbDelimited.Name = "rbDelimited";
            this.rbDelimited.Size = new System.Drawing.Size(68, 17);
            this.rbDelimited.TabIndex = 1;
            this.rbDelimited.Text = "Delimited";
            this.toolTip1.SetToolTip(this.rbDelimited, "File type is DELIMITED");
            this.rbDelimited.UseVisualStyleBackColor = true;
            this.rbDelimited.CheckedChanged += new System.EventHandler(this.rbDelimited_CheckedChanged);
            // 
            // rbFix
            // 
            this.rbFix.AutoSize = true;
            this.rbFix.Checked = true;
            this.rbFix.Location = new System.Drawing.Point(67, 14);
            this.rbFix.Name = "rbFix";
            this.rbFix.Size = new System.Drawing.Size(38, 17);
            this.rbFix.TabIndex = 0;
            this.rbFix.TabStop = true;
            this.rbFix.Text = "Fix";
            this.toolTip1.SetToolTip(this.rbFix, "File type is FIX");
            this.rbFix.UseVisualStyleBackColor = true;
            this.rbFix.CheckedChanged += new System.EventHandler(this.rbFix_CheckedChanged);
            // 
            // gbStep1
            // 
            this.gbStep1.Controls.Add(this.btnTemplate);
            this.gbStep1.Controls.Add(this.label1);
            this.gbStep1.Controls.Add(this.groupBox1);
            this.gbStep1.Controls.Add(this.button1);
            this.gbStep1.Controls.Add(this.txtFileName);
            this.gbStep1.Location = new System.Drawing.Point(12, 12);
            this.gbStep1.Name = "gbStep1";
            this.gbStep1.Size = new System.Drawing.Size(372, 100);
            this.gbStep1.TabIndex = 4;
            this.gbStep1.TabStop = false;
            this.gbStep1.Text = "STEP 1 - Select File";
            // 
            // btnTemplate
            // 
            this.btnTemplate.Location = new System.Drawing.Point(258, 60);
            this.btnTemplate.Name = "btnTemplate";
            this.btnTemplate.Size = new System.Drawing.Size(108, 23);
            this.btnTemplate.TabIndex = 4;
            this.btnTemplate.Text = "Apply Template";
            this.btnTemplate.UseVisualStyleBackColor = true;
            this.btnTemplate.Visible = false;
            this.btnTemplate.Click += new System.EventHandler(this.btnTemplate_Click);
            // 
            // button1
            // 
            this.button1.Image = global::TextMaster.Properties.Resources.filesys_16_hot;
            this.button1.Location = new System.Drawing.Point(76, 27);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(25, 23);
            this.button1.TabIndex = 0;
            this.button1.Text = "...";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // gbStep2
            // 
            this.gbStep2.Controls.Add(this.gbDelimited);
            this.gbStep2.Controls.Add(this.dataGridViewFields);
            this.gbStep2.Location = new System.Drawing.Point(12, 130);
            this.gbStep2.Name = "gbStep2";
            this.gbStep2.Size = new System.Drawing.Size(372, 148);
            this.gbStep2.TabIndex = 5;
            this.gbStep2.TabStop = false;
            this.gbStep2.Text = "STEP 2 - Define Fields";
            // 
            // gbDelimited
            // 
            this.gbDelimited.Controls.Add(this.comboBoxQuote);
            this.gbDelimited.Controls.Add(this.label4);
            this.gbDelimited.Controls.Add(this.button3);
            this.gbDelimited.Controls.Add(this.cbSkipFirstLine);
            this.gbDelimited.Controls.Add(this.label3);
            this.gbDelimited.Controls.Add(this.comboBoxDelimiter);
            this.gbDelimited.Location = new System.Drawing.Point(227, 19);
            this.gbDelimited.Name = "gbDelimited";
            this.gbDelimited.Size = new System.Drawing.Size(139, 119);
            this.gbDelimited.TabIndex = 3;
            this.gbDelimited.TabStop = false;
            // 
            // comboBoxQuote
            // 
            this.comboBoxQuote.FormattingEnabled = true;
            this.comboBoxQuote.Items.AddRange(new object[] {
            "None",
            "Single",
            "Double"});
            this.comboBoxQuote.Location = new System.Drawing.Point(59, 41);
            this.comboBoxQuote.Name = "comboBoxQuote";
            this.comboBoxQuote.Size = new System.Drawing.Size(74, 21);
            this.comboBoxQuote.TabIndex = 6;
            this.toolTip1.SetToolTip(this.comboBoxQuote, "Field quote");
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(6, 41);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(36, 13);
            this.label4.TabIndex = 5;
            this.label4.Text = "Quote";
            // 
            // button3
            // 
            this.button3.Location = new System.Drawing.Point(31, 90);
            this.button3.Name = "button3";
            this.button3.Size = new System.Drawing.Size(102, 23);
            this.button3.TabIndex = 4;
            this.button3.Text = "Load Field Names";
            this.toolTip1.SetToolTip(this.button3, "Load field names from the first line (if Skip First Line check box is checked) or auto create field names if (check box not checked)");
            this.button3.UseVisualStyleBackColor = true;
            this.button3.Click += new System.EventHandler(this.button3_Click);
            // 
            // cbSkipFirstLine
            // 
            this.cbSkipFirstLine.AutoSize = true;
            this.cbSkipFirstLine.Location = new System.Drawing.Point(6, 67);
            this.cbSkipFirstLine.Name = "cbSkipFirstLine";
            this.cbSkipFirstLine.Size = new System.Drawing.Size(134, 17);
            this.cbSkipFirstLine.TabIndex = 3;
            this.cbSkipFirstLine.Text = "Skip First Line (Names)";
            this.toolTip1.SetToolTip(this.cbSkipFirstLine, "First line in the selected file contains field names in the first line");
            this.cbSkipFirstLine.UseVisualStyleBackColor = true;
            this.cbSkipFirstLine.CheckedChanged += new System.EventHandler(this.cbSkipFirstLine_CheckedChanged);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(6, 16);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(47, 13);
            this.label3.TabIndex = 2;
            this.label3.Text = "Delimiter";
            // 
            // comboBoxDelimiter
            // 
            this.comboBoxDelimiter.FormattingEnabled = true;
            this.comboBoxDelimiter.Items.AddRange(new object[] {
            "TAB",
            "Comma (,)",
            "Semicolumn (;)",
            "Pipe (|)"});
            this.comboBoxDelimiter.Location = new System.Drawing.Point(59, 13);
            this.comboBoxDelimiter.Name = "comboBoxDelimiter";
            this.comboBoxDelimiter.Size = new System.Drawing.Size(74, 21);
            this.comboBoxDelimiter.TabIndex = 1;
            this.toolTip1.SetToolTip(this.comboBoxDelimiter, "Field delimiter");
            // 
            // dataGridViewFields
            // 
            this.dataGridViewFields.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewFields.ContextMenuStrip = this.contextMenuStripFixCutPaste;
            this.dataGridViewFields.Location = new System.Drawing.Point(9, 23);
            this.dataGridViewFields.Name = "dataGridViewFields";
            this.dataGridViewFields.RowHeadersVisible = false;
            this.dataGridViewFields.Size = new System.Drawing.Size(211, 119);
            this.dataGridViewFields.TabIndex = 0;
            this.toolTip1.SetToolTip(this.dataGridViewFields, "Fileds within selected file");
            this.dataGridViewFields.RowEnter += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewFields_RowEnter);
            this.dataGridViewFields.Leave += new System.EventHandler(this.dataGridViewFields_Leave);
            this.dataGridViewFields.CellEnter += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewFields_CellEnter);
            this.dataGridViewFields.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewFields_CellContentClick);
            // 
            // contextMenuStripFixCutPaste
            // 
            this.contextMenuStripFixCutPaste.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cutNamesOnlyToolStripMenuItem,
            this.pasteToolStripMenuItem1});
            this.contextMenuStripFixCutPaste.Name = "contextMenuStripFixCutPaste";
            this.contextMenuStripFixCutPaste.Size = new System.Drawing.Size(177, 48);
            this.contextMenuStripFixCutPaste.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStripFixCutPaste_Opening);
            // 
            // cutNamesOnlyToolStripMenuItem
            // 
            this.cutNamesOnlyToolStripMenuItem.Name = "cutNamesOnlyToolStripMenuItem";
            this.cutNamesOnlyToolStripMenuItem.Size = new System.Drawing.Size(176, 22);
            this.cutNamesOnlyToolStripMenuItem.Text = "Copy To Clipboard";
            this.cutNamesOnlyToolStripMenuItem.Click += new System.EventHandler(this.cutNamesOnlyToolStripMenuItem_Click);
            // 
            // pasteToolStripMenuItem1
            // 
            this.pasteToolStripMenuItem1.Name = "pasteToolStripMenuItem1";
            this.pasteToolStripMenuItem1.Size = new System.Drawing.Size(176, 22);
            this.pasteToolStripMenuItem1.Text = "Paste From Clipboard";
            this.pasteToolStripMenuItem1.Click += new System.EventHandler(this.pasteToolStripMenuItem1_Click);
            // 
            // gbStep3
            // 
            this.gbStep3.Controls.Add(this.btnSaveAsTemplate);
            this.gbStep3.Controls.Add(this.btnCancel);
            this.gbStep3.Controls.Add(this.btnSave);
            this.gbStep3.Controls.Add(this.label2);
            this.gbStep3.Controls.Add(this.txtConnectionFileName);
            this.gbStep3.Controls.Add(this.button2);
            this.gbStep3.Location = new System.Drawing.Point(12, 284);
            this.gbStep3.Name = "gbStep3";
            this.gbStep3.Size = new System.Drawing.Size(372, 75);
            this.gbStep3.TabIndex = 6;
            this.gbStep3.TabStop = false;
            this.gbStep3.Text = "STEP 3 - Save Connection ";
            // 
            // btnSaveAsTemplate
            // 
            this.btnSaveAsTemplate.Location = new System.Drawing.Point(123, 45);
            this.btnSaveAsTemplate.Name = "btnSaveAsTemplate";
            this.btnSaveAsTemplate.Size = new System.Drawing.Size(97, 23);
            this.btnSaveAsTemplate.TabIndex = 5;
            this.btnSaveAsTemplate.Text = "Create Template";
            this.toolTip1.SetToolTip(this.btnSaveAsTemplate, "Create template based on connection details ");
            this.btnSaveAsTemplate.UseVisualStyleBackColor = true;
            this.btnSaveAsTemplate.Click += new System.EventHandler(this.btnSaveAsTemplate_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(296, 45);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 4;
            this.btnCancel.Text = "Close";
            this.toolTip1.SetToolTip(this.btnCancel, "Close connection wizard");
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnSave
            // 
            this.btnSave.Location = new System.Drawing.Point(222, 45);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(75, 23);
            this.btnSave.TabIndex = 3;
            this.btnSave.Text = "Save";
            this.toolTip1.SetToolTip(this.btnSave, "Save connection");
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(6, 24);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(35, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = "Name";
            // 
            // txtConnectionFileName
            // 
            this.txtConnectionFileName.Location = new System.Drawing.Point(100, 20);
            this.txtConnectionFileName.Name = "txtConnectionFileName";
            this.txtConnectionFileName.Size = new System.Drawing.Size(266, 20);
            this.txtConnectionFileName.TabIndex = 1;
            this.toolTip1.SetToolTip(this.txtConnectionFileName, "Connection file name");
            // 
            // button2
            // 
            this.button2.Image = global::TextMaster.Properties.Resources.filesys_16_hot;
            this.button2.Location = new System.Drawing.Point(75, 19);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(25, 23);
            this.button2.TabIndex = 0;
            this.button2.Text = "...";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // saveFileDialog
            // 
            this.saveFileDialog.Title = "Save Text Master Connection";
            // 
            // saveFileDialogTemplate
            // 
            this.saveFileDialogTemplate.Title = "Save Text Master Connection Template";
            // 
            // openTemplateDialog
            // 
            this.openTemplateDialog.Filter = "Text Master Template|*.tmt";
            this.openTemplateDialog.Title = "Select Template";
            // 
            // contextMenuStripDelimitedCutPaste
            // 
            this.contextMenuStripDelimitedCutPaste.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cutToolStripMenuItem,
            this.pasteToolStripMenuItem});
            this.contextMenuStripDelimitedCutPaste.Name = "contextMenuStripDelimitedCutPaste";
            this.contextMenuStripDelimitedCutPaste.Size = new System.Drawing.Size(173, 48);
            // 
            // cutToolStripMenuItem
            // 
            this.cutToolStripMenuItem.Name = "cutToolStripMenuItem";
            this.cutToolStripMenuItem.Size = new System.Drawing.Size(172, 22);
            this.cutToolStripMenuItem.Text = "Copy To Clipboard";
            this.cutToolStripMenuItem.Click += new System.EventHandler(this.cutToolStripMenuItem_Click);
            // 
            // pasteToolStripMenuItem
            // 
            this.pasteToolStripMenuItem.Name = "pasteToolStripMenuItem";
            this.pasteToolStripMenuItem.Size = new System.Drawing.Size(172, 22);
            this.pasteToolStripMenuItem.Text = "Paste From Clipboad";
            this.pasteToolStripMenuItem.Click += new System.EventHandler(this.pasteToolStripMenuItem_Click);
            // 
            // WizardConnection
            // 
            this.AcceptButton = this.btnSave;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(396, 371);
            this.Controls.Add(this.gbStep3);
            this.Controls.Add(this.gbStep2);
            this.Controls.Add(this.gbStep1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "WizardConnection";
            this.Text = "Connection Wizard";
            this.Load += new System.EventHandler(this.WizardConnection_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.gbStep1.ResumeLayout(false);
            this.gbStep1.PerformLayout();
            this.gbStep2.ResumeLayout(false);
            this.gbDelimited.ResumeLayout(false);
            this.gbDelimited.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewFields)).EndInit();
            this.contextMenuStripFixCutPaste.ResumeLayout(false);
            this.gbStep3.ResumeLayout(false);
            this.gbStep3.PerformLayout();
            this.contextMenuStripDelimitedCutPaste.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Browse for the source file, then analyse it and open step 2.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            // Clearing the name and resetting filter and title keeps an earlier selection from
            // being preselected in the shared dialog.
            openFileDialog.FileName = "";
            openFileDialog.Filter = "All|*.*";
            openFileDialog.Title = "Select File";
            if (openFileDialog.ShowDialog() != DialogResult.Cancel)
            {
                // Setting the text fires txtFileName_TextChanged, which already runs ActiveStep(2)
                // while Internal is true, but only when the text actually changes.
                txtFileName.Text = openFileDialog.FileName;               
                // Detection here may flip the type radio buttons, whose handlers rebind the grid
                // again.
                FileNameChange();
                if (txtFileName.Text.Trim() != "")
                {
                    // A final ActiveStep(2) makes the grid match whatever type FileNameChange
                    // chose, including when the same file was picked again and no TextChanged
                    // event fired.
                    ActiveStep(2);
                }
            }
        }

        /// <summary>
        /// Builds the field tables and collapses to step 1, unless FillFields already prepared the
        /// form, then opens LoadConnection if one was given.
        /// </summary>
        private void WizardConnection_Load(object sender, EventArgs e)
        {
            // When FillFields ran first, Internal is false and the columns already exist; adding a
            // second "Name" column would throw DuplicateNameException.
            if (Internal)
            {
                //define columns for data tables
                myColumn = new DataColumn();
                // Every column, Start, End and Length included, holds strings; btnSave_Click and
                // SaveTemplate convert them with Convert.ToInt32, so grid edits are not checked as
                // numbers here.
                myColumn.DataType = System.Type.GetType("System.String");
                myColumn.ReadOnly = false;
                myColumn.ColumnName = "Name";
                dtFixFields.Columns.Add(myColumn);

                myColumn = new DataColumn();
                myColumn.DataType = System.Type.GetType("System.String");
                myColumn.ReadOnly = false;
                myColumn.ColumnName = "Name";
                dtDelimitedFields.Columns.Add(myColumn);

                myColumn = new DataColumn();
                myColumn.DataType = System.Type.GetType("System.String");
                myColumn.ReadOnly = false;
                myColumn.ColumnName = "Start";
                dtFixFields.Columns.Add(myColumn);

                myColumn = new DataColumn();
                myColumn.DataType = System.Type.GetType("System.String");
                myColumn.ReadOnly = false;
                myColumn.ColumnName = "End";
                dtFixFields.Columns.Add(myColumn);

                myColumn = new DataColumn();
                myColumn.DataType = System.Type.GetType("System.String");
                myColumn.ReadOnly = false;
                myColumn.ColumnName = "Length";
                dtFixFields.Columns.Add(myColumn);

                // The grid binds to these views, so ActiveStep(2) must not run before they exist.
                dvFixFields = new DataView(dtFixFields);
                dvDelimitedFields = new DataView(dtDelimitedFields);
                ActiveStep(1);
            }
            // Internal is still part of this test, so a caller that used FillFields does not also
            // get a profile loaded.
            if (LoadConnection.Trim() != "" && Internal)
            {
                OpenConnection(LoadConnection);
            }
            // From here on, user edits to the controls trigger their handlers in both setup paths.
            Internal = true;
        }

        /// <summary>
        /// Shows the group boxes for a step and sets the form height: 140 for step 1, 320 for step
        /// 2, 405 for step 3. Step 2 also hides step 3, so any type or file change collapses the
        /// save section until a grid event or field load shows it again.
        /// </summary>
        private void ActiveStep(int StepID)
        {
            switch (StepID)
            {
                case 1:
                    gbStep2.Visible = false;
                    gbStep3.Visible = false;
                    this.Height = 140;
                    break;
                // Rebinding needs the fixed table's four columns to exist, since the widths below
                // index Columns[0] to Columns[3].
                case 2:
                    gbStep2.Visible = true;
                    btnTemplate.Visible = true;
                    //have to reset columns with wide when dataview different
                    if (rbFix.Checked)
                    {
                        gbDelimited.Visible = false;
                        dataGridViewFields.DataSource = dvFixFields;
                        // Fixed layout fills the group box less 20: Name gets half of the width
                        // less 4 and the other three columns a sixth each, so a 352 grid gives
                        // 174, 58, 58 and 58.
                        dataGridViewFields.Width = gbStep2.Width - 20;
                        // Setting these widths after DataSource is assigned matters because the
                        // grid builds its columns from the newly bound view.
                        dataGridViewFields.Columns[0].Width = (dataGridViewFields.Width - 4) / 2;
                        dataGridViewFields.Columns[1].Width = (dataGridViewFields.Width - 4) / 6;
                        dataGridViewFields.Columns[2].Width = (dataGridViewFields.Width - 4) / 6;
                        dataGridViewFields.Columns[3].Width = (dataGridViewFields.Width - 4) / 6;
                        dataGridViewFields.ContextMenuStrip = contextMenuStripFixCutPaste;
                    }
                    else
                    {
                        // Delimited layout leaves room for the delimiter settings box, so the grid
                        // stays 211 wide with one 207-wide Name column.
                        gbDelimited.Visible = true;                        
                        dataGridViewFields.DataSource = dvDelimitedFields;
                        dataGridViewFields.Width = 211;
                        dataGridViewFields.Columns[0].Width = dataGridViewFields.Width - 4;
                        dataGridViewFields.ContextMenuStrip = contextMenuStripDelimitedCutPaste;
                    }
                    gbStep3.Visible = false;
                    // The connection name is only filled in when empty, so a name the user typed
                    // or browsed to is kept. It is the path with its extension changed to ".tmc",
                    // e.g. "C:\data\in.txt" gives "C:\data\in.tmc"; a dot in a folder name is no
                    // extension.
                    if (txtConnectionFileName.Text.Trim() == "")
                    {
                        if (System.IO.Path.HasExtension(txtFileName.Text))
                        {
                            txtConnectionFileName.Text = System.IO.Path.ChangeExtension(txtFileName.Text, ".tmc");
                        }
                        else
                        {
                            txtConnectionFileName.Text = txtFileName.Text + ".tmc";
                        }
                    }
                    this.Height = 320;
                    break;
                // Step 3 hides Apply Template; FillFields shows it again after calling this.
                case 3:
                    btnTemplate.Visible = false;
                    gbStep3.Visible = true;
                    this.Height = 405;
                    break;
                default:
                    break;
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Any edit to the path, typing included, expands to step 2 but does not analyse the file;
        /// only browsing runs FileNameChange.
        /// </summary>
        private void txtFileName_TextChanged(object sender, EventArgs e)
        {
            //move to next available step 
            if (!Internal)
            {
                return;
            }
            ActiveStep(2);            
        }

        /// <summary>
        /// Toggling the type fires both radio handlers, one for the unchecked button and one for
        /// the checked, so ActiveStep(2) runs twice and the second call binds the newly selected
        /// view.
        /// </summary>
        private void rbFix_CheckedChanged(object sender, EventArgs e)
        {            
            //move to next available step
            if (txtFileName.Text.Trim() != "" && Internal)
            {
                ActiveStep(2);
            }
        }

        private void rbDelimited_CheckedChanged(object sender, EventArgs e)
        {
            //move to next available step
            if (txtFileName.Text.Trim() != "" && Internal)
            {
                ActiveStep(2);
            }
        }

        /// <summary>
        /// Uses FileStats to guess the file type and delimiter and sets the type, delimiter and
        /// quote controls to match. Field rows are not added here; delimited names come from Load
        /// Field Names or the Skip First Line box.
        /// </summary>
        private void FileNameChange()
        {
            // Returns while a profile or a caller's settings are being applied, so those values
            // are not replaced by detection.
            if (LoadConnection.Trim() != "" || !Internal)
            {
                return;
            }
            //when file name is selected - need to try to dermin the filetype and fields
            if (txtFileName.Text.Trim() == "")
            {
                MessageBox.Show("File not selected. Please select file name to create connection for.", "File Name Empty", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            // Errors from reading the file are shown in a message box and leave the controls as
            // they were up to that point.
            try
            {
                FileStats INStats = new FileStats();
                INStats.ProcessFile(txtFileName.Text);
                //fills in defined fields
                if (INStats.FileType == "FIX")
                {
                    // Any FileType other than exactly "FIX" is treated as delimited.
                    rbFix.Select();
                    rbFix.Checked = true;
                }
                else
                {
                    rbDelimited.Select();
                    rbDelimited.Checked = true;
                    // Maps the detected delimiter to the combo's item order: tab 0, comma 1,
                    // semicolon 2, pipe 3. Anything else clears the combo text, which keeps step 3
                    // hidden until a delimiter is chosen.
                    switch (Convert.ToString(INStats.Delimiter)) {
                        case "\t":
                            comboBoxDelimiter.SelectedIndex = 0;
                            break;
                        case ",":
                            comboBoxDelimiter.SelectedIndex = 1;
                            break;
                        case ";":
                            comboBoxDelimiter.SelectedIndex = 2;
                            break;
                        case "|":
                            comboBoxDelimiter.SelectedIndex = 3;
                            break;
                        default:
                            comboBoxDelimiter.Text = "";
                            break;
                    }                 
                    // Quote starts as None (index 0), so a detected delimited file meets the
                    // non-empty quote test in dataGridViewFields_Leave.
                    comboBoxQuote.SelectedIndex = 0;
                }
                // Records the source path on the profile object now; btnSave_Click and
                // LoadDelimitedFields set it again before use.
                INConnection.ConnectionString = txtFileName.Text;
            }
            catch (Exception er)
            {
                MessageBox.Show(er.Message);
            }
        
        }

        private void cbQuote_SelectedIndexChanged(object sender, EventArgs e)
        {
            
        }

        /// <summary>
        /// Load Field Names button: reads names from the source file with the current delimiter,
        /// quote and header settings.
        /// </summary>
        private void button3_Click(object sender, EventArgs e)
        {
            LoadDelimitedFields();          
                       
        }

        /// <summary>
        /// When focus leaves the grid, opens step 3 once the active table has rows.
        /// </summary>
        private void dataGridViewFields_Leave(object sender, EventArgs e)
        {
            if (rbFix.Checked)
            {
                if (dtFixFields.Rows.Count > 0)
                {
                    ActiveStep(3);
                }
            }
            else
            {
                // Delimited files also need a delimiter and a quote in the combos, because
                // btnSave_Click saves those texts as they stand.
                if (dtDelimitedFields.Rows.Count > 0 && comboBoxDelimiter.Text.Trim() != "" && comboBoxQuote.Text.Trim() != "")
                {
                    ActiveStep(3);
                }
            }
        }

        /// <summary>
        /// Browse for where to save the connection profile; the text box keeps its value if the
        /// dialog is cancelled.
        /// </summary>
        private void button2_Click(object sender, EventArgs e)
        {
            //save file name selection
            if (txtConnectionFileName.Text.Trim() != "")
            {
                // Starts the dialog at the name derived in ActiveStep(2) or typed by the user.
                saveFileDialog.FileName = txtConnectionFileName.Text.Trim();
            }
            saveFileDialog.Filter = "Text Master Connection|*.tmc";
            if (saveFileDialog.ShowDialog() != DialogResult.Cancel)
            {
                txtConnectionFileName.Text = saveFileDialog.FileName;
            }
        }

        /// <summary>
        /// Copies the active table into INConnection and saves it to the connection name. Any
        /// conversion or save error is shown and nothing is written by this handler.
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            //save connection point
            if ((rbFix.Checked ? dtFixFields : dtDelimitedFields).Rows.Count == 0)
            {
                MessageBox.Show("At least one field must be defined.", "Field(s) Empty",MessageBoxButtons.OK,MessageBoxIcon.Stop);
                return;
            }
            int i = 0;
            // A saved connection points at the source file path, unlike a template, whose path is
            // "".
            INConnection.ConnectionString = txtFileName.Text;
            try
            {
                if (rbFix.Checked)
                {
                    INConnection.Type = "FIX";
                    // The array is sized from the table, so it has exactly one field per row.
                    INConnection.FieldArray = new NorreLix.TMField[dtFixFields.Rows.Count];
                    for (i = 0; i < dtFixFields.Rows.Count; i++)
                    {
                        INConnection.FieldArray[i] = new NorreLix.TMField();
                        myRow = dtFixFields.Rows[i];
                        INConnection.FieldArray[i].Name = myRow[0].ToString();
                        // Start, End and Length must each be whole numbers; an empty or
                        // non-numeric cell, as left by a name-only paste, throws FormatException
                        // and stops the save.
                        INConnection.FieldArray[i].Start = Convert.ToInt32(myRow[1].ToString());
                        INConnection.FieldArray[i].End = Convert.ToInt32(myRow[2].ToString());
                        INConnection.FieldArray[i].Length = Convert.ToInt32(myRow[3].ToString());
                    }
                }
                else
                {
                    INConnection.Type = "DELIMITED";
                    INConnection.FieldArray = new NorreLix.TMField[dtDelimitedFields.Rows.Count];
                    // SelectedIndex is -1 when the user typed a delimiter not in the list, so the
                    // default branch saves the typed text as the delimiter. LoadDelimitedFields
                    // and SaveTemplate use the same mapping, so all three must follow the combo's
                    // item order.
                    switch (comboBoxDelimiter.SelectedIndex)
                    {
                        case 0:
                            INConnection.Delimiter = "\t";
                            break;
                        case 1:
                            INConnection.Delimiter = ",";
                            break;
                        case 2:
                            INConnection.Delimiter = ";";
                            break;
                        case 3:
                            INConnection.Delimiter = "|";
                            break;
                        default:
                            INConnection.Delimiter = comboBoxDelimiter.Text;
                            break;
                    }
                    // Stores the quote as upper-case text, for example "Double" becomes "DOUBLE",
                    // which is the form OpenConnection and btnTemplate_Click map back to combo
                    // indexes.
                    INConnection.Quote = comboBoxQuote.Text.ToUpper();
                    // The header flag is saved with the profile so later reads can skip the names
                    // line.
                    INConnection.ColumnNamesInFirstLine = cbSkipFirstLine.Checked;
                    for (i = 0; i < dtDelimitedFields.Rows.Count; i++)
                    {
                        INConnection.FieldArray[i] = new NorreLix.TMField();
                        myRow = dtDelimitedFields.Rows[i];
                        INConnection.FieldArray[i].Name = myRow[0].ToString();
                    }   
                }
                // The connection file name is taken as typed, without trimming.
                INConnection.SaveProfile(txtConnectionFileName.Text);
                // Cleared before asking, so answering No leaves the caller no query to run.
                ExecuteQuery = "";
                if (MessageBox.Show("Connection " + txtConnectionFileName.Text + " was successfully saved. Do you want to view data now?", "Connection Saved", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    // For example "select * from C:\data\in.tmc"; the form then closes so the
                    // caller can run it.
                    ExecuteQuery = "select * from " + txtConnectionFileName.Text.Trim();
                    this.Close();
                }
            }
            catch (Exception er)
            {
                MessageBox.Show(er.Message);
            }

        }

        /// <summary>
        /// Clicking cell content applies the same rule as leaving the grid for opening step 3.
        /// </summary>
        private void dataGridViewFields_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            ///allow user to do to step3 after they select at least one field            
            if (rbFix.Checked)
            {
                if (dtFixFields.Rows.Count > 0)
                {
                    ActiveStep(3);
                }
            }
            else
            {
                if (dtDelimitedFields.Rows.Count > 0 && comboBoxDelimiter.Text.Trim() != "" && comboBoxQuote.Text.Trim() != "")
                {
                    ActiveStep(3);
                }
            }
        }

        /// <summary>
        /// Fills computed cells when the user enters them. Entering Start on any row after the
        /// first replaces it with the previous row's End plus 1, so a previous End of 10 gives
        /// "11". Entering Length replaces it with End minus Start plus 1, so Start 11 and End 20
        /// give "10".
        /// </summary>
        private void dataGridViewFields_CellEnter(object sender, DataGridViewCellEventArgs e)
        {
            //if fix then set next column start value
            //csalculate length on finished end
            try
            {
                // Only the fixed layout has a column 1 or 3, so in the delimited grid this handler
                // changes nothing.
                if (dataGridViewFields.CurrentCell.ColumnIndex == 1 && dataGridViewFields.CurrentRow.Index > 0)
                {
                    // The value is recomputed every time the cell is entered, overwriting any
                    // Start typed by hand.
                    dataGridViewFields.CurrentCell.Value = Convert.ToString(Convert.ToInt32(dataGridViewFields.Rows[dataGridViewFields.CurrentRow.Index - 1].Cells[2].Value) + 1);
                }
                if (dataGridViewFields.CurrentCell.ColumnIndex == 3)
                {
                    // An empty or non-numeric Start or End throws FormatException, which is shown
                    // in a message box and leaves the Length cell unchanged.
                    dataGridViewFields.CurrentCell.Value = (Convert.ToInt32(dataGridViewFields.CurrentRow.Cells[2].Value) - Convert.ToInt32(dataGridViewFields.CurrentRow.Cells[1].Value) + 1).ToString(); 
                }
            }
            catch (Exception er)
            {
                MessageBox.Show(er.Message);
            }
        }

        /// <summary>
        /// With more than one grid row, opens step 3. Above three rows the Name column is narrowed
        /// to leave room for the vertical scroll bar: fixed becomes half of the width less 4, less
        /// 18, so 174 drops to 156; delimited becomes 211 less 20, which is 191.
        /// </summary>
        private void dataGridViewFields_RowEnter(object sender, DataGridViewCellEventArgs e)
        {
            //allow user to do to step3 after they select at least one field            
            if (dataGridViewFields.RowCount > 1)
            {
                ActiveStep(3);
            }
	        //width is not set for scroll bars so change during runtime before scroll bars appear
            if (dataGridViewFields.RowCount > 3)
            {
                if (rbFix.Checked)
                {
                    dataGridViewFields.Columns[0].Width = (dataGridViewFields.Width - 4) / 2 - 18;
                }
                else
                {
                    dataGridViewFields.Columns[0].Width = dataGridViewFields.Width - 20;
                }
            }
        }

        /// <summary>
        /// Reads field names from the source file through INConnection and replaces the delimited
        /// table with them, then opens step 3.
        /// </summary>
        private void LoadDelimitedFields()
        {
            ///load fields from delimited line
            INConnection.ConnectionString = txtFileName.Text;
            try
            {
                // Same item-order mapping as btnSave_Click; a typed delimiter is passed through as
                // text.
                switch (comboBoxDelimiter.SelectedIndex)
                {
                    case 0:
                        INConnection.Delimiter = "\t";
                        break;
                    case 1:
                        INConnection.Delimiter = ",";
                        break;
                    case 2:
                        INConnection.Delimiter = ";";
                        break;
                    case 3:
                        INConnection.Delimiter = "|";
                        break;
                    default:
                        INConnection.Delimiter = comboBoxDelimiter.Text;
                        break;
                }
                INConnection.Quote = comboBoxQuote.Text.ToUpper();
                // The flag tells the load whether the first line holds names; the shown handler
                // shows no other source for the names.
                INConnection.LoadFieldsFromDelimitedLine(cbSkipFirstLine.Checked);
                // The table is only cleared after the load succeeds, so a failed read keeps the
                // previous names.
                dtDelimitedFields.Clear();
                // Only names are copied, because the delimited table has no position columns.
                foreach (NorreLix.TMField myField in INConnection.Fields)
                {
                    myRow = dtDelimitedFields.NewRow();
                    myRow["Name"] = myField.Name;
                    dtDelimitedFields.Rows.Add(myRow);
                }
                // Loading names counts as defining fields, so the save section appears even with
                // no rows loaded.
                ActiveStep(3);
            }
            catch (Exception er)
            {
                MessageBox.Show(er.Message);
            }
        }

        /// <summary>
        /// Ticking or unticking reloads names from the file so they follow the header choice.
        /// OpenConnection (LoadConnection still set) and btnTemplate_Click (Internal false) set
        /// this box without triggering the reload.
        /// </summary>
        private void cbSkipFirstLine_CheckedChanged(object sender, EventArgs e)
        {
            //if check box skip first line is modified
            if (LoadConnection.Trim() != "" || !Internal)
            {
                return;
            }
            LoadDelimitedFields();
        }

        /// <summary>
        /// Loads a saved profile into the wizard: source path, type, field rows, and for delimited
        /// files the quote, delimiter and header flag. It then shows all three steps with the
        /// profile's own path as the connection name.
        /// </summary>
        public void OpenConnection(string ConnectionID)
        {
            try
            {
                // A fresh object, so INConnection is not touched until the user saves.
                NorreLix.TMConnection myConnection = new NorreLix.TMConnection();
                myConnection.LoadProfile(ConnectionID);
                // While Internal is true this fires txtFileName_TextChanged and expands to step 2,
                // but does not run FileNameChange.
                txtFileName.Text = myConnection.ConnectionString;
                // Only a type of exactly "FIX" loads fixed rows; any other value loads delimited
                // names.
                if (myConnection.Type == "FIX")
                {
                    rbFix.Checked = true;
                    //fill in wizeard with all settings
                    foreach (NorreLix.TMField myField in myConnection.FieldArray)
                    {
                        // Rows are appended without clearing, so they add to whatever the table
                        // already holds. The numbers go into text columns and come back as their
                        // string form.
                        myRow = dtFixFields.NewRow();
                        myRow[0] = myField.Name;
                        myRow[1] = myField.Start;
                        myRow[2] = myField.End;
                        myRow[3] = myField.Length;
                        dtFixFields.Rows.Add(myRow);
                    }
                }
                else
                {
                    rbDelimited.Checked = true;
                    //fill in wizeard with all settings
                    foreach (NorreLix.TMField myField in myConnection.FieldArray)
                    {
                        myRow = dtDelimitedFields.NewRow();
                        myRow[0] = myField.Name;
                        dtDelimitedFields.Rows.Add(myRow);
                    }                    
                    // "SINGLE" and "DOUBLE", in any case, select those items; any other value
                    // falls back to None.
                    switch (myConnection.Quote.ToUpper())
                    {
                        case "SINGLE":
                            comboBoxQuote.SelectedIndex = 1;
                            break;
                        case "DOUBLE":
                            comboBoxQuote.SelectedIndex = 2;
                            break;
                        default:
                            comboBoxQuote.SelectedIndex = 0;
                            break;
                    }
                    // Known delimiters select their item; any other delimiter, several characters
                    // included, is shown as typed text, which btnSave_Click saves back unchanged.
                    switch (myConnection.Delimiter) {
                        case "\t":
                            comboBoxDelimiter.SelectedIndex = 0;
                            break;
                        case ",":
                            comboBoxDelimiter.SelectedIndex = 1;
                            break;
                        case ";":
                            comboBoxDelimiter.SelectedIndex = 2;
                            break;
                        case "|":
                            comboBoxDelimiter.SelectedIndex = 3;
                            break;
                        default:
                            comboBoxDelimiter.Text = myConnection.Delimiter;
                            break;
                    }
                    // Called from the Load handler, LoadConnection is still non-empty here, so
                    // cbSkipFirstLine_CheckedChanged returns and the loaded names stay in place.
                    cbSkipFirstLine.Checked = myConnection.ColumnNamesInFirstLine;
                }
                // Step 2 must come first: it binds the grid and sets its columns, and it also
                // hides step 3, which the second call shows again.
                ActiveStep(2);
                ActiveStep(3);
                // Set after ActiveStep(2) so the profile's own path replaces the ".tmc" name
                // derived from the source file.
                txtConnectionFileName.Text = ConnectionID;
                // Clearing lets the file-analysis and header handlers react again; after a load
                // error it stays set and they keep returning early.
                LoadConnection = "";
            }
            catch (Exception er)
            {
                // The load error is prefixed so the user can tell it from other failures.
                MessageBox.Show("Connection Load Error - " + er.Message);
            }
        }

        /// <summary>
        /// Saves the current field definition as a template file. It builds the profile the same
        /// way btnSave_Click does, returns true once SaveProfile completes, and returns false after
        /// showing any conversion or save error.
        /// </summary>
        private bool SaveTemplate(string TemplateName) 
        {
            //save connection point
            int i = 0;
            // A template carries no source path, so applying it only needs the field layout; this
            // also clears the path that btnSave_Click set on the shared object.
            INConnection.ConnectionString = "";
            try
            {
                if (rbFix.Checked)
                {
                    INConnection.Type = "FIX";
                    INConnection.FieldArray = new NorreLix.TMField[dtFixFields.Rows.Count];
                    for (i = 0; i < dtFixFields.Rows.Count; i++)
                    {
                        INConnection.FieldArray[i] = new NorreLix.TMField();
                        myRow = dtFixFields.Rows[i];
                        INConnection.FieldArray[i].Name = myRow[0].ToString();
                        INConnection.FieldArray[i].Start = Convert.ToInt32(myRow[1].ToString());
                        INConnection.FieldArray[i].End = Convert.ToInt32(myRow[2].ToString());
                        INConnection.FieldArray[i].Length = Convert.ToInt32(myRow[3].ToString());
                    }
                }
                else
                {
                    INConnection.Type = "DELIMITED";
                    INConnection.FieldArray = new NorreLix.TMField[dtDelimitedFields.Rows.Count];
                    switch (comboBoxDelimiter.SelectedIndex)
                    {
                        case 0:
                            INConnection.Delimiter = "\t";
                            break;
                        case 1:
                            INConnection.Delimiter = ",";
                            break;
                        case 2:
                            INConnection.Delimiter = ";";
                            break;
                        case 3:
                            INConnection.Delimiter = "|";
                            break;
                        default:
                            INConnection.Delimiter = comboBoxDelimiter.Text;
                            break;
                    }
                    INConnection.Quote = comboBoxQuote.Text.ToUpper();
                    INConnection.ColumnNamesInFirstLine = cbSkipFirstLine.Checked;
                    for (i = 0; i < dtDelimitedFields.Rows.Count; i++)
                    {
                        INConnection.FieldArray[i] = new NorreLix.TMField();
                        myRow = dtDelimitedFields.Rows[i];
                        INConnection.FieldArray[i].Name = myRow[0].ToString();
                    }
                }
                // Unlike btnSave_Click, an empty field list is not rejected here, so a template
                // with no fields can be written.
                INConnection.SaveProfile(TemplateName);               
                return true;
            }
            catch (Exception er)
            {
                MessageBox.Show(er.Message);
                return false;
            }

        }

        /// <summary>
        /// Suggests a template name from the source file and saves the current definition through
        /// SaveTemplate.
        /// </summary>
        private void btnSaveAsTemplate_Click(object sender, EventArgs e)
        {
            try
            {
                // Dialog folder, built the same way as in btnTemplate_Click.
                string startPath = Application.UserAppDataPath + "\\Template\\";
                if (TemplatePath != "")
                {
                    startPath = TemplatePath;
                    if (!TemplatePath.EndsWith("\\"))
                    {
                        startPath += "\\";
                    }
                }
                // The source name gets a ".tmt" extension, or has it appended when there is none;
                // an empty source name gives ".tmt".
                string MyFileName;
                if (System.IO.Path.HasExtension(txtFileName.Text))
                    MyFileName = System.IO.Path.ChangeExtension(txtFileName.Text, ".tmt");
                else
                    MyFileName = txtFileName.Text + ".tmt";
                saveFileDialogTemplate.InitialDirectory = startPath;
                saveFileDialogTemplate.Filter = "Text Master Connection Template|*.tmt";
                // Strips the folder so the dialog opens in the template folder rather than beside
                // the source file, for example "C:\data\in.txt" becomes "in.tmt".
                if(MyFileName.LastIndexOf("\\")>0)
                    MyFileName = MyFileName.Substring(MyFileName.LastIndexOf("\\")+1);
                saveFileDialogTemplate.FileName = MyFileName;
                if (saveFileDialogTemplate.ShowDialog() != DialogResult.Cancel)
                {
                    // Success is reported only when SaveTemplate returns true; it has already
                    // shown its own error otherwise.
                    if (SaveTemplate(saveFileDialogTemplate.FileName))
                        MessageBox.Show("Template " + saveFileDialogTemplate.FileName + " was successfully saved.", "Template Saved", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            catch (Exception er)
            {
                MessageBox.Show(er.Message, "Template Save Failed", MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
        }

        /// <summary>
        /// Lets a caller prefill the wizard with a source file, a type and a delimiter before the
        /// form is shown. It must be called once and before the form loads: it builds the same
        /// table columns as the Load handler, and a second call would fail on a duplicate "Name"
        /// column and show the error.
        /// </summary>
        public void FillFields(string INFileName, string INDelimiter,string INType)
        {
            //fill in all fields as per connection
            try
            {
                // Turns off the control-change handlers so the settings below are not analysed or
                // reloaded, and so the Load handler skips its own table setup.
                Internal = false;
                //define columns for data tables
                myColumn = new DataColumn();
                myColumn.DataType = System.Type.GetType("System.String");
                myColumn.ReadOnly = false;
                myColumn.ColumnName = "Name";
                dtFixFields.Columns.Add(myColumn);

                myColumn = new DataColumn();
                myColumn.DataType = System.Type.GetType("System.String");
                myColumn.ReadOnly = false;
                myColumn.ColumnName = "Name";
                dtDelimitedFields.Columns.Add(myColumn);

                myColumn = new DataColumn();
                myColumn.DataType = System.Type.GetType("System.String");
                myColumn.ReadOnly = false;
                myColumn.ColumnName = "Start";
                dtFixFields.Columns.Add(myColumn);

                myColumn = new DataColumn();
                myColumn.DataType = System.Type.GetType("System.String");
                myColumn.ReadOnly = false;
                myColumn.ColumnName = "End";
                dtFixFields.Columns.Add(myColumn);

                myColumn = new DataColumn();
                myColumn.DataType = System.Type.GetType("System.String");
                myColumn.ReadOnly = false;
                myColumn.ColumnName = "Length";
                dtFixFields.Columns.Add(myColumn);

                dvFixFields = new DataView(dtFixFields);
                dvDelimitedFields = new DataView(dtDelimitedFields);
                // Also makes FileNameChange and cbSkipFirstLine_CheckedChanged return at once
                // while the controls are set.
                LoadConnection = INFileName;
                txtFileName.Text = INFileName;
                // Only "FIX" selects fixed width; any other type is set up as delimited with quote
                // None.
                if (INType == "FIX")
                {
                    rbFix.Checked = true;                    
                }
                else
                {
                    rbDelimited.Checked = true;
                    comboBoxQuote.SelectedIndex = 0;
                    switch (INDelimiter) {

                        case "\t":
                            comboBoxDelimiter.SelectedIndex = 0;
                            break;
                        case ",":
                            comboBoxDelimiter.SelectedIndex = 1;
                            break;
                        case ";":
                            comboBoxDelimiter.SelectedIndex = 2;
                            break;
                        case "|":
                            comboBoxDelimiter.SelectedIndex = 3;
                            break;
                        default:
                            comboBoxDelimiter.Text = INDelimiter;
                            break;
                    }              
                }
                // Step 2 binds the grid and step 3 shows the save section, so the wizard opens
                // fully expanded with no rows yet.
                ActiveStep(2);
                ActiveStep(3);
                // Unlike ActiveStep, this overwrites any existing name. It uses the same
                // extension rule, e.g. "in.txt" gives "in.tmc".
                if (System.IO.Path.HasExtension(INFileName))
                {
                    txtConnectionFileName.Text = System.IO.Path.ChangeExtension(INFileName, ".tmc");
                }
                else
                {
                    txtConnectionFileName.Text = INFileName + ".tmc";
                }
                LoadConnection = "";
                // Shown again because ActiveStep(3) hid it, so the caller's user can still apply a
                // template.
                btnTemplate.Visible = true;
            }
            catch (Exception er)
            {
                MessageBox.Show("Connection Load Error - " + er.Message);
            }
        }

        /// <summary>
        /// Applies a saved template to the current file. The template type must match the selected
        /// radio button, and a difference between the file's measured length and the template's
        /// expected length asks for confirmation before anything changes. The template's rows then
        /// replace the active table.
        /// </summary>
        private void btnTemplate_Click(object sender, EventArgs e)
        {
            //template selection windows
            string startPath = Application.UserAppDataPath + "\\Template\\";
            // Same folder rule as btnSaveAsTemplate_Click.
            if (TemplatePath != "")
            {
                startPath = TemplatePath;
                if (!TemplatePath.EndsWith("\\"))
                {
                    startPath += "\\";
                }
            }
            openTemplateDialog.InitialDirectory = startPath;
            if (openTemplateDialog.ShowDialog() != DialogResult.Cancel)
            {
                try
                {
                    //connection
                    NorreLix.TMConnection myConnection = new NorreLix.TMConnection();
                    //file stats
                    FileStats INStats = new FileStats();

                    // Loaded into a local object, so INConnection and the source path are left
                    // alone.
                    myConnection.LoadProfile(openTemplateDialog.FileName);
                    //process file 
                    if (rbFix.Checked)
                    {
                        //if connection type does not match 
                        if (myConnection.Type != "FIX")
                        {
                            MessageBox.Show("Template is for delimited files and cannot be applied to the fix file", "Apply Template Error", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                            return;
                        }
                        //check length
                        INStats.ProcessFile(txtFileName.Text);
                        // The message wording treats this value as a line length for fixed files
                        // and a field count for delimited ones; answering No returns with the
                        // table unchanged.
                        if (INStats.Length != myConnection.ExpectedLineLength)
                        {
                            if (MessageBox.Show("Expected line legth is " + myConnection.ExpectedLineLength.ToString() + " but actual file length appears to be " + INStats.Length.ToString() + ".Are you sure that you want to apply template " + openTemplateDialog.FileName + " to the file.?", "Apply Template Warning", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
                            {
                                return;
                            }
                        }
                        //if connection type match 
                        dtFixFields.Clear();
                        // Values are written in table column order, Name, Start, End, Length.
                        foreach (NorreLix.TMField myField in myConnection.FieldArray)
                        {
                            myRow = dtFixFields.NewRow();
                            myRow[0] = myField.Name;
                            myRow[1] = myField.Start;
                            myRow[2] = myField.End;
                            myRow[3] = myField.Length;
                            dtFixFields.Rows.Add(myRow);
                        }
                        // A new view is bound directly, without going through ActiveStep, so the
                        // column widths it set are not reapplied.
                        dvFixFields = new DataView(dtFixFields);
                        dataGridViewFields.DataSource = dvFixFields;
                    }
                    else
                    {
                        //if connection type does not match 
                        if (myConnection.Type != "DELIMITED")
                        {
                            MessageBox.Show("Template is for fix files and cannot be applied to the delimited file", "Apply Template Error", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                            return;
                        }
                        //check length
                        INStats.ProcessFile(txtFileName.Text);
                        // Same confirmation as the fixed branch, worded as a field count.
                        if (INStats.Length != myConnection.ExpectedLineLength)
                        {
                            if (MessageBox.Show("Expected number of fields is " + myConnection.ExpectedLineLength.ToString() + " but actual number of fields appears to be " + INStats.Length.ToString() + ".Are you sure that you want to apply template " + openTemplateDialog.FileName + " to the file.?", "Apply Template Warning", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
                            {
                                return;
                            }
                        }
                        //if connection type match 
                        dtDelimitedFields.Clear();
                        // Only names are copied for delimited templates.
                        foreach (NorreLix.TMField myField in myConnection.FieldArray)
                        {
                            myRow = dtDelimitedFields.NewRow();
                            myRow[0] = myField.Name;
                            dtDelimitedFields.Rows.Add(myRow);
                        }
                        dvDelimitedFields = new DataView(dtDelimitedFields);
                        dataGridViewFields.DataSource = dvDelimitedFields;
                        // Known delimiters select their combo item through separate tests rather
                        // than a switch.
                        if (myConnection.Delimiter == "\t")
                        {
                            comboBoxDelimiter.SelectedIndex = 0;
                        }
                        if (myConnection.Delimiter == ",")
                        {
                            comboBoxDelimiter.SelectedIndex = 1;
                        }
                        if (myConnection.Delimiter == ";")
                        {
                            comboBoxDelimiter.SelectedIndex = 2;
                        }
                        if (myConnection.Delimiter == "|")
                        {
                            comboBoxDelimiter.SelectedIndex = 3;
                        }
                        // Any other non-empty delimiter is shown by its first character only, so
                        // "::" becomes ":"; an empty one leaves the combo as it was.
                        if (myConnection.Delimiter != "\t" && myConnection.Delimiter != "," && myConnection.Delimiter != ";" && myConnection.Delimiter != "|" && !string.IsNullOrEmpty(myConnection.Delimiter))
                        {
                            comboBoxDelimiter.Text = myConnection.Delimiter.Substring(0, 1);
                        }
                        // Resets to None first, then SINGLE or DOUBLE in any case override it.
                        comboBoxQuote.SelectedIndex = 0;
                        if (myConnection.Quote.ToUpper() == "SINGLE")
                        {
                            comboBoxQuote.SelectedIndex = 1;
                        }
                        if (myConnection.Quote.ToUpper() == "DOUBLE")
                        {
                            comboBoxQuote.SelectedIndex = 2;
                        }
                        // The box is only ever ticked here; a template without a header line
                        // leaves it in its current state.
                        if (myConnection.ColumnNamesInFirstLine)
                        {
                            // Internal is dropped while ticking so cbSkipFirstLine_CheckedChanged
                            // does not reload names from the file over the template's names.
                            Internal = false;
                            cbSkipFirstLine.Checked = true;
                            Internal = true;
                        }
                    }
                }
                catch (Exception er)
                {
                    MessageBox.Show(er.Message, "Apply Template Failed", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                }
            }
        }

        /// <summary>
        /// Replaces the delimited field list with the clipboard text, one name per line. Lines are
        /// split on '\r' and '\n', and blank lines are skipped. Each name is stored untrimmed.
        /// Non-text clipboard content leaves the list unchanged.
        /// </summary>
        private void pasteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            //clipboard data
            IDataObject newDataObj = Clipboard.GetDataObject();
            if (newDataObj.GetDataPresent(DataFormats.Text))
            {
                string Buffer;
                Buffer = (string)newDataObj.GetData(DataFormats.Text);
                string[] buf;
                // Windows line ends "\r\n" give an empty entry between each pair of names, for
                // example "ID\r\nCity" splits into "ID", "" and "City", and the blank test drops
                // the empty one.
                buf = Buffer.Split(new char[] { '\r', '\n' });
                // Cleared only when the clipboard holds text, which is the case the summary
                // describes.
                dtDelimitedFields.Clear();
                foreach (string field in buf)
                {
                    if (field.Trim() != "")
                    {
                        myRow = dtDelimitedFields.NewRow();
                        myRow[0] = field;                        
                        dtDelimitedFields.Rows.Add(myRow);
                    }
                }
            }
            else
            {
                MessageBox.Show("Data not in correct format.Could not retrieve data off the clipboard.","Format Error",MessageBoxButtons.OK,MessageBoxIcon.Stop);
            }
        }

        /// <summary>
        /// Fills the fixed-width table from clipboard data through the PasteFromClipboard dialog.
        /// The dialog's Cancel flag, its four combo texts and its TMQLExec.ResultTable decide what
        /// is read, and exactly four combinations of chosen columns are handled.
        /// </summary>
        private void pasteToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            //fix file paste from clipboard
            PasteFromClipboard myPaste = new PasteFromClipboard();
            // The dialog is shown modally, so its choices are final by the time they are read
            // below.
            myPaste.ShowDialog();
            try
            {
                // A combination not listed below, such as a start without an end, changes nothing.
                if (!myPaste.Cancel)
                {
                    //just name
                    if (myPaste.cbFieldName.Text.Trim() != "" && myPaste.cbLength.Text.Trim() == "" && myPaste.cbStart.Text.Trim() == "" && myPaste.cbEnd.Text.Trim() == "")
                    {
                        // Combo text such as "Column2" becomes 2 once "Column" is removed, and is
                        // used as the column index into each result row.
                        int FieldName = Convert.ToInt32(myPaste.cbFieldName.Text.Replace("Column", ""));
                        dtFixFields.Clear();
                        // Name only: Start, End and Length are left as empty text, and
                        // btnSave_Click refuses to save until they are filled with numbers.
                        foreach (DataRow pasteRow in myPaste.TMQLExec.ResultTable.Rows)
                        {
                            myRow = dtFixFields.NewRow();
                            myRow[0] = pasteRow[FieldName];                            
                            myRow[1] = "";
                            myRow[2] = "";
                            myRow[3] = "";
                            dtFixFields.Rows.Add(myRow);
                        }
                    }
                    //name and length
                    else if (myPaste.cbFieldName.Text.Trim() != "" && myPaste.cbLength.Text.Trim() != "" && myPaste.cbStart.Text.Trim() == "" && myPaste.cbEnd.Text.Trim() == "")
                    {
                        // Name and length: positions are derived from a running start that begins
                        // at 1.
                        int FieldName = Convert.ToInt32(myPaste.cbFieldName.Text.Replace("Column", ""));
                        int FieldLength = Convert.ToInt32(myPaste.cbLength.Text.Replace("Column", ""));
                        dtFixFields.Clear();
                        // Worked example: lengths 5 and 3 give rows with Start 1, End 5 and Start
                        // 6, End 8.
                        int FieldStart = 1;
                        int FieldEnd = 0;
                        int MyLength = 0;
                        foreach (DataRow pasteRow in myPaste.TMQLExec.ResultTable.Rows)
                        {
                            MyLength = Convert.ToInt32(pasteRow[FieldLength]);
                            // End is inclusive, so a field of length 5 starting at 1 ends at 5.
                            FieldEnd = FieldStart + MyLength - 1;
                            myRow = dtFixFields.NewRow();
                            myRow[0] = pasteRow[FieldName];
                            myRow[1] = FieldStart.ToString();
                            myRow[2] = FieldEnd.ToString();
                            myRow[3] = pasteRow[FieldLength];
                            dtFixFields.Rows.Add(myRow);
                            // The next field starts right after this one, with no gap or overlap.
                            FieldStart = FieldStart + MyLength;
                        }
                    }
                    //name and start and end
                    else if (myPaste.cbFieldName.Text.Trim() != "" && myPaste.cbLength.Text.Trim() == "" && myPaste.cbStart.Text.Trim() != "" && myPaste.cbEnd.Text.Trim() != "")
                    {
                        // Name, start and end: the length is computed rather than read.
                        int FieldName = Convert.ToInt32(myPaste.cbFieldName.Text.Replace("Column", ""));
                        int FieldStart = Convert.ToInt32(myPaste.cbStart.Text.Replace("Column", ""));
                        int FieldEnd = Convert.ToInt32(myPaste.cbEnd.Text.Replace("Column", ""));
                        dtFixFields.Clear();
                        foreach (DataRow pasteRow in myPaste.TMQLExec.ResultTable.Rows)
                        {
                            myRow = dtFixFields.NewRow();
                            myRow[0] = pasteRow[FieldName];
                            myRow[1] = pasteRow[FieldStart];
                            myRow[2] = pasteRow[FieldEnd];
                            // Inclusive length, so Start 6 and End 8 give 3; a non-numeric start
                            // or end throws and is reported as a format error.
                            myRow[3] = Convert.ToInt32(pasteRow[FieldEnd]) - Convert.ToInt32(pasteRow[FieldStart]) + 1;
                            dtFixFields.Rows.Add(myRow);
                        }
                    }
                    //name, start, end and length
                    else if (myPaste.cbFieldName.Text.Trim() != "" && myPaste.cbLength.Text.Trim() != "" && myPaste.cbStart.Text.Trim() != "" && myPaste.cbEnd.Text.Trim() != "")
                    {
                        // All four columns are copied as they are, with no check that End minus
                        // Start plus 1 equals Length.
                        int FieldName = Convert.ToInt32(myPaste.cbFieldName.Text.Replace("Column", ""));
                        int FieldStart = Convert.ToInt32(myPaste.cbStart.Text.Replace("Column", ""));
                        int FieldEnd = Convert.ToInt32(myPaste.cbEnd.Text.Replace("Column", ""));
                        int FieldLength = Convert.ToInt32(myPaste.cbLength.Text.Replace("Column", ""));
                        dtFixFields.Clear();
                        foreach (DataRow pasteRow in myPaste.TMQLExec.ResultTable.Rows)
                        {
                            myRow = dtFixFields.NewRow();
                            myRow[0] = pasteRow[FieldName];
                            myRow[1] = pasteRow[FieldStart];
                            myRow[2] = pasteRow[FieldEnd];
                            myRow[3] = pasteRow[FieldLength];
                            dtFixFields.Rows.Add(myRow);
                        }
                    }
                }
            }
            catch (Exception er)
            {
                MessageBox.Show("Data not in correct format." + er.Message, "Format Error", MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
            // Disposed after the try and catch, so both success and error paths release the
            // dialog.
            myPaste.Dispose();
        }

        private void contextMenuStripFixCutPaste_Opening(object sender, CancelEventArgs e)
        {
                     
        }

        /// <summary>
        /// Copies the fixed-width table to the clipboard as tab-separated text: a header line, then
        /// one line per row. For example "Field Name\tStart\tEnd\tLength" then "ID\t1\t5\t5", with
        /// lines joined by "\n" and no trailing line end.
        /// </summary>
        private void cutNamesOnlyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            //copy to clipboard
            System.Text.StringBuilder Buffer = new StringBuilder();            
            int i=dataGridViewFields.Columns.Count;
            bool header;
            header = false;
            // The first header cell is always the literal "Field Name"; later cells use the grid's
            // header texts.
            for (i = 0; i < dataGridViewFields.Columns.Count; i++)
            {
                if (header)
                {
                    Buffer.Append("\t");
                    Buffer.Append(dataGridViewFields.Columns[i].HeaderText);
                }
                else
                {
                    header = true;
                    Buffer.Append("Field Name");
                }
            }
            // Each row reads as many values as the grid has columns, by position, so this relies
            // on the grid showing the fixed view, which ActiveStep ensures whenever this menu is
            // attached.
            foreach (DataRow myrow in dtFixFields.Rows)
            {
                //loop through all fields in the collection and write
                //the tab delimited text for each one
                header = false;
                // Each data line is preceded by "\n", so the text ends with the last value.
                Buffer.Append("\n");
                for (i = 0; i < dataGridViewFields.Columns.Count; i++)
                {
                    if (header)
                    {
                        Buffer.Append("\t");
                    }
                    else
                    {
                        header = true;
                    }
                    Buffer.Append(myrow[i]);
                }
            }
            // The header line alone is copied when the table is empty.
            Clipboard.SetText(Buffer.ToString());
        }

        /// <summary>
        /// Copies the delimited names in the same layout; with one grid column the text is "Field
        /// Name" followed by one name per line, for example "Field Name\nID\nCity".
        /// </summary>
        private void cutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            //copy to clipboard
            System.Text.StringBuilder Buffer = new StringBuilder();
            int i = dataGridViewFields.Columns.Count;
            bool header;
            header = false;
            for (i = 0; i < dataGridViewFields.Columns.Count; i++)
            {
                if (header)
                {
                    Buffer.Append("\t");
                    Buffer.Append(dataGridViewFields.Columns[i].HeaderText);
                }
                else
                {
                    header = true;
                    Buffer.Append("Field Name");
                }
                
            }
            // Pasting this text back through pasteToolStripMenuItem_Click keeps the header line as
            // a field named "Field Name", since that handler takes every non-blank line.
            foreach (DataRow myrow in dtDelimitedFields.Rows)
            {
                //loop through all fields in the collection and write
                //the tab delimited text for each one
                header = false;
                Buffer.Append("\n");
                for (i = 0; i < dataGridViewFields.Columns.Count; i++)
                {
                    if (header)
                    {
                        Buffer.Append("\t");
                    }
                    else
                    {
                        header = true;
                    }
                    Buffer.Append(myrow[i]);
                }
            }
            // Replaces whatever the clipboard held with this text.
            Clipboard.SetText(Buffer.ToString());
        }
    }
}
