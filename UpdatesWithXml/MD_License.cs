/*
 * Decides whether the installed copy is the free edition by comparing the license key from the
 * application's config file with a code built from a number stored, shifted, in the registry under
 * REG_PATH_LICENSE. IsVersioneFree reads both values and turns the number into an activation code
 * with GenActivateCode. It then derives a digit string from part of that code and the text
 * AgendaFREE, and checks whether weaving the key's own expiry date into that string with
 * AddDateToKey reproduces the key. ExtractDateFromKey pulls the date digits back out of a key. The
 * same config file also supplies the software version.
 */
using System;
using System.Windows.Forms;
using System.Xml;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using Microsoft.Win32;

namespace UpdatesWithXml
{
    internal static class MD_License
    {
        //REGISTRY PATH FOR LICENSE
        private const string REG_PATH_LICENSE = "SOFTWARE\\Microsoft\\OtherCatalog\\Test";

        /// <summary>
        /// Undoes MyCrypt: each character is lowered by its distance from the end (length minus
        /// index) and prepended, which also reverses the order; "42" gives '4'-2='2', then
        /// '2'-1='1', so "12". Null or empty input is returned unchanged.
        /// </summary>
        private static string MyDecrypt(string str)
        {
            //Decripta nome contenuto in registry
            char[] chars;
            int i;
            string strtemp = "";
            if (!string.IsNullOrEmpty(str))
            {
                chars = str.ToCharArray();
                for (i = 0; i <= chars.Length - 1; i++)
                {
                    strtemp = Conversions.ToString(Strings.Chr(Strings.Asc(chars[i]) - (chars.Length - i))) + strtemp;
                }
                return strtemp;
            }
            else
            {
                return str;
            }
        }

        /// <summary>
        /// Raises the character at index i by i+1 and prepends it, so the result is shifted and
        /// reversed; "12" gives '2', then '4' in front of it, so "42".
        /// </summary>
        private static string MyCrypt(string str)
        {
            char[] chars;
            int i;
            string strtemp = "";
            if (!string.IsNullOrEmpty(str))
            {
                chars = str.ToCharArray();
                for (i = 0; i <= chars.Length - 1; i++)
                {
                    strtemp = Conversions.ToString(Strings.Chr(Strings.Asc(chars[i]) + (i + 1))) + strtemp;
                }
                return strtemp;
            }
            else
            {
                return str;
            }
        }

        /// <summary>
        /// A numeric CN is parsed into x. A blank or empty CN gets a new random ten-digit number,
        /// which is written through MyCrypt under regKeyToSave. A non-blank, non-numeric CN leaves
        /// x at 0.
        /// </summary>
        private static string GenActivateCode(string CN, string regKeyToSave)
        {
            string ActCode;
            string CondName;
            string CNum;
            int i;
            long Inc;
            long x = 0;
            Random rnd = new Random();

            if (!string.IsNullOrEmpty(CN) && Versioned.IsNumeric(CN))
            {
                x = Conversions.ToLong(CN);
            }

            if (string.IsNullOrEmpty(Strings.Trim(CN)))
            {
                x = 0;
                // Each digit comes from rnd.Next(1, 9), which is 1 to 8, and is multiplied by 10
                // to the power i, so the number always has ten digits and none of them is zero.
                for (i = 9; i >= 0; i--)
                {
                    Inc = rnd.Next(1, 9);

                    for (int k = 1; k <= i; k++)
                    {
                        Inc = Inc * 10;
                    }

                    x = x + Inc;
                }

                // SALVO IL NUMERO IN REGISTRY
                RegistryKey myreg = Registry.LocalMachine.OpenSubKey(REG_PATH_LICENSE, true);
                // The value is stored through MyCrypt so that MyDecrypt in IsVersioneFree can read
                // it back.
                myreg.SetValue(regKeyToSave, MyCrypt(Conversions.ToString(x)));
                myreg.Flush();
                myreg.Close();
            }

            CondName = Conversions.ToString(x);

            string c = "";
            string ch = "";
            int j;

            j = Strings.Len(CondName);

            // Walks CondName from the last digit to the first. ch collects the digits in reverse,
            // and c collects each digit's character raised by 49 plus its 1-based position; '3' at
            // position 2 gives code 51+51=102, 'f', upper-cased to 'F'.
            while (j >= 1)
            {
                CNum = Strings.Mid(CondName, j, 1);
                ch = ch + CNum;
                CNum = Conversions.ToString(Strings.Chr(Strings.Asc(CNum) + 49 + j));
                c = c + Strings.UCase(CNum);
                j = j - 1;
            }

            // For a ten-digit number the code has 16 characters: two letters, the last two digits
            // reversed, a dash, three letters and the other eight digits reversed.
            ActCode = Strings.Mid(c, 1, 2) + Strings.Mid(ch, 1, 2) + "-" + Strings.Mid(c, 3, 3) + Strings.Mid(ch, 3, Strings.Len(ch) - 2);
            return ActCode;
        }

