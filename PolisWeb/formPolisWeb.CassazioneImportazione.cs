/*
 * Searches the Cassazione registry for civil or penal appeals through CassServices and lists the
 * results in dgvCassazioneRisultati. Each result row is tagged with the code of a matching local
 * case, if one exists. The user can then insert a new local case, or refresh a linked one, from
 * the selected row. The search methods build a DataTable whose column names are the cell keys that
 * the insert and update methods read back. Those methods share the form-level table objects
 * (_tablePratica, _tableForoPratica, _tableEventi, _tablePraticaDati), and the current record of
 * each acts as state passed between steps. Each import resets _cassazione.Stato to Corretto, and
 * ChiudiImportazioneCassazione shows its final message only if no step has changed that state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using CassTypes;

namespace PolisWeb
{
    public partial class formPolisWeb
    {
        




        // ************************************************************************************************
        // ************************************   CASSAZIONE   ********************************************
        // ************************************************************************************************

        private bool ControlloServizioCassazioneSelezionato()
        {

            // Returns true only for the JPW_CASS sector of queryCorrente. Any other sector shows
            // an information message and returns false, so a caller can stop before starting a
            // Cassazione search.
            if (queryCorrente.settore.Jpw != "JPW_CASS")
            {

                MessageBox.Show(this, "L'interrogazione selezionata non è di Cassazione." + Environment.NewLine + "Controllare il settore e selezionare un'altra interrogazione.",
                                 "Agenda", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return false;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// Always closes the wait form and turns off the wait cursor. The message is shown only
        /// while _cassazione.Stato is still Corretto, so a step that set an error state, and was
        /// already reported by the caller's catch, gets no success message on top.
        /// </summary>
        private void ChiudiImportazioneCassazione(string messaggio)
        {
            Utilities.UI.SimpleWait.closeWaitingForm(this, formWait);
            Application.UseWaitCursor = false;


            if (_cassazione.Stato == Cassazione.StatoCassazione.Corretto)
            {
                MessageBox.Show(this, messaggio, "Agenda", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        private void CassazioneInserisciPraticaCivile()
        {
            // Resets the state at the start, so an error state left by an earlier import cannot
            // hide this run's final message.
            _cassazione.Stato = Cassazione.StatoCassazione.Corretto;
            VarPolisWeb.DatiPratica praticaPolisweb = new VarPolisWeb.DatiPratica();
            FormElencoPratiche EP = null;
            // At least one grid row must be selected, otherwise indexing SelectedRows[0] throws.
            DataGridViewRow drw = dgvCassazioneRisultati.SelectedRows[0];

            // NRGText carries the year in its first four characters and the role number after
            // them. For example, "2021000123" gives anno "2021", and "000123" goes through
            // FormattaNumeroRuolo to become numero. A text shorter than four characters makes
            // Substring throw.
            string anno = drw.Cells["NRGText"].Value.ToString().Substring(0, 4);
            string numero = FormattaNumeroRuolo(drw.Cells["NRGText"].Value.ToString().Substring(4));


            // Only the year, number, materia, last hearing date and internal reference come from
            // the grid row. Every other field is set to empty, null or DateTime.MinValue before
            // the data is handed to FormElencoPratiche.
            praticaPolisweb.PF_anno = Utilities.Utilita.GetInt(anno);
            praticaPolisweb.PF_numero = numero;
            praticaPolisweb.PF_idUfficio = "";
            praticaPolisweb.PF_descSezione = "";
            praticaPolisweb.PF_giudice = "";
            praticaPolisweb.PF_descRuolo = "";
            praticaPolisweb.PF_descMateria = drw.Cells["Materia"].Value.ToString();
            praticaPolisweb.PF_descOggetto = "";
            praticaPolisweb.PF_grado = "";
            praticaPolisweb.PF_rito = "";
            praticaPolisweb.PF_dataIscrizione = DateTime.MinValue;
            praticaPolisweb.PF_dataUltimaModifica = DateTime.MinValue;
            praticaPolisweb.PF_dataUltimaUdienza = Utilities.Utilita.GetDate(drw.Cells["dataUdienza"].Value.ToString());
            praticaPolisweb.PF_descStato = "Aperta";
            praticaPolisweb.PF_listInfoParte = null;
            praticaPolisweb.PF_listSubProcedimentiAll = null;
            praticaPolisweb.PF_SubprocedimentiSiecic = null;
            praticaPolisweb.PF_subprocedimento = "";
            praticaPolisweb.PF_IdDfa = null;
            praticaPolisweb.ContributoUnificato = null;
            praticaPolisweb.ValoreCausa = null;
            praticaPolisweb.ImportoSentenza = null;
            praticaPolisweb.TipoSentenza = "";
            praticaPolisweb.ProvvedimentoSentenza = "";
            praticaPolisweb.EsitoSentenza = "";
            praticaPolisweb.NumeroSentenza = " ";
            praticaPolisweb.DepositoSentenza = null;
            // The internal reference is built from the same anno and numero, with an empty third
            // argument.
            praticaPolisweb.RifInterno = ComponiRifInterno(anno, numero, "");

            try
            {
                // DBManager is connected only for the subprocedimenti check and for building the
                // dialog. The finally block disconnects it on every exit from the try, including
                // the early return below and any exception.
                if (DBManager.ConnectToDatabase())
                {
                    // When the case has subprocedimenti, the user is sent to tabFascicolo and the
                    // method stops. No local case is created, and the finally block still
                    // disconnects.
                    if (EsistonoSubProcedimenti())
                    {
                        MessageBox.Show("Il fascicolo selezionato possiede dei SubProcedimenti. \n" +
                                        "Selezionare nel tab 'Fascicolo' quello desiderato e premere 'Scarica Pratica'",
                                        "SubProcedimenti rilevati",
                                        MessageBoxButtons.OK,
                                        MessageBoxIcon.Exclamation);
                        tabServices.SelectedTab = tabFascicolo;
                        return;
                    }
                }

                // A second connect is made before the dialog is built. If it returns false, or the
                // constructor throws, EP stays null and the method ends at the null check below.
                if (DBManager.ConnectToDatabase())
                {
                    EP = new FormElencoPratiche(this, praticaPolisweb);
                }
            }
            catch (Exception ex)
            {
                // Errors from the connection, the subprocedimenti check or the dialog constructor
                // are shown here and are not rethrown. EP then remains null.
                MessageBox.Show("Errore nell'apertura del form ElencoPratiche\n\n" +
                                "Eccezione: " + ex.Message,
                                "ERRORE", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            finally
            {
                DBManager.DisconnectFromDatabase();
            }

            if (EP == null)
            {
                return;
            }

            // ShowDialog blocks until the user closes the list. EP.CodicePratica then holds the
            // case that was chosen or created.
            EP.Activate();
            EP.ShowDialog();

            if (EP.CodicePratica == 0) // pratica non inserita
            {
                return;
            }


            // Close and Dispose are reached only when a case code was returned.
            EP.Close();
            EP.Dispose();

            // The wait cursor and the wait form stay up during the remote reads below.
            // ChiudiImportazioneCassazione at the end takes both down, on success and after a
            // caught error.
            Application.UseWaitCursor = true;
            formWait = Utilities.UI.SimpleWait.startWaitingForm(this,
                                                    "Consultazione del Polisweb in corso.\n" +
                                                    "L'operazione potrebbe richiedere alcuni minuti. Attendere prego...",
                                                    false);






            // Loads the chosen case into _tablePratica. Later steps, such as
            // CassazioneCreaEventoDeposito, read CodPratica from this current record instead of
            // taking it as a parameter.
            _database.Open(Utilities.VariabiliGlobali.strPathDatabaseAgenda);
            _tablePratica.Select(_tablePratica.CodPratica.Field + "," +
                                 _tablePratica.Oggetto.Field + "," +
                                 _tablePratica.CodTitolare.Field + "," +
                                 _tablePratica.StatoPolisweb.Field, EP.CodicePratica);


            int tempSoggetti = _tablePratica.SettoreImportPW.Value.Trim().Length;

            // The order of these steps matters. The hearings reader is passed
            // _tableForoPratica.IdForo as it stands right after the foro step, so that step has to
            // run first. The remaining readers follow, and the case status is stamped last, only
            // when every step before it succeeded.
            try
            {
                CassazioneNuovaPraticaInserisciForo(numero, anno, drw.Cells["Sezione"].Value.ToString());
                // Settore 4 is the civil code. CassazioneAggiornaAnagraficaPratica turns it into
                // autorità 8.
                CassazioneAggiornaAnagraficaPratica(_tablePratica.CodPratica.Value, 4);
                CassazioneCreaEventoDeposito(Utilities.Utilita.GetDate(drw.Cells["dataDeposito"].Value.ToString()));
                CassazioneCivileLeggiUdienze(_tableForoPratica.IdForo.Value);
                CassazioneCivileLeggiControricorsi();
                CassazioneCivileLeggiMemorie();
                CassazioneCivileLeggiProvedimentiImpugnati(numero, anno);
                // The wait cursor is switched off only while the parties are updated and switched
                // back on right after.
                Application.UseWaitCursor = false;
                CassazioneCivileAggiornaParti();
                Application.UseWaitCursor = true;
                
                CassazioneAggiornaDirittiPratica();
                AggiornaStatoPolisweb(EP.CodicePratica);

                //setta green nel datagridview
                foreach (DataGridViewRow drv in dgvCassazioneRisultati.Rows)
                {
                    // Any other grid row that already shows this case code has the code cleared
                    // and turns OrangeRed. A local case code is then shown on a single row, the
                    // selected one, which is set right after.
                    if (drv.Cells["codpratica"].Value.ToString() == EP.CodicePratica.ToString())
                    {
                        drv.Cells["codpratica"].Value = "";
                        drv.DefaultCellStyle.BackColor = Color.OrangeRed;
                    }
                }
                // Stores the new code in the selected row, so the same row can later be refreshed
                // through the update path without searching again.
                drw.Cells["codpratica"].Value = EP.CodicePratica;
                drw.DefaultCellStyle.BackColor = Color.LightGreen;
                dgvCassazioneRisultati.ClearSelection();




            }
            catch (Exception)
            {
                // Any exception from the steps above ends up here. The dialog adds
                // _cassazione.GetMessaggioErrore(), and if the failing step changed
                // _cassazione.Stato, the closing success message is skipped.
                MessageBox.Show(this, "Si è verificato un errore durante l'inserimento della pratica." + Environment.NewLine +
                                      _cassazione.GetMessaggioErrore(), "Agenda",
                                MessageBoxButtons.OK, MessageBoxIcon.Information);
            }

            // Runs after both success and a caught error, so the agenda database and the wait form
            // are closed either way.
            _database.Close();
            ChiudiImportazioneCassazione("Pratica inserita in archvio.");
        }

        /// <summary>
        /// Refreshes a local case that is already linked through the codpratica cell of the
        /// selected row. It checks that the case still exists, then writes or creates its
        /// Cassazione foro record. It then runs the same import steps as the civil insert, except
        /// the foro insert step.
        /// </summary>
        private void CassazioneAggiornaPraticaCivile()
        {
            _cassazione.Stato = Cassazione.StatoCassazione.Corretto;

            // The codpratica cell was filled by the search or by an earlier insert. Its text is
            // converted to the case key.
            long codicePratica = Utilities.Utilita.GetLong(dgvCassazioneRisultati.SelectedRows[0].Cells["codpratica"].Value.ToString());
            DataGridViewRow drw = dgvCassazioneRisultati.SelectedRows[0];

            _database.Open(Utilities.VariabiliGlobali.strPathDatabaseAgenda);
            _tablePratica.Select(_tablePratica.CodPratica.Field + "," +
                                 _tablePratica.Oggetto.Field + "," +
                                 _tablePratica.CodTitolare.Field + "," +
                                 _tablePratica.SettoreImportPW.Field, codicePratica);

            // If the linked case is gone, the row's code is cleared and the row turns OrangeRed.
            // The method returns before any wait form is started, so there is nothing to close.
            if (_tablePratica.EOF())
            {
                MessageBox.Show(this, "La pratica selezionata non è presente a database.", "Agenda", MessageBoxButtons.OK,MessageBoxIcon.Error);
                drw.Cells["codpratica"].Value = "";
                drw.DefaultCellStyle.BackColor = Color.OrangeRed;
                return;
            }

            string anno = drw.Cells["NRGText"].Value.ToString().Substring(0, 4);
            string numero = FormattaNumeroRuolo(drw.Cells["NRGText"].Value.ToString().Substring(4));


            // The wait form is started only after the case has been found.
            Application.UseWaitCursor = true;
            formWait = Utilities.UI.SimpleWait.startWaitingForm(this,
                                                    "Consultazione del Polisweb in corso.\n" +
                                                    "L'operazione potrebbe richiedere alcuni minuti. Attendere prego...",
                                                    false);


            _database.Open(Utilities.VariabiliGlobali.strPathDatabaseAgenda);
            
            int tempSoggetti = _tablePratica.SettoreImportPW.Value.Trim().Length;



            // The foro record is looked up first under _cassazione.CodiceUfficioCassazione and
            // then under code 1803. Only when both lookups are empty is a new record inserted.
            bool nuovaPraticaForo = false;

            _tableForoPratica.SelectByCodicePratica("", codicePratica, _cassazione.CodiceUfficioCassazione);

            if (_tableForoPratica.EOF())
            {
                _tableForoPratica.SelectByCodicePratica("", codicePratica, 1803);
                if (_tableForoPratica.EOF())
                {
                    nuovaPraticaForo = true;
                }
            }

            // These values are written onto the current record, overwriting the values of the
            // record that was found. A record found under 1803 gets its CodForo rewritten to the
            // Cassazione office code. NumeroRuolo is stored as numero + "/" + anno, which is the
            // same text the searches compare against.
            _tableForoPratica.CodPratica.Value = _tablePratica.CodPratica.Value;
            _tableForoPratica.Foro.Value = "Corte suprema di Cassazione";
            _tableForoPratica.Giudice.Value = "";
            _tableForoPratica.Sezione.Value = drw.Cells["Sezione"].Value.ToString();
            _tableForoPratica.NumeroRuolo.Value = numero + "/" + anno;
            _tableForoPratica.Attivo.Value = true;
            _tableForoPratica.Trovato.Value = true;
            _tableForoPratica.CodForo.Value = _cassazione.CodiceUfficioCassazione;
            _tableForoPratica.DescMateria.Value = drw.Cells["Materia"].Value.ToString();
            

            // An existing record is updated by its own IdForo. IdForo is also what the hearings
            // reader receives below.
            if (nuovaPraticaForo)
            {
                _tableForoPratica.Insert();
            }
            else
            {
                _tableForoPratica.Update(_tableForoPratica.IdForo.Value);
            }

            try
            {
                // The same ordered steps as the insert path, here with the code read from the
                // grid. The foro record was already handled above.
                CassazioneAggiornaAnagraficaPratica(codicePratica, 4);
                CassazioneCreaEventoDeposito(Utilities.Utilita.GetDate(drw.Cells["dataDeposito"].Value.ToString()));
                CassazioneCivileLeggiUdienze(_tableForoPratica.IdForo.Value);
                CassazioneCivileLeggiControricorsi();
                CassazioneCivileLeggiMemorie();
                CassazioneCivileLeggiProvedimentiImpugnati(numero, anno);
                Application.UseWaitCursor = false;
                CassazioneCivileAggiornaParti();
                Application.UseWaitCursor = true;
                CassazioneAggiornaDirittiPratica();
                AggiornaStatoPolisweb(codicePratica);

                // Clears the selection only when every step succeeded. The row keeps its existing
                // code and colour.
                dgvCassazioneRisultati.ClearSelection();
            }
            catch (Exception)
            {
                MessageBox.Show(this, "Si è verificato un errore durante l'inserimento della pratica." + Environment.NewLine + 
                                      _cassazione.GetMessaggioErrore(), "Agenda",
                                MessageBoxButtons.OK, MessageBoxIcon.Information);
            }


            _database.Close();
            ChiudiImportazioneCassazione("Aggiornamento pratica completato.");
        }

        /// <summary>
        /// Creates a new local case from the selected penal result, following the same flow as the
        /// civil insert. The differences are settore 2, the penal hearing, provvedimenti and
        /// parties readers, and no reads of controricorsi or memorie. After success, only the
        /// selected row gets the code and turns green. Other rows that show the same code are left
        /// unchanged.
        /// </summary>
        private void CassazioneInserisciPraticaPenale()
        {
            // Resets the state so an error left by an earlier import does not hide this run's
            // message.
            _cassazione.Stato = Cassazione.StatoCassazione.Corretto;
            VarPolisWeb.DatiPratica praticaPolisweb = new VarPolisWeb.DatiPratica();
            FormElencoPratiche EP = null;
            DataGridViewRow drw = dgvCassazioneRisultati.SelectedRows[0];

            // Uses the same NRGText split as the civil path: the first four characters are the
            // year, and the rest goes through FormattaNumeroRuolo.
            string anno = drw.Cells["NRGText"].Value.ToString().Substring(0, 4);
            string numero = FormattaNumeroRuolo(drw.Cells["NRGText"].Value.ToString().Substring(4));


            praticaPolisweb.PF_anno = Utilities.Utilita.GetInt(anno);
            praticaPolisweb.PF_numero = numero;
            praticaPolisweb.PF_idUfficio = "";
            praticaPolisweb.PF_descSezione = "";
            praticaPolisweb.PF_giudice = "";
            praticaPolisweb.PF_descRuolo = "";
            praticaPolisweb.PF_descMateria = drw.Cells["Materia"].Value.ToString();
            praticaPolisweb.PF_descOggetto = "";
            praticaPolisweb.PF_grado = "";
            praticaPolisweb.PF_rito = "";
            praticaPolisweb.PF_dataIscrizione = DateTime.MinValue;
            praticaPolisweb.PF_dataUltimaModifica = DateTime.MinValue;
            praticaPolisweb.PF_dataUltimaUdienza = Utilities.Utilita.GetDate(drw.Cells["dataUdienza"].Value.ToString());
            praticaPolisweb.PF_descStato = "Aperta";
            praticaPolisweb.PF_listInfoParte = null;
            praticaPolisweb.PF_listSubProcedimentiAll = null;
            praticaPolisweb.PF_SubprocedimentiSiecic = null;
            praticaPolisweb.PF_subprocedimento = "";
            praticaPolisweb.PF_IdDfa = null;
            praticaPolisweb.ContributoUnificato = null;
            praticaPolisweb.ValoreCausa = null;
            praticaPolisweb.ImportoSentenza = null;
            praticaPolisweb.TipoSentenza = "";
            praticaPolisweb.ProvvedimentoSentenza = "";
            praticaPolisweb.EsitoSentenza = "";
            praticaPolisweb.NumeroSentenza = " ";
            praticaPolisweb.DepositoSentenza = null;
            praticaPolisweb.RifInterno = ComponiRifInterno(anno, numero, "");

            try
            {
                // As in the civil path, the finally block disconnects DBManager even after the
                // subprocedimenti early return.
                if (DBManager.ConnectToDatabase())
                {
                    if (EsistonoSubProcedimenti())
                    {
                        MessageBox.Show("Il fascicolo selezionato possiede dei SubProcedimenti. \n" +
                                        "Selezionare nel tab 'Fascicolo' quello desiderato e premere 'Scarica Pratica'",
                                        "SubProcedimenti rilevati",
                                        MessageBoxButtons.OK,
                                        MessageBoxIcon.Exclamation);
                        tabServices.SelectedTab = tabFascicolo;
                        return;
                    }
                }

                if (DBManager.ConnectToDatabase())
                {
                    EP = new FormElencoPratiche(this, praticaPolisweb);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Errore nell'apertura del form ElencoPratiche\n\n" +
                                "Eccezione: " + ex.Message,
                                "ERRORE", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            finally
            {
                DBManager.DisconnectFromDatabase();
            }

            // A null EP means the connect failed or the dialog could not be built, and the error
            // was already shown.
            if (EP == null)
            {
                return;
            }

            EP.Activate();
            EP.ShowDialog();

            // Leaving the dialog without a case ends the import before the wait form starts.
            if (EP.CodicePratica == 0) // pratica non inserita
            {
                return;
            }


            EP.Close();
            EP.Dispose();

            Application.UseWaitCursor = true;
            formWait = Utilities.UI.SimpleWait.startWaitingForm(this,
                                                    "Consultazione del Polisweb in corso.\n" +
                                                    "L'operazione potrebbe richiedere alcuni minuti. Attendere prego...",
                                                    false);


           



            // Loads the chosen case, whose CodPratica the following steps read from _tablePratica.
            _database.Open(Utilities.VariabiliGlobali.strPathDatabaseAgenda);
            _tablePratica.Select(_tablePratica.CodPratica.Field + "," +
                                 _tablePratica.Oggetto.Field + "," +
                                 _tablePratica.CodTitolare.Field + "," +
                                 _tablePratica.StatoPolisweb.Field, EP.CodicePratica);


            int tempSoggetti = _tablePratica.SettoreImportPW.Value.Trim().Length;

            try
            {
                // The foro record has to be in place first, because the penal hearings reader is
                // given its IdForo.
                CassazioneNuovaPraticaInserisciForo(numero, anno, drw.Cells["Sezione"].Value.ToString());
                // Settore 2 is not 4, so the anagrafica step gives this case autorità 16.
                CassazioneAggiornaAnagraficaPratica(_tablePratica.CodPratica.Value, 2);
                CassazioneCreaEventoDeposito(Utilities.Utilita.GetDate(drw.Cells["dataDeposito"].Value.ToString()));
                CassazionePenaleLeggiUdienze(_tableForoPratica.IdForo.Value);
                CassazionePenaleLeggiProvedimentiImpugnati(numero, anno);
                Application.UseWaitCursor = false;
                CassazionePenaleAggiornaParti();
                Application.UseWaitCursor = true;
                CassazioneAggiornaDirittiPratica();
                AggiornaStatoPolisweb(EP.CodicePratica);

                
                drw.Cells["codpratica"].Value = EP.CodicePratica;
                drw.DefaultCellStyle.BackColor = Color.LightGreen;
                dgvCassazioneRisultati.ClearSelection();




            }
            catch ( Exception)
            {
                // Reports the failure using the error text from _cassazione. The database and the
                // wait form are still closed below.
                MessageBox.Show(this, "Si è verificato un errore durante l'inserimento della pratica."+ Environment.NewLine +
                                      _cassazione.GetMessaggioErrore() , "Agenda",
                                MessageBoxButtons.OK, MessageBoxIcon.Information);
            }

            _database.Close();

            ChiudiImportazioneCassazione("Pratica inserita correttamente.");

            
        }

        /// <summary>
        /// Refreshes a penal case that is already linked in the grid, mirroring the civil update
        /// with settore 2 and the penal readers. Here the selection is cleared after the try block,
        /// so it is cleared on failure as well as on success.
        /// </summary>
        private void CassazioneAggiornaPraticaPenale()
        {
            _cassazione.Stato = Cassazione.StatoCassazione.Corretto;

            long codicePratica = Utilities.Utilita.GetLong(dgvCassazioneRisultati.SelectedRows[0].Cells["codpratica"].Value.ToString());
            DataGridViewRow drw = dgvCassazioneRisultati.SelectedRows[0];

            _database.Open(Utilities.VariabiliGlobali.strPathDatabaseAgenda);
            _tablePratica.Select(_tablePratica.CodPratica.Field + "," +
                                 _tablePratica.Oggetto.Field + "," +
                                 _tablePratica.CodTitolare.Field + "," +
                                 _tablePratica.SettoreImportPW.Field, codicePratica);

            // A missing case clears the row's code, colours it OrangeRed, and returns before the
            // wait form is shown.
            if (_tablePratica.EOF())
            {
                MessageBox.Show(this, "La pratica selezionata non è presente a database.", "Agenda", MessageBoxButtons.OK, MessageBoxIcon.Error);
                drw.Cells["codpratica"].Value = "";
                drw.DefaultCellStyle.BackColor = Color.OrangeRed;
                return;
            }

            string anno = drw.Cells["NRGText"].Value.ToString().Substring(0, 4);
            string numero = FormattaNumeroRuolo(drw.Cells["NRGText"].Value.ToString().Substring(4));


            Application.UseWaitCursor = true;
            formWait = Utilities.UI.SimpleWait.startWaitingForm(this,
                                                    "Consultazione del Polisweb in corso.\n" +
                                                    "L'operazione potrebbe richiedere alcuni minuti. Attendere prego...",
                                                    false);


            _database.Open(Utilities.VariabiliGlobali.strPathDatabaseAgenda);

            int tempSoggetti = _tablePratica.SettoreImportPW.Value.Trim().Length;



            bool nuovaPraticaForo = false;

            // Same two-step lookup as the civil update: first the office code, then 1803. A new
            // foro record is inserted only when neither lookup finds a row.
            _tableForoPratica.SelectByCodicePratica("", codicePratica, _cassazione.CodiceUfficioCassazione);

            if (_tableForoPratica.EOF())
            {
                _tableForoPratica.SelectByCodicePratica("", codicePratica, 1803);
                if (_tableForoPratica.EOF())
                {
                    nuovaPraticaForo = true;
                }
            }

            _tableForoPratica.CodPratica.Value = _tablePratica.CodPratica.Value;
            _tableForoPratica.Foro.Value = "Corte suprema di Cassazione";
            _tableForoPratica.Giudice.Value = "";
            _tableForoPratica.Sezione.Value = drw.Cells["Sezione"].Value.ToString();
            // The "numero/anno" form written here is the form that RicercaCassazionePenale matches
            // against.
            _tableForoPratica.NumeroRuolo.Value = numero + "/" + anno;
            _tableForoPratica.Attivo.Value = true;
            _tableForoPratica.Trovato.Value = true;
            _tableForoPratica.CodForo.Value = _cassazione.CodiceUfficioCassazione;
            _tableForoPratica.DescMateria.Value = drw.Cells["Materia"].Value.ToString();


            // Inserts or updates the current foro record. Its IdForo is then passed to
            // CassazionePenaleLeggiUdienze.
            if (nuovaPraticaForo)
            {
                _tableForoPratica.Insert();
            }
            else
            {
                _tableForoPratica.Update(_tableForoPratica.IdForo.Value);
            }

            // An exception from these steps is reported here, and the database and the wait form
            // are still closed below.
            try
            {
                // Settore 2 selects the non-civil branch of CassazioneAggiornaAnagraficaPratica.
                CassazioneAggiornaAnagraficaPratica(codicePratica, 2);
                CassazioneCreaEventoDeposito(Utilities.Utilita.GetDate(drw.Cells["dataDeposito"].Value.ToString()));
                CassazionePenaleLeggiUdienze(_tableForoPratica.IdForo.Value);
                CassazionePenaleLeggiProvedimentiImpugnati(numero, anno);
                Application.UseWaitCursor = false;
                CassazionePenaleAggiornaParti();
                Application.UseWaitCursor = true;
                CassazioneAggiornaDirittiPratica();
                AggiornaStatoPolisweb(codicePratica);
            }
            catch (Exception)
            {
                MessageBox.Show(this, "Si è verificato un errore durante l'inserimento della pratica." + Environment.NewLine +
                                      _cassazione.GetMessaggioErrore(), "Agenda",
                                MessageBoxButtons.OK, MessageBoxIcon.Information);
            }

            
            dgvCassazioneRisultati.ClearSelection();
            
            _database.Close();

            ChiudiImportazioneCassazione("Aggiornamento pratica completato");
        }

        /// <summary>
        /// Adds the "DEPOSITO RICORSO" event for the case in _tablePratica only when no such event
        /// exists yet, so repeated updates of the same case leave a single deposit event. The
        /// caller must have loaded the case into _tablePratica first. Any failure sets
        /// _cassazione.Stato to ErroreCreaEventoDeposito and is rethrown, so the caller's catch
        /// reports it and the final success message is skipped.
        /// </summary>
        private void CassazioneCreaEventoDeposito(DateTime dataDeposito)
        {
            try
            {
                // The filter matches on case code, Tipo "DEPOSITO" and Descrizione "DEPOSITO
                // RICORSO". The text values are quoted through GetSqlString, and the numeric code
                // is concatenated as it is.
                _tableEventi.SelectWhere(_tableEventi.IDEvento.Field, _tableEventi.CodPratica.Field + "=" + _tablePratica.CodPratica.Value + " AND " +
                                                                      _tableEventi.Tipo.Field + "=" + AgendaDatabase.Libreria.GetSqlString("DEPOSITO", true) + " AND " +
                                                                      _tableEventi.Descrizione.Field + "=" + AgendaDatabase.Libreria.GetSqlString("DEPOSITO RICORSO", true),"");

                if (_tableEventi.RowCount > 0) // evento esiste già
                {
                    return;
                }

                // Clears the values left by the lookup, so that only the fields set below go into
                // the new event.
                _tableEventi.ClearFields();
                _tableEventi.CodPratica.Value = _tablePratica.CodPratica.Value;
                _tableEventi.SubProcedimento.Value = "";
                _tableEventi.Tipo.Value = "DEPOSITO";
                _tableEventi.Descrizione.Value = "DEPOSITO RICORSO";
                _tableEventi.Data.Value = dataDeposito;
                _tableEventi.DataRegistrazione.Value = new DateTime(1900, 1, 1);
                _tableEventi.IDDocumento.Value = "";
                _tableEventi.AttorePrincipale.Value = "";
                _tableEventi.ConvenutoPrincipale.Value = "";
                // Records the local time at which the event was written.
                _tableEventi.DataOraInsertDbPW.Value = System.DateTime.Now;
                _tableEventi.Note.Value = "";
                _tableEventi.Insert();
            }
            catch (Exception)
            {
                _cassazione.Stato = Cassazione.StatoCassazione.ErroreCreaEventoDeposito;
                // Rethrows after setting the state, so the import steps after this one do not run.
                throw ;
            }
        }
        

        /// <summary>
        /// Runs the civil Cassazione query and shows one grid row per returned appeal. Each row
        /// carries the code of a matching local case, or an empty code when there is none. An empty
        /// result closes the import with a message and leaves the grid as it was.
        /// </summary>
        private void RicercaCassazioneCivile()
        {
            // Records the registry type on the shared _cassazione object before the remote query
            // is made.
            _cassazione.Registro = Cassazione.TipoRegistro.Civile;
            CassServices cassServices = new CassServices(GetParamGeneraliSOAP(), queryCorrente);
            List<Ricorso> listRicorsi = cassServices.ServQCRicorsi(GetParamRequestQC_Ricorsi());

            if (listRicorsi.Count == 0) // nessun risultato
            {
                ChiudiImportazioneCassazione("La ricerca non ha prodotto risultati.");
                return;
            }

            // All twelve columns hold strings. Their names are the cell keys read by the insert
            // and update methods (codpratica, NRGText, Sezione, Materia, dataDeposito,
            // dataUdienza), so renaming a column breaks those reads.
            DataTable dt = new DataTable();
            dt.Columns.Add("codpratica", typeof(string));
            dt.Columns.Add("NRG", typeof(string));
            dt.Columns.Add("NRGText", typeof(string));
            dt.Columns.Add("numeroricorso", typeof(string));
            dt.Columns.Add("dataDeposito", typeof(string));
            dt.Columns.Add("Parti", typeof(string));
            dt.Columns.Add("Sezione", typeof(string));
            dt.Columns.Add("Materia", typeof(string));
            dt.Columns.Add("Autorita", typeof(string));
            dt.Columns.Add("Localita", typeof(string));
            dt.Columns.Add("dataUdienza", typeof(string));
            dt.Columns.Add("tipoUdienza", typeof(string));

            // BeginLoadData suspends notifications, index maintenance and constraints while the
            // rows are added. EndLoadData turns them back on.
            dt.BeginLoadData();
            foreach (Ricorso ricorso in listRicorsi)
            {
                DataRow row = dt.NewRow();
                // Same split as in the import paths, so the "numero/anno" text built here matches
                // what the insert and update methods store.
                string anno = ricorso.NRGText.Substring(0, 4);
                string numero = ricorso.NRGText.Substring(4);
                bool praticaTrovata = false;
                numero = FormattaNumeroRuolo(numero);

                // Finds active foro records with the same "numero/anno" whose CodForo is either
                // the Cassazione office code or 1803, which are the same two codes the update
                // methods look for.
                _tableForoPratica.SelectWhere(_tableForoPratica.CodPratica.Field,
                                          _tableForoPratica.NumeroRuolo.Field + "=" + AgendaDatabase.Libreria.GetSqlString(numero + "/" + anno, true) + " AND " +
                                          _tableForoPratica.Attivo.Field + " = 1 AND " +
                                            "(" + _tableForoPratica.CodForo.Field + " = " + _cassazione.CodiceUfficioCassazione + " OR " + 
                                            _tableForoPratica.CodForo.Field + " = 1803)", "");
               
                // Walks the matching foro records and loads each linked case. The first case whose
                // Registro is KC or KP, compared in upper case, is accepted. When no record
                // matches, EOF ends the loop at once.
                while (!_tableForoPratica.EOF())
                {
                    _tablePratica.Select(_tablePratica.CodPratica.Field + "," +
                                         _tablePratica.Registro.Field, _tableForoPratica.CodPratica.Value);
                    if ((_tablePratica.Registro.Value.ToUpper() == "KC") || (_tablePratica.Registro.Value.ToUpper() == "KP"))
                    {
                        praticaTrovata = true;
                        break;
                    }
                    _tableForoPratica.Row++;
                }                

                // When a case was found, _tablePratica still holds it, because the loop breaks
                // right after selecting it. Otherwise the code is left empty, so the row has no
                // link and the insert path applies to it.
                if (praticaTrovata)
                {
                    row["codpratica"] = _tablePratica.CodPratica.Value;
               
                }
                else
                {
                    row["codpratica"] = "";
                }
                row["NRG"] = ricorso.NRG;
                row["NRGText"] = ricorso.NRGText;
                row["numeroricorso"] = ricorso.numeroricorso;
                // Removes a "00:00:00.000" time part from the service's date text, so a value
                // ending in it keeps only its date part and the space before it. Utilita.GetDate
                // later parses this trimmed text in the import methods.
                row["dataDeposito"] = ricorso.dataDeposito.Replace("00:00:00.000", "");
                row["Parti"] = ricorso.Parti;
                row["Sezione"] = ricorso.Sezione;
                row["Materia"] = ricorso.Materia;
                row["Autorita"] = ricorso.Autorita;
                row["Localita"] = ricorso.Localita;
                row["dataUdienza"] = ricorso.dataUdienza.Replace("00:00:00.000", "");
                row["tipoUdienza"] = ricorso.tipoUdienza;

                dt.Rows.Add(row);
            }
            dt.EndLoadData();

            // The grid is configured before DataSource is assigned, so the new table binds to the
            // prepared layout.
            SetGridViewCassazioneRisultati();

            dgvCassazioneRisultati.DataSource = dt;
        }

        /// <summary>
        /// Penal counterpart of the civil search, with four differences. It calls ServQPRicorsi,
        /// and matches local foro records only under the Cassazione office code, not 1803. It fills
        /// dataDeposito from the registration date and Parti from the appellant. It leaves Materia
        /// empty.
        /// </summary>
        private void RicercaCassazionePenale()
        {
           
            _cassazione.Registro = Cassazione.TipoRegistro.Penale;
            CassServices cassServices = new CassServices(GetParamGeneraliSOAP(), queryCorrente);
            List<QP_Ricorso> listRicorsi = cassServices.ServQPRicorsi(GetParamRequestQP_Ricorsi());    
            
            if (listRicorsi.Count == 0) // nessun risultato
            {
                ChiudiImportazioneCassazione("La ricerca non ha prodotto risultati.");
                return;
            }

            DataTable dt = new DataTable();
            dt.Columns.Add("codpratica", typeof(string));
            dt.Columns.Add("NRG", typeof(string));
            dt.Columns.Add("NRGText", typeof(string));
            dt.Columns.Add("numeroricorso", typeof(string));
            dt.Columns.Add("dataDeposito", typeof(string));
            dt.Columns.Add("Parti", typeof(string));
            dt.Columns.Add("Sezione", typeof(string));
            dt.Columns.Add("Materia", typeof(string));
            dt.Columns.Add("Autorita", typeof(string));
            dt.Columns.Add("Localita", typeof(string));
            dt.Columns.Add("dataUdienza", typeof(string));
            dt.Columns.Add("tipoUdienza", typeof(string));

            dt.BeginLoadData();
            foreach (QP_Ricorso ricorso in listRicorsi)
            {
                DataRow row = dt.NewRow();
                string anno = ricorso.NRGText.Substring(0, 4);
                string numero = ricorso.NRGText.Substring(4);
                bool praticaTrovata = false;
                numero = FormattaNumeroRuolo(numero);

                // Unlike the civil search, only CodForo equal to the office code counts here, so a
                // penal case whose foro record is stored under 1803 is not linked in the grid.
                _tableForoPratica.SelectWhere(_tableForoPratica.CodPratica.Field,
                                          _tableForoPratica.NumeroRuolo.Field + "=" + AgendaDatabase.Libreria.GetSqlString(numero + "/" + anno, true) + " AND " +
                                          _tableForoPratica.Attivo.Field + " = 1 AND " +
                                            _tableForoPratica.CodForo.Field + " = " + _cassazione.CodiceUfficioCassazione, "");


                while (!_tableForoPratica.EOF())
                {
                    _tablePratica.Select(_tablePratica.CodPratica.Field + "," +
                                         _tablePratica.Registro.Field, _tableForoPratica.CodPratica.Value);
                    // The same KC or KP registry check as the civil search decides which local
                    // case is linked.
                    if ((_tablePratica.Registro.Value.ToUpper() == "KC") || (_tablePratica.Registro.Value.ToUpper() == "KP"))
                    {
                        praticaTrovata = true;
                        break;
                    }
                    _tableForoPratica.Row++;
                }

                if (praticaTrovata)
                {
                    row["codpratica"] = _tablePratica.CodPratica.Value;

                }
                else
                {
                    row["codpratica"] = "";
                }
                row["NRG"] = ricorso.NRG;
                row["NRGText"] = ricorso.NRGText;
                row["numeroricorso"] = ricorso.numeroricorso;
                // The penal result has no deposit date, so the registration date fills the
                // dataDeposito column that the import methods read.
                row["dataDeposito"] = ricorso.dataIscrizione.Replace("00:00:00.000", "");
                row["Parti"] = ricorso.Ricorrente;
                row["Sezione"] = ricorso.Sezione;
                // Materia is empty for penal rows, so penal imports store an empty DescMateria.
                row["Materia"] = "";
                row["Autorita"] = ricorso.Autorita;
                row["Localita"] = ricorso.Localita;
                row["dataUdienza"] = ricorso.dataUdienza.Replace("00:00:00.000", "");
                row["tipoUdienza"] = ricorso.tipoUdienza;

                dt.Rows.Add(row);
            }
            dt.EndLoadData();

            SetGridViewCassazioneRisultati();

            dgvCassazioneRisultati.DataSource = dt;
        }


        /// <summary>
        /// Stamps the case's StatoPolisweb with the text "AGGIORNATO IL", today's short date,
        /// "ALLE" and the time as hour:minute. The hour is not padded and the minute always has two
        /// digits, so 9:05 gives "9:05" and 14:07 gives "14:07".
        /// </summary>
        private void AggiornaStatoPolisweb(long codicePratica)
        {
            string ore = DateTime.Now.Hour.ToString();
            string minuti = DateTime.Now.Minute.ToString();
            if (minuti.Length < 2) // aggiungiamo lo zero fisso
            {
                minuti = "0" + minuti;
            }

            // Clears the current record's values before setting StatoPolisweb, then updates the
            // case identified by codicePratica.
            _tablePratica.ClearFields();
            _tablePratica.StatoPolisweb.Value = "AGGIORNATO IL " + DateTime.Today.ToShortDateString() + " ALLE " + ore + ":" + minuti;
            _tablePratica.Update(codicePratica);
            
        }

        /// <summary>
        /// Writes the classification data of a case. The tipologia is always 1, the settore is the
        /// one given, and the autorità is derived from the settore: 4 gives 8, any other value,
        /// including the 2 used by the penal paths, gives 16. The existing PraticaDati row is found
        /// by case code and updated, and a new row is inserted when none is found.
        /// </summary>
        private void CassazioneAggiornaAnagraficaPratica(long codicePratica, long codiceSettore)
        {
            _tablePraticaDati.SelectByCodPratica(_tablePraticaDati.Id.Field, codicePratica);
            // Id is read before the fields are overwritten. An Id of 0 is treated as meaning no
            // PraticaDati row exists for the case.
            long id = _tablePraticaDati.Id.Value;

            _tablePraticaDati.CodTipologia.Value = 1; // giudiziale
            _tablePraticaDati.CodSettore.Value = codiceSettore;
            if (codiceSettore == 4) // se civile
            {
                _tablePraticaDati.CodAutorita.Value = 8; // cass civile
            }
            else
            {
                _tablePraticaDati.CodAutorita.Value = 16; // cass penale
            }

            if (id == 0) // dati non ancora inseriti
            {
                // CodPratica is set only for a new row. An update keeps the row's existing link to
                // the case.
                _tablePraticaDati.CodPratica.Value = codicePratica;
                _tablePraticaDati.Insert();
            }
            else
            {
                _tablePraticaDati.Update(id);
            }
        }

        
    }
}
