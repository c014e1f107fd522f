using System;
using System.Collections;


namespace TextMaster
{
	/// <summary>
	/// Progress statistics for a file being processed.
	/// </summary>
	public class Statistics
	{

    public string FileType = "";
		public Hashtable lineLengthCounts = new Hashtable();

		
    private int intGranularity;
    private long longFileSize; 
    private long longProcessedFileSize; 
    private int intProcessLineLength; 
    private DateTime dtStartTime; 
    private long longTotalNoLines;
    private long longGranularNoLines;
    private DateTime dtEstimatedComplition;
    private int intExpectedLineLength;
    private long longTotalNoLinesELL; 
    private int intLinesAfterGranularityUpdate = 0;

		public char Delimiter;
		public int FirstLineLength = 0;
		public int LastLineLength = 0;
		public int MidLineLength = 0;
		public bool VariableLength = false;

    /// <summary>
    /// Creates a new instance of this class
    /// </summary>
		public Statistics()
		{
      // The start time is taken at construction, so the elapsed time used by
      // RecalculateComplitionTime includes any delay before the first line is added.
      dtStartTime = System.DateTime.Now;
      longFileSize = 0;
      intGranularity = 0;
      intProcessLineLength = 0; 
      longTotalNoLines = 0;
      longGranularNoLines = 0; 
      intExpectedLineLength =0; 
      longTotalNoLinesELL = 0;
      intLinesAfterGranularityUpdate = 0;
		}


    /// <summary>
    /// Creates a new instance of this class
    /// </summary>
    /// <param name="INGranularity">Granularity of the complition percentage</param>
    /// <param name="INProcessLineLength">Process line length</param>
    /// <param name="INExpectedLineLength">Expected length for quick calculation</param>
    /// <param name="INFileSize">File size of the file being processed</param>
    public Statistics(int INGranularity, int INProcessLineLength, int INExpectedLineLength, long INFileSize)
    {
      dtStartTime = System.DateTime.Now;
      longFileSize = INFileSize;
      intGranularity = INGranularity;
      intProcessLineLength = INProcessLineLength;
      longTotalNoLines = 0;
      longGranularNoLines = 0;
      intExpectedLineLength = INExpectedLineLength;
      longTotalNoLinesELL = 0;
      intLinesAfterGranularityUpdate = 0;
    }

    #region Public Properties

    /// <summary>
    /// Number of lines counted between granularity updates
    /// </summary>
    /// <remarks>
    /// Usefull for calculating complition percentages; 
    /// </remarks>
    public int Granularity
    {
      get { return intGranularity; }
      set { intGranularity = value; }
    }


    /// <summary>
    /// Size of the file being processed
    /// </summary>
    public long FileSize
    {
      get { return longFileSize; }
      set { longFileSize = value; }
    }


    /// <summary>
    /// Current size of data processed
    /// </summary>
    public long ProcessedFileSize
    {
      get { return longProcessedFileSize; }
      set { longProcessedFileSize = value; }
    }



    /// <summary>
    /// Line length of a processed line
    /// </summary>
    public int ProcessLineLength
    {
      set { intProcessLineLength = value; }
    }

    /// <summary>
    /// Number of granualar lines
    /// </summary>
    public int GranularNoLines
    {
      get { return intLinesAfterGranularityUpdate; }
    }

    /// <summary>
    /// Total number of lines
    /// </summary>
    public long TotalNoLines
    {
      get { return longTotalNoLines; }
    }

    /// <summary>
    /// Predicted complition DateTime
    /// </summary>
    public DateTime EstimatedComplition
    {
      get { return dtEstimatedComplition; }
      set { dtEstimatedComplition = value; }
    }
    #endregion

    #region Path dependent properties

    /// <summary>
    /// Expected line length to speed up complition time
    /// </summary>
    public int ExpectedLineLength
    {
      set { intExpectedLineLength = value; }
    }

    /// <summary>
    /// Total number of lines at that are the ExpectedLineLength
    /// </summary>
    public long TotalNoLinesELL
    {
      get { return longTotalNoLinesELL; }
    }
    #endregion

