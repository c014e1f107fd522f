// Example for GardeZo: does the host's part. Reads the command line into an AdminConsoleCE, loads
// a BAMServiceProperties from the database and shows it in a property grid with its editors.
// Arguments: server:NAME db:DB1[,DB2] authentication:windows|sql [user:NAME password:PW]
// (default server:localhost db:CALLEDOR authentication:windows).
using System;
using System.Drawing;
using System.Threading.Tasks;
using System.Windows.Forms;
using DevExpress.XtraVerticalGrid;
using GardeZo;

namespace GardeZoExample
{
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            CommandLineArguments arguments = new CommandLineArguments(args);
            AdminConsoleCE ace = new AdminConsoleCE();
            // Only DBs[0] becomes the database, so further entries in DBs are ignored; an
            // Authentication of 1 selects SQL Server login and any other value selects Windows.
            ace.ServerName = arguments.Server == "" ? "localhost" : arguments.Server;
            ace.DatabaseName = arguments.DBs == null ? "CALLEDOR" : arguments.DBs[0];
            ace.LoginAuthenticationType = arguments.Authentication == 1 ? AuthenticationType.SQLServer : AuthenticationType.Windows;
            // User and password come from the raw arguments: prefixes match in any case and the
            // rest is kept as typed, so 'User:sa' gives 'sa'; a repeat overwrites the earlier one.
            foreach (string arg in args)
            {
                if (arg.StartsWith("user:", StringComparison.OrdinalIgnoreCase)) ace.UserName = arg.Substring(5);
                if (arg.StartsWith("password:", StringComparison.OrdinalIgnoreCase)) ace.Password = arg.Substring(9);
            }
            ace.ConnectionTimeOut = 3;

            BAMServiceProperties service = new BAMServiceProperties();
            // ConnString is read once here, after every login field above has been set.
            service.MSSQLConnectionString = ace.ConnString;
            service.BAMControlEnvironment = ace;

            Form form = new Form();
            form.Text = "GardeZo example: " + ace.ServerName + " / " + ace.DatabaseName;
            form.ClientSize = new Size(480, 520);
            PropertyGridControl grid = new PropertyGridControl();
            grid.Dock = DockStyle.Fill;
            Label status = new Label();
            status.Dock = DockStyle.Bottom;
            status.Height = 60;
            status.ForeColor = Color.DarkRed;
            form.Controls.Add(grid);
            form.Controls.Add(status);
            grid.SelectedObject = service;

            // Loading waits for Shown so the form is visible first; Task.Run puts Load on a worker
            // thread and the await resumes on the UI thread for the grid and status updates.
            form.Shown += async delegate
            {
                LoadingPanel loading = new LoadingPanel(grid, null);
                status.Text = "Loading service " + service.DisplayID + " from " + ace.ServerName + " ...";
                try
                {
                    await Task.Run(() => service.Load());
                    // Reassigning SelectedObject refreshes the grid with the loaded values before
                    // AdjustEditors gets the grid.
                    grid.SelectedObject = service;
                    service.AdjustEditors(grid);
                    status.Text = "";
                }
                catch (Exception ex)
                {
                    // A failure in Load or AdjustEditors only ends up as status text; the form
                    // stays open.
                    status.Text = ex.Message;
                }
                finally
                {
                    loading.Dispose();
                }
            };
            Application.Run(form);
        }
    }
}
