/*
 * Holds six public integer counters, in an attachment group and a document group, each counting
 * downloaded items, items already in the database and download errors.
 */
namespace PolisWeb
{
    /// <summary>
    /// Classe per il conteggio e la memorizzazione dei documenti scaricati per ogni interrogazione
    /// </summary>
    public class ContatoreDocumenti
    {
        /// <summary>
        /// Attachment counters, all zero at construction.
        /// </summary>
        public int numeroAllegatiScaricati;
        public int numeroAllegatiGiaPresentiDb;
        public int numeroAllegatiErroriDownload;

        /// <summary>
        /// Document counters, kept separate from attachments.
        /// </summary>
        public int numeroDocumentiScaricati;
        public int numeroDocumentiGiaPresentiDb;
        public int numeroDocumentiErroriDownload;

        public ContatoreDocumenti()
        {
            this.numeroAllegatiScaricati = 0;
            this.numeroAllegatiGiaPresentiDb = 0;
            this.numeroAllegatiErroriDownload = 0;

            this.numeroDocumentiScaricati = 0;
            this.numeroDocumentiGiaPresentiDb = 0;
            this.numeroDocumentiErroriDownload = 0;
        }
    }
}
