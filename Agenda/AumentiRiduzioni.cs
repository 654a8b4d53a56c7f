using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Globalization;
using System.Linq;
using Utilities;
using static Utilities.VarUtilities;

namespace Agenda
{
    /// <summary>
    /// Questa classe viene utilizzata per poter gestire tutte le informazioni relative agli aumenti e riduzioni di una fattura parcella
    /// </summary>
    public partial class AumentiRiduzioni
    {
        #region Costanti

        /// <summary>
        /// Percentage subtracted for work done by a trainee. It is a float so it can take part in
        /// percentage arithmetic without casts.
        /// </summary>
        public const float RIDUZIONE_PRATICANTE_PERCENTUALE = 50;
        /// <summary>
        /// Upper bound, in percent, for the settlement bonus. Nothing in this file enforces it, so
        /// callers must apply it themselves.
        /// </summary>
        public const double MAX_MAGGIORAZIONE_CONCILIAZIONE = 25;
        public const string FASE_DECISIONALE = "Fase decisionale";
        public const string FASE_INTRODUTTIVA = "Fase introduttiva";
        /// <summary>
        /// Name of the older table that the one-time import reads from. Keep it in sync with the
        /// table name checked by EsisteNelDbTabellaPraticaParcella.
        /// </summary>
        public const string OldTableNamePraticaParcella = "PraticaParcella"; //(Tabella presente fino alla versione 3.4.2)

        #endregion

        /// <summary>
        /// Codice della pratica cui la fattura fa riferimento
        /// </summary>
        public long CodPratica;
        /// <summary>
        /// Percentuale maggiorazione spese generali
        /// </summary>
        public float SpeseGenerali;

        #region Civile

        /// <summary>
        /// Percentuale aumento "in caso di p piu' parti processuali con riferimento alle parti che stanno agendo contemporaneamente dalla parte o contro la parte assistita."
        /// </summary>
        public float Civile_AumentoPiuParti;
        /// <summary>
        /// Percentuale aumento "in caso di azioni di classe"
        /// </summary>
        public float Civile_AumentoAzioneClasse;
        /// <summary>
        /// Percentuale aumento libero
        /// </summary>
        public float Civile_AumentoLibero;
        /// <summary>
        /// Percentuale aumento "qualora siano applicabili le tabelle diverse da quelle giudiziali, e' data facolta' di aumentare i valori fino al raddoppio nei casi di notevole importanza"
        /// </summary>
        public float Civile_AumentoFondatezza;
        /// <summary>
        /// Percentuale aumento "se la progressione del valore parametrico, per effetto della deduzione sopra indicata e della determinazione dello scaglione, supera le cinque volte..."
        /// </summary>
        public float Civile_AumentoGrandeValore;
        /// <summary>
        /// Percentuale riduzione "in caso di decisione su sole questioni di fatto"
        /// </summary>
        public float Civile_RiduzioneQuestioniFatto;
        /// <summary>
        /// Percentuale riduzione "per prestazioni rese a norma dell'art. 96 Codice P.C." Nota: Nel sistema questa percentuale andra' selezionata esclusivamente nelle fasi di 'Fase introduttiva' e 'Studio'.
        /// </summary>
        public float Civile_RiduzioneArt96;
        /// <summary>
        /// Percentuale riduzione "nei procedimenti in cui la difesa si svolge inaudita altera parte, con esclusione della prima fase sommaria o cautelare"
        /// </summary>
        public float Civile_RiduzioneOstativa;
        /// <summary>
        /// Percentuale riduzione nel caso in cui la prestazione professionale sia stata svolta da un praticante.
        /// </summary>
        public bool Civile_RiduzionePraticante;
        /// <summary>
        /// Percentuale riduzione libera
        /// </summary>
        public float Civile_RiduzioneLibera;
        /// <summary>
        /// Percentuale maggiorazione "in caso di riuscita della conciliazione"
        /// </summary>
        public float Civile_MaggiorazioneConciliazione;
        /// <summary>
        /// Percentuale aumento "per introduzione nello svolgimento del processo di nuovi motivi di merito"
        /// </summary>
        public float Civile_AumentoMotiviAggiunti;
        /// <summary>
        /// Percentuale aumento "in caso di utilizzo di tecniche informatiche idonee a supportare linguaggi informatici non direttamente esplicativi per il giudice"
        /// </summary>
        public float Civile_AumentoTecnicheInformatiche;

        #endregion

        #region Penale

        /// <summary>
        /// Percentuale aumento "qualora con riferimento alle parti processuali che agiscono contemporaneamente dalla parte o contro la parte assistita..."
        /// </summary>
        public float Penale_AumentoPiuParti;
        /// <summary>
        /// Percentuale aumento libero
        /// </summary>
        public float Penale_AumentoLibero;
        /// <summary>
        /// Percentuale riduzione "in caso di decisione su sole questioni di fatto"
        /// </summary>
        public float Penale_RiduzioneQuestioniFatto;
        /// <summary>
        /// Percentuale riduzione nel caso in cui la prestazione professionale sia stata svolta da un praticante.
        /// </summary>
        public bool Penale_RiduzionePraticante;

