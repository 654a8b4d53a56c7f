/*
 * Represents one attachment of a PEC notification, built from a row of the NotificazioniAllegati
 * table and tied to its parent NotificazionePEC. Static helpers find or remove attachments in an
 * in-memory list or load a single row by notification and attachment ID. Instance methods update
 * one column at a time by ID, compute SHA-256 and MD5 hashes of whichever file is relevant (the
 * signed one when signing is required), and delete the attachment from disk and database. Deletion
 * also detaches the attachment from the parent notification, so the notification's Relazione,
 * Procura or Allegati list stays in step with the table.
 */
using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.IO;
using System.Windows.Forms;
using BrightIdeasSoftware;
using DevComponents.DotNetBar;


namespace Utilities
{
    public class AllegatoNotificazione : AllegatoEmail
    {
        public enum TipoAllegato
        {
            Relazione = 0,
            Generico = 1,
            ProcuraLiti = 2
        }

        public enum TipoFileAllegato
        {
            NonSpecificato = 0,
            NativoDigitale = 1,
            Immagine = 2,
            Documento = 3,
            DuplicatoInformatico = 4
        }

        public NotificazionePEC Notificazione;
        public long ID;
        public DateTime DataInserimento;
        public string Descrizione;
        public TipoFileAllegato TipoFile;
        public TipoAllegato Tipologia;
        public string ImprontaSha256;
        public string ImprontaMD5;

        /// <summary>
        /// Maps each file kind to the Italian label shown to the user; a value outside the five
        /// enum members throws instead of returning a label.
        /// </summary>
        static internal string GetNomeTipoAllegato(TipoFileAllegato Tipo)
        {
            switch (Tipo)
            {
                case TipoFileAllegato.NonSpecificato:
                    return "[Non specificato]";

                case TipoFileAllegato.Documento:
                    return "Copia informatica da fascicolo";

                case TipoFileAllegato.Immagine:
                    return "Scansione documento cartaceo";

                case TipoFileAllegato.NativoDigitale:
                    return "Originale informatico";

                case TipoFileAllegato.DuplicatoInformatico:
                    return "Duplicato informatico da fascicolo";

                default:
                    throw new Exception("GetNomeTipoAllegato: tipo non riconosciuto");
            }
        }

        #region COSTRUTTORI, CREAZIONE, MODIFICA, ELIMINAZIONE ALLEGATO

        // INIZIALIZZAZIONE dall'allegato contenuto nel DB
        public AllegatoNotificazione(System.Data.DataRow RigaDb, NotificazionePEC Notificazione)
            : base(RigaDb["NomeFile"].ToString(),
                   Notificazione.CartellaAllegati,
                   (bool)RigaDb["DaFirmare"],
                   RigaDb["Dimensione"] != DBNull.Value ? Convert.ToInt64(RigaDb["Dimensione"]) : 0,
                   GetNomeFileFirmato((bool)RigaDb["DaFirmare"], Notificazione.CartellaAllegati,
                                      RigaDb["NomeFile"].ToString(), RigaDb["NomeFileFirmato"]))
        {
            // The base constructor has already received the file name, the notification's
            // attachment folder, the signing flag, the size (0 when the column is null) and the
            // signed file name. The casts below expect ID as a 32-bit integer and Tipologia and
            // TipoFile as 16-bit integers; a null TipoFile becomes NonSpecificato and null hashes
            // become empty strings.
            this.Notificazione = Notificazione;

            ID = (int)RigaDb["ID"];
            Tipologia = (TipoAllegato)((Int16)RigaDb["Tipologia"]);
            DataInserimento = Convert.ToDateTime(RigaDb["DataInserimento"]);
            Descrizione = RigaDb["Descrizione"].ToString();
            TipoFile = RigaDb["TipoFile"] != DBNull.Value ? (TipoFileAllegato)((int)((Int16)RigaDb["TipoFile"])) : TipoFileAllegato.NonSpecificato;
            ImprontaSha256 = RigaDb["ImprontaSha256"] == DBNull.Value ? "" : RigaDb["ImprontaSha256"].ToString();
            ImprontaMD5 = RigaDb["ImprontaMD5"] == DBNull.Value ? "" : RigaDb["ImprontaMD5"].ToString();
        }

        /// <summary>
        /// Returns an empty name when no signature is needed; otherwise it uses the stored name or
        /// derives one, e.g. a null column with "atto.pdf" gives "atto.pdf.p7m".
        /// </summary>
        static string GetNomeFileFirmato(bool DaFirmare, string CartellaAllegati, string NomeFileNonFirmato, object DbRecord)
        {
            if (!DaFirmare)
                return "";

            if (DbRecord == DBNull.Value)
                return $"{NomeFileNonFirmato}.p7m";
            else
                return DbRecord.ToString();
        }

