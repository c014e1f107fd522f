/*
 * Lets the user pick a text code page or leave the choice at a default, and reports the choice as
 * a number. Each list entry starts with its code page number followed by " - ", and CodePageNo
 * reads that prefix back out of the entry text. The Default checkbox drives the control's state
 * through its CheckedChanged handler, which the CodePageNo and IsDefault setters also reach by
 * changing the checkbox.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.Drawing.Printing;

namespace BelriRia
{
    public partial class Encoding : UserControl
    {
        public Encoding()
        {
            InitializeComponent();
            LoadEncodingsAll();
        }

        #region Props

        /// <summary>
        /// Returns -1 when Default is checked, the text is blank or nothing is selected; otherwise
        /// parses the number before the first "-".
        /// </summary>
        public int CodePageNo
        {
            get
            {
                // For "   437 - ..." the first "-" is at index 7, so Substring(0, 6) gives "
                // 437" and Trim leaves 437; the cut stops one character early to drop the space
                // before the dash.
                if (!cbDefault.Checked && comboBoxEncodings.Text.Trim() != "" && comboBoxEncodings.SelectedIndex > -1 )
                    return Convert.ToInt32(comboBoxEncodings.Text.Substring(0, comboBoxEncodings.Text.IndexOf("-") - 1).Trim());
                else
                    return -1;
            }
            set
            {
                // If Default was checked, clearing it runs cbDefault_CheckedChanged, which enables
                // the lists and selects the first entry before the search below.
                this.cbDefault.Checked = false;
                // Compares each entry's first six characters, trimmed, with the number; if none
                // match, the earlier selection stays.
                for (int i = 0; i < comboBoxEncodings.Items.Count; i++)
                    if (comboBoxEncodings.Items[i].ToString().Substring(0, 6).Trim() == value.ToString())
                    {
                        comboBoxEncodings.SelectedIndex = i;
                        break;
                    }
            }
        }

        public bool IsDefault
        {
            get { return cbDefault.Checked; }
            // A change here raises cbDefault_CheckedChanged, which resets the selections.
            set { cbDefault.Checked = value; }
        }

        #endregion

        #region UTILITIES

        /// <summary>
        /// Rebuilds the list from every encoding the runtime reports, in the order returned.
        /// </summary>
        private void LoadEncodingsAll()
        {
            comboBoxEncodings.Items.Clear();
            foreach (System.Text.EncodingInfo ei in System.Text.Encoding.GetEncodings())
            {
                System.Text.Encoding e = ei.GetEncoding();
                // The code page is right-aligned to six characters, so 437 becomes "   437 - "
                // followed by the upper-cased name and the Windows code page.
                comboBoxEncodings.Items.Add(ei.CodePage.ToString().PadLeft(6) + " - " + ei.Name.ToUpper() + " (WCP " + e.WindowsCodePage.ToString() + ")");
            }
        }

        /// <summary>
        /// Numbers here are padded to five characters; the getter and setter still find them
        /// because they trim and cut at the dash.
        /// </summary>
        private void LoadEncodingsCommon()
        {
            comboBoxEncodings.Items.Clear();
            comboBoxEncodings.Items.Add("  437 - Windows (US)");
            comboBoxEncodings.Items.Add("  720 - Windows (Arabic)");
            comboBoxEncodings.Items.Add("  737 - Windows (Greek)");
            comboBoxEncodings.Items.Add("  775 - Windows (Baltic)");
            comboBoxEncodings.Items.Add("  850 - Windows (Multilingual Latin I)");
            comboBoxEncodings.Items.Add("  852 - Windows (Latin II)");
            comboBoxEncodings.Items.Add("  855 - Windows (Cyrillic)");
            comboBoxEncodings.Items.Add("  857 - Windows (Turkish)");
            comboBoxEncodings.Items.Add("  858 - Windows (Multilingual Latin I + Euro)");
            comboBoxEncodings.Items.Add("  862 - Windows (Hebrew)");
            comboBoxEncodings.Items.Add("  866 - Windows (Russian)");
            comboBoxEncodings.Items.Add("  874 - Windows (Thai)");
            comboBoxEncodings.Items.Add("  932 - Windows (Japanese Shift-JIS)");
            comboBoxEncodings.Items.Add("  936 - Windows (Simplified Chinese GBK)");
            comboBoxEncodings.Items.Add("  949 - Windows (Korean)");
            comboBoxEncodings.Items.Add("  950 - Windows (Traditional Chinese Big5)");
            comboBoxEncodings.Items.Add(" 1250 - Windows (Central Europe)");
            comboBoxEncodings.Items.Add(" 1251 - Windows (Cyrillic)");
            comboBoxEncodings.Items.Add(" 1252 - Windows (Latin I)");
            comboBoxEncodings.Items.Add(" 1253 - Windows (Greek)");
            comboBoxEncodings.Items.Add(" 1254 - Windows (Turkish)");
            comboBoxEncodings.Items.Add(" 1255 - Windows (Hebrew)");
            comboBoxEncodings.Items.Add(" 1256 - Windows (Arabic)");
            comboBoxEncodings.Items.Add(" 1257 - Windows (Baltic)");
            comboBoxEncodings.Items.Add(" 1258 - Windows (Vietnam)");
            comboBoxEncodings.Items.Add("28591 - ISO-8859-1 (Latin 1)");
            comboBoxEncodings.Items.Add("28592 - ISO-8859-2 (Latin 2)");
            comboBoxEncodings.Items.Add("28593 - ISO-8859-3 (Latin 3)");
            comboBoxEncodings.Items.Add("28594 - ISO-8859-4 (Baltic)");
            comboBoxEncodings.Items.Add("28595 - ISO-8859-5 (Cyrillic)");
            comboBoxEncodings.Items.Add("28596 - ISO-8859-6 (Arabic)");
            comboBoxEncodings.Items.Add("28597 - ISO-8859-7 (Greek)");
            comboBoxEncodings.Items.Add("28598 - ISO-8859-8 (Hebrew)");
            comboBoxEncodings.Items.Add("28599 - ISO-8859-9 (Turkish)");
            comboBoxEncodings.Items.Add("28605 - ISO-8859-15 (Latin 9)");
        }

        #endregion UTILITIES

        private void Encoding_Load(object sender, EventArgs e)
        {
        }

        private void comboBoxType_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Index 0 loads the short list and selects its first entry; any other index loads the full
        /// list and selects its second entry.
        /// </summary>
        private void TypeChange()
        {
            if (comboBoxType.SelectedIndex == 0)
            {
                LoadEncodingsCommon();
                comboBoxEncodings.SelectedIndex = 0;
            }
            else
            {
                LoadEncodingsAll();
                comboBoxEncodings.SelectedIndex = 1;
            }
        }

        /// <summary>
        /// Checking clears both selections, so CodePageNo reads -1, and disables the lists;
        /// clearing enables them, selects the second type entry and the first encoding.
        /// </summary>
        private void cbDefault_CheckedChanged(object sender, EventArgs e)
        {
            if (cbDefault.Checked == true)
            {
                comboBoxType.SelectedIndex = -1;
                comboBoxEncodings.SelectedIndex = -1;
                comboBoxEncodings.Enabled = false;
                comboBoxType.Enabled = false;
            }
            else
            {
                comboBoxEncodings.Enabled = true;
                comboBoxType.Enabled = true;
                comboBoxType.SelectedIndex = 1;
                comboBoxEncodings.SelectedIndex = 0;
            }
        }
    }
}
