/*
 * Holds the settings of a text-file template (layout type, delimiter, quoting, encoding, line
 * length and field list) and shows them as properties for a property grid. The ComponentModel
 * attributes group the properties into categories, mark them read-only in the grid and hide a few,
 * while their setters still work from code. Delimiter and Quote convert between display labels and
 * the single characters kept in fields. Apart from these conversions and the field-name list, the
 * class only stores values.
 */
using System;
using System.ComponentModel;
using TMAddressCleansing;
using System.Text;

namespace NorreLix
{
    /// <summary>
    /// Summary description for TMTView.
    /// </summary>
	[DefaultProperty("Name")]
	public class TMTView
	{
		public TMFields Fields=new TMFields();
		private string strType="";
		/// <summary>
		/// Public quote marker: a space means none, and the letter 'D' marks Disregard rather than
		/// a real quote character.
		/// </summary>
		public char charQuote=' ';
		public long TotalSizeInBytes=0;
		private char[][] BaseTypes=new char[255][];
		private char[] BaseType = new char[255];
		private System.Collections.Hashtable BaseTypesCollection = new System.Collections.Hashtable();
		/// <summary>
		/// local variable for the number of fields
		/// </summary>
		private int intFieldCount;
		/// <summary>
		/// local variable for template description
		/// </summary>
		private string txtDescription="";
		/// <summary>
		/// local variable to store the template name
		/// </summary>
		private string strConnectionName="";
		/// <summary>
		/// local variable to store the split character
		/// </summary>
		private char charDelimiter;
		/// <summary>
		/// Backs LineLength, which holds the line length for FIX or the field count for DELIMITED
		/// templates.
		/// </summary>
		private int intParsedLineLength;
		private bool boolSkipFirstLine;
		public int ExpectedLineLength=0;
		private bool boolSkipInvalidLine=false;

		/// <summary>
		/// variables for parsed line
		/// </summary>
		public TMField [] FieldArray;
		private System.Collections.Generic.List<string> DelimitedFieldsParsed=new System.Collections.Generic.List<string>();

		/// <summary>
		/// Defaults to the system's ANSI code page encoding, which FileEncoding reports as
		/// "Default".
		/// </summary>
		public System.Text.Encoding TMCFileEncoding=System.Text.Encoding.Default;
		public string TempPath="";

