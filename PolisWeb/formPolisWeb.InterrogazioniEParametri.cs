/*
 * Keeps the form's current interrogazione in step with the checked row of olvInterrogazioni and
 * adapts the settore-specific controls to it. It also runs the agenda and scadenze searches,
 * colours grid rows by record state and opens or creates the local pratica for a grid row. It
 * tracks the SIECIC subprocedimento and idDfa, and builds and counts document downloads. Most
 * methods share queryCorrente, whose settore.Jpw picks the branch, plus the anno, numero and
 * subprocedimento text boxes. CreaNuovaPratica and ScaricaDocumentiAndAllegatiPratica fill those
 * boxes before starting work that reads them. Database work is wrapped in ConnectToDatabase and,
 * in a finally block, DisconnectFromDatabase.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using BrightIdeasSoftware;
using PolisWeb.Interrogazioni;
using Utilities;
using static PolisWeb.VarPolisWeb;

namespace PolisWeb {
    /// <summary>
    /// Le parti di formPolisWeb chiamate dagli altri pezzi della classe e dalle altre finestre:
    /// interrogazione corrente, ricerche di agenda e scadenze, griglie, subprocedimenti e documenti.
    /// </summary>
    public partial class formPolisWeb : Form
    {
        #region Interrogazioni

        /// <summary>
        /// L'interrogazione corrente è quella spuntata nell'elenco (o, se nessuna, la prima); la
        /// scelta è salvata nelle impostazioni dell'utente.
        /// </summary>
        public void AggiornaQueryCorrente()
        {
            // When nothing is checked, the first listed query wins; for example, with rows A and B
            // and no check, A becomes current and the block further down checks it. An empty list
            // yields null.
            Polisquery scelta = olvInterrogazioni.CheckedObject as Polisquery ?? olvInterrogazioni.Objects.Cast<Polisquery>().FirstOrDefault();
            // Cambiando interrogazione, idDfa e subprocedimenti del fascicolo precedente non valgono più.
            if (scelta?.ID != queryCorrente?.ID)
                PulisciSubProcedimenti();
            // Both fields get the same object. The comparison above runs first because it needs
            // the previous queryCorrente.
            queryCorrente = scelta;
            InterrogazioneCorrente = scelta;
            if (scelta != null && olvInterrogazioni.CheckedObject == null)
                olvInterrogazioni.CheckedObject = scelta;
            // The setting is written only when the chosen ID differs from the stored one, so
            // re-selecting the same query makes no config call.
            if (scelta != null && SettingsUtente != null && SettingsUtente.IdPolisqueryPolisweb != scelta.ID)
            {
                SettingsUtente.IdPolisqueryPolisweb = (int)scelta.ID;
                WebServicesUtils.salvaConfig(SettingsUtente.CodUtenteImpersonato, ParConfig_IdPolisqueryPolisweb, scelta.ID.ToString(), CommentoConfig_IdPolisqueryPolisweb);
            }
            // GestisciLayoutInBaseAlSettore reads queryCorrente.settore without a null check, so
            // it runs only when a query exists.
            if (queryCorrente != null)
                GestisciLayoutInBaseAlSettore();
        }

        /// <summary>
        /// I tab e le opzioni che valgono solo per alcuni settori.
        /// </summary>
        private void GestisciLayoutInBaseAlSettore()
        {
            // In SIECIC the subprocedimento comes from the combo, which writes TxtSubprocedimento,
            // so the text box is read-only there.
            bool siecic = queryCorrente.settore.Jpw == settoreSIECIC;
            CmbSubprocedimento.Visible = siecic;
            TxtSubprocedimento.Enabled = !siecic;
            // The three document-option controls and the two legends switch together on SIGP: the
            // options and the two-type legend for other settori, the one-type legend for SIGP.
            PnlOpzioniDocumenti.Enabled = queryCorrente.settore.Jpw != settoreSIGP;
            legendaDocumenti2Tipi.Visible = queryCorrente.settore.Jpw != settoreSIGP;
            legendaDocumenti1Tipo.Visible = queryCorrente.settore.Jpw == settoreSIGP;
        }

        /// <summary>
        /// Elimina dal database le interrogazioni selezionate nell'elenco.
        /// </summary>
        public static void EliminaInterrogazioni(ObjectListView olv)
        {
            // ToList takes a snapshot of the selection, so the loop walks a fixed list while each
            // ID is deleted.
            foreach (Polisquery query in olv.SelectedObjects.Cast<Polisquery>().ToList())
                Polisquery.Elimina(query.ID);
        }

        /// <summary>
        /// Verde se sincronizzata nelle ultime 24 ore, giallo nell'ultima settimana, rosso se prima o mai.
        /// </summary>
        public static void ColoraCelleDataUltimaEsecuzione(FormatCellEventArgs e)
        {
            // A missing model or a null date falls through to Arancione. The limits are strict: a
            // run exactly 24 hours old is Giallo, and one 3 days old is also Giallo because it is
            // after now minus 7 days.
            DateTime? ultima = (e.Model as Polisquery)?.UltimaEsecuzione;
            if (ultima.HasValue && ultima.Value > DateTime.Now.AddDays(-1))
                e.SubItem.BackColor = VerdeChiaro;
            else if (ultima.HasValue && ultima.Value > DateTime.Now.AddDays(-7))
                e.SubItem.BackColor = Giallo;
            else
                e.SubItem.BackColor = Arancione;
        }

        /// <summary>
        /// Delete is offered only while at least one interrogazione is selected.
        /// </summary>
        private void AggiornaAbilitazioneTasti()
        {
            btnEliminaInterr.Enabled = olvInterrogazioni.SelectedObjects.Count > 0;
        }

        private void InizializzaListViewLayout()
        {
            // Gives each list column a fixed short index, 0 to 4, in the order Ente, Settore,
            // Registro, Ruolo, last sync date.
            IdColonneLv = new Dictionary<System.Windows.Forms.ColumnHeader, short>
            {
                { colEnte, 0 }, { colSettore, 1 }, { colRegistro, 2 }, { colRuolo, 3 }, { ColDataUltimaSincronizzazione, 4 }
            };
        }

        private void btnAggiungiInterr_Click(object sender, EventArgs e)
        {
            // The dialog is disposed by the using block. Only an OK result reloads the list and
            // re-picks the current query.
            using (Forms.NuovaPolisquery form = new Forms.NuovaPolisquery(SettingsUtente.CodUtenteImpersonato, false))
            {
                if (form.ShowDialog(this) == DialogResult.OK)
                {
                    AggiornaOlvInterrogazioni(false);
                    AggiornaQueryCorrente();
                }
            }
        }

        private void btnEliminaInterr_Click(object sender, EventArgs e)
        {
            // With no selection the method returns without asking; otherwise a No answer stops it.
            if (olvInterrogazioni.SelectedObjects.Count == 0 ||
                MessageBox.Show("Eliminare le interrogazioni selezionate?", "Conferma richiesta", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                return;
            EliminaInterrogazioni(olvInterrogazioni);
            // The list is reloaded before AggiornaQueryCorrente. If the current query was deleted,
            // a different ID is picked and the subprocedimento state is cleared.
            AggiornaOlvInterrogazioni(false);
            AggiornaQueryCorrente();
        }

        private void olvInterrogazioni_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            // Only a check reacts; unchecking a row leaves queryCorrente unchanged until another
            // row is checked.
            if (e.Item.Checked)
            {
                // Assigning CheckedObject makes this row the one checked object that
                // AggiornaQueryCorrente reads.
                olvInterrogazioni.CheckedObject = ((OLVListItem)e.Item).RowObject;
                AggiornaQueryCorrente();
            }
        }

        #endregion

        #region Parametri e impostazioni

        /// <summary>
        /// Le interrogazioni si possono eseguire solo con un'interrogazione scelta e con certificato
        /// e codice fiscale salvati nelle impostazioni.
        /// </summary>
        private bool ParametriConnessioneOK()
        {
            // During Aggiorna tutto (AggiornaTuttoRunning) the messages are suppressed but false
            // is still returned, so a batch run skips the step silently.
            if (queryCorrente == null)
            {
                if (!AggiornaTuttoRunning)
                    MessageBox.Show("Scegliere un'interrogazione dall'elenco (tasto +)", "ATTENZIONE", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }
            if (SettingsUtente == null || string.IsNullOrWhiteSpace(SettingsUtente.SerialeCertificato) || string.IsNullOrWhiteSpace(SettingsUtente.CodiceFiscale))
            {
                if (!AggiornaTuttoRunning)
                    MessageBox.Show(Autenticazione_FallitaParametriNonSalvati, "ATTENZIONE", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }
            return true;
        }

        public string GetAnnoRuoloImport()
        {
            // In CASS, anno and numero come from NRGText of the first selected Cassazione row: the
            // first four characters are the anno and the rest the numero. A row must be selected
            // and the text must be at least four characters, or the indexer or Substring throws.
            if (queryCorrente.settore.Jpw == settoreCASS)
                return dgvCassazioneRisultati.SelectedRows[0].Cells["NRGText"].Value.ToString().Substring(0, 4);
            return TxtAnno.Text.Trim();
        }

        public string GetNumeroRuoloImport()
        {
            if (queryCorrente.settore.Jpw == settoreCASS)
                return FormattaNumeroRuolo(dgvCassazioneRisultati.SelectedRows[0].Cells["NRGText"].Value.ToString().Substring(4));
            // Outside CASS the numero is the text box value passed through
            // Utilita.GetNumeroRuolo8Cifre.
            return Utilita.GetNumeroRuolo8Cifre(TxtNumero.Text);
        }

        private bool GetScadenzaTermini()
        {
            return true;
        }

        public void SetAnnoRuoloControls(string anno)
        {
            TxtAnno.Text = anno;
        }

        public void SetNumeroRuoloControls(string numero)
        {
            TxtNumero.Text = numero;
        }

        public void SetSubProcedimentiControls(string subProcedimento)
        {
            TxtSubprocedimento.Text = subProcedimento;
        }

        /// <summary>
        /// Stores with the idDfa the anno/numero pair then in the text boxes, so callers must fill
        /// TxtAnno and TxtNumero first, as CreaNuovaPratica does.
        /// </summary>
        public void SetIdDfa(string idDfa)
        {
            _idDfa = idDfa;
            _AnnoNumeroIdDfa = AnnoNumeroInseriti();
        }

        private string AnnoNumeroInseriti()
        {
            // For example, anno "2023" and numero "123" give "2023/123"; the order is anno then
            // numero, unlike the numero/anno string in VisualizzaDettaglioPratica.
            return TxtAnno.Text.Trim() + "/" + TxtNumero.Text.Trim();
        }

        /// <summary>
        /// Il SIGP dà solo le copie; negli altri settori l'originale si chiede se le impostazioni
        /// dicono di scaricare i duplicati.
        /// </summary>
        private bool GetSettingRichiediOriginale(SettorePolisweb settore)
        {
            // Both SIGP and CASS return false whatever the settings; every other settore follows
            // RichiediOriginale.
            if (settore.Jpw == settoreSIGP || settore.Jpw == settoreCASS)
                return false;
            return RichiediOriginale;
        }

        public void UpdateCheckRichiediOriginaleFromSettings()
        {
            // Without user settings the radio buttons keep their current state.
            if (SettingsUtente == null)
                return;
            // Each radio is set from an equality test, so exactly one is checked when
            // OpzioniDocumenti holds one of the three values, and none otherwise.
            RbDocSoloCopie.Checked = SettingsUtente.OpzioniDocumenti == ImpostazioniUtente.OpzioniDownloadDocumenti.SoloCopie;
            RbDocSoloDuplicati.Checked = SettingsUtente.OpzioniDocumenti == ImpostazioniUtente.OpzioniDownloadDocumenti.SoloDuplicati;
            RbDocDuplicatiAndCopie.Checked = SettingsUtente.OpzioniDocumenti == ImpostazioniUtente.OpzioniDownloadDocumenti.CopieAndDuplicati;
        }

        #endregion

        #region Ricerche

        /// <summary>
        /// Svuota ricerche, griglie ed elenchi prima di una nuova interrogazione.
        /// </summary>
        public void PulisciTuttiControlli()
        {
            // Empties the agenda and scadenze results of all three settori, not only the current
            // one.
            infoAgendaSicid.Clear(); infoRicercaAgendaSiecic.Clear(); infoAgendaSigp.Clear();
            infoScadenzeSicid.Clear(); infoScadenzeSiecic.Clear(); infoScadenzeSigp.Clear();
            foreach (DataGridView griglia in new[] { dgvAgenda, dgvRicercaScadenze, dgvStoricoFascicolo, dgvDocumentiFascicolo, dgvParti, dgvProfiloFascicolo })
            {
                // DataSource is cleared before Rows.Clear because a data-bound DataGridView throws
                // when its rows are cleared directly.
                griglia.DataSource = null;
                griglia.Rows.Clear();
            }
            listPraticheA.Items.Clear();
            listPraticheS.Items.Clear();
            TxtAnno.Text = ""; TxtNumero.Text = ""; TxtSubprocedimento.Text = "";
            // Also resets _idDfa and the combo, so the next search starts with no fascicolo
            // chosen.
            PulisciSubProcedimenti();
        }

        public void RicercaAgenda(DateTime dal, DateTime al)
        {
            // The period goes into fields, not arguments, so they are set before ExecuteAgenda.
            // The lists are emptied so earlier results do not mix with the new ones.
            dateParamDalAgenda = dal;
            dateParamAlAgenda = al;
            infoAgendaSicid.Clear(); infoRicercaAgendaSiecic.Clear(); infoAgendaSigp.Clear();
            ExecuteAgenda();
        }

        /// <summary>
        /// Cerca le scadenze del periodo, le mostra e le registra; restituisce quelle delle pratiche
        /// che non sono nel database (ElencoScadenze riceve tutte quelle trovate).
        /// </summary>
        public List<ScadenzaDB> RicercaScadenze(DateTime dal, DateTime al, ref Label lblStato, out List<WebServicesTypes.Parametri> ElencoScadenze)
        {
            dateParamDalScadenze = dal;
            dateParamAlScadenze = al;
            infoScadenzeSicid.Clear(); infoScadenzeSiecic.Clear(); infoScadenzeSigp.Clear();
            // Refresh repaints the label now, before the search blocks the UI thread.
            lblStato.Text = "Ricerca scadenze in corso...";
            lblStato.Refresh();
            ExecuteRicercaScadenze();
            // ElencoScadenze is always a new list holding SICID, then SIECIC, then SIGP results,
            // even when only one settore returned any.
            ElencoScadenze = new List<WebServicesTypes.Parametri>();
            ElencoScadenze.AddRange(infoScadenzeSicid);
            ElencoScadenze.AddRange(infoScadenzeSiecic);
            ElencoScadenze.AddRange(infoScadenzeSigp);
            // Only interactive runs show results, and only for SICID, SIECIC and SIGP; in any
            // other settore, such as CASS, the grid is left as it is.
            if (!AggiornaTuttoRunning)
            {
                if (queryCorrente.settore.Jpw == settoreSICID) VisualizzaDatiDiRispostaSuGrid(infoScadenzeSicid, dgvRicercaScadenze);
                else if (queryCorrente.settore.Jpw == settoreSIECIC) VisualizzaDatiDiRispostaSuGrid(infoScadenzeSiecic, dgvRicercaScadenze);
                else if (queryCorrente.settore.Jpw == settoreSIGP) VisualizzaDatiDiRispostaSuGrid(infoScadenzeSigp, dgvRicercaScadenze);
                CaricaElencoPratiche(dgvRicercaScadenze, listPraticheS, true);
            }
            // In «Aggiorna tutto» le scadenze si registrano con la loro pratica, nella seconda fase: qui si
            // restituiscono soltanto quelle delle pratiche assenti dal database.
            List<ScadenzaDB> saltate = !AggiornaTuttoRunning ? AggiornaDatiLocaliScadenze(queryCorrente, ElencoScadenze)
                : ElencoScadenze.Where(s => DBUtils.GetCodPratica(s, queryCorrente) == "").Select(s => DBScadenzeUtils.CreaScadenza(s, 0, DateTime.Now, queryCorrente)).ToList();
            // The count shown is of all scadenze found, not of those returned.
            lblStato.Text = "Scadenze trovate: " + ElencoScadenze.Count;
            return saltate;
        }

        #endregion

        #region Griglie

        /// <summary>
        /// An out-of-range row index is ignored rather than throwing.
        /// </summary>
        private void SetDgvRowColorFromRecordState(DataGridView griglia, StatoRecord stato, int riga)
        {
            if (riga < 0 || riga >= griglia.Rows.Count)
                return;
            // AppenaCopiato gives VerdeChiaro, PresenteDb MarroneChiaro, and any other state
            // Arancione.
            griglia.Rows[riga].DefaultCellStyle.BackColor =
                stato == StatoRecord.AppenaCopiato ? VerdeChiaro : stato == StatoRecord.PresenteDb ? MarroneChiaro : Arancione;
        }

        private void SetDgvRowColorFromRecordState(DataGridView griglia, DBUtils.RecordScadenzaDB record, int riga)
        {
            // A null record counts as NonPresenteDb, so its row becomes Arancione.
            SetDgvRowColorFromRecordState(griglia, record == null ? StatoRecord.NonPresenteDb : record.StatoRecordDB, riga);
        }

        private void SetDgvRowColorFromRecordState(DataGridView griglia, StatoRecordDocumentoPw stato, int riga)
        {
            if (riga < 0 || riga >= griglia.Rows.Count)
                return;
            Color colore;
            // Copy and duplicate both present counts as fully stored, MarroneChiaro, the same as
            // PresenteDb. Only one of the two present gives Violetto, and unlisted states give
            // Arancione.
            switch (stato)
            {
                case StatoRecordDocumentoPw.AppenaCopiato: colore = VerdeChiaro; break;
                case StatoRecordDocumentoPw.CopiaAndDuplicatoPresenti:
                case StatoRecordDocumentoPw.PresenteDb: colore = MarroneChiaro; break;
                case StatoRecordDocumentoPw.SoloCopiaPresente:
                case StatoRecordDocumentoPw.SoloDuplicatoPresente: colore = Violetto; break;
                default: colore = Arancione; break;
            }
            griglia.Rows[riga].DefaultCellStyle.BackColor = colore;
        }

        /// <summary>
        /// Apre la pratica locale che ha il numero di ruolo scelto (dall'elenco o, se vuoto, dalla
        /// riga selezionata della griglia).
        /// </summary>
        private void VisualizzaDettaglioPratica(DataGridView griglia, string ruolo, bool mostraAvvisi)
        {
            // An empty ruolo is built from the selected row as numero/anno; with no selection it
            // stays empty and the lookup below is skipped.
            if (string.IsNullOrEmpty(ruolo) && griglia.SelectedRows.Count > 0)
            {
                int riga = griglia.SelectedRows[0].Index;
                ruolo = GetCellValue(griglia, riga, "NUMERORUOLO") + "/" + GetCellValue(griglia, riga, "ANNORUOLO");
            }
            // The text is split at the first slash: "123/2023" gives anno "2023" and numero "123",
            // passed in that order. No slash leaves codPratica "" and leads to the warning.
            int barra = (ruolo ?? "").IndexOf('/');
            // The subprocedimento always comes from the selected row, even when the caller
            // supplied ruolo; with no selection, row -1 is passed.
            string codPratica = barra < 0 ? "" :
                WebServicesUtils.GetCodPraticaDaNumeroRuolo(ruolo.Substring(barra + 1).Trim(), ruolo.Substring(0, barra).Trim(), GetCellValue(griglia, griglia.SelectedRows.Count > 0 ? griglia.SelectedRows[0].Index : -1, "SUBPROCEDIMENTO"), queryCorrente);
            if (codPratica == "")
            {
                if (mostraAvvisi)
                    MessageBox.Show("La pratica " + ruolo + " non è presente nel database locale", "ATTENZIONE", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // Nothing opens if no ApriPraticaDelegate is set; Convert.ToInt64 throws on a
            // non-numeric code.
            ApriPraticaDelegate?.Invoke(Convert.ToInt64(codPratica));
        }

        /// <summary>
        /// Crea la pratica locale per la riga selezionata della griglia (agenda o scadenze).
        /// </summary>
        private void CreaNuovaPratica(DataGridView griglia, bool daScadenze)
        {
            if (griglia.SelectedRows.Count == 0)
            {
                MessageBox.Show("Selezionare un evento", "ATTENZIONE", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // Anno and numero are written before SetIdDfa so the idDfa is stored with this row's
            // pair, not the previous one.
            int riga = griglia.SelectedRows[0].Index;
            SetAnnoRuoloControls(GetCellValue(griglia, riga, "ANNORUOLO"));
            SetNumeroRuoloControls(GetCellValue(griglia, riga, "NUMERORUOLO"));
            SetSubProcedimentiControls(GetCellValue(griglia, riga, "SUBPROCEDIMENTO"));
            SetIdDfa(GetCellValue(griglia, riga, "IDDFA"));
            // The fascicolo tab is selected first; Button.PerformClick raises Click only when the
            // button can be selected, and then the same download path as a manual click runs.
            tabServices.SelectedTab = tabFascicolo;
            BtnScaricaPratica.PerformClick();
        }

        #endregion

        #region Subprocedimenti

        private bool EsistonoSubProcedimenti()
        {
            // A single combo entry does not count; there must be at least two, and only in SIECIC.
            return queryCorrente.settore.Jpw == settoreSIECIC && CmbSubprocedimento.Items.Count > 1;
        }

        private void PulisciCmbSubProcedimenti()
        {
            CmbSubprocedimento.Items.Clear();
            CmbSubprocedimento.Text = "";
            CmbSubprocedimento.Enabled = false;
        }

        /// <summary>
        /// Also clears _idDfa and the error indicator on the combo; called whenever the query
        /// changes or the controls are cleared.
        /// </summary>
        private void PulisciSubProcedimenti()
        {
            PulisciCmbSubProcedimenti();
            _idDfa = "";
            SubProcBlinker.SetError(CmbSubprocedimento, "");
        }

        /// <summary>
        /// L'idDfa e il subprocedimento sono quelli del fascicolo scelto nella combo.
        /// </summary>
        private void AggiornaIdDfaFromComboSubProc()
        {
            // The combo entries are read as lining up with infoFascicolo by position. A missing
            // selection (-1) or an index past the list's end leaves every field unchanged.
            int indice = CmbSubprocedimento.SelectedIndex;
            if (indice < 0 || indice >= infoFascicolo.Count)
                return;
            _idDfa = infoFascicolo[indice].idDfa;
            _AnnoNumeroIdDfa = AnnoNumeroInseriti();
            _idFascicolo = infoFascicolo[indice].idFascicolo;
            // The text box gets the chosen fascicolo's subprocedimento; in SIECIC it is disabled,
            // so the combo is its only source.
            TxtSubprocedimento.Text = infoFascicolo[indice].subProcedimento;
        }

        /// <summary>
        /// Dei documenti SIECIC tiene solo quelli del subprocedimento scelto.
        /// </summary>
        private List<WebServicesTypes.DocumentoUtente> FiltraDocumentiSiecicXsubProcedimento(List<WebServicesTypes.DocumentoUtente> documenti)
        {
            if (documenti == null)
                return null;
            // Both sides are trimmed and a null subProcedimento counts as empty, so " 2 " matches
            // "2". A null list stays null rather than becoming empty.
            string sub = GetSubProcedimento().Trim();
            return documenti.Where(d => (d.subProcedimento ?? "").Trim() == sub).ToList();
        }

        /// <summary>
        /// Gli eventi dello storico appena letti vanno nella tabella Eventi della pratica.
        /// </summary>
        private void AggiornaEventiPratica()
        {
            // One timestamp is used for every event saved in this run.
            DateTime adesso = DateTime.Now;
            if (queryCorrente.settore.Jpw == settoreSIGP)
            {
                // SIGP saves through SigipDbManager and returns early, so its storico grid is not
                // recoloured here.
                new SigipDbManager(queryCorrente).SaveServStoricoFascicolo(infoStoricoFascicoloSigp, adesso);
                return;
            }
            DBAgendaUtils gestore = new DBAgendaUtils();
            // The SICID events are registered for every non-SIGP settore, SIECIC included, before
            // the SIECIC-specific events.
            foreach (WebServicesTypes.Evento evento in infoStoricoFascicoloSicid)
                gestore.RegistraEventoSulDB(evento, adesso, queryCorrente);
            if (queryCorrente.settore.Jpw == settoreSIECIC)
            {
                // SIECIC events are tied to the pratica through the idDfa. When no pratica matches
                // (""), none are inserted; otherwise only events whose state is NonPresenteDb are,
                // so a rerun adds no duplicates.
                string codPratica = WebServicesUtils.GetCodPraticaDaIdDFA(GetIdDfa());
                foreach (WebServicesTypes.EventoEsecuzioniCivili evento in infoStoricoFascicoloSiecic)
                    if (codPratica != "" && gestore.GetStatoRecord(evento, adesso, GetIdDfa()) == StatoRecord.NonPresenteDb)
                        gestore.InsertEvento(new EventoDB { CodPratica = codPratica, Descrizione = evento.desc, Data = evento.data, DataRegistrazione = evento.dataReg,
                                                            IDDocumento = evento.idDocumento, AttorePrincipale = evento.creditori, ConvenutoPrincipale = evento.debitori, DataOraInsertDbPW = adesso });
            }
            ColoraRigheGriglia(dgvStoricoFascicolo);
        }

        #endregion

        private void CmbSubprocedimento_SelectedIndexChanged(object sender, EventArgs e)
        {
            AggiornaIdDfaFromComboSubProc();
        }

        /// <summary>
        /// Legge il profilo del fascicolo indicato e apre l'elenco delle pratiche locali, da cui lo
        /// si importa come nuova pratica o lo si associa a una esistente.
        /// </summary>
        private void BtnScaricaPratica_Click(object sender, EventArgs e)
        {
            // Anno and numero are checked before connecting, so an invalid entry never opens the
            // database.
            if (!ParametriAnnoNumeroValidi())
                return;
            try
            {
                // The finally block disconnects even when the connection or the parameter check
                // fails.
                if (!DBManager.ConnectToDatabase() || !ParametriConnessioneOK())
                    return;
                ErrorManager.DisattivaESvuota();
                // The import time is set once here, before the profile is read.
                _DataImportPW = DateTime.Now;
                if (queryCorrente.settore.Jpw == settoreSIGP)
                    ExecuteProfiloAndDocumentiFascicoloSIGP(false, true, false);
                else
                {
                    // Nel SIECIC il fascicolo (idDfa, che lega alla pratica storico ed eventi) si individua prima per numero.
                    if (!ParametroIdDfaValido())
                        ExecuteRicercaFascicoloPerNumero();
                    ExecuteProfiloFascicolo();
                }
                DatiPratica dati = GetRecordDati();
                // A null PF_idUfficio means no fascicolo was found. Only SICID shows a message;
                // the other settori return silently.
                if (dati.PF_idUfficio == null)
                {
                    if (queryCorrente.settore.Jpw == settoreSICID)
                        MessageBox.Show("Non è stato individuato alcun fascicolo corrispondente ai parametri di ricerca inseriti", "Servizio Profilo Fascicolo", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
                // The list window receives this form and the profile data; it is modal and
                // disposed when closed.
                using (FormElencoPratiche elenco = new FormElencoPratiche(this, dati))
                    elenco.ShowDialog(this);
            }
            finally
            {
                DBManager.DisconnectFromDatabase();
            }
        }

        private void BtnScaricaStorico_Click(object sender, EventArgs e)
        {
            try
            {
                // Both the connection and the parameters must be fine for the storico to be read;
                // the finally block disconnects either way.
                if (DBManager.ConnectToDatabase() && ParametriConnessioneOK())
                {
                    ErrorManager.DisattivaESvuota();
                    ExecuteStoricoFascicolo();
                }
            }
            finally
            {
                DBManager.DisconnectFromDatabase();
            }
        }

        #region Documenti

        /// <summary>
        /// I dati del documento della riga della griglia documenti, in _datiDocumentoSelezionato.
        /// </summary>
        private void SettaParamIdDocPerDownloadDoc(int riga, bool silenzioso)
        {
            DatiDocumentoDb dati = new DatiDocumentoDb();
            // An empty IDDOCUMENTO cell falls back to IDCAT.
            dati.IdDocumento = GetCellValue(dgvDocumentiFascicolo, riga, "IDDOCUMENTO");
            if (dati.IdDocumento == "")
                dati.IdDocumento = GetCellValue(dgvDocumentiFascicolo, riga, "IDCAT");
            // An empty IdAllegato marks the main document, which EsisteDocumento and
            // ComponiNomeDocumento both test.
            dati.IdAllegato = "";
            dati.Tipo = GetCellValue(dgvDocumentiFascicolo, riga, "TIPO");
            DateTime deposito;
            // A date that will not parse leaves DataDeposito at its default.
            if (DateTime.TryParse(GetCellValue(dgvDocumentiFascicolo, riga, "DATADEPOSITO"), out deposito))
                dati.DataDeposito = deposito;
            // These read the text boxes, or in CASS the selected Cassazione row, so those must
            // already describe this document's fascicolo.
            dati.AnnoRuolo = GetAnnoRuoloImport();
            dati.NumeroRuolo = GetNumeroRuoloImport();
            dati.SubProcedimento = GetSubProcedimento();
            dati.NumeroAnnoSubpro = Utilita.GetNumeroRuoloAccorpato(dati.AnnoRuolo, dati.NumeroRuolo, dati.SubProcedimento);
            dati.NomeFileOriginalePW = GetCellValue(dgvDocumentiFascicolo, riga, "NOMEFILEORIGINALE");
            dati.Descrizione = GetCellValue(dgvDocumentiFascicolo, riga, "TIPOATTO");
            // With no TIPOATTO, the TIPO value serves as the description.
            if (dati.Descrizione == "") dati.Descrizione = dati.Tipo;
            dati.Autore = GetCellValue(dgvDocumentiFascicolo, riga, "AUTORE");
            dati.IsDocumento = true;
            // SIECIC finds the pratica through the current idDfa; the other settori use anno,
            // numero and subprocedimento.
            dati.CodicePratica = queryCorrente.settore.Jpw == settoreSIECIC ? WebServicesUtils.GetCodPraticaDaIdDFA(GetIdDfa())
                               : WebServicesUtils.GetCodPraticaDaNumeroRuolo(dati.AnnoRuolo, dati.NumeroRuolo, dati.SubProcedimento, queryCorrente);
            _datiDocumentoSelezionato = dati;
            // In silent mode, or for an out-of-range row, the grid selection is left alone.
            if (!silenzioso && riga >= 0 && riga < dgvDocumentiFascicolo.Rows.Count)
                dgvDocumentiFascicolo.Rows[riga].Selected = true;
        }

        /// <summary>
        /// Vero se il documento (o l'allegato) è già fra i documenti della pratica, come copia o
        /// come duplicato secondo Originale.
        /// </summary>
        private bool EsisteDocumento(DatiDocumentoDb dati, bool Originale)
        {
            // With no pratica code nothing can be stored yet, so the answer is false.
            if (string.IsNullOrEmpty(dati.CodicePratica))
                return false;
            bool documento = string.IsNullOrEmpty(dati.IdAllegato);
            string id = documento ? dati.IdDocumento : dati.IdAllegato;
            // A match must agree on kind (document or attachment), PW id and the OriginalePW flag,
            // so a copy and a duplicate of the same document are checked separately.
            return DBUtils.GetDocumentiPratica(dati.CodicePratica).Any(doc => doc.IsDocumento == documento && doc.IdDocumentoPW == id && doc.OriginalePW == Originale);
        }

        private void InserisciRisultato(RisultatoDownload risultato, ContatoreDocumenti contatore, bool isDocumento)
        {
            if (isDocumento)
            {
                // Any result other than success or already-present counts as an error.
                if (risultato == RisultatoDownload.ScaricatoConSuccesso) contatore.numeroDocumentiScaricati++;
                else if (risultato == RisultatoDownload.DocumentoGiàPresenteNelDb) contatore.numeroDocumentiGiaPresentiDb++;
                else contatore.numeroDocumentiErroriDownload++;
            }
            else
            {
                if (risultato == RisultatoDownload.ScaricatoConSuccesso) contatore.numeroAllegatiScaricati++;
                else if (risultato == RisultatoDownload.DocumentoGiàPresenteNelDb) contatore.numeroAllegatiGiaPresentiDb++;
                else contatore.numeroAllegatiErroriDownload++;
            }
        }

        /// <summary>
        /// Il nome del file locale: numero di ruolo, id del documento (e dell'allegato) e il nome
        /// originale del registro, senza caratteri non validi nei nomi di file.
        /// </summary>
        private string ComponiNomeDocumento(DatiDocumentoDb dati)
        {
            // For example, NumeroAnnoSubpro "R1", IdDocumento "55", no attachment and original
            // name "atto:1.pdf" give "R1_55_atto-1.pdf"; a missing original name becomes
            // "documento".
            string originale = string.IsNullOrEmpty(dati.NomeFileOriginalePW) ? "documento" : dati.NomeFileOriginalePW;
            string nome = (dati.NumeroAnnoSubpro ?? "") + "_" + dati.IdDocumento + (string.IsNullOrEmpty(dati.IdAllegato) ? "" : "_" + dati.IdAllegato) + "_" + originale;
            // Every character that Path.GetInvalidFileNameChars reports for the running platform
            // becomes '-'.
            foreach (char c in Path.GetInvalidFileNameChars())
                nome = nome.Replace(c, '-');
            return nome;
        }

        private string ComponiNomeDocumentoSigp(string idDocumento)
        {
            // For example, id "77" gives "Sentenza_77.pdf".
            return "Sentenza_" + idDocumento + ".pdf";
        }

        /// <summary>
        /// Scarica documenti e allegati del fascicolo di una pratica (da "Aggiorna tutto"),
        /// aggiornando i conteggi.
        /// </summary>
        public void ScaricaDocumentiAndAllegatiPratica(string CodPratica, int Anno, string Numero, string SubProcedimento,
                                                        ContatoreDocumenti Contatore, LabelsConteggiDoc Etichette)
        {
            // The controls are filled first because GetAnnoRuoloImport and the document query read
            // anno, numero and subprocedimento from them.
            SetAnnoRuoloControls(Anno.ToString());
            SetNumeroRuoloControls(Numero);
            SetSubProcedimentiControls(SubProcedimento);
            // If the documents cannot be read, the method returns with neither counters nor labels
            // touched.
            if (!ExecuteDocumentiFascicolo(false, false))
                return;
            _DataImportPW = DateTime.Now;
            foreach (DatiDocumentoDb documento in GetDocumentiInGriglia().Values)
            {
                // Each grid entry is worked on through the object CopiaDatiDocumento returns, with
                // the caller's pratica code set on it.
                DatiDocumentoDb dati = CopiaDatiDocumento(documento);
                dati.CodicePratica = CodPratica;
                WebServicesTypes.DocumentoPolisweb dettaglio = null;
                // SIGP has no detail call and no attachments; only a file name is built.
                if (queryCorrente.settore.Jpw == settoreSIGP)
                    dati.NomeFileOriginalePW = ComponiNomeDocumentoSigp(dati.IdDocumento);
                else
                {
                    dettaglio = ExecuteMasterDetailAtto(dati);
                    // A missing detail counts as one document download error and the document is
                    // skipped, so its attachments are skipped too.
                    if (dettaglio == null)
                    {
                        Contatore.numeroDocumentiErroriDownload++;
                        continue;
                    }
                    ImportaDatiDocumentoPW(ref dati, dettaglio);
                }
                ExecuteDownloadDocumento(dati, Contatore);
                if (dettaglio != null && dettaglio.ListaAllegati != null)
                    ExecuteDownloadAllegati(dati, dettaglio.ListaAllegati, Contatore);
            }
            // The counters are not reset here, so totals build on what Contatore already held; a
            // null label is skipped.
            if (Etichette.DocScaricati != null) Etichette.DocScaricati.Text = Contatore.numeroDocumentiScaricati.ToString();
            if (Etichette.DocGiaPresenti != null) Etichette.DocGiaPresenti.Text = Contatore.numeroDocumentiGiaPresentiDb.ToString();
            if (Etichette.AllegatiScaricati != null) Etichette.AllegatiScaricati.Text = Contatore.numeroAllegatiScaricati.ToString();
            if (Etichette.AllegatiGiaPresenti != null) Etichette.AllegatiGiaPresenti.Text = Contatore.numeroAllegatiGiaPresentiDb.ToString();
        }

        #endregion
    }
}
