/*
 * Represents one fee entry of a client, read from the CompensoCliente table, together with the
 * documents it has been placed in. The static queries build SQL text, fill a DataTable through
 * DbUtils and pass its rows to ParseVociCompenso. That method merges consecutive rows of the same
 * entry, attaches the joined document data and only then fills the linked-document strings. The
 * constructor derives the sector label, applies the percentage increases and reductions to
 * Importo, and turns the resulting amounts into tooltip text, in that order. InsertIntoDatabase
 * writes a new entry with positional OleDb parameters, and other static helpers check document
 * membership or map practice types to tariff sectors.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Linq;
using Utilities;

namespace Agenda
{
    public partial class VoceCompensoCliente
    {
        /// <summary>
        /// Key of the CompensoCliente row. ParseVociCompenso compares it with each row's
        /// IDCompensoCliente to decide whether the row starts a new entry or adds another linked
        /// document to the current one.
        /// </summary>
        public long IDCompensoCliente;
        public long CodCliente;
        public string Descrizione;
        public double Quantita;
        public double Importo;
        public double Esente;
        public DateTime DataCompenso;
        public bool AttivitaOraria;
        public readonly bool FlagSpesa;
        public readonly short AnnoTariffa;
        public int OrdineDiStampa;
        public short? SettoreTariffario;
        public string SettoreTariffarioStringed;
        public bool UsaFondoSpese;
        public bool InvisibileNelTariffario;
        /// <summary>
        /// One element per joined row that carries an IdFattura. It is initialized here so
        /// AggiungiEventualeFattura can add to it right after construction. It stays empty when the
        /// loading query has no IdFattura column.
        /// </summary>
        public List<IdentificativoFattura> FattureInCuièInserita = new List<IdentificativoFattura>();
        public AumentiRiduzioniApplicati ImpostazioniAumentiRiduzioni;
        /// <summary>
        /// Computed in the constructor from Importo and ImpostazioniAumentiRiduzioni.
        /// GetImportoReale and the tooltip builder read it, so it must be assigned before either
        /// runs.
        /// </summary>
        public ImportiAumentiRiduzioniApplicati ImportiAumentiRiduzioni;
        //per i tooltip sulla descrizione
        public string TooltipText;
        /// <summary>
        /// Receives every tooltip line after the first. Because the second line is always an empty
        /// string, the text begins with a line break.
        /// </summary>
        public string TooltipTitle;
        //proprietà legate alla fattura inserita dentro i compensi
        public readonly bool FlagNotaDiCredito;
        public readonly bool FlagAttivitaDiverse;
        public readonly string NaturaIva;
        public readonly string RiferimentoNormativo;
        public readonly bool FlagCassaPrevidenza;
        public readonly bool FlagRitenutaAcconto;
        public readonly double AliquotaIva;
        //per il passaggio da compenso a fattura
        public string FatturaCollegata;
        public string ProformaCollegata;
        public string ParcellaCollegata;

        public VoceCompensoCliente(long IdCompensoCliente, int OrdineDiStampa, long CodCliente, string Descrizione, double Quantita, double Importo, double Esente, DateTime DataCompenso, bool AttivitaOraria,
            bool FlagSpesa, short AnnoTariffa, short? SettoreTariffario, bool UsaFondoSpese, AumentiRiduzioniApplicati ImpostazioniAumentiRiduzioni, bool InvisibileNelTariffario, 
            bool FlagNotaDiCredito, bool FlagAttivitaDiverse, string NaturaIva, string RiferimentoNormativo, bool FlagCassaPrevidenza, bool FlagRitenutaAcconto, double AliquotaIva)
        {
            this.IDCompensoCliente = IdCompensoCliente;
            this.OrdineDiStampa = OrdineDiStampa;
            this.CodCliente = CodCliente;
            this.Descrizione = Descrizione;
            this.Quantita = Quantita;
            this.Importo = Importo;
            this.Esente = Esente;
            this.DataCompenso = DataCompenso;
            this.AttivitaOraria = AttivitaOraria;
            this.FlagSpesa = FlagSpesa;                 // flag solo per compatibilità codice. Attualmente non leggiamo più da questo tipo. Si legge da sotto-vociTariffario
            this.AnnoTariffa = AnnoTariffa;
            this.SettoreTariffario = SettoreTariffario;
            // A null sector or a value with no matching enum member gives an empty string.
            this.SettoreTariffarioStringed = SettoreTariffarioToString(this.SettoreTariffario);
            this.UsaFondoSpese = UsaFondoSpese;
            this.ImpostazioniAumentiRiduzioni = ImpostazioniAumentiRiduzioni;
            // Uses this.Importo and the settings assigned just above. The tooltip built at the end
            // of the constructor reads these amounts, so this line must stay ahead of it.
            this.ImportiAumentiRiduzioni = AumentiRiduzioni.ApplicaAumentiRiduzioni(this.Importo, this.ImpostazioniAumentiRiduzioni);
            this.InvisibileNelTariffario = InvisibileNelTariffario;
                //per sole fatture
            this.FlagNotaDiCredito = FlagNotaDiCredito;
            this.FlagAttivitaDiverse = FlagAttivitaDiverse;
            this.NaturaIva = NaturaIva;
            this.RiferimentoNormativo = RiferimentoNormativo;
            this.FlagCassaPrevidenza = FlagCassaPrevidenza;
            this.FlagRitenutaAcconto = FlagRitenutaAcconto;
            this.AliquotaIva = AliquotaIva;
            // The list always has at least two items: the original amount, then an empty string.
            // First() therefore always has a title to return, and the remaining lines become the
            // body.
            List<String> testo = this.GetTestoTooltipAumentiOrRiduzioni();
            this.TooltipTitle = testo.First();
            this.TooltipText = string.Join(Environment.NewLine, testo.Skip(1));
        }
        /// <summary>
        /// Returns the amount after increases and reductions, not the stored Importo. With no
        /// adjustments, that amount comes from whatever ApplicaAumentiRiduzioni computed for the
        /// plain Importo.
        /// </summary>
        public double GetImportoReale()
        {
            return this.ImportiAumentiRiduzioni.ImportoAumentatoOridotto;
        }
        public bool HasAumentiOrRiduzioniPercentuali()
        {
            // A null settings object short-circuits to false without calling SonoPopolati.
            return ImpostazioniAumentiRiduzioni != null && ImpostazioniAumentiRiduzioni.SonoPopolati();
        }
        /// <summary>
        /// Adds one formatted line for each adjustment whose computed amount is non-zero, in a
        /// fixed order from increases to reductions. The percentage shown comes from the settings
        /// object, cast to float, while the money comes from the computed amounts.
        /// </summary>
        public List<string> GetTestoTooltipAumentiOrRiduzioni()
        {
            var voci = new List<string>(15);
            if (ImportiAumentiRiduzioni.AumentoPiuParti != 0){
                voci.Add(this.FormattaAumentoOrRiduzione(AumentoPartiStr, (float)ImpostazioniAumentiRiduzioni.AumentoPiuParti, ImportiAumentiRiduzioni.AumentoPiuParti));
            }
            if (ImportiAumentiRiduzioni.AumentoAzioneClasse != 0){
                voci.Add(this.FormattaAumentoOrRiduzione(AumentoAzioneClasseStr, (float)ImpostazioniAumentiRiduzioni.AumentoAzioneClasse, ImportiAumentiRiduzioni.AumentoAzioneClasse));
            }
            if (ImportiAumentiRiduzioni.AumentoLibero != 0){
                voci.Add(this.FormattaAumentoOrRiduzione(AumentoLiberoStr, (float)ImpostazioniAumentiRiduzioni.AumentoLibero, ImportiAumentiRiduzioni.AumentoLibero));
            }
            if (ImportiAumentiRiduzioni.AumentoFondatezza != 0){
                voci.Add(this.FormattaAumentoOrRiduzione(AumentoFondatezzaStr, (float)ImpostazioniAumentiRiduzioni.AumentoFondatezza, ImportiAumentiRiduzioni.AumentoFondatezza));
            }
            if (ImportiAumentiRiduzioni.MaggiorazioneConciliazione != 0){
                voci.Add(this.FormattaAumentoOrRiduzione(MaggiorazioneConciliazioneStr, (float)ImpostazioniAumentiRiduzioni.MaggiorazioneConciliazione, ImportiAumentiRiduzioni.MaggiorazioneConciliazione));
            }
            if (ImportiAumentiRiduzioni.RiduzioneQuestioniFatto != 0){
                voci.Add(this.FormattaAumentoOrRiduzione(RiduzioneQuestioniFattoStr, (float)ImpostazioniAumentiRiduzioni.RiduzioneQuestioniFatto, ImportiAumentiRiduzioni.RiduzioneQuestioniFatto));
            }
            if (ImportiAumentiRiduzioni.RiduzioneArt96 != 0){
                voci.Add(this.FormattaAumentoOrRiduzione(RiduzioneArt96Str, (float)ImpostazioniAumentiRiduzioni.RiduzioneArt96, ImportiAumentiRiduzioni.RiduzioneArt96));
            }
            if (ImportiAumentiRiduzioni.RiduzioneOstativa != 0){
                voci.Add(this.FormattaAumentoOrRiduzione(RiduzioneOstativaStr, (float)ImpostazioniAumentiRiduzioni.RiduzioneOstativa, ImportiAumentiRiduzioni.RiduzioneOstativa));
            }
            if (ImportiAumentiRiduzioni.RiduzionePraticante != 0){
                voci.Add(this.FormattaAumentoOrRiduzione(RiduzionePraticanteStr, (float)ImpostazioniAumentiRiduzioni.RiduzionePraticante, ImportiAumentiRiduzioni.RiduzionePraticante));
            }
            if (ImportiAumentiRiduzioni.RiduzioneLibera != 0){
                voci.Add(this.FormattaAumentoOrRiduzione(RiduzioneLiberaStr, (float)ImpostazioniAumentiRiduzioni.RiduzioneLibera, ImportiAumentiRiduzioni.RiduzioneLibera));
            }
            // Inserted after the adjustment lines so the original amount always sits at index 0
            // and a blank separator at index 1, whatever number of adjustments was added.
            voci.Insert(0, ImportoOriginaleStr + "  " + Utilita.FormattaStringaEuro(this.Importo));
            voci.Insert(1, "");
            return voci;
        }
        /// <summary>
        /// Collects the kinds of adjustment that appear in at least one invoice line, so a printout
        /// can mention only those. The result keeps the fixed order of the checks below, never
        /// holds duplicates, and is empty for an empty list or for lines without a linked entry.
        /// </summary>
        public static List<AumentiRiduzioniApplicati.TipoAumento> GetElencoAumentiAndRiduzioniApplicati_PerStampa(List<VoceFattura> ElencoVoci)
        {
            // Lines with no CompensoCorrispondente are dropped first, so the Any checks below can
            // dereference it.
            List<VoceFattura> vociFattura = (from voce in ElencoVoci
                                             where voce.CompensoCorrispondente != null
                                             select voce).ToList();
            var elenco = new List<AumentiRiduzioniApplicati.TipoAumento>(10);
            // Some amount fields map to enum members with different names, for example
            // AumentoFondatezza to AumentoManifestaFondatezza and RiduzioneOstativa to
            // RiduzioneCondottaOstativa.
            if (vociFattura.Any(voce => voce.CompensoCorrispondente.ImportiAumentiRiduzioni.AumentoPiuParti != 0))
                elenco.Add(AumentiRiduzioniApplicati.TipoAumento.AumentoPiuParti);
            if (vociFattura.Any(voce => voce.CompensoCorrispondente.ImportiAumentiRiduzioni.AumentoAzioneClasse != 0))
                elenco.Add(AumentiRiduzioniApplicati.TipoAumento.AumentoAzioneClasse);
            if (vociFattura.Any(voce => voce.CompensoCorrispondente.ImportiAumentiRiduzioni.AumentoLibero != 0))
                elenco.Add(AumentiRiduzioniApplicati.TipoAumento.AumentoLibero);
            if (vociFattura.Any(voce => voce.CompensoCorrispondente.ImportiAumentiRiduzioni.AumentoFondatezza != 0))
                elenco.Add(AumentiRiduzioniApplicati.TipoAumento.AumentoManifestaFondatezza);
            if (vociFattura.Any(voce => voce.CompensoCorrispondente.ImportiAumentiRiduzioni.MaggiorazioneConciliazione != 0))
                elenco.Add(AumentiRiduzioniApplicati.TipoAumento.AumentoConciliazione);
            if (vociFattura.Any(voce => voce.CompensoCorrispondente.ImportiAumentiRiduzioni.RiduzioneQuestioniFatto != 0))
                elenco.Add(AumentiRiduzioniApplicati.TipoAumento.RiduzioneQuestioniFatto);
            if (vociFattura.Any(voce => voce.CompensoCorrispondente.ImportiAumentiRiduzioni.RiduzioneArt96 != 0))
                elenco.Add(AumentiRiduzioniApplicati.TipoAumento.RiduzioneArt96);
            if (vociFattura.Any(voce => voce.CompensoCorrispondente.ImportiAumentiRiduzioni.RiduzioneOstativa != 0))
                elenco.Add(AumentiRiduzioniApplicati.TipoAumento.RiduzioneCondottaOstativa);
            if (vociFattura.Any(voce => voce.CompensoCorrispondente.ImportiAumentiRiduzioni.RiduzionePraticante != 0))
                elenco.Add(AumentiRiduzioniApplicati.TipoAumento.RiduzionePraticante);
            if (vociFattura.Any(voce => voce.CompensoCorrispondente.ImportiAumentiRiduzioni.RiduzioneLibera != 0))
                elenco.Add(AumentiRiduzioniApplicati.TipoAumento.RiduzioneLibera);
            return elenco;
        }
        private string AllineaCorrettamente(string Descrizione, string ImportoAumento)
        {
            // Pads the label to 55 characters on the left and right-aligns the amount in 17. This
            // keeps the tooltip columns lined up when shown in a fixed-width font.
            return string.Format("{0,-55}{1,17}", Descrizione, ImportoAumento);
        }
        /// <summary>
        /// Turns a label such as "Aumento libero:" with 10 and 50 into "Aumento libero (10%): " on
        /// the left and "+ " followed by the euro text of 50 on the right. An amount of -20 gives
        /// "- " and the euro text of 20, so the sign is never printed twice. Every colon in the
        /// label is replaced, and the percentage uses the current culture's float formatting.
        /// </summary>
        private string FormattaAumentoOrRiduzione(string Descrizione, float PercentualeAumento, double ImportoAumento)
        {
            bool tipoVoceAumentoPercentuale = ImportoAumento >= 0;
            return AllineaCorrettamente(Descrizione.Replace(":", " (" + PercentualeAumento.ToString() + "%): "), (tipoVoceAumentoPercentuale ? "+" : "-") + " " + Utilita.FormattaStringaEuro(tipoVoceAumentoPercentuale ? ImportoAumento : ImportoAumento * -1));
        }
        private double CalcolaPercentualeInversa(double ImportoPostApplicazionePercentuale, float PercentualeApplicata)
        {
            // Recovers the base from an amount that already includes a percentage and returns only
            // the added part. For example, 110 with 10 gives 110*100/110 = 100, rounded to two
            // decimals, and returns 10.
            var ImportoOriginario = Utilita.ArrotondaDoubleDueCifre((ImportoPostApplicazionePercentuale * 100) / (100 + PercentualeApplicata));
            return ImportoPostApplicazionePercentuale - ImportoOriginario;
        }
        /// <summary>
        /// Scans every member of Tariffe.SettoreTariffario and returns the description of the one
        /// whose numeric value equals Settore. Null and unmatched values both yield an empty
        /// string.
        /// </summary>
        public static string SettoreTariffarioToString(short? Settore)
        {
            if (!Settore.HasValue)
                return "";
            foreach (Tariffe.SettoreTariffario settore in Enum.GetValues(typeof(Tariffe.SettoreTariffario))){
                if ((int)settore == Settore.Value) {
                    return Utilita.GetDescription(settore);
                }
            }
            return "";
        }
        /// <summary>
        /// Only judicial practices are split by sector. Judicial with the administrative sector
        /// gives Amministrativo, judicial with any other sector gives CiviliPenali, and every
        /// non-judicial type gives Stragiudiziale regardless of settore.
        /// </summary>
        public static Tariffe.SettoreTariffario DeduciSettoreTariffa(short Tipologia, short settore)
        {
            if (Tipologia == (byte)VariabiliGlobali.TipologiaPraticaDb.Giudiziale)
            {
                if (settore == (byte)VariabiliGlobali.SettorePratica.Amministrativo)
                    return Tariffe.SettoreTariffario.Amministrativo;
                return Tariffe.SettoreTariffario.CiviliPenali;
            }
            else
                return Tariffe.SettoreTariffario.Stragiudiziale;
        }
        public static List<VoceCompensoCliente> GetVociTariffarioFatturabiliByCodCliente(long CodCliente)
        {
            // Plain SELECT without joins. The rows have no IdFattura column, so the returned
            // entries carry no linked documents, and fondo spese entries are included.
            string sqlQueryCompensi = "SELECT * FROM CompensoCliente WHERE IDCliente = " + CodCliente;
            return ParseVociCompenso(DbUtils.RiempiDataTable(VariabiliGlobali.strPathDatabaseAgenda, sqlQueryCompensi).Rows);
        }
        public static List<VoceCompensoCliente> GetVociTariffarioInseribiliInFattura(long CodCliente, long? IdFatturaCorrente)
        {
            // Invoices and pro formas are the document types whose links do not block an entry
            // from being offered again.
            var tipologieCollegabili = new List<short>(2) { (short)Fattura.Tipologia.Fattura, (short)Fattura.Tipologia.FatturaProforma };
            // Matches documents of any other type. An entry linked to such a document is excluded
            // by the subquery below.
            string QueryFatture = " TIPOLOGIA NOT IN (" + string.Join(",", tipologieCollegabili) + ") ";
            if (IdFatturaCorrente.HasValue) // vs null
                QueryFatture = "(ID <> " + IdFatturaCorrente.Value + " AND (" + QueryFatture + "))";
            // The two left joins yield one row per link, or a single row with null document
            // columns when the entry is unlinked. ParseVociCompenso folds those rows back into one
            // object per entry. Entries marked UsaFondoSpese are always excluded here.
            var sqlQueryCompensiFattura = "SELECT cc.*, FattureParcelle_CompensiCliente.IdFatturaParcella as IdFattura, FattureParcelle.Tipologia as TipoFattura, FattureParcelle.Data as DataFattura, FattureParcelle.Numero as NumeroFattura FROM " +
                "(CompensoCliente as cc " +   // Left-join 1 per estrarre le vociTariffario corrispondenti (se esistono voci del tariffario collegate alle righe DESfattura)
                "LEFT JOIN FattureParcelle_CompensiCliente ON (FattureParcelle_CompensiCliente.IDCompensoCliente = cc.IDCompensoCliente)) " +
                "LEFT JOIN FattureParcelle ON (FattureParcelle_CompensiCliente.IdFatturaParcella = FattureParcelle.ID) " +
                "WHERE cc.UsaFondoSpese = FALSE AND cc.IDCliente = " + CodCliente +
                " AND cc.IDCompensoCliente NOT IN (SELECT DISTINCT IdCompensoCliente FROM FattureParcelle_CompensiCliente WHERE IdCompensoCliente IS NOT NULL AND IdFatturaParcella IN (SELECT ID FROM FattureParcelle WHERE CodDestinatario = " +CodCliente+ " AND " + QueryFatture + "))";
            return ParseVociCompenso(DbUtils.RiempiDataTable(VariabiliGlobali.strPathDatabaseAgenda, sqlQueryCompensiFattura).Rows);
        }
        public static List<VoceCompensoCliente> GetVociTariffarioInFondoSpese(long CodCliente)
        {
            // Only the client's entries flagged UsaFondoSpese. Like the plain query, it attaches
            // no linked documents.
            string sqlQueryCompensiFattura = "SELECT * FROM CompensoCliente WHERE IDCliente = " + CodCliente + " AND UsaFondoSpese = TRUE";
            return ParseVociCompenso(DbUtils.RiempiDataTable(VariabiliGlobali.strPathDatabaseAgenda, sqlQueryCompensiFattura).Rows);
        }
        public static List<VoceCompensoCliente> GetVociTariffarioByID(List<long> IdCompensi)
        {
            List<VoceCompensoCliente> elencoVoci = new List<VoceCompensoCliente>();
            // An empty id list skips the query, since an empty IN list would not be valid SQL, and
            // returns an empty list.
            if (IdCompensi.Count > 0)
            {
                var sqlQueryCompensi = "SELECT * FROM CompensoCliente WHERE IdCompensoCliente IN (" + string.Join(",", IdCompensi) + ")";
                elencoVoci = ParseVociCompenso(DbUtils.RiempiDataTable(VariabiliGlobali.strPathDatabaseAgenda, sqlQueryCompensi).Rows);
            }
            return elencoVoci;
        }
        public static VoceCompensoCliente GetVoceTariffarioByID(long IdCompenso)
        {
            // Returns null when no row has that id.
            return GetVociTariffarioByID(new List<long>(1) { IdCompenso }).FirstOrDefault();
        }
        public static List<VoceCompensoCliente> ParseVociCompenso(DataRowCollection RigheDB)
        {
            // Capacity is the row count, an upper bound, because joined queries can return several
            // rows per entry.
            List<VoceCompensoCliente> vociTariffario = new List<VoceCompensoCliente>(RigheDB.Count);
            VoceCompensoCliente VoceCompensoCorrente = null;
            foreach (DataRow RecordDb in RigheDB)
            {
                long IdVoce = Convert.ToInt64(RecordDb["IDCompensoCliente"]);
                // Only consecutive rows with the same id are merged. Rows of one entry must come
                // out of the query next to each other, otherwise the same entry is built more than
                // once.
                if (VoceCompensoCorrente == null || IdVoce != VoceCompensoCorrente.IDCompensoCliente)
                { // Se i dati attuali di fattura sono relativi ad una nuova LINEA databaseNEL TARIFFARIO, instanziamo un nuovo oggetto VoceCompenso
                    VoceCompensoCliente NuovaVoce = new VoceCompensoCliente(RecordDb);
                    NuovaVoce.AggiungiEventualeFattura(RecordDb);
                    vociTariffario.Add(NuovaVoce);
                    VoceCompensoCorrente = NuovaVoce;
                }
                else {
                    VoceCompensoCorrente.AggiungiEventualeFattura(RecordDb);
                }
            }
            // Runs after all rows are consumed, because each entry's document strings must reflect
            // every document attached across its rows.
            foreach (VoceCompensoCliente voce in vociTariffario){
                voce.ValorizzaStringheFatturaCollegate();
            }
            return vociTariffario;
        }
        private void AggiungiEventualeFattura(DataRow RecordDb)
        {
            var Fattura = VoceCompensoCliente.ParseFattura(RecordDb);
            if (Fattura != null){
                this.FattureInCuièInserita.Add(Fattura);
            }
        }
        private static IdentificativoFattura ParseFattura(DataRow RecordDb)
        {
            // Rows from queries without the IdFattura column, and left-join rows with no matching
            // document, both produce null. In that case nothing is added.
            if (RecordDb.Table.Columns.Contains("IdFattura") && RecordDb["IdFattura"] != DBNull.Value) // La query con foreign deve avere per forza "IdFattura" come Alias di <Foreign Table Alias>.IdFatturaParcella
            {
                // Date drops the time part of the document date. The type column is read as Int16
                // and cast to Fattura.Tipologia.
                return new IdentificativoFattura(Convert.ToInt64(RecordDb["IdFattura"]), RecordDb["NumeroFattura"].ToString(), Convert.ToDateTime(RecordDb["DataFattura"]).Date, 
                    (Fattura.Tipologia)Convert.ToInt16(RecordDb["TipoFattura"]));
            }
            return null;
        }
        private void ValorizzaStringheFatturaCollegate()
        {
            // Each string summarises only the linked documents of one type: invoices, pro formas
            // or parcels to be filed.
            this.FatturaCollegata = IdentificativoFattura.GetNumeriAnniFatture(FattureInCuièInserita, Fattura.Tipologia.Fattura);
            this.ProformaCollegata = IdentificativoFattura.GetNumeriAnniFatture(FattureInCuièInserita, Fattura.Tipologia.FatturaProforma);
            this.ParcellaCollegata = IdentificativoFattura.GetNumeriAnniFatture(FattureInCuièInserita, Fattura.Tipologia.ParcellaDaDepositare);
        }
        public static bool InseritoInAlmenoUnDocumento(long IdCompenso)
        {
            // Passing null as the type means a link to a document of any type counts.
            return AlmenoUnoInseritoInDocumento(new List<long>(1) { IdCompenso }, null);
        }
        public static bool AlmenoUnoInseritoInDocumento(List<long> IdCompensi, Fattura.Tipologia TipoDiFattura)
        {
            return AlmenoUnoInseritoInDocumento(IdCompensi, (short)TipoDiFattura);
        }
        private static bool AlmenoUnoInseritoInDocumento(List<long> IdCompensi, short? TipoDiFattura)
        {
            // An empty list returns false without touching the database.
            if (IdCompensi.Count == 0)
                return false;
            // per il dataReader basta solo l'id intero
            var sqlQueryCheckInserimento = "SELECT TOP 1 FattureParcelle.ID FROM FattureParcelle_CompensiCliente LEFT JOIN FattureParcelle ON (FattureParcelle_CompensiCliente.IdFatturaParcella = FattureParcelle.ID) WHERE IdCompensoCliente IN (" + string.Join(",", IdCompensi) + ")";
            // The type filter is applied to the joined FattureParcelle row. When it is set, links
            // to documents missing from FattureParcelle no longer count.
            if (TipoDiFattura.HasValue){
                sqlQueryCheckInserimento += " AND FattureParcelle.Tipologia = " + TipoDiFattura;
            }
            // TOP 1 keeps the result to at most one row; only its existence matters.
            return DbUtils.RiempiDataTable(VariabiliGlobali.strPathDatabaseAgenda, sqlQueryCheckInserimento).Rows.Count > 0;
        }
        // per RendiFatturabili
        public static int? GetSettoreTariffa(long IdCompenso)
        {
            var sqlQuerySettoreTariffa = "SELECT TOP 1 SettoreTariffario FROM CompensoCliente WHERE IdCompensoCliente = " + IdCompenso;
            DataTable Tabella = DbUtils.RiempiDataTable(VariabiliGlobali.strPathDatabaseAgenda, sqlQuerySettoreTariffa);
            // Returns null both when the id has no row and when the sector column is NULL.
            if (Tabella.Rows.Count > 0 && Tabella.Rows[0]["SettoreTariffario"] != DBNull.Value)
            {
                return Convert.ToInt32(Tabella.Rows[0]["SettoreTariffario"]);
            }
            return null;
        }
        /// <summary>
        /// Inserts one CompensoCliente row and returns what DbUtils.EseguiQueryReturnId yields.
        /// FlagCheckLimite is always written as "N", and the adjustment percentages are derived
        /// from ImpostazioniAumentiOrRiduzioni, the description and the sector.
        /// </summary>
        public static long InsertIntoDatabase(long CodCliente, string DescrizioneVoce, double Quantita, double Importo, int Attori, int PosizioneDiStampa, DateTime Data, double ImportoEsente,
            long IdDescrizione, long? IdScadenza, short AnnoTariffazione, bool FlagSpesa, bool FlagAttivitaOraria, bool FlagGratuitoPatrocinio, bool FlagNotaDiCredito, bool FlagAttivitaDiverse,
            short? SettoreTariffa, bool UsaFondoSpese, AumentiRiduzioni ImpostazioniAumentiOrRiduzioni, bool RendiVoceInvisibileNelTariffario, double Imponibile)
        {
            string QueryVoci = "INSERT INTO CompensoCliente " +
                "(IDCliente, Descrizione, Quantita, Importo, Attori, Posizione, DataCompenso, Esente, SpesaImponibile, IDDescrizione, AnnoTariffa, FlagCheckLimite, FlagSpesa, FlagAttivitaOraria, FlagGratuitoPatrocinio, FlagNotaDiCredito, FlagAttivitaDiverse, SettoreTariffario, UsaFondoSpese, " +
                "AumentoPiuParti, AumentoAzioneClasse, AumentoLibero, AumentoFondatezza, RiduzioneQuestioniFatto, RiduzioneArt96, RiduzioneOstativa, RiduzionePraticante, RiduzioneLibera, MaggiorazioneConciliazione, Invisibile) " +
                "VALUES (@IDCliente, @Descrizione, @Quantita, @Importo, @Attori, @Posizione, @DataCompenso, @Esente, @SpesaImponibile, @IDDescrizione, @AnnoTariffa, @FlagCheckLimite, @FlagSpesa, @FlagAttivitaOraria, @FlagGratuitoPatrocinio, @FlagNotaDiCredito, @FlagAttivitaDiverse, @SettoreTariffario, @UsaFondoSpese, " +
                "@AumentoPiuParti, @AumentoAzioneClasse, @AumentoLibero, @AumentoFondatezza, @RiduzioneQuestioniFatto, @RiduzioneArt96, @RiduzioneOstativa, @RiduzionePraticante, @RiduzioneLibera, @MaggiorazioneConciliazione, @Invisibile) ";
            // OleDb binds parameters by position, not by name. The Add calls must follow exactly
            // the order of the placeholders in the VALUES list, or values land in the wrong
            // columns.
            List<OleDbParameter> criteriQueryVoci = new List<OleDbParameter>(20);
            criteriQueryVoci.Add(new OleDbParameter("IDCliente", CodCliente));
            criteriQueryVoci.Add(new OleDbParameter("Descrizione", DescrizioneVoce));
            criteriQueryVoci.Add(new OleDbParameter("Quantita", Quantita)); // 300.455, col punto
            criteriQueryVoci.Add(new OleDbParameter("Importo", Importo));
            criteriQueryVoci.Add(new OleDbParameter("Attori", Attori));
            criteriQueryVoci.Add(new OleDbParameter("Posizione", PosizioneDiStampa));
            // Milliseconds are stripped from the date before it is stored.
            criteriQueryVoci.Add(new OleDbParameter("DataCompenso", DbUtils.GetDateWithoutMilliseconds(Data)));
            criteriQueryVoci.Add(new OleDbParameter("Esente", ImportoEsente));
            criteriQueryVoci.Add(new OleDbParameter("SpesaImponibile", Imponibile));
            criteriQueryVoci.Add(new OleDbParameter("IDDescrizione", IdDescrizione));
            criteriQueryVoci.Add(new OleDbParameter("AnnoTariffa", AnnoTariffazione));
            criteriQueryVoci.Add(new OleDbParameter("FlagCheckLimite", "N"));
            criteriQueryVoci.Add(new OleDbParameter("FlagSpesa", FlagSpesa));
            criteriQueryVoci.Add(new OleDbParameter("FlagAttivitaOraria", FlagAttivitaOraria));
            criteriQueryVoci.Add(new OleDbParameter("FlagGratuitoPatrocinio", FlagGratuitoPatrocinio));
            criteriQueryVoci.Add(new OleDbParameter("FlagNotaDiCredito", FlagNotaDiCredito));
            criteriQueryVoci.Add(new OleDbParameter("FlagAttivitaDiverse", FlagAttivitaDiverse));
            // A missing sector is stored as NULL. The boxing to object lets both branches of the
            // conditional share one type.
            criteriQueryVoci.Add(new OleDbParameter("SettoreTariffario", SettoreTariffa.HasValue ? SettoreTariffa.Value : (object)DBNull.Value));
            criteriQueryVoci.Add(new OleDbParameter("UsaFondoSpese", (object)UsaFondoSpese));
                   // Aumenti e Riduzioni
            var aumentiRiduzioni = new AumentiRiduzioniApplicati(ImpostazioniAumentiOrRiduzioni, DescrizioneVoce, SettoreTariffa);
            // Each adjustment comes from the AumentiRiduzioniApplicati built above from the
            // settings, description and sector. An unset adjustment is written as NULL instead of
            // zero.
            criteriQueryVoci.Add(new OleDbParameter("AumentoPiuParti", GetValueOrDbNull(aumentiRiduzioni.AumentoPiuParti)));
            criteriQueryVoci.Add(new OleDbParameter("AumentoAzioneClasse", GetValueOrDbNull(aumentiRiduzioni.AumentoAzioneClasse)));
            criteriQueryVoci.Add(new OleDbParameter("AumentoLibero", GetValueOrDbNull(aumentiRiduzioni.AumentoLibero)));
            criteriQueryVoci.Add(new OleDbParameter("AumentoFondatezza", GetValueOrDbNull(aumentiRiduzioni.AumentoFondatezza)));
            criteriQueryVoci.Add(new OleDbParameter("RiduzioneQuestioniFatto", GetValueOrDbNull(aumentiRiduzioni.RiduzioneQuestioniFatto)));
            criteriQueryVoci.Add(new OleDbParameter("RiduzioneArt96", GetValueOrDbNull(aumentiRiduzioni.RiduzioneArt96)));
            criteriQueryVoci.Add(new OleDbParameter("RiduzioneOstativa", GetValueOrDbNull(aumentiRiduzioni.RiduzioneOstativa)));
            criteriQueryVoci.Add(new OleDbParameter("RiduzionePraticante", GetValueOrDbNull(aumentiRiduzioni.RiduzionePraticante)));
            criteriQueryVoci.Add(new OleDbParameter("RiduzioneLibera", GetValueOrDbNull(aumentiRiduzioni.RiduzioneLibera)));
            criteriQueryVoci.Add(new OleDbParameter("MaggiorazioneConciliazione", GetValueOrDbNull(aumentiRiduzioni.MaggiorazioneConciliazione)));
                   //invisibilità nelle stampe tariffario
            criteriQueryVoci.Add(new OleDbParameter("Invisibile", (object)RendiVoceInvisibileNelTariffario));
            // Executes the insert with the parameter list in the order built above.
            return DbUtils.EseguiQueryReturnId(VariabiliGlobali.strPathDatabaseAgenda, QueryVoci, criteriQueryVoci);
        }
        /// <summary>
        /// Maps a missing float to DBNull.Value so OleDb writes NULL. A present value is returned
        /// boxed as float.
        /// </summary>
        private static object GetValueOrDbNull(float? MaybeNullFloat)
        {
            if (!MaybeNullFloat.HasValue)
                return DBNull.Value;
            return MaybeNullFloat.Value;
        }
        //AUMENTI E RIDUZIONI
        private const string AumentoPartiStr = "Aumento per più parti:";
        /// <summary>
        /// These labels end with a colon because FormattaAumentoOrRiduzione replaces it with the
        /// percentage in brackets followed by a new colon.
        /// </summary>
        private const string AumentoAzioneClasseStr = "Aumento per class action:";
        private const string AumentoLiberoStr = "Aumento libero:";
        private const string AumentoFondatezzaStr = "Aumento per manifesta fondatezza controparte:";
        private const string MaggiorazioneConciliazioneStr = "Aumento per conciliazione:";
        private const string RiduzioneQuestioniFattoStr = "Riduzione assenza questioni di fatto e diritto:";
        private const string RiduzioneArt96Str = "Riduzione responsabilità ex art. 96 c.p.c.:";
        private const string RiduzioneOstativaStr = "Riduzione condotta ostativa:";
        private const string RiduzionePraticanteStr = "Riduzione per attività svolta da praticante:";
        private const string RiduzioneLiberaStr = "Riduzione libera:";
        /// <summary>
        /// Used unchanged as the tooltip title prefix, followed by two spaces and the
        /// euro-formatted Importo.
        /// </summary>
        private const string ImportoOriginaleStr = "Importo originario:";
    }
}
