using System;
using System.Collections.Generic;
using System.Collections;
using System.Text;
using System.IO;

namespace TextMaster
{
    /// <summary>
    /// Samples up to intMaxLineCount lines of a file. It builds a histogram of line lengths and
    /// four histograms of field counts (comma, tab, semicolon, pipe), then picks the layout whose
    /// most common value covers more than intMinPercentage of the sampled lines.
    /// </summary>
    class FileStats
    {
        // HashTables to store line sizes
        private Hashtable FixSizes = new Hashtable();
        /// <summary>
        /// Keys in the delimited tables are boxed int field counts. FixSizes is keyed by the length
        /// as a string. The two key types must stay consistent within each table, or ContainsKey
        /// misses existing entries.
        /// </summary>
        private Hashtable DelCommaSizes = new Hashtable();
        private Hashtable DelTabSizes = new Hashtable();
        private Hashtable DelSemicSizes = new Hashtable();
        private Hashtable DelPipeSizes = new Hashtable();
        
        // Max no of lines to check
        private int intMaxLineCount = 10000;

        // Minimum Frequency of line length to be determined as the layout
        private int intMinPercentage = 75;

        // strings to store the File Type and Extension
        private string strFileType = "";
        private string strFileExtension = "";

        // Variables used during processing
        string line;
        /// <summary>
        /// i is never reset, so a second ProcessFile call on the same instance continues the count
        /// from where the first stopped. The histograms also keep their earlier entries.
        /// </summary>
        int i;
        int j;

        

        // Statistics for each type of hashtable, so callers can
        // set the delimiters for file processing.
        public struct FileStatsInternal
        {
            public int TotalLength;
            public int TotalCount;
            public int MaxLength;
            public int MaxCount;
            public int Percentage;
        }
        public FileStatsInternal FSFix;
        public FileStatsInternal FSDelCommaSizes;
        public FileStatsInternal FSDelTabSizes;
        public FileStatsInternal FSDelSemicSizes;
        public FileStatsInternal FSDelPipeSizes;


        /// <summary>
        /// Type of file found
        /// </summary>
        public string FileType
        {
            get{ return strFileType;}
        }

        /// <summary>
        /// Extension of file
        /// </summary>
        public string FileExtension
        {
            get { return strFileExtension; }
        }

        /// <summary>
        /// Max Length Found
        /// </summary>
        public int Length
        {
            get { return intLength; }
        }

        /// <summary>
        /// Delimiter Character
        /// </summary>
        public char Delimiter
        {
            get { return chrDelimeter; }
        }


        // Variables used during processing
        char chrDelimeter;
        int intLength;

