using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml;
using PolisWeb.Interrogazioni;
using Utilities;
using Utilities.Codifica;
using WebServicesTypes;
using static PolisWeb.VarPolisWeb;

namespace PolisWeb
{
    /// <summary>
    /// Funzioni comuni del Polisweb: configurazione per utente (tabella DatiConfigPolisweb),
    /// percorsi delle risposte salvate, download dei documenti, test del certificato, ricerca
    /// delle pratiche locali per numero di ruolo e pulizia delle stringhe ricevute dai registri.
    /// </summary>
    public static class WebServicesUtils
    {
        /// <summary>
        /// Read on every use, so a change to the agenda database path applies from the next query
        /// onwards.
        /// </summary>
        private static string PathDb { get { return VariabiliGlobali.strPathDatabaseAgenda; } }

        #region Configurazione

        /// <summary>
        /// Il valore del parametro dell'utente, "" se non è mai stato salvato.
        /// </summary>
        public static string getConfig(int codUtente, string nomeParametro)
        {
            // If more than one row matches, only the first row's value is used.
            DataTable dt = DbUtils.RiempiDataTable(PathDb, "SELECT Valore FROM DatiConfigPolisweb WHERE CodUtente = @CodUtente AND NomeParametro = @NomeParametro",
                new List<OleDbParameter> { new OleDbParameter("@CodUtente", codUtente), new OleDbParameter("@NomeParametro", nomeParametro) });
            // A NULL Valore also comes back as "", because DBNull converts to an empty string.
            return dt.Rows.Count > 0 ? dt.Rows[0]["Valore"].ToString() : "";
        }

        /// <summary>
        /// Salva il parametro dell'utente, aggiornandolo se esiste già.
        /// </summary>
        public static bool salvaConfig(int codUtente, string nomeParametro, string valore, string commento)
        {
            // The UPDATE and the INSERT build their own parameter objects instead of reusing
            // Chiave, because ADO.NET does not let one parameter sit in two commands' collections.
            List<OleDbParameter> Chiave = new List<OleDbParameter> { new OleDbParameter("@CodUtente", codUtente), new OleDbParameter("@NomeParametro", nomeParametro) };
            DataTable dt = DbUtils.RiempiDataTable(PathDb, "SELECT IdParametro FROM DatiConfigPolisweb WHERE CodUtente = @CodUtente AND NomeParametro = @NomeParametro", Chiave);
            // The update targets the IdParametro just read, so only that row changes. A null
            // valore or commento is stored as "".
            if (dt.Rows.Count > 0)
                return DbUtils.EseguiQueryOrGiveFalse(PathDb, "UPDATE DatiConfigPolisweb SET Valore = @Valore, Commento = @Commento WHERE IdParametro = @IdParametro",
                    new List<OleDbParameter> { new OleDbParameter("@Valore", valore ?? ""), new OleDbParameter("@Commento", commento ?? ""),
                                               new OleDbParameter("@IdParametro", Convert.ToInt32(dt.Rows[0]["IdParametro"])) });
            // The parameters follow the order of the columns in the SQL, because OleDb binds
            // parameters by position, not by name.
            return DbUtils.EseguiQueryOrGiveFalse(PathDb, "INSERT INTO DatiConfigPolisweb (CodUtente, NomeParametro, Valore, Commento) VALUES (@CodUtente, @NomeParametro, @Valore, @Commento)",
                new List<OleDbParameter> { new OleDbParameter("@CodUtente", codUtente), new OleDbParameter("@NomeParametro", nomeParametro),
                                           new OleDbParameter("@Valore", valore ?? ""), new OleDbParameter("@Commento", commento ?? "") });
        }

        public static string GetCodiceFiscaleAnagrafica(int codUtente)
        {
            DataTable dt = DbUtils.RiempiDataTable(PathDb, "SELECT CodiceFiscale FROM AnagraficaUtente WHERE CodUtente = @CodUtente",
                new List<OleDbParameter> { new OleDbParameter("@CodUtente", codUtente) });
            // Returns "" when the user has no AnagraficaUtente row.
            return dt.Rows.Count > 0 ? dt.Rows[0]["CodiceFiscale"].ToString() : "";
        }

        #endregion

        #region Percorsi e file

        /// <summary>
        /// Il file in cui si salva la risposta del servizio: Polisweb\&lt;servizio&gt;.xml.
        /// </summary>
        public static string GetServiceStorageFilePath(Parametri searchParams)
        {
            // The folder is created here so that callers can write the returned path straight
            // away.
            if (!Directory.Exists(directoryPathPolisweb.Replace('\\', '/')))
                Directory.CreateDirectory(directoryPathPolisweb.Replace('\\', '/'));
            // Only the simple type name is used, so "ProfiloFascicolo_params" gives
            // "ProfiloFascicolo.xml". Parameter types with the same name in different registers,
            // such as the SICID and SIECIC DownloadDocumento_params, map to the same file, and
            // each response overwrites the previous one.
            string servizio = searchParams.GetType().Name;
            if (servizio.EndsWith("_params"))
                servizio = servizio.Substring(0, servizio.Length - "_params".Length);
            return Path.Combine(directoryPathPolisweb, servizio + ".xml");
        }