        /// <summary>
        /// The first two digits set how many date digits to pull: their difference when the first
        /// is smaller, otherwise the first digit. Each step reads the digits at i+1 and i+2 of s,
        /// appends their difference or the digit at i+1 to result, and then deletes the digit at
        /// i+1. What remains becomes key, and result is read as an OLE Automation date. A
        /// conversion error returns the whole input as key and DateTime.MinValue; empty input
        /// leaves both unchanged.
        /// </summary>
        private static void ExtractDateFromKey(string keyAndDate, ref string key, ref DateTime expireDate)
        {
            int fromJ;
            int i;
            string s;
            string result;
            try
            {
                if (!string.IsNullOrEmpty(keyAndDate))
                {
                    fromJ = Conversions.ToInteger(Strings.Left(keyAndDate, 1)) < Conversions.ToInteger(Strings.Mid(keyAndDate, 2, 1))
                        ? Conversions.ToInteger(Strings.Mid(keyAndDate, 2, 1)) - Conversions.ToInteger(Strings.Left(keyAndDate, 1))
                        : Conversions.ToInteger(Strings.Left(keyAndDate, 1));

                    s = keyAndDate;

                    result = "";

                    s = Strings.Mid(s, 2);
                    for (i = 1; i <= fromJ; i++)
                    {
                        if (Conversions.ToInteger(Strings.Mid(s, i + 1, 1)) < Conversions.ToInteger(Strings.Mid(s, i + 2, 1)) && Conversions.ToInteger(Strings.Mid(s, i + 1, 1)) != 0)
                        {
                            result = result + Conversions.ToString(Conversions.ToInteger(Strings.Mid(s, i + 2, 1)) - Conversions.ToInteger(Strings.Mid(s, i + 1, 1)));
                        }
                        else
                        {
                            result = result + Conversions.ToString(Conversions.ToChar(Strings.Mid(s, i + 1, 1)));
                        }

                        s = Strings.Mid(s, 1, i) + Strings.Mid(s, i + 2);
                    }

                    key = s;
                    expireDate = DateTime.FromOADate(Conversions.ToDouble(result));
                }
            }
            catch (Exception)
            {
                key = keyAndDate;
                expireDate = DateTime.MinValue;
            }
        }

