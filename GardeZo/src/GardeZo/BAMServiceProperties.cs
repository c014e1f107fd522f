/*
 * Holds the settings of one service as typed fields, shows them in a DevExpress property grid, and
 * moves them to and from a SQL Server table. Every property setter stores its value and raises
 * exnpValueChanged, and a successful Load or Save clears that flag again. Load runs a SELECT built
 * from LoadParam and copies the reader's columns into the fields by position, so the column order
 * in LoadParam must match the indexes used there. Save counts the rows that have the current
 * display ID, then runs an UPDATE built from UpdateMapping or an INSERT built from InsertFields
 * and InsertValues, which the caller has to fill in first. AdjustEditors needs
 * MSSQLConnectionString and BAMControlEnvironment to be set, because it loads each lookup list
 * from the database filtered by the environment's language ID.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraVerticalGrid;

namespace GardeZo
    {
        /// <summary>
        /// One instance stands for one service detail row, identified by its display ID and the
        /// language of BAMControlEnvironment; the same instance keeps its grid editors and lookup
        /// tables across calls.
        /// </summary>
        public class BAMServiceProperties
        {

            #region PRIVATE, PROTECTED, INTERNAL members

            //Fields
            private DataTable dtEntries;
            private DataColumn myColumn;
            private DataRow myRow;

            /// <summary>
            /// Key of the row that Load and Save address through the HDRDisplayID column; zero
            /// until it is set or read back by Load.
            /// </summary>
            private int intDisplayID = 0;
            /// <summary>
            /// Editor objects are created once per instance and handed to the grid rows in
            /// AdjustEditors, so a second call reuses and reconfigures the same objects rather than
            /// building new ones.
            /// </summary>
            private RepositoryItemTextEdit DescriptionTextEdit = new RepositoryItemTextEdit();
            private RepositoryItemCheckEdit RushEnabledCheckEdit = new RepositoryItemCheckEdit();
            private bool blRushEnabled = false;
            /// <summary>
            /// Kept as text, so no range or number format is checked when it is set; the grid
            /// limits input only through the numeric mask that AdjustEditors gives its editor.
            /// </summary>
            private string strWeightFactor = "";
            private RepositoryItemTextEdit WeightFactorTextEdit = new RepositoryItemTextEdit();
            private string strNomenclature = "";
            private RepositoryItemTextEdit EstimatedCostTextEdit = new RepositoryItemTextEdit();
            /// <summary>
            /// Filled from the EstimatedCost column as text and edited in the grid through a
            /// currency mask.
            /// </summary>
            private string strEstimatedCost = "";
            private RepositoryItemLookUpEdit NomenclatureLookUpEdit = new RepositoryItemLookUpEdit();
            /// <summary>
            /// Replaced with a freshly queried table on every AdjustEditors call and used as the
            /// data source of the nomenclature lookup.
            /// </summary>
            private DataTable NomenclatureDataTable;
            private RepositoryItemLookUpEdit ProviderLookUpEdit = new RepositoryItemLookUpEdit();
            private string strProvider = "";
            /// <summary>
            /// Rows of the DualID component table with type 44, reloaded on each AdjustEditors call
            /// to feed the provider lookup.
            /// </summary>
            private DataTable ProviderDataTable;
            private RepositoryItemCheckEdit RequiresApprovalCheckEdit = new RepositoryItemCheckEdit();
            private bool blRequiresApproval = false;
            private RepositoryItemCheckEdit ServiceFlipEnabledCheckEdit = new RepositoryItemCheckEdit();
            private bool blServiceFlipEnabled = false;
            private RepositoryItemCheckEdit ClosingCodesRequiredCheckEdit = new RepositoryItemCheckEdit();
            private bool blClosingCodesRequired = false;
            private RepositoryItemCheckEdit TelephonicOnlyCheckEdit = new RepositoryItemCheckEdit();
            private bool blTelephonicOnly = false;
            private RepositoryItemCheckEdit QuickEntryCheckEdit = new RepositoryItemCheckEdit();
            private bool blQuickEntry = false;
            private RepositoryItemCheckEdit WhiteLabelCheckEdit = new RepositoryItemCheckEdit();
            private bool blWhiteLabel = false;
            private RepositoryItemLookUpEdit DocumentClassificationLookUpEdit = new RepositoryItemLookUpEdit();
            private string strDocumentClassification = "";
            /// <summary>
            /// Whole rows of the TripleID header table with type 2, so the lookup's display and
            /// value columns are whatever that table's first two columns are.
            /// </summary>
            private DataTable DocumentClassificationDataTable;
            private RepositoryItemLookUpEdit StandardLookUpEdit = new RepositoryItemLookUpEdit();
            private string strStandard = "";
            /// <summary>
            /// The standard and rush lookups each get their own table, filled by the same TAT
            /// header query, so each editor binds to its own copy of the list.
            /// </summary>
            private DataTable StandardDataTable;
            private RepositoryItemLookUpEdit RushLookUpEdit = new RepositoryItemLookUpEdit();
            private string strRush = "";
            private DataTable RushDataTable;
            private RepositoryItemCheckEdit APFlatRateEnabledCheckEdit = new RepositoryItemCheckEdit();
            private bool blAPFlatRateEnabled = false;
            private RepositoryItemCheckEdit APDetailedBillingCheckEdit = new RepositoryItemCheckEdit();
            private bool blAPDetailedBilling = false;
            private RepositoryItemCheckEdit APNegotiableRateCheckEdit = new RepositoryItemCheckEdit();
            private bool blAPNegotiableRate = false;
            /// <summary>
            /// The only text field that starts as "0" instead of empty, so a new object reports a
            /// zero maximum fee until Load reads the stored value.
            /// </summary>
            private string strAPMaximumFee = "0";
            private RepositoryItemLookUpEdit APFlipServiceLookUpEdit = new RepositoryItemLookUpEdit();
            private string strAPFlipService = "";
            /// <summary>
            /// Every service header row in the current language, reloaded by AdjustEditors for the
            /// flip-service lookup.
            /// </summary>
            private DataTable APFlipServiceDataTable;
            private RepositoryItemCheckEdit ARFlatRateEnabledCheckEdit = new RepositoryItemCheckEdit();
            private bool blARFlatRateEnabled = false;
            private RepositoryItemCheckEdit ARDetailedBillingCheckEdit = new RepositoryItemCheckEdit();
            private bool blARDetailedBilling = false;
            private RepositoryItemCheckEdit ARNegotiableRateCheckEdit = new RepositoryItemCheckEdit();
            private bool blARNegotiableRate = false;
            private RepositoryItemCheckEdit ARContingencyCheckEdit = new RepositoryItemCheckEdit();
            private bool blARContingency = false;
            /// <summary>
            /// Read from the NoteID column; Load converts its text to an int, so a NULL there makes
            /// Load fail.
            /// </summary>
            private int intNote = 0;
            private RepositoryItemCheckEdit IsActiveCheckEdit = new RepositoryItemCheckEdit();
            private bool blIsActive = false;
            private int intServiceID = 0;
            private string strName = "";
            /// <summary>
            /// Default table that Load and Save splice into their SQL text; changing TableName
            /// redirects all three statements.
            /// </summary>
            private string strTableName = "BAM_Setup_Service_Detail";
            /// <summary>
            /// Starts empty and is never filled by this class; a caller must put the SET part of
            /// the update here before Save reaches an existing row.
            /// </summary>
            private string strUpdateMapping = "";
            /// <summary>
            /// Load reads these 27 expressions by position, from 0 for HDRDisplayID up to 26 for
            /// NoteID. The two isnull wrappers turn a missing standard or rush TAT schedule into
            /// -1, so Standard and Rush then read "-1" rather than an empty string. Adding,
            /// removing or reordering an entry here means moving the matching reader index in Load
            /// as well.
            /// </summary>
            private string strLoadParam = "[HDRDisplayID],[Description],[IsActive],[RushEnabled],[WeightFactor],[EstimatedCost],[Nomenclature],[ProviderID2],[RequiresApproval],[ServiceFlipEnabled],[ClosingCodesRequired],[TelephonicOnly],[QuickEntry],[WhiteLabelEligible],[DocumentClassID3],isnull([StandardTATSchedule],-1),isnull([RushedTATSchedule],-1),[APFlatRateEnabled],[APDtlRateEnabled],[APNegRateEnabled],[MaximumFee],[FlipService],[ARFlatRateEnabled],[ARDtlRateEnabled],[ARNegRateEnabled],[ARContingency],[NoteID]";
            /// <summary>
            /// Column list for the INSERT that Save builds when no row exists yet; empty by
            /// default, so the caller supplies it together with InsertValues.
            /// </summary>
            private string strInsertFields = "";
            private string strInsertValues = "";
            /// <summary>
            /// Used by Load, Save and every lookup query in AdjustEditors; each call opens its own
            /// connection from this string.
            /// </summary>
            public string MSSQLConnectionString = "";

            #endregion

            #region PUBLIC members

            //  PUBLIC PROPERTIES 

            //Properties
            ///<summary>
            ///Service index / identifier
            ///</summary>

            [System.ComponentModel.Category("Core"),
             System.ComponentModel.ReadOnly(false),
             System.ComponentModel.DefaultValue(""),
             System.ComponentModel.Description("Service index / identifier")]
            public int DisplayID
            {
                get { return intDisplayID; }
                // Changing the display ID changes which row the next Load or Save touches; like
                // every setter here, it raises the change flag even when the new value equals the
                // old one.
                set { intDisplayID = value; exnpValueChanged = true; }
            }

            ///<summary>
            ///Service name
            ///</summary>

            [System.ComponentModel.Category("Core"),
             System.ComponentModel.ReadOnly(false),
             System.ComponentModel.DefaultValue(""),
             System.ComponentModel.Description("Service name")]
            public string Description
            {
                // Load(true) sends this value as the @Description parameter to find the service
                // header, so it must be set before that call, and Load then overwrites it with the
                // stored text.
                get { return strDescription; }
                set { strDescription = value; exnpValueChanged = true; }
            }

            ///<summary>
            ///Indicates whether or not  service can be “rushed”. 
            ///</summary>

            [System.ComponentModel.Category("Core"),
             System.ComponentModel.ReadOnly(false),
             System.ComponentModel.DefaultValue(""),
             System.ComponentModel.Description("Indicates whether or not service can be “rushed”. ")]
            public bool RushEnabled
            {
                // Comes from column 3 of the load list, converted from its text form with
                // Convert.ToBoolean.
                get { return blRushEnabled; }
                set { blRushEnabled = value; exnpValueChanged = true; }
            }

            ///<summary>
            ///Number from 0.5 to 3.0 which is defining service complexity relative to other services  and
            /// it’s used for correct load calculation
            ///</summary>

            [System.ComponentModel.Category("Core"),
             System.ComponentModel.ReadOnly(false),
             System.ComponentModel.DefaultValue(""),
             System.ComponentModel.Description(
                 "Number from 0.5 to 3.0 which is defining service complexity relative to other services  and it’s used for correct load calculation"
                 )]
            public string WeightFactor
            {
                // No range is enforced here; the numeric mask in the grid accepts any number, so
                // values outside the range named above are stored as typed.
                get { return strWeightFactor; }
                set { strWeightFactor = value; exnpValueChanged = true; }
            }

            ///<summary>
            ///Indicates which nomenclature should be used for activity tracking and detailed billing if enabled.
            ///Currently there are two identified (DEFAULT and BCTF) 
            ///</summary>

            [System.ComponentModel.Category("Core"),
             System.ComponentModel.ReadOnly(false),
             System.ComponentModel.DefaultValue(""),
             System.ComponentModel.Description(
                 "Indicates which nomenclature should be used for activity tracking and detailed billing if enabled. Currently there are two identified (DEFAULT and BCTF)  "
                 )]
            public string EstimatedCost
            {
                // Comes from column 5 of the load list as the text form of the stored value,
                // formatted with the current culture.
                get { return strEstimatedCost; }
                set { strEstimatedCost = value; exnpValueChanged = true; }
            }

            ///<summary>
            ///Nomenclature to used for activity tracking
            ///</summary>

            [System.ComponentModel.Category("Core"),
             System.ComponentModel.ReadOnly(false),
             System.ComponentModel.DefaultValue(""),
             System.ComponentModel.Description("Nomenclature to used for activity tracking")]
            public string Nomenclature
            {
                // Holds the text of the stored Nomenclature column; in the grid it is picked from
                // a lookup whose value member is HDRDisplayID of the nomenclature header table.
                get { return strNomenclature; }
                set { strNomenclature = value; exnpValueChanged = true; }
            }

            ///<summary>
            ///Indicates whether or not  service can be outsources to the vendor (Drop down list with following choices: External – vendors  only are providing the service , Internal – only in-house consultants are providing the service  and Mixed (vendor or consultant can provide the service) (NOTE:ProviderID2 / 44).
            ///</summary>

            [System.ComponentModel.Category("Core"),
             System.ComponentModel.ReadOnly(false),
             System.ComponentModel.DefaultValue(""),
             System.ComponentModel.Description(
                 "Indicates whether or not service can be outsources to the vendor (Drop down list with following choices: External – vendors  only are providing the service , Internal – only Veltrana consultants are providing the service  and Mixed (vendor or consultant can provide the service) (NOTE:ProviderID2 / 44)."
                 )]
            public string Provider
            {
                // Loaded from the ProviderID2 column, which is position 7 of the load list; the
                // grid offers the type 44 component rows as choices.
                get { return strProvider; }
                set { strProvider = value; exnpValueChanged = true; }
            }

            ///<summary>
            ///Indicates if service should be approved by QCM to make sure that service requested is appropriate. (Boolean value True / False).
            ///When original referral for a service type is inappropriate (situation with Voc Tools) and the referral is flipped to a different service type (i.e. referred for TSA but more appropriate for VE) – this is unrelated to a max fee , see below).
            ///</summary>

            [System.ComponentModel.Category("Core"),
             System.ComponentModel.ReadOnly(false),
             System.ComponentModel.DefaultValue(""),
             System.ComponentModel.Description(
                 "Indicates if service should be approved by QCM to make sure that service requested is appropriate. (Boolean value True / False). When original referral for a service type is inappropriate (situation with Voc Tools) and the referral is flipped to a different service type (i.e. referred for TSA but more appropriate for VE) – this is unrelated to a max fee , see below)."
                 )]
            public bool RequiresApproval
            {
                // Column 8 of the load list; a NULL there reads as an empty string, which
                // Convert.ToBoolean rejects, so Load fails.
                get { return blRequiresApproval; }
                set { blRequiresApproval = value; exnpValueChanged = true; }
            }

            ///<summary>
            /// Indicates whether or not service can be changed (flipped) into another service when maximum fee is reached. (Boolean value True / False)
            /// ( Currently, This applies to Employer Services Only when max billing fee is reached for ACS it is then flipped into Disability Management Service)
            ///</summary>

            [System.ComponentModel.Category("Core"),
             System.ComponentModel.ReadOnly(false),
             System.ComponentModel.DefaultValue(""),
             System.ComponentModel.Description(
                 @" Indicates whether or not service can be changed (flipped) into another service when maximum fee is reached. (Boolean value True / False) ( Currently, This applies to Employer Services Only when max billing fee is reached for ACS it is then flipped into Disability Management Service)"
                 )]
            public bool ServiceFlipEnabled
            {
                // Column 9 of the load list, converted from its text form like the other flags.
                get { return blServiceFlipEnabled; }
                set { blServiceFlipEnabled = value; exnpValueChanged = true; }
            }

            ///<summary>
            ///Contains indicator whether  or not  closure codes should be assigned during service closing (Boolean True / False)
            /// Actual closure codes will be defined on the insurer / employer level (under Transaction tab)
            ///</summary>

            [System.ComponentModel.Category("Core"),
             System.ComponentModel.ReadOnly(false),
             System.ComponentModel.DefaultValue(""),
             System.ComponentModel.Description(
                 "Contains indicator whether  or not closure codes should be assigned during service closing (Boolean True / False) Actual closure codes will be defined on the insurer / employer level (under Transaction tab)"
                 )]
            public bool ClosingCodesRequired
            {
                // Column 10 of the load list.
                get { return blClosingCodesRequired; }
                set { blClosingCodesRequired = value; exnpValueChanged = true; }
            }

            ///<summary>
            ///Service is telephonic only. (Boolean True / False)
            /// TRUE only for the services which are provided exclusively via phone (I.e. Telephonic interview ) 
            ///</summary>

            [System.ComponentModel.Category("Core"),
             System.ComponentModel.ReadOnly(false),
             System.ComponentModel.DefaultValue(""),
             System.ComponentModel.Description(
                 "Service is telephonic only. (Boolean True / False) TRUE only for the services which are provided exclusively via phone (I.e. Telephonic interview ) "
                 )]
            public bool TelephonicOnly
            {
                // Column 11 of the load list.
                get { return blTelephonicOnly; }
                set { blTelephonicOnly = value; exnpValueChanged = true; }
            }

            ///<summary>
            ///Indicates whether or not service goes thru full cycle (FALSE) or , after registration billing entry is made and closed (TRUE)
            ///(Boolean True / False)
            ///</summary>

            [System.ComponentModel.Category("Core"),
             System.ComponentModel.ReadOnly(false),
             System.ComponentModel.DefaultValue(""),
             System.ComponentModel.Description(
                 "Indicates whether or not service goes thru full cycle (FALSE) or , after registration billing entry is made and closed (TRUE) (Boolean True / False)"
                 )]
            public bool QuickEntry
            {
                // Column 12 of the load list.
                get { return blQuickEntry; }
                set { blQuickEntry = value; exnpValueChanged = true; }
            }

            ///<summary>
            ///Indicates whether or not service is eligible for “white label” program. (Boolean True / False) If it’s eligible and referral process determines that actual service is part of the “white label” processing than validation requirements might be less demanding. Currently, only HMS service is eligible for “white label”.
            ///</summary>

            [System.ComponentModel.Category("Core"),
             System.ComponentModel.ReadOnly(false),
             System.ComponentModel.DefaultValue(""),
             System.ComponentModel.Description(
                 @"Indicates whether or not service is eligible for “white label” program. (Boolean True / False) If it’s eligible and referral process determines that actual service is part of the “white label” processing than validation requirements might be less demanding. Currently, only HMS service is eligible for “white label”."
                 )]
            public bool WhiteLabel
            {
                // Read from the WhiteLabelEligible column, position 13 of the load list, although
                // the property and its grid row are named WhiteLabel.
                get { return blWhiteLabel; }
                set { blWhiteLabel = value; exnpValueChanged = true; }
            }

            ///<summary>
            ///Indicates which document classification should be used by document management subsystem.
            /// It’s important that TAT schedule if associated with the service, if it’s using document events
            /// i.e. %REPORT…. to be in sync with document classification.
            ///</summary>

            [System.ComponentModel.Category("Core"),
             System.ComponentModel.ReadOnly(false),
             System.ComponentModel.DefaultValue(""),
             System.ComponentModel.Description(
                 @"Indicates which document classification should be used by document management subsystem. It’s important that TAT schedule if associated with the service, if it’s using document events i.e. %REPORT…. to be in sync with document classification."
                 )]
            public string DocumentClassification
            {
                // Read from the DocumentClassID3 column, position 14; the grid fills it from the
                // type 2 TripleID header rows.
                get { return strDocumentClassification; }
                set { strDocumentClassification = value; exnpValueChanged = true; }
            }

            ///<summary>
            ///Contains TAT schedule for standard handling,
            /// if service standard handling requires TAT schedule monitoring 
            /// -  otherwise is empty
            ///</summary>

            [System.ComponentModel.Category("TAT"),
             System.ComponentModel.ReadOnly(false),
             System.ComponentModel.DefaultValue(""),
             System.ComponentModel.Description(
                 @"Contains TAT schedule for standard handling, if service standard handling requires TAT schedule monitoring -  otherwise is empty"
                 )]
            public string Standard
            {
                // Position 15 of the load list; because of the isnull wrapper a service with no
                // standard schedule loads as "-1", a value the TAT lookup does not normally list.
                get { return strStandard; }
                set { strStandard = value; exnpValueChanged = true; }
            }

            ///<summary>
            ///Contains TAT schedule for rush handling, 
            /// if service rush handling exists and requires TAT schedule monitoring 
            ///  -  otherwise is empty
            ///</summary>

            [System.ComponentModel.Category("TAT"),
             System.ComponentModel.ReadOnly(false),
             System.ComponentModel.DefaultValue(""),
             System.ComponentModel.Description(
                 @"Contains TAT schedule for rush handling, if service rush handling exists and requires TAT schedule monitoring  -  otherwise is empty"
                 )]
            public string Rush
            {
                // Position 16 of the load list, with the same -1 substitution as Standard when no
                // rush schedule is stored.
                get { return strRush; }
                set { strRush = value; exnpValueChanged = true; }
            }

            ///<summary>
            ///Indicates whether or not subcontractors can charge flat rate for the service  (Boolean value True / False)
            ///</summary>

            [System.ComponentModel.Category("Payables"),
             System.ComponentModel.ReadOnly(false),
             System.ComponentModel.DefaultValue(""),
             System.ComponentModel.Description(
                 "Indicates whether or not subcontractors can charge flat rate for the service  (Boolean value True / False)"
                 )]
            public bool APFlatRateEnabled
            {
                get { return blAPFlatRateEnabled; }
                // Read from the APFlatRateEnabled column, position 17.
                set { blAPFlatRateEnabled = value; exnpValueChanged = true; }
            }

            ///<summary>
            ///Indicates whether or not nomenclature based entries will be used for billing (Boolean value True / False)
            ///</summary>

            [System.ComponentModel.Category("Payables"),
             System.ComponentModel.ReadOnly(false),
             System.ComponentModel.DefaultValue(""),
             System.ComponentModel.Description(
                 "Indicates whether or not nomenclature based entries will be used for billing (Boolean value True / False)"
                 )]
            public bool APDetailedBilling
            {
                get { return blAPDetailedBilling; }
                // Read from the APDtlRateEnabled column, position 18.
                set { blAPDetailedBilling = value; exnpValueChanged = true; }
            }

            ///<summary>
            ///Indicates whether or not rate should be negotiated with contractor prior to service start (Boolean value True / False)
            ///</summary>

            [System.ComponentModel.Category("Payables"),
             System.ComponentModel.ReadOnly(false),
             System.ComponentModel.DefaultValue(""),
             System.ComponentModel.Description(
                 "Indicates whether or not rate should be negotiated with contractor prior to service start (Boolean value True / False)"
                 )]
            public bool APNegotiableRate
            {
                get { return blAPNegotiableRate; }
                // Read from the APNegRateEnabled column, position 19.
                set { blAPNegotiableRate = value; exnpValueChanged = true; }
            }

            ///<summary>
            ///Contains maximum fee that can be charged for the service. If not zero, next field contains service ID of the service which this service should be “flipped “into
            ///</summary>

            [System.ComponentModel.Category("Payables"),
             System.ComponentModel.ReadOnly(false),
             System.ComponentModel.DefaultValue(""),
             System.ComponentModel.Description(
                 @"Contains maximum fee that can be charged for the service. If not zero, next field contains service ID of the service which this service should be “flipped “into"
                 )]
            public string APMaximumFee
            {
                // Read from the MaximumFee column, position 20, as text; AdjustEditors gives this
                // row no custom editor, so the grid shows its default text editor.
                get { return strAPMaximumFee; }
                set { strAPMaximumFee = value; exnpValueChanged = true; }
            }

            ///<summary>
            ///Service which this service should be converted into once “Maximum Fee” value is reached
            ///</summary>

            [System.ComponentModel.Category("Payables"),
             System.ComponentModel.ReadOnly(false),
             System.ComponentModel.DefaultValue(""),
             System.ComponentModel.Description(
                 @"Service which this service should be converted into once “Maximum Fee” value is reached"
                 )]
            public string APFlipService
            {
                // Read from the FlipService column, position 21; the grid lists every service
                // header in the current language, this service included.
                get { return strAPFlipService; }
                set { strAPFlipService = value; exnpValueChanged = true; }
            }

            ///<summary>
            ///Indicates whether or not customer can charged flat rate for the service (Boolean value True / False)
            /// NOTE: If flat rate is enabled schedule with flat rates must me associated with the service at
            /// insurer / employer setup level . It can be single value or list with multiple values.
            /// If list contains multiple values during referral processing proper flat rate can be selected.
            /// If not then Admin or Controller must select proper flat rate before AR invoice is created.
            ///</summary>

            [System.ComponentModel.Category("Receivables"),
             System.ComponentModel.ReadOnly(false),
             System.ComponentModel.DefaultValue(""),
             System.ComponentModel.Description(
                 @"Indicates whether or not customer can charged flat rate for the service (Boolean value True / False) NOTE: If flat rate is enabled schedule with flat rates must me associated with the service at insurer / employer setup level . It can be single value or list with multiple values. If list contains multiple values during referral processing proper flat rate can be selected. If not then Admin or Controller must select proper flat rate before AR invoice is created."
                 )]
            public bool ARFlatRateEnabled
            {
                get { return blARFlatRateEnabled; }
                // Read from the ARFlatRateEnabled column, position 22.
                set { blARFlatRateEnabled = value; exnpValueChanged = true; }
            }

            ///<summary>
            ///Indicates whether or not nomenclature based entries will be used for billing (Boolean value True / False)
            ///</summary>

            [System.ComponentModel.Category("Receivables"),
             System.ComponentModel.ReadOnly(false),
             System.ComponentModel.DefaultValue(""),
             System.ComponentModel.Description(
                 "Indicates whether or not nomenclature based entries will be used for billing (Boolean value True / False)"
                 )]
            public bool ARDetailedBilling
            {
                get { return blARDetailedBilling; }
                // Read from the ARDtlRateEnabled column, position 23.
                set { blARDetailedBilling = value; exnpValueChanged = true; }
            }

            ///<summary>
            ///Indicates whether or not rate should be negotiated with customer 
            /// (including contingency based files) prior to service start (Boolean value True / False)
            ///</summary>

            [System.ComponentModel.Category("Receivables"),
             System.ComponentModel.ReadOnly(false),
             System.ComponentModel.DefaultValue(""),
             System.ComponentModel.Description(
                 "Indicates whether or not rate should be negotiated with customer  (including contingency based files) prior to service start (Boolean value True / False)"
                 )]
            public bool ARNegotiableRate
            {
                get { return blARNegotiableRate; }
                // Read from the ARNegRateEnabled column, position 24.
                set { blARNegotiableRate = value; exnpValueChanged = true; }
            }

            ///<summary>
            ///Indicates whether or not rate is based on service results.
            ///</summary>

            [System.ComponentModel.Category("Receivables"),
             System.ComponentModel.ReadOnly(false),
             System.ComponentModel.DefaultValue(""),
             System.ComponentModel.Description(
                 "Indicates whether or not rate is based on service results.")]
            public bool ARContingency
            {
                get { return blARContingency; }
                // Read from the ARContingency column, position 25.
                set { blARContingency = value; exnpValueChanged = true; }
            }

            ///<summary>
            ///Note identifier
            ///</summary>

            [System.ComponentModel.Category("Core"),
             System.ComponentModel.ReadOnly(false),
             System.ComponentModel.DefaultValue(""),
             System.ComponentModel.Browsable(false),
             System.ComponentModel.Description("Note identifier")]
            public int Note
            {
                get { return intNote; }
                // Hidden from the grid by Browsable(false), but still filled by Load from position
                // 26.
                set { intNote = value; exnpValueChanged = true; }
            }

            ///<summary>
            ///Is active or not
            ///</summary>

            [System.ComponentModel.Category("Core"),
             System.ComponentModel.ReadOnly(false),
             System.ComponentModel.DefaultValue(""),
             System.ComponentModel.Description("Is active or not")]
            public bool IsActive
            {
                get { return blIsActive; }
                // Read from position 2 of the load list, right after Description, although the
                // property sits near the end of the class.
                set { blIsActive = value; exnpValueChanged = true; }
            }

            ///<summary>
            ///Service identifier
            ///</summary>

            [System.ComponentModel.Category("Core"),
             System.ComponentModel.ReadOnly(false),
             System.ComponentModel.DefaultValue(""),
             System.ComponentModel.Browsable(false),
             System.ComponentModel.Description("Service identifier")]
            public int ServiceID
            {
                // Hidden from the grid; Load does not set it and Save does not use it, so it keeps
                // whatever the caller assigns.
                get { return intServiceID; }
                set { intServiceID = value; exnpValueChanged = true; }
            }

            ///<summary>
            ///Name of the service
            ///</summary>

            [System.ComponentModel.Category("Core"),
             System.ComponentModel.ReadOnly(false),
             System.ComponentModel.DefaultValue(""),
             System.ComponentModel.Browsable(false),
             System.ComponentModel.Description("Name of the service")]
            public string Name
            {
                // Hidden from the grid; Load does not read it, so it keeps whatever the caller
                // assigns.
                get { return strName; }
                set { strName = value; exnpValueChanged = true; }
            }

            ///<summary>
            ///Table where values are stored to 
            ///</summary>

            [System.ComponentModel.Category("Link"),
             System.ComponentModel.ReadOnly(false),
             System.ComponentModel.DefaultValue(""),
             System.ComponentModel.Browsable(false),
             System.ComponentModel.Description("Table where values are stored to ")]
            public string TableName
            {
                get { return strTableName; }
                // Inserted as raw text into the SELECT, the count query, the UPDATE and the
                // INSERT, so it must be a valid table name for all of them.
                set { strTableName = value; exnpValueChanged = true; }
            }

            ///<summary>
            ///values of the SET part of the update query
            ///</summary>

            [System.ComponentModel.Category("Link"),
             System.ComponentModel.ReadOnly(false),
             System.ComponentModel.DefaultValue(""),
             System.ComponentModel.Browsable(false),
             System.ComponentModel.Description(
                 "values of the SET part of the update query")]
            public string UpdateMapping
            {
                get { return strUpdateMapping; }
                // Placed as text straight after "set" in the UPDATE. If it is empty the statement
                // is not valid SQL, and Save throws an ApplicationException without changing the
                // row.
                set { strUpdateMapping = value; exnpValueChanged = true; }
            }

            ///<summary>
            ///List of the fields to be loaded
            ///</summary>

            [System.ComponentModel.Category("Link"),
             System.ComponentModel.ReadOnly(false),
             System.ComponentModel.DefaultValue(""),
             System.ComponentModel.Browsable(false),
             System.ComponentModel.Description("List of the fields to be loaded")]
            public string LoadParam
            {
                get { return strLoadParam; }
                // Setting this changes which columns Load selects, but Load still reads positions
                // 0 to 26 with fixed types, so a new list must keep that shape.
                set { strLoadParam = value; exnpValueChanged = true; }
            }

            ///<summary>
            ///List of the fields for INSERT statement
            ///</summary>

            [System.ComponentModel.Category("Link"),
             System.ComponentModel.ReadOnly(false),
             System.ComponentModel.DefaultValue(""),
             System.ComponentModel.Browsable(false),
             System.ComponentModel.Description("List of the fields for INSERT statement")]
            public string InsertFields
            {
                get { return strInsertFields; }
                // Put between the parentheses after the table name in the INSERT; the column count
                // must match InsertValues.
                set { strInsertFields = value; exnpValueChanged = true; }
            }

            ///<summary>
            ///List of values to insert
            ///</summary>

            [System.ComponentModel.Category("Link"),
             System.ComponentModel.ReadOnly(false),
             System.ComponentModel.DefaultValue(""),
             System.ComponentModel.Browsable(false),
             System.ComponentModel.Description("List of values to insert")]
            public string InsertValues
            {
                get { return strInsertValues; }
                // Inserted as text inside values( ... ) in the INSERT, so any string literals in
                // it must already be quoted by the caller.
                set { strInsertValues = value; exnpValueChanged = true; }
            }

            ///<summary>
            /// sysRepositoryType for the application
            ///</summary>
            public int exnpsysRepositoryType = 2; //MS SQL is default

            /// <summary>
            /// Backing field for Description. Load(true) reads it as the lookup key, with null
            /// replaced by an empty string, before Load overwrites it with the stored text.
            /// </summary>
            private string strDescription = "";

            ///<summary>
            /// Passed values for further transactions with BAM
            ///</summary>
            public AdminConsoleCE BAMControlEnvironment;

            public string
                exnpsysRepositoryDetails1;

            public string
                exnpsysRepositoryDetails2;

            public string
                exnpsysRepositoryDetails3;

            ///<summary>
            ///Flag to check if property was changed 
            ///</summary>
            public bool
                exnpValueChanged;

            #endregion

            #region Save and Load Methods

            /// <summary>
            /// Save object to repository
            /// </summary>
            public void Save()
            {
                // Declared outside the try block so the catch block can dispose whichever of them
                // had been created when the failure happened.
                SqlConnection ExnpConnection = null;
                SqlCommand ExnpCommand = null;

                try
                {
                    string cmdString;
                    int RecordAffected;

                    // Only repository type 2 is handled. Any other value throws, and the catch
                    // below wraps that exception again, so type 5 ends as "Save properties
                    // failed:Save properties failed: Method 5 not recognized as valid.".
                    switch (exnpsysRepositoryType)
                    {
                        case 2:

                            // A new connection is opened on every Save; no connection is kept
                            // between calls.
                            ExnpConnection = new SqlConnection(MSSQLConnectionString);
                            ExnpConnection.Open();

                            //does record exist?
                            cmdString = "select count(*) from " + TableName + " where HDRDisplayID = " +
                                        intDisplayID.ToString();
                            // Counts the rows that already carry this display ID in the table;
                            // unlike Load, this check does not filter by language.
                            ExnpCommand = new SqlCommand(cmdString, ExnpConnection);
                            // count(*) comes back as an int, so the cast succeeds; RecordAffected
                            // is reused below for the row count of the write.
                            RecordAffected = (int) ExnpCommand.ExecuteScalar();
                            // A count of one or more chooses the UPDATE, and that UPDATE hits
                            // every row with this display ID; zero chooses the INSERT.
                            if (RecordAffected > 0)
                            {
                                //exists. Update
                                cmdString = "UPDATE " + TableName + " set " + UpdateMapping + "' where HDRDisplayID = " +
                                            intDisplayID.ToString();
                            }
                            else
                            {
                                //doesn't exits. Insert
                                cmdString = "INSERT INTO " + TableName + " (" + InsertFields + ") values(" + InsertValues +
                                            "')";
                            }


                            // The command text is now the UPDATE or the INSERT; it runs on the
                            // same open connection as the count query.
                            ExnpCommand = new SqlCommand(cmdString, ExnpConnection);
                            // The number of affected rows is kept but never checked, so Save
                            // counts as successful whenever no exception is thrown, even if zero
                            // rows changed.
                            RecordAffected = ExnpCommand.ExecuteNonQuery();


                            ExnpConnection.Close();
                            // Cleared only after the write has run, so a failed Save leaves the
                            // flag as it was.
                            exnpValueChanged = false;

                            break;
                        default:
                            {
                                // Stops at once for an unknown repository type, before any
                                // connection is opened.
                                throw new ApplicationException(
                                    "Save properties failed: Method " + exnpsysRepositoryType.ToString() + " not recognized as valid.")
                                      {
                                          Source = "System"
                                      };
                            }                        
                    }
                }
                catch (System.Exception ex)
                {
                    // Clean-up on the failure path: the connection and command are disposed here,
                    // and the error is then raised again with its message.
                    if (ExnpConnection != null)
                        ExnpConnection.Dispose();

                    if (ExnpCommand != null)
                        ExnpCommand.Dispose();

                    // Only the message of the inner exception is kept; its type and stack are not
                    // carried into the new ApplicationException, whose Source is set to "System".
                    throw new ApplicationException("Save properties failed:" + ex.Message)
                              {
                                  Source = "System"
                              };
                }
            }

            /// <summary>
            /// Load object from repository
            /// </summary>
            public void Load()
            {
                // Loads by display ID rather than by description.
                Load(false);
            }

            /// <summary>
            /// Load object from repository            
            /// </summary>
            /// <param name="FromDescription">Load from service description (anHDR.Ln)</param>
            public void Load(bool FromDescription)
            {
                // Kept outside the try block, as in Save, so the catch block can dispose them.
                SqlConnection ExnpConnection = null;
                SqlCommand ExnpCommand = null;

                try
                {
                    string cmdString;

                    // The reader is closed on the success path only; on failure it is left to the
                    // disposal of its connection.
                    SqlDataReader myReader = null;
                    // As in Save, only repository type 2 loads; any other value throws and is
                    // wrapped twice by the catch below.
                    switch (exnpsysRepositoryType)
                    {
                        case 2:
                            // Selects the detail row for the current display ID and the language
                            // ID of BAMControlEnvironment. If BAMControlEnvironment is null, the
                            // language lookup throws and Load reports it as a failure.
                            cmdString = "SELECT " + LoadParam + " FROM " + TableName + " where HDRDisplayID = " + intDisplayID.ToString() + " and LanguageID2 = " + BAMControlEnvironment.LanguageID.ToString();

                            // Description mode: the inner query takes the first service header
                            // whose Description and language match, and the outer query takes the
                            // first detail row for that header in the language passed as
                            // @LanguageID2, which is the same language ID. No ORDER BY is given,
                            // so when several rows match, the database picks which one is
                            // returned.
                            if (FromDescription)
                                cmdString = "SELECT top 1 " + LoadParam + " FROM " + TableName + " where HDRDisplayID = (select top 1 HDRDIsplayID from  BAM_Setup_Service_HDR where Description = @Description and LanguageID2 = " + BAMControlEnvironment.LanguageID.ToString() + ") and LanguageID2 = @LanguageID2";

                            ExnpConnection = new SqlConnection(MSSQLConnectionString);
                            ExnpConnection.Open();

                            // The command text is final at this point; the parameters are added
                            // only in description mode, because only that text refers to them.
                            ExnpCommand = new SqlCommand(cmdString, ExnpConnection);
                            if (FromDescription)
                            {
                                // strDescription is read directly, and null becomes an empty
                                // string so the parameter always has a value.
                                ExnpCommand.Parameters.AddWithValue("@Description", strDescription ?? "");
                                ExnpCommand.Parameters.AddWithValue("@LanguageID2", BAMControlEnvironment.LanguageID);
                            }
                            // The reader follows the column order of LoadParam; every read below
                            // depends on that order.
                            myReader = ExnpCommand.ExecuteReader();

                            // The result of Read is not checked. When no row matches, the first
                            // indexed read throws, Load reports a failure, and the fields keep
                            // their earlier values.
                            myReader.Read();

                            // In description mode this is how the display ID is found: the stored
                            // HDRDisplayID overwrites intDisplayID, so a later Save addresses the
                            // row that was found.
                            intDisplayID = Convert.ToInt32(myReader[0].ToString());

                            // Each read overwrites its field at once. A failure part way through,
                            // such as a NULL flag at position 10, leaves positions 0 to 9 already
                            // updated while exnpValueChanged keeps its old value.
                            strDescription = myReader[1].ToString();

                            // A bit column reads as "True" or "False", which Convert.ToBoolean
                            // accepts; a NULL reads as an empty string, which it rejects with a
                            // FormatException.
                            blIsActive = Convert.ToBoolean(myReader[2].ToString());

                            blRushEnabled = Convert.ToBoolean(myReader[3].ToString());

                            // The numeric value is kept as the text that ToString gives it, so its
                            // decimal separator depends on the current culture.
                            strWeightFactor = myReader[4].ToString();

                            strEstimatedCost = myReader[5].ToString();

                            strNomenclature = myReader[6].ToString();

                            strProvider = myReader[7].ToString();

                            blRequiresApproval = Convert.ToBoolean(myReader[8].ToString());

                            blServiceFlipEnabled = Convert.ToBoolean(myReader[9].ToString());

                            blClosingCodesRequired = Convert.ToBoolean(myReader[10].ToString());

                            blTelephonicOnly = Convert.ToBoolean(myReader[11].ToString());

                            blQuickEntry = Convert.ToBoolean(myReader[12].ToString());

                            blWhiteLabel = Convert.ToBoolean(myReader[13].ToString());

                            strDocumentClassification = myReader[14].ToString();

                            // Comes through isnull as -1 when no standard schedule is stored,
                            // giving "-1".
                            strStandard = myReader[15].ToString();

                            // Same -1 substitution for the rush schedule.
                            strRush = myReader[16].ToString();

                            blAPFlatRateEnabled = Convert.ToBoolean(myReader[17].ToString());

                            blAPDetailedBilling = Convert.ToBoolean(myReader[18].ToString());

                            blAPNegotiableRate = Convert.ToBoolean(myReader[19].ToString());

                            // Kept as text, so the default "0" is replaced by the stored fee text.
                            strAPMaximumFee = myReader[20].ToString();

                            strAPFlipService = myReader[21].ToString();

                            blARFlatRateEnabled = Convert.ToBoolean(myReader[22].ToString());

                            blARDetailedBilling = Convert.ToBoolean(myReader[23].ToString());

                            blARNegotiableRate = Convert.ToBoolean(myReader[24].ToString());

                            blARContingency = Convert.ToBoolean(myReader[25].ToString());

                            // Last column of the load list; a NULL here reads as an empty string
                            // and makes Convert.ToInt32 throw.
                            intNote = Convert.ToInt32(myReader[26].ToString());

                            // The reader is closed before the connection, which this connection
                            // needs before it can be closed.
                            myReader.Close();
                            myReader.Dispose();

                            ExnpConnection.Close();
                            // Cleared only when all 27 columns were read without error.
                            exnpValueChanged = false;

                            break;
                        default:
                            {
                                // Raised before any connection is made, so an unknown repository
                                // type costs no database call.
                                throw new ApplicationException(
                                    "Load properties failed: Method " + exnpsysRepositoryType.ToString() + " not recognized as valid.")
                                      {
                                          Source = "System"
                                      };
                            }
                    }
                }
                catch (System.Exception ex)
                {
                    // Failure clean-up mirrors Save: the connection and command are disposed, then
                    // the error is raised again with a Load prefix.
                    if (ExnpConnection != null)
                        ExnpConnection.Dispose();

                    if (ExnpCommand != null)
                        ExnpCommand.Dispose();

                    // A missing row, a NULL flag column or a bad connection string all end here as
                    // an ApplicationException that carries only the inner message.
                    throw new ApplicationException("Load properties failed:" + ex.Message)
                              {
                                  Source = "System"
                              };
                }
            }

            #endregion

            #region UIRelated PUBLIC methods

            /// <summary>
            /// Set editors for particular service type in the propertygrid
            /// </summary>
            public void AdjustEditors(PropertyGridControl DisplayPropertyGrid)
            {
                // Each section below repeats one search: walk the top-level rows (the categories)
                // and their direct children until a child's FieldName equals the property name,
                // then give that row its editor. Only one level of children is checked, and a
                // property with no section here, such as DisplayID or APMaximumFee, keeps the
                // grid's default editor. The method is meant to run after the grid has built its
                // rows for this object.
                bool EditorFound = false;
                int iChild = 0;
                int iBand = 0;


                //############# ADD EDITOR FOR DESCRIPTION - TextEdit ###############

                EditorFound = false;
                // The counters are reset before each search so that every property is looked for
                // from the first category.
                iChild = 0;
                iBand = 0;

                // The loop ends when the rows run out or when the editor has been placed; the &
                // operator evaluates both sides, and both are cheap checks.
                for (iBand = 0; ((iBand < DisplayPropertyGrid.Rows.Count) & !(EditorFound)); iBand++)
                {
                    for (iChild = 0; ((iChild < DisplayPropertyGrid.Rows[iBand].ChildRows.Count) & !(EditorFound)); iChild++)
                    {
                        // The match is on the exact property name as a string, so renaming a
                        // property means changing this literal too, or the row silently keeps its
                        // default editor.
                        if (DisplayPropertyGrid.Rows[iBand].ChildRows[iChild].Properties.FieldName == "Description")
                        {
                            // A mask type of None means free text, and BeepOnError only applies to
                            // masks that can reject input.
                            DescriptionTextEdit.Properties.Mask.BeepOnError = true;
                            DescriptionTextEdit.Properties.Mask.EditMask = "";
                            DescriptionTextEdit.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.None;

                            // RowEdit makes the grid use this repository item when this row is
                            // edited.
                            DisplayPropertyGrid.Rows[iBand].ChildRows[iChild].Properties.RowEdit =
                                DescriptionTextEdit;
                            EditorFound = true;
                        }
                    }
                }


                //############# ADD EDITOR FOR RushEnabled - CheckEdit ###############

                RushEnabledCheckEdit.AutoHeight = false;
                
                // Same search, now for the rush flag's check box.
                EditorFound = false;
                iChild = 0;
                iBand = 0;

                for (iBand = 0; ((iBand < DisplayPropertyGrid.Rows.Count) & !(EditorFound)); iBand++)
                {
                    for (iChild = 0; ((iChild < DisplayPropertyGrid.Rows[iBand].ChildRows.Count) & !(EditorFound)); iChild++)
                    {
                        if (DisplayPropertyGrid.Rows[iBand].ChildRows[iChild].Properties.FieldName == "RushEnabled")
                        {
                            DisplayPropertyGrid.Rows[iBand].ChildRows[iChild].Properties.RowEdit =
                                RushEnabledCheckEdit;
                            EditorFound = true;
                        }
                    }
                }

                //############# ADD EDITOR FOR WeightFactor - TextEdit ###############

                EditorFound = false;
                // Same search for WeightFactor.
                iChild = 0;
                iBand = 0;

                for (iBand = 0; ((iBand < DisplayPropertyGrid.Rows.Count) & !(EditorFound)); iBand++)
                {
                    for (iChild = 0; ((iChild < DisplayPropertyGrid.Rows[iBand].ChildRows.Count) & !(EditorFound)); iChild++)
                    {
                        if (DisplayPropertyGrid.Rows[iBand].ChildRows[iChild].Properties.FieldName == "WeightFactor")
                        {
                            WeightFactorTextEdit.Properties.Mask.BeepOnError = true;
                            // The "n" mask accepts numbers in the current culture's number format
                            // but does not enforce a range.
                            WeightFactorTextEdit.Properties.Mask.EditMask = "n";
                            WeightFactorTextEdit.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;

                            DisplayPropertyGrid.Rows[iBand].ChildRows[iChild].Properties.RowEdit =
                                WeightFactorTextEdit;
                            EditorFound = true;
                        }
                    }
                }

                //############# ADD EDITOR FOR EstimatedCost - TextEdit ###############

                EditorFound = false;
                // Same search for EstimatedCost.
                iChild = 0;
                iBand = 0;

                for (iBand = 0; ((iBand < DisplayPropertyGrid.Rows.Count) & !(EditorFound)); iBand++)
                {
                    for (iChild = 0; ((iChild < DisplayPropertyGrid.Rows[iBand].ChildRows.Count) & !(EditorFound)); iChild++)
                    {
                        if (DisplayPropertyGrid.Rows[iBand].ChildRows[iChild].Properties.FieldName == "EstimatedCost")
                        {
                            EstimatedCostTextEdit.Properties.Mask.BeepOnError = true;
                            // The "c" mask accepts a currency amount in the current culture's
                            // format.
                            EstimatedCostTextEdit.Properties.Mask.EditMask = "c";
                            EstimatedCostTextEdit.Properties.Mask.MaskType =
                                DevExpress.XtraEditors.Mask.MaskType.Numeric;

                            DisplayPropertyGrid.Rows[iBand].ChildRows[iChild].Properties.RowEdit =
                                EstimatedCostTextEdit;
                            EditorFound = true;
                        }
                    }
                }

                //############# ADD EDITOR FOR Nomenclature - LookUpEdit ###############

                NomenclatureLookUpEdit.AutoHeight = false;
                // The lookup list is queried before the search, so this query runs even when the
                // grid has no Nomenclature row; the language ID is added to the query as text.
                NomenclatureDataTable = SQLLookUpEditValues(MSSQLConnectionString, "select HDRDisplayID,Description,ExtDescription from BAM_Setup_Nomenclature_HDR where LanguageID2 = " + BAMControlEnvironment.LanguageID);

                NomenclatureLookUpEdit.DataSource = NomenclatureDataTable;
                NomenclatureLookUpEdit.Name = "Nomenclature";

                EditorFound = false;
                iChild = 0;
                iBand = 0;

                for (iBand = 0; ((iBand < DisplayPropertyGrid.Rows.Count) & !(EditorFound)); iBand++)
                {
                    for (iChild = 0; ((iChild < DisplayPropertyGrid.Rows[iBand].ChildRows.Count) & !(EditorFound)); iChild++)
                    {
                        if (DisplayPropertyGrid.Rows[iBand].ChildRows[iChild].Properties.FieldName == "Nomenclature")
                        {
                            // A table filled by a data adapter has captions equal to its column
                            // names, so Description becomes the text shown and HDRDisplayID the
                            // value stored.
                            NomenclatureLookUpEdit.DisplayMember = NomenclatureDataTable.Columns[1].Caption;
                            NomenclatureLookUpEdit.ValueMember = NomenclatureDataTable.Columns[0].Caption;
                            // DisableTextEditor stops typing in the box, so a value can only be
                            // picked from the list.
                            NomenclatureLookUpEdit.TextEditStyle =
                                DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;

                            DisplayPropertyGrid.Rows[iBand].ChildRows[iChild].Properties.RowEdit =
                                NomenclatureLookUpEdit;
                            EditorFound = true;
                        }
                    }
                }

                //############# ADD EDITOR FOR Provider - LookUpEdit ###############

                ProviderLookUpEdit.AutoHeight = false;
                // Provider choices are the component rows of type 44 in the current language, with
                // DisplayID as the value.
                ProviderDataTable = SQLLookUpEditValues(MSSQLConnectionString, "select DisplayID,Description,ExtDescription from BAM_Setup_DualID_Component where Type = 44 and LanguageID2 =" + BAMControlEnvironment.LanguageID);

                ProviderLookUpEdit.DataSource = ProviderDataTable;
                ProviderLookUpEdit.Name = "Provider";

                EditorFound = false;
                iChild = 0;
                iBand = 0;

                for (iBand = 0; ((iBand < DisplayPropertyGrid.Rows.Count) & !(EditorFound)); iBand++)
                {
                    for (iChild = 0; ((iChild < DisplayPropertyGrid.Rows[iBand].ChildRows.Count) & !(EditorFound)); iChild++)
                    {
                        if (DisplayPropertyGrid.Rows[iBand].ChildRows[iChild].Properties.FieldName == "Provider")
                        {
                            // The same caption-based binding as for Nomenclature: column 1 is
                            // shown and column 0 is stored.
                            ProviderLookUpEdit.DisplayMember = ProviderDataTable.Columns[1].Caption;
                            ProviderLookUpEdit.ValueMember = ProviderDataTable.Columns[0].Caption;
                            ProviderLookUpEdit.TextEditStyle =
                                DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;

                            DisplayPropertyGrid.Rows[iBand].ChildRows[iChild].Properties.RowEdit = ProviderLookUpEdit;
                            EditorFound = true;
                        }
                    }
                }

                //############# ADD EDITOR FOR RequiresApproval - CheckEdit ###############

                RequiresApprovalCheckEdit.AutoHeight = false;

                // Same search for RequiresApproval.
                EditorFound = false;
                iChild = 0;
                iBand = 0;

                for (iBand = 0; ((iBand < DisplayPropertyGrid.Rows.Count) & !(EditorFound)); iBand++)
                {
                    for (iChild = 0; ((iChild < DisplayPropertyGrid.Rows[iBand].ChildRows.Count) & !(EditorFound)); iChild++)
                    {
                        if (DisplayPropertyGrid.Rows[iBand].ChildRows[iChild].Properties.FieldName ==
                            "RequiresApproval")
                        {
                            DisplayPropertyGrid.Rows[iBand].ChildRows[iChild].Properties.RowEdit =
                                RequiresApprovalCheckEdit;
                            EditorFound = true;
                        }
                    }
                }

                //############# ADD EDITOR FOR ServiceFlipEnabled - CheckEdit ###############

                ServiceFlipEnabledCheckEdit.AutoHeight = false;

                // Same search for ServiceFlipEnabled.
                EditorFound = false;
                iChild = 0;
                iBand = 0;

                for (iBand = 0; ((iBand < DisplayPropertyGrid.Rows.Count) & !(EditorFound)); iBand++)
                {
                    for (iChild = 0; ((iChild < DisplayPropertyGrid.Rows[iBand].ChildRows.Count) & !(EditorFound)); iChild++)
                    {
                        if (DisplayPropertyGrid.Rows[iBand].ChildRows[iChild].Properties.FieldName ==
                            "ServiceFlipEnabled")
                        {
                            DisplayPropertyGrid.Rows[iBand].ChildRows[iChild].Properties.RowEdit =
                                ServiceFlipEnabledCheckEdit;
                            EditorFound = true;
                        }
                    }
                }

                //############# ADD EDITOR FOR ClosingCodesRequired - CheckEdit ###############

                ClosingCodesRequiredCheckEdit.AutoHeight = false;

                // Same search for ClosingCodesRequired.
                EditorFound = false;
                iChild = 0;
                iBand = 0;

                for (iBand = 0; ((iBand < DisplayPropertyGrid.Rows.Count) & !(EditorFound)); iBand++)
                {
                    for (iChild = 0; ((iChild < DisplayPropertyGrid.Rows[iBand].ChildRows.Count) & !(EditorFound)); iChild++)
                    {
                        if (DisplayPropertyGrid.Rows[iBand].ChildRows[iChild].Properties.FieldName ==
                            "ClosingCodesRequired")
                        {
                            DisplayPropertyGrid.Rows[iBand].ChildRows[iChild].Properties.RowEdit =
                                ClosingCodesRequiredCheckEdit;
                            EditorFound = true;
                        }
                    }
                }

                //############# ADD EDITOR FOR TelephonicOnly - CheckEdit ###############

                TelephonicOnlyCheckEdit.AutoHeight = false;

                // Same search for TelephonicOnly.
                EditorFound = false;
                iChild = 0;
                iBand = 0;

                for (iBand = 0; ((iBand < DisplayPropertyGrid.Rows.Count) & !(EditorFound)); iBand++)
                {
                    for (iChild = 0; ((iChild < DisplayPropertyGrid.Rows[iBand].ChildRows.Count) & !(EditorFound)); iChild++)
                    {
                        if (DisplayPropertyGrid.Rows[iBand].ChildRows[iChild].Properties.FieldName == "TelephonicOnly")
                        {
                            DisplayPropertyGrid.Rows[iBand].ChildRows[iChild].Properties.RowEdit =
                                TelephonicOnlyCheckEdit;
                            EditorFound = true;
                        }
                    }
                }

                //############# ADD EDITOR FOR QuickEntry - CheckEdit ###############

                QuickEntryCheckEdit.AutoHeight = false;

                // Same search for QuickEntry.
                EditorFound = false;
                iChild = 0;
                iBand = 0;

                for (iBand = 0; ((iBand < DisplayPropertyGrid.Rows.Count) & !(EditorFound)); iBand++)
                {
                    for (iChild = 0; ((iChild < DisplayPropertyGrid.Rows[iBand].ChildRows.Count) & !(EditorFound)); iChild++)
                    {
                        if (DisplayPropertyGrid.Rows[iBand].ChildRows[iChild].Properties.FieldName == "QuickEntry")
                        {
                            DisplayPropertyGrid.Rows[iBand].ChildRows[iChild].Properties.RowEdit = QuickEntryCheckEdit;
                            EditorFound = true;
                        }
                    }
                }

                //############# ADD EDITOR FOR WhiteLabel - CheckEdit ###############

                WhiteLabelCheckEdit.AutoHeight = false;

                // Same search for the WhiteLabel row.
                EditorFound = false;
                iChild = 0;
                iBand = 0;

                for (iBand = 0; ((iBand < DisplayPropertyGrid.Rows.Count) & !(EditorFound)); iBand++)
                {
                    for (iChild = 0; ((iChild < DisplayPropertyGrid.Rows[iBand].ChildRows.Count) & !(EditorFound)); iChild++)
                    {
                        if (DisplayPropertyGrid.Rows[iBand].ChildRows[iChild].Properties.FieldName == "WhiteLabel")
                        {
                            DisplayPropertyGrid.Rows[iBand].ChildRows[iChild].Properties.RowEdit = WhiteLabelCheckEdit;
                            EditorFound = true;
                        }
                    }
                }

                //############# ADD EDITOR FOR DocumentClassification - LookUpEdit ###############

                DocumentClassificationLookUpEdit.AutoHeight = false;
                // select * leaves the column order to the table definition, so which columns are
                // shown and stored below depends on that layout.
                DocumentClassificationDataTable = SQLLookUpEditValues(MSSQLConnectionString, "select * from dbo.BAM_Setup_TripleID_HDR where Type = 2 and LanguageID2 = " + BAMControlEnvironment.LanguageID);

                DocumentClassificationLookUpEdit.DataSource = DocumentClassificationDataTable;
                DocumentClassificationLookUpEdit.Name = "DocumentClassification";

                EditorFound = false;
                iChild = 0;
                iBand = 0;

                for (iBand = 0; ((iBand < DisplayPropertyGrid.Rows.Count) & !(EditorFound)); iBand++)
                {
                    for (iChild = 0; ((iChild < DisplayPropertyGrid.Rows[iBand].ChildRows.Count) & !(EditorFound)); iChild++)
                    {
                        if (DisplayPropertyGrid.Rows[iBand].ChildRows[iChild].Properties.FieldName ==
                            "DocumentClassification")
                        {
                            // Shows the table's second column and stores its first, whatever those
                            // columns are.
                            DocumentClassificationLookUpEdit.DisplayMember =
                                DocumentClassificationDataTable.Columns[1].Caption;
                            DocumentClassificationLookUpEdit.ValueMember =
                                DocumentClassificationDataTable.Columns[0].Caption;
                            DocumentClassificationLookUpEdit.TextEditStyle =
                                DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;

                            DisplayPropertyGrid.Rows[iBand].ChildRows[iChild].Properties.RowEdit =
                                DocumentClassificationLookUpEdit;
                            EditorFound = true;
                        }
                    }
                }

                //############# ADD EDITOR FOR Standard - LookUpEdit ###############

                StandardLookUpEdit.AutoHeight = false;
                // Standard and Rush list the same TAT headers, but each gets its own query and
                // table.
                StandardDataTable = SQLLookUpEditValues(MSSQLConnectionString, "select HDRDisplayID,Description,ExtDescription from  dbo.BAM_Setup_TAT_HDR where LanguageID2 = " + BAMControlEnvironment.LanguageID);

                StandardLookUpEdit.DataSource = StandardDataTable;
                StandardLookUpEdit.Name = "Standard";

                EditorFound = false;
                iChild = 0;
                iBand = 0;

                for (iBand = 0; ((iBand < DisplayPropertyGrid.Rows.Count) & !(EditorFound)); iBand++)
                {
                    for (iChild = 0; ((iChild < DisplayPropertyGrid.Rows[iBand].ChildRows.Count) & !(EditorFound)); iChild++)
                    {
                        if (DisplayPropertyGrid.Rows[iBand].ChildRows[iChild].Properties.FieldName == "Standard")
                        {
                            // Column 1 is shown and HDRDisplayID is stored; a loaded value of "-1"
                            // matches no row in this list.
                            StandardLookUpEdit.DisplayMember = StandardDataTable.Columns[1].Caption;
                            StandardLookUpEdit.ValueMember = StandardDataTable.Columns[0].Caption;
                            StandardLookUpEdit.TextEditStyle =
                                DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;

                            DisplayPropertyGrid.Rows[iBand].ChildRows[iChild].Properties.RowEdit = StandardLookUpEdit;
                            EditorFound = true;
                        }
                    }
                }

                //############# ADD EDITOR FOR Rush - LookUpEdit ###############

                RushLookUpEdit.AutoHeight = false;
                // Second run of the TAT header query, this time for the rush lookup.
                RushDataTable = SQLLookUpEditValues(MSSQLConnectionString, "select HDRDisplayID,Description,ExtDescription from  dbo.BAM_Setup_TAT_HDR where LanguageID2 = " + BAMControlEnvironment.LanguageID);

                RushLookUpEdit.DataSource = RushDataTable;
                RushLookUpEdit.Name = "Rush";

                EditorFound = false;
                iChild = 0;
                iBand = 0;

                for (iBand = 0; ((iBand < DisplayPropertyGrid.Rows.Count) & !(EditorFound)); iBand++)
                {
                    for (iChild = 0; ((iChild < DisplayPropertyGrid.Rows[iBand].ChildRows.Count) & !(EditorFound)); iChild++)
                    {
                        if (DisplayPropertyGrid.Rows[iBand].ChildRows[iChild].Properties.FieldName == "Rush")
                        {
                            // Bound the same way as the standard lookup.
                            RushLookUpEdit.DisplayMember = RushDataTable.Columns[1].Caption;
                            RushLookUpEdit.ValueMember = RushDataTable.Columns[0].Caption;
                            RushLookUpEdit.TextEditStyle =
                                DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;

                            DisplayPropertyGrid.Rows[iBand].ChildRows[iChild].Properties.RowEdit = RushLookUpEdit;
                            EditorFound = true;
                        }
                    }
                }

                //############# ADD EDITOR FOR APFlatRateEnabled - CheckEdit ###############

                APFlatRateEnabledCheckEdit.AutoHeight = false;

                // Same search for APFlatRateEnabled.
                EditorFound = false;
                iChild = 0;
                iBand = 0;

                for (iBand = 0; ((iBand < DisplayPropertyGrid.Rows.Count) & !(EditorFound)); iBand++)
                {
                    for (iChild = 0; ((iChild < DisplayPropertyGrid.Rows[iBand].ChildRows.Count) & !(EditorFound)); iChild++)
                    {
                        if (DisplayPropertyGrid.Rows[iBand].ChildRows[iChild].Properties.FieldName ==
                            "APFlatRateEnabled")
                        {
                            DisplayPropertyGrid.Rows[iBand].ChildRows[iChild].Properties.RowEdit =
                                APFlatRateEnabledCheckEdit;
                            EditorFound = true;
                        }
                    }
                }

                //############# ADD EDITOR FOR APDetailedBilling - CheckEdit ###############

                APDetailedBillingCheckEdit.AutoHeight = false;

                // Same search for APDetailedBilling.
                EditorFound = false;
                iChild = 0;
                iBand = 0;

                for (iBand = 0; ((iBand < DisplayPropertyGrid.Rows.Count) & !(EditorFound)); iBand++)
                {
                    for (iChild = 0; ((iChild < DisplayPropertyGrid.Rows[iBand].ChildRows.Count) & !(EditorFound)); iChild++)
                    {
                        if (DisplayPropertyGrid.Rows[iBand].ChildRows[iChild].Properties.FieldName ==
                            "APDetailedBilling")
                        {
                            DisplayPropertyGrid.Rows[iBand].ChildRows[iChild].Properties.RowEdit =
                                APDetailedBillingCheckEdit;
                            EditorFound = true;
                        }
                    }
                }

                //############# ADD EDITOR FOR APNegotiableRate - CheckEdit ###############

                APNegotiableRateCheckEdit.AutoHeight = false;

                // Same search for APNegotiableRate.
                EditorFound = false;
                iChild = 0;
                iBand = 0;

                for (iBand = 0; ((iBand < DisplayPropertyGrid.Rows.Count) & !(EditorFound)); iBand++)
                {
                    for (iChild = 0; ((iChild < DisplayPropertyGrid.Rows[iBand].ChildRows.Count) & !(EditorFound)); iChild++)
                    {
                        if (DisplayPropertyGrid.Rows[iBand].ChildRows[iChild].Properties.FieldName ==
                            "APNegotiableRate")
                        {
                            DisplayPropertyGrid.Rows[iBand].ChildRows[iChild].Properties.RowEdit =
                                APNegotiableRateCheckEdit;
                            EditorFound = true;
                        }
                    }
                }

                //############# ADD EDITOR FOR APFlipService - LookUpEdit ###############

                APFlipServiceLookUpEdit.AutoHeight = false;
                // Lists every service header in the current language as a flip target, with
                // HDRDisplayID as the stored value.
                APFlipServiceDataTable = SQLLookUpEditValues(MSSQLConnectionString, "select HDRDisplayID,Description,ExtDescription from  BAM_Setup_Service_HDR where LanguageID2 = " + BAMControlEnvironment.LanguageID);

                APFlipServiceLookUpEdit.DataSource = APFlipServiceDataTable;
                APFlipServiceLookUpEdit.Name = "APFlipService";

                EditorFound = false;
                iChild = 0;
                iBand = 0;

                for (iBand = 0; ((iBand < DisplayPropertyGrid.Rows.Count) & !(EditorFound)); iBand++)
                {
                    for (iChild = 0; ((iChild < DisplayPropertyGrid.Rows[iBand].ChildRows.Count) & !(EditorFound)); iChild++)
                    {
                        if (DisplayPropertyGrid.Rows[iBand].ChildRows[iChild].Properties.FieldName == "APFlipService")
                        {
                            // Bound the same way as the other lookups: column 1 is shown and
                            // column 0 is stored.
                            APFlipServiceLookUpEdit.DisplayMember = APFlipServiceDataTable.Columns[1].Caption;
                            APFlipServiceLookUpEdit.ValueMember = APFlipServiceDataTable.Columns[0].Caption;
                            APFlipServiceLookUpEdit.TextEditStyle =
                                DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;

                            DisplayPropertyGrid.Rows[iBand].ChildRows[iChild].Properties.RowEdit =
                                APFlipServiceLookUpEdit;
                            EditorFound = true;
                        }
                    }
                }

                //############# ADD EDITOR FOR ARFlatRateEnabled - CheckEdit ###############

                ARFlatRateEnabledCheckEdit.AutoHeight = false;

                // Same search for ARFlatRateEnabled.
                EditorFound = false;
                iChild = 0;
                iBand = 0;

                for (iBand = 0; ((iBand < DisplayPropertyGrid.Rows.Count) & !(EditorFound)); iBand++)
                {
                    for (iChild = 0; ((iChild < DisplayPropertyGrid.Rows[iBand].ChildRows.Count) & !(EditorFound)); iChild++)
                    {
                        if (DisplayPropertyGrid.Rows[iBand].ChildRows[iChild].Properties.FieldName ==
                            "ARFlatRateEnabled")
                        {
                            DisplayPropertyGrid.Rows[iBand].ChildRows[iChild].Properties.RowEdit =
                                ARFlatRateEnabledCheckEdit;
                            EditorFound = true;
                        }
                    }
                }

                //############# ADD EDITOR FOR ARDetailedBilling - CheckEdit ###############

                ARDetailedBillingCheckEdit.AutoHeight = false;

                // Same search for ARDetailedBilling.
                EditorFound = false;
                iChild = 0;
                iBand = 0;

                for (iBand = 0; ((iBand < DisplayPropertyGrid.Rows.Count) & !(EditorFound)); iBand++)
                {
                    for (iChild = 0; ((iChild < DisplayPropertyGrid.Rows[iBand].ChildRows.Count) & !(EditorFound)); iChild++)
                    {
                        if (DisplayPropertyGrid.Rows[iBand].ChildRows[iChild].Properties.FieldName ==
                            "ARDetailedBilling")
                        {
                            DisplayPropertyGrid.Rows[iBand].ChildRows[iChild].Properties.RowEdit =
                                ARDetailedBillingCheckEdit;
                            EditorFound = true;
                        }
                    }
                }

                //############# ADD EDITOR FOR ARNegotiableRate - CheckEdit ###############

                ARNegotiableRateCheckEdit.AutoHeight = false;

                // Same search for ARNegotiableRate.
                EditorFound = false;
                iChild = 0;
                iBand = 0;

                for (iBand = 0; ((iBand < DisplayPropertyGrid.Rows.Count) & !(EditorFound)); iBand++)
                {
                    for (iChild = 0; ((iChild < DisplayPropertyGrid.Rows[iBand].ChildRows.Count) & !(EditorFound)); iChild++)
                    {
                        if (DisplayPropertyGrid.Rows[iBand].ChildRows[iChild].Properties.FieldName ==
                            "ARNegotiableRate")
                        {
                            DisplayPropertyGrid.Rows[iBand].ChildRows[iChild].Properties.RowEdit =
                                ARNegotiableRateCheckEdit;
                            EditorFound = true;
                        }
                    }
                }

                //############# ADD EDITOR FOR ARContingency - CheckEdit ###############

                ARContingencyCheckEdit.AutoHeight = false;

                // Same search for ARContingency.
                EditorFound = false;
                iChild = 0;
                iBand = 0;

                for (iBand = 0; ((iBand < DisplayPropertyGrid.Rows.Count) & !(EditorFound)); iBand++)
                {
                    for (iChild = 0; ((iChild < DisplayPropertyGrid.Rows[iBand].ChildRows.Count) & !(EditorFound)); iChild++)
                    {
                        if (DisplayPropertyGrid.Rows[iBand].ChildRows[iChild].Properties.FieldName == "ARContingency")
                        {
                            DisplayPropertyGrid.Rows[iBand].ChildRows[iChild].Properties.RowEdit = ARContingencyCheckEdit;
                            EditorFound = true;
                        }
                    }
                }

                //############# ADD EDITOR FOR IsActive - CheckEdit ###############

                IsActiveCheckEdit.AutoHeight = false;

                // Last search: the IsActive check box.
                EditorFound = false;
                iChild = 0;
                iBand = 0;

                for (iBand = 0; ((iBand < DisplayPropertyGrid.Rows.Count) & !(EditorFound)); iBand++)
                {
                    for (iChild = 0; ((iChild < DisplayPropertyGrid.Rows[iBand].ChildRows.Count) & !(EditorFound)); iChild++)
                    {
                        if (DisplayPropertyGrid.Rows[iBand].ChildRows[iChild].Properties.FieldName == "IsActive")
                        {
                            DisplayPropertyGrid.Rows[iBand].ChildRows[iChild].Properties.RowEdit = IsActiveCheckEdit;
                            EditorFound = true;
                        }
                    }
                }
            }

            #endregion

            #region PRIVATE, PROTECTED, INTERNAL methods

            /// <summary>
            /// Builds a table with one string column per property, named after the properties and
            /// mostly in their order, with IsActive placed after Note. The table is stored in
            /// dtEntries and replaces any table built earlier.
            /// </summary>
            private void CreateTable()
            {
                dtEntries = new DataTable();
                dtEntries.Columns.Add("DisplayID", typeof (string));
                dtEntries.Columns.Add("Description", typeof (string));
                dtEntries.Columns.Add("RushEnabled", typeof (string));
                dtEntries.Columns.Add("WeightFactor", typeof (string));
                dtEntries.Columns.Add("EstimatedCost", typeof (string));
                dtEntries.Columns.Add("Nomenclature", typeof (string));
                dtEntries.Columns.Add("Provider", typeof (string));
                dtEntries.Columns.Add("RequiresApproval", typeof (string));
                dtEntries.Columns.Add("ServiceFlipEnabled", typeof (string));
                dtEntries.Columns.Add("ClosingCodesRequired", typeof (string));
                dtEntries.Columns.Add("TelephonicOnly", typeof (string));
                dtEntries.Columns.Add("QuickEntry", typeof (string));
                dtEntries.Columns.Add("WhiteLabel", typeof (string));
                dtEntries.Columns.Add("DocumentClassification", typeof (string));
                dtEntries.Columns.Add("Standard", typeof (string));
                dtEntries.Columns.Add("Rush", typeof (string));
                dtEntries.Columns.Add("APFlatRateEnabled", typeof (string));
                dtEntries.Columns.Add("APDetailedBilling", typeof (string));
                dtEntries.Columns.Add("APNegotiableRate", typeof (string));
                dtEntries.Columns.Add("APMaximumFee", typeof (string));
                dtEntries.Columns.Add("APFlipService", typeof (string));
                dtEntries.Columns.Add("ARFlatRateEnabled", typeof (string));
                dtEntries.Columns.Add("ARDetailedBilling", typeof (string));
                dtEntries.Columns.Add("ARNegotiableRate", typeof (string));
                dtEntries.Columns.Add("ARContingency", typeof (string));
                dtEntries.Columns.Add("Note", typeof (string));
                dtEntries.Columns.Add("IsActive", typeof (string));
                dtEntries.Columns.Add("ServiceID", typeof (string));
                dtEntries.Columns.Add("Name", typeof (string));
                dtEntries.Columns.Add("TableName", typeof (string));
                dtEntries.Columns.Add("UpdateMapping", typeof (string));
                dtEntries.Columns.Add("LoadParam", typeof (string));
                dtEntries.Columns.Add("InsertFields", typeof (string));
                dtEntries.Columns.Add("InsertValues", typeof (string));
            }

            /// <summary>
            /// Runs a query and returns its first column as a list of strings, one per row in
            /// reader order; an empty result gives an empty list.
            /// </summary>
            private List<string> SQLDropDownValues(string ConenctionString, string CommandString)
            {
                //Load Items in ComboBox

                List<string> Report = new List<string>();

                // Kept outside the try block so the catch block can dispose the connection on
                // failure.
                SqlConnection SqlCon = null;
                try
                {
                    SqlCon = new SqlConnection(ConenctionString);
                    SqlCon.Open();
                    SqlCommand cmd = SqlCon.CreateCommand();
                    cmd.CommandText = CommandString;
                    // The reader walks the rows forward only, and each row is read in the loop
                    // below.
                    SqlDataReader rdr = cmd.ExecuteReader();

                    while (rdr.Read())
                    {
                        // The direct cast needs the first column to be a string; a NULL or a
                        // non-text value throws InvalidCastException, which goes to the catch.
                        Report.Add((string) rdr[0]);
                    }
                    rdr.Close();
                    // The reader is closed before the connection; the list is complete at this
                    // point.
                    SqlCon.Close();

                    return Report;
                }
                catch (System.Exception exp)
                {
                    if (SqlCon != null)
                        SqlCon.Dispose();

                    // The same exception object is raised again after the connection is disposed;
                    // written as throw exp, its stack trace now starts in this method.
                    throw exp;
                }
            }

            /// <summary>
            /// Runs a query through a data adapter and returns the first result table. Callers use
            /// it as a lookup source, binding column 0 as the value and column 1 as the text.
            /// </summary>
            private DataTable SQLLookUpEditValues(string ConenctionString, string CommandString)
            {
                //Load Items in LookUpEdit

                DataSet datSet = new DataSet();

                // Declared outside the try block so the catch block can dispose the connection.
                SqlConnection SqlCon = null;
                SqlDataAdapter datAdapt = null;
                SqlCommand SqlCmd = null;

                try
                {
                    SqlCon = new SqlConnection(ConenctionString);
                    // The connection is opened before Fill, so the adapter leaves it open and the
                    // explicit Close below is what closes it.
                    SqlCon.Open();

                    //define command object
                    SqlCmd = SqlCon.CreateCommand();
                    SqlCmd.CommandText = CommandString;

                    //define DataAdapter
                    datAdapt = new SqlDataAdapter(SqlCmd);

                    datSet.Clear();
                    // Fill builds a table whose columns match the query's result columns; a query
                    // that returns no rows still gives a table with those columns.
                    datAdapt.Fill(datSet);

                    SqlCon.Close();

                    // Tables[0] is the first result set; the table stays part of the local DataSet
                    // that created it.
                    return datSet.Tables[0];
                }
                catch (System.Exception exp)
                {
                    if (SqlCon != null)
                        SqlCon.Dispose();

                    // Raised again after the connection is disposed, so AdjustEditors stops at the
                    // first lookup query that fails and later rows keep their old editors.
                    throw exp;
                }
            }

            #endregion
        }

    }
