/*
 * Drives two steps of the TextMaster dialogs without showing them, against files in a fresh temp
 * folder. ProfileMatchForm.ApplyTemplate reads a saved .tmt template named in a match table and
 * writes a .tmc profile beside the data file. The test loads that profile back to check its
 * settings. ExportLogProfile loads a log saved as a DataSet with an Entry table and exports it as
 * tab-delimited text.
 */
using System.Data;
using System.IO;
using NorreLix;
using TextMaster;
using Xunit;

namespace Tests
{
    public class DialogTests
    {
        static string NewDir()
        {
            string dir = Path.Combine(Path.GetTempPath(), "tmdlg" + System.Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        /// <summary>
        /// Builds a DataSet holding one table named Entry with string columns, the shape a log file
        /// is read as.
        /// </summary>
        static DataSet EntryTable(params string[] columns)
        {
            DataSet ds = new DataSet();
            DataTable t = new DataTable("Entry");
            foreach (string c in columns) t.Columns.Add(c, typeof(string));
            ds.Tables.Add(t);
            return ds;
        }

        [Fact]
        public void ProfileMatchWritesTheFilesConnectionFromTheTemplate()
        {
            string dir = NewDir();
            TMConnection t = new TMConnection();
            t.Type = "DELIMITED";
            t.Delimiter = "\t";
            t.FieldArray = new TMField[] { new TMField(), new TMField() };
            t.FieldArray[0].Name = "Name";
            t.FieldArray[1].Name = "City";
            t.SaveProfile(Path.Combine(dir, "people.tmt"));
            string data = Path.Combine(dir, "people.txt");
            File.WriteAllText(data, "Ana\tZagreb\n");
            DataTable m = new DataTable();
            m.Columns.Add("Profile");
            m.Columns.Add("Template");
            m.Columns.Add("Execute");
            // Row 0 names the profile "people" and the template file, which is looked up under
            // TemplatePath.
            m.Rows.Add("people", "people.tmt", "");
            ProfileMatchForm pm = new ProfileMatchForm();
            pm.TemplatePath = dir;
            pm.FileName = data;
            pm.ProfileMatch = m;
            string tmc = pm.ApplyTemplate(0);
            // The profile takes the match row's profile name and sits in the data file's folder.
            Assert.Equal(Path.Combine(dir, "people.tmc"), tmc);
            TMConnection c = new TMConnection();
            c.LoadProfile(tmc);
            Assert.Equal(data, c.ConnectionString);
            Assert.Equal("DELIMITED", c.Type);
            Assert.Equal("\t", c.Delimiter);
            Assert.Equal("City", c.FieldArray[1].Name);
        }

        [Fact]
        public void ExportLogProfileWritesTheLogAsDelimitedText()
        {
            string dir = NewDir();
            DataSet ds = EntryTable("Date", "FileName", "Comment");
            ds.DataSetName = "Entries";
            ds.Tables[0].Rows.Add("1.1.2024", "in.txt", "first");
            ds.Tables[0].Rows.Add("2.1.2024", "out.txt", "");
            ds.WriteXml(Path.Combine(dir, "log.xml"));
            ExportLogProfile ex = new ExportLogProfile();
            ex.LoadName(Path.Combine(dir, "log.xml"));
            // Export returns 2, the number of entries, and writes a tab-joined header line first;
            // the empty comment leaves a trailing tab.
            Assert.Equal(2, ex.Export(Path.Combine(dir, "log.txt")));
            Assert.Equal(new string[] { "Date\tFileName\tComment", "1.1.2024\tin.txt\tfirst", "2.1.2024\tout.txt\t" },
                File.ReadAllLines(Path.Combine(dir, "log.txt")));
        }
    }
}
