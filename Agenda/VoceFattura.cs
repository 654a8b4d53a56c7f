/*
 * Models one line of a Fattura and provides a parameterized INSERT for it into
 * FattureParcelle_Compensi. The VoceCompenso constructor and the DataRow constructor both chain
 * into the field-by-field constructor, which also derives the text form of the tariff sector. The
 * insert helper takes the parent ID as an argument instead of reading the item's own
 * IdFatturaParcella, so an item can be built before its parent Fattura has an ID.
 */
using System;
using Agenda;
using System.Data.Common;
using Utilities;
using System.Data.OleDb;
using System.Windows.Forms;

namespace Agenda
{
    public class VoceFattura 
    {
        #region Proprietà
        /// <summary>
        /// Set to -1 by the VoceCompenso constructor; the INSERT lists no ID column, so this value
        /// is never written.
        /// </summary>
        public long ID;
        public long IdFatturaParcella;
        public int OrdineDiStampaInFattura;
        public long CodPratica;
        public string Descrizione;        
        public double Quantita;
        public double Importo;
        public double Esente;
        public DateTime DataCompenso;
        public bool AttivitaOraria;
        public bool FlagSpesa;
        public short AnnoTariffa;
        public short? SettoreTariffario;
        /// <summary>
        /// Computed only in the main constructor, so assigning SettoreTariffario afterwards leaves
        /// this text out of date.
        /// </summary>
        public string SettoreTariffarioStringed;
        public bool UsaFondoSpese;
        public long? IdCompensoPratica;
        /// <summary>
        /// Every constructor leaves this null; it is only filled if a caller assigns it.
        /// </summary>
        public VoceCompenso CompensoCorrispondente; 
        #endregion;

        #region Costruttori
        /// <summary>
        /// Compenso must be non-null because its members are read directly. A null FatturaParcella
        /// gives IdFatturaParcella -1. Importo comes from
        /// ImportiAumentiRiduzioni.ImportoAumentatoOridotto, not from a base amount.
        /// </summary>
        public VoceFattura(VoceCompenso Compenso, Fattura FatturaParcella, int OrdineDiStampa)
            : this (-1, FatturaParcella == null? -1 : FatturaParcella.ID, Compenso.IDCompensoPratica, OrdineDiStampa, Compenso.CodPratica, Compenso.Descrizione, Compenso.Quantita, Compenso.ImportiAumentiRiduzioni.ImportoAumentatoOridotto, Compenso.Esente, Compenso.DataCompenso, Compenso.AttivitaOraria, Compenso.FlagSpesa, 
            Compenso.AnnoTariffa, Compenso.SettoreTariffario, Compenso.UsaFondoSpese)
        {
        }
        /// <summary>
        /// Columns are read by name. IdCompensoPratica DBNull becomes null, and SettoreTariffario
        /// goes through ShortOrNull. ID, IdFatturaParcella and DataCompenso use Convert directly,
        /// so a DBNull in those columns throws. CodPratica is read as an int and widened to long.
        /// </summary>
        public VoceFattura(System.Data.DataRow RecordDb)
            : this(Convert.ToInt64(RecordDb["ID"]), Convert.ToInt64(RecordDb["IdFatturaParcella"]), RecordDb["IdCompensoPratica"] == DBNull.Value ? (long?)null : Convert.ToInt64(RecordDb["IdCompensoPratica"]),
                   LetturaDb.Int(RecordDb["OrdineStampaInFattura"]), LetturaDb.Int(RecordDb["CodPratica"]), RecordDb["Descrizione"].ToString(), LetturaDb.Double(RecordDb["Quantita"]), LetturaDb.Double(RecordDb["Importo"]),
                   LetturaDb.Double(RecordDb["Esente"]), Convert.ToDateTime(RecordDb["DataCompenso"]), LetturaDb.Bool(RecordDb["AttivitaOraria"]), LetturaDb.Bool(RecordDb["FlagSpesa"]),
                   LetturaDb.Short(RecordDb["AnnoTariffa"]), LetturaDb.ShortOrNull(RecordDb["SettoreTariffario"]), LetturaDb.Bool(RecordDb["UsaFondoSpese"]))
        {
        }
        public VoceFattura(long ID, long IdFatturaParcella, long? IdCompensoPratica, int OrdineDiStampaInFattura, long CodPratica, string Descrizione, double Quantita, double Importo, 
            double Esente, DateTime DataCompenso, bool AttivitaOraria, bool FlagSpesa, short AnnoTariffa, short? SettoreTariffario, bool UsaFondoSpese)
        {
            this.ID = ID;
            this.IdFatturaParcella = IdFatturaParcella;
            this.IdCompensoPratica = IdCompensoPratica;
            this.OrdineDiStampaInFattura = OrdineDiStampaInFattura;
            this.CodPratica = CodPratica;
            this.Descrizione = Descrizione;
            this.Quantita = Quantita;
            this.Importo = Importo;
            this.Esente = Esente;
            this.DataCompenso = DataCompenso;
            this.AttivitaOraria = AttivitaOraria;
            this.FlagSpesa = FlagSpesa;
            this.AnnoTariffa = AnnoTariffa;
            this.SettoreTariffario = SettoreTariffario;
            // Uses the sector value just assigned on the line above, so the two fields agree at
            // construction.
            this.SettoreTariffarioStringed = VoceCompenso.SettoreTariffarioToString(this.SettoreTariffario);
            this.UsaFondoSpese = UsaFondoSpese;
            this.CompensoCorrispondente = null;
        } 
        #endregion;

