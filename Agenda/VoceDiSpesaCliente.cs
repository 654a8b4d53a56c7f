/*
 * Loads the compensi recorded directly against a client and shapes them for a grid, following the
 * same steps as the practice version. GetVociDiSpesaCliente queries CompensoCliente left-joined to
 * its invoice links, producing one row per linked document. ParseVociDiSpesa merges consecutive
 * rows of one compenso, builds the linked-document strings, and sorts by GetOrdineInGriglia. Plain
 * compensi are then matched to their VoceCompensoCliente tariff entries. The query does not return
 * UsaFondoSpese or SettoreTariffario, so the constructor fixes them to false and null.
 */
using AgendaDatabase;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using Utilities;

namespace Agenda
{
    public class VoceDiSpesaCliente
    {
        /// <summary>
        /// Same numbering as the practice version, although the client query only ever emits tipo
        /// 1.
        /// </summary>
        public enum Tipo : short
        {
            Compenso = 1,
            Diritto = 2,
            Onorario = 3,
        }

        public long ID;
        public DateTime Data;
        public long Attori;
        public double Quantita;
        public double Importo;
        public double Esente;
        public Tipo Tipologia;
        public int OrdineDiStampa;
        public short AnnoTariffa;
        public bool FlagSpesa;
        public string FlagSpesaStringed;
        public Boolean UsaFondoSpese;
        public short? SettoreTariffario;
        public string SettoreTariffarioStringed;
        public bool AttivitaOraria;
        public long CodCliente;
        public string Descrizione;
        /// <summary>
        /// Attached by GetVociDiSpesaCliente when a tariff entry with the same IDCompensoCliente
        /// exists; otherwise null.
        /// </summary>
        public VoceCompensoCliente CompensoCorrispondente;
        public string FatturaCollegataOrFondoSpese;
        public string ProformaCollegata;
        public string ParcellaCollegata;
        public string NotaDiCreditoCollegata;
        public List<IdentificativoFattura> FattureInCuièInserita = new List<IdentificativoFattura>();

        public VoceDiSpesaCliente(DataRow RecordDb, long CodCliente)
        {
            this.ID = Convert.ToInt64(RecordDb["ID"]);
            this.Data = Convert.ToDateTime(RecordDb["Data"]).Date;
            this.Attori = RecordDb["Attori"] == DBNull.Value ? 0 : Convert.ToInt64(RecordDb["Attori"]);
            this.Quantita = Convert.ToDouble(RecordDb["Quantita"]);
            this.Importo = Convert.ToDouble(RecordDb["Importo"]);
            this.Esente = Convert.ToDouble(RecordDb["Esente"]);
            this.Tipologia = (Tipo)Convert.ToInt16(RecordDb["tipo"]);
            this.OrdineDiStampa = Convert.ToInt32(RecordDb["Posizione"]);
            this.AnnoTariffa = RecordDb["AnnoTariffa"] == DBNull.Value ? (short)0 : Convert.ToInt16(RecordDb["AnnoTariffa"]);
            this.FlagSpesa = Convert.ToBoolean(RecordDb["FlagSpesa"]);
            this.FlagSpesaStringed = this.FlagSpesa ? "Spesa" : "Compenso";
            // Neither column is in the client query, so both get fixed values here rather than
            // being read.
            this.UsaFondoSpese = false;
            this.SettoreTariffario = null;
            this.SettoreTariffarioStringed = VoceCompenso.SettoreTariffarioToString(this.SettoreTariffario);
            this.AttivitaOraria = Convert.ToBoolean(RecordDb["FlagAttivitaOraria"]);
            this.CodCliente = CodCliente;
            this.Descrizione = RecordDb["Descrizione"].ToString();
            this.CompensoCorrispondente = null;
            this.FattureInCuièInserita = new List<IdentificativoFattura>();
            this.FatturaCollegataOrFondoSpese = "";
            this.ProformaCollegata = "";
            this.ParcellaCollegata = "";
        }

        /// <summary>
        /// The matched tariff entry's amount wins over the stored Importo when present.
        /// </summary>
        public double GetImportoReale()
        {
            if (CompensoCorrispondente != null)
                return CompensoCorrispondente.GetImportoReale();
            return Importo;
        }

        public bool IsObsoleta()
        {
            return (!(this.Tipologia == Tipo.Compenso));
        }

        /// <summary>
        /// Same key scheme as the practice version: 0 and 1 for diritti and onorari, 2 + Posizione
        /// when unlinked, 998 for fondo spese, 999 when linked to any document.
        /// </summary>
        public int GetOrdineInGriglia()
        {
            if (this.Tipologia == Tipo.Diritto)
                return 0;
            if (this.Tipologia == Tipo.Onorario)
                return 1;
            if (this.UsaFondoSpese)
                return 998;
            if (!this.IsCollegataAqualcheDocumento())
                return 2 + this.OrdineDiStampa;
            return 999;
        }

        public bool IsCollegataAqualcheDocumento()
        {
            return this.FattureInCuièInserita.Count > 0;
        }

