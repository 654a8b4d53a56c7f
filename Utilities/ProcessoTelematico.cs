/*
 * Models a row of the ProcessoTelematico table in the agenda database, together with its
 * attachments in the nested Allegato class, and keeps the database rows, the in-memory fields and
 * two folders per process (archive and send) in step. The GetProcessoTelematico queries build
 * instances from DataRows and pick the ProcessoAmministrativo or ProcessoTributario subclass from
 * TipoAtto. Attachments stay empty until CaricaAllegatiFromDb is called. Setter methods run their
 * UPDATE first and change the in-memory field only when it succeeds. Folder paths are derived from
 * Descrizione under two global roots, so renaming, duplicating and deleting a process also move,
 * copy or remove folders, while static helpers fill signature-type combo boxes and map process
 * types to the expected signature type.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using System.Data.OleDb;
using static Utilities.VarUtilities;

namespace Utilities
{
    public class ProcessoTelematico
    {
        public const Int16 MaxLunghezzaDescrizione = 15;

        public const String SubFolderDaInviare = "Da inviare";
        public const String SubFolderDaArchiviare = "Allegati";

        public const String NomeFileAttestazioneConformità_pdf = "Attestazione di conformità.pdf";
        public const String NomeFileAttestazioneConformità_p7m = "Attestazione di conformità.p7m";

        /// <summary>
        /// Primary key of the ProcessoTelematico row; every UPDATE and DELETE here filters on it,
        /// and attachment rows point back to it through IdProcessoTelematico.
        /// </summary>
        public long ID;
        /// <summary>
        /// Null when the column is NULL; new rows get VariabiliGlobali.CodUtenteLoggato in
        /// InsertIntoDbProcessoTelematico.
        /// </summary>
        public long? CodUtente;
        public long CodPratica;
        public String Descrizione;
        public DateTime DataCreazione;
        public DateTime DataUltimaModifica;
        public Boolean AttestazioneGenerataByAgenda;
        public Boolean Attestazione_InserisciImpronta;
        public long? CodUtenteFirmatario;
        public String NomeModuloPdfScelto;
        public String PecUfficioDestinazione;
        /// <summary>
        /// Filled from the EmailBozze.ID that the loading query LEFT JOINs in, so it is null when
        /// no draft is linked to this process.
        /// </summary>
        public long? IdEmailBozza;

        /// <summary>
        /// Holds the display text produced by GetStatoEmail, not the numeric state; it is empty
        /// when there is no usable state.
        /// </summary>
        public String StatoEmail;
        /// <summary>
        /// These cached paths are read by Elimina, by attachment deletion and by the prepared-file
        /// helpers; only ModificaDescrizione refreshes them after construction.
        /// </summary>
        public String PercorsoAllegati_PerArchiviazione;
        public String PercorsoAllegati_PerInvio;
        /// <summary>
        /// Empty after construction; CaricaAllegatiFromDb replaces it with the rows from
        /// ProcessoTelematicoAllegati.
        /// </summary>
        public List<Allegato> Allegati;

        /// <summary>
        /// Maps a signature type to its combo-box label; the PADES note is appended only on
        /// request, and any other enum value gives an empty string.
        /// </summary>
        public static String TipoFirmaToString(FirmaDigitale.TipoFirma tipologia, Boolean AggiungiDescrizioneFirmaPADES)
        {
            switch (tipologia)
            {
                case FirmaDigitale.TipoFirma.Nessuna:
                    return "Nessuna firma";
                case FirmaDigitale.TipoFirma.CADES:
                    return "Firma CADES";
                case FirmaDigitale.TipoFirma.PADES:
                    return "Firma PADES" + (AggiungiDescrizioneFirmaPADES ? " (Solo per i file PDF)" : "");
                default:
                    return "";
            }
        }

        /// <summary>
        /// Reads every column by name, so the row must include the IdEmailBozza and
        /// StatoEmailInviata aliases that the GetProcessoTelematico(String) query adds; a missing
        /// column makes the DataRow indexer throw, and a DBNull in a non-nullable column such as
        /// CodPratica makes Convert throw.
        /// </summary>
        public ProcessoTelematico(DataRow Record)
        {
            ID = Convert.ToInt64(Record["ID"]);
            // Nullable fields turn DBNull into null instead of letting Convert fail on it.
            CodUtente = Record["CodUtente"] is DBNull ? (long?)null : Convert.ToInt64(Record["CodUtente"]);
            CodPratica = Convert.ToInt64(Record["CodPratica"]);
            Descrizione = Record["Descrizione"].ToString();
            DataCreazione = Convert.ToDateTime(Record["DataCreazione"]);
            DataUltimaModifica = Convert.ToDateTime(Record["DataUltimaModifica"]);
            AttestazioneGenerataByAgenda = Convert.ToBoolean(Record["AttestazioneGenerataByAgenda"]);
            Attestazione_InserisciImpronta = Convert.ToBoolean(Record["Attestazione_InserisciImpronta"]);
            CodUtenteFirmatario = Record["CodUtenteFirmatario"] is DBNull ? (long?)null : Convert.ToInt64(Record["CodUtenteFirmatario"]);
            NomeModuloPdfScelto = Record["NomeModuloPdfScelto"].ToString();
            PecUfficioDestinazione = Record["PecUfficioDestinazione"].ToString();
            IdEmailBozza = Record["IdEmailBozza"] is DBNull ? (long?)null : Convert.ToInt64(Record["IdEmailBozza"]);

            // StatoEmailInviata is DBNull when the subquery finds no sent email for this process,
            // and that becomes a null state, which GetStatoEmail turns into an empty string.
            StatoEmail = GetStatoEmail(Record["StatoEmailInviata"] == DBNull.Value ? (Int16?)null : Convert.ToInt16(Record["StatoEmailInviata"]), IdEmailBozza);
            // Starts empty, so AttestazioneConformità and GetAllegato find nothing until
            // CaricaAllegatiFromDb runs.
            Allegati = new List<Allegato>();
            // The paths are taken once from Descrizione here and are updated by ModificaDescrizione
            // when the folders are renamed.
            PercorsoAllegati_PerArchiviazione = GetPercorsoAllegati_PerArchiviazione();
            PercorsoAllegati_PerInvio = GetPercorsoAllegati_PerInvio();
        }

        /// <summary>
        /// Returns the enum description only for a positive state that is not NonGestito; null,
        /// zero and negative values give an empty string.
        /// </summary>
        String GetStatoEmail(Int16? StatoEmail, long? IdEmailBozza)
        {
            if (StatoEmail.HasValue && Convert.ToInt16(StatoEmail.Value) > 0)
            {
                StatoEmailInviata Stato = (StatoEmailInviata)StatoEmail.Value;
                if (Stato != StatoEmailInviata.NonGestito)
                    return Utilita.GetDescription(Stato);
            }
            return "";
        }

        /// <summary>
        /// Builds a new list rather than clearing the old one, so references held to the previous
        /// list or its Allegato objects no longer reflect the process; every attachment receives Pt
        /// as its container.
        /// </summary>
        static void CaricaAllegatiFromDb(ProcessoTelematico Pt)
        {
            String QueryElencoAllegati = "SELECT * FROM ProcessoTelematicoAllegati WHERE IdProcessoTelematico = " + Pt.ID.ToString();
            DataTable ElencoAllegati = DbUtils.RiempiDataTable(VariabiliGlobali.strPathDatabaseAgenda, QueryElencoAllegati);
            Pt.Allegati = new List<Allegato>(ElencoAllegati.Rows.Count);
            foreach (DataRow RecordAllegato in ElencoAllegati.Rows)
            {
                Pt.Allegati.Add(new Allegato(RecordAllegato, Pt));
            }
        }
        
        public void CaricaAllegatiFromDb()
        {
            CaricaAllegatiFromDb(this);
        }

        /// <summary>
        /// Joins the global archive root with Descrizione, so the folder name follows the
        /// description; for example root "Archivio" and description "Ricorso" give
        /// "Archivio\Ricorso".
        /// </summary>
        public String GetPercorsoAllegati_PerArchiviazione()
        {
            return Path.Combine(VariabiliGlobali.strPathProcessoTelematico_Archiviati, Descrizione);
        }

        public String GetPercorsoAllegati_PerInvio()
        {
            return Path.Combine(VariabiliGlobali.strPathProcessoTelematico_PerInvio, Descrizione);
        }

        /// <summary>
        /// First attachment whose type is AttestazioneConformità, or null when none exists or the
        /// attachments have not been loaded.
        /// </summary>
        public Allegato AttestazioneConformità
        {
            get
            {
                return Allegati.FirstOrDefault(all => all.Tipologia == Allegato.Tipo.AttestazioneConformità);
            }
        }

        /// <summary>
        /// Stored as Int16 in the TipoAtto column; ParseProcessoTelematico and the type filter in
        /// GetProcessoTelematico compare against these values.
        /// </summary>
        public enum TipologiaPT : short
        {
            ProcessoAmministrativo = 1,
            ProcessoTributario = 2,
        }

        /// <summary>
        /// Decides by runtime type: any instance that is not a ProcessoAmministrativo, including a
        /// plain ProcessoTelematico, is reported as tributario.
        /// </summary>
        public static TipologiaPT GetTipologia(ProcessoTelematico Pt)
        {
            if (Pt is ProcessoAmministrativo)
                return TipologiaPT.ProcessoAmministrativo;
            else
                return TipologiaPT.ProcessoTributario;
        }

        public TipologiaPT GetTipologia()
        {
            return GetTipologia(this);
        }

        /// <summary>
        /// Each item is a ComboBoxItem whose Key is the TipoFirma value, which SelezionaTipoFirma
        /// relies on; PADES is left out entirely when AggiungiFirmaPADES is false.
        /// </summary>
        public static void CaricaComboTipoFirma(ComboBox ComboFirma, Boolean ClearSelectedIndex, Boolean AggiungiDescrizioneFirmaPADES, Boolean AggiungiFirmaPADES)
        {
            ComboFirma.Items.Clear();
            // Items follow the order Enum.GetValues returns, which is by underlying value.
            foreach (FirmaDigitale.TipoFirma tipo in Enum.GetValues(typeof(FirmaDigitale.TipoFirma)))
            {
                if (tipo == FirmaDigitale.TipoFirma.PADES && !AggiungiFirmaPADES)
                    continue;

                ComboFirma.Items.Add(new BrightIdeasSoftware.ComboBoxItem(tipo, TipoFirmaToString(tipo, AggiungiDescrizioneFirmaPADES)));
            }
            // An index of -1 leaves the combo with no selection after it has been refilled.
            if (ClearSelectedIndex)
                ComboFirma.SelectedIndex = -1;
        }

        /// <summary>
        /// Casts each item's Key back to TipoFirma, so the combo must have been filled by
        /// CaricaComboTipoFirma; if no item matches, for example PADES after it was excluded, the
        /// current selection stays as it was.
        /// </summary>
        public static void SelezionaTipoFirma(ComboBox ComboFirma, FirmaDigitale.TipoFirma TipologiaDiFirma)
        {
            for (int i = 0; i < ComboFirma.Items.Count; i++)
            {
                if ((FirmaDigitale.TipoFirma)((BrightIdeasSoftware.ComboBoxItem)ComboFirma.Items[i]).Key == TipologiaDiFirma)
                {
                    ComboFirma.SelectedItem = ComboFirma.Items[i];
                    break;
                }
            }
        }

        /// <summary>
        /// Returns OK or Cancel from the warning box, and the caller decides whether to go on with
        /// the chosen signature.
        /// </summary>
        public static DialogResult AvvisaTipoFirmaDiversoDaNormativa(FirmaDigitale.TipoFirma TipoFirmaPrevistoDallaNormativa)
        {
            return MessageBox.Show("La tipologia di firma selezionata è diversa da quella prevista dalla normativa (" + Utilita.GetDescription(TipoFirmaPrevistoDallaNormativa) + "). Continuare ugualmente?", "AVVISO", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);
        }

        /// <summary>
        /// Amministrativo maps to PADES and every other type maps to CADES.
        /// </summary>
        public static FirmaDigitale.TipoFirma GetTipoFirmaPrevistoDallaNormativa(TipologiaPT TipologiaAtto)
        {
            if (TipologiaAtto == TipologiaPT.ProcessoAmministrativo)
                return FirmaDigitale.TipoFirma.PADES;
            else
                return FirmaDigitale.TipoFirma.CADES;
        }

        /// <summary>
        /// Gives the same mapping as the static overload, driven by the runtime type through
        /// GetTipologia.
        /// </summary>
        public FirmaDigitale.TipoFirma GetTipoFirmaPrevistoDallaNormativa()
        {
            if (GetTipologia() == TipologiaPT.ProcessoAmministrativo)
                return FirmaDigitale.TipoFirma.PADES;
            else
                return FirmaDigitale.TipoFirma.CADES;
        }

        /// <summary>
        /// OleDb binds parameters by position rather than by name, so the order they are added in
        /// must match the order of the placeholders in the query.
        /// </summary>
        public Boolean SetNomeFilePdfMinisteriale(String NomeModuloPdfScelto)
        {
            String query = "UPDATE ProcessoTelematico SET NomeModuloPdfScelto = @NomeModuloPdfScelto WHERE ID = @ID";
            List<OleDbParameter> Parametri = new List<OleDbParameter>(2);
            Parametri.Add(new OleDbParameter("NomeModuloPdfScelto", NomeModuloPdfScelto));
            Parametri.Add(new OleDbParameter("ID", ID));
            Boolean result = DbUtils.EseguiQueryOrGiveFalse(VariabiliGlobali.strPathDatabaseAgenda, query, Parametri);
            if (result)
                this.NomeModuloPdfScelto = NomeModuloPdfScelto;
            return result;
        }

        /// <summary>
        /// Writes the current time without milliseconds to the database only; the
        /// DataUltimaModifica field of this instance is left unchanged.
        /// </summary>
        public Boolean AggiornaDataUltimaModifica()
        {
            DateTime Ieri = DbUtils.GetDateWithoutMilliseconds(DateTime.Now);
            String query = "UPDATE ProcessoTelematico SET DataUltimaModifica = @DataUltimaModifica WHERE ID = @ID ";
            List<OleDbParameter> Parametri = new List<OleDbParameter>(2);
            Parametri.Add(new OleDbParameter("DataUltimaModifica", Ieri));
            Parametri.Add(new OleDbParameter("ID", ID));
            return DbUtils.EseguiQueryOrGiveFalse(VariabiliGlobali.strPathDatabaseAgenda, query, Parametri);
        }

        /// <summary>
        /// Builds the boolean straight into the SQL text; the field changes only when the update
        /// reports success.
        /// </summary>
        public Boolean SetFlag_InserisciImprontaAttestazioneConformità(Boolean InserisciImpronta)
        {
            String query = "UPDATE ProcessoTelematico SET Attestazione_InserisciImpronta = " + InserisciImpronta.ToString() + " WHERE ID = " + ID.ToString();
            Boolean result = DbUtils.EseguiQueryOrGiveFalse(VariabiliGlobali.strPathDatabaseAgenda, query);
            if (result)
                Attestazione_InserisciImpronta = InserisciImpronta;
            return result;
        }

        public Boolean SetAttestazioneGenerataByAgenda(Boolean GenerataByAgenda)
        {
            String query = "UPDATE ProcessoTelematico SET AttestazioneGenerataByAgenda = " + GenerataByAgenda.ToString() + " WHERE ID = " + ID.ToString();
            Boolean result = DbUtils.EseguiQueryOrGiveFalse(VariabiliGlobali.strPathDatabaseAgenda, query);
            if (result)
                AttestazioneGenerataByAgenda = GenerataByAgenda;
            return result;
        }

        /// <summary>
        /// A null signer is sent as DBNull.Value so that the column is cleared, because OleDb does
        /// not send a plain null parameter value as NULL.
        /// </summary>
        public Boolean SetFirmatario(long? CodUtenteFirmatario)
        {
            String query = "UPDATE ProcessoTelematico SET CodUtenteFirmatario = @CodUtenteFirmatario WHERE ID = " + ID.ToString();
            List<OleDbParameter> Parametri = new List<OleDbParameter>(2);
            Parametri.Add(new System.Data.OleDb.OleDbParameter("CodUtenteFirmatario", CodUtenteFirmatario == null ? DBNull.Value : (object)CodUtenteFirmatario.Value));
            Boolean result = DbUtils.EseguiQueryOrGiveFalse(VariabiliGlobali.strPathDatabaseAgenda, query, Parametri);
            if (result)
                this.CodUtenteFirmatario = CodUtenteFirmatario;
            return result;
        }

        public Boolean SetPecUfficioDestinazione(String PecUfficioDestinazione)
        {
            String query = "UPDATE ProcessoTelematico SET PecUfficioDestinazione = @PecUfficioDestinazione WHERE ID = " + ID.ToString();
            List<OleDbParameter> Parametri = new List<OleDbParameter>(2);
            Parametri.Add(new OleDbParameter("PecUfficioDestinazione", PecUfficioDestinazione));
            Boolean result = DbUtils.EseguiQueryOrGiveFalse(VariabiliGlobali.strPathDatabaseAgenda, query, Parametri);
            if (result)
                this.PecUfficioDestinazione = PecUfficioDestinazione;
            return result;
        }

        /// <summary>
        /// Renames the process by moving its archive and send folders to paths built from the new
        /// description and then updating the row identified by the ID argument.
        /// </summary>
        public bool ModificaDescrizione(String NuovaDescrizione, long ID)
        {
            // The old paths are computed before Descrizione changes, because both path getters
            // read that field.
            String OldDescrizione = Descrizione;
            String OldPercorso_PerArchiviazione = GetPercorsoAllegati_PerArchiviazione();
            String OldPercorso_PerInvio = GetPercorsoAllegati_PerInvio();

            Descrizione = NuovaDescrizione;
            String NewPercorso_PerArchiviazione = GetPercorsoAllegati_PerArchiviazione();
            String NewPercorso_PerInvio = GetPercorsoAllegati_PerInvio();

            try
            {
                // Any folder that already sits at a target path is deleted first, because
                // Directory.Move throws when its destination already exists.
                if (Directory.Exists(NewPercorso_PerArchiviazione))
                    Utilita.DeleteDirectory(NewPercorso_PerArchiviazione, true, true, LogType.Generico);
                if (Directory.Exists(NewPercorso_PerInvio))
                    Utilita.DeleteDirectory(NewPercorso_PerInvio, true, true, LogType.Generico);

                // The archive folder is moved unconditionally, so it must exist or Move throws and
                // the catch runs; the send folder is moved only when it is present.
                Directory.Move(OldPercorso_PerArchiviazione, NewPercorso_PerArchiviazione);
                if (Directory.Exists(OldPercorso_PerInvio))
                    Directory.Move(OldPercorso_PerInvio, NewPercorso_PerInvio);
                // The cached paths change only after both moves have succeeded.
                PercorsoAllegati_PerArchiviazione = NewPercorso_PerArchiviazione;
                PercorsoAllegati_PerInvio = NewPercorso_PerInvio;
            }
            catch
            {
                // Puts the description back so in-memory path building matches the old folders,
                // then rethrows so the caller sees the error.
                Descrizione = OldDescrizione;
                throw;
            }

            // The database is updated only after the folders have moved; its result is returned as
            // is.
            String query = "UPDATE ProcessoTelematico SET Descrizione = @Descrizione WHERE ID = @ID ";
            List<OleDbParameter> Parametri = new List<OleDbParameter>(2);
            Parametri.Add(new OleDbParameter("Descrizione", Descrizione));
            Parametri.Add(new OleDbParameter("ID", ID));
            return DbUtils.EseguiQueryOrGiveFalse(VariabiliGlobali.strPathDatabaseAgenda, query, Parametri);
        }

        /// <summary>
        /// Returns true when any row has this description; when renaming process 7, passing 7 as
        /// IdDaEscludere keeps its own row from counting as a clash.
        /// </summary>
        public static Boolean EsistePT(String Descrizione, long? IdDaEscludere)
        {
            String query = "SELECT TOP 1 ID FROM ProcessoTelematico WHERE Descrizione = @Descrizione ";
            if (IdDaEscludere.HasValue)
                query += " AND ID <> " + IdDaEscludere.Value.ToString();
            List<OleDbParameter> Parametri = new List<OleDbParameter>(2);
            Parametri.Add(new OleDbParameter("Descrizione", Descrizione));
            DataTable ElencoAllegati = DbUtils.RiempiDataTable(VariabiliGlobali.strPathDatabaseAgenda, query, Parametri);
            return ElencoAllegati.Rows.Count > 0;
        }

        /// <summary>
        /// Inserts a new process with the same settings, copies both folders, then copies every
        /// attachment row in one batch and returns the new process with its attachments loaded.
        /// </summary>
        public ProcessoTelematico Duplica(String NuovaDescrizione)
        {
            long IdNuovoProcessoTelematico = ProcessoTelematico.InsertIntoDbProcessoTelematico(NuovaDescrizione, CodPratica, GetTipologia(), AttestazioneGenerataByAgenda, CodUtenteFirmatario, NomeModuloPdfScelto, PecUfficioDestinazione, Attestazione_InserisciImpronta);
            if(IdNuovoProcessoTelematico > 0)
            {
                ProcessoTelematico NuovoProcessoTelematico = GetProcessoTelematico(IdNuovoProcessoTelematico);
                Utilita.CopiaDirectory(GetPercorsoAllegati_PerArchiviazione(), NuovoProcessoTelematico.GetPercorsoAllegati_PerArchiviazione(), true);
                Utilita.CopiaDirectory(GetPercorsoAllegati_PerInvio(), NuovoProcessoTelematico.GetPercorsoAllegati_PerInvio(), true);
                // Reloads this process's attachments from the database, so the copies are built
                // from the stored rows rather than from whatever the in-memory list held.
                CaricaAllegatiFromDb();

                List<String> QueryAllegati = new List<string>(this.Allegati.Count);
                List<List<OleDbParameter>> QueryAllegati_Param = new List<List<OleDbParameter>>(this.Allegati.Count);
                // One timestamp is shared by all copied attachments as their insertion date.
                DateTime Ora = DateTime.Now;
                foreach (Allegato Att in Allegati)
                {
                    Tuple<String, List<OleDbParameter>> Query = ProcessoTelematico.GetQueryInsertAllegatoSuDb(NuovoProcessoTelematico.ID, Att.Tipologia, Att.NomeFile, Att.NomeFileFirmato, Ora, Att.Dimensione, Att.TipologiaFirma, Att.TipoDiFile, Att.Descrizione, Att.AddToConformità);
                    QueryAllegati.Add(Query.Item1);
                    QueryAllegati_Param.Add(Query.Item2);
                }
                // Every attachment insert runs in a single EseguiQueryMultiple call, and the new
                // process is returned only when that call returns true.
                if(DbUtils.EseguiQueryMultiple(VariabiliGlobali.strPathDatabaseAgenda, QueryAllegati, QueryAllegati_Param))
                {
                    NuovoProcessoTelematico.CaricaAllegatiFromDb();
                    return NuovoProcessoTelematico;
                }
            }
            // Null when the insert gave no positive ID or the batch of attachment inserts returned
            // false.
            return null;
        }

        /// <summary>
        /// Creates a process with defaults: not generated by the agenda, no signer, empty module
        /// name and PEC, and fingerprint insertion turned on.
        /// </summary>
        public static int InsertIntoDbProcessoTelematico(String Descrizione, long CodPratica, TipologiaPT TipoProcesso)
        {
            return InsertIntoDbProcessoTelematico(Descrizione, CodPratica, TipoProcesso, false, null, "", "", true);
        }

        private static int InsertIntoDbProcessoTelematico(String Descrizione, long CodPratica, TipologiaPT TipoProcesso, Boolean AttestazioneGenerataByAgenda, long? CodUtenteFirmatario, String NomeModuloPdfScelto, String PecUfficioDestinazione, Boolean Attestazione_InserisciImpronta)
        {
            String query = "INSERT INTO ProcessoTelematico (CodUtente, CodPratica, TipoAtto, DataCreazione, DataUltimaModifica, Descrizione, AttestazioneGenerataByAgenda, CodUtenteFirmatario, NomeModuloPdfScelto, PecUfficioDestinazione, Attestazione_InserisciImpronta) VALUES (@CodUtente, @CodPratica, @TipoAtto, @DataCreazione, @DataUltimaModifica, @Descrizione, @AttestazioneGenerataByAgenda, @CodUtenteFirmatario, @NomeModuloPdfScelto, @PecUfficioDestinazione, @Attestazione_InserisciImpronta) ";
            // Creation and last-modified dates share one timestamp truncated to the second.
            DateTime Ieri = DbUtils.GetDateWithoutMilliseconds(DateTime.Now);
            List<OleDbParameter> Parametri = new List<OleDbParameter>(5);
            Parametri.Add(new OleDbParameter("CodUtente", VariabiliGlobali.CodUtenteLoggato));
            Parametri.Add(new OleDbParameter("CodPratica", CodPratica));
            Parametri.Add(new OleDbParameter("TipoAtto", (Int16)TipoProcesso));
            Parametri.Add(new OleDbParameter("DataCreazione", Ieri));
            Parametri.Add(new OleDbParameter("DataUltimaModifica", Ieri));
            Parametri.Add(new OleDbParameter("Descrizione", Descrizione));
            Parametri.Add(new OleDbParameter("AttestazioneGenerataByAgenda", AttestazioneGenerataByAgenda));
            Parametri.Add(new System.Data.OleDb.OleDbParameter("CodUtenteFirmatario", CodUtenteFirmatario == null ? DBNull.Value : (object)CodUtenteFirmatario.Value));
            Parametri.Add(new OleDbParameter("NomeModuloPdfScelto", NomeModuloPdfScelto));
            Parametri.Add(new OleDbParameter("PecUfficioDestinazione", PecUfficioDestinazione));
            Parametri.Add(new OleDbParameter("Attestazione_InserisciImpronta", Attestazione_InserisciImpronta));
            return DbUtils.EseguiQueryReturnId(VariabiliGlobali.strPathDatabaseAgenda, query, Parametri, false);
        }

        /// <summary>
        /// Builds the INSERT text and its positional parameters without running them, so
        /// SalvaAllegatoSuDb can run a single insert and Duplica can batch many; parameters are
        /// added in the same order as the placeholders.
        /// </summary>
        private static Tuple<String, List<OleDbParameter>> GetQueryInsertAllegatoSuDb(long IdProcessoTelematico, Allegato.Tipo Tipologia, String NomeFile, String NomeFileFirmato, DateTime DataInserimento, long DimensioneFileInBytes, FirmaDigitale.TipoFirma TipologiaFirma, Allegato.TipoFileAllegato TipologiaDiFile, String Descrizione, Boolean AddToConformità)
        {
            String query = "INSERT INTO ProcessoTelematicoAllegati (IdProcessoTelematico, Tipologia, NomeFile, NomeFileFirmato, Dimensione, DataInserimento, AddToConformità, TipoFirma, Descrizione, TipoDiFile) VALUES (@IdProcessoTelematico, @Tipologia, @NomeFile, @NomeFileFirmato, @Dimensione, @DataInserimento, @AddToConformità, @TipoFirma, @Descrizione, @TipoDiFile)";
            List<OleDbParameter> Parametri = new List<OleDbParameter>(12);
            Parametri.Add(new OleDbParameter("IdProcessoTelematico", IdProcessoTelematico));
            Parametri.Add(new OleDbParameter("Tipologia", Tipologia));
            Parametri.Add(new OleDbParameter("NomeFile", NomeFile));
            Parametri.Add(new OleDbParameter("NomeFileFirmato", ""));
            Parametri.Add(new OleDbParameter("Dimensione", DimensioneFileInBytes));
            Parametri.Add(new OleDbParameter("DataInserimento", DbUtils.GetDateWithoutMilliseconds(DataInserimento)));
            Parametri.Add(new OleDbParameter("AddToConformità", AddToConformità));
            Parametri.Add(new OleDbParameter("TipoFirma", (Int16)TipologiaFirma));
            Parametri.Add(new OleDbParameter("Descrizione", Descrizione));
            Parametri.Add(new OleDbParameter("TipoDiFile", (Int16)TipologiaDiFile));
            return new Tuple<string, List<OleDbParameter>>(query, Parametri);
        }

        /// <summary>
        /// Shows the error and returns -1 on any exception, so callers must treat a negative result
        /// as failure.
        /// </summary>
        public static long SalvaAllegatoSuDb(long IdProcessoTelematico, Allegato.Tipo Tipologia, String NomeFile, String NomeFileFirmato, DateTime DataInserimento, long DimensioneFileInBytes, FirmaDigitale.TipoFirma TipologiaFirma, Allegato.TipoFileAllegato TipologiaDiFile, String Descrizione, Boolean AddToConformità)
        {
            try
            {
                Tuple<String, List<OleDbParameter>> Query = GetQueryInsertAllegatoSuDb(IdProcessoTelematico, Tipologia, NomeFile, NomeFileFirmato, DataInserimento, DimensioneFileInBytes, TipologiaFirma, TipologiaDiFile, Descrizione, AddToConformità);
                return DbUtils.EseguiQueryReturnId(VariabiliGlobali.strPathDatabaseAgenda, Query.Item1, Query.Item2, true);
            }
            catch (Exception ex)
            {
                MessageBox.Show("Errore durante l'inserimento nel database del seguente file da trasmettere:\n" + NomeFile + "\nDettaglio errore: " + ex.Message, "ERRORE", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return -1;
            }
        }

        /// <summary>
        /// Loads every process of the pratica, of both types, and tries to delete each one; a
        /// failure does not stop the loop, but it makes the result false.
        /// </summary>
        public static Boolean EliminaProcessoTelematico(long CodPratica)
        {
            List<ProcessoTelematico> ListaPT = GetProcessoTelematico(CodPratica, true, true);
            Boolean EliminazioneOk = true;
            foreach(ProcessoTelematico Pt in ListaPT)
            {
                if (Pt.Elimina() == false)
                    EliminazioneOk = false;
            }
            return EliminazioneOk;
        }

        /// <summary>
        /// Detaches linked draft and sent emails by setting their link to NULL, deletes attachment
        /// rows before the process row, and removes the folders only after all queries succeed.
        /// </summary>
        public Boolean Elimina()
        {
            List<String> Queries = new List<string>(2)
            {
                "UPDATE EmailBozze SET IdProcessoTelematico = NULL WHERE IdProcessoTelematico = " + ID.ToString(),
                "UPDATE EmailInviate SET IdProcessoTelematico = NULL WHERE IdProcessoTelematico = " + ID.ToString(),
                "DELETE FROM ProcessoTelematicoAllegati WHERE IdProcessoTelematico = " + ID.ToString(),
                "DELETE FROM ProcessoTelematico WHERE ID = " + ID.ToString()
            };
            if (DbUtils.EseguiQueryMultiple(VariabiliGlobali.strPathDatabaseAgenda, Queries, null, false, null, false) == false)
                return false;

            // The cached paths are used here, so the folders removed are the ones set at load time
            // or by the last ModificaDescrizione.
            Utilita.DeleteDirectory(this.PercorsoAllegati_PerArchiviazione, true, false, LogType.Generico);
            Utilita.DeleteDirectory(this.PercorsoAllegati_PerInvio, true, false, LogType.Generico);
            return true;
        }

        /// <summary>
        /// Null when no row has this ID.
        /// </summary>
        public static ProcessoTelematico GetProcessoTelematico(long ID)
        {
            String ClausolaWhere = " WHERE ProcessoTelematico.ID = " + ID.ToString();
            return GetProcessoTelematico(ClausolaWhere).FirstOrDefault();
        }

        /// <summary>
        /// The type filter applies only when exactly one flag is true; with both true or both false
        /// every type of the pratica is returned.
        /// </summary>
        public static List<ProcessoTelematico> GetProcessoTelematico(long CodPratica, Boolean Tributario, Boolean Amministrativo)
        {
            String ClausolaWhere = " WHERE ProcessoTelematico.CodPratica = " + CodPratica.ToString();
            if (Tributario && !Amministrativo)
                ClausolaWhere += " AND ProcessoTelematico.TipoAtto = " + (Int16)TipologiaPT.ProcessoTributario;
            else if (!Tributario && Amministrativo)
                ClausolaWhere += " AND ProcessoTelematico.TipoAtto = " + (Int16)TipologiaPT.ProcessoAmministrativo;
            return GetProcessoTelematico(ClausolaWhere);
        }

        /// <summary>
        /// Adds to each process row the ID of its linked draft and one sent-email state, then
        /// parses every row into the matching subclass.
        /// </summary>
        static List<ProcessoTelematico> GetProcessoTelematico(String ClausolaWhere)
        {
            String Query = " SELECT ProcessoTelematico.*, EmailBozze.ID as IdEmailBozza, ";
            Query += " (SELECT TOP 1 EmailInviateStati.Stato as StatoEmailInviata ";
            Query += " FROM EmailInviate ";
            Query += " LEFT JOIN EmailInviateStati ON (EmailInviateStati.IdEmailInviata = EmailInviate.ID) ";
            Query += " WHERE ProcessoTelematico.ID = EmailInviate.IdProcessoTelematico ";
            // The subquery keeps the highest Stato among the emails sent for this process, with
            // ties going to the lowest email ID.
            Query += " ORDER BY EmailInviateStati.Stato DESC, EmailInviate.ID ASC) as StatoEmailInviata ";
            // The LEFT JOIN keeps processes that have no draft, and for them IdEmailBozza is NULL.
            Query += " FROM (ProcessoTelematico LEFT JOIN EmailBozze ON (ProcessoTelematico.ID = EmailBozze.IdProcessoTelematico)) ";
            Query += ClausolaWhere;
            DataTable ElencoDb = DbUtils.RiempiDataTable(VariabiliGlobali.strPathDatabaseAgenda, Query);
            List<ProcessoTelematico> Elenco = new List<ProcessoTelematico>(ElencoDb.Rows.Count);
            foreach (DataRow RecordDb in ElencoDb.Rows)
            {
                Elenco.Add(ParseProcessoTelematico(RecordDb));
            }
            return Elenco;
        }

        /// <summary>
        /// A TipoAtto of 1 gives ProcessoAmministrativo, and every other value gives
        /// ProcessoTributario.
        /// </summary>
        static ProcessoTelematico ParseProcessoTelematico(DataRow RecordDb)
        {
            if (Convert.ToInt16(RecordDb["TipoAtto"]) == (short)TipologiaPT.ProcessoAmministrativo)
                return new ProcessoAmministrativo(RecordDb);
            else
                return new ProcessoTributario(RecordDb);
        }

        /// <summary>
        /// Looks only in the loaded attachment list, so it returns null before
        /// CaricaAllegatiFromDb.
        /// </summary>
        public Allegato GetAllegato(String NomeFile)
        {
            return Allegato.GetAllegato(this.Allegati, NomeFile);
        }

        /// <summary>
        /// Returns true only when the prepared file existed in the send folder and was deleted; a
        /// missing file or a failed delete returns false without touching the database.
        /// </summary>
        private Boolean EliminaAllegatoPreparatoPerInvio(Allegato attachment)
        {
            String path = Path.Combine(PercorsoAllegati_PerInvio, attachment.GetNomeFilePreparatoPerInvio());
            if (File.Exists(path) == false)
                return false;

            if (Utilita.DeleteFile(path, true, true, LogType.Generico) == false)
                return false;

            // Clearing the signed name makes GetNomeFilePreparatoPerInvio fall back to NomeFile
            // for this attachment afterwards.
            if (String.IsNullOrWhiteSpace(attachment.NomeFileFirmato) == false)
            {
                String query = "UPDATE ProcessoTelematicoAllegati SET NomeFileFirmato = '' WHERE ID = " + attachment.ID.ToString();
                Boolean result = DbUtils.EseguiQueryOrGiveFalse(VariabiliGlobali.strPathDatabaseAgenda, query);
                if (result)
                    attachment.NomeFileFirmato = "";
            }
            return true;
        }

        public Boolean EliminaAllegatiPreparatiPerInvio(Allegato.Tipo Tipologia, Boolean PossoLanciareAvvisoModuloPdfDaAggiornare)
        {
            return EliminaAllegatiPreparatiPerInvio(new List<Allegato.Tipo>() { Tipologia }, PossoLanciareAvvisoModuloPdfDaAggiornare);
        }

        /// <summary>
        /// Deletes the prepared send-folder files of every loaded attachment whose type is in
        /// Tipologie; it shows any exception and returns false, otherwise it returns true.
        /// </summary>
        public Boolean EliminaAllegatiPreparatiPerInvio(List<Allegato.Tipo> Tipologie, Boolean PossoLanciareAvvisoModuloPdfDaAggiornare)
        {
            try
            {
                Boolean EffettuatoCambiamento = false;
                // When the send folder is missing there is nothing to delete, so it is only
                // created.
                if (Directory.Exists(PercorsoAllegati_PerInvio))
                {
                    foreach (Allegato Att in Allegati.Where(all => Tipologie.Contains(all.Tipologia)))
                    {
                        if (EliminaAllegatoPreparatoPerInvio(Att))
                            EffettuatoCambiamento = true;
                    }
                }
                else
                    Directory.CreateDirectory(PercorsoAllegati_PerInvio);

                // The warning about the deposit module appears only when at least one file was
                // actually deleted and the caller allows it.
                if (EffettuatoCambiamento)
                {
                    if(PossoLanciareAvvisoModuloPdfDaAggiornare)
                        MessageBox.Show("ATTENZIONE: la modifica dei file preparati per l'invio non ha effetto sui file eventualmente già importati nel modulo pdf di deposito.\nSe uno o più file preparati per l'invio erano già stati allegati al modulo di deposito sarà necessario rimuoverli dallo stesso ed importarli nuovamente (Anche se hanno lo stesso nome di prima).\n\nControllarne la corrispondenza prima di procedere all'invio.", "AVVISO", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                return true;
            }
            catch (Exception ex)
            {
                MessageBox.Show("Errore:\n" + ex.Message, "ERRORE", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
        }

        /// <summary>
        /// Returns true as soon as one attachment of the given types has its prepared file in the
        /// send folder, and false when the folder itself is missing.
        /// </summary>
        public Boolean EsistonoAllegatiPreparatiPerInvio(List<Allegato.Tipo> Tipologie)
        {
            if (Directory.Exists(PercorsoAllegati_PerInvio) == false)
                return false;

            foreach (Allegato Att in Allegati.Where(all => Tipologie.Contains(all.Tipologia)))
            {
                String path = Path.Combine(PercorsoAllegati_PerInvio, Att.GetNomeFilePreparatoPerInvio());
                if (File.Exists(path) == true)
                    return true;
            }
            return false;
        }

        public Boolean EsistonoAllegatiPreparatiPerInvio(Allegato.Tipo Tipologia)
        {
            return EsistonoAllegatiPreparatiPerInvio(new List<Allegato.Tipo>() { Tipologia });
        }

        /// <summary>
        /// One row of ProcessoTelematicoAllegati, tied to the process object that loaded it.
        /// </summary>
        public class Allegato
        {
            public enum Tipo : Int16
            {
                AllegatoGenerico = 1,
                AttestazioneConformità = 2,
            }
            
            /// <summary>
            /// Stored as Int16 in the TipoDiFile column; the Description attributes carry the
            /// display text.
            /// </summary>
            public enum TipoFileAllegato : Int16
            {
                [Description("Copia inf. per immagine")]
                Immagine = 1,
                [Description("Copia informatica")]
                CopiaInformatica = 2,
                [Description("Altro")]
                Altro = 3,
                [Description("Duplicato informatico")]
                DuplicatoInformatico = 4,
                [Description("Originale informatico")]
                OriginaleInformatico = 5,
            }

            public long ID;
            public long IdProcessoTelematico;
            public Tipo Tipologia;
            public String NomeFile;
            public String NomeFileFirmato;
            public String Estensione;
            public long Dimensione;
            public FirmaDigitale.TipoFirma TipologiaFirma;
            public DateTime DataInserimento;
            public Boolean AddToConformità;
            public String Descrizione;
            public TipoFileAllegato TipoDiFile;
            /// <summary>
            /// Back reference that supplies folder paths and the list that EliminaAllegato removes
            /// this attachment from.
            /// </summary>
            public ProcessoTelematico Contenitore;

            /// <summary>
            /// Maps the row's columns to fields, casting the stored Int16 values to their enums,
            /// derives the extension from NomeFile and registers it with
            /// Utilita.AggiungiIconaImageList.
            /// </summary>
            public Allegato(DataRow Record, ProcessoTelematico Contenitore)
            {
                ID = Convert.ToInt64(Record["ID"]);
                IdProcessoTelematico = Convert.ToInt64(Record["IdProcessoTelematico"]);
                Tipologia = (Tipo)Convert.ToInt16(Record["Tipologia"]);
                NomeFile = Record["NomeFile"].ToString();
                NomeFileFirmato = Record["NomeFileFirmato"].ToString();
                // Keeps the extension without its dot; for example "atto.pdf" gives "pdf",
                // "a.tar.gz" gives "gz", and a name with no extension gives an empty string.
                Estensione = Path.GetExtension(this.NomeFile).Replace(".", "");
                Dimensione = Convert.ToInt64(Record["Dimensione"]);
                TipologiaFirma = (FirmaDigitale.TipoFirma)Convert.ToInt16(Record["TipoFirma"]);
                DataInserimento = Convert.ToDateTime(Record["DataInserimento"]);
                AddToConformità = Convert.ToBoolean(Record["AddToConformità"]);
                Descrizione = Record["Descrizione"].ToString();
                TipoDiFile = (TipoFileAllegato)Convert.ToInt16(Record["TipoDiFile"]);
                this.Contenitore = Contenitore;
                Utilita.AggiungiIconaImageList(Estensione);
            }

            /// <summary>
            /// Returns null when no row has this ID.
            /// </summary>
            public static Allegato GetAllegatoFromDb(long ID, ProcessoTelematico Contenitore)
            {
                String QueryElencoAllegati = "SELECT TOP 1 * FROM ProcessoTelematicoAllegati WHERE ID = " + ID.ToString();
                DataTable ElencoAllegati = DbUtils.RiempiDataTable(VariabiliGlobali.strPathDatabaseAgenda, QueryElencoAllegati);
                if (ElencoAllegati.Rows.Count > 0)
                    return new Allegato(ElencoAllegati.Rows[0], Contenitore);
                return null;
            }

            /// <summary>
            /// Same pattern as the other setters: the field changes only when the UPDATE reports
            /// success.
            /// </summary>
            public Boolean SetAddToConformitàFlag(Boolean DaAggiungereToConformità)
            {
                String query = "UPDATE ProcessoTelematicoAllegati SET AddToConformità = " + DaAggiungereToConformità.ToString() + " WHERE ID = " + ID.ToString();
                Boolean result = DbUtils.EseguiQueryOrGiveFalse(VariabiliGlobali.strPathDatabaseAgenda, query);
                if (result)
                    this.AddToConformità = DaAggiungereToConformità;
                return result;
            }

            public Boolean SetTipoFirma(FirmaDigitale.TipoFirma TipologiaDiFirma)
            {
                String query = "UPDATE ProcessoTelematicoAllegati SET TipoFirma = " + ((Int16)TipologiaDiFirma).ToString() + " WHERE ID = " + ID.ToString();
                Boolean result = DbUtils.EseguiQueryOrGiveFalse(VariabiliGlobali.strPathDatabaseAgenda, query);
                if (result)
                    this.TipologiaFirma = TipologiaDiFirma;
                return result;
            }

            public Boolean SetTipoDiFile(TipoFileAllegato TipologiaDiFile)
            {
                String query = "UPDATE ProcessoTelematicoAllegati SET TipoDiFile = " + ((Int16)TipologiaDiFile).ToString() + " WHERE ID = " + ID.ToString();
                Boolean result = DbUtils.EseguiQueryOrGiveFalse(VariabiliGlobali.strPathDatabaseAgenda, query);
                if (result)
                    this.TipoDiFile = TipologiaDiFile;
                return result;
            }

            public Boolean SetDescrizione(String NuovaDescrizione)
            {
                String query = "UPDATE ProcessoTelematicoAllegati SET Descrizione = @Descrizione WHERE ID = @ID";
                List<OleDbParameter> Parametri = new List<OleDbParameter>(2)
                {
                    new OleDbParameter("Descrizione", NuovaDescrizione),
                    new OleDbParameter("ID", ID)
                };
                Boolean result = DbUtils.EseguiQueryOrGiveFalse(VariabiliGlobali.strPathDatabaseAgenda, query, Parametri);
                if (result)
                    this.Descrizione = NuovaDescrizione;
                return result;
            }

            /// <summary>
            /// The signed file name wins only when a signature type is set and that name is not
            /// blank; for example PADES with NomeFileFirmato "x.p7m" gives "x.p7m", while Nessuna
            /// always gives NomeFile.
            /// </summary>
            public String GetNomeFilePreparatoPerInvio()
            {
                if (TipologiaFirma != FirmaDigitale.TipoFirma.Nessuna && !String.IsNullOrWhiteSpace(this.NomeFileFirmato))
                    return this.NomeFileFirmato;
                return this.NomeFile;
            }

            /// <summary>
            /// First attachment whose NomeFile matches under EqualsIgnoreCase, or null when none
            /// does.
            /// </summary>
            public static Allegato GetAllegato(List<Allegato> Lista, String NomeFile)
            {
                return Lista.FirstOrDefault(all => all.NomeFile.EqualsIgnoreCase(NomeFile));
            }

            /// <summary>
            /// Built from the container's cached archive path, so it follows the folder set by
            /// ModificaDescrizione.
            /// </summary>
            public String GetPathFilePerArchiviazione()
            {
                return Path.Combine(this.Contenitore.PercorsoAllegati_PerArchiviazione, this.NomeFile);
            }

            /// <summary>
            /// Writes whatever NomeFileFirmato currently holds, so the field must be set before
            /// this call; the field is left untouched.
            /// </summary>
            public Boolean AggiornaNomeFileFirmatoSulDb()
            {
                String query = "UPDATE ProcessoTelematicoAllegati SET NomeFileFirmato = @NomeFileFirmato WHERE ID = @ID";
                List<OleDbParameter> Parametri = new List<OleDbParameter>(2)
                {
                    new OleDbParameter("NomeFileFirmato", this.NomeFileFirmato),
                    new OleDbParameter("ID", this.ID)
                };
                return DbUtils.EseguiQueryOrGiveFalse(VariabiliGlobali.strPathDatabaseAgenda, query, Parametri);
            }

            /// <summary>
            /// Removes the attachment's archived file, its database row and its entry in the
            /// container's list, in that order; any exception is shown and gives false.
            /// </summary>
            public Boolean EliminaAllegato(Boolean PossoLanciareAvvisoModuloPdfDaAggiornare)
            {
                try
                {
                    // For signed attachments this clears the prepared files of every attachment in
                    // the container with the same Tipologia, not only this one.
                    if (this.TipologiaFirma != FirmaDigitale.TipoFirma.Nessuna)
                        Contenitore.EliminaAllegatiPreparatiPerInvio(Tipologia, PossoLanciareAvvisoModuloPdfDaAggiornare);

                    String PathFileAllegato = Path.Combine(this.Contenitore.PercorsoAllegati_PerArchiviazione, this.NomeFile);
                    // Returning before the DELETE keeps the row whenever the archived file could
                    // not be removed.
                    if (Utilita.DeleteFile(PathFileAllegato, true, false, LogType.Generico) == false)
                        return false;
                    
                    DbUtils.EseguiQuery(VariabiliGlobali.strPathDatabaseAgenda, "DELETE FROM ProcessoTelematicoAllegati WHERE ID = " + ID.ToString());

                    // Removes the entry by ID so the container's in-memory list matches the
                    // deleted row.
                    this.Contenitore.Allegati.RemoveAll(All => All.ID == this.ID);

                    return true;
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Errore durante l'eliminazione del seguente allegato:\n" + NomeFile + "\nDettaglio errore: " + ex.Message, "ERRORE", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
            }
        }
    }
}