        /// <summary>
        /// Main function for reading the input file and processing it.
        /// </summary>
        /// <param name="FileName"></param>
        public void ProcessFile(string FileName)
        {
            StreamReader srInput = null;
            try
            {
                // Get the extension from file
                System.IO.FileInfo fileInfo = new System.IO.FileInfo(FileName);
                strFileExtension = fileInfo.Extension;

                // Create a streamreader
                srInput = new StreamReader(FileName, Encoding.Default);

                // Read the first line
                line = srInput.ReadLine();
                List<String> tSplit;

                // Sequentially process the lines in a file
                while (line != null && i < intMaxLineCount)
                {
                    // Add Fix File Size

                    if (FixSizes.ContainsKey(line.Length.ToString()))
                    {
                        // The first occurrence stores the int 1, and later increments store
                        // strings. Convert.ToInt32 reads both forms, so either may appear as a
                        // value.
                        FixSizes[line.Length.ToString()] = Convert.ToString(Convert.ToInt32(FixSizes[line.Length.ToString()]) + 1);
                    }
                    else
                    {
                        FixSizes.Add(line.Length.ToString(), 1);
                    }
                    
                    char[] tArray = {Convert.ToChar(",")};
                    // A space is passed as the quote argument, so the split falls back to the
                    // double quote as the quote character.
                    tSplit = SplitDelimitedTextLine(line,tArray[0],Convert.ToChar (" "));
                    if (DelCommaSizes.ContainsKey(tSplit.Count))
                    {
                        DelCommaSizes[tSplit.Count] = Convert.ToString(Convert.ToInt32(DelCommaSizes[tSplit.Count]) + 1);
                    }
                    else
                    {
                        DelCommaSizes.Add(tSplit.Count, 1);
                    }



                    tArray[0] = Convert.ToChar("\t");
                    tSplit = SplitDelimitedTextLine(line, tArray[0], Convert.ToChar(" "));
                    if (DelTabSizes.ContainsKey(tSplit.Count))
                    {
                        DelTabSizes[tSplit.Count] = Convert.ToString(Convert.ToInt32(DelTabSizes[tSplit.Count]) + 1);
                    }
                    else
                    {
                        DelTabSizes.Add(tSplit.Count, 1);
                    }


                    tArray[0] = Convert.ToChar(";");
                    tSplit = SplitDelimitedTextLine(line, tArray[0], Convert.ToChar(" "));
                    if (DelSemicSizes.ContainsKey(tSplit.Count))
                    {
                        DelSemicSizes[tSplit.Count] = Convert.ToString(Convert.ToInt32(DelSemicSizes[tSplit.Count]) + 1);
                    }
                    else
                    {
                        DelSemicSizes.Add(tSplit.Count, 1);
                    }


                    tArray[0] = Convert.ToChar("|");
                    tSplit = SplitDelimitedTextLine(line, tArray[0], Convert.ToChar(" "));
                    if (DelPipeSizes.ContainsKey(tSplit.Count))
                    {
                        DelPipeSizes[tSplit.Count] = Convert.ToString(Convert.ToInt32(DelPipeSizes[tSplit.Count]) + 1);
                    }
                    else
                    {
                        DelPipeSizes.Add(tSplit.Count, 1);
                    }
                
                    
                    // Read the next line and increment the line index
                    line = srInput.ReadLine();
                    i++;
                }

                // Close the Input Stream.
                srInput.Close();



                // All five statistics are computed before any decision, so callers can inspect
                // every candidate layout through the public FS fields.
                FSFix = GetStats(FixSizes);
                FSDelCommaSizes = GetStats(DelCommaSizes);
                FSDelTabSizes = GetStats(DelTabSizes);
                FSDelSemicSizes = GetStats(DelSemicSizes);
                FSDelPipeSizes = GetStats(DelPipeSizes);

                // Fixed width is tested first, then comma, tab, semicolon and pipe, and the first
                // match wins. The test is strictly greater than 75, so exactly 75% does not
                // qualify.
                if (FSFix.Percentage > intMinPercentage)
                {
                    
                    // It is a FIX File
                    strFileType = "FIX";
                    
                    // For fixed-width files, Length is the most common line length. For delimited
                    // files, it is the most common field count.
                    intLength = FSFix.MaxLength;
                    

                }
                else if (FSDelCommaSizes.Percentage > intMinPercentage && FSDelCommaSizes.MaxLength != 1)
                {
                    // It is a Comma Delimited File
                    strFileType = "DELIMITED";
                    intLength = FSDelCommaSizes.MaxLength;
                    chrDelimeter = Convert.ToChar(",");
                }
                else if (FSDelTabSizes.Percentage > intMinPercentage && FSDelTabSizes.MaxLength != 1)
                {
                    // It is a Tab Delimited File
                    strFileType = "DELIMITED";
                    intLength = FSDelTabSizes.MaxLength;
                    chrDelimeter = Convert.ToChar("\t");
                }
                else if (FSDelSemicSizes.Percentage > intMinPercentage && FSDelSemicSizes.MaxLength != 1)
                {
                    // It is a Semicolon Delimited File
                    strFileType = "DELIMITED";
                    intLength = FSDelSemicSizes.MaxLength;
                    chrDelimeter = Convert.ToChar(";");
                }
                else if (FSDelPipeSizes.Percentage > intMinPercentage && FSDelPipeSizes.MaxLength != 1)
                {
                    // It is a Pipe Delimited File
                    strFileType = "DELIMITED";
                    intLength = FSDelPipeSizes.MaxLength;
                    chrDelimeter = Convert.ToChar("|");
                }
                                
            }
            catch (Exception E)
            {
                throw E;

            }
            finally
            {
                // A line that fails to split leaves the reader open unless it is closed here.
                if (srInput != null) srInput.Close();
            }

           
        }