        #endregion

        #region Stragiudiziale

        /// <summary>
        /// Percentuale aumento libero
        /// </summary>
        public float Stragiudiziale_AumentoLibero;
        /// <summary>
        /// Percentuale aumento "se la progressione del valore parametrico per effetto della deduzione sopra indicata e della determinazione dello scaglione, supera le cinque volte..."
        /// </summary>
        public float Stragiudiziale_AumentoGrandeValore;
        /// <summary>
        /// Percentuale riduzione nel caso in cui la prestazione professionale sia stata svolta da un praticante.
        /// </summary>
        public bool Stragiudiziale_RiduzionePraticante;

        #endregion

        #region Dati tariffario

        /// <summary>
        /// Codice dell'ultima tipologia di tariffario selezionata
        /// </summary>
        public int? Tariffario_Tipologia;
        /// <summary>
        /// Codice dell'ultimo settore di tariffario selezionato
        /// </summary>
        public int? Tariffario_Settore;
        /// <summary>
        /// Codice dell'ultimo filtro tariffario selezionato
        /// </summary>
        public int? Tariffario_CodFiltroTariffario;
        /// <summary>
        /// Valore causa determinato dell'ultimo tariffario salvato
        /// </summary>
        public decimal? Tariffario_ValoreCausa;
        /// <summary>
        /// Valore causa indeterminato dell'ultimo tariffario salvato
        /// </summary>
        public ValoreIndeterminato Tariffario_ValoreIndeterminato;

        /// <summary>
        /// Valore causa indeterminato da usare come filtro per identificare i liquidazione
        /// </summary>
        public enum ValoreIndeterminato
        {
            /// <summary>
            /// Sconosciuto is written as NULL by GetQueryInsert. The other members are written as
            /// their integer value, so renumbering them changes the meaning of rows already saved.
            /// </summary>
            Sconosciuto = -1, Determinato = 0, ParticolareImportanza = 2, Indeterminato = 3
        }

        #endregion

        /// <summary>
        /// All the float and bool arguments are positional and have similar names. In this
        /// signature the settlement bonus and the overhead percentage come near the end, unlike the
        /// field order, so check each argument's position when calling.
        /// </summary>
        public AumentiRiduzioni(long CodPratica, float Civile_AumentoPiuParti, float Penale_AumentoPiuParti, float Civile_AumentoAzioneClasse, 
            float Civile_AumentoLibero, float Penale_AumentoLibero, float Stragiudiziale_AumentoLibero, float Civile_AumentoFondatezza, 
            float Civile_AumentoGrandeValore, float Stragiudiziale_AumentoGrandeValore, float Civile_RiduzioneQuestioniFatto, 
            float Penale_RiduzioneQuestioniFatto, float Civile_RiduzioneArt96, float Civile_RiduzioneOstativa, bool Civile_RiduzionePraticante, 
            bool Penale_RiduzionePraticante, bool Stragiudiziale_RiduzionePraticante, float Civile_RiduzioneLibera, int? Tariffario_Tipologia, 
            int? Tariffario_Settore, int? Tariffario_CodFiltroTariffario, decimal? Tariffario_ValoreDeterminato, ValoreIndeterminato Tariffario_ValoreIndeterminato,  
            float MaggiorazioneConciliazione, float SpeseGenerali, float Civile_AumentoMotiviAggiunti, float Civile_AumentoTecnicheInformatiche)
        {
            this.CodPratica = CodPratica;
            this.SpeseGenerali = SpeseGenerali;
            this.Civile_MaggiorazioneConciliazione = MaggiorazioneConciliazione;

            this.Civile_AumentoPiuParti = Civile_AumentoPiuParti;
            this.Penale_AumentoPiuParti = Penale_AumentoPiuParti;
            this.Civile_AumentoAzioneClasse = Civile_AumentoAzioneClasse;
            this.Civile_AumentoLibero = Civile_AumentoLibero;
            this.Penale_AumentoLibero = Penale_AumentoLibero;
            this.Stragiudiziale_AumentoLibero = Stragiudiziale_AumentoLibero;
            this.Civile_AumentoFondatezza = Civile_AumentoFondatezza;
            this.Civile_AumentoGrandeValore = Civile_AumentoGrandeValore;
            this.Civile_AumentoMotiviAggiunti = Civile_AumentoMotiviAggiunti;
            this.Civile_AumentoTecnicheInformatiche = Civile_AumentoTecnicheInformatiche;
            this.Stragiudiziale_AumentoGrandeValore = Stragiudiziale_AumentoGrandeValore;
            this.Civile_RiduzioneQuestioniFatto = Civile_RiduzioneQuestioniFatto;
            this.Penale_RiduzioneQuestioniFatto = Penale_RiduzioneQuestioniFatto;
            this.Civile_RiduzioneArt96 = Civile_RiduzioneArt96;
            this.Civile_RiduzioneOstativa = Civile_RiduzioneOstativa;
            this.Civile_RiduzionePraticante = Civile_RiduzionePraticante;
            this.Penale_RiduzionePraticante = Penale_RiduzionePraticante;
            this.Stragiudiziale_RiduzionePraticante = Stragiudiziale_RiduzionePraticante;
            this.Civile_RiduzioneLibera = Civile_RiduzioneLibera;
            this.Tariffario_Tipologia = Tariffario_Tipologia;
            this.Tariffario_Settore = Tariffario_Settore;
            this.Tariffario_CodFiltroTariffario = Tariffario_CodFiltroTariffario;
            // The parameter is named ValoreDeterminato but fills Tariffario_ValoreCausa. The
            // database column used for it is Tariffario_ValDeterminato.
            this.Tariffario_ValoreCausa = Tariffario_ValoreDeterminato;
            this.Tariffario_ValoreIndeterminato = Tariffario_ValoreIndeterminato;
        }

