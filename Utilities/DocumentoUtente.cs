using System;
using System.Data;
using System.Collections.Generic;
using System.Linq;
using System.Data.OleDb;
using System.IO;
using System.Windows.Forms;
using System.Data.Common;

namespace Utilities
{
    /// <summary>
    /// Classe che rappresenta un singolo documento "generico" dell'agenda attività
    /// </summary>
    public class DocumentoUtente : DocumentoAgenda
    {
        /// <summary>
        /// Table name shared by the SELECT in GetDocumentiUtente, the INSERT built in
        /// GetQueryInsertIntoDb and the DELETE in EliminaDocumenti, so renaming it changes all
        /// three.
        /// </summary>
        public const string NomeTabellaPerQuery = "IndiceDocumentiUtente";
        /// <summary>
        /// A CodPratica of zero is what GetQueryInsertIntoDb reads as "user document" and routes to
        /// the user table; a real case must never have code zero.
        /// </summary>
        public const long CodPraticaVUOTO = 0, CodUtenteRifVUOTO = 0;

        #region "Colonne database e proprietà relative"
        public long CodUtenteProprietario { get; set; }
        public string NominativoUtenteProprietario { get; set; }
        #endregion

        #region "Costruttori/Inizializzazioni
        /// <summary>
        /// Costruttore che crea un documento utente a partire da una riga di datatable
        /// </summary>
        /// <param name="RigaDb">DataRow presa dalla tabella "IndiceDocumentiUtente"</param>
        private DocumentoUtente(DataRow RigaDb) : base(RigaDb)
        {
            // The row must come from a query exposing CodUtenteProprietario and the
            // NominativoUtenteProprietario alias, as the SELECT in GetDocumentiUtente does; a
            // plain table read would throw here.
            CodUtenteProprietario = Convert.ToInt64(RigaDb["CodUtenteProprietario"]);
            NominativoUtenteProprietario = RigaDb["NominativoUtenteProprietario"].ToString();
            // The folder is not created here (false), so FilePath can point to a folder that does
            // not exist yet; opening and deleting check for the file later.
            FilePath = Path.Combine(GetPathFolderDocumentiUtente(CodUtenteProprietario, false), FileName);
        }

        /// <summary>
        /// Inserisce il record del documento all'interno del database
        /// </summary>
        /// <returns></returns>
        public static bool InsertIntoDb(string Descrizione, DateTime Data, long CodUtenteProprietario, string FileName, bool DuplicatoInformatico)
        {
            // Filled by GetQueryInsertIntoDb, which clears the list first, so it must be passed by
            // ref and not reused across calls.
            List<OleDbParameter> listaParametri = new List<OleDbParameter>();
            //di seguito uso il metodo apposito presente nella classe DocumentoAgenda per creare la query di insert giusta
            string queryInsert = DocumentoAgenda.GetQueryInsertIntoDb(ref listaParametri, CodPraticaVUOTO, Descrizione, Data, CodUtenteRifVUOTO, FileName, Path.GetExtension(FileName), DuplicatoInformatico, DocumentoAgenda.Sezione.Personali, CodUtenteProprietario: CodUtenteProprietario);
            //di seguito eseguo la query che ho appena ottenuto dal metodo
            return DbUtils.EseguiQueryOrGiveFalse(VariabiliGlobali.strPathDatabaseAgenda, queryInsert, listaParametri, false, false);
        }

        /// <summary>
        /// Elimina i documenti utente inseriti all'interno del database e quelli all'interno della cartella di storage
        /// </summary>
        /// <param name="CodUtenteProprietario"></param>
        /// <returns></returns>
        public static bool EliminaDocumentiUtente(long CodUtenteProprietario)
        {
            //se il documento è riuscito ad essere eliminato formalmente dal database, procedo ad eliminare il file vero e proprio
            //se si andava prima ad eliminare il file (cosa ancora peggiore) e fallisce si rischia di bloccare la cancellazione di un documento
            string qDel = "DELETE * FROM IndiceDocumentiUtente WHERE CodUtenteProprietario = " + CodUtenteProprietario.ToString();
            // The index rows are deleted before the folder so that a failed folder removal leaves
            // orphan files rather than records pointing to missing files.
            if (!DbUtils.EseguiQueryOrGiveFalse(VariabiliGlobali.strPathDatabaseAgenda, qDel))
                return false;

            //di seguito elimino l'intera cartella di storage dei documenti per l'utente selezionato
            string localFilePath = GetPathFolderDocumentiUtente(CodUtenteProprietario, true);
            // The folder is requested with creation on, so a user with no folder gets an empty one
            // created just before it is removed.
            return Utilita.DeleteDirectory(localFilePath, true, true, VarUtilities.LogType.Generico);
        }
        #endregion

