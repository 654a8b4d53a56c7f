/*
 * Represents one document of a practice, built from a row of the IndiceDocumenti query that also
 * joins the user's name and the reference codes of the document's practice and of the practice it
 * came from. GetDocumentiPratica and AggiungiAllegatiPolisweb each build a WHERE clause and pass
 * it to GetDocumentiPratica_Internal, which runs the shared SELECT and turns every row into an
 * instance. FiltraElencoDocumenti then narrows such a list for display. The other static helpers
 * insert index rows, copy files into the practice folder, and read, store or toggle the user's
 * default document section.
 */
namespace Utilities {
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.OleDb;
    using System.IO;
    using System.Linq;
    using System.Windows.Forms;

    using DevComponents.AdvTree;



    public class DocumentoPratica : DocumentoAgenda {
        // nome tabella su cui costruire le query
        public const string NomeTabellaPerQuery = "IndiceDocumenti";

        #region Proprietà e Campi

        public Int64 CodPratica { get; set; }
        public String RiferimentoInternoPratica { get; set; }

        public DocumentoAgenda.Sezione SezioneDocumenti {
            get; set;
        }

        public Int64? PraticaDiProvenienza_CodPratica { get; set; }
        public String PraticaDiProvenienza_RifInterno { get; set; }

        public bool IsCollegamento { get; set; }
        public Int64 CodUtente { get; set; }
        public String NominativoUtente { get; set; }
        public String IdDocumentoPolisweb { get; set; }
        public String IdAllegatoPolisweb { get; set; }
        public String AutorePw { get; set; }
        public String NomeFileOriginalePW { get; set; }
        public String VeroNomeFileOriginalePW { get; set; }

        #endregion Proprietà e Campi

        /// <summary>
        /// The Convert calls on CodPratica, TipoLink and CodUtente throw if those columns hold
        /// DBNull. The ToString calls turn DBNull into an empty string, so a missing joined name or
        /// reference becomes "".
        /// </summary>
        private DocumentoPratica(DataRow RigaDb)
            : base(RigaDb) {
                this.CodPratica = Convert.ToInt64( RigaDb["CodPratica"] );
                this.RiferimentoInternoPratica = RigaDb["RiferimentoInternoPratica"].ToString();

                // A document not derived from another practice keeps a null provenance code, and
                // the reference from the matching LEFT JOIN then reads as an empty string.
                this.PraticaDiProvenienza_CodPratica = RigaDb["PraticaDiProvenienza"] != DBNull.Value ? (Int64?)Convert.ToInt64(RigaDb["PraticaDiProvenienza"]) : null;
                this.PraticaDiProvenienza_RifInterno = RigaDb["RiferimentoPraticaDiProvenienza"].ToString();
                // SezioneDocumenti may be NULL in the table, and Convert.ToInt16 on DBNull throws,
                // so such rows fall back to Personali.
                this.SezioneDocumenti = RigaDb["SezioneDocumenti"] != DBNull.Value ? (DocumentoAgenda.Sezione)Convert.ToInt16( RigaDb["SezioneDocumenti"] ) : DocumentoAgenda.Sezione.Personali;

                // IsCollegamento is the negation of TipoLink, so a row whose TipoLink is false
                // counts as a link.
                this.IsCollegamento = !Convert.ToBoolean(RigaDb["TipoLink"]);
                this.CodUtente = Convert.ToInt64(RigaDb["CodUtente"]);
                this.NominativoUtente = RigaDb["NominativoUtente"].ToString();
                this.IdDocumentoPolisweb = RigaDb["IdDocumentoPolisweb"].ToString();
                this.IdAllegatoPolisweb = RigaDb["IdDAllegatoPolisweb"].ToString();
                this.AutorePw = RigaDb["AutorePw"].ToString();
                this.NomeFileOriginalePW = RigaDb["NomeFileOriginalePW"].ToString();
                this.VeroNomeFileOriginalePW = RigaDb["VeroNomeFileOriginalePW"].ToString();
                // The folder path is resolved without creating the folder and is combined with the
                // FileName set by the base constructor. The file itself may therefore be missing;
                // FiltraElencoDocumenti checks for it.
                this.FilePath = Path.Combine(Utilita.GetPathDocumentiPratica( CodPratica, false ), this.FileName);
        }


