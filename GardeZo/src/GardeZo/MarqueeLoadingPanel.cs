/*
 * Overlays a DevExpress marquee progress bar on a control, styled with the supplied look-and-feel
 * or else the control's own. The bar's size and position come from the control's bounds. It joins
 * the control's container so those coordinates match, and it shows its current value as its title
 * text.
 */
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.XtraEditors;
using DevExpress.XtraSplashScreen;
using DevExpress.Utils.Menu;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.Controls;

namespace GardeZo
{
       public class MarqueeLoadingPanel : MarqueeProgressBarControl
       {
           Control fParent;
           public MarqueeLoadingPanel(Control parent, UserLookAndFeel lookAndFeel)
           {
               if (lookAndFeel != null)
               {
                   base.LookAndFeel.Assign(lookAndFeel);
               }
               else if (parent is ISupportLookAndFeel)
               {
                   base.LookAndFeel.Assign(((ISupportLookAndFeel)parent).LookAndFeel);
               }
               // The width set below is half the control's, so a quarter-width offset centers the
               // bar horizontally; e.g. a 400x300 control at (0,0) gives location (100,100) and
               // size 200x50.
               this.Location = new System.Drawing.Point(parent.Location.X + parent.Width / 4, parent.Location.Y + parent.Height / 3);
               base.Properties.ShowTitle = true;

               this.CustomDisplayText += new CustomDisplayTextEventHandler(LoadingPanel_CustomDisplayText);
               this.Text = "";

               this.Width = parent.Width / 2;
               this.Height = parent.Height / 6;
               this.Parent = parent.Parent;
                this.BringToFront();
                fParent = parent;
           }

           void LoadingPanel_CustomDisplayText(object sender, CustomDisplayTextEventArgs e)
           {
               e.DisplayText = e.Value.ToString();
           }
    
           protected override void Dispose(bool disposing)
           {
               base.Dispose(disposing);
           }
       }
       
 
}