        /// <summary>
        /// Metodo statico utilizzato per creare un oggetto AumentiRiduzioni grazie ai dati in database
        /// </summary>
        /// <param name="CodPratica">Codice della pratica cui la fattura fa riferimento</param>
        public static AumentiRiduzioni GetAumentiRiduzioni(long CodPratica)
        {
            // CodPratica is a long, so concatenating it into the SQL text yields only digits and
            // no quoting is needed.
            System.Data.DataTable TabellaRisultato = Utilities.DbUtils.RiempiDataTable(Utilities.VariabiliGlobali.strPathDatabaseAgenda, "SELECT * FROM FattureParcelle_AumentiRiduzioni WHERE CodPratica = " + CodPratica.ToString());

            // A practice with no saved row gives null rather than defaults. Callers must check for
            // null, or insert a row with GetQueryInsert first.
            if (TabellaRisultato.Rows.Count == 0)
                return null;

            // Only the first row is used. If several rows share the same CodPratica, the others
            // are ignored.
            return new AumentiRiduzioni(TabellaRisultato.Rows[0]);
        }

        /// <summary>
        /// Metodo statico utilizzato per ottenere la query di inserimento per aggiungere i nuovi dati in database
        /// </summary>
        /// <param name="CodPratica">Codice della pratica cui la parcella fa riferimento</param>
        public static string GetQueryInsert(long CodPratica)
        {
            // New rows always start from the default values. The CodPratica argument is the only
            // value taken from the caller.
            DefaultValuesAumentiRiduzioni Valori = GetValoriDefault();

            string strQuery = "INSERT INTO FattureParcelle_AumentiRiduzioni (CodPratica, SpeseGenerali, MaggiorazioneConciliazione, " +
                "Civile_AumentoPiuParti, Penale_AumentoPiuParti, Civile_AumentoAzioneClasse, Civile_AumentoLibero, Penale_AumentoLibero, Stragiudiziale_AumentoLibero, Civile_AumentoFondatezza, Civile_AumentoGrandeValore, " +
                "Stragiudiziale_AumentoGrandeValore, Civile_RiduzioneQuestioniFatto, Penale_RiduzioneQuestioniFatto, Civile_RiduzioneArt96, Civile_RiduzioneOstativa, Civile_RiduzionePraticante, " +
                "Penale_RiduzionePraticante, Stragiudiziale_RiduzionePraticante, Civile_RiduzioneLibera, Tariffario_Tipologia, Tariffario_Settore, Tariffario_CodFiltroTariffario, Tariffario_ValDeterminato, " +
                "Tariffario_ValIndeterminato, Civile_AumentoMotiviAggiunti, Civile_AumentoTecnicheInformatiche) VALUES (";

            // The capacity is only a hint. The list grows to the 27 values that the column list
            // above expects.
            List<string> ListaValori = new List<string>(20);
            ListaValori.Add(CodPratica.ToString());
            // Overhead is formatted with the invariant culture, so the decimal separator is always
            // a dot inside the SQL text. The round-trip format keeps the full float value, so 15
            // becomes "15".
            ListaValori.Add(Valori.SpeseGenerali.ToString("r", System.Globalization.CultureInfo.InvariantCulture));
            ListaValori.Add(Valori.Civile_AumentoMaggiorazioneConciliazione.ToString());
            ListaValori.Add(Valori.Civile_AumentoPiuParti.ToString());
            ListaValori.Add(Valori.Penale_AumentoPiuParti.ToString());
            ListaValori.Add(Valori.Civile_AumentoAzioneClasse.ToString());
            ListaValori.Add(Valori.Civile_AumentoLibero.ToString());
            ListaValori.Add(Valori.Penale_AumentoLibero.ToString());
            ListaValori.Add(Valori.Stragiudiziale_AumentoLibero.ToString());
            ListaValori.Add(Valori.Civile_AumentoFondatezza.ToString());
            ListaValori.Add(Valori.Civile_AumentoGrandeValore.ToString());
            ListaValori.Add(Valori.Stragiudiziale_AumentoGrandeValore.ToString());
            ListaValori.Add(Valori.Civile_RiduzioneQuestioniFatto.ToString());
            ListaValori.Add(Valori.Penale_RiduzioneQuestioniFatto.ToString());
            ListaValori.Add(Valori.Civile_RiduzioneArt96.ToString());
            ListaValori.Add(Valori.Civile_RiduzioneOstativa.ToString());
            ListaValori.Add(Valori.Civile_RiduzionePraticante.ToString());
            ListaValori.Add(Valori.Penale_RiduzionePraticante.ToString());
            ListaValori.Add(Valori.Stragiudiziale_RiduzionePraticante.ToString());
            ListaValori.Add(Valori.Civile_RiduzioneLibera.ToString());
            // Nullable tariff fields become the literal NULL, not an empty string, so the SQL
            // stays valid.
            ListaValori.Add(Valori.Tariffario_Tipologia == null ? "NULL" : Valori.Tariffario_Tipologia.Value.ToString());
            ListaValori.Add(Valori.Tariffario_Settore == null ? "NULL" : Valori.Tariffario_Settore.Value.ToString());
            ListaValori.Add(Valori.Tariffario_CodFiltroTariffario == null ? "NULL" : Valori.Tariffario_CodFiltroTariffario.Value.ToString());
            ListaValori.Add(Valori.Tariffario_ValoreDeterminato == null ? "NULL" : Valori.Tariffario_ValoreDeterminato.Value.ToString());
            // The unknown state is stored as NULL rather than -1 when a row is inserted.
            ListaValori.Add(Valori.Tariffario_ValoreIndeterminato == ValoreIndeterminato.Sconosciuto ? "NULL" : ((int)Valori.Tariffario_ValoreIndeterminato).ToString());
            ListaValori.Add(Valori.Civile_AumentoMotiviAggiunti.ToString());
            ListaValori.Add(Valori.Civile_AumentoTecnicheInformatiche.ToString());

            // The values must stay in exactly the same order as the column list in strQuery.
            // Adding a column means adding it in both places at the same position.
            return strQuery + string.Join(",", ListaValori) + ")";
        }