        /// <summary>
        /// A missing folder is created and the method returns, since there is nothing to delete.
        /// Only files at the top level are removed; subfolders stay.
        /// </summary>
        public static void SvuotaFolder(string cartella)
        {
            DirectoryInfo dir = new DirectoryInfo(cartella.Replace('\\', '/'));
            if (!dir.Exists)
            {
                dir.Create();
                return;
            }
            foreach (FileInfo file in dir.GetFiles())
            {
                // The read-only flag is cleared first, because FileInfo.Delete throws on a
                // read-only file.
                file.IsReadOnly = false;
                file.Delete();
            }
        }

        public static string GetEstensioneFile(string nomeFile)
        {
            // "Atto.PDF" gives "pdf", "a.tar.gz" gives "gz", and a name without an extension gives
            // "".
            return string.IsNullOrEmpty(nomeFile) ? "" : Path.GetExtension(nomeFile).TrimStart('.').ToLower();
        }

        /// <summary>
        /// Scarica il documento dal registro, ne decodifica il contenuto base64 e lo salva nella
        /// cartella dei documenti della pratica (o in customPath). Restituisce il nome del file
        /// salvato, "" se il download non è riuscito.
        /// </summary>
        internal static string EseguiDownloadDocumento(DatiDocumentoDb Documento, WebServicesRequest swr, Parametri searchParams, string customPath = "")
        {
            // A request of any other type leaves fileRisposta empty, so the method returns "".
            // searchParams must be the parameter type of the same register as swr, or the cast
            // throws.
            string fileRisposta = "";
            if (swr is SicidWebRequest)
                fileRisposta = ((SicidWebRequest)swr).GetDownloadedData((SicidTypes.DownloadDocumento_params)searchParams);
            else if (swr is SiecicWebRequest)
                fileRisposta = ((SiecicWebRequest)swr).GetDownloadedData((SiecicTypes.DownloadDocumento_params)searchParams);
            else if (swr is SigpWebRequest)
                fileRisposta = ((SigpWebRequest)swr).GetDownloadAtto((SigpTypes.DownloadAtto_params)searchParams);
            else if (swr is CassWebRequest)
                fileRisposta = ((CassWebRequest)swr).GetDownloadDocumento((CassTypes.DownloadDocumento_params)searchParams);

            // The request methods return the path of the saved response. An empty path or a
            // missing file means the download failed.
            if (string.IsNullOrEmpty(fileRisposta) || !File.Exists(fileRisposta.Replace('\\', '/')))
                return "";

            string contenuto = EstraiContenutoBase64(fileRisposta);
            if (string.IsNullOrEmpty(contenuto))
                return "";

            // CodicePratica is converted only when customPath is "". Without a custom path it must
            // therefore hold a number, or Convert.ToInt64 throws.
            string cartella = customPath != "" ? customPath : DocumentoPratica.GetPathFolderDocumentiPratica(Convert.ToInt64(Documento.CodicePratica), true);
            if (!Directory.Exists(cartella.Replace('\\', '/')))
                Directory.CreateDirectory(cartella.Replace('\\', '/'));
            // Without a name from the database, the file takes the name of the response file.
            // WriteAllBytes overwrites any file with the same name. Invalid base64 throws
            // FormatException, which is not caught here.
            string nomeFile = string.IsNullOrEmpty(Documento.NomeFile) ? Path.GetFileName(fileRisposta) : Documento.NomeFile;
            File.WriteAllBytes(Path.Combine(cartella, nomeFile), Convert.FromBase64String(contenuto));
            return nomeFile;
        }

        /// <summary>
        /// Il contenuto base64 della risposta: il testo dell'elemento più lungo dell'envelope, o
        /// (se la risposta non è XML) le sole righe base64 del file.
        /// </summary>
        private static string EstraiContenutoBase64(string fileRisposta)
        {
            try
            {
                // With no resolver, loading never fetches external DTDs or entities.
                XmlDocument doc = new XmlDocument { XmlResolver = null };
                doc.Load(fileRisposta);
                // The payload is taken to be the longest trimmed text node of the envelope. Any
                // shorter text, such as ids or names, is ignored.
                string piuLungo = "";
                foreach (XmlNode nodo in doc.SelectNodes("//text()"))
                    if (nodo.Value.Trim().Length > piuLungo.Length)
                        piuLungo = nodo.Value.Trim();
                // The result never contains whitespace, even when the base64 text was wrapped over
                // several lines.
                return Regex.Replace(piuLungo, @"\s", "");
            }
            catch (XmlException)
            {
                // Only an XmlException falls back to the plain file. PreparaFilePerConversione has
                // to run before the read, because the read takes the file as that call leaves it.
                WebServices.PreparaFilePerConversione(fileRisposta);
                return File.ReadAllText(fileRisposta);
            }
        }

