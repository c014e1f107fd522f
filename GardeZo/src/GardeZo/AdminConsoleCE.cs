/*
 * Adds the database and crypto helpers that an admin console uses on top of the inherited
 * ControlEnvironment settings. It builds SQL Server connection strings from the inherited server,
 * database and login values, and it fills DevExpress combo boxes from the BAM setup tables. It
 * also reads single values, counts and note IDs, and asks a database function for due dates. Most
 * query helpers open a fresh connection from GetSQLConnection, run one command and dispose both;
 * on an exception they show an XtraMessageBox and return a fallback value instead of throwing. The
 * three name properties cache their lookups in the base-class properties. The external-database
 * helpers share the scMain field and get the catalog name from BAM_Setup_System through
 * GetSetupSystemValue.
 */
using System;
using System.Text;
using System.Data.SqlClient;
using System.Windows.Forms;
using System.Security.Cryptography;
using System.IO;
using DevExpress.XtraEditors;
using System.Data;
using DevExpress.XtraEditors.Controls;
using System.Data.OleDb;



namespace GardeZo
{
    public class AdminConsoleCE : ControlEnvironment
    {
        
        /// <summary>
        /// Sets the inherited environment flags before any query runs; every table name hard-coded
        /// in this class carries the same prefix given here.
        /// </summary>
        public AdminConsoleCE()
        {
            IsAzure = false;
            DatabaseTablePrefix = "BAM_";
            PermissionsDisabled = true;
        }

        /// <summary>
        /// Backing value for CanImpersonateRoleID; it reads 7 until a caller assigns another role
        /// ID.
        /// </summary>
        int intCanImpersonateRoleID = 7;
        public int CanImpersonateRoleID
        {
            get { return intCanImpersonateRoleID; }
            set { intCanImpersonateRoleID = value; }
        }

        /// <summary>
        /// Starts as an empty string rather than null, so callers can test Impersonating with
        /// string comparisons straight away.
        /// </summary>
        string strImpersonating = "";
        public string Impersonating
        {
            get { return strImpersonating; }
            set { strImpersonating = value; }
        }

        /// <summary>
        /// These three to-do selections also start empty, and this class only stores them for
        /// callers.
        /// </summary>
        string strToDoAPBillSelected = "";
        public string ToDoAPBillSelected { get { return strToDoAPBillSelected; } set { strToDoAPBillSelected = value; } }

        string strToDoARBillSelected = "";
        public string ToDoARBillSelected { get { return strToDoARBillSelected; } set { strToDoARBillSelected = value; } }

        string strToDoReportSelected = "";
        public string ToDoReportSelected { get { return strToDoReportSelected; } set { strToDoReportSelected = value; } }