		[Category("Global Settings"),
		Description("All fields"), Browsable(false),ReadOnly(true)]
		public TMField [] ConnectionFields
		{
			// Reads and replaces the same array as the public FieldArray field.
			get{ return FieldArray;}
			set{ FieldArray=value;}
		}
		[Category("Global Settings"),
		Description("All fields"), Browsable(true),ReadOnly(true)]
		public string FieldNames
		{
			get
			{
				// FieldArray starts as null, so it must be assigned before this is read.
				if(FieldArray.Length==0)
				{
					return "";
				}
				else
				{
					// Names are joined with commas and no spaces, e.g. fields Name and Seats give
					// "Name,Seats".
					string strNames=FieldArray[0].Name;
					if(FieldArray.Length==1)
					{
						return strNames;
					}
					else
					{
						for(int intI=1;intI<FieldArray.Length;intI++)
						{
							strNames=strNames+","+FieldArray[intI].Name;
						}						
						return strNames;
					}
				}				
			}
		}
		[Category("Global Settings"),
		DefaultValue("FIX"),
		Description("Type - FIX or DELIMITED. FIX, all lines have the same line length or DELIMITED, one character determines end of the field"),
		ReadOnly(true)]
		public string Type
		{
			get{ return strType;}
			set{ strType=value;}
		}
		[
		Category("Global Settings"),
		DefaultValue("false"),
		Description("Template name"), Browsable(false),ReadOnly(true)]
		public string Name			
		{
			get{ return strConnectionName;}
			set{ strConnectionName=value;}
		}
		[Category("Only for DELIMITED"),
		DefaultValue("None"),
		Description("Fields separator"), ReadOnly(true)]
		public string Delimiter
		{
			get
			{
				// Common separators come back as readable labels; any other character is returned
				// as itself.
				switch(charDelimiter)
				{
					case ',':
						return "Comma (,)";
					case '\t':
						return "TAB";
					case ';':
						return "Semicolumn (;)";
					case ' ':
						return "SPACE";
					case '|':
						return "Pipe (|)";
					default:
						return(System.Convert.ToString(charDelimiter));
				}
			}
			// Convert.ToChar needs a string of exactly one character, so "|" works, but a label
			// such as "TAB" or "Pipe (|)" from the getter throws.
			set{ charDelimiter=System.Convert.ToChar(value);}
		}
		[Category("Only for DELIMITED"),
		DefaultValue("false"),
		Description("Column names are in the first line"), ReadOnly(true)]
		public bool ColumnNamesInFirstLine
		{
			get{ return boolSkipFirstLine;}
			set{ boolSkipFirstLine=value;}
		}
		[Category("Global Settings"),
		DefaultValue("false"),
		Description("Skip lines with number of fields not equeal to defined number of fields for DELIMITED files or line length for FIX file type"),
		ReadOnly(true)]
		public bool SkipInvalidLine
		{
			get{ return boolSkipInvalidLine;}
			set{ boolSkipInvalidLine=value;}
		}
		[
		Category("Only for DELIMITED"),
		Description("None (quotes are used only for fields with delimiter within field),Single (every field starts and ends with Single Quote “'”),Double (every field starts and ends with Double Quote \"\"\") or Disregard (treat quotes as any other character regardless of the position)"),
		 DefaultValue("None") , ReadOnly(true)]
		public string Quote
		{
			get
			{
				string _QuoteForReturn="";
				// The stored character is turned into a one-character string so the cases compare
				// strings.
				switch(System.Convert.ToString(charQuote))
				{
					case " ":
						_QuoteForReturn="None";
						break;
					case "\"":
						_QuoteForReturn="Double";
						break;
					case "'":
						_QuoteForReturn="Single";
						break;
					case "D":
						_QuoteForReturn="Disregard";
						break;
					// Any other character, set directly through charQuote, is shown as None.
					default:
						_QuoteForReturn="None";
						break;
				}
				return _QuoteForReturn;
			}
			set
			{
				// Matching ignores case, and unknown values, including the empty string, fall back
				// to a space meaning None.
				switch(value.ToUpper())
				{
					case "NONE":
						charQuote=System.Convert.ToChar(" ");
						break;
					case "DOUBLE":
						charQuote=System.Convert.ToChar("\"");
						break;
					case "SINGLE":
						charQuote=System.Convert.ToChar("'");
						break;
					case "DISREGARD":
						charQuote=System.Convert.ToChar("D");
						break;
					default:
						charQuote=System.Convert.ToChar(" ");
						break;
				}
			}
		}
		[Category("Global Settings"),
		DefaultValue("0"),
		Description("Total number of fields"), Browsable(true),ReadOnly(true)]
		public int Count
		{
			// Stored as given; nothing checks it against FieldArray.Length.
			get{ return intFieldCount; }
			set{ intFieldCount=value;}
		}
		[Category("Global Settings"),
		DefaultValue("0"),
		Description("Line length for FIX or number of fields for DELIMITED file type."), Browsable(false),ReadOnly(true)]
		public int LineLength
		{
			get{ return intParsedLineLength; }
			set{ intParsedLineLength=value;}
		}
		[Category("Global Settings"),
		DefaultValue("0"),
		Description("Default if file encoding is current ANSI page or Code Page"), Browsable(true),ReadOnly(true)]
		public string FileEncoding
		{
			get{
				// There is no setter; the encoding is changed through the public TMCFileEncoding
				// field, e.g. a UTF-8 encoding shows as "Code Page 65001".
				if(this.TMCFileEncoding==System.Text.Encoding.Default)
					return "Default";
				else
					return "Code Page " + this.TMCFileEncoding.CodePage.ToString();
			}
		}
		[Category("Global Settings"),
		DefaultValue(""),
		Description("Description"), ReadOnly(true)]
		public string Description
		{
			get{ return txtDescription;}
			set{ txtDescription=value;}
		}
		/// <summary>
		/// Constructor
		/// </summary>
		public TMTView()
		{
		}
	}
}