        /// <summary>
        /// Private function to obtain various statistics based on inpuit hashtable
        /// MaxLength - Maximum size of String
        /// MaxCount - Number of strings having the maximum size
        /// TotalLength - Length of all strings added
        /// TotalCount - Number of strings
        /// Percentage - Percentage of strings of MaxLength in the total number of Strings
        /// </summary>
        /// <param name="HT">HashTable to process</param>
        /// <returns>
        /// FileStatsInternal structure to return 
        /// </returns>
        private FileStatsInternal GetStats(Hashtable HT)
        {
            // Variables
            
            
            FileStatsInternal T;
            T = new FileStatsInternal();

            int intMaxCount = 0;
            int intMaxLength = 0;
            int intTotalCount = 0;
            int intTotalLength = 0;
            
            // Check the max length and the count
            IDictionaryEnumerator idenum = HT.GetEnumerator();
            while (idenum.MoveNext())
            {
                // Ties keep whichever entry the Hashtable enumerates first, and that order is not
                // defined. Convert.ToInt16 accepts at most 32767, which covers the counts of the
                // 10,000-line sample; a key, being a line length, can be longer.
                if (Convert.ToInt16(idenum.Value) > intMaxCount)
                {
                    intMaxCount = Convert.ToInt16(idenum.Value);
                    intMaxLength = Convert.ToInt32(idenum.Key);
                }
                
                intTotalCount = intTotalCount + Convert.ToInt16(idenum.Value);
                // This sums each distinct key once, not once per line. For example, lengths {80: 9
                // lines, 82: 1 line} give a TotalLength of 162.
                intTotalLength = intTotalLength + Convert.ToInt32(idenum.Key);
                
            }
            
            T.MaxCount = intMaxCount;
            T.MaxLength = intMaxLength;
            T.TotalCount = intTotalCount;
            T.TotalLength = intTotalLength;
            
            // Check whether a maximum percentage of the lines 
            // are of equal size / line length.
            if (intTotalCount > 0)
            {
                // Integer division truncates the result. For example, 3 of 4 lines gives 75, and 2
                // of 3 lines gives 66.
                T.Percentage = 100 * intMaxCount / intTotalCount;
            }
            else
            {
                T.Percentage = 0;
            }
            return T;
        }


