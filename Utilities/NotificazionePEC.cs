using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Utilities;
using static Utilities.VarUtilities;

/// <summary>
/// Classe per gestire le notificazioni PEC alla ai sensi della Legge 53 del 1994. Un una "notificazione" rappresenta una raccomandata "multicast"
/// per informare dell'esistenza di un atto un numero indefinito di destinatari.
/// Una notificazione è composta dall'allegato relazione di notifica, dall'allegato procura alle liti, da destinatari embedded
/// e da ulteriori allegati embedded del mittente. 
/// Attenzione che per ragioni di tracciabilità successive MAI ESEGUIRE tramite programma operazioni di delete o update SUI RECORD DEGLI STATI! 
/// La modifica degli stati può avvenire solo proseguendo la sequenza di stati, mai secondo un ordine invertito o stati già presenti
/// </summary>
namespace Utilities
{
    /// <summary>
    /// One notice record plus its signer, sender, attachments and recipients; state rows are only
    /// ever appended, never updated or deleted, so the current state is always the highest one
    /// recorded.
    /// </summary>
    public class NotificazionePEC
    {
        private const string StatoCreata = "In preparazione";
        private const string StatoInviata = "Inviata";
        private const string StatoAccettata = "Accettazione ricevuta";
        /// <summary>
        /// The numeric values are stored in NotificazioniStati.Stato and read back through
        /// GetStatoNotifica, so existing values must not be renumbered; the state query sorts on
        /// Stato DESC, so a later step must keep a higher number.
        /// </summary>
        public enum StatoNotifica
        {
            Creata = 0,
            Inviata = 1,
            AccettazioneRicevuta = 2,
            ConsegnaRicevuta = 3
        };
        /// <summary>
        /// The notice ID, the installation id and the custom subject are appended to this text in
        /// ComponiOggettoMail, so changing it changes the subject of every new mail.
        /// </summary>
        public const string OggettoMailNotificazione = "Notificazione ai sensi della Legge 53 del 1994 - [ALE] "; //se cambia potrebbe influire sugli eml...in searchMail bisognerebbe vedere anche quelle vecchie
        public const int MaxLengthDescrizione = 255;
        private const bool GenerataByAgendaDefault = false;
        public long ID;
        public string Descrizione;
        public long CodPratica;
        public string RifInternoPratica;
        public string CodiceFiscFirmatario;
        public long? CodUtenteMittente;
        public string EmailMittente;
        public AllegatoNotificazione Relazione;
        public AllegatoNotificazione Procura;
        public List<AllegatoNotificazione> Allegati;
        public List<DestinatarioNotificazione> Destinatari;
        public double Dimensione;
        public DateTime DataCreazione;
        public DateTime DataUltimaModifica;
        public bool AllegaFileInChiaro;
        public string OggettoCustom;
        public int NumDestinatari;
        public int NumConsegne;
        public StatoNotifica Stato;
        public DateTime DataStato;
        public bool EscludiProcura;
        public bool AggiungiHash;
        public bool RelazioneGenerataByAgenda;
        /// <summary>
        /// Static, so one value is shared by every instance in the process.
        /// </summary>
        public static bool bProcuraDaFirmare = false;
        public DateTime? DataConferimentoProcura;

        public string CartellaAllegati;
        public string CognomiConsegneFallite;

        /// <summary>
        /// Inizializza la notificazione con campi minimi in previsione di riempimento successivo di tutti i campi
        /// </summary>
        public NotificazionePEC(long CodPratica, string Descrizione)
        {
            this.CodPratica = CodPratica;
            RifInternoPratica = ""; 
            ID = 0;
            this.Descrizione = Descrizione;
            CodiceFiscFirmatario = "";
            CodUtenteMittente = null;
            EmailMittente = null;
            Dimensione = 0;
            // Milliseconds are dropped so that the same value goes to the record, the first state
            // row and the folder name.
            DataCreazione = DbUtils.GetDateWithoutMilliseconds(DateTime.Now);
            DataUltimaModifica = DataCreazione;
            NumDestinatari = 0;
            NumConsegne = 0;
            Relazione = null;
            Procura = null;
            Destinatari = new List<DestinatarioNotificazione>();
            Allegati = new List<AllegatoNotificazione>();
            Stato = StatoNotifica.Creata;
            DataStato = DataCreazione;
            CartellaAllegati = "";
            AllegaFileInChiaro = false;
            OggettoCustom = "";
            CognomiConsegneFallite = "";
            EscludiProcura = false;
            AggiungiHash = false;
            RelazioneGenerataByAgenda = NotificazionePEC.GenerataByAgendaDefault;
            DataConferimentoProcura = null;
        }

