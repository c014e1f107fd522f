// Stand-in for DevExpress.XtraEditors.XtraMessageBox: shows a plain WinForms MessageBox.
using System.Windows.Forms;

namespace DevExpress.XtraEditors
{
    /// <summary>
    /// Plain boxes, not DevExpress's skinned ones.
    /// </summary>
    public static class XtraMessageBox
    {
        public static DialogResult Show(string text, string caption)
        {
            return MessageBox.Show(text, caption);
        }

        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return MessageBox.Show(text, caption, buttons, icon);
        }
    }
}
