/*
 * Simple holder for a package's current StatoPCT, the VersioneAgenda.Release that last changed it,
 * and a legacy-creation flag; the constructor only copies its three arguments into public mutable
 * fields.
 */
using Utilities;
namespace PCTLib
{
    public class InformazioniPct
    {
        public StatoPCT StatoAttuale;
        public VersioneAgenda.Release VersioneUltimaModifica;
        public bool CreatoConVersioneLegacy;

        public InformazioniPct(StatoPCT StatoAttuale, VersioneAgenda.Release VersioneUltimaModifica, bool CreatoConVersioneLegacy)
        {
            this.StatoAttuale = StatoAttuale;
            this.VersioneUltimaModifica = VersioneUltimaModifica;
            this.CreatoConVersioneLegacy = CreatoConVersioneLegacy;
        }
    }
}
