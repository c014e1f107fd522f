/*
 * Collects one or two entries in a fixed-size dialog. BtnOKClick checks each visible entry whose
 * numeric flag is set, using int.TryParse on its trimmed text; the first failure shows a message
 * and refocuses that box without closing. Only a passing check sets OK before Close, so Cancel,
 * Escape or the title-bar close all leave it false.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;


namespace TextMaster
{
	/// <summary>
	/// Dialog that asks for the one or two parameters of a string function (CreateFunction).
	/// The caller sets the captions, the description and which entries must be numbers, shows
	/// the dialog and reads OK, txtParam1 and txtParam2 after it closes.
	/// </summary>
	public class TwoParameterEntry : Form
	{
		private IContainer components;
		public Label lblParam1;
		public Label lblParam2;
		public TextBox txtParam1;
		public TextBox txtParam2;
		public RichTextBox rtbDescription;
		private Button btnOK;
		private Button btnCancel;
		
		/// <summary>
		/// True only when the user confirmed with OK.
		/// </summary>
		public bool OK = false;
		/// <summary>
		/// When true, the entry must be a whole number before OK is accepted.
		/// </summary>
		public bool Param1Numberic = false;
		public bool Param2Numberic = false;
		
		public TwoParameterEntry()
		{
			//
			// The InitializeComponent() call is required for Windows Forms designer support.
			//
			InitializeComponent();
		}
		
		void BtnOKClick(object sender, EventArgs e)
		{
			int lvNumber;
			// Hidden boxes are skipped, so a one-parameter use can hide txtParam2 whatever its
			// flag says; ' 42 ' passes, while '4.2' or an empty entry fails.
			if (Param1Numberic && txtParam1.Visible && !int.TryParse(txtParam1.Text.Trim(), out lvNumber))
			{
				// Trim('_') strips underscores at the caption's ends, so '__Count__' reads 'Count
				// should be a number.'
				MessageBox.Show(lblParam1.Text.Trim('_') + " should be a number.", "Parameter Entry", MessageBoxButtons.OK, MessageBoxIcon.Stop);
				txtParam1.Focus();
				return;
			}
			if (Param2Numberic && txtParam2.Visible && !int.TryParse(txtParam2.Text.Trim(), out lvNumber))
			{
				MessageBox.Show(lblParam2.Text.Trim('_') + " should be a number.", "Parameter Entry", MessageBoxButtons.OK, MessageBoxIcon.Stop);
				txtParam2.Focus();
				return;
			}
			OK = true;
			this.Close();
		}
		
		void BtnCancelClick(object sender, EventArgs e)
		{
			OK = false;
			this.Close();
		}
		
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing) {
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		
		void InitializeComponent()
		{
			this.lblParam1 = new System.Windows.Forms.Label();
			this.lblParam2 = new System.Windows.Forms.Label();
			this.txtParam1 = new System.Windows.Forms.TextBox();
			this.txtParam2 = new System.Windows.Forms.TextBox();
			this.rtbDescription = new System.Windows.Forms.RichTextBox();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lblParam1
			// 
			this.lblParam1.Font = new System.Drawing.Font("Courier New", 8.25F);
			this.lblParam1.Location = new System.Drawing.Point(12, 15);
			this.lblParam1.Name = "lblParam1";
			this.lblParam1.Size = new System.Drawing.Size(160, 16);
			this.lblParam1.TabIndex = 0;
			this.lblParam1.Text = "Parameter 1";
			// 
			// txtParam1
			// 
			this.txtParam1.Location = new System.Drawing.Point(178, 12);
			this.txtParam1.Name = "txtParam1";
			this.txtParam1.Size = new System.Drawing.Size(200, 20);
			this.txtParam1.TabIndex = 1;
			// 
			// lblParam2
			// 
			this.lblParam2.Font = new System.Drawing.Font("Courier New", 8.25F);
			this.lblParam2.Location = new System.Drawing.Point(12, 41);
			this.lblParam2.Name = "lblParam2";
			this.lblParam2.Size = new System.Drawing.Size(160, 16);
			this.lblParam2.TabIndex = 2;
			this.lblParam2.Text = "Parameter 2";
			// 
			// txtParam2
			// 
			this.txtParam2.Location = new System.Drawing.Point(178, 38);
			this.txtParam2.Name = "txtParam2";
			this.txtParam2.Size = new System.Drawing.Size(200, 20);
			this.txtParam2.TabIndex = 3;
			// 
			// rtbDescription
			// 
			this.rtbDescription.BackColor = System.Drawing.SystemColors.Control;
			this.rtbDescription.Location = new System.Drawing.Point(12, 68);
			this.rtbDescription.Name = "rtbDescription";
			this.rtbDescription.ReadOnly = true;
			this.rtbDescription.Size = new System.Drawing.Size(366, 60);
			this.rtbDescription.TabIndex = 6;
			this.rtbDescription.TabStop = false;
			this.rtbDescription.Text = "";
			// 
			// btnOK
			// 
			this.btnOK.Location = new System.Drawing.Point(222, 136);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(75, 23);
			this.btnOK.TabIndex = 4;
			this.btnOK.Text = "OK";
			this.btnOK.UseVisualStyleBackColor = true;
			this.btnOK.Click += new System.EventHandler(this.BtnOKClick);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(303, 136);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 5;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			this.btnCancel.Click += new System.EventHandler(this.BtnCancelClick);
			// 
			// TwoParameterEntry
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(390, 171);
			this.Controls.Add(this.lblParam1);
			this.Controls.Add(this.txtParam1);
			this.Controls.Add(this.lblParam2);
			this.Controls.Add(this.txtParam2);
			this.Controls.Add(this.rtbDescription);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.btnCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "TwoParameterEntry";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Parameters Entry";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
