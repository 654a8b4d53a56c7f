using System;
using System.Text;
using System.Windows.Forms;
using System.Net;
using System.IO;

namespace Utilities
{
    /// <summary>
    /// Download, browser and connectivity helpers. Depending on the flags, errors are shown in
    /// message boxes, logged, thrown, or turned into false or an empty string.
    /// </summary>
    public static class UtilitaInternet
    {
        /// <summary>
        /// Scarica il contenuto di un URL cliccabile nel percorso specificato. Gestisce le eventuali eccezioni con dei messaggi di errore
        /// </summary>
        /// <param name="urlDownload"></param>
        /// <param name="outputFileName"></param>
        /// <param name="silenziaEccezioni"></param>
        /// <returns></returns>
        public static bool DownloadFileSilent(string urlDownload, string outputFileName, bool silenziaEccezioni)
        {
            //Eventuali file preesistenti vengono cancellati
            if (File.Exists(outputFileName)) { File.Delete(outputFileName); }

            //Creo da codice le cartelle se queste non esistono
            string DirectoryDestinazione = Path.GetDirectoryName(outputFileName);
            if (!string.IsNullOrEmpty(DirectoryDestinazione) && !Directory.Exists(DirectoryDestinazione)) { Directory.CreateDirectory(DirectoryDestinazione); }

            bool esitoDownload = false;
            try
            {
                using (var client = new WebClient())
                {
                    client.DownloadFile(urlDownload, outputFileName);
                }

                // Success means the file exists after the call, not that it has any particular
                // content.
                if (File.Exists(outputFileName))
                {
                    esitoDownload = true;
                }
            }
            catch (Exception ex)
            {
                if (!silenziaEccezioni)
                {
                    MessageBox.Show("Si é verificato un errore durante il download di un file. Dettaglio errore: \n\n" + ex.Message, "ERRORE", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }

            }

            return esitoDownload;
        }

        /// <summary>
        /// Scarica il contenuto di un URL cliccabile e lo restituisce come stringa. Gestisce le eventuali eccezioni con dei messaggi di errore
        /// </summary>
        /// <param name="urlDownload"></param>
        /// <param name="ThrowsPopupExceptions"></param>
        /// <returns></returns>
        public static string DownloadFileAsString(string urlDownload, bool ThrowsPopupExceptions)
        {
            string esito = "";
            try
            {
                using (var client = new WebClient())
                {
                    esito = client.DownloadString(urlDownload);
                }

            }
            catch (Exception ex)
            {
                if (ThrowsPopupExceptions)
                {
                    MessageBox.Show("Si é verificato un errore durante il download di un file. Dettaglio errore: \n\n" + ex.Message, "ERRORE", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                esito = "";
            }
            return esito;
        }

        /// <summary>
        /// Url = "http://.....aspx"
        /// </summary>
        /// <param name="outputFileName"></param>
        /// <returns></returns>
        public static bool DownloadWebPage(string urlDirectory, string outputFileName, bool ThrowsPopupExceptions, bool WriteLogExceptions)
        {
            // The old file is removed first so a failed download cannot leave the previous copy
            // looking current.
            Utilita.DeleteFile(outputFileName, ThrowsPopupExceptions, WriteLogExceptions, VarUtilities.LogType.Generico);

            string DirectoryDestinazione = Path.GetDirectoryName(outputFileName);
            if (!string.IsNullOrEmpty(DirectoryDestinazione) && !Directory.Exists(DirectoryDestinazione)) { Directory.CreateDirectory(DirectoryDestinazione); }
        

            // With ThrowsPopupExceptions set, errors from the request reach the caller here;
            // otherwise they arrive as an empty string.
            StringBuilder sb = new StringBuilder(DownloadWebPageAsString(urlDirectory, ThrowsPopupExceptions, WriteLogExceptions));
            if (sb.Length > 0)
            {
                File.WriteAllText(outputFileName, sb.ToString());
                if (File.Exists(outputFileName))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// When ThrowsExceptions is false, any network or HTTP error returns an empty string.
        /// Logging happens before any rethrow.
        /// </summary>
        public static string DownloadWebPageAsString(string urlDirectory, bool ThrowsExceptions, bool WriteLogExceptions)
        {
            try
            {
                // Create a request for the URL.
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(urlDirectory);
                // Get the response.
                using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
                {
                    // Get the stream containing content returned by the server.
                    using (StreamReader reader = new StreamReader(response.GetResponseStream()))
                    {
                        // Read the content.
                        return reader.ReadToEnd();
                    }
                }
            }
            catch (Exception exc)
            {
                if (WriteLogExceptions) { GestioneErrori.WriteLogError(VarUtilities.LogType.Generico, exc, false); }
                if (ThrowsExceptions) { throw exc; }
                else { return ""; }
            }
        }


        /// <summary>
        /// Esegue un'istruzione Process.Start() relativa all'url passato come parametro
        /// </summary>
        /// <param name="UrlWeb"></param>
        public static void ApriUrlWeb(string UrlWeb, bool ThrowExceptions = false)
        {
            try
            {
                if (!string.IsNullOrWhiteSpace(UrlWeb))
                    System.Diagnostics.Process.Start(UrlWeb);
            }
            catch (Exception ex)
            {
                if (ThrowExceptions)
                    throw;
                else
                    MessageBox.Show("Errore durante l'apertura di questo indirizzo web:\n" + UrlWeb + "\n\nDettaglio errore: " + ex.Message, "ERRORE", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }


        /// <summary>
        /// Verifico se il PC è connesso ad internet
        /// </summary>
        /// <returns></returns>
        public static bool IsInternetAvailable()
        {
            if (System.Net.NetworkInformation.NetworkInterface.GetIsNetworkAvailable())
            {
                try
                {
                    System.Net.IPHostEntry i = System.Net.Dns.GetHostEntry("www.google.com");
                    return true;
                }
                catch
                {
                    return false;
                }
            }
            return false;
        }

    }

}
