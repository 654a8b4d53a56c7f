using System;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Data.OleDb;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace Utilities
{
    /// <summary>
    /// Base for user and case documents; holds the columns common to both index tables and the
    /// shared copy, insert, delete and tree logic.
    /// </summary>
    public class DocumentoAgenda
    {
        #region "Enumerati"
        /// <summary>
        /// Values are stored as Int16 in the SezioneDocumenti column, so reordering members changes
        /// what existing rows mean.
        /// </summary>
        public enum Sezione : short { Personali, ProvenientiDalPolisweb }
        public enum TipoDocumento { DocumentoPw, AllegatoPw, NonPolisweb }
        /// <summary>
        /// These strings are written into FlagPolisweb and matched case-insensitively by ParseTipo;
        /// changing them breaks reading of stored rows.
        /// </summary>
        public const string FLAGPW_DOCUMENTO = "Documento";
        public const string FLAGPW_ALLEGATO = "Allegato";
        public enum FiltroDocumenti { Tutti, SoloDuplicati, SoloOriginali }
        public enum AlberoDocumenti_TipoColonna { Data, Descrizione, NomeFile, DuplicatoInformatico, Responsabile, AutorePW }
        #endregion

        #region "Colonne database e proprietà relative"
        public long IdDocumento { get; set; }
        public string Descrizione { get; set; }
        public DateTime Data { get; set; }
        public string FileName { get; set; }
        public string FilePath { get; set; }
        public string EstensioneFile { get; set; }
        public TipoDocumento Tipo { get; set; }
        public bool DuplicatoInformatico { get; set; }
        #endregion

        #region "Costruttori/Inizializzazioni/Parsing" 
        /// <summary>
        /// Expects the columns Id_Documento, Descrizione, Data, File, FlagPolisweb and OriginalePW;
        /// a DBNull in Data or OriginalePW makes the Convert calls throw.
        /// </summary>
        internal DocumentoAgenda(DataRow RigaDb)
        {
            IdDocumento = Convert.ToInt64(RigaDb["Id_Documento"]);
            Descrizione = RigaDb["Descrizione"].ToString();
            Data = Convert.ToDateTime(RigaDb["Data"]);
            FileName = RigaDb["File"].ToString();
            // Extension without the dot, e.g. "atto.pdf" gives "pdf"; a name without extension
            // gives an empty string.
            EstensioneFile = Path.GetExtension(FileName).Replace(".", "");
            Tipo = ParseTipo(RigaDb["FlagPolisweb"].ToString());
            DuplicatoInformatico = Convert.ToBoolean(RigaDb["OriginalePW"]);

            // Registers the icon for this extension when the object is built so the tree can show
            // it later.
            Utilita.AggiungiIconaImageList(EstensioneFile);
        }

        /// <summary>
        /// Anything other than the two flags, including an empty string, is treated as a non-court
        /// document.
        /// </summary>
        public TipoDocumento ParseTipo(string TipoFile)
        {
            if (TipoFile.EqualsIgnoreCase(FLAGPW_ALLEGATO))
                return TipoDocumento.AllegatoPw;
            else if (TipoFile.EqualsIgnoreCase(FLAGPW_DOCUMENTO))
                return TipoDocumento.DocumentoPw;
            else
                return TipoDocumento.NonPolisweb;
        }
        #endregion

        #region "Metodi"
        /// <summary>
        /// Confronta l'elenco dei documenti attuali ad una pratica con quelli specificati,
        /// copia in deep copy quelli specificati che non sono già presenti nella destinazione specificata o li sovrascrive
        /// </summary>
        /// <param name="CodPraticaProvenienza">Il codice della pratica di provenienza dei documenti (null se i documenti non provengono da una pratica, ad esempio dalle "Prese in carico"</param>
        /// <param name="CodPraticaDestinazione">La pratica su cui copiare i documenti</param>
        /// <param name="DocumentiDaCopiare">L'elenco dei documenti da copiare</param>
        /// <param name="SezioneInCuiCopiarli">Se il documento deve essere spostato nella sezione normale dei documenti o in quella dei documenti derivati da pw</param>
        /// <returns></returns>
        public static bool CopiaInSezione(long? CodPraticaProvenienza, List<DocumentoAgenda> DocumentiDaCopiare, long CodPraticaDestinazione, Sezione SezioneInCuiCopiarli)
        {
            //Controlli: se almeno un documento deve essere copiato, altrimenti ritorna true automaticamente, per ottimizzazione
            if (DocumentiDaCopiare.Count > 0)
            {
                //se si sta copiando verso la sezione dei documenti polisweb, controlla se un documento è già stato copiato (controlla con IdDocumento per i Documento e IdDAllegato per gli allegati)
                if (SezioneInCuiCopiarli == Sezione.ProvenientiDalPolisweb)
                {
                    // Collects the selected documents judged already copied; they are compared to
                    // the whole selection count below.
                    List<DocumentoAgenda> DocumentiGiaInserititiNellaPraticaDaPw = new List<DocumentoAgenda>();
                    // Only documents already in the court section of the destination are
                    // candidates for duplicates.
                    List<DocumentoPratica> documentiGiaPresentiNellaPraticaDestinazione = DocumentoPratica.GetDocumentiPratica(CodPraticaDestinazione, SezioneInCuiCopiarli);
                    //mi tengo solo quelli di provenienza DALLO STESSO PRECEDENTE di cui si sta cercando di copiare gli oggetti/allegati (perchè se provengono da un narra diverso, sicuramente non è un duplicato, e il check darebbe risultato errato)
                    documentiGiaPresentiNellaPraticaDestinazione = documentiGiaPresentiNellaPraticaDestinazione.Where(doc => doc.PraticaDiProvenienza_CodPratica == CodPraticaProvenienza).ToList();

                    // With no earlier documents from the same source, every selected document is
                    // copied without asking.
                    if (documentiGiaPresentiNellaPraticaDestinazione.Count > 0)
                    {
                        //di seguito cerca se ci sono duplicati
                        foreach (DocumentoPratica DaCopiare in DocumentiDaCopiare.Where(doc => doc is DocumentoPratica))
                        {
                            //Se il documento da copiare è un Documento Polisweb, e se questo è già presente nella pratica con medesimo id (e prelevato sempre DALLO STESSO NARRA) lo rimuove dalla lista da passare al metodo per la copia
                            if (DaCopiare.Tipo == TipoDocumento.DocumentoPw && documentiGiaPresentiNellaPraticaDestinazione.Any(doc => doc.Tipo == DaCopiare.Tipo && doc.IdDocumentoPolisweb.EqualsIgnoreCase(DaCopiare.IdDocumentoPolisweb)))
                                DocumentiGiaInserititiNellaPraticaDaPw.Add(DaCopiare);
                            //Se il documento da copiare è un allegato Polisweb, e se questo è già presente nella pratica con medesimo id (e prelevato sempre DALLO STESSO NARRA) lo rimuove dalla lista da passare al metodo per la copia
                            else if (DaCopiare.Tipo == TipoDocumento.AllegatoPw && documentiGiaPresentiNellaPraticaDestinazione.Any(doc => doc.Tipo == DaCopiare.Tipo && doc.IdDocumentoPolisweb.EqualsIgnoreCase(DaCopiare.IdDocumentoPolisweb) && doc.IdAllegatoPolisweb.EqualsIgnoreCase(DaCopiare.IdAllegatoPolisweb)))
                                DocumentiGiaInserititiNellaPraticaDaPw.Add(DaCopiare);
                        }

                        //se ci sono doppioni avverte l'utente, se sono tutti doppioni blocca l'operazione, altimenti chiede conferma di proseguire
                        if (DocumentiGiaInserititiNellaPraticaDaPw.Count > 0)
                        {
                            // Counts are comparable only because each selected document is added
                            // at most once in the loop above.
                            if (DocumentiGiaInserititiNellaPraticaDaPw.Count == DocumentiDaCopiare.Count) //se sono tutti doppioni, blocca l'operazione
                            {
                                // Returning false with nothing copied signals to the caller that
                                // the operation was stopped.
                                MessageBox.Show("Tutti i documenti selezionati sono già stati copiati in precedenza nella pratica di destinazione.", "AVVISO", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                // Stops before any file is touched, so the destination is
                                // unchanged.
                                return false;
                            }
                            else //se solo alcuni sono doppioni, avverte l'utente ma chiede conferma per proseguire
                            {
                                // One duplicate out of one selected reads "Il", one out of several
                                // reads "Un", two or more use the plural.
                                string intestazioneAvviso = DocumentiGiaInserititiNellaPraticaDaPw.Count > 1 ? "Alcuni documenti selezionati sono già stati copiati" :
                                    (DocumentiDaCopiare.Count == 1 ? "Il" : "Un") + " documento selezionato è già stato copiato"; //se i documenti sono tanti in totale allora usa plurale, altrimenti se è un elemento usa il singolare, altrimenti se ce ne sonpo in totale 2 usa il singolare
                                // Lists the file names of the duplicates so the user can see which
                                // will be skipped.
                                string elencoDoppioni = Environment.NewLine + Environment.NewLine + (DocumentiGiaInserititiNellaPraticaDaPw.Count > 1 ? "Nomi dei file già copiati: " : "Nome del file già copiato: ") + Environment.NewLine + string.Join(Environment.NewLine, DocumentiGiaInserititiNellaPraticaDaPw.Select(doc => doc.FileName));
                                // Cancel aborts before any copy; OK continues with only the new
                                // documents.
                                if (MessageBox.Show(intestazioneAvviso + " in precedenza nella pratica di destinazione." + Environment.NewLine + "Si desidera proseguire copiando solo i documenti che non sono ancora presenti nella pratica di destinazione?" + elencoDoppioni,
                                    "AVVISO", MessageBoxButtons.OKCancel, MessageBoxIcon.Information) == DialogResult.Cancel)
                                    return false;

                                //se l'utente ha deciso di proseguire comunque, elimina i doppioni dalla lista prima della copia
                                foreach (DocumentoPratica DaRimuovere in DocumentiGiaInserititiNellaPraticaDaPw)
                                    DocumentiDaCopiare.RemoveAll(doc => doc.IdDocumento == DaRimuovere.IdDocumento);
                            }
                        }
                    }
                }

                //ciclo di copia (la logica viene effettuata in cima al metodo)
                string localPath = Utilita.GetPathDocumentiPratica(CodPraticaDestinazione, true);
                // Names already in the destination folder, used to pick a name that does not
                // overwrite an existing file.
                List<string> FileGiaPresent = Utilita.GetNomiFileInCartella(localPath);
                // Documents are copied one by one; a failure midway leaves the earlier ones copied
                // and recorded.
                foreach (DocumentoAgenda Documento in DocumentiDaCopiare)
                {
                    //se il nome file già è presente nella cartella, genera un nome univoco per rendere univoco il nome del file, altrimenti lo userà uguale all'originale
                    string newFileName = Utilita.GetNomeFileNonEsistente(FileGiaPresent, Documento.FileName);
                    // Full target path for both the copy and, on failure, the cleanup below.
                    string newPercorso = Path.Combine(localPath, newFileName);

                    //di seguito copia fisicamente il documento
                    File.Copy(Documento.FilePath, newPercorso, true);

                    //Ora crea la query per inserire a database l'oggetto, variamente a seconda del tipo di oggetto da inserire e della "sezione di destinazione"
                    List<OleDbParameter> listaParametri = new List<OleDbParameter>();
                    // Stays empty if the document is neither subtype, and the insert below then
                    // runs with an empty query.
                    string queryInsert = "";
                    // Copying within the same case records no source case, so the tooltip does not
                    // point a document back to its own case.
                    long? CodPraticaDiProvenienza = CodPraticaProvenienza != CodPraticaDestinazione ? CodPraticaProvenienza : null; //se i documenti provengono dalla stessa pratica lascia vuoto, altrimenti indica la prtica di origine
                    // The personal section only holds non-court documents, so the flag is reset
                    // there and kept in the court section.
                    TipoDocumento tipologiaDocNelNuovoRecord = SezioneInCuiCopiarli == Sezione.Personali ? TipoDocumento.NonPolisweb : Documento.Tipo; //se si sta copiando nella sezione normale dei documenti, il tipo documento non può che essere "NonPolisweb", altrimenti userà lo stesso tipo del documento da copiare
                    // Case documents carry the court fields across; user documents have none, so
                    // those go in as defaults.
                    if (Documento is DocumentoPratica)
                    {
                        var docPratica = Documento as DocumentoPratica;
                        queryInsert = GetQueryInsertIntoDb(ref listaParametri, CodPraticaDestinazione, docPratica.Descrizione, docPratica.Data, docPratica.CodUtente, newFileName, docPratica.EstensioneFile,
                            docPratica.DuplicatoInformatico, SezioneInCuiCopiarli, CodPraticaDiProvenienza, AutorePw: docPratica.AutorePw, NomeFileOriginalePW: docPratica.NomeFileOriginalePW, VeroNomeFileOriginalePW: docPratica.VeroNomeFileOriginalePW,
                            TipologiaDocumento: tipologiaDocNelNuovoRecord, IdDocumentoPolisweb: docPratica.IdDocumentoPolisweb, IdDAllegatoPolisweb: docPratica.IdAllegatoPolisweb);
                    }
                    else if (Documento is DocumentoUtente)
                    {
                        var docUtente = Documento as DocumentoUtente;
                        queryInsert = GetQueryInsertIntoDb(ref listaParametri, CodPraticaDestinazione, docUtente.Descrizione, docUtente.Data, docUtente.CodUtenteProprietario, newFileName, docUtente.EstensioneFile,
                            docUtente.DuplicatoInformatico, SezioneInCuiCopiarli, CodPraticaDiProvenienza, TipologiaDocumento: tipologiaDocNelNuovoRecord);
                    }

                    //di seguito esegue la query di insert
                    if (!DbUtils.EseguiQueryOrGiveFalse(VariabiliGlobali.strPathDatabaseAgenda, queryInsert, listaParametri))
                    {
                        // Removes the file just copied so no file stays on disk without its index
                        // record.
                        Utilita.DeleteFile(newPercorso, false, true, VarUtilities.LogType.Generico);
                        // Earlier documents in the loop are not rolled back.
                        return false;
                    }
                }
            }
            // An empty selection also ends up here and counts as success.
            return true;
        }

        /// <summary>
        /// Ritorna la stringa di query per l'insert di un nuovo documento nell'agenda (all'interno della sezione Documenti)
        /// </summary>
        /// <param name="ListaParametri">La lista di parametri per la query da eseguire con DbUtils.EseguiQueryOrGiveFalse() che il metodo svuoterà all'inizio e riempirà di nuovo</param>
        /// <returns></returns>
        public static string GetQueryInsertIntoDb(ref List<OleDbParameter> ListaParametri, long CodPratica, string Descrizione, DateTime Data, long CodUtenteRif, string FileName, string Estensione,
            bool DuplicatoInformatico, Sezione SezioneDocumenti, long? CodPraticaDiProvenienza = null, long? CodUtenteProprietario = null, string AutorePw = "", string NomeFileOriginalePW = "", string VeroNomeFileOriginalePW = "", TipoDocumento TipologiaDocumento = TipoDocumento.NonPolisweb,
            string IdDocumentoPolisweb = "", string IdDAllegatoPolisweb = "", DateTime? DataOraImportPw = null)
        {
            // Case code zero selects the user table and its reduced column set.
            bool Utente = CodPratica == DocumentoUtente.CodPraticaVUOTO;

            //controllo di validità per check già nel metodo per evitare errori crasici successivi
            if (Utente && CodUtenteProprietario == null) throw new Exception("CodPratica e Codutente vuoti nel metodo GetQueryInsertIntoDb!");

            // The list is rebuilt from scratch; OLE DB binds parameters by position, so the order
            // added must match the VALUES order.
            ListaParametri.Clear();
            // The column list is finished in one of the two branches below so columns and
            // placeholders stay aligned.
            string queryInsert = "INSERT INTO " + (Utente ? DocumentoUtente.NomeTabellaPerQuery : "IndiceDocumenti") + " (Descrizione, Data, File, EstensioneFile, OriginalePW, FlagPolisweb ";

            // The description is truncated to 255 characters to fit the column.
            ListaParametri.Add(new OleDbParameter("Descrizione", Descrizione.Truncate(255)));
            ListaParametri.Add(new OleDbParameter("Data", Data));
            ListaParametri.Add(new OleDbParameter("File", FileName));
            ListaParametri.Add(new OleDbParameter("EstensioneFile", Estensione));
            // The flag passed as DuplicatoInformatico is stored in the OriginalePW column, which
            // the constructor reads back into the same property.
            ListaParametri.Add(new OleDbParameter("OriginalePw", DuplicatoInformatico));
            ListaParametri.Add(new OleDbParameter("FlagPolisweb", GetFlagPolisweb(TipologiaDocumento)));
            if (Utente)
            {
                // Null is already excluded above for user documents, so this branch always gets a
                // value here.
                ListaParametri.Add(new OleDbParameter("CodUtenteProprietario", (CodUtenteProprietario == null ? (object)DBNull.Value : (long)CodUtenteProprietario)));
                queryInsert += ", CodUtenteProprietario ) VALUES (@Descrizione, @Data, @File, @EstensioneFile, @OriginalePW, @FlagPolisweb , @CodUtenteProprietario )";
            }
            else
            {
                ListaParametri.Add(new OleDbParameter("CodPratica", CodPratica));
                ListaParametri.Add(new OleDbParameter("CodUtente", (CodUtenteRif)));
                // Stored as the integer value of the enum.
                ListaParametri.Add(new OleDbParameter("TipoLink", (int)Utilita.TipoLink.Attivita)); //1 = link effettivo
                // Personali is 0 and ProvenientiDalPolisweb is 1.
                ListaParametri.Add(new OleDbParameter("SezioneDocumenti", Convert.ToInt16(SezioneDocumenti))); //0 per documenti personali, 1 per documenti di provenienza dal polisweb
                // Left empty when the document was not copied from another case.
                ListaParametri.Add(new OleDbParameter("PraticaDiProvenienza", CodPraticaDiProvenienza == null ? (object)DBNull.Value : (long)CodPraticaDiProvenienza));
                ListaParametri.Add(new OleDbParameter("AutorePW", AutorePw));
                ListaParametri.Add(new OleDbParameter("NomeFileOriginalePW", NomeFileOriginalePW));
                ListaParametri.Add(new OleDbParameter("VeroNomeFileOriginalePW", VeroNomeFileOriginalePW));
                ListaParametri.Add(new OleDbParameter("IdDocumentoPolisweb", IdDocumentoPolisweb));
                ListaParametri.Add(new OleDbParameter("IdDAllegatoPolisweb", IdDAllegatoPolisweb));
                // Import moment split into two columns: e.g. 14 March 10:30 gives date 14 March at
                // 00:00 and time 10:30.
                ListaParametri.Add(new OleDbParameter("DataImportPW", DataOraImportPw == null ? (object)DBNull.Value : ((DateTime)DataOraImportPw).Date)); //DataOraImportPw
                ListaParametri.Add(new OleDbParameter("OraImportPW", DataOraImportPw == null ? (object)DBNull.Value : ((DateTime)DataOraImportPw).TimeOfDay)); //DataOraImportPw

                // Eighteen placeholders, in the same order as the parameters added above.
                queryInsert += ", CodPratica, CodUtente, TipoLink, SezioneDocumenti, PraticaDiProvenienza, AutorePW, NomeFileOriginalePW, VeroNomeFileOriginalePW, IdDocumentoPolisweb, IdDAllegatoPolisweb, DataImportPW, OraImportPW ) VALUES (@Descrizione, @Data, @File, @EstensioneFile, @OriginalePW, @FlagPolisweb , @CodPratica, @CodUtente, @TipoLink, @SezioneDocumenti, @PraticaDiProvenienza, @AutorePW, @NomeFileOriginalePW, @VeroNomeFileOriginalePW, @IdDocumentoPolisweb, @IdDAllegatoPolisweb, @DataImportPW, @OraImportPW )";
            }

            return queryInsert;
        }

        /// <summary>
        /// Inverse of ParseTipo; NonPolisweb is stored as an empty string.
        /// </summary>
        public static string GetFlagPolisweb(TipoDocumento Tipologia)
        {
            if (Tipologia == TipoDocumento.AllegatoPw)
                return FLAGPW_ALLEGATO;
            else if (Tipologia == TipoDocumento.DocumentoPw)
                return FLAGPW_DOCUMENTO;
            else
                return "";
        }

        /// <summary>
        /// Restituisce l'elenco dei documenti pratica convertiti in una lista di DocumentoAgenda
        /// </summary>
        public static List<DocumentoAgenda> Converti(List<DocumentoPratica> ElementiDaConvertire)
        {
            // Upcast only; every element is kept.
            List<DocumentoAgenda> ListaConvertita = new List<DocumentoAgenda>(ElementiDaConvertire.Count);
            foreach (DocumentoPratica elem in ElementiDaConvertire)
                ListaConvertita.Add(elem as DocumentoAgenda);
            return ListaConvertita;
        }
        /// <summary>
        /// Restituisce l'elenco dei documenti utente convertiti in una lista di DocumentoAgenda
        /// </summary>
        public static List<DocumentoAgenda> Converti(List<DocumentoUtente> ElementiDaConvertire)
        {
            List<DocumentoAgenda> ListaConvertita = new List<DocumentoAgenda>(ElementiDaConvertire.Count);
            foreach (DocumentoUtente elem in ElementiDaConvertire)
                ListaConvertita.Add(elem as DocumentoAgenda);
            return ListaConvertita;
        }
        #endregion

        #region "Metodi"
        /// <summary>
        /// Elimina il documento specificato dal database e dalla cartella di storage
        /// </summary>
        /// <param name="DocumentoDaEliminare">L'oggetto DocumentoPratica da eliminare</param>
        /// <returns></returns>
        public static bool EliminaDocumento(DocumentoAgenda DocumentoDaEliminare)
        {
            // Wraps the single document so there is only one deletion path.
            return EliminaDocumenti(new List<DocumentoAgenda>() { DocumentoDaEliminare });
        }

        /// <summary>
        /// Elimina i documenti specificati dal database e dalla cartella di storage
        /// </summary>
        /// <param name="DocumentiDaEliminare">L'elenco degli oggetti DocumentoPratica da eliminare</param>
        /// <returns></returns>
        public static bool EliminaDocumenti(List<DocumentoAgenda> DocumentiDaEliminare)
        {
            //procede a fare il ciclo descritto sul metodo sopra per tutti gli elementi specificati
            foreach (DocumentoAgenda documento in DocumentiDaEliminare)
            {
                //elimina prima il file, se non riesce ad eliminare il file ritorna subito false
                //questa cosa va bene comunque perchè se non trova il file allora rimuove il record righe sotto (evita jam file "fantasma" se ci sono problemi di sync strani)
                if (!Utilita.DeleteFile(documento.FilePath, true, true, VarUtilities.LogType.Generico))
                    return false;

                // The document's type decides the table; anything not a case document is looked up
                // in the user table.
                string nomeTabella = (documento is DocumentoPratica) ? "IndiceDocumenti" : DocumentoUtente.NomeTabellaPerQuery;
                // Deletes by Id_Documento only, which is enough because each table has its own
                // ids.
                string qDel = "DELETE FROM " + nomeTabella + " WHERE Id_Documento = " + documento.IdDocumento.ToString();
                // Stops at the first failure; documents before it are already deleted from disk
                // and database.
                if (!DbUtils.EseguiQueryOrGiveFalse(VariabiliGlobali.strPathDatabaseAgenda, qDel))
                    return false;
            }
            // An empty list deletes nothing and returns true.
            return true;
        }

        /// <summary>
        /// Carica nel listview la lista di documenti specificati
        /// </summary>
        /// <param name="AlberoDocumenti">Il treelist dove caricare i documenti</param>
        /// <param name="DocumentiPadre">I documenti specificati</param>
        /// <param name="ElencoAllegatiPw">L'elenco degli allegati di tutta la pratica. Verranno filtrati quelli che caricano i documenti specificati</param>
        /// <param name="MostraAllegati">Vero per far caricare gli allegati sotto ai rispettivi documenti ai quali sono collegati</param>
        /// <param name="ColonneAlbero">L'elenco delle colonne da mostrare</param>
        public static void CaricaAlberoDocumenti(DevComponents.AdvTree.AdvTree AlberoDocumenti, List<DocumentoAgenda> DocumentiPadre, List<DocumentoPratica> ElencoAllegatiPw, bool MostraAllegati, List<AlberoDocumenti_TipoColonna> ColonneAlbero, bool MostraCheckBoxSuiNodi)
        {
            // The tree is rebuilt from scratch on every call.
            AlberoDocumenti.Nodes.Clear();
            #region "Elenco documenti e associa allegati"
            //Riempimento listview per pratica normale (senza filtro)
            foreach (DocumentoAgenda Documento in DocumentiPadre)
            {
                //crea il nodo e lo aggiunge all'albero
                DevComponents.AdvTree.Node nodoCorrente = AlberoDocumenti_CreaNodo(Documento, ElencoAllegatiPw, MostraAllegati, ColonneAlbero, MostraCheckBoxSuiNodi);
                // Null checks are defensive: AlberoDocumenti_CreaNodo always returns a node in the
                // shown code.
                if (nodoCorrente != null) //se il nodo non è null lo aggiunge all'albero
                    AlberoDocumenti.Nodes.Add(nodoCorrente);
            }
            #endregion

            #region "Mostra gli allegati"
            //aggiunge nel treelist anche gli allegati che non fanno riferimento ad un documento specifico
            foreach (DocumentoPratica Allegato in ElencoAllegatiPw)
            {
                //se non esiste alcun documento Polisweb con IdDocumentoPolisweb uguale a quello dell'allegato in questione, lo mostra come nodo principale
                if (!DocumentiPadre.Any(doc => doc is DocumentoPratica && doc.Tipo == TipoDocumento.DocumentoPw && (doc as DocumentoPratica).IdDocumentoPolisweb.EqualsIgnoreCase(Allegato.IdDocumentoPolisweb)))
                {
                    // Orphan attachments are shown at root level with no children of their own.
                    DevComponents.AdvTree.Node nodoCorrente = AlberoDocumenti_CreaNodo(Allegato, new List<DocumentoPratica>(), false, ColonneAlbero, MostraCheckBoxSuiNodi);
                    // With MostraAllegati false, every attachment has no parent node and lands
                    // here at root level.
                    if (nodoCorrente != null) //se il nodo non è null lo aggiunge all'albero
                        AlberoDocumenti.Nodes.Add(nodoCorrente);
                }
            }
            #endregion
        }
        /// <summary>
        /// Builds one node; for a court document with MostraAllegati set, its matching attachments
        /// are added as children.
        /// </summary>
        public static DevComponents.AdvTree.Node AlberoDocumenti_CreaNodo(DocumentoAgenda Documento, List<DocumentoPratica> AllegatiPw, bool MostraAllegati, List<AlberoDocumenti_TipoColonna> Colonne, bool CheckBoxSuiNodi)
        {
            // Uses the icon registered in the constructor for this extension.
            Image ImmagineIcona = Utilita.GetIconaSmallByExtension(Documento.EstensioneFile);

            // Index of the column that gets the icon; stays 0 when no file name column is shown.
            int ColonnaIcona = 0;

            //Riempe elenco colonne da mostrare
            List<string> ElementiDaMostrare = new List<string>(7);
            // Cells follow the order of Colonne, so the caller's column headers must use the same
            // order.
            for (int i = 0; i < Colonne.Count; i++)
            {
                AlberoDocumenti_TipoColonna colonna = Colonne[i];
                switch (colonna)
                {
                    // For user documents no cell is added, so following cells shift left by one
                    // column.
                    case AlberoDocumenti_TipoColonna.AutorePW:
                        if (Documento is DocumentoPratica) //solo pratiche
                            ElementiDaMostrare.Add((Documento as DocumentoPratica).AutorePw);
                        break;
                    case AlberoDocumenti_TipoColonna.Data:
                        // Date shown as day/month/year, e.g. 05/03/2024.
                        ElementiDaMostrare.Add(Documento.Data.ToString("dd/MM/yyyy"));
                        break;
                    case AlberoDocumenti_TipoColonna.Descrizione:
                        ElementiDaMostrare.Add(Documento.Descrizione);
                        break;
                    case AlberoDocumenti_TipoColonna.DuplicatoInformatico:
                        ElementiDaMostrare.Add(Utilita.FormattaBooleanToSiNo(Documento.DuplicatoInformatico));
                        break;
                    case AlberoDocumenti_TipoColonna.NomeFile:
                        ElementiDaMostrare.Add(Documento.FileName);
                        // The icon follows the file name column wherever it is placed.
                        ColonnaIcona = i;
                        break;
                    // Skipped for user documents, with the same shift as AutorePW.
                    case AlberoDocumenti_TipoColonna.Responsabile:
                        if (Documento is DocumentoPratica) //solo pratiche
                            ElementiDaMostrare.Add((Documento as DocumentoPratica).NominativoUtente);
                        break;
                }
            }

            // ElementiDaMostrare can hold fewer cells than Colonne for user documents.
            DevComponents.AdvTree.Node nodoCorrente = TreeAdv.CreaNodo(ElementiDaMostrare, true, ImmagineIcona, ColonnaIcona);
            if (CheckBoxSuiNodi)
                nodoCorrente.CheckBoxVisible = true;

            #region "Mostra gli allegati"
            //Di seguito parte di codice per inserire gli allegati che appartengono al documento padre solo se il documento (per forza Polisweb) è di tipo "Originale"
            if (MostraAllegati && Documento is DocumentoPratica && (Documento as DocumentoPratica).Tipo == TipoDocumento.DocumentoPw)
            {
                //recupera gli allegati corrispondenti per idpolisweb tra quelli da caricare
                List<DocumentoPratica> ElencoAllegatiPadre = (from allegato in AllegatiPw
                                                              where allegato.IdDocumentoPolisweb.EqualsIgnoreCase((Documento as DocumentoPratica).IdDocumentoPolisweb)
                                                              select allegato).ToList();
                // Attachments are matched by IdDocumentoPolisweb, case-insensitive.
                foreach (DocumentoPratica allegato in ElencoAllegatiPadre)
                {
                    // Null attachment list is never read because MostraAllegati is false.
                    DevComponents.AdvTree.Node nodoAllegato = AlberoDocumenti_CreaNodo(allegato, null, false, Colonne, CheckBoxSuiNodi);
                    if (nodoAllegato != null) //se il nodo non è null lo aggiunge all'albero
                        nodoCorrente.Nodes.Add(nodoAllegato);
                }
                // Expanded so attachments are visible without clicking.
                nodoCorrente.Expanded = true;
            }
            #endregion

            // The document is kept on the node; double click and the checked-document lookup read
            // it back from here.
            nodoCorrente.DataKey = Documento;

            //aggiunge anche il tooltip
            string TooltipText = Documento.FileName;
            // Source case is added only when one was recorded.
            if (Documento is DocumentoPratica && !string.IsNullOrWhiteSpace((Documento as DocumentoPratica).PraticaDiProvenienza_RifInterno))
                TooltipText += Environment.NewLine + "Pratica di provenienza: " + (Documento as DocumentoPratica).PraticaDiProvenienza_RifInterno;
            nodoCorrente.TooltipSet(TooltipText);
            return nodoCorrente;
        }

        public static void AlberoDocumenti_NodeDoubleClick(object sender, DevComponents.AdvTree.TreeNodeMouseEventArgs e)
        {
            // Nodes without a document, such as ones built elsewhere, are ignored.
            if (e.Node != null && e.Node.DataKey != null)
            {
                DocumentoAgenda doc = e.Node.DataKey as DocumentoAgenda;
                // A missing file is ignored silently instead of raising an error.
                if (File.Exists(doc.FilePath)) Utilita.ApriFile(doc.FilePath, true, false, VarUtilities.LogType.Generico);
            }
        }
        #endregion

        #region "Metodi alternativi per dynamic"
        /// <summary>
        /// Metodo che restituisce i documenti checcati nell'albero specificato (lo strongly typing verrà fatto in un metodo pubblico applico all'interno delle classe effettive DocumentoUtente e DocumentoPratica)
        /// </summary>
        internal static List<DocumentoAgenda> GetDocumentiCheckkati_Generic(DevComponents.AdvTree.AdvTree AlberoDocumenti)
        {
            // Checked nodes without a DocumentoAgenda DataKey add a null entry.
            List<DocumentoAgenda> DocumentiSelezionati = new List<DocumentoAgenda>();
            // Includes checked attachment child nodes as well as root nodes, as returned by
            // GetNodiChecckati.
            foreach (DevComponents.AdvTree.Node NodoCheccato in TreeAdv.GetNodiChecckati(AlberoDocumenti))
                DocumentiSelezionati.Add(NodoCheccato.DataKey as DocumentoAgenda);
            return DocumentiSelezionati;
        }
        #endregion

    }
}