        /// <summary>
        /// Inizializza la notificazione a partire dai campi del recordset del database
        /// </summary>
        /// <param name="RigaDb">DataRow generato dalla query globale per prelevare le notificazioni</param>
        public NotificazionePEC(DataRow RigaDb, string CognomiConsegneFallite)
        {
            // The Int32 columns are unboxed as int and widened to long; a direct cast to long
            // would throw InvalidCastException on a boxed int.
            CodPratica = (int) RigaDb["CodPratica"];
            RifInternoPratica = RigaDb["RifInternoPratica"].ToString();
            ID = (int) RigaDb["ID"];
            Descrizione = RigaDb["Descrizione"].ToString();
            CodiceFiscFirmatario = RigaDb["CodFiscaleFirmatario"].ToString();
            // The casts go through int for the same reason; a null sender leaves both the sender
            // code and the e-mail null.
            CodUtenteMittente = (!RigaDb["CodUtenteMittente"].Equals(System.DBNull.Value)) ? (int)RigaDb["CodUtenteMittente"] : (long?)null;
            EmailMittente = (RigaDb["EmailMittente"].Equals(System.DBNull.Value) ? null : RigaDb["EmailMittente"].ToString());
            DataCreazione = Convert.ToDateTime(RigaDb["DataCreazione"]);
            DataUltimaModifica = Convert.ToDateTime(RigaDb["DataUltimaMod"]);
            NumDestinatari = (int) RigaDb["NumDestinatari"];
            NumConsegne = (int)RigaDb["NumConsegne"];
            // GetNotificazioni selects a constant 0 here; the real size is set afterwards when
            // attachments are read with recalculation.
            Dimensione = RigaDb["Dimensione"].Equals(System.DBNull.Value) ? 0 : Convert.ToDouble(RigaDb["Dimensione"]);
            Relazione = null;
            Procura = null;
            Destinatari = new List<DestinatarioNotificazione>();
            Allegati = new List<AllegatoNotificazione>();
            // Stato comes from a subquery as a short; a notice with no state row yields DBNull and
            // the cast throws.
            Stato = GetStatoNotifica((short)RigaDb["Stato"]);
            DataStato = Convert.ToDateTime(RigaDb["DataStato"]);
            // The folder is rebuilt from pratica, ID and creation date rather than stored, so
            // those three must not change after the folder exists.
            CartellaAllegati = GetPathNotificazione(this.CodPratica, this.ID, this.DataCreazione);
            AllegaFileInChiaro = Convert.ToBoolean(RigaDb["AllegaFileInChiaro"]);
            OggettoCustom = RigaDb["OggettoCustom"].ToString();
            this.CognomiConsegneFallite = CognomiConsegneFallite;
            EscludiProcura = Convert.ToBoolean(RigaDb["EscludiProcura"]);
            AggiungiHash = Convert.ToBoolean(RigaDb["ImprontaHash"]);
            RelazioneGenerataByAgenda = Convert.ToBoolean(RigaDb["RelazioneGenerataByAgenda"]);
            DataConferimentoProcura = (!RigaDb["DataConferimentoProcura"].Equals(System.DBNull.Value)) ? Convert.ToDateTime(RigaDb["DataConferimentoProcura"]) : (DateTime?)null;
        }

        /// <summary>
        /// Poiché gli allegati sono un campo effettivo della notificazione, necessitano di query esplicite. Questa funziona li legge, li imposta nella notificazione corrente e restituisce l'esito
        /// ATTENZIONE! PER UNA QUERY PIù EFFICIENTE CONSIGLIATO USARE LA STATIC CHE LEGGE PIU' NOTIFICAZIONI IN UNICA QUERY
        /// </summary>
        public bool LeggiAllegatiDaDb(List<DataRow> RigheDbAllegati = null)
        {
            try
            {
                // Everything is cleared first so that calling this again replaces the attachments
                // instead of adding to them.
                this.Relazione = null;
                this.Procura = null;
                this.Allegati = new List<AllegatoNotificazione>();
                // Without rows from the caller, this notice's own rows are queried; the static
                // overload passes pre-grouped rows to avoid one query per notice.
                if (RigheDbAllegati == null)
                {
                    //Query per prelevare gli allegati embedded
                    var Query = "SELECT * FROM NotificazioniAllegati WHERE IdNotificazione = " + this.ID;
                    var Allegati = DbUtils.RiempiDataTable(VariabiliGlobali.strPathDatabaseAgenda, Query);
                    RigheDbAllegati = Allegati.Rows.Cast<DataRow>().ToList();
                }
                //Nota: la list degli allegati non dovrebbe mai essere null perché quelli degli stati precedenti non si possono modificare, cioè se il flag Modificato era false deve esserlo anche in DB
                foreach (DataRow RowAllegato in RigheDbAllegati)
                {
                    var Allegato = new AllegatoNotificazione(RowAllegato, this);
                    AggiungiAllegato(Allegato);

                    // For a report signed by the program, the signed copy is looked up next to the
                    // file: the file itself if it already ends in .p7m, otherwise name plus
                    // ".p7m". It is set only if that file exists.
                    if (this.RelazioneGenerataByAgenda && Allegato.DaFirmare)  //relazione firmata con agenda scaricata in download tramite il token effettuare
                    {
                        string FilePathFirmato = "";
                        if (Allegato.file.Extension == ".p7m")
                        {
                            FilePathFirmato = Allegato.file.FullName;
                        }
                        else
                        {
                            FilePathFirmato = Allegato.file.FullName + ".p7m";
                        }
                        if (System.IO.File.Exists(FilePathFirmato))
                        {
                            Allegato.fileFirmato = new FileInfo(FilePathFirmato);
                        }
                    }
                }
                // Errors are shown and logged here and reported as false, never rethrown.
                return true;
            }
            catch (Exception E)
            {
                MessageBox.Show("Errore durante l'inizializzazione degli allegati della notificazione. Dettaglio:\n" 
                    + E.Message, "ERRORE",MessageBoxButtons.OK,MessageBoxIcon.Error);
                GestioneErrori.WriteLogError(LogType.Notificazione_Generic, E);
                return false;
            }
        }