        #region "Metodi"
        /// <summary>
        /// Restituisce la path della cartella dove vanno messi i docuementi dell'utente specificato
        /// </summary>
        /// <param name="CodUtenteProprietario">Il codice dell'utente a cui si riferiscono i documenti</param>
        /// <param name="CreateFolderIfNotExists">Se true, crea la cartella se non è presente</param>
        /// <returns></returns>
        public static string GetPathFolderDocumentiUtente(long CodUtenteProprietario, bool CreateFolderIfNotExists)
        {
            // One subfolder per owner, named by the user code, e.g. user 42 maps to
            // strPathDocumentiUtente\42.
            string localFilePath = Path.Combine(VariabiliGlobali.strPathDocumentiUtente, CodUtenteProprietario.ToString());
            if (CreateFolderIfNotExists && !Directory.Exists(localFilePath))
                Directory.CreateDirectory(localFilePath);
            return localFilePath;
        }

        /// <summary>
        /// Restituisce l'elenco dei documenti generici dell'utente tramite il suo id dal database agenda
        /// </summary>
        /// <param name="CodUtenteProprietario">Il codice dell'utente di cui restituire i documenti</param>
        /// <returns></returns>
        public static List<DocumentoUtente> GetDocumentiUtente(long CodUtenteProprietario)
        {
            // Wraps the single code in a list so there is only one query path.
            return GetDocumentiUtente(new List<long>() { CodUtenteProprietario });
        }

        /// <summary>
        /// Restituisce l'elenco dei documenti generici degli utenti specificati tramite il loro id dal database agenda
        /// </summary>
        /// <param name="CodiciUtenteProprietari">La lista contenente i codici degli utenti di cui restituire i documenti</param>
        /// <returns></returns>
        public static List<DocumentoUtente> GetDocumentiUtente(List<long> CodiciUtenteProprietari)
        {
            List<DocumentoUtente> ListaDocumentiUtente = new List<DocumentoUtente>();
            // Codes are concatenated into the IN list; an empty list gives "IN ()", which the
            // database rejects, and the catch below turns that into an empty result plus a message
            // box.
            string query = "SELECT " + NomeTabellaPerQuery + ".*, (AnagraficaUtente.Cognome + ' ' + AnagraficaUtente.Nome) AS NominativoUtenteProprietario" +
                           " FROM " + NomeTabellaPerQuery +
                           " LEFT JOIN AnagraficaUtente ON (" + NomeTabellaPerQuery + ".CodUtenteProprietario = AnagraficaUtente.CodUtente)" +
                           " WHERE CodUtenteProprietario IN (" + string.Join(",", CodiciUtenteProprietari) + ")";
            // On any read error the partial list built so far is returned, not null, so callers
            // can always iterate.
            try
            {
                DataTable dtDocumenti = DbUtils.RiempiDataTable(VariabiliGlobali.strPathDatabaseAgenda, query);
                foreach (DataRow riga in dtDocumenti.Rows)
                    ListaDocumentiUtente.Add(new DocumentoUtente(riga));
            }
            catch (Exception ex)
            {
                // Logged and shown to the user, never rethrown; callers cannot tell a failure from
                // a user with no documents.
                GestioneErrori.WriteLogError(VarUtilities.LogType.Database_Generico, ex);
                MessageBox.Show("Si è verificato un errore durante la lettura dal database dell'elenco documenti di una pratica." +
                            "\nDettaglio errore: " + ex.Message, "Errore", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

            // Rows use the LEFT JOIN, so a missing user record still yields the document with a
            // blank owner name.
            return ListaDocumentiUtente;
        }

        /// <summary>
        /// Keeps only the elements that really are DocumentoUtente and drops case documents
        /// silently, so the result can be shorter than the input.
        /// </summary>
        public static List<DocumentoUtente> Converti(List<DocumentoAgenda> ElementiDaConvertire)
        {
            // Capacity is the input count only as an upper bound after filtering.
            List<DocumentoUtente> ListaConvertita = new List<DocumentoUtente>(ElementiDaConvertire.Count);
            foreach (DocumentoAgenda elem in ElementiDaConvertire.Where(elem => elem is DocumentoUtente))
                ListaConvertita.Add(elem as DocumentoUtente);
            return ListaConvertita;
        }

        /// <summary>
        /// Metodo che restituisce i documenti checcati nell'albero specificato (lo strongly typing dipende dal tipo Datakey da rwstituire)
        /// </summary>
        public static List<DocumentoUtente> GetDocumentiCheckkati(DevComponents.AdvTree.AdvTree AlberoDocumenti)
        {
            // Nodes whose DataKey is a case document are dropped by Converti.
            return Converti(GetDocumentiCheckkati_Generic(AlberoDocumenti));
        }
        #endregion
    }
}