        /// <summary>
        /// Extends the given list in place with the stored attachments of its DocumentoPw entries.
        /// The practice code is read from the first element, so all entries are expected to share
        /// one practice. An empty list is left untouched.
        /// </summary>
        public static void AggiungiAllegatiPolisweb(List<DocumentoPratica> DocumentiAndAllegati) {
            if (DocumentiAndAllegati.Count > 0) {
                Int64 CodPratica = DocumentiAndAllegati.First().CodPratica;

                var IdDocumenti = new List<String>();
                String ClausolaWhere = "WHERE IndiceDocumenti.CodPratica = " + CodPratica;

                foreach (DocumentoPratica doc in DocumentiAndAllegati.Where(doc => (doc.Tipo == TipoDocumento.DocumentoPw))) {
                    // For ids A and O'B the clause gets IdDocumentoPolisweb = 'A' and
                    // IdDocumentoPolisweb = 'O''B'. Doubling the quote keeps the id inside the SQL
                    // literal.
                    IdDocumenti.Add( "IndiceDocumenti.IdDocumentoPolisweb = '" + doc.IdDocumentoPolisweb.Replace("'", "''") + "'" );
                }

                var AllegatiDb = new List<DocumentoPratica>();
                // The query runs only when at least one DocumentoPw entry exists. Without the
                // added conditions the clause would select every document of the practice.
                if (IdDocumenti.Count > 0) {
                    ClausolaWhere += " AND IndiceDocumenti.FlagPolisweb = 'Allegato' AND (";
                    ClausolaWhere += String.Join(" OR ", IdDocumenti) + ")";

                    // The clause has no section condition, so attachments from any section are
                    // returned.
                    AllegatiDb = GetDocumentiPratica_Internal( ClausolaWhere );
                }

                foreach (DocumentoPratica allegato in AllegatiDb) {
                    //verifico che non ci sia già il doc nella raccolta
                    if ( ! DocumentiAndAllegati.Any( doc => ( doc.IdDocumento == allegato.IdDocumento ) ) ) {
                        DocumentiAndAllegati.Add(allegato);
                    }
                }
            }
        }


        public static List<DocumentoPratica> GetDocumentiPratica(long CodPratica, DocumentoAgenda.Sezione SezioneDocumenti) {
            // With CodPratica 42, the clause is "WHERE IndiceDocumenti.CodPratica = 42 AND
            // (SezioneDocumenti IS NULL OR SezioneDocumenti = n)", where n is the section's Int16
            // value. Rows with a NULL section match every section requested; the constructor then
            // reads them as Personali.
            String ClausolaWhere = "WHERE IndiceDocumenti.CodPratica = " + CodPratica + " AND (SezioneDocumenti IS NULL OR SezioneDocumenti = " + ((Int16)SezioneDocumenti).ToString() + ") ";
            return GetDocumentiPratica_Internal(ClausolaWhere);
        }