        /// <summary>
        /// Reads the attachments of many notices with one query and hands each notice only its own
        /// rows. Optionally recomputes the envelope size. Empty input returns true with no query.
        /// </summary>
        public static bool LeggiAllegatiDaDb(List<NotificazionePEC> Notificazioni, bool RicalcolaDimensioneBusta)
        {
            if (Notificazioni.Count == 0)
            {
                return true;
            }
            try
            {
                string StrIdNotifica = "";
                foreach (NotificazionePEC Notif in Notificazioni)
                {
                    StrIdNotifica += Notif.ID.ToString() + ",";
                }
                // Drops the trailing comma, e.g. IDs 7 and 9 give "7,9".
                StrIdNotifica = StrIdNotifica.Remove(StrIdNotifica.Length - 1);

                //Query per prelevare gli allegati di tutte le notificazioni
                var Query = "SELECT * FROM NotificazioniAllegati WHERE IdNotificazione IN (" + StrIdNotifica + ") ORDER BY IdNotificazione DESC";
                var RisultatoQuery = DbUtils.RiempiDataTable(VariabiliGlobali.strPathDatabaseAgenda, Query);
                var RigheDbAllegati = new List<DataRow>();
                const long ValoreInvalidoId = -1;
                long IdNotifLista = ValoreInvalidoId;
                if (RisultatoQuery.Rows.Count > 0)
                {
                    foreach (DataRow RowAllegato in RisultatoQuery.Rows)
                    {
                        var IdNotif = Convert.ToInt64(RowAllegato["IdNotificazione"]);
                        // When the ID changes, the collected rows belong to the previous notice
                        // and are flushed to it before the new row starts a new group.
                        if (RigheDbAllegati.Count != 0 && IdNotif != IdNotifLista)
                        {
                            // First throws if a returned ID is not in the list; the query filters
                            // on these same IDs, so each group has its notice.
                            var Notifica = Notificazioni.First(Notif => Notif.ID == IdNotifLista);
                            Notifica.LeggiAllegatiDaDb(RigheDbAllegati);
                            
                            if (RicalcolaDimensioneBusta)
                            {
                                Notifica.Dimensione = Notifica.GetDimensioneBusta();
                            }

                            RigheDbAllegati = new List<DataRow>();
                        }
                        RigheDbAllegati.Add(RowAllegato);
                        IdNotifLista = IdNotif;
                    }
                    //Ultima elaborazione
                    var Notifica2 = Notificazioni.First(Notif => Notif.ID == IdNotifLista);
                    Notifica2.LeggiAllegatiDaDb(RigheDbAllegati);
                    if (RicalcolaDimensioneBusta)
                    {
                        Notifica2.Dimensione = Notifica2.GetDimensioneBusta();
                    }
                }
                return true;
            }
            catch (Exception E)
            {
                MessageBox.Show("Errore durante l'inizializzazione degli allegati della notificazione. Dettaglio:\n" 
                    + E.Message, "ERRORE", MessageBoxButtons.OK, MessageBoxIcon.Error);
                GestioneErrori.WriteLogError(LogType.Notificazione_Generic, E);
                return false;
            }
        }

        public void CreaCartellaAllegatiSeNonEsiste()
        {
            if (!Directory.Exists(CartellaAllegati))
            {
                Directory.CreateDirectory(CartellaAllegati);
            }
        }

        /// <summary>
        /// Inserisce l'allegato nella propria list corretta in base alla tipologia
        /// </summary>
        public void AggiungiAllegato(AllegatoNotificazione NewAllegato)
        {
            if (NewAllegato.Tipologia == AllegatoNotificazione.TipoAllegato.Relazione) 
            {
                Relazione = NewAllegato;
            }
            else if (NewAllegato.Tipologia == AllegatoNotificazione.TipoAllegato.ProcuraLiti) 
            {
                Procura = NewAllegato;
            }
            else
            {
                Allegati.Add(NewAllegato);
            }
        }

