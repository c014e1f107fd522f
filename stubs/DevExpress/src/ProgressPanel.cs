// Stand-in for DevExpress.XtraWaitForm.ProgressPanel: a panel that paints a wait caption and
// description.
using System.Drawing;
using System.Windows.Forms;
using DevExpress.LookAndFeel;

namespace DevExpress.XtraWaitForm
{
    public class ProgressPanel : Control, ISupportLookAndFeel
    {
        UserLookAndFeel lookAndFeel = new UserLookAndFeel();

        public ProgressPanel()
        {
            Size = new Size(246, 66);
            BackColor = SystemColors.Window;
        }

        public UserLookAndFeel LookAndFeel { get { return lookAndFeel; } }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            e.Graphics.DrawRectangle(SystemPens.ControlDark, 0, 0, Width - 1, Height - 1);
            using (Font bold = new Font(Font, FontStyle.Bold))
            {
                // Fixed text here; DevExpress's ProgressPanel draws its settable Caption and
                // Description instead.
                e.Graphics.DrawString("Please Wait", bold, SystemBrushes.WindowText, 12, 14);
            }
            e.Graphics.DrawString("Loading ...", Font, SystemBrushes.WindowText, 12, 36);
        }
    }
}
