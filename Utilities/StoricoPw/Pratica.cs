/*
 * Holds one snapshot of a pratica as written to the StoricoPwPratiche history table: identifiers,
 * Polisweb status, dates, sentenza fields and the program's own classification codes and amounts.
 * A snapshot comes from a DataRow of that table or from the value constructors, where the
 * program-side codes are supplied through InsertPraticaDati. InserisciQuery appends a positional
 * parameterised INSERT to caller-owned parallel lists. GetCambiamentiTestuali turns the difference
 * between two snapshots into display lines with bold labels. Private helpers format euro amounts,
 * dates, the valore category and the stato, and one looks up holder names in the AnagraficaUtente
 * table of the agenda database.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;

namespace Utilities.StoricoPw
{
    public class Pratica
    {
        /// <summary>
        /// Public identifiers; CodPratica and IdInterrogazione are written to the table but never
        /// compared by GetCambiamentiTestuali.
        /// </summary>
        public long IdInterrogazione, CodPratica;
        public bool PostSincronizzazione;
        public Commons.Operazione OperazioneEffettuata;
        public String RifInterno;
        /// <summary>
        /// Program-side classification codes, set only by the DataRow constructor or by
        /// InsertPraticaDati; the shorter value constructor leaves them at 0.
        /// </summary>
        private short CodTipologia, CodSettore;
        private long CodAutorita;
        private short CodProcedimento;
        /// <summary>
        /// Null means no amount was given; NullableEuroValueToString prints such a value as "?".
        /// </summary>
        private double? Valore;
        /// <summary>
        /// Decides how Valore is shown: only Determinato shows the amount, while Indeterminato and
        /// Rilevante show fixed text whatever Valore holds.
        /// </summary>
        private Commons.ValoreIndeterminatoPratica ValoreIndeterm;
        private double? ContributoUnificato;
        /// <summary>
        /// Nullable dates; NullableDateToString shows "?" both for null and for any date whose year
        /// is 1.
        /// </summary>
        private DateTime? DataInizio, DataUltimaUdienzaPW;
        private string StatoPolisweb;
        private long CodTitolare;
        private short CodStatoPratica;
        public String Oggetto;
        /// <summary>
        /// Sentenza data; from a DataRow the text fields become "" when absent, while
        /// DepositoSentenza and ImportoSentenza become null.
        /// </summary>
        private string NumeroSentenza;
        private DateTime? DepositoSentenza;
        private string TipoSentenza, ProvvedimentoSentenza, EsitoSentenza;
        private double? ImportoSentenza;
        private string Registro;

        #region Costruttori, questo è completo e quello dopo è per l'inizializzazione dell'oggetto Pratica
        /// <summary>
        /// Reads every column by name. Valore, ContributoUnificato, the three dates and
        /// ImportoSentenza become null on DB null. The other numeric and boolean columns throw
        /// InvalidCastException on DB null through Convert, and text columns become "" rather than
        /// null.
        /// </summary>
        public Pratica (DataRow RigaDb)
        {
            IdInterrogazione            = Convert.ToInt64(RigaDb["IdInterrogazione"]);
            PostSincronizzazione        = Convert.ToBoolean(RigaDb["PostSincronizzazione"]);
            OperazioneEffettuata        = (Commons.Operazione)Convert.ToInt16(RigaDb["OperazioneEffettuata"]);

            CodPratica                  = Convert.ToInt64(RigaDb["CodPratica"]);
            RifInterno                  = RigaDb["RifInterno"].ToString();
            // Unlike the other codes, a missing tipologia does not throw but falls back to code 1.
            CodTipologia                = (RigaDb["CodTipologia"] == DBNull.Value) ? ((short)1) : (Convert.ToInt16(RigaDb["CodTipologia"]));
            CodSettore                  = Convert.ToInt16(RigaDb["CodSettore"]);
            CodAutorita                 = Convert.ToInt64(RigaDb["CodAutorita"]);
            CodProcedimento             = Convert.ToInt16(RigaDb["CodProcedimento"]);
            Valore                      = (RigaDb["Valore"] != DBNull.Value) ? (Convert.ToDouble(RigaDb["Valore"])) : (double?)null;
            // The raw column, which may be DB null, is converted to the enum by
            // Commons.GetValoreIndeterminato.
            ValoreIndeterm              = Commons.GetValoreIndeterminato(RigaDb["ValoreIndeterminato"]);
            ContributoUnificato         = (RigaDb["ContributoUnificato"] != DBNull.Value) ? (Convert.ToDouble(RigaDb["ContributoUnificato"])) : (double?)null;
            DataInizio                  = (RigaDb["DataInizio"] != DBNull.Value) ? (Convert.ToDateTime(RigaDb["DataInizio"])) : (DateTime?)null;
            DataUltimaUdienzaPW         = (RigaDb["DataUltimaUdienzaPW"] != DBNull.Value) ? (Convert.ToDateTime(RigaDb["DataUltimaUdienzaPW"])) : (DateTime?)null;
            StatoPolisweb               = RigaDb["StatoPolisweb"].ToString();
            CodTitolare                 = Convert.ToInt64(RigaDb["CodTitolare"]);
            CodStatoPratica             = Convert.ToInt16(RigaDb["CodStatoPratica"]);
            Oggetto                     = RigaDb["Oggetto"].ToString();
            NumeroSentenza              = RigaDb["NumeroSentenza"].ToString();
            DepositoSentenza            = (RigaDb["DepositoSentenza"] != DBNull.Value) ? (Convert.ToDateTime(RigaDb["DepositoSentenza"])) : (DateTime?)null;
            TipoSentenza                = RigaDb["TipoSentenza"].ToString();
            ProvvedimentoSentenza       = RigaDb["ProvvedimentoSentenza"].ToString();
            EsitoSentenza               = RigaDb["EsitoSentenza"].ToString();
            ImportoSentenza             = (RigaDb["ImportoSentenza"] != DBNull.Value) ? (Convert.ToDouble(RigaDb["ImportoSentenza"])) : (double?)null;
            Registro                    = RigaDb["Registro"].ToString();
        }

        /// <summary>
        /// Questo costruttore serve a inizializzare i valori ma non considera la presenza in Polisweb,
        /// quindi non si può usare per ricavare le variazioni fra due diversi stati di Polisweb.
        /// </summary>
        public Pratica (
            long IdInterrogazione,
            bool PostSincronizzazione,
            Commons.Operazione OperazioneEffettuata,
            long CodPratica,
            string RifInterno,
            DateTime DataInizio,
            DateTime? DataUltimaUdienza,
            string StatoPolisweb,
            long CodTitolare,
            short CodStatoPratica,
            string Oggetto,
            string NumeroSentenza,
            DateTime? DepositoSentenza,
            string TipoSentenza,
            string ProvvedimentoSentenza,
            string EsitoSentenza,
            double? ImportoSentenza,
            string Registro
            )
        {
            // Only the Polisweb-side fields are set here: the four program codes stay 0, Valore
            // and ContributoUnificato stay null, and ValoreIndeterm keeps the enum member with
            // value 0, which InserisciQuery writes as NULL, until InsertPraticaDati runs.
            this.IdInterrogazione = IdInterrogazione;
            this.PostSincronizzazione = PostSincronizzazione;
            this.OperazioneEffettuata = OperazioneEffettuata;

            this.CodPratica = CodPratica;
            this.RifInterno = RifInterno;
            // The non-nullable argument is widened to DateTime?, so objects from this constructor
            // always carry a start date.
            this.DataInizio = DataInizio;
            this.DataUltimaUdienzaPW = DataUltimaUdienza;
            this.StatoPolisweb = StatoPolisweb;
            this.CodTitolare = CodTitolare;
            this.CodStatoPratica = CodStatoPratica;
            this.Oggetto = Oggetto;
            this.NumeroSentenza = NumeroSentenza;
            this.DepositoSentenza = DepositoSentenza;
            this.TipoSentenza = TipoSentenza;
            this.ProvvedimentoSentenza = ProvvedimentoSentenza;
            this.EsitoSentenza = EsitoSentenza;
            this.ImportoSentenza = ImportoSentenza;
            this.Registro = Registro;
        }

        /// <summary>
        /// Serve ad inizializzare i dati della pratica presenti sul programma
        /// </summary>
        public void InsertPraticaDati (
            short CodTipologia,
            short CodSettore,
            long CodAutorita,
            short CodProcedimento,
            double? Valore,
            double? ContributoUnificato
            )
        {
            // Overwrites the program-side fields and can be called after any constructor,
            // replacing values read from a DataRow as well.
            this.CodTipologia = CodTipologia;
            this.CodSettore = CodSettore;
            this.CodAutorita = CodAutorita;
            this.CodProcedimento = CodProcedimento;
            this.Valore = Valore;
            // ValoreIndeterm is forced to Determinato, so after this call GetValorePratica shows
            // the Valore amount, or "?" when Valore is null.
            this.ValoreIndeterm = Commons.ValoreIndeterminatoPratica.Determinato;
            this.ContributoUnificato = ContributoUnificato;
        }

        /// <summary>
        /// Costruttore completo
        /// </summary>
        public Pratica (
            long IdInterrogazione,
            bool PostSincronizzazione,
            Commons.Operazione OperazioneEffettuata,
            long CodPratica,
            string RifInterno,
            DateTime DataInizio,
            DateTime? DataUltimaUdienza,
            string StatoPolisweb,
            long CodTitolare,
            short CodStatoPratica,
            string Oggetto,
            string NumeroSentenza,
            DateTime? DepositoSentenza,
            string TipoSentenza,
            string ProvvedimentoSentenza,
            string EsitoSentenza,
            double? ImportoSentenza,
            string Registro,
            short CodTipologia,
            short CodSettore,
            long CodAutorita,
            short CodProcedimento,
            double? Valore,
            double? ContributoUnificato
            ) :
            this(
            IdInterrogazione,
            PostSincronizzazione,
            OperazioneEffettuata,
            CodPratica,
            RifInterno,
            DataInizio,
            DataUltimaUdienza,
            StatoPolisweb,
            CodTitolare,
            CodStatoPratica,
            Oggetto,
            NumeroSentenza,
            DepositoSentenza,
            TipoSentenza,
            ProvvedimentoSentenza,
            EsitoSentenza,
            ImportoSentenza,
            Registro
            )
        {
            // Runs after the chained constructor has set the Polisweb-side fields, so it fills
            // exactly the fields that constructor leaves unset.
            InsertPraticaDati(
                CodTipologia,
                CodSettore,
                CodAutorita,
                CodProcedimento,
                Valore,
                ContributoUnificato
                );
        }
        #endregion

        #region Account
        /// <summary>
        /// Appends the INSERT text and its 25 parameters without executing them; the query and its
        /// parameter list land at the same index of QueryList and Parametri.
        /// </summary>
        public void InserisciQuery (List <string> QueryList, List <List <OleDbParameter>> Parametri)
        {
            string Query = "INSERT INTO StoricoPwPratiche (" +
                "IdInterrogazione, " +
                "PostSincronizzazione, " +
                "OperazioneEffettuata, " +
                "CodPratica, " +
                "RifInterno, " +
                "CodTipologia, " +
                "CodSettore, " +
                "CodAutorita, " +
                "CodProcedimento, " +
                "Valore, " +
                "ValoreIndeterminato, " +
                "ContributoUnificato, " +
                "DataInizio, " +
                "DataUltimaUdienzaPW, " +
                "StatoPolisweb, " +
                "CodTitolare, " +
                "CodStatoPratica, " +
                "Oggetto, " +
                "NumeroSentenza, " +
                "DepositoSentenza, " +
                "TipoSentenza, " +
                "ProvvedimentoSentenza, " +
                "EsitoSentenza, " +
                "ImportoSentenza, " +
                "Registro" +
                ") VALUES (" +
                "@IdInterrogazione, " +
                "@PostSincronizzazione, " +
                "@OperazioneEffettuata, " +
                "@CodPratica, " +
                "@RifInterno, " +
                "@CodTipologia, " +
                "@CodSettore, " +
                "@CodAutorita, " +
                "@CodProcedimento, " +
                "@Valore, " +
                "@ValoreIndeterminato, " +
                "@ContributoUnificato, " +
                "@DataInizio, " +
                "@DataUltimaUdienzaPW, " +
                "@StatoPolisweb, " +
                "@CodTitolare, " +
                "@CodStatoPratica, " +
                "@Oggetto, " +
                "@NumeroSentenza, " +
                "@DepositoSentenza, " +
                "@TipoSentenza, " +
                "@ProvvedimentoSentenza, " +
                "@EsitoSentenza, " +
                "@ImportoSentenza, " +
                "@Registro" +
                ") ";
            // OleDb binds parameters by position, so the Add sequence must mirror the column and
            // placeholder order above; 20 is only the initial capacity and the list grows to hold
            // all 25.
            List <OleDbParameter> ListaParam = new List <OleDbParameter>(20);

            ListaParam.Add(new OleDbParameter("IdInterrogazione", IdInterrogazione));
            ListaParam.Add(new OleDbParameter("PostSincronizzazione", PostSincronizzazione));
            ListaParam.Add(new OleDbParameter("OperazioneEffettuata", (short)OperazioneEffettuata));
            ListaParam.Add(new OleDbParameter("CodPratica", CodPratica));
            ListaParam.Add(new OleDbParameter("RifInterno", RifInterno));
            ListaParam.Add(new OleDbParameter("CodTipologia", CodTipologia));
            ListaParam.Add(new OleDbParameter("CodSettore", CodSettore));
            ListaParam.Add(new OleDbParameter("CodAutorita", CodAutorita));
            ListaParam.Add(new OleDbParameter("CodProcedimento", CodProcedimento));
            // A null value is passed as DBNull.Value so that SQL NULL is written; the value is
            // boxed to object so that both branches of the conditional share one type.
            ListaParam.Add(new OleDbParameter("Valore", ((Valore == null) ? (DBNull.Value) : ((object)Valore.Value))));
            // The enum member whose underlying value is 0 is written as NULL, and any other member
            // as its short value.
            ListaParam.Add(new OleDbParameter("ValoreIndeterminato", (((int)ValoreIndeterm == 0) ? (DBNull.Value) : ((object)((short)ValoreIndeterm)))));
            ListaParam.Add(new OleDbParameter("ContributoUnificato", ((ContributoUnificato == null) ? (DBNull.Value) : ((object)ContributoUnificato.Value))));
            ListaParam.Add(new OleDbParameter("DataInizio", ((DataInizio == null) ? (DBNull.Value) : ((object)DataInizio.Value))));
            ListaParam.Add(new OleDbParameter("DataUltimaUdienzaPW", ((DataUltimaUdienzaPW == null) ? (DBNull.Value) : ((object)DataUltimaUdienzaPW.Value))));
            ListaParam.Add(new OleDbParameter("StatoPolisweb", StatoPolisweb));
            ListaParam.Add(new OleDbParameter("CodTitolare", CodTitolare));
            ListaParam.Add(new OleDbParameter("CodStatoPratica", CodStatoPratica));
            ListaParam.Add(new OleDbParameter("Oggetto", Oggetto));
            ListaParam.Add(new OleDbParameter("NumeroSentenza", NumeroSentenza));
            ListaParam.Add(new OleDbParameter("DepositoSentenza", ((DepositoSentenza == null) ? (DBNull.Value) : ((object)DepositoSentenza.Value))));
            ListaParam.Add(new OleDbParameter("TipoSentenza", TipoSentenza));
            ListaParam.Add(new OleDbParameter("ProvvedimentoSentenza", ProvvedimentoSentenza));
            ListaParam.Add(new OleDbParameter("EsitoSentenza", EsitoSentenza));
            ListaParam.Add(new OleDbParameter("ImportoSentenza", ((ImportoSentenza == null) ? (DBNull.Value) : ((object)ImportoSentenza.Value))));
            ListaParam.Add(new OleDbParameter("Registro", Registro));
            QueryList.Add(Query);
            Parametri.Add(ListaParam);
        }
        #endregion Account

        /// <summary>
        /// Ritorna la lista di cambiamenti testuali fra due versioni
        /// </summary>
        public static List <string> GetCambiamentiTestuali (Pratica Prima, Pratica Dopo)
        {
            // Returns an empty list when Dopo is null. When both are present it lists each
            // compared field that changed, and when only Dopo exists it gives a short summary.
            // Each change line is label, old value, bold arrow, new value.
            List <string> Attuali = new List <string>();
            if (Prima != null && Dopo != null)
            {
                // A plain string comparison, so null and "" count as different values.
                if (Prima.Oggetto != Dopo.Oggetto)
                    Attuali.Add("<b>Oggetto cambiato: </b>" + Prima.Oggetto + "<b>  =>  </b>" + Dopo.Oggetto);
                // Controllo sul valore che è un nullable, quindi devo controllare anche questa condizione
                if (Prima.Valore != Dopo.Valore || Prima.ValoreIndeterm != Dopo.ValoreIndeterm)
                    Attuali.Add("<b>Valore cambiato: </b>" + Prima.GetValorePratica() + "<b>  =>  </b>" + Dopo.GetValorePratica());
                // StatoPolisweb and Oggetto are printed raw, without the treatment the sentenza
                // getters apply.
                if (Prima.StatoPolisweb != Dopo.StatoPolisweb)
                    Attuali.Add("<b>Stato Polisweb cambiato: </b>" + Prima.StatoPolisweb + "<b>  =>  </b>" + Dopo.StatoPolisweb);
                // The codes are turned into descriptions through StatoPratica.GetStatoByCod only
                // when they differ.
                if (Prima.CodStatoPratica != Dopo.CodStatoPratica)
                    Attuali.Add("<b>Stato Pratica cambiato: </b>" + Prima.GetStatoPratica() + "<b>  =>  </b>" + Dopo.GetStatoPratica());
                // Holder codes are compared as numbers; names are fetched from the database only
                // in this branch, with one query per comparison.
                if (Prima.CodTitolare != Dopo.CodTitolare)
                {
                    // Both names start as the "no longer in the address book" placeholder, which
                    // stays when the lookup returns no row for that code.
                    string TitolarePrima = "[Nominativo non più presente in rubrica]", TitolareDopo = TitolarePrima;
                    // Fills the two names by reference, overwriting a placeholder only when a row
                    // for that code is found.
                    GetTitolariPratica(Prima.CodTitolare, Dopo.CodTitolare, ref TitolarePrima, ref TitolareDopo);
                    // The placeholder is never blank, so the line is skipped only when a row that
                    // was found yields a blank name.
                    if (!string.IsNullOrWhiteSpace(TitolarePrima) && !string.IsNullOrWhiteSpace(TitolareDopo))
                        Attuali.Add("<b>Titolare cambiato: </b>" + TitolarePrima + "<b>  =>  </b>" + TitolareDopo);
                }
                // Controlli sul contributo unificato, che è un nullable, quindi devo controllare anche questa condizione
                if (Prima.ContributoUnificato != Dopo.ContributoUnificato)
                    Attuali.Add("<b>Contributo unificato cambiato: </b>" + Prima.GetContributoUnificato() + "<b>  =>  </b>" + Dopo.GetContributoUnificato());
                // Controlli sulle date, che sono dei nullable... quindi è indispensabile gesitre pure i vari casi
                if (!Commons.DateUguali(Prima.DataInizio, Dopo.DataInizio))
                    Attuali.Add("<b>Data di inizio cambiata: </b>" + Prima.GetDataInizio() + "<b>  =>  </b>" + Dopo.GetDataInizio());
                // Dates are compared through Commons.DateUguali rather than != and are printed
                // through NullableDateToString.
                if (!Commons.DateUguali(Prima.DataUltimaUdienzaPW, Dopo.DataUltimaUdienzaPW))
                    Attuali.Add("<b>Data di ultima udienza cambiata: </b>" + Prima.GetDataUltimaUdienzaPW() + "<b>  =>  </b>" + Dopo.GetDataUltimaUdienzaPW());
                // Same comparison for the deposit date, which is absent on many snapshots and then
                // prints as "?".
                if (!Commons.DateUguali(Prima.DepositoSentenza, Dopo.DepositoSentenza))
                    Attuali.Add("<b>Data di deposito sentenza cambiata: </b>" + Prima.GetDepositoSentenza() + "<b>  =>  </b>" + Dopo.GetDepositoSentenza());
                // Fine controllo sulle date nullable
                if (Prima.EsitoSentenza != Dopo.EsitoSentenza)
                    Attuali.Add("<b>Esito sentenza cambiato: </b>" + Prima.GetEsitoSentenza() + "<b>  =>  </b>" + Dopo.GetEsitoSentenza());
                // Controlli sull'importo della sentenza, che è un nullable, quindi devo controllare anche questa condizione
                if (Prima.ImportoSentenza != Dopo.ImportoSentenza)
                    Attuali.Add("<b>Importo sentenza cambiato: </b>" + Prima.GetImportoSentenza() + "<b>  =>  </b>" + Dopo.GetImportoSentenza());
                // Compared untrimmed but displayed trimmed, so a change only in surrounding spaces
                // gives a line whose two sides look alike.
                if (Prima.NumeroSentenza != Dopo.NumeroSentenza)
                    Attuali.Add("<b>Numero sentenza cambiato: </b>" + Prima.GetNumeroSentenza() + "<b>  =>  </b>" + Dopo.GetNumeroSentenza());
                // The remaining sentenza text fields are compared as plain strings and shown
                // through their getters.
                if (Prima.ProvvedimentoSentenza != Dopo.ProvvedimentoSentenza)
                    Attuali.Add("<b>Provvedimento sentenza cambiato: </b>" + Prima.GetProvvedimentoSentenza() + "<b>  =>  </b>" + Dopo.GetProvvedimentoSentenza());
                if (Prima.TipoSentenza != Dopo.TipoSentenza)
                    Attuali.Add("<b>Tipo sentenza cambiato: </b>" + Prima.GetTipoSentenza() + "<b>  =>  </b>" + Dopo.GetTipoSentenza());
            } //fine if presenza prima
            else if (Dopo != null)
            {
                #region Primo inserimento Polisweb
                // First snapshot: RifInterno, Oggetto, valore and stato are always listed, and the
                // start date only when present.
                Attuali.Add("<b>Rif. interno: </b>" + Dopo.RifInterno);
                Attuali.Add("<b>Oggetto: </b>" + Dopo.Oggetto);
                Attuali.Add("<b>Valore: </b>" + Dopo.GetValorePratica());
                // Only null is filtered here; unlike NullableDateToString, a date in year 1 is
                // printed as is, in dd/MM/yyyy form.
                if (Dopo.DataInizio != null)
                    Attuali.Add("<b>Data inizio: </b>" + Dopo.DataInizio.Value.ToString("dd/MM/yyyy"));
                Attuali.Add("<b>Stato: </b>" + Dopo.StatoPolisweb);
                #endregion
            } //fine if Adesso
            return Attuali;
        }

        #region Funzioni private
        /// <summary>
        /// Chooses the text by ValoreIndeterm. Determinato gives the euro amount of Valore, so 1500
        /// gives "€ 1,500.00" under an English culture, Indeterminato and Rilevante give fixed
        /// labels, and any other member gives an empty string.
        /// </summary>
        private string GetValorePratica ()
        {
            switch (ValoreIndeterm)
            {
                case Commons.ValoreIndeterminatoPratica.Determinato:
                    return NullableEuroValueToString(Valore);
                case Commons.ValoreIndeterminatoPratica.Indeterminato:
                    return "Indeterminato";
                case Commons.ValoreIndeterminatoPratica.Rilevante:
                    return "Di particolare importanza";
                default:
                    return "";
            }
        } //fine metodo GetValore

        /// <summary>
        /// ContributoUnificato and ImportoSentenza share the euro formatting used for a determined
        /// Valore.
        /// </summary>
        private string GetContributoUnificato ()
        {
            return NullableEuroValueToString(ContributoUnificato);
        }

        private string GetImportoSentenza ()
        {
            return NullableEuroValueToString(ImportoSentenza);
        }

        /// <summary>
        /// Null gives "?". Otherwise the #,##0.00 pattern always shows two decimals and a leading
        /// zero, with separators from the current culture, so 0.5 prints as "€ 0.50" under an
        /// English culture and "€ 0,50" under an Italian one.
        /// </summary>
        private static string NullableEuroValueToString (double? CifraNullable)
        {
            if (CifraNullable == null)
                return "?";        //La cifra non è specificata
            return "€ " + string.Format("{0:#,##0.00}", CifraNullable.Value);
        }

        /// <summary>
        /// Returns the Descrizione of the object that StatoPratica.GetStatoByCod gives for the
        /// code.
        /// </summary>
        private string GetStatoPratica ()
        {
            return StatoPratica.GetStatoByCod(CodStatoPratica).Descrizione;
        }

        /// <summary>
        /// Runs one query against the agenda database for both codes and writes each name found
        /// into the matching ref argument, leaving the argument unchanged when no row matches.
        /// Names are built in SQL as Cognome, a space and Nome, then passed through
        /// CapitalizeEveryWord.
        /// </summary>
        private static void GetTitolariPratica (long TitolarePrima, long TitolareDopo, ref string Prima, ref string Dopo)
        {
            string Query = "SELECT CodUtente, Cognome + ' ' + Nome AS Nominativo FROM AnagraficaUtente WHERE CodUtente in (" + TitolarePrima + ", " + TitolareDopo + ")";
            DataTable TabellaTitolari = DbUtils.RiempiDataTable(VariabiliGlobali.strPathDatabaseAgenda, Query, null, false);
            foreach (DataRow RigaTitol in TabellaTitolari.Rows)
            {
                // Because of the else-if, a row whose code equals both arguments fills only Prima;
                // the caller reaches this method only when the codes differ, so each row fills at
                // most one side.
                if (Convert.ToInt64(RigaTitol["CodUtente"]) == TitolarePrima)
                    Prima = RigaTitol["Nominativo"].ToString().CapitalizeEveryWord(true);
                else if (Convert.ToInt64(RigaTitol["CodUtente"]) == TitolareDopo)
                    Dopo = RigaTitol["Nominativo"].ToString().CapitalizeEveryWord(true);
            } //fine foreach
        }

        /// <summary>
        /// Any date in year 1, such as DateTime.MinValue, is treated like null and shown as "?".
        /// </summary>
        private static string NullableDateToString (DateTime? NullableDate)
        {
            if (NullableDate == null || NullableDate.Value.Year == 1)
                return "?";
            return NullableDate.Value.ToString("dd/MM/yyyy");
        }

        /// <summary>
        /// The three date getters share NullableDateToString, so every date in a change line uses
        /// the dd/MM/yyyy form.
        /// </summary>
        private string GetDataInizio ()
        {
            return NullableDateToString(DataInizio);
        }
        private string GetDataUltimaUdienzaPW ()
        {
            return NullableDateToString(DataUltimaUdienzaPW);
        }
        private string GetDepositoSentenza ()
        {
            return NullableDateToString(DepositoSentenza);
        }

        /// <summary>
        /// The sentenza text getters route through Commons.GetStringOrEmptySimbol, so both sides of
        /// a change line get the same treatment.
        /// </summary>
        private string GetEsitoSentenza ()
        {
            return Commons.GetStringOrEmptySimbol(EsitoSentenza);
        }
        private string GetNumeroSentenza ()
        {
            // Trim runs before the Commons call, so spaces around the number never reach the
            // output.
            return Commons.GetStringOrEmptySimbol(NumeroSentenza.Trim());
        }
        private string GetProvvedimentoSentenza ()
        {
            return Commons.GetStringOrEmptySimbol(ProvvedimentoSentenza);
        }
        private string GetTipoSentenza ()
        {
            return Commons.GetStringOrEmptySimbol(TipoSentenza);
        }
        #endregion
    }
}
