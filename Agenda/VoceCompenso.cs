/*
 * Represents one fee or expense entry of a practice, stored in the CompensoPratica table of the
 * agenda database, and works out its amount after percentage increases and reductions. Entries
 * come either from the public constructor or from query rows through ParseVociCompenso.
 * ParseVociCompenso merges the repeated rows that the invoice joins produce, then fills in the
 * numbers of linked invoices, proformas and parcels. The constructor derives the adjusted amounts
 * and the tooltip from Importo and the applied settings only once. Static helpers read entries by
 * practice, id or expense-fund status, test whether entries already sit in a document, insert
 * entries, clear their percentage settings and fill in missing tariff sectors from practice data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.OleDb;
using System.Data;
using Utilities;

namespace Agenda
{
    public partial class VoceCompenso
    {
        /// <summary>
        /// Key of the CompensoPratica row; ParseVociCompenso compares it between consecutive rows
        /// to merge the rows of one entry.
        /// </summary>
        public long IDCompensoPratica;
        public long CodPratica;
        public string Descrizione;
        public double Quantita;
        /// <summary>
        /// Tariff amount before any increase or reduction; the adjusted value is in
        /// ImportiAumentiRiduzioni and is returned by GetImportoReale.
        /// </summary>
        public double Importo;
        public double Esente;
        public DateTime DataCompenso;
        public bool AttivitaOraria;
        /// <summary>
        /// Readonly, like AnnoTariffa and FlagNotaDiCredito, so it can only be set in a
        /// constructor.
        /// </summary>
        public readonly bool FlagSpesa;
        public readonly short AnnoTariffa;
        public int OrdineDiStampa;
        public short? SettoreTariffario;
        /// <summary>
        /// Computed once in the constructor from SettoreTariffario; assigning SettoreTariffario
        /// later does not update it.
        /// </summary>
        public string SettoreTariffarioStringed;
        public bool UsaFondoSpese;
        public bool InvisibileNelTariffario;
        public AumentiRiduzioniApplicati ImpostazioniAumentiRiduzioni;
        /// <summary>
        /// Computed once in the constructor from Importo and ImpostazioniAumentiRiduzioni; later
        /// changes to either field are not reflected here, in GetImportoReale or in the tooltip
        /// fields.
        /// </summary>
        public ImportiAumentiRiduzioniApplicati ImportiAumentiRiduzioni;
        public string TooltipText;
        public string TooltipTitle;
        public readonly bool FlagNotaDiCredito;

        /// <summary>
        /// These three are set by ValorizzaStringheFatturaCollegate, which ParseVociCompenso calls
        /// after every row has been read; the public constructor leaves them null.
        /// </summary>
        public string FatturaCollegata;
        public string ProformaCollegata;
        public string ParcellaCollegata;

        /// <summary>
        /// One item is added for each joined row that carries a linked document; it stays empty
        /// when the query has no IdFattura column.
        /// </summary>
        public List<IdentificativoFattura> FattureInCuièInserita = new List<IdentificativoFattura>();

        /// <summary>
        /// Each label ends in exactly one colon, which FormattaAumentoOrRiduzione replaces with the
        /// percentage text, so a new label must keep that single trailing colon.
        /// </summary>
        private const string AumentoPartiStr = "Aumento per più parti:";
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
        /// Used only for the tooltip title line and never passed through
        /// FormattaAumentoOrRiduzione; the colon is kept as written.
        /// </summary>
        private const string ImportoOriginaleStr = "Importo originario:";
        private const string AumentoMotiviAggiuntiStr = "Aumento Motivi Aggiunti:";
        private const string AumentoTecnicheInformatichestr = "Aumento Tecniche informatiche:";

        public VoceCompenso(long IdCompensoPratica, int OrdineDiStampa, long CodPratica, string Descrizione, double Quantita, double Importo, double Esente, DateTime DataCompenso, bool AttivitaOraria, bool FlagSpesa,short AnnoTariffa, short? SettoreTariffario, bool UsaFondoSpese, AumentiRiduzioniApplicati ImpostazioniAumentiRiduzioni, bool InvisibileNelTariffario, bool FlagNotaDiCredito)
        {
            IDCompensoPratica = IdCompensoPratica;
            this.OrdineDiStampa = OrdineDiStampa;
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
            // Converts the nullable sector code to its enum description; an empty or unknown code
            // gives "".
            this.SettoreTariffarioStringed = SettoreTariffarioToString(SettoreTariffario);
            this.UsaFondoSpese = UsaFondoSpese;
            this.ImpostazioniAumentiRiduzioni = ImpostazioniAumentiRiduzioni;
            // This must run before the tooltip is built, because GetTestoTooltipAumentiOrRiduzioni
            // reads ImportiAumentiRiduzioni and would fail on a null value.
            ImportiAumentiRiduzioni = AumentiRiduzioni.ApplicaAumentiRiduzioni(this.Importo, this.ImpostazioniAumentiRiduzioni);
            this.InvisibileNelTariffario = InvisibileNelTariffario;
            this.FlagNotaDiCredito = FlagNotaDiCredito;
            List<string> TestoToolTip = GetTestoTooltipAumentiOrRiduzioni();
            // The first list item is always the original-amount line, so the list is never empty
            // and First() cannot throw.
            TooltipTitle = TestoToolTip.First();
            // Skip(1) starts with the empty separator, so the text begins with a newline and then
            // has one line per non-zero adjustment.
            TooltipText = string.Join(Environment.NewLine, TestoToolTip.Skip(1));
        }

        /// <summary>
        /// Restituisce l'importo al netto di eventuali aumenti e riduzioni tramite percentuale, in pratica equivale a prendere l'importo del tariffario e restituire l'importo reale di voce fattura
        /// </summary>
        public double GetImportoReale()
        {
            // No calculation happens here; the value was fixed when the constructor called
            // ApplicaAumentiRiduzioni.
            return ImportiAumentiRiduzioni.ImportoAumentatoOridotto;
        }

        /// <summary>
        /// Indica se alla voce sono stati applicati aumenti o riduzioni percentuali
        /// </summary>
        public bool HasAumentiOrRiduzioniPercentuali()
        {
            // The null check comes first so that SonoPopolati is only called on an existing
            // settings object.
            return ImpostazioniAumentiRiduzioni != null && ImpostazioniAumentiRiduzioni.SonoPopolati();
        }

        /// <summary>
        /// Affinchè abbia senso recuperare la stringa avremo bisogno di inizializzare ImpostazioniAumentiRiduzioni e ImportiAumentiRiduzioni
        /// </summary>
        public List<string> GetTestoTooltipAumentiOrRiduzioni()
        {
            List<string> Tooltip = new List<string>(15);

            // Only non-zero amounts get a line. Whenever an amount is non-zero, the matching
            // percentage in ImpostazioniAumentiRiduzioni must have a value, because .Value is read
            // without a check. Increases come first and reductions follow, in this fixed order.
            if (ImportiAumentiRiduzioni.AumentoPiuParti != 0)
                Tooltip.Add(FormattaAumentoOrRiduzione(AumentoPartiStr, ImpostazioniAumentiRiduzioni.AumentoPiuParti.Value, ImportiAumentiRiduzioni.AumentoPiuParti));

            if (ImportiAumentiRiduzioni.AumentoAzioneClasse != 0)
                Tooltip.Add(FormattaAumentoOrRiduzione(AumentoAzioneClasseStr, ImpostazioniAumentiRiduzioni.AumentoAzioneClasse.Value, ImportiAumentiRiduzioni.AumentoAzioneClasse));

            if (ImportiAumentiRiduzioni.AumentoLibero != 0)
                Tooltip.Add(FormattaAumentoOrRiduzione(AumentoLiberoStr, ImpostazioniAumentiRiduzioni.AumentoLibero.Value, ImportiAumentiRiduzioni.AumentoLibero));

            if (ImportiAumentiRiduzioni.AumentoFondatezza != 0)
                Tooltip.Add(FormattaAumentoOrRiduzione(AumentoFondatezzaStr, ImpostazioniAumentiRiduzioni.AumentoFondatezza.Value, ImportiAumentiRiduzioni.AumentoFondatezza));

            if (ImportiAumentiRiduzioni.MaggiorazioneConciliazione != 0)
                Tooltip.Add(FormattaAumentoOrRiduzione(MaggiorazioneConciliazioneStr, ImpostazioniAumentiRiduzioni.MaggiorazioneConciliazione.Value, ImportiAumentiRiduzioni.MaggiorazioneConciliazione));
            
            if (ImportiAumentiRiduzioni.AumentoMotiviAggiunti != 0)
                Tooltip.Add(FormattaAumentoOrRiduzione(AumentoMotiviAggiuntiStr, ImpostazioniAumentiRiduzioni.AumentoMotiviAggiunti.Value, ImportiAumentiRiduzioni.AumentoMotiviAggiunti));

            if (ImportiAumentiRiduzioni.AumentoTecnicheInformatiche != 0)
                Tooltip.Add(FormattaAumentoOrRiduzione(AumentoTecnicheInformatichestr, ImpostazioniAumentiRiduzioni.AumentoTecnicheInformatiche.Value, ImportiAumentiRiduzioni.AumentoTecnicheInformatiche));

            if (ImportiAumentiRiduzioni.RiduzioneQuestioniFatto != 0)
                Tooltip.Add(FormattaAumentoOrRiduzione(RiduzioneQuestioniFattoStr, ImpostazioniAumentiRiduzioni.RiduzioneQuestioniFatto.Value, ImportiAumentiRiduzioni.RiduzioneQuestioniFatto));

            if (ImportiAumentiRiduzioni.RiduzioneArt96 != 0)
                Tooltip.Add(FormattaAumentoOrRiduzione(RiduzioneArt96Str, ImpostazioniAumentiRiduzioni.RiduzioneArt96.Value, ImportiAumentiRiduzioni.RiduzioneArt96));

            if (ImportiAumentiRiduzioni.RiduzioneOstativa != 0)
                Tooltip.Add(FormattaAumentoOrRiduzione(RiduzioneOstativaStr, ImpostazioniAumentiRiduzioni.RiduzioneOstativa.Value, ImportiAumentiRiduzioni.RiduzioneOstativa));

            if (ImportiAumentiRiduzioni.RiduzionePraticante != 0)
                Tooltip.Add(FormattaAumentoOrRiduzione(RiduzionePraticanteStr, ImpostazioniAumentiRiduzioni.RiduzionePraticante.Value, ImportiAumentiRiduzioni.RiduzionePraticante));

            if (ImportiAumentiRiduzioni.RiduzioneLibera != 0)
                Tooltip.Add(FormattaAumentoOrRiduzione(RiduzioneLiberaStr, ImpostazioniAumentiRiduzioni.RiduzioneLibera.Value, ImportiAumentiRiduzioni.RiduzioneLibera));

            //insertInListAt -> metto il titolo del Tooltip, inserisco l'importo iniziale e subito dopo inserisco una riga vuota
            Tooltip.Insert(0, ImportoOriginaleStr + "  " + Utilita.FormattaStringaEuro(Importo));
            Tooltip.Insert(1, "");

            // Index 0 holds the original amount, index 1 is empty and the adjustment lines follow;
            // the constructor depends on this layout to split the title from the text.
            return Tooltip;
        }

        /// <summary>
        /// Estrae gli AumentiRiduzioni applicati in modo da poterli stampare una volta sola, e non una per ogni voce in fattura
        /// </summary>
        public static List<AumentiRiduzioniApplicati.TipoAumento> GetElencoAumentiAndRiduzioniApplicati_PerStampa(List<VoceFattura> ElencoVoci)
        {
            // Only invoice lines linked to a fee entry are examined; lines without a corresponding
            // entry can add nothing to the result.
            List<VoceFattura> CopiaSoloCorrispondentiInFondo = ElencoVoci.Where((VoceFattura voce) =>
            {
                return voce.CompensoCorrispondente != null;
            }).ToList();

            // Each kind is added at most once, however many lines carry it, and the order matches
            // the tooltip order. An empty or fully unlinked input gives an empty list.
            List<AumentiRiduzioniApplicati.TipoAumento> AumentiApplicati = new List<AumentiRiduzioniApplicati.TipoAumento>(10);

            // Any() stops at the first entry with a non-zero amount. Three amount fields map to
            // differently named enum members: AumentoFondatezza, MaggiorazioneConciliazione and
            // RiduzioneOstativa.
            if (CopiaSoloCorrispondentiInFondo.Any((voce) =>
            {
                return voce.CompensoCorrispondente.ImportiAumentiRiduzioni.AumentoPiuParti != 0;
            }))
                AumentiApplicati.Add(AumentiRiduzioniApplicati.TipoAumento.AumentoPiuParti);

            if (CopiaSoloCorrispondentiInFondo.Any((voce) =>
            {
                return voce.CompensoCorrispondente.ImportiAumentiRiduzioni.AumentoAzioneClasse != 0;
            }))
                AumentiApplicati.Add(AumentiRiduzioniApplicati.TipoAumento.AumentoAzioneClasse);

            if (CopiaSoloCorrispondentiInFondo.Any((voce) =>
            {
                return voce.CompensoCorrispondente.ImportiAumentiRiduzioni.AumentoLibero != 0;
            }))
                AumentiApplicati.Add(AumentiRiduzioniApplicati.TipoAumento.AumentoLibero);

            if (CopiaSoloCorrispondentiInFondo.Any((voce) =>
            {
                return voce.CompensoCorrispondente.ImportiAumentiRiduzioni.AumentoFondatezza != 0;
            }))
                AumentiApplicati.Add(AumentiRiduzioniApplicati.TipoAumento.AumentoManifestaFondatezza);

            if (CopiaSoloCorrispondentiInFondo.Any((voce) =>
            {
                return voce.CompensoCorrispondente.ImportiAumentiRiduzioni.MaggiorazioneConciliazione != 0;
            }))
                AumentiApplicati.Add(AumentiRiduzioniApplicati.TipoAumento.AumentoConciliazione);

            if (CopiaSoloCorrispondentiInFondo.Any((voce) => {
                return voce.CompensoCorrispondente.ImportiAumentiRiduzioni.AumentoMotiviAggiunti != 0;
            }))
                AumentiApplicati.Add(AumentiRiduzioniApplicati.TipoAumento.AumentoMotiviAggiunti);

            if (CopiaSoloCorrispondentiInFondo.Any((voce) => {
                return voce.CompensoCorrispondente.ImportiAumentiRiduzioni.AumentoTecnicheInformatiche != 0;
            }))
                AumentiApplicati.Add(AumentiRiduzioniApplicati.TipoAumento.AumentoTecnicheInformatiche);

            if (CopiaSoloCorrispondentiInFondo.Any((voce) =>
            {
                return voce.CompensoCorrispondente.ImportiAumentiRiduzioni.RiduzioneQuestioniFatto != 0;
            }))
                AumentiApplicati.Add(AumentiRiduzioniApplicati.TipoAumento.RiduzioneQuestioniFatto);

            if (CopiaSoloCorrispondentiInFondo.Any((voce) =>
            {
                return voce.CompensoCorrispondente.ImportiAumentiRiduzioni.RiduzioneArt96 != 0;
            }))
                AumentiApplicati.Add(AumentiRiduzioniApplicati.TipoAumento.RiduzioneArt96);

            if (CopiaSoloCorrispondentiInFondo.Any((voce) =>
            {
                return voce.CompensoCorrispondente.ImportiAumentiRiduzioni.RiduzioneOstativa != 0;
            }))
                AumentiApplicati.Add(AumentiRiduzioniApplicati.TipoAumento.RiduzioneCondottaOstativa);

            if (CopiaSoloCorrispondentiInFondo.Any((voce) =>
            {
                return voce.CompensoCorrispondente.ImportiAumentiRiduzioni.RiduzionePraticante != 0;
            }))
                AumentiApplicati.Add(AumentiRiduzioniApplicati.TipoAumento.RiduzionePraticante);

            if (CopiaSoloCorrispondentiInFondo.Any((voce) =>
            {
                return voce.CompensoCorrispondente.ImportiAumentiRiduzioni.RiduzioneLibera != 0;
            }))
                AumentiApplicati.Add(AumentiRiduzioniApplicati.TipoAumento.RiduzioneLibera);

            return AumentiApplicati;
        }

        private string AllineaCorrettamente(string Descrizione, string ImportoAumento)
        {
            // Left-aligns the description in 55 characters and right-aligns the amount in 17, so
            // lines only form columns in a fixed-width font. Longer strings are not cut, and they
            // push the amount out of the column.
            return string.Format("{0,-55}{1,17}", Descrizione, ImportoAumento);
        }

        /// <param name="Descrizione">Descrizione da scrivere in tooltip, es: "Aumento per più parti"</param>
        /// <param name="PercentualeAumento">Percentuale di aumento applicata: es 30</param>
        /// <param name="ImportoAumento">Importo dell'aumento (positivo) o della riduzione (negativo)</param>
        /// <returns>Stringa che formattata (con allineamento giustificato) contenente l'aumento o riduzione applicata</returns>
        private string FormattaAumentoOrRiduzione(string Descrizione, float PercentualeAumento, double ImportoAumento)
        {
            // Zero counts as positive, but callers never pass zero, because they skip zero
            // amounts.
            bool SegnoPositivoOrNegativo = ImportoAumento >= 0;

            // Every colon in the label becomes " (P%): ". For example, label "Aumento libero:",
            // percentage 30 and amount -45 give "Aumento libero (30%): " padded to 55 characters,
            // then "- " and the euro text of 45. The float percentage uses the current culture, so
            // 12.5 may print as "12,5".
            return AllineaCorrettamente(Descrizione.Replace(":", " (" + PercentualeAumento + "%): "), (SegnoPositivoOrNegativo ? "+" : "-") + " " + Utilita.FormattaStringaEuro(SegnoPositivoOrNegativo ? ImportoAumento : (ImportoAumento * -1)));
        }

        private double CalcolaPercentualeInversa(double ImportoPostApplicazionePercentuale, float PercentualeApplicata)
        {
            // Recovers how much a percentage added to a base amount. For example, 130 after a 30%
            // increase gives 130*100/130 = 100, which is rounded to two decimals, so the result is
            // 130 - 100 = 30.
            return ImportoPostApplicazionePercentuale - Utilita.ArrotondaDoubleDueCifre((ImportoPostApplicazionePercentuale * 100) / (100 + PercentualeApplicata));
        }

        public static string SettoreTariffarioToString(short? Settore)
        {
            // A missing sector maps to an empty string rather than null, so the field can be shown
            // directly.
            if (!Settore.HasValue)
                return "";
            else
            {
                // Scans every enum value and compares its short value with the code; the first
                // match returns the enum's description text.
                foreach (Tariffe.SettoreTariffario setP in Enum.GetValues(typeof(Tariffe.SettoreTariffario)))
                {
                    if ((short)setP == Settore.Value)
                    {
                        return Utilita.GetDescription(setP);
                    }
                }
                // A code that matches no enum member also gives "".
                return "";
            }
        }

        /// <summary>
        /// Date Tipologia e Settore della pratica (evidentemente in modo estemporaneo in quanto queste cambiano negli anni e la tariffa potrà cambiare con nuovo settore e tariffa)
        /// restituisce il SettoreTariffario corrispondente
        /// </summary>
        public static Tariffe.SettoreTariffario DeduciSettoreTariffa(short Tipologia, short settore)
        {
            // Maps the practice codes straight to a sector. Tipologia 1 with settore 2 gives
            // Stragiudiziale, and any other settore gives ContrattoConsulenza. Any other Tipologia
            // gives VolontariaGiurisdizione for settore 13, Arbitrale for 14 and Giudiziale
            // otherwise.
            if (Tipologia == 1)
            {
                if (settore == 2)
                    return Tariffe.SettoreTariffario.Stragiudiziale;

                return Tariffe.SettoreTariffario.ContrattoConsulenza;
            }
            else
            {
                if (settore == 13)
                    return Tariffe.SettoreTariffario.VolontariaGiurisdizione;

                if (settore == 14)
                    return Tariffe.SettoreTariffario.Arbitrale;

                return Tariffe.SettoreTariffario.Giudiziale;
            }
        }

        /// <summary>
        /// Dato un identificativo di pratica restituisce sempre ed eslusivamente le tipologie di voci tariffo
        /// </summary>
        public static List<VoceCompenso> GetVociTariffarioFatturabiliByCodPratica(long CodPratica)
        {
            // This query has no IdFattura column, so ParseFattura adds no documents and all three
            // linked-document strings come from an empty list.
            string Q = "SELECT * FROM CompensoPratica WHERE UsaFondoSpese = FALSE AND IDPratica = " + CodPratica;
            return ParseVociCompenso(DbUtils.RiempiDataTable(VariabiliGlobali.strPathDatabaseAgenda, Q, null, false).Rows);
        }

        /// <summary>
        /// Restituisce, date le condizioni di filtro, le Voci della Pratica richiesta
        /// </summary>
        public static List<VoceCompenso> GetVociTariffarioInseribiliInFattura(long CodPratica, long? IdFatturaCorrente)
        {
            // Documents of these two types do not stop an entry from being offered again; links to
            // any other type of document do.
            List<short> TipologieInserite = new List<short>(2) { (short)Fattura.Tipologia.Fattura, (short)Fattura.Tipologia.ParcellaDaDepositare };
            string WhereSubClause = " TIPOLOGIA NOT IN (" + string.Join(",", TipologieInserite) + ") ";
            // Documents with the given id are also left out of the exclusion, so entries already
            // in that document stay in the list.
            if (IdFatturaCorrente.HasValue)
                WhereSubClause = "(ID <> " + IdFatturaCorrente.Value + " AND (" + WhereSubClause + "))";

            // The left joins give one row for each document an entry is linked to, with its id,
            // type, date and number aliased so that ParseFattura can read them. The inner subquery
            // filters out null ids because NOT IN against a list holding NULL matches no rows in
            // SQL. The outer condition drops entries linked to an excluded document of this same
            // practice.
            string Q = "SELECT cp.*, FattureParcelle_Compensi.IdFatturaParcella as IdFattura, FattureParcelle.Tipologia as TipoFattura, FattureParcelle.Data as DataFattura, FattureParcelle.Numero as NumeroFattura " +
                       "FROM (CompensoPratica as cp LEFT JOIN FattureParcelle_Compensi ON (FattureParcelle_Compensi.IDCompensoPratica = cp.IDCompensoPratica)) LEFT JOIN FattureParcelle ON (FattureParcelle_Compensi.IdFatturaParcella = FattureParcelle.ID) " +
                       "WHERE cp.UsaFondoSpese = FALSE AND cp.IDPratica = " + CodPratica.ToString() + " AND cp.IDCompensoPratica NOT IN " +
                       "(SELECT DISTINCT IdCompensoPratica FROM FattureParcelle_Compensi WHERE IdCompensoPratica IS NOT NULL AND IdFatturaParcella IN " +
                       "(SELECT ID FROM FattureParcelle WHERE CodPratica = " + CodPratica.ToString() + " AND " + WhereSubClause + "))";

            return ParseVociCompenso(DbUtils.RiempiDataTable(VariabiliGlobali.strPathDatabaseAgenda, Q, null, false).Rows);
        }

        /// <summary>
        /// Dato un identificativo di pratica restituisce sempre ed eslusivamente le sole spese da anticiparsi
        /// </summary>
        public static List<VoceCompenso> GetVociTariffarioInFondoSpese(long CodPratica)
        {
            // Returns the complement of GetVociTariffarioFatturabiliByCodPratica: only the entries
            // where UsaFondoSpese is true.
            string Q = "SELECT * FROM CompensoPratica WHERE IDPratica = " + CodPratica.ToString() + " AND UsaFondoSpese = TRUE";
            return ParseVociCompenso(DbUtils.RiempiDataTable(VariabiliGlobali.strPathDatabaseAgenda, Q, null, false).Rows);
        }

        /// <summary>
        /// Ritorna LA/LE voci tariffarie indicate in input.
        /// Se non sono state trovate voci, ritorna una lista vuota.
        /// </summary>
        public static List<VoceCompenso> GetVociTariffarioByID(List<long> IdCompensi)
        {
            List<VoceCompenso> Voci = new List<VoceCompenso>();
            // With no ids, the query is skipped, because an empty IN () list would be invalid SQL;
            // the empty list is returned.
            if (IdCompensi.Count > 0)
            {
                // Ids that do not exist return no row, so the result can be shorter than the
                // input, and it has no ORDER BY.
                string Q = @"SELECT * FROM CompensoPratica WHERE IdCompensoPratica IN (" + string.Join(",", IdCompensi) + ")";

                Voci = ParseVociCompenso(DbUtils.RiempiDataTable(VariabiliGlobali.strPathDatabaseAgenda, Q, null, false).Rows);
            }
            return Voci;
        }

        /// <summary>
        /// Restituisce una sola voce tariffaria, se viene trovata
        /// </summary>
        public static VoceCompenso GetVoceTariffarioByID(long IdCompenso)
        {
            // Returns null when the id is not found or when its row could not be turned into an
            // entry.
            return GetVociTariffarioByID(new List<long>() { IdCompenso }).FirstOrDefault();
        }

        /// <summary>
        /// Converte una collezione di Righe in un elenco di oggetti voce di tipo VoceTariffo
        /// </summary>
        public static List<VoceCompenso> ParseVociCompenso(DataRowCollection RigheDB)
        {
            // Rows belonging to the same entry must come one after another to be merged into a
            // single object; rows without a linked document add nothing to FattureInCuièInserita.
            List<VoceCompenso> Risultato = new List<VoceCompenso>(RigheDB.Count);

            //Quest implementazione è valida nell'ipotesi in cui il risultato di RigheDB venga generata dalle procedure sopra dichiarate, quest valutano tutte le fatture collegate per ogni voce
            //e questo può comportare la presenza di righe ripetute (ovvero righe identiche tra loro, tranne per l'elemento relativo alla Fattura).
            //La prima condizione del ciclo for serve nel caso in cui DB non rispetti l'ordinamento per IDCompensoPratica, ma qualora avessimo sempre righe di questo tipo
            //  è possibile rimuovere l'ausilio dell'oggetto LastItem.
            VoceCompenso LastItem = null;
            foreach (DataRow RecordDb in RigheDB)
            {
                long CurrentIdComp = Convert.ToInt64(RecordDb["IDCompensoPratica"]);
                // A new object is made when the id differs from the last one that was built
                // successfully.
                if (LastItem == null || CurrentIdComp != LastItem.IDCompensoPratica)
                {
                    try
                    {
                        // If the row constructor or the document parse throws, the row is silently
                        // dropped and LastItem is not changed. A following row with the same id
                        // then makes a fresh attempt.
                        VoceCompenso voce = new VoceCompenso(RecordDb);
                        voce.AggiungiEventualeFattura(RecordDb);

                        Risultato.Add(voce);
                        LastItem = voce;
                    }
                    catch (Exception) { }
                }
                else
                    LastItem.AggiungiEventualeFattura(RecordDb);
            }

            // Runs after the loop so that each entry's document list is complete before its
            // strings are built.
            foreach (VoceCompenso voce in Risultato)
                voce.ValorizzaStringheFatturaCollegate();

            return Risultato;
        }

        private void AggiungiEventualeFattura(DataRow RecordDb)
        {
            IdentificativoFattura idFattura = ParseFattura(RecordDb);
            if (idFattura != null)
                FattureInCuièInserita.Add(idFattura);
        }

        private static IdentificativoFattura ParseFattura(DataRow RecordDb)
        {
            // Both the column check and the null check are needed. Plain SELECT * queries lack the
            // column, and left joins give DBNull for entries with no document. The other aliased
            // columns are read only when IdFattura has a value.
            if (RecordDb.Table.Columns.Contains("IdFattura") && RecordDb["IdFattura"] != DBNull.Value)
            {
                // The date is cut to the day part.
                return new IdentificativoFattura(Convert.ToInt64(RecordDb["IdFattura"]), RecordDb["NumeroFattura"].ToString(), Convert.ToDateTime(RecordDb["DataFattura"]).Date, (Fattura.Tipologia)Convert.ToInt16(RecordDb["TipoFattura"]));
            }
            return null;
        }

        private void ValorizzaStringheFatturaCollegate()
        {
            // Each string holds only the documents of its own type from FattureInCuièInserita.
            FatturaCollegata = IdentificativoFattura.GetNumeriAnniFatture(FattureInCuièInserita, Fattura.Tipologia.Fattura);
            ProformaCollegata = IdentificativoFattura.GetNumeriAnniFatture(FattureInCuièInserita, Fattura.Tipologia.FatturaProforma);
            ParcellaCollegata = IdentificativoFattura.GetNumeriAnniFatture(FattureInCuièInserita, Fattura.Tipologia.ParcellaDaDepositare);
        }

        /// <summary>
        /// La voce tariffaria con IdCompenso è già stata inserita in almeno un documento? (Fattura, Proforma, etc)
        /// </summary>
        public static bool InseritoInAlmenoUnDocumento(long IdCompenso)
        {
            // The null argument can only bind to the private short? overload, so no type filter is
            // applied and a document of any type counts.
            return AlmenoUnoInseritoInDocumento(new List<long>() { IdCompenso }, null);
        }

        /// <summary>
        /// Almeno una delle voci tariffarie della lista è già stata inserita in almeno un documento?
        /// </summary>
        public static bool AlmenoUnoInseritoInDocumento(List<long> IdCompensi, Fattura.Tipologia TipoDiFattura)
        {
            // Converts the enum to its short code so that both overloads share one query path.
            return AlmenoUnoInseritoInDocumento(IdCompensi, (short)TipoDiFattura);
        }

        private static bool AlmenoUnoInseritoInDocumento(List<long> IdCompensi, short? TipoDiFattura)
        {
            // An empty list gives false without a query, which also avoids an empty IN () list.
            if (IdCompensi.Count == 0) return false;

            // TOP 1 is enough because only the existence of a row matters.
            string Q = @"SELECT TOP 1 FattureParcelle.ID FROM FattureParcelle_Compensi LEFT JOIN FattureParcelle ON (FattureParcelle_Compensi.IdFatturaParcella = FattureParcelle.ID)
                         WHERE IdCompensoPratica IN (" + string.Join(",", IdCompensi) + ")";

            // Without a type filter, any link row counts, including one with no matching
            // FattureParcelle row, because the LEFT JOIN keeps it.
            if (TipoDiFattura.HasValue)
                Q += " AND FattureParcelle.Tipologia = " + TipoDiFattura;

            return DbUtils.RiempiDataTable(VariabiliGlobali.strPathDatabaseAgenda, Q, null, false).Rows.Count > 0;
        }

        public static int? GetSettoreTariffa(long IdCompenso)
        {
            // Returns null both when the entry does not exist and when its sector column is NULL.
            DataTable DT = DbUtils.RiempiDataTable(VariabiliGlobali.strPathDatabaseAgenda, "SELECT TOP 1 SettoreTariffario FROM CompensoPratica WHERE IdCompensoPratica = " + IdCompenso, null, false);
            if (DT.Rows.Count > 0 && DT.Rows[0]["SettoreTariffario"] != DBNull.Value)
                return Convert.ToInt32(DT.Rows[0]["SettoreTariffario"]);
            else
                return null;
        }

        /// <summary>
        /// Esegue una query unica aggiornando tutte le righe di CompensoPratica che hanno il settore tariffario mancante, in base al settore e tipologia
        /// della pratica di riferimento tramite la funzione DeduciSettoreTariffa.
        /// Ritorna vero se gli aggiornamenti sono avvenuti correttamente, altrimenti falso.
        /// </summary>
        public static bool EseguiQueryPopolaSettoreTariffario()
        {
            // Every entry with a NULL sector is loaded through the row constructor. Unlike in
            // ParseVociCompenso, an exception there is not caught here.
            DataTable DTV = DbUtils.RiempiDataTable(VariabiliGlobali.strPathDatabaseAgenda, "SELECT * FROM CompensoPratica WHERE SettoreTariffario IS NULL", null, false);

            List<VoceCompenso> ListaVociDaAggiornare = new List<VoceCompenso>(DTV.Rows.Count);
            foreach (DataRow Record in DTV.Rows)
            {
                ListaVociDaAggiornare.Add(new VoceCompenso(Record));
            }

            // With nothing to update, it reports success without touching the database.
            if (ListaVociDaAggiornare.Count == 0)
                return true;

            List<long> Pratiche = new List<long>();
            foreach (VoceCompenso Cp in ListaVociDaAggiornare)
            {
                Pratiche.Add(Cp.CodPratica);
            }
            // Each practice id appears once in the IN list, even when it has many entries.
            Pratiche = Pratiche.Distinct().ToList();

            string Pars = string.Join(",", Pratiche);

            // Only active practices are read, so entries of practices missing from this result are
            // left with a NULL sector.
            List<DataRow> ElencoPratiche = DbUtils.RiempiDataTable(VariabiliGlobali.strPathDatabaseAgenda, "SELECT CodPratica, CodTipologia, CodSettore FROM PraticaDati WHERE Attivo = 1 AND CodPratica IN (" + Pars + ")", null, false).Rows.Cast<DataRow>().ToList();

            List<string> Sql = new List<string>(Pratiche.Count);

            //Per ogni pratica, troviamo e elementi collegati e generiamo la query di aggiornamento
            //Ad esempio sql con valori:
            //UPDATE CompensoPratica SET SettoreTariffario = 3 WHERE IDPratica = 20 AND SettoreTariffario IS NULL
            foreach (List<VoceCompenso> VociRaggruppatePerPratica in ListaVociDaAggiornare.GroupBy(Cp => Cp.CodPratica).Select(grp => grp.ToList()).ToList())
            {
                VoceCompenso Compenso = VociRaggruppatePerPratica.First();

                // SingleOrDefault throws if PraticaDati returns two rows for the same CodPratica.
                DataRow DBPratica = ElencoPratiche.SingleOrDefault((Record) => { return Convert.ToInt64(Record["CodPratica"]) == Compenso.CodPratica; });

                // For example, practice 20 with CodTipologia 1 and CodSettore 2 gives
                // Stragiudiziale, and a single statement covers all of that practice's entries
                // still lacking a sector.
                if (DBPratica != null)
                {
                    Tariffe.SettoreTariffario SettoreTrovatato = DeduciSettoreTariffa(Convert.ToInt16(DBPratica["CodTipologia"]), Convert.ToInt16(DBPratica["CodSettore"]));
                    // The UPDATE sets the deduced sector only on entries of the practice that
                    // have no sector yet.
                    Sql.Add("UPDATE CompensoPratica SET SettoreTariffario = " + (short)SettoreTrovatato + " WHERE IDPratica = " + Compenso.CodPratica + " AND SettoreTariffario IS NULL");
                }
            }

            //Eseguiamo le query precedentemente generate
            return DbUtils.EseguiQueryMultiple(VariabiliGlobali.strPathDatabaseAgenda, Sql, null, false);
        }

        /// <summary>
        /// Inserts one entry with its percentage settings and returns the id of the new row. The
        /// Attori, IdDescrizione and IdPraticaDati values are stored but not read back by the
        /// fields of this class.
        /// </summary>
        public static long InsertIntoDatabase(long CodPratica, string DescrizioneVoce,
                                              double Quantita, double Importo, int Attori, int PosizioneDiStampa,
                                              DateTime Data, double ImportoEsente, long IdDescrizione,
                                              long IdPraticaDati, long? IdScadenza, short AnnoTariffazione,
                                              bool FlagSpesa, bool FlagAttivitaOraria, bool FlagGratuitoPatrocinio,
                                              bool FlagNotaDiCredito, short? SettoreTariffa,
                                              bool UsaFondoSpese, AumentiRiduzioni ImpostazioniAumentiOrRiduzioni,
                                              bool RendiVoceInvisibileNelTariffario, double Imponibile)
        {
            string Q = @"INSERT INTO CompensoPratica (IDPratica, Descrizione, Quantita, Importo, Attori, Posizione, DataCompenso, Esente, SpesaImponibile, IDDescrizione, 
                        IDPraticaDati, ID_Scadenza,AnnoTariffa, FlagCheckLimite, FlagSpesa, FlagAttivitaOraria, FlagGratuitoPatrocinio, FlagNotaDiCredito, SettoreTariffario,
                        UsaFondoSpese, AumentoPiuParti, AumentoAzioneClasse, AumentoLibero, AumentoFondatezza, RiduzioneQuestioniFatto, RiduzioneArt96, RiduzioneOstativa, RiduzionePraticante, RiduzioneLibera, MaggiorazioneConciliazione, Invisibile, AumentoMotiviAggiunti, AumentoTecnicheInformatiche)
                        VALUES (@IDPratica, @Descrizione, @Quantita, @Importo, @Attori, @Posizione, @DataCompenso, @Esente, SpesaImponibile, @IDDescrizione, @IDPraticaDati, @ID_Scadenza,
                        @AnnoTariffa, @FlagCheckLimite, @FlagSpesa, @FlagAttivitaOraria, @FlagGratuitoPatrocinio, @FlagNotaDiCredito, @SettoreTariffario, @UsaFondoSpese, @AumentoPiuParti, @AumentoAzioneClasse,
                        @AumentoLibero, @AumentoFondatezza, @RiduzioneQuestioniFatto, @RiduzioneArt96, @RiduzioneOstativa, @RiduzionePraticante, @RiduzioneLibera, @MaggiorazioneConciliazione, @Invisibile, @AumentoMotiviAggiunti, @AumentoTecnicheInformatiche)";

            // The OleDb provider binds parameters by position, not by name, so the additions below
            // follow the column order. A new column must be added at the same position in both the
            // statement and this list.
            List<OleDbParameter> Param = new List<OleDbParameter>(20);

            Param.Add(new OleDbParameter("IDPratica", CodPratica));
            Param.Add(new OleDbParameter("Descrizione", DescrizioneVoce));
            Param.Add(new OleDbParameter("Quantita", Quantita));
            Param.Add(new OleDbParameter("Importo", Importo));
            Param.Add(new OleDbParameter("Attori", Attori));
            Param.Add(new OleDbParameter("Posizione", PosizioneDiStampa));
            // The date is stored without milliseconds.
            Param.Add(new OleDbParameter("DataCompenso", DbUtils.GetDateWithoutMilliseconds(Data)));
            Param.Add(new OleDbParameter("Esente", ImportoEsente));
            Param.Add(new OleDbParameter("SpesaImponibile", Imponibile));
            Param.Add(new OleDbParameter("IDDescrizione", IdDescrizione));
            Param.Add(new OleDbParameter("IDPraticaDati", IdPraticaDati));
            Param.Add(new OleDbParameter("ID_Scadenza", IdScadenza.HasValue ? (object)IdScadenza.Value : DBNull.Value));
            Param.Add(new OleDbParameter("AnnoTariffa", AnnoTariffazione));
            // Always stored as "N".
            Param.Add(new OleDbParameter("FlagCheckLimite", "N"));
            Param.Add(new OleDbParameter("FlagSpesa", FlagSpesa));
            Param.Add(new OleDbParameter("FlagAttivitaOraria", FlagAttivitaOraria));
            Param.Add(new OleDbParameter("FlagGratuitoPatrocinio", FlagGratuitoPatrocinio));
            Param.Add(new OleDbParameter("FlagNotaDiCredito", FlagNotaDiCredito));
            Param.Add(new OleDbParameter("SettoreTariffario", SettoreTariffa.HasValue ? (object)SettoreTariffa.Value : DBNull.Value));
            Param.Add(new OleDbParameter("UsaFondoSpese", UsaFondoSpese));

            // The settings are built from the raw settings, the description and the sector; each
            // percentage left unset is written as NULL.
            AumentiRiduzioniApplicati Impostazioni = new AumentiRiduzioniApplicati(ImpostazioniAumentiOrRiduzioni, DescrizioneVoce, SettoreTariffa);
            Param.Add(new OleDbParameter("AumentoPiuParti", GetValueOrDbNull(Impostazioni.AumentoPiuParti)));
            Param.Add(new OleDbParameter("AumentoAzioneClasse", GetValueOrDbNull(Impostazioni.AumentoAzioneClasse)));
            Param.Add(new OleDbParameter("AumentoLibero", GetValueOrDbNull(Impostazioni.AumentoLibero)));
            Param.Add(new OleDbParameter("AumentoFondatezza", GetValueOrDbNull(Impostazioni.AumentoFondatezza)));
            Param.Add(new OleDbParameter("RiduzioneQuestioniFatto", GetValueOrDbNull(Impostazioni.RiduzioneQuestioniFatto)));
            Param.Add(new OleDbParameter("RiduzioneArt96", GetValueOrDbNull(Impostazioni.RiduzioneArt96)));
            Param.Add(new OleDbParameter("RiduzioneOstativa", GetValueOrDbNull(Impostazioni.RiduzioneOstativa)));
            Param.Add(new OleDbParameter("RiduzionePraticante", GetValueOrDbNull(Impostazioni.RiduzionePraticante)));
            Param.Add(new OleDbParameter("RiduzioneLibera", GetValueOrDbNull(Impostazioni.RiduzioneLibera)));
            Param.Add(new OleDbParameter("MaggiorazioneConciliazione", GetValueOrDbNull(Impostazioni.MaggiorazioneConciliazione)));

            Param.Add(new OleDbParameter("Invisibile", RendiVoceInvisibileNelTariffario));
            Param.Add(new OleDbParameter("AumentoMotiviAggiunti", GetValueOrDbNull(Impostazioni.AumentoMotiviAggiunti)));
            Param.Add(new OleDbParameter("AumentoTecnicheInformatiche", GetValueOrDbNull(Impostazioni.AumentoTecnicheInformatiche)));

            // Returns whatever id EseguiQueryReturnId reports for the inserted row.
            return DbUtils.EseguiQueryReturnId(VariabiliGlobali.strPathDatabaseAgenda, Q, Param, false);
        }

        public static bool AzzeraAumentiAndRiduzioni(long IdCompenso)
        {
            // Sets all twelve percentage columns of one entry to NULL; Importo and the other
            // columns stay as they are.
            string Q = @"UPDATE CompensoPratica SET AumentoPiuParti = @AumentoPiuParti, AumentoAzioneClasse = @AumentoAzioneClasse, AumentoLibero = @AumentoLibero, 
                         AumentoFondatezza = @AumentoFondatezza, RiduzioneQuestioniFatto = @RiduzioneQuestioniFatto, RiduzioneArt96 = @RiduzioneArt96,
                         RiduzioneOstativa = @RiduzioneOstativa, RiduzionePraticante = @RiduzionePraticante, RiduzioneLibera = @RiduzioneLibera, 
                         MaggiorazioneConciliazione = @MaggiorazioneConciliazione, AumentoMotiviAggiunti = @AumentoMotiviAggiunti, 
                         AumentoTecnicheInformatiche = @AumentoTecnicheInformatiche 
                         WHERE IDCompensoPratica = @IDCompensoPratica";

            List<OleDbParameter> Parametri = new List<OleDbParameter>(12);

            Parametri.Add(new OleDbParameter("AumentoPiuParti", DBNull.Value));
            Parametri.Add(new OleDbParameter("AumentoAzioneClasse", DBNull.Value));
            Parametri.Add(new OleDbParameter("AumentoLibero", DBNull.Value));
            Parametri.Add(new OleDbParameter("AumentoFondatezza", DBNull.Value));
            Parametri.Add(new OleDbParameter("RiduzioneQuestioniFatto", DBNull.Value));
            Parametri.Add(new OleDbParameter("RiduzioneArt96", DBNull.Value));
            Parametri.Add(new OleDbParameter("RiduzioneOstativa", DBNull.Value));
            Parametri.Add(new OleDbParameter("RiduzionePraticante", DBNull.Value));
            Parametri.Add(new OleDbParameter("RiduzioneLibera", DBNull.Value));
            Parametri.Add(new OleDbParameter("MaggiorazioneConciliazione", DBNull.Value));
            Parametri.Add(new OleDbParameter("AumentoMotiviAggiunti", DBNull.Value));
            Parametri.Add(new OleDbParameter("AumentoTecnicheInformatiche", DBNull.Value));
            Parametri.Add(new OleDbParameter("IDCompensoPratica", IdCompenso));

            // Returns false when the update fails instead of passing the exception on.
            return DbUtils.EseguiQueryOrGiveFalse(VariabiliGlobali.strPathDatabaseAgenda, Q, Parametri, false);
        }

        private static object GetValueOrDbNull(float? MaybeNullFloat)
        {
            // ADO.NET writes SQL NULL only for DBNull.Value, so a missing percentage must become
            // DBNull rather than a C# null.
            if (!MaybeNullFloat.HasValue)
                return DBNull.Value;
            else
                return MaybeNullFloat.Value;
        }
    }
}
