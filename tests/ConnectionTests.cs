/*
 * Exercises TMConnection and TMap directly: saving and loading profiles and maps, reading
 * fixed-width and delimited files field by field, and writing lines back. Fix and Delimited build
 * a connection over data written to fix.txt or del.txt in a temp folder for each instance. ReadAll
 * opens the file and parses each line into FieldArray's Text values. It joins those with "|" and
 * marks lines the connection flags as invalid. Some tests change Quote or the file between reads
 * and call ReadAll again, which opens the file afresh.
 */
using System;
using System.Collections.Generic;
using System.IO;
using NorreLix;
using Xunit;

namespace Tests
{
    public class ConnectionTests : IDisposable
    {
        private readonly string dir = Path.Combine(Path.GetTempPath(), "ConnectionTests_" + Guid.NewGuid().ToString("N"));

        public ConnectionTests() { Directory.CreateDirectory(dir); }
        public void Dispose() { Directory.Delete(dir, true); }

        private static TMField Field(string name, int start, int length)
        {
            TMField f = new TMField();
            // End is inclusive, so Field("City", 4, 6) spans columns 4 to 9.
            f.Name = name; f.Start = start; f.Length = length; f.End = start + length - 1;
            return f;
        }

        private TMConnection Fix(string data)
        {
            TMConnection c = new TMConnection();
            c.ConnectionString = Path.Combine(dir, "fix.txt");
            File.WriteAllText(c.ConnectionString, data);
            c.Type = "FIX";
            // Code takes columns 1-3 and City takes 4-9, making a 9-character record.
            c.FieldArray = new[] { Field("Code", 1, 3), Field("City", 4, 6) };
            return c;
        }

        private TMConnection Delimited(string data, string delimiter, string quote)
        {
            TMConnection c = new TMConnection();
            c.ConnectionString = Path.Combine(dir, "del.txt");
            File.WriteAllText(c.ConnectionString, data);
            c.Type = "DELIMITED";
            c.Delimiter = delimiter;
            c.Quote = quote;
            c.ColumnNamesInFirstLine = true;
            // With the flag set, the field names come from the data's first line, as the Name/Age
            // check below shows.
            c.LoadFieldsFromDelimitedLine(true);
            return c;
        }

        private static List<string> ReadAll(TMConnection c)
        {
            List<string> rows = new List<string>();
            // Each parse leaves its values in the connection's own FieldArray, which is read right
            // after each call.
            c.Open(true);
            while (c.ReadNextLineParsed())
            {
                List<string> values = new List<string>();
                foreach (TMField f in c.FieldArray) values.Add(f.Text);
                rows.Add(string.Join("|", values) + (c.CurrentLineValid ? "" : " INVALID"));
            }
            c.Close();
            return rows;
        }

        [Fact]
        public void SavesAndLoadsFixAndDelimitedProfiles()
        {
            TMConnection fix = Fix("");
            fix.FieldArray[1].Default = "PARIS";
            fix.SkipInvalidLine = true;
            // The markup characters check that the description survives the XML profile.
            fix.Description = "cities <&>";
            fix.TMCFileEncoding = System.Text.Encoding.UTF8;
            TMConnection del = Delimited("Name\tAge\n", "\t", "SINGLE");
            foreach (TMConnection c in new[] { fix, del })
            {
                string tmc = Path.Combine(dir, c.Type + ".tmc");
                c.SaveProfile(tmc);
                TMConnection back = new TMConnection();
                back.LoadProfile(tmc);
                // Every setting, the encoding's code page and the field count must come back
                // equal.
                Assert.Equal(new object[] { c.ConnectionString, c.Type, c.Delimiter, c.Quote, c.ColumnNamesInFirstLine, c.SkipInvalidLine, c.Description, c.TMCFileEncoding.CodePage, c.Count, c.ExpectedLineLength },
                             new object[] { back.ConnectionString, back.Type, back.Delimiter, back.Quote, back.ColumnNamesInFirstLine, back.SkipInvalidLine, back.Description, back.TMCFileEncoding.CodePage, back.Count, back.ExpectedLineLength });
                for (int i = 0; i < c.Count; i++)
                {
                    TMField a = c.FieldArray[i], b = back.FieldArray[i];
                    Assert.Equal(new object[] { a.Name, a.Start, a.End, a.Length, a.DefaultFlag, a.Default },
                                 new object[] { b.Name, b.Start, b.End, b.Length, b.DefaultFlag, b.Default });
                }
            }
            Assert.Equal("\t", del.Delimiter);
            Assert.Equal(new[] { "Name", "Age" }, new[] { del.FieldArray[0].Name, del.FieldArray[1].Name });
            File.WriteAllText(Path.Combine(dir, "bad.tmc"), "not xml");
            // A profile that is not XML makes LoadProfile throw ApplicationException.
            Assert.Throws<ApplicationException>(() => new TMConnection().LoadProfile(Path.Combine(dir, "bad.tmc")));
        }

