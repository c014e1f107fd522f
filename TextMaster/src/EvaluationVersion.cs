using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace TextMaster
{
    /// <summary>
    /// The modal notice shown by the start-up licence check while the program runs without valid
    /// registration keys. The trial is counted as Form1_Load counts it: whole days since the
    /// program folder (Application.StartupPath) was created, 30 days allowed.
    /// </summary>
    public class EvaluationVersion : Form
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label lblTitle;
        private System.Windows.Forms.Label lblDays;
        private System.Windows.Forms.Label lblKeys;
        private System.Windows.Forms.Button btnOK;

        /// <summary>
        /// Length of the trial in days, as tested in Form1_Load.
        /// </summary>
        public const int EvaluationDays = 30;

        public EvaluationVersion()
        {
            InitializeComponent();
            lblDays.Text = DaysText();
            lblKeys.Text = "To register, place the registration keys LSCK0001.TML and LSCK0002.TML in " +
                Application.StartupPath + ".";
        }

        /// <summary>
        /// Days of the trial left: 30 less the whole days since the program folder was created.
        /// Form1_Load lets the program run while this is 0 or more.
        /// </summary>
        public static int DaysLeft()
        {
            TimeSpan Razlika = DateTime.Now - Directory.GetCreationTime(Application.StartupPath);
            return EvaluationDays - Razlika.Days;
        }

        private static string DaysText()
        {
            int Dana = DaysLeft();
            if (Dana < 0)
            {
                return "The evaluation period of " + EvaluationDays.ToString() + " days has expired.";
            }
            if (Dana == 1)
            {
                return "1 day of the " + EvaluationDays.ToString() + "-day evaluation period is left.";
            }
            return Dana.ToString() + " days of the " + EvaluationDays.ToString() + "-day evaluation period are left.";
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
            this.lblTitle = new System.Windows.Forms.Label();
            this.lblDays = new System.Windows.Forms.Label();
            this.lblKeys = new System.Windows.Forms.Label();
            this.btnOK = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblTitle
            // 
            this.lblTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTitle.Location = new System.Drawing.Point(12, 12);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(376, 24);
            this.lblTitle.TabIndex = 0;
            this.lblTitle.Text = "Text Master - Evaluation Version";
            // 
            // lblDays
            // 
            this.lblDays.Location = new System.Drawing.Point(12, 48);
            this.lblDays.Name = "lblDays";
            this.lblDays.Size = new System.Drawing.Size(376, 20);
            this.lblDays.TabIndex = 1;
            // 
            // lblKeys
            // 
            this.lblKeys.Location = new System.Drawing.Point(12, 76);
            this.lblKeys.Name = "lblKeys";
            this.lblKeys.Size = new System.Drawing.Size(376, 44);
            this.lblKeys.TabIndex = 2;
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(313, 128);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 3;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            // 
            // EvaluationVersion
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnOK;
            this.ClientSize = new System.Drawing.Size(400, 163);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.lblKeys);
            this.Controls.Add(this.lblDays);
            this.Controls.Add(this.lblTitle);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "EvaluationVersion";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Evaluation Version";
            this.ResumeLayout(false);
        }
    }
}
