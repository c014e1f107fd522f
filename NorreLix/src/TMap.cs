/*
 * Holds a field mapping as lists of IN and OUT fields, and saves it to, loads it from and deletes
 * it as a small XML file. LoadMap reads a Source root with Map, Type and DLL elements plus
 * INFields and OUTFields lists. It first counts Field entries to size the arrays, then fills them
 * and the matching TMapFields collections. SaveMap writes that same layout by hand, so a saved
 * file loads back into the same values. INCount and OUTCount change only in LoadMap, and each
 * failure in the three file methods is rethrown as an ApplicationException with a short prefix.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Security;
using System.Xml;

namespace NorreLix
{
    /// <summary>
    /// Summary description for TMap.
    /// </summary>
	[DefaultProperty("MapName")]
	public class TMap
	{
		/// <summary>
		/// Filled alongside INFieldArray by LoadMap; SaveMap writes from the arrays, not from these
		/// collections.
		/// </summary>
		public TMapFields INFields=new TMapFields();
		public TMapFields OUTFields=new TMapFields();
		/// <summary>
		/// Starts as APPLY; Type has no setter, so only LoadMap and SaveMap change it.
		/// </summary>
		private string strType="APPLY";
		private string strDLLName="";
		private string strMap="";
		/// <summary>
		/// Set by SaveMap to the target path, which becomes the root element's name attribute.
		/// </summary>
		private string strConnectionString="";

		private char[][] BaseTypes=new char[255][];
		private char[] BaseType = new char[255];
		private System.Collections.Hashtable BaseTypesCollection = new System.Collections.Hashtable();
		private int intINFieldCount=0;
		private int intOUTFieldCount=0;

		private System.Collections.Generic.List<string> DelimitedFieldsParsed=new System.Collections.Generic.List<string>();
		private TMapFields SourceFields=new TMapFields();
		/// <summary>
		/// variables for parsed line
		/// </summary>
		/// 

		public TMapField [] INFieldArray;
		public TMapField [] OUTFieldArray;
		[Category("Fields"),
		Description("All IN fields"), ReadOnly(false)]
		public TMapField [] MapINFields
		{
			get{ return INFieldArray;}
			set{ INFieldArray=value;}
		}
		[Category("Fields"),
		Description("All OUT fields"), ReadOnly(false)]
		public TMapField [] MapOUTFields
		{
			get{ return OUTFieldArray;}
			set{ OUTFieldArray=value;}
		}
		[
		Category("Global Settings"),
		DefaultValue("APPLY"),
		Description("Mapping Type - APPLY"), ReadOnly(false)]
		public string Type			
		{
			get{ return strType;}			
		}

		[
		Category("Global Settings"),
		DefaultValue(""),
		Description("DLL Name"), ReadOnly(false)]
		public string DLLName			
		{
			get{ return strDLLName;}
			set{ strDLLName=value;}
		}
		[
		Category("Global Settings"),
		DefaultValue(""),
		Description("Map Name"), ReadOnly(false)]
		public string MapName			
		{
			get{ return strMap;}
			set{ strMap=value;}
		}
		/// <summary>
		/// The index is one-based: INField(1) returns INFieldArray[0], and an index of 0 is out of
		/// range.
		/// </summary>
		public TMapField INField(int Index)
		{
			return INFieldArray[Index-1];
		}
		public TMapField OUTField(int Index)
		{
			return OUTFieldArray[Index-1];
		}
		[Category("Global Settings"),
		DefaultValue("0"),
		Description("Total number of IN fields"), Browsable(false),ReadOnly(true)]
		public int INCount
		{
			// Counts the Field elements from the last LoadMap; assigning MapINFields directly
			// leaves it unchanged.
			get{ return intINFieldCount; }
			 }
		[Category("Global Settings"),
		DefaultValue("0"),
		Description("Total number of OUT fields"), Browsable(false),ReadOnly(true)]
		public int OUTCount
		{
			get{ return intOUTFieldCount; }
		}
		public void LoadMap(string FileName)
		{
			System.Xml.XmlDocument InstanceFromTemplate=new System.Xml.XmlDocument();	
			// With no resolver, external resources referenced by the document are not fetched
			// while loading.
			InstanceFromTemplate.XmlResolver=null;
			System.Xml.XmlNode root;
			int intI;
			try
			{
				 // Files written by SaveMap start with a declaration, so the Source element sits
				 // at index 1; without one the lookup below fails and the catch reports it.
				 InstanceFromTemplate.Load(FileName);
				root=InstanceFromTemplate.ChildNodes[1];// as elements are the second node
				// a map loaded before is replaced, not added to
				intINFieldCount=0;
				intOUTFieldCount=0;
				INFields.Clear();
				OUTFields.Clear();
				// First pass: reads the plain settings and only counts Field children, so the
				// arrays can be sized exactly; element names match in any case. MapName, Type and
				// DLLName keep earlier values when the file lacks those elements.
				foreach(System.Xml.XmlNode listNode in root.ChildNodes)
				{
					if(listNode.Name.ToUpper()=="MAP")
					{
						MapName=listNode.InnerText;
					}
					if(listNode.Name.ToUpper()=="TYPE")
					{
						strType=listNode.InnerText.ToUpper();
					}
					if(listNode.Name.ToUpper()=="DLL")
					{
						DLLName=listNode.InnerText;
					}
					
	
					if(listNode.Name.ToUpper()=="INFIELDS")
					{
						foreach(System.Xml.XmlNode subNode in listNode.ChildNodes)
						{
							if(subNode.Name.ToUpper()=="FIELD")
							{
								intINFieldCount=intINFieldCount+1;
							}
						}
					}

					if(listNode.Name.ToUpper()=="OUTFIELDS")
					{
						foreach(System.Xml.XmlNode subNode in listNode.ChildNodes)
						{
							if(subNode.Name.ToUpper()=="FIELD")
							{
								intOUTFieldCount=intOUTFieldCount+1;
							}
						}
					}

				}
				// Second pass: fills each array from index 0 in document order, using the sizes
				// counted above.
				INFieldArray=new TMapField[intINFieldCount];
				OUTFieldArray=new TMapField[intOUTFieldCount];
				intI=0;
				foreach(System.Xml.XmlNode listNode in root.ChildNodes)
				{

					if(listNode.Name.ToUpper()=="INFIELDS")
					{
						intI=0;
						foreach(System.Xml.XmlNode subNode in listNode.ChildNodes)
						{
							if(subNode.Name.ToUpper()=="FIELD")
							{
								INFieldArray[intI]=new TMapField();
								// The name comes from the first attribute, which SaveMap always
								// writes as name.
								INFieldArray[intI].Name=subNode.Attributes[0].Value;
								foreach(System.Xml.XmlNode subsubNode in subNode.ChildNodes)
								{
									switch(subsubNode.Name.ToUpper())
									{
										case "DEFAULT":
											// An empty Default element still sets DefaultFlag, but
											// only non-empty text replaces the field's Default
											// value.
											INFieldArray[intI].DefaultFlag=true;
											if(subsubNode.InnerText.Length>0)
												INFieldArray[intI].Default=subsubNode.InnerText;
											break;
										case "MAPFIELD":
											INFieldArray[intI].MapField=subsubNode.InnerText;
											break;
										case "LINKFIELD":
											INFieldArray[intI].LinkField=subsubNode.InnerText;
											break;
										case "LINKISOUTFIELD":
											// Convert.ToBoolean accepts "True" or "False" in any
											// case, matching what SaveMap writes; other text
											// throws and aborts the load.
											INFieldArray[intI].LinkIsOutField=System.Convert.ToBoolean(subsubNode.InnerText);
											break;
									}
								}
								INFields.Add(INFieldArray[intI]);
								intI=intI+1;
							}
						}
					}
					if(listNode.Name.ToUpper()=="OUTFIELDS")
					{
						intI=0;
						foreach(System.Xml.XmlNode subNode in listNode.ChildNodes)
						{
							if(subNode.Name.ToUpper()=="FIELD")
							{
								OUTFieldArray[intI]=new TMapField();
								OUTFieldArray[intI].Name=subNode.Attributes[0].Value;
								foreach(System.Xml.XmlNode subsubNode in subNode.ChildNodes)
								{
									switch(subsubNode.Name.ToUpper())
									{
										case "MAPFIELD":
											OUTFieldArray[intI].MapField=subsubNode.InnerText;
											break;
										case "LINKFIELD":
											OUTFieldArray[intI].LinkField=subsubNode.InnerText;
											break;
										case "DEFAULT":
											OUTFieldArray[intI].DefaultFlag=true;
											if(subsubNode.InnerText.Length>0)
												OUTFieldArray[intI].Default=subsubNode.InnerText;
											break;
										case "LINKISOUTFIELD":
											OUTFieldArray[intI].LinkIsOutField=System.Convert.ToBoolean(subsubNode.InnerText);
											break;
									}
								}
								OUTFields.Add(OUTFieldArray[intI]);
								intI=intI+1;
							}
						}
					}
				}
			}
			catch(System.Exception ex)
			{
				System.ApplicationException ApplEx;
				ApplEx=new System.ApplicationException("Load Map:"+ex.Message);
				ApplEx.Source="System";
				throw ApplEx;
			}
		}
		public void SaveMap(string SourceName)
		{
			System.IO.StreamWriter MapWrite=null;
			try
			{	
				strConnectionString=SourceName;
				// UTF-8 without a byte order mark, overwriting any existing file at that path.
				MapWrite=new System.IO.StreamWriter(SourceName,false,new System.Text.UTF8Encoding(false));
				MapWrite.WriteLine("<?xml version=\"1.0\" encoding=\"utf-8\" ?>");
				// Values pass through SecurityElement.Escape, so characters such as & and < become
				// entities; the root's name is the file path itself.
				MapWrite.WriteLine("<Source name=\""+SecurityElement.Escape(strConnectionString.Trim())+"\">");
				MapWrite.WriteLine("  <Map>"+SecurityElement.Escape(strMap.Trim())+"</Map>");
				
				// A blank type is saved, and kept in this object, as APPLY.
				if(strType.Trim()=="")
					strType="APPLY";
				MapWrite.WriteLine("  <Type>"+SecurityElement.Escape(strType.Trim())+"</Type>");
				if(strDLLName.Trim()!="")
					MapWrite.WriteLine("  <DLL>"+SecurityElement.Escape(strDLLName.Trim())+"</DLL>");
				// Both arrays must be set, even if empty; an empty array omits its whole section.
				if(INFieldArray.Length>0)
				{
					MapWrite.WriteLine("    <INFields>");
					foreach (TMapField tMF in INFieldArray)
					{
						// A blank Name is replaced with MapField on the field object itself, so
						// the change stays after saving.
						if(tMF.Name.Trim()=="")
							tMF.Name=tMF.MapField;
						MapWrite.WriteLine("      <Field name =\""+SecurityElement.Escape(tMF.Name)+"\">");
						MapWrite.WriteLine("        <MapField>"+SecurityElement.Escape(tMF.MapField)+"</MapField>");
						MapWrite.WriteLine("        <LinkField>"+SecurityElement.Escape(tMF.LinkField)+"</LinkField>");
						// A false LinkIsOutField and an unset default are left out, so LoadMap
						// does not assign those properties on reload.
						if(tMF.LinkIsOutField)
							MapWrite.WriteLine("        <LinkIsOutField>"+tMF.LinkIsOutField.ToString()+"</LinkIsOutField>");
						if(tMF.DefaultFlag)
							MapWrite.WriteLine("        <Default>"+SecurityElement.Escape(tMF.Default)+"</Default>");
						MapWrite.WriteLine("      </Field>");
					}
					MapWrite.WriteLine("    </INFields>");	
				}
				if(OUTFieldArray.Length>0)
				{
					MapWrite.WriteLine("    <OUTFields>");
					foreach (TMapField tMF in OUTFieldArray)
					{
						if(tMF.Name.Trim()=="")
							tMF.Name=tMF.MapField;

						MapWrite.WriteLine("      <Field name =\""+SecurityElement.Escape(tMF.Name)+"\">");
						MapWrite.WriteLine("        <MapField>"+SecurityElement.Escape(tMF.MapField)+"</MapField>");
						MapWrite.WriteLine("        <LinkField>"+SecurityElement.Escape(tMF.LinkField)+"</LinkField>");
						if(tMF.LinkIsOutField)
							MapWrite.WriteLine("        <LinkIsOutField>"+tMF.LinkIsOutField.ToString()+"</LinkIsOutField>");
						if(tMF.DefaultFlag)
							MapWrite.WriteLine("        <Default>"+SecurityElement.Escape(tMF.Default)+"</Default>");
						MapWrite.WriteLine("      </Field>");
					}
					MapWrite.WriteLine("    </OUTFields>");	
				}
				MapWrite.WriteLine("</Source>");
				MapWrite.Close();
				MapWrite.Dispose();

			}
			catch(Exception ex)
			{
				// Closes the partly written file before wrapping the error, so the file on disk
				// may be incomplete.
				if(MapWrite!=null)
					MapWrite.Close();
				System.ApplicationException ApplEx;
				ApplEx=new System.ApplicationException("Save Map:"+ex.Message);
				ApplEx.Source="System";
				throw ApplEx;
			}
		}
		public void DeleteMap(string ProfileName)
		{
			try
			{

				// File.Delete does not throw when the file is absent, so only errors such as a bad
				// path or denied access reach the catch.
				System.IO.File.Delete(ProfileName); 
			}
			catch(Exception ex)
			{
				System.ApplicationException ApplEx;
				ApplEx=new System.ApplicationException("Delete Map:"+ex.Message);
				ApplEx.Source="System";
				throw ApplEx;
			}
		}


	}
}
