using System;
using System.Net;

namespace Giurisprudenza
{
    public class Libreria
    {
        #region Image

        public System.Drawing.Image ImageFromFile(string immagine)
        {
            try
            {
                // Looks only in the _Images\18 folder under the executable and adds ".png", so
                // pass the bare name.
                return System.Drawing.Image.FromFile(System.Windows.Forms.Application.StartupPath + @"/_Images/18/" + immagine + ".png");
            }
            catch (Exception)
            { return null; }
        }

        #endregion

        #region gestione dati

        /// <summary>
        /// Ritorna true se il valore è una data valida
        /// </summary>
        protected bool IsDate(string date)
        {
            // Parses with the current culture, so "03/04/2020" may be read as either March or
            // April depending on machine settings.
            try
            {
                DateTime.Parse(date);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Ritorna la data convertendo in dispositivo il valore
        /// </summary>
        /// <param name="valore">valore da convertire</param>
        /// <returns>la data convertita o, se non è possibile, il 01/01/1900</returns>
        public DateTime GetDate(string valore)
        {
            // Unparsable input, including null, gives 1 January 1900 as a sentinel instead of
            // throwing.
            if (!IsDate(valore))
                return new DateTime(1900, 1, 1);
            else
                return DateTime.Parse(valore);
        }

        /// <summary>
        /// Ritorna il double convertendo in dispositivo il valore
        /// </summary>
        /// <param name="valore">valore da convertire</param>
        /// <returns>il valore convertito o 0 se non è possibile convertirlo</returns>
        public double GetDouble(string valore)
        {
            double risultato;
            // Culture dependent: on an Italian machine "1,5" gives 1.5 while "1.5" may not, and
            // failure yields 0, just like a real zero.
            if (!double.TryParse(valore, out risultato))
                return 0;
            else
                return risultato;
        }

        /// <summary>
        /// Ritorna il long convertendo in dispositivo il valore
        /// </summary>
        /// <param name="valore">valore da convertire</param>
        /// <returns>il valore convertito o 0 se non è possibile convertirlo</returns>
        public long GetLong(string valore)
        {
            // Out-of-range values such as "9223372036854775808" fail the check and return 0.
            if (!isNumeric(valore))
                return 0;
            else
                return long.Parse(valore);
        }

        /// <summary>
        /// Ritorna true se il valore è un numero intero valido
        /// </summary>
        /// <param name="valore">valore da verificare</param>
        public bool isNumeric(string valore)
        {
            try
            {
                // Accepts only whole numbers that fit in a long; "1.0" and null both return false.
                long.Parse(valore);
                return true;
            }
            catch
            {
                return false;
            }
        }        

        #endregion

        #region internet

        public void installRootAuthorityCertificate()
        {
            try
            {
                System.Security.Cryptography.X509Certificates.X509Certificate2 cert =
                    new System.Security.Cryptography.X509Certificates.X509Certificate2(System.Windows.Forms.Application.StartupPath + "\\RootCAJus.cer");

                System.Security.Cryptography.X509Certificates.X509Store store = new System.Security.Cryptography.X509Certificates.X509Store(System.Security.Cryptography.X509Certificates.StoreName.Root, System.Security.Cryptography.X509Certificates.StoreLocation.LocalMachine);
                // Writing to the LocalMachine Root store needs administrator rights; without them
                // the exception is shown and nothing is installed.
                store.Open(System.Security.Cryptography.X509Certificates.OpenFlags.ReadWrite);

                store.Add(cert);
                store.Close();
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show("Impossibile installare il certificato RootCAJus nell'archivio delle autorità.\n\nEccezione: " + ex.Message, System.Windows.Forms.Application.ProductName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Restituisce l'indirizzo IP del computer in uso.
        /// </summary>
        /// <returns>indirizzo IP del computer in uso</returns>
        public string GetIPComputer()
        {
            // Returns the first IPv4 address from the host's DNS entry; if there is none, the
            // result is an empty string.
            IPAddress[] addresses = Dns.GetHostEntry(Dns.GetHostName()).AddressList;

            foreach (IPAddress address in addresses)
                if (address.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork)
                    return address.ToString();

            return "";
        }
        #endregion
    }
}
