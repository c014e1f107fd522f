/*
 * Shows the licence terms in an inherited text window; its only constructor names the form, titles
 * it and fills the text box with the agreement, and the rest of its behaviour comes from
 * TextWindow.
 */
using System;

namespace TextMaster
{
    /// <summary>
    /// The licence agreement text.
    /// </summary>
    public class LicenseAgreement : TextWindow
    {
        /// <summary>
        /// Runs after TextWindow's constructor, which must already have created txtText.
        /// </summary>
        public LicenseAgreement()
        {
            this.Name = "LicenseAgreement";
            this.Text = "TextMaster License Agreement";
            // Each string is one displayed line; the 30-day and seat terms here are text only and
            // are not checked by this class.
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
        }
    }
}