        /// <summary>
        /// Dall'oggetto notificazione crea una registrazione nella tbl NotificazioniPEC.
        /// colleziona allegati e destinatari e li scrive nelle corrispondenti tabelle.
        /// restituisce il notificazione.Id assegnato a questa notifica e mette anche NotificazionePEC.ID = ID assegnato
        /// </summary>
        ///  <param name="PathDbAgenda">Path al database Agenda</param>
        ///  <param name="Notificazione">Notificazione da inserire nel db</param>
        public static long CreaNotificazioneDbSeNonEsiste(string PathDbAgenda, NotificazionePEC Notificazione,
            long CodUtenteLoggato)
        {
            // A notice that already has an ID is not re-saved but duplicated: a new record, new
            // state, new folder, and copies of recipients and attachments.
            var GiàSalvata = false;
            var CartellaAll = "";
            long IdNotificazioneDaClonare = 0;
            List<AllegatoNotificazione> OldAllegati = new List<AllegatoNotificazione>();
            AllegatoNotificazione OldProcura = null;
            if (Notificazione.ID > 0)
            {
                //già salvata! viene duplicata...
                IdNotificazioneDaClonare = Notificazione.ID;
                CartellaAll = Notificazione.CartellaAllegati;
                // The duplicate gets the current date, so its folder name differs from the
                // source's even when the new ID is the same shape.
                Notificazione.DataCreazione = DbUtils.GetDateWithoutMilliseconds(DateTime.Now);  //i duplicati hanno data corrente
                // The old attachments are read before the insert, while ID still points at the
                // source, because ID is overwritten afterwards.
                Notificazione.LeggiAllegatiDaDb();
                OldAllegati = Notificazione.Allegati;
                OldProcura = Notificazione.Procura;
                GiàSalvata = true;
            }

            try
            {
                string strQuery = "INSERT INTO NotificazioniPEC (CodPratica, Descrizione, CodFiscaleFirmatario, CodUtenteMittente, EmailMittente, DataCreazione, DataUltimaMod, AllegaFileInChiaro, OggettoCustom, EscludiProcura, DataConferimentoProcura, RelazioneGenerataByAgenda, ImprontaHash) "
                     + "VALUES (@CodPratica, @Descrizione, @CodFiscaleFirmatario, @CodUtenteMittente, @EmailMittente, @DataCreazione, @DataUltimaMod, @AllegaFileInChiaro, @OggettoCustom, @EscludiProcura, @DataConferimentoProcura, @RelazioneGenerataByAgenda, @ImprontaHash)";

                var Parameters = new List<OleDbParameter>();
                Parameters.Add(new OleDbParameter("CodPratica", Notificazione.CodPratica));
                Parameters.Add(new OleDbParameter("Descrizione", Notificazione.Descrizione));
                Parameters.Add(new OleDbParameter("CodFiscaleFirmatario", Notificazione.CodiceFiscFirmatario));
                // Sender code and sender e-mail are written together: with no sender code the
                // e-mail is stored as null too.
                if (!Notificazione.CodUtenteMittente.HasValue)
                {
                    Parameters.Add(new OleDbParameter("CodUtenteMittente", System.DBNull.Value));
                    Parameters.Add(new OleDbParameter("EmailMittente", System.DBNull.Value));
                }
                else
                {
                    Parameters.Add(new OleDbParameter("CodUtenteMittente", Notificazione.CodUtenteMittente));
                    Parameters.Add(new OleDbParameter("EmailMittente", Notificazione.EmailMittente));
                }
                Parameters.Add(new OleDbParameter("DataCreazione", Notificazione.DataCreazione));
                // DataUltimaMod starts equal to DataCreazione.
                Parameters.Add(new OleDbParameter("DataUltimaMod", Notificazione.DataCreazione));
                Parameters.Add(new OleDbParameter("AllegaFileInChiaro", Notificazione.AllegaFileInChiaro));
                Parameters.Add(new OleDbParameter("OggettoCustom", Notificazione.OggettoCustom));
                Parameters.Add(new OleDbParameter("EscludiProcura", Notificazione.EscludiProcura));
                if (!Notificazione.DataConferimentoProcura.HasValue)
                {
                    Parameters.Add(new OleDbParameter("DataConferimentoProcura", System.DBNull.Value));
                }
                else
                {
                    Parameters.Add(new OleDbParameter("DataConferimentoProcura", Notificazione.DataConferimentoProcura));
                }
                // Always saved as false regardless of the object's value, so even a report
                // generated by the program starts unsigned; the flag is set later through
                // AggiornaFlagGenerataByAgenda.
                Parameters.Add(new OleDbParameter("RelazioneGenerataByAgenda", false));  //viene messo al primo giro false per agevolare l'agente a firmare la relazione in tutti i casi (se genera al primo giro la relazione ma con le ricevute pec poi rifa i destinatari > c'è un problema perché partebbe già non firmata...meglio mettere false a inizio creazione e lasciare la relazione senza firma in caso non distacca la procura (in quel caso non andrà mai in stampa nuovamente perché uno tra destinatari o allegati andranno in stampa!).viene infatti mesos ul bottone salva sempre e comunque false!
                Parameters.Add(new OleDbParameter("ImprontaHash", Notificazione.AggiungiHash));

                var IdNotificazione = DbUtils.EseguiQueryReturnId(PathDbAgenda, strQuery, Parameters);
                if (IdNotificazione > 0)
                {
                    Notificazione.ID = IdNotificazione;

                    //Crea subito anche lo stato di notifica "Creata" (stato di default della notificazione)
                    AggiungiStato(PathDbAgenda, Notificazione.ID, StatoNotifica.Creata, Notificazione.DataCreazione, CodUtenteLoggato);
                    // The folder can only be built after the insert, because its name includes the
                    // new ID.
                    Notificazione.CartellaAllegati = GetPathNotificazione(Notificazione.CodPratica, Notificazione.ID, Notificazione.DataCreazione);
                    Notificazione.CreaCartellaAllegatiSeNonEsiste();

                    if (GiàSalvata)
                    {
                        //Duplica destinatari
                        DuplicaDestinatari(PathDbAgenda, IdNotificazioneDaClonare, Notificazione.ID);
                        //Duplica i file degli allegati
                        if (OldProcura!=null)
                        {
                            // Only the proxy and the other attachments are copied on disk; the
                            // report is not copied, and DuplicaRecordDegliAllegati leaves out its
                            // record too, so the duplicate gets a new report.
                            OldProcura.file.CopyTo(Path.Combine(Notificazione.CartellaAllegati, OldProcura.file.Name),true);
                        }
                        foreach (AllegatoNotificazione item in OldAllegati)
                        {
                            item.file.CopyTo(Path.Combine(Notificazione.CartellaAllegati, item.file.Name),true);
                        }
                        //Duplica anche record degli allegati
                        DuplicaRecordDegliAllegati(PathDbAgenda, IdNotificazioneDaClonare, Notificazione.ID);
                        // Reloads from the new records so the attachments point into the new
                        // folder.
                        Notificazione.LeggiAllegatiDaDb();
                    }
                    return Notificazione.ID;
                }
                // -1 means the insert returned no ID; errors also return -1 after being logged and
                // shown.
                return -1;
            }
            catch (Exception E)
            {
                GestioneErrori.WriteLogError(LogType.Notificazione_Database, E, false);
                MessageBox.Show("Si è verificato un errore durante il salvataggio della notificazione all'interno del database. Se l'errore persiste contattare l'assistenza.\nDettaglio errore: " 
                    + E.Message, "ERRORE",
                           MessageBoxButtons.OK, MessageBoxIcon.Error);
                return -1;
            }
        }

