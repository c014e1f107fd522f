// Example for BelriRia: puts the code-page picker on a form and shows what it returns.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace BelriRiaExample
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            // Built in code without a designer, with fixed positions: picker at the top, Show
            // button under it and the result label below.
            Form form = new Form();
            form.Text = "BelriRia example";
            form.ClientSize = new Size(340, 110);
            BelriRia.Encoding picker = new BelriRia.Encoding();
            picker.Location = new Point(10, 10);
            Label result = new Label();
            result.Location = new Point(10, 75);
            result.AutoSize = true;
            Button show = new Button();
            show.Text = "Show";
            show.Location = new Point(10, 40);
            // The anonymous delegate captures picker and result, so each click reads CodePageNo
            // and IsDefault afresh rather than the values at startup.
            show.Click += delegate { result.Text = "CodePageNo = " + picker.CodePageNo + ", IsDefault = " + picker.IsDefault; };
            form.Controls.Add(picker);
            form.Controls.Add(show);
            form.Controls.Add(result);
            Application.Run(form);
        }
    }
}
