using System;
using System.Collections.Generic;
using System.Text;

namespace BelriRia
{
    using System.ComponentModel;
    using System.Windows.Forms;

    partial class Encoding
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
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
            this.cbDefault = new System.Windows.Forms.CheckBox();
            this.comboBoxType = new System.Windows.Forms.ComboBox();
            this.comboBoxEncodings = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            // 
            // cbDefault
            // 
            this.cbDefault.AutoSize = true;
            this.cbDefault.Checked = true;
            this.cbDefault.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbDefault.Location = new System.Drawing.Point(0, 3);
            this.cbDefault.Name = "cbDefault";
            this.cbDefault.Size = new System.Drawing.Size(60, 17);
            this.cbDefault.TabIndex = 0;
            this.cbDefault.Text = "Default";
            this.cbDefault.UseVisualStyleBackColor = true;
            this.cbDefault.CheckedChanged += new System.EventHandler(this.cbDefault_CheckedChanged);
            // 
            // comboBoxType
            // 
            this.comboBoxType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxType.Enabled = false;
            this.comboBoxType.FormattingEnabled = true;
            this.comboBoxType.Items.AddRange(new object[] {
            "Common",
            "All"});
            this.comboBoxType.Location = new System.Drawing.Point(61, 1);
            this.comboBoxType.Name = "comboBoxType";
            this.comboBoxType.Size = new System.Drawing.Size(68, 21);
            this.comboBoxType.TabIndex = 2;
            this.comboBoxType.Visible = false;
            this.comboBoxType.SelectedIndexChanged += new System.EventHandler(this.comboBoxType_SelectedIndexChanged);
            // 
            // comboBoxEncodings
            // 
            this.comboBoxEncodings.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxEncodings.Enabled = false;
            this.comboBoxEncodings.FormattingEnabled = true;
            this.comboBoxEncodings.Location = new System.Drawing.Point(61, 1);
            this.comboBoxEncodings.Name = "comboBoxEncodings";
            this.comboBoxEncodings.Size = new System.Drawing.Size(247, 21);
            this.comboBoxEncodings.TabIndex = 1;
            // 
            // Encoding
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.cbDefault);
            this.Controls.Add(this.comboBoxEncodings);
            this.Controls.Add(this.comboBoxType);
            this.Name = "Encoding";
            this.Size = new System.Drawing.Size(312, 23);
            this.Load += new System.EventHandler(this.Encoding_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        public ComboBox comboBoxEncodings;
        public CheckBox cbDefault;
        public ComboBox comboBoxType;
    }
}