    /// <summary>
    /// Match to expected line length
    /// </summary>
    /// <param name="INLine">input line to check</param>
    /// <returns></returns>
    private bool CheckLineAgainstExpected(string INLine)
    {
      // An expected length of zero or less means no length is enforced, so every line counts as a
      // match.
      if (intExpectedLineLength > 0)
      {
        if (INLine.Length == intExpectedLineLength)
          return true;
        else
          return false;
      }
      else
      {
        return true;
      }
    }



    /// <summary>
    /// Reset the statistics object to start again
    /// </summary>
	  public void Reset()
	  {
      // Only the counters and settings are cleared here. ProcessedFileSize, EstimatedComplition,
      // FileType, lineLengthCounts and the line-length fields keep their values.
      dtStartTime = System.DateTime.Now;
      longFileSize = 0;
      intGranularity = 0;
      intProcessLineLength = 0; 
      longTotalNoLines = 0; 
      longGranularNoLines = 0; 
      intExpectedLineLength = 0; 
      longTotalNoLinesELL = 0;
      intLinesAfterGranularityUpdate = 0;
	  }


	  /// <summary>
    /// Add a line to statistics synchrisation counters for complition calculating
    /// </summary>
    /// <param name="INLine">String line to measure against the granulation spec</param>
    public void AddLine(string INLine)
    {

      longTotalNoLines++;
      // The added 1 stands for the line terminator that ReadLine strips. A CRLF pair is still
      // counted as one byte, and the character count is used as the byte count.
      longProcessedFileSize = longProcessedFileSize + INLine.Length + 1;

      // Start counting from the first line
      if (intGranularity > 0){ intLinesAfterGranularityUpdate++;}

      // With Granularity 100, the counter reaches 101 and resets on every 101st line, and
      // GranularNoLines then grows by one. When Granularity is 0 the counter never moves, so this
      // never fires.
      if (intLinesAfterGranularityUpdate > intGranularity)
      {        
        
        intLinesAfterGranularityUpdate = 0;
       
        longGranularNoLines++;

      }

      // Only lines of exactly the expected length are counted here. With no expected length set,
      // this counter stays at 0.
      if (intExpectedLineLength > 0 && INLine.Length == intExpectedLineLength)
      {
        longTotalNoLinesELL++;
      }
    }

    /// <summary>
    /// Recalculated time left process complite
    /// </summary>
    public void RecalculateComplitionTime()
    {
      System.DateTime dtTime = System.DateTime.Now;
      System.DateTime dtETC = dtStartTime;
       
      long lngTimeModifier =0;

      // Only recalculate if we have a file size greater tahn 0
      if (longFileSize > 0)
      {
        // Only recalculate if an expected line length is specified
        // ie: We need to have an anchor point as with varuable line lenght we cant calculate percentage complition
        if(intExpectedLineLength > 0)
        {
          // This product estimates the bytes read so far. For example, 1,000 lines at 100
          // characters gives 100,000.
          long lngEstimatedBytesRead = longTotalNoLines * intExpectedLineLength;

          if (lngEstimatedBytesRead > 0)
          {
            // The elapsed seconds are scaled by the ratio of file size to the estimated bytes
            // read. For example, 30 s × (1,000,000 / 100,000) = 300 s after the start, and 30 s
            // at 60 % read gives 50 s. Multiplying before dividing keeps the fraction.
            lngTimeModifier = (long)((dtTime - dtStartTime).TotalSeconds * longFileSize / lngEstimatedBytesRead);

            dtETC = dtETC.AddSeconds(lngTimeModifier);


            // A negative difference means the new estimate is later than the stored one. The
            // stored value starts at DateTime.MinValue, so the first estimate is always taken.
            TimeSpan objTimerDifference = dtEstimatedComplition - dtETC;

            // Only the Minutes and Hours components are tested, so a later estimate replaces the
            // stored one only when it is at least a minute later within the same day component.
            // Earlier estimates are never adopted.
            if (objTimerDifference.Minutes < 0 || objTimerDifference.Hours < 0)
              dtEstimatedComplition = dtETC;
          }
        }
      }
        
    }
    
	}
}