        /// <summary>
        /// Split a input string into sub strings based on a suppied delimiter,
        /// also a quote character
        /// </summary>
        /// <param name="Line">String to split</param>
        /// <param name="Delimiter">Delimiter like "," ";" "tab"</param>
        /// <param name="INQuote">Single or Double quote characters</param>
        /// <returns></returns>
        private List<string> SplitDelimitedTextLine(string Line, char Delimiter, char INQuote)
        {
            List<string> FS = new List<string>();
            // An empty line yields zero fields, so it is counted under field count 0 in every
            // delimiter table.
            if (Line.Length <= 0 || Line == null)
                return FS;

            
            int intInputCounter = 0;
            int intCounter = 0;
            char chrQuote = Convert.ToChar("\"");   // " - exit the quote delimiter count if the input quote is a single quote
            if (INQuote == Convert.ToChar("'"))	{ chrQuote = Convert.ToChar("'");}

            // Despite its name, true here means the parser is reading an unquoted field that ends
            // at the next delimiter. False means it is inside a quoted field that ends at a quote
            // followed by the delimiter.
            bool blnQuotedString = true;
            bool blnSkipAdding = false;
            bool blnExit = false;



            // :::::::::: Detect if the first character is the quote character, if yes start parsing fields as a quoted string
            StringBuilder sbWord = new StringBuilder("", 10000);
            
            // Determine if the first record starts to be parsed as a quoted field of a non-quoted field , if first character is a quote 
            // start as to being a non-quoted then add another letter and detyerbmoine again
            if (Line[intInputCounter] == chrQuote)
            {
                // The opening quote is skipped so it never becomes part of the field text.
                blnQuotedString = false;
                intInputCounter++;
            }

            // check the current position against the lenght of the delimiter
            int intLength = Line.Length - 1;
            // The end-of-line test at the bottom of the loop also holds before the first pass: a
            // line of just a quote, or an empty quoted field (""), has nothing left to read.
            blnExit = intInputCounter + 1 > intLength && blnQuotedString == false;

            // Start the loop
            try
            {
                // Each pass consumes one or two characters. The check at the bottom of the loop
                // ends parsing at the last index or at an embedded newline.
                while (blnExit != true)
                {   

                    // If check to see if the string is a quoted string or not
                    if (blnQuotedString == true)    // Quoted record handling
                    {
                        /// ::::::::::: Test to determine if the current character is the delimiter character , if it is "not" the delimiter 
                        /// ::::::::::: do further testing to determine if the current set of characters defines if the delimiter is part 
						/// ::::::::::: of the field or if it should be considered as the end of the field
                        if (Line[intInputCounter] != Delimiter)
                        {

                            // :::::::::::: if the current character is not the delimiter 
                            // :::::::::::: check if it is the edge of a field that was imported with quotes 
                            // :::::::::::: e.g. for strings like "abcd"" cdff","dffff" treats this as one field
                            if (intInputCounter + 1 < Line.Length && Line[intInputCounter] == chrQuote && Line[intInputCounter + 1] == Delimiter)
                            {
								//:::::::::::::::::::::::::::: add the completed field to the collection
                                FS.Add(sbWord.ToString());
                                //:::::::::::::::::::::::::::: reset the string builder
                                sbWord.Length = 0;

								//:::::::::::::::::::::::::::: move appropriate number of characters 
                                intInputCounter = intInputCounter + 2;

								//:::::::::::::::::::::::::::: increment count of fields read from input
                                intCounter += 1;
								
								//:::::::::::::::::::::::::::: used to force read of unquoted field due to close quote charactor
                                blnQuotedString = false;
                            }
                            // :::::::::::::::: if the current character is not , delimier or if the next character is quote COMMA delimier
                            else
                            {
								//:::::::::::::::::::::::::::: append to the string builder - must not add end quote
                                sbWord.Append(Line[intInputCounter]);
                                intInputCounter++;
                            }
                        }
                        // ::::::::::::::::::: the character is the delimiter
                        else
                        {
							//:::::::::::::::::::::::::::: add the completed field to the collection
                            FS.Add(sbWord.ToString());

                            //:::::::::::::::::::::::::::: reset the string builder
                            sbWord.Length = 0;

							//:::::::::::::::::::::::::::: move appropriate number of characters 
                            intInputCounter = intInputCounter + 1;

							//:::::::::::::::::::::::::::: increment count of fields read
							intCounter += 1;

							//:::::::::::::::::::::::::::: used to force read of unquoted field
                            if (intInputCounter < Line.Length && Line[intInputCounter] == chrQuote)
                            {
                                // A quote directly after a delimiter opens a quoted field. The
                                // quote is skipped, and parsing switches to quoted mode.
                                intInputCounter = intInputCounter + 1;
                                blnQuotedString = false;
                            }
                        }
                    }
                        //Process a non quoted field to see if it starts a quoted field
                    else
                    {
                        // Inside a quoted field, only a quote followed by the delimiter or by a
                        // newline closes the field. Any other quote is kept as text.
                        if (Line[intInputCounter] == chrQuote && Line[intInputCounter + 1] == Delimiter || Line[intInputCounter] == chrQuote && Line[intInputCounter + 1] == Convert.ToChar("\n"))
                        {
                            FS.Add(sbWord.ToString());

                            // Indicates the quoted field that was 
                            // read has a \n character at the end.
                            if (Line[intInputCounter] == chrQuote && Line[intInputCounter + 1] == Convert.ToChar("\n"))
                            {
                                // The field was already added above, so the final add after the
                                // loop is suppressed, and the line ends at the newline.
                                blnSkipAdding = true;
                                blnExit = true;
                            }
                            else
                            {
                                sbWord.Length = 0;
                                intInputCounter = intInputCounter + 2;
                                intCounter += 1;
                                // The branches below choose the mode for the next field. Past the
                                // end there is nothing left to add. At the last character, or for
                                // any character other than a quote, parsing continues unquoted. A
                                // quote starts another quoted field.
                                if (Line.Length < intInputCounter)
                                {
                                    blnSkipAdding = true;
                                }
                                else if (intLength <= intInputCounter)
                                {
                                    blnQuotedString = true;
                                }
                                else if (Line[intInputCounter] == chrQuote)
                                {
                                    intInputCounter = intInputCounter + 1;
                                    blnQuotedString = false;
                                }
                                else
                                {
                                    blnQuotedString = true;
                                }
                            }
                        }
                        else
                        {
                            sbWord.Append(Line[intInputCounter]);
                            intInputCounter = intInputCounter + 1;
                        }
                    }

                    // Set line end indicator
                    if (intInputCounter > intLength || intInputCounter + 1 > intLength && blnQuotedString == false)
                    {
                        blnExit = true;
                    }
                    else
                    {
                        // Support for newline character in the middle of some platforms files that export this character.
                        // This character is a delimiter in the middle of a string SHOULD be replaced with \n in the output file.
                        if (Line[intInputCounter] == Convert.ToChar("\n"))
                        {
                            blnExit = true;
                        }
                    }

                    
                }
                // The field still being built when the loop ends is added here, so a line without
                // any delimiter yields exactly one field.
                if (!blnSkipAdding)
                {
                    FS.Add(sbWord.ToString());
                }
            }
            catch (Exception ex)
            {
                // Any indexing or parsing error is rethrown as an ApplicationException, with the
                // original message prefixed.
                System.ApplicationException E = new System.ApplicationException("Split Delimited Line:" + ex.Message);
                E.Source = "System";
                throw E; 
            }

            
            

            return FS;

        }


    }
}