        #endregion

        #region Autenticazione

        /// <summary>
        /// Installa fra le autorità di certificazione dell'utente il certificato di root dei registri
        /// distribuito con il programma (RootCAJus.cer, nella sua cartella), se non c'è già.
        /// </summary>
        public static void installRootAuthorityCertificate()
        {
            // Without the file next to the executable, the method does nothing and shows no
            // message.
            string file = Path.Combine(Application.StartupPath, "RootCAJus.cer");
            if (!File.Exists(file))
                return;
            try
            {
                X509Certificate2 cert = new X509Certificate2(file);
                X509Store store = new X509Store(StoreName.Root, StoreLocation.CurrentUser);
                // The store is first opened read-only for the check. Adding to the CurrentUser
                // root store makes Windows ask the user for confirmation, so the add runs only
                // when the certificate is missing.
                store.Open(OpenFlags.ReadOnly);
                bool presente = store.Certificates.Contains(cert);
                store.Close();
                if (presente)
                    return;
                store.Open(OpenFlags.ReadWrite);
                store.Add(cert);
                store.Close();
            }
            catch (Exception ex)
            {
                // This also covers the user refusing the system prompt, which makes the add fail.
                MessageBox.Show("Impossibile installare il certificato RootCAJus nell'archivio delle autorità.\n\nEccezione: " + ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Prova ad autenticarsi sul server dei registri con il certificato (numero di serie) e il
        /// codice fiscale dati, con una richiesta HEAD.
        /// </summary>
        public static RisultatoAutenticazione TestAutenticazione(string serialeCertificato, string codiceFiscale)
        {
            // The cheap local checks come first, so no network call is made unless the settings
            // are saved and the codice fiscale is in the rubrica.
            if (string.IsNullOrWhiteSpace(serialeCertificato) || string.IsNullOrWhiteSpace(codiceFiscale))
                return RisultatoAutenticazione.FallitaParametriNonSalvati;
            if (DBUtils.GetCodUtente(codiceFiscale, formPolisWeb.DBManager.Connection.State == System.Data.ConnectionState.Open) <= 0)
                return RisultatoAutenticazione.FallitaCodiceFiscaleNonInRubrica;

            HttpWebRequest rqst;
            try
            {
                // The server address comes from the polisweburl configuration value, with a
                // built-in default.
                rqst = WebServicesRequest.CreateRequest(ParametriConfig.Leggi("polisweburl", "https://ext.processotelematico.giustizia.it/pda/pycons/"), serialeCertificato, codiceFiscale, true);
            }
            catch (Exception)
            {
                // Any failure while building the request is reported as "certificate not found".
                return RisultatoAutenticazione.FallitaCertificatoNonTrovato;
            }
            // The request was built, but no client certificate was attached to it.
            if (rqst.ClientCertificates.Count == 0)
                return RisultatoAutenticazione.FallitaCertificatoNonTrovato;

            try
            {
                // The response is only opened and disposed. Any status below 400 counts as
                // success, because HttpWebRequest throws a WebException with ProtocolError for 4xx
                // and 5xx.
                using (rqst.GetResponse()) { }
                return RisultatoAutenticazione.Riuscita;
            }
            catch (WebException ex)
            {
                switch (ex.Status)
                {
                    case WebExceptionStatus.Timeout: return RisultatoAutenticazione.FallitaTimeout;
                    // TLS negotiation and certificate-chain trust errors share one result.
                    case WebExceptionStatus.SecureChannelFailure:
                    case WebExceptionStatus.TrustFailure: return RisultatoAutenticazione.FallitaSecureChannelFailure;
                    case WebExceptionStatus.ProtocolError:
                        // 401 and 403 mean the certificate or identity was rejected. Any other
                        // HTTP error status gives FallitaProtocolError.
                        HttpWebResponse risposta = ex.Response as HttpWebResponse;
                        if (risposta != null && (risposta.StatusCode == HttpStatusCode.Unauthorized || risposta.StatusCode == HttpStatusCode.Forbidden))
                            return RisultatoAutenticazione.FallitaUnauthorized;
                        return RisultatoAutenticazione.FallitaProtocolError;
                    default: return RisultatoAutenticazione.FallitaAltriMotivi;
                }
            }
            catch (Exception)
            {
                // Non-web exceptions during the call end here.
                return RisultatoAutenticazione.FallitaAltriMotivi;
            }
        }

        public static string GetMessaggioAutenticazione(RisultatoAutenticazione risultato)
        {
            switch (risultato)
            {
                case RisultatoAutenticazione.Riuscita: return Autenticazione_CertificatoUtilizzabile;
                case RisultatoAutenticazione.FallitaTimeout: return Autenticazione_FallitaTimeout;
                case RisultatoAutenticazione.FallitaSecureChannelFailure: return Autenticazione_FallitaSecureChannelFailure;
                case RisultatoAutenticazione.FallitaUnauthorized: return Autenticazione_FallitaUnauthorized;
                case RisultatoAutenticazione.FallitaParametriNonSalvati: return Autenticazione_FallitaParametriNonSalvati;
                case RisultatoAutenticazione.FallitaIdentitaUtente: return Autenticazione_FallitaIdentitaUtente;
                case RisultatoAutenticazione.FallitaProtocolError: return Autenticazione_FallitaProtocolError;
                case RisultatoAutenticazione.FallitaCodiceFiscaleNonInRubrica: return Autenticazione_FallitaCodiceFiscaleNonInRubrica;
                case RisultatoAutenticazione.FallitaCertificatoNonTrovato: return Autenticazione_FallitaCertificatoNonTrovato;
                // FallitaAltriMotivi and any value not listed share the generic message.
                default: return Autenticazione_FallitaAltriMotivi;
            }
        }

        public static MessageBoxIcon GetIconaAutenticazione(RisultatoAutenticazione risultato)
        {
            // Every failure, whatever its cause, gets the Warning icon.
            return risultato == RisultatoAutenticazione.Riuscita ? MessageBoxIcon.Information : MessageBoxIcon.Warning;
        }

        #endregion

        #region Pratiche del database

        public static string GetNumeroRuoloAccorpatoSenzaSubProcedimento(string Anno, string Numero)
        {
            return Utilita.GetNumeroRuoloAccorpato(Anno, Numero, "");
        }

        /// <summary>
        /// Aggiunge il subprocedimento a un numero di ruolo "numero/anno".
        /// </summary>
        public static string GetNumeroRuoloAccorpato(string NumeroRuolo, string SubProcedimento)
        {
            // "123/2020" with "1" calls Utilita.GetNumeroRuoloAccorpato("2020", "123", "1"), year
            // first. Without a slash, or with an empty subprocedure, the input is returned
            // unchanged. A null NumeroRuolo throws.
            int Barra = NumeroRuolo.IndexOf('/');
            if (string.IsNullOrWhiteSpace(SubProcedimento) || Barra < 0)
                return NumeroRuolo;
            return Utilita.GetNumeroRuoloAccorpato(NumeroRuolo.Substring(Barra + 1), NumeroRuolo.Substring(0, Barra), SubProcedimento);
        }

        /// <summary>
        /// Toglie da un "numero/anno" ciò che non è cifra, barra o trattino.
        /// </summary>
        public static string PulisciAnnoNumeroAccorpati(string NumeroAnno)
        {
            // "R.G. 123/2020-1" becomes "123/2020-1". Null gives "".
            return Regex.Replace(NumeroAnno ?? "", @"[^0-9/\-]", "");
        }

        /// <summary>
        /// La pratica (attiva sul foro dell'ufficio e sul registro dell'interrogazione) con quel
        /// numero di ruolo e subprocedimento; "" se non c'è.
        /// </summary>
        public static string GetCodPraticaDaNumeroRuolo(string Anno, string Numero, string SubProcedimento, Polisquery polisquery)
        {
            // The subprocedure is left out of the SQL and compared in memory after trimming. A
            // NULL SubProcedimento reads as "" and so matches an empty request. If several active
            // rows match, the first one wins.
            string sql = "SELECT Pratica.CodPratica, ForoPratica.SubProcedimento FROM Pratica INNER JOIN ForoPratica ON Pratica.CodPratica = ForoPratica.CodPratica " +
                         "WHERE ForoPratica.Attivo = 1 AND ForoPratica.NumeroRuolo = @NumeroRuolo AND ForoPratica.CodForo = @CodForo AND Pratica.Registro = @Registro";
            List<OleDbParameter> Parametri = new List<OleDbParameter>
            {
                new OleDbParameter("@NumeroRuolo", GetNumeroRuoloAccorpatoSenzaSubProcedimento(Anno, (Numero ?? "").Trim())),
                new OleDbParameter("@CodForo", polisquery.ufficio.ID),
                new OleDbParameter("@Registro", polisquery.registro.CodiceImport)
            };
            // Numero is trimmed before the lookup; Anno is passed as received.
            string sub = (SubProcedimento ?? "").Trim();
            foreach (DataRow Riga in DbUtils.RiempiDataTable(PathDb, sql, Parametri, true).Rows)
                if (Riga["SubProcedimento"].ToString().Trim() == sub)
                    return Riga["CodPratica"].ToString();
            return "";
        }

        public static string GetCodPraticaDaNumeroRuolo(VarPolisWeb.Pratica DatiFascicolo, Polisquery polisquery)
        {
            return GetCodPraticaDaNumeroRuolo(DatiFascicolo.Anno, DatiFascicolo.Numero, DatiFascicolo.SubProcedimento, polisquery);
        }

        /// <summary>
        /// La pratica importata dal SIECIC con quell'idDfa; "" se non c'è.
        /// </summary>
        public static string GetCodPraticaDaIdDFA(string idDfa)
        {
            // A null or empty idDfa is never queried and returns "".
            if (string.IsNullOrEmpty(idDfa))
                return "";
            DataTable dt = DbUtils.RiempiDataTable(PathDb, "SELECT CodPratica FROM Pratica WHERE idDfaImportPW = @idDfa",
                new List<OleDbParameter> { new OleDbParameter("@idDfa", idDfa) }, true);
            return dt.Rows.Count > 0 ? dt.Rows[0]["CodPratica"].ToString() : "";
        }

        /// <summary>
        /// Un subprocedimento si può importare solo se il procedimento principale è già nel database.
        /// </summary>
        public static bool EsisteProcedimentoPadre(string Anno, string Numero, string SubProcedimento, Polisquery polisquery)
        {
            // A main procedure has no parent, so it can always be imported.
            if (string.IsNullOrWhiteSpace(SubProcedimento))
                return true;
            // The parent is the same anno and numero with an empty subprocedure.
            return GetCodPraticaDaNumeroRuolo(Anno, Numero, "", polisquery) != "";
        }

        /// <summary>
        /// Il numero di ruolo accorpato del foro attivo della pratica.
        /// </summary>
        public static string GetNumeroAnnoSubPro(long codPratica)
        {
            DataTable dt = DbUtils.RiempiDataTable(PathDb, "SELECT NumeroRuolo, SubProcedimento FROM ForoPratica WHERE CodPratica = @CodPratica AND Attivo = 1",
                new List<OleDbParameter> { new OleDbParameter("@CodPratica", codPratica) });
            // Only the first active foro is used. A NULL subprocedure leaves the number as it is.
            return dt.Rows.Count > 0 ? GetNumeroRuoloAccorpato(dt.Rows[0]["NumeroRuolo"].ToString(), dt.Rows[0]["SubProcedimento"].ToString()) : "";
        }

        /// <summary>
        /// Il nome del foro attivo della pratica, scritto come autorità dell'udienza.
        /// </summary>
        public static string GetAutoritaDescrizione(string CodPratica)
        {
            // CodPratica must be numeric, or Convert.ToInt64 throws.
            DataTable dt = DbUtils.RiempiDataTable(PathDb, "SELECT Foro FROM ForoPratica WHERE CodPratica = @CodPratica AND Attivo = 1",
                new List<OleDbParameter> { new OleDbParameter("@CodPratica", Convert.ToInt64(CodPratica)) });
            return dt.Rows.Count > 0 ? dt.Rows[0]["Foro"].ToString() : "";
        }

        /// <summary>
        /// La posizione processuale che corrisponde al tipo di parte del registro (colonna
        /// CodPolisweb); 0 se nessuna corrisponde.
        /// </summary>
        public static short GetCodPosizioneProcessuale(string TipoParte)
        {
            if (string.IsNullOrWhiteSpace(TipoParte))
                return 0;
            DataTable dt = DbUtils.RiempiDataTable(PathDb, "SELECT CodPosizProcessuale FROM PosizioneProcessuale WHERE CodPolisweb = @CodPolisweb",
                new List<OleDbParameter> { new OleDbParameter("@CodPolisweb", TipoParte.Trim()) });
            // Both a missing row and a NULL code give 0, which callers read as "no position".
            return dt.Rows.Count > 0 && dt.Rows[0]["CodPosizProcessuale"] != DBNull.Value ? Convert.ToInt16(dt.Rows[0]["CodPosizProcessuale"]) : (short)0;
        }

        public static UfficioGiudiziario GetUfficioFromCertificato(string Certificato)
        {
            return UfficioGiudiziario.getFromCertificato(Certificato);
        }

        /// <summary>
        /// Le scadenze importate dal registro (stesso ufficio, settore e registro) nel periodo
        /// interrogato che il registro non restituisce più vengono annullate.
        /// </summary>
        public static void AnnullaScadenzeNonPiuEsistenti(List<ScadenzaDB> ScadenzeRegistro, DateTime Dal, DateTime Al, Polisquery polisquery)
        {
            // Scadenze that are already annullate are skipped, so they are never updated again.
            // The window runs on whole days, from Dal.Date to Al.Date.
            string sql = "SELECT ID_Scadenza, CodPratica, DataOraScadenzaPW, DescScadenzaPW, GiudicePW FROM Scadenza " +
                         "WHERE EnteImportPW = @Ente AND SettoreImportPW = @Settore AND RegistroImportPW = @Registro AND Stato <> @Stato " +
                         "AND DataScadenza >= @Dal AND DataScadenza <= @Al";
            List<OleDbParameter> Parametri = new List<OleDbParameter>
            {
                new OleDbParameter("@Ente", polisquery.ufficio.Certificato),
                new OleDbParameter("@Settore", polisquery.settore.CodiceImport),
                new OleDbParameter("@Registro", polisquery.registro.CodiceImport),
                new OleDbParameter("@Stato", (short)VarUtilities.StatoScadenza.Annullata),
                new OleDbParameter("@Dal", Dal.Date),
                new OleDbParameter("@Al", Al.Date)
            };
            // ScadenzeRegistro must be the full result for the same ufficio, settore, registro and
            // period. Any row missing from it, including every row when the list is empty, gets
            // annullata.
            foreach (DataRow Riga in DbUtils.RiempiDataTable(PathDb, sql, Parametri, true).Rows)
            {
                long CodPratica = Convert.ToInt64(Riga["CodPratica"]);
                // A stored NULL time matches only a register scadenza whose DataOra is null.
                DateTime? DataPW = Riga["DataOraScadenzaPW"] == DBNull.Value ? (DateTime?)null : Convert.ToDateTime(Riga["DataOraScadenzaPW"]);
                // Time, description and judge are compared with the values saved at import. A
                // change in any of them makes the stored row count as gone.
                bool Esiste = ScadenzeRegistro.Any(Sc => Sc.CodPratica == CodPratica && Sc.DataOra == DataPW &&
                                                         Sc.Descrizione == Riga["DescScadenzaPW"].ToString() && Sc.Giudice == Riga["GiudicePW"].ToString());
                if (!Esiste)
                    DbUtils.EseguiQuery(PathDb, "UPDATE Scadenza SET Stato = @Stato, AnnullataDalPW = @AnnullataDalPW WHERE ID_Scadenza = @ID",
                        new List<OleDbParameter> { new OleDbParameter("@Stato", (short)VarUtilities.StatoScadenza.Annullata), new OleDbParameter("@AnnullataDalPW", true),
                                                   new OleDbParameter("@ID", Convert.ToInt64(Riga["ID_Scadenza"])) }, null, true);
            }
        }

        /// <summary>
        /// Di una pratica con più udienze da evadere restano da evadere solo quelle non ancora
        /// passate: quelle già passate, rinviate, sono annullate.
        /// </summary>
        public static void AnnullaUdienzeRinviate(string CodPratica)
        {
            // The subquery repeats each value under its own name (@CodPratica2 …) because OleDb
            // binds by position, and the list follows the order of the placeholders in the SQL.
            // For example, with udienze still to handle on a past day and on a future day, the
            // past one is annullata. With only past udienze, nothing changes. An udienza set for
            // today counts as not yet passed.
            DbUtils.EseguiQuery(PathDb, "UPDATE Scadenza SET Stato = @Stato, AnnullataDalPW = @AnnullataDalPW " +
                                        "WHERE CodPratica = @CodPratica AND CodTipoScadenza = @CodTipoScadenza AND Stato = @DaEvadere AND DataScadenza < @Oggi " +
                                        "AND EXISTS (SELECT ID_Scadenza FROM Scadenza AS s2 WHERE s2.CodPratica = @CodPratica2 AND s2.CodTipoScadenza = @CodTipoScadenza2 " +
                                        "AND s2.Stato = @DaEvadere2 AND s2.DataScadenza >= @Oggi2)",
                new List<OleDbParameter>
                {
                    new OleDbParameter("@Stato", (short)VarUtilities.StatoScadenza.Annullata), new OleDbParameter("@AnnullataDalPW", true),
                    new OleDbParameter("@CodPratica", Convert.ToInt64(CodPratica)), new OleDbParameter("@CodTipoScadenza", TipoScadenza.UDIENZA.CodTipoScadenza),
                    new OleDbParameter("@DaEvadere", (short)VarUtilities.StatoScadenza.DaEvadere), new OleDbParameter("@Oggi", DateTime.Today),
                    new OleDbParameter("@CodPratica2", Convert.ToInt64(CodPratica)), new OleDbParameter("@CodTipoScadenza2", TipoScadenza.UDIENZA.CodTipoScadenza),
                    new OleDbParameter("@DaEvadere2", (short)VarUtilities.StatoScadenza.DaEvadere), new OleDbParameter("@Oggi2", DateTime.Today)
                }, null, true);
        }

        /// <summary>
        /// Le udienze del registro diventano udienze dell'agenda, il resto attività.
        /// </summary>
        public static TipoScadenza ParseTipoScadenza(string tipoScadenza)
        {
            // The match is case-insensitive and anywhere in the text, so "Udienza di comparizione"
            // becomes UDIENZA. Null or empty text gives ATTIVITÁ.
            if (!string.IsNullOrEmpty(tipoScadenza) && tipoScadenza.IndexOf("udienz", StringComparison.OrdinalIgnoreCase) >= 0)
                return TipoScadenza.UDIENZA;
            return TipoScadenza.ATTIVITÁ;
        }

        #endregion

        #region Stringhe e controlli

        /// <summary>
        /// Toglie gli spazi doppi e quelli in testa e in coda da tutti i campi di testo del record.
        /// </summary>
        public static void eliminaSpaziInutili(Parametri record)
        {
            // Only public fields of type string are touched, not properties. Null fields stay
            // null.
            foreach (var campo in record.GetType().GetFields().Where(f => f.FieldType == typeof(string)))
            {
                string valore = campo.GetValue(record) as string;
                if (valore != null)
                    campo.SetValue(record, Regex.Replace(valore, @"\s+", " ").Trim());
            }
        }

        /// <summary>
        /// Toglie titoli ("Avv.", "Dott." …), segni e spazi dal nominativo, che i chiamanti confrontano con
        /// cognome e nome attaccati ("RossiMario"); MaiuscolePrimaLettera mette in maiuscolo l'iniziale di
        /// ogni parola, TuttoMaiuscolo tutto il testo.
        /// </summary>
        public static string PulisciStringaNominativo(string Nominativo, bool MaiuscolePrimaLettera, bool TuttoMaiuscolo)
        {
            // "Avv. Rossi Mario" becomes "RossiMario".
            return PulisciNominativo(Nominativo, MaiuscolePrimaLettera, TuttoMaiuscolo).Replace(" ", "");
        }

        /// <summary>Come PulisciStringaNominativo, ma le parole restano separate da uno spazio.</summary>
        private static string PulisciNominativo(string Nominativo, bool MaiuscolePrimaLettera, bool TuttoMaiuscolo)
        {
            if (string.IsNullOrEmpty(Nominativo))
                return "";
            // A title is removed only when whitespace follows it, so a title at the end of the
            // text, or stuck to the name as in "Avv.Rossi", stays.
            string s = Regex.Replace(Nominativo, @"\b(avv|avvocato|dott|dott\.ssa|dr|prof|sig|sig\.ra)\.?(?=\s)", "", RegexOptions.IgnoreCase);
            // Letters, digits, apostrophes, hyphens, dots, ampersands and whitespace survive, so
            // "D'Angelo" keeps its apostrophe. Any other character becomes a space.
            s = Regex.Replace(s, @"[^\p{L}\p{N}'\-\.&\s]", " ");
            s = Regex.Replace(s, @"\s+", " ").Trim();
            // TuttoMaiuscolo wins when both flags are set.
            if (TuttoMaiuscolo)
                return s.ToUpper();
            if (MaiuscolePrimaLettera)
                return CultureInfo.GetCultureInfo("it-IT").TextInfo.ToTitleCase(s.ToLower());
            return s;
        }

        /// <summary>
        /// Divide "COGNOME NOME" (come lo scrivono i registri): l'ultima parola è il nome, il resto
        /// il cognome. Con Pulisci il nominativo è prima ripulito da titoli e segni.
        /// </summary>
        public static void TrovaNomeCognome(string Nominativo, ref string Nome, ref string Cognome, bool Pulisci)
        {
            // With Pulisci the result is also title-cased.
            string s = Pulisci ? PulisciNominativo(Nominativo, true, false) : (Nominativo ?? "").Trim();
            // "ROSSI BIANCHI MARIO" gives Cognome "ROSSI BIANCHI" and Nome "MARIO". With two first
            // names, the first of them ends up in the cognome. A single word is all cognome.
            int Spazio = s.LastIndexOf(' ');
            if (Spazio < 0)
            {
                Cognome = s;
                Nome = "";
                return;
            }
            Cognome = s.Substring(0, Spazio);
            Nome = s.Substring(Spazio + 1);
        }

        /// <summary>
        /// La prima data (con l'ora se c'è) scritta nel testo, come "gg/mm/aaaa hh:mm"; "" se non c'è.
        /// </summary>
        public static string GetDateHourFromString(string Testo)
        {
            // "Udienza del 5/3/2021 ore 9.30" gives "5/3/2021 9:30". The time is used only when at
            // most 6 non-digit characters separate it from the date. The date is neither checked
            // nor zero-padded.
            Match m = Regex.Match(Testo ?? "", @"(\d{1,2}/\d{1,2}/\d{4})(?:\D{1,6}(\d{1,2})[:\.](\d{2}))?");
            if (!m.Success)
                return "";
            return m.Groups[2].Success ? m.Groups[1].Value + " " + m.Groups[2].Value + ":" + m.Groups[3].Value : m.Groups[1].Value;
        }

        /// <summary>
        /// Un importo del registro ("1.234,56", "1234.56", "€ 10") come numero per il database;
        /// DBNull se vuoto o non valido.
        /// </summary>
        public static object GetEuroStringa(string Importo)
        {
            // "€ 1.234,56" becomes "1234.56", which gives 1234.56.
            string s = (Importo ?? "").Replace("€", "").Replace(" ", "").Trim();
            if (s == "")
                return DBNull.Value;
            // Without a comma, a dot is the decimal point, so "1.234" gives 1.234, not 1234.
            if (s.Contains(","))
                s = s.Replace(".", "").Replace(",", ".");
            double Valore;
            return double.TryParse(s, NumberStyles.Number, CultureInfo.InvariantCulture, out Valore) ? (object)Valore : DBNull.Value;
        }

        public static string RuoloToStringOlv(object Ruolo)
        {
            // Null gives "". Codes not listed are returned as they are.
            string r = Ruolo == null ? "" : Ruolo.ToString();
            switch (r)
            {
                case "AVV": return "Avvocato";
                case ruoloCUR: return "Curatore";
                case "CTU": return "Consulente tecnico";
                default: return r;
            }
        }

        public static bool IsIntervalloTempoValido(DateTime Dal, DateTime Al)
        {
            // Only the dates are compared, so a range within a single day is valid.
            if (Dal.Date > Al.Date)
            {
                MessageBox.Show("La data di inizio deve precedere quella di fine", "Errore parametri di ricerca", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }
            return true;
        }

        public static bool isCAP(string Cap)
        {
            // Null gives false.
            return Regex.IsMatch(Cap ?? "", @"^\d{5}$");
        }

        public static bool IsValidDouble(string Testo)
        {
            double d;
            // Empty text counts as valid. Parsing is Italian, so "1.234,5" is accepted.
            return string.IsNullOrWhiteSpace(Testo) || double.TryParse(Testo, NumberStyles.Number, CultureInfo.GetCultureInfo("it-IT"), out d);
        }

        /// <summary>
        /// Vero per un codice fiscale (16 caratteri) o una partita IVA (11 cifre) formalmente validi.
        /// </summary>
        public static bool IsCodiceFiscaleOrPartitaIva(string Codice)
        {
            string c = (Codice ?? "").Trim().ToUpper();
            // Only the format is checked, not the check character. In the digit positions of the
            // codice fiscale, the letters LMNPQRSTUV are accepted where they replace digits. A
            // partita IVA is any 11 digits.
            return Regex.IsMatch(c, @"^[A-Z]{6}[0-9LMNPQRSTUV]{2}[A-Z][0-9LMNPQRSTUV]{2}[A-Z][0-9LMNPQRSTUV]{3}[A-Z]$") || Regex.IsMatch(c, @"^\d{11}$");
        }

        public static void ImmissioneValida_SoloCifre(KeyPressEventArgs e)
        {
            // Control characters such as Backspace pass, which keeps editing and shortcuts
            // working.
            if (!char.IsDigit(e.KeyChar) && !char.IsControl(e.KeyChar))
                e.Handled = true;
        }

        /// <summary>
        /// Cifre e una sola virgola decimale.
        /// </summary>
        public static void ImmissioneValida_Double(TextBox Casella, KeyPressEventArgs e)
        {
            // A typed dot becomes a comma. A second comma falls through to the digit check and is
            // rejected.
            if (e.KeyChar == '.')
                e.KeyChar = ',';
            if (e.KeyChar == ',' && !Casella.Text.Contains(","))
                return;
            ImmissioneValida_SoloCifre(e);
        }

        /// <summary>
        /// Incollando in una casella di sole cifre si tengono solo le cifre degli appunti.
        /// </summary>
        public static void CopyPaste_OnlyDigits(object sender, KeyEventArgs e)
        {
            TextBox Casella = sender as TextBox;
            // Only Ctrl+V is intercepted; pasting from the context menu is not filtered.
            if (Casella == null || !(e.Control && e.KeyCode == Keys.V) || !Clipboard.ContainsText())
                return;
            Casella.SelectedText = Regex.Replace(Clipboard.GetText(), @"\D", "");
            // Suppressing the key press stops the default paste, which would otherwise insert the
            // unfiltered text as well.
            e.SuppressKeyPress = true;
        }

        public static void AggiornaLabelText(ref Label Etichetta, string Testo)
        {
            Etichetta.Text = Testo;
            // Refresh repaints the label straight away, so the text shows even while the UI thread
            // stays busy.
            Etichetta.Refresh();
        }

        #endregion
    }
}
