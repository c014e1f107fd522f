/*
 * Turns an array of key:value command-line arguments into server, database list, document GUID,
 * document key and authentication settings, read through get-only properties. Parsing runs in the
 * constructor and again whenever Parse is called. Setting ArgList only replaces the array, so
 * Parse() must follow before the properties change. Keys are matched without regard to case,
 * unknown keys are ignored, and a repeated key keeps its last value.
 */
using System;

namespace GardeZo
{
    public class CommandLineArguments
    {

        string[] strDBs;
        string strDocGUID;
        string strDocKey;
        private string[] args;


        public string[] ArgList
        {
            set { args = value; }
        }

        string strServer = "";
        /// <summary>
        /// -1 means no recognised AUTHENTICATION value; 0 is WINDOWS and 1 is SQL.
        /// </summary>
        int intAuth = -1;

        public int Authentication
        {
            get
            {
                return intAuth;
            }
        }

        public string Server
        {
            get
            {
                return strServer;
            }
        }

        public string[] DBs
        {
            get
            {
                return strDBs;
            }
        }

        public string DocGUID
        {
            get
            {
                return strDocGUID;
            }
        }

        public string DocKey
        {
            get
            {
                return strDocKey;
            }
        }

        public CommandLineArguments(string[] ArgList)
        {
            args = ArgList;

            Parse();
        }

        /// <summary>
        /// Stored values are not cleared first, so a setting absent from the new arguments keeps
        /// what an earlier parse stored.
        /// </summary>
        public void Parse(string[] ArgList)
        {
            args = ArgList;

            Parse();
        }

        public void Parse()
        {
            //SERVER AND DATABASE INFO
            //          server:server_name
            //          db:(db1,db2)
            //          authentications:(windows,sql)

            try
            {
                string strKey = "";
                string strValue = "";

                // A null args array throws here, and the exception leaves through the catch below.
                foreach (string aelement in args)
                {
                    // The first colon must sit at index 1 or later and must not be the last
                    // character, so "db:" and ":x" are both skipped.
                    if ( ( aelement.IndexOf(':') >= 1 ) && (aelement.Length - 1 != aelement.IndexOf(':')) )
                    {

                        strKey = aelement.ToUpper().Substring(0, aelement.IndexOf(':'));
                        switch (strKey.Trim())
                        {
                            case "SERVER":
                                strServer = aelement.Substring(aelement.IndexOf(':') + 1).Trim();
                                break;
                            case "DB":
                                // Entries are not trimmed or filtered: "db:a, b" yields "a" and "
                                // b", and "db:a,,b" yields an empty middle entry.
                                strDBs = (aelement.Substring(aelement.IndexOf(':') + 1)).Split(new char[] { ',' });
                                break;
                            case "DGUID":
                                strDocGUID = (aelement.Substring(aelement.IndexOf(':') + 1)).Trim();
                                break;
                            case "DKEY":
                                strDocKey = (aelement.Substring(aelement.IndexOf(':') + 1)).Trim();
                                break;
                            case "AUTHENTICATION":
                                strValue = (aelement.Substring(aelement.IndexOf(':') + 1)).Trim().ToUpper();
                                switch (strValue)
                                {
                                    case "WINDOWS":
                                        intAuth = 0;
                                        break;
                                    case "SQL":
                                        intAuth = 1;
                                        break;
                                    default:
                                        intAuth = -1;
                                        break;
                                }
                                break;

                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

    }
}
