/*
 * Fills an inherited text window with step-by-step answers to common tasks. The class adds only a
 * constructor, which names the form, sets its title and replaces the text box's lines; showing,
 * sizing and closing the window are left to TextWindow.
 */
using System;

namespace TextMaster
{
    /// <summary>
    /// Step-by-step help for the common tasks.
    /// </summary>
    public class HowDoI : TextWindow
    {
        /// <summary>
        /// The TextWindow constructor runs before this body, so txtText must already exist there
        /// for the assignment below to work.
        /// </summary>
        public HowDoI()
        {
            // Name identifies the form in code, and Text is the caption in its title bar; both
            // override any value the base constructor gave them.
            this.Name = "HowDoI";
            this.Text = "How Do I";
            // Lines replaces the whole text at once: each array element becomes one line, the
            // empty strings leave a blank line between answers, and the select statement is only
            // shown as text, never run.
            this.txtText.Lines = new string[] {
            "How do I check a file?",
            "1. On the Check tab click \"...\" and choose the file.",
            "2. Answer Yes when TextMaster asks whether to check it.",
            "3. Read the line lengths, the counts and the file statistics; the first 100 lines are shown below them.",
            "",
            "How do I take a sample of a file?",
            "1. Check the file.",
            "2. On the Export tab choose the output file.",
            "3. Choose Sequential (from a line, a number of lines), a random number of lines or a random percentage.",
            "4. Click Export on the toolbar.",
            "",
            "How do I record a file in a log?",
            "1. On the Log tab type a log name and a folder in a new row of the log list.",
            "2. Check the file, choose the log and click Add to Log.",
            "3. Change the entry if needed and click OK.",
            "",
            "How do I find which profile fits a file?",
            "1. On the Profile tab make a profile as you make a log, and add entries to it with Add to Profile.",
            "2. Check the file, choose the profile and click Search Profile.",
            "3. Select one of the matches and click Apply Template to write the file's connection.",
            "",
            "How do I read a file with a query?",
            "1. Make a connection for it with the connection wizard (Connection, New): choose fixed-width or delimited, define the fields and save.",
            "2. Choose to view the data, or open the query window (Tools, Query) and type",
            "    select * from <path of the .tmc file>",
            "3. Run the query; the rows are shown in the result grid.",
            "",
            "How do I export a log or a profile?",
            "Select it on its tab and choose Export from the Log or Profile menu. Choose the delimiter and click Export.",
            "",
            "How do I get example files?",
            "In the Tools menu choose Load Test Data and a folder. The sample files are copied there, each with its connection."};
        }
    }
}
