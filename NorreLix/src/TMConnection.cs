using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Collections.Generic;
using System.Security.Cryptography;

namespace NorreLix
{
    /// <summary>
    /// A connection to one text file (FIX or DELIMITED), saved as a .tmc profile (.tmt for a template).
    /// </summary>
    public partial class TMConnection
    {
        public TMField[] FieldArray;
        public TMFields Fields = new TMFields();
        public string ConnectionString = "";
        public string Type = "FIX";
        public string Delimiter = ",";
        public bool ColumnNamesInFirstLine = false;
        public bool SkipInvalidLine = false;
        public string Description = "";
        public System.Text.Encoding TMCFileEncoding = System.Text.Encoding.Default;
        public bool TMCCryptoEnable = false;
        public string TMCCryptoHashAlgorithm = "SHA1";
        public string TMCCryptoInitVector = "";
        public int TMCCryptoKeySize = 128;
        public string TMCCryptoPassPhrase = "";
        public int TMCCryptoPasswordIterations = 2;
        public string TMCCryptoSaltValue = "";

        private int intFieldCount = 0;
        private string strConnectionName = "";
        private bool boolPermanent = false;
        // ' ' None, '"' Double, '\'' Single, 'D' Disregard (as TMTView keeps it)
        private char charQuote = ' ';
        private StreamReader oRead;
        private RijndaelManaged oCrypto;
        private byte[] keyBytes;
        private byte[] initVectorBytes;
        private string strCurrentLine = "";
        private bool boolCurrentLineValid = true;
        private string strNamesLine = "";

        /// <summary>Number of fields: the length of FieldArray once it is set.</summary>
        public int Count
        {
            get { return FieldArray != null ? FieldArray.Length : intFieldCount; }
            set { intFieldCount = value; }
        }
        public string Name { get { return strConnectionName; } }
        public bool Permanent { get { return boolPermanent; } }
        public string TableName { get { return ""; } }
        public string Quote
        {
            get
            {
                switch (charQuote)
                {
                    case '"': return "Double";
                    case '\'': return "Single";
                    case 'D': return "Disregard";
                    default: return "None";
                }
            }
            set
            {
                switch ((value ?? "").ToUpper())
                {
                    case "DOUBLE": charQuote = '"'; break;
                    case "SINGLE": charQuote = '\''; break;
                    case "DISREGARD": charQuote = 'D'; break;
                    default: charQuote = ' '; break;
                }
            }
        }
        /// <summary>Line length for FIX (the furthest field end), field count for DELIMITED.</summary>
        public int ExpectedLineLength
        {
            get
            {
                if (FieldArray == null) return 0;
                if (Type.ToUpper() != "FIX") return FieldArray.Length;
                int intMax = 0;
                foreach (TMField f in FieldArray)
                {
                    intMax = Math.Max(intMax, Math.Max(f.End, f.Start + f.Length - 1));
                }
                return intMax;
            }
        }

        /// <summary>The raw text of the line that ReadNextLineParsed read last (decrypted).</summary>
        public string CurrentLine { get { return strCurrentLine; } }
        /// <summary>True when the line read last has the expected length (FIX) or field count (DELIMITED).</summary>
        public bool CurrentLineValid { get { return boolCurrentLineValid; } }
        /// <summary>The names line of a DELIMITED file read with ColumnNamesInFirstLine, else "".</summary>
        public string NamesLine { get { return strNamesLine; } }

        public TMConnection() { }

