/*
 * Loads a case file's profile and documents from the Polisweb service into the form's grids,
 * downloads the selected documents, and fetches deadlines. GetRecordDati turns the profile data of
 * the active sector (SIECIC, SICID or SIGP) into a DatiPratica. ComponiRifInterno and
 * GetRifInternoUnivoco give that record an internal reference not already used in the local
 * PRATICA table. Most button handlers follow one pattern: check the year/number fields and the
 * interruption notices, show a wait form, connect to the database, clear ErrorManager, run the
 * queries, then disconnect and close the wait form in a finally block. The form fields
 * queryCorrente, _datiDocumentoSelezionato, infoDocumentoPubblicato, formWait and the last SIGP
 * year/number searched are shared across these methods.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using BrightIdeasSoftware;
using System.IO;
using System.Data.OleDb;
using DevComponents.DotNetBar.Controls;
using PolisWeb.Interrogazioni;
using DataGridView = System.Windows.Forms.DataGridView;
using SiecicTypes;
using SigpTypes;
using SicidTypes;
using Utilities;
using Utilities.UI;
using static PolisWeb.VarPolisWeb;
using Utilita = Utilities.Utilita;
using WebServicesTypes;

namespace PolisWeb
{
    public partial class formPolisWeb : Form
    {
        /// <summary>
        /// The branch is chosen by queryCorrente.settore.Jpw and needs that sector's profile to
        /// have a year loaded. If no branch matches, the record keeps whatever a new DatiPratica
        /// holds, and RifInterno is still built from those values. SIECIC and SIGP fill the
        /// last-modified date from the last hearing date. Only SIGP fills the contribution, the
        /// cause value and the judgment fields from real data; the other branches set them to null
        /// or to empty strings.
        /// </summary>
        public DatiPratica GetRecordDati()
        {
            var record = new DatiPratica();
            if (queryCorrente.settore.Jpw == "JPW_SIECIC" && infoProfiloFascicoloSiecic.annoRuolo != null)
            {
                // A date whose year is 1 is the DateTime default, meaning no hearing was recorded,
                // so the registration date is used instead. The shared profile object itself is
                // changed, so later readers of infoProfiloFascicoloSiecic also see the substituted
                // date.
                if (infoProfiloFascicoloSiecic.dataUltimaUdienza.Date.Year == 1)
                    infoProfiloFascicoloSiecic.dataUltimaUdienza = infoProfiloFascicoloSiecic.dataIscrizione;
                // short.Parse throws on a non-numeric or out-of-range year and ends the method.
                // The SICID branch uses TryParse instead, which leaves PF_anno at 0 on failure.
                record.PF_anno = short.Parse(infoProfiloFascicoloSiecic.annoRuolo);
                record.PF_numero = infoProfiloFascicoloSiecic.numeroRuolo;
                record.PF_idUfficio = infoProfiloFascicoloSiecic.idUfficio;
                record.PF_descSezione = infoProfiloFascicoloSiecic.descSezione;
                record.PF_giudice = infoProfiloFascicoloSiecic.giudice;
                record.PF_descRuolo = "";
                record.PF_descMateria = "";
                record.PF_descOggetto = infoProfiloFascicoloSiecic.descOggetto;
                record.PF_grado = "";
                record.PF_rito = infoProfiloFascicoloSiecic.descrRito;
                record.PF_dataIscrizione = infoProfiloFascicoloSiecic.dataIscrizione;
                record.PF_dataUltimaModifica = infoProfiloFascicoloSiecic.dataUltimaUdienza;
                record.PF_dataUltimaUdienza = infoProfiloFascicoloSiecic.dataUltimaUdienza;
                record.PF_descStato = infoProfiloFascicoloSiecic.descStato;
                record.PF_listInfoParte = infoProfiloFascicoloSiecic.listInfoParte;
                record.PF_listSubProcedimentiAll = null;
                record.PF_SubprocedimentiSiecic = infoProfiloFascicoloSiecic.listaSubProcedimenti;
                // The subprocedure comes from the text box rather than from the profile, so it
                // reflects whatever the user currently has in the field.
                record.PF_subprocedimento = TxtSubprocedimento.Text;
                record.PF_IdDfa = GetIdDfa();
                record.ContributoUnificato = null;
                record.ValoreCausa = null;
                record.ImportoSentenza = null;
                record.TipoSentenza = "";
                record.ProvvedimentoSentenza = "";
                record.EsitoSentenza = "";
                // In every case where no judgment is available, the judgment number is a single
                // space rather than an empty string.
                record.NumeroSentenza = " ";
                record.DepositoSentenza = null;
            }
            else if (queryCorrente.settore.Jpw == "JPW_SICID" && infoProfiloFascicoloSicid.anno != null)
            {
                // A year such as "12a" fails to parse and sets PF_anno to 0, and no exception is
                // thrown.
                int.TryParse(infoProfiloFascicoloSicid.anno, out record.PF_anno);
                record.PF_numero = infoProfiloFascicoloSicid.numero;
                record.PF_idUfficio = infoProfiloFascicoloSicid.idUfficio;
                record.PF_descSezione = infoProfiloFascicoloSicid.descSezione;
                record.PF_giudice = infoProfiloFascicoloSicid.giudice;
                record.PF_descRuolo = infoProfiloFascicoloSicid.descRuolo;
                record.PF_descMateria = infoProfiloFascicoloSicid.descMateria;
                record.PF_descOggetto = infoProfiloFascicoloSicid.descOggetto;
                record.PF_grado = infoProfiloFascicoloSicid.grado;
                record.PF_rito = infoProfiloFascicoloSicid.rito;
                record.PF_dataIscrizione = infoProfiloFascicoloSicid.dataIscrizione;
                record.PF_dataUltimaModifica = infoProfiloFascicoloSicid.dataUltimaModifica;
                record.PF_dataUltimaUdienza = infoProfiloFascicoloSicid.dataUltimaUdienza;
                record.PF_descStato = infoProfiloFascicoloSicid.descStato;
                record.PF_listInfoParte = infoProfiloFascicoloSicid.listInfoParte;
                record.PF_listSubProcedimentiAll = null;
                record.PF_SubprocedimentiSiecic = null;
                record.PF_subprocedimento = infoProfiloFascicoloSicid.subprocedimento;
                record.ContributoUnificato = null;
                record.ValoreCausa = null;
                record.ImportoSentenza = null;
                record.TipoSentenza = "";
                record.ProvvedimentoSentenza = "";
                record.EsitoSentenza = "";
                record.NumeroSentenza = " ";
                record.DepositoSentenza = null;
            }
            else if (queryCorrente.settore.Jpw == "JPW_SIGP" && infoProfiloFascicoloSigp.anno != null)
            {
                record.PF_anno = short.Parse(infoProfiloFascicoloSigp.anno);
                // The number goes through Utilita.GetNumeroRuolo8Cifre here, while the other two
                // branches copy it unchanged.
                record.PF_numero = Utilita.GetNumeroRuolo8Cifre(infoProfiloFascicoloSigp.numero);
                record.PF_idUfficio = infoProfiloFascicoloSigp.idUfficio;
                record.PF_descSezione = infoProfiloFascicoloSigp.descSezione;
                record.PF_giudice = infoProfiloFascicoloSigp.giudice;
                record.PF_descRuolo = infoProfiloFascicoloSigp.descRuolo;
                record.PF_descMateria = infoProfiloFascicoloSigp.descMateria;
                record.PF_descOggetto = infoProfiloFascicoloSigp.descOggetto;
                record.PF_grado = "";
                record.PF_rito = infoProfiloFascicoloSigp.rito;
                record.PF_dataIscrizione = infoProfiloFascicoloSigp.dataIscrizione;
                record.PF_dataUltimaModifica = infoProfiloFascicoloSigp.dataUltimaUdienza;
                record.PF_dataUltimaUdienza = infoProfiloFascicoloSigp.dataUltimaUdienza;
                record.PF_descStato = infoProfiloFascicoloSigp.descStato;
                record.PF_listInfoParte = infoProfiloFascicoloSigp.listInfoParte;
                record.PF_listSubProcedimentiAll = null;
                record.PF_SubprocedimentiSiecic = null;
                record.PF_subprocedimento = infoProfiloFascicoloSigp.subprocedimento;
                record.PF_IdDfa = GetIdDfa();
                // Values of zero or less count as absent: a contribution of 0 becomes null and 98
                // becomes 98.0. The same rule applies to the cause value on the next line.
                record.ContributoUnificato = infoProfiloFascicoloSigp.contributounificato > 0 ? (double?)infoProfiloFascicoloSigp.contributounificato : null;
                record.ValoreCausa = infoProfiloFascicoloSigp.impcausa > 0 ? (double?)infoProfiloFascicoloSigp.impcausa : null;
                // Only the first published document supplies the judgment data.
                // btnDocumentiFascicolo_Click rebuilds this list from SIGP history events.
                if (infoDocumentoPubblicato.Count > 0)
                {
                    try
                    {
                        record.ImportoSentenza = Convert.ToDouble(infoDocumentoPubblicato[0].importo.Replace(".", ","));
                    }
                    catch
                    {
                        record.ImportoSentenza = null;
                    }
                    record.TipoSentenza = infoDocumentoPubblicato[0].esito;
                    record.ProvvedimentoSentenza = infoDocumentoPubblicato[0].tipoSentenza;
                    record.EsitoSentenza = infoDocumentoPubblicato[0].tipoSentenzaMerito;
                    record.NumeroSentenza = infoDocumentoPubblicato[0].numSentenza;
                    try
                    {
                        // Any exception raised while reading or assigning the emission date leaves
                        // the deposit date null instead of ending the method.
                        record.DepositoSentenza = infoDocumentoPubblicato[0].DataEmissione;
                    }
                    catch
                    {
                        record.DepositoSentenza = null;
                    }
                }
                else
                {
                    record.ImportoSentenza = null;
                    record.TipoSentenza = "";
                    record.ProvvedimentoSentenza = "";
                    record.EsitoSentenza = "";
                    record.NumeroSentenza = " ";
                    record.DepositoSentenza = null;
                }
            }
            // The reference is built only after the branch has run, so it uses the final year,
            // number and subprocedure of the record.
            record.RifInterno = ComponiRifInterno(record.PF_anno.ToString(), record.PF_numero,
                                                  record.PF_subprocedimento);
            return record;
        }

        /// <summary>
        /// The reference is made of the year, a backslash, the number, an optional "-subprocedure"
        /// and an optional "\CodiceImport". For example, year "123", number "456", subprocedure "2"
        /// and import code "X" give "P_123\456-2\X", which is then made unique.
        /// </summary>
        private string ComponiRifInterno(string AnnoRuolo, string NumeroRuolo, string SubProcedimento)
        {
            string RifInterno = "P_" + AnnoRuolo + @"\" + NumeroRuolo;
            // An empty subprocedure and "0" both mean there is no subprocedure, so no dash suffix
            // is added.
            if ((SubProcedimento != "") && (SubProcedimento != "0"))
            {
                RifInterno = RifInterno + "-" + SubProcedimento;
            }
            if (!string.IsNullOrEmpty(queryCorrente.registro.CodiceImport))
            {
                RifInterno = RifInterno + @"\" + queryCorrente.registro.CodiceImport;
            }
            return GetRifInternoUnivoco(RifInterno);
        }

        /// <summary>
        /// All PRATICA rows whose RifInterno starts with the candidate are loaded, so every
        /// possible "_n" variant is fetched with a single query. The loop then appends _1, _2 and
        /// so on until no fetched row matches exactly. For example, if the rows hold "P_1\2" and
        /// "P_1\2_1", the candidates "P_1\2" and "P_1\2_1" are taken and "P_1\2_2" is returned. The
        /// loop ends because the table is finite.
        /// </summary>
        private string GetRifInternoUnivoco(string RifInternoForseUnivoco)
        {
            var listaParametri = new List<OleDbParameter>();
            listaParametri.Add(new OleDbParameter("@RifInterno", RifInternoForseUnivoco));
            // The query appends '%' to the parameter, which makes this a prefix match. Exact
            // equality is checked in code further down.
            DataTable thisDataTable = DbUtils.RiempiDataTable(VariabiliGlobali.strPathDatabaseAgenda,
                                                              "SELECT CodPratica, RifInterno FROM PRATICA WHERE RifInterno LIKE @RifInterno + '%'",
                                                              listaParametri, false);
            string RifInterno = RifInternoForseUnivoco;
            if (thisDataTable.Rows.Count > 0)
            {
                // The pre-increment makes the first suffix _1 rather than _0.
                var PosDelContatore = 0;
                bool EsisteUnRifConQuelloSpecifico = true;
                while (EsisteUnRifConQuelloSpecifico)
                {
                    EsisteUnRifConQuelloSpecifico = false;
                    // The whole table is scanned again for each new candidate, because the rows
                    // are not sorted by suffix.
                    foreach (DataRow dataRow in thisDataTable.Rows)
                    {
                        // Only a match through EqualsIgnoreCase blocks the candidate. A longer
                        // reference that merely starts with it does not.
                        if (dataRow["RifInterno"].ToString().EqualsIgnoreCase(RifInterno))
                        {
                            EsisteUnRifConQuelloSpecifico = true;
                            break;
                        }
                    }
                    if (EsisteUnRifConQuelloSpecifico)
                    {
                        RifInterno = RifInternoForseUnivoco + "_" + (++PosDelContatore);
                    }
                }
            }
            return RifInterno;
        }



        /// <summary>
        /// The download-case button is disabled before validation and stays disabled if validation
        /// fails. The finally block disconnects and closes the wait form even when the connection
        /// or the parameter check fails.
        /// </summary>
        private void btnProfiloFascicolo_Click(object sender, EventArgs e)
        {
            BtnScaricaPratica.Enabled = false;
            if (!ParametriAnnoNumeroValidi() || !VerificaSegnalazioneInterruzioni())
            {
                return;
            }
            if (queryCorrente.settore.Jpw == "JPW_SIGP")
            {
                // The SIGP year and number are saved before the query. IdFascicoloIsValido later
                // compares them with the text boxes to tell whether the loaded file still matches
                // the input.
                _LastNumeroRuoloSigpDoc = TxtNumero.Text.Trim();
                _LastAnnoRuoloSigpDoc = TxtAnno.Text.Trim();
            }
            try
            {
                formWait = SimpleWait.startWaitingForm(this,
                                                       "Consultazione del Polisweb in corso.\nL'operazione potrebbe richiedere alcuni minuti. Attendere prego...");
                if (DBManager.ConnectToDatabase() && ParametriConnessioneOK())
                {
                    ErrorManager.DisattivaESvuota();
                    // Both grids are cleared before the query, so a failed lookup does not leave
                    // rows from the previous file on screen.
                    PulisciGrigliaLento(dgvParti);
                    PulisciGrigliaLento(dgvProfiloFascicolo);
                    if (queryCorrente.settore.Jpw == "JPW_SIECIC")
                    {
                        // When the DFA id is not valid, a search by number runs first. The profile
                        // is requested only if the subprocedure combo has a selection after that
                        // step.
                        if (!ParametroIdDfaValido())
                        {
                            ExecuteRicercaFascicoloPerNumero();
                        }
                        if (CmbSubprocedimento.SelectedIndex > -1)
                        {
                            ExecuteProfiloFascicolo();
                            VisualizzaProfiloFascicolo();
                        }
                    }
                    else if (queryCorrente.settore.Jpw == "JPW_SICID")
                    {
                        ExecuteProfiloFascicolo();
                        VisualizzaProfiloFascicolo();
                    }
                    else
                    {
                        // For SIGP, the profile and documents are loaded together, and no popup is
                        // shown when no documents are found.
                        ExecuteProfiloAndDocumentiFascicoloSIGP(false);
                        if (dgvDocumentiFascicolo.Rows.Count > 0)
                        {
                            dgvDocumentiFascicolo.Rows[0].Selected = true;
                        }
                    }
                }
            }
            finally
            {
                DBManager.DisconnectFromDatabase();
                SimpleWait.closeWaitingForm(this, formWait);
            }
        }

        /// <summary>
        /// Documents are fetched only when the profile was found and AggiornaTuttoRunning is false.
        /// Otherwise the documents grid is emptied, so it never shows documents of a different
        /// file. EseguiInterrogazioniParti is passed to the profile query, and AggiornaSentenza to
        /// the documents query.
        /// </summary>
        public void ExecuteProfiloAndDocumentiFascicoloSIGP(
            bool DevoLanciarePopupDocumentiNonTrovati, bool EseguiInterrogazioniParti = true, bool AggiornaSentenza = false)
        {
            ExecuteProfiloFascicolo(EseguiInterrogazioniParti);
            bool HoTrovatoProfilo = VisualizzaProfiloFascicolo();
            if (HoTrovatoProfilo && !AggiornaTuttoRunning)
            {
                ExecuteDocumentiFascicolo(false, DevoLanciarePopupDocumentiNonTrovati, AggiornaSentenza);
            }
            else
            {
                SvuotaGrigliaDocumentiFascicolo();
            }
        }

        /// <summary>
        /// Every sector other than SIGP counts as valid. For SIGP, a case id must be set and the
        /// last searched year and number must equal the trimmed text boxes. For example, if the
        /// profile was loaded for number 100 and the user now types 101, the result is false.
        /// </summary>
        private bool IdFascicoloIsValido()
        {
            if (queryCorrente.settore.Jpw != "JPW_SIGP")
            {
                return true;
            }
            if (string.IsNullOrEmpty(_idFascicolo))
            {
                return false;
            }
            if (string.IsNullOrEmpty(_LastNumeroRuoloSigpDoc) || string.IsNullOrEmpty(_LastAnnoRuoloSigpDoc))
            {
                return false;
            }
            if ((_LastNumeroRuoloSigpDoc != TxtNumero.Text.Trim()) || (_LastAnnoRuoloSigpDoc != TxtAnno.Text.Trim()))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// This is the same validation, wait form and connection pattern as the profile button. The
        /// SIGP branch also rebuilds infoDocumentoPubblicato from the history, and GetRecordDati
        /// later reads that list.
        /// </summary>
        private void btnDocumentiFascicolo_Click(object sender, EventArgs e)
        {
            if (!ParametriAnnoNumeroValidi() || !VerificaSegnalazioneInterruzioni())
            {
                return;
            }
            try
            {
                formWait = SimpleWait.startWaitingForm(this,
                                                       "Consultazione del Polisweb in corso.\nL'operazione potrebbe richiedere alcuni minuti. Attendere prego...");
                if (DBManager.ConnectToDatabase() && ParametriConnessioneOK())
                {
                    ErrorManager.DisattivaESvuota();
                    if (queryCorrente.settore.Jpw == "JPW_SIECIC")
                    {
                        if (!ParametroIdDfaValido())
                        {
                            ExecuteRicercaFascicoloPerNumero();
                        }
                        if (CmbSubprocedimento.SelectedIndex > -1)
                        {
                            // The second argument is true, so these sectors also show the popup
                            // when no documents are found.
                            ExecuteDocumentiFascicolo(false, true);
                        }
                    }
                    else if (queryCorrente.settore.Jpw == "JPW_SICID")
                    {
                        ExecuteDocumentiFascicolo(false, true);
                    }
                    else
                    {
                        // For SIGP, the profile and documents are loaded with the popup, the
                        // parties queries and the judgment update enabled. The history is then
                        // loaded and used to refill the documents grid.
                        ExecuteProfiloAndDocumentiFascicoloSIGP(true, true, true);
                        ExecuteStoricoFascicolo(true);
                        var contatore = new ContatoreDocumenti();
                        infoDocumentoPubblicato = new List<DocumentoPubblicato>();
                        foreach (SigpTypes.Evento evento in infoStoricoFascicoloSigp)
                        {
                            // Only history events tied to a document become rows, and events with
                            // an empty idDocumento are skipped.
                            if (evento.idDocumento != "")
                            {
                                var docPub = new DocumentoPubblicato();
                                // The case year is taken from the text box because the event
                                // supplies only the number.
                                docPub.annoFascicolo = TxtAnno.Text;
                                docPub.DataEmissione = evento.data;
                                docPub.dataIscr = evento.dataRegistrazione;
                                docPub.descOggetto = evento.desc;
                                docPub.idCat = evento.idDocumento;
                                docPub.numFascicolo = evento.numero;
                                docPub.subPro = evento.subProcedimento;
                                docPub.tipoSentenza = evento.tipo;
                                infoDocumentoPubblicato.Add(docPub);
                            }
                        }
                        VisualizzaDatiDiRispostaSuGrid(infoDocumentoPubblicato, dgvDocumentiFascicolo);
                    }
                }
                // An empty grid is reported as no file found. Otherwise the first row is selected,
                // so btnScaricaDocumento_Click has a selected row to work on.
                if (dgvDocumentiFascicolo.Rows.Count > 0)
                {
                    dgvDocumentiFascicolo.Rows[0].Selected = true;
                }
                else
                {
                    MessageBox.Show("Non è stato individuato alcun Fascicolo", "Cerca Documenti",
                                    MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
            }
            finally
            {
                DBManager.DisconnectFromDatabase();
                SimpleWait.closeWaitingForm(this, formWait);
            }
        }

        /// <summary>
        /// The agenda and deadline grids are always cleared. The case grids are cleared only when
        /// SoloAgendaAndScadenze is false. Data-bound grids are cleared by dropping their
        /// DataSource, while the profile and parties grids use PulisciGrigliaLento.
        /// </summary>
        public void PulisciTutteLeGriglie(bool SoloAgendaAndScadenze)
        {
            if (dgvAgenda.Rows.Count > 0)
            {
                dgvAgenda.DataSource = null;
            }
            if (dgvRicercaScadenze.Rows.Count > 0)
            {
                dgvRicercaScadenze.DataSource = null;
            }
            if (!SoloAgendaAndScadenze)
            {
                if (dgvStoricoFascicolo.Rows.Count > 0)
                {
                    dgvStoricoFascicolo.DataSource = null;
                }
                if (dgvDocumentiFascicolo.Rows.Count > 0)
                {
                    dgvDocumentiFascicolo.DataSource = null;
                }
                if (dgvProfiloFascicolo.Rows.Count > 0)
                {
                    PulisciGrigliaLento(dgvProfiloFascicolo);
                }
                if (dgvParti.Rows.Count > 0)
                {
                    PulisciGrigliaLento(dgvParti);
                }
            }
        }

        /// <summary>
        /// Every cell is nulled and then RowCount is set to 0. DataGridView allows setting RowCount
        /// only when the grid is not data-bound. Any exception is shown as a warning instead of
        /// being thrown, so the caller carries on.
        /// </summary>
        private void PulisciGrigliaLento(DataGridView griglia)
        {
            try
            {
                foreach (DataGridViewRow dataGridViewRow in griglia.Rows)
                {
                    foreach (DataGridViewColumn dataGridViewColumn in griglia.Columns)
                    {
                        griglia[dataGridViewColumn.Index, dataGridViewRow.Index].Value = null;
                    }
                }
                griglia.RowCount = 0;
            }
            catch (Exception ex)
            {
                MessageBox.Show("Errore durante lo svuotamento di una griglia.\n\nEccezione: " + ex.Message,
                                "ATTENZIONE", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void PulisciAnnoNumRuolo()
        {
            TxtAnno.Text = "";
            TxtNumero.Text = "";
        }

        public void PulisciListBox()
        {
            // Both practice list boxes are emptied together.
            listPraticheA.Items.Clear();
            listPraticheS.Items.Clear();
        }

        private void dgvDocumentiFascicolo_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            // A header click gives RowIndex -1 and is ignored. Clicking a row fills
            // _datiDocumentoSelezionato, which the download button reads for CodicePratica.
            if (e.RowIndex >= 0)
            {
                SettaParamIdDocPerDownloadDoc(e.RowIndex, false);
            }
        }

        /// <summary>
        /// The database is opened only to check the connection parameters and is closed again
        /// before any dialog, so it is not held open while the user answers. The local-case check
        /// uses _datiDocumentoSelezionato, which holds the row last clicked, not each selected row.
        /// </summary>
        private void btnScaricaDocumento_Click(object sender, EventArgs e)
        {
            if (dgvDocumentiFascicolo.SelectedRows.Count == 0)
            {
                MessageBox.Show("Nessun documento selezionato.", "ATTENZIONE", MessageBoxButtons.OK,
                                MessageBoxIcon.Warning);
            }
            else
            {
                if (!VerificaSegnalazioneInterruzioni())
                {
                    return;
                }
                if (DBManager.ConnectToDatabase() && ParametriConnessioneOK())
                {
                    DBManager.DisconnectFromDatabase();
                    string PathCartellaManuale = "";
                    var ContatoreDoc = new ContatoreDocumenti();
                    // An empty CodicePratica means no local case matched. The user may then choose
                    // a folder, and PathCartellaManuale stays empty when a local case exists.
                    if (_datiDocumentoSelezionato.CodicePratica == "")
                    {
                        DialogResult result = MessageBox.Show("Non é stata trovata una pratica nel database locale con questo numero di ruolo: " + _datiDocumentoSelezionato.NumeroAnnoSubpro + "\n\nEffettuare la sincronizzazione prima di procedere al download del documento.\n\nSi desidera effettuare il download del documento e dei suoi eventuali allegati in una cartella specifica?", "ATTENZIONE", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                        if (result == DialogResult.No)
                        {
                            return;
                        }
                        else
                        {
                            dialogoSfoglia.RootFolder = Environment.SpecialFolder.Desktop;
                            dialogoSfoglia.Description = "Scegliere dove salvare i files";
                            // Cancelling the dialog or choosing an empty path aborts the download.
                            if (dialogoSfoglia.ShowDialog(this) == DialogResult.OK && dialogoSfoglia.SelectedPath != "")
                            {
                                PathCartellaManuale = dialogoSfoglia.SelectedPath;
                                if (!Directory.Exists(PathCartellaManuale))
                                {
                                    MessageBox.Show("La directory selezionata non é valida.", "OPERAZIONE ANNULLATA",
                                                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                    return;
                                }
                            }
                            else
                            {
                                return;
                            }
                        }
                    }
                    // The wait form is closed before the final message so it does not cover the
                    // message box. This flag stops the finally block from disconnecting and
                    // closing the form a second time.
                    bool attesaChiusa = false;
                    try
                    {
                    formWait = SimpleWait.startWaitingForm(this,
                                                           "Consultazione del Polisweb in corso.\nL'operazione potrebbe richiedere alcuni minuti. Attendere prego...");
                    if (DBManager.ConnectToDatabase())
                    {
                        ErrorManager.DisattivaESvuota();
                        _DataImportPW = DateTime.Now;
                        // GetDocumentiSelezionati overwrites _datiDocumentoSelezionato for each
                        // row, so afterwards that field holds the last selected row.
                        List<DatiDocumentoDb> ListaDocumentiSelezionati = GetDocumentiSelezionati();
                        foreach (DatiDocumentoDb documento in ListaDocumentiSelezionati)
                        {
                            // The code works on a copy, so the changes ImportaDatiDocumentoPW
                            // makes do not affect the object held in the list.
                            DatiDocumentoDb TempDocumento = CopiaDatiDocumento(documento);
                            var DettaglioAtto = new DocumentoPolisweb();
                            // For SIGP, the file name is built from the document id, and no detail
                            // call or attachment download takes place. For the other sectors, a
                            // null detail counts as one download error and the loop moves to the
                            // next document.
                            if (queryCorrente.settore.Jpw == "JPW_SIGP")
                            {
                                TempDocumento.NomeFileOriginalePW = ComponiNomeDocumentoSigp(TempDocumento.IdDocumento);
                            }
                            else
                            {
                                DettaglioAtto = ExecuteMasterDetailAtto(TempDocumento);
                                if (DettaglioAtto == null)
                                {
                                    ContatoreDoc.numeroDocumentiErroriDownload++;
                                    continue;
                                }
                                ImportaDatiDocumentoPW(ref TempDocumento, DettaglioAtto);
                            }
                            // ExecuteDownloadDocumento receives the shared counter and the chosen
                            // folder, which is empty when the document belongs to a local case.
                            ExecuteDownloadDocumento(TempDocumento, ContatoreDoc, PathCartellaManuale);
                            if (queryCorrente.settore.Jpw != "JPW_SIGP")
                            {
                                // DettaglioAtto is non-null here, because a null detail already
                                // caused a continue above.
                                ExecuteDownloadAllegati(TempDocumento, DettaglioAtto.ListaAllegati,
                                                        ContatoreDoc, PathCartellaManuale);
                            }
                        }
                        DBManager.DisconnectFromDatabase();
                        string messaggio = CreaMessaggioDownloadDoc(ContatoreDoc);
                        SimpleWait.closeWaitingForm(this, formWait);
                        attesaChiusa = true;
                        // The rows are recoloured after the downloads so the grid reflects the new
                        // state.
                        ColoraRigheGriglia(dgvDocumentiFascicolo);
                        MessageBox.Show(messaggio, "OPERAZIONE COMPLETATA", MessageBoxButtons.OK,
                                        MessageBoxIcon.Asterisk);
                    }
                    }
                    finally
                    {
                        if (!attesaChiusa)
                        {
                            DBManager.DisconnectFromDatabase();
                            SimpleWait.closeWaitingForm(this, formWait);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// One line is added for each non-zero counter, with singular and plural forms for errors.
        /// For example, 3 downloaded, 1 error and no attachment counts give three lines:
        /// downloaded, 1 document not downloaded, and no attachments found. The no-attachments line
        /// also appears for SIGP, where attachments are never downloaded.
        /// </summary>
        private string CreaMessaggioDownloadDoc(ContatoreDocumenti RisultatoDownload)
        {
            string messaggio = "";
            if (RisultatoDownload.numeroDocumentiScaricati > 0)
            {
                messaggio = messaggio + "Documenti scaricati con successo: " +
                            RisultatoDownload.numeroDocumentiScaricati + "\n";
            }
            if (RisultatoDownload.numeroDocumentiGiaPresentiDb > 0)
            {
                messaggio = messaggio + "Documenti già esistenti nel database locale: " +
                            RisultatoDownload.numeroDocumentiGiaPresentiDb + "\n";
            }
            if (RisultatoDownload.numeroDocumentiErroriDownload == 1)
            {
                messaggio = messaggio + "Non é stato possibile scaricare 1 documento.\n";
            }
            else if (RisultatoDownload.numeroDocumentiErroriDownload > 1)
            {
                messaggio = messaggio + "Non é stato possibile scaricare " +
                            RisultatoDownload.numeroDocumentiErroriDownload + " documenti.\n";
            }

            if (RisultatoDownload.numeroAllegatiScaricati > 0)
            {
                messaggio = messaggio + "Allegati scaricati con successo: " +
                            RisultatoDownload.numeroAllegatiScaricati + "\n";
            }
            if (RisultatoDownload.numeroAllegatiGiaPresentiDb > 0)
            {
                messaggio = messaggio + "Allegati già esistenti nel database locale: " +
                            RisultatoDownload.numeroAllegatiGiaPresentiDb + "\n";
            }
            if (RisultatoDownload.numeroAllegatiErroriDownload == 1)
            {
                messaggio = messaggio + "Non é stato possibile scaricare 1 allegato.\n";
            }
            else if (RisultatoDownload.numeroAllegatiErroriDownload > 1)
            {
                messaggio = messaggio + "Non é stato possibile scaricare " +
                            RisultatoDownload.numeroAllegatiErroriDownload + " allegati.\n";
            }
            if (RisultatoDownload.numeroAllegatiScaricati == 0 && RisultatoDownload.numeroAllegatiGiaPresentiDb == 0 &&
                RisultatoDownload.numeroAllegatiErroriDownload == 0)
            {
                messaggio = messaggio + "Non sono stati trovati allegati.\n";
            }


            return messaggio;

        }

        /// <summary>
        /// This copies the listed properties one by one. A property added to DatiDocumentoDb must
        /// also be added here, or it is lost before the download.
        /// </summary>
        private DatiDocumentoDb CopiaDatiDocumento(DatiDocumentoDb DaCopiare)
        {
            var documento = new DatiDocumentoDb();
            documento.AnnoRuolo = DaCopiare.AnnoRuolo;
            documento.CodicePratica = DaCopiare.CodicePratica;
            documento.DataDeposito = DaCopiare.DataDeposito;
            documento.IdDocumento = DaCopiare.IdDocumento;
            documento.IdAllegato = DaCopiare.IdAllegato;
            documento.NomeFile = DaCopiare.NomeFile;
            documento.NomeFileOriginalePW = DaCopiare.NomeFileOriginalePW;
            documento.VeroNomeFileOriginalePW = DaCopiare.VeroNomeFileOriginalePW;
            documento.NumeroRuolo = DaCopiare.NumeroRuolo;
            documento.Tipo = DaCopiare.Tipo;
            documento.Descrizione = DaCopiare.Descrizione;
            documento.IsDocumento = DaCopiare.IsDocumento;
            documento.Autore = DaCopiare.Autore;
            return documento;
        }

        /// <summary>
        /// For a main document, IdDocumento is its own id and IdAllegato is empty. For an
        /// attachment, IdDocumento is the parent's id and IdAllegato is its own id. NomeFile is
        /// reset to an empty string.
        /// </summary>
        private void ImportaDatiDocumentoPW(ref DatiDocumentoDb DatiDocumento, DocumentoPolisweb DocumentoPW)
        {
            DatiDocumento.IsDocumento = DocumentoPW.isDocumento;
            DatiDocumento.NomeFileOriginalePW = DocumentoPW.NomeFileOriginale;
            DatiDocumento.VeroNomeFileOriginalePW = DocumentoPW.VeroNomeFileOriginale;
            DatiDocumento.NomeFile = "";
            DatiDocumento.DataDeposito = DocumentoPW.dataDeposito;
            if (DatiDocumento.IsDocumento)
            {
                DatiDocumento.IdDocumento = DocumentoPW.IdDocumento;
                DatiDocumento.IdAllegato = "";
            }
            else
            {
                DatiDocumento.IdDocumento = DocumentoPW.IdDocumentoPadre;
                DatiDocumento.IdAllegato = DocumentoPW.IdDocumento;
            }
        }

        private void mnuItemCreaNuovaPratica_Click(object sender, EventArgs e)
        {
            // The agenda grid is passed with false, while the deadlines menu passes its own grid
            // with true.
            CreaNuovaPratica(dgvAgenda, false);
        }

        private void mnuItemCreaNuovaPraticaScad_Click(object sender, EventArgs e)
        {
            CreaNuovaPratica(dgvRicercaScadenze, true);
        }

        private void dgvAgenda_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            // A right-click on any cell, including a header cell, opens the menu at the cursor
            // position.
            if (e.Button == MouseButtons.Right)
            {
                contextMenuDgvAgenda.Show(Cursor.Position);
            }
        }

        private void dgvRicercaScadenze_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                contextMenuDgvScadenze.Show(Cursor.Position);
            }
        }

        /// <summary>
        /// Each row index maps to _datiDocumentoSelezionato as it stands right after
        /// SettaParamIdDocPerDownloadDoc has run for that row.
        /// </summary>
        private Dictionary<int, DatiDocumentoDb> GetDocumentiInGriglia()
        {
            var listaDocumenti = new Dictionary<int, DatiDocumentoDb>();
            for (int i = 0; i < dgvDocumentiFascicolo.Rows.Count; i++)
            {
                SettaParamIdDocPerDownloadDoc(i, true);
                listaDocumenti.Add(i, _datiDocumentoSelezionato);
            }
            return listaDocumenti;
        }

        /// <summary>
        /// Only selected rows are included, in grid order rather than the order in which they were
        /// selected.
        /// </summary>
        private List<DatiDocumentoDb> GetDocumentiSelezionati()
        {
            var listaDocumenti = new List<DatiDocumentoDb>();
            for (int i = 0; i < dgvDocumentiFascicolo.Rows.Count; i++)
            {
                if (dgvDocumentiFascicolo.Rows[i].Selected)
                {
                    SettaParamIdDocPerDownloadDoc(i, true);
                    listaDocumenti.Add(_datiDocumentoSelezionato);
                }
            }
            return listaDocumenti;
        }

        /// <summary>
        /// The Cassation sector is rejected before the dates are read. The message about deadlines
        /// that were not imported is shown after the finally block, so the wait form is already
        /// closed. The multiple-hearings notice runs on every path that gets past validation, even
        /// when the connection failed.
        /// </summary>
        private void btnConsultaScadenzePolisweb_Click(object sender, EventArgs e)
        {
            if (queryCorrente.settore.Jpw == "JPW_CASS")
            {
                MessageBox.Show(this, "Una interrogazione con settore Cassazione non può essere usata per questa operazione." + Environment.NewLine + "Impossible eseguire l'interrogazione al Polisweb.", "Agenda", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            DateTime DataDa = GetDataDalRicercaScadenze();
            DateTime DataA = GetDataAlRicercaScadenze();
            if (!ParametriScadenzeValidi(DataDa, DataA) || !VerificaSegnalazioneInterruzioni())
            {
                return;
            }
            List<ScadenzaDB> ScadenzePratiche = null;
            try
            {
                formWait = SimpleWait.startWaitingForm(this, "Consultazione del Polisweb in corso.\nL'operazione potrebbe richiedere alcuni minuti. Attendere prego...");
                if (DBManager.ConnectToDatabase() && ParametriConnessioneOK())
                {
                    // The search start date is saved before the search runs.
                    SalvaDataInizioScadenzeSulDb();
                    ErrorManager.DisattivaESvuota();
                    List<Parametri> listaParametri;
                    // The status label is passed by ref for progress updates, and the out list of
                    // parameters is not used.
                    ScadenzePratiche = RicercaScadenze(DataDa, DataA, ref lblStatoAggiornamentoScadenze, out listaParametri);
                }
            }
            finally
            {
                DBManager.DisconnectFromDatabase();
                SimpleWait.closeWaitingForm(this, formWait);
            }
            // The result stays null when the connection or the parameter check failed, so no
            // message is shown then.
            if ((ScadenzePratiche != null) && (ScadenzePratiche.Count > 0))
            {
                MessageBox.Show("Sul server erano presenti " + ScadenzePratiche.Count.ToString() + " scadenze che non sono state importate in quanto afferenti a pratiche non inserite nel database. \n\nSono evidenziate in rosso.", "Ricerca scadenze", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            FormAvvisoUdienzeMultiple.ShowFormSeServe();
        }

        private void SalvaDataInizioScadenzeSulDb()
        {
            // The date is saved as dd/MM/yyyy only when ChkScadenzaPassate is checked. Otherwise
            // an empty string is saved under the same key for the logged-in user.
            string DataScritta = ChkScadenzaPassate.Checked ? GetDataDalRicercaScadenze().ToString("dd/MM/yyyy") : "";
            WebServicesUtils.salvaConfig(CodUtenteLoggato, "DataDalScadenze", DataScritta,
                                         "Data inizio intervallo ultima ricerca scadenze");
        }

        private bool VerificaSegnalazioneInterruzioni()
        {
            // Every Polisweb action above starts with this check. The Cast throws if a checked
            // object in olvInterrogazioni is not a Polisquery.
            return SegnalazioneInterruzioniPolisweb.VerificaSegnalazioneInterruzioni(
                olvInterrogazioni.CheckedObjects.Cast<Polisquery>().ToList());
        }
    }
}