        /// <summary>
        /// Metodo utilizzato per aggiornare i dati nel database
        /// </summary>
        public bool UpdateIntoDatabase()
        {
            // OleDb binds parameters by position, not by name. The placeholders in this SET list,
            // read left to right and followed by the WHERE clause, must match the order of the
            // ListaParam additions below one for one.
            string Query = "UPDATE FattureParcelle_AumentiRiduzioni " +
                "SET Civile_AumentoPiuParti = @Civile_AumentoPiuParti, Penale_AumentoPiuParti = @Penale_AumentoPiuParti, Civile_AumentoAzioneClasse = @Civile_AumentoAzioneClasse, " +
                "Civile_AumentoLibero = @Civile_AumentoLibero, Penale_AumentoLibero = @Penale_AumentoLibero, Stragiudiziale_AumentoLibero = @Stragiudiziale_AumentoLibero, " +
                "Civile_AumentoFondatezza = @Civile_AumentoFondatezza, Civile_AumentoGrandeValore = @Civile_AumentoGrandeValore, Stragiudiziale_AumentoGrandeValore = @Stragiudiziale_AumentoGrandeValore, " +
                "Civile_RiduzioneQuestioniFatto = @Civile_RiduzioneQuestioniFatto, Penale_RiduzioneQuestioniFatto = @Penale_RiduzioneQuestioniFatto, " +
                "Civile_RiduzioneArt96 = @Civile_RiduzioneArt96, Civile_RiduzioneOstativa = @Civile_RiduzioneOstativa, Civile_RiduzionePraticante = @Civile_RiduzionePraticante, " +
                "Penale_RiduzionePraticante = @Penale_RiduzionePraticante, Stragiudiziale_RiduzionePraticante = @Stragiudiziale_RiduzionePraticante, Civile_RiduzioneLibera = @Civile_RiduzioneLibera, " +
                "Tariffario_Tipologia = @Tariffario_Tipologia, Tariffario_Settore = @Tariffario_Settore, Tariffario_CodFiltroTariffario = @Tariffario_CodFiltroTariffario, " +
                "Tariffario_ValDeterminato = @Tariffario_ValDeterminato, Tariffario_ValIndeterminato = @Tariffario_ValIndeterminato, " +
                "SpeseGenerali = @SpeseGenerali, MaggiorazioneConciliazione = @MaggiorazioneConciliazione, " +
                "Civile_AumentoMotiviAggiunti = @Civile_AumentoMotiviAggiunti, Civile_AumentoTecnicheInformatiche = @Civile_AumentoTecnicheInformatiche" +
                " WHERE CodPratica = @CodPratica ";

            // Add the parameters in the same order as their placeholders in the query. CodPratica
            // must stay last because it belongs to the WHERE clause.
            List<OleDbParameter> ListaParam = new List<OleDbParameter>(25);
            ListaParam.Add(new OleDbParameter("Civile_AumentoPiuParti", this.Civile_AumentoPiuParti));
            ListaParam.Add(new OleDbParameter("Penale_AumentoPiuParti", this.Penale_AumentoPiuParti));
            ListaParam.Add(new OleDbParameter("Civile_AumentoAzioneClasse", this.Civile_AumentoAzioneClasse));
            ListaParam.Add(new OleDbParameter("Civile_AumentoLibero", this.Civile_AumentoLibero));
            ListaParam.Add(new OleDbParameter("Penale_AumentoLibero", this.Penale_AumentoLibero));
            ListaParam.Add(new OleDbParameter("Stragiudiziale_AumentoLibero", this.Stragiudiziale_AumentoLibero));
            ListaParam.Add(new OleDbParameter("Civile_AumentoFondatezza", this.Civile_AumentoFondatezza));
            ListaParam.Add(new OleDbParameter("Civile_AumentoGrandeValore", this.Civile_AumentoGrandeValore));
            ListaParam.Add(new OleDbParameter("Stragiudiziale_AumentoGrandeValore", this.Stragiudiziale_AumentoGrandeValore));
            ListaParam.Add(new OleDbParameter("Civile_RiduzioneQuestioniFatto", this.Civile_RiduzioneQuestioniFatto));
            ListaParam.Add(new OleDbParameter("Penale_RiduzioneQuestioniFatto", this.Penale_RiduzioneQuestioniFatto));
            ListaParam.Add(new OleDbParameter("Civile_RiduzioneArt96", this.Civile_RiduzioneArt96));
            ListaParam.Add(new OleDbParameter("Civile_RiduzioneOstativa", this.Civile_RiduzioneOstativa));
            ListaParam.Add(new OleDbParameter("Civile_RiduzionePraticante", this.Civile_RiduzionePraticante));
            ListaParam.Add(new OleDbParameter("Penale_RiduzionePraticante", this.Penale_RiduzionePraticante));
            ListaParam.Add(new OleDbParameter("Stragiudiziale_RiduzionePraticante", this.Stragiudiziale_RiduzionePraticante));
            ListaParam.Add(new OleDbParameter("Civile_RiduzioneLibera", this.Civile_RiduzioneLibera));
            // Null nullable values are sent as DBNull.Value. Passing a null reference instead
            // would leave the parameter without a value.
            ListaParam.Add(new OleDbParameter("Tariffario_Tipologia", this.Tariffario_Tipologia == null ? (object)DBNull.Value : (object)this.Tariffario_Tipologia.Value));
            ListaParam.Add(new OleDbParameter("Tariffario_Settore", this.Tariffario_Settore == null ? (object)DBNull.Value : (object)this.Tariffario_Settore.Value));
            ListaParam.Add(new OleDbParameter("Tariffario_CodFiltroTariffario", this.Tariffario_CodFiltroTariffario == null ? (object)DBNull.Value : (object)this.Tariffario_CodFiltroTariffario.Value));
            ListaParam.Add(new OleDbParameter("Tariffario_ValDeterminato", this.Tariffario_ValoreCausa == null ? (object)DBNull.Value : (object)this.Tariffario_ValoreCausa.Value));
            // The enum is sent as its integer. Here Sconosciuto is written as -1, not as NULL.
            ListaParam.Add(new OleDbParameter("Tariffario_ValIndeterminato", (int)this.Tariffario_ValoreIndeterminato));
            ListaParam.Add(new OleDbParameter("SpeseGenerali", this.SpeseGenerali));
            ListaParam.Add(new OleDbParameter("MaggiorazioneConciliazione", this.Civile_MaggiorazioneConciliazione));
            ListaParam.Add(new OleDbParameter("Civile_AumentoMotiviAggiunti", this.Civile_AumentoMotiviAggiunti));
            ListaParam.Add(new OleDbParameter("Civile_AumentoTecnicheInformatiche", this.Civile_AumentoTecnicheInformatiche));
            ListaParam.Add(new OleDbParameter("CodPratica", this.CodPratica));

            // Returns true only when exactly one row was updated. If there is no row for
            // CodPratica, it returns false and inserts nothing.
            return Utilities.DbUtils.EseguiQuery(Utilities.VariabiliGlobali.strPathDatabaseAgenda, Query, ListaParam) == 1;
        }