        #region Profile
        public void SaveProfile(string FileName)
        {
            try
            {
                XmlWriterSettings xs = new XmlWriterSettings();
                xs.Indent = true;
                xs.Encoding = new UTF8Encoding(false);
                using (XmlWriter w = XmlWriter.Create(FileName, xs))
                {
                    w.WriteStartElement("Connection");
                    w.WriteElementString("ConnectionString", ConnectionString);
                    w.WriteElementString("Type", Type);
                    // XML drops text that is only white space, so a tab or a space is stored as a word.
                    w.WriteElementString("Delimiter", Delimiter == "\t" ? "TAB" : (Delimiter == " " ? "SPACE" : Delimiter));
                    w.WriteElementString("Quote", Quote);
                    w.WriteElementString("ColumnNamesInFirstLine", ColumnNamesInFirstLine.ToString());
                    w.WriteElementString("SkipInvalidLine", SkipInvalidLine.ToString());
                    w.WriteElementString("Description", Description);
                    w.WriteElementString("FileEncoding", TMCFileEncoding == System.Text.Encoding.Default ? "Default" : TMCFileEncoding.CodePage.ToString());
                    if (TMCCryptoEnable)
                    {
                        w.WriteStartElement("Crypto");
                        w.WriteElementString("HashAlgorithm", TMCCryptoHashAlgorithm);
                        w.WriteElementString("InitVector", TMCCryptoInitVector);
                        w.WriteElementString("KeySize", TMCCryptoKeySize.ToString());
                        w.WriteElementString("PassPhrase", TMCCryptoPassPhrase);
                        w.WriteElementString("PasswordIterations", TMCCryptoPasswordIterations.ToString());
                        w.WriteElementString("SaltValue", TMCCryptoSaltValue);
                        w.WriteEndElement();
                    }
                    w.WriteStartElement("Fields");
                    foreach (TMField f in FieldArray ?? new TMField[0])
                    {
                        w.WriteStartElement("Field");
                        w.WriteAttributeString("name", f.Name);
                        w.WriteElementString("Start", f.Start.ToString());
                        w.WriteElementString("End", f.End.ToString());
                        w.WriteElementString("Length", f.Length.ToString());
                        if (f.DefaultFlag) w.WriteElementString("Default", f.Default);
                        if (!f.AllowNull) w.WriteElementString("AllowNull", "False");
                        if (f.Keep != "") w.WriteElementString("Keep", f.Keep);
                        if (f.Report != "") w.WriteElementString("Report", f.Report);
                        w.WriteEndElement();
                    }
                    w.WriteEndElement();
                    w.WriteEndElement();
                }
            }
            catch (Exception ex)
            {
                ApplicationException ApplEx = new ApplicationException("Save Profile:" + ex.Message);
                ApplEx.Source = "System";
                throw ApplEx;
            }
        }

        /// <summary>Loads a .tmc/.tmt profile; a missing file leaves the connection as it is (Load Test Data
        /// loads a profile before it replaces the connection string), an unreadable one throws.</summary>
        public void LoadProfile(string FileName)
        {
            if (!File.Exists(FileName))
            {
                return;
            }
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                doc.PreserveWhitespace = true;
                doc.Load(FileName);
                XmlElement root = doc.DocumentElement;
                ConnectionString = Child(root, "ConnectionString", "");
                Type = Child(root, "Type", "FIX");
                string strDelimiter = Child(root, "Delimiter", ",");
                Delimiter = strDelimiter == "TAB" ? "\t" : (strDelimiter == "SPACE" ? " " : strDelimiter);
                Quote = Child(root, "Quote", "None");
                ColumnNamesInFirstLine = Convert.ToBoolean(Child(root, "ColumnNamesInFirstLine", "False"));
                SkipInvalidLine = Convert.ToBoolean(Child(root, "SkipInvalidLine", "False"));
                Description = Child(root, "Description", "");
                string strEncoding = Child(root, "FileEncoding", "Default");
                TMCFileEncoding = strEncoding == "Default" ? System.Text.Encoding.Default : System.Text.Encoding.GetEncoding(Convert.ToInt32(strEncoding));
                XmlElement crypto = root["Crypto"];
                TMCCryptoEnable = crypto != null;
                if (crypto != null)
                {
                    TMCCryptoHashAlgorithm = Child(crypto, "HashAlgorithm", "SHA1");
                    TMCCryptoInitVector = Child(crypto, "InitVector", "");
                    TMCCryptoKeySize = Convert.ToInt32(Child(crypto, "KeySize", "128"));
                    TMCCryptoPassPhrase = Child(crypto, "PassPhrase", "");
                    TMCCryptoPasswordIterations = Convert.ToInt32(Child(crypto, "PasswordIterations", "2"));
                    TMCCryptoSaltValue = Child(crypto, "SaltValue", "");
                }
                List<TMField> lst = new List<TMField>();
                XmlElement fields = root["Fields"];
                if (fields != null)
                {
                    foreach (XmlNode n in fields.ChildNodes)
                    {
                        if (n.Name != "Field") continue;
                        XmlElement e = (XmlElement)n;
                        TMField f = new TMField();
                        f.Name = e.GetAttribute("name");
                        f.Start = Convert.ToInt32(Child(e, "Start", "0"));
                        f.End = Convert.ToInt32(Child(e, "End", "0"));
                        f.Length = Convert.ToInt32(Child(e, "Length", "0"));
                        // Length is set first: DefaultFlag and Default pad to it.
                        if (e["Default"] != null) f.Default = e["Default"].InnerText;
                        f.AllowNull = Convert.ToBoolean(Child(e, "AllowNull", "True"));
                        f.Keep = Child(e, "Keep", "");
                        f.Report = Child(e, "Report", "");
                        lst.Add(f);
                    }
                }
                SetFields(lst);
                strConnectionName = FileName;
                boolPermanent = true;
            }
            catch (Exception ex)
            {
                ApplicationException ApplEx = new ApplicationException("Load Profile:" + ex.Message);
                ApplEx.Source = "System";
                throw ApplEx;
            }
        }