        [Fact]
        public void SavesAndLoadsMapsWithMarkupInTheirValues()
        {
            TMapField field = new TMapField();
            // Quotes, angle brackets and ampersands in names, map fields, defaults and the map
            // name must survive the saved map file.
            field.Name = "Name \"<1>\"";
            field.MapField = "City & Town";
            field.Default = "Smith & Co";
            TMap map = new TMap();
            map.MapName = "People <new>";
            map.MapINFields = new[] { field };
            map.MapOUTFields = new TMapField[0];
            string file = Path.Combine(dir, "people.map");
            map.SaveMap(file);

            TMap back = new TMap();
            back.LoadMap(file);
            // Loading twice into the same TMap must replace its fields, not add to them, so
            // INCount and INFields.Count stay 1; INField takes a 1-based index.
            back.LoadMap(file);
            Assert.Equal(new object[] { 1, 1, "People <new>", "Name \"<1>\"", "City & Town", "Smith & Co" },
                         new object[] { back.INCount, back.INFields.Count, back.MapName, back.INField(1).Name, back.INField(1).MapField, back.INField(1).Default });
            // Saving the loaded map again must also succeed.
            back.SaveMap(file);
        }

        [Fact]
        public void ReadsFixFileRecordByRecord()
        {
            TMConnection c = Fix("");
            c.TMCFileEncoding = System.Text.Encoding.GetEncoding(28591);
            // The file is written in the connection's own encoding, so Ü reads back as one
            // character and ZÜRICH fills City's six. "03" is short, so Code is padded to "03 ",
            // City becomes six spaces and the line is flagged invalid.
            File.WriteAllText(c.ConnectionString, "001PARIS \r\n002ZÜRICH\r\n03\r\n", c.TMCFileEncoding);
            Assert.Equal(new[] { "001|PARIS ", "002|ZÜRICH", "03 |       INVALID" }, ReadAll(c));
        }

        [Fact]
        public void ReadsDelimitedFileWithQuotedFields()
        {
            // Even with Quote "NONE", a field that starts with a quote keeps its comma and loses
            // its outer quotes. Doubled quotes inside stay doubled, and a quote in mid-field is
            // plain text. "Only,Two" lacks the third field and is invalid.
            TMConnection c = Delimited("Name,City,Note\n\"Smith, J\",Paris,\"say \"\"hi\"\"\"\nDoe,\"Lyon\",a\"b\nOnly,Two\n", ",", "NONE");
            Assert.Equal(new[] { "Smith, J|Paris|say \"\"hi\"\"", "Doe|Lyon|a\"b", "Only|Two| INVALID" }, ReadAll(c));
            Assert.Equal("Name,City,Note", c.NamesLine);
            // With Disregard, quotes are plain characters: the comma in "Smith, J" splits the
            // field, the line has one field too many, and only the first three are shown.
            c.Quote = "Disregard";
            Assert.Equal("\"Smith| J\"|Paris INVALID", ReadAll(c)[0]);
        }

        [Fact]
        public void WritesLinesBackFixAndDelimited()
        {
            TMConnection fix = Fix("");
            fix.FieldArray[0].Text = "7";
            fix.FieldArray[1].Text = "MARSEILLE";
            // BuildLine pads "7" to Code's 3 characters and cuts MARSEILLE to City's 6.
            Assert.Equal("7  MARSEI", fix.BuildLine());

            TMConnection del = Delimited("A;B\n", ";", "None");
            // The expected text shows OpenAppend writing the names line A;B first when it creates
            // the missing file.
            File.Delete(del.ConnectionString);
            // With Quote None, a value holding the delimiter is still quoted, as "x;y" is, while z
            // is not.
            del.FieldArray[0].Text = "x;y";
            del.FieldArray[1].Text = "z";
            using (StreamWriter w = del.OpenAppend()) w.WriteLine(del.BuildLine());
            del.Quote = "Double";
            // This line is added without a newline; the expected text shows the next OpenAppend
            // starting a new line, and with Double every value quoted.
            File.AppendAllText(del.ConnectionString, "p;q");
            using (StreamWriter w = del.OpenAppend()) w.WriteLine(del.BuildLine());
            Assert.Equal("A;B\n\"x;y\";z\np;q\n\"x;y\";\"z\"\n", File.ReadAllText(del.ConnectionString).Replace("\r", ""));
            // Reading back removes the quotes, giving the same values on all three lines.
            Assert.Equal(new[] { "x;y|z", "p|q", "x;y|z" }, ReadAll(del));

            string temp;
            // The temporary file is created in the data file's folder; ReplaceWith then puts it in
            // place of the data file and removes it.
            using (StreamWriter w = del.CreateTempWriter(out temp)) w.WriteLine(del.BuildNamesLine());
            Assert.Equal(dir, Path.GetDirectoryName(temp));
            del.ReplaceWith(temp);
            Assert.Equal("\"A\";\"B\"", File.ReadAllText(del.ConnectionString).Trim());
            Assert.Equal((byte)'"', File.ReadAllBytes(del.ConnectionString)[0]); // no byte order mark added
            Assert.False(File.Exists(temp));
        }
    }
}
