using System;
using System.IO;
using System.Text;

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
        public int Count = 0;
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

        public string Name { get { return ""; } }
        public bool Permanent { get { return false; } }
        public string TableName { get { return ""; } }
        public string Quote { get { return "None"; } set { } }
        public int ExpectedLineLength { get { return 0; } }

        /// <summary>The raw text of the line that ReadNextLineParsed read last (decrypted).</summary>
        public string CurrentLine { get { return ""; } }
        /// <summary>True when the line read last has the expected length (FIX) or field count (DELIMITED).</summary>
        public bool CurrentLineValid { get { return true; } }
        /// <summary>The names line of a DELIMITED file read with ColumnNamesInFirstLine, else "".</summary>
        public string NamesLine { get { return ""; } }

        public TMConnection() { }
        public void SaveProfile(string FileName) { }
        public void LoadProfile(string FileName) { }
        public void LoadFieldsFromDelimitedLine(bool ColumnNamesInFirstLine) { }
        /// <summary>Opens ConnectionString for reading (true).</summary>
        public void Open(bool ForReading) { }
        public bool ReadNextLineParsed() { return false; }
        public void Close() { }
        /// <summary>Index in FieldArray of the field with this name (case-insensitive), -1 if none.</summary>
        public int FieldIndex(string FieldName) { return -1; }

        // Writing (used by UPDATE, INSERT, DELETE and the TM commands).
        /// <summary>Builds a data line from FieldArray[i].Text: FIX pads/cuts each value to its Length at its Start, DELIMITED joins and quotes as Quote says.</summary>
        public string BuildLine() { return ""; }
        /// <summary>The names line built from the field names (DELIMITED).</summary>
        public string BuildNamesLine() { return ""; }
        /// <summary>A writer on a new temporary file in the data file's folder, in the file's encoding.</summary>
        public StreamWriter CreateTempWriter(out string TempFile) { TempFile = ""; return null; }
        /// <summary>Replaces the data file by TempFile.</summary>
        public void ReplaceWith(string TempFile) { }
        /// <summary>A writer that appends to the data file, creating it (with the names line when ColumnNamesInFirstLine) when missing.</summary>
        public StreamWriter OpenAppend() { return null; }
    }
}

namespace TMAddressCleansing
{
    /// <summary>The same connection under the name TMLicensing uses.</summary>
    public class TMConnection : NorreLix.TMConnection
    {
    }
}