        /// <summary>
        /// Duplica i destinatari di una notifica (li aggiunge) con nuovo IdNotificazione
        /// </summary>
        /// <param name="PathDbAgenda"></param>
        /// <param name="OldIdNotificazione"></param>
        /// <param name="NewIdNotificazione"></param>
        private static void DuplicaDestinatari(string PathDbAgenda, long OldIdNotificazione, long NewIdNotificazione)
        {
            string strQuery = "INSERT INTO NotificazioniDestinatari (IdNotificazione, Email, Nome, Cognome, IdRegistroPec, DataVerificaPEC, CodUtente, DataMailDiConsegna, StatoMailConsegna, " +
                "CodUtenteAvvDomiciliatario, CodiceFiscale, PIva, CognomeAvvDomiciliatario, NomeAvvDomiciliatario) " +
                "SELECT @NewIdNotificazione, Email, Nome, Cognome, IdRegistroPec, DataVerificaPEC, CodUtente, null, " + (short) DestinatarioNotificazione.StatoMailConsegna.NonAncoraArrivata +
                ", CodUtenteAvvDomiciliatario, CodiceFiscale, PIva, CognomeAvvDomiciliatario, NomeAvvDomiciliatario  " +
                "FROM NotificazioniDestinatari WHERE IdNotificazione = @OldIdNtificazione";
            var Parameters = new List<OleDbParameter>();
            Parameters.Add(new OleDbParameter("NewIdNotificazione", NewIdNotificazione));
            // OleDb matches parameters by position, not by name, so the order of these Add calls
            // must follow the order of the placeholders in the query.
            Parameters.Add(new OleDbParameter("OldIdNtificazione", OldIdNotificazione));
            DbUtils.EseguiQuery(PathDbAgenda, strQuery, Parameters);
        }

        /// <summary>
        /// Aggiunge record degli allegati ad una notifica esistente (magari duplicata) senza creare altri record per il destinatario
        /// </summary>
        /// <param name="PathDbAgenda"></param>
        /// <param name="OldIdNotificazione"></param>
        /// <param name="NewIdNotificazione"></param>
        private static void DuplicaRecordDegliAllegati(string PathDbAgenda, long OldIdNotificazione, long NewIdNotificazione)
        {
            // Report rows are left out; see the file copy in CreaNotificazioneDbSeNonEsiste.
            string strQuery = "INSERT INTO NotificazioniAllegati (IdNotificazione, Tipologia, NomeFile, Dimensione, DaFirmare, DataInserimento, Descrizione, TipoFile, ImprontaSha256, NomeFileFirmato) SELECT @NewIdNotificazione, Tipologia, NomeFile, Dimensione, DaFirmare, DataInserimento, Descrizione, TipoFile, ImprontaSha256, NomeFileFirmato FROM NotificazioniAllegati WHERE IdNotificazione = @OldIdNtificazione AND Tipologia <> @Tipologia";
            var Parameters = new List<OleDbParameter>();
            Parameters.Add(new OleDbParameter("NewIdNotificazione", NewIdNotificazione));
            Parameters.Add(new OleDbParameter("OldIdNtificazione", OldIdNotificazione));
            // The report type is passed as a string, e.g. "0" if the type value is 0.
            Parameters.Add(new OleDbParameter("Tipologia", ((short)AllegatoNotificazione.TipoAllegato.Relazione).ToString()));
            DbUtils.EseguiQuery(PathDbAgenda, strQuery, Parameters);
        }

        /// <summary>
        /// Restituisce il percorso della directory della notifica (dove stanno gli allegati) utilizzando path standard e parametri passati.
        /// </summary>
        /// <param name="codPratica">Cod interno della pratica</param>
        /// <param name="DataCreazione">DataTime da cui evincere la data da inserire nel path</param>
        /// <returns></returns>
        public static string GetPathNotificazione(long codPratica, long idNotificazione, DateTime DataCreazione)
        {
            // Example: pratica 12, notice 345, created on 3 March 2021 gives
            // <documents>\12\Notificazioni\345 - 03.03.2021. The date follows the current
            // culture's calendar.
            var StrData = DataCreazione.ToString("dd.MM.yyyy");
            return Path.Combine(VariabiliGlobali.strPathDocuments, codPratica.ToString(),
                "Notificazioni", idNotificazione.ToString() + " - " + StrData);
        }

        /// <summary>
        /// Accepts only the four stored values; anything else throws.
        /// </summary>
        public static StatoNotifica GetStatoNotifica(short Stato)
        {
            switch (Stato)
            {
                case 0:
                    return StatoNotifica.Creata; 
                case 1:
                    return StatoNotifica.Inviata; 
                case 2:
                    return StatoNotifica.AccettazioneRicevuta; 
                case 3:
                    return StatoNotifica.ConsegnaRicevuta;
                default:
                    throw new Exception("GetStatoNotifica: caso non gestito");
            }
        }

        private struct DestCognomeId
        {
            internal string Cognome;
            internal long IdNotificazione;
        }

        /// <summary>
        /// Filters the failed-delivery surnames of one notice and joins them sorted, e.g. "Bianchi,
        /// Rossi". Returns "" if there are none.
        /// </summary>
        private static string GetCognomiConsegneFallite(long IdNotificazione, 
            List<DestCognomeId> CognomiConsegneFallite)
        {
           var List = new List<string>();
           foreach (var item in CognomiConsegneFallite)
           {
               if (item.IdNotificazione == IdNotificazione)
               {
                   List.Add(item.Cognome);
               }
           }
            List.Sort();
            return String.Join(", ", List.ToArray());
        }

