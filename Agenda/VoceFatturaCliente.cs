/*
 * Holds one client compenso as placed on an invoice or parcel, and builds the row that records it
 * there. Two constructors chain into the full-value one. One takes a live VoceCompensoCliente plus
 * the target document and order, for a line not yet saved. The other takes a row read back from
 * FattureParcelle_CompensiCliente. GeneraQueryInsertIntoDatabase turns an instance into a
 * parameterised INSERT for that link table, with the document ID supplied by the caller.
 */
using System;
using System.Data.OleDb;
using Utilities;

namespace Agenda
{
    public class VoceFatturaCliente
    {
        /// <summary>
        /// -1 for a line built from a live compenso and not yet read back from the database.
        /// </summary>
        public long ID;
        public long IdFatturaParcella;
        public int OrdineDiStampaInFattura;
        public Int64 CodCliente;
        public string Descrizione;
        public double Quantita;
        public double Importo;
        public double Esente;
        public DateTime DataCompenso;
        public bool AttivitaOraria;
        public bool FlagSpesa;
        public short AnnoTariffa;
        public short? SettoreTariffario;
        public string SettoreTariffarioStringed;
        public bool UsaFondoSpese;
        /// <summary>
        /// Null when the stored line refers to no compenso; written back as DBNull.
        /// </summary>
        public long? IdCompensoCliente;
        public VoceCompensoCliente CompensoCorrispondente;

        /// <summary>
        /// Takes the increased-or-reduced amount from ImportiAumentiRiduzioni rather than the
        /// compenso's plain Importo. A null FatturaParcella gives IdFatturaParcella -1, and ID is
        /// always -1 here.
        /// </summary>
        public VoceFatturaCliente(VoceCompensoCliente Compenso, Fattura FatturaParcella, int OrdineDiStampa) :
            this(-1, FatturaParcella == null ? -1 : FatturaParcella.ID, Compenso.IDCompensoCliente, OrdineDiStampa, Compenso.CodCliente, Compenso.Descrizione, Compenso.Quantita, Compenso.ImportiAumentiRiduzioni.ImportoAumentatoOridotto, Compenso.Esente, Compenso.DataCompenso, Compenso.AttivitaOraria, Compenso.FlagSpesa, Compenso.AnnoTariffa, Compenso.SettoreTariffario, Compenso.UsaFondoSpese)
        {

        }

        /// <summary>
        /// A NULL IdCompensoCliente becomes null. Other columns go through the LetturaDb helpers,
        /// except ID, IdFatturaParcella and DataCompenso, which use Convert directly and so require
        /// non-null values.
        /// </summary>
        public VoceFatturaCliente(System.Data.DataRow RecordDb)
            : this(Convert.ToInt64(RecordDb["ID"]), Convert.ToInt64(RecordDb["IdFatturaParcella"]), RecordDb["IdCompensoCliente"] == DBNull.Value ? (long?)null : Convert.ToInt64(RecordDb["IdCompensoCliente"]),
                   LetturaDb.Int(RecordDb["OrdineStampaInFattura"]), LetturaDb.Int(RecordDb["CodCliente"]), RecordDb["Descrizione"].ToString(), LetturaDb.Double(RecordDb["Quantita"]), LetturaDb.Double(RecordDb["Importo"]),
                   LetturaDb.Double(RecordDb["Esente"]), Convert.ToDateTime(RecordDb["DataCompenso"]), LetturaDb.Bool(RecordDb["AttivitaOraria"]), LetturaDb.Bool(RecordDb["FlagSpesa"]),
                   LetturaDb.Short(RecordDb["AnnoTariffa"]), LetturaDb.ShortOrNull(RecordDb["SettoreTariffario"]), LetturaDb.Bool(RecordDb["UsaFondoSpese"]))
        {
        }
        /// <summary>
        /// Also derives SettoreTariffarioStringed from SettoreTariffario; CompensoCorrispondente is
        /// left null for the caller to set.
        /// </summary>
        public VoceFatturaCliente(long ID, long IdFatturaParcella, long? IdCompensoCliente, int OrdineDiStampaInFattura, long CodCliente, String Descrizione, double Quantita, double Importo, double Esente, DateTime DataCompenso, bool AttivitaOraria, bool FlagSpesa, short AnnoTariffa, short? SettoreTariffario, bool UsaFondoSpese)
        {
            this.ID = ID;
            this.IdFatturaParcella = IdFatturaParcella;
            this.IdCompensoCliente = IdCompensoCliente;
            this.OrdineDiStampaInFattura = OrdineDiStampaInFattura;
            this.CodCliente = CodCliente;
            this.Descrizione = Descrizione;
            this.Quantita = Quantita;
            this.Importo = Importo;
            this.Esente = Esente;
            this.DataCompenso = DataCompenso;
            this.AttivitaOraria = AttivitaOraria;
            this.FlagSpesa = FlagSpesa;
            this.AnnoTariffa = AnnoTariffa;
            this.SettoreTariffario = SettoreTariffario;
            this.SettoreTariffarioStringed = VoceCompensoCliente.SettoreTariffarioToString(this.SettoreTariffario);
            this.UsaFondoSpese = UsaFondoSpese;
            this.CompensoCorrispondente = null;
        }

