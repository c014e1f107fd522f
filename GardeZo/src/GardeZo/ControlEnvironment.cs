using System;
using System.Data.SqlClient;
using DevExpress.XtraEditors;

namespace GardeZo
{
    /// <summary>
    /// Login type of the session; the codes are those CommandLineArguments.Authentication gives.
    /// </summary>
    public enum AuthenticationType
    {
        Windows = 0,
        SQLServer = 1
    }

    /// <summary>
    /// The session of a BAM program: connection settings, language, the current case and service,
    /// and SQL helpers over the main database.
    /// </summary>
    public class ControlEnvironment
    {
        public bool IsAzure { get; set; }
        public string DatabaseTablePrefix { get; set; } = "";
        public bool PermissionsDisabled { get; set; }

        public string ServerName { get; set; } = "";
        public string DatabaseName { get; set; } = "";
        public string UserName { get; set; } = "";
        public string Password { get; set; } = "";
        public AuthenticationType LoginAuthenticationType { get; set; } = AuthenticationType.Windows;
        public int ConnectionTimeOut { get; set; } = 15;

        public int LanguageID { get; set; }

        // -1 means no case or service is chosen.
        public int CaseID { get; set; } = -1;
        public int ServiceID { get; set; } = -1;
        public int CaseNoteID { get; set; } = -1;
        public int ServiceNoteID { get; set; } = -1;

        // Empty until looked up or set.
        public string ServiceName { get; set; } = "";
        public string CustomerName { get; set; } = "";
        public string ClientName { get; set; } = "";

        /// <summary>
        /// A new, unopened connection to the main database (the string AdminConsoleCE.ConnString gives).
        /// </summary>
        public SqlConnection GetSQLConnection()
        {
            string Conn = "Data Source=" + ServerName + ";Initial Catalog=" + DatabaseName;
            if (LoginAuthenticationType == AuthenticationType.SQLServer)
            {
                Conn += ";User ID=" + UserName + ";Password=" + Password;
            }
            else
            {
                Conn += ";integrated security=SSPI;persist security info=False;Trusted_Connection=Yes";
            }
            Conn += ";Connect Timeout=" + ConnectionTimeOut;
            return new SqlConnection(Conn);
        }

        public SqlCommand GetSQLCommand()
        {
            return new SqlCommand();
        }

        /// <summary>
        /// First column of the first row of the query, or null when there is no row.
        /// </summary>
        public object GetScalar(string SQL)
        {
            using (SqlConnection conn = GetSQLConnection())
            {
                conn.Open();
                using (SqlCommand command = new SqlCommand(SQL, conn))
                {
                    return command.ExecuteScalar();
                }
            }
        }

        /// <summary>
        /// Fills the combo box with one ComboInfo per row of the query, read from the named columns.
        /// </summary>
        public void LoadDataInCombo(ComboBoxEdit cb, string SQL, string DescriptionColumn, string ExtDescriptionColumn, string RowIDColumn, string DisplayIDColumn, int LanguageID2, int ReturnStringType)
        {
            try
            {
                using (SqlConnection conn = GetSQLConnection())
                {
                    conn.Open();
                    SqlCommand command = new SqlCommand(SQL, conn);
                    using (SqlDataReader r = command.ExecuteReader())
                    {
                        cb.Properties.Items.Clear();
                        while (r.Read())
                        {
                            string strDescription = r[DescriptionColumn] == DBNull.Value ? "" : (string)r[DescriptionColumn];
                            string strExtDescription = r[ExtDescriptionColumn] == DBNull.Value ? "" : (string)r[ExtDescriptionColumn];
                            cb.Properties.Items.Add(new ComboInfo(strDescription, strExtDescription, (int)r[RowIDColumn], (int)r[DisplayIDColumn], ReturnStringType));
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                XtraMessageBox.Show(ex.Message, "Error");
            }
        }
    }
}
