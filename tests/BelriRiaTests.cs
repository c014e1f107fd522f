/*
 * Checks the encoding picker: with IsDefault off, CodePageNo follows the chosen list entry, whose
 * first six characters hold the code page number; with IsDefault on, it reports -1.
 */
using Xunit;

namespace Tests
{
    public class BelriRiaTests
    {
        [Fact]
        public void PicksCodePageAndDefault()
        {
            BelriRia.Encoding picker = new BelriRia.Encoding();
            Assert.True(picker.comboBoxEncodings.Items.Count > 0);
            picker.IsDefault = false;
            picker.comboBoxEncodings.SelectedIndex = picker.comboBoxEncodings.Items.Count - 1;
            string entry = picker.comboBoxEncodings.Text;
            Assert.Equal(int.Parse(entry.Substring(0, 6).Trim()), picker.CodePageNo);
            picker.IsDefault = true;
            Assert.Equal(-1, picker.CodePageNo);
        }
    }
}
