/*
 * Overlays a DevExpress progress panel on a control: it copies the supplied look-and-feel or else
 * the control's own, centers itself on the control, and joins the control's container so both use
 * the same coordinates.
 */
using System.Windows.Forms;
using DevExpress.XtraWaitForm;
using DevExpress.LookAndFeel;
using DevExpress.XtraEditors;
using DevExpress.XtraSplashScreen;
using DevExpress.XtraEditors.Controls;

namespace GardeZo
{
    public class LoadingPanel : ProgressPanel
    {
        Control fParent;
        public LoadingPanel(Control parent, UserLookAndFeel lookAndFeel)
        {
            if (lookAndFeel != null)
            {
                base.LookAndFeel.Assign(lookAndFeel);
            }
            else if (parent is ISupportLookAndFeel)
            {
                base.LookAndFeel.Assign(((ISupportLookAndFeel)parent).LookAndFeel);
            }
            // Marks the calling thread as a background thread, so that thread alone won't keep the
            // process alive.
            System.Threading.Thread.CurrentThread.IsBackground = true;
            this.fParent = parent;
            this.Relocate();
            this.Parent = parent.Parent;
            this.BringToFront();
        }
   
    
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }

        public void Relocate()
        {
            // Example: a control at (100,50) sized 400x200 and a panel sized 200x100 give a
            // location of (200,100).
            Location = new System.Drawing.Point(fParent.Location.X + fParent.Width / 2 - Width / 2, fParent.Location.Y + fParent.Height / 2 - Height / 2);
        }
    
    }
}
