/*
 * Code in this part of the main form fills data grids and combo boxes, checks search parameters,
 * and saves web-service results into the local databases. CaricaDatiGrid builds a DataTable by
 * reflection over the public fields of a typed record list, binds it through a BindingSource and
 * then sorts it with OrdinaGriglia. The two RinominaColonne methods relabel grids that show one
 * field per row. The AggiornaDatiLocali methods pass fetched data to sector-specific database
 * managers, or read it back from the grids, and colour each row by the saved record state. The
 * sector is chosen by queryCorrente.settore.Jpw. InserisciDocumentoNelDatabase runs the document
 * insert on the shared DBManager.Command and, during a full update run, also records the insert in
 * the current interrogation history.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.OleDb;
using System.Linq;
using System.Reflection;
using System.Web.UI.WebControls;
using System.Windows.Forms;
using PolisWeb.Interrogazioni;
using DevComponents.AdvTree;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;
using GenericTreeNode = DevComponents.AdvTree.Node;
using Utilities;
using DocumentoAgenda = Utilities.DocumentoAgenda;
using System.Collections.Concurrent;
using System.Windows.Forms.Design;
using System.ComponentModel.Design;
using Microsoft.Win32;
using static PolisWeb.VarPolisWeb;
using Utilities.StoricoPw;
using AgendaDatabase;
using ColumnHeader = DevComponents.AdvTree.ColumnHeader;

namespace PolisWeb {
  public partial class formPolisWeb : Form {
    /// <summary>
    /// Column 0 of the profile grid holds one field name per row. Each recognised name is replaced
    /// in place by a readable Italian label. Names with no matching case are left unchanged, and so
    /// are empty cells.
    /// </summary>
    private void RinominaColonneDgvProfiloFascicolo() {
      try {
        foreach (DataGridViewRow row in dgvProfiloFascicolo.Rows) {
          if (row.Cells[0].FormattedValue.ToString() != "") {
            // Upper-casing makes the match ignore case, so "dataIscrizione" becomes
            // "DATAISCRIZIONE" and then "Data iscrizione". A cell already relabelled, such as
            // "Anno", becomes "ANNO" and maps to the same label again, so running the method twice
            // gives the same result.
            string nomeCampoDaConvertire = row.Cells[0].FormattedValue.ToString().ToUpper();
            switch (nomeCampoDaConvertire) {
              case "IDUFFICIO":
                dgvProfiloFascicolo[0, row.Index].Value = "Id ufficio";
                break;
              case "IDFASCICOLO":
                dgvProfiloFascicolo[0, row.Index].Value = "Id fascicolo";
                break;
              case "ANNO":
              // Both source names map to one label, so a profile that has both shows two rows
              // labelled "Anno".
              case "ANNORUOLO":
                dgvProfiloFascicolo[0, row.Index].Value = "Anno";
                break;
              case "NUMERO":
              case "NUMERORUOLO":
                dgvProfiloFascicolo[0, row.Index].Value = "Numero";
                break;
              case "SUBPROCEDIMENTO":
                dgvProfiloFascicolo[0, row.Index].Value = "Sub procedimento";
                break;
              case "ATTOINTRODUTTIVO":
                dgvProfiloFascicolo[0, row.Index].Value = "Atto introduttivo";
                break;
              case "RITO":
                dgvProfiloFascicolo[0, row.Index].Value = "Rito";
                break;
              case "COSTITUZIONE":
                dgvProfiloFascicolo[0, row.Index].Value = "Costituzione";
                break;
              case "DESCRUOLO":
                dgvProfiloFascicolo[0, row.Index].Value = "Descrizione ruolo";
                break;
              case "DESCMATERIA":
                dgvProfiloFascicolo[0, row.Index].Value = "Descrizione materia";
                break;
              case "DESCOGGETTO":
                dgvProfiloFascicolo[0, row.Index].Value = "Descrizione oggetto";
                break;
              case "GRADO":
                dgvProfiloFascicolo[0, row.Index].Value = "Grado";
                break;
              case "GIUDICE":
                dgvProfiloFascicolo[0, row.Index].Value = "Giudice";
                break;
              case "DESCSEZIONE":
                dgvProfiloFascicolo[0, row.Index].Value = "Descrizione sezione";
                break;
              case "DATAISCRIZIONE":
                dgvProfiloFascicolo[0, row.Index].Value = "Data iscrizione";
                break;
              case "DATAPRIMACOMPARIZIONE":
                dgvProfiloFascicolo[0, row.Index].Value = "Data prima comparizione";
                break;
              case "DATAULTIMAUDIENZA":
                dgvProfiloFascicolo[0, row.Index].Value = "Data ultima udienza";
                break;
              case "DESCSTATO":
                dgvProfiloFascicolo[0, row.Index].Value = "Descrizione stato";
                break;
              case "NUMEROSEZIONALE":
                dgvProfiloFascicolo[0, row.Index].Value = "Numero sezionale";
                break;
              case "ANNOSEZIONALE":
                dgvProfiloFascicolo[0, row.Index].Value = "Anno sezionale";
                break;
              case "DATAULTIMAMODIFICA":
                dgvProfiloFascicolo[0, row.Index].Value = "Data ultima modifica";
                break;
              case "IDOGGETTO":
                dgvProfiloFascicolo[0, row.Index].Value = "Id oggetto";
                break;
              case "NUMEROCIVILE":
                dgvProfiloFascicolo[0, row.Index].Value = "Campione civile";
                break;
              case "CONSERVATORIA":
                dgvProfiloFascicolo[0, row.Index].Value = "Trascrizione conservatoria";
                break;
              case "IDDFA":
                dgvProfiloFascicolo[0, row.Index].Value = "Id flusso Fascicolo";
                break;
              case "IDREPFASCICOLO":
                dgvProfiloFascicolo[0, row.Index].Value = "Id rep fascicolo";
                break;
              case "REGISTRO":
                dgvProfiloFascicolo[0, row.Index].Value = "Registro";
                break;
              case "REGISTRODECODE":
                dgvProfiloFascicolo[0, row.Index].Value = "Registro decode";
                break;
              case "NUMEROESTENSIONE":
                dgvProfiloFascicolo[0, row.Index].Value = "Numero estensione";
                break;
              case "DESCRRITO":
                dgvProfiloFascicolo[0, row.Index].Value = "Descrizione rito";
                break;
              case "DESCRRITOROOT":
                dgvProfiloFascicolo[0, row.Index].Value = "Descrizione rito root";
                break;
              case "CREDITORI":
                dgvProfiloFascicolo[0, row.Index].Value = "Creditori";
                break;
              case "DEBITORI":
                dgvProfiloFascicolo[0, row.Index].Value = "Debitori";
                break;
              case "IMPCAUSA":
                dgvProfiloFascicolo[0, row.Index].Value = "Importo causa";
                break;
              case "CONTRIBUTOUNIFICATO":
                dgvProfiloFascicolo[0, row.Index].Value = "Contributo unificato";
                break;
              case "DTCITAZ":
                dgvProfiloFascicolo[0, row.Index].Value = "Data citazione";
                break;
            }
          }
        }
      }
      catch (Exception generatedExceptionName) {
        // An exception ends the loop and leaves the grid partly relabelled. The error is shown
        // only when Utilita.sonoInDebug() is true; otherwise it is ignored.
        if (Utilita.sonoInDebug()) {
          MessageBox.Show("ERRORE X PROGRAMMATORI: Errore nel metodo RinominaColonneDgvProfiloFascicolo.\nEccezione:" + generatedExceptionName.Message);
        }
      }
    }

    /// <summary>
    /// Works the same way as the profile relabelling, but for the parties grid. Both CODICEFISCALE
    /// and CODICEFISCALEPARTE become "Codice fiscale".
    /// </summary>
    private void RinominaColonneDgvParti() {
      try {
        foreach (DataGridViewRow row in dgvParti.Rows) {
          if (row.Cells[0].FormattedValue.ToString() != "") {
            string nomeCampoDaConvertire = row.Cells[0].FormattedValue.ToString().ToUpper();
            switch (nomeCampoDaConvertire) {
              case "COGNOME":
                dgvParti[0, row.Index].Value = "Cognome";
                break;
              case "NOME": 
                dgvParti[0, row.Index].Value = "Nome";
                break;
              case "TIPO": 
                dgvParti[0, row.Index].Value = "Tipo";
                break;
              case "DATANASCITA":
                dgvParti[0, row.Index].Value = "Data di nascita";
                break;
              case "AVVOCATO": 
                dgvParti[0, row.Index].Value = "Avvocato";
                break;
              case "IDPARTE": 
                dgvParti[0, row.Index].Value = "Id parte";
                break;
              case "CODICEFISCALE":
                dgvParti[0, row.Index].Value = "Codice fiscale";
                break;
              case "CODICEFISCALEPARTE":
                dgvParti[0, row.Index].Value = "Codice fiscale";
                break;
            }
          }
        }
      }
      catch (Exception generatedExceptionName) {
        if (Utilita.sonoInDebug()) {
          MessageBox.Show("ERRORE X PROGRAMMATORI: Errore nel metodo RinominaColonneDgvParti.\nEccezione:" + generatedExceptionName.Message);
        }
      }
    }

    /// <summary>
    /// Writes the given row as one "COLUMNNAME-&gt; value" line per column, skipping null cells.
    /// For example, columns NUMERO and TIPO holding 123 and null give the text "NUMERO-&gt; 123\n".
    /// A negative rowIndex, such as the header row's -1, returns at once and leaves the box
    /// untouched.
    /// </summary>
    private void VisualizzaRigaSelezionata(RichTextBox rtbDestination, DataGridView dgvSource, int rowIndex) {
      if (rowIndex < 0) {
        return;
      }

      // The text is cleared first, so the previous row's lines do not pile up under the new ones.
      rtbDestination.Text = "";
      for (int i = 0; i < dgvSource.ColumnCount; i++) {
        if (dgvSource[i,rowIndex].Value != null) {
          rtbDestination.Text += dgvSource.Columns[i].Name.ToUpper() + "-> ";
          rtbDestination.Text += dgvSource[i, rowIndex].Value.ToString() + "\n";
        }
      }
    }

    /// <summary>
    /// Builds a new DataTable from the public fields (not properties) of the records and binds it
    /// to the grid. An empty list returns at once: the grid keeps its old data source and the sort
    /// at the end is skipped.
    /// </summary>
    private void CaricaDatiGrid<Parametri>(IList<Parametri> record, DataGridView dataGrid) {
      try {
        if (record.Count == 0) {
          return;
        }
        DataTable tblMain = new DataTable();
        BindingSource bsMain = new BindingSource();
        // The grid is pointed at the new table before any column exists. It is rebound to a
        // BindingSource once the rows are filled.
        dataGrid.DataSource = tblMain;

        //definisco le colonne
        foreach (FieldInfo infoCampo in record[0].GetType().GetFields()) {
          if (infoCampo.Name.EqualsIgnoreCase("SubEventiComplementari") == false) {
            DataColumn colonna = new DataColumn(infoCampo.Name.ToUpper(), infoCampo.FieldType);
            tblMain.Columns.Add(colonna);
          }

        }
        //riempio tutte le colonne
        foreach (var singoloRecord in record) {
          // Each record is read through its own runtime type. A field with no matching column
          // makes SetField throw, and the catch below ends the load.
          FieldInfo[] infoCampo = singoloRecord.GetType().GetFields();
          DataRow rigaAvvocati = tblMain.NewRow();
          foreach (FieldInfo infoField in infoCampo) {
            if (infoField.Name.EqualsIgnoreCase("SubEventiComplementari") == false) {
              // SetField finds the upper-cased column from the original field name because
              // DataTable column lookup falls back to a case-insensitive match. The role number is
              // stored in the form returned by Utilita.GetNumeroRuolo8Cifre; a null value there
              // throws and is handled by the catch.
              if (infoField.Name.ToUpper() == "NUMERORUOLO") {
                rigaAvvocati.SetField(infoField.Name, Utilita.GetNumeroRuolo8Cifre(infoField.GetValue(singoloRecord).ToString()));
              }
              else {
                rigaAvvocati.SetField(infoField.Name, infoField.GetValue(singoloRecord));
              }
            }
          }
          tblMain.Rows.Add(rigaAvvocati);
        }

        // Grids are matched by Name. The agenda and deadline grids keep their table and binding
        // source in the form fields dtAgenda/bsAgenda and dtScadenze/bsScadenze, where the rest of
        // the form can reach them. Any other grid gets only the local BindingSource.
        if (dataGrid.Name == dgvAgenda.Name) {
          // setto i dati della dgv
          dtAgenda = tblMain;
          bsAgenda = bsMain;
          bsAgenda.DataSource = dtAgenda;
          dgvAgenda.DataSource = bsAgenda;
        }
        else if (dataGrid.Name == dgvRicercaScadenze.Name) {
          // setto i dati della dgv
          dtScadenze = tblMain;
          bsScadenze = bsMain;
          bsScadenze.DataSource = dtScadenze;
          dgvRicercaScadenze.DataSource = bsScadenze;
        }
        else {
          // setto i dati della dgv
          bsMain.DataSource = tblMain;
          dataGrid.DataSource = bsMain;
        }
      }
      catch (Exception generatedExceptionName) {
        // Unlike the relabelling methods, a load error is always shown to the user. Execution then
        // continues to the sort below.
        MessageBox.Show("Si é verificato un errore durante il caricamento dei dati in una tabella.\n\nEccezione: " + generatedExceptionName.Message,"ATTENZIONE",MessageBoxButtons.OK,MessageBoxIcon.Warning);
      }

      // The AggiornaColoriDgv handler is detached during the programmatic sort and attached again
      // afterwards, so the sort does not trigger the recolouring. Removing a handler that is not
      // attached does nothing, so after a load the handler is attached.
      if (dataGrid == dgvStoricoFascicolo) {
        dataGrid.Sorted -= AggiornaColoriDgv;
      }
      OrdinaGriglia(dataGrid);

      if (dataGrid == dgvStoricoFascicolo) {
        dataGrid.Sorted += AggiornaColoriDgv;
      }
    }

    /// <summary>
    /// Sorts a known grid in descending order by a fixed column: agenda by DATA, deadlines by
    /// column index 6, history by index 8, and documents by a date column that depends on the
    /// sector. Other grids are left as they are. The indexed columns depend on the field order that
    /// CaricaDatiGrid gets through reflection.
    /// </summary>
    private void OrdinaGriglia(DataGridView griglia) {
      try {
        if (griglia.Name == dgvAgenda.Name) {
          griglia.Sort(griglia.Columns["DATA"], ListSortDirection.Descending);
        }
        else if (griglia.Name == dgvRicercaScadenze.Name) {
          griglia.Sort(griglia.Columns[6], ListSortDirection.Descending);
        }
        else if (griglia.Name == dgvStoricoFascicolo.Name) {
          griglia.Sort(griglia.Columns[8], ListSortDirection.Descending);
        }
        else if (griglia.Name == dgvDocumentiFascicolo.Name) {
          // SIGP documents are sorted by DATAEMISSIONE, while every other sector uses
          // DATADEPOSITO. A missing column throws and is reported only in debug mode.
          if (queryCorrente.settore.Jpw != "JPW_SIGP") {
            griglia.Sort(griglia.Columns["DATADEPOSITO"], ListSortDirection.Descending);
          }
          else {
            griglia.Sort(griglia.Columns["DATAEMISSIONE"], ListSortDirection.Descending);
          }
        }
      }
      catch (Exception generatedExceptionName) {
        if (Utilita.sonoInDebug()) {
          MessageBox.Show("ERRORE X PROGRAMMATORI: Errore nel metodo OrdinaGriglia.\nEccezione:" + generatedExceptionName.Message);
        }
      }
    }


    /// <summary>
    /// Binds the combo to the Avvocati list, with CodUtente as the value and CognomeNome as the
    /// displayed text. It then sets the drop-down columns, pairing each source field with its
    /// header text.
    /// </summary>
    public void CaricaComboAvvocati(ComboBoxEx Combo) {
      Utilita.CaricaCombo(Combo, Avvocati, "CodUtente", "CognomeNome");

      List<KeyValuePair<string, string>> listaColonne = new List<KeyValuePair<string, string>>();
      listaColonne.Add(new KeyValuePair<string, string>("CognomeNome", "Nominativo avvocato"));
      listaColonne.Add(new KeyValuePair<string, string>("CodiceFiscale", "Codice fiscale"));
      Utilita.CaricaComboColumns(Combo, listaColonne);
    }

    /// <summary>
    /// Each subprocedure becomes one item valued by idDfa, with text such as "1: A - B" for
    /// subProcedimento "1", codRito "A" and descRito "B". When subProcedimento is empty the text is
    /// just "A - B". Items already in the combo are cleared first.
    /// </summary>
    public void CaricaComboSubprocedimentiSIECIC(List<WebServicesTypes.InfoFascicoloEsecuzioniCivili> ListaSubProcedimenti) {
      CmbSubprocedimento.Items.Clear();
      foreach (var subProc in ListaSubProcedimenti) {
        ListItem nuovoItem = new ListItem();
        if (string.IsNullOrEmpty(subProc.subProcedimento) == false) {
          nuovoItem.Text = subProc.subProcedimento + ": ";
        }
        nuovoItem.Text += subProc.codRito + " - " + subProc.descRito;
        nuovoItem.Value = subProc.idDfa;
        CmbSubprocedimento.Items.Add(nuovoItem);
      }
      // The combo is enabled when it has items. An empty list does not disable it here.
      if (CmbSubprocedimento.Items.Count > 0) {
        CmbSubprocedimento.Enabled = true;
      }
      // A single subprocedure is selected automatically and its id is applied through
      // AggiornaIdDfaFromComboSubProc. With several, nothing is selected, so the id must come from
      // the user's choice.
      if (CmbSubprocedimento.Items.Count == 1) {
        CmbSubprocedimento.SelectedIndex = 0;
        AggiornaIdDfaFromComboSubProc();
      }
      else if (CmbSubprocedimento.Items.Count > 1) {
        CmbSubprocedimento.SelectedIndex = -1;
      }
      SegnalaPresenzaSubProcedimenti();
    }

    /// <summary>
    /// Shows the SubProcBlinker icon beside the combo only when it holds more than one
    /// subprocedure. Clear always runs first, so zero or one item leaves no icon.
    /// </summary>
    private void SegnalaPresenzaSubProcedimenti() {
      if (CmbSubprocedimento.Items.Count > 1) {
        SubProcBlinker.Clear();
        SubProcBlinker.SetError(CmbSubprocedimento, "Presenti SubProcedimenti");
        SubProcBlinker.SetIconPadding(CmbSubprocedimento, 3);
      }
      else {
        SubProcBlinker.Clear();
      }
    }

    /// <summary>
    /// The list starts with a "&lt;TUTTE [n] &gt;" entry counting the practices read from the grid,
    /// followed by one NumeroAnnoSubAccorpato line per practice. For example, 3 practices give 4
    /// items. When clearListBoxItemsBeforeAdding is false, a second "&lt;TUTTE" entry is appended
    /// after the old items.
    /// </summary>
    private void CaricaElencoPratiche(DataGridView dgvSource, System.Windows.Forms.ListBox listaDaCaricare, bool clearListBoxItemsBeforeAdding) {
      List<VarPolisWeb.Pratica> elencoPratiche = GetElencoPraticheFromGrid(dgvSource, false, false);
      if (clearListBoxItemsBeforeAdding) {
        listaDaCaricare.Items.Clear();
      }
      listaDaCaricare.Items.Add("<TUTTE [" + elencoPratiche.Count + "] >");
      foreach (VarPolisWeb.Pratica pratica in elencoPratiche) {
        listaDaCaricare.Items.Add(pratica.NumeroAnnoSubAccorpato);
      }
      listaDaCaricare.Refresh();
    }

    /// <summary>
    /// Validates the date range read from the agenda's from/to controls.
    /// </summary>
    private bool ParametriAgendaValidi() {
      return WebServicesUtils.IsIntervalloTempoValido(GetDataDalAgenda(), GetDataAlAgenda());
    }

    private bool ParametriScadenzeValidi(DateTime DataScadenze_Dal, DateTime DataScadenze_Al) {
      return WebServicesUtils.IsIntervalloTempoValido(DataScadenze_Dal, DataScadenze_Al);
    }

    /// <summary>
    /// SIECIC queries need a subprocedure id of the year and number entered; other sectors accept an empty one.
    /// </summary>
    private bool ParametroIdDfaValido() {
      // Returns false only for SIECIC, and only when no id is set or when the year/number stored
      // with the id differs from the current input. For example, an id chosen for 15/2021 no
      // longer counts once the number is changed to 16.
      return !(queryCorrente.settore.Jpw == "JPW_SIECIC" && (_idDfa == "" || _AnnoNumeroIdDfa != AnnoNumeroInseriti()));
    }

    /// <summary>
    /// Valid only when the number helper returns a non-zero value and the year helper returns a
    /// non-empty string. Either sentinel makes the pair invalid.
    /// </summary>
    private bool ParametriAnnoNumeroValidi() {
      bool valido = false;
      if (GetNumeroRuoloSeValido() != 0 && GetAnnoRuoloSeValido() != "") {
        valido = true;
      }
      return valido;
    }

    /// <summary>
    /// Each AggiornaDatiLocali method for SIECIC data passes a form field holding the last fetched
    /// data to the matching save method on the given manager, keyed by the local practice code.
    /// </summary>
    public void AggiornaDatiLocaliLotti(int CodicePratica, SiecicDbManager DbManager) {
      DbManager.SaveServElencoLotti(infoProfiloLotto, CodicePratica);
    }

    public void AggiornaDatiLocaliInsinuazioni(int CodicePratica, SiecicDbManager DbManager) {
      DbManager.SaveServInsinuazioni(infoElencoInsinuazioni, CodicePratica);
    }

    public void AggiornaDatiLocaliStatoPassivo(int CodicePratica, SiecicDbManager DbManager) {
      DbManager.SaveServStatoPassivo(infoElencoStatoPassivo, CodicePratica);
    }

    public void AggiornaDatiLocaliLibretti(int CodicePratica, SiecicDbManager DbManager) {
      DbManager.SaveServElencoLibretti(infoProfiloLibretto, CodicePratica);
    }

    public void AggiornaDatiLocaliPendenze(int CodicePratica, SiecicDbManager DbManager) {
      DbManager.SaveServElencoPendenze(infoProfiloPendenza, CodicePratica);
    }

    public void AggiornaDatiLocaliElencoSpese(int CodicePratica, SiecicDbManager DbManager) {
      DbManager.SaveServElencoSpese(infoElencoSpese, CodicePratica);
    }

    public void AggiornaDatiLocaliBeniImmobili(int CodicePratica, SiecicDbManager DbManager) {
      DbManager.SaveServBeniImmobili(infoBeniImmobili, CodicePratica);
    }

    public void AggiornaDatiLocaliBeniMobili(int CodicePratica, SiecicDbManager DbManager) {
      DbManager.SaveServBeniMobili(infoBeniMobili, CodicePratica);
    }

    public void AggiornaDatiLocaliElencoIncarichi(int CodicePratica, SiecicDbManager DbManager) {
      DbManager.SaveServElencoIncarichi(infoProfiloIncarichi, CodicePratica);
    }

    /// <summary>
    /// Saves the agenda for the current sector. For SIECIC and SICID, every grid row is read back
    /// into the sector's event type, registered one at a time, and coloured by the returned record
    /// state. For SIGP the cached infoAgendaSigp is saved in one call and the whole grid is
    /// recoloured. Other sectors save nothing.
    /// </summary>
    public void AggiornaDatiLocaliAgenda() {
      StatoRecord statoRecord = StatoRecord.NonPresenteDb;
      // One timestamp is taken before the loop, so every record written in this pass gets the same
      // last-update time.
      DateTime dataUltimoAggiornamento = DateTime.Now;

      DBAgendaUtils dbAgendaManager = new DBAgendaUtils();

      if (queryCorrente.settore.Jpw == "JPW_SIECIC") {
        WebServicesTypes.EventoFascicoloRicercaAgenda evento = new WebServicesTypes.EventoFascicoloRicercaAgenda();
        for (int i = 0; i < dgvAgenda.RowCount; i++) {
          evento = (WebServicesTypes.EventoFascicoloRicercaAgenda)GetRowDataFromGrid(i, dgvAgenda, evento);

          statoRecord = dbAgendaManager.RegistraEventoSulDB(evento, dataUltimoAggiornamento, queryCorrente);
          SetDgvRowColorFromRecordState(dgvAgenda, statoRecord, i);
        }
      }
      else if (queryCorrente.settore.Jpw == "JPW_SICID") {
        WebServicesTypes.EventoFascicoloAgenda evento = new WebServicesTypes.EventoFascicoloAgenda();
        for (int i = 0; i < dgvAgenda.RowCount; i++) {
          evento = (WebServicesTypes.EventoFascicoloAgenda)GetRowDataFromGrid(i, dgvAgenda, evento);

          statoRecord = dbAgendaManager.RegistraEventoSulDB(evento, dataUltimoAggiornamento, queryCorrente);
          SetDgvRowColorFromRecordState(dgvAgenda, statoRecord, i);
        }
      }
      else  if (queryCorrente.settore.Jpw == "JPW_SIGP") {
        SigipDbManager dbSigipManager = new SigipDbManager(queryCorrente);
        dbSigipManager.SaveServAgenda(infoAgendaSigp, dataUltimoAggiornamento);
        ColoraRigheGriglia(dgvAgenda);
      }

      dgvAgenda.ClearSelection();
    }

    /// <summary>
    /// Saves deadlines and returns the list that RegistraScadenzaSulDB fills with the entries
    /// chosen for processing. Without ElencoScadenze, each grid row is converted to the sector's
    /// type, saved and coloured. With a list, the items are saved directly and the grid is
    /// recoloured as a whole. Non-null saved records are then passed to
    /// DBScadenzeUtils.RinvioAutomaticoUdienze.
    /// </summary>
    public List<ScadenzaDB> AggiornaDatiLocaliScadenze(Polisquery polisquery, List<WebServicesTypes.Parametri> ElencoScadenze = null) {
      DBScadenzeUtils dbScadenzeManager = new DBScadenzeUtils();
      DateTime dataUltimoAggiornamento = DateTime.Now;
      List<ScadenzaDB> listaScadenzeSceltePerElaborazione = new List<ScadenzaDB>();
      List<DBUtils.RecordScadenzaDB> listaUdienzeAggiornate = new List<DBUtils.RecordScadenzaDB>();
      if (ElencoScadenze == null) {
        for (int i = 0; i < dgvRicercaScadenze.RowCount; i++) {
          // In a sector other than the three handled below, rowData stays null and is passed to
          // RegistraScadenzaSulDB as is.
          WebServicesTypes.Parametri rowData = null;
          if (queryCorrente.settore.Jpw == "JPW_SICID") {
            rowData = (WebServicesTypes.InfoScadenze)GetRowDataFromGrid(i, dgvRicercaScadenze, new WebServicesTypes.InfoScadenze());
          }
          else if (queryCorrente.settore.Jpw == "JPW_SIECIC") {
            rowData = (WebServicesTypes.InfoScadenzeEsecuzioniCivili)GetRowDataFromGrid(i, dgvRicercaScadenze, new WebServicesTypes.InfoScadenzeEsecuzioniCivili());
          }
          else if (queryCorrente.settore.Jpw == "JPW_SIGP") {
            rowData = (SigpTypes.InfoScadenze)GetRowDataFromGrid(i, dgvRicercaScadenze, new SigpTypes.InfoScadenze());
          }
          DBUtils.RecordScadenzaDB recordUdienzaDb = dbScadenzeManager.RegistraScadenzaSulDB(rowData, listaScadenzeSceltePerElaborazione, dataUltimoAggiornamento, queryCorrente);

          SetDgvRowColorFromRecordState(dgvRicercaScadenze, recordUdienzaDb, i);
          if (recordUdienzaDb != null) {
            listaUdienzeAggiornate.Add(recordUdienzaDb);
          }
        }

        dgvRicercaScadenze.ClearSelection();
      }
      else {
        for (int i = 0; i < ElencoScadenze.Count; i++) {
          DBUtils.RecordScadenzaDB recordUdienzaDb = dbScadenzeManager.RegistraScadenzaSulDB(ElencoScadenze[i], listaScadenzeSceltePerElaborazione, dataUltimoAggiornamento,
                                                               queryCorrente);
          if (recordUdienzaDb != null) {
            listaUdienzeAggiornate.Add(recordUdienzaDb);
          }
        }
        // While a full update is running, the grid is not recoloured after each list.
        if (AggiornaTuttoRunning == false) {
          ColoraRigheGriglia(dgvRicercaScadenze);
        }
      }
      DBScadenzeUtils.RinvioAutomaticoUdienze(listaUdienzeAggiornate);

      bool annullaUdienze = false;
      if (annullaUdienze) {
        AnnullaUdienzeNonPiuEsistenti(polisquery, ElencoScadenze);
      }

      return listaScadenzeSceltePerElaborazione;
    }

    /// <summary>
    /// Converts every deadline grid row to the current sector's type without saving anything. Any
    /// other sector returns an empty list. The selection is cleared in either case.
    /// </summary>
    public List<WebServicesTypes.Parametri> ParseScadenze() {
      List<WebServicesTypes.Parametri> listaScadenzeDaParsare = new List<WebServicesTypes.Parametri>();
      if (queryCorrente.settore.Jpw == "JPW_SICID") {
        for (int i = 0; i < dgvRicercaScadenze.RowCount; i++) {
          listaScadenzeDaParsare.Add(GetRowDataFromGrid(i, dgvRicercaScadenze, new WebServicesTypes.InfoScadenze()) as WebServicesTypes.InfoScadenze);
        }
      }
      else if (queryCorrente.settore.Jpw == "JPW_SIECIC") {
        for (int i = 0; i < dgvRicercaScadenze.RowCount; i++) {
          listaScadenzeDaParsare.Add(GetRowDataFromGrid(i, dgvRicercaScadenze, new WebServicesTypes.InfoScadenzeEsecuzioniCivili()) as WebServicesTypes.InfoScadenzeEsecuzioniCivili);
        }
      }
      else if (queryCorrente.settore.Jpw == "JPW_SIGP") {
        for (int i = 0; i < dgvRicercaScadenze.RowCount; i++) {
          listaScadenzeDaParsare.Add(GetRowDataFromGrid(i, dgvRicercaScadenze, new SigpTypes.InfoScadenze()) as SigpTypes.InfoScadenze);
        }
      }
      dgvRicercaScadenze.ClearSelection();
      return listaScadenzeDaParsare;
    }

    /// <summary>
    /// Builds deadline entries for the hearings whose practice exists locally, meaning a non-empty
    /// code from DBUtils.GetCodPratica. These come from the given list or, when none is given, from
    /// the sector's cached search results. They are then passed with the search date range to
    /// WebServicesUtils.AnnullaScadenzeNonPiuEsistenti.
    /// </summary>
    private void AnnullaUdienzeNonPiuEsistenti(Polisquery polisquery, List<WebServicesTypes.Parametri> ElencoScadenze = null) {
      // Returns at once when the last request reported an error, so no cancellation runs against a
      // response that failed.
      if (SendRequestError.errorePresente) {
        return;
      }
      List<ScadenzaDB> listaScadenzeSceltePerElaborazione = new List<ScadenzaDB>();
      if (ElencoScadenze != null) {
        foreach (WebServicesTypes.Parametri udienza in ElencoScadenze) {
          string codPratica = DBUtils.GetCodPratica(udienza, polisquery);
          if (codPratica != "") {
            listaScadenzeSceltePerElaborazione.Add(DBScadenzeUtils.CreaScadenza(udienza, Convert.ToInt32(codPratica), DateTime.Now, polisquery));
          }
        }
      }
      else {
        if (queryCorrente.settore.Jpw == "JPW_SICID") {
          foreach (WebServicesTypes.InfoScadenze udienza in infoScadenzeSicid) {
            string codPratica = DBUtils.GetCodPratica(udienza, polisquery);
            if (codPratica != "") {
              listaScadenzeSceltePerElaborazione.Add(DBScadenzeUtils.CreaScadenza(udienza, Convert.ToInt32(codPratica), DateTime.Now, polisquery));
            }
          }
        }
        else if (queryCorrente.settore.Jpw == "JPW_SIECIC") {
          foreach (WebServicesTypes.InfoScadenzeEsecuzioniCivili udienza in infoScadenzeSiecic) {
            string codPratica = DBUtils.GetCodPratica(udienza, polisquery);
            if (codPratica != "") {
              listaScadenzeSceltePerElaborazione.Add(DBScadenzeUtils.CreaScadenza(udienza, Convert.ToInt32(codPratica), DateTime.Now, polisquery));
            }
          }
        }
        else if (queryCorrente.settore.Jpw == "JPW_SIGP") {
          foreach (SigpTypes.InfoScadenze udienza in infoScadenzeSigp) {
            string codPratica = DBUtils.GetCodPratica(udienza, polisquery);
            if (codPratica != "") {
              listaScadenzeSceltePerElaborazione.Add(DBScadenzeUtils.CreaScadenza(udienza, Convert.ToInt32(codPratica), DateTime.Now, polisquery));
            }
          }
        }
      }

      WebServicesUtils.AnnullaScadenzeNonPiuEsistenti(listaScadenzeSceltePerElaborazione, GetDataDalRicercaScadenze(), GetDataAlRicercaScadenze(), queryCorrente);
    }

    /// <summary>
    /// Calls WebServicesUtils.AnnullaUdienzeRinviate once for each practice code, in list order.
    /// </summary>
    private void AnnullaUdienzeRinviate(List<string> ListaCodPratica) {
      foreach (string pratica in ListaCodPratica) {
        WebServicesUtils.AnnullaUdienzeRinviate(pratica);
      }
    }

    /// <summary>
    /// Inserts a downloaded document or attachment into the local agenda. An empty practice code
    /// shows a warning and returns false before any database work. A null real original file name
    /// is stored as an empty string.
    /// </summary>
    private bool InserisciDocumentoNelDatabase(DatiDocumentoDb DatiDocumento) {
      if (DatiDocumento.CodicePratica == "") {
        MessageBox.Show("Impossibile scaricare il documento perché non é stata trovata la pratica corrispondente nel database locale.\n Codice errore: 16", "ATTENZIONE", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        return false;
      }
      if (string.IsNullOrEmpty(DatiDocumento.VeroNomeFileOriginalePW)) {
        DatiDocumento.VeroNomeFileOriginalePW = "";
      }
      //################################  JPW_SICID  ########################################
      if (queryCorrente.settore.Jpw == "JPW_SICID") {
        // For SICID, the stored description is the original file name from the portal, not the
        // supplied description.
        DatiDocumento.Descrizione = DatiDocumento.NomeFileOriginalePW;
      }
      //####################################################################################

      string nomeAutore = DatiDocumento.Autore.CapitalizeEveryWord(true);
      // The "original" flag comes from the user setting for the current sector, not from the
      // document.
      bool isOriginale = GetSettingRichiediOriginale(queryCorrente.settore);
      try {
        DocumentoAgenda.TipoDocumento tipoDoc = (DatiDocumento.IsDocumento ? DocumentoAgenda.TipoDocumento.DocumentoPw : DocumentoAgenda.TipoDocumento.AllegatoPw);
        List<OleDbParameter> mieiParametri = new List<OleDbParameter>(20);
        // GetQueryInsertIntoDb fills mieiParametri through ref and returns the matching SQL.
        // int.Parse throws on a non-numeric practice code, which the catch reports.
        // DataDeposito.Date drops the time part.
        string CommandText = DocumentoAgenda.GetQueryInsertIntoDb(ref mieiParametri, int.Parse(DatiDocumento.CodicePratica), DatiDocumento.Descrizione, DatiDocumento.DataDeposito.Date, 
                                                                  SettingsUtente.CodUtenteImpersonato, DatiDocumento.NomeFile, WebServicesUtils.GetEstensioneFile(DatiDocumento.NomeFile), isOriginale, DocumentoAgenda.Sezione.ProvenientiDalPolisweb, null, null, nomeAutore,
                                                                  DatiDocumento.NomeFileOriginalePW, DatiDocumento.VeroNomeFileOriginalePW, tipoDoc, DatiDocumento.IdDocumento, DatiDocumento.IdAllegato, _DataImportPW);

        DBManager.Command.CommandText = CommandText;
        // DBManager.Command is shared, so its old parameters are removed before the new ones are
        // added.
        DBManager.Command.Parameters.Clear();
        DBManager.Command.Parameters.AddRange(mieiParametri.ToArray());
        // During a full update the insert returns the new row id. Only a positive id counts as
        // success; otherwise execution falls through to the final return false.
        if (AggiornaTuttoRunning) {
          long idInsertedDocAll = DBManager.EseguiQueryReturnId(true);
          if (idInsertedDocAll > 0) {
            // The document is logged under the last fascicolo added to the interrogation history.
            // If there is none, nothing is logged, but the insert still returns true.
            ModificheFascicolo fascIncluso = InterrogazioneCorrente.StoricoInterrogazione.FascicoliInteressati.LastOrDefault();
            if (fascIncluso != null) {
              Documento.Tipologia tipologia = (DatiDocumento.IsDocumento ? Documento.Tipologia.Documento : Documento.Tipologia.Allegato);
              long codPratica = Convert.ToInt64(DatiDocumento.CodicePratica);
              fascIncluso.DocumentiInseriti.Add(new Documento(InterrogazioneCorrente.StoricoInterrogazione.ID, Commons.Operazione.Insert, codPratica, idInsertedDocAll,
                                                              DatiDocumento.Descrizione, DatiDocumento.DataDeposito.Date, DatiDocumento.NomeFile, tipologia, DatiDocumento.IdDocumento, DatiDocumento.IdAllegato, nomeAutore, isOriginale, true));
            }
            return true;
          }
        }
        else {
          // Outside a full update, success means exactly one row was affected.
          return DBManager.Command.ExecuteNonQuery() == 1;
        }
      }
      catch (Exception exception) {
        // Identifies the failed item by kind (DOC or ALL) and by its ids. This message goes into
        // ErrorManager's collected errors when that is active, and into a warning box otherwise.
        string siPresumeIlDocumentoSeguente = "Tipologia file: " + (DatiDocumento.IsDocumento ? "DOC" : "ALL") + ", ID documento: " + DatiDocumento.IdDocumento
                                              + ", ID Allegato: " + DatiDocumento.IdAllegato;
        if (ErrorManager.IsAttivo()) {
          ErrorManager.AggiungiMexErrore("Errore durante l'aggiornamento dei documenti locali.\n" + siPresumeIlDocumentoSeguente, exception);
        }
        else {
          MessageBox.Show("Si è verificato un errore durante l'aggiornamento dei documenti locali.\n" + siPresumeIlDocumentoSeguente + "\n\nDettaglio errore: " + exception.Message, "ERRORE", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }
      }
      return false;
    }

  }

}
