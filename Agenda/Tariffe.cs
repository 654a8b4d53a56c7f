using System.ComponentModel;

namespace Agenda
{
    public static class Tariffe
    {
        /// <summary>
        /// Settore del tariffario di una voce (CompensoPratica/CompensoCliente.SettoreTariffario, salvato come short)
        /// </summary>
        public enum SettoreTariffario : short
        {
            /// <summary>
            /// These numbers are what the SettoreTariffario columns store as short, so renumbering
            /// changes the meaning of saved rows. Each Description holds the sector's label.
            /// </summary>
            [Description("Civile")]
            Civile = 1,
            [Description("Penale")]
            Penale = 2,
            [Description("Stragiudiziale")]
            Stragiudiziale = 3,
            [Description("Stragiudiziale societario")]
            StragiudizialeSocietario = 4,
            [Description("Mediazione")]
            Mediazione = 5,
            [Description("Giudiziale")]
            Giudiziale = 6,
            [Description("Contratto di consulenza")]
            ContrattoConsulenza = 7,
            [Description("Volontaria giurisdizione")]
            VolontariaGiurisdizione = 8,
            [Description("Arbitrale")]
            Arbitrale = 9,
            [Description("Amministrativo")]
            Amministrativo = 10,
            [Description("Civili e penali")]
            CiviliPenali = 11
        }
    }
}