        /// <summary>
        /// Statico utilizzato per applicare gli aumenti e le riduzioni (percentuali) ad un importo che non li ha
        /// </summary>
        /// <param name="ImportoOriginale">importo a cui applicare le percentuali di aumento/riduzioni</param>
        /// <param name="ImpostazioniAumentiRiduzioni">impostazioni da applicare</param>
        /// <returns>Importo con aumenti/riduzioni e gli aumenti e riduzioni applicati</returns>
        public static ImportiAumentiRiduzioniApplicati ApplicaAumentiRiduzioni(double ImportoOriginale, AumentiRiduzioniApplicati ImpostazioniAumentiRiduzioni)
        {
            // Every increase and reduction is computed on ImportoOriginale, never on the running
            // total, so the order of the blocks does not change the result. For example, with an
            // amount of 1000, an increase of 20 and a reduction of 10, if
            // CalcolaImportoPercentuale gives that percentage of the amount, the result is 1000 +
            // 200 - 100 = 1100, not 1080.
            ImportiAumentiRiduzioniApplicati Risultato = new ImportiAumentiRiduzioniApplicati();

            // Start from the untouched amount. Each option that has a value then adds its own
            // share to it.
            Risultato.ImportoAumentatoOridotto = ImportoOriginale;
            // A setting with no value is skipped, and its field in Risultato keeps the default
            // value of its type.
            if (ImpostazioniAumentiRiduzioni.AumentoPiuParti.HasValue)//Piu' parti
            {
                Risultato.AumentoPiuParti = Utilities.Utilita.CalcolaImportoPercentuale(ImportoOriginale, ImpostazioniAumentiRiduzioni.AumentoPiuParti.Value);
                Risultato.ImportoAumentatoOridotto += Risultato.AumentoPiuParti;
            }

            if (ImpostazioniAumentiRiduzioni.AumentoAzioneClasse.HasValue)//Azione di classe
            {
                Risultato.AumentoAzioneClasse = Utilities.Utilita.CalcolaImportoPercentuale(ImportoOriginale, ImpostazioniAumentiRiduzioni.AumentoAzioneClasse.Value);
                Risultato.ImportoAumentatoOridotto += Risultato.AumentoAzioneClasse;
            }

            if (ImpostazioniAumentiRiduzioni.AumentoLibero.HasValue)//Aumento Libero
            {
                Risultato.AumentoLibero = Utilities.Utilita.CalcolaImportoPercentuale(ImportoOriginale, ImpostazioniAumentiRiduzioni.AumentoLibero.Value);
                Risultato.ImportoAumentatoOridotto += Risultato.AumentoLibero;
            }

            if(ImpostazioniAumentiRiduzioni.AumentoFondatezza.HasValue)//Fondatezza
            {
                Risultato.AumentoFondatezza = Utilities.Utilita.CalcolaImportoPercentuale(ImportoOriginale, ImpostazioniAumentiRiduzioni.AumentoFondatezza.Value);
                Risultato.ImportoAumentatoOridotto += Risultato.AumentoFondatezza;
            }

            if (ImpostazioniAumentiRiduzioni.MaggiorazioneConciliazione.HasValue)//Conciliazione
            {
                Risultato.MaggiorazioneConciliazione = Utilities.Utilita.CalcolaImportoPercentuale(ImportoOriginale, ImpostazioniAumentiRiduzioni.MaggiorazioneConciliazione.Value);
                Risultato.ImportoAumentatoOridotto += Risultato.MaggiorazioneConciliazione;
            }

            if (ImpostazioniAumentiRiduzioni.AumentoMotiviAggiunti.HasValue)//Motivi nuovi
            {
                Risultato.AumentoMotiviAggiunti = Utilities.Utilita.CalcolaImportoPercentuale(ImportoOriginale, ImpostazioniAumentiRiduzioni.AumentoMotiviAggiunti.Value);
                Risultato.ImportoAumentatoOridotto += Risultato.AumentoMotiviAggiunti;
            }

            if (ImpostazioniAumentiRiduzioni.AumentoTecnicheInformatiche.HasValue)//Tecniche informatiche
            {
                Risultato.AumentoTecnicheInformatiche = Utilities.Utilita.CalcolaImportoPercentuale(ImportoOriginale, ImpostazioniAumentiRiduzioni.AumentoTecnicheInformatiche.Value);
                Risultato.ImportoAumentatoOridotto += Risultato.AumentoTecnicheInformatiche;
            }

            //Riduzioni

            if (ImpostazioniAumentiRiduzioni.RiduzioneQuestioniFatto.HasValue)//Solo questioni su fatto
            {
                // Reductions are negated, so the stored amount is negative and is still added to
                // the total. Shown next to the increases, the signs tell the two apart.
                Risultato.RiduzioneQuestioniFatto = -Utilities.Utilita.CalcolaImportoPercentuale(ImportoOriginale, ImpostazioniAumentiRiduzioni.RiduzioneQuestioniFatto.Value);
                Risultato.ImportoAumentatoOridotto += Risultato.RiduzioneQuestioniFatto;
            }

            if (ImpostazioniAumentiRiduzioni.RiduzioneArt96.HasValue)//Art 96
            {
                Risultato.RiduzioneArt96 = -Utilities.Utilita.CalcolaImportoPercentuale(ImportoOriginale, ImpostazioniAumentiRiduzioni.RiduzioneArt96.Value);
                Risultato.ImportoAumentatoOridotto += Risultato.RiduzioneArt96;
            }

            if(ImpostazioniAumentiRiduzioni.RiduzioneOstativa.HasValue)//Ostativa
            {
                Risultato.RiduzioneOstativa = -Utilities.Utilita.CalcolaImportoPercentuale(ImportoOriginale, ImpostazioniAumentiRiduzioni.RiduzioneOstativa.Value);
                Risultato.ImportoAumentatoOridotto += Risultato.RiduzioneOstativa;
            }
          
            // Here the trainee reduction is a percentage. The stored records keep only a bool for
            // it, so the caller supplies the percentage, for example
            // RIDUZIONE_PRATICANTE_PERCENTUALE.
            if (ImpostazioniAumentiRiduzioni.RiduzionePraticante.HasValue)//Praticante
            {
                Risultato.RiduzionePraticante = -Utilities.Utilita.CalcolaImportoPercentuale(ImportoOriginale, ImpostazioniAumentiRiduzioni.RiduzionePraticante.Value);
                Risultato.ImportoAumentatoOridotto += Risultato.RiduzionePraticante;
            }

            if (ImpostazioniAumentiRiduzioni.RiduzioneLibera.HasValue)//Riduzione libera
            {
                Risultato.RiduzioneLibera = -Utilities.Utilita.CalcolaImportoPercentuale(ImportoOriginale, ImpostazioniAumentiRiduzioni.RiduzioneLibera.Value);
                Risultato.ImportoAumentatoOridotto += Risultato.RiduzioneLibera;
            }
 
            return Risultato;
        }