        private static string Child(XmlElement Parent, string ChildName, string DefaultValue)
        {
            XmlElement e = Parent[ChildName];
            return e == null ? DefaultValue : e.InnerText;
        }

        private void SetFields(List<TMField> FieldList)
        {
            FieldArray = FieldList.ToArray();
            Fields = new TMFields();
            foreach (TMField f in FieldArray) Fields.Add(f);
            intFieldCount = FieldArray.Length;
        }
        #endregion

        #region Reading
        /// <summary>Fills the fields from the first line of the data file: its names, or FIELD0, FIELD1, ...</summary>
        public void LoadFieldsFromDelimitedLine(bool ColumnNamesInFirstLine)
        {
            string strLine;
            OpenReader();
            try
            {
                strLine = ReadRawLine();
            }
            finally
            {
                Close();
            }
            List<TMField> lst = new List<TMField>();
            List<string> tokens = strLine == null ? new List<string>() : SplitLine(strLine);
            for (int i = 0; i < tokens.Count; i++)
            {
                TMField f = new TMField();
                f.Name = ColumnNamesInFirstLine && tokens[i].Trim() != "" ? tokens[i].Trim() : "FIELD" + i.ToString();
                lst.Add(f);
            }
            SetFields(lst);
        }

        /// <summary>Opens ConnectionString for reading (writing goes through CreateTempWriter and OpenAppend).</summary>
        public void Open(bool ForReading)
        {
            OpenReader();
            strNamesLine = "";
            if (ColumnNamesInFirstLine)
            {
                strNamesLine = ReadRawLine() ?? "";
            }
        }

        private void OpenReader()
        {
            Close();
            if (TMCCryptoEnable)
            {
                PasswordDeriveBytes password = new PasswordDeriveBytes(TMCCryptoPassPhrase,
                    Encoding.ASCII.GetBytes(TMCCryptoSaltValue), TMCCryptoHashAlgorithm, TMCCryptoPasswordIterations);
                keyBytes = password.GetBytes(TMCCryptoKeySize / 8);
                initVectorBytes = Encoding.ASCII.GetBytes(TMCCryptoInitVector);
                oCrypto = new RijndaelManaged();
                oCrypto.Mode = CipherMode.CBC;
            }
            oRead = new StreamReader(ConnectionString, TMCFileEncoding);
        }

