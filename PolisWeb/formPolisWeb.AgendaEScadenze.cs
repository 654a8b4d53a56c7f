/*
 * Drives the agenda and deadlines (scadenze) views of the main form: querying the remote register,
 * filtering the results by case, colouring each row by how it compares with the local database,
 * opening case details, and renaming column headers after binding. The query button validates the
 * inputs, opens the wait form and the database connection, runs RicercaAgenda and always
 * disconnects. Selecting an entry in listPraticheA or listPraticheS sets a BindingSource filter,
 * then ColoraRigheGriglia recolours the visible rows. queryCorrente.settore.Jpw is read throughout
 * to choose the row type for each sector (JPW_SIECIC, JPW_SICID, JPW_SIGP). Most database work is
 * wrapped in a DBManager connect/disconnect pair.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Utilities.UI;

namespace PolisWeb
{
    public partial class formPolisWeb : Form
    {
        /// <summary>
        /// Runs the agenda query. Both guards are checked before any wait form appears, so invalid
        /// parameters or a declined interruption check leave the UI untouched. Once inside the try,
        /// the finally block disconnects and closes the wait form even if the search throws, or if
        /// the connection was never opened.
        /// </summary>
        private void btnConsultaAgendaPolisweb_Click(object sender, EventArgs e)
        {
            if ( ParametriAgendaValidi() )
            {
                if (VerificaSegnalazioneInterruzioni())
                {
                    try
                    {
                        // The handle is kept in the formWait field so that the finally block can
                        // close the same window.
                        formWait = SimpleWait.startWaitingForm(this, 
                            "Consultazione del Polisweb in corso.\n" +
                            "L'operazione potrebbe richiedere alcuni minuti. Attendere prego...", false);

                        // Short-circuit order matters: ParametriConnessioneOK is evaluated only
                        // after ConnectToDatabase has returned true.
                        if (DBManager.ConnectToDatabase() && ParametriConnessioneOK())
                        {
                            // The error manager is reset only on the path that actually runs a
                            // search, right before it starts.
                            ErrorManager.DisattivaESvuota();
                            // Both bounds of the date range come from helpers that read the agenda
                            // controls; they are evaluated in this order, "from" first and then
                            // "to".
                            RicercaAgenda(GetDataDalAgenda(), GetDataAlAgenda());
                        }
                    }
                    finally
                    {
                        DBManager.DisconnectFromDatabase();
                        SimpleWait.closeWaitingForm(this, formWait);
                    }
                }
            }
        }

        /// <summary>
        /// Filters the agenda grid to the case chosen in listPraticheA. Entry 0 shows all events.
        /// Any other entry is parsed into role number, role year and, outside JPW_SIECIC,
        /// subprocedure, and these become a DataView-style filter on bsAgenda. Because colours are
        /// assigned by row index, the grid must be recoloured after every filter change.
        /// </summary>
        private void listPratiche_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (listPraticheA.SelectedItems.Count > 0)
            {
                // Index 0 is the catch-all entry, so removing the filter restores every row that
                // the last search loaded.
                if (listPraticheA.SelectedIndex == 0)
                {//se è la prima scritta, propone tutti gli eventi
                    bsAgenda.RemoveFilter();
                }
                //quando il ruolo nella listPratiche è diverso da "Agenda Pratica", filtro il datasource della griglia su quel numeroruolo
                else
                {//quando seleziono un ruolo dalla griglia, propone gli eventi relativi SOLO a quel ruolo es. In attesa di ud.__1__2013/null
                    //NB siccome gli eventi della procedura espropri sono tutti senza numeroruolo, se clciko su un gruppo di eventi espro mi filtra semplicemente sul numero ruolo null...
                    string item = listPraticheA.SelectedItem.ToString();
                    // The role number stays a string and is quoted in a LIKE clause. The year is
                    // parsed to int and compared with "=", so it is written into the filter
                    // unquoted.
                    string nRuolo = Utilities.Utilita.EstraiNumeroRuolo(item);
                    int annoRuolo = Utilities.Utilita.EstraiAnnoRuolo(item);
                    {
                        // In this sector the filter uses only the two role columns.
                        if (queryCorrente.settore.Jpw == "JPW_SIECIC")
                        {
                            //NON USO SUOROCEDIMENTO PER LA AGENDA NERL CIVILE PERCHE CE NON IL CAMPO SUBPROCEDIMENTO!!?
                            bsAgenda.Filter = "NUMERORUOLO like '" + nRuolo + "' AND ANNORUOLO = " + annoRuolo;
                        }
                        else
                        {
                            string subprocedimento = Utilities.Utilita.EstraiSubProcedimento(item);
                            // With role number "1", year 2013 and subprocedure "2", the filter
                            // reads NUMERORUOLO like '1' AND ANNORUOLO = 2013 AND SUBPROCEDIMENTO
                            // LIKE '2'.
                            bsAgenda.Filter = "NUMERORUOLO like '" + nRuolo + "' AND ANNORUOLO = " + annoRuolo + " AND SUBPROCEDIMENTO LIKE '" + subprocedimento + "' ";
                        }
                    }
                }
                // Filtering changes which row sits at each index, so colours computed before the
                // filter no longer line up and are recomputed here. The selection is then cleared
                // so that no row starts highlighted.
                ColoraRigheGriglia(dgvAgenda);
                dgvAgenda.ClearSelection();
            }
        }

        /// <summary>
        /// Counterpart of the agenda handler for the deadlines tab. It uses listPraticheS, filters
        /// bsScadenze and recolours dgvRicercaScadenze. The parsing and the per-sector filter shape
        /// are identical.
        /// </summary>
        private void listPraticheS_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (listPraticheS.SelectedItems.Count > 0)
            {
                if (listPraticheS.SelectedIndex == 0)
                {//se è la prima scritta, propone tutti le scadenze
                    // Entry 0 removes the filter, so all deadlines from the last search are shown.
                    bsScadenze.RemoveFilter();
                }
                //quando il ruolo nella listPratiche è diverso da "Agenda Pratica", filtro il datasource della griglia su quel numeroruolo
                else
                {//quando seleziono un ruolo dalla griglia, propone le scadenze relative SOLO a quel ruolo es. In attesa di ud.__1__2013/null
                    //NB siccome gli eventi della procedura espropri sono tutti senza numeroruolo, se clciko su un gruppo di eventi espro mi filtra semplicemente sul numero ruolo null...
                    string item = listPraticheS.SelectedItem.ToString();
                    string nRuolo = Utilities.Utilita.EstraiNumeroRuolo(item);
                    int annoRuolo = Utilities.Utilita.EstraiAnnoRuolo(item);
                    {
                        if (queryCorrente.settore.Jpw == "JPW_SIECIC")
                        {
                            // JPW_SIECIC filters only on the role number and role year, the same
                            // as on the agenda tab.
                            bsScadenze.Filter = "NUMERORUOLO like '" + nRuolo + "' AND ANNORUOLO = " + annoRuolo;
                        }
                        else
                        {
                            string subprocedimento = Utilities.Utilita.EstraiSubProcedimento(item);
                            // Other sectors also match the subprocedure parsed from the list text,
                            // with a LIKE comparison.
                            bsScadenze.Filter = "NUMERORUOLO like '" + nRuolo + "' AND ANNORUOLO = " + annoRuolo + " AND SUBPROCEDIMENTO LIKE '" + subprocedimento + "' ";
                        }
                    }
                }

                // Rows are recoloured after filtering because colouring goes by visible row index.
                ColoraRigheGriglia(dgvRicercaScadenze);
                dgvRicercaScadenze.ClearSelection();

            }
        }       

        /// <summary>
        /// Sets each row's colour from how its data compares with the local database. The grid is
        /// identified by its Name, and for most grids the sector chooses the row type. Each row is
        /// read back through GetRowDataFromGrid, given a state, and painted with
        /// SetDgvRowColorFromRecordState. The method returns at once while AggiornaTuttoRunning is
        /// set. Any exception is swallowed and only reported in debug builds, so a failure leaves
        /// the colours partly applied.
        /// </summary>
        private void ColoraRigheGriglia(DataGridView griglia)
        {
            if (AggiornaTuttoRunning) return;

            // A single timestamp is captured so that every row, and every document comparison, is
            // judged against the same instant.
            DateTime now = DateTime.Now;
            // Records whether this method opened the connection, so that the finally block closes
            // only a connection it opened itself. A connection the caller already had open stays
            // open.
            bool ConnessioneAperta=false;

            // This is an empty instance that tells GetRowDataFromGrid which type to read rows as.
            // It stays null when the grid or sector matches none of the branches below.
            WebServicesTypes.Parametri tipoParametri = null;
            try
            {
                // The connection is opened only when it is not already Open, so callers holding a
                // connection can call this without losing it.
                if (DBManager.Connection.State != System.Data.ConnectionState.Open)
                {
                    ConnessioneAperta = DBManager.ConnectToDatabase();
                }
                //Serve a indicare il tipo di lista degli oggetti in griglia. Quello che mi serve è il tipo del parametro
                if (queryCorrente.settore.Jpw == "JPW_SIECIC" && griglia.Name == dgvStoricoFascicolo.Name)
                {
                    // For the JPW_SIECIC history grid, rows are read as EventoEsecuzioniCivili and
                    // their state is computed against _idDfa. Every other grid/sector pair uses
                    // queryCorrente instead.
                    for (int i = 0; i < griglia.RowCount; i++)
                    {
                        // A fresh prototype is passed on every iteration, and the result is cast
                        // straight to the civil-enforcement event type.
                        WebServicesTypes.EventoEsecuzioniCivili evt = (WebServicesTypes.EventoEsecuzioniCivili)GetRowDataFromGrid(i, griglia, new WebServicesTypes.EventoEsecuzioniCivili());
                        // A new DBAgendaUtils is created for each row to compute that row's state.
                        VarPolisWeb.StatoRecord stato = new DBAgendaUtils().GetStatoRecord(evt, now, _idDfa);
                        SetDgvRowColorFromRecordState(griglia, stato, i);
                    }
                }
                else if (griglia.Name == dgvAgenda.Name || griglia.Name == dgvStoricoFascicolo.Name)
                {
                    // On the agenda grid, each sector has its own event type. Any other sector
                    // leaves tipoParametri null.
                    if (griglia.Name == dgvAgenda.Name)
                    {
                        if (queryCorrente.settore.Jpw == "JPW_SIECIC")
                        {
                            tipoParametri = new WebServicesTypes.EventoFascicoloRicercaAgenda();
                        }
                        else if (queryCorrente.settore.Jpw == "JPW_SICID")
                        {
                            tipoParametri = new WebServicesTypes.EventoFascicoloAgenda();
                        }
                        else if (queryCorrente.settore.Jpw == "JPW_SIGP")
                        {
                            tipoParametri = new SigpTypes.EventoFascicoloAgenda();
                        }
                        }
                    else if (griglia.Name == dgvStoricoFascicolo.Name)
                        {
                        // The history grid in sectors other than JPW_SIECIC falls through here and
                        // uses the generic Evento type.
                        tipoParametri = new WebServicesTypes.Evento();
                        }
                    // One loop serves both the agenda grid and the non-SIECIC history grid, with
                    // the type chosen above.
                    for (int i = 0; i < griglia.RowCount; i++)
                        {
                        WebServicesTypes.Parametri riga = GetRowDataFromGrid(i, griglia, tipoParametri);
                        // The agenda state overload takes queryCorrente, not a DFA id.
                        VarPolisWeb.StatoRecord stato = new DBAgendaUtils().GetStatoRecord(riga, now, queryCorrente);
                        SetDgvRowColorFromRecordState(griglia, stato, i);
                        }
                }
                else if (griglia.Name == dgvRicercaScadenze.Name)
                {
                    //Serve a indicare il tipo di lista degli oggetti in griglia. Quello che mi serve è il tipo del parametro
                    if (queryCorrente.settore.Jpw == "JPW_SIECIC")
                    {
                        // Deadline rows have their own per-sector types. The state comes from
                        // DBScadenzeUtils rather than DBAgendaUtils.
                        tipoParametri = new WebServicesTypes.InfoScadenzeEsecuzioniCivili();
                    }
                    else if (queryCorrente.settore.Jpw == "JPW_SIGP")
                    {
                        tipoParametri = new SigpTypes.InfoScadenze();
                    }
                    else if (queryCorrente.settore.Jpw == "JPW_SICID")
                    {
                        tipoParametri = new WebServicesTypes.InfoScadenze();
                    }
                    // Deadlines are coloured row by row in the same way as agenda events.
                    for (int i = 0; i < griglia.RowCount; i++)
                    {
                        WebServicesTypes.Parametri riga = GetRowDataFromGrid(i, griglia, tipoParametri);
                        // Called statically, with the same timestamp and query as the agenda grid.
                        VarPolisWeb.StatoRecord stato = DBScadenzeUtils.GetStatoRecordScadenza(riga, now, queryCorrente);
                        SetDgvRowColorFromRecordState(griglia, stato, i);
                    }
                }
                else if (griglia.Name == dgvDocumentiFascicolo.Name)
                {
                    // The dictionary key is used as the grid row index when painting below, so
                    // each entry pairs a grid row with its document data.
                    Dictionary<int,  VarPolisWeb.DatiDocumentoDb> docsPrendiFascicolo = GetDocumentiInGriglia();
                    //NEL PW SOLO UNA PRATICA PER VOLTA MI PRENDE DB, 
                    //SE CE UNA PRATICA NEL WEB SICUIRAMENTE C'è NEL DB 
                    if (docsPrendiFascicolo.Count > 0)
                    {
                        // Reads the entry with key 0, the first grid row, and treats its practice
                        // code as the code for every document in the grid. If key 0 is missing,
                        // the indexer throws and the catch below ends the colouring.
                        string codiceProceduraDaDocumenti = docsPrendiFascicolo[0].CodicePratica;
                        // An empty or null code paints every row as not in the database, without
                        // querying it.
                        if (string.IsNullOrEmpty(codiceProceduraDaDocumenti))
                        {
                            //SIGNIFICA CHE NON CERCHIAMO I DATI DEI DOCUMENTI
                            for (int i = 0; i < griglia.RowCount; i++)
                    {
                                SetDgvRowColorFromRecordState(griglia, VarPolisWeb.StatoRecord.NonPresenteDb, i);
                    }
                        }
                        else
                        {
                            // The practice's database items are loaded once and filtered to
                            // IsDocumento entries. Every grid row is then matched against this
                            // same list.
                            List<VarPolisWeb.DocumentoDb> documentiPratica = DBUtils.GetDocumentiPratica(codiceProceduraDaDocumenti).Where(docum => docum.IsDocumento).ToList();
                            // JPW_SIGP always looks only for copies, whatever the user's download
                            // setting says. Other sectors follow SettingsUtente.OpzioniDocumenti.
                            ImpostazioniUtente.OpzioniDownloadDocumenti opzioniDocumenti =
                                queryCorrente.settore.Jpw == "JPW_SIGP"
                                ? ImpostazioniUtente.OpzioniDownloadDocumenti.SoloCopie
                                : SettingsUtente.OpzioniDocumenti;
                            foreach (KeyValuePair<int, VarPolisWeb.DatiDocumentoDb> kvPair in docsPrendiFascicolo)
                            {
                                // If the option matches none of the three cases below, the row
                                // stays NonPresenteDb.
                                VarPolisWeb.StatoRecordDocumentoPw stato = VarPolisWeb.StatoRecordDocumentoPw.NonPresenteDb;
                                if (opzioniDocumenti == ImpostazioniUtente.OpzioniDownloadDocumenti.SoloDuplicati)
                                {
                                    // Looks for duplicates only, so the result is AppenaCopiato,
                                    // PresenteDb or NonPresenteDb.
                                    stato = TrovaDocumento(kvPair.Value, documentiPratica, now, true, false);
                                }
                                else if (opzioniDocumenti == ImpostazioniUtente.OpzioniDownloadDocumenti.SoloCopie)
                                {
                                    // Looks for copies only, with the same three possible results
                                    // as the duplicates-only case.
                                    stato = TrovaDocumento(kvPair.Value, documentiPratica, now, false, true);
                                }
                                else if (opzioniDocumenti == ImpostazioniUtente.OpzioniDownloadDocumenti.CopieAndDuplicati)
                                {
                                    // Looks for both, which produces one of the combined states
                                    // such as CopiaAndDuplicatoPresenti.
                                    stato = TrovaDocumento(kvPair.Value, documentiPratica, now, true, true);
                                }
                                // Paints the row given by the dictionary key, which is not
                                // necessarily the loop position.
                                SetDgvRowColorFromRecordState(griglia, stato, kvPair.Key);
                            }
                        }
                    }
                }
                // Selection is cleared only when colouring completes. An exception skips this
                // step.
                griglia.ClearSelection();
        
            }
            catch
            {
                // The error is swallowed. Outside debug builds, nothing is shown.
                if (Utilities.Utilita.sonoInDebug())
                {
                    MessageBox.Show("Errore nel metodo ColoraRigheGriglia", "ERRORE PER PROGRAMMATORI", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
            finally
            {
                if (ConnessioneAperta)
                {
                    DBManager.DisconnectFromDatabase();
                }
            }
        }

        /// <summary>
        /// Classifies one web document against the practice's database documents. A duplicate is a
        /// database entry with OriginalePW true, and a copy is one with OriginalePW false, both
        /// matched on IdDocumentoPW equal to the document's IdDocumento. When exactly one kind is
        /// searched, the result also reflects recency. For example, with NOW at 12:00, an import at
        /// 11:55 is after 11:50, so the result is AppenaCopiato, while an import at 11:45 gives
        /// PresenteDb. When both kinds are searched, the result only says which kinds exist. No
        /// recency check is made in that case.
        /// </summary>
        private VarPolisWeb.StatoRecordDocumentoPw TrovaDocumento(VarPolisWeb.DatiDocumentoDb Documento, List<VarPolisWeb.DocumentoDb> DocumentiPratica, DateTime NOW, bool CercaDuplicatoInformatico, bool CercaCopiaInformatica)
        {
            // With neither flag set there is nothing to search: a message box is shown and
            // NonPresenteDb is returned. ColoraRigheGriglia always sets at least one flag.
            if (!CercaCopiaInformatica && !CercaDuplicatoInformatico)
            {
                MessageBox.Show("Errore nella chiamata al metoto TrovaDocumento: Nessun parametro passato!", "ERRORE", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return VarPolisWeb.StatoRecordDocumentoPw.NonPresenteDb;
            }

            bool duplicatoInformaticoTrovato = false;
            bool copiaInformaticaTrovata = false;

            if (CercaDuplicatoInformatico)
            {
                // If several database entries match, FirstOrDefault uses only the first, and only
                // its import time counts.
                VarPolisWeb.DocumentoDb documento = DocumentiPratica.FirstOrDefault(DocDb => DocDb.OriginalePW && DocDb.IdDocumentoPW == Documento.IdDocumento);
                duplicatoInformaticoTrovato = documento != null;
                if (!CercaCopiaInformatica)
                {
                    if (duplicatoInformaticoTrovato)
                    {
                        // The comparison is strict, so an import exactly ten minutes before NOW
                        // counts as PresenteDb.
                        if (documento.DataImportPW > NOW.AddMinutes(-10))
                        {
                            return VarPolisWeb.StatoRecordDocumentoPw.AppenaCopiato;
                        }
                        else
                        {
                            return VarPolisWeb.StatoRecordDocumentoPw.PresenteDb;
                        }
                    }
                    else
                        {
                        return VarPolisWeb.StatoRecordDocumentoPw.NonPresenteDb;
                    }
                }
            }
            if (CercaCopiaInformatica)
            {
                // Same lookup as for duplicates, but restricted to entries whose OriginalePW is
                // false.
                VarPolisWeb.DocumentoDb copiaDoc = DocumentiPratica.FirstOrDefault(DocDb => !DocDb.OriginalePW && DocDb.IdDocumentoPW == Documento.IdDocumento);
                copiaInformaticaTrovata = copiaDoc != null;
                if (!CercaDuplicatoInformatico)
                {
                    if (copiaInformaticaTrovata)
                    {
                        // The same ten-minute window is applied to copies.
                        if (copiaDoc.DataImportPW > NOW.AddMinutes(-10))
                        {
                            return VarPolisWeb.StatoRecordDocumentoPw.AppenaCopiato;
                        }
                        else
                        {
                            return VarPolisWeb.StatoRecordDocumentoPw.PresenteDb;
                        }
                    }
                    else
                    {
                        return VarPolisWeb.StatoRecordDocumentoPw.NonPresenteDb;
                    }
                }
            }
            // This point is reached only when both flags are true, because every single-flag path
            // has already returned above.
            if (duplicatoInformaticoTrovato && copiaInformaticaTrovata)
            {
                return VarPolisWeb.StatoRecordDocumentoPw.CopiaAndDuplicatoPresenti;
            }
            else if (duplicatoInformaticoTrovato && !copiaInformaticaTrovata)
            {
                return VarPolisWeb.StatoRecordDocumentoPw.SoloDuplicatoPresente;
            }
            else if (!duplicatoInformaticoTrovato && copiaInformaticaTrovata)
            {
                return VarPolisWeb.StatoRecordDocumentoPw.SoloCopiaPresente;
            }
            else
            {
                // Neither kind was found for this document.
                return VarPolisWeb.StatoRecordDocumentoPw.NonPresenteDb;
            }
        }

        /// <summary>
        /// Shared event handler that recolours whichever grid raised the event. A sender that is
        /// not a DataGridView becomes null, and the error lands in ColoraRigheGriglia's catch.
        /// </summary>
        private void AggiornaColoriDgv(object sender, EventArgs e)
        {
            ColoraRigheGriglia(sender as DataGridView);
        }      

        /// <summary>
        /// Opens the case detail for the entry selected in listPraticheA. Entry 0, the all-events
        /// entry, is rejected, because a single case is needed. The list text is passed on as the
        /// role, and the database connection is held only for the duration of the call.
        /// </summary>
        private void mnuItemVisualizzaDettagliPratica_Click(object sender, EventArgs e)
        {
            if (listPraticheA.SelectedItems.Count <= 0)
            {
                MessageBox.Show("Nessun elemento selezionato", "ATTENZIONE", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            if (listPraticheA.SelectedIndex == 0)
            {
                MessageBox.Show("Selezionare una singola pratica", "ATTENZIONE", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            string ruolo = listPraticheA.SelectedItem.ToString();
            try
            {
                // The finally block disconnects even when the connection attempt fails, or when
                // the detail call throws.
                if (DBManager.ConnectToDatabase())
                {
                    VisualizzaDettaglioPratica(dgvAgenda, ruolo, true);
                }
            }
            finally 
            {
                DBManager.DisconnectFromDatabase();
            }
        }

        /// <summary>
        /// Deadlines-tab twin of the agenda detail command. It reads listPraticheS and passes
        /// dgvRicercaScadenze.
        /// </summary>
        private void mnuItemVisualizzaDettagliPraticaS_Click(object sender, EventArgs e)
        {
            if (listPraticheS.SelectedItems.Count <= 0)
            {
                MessageBox.Show("Nessun elemento selezionato", "ATTENZIONE", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            if (listPraticheS.SelectedIndex == 0)
            {
                MessageBox.Show("Selezionare una singola pratica", "ATTENZIONE", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // The full list text is passed as the role, and VisualizzaDettaglioPratica does the
            // parsing.
            string ruolo = listPraticheS.SelectedItem.ToString();
            try
            {
                if (DBManager.ConnectToDatabase())
                {
                    VisualizzaDettaglioPratica(dgvRicercaScadenze, ruolo, true);
                }
            }
            finally
            {
                DBManager.DisconnectFromDatabase();
                
            }
        }

        /// <summary>
        /// Opens the detail from the agenda grid without consulting the case list. An empty role
        /// string is passed instead of a list entry.
        /// </summary>
        private void mnuItemVisualizzaDettaglio_Click(object sender, EventArgs e)
        {
            try
            {
                if (DBManager.ConnectToDatabase())
                {
                    VisualizzaDettaglioPratica(dgvAgenda, "", true);
                }
            }
            finally
            {
                DBManager.DisconnectFromDatabase();
            }
        }

        /// <summary>
        /// The same row-level detail command for the deadlines grid.
        /// </summary>
        private void mnuItemVisualizzaDettaglioS_Click(object sender, EventArgs e)
        {
            try
            {
                if (DBManager.ConnectToDatabase())
                {
                    VisualizzaDettaglioPratica(dgvRicercaScadenze, "", true);
                }
            }
            finally
            {
                DBManager.DisconnectFromDatabase();
            }
        }

        /// <summary>
        /// Each preset-period button disables both agenda date pickers while it is checked and
        /// re-enables them when it is unchecked. The pickers are used only for a custom range.
        /// </summary>
        private void rb1MesePrecedente_CheckedChanged(object sender, EventArgs e)
        {
            datePickerAlAgenda.Enabled = !rb1MesePrecedente.Checked;
            datePickerDalAgenda.Enabled = !rb1MesePrecedente.Checked;
        }

        private void rb3MesiPrecedenti_CheckedChanged(object sender, EventArgs e)
        {
            datePickerAlAgenda.Enabled = !rb3MesiPrecedenti.Checked;
            datePickerDalAgenda.Enabled = !rb3MesiPrecedenti.Checked;
        }

        private void rb6MesiPrecedenti_CheckedChanged(object sender, EventArgs e)
        {
            datePickerAlAgenda.Enabled = !rb6MesiPrecedenti.Checked;
            datePickerDalAgenda.Enabled = !rb6MesiPrecedenti.Checked;
        }

        private void rb12MesiPrecedenti_CheckedChanged(object sender, EventArgs e)
        {
            datePickerAlAgenda.Enabled = !rb12MesiPrecedenti.Checked;
            datePickerDalAgenda.Enabled = !rb12MesiPrecedenti.Checked;
        }

        /// <summary>
        /// The custom-range button works the other way round: the pickers are enabled exactly while
        /// it is checked.
        /// </summary>
        private void rbIntervalloAgenda_CheckedChanged(object sender, EventArgs e)
        {
            datePickerAlAgenda.Enabled = rbIntervalloAgenda.Checked;
            datePickerDalAgenda.Enabled = rbIntervalloAgenda.Checked;
        }

        /// <summary>
        /// Shared by several preset buttons, hence the cast from sender. It acts only when a button
        /// becomes checked, and it disables only the "to" picker. Re-enabling is left to
        /// rbIntervalloScadenze.
        /// </summary>
        private void rbScadenzeMesiAnni_CheckedChanged(object sender, EventArgs e)
        {
            if ((sender as RadioButton).Checked)
            {
                datePickerAlScadenze.Enabled = false;

            }
        }

        /// <summary>
        /// The "to" deadline picker follows the custom-range button's state. The "from" picker is
        /// not touched by either handler.
        /// </summary>
        private void rbIntervalloScadenze_CheckedChanged(object sender, EventArgs e)
        {
            datePickerAlScadenze.Enabled = rbIntervalloScadenze.Checked;
        }

        /// <summary>
        /// Validates the Cassazione filter fields in a fixed order. At the first failure it shows a
        /// warning, focuses the offending control and returns false. The rules are: number and year
        /// must be given together, and the year must be numeric and between 1970 and the current
        /// year. Each date range must also have "from" no later than "to". For example, number
        /// "123" with an empty year fails the first rule, and year "1969" fails the lower bound.
        /// </summary>
        private bool CassazioneControllaCampi()
        {
            // The number and year are trimmed for the emptiness test, so input made only of spaces
            // counts as empty.
            if ((txtCassazioneFiltroNumero.Text.Trim().Length > 0 && txtCassazioneFiltroAnno.Text.Trim().Length == 0) ||
                (txtCassazioneFiltroAnno.Text.Trim().Length > 0 && txtCassazioneFiltroNumero.Text.Trim().Length == 0))
            {
                MessageBox.Show(this, "Inserire il numero e l'anno registrazione.", "Agenda", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                txtCassazioneFiltroNumero.Focus();
                return false;
            }
            else if (txtCassazioneFiltroAnno.Text.Trim().Length > 0 && !Utilities.Utilita.isNumeric(txtCassazioneFiltroAnno.Text))
            {
                MessageBox.Show(this, "L'anno inserito non è valido. Inserire un anno valido.", "Agenda", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                txtCassazioneFiltroAnno.Focus();
                return false;
            }
            else if (Utilities.Utilita.isNumeric(txtCassazioneFiltroAnno.Text) && Utilities.Utilita.GetLong(txtCassazioneFiltroAnno.Text) < 1970)
            {
                MessageBox.Show(this, "L'anno inserito non è valido. Inserire un anno valido.", "Agenda", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                txtCassazioneFiltroAnno.Focus();
                return false;
            }
            else if (Utilities.Utilita.isNumeric(txtCassazioneFiltroAnno.Text) && Utilities.Utilita.GetLong(txtCassazioneFiltroAnno.Text) > DateTime.Now.Year)
            {
                MessageBox.Show(this, "L'anno inserito non è valido. Inserire un anno valido.", "Agenda", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                txtCassazioneFiltroAnno.Focus();
                return false;
            }
            else if (dtpCassazioneFiltroDataUdienzaDal.Value > dtpCassazioneFiltroDataUdienzaAl.Value)
            {
                MessageBox.Show(this, "Il periodo selezionato non è valido. Selezionare nuovamente le date.", "Agenda", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                dtpCassazioneFiltroDataUdienzaDal.Focus();
                return false;
            }
            else if (dtpCassazioneFiltroDataDepositoDal.Value > dtpCassazioneFiltroDataDepositoAl.Value)
            {
                MessageBox.Show(this, "Il periodo selezionato non è valido. Selezionare nuovamente le date.", "Agenda", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                dtpCassazioneFiltroDataDepositoDal.Focus();
                return false;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// Rebinds a grid to a new result list. Clearing DataSource first drops the previous
        /// binding, so columns are rebuilt for the new list type before CaricaDatiGrid loads it.
        /// Headers are renamed last, because renaming matches the header text as binding left it.
        /// </summary>
        private void VisualizzaDatiDiRispostaSuGrid<Parametri>(List<Parametri> listaParametri, DataGridView dgvDatiDest)
        {
            dgvDatiDest.DataSource = null;
            CaricaDatiGrid(listaParametri, dgvDatiDest);
            RinominaColonne(dgvDatiDest);
        }

        /// <summary>
        /// Dispatches by grid Name to the matching header renamer. A grid that matches none of the
        /// names keeps its headers unchanged.
        /// </summary>
        private void RinominaColonne(DataGridView griglia)
        {
            if (griglia.Name == dgvAgenda.Name)
            {
                RinominaColonneDgvAgenda();
            }
            else if (griglia.Name == dgvRicercaScadenze.Name)
            {
                RinominaColonneDgvRicercaScadenze();
            }
            else if (griglia.Name == dgvDocumentiFascicolo.Name)
            {
                RinominaColonneDgvDocumentiFascicolo();
            }
            else if (griglia.Name == dgvStoricoFascicolo.Name)
            {
                RinominaColonneDgvStoricoFascicolo();
            }
            else if (griglia.Name == dgvProfiloFascicolo.Name)
            {
                RinominaColonneDgvProfiloFascicolo();
            }
            else if (griglia.Name == dgvParti.Name)
            {
                RinominaColonneDgvParti();
            }
        }

        /// <summary>
        /// Maps known agenda field names to readable headers. Matching is on the upper-cased header
        /// text, so the case of the original name does not matter. Headers not listed are left as
        /// they are, and because already renamed headers contain spaces, they no longer match on a
        /// second pass. Errors are reported only in debug builds.
        /// </summary>
        private void RinominaColonneDgvAgenda()
        {
            try
            {
                foreach (DataGridViewColumn col in dgvAgenda.Columns)
                {
                    string colName = (col.HeaderText).ToUpper();
                    if (colName == "IDUFFICIO")
                    {
                        col.HeaderText = "ID UFFICIO";
                    }
                    else if (colName == "ANNORUOLO")
                    {
                        col.HeaderText = "ANNO RUOLO";
                    }
                    else if (colName == "NUMERORUOLO")
                    {
                        col.HeaderText = "NUMERO RUOLO";
                    }
                    else if (colName == "DESC")
                    {
                        col.HeaderText = "DESCRIZIONE";
                    }
                    else if (colName == "DATAREGISTRAZIONE")
                    {
                        col.HeaderText = "DATA REGISTRAZIONE";
                    }
                    else if (colName == "IDDOCUMENTO")
                    {
                        col.HeaderText = "ID DOCUMENTO";
                    }
                    else if (colName == "ATTOREPRINCIPALE")
                    {
                        col.HeaderText = "ATTORE PRINCIPALE";
                    }
                    else if (colName == "CONVENUTOPRINCIPALE")
                    {
                        col.HeaderText = "CONVENUTO PRINCIPALE";
                    }
                    else if (colName == "IDDFA")
                    {
                        col.HeaderText = "ID FLUSSO FASCICOLO";
                    }
                    else if (colName == "IDFASCICOLO")
                    {
                        col.HeaderText = "ID FASCICOLO";
                    }
                    else if (colName == "REGISTRODECODE")
                    {
                        col.HeaderText = "REGISTRO DECODE";
                    }
                    else if (colName == "NUMEROESTENSIONE")
                    {
                        col.HeaderText = "NUMERO ESTENSIONE";
                    }
                    else if (colName == "CODRITO")
                    {
                        col.HeaderText = "CODICE RITO";
                    }
                    else if (colName == "DESCRITO")
                    {
                        col.HeaderText = "DESCRIZIONE RITO";
                    }
                }
            }
            catch (Exception ex)
            {
                if (Utilities.Utilita.sonoInDebug())
                {
                    MessageBox.Show("ERRORE X PROGRAMMATORI: Errore nel metodo RinominaColonneDgvAgenda.\nEccezione:" + ex.Message);
                }
            }
        }

        /// <summary>
        /// Renames document-grid headers. Several source names collapse to one label, so grids
        /// bound to different sector types share headers. For example IDDOCUMENTO, IDATTO and IDCAT
        /// all become "ID DOCUMENTO", and DATA becomes "DATA DEPOSITO".
        /// </summary>
        private void RinominaColonneDgvDocumentiFascicolo()
        {
            try
            {
                foreach (DataGridViewColumn col in dgvDocumentiFascicolo.Columns)
                {
                    string colName = (col.HeaderText).ToUpper();
                    if (colName == "IDUFFICIO")
                    {
                        col.HeaderText = "ID UFFICIO";
                    }
                    else if (colName == "IDDOCUMENTO" ||
                            colName == "IDATTO" ||
                            colName == "IDCAT")
                    {
                        col.HeaderText = "ID DOCUMENTO";
                    }
                    else if (colName == "IDDOCMITTENTE")
                    {
                        col.HeaderText = "ID DOCUMENTO MITTENTE";
                    }
                    else if (colName == "ANNODOCUMENTO")
                    {
                        col.HeaderText = "ANNO DOCUMENTO";
                    }
                    else if (colName == "NUMERODOCUMENTO")
                    {
                        col.HeaderText = "NUMERO DOCUMENTO";
                    }
                    else if (colName == "ANNOFASCICOLO" ||
                            colName == "ANNORUOLO")
                    {
                        col.HeaderText = "ANNO FASCICOLO";
                    }
                    else if (colName == "NUMEROFASCICOLO" ||
                            colName == "NUMERORUOLO" ||
                            colName == "NUMFASCICOLO")
                    {
                        col.HeaderText = "NUMERO FASCICOLO";
                    }
                    else if (colName == "SUBPRO")
                    {
                        col.HeaderText = "SUBPROCEDIMENTO";
                    }
                    else if (colName == "DESCRSTORICO")
                    {
                        col.HeaderText = "DESCRIZIONE STORICO";
                    }
                    else if (colName == "NUMEROPROCEDURA")
                    {
                        col.HeaderText = "NUMERO PROCEDURA";
                    }
                    else if (colName == "DATADEPOSITO" ||
                            colName == "DATA")
                    {
                        col.HeaderText = "DATA DEPOSITO";
                    }
                    else if (colName == "TIPOATTO")
                    {
                        col.HeaderText = "TIPO ATTO";
                    }
                    else if (colName == "DESCRRITO")
                    {
                        col.HeaderText = "DESCRIZIONE RITO";
                    }
                    else if (colName == "IDFASCICOLO")
                    {
                        col.HeaderText = "ID FASCICOLO";
                    }
                    else if (colName == "IDSENTENZA")
                    {
                        col.HeaderText = "ID SENTENZA";
                    }
                    else if (colName == "NUMSENTENZA")
                    {
                        col.HeaderText = "NUMERO SENTENZA";
                    }
                    else if (colName == "TIPOSENTENZA")
                    {
                        col.HeaderText = "TIPO SENTENZA";
                    }
                    else if (colName == "DATAEMISSIONE")
                    {
                        col.HeaderText = "DATA EMISSIONE";
                    }
                    else if (colName == "TIPOSENTENZAMERITO")
                    {
                        col.HeaderText = "TIPO SENTENZA MERITO";
                    }
                    else if (colName == "ATTOREPRINCIPALE")
                    {
                        col.HeaderText = "ATTORE PRINCIPALE";
                    }
                    else if (colName == "CONVENUTOPRINCIPALE")
                    {
                        col.HeaderText = "CONVENUTO PRINCIPALE";
                    }
                    else if (colName == "DATAISCR")
                    {
                        col.HeaderText = "DATA ISCRIZIONE";
                    }
                    else if (colName == "DESCRUOLO")
                    {
                        col.HeaderText = "DESCRIZIONE RUOLO";
                    }
                    else if (colName == "DESCMATERIA")
                    {
                        col.HeaderText = "DESCRIZIONE MATERIA";
                    }
                    else if (colName == "DESCSEZIONE")
                    {
                        col.HeaderText = "DESCRIZIONE SEZIONE";
                    }
                    else if (colName == "DESCOGGETTO")
                    {
                        col.HeaderText = "DESCRIZIONE OGGETTO";
                    }
                }
            }
            catch (Exception ex)
            {
                if (Utilities.Utilita.sonoInDebug())
                {
                    MessageBox.Show("ERRORE X PROGRAMMATORI: Errore nel metodo RinominaColonneDgvDocumentiFascicolo.\nEccezione:" + ex.Message);
                }
            }
        }

        /// <summary>
        /// Renames history-grid headers. Both DATAREGISTRAZIONE and DATAREG become "DATA
        /// REGISTRAZIONE". Unknown names are kept.
        /// </summary>
        private void RinominaColonneDgvStoricoFascicolo()
        {
            try
            {
                foreach (DataGridViewColumn col in dgvStoricoFascicolo.Columns)
                {
                    string colName = (col.HeaderText).ToUpper();
                    if (colName == "IDUFFICIO")
                    {
                        col.HeaderText = "ID UFFICIO";
                    }
                    else if (colName == "CODICEEVENTO")
                    {
                        col.HeaderText = "CODICE EVENTO";
                    }
                    else if (colName == "CODICETIPOEVENTO")
                    {
                        col.HeaderText = "CODICE TIPO EVENTO";
                    }
                    else if (colName == "DESC")
                    {
                        col.HeaderText = "DESCRIZIONE";
                    }
                    else if (colName == "DATAREGISTRAZIONE" ||
                            colName == "DATAREG")
                    {
                        col.HeaderText = "DATA REGISTRAZIONE";
                    }
                    else if (colName == "IDDOCUMENTO")
                    {
                        col.HeaderText = "ID DOCUMENTO";
                    }
                    else if (colName == "ANNORUOLO")
                    {
                        col.HeaderText = "ANNO RUOLO";
                    }
                    else if (colName == "NUMERORUOLO")
                    {
                        col.HeaderText = "NUMERO RUOLO";
                    }
                    else if (colName == "REGISTRODECODE")
                    {
                        col.HeaderText = "REGISTRO DECODE";
                    }
                    else if (colName == "NUMEROESTENSIONE")
                    {
                        col.HeaderText = "NUMERO ESTENSIONE";
                    }
                    else if (colName == "DESCRITO")
                    {
                        col.HeaderText = "DESCRIZIONE RITO";
                    }
                    else if (colName == "DESCDFA")
                    {
                        col.HeaderText = "DESCRIZIONE FASCICOLO";
                    }
                }
            }
            catch (Exception ex)
            {
                if (Utilities.Utilita.sonoInDebug())
                {
                    MessageBox.Show("ERRORE X PROGRAMMATORI: Errore nel metodo RinominaColonneDgvStoricoFascicolo.\nEccezione:" + ex.Message);
                }
            }
        }

        /// <summary>
        /// Renames deadline-grid headers, including the root DFA id that appears only in this grid.
        /// Matching works as in the other renamers: upper-cased, exact, with unlisted columns left
        /// unchanged.
        /// </summary>
        private void RinominaColonneDgvRicercaScadenze()
        {
            try
            {
                foreach (DataGridViewColumn col in dgvRicercaScadenze.Columns)
                {
                    string colName = (col.HeaderText).ToUpper();
                    if (colName == "IDUFFICIO")
                    {
                        col.HeaderText = "ID UFFICIO";
                    }
                    else if (colName == "ANNORUOLO")
                    {
                        col.HeaderText = "ANNO RUOLO";
                    }
                    else if (colName == "NUMERORUOLO")
                    {
                        col.HeaderText = "NUMERO RUOLO";
                    }
                    else if (colName == "TIPOSCADENZA")
                    {
                        col.HeaderText = "TIPO SCADENZA";
                    }
                    else if (colName == "DESCSCADENZA")
                    {
                        col.HeaderText = "DESCRIZIONE SCADENZA";
                    }
                    else if (colName == "DATASCADENZA")
                    {
                        col.HeaderText = "DATA SCADENZA";
                    }
                    else if (colName == "IDDFA")
                    {
                        col.HeaderText = "ID FLUSSO FASCICOLO";
                    }
                    else if (colName == "IDDFAROOT")
                    {
                        col.HeaderText = "ID FLUSSO FASCICOLO ROOT";
                    }
                    else if (colName == "IDFASCICOLO")
                    {
                        col.HeaderText = "ID FASCICOLO";
                    }
                    else if (colName == "NUMEROESTENSIONE")
                    {
                        col.HeaderText = "NUMERO ESTENSIONE";
                    }
                    else if (colName == "DESCRRITO")
                    {
                        col.HeaderText = "DESCRIZIONE RITO";
                    }
                    else if (colName == "REGISTRODECODE")
                    {
                        col.HeaderText = "REGISTRO DECODE";
                    }
                    else if (colName == "FLAGTENUTA")
                    {
                        col.HeaderText = "FLAG TENUTA";
                    }
                    else if (colName == "ATTOREPRINCIPALE")
                    {
                        col.HeaderText = "ATTORE PRINCIPALE";
                    }
                    else if (colName == "CONVENUTOPRINCIPALE")
                    {
                        col.HeaderText = "CONVENUTO PRINCIPALE";
                    }
                }
            }
            catch (Exception ex)
            {
                if (Utilities.Utilita.sonoInDebug())
                {
                    MessageBox.Show("ERRORE X PROGRAMMATORI: Errore nel metodo RinominaColonneDgvRicercaScadenze.\nEccezione:" + ex.Message);
                }
            }
        }
    }
}
