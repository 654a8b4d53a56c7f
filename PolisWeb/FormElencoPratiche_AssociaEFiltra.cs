/*
 * Links a Polisweb role number, held in _recordDati, to the practice picked in the FlvPratiche
 * list, and filters that list. btnAssociaPratica_Click checks the request step by step: exactly
 * one selection, confirmation to overwrite, the parent procedure exists, the main/sub-procedure
 * rule, and that no other practice holds the number. It then hands off to
 * AssociaFascicoloPwAllaPraticaSelezionata, which updates the practice, links parties and runs the
 * history and extra services. GetCodAutorita sets _isPraticaCassazione, which later decides
 * whether that extra work is skipped and whether the form closes. The database helpers here all
 * reuse the shared formPolisWeb.DBManager command, whose connection the click handler opens and
 * closes around the whole association.
 */
using System;
using System.Data;
using System.Globalization;
using System.Web;
using System.Windows.Forms;
using Utilities;
using Utilities.UI;
using Queries = PolisWeb.Interrogazioni;
using BrightIdeasSoftware;

namespace PolisWeb
{
    public partial class FormElencoPratiche : Form
    {
        /// <summary>
        /// Returns the CodAutorita of the first Autorita row whose CodAutoritaFisso equals
        /// codFisso, or 0 when no row matches or the query throws.
        /// </summary>
        private int GetCodAutoritaFromCodFisso(int codFisso)
        {
            // Stays 0 when the table is empty or an exception is caught, so callers cannot tell
            // "not found" from "failed".
            int CodAutorita = 0;

            try
            {
                // Overwrites the shared DBManager command text, so any command prepared earlier on
                // it is lost.
                formPolisWeb.DBManager.Command.CommandText = "Select TOP 1 CodAutorita from Autorita Where CodAutoritaFisso = " + codFisso.ToString();
                DataTable dtAutorita = formPolisWeb.DBManager.RiempiDataTable(true);
                if (dtAutorita.Rows.Count > 0) {
                    CodAutorita = Convert.ToInt32(dtAutorita.Rows[0]["CodAutorita"]);
                }
            }
            catch (Exception ex)
            {
                // When ErrorManager is active the error is queued there instead of shown in a
                // dialog; either way the method goes on to return 0.
                if (formPolisWeb.ErrorManager.IsAttivo()) {
                    formPolisWeb.ErrorManager.AggiungiMexErrore("Errore durante la ricerca del codice di un autorita", ex);
                }
                else {
                    MessageBox.Show("Errore durante la ricerca del codice di un autorita\n\nEccezione: " + ex.Message, "ERRORE", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
            }
            finally
            {
                // The reader is closed whether or not the query failed, leaving DBManager ready
                // for the next command.
                if (formPolisWeb.DBManager.Dr != null) {
                    formPolisWeb.DBManager.Dr.Close();
                }
            }
            return CodAutorita;
        }

        /// <summary>
        /// Maps the current office's name and the sector code to a fixed authority-type code, then
        /// resolves it through GetCodAutoritaFromCodFisso. Example: office "Tribunale di X" with
        /// codSettore 6 gives 21, which is then looked up. Any combination not listed leaves 0, so
        /// the lookup runs for CodAutoritaFisso 0. The method also sets _isPraticaCassazione to
        /// true for cassation offices with sector 4 or 2, and never sets it back to false.
        /// </summary>
        private int GetCodAutorita(int codSettore)
        {
            string UfficioDellaSedeCorrente = _parentFormPolisweb.queryCorrente.ufficio.Nome.ToLower(); //prendo il nome dell'ufficio
            int codTipoAutoritaFisso = 0;
            // Matching is by substring and in this order, so a later office type is reached only
            // if no earlier one matched.
            if (UfficioDellaSedeCorrente.Contains("corte d'appello")) {
                switch (codSettore) {
                    case 4:
                        codTipoAutoritaFisso = 7;
                        break;

                    case 2:
                        codTipoAutoritaFisso = 7;
                        break;

                    case 6:
                        codTipoAutoritaFisso = 23;
                        break;
                }
            } else {
                // Only sectors 4 and 2 are mapped for this office type.
                if (UfficioDellaSedeCorrente.Contains("giudice di pace")) {
                    switch (codSettore) {
                        case 4:
                            codTipoAutoritaFisso = 5;
                            break;

                        case 2:
                            codTipoAutoritaFisso = 5;
                            break;
                    }
                } else {
                    if (UfficioDellaSedeCorrente.Contains("tribunale")) {
                        switch (codSettore) {
                            case 4:
                                codTipoAutoritaFisso = 6;
                                break;

                            case 2:
                                codTipoAutoritaFisso = 6;
                                break;

                            case 6:
                                codTipoAutoritaFisso = 21;
                                break;

                            case 8:
                                codTipoAutoritaFisso = 33;
                                break;

                            case 7:
                                codTipoAutoritaFisso = 10;
                                break;
                        }
                    } else {
                        // The name was already lowercased when read, so these extra ToLower calls
                        // do not change the result.
                        if (UfficioDellaSedeCorrente.ToLower().Contains("corte suprema di cassazione") || UfficioDellaSedeCorrente.ToLower().Contains("corte di cassazione")) {
                            switch (codSettore) {
                                case 4:
                                    // AssociaFascicoloPwAllaPraticaSelezionata reads this flag to
                                    // skip party linking and services and to close the form after
                                    // success.
                                    _isPraticaCassazione = true;
                                    codTipoAutoritaFisso = 8;
                                    break;

                                case 2:
                                    _isPraticaCassazione = true;
                                    codTipoAutoritaFisso = 16;
                                    break;
                            }
                        }
                    }
                }
            }
            return GetCodAutoritaFromCodFisso(codTipoAutoritaFisso);
        }

        /// <summary>
        /// Picks the role of a lawyer linked to a party. The impersonated user is tested first, so
        /// it always becomes AvvStudio whatever the party type. Otherwise a lawyer of a Cliente
        /// party becomes Collaboratore when Creazione is true and Codifensore when it is false; a
        /// lawyer of any other party type becomes AvvControparte.
        /// </summary>
        private VarPolisWeb.TipoUtente GetTipoUtenteAvv(long CodUtente, VarPolisWeb.TipoUtente TipoUtenteParte, bool Creazione)
        {
            if (CodUtente == formPolisWeb.SettingsUtente.CodUtenteImpersonato) {
                return VarPolisWeb.TipoUtente.AvvStudio;
            } else {
                if (TipoUtenteParte == VarPolisWeb.TipoUtente.Cliente) {
                    if (Creazione) {
                        return VarPolisWeb.TipoUtente.Collaboratore;
                    } else {
                        return VarPolisWeb.TipoUtente.Codifensore;
                    }
                } else {
                    return VarPolisWeb.TipoUtente.AvvControparte;
                }
            }
        }

        /// <summary>
        /// The new-practice panel and the practice controls are shown alternately; the list is
        /// disabled while the panel is visible, so the selection cannot change during entry.
        /// </summary>
        private void SetVisiblePanelNuovaPratica(bool visible)
        {
            pnlNuovaPratica.Visible = visible;
            pnlControlliPratiche.Visible = !visible;

            FlvPratiche.Enabled = !visible;
        }

        /// <summary>
        /// Requires exactly one selected practice before touching the database. If
        /// ConnectToDatabase returns false nothing happens, but the finally block still
        /// disconnects.
        /// </summary>
        private void btnAssociaPratica_Click(System.Object sender, System.EventArgs e)
        {
            if (FlvPratiche.SelectedObjects.Count == 0) {
                MessageBox.Show("Nessuna pratica selezionata", "ATTENZIONE", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }else if(FlvPratiche.SelectedObjects.Count > 1)
            {
                MessageBox.Show("Selezionare solo una pratica!", "ATTENZIONE", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }

            try
            {
                if (formPolisWeb.DBManager.ConnectToDatabase()) 
                {
                    var praticaSelezionata = FlvPratiche.SelectedObjects[0] as Pratica;
                    
                    string PW_annoRuoloDaInserire = txtAnnoRuolo.Text.Trim(); //prendo l'anno dalla txt.. per far si che se abbia corretto l'anno prescelto da Win32 passa
                    string PW_numeroRuoloDaInserire = txtNumeroRuolo.Text.Trim();
                    string PW_subProcedimentoDaInserire = txtSubProcedimento.Text.Trim();

                    // A non-empty stored combined number means the practice already has a role
                    // number, so the user is asked to confirm the overwrite.
                    string numeroRuoloAccorpatoConSubProcCorrenteInDB = praticaSelezionata.NumeroAnnoAccorpato; //preso dal DB
                    string subProcedimentoCorrenteInDB = praticaSelezionata.SubProcedimento; 

                    if (!String.IsNullOrEmpty(numeroRuoloAccorpatoConSubProcCorrenteInDB))
                    {
                        var result = MessageBox.Show("La pratica selezionata ha già un numero di ruolo, si è sicuri di voler continuare?", "ATTENZIONE", MessageBoxButtons.YesNo, MessageBoxIcon.Information);
                        if (result == DialogResult.No)
                            return;
                    }
                    
                    // The number being linked is built from _recordDati, while the existence check
                    // below uses the trimmed text-box values.
                    string numeroRuoloAccorpatoDaAssocciare = Utilita.GetNumeroRuoloAccorpato(_recordDati.PF_anno.ToString(), _recordDati.PF_numero, _recordDati.PF_subprocedimento);

                    #region    controllo se se numero ruolo inserito esiste in PW
                    // This check runs before the main/sub rule, so a sub-procedure whose parent is
                    // not yet local is stopped with LanciaMessaggioERRORE_NonEsistePadre.
                    if (!WebServicesUtils.EsisteProcedimentoPadre(PW_annoRuoloDaInserire, PW_numeroRuoloDaInserire, PW_subProcedimentoDaInserire, _parentFormPolisweb.queryCorrente))//se torna false è un errore bloccante
                    { 
                        LanciaMessaggioERRORE_NonEsistePadre();
                        return; 
                    }
                    #endregion

                    // Blocks the case where the practice holds a main procedure (no sub-procedure
                    // stored), the input has a sub-procedure, and the stored number equals the
                    // input year and number without sub-procedure.
                    if (String.IsNullOrEmpty(subProcedimentoCorrenteInDB) && !String.IsNullOrEmpty(PW_subProcedimentoDaInserire) && numeroRuoloAccorpatoConSubProcCorrenteInDB == WebServicesUtils.GetNumeroRuoloAccorpatoSenzaSubProcedimento(PW_annoRuoloDaInserire, PW_numeroRuoloDaInserire))
                    {
                        MessageBox.Show("Non é consentito sovrascrivere i dati di un procedimento 'Principale' con quelli di un suo Sub-Procedimento.", "ATTENZIONE", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        return;
                    }

                    if (!String.IsNullOrEmpty(numeroRuoloAccorpatoConSubProcCorrenteInDB))//assegno al numero da passare al metodo sottostante 'numeroRuoloAccorpatoConSubProcCorrenteInDB' solo se non è null
                    {
                        // Rebuilds the stored number with the same Utilita.GetNumeroRuoloAccorpato
                        // format used for the new one, so the equality below compares like with
                        // like.
                        numeroRuoloAccorpatoConSubProcCorrenteInDB = Utilita.GetNumeroRuoloAccorpato(praticaSelezionata.AnnoRuolo.ToString(), praticaSelezionata.NumeroRuolo, subProcedimentoCorrenteInDB);
                    }

                    // Proceeds when the practice already holds this same number (a re-association)
                    // or when no practice holds it; otherwise the number belongs to another
                    // practice.
                    if (numeroRuoloAccorpatoDaAssocciare == numeroRuoloAccorpatoConSubProcCorrenteInDB || NumeroRuoloNonAbbinato(_recordDati, _parentFormPolisweb.queryCorrente))
                    {
                        formPolisWeb.formWait = SimpleWait.startWaitingForm(this, "Consultazione del Polisweb in corso.\nL'operazione potrebbe richiedere alcuni minuti. Attendere prego...", false);

                        AssociaFascicoloPwAllaPraticaSelezionata(); 
                        // The list is reloaded after the association so the new role number shows
                        // in the grid.
                        CaricaElencoPratiche();

                        SimpleWait.closeWaitingForm(this, formPolisWeb.formWait);
                    }
                    else
                    {
                        MessageBox.Show("Il numero di ruolo selezionato è già abbinato ad una pratica.\nSelezionare un'altro numero ruolo dalla griglia dei risultati.","AVVISO", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }
            }
            finally
            {
                // Runs on every exit from the try, including the early returns after the user
                // declines or a check fails.
                formPolisWeb.DBManager.DisconnectFromDatabase();
            }
        }

        /// <summary>
        /// True when the web-service lookup for the role number's practice code returns exactly an
        /// empty string.
        /// </summary>
        private bool NumeroRuoloNonAbbinato(VarPolisWeb.DatiPratica DatiFascicolo, PolisWeb.Interrogazioni.Polisquery polisquery)
        {
            return WebServicesUtils.GetCodPraticaDaNumeroRuolo(DatiFascicolo.PF_anno.ToString(), DatiFascicolo.PF_numero, DatiFascicolo.PF_subprocedimento, polisquery) == "";
        }
        
        private void AssociaFascicoloPwAllaPraticaSelezionata()
        {
            // The number without sub-procedure is used only in the failure message.
            string Pratica_choice_Ruolo = WebServicesUtils.GetNumeroRuoloAccorpatoSenzaSubProcedimento(_recordDati.PF_anno.ToString(), _recordDati.PF_numero);
            // Uses SelectedObject; the click handler has already ensured exactly one practice is
            // selected.
            int CodicePraticaSelezionata = (FlvPratiche.SelectedObject as Pratica).CodPratica;
            // Stored before the update, so the field holds the selected code even when the update
            // fails.
            _codicePratica = CodicePraticaSelezionata;

            var configPraticaCurrent = Utilities.ConfigPolisweb.ConfigPolisweb.GetConfigPolisweb(VarPolisWeb.PathDatabaseServer, CodicePraticaSelezionata, formPolisWeb.SettingsUtente.CodUtenteImpersonato);
            // Read before AggiornaDatiPratica runs, so the check below reflects the practice's
            // state before this update.
            bool isPraticaDefinita = DBUtils.IsPraticaDefinita(CodicePraticaSelezionata);
            bool aggiornamentoCompletatoSenzaErrori = AggiornaDatiPratica(CodicePraticaSelezionata, configPraticaCurrent);

            // Cassation practices skip party linking, history and extra services, and count as a
            // success whatever AggiornaDatiPratica returned.
            if (!_isPraticaCassazione)
            {
                // Parties are linked only when the update succeeded and the practice was not
                // already defined.
                if (aggiornamentoCompletatoSenzaErrori && !isPraticaDefinita)
                    AbbinaPartiPratica(CodicePraticaSelezionata, DBUtils.GetAvvocatiDomiciliatariAndCongiunti(), configPraticaCurrent); 

                // History and extra services run even when the update reported errors.
                _parentFormPolisweb.ExecuteStoricoFascicolo(false);
                _parentFormPolisweb.ExecuteServiziSiecicAggiuntivi(CodicePraticaSelezionata, _parentFormPolisweb.GetIdDfa());

            }
            else
            {
                aggiornamentoCompletatoSenzaErrori = true;
            }

            if (aggiornamentoCompletatoSenzaErrori)
            {
                MessageBox.Show("Associazione avvenuta con successo", "OPERAZIONE ESEGUITA", MessageBoxButtons.OK, MessageBoxIcon.Information);

                // For cassation practices the form closes after the success message; the
                // assignment repeats the value set earlier.
                if (_isPraticaCassazione)
                {
                    _codicePratica = CodicePraticaSelezionata;
                    Close();
                }
            }
            else {
                // The message names the practice by its internal reference and shows the role
                // number without sub-procedure.
                MessageBox.Show("Non e' stato possibile associare alla pratica con riferimento interno \"" + DBUtils.GetRiferimentoInterno(CodicePraticaSelezionata) + " il numero di ruolo \"" + Pratica_choice_Ruolo + "\"", "ERRORE", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// Returns true when LinkParti has at least one Cliente-type row for codPratica, and false
        /// when none is found or the query throws.
        /// </summary>
        public bool EsisteClientePratica(int codPratica)
        {
            string query = "SELECT TOP 1 CodTipoUtente FROM LinkParti WHERE CodPratica = " + codPratica + " AND CodTipoUtente = " + (int)VarPolisWeb.TipoUtente.Cliente;
            try
            {
                formPolisWeb.DBManager.Command.CommandText = query;
                return formPolisWeb.DBManager.RiempiDataTable(true).Rows.Count > 0;
            }
            catch (Exception ex)
            {
                if (formPolisWeb.ErrorManager.IsAttivo()) {
                    formPolisWeb.ErrorManager.AggiungiMexErrore("Errore durante la ricerca del cliente di una pratica", ex);
                }
                else {
                    MessageBox.Show("Errore durante la ricerca del cliente di una pratica.\n\nEccezione: " + ex.Message, "ERRORE", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
                return false;
            }
        }

        /// <summary>
        /// Copies the selected practice's internal reference into the text box when a cell is
        /// clicked.
        /// </summary>
        private void dgvPratiche_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            txtRifInterno.Text = (FlvPratiche.SelectedObject as Pratica).RiferimentoInterno;
        }
        
        /// <summary>
        /// Replaces the first matching register description in the subject text with a short
        /// prefix; only the first match in this order applies. Example: "RUOLO GENERALE DEGLI
        /// AFFARI CIVILI CONTENZIOSI" becomes "RUOLO CC - ". A text containing "DELLE CONTROVERSIE
        /// IN MATERIA DI LAVORO, PREV., ASSIST. OBBLIG." is caught by the LAV branch before the DL
        /// branch is reached.
        /// </summary>
        private string GetOggetto()
        {
            //sostituisco valori
            string textOggetto = txtOggettoPratica.Text;
            string textOggettoReplaced = textOggetto;

            if (textOggetto.Contains("PROCEDIMENTI SPECIALI SOMMARI"))
                textOggettoReplaced = textOggetto.Replace("PROCEDIMENTI SPECIALI SOMMARI", "SP - ");
            else if (textOggetto.Contains("GENERALE DEGLI AFFARI CIVILI CONTENZIOSI"))
                textOggettoReplaced = textOggetto.Replace("GENERALE DEGLI AFFARI CIVILI CONTENZIOSI", "CC - ");
            else if (textOggetto.Contains("DELLE CONTROVERSIE IN MATERIA DI LAVORO"))
                textOggettoReplaced = textOggetto.Replace("DELLE CONTROVERSIE IN MATERIA DI LAVORO", "LAV - ");
            else if (textOggetto.Contains("CONTROVERSIE AGRARIE"))
                textOggettoReplaced = textOggetto.Replace("CONTROVERSIE AGRARIE", "AGR - ");
            else if (textOggetto.Contains("GENERALE DEGLI AFFARI DI VOLONTARIA GIURISDIZIONE"))
                textOggettoReplaced = textOggetto.Replace("GENERALE DEGLI AFFARI DI VOLONTARIA GIURISDIZIONE", "VG - ");
            else if (textOggetto.Contains("GENERALE DELLE ESECUZIONI CIVILI"))
                textOggettoReplaced = textOggetto.Replace("GENERALE DELLE ESECUZIONI CIVILI", "EC - ");
            else if (textOggetto.Contains("GENERALI DELLE ESPROPRIAZIONI IMMOBILIARI"))
                textOggettoReplaced = textOggetto.Replace("GENERALI DELLE ESPROPRIAZIONI IMMOBILIARI", "EI - ");
            else if (textOggetto.Contains("CONTROVERSIE IN MATERIA DI LAVORO, PREV., ASSIST. OBBLIG."))
                textOggettoReplaced = textOggetto.Replace("CONTROVERSIE IN MATERIA DI LAVORO, PREV., ASSIST. OBBLIG.", "DL - ");
            // Returns the text unchanged when none of the descriptions is found.
            return textOggettoReplaced;
        }

        /// <summary>
        /// Trims the input and, if WebServicesUtils.isCAP accepts it, left-pads it with zeros to
        /// five characters (for example "123" becomes "00123"); otherwise returns an empty string.
        /// </summary>
        private string GetCapOnlyIfValid(string CapMaybe)
        {
            string CapValidato = CapMaybe.Trim();

            if (WebServicesUtils.isCAP(CapValidato))
                return CapValidato.PadLeft(5, '0');
            else
                return "";
        }

        /// <summary>
        /// Returns the trimmed code when it passes the fiscal-code or VAT-number check, and an
        /// empty string when it does not.
        /// </summary>
        private string GetCodFiscOnlyIfValid(string CodiceFiscaleMaybe)
        {
            string CodiceFiscaleValidato = CodiceFiscaleMaybe.Trim();

            if (WebServicesUtils.IsCodiceFiscaleOrPartitaIva(CodiceFiscaleValidato))
                return CodiceFiscaleValidato;
            else
                return "";
        }

        private void keyPressDigitsOnly(System.Object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            // Permetto solo i caratteri di comando e i numeri
            UnicodeCategory charUnicode = CharUnicodeInfo.GetUnicodeCategory(e.KeyChar);
            // Control characters such as backspace stay allowed; any other non-digit key is
            // swallowed.
            if (charUnicode != UnicodeCategory.Control && charUnicode != UnicodeCategory.DecimalDigitNumber)
                e.Handled = true;
        }

        /// <summary>
        /// Shown when a sub-procedure's main procedure is not yet in the local database.
        /// </summary>
        private void LanciaMessaggioERRORE_NonEsistePadre()
        {
            MessageBox.Show("Il procedimento principale relativo a questo fascicolo non é ancora stato importato nel database locale. E' necessario scaricarlo PRIMA di importare questo Sub-Procedimento.", "ATTENZIONE", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        private void btnChiudi_Click(object sender, EventArgs e)
        {
            ChiudiForm();
        }

        private void ChiudiForm()
        {
            // Dispose follows Close, so the form cannot be shown again after ChiudiForm.
            this.Close();
            this.Dispose();
        }

        /// <summary>
        /// Only Cliente and Controparte parties can require user input, each according to its own
        /// user setting; any other type returns false.
        /// </summary>
        private bool NecessarioInterventoUtente(VarPolisWeb.TipoUtente TipologiaUtente)
        {
            if (TipologiaUtente == VarPolisWeb.TipoUtente.Cliente)
                return formPolisWeb.SettingsUtente.RichiediDatiClienti;
            else if (TipologiaUtente == VarPolisWeb.TipoUtente.Controparte)
                return formPolisWeb.SettingsUtente.RichiediDatiControparti;
            else
                return false;
        }

        private void txtValoreCausa_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Input is validated for a decimal value against the current content of
            // txtValoreCausa.
            WebServicesUtils.ImmissioneValida_Double(txtValoreCausa, e);
        }

        private void TxtFiltroNumeroRuolo_KeyPress(System.Object sender, KeyPressEventArgs e)
        {
            WebServicesUtils.ImmissioneValida_SoloCifre(e);
        }

        /// <summary>
        /// KeyPress fires before the character reaches the text, so this immediate filter uses the
        /// previous text; the TextChanged timer then applies the final text.
        /// </summary>
        private void TxtFiltroAnnoRuolo_KeyPress(System.Object sender, KeyPressEventArgs e)
        {
            WebServicesUtils.ImmissioneValida_SoloCifre(e);

            FiltraElencoPratiche();
        }

        /// <summary>
        /// A practice is kept only when every non-empty filter box matches it. Year and number are
        /// substring matches on their string form, so filter "02" keeps both 2002 and 2020.
        /// Reference and parties match ignoring case. The lambda reads the text boxes each time it
        /// is evaluated, not when the filter is created.
        /// </summary>
        private void FiltraElencoPratiche()
        {
            //Prepara i filtri:
            FlvPratiche.ModelFilter = new ModelFilter((object x) => {
                if ((string.IsNullOrWhiteSpace(TxtFiltroAnnoRuolo.Text)) || ((Pratica)x).AnnoRuolo.ToString().Contains(TxtFiltroAnnoRuolo.Text))
                    if ((string.IsNullOrWhiteSpace(TxtFiltroNumeroRuolo.Text)) || ((Pratica)x).NumeroRuolo.ToString().Contains(TxtFiltroNumeroRuolo.Text))
                        if ((string.IsNullOrWhiteSpace(TxtFiltroRifInterno.Text)) || ((Pratica)x).RiferimentoInterno.ContainsIgnoreCase(TxtFiltroRifInterno.Text))
                            if ((string.IsNullOrWhiteSpace(TxtFiltroParti.Text)) || ((Pratica)x).Parti.ContainsIgnoreCase(TxtFiltroParti.Text))
                                return true;

                return false;
            });
        }

        #region timer filtri

        /// <summary>
        /// Stops the timer first, so filtering runs once per pause in typing rather than on every
        /// interval.
        /// </summary>
        private void TimerFiltro_Tick(object sender, EventArgs e)
        {
            TimerFiltro.Stop();
            FiltraElencoPratiche();
        }

        /// <summary>
        /// Stopping before starting resets the countdown, so each keystroke delays the filter by
        /// one full interval.
        /// </summary>
        private void RestartTimer()
        {
            if (TimerFiltro.Enabled)
                TimerFiltro.Stop();

            TimerFiltro.Start();
        }

        private void TxtFiltroAnnoRuolo_TextChanged(object sender, EventArgs e)
        {
            RestartTimer();
        }

        private void TxtFiltroNumeroRuolo_TextChanged(object sender, EventArgs e)
        {
            RestartTimer();
        }

        private void TxtFiltroRifInterno_TextChanged(object sender, EventArgs e)
        {
            RestartTimer();
        }

        private void TxtFiltroParti_TextChanged(object sender, EventArgs e)
        {
            RestartTimer();
        }
        #endregion

        /// <summary>
        /// Clearing the boxes raises TextChanged, which restarts the timer and refilters the list
        /// to show all practices.
        /// </summary>
        private void btnPulisciFiltri_Click(object sender, EventArgs e)
        {
            TxtFiltroParti.Clear();
            TxtFiltroAnnoRuolo.Clear();
            TxtFiltroNumeroRuolo.Clear();
            TxtFiltroRifInterno.Clear();
        }

        private void FormElencoPratiche_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Saves the list's column layout under this form's key when the form closes.
            Utilities.LayoutListView.SaveLayout(Utilities.LayoutListView.Liste.Pol_FormElencoPratiche, FlvPratiche, IdColonneLv);
        }

        private void txtValoreCausa_KeyDown(object sender, KeyEventArgs e)
        {
            // Blocks Ctrl+V when the clipboard text is not a valid decimal; typed keys are checked
            // separately in KeyPress.
            if (e.Control && e.KeyCode == Keys.V
                && Clipboard.ContainsText() && !WebServicesUtils.IsValidDouble(Clipboard.GetText()))
            {
                e.SuppressKeyPress = true;
            }
        }

        private void CopyPaste_OnlyDigits(object sender, KeyEventArgs e)
        {
            // Shared handler that delegates to WebServicesUtils for digit-only fields.
            WebServicesUtils.CopyPaste_OnlyDigits(sender, e);
        }

        protected override void Dispose(bool disposing)
        {
            // Releases designer components only on explicit disposal, then lets the base Form
            // release its own resources.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
