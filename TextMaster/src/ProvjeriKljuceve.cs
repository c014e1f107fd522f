using System;
using System.Globalization;
using System.IO;

namespace TextMaster
{
    /// <summary>
    /// Checks the registration keys (LSCK0001.TML and, beside it, LSCK0002.TML) through
    /// NorreLix.TMLicensing. ProvjeriKljuc never throws: every failure leaves OK false and says why
    /// in Error, so the start-up check in Form1_Load stays in force.
    /// </summary>
    public class ProvjeriKljuceve
    {
        /// <summary>
        /// True only when the keys decrypted and hold a registered name.
        /// </summary>
        public bool OK = false;
        public string Error = "";
        /// <summary>
        /// True when the key carries an expiry date; Expires then holds it.
        /// </summary>
        public bool UsingExpireDate = false;
        public DateTime Expires = DateTime.MaxValue;
        public string Name = "";
        public string Version = "";
        public string VersionNumber = "";
        public string Seats = "";
        public string Affiliate = "";

        public void ProvjeriKljuc(string KeyFile)
        {
            OK = false;
            Error = "";
            UsingExpireDate = false;
            Expires = DateTime.MaxValue;
            Name = Version = VersionNumber = Seats = Affiliate = "";
            try
            {
                if (!File.Exists(KeyFile))
                {
                    Error = "Registration key file " + KeyFile + " not found.";
                    return;
                }
                NorreLix.TMField[] Polja = new NorreLix.TMLicensing().TextMasterCheck(KeyFile);
                Name = Tekst(Polja, 0);
                Version = Tekst(Polja, 1);
                VersionNumber = Tekst(Polja, 2);
                Seats = Tekst(Polja, 3);
                Affiliate = Tekst(Polja, 5);
                string Istek = Tekst(Polja, 4);
                if (Istek != "")
                {
                    // A date that cannot be read counts as an invalid key, not as a key without
                    // expiry.
                    if (!DateTime.TryParse(Istek, CultureInfo.InvariantCulture, DateTimeStyles.None, out Expires)
                        && !DateTime.TryParse(Istek, out Expires))
                    {
                        Expires = DateTime.MinValue;
                        Error = "Registration keys hold an unreadable expiry date.";
                        return;
                    }
                    UsingExpireDate = true;
                }
                if (Name == "")
                {
                    Error = "Registration keys are not valid.";
                    return;
                }
                OK = true;
            }
            catch (Exception ex)
            {
                OK = false;
                Error = ex.Message;
            }
        }

        private static string Tekst(NorreLix.TMField[] Polja, int i)
        {
            if (Polja == null || Polja.Length <= i || Polja[i] == null || Polja[i].Text == null) return "";
            return Polja[i].Text.Trim();
        }
    }
}