        /// <summary>
        /// Restituisce le informazioni principali di tutte le notificazioni (ID, descrizione, data, ultima modifica).
        /// Nota che la notificazione restituita qui non ha il dettaglio di destinatari e allegati, se servono chiamare GetNotificazione
        /// </summary>
        /// <returns></returns>
        public static List<NotificazionePEC> GetNotificazioni(long CodPratica=0)
        {
            // For recipients linked to a user, the surname comes from the registry; otherwise the
            // one typed on the recipient is used.
            string strQueryCognomiConsegneFallite = "SELECT IIF (NotificazioniDestinatari.CodUtente IS NULL, NotificazioniDestinatari.Cognome, AnagraficaUtente.Cognome) as CognomePersona, " +
                "NotificazioniDestinatari.IdNotificazione " +
                "FROM (NotificazioniPEC LEFT JOIN NotificazioniDestinatari ON (NotificazioniPEC.ID = NotificazioniDestinatari.IdNotificazione)) " +
                "LEFT JOIN AnagraficaUtente ON (NotificazioniDestinatari.CodUtente = AnagraficaUtente.CodUtente) " +
                "WHERE StatoMailConsegna = @StatoMailConsegna " + 
                (CodPratica > 0 ? " AND NotificazioniPEC.CodPratica = " + CodPratica : "") +
                " ORDER BY IdNotificazione DESC ";
            var Parameters = new List<OleDbParameter>();
            Parameters.Add(new OleDbParameter("StatoMailConsegna", Convert.ToInt16(DestinatarioNotificazione.StatoMailConsegna.ConsegnaFallita)));
            var CognomiConsegneFallite = new List<DestCognomeId>();            
            var QueryConsegna = DbUtils.RiempiDataTable(VariabiliGlobali.strPathDatabaseAgenda, strQueryCognomiConsegneFallite, Parameters);
            foreach (DataRow Riga2 in QueryConsegna.Rows)
            {
                CognomiConsegneFallite.Add(new DestCognomeId() 
                { 
                    Cognome = Riga2["CognomePersona"].ToString(),
                    IdNotificazione = Convert.ToInt32(Riga2["IdNotificazione"]) 
                });
            }
            var lista = new List<NotificazionePEC>();
            //Query per prelevare le informazioni delle notificazioni. Utilizzo una subquery per avere il campo Stato aggiornato
            string strQuery = "SELECT DISTINCT NotificazioniPEC.*, (SELECT TOP 1 RifInterno FROM Pratica WHERE Pratica.CodPratica = NotificazioniPEC.CodPratica) As RifInternoPratica, " +
                " (SELECT TOP 1 Stato FROM NotificazioniStati WHERE IdNotificazione = NotificazioniPEC.ID ORDER BY Stato DESC, DataStato DESC, Id DESC) As Stato, " +
                " (SELECT TOP 1 DataStato FROM NotificazioniStati WHERE IdNotificazione = NotificazioniPEC.ID ORDER BY Stato DESC, DataStato DESC, Id DESC) As DataStato, " +
                " 0 as Dimensione, (SELECT COUNT(NotificazioniDestinatari.ID)  FROM  NotificazioniDestinatari WHERE IdNotificazione = NotificazioniPEC.ID) as NumDestinatari, " + 
                "(SELECT COUNT(NotificazioniDestinatari.ID)  FROM  NotificazioniDestinatari WHERE IdNotificazione = NotificazioniPEC.ID AND StatoMailConsegna = " + (short)DestinatarioNotificazione.StatoMailConsegna.ConsegnaAvvenuta + ") as NumConsegne " +
                " FROM ((NotificazioniPEC LEFT JOIN NotificazioniAllegati ON (NotificazioniPEC.ID = NotificazioniAllegati.IdNotificazione)) " +
                " LEFT JOIN NotificazioniDestinatari ON (NotificazioniPEC.ID = NotificazioniDestinatari.IdNotificazione)) " + 
                " LEFT JOIN NotificazioniStati ON (NotificazioniPEC.ID = NotificazioniStati.IdNotificazione) " +
                ((CodPratica>0) ? " WHERE NotificazioniPEC.CodPratica = "+ CodPratica : "") + " ORDER By NotificazioniPEC.ID DESC ";

            var Query = DbUtils.RiempiDataTable(VariabiliGlobali.strPathDatabaseAgenda, strQuery);
            foreach (DataRow Riga in Query.Rows)
            {
                long IdNotificazione = (int)Riga["ID"];
                string CognomiDestConsegnaFallita = GetCognomiConsegneFallite(IdNotificazione, CognomiConsegneFallite);
                lista.Add(new NotificazionePEC(Riga, CognomiDestConsegnaFallita));
            }

            // Attachments are loaded in one batch and the envelope size is recomputed, replacing
            // the 0 the query returned.
            LeggiAllegatiDaDb(lista, true);

            return lista;
        }