        /// <summary>
        /// Writes expireDate as its OLE Automation number in text and puts a digit in front of key:
        /// the key's first digit minus the date text's length when that is positive, otherwise the
        /// length. Each date digit is inserted before position i*2+1, as its difference from the
        /// digit already there when it is non-zero and smaller, otherwise as itself. An empty key
        /// gives an empty string.
        /// </summary>
        private static string AddDateToKey(string key, DateTime expireDate)
        {
            int i;
            string result;

            result = "";
            if (!string.IsNullOrEmpty(key))
            {
                string expDate = Conversions.ToString(expireDate.ToOADate());

                if (expDate.Length < Conversions.ToInteger(Strings.Mid(key, 1, 1)))
                {
                    result = Conversions.ToString(Conversions.ToInteger(Strings.Mid(key, 1, 1)) - expDate.Length) + key;
                }
                else
                {
                    result = Conversions.ToString(expDate.Length) + key;
                }

                for (i = 1; i <= expDate.Length; i++)
                {
                    if (Conversions.ToInteger(Strings.Mid(expDate, i, 1)) < Conversions.ToInteger(Strings.Mid(result, (i * 2) + 1, 1)) && Conversions.ToInteger(Strings.Mid(expDate, i, 1)) != 0)
                    {
                        result = Strings.Mid(result, 1, (i * 2)) + Conversions.ToString(Conversions.ToInteger(Strings.Mid(result, (i * 2) + 1, 1)) - Conversions.ToInteger(Strings.Mid(expDate, i, 1))) + Strings.Mid(result, (i * 2) + 1);
                    }
                    else
                    {
                        result = Strings.Mid(result, 1, (i * 2)) + Conversions.ToString(Conversions.ToChar(Strings.Mid(expDate, i, 1))) + Strings.Mid(result, (i * 2) + 1);
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Rereads the config file on every call and returns null when the key is absent.
        /// </summary>
        private static string GetConfigValue(string nodePath, string key)
        {
            // Apriamo il file
            XmlNode selectSingleNode = GetFileAgendaExeConfig().SelectSingleNode("configuration/" + nodePath + "/add[@key=\"" + key + "\"]");
            //Se non lo trovo...
            if (selectSingleNode == null)
            {
                //ritorno nulla
                return null;
            }
            else
            {
                //ritorno il valore della chiave
                return selectSingleNode.Attributes["value"].Value;
            }
        }

        private static string GetSerialeLicenza()
        {
            return GetConfigValue("parameters", "licensekey");
        }

        public static string GetVersioneSoftwareFromAgendaExeConfig()
        {
            return GetConfigValue("parameters", "version");
        }

        private static XmlDocument GetFileAgendaExeConfig()
        {
            // When the file is missing, a message is shown and immediate termination is requested
            // before Load is reached.
            string percorsoConfig = MD_Utilita.GetPathAgendaExeConfigDaAggiornare();

            if (!System.IO.File.Exists(percorsoConfig))
            {
                MessageBox.Show("Il file '" + percorsoConfig + "' non è stato trovato.\r\nAggiornamento non possibile.", "Aggiornamento Agenda Legale Elettronica", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                MD_Utilita.TerminaAggiornamento(MD_Main.TipoTerminazione.TerminazioneImmediata);
            }

            XmlDocument objDOM = new XmlDocument();
            objDOM.Load(percorsoConfig);
            return objDOM;
        }

        public static bool IsVersioneFree()
        {
            string licenseNumber = GetSerialeLicenza();

            RegistryKey r = Registry.LocalMachine.OpenSubKey(REG_PATH_LICENSE);
            // The key is created when absent, so on a first run cn is missing, condNum comes out
            // null or empty, and GenActivateCode makes and stores a new number.
            if (r == null) r = Registry.LocalMachine.CreateSubKey(REG_PATH_LICENSE);

            string condNum = MyDecrypt(Conversions.ToString(r.GetValue("cn")));
            r.Flush();
            r.Close();

            string CondName = GenActivateCode(condNum, "cn");

            string c;

            // Keeps characters 3–4 of the activation code, the first two reversed digits, and
            // everything from character 9 on; for a 16-character code that is ten digits.
            string code = Strings.Mid(CondName, 3, 2) + Strings.Mid(CondName, 9, Strings.Len(CondName));

            c = "";

            int intcode;

            int i;

            // Digits are taken from last to first. Each is XORed with the digit count and reduced
            // mod 10, then XORed with the character code of the AgendaFREE letter at position i
            // mod 10 plus 1 and reduced mod 10 again.
            for (i = Strings.Len(code); i >= 1; i--)
            {
                intcode = Conversions.ToInteger(Strings.Mid(code, i, 1));
                intcode = (intcode ^ Strings.Len(code)) % 10;

                intcode = (intcode ^ Strings.Asc(Strings.Mid("AgendaFREE", (i % Strings.Len("AgendaFREE")) + 1, 1))) % 10;
                c = c + Conversions.ToString(intcode);
            }

            string str = c;
            DateTime expireDate = default(DateTime);
            // Only the part of the license key after the first dash is compared; with no dash
            // IndexOf gives -1 and the whole key is used.
            string fullStoredKey = licenseNumber.Substring(licenseNumber.IndexOf('-') + 1);
            string storedKey = fullStoredKey;

            string key = "";
            ExtractDateFromKey(storedKey, ref key, ref expireDate);

            bool result;
            // A match needs this machine's stored number and the key's own embedded date; the date
            // itself is not compared with the current date here.
            if (AddDateToKey(str, expireDate).Equals(fullStoredKey))
            {
                result = true;
            }
            else
            {
                result = false;
            }

            return result;
        }
    }
}
