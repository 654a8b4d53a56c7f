/*
 * Declares the enumerations and the path structure shared by the database-access code of the tree.
 * They cover the insert, update or no-op database action, the kind of data to read and the NIR
 * procedure type with its text form. They also cover the role of a person in a case and the user
 * kind. ValoreCausa, for example, reads the case value with TipoDato.VALORE.
 */
#region usings


using System.Data.OleDb;
using System.Data;
using System.Data.SqlClient;

using PCTLib;
using System.Windows.Forms;


#endregion usings

namespace PCTAlbero
{
    using DataRow = System.Data.DataRow;
    using System.Configuration.Assemblies;

    /// <summary>
    /// Explicit values 0 to 2, so stored numbers keep their meaning if members are reordered.
    /// </summary>
    public enum AzioneDb
    {
        INSERT = 0,
        UPDATE = 1,
        NESSUNA = 2
    }

    /// <summary>
    /// Groups per-category path strings, with separate entries for parties, the party, the
    /// counterparty, others and the rite/role root.
    /// </summary>
    internal struct PathPerCategoria
    {
        public string rootParti;
        public string parte;
        public string controParte;
        public string altro;
        public string rootRitoRuolo;
    }

    public enum TipoDato
    {
        VALORE,
        TUTTIDISTINCT,
        PARTI_PRATICA,
        RICERCANOME,
        PRATICHE,
        NOMEFILEATTOPRINCIPALEPCT,
        CONTRIBUTOUNIFICATO
    }

    /// <summary>
    /// Backed by short, with 0 meaning no procedure type.
    /// </summary>
    public enum TipoNIR : short
    {
        NESSUNA = 0,
        RICORSO = 1,
        CITAZIONE = 2,
        PIGNORAMENTO = 3
    }

    public static class TipoNIRExtensions
    {
        /// <summary>Il modo in cui il procedimento è introdotto, come lo scrive la NIR</summary>
        public static string ToText(this TipoNIR Tipo)
        {
            // Each named type maps to its label. NESSUNA, and any other number cast to TipoNIR,
            // returns an empty string.
            switch (Tipo)
            {
                case TipoNIR.RICORSO: return "Ricorso";
                case TipoNIR.CITAZIONE: return "Citazione";
                case TipoNIR.PIGNORAMENTO: return "Pignoramento";
                default: return "";
            }
        }
    }

    internal enum TipoPersonaggio
    {
        Parte = 0,
        Controparte = 1,
        Altro = 2
    }

    public enum TipoUtente
    {
        ALL = 0,
        CLIENTE = 1,
        AVVOCATO = 2
    }
}
