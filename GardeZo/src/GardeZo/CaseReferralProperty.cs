/*
 * Carries the data for a case referral as plain read-write properties, each backed by a private
 * field that starts with a sample value, so a new instance already shows a filled-in referral. The
 * Category, Description, DefaultValue and ReadOnly attributes are System.ComponentModel metadata
 * that a PropertyGrid reads to group the properties under Core, Other and Dates, show help text
 * and decide what Reset restores. No setter checks or converts its input, so the text properties
 * accept any string, including null. Only the five dates are typed values.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace GardeZo
{
    /// <summary>
    /// CaseReferralProperty - property wrapper that will contain necessary information for creating a Case Referral
    /// </summary>
    public class CaseReferralProperty
    {
        /// <summary>
        /// Each literal has equal day and month, so Convert.ToDateTime, which parses with the
        /// current culture, gives the same date whether that culture reads the day or the month
        /// first. A literal with different day and month could swap them under another culture, or
        /// fail if either part is above 12. The time part is midnight.
        /// </summary>
        private DateTime dtCOD = Convert.ToDateTime("04/04/2010");
        private DateTime dtDOD = Convert.ToDateTime("05/05/2010");
        private DateTime dtDOB = Convert.ToDateTime("04/04/1959");
        private DateTime dtFCD = Convert.ToDateTime("10/10/2010");
        private DateTime dtMBD = Convert.ToDateTime("11/11/2010");

        /// <summary>
        /// These are sample starting values. Most differ from their property's DefaultValue, so a
        /// PropertyGrid treats them as changed from the start, showing them in bold and offering
        /// Reset.
        /// </summary>
        private string strHandling = "Standard";
        private string strControlNo = "9956789";
        private string strPolicyNo = "123-567";
        private string strSubType = "RCM";
        /// <summary>
        /// This is the only field whose starting value equals its DefaultValue, so Designate alone
        /// starts out unchanged in the grid.
        /// </summary>
        private string strDesignate = "";
        private string strMessage = "Requested ....";
        private string strPMCode = "Urgent";
        private string strFA = "Refund";
        private string strPrimary = "Primary diagnosis ...";
        private string strSecondary = "Secondary diagnosis ...";
        private string strOcc = "Occupation  ....";
        private string strHandlingRequest = "Requested Mandarine speaking";
        private string strCA1 = "3";
        private string strCA2 = "7";
        /// <summary>
        /// The amount is kept as formatted text with a thousands separator and two decimals.
        /// Nothing here parses it, so any arithmetic needs an explicit conversion that accepts
        /// those separators.
        /// </summary>
        private string strReserves = "1,000,000.00";
        private string strClaimStatus = "Accepted";
        private string strClaimType = "LTD";

        /// <summary>
        /// The body does nothing: every starting value comes from the field initializers, which run
        /// before it.
        /// </summary>
        public CaseReferralProperty()
        {             
        }

        /// <summary>
        /// Although the description calls it a two-choice list, the property is a plain string with
        /// no TypeConverter or check. A grid therefore shows a free text box, and any value, such
        /// as "Rush" or a misspelling, is stored as given.
        /// </summary>
        [Category("Core"),
        Description("List with two selection (Standard or Rush)"),
        DefaultValue("")]
        [ReadOnly(false), ]
        public string Handling
        {
            get
            {
                return strHandling;
            }
            set
            {
                strHandling = value;
            }
        }
               
        [Category("Other"),
        Description("Claim number (if applicable)"),
        DefaultValue("")]
        [ReadOnly(false), ]
        public string ControlNo
        {
            get
            {
                return strControlNo;
            }
            set
            {
                strControlNo = value;
            }
        }

        [Category("Other"),
        Description("Policy number (if applicable)"),
        DefaultValue("")]
        [ReadOnly(false), ]
        public string PolicyNo
        {
            get
            {
                return strPolicyNo;
            }
            set
            {
                strPolicyNo = value;
            }
        }
        
        [Category("Core"),
        Description("Referral subtype– RCM (for regular) or HMC if a transfer file from Sun or Other"),
        DefaultValue("")]
        [ReadOnly(false), ]
        public string SubType
        {
            get
            {
                return strSubType;
            }
            set
            {
                strSubType = value;
            }
        }

        [Category("Other"),
        Description("Name of the designate for “Enriched” (already were in process but could not be closed after extended period of time, problem with HMS ….) or empty"),
        DefaultValue("")]
        [ReadOnly(false), ]
        public string Designate
        {
            get
            {
                return strDesignate;
            }
            set
            {
                strDesignate = value;
            }
        }

        [Category("Other"),
        Description("Referral Request message – Free form text – unspecified length"),
        DefaultValue("")]
        [ReadOnly(false), ]
        public string Message
        {
            get
            {
                return strMessage;
            }
            set
            {
                strMessage = value;
            }
        }

        /// <summary>
        /// Portfolio Management Code: Urgent, Opportunity, Extended Duration, Permanent or blank.
        /// Its DefaultValue is the blank code, which the grid's Reset sets.
        /// </summary>
        [Category("Other"),
        Description("Referral Request message – Free form text – unspecified length"),
        DefaultValue("")]
        [ReadOnly(false), ]
        public string PMCode
        {
            get
            {
                return strPMCode;
            }
            set
            {
                strPMCode = value;
            }
        }

        [Category("Other"),
        Description("Refund/Non-Refund/ Ref/Non Ref/ASO/”Blank”"),
        DefaultValue("")]
        [ReadOnly(false), ]
        public string FA
        {
            get
            {
                return strFA;
            }
            set
            {
                strFA = value;
            }
        }

        /// <summary>
        /// DefaultValue here is "Primary diagnosis " with a trailing space, while the field starts
        /// as "Primary diagnosis ...". The two do not match, so Reset replaces the starting text
        /// with the shorter one.
        /// </summary>
        [Category("Core"),
        Description(""),
        DefaultValue("Primary diagnosis ")]
        [ReadOnly(false), ]
        public string Primary
        {
            get
            {
                return strPrimary;
            }
            set
            {
                strPrimary = value;
            }
        }

        [Category("Core"),
        Description("Secondary diagnosis"),
        DefaultValue("")]
        [ReadOnly(false), ]
        public string Secondary
        {
            get
            {
                return strSecondary;
            }
            set
            {
                strSecondary = value;
            }
        }

        [Category("Core"),
        Description("Occupation of the client"),
        DefaultValue("")]
        [ReadOnly(false), ]
        public string Occupation
        {
            get
            {
                return strOcc;
            }
            set
            {
                strOcc = value;
            }
        }

        [Category("Core"),
        Description("This filed is used for any special notes "),
        DefaultValue("")]
        [ReadOnly(false), ]
        public string SpecialHandling
        {
            get
            {
                return strHandlingRequest;
            }
            set
            {
                strHandlingRequest = value;
            }
        }

        /// <summary>
        /// Scores are kept as text ("3" and "7" at start) with no numeric range or format enforced,
        /// so they must be parsed before any numeric comparison.
        /// </summary>
        [Category("Other"),
        Description("CA Score 1"),
        DefaultValue("")]
        [ReadOnly(false), ]
        public string CA_Score_1
        {
            get
            {
                return strCA1;
            }
            set
            {
                strCA1 = value;
            }
        }

        [Category("Other"),
        Description("CA Score 2"),
        DefaultValue("")]
        [ReadOnly(false), ]
        public string CA_Score_2
        {
            get
            {
                return strCA2;
            }
            set
            {
                strCA2 = value;
            }
        }

        [Category("Other"),
        Description("Reserves put aside by insurer ($ amount)"),
        DefaultValue("")]
        [ReadOnly(false), ]
        public string Reserves
        {
            get
            {
                return strReserves;
            }
            set
            {
                strReserves = value;
            }
        }

        /// <summary>
        /// As with Handling, the listed choices are not enforced; the grid offers a text box and
        /// stores any string.
        /// </summary>
        [Category("Other"),
        Description("List with following choices (Accepted / Pending / Closed)"),
        DefaultValue("")]
        [ReadOnly(false), ]
        public string ClaimStatus
        {
            get
            {
                return strClaimStatus;
            }
            set
            {
                strClaimStatus = value;
            }
        }

        [Category("Core"),
        Description("List with following choices  (LTD,STD or ECI)"),
        DefaultValue("")]
        [ReadOnly(false), ]
        public string ClaimType
        {
            get
            {
                return strClaimType;
            }
            set
            {
                strClaimType = value;
            }
        }

        /// <summary>
        /// The empty DefaultValue of a date is read as a DateTime (DateTime.MinValue), so the
        /// grid's Reset sets that value instead of failing on a string.
        /// </summary>
        [Category("Dates"),
        Description("Change of Definition"),
        DefaultValue(typeof(DateTime), "")]
        [ReadOnly(false), ]
        public DateTime COD
        {
            get
            {
                return dtCOD;
            }
            set
            {
                dtCOD = value;
            }
        }

        /// <summary>
        /// Because a DateTime cannot hold an empty value, Reset sets DateTime.MinValue here rather
        /// than clearing the date.
        /// </summary>
        [Category("Dates"),
        Description("Date of Disability"),
        DefaultValue(typeof(DateTime), "")]
        [ReadOnly(false), ]
        public DateTime DOD
        {
            get
            {
                return dtDOD;
            }
            set
            {
                dtDOD = value;
            }
        }

        [Category("Dates"),
        Description("Date of Birth"),
        DefaultValue(typeof(DateTime), "")]
        [ReadOnly(false), ]
        public DateTime DOB
        {
            get
            {
                return dtDOB;
            }
            set
            {
                dtDOB = value;
            }
        }

        [Category("Dates"),
        Description("Forecast Closure Date"),
        DefaultValue(typeof(DateTime), "")]
        [ReadOnly(false), ]
        public DateTime FCD
        {
            get
            {
                return dtFCD;
            }
            set
            {
                dtFCD = value;
            }
        }

        /// <summary>
        /// With no DisplayName attribute, the grid shows the property name itself, so this date is
        /// listed under its full name rather than an abbreviation like the other dates.
        /// </summary>
        [Category("Dates"),
        Description("Max Benefit Date"),
        DefaultValue(typeof(DateTime), "")]
        [ReadOnly(false), ]
        public DateTime MaxBenefitDate
        {
            get
            {
                return dtMBD;
            }
            set
            {
                dtMBD = value;
            }
        }
        
    }
}