        /// <summary>
        /// Lazily fills the cached service name. Example: with an empty cache, ServiceID 3, CaseID
        /// 10 and LanguageID 1, it queries HDRDisplayID = 3 and LanguageID2 = 1 and caches the
        /// first Description. Because an empty result is stored as string.Empty, a failed or
        /// missing lookup runs the query again on the next read.
        /// </summary>
        public  String ServiceName
        {
            get
            {
                if (base.ServiceName == string.Empty)
                {
                    if (ServiceID > -1 && CaseID > -1)
                    {
                        try
                        {
                            
                            // If GetScalar returns null, calling ToString on it throws, and the
                            // catch below caches the empty string instead.
                            base.ServiceName = GetScalar("select top 1 [Description] from BAM_Setup_Service_HDR where HDRDisplayID = " + ServiceID + " and LanguageID2 = " + LanguageID).ToString();
                        }
                        catch
                        {
                            base.ServiceName = "";
                        }
                    }

                    else
                    {
                        base.ServiceName = "";
                    }

                }
                
                return base.ServiceName;
            }
            
            set {
                base.ServiceName = value;
            
            }
        }
        /// <summary>
        /// Resolves the case's CustomerID in BAM_Case_MSTR and then that company's CompanyName,
        /// caching the result in the base property. An empty result is looked up again on the next
        /// read.
        /// </summary>
        public string CustomerName
        {
            get
            {
                if (base.CustomerName == string.Empty)
                {
                    if (ServiceID > -1 && ServiceID > -1)
                    {
                        try
                        {
                            base.CustomerName = GetScalar("select top 1 CompanyName from BAM_GEntity_Company_MSTR where RowID = (select CustomerID from BAM_Case_MSTR where CaseID = " + CaseID + ")").ToString();
                        }
                        catch
                        {
                            base.CustomerName = "";
                        }
                    }

                    else
                    {
                        base.CustomerName = "";
                    }

                }
                return base.CustomerName;
            }
            set
            {
                base.CustomerName = value;

            }
        }
        /// <summary>
        /// Works like CustomerName, but follows the case's ClientID to the DisplayName in
        /// BAM_GEntity_Individual_MSTR.
        /// </summary>
        public string ClientName
        {
            get
            {
                if (base.ClientName == string.Empty)
                {
                    if (ServiceID > -1 && ServiceID > -1)
                    {
                        try
                        {
                            base.ClientName = GetScalar("select top 1 DisplayName from BAM_GEntity_Individual_MSTR where RowID = (select ClientID from BAM_Case_MSTR where CaseID = " + CaseID + ")").ToString();
                        }
                        catch
                        {
                            base.ClientName = "";
                        }
                    }

                    else
                    {
                        base.ClientName = "";
                    }

                }
                return base.ClientName;
            }
            set
            {
                base.ClientName = value;

            }
        }
        /// <summary>
        /// Connection shared by GetExternalSQLConnection and GetExternalSQLCommand. Within this
        /// class it is only ever assigned a connection built from ExternalConnString.
        /// </summary>
        private SqlConnection scMain;
        /// <summary>
        /// Builds the main connection string on every read. Example with Windows login, server srv,
        /// database db and timeout 15: "Data Source=srv;Initial Catalog=db;integrated
        /// security=SSPI;persist security info=False;Trusted_Connection=Yes;Connect Timeout=15".
        /// SqlClient reads Connect Timeout as seconds.
        /// </summary>
        public string ConnString
        {
            get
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
                return Conn;
            }                  
        }

        /// <summary>
        /// Fills a checked combo with the active rows of one Type and language, in DisplayID order.
        /// Each row becomes a ComboInfo that carries both descriptions, RowID, DisplayID and the
        /// caller's ReturnStringType unchanged.
        /// </summary>
        public void LoadDataInChekedComboBox(CheckedComboBoxEdit cb, int Type, int LanguageID2, int ReturnStringType)
        {
            SqlConnection conn = null;
            try
            {
                conn = GetSQLConnection();
                conn.Open();
                SqlCommand command = conn.CreateCommand();
                command.CommandText = "select * from BAM_Setup_DualID_Component where Type = @Type AND LanguageID2=@LanguageID2 AND isActive=1 ORDER BY DisplayID";
                SqlParameter paramValue = new SqlParameter("@Type", Type);
                command.Parameters.Add(paramValue);
                paramValue = new SqlParameter("@LanguageID2", LanguageID2);
                command.Parameters.Add(paramValue);

                SqlDataReader r = command.ExecuteReader();
                // The list is cleared only after the query succeeds, so a connection or SQL
                // failure leaves the old items in place.
                cb.Properties.Items.Clear();

                while (r.Read())
                {
                    string strDescription;

                    // A direct string cast of DBNull throws, so NULL descriptions are turned into
                    // empty strings first.
                    if (r["Description"] == System.DBNull.Value)
                    {
                        strDescription = "";
                    }
                    else
                    {
                        strDescription = (string)r["Description"];

                    }

                    string strExtDescription;

                    if (r["ExtDescription"] == System.DBNull.Value)
                    {
                        strExtDescription = "";
                    }
                    else
                    {
                        strExtDescription = (string)r["ExtDescription"];

                    }
                    // The int casts require RowID and DisplayID to be non-null int columns.
                    // Otherwise an InvalidCastException reaches the catch, and rows added before
                    // it stay in the list.
                    cb.Properties.Items.Add(new ComboInfo(strDescription, strExtDescription, (int)(r["RowID"]), (int)(r["DisplayID"]), ReturnStringType));
                }
                r.Close();
                conn.Close();

            }
            catch (Exception ex)
            {
                // Reports the error instead of rethrowing, so callers never see a failure from
                // this method.
                if (conn != null) { conn.Dispose(); }
                XtraMessageBox.Show(ex.Message, "Error");
            }
        }
        /// <summary>
        /// Does the same load as LoadDataInChekedComboBox for a plain ComboBoxEdit, with the same
        /// ordering, null handling and error reporting.
        /// </summary>
        public void LoadDataInCombo(ComboBoxEdit cb, int Type, int LanguageID2, int ReturnStringType)
        {
            SqlConnection conn = null;
            try
            {
                conn = GetSQLConnection();
                conn.Open();
                SqlCommand command = conn.CreateCommand();
                command.CommandText = "select * from BAM_Setup_DualID_Component where Type = @Type AND LanguageID2=@LanguageID2 AND isActive=1 ORDER BY DisplayID";
                SqlParameter paramValue = new SqlParameter("@Type", Type);
                command.Parameters.Add(paramValue);
                paramValue = new SqlParameter("@LanguageID2", LanguageID2);
                command.Parameters.Add(paramValue);

                SqlDataReader r = command.ExecuteReader();
                cb.Properties.Items.Clear();

                while (r.Read())
                {
                    string strDescription;

                    if (r["Description"] == System.DBNull.Value)
                    {
                        strDescription = "";
                    }
                    else
                    {
                        strDescription = (string)r["Description"];

                    }

                    string strExtDescription;

                    if (r["ExtDescription"] == System.DBNull.Value)
                    {
                        strExtDescription = "";
                    }
                    else
                    {
                        strExtDescription = (string)r["ExtDescription"];

                    }

                    cb.Properties.Items.Add(new ComboInfo(strDescription, strExtDescription, (int)(r["RowID"]), (int)(r["DisplayID"]), ReturnStringType));
                }
                r.Close();
                conn.Close();

            }
            catch (Exception ex)
            {
                if (conn != null) { conn.Dispose(); }
                XtraMessageBox.Show(ex.Message, "Error");
            }
        }


       
        /// <summary>
        /// Loads the header rows of a triple-ID setup type. It passes the SQL together with the
        /// column names that supply description, extended description, row ID and display ID to the
        /// LoadDataInCombo overload that takes a query.
        /// </summary>
        public void LoadDataInComboTriple(ComboBoxEdit cb, int Type, int LanguageID2, int ReturnStringType)
        {
            LoadDataInCombo(cb, "select RowID, HDRDisplayID, Description, ExtDescription from BAM_Setup_TripleID_HDR where Type = " + Type + " and IsActive = 1 and LanguageID2=" + LanguageID2, "Description", "ExtDescription","RowID", "HDRDisplayID", LanguageID2,ReturnStringType);
        }

