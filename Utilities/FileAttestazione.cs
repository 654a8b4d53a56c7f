using System.IO;
using System.ComponentModel;

namespace Utilities
{
    /// <summary>
    /// A file attached to a certificate of conformity, with its description and its kind.
    /// </summary>
    public class FileAttestazione
    {
        public FileInfo FileInserito;
        /// <summary>
        /// Descrizione dell'atto. Entra nel testo dell'allegato conforme (ma non ha relazione col nome del file)
        /// </summary>
        public string Descrizione;
        public TipoFileAllegato TipoFile;

        /// <summary>
        /// The Description attributes hold the labels shown for each kind. NonSpecificato is 0, so
        /// an unset value falls on it.
        /// </summary>
        public enum TipoFileAllegato
        {
            [Description("[Non specificato]")]
            NonSpecificato = 0,
            [Description("Scansione documento cartaceo")]
            Immagine = 1,
            [Description("Copia informatica da fascicolo")]
            Documento = 2,
            [Description("Originale informatico")]
            NativoDigitale = 3,
            [Description("Copia analogica")]
            CopiaAnalogica = 4,
        }

        /// <summary>
        /// Restituisce l'oggetto con le informazioni dell'allegato di attestazione conforme
        /// </summary>
        /// <param name="PercorsoFileInserito">Il percorso completo del file, incluso il suo nome e la sua estensione</param>
        public FileAttestazione(string PercorsoFileInserito, string Descrizione, TipoFileAllegato TipoFile)
        {
            // FileInfo does not check that the path exists.
            this.FileInserito = new FileInfo(PercorsoFileInserito);
            // A null or blank description becomes "", so Descrizione is never null.
            this.Descrizione = (!string.IsNullOrWhiteSpace(Descrizione) ? Descrizione : "");
            this.TipoFile = TipoFile;
        }
    }
}
