/*
 * Holds the editable settings of one service record, shows them in a DevExpress property grid and
 * saves or loads them from SQL Server. Each public property is backed by a private field, and
 * every setter raises exnpValueChanged so the host can tell that an edit is pending. Load reads
 * one row of the configured table into those fields by column position. Save first counts rows
 * with the same HDRDisplayID and then runs either an UPDATE or an INSERT built from the
 * caller-supplied UpdateMapping, InsertFields and InsertValues strings. AdjustEditors finds each
 * property's row in a PropertyGridControl and gives it a check box, masked text box or
 * database-filled lookup. MSSQLConnectionString and BAMControlEnvironment must be set before Load
 * or AdjustEditors run, because both use the connection and the environment's LanguageID.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections.Generic;
using System.ComponentModel;

using DevExpress.XtraVerticalGrid;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.Mask;
using DevExpress.XtraEditors.Controls;


namespace GardeZo
{
    /// <summary>
    /// The public properties below double as the grid's data: their Description, Category and
    /// Browsable attributes decide the label, the group and whether a row appears at all, and their
    /// names are the FieldName strings AdjustEditors searches for.
    /// </summary>
    public class FR_BAMServiceProperties
    {
        #region Local Members

        /// <summary>
        /// Key of the record: Save and Load both filter on HDRDisplayID equal to this value, so it
        /// must be set through AfficherID before either is called, unless Load(true) is used.
        /// </summary>
        int intDisplayID = 0;
        Boolean blIsActive = false;
        Boolean blRushEnabled = false;
        String strWeightFactor = "";
        public String exnpsysRepositoryDetails1 = "";
        public String exnpsysRepositoryDetails2 = "";
        public String exnpsysRepositoryDetails3 = "";
        /// <summary>
        /// Set to true by every property setter, even when the new value equals the old one. It is
        /// cleared only at the end of a successful Save or Load, so after a failed call it keeps
        /// its earlier state.
        /// </summary>
        public Boolean exnpValueChanged = false;
        string strDescription = "";

        /// <summary>
        /// Replaced with a new, empty table by CreateTable each time that method runs.
        /// </summary>
        DataTable dtEntries;
        DataColumn myColumn;
        DataRow myRow;
        public AdminConsoleCE BAMControlEnvironment; // will be initialized at main loop level

        /// <summary>
        /// Used as-is for the Save and Load connections and for every lookup query that
        /// AdjustEditors runs.
        /// </summary>
        public string MSSQLConnectionString = "";
        /// <summary>
        /// Selects the storage back end. Save and Load accept only 2 (SQL Server), and any other
        /// value makes them throw an ApplicationException.
        /// </summary>
        public int exnpsysRepositoryType = 2;

        #endregion


        #region Update Editor depending on the context

        /// <summary>
        /// The editor objects are created once per instance and handed to grid rows by
        /// AdjustEditors, so calling it again reconfigures and reassigns the same objects instead
        /// of creating new ones.
        /// </summary>
        RepositoryItemTextEdit DescriptionTextEdit = new RepositoryItemTextEdit();

        RepositoryItemCheckEdit RushEnabledCheckEdit = new RepositoryItemCheckEdit();

        string strEstimatedCost = "";
        RepositoryItemTextEdit EstimatedCostTextEdit = new RepositoryItemTextEdit();
        RepositoryItemTextEdit WeightFactorTextEdit = new RepositoryItemTextEdit();

        /// <summary>
        /// Each lookup gets its own DataTable field, which AdjustEditors replaces with fresh query
        /// results every time it runs.
        /// </summary>
        DataTable NomenclatureDataTable;
        string strNomenclature = "";
        RepositoryItemLookUpEdit NomenclatureLookUpEdit = new RepositoryItemLookUpEdit();

        DataTable ProviderDataTable;
        string strProvider = "";
        RepositoryItemLookUpEdit ProviderLookUpEdit = new RepositoryItemLookUpEdit();

        Boolean blRequiresApproval = false;
        RepositoryItemCheckEdit RequiresApprovalCheckEdit = new RepositoryItemCheckEdit();

        Boolean blServiceFlipEnabled = false;
        RepositoryItemCheckEdit ServiceFlipEnabledCheckEdit = new RepositoryItemCheckEdit();

        Boolean blClosingCodesRequired = false;
        RepositoryItemCheckEdit ClosingCodesRequiredCheckEdit = new RepositoryItemCheckEdit();

        Boolean blTelephonicOnly = false;
        RepositoryItemCheckEdit TelephonicOnlyCheckEdit = new RepositoryItemCheckEdit();

        Boolean blQuickEntry = false;
        RepositoryItemCheckEdit QuickEntryCheckEdit = new RepositoryItemCheckEdit();

        Boolean blWhiteLabel = false;
        RepositoryItemCheckEdit WhiteLabelCheckEdit = new RepositoryItemCheckEdit();

        DataTable DocumentClassificationDataTable;
        string strDocumentClassification = "";
        RepositoryItemLookUpEdit DocumentClassificationLookUpEdit = new RepositoryItemLookUpEdit();

        DataTable StandardDataTable;
        string strStandard = "";
        RepositoryItemLookUpEdit StandardLookUpEdit = new RepositoryItemLookUpEdit();

        DataTable RushDataTable;
        string strRush = "";
        RepositoryItemLookUpEdit RushLookUpEdit = new RepositoryItemLookUpEdit();

        Boolean blAPFlatRateEnabled = false;
        RepositoryItemCheckEdit APFlatRateEnabledCheckEdit = new RepositoryItemCheckEdit();

        Boolean blAPDetailedBilling = false;
        RepositoryItemCheckEdit APDetailedBillingCheckEdit = new RepositoryItemCheckEdit();

        Boolean blAPNegotiableRate = false;
        RepositoryItemCheckEdit APNegotiableRateCheckEdit = new RepositoryItemCheckEdit();

        /// <summary>
        /// Starts at "0" rather than an empty string, so a new record shows a zero maximum fee
        /// until Load overwrites it with column 20.
        /// </summary>
        string strAPMaximumFee = "0";

        string strAPFlipService = "";
        DataTable APFlipServiceDataTable;
        RepositoryItemLookUpEdit APFlipServiceLookUpEdit = new RepositoryItemLookUpEdit();

        Boolean blARFlatRateEnabled = false;
        RepositoryItemCheckEdit ARFlatRateEnabledCheckEdit = new RepositoryItemCheckEdit();

        Boolean blARDetailedBilling = false;
        RepositoryItemCheckEdit ARDetailedBillingCheckEdit = new RepositoryItemCheckEdit();

        Boolean blARNegotiableRate = false;
        RepositoryItemCheckEdit ARNegotiableRateCheckEdit = new RepositoryItemCheckEdit();

        Boolean blARContingency = false;
        RepositoryItemCheckEdit ARContingencyCheckEdit = new RepositoryItemCheckEdit();

        int intNote = 0;

        RepositoryItemCheckEdit IsActiveCheckEdit = new RepositoryItemCheckEdit();

        int intServiceID = 0;
        string strName = "";

        /// <summary>
        /// Default target table for both the existence check and the UPDATE/INSERT in Save and for
        /// the SELECT in Load. It can be changed through the TableName property.
        /// </summary>
        string strTableName = "BAM_Setup_Service_Detail";
        /// <summary>
        /// Empty by default. Save pastes it right after "set" in the UPDATE, so a caller must fill
        /// it before saving an existing record.
        /// </summary>
        string strUpdateMapping = "";
        /// <summary>
        /// Load reads the result by position, index 0 to 26, in exactly this order: HDRDisplayID is
        /// 0, IsActive is 2, NoteID is 26. Adding, removing or moving a column here shifts every
        /// later index and loads values into the wrong fields.
        /// </summary>
        string strLoadParam = "[HDRDisplayID],[Description],[IsActive],[RushEnabled],[WeightFactor],[EstimatedCost],[Nomenclature],[ProviderID2],[RequiresApproval],[ServiceFlipEnabled],[ClosingCodesRequired],[TelephonicOnly],[QuickEntry],[WhiteLabelEligible],[DocumentClassID3],[StandardTATSchedule],[RushedTATSchedule],[APFlatRateEnabled],[APDtlRateEnabled],[APNegRateEnabled],[MaximumFee],[FlipService],[ARFlatRateEnabled],[ARDtlRateEnabled],[ARNegRateEnabled],[ARContingency],[NoteID]";
        /// <summary>
        /// InsertFields and InsertValues start empty and are pasted into the INSERT Save builds
        /// when no row with this HDRDisplayID exists yet.
        /// </summary>
        string strInsertFields = "";
        string strInsertValues = "";

        #endregion


        #region Getters Setters

        /// <summary>
        /// Writing this property also sets exnpValueChanged, and it changes which row Save and Load
        /// address.
        /// </summary>
        [Description("Index de service / identificateur")]
        [Category("Central")]
        [DefaultValue("")]
        [ReadOnly(false)]
        public Int32 AfficherID
        {
            get { return intDisplayID; }
            set { intDisplayID = value; exnpValueChanged = true; }
        }

        [Description("Nom du service")]
        [Category("Central")]
        [DefaultValue("")]
        [ReadOnly(false)]
        public String Description
        {
            get { return strDescription; }
            set { strDescription = value; exnpValueChanged = true; }
        }

        [Description("Indique si oui ou non un service peut être traité avec urgence")]
        [Category("Central")]
        [DefaultValue("")]
        [ReadOnly(false)]
        public Boolean UrgentActivé
        {
            get { return blRushEnabled; }
            set { blRushEnabled = value; exnpValueChanged = true; }
        }

        /// <summary>
        /// Stored as text even though AdjustEditors gives its row a numeric mask. Load copies
        /// column 4 as text, so whatever the database returns is kept as-is.
        /// </summary>
        [Description("Nombre de 0.5 à 3.0 qui défini la complexité du service comparativement aux autres services et est utilisé pour bien calculer la charge de travail.")]
        [Category("Central")]
        [DefaultValue("")]
        [ReadOnly(false)]
        public String FacteurDePondération
        {
            get { return strWeightFactor; }
            set { strWeightFactor = value; exnpValueChanged = true; }
        }

        /// <summary>
        /// Held as text. AdjustEditors gives this row a currency mask ("c"), and Load fills it from
        /// column 5.
        /// </summary>
        [Description("Indique quelle nomenclature devrait être utilisée pour faire le suivi des activités et le détail de la facture si activé. Actuellement il y a deux identificateurs (DÉFAUT et BCTF)")]
        [Category("Central")]
        [DefaultValue("")]
        [ReadOnly(false)]
        public String EstimationDesCoûts
        {
            get { return strEstimatedCost; }
            set { strEstimatedCost = value; exnpValueChanged = true; }
        }

        /// <summary>
        /// AdjustEditors turns this row into a lookup over BAM_Setup_Nomenclature_HDR whose value
        /// column is HDRDisplayID and whose shown column is Description. Load fills it from column
        /// 6 as text.
        /// </summary>
        [Description("Nomenclature à utiliser pour le suivi des activités")]
        [Category("Central")]
        [DefaultValue("")]
        [ReadOnly(false)]
        public String Nomenclature
        {
            get { return strNomenclature; }
            set { strNomenclature = value; exnpValueChanged = true; }
        }

        /// <summary>
        /// The grid row becomes a lookup over BAM_Setup_DualID_Component rows with Type = 44 in the
        /// current language. Load fills it from column 7 (ProviderID2).
        /// </summary>
        [Description("Indique si oui ou non le service peut être sous-traité au fournisseur externe ( menu déroulant ave les choix suivants : Externe – seul le fournisseur peut fournir le service, Interne – Seuls les consultants de Mivolia peuvent offrir le service et Mixte (fournisseur ou consultant peuvent fournir le service) (NOTE : IDfournisseur2 / 44)")]
        [Category("Central")]
        [DefaultValue("")]
        [ReadOnly(false)]
        public String Fournisseur
        {
            get { return strProvider; }
            set { strProvider = value; exnpValueChanged = true; }
        }

        /// <summary>
        /// The boolean properties from here through the AR group all get a plain check-box editor
        /// in AdjustEditors, and Load fills each with Convert.ToBoolean on the column's text.
        /// </summary>
        [Description("Indique si le service doit être approuvé par le gestionnaire pour s’assurer que le service requis est approprié. (Valeur booléenne vrai/faux). Quand la référence d’origine pour un type de service est inappropriée (situation avec services professionnels) et la référence est retournée à un différent type de service (ex. référé pour une AHT mais plus approprié de faire une ÉVAPR) – ceci n’est pas lié au coût max – voir ci-bas).")]
        [Category("Central")]
        [DefaultValue("")]
        [ReadOnly(false)]
        public Boolean ApprobationRequise
        {
            get { return blRequiresApproval; }
            set { blRequiresApproval = value; exnpValueChanged = true; }
        }

        [Description("Indique si oui ou non service peut être changé (retourné) à un autre service quand le coût max est atteint. (Valeur booléenne vrai/faux) (Actuellement, ceci s’applique seulement au service aux employeurs quand le frais de facturation max est atteint pour l’ACS c’est alors retourné au service de gestion d’invalidité)")]
        [Category("Central")]
        [DefaultValue("")]
        [ReadOnly(false)]
        public Boolean RetournerAutreServiceActivé
        {
            get { return blServiceFlipEnabled; }
            set { blServiceFlipEnabled = value; exnpValueChanged = true; }
        }

        [Description("Contient des indicateurs à savoir si les codes de fermeture devraient être attribués ou non lors de la fermeture du service (vrai/faux booléen) Codes de fermeture actuels seront définis au niveau de l’assureur/employeur (sous l’onglet Transaction)")]
        [Category("Central")]
        [DefaultValue("")]
        [ReadOnly(false)]
        public Boolean CodesDeFermetureRequis
        {
            get { return blClosingCodesRequired; }
            set { blClosingCodesRequired = value; exnpValueChanged = true; }
        }

        [Description("Service téléphonique seulement. (Vrai/faux booléen) VRAI seulement pour les services fournis exclusivement par téléphone (c-à-d. entrevue téléphonique)")]
        [Category("Central")]
        [DefaultValue("")]
        [ReadOnly(false)]
        public Boolean TéléphoniqueSeulement
        {
            get { return blTelephonicOnly; }
            set { blTelephonicOnly = value; exnpValueChanged = true; }
        }

        [Description("Indique si oui ou non le service passe par un cycle complet (FAUX) ou, aprèsl’entrée de facturation enregistrée est faite et fermée (VRAI) (vrai/faux Booléen)")]
        [Category("Central")]
        [DefaultValue("")]
        [ReadOnly(false)]
        public Boolean EntréeRapide
        {
            get { return blQuickEntry; }
            set { blQuickEntry = value; exnpValueChanged = true; }
        }

        [Description("Indique si oui ou non le service est éligible pour le programme \"marque blanche \". (Vrai/faux booléen) S’il est éligible et que le processus de référence détermine que le service actuel fait parti du traitement « marque blanche », alors les exigences de validation pourraient être moins exigeantes. Actuellement, seulement le service CST est éligible pour la \"marque blanche \"")]
        [Category("Central")]
        [DefaultValue("")]
        [ReadOnly(false)]
        public Boolean MarqueBlanche
        {
            get { return blWhiteLabel; }
            set { blWhiteLabel = value; exnpValueChanged = true; }
        }

        /// <summary>
        /// AdjustEditors builds this lookup from "select *" on BAM_Setup_TripleID_HDR, so its value
        /// and shown columns are the table's first and second columns, whatever they are.
        /// </summary>
        [Description("Indique quel classement de documents devrait être utilisé par le sous-système de gestion de documents. Il est important que le calendrier d’échéanciers, si associé au service et s’il utilise des événements de documents c-à-d. %rapport…., soit synchronisé avec la classification de documents.")]
        [Category("Central")]
        [DefaultValue("")]
        [ReadOnly(false)]
        public String ClassificationDeDocuments
        {
            get { return strDocumentClassification; }
            set { strDocumentClassification = value; exnpValueChanged = true; }
        }

        /// <summary>
        /// Filled from column 15 (StandardTATSchedule). Its lookup and that of Urgent both list
        /// BAM_Setup_TAT_HDR rows for the current language.
        /// </summary>
        [Description("Contient le calendrier des échéanciers pour le traitement régulier, si service régulier requiert un suivi du calendrier des échéanciers – sinon est vide")]
        [Category("TAT")]
        [DefaultValue("")]
        [ReadOnly(false)]
        public String Régulier
        {
            get { return strStandard; }
            set { strStandard = value; exnpValueChanged = true; }
        }

        /// <summary>
        /// Filled from column 16 (RushedTATSchedule). The lookup uses a separate query and table
        /// from Régulier even though the SQL is the same.
        /// </summary>
        [Description("Contient le calendrier des échéanciers pour le traitement urgent, si service urgent existe et requiert un suivi du calendrier des échéanciers – sinon est vide")]
        [Category("TAT")]
        [DefaultValue("")]
        [ReadOnly(false)]
        public String Urgent
        {
            get { return strRush; }
            set { strRush = value; exnpValueChanged = true; }
        }

        /// <summary>
        /// The Category attribute groups this and the next four properties under "AP" in the grid;
        /// the five properties from TauxFixeActivéCR on are grouped under "AR".
        /// </summary>
        [Description("Indique si oui ou non les consultants externes peuvent charger le taux fixe pour ce service (Valeur booléenne Vrai/Faux)")]
        [Category("AP")]
        [DefaultValue("")]
        [ReadOnly(false)]
        public Boolean TauxFixeActivéCP
        {
            get { return blAPFlatRateEnabled; }
            set { blAPFlatRateEnabled = value; exnpValueChanged = true; }
        }

        [Description("Indique si oui ou non la nomenclature basée sur les entrées sera utilisée pour la facturation (Valeur booléenne Vrai/Faux)")]
        [Category("AP")]
        [DefaultValue("")]
        [ReadOnly(false)]
        public Boolean FacturationDétailléeCP
        {
            get { return blAPDetailedBilling; }
            set { blAPDetailedBilling = value; exnpValueChanged = true; }
        }

        [Description("Indique si oui ou non un taux pourrait être négocié avec le consultant externe l’entrepreneur avant le début du service  (Valeur booléenne Vrai/Faux)")]
        [Category("AP")]
        [DefaultValue("")]
        [ReadOnly(false)]
        public Boolean TauxNégociableCP
        {
            get { return blAPNegotiableRate; }
            set { blAPNegotiableRate = value; exnpValueChanged = true; }
        }

        /// <summary>
        /// Text field filled from column 20 (MaximumFee). Nothing in this class compares it to zero
        /// or links it to RetournerAutreServiceCP.
        /// </summary>
        [Description("Contient le coût maximal qui peut être chargé pour ce service. Si ce n’est pas zéro, le prochain champ contient l’ID service du service auquel ce service devrait être retourné")]
        [Category("AP")]
        [DefaultValue("")]
        [ReadOnly(false)]
        public String CoûtMaximalCP
        {
            get { return strAPMaximumFee; }
            set { strAPMaximumFee = value; exnpValueChanged = true; }
        }

        /// <summary>
        /// The grid offers the services of BAM_Setup_Service_HDR in the current language here, with
        /// HDRDisplayID as the value. Load fills it from column 21 (FlipService).
        /// </summary>
        [Description("Service pour lequel ce service doit être converti dès que la valeur « coût maximal » est atteinte")]
        [Category("AP")]
        [DefaultValue("")]
        [ReadOnly(false)]
        public String RetournerAutreServiceCP
        {
            get { return strAPFlipService; }
            set { strAPFlipService = value; exnpValueChanged = true; }
        }

        [Description("Indique si oui ou non le client peut être chargé le taux fixe pour ce service (Valeur booléenne Vrai/Faux) NOTE : Si taux fixe est activé, calendrier avec taux fixes doit être associé avec le service assureur / employeur au niveau de la configuration. Ça peut être une valeur unique ou une liste avec valeurs multiples. Si la liste contient des valeurs multiples au moment du traitement de la référence, le taux fixe approprié peut être sélectionné. Sinon Admin ou le controlleur doiut choisir le bon taux fixe avant que la facture AR soit créée. ")]
        [Category("AR")]
        [DefaultValue("")]
        [ReadOnly(false)]
        public Boolean TauxFixeActivéCR
        {
            get { return blARFlatRateEnabled; }
            set { blARFlatRateEnabled = value; exnpValueChanged = true; }
        }

        [Description("Indique si oui ou non la nomenclature basée sur les entrées sera utilisée pour la facturation (Valeur booléenne Vrai/Faux)")]
        [Category("AR")]
        [DefaultValue("")]
        [ReadOnly(false)]
        public Boolean FacturationDétailléeCR
        {
            get { return blARDetailedBilling; }
            set { blARDetailedBilling = value; exnpValueChanged = true; }
        }

        [Description("Indique si le taux peut ou ne peut pas être négocié avec le client (incluant dossiers de contingence) avant même que le service ne débute (Valeur Booléenne Vraie / Faux)")]
        [Category("AR")]
        [DefaultValue("")]
        [ReadOnly(false)]
        public Boolean TauxNegotiableCR
        {
            get { return blARNegotiableRate; }
            set { blARNegotiableRate = value; exnpValueChanged = true; }
        }

        [Description("Indique si oui ou non le taux est basé sur les résultats du service")]
        [Category("AR")]
        [DefaultValue("")]
        [ReadOnly(false)]
        public Boolean ContingenceCR
        {
            get { return blARContingency; }
            set { blARContingency = value; exnpValueChanged = true; }
        }

        /// <summary>
        /// Browsable(false) hides this row from the grid, so it can only be set in code or by Load,
        /// which converts column 26 with Convert.ToInt32.
        /// </summary>
        [Description("Note identifier")]
        [Category("Central")]
        [DefaultValue("")]
        [ReadOnly(false), Browsable(false)]
        public Int32 Note
        {
            get { return intNote; }
            set { intNote = value; exnpValueChanged = true; }
        }

        /// <summary>
        /// Load fills this from column 2, which comes before RushEnabled in LoadParam even though
        /// the property is declared near the end.
        /// </summary>
        [Description("Est actif ou non")]
        [Category("Central")]
        [DefaultValue("")]
        [ReadOnly(false)]
        public Boolean EstActif
        {
            get { return blIsActive; }
            set { blIsActive = value; exnpValueChanged = true; }
        }

        /// <summary>
        /// Hidden from the grid. Neither Save nor Load reads or writes intServiceID, so it keeps
        /// whatever value code assigns.
        /// </summary>
        [Description("Identificateur de service")]
        [Category("Central")]
        [DefaultValue("")]
        [ReadOnly(false), Browsable(false)]
        public Int32 IDservice
        {
            get { return intServiceID; }
            set { intServiceID = value; exnpValueChanged = true; }
        }

        /// <summary>
        /// Hidden from the grid, and Save and Load never touch strName.
        /// </summary>
        [Description("Nom du service")]
        [Category("Central")]
        [DefaultValue("")]
        [ReadOnly(false), Browsable(false)]
        public String Nom
        {
            get { return strName; }
            set { strName = value; exnpValueChanged = true; }
        }

        /// <summary>
        /// The "Link" properties are hidden from the grid and carry the SQL fragments Save and Load
        /// paste into their statements. Setting any of them also sets exnpValueChanged.
        /// </summary>
        [Description("Table where values are stored to ")]
        [Category("Link")]
        [DefaultValue("")]
        [ReadOnly(false), Browsable(false)]
        public String TableName
        {
            get { return strTableName; }
            set { strTableName = value; exnpValueChanged = true; }
        }

        /// <summary>
        /// Save puts this text between "set" and a single quote followed by " where", so the
        /// mapping has to end inside an open string literal for the UPDATE to parse.
        /// </summary>
        [Description("values of the SET part of the update query")]
        [Category("Link")]
        [DefaultValue("")]
        [ReadOnly(false), Browsable(false)]
        public String UpdateMapping
        {
            get { return strUpdateMapping; }
            set { strUpdateMapping = value; exnpValueChanged = true; }
        }

        /// <summary>
        /// Replacing this list changes the SELECT in both Load variants, but Load still reads 27
        /// columns by fixed index, so any new list must keep the same count and order.
        /// </summary>
        [Description("List of the fields to be loaded")]
        [Category("Link")]
        [DefaultValue("")]
        [ReadOnly(false), Browsable(false)]
        public String LoadParam
        {
            get { return strLoadParam; }
            set { strLoadParam = value; exnpValueChanged = true; }
        }

        /// <summary>
        /// Used only by the INSERT branch of Save, as the column list inside the parentheses.
        /// </summary>
        [Description("List of the fields for INSERT statement")]
        [Category("Link")]
        [DefaultValue("")]
        [ReadOnly(false), Browsable(false)]
        public String InsertFields
        {
            get { return strInsertFields; }
            set { strInsertFields = value; exnpValueChanged = true; }
        }

        /// <summary>
        /// Save appends a single quote and a closing parenthesis to this text, so the values list
        /// has to end inside an open string literal.
        /// </summary>
        [Description("List of values to insert")]
        [Category("Link")]
        [DefaultValue("")]
        [ReadOnly(false), Browsable(false)]
        public String InsertValues
        {
            get { return strInsertValues; }
            set { strInsertValues = value; exnpValueChanged = true; }
        }

        #endregion


        #region Save Load Methods

        /// <summary>
        /// Writes the current record: it runs an existence query on TableName, then one UPDATE or
        /// INSERT on the same open connection. Only exnpsysRepositoryType 2 is handled, and every
        /// failure comes back as an ApplicationException.
        /// </summary>
        public void Save()
        {
            SqlConnection objDBCMSSQLConnection = null;
            SqlCommand objDBCMSSQLCommand = null;

            try
            {
                // Any value other than 2 reaches the default branch, whose exception is caught by
                // the outer catch and wrapped again.
                switch (exnpsysRepositoryType)
                {
                    // Microsoft SQL Backend
                    case 2:
                        {
                            // Open database Connection and see if it exists already
                            objDBCMSSQLConnection = new SqlConnection(MSSQLConnectionString);

                            objDBCMSSQLConnection.Open();

                            // Counts rows by HDRDisplayID alone, without the LanguageID2 filter
                            // Load uses, so a row in any language makes Save choose UPDATE.
                            string strExist = "select count(*) from " + TableName + " where HDRDisplayID = " + intDisplayID.ToString();

                            objDBCMSSQLCommand = new SqlCommand(strExist, objDBCMSSQLConnection);
                            // SQL Server returns count(*) as int, so the unboxing cast to int
                            // holds.
                            int intCount = (int)objDBCMSSQLCommand.ExecuteScalar();

                            string strQuery;
                            // For example, intDisplayID 12 with one existing row gives intCount 1
                            // and an UPDATE; with none, an INSERT. If several rows share the ID,
                            // the UPDATE's WHERE matches all of them.
                            if (intCount > 0)
                            {
                                // Only intDisplayID is added by this method; the SET clause comes
                                // entirely from UpdateMapping, so the values saved are whatever
                                // the caller put in that string, not the fields of this object.
                                strQuery = "UPDATE " + TableName + " set " + UpdateMapping + "' where HDRDisplayID = " + intDisplayID.ToString();
                            }
                            else
                            {
                                // The INSERT is built from InsertFields and InsertValues alone, so
                                // none of the properties edited in the grid reach the database
                                // unless the caller has copied them into these strings.
                                strQuery = "INSERT INTO " + TableName + " (" + InsertFields + ") values(" + InsertValues + "')";
                            }
                            // A new command object replaces the existence-check command. The
                            // connection is closed only on success; the catch disposes both
                            // objects on failure.
                            objDBCMSSQLCommand = new SqlCommand(strQuery, objDBCMSSQLConnection);
                            intCount = objDBCMSSQLCommand.ExecuteNonQuery();
                            objDBCMSSQLConnection.Close();
                            // Cleared only after the statement ran without throwing, so a failed
                            // save leaves the change flag as it was.
                            exnpValueChanged = false;
                            break;
                        }
                    default:
                        {
                            ApplicationException er;
                            // Thrown inside the try, so the outer catch wraps it once more. For
                            // repository type 5 the final message reads "Save properties
                            // failed:Save properties failed: Method 5 not recognized as valid."
                            er = new ApplicationException("Save properties failed: Method " + exnpsysRepositoryType.ToString() + " not recognized as valid.");
                            er.Source = "System";
                            throw er;
                        }
                }
            }

            catch (Exception excData)
            {
                // Connection and command are disposed only on the error path. The new exception
                // carries the original message text but not the original exception object.
                if (objDBCMSSQLConnection != null) { objDBCMSSQLConnection.Dispose(); }
                if (objDBCMSSQLCommand != null) { objDBCMSSQLCommand.Dispose(); }

                ApplicationException er;
                er = new ApplicationException("Save properties failed:" + excData.Message);
                er.Source = "System";
                throw er;
            }
        }

        /// <summary>
        /// Loads by the current AfficherID value, the same as Load(false).
        /// </summary>
        public void Load()
        {
            Load(false);
        }

        /// <summary>
        /// Fills every backing field from one row. With FromDescription false the row is chosen by
        /// intDisplayID and the current language. With true it is chosen by the current Description
        /// text, and intDisplayID is overwritten by the row found.
        /// </summary>
        public void Load(bool FromDescription)
        {
            SqlConnection objDBCMSSQLConnection = null;
            SqlCommand objDBCMSSQLCommand = null;

            try
            {
                // Setup the Load Query for Microsoft SQL SERVER 2000 or higher
                switch (exnpsysRepositoryType)
                {
                    // Microsoft SQL Backend
                    case 2:
                        {
                            string strQuery;
                            // BAMControlEnvironment must be assigned before this point, because
                            // its LanguageID is read here and by AdjustEditors.
                            strQuery = "SELECT " + LoadParam + " FROM " + TableName + " where HDRDisplayID = " + intDisplayID.ToString() + " and LanguageID2 = " + BAMControlEnvironment.LanguageID.ToString();

                            if (FromDescription)
                            {
                                // The inner query takes the first header row in
                                // BAM_Setup_Service_HDR whose Description equals the current
                                // description in the current language. The outer query then takes
                                // one detail row with that HDRDisplayID. With duplicate
                                // descriptions, which one "top 1" returns is up to the server,
                                // since no ORDER BY is given.
                                strQuery = "SELECT top 1 " + LoadParam + " FROM " + TableName + " where HDRDisplayID = (select top 1 HDRDIsplayID from  BAM_Setup_Service_HDR where Description = @Description and LanguageID2 = " + BAMControlEnvironment.LanguageID.ToString() + ") and LanguageID2 = @LanguageID2";
                            }

                            objDBCMSSQLConnection = new SqlConnection(MSSQLConnectionString);

                            objDBCMSSQLConnection.Open();

                            objDBCMSSQLCommand = new SqlCommand(strQuery, objDBCMSSQLConnection);
                            if (FromDescription)
                            {
                                // A null description is sent as an empty string, so the lookup
                                // then searches for headers with an empty Description.
                                objDBCMSSQLCommand.Parameters.AddWithValue("@Description", strDescription ?? "");
                                // Same language value as the one written inline in the subquery,
                                // passed as a parameter for the outer filter.
                                objDBCMSSQLCommand.Parameters.AddWithValue("@LanguageID2", BAMControlEnvironment.LanguageID);
                            }

                            SqlDataReader objDBCMSSQLReader = objDBCMSSQLCommand.ExecuteReader();
                            // The result of Read is not tested. If no row matches, the first
                            // indexer access below throws, and the catch reports it as "Load
                            // properties failed:" followed by the reader's message.
                            objDBCMSSQLReader.Read();

                            // Every column is read through ToString and then converted. A NULL
                            // value becomes an empty string, which makes Convert.ToInt32 and
                            // Convert.ToBoolean throw a FormatException, while string fields
                            // simply become empty.
                            intDisplayID = Convert.ToInt32(objDBCMSSQLReader[0].ToString());
                            strDescription = objDBCMSSQLReader[1].ToString();
                            // Convert.ToBoolean on text accepts "True" or "False" in any case,
                            // which is what a bit column's ToString produces. Text such as "1"
                            // would throw.
                            blIsActive = Convert.ToBoolean(objDBCMSSQLReader[2].ToString());
                            blRushEnabled = Convert.ToBoolean(objDBCMSSQLReader[3].ToString());
                            strWeightFactor = objDBCMSSQLReader[4].ToString();
                            strEstimatedCost = objDBCMSSQLReader[5].ToString();
                            strNomenclature = objDBCMSSQLReader[6].ToString();
                            strProvider = objDBCMSSQLReader[7].ToString();
                            blRequiresApproval = Convert.ToBoolean(objDBCMSSQLReader[8].ToString());
                            blServiceFlipEnabled = Convert.ToBoolean(objDBCMSSQLReader[9].ToString());
                            blClosingCodesRequired = Convert.ToBoolean(objDBCMSSQLReader[10].ToString());
                            blTelephonicOnly = Convert.ToBoolean(objDBCMSSQLReader[11].ToString());
                            blQuickEntry = Convert.ToBoolean(objDBCMSSQLReader[12].ToString());
                            blWhiteLabel = Convert.ToBoolean(objDBCMSSQLReader[13].ToString());
                            // Columns 14 to 16 are the lookup keys for document classification and
                            // the two TAT schedules. They are kept as text, so an integer key 7 is
                            // stored as "7".
                            strDocumentClassification = objDBCMSSQLReader[14].ToString();
                            strStandard = objDBCMSSQLReader[15].ToString();
                            strRush = objDBCMSSQLReader[16].ToString();
                            blAPFlatRateEnabled = Convert.ToBoolean(objDBCMSSQLReader[17].ToString());
                            blAPDetailedBilling = Convert.ToBoolean(objDBCMSSQLReader[18].ToString());
                            blAPNegotiableRate = Convert.ToBoolean(objDBCMSSQLReader[19].ToString());
                            // MaximumFee is copied as text, so a decimal column keeps its
                            // formatting from ToString, for example "150.00".
                            strAPMaximumFee = objDBCMSSQLReader[20].ToString();
                            strAPFlipService = objDBCMSSQLReader[21].ToString();
                            blARFlatRateEnabled = Convert.ToBoolean(objDBCMSSQLReader[22].ToString());
                            blARDetailedBilling = Convert.ToBoolean(objDBCMSSQLReader[23].ToString());
                            blARNegotiableRate = Convert.ToBoolean(objDBCMSSQLReader[24].ToString());
                            blARContingency = Convert.ToBoolean(objDBCMSSQLReader[25].ToString());
                            // NoteID is the 27th and last column in LoadParam. Reading index 26
                            // needs LoadParam to list at least 27 columns.
                            intNote = Convert.ToInt32(objDBCMSSQLReader[26].ToString());

                            // The reader is closed before the connection. On the error path the
                            // reader itself is not closed; only the connection and command are
                            // disposed.
                            objDBCMSSQLReader.Close();
                            objDBCMSSQLReader.Dispose();

                            objDBCMSSQLConnection.Close();
                            // Fields were written directly rather than through the setters, so the
                            // flag was not raised during the load, and clearing it marks the
                            // object as matching the database.
                            exnpValueChanged = false;
                            break;
                        }
                    default:
                        {
                            ApplicationException er;
                            // As in Save, this exception is caught by the outer catch and wrapped
                            // again, doubling the "Load properties failed:" prefix.
                            er = new ApplicationException("Load properties failed: Method " + exnpsysRepositoryType.ToString() + " not recognized as valid.");
                            er.Source = "System";
                            throw er;
                        }
                }
            }

            catch (Exception excData)
            {
                // Errors from opening the connection, running the query or converting a column all
                // end here with the same wrapping.
                if (objDBCMSSQLConnection != null) { objDBCMSSQLConnection.Dispose(); }
                if (objDBCMSSQLCommand != null) { objDBCMSSQLCommand.Dispose(); }

                ApplicationException er;
                er = new ApplicationException("Load properties failed:" + excData.Message);
                er.Source = "System";
                throw er;
            }
        }

        #endregion


        #region Dropdown List Methods

        /// <summary>
        /// For each property it walks the grid's category rows and their child rows to find the row
        /// whose FieldName matches the property name, then gives that row its editor. The five
        /// lookup lists are queried from the database on every call, even if their rows are not
        /// found. Renaming a property without updating the matching string here leaves its row with
        /// the default editor.
        /// </summary>
        public void AdjustEditors(PropertyGridControl DisplayPropertyGrid)
        {
            bool blFound = false;
            int intI = 0; int intJ = 0;

            // Description - Text
            blFound = false; intI = 0; intJ = 0;
            // The outer loop checks blFound before each category row, and the inner loop checks it
            // before each child, so the search stops at the first match. Only rows exactly one
            // level below a top row are searched, so a property with no category row above it
            // would not be found.
            for (; (!blFound) && (intJ < DisplayPropertyGrid.Rows.Count); intJ++)
            {
                intI = 0;
                // The inner index is reset for each category row. Because intJ is incremented
                // after the inner loop ends, a match in row 0 still leaves intJ at 1; nothing
                // reads the indexes after the loop.
                for (; (intI < DisplayPropertyGrid.Rows[intJ].ChildRows.Count) && (!blFound); intI++)
                {
                    // FieldName holds the property name as declared, including accents, so the
                    // comparison is exact and case-sensitive.
                    if (DisplayPropertyGrid.Rows[intJ].ChildRows[intI].Properties.FieldName == "Description")
                    {
                        //description editor

                        DescriptionTextEdit.Properties.Mask.BeepOnError = true;
                        // An empty mask with MaskType.None lets any text through, so BeepOnError
                        // has nothing to reject in this editor.
                        DescriptionTextEdit.Properties.Mask.EditMask = "";
                        DescriptionTextEdit.Properties.Mask.MaskType = MaskType.None;
                        DisplayPropertyGrid.Rows[intJ].ChildRows[intI].Properties.RowEdit = DescriptionTextEdit;
                        blFound = true;
                    }
                }
            }

            // Rush Enabled - CheckBox
            RushEnabledCheckEdit.AutoHeight = false;
            // Check-box rows need no data, so their search blocks only assign the shared editor
            // instance to the matching row.
            blFound = false; intI = 0; intJ = 0;
            for (; (!blFound) && (intJ < DisplayPropertyGrid.Rows.Count); intJ++)
            {
                intI = 0;
                for (; (intI < DisplayPropertyGrid.Rows[intJ].ChildRows.Count) && (!blFound); intI++)
                {
                    if (DisplayPropertyGrid.Rows[intJ].ChildRows[intI].Properties.FieldName == "UrgentActivé")
                    {
                        DisplayPropertyGrid.Rows[intJ].ChildRows[intI].Properties.RowEdit = RushEnabledCheckEdit;
                        blFound = true;
                    }
                }
            }

            // Weight Factor - number
            blFound = false; intI = 0; intJ = 0;
            for (; (!blFound) && (intJ < DisplayPropertyGrid.Rows.Count); intJ++)
            {
                intI = 0;
                for (; (intI < DisplayPropertyGrid.Rows[intJ].ChildRows.Count) && (!blFound); intI++)
                {
                    if (DisplayPropertyGrid.Rows[intJ].ChildRows[intI].Properties.FieldName == "FacteurDePondération")
                    {
                        //weight factor editor

                        WeightFactorTextEdit.Properties.Mask.BeepOnError = true;
                        // The "n" numeric mask limits input to numbers in the current culture's
                        // format, but nothing here enforces the range the property's description
                        // gives.
                        WeightFactorTextEdit.Properties.Mask.EditMask = "n";
                        WeightFactorTextEdit.Properties.Mask.MaskType = MaskType.Numeric;
                        DisplayPropertyGrid.Rows[intJ].ChildRows[intI].Properties.RowEdit = WeightFactorTextEdit;
                        blFound = true;
                    }
                }
            }

            // Estimated Cost - money
            blFound = false; intI = 0; intJ = 0;
            for (; (!blFound) && (intJ < DisplayPropertyGrid.Rows.Count); intJ++)
            {
                intI = 0;
                for (; (intI < DisplayPropertyGrid.Rows[intJ].ChildRows.Count) && (!blFound); intI++)
                {
                    if (DisplayPropertyGrid.Rows[intJ].ChildRows[intI].Properties.FieldName == "EstimationDesCoûts")
                    {
                        //estimated cost editor

                        EstimatedCostTextEdit.Properties.Mask.BeepOnError = true;
                        // The "c" mask formats and accepts input as currency in the current
                        // culture.
                        EstimatedCostTextEdit.Properties.Mask.EditMask = "c";
                        EstimatedCostTextEdit.Properties.Mask.MaskType = MaskType.Numeric;
                        DisplayPropertyGrid.Rows[intJ].ChildRows[intI].Properties.RowEdit = EstimatedCostTextEdit;
                        blFound = true;
                    }
                }
            }

            // Nomenclature - Dropdown bam_setup_nomenclature_hdr
            NomenclatureLookUpEdit.AutoHeight = false;
            // The language ID is added to the SQL as text. The query returns HDRDisplayID,
            // Description and ExtDescription, in that order, which the member assignments below
            // rely on.
            NomenclatureDataTable = SQLLookUpEditValues(MSSQLConnectionString, ("select HDRDisplayID,Description,ExtDescription from BAM_Setup_Nomenclature_HDR where LanguageID2 = " + BAMControlEnvironment.LanguageID));
            NomenclatureLookUpEdit.DataSource = NomenclatureDataTable;
            // Name is set on the editor object only; the grid row is still matched through
            // FieldName.
            NomenclatureLookUpEdit.Name = "Nomenclature";

            blFound = false; intI = 0; intJ = 0;
            for (; (!blFound) && (intJ < DisplayPropertyGrid.Rows.Count); intJ++)
            {
                intI = 0;
                for (; (intI < DisplayPropertyGrid.Rows[intJ].ChildRows.Count) && (!blFound); intI++)
                {
                    if (DisplayPropertyGrid.Rows[intJ].ChildRows[intI].Properties.FieldName == "Nomenclature")
                    {
                        // Caption of a DataColumn from a filled table defaults to its column name,
                        // so the list shows Description (column 1) and stores HDRDisplayID (column
                        // 0). If the query returned fewer than two columns, Columns[1] would
                        // throw.
                        NomenclatureLookUpEdit.DisplayMember = NomenclatureDataTable.Columns[1].Caption;
                        NomenclatureLookUpEdit.ValueMember = NomenclatureDataTable.Columns[0].Caption;
                        // With the text editor disabled the user can only pick an entry from the
                        // list, not type a value.
                        NomenclatureLookUpEdit.TextEditStyle = TextEditStyles.DisableTextEditor;
                        DisplayPropertyGrid.Rows[intJ].ChildRows[intI].Properties.RowEdit = NomenclatureLookUpEdit;

                        blFound = true;
                    }
                }
            }

            // Provider - dropdown bam_bamsetupdualid_component
            ProviderLookUpEdit.AutoHeight = false;
            // Only components with Type 44 in the current language are offered, with DisplayID as
            // the stored value.
            ProviderDataTable = SQLLookUpEditValues(MSSQLConnectionString, ("select DisplayID,Description,ExtDescription from BAM_Setup_DualID_Component where Type = 44 and LanguageID2 =" + BAMControlEnvironment.LanguageID));
            ProviderLookUpEdit.DataSource = ProviderDataTable;
            ProviderLookUpEdit.Name = "Provider";

            blFound = false; intI = 0; intJ = 0;
            for (; (!blFound) && (intJ < DisplayPropertyGrid.Rows.Count); intJ++)
            {
                intI = 0;
                for (; (intI < DisplayPropertyGrid.Rows[intJ].ChildRows.Count) && (!blFound); intI++)
                {
                    if (DisplayPropertyGrid.Rows[intJ].ChildRows[intI].Properties.FieldName == "Fournisseur")
                    {
                        ProviderLookUpEdit.DisplayMember = ProviderDataTable.Columns[1].Caption;
                        ProviderLookUpEdit.ValueMember = ProviderDataTable.Columns[0].Caption;
                        ProviderLookUpEdit.TextEditStyle = TextEditStyles.DisableTextEditor;
                        DisplayPropertyGrid.Rows[intJ].ChildRows[intI].Properties.RowEdit = ProviderLookUpEdit;

                        blFound = true;
                    }
                }
            }

            // Requires Approval - Checkbox
            RequiresApprovalCheckEdit.AutoHeight = false;
            blFound = false; intI = 0; intJ = 0;
            for (; (!blFound) && (intJ < DisplayPropertyGrid.Rows.Count); intJ++)
            {
                intI = 0;
                for (; (intI < DisplayPropertyGrid.Rows[intJ].ChildRows.Count) && (!blFound); intI++)
                {
                    if (DisplayPropertyGrid.Rows[intJ].ChildRows[intI].Properties.FieldName == "ApprobationRequise")
                    {
                        DisplayPropertyGrid.Rows[intJ].ChildRows[intI].Properties.RowEdit = RequiresApprovalCheckEdit;
                        blFound = true;
                    }
                }
            }

            // Service Flip Enabled - Checkbox
            ServiceFlipEnabledCheckEdit.AutoHeight = false;
            blFound = false; intI = 0; intJ = 0;
            for (; (!blFound) && (intJ < DisplayPropertyGrid.Rows.Count); intJ++)
            {
                intI = 0;
                for (; (intI < DisplayPropertyGrid.Rows[intJ].ChildRows.Count) && (!blFound); intI++)
                {
                    if (DisplayPropertyGrid.Rows[intJ].ChildRows[intI].Properties.FieldName == "RetournerAutreServiceActivé")
                    {
                        DisplayPropertyGrid.Rows[intJ].ChildRows[intI].Properties.RowEdit = ServiceFlipEnabledCheckEdit;
                        blFound = true;
                    }
                }
            }

            // Closing Codes Required - Checkbox
            ClosingCodesRequiredCheckEdit.AutoHeight = false;
            blFound = false; intI = 0; intJ = 0;
            for (; (!blFound) && (intJ < DisplayPropertyGrid.Rows.Count); intJ++)
            {
                intI = 0;
                for (; (intI < DisplayPropertyGrid.Rows[intJ].ChildRows.Count) && (!blFound); intI++)
                {
                    if (DisplayPropertyGrid.Rows[intJ].ChildRows[intI].Properties.FieldName == "CodesDeFermetureRequis")
                    {
                        DisplayPropertyGrid.Rows[intJ].ChildRows[intI].Properties.RowEdit = ClosingCodesRequiredCheckEdit;
                        blFound = true;
                    }
                }
            }

            // Telephonic Only - Checkbox
            TelephonicOnlyCheckEdit.AutoHeight = false;
            blFound = false; intI = 0; intJ = 0;
            for (; (!blFound) && (intJ < DisplayPropertyGrid.Rows.Count); intJ++)
            {
                intI = 0;
                for (; (intI < DisplayPropertyGrid.Rows[intJ].ChildRows.Count) && (!blFound); intI++)
                {
                    if (DisplayPropertyGrid.Rows[intJ].ChildRows[intI].Properties.FieldName == "TéléphoniqueSeulement")
                    {
                        DisplayPropertyGrid.Rows[intJ].ChildRows[intI].Properties.RowEdit = TelephonicOnlyCheckEdit;
                        blFound = true;
                    }
                }
            }

            // Quick Entry - Checkbox
            QuickEntryCheckEdit.AutoHeight = false;
            blFound = false; intI = 0; intJ = 0;
            for (; (!blFound) && (intJ < DisplayPropertyGrid.Rows.Count); intJ++)
            {
                intI = 0;
                for (; (intI < DisplayPropertyGrid.Rows[intJ].ChildRows.Count) && (!blFound); intI++)
                {
                    if (DisplayPropertyGrid.Rows[intJ].ChildRows[intI].Properties.FieldName == "EntréeRapide")
                    {
                        DisplayPropertyGrid.Rows[intJ].ChildRows[intI].Properties.RowEdit = QuickEntryCheckEdit;
                        blFound = true;
                    }
                }
            }

            // White Label - Checkbox
            WhiteLabelCheckEdit.AutoHeight = false;
            blFound = false; intI = 0; intJ = 0;
            for (; (!blFound) && (intJ < DisplayPropertyGrid.Rows.Count); intJ++)
            {
                intI = 0;
                for (; (intI < DisplayPropertyGrid.Rows[intJ].ChildRows.Count) && (!blFound); intI++)
                {
                    if (DisplayPropertyGrid.Rows[intJ].ChildRows[intI].Properties.FieldName == "MarqueBlanche")
                    {
                        DisplayPropertyGrid.Rows[intJ].ChildRows[intI].Properties.RowEdit = WhiteLabelCheckEdit;
                        blFound = true;
                    }
                }
            }

            // Document Classification - Dropdown bam_setup_tripleid_hdr
            DocumentClassificationLookUpEdit.AutoHeight = false;
            // Unlike the other lookups this uses "select *", so the value and shown columns are
            // the first two columns of BAM_Setup_TripleID_HDR in table order, limited to rows with
            // Type 2.
            DocumentClassificationDataTable = SQLLookUpEditValues(MSSQLConnectionString, ("select * from dbo.BAM_Setup_TripleID_HDR where Type = 2 and LanguageID2 = " + BAMControlEnvironment.LanguageID));
            DocumentClassificationLookUpEdit.DataSource = DocumentClassificationDataTable;
            DocumentClassificationLookUpEdit.Name = "DocumentClassification";

            blFound = false; intI = 0; intJ = 0;
            for (; (!blFound) && (intJ < DisplayPropertyGrid.Rows.Count); intJ++)
            {
                intI = 0;
                for (; (intI < DisplayPropertyGrid.Rows[intJ].ChildRows.Count) && (!blFound); intI++)
                {
                    if (DisplayPropertyGrid.Rows[intJ].ChildRows[intI].Properties.FieldName == "ClassificationDeDocuments")
                    {
                        // If the table's column order changes, the grid will store and show
                        // different fields without any change to this code.
                        DocumentClassificationLookUpEdit.DisplayMember = DocumentClassificationDataTable.Columns[1].Caption;
                        DocumentClassificationLookUpEdit.ValueMember = DocumentClassificationDataTable.Columns[0].Caption;
                        DocumentClassificationLookUpEdit.TextEditStyle = TextEditStyles.DisableTextEditor;
                        DisplayPropertyGrid.Rows[intJ].ChildRows[intI].Properties.RowEdit = DocumentClassificationLookUpEdit;

                        blFound = true;
                    }
                }
            }

            // Standard TAT Schedule - Dropdown bam_bamsetuptat_hdr
            StandardLookUpEdit.AutoHeight = false;
            // Standard and Rush run the same TAT query separately, so each editor has its own
            // DataTable and the two lists are independent.
            StandardDataTable = SQLLookUpEditValues(MSSQLConnectionString, ("select HDRDisplayID,Description,ExtDescription from  dbo.BAM_Setup_TAT_HDR where LanguageID2 = " + BAMControlEnvironment.LanguageID));
            StandardLookUpEdit.DataSource = StandardDataTable;
            StandardLookUpEdit.Name = "Standard";

            blFound = false; intI = 0; intJ = 0;
            for (; (!blFound) && (intJ < DisplayPropertyGrid.Rows.Count); intJ++)
            {
                intI = 0;
                for (; (intI < DisplayPropertyGrid.Rows[intJ].ChildRows.Count) && (!blFound); intI++)
                {
                    if (DisplayPropertyGrid.Rows[intJ].ChildRows[intI].Properties.FieldName == "Régulier")
                    {
                        StandardLookUpEdit.DisplayMember = StandardDataTable.Columns[1].Caption;
                        StandardLookUpEdit.ValueMember = StandardDataTable.Columns[0].Caption;
                        StandardLookUpEdit.TextEditStyle = TextEditStyles.DisableTextEditor;
                        DisplayPropertyGrid.Rows[intJ].ChildRows[intI].Properties.RowEdit = StandardLookUpEdit;

                        blFound = true;
                    }
                }
            }

            // Rushed TAT Schedule   - Dropdown bam_bamsetuptat_hdr
            RushLookUpEdit.AutoHeight = false;
            // Second copy of the TAT list for the rush schedule. It costs one more round trip to
            // the server per call.
            RushDataTable = SQLLookUpEditValues(MSSQLConnectionString, ("select HDRDisplayID,Description,ExtDescription from  dbo.BAM_Setup_TAT_HDR where LanguageID2 = " + BAMControlEnvironment.LanguageID));
            RushLookUpEdit.DataSource = RushDataTable;
            RushLookUpEdit.Name = "Rush";

            blFound = false; intI = 0; intJ = 0;
            for (; (!blFound) && (intJ < DisplayPropertyGrid.Rows.Count); intJ++)
            {
                intI = 0;
                for (; (intI < DisplayPropertyGrid.Rows[intJ].ChildRows.Count) && (!blFound); intI++)
                {
                    if (DisplayPropertyGrid.Rows[intJ].ChildRows[intI].Properties.FieldName == "Urgent")
                    {
                        RushLookUpEdit.DisplayMember = RushDataTable.Columns[1].Caption;
                        RushLookUpEdit.ValueMember = RushDataTable.Columns[0].Caption;
                        RushLookUpEdit.TextEditStyle = TextEditStyles.DisableTextEditor;
                        DisplayPropertyGrid.Rows[intJ].ChildRows[intI].Properties.RowEdit = RushLookUpEdit;

                        blFound = true;
                    }
                }
            }

            // AP Flat Rate Enabled - Checkbox
            APFlatRateEnabledCheckEdit.AutoHeight = false;
            blFound = false; intI = 0; intJ = 0;
            for (; (!blFound) && (intJ < DisplayPropertyGrid.Rows.Count); intJ++)
            {
                intI = 0;
                for (; (intI < DisplayPropertyGrid.Rows[intJ].ChildRows.Count) && (!blFound); intI++)
                {
                    if (DisplayPropertyGrid.Rows[intJ].ChildRows[intI].Properties.FieldName == "TauxFixeActivéCP")
                    {
                        DisplayPropertyGrid.Rows[intJ].ChildRows[intI].Properties.RowEdit = APFlatRateEnabledCheckEdit;
                        blFound = true;
                    }
                }
            }

            // AP Detailed Billing - Checkbox
            APDetailedBillingCheckEdit.AutoHeight = false;
            blFound = false; intI = 0; intJ = 0;
            for (; (!blFound) && (intJ < DisplayPropertyGrid.Rows.Count); intJ++)
            {
                intI = 0;
                for (; (intI < DisplayPropertyGrid.Rows[intJ].ChildRows.Count) && (!blFound); intI++)
                {
                    if (DisplayPropertyGrid.Rows[intJ].ChildRows[intI].Properties.FieldName == "FacturationDétailléeCP")
                    {
                        DisplayPropertyGrid.Rows[intJ].ChildRows[intI].Properties.RowEdit = APDetailedBillingCheckEdit;
                        blFound = true;
                    }
                }
            }

            // AP Negotiable Rate - Checkbox
            APNegotiableRateCheckEdit.AutoHeight = false;
            blFound = false; intI = 0; intJ = 0;
            for (; (!blFound) && (intJ < DisplayPropertyGrid.Rows.Count); intJ++)
            {
                intI = 0;
                for (; (intI < DisplayPropertyGrid.Rows[intJ].ChildRows.Count) && (!blFound); intI++)
                {
                    if (DisplayPropertyGrid.Rows[intJ].ChildRows[intI].Properties.FieldName == "TauxNégociableCP")
                    {
                        DisplayPropertyGrid.Rows[intJ].ChildRows[intI].Properties.RowEdit = APNegotiableRateCheckEdit;
                        blFound = true;
                    }
                }
            }


            // AP FlipService   - Dropdown bam_bamsetup_service_hdr
            APFlipServiceLookUpEdit.AutoHeight = false;
            // Lists every service header in the current language, including the service being
            // edited, as candidates for the service to switch to.
            APFlipServiceDataTable = SQLLookUpEditValues(MSSQLConnectionString, ("select HDRDisplayID,Description,ExtDescription from  BAM_Setup_Service_HDR where LanguageID2 = " + BAMControlEnvironment.LanguageID));
            APFlipServiceLookUpEdit.DataSource = APFlipServiceDataTable;
            APFlipServiceLookUpEdit.Name = "APFlipService";

            blFound = false; intI = 0; intJ = 0;
            for (; (!blFound) && (intJ < DisplayPropertyGrid.Rows.Count); intJ++)
            {
                intI = 0;
                for (; (intI < DisplayPropertyGrid.Rows[intJ].ChildRows.Count) && (!blFound); intI++)
                {
                    if (DisplayPropertyGrid.Rows[intJ].ChildRows[intI].Properties.FieldName == "RetournerAutreServiceCP")
                    {
                        // Stores HDRDisplayID and shows Description, the same column layout as the
                        // other header lookups.
                        APFlipServiceLookUpEdit.DisplayMember = APFlipServiceDataTable.Columns[1].Caption;
                        APFlipServiceLookUpEdit.ValueMember = APFlipServiceDataTable.Columns[0].Caption;
                        APFlipServiceLookUpEdit.TextEditStyle = TextEditStyles.DisableTextEditor;
                        DisplayPropertyGrid.Rows[intJ].ChildRows[intI].Properties.RowEdit = APFlipServiceLookUpEdit;

                        blFound = true;
                    }
                }
            }

            // AR Flat Rate Enabled - Checkbox
            ARFlatRateEnabledCheckEdit.AutoHeight = false;
            blFound = false; intI = 0; intJ = 0;
            for (; (!blFound) && (intJ < DisplayPropertyGrid.Rows.Count); intJ++)
            {
                intI = 0;
                for (; (intI < DisplayPropertyGrid.Rows[intJ].ChildRows.Count) && (!blFound); intI++)
                {
                    if (DisplayPropertyGrid.Rows[intJ].ChildRows[intI].Properties.FieldName == "TauxFixeActivéCR")
                    {
                        DisplayPropertyGrid.Rows[intJ].ChildRows[intI].Properties.RowEdit = ARFlatRateEnabledCheckEdit;
                        blFound = true;
                    }
                }
            }

            // AR Detailed Billing - Checkbox
            ARDetailedBillingCheckEdit.AutoHeight = false;
            blFound = false; intI = 0; intJ = 0;
            for (; (!blFound) && (intJ < DisplayPropertyGrid.Rows.Count); intJ++)
            {
                intI = 0;
                for (; (intI < DisplayPropertyGrid.Rows[intJ].ChildRows.Count) && (!blFound); intI++)
                {
                    if (DisplayPropertyGrid.Rows[intJ].ChildRows[intI].Properties.FieldName == "FacturationDétailléeCR")
                    {
                        DisplayPropertyGrid.Rows[intJ].ChildRows[intI].Properties.RowEdit = ARDetailedBillingCheckEdit;
                        blFound = true;
                    }
                }
            }

            // AR Negotiable Rate - Checkbox
            ARNegotiableRateCheckEdit.AutoHeight = false;
            blFound = false; intI = 0; intJ = 0;
            for (; (!blFound) && (intJ < DisplayPropertyGrid.Rows.Count); intJ++)
            {
                intI = 0;
                for (; (intI < DisplayPropertyGrid.Rows[intJ].ChildRows.Count) && (!blFound); intI++)
                {
                    if (DisplayPropertyGrid.Rows[intJ].ChildRows[intI].Properties.FieldName == "TauxNegotiableCR")
                    {
                        DisplayPropertyGrid.Rows[intJ].ChildRows[intI].Properties.RowEdit = ARNegotiableRateCheckEdit;
                        blFound = true;
                    }
                }
            }

            // AR Contingency   - Checkbox
            ARContingencyCheckEdit.AutoHeight = false;
            blFound = false; intI = 0; intJ = 0;
            for (; (!blFound) && (intJ < DisplayPropertyGrid.Rows.Count); intJ++)
            {
                intI = 0;
                for (; (intI < DisplayPropertyGrid.Rows[intJ].ChildRows.Count) && (!blFound); intI++)
                {
                    if (DisplayPropertyGrid.Rows[intJ].ChildRows[intI].Properties.FieldName == "ContingenceCR")
                    {
                        DisplayPropertyGrid.Rows[intJ].ChildRows[intI].Properties.RowEdit = ARContingencyCheckEdit;
                        blFound = true;
                    }
                }
            }

            // System Enabled Is Active - Checkbox
            IsActiveCheckEdit.AutoHeight = false;
            // The last block; no row exists for the hidden properties (Note, IDservice, Nom and
            // the Link group), so they get no editor.
            blFound = false; intI = 0; intJ = 0;
            for (; (!blFound) && (intJ < DisplayPropertyGrid.Rows.Count); intJ++)
            {
                intI = 0;
                for (; (intI < DisplayPropertyGrid.Rows[intJ].ChildRows.Count) && (!blFound); intI++)
                {
                    if (DisplayPropertyGrid.Rows[intJ].ChildRows[intI].Properties.FieldName == "EstActif")
                    {
                        DisplayPropertyGrid.Rows[intJ].ChildRows[intI].Properties.RowEdit = IsActiveCheckEdit;
                        blFound = true;
                    }
                }
            }

        }

        #endregion


        # region Local Instance Methods

        /// <summary>
        /// Builds a new, empty DataTable whose 34 columns are all typed string. Its column order
        /// differs from LoadParam (IsActive comes after Note here), so it cannot be filled by
        /// Load's column indexes.
        /// </summary>
        void CreateTable()
        {
            dtEntries = new DataTable();
            dtEntries.Columns.Add("DisplayID", typeof(string));
            dtEntries.Columns.Add("Description", typeof(string));
            dtEntries.Columns.Add("RushEnabled", typeof(string));
            dtEntries.Columns.Add("WeightFactor", typeof(string));
            dtEntries.Columns.Add("EstimatedCost", typeof(string));
            dtEntries.Columns.Add("Nomenclature", typeof(string));
            dtEntries.Columns.Add("Provider", typeof(string));
            dtEntries.Columns.Add("RequiresApproval", typeof(string));
            dtEntries.Columns.Add("ServiceFlipEnabled", typeof(string));
            dtEntries.Columns.Add("ClosingCodesRequired", typeof(string));
            dtEntries.Columns.Add("TelephonicOnly", typeof(string));
            dtEntries.Columns.Add("QuickEntry", typeof(string));
            dtEntries.Columns.Add("WhiteLabel", typeof(string));
            dtEntries.Columns.Add("DocumentClassification", typeof(string));
            dtEntries.Columns.Add("Standard", typeof(string));
            dtEntries.Columns.Add("Rush", typeof(string));
            dtEntries.Columns.Add("APFlatRateEnabled", typeof(string));
            dtEntries.Columns.Add("APDetailedBilling", typeof(string));
            dtEntries.Columns.Add("APNegotiableRate", typeof(string));
            dtEntries.Columns.Add("APMaximumFee", typeof(string));
            dtEntries.Columns.Add("APFlipService", typeof(string));
            dtEntries.Columns.Add("ARFlatRateEnabled", typeof(string));
            dtEntries.Columns.Add("ARDetailedBilling", typeof(string));
            dtEntries.Columns.Add("ARNegotiableRate", typeof(string));
            dtEntries.Columns.Add("ARContingency", typeof(string));
            dtEntries.Columns.Add("Note", typeof(string));
            dtEntries.Columns.Add("IsActive", typeof(string));
            dtEntries.Columns.Add("ServiceID", typeof(string));
            dtEntries.Columns.Add("Name", typeof(string));
            dtEntries.Columns.Add("TableName", typeof(string));
            dtEntries.Columns.Add("UpdateMapping", typeof(string));
            dtEntries.Columns.Add("LoadParam", typeof(String));
            dtEntries.Columns.Add("InsertFields", typeof(String));
            dtEntries.Columns.Add("InsertValues", typeof(String));

        }

        /// <summary>
        /// Runs a query and returns the first column of each row as a list of strings, in reader
        /// order. An empty result gives an empty list. A NULL or non-string value in column 0 makes
        /// the cast throw, and the exception is rethrown after the connection is disposed.
        /// </summary>
        List<string> SQLDropDownValues(string ConenctionString, string CommandString)
        {
            List<string> strList = new List<string>();
            SqlConnection conn = null;
            try
            {
                conn = new SqlConnection(ConenctionString);
                conn.Open();
                SqlCommand command = conn.CreateCommand();
                command.CommandText = CommandString;
                SqlDataReader reader = command.ExecuteReader();
                while (reader.Read())
                {
                    // The direct cast needs column 0 to be a SQL text type; a number column would
                    // throw InvalidCastException rather than being converted.
                    strList.Add((string)reader[0]);
                }
                // Reader and connection are closed only when all rows were read; on failure only
                // the connection is disposed.
                reader.Close(); conn.Close();
                return strList;
            }
            catch (Exception exp)
            {
                if (conn != null) { conn.Dispose(); }
                throw exp;
            }
        }

        /// <summary>
        /// Runs a query through a SqlDataAdapter and returns the first table of the filled DataSet.
        /// With no matching rows the table still has the query's columns, so AdjustEditors can
        /// still read Columns[0] and Columns[1].
        /// </summary>
        DataTable SQLLookUpEditValues(string ConenctionString, string CommandString)
        {
            DataSet dataSet = new System.Data.DataSet();
            SqlConnection conn = null;
            SqlDataAdapter da = null;
            SqlCommand command = null;
            try
            {
                conn = new SqlConnection(ConenctionString);
                conn.Open();
                command = conn.CreateCommand();
                command.CommandText = CommandString;
                da = new SqlDataAdapter(command);
                dataSet.Clear();
                // The connection is already open, so Fill uses it and leaves it open; the explicit
                // Close below ends it on success.
                da.Fill(dataSet);

                conn.Close();
                // The returned table is still part of the local DataSet. The caller binds it as an
                // editor data source and keeps it in a field until the next AdjustEditors call
                // replaces it.
                return dataSet.Tables[0];
            }
            catch (Exception exp)
            {
                // On failure the connection is disposed and the same exception object is thrown
                // again, so AdjustEditors stops at the first lookup whose query fails and later
                // rows keep their previous editors.
                if (conn != null) { conn.Dispose(); }
                throw exp;
            }

        }
        #endregion
    }
}