        /// <summary>
        /// Loads the detail rows under one header. Overload resolution separates this from the
        /// header version only by the extra int HDRDisplayID, and this version uses the DisplayID
        /// column instead of HDRDisplayID.
        /// </summary>
        public void LoadDataInComboTriple(ComboBoxEdit cb, int Type, int HDRDisplayID, int LanguageID2, int ReturnStringType)
        {
            LoadDataInCombo(cb, "select RowID, DisplayID, Description, ExtDescription from BAM_Setup_TripleID_Details where Type = " + Type + " and IsActive = 1 and HDRDisplayID=" + HDRDisplayID + " and LanguageID2=" + LanguageID2, "Description", "ExtDescription","RowID", "DisplayID", LanguageID2, ReturnStringType);
        }

        /// <summary>
        /// Reads one named value from BAM_Setup_System. If no row matches, ExecuteScalar returns
        /// null and null is returned. A NULL Value makes the string cast throw, which shows a
        /// message and returns string.Empty.
        /// </summary>
        public string GetBAMSystemParameter(string ParameterName)
        {
           string Output = "";
           SqlConnection sqlConn = null;
           SqlCommand sqlComm = null;
           try
           {
               sqlConn = GetSQLConnection();
               sqlConn.Open();
               sqlComm = GetSQLCommand();
               sqlComm.Connection = sqlConn;
               sqlComm.CommandText = "select top 1 Value from BAM_Setup_System where Name = @Name";
               // A null name is sent as an empty string, so the parameter always has a value to
               // bind.
               sqlComm.Parameters.Add(new SqlParameter("@Name", ParameterName ?? string.Empty));
               Output = (string)sqlComm.ExecuteScalar();
               if (sqlComm != null) { sqlComm.Dispose(); }
               if (sqlConn != null) { sqlConn.Dispose(); }
               return Output;
           }
           catch (Exception ex)
           {
               if (sqlComm != null) { sqlComm.Dispose(); }
               if (sqlConn != null) { sqlConn.Dispose(); }
               XtraMessageBox.Show(ex.Message, "Error");
               return string.Empty;
           }
        }

