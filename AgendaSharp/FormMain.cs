/*
 * Builds the main window's menu and runs the start-up checks once it is shown. Menu adds each
 * top-level entry and Voce adds each item under it, so every item is just an action run on click.
 * Most actions follow the same path: pick a case with ScegliPratica, which gives 0 for none, then
 * stop or open the matching screen with that code. Paths, last-browsed folders and the logged
 * user's code are read from, and some written back to, the shared VariabiliGlobali. The Shown
 * handler runs once the window is first on screen and may end the process before anything else
 * runs.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Utilities;
using Utilities.Codifica;

namespace AgendaSharp
{
    /// <summary>
    /// The main window: a menu with one entry per screen of the program.
    /// </summary>
    public class FormMain : Form
    {
        /// <summary>
        /// The one menu strip of the window; Menu hangs every top-level entry on it, in the order
        /// the constructor creates them.
        /// </summary>
        private readonly MenuStrip menu = new MenuStrip();

        public FormMain()
        {
            Text = "Agenda";
            Width = 900;
            Height = 600;
            // Setting MainMenuStrip alone does not put the strip on screen, so it is also added to
            // Controls.
            MainMenuStrip = menu;
            Controls.Add(menu);

            ToolStripMenuItem archivio = Menu("Archivio");
            Voce(archivio, "Backup", () => Agenda.BackupDaMenu.EseguiBackup());
            Voce(archivio, "Ripristina un backup", () => Agenda.BackupDaMenu.EseguiRipristino());
            Voce(archivio, "Recupero password", () => new FormRecuperoPassword(VariabiliGlobali.strPathDatabaseAgenda));   // it shows itself

            Voce(archivio, "Correzione fori personalizzati", () =>
            {
                // Read from the database each time the item is clicked. A court with no matching
                // office still counts here, so the dialog opens whenever any hand-written court
                // exists.
                Dictionary<int, IEnumerable<UfficioGiudiziario>> fori = ForiDaCorreggere();
                if (fori.Count > 0)
                    new FormCorrezioneForoCustom(fori, VariabiliGlobali.strPathDatabases).ShowDialog(this);
                else
                    MessageBox.Show(this, "Nessun foro personalizzato da correggere.", "Correzione fori personalizzati");
            });

            ToolStripMenuItem pratiche = Menu("Pratiche");
            // The registries' window opens a case it imported as the diary does: here, the case's documents folder.
            Voce(pratiche, "Polisweb (registri di cancelleria)", () =>
            {
                // Without the licensed feature only the free-version popup appears. The callback
                // passed in receives a case code and opens the folder of that name under
                // strPathDocuments, for example code 42 opens <strPathDocuments>\42, then returns
                // true.
                if (Licenza.IsFunctionAvailable(Licenza.FunzionalitàAgenda.Polisweb))
                    new PolisWeb.formPolisWeb(VariabiliGlobali.CodUtenteLoggato, VariabiliGlobali.strBasePath,
                        cod => { Utilita.ApriFile(System.IO.Path.Combine(VariabiliGlobali.strPathDocuments, cod.ToString())); return true; }, Agenda.AumentiRiduzioni.GetQueryInsert).Show(this);
                else
                    Utilities.UI.FormVersioneFree.LanciaPopupAgendaFree(Utilities.UI.FormVersioneFree.Funzione.Polisweb);
            });
            Voce(pratiche, "Report pagamenti fatture", () => new Agenda.FormReportPagamentiFatture().ShowDialog(this));
            // Opened without a modal loop: the window returned by Apri lives on, owned by this
            // one.
            Voce(pratiche, "Giurisprudenza", () => Giurisprudenza.FinestraGiurisprudenza.Apri(this, VariabiliGlobali.CodUtenteLoggato));
            Voce(pratiche, "Notificazione PEC di una pratica", () =>
            {
                // When no case is picked, codPratica is 0, notificazioni stays null and scelta
                // becomes -1, so nothing opens.
                long codPratica = ScegliPratica("Notificazione PEC");
                // One of the case's notifications (a sent one opens read-only, with its deliveries) or a new one.
                List<NotificazionePEC> notificazioni = codPratica > 0 ? NotificazionePEC.GetNotificazioni(codPratica) : null;
                // With no notifications the list is skipped and scelta is 0, a new one. Otherwise
                // row 0 of the list is "Nuova notificazione" and row i maps to notificazioni[i -
                // 1]: with two notifications, picking row 2 opens notificazioni[1].
                int scelta = notificazioni == null ? -1 : notificazioni.Count == 0 ? 0 : ScegliVoce("Notificazione PEC", new[] { "Nuova notificazione" }.Concat(notificazioni.Select(n => n.ID + " - " + n.Descrizione + " del " + n.DataCreazione.ToString("dd/MM/yyyy HH:mm") + " - " + NotificazionePEC.FormattaStato(n))));
                if (scelta >= 0)
                    new FormNotificazionePEC(scelta == 0 ? new NotificazionePEC(codPratica, "Notificazione") : notificazioni[scelta - 1]).ShowDialog(this);
            });

            Voce(pratiche, "Deposito telematico (PCT)", () =>
            {
                long codPratica = ScegliPratica("Deposito telematico");
                if (codPratica > 0)
                    new PCTAlbero.FormDepositoTelematico((int)codPratica, 0, VariabiliGlobali.StatoLicenza == VariabiliGlobali.StatoRegistrazione.Registrata).Show(this);
            });
            // I file scelti, col tipo dato in FormTipoFileAttestazione, danno il modello: copia analogica, scansione (per immagine), altrimenti copia informatica.
            Voce(pratiche, "Attestazione di conformità", () =>
            {
                // The case, the lawyer and the file dialog are all fetched first. The check below
                // short-circuits, so the dialog is shown only when a case was picked and the
                // logged user is among the lawyers with a tax code.
                long codPratica = ScegliPratica("Attestazione di conformità");
                Avvocato avvocato = DbUtils.GetAvvocatiConCodiceFiscale().FirstOrDefault(a => a.CodUtente == VariabiliGlobali.CodUtenteLoggato);
                OpenFileDialog scelta = OpenFileDialogFast.Create(new List<OpenFileDialogFast.TipoFile> { OpenFileDialogFast.TipoFile.TuttiIfile }, true, "Selezionare i file da attestare", VariabiliGlobali.PercorsoSfoglia_GeneratoreConformità);
                if (codPratica <= 0 || avvocato == null || scelta.ShowDialog(this) != DialogResult.OK)
                    return;
                // Remembered so the next attestation opens in the folder of the first chosen file.
                VariabiliGlobali.PercorsoSfoglia_GeneratoreConformità = System.IO.Path.GetDirectoryName(scelta.FileName);
                // The argument tells the type prompt whether exactly one file was chosen.
                FileAttestazione.TipoFileAllegato tipo = FormTipoFileAttestazione.PermettiSceltaTipoFile(scelta.FileNames.Length == 1);
                // Every chosen file gets the same attachment type. The fingerprints question is
                // asked before the generator opens and its answer is passed as the last argument.
                GeneratoreConformitàLibera frm = new GeneratoreConformitàLibera(tipo == FileAttestazione.TipoFileAllegato.CopiaAnalogica ? TipologiaAttestazione.DepositoCartaceo : tipo == FileAttestazione.TipoFileAllegato.Immagine ? TipologiaAttestazione.DepositoInformaticoPerImmagine : TipologiaAttestazione.DepositoInformaticoDaFascicolo,
                    codPratica, avvocato, scelta.FileNames.Select(f => new FileAttestazione(f, "", tipo)).ToList(), MessageBox.Show(this, "Inserire le impronte dei file?", "Attestazione di conformità", MessageBoxButtons.YesNo) == DialogResult.Yes);
                // The generated file is opened only when the generator closes with OK.
                if (frm.ShowDialog(this) == DialogResult.OK)
                    Utilita.ApriFile(frm.PathFileGenerato);
            });

            ToolStripMenuItem posta = Menu("Posta");
            Voce(posta, "Nuova email", () => new FormInvioEmailGenerica(EmailBozza.CreaBozza()).ShowDialog(this));
            // Runs asynchronously. The callback shows the error text, or else the number of new
            // messages, reading the result as a collection.
            Voce(posta, "Scarica posta", () => MailManager.Mail.ScaricaPosta.Avvia(VariabiliGlobali.CodUtenteLoggato, (o, r) => MessageBox.Show(this, r.Error != null ? r.Error.Message : "Email nuove: " + ((System.Collections.ICollection)r.Result).Count)));
            // La fattura (XML) firmata CAdES col certificato dell'avvocato e inviata dalla PEC per la fatturazione all'indirizzo SDI delle sue impostazioni.
            Voce(posta, "Fattura elettronica allo SDI", () =>
            {
                // With no invoicing PEC the message appears and the file dialog is never shown.
                AccountEmail pec = DbUtils.GetDatiPEC_PerFatturazione(VariabiliGlobali.CodUtenteLoggato);
                OpenFileDialog scelta = OpenFileDialogFast.Create(new List<OpenFileDialogFast.TipoFile> { OpenFileDialogFast.TipoFile.TuttiIfile }, false, "Selezionare la fattura elettronica (XML)");
                if (pec == null)
                    MessageBox.Show(this, "Nessuna PEC per la fatturazione configurata.", "Fattura elettronica");
                else if (scelta.ShowDialog(this) == DialogResult.OK)
                {
                    // The chosen XML is signed with the certificate of the logged lawyer, looked
                    // up by tax code. A null result skips sending and shows no message.
                    System.IO.FileInfo firmato = UtilitaFatturazioneElettronica.FirmaXml(new System.IO.FileInfo(scelta.FileName), DbUtils.GetAvvocatiConCodiceFiscale().First(a => a.CodUtente == VariabiliGlobali.CodUtenteLoggato).CodiceFiscale);
                    // Both the original and the signed file are sent, filed under the email
                    // subfolder for invoices. The success message appears only when InviaFattura
                    // returns true.
                    if (firmato != null && UtilitaFatturazioneElettronica.InviaFattura(Agenda.SettingsTariffazione.GetSettingsFatturazione_Utente(VariabiliGlobali.CodUtenteLoggato).IndirizzoPecSdi, scelta.FileName, firmato.FullName, pec,
                            System.IO.Path.GetFileNameWithoutExtension(scelta.FileName), System.IO.Path.Combine(VariabiliGlobali.SubFolderEmail, VariabiliGlobali.SubFolderFatture), this))
                        MessageBox.Show(this, "Fattura elettronica inviata allo SDI.", "Fattura elettronica");
                }
            });

            ToolStripMenuItem strumenti = Menu("Strumenti");
            Voce(strumenti, "Calcola impronta (checksum)", () => new FormCalcolaChecksum().ShowDialog(this));
            Voce(strumenti, "Unisci PDF", () => new FormMergePDF().ShowDialog(this));
            Voce(strumenti, "Processo telematico amministrativo/tributario", () =>
            {
                long codPratica = ScegliPratica("Processo telematico");
                FormNuovoPT frm = new FormNuovoPT(null, false);
                // The form is built even when no case was picked, but short-circuiting means it is
                // shown only for a real case.
                if (codPratica <= 0 || frm.ShowDialog(this) != DialogResult.OK)
                    return;
                // I file scelti vanno negli allegati e, non firmati, tra i file da inviare del processo, col tipo di firma e di file dati loro in FormTipoFirma;
                // l'attestazione di conformità che li elenca vi si aggiunge come allegato.
                ProcessoTelematico pt = ProcessoTelematico.GetProcessoTelematico(ProcessoTelematico.InsertIntoDbProcessoTelematico(frm.DescrizioneScelta, codPratica, frm.TipologiaScelta));
                Avvocato avvocato = DbUtils.GetAvvocatiConCodiceFiscale().FirstOrDefault(a => a.CodUtente == VariabiliGlobali.CodUtenteLoggato);
                OpenFileDialog scelta = OpenFileDialogFast.Create(new List<OpenFileDialogFast.TipoFile> { OpenFileDialogFast.TipoFile.TuttiIfile }, true, "Selezionare i file da depositare", VariabiliGlobali.PercorsoSfoglia_ProcessoTelematico);
                if (pt == null || avvocato == null || scelta.ShowDialog(this) != DialogResult.OK)
                    return;
                VariabiliGlobali.PercorsoSfoglia_ProcessoTelematico = System.IO.Path.GetDirectoryName(scelta.FileName);
                // The first flag is true only when every chosen file is a PDF. The action stops
                // unless the prompt returns OK.
                Tuple<DialogResult, FirmaDigitale.TipoFirma, ProcessoTelematico.Allegato.TipoFileAllegato> tipi = FormTipoFirma.ChiediTipoFirmaAndTipoFile(scelta.FileNames.All(Utilita.IsFilePdf), pt.GetTipologia());
                if (tipi.Item1 != DialogResult.OK)
                    return;
                // CreateDirectory does nothing when the folder exists, so repeated runs are
                // harmless.
                System.IO.Directory.CreateDirectory(pt.PercorsoAllegati_PerArchiviazione);
                System.IO.Directory.CreateDirectory(pt.PercorsoAllegati_PerInvio);
                // Each file is copied into both folders, overwriting any file of the same name. It
                // gets one database row, with its size taken from the source file and the
                // signature and file types from the prompt.
                foreach (string file in scelta.FileNames)
                {
                    System.IO.File.Copy(file, System.IO.Path.Combine(pt.PercorsoAllegati_PerArchiviazione, System.IO.Path.GetFileName(file)), true);
                    System.IO.File.Copy(file, System.IO.Path.Combine(pt.PercorsoAllegati_PerInvio, System.IO.Path.GetFileName(file)), true);
                    ProcessoTelematico.SalvaAllegatoSuDb(pt.ID, ProcessoTelematico.Allegato.Tipo.AllegatoGenerico, System.IO.Path.GetFileName(file), "", DateTime.Now, new System.IO.FileInfo(file).Length, tipi.Item2, tipi.Item3, "", true);
                }
                // Reloaded so the attachments just saved are in pt before the generator reads
                // them.
                pt.CaricaAllegatiFromDb();
                // Set before GeneratoreConformitàPT is built from pt.
                pt.SetFlag_InserisciImprontaAttestazioneConformità(MessageBox.Show(this, "Inserire le impronte dei file?", "Attestazione di conformità", MessageBoxButtons.YesNo) == DialogResult.Yes);
                GeneratoreConformitàPT gen = new GeneratoreConformitàPT(pt, avvocato);
                if (gen.ShowDialog(this) != DialogResult.OK)
                    return;
                // The attestation goes only into the archive folder, under the fixed file name.
                // Its row uses the signature type required by law, and its last flag differs from
                // the one given to the files copied above.
                System.IO.File.Copy(gen.PathFileGenerato, System.IO.Path.Combine(pt.PercorsoAllegati_PerArchiviazione, ProcessoTelematico.NomeFileAttestazioneConformità_pdf), true);
                ProcessoTelematico.SalvaAllegatoSuDb(pt.ID, ProcessoTelematico.Allegato.Tipo.AttestazioneConformità, ProcessoTelematico.NomeFileAttestazioneConformità_pdf, "", DateTime.Now, new System.IO.FileInfo(gen.PathFileGenerato).Length,
                    pt.GetTipoFirmaPrevistoDallaNormativa(), ProcessoTelematico.Allegato.TipoFileAllegato.OriginaleInformatico, "", false);
                pt.SetAttestazioneGenerataByAgenda(true);
                pt.SetFirmatario(avvocato.CodUtente);
                Utilita.ApriFile(gen.PathFileGenerato);
            });
            // Opens the calculator with every field empty.
            Voce(strumenti, "Calcola codice fiscale", () => new PCTAlbero.CalcolaCodiceFiscale("", "", null, "", "", "").ShowDialog(this));
            Voce(strumenti, "Comuni ISTAT", () => new PCTAlbero.frmComuniIstat().ShowDialog(this));
            Voce(strumenti, "Segnalazioni interruzioni", () => new Agenda.FormSegnalazioneInterruzioni().Show(this));

            ToolStripMenuItem aiuto = Menu("?");
            Voce(aiuto, "Tutorial", () => Tutorial.Tutorial.AvviaFormTutorial());

            // Runs after the window first appears, so the start-up checks see a running message
            // loop.
            Shown += FormMain_Shown;
        }

        /// <summary>
        /// What the program shows by itself once it is open: the mandatory update when the database is newer (its only
        /// way out ends the program), the offer of a newer version (checked now that the message loop runs, so that the
        /// offer is built on this thread), the tutorials not yet watched.
        /// </summary>
        private void FormMain_Shown(object sender, EventArgs e)
        {
            if (VariabiliGlobali.VersioneSoftwareNonAllineataConDatabase)
            {
                // Its only way out, "Chiudi Agenda", calls Application.Exit: under Mono that disposes the windows, but its quit
                // never reaches the main loop (posted to the disposed main window), so the process is ended here.
                new FormAggiornamentoObbligatorio().ShowDialog(this);
                Environment.Exit(0);
            }
            Utilities.SoftwareUpdate.CheckVersion.CheckVersione(VariabiliGlobali.VersioneAgenda, Program.VersioneControllata);
            // Gives the tutorial the user chose to watch, or null when none was proposed or none
            // was chosen.
            Tutorial.Tutorial daAprire = Tutorial.FormProponiTutorial.ShowDialogIfNecessary();
            if (daAprire != null)
                Tutorial.Tutorial.AvviaFormTutorial(daAprire);
        }

        private ToolStripMenuItem Menu(string testo)
        {
            ToolStripMenuItem voce = new ToolStripMenuItem(testo);
            menu.Items.Add(voce);
            return voce;
        }

        /// <summary>
        /// The click handler ignores sender and args and just runs the action.
        /// </summary>
        private static void Voce(ToolStripMenuItem padre, string testo, Action azione)
        {
            padre.DropDownItems.Add(new ToolStripMenuItem(testo, null, (s, e) => azione()));
        }

        /// <summary>
        /// The courts the user wrote by hand (Trovato = 0), each with the known offices of the town its text names.
        /// </summary>
        private static Dictionary<int, IEnumerable<UfficioGiudiziario>> ForiDaCorreggere()
        {
            // Key: ID_Foro; value: the offices found for that court's text. A repeated ID would
            // overwrite the earlier entry.
            Dictionary<int, IEnumerable<UfficioGiudiziario>> fori = new Dictionary<int, IEnumerable<UfficioGiudiziario>>();
            foreach (DataRow riga in DbUtils.RiempiDataTable(VariabiliGlobali.strPathDatabaseAgenda, "SELECT ID_Foro, Foro FROM ForoPratica WHERE Trovato = 0").Rows)
            {
                string foro = riga["Foro"].ToString();
                // Substring match, ignoring case in the current culture: a court written as
                // "Tribunale di Roma" gets every office whose Città is "Roma". No match gives an
                // empty list, not a missing key.
                fori[Convert.ToInt32(riga["ID_Foro"])] = UfficioGiudiziario.Tutti.Where(u => foro.IndexOf(u.Città, StringComparison.CurrentCultureIgnoreCase) >= 0).ToList();
            }
            return fori;
        }

        /// <summary>
        /// The line the user picks from a list (double click or Apri), -1 for none.
        /// </summary>
        private int ScegliVoce(string titolo, IEnumerable<string> voci)
        {
            // The using block disposes the window, but the index is read before that, when return
            // evaluates.
            using (Form frm = new Form { Text = titolo, Width = 600, Height = 300, StartPosition = FormStartPosition.CenterParent })
            {
                ListBox lista = new ListBox { Dock = DockStyle.Fill };
                Button apri = new Button { Text = "Apri", Dock = DockStyle.Bottom, DialogResult = DialogResult.OK };
                lista.Items.AddRange(voci.ToArray<object>());
                // voci must hold at least one line. Starting on row 0 makes Apri without a click
                // return the first line.
                lista.SelectedIndex = 0;
                // Setting DialogResult on a modal window closes it, so a double click works like
                // Apri.
                lista.DoubleClick += (s, e) => frm.DialogResult = DialogResult.OK;
                // The list is added first so it is docked last and fills the space left above the
                // button docked at the bottom.
                frm.Controls.AddRange(new Control[] { lista, apri });
                frm.AcceptButton = apri;
                return frm.ShowDialog(this) == DialogResult.OK ? lista.SelectedIndex : -1;
            }
        }

        /// <summary>
        /// The case the user picks from the list of cases, 0 for none.
        /// </summary>
        private long ScegliPratica(string titolo)
        {
            using (Giurisprudenza.FormElencoPratiche frm = new Giurisprudenza.FormElencoPratiche(titolo))
            {
                frm.ShowDialog(this);
                // Stays 0 unless a row was picked, because the Activated handler clears it every
                // time the window becomes active.
                return frm.CodicePratica;
            }
        }
    }
}