        /// <summary>Reads the next data line into FieldArray[i].Text; false at the end of the file.</summary>
        public bool ReadNextLineParsed()
        {
            string strLine = ReadRawLine();
            if (strLine == null) return false;
            strCurrentLine = strLine;
            if (Type.ToUpper() == "FIX")
            {
                foreach (TMField f in FieldArray)
                {
                    f.RetriveFixTextVariableLength(strLine);
                }
                boolCurrentLineValid = strLine.Length == ExpectedLineLength;
            }
            else
            {
                List<string> tokens = SplitLine(strLine);
                for (int i = 0; i < FieldArray.Length; i++)
                {
                    FieldArray[i].Text = i < tokens.Count ? tokens[i] : "";
                }
                boolCurrentLineValid = tokens.Count == FieldArray.Length;
            }
            return true;
        }

        public void Close()
        {
            if (oRead != null)
            {
                oRead.Close();
                oRead = null;
            }
            oCrypto = null;
        }

        /// <summary>Index in FieldArray of the field with this name (case-insensitive), -1 if none.</summary>
        public int FieldIndex(string FieldName)
        {
            if (FieldArray == null) return -1;
            for (int i = 0; i < FieldArray.Length; i++)
            {
                if (string.Compare(FieldArray[i].Name, FieldName, true) == 0) return i;
            }
            return -1;
        }

        /// <summary>The next line of the open file, decrypted when TMCCryptoEnable; null at the end.</summary>
        private string ReadRawLine()
        {
            string strLine = oRead.ReadLine();
            if (strLine == null || oCrypto == null) return strLine;
            // Each line is the Base64 text of the Rijndael-CBC encrypted plain line (AdminConsoleCE.DecryptBamWeb).
            byte[] cipherTextBytes = Convert.FromBase64String(strLine);
            byte[] plainTextBytes = oCrypto.CreateDecryptor(keyBytes, initVectorBytes).TransformFinalBlock(cipherTextBytes, 0, cipherTextBytes.Length);
            return Encoding.UTF8.GetString(plainTextBytes);
        }

        /// <summary>
        /// Splits a DELIMITED line (the rule of Form1.TMSplitLine): a field that starts with the quote
        /// runs to a quote followed by the delimiter or the end of the line, and the quotes are dropped;
        /// other fields end at the delimiter. None and Double quote with ", Single with ', Disregard never.
        /// </summary>
        private List<string> SplitLine(string Line)
        {
            List<string> lst = new List<string>();
            if (Line.Length == 0) return lst;
            if (Delimiter.Length == 0) { lst.Add(Line); return lst; }
            char chrQuote = charQuote == '\'' ? '\'' : '"';
            bool blnQuotes = charQuote != 'D';
            int i = 0;
            while (true)
            {
                if (blnQuotes && i < Line.Length && Line[i] == chrQuote)
                {
                    int j = Line.IndexOf(chrQuote + Delimiter, i + 1, StringComparison.Ordinal);
                    if (j < 0)
                    {
                        // the last field: up to a closing quote at the end of the line
                        int intEnd = Line.Length > i + 1 && Line[Line.Length - 1] == chrQuote ? Line.Length - 1 : Line.Length;
                        lst.Add(Line.Substring(i + 1, intEnd - i - 1));
                        return lst;
                    }
                    lst.Add(Line.Substring(i + 1, j - i - 1));
                    i = j + 1 + Delimiter.Length;
                }
                else
                {
                    int j = Line.IndexOf(Delimiter, i, StringComparison.Ordinal);
                    if (j < 0)
                    {
                        lst.Add(Line.Substring(i));
                        return lst;
                    }
                    lst.Add(Line.Substring(i, j - i));
                    i = j + Delimiter.Length;
                }
            }
        }
        #endregion

        #region Writing
        // Writing (used by UPDATE, INSERT, DELETE and the TM commands).
        /// <summary>Builds a data line from FieldArray[i].Text: FIX pads/cuts each value to its Length at its Start, DELIMITED joins and quotes as Quote says.</summary>
        public string BuildLine()
        {
            if (Type.ToUpper() == "FIX")
            {
                StringBuilder sb = new StringBuilder(new string(' ', ExpectedLineLength));
                foreach (TMField f in FieldArray)
                {
                    if (f.Start < 1 || f.Length < 1) continue;
                    string strValue = f.Text ?? "";
                    strValue = strValue.Length > f.Length ? strValue.Substring(0, f.Length) : strValue.PadRight(f.Length);
                    sb.Remove(f.Start - 1, f.Length);
                    sb.Insert(f.Start - 1, strValue);
                }
                return sb.ToString();
            }
            string[] values = new string[FieldArray.Length];
            for (int i = 0; i < FieldArray.Length; i++) values[i] = FieldArray[i].Text;
            return JoinLine(values);
        }

