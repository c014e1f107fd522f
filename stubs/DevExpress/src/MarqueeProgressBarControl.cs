// Stand-in for DevExpress.XtraEditors.MarqueeProgressBarControl: a bar with a moving block that
// shows its Text as title, passed through CustomDisplayText first.
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    public class MarqueeProgressBarControl : Control, ISupportLookAndFeel
    {
        UserLookAndFeel lookAndFeel = new UserLookAndFeel();
        Timer timer = new Timer();
        int position;

        public MarqueeProgressBarControl()
        {
            Properties = new RepositoryItemMarqueeProgressBar();
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint, true);
            timer.Interval = 100;
            // Speed is fixed here (100 ms ticks, 8-pixel steps), unlike DevExpress, which takes it
            // from Properties.MarqueeAnimationSpeed.
            timer.Tick += delegate { position = (position + 8) % Math.Max(Width, 1); Invalidate(); };
            timer.Start();
        }

        public UserLookAndFeel LookAndFeel { get { return lookAndFeel; } }

        public RepositoryItemMarqueeProgressBar Properties { get; private set; }

        public event CustomDisplayTextEventHandler CustomDisplayText;

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // Painting ignores LookAndFeel here, unlike DevExpress, which draws with the assigned
            // skin.
            e.Graphics.DrawRectangle(SystemPens.ControlDark, 0, 0, Width - 1, Height - 1);
            e.Graphics.FillRectangle(SystemBrushes.Highlight, position, 1, Width / 5, Height - 2);
            if (Properties.ShowTitle)
            {
                CustomDisplayTextEventArgs args = new CustomDisplayTextEventArgs(Text, Text);
                if (CustomDisplayText != null)
                {
                    CustomDisplayText(this, args);
                }
                TextRenderer.DrawText(e.Graphics, args.DisplayText, Font, ClientRectangle, ForeColor,
                    TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                timer.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}

namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItemMarqueeProgressBar : RepositoryItem
    {
        public bool ShowTitle;
    }
}
