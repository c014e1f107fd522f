using System.Data;
using System.IO;
using System.Xml;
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

        static DataSet EntryTable(params string[] columns)
        {
            DataSet ds = new DataSet();
            DataTable t = new DataTable("Entry");
            foreach (string c in columns) t.Columns.Add(c, typeof(string));
            ds.Tables.Add(t);
            return ds;
        }

        [Fact]
        public void LogEntryStringLoadsIntoTheLogTable()
        {
            LogEntry log = new LogEntry();
            log.txtFileName.Text = "in.txt";
            log.txtFilePath.Text = "/data/";
            log.cbType.SelectedIndex = 1;
            log.cbDelimiter.SelectedIndex = 0;
            log.txtLineLength.Text = "1,024";
            log.txtComments.Text = "a & <b>";
            // As NewLogEntry reads the dialog's entry into a new log.
            DataSet ds = EntryTable("Date", "Time", "FileName", "FilePath", "FileSize", "FileType", "Delimiter", "NoLines", "LineLength", "Comment");
            ds.ReadXml(new StringReader(log.EntryString), XmlReadMode.IgnoreSchema);
            DataRow r = ds.Tables["Entry"].Rows[0];
            Assert.Equal(1, ds.Tables["Entry"].Rows.Count);
            Assert.Equal("in.txt", r["FileName"]);
            Assert.Equal("/data/", r["FilePath"]);
            Assert.Equal("DELIMITED", r["FileType"]);
            Assert.Equal("TAB", r["Delimiter"]);
            Assert.Equal("1,024", r["LineLength"]);
            Assert.Equal("a & <b>", r["Comment"]);
        }

        [Fact]
        public void ProfileEntryIsReadBackByProfileSearch()
        {
            ProfileEntry pe = new ProfileEntry();
            pe.txtProfileName.Text = "people";
            pe.txtFileExtension.Text = "txt";
            pe.cbType.SelectedIndex = 1;
            pe.cbDelimiter.SelectedIndex = 0;
            pe.txtLength.Text = "1,024";
            pe.txtMinLines.Text = "";
            pe.txtMaxLines.Text = "5";
            pe.cbTemplate.Text = "people.tmt";
            // As NewProfileEntry writes a new profile, then the search reads it entry by entry.
            DataSet ds = EntryTable("ProfileName", "FileExtension", "FileNameStart", "FileNameContains", "FileType", "Delimiter", "MinNoLines", "MaxNoLines", "LineLength", "Execute", "Template", "Comment");
            ds.DataSetName = "Entries";
            ds.ReadXml(new StringReader(pe.EntryString), XmlReadMode.IgnoreSchema);
            string file = Path.Combine(NewDir(), "profile.xml");
            ds.WriteXml(file);
            XmlDocument doc = new XmlDocument();
            doc.Load(file);
            FileProfile fp = new FileProfile();
            fp.LoadFileProfile(doc.DocumentElement.FirstChild);
            Assert.Equal("people", fp.ProfileName);
            Assert.Equal("txt", fp.FileExtension);
            Assert.Equal("", fp.FileNameStart);
            Assert.Equal("DELIMITED", fp.FileType);
            Assert.Equal("TAB", fp.Delimiter);
            Assert.Equal(1024, fp.LineLength);
            Assert.Equal(0, fp.MinNoLines);
            Assert.Equal(5, fp.MaxNoLines);
            Assert.Equal("people.tmt", fp.Template);
            // A fixed-width entry carries no delimiter, as the search expects.
            pe.cbType.SelectedIndex = 0;
            Assert.Equal("", pe.StrDelimiter);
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
            m.Rows.Add("people", "people.tmt", "");
            ProfileMatchForm pm = new ProfileMatchForm();
            pm.TemplatePath = dir;
            pm.FileName = data;
            pm.ProfileMatch = m;
            string tmc = pm.ApplyTemplate(0);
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
            Assert.Equal(2, ex.Export(Path.Combine(dir, "log.txt")));
            Assert.Equal(new string[] { "Date\tFileName\tComment", "1.1.2024\tin.txt\tfirst", "2.1.2024\tout.txt\t" },
                File.ReadAllLines(Path.Combine(dir, "log.txt")));
        }
    }
}