        /// <summary>
        /// Aggiunge un nuovo stato della Notificazione al databse utilizzando i dati nell'oggetto nel database e aggiornando le proprietà stato e datastato
        /// </summary>
        /// <param name="CodUtenteLoggato">Da non confondere con l'utente mittente, è l'utente che sta operando attuamente con l'agenda (potrebbe essere
        /// lo stesso della notificazione, un domiciliatario o un collaboratore con ruolo all'interno dello studio</param>
        public static bool AggiungiStato(string PathDbAgenda, long IdNotificazione, StatoNotifica Stato, DateTime DataStato,
            long CodUtenteLoggato, long? IdNotificazioniDestinatari = null)
        {
            // Only ever inserts; the state history stays append-only.
            string strQueryInsert = "INSERT INTO NotificazioniStati (IdNotificazione, Stato, DataStato, CodUtenteLoggato, IdNotificazioniDestinatari) " + "VALUES (@IdNotificazione, @Stato, @DataStato, @CodUtenteLoggato, @IdNotificazioniDestinatari)";
            var Parameters = new List<OleDbParameter>(10);
            Parameters.Add(new OleDbParameter("IdNotificazione", IdNotificazione));
            Parameters.Add(new OleDbParameter("Stato", Convert.ToInt16(Stato)));
            Parameters.Add(new OleDbParameter("DataStato", DbUtils.GetDateWithoutMilliseconds(DataStato)));
            Parameters.Add(new OleDbParameter("CodUtenteLoggato", CodUtenteLoggato));
            if (!IdNotificazioniDestinatari.HasValue)
                Parameters.Add(new OleDbParameter("IdNotificazioniDestinatari", System.DBNull.Value));
            else
                Parameters.Add(new OleDbParameter("IdNotificazioniDestinatari", IdNotificazioniDestinatari.Value));
            return (DbUtils.EseguiQuery(PathDbAgenda, strQueryInsert, Parameters) > 0);
        }

        /// <summary>
        /// Aggiorna il campo DataUltimaModifica in una notifica
        /// </summary>
        public static bool AggiornaDataUltimaModifica(long IdNotificazione, DateTime DataUltimaMod)
        {
            string strQuery = "UPDATE NotificazioniPEC SET DataUltimaMod = @DataUltimaMod WHERE ID = @IdNotificazione";
            var Parameters = new List<OleDbParameter>();
            Parameters.Add(new OleDbParameter("DataUltimaMod", DbUtils.GetDateWithoutMilliseconds(DataUltimaMod)));
            Parameters.Add(new OleDbParameter("IdNotificazione", IdNotificazione));
            return DbUtils.EseguiQuery(VariabiliGlobali.strPathDatabaseAgenda, strQuery, Parameters) > 0;
        }


