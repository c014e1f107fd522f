/*
 * Reads the first line of a license file, turns it into a digit-string passphrase, and uses that
 * passphrase to open a second, encrypted pipe-delimited file through a TMConnection. The second
 * file's path comes from the first by swapping "001" for "002". One parsed line of that file fills
 * six named fields, which are returned to the caller. The connection is fully configured before
 * Open, then read once and closed. Any failure surfaces as an ApplicationException whose message
 * starts with "License Check Failed:".
 */
using System;
using TMAddressCleansing;

namespace NorreLix
{
    /// <summary>
    /// Summary description for TMLicensing.
    /// </summary>
    public class TMLicensing
    {
        public TMField[] TextMasterCheck(string PrviKljuc)
        {
            TMAddressCleansing.TMConnection tConnection = new TMAddressCleansing.TMConnection();
            // Set only between a successful Open and the Close, so the catch closes the connection
            // only when it was actually opened.
            bool blnCrypting = false;
            string TempFile;
            string KljucValjda;

            System.IO.StreamReader oRead;

            string PasswordPhrase;
            string DecryptText;
            char[] Asci;
            int AsciValue;
            int temp;
            char pwchar;
            try
            {
                TempFile = "";
                // Every "001" in the path becomes "002", e.g. "key001.lic" gives "key002.lic",
                // which is the file holding the encrypted fields.
                KljucValjda = PrviKljuc.Replace("001", "002");

                oRead = new System.IO.StreamReader(PrviKljuc, System.Text.Encoding.Default);
                // Only the first line counts; an empty file makes ReadLine return null, the
                // Replace below then throws, and the catch reports a failed check.
                TempFile = oRead.ReadLine();
                oRead.Close();
                oRead.Dispose();
                PasswordPhrase = new System.Text.StringBuilder(255).ToString();
                DecryptText = "";
                // Spaces are dropped and letters upper-cased before trimming, so only the last 20
                // remaining characters of the line feed the key.
                PasswordPhrase = TempFile.Replace(" ", "");
                PasswordPhrase = PasswordPhrase.ToUpper();
                if (PasswordPhrase.Length > 20)
                {
                    PasswordPhrase = PasswordPhrase.Substring(PasswordPhrase.Length - 20, 20);
                }

                if (PasswordPhrase.Length < 20)
                {
                    // A shorter phrase gets the fixed suffix appended whole, so its length then
                    // lies between 20 and 39.
                    PasswordPhrase = PasswordPhrase + "PASSPHRASE_PADDING__";
                }
                Asci = PasswordPhrase.ToCharArray();
                foreach (char encodedChar in Asci)
                {
                    // Each character keeps only the last decimal digit of its code: 'A' is 65,
                    // 65/10 is 6, 65-60 leaves 5, and 48+5 gives the character '5'.
                    AsciValue = System.Convert.ToInt32(encodedChar);
                    temp = AsciValue / 10;
                    AsciValue = AsciValue - temp * 10;
                    pwchar = System.Convert.ToChar(48 + AsciValue);
                    DecryptText = DecryptText + System.Convert.ToString(pwchar);


                }
                tConnection.ConnectionString = KljucValjda;
                tConnection.Type = "DELIMITED";
                tConnection.Delimiter = "|";
                // Count has to agree with the six slots created below, each starting with empty
                // text.
                tConnection.FieldArray = new TMField[6];
                tConnection.Count = 6;
                tConnection.FieldArray[0] = new TMField();
                tConnection.FieldArray[0].Name = "Name";
                tConnection.FieldArray[0].Text = "";

                tConnection.FieldArray[1] = new TMField();
                tConnection.FieldArray[1].Name = "Version";
                tConnection.FieldArray[1].Text = "";

                tConnection.FieldArray[2] = new TMField();
                tConnection.FieldArray[2].Name = "VersionNumber";
                tConnection.FieldArray[2].Text = "";

                tConnection.FieldArray[3] = new TMField();
                tConnection.FieldArray[3].Name = "Seats";
                tConnection.FieldArray[3].Text = "";

                tConnection.FieldArray[4] = new TMField();
                tConnection.FieldArray[4].Name = "Expires";
                tConnection.FieldArray[4].Text = "";

                tConnection.FieldArray[5] = new TMField();
                tConnection.FieldArray[5].Name = "Affiliate";
                tConnection.FieldArray[5].Text = "";
                tConnection.TMCCryptoEnable = true;
                tConnection.TMCCryptoHashAlgorithm = "SHA1";
                tConnection.TMCCryptoInitVector = "INIT_VECTOR_0000";
                tConnection.TMCCryptoKeySize = 128;
                // The passphrase is the digit string built above, so the same first line always
                // yields the same key.
                tConnection.TMCCryptoPassPhrase = DecryptText;
                tConnection.TMCCryptoPasswordIterations = 2;
                tConnection.TMCCryptoSaltValue = "SALT_VALUE";
                tConnection.Open(true);
                blnCrypting = true;

                tConnection.ReadNextLineParsed();
                tConnection.Close();
                blnCrypting = false;

                return tConnection.FieldArray;
            }
            catch (System.Exception ex)
            {
                if (blnCrypting) tConnection.Close();
                System.ApplicationException ApplEx;
                // Callers see the original message after the prefix, with Source set to "System".
                ApplEx = new System.ApplicationException("License Check Failed:" + ex.Message);
                ApplEx.Source = "System";
                throw ApplEx;
            }
        }


    }
}
