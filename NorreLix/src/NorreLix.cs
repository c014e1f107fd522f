/*
 * Tracks row keys built from a statement's output fields. TMDeDupTemp remembers each key it is
 * given and reports whether a row's key was seen before, so a caller can drop repeated rows.
 * TMHSplitTemp sends each row to an output file beside the input file, one file per key, and
 * counts the lines written to each file. Both classes keep a List<string> when there is at most
 * one output field, and then compare only INRow[0]. With more fields they keep a DataTable of
 * string columns and match by position. For TMHSplitTemp, set Header and ContainsHeader before the
 * first GetStreamWriter call, read FileComponents once all rows are routed, and then call
 * CloseStreamWriters.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.IO;

namespace NorreLix
{
    public class TMDeDupTemp
    {
        /// <summary>
        /// How many leading entries of each INRow make up the key. It is 1 in single-value mode.
        /// </summary>
        private int NoFields;
        /// <summary>
        /// Chooses the lookup store: the SingleValues list when true, the dtDeDupTable rows when
        /// false.
        /// </summary>
        private bool Single;

        List<String> SingleValues = new List<string>();
        DataTable dtDeDupTable = new DataTable();

        public TMDeDupTemp(TMQLParser TMQLStatement)
        {
            // An Output count of 0 or 1 selects single-value mode, so no table columns are made in
            // that case.
            if (TMQLStatement.Output.Count > 1)
            {
                DataColumn[] dcColumn = new DataColumn[TMQLStatement.Output.Count];

                int i = 0;
                foreach (TMOutput op in TMQLStatement.Output)
                {
                    dcColumn[i] = new DataColumn();
                    dcColumn[i].DataType = System.Type.GetType("System.String");
                    dcColumn[i].ReadOnly = false;
                    // A blank or whitespace-only input name gets a positional name instead, so the
                    // third unnamed output becomes "FIELD2". Two outputs with the same non-blank
                    // name make Columns.Add throw DuplicateNameException.
                    if (op.INFieldName.Trim().Length > 0)
                    {
                        dcColumn[i].ColumnName = op.INFieldName;
                    }
                    else
                    {
                        dcColumn[i].ColumnName = "FIELD" + i.ToString();
                    }
                    dtDeDupTable.Columns.Add(dcColumn[i]);
                    i++;
                }
                NoFields = i;
                Single = false;
            }
            else
            {
                NoFields = 1;
                Single = true;
            }
        }

        /// <summary>
        /// Returns false the first time a key is offered and records it; later calls with the same
        /// key return true. For keys "A", "B", "A" the results are false, false, true.
        /// </summary>
        public bool IsIn(List<String> INRow)
        {
            if (Single)
            {
                // List.Contains compares strings by exact ordinal equality, so "a" and "A" count
                // as different keys.
                if (SingleValues.Contains(INRow[0]))
                {
                    return true;
                }
                SingleValues.Add(INRow[0]);
                return false;
            }
            else
            {
                int i = 0;
                int Counter1 = 0;
                bool Found = false;
                int Counter2 = 0;

                // Each call scans every stored key, so lookup cost grows linearly with the number
                // of distinct keys.
                while (i < (dtDeDupTable.Rows.Count) && (!Found))
                {
                    Counter2 = 0;
                    // Counter2 counts how many fields equal the incoming ones. A stored row
                    // matches only when all NoFields positions match. INRow must hold at least
                    // NoFields entries, or indexing throws.
                    for (Counter1 = 0; Counter1 < NoFields; Counter1++)
                    {
                        if ((string)(dtDeDupTable.Rows[i][Counter1]) == INRow[Counter1])
                        {
                            Counter2++;
                        }
                    }
                    if (Counter2 == NoFields)
                    {
                        return true;
                    }
                    i++;
                }
                if (!Found)
                {
                    // The key is new here, so its values are stored as a new table row for later
                    // calls to match against.
                    DataRow dr = dtDeDupTable.NewRow();
                    for (Counter1 = 0; Counter1 < NoFields; Counter1++)
                    {
                        dr[Counter1] = INRow[Counter1];
                    }
                    dtDeDupTable.Rows.Add(dr);
                    dtDeDupTable.AcceptChanges();
                    return false;
                }
                return true;
            }
        }
    }

    public class TMHSplitTemp
    {
        /// <summary>
        /// SingleValues, Counters and HSplitStreamWriter are parallel: index i in each refers to
        /// the same key. In multi-field mode, row i of dtHSplitTable also lines up with that index,
        /// because all of them are appended together.
        /// </summary>
        List<String> SingleValues = new List<string>();
        List<int> Counters = new List<int>();
        List<StreamWriter> HSplitStreamWriter = new List<StreamWriter>();
        bool blContainsHeader = false;
        string strHeader = "";
        DataTable dtHSplitTable = new DataTable();
        DataTable dtFileComponents = new DataTable();
        private int NoFields;
        private bool Single;
        /// <summary>
        /// The input path without its extension, plus Plus. Every output file name starts with
        /// this, and CheckOutputPath takes its allowed folder from it.
        /// </summary>
        string FileNameStartsWith = "";
        string FileExtension = "";
        string Plus = "_";

        DataRow myRow;

        /// <summary>
        /// Builds one row per opened file, holding the file name and its line count. Multi-field
        /// keys are joined with Plus, so keys "UK" and "Leeds" from "C:\in\data.csv" give
        /// "C:\in\data_UK_Leeds.csv". Rows are appended to the same dtFileComponents table that is
        /// returned.
        /// </summary>
        public DataTable FileComponents
        {
            get
            {
                int i = 0;
                int j = 0;
                string strFName;

                // NoFields is 1 exactly when Single is true, so this branch matches the mode used
                // by GetStreamWriter.
                if (NoFields == 1)
                {
                    for (i = 0; i < SingleValues.Count; i++)
                    {
                        myRow = dtFileComponents.NewRow();
                        myRow[0] = FileNameStartsWith + SingleValues[i] + FileExtension;
                        // The count is stored as text because both result columns are typed
                        // String.
                        myRow[1] = Counters[i].ToString();
                        dtFileComponents.Rows.Add(myRow);
                    }
                }
                else
                {
                    strFName = "";
                    for (i = 0; i < dtHSplitTable.Rows.Count; i++)
                    {
                        j = 0;
                        strFName = FileNameStartsWith;
                        for (j = 0; j < dtHSplitTable.Columns.Count; j++)
                        {
                            if (j > 0)
                            {
                                strFName += Plus;
                            }
                            strFName += (string)dtHSplitTable.Rows[i][j];
                        }
                        myRow = dtFileComponents.NewRow();
                        myRow[0] = strFName + FileExtension;
                        myRow[1] = Counters[i].ToString();
                        dtFileComponents.Rows.Add(myRow);
                    }
                }
                return dtFileComponents;
            }
        }

        /// <summary>
        /// Written only when a file is first opened, and only if ContainsHeader is true.
        /// </summary>
        public string Header
        {
            get
            {
                return strHeader;
            }
            set
            {
                strHeader = value;
            }
        }
        public bool ContainsHeader
        {
            get
            {
                return blContainsHeader;
            }
            set
            {
                blContainsHeader = value;
            }
        }

        public TMHSplitTemp(TMQLParser TMQLStatement)
        {
            int i;

            // The connection string is read as the path of the input file.
            FileInfo FI = new FileInfo(TMQLStatement.Connection.ConnectionString);
            FileExtension = FI.Extension.Trim();
            // Only the trailing extension is cut, and a name without one is kept whole.
            // Example: "C:\in\data.csv" gives prefix "C:\in\data_".
            FileNameStartsWith = FI.FullName.Substring(0, FI.FullName.Length - FI.Extension.Length) + Plus;
            // Same column setup as in TMDeDupTemp, including the FIELDn names for blank inputs.
            if (TMQLStatement.Output.Count > 1)
            {
                DataColumn[] dcColumn = new DataColumn[TMQLStatement.Output.Count];

                i = 0;
                foreach (TMOutput op in TMQLStatement.Output)
                {
                    dcColumn[i] = new DataColumn();
                    dcColumn[i].DataType = System.Type.GetType("System.String");
                    dcColumn[i].ReadOnly = false;
                    if (op.INFieldName.Trim().Length > 0)
                    {
                        dcColumn[i].ColumnName = op.INFieldName;
                    }
                    else
                    {
                        dcColumn[i].ColumnName = "FIELD" + i.ToString();
                    }
                    dtHSplitTable.Columns.Add(dcColumn[i]);
                    i++;
                }
                NoFields = i;
                Single = false;
            }
            else
            {
                NoFields = 1;
                Single = true;
            }
            // Result table for FileComponents, with a "File Name" and a "No. Lines" column, both
            // strings.
            DataColumn dcColumn1 = new DataColumn();
            dcColumn1.DataType = System.Type.GetType("System.String");
            dcColumn1.ReadOnly = false;
            dcColumn1.ColumnName = "File Name";
            dtFileComponents.Columns.Add(dcColumn1);

            DataColumn dcColumn2 = new DataColumn();
            dcColumn2.DataType = System.Type.GetType("System.String");
            dcColumn2.ReadOnly = false;
            dcColumn2.ColumnName = "No. Lines";
            dtFileComponents.Columns.Add(dcColumn2);
        }

        /// <summary>
        /// Returns the writer for the row's key and opens a new file the first time a key appears.
        /// The row itself is not written here, but its line is counted, so callers are expected to
        /// write exactly one line per call. INEncoding is used only when a new file is opened.
        /// </summary>
        public StreamWriter GetStreamWriter(List<String> INRow, System.Text.Encoding INEncoding)
        {
            int Index;
            StreamWriter SW;
            if (Single)
            {
                Index = 0;
                if (SingleValues.Contains(INRow[0]))
                {
                    // Each value is added once, so LastIndexOf gives the one index that is shared
                    // with Counters and the writers.
                    Index = SingleValues.LastIndexOf(INRow[0]);
                    Counters[Index] = Counters[Index] + 1;
                    return HSplitStreamWriter[Index];
                }
                // append is false, so an existing file of that name is overwritten. The raw key
                // value becomes part of the path, so CheckOutputPath must pass it first.
                SW = new StreamWriter(CheckOutputPath(FileNameStartsWith + INRow[0] + FileExtension), false, INEncoding);
                HSplitStreamWriter.Add(SW);
                SingleValues.Add(INRow[0]);
                // The header line and the data line this call opens the file for both count, so a
                // file with one data row reports 2 when a header is written and 1 when not.
                if (blContainsHeader)
                {
                    SW.WriteLine(strHeader);
                    Counters.Add(2);
                }
                else
                {
                    Counters.Add(1);
                }
                return SW;
            }
            else
            {
                int i = 0;
                int Counter1 = 0;
                bool Found = false;
                int Counter2 = 0;

                // Linear search over stored keys, done the same way as in IsIn.
                while (i < (dtHSplitTable.Rows.Count) && (!Found))
                {
                    Counter2 = 0;
                    for (Counter1 = 0; Counter1 < NoFields; Counter1++)
                    {
                        if ((string)(dtHSplitTable.Rows[i][Counter1]) == INRow[Counter1])
                        {
                            Counter2++;
                        }
                    }
                    if (Counter2 == NoFields)
                    {
                        // Counters[i] belongs to table row i because the two are appended together
                        // in the new-key path below.
                        Counters[i] = Counters[i] + 1;
                        return HSplitStreamWriter[i];
                    }
                    i++;
                }

                // New key: store it, then build its file name from the prefix, the fields joined
                // with Plus, and the input extension.
                DataRow dr = dtHSplitTable.NewRow();
                string NewFileName = FileNameStartsWith;
                for (Counter1 = 0; Counter1 < NoFields; Counter1++)
                {
                    dr[Counter1] = INRow[Counter1];
                    if (Counter1 > 0)
                    {
                        NewFileName += Plus;
                    }
                    NewFileName += INRow[Counter1];
                }
                dtHSplitTable.Rows.Add(dr);
                dtHSplitTable.AcceptChanges();
                NewFileName += FileExtension;

                SW = new StreamWriter(CheckOutputPath(NewFileName), false, INEncoding);
                HSplitStreamWriter.Add(SW);
                // Same counting rule as the single-value branch: the header line is included in
                // the count.
                if (blContainsHeader)
                {
                    SW.WriteLine(strHeader);
                    Counters.Add(2);
                }
                else
                {
                    Counters.Add(1);
                }

                return SW;
            }
        }
        /// <summary>
        /// Resolves both the prefix folder and the candidate name to full paths, and throws unless
        /// the name lies inside that folder (compared without case). Key "x\..\..\y" with prefix
        /// "C:\in\data_" resolves to "C:\y.csv" and throws. The unchanged name is returned on
        /// success.
        /// </summary>
        private string CheckOutputPath(string FileName)
        {
            string BaseDir = Path.GetFullPath(Path.GetDirectoryName(FileNameStartsWith));
            // The trailing separator stops "C:\in" from also accepting paths under a sibling
            // folder such as "C:\inner".
            if (!BaseDir.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                BaseDir += Path.DirectorySeparatorChar;
            }
            string FullName = Path.GetFullPath(FileName);
            if (!FullName.StartsWith(BaseDir, StringComparison.OrdinalIgnoreCase))
            {
                throw new IOException("Output file name lies outside the folder of the input file: " + FileName);
            }
            return FileName;
        }

        /// <summary>
        /// Close flushes and releases each file opened so far. The lists are not cleared, so call
        /// this once, after the last row.
        /// </summary>
        public void CloseStreamWriters()
        {
            for (int i = 0; i < HSplitStreamWriter.Count; i++)
            {
                HSplitStreamWriter[i].Close();
                HSplitStreamWriter[i].Dispose();
            }
        }
    }
}
