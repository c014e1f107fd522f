/*
 * When the form loads, Registration_Load reads LSCK0001.TML in the application folder through
 * ProvjeriKljuceve and fills the read-only text box with either the registered name, version,
 * seats, expiry and affiliate or the reason the keys were rejected. Close and Escape both close
 * the dialog.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace TextMaster
{
    /// <summary>
    /// Shows whom this copy is registered to, as ProvjeriKljuceve reads the keys, or that it is
    /// not registered.
    /// </summary>
    public class Registration : Form
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.TextBox txtText;
        private System.Windows.Forms.Button btnClose;

        public Registration()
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

        private void Registration_Load(object sender, EventArgs e)
        {
            ProvjeriKljuceve Kljucevi = new ProvjeriKljuceve();
            // ProvjeriKljuc reports every failure through OK and Error rather than by throwing, so
            // no handler is needed here.
            Kljucevi.ProvjeriKljuc(System.IO.Path.Combine(Application.StartupPath, "LSCK0001.TML"));
            if (Kljucevi.OK)
            {
                // OK does not depend on the date, so a key past its expiry is still listed as
                // registered; the date gets " (expired)" appended when it is earlier than now.
                string expires = "never";
                if (Kljucevi.UsingExpireDate)
                {
                    expires = Kljucevi.Expires.ToShortDateString();
                    if (Kljucevi.Expires < DateTime.Now) expires += " (expired)";
                }
                txtText.Lines = new string[] {
                    "This copy of TextMaster is registered.",
                    "",
                    "Name:       " + Kljucevi.Name,
                    "Version:    " + Kljucevi.Version + " " + Kljucevi.VersionNumber,
                    "Seats:      " + Kljucevi.Seats,
                    "Expires:    " + expires,
                    "Affiliate:  " + Kljucevi.Affiliate};
            }
            else
            {
                // Error holds the reason set by ProvjeriKljuc, for example that the key file was
                // not found.
                txtText.Lines = new string[] {
                    "This copy of TextMaster is not registered.",
                    "",
                    Kljucevi.Error,
                    "",
                    "It runs as an evaluation version for 30 days from installation."};
            }
        }

        /// <summary>
        /// CancelButton is btnClose, so Escape closes the dialog the same way the button does.
        /// </summary>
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
            this.txtText.Size = new System.Drawing.Size(416, 181);
            this.txtText.TabStop = false;
            // 
            // btnClose
            // 
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClose.Location = new System.Drawing.Point(353, 205);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 0;
            this.btnClose.Text = "Close";
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // Registration
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnClose;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ClientSize = new System.Drawing.Size(440, 240);
            this.Controls.Add(this.txtText);
            this.Controls.Add(this.btnClose);
            this.Name = "Registration";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "TextMaster Registration";
            this.Load += new System.EventHandler(this.Registration_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
