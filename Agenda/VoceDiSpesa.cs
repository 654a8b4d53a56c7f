/*
 * Loads the cost items of one practice (pratica) from the Agenda database and shapes them for a
 * grid. GetVociDiSpesa runs a single UNION over diritti, onorari and compensi. Compensi are
 * left-joined to their invoice links, so a compenso in several documents comes back as several
 * rows. ParseVociDiSpesa folds consecutive rows with the same tipo and ID into one VoceDiSpesa
 * holding all its invoices, fills the linked-document strings, then sorts by GetOrdineInGriglia.
 * That sort reads the invoice list, so invoices must be attached first. GetVociDiSpesa then
 * attaches the matching tariff entry to plain compensi, which GetImportoReale prefers over the
 * stored Importo.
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
    public class VoceDiSpesa
    {
        /// <summary>
        /// Values match the literal "tipo" column the query emits for each table: 1 for
        /// CompensoPratica rows, 2 for DirittoPratica, 3 for OnorarioPratica.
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
        public Boolean FlagSpesa;
        /// <summary>
        /// Set once in the constructor: "Spesa" when FlagSpesa is true, "Compenso" otherwise.
        /// </summary>
        public string FlagSpesaStringed;
        public Boolean UsaFondoSpese;
        public short? SettoreTariffario;
        public string SettoreTariffarioStringed;
        public bool AttivitaOraria;
        public long CodPratica;
        public string Descrizione;
        public VoceCompenso CompensoCorrispondente;
        /// <summary>
        /// Holds "Fondo Spese" when UsaFondoSpese is set; otherwise the numbers of linked documents
        /// of type Fattura only.
        /// </summary>
        public string FatturaCollegataOrFondoSpese;
        public string ProformaCollegata;
        public string ParcellaCollegata;
        public string NotaDiCreditoCollegata;
        /// <summary>
        /// One entry per joined invoice row, added by AggiungiEventualeFattura; the constructor
        /// resets it to an empty list.
        /// </summary>
        public List<IdentificativoFattura> FattureInCuièInserita = new List<IdentificativoFattura>();

        /// <summary>
        /// Builds an item from one query row, with no invoices and empty link strings; the caller
        /// adds those. Null Attori, Importo and AnnoTariffa become 0, and a null SettoreTariffario
        /// stays null. The other numeric and boolean columns go straight through Convert, so DBNull
        /// there throws. Data is cut to midnight.
        /// </summary>
        public VoceDiSpesa(DataRow RecordDb, long CodPratica)
        {
            this.ID = Convert.ToInt64(RecordDb["ID"]);
            this.Data = Convert.ToDateTime(RecordDb["Data"]).Date;
            this.Attori = RecordDb["Attori"] == DBNull.Value ? 0 : Convert.ToInt64(RecordDb["Attori"]);
            this.Quantita = Convert.ToDouble(RecordDb["Quantita"]);
            if (RecordDb["Importo"] == DBNull.Value) {
                this.Importo = 0;
            } else {
                this.Importo = Convert.ToDouble(RecordDb["Importo"]);
            }

            this.Esente = Convert.ToDouble(RecordDb["Esente"]);
            // The cast is unchecked: a tipo outside 1–3 becomes an unnamed Tipo value and matches
            // no branch in GetOrdineInGriglia.
            this.Tipologia = (Tipo)Convert.ToInt16(RecordDb["tipo"]);
            this.OrdineDiStampa = Convert.ToInt32(RecordDb["Posizione"]);
            this.AnnoTariffa = RecordDb["AnnoTariffa"] == DBNull.Value ? (short)0 : Convert.ToInt16(RecordDb["AnnoTariffa"]);
            this.FlagSpesa = Convert.ToBoolean(RecordDb["FlagSpesa"]);
            this.FlagSpesaStringed = this.FlagSpesa ? "Spesa" : "Compenso";
            this.UsaFondoSpese = Convert.ToBoolean(RecordDb["UsaFondoSpese"]);
            this.SettoreTariffario = RecordDb["SettoreTariffario"] != DBNull.Value ? Convert.ToInt16(RecordDb["SettoreTariffario"]) : (short?)null;
            this.SettoreTariffarioStringed = VoceCompenso.SettoreTariffarioToString(this.SettoreTariffario);
            this.AttivitaOraria = Convert.ToBoolean(RecordDb["FlagAttivitaOraria"]);
            this.CodPratica = CodPratica;
            this.Descrizione = RecordDb["Descrizione"].ToString();
            this.CompensoCorrispondente = null;
            this.FattureInCuièInserita = new List<IdentificativoFattura>();
            this.FatturaCollegataOrFondoSpese = "";
            this.ProformaCollegata = "";
            this.ParcellaCollegata = "";
        }

        /// <summary>
        /// Returns the tariff entry's own amount when GetVociDiSpesa attached one; otherwise
        /// returns the stored Importo.
        /// </summary>
        public double GetImportoReale() {
            if (CompensoCorrispondente != null)
                return CompensoCorrispondente.GetImportoReale();
            return Importo;
        }

        /// <summary>
        /// Only Compenso items count as current; every Diritto or Onorario is reported obsolete.
        /// </summary>
        public bool IsObsoleta()
        {
            return (!(this.Tipologia == Tipo.Compenso));
        }

        /// <summary>
        /// Sort key for the grid: diritti 0, onorari 1, unlinked items 2 + Posizione, fondo-spese
        /// items 998, linked items 999. For example, a compenso at Posizione 5 with no invoice gets
        /// 7; with one invoice it gets 999. The fondo-spese test comes before the invoice test, so
        /// such an item stays at 998 even if linked.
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
        /// Must run after every invoice row for this item has been added, since each string is
        /// built from the full FattureInCuièInserita list.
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

        public static List<VoceDiSpesa> GetVociDiSpesa(long CodPratica)
        {
            // All three SELECTs project the same columns in the same order so the UNION lines up.
            // Diritti and onorari supply NULL invoice columns, so they never collect invoices. The
            // compensi branch uses LEFT JOINs, giving one row per linked invoice, or a single row
            // with NULL IdFattura when unlinked. Compensi flagged Invisibile are excluded.
            StringBuilder query = new StringBuilder("SELECT dp.IDDirittoPratica as ID, dp.DataDiritto as data, dp.Descrizione, dp.Attori, dp.Quantita, false as FlagAttivitaOraria, dp.Importo, dp.Imponibile, dp.Esente, '' as FlagEsenteSpeseGenerali, 2 as tipo, dp.Posizione, dp.annotariffa as AnnoTariffa, false as FlagSpesa, NULL as IdFattura, NULL as TipoFattura, NULL as DataFattura, '' as NumeroFattura, False as UsaFondoSpese, NULL as SettoreTariffario FROM DirittoPratica dp WHERE dp.IDPratica = @codPrat ORDER BY Posizione UNION SELECT op.IDOnorarioPratica as ID, op.DataOnorario as data, op.Descrizione, op.Attori, op.Quantita, op.FlagAttivitaOraria, op.Importo, 0 as Imponibile, op.Esente, op.FlagEsenteSpeseGenerali, 3 as tipo, op.Posizione, op.annotariffa as AnnoTariffa, false as FlagSpesa,  NULL as IdFattura, NULL as TipoFattura, NULL as DataFattura, '' as NumeroFattura, False as UsaFondoSpese, NULL as SettoreTariffario FROM OnorarioPratica op WHERE op.IDPratica = @codPrat ORDER BY Posizione UNION SELECT cp.IDCompensoPratica as ID, cp.DataCompenso as data, cp.Descrizione, cp.Attori, cp.Quantita, cp.FlagAttivitaOraria, cp.Importo, 0 as Imponibile, cp.Esente, '' as FlagEsenteSpeseGenerali, 1 as tipo, cp.Posizione, cp.annotariffa as AnnoTariffa, cp.FlagSpesa, FattureParcelle_Compensi.IdFatturaParcella as IdFattura, FattureParcelle.Tipologia as TipoFattura, FattureParcelle.Data as DataFattura, FattureParcelle.Numero as NumeroFattura, cp.UsaFondoSpese, cp.SettoreTariffario  FROM (CompensoPratica cp LEFT JOIN FattureParcelle_Compensi ON (FattureParcelle_Compensi.IDCompensoPratica = cp.IDCompensoPratica)) LEFT JOIN FattureParcelle ON (FattureParcelle_Compensi.IdFatturaParcella = FattureParcelle.ID) WHERE cp.IDPratica = @codPrat AND cp.Invisibile = False ORDER BY Tipo DESC, ID ASC ");
            // The code is substituted as the text of a long, so only digits and an optional minus
            // sign enter the query.
            query = query.Replace("@codPrat", CodPratica.ToString());

            var Result = DbUtils.RiempiDataTable(VariabiliGlobali.strPathDatabaseAgenda, query.ToString());

            // Merging in ParseVociDiSpesa relies on the rows of one item arriving one after
            // another.
            var rgv = VoceDiSpesa.ParseVociDiSpesa(Result.Rows, CodPratica);

            var Tariffari = VoceCompenso.GetVociTariffarioFatturabiliByCodPratica(CodPratica);
            // Only current, non-expense, non-hourly compensi are matched, by ID against
            // IDCompensoPratica. When there is no match, FirstOrDefault gives null and
            // GetImportoReale falls back to Importo.
            foreach (var Voce in rgv.Where(Voc => !Voc.IsObsoleta() && !Voc.FlagSpesa && !Voc.AttivitaOraria))
                Voce.CompensoCorrispondente = Tariffari.FirstOrDefault(comp => comp.IDCompensoPratica == Voce.ID);

            return rgv;
        }

        private static IdentificativoFattura ParseFattura(DataRow RecordDb)
        {
            // Builds the invoice from the joined columns; a row with NULL IdFattura (an unlinked
            // compenso or any diritto/onorario) yields null.
            if (RecordDb["IdFattura"] != DBNull.Value)
                return new IdentificativoFattura(Convert.ToInt64(RecordDb["IdFattura"]), RecordDb["NumeroFattura"].ToString(), Convert.ToDateTime(RecordDb["DataFattura"]).Date, (Fattura.Tipologia)Convert.ToInt16(RecordDb["TipoFattura"]));
            else
                return null;
        }

        private void AggiungiEventualeFattura(DataRow RecordDb)
        {
            var Fattura = ParseFattura(RecordDb);
            if (Fattura != null)
                this.FattureInCuièInserita.Add(Fattura);
        }

        /// <summary>
        /// A change of tipo or ID starts a new item; otherwise the row only adds its invoice to the
        /// current item. For example, rows (1,10,A), (1,10,B), (1,11,none) give two items: ID 10
        /// with invoices A and B, and ID 11 with none. A diritto and a compenso sharing ID 10 stay
        /// apart because tipo differs.
        /// </summary>
        public static List<VoceDiSpesa> ParseVociDiSpesa(DataRowCollection RigheDB, long CodPratica)
        {
            List<VoceDiSpesa> Result = new List<VoceDiSpesa>(RigheDB.Count);
            VoceDiSpesa VoceInsert = null;
            foreach (DataRow Riga in RigheDB) {
                VoceDiSpesa.Tipo tipo = (Tipo)Convert.ToInt16(Riga["Tipo"]);
                long ID = Convert.ToInt64(Riga["ID"]);
                if (VoceInsert == null || tipo != VoceInsert.Tipologia || ID != VoceInsert.ID) {
                    VoceDiSpesa NewVoce = new VoceDiSpesa(Riga, CodPratica);
                    NewVoce.AggiungiEventualeFattura(Riga);
                    Result.Add(NewVoce);
                    VoceInsert = NewVoce;
                } else {
                    VoceInsert.AggiungiEventualeFattura(Riga);
                }
            }

            foreach (var Voce in Result)
                Voce.ValorizzaStringheFatturaCollegate();

            // OrderBy is stable, so items with equal keys keep their query order, such as several
            // linked compensi at 999.
            return Result.OrderBy(voce => voce.GetOrdineInGriglia()).ToList();
        }
    }
}