        /// <summary>
        /// Falls back to DefaultValue only when no row exists, which is the null case above. A
        /// database error still yields string.Empty, not the default. Example: a missing
        /// "ExternalDB" key returns whatever default the caller passed.
        /// </summary>
        public string GetSetupSystemValue(string Key, string DefaultValue)
        {
            string str = GetBAMSystemParameter(Key);
            if (str == null)
            {
                return DefaultValue;
            }
            return str;
        }

        /// <summary>
        /// Runs caller-supplied SQL and returns the first column of the first row. An empty result
        /// gives null. A non-string column, such as the int from count(*), fails the cast, shows a
        /// message and returns string.Empty.
        /// </summary>
        public string GetBAMSingleValueFromDB(string SQLQury)
        {
            string Output = "";

            SqlConnection sqlConn = null;
            SqlCommand sqlComm = null;
            try
            {

                sqlConn = GetSQLConnection();
                sqlConn.Open();
                sqlComm = GetSQLCommand();
                sqlComm.Connection = sqlConn;
                sqlComm.CommandText = SQLQury;
                Output = (string)sqlComm.ExecuteScalar();

                if (sqlComm != null) { sqlComm.Dispose(); }
                if (sqlConn != null) { sqlConn.Dispose(); }

                return Output;
            }
            catch (Exception ex)
            {
                if (sqlComm != null) { sqlComm.Dispose(); }
                if (sqlConn != null) { sqlConn.Dispose(); }
                XtraMessageBox.Show(ex.Message, "Error");
                return string.Empty;
            }
        }

        /// <summary>
        /// Unboxing to int works only when the scalar is exactly an int. A bigint, a decimal or an
        /// empty result throws, shows a message and returns -1, so -1 means both failure and the
        /// initial value.
        /// </summary>
        public int GetBAMCountFromDB(string SQLQury)
        {
            int Output = -1;

            SqlConnection sqlConn = null;
            SqlCommand sqlComm = null;
            try
            {

                sqlConn = GetSQLConnection();
                sqlConn.Open();
                sqlComm = GetSQLCommand();
                sqlComm.Connection = sqlConn;
                sqlComm.CommandText = SQLQury;
                Output = (int)sqlComm.ExecuteScalar();

                if (sqlComm != null) { sqlComm.Dispose(); }
                if (sqlConn != null) { sqlConn.Dispose(); }

                return Output;
            }
            catch (Exception ex)
            {
                if (sqlComm != null) { sqlComm.Dispose(); }
                if (sqlConn != null) { sqlConn.Dispose(); }
                XtraMessageBox.Show(ex.Message, "Error");
                return -1;
            }
        }


        //DataBaseType 0 for string, 1 for char,2 for float

        public string GetBAMSingleValueFromDB(string SQLQury, int DBType)
        {
            // DBType 1 and 2 go through Convert.ToString, so numeric or char scalars become text
            // and null or DBNull become "". Example: a float 2.5 is formatted with the current
            // culture. Type 0 and any other value use a direct string cast, which fails on
            // non-string columns.
            string Output = "";

            SqlConnection sqlConn = null;
            SqlCommand sqlComm = null;
            try
            {

                sqlConn = GetSQLConnection();
                sqlConn.Open();
                sqlComm = GetSQLCommand();
                sqlComm.Connection = sqlConn;
                sqlComm.CommandText = SQLQury;
                // In C# the position of default in a switch does not matter; any DBType outside 0
                // to 2 behaves like 0.
                switch (DBType)
                {
                    default:
                        Output = (string)sqlComm.ExecuteScalar();
                        break;
                    case 0:
                        Output = (string)sqlComm.ExecuteScalar();
                        break;
                    case 1:
                        Output = Convert.ToString(sqlComm.ExecuteScalar());
                        break;
                    case 2:
                        Output = Convert.ToString(sqlComm.ExecuteScalar());
                        break;
                }

                if (sqlComm != null) { sqlComm.Dispose(); }
                if (sqlConn != null) { sqlConn.Dispose(); }

                return Output;
            }
            catch (Exception ex)
            {
                if (sqlComm != null) { sqlComm.Dispose(); }
                if (sqlConn != null) { sqlConn.Dispose(); }
                XtraMessageBox.Show(ex.Message, "Error");
                return string.Empty;
            }
        }