        static public void Remove(List<AllegatoNotificazione> Lista, long IdAllegatoDaEliminare)
        {
            // Non posso fare semplicemente Lista.Remove(x) perché non ho a disposizione l'oggetto da eliminare ma solo il suo ID
            // È necessario quindi scorrerli tutti (sono tutti in memoria ma non è bello xD). Una soluzione sarebbe creare un dizionario

            int IndexToRemove = -1;
            // Only the first attachment with a matching ID is removed; an unknown ID leaves the
            // list unchanged.
            for (int i = 0; i < Lista.Count; i++)
            {
                if (Lista[i].ID == IdAllegatoDaEliminare)
                {
                    IndexToRemove = i;
                    break;
                }
            }

            if (IndexToRemove > -1)
                Lista.RemoveAt(IndexToRemove);
        }

        static public AllegatoNotificazione GetAllegato(List<AllegatoNotificazione> Lista, string NomeFile)
        {
            // The comparison ignores case, returns the first match and gives null when nothing
            // matches.
            foreach (var Item in Lista)
                if (Item.NomeFile.EqualsIgnoreCase(NomeFile))
                    return Item;

            return null;
        }

        // Get from Db
        static public AllegatoNotificazione GetAllegatoFromDb(NotificazionePEC Notificazione, long IdAllegato)
        {
            // The row is filtered on both the notification and the attachment ID, so an attachment
            // of another notification is not returned.
            string Query = $"SELECT * FROM NotificazioniAllegati WHERE IdNotificazione = @IdNotificazione AND ID = @IdAllegato";
            List<OleDbParameter> Param = new List<OleDbParameter>()
            {
                new OleDbParameter("IdNotificazione", Notificazione.ID),
                new OleDbParameter("IdAllegato", IdAllegato),
            };

            var Tabella = DbUtils.RiempiDataTable(VariabiliGlobali.strPathDatabaseAgenda, Query, Param);
            // No row gives null and more than one row throws, so callers get at most one
            // attachment.
            if (Tabella.Rows.Count == 0)
                return null;
            else if (Tabella.Rows.Count > 1)
                throw new Exception("AllegatoNotificazione.GetAllegatoFromDb: Troppi record trovati");
            else
                return new AllegatoNotificazione(Tabella.Rows[0], Notificazione);
        }

        public bool SetDaFirmareFlag(bool DaFirmare)
        {
            // Only the database column changes here; the in-memory DaFirmare value is not updated
            // by this method.
            string Query = $"UPDATE NotificazioniAllegati SET DaFirmare = {DaFirmare.ToString()} WHERE ID = {ID.ToString()}";

            return DbUtils.EseguiQueryOrGiveFalse(VariabiliGlobali.strPathDatabaseAgenda, Query, null, false, false);
        }

        public bool CalcolaImpronte()
        {
            try
            {
                // The fields are set before the update runs, so if the update fails the object
                // keeps the new hashes while the row keeps the old ones.
                ImprontaSha256 = GetImpronta256();
                ImprontaMD5 = GetImprontaMD5();

                List<OleDbParameter> Parametri = new List<OleDbParameter>();
                Parametri.Add(new OleDbParameter("ImprontaSha256", ImprontaSha256));
                Parametri.Add(new OleDbParameter("ImprontaMD5", ImprontaMD5));
                Parametri.Add(new OleDbParameter("ID", ID));

                string Query = "UPDATE NotificazioniAllegati SET ImprontaSha256 = @ImprontaSha256, ImprontaMD5 = @ImprontaMD5 WHERE ID = @ID";

                // Success means exactly one row was updated; any exception is shown, logged and
                // turned into false.
                return DbUtils.EseguiQuery(VariabiliGlobali.strPathDatabaseAgenda, Query, Parametri) == 1;
            }
            catch (Exception ex)
            {
                MessageBox.Show("Errore durante il calcolo dell'impronta di un Allegato.\nDettaglio errore: " + ex.Message, "ERRORE", MessageBoxButtons.OK, MessageBoxIcon.Error);
                GestioneErrori.WriteLogError(VarUtilities.LogType.Notificazione_Generic, ex);
                return false;
            }
        }

        public bool AggiornaTipoFile(TipoFileAllegato TipoFileNuovo, string PathDatabases)
        {
            List<OleDbParameter> Parametri = new List<OleDbParameter>();
            Parametri.Add(new OleDbParameter("TipoFile", (int)TipoFileNuovo));
            Parametri.Add(new OleDbParameter("ID", ID));

            string Query = "UPDATE NotificazioniAllegati SET TipoFile = @TipoFile WHERE ID = @ID";
            // The in-memory TipoFile changes only after exactly one row is updated; this method
            // has no catch, so database exceptions reach the caller.
            if (DbUtils.EseguiQuery(PathDatabases, Query, Parametri) == 1)
            {
                TipoFile = TipoFileNuovo;
                return true;
            }
            return false;
        }