        public bool AggiornaFlagGenerataByAgenda(string PathDbAgenda, bool GenerataByAgenda)
        {
            string strQuery = "UPDATE NotificazioniPEC SET RelazioneGenerataByAgenda = @RelazioneGenerataByAgenda WHERE ID = @IdNotificazione";
            var Parameters = new List<OleDbParameter>();
            Parameters.Add(new OleDbParameter("RelazioneGenerataByAgenda", GenerataByAgenda));
            // The parameter name differs from the placeholder, but OleDb binds by position, so it
            // still works as long as the order stays the same.
            Parameters.Add(new OleDbParameter("ID", this.ID));
            // Exactly one row must change, and only then is the field updated in memory.
            if (DbUtils.EseguiQuery(PathDbAgenda, strQuery, Parameters) == 1)
            {
                this.RelazioneGenerataByAgenda = GenerataByAgenda;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Aggiorna i campo DataMailDiConsegna e StatoMailConsegna dell'impostazione Email:Confermata (email, data consegna)
        /// L'operazione viene eseguita solo se il record era stato precedentemente creato (ossia ha la data a null) poiché 
        /// il log mail di consegna è di sola lettura e non può mantare tracce di vecchi invii
        /// </summary>
        /// <param name="PathDbAgenda">Percorso al db dell'agenda</param>
        /// <param name="DataMailDiConsegna">Data in cui è arrivata l'email di conferma (ReadingWay) e quindi in cui è stata consegnata</param>
        /// <param name="IdNotificazione">Id della notificazione</param>
        /// <param name="Email">Email del destinatario da aggiornare</param>
        public static bool AggiornaStatoConsegna(string PathDbAgenda, DateTime DataMailDiConsegna, 
            DestinatarioNotificazione.StatoMailConsegna Stato, long IdNotificazione, string Email)
        {
            string strQuery = "UPDATE NotificazioniDestinatari SET DataMailDiConsegna = @DataMailDiConsegna, StatoMailConsegna = @StatoMailConsegna " +
                "WHERE IdNotificazione = @IdNotificazione AND Email = @Email AND DataMailDiConsegna is null";
            var Parameters = new List<OleDbParameter>();
            Parameters.Add(new OleDbParameter("DataMailDiConsegna", DbUtils.GetDateWithoutMilliseconds(DataMailDiConsegna)));
            Parameters.Add(new OleDbParameter("StatoMailConsegna", Convert.ToInt16(Stato)));
            Parameters.Add(new OleDbParameter("IdNotificazione", IdNotificazione));
            Parameters.Add(new OleDbParameter("Email", Email));
            return DbUtils.EseguiQuery(PathDbAgenda, strQuery, Parameters) > 0;
        }

        /// <summary>
        /// Restituisce l'ID del destinatario in base a IDNotif e Email.
        /// </summary>
        /// <returns>0 se non esiste</returns>
        public static int GetIdDestinatario(string PathDbAgenda, long IdNotificazione, string Email)
        {
            string strQuery = "SELECT TOP 1 ID FROM NotificazioniDestinatari WHERE IdNotificazione = @IdNotificazione AND Email = @Email";
            var Parameters = new List<OleDbParameter>();
            Parameters.Add(new OleDbParameter("IdNotificazione", IdNotificazione));
            Parameters.Add(new OleDbParameter("Email", Email));
            var Query = DbUtils.RiempiDataTable(PathDbAgenda, strQuery, Parameters);
            if (Query.Rows.Count > 0)
            {
                return Convert.ToInt32(Query.Rows[0]["ID"]);
            }
            return 0;
        }
        
        /// <summary>
        /// Restituisce il cognome del destinatario partendo dal suo id nella list di consegna
        /// </summary>
        public static string GetCognomeDestinatario(string PathDbAgenda, long IdDestinatarioNotificazione)
        {
            var Cognome = "";
            // Zero or negative IDs skip the query and return "".
            if (IdDestinatarioNotificazione > 0)
            {
                // Only the registry surname is read; a recipient with no CodUtente gives an empty
                // surname here, unlike GetNotificazioni.
                string strQuery = "SELECT AnagraficaUtente.Cognome FROM NotificazioniDestinatari " +
                    "LEFT JOIN AnagraficaUtente  ON (NotificazioniDestinatari.CodUtente = AnagraficaUtente.Codutente) " +
                    "WHERE ID = " + IdDestinatarioNotificazione;
                var Query = DbUtils.RiempiDataTable(PathDbAgenda, strQuery);
                if (Query.Rows.Count > 0)
                {
                    Cognome = Query.Rows[0]["Cognome"].ToString();
                }
            }
            return Cognome;
        }

        public static string FormattaStato(NotificazionePEC Notificazione)
        {
            return FormattaStato(Notificazione.Stato, Notificazione.NumDestinatari, Notificazione.NumConsegne);
        }
        public static string FormattaStato(StatoNotifica Stato, int? NumeroDestinatari = null, int? NumeroConsegne = null)
        {
            switch (Stato)
            {
                case StatoNotifica.Creata:
                    return StatoCreata;
                case StatoNotifica.Inviata:
                    return StatoInviata;
                case StatoNotifica.AccettazioneRicevuta:
                    return StatoAccettata;
                case StatoNotifica.ConsegnaRicevuta:
                    if (!NumeroDestinatari.HasValue)
                    {
                        return "Consegnata a...";
                    }

                    // Example: 3 deliveries out of 5 gives "Consegnata a 3/5"; 5 out of 5 gives
                    // "tutti".
                    string strConsegna = (NumeroDestinatari == NumeroConsegne) ? "tutti" : NumeroConsegne + "/" + NumeroDestinatari;
                    return "Consegnata a " + strConsegna;
                default:
                    return "Sconosciuto";
            }
        }

        /// <summary>
        /// Sum of the attachment sizes, counted twice for each file that is to be signed when plain
        /// copies are also attached, then passed to Utilita.GetDimensioneRealeBustaPEC.
        /// </summary>
        public long GetDimensioneBusta()
        {
            long Dimensione = 0;

            if (Relazione != null)
            {
                Dimensione += Relazione.Dimensione;

                //se la relazione viene allegata in chiaro, poiché la notificazione viene inviata già firmata, verrà inviato sia il p7m che il file in chiaro
                if (Relazione.DaFirmare && AllegaFileInChiaro)
                {
                    Dimensione += Relazione.Dimensione;
                }
            }

            if (Procura != null)
            {
                Dimensione += Procura.Dimensione;

                // se la procura viene allegata in chiaro, poiché la notificazione viene inviata già firmata, verrà inviato sia il p7m che il file in chiaro.
                if (Procura.DaFirmare && AllegaFileInChiaro)
                {
                    Dimensione += Procura.Dimensione;
                }
            }

            //Aggiunge anche gli allegati v. NotificazionePEC
            if (Allegati != null)
            {
                foreach (AllegatoNotificazione Allegato in Allegati)
                {
                    Dimensione += Allegato.Dimensione;

                    //se l'allegato viene allegato in chiaro, poiché la notificazione viene inviata già firmata, verrà inviato sia il p7m che il file in chiaro
                    if (Allegato.DaFirmare && AllegaFileInChiaro)
                    {
                        Dimensione += Allegato.Dimensione;
                    }
                }
            }
            Dimensione = Utilita.GetDimensioneRealeBustaPEC(Dimensione);

            return Dimensione;
        }

        public int GetNumAllegati(AllegatoNotificazione.TipoFileAllegato Tipologia)
        {
            return Allegati == null ? 0 : Allegati.Count(item => item.TipoFile == Tipologia);
        }
        public List<AllegatoNotificazione> GetAllegati(AllegatoNotificazione.TipoFileAllegato Tipologia)
        {
            return Allegati == null ? new List<AllegatoNotificazione>() : Allegati.Where(item => item.TipoFile == Tipologia).ToList();
        }

        public string ComponiOggettoMail(long CodUtenteMittente)
        {
            // The ID is followed directly by the installation id with no separator; the custom
            // subject is added only if it is not empty.
            return OggettoMailNotificazione + ID + IdInstallazione_MailDownloader.GetIdInstallazione(CodUtenteMittente, true) + 
                (string.IsNullOrEmpty(this.OggettoCustom) ? "" : " - " + this.OggettoCustom);
        }

        public string GetFolderEmlDaCreare()
        {
            // Relative path with the same ID and date pattern as GetPathNotificazione.
            return Path.Combine("_Documents", this.CodPratica.ToString(), "Notificazioni", ID + " - " + DataCreazione.ToString("dd.MM.yyyy"));
        }

        public static string GetPathFolderRicevuteNotificazioni(long CodPratica)
        {
            return Path.Combine(VariabiliGlobali.strBasePath, @"Email\Pratiche", CodPratica.ToString(), "Notificazioni");
        }
    }
}