        /// <summary>The names line built from the field names (DELIMITED).</summary>
        public string BuildNamesLine()
        {
            string[] names = new string[FieldArray.Length];
            for (int i = 0; i < FieldArray.Length; i++) names[i] = FieldArray[i].Name;
            return JoinLine(names);
        }

        private string JoinLine(string[] Values)
        {
            for (int i = 0; i < Values.Length; i++)
            {
                string strValue = Values[i] ?? "";
                if (charQuote == '"' || charQuote == '\'')
                    strValue = charQuote + strValue + charQuote;
                else if (charQuote == ' ' && strValue.Contains(Delimiter))
                    strValue = "\"" + strValue + "\"";
                Values[i] = strValue;
            }
            return string.Join(Delimiter, Values);
        }

        /// <summary>A writer on a new temporary file in the data file's folder, in the file's encoding.</summary>
        public StreamWriter CreateTempWriter(out string TempFile)
        {
            string strFolder = Path.GetDirectoryName(Path.GetFullPath(ConnectionString));
            TempFile = Path.Combine(strFolder, Path.GetFileName(ConnectionString) + "." + Guid.NewGuid().ToString("N") + ".tmp");
            return new StreamWriter(TempFile, false, WriteEncoding());
        }

        /// <summary>The file's encoding for writing: UTF-8 writes its byte order mark only when the data file has one.</summary>
        internal System.Text.Encoding WriteEncoding()
        {
            if (TMCFileEncoding.CodePage != 65001) return TMCFileEncoding;
            byte[] head = new byte[3];
            if (File.Exists(ConnectionString))
                using (FileStream fs = new FileStream(ConnectionString, FileMode.Open, FileAccess.Read))
                    fs.Read(head, 0, 3);
            return new UTF8Encoding(head[0] == 0xEF && head[1] == 0xBB && head[2] == 0xBF);
        }

        /// <summary>Replaces the data file by TempFile.</summary>
        public void ReplaceWith(string TempFile)
        {
            if (File.Exists(ConnectionString)) File.Delete(ConnectionString);
            File.Move(TempFile, ConnectionString);
        }

        /// <summary>A writer that appends to the data file, creating it (with the names line when ColumnNamesInFirstLine) when missing.</summary>
        public StreamWriter OpenAppend()
        {
            if (!File.Exists(ConnectionString) || new FileInfo(ConnectionString).Length == 0)
            {
                StreamWriter oNew = new StreamWriter(ConnectionString, false, WriteEncoding());
                if (ColumnNamesInFirstLine) oNew.WriteLine(BuildNamesLine());
                return oNew;
            }
            // A last line without its line break would be joined with the appended one.
            byte[] newLine = TMCFileEncoding.GetBytes("\n");
            bool blnEndsWithNewLine = true;
            using (FileStream fs = new FileStream(ConnectionString, FileMode.Open, FileAccess.Read))
            {
                if (fs.Length >= newLine.Length)
                {
                    byte[] tail = new byte[newLine.Length];
                    fs.Seek(-newLine.Length, SeekOrigin.End);
                    fs.Read(tail, 0, tail.Length);
                    blnEndsWithNewLine = Convert.ToBase64String(tail) == Convert.ToBase64String(newLine);
                }
            }
            StreamWriter oAppend = new StreamWriter(ConnectionString, true, TMCFileEncoding);
            if (!blnEndsWithNewLine) oAppend.WriteLine();
            return oAppend;
        }
        #endregion
    }
}

namespace TMAddressCleansing
{
    /// <summary>The same connection under the name TMLicensing uses.</summary>
    public class TMConnection : NorreLix.TMConnection
    {
    }
}