        #region Query
        private static List<DocumentoPratica> GetDocumentiPratica_Internal( String ClausolaWhere ) {
            var Ritorno = new List<DocumentoPratica>();

            // The LEFT JOINs keep a document even when its user or either practice row is missing.
            // Pratica is joined twice: once for the source practice and once, aliased Pratica2,
            // for the document's own practice. ClausolaWhere is appended as is, so it must begin
            // with WHERE.
            String strSql = "SELECT " +
                                "IndiceDocumenti.*, (AnagraficaUtente.Cognome + ' ' + AnagraficaUtente.Nome) AS NominativoUtente, "+
                                "Pratica.RifInterno as RiferimentoPraticaDiProvenienza, "+
                                "Pratica2.RifInterno as RiferimentoInternoPratica " +
                            "FROM ((IndiceDocumenti " +
                            "LEFT JOIN AnagraficaUtente ON (IndiceDocumenti.CodUtente = AnagraficaUtente.CodUtente)) "+
                            "LEFT JOIN Pratica ON (IndiceDocumenti.PraticaDiProvenienza = Pratica.CodPratica)) "+
                            "LEFT JOIN Pratica as Pratica2 ON (IndiceDocumenti.CodPratica = Pratica2.CodPratica) "
                            + ClausolaWhere;

            // On any failure the error is logged and a warning is shown, and the rows built so far
            // are returned, possibly none. Callers cannot tell an error apart from a practice with
            // no documents.
            try {
                var tabella = DbUtils.RiempiDataTable(VariabiliGlobali.strPathDatabaseAgenda, strSql, null, false);

                foreach (DataRow riga in tabella.Rows) {
                    Ritorno.Add(new DocumentoPratica(riga));
                }
            } catch (Exception ex) {
                GestioneErrori.WriteLogError(VarUtilities.LogType.Database_Generico, ex, false);
                MessageBox.Show("Si è verificato un errore durante la lettura dal database dell'elenco documenti di una pratica.\nDettaglio errore: " + ex.Message, "Errore",
                                MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

            return Ritorno;
        }
        #endregion

        public static bool InsertIntoDb(long CodPratica, String Descrizione, DateTime Data, long CodUtenteRif, String FileName, bool DuplicatoInformatico, DocumentoAgenda.Sezione SezioneDocumenti, Int64? CodPraticaDiProvenienza = null) {
            var parametri = new List<OleDbParameter>(20);

            // The parameter list is passed by ref so the query builder can fill it. The extension
            // keeps its dot, for example "atto.pdf" gives ".pdf"; a name without an extension
            // gives "".
            String StrSql = DocumentoAgenda.GetQueryInsertIntoDb(ref parametri, CodPratica, Descrizione, Data, CodUtenteRif, FileName, Path.GetExtension(FileName), DuplicatoInformatico, SezioneDocumenti, CodPraticaDiProvenienza);

            return DbUtils.EseguiQueryOrGiveFalse(VariabiliGlobali.strPathDatabaseAgenda, StrSql, parametri, false, false);
        }

        /// <summary>
        /// The filters are chained lazily in the order below and run only once, at ToList.
        /// </summary>
        public static List<DocumentoPratica> FiltraElencoDocumenti(IEnumerable<DocumentoPratica> ElencoDocumentiOriginale, DocumentoAgenda.FiltroDocumenti Filtro, bool MostraAllegatiPolisweb, List<OpenFileDialogFast.TipoFile> TipiDiFileConsentiti = null) {
            IEnumerable<DocumentoPratica> DocumentiDaMostrare = ElencoDocumentiOriginale;

            // Any other filter value keeps both duplicates and originals.
            if (Filtro == FiltroDocumenti.SoloDuplicati) {
                DocumentiDaMostrare = DocumentiDaMostrare.Where(doc => doc.DuplicatoInformatico);
            } else if (Filtro == FiltroDocumenti.SoloOriginali) {
                DocumentiDaMostrare = DocumentiDaMostrare.Where(doc => !doc.DuplicatoInformatico);
            }

            if (!MostraAllegatiPolisweb) {
                DocumentiDaMostrare = DocumentiDaMostrare.Where(doc => (doc.Tipo != TipoDocumento.AllegatoPw ));
            }

            // A null list means every file type is allowed.
            if (TipiDiFileConsentiti == null) {
                TipiDiFileConsentiti = new List<OpenFileDialogFast.TipoFile> { OpenFileDialogFast.TipoFile.TuttiIfile };
            }

            bool ConsentitoQualsiasiTipo = TipiDiFileConsentiti.Contains(OpenFileDialogFast.TipoFile.TuttiIfile);

            // The extension check is skipped whenever TuttiIfile is in the list, even if other
            // types are listed too.
            if ( ! ConsentitoQualsiasiTipo ) {
                DocumentiDaMostrare = DocumentiDaMostrare.Where(doc => OpenFileDialogFast.IsEstensioneConsentita(TipiDiFileConsentiti, doc.EstensioneFile));
            }

            // filtro in ultimo per i file che esistono
            DocumentiDaMostrare = DocumentiDaMostrare.Where(doc => File.Exists(doc.FilePath));

            // Because the chain runs here, File.Exists is called only for documents that passed
            // every earlier filter.
            return DocumentiDaMostrare.ToList();
        }

        public static List<DocumentoPratica> Converti(List<DocumentoAgenda> ElementiDaConvertire) {
            var risultato = new List<DocumentoPratica>(ElementiDaConvertire.Count);

            // Elements that are not DocumentoPratica are dropped and the order is kept. The
            // capacity is sized for the whole input.
            foreach (DocumentoAgenda Element in ElementiDaConvertire.Where(elem => elem is DocumentoPratica)) {
                risultato.Add(Element as DocumentoPratica);
            }

            return risultato;
        }

        public static List<DocumentoPratica> GetDocumentiCheckkati(AdvTree AlberoDocumenti) {
            // The generic helper collects the checked tree nodes' documents, and Converti keeps
            // only the practice ones.
            return Converti(GetDocumentiCheckkati_Generic(AlberoDocumenti));
        }

        public static string GetPathFolderDocumentiPratica(Int64 CodPratica, bool CreateFolderIfNotExists) {
            return Utilita.GetPathDocumentiPratica(CodPratica, CreateFolderIfNotExists);
        }

        public static DocumentoAgenda.Sezione GetSezioneDocumentiDefault()
        {
            // The setting is stored per logged-in user. A blank value gives Personali. Any other
            // value is parsed as Int16, which throws on non-numeric text, and the cast to the enum
            // does not check that the value is a defined section.
            String Valore = SettingsDB.GetParamConfig(VarUtilities.ParametriDB.SezioneDocumentiDefault, VariabiliGlobali.CodUtenteLoggato);
            if (String.IsNullOrWhiteSpace(Valore))
                return DocumentoAgenda.Sezione.Personali;

            return (DocumentoAgenda.Sezione)Convert.ToInt16(Valore);
        }

        public static bool SetSezioneDocumentiDefault(DocumentoAgenda.Sezione DaAprireDiDefault)
        {
            // The section is stored as its Int16 text, the same form GetSezioneDocumentiDefault
            // parses back.
            return SettingsDB.SetParamConfig(VarUtilities.ParametriDB.SezioneDocumentiDefault, ((Int16) DaAprireDiDefault).ToString(), VariabiliGlobali.CodUtenteLoggato);
        }


        public static DocumentoAgenda.Sezione GetSezioneDocumentiOpposta(DocumentoAgenda.Sezione SezioneAttuale)
        {
            // Only Personali and ProvenientiDalPolisweb can be toggled; any other section throws.
            if (SezioneAttuale != DocumentoAgenda.Sezione.Personali &&
                SezioneAttuale != DocumentoAgenda.Sezione.ProvenientiDalPolisweb)
                throw new Exception("GetSezioneDocumentiOpposta: Tipologia di sezione non prevista!!!");
            
            return ( (SezioneAttuale == DocumentoAgenda.Sezione.Personali) ? 
                DocumentoAgenda.Sezione.ProvenientiDalPolisweb : 
                DocumentoAgenda.Sezione.Personali );
        }

        public static string AllegaFile(Int64 codicePratica, string nomeFile)
        {
            // The practice folder is created if needed. GetNomeFileNonEsistente picks a name not
            // yet used there, so existing files are not overwritten.
            string cartella = GetPathFolderDocumentiPratica(codicePratica, true);
            string nuovoNome = Utilita.GetNomeFileNonEsistente(cartella, Path.GetFileName(nomeFile));
            string nuovoFullName = Path.Combine(cartella, nuovoNome);

            if (File.Exists(nuovoFullName)) {
                // non dovrebbe mai entrare in questo If
                return "";
            }

            try {
                // On success the method returns only the new file name inside the folder, not the
                // full path. Any copy or attribute error returns "".
                File.Copy(nomeFile, nuovoFullName);
                var fileInfo = new FileInfo(nuovoFullName);
                // Clearing read-only lets a copy of a read-only source be edited or deleted later.
                fileInfo.IsReadOnly = false;
            } catch (Exception) {
                return "";
            }

            return nuovoNome;
        }
    }
}
