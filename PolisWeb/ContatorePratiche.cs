/*
 * Groups case file counts: a total fixed by the constructor and four tallies that start at zero.
 */
namespace PolisWeb
{
    /// <summary>
    /// Classe di comodo per memorizzare conteggi di pratiche all'interno dell'applicativo    
    /// </summary>
    public class ContatorePratiche
    {
        public int Totali;
        public int Importate;
        public int Aggiornate;
        public int NonImportatePerchèNuove;
        public int AggiornateParzialmentePerchèDefinite;

        /// <summary>
        /// Nothing checks the total against the other counts or rejects a negative value.
        /// </summary>
        public ContatorePratiche(int numeroTotalePratiche)
        {
            this.Totali = numeroTotalePratiche;
            this.Importate = 0;
            this.Aggiornate = 0;
            this.AggiornateParzialmentePerchèDefinite = 0;
            this.NonImportatePerchèNuove = 0;
        }
    }
}
