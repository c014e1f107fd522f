using System;
using System.IO;
using NorreLix;

// Windows Forms under Mono (libgdiplus, pango) is not safe to use from several threads at once.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>Data files, their .tmc connections and batch runs for the engine tests.</summary>
    public static class TestFiles
    {
        public static string NewFolder()
        {
            string folder = Path.Combine(Path.GetTempPath(), "tmtest" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder;
        }

        /// <summary>A FIX file and its .tmc; layout "Name 6|City 6|Age 3" (fields follow each other).</summary>
        public static string Fix(string folder, string name, string layout, params string[] lines)
        {
            TMConnection conn = new TMConnection();
            conn.Type = "FIX";
            string[] parts = layout.Split('|');
            conn.FieldArray = new TMField[parts.Length];
            int start = 1;
            for (int i = 0; i < parts.Length; i++)
            {
                string[] p = parts[i].Split(' ');
                conn.FieldArray[i] = new TMField();
                conn.FieldArray[i].Name = p[0];
                conn.FieldArray[i].Start = start;
                conn.FieldArray[i].Length = int.Parse(p[1]);
                conn.FieldArray[i].End = start + int.Parse(p[1]) - 1;
                start += int.Parse(p[1]);
            }
            return Save(folder, name, conn, lines);
        }

        /// <summary>A comma DELIMITED file whose first line holds the field names, and its .tmc.</summary>
        public static string Delimited(string folder, string name, params string[] lines)
        {
            TMConnection conn = new TMConnection();
            conn.Type = "DELIMITED";
            conn.Delimiter = ",";
            conn.ColumnNamesInFirstLine = true;
            string[] names = lines[0].Split(',');
            conn.FieldArray = new TMField[names.Length];
            for (int i = 0; i < names.Length; i++)
            {
                conn.FieldArray[i] = new TMField();
                conn.FieldArray[i].Name = names[i];
            }
            return Save(folder, name, conn, lines);
        }

        private static string Save(string folder, string name, TMConnection conn, string[] lines)
        {
            conn.ConnectionString = Path.Combine(folder, name + ".txt");
            File.WriteAllLines(conn.ConnectionString, lines);
            string tmc = Path.Combine(folder, name + ".tmc");
            conn.SaveProfile(tmc);
            return tmc;
        }

        public static string DataFile(string tmc)
        {
            return Path.ChangeExtension(tmc, ".txt");
        }

        /// <summary>A batch ready to run in folder (code DLLs and backups under it).</summary>
        public static TMQLBatch Batch(string folder)
        {
            TMQLBatch batch = new TMQLBatch();
            batch.DLLTempPath = Path.Combine(folder, "dll") + Path.DirectorySeparatorChar;
            batch.BackupPath = Path.Combine(folder, "backup") + Path.DirectorySeparatorChar;
            return batch;
        }

        /// <summary>Checks and runs the script; the batch tells how it went.</summary>
        public static TMQLBatch Run(string folder, params string[] script)
        {
            TMQLBatch batch = Batch(folder);
            if (batch.CheckBatch(script))
            {
                batch.Execute();
            }
            return batch;
        }

        public static string ErrorText(TMQLBatch batch)
        {
            string text = "";
            foreach (System.Data.DataRow row in batch.Errors.Rows)
            {
                text += string.Join("|", row.ItemArray) + "\n";
            }
            return text;
        }
    }
}