        /// <summary>
        /// The IdFatturaParcella argument is written instead of the instance's own field, so a line
        /// built with -1 can be saved under a document ID known only at insert time. ID is not
        /// written. OleDb binds parameters by position, not name, so the Add order below must
        /// follow the column list.
        /// </summary>
        public static QueryConParametri GeneraQueryInsertIntoDatabase(VoceFatturaCliente VoceInFattura, long IdFatturaParcella)
        {
            QueryConParametri InsertV = new QueryConParametri
            {
                Query   = "INSERT INTO FattureParcelle_CompensiCliente (IdFatturaParcella, IdCompensoCliente, OrdineStampaInFattura, CodCliente, Descrizione, Quantita, Importo, Esente, DataCompenso, AttivitaOraria, FlagSpesa, AnnoTariffa, SettoreTariffario, UsaFondoSpese) " +
                            "VALUES (@IdFatturaParcella, @IdCompensoCliente, @OrdineStampaInFattura, @CodCliente, @Descrizione, @Quantita, @Importo, @Esente, @DataCompenso, @AttivitaOraria, @FlagSpesa, @AnnoTariffa, @SettoreTariffario, @UsaFondoSpese)",
                Parametri = { new OleDbParameter("IdFatturaParcella", IdFatturaParcella) }
            };

            // Nullable values are mapped to DBNull.Value, since a null object would not be sent as
            // a database NULL.
            InsertV.Parametri.Add(new OleDbParameter("IdCompensoCliente", VoceInFattura.IdCompensoCliente.HasValue ? (object)VoceInFattura.IdCompensoCliente.Value : DBNull.Value));
            InsertV.Parametri.Add(new OleDbParameter("OrdineStampaInFattura", VoceInFattura.OrdineDiStampaInFattura));
            InsertV.Parametri.Add(new OleDbParameter("CodCliente", VoceInFattura.CodCliente));
            InsertV.Parametri.Add(new OleDbParameter("Descrizione", VoceInFattura.Descrizione));
            InsertV.Parametri.Add(new OleDbParameter("Quantita", VoceInFattura.Quantita));
            InsertV.Parametri.Add(new OleDbParameter("Importo", VoceInFattura.Importo));
            InsertV.Parametri.Add(new OleDbParameter("Esente", VoceInFattura.Esente));
            // The date goes through DbUtils.GetDateWithoutMilliseconds before binding, unlike the
            // other values, which are passed as they are.
            InsertV.Parametri.Add(new OleDbParameter("DataCompenso", DbUtils.GetDateWithoutMilliseconds(VoceInFattura.DataCompenso)));
            InsertV.Parametri.Add(new OleDbParameter("AttivitaOraria", VoceInFattura.AttivitaOraria));
            InsertV.Parametri.Add(new OleDbParameter("FlagSpesa", VoceInFattura.FlagSpesa));
            InsertV.Parametri.Add(new OleDbParameter("AnnoTariffa", VoceInFattura.AnnoTariffa));
            // A null SettoreTariffario is stored as NULL, matching what LetturaDb.ShortOrNull
            // expects when the row is read back.
            InsertV.Parametri.Add(new OleDbParameter("SettoreTariffario", VoceInFattura.SettoreTariffario.HasValue ? (object)VoceInFattura.SettoreTariffario.Value : DBNull.Value));
            InsertV.Parametri.Add(new OleDbParameter("UsaFondoSpese", VoceInFattura.UsaFondoSpese));

            return InsertV;
        }
    }
}
