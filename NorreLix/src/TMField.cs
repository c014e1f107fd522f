/*
 * Cuts fields out of fixed-position text records, keeps typed batch variables, and folds values
 * into simple aggregates. TMField takes a field from a record by a 1-based Start and a Length.
 * When a default is set it uses that space-padded default instead, and it can drop characters that
 * are not in its keep set. TMQLBatchVariables accepts a named variable only if its value parses as
 * one of a fixed list of types, and can write the variables out as C# declarations.
 * BaseTypeControler stores named strings in an XML file. TMOutput describes an output column that
 * may own a TMAggregate, which folds successive string values into a count, minimum, maximum or
 * sum.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Text;
using System.Data;
using System.Data.SqlClient;

namespace NorreLix
{
	#region Class TMField
	/// <summary>
	/// Describes one field of a fixed-position record. Each Retrive call that returns normally
	/// overwrites Text, so after a call Text holds that record's field, or the default, after any
	/// keep filtering.
	/// </summary>
	[DefaultProperty("Name")]
	public class TMField
	{
		private string strName = "";
		private string strKeep = "";
		/// <summary>
		/// ProcessKeep keeps an input character only if the character appears somewhere in this
		/// array. The array is public and is filled by callers.
		/// </summary>
		public char[] chrKeepBaseType = new char[255];
		/// <summary>
		/// -1 means no keep filter: the Retrive methods call ProcessKeep only when this is not -1.
		/// </summary>
		private int     intKeep = -1;
		private string  strReport = "";
		private int     intReport = -1;
		private string strText = "";
		private bool boolNull = true;
		private bool boolDefaultFlag = false;
		/// <summary>
		/// The default is held in a builder so that it can be right-padded to Length in place.
		/// Whether it is empty also decides whether setting DefaultFlag to true seeds it with
		/// spaces.
		/// </summary>
		private System.Text.StringBuilder strDefault = new System.Text.StringBuilder();
		/// <summary>
		/// Start is 1-based: the Retrive methods slice from Start-1, and RetriveFixText rejects a
		/// Start of 0 or less.
		/// </summary>
		private int intStart = 0;
		private int intEnd = 0;
		private int intLength = 0;

        #region Property helpers
		[Browsable(true),
		ReadOnly(false),
		DefaultValue(""),
		Category("Global Settings"),
		Description("Field Name")]
		public string Name
		{
			get
			{
				return strName;
			}
			set
			{
				strName = value;
			}

		}

		[Browsable(true),
		ReadOnly(false),
		DefaultValue("0"),
		Category("Relative Position"),
		Description("For Fix connection only - Start position within file")]
		public int Start
		{
			get
			{
				return intStart;
			}
			set
			{
				intStart = value;
			}

		}

		[Browsable(true),
		ReadOnly(false),
		DefaultValue("0"),
		Category("Relative Position"),
		Description("For Fix connection only - End position within file")]
		public int End
		{
			get
			{
				return intEnd;
			}
			set
			{
				intEnd = value;
			}

		}

		[Browsable(true),
		ReadOnly(false),
		DefaultValue("0"),
		Category("Global Settings"),
		Description("For Fix fields only - Field length")]
		public int Length
		{
			get
			{
				return intLength;
			}
			set
			{
				intLength = value;
			}
		}

		[Browsable(true),
		ReadOnly(false),
		DefaultValue("0"),
		Category("Global Settings"),
		Description("Field content")]
		public string Text
		{
			get
			{
				return strText;
			}
			set
			{
				strText = value;
			}
		}

		[Browsable(true),
		ReadOnly(false),
		DefaultValue("true"),
		Category("Insert"),
		Description("Allow null value")]
		public bool AllowNull
		{
			get
			{
				return boolNull;
			}
			set
			{
				boolNull = value;
			}
		}

		[Browsable(true),
		ReadOnly(false),
		DefaultValue("false"),
		Category("Insert"),
		Description("Default value exists and should be used for insert")]
		public bool DefaultFlag
		{
			get
			{
				return boolDefaultFlag;
			}
			set
			{
				boolDefaultFlag = value;
				// Turning the flag off empties the stored default, so turning it back on starts
				// from spaces rather than from the old value.
				if(!boolDefaultFlag)
				{
					strDefault.Length = 0;
				}
				else
				{
					// Seeds Length spaces only when no default is stored; for example, Length 3
					// gives three spaces, and Length 0 leaves the default empty.
					if(strDefault.ToString() == "")
					{
						for(int k=0;k<intLength;k++)
						{
							strDefault.Append(" ");
						}
					}
				}

			}
		}

		[Browsable(true),
		ReadOnly(false),
		DefaultValue(""),
		Category("Insert"),
		Description("Default value")]
		public string Default
		{
			get
			{
				return strDefault.ToString();
			}
			set
			{
				// Setting a default also turns DefaultFlag on. Padding uses the Length known at
				// this moment: with Length 5, "AB" becomes "AB" plus three spaces. A longer value
				// is kept whole, and if Length is set later, the Retrive methods pad the default
				// then.
				boolDefaultFlag = true;
				strDefault.Length = 0;
				strDefault.Append(value);
				if(intLength>0 && strDefault.Length<intLength)
				{
					for(int k=strDefault.Length;k<intLength;k++)
					{
						strDefault.Append(" ");
					}
				}

			}
		}

		[Browsable(false),
		ReadOnly(false),
		DefaultValue(""),
		Category("Process"),
		Description("Keep base type")]
		public string Keep
		{
			get
			{
				return strKeep;
			}
			set
			{
				strKeep = value;
			}
		}

		[Browsable(false),
		ReadOnly(false),
		DefaultValue(""),
		Category("Process"),
		Description("Keep base type")]
		public int KeepIndex
		{
			get
			{
				return intKeep;
			}
			set
			{
				intKeep = value;
			}
		}

		[Browsable(false),
		ReadOnly(false),
		DefaultValue(""),
		Category("Process"),
		Description("Report base type")]
		public string Report
		{
			get
			{
				return strReport;
			}
			set
			{
				strReport = value;
			}
		}

		[Browsable(false),
		ReadOnly(false),
		DefaultValue(""),
		Category("Process"),
		Description("Keep based type")]
		public int ReportIndex
		{
			get
			{
				return intReport;
			}
			set
			{
				intReport = value;
			}
		}
        #endregion

        /// <summary>
        /// An empty record gives an empty Text with no checks. Otherwise the padded default wins
        /// over the record. Without a default, Start and Length must fit: Start 3, Length 4 on
        /// "ABCDEFGH" gives "CDEF", but a 5-character record is too short because 6 are needed. Any
        /// other case throws ApplicationException with Source FPException. The keep filter then
        /// runs on whichever text was chosen, the default included.
        /// </summary>
        public void RetriveFixText(string INString)
		{
			if(INString.Length>0)
			{
				if(boolDefaultFlag)
				{
					// The default is padded here too, because it may have been set before Length
					// was.
					if(strDefault.Length<intLength)
					{
						for(int k=strDefault.Length;k<intLength;k++)
						{
							strDefault.Append(" ");
						}
					}
					strText = strDefault.ToString();
				}
				else if(intStart>0 && intLength>0 && INString.Length>=intStart+intLength-1)
				{
					strText = INString.Substring(intStart-1,intLength);
				}
				else
				{
					ApplicationException fe =new ApplicationException("Field error:Invalid parameters (Start, Length or Overflow)");
					fe.Source = "FPException";
					throw fe;					
				}
				// Filtering comes after the slice, so the result can be shorter than Length.
				if(intKeep!=-1)
				{
					strText = this.ProcessKeep(intKeep,strText.ToCharArray());
				}
			}
			else strText = "";
		}


		/// <summary>
		/// Works like RetriveFixText, except that a record ending inside or before the field does
		/// not throw. The field becomes the available tail padded with spaces, or all spaces.
		/// </summary>
		public void RetriveFixTextVariableLength(string INString)
		{
			if(INString.Length>0)
			{
				if(boolDefaultFlag)
				{
					if(strDefault.Length<intLength)
					{
						for(int k=strDefault.Length;k<intLength;k++)
						{
							strDefault.Append(" ");
						}
					}
					strText = strDefault.ToString();
				}
				else if(intStart>0 && intLength>0 && INString.Length>=intStart+intLength-1)
				{
					strText = INString.Substring(intStart-1,intLength);
				}
				else
				{
					// The default buffer is used as scratch space here. This is allowed only
					// because DefaultFlag is false on this path, so no default is lost, and it is
					// emptied again below so a later DefaultFlag does not take the fragment.
					strDefault.Length = 0;
					// Reached when the record ends inside the field. For example, Start 3, Length
					// 4 on "ABCD" needs 6 characters, so "CD" is taken and padded to "CD" plus two
					// spaces.
					if(INString.Length>=intStart && INString.Length<=intStart+intLength-1)
					{
						strDefault.Append(INString.Substring(intStart-1));
						strText = strDefault.ToString();
						strText=strText.PadRight(intLength);
					}
					else
					{
						// Reached when the record is shorter than Start: Start 6, Length 3 on
						// "ABCD" gives three spaces.
						for(int j=0;j<intLength;j++)
						{strDefault.Append(" ");}
						strText = strDefault.ToString();
					}
					strDefault.Length = 0;
				}
				if(intKeep!=-1)
				{
					strText = this.ProcessKeep(intKeep,strText.ToCharArray());
				}
			}
			else
			{
				strText = "";
			}
		}


		/// <summary>
		/// Returns the input with each character not found in chrKeepBaseType removed, in the
		/// original order; for example, "12-34" becomes "1234" when the array holds the digits but
		/// not '-'. The inner scan stops at the first match.
		/// </summary>
		private string ProcessKeep(int Index,char[] INString)
		{
			System.Text.StringBuilder retStr = new System.Text.StringBuilder();

			int i1=0;
			int i2=0;
			bool boolInBaseCharType = false;
			for(i1=0;i1<INString.Length;i1++)
			{
				boolInBaseCharType = false;
				for(i2=0;!boolInBaseCharType && i2<chrKeepBaseType.Length;i2++)
				{
					if(chrKeepBaseType[i2] == INString[i1])
					{
						boolInBaseCharType = true;
					}
				}
				if(boolInBaseCharType)
				{
					retStr.Append(INString[i1]);
				}
			}
			return retStr.ToString();
		}
	}
	#endregion

	#region Class BaseTypeControler
	/// <summary>
	/// Reads and writes named text entries in an XML file. Both methods return failures as a string
	/// starting with "ERROR:" instead of throwing. Clearing XmlResolver makes loading resolve no
	/// external resources.
	/// </summary>
	public class BaseTypeControler
	{
		public BaseTypeControler()
		{
		}
		/// <summary>
		/// Scans the children of each top-level node that has any, and returns the inner text of
		/// the first child whose name attribute equals Name exactly; an empty string means no
		/// match. Every scanned child must have a name attribute, otherwise the lookup ends in the
		/// catch and returns an ERROR: string.
		/// </summary>
		public string RetrieveValue(string File,string Name)
		{
			System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
			doc.XmlResolver = null;

			System.Xml.XmlNode main;
			try
			{
				doc.Load(File);
				// for all branches
				foreach (System.Xml.XmlNode xmlSubNode1 in doc)
				{
					main = xmlSubNode1;
					if(main.HasChildNodes)
					{
						foreach(System.Xml.XmlNode xmlBase in main)
						{
							if((xmlBase.Attributes["name"].Value) == Name)
							{
								return xmlBase.InnerText;
							}
						}
					}
				}			
			}
			catch(Exception e)
			{
				return "ERROR:"+e.Message;
			}
			return "";
		}

		/// <summary>
		/// Sets the inner text of every matching child, not only the first, then saves the whole
		/// document back to File. With no match, a new Type element carrying the name attribute is
		/// appended under the root, so a later RetrieveValue finds it. Returns an empty string on
		/// success.
		/// </summary>
		public string SetValue(string File,string Name,string Value)
		{
			System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
			doc.XmlResolver = null;
			bool boolFound = false;
			System.Xml.XmlNode main;
			System.Xml.XmlElement newElem;
			try
			{
				doc.Load(File);

				// for all branches
				foreach (System.Xml.XmlNode xmlSubNode1 in doc)
				{
					main = xmlSubNode1;
					if(main.HasChildNodes)
					{
						foreach(System.Xml.XmlNode xmlBase in main)
						{
							if((xmlBase.Attributes["name"].Value) == Name)
							{
								xmlBase.InnerText = Value;
								boolFound = true;
							}
						}
					}
				}
			
				if(!boolFound)
				{
					//create
					newElem = doc.CreateElement("Type");
					System.Xml.XmlAttribute xmlNewElement = doc.CreateAttribute("name");
					xmlNewElement.Value = Name;
					newElem.Attributes.Append(xmlNewElement);
					newElem.InnerText = Value;
					doc.DocumentElement.AppendChild(newElem);
				}
					doc.Save(File);
				
			}
			catch(Exception e)
			{
				return "ERROR:"+e.Message;
			}			
			return "";
		}
	}
	#endregion

	#region Classes TMQLBatchVariables/TMQLBatchVariable

	/// <summary>
	/// Holds named batch variables whose values are stored as strings. The position of a variable's
	/// type in AllowedTypes becomes the TypeIndex that Update and VariableDefinitions switch on.
	/// </summary>
	public class TMQLBatchVariables
	{
		private System.Data.DataTable dtAllVariables;
		private System.Collections.Generic.List<TMQLBatchVariable> AllVariables = new System.Collections.Generic.List<TMQLBatchVariable>();
		/// <summary>
		/// Order matters: each position is a TypeIndex, and the switch cases in Add, Update and
		/// VariableDefinitions depend on it.
		/// </summary>
		private string[] AllowedTypes = new string[]{"string","int","long","decimal","DateTime","char","bool"};
		
		[
		Browsable(true),
		ReadOnly(false),
		DefaultValue(""),
		Category("Global Settings"),
		Description("Number of variables")
		]
		public int Count
		{
			get
			{
				return AllVariables.Count;
			}
		}

		[
		Browsable(true),
		ReadOnly(false),
		DefaultValue(""),
		Category("Global Settings"),
		Description("list of variables")
		]
		public System.Collections.Generic.List<TMQLBatchVariable> Variables
		{
			get
			{
				return AllVariables;
			}
		}

		[
		Browsable(true),
		ReadOnly(false),
		DefaultValue(""),
		Category("Global Settings"),
		Description("Table with all variables")
		]
		public System.Data.DataTable VarTable
		{
			// Rebuilds the rows from the list on every read and returns the same table instance,
			// so a table obtained earlier is cleared and refilled as well.
			get
			{
				if(dtAllVariables==null)
				{
					CreateTable();
				}
				else
				{
					dtAllVariables.Rows.Clear();
				}

				DataRow newRow = null;
				foreach(TMQLBatchVariable v in AllVariables)
				{
					newRow = dtAllVariables.NewRow();
					newRow[0] = v.Name;
					newRow[1] = v.Type;
					newRow[2] = v.Value;
					dtAllVariables.Rows.Add(newRow);
				}
				return dtAllVariables;
			}
		}

		/// <summary>
		/// Names are compared ordinally and case-sensitively, unlike the type check in Add.
		/// </summary>
		public bool Exists(string Name)
		{
			bool boolResult = false;
			for(int i=0;i<AllVariables.Count && !boolResult;i++)
			{
				if(AllVariables[i].Name==Name)
				{
					boolResult = true;
				}
			}
			return boolResult;
		}

		/// <summary>
		/// Returns the zero-based position of the first match, or -1.
		/// </summary>
		public int VariableIndex(string Name)
		{
			bool boolResult = false;
			int retVal = 0;
			while(retVal<AllVariables.Count && !boolResult)
			{
				if(AllVariables[retVal].Name==Name)
				{
					boolResult = true;
				}
				else
				{
					retVal++;
				}
			}
			if(boolResult)
			{
				return retVal;
			}
			else
			{
				return -1;
			}
		}

		/// <summary>
		/// Returns the stored type text, which the constructor has lower-cased except for DateTime;
		/// returns an empty string if Name is unknown.
		/// </summary>
		public string VarType(string Name)
		{
			for(int i=0;i<AllVariables.Count;i++)
			{
				if(AllVariables[i].Name==Name)
				{
					return AllVariables[i].Type;
				}
			}
			return "";
		}

		/// <summary>
		/// Checks run in this order: duplicate name, then type, then value. Each failure throws
		/// ApplicationException with Source System, and nothing is added. The type is matched
		/// case-insensitively, so "INT" gives i = 1. With NumberStyles.Number, "1,000" then passes
		/// int.Parse under a culture whose group separator is a comma. The parsed result is
		/// discarded; only the original string is stored.
		/// </summary>
		public void Add(string Name,string Type,string Value)
		{
			ApplicationException ae = null;
			if(Exists(Name))
			{		
				ae =new ApplicationException("Variable "+Name+" is already defined.");
				ae.Source = "System";
				throw ae;
			}			
			int i = 0;
			bool boolCorrect = false;
			while(i<AllowedTypes.Length && !boolCorrect)
			{
				if(AllowedTypes[i].ToUpper()==Type.ToUpper())
				{
					boolCorrect = true;
				}
				else
				{
					i++;
				}
			}
			if(!boolCorrect)
			{
				ae =new ApplicationException("Unknown data type "+Type);
				ae.Source = "System";
				throw ae;
			}
			try
			{
				// i is the matched AllowedTypes position; a string value needs no check.
				switch(i)
				{
					case 1:
						int.Parse(Value,System.Globalization.NumberStyles.Number,System.Globalization.CultureInfo.CurrentCulture);

						break;
					case 2:
						long.Parse(Value,System.Globalization.NumberStyles.Number,System.Globalization.CultureInfo.CurrentCulture);
						break;
					case 3:
						decimal.Parse(Value,System.Globalization.NumberStyles.Number,System.Globalization.CultureInfo.CurrentCulture);
						break;
					case 4:
						System.DateTime.Parse(Value,System.Globalization.CultureInfo.CurrentCulture);
						break;
					case 5:
						char.Parse(Value);
						break;
					case 6:
						bool.Parse(Value);
						break;
					case 0:
					default:
						break;

				}
			}
			catch(Exception e)
			{
				// Wraps the parser's own message, for example the overflow error from int.Parse on
				// "3000000000".
				ae =new ApplicationException("Invalid value "+Value+" for data type "+Type+"."+e.Message);
				ae.Source = "System";
				throw ae;
			}
			TMQLBatchVariable newVar = new TMQLBatchVariable(Name,Type,i,Value);
			AllVariables.Add(newVar);
		}

		/// <summary>
		/// Checks the new value against the type index stored by Add, so a variable keeps its type;
		/// if the check fails, the old value stays.
		/// </summary>
		public void Update(string Name,string Value)
		{
			ApplicationException ae = null;
			int index = 0;
			if(!Exists(Name))
			{		
				ae =new ApplicationException("Variable "+Name+" does not exist.");
				ae.Source = "System";
				throw ae;
			}
			index = this.VariableIndex(Name);
			if(index==-1)
			{
				ae =new ApplicationException("Variable "+Name+" does not exist");
				ae.Source = "System";
				throw ae;
			}

			int i = AllVariables[index].TypeIndex;

			try
			{
				switch(i)
				{
					case 1:
						int.Parse(Value,System.Globalization.NumberStyles.Number,System.Globalization.CultureInfo.CurrentCulture);
						break;
					case 2:
						long.Parse(Value,System.Globalization.NumberStyles.Number,System.Globalization.CultureInfo.CurrentCulture);
						break;
					case 3:
						decimal.Parse(Value,System.Globalization.NumberStyles.Number,System.Globalization.CultureInfo.CurrentCulture);
						break;
					case 4:
						System.DateTime.Parse(Value,System.Globalization.CultureInfo.CurrentCulture);
						break;
					case 5:
						char.Parse(Value);
						break;
					case 6:
						bool.Parse(Value);
						break;
					case 0:
					default:
						break;
				}
			}
			catch(Exception e)
			{
				ae =new ApplicationException("Invalid value "+Value+" for data type "+AllowedTypes[i]+"."+e.Message);
				ae.Source = "System";
				throw ae;
			}
			AllVariables[index].Value = Value;
		}

		/// <summary>
		/// Builds one C# declaration per variable. For example, int 5 gives
		/// "int x = int.Parse("5", NumberStyles.Number, CultureInfo.CurrentCulture);", and a string
		/// gives "string s = "v";". Backslashes and quotes in string and char values are escaped,
		/// and bool values are written lower-case, so each value is a valid C# literal.
		/// </summary>
		public string VariableDefinitions()
		{
			string retStr = "";
			if(AllVariables!=null)
			{
				foreach(TMQLBatchVariable v in AllVariables)
				{
					// v.Type holds the constructor's normalised text, so it reads as a C# type
					// name such as int or DateTime.
					retStr = retStr + v.Type + " " + v.Name + " = ";
					switch (v.TypeIndex)
					{
						case 0:
							retStr = retStr + "\"" + v.Value.Replace("\\", "\\\\").Replace("\"", "\\\"") +"\";\r\n";
							break;
						case 1:
						case 2:
							// The emitted text names NumberStyles and CultureInfo without a
							// namespace, so the code it goes into needs System.Globalization in
							// scope. Parsing then uses the culture that is current when that code
							// runs.
							retStr = retStr + v.Type + ".Parse(\"" + v.Value +"\", NumberStyles.Number, CultureInfo.CurrentCulture);\r\n";
							break;
						case 3:
							retStr = retStr + "Decimal.Parse(\"" + v.Value +"\", NumberStyles.Number, CultureInfo.CurrentCulture);\r\n";
							break;
						case 4:
							// Convert.ToDateTime reads the date under the culture that is current
							// when the generated code runs.
							retStr = retStr +"Convert.ToDateTime(\""  + v.Value +"\");\r\n";
							break;
						case 5:
							retStr = retStr +"'" + v.Value.Replace("\\", "\\\\").Replace("'", "\\'") +"';\r\n";
							break;
						case 6:
							// bool.Parse already accepted forms such as "True" with surrounding
							// whitespace, so trimming and lower-casing turn them into the literals
							// true and false.
							retStr = retStr + v.Value.Trim().ToLower() +";\r\n";
							break;
						default:
							retStr = retStr +v.Value +";\r\n";
							break;
					}
				}
			}
			return retStr;
		}

		/// <summary>
		/// Three string columns: Name, Type and Text, in the order positions 0, 1 and 2 that
		/// VarTable fills.
		/// </summary>
		private void CreateTable()
		{
			DataColumn dc;

			dtAllVariables = new DataTable();

			for(int i=0;i<3;i++)
			{
				dc = new DataColumn();
				dc.DataType = System.Type.GetType("System.String");
				dc.ReadOnly = true;
				switch(i)
				{
					case 0:
						dc.ColumnName="Name";
						break;
					case 1:
						dc.ColumnName="Type";
						break;
					case 2:
						dc.ColumnName="Text";
						break;
					default:
						break;
				}
				dtAllVariables.Columns.Add(dc);
			}
		}
	}

	/// <summary>
	/// One variable stored as text together with its AllowedTypes position; the setters here do not
	/// check values.
	/// </summary>
	public class TMQLBatchVariable
	{
		string strName="";
		string strType="String";
		int intType = -1;
		string strValue="";

		#region "Properties"

		[
		Browsable(true),
		ReadOnly(false),
		DefaultValue(""),
		Category("Global Settings"),
		Description("Variable Name")
		]
		public string Name
		{
			get
			{
				return strName;
			}
			set
			{
				strName = value;
			}
		}

		[
		Browsable(true),
		ReadOnly(false),
		DefaultValue(""),
		Category("Global Settings"),
		Description("Variable Type - String,Int,Long,Decimal,Bool,DateTime,Char,Bool")
		]
		public string Type
		{
			get
			{
				return strType;
			}
			set
			{
				strType = value;
			}
		}

		[
		Browsable(true),
		ReadOnly(false),
		DefaultValue(""),
		Category("Global Settings"),
		Description(" Variable Type Index - 0 - string,1 - int,2 - long,3 - decimal, 4 - DateTime, 5 - char,6 - bool")
		]
		public int TypeIndex
		{
			get
			{
				return intType;
			}
			set
			{
				intType = value;
			}
		}

		[
		Browsable(true),
		ReadOnly(false),
		DefaultValue(""),
		Category("Global Settings"),
		Description("String representation of the value")
		]
		public string Value
		{
			get
			{
				return strValue;
			}
			set
			{
				strValue = value;
			}
		}
		#endregion


		public TMQLBatchVariable(string Name,string Type,int TypeIndex,string Value)
		{
			strName = Name;
			// Lower-casing turns the caller's spelling into C# keywords, for example "INT" into
			// "int" and "Bool" into "bool". DateTime has no keyword, so "datetime" is set back to
			// "DateTime".
			strType = Type.ToLower();
			if(strType == "datetime")
			{
				strType = "DateTime";
			}
			strValue = Value;
			intType = TypeIndex;
		}
	}
	#endregion

	#region Classes TMOutputs/TMOutput
	/// <summary>
	/// Typed wrapper over the List of CollectionBase, holding TMOutput items.
	/// </summary>
	public class TMOutputs : System.Collections.CollectionBase
	{
		public void Add(TMOutput Field)
		{
			List.Add(Field);
		}

		public void Remove(int index)
		{
			// Checks the range itself, so a bad index gives ApplicationException with Source
			// FPException. For example, with 3 items, both 3 and -1 are rejected.
			if ((index > Count - 1) || (index < 0))
			{
				ApplicationException fe =new ApplicationException("Field error:Remove Index not valid!");
				fe.Source = "FPException";
				throw fe;
			}
			else
			{
				List.RemoveAt(index);
			}
		}

		public TMOutput Item(int Index)
		{
			// No range check here: an invalid index surfaces as the list's
			// ArgumentOutOfRangeException.
			return (TMOutput)List[Index];
		}
	}
	#endregion

	/// <summary>
	/// Describes one output column: an input field index and name, an optional function text, a
	/// constant flag, the output name and index, and an optional aggregate.
	/// </summary>
	public class TMOutput
	{
		private string strName = "";
		private string strText = "";
		private string strINFieldFunction = "";
		private int intInFieldInd = 0;
		private bool boolConstant = false;
		private string strOutFieldName = "";
		private int intOutFieldInd = 0;
		private string strOriginalFieldName = "";
		private bool bIsAggregate = false;
		private TMAggregate agrLocal;

        #region Properties

		/// <summary>
		/// Index and INFieldInd read and write the same field, so setting either one changes both.
		/// </summary>
		public int Index
		{
			get
			{
				return intInFieldInd;
			}
			set 
			{
				intInFieldInd = value;
			}
		}

		public bool Constant
		{
			get
			{
				return boolConstant;
			}
			set 
			{
				boolConstant = value;
			}
		}
		public bool IsAggregate
		{
			get
			{
				return bIsAggregate;
			}
			set 
			{
				bIsAggregate = value;
			}
		}

		
		public TMAggregate Aggregate
		{
			get
			{
				return agrLocal;
			}
			set 
			{
				agrLocal = value;
			}
		}
		

		public string INFieldName
		{
			get
			{
				return strName;
			}
			set 
			{
				strName = value;
			}
		}
		public string OriginalFieldName
		{
			get
			{
				return strOriginalFieldName;
			}
			set 
			{
				strOriginalFieldName = value;
			}
		}

		public int INFieldInd
		{
			get
			{
				return intInFieldInd;
			}
			set 
			{
				intInFieldInd = value;
			}
		}

		public string INFieldFunction
		{
			get
			{
				return strINFieldFunction;
			}
			set 
			{
				strINFieldFunction = value;
			}
		}

		public string OutFieldName
		{
			get
			{
				return strOutFieldName;
			}
			set 
			{
				strOutFieldName = value;
			}
		}

		public int OutFieldInd
		{
			get
			{
				return intOutFieldInd;
			}
			set 
			{
				intOutFieldInd = value;
			}
		}

		public string Text
		{
			get
			{
				return strText;
			}
			set 
			{
				strText = value;
			}
		}

		#endregion

		/// <summary>
		/// Replaces any earlier aggregate, so counting starts again from zero, and marks the output
		/// as aggregated.
		/// </summary>
		public void CreateAggregate(int Type,int SubType)
		{
			agrLocal = new TMAggregate(Type,SubType);	
			bIsAggregate=true;
		}
	}

	#region Counter/Min/Max/Sum
	/// <summary>
	/// Folds string values into a count, minimum, maximum or sum. Type selects the operation (0
	/// count, 1 min, 2 max, 3 sum) and SubType the kind of value (0 int, 1 long, 2 decimal, 3
	/// DateTime, with no DateTime case for sum). lngCount is both the number of values taken in and
	/// the marker for the first value.
	/// </summary>
	public class TMAggregate
	{
		private long lngCount = 0;
		private long lngValue = 0;
		private int intValue = 0;
		private decimal decValue = 0;
		private decimal decTemp = 0;
		private DateTime dtValue;
		/// <summary>
		/// A label used only in Update's error message; it stays empty for combinations the
		/// constructor does not list.
		/// </summary>
		private string strType = "";
		private int intType = -1;

		private int intSubType = -1;

		private int intTemp = 0;
		private long lngTemp = 0;
		private DateTime dtTemp;

		public int Type
		{
			get
			{
				return intType;	
			}

		}

		/// <summary>
		/// Formats with the current culture. With no values yet, min and max give an empty string,
		/// while count and sum give "0". A combination with no case here also returns "0".
		/// </summary>
		public string Text
		{
            get
			{
				switch(intType)
				{
					//count
					case 0:
						return lngCount.ToString();						
					//min
					case 1:
						if(lngCount==0)
						{
							return "";
						}
						switch(intSubType)
						{
							case 0:
								return intValue.ToString();						
							case 1:
								return lngValue.ToString();						
							case 2:
								return decValue.ToString();						
							case 3:
								return dtValue.ToString();						
						}
						break;
					//max
					case 2:
						if(lngCount==0)
						{
							return "";
						}
						switch(intSubType)
						{
							case 0:
								return intValue.ToString();						
							case 1:
								return lngValue.ToString();						
							case 2:
								return decValue.ToString();						
							case 3:
								return dtValue.ToString();						
						}
						break;
					//Sum
					case 3:
						if(lngCount==0)
						{
							return "0";
						}
						switch(intSubType)
						{
							case 0:
								return intValue.ToString();						
							case 1:
								return lngValue.ToString();						
							case 2:
								return decValue.ToString();						
						}
						break;
				}
				return "0";
			}
		}



		public TMAggregate(int Type, int SubType)
		{
			intType = Type;
			intSubType = SubType;
			switch(intType)
			{
				//count
				case 0:
					strType = "Count(...)";
					break;
				//min
				case 1:
					switch(intSubType)
					{
						case 0:
							strType = "MinI(nteger)";
							break;
						case 1:
							strType = "MinL(ong)";
							break;
						case 2:
							strType = "MinN(umeric)";
							break;
						case 3:
							strType = "MinD(ateTime)";
							break;
					}
					break;
				//max
				case 2:
					switch(intSubType)
					{
						case 0:
							strType = "MaxI(nteger)";
							break;
						case 1:
							strType = "MaxL(ong)";
							break;
						case 2:
							strType = "MaxN(umeric)";
							break;
						case 3:
							strType = "MaxD(ateTime)";
							break;
					}
					break;
				//Sum
				case 3:
					switch(intSubType)
					{
						case 0:
							strType = "SumI(nteger)";
							break;
						case 1:
							strType = "SumL(ong)";
							break;
						case 2:
							strType = "SumN(umeric)";
							break;
					}
					break;
			}
		}

		/// <summary>
		/// Count never parses, so any text is counted. Min and max copy the first value in while
		/// lngCount is 0 and compare only from the second value on. A parse failure throws before
		/// lngCount is incremented, so the aggregate keeps its state, and the error is rethrown as
		/// ApplicationException labelled with strType.
		/// </summary>
		public void Update(string INValue)
		{
			try
			{
				switch(intType)
				{
					//count
					case 0:
						lngCount++;
						break;
					//min
					case 1:
						switch(intSubType)
						{
							case 0:
								intTemp = int.Parse(INValue,System.Globalization.NumberStyles.Number,System.Globalization.CultureInfo.CurrentCulture);
								if(lngCount==0)
								{
									intValue = intTemp;
								}
								else
								{
									if(intTemp<intValue)
									{
										intValue=intTemp;
									}
								}
								break;
							case 1:
								lngTemp = long.Parse(INValue,System.Globalization.NumberStyles.Number,System.Globalization.CultureInfo.CurrentCulture);
								if(lngCount==0)
								{
									lngValue = lngTemp;
								}
								else
								{
									if(lngTemp<lngValue)
									{
										lngValue=lngTemp;
									}
								}
								break;
							case 2:
                                decTemp = decimal.Parse(INValue, System.Globalization.NumberStyles.Number, System.Globalization.CultureInfo.CurrentCulture);
								if(lngCount==0)
								{
									decValue = decTemp;
								}
								else
								{
									if(decTemp<decValue)
									{
										decValue=decTemp;
									}
								}
								break;
							case 3:
								// Unlike the numeric cases, this parse uses the current culture
								// implicitly, with default styles.
								dtTemp = DateTime.Parse(INValue);
								if(lngCount==0)
								{
									dtValue = dtTemp;
								}
								else
								{
									if(dtTemp<dtValue)
									{
										dtValue=dtTemp;
									}
								}
								break;
						}
						lngCount++;
						break;
					//max
					case 2:
						switch(intSubType)
						{
							case 0:
                                intTemp = int.Parse(INValue, System.Globalization.NumberStyles.Number, System.Globalization.CultureInfo.CurrentCulture);
								if(lngCount==0)
								{
									intValue = intTemp;
								}
								else
								{
									if(intTemp>intValue)
									{
										intValue=intTemp;
									}
								}
								break;
							case 1:
                                lngTemp = long.Parse(INValue, System.Globalization.NumberStyles.Number, System.Globalization.CultureInfo.CurrentCulture);
								if(lngCount==0)
								{
									lngValue = lngTemp;
								}
								else
								{
									if(lngTemp>lngValue)
									{
										lngValue=lngTemp;
									}
								}
								break;
							case 2:
                                decTemp = decimal.Parse(INValue, System.Globalization.NumberStyles.Number, System.Globalization.CultureInfo.CurrentCulture);
								if(lngCount==0)
								{
									decValue = decTemp;
								}
								else
								{
									if(decTemp>decValue)
									{
										decValue=decTemp;
									}
								}
								break;
							case 3:
								dtTemp = DateTime.Parse(INValue);
								if(lngCount==0)
								{
									dtValue = dtTemp;
								}
								else
								{
									if(dtTemp>dtValue)
									{
										dtValue=dtTemp;
									}
								}
								break;
						}
						lngCount++;
						break;
					//Sum
					case 3:
						switch(intSubType)
						{
							case 0:
								// In a sum, blank or whitespace-only input counts as 0 instead of
								// failing. For example, "5", " " and "7" leave intValue at 12 and
								// lngCount at 3.
								if(INValue.Trim()==String.Empty)
								{
									intTemp = 0;
								}
								else
								{
                                    intTemp = int.Parse(INValue, System.Globalization.NumberStyles.Number, System.Globalization.CultureInfo.CurrentCulture);
								}
								if(lngCount==0)
								{
									intValue = intTemp;
								}
								else
								{
									intValue+=intTemp;
								}								
								break;
							case 1:
								if(INValue.Trim()==String.Empty)
								{
									lngTemp = 0;
								}
								else
								{
                                    lngTemp = long.Parse(INValue, System.Globalization.NumberStyles.Number, System.Globalization.CultureInfo.CurrentCulture);
								}
								if(lngCount==0)
								{
									lngValue = lngTemp;
								}
								else
								{
									lngValue+=lngTemp;
								}
								break;
							case 2:
								if(INValue.Trim()==String.Empty)
								{
									decTemp = 0;
								}
								else
								{
									decTemp = decimal.Parse(INValue,System.Globalization.NumberStyles.Number,System.Globalization.CultureInfo.CurrentCulture);
								}
								if(lngCount==0)
								{
									decValue = decTemp;
								}
								else
								{
									decValue+=decTemp;
								}								
								break;
						}
						lngCount++;
						break;
				}
			}
			catch(Exception e)
			{
				ApplicationException fe =new ApplicationException(strType+" field error: "+e.Message);
				fe.Source = "FPException";
				throw fe;				
			}
		}
	}
	#endregion

	#region Class TMQLBatchLine
	/// <summary>
	/// Holds one command from a batch: its text, keyword, source line range and list position. It
	/// also holds two parser objects created with the line, so both parsed properties stay non-null
	/// until a caller replaces them.
	/// </summary>
	public class TMQLBatchLine
	{
		string strCommandLine = "";
		string strCommand = "";
		int intStartLine = 0;
		int intEndLine = 0;
		int intIndex = 0;
		TMQLParser internalTMQLStatement = new TMQLParser();
		TMQLParser internalTMQLStatementExt = new TMQLParser();
		
	#region Properties

		[
		Browsable(true),
		Category("Global Settings"),
		Description("Command keyword (SELECT, UPDATE,..."),
		ReadOnly(false)
		]
		public string Command
		{
			get
			{
				return strCommand;
			}
			set 
			{
				strCommand = value;
			}
		}

		[
		Browsable(true),
		Category("Global Settings"),
		Description("Command string"),
		ReadOnly(false)
		]
		public string CommandLine
		{
			get
			{
				return strCommandLine;
			}
			set 
			{
				strCommandLine = value;
			}
		}

		[
		Browsable(true),
		Category("Global Settings"),
		Description("Command start line number"),
		ReadOnly(false)
		]
		public int Start
		{
			get
			{
				return intStartLine;
			}
			set 
			{
				intStartLine = value;
			}
		}

		[
		Browsable(true),
		Category("Global Settings"),
		Description("Command end line number"),
		ReadOnly(false)
		]
		public int End
		{
			get
			{
				return intEndLine;
			}
			set 
			{
				intEndLine = value;
			}
		}

		[
		Browsable(true),
		Category("Global Settings"),
		Description("Command line index (none zero based index if it's part of the list, or zero if it's not)"),
		ReadOnly(false)
		]
		public int Index
		{
			get
			{
				return intIndex;
			}
			set 
			{
				intIndex = value;
			}
		}


		[
		Browsable(true),
		Category("Global Settings"),
		Description("Command line parsed (TMQLParser object loaded if command is parsed)"),
		ReadOnly(false)
		]
		public TMQLParser ParsedStatament
		{
			get
			{
				return internalTMQLStatement;
			}
			set 
			{
				internalTMQLStatement = value;
			}
		}


		[
		Browsable(true),
		Category("Global Settings"),
		Description("If command line parsed is extended conatins extended object"),
		ReadOnly(false)
		]
		public TMQLParser ParsedStatamentExtended
		{
			get
			{
				return internalTMQLStatementExt;
			}
			set 
			{
				internalTMQLStatementExt = value;
			}
		}

		#endregion
	}
	#endregion
}
