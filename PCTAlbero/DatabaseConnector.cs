/*
 * Reads and writes the practice-management data kept in a Jet OLE DB database: parties and their
 * address-book records, case values, court fee amounts and settings of each PCT filing. Instance
 * use follows one pattern: a constructor opens Connessione and, for the searching overloads, runs
 * a query whose reader is kept in Row. The caller then loops on Read, which copies the current row
 * into private fields chosen by TipoAttuale, and fetches them through the get methods; Read closes
 * the connection once the rows run out. Instance methods such as aggiungiPartecipanteDB and
 * execLinkParte reuse the same connection and Row, so they need an instance built with an open
 * connection. Static methods go through DbUtils with VariabiliGlobali.strPathDatabaseAgenda, while
 * instances connect with DatabasePathAgenda, so both paths must be set.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data.OleDb;
using System.Data;
using System.Linq;
using Utilities;
using Utilities.Codifica;
using PCTLib;

namespace PCTAlbero
{
    /// <summary>
    /// Classe di accesso al database
    /// </summary>
    public class DatabaseConnector
    {
        /// <summary>
        /// Colonne delle righe di FiltroAtti, separate da "|": categoria, sezione, campo della scelta, scelte ammesse
        /// </summary>
        public enum Filtro { Categoria_col, Sezione_col, CampoScelta_col, Scelte_col }

        /// <summary>
        /// Opened by Connect and used by every instance method that runs SQL; Disconnect and
        /// Dispose close it.
        /// </summary>
        private OleDbConnection Connessione;   //Oggetto di tipo Connessione
        /// <summary>
        /// Last command built by Query; each call to Query replaces it, and Dispose disposes
        /// whichever one is current.
        /// </summary>
        private OleDbCommand ComandoSql;       //Comando sql
        /// <summary>
        /// Reader of the last query run by Query. Read, aggiungiPartecipanteDB and the trova
        /// methods all consume it, so running a new query discards the position reached in the
        /// previous one.
        /// </summary>
        private OleDbDataReader Row;           //Riga Datareader

        /// <summary>
        /// Selects which columns Read copies: VALORE, CONTRIBUTOUNIFICATO,
        /// NOMEFILEATTOPRINCIPALEPCT and PRATICHE each read their own few columns, and any other
        /// value reads the full party record. It must fit the query that filled Row, or Read asks
        /// for columns the reader doesn't have.
        /// </summary>
        public TipoDato TipoAttuale;            //Tipo di dato da ricercare

        /// <summary>
        /// The fields below hold the row copied by the last Read of the matching kind and are
        /// returned by the get methods; a value stays until a later Read of the same kind
        /// overwrites it.
        /// </summary>
        private string Cognome;
        private string Nome;
        private string Indirizzo;
        private string Citta;
        private string Provincia;
        /// <summary>
        /// -1 when the row has no IdNazioneResidenza value, 0 for ITALIA, otherwise an id resolved
        /// through ComuniEStati.
        /// </summary>
        private int IdNazione;
        private string Nazione;
        private string Cap;
        private string CodiceFiscale;
        private string PIva;
        private string Sesso;
        private string Oggetto;
        private int CodTipoUtente;
        private int CodUtente;
        private int CodPratica;
        /// <summary>
        /// Null when the active PraticaDati row has no fee stored, kept apart from a stored zero.
        /// </summary>
        private double? ContributoUnificato;
        private double Valore;
        /// <summary>
        /// True when ValoreIndeterminato is non-null in the row; Valore is then forced to 0.
        /// </summary>
        private bool Indeterminato;
        private string luogoNascita;
        private string provNascita;
        private DateTime? dataNascita;
        private string posizione;
        private string posProcessuale;
        /// <summary>
        /// Read by getSqlPartiPratica: AVVOCATO restricts results to type codes 3, 4, 5, 6 and 9.
        /// </summary>
        private TipoUtente tipoRicerca;
        private string NaturaGiur;

        /// <summary>
        /// Filled by Read after loadPCTData has run its query, but only if the caller has set
        /// TipoAttuale to NOMEFILEATTOPRINCIPALEPCT; a null column gives an empty string.
        /// </summary>
        public string _NomeFileAttoPrincipale;

        /// <summary>
        /// Database file path used by instance connections through GetConnectionString; if it is
        /// empty when an instance connects, Connect logs the error and leaves Connessione null.
        /// </summary>
        public static string DatabasePathAgenda;

        /// <summary>
        /// Connessione al database (solo connessione aperta. Per eseguire le query vanno usate le altre funzioni di accesso)
        /// </summary>
        /// <param name="ApriConnessione">Specificare se si vuole aprire una connessione oppure usare il db per le funzioni statiche</param>
        public DatabaseConnector(bool ApriConnessione = true)
        {
            // With false, Connessione stays null, so instance methods that run SQL on it fail; the
            // static methods need no connection at all.
            if (ApriConnessione)
            {
                Connect();
            }
        }
        /// <summary>
        /// Connessione al database
        /// </summary>
        /// <param name="CodicePratica">Codice della pratica da ricercare</param>
        /// <param name="Tipo">Tipo del dato da ricercare</param>
        public DatabaseConnector(int CodicePratica, TipoDato Tipo)
        {
            // Opens the connection and runs the query for the requested TipoDato at once; results
            // are then fetched by looping on Read.
            Connect();
            TipoAttuale = Tipo;
            // This overload always searches with CLIENTE, so getSqlPartiPratica, reached for
            // PARTI_PRATICA, adds no lawyer filter.
            tipoRicerca = TipoUtente.CLIENTE;
            Query(getSql(Tipo, CodicePratica));
        }
        /// <summary>
        /// Connessione al database x ricerca nome parte
        /// </summary>
        /// <param name="CodicePratica">Codice della pratica da ricercare</param>
        /// <param name="Tipo">Tipo del dato da ricercare</param>
        public DatabaseConnector(int CodicePratica, TipoDato Tipo, TipoUtente TipUser)
        {
            Connect();
            TipoAttuale = Tipo;
            // tipoRicerca must be set before the query is built, because getSqlPartiPratica reads
            // the field to decide on the lawyer filter.
            tipoRicerca = TipUser;
            Query(getSql(Tipo, CodicePratica, TipUser));
        }
        /// <summary>
        /// Connessione al database x ricerca nome parte
        /// </summary>
        /// <param name="CodicePratica">Codice della pratica da ricercare</param>
        /// <param name="Tipo">Tipo del dato da ricercare</param>
        public DatabaseConnector(int CodicePratica, string Filtro, TipoUtente TipoRic)
        {
            Connect();
            // The query returns the full party columns, so RICERCANOME sends Read to its general
            // branch. With CodicePratica 0 the whole address book is searched by name.
            TipoAttuale = TipoDato.RICERCANOME;
            tipoRicerca = TipoRic;
            Query(getSqlPartiPratica(Filtro, CodicePratica));
        }
        /// <summary>
        /// Connessione al database x ricerca parte processuale
        /// </summary>
        public DatabaseConnector(string Cognome, string Oggetto)
        {
            // Searches cases by client surname and subject; TipoAttuale is set after the query,
            // which works because only Read looks at it.
            Connect();
            Query(getSqlPratiche(Cognome, Oggetto));
            TipoAttuale = TipoDato.PRATICHE;
        }

        /// <summary>
        /// Deinizializza tutti gli oggetti esistenti prima di distruggere l'oggetto con il garbage collector
        /// </summary>
        public void Dispose()
        {
            // Disposes the command and closes and disposes an open connection, logging any error.
            // A connection already closed, as after Disconnect or after Read ran out of rows, is
            // only dropped. The finally block clears both fields, so a second call does nothing.
            try
            {
                if (ComandoSql != null)
                    ComandoSql.Dispose();

                if (Connessione != null)
                {
                    if (Connessione.State != System.Data.ConnectionState.Closed)
                    {
                        Connessione.Close();
                        Connessione.Dispose();
                    }
                }
            }
            catch (Exception ex)
            {
                GestioneErrori.WriteLogError(Utilities.VarUtilities.LogType.PCT_Generici, ex, true);
            }
            finally
            {
                ComandoSql = null;
                Connessione = null;
            }
        }

        /// <summary>
        /// Effettua la lettura dei dati nel datareader e restituisce
        /// true se la riga è letta, false se sono finite le tuple
        /// </summary>
        public bool Read()
        {
            // Advances Row and copies the new row into the fields that match TipoAttuale. A null
            // Row, left by a failed query, counts as having no rows.
            if (Row != null && Row.Read())
            {
                if (TipoAttuale == TipoDato.VALORE)
                {
                    // Example: ValoreIndeterminato null and Valore 2500.00 give Indeterminato
                    // false and Valore 2500; any non-null ValoreIndeterminato gives Indeterminato
                    // true and Valore 0. Valore is unboxed as decimal, so the column must hold a
                    // decimal type.
                    Indeterminato = (Row["ValoreIndeterminato"] != DBNull.Value);
                    Valore = (!Indeterminato) ? ((Row["Valore"] != DBNull.Value) ? Convert.ToDouble((decimal)Row["Valore"]) : 0) : 0;
                }
                else if (TipoAttuale == TipoDato.CONTRIBUTOUNIFICATO)
                {
                    // The column is unboxed as decimal before conversion; a null column gives
                    // null, not 0.
                    ContributoUnificato = (Row["ContributoUnificato"] == DBNull.Value) ? null : (double?)Convert.ToDouble((decimal)Row["ContributoUnificato"]);
                }
                else if (TipoAttuale == TipoDato.NOMEFILEATTOPRINCIPALEPCT)
                {
                    // Used with loadPCTData's single-column query.
                    _NomeFileAttoPrincipale = (Row["NomeFileAttoPrincipale"] != DBNull.Value) ? Row["NomeFileAttoPrincipale"].ToString() : "";
                }
                else if (TipoAttuale == TipoDato.PRATICHE)
                {
                    //Aggiunto il codice pratica perchè per i file scaricati dal portale si aprono i relativi PCT in sola lettura basandosi sul campo Cognome
                    Oggetto = (Row["Oggetto"] != DBNull.Value) ? Row["Oggetto"].ToString() : "";
                    Cognome = (Row["Cognome"] != DBNull.Value) ? Row["Cognome"].ToString() : "";
                    CodPratica = (Row["CodPratica"] != DBNull.Value) ? (int)Row["CodPratica"] : 0;
                }
                else
                {
                    // General branch, for the party rows built by getSql TUTTIDISTINCT or
                    // getSqlPartiPratica; null text columns become empty strings.
                    Cognome = (Row["Cognome"] != DBNull.Value) ? Row["Cognome"].ToString() : "";
                    Nome = (Row["Nome"] != DBNull.Value) ? Row["Nome"].ToString() : "";
                    Indirizzo = (Row["Indirizzo"] != DBNull.Value) ? Row["Indirizzo"].ToString() : "";
                    Citta = (Row["Citta"] != DBNull.Value) ? Row["Citta"].ToString() : "";
                    Provincia = (Row["Provincia"] != DBNull.Value) ? Row["Provincia"].ToString() : "";
                    Cap = (Row["Cap"] != DBNull.Value) ? Row["Cap"].ToString() : "";
                    CodiceFiscale = (Row["CodiceFiscale"] != DBNull.Value) ? Row["CodiceFiscale"].ToString() : "";
                    PIva = (Row["PIva"] != DBNull.Value) ? Row["PIva"].ToString() : "";
                    Sesso = (Row["Sesso"] != DBNull.Value) ? Row["Sesso"].ToString() : "";
                    // A DataNascita value that can't be converted leaves the date null instead of
                    // stopping the read.
                    try
                    {
                        dataNascita = (Row["DataNascita"] == DBNull.Value) ? null : (DateTime?)Convert.ToDateTime(Row["DataNascita"]);
                    }
                    catch
                    {
                        dataNascita = null;
                    }

                    luogoNascita = (Row["LuogoNascita"] != DBNull.Value) ? Row["LuogoNascita"].ToString() : "";
                    provNascita = (Row["ProvinciaNascita"] != DBNull.Value) ? Row["ProvinciaNascita"].ToString() : "";
                    // Codes are unboxed as int, so these columns must hold 32-bit integers; null
                    // gives 0.
                    CodTipoUtente = (Row["CodTipoUtente"] != DBNull.Value) ? (int)Row["CodTipoUtente"] : 0;
                    CodUtente = (Row["CodUtente"] != DBNull.Value) ? (int)Row["CodUtente"] : 0;
                    // Posizione and PosProcessuale are read only when the query returned them:
                    // TUTTIDISTINCT gives Posizione but no PosProcessuale. A present but null
                    // column becomes an empty string, since DBNull prints as empty.
                    posizione = HasColumn(Row, "Posizione") ? Row["Posizione"].ToString() : "";
                    posProcessuale = HasColumn(Row, "PosProcessuale") ? Row["PosProcessuale"].ToString() : "";

                    // An absent or null IdNazioneResidenza (DBNull prints as an empty string)
                    // leaves Nazione null and IdNazione -1, so callers can tell a missing nation
                    // from 0.
                    if (HasColumn(Row, "IdNazioneResidenza") && !string.IsNullOrEmpty(Row["IdNazioneResidenza"].ToString()))
                    {
                        IdNazione = (int)Row["IdNazioneResidenza"];

                        // 0 is taken as ITALIA; other ids go through ComuniEStati.getComune, and
                        // an id it doesn't return gives a null name.
                        if (IdNazione == 0)
                        {
                            Nazione = "ITALIA";
                        }
                        else
                        {
                            Comune? c = ComuniEStati.getComune(IdNazione);
                            Nazione = (c.HasValue) ? c.Value.nome : null;
                        }
                    }
                    else
                    {
                        Nazione = null;
                        IdNazione = -1;
                    }

                    NaturaGiur = (Row["NaturaGiuridica"] != DBNull.Value) ? Row["NaturaGiuridica"].ToString() : "";
                }
                // True means the fields now hold a new row.
                return true;
            }
            else
            {
                // No more rows: the connection is closed here, so a loop on Read ends with the
                // connection already closed.
                Disconnect();
                return false;
            }
        }

        /// <summary>
        /// Scans the reader's schema table on each call for an exact, case-sensitive name match;
        /// used where the column set differs between the queries that reach Read.
        /// </summary>
        private bool HasColumn(OleDbDataReader Reader, string ColumnName)
        {
            foreach (DataRow ItmCol in Reader.GetSchemaTable().Rows)
                if (ItmCol["ColumnName"].ToString() == ColumnName)
                    return true;
            return false;
        }

        /// <summary>
        /// Only runs the query into Row; Read fills _NomeFileAttoPrincipale only if TipoAttuale is
        /// NOMEFILEATTOPRINCIPALEPCT, which the caller sets.
        /// </summary>
        public void loadPCTData(string idPCT)
        {
            Query("SELECT NomeFileAttoPrincipale FROM PCT WHERE IDPCT = " + idPCT);
        }

        /// <summary>
        /// Each getter returns what the last matching Read stored; before any Read, strings are
        /// null and numbers 0.
        /// </summary>
        public string getOggetto()
        {
            return Oggetto;
        }

        public int getCodPratica()
        {
            return CodPratica;
        }

        public double getValore()
        {
            return Valore;
        }
        public double? getContributoUnificato()
        {
            return ContributoUnificato;
        }

        public string getPIva()
        {
            return PIva;
        }

        public string getNome()
        {
            return Nome;
        }

        public string getCognome()
        {
            return Cognome;
        }

        public int getCodTipoUtente()
        {
            return CodTipoUtente;
        }
        public int getCodUtente()
        {
            return CodUtente;
        }
        public string getIndirizzo()
        {
            return Indirizzo;
        }
        public string getNazione()
        {
            return Nazione;
        }

        public string getNaturaGiuridica()
        {
            return NaturaGiur;
        }

        public string getCitta()
        {
            return Citta;
        }
        public string getCap()
        {
            return Cap;
        }
        public string getProvincia()
        {
            return Provincia;
        }
        public string getCodiceFiscale()
        {
            return CodiceFiscale;
        }

        public string getSesso()
        {
            return Sesso;
        }
        /// <summary>
        /// False unless the last VALORE read found ValoreIndeterminato set.
        /// </summary>
        public bool getIndeterminato()
        {
            return Indeterminato;
        }

        /// <summary>
        /// Null when the column was null or couldn't be converted to a date.
        /// </summary>
        public DateTime? getDataNascita()
        {
            return this.dataNascita;
        }
        public string getLuogoNascita()
        {
            return this.luogoNascita;
        }
        public string getProvNascita()
        {
            return this.provNascita;
        }
        public string getPosizione()
        {
            return this.posizione;
        }
        public string getPosProcessuale()
        {
            return this.posProcessuale;
        }
        public string getNomeFileAttoPrincipale()
        {
            return _NomeFileAttoPrincipale;
        }

        /// <summary>
        /// This flag and the next read the first PCT row for idPCT; a missing row or a null column
        /// counts as false, so only a stored true excludes.
        /// </summary>
        public static bool getFlagEscludiProcuraLiti(string idPCT)
        {
            DataTable dt = RiempiDataTable("SELECT ProcuraLitiEsclusa FROM PCT WHERE IDPCT = " + idPCT);
            return (dt.Rows.Count > 0 && dt.Rows[0]["ProcuraLitiEsclusa"] != DBNull.Value && (bool)dt.Rows[0]["ProcuraLitiEsclusa"]);
        }

        public static bool getFlagEscludiNir(string idPCT)
        {
            DataTable dt = RiempiDataTable("SELECT NirEsclusa FROM PCT WHERE IDPCT = " + idPCT);
            return (dt.Rows.Count > 0 && dt.Rows[0]["NirEsclusa"] != DBNull.Value && (bool)dt.Rows[0]["NirEsclusa"]);
        }

        /// <summary>
        /// NESSUNA comes back when the PCT row is missing or OpzioneNIR is null; otherwise the
        /// stored value is unboxed straight to TipoNIR, so the column must hold the enum's
        /// underlying type.
        /// </summary>
        public static TipoNIR getOpzioneNIR(string idPCT)
        {
            TipoNIR opzioneNir = TipoNIR.NESSUNA;
            DataTable dt = RiempiDataTable("SELECT OpzioneNIR FROM PCT WHERE IDPCT = " + idPCT);
            if (dt.Rows.Count > 0 && dt.Rows[0]["OpzioneNIR"] != DBNull.Value)
            {
                opzioneNir = (TipoNIR)dt.Rows[0]["OpzioneNIR"];
            }

            return opzioneNir;
        }
        /// <summary>
        /// Crea il collegamento tra uno dei partecipanti e il fascicolo
        /// </summary>
        /// <param name="TipologiaUtente">Tipo di utente selezionato</param>
        /// <param name="nCodPratica">Codice della pratica</param>
        /// <param name="nCodiceUtente">Codice utente della parte da collegare</param>
        public void execLinkParte(VariabiliGlobali.TipoUtente TipologiaUtente, int nCodPratica, int nCodiceUtente)
        {
            if (nCodiceUtente == 0)  //Se l'utente per cui bisogna creare il legame è 0 allora non proseguo
                return;
            else
            {
                //Viene effettuato un check per vedere se esiste giù una parte e un utente collegati (COLLEGAMENTO ISTANTANEO)
                string Query = "SELECT COUNT(*) FROM LinkParti WHERE CodPratica=" + nCodPratica + " AND CodUtente=" + nCodiceUtente;
                // Runs on the instance's open connection. An existing link for the same case and
                // user means nothing is inserted, so calling this twice adds only one row.
                OleDbCommand dbComando = new OleDbCommand(Query, Connessione);
                int IstanteEsistente = (int)dbComando.ExecuteScalar();
                dbComando.Dispose();

                if (IstanteEsistente == 0)
                {
                    int FlagIntestatario = 0;
                    // Only a client can become holder: a client linked to a case that has no
                    // LinkParti row with CodTipoUtente 2 and IntestatarioPratica 1 gets flag 1.
                    if (TipologiaUtente == VariabiliGlobali.TipoUtente.Cliente)
                    {
                        string QueryIntest = "SELECT COUNT(*) FROM LinkParti WHERE CodTipoUtente=2 AND IntestatarioPratica=1 AND CodPratica=" + nCodPratica;
                        OleDbCommand dbComandoIntest = new OleDbCommand(QueryIntest, Connessione);
                        int ConteggioIntestatario = (int)dbComandoIntest.ExecuteScalar();
                        dbComandoIntest.Dispose();

                        if (ConteggioIntestatario == 0)          //Se non ci sono intestatari allora questa parte viene messa come intestataria della pratica
                            FlagIntestatario = 1;
                    }

                    // Calls INSERTP_TBL_LinkParti with positional arguments: case, user, 0, the
                    // numeric TipologiaUtente, an empty string and the holder flag. Example: case
                    // 12, user 40, first client gives EXECUTE INSERTP_TBL_LinkParti 12, 40, 0,
                    // then the type number, '', 1.
                    Query = "EXECUTE INSERTP_TBL_LinkParti ";
                    Query = Query + nCodPratica + ", ";
                    Query = Query + nCodiceUtente + ", ";
                    Query = Query + 0 + ", ";
                    Query = Query + ((int)TipologiaUtente) + ", ";
                    Query = Query + "'', ";
                    Query = Query + FlagIntestatario;

                    OleDbCommand dbComandoLinkParti = new OleDbCommand(Query, Connessione);
                    dbComandoLinkParti.ExecuteNonQuery();
                    dbComandoLinkParti.Dispose();
                }
            }
        }

        /// <summary>
        /// Inserts or updates an address-book record, then links it to case nCodPratica and writes
        /// its id back into nCodUtente. With nCodUtente above 0, the record with that id is updated
        /// directly and no duplicate check runs; otherwise a duplicate is looked for by tax code,
        /// else by VAT number, and the user chooses what to do through a dialog.
        /// </summary>
        public void aggiungiPartecipanteDB(string sCognome, string sNome, string sIndirizzo, string sCitta, string sProvincia,
            string sCap, int? idNaz, string sCodiceFiscale, string sPartitaIva, VariabiliGlobali.TipoUtente TipologiaUtente, int nCodPratica, ref int nCodUtente, string sNaturaGiur)
        {
            string QueryCheckEsistenza = "";
            List<OleDbParameter> ParametriCheck = new List<OleDbParameter>();
            string QueryInsUPP = "";    //UPDATE-INSERT-PASSWORD
            OleDbCommand dbComando;                 //The Comand
            AzioneDb Azione = AzioneDb.INSERT;
            int IdEsistente = -1;           //Utilizzato nel caso in cui si aggiorna una parte indicando il codice Utente

            if (nCodUtente > 0)
            {
                Azione = AzioneDb.UPDATE;
                IdEsistente = nCodUtente;
            }
            else
            {
                // Example: a blank surname with a tax code passes; a blank surname and a blank tax
                // code stop here with a message, even if a VAT number is given.
                if (string.IsNullOrWhiteSpace(sCodiceFiscale) && string.IsNullOrWhiteSpace(sCognome))
                {
                    MessageBox.Show("Impossibile eseguire l'operazione, per introdurre un elemento in rubrica bisogna inserire il cognome/denominazione");
                    return;
                }

                bool CheckForSave = true;
                QueryCheckEsistenza = QueryCheckEsistenza + "SELECT CodUtente,Cognome,Nome,CodiceFiscale,PIva FROM AnagraficaUtente WHERE ";
                // The tax code comes first: when both codes are given, only CodiceFiscale is
                // matched.
                if (sCodiceFiscale != null && sCodiceFiscale != "")
                {
                    QueryCheckEsistenza = QueryCheckEsistenza + "(CodiceFiscale=@CodiceFiscale)";
                    ParametriCheck.Add(new OleDbParameter("@CodiceFiscale", sCodiceFiscale));
                    CheckForSave = false;
                }
                else if (sPartitaIva != null && sPartitaIva != "")
                {
                    QueryCheckEsistenza = QueryCheckEsistenza + "(PIva=@PIva)";
                    ParametriCheck.Add(new OleDbParameter("@PIva", sPartitaIva));
                    CheckForSave = false;
                }
                else
                {
                    // Neither code given: no duplicate check runs and a new record is inserted.
                    Azione = AzioneDb.INSERT;
                }
                if (CheckForSave == false)                                     //Questa Query verrà eseguita solo se CheckForSave è false, ovvero nel caso in cui è stato immesso il codice fiscale o la PIva
                {
                    Query(QueryCheckEsistenza, ParametriCheck);                            //Query per controllare se l'inserimento è da eseguire o se c'è già un utente nella rubrica con codice fiscale o piva inserito

                    // Only the first matching record is offered; its id is the one updated if the
                    // user picks UPDATE. Columns 2, 1 and 3 of the SELECT are Nome, Cognome and
                    // CodiceFiscale.
                    if (Row != null && Row.HasRows)                    //Ci sono delle corrispondenze quindi chiedo all'utente cosa fare da qui in avanti
                    {
                        Row.Read();
                        IdEsistente = Row.GetInt32(0);
                        frmScegliAzioneInserimentoParte FrmScegliAzioneParte = new frmScegliAzioneInserimentoParte(Row.GetString(2), Row.GetString(1), Row.GetString(3));
                        FrmScegliAzioneParte.ShowDialog();
                        // INSERT adds a second record despite the match; NESSUNA ends the method
                        // below with no write and no message.
                        switch (FrmScegliAzioneParte._azione)
                        {
                            case frmScegliAzioneInserimentoParte.AzioneDb.INSERT:
                                Azione = AzioneDb.INSERT;
                                break;
                            case frmScegliAzioneInserimentoParte.AzioneDb.UPDATE:
                                Azione = AzioneDb.UPDATE;
                                break;
                            case frmScegliAzioneInserimentoParte.AzioneDb.NESSUNA:
                                Azione = AzioneDb.NESSUNA;
                                break;
                            default:
                                break;
                        }
                    }
                    // Closes the check reader before the write runs on the same connection.
                    Row.Close();
                    Row.Dispose();
                }
            }

            // OLE DB binds these parameters by position, so the Add order below must follow the
            // placeholder order in the SQL, whatever the names.
            if (Azione == AzioneDb.INSERT)
            {
                //Fare la insert
                QueryInsUPP = "INSERT INTO AnagraficaUtente (Cognome,Nome,Indirizzo,Citta,Provincia,Cap,CodiceFiscale,PIva,CodTipoUtente,FlagPostale,IdNazioneResidenza,NaturaGiuridica) "
                + " VALUES (@Cognome,@Nome,@Indirizzo,@Citta,@Provincia,@Cap,@CodiceFiscale,@pIva,@CodTipoUtente,@FlagPostale,@IdNazione,@NaturaGiuridica) ";
                dbComando = new OleDbCommand(QueryInsUPP, Connessione);
                // Null optional fields are stored as empty strings, while Cognome and NaturaGiur
                // are passed as given. FlagPostale is always true on insert.
                dbComando.Parameters.Add(new OleDbParameter("@Cognome", sCognome));
                dbComando.Parameters.Add(new OleDbParameter("@Nome", sNome ?? ""));
                dbComando.Parameters.Add(new OleDbParameter("@Indirizzo", sIndirizzo ?? ""));
                dbComando.Parameters.Add(new OleDbParameter("@Citta", sCitta ?? ""));
                dbComando.Parameters.Add(new OleDbParameter("@Provincia", sProvincia ?? ""));
                dbComando.Parameters.Add(new OleDbParameter("@Cap", sCap ?? ""));
                dbComando.Parameters.Add(new OleDbParameter("@CodiceFiscale", sCodiceFiscale ?? ""));
                dbComando.Parameters.Add(new OleDbParameter("@pIva", sPartitaIva ?? ""));
                dbComando.Parameters.Add(new OleDbParameter("@CodTipoUtente", (int)TipologiaUtente));
                dbComando.Parameters.Add(new OleDbParameter("@FlagPostale", true));
                // A missing nation id is stored as NULL.
                if (idNaz.HasValue)
                    dbComando.Parameters.Add(new OleDbParameter("@IdNazione", idNaz));
                else
                    dbComando.Parameters.Add(new OleDbParameter("@IdNazione", DBNull.Value));
                dbComando.Parameters.Add(new OleDbParameter("@NaturaGiuridica", sNaturaGiur));
            }
            else if (Azione == AzioneDb.UPDATE)
            {
                // The update leaves CodTipoUtente and FlagPostale as they were; only the name,
                // codes, address, nation and legal-nature fields change.
                QueryInsUPP = "UPDATE AnagraficaUtente SET Cognome=@cognome, Nome=@nome, Indirizzo=@indirizzo, Citta=@città, Provincia=@provincia, Cap=@cap, CodiceFiscale=@codFiscale, PIva=@pIva, IdNazioneResidenza=@idNazione, NaturaGiuridica=@NaturaGiuridica"
                    + " WHERE CodUtente=@codUtente ";

                dbComando = new OleDbCommand(QueryInsUPP, Connessione);
                dbComando.Parameters.Add(new OleDbParameter("@cognome", sCognome));
                dbComando.Parameters.Add(new OleDbParameter("@nome", sNome ?? ""));
                dbComando.Parameters.Add(new OleDbParameter("@indirizzo", sIndirizzo ?? ""));
                dbComando.Parameters.Add(new OleDbParameter("@città", sCitta ?? ""));
                dbComando.Parameters.Add(new OleDbParameter("@provincia", sProvincia ?? ""));
                dbComando.Parameters.Add(new OleDbParameter("@cap", sCap ?? ""));
                dbComando.Parameters.Add(new OleDbParameter("@codFiscale", sCodiceFiscale ?? ""));
                dbComando.Parameters.Add(new OleDbParameter("@pIva", sPartitaIva ?? ""));
                if (idNaz.HasValue)
                    dbComando.Parameters.Add(new OleDbParameter("@idNazione", idNaz));
                else
                    dbComando.Parameters.Add(new OleDbParameter("idNazione", DBNull.Value));
                dbComando.Parameters.Add(new OleDbParameter("@NaturaGiuridica", sNaturaGiur));
                // The id goes last because the WHERE placeholder comes last in the SQL.
                dbComando.Parameters.Add(new OleDbParameter("@codUtente", IdEsistente));
            }
            else
                return;

            if (dbComando == null)
                MessageBox.Show("Impossibile eseguire l'operazione");
            else
                try
                {
                    //Eseguo il comando
                    dbComando.ExecuteNonQuery();

                    //Se l'utente è stato aggiunto alla rubrica posso procedere con il creare il collegamento nella tabella LinkParti
                    OleDbCommand cmdIdentity = new OleDbCommand("SELECT @@IDENTITY", Connessione);
                    // After an insert, @@IDENTITY is read on the same connection right after the
                    // write. After an update, the id of the edited contact is used. A non-zero
                    // value is used both as the id to link to the case and as the value written
                    // back through nCodUtente.
                    int newId = (Azione == AzioneDb.UPDATE) ? IdEsistente : (int)cmdIdentity.ExecuteScalar();
                    cmdIdentity.Dispose();

                    // A zero id links nothing and leaves nCodUtente unchanged.
                    if (newId != 0)
                    {
                        execLinkParte(TipologiaUtente, nCodPratica, newId);
                        nCodUtente = newId;
                    }
                }
                catch (Exception Err)
                {
                    // A database error is logged and the method returns without a confirmation
                    // message.
                    GestioneErrori.WriteLogError(Utilities.VarUtilities.LogType.PCT_Generici, Err, false);
                    return;
                }
                finally
                {
                    dbComando.Dispose();
                }

            // The message follows Azione; the case link made above has no message of its own.
            if (Azione == AzioneDb.UPDATE)
                MessageBox.Show("Il contatto in rubrica '" + sCognome + " " + sNome + "' è stato aggiornato correttamente", "OPERAZIONE COMPLETATA", MessageBoxButtons.OK, MessageBoxIcon.Information);
            else if (Azione == AzioneDb.INSERT)
                MessageBox.Show("Il contatto '" + sCognome + " " + sNome + "' è stata inserito correttamente nella rubrica", "OPERAZIONE COMPLETATA", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Reads the case holder through Pratica.CodTitolare. The three outputs start empty and
        /// stay empty for null fields or when the case has no holder.
        /// </summary>
        public void trovaIntestatarioPratica(int CodPratica, ref string Cognome, ref string Nome, ref string CodiceFiscale)
        {
            string Sql = "SELECT AnagraficaUtente.Cognome, AnagraficaUtente.Nome, AnagraficaUtente.CodiceFiscale FROM AnagraficaUtente"
                + " INNER JOIN Pratica ON AnagraficaUtente.CodUtente = Pratica.CodTitolare WHERE Pratica.CodPratica = " + CodPratica;
            Cognome = "";
            Nome = "";
            CodiceFiscale = "";
            Query(Sql);
            if (Row != null)
            {
                if (Row.Read())
                {
                    if (Row["Cognome"] != DBNull.Value)
                        Cognome = Row["Cognome"].ToString();
                    if (Row["Nome"] != DBNull.Value)
                        Nome = Row["Nome"].ToString();
                    if (Row["CodiceFiscale"] != DBNull.Value)
                        CodiceFiscale = Row["CodiceFiscale"].ToString();
                    Row.Close();
                    Row.Dispose();
                }
            }
        }

        /// <summary>
        /// Stores the signers' tax codes as one string joined with ';'. Example: two lawyers with
        /// codes AAA and BBB give "AAA;BBB", and an empty list stores an empty string.
        /// </summary>
        public static void SalvaFirmatariNelDB(int IdPct, List<Avvocato> Firmatari)
        {
            List<string> CodiciFiscaliFirmatari = new List<string>();
            foreach (Avvocato Avv in Firmatari)
            {
                CodiciFiscaliFirmatari.Add(Avv.CodiceFiscale);
            }

            List<OleDbParameter> Parametri = new List<OleDbParameter>();
            Parametri.Add(new OleDbParameter("@FirmatariAttoPrinc", string.Join(";", CodiciFiscaliFirmatari)));
            EseguiQuery("UPDATE PCT SET FirmatariAttoPrinc = @FirmatariAttoPrinc WHERE IdPct = " + IdPct, Parametri);
        }

        /// <summary>
        /// Reverse of SalvaFirmatariNelDB: marks each candidate lawyer as signer when its tax code
        /// is in the stored list. With no PCT row or an empty value, the flags are left as they
        /// were.
        /// </summary>
        public static void SelezionaFirmatariAttoPrincipale(int IdPct, List<Avvocato> PotenzialiFirmatari)
        {
            DataTable dt = RiempiDataTable("SELECT FirmatariAttoPrinc FROM PCT WHERE IdPct = " + IdPct);
            if (dt.Rows.Count > 0)
            {
                DataRow row = dt.Rows[0];
                if (!string.IsNullOrEmpty(row["FirmatariAttoPrinc"].ToString()))
                {
                    List<string> CodiciFisaliSelezionati = row["FirmatariAttoPrinc"].ToString().Split(';').ToList();
                    foreach (Avvocato Avv in PotenzialiFirmatari)
                    {
                        if (CodiciFisaliSelezionati.Contains(Avv.CodiceFiscale))
                        {
                            Avv.IsFirmatarioAttoPrinc = true;
                            // Removing the matched code means each stored code marks one lawyer
                            // only: with "AAA" stored and two candidates sharing AAA, the first is
                            // marked true and the second false.
                            CodiciFisaliSelezionati.Remove(Avv.CodiceFiscale);
                        }
                        else
                            Avv.IsFirmatarioAttoPrinc = false;
                    }
                }
            }
        }

        /// <summary>
        /// Same pattern as trovaIntestatarioPratica, keyed on the user code; the outputs are reset
        /// after the query, so they are empty when no row or null fields come back.
        /// </summary>
        public void trovaAvvocatoLoggato(int CodUtente, ref string Cognome, ref string Nome, ref string CodFiscale)
        {
            Query("SELECT Cognome, Nome, CodiceFiscale FROM AnagraficaUtente WHERE CodUtente = " + CodUtente);

            Cognome = "";
            Nome = "";
            CodFiscale = "";
            if (Row != null)
            {
                if (Row.Read())
                {
                    if (Row["Cognome"] != DBNull.Value)
                        Cognome = Row["Cognome"].ToString();
                    if (Row["Nome"] != DBNull.Value)
                        Nome = Row["Nome"].ToString();
                    if (Row["CodiceFiscale"] != DBNull.Value)
                        CodFiscale = Row["CodiceFiscale"].ToString();
                    Row.Close();
                    Row.Dispose();
                }
            }
        }

        /// <summary>
        /// Builds the Jet OLE DB connection string for instance connections from
        /// DatabasePathAgenda; an empty path throws, which Connect catches and logs.
        /// </summary>
        private static string GetConnectionString()
        {
            if (string.IsNullOrEmpty(DatabasePathAgenda))
            {
                throw new Exception("Errore nella connessione al database. Connection String non impostata.");
            }

            //Creo la stringa di connessione
            return "Provider=Microsoft.Jet.OLEDB.4.0; Data Source=" + DatabasePathAgenda + ";" + "Jet OLEDB:Database Password=<db-password>";
        }

        /// <summary>
        /// Creazione della connessione per le query
        /// </summary>
        private void Connect()
        {
            try
            {
                // A failure is logged and leaves Connessione null instead of throwing, so the
                // constructors still complete; queries run afterwards fail and are logged by
                // Query.
                Connessione = new OleDbConnection(GetConnectionString());
                Connessione.Open();
            }
            catch (Exception ex)
            {
                if (Connessione != null)
                    Connessione.Close();
                Connessione = null;
                GestioneErrori.WriteLogError(Utilities.VarUtilities.LogType.PCT_Generici, ex, true);
            }
        }

        private void Query(string Sql, List<OleDbParameter> Parametri = null)
        {
            try
            {
                // Replaces the shared command and reader. Errors are logged and leave Row null,
                // which Read treats as no rows.
                ComandoSql = new OleDbCommand(Sql, Connessione);
                if (ComandoSql != null)
                {
                    // The caller's parameters are attached in list order, which must follow the
                    // placeholders.
                    if (Parametri != null)
                        ComandoSql.Parameters.AddRange(Parametri.ToArray());
                    Row = ComandoSql.ExecuteReader();
                }
            }
            catch (Exception ex)
            {
                Row = null;
                GestioneErrori.WriteLogError(Utilities.VarUtilities.LogType.PCT_Generici, ex, true);
            }
        }

        public void Disconnect()
        {
            // Closes and disposes without clearing the field; a later Dispose sees the Closed
            // state and only clears it.
            if (Connessione != null)
            {
                Connessione.Close();
                Connessione.Dispose();
            }
        }

        /// <summary>
        /// Restituisce la query in base al tipo di dato ricercato
        /// </summary>
        private string getSql(TipoDato tipo, int CodPratica, TipoUtente tUtente = TipoUtente.ALL)
        {
            // VALORE and CONTRIBUTOUNIFICATO read only the active PraticaDati row (ATTIVO = 1);
            // TUTTIDISTINCT lists the whole address book with each contact's type description, and
            // tUtente AVVOCATO narrows it to types 3, 4, 5, 6 and 9.
            switch (tipo)
            {
                case TipoDato.VALORE:
                    return "SELECT Valore, ValoreIndeterminato FROM PraticaDati  WHERE CodPratica=" + CodPratica.ToString() + " AND ATTIVO = 1";
                case TipoDato.CONTRIBUTOUNIFICATO:
                    return "SELECT ContributoUnificato FROM PraticaDati WHERE CodPratica = " + CodPratica + " AND ATTIVO = 1";
                case TipoDato.TUTTIDISTINCT:
                    string filtroUser = "";
                    if (tUtente == TipoUtente.AVVOCATO)
                        filtroUser = "WHERE AnagraficaUtente.CodTipoUtente IN (3,4,5,6,9) ";
                    return "SELECT Cognome, Nome, Indirizzo, Citta, Provincia, Cap, CodiceFiscale, PIva, Sesso, DataNascita,LuogoNascita, ProvinciaNascita, AnagraficaUtente.CodTipoUtente, AnagraficaUtente.CodUtente, TipoUtente.Descrizione AS Posizione, IdNazioneResidenza, NaturaGiuridica FROM AnagraficaUtente LEFT JOIN TipoUtente ON AnagraficaUtente.CodTipoUtente = TipoUtente.CodTipoUtente " + filtroUser + " ORDER By Cognome, Nome, CodiceFiscale, PIva, TipoUtente.Descrizione";
                // Delegates with an empty name filter, so all parties of the case are listed,
                // narrowed only by tipoRicerca.
                case TipoDato.PARTI_PRATICA:
                    return getSqlPartiPratica("", CodPratica);
                // Other TipoDato values give the text ERROR, which the database rejects; Query
                // logs it and Read returns false at once.
                default:
                    return "ERROR";
            }
        }

        /// <summary>
        /// Restituisce la Sql per cercare una pratica
        /// </summary>
        private string getSqlPratiche(string Cognome, string Oggetto)
        {
            // Lists cases with their linked parties whose LinkParti.CodTipoUtente is 1, returning
            // Oggetto, Cognome and CodPratica for the PRATICHE branch of Read. A case linked to
            // several such parties appears once per party.
            string query = "SELECT Oggetto, Cognome, Pratica.CodPratica FROM Pratica, LinkParti, AnagraficaUtente WHERE Pratica.CodPratica = LinkParti.CodPratica AND LinkParti.CodUtente = AnagraficaUtente.CodUtente AND LinkParti.CodTipoUtente = 1";
            // An empty filter adds no condition. Quotes are doubled before going into the LIKE
            // pattern: D'Amico becomes '%D''Amico%'.
            if (Cognome != "")
                query += " AND Cognome LIKE '%" + (Cognome ?? "").Replace("'", "''") + "%'";
            if (Oggetto != "")
                query += " AND Oggetto LIKE '%" + (Oggetto ?? "").Replace("'", "''") + "%'";

            return query;
        }

        /// <summary>
        /// Restituisce la SQL delle parti di una pratica
        /// </summary>
        /// <param name="Filtro">Filtro di ricerca</param>
        /// <param name="CodPratica">Codice del Fascicolo</param>
        private string getSqlPartiPratica(string Filtro, int CodPratica)
        {
            string query;
            // Quotes are doubled so a name such as D'Amico stays inside the literal; a null filter
            // counts as empty.
            string FiltroSql = (Filtro ?? "").Replace("'", "''");
            // With a case code, parties come from LinkParti plus the case holder from
            // Pratica.CodTitolare, each with its procedural position; with 0, the whole address
            // book is searched and PosProcessuale is returned as an empty constant, so Read still
            // finds the column.
            if (CodPratica != 0)
            {
                // Example: Filtro "Rossi" gives (Cognome + ' ' + Nome) LIKE '%Rossi%', which
                // matches the text 'Rossi Mario' built from both columns.
                query = "SELECT Cognome, Nome, Indirizzo, Citta, Provincia, Cap, CodiceFiscale, PIva, Sesso, DataNascita,LuogoNascita, ProvinciaNascita, AnagraficaUtente.CodTipoUtente, AnagraficaUtente.CodUtente, TipoUtente.Descrizione As Posizione, PosizioneProcessuale.Descrizione AS PosProcessuale, IdNazioneResidenza, NaturaGiuridica"
                   + " FROM ((AnagraficaUtente LEFT JOIN LinkParti ON AnagraficaUtente.CodUtente = LinkParti.CodUtente) "
                   + "LEFT JOIN TipoUtente ON AnagraficaUtente.CodTipoUtente = TipoUtente.CodTipoUtente) "
                   + "LEFT JOIN PosizioneProcessuale ON LinkParti.CodPosizProcessuale = PosizioneProcessuale.CodPosizProcessuale "
                   + "WHERE  (LinkParti.CodPratica=" + CodPratica + " OR AnagraficaUtente.CodUtente IN (SELECT CodTitolare FROM Pratica WHERE CodPratica=" + CodPratica + "))  AND (Cognome + ' ' + Nome) LIKE '%" + FiltroSql + "%' ";

                // Same lawyer filter as in getSql, driven by the field set in the constructor.
                if (tipoRicerca == TipoUtente.AVVOCATO)
                    query += " AND AnagraficaUtente.CodTipoUtente IN (3,4,5,6,9) ";

                query += " ORDER By Cognome, Nome, CodiceFiscale, PIva, TipoUtente.Descrizione, PosizioneProcessuale.Descrizione";

            }
            else
            {
                query = "SELECT Cognome, Nome, Indirizzo, Citta, Provincia, Cap, CodiceFiscale, PIva, Sesso, DataNascita,LuogoNascita, ProvinciaNascita, AnagraficaUtente.CodTipoUtente, AnagraficaUtente.CodUtente, TipoUtente.Descrizione As Posizione, '' AS PosProcessuale, IdNazioneResidenza, NaturaGiuridica"
                   + " FROM (AnagraficaUtente LEFT JOIN TipoUtente ON AnagraficaUtente.CodTipoUtente = TipoUtente.CodTipoUtente) "
                   + "WHERE (Cognome + ' ' + Nome) LIKE '%" + FiltroSql + "%'";

                if (tipoRicerca == TipoUtente.AVVOCATO)
                    query += " AND AnagraficaUtente.CodTipoUtente IN (3,4,5,6,9) ";

                query += " ORDER By Cognome, Nome, CodiceFiscale, PIva, TipoUtente.Descrizione ";

            }
            return query;
        }

        /// <summary>
        /// Restituisce l'ufficio associato ad una pratica
        /// </summary>
        internal static UfficioGiudiziario GetUfficioFromPratica(long CodPratica)
        {
            // Takes CodForo from the first active ForoPratica row and resolves it through
            // UfficioGiudiziario.getFromID. Errors are logged and shown to the user; null comes
            // back when there is no active row with a CodForo, or on error.
            UfficioGiudiziario ufficio = null;
            try
            {
                string query = "SELECT CodForo FROM ForoPratica WHERE CodPratica = " + CodPratica + " AND ATTIVO = 1";
                DataTable dt = RiempiDataTable(query);
                if (dt.Rows.Count > 0 && dt.Rows[0]["CodForo"] != null && dt.Rows[0]["CodForo"] != DBNull.Value)
                {
                    ufficio = UfficioGiudiziario.getFromID((int)dt.Rows[0]["CodForo"]);
                }
            }
            catch (Exception ex)
            {
                GestioneErrori.WriteLogError(Utilities.VarUtilities.LogType.PCT_Generici, ex, false);
                MessageBox.Show("Si è verificato un errore durante la lettura del foro di una pratica.\n\nDettaglioErrore: " + ex.Message, "ERRORE", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            return ufficio;
        }

        internal static string GetDescrizioneAtto(int IdPct)
        {
            // Expects a PCT row for IdPct: with none, Rows[0] throws to the caller.
            return RiempiDataTable("SELECT DescrizioneAtto FROM Pct WHERE IdPct = " + IdPct).Rows[0]["DescrizioneAtto"].ToString();
        }

        #region Funzioni gestione Query
        /// <returns>Id del record appena inserito rispetto al campo autonumber</returns>
        internal static int EseguiQueryReturnId(string Query, List<OleDbParameter> Parametri = null)
        {
            // These wrappers go through DbUtils with VariabiliGlobali.strPathDatabaseAgenda, not
            // the instance connection, so they work without an instance.
            return DbUtils.EseguiQueryReturnId(VariabiliGlobali.strPathDatabaseAgenda, Query, Parametri);
        }

        internal static int EseguiQuery(string Query, List<OleDbParameter> Parametri = null)
        {
            return DbUtils.EseguiQuery(VariabiliGlobali.strPathDatabaseAgenda, Query, Parametri);
        }

        internal static DataTable RiempiDataTable(string Query, List<OleDbParameter> Parametri = null)
        {
            return DbUtils.RiempiDataTable(VariabiliGlobali.strPathDatabaseAgenda, Query, Parametri);
        }

        /// <summary>
        /// Restituisce l'ultimo numero ruolo del fascicolo, vuoto se la pratica non esiste o non c'è il numero ruolo
        /// </summary>
        private static DataRow GetNumeroRuoloSubProcedimento(string CodPratica)
        {
            // Only the first active ForoPratica row is used; null tells the two callers below to
            // return an empty string.
            DataTable dt = RiempiDataTable("SELECT NumeroRuolo, SubProcedimento FROM ForoPratica WHERE Attivo = 1 AND CodPratica = " + CodPratica);
            if (dt.Rows.Count > 0)
            {
                return dt.Rows[0];
            }
            else
                return null;
        }

        internal static string GetNumeroRuolo(string CodPratica)
        {
            DataRow dr = GetNumeroRuoloSubProcedimento(CodPratica);
            if (dr == null) return "";
            // A null NumeroRuolo also yields an empty string, since DBNull prints as empty.
            return dr["NumeroRuolo"].ToString();
        }

        internal static string GetSubProcedimento(string CodPratica)
        {
            DataRow dr = GetNumeroRuoloSubProcedimento(CodPratica);
            if (dr == null) return "";
            return dr["SubProcedimento"].ToString();
        }

        internal static List<string> getRigheFiltroAtti(string sezione)
        {
            // Each returned string is the Valore of one FiltroAtti row of the section, laid out as
            // the Filtro enum describes; a null section is matched as an empty string, and no rows
            // give an empty list.
            List<string> lExtraAssoluti = new List<string>();

            List<OleDbParameter> Parametri = new List<OleDbParameter>();
            Parametri.Add(new OleDbParameter("@Sezione", sezione ?? ""));
            DataTable dtSez = RiempiDataTable("SELECT Valore FROM FiltroAtti WHERE Sezione = @Sezione", Parametri);
            foreach (DataRow r in dtSez.Rows)
            {
                lExtraAssoluti.Add(r["Valore"].ToString());
            }

            return lExtraAssoluti;
        }

        /// <summary>
        /// Looks up the unified contribution for a category and act type. Null comes back when the
        /// value, act type or category is missing, when no row matches, or on a logged error. A row
        /// matches when Ruolo and Oggetto equal the arguments, when Ruolo equals and Oggetto is
        /// empty, or when Ruolo is empty and the case value falls in its range.
        /// </summary>
        public static decimal? getContributoUnificatoFromDB(string categoria, string tipoAtto, string valoreCausa, string ruolo, string oggetto)
        {

            decimal? result = null;

            if (string.IsNullOrEmpty(valoreCausa))
            {
                return null;
            }

            if (string.IsNullOrEmpty(tipoAtto))
            {
                return null;
            }

            if (string.IsNullOrEmpty(categoria))
            {
                return null;
            }

            // The dot becomes a comma before float.Parse, which reads the text with the current
            // culture: '1500.50' turns into '1500,50'. A value that can't be parsed throws here,
            // before the try block, so the exception reaches the caller.
            double valoreCausaDouble = float.Parse(valoreCausa.Replace('.', ','));
            // The ordering decides which row wins when several match, since the loop returns on
            // the first match; ValoreMin ascending puts lower brackets first.
            string queryRicerca = "SELECT Ruolo, Oggetto, ValoreMin, ValoreMax, Contributo FROM ContributoUnificato WHERE categoria = @categoria AND tipoAtto = @tipoAtto ORDER BY Oggetto DESC, Ruolo DESC, ValoreMin ASC";
            List<OleDbParameter> parametriRicerca = new List<OleDbParameter>();
            parametriRicerca.Add(new OleDbParameter("@categoria", categoria));
            parametriRicerca.Add(new OleDbParameter("@tipoAtto", tipoAtto));
            try
            {
                DataTable dtJolly = RiempiDataTable(queryRicerca, parametriRicerca);
                if (dtJolly.Rows.Count > 0)
                {
                    foreach (DataRow r in dtJolly.Rows)
                    {
                        string ruoloTemp = r["Ruolo"].ToString();
                        string oggettoTemp = r["Oggetto"].ToString();
                        // Empty bounds stay null, and a null bound makes the lifted comparisons
                        // below false.
                        double? ValoreMin = null;
                        if (!String.IsNullOrEmpty(r["ValoreMin"].ToString()))
                        {
                            ValoreMin = Convert.ToDouble(r["ValoreMin"].ToString());
                        }
                        double? ValoreMax = null;
                        if (!String.IsNullOrEmpty(r["ValoreMax"].ToString()))
                        {
                            ValoreMax = Convert.ToDouble(r["ValoreMax"].ToString());
                        }

                        // Text comparisons are exact and case-sensitive.
                        if (ruoloTemp.Equals(ruolo) && oggettoTemp.Equals(oggetto))
                        {
                            result = Convert.ToDecimal(r["Contributo"].ToString());
                            return result;
                        }
                        else if (ruoloTemp.Equals(ruolo) && string.IsNullOrEmpty(oggettoTemp))
                        {
                            result = Convert.ToDecimal(r["Contributo"].ToString());
                            return result;
                        }
                        else if (string.IsNullOrEmpty(ruoloTemp) && ((valoreCausaDouble >= ValoreMin && valoreCausaDouble <= ValoreMax) || ((string.IsNullOrEmpty(ValoreMax.ToString())) && (valoreCausaDouble >= ValoreMin))))
                        {
                            // Range example: case value 1500 matches a row with empty Ruolo,
                            // ValoreMin 1100 and ValoreMax 5200. It also matches a row with
                            // ValoreMin 1100 and no ValoreMax, since a null ValoreMax prints as an
                            // empty string and leaves the range open upward.
                            result = Convert.ToDecimal(r["Contributo"].ToString());
                            return result;
                        }

                    }
                }


            }
            catch (Exception ex)
            {
                GestioneErrori.WriteLogError(Utilities.VarUtilities.LogType.PCT_Generici, ex);
            }

            // Still null here when no row matched.
            return result;
        }

        public static bool SetMateriaCassazione(string CodMateria, long IdPCT)
        {
            // Both values are parameters bound by position: CodMateriaCassazione first, then
            // IdPCT, as in the SQL.
            string query = "UPDATE PCT SET CodMateriaCassazione = @CodMateriaCassazione WHERE IdPCT = @IdPCT";
            List<OleDbParameter> parms = new List<OleDbParameter>(2);
            // A blank code stores NULL; otherwise it must parse as a 16-bit integer, e.g. "12"
            // stores 12, and a non-numeric code throws from Convert.ToInt16 before the update
            // runs.
            parms.Add(new OleDbParameter("CodMateriaCassazione", !String.IsNullOrWhiteSpace(CodMateria) ? (object)Convert.ToInt16(CodMateria) : DBNull.Value));
            parms.Add(new OleDbParameter("IdPCT", IdPCT));
            return DbUtils.EseguiQueryOrGiveFalse(VariabiliGlobali.strPathDatabaseAgenda, query, parms);
        }

        public static short? GetMateriaCassazione(long IdPCT)
        {
            // Null when the PCT row is missing or the column is null.
            string query = "SELECT CodMateriaCassazione FROM PCT WHERE IdPCT = " + IdPCT;
            DataTable dt = DbUtils.RiempiDataTable(VariabiliGlobali.strPathDatabaseAgenda, query);
            if (dt.Rows.Count > 0 && dt.Rows[0]["CodMateriaCassazione"] != DBNull.Value)
            {
                return Convert.ToInt16(dt.Rows[0]["CodMateriaCassazione"]);
            }
            return null;
        }

        /// <summary>
        /// Skipped once the ConversioneOneTime_IdAllegatoPct setting reads true. For each active,
        /// not deleted attachment flagged IsIdRefPCT, it writes a new value from
        /// IdAllegato.GeneraNuovoIdRefXml in place of the text IdAllegatoTemp_ALE in the filing's
        /// data XML, and stores the same value in PctAllegati.
        /// </summary>
        public static void EseguiConversioneOneTime_IdAllegatoPct()
        {
            try
            {
                bool done = false;
                SettingsDB.GetParamConfig_Boolean(ref done, Utilities.VarUtilities.ParametriDB.ConversioneOneTime_IdAllegatoPct);
                if (!done)
                {
                    string query = "SELECT PctAllegati.IdPct, PctAllegati.ID, PCT.CodPratica, PCT.Path FROM PctAllegati LEFT JOIN PCT ON (PctAllegati.IdPct = PCT.IdPct) " +
                        " WHERE IsIdRefPCT = TRUE AND PctAllegati.Deleted = FALSE AND PctAllegati.Attivo = TRUE";
                    DataTable dt = DbUtils.RiempiDataTable(VariabiliGlobali.strPathDatabaseAgenda, query);
                    foreach (DataRow dr in dt.Rows)
                    {
                        string newXml = IdAllegato.GeneraNuovoIdRefXml();
                        string filepath = PCTLib.Comuni.GetAbsolutePathPCT(dr["Path"].ToString());
                        // The row is updated only when SostituisciStringaInDatiAttoXml returns
                        // true; a row whose file gave false keeps its flag, yet the setting below
                        // is still written.
                        if (PCTLib.Comuni.SostituisciStringaInDatiAttoXml(filepath, "IdAllegatoTemp_ALE", newXml))
                        {
                            // Clearing IsIdRefPCT removes the row from the query above, so a later
                            // run leaves it alone.
                            string query2 = "UPDATE PctAllegati SET IdRefXml = @IdRefXml, IsIdRefPCT = FALSE " +
                                " WHERE ID = " + dr["ID"].ToString();
                            List<OleDbParameter> Params = new List<OleDbParameter>();
                            Params.Add(new OleDbParameter("IdRefXml", newXml));
                            if (!DbUtils.EseguiQueryOrGiveFalse(VariabiliGlobali.strPathDatabaseAgenda, query2, Params))
                            {
                                // A false result stops the run before the setting is written, so
                                // the next call retries the rows still flagged.
                                return;
                            }
                        }
                    }
                    // Reached only when every update succeeded; an exception is logged and also
                    // leaves the setting unwritten.
                    SettingsDB.SetParamConfig(Utilities.VarUtilities.ParametriDB.ConversioneOneTime_IdAllegatoPct, true.ToString());
                }
            }
            catch (Exception ex)
            {
                GestioneErrori.WriteLogError(Utilities.VarUtilities.LogType.PCT_Generici, ex);
            }
        }
        #endregion
    }
}
