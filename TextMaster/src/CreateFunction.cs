/*
 * A Windows Forms dialog that builds a "set value" expression as text in txtReturnValue, either as
 * a quoted constant or as a field name followed by chained string-method calls. The "Value is
 * Constant" check box switches between the two modes, and each switch clears the text built so
 * far. In variable mode, picking a field from the combo box or pressing Add Field appends the
 * field name. Picking a function or pressing Add Function goes through AddFunction, which may open
 * a TwoParameterEntry dialog to collect arguments. After the dialog closes, callers read
 * txtReturnValue and RCancel.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;


namespace TextMaster
{
	public class CreateFunction : Form
	{
		private IContainer components;
		private ComboBox cbFunctions;
		private Label label1;
		private Label label2;
		private Label lblField;
		private Button btnCancel;
		public TextBox txtReturnValue;
		public ComboBox cbFields;
		private Button btnOK;
		private Button btnAddField;
		private Button btnAddFunction;
		public GroupBox gbVariable;
		public CheckBox cbConstant;
		private GroupBox gbConstant;
		private TextBox txtConstant;
		private Label label3;
		
		/// <summary>
		/// Starts true and only OK sets it false, so closing the window any other way counts as a
		/// cancel.
		/// </summary>
		public bool RCancel = true;
		
		public CreateFunction()
		{
			//
			// The InitializeComponent() call is required for Windows Forms designer support.
			//
			InitializeComponent();
		}
		
		void CreateFunction_Load(object sender, EventArgs e)
		{
			
		}
		
		void BtnOKClick(object sender, EventArgs e)
		{
			// Set before Close so the caller sees the result once ShowDialog returns.
			RCancel = false;
			this.Close();
		}
		
		void BtnCancelClick(object sender, EventArgs e)
		{
			RCancel = true;
			this.Close();
		}
		
		void BtnAddFieldClick(object sender, EventArgs e)
		{
			// Appends with no separator, so after "Name + " adding "City" gives "Name + City". It
			// also re-enables the function controls that a Plus disabled.
			if (cbFields.Text.Trim() != "")
			{
				txtReturnValue.Text += cbFields.Text;
				btnAddFunction.Enabled = true;
				cbFunctions.Enabled = true;
			}
			else
			{
				MessageBox.Show("To add a field you should first select the field.", "Field Not Selected", MessageBoxButtons.OK, MessageBoxIcon.Stop);
			}
		}
		
		void BtnAddFunctionClick(object sender, EventArgs e)
		{
			AddFunction();
		}
		
		void TxtReturnValueTextChanged(object sender, EventArgs e)
		{
		}
		
		
		/// <summary>
		/// Enables only the group box for the chosen mode. Because the text was just cleared, the
		/// first test below always holds in variable mode, so the function controls start disabled
		/// until a field is added.
		/// </summary>
		public void ProcessCheckBoxConstant()
		{
			// Switching mode either way discards the expression built so far; it is cleared first,
			// so the check below sees the emptied text.
			txtReturnValue.Text = "";
			if (cbConstant.Checked)
			{
				gbConstant.Enabled = true;
				gbVariable.Enabled = false;
				// Clears the constant box so an old constant does not come back into the
				// expression by itself.
				txtConstant.Text = "";
			}
			else
			{
				gbConstant.Enabled = false;
				gbVariable.Enabled = true;
				if (txtReturnValue.Text.Trim() == "" || txtReturnValue.Text.Trim().EndsWith("+") || txtReturnValue.Text.Trim() == "''")
				{
					btnAddFunction.Enabled = false;
					cbFunctions.Enabled = false;
				}
			}
		}
		
		void CbConstantCheckedChanged(object sender, EventArgs e)
		{
			ProcessCheckBoxConstant();
		}
		
		void TxtConstantLeave(object sender, EventArgs e)
		{
			if (cbConstant.Checked)
			{
				// All spaces and apostrophes are removed before the value is wrapped in single
				// quotes, so "a b'c" becomes 'abc' and the quoting cannot be broken.
				string lvReplace = txtConstant.Text.Replace(" ", "");
				lvReplace = lvReplace.Replace("'", "");
				txtReturnValue.Text = "'" + lvReplace.Trim() + "'";	
			}
		}
		
		/// <summary>
		/// Runs the same rebuild as TxtConstantLeave, so the expression also updates when the mouse
		/// moves off the box without focus leaving it.
		/// </summary>
		void TxtConstantMouseLeave(object sender, EventArgs e)
		{
			if (cbConstant.Checked)
			{
				string lvReplace = txtConstant.Text.Replace(" ","");
				lvReplace = lvReplace.Replace("'","");
				txtReturnValue.Text = "'" + lvReplace.Trim() + "'";	
			}
		}
		
		void CbFieldsSelectedIndexChanged(object sender, EventArgs e)
		{
			// Every selection change asks first, so moving through the list does not append each
			// field it passes.
			if (MessageBox.Show("Do you want to add selected field to the return value?", "Field Selected", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
			{
				txtReturnValue.Text += cbFields.Text;
				btnAddFunction.Enabled = true;
				cbFunctions.Enabled = true;
			}
		}
		
		void AddFunction()
		{
			// A function needs something to act on, so an empty expression is refused here.
			if (txtReturnValue.Text.Trim() == "")
			{
				MessageBox.Show("To add a function you should first add a field.", "Function Not Allowed", MessageBoxButtons.OK, MessageBoxIcon.Stop);
				return;			
			}
			
			if (cbFunctions.Text.Trim() != "")
			{
				TwoParameterEntry lvInputParameter;
				// Only the names below are handled. Because the combo box also accepts typed text,
				// a name that matches none of them falls through and changes nothing.
				switch (cbFunctions.Text.Trim())
				{
					case "Trim":
						{	
							// Each case trims the current text first, so "Name " plus Trim gives
							// "Name.Trim()" with no stray space.
							txtReturnValue.Text = txtReturnValue.Text.Trim() + ".Trim()";
							break;
						}
					case "Plus":
						{
							// A Plus leaves the expression waiting for another operand. The
							// function controls stay disabled until a field is appended again.
							txtReturnValue.Text = txtReturnValue.Text.Trim() + " + ";							
							btnAddFunction.Enabled = false;
							cbFunctions.Enabled = false;
							break;
						}
					case "TrimEnd":
						{
							txtReturnValue.Text = txtReturnValue.Text.Trim() + ".TrimEnd()";
							break;
						}
					case "TrimStart":
						{
							txtReturnValue.Text = txtReturnValue.Text.Trim() + ".TrimStart()";
							break;
						}
					case "ToUpper":
						{
							txtReturnValue.Text = txtReturnValue.Text.Trim() + ".ToUpper()";
							break;
						}
					case "ToLower":
						{
							txtReturnValue.Text = txtReturnValue.Text.Trim() + ".ToLower()";
							break;
						}
					case "Replace":
						{
							lvInputParameter = new TwoParameterEntry();
							lvInputParameter.Param1Numberic = false;
							lvInputParameter.Param2Numberic = false;
							
							string lvString = "Replace";
							// Left-pads the label to 20 characters with underscores, so "Replace"
							// (7 characters) gets 13 leading underscores. "Number of characters"
							// is exactly 20 and gets none.
							lvInputParameter.lblParam1.Text = lvString.PadLeft(20, Convert.ToChar("_"));
							
							lvString = "Replace With";
							lvInputParameter.lblParam2.Text = lvString.PadLeft(20, Convert.ToChar("_"));
							lvInputParameter.Text = "Replace - Parameters Entry";
							lvInputParameter.Enabled = true;
							lvInputParameter.rtbDescription.Text = "Replaces all occurrences of the \"Replace\" string in the field, with \"Replace With\" string.";
							lvInputParameter.ShowDialog();
							// Both Replace arguments are wrapped in double quotes as string
							// literals, so "a" and "b" give .Replace("a","b").
							if (lvInputParameter.OK)
							{
								// build the list for replace ,for replace the input para shouldb be (Replace, ReplaceWith) accepted by the system
								txtReturnValue.Text =   txtReturnValue.Text.Trim() + ".Replace(\"" + lvInputParameter.txtParam1.Text.Trim() + "\",\"" + lvInputParameter.txtParam2.Text.Trim() + "\")";
							}
							// The parameter text boxes are read before Close and Dispose; reading
							// them afterwards would use a disposed form.
							lvInputParameter.Close();
							lvInputParameter.Dispose();
							break;
						}
					case "Remove":
						{
							lvInputParameter = new TwoParameterEntry();
							lvInputParameter.Param1Numberic = true;
							lvInputParameter.Param2Numberic = true;
							
							string lvString = "From position";
							lvInputParameter.lblParam1.Text = lvString.PadLeft(20, Convert.ToChar("_"));
							
							lvString = "Number of characters";
							lvInputParameter.lblParam2.Text = lvString.PadLeft(20, Convert.ToChar("_"));
							lvInputParameter.Text = "Remove -  Parameters Entry";
							lvInputParameter.Enabled = true;
							lvInputParameter.rtbDescription.Text = "Deletes a specified number of characters from the field beginning at a specified position.\nFirst character starts at location 0.";
							lvInputParameter.ShowDialog();
							if (lvInputParameter.OK)
							{
								// Both arguments are marked numeric and are placed without quotes,
								// so 0 and 3 give .Remove(0,3).
								txtReturnValue.Text =   txtReturnValue.Text.Trim() + ".Remove(" + lvInputParameter.txtParam1.Text.Trim() + "," + lvInputParameter.txtParam2.Text.Trim() + ")";
							}
							lvInputParameter.Close();
							lvInputParameter.Dispose();
							break;
						}
					case "Substring":
						{
							lvInputParameter = new TwoParameterEntry();
							lvInputParameter.Param1Numberic = true;
							lvInputParameter.Param2Numberic = true;
							
							string lvString = "From position";
							lvInputParameter.lblParam1.Text = lvString.PadLeft(20, Convert.ToChar("_"));
							
							lvString = "Number of characters";
							lvInputParameter.lblParam2.Text = lvString.PadLeft(20, Convert.ToChar("_"));
							lvInputParameter.Text = "Substring -  Parameters Entry";
							lvInputParameter.Enabled = true;
							lvInputParameter.rtbDescription.Text = "Retrieves a substring from the field starting from specified position (first parameter). NOTE: First character starts at location 0. \nSecond parameter contains number of characters to be extracted.";
							lvInputParameter.ShowDialog();
							if (lvInputParameter.OK)
							{
								// Uses the same unquoted argument pair as Remove, for example
								// .Substring(2,4).
								txtReturnValue.Text =   txtReturnValue.Text.Trim() + ".Substring(" + lvInputParameter.txtParam1.Text.Trim() + "," + lvInputParameter.txtParam2.Text.Trim() + ")";
							}
							lvInputParameter.Close();
							lvInputParameter.Dispose();
							break;
						}
					case "Insert":
						{
							lvInputParameter = new TwoParameterEntry();
							lvInputParameter.Param1Numberic = true;
							lvInputParameter.Param2Numberic = false;
							
							string	lvString = "From position";
							lvInputParameter.lblParam1.Text = lvString.PadLeft(20, Convert.ToChar("_"));
							
							lvString = "Insert string";
							lvInputParameter.lblParam2.Text = lvString.PadLeft(20, Convert.ToChar("_"));
							lvInputParameter.Text = "Insert -  Parameters Entry";
							lvInputParameter.Enabled = true;
							lvInputParameter.rtbDescription.Text = "Inserts a specified string at a specified index position in the field. \nNOTE: First character starts at location 0.";
							lvInputParameter.ShowDialog();
							if (lvInputParameter.OK)
							{
								// Mixed quoting: the position is bare and the inserted text is
								// quoted, so 1 and "x" give .Insert(1,"x").
								txtReturnValue.Text =   txtReturnValue.Text.Trim() + ".Insert(" + lvInputParameter.txtParam1.Text.Trim() + ",\"" + lvInputParameter.txtParam2.Text.Trim() + "\")";
							}
							lvInputParameter.Close();
							lvInputParameter.Dispose();
							break;
						}
					case "PadLeft":
						{
							lvInputParameter = new TwoParameterEntry();
							lvInputParameter.Param1Numberic = true;
							lvInputParameter.Param2Numberic = false;
							// Only the length is asked for, so the second label and text box are
							// hidden and txtParam2 is never read.
							lvInputParameter.lblParam2.Visible = false;
							lvInputParameter.txtParam2.Visible = false;
							string lvString = "Total length";
							lvInputParameter.lblParam1.Text = lvString.PadLeft(20, Convert.ToChar("_"));
							lvInputParameter.Text = "PadLeft -  Parameters Entry";
							lvInputParameter.Enabled = true;
							lvInputParameter.rtbDescription.Text = "Right-aligns the characters in the field, padding on the left with spaces for a specified total length.";
							lvInputParameter.ShowDialog();
							if (lvInputParameter.OK)
							{
								// Produces a single-argument call such as .PadLeft(10), which pads
								// with spaces.
								txtReturnValue.Text =   txtReturnValue.Text.Trim() + ".PadLeft(" + lvInputParameter.txtParam1.Text.Trim() + ")";
							}
							lvInputParameter.Close();
							lvInputParameter.Dispose();
							break;
						}
					case "PadRight":
						{
							lvInputParameter = new TwoParameterEntry();
							lvInputParameter.Param1Numberic = true;
							lvInputParameter.Param2Numberic = false;
							lvInputParameter.lblParam2.Visible = false;
							lvInputParameter.txtParam2.Visible = false;
							string lvString = "Total length";
							lvInputParameter.lblParam1.Text = lvString.PadLeft(20, Convert.ToChar("_"));
							lvInputParameter.Text = "PadRight -  Parameters Entry";
							lvInputParameter.Enabled = true;
							lvInputParameter.rtbDescription.Text = "Left-aligns the characters in the field, padding on the right with spaces for a specified total length.";
							lvInputParameter.ShowDialog();
							if (lvInputParameter.OK)
							{
								// Builds the same single-argument form as PadLeft, for example
								// .PadRight(10).
								txtReturnValue.Text =   txtReturnValue.Text.Trim() + ".PadRight(" + lvInputParameter.txtParam1.Text.Trim() + ")";
							}
							lvInputParameter.Close();
							lvInputParameter.Dispose();
							break;
						}
				}
			}
			else
			{
				MessageBox.Show("To add a function you should first select the function.", "Function Not Selected", MessageBoxButtons.OK, MessageBoxIcon.Stop);
			}
		}
		
		/// <summary>
		/// Asks before appending, then runs the same AddFunction path as the Add Function button.
		/// </summary>
		void CbFunctionsSelectedIndexChanged(object sender, EventArgs e)
		{
			if (MessageBox.Show("Do you want to add selected function to the return value?", "Function Selected", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
			{
				AddFunction();
			}
		}
		
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Components are disposed only on an explicit Dispose, not during finalization.
			if (disposing) {
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		
		/// <summary>
		/// cbConstant is set to Checked before its CheckedChanged handler is attached, so the
		/// handler does not run here. The form therefore opens with the constant group enabled and
		/// the variable group disabled, as set in the designer. AcceptButton and CancelButton map
		/// Enter to OK and Esc to Cancel.
		/// </summary>
		void InitializeComponent()
		{
			var resources = new System.ComponentModel.ComponentResourceManager(typeof(CreateFunction));
			this.txtReturnValue = new System.Windows.Forms.TextBox();
			this.cbFunctions = new System.Windows.Forms.ComboBox();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.lblField = new System.Windows.Forms.Label();
			this.cbFields = new System.Windows.Forms.ComboBox();
			this.btnCancel = new System.Windows.Forms.Button();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnAddField = new System.Windows.Forms.Button();
			this.btnAddFunction = new System.Windows.Forms.Button();
			this.gbVariable = new System.Windows.Forms.GroupBox();
			this.cbConstant = new System.Windows.Forms.CheckBox();
			this.gbConstant = new System.Windows.Forms.GroupBox();
			this.label3 = new System.Windows.Forms.Label();
			this.txtConstant = new System.Windows.Forms.TextBox();
			this.gbVariable.SuspendLayout();
			this.gbConstant.SuspendLayout();
			this.SuspendLayout();
			// 
			// txtReturnValue
			// 
			this.txtReturnValue.Location = new System.Drawing.Point(87, 116);
			this.txtReturnValue.Name = "txtReturnValue";
			this.txtReturnValue.Size = new System.Drawing.Size(572, 20);
			this.txtReturnValue.TabIndex = 0;
			this.txtReturnValue.TextChanged += new System.EventHandler(this.TxtReturnValueTextChanged);
			// 
			// cbFunctions
			// 
			this.cbFunctions.FormattingEnabled = true;
			this.cbFunctions.Items.AddRange(new object[] {"Insert",
			"PadLeft",
			"PadRight",
			"Remove",
			"Replace",
			"Substring",
			"ToLower",
			"ToUpper",
			"Trim",
			"TrimEnd",
			"TrimStart",
			"Plus"});
			this.cbFunctions.Location = new System.Drawing.Point(77, 46);
			this.cbFunctions.Name = "cbFunctions";
			this.cbFunctions.Size = new System.Drawing.Size(170, 21);
			this.cbFunctions.TabIndex = 1;
			this.cbFunctions.SelectedIndexChanged += new System.EventHandler(this.CbFunctionsSelectedIndexChanged);
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(6, 49);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(53, 13);
			this.label1.TabIndex = 2;
			this.label1.Text = "Functions";
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(12, 119);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(69, 13);
			this.label2.TabIndex = 3;
			this.label2.Text = "Return Value";
			// 
			// lblField
			// 
			this.lblField.AutoSize = true;
			this.lblField.Location = new System.Drawing.Point(6, 25);
			this.lblField.Name = "lblField";
			this.lblField.Size = new System.Drawing.Size(34, 13);
			this.lblField.TabIndex = 4;
			this.lblField.Text = "Fields";
			// 
			// cbFields
			// 
			this.cbFields.FormattingEnabled = true;
			this.cbFields.Location = new System.Drawing.Point(77, 19);
			this.cbFields.Name = "cbFields";
			this.cbFields.Size = new System.Drawing.Size(170, 21);
			this.cbFields.TabIndex = 5;
			this.cbFields.SelectedIndexChanged += new System.EventHandler(this.CbFieldsSelectedIndexChanged);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(584, 146);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 6;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			this.btnCancel.Click += new System.EventHandler(this.BtnCancelClick);
			// 
			// btnOK
			// 
			this.btnOK.Location = new System.Drawing.Point(503, 146);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(75, 23);
			this.btnOK.TabIndex = 7;
			this.btnOK.Text = "OK";
			this.btnOK.UseVisualStyleBackColor = true;
			this.btnOK.Click += new System.EventHandler(this.BtnOKClick);
			// 
			// btnAddField
			// 
			this.btnAddField.Location = new System.Drawing.Point(253, 20);
			this.btnAddField.Name = "btnAddField";
			this.btnAddField.Size = new System.Drawing.Size(92, 23);
			this.btnAddField.TabIndex = 8;
			this.btnAddField.Text = "Add Field";
			this.btnAddField.UseVisualStyleBackColor = true;
			this.btnAddField.Click += new System.EventHandler(this.BtnAddFieldClick);
			// 
			// btnAddFunction
			// 
			this.btnAddFunction.Location = new System.Drawing.Point(253, 44);
			this.btnAddFunction.Name = "btnAddFunction";
			this.btnAddFunction.Size = new System.Drawing.Size(92, 23);
			this.btnAddFunction.TabIndex = 9;
			this.btnAddFunction.Text = "Add Function";
			this.btnAddFunction.UseVisualStyleBackColor = true;
			this.btnAddFunction.Click += new System.EventHandler(this.BtnAddFunctionClick);
			// 
			// gbVariable
			// 
			this.gbVariable.Controls.Add(this.btnAddField);
			this.gbVariable.Controls.Add(this.btnAddFunction);
			this.gbVariable.Controls.Add(this.cbFields);
			this.gbVariable.Controls.Add(this.lblField);
			this.gbVariable.Controls.Add(this.label1);
			this.gbVariable.Controls.Add(this.cbFunctions);
			this.gbVariable.Enabled = false;
			this.gbVariable.Location = new System.Drawing.Point(303, 17);
			this.gbVariable.Name = "gbVariable";
			this.gbVariable.Size = new System.Drawing.Size(356, 77);
			this.gbVariable.TabIndex = 10;
			this.gbVariable.TabStop = false;
			this.gbVariable.Text = "Variable";
			// 
			// cbConstant
			// 
			this.cbConstant.AutoSize = true;
			this.cbConstant.Checked = true;
			this.cbConstant.CheckState = System.Windows.Forms.CheckState.Checked;
			this.cbConstant.Location = new System.Drawing.Point(12, 13);
			this.cbConstant.Name = "cbConstant";
			this.cbConstant.Size = new System.Drawing.Size(108, 17);
			this.cbConstant.TabIndex = 11;
			this.cbConstant.Text = "Value is Constant";
			this.cbConstant.UseVisualStyleBackColor = true;
			this.cbConstant.CheckedChanged += new System.EventHandler(this.CbConstantCheckedChanged);
			// 
			// gbConstant
			// 
			this.gbConstant.Controls.Add(this.txtConstant);
			this.gbConstant.Controls.Add(this.label3);
			this.gbConstant.Location = new System.Drawing.Point(12, 36);
			this.gbConstant.Name = "gbConstant";
			this.gbConstant.Size = new System.Drawing.Size(274, 58);
			this.gbConstant.TabIndex = 12;
			this.gbConstant.TabStop = false;
			this.gbConstant.Text = "Constant";
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(6, 30);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(34, 13);
			this.label3.TabIndex = 0;
			this.label3.Text = "Value";
			// 
			// txtConstant
			// 
			this.txtConstant.Location = new System.Drawing.Point(46, 27);
			this.txtConstant.Name = "txtConstant";
			this.txtConstant.Size = new System.Drawing.Size(222, 20);
			this.txtConstant.TabIndex = 1;
			this.txtConstant.MouseLeave += new System.EventHandler(this.TxtConstantMouseLeave);
			this.txtConstant.Leave += new System.EventHandler(this.TxtConstantLeave);
			// 
			// CreateFunction
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(671, 181);
			this.Controls.Add(this.gbConstant);
			this.Controls.Add(this.cbConstant);
			this.Controls.Add(this.gbVariable);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.txtReturnValue);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.Name = "CreateFunction";
			this.Text = "Create Set Value";
			this.Load += new System.EventHandler(this.CreateFunction_Load);
			this.gbVariable.ResumeLayout(false);
			this.gbVariable.PerformLayout();
			this.gbConstant.ResumeLayout(false);
			this.gbConstant.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
