using System.IO;

namespace Utilities
{
    /// <summary>
    /// Rappresenta i campi necessari per la gestione di un allegato nella ricezione o trasmissione di mail
    /// </summary>
    public class AllegatoEmail
    {
        /// <summary>
        /// A mail attachment and, if one is present on disk, its signed copy.
        /// </summary>
        public bool DaFirmare;
        public string Estensione;
        public string NomeFile;
        public long Dimensione;
        /// <summary>
        /// Il file allegato
        /// </summary>
        public FileInfo file;
        /// <summary>
        /// Il file firmato digitalmente (null se non è firmato)
        /// </summary>
        public FileInfo fileFirmato;

        /// <summary>
        /// Crea un nuovo allegato mail
        /// </summary>
        /// <param name="NomeFile">Il nome con estensione</param>
        /// <param name="CartellaFile">La cartella in cui è contenuto il file</param>
        /// <param name="DaFirmare">Il valore che indica se il file deve (o è) firmato</param>
        /// <param name="DimensioneInBytesFromDb">La dimensione in bytes del file in database, da utilizzarsi solo se il file non esiste nei percorsi indicati</param>
        /// <param name="NomeFileFirmato">Il nome del file firmato, se questo esiste verrà cercato e se esiste, verrà impostato come file firmato digitalmente</param>
        public AllegatoEmail(string NomeFile, string CartellaFile, bool DaFirmare, long DimensioneInBytesFromDb, string NomeFileFirmato = "")
        {
            this.NomeFile = NomeFile;
            // Stored without the dot. For example, "atto.pdf" gives "pdf", and a name with no
            // extension gives "".
            this.Estensione = EliminaPuntoEstensione(Path.GetExtension(NomeFile));
            this.DaFirmare = DaFirmare;
            this.file = new FileInfo(Path.Combine(CartellaFile, NomeFile));
            if (!string.IsNullOrEmpty(NomeFileFirmato))
            {
                var fileFirmato_ = new FileInfo(Path.Combine(CartellaFile, NomeFileFirmato));
                // A signed name that does not exist on disk leaves fileFirmato null, the same as
                // passing no name.
                fileFirmato = fileFirmato_.Exists ? fileFirmato_ : null;
            }
            else
            {
                fileFirmato = null;
            }

            // The size from the database is used only when the file is not found in CartellaFile.
            Dimensione = file.Exists ? file.Length : DimensioneInBytesFromDb;

            // Registers the icon for the extension, so it must run after Estensione is set.
            Utilita.AggiungiIconaImageList(Estensione);
        }

        private static string EliminaPuntoEstensione(string Estensione)
        {
            // Path.GetExtension returns "" or a string starting with ".", so at most one leading
            // dot is removed.
            return (Estensione.StartsWith(".")) ? Estensione.Substring(1) : Estensione;
        }
    }
}
