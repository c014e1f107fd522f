/*
 * Creates and deletes an XML log file named by joining LogPath, LogName and ".xml" directly, so
 * LogPath needs a trailing separator; for example "logs/" and "run" give "logs/run.xml". A new
 * file gets only an empty LogEntries root.
 */
using System;
using System.IO;
using System.Text;

namespace TextMaster
{
    class Log
    {
        public void CreateLog(string LogName, string LogPath)
        {
            try
            {
                // An existing log is left untouched, so repeated calls never reset it.
                if(File.Exists(LogPath + LogName + ".xml")){return;}
                // Create a writer and open the file for new print:
                StreamWriter objWriter;
                // The file does not exist at this point, so opening in append mode creates it.
                objWriter = new StreamWriter(LogPath + LogName + ".xml", true, Encoding.Default);
                objWriter.WriteLine("<?xml version=\"1.0\" encoding=\"utf-8\" ?>");
                objWriter.WriteLine("<LogEntries>");
                objWriter.WriteLine("</LogEntries>");
                objWriter.Close();
                objWriter.Dispose();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public void DeleteLog(string LogName, string LogPath)
        {
            try
            {
                // Deleting a log that does not exist does nothing.
                if (File.Exists(LogPath + LogName + ".xml"))
                {
                    File.Delete(LogPath + LogName + ".xml");
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

    }


}
