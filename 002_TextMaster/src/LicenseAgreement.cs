using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace TextMaster
{
    /// <summary>
    /// The licence agreement text.
    /// </summary>
    public class LicenseAgreement : Form
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.TextBox txtText;
        private System.Windows.Forms.Button btnClose;

        public LicenseAgreement()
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
            this.txtText.Size = new System.Drawing.Size(536, 341);
            this.txtText.TabStop = false;
            this.txtText.Lines = new string[] {
            "TEXTMASTER LICENSE AGREEMENT",
            "",
            "TextMaster is licensed, not sold. By installing or using it you accept this agreement.",
            "",
            "Evaluation. You may use TextMaster without registering it for 30 days from installation, to evaluate it. Using it after that requires a registration key.",
            "",
            "Registered use. A registration key allows TextMaster to be used on as many computers at a time as the number of seats it was issued for. Registration keys may not be copied to others, shared or published.",
            "",
            "Restrictions. You may not change the program to get past its evaluation or registration checks, and you may not rent, lend or resell it.",
            "",
            "No warranty. TextMaster is provided \"as is\", without warranty of any kind. Its author is not liable for any loss of data or other damage that comes from using it. Queries can change, delete and move files: keep copies of the files you work on."};
            // 
            // btnClose
            // 
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClose.Location = new System.Drawing.Point(473, 365);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 0;
            this.btnClose.Text = "Close";
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // LicenseAgreement
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(560, 400);
            this.Controls.Add(this.txtText);
            this.Controls.Add(this.btnClose);
            this.Name = "LicenseAgreement";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "TextMaster License Agreement";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