        /// <summary>
        /// Metodo statico utilizzato per ottenere un oggetto con i valori di default per gli aumenti/riduzioni 
        /// </summary>
        public static DefaultValuesAumentiRiduzioni GetValoriDefault()
        {
            DefaultValuesAumentiRiduzioni ValoriDefault = new DefaultValuesAumentiRiduzioni();
            // Overhead defaults to 15 percent. Every other increase and reduction starts at zero,
            // and the trainee flags start off.
            ValoriDefault.SpeseGenerali = VarUtilities.PARCELLA_SPESE_GENERALI;
            ValoriDefault.Civile_AumentoMaggiorazioneConciliazione = 0;
            ValoriDefault.Civile_AumentoPiuParti = 0;
            ValoriDefault.Penale_AumentoPiuParti = 0;
            ValoriDefault.Civile_AumentoAzioneClasse = 0;
            ValoriDefault.Civile_AumentoLibero = 0;
            ValoriDefault.Penale_AumentoLibero = 0;
            ValoriDefault.Stragiudiziale_AumentoLibero = 0;
            ValoriDefault.Civile_AumentoFondatezza = 0;
            ValoriDefault.Civile_AumentoGrandeValore = 0;
            ValoriDefault.Civile_AumentoMotiviAggiunti = 0;
            ValoriDefault.Civile_AumentoTecnicheInformatiche = 0;
            ValoriDefault.Stragiudiziale_AumentoGrandeValore = 0;
            ValoriDefault.Civile_RiduzioneQuestioniFatto = 0;
            ValoriDefault.Penale_RiduzioneQuestioniFatto = 0;
            ValoriDefault.Civile_RiduzioneArt96 = 0;
            ValoriDefault.Civile_RiduzioneOstativa = 0;
            ValoriDefault.Civile_RiduzionePraticante = false;
            ValoriDefault.Penale_RiduzionePraticante = false;
            ValoriDefault.Stragiudiziale_RiduzionePraticante = false;
            ValoriDefault.Civile_RiduzioneLibera = 0;
            ValoriDefault.Tariffario_Tipologia = null;
            ValoriDefault.Tariffario_Settore = null;
            ValoriDefault.Tariffario_CodFiltroTariffario = null;
            ValoriDefault.Tariffario_ValoreDeterminato = null;
            // The default value state is Sconosciuto, which GetQueryInsert writes as NULL.
            ValoriDefault.Tariffario_ValoreIndeterminato = ValoreIndeterminato.Sconosciuto;

            return ValoriDefault;
        }