        #region Funzioni aggiunte a volte per agevolare l'implementazione di popolamento di parcelle

        /// <summary>
        /// OleDb binds parameters by position, not by name, so the Add calls below must stay in the
        /// same order as the VALUES list; inserting or reordering one shifts every later value into
        /// the wrong column.
        /// </summary>
        public static QueryConParametri GeneraQueryInsertIntoDatabase(VoceFattura VoceInFattura, long IdFatturaParcella)
        {
            QueryConParametri QueryInsertVoce = new QueryConParametri();
            QueryInsertVoce.Query = "INSERT INTO FattureParcelle_Compensi (IdFatturaParcella, IdCompensoPratica, OrdineStampaInFattura, CodPratica, Descrizione, Quantita, Importo, Esente, DataCompenso, AttivitaOraria, FlagSpesa, AnnoTariffa, SettoreTariffario, UsaFondoSpese) " +
            "VALUES (@IdFatturaParcella, @IdCompensoPratica, @OrdineStampaInFattura, @CodPratica, @Descrizione, @Quantita, @Importo, @Esente, @DataCompenso, @AttivitaOraria, @FlagSpesa, @AnnoTariffa, @SettoreTariffario, @UsaFondoSpese)";

            // Uses the argument rather than VoceInFattura.IdFatturaParcella, so an item built with
            // -1 can still be stored under its real parent.
            QueryInsertVoce.Parametri.Add(new OleDbParameter("IdFatturaParcella", IdFatturaParcella));
            // A nullable with no value is mapped to DBNull.Value so the column receives SQL NULL;
            // the object cast lets both sides of ?? share one type.
            QueryInsertVoce.Parametri.Add(new OleDbParameter("IdCompensoPratica", VoceInFattura.IdCompensoPratica ?? (object)DBNull.Value));
            QueryInsertVoce.Parametri.Add(new OleDbParameter("OrdineStampaInFattura", VoceInFattura.OrdineDiStampaInFattura));
            QueryInsertVoce.Parametri.Add(new OleDbParameter("CodPratica", VoceInFattura.CodPratica));
            QueryInsertVoce.Parametri.Add(new OleDbParameter("Descrizione", VoceInFattura.Descrizione));
            QueryInsertVoce.Parametri.Add(new OleDbParameter("Quantita", VoceInFattura.Quantita));
            QueryInsertVoce.Parametri.Add(new OleDbParameter("Importo", VoceInFattura.Importo));
            QueryInsertVoce.Parametri.Add(new OleDbParameter("Esente", VoceInFattura.Esente));
            // The date passes through DbUtils.GetDateWithoutMilliseconds before it is bound.
            QueryInsertVoce.Parametri.Add(new OleDbParameter("DataCompenso", DbUtils.GetDateWithoutMilliseconds(VoceInFattura.DataCompenso)));
            QueryInsertVoce.Parametri.Add(new OleDbParameter("AttivitaOraria", VoceInFattura.AttivitaOraria));
            QueryInsertVoce.Parametri.Add(new OleDbParameter("FlagSpesa", VoceInFattura.FlagSpesa));
            QueryInsertVoce.Parametri.Add(new OleDbParameter("AnnoTariffa", VoceInFattura.AnnoTariffa));
            QueryInsertVoce.Parametri.Add(new OleDbParameter("SettoreTariffario", VoceInFattura.SettoreTariffario ?? (object)DBNull.Value));
            QueryInsertVoce.Parametri.Add(new OleDbParameter("UsaFondoSpese", VoceInFattura.UsaFondoSpese));
            return QueryInsertVoce;
        }

        #endregion;
    }
}