        /// <summary>
        /// Fills CaseNoteID and ServiceNoteID for the current case and service. When the IDs are
        /// out of range both start at -1, and the queries that follow still run and replace them
        /// with their results or with -1.
        /// </summary>
        public void GetNotes()
        {
            if (CaseID <= 0 || ServiceID < 0)
            {
                CaseNoteID =  ServiceNoteID = -1;
            }
            SqlConnection sqlConn = null;
            SqlCommand sqlComm = null;
            

            try
            {

                sqlConn = GetSQLConnection();
                
                sqlConn.Open();
                


                sqlComm = GetSQLCommand();
                
                sqlComm.Connection = sqlConn;
                
                // The same command is reused on the one open connection, with only CommandText
                // changed for the second query.
                sqlComm.CommandText = "select NoteID FROM BAM_Case_MSTR WHERE CaseID=" + CaseID;
                // Each lookup has its own try, so a missing row or NULL NoteID, which both fail
                // the int unbox, sets only that ID to -1 and does not skip the other query.
                try
                {
                    CaseNoteID = (int)sqlComm.ExecuteScalar();
                }
                catch {CaseNoteID=-1;}
                
                sqlComm.CommandText = "select NoteID FROM BAM_Case_Service WHERE CaseID=" + CaseID +" and ServiceID = " + ServiceID;
                try
                {
                    ServiceNoteID = (int)sqlComm.ExecuteScalar();
                }
                catch { ServiceNoteID = -1; }

                if (sqlComm != null) { sqlComm.Dispose(); }
                if (sqlConn != null) { sqlConn.Dispose(); }
                
                
                
            }
            catch (Exception ex)
            {
                // Reached only for connection or command setup failures, in which case the note
                // IDs keep the values they had before.
                if (sqlComm != null) { sqlComm.Dispose(); }
                if (sqlConn != null) { sqlConn.Dispose(); }
                XtraMessageBox.Show(ex.Message, "Error");
                
            }
        }


