/*
 * Builds and checks the envelope for a filing sent by PEC. It gathers the main act, the power of
 * attorney (procura alle liti), the registration note (NIR), the generic attachments with their
 * conformity attestation, the signers and the sender, and reports whether the envelope is complete
 * through _albero.setImbustamentoValido. The in-memory list _albero.Dati.Allegati is shared by the
 * grid, the text boxes, the name checks and the size estimate, and most edits write through to the
 * PCT and PctAllegati tables at the same moment. New files go through AggiungiAllegato, which
 * checks names, copies the file into the attachment folder and inserts a row with
 * SalvaAllegatoSuDb; removals go through EliminaAllegato, which deletes the files, the rows and
 * the in-memory entry. CheckValido runs again after each change, and the Load handler must run
 * before the combos, flags and grid hold any data.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using System.IO;
using System.Drawing;
using System.Text;
using BrightIdeasSoftware;
using PCTLib;
using Utilities;
using System.Data.OleDb;
using System.Linq;

namespace PCTAlbero
{
    /// <summary>
    /// Summary description for UCImbustamento.
    /// </summary>
    public class Imbustamento : UserControl
    {
        /// <summary>
        /// Shows the main act's caption; in NIR mode the Load handler replaces its text with the
        /// NIR label's text.
        /// </summary>
        private Label _lblAtto;
        /// <summary>
        /// 0: Nominativo, 1: CodiceFiscale
        /// </summary>
        private Dictionary<ColumnHeader, short> IdColListFirmatari;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components;
        /// <summary>
        /// Full path of the main act PDF; CheckValido treats an empty text as a missing act, and
        /// _edAtto_TextChanged recolours the box on every change.
        /// </summary>
        protected internal TextBox _txtAttoPrincipale;
        private ImageList _imgLstToolbar;
        private ToolBar _toolbarAtto;
        private ToolBar _toolbarAllegati;
        private ToolBarButton _btAllegato;
        private Label label1;
        private Label labelMittente;
        internal ComboBox _cmbMittente;
        private ToolBar _toolbarProcura;
        /// <summary>
        /// Path of the procura copy in the attachment folder, or empty; setting it to empty while
        /// the procura is not excluded makes the TextChanged handler delete the procura row and its
        /// files.
        /// </summary>
        protected internal TextBox _txtProcuraLiti;
        private Label _lblProcuraLiti;
        private Label _lbDimensione;
        internal ComboBox _cmbRuolo;
        private ToolBar _toolbarNIR;
        /// <summary>
        /// Path of the NIR file, or empty; it is read only while PnlNir is visible and the
        /// exclusion box is unchecked.
        /// </summary>
        protected internal TextBox _txtNir;
        private Label _lblNir;
        /// <summary>
        /// Owning wizard; its Dati object holds the attachment list, the selected signer and
        /// sender, the read-only flag and the ids that every query here is filtered by.
        /// </summary>
        private GuidaAdAlbero _albero;
        /// <summary>
        /// Scaled by IsPesoBustaValido against a 30 MB maximum, the same limit the captions 0, 15
        /// and 30 mark below it.
        /// </summary>
        private ProgressBar _ProgressBarDimensioneBusta;
        private Label label5;
        private ToolBarButton _btnViewAllegato;
        private ToolBarButton _btnVediNIR;
        private Label label6;
        private Label label7;
        private Label label8;
        private ImageList ilCheckboxAllegati;
        private Label _lbFirmatario;
        internal ComboBox _cmbFirmatario;
        private ErrorProvider errorProvider;
        internal OLVColumn ColFirmatariNominativo;
        private Label _lbFirmatari;
        private ToolBarButton _btAllegatoEmail;
        private GroupBox GpbAllegati;
        private OLVColumn ColFirmatariCodiceFiscale;

        /// <summary>
        /// Attachment grid; its check boxes are bound to AllegatoBusta.Conformità through
        /// CheckedAspectName, so a tick means the row goes into the conformity attestation.
        /// </summary>
        internal FastObjectListView _FlvAllegati;
        internal OLVColumn ColAllegatiNomeFile;
        private OLVColumn ColAllegatiTipologia;
        private OLVColumn ColAllegatiDaFirmare;
        private ToolBarButton _btApriAttoPrincipale;
        private ToolBarButton _btnViewProcura;
        private ToolBarButton _btAllegatoFirmaSi;
        private ToolBarButton _btAllegatoFirmaNo;
        private ToolBarButton _btAllegatoElimina;
        private ToolBarButton _btnScegliNir;
        private ToolBarButton _btnGeneraNir;
        private ToolBar _toolbarConformità;
        private ToolBarButton _btnGeneraConformità;
        private ToolBarButton _btnVediConformità;
        protected internal TextBox _txtConformità;
        private OLVColumn ColAllegatiTipoFile;
        private ToolBarButton _btnScegliConformità;
        private Label LblSuggerimentoConformità;
        private Label label2;
        /// <summary>
        /// Grid of further signers; the check state is bound to IsFirmatarioAttoPrinc and every
        /// change is saved to the database by _FlvFirmatari_ItemChecked.
        /// </summary>
        private FastObjectListView _FlvFirmatari;
        private Label LblAvvisoFirmaAtto;
        private OLVColumn ColAllegatiConformità;
        private ImageList ImageConformità;
        private Label LblAvvisoDimensione;
        private Panel PnlTop;
        private Panel PnlBottom;
        private Panel PnlAllegati;
        private Panel PnlNir;
        /// <summary>
        /// Checked means the envelope carries no procura; the CheckedChanged handler deletes any
        /// procura already attached and stores the flag in the PCT row.
        /// </summary>
        public System.Windows.Forms.CheckBox _chkEscludiProcuraLiti;
        /// <summary>
        /// Checked means the envelope carries no NIR; the CheckedChanged handler deletes any NIR
        /// already attached and stores the flag in the PCT row.
        /// </summary>
        public System.Windows.Forms.CheckBox _chkEscludiNIR;
        private ToolBarButton _btAllegatoEmailRicevuta;
        private ToolBarButton _btnAllegatoRicevutaNotificazione;
        private ToolBarButton _btnSoggettiNotificati;
        private OLVColumn ColAllegatiSoggettiNotificati;
        /// <summary>
        /// One of a pair of radio buttons that set _albero.Dati.FirmaProcuraLiti, which also
        /// decides whether IsPesoBustaValido adds the signature allowance to the procura.
        /// </summary>
        private RadioButton RbFirmaProcura_NO;
        private RadioButton RbFirmaProcura_SI;
        private Label label3;
        private ToolBar toolBarCercaProcuraNelleNotificazioni;
        private ToolBarButton BtnCercaProcuraNotificazioni;
        private ToolBar toolBarCercaProcuraNeiDocumenti;
        private ToolBarButton BtnCercaProcuraDocumenti;
        private OLVColumn ColAllegatiDescrizione;
        private Label _lbDimensione_2;
        private ToolBarButton _btnAllegatoRinomina;

        /// <summary>
        /// Builds only the designer controls: _albero stays unset and no data, layout or cell
        /// converters are loaded.
        /// </summary>
        public Imbustamento()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }

        /// <summary>
        /// Working constructor, used with the wizard that owns the envelope data.
        /// </summary>
        internal Imbustamento(GuidaAdAlbero albero)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            // The column-to-id map must exist before SetLayout, which receives it to restore the
            // saved widths and sort of the signers grid.
            InizializzaListViewLayout();
            LayoutListView.SetLayout(LayoutListView.Liste.Pct_ImbustamentoFirmatari, _FlvFirmatari, IdColListFirmatari);
            this.Dock = DockStyle.Fill; //serve per il tentativo di non far sovrapporre il combo atti-firma

            // Preselects the first role, "Avvocato", from the designer item list.
            this._cmbRuolo.SelectedIndex = 0;

            this._albero = albero;

            // The three path boxes start with the invalid colour; their TextChanged handlers and
            // the AggiornaValidità methods recolour them once a path is set.
            _txtProcuraLiti.BackColor = PCTLib.Comuni._sfondoInvalido;
            this._txtAttoPrincipale.BackColor = PCTLib.Comuni._sfondoInvalido;
            _txtNir.BackColor = PCTLib.Comuni._sfondoInvalido;
            // Setting the text raises _edAtto_TextChanged, which turns the box to the valid colour
            // as soon as a path is present.
            this._txtAttoPrincipale.Text = this._albero.attoPDF;

            // The conformity column header shows the same hint as the red label under the grid.
            this.ColAllegatiConformità.ToolTipText = this.LblSuggerimentoConformità.Text;

            // Cell renderers for the attachment grid: icons for the conformity and signing
            // columns, short names for the file, the type and the file type, and a summary of the
            // notified subjects.
            ColAllegatiConformità.ImageGetter = GetImageConformita;
            ColAllegatiDaFirmare.ImageGetter = GetImageDaFirmare;
            ColAllegatiNomeFile.AspectToStringConverter = GetNomeAllegato;
            ColAllegatiTipologia.AspectToStringConverter = GetNomeTipologiaAllegato;
            ColAllegatiTipoFile.AspectToStringConverter = GetNomeTipoFileAllegato;
            ColAllegatiSoggettiNotificati.AspectGetter = GetSoggettiNotificati;
        }

        /// <summary>
        /// Picks the icon for the conformity column from the row object: image 0 when the row is
        /// flagged for the attestation, otherwise image 1.
        /// </summary>
        private Image GetImageConformita(object cellValue)
        {
            PCTLib.AllegatoBusta Allegato = cellValue as AllegatoBusta;
            if (cellValue != null && cellValue is AllegatoBusta)
            {
                // Each branch checks the image count first, so an image list with only one image
                // shows nothing for unflagged rows instead of throwing.
                if (ImageConformità.Images.Count > 0 && Allegato.Conformità)
                    return ImageConformità.Images[0];
                else if (ImageConformità.Images.Count > 1)
                    return ImageConformità.Images[1];
            }
            return null;
        }

        /// <summary>
        /// Shows the padlock only for rows marked to be signed; any other value leaves the cell
        /// blank.
        /// </summary>
        private Image GetImageDaFirmare(object cellValue)
        {
            PCTLib.AllegatoBusta Allegato = cellValue as AllegatoBusta;
            if (cellValue != null && cellValue is AllegatoBusta && Allegato.DaFirmare)
                return Properties.Resources.Lucchetto;
            return null;
        }

        /// <summary>
        /// Shows only the file name, not the full path stored in the FileInfo aspect.
        /// </summary>
        private string GetNomeAllegato(object cellValue)
        {
            if (cellValue != null && cellValue is System.IO.FileInfo)
                return ((System.IO.FileInfo)cellValue).Name;
            return "";
        }

        private string GetNomeTipologiaAllegato(object cellValue)
        {
            if (cellValue != null && cellValue is TipologiaAllegato)
                return ((TipologiaAllegato)cellValue).GetNomeTipo();
            return "";
        }

        private string GetNomeTipoFileAllegato(object cellValue)
        {
            if (cellValue != null && cellValue is TipoFileAllegato)
                return ((TipoFileAllegato)cellValue).ToText();
            return "";
        }

        /// <summary>
        /// Ritorna il CF del primo notificato, se ce ne sono più di uno, aggiungendo i puntini.
        ///  Se non ci sono notificati torna un'empty string.
        /// </summary>
        /// <param name="rowObject"></param>
        /// <returns></returns>
        private object GetSoggettiNotificati(object rowObject)
        {
            // Example: with two notified subjects the cell shows the first one's fiscal code
            // followed by ", ..."; with one it shows the code alone.
            if (rowObject == null) return "";
            List<SoggettoNotificato> SoggettiNotificati = (rowObject as AllegatoBusta).SoggettiNotificati;
            if (SoggettiNotificati == null || SoggettiNotificati.Count == 0) return "";
            return SoggettiNotificati[0].CodiceFiscale + (SoggettiNotificati.Count > 1 ? ", ..." : "");
        }

        #region ListView Layout

        /// <summary>
        /// Fixed ids 0 and 1 identify the two signer columns when LayoutListView saves and restores
        /// their layout, so they must not change while saved layouts exist.
        /// </summary>
        private void InizializzaListViewLayout()
        {
            IdColListFirmatari = new Dictionary<ColumnHeader, short> {
            { ColFirmatariNominativo, 0 },
            { ColFirmatariCodiceFiscale, 1 },
        };
        }

        #endregion ListView Layout

        /// <summary>
        /// Builds a FileInfo from the text box path without checking that the file exists.
        /// </summary>
        internal System.IO.FileInfo getFileAttoPrincipale()
        {
            return new System.IO.FileInfo(this._txtAttoPrincipale.Text);
        }

        /// <summary>
        /// Returns null while the procura is excluded, so callers must check for null before using
        /// the result.
        /// </summary>
        internal System.IO.FileInfo getProcuraLiti()
        {
            if (isPLActive()) return new System.IO.FileInfo(this._txtProcuraLiti.Text); else return null;
        }

        /// <summary>
        /// Returns null when the NIR panel is hidden, when the NIR is excluded or when no path is
        /// set.
        /// </summary>
        internal System.IO.FileInfo getNIR()
        {
            if (isNirActive() && !string.IsNullOrWhiteSpace(_txtNir.Text))
            {
                return new System.IO.FileInfo(_txtNir.Text);
            }
            return null;
        }

        private void InserisciInLista(Utilities.Avvocato Avvocato, List<Utilities.Avvocato> ListaAvvocati)
        {
            if (!string.IsNullOrEmpty(Avvocato.CodiceFiscale))
            {
                foreach (Utilities.Avvocato AvvocatoInLista in ListaAvvocati)
                {
                    if (AvvocatoInLista.Cognome.Trim().ToLower() == Avvocato.Cognome.Trim().ToLower())
                        return;
                }
                ListaAvvocati.Add(Avvocato);
            }
        }

        private string GetEmptyIfNull(string stringa)
        {
            return stringa != null ? stringa : "";
        }

        /// <summary>
        /// Carica la combobox del Mittente
        /// </summary>
        private void CaricaComboMittente()
        {
            try
            {
                // The handler is detached while the data source is replaced, so rebinding and the
                // index changes below do not each write the sender to the database;
                // AggiornaMittenteSelezionato is called once explicitly instead.
                _cmbMittente.SelectedIndexChanged -= _cmbMittente_SelectedIndexChanged;
                _cmbMittente.DataSource = null;

                List<Utilities.Avvocato> ListaAvvocati = Utilities.DbUtils.GetAvvocatiConPecConfigurata(true, false, true);
                // Sorted by the same text the combo displays.
                ListaAvvocati = ListaAvvocati.OrderBy(o => o.NominativoAndPEC).ToList();
                _cmbMittente.DataSource = ListaAvvocati;
                _cmbMittente.ValueMember = "CodUtente";
                _cmbMittente.DisplayMember = "NominativoAndPEC";
                if (_cmbMittente.Items.Count > 0)
                {
                    // Clears the error icon left by an earlier load that found no sender.
                    ImpostaValiditaMittente(true);
                    _cmbMittente.SelectedIndex = 0;
                    if (_albero.Dati.CodUtenteMittente.HasValue)
                    {
                        for (int i = 0; i < _cmbMittente.Items.Count; i++)
                        {
                            // Example: a stored CodUtenteMittente of 7 selects the entry whose
                            // CodUtente is 7; when no entry matches, index 0 chosen above stays
                            // selected.
                            if (_albero.Dati.CodUtenteMittente.Value == (_cmbMittente.Items[i] as Utilities.Avvocato).CodUtente)
                            {
                                _cmbMittente.SelectedIndex = i;
                                break;
                            }
                        }
                    }
                    else
                        ScegliAvvMittente(true);
                    AggiornaMittenteSelezionato();
                }
                else
                {
                    // With an empty list no sender is stored, and the error icon tells the user
                    // that no contact has a PEC configured.
                    ImpostaValiditaMittente(false);
                }
                // Reattached only after the selection is final, so later user changes are saved by
                // the handler.
                _cmbMittente.SelectedIndexChanged += _cmbMittente_SelectedIndexChanged;
            }
            catch (Exception ex)
            {
                MessageBox.Show("Errore durante il caricamento dell'elenco Avvocati Mittenti.\nDettaglio errore: " + ex.Message, "ERRORE", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Seleziona l'avvocato Mittente
        /// </summary>
        private void ScegliAvvMittente(bool PrimoCaricamento)
        {
            // When the selected signer is linked to a user (CodUtente above 0), the sender follows
            // the signer if that user is in the sender list; otherwise the current selection is
            // left alone.
            if ((_cmbFirmatario.SelectedItem as Utilities.Avvocato).CodUtente > 0)
            {
                for (int i = 0; i < _cmbMittente.Items.Count; i++)
                {
                    if ((_cmbFirmatario.SelectedItem as Utilities.Avvocato).CodUtente == (_cmbMittente.Items[i] as Utilities.Avvocato).CodUtente)
                    {
                        _cmbMittente.SelectedIndex = i;
                        return;
                    }
                }
            }
            else
            {
                // A signer not linked to a user falls back to the logged-in user on the first
                // load, or to the first entry on later signer changes.
                if (PrimoCaricamento)
                {
                    for (int i = 0; i < _cmbMittente.Items.Count; i++)
                    {
                        if (_albero.Dati.UtenteLoggato.CodUtente == (_cmbMittente.Items[i] as Utilities.Avvocato).CodUtente)
                        {
                            _cmbMittente.SelectedIndex = i;
                            return;
                        }
                    }
                }
                else
                {
                    if (_cmbMittente.Items.Count > 0)
                        _cmbMittente.SelectedIndex = 0;
                }
            }
        }

        /// <summary>
        /// Shows or clears the error icon beside the sender combo; Clear removes every error this
        /// provider shows.
        /// </summary>
        private void ImpostaValiditaMittente(bool Valido)
        {
            if (Valido)
            {
                errorProvider.Clear();
            }
            else
            {
                errorProvider.SetIconAlignment(_cmbMittente, ErrorIconAlignment.MiddleRight);
                errorProvider.SetError(_cmbMittente, "Non sono presenti utenti in rubrica con la PEC correttamente configurata!");
            }
        }

        /// <summary>
        /// Carica la combobox del firmatario (presenti nell'Atto e non), il
        /// ListView degli
        /// Avvocati formalmente incaricati ed aggiunti.
        /// </summary>
        private void CaricaComboFirmatario()
        {
            // Detached before the try so that rebinding and preselection below do not run the
            // signer-change logic, which would drop the attestation and rebuild the other signers
            // for every intermediate index.
            _cmbFirmatario.SelectedIndexChanged -= _cmbFirmatario_SelectedIndexChanged;
            try
            {
                _cmbFirmatario.DataSource = null;
                //Ottiene l'elenco completo
                List<Avvocato> AvvocatiFirmatariNelDb = Utilities.DbUtils.GetAvvocatiConCodiceFiscale();
                List<Avvocato> ListaAvvocati = _albero.GetAvvocatiInseriti();

                //Se gli avvocati inseriti nell'atto non sono nell'elenco completo li inserisce
                foreach (Avvocato Avvocato in ListaAvvocati)
                {
                    // Duplicates are detected by fiscal code, so a lawyer already in the database
                    // is listed once even if the act holds a separate copy.
                    if (!Utilities.Avvocato.IsCodiceFiscalePresente(Avvocato.CodiceFiscale, AvvocatiFirmatariNelDb))
                    {
                        AvvocatiFirmatariNelDb.Add(Avvocato);
                    }
                }
                // Sorted by the displayed text, which combines name and fiscal code.
                AvvocatiFirmatariNelDb = AvvocatiFirmatariNelDb.OrderBy(o => o.NominativoAndCodFisc).ToList();
                _cmbFirmatario.DataSource = AvvocatiFirmatariNelDb;
                _cmbFirmatario.ValueMember = "CodUtente";
                _cmbFirmatario.DisplayMember = "NominativoAndCodFisc";
                if (_cmbFirmatario.Items.Count > 0)
                {
                    _cmbFirmatario.SelectedIndex = 0;
                    // Selection order: the stored signer's fiscal code, then the first lawyer in
                    // the act, then the logged-in user's fiscal code; with no match the first
                    // entry stays selected.
                    if (!string.IsNullOrEmpty(_albero.Dati.CodFiscFirmatario))
                    {
                        for (int i = 0; i < _cmbFirmatario.Items.Count; i++)
                        {
                            if (_albero.Dati.CodFiscFirmatario == (_cmbFirmatario.Items[i] as Avvocato).CodiceFiscale)
                            {
                                _cmbFirmatario.SelectedIndex = i;
                                break;
                            }
                        }
                    }
                    else
                    {
                        string CFSelezionare = "";
                        if (ListaAvvocati.Count > 0)
                            CFSelezionare = ListaAvvocati[0].CodiceFiscale;
                        else
                            CFSelezionare = _albero.Dati.UtenteLoggato.CodiceFiscale;

                        for (int i = 0; i < _cmbFirmatario.Items.Count; i++)
                        {
                            if (CFSelezionare == (_cmbFirmatario.Items[i] as Avvocato).CodiceFiscale)
                            {
                                _cmbFirmatario.SelectedIndex = i;
                                break;
                            }
                        }
                    }
                }
                // Reattached before the explicit updates, which store the final signer and rebuild
                // the list of further signers once.
                _cmbFirmatario.SelectedIndexChanged += _cmbFirmatario_SelectedIndexChanged;
                AggiornaFirmatarioSelezionato();
                AggiornaListaAltriFirmatari();
            }
            catch (Exception ex)
            {
                // On error the handler stays detached, so later signer changes are not saved until
                // a load succeeds.
                MessageBox.Show("Errore durante il caricamento dell'elenco avvocati firmatari.\nDettaglio errore: " + ex.Message, "ERRORE", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Rebuilds the further-signers grid from the combo's data source, leaving out the main
        /// signer.
        /// </summary>
        private void AggiornaListaAltriFirmatari()
        {
            List<Avvocato> ListaAvvocati = new List<Avvocato>();
            foreach (Avvocato avv in _cmbFirmatario.DataSource as List<Avvocato>)
            {
                // The main signer is matched by fiscal code, so every combo entry with that code
                // is left out.
                if (avv.CodiceFiscale == _albero.Dati.CodFiscFirmatario) continue;
                // Fresh Avvocato objects are built from each entry's fields and handed to the grid
                // in place of the combo's own items.
                ListaAvvocati.Add(new Avvocato(avv.CodUtente, avv.Nome, avv.Cognome, avv.CodiceFiscale, avv.EmailPEC, null));
            }
            //Decido quali sono da inserire come firmatari di default
            DatabaseConnector.SelezionaFirmatariAttoPrincipale(_albero.Dati.IdPct, ListaAvvocati);

            // Read before ClearObjects, which would make it always true; it tells a first fill
            // apart from a rebuild after a signer change.
            bool RicaricatoListaDaZero = _FlvFirmatari.Items.Count == 0;
            _FlvFirmatari.ClearObjects();
            _FlvFirmatari.SetObjects(ListaAvvocati);

            // The default sort by name is applied only on the first fill and only when no saved
            // sort layout exists, so a user's own sort is kept.
            if (!LayoutListView.HasSortingLayout(LayoutListView.Liste.Pct_ImbustamentoFirmatari))
            {
                if (RicaricatoListaDaZero)
                    _FlvFirmatari.Sort(ColFirmatariNominativo, SortOrder.Ascending);
            }
            //Salvo on DB la selezione con i firmatari di default
            SalvaListaFirmatariAggiuntivi();
        }

        /// <summary>
        /// Reloads the grid from the attachments the wizard marks as visible; the name sort is
        /// applied only when PrimoCaricamento is true, then the attestation box is refreshed.
        /// </summary>
        public void AggiornaListaAllegati(bool PrimoCaricamento)
        {
            Utilities.Utilita.CaricaOlv(_FlvAllegati, _albero.GetAllegatiVisibiliInGriglia(), false);
            if (PrimoCaricamento) _FlvAllegati.Sort(ColAllegatiNomeFile, SortOrder.Ascending);
            AggiornaLayoutConformità();
        }

        /// <summary>
        /// Copies the ticked rows into Dati.FirmatariAggiuntiviAttoPrincipale and stores the same
        /// list in the database, so memory and database always hold the same selection.
        /// </summary>
        private void SalvaListaFirmatariAggiuntivi()
        {
            List<Avvocato> ListaFirmatari = new List<Avvocato>();
            foreach (Avvocato Fir in _FlvFirmatari.CheckedObjects)
            {
                ListaFirmatari.Add(Fir);
            }
            _albero.Dati.FirmatariAggiuntiviAttoPrincipale = ListaFirmatari;
            DatabaseConnector.SalvaFirmatariNelDB(_albero.Dati.IdPct, ListaFirmatari);
        }

        private void _FlvFirmatari_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            // Every tick or untick is saved at once; nothing batches the changes.
            SalvaListaFirmatariAggiuntivi();
        }

        #region Toolbar
        /// <summary>
        /// Evento Click per i pulsanti delle ToolBar.
        /// </summary>
        private void toolbarButtonClick(object sender, ToolBarButtonClickEventArgs e)
        {
            // Dispatches every button of the attachments toolbar; apart from the view and
            // notified-subjects buttons, CheckValido runs after the action.
            if (e.Button == _btAllegato)
            {
                // The notice about the typed execution attachments is shown once per envelope,
                // because the flag in Dati is set right after it.
                if (_albero.documento.categoria.sNome == "Introduttivi-siecic-esecuzioni" && _albero.documento.name != "IscrizioneRuoloPignoramento" && !_albero.Dati.AvvisoAllegatiPignoramentoLanciato)
                {
                    MessageBox.Show("Se si allegano file appartenenti alle seguenti tipologie:\nCitazione, ProcessoVerbale, Pignoramento, Titolo Esecutivo e Precetto \ni file devono essere correttamente definiti utilizzando l'apposito menù a tendina", "Avviso", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    _albero.Dati.AvvisoAllegatiPignoramentoLanciato = true;
                }
                // Opens the document picker on the case's documents folder.
                AggiungiAllegato(true, Comuni.GetFolderDocumentiPratica(_albero.Dati.CodPratica));
            }
            else if (e.Button == _btAllegatoEmailRicevuta)
            {
                // Starts the email picker in the case's mail folder under the base path.
                string CartellaIniziale = System.IO.Path.Combine(VariabiliGlobali.strBasePath, "Email\\Pratiche", _albero.Dati.CodPratica.ToString());
                List<OpenFileDialogFast.TipoFile> TipiConsentiti = new List<OpenFileDialogFast.TipoFile>() { OpenFileDialogFast.TipoFile.AllByDispositivo };
                string[] SelezioneUtente = FormSelezioneEmail.ConsentiSceltaFile(_albero.Dati.CodPratica, TipiConsentiti, true, "Selezionare i file", CartellaIniziale, Utilita.SezioneAgenda.Nessuna);
                // The chosen emails are passed as external files, so AggiungiAllegato skips its
                // own picker and only asks for the types.
                if (SelezioneUtente.Length > 0) AggiungiAllegato(false, CartellaIniziale, null, null, Utilita.GetFileInfos(SelezioneUtente));
            }
            else if (e.Button == _btnAllegatoRicevutaNotificazione)
            {
                List<OpenFileDialogFast.TipoFile> TipiConsentiti = new List<OpenFileDialogFast.TipoFile>() { OpenFileDialogFast.TipoFile.AllByDispositivo };
                // Only the first selected file is attached, as a notification receipt, and only
                // when the dialog reports a real selection.
                FormSelezioneNotificazioni.SelezioneEffettuata Selezione = FormSelezioneNotificazioni.ConsentiSceltaFile(_albero.Dati.CodPratica, TipiConsentiti, false, true, "Selezionare il file", Utilita.SezioneAgenda.Nessuna);
                if (Selezione != null && Selezione.FileSelezionati.Count > 0 && Selezione.TipologiaDiSelezione != FormSelezioneNotificazioni.TipologiaSelezione.Nessuna)
                    AggiungiAllegato(false, "", null, Selezione.FileSelezionati.First());
                // AggiungiAllegato clears this flag when it runs to its end, so the re-dispatch
                // happens only while the flag is still set; the generic attach branch then runs,
                // and its own CheckValido is followed by this call's.
                if (Utilities.VariabiliGlobali.CercaInDocumenti)
                {
                    e.Button = _btAllegato;
                    toolbarButtonClick(sender, e);
                }
            }
            else if (e.Button == _btAllegatoFirmaSi)
            {
                SetDaFirmareAllegatiSelezionati(true);
            }
            else if (e.Button == _btAllegatoFirmaNo)
            {
                SetDaFirmareAllegatiSelezionati(false);
            }
            else if (e.Button == _btAllegatoElimina)
            {
                EliminaAllegatiSelezionati();
            }
            else if (e.Button == _btnViewAllegato)
            {
                ApriAllegatoSelezionato();
            }
            else if (e.Button == _btnAllegatoRinomina)
            {
                RinominaAllegatoSelezionato();
            }
            else if (e.Button == _btnSoggettiNotificati)
            {
                // Needs exactly one selected row that already holds notified subjects, which only
                // notification receipts carry.
                if (_FlvAllegati.SelectedObjects.Count != 1 || (_FlvAllegati.SelectedObjects[0] as AllegatoBusta).SoggettiNotificati.Count == 0)
                {
                    MessageBox.Show("Selezionare un allegato di tipo 'Notifica - Accettazione/Consegna'", "Avviso", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }
                AllegatoBusta Allegato = _FlvAllegati.SelectedObjects[0] as AllegatoBusta;
                ApriFormDialogSoggettiNotificati(Allegato.SoggettiNotificati, Allegato.Tipologia, Allegato.IdRigaDb, Allegato.file.Name);
            }
            if (e.Button != _btnViewAllegato && e.Button != _btnSoggettiNotificati)//Per evitare un giro infinito di chiamate se e' cliccato il pulsante nel toolbar "Apri il file selezionato"
                CheckValido();
        }

        /// <summary>
        /// Restituisce TRUE se si può proseguire, FALSE se l'utente ha cliccato No nel messaggio di avviso
        /// </summary>
        /// <returns></returns>
        private bool InvalidaConformitàSeNecessario(bool ChiediConfermaAllUtente = true)
        {
            // Returns true when there is no attestation, or when the user accepts (or no
            // confirmation is asked) and the attestation is deleted; returns false only on cancel,
            // and the caller must then stop.
            if (this.GetAttestazioneConformità() != null)
            {
                if (!ChiediConfermaAllUtente || MessageBox.Show("ATTENZIONE: Aggiungendo, rimuovendo o rinominando allegati verrà invalidata l'attestazione di conformità attualmente presente. \n" +
                        "Sarà necessario generarla nuovamente prima di procedere con l'imbustamento.\n\nSi desidera procedere ugualmente?", "ATTENZIONE",
                        MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.OK)
                {
                    EliminaAttestazioneConformità();
                    return true;
                }

                return false;
            }
            return true;
        }

        private void ApriAllegatoSelezionato()
        {
            // Acts only on a single selection; a missing file is removed from the database and the
            // grid rather than opened.
            if (_FlvAllegati.SelectedObjects.Count == 1)
            {
                PCTLib.AllegatoBusta Allegato = _FlvAllegati.SelectedObject as PCTLib.AllegatoBusta;
                if (Allegato.FileAllegatoEsistente())
                {
                    Utilita.ApriFile(Allegato.file);
                }
                else
                {
                    MessageBox.Show("Il file selezionato non è stato trovato sul disco fisso. Impossibile aprirlo, verrà quindi rimosso dall'elenco", "ATTENZIONE", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    EliminaAllegato(Allegato);
                    AggiornaListaAllegati(false);
                }
            }
        }

        private void ApriFormDialogSoggettiNotificati(List<SoggettoNotificato> SoggettiNotificati, TipologiaAllegato TipologiaDiAllegato, long? IdAllegatoCorrente, string NomeFileAllegato)
        {
            FormSoggettiNotificati Report = new FormSoggettiNotificati(SoggettiNotificati, TipologiaDiAllegato, _albero.Dati.IdPct, _albero.Dati.CodPratica, IdAllegatoCorrente, NomeFileAllegato);
            try
            {
                // The wizard stays disabled while the modal form is open and is re-enabled in
                // finally even if the form throws.
                _albero.Enabled = false;
                // The caller reads the count of the passed list after the form closes.
                Report.ShowDialog();
            }
            finally
            {
                _albero.Enabled = true;
            }
        }

        /// <summary>
        /// Aggiunge gli allegati nel database, e se la variabile AttestazioneConformità è valorizzata, la allega automaticamente.
        /// </summary>
        /// <param name="MostraPannelloSelezioneDocumenti"></param>
        /// <param name="AttestazioneConformità"></param>
        /// <param name="RicevutaNotificazione">Il FileInfo per la Ricevuta di Notificazione (se bisogna allegarle)</param>
        /// <param name="FileSceltiEsternamente">null di default, Tipologia e TipoFile sceltiFileInfo per i quali bisogna aggiungere gli allegati</param>
        /// <param name="IsIdRefXmlAllegato">Se TRUE all'allegato viene assegnato un nuovo IdRefXml</param>
        /// <returns></returns>
        public AllegatoBusta AggiungiAllegato(bool MostraPannelloSelezioneDocumenti, string CartellaDiPartenza, FileInfo AttestazioneConformità = null, FileInfo RicevutaNotificazione = null, List<FileInfo> FileSceltiEsternamente = null, bool IsIdRefXmlAllegato = false)
        {
            // Holds the last row saved in the loop, so with several files only the last one is
            // returned; null when nothing was saved.
            AllegatoBusta Allegato = null;

            // A new attestation replaces the old one without asking; any other attachment asks the
            // user first, and cancelling leaves everything unchanged.
            if (AttestazioneConformità != null) EliminaAttestazioneConformità();
            else if (!InvalidaConformitàSeNecessario()) return null;

            // One timestamp is shared by every file of this batch.
            DateTime DataInserimento = DateTime.Now;

            List<FileInfo> AllegatiScelti = new List<FileInfo>();
            List<string> DescrizioniAllegatiScelti = new List<string>();
            // Semplice is the default type unless a dialog or the attestation case changes it.
            TipologiaAllegato TipologiaScelta = TipologieAllegatiDoc.GetTipoAllegatoDefault().Tipo;
            TipoFileAllegato TipoFileScelto = TipoFileAllegato.NonSpecificato;

            //Controlli se ci sono parametri sceltiFileInfo
            if (AttestazioneConformità != null)
            {
                AllegatiScelti.Add(AttestazioneConformità);
            }
            else if (RicevutaNotificazione != null)
            {
                AllegatiScelti.Add(RicevutaNotificazione);
            }
            else if (FileSceltiEsternamente != null && FileSceltiEsternamente.Count > 0)
            {
                AllegatiScelti = FileSceltiEsternamente;
            }
            else
            {
                //Parametri non sceltiFileInfo, apro il popup per la scelta.
                List<OpenFileDialogFast.TipoFile> TipiConsentiti = new List<OpenFileDialogFast.TipoFile>() { OpenFileDialogFast.TipoFile.AllByDispositivo };
                bool IsSelezioneMultipla = true;
                string Titolo = IsSelezioneMultipla ? "Selezionare i file da allegare" : "Selezionare il file da allegare";
                string[] AllegatiSelezionati = new string[0];
                if (MostraPannelloSelezioneDocumenti)
                {
                    FormSelezioneDocumenti FormSel = FormSelezioneDocumenti.ShowDialogSceltaDocumenti(_albero.Dati.CodPratica, TipiConsentiti, IsSelezioneMultipla, Titolo, CartellaDiPartenza, Utilita.SezioneAgenda.Nessuna);
                    AllegatiSelezionati = FormSel.FileSelezionati;
                    DescrizioniAllegatiScelti = FormSel.DescrizioniAllegatiSelezionati;
                    // An empty selection returns without changes, although an attestation may
                    // already have been deleted by the step above.
                    if (AllegatiSelezionati.Length == 0) return null;
                    AllegatiScelti = Utilita.GetFileInfos(AllegatiSelezionati);
                }
                else
                {
                    OpenFileDialog Sfoglia = OpenFileDialogFast.Create(TipiConsentiti, IsSelezioneMultipla, Titolo, CartellaDiPartenza);
                    Utilita.SetPercorsoSfoglia(Sfoglia);
                    if (Sfoglia.ShowDialog() != DialogResult.OK) return null;
                    // Stores the folder the user browsed to, for the next dialog.
                    Utilita.UpdatePercorsoSfoglia(Sfoglia);
                    AllegatiScelti = Utilita.GetFileInfos(Sfoglia);
                }
            }

            //A prescindere voglio specificare la tipologia
            List<TipologieAllegatiDoc> TipologieAccettabili = new List<TipologieAllegatiDoc>();
            List<TipoFileAllegato> TipologieFileAccettabili = new List<TipoFileAllegato>();
            // The attestation always gets its own type and an unspecified file type; no dialog is
            // shown.
            if (AttestazioneConformità != null)
            {
                TipologiaScelta = TipologiaAllegato.AttestazioneConformità;
                TipoFileScelto = TipoFileAllegato.NonSpecificato;
            }
            else
            {
                FormTipoAllegatoBusta Report = null;
                // Notification flows offer only the two notification types and Semplice; the
                // preselected type depends on where the files came from.
                if (RicevutaNotificazione != null || VariabiliGlobali.CercaInDocumenti)
                {
                    TipologiaAllegato DefaultType = TipologiaAllegato.Semplice;
                    if (VariabiliGlobali.CercaInDocumenti)
                    {
                        DefaultType = TipologiaAllegato.NotificaConsegna;
                    }
                    else
                    {
                        // A receipt whose name contains "rdac", in any case, defaults to
                        // NotificaConsegna; any other name defaults to NotificaAccettazione.
                        DefaultType = RicevutaNotificazione.Name.ContainsIgnoreCase("rdac") ? TipologiaAllegato.NotificaConsegna : TipologiaAllegato.NotificaAccettazione;
                    }

                    TipologieAccettabili.Add(new TipologieAllegatiDoc(TipologiaAllegato.NotificaAccettazione, 0));
                    TipologieAccettabili.Add(new TipologieAllegatiDoc(TipologiaAllegato.NotificaConsegna, 0));
                    TipologieAccettabili.Add(new TipologieAllegatiDoc(TipologiaAllegato.Semplice, 0));
                    TipologieFileAccettabili = new List<TipoFileAllegato>(GetTipiFileAllegato());
                    Report = new FormTipoAllegatoBusta(TipologieAccettabili, TipologieFileAccettabili, new TipologieAllegatiDoc(DefaultType, 0));
                }
                else
                {
                    TipologieAccettabili = GetTipologieAllegatoAccettabili(false);
                    // Notification types are left out here because they are offered only in the
                    // notification flow above.
                    TipologieAccettabili.RemoveAll(TipoAll => TipoAll.Tipo == TipologiaAllegato.NotificaAccettazione || TipoAll.Tipo == TipologiaAllegato.NotificaConsegna);
                    // Files that get a new IdRefXml may only be of file type Altro.
                    if (IsIdRefXmlAllegato)
                        TipologieFileAccettabili = new List<TipoFileAllegato>() { TipoFileAllegato.Altro };
                    else
                        TipologieFileAccettabili = GetTipiFileAllegato();
                    // When every chosen file is .eml the dialog preselects OriginaleInformatico;
                    // the count check is needed because All returns true on an empty list.
                    if (AllegatiScelti.Count > 0 && SonoTuttiFileEml(AllegatiScelti))
                        Report = new FormTipoAllegatoBusta(TipologieAccettabili, TipologieFileAccettabili, TipoFileAllegato.OriginaleInformatico);
                    else
                        Report = new FormTipoAllegatoBusta(TipologieAccettabili, TipologieFileAccettabili);
                }

                // One type and one file type apply to every file of the batch.
                TipologiaScelta = Report.TipologiaAllegato.Tipo;
                TipoFileScelto = Report.TipoFile;
            }
            //Ciclo su tutti gli allegati e li aggiungo uno per volta
            for (int i = 0; i < AllegatiScelti.Count; i++)
            {
                FileInfo FileInfo = AllegatiScelti[i];
                // The attestation is always stored under the fixed conformity name, whatever the
                // chosen file is called.
                string FileName = AttestazioneConformità != null ? Comuni.defaultNameConformità : FileInfo.Name;
                string FileNamePulito = Utilita.GetValidFileNameXministero(FileName);
                // Strips the extension from the cleaned name by the original extension's length;
                // for example "doc.pdf" with extension ".pdf" gives "doc".
                string FileNamePulitoSenzaEstensione = FileNamePulito.Substring(0, FileNamePulito.Length - FileInfo.Extension.Length);
                //controllo dimensione file massima consentita
                if (FileInfo.Length > 22250000)
                {
                    MessageBox.Show("Impossibile allegare il file " + FileName + ": \n " + "La dimensione del file è troppo grande.", "Attenzione", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                //Controllo che il file non si chiami RicevutaTelematica...
                else if (string.Equals(FileNamePulitoSenzaEstensione, Comuni.defaultNameRicevutaTelematica, StringComparison.OrdinalIgnoreCase))
                {
                    if (FileNamePulito != FileName)
                    {
                        MessageBox.Show("Impossibile allegare il file " + FileName + ": \nIl nome del file contiene caratteri non ammessi che saranno sostituiti ma il nome che acquisirà è lo stesso usato per le ricevute telematiche, quindi non può essere usato per gli allegati generici", "Attenzione", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                    else
                    {
                        MessageBox.Show("Impossibile allegare il file " + FileName + ": \nIl nome del file é lo stesso usato per le ricevute telematiche, quindi non può essere usato per gli allegati generici", "Attenzione", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
                //Controllo che il file non si chiami AttestazioneConformità...
                else if (AttestazioneConformità != null && string.Equals(FileNamePulitoSenzaEstensione, Comuni.defaultNameConformità, StringComparison.OrdinalIgnoreCase))
                {
                    if (FileNamePulito != FileName)
                    {
                        MessageBox.Show("Impossibile allegare il file " + FileName + ": \nIl nome del file contiene caratteri non ammessi che saranno sostituiti ma il nome che acquisirà è lo stesso usato per l'attestazione di conformità, quindi non può essere usato per gli allegati generici", "Attenzione", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                    else
                    {
                        MessageBox.Show("Impossibile allegare il file " + FileName + ": \nIl nome del file é lo stesso usato per per l'attestazione di conformità, quindi non può essere usato per gli allegati generici", "Attenzione", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
                //Controllo se c'è già un file con lo stesso nome, oppure se il nome con le sostituzioni sarebbe uguale a un altro file.
                else if (GiaPresenteTraGliAllegati(FileNamePulitoSenzaEstensione + FileInfo.Extension))
                {
                    if (FileNamePulito != FileName)
                    {
                        MessageBox.Show("Impossibile allegare il file " + FileName + ": \nIl nome del file contiene caratteri non ammessi che saranno sostituiti ma il nome che acquisirà é identico a un allegato già presente. \nRinominare il file e riprovare", "Attenzione", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                    else
                    {
                        MessageBox.Show("Impossibile allegare il file " + FileName + ": \nIl nome del file é identico a un allegato già presente. Rinominare il file e riprovare", "Attenzione", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
                //Controllo se il nome file che avrà è uguale alla 'procura alle liti'
                else if (!string.IsNullOrEmpty(_txtProcuraLiti.Text) && FileNamePulito.Equals(Path.GetFileName(_txtProcuraLiti.Text), StringComparison.OrdinalIgnoreCase))
                {
                    if (FileNamePulito != FileName)
                    {
                        MessageBox.Show("Impossibile allegare il file " + FileName + ": \nIl nome del file contiene caratteri non ammessi che saranno sostituiti ma il nome che acquisirà é identico al file della procura alle liti, quindi non può essere usato per gli allegati generici", "Attenzione", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                    else
                    {
                        MessageBox.Show("Impossibile allegare il file " + FileName + ": \nIl nome del file é identico alla procura alle liti, quindi non può essere usato per gli allegati generici", "Attenzione", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
                else
                {
                    //FileName è uguale, controllo che non sia già stato inserito come allegato
                    if (FileNamePulito == FileName)
                    {
                        if (GiaPresenteTraGliAllegati(FileName))
                        {
                            MessageBox.Show("Impossibile allegare il file " + FileName + "\nTra gli allegati é già presente un file con lo stesso nome", "Attenzione", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            continue;
                        }
                    }
                    //Altrimenti il nome da sostituire mi darebbe un altro file già presente
                    else
                    {
                        if (GiaPresenteTraGliAllegati(FileNamePulito))
                        {
                            MessageBox.Show("Impossibile allegare il file " + FileName + ": \nIl nome del file contiene caratteri non ammessi che saranno sostituiti, ma tra gli allegati é già presente un file con lo stesso nome che acquisirà. ", "Attenzione", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            continue;
                        }
                    }
                    //OK, posso aggiungerlo !
                    //Se ho scelto dalla tipologia notifica faccio comparire un popup dove inserire i dati dei soggetti notificati.
                    List<SoggettoNotificato> SoggettiNotificati = null;
                    // Notification flows collect notified subjects; Semplice skips the dialog and
                    // so ends with an empty list.
                    if (RicevutaNotificazione != null || VariabiliGlobali.CercaInDocumenti)
                    {
                        SoggettiNotificati = new List<SoggettoNotificato>();
                        string NomeFileAllegato = FileNamePulitoSenzaEstensione + FileInfo.Extension;
                        if (TipologiaScelta != TipologiaAllegato.Semplice) ApriFormDialogSoggettiNotificati(SoggettiNotificati, TipologiaScelta, null, NomeFileAllegato);

                        // Too few subjects aborts the whole call: later files are not processed,
                        // the grid is not reloaded and CercaInDocumenti stays set.
                        if (SoggettiNotificati.Count < TipologiaScelta.GetNumeroMinimoSoggettiNotificati())
                        {
                            return null;
                        }
                    }
                    //Copio il file in locale, se necessario, restituisce il percorso nella posizione finale.
                    string FileCopiato = CopiaAllegatoInLocale(FileInfo, FileNamePulitoSenzaEstensione);
                    if (!string.IsNullOrEmpty(FileCopiato))
                    {
                        string IdRefXml = IsIdRefXmlAllegato ? IdAllegato.GeneraNuovoIdRefXml_ConControlloUnivocità(_albero) : "";
                        // Descriptions from the document picker are paired with the files by
                        // position; missing or blank entries become an empty description.
                        string Descrizione = DescrizioniAllegatiScelti.Count > i && !string.IsNullOrWhiteSpace(DescrizioniAllegatiScelti[i]) ? DescrizioniAllegatiScelti[i] : "";
                        // Only the attestation is stored as to be signed; other attachments start
                        // unsigned and are changed with the toolbar.
                        Allegato = SalvaAllegatoSuDb(new FileInfo(FileCopiato), TipologiaScelta, TipoFileScelto, AttestazioneConformità != null, DataInserimento, SoggettiNotificati, IdRefXml, Descrizione, true);
                    }
                }
            }
            // Cleared after the batch, so the next attachment starts in the normal flow.
            VariabiliGlobali.CercaInDocumenti = false;
            AggiornaListaAllegati(false);
            return Allegato;
        }

        private bool SonoTuttiFileEml(List<FileInfo> ListaFile)
        {
            // True when every file has the .eml extension, ignoring case.
            return ListaFile.All(filee => filee.Extension.EqualsIgnoreCase(".eml"));
        }

        /// <summary>
        /// Copia il file nella cartella dei documenti, restituisce il percorso del file finale, vuoto se l'operazione non è ben riuscita.
        /// </summary>
        /// <param name="FileDaCopiare"></param>
        /// <param name="NomeFilePulitoSenzaExt"></param>
        /// <returns></returns>
        private string CopiaAllegatoInLocale(FileInfo FileDaCopiare, string NomeFilePulitoSenzaExt)
        {
            // Destination is the envelope's attachment folder.
            string DirectoryDoveCopiarlo = _albero._pathCartellaAllegatiPCT;

            // A file already in the attachment folder is used in place: it is neither copied nor
            // renamed to the cleaned name.
            if (string.Equals(Path.GetDirectoryName(FileDaCopiare.FullName), DirectoryDoveCopiarlo, StringComparison.OrdinalIgnoreCase)) return FileDaCopiare.FullName;

            // Example: cleaned stem "atto" and source extension ".pdf" give "atto.pdf", which
            // CutFileNameIfTooLong may shorten to fit the folder path.
            string FileName = Utilita.CutFileNameIfTooLong(DirectoryDoveCopiarlo, NomeFilePulitoSenzaExt + FileDaCopiare.Extension);
            try
            {
                string FileDestinazioneFinale = System.IO.Path.Combine(DirectoryDoveCopiarlo, FileName);
                // Overwrites a file of the same name; the duplicate checks in AggiungiAllegato run
                // before this.
                System.IO.File.Copy(FileDaCopiare.FullName, FileDestinazioneFinale, true);
                return FileDestinazioneFinale;
            }
            catch (Exception ex)
            {
                GestioneErrori.WriteLogError(VarUtilities.LogType.PCT_Generici, ex, false);
                MessageBox.Show("Errore durante la copia in locale di un file. Dettaglio errore: \n" + ex.Message, "ERRORE", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                // Empty return tells the caller to skip the database insert for this file.
                return "";
            }
        }

        /// <summary>
        /// Verifica che non ci sia già un allegato con lo stesso nome file.
        /// </summary>
        /// <param name="FileName"></param>
        /// <returns></returns>
        private bool GiaPresenteTraGliAllegati(string FileName)
        {
            // Case-insensitive name match against the in-memory list, not against the files on
            // disk.
            AllegatoBusta AllTrovato = _albero.Dati.Allegati.Where(All => string.Equals(All.file.Name, FileName, StringComparison.InvariantCultureIgnoreCase)).FirstOrDefault();
            return AllTrovato != null;
        }

        private void EliminaAllegatiSelezionati()
        {
            // Nothing selected, or the user says No, leaves the list untouched.
            if (_FlvAllegati.SelectedObjects.Count == 0) return;
            if (MessageBox.Show("Confermare l'eliminazione degli allegati selezionati?\nL'operazione non è reversibile.", "Confermare eliminazione", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No) return;
            //Se ci sono allegati da includere nell'attestazione verrà eliminata !
            if (GetAttestazioneConformità() != null)
                foreach (AllegatoBusta All in _FlvAllegati.SelectedObjects)
                {
                    if (All.Conformità)
                    {
                        if (!InvalidaConformitàSeNecessario()) return;
                        break;
                    }
                }

            // Each row is removed from disk, database and memory in turn; a failure shows an error
            // for that row and the loop goes on.
            foreach (AllegatoBusta Allegato in _FlvAllegati.SelectedObjects)
            {
                EliminaAllegato(Allegato);
            }
            AggiornaListaAllegati(false);
            CheckValido();
        }

        private void RinominaAllegatoSelezionato()
        {
            // Same attestation check as the deletion path: renaming a file in the attestation
            // invalidates it.
            if (_FlvAllegati.SelectedObjects.Count == 0) return;

            //Se ci sono allegati da includere nell'attestazione verrà eliminata !
            if (GetAttestazioneConformità() != null)
                foreach (AllegatoBusta All in _FlvAllegati.SelectedObjects)
                {
                    if (All.Conformità)
                    {
                        if (!InvalidaConformitàSeNecessario()) return;
                        break;
                    }
                }

            frmRinominaAllegati form = null;
            string PercorsoFileEditato = "";

            //Refresh dell'elenco allegati: rimuovo quelli vecchi ed aggiundi quelli nuovi
            List<AllegatoBusta> AllegatiVecchi = PCTLib.DBUtils.GetAllegatiPctFromDb(_albero.Dati.IdPct, PercorsoFileEditato);

            foreach (AllegatoBusta Allegato in AllegatiVecchi)
            {
                AllegatoBusta AllegatoToRemove = _albero.Dati.Allegati.Where(All => All.IdRigaDb == Allegato.IdRigaDb).FirstOrDefault();
                if (AllegatoToRemove != null) _albero.Dati.Allegati.Remove(AllegatoToRemove);
            }

            foreach (PCTLib.AllegatoBusta Allegato in _FlvAllegati.SelectedObjects)
            {
                // The directory of the last renamed file is the one passed when the rows are read
                // back.
                PercorsoFileEditato = Allegato.file.DirectoryName;
                form = new frmRinominaAllegati(Allegato.file, _albero.Dati.IdPct.ToString());
                form.ShowDialog();
            }

            List<AllegatoBusta> AllegatiNuovi = PCTLib.DBUtils.GetAllegatiPctFromDb(_albero.Dati.IdPct, PercorsoFileEditato);

            foreach (AllegatoBusta Allegato in AllegatiNuovi)
            {
                _albero.Dati.Allegati.Add(Allegato);
            }

            AggiornaListaAllegati(false);
        }

            /// <summary>
            /// Controllo allegati
            /// </summary>
            public void CheckValido()
        {
            // The envelope is valid only when the size check succeeds, the main act path is set,
            // the NIR and procura rules hold and a signer is selected.
            if (IsPesoBustaValido())
            {
                bool isOkAtto = (this._txtAttoPrincipale.Text != "");
                bool isOkNir = false;
                // The execution-category introductory acts never require a NIR.
                if (_albero.documento != null && _albero.documento.categoria.sNome == "Introduttivi-siecic-esecuzioni")
                {
                    isOkNir = true;
                }
                else
                {
                    // Elsewhere the NIR is needed only when its category shows it, the panel is
                    // visible and it is not excluded; then a path must be set.
                    isOkNir = !isNirVisibile() || (!isNirActive() || !string.IsNullOrWhiteSpace(_txtNir.Text));
                }
                // The procura is needed only when it is not excluded.
                bool isOkPL = !isPLActive() || (_txtProcuraLiti.Text != "");
                _albero.setImbustamentoValido(isOkAtto && isOkNir && isOkPL && _cmbFirmatario.SelectedIndex > -1);
            }
            else
            {
                _albero.setImbustamentoValido(false);
            }
        }

        /// <summary>
        /// Estimates the envelope size and shows it; it returns false only when a
        /// FileNotFoundException is caught, and an oversize envelope is reported through the labels
        /// and CreaDepositiComplementari instead.
        /// </summary>
        private bool IsPesoBustaValido()
        {
            long TotaleBusta = 0;
            try
            {
                if (!string.IsNullOrEmpty(_txtAttoPrincipale.Text) && System.IO.File.Exists(_txtAttoPrincipale.Text))
                {
                    FileInfo InfoFile = new System.IO.FileInfo(_txtAttoPrincipale.Text);
                    if (InfoFile != null && InfoFile.Exists)
                    {
                        // Signed files are counted with a 50% allowance: for example a
                        // 4,000,000-byte act to be signed counts as 6,000,000 bytes, and integer
                        // division makes a 3-byte file count as 4.
                        if (_albero.Dati.FirmaAttoPrincipale == GuidaAdAlbero.TriStateBool.Sì)
                        {
                            //In realtà lui dovrebbe caricare il file .p7m che è generalmente 1.5 volte in più!
                            TotaleBusta += InfoFile.Length + (InfoFile.Length / (long)2);   //se firmo l'atto il file, una volta firmato aumenta del 50% circa
                        }
                        else
                        {
                            TotaleBusta += InfoFile.Length;
                        }
                    }
                }
                if (!string.IsNullOrEmpty(_txtProcuraLiti.Text) && System.IO.File.Exists(_txtProcuraLiti.Text))
                {
                    FileInfo InfoFile = new System.IO.FileInfo(_txtProcuraLiti.Text);
                    if (InfoFile != null && InfoFile.Exists)
                    {
                        //In realtà lui dovrebbe caricare il file .p7m che è generalmente 1.5 volte in più!
                        TotaleBusta += InfoFile.Length + (_albero.Dati.FirmaProcuraLiti ? InfoFile.Length / (long)2 : 0);   //se firmo l'atto il file, una volta firmato aumenta del 50% circa
                    }
                }
                if (!string.IsNullOrEmpty(_txtNir.Text) && System.IO.File.Exists(_txtNir.Text))
                {
                    FileInfo InfoFile = new System.IO.FileInfo(_txtNir.Text);
                    if (InfoFile != null && InfoFile.Exists)
                    {
                        //In realtà lui dovrebbe caricare il file .p7m che è generalmente 1.5 volte in più!
                        TotaleBusta += InfoFile.Length + (InfoFile.Length / (long)2);   //se firmo l'atto il file, una volta firmato aumenta del 50% circa
                    }
                }
                // Attachments get the allowance only when marked to be signed; rows whose file is
                // gone add nothing.
                foreach (AllegatoBusta AllBusta in _albero.Dati.Allegati)
                {
                    if (AllBusta.file != null && System.IO.File.Exists(AllBusta.file.FullName))
                    {
                        if (AllBusta.DaFirmare)
                        {
                            TotaleBusta += AllBusta.file.Length + (AllBusta.file.Length / (long)2);   //se firmo i file, una volta firmati aumentano del 50% circa
                        }
                        else
                        {
                            TotaleBusta += AllBusta.file.Length;
                        }
                    }
                }
            }
            catch (System.IO.FileNotFoundException FileNF)
            {
                MessageBox.Show("Impossibile calcolare la dimensione totale della busta: il file '" + FileNF.FileName + "' non è stato trovato.\nE' necessario rimuoverlo dall'atto e poi aggiungerlo nuovamente.", "Attenzione", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            // Converts the summed file sizes into the size the PEC envelope will have.
            TotaleBusta = Utilita.GetDimensioneRealeBustaPEC(TotaleBusta);

            //Aggiungo dimensione busta alla progress bar
            Utilita.AggiornaProgressBar(TotaleBusta, 30 * 1024 * 1024, _ProgressBarDimensioneBusta);
            //Aggiungo dimensione busta label
            bool isOk = (TotaleBusta <= 30 * 1024 * 1024); // Dimensione massima busta (PEC)
            // An oversize envelope sets CreaDepositiComplementari and shows both warning labels; a
            // later call below the limit clears and hides them again.
            VariabiliGlobali.CreaDepositiComplementari = !isOk;
            _lbDimensione.Visible = !isOk;
            _lbDimensione_2.Visible = _lbDimensione.Visible;
            return true;
        }

        private bool isNirVisibile()
        {
            // True when the tree, the document or its category is missing, or for the four listed
            // categories; any other category hides the NIR.
            return _albero == null || _albero.documento == null || _albero.documento.categoria == null || (_albero.documento.categoria.sNome == "Introduttivi" || _albero.documento.categoria.sNome == "Introduttivi-siecic-concorsuali" || _albero.documento.categoria.sNome == "Introduttivi-cassazione" || _albero.documento.categoria.sNome == "Parte-cassazione");
        }

        private bool isNirActive()
        {
            // Control.Visible reads false while any parent is hidden, so this is also false
            // whenever the whole control is not shown.
            return PnlNir.Visible && !_chkEscludiNIR.Checked;
        }

        private bool isPLActive()
        {
            return !_chkEscludiProcuraLiti.Checked;
        }

        #endregion

        #region Eventi

        private void _edAtto_TextChanged(object sender, EventArgs e)
        {
            // Only the colour changes here; completeness is checked by CheckValido.
            if (_txtAttoPrincipale.Text == "")
                _txtAttoPrincipale.BackColor = PCTLib.Comuni._sfondoInvalido;
            else
                _txtAttoPrincipale.BackColor = PCTLib.Comuni._sfondoValido;
        }

        #region ToolBar Procura Liti

        /// <summary>
        /// Evento Click per i pulsanti delle ToolBar per la procura alle liti
        /// </summary>
        private void _toolbarProcura_ButtonClick(object sender, ToolBarButtonClickEventArgs e)
        {
            // The procura toolbar has only the view button; choosing a procura goes through the
            // two search toolbars.
            if (e.Button == _btnViewProcura)
            {
                Comuni.ApriFileFromTextBox(this, _txtProcuraLiti);
            }
        }

        #endregion

        public void salvaNIR(string PercorsoNuovoFile)
        {
            // A blank path is ignored and leaves the current NIR in place.
            if (!string.IsNullOrWhiteSpace(PercorsoNuovoFile))
            {
                // A file from outside the attachment folder replaces the current NIR and is copied
                // in with a cleaned name; a failed copy leaves the text empty.
                if (System.IO.Path.GetDirectoryName(PercorsoNuovoFile) != _albero._pathCartellaAllegatiPCT)
                {
                    // eliminaNIR runs before the new path is set because it clears the text box
                    // and deletes the files at the default NIR paths.
                    eliminaNIR();
                    _txtNir.Text = salvaAllegato(PercorsoNuovoFile, _albero._pathCartellaAllegatiPCT);
                }
                else if (PercorsoNuovoFile.EndsWith("NIR_TEMP.pdf"))
                {
                    eliminaNIR();
                    string PathNuovo = Path.Combine(_albero._pathCartellaAllegatiPCT, "NIR.pdf");
                    if (File.Exists(PathNuovo)) Utilita.DeleteFile(PathNuovo, true, false, VarUtilities.LogType.PCT_Generici);
                    File.Move(PercorsoNuovoFile, PathNuovo);
                    _txtNir.Text = PathNuovo;
                }
                else
                {
                    // Any other file already in the folder is used as it is.
                    _txtNir.Text = PercorsoNuovoFile;
                }

                // The NIR is always stored as to be signed. A failed copy leaves no NIR to store.
                if (!string.IsNullOrEmpty(_txtNir.Text)) SalvaAllegatoSuDb(new FileInfo(_txtNir.Text), TipologiaAllegato.NotaIscrizioneRuolo, TipoFileAllegato.NonSpecificato, true, DateTime.Now, new List<SoggettoNotificato>(), "", "", true);
                CheckValido();
            }
        }

        public void RefreshContenuto()
        {
            // The act path is taken again only when the act tree has a root.
            if (_albero.documento.radice != null)
                this._txtAttoPrincipale.Text = _albero.attoPDF;
            CheckValido();          //per sicurezza agisco come se i dati sono aggiornati
            // Reloading the signer combo also stores the selected signer and rebuilds the
            // further-signers grid.
            CaricaComboFirmatario();
        }

        /// <summary>
        /// Forza un riaggiornamento dello stato dopo che il pannello precedente è stato utilizzato
        /// </summary>
        private void Imbustamento_VisibleChanged(object sender, EventArgs e)
        {
            // Runs when the control is shown and when it is hidden; the act data are regenerated
            // only when the tree holds elements.
            if (_albero.documento.radice != null && _albero.documento.radice._lista.Count > 0)
            {
                _albero.AggiornaDatiAttoXml();
                this._txtAttoPrincipale.Text = _albero.attoPDF;
            }
            AggiornaLayoutAttoPrincipale();
            // Saves the signers grid layout on every visibility change.
            LayoutListView.SaveLayout(LayoutListView.Liste.Pct_ImbustamentoFirmatari, _FlvFirmatari, IdColListFirmatari);
        }

        private void AggiornaLayoutAttoPrincipale()
        {
            // Further signers can be ticked only when the main act will be signed and the envelope
            // is editable.
            bool FirmareAtto = _albero.Dati.FirmaAttoPrincipale == GuidaAdAlbero.TriStateBool.Sì;
            _FlvFirmatari.Enabled = !_albero.Dati.ModalitàSolaLettura && FirmareAtto;
            // The warning about the unsigned act is hidden in NIR mode.
            LblAvvisoFirmaAtto.Visible = !_albero._editorAtto.IsModalitaNir() && !FirmareAtto;
        }

        public TipoNIR GetTipologiaNir()
        {
            TipoNIR TipoNIR;
            // The name checks ignore case and run in order, so a name containing both words gives
            // CITAZIONE.
            if (_albero.documento.name.ContainsIgnoreCase("citazione"))
            {
                TipoNIR = TipoNIR.CITAZIONE;
            }
            else if (_albero.documento.name.ContainsIgnoreCase("ricorso"))
            {
                TipoNIR = TipoNIR.RICORSO;
            }
            else if (_albero.documento.categoria.sNome == "Introduttivi-siecic-esecuzioni")
            {
                Elemento ElOggettoAtto = _albero.documento.radice.getElementoRec("Oggetto", false, false);
                // In the execution category one specific Oggetto value gives CITAZIONE; any other
                // or missing value gives PIGNORAMENTO.
                if (ElOggettoAtto != null && !string.IsNullOrWhiteSpace(ElOggettoAtto.sValore) && ElOggettoAtto.sValore == "510002")
                {
                    TipoNIR = TipoNIR.CITAZIONE;
                }
                else
                {
                    TipoNIR = TipoNIR.PIGNORAMENTO;
                }
            }
            else
            {
                // Other documents ask the user, preset with the option stored for this envelope,
                // and store the answer as its short value.
                TipoNIR = DatabaseConnector.getOpzioneNIR(_albero.Dati.IdPct.ToString());
                PopupNir pop = new PopupNir(TipoNIR);
                pop.ShowDialog();
                TipoNIR = pop.TipoAtto;
                DatabaseConnector.EseguiQuery("UPDATE PCT SET OpzioneNIR = " + ((short)TipoNIR).ToString() + " WHERE IDPCT = " + _albero.Dati.IdPct.ToString());
            }

            return TipoNIR;
        }
        #region ToolBar NIR

        private void _toolbarNIR_ButtonClick(object sender, ToolBarButtonClickEventArgs e)
        {
            // Generating needs a NIR type; NESSUNA stops here before the generator opens.
            if (e.Button == _btnGeneraNir)
            {
                TipoNIR TipoNIR = GetTipologiaNir();

                if (TipoNIR == TipoNIR.NESSUNA) return;

                GeneratoreNIR popup = new GeneratoreNIR(_albero, TipoNIR);
                popup.ShowDialog();

                if (popup.DialogResult == System.Windows.Forms.DialogResult.OK)
                {
                    // The current NIR file, its .p7m and the temporary RTF are deleted before the
                    // generated PDF is saved.
                    eliminaNIR(_txtNir.Text);
                    salvaNIR(popup.GetPathOutputFilePDF());
                    CheckValido();
                }
            }
            else if (e.Button == _btnScegliNir)
            {
                // The NIR picker accepts only PDF and RTF files, and only the first selected path
                // is used.
                List<OpenFileDialogFast.TipoFile> TipiConsentiti = new List<OpenFileDialogFast.TipoFile>() { OpenFileDialogFast.TipoFile.Pdf, OpenFileDialogFast.TipoFile.Rtf };
                string[] SelezioneUtente = FormSelezioneDocumenti.ConsentiSceltaDocumenti(_albero.Dati.CodPratica, TipiConsentiti, false, "Seleziona la NIR", Comuni.GetFolderDocumentiPratica(_albero.Dati.CodPratica), Utilita.SezioneAgenda.Nessuna);
                if (SelezioneUtente.Length > 0)
                {
                    salvaNIR(SelezioneUtente[0]);
                    CheckValido();
                }
            }
            else if (e.Button == _btnVediNIR)
            {
                Comuni.ApriFileFromTextBox(this, this._txtNir);
            }
        }
        #endregion ToolBar NIR

        /// <summary>
        /// Evento cambiamento del campo (D)ProcuraLiti
        /// </summary>
        private void _edProcuraLiti_TextChanged(object sender, EventArgs e)
        {
            // Emptying the path while the procura is active removes the procura row and its files.
            if (_txtProcuraLiti.Text == "" && isPLActive()) eliminaProcuraAlleLiti();

            AggiornaValiditàProcuraLiti();
            CheckValido();
        }

        private void _edNIR_TextChanged(object sender, EventArgs e)
        {
            // Only an emptied path triggers CheckValido; a new path is checked by the code that
            // sets it.
            if (_txtNir.Text == "")
            {
                CheckValido();
            }
            AggiornaValiditàNir();
        }
        #endregion

        private void Imbustamento_Load(object sender, EventArgs e)
        {
            // Exclusion flag stored for this envelope; in read-only mode a missing NIR row also
            // counts as excluded.
            bool EscludiCheck = DatabaseConnector.getFlagEscludiNir(_albero.Dati.IdPct.ToString());
            if (_albero.Dati.ModalitàSolaLettura && !EscludiCheck)
            {
                EscludiCheck = !_albero.Dati.Allegati.Any(All => All.Tipologia == TipologiaAllegato.NotaIscrizioneRuolo);
            }
            // When this changes the check state it raises _chkEscludiNIR_CheckedChanged, which in
            // edit mode deletes any NIR and stores the flag again.
            _chkEscludiNIR.Checked = EscludiCheck;
            CheckValido();
            GestisciAbilitazioneNIR();

            bool EscludiCheckProcura = DatabaseConnector.getFlagEscludiProcuraLiti(_albero.Dati.IdPct.ToString());
            if (_albero.Dati.ModalitàSolaLettura && !EscludiCheckProcura)
            {
                // In read-only mode an empty or missing procura is shown as excluded.
                EscludiCheckProcura = _txtProcuraLiti.Text == "" || !getProcuraLiti().Exists;
            }
            _chkEscludiProcuraLiti.Checked = EscludiCheckProcura;
            // Sets the procura signing radios from Dati without writing the value back.
            CaricaProcuraDaFirmareDalDb();

            CaricaComboMittente();
            // Order matters: the grid must be filled before the attestation box and the read-only
            // settings, which look at its rows and columns.
            AggiornaListaAllegati(true);                    //True alla fine del caricamento per ripristinare l'eventuale ordinamento salvato
            AggiornaLayoutConformità();
            ImpostaModalitaVisualizzazione();
            // In NIR mode the act itself is the NIR, so the NIR controls are hidden and the act
            // label takes the NIR caption.
            if (_albero._editorAtto.IsModalitaNir())
            {
                _lblNir.Visible = false;
                _toolbarNIR.Visible = false;
                _lblAtto.Text = _lblNir.Text;
                _txtNir.Visible = false;
            }
            // Warns about attachments flagged as altered; the result is not used here.
            AllegatiAlterati();
            // Runs after ImpostaModalitaVisualizzazione, so the signers grid ends up enabled only
            // when the act will also be signed.
            AggiornaLayoutAttoPrincipale();
            AggiornaEnableControlliProcuraLiti();
        }

        public void CaricaElencoAllegati_FromVecchiaGestione()
        {
            //ATTENZIONE : METODO SULLA CARTELLA CHE NON TIENE CONTO DEL SERVER, MA USATO X LE VECCHIE GESTIONI !!!
            _FlvAllegati.ClearObjects();
            // Memory and grid are emptied first; the rows written below are not added to memory.
            _albero.Dati.Allegati.Clear();
            // Read before any insert, so the NIR and procura rows written by this import do not
            // count.
            bool gia_allegati = AllegatiPresentiNelDb();

            DateTime DataInserimentoQuPer = DateTime.Now;
            //Ora leggo la lista allegati e li aggiungo ai campi opportuni
            try
            {
                string strPathFileElencoAllegati = System.IO.Path.Combine(_albero._pathCartellaPCT, PCTLib.Comuni.defaultNameListaFileAllegati);
                if (!System.IO.File.Exists(strPathFileElencoAllegati)) return;
                string[] arrListaFile = System.IO.File.ReadAllLines(strPathFileElencoAllegati);
                foreach (string ListaFile in arrListaFile)
                {
                    //Leggo ogni elemento del file
                    string[] CampiAllegato = ListaFile.Split(new string[] { " _ " }, StringSplitOptions.None);
                    string TipoFile = CampiAllegato[0];
                    // Other types and blank lines are skipped before field 1 is read; a non-blank
                    // line of one of these types without the separator throws, and the catch stops
                    // the import.
                    if (TipoFile != "NIR" && TipoFile != "Procura Alle Liti" && TipoFile != "All") continue;
                    string FileNameOld = CampiAllegato[1];

                    // Only the file name is kept; the file is looked up in the current attachment
                    // folder and skipped if absent there.
                    string strFileName = Path.GetFileName(FileNameOld);
                    string strFileFullPath = System.IO.Path.Combine(_albero._pathCartellaAllegatiPCT, strFileName);

                    if (System.IO.File.Exists(strFileFullPath))
                    {
                        switch (TipoFile)
                        {
                            case "NIR":
                                SalvaAllegatoSuDb(new FileInfo(strFileFullPath), TipologiaAllegato.NotaIscrizioneRuolo, TipoFileAllegato.NonSpecificato, true, DataInserimentoQuPer, null, "", "", false);
                                break;

                            case "Procura Alle Liti":
                                SalvaAllegatoSuDb(new FileInfo(strFileFullPath), TipologiaAllegato.ProcuraLiti, TipoFileAllegato.NonSpecificato, true, DataInserimentoQuPer, null, "", "", false);
                                break;

                            case "All":
                                // Generic attachments are imported only when the database had no
                                // attachment rows for this envelope.
                                if (gia_allegati) break;    //Se allegh sono già presenti nel database non li ricarico
                                bool ToSign = CampiAllegato.Length > 2 ? CampiAllegato[2].Trim() == "Y" : false;
                                SalvaAllegatoSuDb(new FileInfo(strFileFullPath), TipologiaAllegato.Semplice, TipoFileAllegato.NonSpecificato, ToSign, DataInserimentoQuPer, null, "", "", false);
                                break;
                        }
                    }
                }
                // The list file is deleted after a full pass, so the import runs once.
                Utilita.DeleteFile(strPathFileElencoAllegati, false, false, VarUtilities.LogType.PCT_Generici);

                CaricaNirAndProcuraLiti();
            }
            catch (Exception ex)
            {
                Utilities.GestioneErrori.WriteLogError(Utilities.VarUtilities.LogType.PCT_Generici, ex, false);
                // Errors are only logged, except in debug mode where they are shown and rethrown.
                if (Utilita.IsDebugMode())
                {
                    MessageBox.Show("Errore per programmatori: eccezione durante la lettura degli allegati");
                    throw;
                }
            }
        }

        private AllegatoBusta GetProcuraFromElencoAllegati()
        {
            // First procura row in memory; later ones are ignored.
            return _albero.Dati.Allegati.Where(all => all.Tipologia == TipologiaAllegato.ProcuraLiti).FirstOrDefault();
        }

        private AllegatoBusta GetNirFromElencoAllegati()
        {
            // First NIR row in memory; later ones are ignored.
            return _albero.Dati.Allegati.Where(all => all.Tipologia == TipologiaAllegato.NotaIscrizioneRuolo).FirstOrDefault();
        }

        /// <summary>
        /// Dalla lista degli allegati sceglie quello con tipologia 'Nota di ISCRIZIONE A RUOLO' e 'Procura alle liti'
        /// E li valorizza nelle rispettive TextBox
        /// </summary>
        internal void CaricaNirAndProcuraLiti()
        {
            #region NIR
            // The NIR path is shown only when its file exists and the category shows the NIR.
            AllegatoBusta NIRAllegato = GetNirFromElencoAllegati();
            if (NIRAllegato != null && System.IO.File.Exists(NIRAllegato.file.FullName))
                _txtNir.Text = (isNirVisibile()) ? NIRAllegato.file.FullName : "";
            else
                _txtNir.Text = "";
            #endregion NIR

            #region Procura Liti
            AllegatoBusta PLAllegato = _albero.Dati.Allegati.Where(all => all.Tipologia == TipologiaAllegato.ProcuraLiti).FirstOrDefault();

            if (PLAllegato != null && System.IO.File.Exists(PLAllegato.file.FullName))
            {
                // The procura path is shown only when its file exists and the procura is not
                // excluded; setting an empty text while active removes the procura row through the
                // TextChanged handler.
                _txtProcuraLiti.Text = isPLActive() ? PLAllegato.file.FullName : "";
            }
            else
            {
                _txtProcuraLiti.Text = "";
            }
            #endregion Procura Liti
        }

        private void CaricaProcuraDaFirmareDalDb()
        {
            // Handlers are detached so that loading the stored value does not call
            // UpdateFirmaProcuraLiti and write it back.
            RbFirmaProcura_NO.CheckedChanged -= this.RbFirmaProcura_SI_NO_CheckedChanged;
            RbFirmaProcura_SI.CheckedChanged -= this.RbFirmaProcura_SI_NO_CheckedChanged;

            if (_albero.Dati.FirmaProcuraLiti)
                RbFirmaProcura_SI.Checked = true;
            else
                RbFirmaProcura_NO.Checked = true;

            RbFirmaProcura_NO.CheckedChanged += this.RbFirmaProcura_SI_NO_CheckedChanged;
            RbFirmaProcura_SI.CheckedChanged += this.RbFirmaProcura_SI_NO_CheckedChanged;
        }

        public void GestisciAbilitazioneNIR()
        {
            bool isVisibile = isNirVisibile();
            // Under the newer rules the whole NIR panel is shown or hidden; under the older ones
            // the controls stay visible and are only enabled or disabled.
            if (_albero.Dati.ValiditàRegole.Dalla333compresaInPoi)
            {
                PnlNir.Visible = isNirVisibile();
            }
            else
            {
                if (isVisibile)
                {
                    _toolbarNIR.Enabled = true;
                    _txtNir.Enabled = true;
                    // Called directly to refresh validity with the current path.
                    _edNIR_TextChanged(null, null);
                    _lblNir.Enabled = true;
                }
                else
                {
                    // Categories without a NIR are forced to excluded; this raises the exclusion
                    // handler, which deletes any NIR in edit mode.
                    _chkEscludiNIR.Checked = true;
                    _chkEscludiNIR.Enabled = false;
                    _toolbarNIR.Enabled = false;
                    _txtNir.Enabled = false;
                    _txtNir.Text = "";
                    _lblNir.Enabled = false;
                }
            }
            AggiornaValiditàNir();
        }

        /// <summary>
        /// Copia il file nella cartella indicata, con il nome ripulito dai caratteri non ammessi
        /// </summary>
        /// <param name="FileDaCopiare">Il percorso del file da copiare</param>
        /// <param name="DirectoryDoveCopiarlo">La cartella di destinazione</param>
        /// <returns>Il Percorso del file aggiunto come allegato</returns>
        private string salvaAllegato(string FileDaCopiare, string DirectoryDoveCopiarlo)
        {
            // The name is cleaned and then shortened before the copy.
            string FilePuliti = Utilita.GetValidFileNameXministero(System.IO.Path.GetFileName(FileDaCopiare));
            FilePuliti = Utilita.CutFileNameIfTooLong(System.IO.Path.GetDirectoryName(FileDaCopiare), FilePuliti);
            if (System.IO.File.Exists(FileDaCopiare))
            {
                try
                {
                    System.IO.FileInfo infoFileSorgente = new System.IO.FileInfo(FileDaCopiare);
                    string pathDestinazione = System.IO.Path.Combine(DirectoryDoveCopiarlo, FilePuliti);
                    // Paths longer than 255 characters are refused with a message and an empty
                    // result.
                    if (pathDestinazione.Length > 255)
                    {
                        MessageBox.Show("Attenzione, la lunghezza del nome del file " + FilePuliti + " è eccessiva. Impossibile utilizzarlo.", "ATTENZIONE",
                            MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                    else
                    {
                        // Overwrites a file of the same name in the destination.
                        infoFileSorgente.CopyTo(pathDestinazione, true);
                        return pathDestinazione;
                    }
                }
                catch (Exception ex)
                {
                    GestioneErrori.WriteLogError(VarUtilities.LogType.PCT_Generici, ex, false);
                    MessageBox.Show("Errore durante la copia in locale di un file. Dettaglio errore: \n" + ex.Message, "ERRORE", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                }
            }
            // Empty means nothing was copied: missing source, over-long path or copy error.
            return "";
        }

        private void AggiornaValiditàProcuraLiti()
        {
            // Invalid only when the path is blank and the procura is not excluded.
            _txtProcuraLiti.BackColor = (string.IsNullOrWhiteSpace(_txtProcuraLiti.Text) && isPLActive()) ? PCTLib.Comuni._sfondoInvalido : PCTLib.Comuni._sfondoValido;
        }

        private void AggiornaValiditàNir()
        {
            // Invalid only when the path is blank, the category shows the NIR and the NIR is
            // active.
            _txtNir.BackColor = (string.IsNullOrWhiteSpace(_txtNir.Text) && isNirVisibile() && isNirActive()) ? PCTLib.Comuni._sfondoInvalido : PCTLib.Comuni._sfondoValido;
        }

        private void _chkEscludiProcuraLiti_CheckedChanged(object sender, EventArgs e)
        {
            // Ticking the box deletes the current procura, its files and its row; unticking
            // restores nothing.
            if (_chkEscludiProcuraLiti.Checked) eliminaProcuraAlleLiti();

            AggiornaValiditàProcuraLiti();
            AggiornaEnableControlliProcuraLiti();

            // bool.ToString puts True or False into the SQL text; read-only envelopes are not
            // updated.
            if (!_albero.Dati.ModalitàSolaLettura)
                DatabaseConnector.EseguiQuery("UPDATE PCT SET ProcuraLitiEsclusa = " + _chkEscludiProcuraLiti.Checked.ToString()
                    + " WHERE IDPCT = " + _albero.Dati.IdPct.ToString());

            CheckValido();
        }


        private void AggiornaEnableControlliProcuraLiti()
        {
            // Every procura control follows the exclusion box; the signing radios also stay
            // disabled in read-only mode.
            _txtProcuraLiti.Enabled = !_chkEscludiProcuraLiti.Checked;
            _toolbarProcura.Enabled = !_chkEscludiProcuraLiti.Checked;
            _lblProcuraLiti.Enabled = !_chkEscludiProcuraLiti.Checked;
            toolBarCercaProcuraNeiDocumenti.Enabled = !_chkEscludiProcuraLiti.Checked;
            toolBarCercaProcuraNelleNotificazioni.Enabled = !_chkEscludiProcuraLiti.Checked;
            RbFirmaProcura_SI.Enabled = !_albero.Dati.ModalitàSolaLettura && !_chkEscludiProcuraLiti.Checked;
            RbFirmaProcura_NO.Enabled = RbFirmaProcura_SI.Enabled;
        }

        /// <summary>
        /// Elimina l'eventuale attestazione di conformità se presente
        /// </summary>
        private void EliminaAttestazioneConformità()
        {
            // Removes the attestation's files and row, then rechecks validity and the attestation
            // box; with no attestation nothing happens.
            PCTLib.AllegatoBusta AttestazioneConformità = GetAttestazioneConformità();
            if (AttestazioneConformità != null)
            {
                EliminaAllegato(AttestazioneConformità);
                CheckValido();
                AggiornaLayoutConformità();
            }
        }

        /// <summary>
        /// Annulla il percorso del file che si desiderava aggiungere come procura alle liti, e lo elimina dalla cartella se presente
        /// </summary>
        private void eliminaProcuraAlleLiti()
        {
            // Read-only envelopes keep their files.
            if (_albero.Dati.ModalitàSolaLettura) return;

            AllegatoBusta PLAllegato = GetProcuraFromElencoAllegati();

            if (PLAllegato != null)
                EliminaAllegato(PLAllegato);

            // Deletes the file at the current path and its signed copy with the .p7m suffix.
            if (System.IO.File.Exists(_txtProcuraLiti.Text))
                Utilities.Utilita.DeleteFile(_txtProcuraLiti.Text, false, false, VarUtilities.LogType.PCT_Generici);

            string PathProcuraFirmata = _txtProcuraLiti.Text + ".p7m";
            if (System.IO.File.Exists(PathProcuraFirmata))
                Utilities.Utilita.DeleteFile(PathProcuraFirmata, false, false, VarUtilities.LogType.PCT_Generici);

            // Clearing the text raises _edProcuraLiti_TextChanged, which recolours the box.
            _txtProcuraLiti.Text = "";

            CheckValido();
        }

        /// <summary>
        /// Annulla il percorso del file che si desiderava aggiungere come NIR, e lo elimina dalla cartella se presente
        /// </summary>
        public void eliminaNIR(string PercorsoPdfNir = "")
        {
            // Read-only envelopes keep their files.
            if (_albero.Dati.ModalitàSolaLettura) return;

            AllegatoBusta NIRAllegato = GetNirFromElencoAllegati();

            if (NIRAllegato != null)
                EliminaAllegato(NIRAllegato);

            // Without an explicit path the default NIR.pdf and NIR.pdf.p7m in the attachments
            // subfolder are deleted; with one, that file and its .p7m are.
            string strPathNirPdf = PercorsoPdfNir == "" ? System.IO.Path.Combine(_albero._pathCartellaPCT, "allegati\\NIR.pdf") : PercorsoPdfNir;
            // The temporary RTF is always deleted.
            string strPathNirRtf = Path.Combine(_albero._pathCartellaPCT, "allegati", "NIR_TEMP.rtf");
            string strPathNirPdfFirmata = PercorsoPdfNir == "" ? System.IO.Path.Combine(_albero._pathCartellaPCT, "allegati\\NIR.pdf.p7m") : PercorsoPdfNir + ".p7m";

            if (System.IO.File.Exists(strPathNirRtf))
                Utilities.Utilita.DeleteFile(strPathNirRtf, true, false, VarUtilities.LogType.PCT_Generici);
            if (System.IO.File.Exists(strPathNirPdfFirmata))
                Utilities.Utilita.DeleteFile(strPathNirPdfFirmata, false, false, VarUtilities.LogType.PCT_Generici);
            if (System.IO.File.Exists(strPathNirPdf))
                Utilities.Utilita.DeleteFile(strPathNirPdf, true, false, VarUtilities.LogType.PCT_Generici);
            // Clearing the text raises _edNIR_TextChanged, which recolours the box.
            _txtNir.Text = "";

            CheckValido();
        }


        #region Gestione ComboBox Mittente, Firmatario ed Altri Firmatari

        private void AggiornaMittenteSelezionato()
        {
            //Il mittente è l'avvocato con cui si accede e convalida la busta, può essere diverso dell'avvocato scelto nella combo Firmatario
            _albero.Dati.CodUtenteMittente = this._cmbMittente.Items.Count == 0 ? null : new long?((this._cmbMittente.SelectedItem as Utilities.Avvocato).CodUtente);
            try
            {
                string Query = "UPDATE PCT SET CodUtenteMittente = @CodUtenteMittente WHERE IdPct = " + _albero.Dati.IdPct.ToString();
                // A missing sender is stored as DBNull; database errors are only logged and the
                // in-memory value is kept.
                List<OleDbParameter> Parametri = new List<OleDbParameter>(1) { new OleDbParameter("CodUtenteMittente", _albero.Dati.CodUtenteMittente.HasValue ? (object)_albero.Dati.CodUtenteMittente.Value : DBNull.Value) };
                DatabaseConnector.EseguiQuery(Query, Parametri);
            }
            catch (Exception e)
            {
                GestioneErrori.WriteLogError(VarUtilities.LogType.PCT_Database, e, false);
            }
        }

        private void AggiornaFirmatarioSelezionato()
        {
            //Il firmatario può essere solo un avvocato, che avrà il codice fiscale valorizzato
            _albero.Dati.CodFiscFirmatario = this._cmbFirmatario.Items.Count == 0 ? "" : (this._cmbFirmatario.SelectedItem as Utilities.Avvocato).CodiceFiscale;
            try
            {
                string Query = "UPDATE PCT SET CodFiscaleFirmatario = @CodFiscaleFirmatario WHERE IdPct = " + _albero.Dati.IdPct.ToString();
                // Database errors are only logged and the in-memory value is kept.
                List<OleDbParameter> Parametri = new List<OleDbParameter>(1) { new OleDbParameter("CodFiscaleFirmatario", _albero.Dati.CodFiscFirmatario ?? "") };
                DatabaseConnector.EseguiQuery(Query, Parametri);
            }
            catch (Exception e)
            {
                GestioneErrori.WriteLogError(VarUtilities.LogType.PCT_Database, e, false);
            }
        }

        private void _cmbMittente_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Each user change of sender is stored at once.
            AggiornaMittenteSelezionato();
        }

        private void _cmbFirmatario_SelectedIndexChanged(object sender, EventArgs e)
        {
            //Se cambio il firmatario principale elimino l'attestazione se presente
            string CFPrecedente = _albero.Dati.CodFiscFirmatario;
            string CFNuovo = (this._cmbFirmatario.SelectedItem as Utilities.Avvocato).CodiceFiscale;
            if (!string.IsNullOrEmpty(CFPrecedente) && !CFPrecedente.Equals(CFNuovo, StringComparison.OrdinalIgnoreCase))
            {
                EliminaAttestazioneIfPresentePreviaAvviso();
            }

            AggiornaFirmatarioSelezionato();
            // After a signer change the sender follows the signer when possible, and the
            // further-signers grid is rebuilt without the new signer.
            ScegliAvvMittente(false);
            AggiornaListaAltriFirmatari();
        }

        /// <summary>
        /// Mostra il messaggio di avviso all'utente prima di eliminare l'attestazione di conformità
        /// </summary>
        private void EliminaAttestazioneIfPresentePreviaAvviso()
        {
            // Only informs the user; there is no way to keep the attestation.
            if (GetAttestazioneConformità() != null)
            {
                MessageBox.Show("AVVISO: L'attestazione di conformità attualmente presente verrà invalidata.", "AVVISO", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                EliminaAttestazioneConformità();
            }
        }
        #endregion Gestione ComboBox Mittente, Firmatario ed Altri Firmatari

        #region ListView eventi

        private void _listviewAllegati_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (_FlvAllegati.SelectedObjects.Count == 1)
            {
                ApriAllegatoSelezionato();
            }
        }

        #endregion ListView eventi

        #region Gestione del database locale

        /// <summary>
        /// Inserisce l'allegato nel database locale e restituisce l'allegato letto dal database, null in caso di errore.
        /// </summary>
        /// <param name="Allegato"></param>
        /// <param name="Tipologia"></param>
        /// <param name="TipoFile"></param>
        /// <param name="DaFirmare"></param>
        /// <param name="DataInserimento"></param>
        /// <param name="SoggettiNotificati"></param>
        /// <param name="IdRefXml"></param>
        /// <param name="DescrizioneAllegato"></param>
        /// <param name="AggiornaListaAllegatiInMemoria">Se TRUE l'allegato viene aggiunto anche all'elenco in memoria</param>
        /// <returns></returns>
        private AllegatoBusta SalvaAllegatoSuDb(System.IO.FileInfo Allegato, PCTLib.TipologiaAllegato Tipologia, PCTLib.TipoFileAllegato TipoFile, bool DaFirmare, DateTime DataInserimento, List<SoggettoNotificato> SoggettiNotificati, string IdRefXml, string DescrizioneAllegato, bool AggiornaListaAllegatiInMemoria)
        {
            try
            {
                // OleDb binds parameters by position, so the list below must keep the same order
                // as the placeholders in this query.
                string QueryInsert = "INSERT INTO PctAllegati (IdPct, Tipologia, NomeFile, Dimensione, DaFirmare, DataInserimento, TipoFile, ImprontaMD5, ImprontaSha256, IdRefXml, Descrizione) " +
                    " VALUES (@IdPct, @Tipologia, @NomeFile, @Dimensione, @DaFirmare, @DataInserimento, @TipoFile, @ImprontaMD5, @ImprontaSha256, @IdRefXml, @Descrizione)";

                List<OleDbParameter> ListaParametri = new List<OleDbParameter>(10);
                ListaParametri.Add(new OleDbParameter("IdPct", _albero.Dati.IdPct));
                                                                                                    ListaParametri.Add(new OleDbParameter("Tipologia", (short)Tipologia));
                ListaParametri.Add(new OleDbParameter("NomeFile", Allegato.Name));
                ListaParametri.Add(new OleDbParameter("Dimensione", Allegato.Length));
                ListaParametri.Add(new OleDbParameter("DaFirmare", DaFirmare));
                // Milliseconds are removed from the insertion time.
                ListaParametri.Add(new OleDbParameter("DataInserimento", Utilities.DbUtils.GetDateWithoutMilliseconds(DataInserimento)));
                ListaParametri.Add(new OleDbParameter("TipoFile", (short)TipoFile));
                // MD5 and SHA-256 fingerprints of the file are stored with the row.
                ListaParametri.Add(new OleDbParameter("ImprontaMD5", Utilita.GetHashFile_MD5(Allegato.FullName)));
                ListaParametri.Add(new OleDbParameter("ImprontaSha256", Utilita.GetHashFile_Sha256(Allegato.FullName)));
                ListaParametri.Add(new OleDbParameter("IdRefXml", IdRefXml));
                ListaParametri.Add(new OleDbParameter("Descrizione", DescrizioneAllegato));
                int IdNuovoAllegato = DatabaseConnector.EseguiQueryReturnId(QueryInsert, ListaParametri);

                if (IdNuovoAllegato > 0)
                {
                    // Subjects are written only after the row exists, because they reference its
                    // id.
                    SoggettoNotificato.InsertIntoDB(SoggettiNotificati, IdNuovoAllegato, _albero.Dati.IdPct);

                    // The row is read back from the database, so the returned object carries the
                    // stored values and id.
                    AllegatoBusta AllegatoBusta = DBUtils.GetAllegato(IdNuovoAllegato, _albero._pathCartellaAllegatiPCT);
                    if (AggiornaListaAllegatiInMemoria && AllegatoBusta != null)
                    {
                        _albero.Dati.Allegati.Add(AllegatoBusta);
                    }

                    return AllegatoBusta;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Errore durante l'inserimento nel database del seguente allegato:\n" + Allegato.Name + "\nDettaglio errore: " + ex.Message, "ERRORE", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                // On failure the file itself is deleted, so a copy without a row is not left in
                // the folder.
                Utilita.DeleteFile(Allegato, false, false, VarUtilities.LogType.PCT_Generici);
            }
            return null;
        }

        /// <summary>
        /// Avverte l'utente se i dati sono stati alterati al di fuori del programma.
        /// Questa funzione viene chiamata dall'evento on Load, cioè prima che le modifiche siano effettivamente possibili dall'utente.
        /// Ma in ogni caso meglio controllare se sono stati alterati in data già nota.
        /// </summary>
        /// <returns></returns>
        private bool AllegatiAlterati()
        {
            List<AllegatoBusta> AllegatiInGriglia = _albero.GetAllegatiVisibiliInGriglia();
            // Only rows visible in the grid are checked.
            bool CiSonoAlterati = AllegatiInGriglia.Any(All => All.Alterato);
            if (CiSonoAlterati)
            {
                // The message mentions missing files only when at least one of the flagged files
                // is gone.
                bool QualcunoNonEsistePiu = AllegatiInGriglia.Any(All => !All.file.Exists);

                MessageBox.Show("E' stato rilevato che l'impronta di uno o più allegati non corrisponde con quella del file attualmente allegato.\n" +
                    "Vi è stata un alterazione al di fuori di Agenda" + (QualcunoNonEsistePiu ? ", oppure i files non sono più fisicamente presenti sul disco" : "") +
                    ". \n\nGli allegati in questione verranno evidenziati in giallo.", "ATTENZIONE", MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
            return CiSonoAlterati;
        }

        /// <summary>
        /// Rimuove l'allegato dal database locale e fisicamente.
        /// Se il database è già stato aggiornato ma il file non è più presente non viene considerata una condizione di fallimento.
        /// </summary>
        /// <param name="Allegato"></param>
        /// <returns></returns>
        public bool EliminaAllegato(PCTLib.AllegatoBusta Allegato)
        {
            try
            {
                // A file that cannot be deleted returns false and leaves the rows untouched; a
                // file already gone is not a failure.
                if (Allegato.file != null && File.Exists(Allegato.file.FullName) && !Utilita.DeleteFile(Allegato.file, true, false, VarUtilities.LogType.PCT_Generici))
                {
                    return false;
                }
                //Elimino file .p7m se esiste
                if (Allegato.fileFirmato != null && File.Exists(Allegato.fileFirmato.FullName))
                {
                    Utilita.DeleteFile(Allegato.fileFirmato, true, false, VarUtilities.LogType.PCT_Generici);
                }
                // Subjects are deleted before the attachment row they reference.
                List<string> ListaQuery = new List<string>
                    {
                        "DELETE FROM PctSoggettoNotificato WHERE IdAllegatoPCT = " + Allegato.IdRigaDb.ToString(),
                        "DELETE FROM PctAllegati WHERE Id = " + Allegato.IdRigaDb.ToString()
                    };
                DbUtils.EseguiQueryMultiple(VariabiliGlobali.strPathDatabaseAgenda, ListaQuery, null);

                //Anche in memoria lo rimuovo, così non devo re-interrogare il database
                AllegatoBusta AllegatoInMemoria = _albero.Dati.Allegati.Where(All => All.IdRigaDb == Allegato.IdRigaDb).FirstOrDefault();
                if (AllegatoInMemoria != null) _albero.Dati.Allegati.Remove(AllegatoInMemoria);

                return true;
            }
            catch (Exception ex)
            {
                MessageBox.Show("Errore durante l'eliminazione del seguente allegato:\n" + Allegato.file.Name + "\nDettaglio errore: " + ex.Message, "ERRORE", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                return false;
            }
        }

        /// <summary>
        /// Imposta i FileInfo selezionati come da firmare oppure da non firmare, aggiorna il database.
        /// </summary>
        /// <param name="DaFirmare"></param>
        private void SetDaFirmareAllegatiSelezionati(bool DaFirmare)
        {
            if (this._FlvAllegati.SelectedObjects.Count == 0) return;

            // Example: selected rows with ids 4 and 9 give "WHERE Id IN (4,9)".
            string[] arrSelezione = new string[_FlvAllegati.SelectedObjects.Count];
            for (int i = 0; i < _FlvAllegati.SelectedObjects.Count; i++)
            {
                // In-memory rows are updated too, so the size check sees the new flags before the
                // grid is reloaded.
                arrSelezione[i] = (_FlvAllegati.SelectedObjects[i] as AllegatoBusta).IdRigaDb.ToString();
                (_FlvAllegati.SelectedObjects[i] as AllegatoBusta).DaFirmare = DaFirmare;
            }

            string IdSelezionati = string.Join(",", arrSelezione);
            string Query = "UPDATE PCTAllegati SET DaFirmare = " + DaFirmare.ToString() + " WHERE Id IN (" + IdSelezionati + ")";
            DatabaseConnector.EseguiQuery(Query);

            AggiornaListaAllegati(false);
        }

        /// <summary>
        /// Restituisce TRUE se non ci sono stati problemi nell'esecuzione della query
        /// </summary>
        /// <param name="IdAllegato"></param>
        /// <param name="FlagConformità"></param>
        /// <returns></returns>
        private bool AggiornaConformitàAllegato(long IdAllegato, bool FlagConformità)
        {
            // True only when exactly one row was updated.
            string Query = "UPDATE PCTAllegati SET AddToConformità = " + FlagConformità.ToString() + " WHERE Id = " + IdAllegato.ToString();
            return DatabaseConnector.EseguiQuery(Query) == 1;
        }

        /// <summary>
        /// Restituisce TRUE se non ci sono stati problemi nell'esecuzione della query
        /// </summary>
        /// <param name="IdAllegato"></param>
        /// <param name="NuovaTipologia"></param>
        /// <returns></returns>
        private bool AggiornaTipologiaAllegato(long IdAllegato, TipologiaAllegato NuovaTipologia)
        {
            // The type is stored as its short value; true only when exactly one row was updated.
            string Query = "UPDATE PCTAllegati SET Tipologia = " + (short)NuovaTipologia + " WHERE Id = " + IdAllegato.ToString();
            return DatabaseConnector.EseguiQuery(Query) == 1;
        }

        /// <summary>
        /// Restituisce TRUE se non ci sono stati problemi nell'esecuzione della query
        /// </summary>
        /// <param name="IdAllegato"></param>
        /// <param name="NuovoTipo"></param>
        /// <returns></returns>
        private bool AggiornaTipoFileAllegato(long IdAllegato, TipoFileAllegato NuovoTipo)
        {
            // The file type is stored as its short value; true only when exactly one row was
            // updated.
            string Query = "UPDATE PCTAllegati SET TipoFile = " + (short)NuovoTipo + " WHERE Id = " + IdAllegato.ToString();
            return DatabaseConnector.EseguiQuery(Query) == 1;
        }

        /// <summary>
        /// Restituisce TRUE se sono presenti allegati nel database
        /// </summary>
        /// <returns></returns>
        private bool AllegatiPresentiNelDb()
        {
            // Reads at most one row; only its presence matters.
            DataTable AllegatiNelDb = DatabaseConnector.RiempiDataTable("SELECT TOP 1 Id FROM PctAllegati WHERE IdPct = " + _albero.Dati.IdPct.ToString());
            return AllegatiNelDb.Rows.Count > 0;
        }

        #endregion Gestione del database locale

        private void _FlvAllegati_KeyDown(object sender, KeyEventArgs e)
        {
            // Delete asks to remove the selected rows, and Enter opens the selected file.
            if (e.KeyCode == Keys.Delete)
                EliminaAllegatiSelezionati();
            else if (e.KeyCode == Keys.Return)
                ApriAllegatoSelezionato();
        }

        private void _FlvAllegati_CellEditStarting(object sender, CellEditEventArgs e)
        {
            // The type column is edited through a dropdown built for each edit.
            if (e.Column == this.ColAllegatiTipologia)
            {
                TipologiaAllegato CurrentVal = (e.RowObject as AllegatoBusta).Tipologia;
                // Notification rows keep their type: their subjects depend on it.
                if (CurrentVal == TipologiaAllegato.NotificaAccettazione || CurrentVal == TipologiaAllegato.NotificaConsegna)
                {
                    e.Cancel = true;
                    return;
                }

                ComboBox cmb = new ComboBox();
                cmb.Bounds = e.CellBounds;
                cmb.Font = (sender as FastObjectListView).Font;
                cmb.DropDownStyle = ComboBoxStyle.DropDownList;

                // Hooked before preselection; that first event finds the type unchanged and writes
                // nothing.
                cmb.SelectedIndexChanged += CmbTipologiaAllegato_SelectedIndexChanged;

                List<TipologieAllegatiDoc> TipoAllAccettabili = GetTipologieAllegatoAccettabili(false);
                foreach (TipologieAllegatiDoc Tipol in TipoAllAccettabili)
                {
                    cmb.Items.Add(new BrightIdeasSoftware.ComboBoxItem(Tipol, Tipol.Tipo.GetNomeTipo()));
                }
                // A current type not in the offered list leaves the dropdown without a selection.
                for (int i = 0; i < cmb.Items.Count; i++)
                {
                    if (((TipologieAllegatiDoc)(cmb.Items[i] as ComboBoxItem).Key).Tipo == (TipologiaAllegato)e.Value)
                    {
                        cmb.SelectedItem = cmb.Items[i];
                        break;
                    }
                }

                e.Control = cmb;
            }
            else if (e.Column == this.ColAllegatiTipoFile)
            {
                // The file type dropdown offers the five entries of GetTipiFileAllegato.
                ComboBox cmb = new ComboBox();
                cmb.Bounds = e.CellBounds;
                cmb.Font = (sender as FastObjectListView).Font;
                cmb.DropDownStyle = ComboBoxStyle.DropDownList;

                cmb.SelectedIndexChanged += CmbTipoFileAllegato_SelectedIndexChanged;

                foreach (TipoFileAllegato TipoFileAll in GetTipiFileAllegato())
                {
                    cmb.Items.Add(new BrightIdeasSoftware.ComboBoxItem(TipoFileAll, TipoFileAll.ToText()));
                }
                for (int i = 0; i < cmb.Items.Count; i++)
                {
                    if ((TipoFileAllegato)(cmb.Items[i] as ComboBoxItem).Key == (TipoFileAllegato)e.Value)
                    {
                        cmb.SelectedItem = cmb.Items[i];
                        break;
                    }
                }

                e.Control = cmb;
            }
        }

        private void CmbTipologiaAllegato_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Writes to the database as soon as the dropdown changes, applying the new type to the
            // grid's selected row.
            if (_FlvAllegati.SelectedObject == null) return;

            AllegatoBusta SelectedAllegato = _FlvAllegati.SelectedObject as AllegatoBusta;
            TipologieAllegatiDoc NuovaTipologia = (TipologieAllegatiDoc)((sender as ComboBox).SelectedItem as BrightIdeasSoftware.ComboBoxItem).Key;
            TipologiaAllegato TipologiaSelezioneAttuale = SelectedAllegato.Tipologia;
            if (NuovaTipologia.Tipo != TipologiaSelezioneAttuale)
            {
                AggiornaTipologiaAllegato(SelectedAllegato.IdRigaDb, NuovaTipologia.Tipo);
                AggiornaListaAllegati(false);
            }
        }

        private void CmbTipoFileAllegato_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Writes to the database as soon as the dropdown changes, applying it to the grid's
            // selected row.
            if (_FlvAllegati.SelectedObject == null) return;

            AllegatoBusta SelectedAllegato = _FlvAllegati.SelectedObject as AllegatoBusta;
            TipoFileAllegato NuovaTipologia = (TipoFileAllegato)((sender as ComboBox).SelectedItem as BrightIdeasSoftware.ComboBoxItem).Key;
            TipoFileAllegato TipologiaSelezioneAttuale = SelectedAllegato.TipoFile;

            // Altro is refused for rows in the attestation, matching the check in
            // _FlvAllegati_ItemCheck.
            if (NuovaTipologia == TipoFileAllegato.Altro && SelectedAllegato.Conformità)
            {
                MessageBox.Show("AVVISO: Non è possibile impostare la tipologia 'Altro' a un allegato da includere nell'attestazione di conformità.", "AVVISO", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            else if (NuovaTipologia != TipologiaSelezioneAttuale)
            {
                AggiornaTipoFileAllegato(SelectedAllegato.IdRigaDb, NuovaTipologia);
                AggiornaListaAllegati(false);
                // Changing the file type of a row in the attestation deletes the attestation after
                // a notice.
                if (SelectedAllegato.Conformità) EliminaAttestazioneIfPresentePreviaAvviso();
            }
        }

        private void _FlvAllegati_CellEditFinishing(object sender, CellEditEventArgs e)
        {
            // A cancelled edit changes nothing.
            if (e.Cancel) return;
            if (e.Column == this.ColAllegatiTipologia)
            {
                // NewValue carries the chosen value back to the list view as the cell's new value.
                if ((e.Control as ComboBox).SelectedItem != null)
                    e.NewValue = ((TipologieAllegatiDoc)((e.Control as ComboBox).SelectedItem as BrightIdeasSoftware.ComboBoxItem).Key).Tipo;
            }
            else if (e.Column == this.ColAllegatiTipoFile)
            {
                if ((e.Control as ComboBox).SelectedItem != null)
                {
                    TipoFileAllegato Val = (TipoFileAllegato)((e.Control as ComboBox).SelectedItem as BrightIdeasSoftware.ComboBoxItem).Key;
                    // Same Altro rule as the dropdown handler: the edit is cancelled and the old
                    // value stays.
                    if ((e.RowObject as AllegatoBusta).Conformità && Val == TipoFileAllegato.Altro)
                    {
                        e.Cancel = true;
                        return;
                    }
                    e.NewValue = Val;
                }
            }
            else if (e.Column == this.ColAllegatiDescrizione)
            {
                AllegatoBusta Allegato = e.RowObject as AllegatoBusta;
                string ValInizialeDesc = Allegato.Descrizione;
                string NuovoValoreDesc = e.NewValue.ToString();
                // The description is stored only when it changed, and a change on an attestation
                // row deletes the attestation.
                if (ValInizialeDesc != NuovoValoreDesc)
                {
                    Allegato.SetDescrizione(NuovoValoreDesc);
                    if (Allegato.Conformità) EliminaAttestazioneIfPresentePreviaAvviso();
                }
            }
        }

        private void _toolbarAtto_ButtonClick(object sender, ToolBarButtonClickEventArgs e)
        {
            if (e.Button == _btApriAttoPrincipale)
            {
                Comuni.ApriFileFromTextBox(this, _txtAttoPrincipale);
            }
        }

        private List<TipoFileAllegato> GetTipiFileAllegato()
        {
            // The list order is the order shown in the dropdowns and the type dialog.
            return new List<TipoFileAllegato>()
            {
                TipoFileAllegato.CopiaInformatica,
                TipoFileAllegato.OriginaleInformatico,
                TipoFileAllegato.NonSpecificato,
                TipoFileAllegato.DuplicatoInformatico,
                TipoFileAllegato.Altro
            };
        }

        internal List<TipologieAllegatiDoc> GetTipologieAllegatoAccettabili(bool StoControllandoGliAllegatiObbligatori = false)
        {
            List<TipologieAllegatiDoc> TipoDisponibili = new List<TipologieAllegatiDoc>();

            // Semplice is always offered; the other types depend on the category, the document and
            // the role.
            TipoDisponibili.Add(TipologieAllegatiDoc.GetTipoAllegatoDefault());

            if (_albero.documento.categoria.sNome == "Introduttivi-siecic-esecuzioni")
            {
                TipoDisponibili.Add(new TipologieAllegatiDoc(TipologiaAllegato.Pignoramento, 0));
                TipoDisponibili.Add(new TipologieAllegatiDoc(TipologiaAllegato.ProcessoVerbale, 0));
                TipoDisponibili.Add(new TipologieAllegatiDoc(TipologiaAllegato.AttoCitazione, 0));
                TipoDisponibili.Add(new TipologieAllegatiDoc(TipologiaAllegato.Precetto, 0));
                TipoDisponibili.Add(new TipologieAllegatiDoc(TipologiaAllegato.TitoloEsecutivo, 0));
                TipoDisponibili.Add(new TipologieAllegatiDoc(TipologiaAllegato.TrascrizionePignoramento, 0));
                // For this document the Oggetto value marks three types as required by setting
                // their minimum to 1.
                if (_albero.documento.name == "IscrizioneRuoloPignoramento")
                {
                    Elemento ElOggetto = _albero.documento.radice.getElementoRec("Oggetto", false, false);
                    if (ElOggetto != null && !string.IsNullOrWhiteSpace(ElOggetto.sValore))
                    {
                        //Se è presente l'oggetto della causa, devo rendere obbligatorio l'inserimento di quel file
                        List<TipologiaAllegato> TipoObbligatori = new List<TipologiaAllegato>(3);
                        if (ElOggetto.sValore == "510001")  //Opposizione a precetto
                        {
                            TipoObbligatori.Add(TipologiaAllegato.AttoCitazione);
                            TipoObbligatori.Add(TipologiaAllegato.TitoloEsecutivo);
                            TipoObbligatori.Add(TipologiaAllegato.Precetto);
                        }
                        else if (ElOggetto.sValore == "510002") //Opposizione a esecuzione
                        {
                            TipoObbligatori.Add(TipologiaAllegato.Pignoramento);
                            TipoObbligatori.Add(TipologiaAllegato.TitoloEsecutivo);
                            TipoObbligatori.Add(TipologiaAllegato.Precetto);
                        }
                        else if (ElOggetto.sValore == "610001") //Opposizione a sfratto
                        {
                            TipoObbligatori.Add(TipologiaAllegato.ProcessoVerbale);
                            TipoObbligatori.Add(TipologiaAllegato.TitoloEsecutivo);
                            TipoObbligatori.Add(TipologiaAllegato.Precetto);
                        }
                        foreach (TipologieAllegatiDoc Tipol in TipoDisponibili)
                        {
                            if (TipoObbligatori.Contains(Tipol.Tipo))
                            {
                                Tipol.MinQuantità = 1;
                            }
                        }
                    }
                }
            }

            // The voluntary jurisdiction role adds its nine specific types.
            if (Ruolo.IsRuoloVolontariaGiurisdizione(_albero))
            {
                TipoDisponibili.Add(new TipologieAllegatiDoc(TipologiaAllegato.OrdinanzaInizioTSO, 0));
                TipoDisponibili.Add(new TipologieAllegatiDoc(TipologiaAllegato.CertificatoMedicoRichiedente, 0));
                TipoDisponibili.Add(new TipologieAllegatiDoc(TipologiaAllegato.CertificatoMedicoConvalidante, 0));
                TipoDisponibili.Add(new TipologieAllegatiDoc(TipologiaAllegato.AccettazionePaziente, 0));
                TipoDisponibili.Add(new TipologieAllegatiDoc(TipologiaAllegato.RichiestaProrogaAUSL, 0));
                TipoDisponibili.Add(new TipologieAllegatiDoc(TipologiaAllegato.RichiestaRevocaAUSL, 0));
                TipoDisponibili.Add(new TipologieAllegatiDoc(TipologiaAllegato.ComunicazioneAUSL, 0));
                TipoDisponibili.Add(new TipologieAllegatiDoc(TipologiaAllegato.AttoVeicolato, 0));
                TipoDisponibili.Add(new TipologieAllegatiDoc(TipologiaAllegato.DelegaSportelloProssimita, 0));
            }

            // The notification types are included only when checking required attachments, since
            // users may not pick them by hand.
            if (StoControllandoGliAllegatiObbligatori)
            {
                TipoDisponibili.Add(new TipologieAllegatiDoc(TipologiaAllegato.NotificaAccettazione, 0));
                TipoDisponibili.Add(new TipologieAllegatiDoc(TipologiaAllegato.NotificaConsegna, 0));
                TipoDisponibili.Add(new TipologieAllegatiDoc(TipologiaAllegato.Semplice, 0));
            }

            // Sorted by display name, so the dropdown order does not follow the order of addition.
            return TipoDisponibili.OrderBy(Tipol => Tipol.Tipo.GetNomeTipo()).ToList();
        }

        private void _FlvAllegati_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (_FlvAllegati.SelectedObjects.Count == 1)
            {
                ApriAllegatoSelezionato();
            }
        }

        private void ImpostaModalitaVisualizzazione()
        {
            // Read-only mode disables every editing control; the view buttons stay usable.
            _chkEscludiProcuraLiti.Enabled = !_albero.Dati.ModalitàSolaLettura;
            _chkEscludiNIR.Enabled = !_albero.Dati.ModalitàSolaLettura;
            BtnCercaProcuraDocumenti.Enabled = !_albero.Dati.ModalitàSolaLettura;
            BtnCercaProcuraNotificazioni.Enabled = !_albero.Dati.ModalitàSolaLettura;
            _btnGeneraNir.Enabled = !_albero.Dati.ModalitàSolaLettura;
            _btnScegliNir.Enabled = !_albero.Dati.ModalitàSolaLettura;
            foreach (ToolBarButton Button in _toolbarAllegati.Buttons)
            {
                if (Button != _btnViewAllegato) Button.Enabled = !_albero.Dati.ModalitàSolaLettura;
            }
            _btnGeneraConformità.Enabled = !_albero.Dati.ModalitàSolaLettura;
            _btnScegliConformità.Enabled = !_albero.Dati.ModalitàSolaLettura;
            ColAllegatiConformità.HeaderCheckBox = !_albero.Dati.ModalitàSolaLettura;
            _FlvAllegati.CheckBoxes = !_albero.Dati.ModalitàSolaLettura;
            // A column is editable only when it offers more than one choice.
            ColAllegatiTipologia.IsEditable = !_albero.Dati.ModalitàSolaLettura && GetTipologieAllegatoAccettabili(false).Count > 1;
            ColAllegatiTipoFile.IsEditable = !_albero.Dati.ModalitàSolaLettura && GetTipiFileAllegato().Count > 1;
            _cmbRuolo.Enabled = !_albero.Dati.ModalitàSolaLettura;
            _cmbFirmatario.Enabled = !_albero.Dati.ModalitàSolaLettura;
            _cmbMittente.Enabled = !_albero.Dati.ModalitàSolaLettura;
            // AggiornaLayoutAttoPrincipale may turn this off again when the act will not be
            // signed.
            _FlvFirmatari.Enabled = !_albero.Dati.ModalitàSolaLettura;
        }

        private void _toolbarConformità_ButtonClick(object sender, ToolBarButtonClickEventArgs e)
        {
            if (e.Button == _btnGeneraConformità)
            {
                // All checks must pass before the generator opens, with a message for each
                // failure.
                if (!PossoGenerareConformità(true)) return;
                GeneratoreConformitàPCT popup = new GeneratoreConformitàPCT(_albero.Dati.CodPratica, _albero.Dati.Allegati, (_cmbFirmatario.SelectedItem as Avvocato));
                if (popup.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    // The old attestation is removed first; AggiungiAllegato then stores the
                    // generated file under the fixed conformity name.
                    EliminaAttestazioneConformità();
                    AggiungiAllegato(false, Comuni.GetFolderDocumentiPratica(_albero.Dati.CodPratica), new System.IO.FileInfo(popup.PathFileGenerato));
                    AggiornaLayoutConformità();
                }
            }
            else if (e.Button == _btnVediConformità)
            {
                Comuni.ApriFileFromTextBox(this, this._txtConformità);
            }
            else if (e.Button == _btnScegliConformità)
            {
                List<OpenFileDialogFast.TipoFile> TipiConsentiti = new List<OpenFileDialogFast.TipoFile>() { OpenFileDialogFast.TipoFile.Pdf };
                string[] SelezioneUtente = FormSelezioneDocumenti.ConsentiSceltaDocumenti(_albero.Dati.CodPratica, TipiConsentiti, false, "Seleziona l'attestazione di conformità", Comuni.GetFolderDocumentiPratica(_albero.Dati.CodPratica), Utilita.SezioneAgenda.Nessuna);
                if (SelezioneUtente.Length > 0)
                {
                    // A chosen PDF becomes the attestation through the same path as a generated
                    // one.
                    AggiungiAllegato(false, Comuni.GetFolderDocumentiPratica(_albero.Dati.CodPratica), AttestazioneConformità: Utilita.GetFileInfos(SelezioneUtente).FirstOrDefault());
                    AggiornaLayoutConformità();
                    CheckValido();
                }
            }
        }

        internal AllegatoBusta GetAttestazioneConformità()
        {
            // First attestation row in memory, or null.
            return _albero.Dati.Allegati.Where(All => All.Tipologia == TipologiaAllegato.AttestazioneConformità).FirstOrDefault();
        }

        private void AggiornaLayoutConformità()
        {
            AllegatoBusta AttestazioneConformità = GetAttestazioneConformità();
            // The box is shown invalid when some row is flagged for the attestation and none
            // exists yet.
            if (DevoCreareAttestazioneConformità() && AttestazioneConformità == null)
            {
                _txtConformità.BackColor = Comuni._sfondoInvalido;
            }
            else
            {
                _txtConformità.BackColor = Comuni._sfondoValido;
            }
            if (AttestazioneConformità != null)
            {
                _txtConformità.Text = AttestazioneConformità.file.FullName;
            }
            else
            {
                _txtConformità.Text = "";
            }
        }

        private bool DevoCreareAttestazioneConformità()
        {
            // True when any grid row is flagged for the attestation.
            foreach (AllegatoBusta Allegato in _FlvAllegati.Objects)
            {
                if (Allegato.Conformità) return true;
            }
            return false;
        }

        private bool TipiFileAllegatiOk(bool lanciaPopupAvvisi)
        {
            // The first row with an unspecified file type fails the check.
            foreach (AllegatoBusta Allegato in _FlvAllegati.Objects)
            {
                if (Allegato.TipoFile == TipoFileAllegato.NonSpecificato)
                {
                    if (lanciaPopupAvvisi)
                        MessageBox.Show("E' necessario specificare il '" + ColAllegatiTipoFile.Text + "' per tutti gli allegati presenti nell'elenco", "Attenzione", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Se lanciaPopupAvvisi = false, non lancia messaggi all'utente, restituisce solo il valore di ritorno.
        /// </summary>
        /// <param name="lanciaPopupAvvisi"></param>
        /// <returns></returns>
        private bool PossoGenerareConformità(bool lanciaPopupAvvisi)
        {
            // Checks run in order and the first failure returns: a ticked row, a file type on
            // every row, at least one flagged row not of type Altro, a description on every
            // flagged row.
            if (_FlvAllegati.CheckedObjects.Count == 0)
            {
                if (lanciaPopupAvvisi)
                    MessageBox.Show("E' necessario mettere il segno di spunta ad almeno un allegato." +
                        "\nSolo gli allegati scelti saranno inseriti nell'attestazione di conformità.", "Attenzione", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            if (!TipiFileAllegatiOk(lanciaPopupAvvisi))
            {
                return false;
            }

            //Il metodo che crea l'attestazione è messo in modo tale che gli allegati che hanno la proprietà AddToConform. = true vengono
            //Aggiunti nell'attestazione, quindi va bene questo metodo per controllare se tutti gli allegati sono l'attestazione
            bool TutteImpostateComeAltro = true;
            // Any flagged row with a type other than Altro is enough to pass.
            foreach (AllegatoBusta Allegato in _FlvAllegati.Objects)
            {
                if (Allegato.Conformità && Allegato.TipoFile != TipoFileAllegato.Altro)
                {
                    TutteImpostateComeAltro = false;
                    break;
                }
            }
            if (TutteImpostateComeAltro)
            {
                if (lanciaPopupAvvisi)
                    MessageBox.Show("Non è possibile generare l'attestazione di conformità:" +
                        "\nE' stato impostato a tutti gli allegati che verranno aggiunti all'attestazione il tipo '" + TipoFileAllegato.Altro.ToText() + "'." +
                        "\nSpecificare una tipo di file diverso.", "Attenzione", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }

            // This check reads the in-memory list rather than the grid.
            if (_albero.Dati.Allegati.Any(all => all.Conformità && string.IsNullOrWhiteSpace(all.Descrizione)))
            {
                MessageBox.Show("Per poter generare l'Attestazione di Conformità occorre inserire la Descrizione per tutti i file da trasmettere contrassegnati con l'opzione 'Aggiungi all'attestazione di conformità'.",
                    "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Restituisce TRUE se procedo con l'imbustamento, FALSE se c'è qualcosa di mancante.
        /// </summary>
        /// <returns></returns>
        internal bool PossoImbustare()
        {
            //Controllo atto principale
            if (!_albero._controlloRadice.valido)
            {
                MessageBox.Show("Alcune sezioni di questo atto non sono state compilate." +
                    "\nSono evidenziate in rosso, sul lato sinistro dell'editor.",
                    "Attenzione", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            if (!TuttiGliAvvocatiHannoDomicilioOrIndirizzo())
            {
                MessageBox.Show("Non è possibile procedere all'imbustamento:" +
                        "\nE' necessario inserire il domicilio o l'indirizzo di tutti gli AVVOCATI inseriti.",
                        "Attenzione", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }

            // Altered files show their own warning and block the envelope.
            if (AllegatiAlterati()) return false;

            //Controllo tipo file
            if (!TipiFileAllegatiOk(true)) return false;

            //Controllo se ci sono allegati da includere nell'attestazione senza che essa sia stata ancora creata
            if (DevoCreareAttestazioneConformità() && GetAttestazioneConformità() == null)
            {
                MessageBox.Show("Generare l'attestazione di conformità prima di proseguire", "Attenzione", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            return true;
        }

        private bool TuttiGliAvvocatiHannoDomicilioOrIndirizzo()
        {
            // && binds tighter than ||: the check applies to the prefallimentare document in the
            // insolvency category, or to any document in the Parte-siecic-esecuzioni category.
            if (_albero.documento.categoria.sNome == "Introduttivi-siecic-concorsuali"
                && _albero.documento.name.EqualsIgnoreCase("IscrizioneRuoloPrefallimentare")
                || (_albero.documento.categoria.sNome == "Parte-siecic-esecuzioni"))
            {
                Elemento ElSoggetti = _albero.documento.radice.getElementoRec("Soggetti", false, false);
                if (ElSoggetti != null)
                {
                    // Each subject with a fiscal code needs a domicile or an address; subjects
                    // without one are skipped.
                    foreach (Elemento ElSogg in ElSoggetti.lista)
                    {
                        string CFSogg = ElSogg.getElemento("codiceFiscale", false).sValore;
                        if (!string.IsNullOrEmpty(CFSogg))
                        {
                            if (!DomicilioOrIndirizzoValorizzati(ElSogg)) return false;
                        }
                    }
                }
                else
                {
                    // Without a Soggetti element only the single Avvocato element is checked.
                    Elemento ElAvvocato = _albero.documento.radice.getElementoRec("Avvocato", false, false);
                    if (ElAvvocato != null)
                    {
                        string CFSogg = ElAvvocato.getElemento("codiceFiscale", false).sValore;
                        if (!string.IsNullOrEmpty(CFSogg))
                        {
                            if (!DomicilioOrIndirizzoValorizzati(ElAvvocato)) return false;
                        }
                    }
                }

                return true;
            }

            return true;
        }

        /// <summary>
        /// Restituisce TRUE se o il Domicilio o l'indirizzo di PEC sono presenti.
        /// </summary>
        /// <param name="Avvocato"></param>
        /// <returns></returns>
        private bool DomicilioOrIndirizzoValorizzati(Elemento Avvocato)
        {
            // An element counts only when its state is USATO.
            Elemento Domicilio = Avvocato.getElemento("Domicilio", true);
            if (Domicilio != null && Domicilio.nStato == Elemento.Stato.USATO)
            {
                return true;
            }
            Elemento IndirizzoPEC = Avvocato.getElemento("Indirizzo", true);
            if (IndirizzoPEC != null && IndirizzoPEC.nStato == Elemento.Stato.USATO)
            {
                return true;
            }
            return false;
        }

        private void _FlvAllegati_FormatCell(object sender, FormatCellEventArgs e)
        {
            //Questo è per il BackColor della griglia quando gli allegati sono stati alterati
            if (e.Model == null) return;
            if ((e.Model as AllegatoBusta).Alterato)
            {
                e.SubItem.BackColor = System.Drawing.Color.Yellow;
            }
            else if (e.ColumnIndex == this.ColAllegatiTipoFile.Index)
            {
                if ((e.Model as AllegatoBusta).TipoFile == TipoFileAllegato.NonSpecificato)
                    e.SubItem.BackColor = System.Drawing.Color.Orange;
                else e.SubItem.BackColor = System.Drawing.SystemColors.Window;
            }
            else if (e.ColumnIndex == this.ColAllegatiDescrizione.Index)
            {
                if (string.IsNullOrEmpty((e.Model as AllegatoBusta).Descrizione))
                    e.SubItem.BackColor = System.Drawing.Color.Orange;
                else e.SubItem.BackColor = System.Drawing.SystemColors.Window;
            }
        }

        private void _FlvAllegati_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            // Ticking or unticking a row first deletes the attestation after a notice, then stores
            // the row's flag.
            EliminaAttestazioneIfPresentePreviaAvviso();
            AllegatoBusta SelectedAllegato = (AllegatoBusta)(e.Item as OLVListItem).RowObject;
            AggiornaConformitàAllegato(SelectedAllegato.IdRigaDb, e.Item.Checked);
            AggiornaLayoutConformità();
        }

        private void _FlvAllegati_CellToolTipShowing(object sender, ToolTipShowingEventArgs e)
        {
            AllegatoBusta Allegato = (e.Model as AllegatoBusta);
            // Rows with notified subjects show them in a balloon on every column; otherwise only
            // the conformity column shows the hint.
            if (Allegato.SoggettiNotificati != null && Allegato.SoggettiNotificati.Count > 0)
            {
                StringBuilder TestoToolTip = new StringBuilder();
                e.IsBalloon = true;
                // Example: three subjects give the title "Soggetti Notificati (3)".
                e.Title = (Allegato.SoggettiNotificati.Count == 1 ? "Soggetto Notificato" : "Soggetti Notificati (" + Allegato.SoggettiNotificati.Count.ToString() + ")");
                foreach (SoggettoNotificato SoggNotificato in Allegato.SoggettiNotificati)
                {
                    TestoToolTip.AppendLine("Cod. fiscale: " + SoggNotificato.CodiceFiscale + "   PEC: " + SoggNotificato.IndirizzoPEC + "   Registro: " + SoggNotificato.RegistroIndirizzoPec.ToTextForCombos());
                }
                e.Text = TestoToolTip.ToString();
            }
            else if (e.Column == this.ColAllegatiConformità)
            {
                e.Text = this.LblSuggerimentoConformità.Text;
            }
        }

        private void _FlvAllegati_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            // Raised before the tick changes: restoring the current value blocks Altro rows, so
            // ItemChecked never runs for them.
            if (e.NewValue == CheckState.Checked && (this._FlvAllegati.GetModelObject(e.Index) as AllegatoBusta).TipoFile == TipoFileAllegato.Altro)
            {
                MessageBox.Show("AVVISO: Non è possibile includere nell'attestazione di conformità allegati con tipologia '" + TipoFileAllegato.Altro.ToText() + "'", "AVVISO", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                e.NewValue = e.CurrentValue;
            }
        }

        private void _chkEscludiNIR_CheckedChanged(object sender, EventArgs e)
        {
            // Ticking the box deletes the current NIR; unticking restores nothing.
            if (_chkEscludiNIR.Checked) eliminaNIR();

            AggiornaValiditàNir();
            _txtNir.Enabled = !_chkEscludiNIR.Checked;
            _toolbarNIR.Enabled = !_chkEscludiNIR.Checked;
            _lblNir.Enabled = !_chkEscludiNIR.Checked;

            // bool.ToString puts True or False into the SQL text; read-only envelopes are not
            // updated.
            if (!_albero.Dati.ModalitàSolaLettura)
                DatabaseConnector.EseguiQuery("UPDATE PCT SET NirEsclusa = " + _chkEscludiNIR.Checked.ToString()
                    + " WHERE IDPCT = " + _albero.Dati.IdPct.ToString());

            CheckValido();
        }

        private void RbFirmaProcura_SI_NO_CheckedChanged(object sender, EventArgs e)
        {
            // Both radios raise the event on a switch; only the checked one updates, so the value
            // is written once.
            if ((sender as RadioButton).Checked == true)
            {
                _albero.UpdateFirmaProcuraLiti(this.RbFirmaProcura_SI.Checked);
                CheckValido();
            }
        }

        #region ToolBar cerca la Procura alle liti nei documenti

        private void toolBarCercaProcuraNeiDocumenti_ButtonClick(object sender, ToolBarButtonClickEventArgs e)
        {
            if (e.Button == BtnCercaProcuraDocumenti)
            {
                // The procura picker accepts PDF, RTF, email and document files, and only the
                // first selected path is used.
                List<OpenFileDialogFast.TipoFile> TipiConsentiti = GetTipiFileConsentiti_Procura();
                string[] SelezioneUtente = FormSelezioneDocumenti.ConsentiSceltaDocumenti(_albero.Dati.CodPratica, TipiConsentiti, false, "Selezionare la procura alle liti", Comuni.GetFolderDocumentiPratica(_albero.Dati.CodPratica), Utilita.SezioneAgenda.Nessuna);
                if (SelezioneUtente.Length > 0) SalvaProcuraLiti(new FileInfo(SelezioneUtente[0]));
            }
        }

        private void toolBarCercaProcuraNelleNotificazioni_ButtonClick(object sender, ToolBarButtonClickEventArgs e)
        {
            if (e.Button == BtnCercaProcuraNotificazioni)
            {
                List<OpenFileDialogFast.TipoFile> TipiConsentiti = GetTipiFileConsentiti_Procura();
                FormSelezioneNotificazioni.SelezioneEffettuata Selezione = FormSelezioneNotificazioni.ConsentiSceltaFile(_albero.Dati.CodPratica, TipiConsentiti, false, false, "Selezionare la procura alle liti", Utilita.SezioneAgenda.Nessuna);
                // Only the first file of a real selection is used.
                if (Selezione != null && Selezione.FileSelezionati.Count > 0 && Selezione.TipologiaDiSelezione != FormSelezioneNotificazioni.TipologiaSelezione.Nessuna)
                    SalvaProcuraLiti(Selezione.FileSelezionati.First());
            }
        }

        private void SalvaProcuraLiti(FileInfo FileSelezionatoByUtente)
        {
            string PercorsoNuovoFile = FileSelezionatoByUtente.FullName;
            string NomeFileSelezionato = FileSelezionatoByUtente.Name;

            // Full path the selected file would have after its name is cleaned, kept in the source
            // folder; it differs from the original path only when cleaning changed the name.
            string FileIlpSenzaSostituzioni = Path.Combine(Path.GetDirectoryName(PercorsoNuovoFile), Utilita.GetValidFileNameXministero(NomeFileSelezionato));
            //Controllo se ho selezionato un file con lo stesso nome di uno gia presente tra gli allegati, es procura.pdf e procura_.pdf
            //Comunico il fatto
            if (System.IO.Path.GetFileName(_txtProcuraLiti.Text) != NomeFileSelezionato && PCTLib.Comuni.EsisteAllegato(_albero._pathCartellaPCT, FileIlpSenzaSostituzioni))
            {
                if (FileIlpSenzaSostituzioni != PercorsoNuovoFile)
                {
                    MessageBox.Show("Il nome del file contiene caratteri non ammessi che saranno sostituiti ma è già presente un allegato con lo stesso nome che acquisirà.\n" +
                         "Si prega di rinominare il file, e poi selezionarlo nuovamente.", "Attenzione", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else
                {
                    MessageBox.Show("Esiste già un allegato con lo stesso nome del file selezionato. Si prega di rinominare il file, e poi selezionarlo nuovamente.", "Attenzione", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                return;
            }
            string percorsoDestinazione = _albero._pathCartellaAllegatiPCT;
            // The attachment folder is created when missing before anything is copied into it.
            if (!System.IO.Directory.Exists(percorsoDestinazione)) System.IO.Directory.CreateDirectory(percorsoDestinazione);

            // A file outside the attachment folder replaces the current procura and is copied in;
            // one already inside keeps its path and the current procura is not deleted.
            if (!string.IsNullOrWhiteSpace(PercorsoNuovoFile) && System.IO.Path.GetDirectoryName(PercorsoNuovoFile) != percorsoDestinazione)
            {
                eliminaProcuraAlleLiti();
                _txtProcuraLiti.Text = PercorsoNuovoFile = salvaAllegato(PercorsoNuovoFile, percorsoDestinazione);
            }

            // The row is the copy's, or none when the copy failed.
            if (!string.IsNullOrEmpty(PercorsoNuovoFile)) SalvaAllegatoSuDb(new System.IO.FileInfo(PercorsoNuovoFile), TipologiaAllegato.ProcuraLiti, TipoFileAllegato.NonSpecificato, true, DateTime.Now, new List<SoggettoNotificato>(), "", "", true);
            // The text fields are refreshed from the in-memory list, which now holds the new
            // procura row, if the copy succeeded.
            CaricaNirAndProcuraLiti();
            CheckValido();
        }

        private List<OpenFileDialogFast.TipoFile> GetTipiFileConsentiti_Procura()
        {
            return new List<OpenFileDialogFast.TipoFile>() { OpenFileDialogFast.TipoFile.Pdf, OpenFileDialogFast.TipoFile.Rtf, OpenFileDialogFast.TipoFile.Email, OpenFileDialogFast.TipoFile.Documento };
        }

        #endregion

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components holds the image lists and the error provider created by the designer.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Designer code: the combo and radio handlers it subscribes are the ones the loaders
        /// detach and reattach, while the dropdown handlers for cell edits are attached in
        /// _FlvAllegati_CellEditStarting.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Imbustamento));
            this.ColFirmatariCodiceFiscale = new BrightIdeasSoftware.OLVColumn();
            this._lblAtto = new System.Windows.Forms.Label();
            this._txtAttoPrincipale = new System.Windows.Forms.TextBox();
            this._imgLstToolbar = new System.Windows.Forms.ImageList(this.components);
            this._toolbarAtto = new System.Windows.Forms.ToolBar();
            this._btApriAttoPrincipale = new System.Windows.Forms.ToolBarButton();
            this.ilCheckboxAllegati = new System.Windows.Forms.ImageList(this.components);
            this._toolbarAllegati = new System.Windows.Forms.ToolBar();
            this._btAllegato = new System.Windows.Forms.ToolBarButton();
            this._btAllegatoEmailRicevuta = new System.Windows.Forms.ToolBarButton();
            this._btnAllegatoRicevutaNotificazione = new System.Windows.Forms.ToolBarButton();
            this._btAllegatoFirmaSi = new System.Windows.Forms.ToolBarButton();
            this._btAllegatoFirmaNo = new System.Windows.Forms.ToolBarButton();
            this._btAllegatoElimina = new System.Windows.Forms.ToolBarButton();
            this._btnViewAllegato = new System.Windows.Forms.ToolBarButton();
            this._btnSoggettiNotificati = new System.Windows.Forms.ToolBarButton();
            this.label1 = new System.Windows.Forms.Label();
            this._cmbMittente = new System.Windows.Forms.ComboBox();
            this.labelMittente = new System.Windows.Forms.Label();
            this._toolbarProcura = new System.Windows.Forms.ToolBar();
            this._btnViewProcura = new System.Windows.Forms.ToolBarButton();
            this._txtProcuraLiti = new System.Windows.Forms.TextBox();
            this._lblProcuraLiti = new System.Windows.Forms.Label();
            this._lbDimensione = new System.Windows.Forms.Label();
            this._cmbRuolo = new System.Windows.Forms.ComboBox();
            this._toolbarNIR = new System.Windows.Forms.ToolBar();
            this._btnScegliNir = new System.Windows.Forms.ToolBarButton();
            this._btnGeneraNir = new System.Windows.Forms.ToolBarButton();
            this._btnVediNIR = new System.Windows.Forms.ToolBarButton();
            this._txtNir = new System.Windows.Forms.TextBox();
            this._lblNir = new System.Windows.Forms.Label();
            this._ProgressBarDimensioneBusta = new System.Windows.Forms.ProgressBar();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this._chkEscludiProcuraLiti = new System.Windows.Forms.CheckBox();
            this._lbFirmatario = new System.Windows.Forms.Label();
            this._cmbFirmatario = new System.Windows.Forms.ComboBox();
            this.errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this._FlvFirmatari = new BrightIdeasSoftware.FastObjectListView();
            this.ColFirmatariNominativo = new BrightIdeasSoftware.OLVColumn();
            this._lbFirmatari = new System.Windows.Forms.Label();
            this.GpbAllegati = new System.Windows.Forms.GroupBox();
            this._txtConformità = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this._FlvAllegati = new BrightIdeasSoftware.FastObjectListView();
            this.ColAllegatiConformità = new BrightIdeasSoftware.OLVColumn();
            this.ColAllegatiNomeFile = new BrightIdeasSoftware.OLVColumn();
            this.ColAllegatiDaFirmare = new BrightIdeasSoftware.OLVColumn();
            this.ColAllegatiTipoFile = new BrightIdeasSoftware.OLVColumn();
            this.ColAllegatiTipologia = new BrightIdeasSoftware.OLVColumn();
            this.ColAllegatiDescrizione = new BrightIdeasSoftware.OLVColumn();
            this.ColAllegatiSoggettiNotificati = new BrightIdeasSoftware.OLVColumn();
            this.LblSuggerimentoConformità = new System.Windows.Forms.Label();
            this._toolbarConformità = new System.Windows.Forms.ToolBar();
            this._btnScegliConformità = new System.Windows.Forms.ToolBarButton();
            this._btnGeneraConformità = new System.Windows.Forms.ToolBarButton();
            this._btnVediConformità = new System.Windows.Forms.ToolBarButton();
            this.LblAvvisoFirmaAtto = new System.Windows.Forms.Label();
            this.ImageConformità = new System.Windows.Forms.ImageList(this.components);
            this.LblAvvisoDimensione = new System.Windows.Forms.Label();
            this._chkEscludiNIR = new System.Windows.Forms.CheckBox();
            this.PnlTop = new System.Windows.Forms.Panel();
            this.toolBarCercaProcuraNelleNotificazioni = new System.Windows.Forms.ToolBar();
            this.BtnCercaProcuraNotificazioni = new System.Windows.Forms.ToolBarButton();
            this.toolBarCercaProcuraNeiDocumenti = new System.Windows.Forms.ToolBar();
            this.BtnCercaProcuraDocumenti = new System.Windows.Forms.ToolBarButton();
            this.label3 = new System.Windows.Forms.Label();
            this.RbFirmaProcura_NO = new System.Windows.Forms.RadioButton();
            this.RbFirmaProcura_SI = new System.Windows.Forms.RadioButton();
            this.PnlNir = new System.Windows.Forms.Panel();
            this.PnlBottom = new System.Windows.Forms.Panel();
            this._lbDimensione_2 = new System.Windows.Forms.Label();
            this.PnlAllegati = new System.Windows.Forms.Panel();
            this._btnAllegatoRinomina = new System.Windows.Forms.ToolBarButton();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._FlvFirmatari)).BeginInit();
            this.GpbAllegati.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._FlvAllegati)).BeginInit();
            this.PnlTop.SuspendLayout();
            this.PnlNir.SuspendLayout();
            this.PnlBottom.SuspendLayout();
            this.PnlAllegati.SuspendLayout();
            this.SuspendLayout();
            //
            // ColFirmatariCodiceFiscale
            //
            this.ColFirmatariCodiceFiscale.AspectName = "CodiceFiscale";
            this.ColFirmatariCodiceFiscale.AspectToStringFormat = "";
            this.ColFirmatariCodiceFiscale.HeaderTextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.ColFirmatariCodiceFiscale.Text = "Codice fiscale";
            this.ColFirmatariCodiceFiscale.Width = 140;
            //
            // _lblAtto
            //
            this._lblAtto.Location = new System.Drawing.Point(13, 3);
            this._lblAtto.Name = "_lblAtto";
            this._lblAtto.Size = new System.Drawing.Size(132, 13);
            this._lblAtto.TabIndex = 0;
            this._lblAtto.Text = "Atto principale";
            //
            // _txtAttoPrincipale
            //
            this._txtAttoPrincipale.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this._txtAttoPrincipale.Location = new System.Drawing.Point(210, 0);
            this._txtAttoPrincipale.MaxLength = 255;
            this._txtAttoPrincipale.Name = "_txtAttoPrincipale";
            this._txtAttoPrincipale.ReadOnly = true;
            this._txtAttoPrincipale.Size = new System.Drawing.Size(574, 20);
            this._txtAttoPrincipale.TabIndex = 6;
            this._txtAttoPrincipale.TextChanged += new System.EventHandler(this._edAtto_TextChanged);
            //
            // _imgLstToolbar
            //
            this._imgLstToolbar.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("_imgLstToolbar.ImageStream")));
            this._imgLstToolbar.TransparentColor = System.Drawing.Color.Transparent;
            this._imgLstToolbar.Images.SetKeyName(0, "14 Cartella.png");
            this._imgLstToolbar.Images.SetKeyName(1, "14 Aggiungi Lucchetto.png");
            this._imgLstToolbar.Images.SetKeyName(2, "14 Rimuovi Lucchetto.png");
            this._imgLstToolbar.Images.SetKeyName(3, "14 Elimina.png");
            this._imgLstToolbar.Images.SetKeyName(4, "16 Documento.png");
            this._imgLstToolbar.Images.SetKeyName(5, "14 Visualizza.png");
            this._imgLstToolbar.Images.SetKeyName(6, "Save_32.png");
            this._imgLstToolbar.Images.SetKeyName(7, "Emai_Ricevuta.png");
            this._imgLstToolbar.Images.SetKeyName(8, "Email_Inviata.png");
            this._imgLstToolbar.Images.SetKeyName(9, "Utente_Avvocato_16.png");
            //
            // _toolbarAtto
            //
            this._toolbarAtto.Appearance = System.Windows.Forms.ToolBarAppearance.Flat;
            this._toolbarAtto.AutoSize = false;
            this._toolbarAtto.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
            this._btApriAttoPrincipale});
            this._toolbarAtto.ButtonSize = new System.Drawing.Size(14, 14);
            this._toolbarAtto.Divider = false;
            this._toolbarAtto.Dock = System.Windows.Forms.DockStyle.None;
            this._toolbarAtto.DropDownArrows = true;
            this._toolbarAtto.ImageList = this._imgLstToolbar;
            this._toolbarAtto.Location = new System.Drawing.Point(185, 1);
            this._toolbarAtto.Name = "_toolbarAtto";
            this._toolbarAtto.ShowToolTips = true;
            this._toolbarAtto.Size = new System.Drawing.Size(22, 20);
            this._toolbarAtto.TabIndex = 8;
            this._toolbarAtto.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this._toolbarAtto_ButtonClick);
            //
            // _btApriAttoPrincipale
            //
            this._btApriAttoPrincipale.ImageIndex = 5;
            this._btApriAttoPrincipale.Name = "_btApriAttoPrincipale";
            this._btApriAttoPrincipale.ToolTipText = "Apri il file";
            //
            // ilCheckboxAllegati
            //
            this.ilCheckboxAllegati.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilCheckboxAllegati.ImageStream")));
            this.ilCheckboxAllegati.TransparentColor = System.Drawing.Color.Transparent;
            this.ilCheckboxAllegati.Images.SetKeyName(0, "lock.png");
            this.ilCheckboxAllegati.Images.SetKeyName(1, "transparent.png");
            //
            // _toolbarAllegati
            //
            this._toolbarAllegati.Appearance = System.Windows.Forms.ToolBarAppearance.Flat;
            this._toolbarAllegati.AutoSize = false;
            this._toolbarAllegati.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
            this._btAllegato,
            this._btAllegatoEmailRicevuta,
            this._btnAllegatoRicevutaNotificazione,
            this._btAllegatoFirmaSi,
            this._btAllegatoFirmaNo,
            this._btAllegatoElimina,
            this._btnViewAllegato,
            this._btnAllegatoRinomina,
            this._btnSoggettiNotificati});
            this._toolbarAllegati.ButtonSize = new System.Drawing.Size(14, 14);
            this._toolbarAllegati.Divider = false;
            this._toolbarAllegati.Dock = System.Windows.Forms.DockStyle.None;
            this._toolbarAllegati.DropDownArrows = true;
            this._toolbarAllegati.ImageList = this._imgLstToolbar;
            this._toolbarAllegati.Location = new System.Drawing.Point(26, 24);
            this._toolbarAllegati.Name = "_toolbarAllegati";
            this._toolbarAllegati.ShowToolTips = true;
            this._toolbarAllegati.Size = new System.Drawing.Size(176, 180);
            this._toolbarAllegati.TabIndex = 11;
            this._toolbarAllegati.TextAlign = System.Windows.Forms.ToolBarTextAlign.Right;
            this._toolbarAllegati.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.toolbarButtonClick);
            //
            // _btAllegato
            //
            this._btAllegato.ImageIndex = 0;
            this._btAllegato.Name = "_btAllegato";
            this._btAllegato.Text = "Allega documento generico";
            this._btAllegato.ToolTipText = "Seleziona un documento come allegato";
            //
            // _btAllegatoEmailRicevuta
            //
            this._btAllegatoEmailRicevuta.ImageIndex = 7;
            this._btAllegatoEmailRicevuta.Name = "_btAllegatoEmailRicevuta";
            this._btAllegatoEmailRicevuta.Text = "Allega email";
            this._btAllegatoEmailRicevuta.ToolTipText = "Allega email – Varie e Notifiche";
            //
            // _btnAllegatoRicevutaNotificazione
            //
            this._btnAllegatoRicevutaNotificazione.ImageIndex = 7;
            this._btnAllegatoRicevutaNotificazione.Name = "_btnAllegatoRicevutaNotificazione";
            this._btnAllegatoRicevutaNotificazione.Text = "Allega file notificazione";
            this._btnAllegatoRicevutaNotificazione.ToolTipText = "Allega file notificazione (Accettazione, Consegna, o allegato)";
            //
            // _btAllegatoFirmaSi
            //
            this._btAllegatoFirmaSi.ImageIndex = 1;
            this._btAllegatoFirmaSi.Name = "_btAllegatoFirmaSi";
            this._btAllegatoFirmaSi.Text = "Imposta come \"da firmare\"";
            this._btAllegatoFirmaSi.ToolTipText = "Imposta gli allegati selezionati da firmare";
            //
            // _btAllegatoFirmaNo
            //
            this._btAllegatoFirmaNo.ImageIndex = 2;
            this._btAllegatoFirmaNo.Name = "_btAllegatoFirmaNo";
            this._btAllegatoFirmaNo.Text = "Annulla \"da firmare\"";
            this._btAllegatoFirmaNo.ToolTipText = "Imposta gli allegati selezionati da non firmare";
            //
            // _btAllegatoElimina
            //
            this._btAllegatoElimina.ImageIndex = 3;
            this._btAllegatoElimina.Name = "_btAllegatoElimina";
            this._btAllegatoElimina.Text = "Elimina allegati selezionati";
            this._btAllegatoElimina.ToolTipText = "Elimina gli allegati selezionati";
            //
            // _btnViewAllegato
            //
            this._btnViewAllegato.ImageIndex = 5;
            this._btnViewAllegato.Name = "_btnViewAllegato";
            this._btnViewAllegato.Text = "Apri il file selezionato";
            this._btnViewAllegato.ToolTipText = "Apri il file selezionato";
            //
            // _btnSoggettiNotificati
            //
            this._btnSoggettiNotificati.ImageIndex = 9;
            this._btnSoggettiNotificati.Name = "_btnSoggettiNotificati";
            this._btnSoggettiNotificati.Text = "Modifica dati Soggetti Notificati";
            this._btnSoggettiNotificati.ToolTipText = "Modifica dati Soggetti Notificati";
            //
            // label1
            //
            this.label1.Location = new System.Drawing.Point(13, 5);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(132, 13);
            this.label1.TabIndex = 17;
            this.label1.Text = "Ruolo";
            //
            // _cmbMittente
            //
            this._cmbMittente.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._cmbMittente.DropDownWidth = 450;
            this._cmbMittente.Location = new System.Drawing.Point(210, 50);
            this._cmbMittente.Name = "_cmbMittente";
            this._cmbMittente.Size = new System.Drawing.Size(365, 21);
            this._cmbMittente.TabIndex = 19;
            this._cmbMittente.SelectedIndexChanged += new System.EventHandler(this._cmbMittente_SelectedIndexChanged);
            //
            // labelMittente
            //
            this.labelMittente.Location = new System.Drawing.Point(13, 53);
            this.labelMittente.Name = "labelMittente";
            this.labelMittente.Size = new System.Drawing.Size(179, 13);
            this.labelMittente.TabIndex = 20;
            this.labelMittente.Text = "La busta verrà inviata dalla PEC di:\r\n";
            //
            // _toolbarProcura
            //
            this._toolbarProcura.Appearance = System.Windows.Forms.ToolBarAppearance.Flat;
            this._toolbarProcura.AutoSize = false;
            this._toolbarProcura.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
            this._btnViewProcura});
            this._toolbarProcura.ButtonSize = new System.Drawing.Size(14, 14);
            this._toolbarProcura.Divider = false;
            this._toolbarProcura.Dock = System.Windows.Forms.DockStyle.None;
            this._toolbarProcura.DropDownArrows = true;
            this._toolbarProcura.ImageList = this._imgLstToolbar;
            this._toolbarProcura.Location = new System.Drawing.Point(185, 41);
            this._toolbarProcura.Name = "_toolbarProcura";
            this._toolbarProcura.ShowToolTips = true;
            this._toolbarProcura.Size = new System.Drawing.Size(24, 20);
            this._toolbarProcura.TabIndex = 23;
            this._toolbarProcura.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this._toolbarProcura_ButtonClick);
            //
            // _btnViewProcura
            //
            this._btnViewProcura.ImageIndex = 5;
            this._btnViewProcura.Name = "_btnViewProcura";
            this._btnViewProcura.ToolTipText = "Apri il file";
            //
            // _txtProcuraLiti
            //
            this._txtProcuraLiti.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this._txtProcuraLiti.Location = new System.Drawing.Point(210, 41);
            this._txtProcuraLiti.MaxLength = 255;
            this._txtProcuraLiti.Name = "_txtProcuraLiti";
            this._txtProcuraLiti.ReadOnly = true;
            this._txtProcuraLiti.Size = new System.Drawing.Size(574, 20);
            this._txtProcuraLiti.TabIndex = 22;
            this._txtProcuraLiti.TextChanged += new System.EventHandler(this._edProcuraLiti_TextChanged);
            //
            // _lblProcuraLiti
            //
            this._lblProcuraLiti.Location = new System.Drawing.Point(13, 44);
            this._lblProcuraLiti.Name = "_lblProcuraLiti";
            this._lblProcuraLiti.Size = new System.Drawing.Size(80, 17);
            this._lblProcuraLiti.TabIndex = 21;
            this._lblProcuraLiti.Text = "Procura alle liti";
            //
            // _lbDimensione
            //
            this._lbDimensione.AutoSize = true;
            this._lbDimensione.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lbDimensione.ForeColor = System.Drawing.Color.Red;
            this._lbDimensione.Location = new System.Drawing.Point(515, 199);
            this._lbDimensione.Name = "_lbDimensione";
            this._lbDimensione.Size = new System.Drawing.Size(513, 16);
            this._lbDimensione.TabIndex = 24;
            this._lbDimensione.Text = "Attenzione: dimensione superiore a 30 MB! Saranno effettuati Depositi Complementari";
            this._lbDimensione.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this._lbDimensione.Visible = false;
            //
            // _cmbRuolo
            //
            this._cmbRuolo.FormattingEnabled = true;
            this._cmbRuolo.Items.AddRange(new object[] {
            "Avvocato",
            "Professionista",
            "Delegato",
            "Curatore",
            "Custode"});
            this._cmbRuolo.Location = new System.Drawing.Point(210, 2);
            this._cmbRuolo.Name = "_cmbRuolo";
            this._cmbRuolo.Size = new System.Drawing.Size(158, 21);
            this._cmbRuolo.TabIndex = 25;
            //
            // _toolbarNIR
            //
            this._toolbarNIR.Appearance = System.Windows.Forms.ToolBarAppearance.Flat;
            this._toolbarNIR.AutoSize = false;
            this._toolbarNIR.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
            this._btnScegliNir,
            this._btnGeneraNir,
            this._btnVediNIR});
            this._toolbarNIR.ButtonSize = new System.Drawing.Size(14, 14);
            this._toolbarNIR.Divider = false;
            this._toolbarNIR.Dock = System.Windows.Forms.DockStyle.None;
            this._toolbarNIR.DropDownArrows = true;
            this._toolbarNIR.ImageList = this._imgLstToolbar;
            this._toolbarNIR.Location = new System.Drawing.Point(146, 20);
            this._toolbarNIR.Name = "_toolbarNIR";
            this._toolbarNIR.ShowToolTips = true;
            this._toolbarNIR.Size = new System.Drawing.Size(61, 21);
            this._toolbarNIR.TabIndex = 28;
            this._toolbarNIR.Wrappable = false;
            this._toolbarNIR.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this._toolbarNIR_ButtonClick);
            //
            // _btnScegliNir
            //
            this._btnScegliNir.ImageIndex = 0;
            this._btnScegliNir.Name = "_btnScegliNir";
            this._btnScegliNir.ToolTipText = "Seleziona un documento come Nota Iscrizione a Ruolo";
            //
            // _btnGeneraNir
            //
            this._btnGeneraNir.ImageIndex = 4;
            this._btnGeneraNir.Name = "_btnGeneraNir";
            this._btnGeneraNir.ToolTipText = "Apri generatore automatico";
            //
            // _btnVediNIR
            //
            this._btnVediNIR.ImageIndex = 5;
            this._btnVediNIR.Name = "_btnVediNIR";
            this._btnVediNIR.ToolTipText = "Apri il file";
            //
            // _txtNir
            //
            this._txtNir.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this._txtNir.Location = new System.Drawing.Point(210, 20);
            this._txtNir.MaxLength = 255;
            this._txtNir.Name = "_txtNir";
            this._txtNir.ReadOnly = true;
            this._txtNir.Size = new System.Drawing.Size(574, 20);
            this._txtNir.TabIndex = 27;
            this._txtNir.TextChanged += new System.EventHandler(this._edNIR_TextChanged);
            //
            // _lblNir
            //
            this._lblNir.AutoSize = true;
            this._lblNir.Location = new System.Drawing.Point(13, 23);
            this._lblNir.Name = "_lblNir";
            this._lblNir.Size = new System.Drawing.Size(117, 13);
            this._lblNir.TabIndex = 26;
            this._lblNir.Text = "Nota Iscrizione a Ruolo";
            //
            // _ProgressBarDimensioneBusta
            //
            this._ProgressBarDimensioneBusta.Location = new System.Drawing.Point(210, 197);
            this._ProgressBarDimensioneBusta.Name = "_ProgressBarDimensioneBusta";
            this._ProgressBarDimensioneBusta.Size = new System.Drawing.Size(304, 22);
            this._ProgressBarDimensioneBusta.TabIndex = 29;
            //
            // label5
            //
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(13, 199);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(141, 13);
            this.label5.TabIndex = 30;
            this.label5.Text = "Dimensione della busta (MB)";
            //
            // label6
            //
            this.label6.Location = new System.Drawing.Point(203, 221);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(19, 13);
            this.label6.TabIndex = 31;
            this.label6.Text = "0";
            this.label6.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            //
            // label7
            //
            this.label7.Location = new System.Drawing.Point(353, 221);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(19, 13);
            this.label7.TabIndex = 32;
            this.label7.Text = "15";
            this.label7.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            //
            // label8
            //
            this.label8.Location = new System.Drawing.Point(498, 221);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(19, 13);
            this.label8.TabIndex = 33;
            this.label8.Text = "30";
            //
            // _chkEscludiProcuraLiti
            //
            this._chkEscludiProcuraLiti.AutoSize = true;
            this._chkEscludiProcuraLiti.Location = new System.Drawing.Point(17, 24);
            this._chkEscludiProcuraLiti.Name = "_chkEscludiProcuraLiti";
            this._chkEscludiProcuraLiti.Size = new System.Drawing.Size(141, 17);
            this._chkEscludiProcuraLiti.TabIndex = 37;
            this._chkEscludiProcuraLiti.Text = "Escludi la procura alle liti";
            this._chkEscludiProcuraLiti.UseVisualStyleBackColor = true;
            this._chkEscludiProcuraLiti.CheckedChanged += new System.EventHandler(this._chkEscludiProcuraLiti_CheckedChanged);
            //
            // _lbFirmatario
            //
            this._lbFirmatario.Location = new System.Drawing.Point(13, 29);
            this._lbFirmatario.Name = "_lbFirmatario";
            this._lbFirmatario.Size = new System.Drawing.Size(179, 13);
            this._lbFirmatario.TabIndex = 40;
            this._lbFirmatario.Text = "Firmatario della busta:";
            //
            // _cmbFirmatario
            //
            this._cmbFirmatario.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._cmbFirmatario.Location = new System.Drawing.Point(210, 26);
            this._cmbFirmatario.Name = "_cmbFirmatario";
            this._cmbFirmatario.Size = new System.Drawing.Size(365, 21);
            this._cmbFirmatario.TabIndex = 39;
            this._cmbFirmatario.SelectedIndexChanged += new System.EventHandler(this._cmbFirmatario_SelectedIndexChanged);
            //
            // errorProvider
            //
            this.errorProvider.ContainerControl = this;
            //
            // _FlvFirmatari
            //
            this._FlvFirmatari.AllColumns.Add(this.ColFirmatariNominativo);
            this._FlvFirmatari.AllColumns.Add(this.ColFirmatariCodiceFiscale);
            this._FlvFirmatari.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this._FlvFirmatari.CheckBoxes = true;
            this._FlvFirmatari.CheckedAspectName = "IsFirmatarioAttoPrinc";
            this._FlvFirmatari.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.ColFirmatariNominativo,
            this.ColFirmatariCodiceFiscale});
            this._FlvFirmatari.Cursor = System.Windows.Forms.Cursors.Default;
            this._FlvFirmatari.FullRowSelect = true;
            this._FlvFirmatari.GridLines = true;
            this._FlvFirmatari.HideSelection = false;
            this._FlvFirmatari.Location = new System.Drawing.Point(210, 74);
            this._FlvFirmatari.Margin = new System.Windows.Forms.Padding(0);
            this._FlvFirmatari.MultiSelect = false;
            this._FlvFirmatari.Name = "_FlvFirmatari";
            this._FlvFirmatari.RowHeight = 18;
            this._FlvFirmatari.ShowCommandMenuOnRightClick = true;
            this._FlvFirmatari.ShowFilterMenuOnRightClick = false;
            this._FlvFirmatari.ShowGroups = false;
            this._FlvFirmatari.ShowImagesOnSubItems = true;
            this._FlvFirmatari.ShowItemCountOnGroups = true;
            this._FlvFirmatari.Size = new System.Drawing.Size(574, 84);
            this._FlvFirmatari.TabIndex = 41;
            this._FlvFirmatari.UseAlternatingBackColors = true;
            this._FlvFirmatari.UseCompatibleStateImageBehavior = false;
            this._FlvFirmatari.View = System.Windows.Forms.View.Details;
            this._FlvFirmatari.VirtualMode = true;
            this._FlvFirmatari.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this._FlvFirmatari_ItemChecked);
            //
            // ColFirmatariNominativo
            //
            this.ColFirmatariNominativo.AspectName = "Nominativo";
            this.ColFirmatariNominativo.AspectToStringFormat = "";
            this.ColFirmatariNominativo.HeaderCheckBox = true;
            this.ColFirmatariNominativo.HeaderTextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.ColFirmatariNominativo.Text = "Nominativo";
            this.ColFirmatariNominativo.Width = 240;
            //
            // _lbFirmatari
            //
            this._lbFirmatari.Location = new System.Drawing.Point(13, 76);
            this._lbFirmatari.Name = "_lbFirmatari";
            this._lbFirmatari.Size = new System.Drawing.Size(179, 34);
            this._lbFirmatari.TabIndex = 42;
            this._lbFirmatari.Text = "Selezionare eventuali altri firmatari dell'Atto Principale:\r\n";
            //
            // GpbAllegati
            //
            this.GpbAllegati.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.GpbAllegati.BackColor = System.Drawing.Color.Transparent;
            this.GpbAllegati.Controls.Add(this._txtConformità);
            this.GpbAllegati.Controls.Add(this.label2);
            this.GpbAllegati.Controls.Add(this._FlvAllegati);
            this.GpbAllegati.Controls.Add(this.LblSuggerimentoConformità);
            this.GpbAllegati.Location = new System.Drawing.Point(16, 3);
            this.GpbAllegati.Name = "GpbAllegati";
            this.GpbAllegati.Size = new System.Drawing.Size(772, 234);
            this.GpbAllegati.TabIndex = 50;
            this.GpbAllegati.TabStop = false;
            this.GpbAllegati.Text = "Allegati generici che verranno inseriti nella busta";
            //
            // _txtConformità
            //
            this._txtConformità.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this._txtConformità.Location = new System.Drawing.Point(204, 209);
            this._txtConformità.MaxLength = 255;
            this._txtConformità.Name = "_txtConformità";
            this._txtConformità.ReadOnly = true;
            this._txtConformità.Size = new System.Drawing.Size(564, 20);
            this._txtConformità.TabIndex = 51;
            //
            // label2
            //
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(7, 212);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(132, 13);
            this.label2.TabIndex = 52;
            this.label2.Text = "Attestazione di conformità*";
            //
            // _FlvAllegati
            //
            this._FlvAllegati.AllColumns.Add(this.ColAllegatiConformità);
            this._FlvAllegati.AllColumns.Add(this.ColAllegatiNomeFile);
            this._FlvAllegati.AllColumns.Add(this.ColAllegatiDaFirmare);
            this._FlvAllegati.AllColumns.Add(this.ColAllegatiTipoFile);
            this._FlvAllegati.AllColumns.Add(this.ColAllegatiTipologia);
            this._FlvAllegati.AllColumns.Add(this.ColAllegatiDescrizione);
            this._FlvAllegati.AllColumns.Add(this.ColAllegatiSoggettiNotificati);
            this._FlvAllegati.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this._FlvAllegati.CellEditActivation = BrightIdeasSoftware.ObjectListView.CellEditActivateMode.SingleClick;
            this._FlvAllegati.CheckedAspectName = "Conformità";
            this._FlvAllegati.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.ColAllegatiConformità,
            this.ColAllegatiNomeFile,
            this.ColAllegatiDaFirmare,
            this.ColAllegatiTipoFile,
            this.ColAllegatiTipologia,
            this.ColAllegatiDescrizione,
            this.ColAllegatiSoggettiNotificati});
            this._FlvAllegati.Cursor = System.Windows.Forms.Cursors.Default;
            this._FlvAllegati.FullRowSelect = true;
            this._FlvAllegati.GridLines = true;
            this._FlvAllegati.HideSelection = false;
            this._FlvAllegati.Location = new System.Drawing.Point(194, 18);
            this._FlvAllegati.Margin = new System.Windows.Forms.Padding(0);
            this._FlvAllegati.Name = "_FlvAllegati";
            this._FlvAllegati.RowHeight = 18;
            this._FlvAllegati.ShowCommandMenuOnRightClick = true;
            this._FlvAllegati.ShowGroups = false;
            this._FlvAllegati.ShowImagesOnSubItems = true;
            this._FlvAllegati.ShowItemCountOnGroups = true;
            this._FlvAllegati.ShowItemToolTips = true;
            this._FlvAllegati.Size = new System.Drawing.Size(574, 167);
            this._FlvAllegati.TabIndex = 42;
            this._FlvAllegati.UseCellFormatEvents = true;
            this._FlvAllegati.UseCompatibleStateImageBehavior = false;
            this._FlvAllegati.View = System.Windows.Forms.View.Details;
            this._FlvAllegati.VirtualMode = true;
            this._FlvAllegati.CellEditFinishing += new BrightIdeasSoftware.CellEditEventHandler(this._FlvAllegati_CellEditFinishing);
            this._FlvAllegati.CellEditStarting += new BrightIdeasSoftware.CellEditEventHandler(this._FlvAllegati_CellEditStarting);
            this._FlvAllegati.CellToolTipShowing += new System.EventHandler<BrightIdeasSoftware.ToolTipShowingEventArgs>(this._FlvAllegati_CellToolTipShowing);
            this._FlvAllegati.FormatCell += new System.EventHandler<BrightIdeasSoftware.FormatCellEventArgs>(this._FlvAllegati_FormatCell);
            this._FlvAllegati.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this._FlvAllegati_ItemCheck);
            this._FlvAllegati.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this._FlvAllegati_ItemChecked);
            this._FlvAllegati.KeyDown += new System.Windows.Forms.KeyEventHandler(this._FlvAllegati_KeyDown);
            this._FlvAllegati.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this._FlvAllegati_MouseDoubleClick);
            //
            // ColAllegatiConformità
            //
            this.ColAllegatiConformità.HeaderForeColor = System.Drawing.Color.Red;
            this.ColAllegatiConformità.HeaderTextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.ColAllegatiConformità.Text = "Conformità*";
            this.ColAllegatiConformità.ToolTipText = "";
            this.ColAllegatiConformità.Width = 90;
            //
            // ColAllegatiNomeFile
            //
            this.ColAllegatiNomeFile.AspectName = "file";
            this.ColAllegatiNomeFile.AspectToStringFormat = "";
            this.ColAllegatiNomeFile.HeaderTextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.ColAllegatiNomeFile.IsEditable = false;
            this.ColAllegatiNomeFile.Text = "Nome File";
            this.ColAllegatiNomeFile.ToolTipText = "*Solo gli allegati con il segno di spunta saranno aggiunti all'attestazione di conformità";
            this.ColAllegatiNomeFile.Width = 195;
            //
            // ColAllegatiDaFirmare
            //
            this.ColAllegatiDaFirmare.HeaderTextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.ColAllegatiDaFirmare.IsEditable = false;
            this.ColAllegatiDaFirmare.Text = "Firma";
            this.ColAllegatiDaFirmare.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.ColAllegatiDaFirmare.ToolTipText = "Da firmare";
            this.ColAllegatiDaFirmare.Width = 38;
            //
            // ColAllegatiTipoFile
            //
            this.ColAllegatiTipoFile.AspectName = "TipoFile";
            this.ColAllegatiTipoFile.HeaderTextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.ColAllegatiTipoFile.Text = "Tipo di file";
            this.ColAllegatiTipoFile.Width = 132;
            //
            // ColAllegatiTipologia
            //
            this.ColAllegatiTipologia.AspectName = "Tipologia";
            this.ColAllegatiTipologia.AspectToStringFormat = "";
            this.ColAllegatiTipologia.HeaderTextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.ColAllegatiTipologia.Text = "Tipologia";
            this.ColAllegatiTipologia.Width = 113;
            //
            // ColAllegatiDescrizione
            //
            this.ColAllegatiDescrizione.AspectName = "Descrizione";
            this.ColAllegatiDescrizione.Text = "Descrizione";
            this.ColAllegatiDescrizione.Width = 130;
            //
            // ColAllegatiSoggettiNotificati
            //
            this.ColAllegatiSoggettiNotificati.IsEditable = false;
            this.ColAllegatiSoggettiNotificati.Text = "Soggetti notificati";
            this.ColAllegatiSoggettiNotificati.ToolTipText = "I Soggetti Notificati sono presenti solo per le ricevute di notificazioni";
            this.ColAllegatiSoggettiNotificati.Width = 130;
            //
            // LblSuggerimentoConformità
            //
            this.LblSuggerimentoConformità.AutoSize = true;
            this.LblSuggerimentoConformità.ForeColor = System.Drawing.Color.Red;
            this.LblSuggerimentoConformità.Location = new System.Drawing.Point(204, 188);
            this.LblSuggerimentoConformità.Name = "LblSuggerimentoConformità";
            this.LblSuggerimentoConformità.Size = new System.Drawing.Size(403, 13);
            this.LblSuggerimentoConformità.TabIndex = 53;
            this.LblSuggerimentoConformità.Text = "*Solo gli allegati con il segno di spunta saranno aggiunti all'attestazione di conformità";
            //
            // _toolbarConformità
            //
            this._toolbarConformità.Appearance = System.Windows.Forms.ToolBarAppearance.Flat;
            this._toolbarConformità.AutoSize = false;
            this._toolbarConformità.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
            this._btnScegliConformità,
            this._btnGeneraConformità,
            this._btnVediConformità});
            this._toolbarConformità.ButtonSize = new System.Drawing.Size(14, 14);
            this._toolbarConformità.Divider = false;
            this._toolbarConformità.Dock = System.Windows.Forms.DockStyle.None;
            this._toolbarConformità.DropDownArrows = true;
            this._toolbarConformità.ImageList = this._imgLstToolbar;
            this._toolbarConformità.Location = new System.Drawing.Point(153, 212);
            this._toolbarConformità.Name = "_toolbarConformità";
            this._toolbarConformità.ShowToolTips = true;
            this._toolbarConformità.Size = new System.Drawing.Size(67, 21);
            this._toolbarConformità.TabIndex = 51;
            this._toolbarConformità.Wrappable = false;
            this._toolbarConformità.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this._toolbarConformità_ButtonClick);
            //
            // _btnScegliConformità
            //
            this._btnScegliConformità.ImageIndex = 0;
            this._btnScegliConformità.Name = "_btnScegliConformità";
            this._btnScegliConformità.ToolTipText = "Allega un documento come attestazione di conformità";
            //
            // _btnGeneraConformità
            //
            this._btnGeneraConformità.ImageIndex = 4;
            this._btnGeneraConformità.Name = "_btnGeneraConformità";
            this._btnGeneraConformità.ToolTipText = "Apri generatore automatico";
            //
            // _btnVediConformità
            //
            this._btnVediConformità.ImageIndex = 5;
            this._btnVediConformità.Name = "_btnVediConformità";
            this._btnVediConformità.ToolTipText = "Apri il file";
            //
            // LblAvvisoFirmaAtto
            //
            this.LblAvvisoFirmaAtto.ForeColor = System.Drawing.Color.Red;
            this.LblAvvisoFirmaAtto.Location = new System.Drawing.Point(13, 110);
            this.LblAvvisoFirmaAtto.Name = "LblAvvisoFirmaAtto";
            this.LblAvvisoFirmaAtto.Size = new System.Drawing.Size(194, 48);
            this.LblAvvisoFirmaAtto.TabIndex = 54;
            this.LblAvvisoFirmaAtto.Text = "L'atto principale non verrà firmato, come specificato nella schermata precedente";
            //
            // ImageConformità
            //
            this.ImageConformità.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ImageConformità.ImageStream")));
            this.ImageConformità.TransparentColor = System.Drawing.Color.Transparent;
            this.ImageConformità.Images.SetKeyName(0, "V_Confirm_16.png");
            this.ImageConformità.Images.SetKeyName(1, "X_Cancel_Delete_16.png");
            //
            // LblAvvisoDimensione
            //
            this.LblAvvisoDimensione.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LblAvvisoDimensione.ForeColor = System.Drawing.Color.Black;
            this.LblAvvisoDimensione.Location = new System.Drawing.Point(210, 168);
            this.LblAvvisoDimensione.Name = "LblAvvisoDimensione";
            this.LblAvvisoDimensione.Size = new System.Drawing.Size(572, 27);
            this.LblAvvisoDimensione.TabIndex = 55;
            this.LblAvvisoDimensione.Text = resources.GetString("LblAvvisoDimensione.Text");
            this.LblAvvisoDimensione.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // _chkEscludiNIR
            //
            this._chkEscludiNIR.AutoSize = true;
            this._chkEscludiNIR.Location = new System.Drawing.Point(16, 4);
            this._chkEscludiNIR.Name = "_chkEscludiNIR";
            this._chkEscludiNIR.Size = new System.Drawing.Size(184, 17);
            this._chkEscludiNIR.TabIndex = 56;
            this._chkEscludiNIR.Text = "Escludi la Nota Iscrizione a Ruolo";
            this._chkEscludiNIR.UseVisualStyleBackColor = true;
            this._chkEscludiNIR.CheckedChanged += new System.EventHandler(this._chkEscludiNIR_CheckedChanged);
            //
            // PnlTop
            //
            this.PnlTop.Controls.Add(this.toolBarCercaProcuraNelleNotificazioni);
            this.PnlTop.Controls.Add(this.toolBarCercaProcuraNeiDocumenti);
            this.PnlTop.Controls.Add(this.label3);
            this.PnlTop.Controls.Add(this.RbFirmaProcura_NO);
            this.PnlTop.Controls.Add(this.RbFirmaProcura_SI);
            this.PnlTop.Controls.Add(this._lblAtto);
            this.PnlTop.Controls.Add(this._txtAttoPrincipale);
            this.PnlTop.Controls.Add(this._toolbarAtto);
            this.PnlTop.Controls.Add(this._lblProcuraLiti);
            this.PnlTop.Controls.Add(this._toolbarProcura);
            this.PnlTop.Controls.Add(this._chkEscludiProcuraLiti);
            this.PnlTop.Controls.Add(this._txtProcuraLiti);
            this.PnlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.PnlTop.Location = new System.Drawing.Point(0, 0);
            this.PnlTop.Name = "PnlTop";
            this.PnlTop.Size = new System.Drawing.Size(790, 85);
            this.PnlTop.TabIndex = 58;
            //
            // toolBarCercaProcuraNelleNotificazioni
            //
            this.toolBarCercaProcuraNelleNotificazioni.Appearance = System.Windows.Forms.ToolBarAppearance.Flat;
            this.toolBarCercaProcuraNelleNotificazioni.AutoSize = false;
            this.toolBarCercaProcuraNelleNotificazioni.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
            this.BtnCercaProcuraNotificazioni});
            this.toolBarCercaProcuraNelleNotificazioni.ButtonSize = new System.Drawing.Size(14, 14);
            this.toolBarCercaProcuraNelleNotificazioni.Divider = false;
            this.toolBarCercaProcuraNelleNotificazioni.Dock = System.Windows.Forms.DockStyle.None;
            this.toolBarCercaProcuraNelleNotificazioni.DropDownArrows = true;
            this.toolBarCercaProcuraNelleNotificazioni.ImageList = this._imgLstToolbar;
            this.toolBarCercaProcuraNelleNotificazioni.Location = new System.Drawing.Point(426, 61);
            this.toolBarCercaProcuraNelleNotificazioni.Name = "toolBarCercaProcuraNelleNotificazioni";
            this.toolBarCercaProcuraNelleNotificazioni.ShowToolTips = true;
            this.toolBarCercaProcuraNelleNotificazioni.Size = new System.Drawing.Size(219, 21);
            this.toolBarCercaProcuraNelleNotificazioni.TabIndex = 43;
            this.toolBarCercaProcuraNelleNotificazioni.TextAlign = System.Windows.Forms.ToolBarTextAlign.Right;
            this.toolBarCercaProcuraNelleNotificazioni.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.toolBarCercaProcuraNelleNotificazioni_ButtonClick);
            //
            // BtnCercaProcuraNotificazioni
            //
            this.BtnCercaProcuraNotificazioni.ImageIndex = 7;
            this.BtnCercaProcuraNotificazioni.Name = "BtnCercaProcuraNotificazioni";
            this.BtnCercaProcuraNotificazioni.Text = "Cerca tra le notificazioni della pratica";
            //
            // toolBarCercaProcuraNeiDocumenti
            //
            this.toolBarCercaProcuraNeiDocumenti.Appearance = System.Windows.Forms.ToolBarAppearance.Flat;
            this.toolBarCercaProcuraNeiDocumenti.AutoSize = false;
            this.toolBarCercaProcuraNeiDocumenti.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
            this.BtnCercaProcuraDocumenti});
            this.toolBarCercaProcuraNeiDocumenti.ButtonSize = new System.Drawing.Size(14, 14);
            this.toolBarCercaProcuraNeiDocumenti.Divider = false;
            this.toolBarCercaProcuraNeiDocumenti.Dock = System.Windows.Forms.DockStyle.None;
            this.toolBarCercaProcuraNeiDocumenti.DropDownArrows = true;
            this.toolBarCercaProcuraNeiDocumenti.ImageList = this._imgLstToolbar;
            this.toolBarCercaProcuraNeiDocumenti.Location = new System.Drawing.Point(210, 61);
            this.toolBarCercaProcuraNeiDocumenti.Name = "toolBarCercaProcuraNeiDocumenti";
            this.toolBarCercaProcuraNeiDocumenti.ShowToolTips = true;
            this.toolBarCercaProcuraNeiDocumenti.Size = new System.Drawing.Size(210, 21);
            this.toolBarCercaProcuraNeiDocumenti.TabIndex = 42;
            this.toolBarCercaProcuraNeiDocumenti.TextAlign = System.Windows.Forms.ToolBarTextAlign.Right;
            this.toolBarCercaProcuraNeiDocumenti.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.toolBarCercaProcuraNeiDocumenti_ButtonClick);
            //
            // BtnCercaProcuraDocumenti
            //
            this.BtnCercaProcuraDocumenti.ImageIndex = 0;
            this.BtnCercaProcuraDocumenti.Name = "BtnCercaProcuraDocumenti";
            this.BtnCercaProcuraDocumenti.Text = "Cerca tra i documenti della pratica";
            //
            // label3
            //
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(209, 23);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(116, 13);
            this.label3.TabIndex = 41;
            this.label3.Text = "Firma la procura alle liti:";
            //
            // RbFirmaProcura_NO
            //
            this.RbFirmaProcura_NO.AutoSize = true;
            this.RbFirmaProcura_NO.Location = new System.Drawing.Point(381, 22);
            this.RbFirmaProcura_NO.Name = "RbFirmaProcura_NO";
            this.RbFirmaProcura_NO.Size = new System.Drawing.Size(39, 17);
            this.RbFirmaProcura_NO.TabIndex = 40;
            this.RbFirmaProcura_NO.TabStop = true;
            this.RbFirmaProcura_NO.Text = "No";
            this.RbFirmaProcura_NO.UseVisualStyleBackColor = true;
            this.RbFirmaProcura_NO.CheckedChanged += new System.EventHandler(this.RbFirmaProcura_SI_NO_CheckedChanged);
            //
            // RbFirmaProcura_SI
            //
            this.RbFirmaProcura_SI.AutoSize = true;
            this.RbFirmaProcura_SI.Location = new System.Drawing.Point(337, 21);
            this.RbFirmaProcura_SI.Name = "RbFirmaProcura_SI";
            this.RbFirmaProcura_SI.Size = new System.Drawing.Size(34, 17);
            this.RbFirmaProcura_SI.TabIndex = 39;
            this.RbFirmaProcura_SI.TabStop = true;
            this.RbFirmaProcura_SI.Text = "Sì";
            this.RbFirmaProcura_SI.UseVisualStyleBackColor = true;
            this.RbFirmaProcura_SI.CheckedChanged += new System.EventHandler(this.RbFirmaProcura_SI_NO_CheckedChanged);
            //
            // PnlNir
            //
            this.PnlNir.Controls.Add(this._lblNir);
            this.PnlNir.Controls.Add(this._toolbarNIR);
            this.PnlNir.Controls.Add(this._txtNir);
            this.PnlNir.Controls.Add(this._chkEscludiNIR);
            this.PnlNir.Dock = System.Windows.Forms.DockStyle.Top;
            this.PnlNir.Location = new System.Drawing.Point(0, 85);
            this.PnlNir.Name = "PnlNir";
            this.PnlNir.Size = new System.Drawing.Size(790, 42);
            this.PnlNir.TabIndex = 59;
            //
            // PnlBottom
            //
            this.PnlBottom.Controls.Add(this._lbDimensione_2);
            this.PnlBottom.Controls.Add(this.label1);
            this.PnlBottom.Controls.Add(this._cmbMittente);
            this.PnlBottom.Controls.Add(this.labelMittente);
            this.PnlBottom.Controls.Add(this._ProgressBarDimensioneBusta);
            this.PnlBottom.Controls.Add(this._cmbRuolo);
            this.PnlBottom.Controls.Add(this._lbDimensione);
            this.PnlBottom.Controls.Add(this.label5);
            this.PnlBottom.Controls.Add(this.LblAvvisoDimensione);
            this.PnlBottom.Controls.Add(this._cmbFirmatario);
            this.PnlBottom.Controls.Add(this.LblAvvisoFirmaAtto);
            this.PnlBottom.Controls.Add(this._lbFirmatario);
            this.PnlBottom.Controls.Add(this._FlvFirmatari);
            this.PnlBottom.Controls.Add(this._lbFirmatari);
            this.PnlBottom.Controls.Add(this.label6);
            this.PnlBottom.Controls.Add(this.label8);
            this.PnlBottom.Controls.Add(this.label7);
            this.PnlBottom.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PnlBottom.Location = new System.Drawing.Point(0, 367);
            this.PnlBottom.Name = "PnlBottom";
            this.PnlBottom.Size = new System.Drawing.Size(790, 243);
            this.PnlBottom.TabIndex = 60;
            //
            // _lbDimensione_2
            //
            this._lbDimensione_2.AutoSize = true;
            this._lbDimensione_2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lbDimensione_2.ForeColor = System.Drawing.Color.Red;
            this._lbDimensione_2.Location = new System.Drawing.Point(515, 218);
            this._lbDimensione_2.Name = "_lbDimensione_2";
            this._lbDimensione_2.Size = new System.Drawing.Size(425, 16);
            this._lbDimensione_2.TabIndex = 56;
            this._lbDimensione_2.Text = "IMPORTANTE: INSERIRE TUTTI GLI ALLEGATI IN QUESTA BUSTA.";
            this._lbDimensione_2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this._lbDimensione_2.Visible = false;
            //
            // PnlAllegati
            //
            this.PnlAllegati.Controls.Add(this._toolbarAllegati);
            this.PnlAllegati.Controls.Add(this._toolbarConformità);
            this.PnlAllegati.Controls.Add(this.GpbAllegati);
            this.PnlAllegati.Dock = System.Windows.Forms.DockStyle.Top;
            this.PnlAllegati.Location = new System.Drawing.Point(0, 127);
            this.PnlAllegati.Name = "PnlAllegati";
            this.PnlAllegati.Size = new System.Drawing.Size(790, 240);
            this.PnlAllegati.TabIndex = 61;
            //
            // _btnAllegatoRinomina
            //
            this._btnAllegatoRinomina.ImageIndex = 4;
            this._btnAllegatoRinomina.Name = "_btnAllegatoRinomina";
            this._btnAllegatoRinomina.Text = "Rinomina allegato selezionato";
            this._btnAllegatoRinomina.ToolTipText = "Rinomina allegato selezionato";
            //
            // Imbustamento
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.PnlBottom);
            this.Controls.Add(this.PnlAllegati);
            this.Controls.Add(this.PnlNir);
            this.Controls.Add(this.PnlTop);
            this.MinimumSize = new System.Drawing.Size(790, 610);
            this.Name = "Imbustamento";
            this.Size = new System.Drawing.Size(790, 610);
            this.Load += new System.EventHandler(this.Imbustamento_Load);
            this.VisibleChanged += new System.EventHandler(this.Imbustamento_VisibleChanged);
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._FlvFirmatari)).EndInit();
            this.GpbAllegati.ResumeLayout(false);
            this.GpbAllegati.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._FlvAllegati)).EndInit();
            this.PnlTop.ResumeLayout(false);
            this.PnlTop.PerformLayout();
            this.PnlNir.ResumeLayout(false);
            this.PnlNir.PerformLayout();
            this.PnlBottom.ResumeLayout(false);
            this.PnlBottom.PerformLayout();
            this.PnlAllegati.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        /// <summary>
        /// Tipologia di allegato accettata, con la quantità minima ed eventualmente massima richiesta
        /// </summary>
        public class TipologieAllegatiDoc
        {
            /// <summary>
            /// Attachment type this entry offers in the dropdowns and dialogs.
            /// </summary>
            public TipologiaAllegato Tipo;
            /// <summary>
            /// Every entry built in this class starts at 0; GetTipologieAllegatoAccettabili raises
            /// it to 1 for the types it marks required.
            /// </summary>
            public short MinQuantità;
            /// <summary>
            /// No caller in this class passes it, so it stays null for every entry built here.
            /// </summary>
            public short? MaxQuantità;

            public TipologieAllegatiDoc(TipologiaAllegato Tipo, short MinQuantità, short? MaxQuantità = null)
            {
                this.Tipo = Tipo;
                this.MinQuantità = MinQuantità;
                this.MaxQuantità = MaxQuantità;
            }

            public static TipologieAllegatiDoc GetTipoAllegatoDefault()
            {
                // Semplice with minimum 0: the first entry of every list from
                // GetTipologieAllegatoAccettabili and the starting type in AggiungiAllegato.
                return new TipologieAllegatiDoc(TipologiaAllegato.Semplice, 0);
            }
        }
    }
}