        public bool AggiornaDescrizione(CellEditEventArgs e, string DescrizioneNuova, string PathDatabases)
        {
            List<OleDbParameter> Parametri = new List<OleDbParameter>();
            Parametri.Add(new OleDbParameter("Descrizione", DescrizioneNuova));
            Parametri.Add(new OleDbParameter("ID", ID));

            try
            {
                string Query = "UPDATE NotificazioniAllegati SET Descrizione = @Descrizione WHERE ID = @ID";
                if (DbUtils.EseguiQuery(PathDatabases, Query, Parametri) == 1)
                {
                    // As with TipoFile, the field follows the database only when exactly one row
                    // was updated.
                    Descrizione = DescrizioneNuova;
                    return true;
                }
                return false;
            }
            catch (Exception ex)
            {
                // For this specific OleDb error code the user is told the description is too long
                // and the edited cell gets back the current description, so the list does not show
                // a value that was not saved; other errors are shown and logged.
                if (ex is OleDbException && ((OleDbException)ex).ErrorCode == -2147217833)
                {
                    MessageBox.Show("La descrizione inserita è troppo lunga. Inserirne una più breve", "ERRORE", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    e.NewValue = Descrizione;
                }
                else
                {
                    MessageBox.Show("Errore durante la modifica descrizione di un Allegato.\nDettaglio errore: " + ex.Message, "ERRORE", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    GestioneErrori.WriteLogError(VarUtilities.LogType.Notificazione_Database, ex);
                }
                return false;
            }
        }

        public string GetImpronta256()
        {
            // When a signature is required the hash is taken from the signed file, otherwise from
            // the plain file; a missing file gives an empty string rather than an error.
            var FileDaFirmare_o_Firmato = (DaFirmare ? fileFirmato : file);
            if (FileDaFirmare_o_Firmato == null || !File.Exists(FileDaFirmare_o_Firmato.FullName))
                return "";
            return Utilita.GetHashFile_Sha256(FileDaFirmare_o_Firmato.FullName);
        }

        public string GetImprontaMD5()
        {
            // Same file choice and empty-string rule as GetImpronta256, with MD5 as the algorithm.
            var FileDaFirmare_o_Firmato = (DaFirmare ? fileFirmato : file);
            if (FileDaFirmare_o_Firmato == null || !File.Exists(FileDaFirmare_o_Firmato.FullName))
                return "";
            return Utilita.GetHashFile_MD5(FileDaFirmare_o_Firmato.FullName);
        }

        // Elimina allegato e aggiorna Db (e la lista in memoria)
        public bool EliminaAllegato(string PathDbAgenda)
        {
            try
            {
                // Elimino da disco entrambi i file (solo quello firmato se l'allegato è firmato)
                if (!Utilita.DeleteFile(file, true))
                    return false;

                // Failing to delete the signed file does not stop the deletion, whereas a failure
                // on the main file above returns false before the database is touched.
                if (fileFirmato != null && File.Exists(fileFirmato.FullName))
                    Utilita.DeleteFile(fileFirmato, true);

                // Se sono arrivato qui l'eliminazione dal disco del file è avvenuta con successo,
                // quindi procedo a rimuovere dal Db. Prima cancello l'allegato e poi la relazione ATTENZIONE!

                string strEliminaAllegatoSQL = $"DELETE FROM NotificazioniAllegati WHERE ID = {ID}";
                // The affected row count is not checked, so the method goes on to update the
                // notification even if no row was deleted.
                DbUtils.EseguiQuery(PathDbAgenda, strEliminaAllegatoSQL);

                // Poi se si tratta di una Relazione devo aggiornare la notificazione
                if (Tipologia == TipoAllegato.Relazione)
                {
                    // Relazione and ProcuraLiti attachments are held in dedicated properties of
                    // the notification, not in its Allegati list, so they are cleared here instead
                    // of being removed from the list.
                    Notificazione.Relazione = null;

                    // Elimino la relazione anche da disco (ma non mi devo fermare se per qualche motivo non riesco ad eliminarla da disco)
                    FileInfo F = new FileInfo(Path.Combine(Notificazione.CartellaAllegati, "Relata.rtf"));
                    // The Relata.rtf file in the attachment folder is deleted only if it exists,
                    // and the result of that deletion does not affect the return value.
                    if (F.Exists)
                        Utilita.DeleteFile(F, true);
                }
                else if (Tipologia == TipoAllegato.ProcuraLiti)
                {
                    Notificazione.Procura = null;
                }
                else
                    Remove(Notificazione.Allegati, ID);

                return true;
            }
            catch (Exception ex)
            {
                // Errors are shown to the user and reported as false but, unlike the other
                // methods, are not written to the error log.
                MessageBox.Show($"Errore durante l'eliminazione del seguente allegato:\n{NomeFile}\nDettaglio errore: {ex.Message}", "ERRORE", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
        }

        #endregion
    }
}
