/*
 * Drives the main window for searching a remote case-law service, saving found documents locally
 * and browsing that local archive. A search validates the inputs, stores the form values as
 * options for the logged user, deletes this computer's earlier results, then for each chosen
 * office asks FormGiustiziaSoap for a results XML file, which is parsed into a results table and
 * shown in dgvRisultati. Saving selected results goes through FormSalvaInArchivio, then downloads
 * each PDF into a year/month/day folder tree and can attach it to a chosen practice. The archive
 * tab builds a SQL WHERE clause from toolbar toggles, a delayed search box and a filter panel.
 * Each method opens and closes the databases it uses instead of keeping them open.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Diagnostics;
using System.Xml;
using AgendaDatabase;
using Utilities;

namespace Giurisprudenza
{
    public partial class formMain : Form
    {
        /// <summary>
        /// Which office list a search uses: one selected office, the hand-picked list, or the saved
        /// favourites. SalvaOpzioni and CaricaOpzioni store it as "s", "m" or "p".
        /// </summary>
        private enum TipoRicercaEnum
        {
            Singolo,
            Multiplo,
            Preferiti
        }
        /// <summary>
        /// Which of the two panels under the Ricerca tab was shown last, so that tabRicerca_Click
        /// can bring back the same one.
        /// </summary>
        private enum panelRicercaAttivoEnum
        {
            Ricerca,
            Risultati
        }
        /// <summary>
        /// Agenda database (options, archive, results, practices). It is opened and closed around
        /// each use, so any helper that reads it without opening it needs its caller to have opened
        /// it.
        /// </summary>
        private Database _database = new Database();
        /// <summary>
        /// Database of offices and districts, used to turn an office name or code into the district
        /// and office codes the remote search needs.
        /// </summary>
        private Database _databaseTribunali = new Database();
        private Libreria _lib = new Libreria();
        /// <summary>
        /// Form that performs the remote calls. Closing it disposes it, so ApriFormGiustiziaSoap
        /// makes a new one when needed.
        /// </summary>
        private FormGiustiziaSoap _frmGiustiziaSoap = new FormGiustiziaSoap();
        /// <summary>
        /// Logged user given to the constructor; options, archive ownership and index records are
        /// keyed by it. It is separate from cmbUtente, which chooses whose connection settings are
        /// used.
        /// </summary>
        private int _codiceUtente;
        /// <summary>
        /// Running count of result rows written to the results table; each row gets the next value
        /// as its Riga number, and btnRicerca_Click reads it to detect an empty search.
        /// </summary>
        private int _numeroRigaRisultati;
        /// <summary>
        /// Starts as Ricerca, the enum's default value, so the search form is what the Ricerca tab
        /// shows until a search succeeds.
        /// </summary>
        private panelRicercaAttivoEnum panelRicercaAttivo;
        /// <summary>
        /// Practice chosen in SalvaRicerca. While it is non-zero, ScaricaDocumentiPDF attaches each
        /// downloaded file to it. SalvaRicerca sets it back to 0 afterwards.
        /// </summary>
        private long _codicePraticaSelezionata;

        /// <summary>
        /// The user code is stored before InitializeComponent, so it is already set when any
        /// designer-wired event fires.
        /// </summary>
        public formMain(int codiceUtente)
        {
            _codiceUtente = codiceUtente;
            InitializeComponent();

          

        }

        /// <summary>
        /// Sets icons and two-line toolbar captions, shows the search panel, then fills lists and
        /// combos before loading the saved options. The order matters: CaricaOpzioni assigns
        /// SelectedValue and SelectedIndex on combos that must already hold their items.
        /// </summary>
        private void formMain_Load(object sender, EventArgs e)
        {
            _lib.installRootAuthorityCertificate();
            pctPreferiti.Image = _lib.ImageFromFile("star-filled-24");
            pctCercaUffici.Image = _lib.ImageFromFile("search-24");
            tsbBackRicerca.Image = _lib.ImageFromFile("back-arrow-24");
            tsbSelezionaTutto.Image = _lib.ImageFromFile("checked-24");
            tsbSelezionaTutto.Text = "Seleziona" + Environment.NewLine + "tutti";
            tsbSalva.Image = _lib.ImageFromFile("save-24");
            tsbSalvaAllega.Image = _lib.ImageFromFile("add-folder-24");


            tsbSalvaAllega.Text = "Salva" + Environment.NewLine + "su pratica";
            tsbVisualizza.Image = _lib.ImageFromFile("eye-24");
            tsbVisualizza.Text = "Visualizza" + Environment.NewLine + "anteprima";
            tsbInformazioni.Image = _lib.ImageFromFile("info-24");
            tsbDocRecenti.Image = _lib.ImageFromFile("time-machine-24");
            tsbDocRecenti.Text = "Documenti" + Environment.NewLine + "recenti";
            tsbDocOggi.Image = _lib.ImageFromFile("today-24");
            tsbDocOggi.Text = "Archiviati" + Environment.NewLine + "oggi";
            tsbFiltro.Image = _lib.ImageFromFile("filter-24");
            mlibCercaArchivio.Immagine = "search-24";
            mlibFiltroChiudi.Immagine = "delete-24";
            // The three panels share the same location, so only one is visible at a time; the
            // search form is shown first.
            pnlRicerca.Visible = true;
            pnlRicercaRisultati.Visible = false;
            pnlArchivio.Visible = false;
            tabArchivio.Attivo = false;


            // Users must be loaded before cmbUtente.SelectedIndex = 0 below, which needs at least
            // one item.
            CaricaListaAvvocati();
            CaricaUffici();
            CaricaComboRuolo();
            CaricaComboRegistro();
            CaricaComboTipoDocumento();
            CaricaFiltroUffici();
            // Selects the first user as the default; CaricaOpzioni may then replace it with the
            // saved "utente" option.
            cmbUtente.SelectedIndex = 0;
            avatar.Testo = cmbUtente.Testo;
            SetGridRisultati();
            SetGridArchivio();
            // Runs last because it clears the search fields and then applies saved values to
            // controls loaded above.
            CaricaOpzioni();
        }
        /// <summary>
        /// Builds the archive path for a document and creates any missing folders. It reads
        /// GiuriArchivio through _database without opening it, so the caller must have the database
        /// open.
        /// </summary>
        private string GetNomeFilePDFArchiviato(string idatto)
        {
            string nomeFile = VariabiliGlobali.strPathDocuments + "Giurisprudenza";
            if (!Directory.Exists(nomeFile)) Directory.CreateDirectory(nomeFile);

            GiuriArchivio archivioGiuri = new GiuriArchivio(_database);
            // Looks up the archive record for this remote document id to get its local id and
            // insertion date; these decide the folder and file name.
            archivioGiuri.SelectByIdAtto(archivioGiuri.IdGiuriArchivio.Field + "," + archivioGiuri.DataIns.Field, idatto);
            // Folders are year, month, day with no zero padding. For a record with id 42 inserted
            // on day D of month M of year Y, the result is strPathDocuments +
            // "Giurisprudenza/Y/M/D/42.pdf"; month 3 gives "3", not "03".
            // dgvArchivio_CellMouseDoubleClick rebuilds this same path, so the two must stay in
            // step.
            nomeFile += "/" + archivioGiuri.DataIns.Value.Year;
            if (!Directory.Exists(nomeFile)) Directory.CreateDirectory(nomeFile);
            nomeFile += "/" + archivioGiuri.DataIns.Value.Month;
            if (!Directory.Exists(nomeFile)) Directory.CreateDirectory(nomeFile);
            nomeFile += "/" + archivioGiuri.DataIns.Value.Day;
            if (!Directory.Exists(nomeFile)) Directory.CreateDirectory(nomeFile);
            // The file is named after the local archive id, not the remote document id.
            nomeFile += "/" + archivioGiuri.IdGiuriArchivio.Value + ".pdf";
            return nomeFile;
        }

        /// <summary>
        /// Downloads the PDF of each selected result row. In preview mode the file goes to the
        /// local temp folder and is opened; otherwise it goes to the archive folder tree. Both
        /// databases and the SOAP form are opened at the start and closed at the end.
        /// </summary>
        private void ScaricaDocumentiPDF(bool isVisualizzaAnteprima = false)
        {
            // With nothing selected it returns before opening any database or showing the SOAP
            // form.
            if (dgvRisultati.SelectedRows.Count == 0) return;
            // Both databases stay open for the whole loop, because the district lookup and
            // GetNomeFilePDFArchiviato run on every row.
            _databaseTribunali.Open(VariabiliGlobali.strPathDatabaseTribunali);
            _database.Open(VariabiliGlobali.strPathDatabaseAgenda);
            IndiceDocumenti ind = new IndiceDocumenti(_database);
            EntiDistretti entiDistretti = new EntiDistretti(_databaseTribunali);
            // Shows the SOAP form and sets it to the user chosen in cmbUtente before any download.
            ApriFormGiustiziaSoap();
            foreach (DataGridViewRow riga in dgvRisultati.SelectedRows)
            {
                // The hidden codiceufficio column of the row gives the office; its district and
                // office codes become the security context for this download.
                entiDistretti.Select(entiDistretti.CodiceEnte.Field + "," + entiDistretti.CodiceDistretto.Field, riga.Cells["codiceufficio"].Value.ToString());
                _frmGiustiziaSoap.CodiceDistretto = entiDistretti.CodiceDistretto.Value;
                _frmGiustiziaSoap.SecurityGroup = entiDistretti.CodiceEnte.Value;
                _frmGiustiziaSoap.SecurityName = "JPW";
                _frmGiustiziaSoap.SecurityRole = cmbRuolo.SelectedValue;
                // A preview is written to the temp folder under the remote document id, so it does
                // not depend on the document being in the archive.
                if (isVisualizzaAnteprima)
                {
                    _frmGiustiziaSoap.NomeFile = VariabiliGlobali.strPathTempLocale + "/" + riga.Cells["idatto"].Value + ".pdf";
                }
                else
                {
                    _frmGiustiziaSoap.NomeFile = GetNomeFilePDFArchiviato(riga.Cells["idatto"].Value.ToString());
                }

                // Downloads into NomeFile, set just above. The attach and open steps below read
                // the same property.
                _frmGiustiziaSoap.ArchivioGiurisprudenzialeDistrettuale_Download(riga.Cells["idatto"].Value.ToString());

                // Only set by SalvaRicerca when "Salva su pratica" was used; previews and plain
                // saves run with 0 and skip this block.
                if (_codicePraticaSelezionata != 0)
                {
                    // AllegaFile returns a text for the attachment; an empty or blank result means
                    // nothing was attached, so no index record is written.
                    string allegati = DocumentoPratica.AllegaFile(_codicePraticaSelezionata, _frmGiustiziaSoap.NomeFile);
                    if (allegati.Trim().Length > 0)
                    {
                        ind.CodPratica.Value = _codicePraticaSelezionata;
                        // The description joins the displayed type word and the "number / year"
                        // sentence text, for example "Sentenza 1234 / 56".
                        ind.Descrizione.Value = riga.Cells["tipoDocumento"].Value + " " + riga.Cells["sentenza"].Value;
                        ind.Data.Value = DateTime.Today;
                        ind.CodUtente.Value = _codiceUtente;
                        ind.File.Value = allegati;
                        ind.EstensioneFile.Value = Path.GetExtension(_frmGiustiziaSoap.NomeFile);
                        ind.TipoLink = IndiceDocumenti.TipiLinks.Copia;
                        ind.SezioneDocumenti.Value = (long)DocumentoAgenda.Sezione.Personali;
                        ind.Insert();
                    }
                }
                // Opens the temp PDF with the shell's default program; if that fails, an error
                // message is shown and the loop goes on to the next row.
                if (isVisualizzaAnteprima)
                {
                    try
                    {
                        Process.Start(_frmGiustiziaSoap.NomeFile);
                    }
                    catch (Exception)
                    {

                        MessageBox.Show(this, "Si è verificato un errore durante l'apertura del file .pdf.", "Agenda", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }

                }


            }
            // Closing the SOAP form disposes it, so its next use goes through
            // ApriFormGiustiziaSoap, which makes a new one.
            _database.Close();
            _databaseTribunali.Close();
            _frmGiustiziaSoap.Close();

        }
        /// <summary>
        /// Makes sure a usable SOAP form is shown and set to the user chosen in cmbUtente. Call it
        /// before setting properties on _frmGiustiziaSoap for a search or download.
        /// </summary>
        private void ApriFormGiustiziaSoap()
        {
            // A form that was closed after being shown modelessly is disposed and cannot be shown
            // again, so a new instance replaces it.
            if (_frmGiustiziaSoap.IsDisposed)
            {
                _frmGiustiziaSoap = new FormGiustiziaSoap();
            }
            // cmbUtente values are CodUtente numbers as text (see CaricaListaAvvocati), so the
            // conversion expects a numeric value.
            _frmGiustiziaSoap.CodiceUtente = Convert.ToInt32(cmbUtente.SelectedValue);
            if (!_frmGiustiziaSoap.Visible) _frmGiustiziaSoap.Show(this);
            if (_frmGiustiziaSoap.WindowState == FormWindowState.Minimized) _frmGiustiziaSoap.WindowState = FormWindowState.Normal;
        }

        /// <summary>
        /// Loads the logged user's saved search options into the form. Each key is read separately,
        /// and a control is changed only when a row for that key exists, so keys never saved keep
        /// the defaults set by PulisciCampiRicerca.
        /// </summary>
        private void CaricaOpzioni()
        {
            _database.Open(VariabiliGlobali.strPathDatabaseAgenda);
            GiuriOpzioni opt = new GiuriOpzioni(_database);
            // Resets the fields first, so any missing option leaves a defined default: empty
            // texts, the first combo item and a one-year date range.
            PulisciCampiRicerca();
            // Each Select loads the row for this user and key; RowCount tells whether it exists
            // before Valore is read.
            opt.Select(opt.Valore.Field, _codiceUtente, "utente");
            if (opt.RowCount > 0) cmbUtente.SelectedValue = opt.Valore.Value;
            opt.Select(opt.Valore.Field, _codiceUtente, "tiporicerca");
            if (opt.RowCount > 0)
            {
                // Unknown codes fall back to the single-office view, the same as a missing option.
                switch (opt.Valore.Value)
                {
                    case "s":
                        VisualizzaTipoRicerca(TipoRicercaEnum.Singolo);
                        break;
                    case "m":
                        VisualizzaTipoRicerca(TipoRicercaEnum.Multiplo);
                        break;
                    case "p":
                        VisualizzaTipoRicerca(TipoRicercaEnum.Preferiti);
                        break;
                    default:
                        VisualizzaTipoRicerca(TipoRicercaEnum.Singolo);
                        break;
                }

            }
            else
            {
                VisualizzaTipoRicerca(TipoRicercaEnum.Singolo);
            }
            opt.Select(opt.Valore.Field, _codiceUtente, "ruolo");
            if (opt.RowCount > 0) cmbRuolo.SelectedValue = opt.Valore.Value;
            opt.Select(opt.Valore.Field, _codiceUtente, "registro");
            if (opt.RowCount > 0) cmbRegistro.SelectedValue = opt.Valore.Value;
            opt.Select(opt.Valore.Field, _codiceUtente, "tipodocumento");
            if (opt.RowCount > 0) cmbTipoDocumento.SelectedValue = opt.Valore.Value;
            opt.Select(opt.Valore.Field, _codiceUtente, "parolachiave");
            if (opt.RowCount > 0) txtParolaChiave.Testo = opt.Valore.Value;
            opt.Select(opt.Valore.Field, _codiceUtente, "datadeposito");
            // Only "s" ticks the box; SalvaOpzioni writes "" when unticked. Setting Checked fires
            // chkDataDeposito_CheckedChanged, which enables or disables the date fields.
            if (opt.RowCount > 0)
            {
                if (opt.Valore.Value == "s")
                {
                    chkDataDeposito.Checked = true;
                }
                else
                {
                    chkDataDeposito.Checked = false;
                }
            }
            opt.Select(opt.Valore.Field, _codiceUtente, "datadepositodal");
            // The dates are restored through their display text, the same Testo that SalvaOpzioni
            // stores.
            if (opt.RowCount > 0) txtDataDepositoDal.Testo = opt.Valore.Value;
            opt.Select(opt.Valore.Field, _codiceUtente, "datadepositoal");
            if (opt.RowCount > 0) txtDataDepositoAl.Testo = opt.Valore.Value;
            opt.Select(opt.Valore.Field, _codiceUtente, "ruolonumero");
            if (opt.RowCount > 0) txtRuoloGeneraleNum.Testo = opt.Valore.Value;
            opt.Select(opt.Valore.Field, _codiceUtente, "ruoloanno");
            if (opt.RowCount > 0) txtRuoloGeneraleAnno.Testo = opt.Valore.Value;
            opt.Select(opt.Valore.Field, _codiceUtente, "sentenzanumero");
            if (opt.RowCount > 0) txtSentenzaNum.Testo = opt.Valore.Value;
            opt.Select(opt.Valore.Field, _codiceUtente, "sentenzaanno");
            if (opt.RowCount > 0) txtSentenzaAnno.Testo = opt.Valore.Value;
            opt.Select(opt.Valore.Field, _codiceUtente, "nomeparte");
            if (opt.RowCount > 0) txtNomeParte.Testo = opt.Valore.Value;
            opt.Select(opt.Valore.Field, _codiceUtente, "nomegiudice");
            if (opt.RowCount > 0) txtNomeGiudice.Testo = opt.Valore.Value;


            // Favourites are stored in five fixed keys, preferiti1 to preferiti5. Blank slots are
            // skipped, so the list holds only the non-empty ones; it is sorted, so their order on
            // screen does not follow the slot numbers.
            opt.Select(opt.Valore.Field, _codiceUtente, "preferiti1");
            if (opt.RowCount > 0 && opt.Valore.Value.Trim().Length > 0) listUfficiPreferiti.Items.Add(opt.Valore.Value);
            opt.Select(opt.Valore.Field, _codiceUtente, "preferiti2");
            if (opt.RowCount > 0 && opt.Valore.Value.Trim().Length > 0) listUfficiPreferiti.Items.Add(opt.Valore.Value);
            opt.Select(opt.Valore.Field, _codiceUtente, "preferiti3");
            if (opt.RowCount > 0 && opt.Valore.Value.Trim().Length > 0) listUfficiPreferiti.Items.Add(opt.Valore.Value);
            opt.Select(opt.Valore.Field, _codiceUtente, "preferiti4");
            if (opt.RowCount > 0 && opt.Valore.Value.Trim().Length > 0) listUfficiPreferiti.Items.Add(opt.Valore.Value);
            opt.Select(opt.Valore.Field, _codiceUtente, "preferiti5");
            if (opt.RowCount > 0 && opt.Valore.Value.Trim().Length > 0) listUfficiPreferiti.Items.Add(opt.Valore.Value);
            _database.Close();
        }
        /// <summary>
        /// Saves the current search form as options for the logged user, one row per key. Every key
        /// follows the same pattern: find the row id, fill user, key and value, then insert when
        /// the id is 0 or update that id otherwise.
        /// </summary>
        private void SalvaOpzioni()
        {
            _database.Open(VariabiliGlobali.strPathDatabaseAgenda);
            GiuriOpzioni opt = new GiuriOpzioni(_database);
            // An id of 0 after Select means no row exists yet for this user and key.
            long idOpt = 0;
            opt.Select(opt.IdGiuriOpzioni.Field, _codiceUtente, "utente");
            idOpt = opt.IdGiuriOpzioni.Value;
            opt.CodiceUtente.Value = _codiceUtente;
            opt.Chiave.Value = "utente";
            // SelectedValue is expected to be non-null here; after loading, the combo always has a
            // selected item.
            opt.Valore.Value = cmbUtente.SelectedValue.ToString();
            if (idOpt == 0)
            {
                opt.Insert();
            }
            else
            {
                opt.Update(idOpt);
            }

            opt.Select(opt.IdGiuriOpzioni.Field, _codiceUtente, "tiporicerca");
            idOpt = opt.IdGiuriOpzioni.Value;
            opt.CodiceUtente.Value = _codiceUtente;
            opt.Chiave.Value = "tiporicerca";
            // The tab checks run in order, so if more than one tab reports Attivo, the last match
            // wins: preferiti over multiplo over singolo.
            if (tabUfficioSingolo.Attivo)
            {
                opt.Valore.Value = "s";
            }
            if (tabUfficioMultiplo.Attivo)
            {
                opt.Valore.Value = "m";
            }
            if (tabUfficioPreferiti.Attivo)
            {
                opt.Valore.Value = "p";
            }
            if (idOpt == 0)
            {
                opt.Insert();
            }
            else
            {
                opt.Update(idOpt);
            }

            opt.Select(opt.IdGiuriOpzioni.Field, _codiceUtente, "ruolo");
            idOpt = opt.IdGiuriOpzioni.Value;
            opt.CodiceUtente.Value = _codiceUtente;
            opt.Chiave.Value = "ruolo";
            opt.Valore.Value = cmbRuolo.SelectedValue.ToString();
            if (idOpt == 0)
            {
                opt.Insert();
            }
            else
            {
                opt.Update(idOpt);
            }

            opt.Select(opt.IdGiuriOpzioni.Field, _codiceUtente, "registro");
            idOpt = opt.IdGiuriOpzioni.Value;
            opt.CodiceUtente.Value = _codiceUtente;
            opt.Chiave.Value = "registro";
            opt.Valore.Value = cmbRegistro.SelectedValue.ToString();
            if (idOpt == 0)
            {
                opt.Insert();
            }
            else
            {
                opt.Update(idOpt);
            }

            opt.Select(opt.IdGiuriOpzioni.Field, _codiceUtente, "tipodocumento");
            idOpt = opt.IdGiuriOpzioni.Value;
            opt.CodiceUtente.Value = _codiceUtente;
            opt.Chiave.Value = "tipodocumento";
            opt.Valore.Value = cmbTipoDocumento.SelectedValue.ToString();
            if (idOpt == 0)
            {
                opt.Insert();
            }
            else
            {
                opt.Update(idOpt);
            }

            opt.Select(opt.IdGiuriOpzioni.Field, _codiceUtente, "parolachiave");
            idOpt = opt.IdGiuriOpzioni.Value;
            opt.CodiceUtente.Value = _codiceUtente;
            opt.Chiave.Value = "parolachiave";
            opt.Valore.Value = txtParolaChiave.Testo;
            if (idOpt == 0)
            {
                opt.Insert();
            }
            else
            {
                opt.Update(idOpt);
            }

            opt.Select(opt.IdGiuriOpzioni.Field, _codiceUtente, "datadeposito");
            idOpt = opt.IdGiuriOpzioni.Value;
            opt.CodiceUtente.Value = _codiceUtente;
            opt.Chiave.Value = "datadeposito";
            // An unticked box is stored as "", and CaricaOpzioni treats anything other than "s" as
            // unticked.
            if (chkDataDeposito.Checked)
            {
                opt.Valore.Value = "s";
            }
            else     
            {
                opt.Valore.Value = "";
            }
            if (idOpt == 0)
            {
                opt.Insert();
            }
            else
            {
                opt.Update(idOpt);
            }

            opt.Select(opt.IdGiuriOpzioni.Field, _codiceUtente, "datadepositodal");
            idOpt = opt.IdGiuriOpzioni.Value;
            opt.CodiceUtente.Value = _codiceUtente;
            opt.Chiave.Value = "datadepositodal";
            opt.Valore.Value = txtDataDepositoDal.Testo;
            if (idOpt == 0)
            {
                opt.Insert();
            }
            else
            {
                opt.Update(idOpt);
            }

            opt.Select(opt.IdGiuriOpzioni.Field, _codiceUtente, "datadepositoal");
            idOpt = opt.IdGiuriOpzioni.Value;
            opt.CodiceUtente.Value = _codiceUtente;
            opt.Chiave.Value = "datadepositoal";
            opt.Valore.Value = txtDataDepositoAl.Testo;
            if (idOpt == 0)
            {
                opt.Insert();
            }
            else
            {
                opt.Update(idOpt);
            }

            opt.Select(opt.IdGiuriOpzioni.Field, _codiceUtente, "ruolonumero");
            idOpt = opt.IdGiuriOpzioni.Value;
            opt.CodiceUtente.Value = _codiceUtente;
            opt.Chiave.Value = "ruolonumero";
            opt.Valore.Value = txtRuoloGeneraleNum.Testo;
            if (idOpt == 0)
            {
                opt.Insert();
            }
            else
            {
                opt.Update(idOpt);
            }

            opt.Select(opt.IdGiuriOpzioni.Field, _codiceUtente, "ruoloanno");
            idOpt = opt.IdGiuriOpzioni.Value;
            opt.CodiceUtente.Value = _codiceUtente;
            opt.Chiave.Value = "ruoloanno";
            opt.Valore.Value = txtRuoloGeneraleAnno.Testo;
            if (idOpt == 0)
            {
                opt.Insert();
            }
            else
            {
                opt.Update(idOpt);
            }

            opt.Select(opt.IdGiuriOpzioni.Field, _codiceUtente, "sentenzanumero");
            idOpt = opt.IdGiuriOpzioni.Value;
            opt.CodiceUtente.Value = _codiceUtente;
            opt.Chiave.Value = "sentenzanumero";
            opt.Valore.Value = txtSentenzaNum.Testo;
            if (idOpt == 0)
            {
                opt.Insert();
            }
            else
            {
                opt.Update(idOpt);
            }

            opt.Select(opt.IdGiuriOpzioni.Field, _codiceUtente, "sentenzaanno");
            idOpt = opt.IdGiuriOpzioni.Value;
            opt.CodiceUtente.Value = _codiceUtente;
            opt.Chiave.Value = "sentenzaanno";
            opt.Valore.Value = txtSentenzaAnno.Testo;
            if (idOpt == 0)
            {
                opt.Insert();
            }
            else
            {
                opt.Update(idOpt);
            }

            opt.Select(opt.IdGiuriOpzioni.Field, _codiceUtente, "nomeparte");
            idOpt = opt.IdGiuriOpzioni.Value;
            opt.CodiceUtente.Value = _codiceUtente;
            opt.Chiave.Value = "nomeparte";
            opt.Valore.Value = txtNomeParte.Testo;
            if (idOpt == 0)
            {
                opt.Insert();
            }
            else
            {
                opt.Update(idOpt);
            }

            opt.Select(opt.IdGiuriOpzioni.Field, _codiceUtente, "nomegiudice");
            idOpt = opt.IdGiuriOpzioni.Value;
            opt.CodiceUtente.Value = _codiceUtente;
            opt.Chiave.Value = "nomegiudice";
            opt.Valore.Value = txtNomeGiudice.Testo;
            if (idOpt == 0)
            {
                opt.Insert();
            }
            else
            {
                opt.Update(idOpt);
            }
            // Each favourite slot N (1 to 5) stores list item N-1 when the list has that many
            // items.
            opt.Select(opt.IdGiuriOpzioni.Field, _codiceUtente, "preferiti1");
            idOpt = opt.IdGiuriOpzioni.Value;
            // Valore is set only when the list is long enough, so for a shorter list this
            // ClearFields call decides what the unused slot stores.
            opt.ClearFields();
            opt.CodiceUtente.Value = _codiceUtente;
            opt.Chiave.Value = "preferiti1";
            if (listUfficiPreferiti.Items.Count > 0)
            {
                opt.Valore.Value = listUfficiPreferiti.Items[0].ToString();
            }
            if (idOpt == 0)
            {
                opt.Insert();
            }
            else
            {
                opt.Update(idOpt);
            }
            opt.Select(opt.IdGiuriOpzioni.Field, _codiceUtente, "preferiti2");
            idOpt = opt.IdGiuriOpzioni.Value;
            opt.ClearFields();
            opt.CodiceUtente.Value = _codiceUtente;
            opt.Chiave.Value = "preferiti2";
            if (listUfficiPreferiti.Items.Count > 1)
            {
                opt.Valore.Value = listUfficiPreferiti.Items[1].ToString();
            }
            if (idOpt == 0)
            {
                opt.Insert();
            }
            else
            {
                opt.Update(idOpt);
            }
            opt.Select(opt.IdGiuriOpzioni.Field, _codiceUtente, "preferiti3");
            idOpt = opt.IdGiuriOpzioni.Value;
            opt.ClearFields();
            opt.CodiceUtente.Value = _codiceUtente;
            opt.Chiave.Value = "preferiti3";
            if (listUfficiPreferiti.Items.Count > 2)
            {
                opt.Valore.Value = listUfficiPreferiti.Items[2].ToString();
            }
            if (idOpt == 0)
            {
                opt.Insert();
            }
            else
            {
                opt.Update(idOpt);
            }
            opt.Select(opt.IdGiuriOpzioni.Field, _codiceUtente, "preferiti4");
            idOpt = opt.IdGiuriOpzioni.Value;
            opt.ClearFields();
            opt.CodiceUtente.Value = _codiceUtente;
            opt.Chiave.Value = "preferiti4";
            if (listUfficiPreferiti.Items.Count > 3)
            {
                opt.Valore.Value = listUfficiPreferiti.Items[3].ToString();
            }
            if (idOpt == 0)
            {
                opt.Insert();
            }
            else
            {
                opt.Update(idOpt);
            }
            opt.Select(opt.IdGiuriOpzioni.Field, _codiceUtente, "preferiti5");
            idOpt = opt.IdGiuriOpzioni.Value;
            opt.ClearFields();
            opt.CodiceUtente.Value = _codiceUtente;
            opt.Chiave.Value = "preferiti5";
            if (listUfficiPreferiti.Items.Count > 4)
            {
                opt.Valore.Value = listUfficiPreferiti.Items[4].ToString();
            }
            if (idOpt == 0)
            {
                opt.Insert();
            }
            else
            {
                opt.Update(idOpt);
            }
            _database.Close();
        }
        /// <summary>
        /// Turns both deposit-date fields on or off together, following the checkbox.
        /// </summary>
        private void AbilitaFiltroDataDeposito(bool abilitato)
        {
            this.txtDataDepositoAl.Enabled = abilitato;
            this.txtDataDepositoDal.Enabled = abilitato;
        }
        /// <summary>
        /// Runs EseguiRicercaSingola once for each office in the favourites or the hand-picked
        /// list. Each call adds its rows to the results table, so results from all offices build up
        /// before the grid is refreshed.
        /// </summary>
        private bool EseguiRicercaMultipla(bool preferiti = false)
        {
            List<string> lstUffici = new List<string>();
            if (preferiti)
            {
                foreach (var item in listUfficiPreferiti.Items)
                {
                    lstUffici.Add(item.ToString());
                }
            }
            else
            {
                foreach (var item in listUfficiSelezionati.Items)
                {
                    lstUffici.Add(item.ToString());
                }
            }
         
            // The offices are copied into lstUffici first, and the searches then run over that
            // copy.
            foreach (var ufficio in lstUffici)
            {
                EseguiRicercaSingola(ufficio);
            }
            // Returns true whatever the single searches return, so an error for one office does
            // not stop the others or the display of what was found.
            return true;
        }
        /// <summary>
        /// Runs the remote search for one office, given by display name, and loads the XML it
        /// returns into the results table. Returns false only when the SOAP form reports an error.
        /// </summary>
        private bool EseguiRicercaSingola(string ufficio)
        {
            string dataDal = "";
            string dataAl = "";

            // Dates are passed only when the checkbox is ticked; otherwise both stay "" and the
            // remote search gets no date range. ToShortDateString uses the current culture's short
            // format.
            if (chkDataDeposito.Checked)
            {
                dataDal = txtDataDepositoDal.Value.ToShortDateString();
                dataAl = txtDataDepositoAl.Value.ToShortDateString();
            }

            _databaseTribunali.Open(VariabiliGlobali.strPathDatabaseTribunali);
            EntiDistretti entiDistretti = new EntiDistretti(_databaseTribunali);
            // Looks up the district and office codes by the office name as shown in the lists. The
            // tribunali database is closed straight after, since only these two values are needed.
            entiDistretti.SelectByNomeEnte(entiDistretti.CodiceEnte.Field + "," + entiDistretti.CodiceDistretto.Field, ufficio);
            _databaseTribunali.Close();
            _frmGiustiziaSoap.CodiceDistretto = entiDistretti.CodiceDistretto.Value;
            _frmGiustiziaSoap.SecurityGroup = entiDistretti.CodiceEnte.Value;
            _frmGiustiziaSoap.SecurityName = "JPW";
            _frmGiustiziaSoap.SecurityRole = cmbRuolo.SelectedValue;
            // Every search writes to this same temp file, so each office's file is parsed straight
            // after its call, before the next search overwrites it.
            _frmGiustiziaSoap.NomeFile = VariabiliGlobali.strPathTempLocale + "/GiurisprudenzaLista.xml";
            // The many empty positional arguments are criteria this form does not offer. The ones
            // filled come from the search fields, trimmed, plus the deposit dates and the document
            // type code.
            _frmGiustiziaSoap.AgnRicerca(entiDistretti.CodiceEnte.Value, "", "", "", this.txtNomeGiudice.Testo.Trim(), "", "", this.txtRuoloGeneraleNum.Testo.Trim(), this.txtRuoloGeneraleAnno.Testo.Trim(), this.txtSentenzaNum.Testo.Trim(), this.txtSentenzaAnno.Testo.Trim(), dataDal, dataAl, this.txtNomeParte.Testo.Trim(), this.txtParolaChiave.Testo.Trim(), "", "", "", "", "", "", "", "", cmbTipoDocumento.SelectedValue.ToString(), "", "", "", "", "");
            // On an error the file may be missing or stale, so it is not parsed.
            if (_frmGiustiziaSoap.StatoGiustiziaSoap == FormGiustiziaSoap.StatoGiustiziaSoapEnum.Errore)
            {
                return false;
            }
            // Rows are numbered from _numeroRigaRisultati and tagged with this computer's address.
            InserisciXmlInTabellaRisultati(_frmGiustiziaSoap.NomeFile);
            return true;
        }
        /// <summary>
        /// Shows the SOAP form, then runs the search that fits the active office tab. Returns false
        /// when no tab is active.
        /// </summary>
        private bool EseguiRicercaSoap()
        {
            ApriFormGiustiziaSoap();
            if (tabUfficioSingolo.Attivo)
            {
                // ControllaCampiRicerca has already rejected a single search with no office
                // selected, so SelectedItem is not null here.
                return EseguiRicercaSingola(listUfficiDisponibili.SelectedItem.ToString());
            }
            if (tabUfficioMultiplo.Attivo)
            {
                return EseguiRicercaMultipla();
            }
            if (tabUfficioPreferiti.Attivo)
            {
                return EseguiRicercaMultipla(true);
            }
            return false;
        }
        /// <summary>
        /// Opens FormSalvaInArchivio in edit mode for the selected archive rows and refreshes the
        /// grid if it returns Ok.
        /// </summary>
        private void ApriDettaglio()
        {
            if (dgvArchivio.SelectedRows.Count == 0) return;
            string selezione = "";
            string sep = "";

            // Builds a comma-separated list of archive ids, for example ids 5 and 9 give "5,9", in
            // SelectedRows order.
            foreach (DataGridViewRow riga in dgvArchivio.SelectedRows)
            {
                selezione += sep + riga.Cells["idGiuriArchivio"].Value.ToString();
                sep = ",";
            }
            FormSalvaInArchivio frm = new FormSalvaInArchivio();
            frm.Azione = FormSalvaInArchivio.AzioneEnum.Modifica;
            frm.CodiceUtente = _codiceUtente;
            frm.Selezione = selezione;
            frm.ShowDialog();
            if (frm.Risultato == FormSalvaInArchivio.RisultatoEnum.Ok)
            {
                AggiornaGridArchivio();
            }
            frm.Dispose();
        }
        /// <summary>
        /// Tells whether a remote document id already has an archive record. It uses _database
        /// without opening it, so the caller must have opened it, as AggiornaGridRisultati does.
        /// </summary>
        private bool DocumentoInArchivio(string idatto)
        {
            GiuriArchivio archivioGiuri = new GiuriArchivio(_database);
            archivioGiuri.SelectByIdAtto(archivioGiuri.IdGiuriArchivio.Field,idatto);
            if (archivioGiuri.RowCount > 0) return true;

            return false;
        }
        /// <summary>
        /// Saves the selected result rows to the archive: FormSalvaInArchivio records them, then
        /// the PDFs are downloaded into the archive tree and the rows are marked as saved. With
        /// collegaPratica, the user also picks a practice that each file is attached to.
        /// </summary>
        private void SalvaRicerca(bool collegaPratica = false)
        {
            if (dgvRisultati.SelectedRows.Count == 0) return;
            string selezione = "";
            string sep = "";

            foreach (DataGridViewRow riga in dgvRisultati.SelectedRows)
            {
                // The selection is passed as the rows' Riga numbers, the keys of the results
                // table, for example rows 3 and 7 give "3,7".
                selezione += sep + riga.Cells["riga"].Value.ToString();
                sep = ",";
            }
            FormSalvaInArchivio frm = new FormSalvaInArchivio();
            frm.Azione = FormSalvaInArchivio.AzioneEnum.Nuovo;
            frm.CodiceUtente = _codiceUtente;
            // The search keyword is offered as the tag for the saved documents.
            frm.TestoTag = txtParolaChiave.Testo;
            frm.Selezione = selezione;
            frm.ShowDialog();
            // Cleared before the practice choice so that no earlier value can cause an attachment.
            _codicePraticaSelezionata = 0;

            if (collegaPratica)
            {
                FormElencoPratiche frmPratiche = new FormElencoPratiche("Pratiche");
                frmPratiche.ShowDialog();
                // A practice code of 0 means the practice dialog was closed without a choice; the
                // download is cancelled even if the archive form returned Ok.
                if (frmPratiche.CodicePratica == 0)
                {
                    MessageBox.Show(this, "Non è stata selezionata nessuna pratica. La procedura di download verrà interrotta.", "Agenda", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }
                _codicePraticaSelezionata = frmPratiche.CodicePratica;
            }
      
                // Downloads run only when the archive form was confirmed, using the practice
                // chosen above if any.
                if (frm.Risultato == FormSalvaInArchivio.RisultatoEnum.Ok)
                {
                    ScaricaDocumentiPDF();
                    foreach (DataGridViewRow riga in dgvRisultati.SelectedRows)
                    {
                        // Colours each downloaded row and gives it the saved icon, matching what
                        // AggiornaGridRisultati shows for documents already in the archive.
                        SetRigaRicercaStatoDownload(riga, true);
                        dgvRisultati.ClearSelection();
                    }
                }
            

            // Reset so that later previews through ScaricaDocumentiPDF do not attach files to this
            // practice.
            _codicePraticaSelezionata = 0;
            frm.Dispose();
        }
        /// <summary>
        /// Sets the archive grid columns. The GiuriArchivio built with null is used only for its
        /// field names; column names such as "codiceUtente" and "pubblico" are the keys used by
        /// ImpostaColonneGridArchivio and ApriDettaglio.
        /// </summary>
        private void SetGridArchivio()
        {
            GiuriArchivio archivio = new GiuriArchivio(null);
            DataGridUtilty dg = new DataGridUtilty(null);
            dgvArchivio.Columns.Clear();
            dg.AddColonnaTesto(dgvArchivio, "idGiuriArchivio", "", archivio.IdGiuriArchivio.Field);
            dg.AddColonnaTesto(dgvArchivio, "codiceUtente", "", archivio.CodiceUtente.Field);
            // Image column with no data field; ImpostaColonneGridArchivio fills it per row with
            // the shared or private icon.
            dg.AddColonnaImmagine(dgvArchivio, "pubblico", "", "", "", 100);
            dg.AddColonnaTesto(dgvArchivio, "ufficio", "UFFICIO", archivio.DescrizioneUfficio.Field);
            dg.AddColonnaTesto(dgvArchivio, "sezione", "SEZIONE", archivio.CodiceSezione.Field);
            dg.AddColonnaTesto(dgvArchivio, "tipoDocumento", "TIPO", archivio.TipoDocumento.Field);
            dg.AddColonnaTesto(dgvArchivio, "ruolo", "RUOLO", archivio.Ruolo.Field);
            dg.AddColonnaTesto(dgvArchivio, "sentenza", "SENTENZA", archivio.Sentenza.Field);
            dg.AddColonnaTesto(dgvArchivio, "datains", "SCARICATO", archivio.DataIns.Field);
            dg.AddColonnaTesto(dgvArchivio, "tag", "TAG", archivio.Tag.Field);
            dg.AddColonnaTesto(dgvArchivio, "nota", "NOTA", archivio.Nota.Field);
        }
        /// <summary>
        /// Turns the archive search box into an extra WHERE clause starting with " AND", or "" when
        /// the box is blank. Words are split on single spaces; each word must appear in at least
        /// one of six text columns, and all words must match.
        /// </summary>
        private string GetWhereTestoCercaArchivio()
        {
            if (txtCercaArchivio.Testo.Trim().Length == 0) return "";

            GiuriArchivio archivio = new GiuriArchivio(_database);

            string sql = "";
            sql += " AND (";

            char separatore = ' ';
            string op = "";
            // For "alfa beta" the result is " AND ( (…LIKE '%alfa%' OR …) AND  (…LIKE '%beta%' OR
            // …) )". Two spaces in a row give an empty word, whose pattern '%%' matches any
            // non-null value.
            foreach (string parola in txtCercaArchivio.Testo.Split(separatore).ToList())
            {
                sql += op + " (";

                // Each word goes through GetSqlString with false, while the surrounding quotes and
                // % wildcards are written here.
                sql += archivio.DescrizioneUfficio.Field + " LIKE '%" + AgendaDatabase.Libreria.GetSqlString(parola,false) + "%' OR ";
                sql += archivio.TipoDocumento.Field + " LIKE '%" + AgendaDatabase.Libreria.GetSqlString(parola, false) + "%' OR ";
                sql += archivio.Ruolo.Field + " LIKE '%" + AgendaDatabase.Libreria.GetSqlString(parola, false) + "%' OR ";
                sql += archivio.Sentenza.Field + " LIKE '%" + AgendaDatabase.Libreria.GetSqlString(parola, false) + "%' OR ";
                sql += archivio.Tag.Field + " LIKE '%" + AgendaDatabase.Libreria.GetSqlString(parola, false) + "%' OR ";
                sql += archivio.Nota.Field + " LIKE '%" + AgendaDatabase.Libreria.GetSqlString(parola, false) + "%'";

                sql += " )";
                op = " AND ";
            }


            sql += ")";
            return sql;
        }
        /// <summary>
        /// Builds the filter panel's extra WHERE clause, used only while tsbFiltro is checked. Each
        /// filled field adds an exact equality test, joined with AND; with no field filled it
        /// returns "".
        /// </summary>
        private string GetWherePanelloFiltro()
        {
            // tsbFiltro does not check itself on click; btnApplicaFiltro checks it and
            // btnCacellaFiltro unchecks it, so this flag says whether a filter was applied.
            if (tsbFiltro.Checked == false) return "";

            GiuriArchivio archivio = new GiuriArchivio(_database);

            string sql = "";
            string op = "";
            sql += " AND (";
            // The "Tutti" item of both combos has value "", so choosing it adds no condition.
            if (cmbFiltroUfficiDisp.SelectedValue.Trim().Length > 0)
            {
                sql += archivio.CodiceUfficio.Field + " = " + AgendaDatabase.Libreria.GetSqlString(cmbFiltroUfficiDisp.SelectedValue,true);
                op = " AND ";
            }
            if (cmbFiltroTipoDocumento.SelectedValue.Trim().Length > 0)
            {
                sql += op + archivio.TipoDocumento.Field + " = " + AgendaDatabase.Libreria.GetSqlString(cmbFiltroTipoDocumento.SelectedValue, true);
                op = " AND ";
            }
            if (txtFiltroTag.Testo.Trim().Length > 0)
            {
                // The tag must match exactly after trimming, unlike the search box, which uses
                // LIKE.
                sql += op + archivio.Tag.Field + " = " + AgendaDatabase.Libreria.GetSqlString(txtFiltroTag.Testo.Trim(), true);
                op = " AND ";
            }
            // op is still empty only when no condition was added, so the half-built " AND (" is
            // dropped.
            if (op.Length == 0) return "";
            sql += " )";
            return sql;
        }
        /// <summary>
        /// Reloads the archive grid from the database, combining ownership, the Recenti/Oggi
        /// toggles, the search box and the filter panel. Newest documents come first.
        /// </summary>
        private void AggiornaGridArchivio()
        {
            Application.UseWaitCursor = true;
            _database.Open(VariabiliGlobali.strPathDatabaseAgenda);
            GiuriArchivio archivio = new GiuriArchivio(_database);
            DataGridUtilty dg = new DataGridUtilty(_database);
            // With "Documenti recenti" checked, only the 100 newest matches are loaded.
            string topRec = " TOP 100 ";
            if (tsbDocRecenti.Checked == false) topRec = "";
            // A row is visible if it is shared (CodiceUtente 0) or belongs to the logged user.
            string sql = "(" + archivio.CodiceUtente.Field + " = 0 OR " + archivio.CodiceUtente.Field + " = " + _codiceUtente + ")";
            if (tsbDocOggi.Checked)
            {
                sql += " AND (";
                // "Archiviati oggi" keeps rows inserted from the start of today onward.
                sql += archivio.DataIns.Field + ">=" + AgendaDatabase.Libreria.GetSqlDate(DateTime.Today,true);
                sql += ")";
            }
            sql += GetWhereTestoCercaArchivio();
            sql += GetWherePanelloFiltro();
            // Columns are selected in the order set by SetGridArchivio, with the image column
            // handled by DataGridUtilty.Fill, so both lists must stay in step.
            dg.Fill(dgvArchivio, "giuriArchivio", "SELECT " + topRec + archivio.IdGiuriArchivio.Field + "," + archivio.CodiceUtente.Field + "," + archivio.DescrizioneUfficio.Field + "," + archivio.CodiceSezione.Field + "," + archivio.TipoDocumento.Field + "," + archivio.Ruolo.Field + ","+archivio.Sentenza.Field+"," + archivio.DataIns.Field + "," + archivio.Tag.Field + "," + archivio.Nota.Field + " FROM " + archivio.Tabella + " WHERE " + sql + " ORDER BY " + archivio.DataIns.Field + " DESC ");
            _database.Close();
            // Runs after Fill because it reads and rewrites the cells just loaded.
            ImpostaColonneGridArchivio();
            Application.UseWaitCursor = false;
        }
        /// <summary>
        /// Fills each row's shared or private icon and tooltip, turns one-letter document types
        /// into words, and hides and sizes columns.
        /// </summary>
        private void ImpostaColonneGridArchivio()
        {
            foreach (DataGridViewRow riga in dgvArchivio.Rows)
            {
                // A value of 0 in codiceUtente marks a shared document, the same rule
                // AggiornaGridArchivio uses to select shared rows.
                if ((int)riga.Cells["codiceUtente"].Value == 0)
                {
                    riga.Cells["pubblico"].Value = _lib.ImageFromFile("user-account-16");
                    riga.Cells["pubblico"].ToolTipText = "Documento condiviso.";

                }
                else
                {
                    riga.Cells["pubblico"].Value = _lib.ImageFromFile("x");
                    riga.Cells["pubblico"].ToolTipText = "Documento privato.";
                }
                // "S", "O" and "V", in either case, become Sentenza, Ordinanza and Verbale; any
                // other value is shown as stored.
                if (riga.Cells["tipoDocumento"].Value.ToString().ToLower() == "s") { riga.Cells["tipoDocumento"].Value = "Sentenza"; }
                if (riga.Cells["tipoDocumento"].Value.ToString().ToLower() == "o") { riga.Cells["tipoDocumento"].Value = "Ordinanza"; }
                if (riga.Cells["tipoDocumento"].Value.ToString().ToLower() == "v") { riga.Cells["tipoDocumento"].Value = "Verbale"; }
            }
            dgvArchivio.Columns["idGiuriArchivio"].Visible = false;
            dgvArchivio.Columns["codiceUtente"].Visible = false;
            dgvArchivio.Columns["pubblico"].Width = 24;
            dgvArchivio.Columns["pubblico"].Resizable = DataGridViewTriState.False;
            dgvArchivio.Columns["sezione"].Width = 70;
        }
        /// <summary>
        /// Sets the results grid columns. The hidden riga, idatto and codiceufficio columns carry
        /// the keys that SalvaRicerca and ScaricaDocumentiPDF read from selected rows.
        /// </summary>
        private void SetGridRisultati()
        {
            GiuriRisultatiRicerca ricerca = new GiuriRisultatiRicerca(_database);
            DataGridUtilty dg = new DataGridUtilty(_database);
            dgvRisultati.Columns.Clear();
            dg.AddColonnaTesto(dgvRisultati, "riga", "", ricerca.Riga.Field);
            dg.AddColonnaTesto(dgvRisultati, "idatto", "", ricerca.IdAtto.Field);
            dg.AddColonnaImmagine(dgvRisultati, "download", "", "", "", 100);
            dg.AddColonnaTesto(dgvRisultati, "ufficio", "UFFICIO", ricerca.DescrizioneUfficio.Field);
            dg.AddColonnaTesto(dgvRisultati, "sezione", "SEZ.", ricerca.CodiceSezione.Field);
            dg.AddColonnaTesto(dgvRisultati, "tipoDocumento", "TIPO", ricerca.TipoDocumento.Field);
            dg.AddColonnaTesto(dgvRisultati, "ruolo", "RUOLO", ricerca.Ruolo.Field);
            dg.AddColonnaTesto(dgvRisultati, "sentenza", "SENTENZA", ricerca.Sentenza.Field);
            dg.AddColonnaTesto(dgvRisultati, "codiceufficio", "", ricerca.CodiceUfficio.Field);
        }
        /// <summary>
        /// Marks a result row as saved (coloured text and the saved icon with a tooltip) or gives
        /// it the "x" icon. The colour is not reset in the unsaved case.
        /// </summary>
        private void SetRigaRicercaStatoDownload(DataGridViewRow riga, bool isScaricata)
        {
            if (isScaricata)
            {
                // RGB 15, 157, 88 is a green.
                riga.DefaultCellStyle.ForeColor = Color.FromArgb(15, 157, 88);
                riga.Cells["download"].Value = _lib.ImageFromFile("below-24-g");
                riga.Cells["download"].ToolTipText = "Documento salvato in archivio.";
            }
            else
            {
                riga.Cells["download"].Value = _lib.ImageFromFile("x");
            }
        }
        /// <summary>
        /// Loads this computer's results into dgvRisultati, shows the count, hides key columns and
        /// marks each row by whether it is already in the archive. _database stays open until the
        /// loop ends, because DocumentoInArchivio needs it.
        /// </summary>
        private void AggiornaGridRisultati()
        {
            Application.UseWaitCursor = true;
            _database.Open(VariabiliGlobali.strPathDatabaseAgenda);
            GiuriRisultatiRicerca ricerca = new GiuriRisultatiRicerca(_database);
            DataGridUtilty dg = new DataGridUtilty(_database);

            // Results are kept apart per computer by IdRichiesta, which holds this computer's
            // address; btnRicerca_Click deletes rows with the same value before each search.
            dg.Fill(dgvRisultati, "giuriRisultatiRicerca", "SELECT " + ricerca.Riga.Field + "," + ricerca.IdAtto.Field + "," + ricerca.DescrizioneUfficio.Field + "," + ricerca.CodiceSezione.Field + "," + ricerca.TipoDocumento.Field + "," + ricerca.Ruolo.Field + "," + ricerca.CodiceUfficio.Field + ","+ricerca.Sentenza.Field+" FROM " + ricerca.Tabella + " WHERE " + ricerca.IdRichiesta.Field + "=" + AgendaDatabase.Libreria.GetSqlString(_lib.GetIPComputer(),true));
            dgvRisultati.Columns["idatto"].Visible = false;
            dgvRisultati.Columns["download"].Width = 24;
            dgvRisultati.Columns["download"].Resizable = DataGridViewTriState.False;
            // The count is the number of grid rows; the grid does not let users add rows, so every
            // row is a result.
            txtNumeroRisultati.Text = "Risultati: " + dgvRisultati.Rows.Count;
            dgvRisultati.Columns["riga"].Visible = false;
            dgvRisultati.Columns["sezione"].Width = 70;
            dgvRisultati.Columns["codiceufficio"].Visible = false;
            foreach (DataGridViewRow riga in dgvRisultati.Rows)
            {
                // Looks up each row's remote document id in the archive; with many results this is
                // one query per row.
                SetRigaRicercaStatoDownload(riga,DocumentoInArchivio(riga.Cells["idatto"].Value.ToString()));
                if (riga.Cells["tipoDocumento"].Value.ToString().ToLower() == "s") { riga.Cells["tipoDocumento"].Value = "Sentenza"; }
                if (riga.Cells["tipoDocumento"].Value.ToString().ToLower() == "o") { riga.Cells["tipoDocumento"].Value = "Ordinanza"; }
                if (riga.Cells["tipoDocumento"].Value.ToString().ToLower() == "v") { riga.Cells["tipoDocumento"].Value = "Verbale"; }
            }
            _database.Close();
            Application.UseWaitCursor = false;
        }
        /// <summary>
        /// Reads a results XML file and inserts one results-table row per &lt;row&gt; element.
        /// Child elements are matched by their "name" attribute; unknown names are ignored. Does
        /// nothing if the file is missing.
        /// </summary>
        private void InserisciXmlInTabellaRisultati(string nomeFile)
        {
            if (!File.Exists(nomeFile)) return;
            _database.Open(VariabiliGlobali.strPathDatabaseAgenda);
            _databaseTribunali.Open(VariabiliGlobali.strPathDatabaseTribunali);
            string codiceUfficioPrecedente = "";
            EntiDistretti entiDistretti = new EntiDistretti(_databaseTribunali);
            GiuriRisultatiRicerca ricerca = new GiuriRisultatiRicerca(_database);
            string ip = _lib.GetIPComputer();
            XmlDocument doc = new XmlDocument();
            // With no resolver the document does not fetch external DTDs or entities while
            // loading.
            doc.XmlResolver = null;
            doc.Load(nomeFile);
            // Each <row> starts from cleared fields, so a field missing in one row does not carry
            // over from the previous row.
            foreach (XmlNode nodo in doc.DocumentElement.GetElementsByTagName("row"))
            {
                ricerca.ClearFields();
                foreach (XmlNode figlio in nodo.ChildNodes)
                {
                    // Children without a name attribute are skipped.
                    if (figlio.Attributes["name"] != null)
                    {
                        if (figlio.Attributes["name"].InnerText == "IDATTO") ricerca.IdAtto.Value = figlio.InnerText;
                        if (figlio.Attributes["name"].InnerText == "IDFASC") ricerca.IdFasc.Value = figlio.InnerText;
                        if (figlio.Attributes["name"].InnerText == "SENDERID") ricerca.SenderId.Value = figlio.InnerText;
                        if (figlio.Attributes["name"].InnerText == "ANNORUOLO") ricerca.AnnoRuolo.Value = _lib.GetLong(figlio.InnerText);
                        if (figlio.Attributes["name"].InnerText == "NUMERORUOLO") ricerca.NumeroRuolo.Value = _lib.GetLong(figlio.InnerText);
                        // The office name is looked up only when the office code differs from the
                        // previous row's. Consecutive rows from the same office reuse the last
                        // lookup, which suits results that come grouped by office.
                        if (figlio.Attributes["name"].InnerText == "CODICEUFFICIO")
                        {
                            ricerca.CodiceUfficio.Value = figlio.InnerText;
                            if (ricerca.CodiceUfficio.Value != codiceUfficioPrecedente)
                            {
                                codiceUfficioPrecedente = ricerca.CodiceUfficio.Value;
                                entiDistretti.Select(entiDistretti.NomeEnte.Field, codiceUfficioPrecedente);
                                if (entiDistretti.RowCount == 0)
                                {
                                    // An unknown office code is reported, but the row is still
                                    // inserted with whatever NomeEnte holds.
                                    MessageBox.Show("Non ho trovato il codice ufficio: " + codiceUfficioPrecedente);
                                }
                            }
                            ricerca.DescrizioneUfficio.Value = entiDistretti.NomeEnte.Value;

                        }
                        if (figlio.Attributes["name"].InnerText == "CODICESEZIONE") ricerca.CodiceSezione.Value = figlio.InnerText;
                        if (figlio.Attributes["name"].InnerText == "ANNOSENTENZA") ricerca.AnnoSentenza.Value = _lib.GetLong(figlio.InnerText);
                        if (figlio.Attributes["name"].InnerText == "NUMEROSENTENZA") ricerca.NumeroSentenza.Value = _lib.GetLong(figlio.InnerText);
                        if (figlio.Attributes["name"].InnerText == "CODICEOGGETTO") ricerca.CodiceOggetto.Value = figlio.InnerText;
                        if (figlio.Attributes["name"].InnerText == "CODICESTATO") ricerca.CodiceStato.Value = figlio.InnerText;
                        if (figlio.Attributes["name"].InnerText == "NOMEGIUDICE") ricerca.NomeGiudice.Value = figlio.InnerText;
                        if (figlio.Attributes["name"].InnerText == "PARTE") ricerca.Parte.Value = figlio.InnerText;
                        if (figlio.Attributes["name"].InnerText == "CONTROPARTE") ricerca.Controparte.Value = figlio.InnerText;
                        if (figlio.Attributes["name"].InnerText == "DATAULTIMAMODIFICA") ricerca.DataUltimaModifica.Value = _lib.GetDate(figlio.InnerText);
                        if (figlio.Attributes["name"].InnerText == "CODICERUOLO") ricerca.CodiceRuolo.Value = figlio.InnerText;
                        if (figlio.Attributes["name"].InnerText == "CF_GIUDICE") ricerca.CfGiudice.Value = figlio.InnerText;
                        if (figlio.Attributes["name"].InnerText == "GRADOGIUDIZIO") ricerca.GradoGiudizio.Value = figlio.InnerText;
                        if (figlio.Attributes["name"].InnerText == "TIPODOCUMENTO") ricerca.TipoDocumento.Value = figlio.InnerText;
                        if (figlio.Attributes["name"].InnerText == "TIPOCONTENUTO") ricerca.TipoContenuto.Value = figlio.InnerText;
                        if (figlio.Attributes["name"].InnerText == "SENDER_NAME") ricerca.SenderName.Value = figlio.InnerText;
                    }
                }
                // Tags the row with this computer's address, the key that AggiornaGridRisultati
                // and the delete in btnRicerca_Click use.
                ricerca.IdRichiesta.Value = ip;
                // The counter is not reset in this method, so rows from several offices in one
                // search get distinct, rising numbers.
                _numeroRigaRisultati++;
                ricerca.Riga.Value = _numeroRigaRisultati;
                // Builds display text from numbers, for example NumeroRuolo 1234 and AnnoRuolo 56
                // give "1234 / 56"; the same pattern is used for the sentence.
                ricerca.Ruolo.Value = ricerca.NumeroRuolo.Value + " / " + ricerca.AnnoRuolo.Value;
                ricerca.Sentenza.Value = ricerca.NumeroSentenza.Value + " / " + ricerca.AnnoSentenza.Value;
                ricerca.Insert();
            }
            _database.Close();
            _databaseTribunali.Close();
        }
        /// <summary>
        /// Checks that the user chosen in cmbUtente has a certificate serial set and that the
        /// active office tab has the offices it needs, showing a message and returning false at the
        /// first problem.
        /// </summary>
        private bool ControllaCampiRicerca()
        {
            DatiConfigPolisweb datiPol = new DatiConfigPolisweb(_database);
            _database.Open(VariabiliGlobali.strPathDatabaseAgenda);
            // The serial is read for the user chosen in cmbUtente, not the logged user, matching
            // the user given to the SOAP form.
            datiPol.Select(datiPol.Valore.Field, (int)Convert.ToInt16(cmbUtente.SelectedValue), "CertificateSerial");
            string serial = datiPol.Valore.Value;
            _database.Close();

            if (serial.Trim().Length == 0)
            {
                MessageBox.Show(this, "E' necessario impostare i parametri di connessione. Aprire la sezione POLIWEB, tasto Impostazioni per poter effetture ricerche.", "Agenda", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }


            // Single mode needs a selected item in the available list; multiple and favourites
            // need a non-empty list of their own.
            if (tabUfficioSingolo.Attivo && listUfficiDisponibili.SelectedItem == null)
            {
                MessageBox.Show(this, "Selezionare un ufficio dalla lista degli uffici disponibili.", "Agenda", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }
            if (tabUfficioMultiplo.Attivo && listUfficiSelezionati.Items.Count == 0)
            {
                MessageBox.Show(this, "Selezionare uno o più uffici dalla lista degli uffici disponibili.", "Agenda", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }
            if (tabUfficioPreferiti.Attivo && listUfficiPreferiti.Items.Count == 0)
            {
                MessageBox.Show(this, "Selezionare uno o più uffici dalla lista degli uffici disponibili.", "Agenda", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }
            return true;
        }
        /// <summary>
        /// Fills the available-offices list with tribunali whose name matches the filter box text,
        /// as SelectTribunali applies it. BeginUpdate/EndUpdate hold back redrawing while items are
        /// added.
        /// </summary>
        private void CaricaUffici()
        {
            _databaseTribunali.Open(VariabiliGlobali.strPathDatabaseTribunali);
            EntiDistretti ente = new EntiDistretti(_databaseTribunali);
            // The filter text is passed as it is; the list is reloaded only from
            // tmrFiltroUfficiDisponibili_Tick and at load.
            ente.SelectTribunali(ente.NomeEnte.Field, txtFiltroUfficiDisponibili.Testo, true);
            listUfficiDisponibili.BeginUpdate();
            listUfficiDisponibili.Items.Clear();
            while (!ente.EOF())
            {
                listUfficiDisponibili.Items.Add(ente.NomeEnte.Value);
                ente.Row++;
            }
            listUfficiDisponibili.EndUpdate();
            _databaseTribunali.Close();

        }
        /// <summary>
        /// Fills the archive filter's office combo with office codes as values and names as text,
        /// headed by a "Tutti" item with empty value that GetWherePanelloFiltro ignores.
        /// </summary>
        private void CaricaFiltroUffici()
        {
            _databaseTribunali.Open(VariabiliGlobali.strPathDatabaseTribunali);
            EntiDistretti ente = new EntiDistretti(_databaseTribunali);
            ente.SelectTribunali(ente.CodiceEnte.Field + "," + ente.NomeEnte.Field, "", true);
            cmbFiltroUfficiDisp.Clear();
            cmbFiltroUfficiDisp.AddItem("", "Tutti");
            while (!ente.EOF())
            {
                cmbFiltroUfficiDisp.AddItem(ente.CodiceEnte.Value, ente.NomeEnte.Value);
                ente.Row++;
            }
            cmbFiltroUfficiDisp.BindItems();
            cmbFiltroUfficiDisp.SelectedIndex = 0;
            _databaseTribunali.Close();
        }
        /// <summary>
        /// Resets the search fields: first item of each combo, empty texts, and a deposit range
        /// from one year ago to today. The combos must already be loaded.
        /// </summary>
        private void PulisciCampiRicerca()
        {
            cmbRuolo.SelectedIndex = 0;
            cmbRegistro.SelectedIndex = 0;
            cmbTipoDocumento.SelectedIndex = 0;
            txtParolaChiave.Testo = "";
   
            // For example, if today is day D of year Y, "al" becomes day D of Y and "dal" the same
            // day of Y-1; AddYears moves 29 February to 28 February.
            DateTime dataOggi = DateTime.Today;
            txtDataDepositoAl.Value = dataOggi;
            dataOggi = dataOggi.AddYears(-1);
            txtDataDepositoDal.Value = dataOggi;

            txtRuoloGeneraleNum.Testo = "";
            txtRuoloGeneraleAnno.Testo = "";
            txtSentenzaNum.Testo = "";
            txtSentenzaAnno.Testo = "";
            txtNomeParte.Testo = "";
            txtNomeGiudice.Testo = "";
        }
        /// <summary>
        /// Fills both document-type combos with the same codes. "" means all types; "S", "O" and
        /// "V" are the codes that ImpostaColonneGridArchivio and AggiornaGridRisultati turn back
        /// into words.
        /// </summary>
        private void CaricaComboTipoDocumento()
        {
            cmbTipoDocumento.Clear();
            cmbTipoDocumento.AddItem("", "Tutti");
            cmbTipoDocumento.AddItem("S", "Sentenza");
            cmbTipoDocumento.AddItem("O", "Ordinanza");
            cmbTipoDocumento.AddItem("V", "Verbale");
            cmbTipoDocumento.BindItems();
            cmbTipoDocumento.SelectedIndex = 0;

            cmbFiltroTipoDocumento.Clear();
            cmbFiltroTipoDocumento.AddItem("", "Tutti");
            cmbFiltroTipoDocumento.AddItem("S", "Sentenza");
            cmbFiltroTipoDocumento.AddItem("O", "Ordinanza");
            cmbFiltroTipoDocumento.AddItem("V", "Verbale");
            cmbFiltroTipoDocumento.BindItems();
            cmbFiltroTipoDocumento.SelectedIndex = 0;
        }
        /// <summary>
        /// The chosen value becomes SecurityRole on the SOAP form for searches and downloads; the
        /// first item has an empty value.
        /// </summary>
        private void CaricaComboRuolo()
        {
            cmbRuolo.Clear();
            cmbRuolo.AddItem("", "");
            cmbRuolo.AddItem("AVV", "Avvocato");
            cmbRuolo.AddItem("CTU", "Consulenti tecnici d’ufficio, periti/esperti e curatori/commissari/liquidatori");
            cmbRuolo.AddItem("PARTE", "Parti");
            cmbRuolo.AddItem("CUS", "Custodi");
            cmbRuolo.AddItem("DEL", "Delegati");
            cmbRuolo.AddItem("NOT", "Notai/Ufficiali");
            cmbRuolo.AddItem("TUT", "Curatori/Tutori/Amm. di sostegno");
            cmbRuolo.AddItem("AUS", "Ausiliari Incaricati");
            cmbRuolo.BindItems();
            cmbRuolo.SelectedIndex = 0;
        }
        /// <summary>
        /// Register codes shown as their descriptions, with "99" first as the all-registers choice.
        /// The value is saved and restored as the "registro" option.
        /// </summary>
        private void CaricaComboRegistro()
        {
            cmbRegistro.Clear();
            cmbRegistro.AddItem("99", "Tutti i registri");
            cmbRegistro.AddItem("0", "Contenzioso Civile / Procedimenti speciali sommari");
            cmbRegistro.AddItem("1", "Contenzioso Civile / Generale degli affari civili contenziosi");
            cmbRegistro.AddItem("3", "Contenzioso Civile / Controversie agrarie");
            cmbRegistro.AddItem("2", "Diritto del lavoro");
            cmbRegistro.AddItem("4", "Generale degli Affari di volontaria giurisdizione");
            cmbRegistro.BindItems();
            cmbRegistro.SelectedIndex = 0;
        }
        /// <summary>
        /// Sizes the available-offices list and, when shown, the right-hand panel so that both
        /// share the width of pnlUffici, each at most 600 pixels. The filter box and search icon
        /// follow the list width.
        /// </summary>
        private void ImpostaPosizioneControlliUffici()
        {
            if (pnlUfficiMultipli.Visible)
            {
                // With pnlUffici 966 wide, list Left 20, its right margin 8 and the panel's left
                // margin 16: 966/2 - 20 - 8 - 16 = 439. The panel then starts at 20 + 439 + 16 =
                // 475 and is also 439 wide.
                int larghezzaLista = pnlUffici.Width / 2 - listUfficiDisponibili.Left - listUfficiDisponibili.Margin.Right - pnlUfficiMultipli.Margin.Left;
                if (larghezzaLista > 600)
                {
                    larghezzaLista = 600;
                }
                listUfficiDisponibili.Width = larghezzaLista;
                pnlUfficiMultipli.Left = listUfficiDisponibili.Left + listUfficiDisponibili.Width + pnlUfficiMultipli.Margin.Left;
                pnlUfficiMultipli.Width = larghezzaLista;

            }
            else
            {

                // Without the right-hand panel, the list fills the rest of pnlUffici: 966 - 20 =
                // 946.
                listUfficiDisponibili.Width = this.pnlUffici.Width - listUfficiDisponibili.Left;

            }
            // The box leaves 24 pixels for the icon, placed 2 pixels after it: with a 439-wide
            // list, the box is 415 wide and the icon sits at 20 + 415 + 2 = 437.
            txtFiltroUfficiDisponibili.Width = listUfficiDisponibili.Width - 24;
            pctCercaUffici.Left = txtFiltroUfficiDisponibili.Left + txtFiltroUfficiDisponibili.Width + 2;
        }
        /// <summary>
        /// Switches the office area between single, multiple and favourites. Multiple and
        /// favourites share pnlUfficiMultipli and its buttons, showing listUfficiSelezionati or
        /// listUfficiPreferiti; the buttons decide which list to change from
        /// tabUfficioMultiplo.Attivo.
        /// </summary>
        private void VisualizzaTipoRicerca(TipoRicercaEnum tipoRicerca)
        {
            switch (tipoRicerca)
            {
                case TipoRicercaEnum.Singolo:
                    tabUfficioMultiplo.Attivo = false;
                    tabUfficioPreferiti.Attivo = false;
                    pnlUfficiMultipli.Visible = false;
                    // Single mode allows only one selection, which EseguiRicercaSoap reads as
                    // SelectedItem; the other modes allow extended multi-select so several offices
                    // can be added at once.
                    this.listUfficiDisponibili.SelectionMode = SelectionMode.One;
                    ImpostaPosizioneControlliUffici();
                    break;
                case TipoRicercaEnum.Multiplo:
                    tabUfficioMultiplo.Attivo = true;
                    tabUfficioSingolo.Attivo = false;
                    tabUfficioPreferiti.Attivo = false;
                    pnlUfficiMultipli.Visible = true;
                    listUfficiSelezionati.Visible = true;
                    listUfficiPreferiti.Visible = false;
                    lblUfficiSelezionati.Text = "Uffici selezionati";
                    pctPreferiti.Visible = false;
                    listUfficiDisponibili.SelectionMode = SelectionMode.MultiExtended;
                    ImpostaPosizioneControlliUffici();
                    break;
                case TipoRicercaEnum.Preferiti:
                    tabUfficioPreferiti.Attivo = true;
                    tabUfficioMultiplo.Attivo = false;
                    tabUfficioSingolo.Attivo = false;
                    pnlUfficiMultipli.Visible = true;
                    listUfficiSelezionati.Visible = false;
                    listUfficiPreferiti.Visible = true;
                    lblUfficiSelezionati.Text = "Uffici preferiti";
                    pctPreferiti.Visible = true;
                    listUfficiDisponibili.SelectionMode = SelectionMode.MultiExtended;
                    ImpostaPosizioneControlliUffici();
                    break;
                default:
                    break;
            }

        }
        /// <summary>
        /// Fills cmbUtente with users of the AvvocatoStudio or Personali types, sorted by surname
        /// then name. The value is CodUtente as text and the display is "Cognome Nome".
        /// </summary>
        private void CaricaListaAvvocati()
        {
            _database.Open(VariabiliGlobali.strPathDatabaseAgenda);
            AnagraficaUtente anagraficaUtente = new AnagraficaUtente(_database);
            cmbUtente.Clear();
            anagraficaUtente.SelectWhere(anagraficaUtente.CodUtente.Field + "," + anagraficaUtente.Nome.Field + "," + anagraficaUtente.Cognome.Field + "," + anagraficaUtente.CodiceFiscale.Field, anagraficaUtente.CodTipoUtente.Field + " in (" + (int)VariabiliGlobali.TipoUtente.AvvocatoStudio + "," + (int)VariabiliGlobali.TipoUtente.Personali + ")", anagraficaUtente.Cognome.Field + " ASC, " + anagraficaUtente.Nome.Field + " ASC");
            while (!anagraficaUtente.EOF())
            {
                // Users without a codice fiscale are left out of the combo.
                if (anagraficaUtente.CodiceFiscale.Value.Trim().Length > 0)
                {
                    cmbUtente.AddItem(anagraficaUtente.CodUtente.Value.ToString(), anagraficaUtente.Cognome.Value + " " + anagraficaUtente.Nome.Value);
                }
                anagraficaUtente.Row++;
            }
            cmbUtente.BindItems();
            _database.Close();
        }

        /// <summary>
        /// Wired in the designer to the form's Leave event; it has no body.
        /// </summary>
        private void formMain_Leave(object sender, EventArgs e)
        {
        }

        private void tabUfficioSingolo_Click(object sender, EventArgs e)
        {
            VisualizzaTipoRicerca(TipoRicercaEnum.Singolo);
        }

        private void tabUfficioPreferiti_Click(object sender, EventArgs e)
        {
            VisualizzaTipoRicerca(TipoRicercaEnum.Preferiti);
        }

        private void tabUfficioMultiplo_Click(object sender, EventArgs e)
        {
            VisualizzaTipoRicerca(TipoRicercaEnum.Multiplo);
        }

        private void tabUfficioSingolo_Load(object sender, EventArgs e)
        {

        }

        private void txtSentenzaAnno_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Returns to whichever search panel was last active and hides the archive.
        /// </summary>
        private void tabRicerca_Click(object sender, EventArgs e)
        {
            switch (this.panelRicercaAttivo)
            {
                case panelRicercaAttivoEnum.Ricerca:
                    this.pnlRicerca.Visible = true;
                    this.pnlRicercaRisultati.Visible = false;
                    break;
                case panelRicercaAttivoEnum.Risultati:
                    this.pnlRicerca.Visible = false;
                    this.pnlRicercaRisultati.Visible = true;
                    break;
                default:
                    pnlRicerca.Visible = true;
                    pnlRicercaRisultati.Visible = false;
                    break;
            }
            pnlArchivio.Visible = false;
            tabArchivio.Attivo = false;
        }

        /// <summary>
        /// Shows the archive and reloads it from the database each time the tab is clicked.
        /// </summary>
        private void tabArchivio_Click(object sender, EventArgs e)
        {
            pnlRicerca.Visible = false;
            pnlRicercaRisultati.Visible = false;
            pnlArchivio.Visible = true;
            tabRicerca.Attivo = false;
            AggiornaGridArchivio();
        }

        /// <summary>
        /// Runs a full search: validation, saving the options, clearing this computer's old
        /// results, the remote search, then switching to the results panel. Each step returns early
        /// on failure, leaving the search form visible.
        /// </summary>
        private void btnRicerca_Click(object sender, EventArgs e)
        {
            if (!ControllaCampiRicerca()) return;
            // Options are saved before the search runs, so the values are kept even if the search
            // fails or finds nothing.
            SalvaOpzioni();
            _database.Open(VariabiliGlobali.strPathDatabaseAgenda);
            GiuriRisultatiRicerca ricerca = new GiuriRisultatiRicerca(_database);
            // Deletes the rows stored earlier for this computer's address, so only this search's
            // rows are shown.
            ricerca.Delete(_lib.GetIPComputer());
            _database.Close();
            if (EseguiRicercaSoap() == false) return;
            // The check uses the running row counter, which is not reset anywhere in this form.
            if (_numeroRigaRisultati == 0)
            {
                MessageBox.Show(this, "La ricerca non ha prodotto nessun risultato.", "Agenda", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            pnlRicercaRisultati.Visible = true;
            panelRicercaAttivo = panelRicercaAttivoEnum.Risultati;
            pnlRicerca.Visible = false;
            // From now on, the button lets the user go back to these results from the search form.
            btnVisualizzaRisultati.Visible = true;
            AggiornaGridRisultati();
            // Closing disposes the SOAP form; the next search or download makes a new one through
            // ApriFormGiustiziaSoap.
            _frmGiustiziaSoap.Close();
        }

        /// <summary>
        /// Fires once, 1000 ms after the last change to the filter box (see
        /// txtFiltroUfficiDisponibili_TestoChanged), then reloads the office list.
        /// </summary>
        private void tmrFiltroUfficiDisponibili_Tick(object sender, EventArgs e)
        {
            Application.UseWaitCursor = true;
            // Turned off first, so the timer fires only once per burst of typing.
            tmrFiltroUfficiDisponibili.Enabled = false;
            CaricaUffici();
            Application.UseWaitCursor = false;
        }

        private void btnRicerca_Load(object sender, EventArgs e)
        {

        }

        private void formMain_Activated(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Keeps the lists' widths matched to pnlUffici when the form is resized.
        /// </summary>
        private void pnlUffici_Resize(object sender, EventArgs e)
        {
            ImpostaPosizioneControlliUffici();
        }

        /// <summary>
        /// Copies the selected available offices into the hand-picked list or, in favourites mode,
        /// into the favourites, up to 5 items.
        /// </summary>
        private void btnAggiungiUfficio_Click(object sender, EventArgs e)
        {
            foreach (var item in listUfficiDisponibili.SelectedItems)
            {
                if (tabUfficioMultiplo.Attivo)
                {
                    // Duplicates are found by exact display text; each duplicate shows its own
                    // message, and the loop goes on with the other items.
                    if (listUfficiSelezionati.FindStringExact(listUfficiDisponibili.GetItemText(item)) == -1)
                    {
                        // At 5 items the method returns, so the remaining selected offices are not
                        // added.
                        if (listUfficiSelezionati.Items.Count >= 5)
                        {
                            MessageBox.Show(this, "Non puoi selezionare più di 5 uffici.", "Agenda", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                            return;
                        }
                        listUfficiSelezionati.Items.Add(item);
                    }
                    else
                    {
                        MessageBox.Show(this, "Impossibile aggiungere. L'ufficio è già stato selezionato.", "Agenda", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    }
                }
                else
                {
                    if (listUfficiPreferiti.FindStringExact(listUfficiDisponibili.GetItemText(item)) == -1)
                    {
                        if (listUfficiPreferiti.Items.Count >= 5)
                        {
                            MessageBox.Show(this, "Non puoi selezionare più di 5 uffici.", "Agenda", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                            return;
                        }
                        listUfficiPreferiti.Items.Add(item);
                    }
                    else
                    {
                        MessageBox.Show(this, "Impossibile aggiungere l'ufficio ai preferiti. L'ufficio è già stato selezionato.", "Agenda", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    }
                }
            }
        }

        /// <summary>
        /// Removes the selected items from whichever right-hand list is in use.
        /// </summary>
        private void btnRimuoviUfficio_Click(object sender, EventArgs e)
        {
            if (tabUfficioMultiplo.Attivo)
            {
                while (listUfficiSelezionati.SelectedItems.Count > 0)
                {
                    // Removing an item changes SelectedItems and breaks its enumeration, so each
                    // pass removes one item, leaves the foreach, and the while loop starts again
                    // until nothing is selected.
                    foreach (var item in listUfficiSelezionati.SelectedItems)
                    {
                        listUfficiSelezionati.Items.Remove(item);
                        break;
                    }
                }
            }
            else
            {
                while (listUfficiPreferiti.SelectedItems.Count > 0)
                {
                    foreach (var item in listUfficiPreferiti.SelectedItems)
                    {
                        listUfficiPreferiti.Items.Remove(item);
                        break;
                    }
                }
            }
        }

        private void dgvRisultati_CellMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            SalvaRicerca();
        }

        /// <summary>
        /// Opens the archived PDF of the first selected archive row with the shell's default
        /// program. The path is rebuilt from the row's insertion date and id in the same
        /// year/month/day layout as GetNomeFilePDFArchiviato.
        /// </summary>
        private void dgvArchivio_CellMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            string nomeFile = VariabiliGlobali.strPathDocuments + "Giurisprudenza";
            if (dgvArchivio.SelectedRows.Count == 0) return;
            foreach (DataGridViewRow riga in dgvArchivio.SelectedRows)
            {
                // The date is read back from the cell text, so it must parse with
                // Convert.ToDateTime under the current culture.
                DateTime dtIns = Convert.ToDateTime(riga.Cells["datains"].Value.ToString());
                nomeFile += "/" + dtIns.Year;
                nomeFile += "/" + dtIns.Month;
                nomeFile += "/" + dtIns.Day;
                nomeFile += "/" + riga.Cells["idGiuriArchivio"].Value.ToString() + ".pdf";
                // Only the first selected row is used.
                break;
            }

            // A missing file or a failure to start a program shows a warning instead of raising an
            // error.
            try
            {
                Process.Start(nomeFile);
            }
            catch (Exception)
            {
                MessageBox.Show(this, "Impossibile trovare il file specificato.", "Agenda", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            
        }

        /// <summary>
        /// Keeps the avatar text the same as the chosen user's display name.
        /// </summary>
        private void cmbUtente_SelectedIndexChanged(object sender, EventArgs e)
        {
            avatar.Testo = cmbUtente.Testo;
        }

        private void tsbInformazioni_Click(object sender, EventArgs e)
        {
            ApriDettaglio();
        }

        private void tsbSalva_Click(object sender, EventArgs e)
        {
            SalvaRicerca();
        }

        /// <summary>
        /// Selects every result row, so that save and preview act on all of them.
        /// </summary>
        private void tsbSelezionaTutto_Click(object sender, EventArgs e)
        {
            dgvRisultati.SelectAll();
        }

        /// <summary>
        /// Goes back to the search form and records it, so that the Ricerca tab opens there next
        /// time.
        /// </summary>
        private void tsbBackRicerca_Click(object sender, EventArgs e)
        {
            pnlRicerca.Visible = true;
            pnlRicercaRisultati.Visible = false;
            panelRicercaAttivo = panelRicercaAttivoEnum.Ricerca;
        }

        private void chkDataDeposito_CheckedChanged(object sender, EventArgs e)
        {
            AbilitaFiltroDataDeposito(chkDataDeposito.Checked);
        }

        private void btnNuovaRicerca_Click(object sender, EventArgs e)
        {
            PulisciCampiRicerca();
        }

        private void btnNuovaRicerca_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Goes back to the results already loaded, without searching again.
        /// </summary>
        private void btnVisualizzaRisultati_Click(object sender, EventArgs e)
        {
            pnlRicercaRisultati.Visible = true;
            panelRicercaAttivo = panelRicercaAttivoEnum.Risultati;
            pnlRicerca.Visible = false;
        }

        /// <summary>
        /// Downloads the selected results to the temp folder and opens them, without changing the
        /// archive.
        /// </summary>
        private void tsbVisualizza_Click(object sender, EventArgs e)
        {
            ScaricaDocumentiPDF(true);
        }

        /// <summary>
        /// BringToFront puts the right-docked filter panel above the archive panel it overlaps.
        /// </summary>
        private void tsbFiltro_Click(object sender, EventArgs e)
        {
            pnlFiltro.Visible = true;
            pnlFiltro.BringToFront();
        }

        /// <summary>
        /// Marks the filter as applied, so that GetWherePanelloFiltro adds its conditions, then
        /// reloads the archive.
        /// </summary>
        private void btnApplicaFiltro_Click(object sender, EventArgs e)
        {
            tsbFiltro.CheckState = CheckState.Checked;
            pnlFiltro.Visible = false;
            AggiornaGridArchivio();
        }

        private void mlibFiltroChiudi_Click(object sender, EventArgs e)
        {
            pnlFiltro.Visible = false;
        }

        /// <summary>
        /// "Recenti" and "Oggi" are kept mutually exclusive: clicking one unchecks the other. Both
        /// can end up unchecked, which shows all visible documents.
        /// </summary>
        private void tsbDocRecenti_Click(object sender, EventArgs e)
        {
            tsbDocOggi.Checked = false;
            AggiornaGridArchivio();
        }

        private void mlibCercaArchivio_Click(object sender, EventArgs e)
        {
            AggiornaGridArchivio();
        }

        /// <summary>
        /// Same rule as tsbDocRecenti_Click, from the other side.
        /// </summary>
        private void tsbDocOggi_Click(object sender, EventArgs e)
        {
            tsbDocRecenti.Checked = false;
            AggiornaGridArchivio();
        }

        /// <summary>
        /// Enter refreshes the archive at once, without waiting for tmrCercaArchivio.
        /// </summary>
        private void txtCercaArchivio_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                AggiornaGridArchivio();
            }
                
        }

        /// <summary>
        /// Fires 1000 ms after the last change to the search box, refreshes the archive and then
        /// stops itself.
        /// </summary>
        private void tmrCercaArchivio_Tick(object sender, EventArgs e)
        {
            AggiornaGridArchivio();
            tmrCercaArchivio.Enabled = false;
        }

        /// <summary>
        /// Turning the timer off and on restarts its 1000 ms count, so the refresh waits until
        /// typing pauses.
        /// </summary>
        private void txtCercaArchivio_TestoChanged(object sender, EventArgs e)
        {
            tmrCercaArchivio.Enabled = false;
            tmrCercaArchivio.Enabled = true;
        }

        /// <summary>
        /// Same restart pattern for the office filter, handled by tmrFiltroUfficiDisponibili_Tick.
        /// </summary>
        private void txtFiltroUfficiDisponibili_TestoChanged(object sender, EventArgs e)
        {
            tmrFiltroUfficiDisponibili.Enabled = false;
            tmrFiltroUfficiDisponibili.Enabled = true;
        }

        /// <summary>
        /// Clears the filter: unchecks tsbFiltro so that GetWherePanelloFiltro adds nothing, resets
        /// the fields to "Tutti" and empty, and reloads the archive.
        /// </summary>
        private void btnCacellaFiltro_Click(object sender, EventArgs e)
        {
            tsbFiltro.Checked = false;
            pnlFiltro.Visible = false;
            cmbFiltroUfficiDisp.SelectedIndex = 0;
            cmbFiltroTipoDocumento.SelectedIndex = 0;
            txtFiltroTag.Testo = "";
            AggiornaGridArchivio();
        }

        /// <summary>
        /// Same as Salva, but also asks for a practice to attach the downloaded files to.
        /// </summary>
        private void tsbSalvaAllega_Click(object sender, EventArgs e)
        {
            SalvaRicerca(true);
        }

        private void btnRicerca_Load_1(object sender, EventArgs e)
        {

        }
    }
}