        #region Importazione dati da versioni precedenti alla 342

        /// <summary>
        /// Metodo statico utilizzato per verificare se la tabella PraticaParcella è presente nel DB
        /// </summary>
        public static bool EsisteNelDbTabellaPraticaParcella()
        {
            // Checks only whether the older table exists. Its content is not examined.
            return DbUtils.EsisteTabella(VariabiliGlobali.strPathDatabaseAgenda, OldTableNamePraticaParcella);
        }

        /// <summary>
        /// Metodo statico utilizzato per importare una sola volta gli aumenti e le riduzioni dalla tabella PraticaParcella nella tabella CompensoPratica
        /// </summary>
        public static void EseguiImportAumentiRiduzioni_PreVersione342()
        {
            try
            {
                // The stored flag tells whether the import has already run. An empty value means
                // it has not run yet. Text that is not a boolean makes Convert.ToBoolean throw,
                // and the exception is logged and rethrown below.
                string ImportFatto = Utilities.SettingsDB.GetParamConfig(VarUtilities.ParametriDB.QueryMonousoImportAumentiRiduzioni_FromPastTo342, 0);
                if (!string.IsNullOrWhiteSpace(ImportFatto) && Convert.ToBoolean(ImportFatto))
                    return;

                // Starts as true, so when the old table is missing the flag is still set and the
                // import is never tried again.
                bool OperazioneRiuscita = true;

                if (EsisteNelDbTabellaPraticaParcella())//Solo se è presente la tabella
                {
                    
                    /*Importo tutti i dati dalla tabella PraticaParcella*/
                    string Query = "SELECT CodPratica, MaggiorazioneConciliazione, AumentoPiuParti, AumentoAzioneClasse, AumentoLibero, AumentoFondatezza, AumentoGrandeValore, " +
                        "RiduzioneQuestioniFatto, RiduzioneArt96, RiduzioneOstativa, RiduzionePraticante, RiduzioneLibera FROM PraticaParcella ORDER BY CodPratica ASC";

                    System.Data.DataTable TabellaParcelle = Utilities.DbUtils.RiempiDataTable(Utilities.VariabiliGlobali.strPathDatabaseAgenda, Query);
                    // The index lets each practice in CompensoPratica find its old row without a
                    // scan. A CodPratica that appears twice makes Add throw, which stops the
                    // import before any update and leaves the flag unset.
                    Dictionary<long, System.Data.DataRow> Dizionario = new Dictionary<long, System.Data.DataRow>(TabellaParcelle.Rows.Count);
                    foreach (System.Data.DataRow ValRow in TabellaParcelle.Rows)
                    {
                        Dizionario.Add(Convert.ToInt64(ValRow["CodPratica"]), ValRow);
                    }

                    /*Eseguo gli aggiornamenti*/
                    string QueryUpdate = "UPDATE CompensoPratica SET AumentoPiuParti = @AumentoPiuParti, AumentoAzioneClasse = @AumentoAzioneClasse, AumentoLibero = @AumentoLibero, AumentoFondatezza = @AumentoFondatezza, RiduzioneQuestioniFatto = @RiduzioneQuestioniFatto, RiduzioneArt96 = @RiduzioneArt96, RiduzioneOstativa = @RiduzioneOstativa, RiduzionePraticante = @RiduzionePraticante, RiduzioneLibera = @RiduzioneLibera, MaggiorazioneConciliazione = @MaggiorazioneConciliazione WHERE IdPratica = @IdPratica";

                    /*Ottengo la lista dei codici di pratiche dove almeno uno è presente un compenso*/
                    System.Data.DataTable TabellaCompensi = Utilities.DbUtils.RiempiDataTable(Utilities.VariabiliGlobali.strPathDatabaseAgenda, "SELECT DISTINCT IDPratica FROM CompensoPratica");
                    // One update is queued for each distinct practice that has a fee. Practices
                    // that exist only in PraticaParcella are not imported.
                    List<string> ListaQueryUpdate = new List<string>(TabellaCompensi.Rows.Count);
                    List<List<OleDbParameter>> ListaParamUpdate = new List<List<OleDbParameter>>(TabellaCompensi.Rows.Count);
                    foreach (System.Data.DataRow CompensoRow in TabellaCompensi.Rows)
                    {
                        long CodPratica = Convert.ToInt64(CompensoRow["IDPratica"]);
                        // Practices with a fee but no old row keep their current values in
                        // CompensoPratica.
                        if (Dizionario.ContainsKey(CodPratica))
                        {
                            System.Data.DataRow ParcellaRow = Dizionario[CodPratica];

                            List<OleDbParameter> ListaParam = new List<OleDbParameter>();
                            // The old values are passed through as they are, including DBNull. As
                            // with any OleDb command, the order of the additions must match the
                            // placeholders in QueryUpdate, with IdPratica last.
                            ListaParam.Add(new OleDbParameter("AumentoPiuParti", ParcellaRow["AumentoPiuParti"]));
                            ListaParam.Add(new OleDbParameter("AumentoAzioneClasse", ParcellaRow["AumentoAzioneClasse"]));
                            ListaParam.Add(new OleDbParameter("AumentoLibero", ParcellaRow["AumentoLibero"]));
                            ListaParam.Add(new OleDbParameter("AumentoFondatezza", ParcellaRow["AumentoFondatezza"]));
                            ListaParam.Add(new OleDbParameter("RiduzioneQuestioniFatto", ParcellaRow["RiduzioneQuestioniFatto"]));
                            ListaParam.Add(new OleDbParameter("RiduzioneArt96", ParcellaRow["RiduzioneArt96"]));
                            ListaParam.Add(new OleDbParameter("RiduzioneOstativa", ParcellaRow["RiduzioneOstativa"]));
                            ListaParam.Add(new OleDbParameter("RiduzionePraticante", ParcellaRow["RiduzionePraticante"]));
                            ListaParam.Add(new OleDbParameter("RiduzioneLibera", ParcellaRow["RiduzioneLibera"]));
                            ListaParam.Add(new OleDbParameter("MaggiorazioneConciliazione", ParcellaRow["MaggiorazioneConciliazione"]));
                            ListaParam.Add(new OleDbParameter("IdPratica", CodPratica));

                            ListaQueryUpdate.Add(QueryUpdate);
                            ListaParamUpdate.Add(ListaParam);
                        }
                    }

                    // All the queued updates run in one call. If no practice matched, both lists
                    // are empty.
                    OperazioneRiuscita = Utilities.DbUtils.EseguiQueryMultiple(Utilities.VariabiliGlobali.strPathDatabaseAgenda, ListaQueryUpdate, ListaParamUpdate);
                }

                // The flag is set only after the updates report success. After a failure the
                // import runs again on the next call, so each run must repeat the same values.
                if(OperazioneRiuscita)
                    Utilities.SettingsDB.SetParamConfig(Utilities.VarUtilities.ParametriDB.QueryMonousoImportAumentiRiduzioni_FromPastTo342, "true");
            }
            catch (Exception ex)
            {
                Utilities.GestioneErrori.WriteLogError(LogType.FatturazioneTariffario, ex, false);
                // The error is logged and then rethrown, so the caller sees the failure and the
                // flag stays unset.
                throw;
            }
        }

        #endregion
    }
}
