/*
 * Shows frequently asked questions in an inherited text window. Its only constructor names the
 * form, sets its title and fills the text box, with each question followed by its answer and a
 * blank line.
 */
using System;

namespace TextMaster
{
    /// <summary>
    /// Frequently asked questions.
    /// </summary>
    public class OnLineHelp : TextWindow
    {
        /// <summary>
        /// TextWindow's constructor runs first and must have created txtText, or setting Lines
        /// below fails.
        /// </summary>
        public OnLineHelp()
        {
            this.Name = "OnLineHelp";
            this.Text = "TextMaster FAQ";
            // Lines replaces any earlier text. The answers describe rules applied elsewhere, such
            // as needing a selected, existing log or profile and a checked file, and the 30-day
            // evaluation; nothing in this class enforces them.
            this.txtText.Lines = new string[] {
            "Which files can TextMaster read?",
            "Plain text files with one record per line, either fixed-width or delimited by a TAB, comma, semicolon, pipe or another single character.",
            "",
            "Why is the line length \"Variable\"?",
            "The lines of the file have different lengths (for a delimited file, different numbers of fields). Profile search needs a file whose lines all have the same length.",
            "",
            "Why is a log or profile entry refused?",
            "A log or profile must be selected, its file must exist, and the file to record must have been checked first.",
            "",
            "Where are my logs, profiles, templates and queries kept?",
            "Logs and profiles are kept in the folders you gave them. The lists of logs and profiles and the Connection, Template and Query folders are in TextMaster's folder under your user application data.",
            "",
            "What is the difference between a connection and a template?",
            "A connection (.tmc) points at one data file. A template (.tmt) holds only the field layout, so it can be applied to any file with that layout.",
            "",
            "Can a check be stopped?",
            "Yes, with Cancel on the toolbar.",
            "",
            "How long can TextMaster be evaluated?",
            "For 30 days from installation. After that a registration key is needed; Registration in the Help menu shows whether this copy is registered."};
        }
    }
}