        /// <summary>
        /// Asks the database scalar function dbo.DueDate for a due date. If the query fails or
        /// returns NULL, the message box is shown and StartDate is returned unchanged.
        /// GetSQLConnection and GetSQLCommand run outside the try, so their own failures reach the
        /// caller.
        /// </summary>
        public DateTime BAMDueDate(DateTime StartDate, int CountryID, int ProvinceID, int NoDays, int Type)
        {
            DateTime DueDate = StartDate;
            SqlConnection sqlConn = GetSQLConnection();

            SqlCommand sqlComm = GetSQLCommand();
            try
            {
                sqlConn.Open();
                sqlComm.Connection = sqlConn;
                sqlComm.CommandText = "SELECT dbo.DueDate(@StartDate, @CountryID, @ProvinceID, @NoDays, @Type) as DT";
                try
                {
                    sqlComm.Parameters.Add(new SqlParameter("StartDate", StartDate));
                    sqlComm.Parameters.Add(new SqlParameter("CountryID", CountryID));
                    sqlComm.Parameters.Add(new SqlParameter("ProvinceID", ProvinceID));
                    sqlComm.Parameters.Add(new SqlParameter("NoDays", NoDays));
                    sqlComm.Parameters.Add(new SqlParameter("Type", Type));

                    DueDate = (DateTime)sqlComm.ExecuteScalar();
                }
                catch
                {
                    // Closes the connection before rethrowing, so the outer catch can report the
                    // error and the connection is closed on both the success and the failure path.
                    sqlConn.Close();
                    throw;
                }
                sqlConn.Close();

            }
            catch (Exception ex)
            {
                XtraMessageBox.Show("Error in DueDate: " + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            return DueDate;
        }

        /// <summary>
        /// Reverses EncryptBamWeb, so passphrase, salt, hash algorithm, iterations, IV and key size
        /// must match it exactly or earlier ciphertexts will not decrypt. It has no catch: bad
        /// Base64 throws FormatException, and a wrong key or padding throws a cryptographic
        /// exception to the caller.
        /// </summary>
        public string DecryptBamWeb(string INText)
        {
            string passPhrase = "<PASSPHRASE>";        // can be any string
            string saltValue = "<SALT>";        // can be any string
            string hashAlgorithm = "SHA1";             // can be "MD5"
            int passwordIterations = 2;                  // can be any number
            string initVector = "<INIT-VECTOR-16>";    // must be 16 bytes
            int keySize = 256;                // can be 192 or 128

            // Convert strings into byte arrays.
            // Let us assume that strings only contain ASCII codes.
            // If strings include Unicode characters, use Unicode, UTF7, or UTF8 
            // encoding.
            byte[] initVectorBytes = System.Text.Encoding.ASCII.GetBytes(initVector);
            byte[] saltValueBytes = System.Text.Encoding.ASCII.GetBytes(saltValue);

            // Convert our ciphertext into a byte array.
            byte[] cipherTextBytes = Convert.FromBase64String(INText);

            // First, we must create a password, from which the key will be 
            // derived. This password will be generated from the specified 
            // passphrase and salt value. The password will be created using
            // the specified hash algorithm. Password creation can be done in
            // several iterations.
            PasswordDeriveBytes password = new PasswordDeriveBytes(passPhrase,
                                                            saltValueBytes,
                                                            hashAlgorithm,
                                                            passwordIterations);

            // Use the password to generate pseudo-random bytes for the encryption
            // key. Specify the size of the key in bytes (instead of bits).
            byte[] keyBytes = password.GetBytes(keySize / 8);

            // Create uninitialized Rijndael encryption object.
            RijndaelManaged symmetricKey = new RijndaelManaged();

            // It is reasonable to set encryption mode to Cipher Block Chaining
            // (CBC). Use default options for other symmetric key parameters.
            symmetricKey.Mode = CipherMode.CBC;

            // Generate decryptor from the existing key bytes and initialization 
            // vector. Key size will be defined based on the number of the key 
            // bytes.
            ICryptoTransform decryptor = symmetricKey.CreateDecryptor(
                                                             keyBytes,
                                                             initVectorBytes);

            // Define memory stream which will be used to hold encrypted data.
            MemoryStream memoryStream = new MemoryStream(cipherTextBytes);

            // Define cryptographic stream (always use Read mode for decryption).
            CryptoStream cryptoStream = new CryptoStream(memoryStream,
                                                          decryptor,
                                                          CryptoStreamMode.Read);

            // Since at this point we don't know what the size of decrypted data
            // will be, allocate the buffer long enough to hold ciphertext;
            // plaintext is never longer than ciphertext.
            byte[] plainTextBytes = new byte[cipherTextBytes.Length];

            // Start decrypting.
            int decryptedByteCount = cryptoStream.Read(plainTextBytes,
                                                        0,
                                                        plainTextBytes.Length);

            // Close both streams.
            memoryStream.Close();
            cryptoStream.Close();

            // Convert decrypted data into a string. 
            // Let us assume that the original plaintext string was UTF8-encoded.
            string plainText = System.Text.Encoding.UTF8.GetString(plainTextBytes,
                                                        0,
                                                        decryptedByteCount);
            // Return decrypted string.   

            return plainText;
        }


        /// <summary>
        /// Turns UTF-8 text into Base64 ciphertext with a 32-byte key derived by
        /// PasswordDeriveBytes and a fixed IV in CBC mode, so equal inputs always give equal
        /// outputs. RijndaelManaged pads with PKCS7 by default, so a 5-byte input gives 16 cipher
        /// bytes (24 Base64 characters) and a 16-byte input gives 32 bytes (44 characters). A null
        /// input throws from Encoding.GetBytes.
        /// </summary>
        public string EncryptBamWeb(string INText)
        {

            string passPhrase = "<PASSPHRASE>";        // can be any string
            string saltValue = "<SALT>";        // can be any string
            string hashAlgorithm = "SHA1";             // can be "MD5"
            int passwordIterations = 2;                  // can be any number
            string initVector = "<INIT-VECTOR-16>";    // must be 16 bytes
            int keySize = 256;                // can be 192 or 128

            // Convert strings into byte arrays.
            // Let us assume that strings only contain ASCII codes.
            // If strings include Unicode characters, use Unicode, UTF7, or UTF8 
            // encoding.
            byte[] initVectorBytes = System.Text.Encoding.ASCII.GetBytes(initVector);
            // Salt and IV use ASCII while the text uses UTF-8, which matches the UTF-8 decoding in
            // DecryptBamWeb so non-ASCII text round-trips.
            byte[] saltValueBytes = System.Text.Encoding.ASCII.GetBytes(saltValue);

            // Convert our plaintext into a byte array.
            // Let us assume that plaintext contains UTF8-encoded characters.
            byte[] plainTextBytes = System.Text.Encoding.UTF8.GetBytes(INText);

            // First, we must create a password, from which the key will be derived.
            // This password will be generated from the specified passphrase and 
            // salt value. The password will be created using the specified hash 
            // algorithm. Password creation can be done in several iterations.
            PasswordDeriveBytes password = new PasswordDeriveBytes(passPhrase,
                                                            saltValueBytes,
                                                            hashAlgorithm,
                                                            passwordIterations);

            // Use the password to generate pseudo-random bytes for the encryption
            // key. Specify the size of the key in bytes (instead of bits).
            byte[] keyBytes = password.GetBytes(keySize / 8);

            // Create uninitialized Rijndael encryption object.
            RijndaelManaged symmetricKey = new RijndaelManaged();

            // It is reasonable to set encryption mode to Cipher Block Chaining
            // (CBC). Use default options for other symmetric key parameters.
            symmetricKey.Mode = CipherMode.CBC;

            // Generate encryptor from the existing key bytes and initialization 
            // vector. Key size will be defined based on the number of the key 
            // bytes.
            ICryptoTransform encryptor = symmetricKey.CreateEncryptor(keyBytes,
                                                             initVectorBytes);

            // Define memory stream which will be used to hold encrypted data.
            MemoryStream memoryStream = new MemoryStream();

            // Define cryptographic stream (always use Write mode for encryption).
            CryptoStream cryptoStream = new CryptoStream(memoryStream,
                                                         encryptor,
                                                         CryptoStreamMode.Write);
            // Start encrypting.
            cryptoStream.Write(plainTextBytes, 0, plainTextBytes.Length);

            // Finish encrypting.
            cryptoStream.FlushFinalBlock();

            // Convert our encrypted data from a memory stream into a byte array.
            byte[] cipherTextBytes = memoryStream.ToArray();

            // Close both streams.
            memoryStream.Close();
            // The ciphertext was already copied out by ToArray after FlushFinalBlock wrote the
            // padded last block, so closing the streams in this order loses nothing.
            cryptoStream.Close();

            // Convert encrypted data into a base64-encoded string.
            string cipherText = Convert.ToBase64String(cipherTextBytes);

            // Return encrypted string.

            return cipherText;


        }

        /// <summary>
        /// Same layout as ConnString, but the catalog comes from the ExternalDB setup value. Each
        /// read therefore opens a database connection through GetSetupSystemValue. A missing key
        /// gives an empty Initial Catalog, which SqlClient treats as the login's default database.
        /// </summary>
        public string ExternalConnString
        {
            get
            {
                string Conn = "Data Source=" + ServerName + ";Initial Catalog=" + GetSetupSystemValue("ExternalDB", "");
                if (LoginAuthenticationType == AuthenticationType.SQLServer)
                {
                    Conn += ";User ID=" + UserName + ";Password=" + Password;
                }
                else
                {
                    Conn += ";integrated security=SSPI;persist security info=False;Trusted_Connection=Yes";
                }

                Conn += ";Connect Timeout=" + ConnectionTimeOut;
                return Conn;
            }
        }

        /// <summary>
        /// Returns a connection that is not opened. With the defaults (true, true) it always
        /// creates a new connection and caches it in scMain, replacing any earlier one without
        /// closing it. With (false, true) and a cached value it returns scMain itself. With (true,
        /// false) it returns a new connection and leaves the cache alone.
        /// </summary>
        public SqlConnection GetExternalSQLConnection(bool GetNewObject = true, bool SetInternalObject = true)
        {

            SqlConnection returnConn;

            if (GetNewObject || scMain == null)
            {
                returnConn = new SqlConnection(ExternalConnString);
            }
            else
            {
                returnConn = scMain;
            }

            if (SetInternalObject)
            {
                scMain = returnConn;
            }

            return returnConn;



        }

        /// <summary>
        /// Attaches the cached scMain when there is one; otherwise it creates and caches a new
        /// external connection. An empty SQL string leaves CommandText unset, and a null SQL throws
        /// when Length is read.
        /// </summary>
        public SqlCommand GetExternalSQLCommand(string SQL = "")
        {
            SqlCommand returnComm = new SqlCommand();
            if (scMain != null)
            {
                returnComm.Connection = scMain;
            }
            else
            {
                returnComm.Connection = GetExternalSQLConnection(true, true);
            }
            if (SQL.Length > 0)
            {
                returnComm.CommandText = SQL;
            }
            return returnComm;
        }
    }
}
