/*
 * Holds the settings for one batch data source: connection type, connection string or file name,
 * whether the connection is permanent, destination, and source command. Each is a plain get/set
 * property, and its System.ComponentModel attributes group it under "Global Settings" so a
 * property grid can show and edit it. Setters store values unchanged, with no checks.
 */
using System ;
using TMAddressCleansing.UserFileManager ;
using System.ComponentModel ;
using System.IO ;

namespace NorreLix
{
	public class TMQLBatchDataSource
	{
		public TMQLBatchDataSource()
		{}

		/// <summary>
		/// The three string fields start empty rather than null, so readers get "" until a setter
		/// runs, though a setter can still store null.
		/// </summary>
		private string strConnectionString = "" ;
		private string strTargetName = "" ;
		private string strSourceCommand = "" ;
		/// <summary>
		/// Defaults to true, so a new instance counts as permanent until this is cleared.
		/// </summary>
		private bool bConnectionPermanent = true ;
		#region Exportable Properties

		#region Connection Type
		/// <summary>
		/// Left unset, this is 0, and any int is accepted without checking it against known types.
		/// </summary>
		private int intType ;		// connection type
		[
			Category( "Global Settings" ) ,
			ReadOnly( false ) ,
			Description( "Connection type" ) ,
			Browsable( true )
		]
		public int Type
		{
			get { return this.intType ; }
			set { this.intType = value ; }
		}
		#endregion Connection Type

		#region Connection String/File Name		
		[
			ReadOnly( false ) ,
			Category( "Global Settings" ) ,
			Description( "Connection (connection file name for text file, connection string for SQL ...)" ) ,
			Browsable( true )
		]
		public string Connection		// connection file name or connection string
		{
			get { return this.strConnectionString ; }
			set { this.strConnectionString = value ; }
		}
		#endregion Connection String/File Name
		
		#region Connection Permanent
		[
			Category( "Global Settings" ) ,
			Description( "Connection is permanent (saved on disk as \"tmc\" file" ) ,
			ReadOnly( false ) ,
			Browsable( true )
		]
		public bool ConnectionPermanent
		{
			get { return this.bConnectionPermanent; }
			set { this.bConnectionPermanent = value; }
		}
		#endregion Connection Permanent

		#region Destination Name
		[
			Description( "Destination (file name for text file, table name for SQL ...)" ) ,
			ReadOnly( false ) ,
			Browsable( true ) ,
			Category( "Global Settings" )
		]
		public string Destination
		{
			get { return this.strTargetName ; }
			set { this.strTargetName = value ; }
		}
		#endregion Destination Name
		
		#region Source Command
		[
			ReadOnly( false ) ,
			Browsable( true ) ,
			Description( "Source command. Command from TMQL command set (SELECT, DELETE , TMDEDUP ....)" ) , 
			Category( "Global Settings" )
		]

		public string SourceCommand
		{
			// Returned exactly as stored; nothing here parses or validates the command text.
			get { return this.strSourceCommand ; }
			set { this.strSourceCommand = value ; }
		}
		#endregion source Command
		#endregion Exportable Properties
	}
}