        /// <summary>
        /// Called only after all invoice rows are merged, so each string covers every linked
        /// document of that type.
        /// </summary>
        private void ValorizzaStringheFatturaCollegate()
        {
            if (this.UsaFondoSpese) {
                this.FatturaCollegataOrFondoSpese = "Fondo Spese";
            } else {
                this.FatturaCollegataOrFondoSpese = IdentificativoFattura.GetNumeriAnniFatture(this.FattureInCuièInserita, Fattura.Tipologia.Fattura);
            }
            this.ProformaCollegata = IdentificativoFattura.GetNumeriAnniFatture(this.FattureInCuièInserita, Fattura.Tipologia.FatturaProforma);
            this.ParcellaCollegata = IdentificativoFattura.GetNumeriAnniFatture(this.FattureInCuièInserita, Fattura.Tipologia.ParcellaDaDepositare);
            this.NotaDiCreditoCollegata = IdentificativoFattura.GetNumeriAnniFatture(this.FattureInCuièInserita, Fattura.Tipologia.NotaDiCredito);
        }

        public static List<VoceDiSpesaCliente> GetVociDiSpesaCliente(long CodCliente)
        {
            // Only compensi are selected, with tipo fixed at 1. Because of the LEFT JOINs, a
            // compenso linked to three documents returns three rows and an unlinked one returns a
            // single row with NULL IdFattura. There is no ORDER BY, so merging depends on the rows
            // of one compenso arriving together.
            StringBuilder query = new StringBuilder("SELECT cc.IDCompensoCliente as ID, cc.DataCompenso as data, cc.Descrizione, cc.Attori, cc.Quantita, cc.FlagAttivitaOraria, cc.Importo, 0 as Imponibile, cc.Esente, '' as FlagEsenteSpeseGenerali, 1 as tipo, cc.Posizione, cc.annotariffa as AnnoTariffa, cc.FlagSpesa, FattureParcelle_CompensiCliente.IdFatturaParcella as IdFattura, FattureParcelle.Tipologia as TipoFattura, FattureParcelle.Data as DataFattura, FattureParcelle.Numero as NumeroFattura FROM (CompensoCliente cc LEFT JOIN FattureParcelle_CompensiCliente ON (FattureParcelle_CompensiCliente.IDCompensoCliente = cc.IDCompensoCliente)) LEFT JOIN FattureParcelle ON (FattureParcelle_CompensiCliente.IdFatturaParcella = FattureParcelle.ID) WHERE cc.IDCliente = @codClie ");
            // The client code is inserted as the text of a long, only digits and a possible minus
            // sign.
            query = query.Replace("@codClie", CodCliente.ToString());

            var Result = DbUtils.RiempiDataTable(VariabiliGlobali.strPathDatabaseAgenda, query.ToString());

            var rgv = VoceDiSpesaCliente.ParseVociDiSpesa(Result.Rows, CodCliente);

            var Tariffari = VoceCompensoCliente.GetVociTariffarioFatturabiliByCodCliente(CodCliente);
            // Matching is by ID only; a compenso with no tariff entry keeps CompensoCorrispondente
            // null.
            foreach (var Voce in rgv.Where(Voc => !Voc.IsObsoleta() && !Voc.FlagSpesa && !Voc.AttivitaOraria))
                Voce.CompensoCorrispondente = Tariffari.FirstOrDefault(comp => comp.IDCompensoCliente == Voce.ID);

            return rgv;
        }

        /// <summary>
        /// Returns null when the row has no joined invoice, so unlinked compensi add nothing.
        /// </summary>
        private static IdentificativoFattura ParseFattura(DataRow RecordDb)
        {
            if (RecordDb["IdFattura"] != DBNull.Value)
                return new IdentificativoFattura(Convert.ToInt64(RecordDb["IdFattura"]), RecordDb["NumeroFattura"].ToString(), Convert.ToDateTime(RecordDb["DataFattura"]).Date, (Fattura.Tipologia)Convert.ToInt16(RecordDb["TipoFattura"])); else return null;
        }

        private void AggiungiEventualeFattura(DataRow RecordDb)
        {
            var Fattura = ParseFattura(RecordDb);
            if (Fattura != null)
                this.FattureInCuièInserita.Add(Fattura);
        }

        /// <summary>
        /// The CodPratica parameter is stored as CodCliente on each item. As in the practice
        /// version, a new item begins when tipo or ID differs from the previous row.
        /// </summary>
        public static List<VoceDiSpesaCliente> ParseVociDiSpesa(DataRowCollection RigheDB, long CodPratica)
        {
            List<VoceDiSpesaCliente> Result = new List<VoceDiSpesaCliente>(RigheDB.Count);
            VoceDiSpesaCliente VoceInsert = null;
            foreach (DataRow Riga in RigheDB) {
                VoceDiSpesaCliente.Tipo tipo = (Tipo)Convert.ToInt16(Riga["Tipo"]);
                long ID = Convert.ToInt64(Riga["ID"]);
                if (VoceInsert == null || tipo != VoceInsert.Tipologia || ID != VoceInsert.ID) {
                    VoceDiSpesaCliente NewVoce = new VoceDiSpesaCliente(Riga, CodPratica);
                    NewVoce.AggiungiEventualeFattura(Riga);
                    Result.Add(NewVoce);
                    VoceInsert = NewVoce;
                } else {
                    VoceInsert.AggiungiEventualeFattura(Riga);
                }
            }

            foreach (var Voce in Result)
                Voce.ValorizzaStringheFatturaCollegate();

            return Result.OrderBy(voce => voce.GetOrdineInGriglia()).ToList();
        }
    }
}
