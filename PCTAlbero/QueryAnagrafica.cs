/*
 * Lets the user search a registry of people and companies through DatabaseConnector, shows the
 * results in a ListView and copies the chosen row into the surrounding form. popolaListview turns
 * each database record into a 20-slot string array, kept both in datiSoggetti and in the row's
 * Tag. caricaDati, GetRiferimentoParteControls and GetValoreSelezionato read those slots back by
 * fixed positions. Where the picked data goes depends on the nearest SequenceToplevel ancestor,
 * found when the parent changes: a ParteToplevel or AvvocatoToplevel receives it directly,
 * otherwise the text boxes of the enclosing form are located and filled. InizializzaLayout must
 * run before the column layout is applied, and filtra and caricaListView call it first.
 */
using System;
using System.Data;
using System.Web;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using Utilities;
using PCTLib;
using System.Linq;

namespace PCTAlbero
{
    public class QueryAnagrafica : UserControl
    {
        /// <summary>
        /// Slots of the per-subject string array built in popolaListview. Slots without a constant
        /// are filled there with literal indices: 4 address, 5 CAP, 6 city, 7 province, 13 user
        /// code, 14 user type code, 15 position, 16 procedural position, 17 nation, 19 sex.
        /// </summary>
        const int PosCognome = 0;
        const int PosNome = 1;
        const int PosCodFisc = 2;
        const int PosPiva = 3;
        const int PosDataNascita = 10;
        const int PosLuogoNascita = 11;
        const int PosProvNascita = 12;
        const int PosNaturaGiuridica = 18;
        /// <summary>
        /// The values double as image indices into the ListView's small image list, so the order of
        /// the images must match them.
        /// </summary>
        private enum TipoIcona
        {
            Persona = 0,
            Societa = 1
        };
        /// <summary>
        /// Selects which stored slot GetValoreSelezionato returns. These values are not array
        /// positions; GetValoreSelezionato maps them to slots through the Pos constants.
        /// </summary>
        public enum DatoAnagrafico
        {
            Cognome = 0,
            Nome = 1,
            DataNascita = 2,
            LuogoNascita = 3,
            ProvNascita = 4

        }
        private Label _lblSpiegazioneNoElementi;
        /// <summary>
        /// Must be set before the practice filter is used: filtra and caricaListView read the
        /// practice code from it when the practice toggle is pushed. InizializzaLayout reads the
        /// initial pushed state from it only if it is already set at that moment.
        /// </summary>
        public GuidaAdAlbero _guida = null;
        /// <summary>
        /// Maps each column to the identifier handed to LayoutListView, and stays null until
        /// InizializzaLayout has run. The identifiers 4, 5 and 6 are column ids, not the array
        /// slots 15, 16 and 19 that those columns display.
        /// </summary>
        private Dictionary<ColumnHeader, short> IdColListView = null;
        /// <summary>
        /// References to the host form's input boxes, found by GetRiferimentoParteControls or
        /// caricaCF. Any of them may be null, which pulisciControlli and caricaDati check before
        /// writing.
        /// </summary>
        private TextBox _txtNome = null;
        private TextBox _txtDenominazione = null;
        private TextBox _txtCodiceFiscalePIva = null;
        private TextBox _txtVia = null;
        private TextBox _txtCivico = null;
        private TextBox _txtCap = null;
        private TextBox _txtCitta = null;
        private ComboBox _cbProvincia = null;
        private ComboBox _cbNazione = null;

        private bool isFiltered;
        /// <summary>
        /// Passed to every DatabaseConnector. It defaults to CLIENTE and changes only through
        /// setUser.
        /// </summary>
        private TipoUtente TipoUser;
        /// <summary>
        /// True until the first Layout event that happens with a parent attached. While it is true,
        /// caricaListView also sets the width of the procedural-position column.
        /// </summary>
        private bool firstLoad;
        /// <summary>
        /// Guards InizializzaLayout so that the layout setup, and the queries it causes, run once
        /// per control.
        /// </summary>
        private bool layoutInizializzato = false;
        /// <summary>
        /// Nearest SequenceToplevel ancestor, cached in queryAnagraficaParentChanged; it decides
        /// where picked data is delivered.
        /// </summary>
        private SequenceToplevel _toplevel;
        private Label _lbNome;
        public TextBox _txtFiltro;
        public ToolBar _toolbarRicerca;
        private ToolBarButton _btFiltra;
        private ToolBarButton _btNoFiltro;
        private ToolBarButton _btSeparatore1;
        private ToolBarButton _btFiltroPratica;
        private ToolBarButton _btSeparatore2;
        private ToolBarButton _btScegli;
        public ListView _listview;
        private ColumnHeader ColCognome;
        private ColumnHeader ColNome;
        private ColumnHeader ColCodF;
        private ColumnHeader ColPIva;
        private ColumnHeader ColPosizione;
        private ColumnHeader ColPosProcessuale;
        private ToolBarButton _btSeparator3;
        private ToolBarButton _btPulisci;
        private ToolBarButton _btSeparatore4;
        private ToolBarButton _btSalvaInDB;
        private ColumnHeader ColSesso;
        /// <summary>
        /// Every record read in the last popolaListview, including records the list dropped as
        /// consecutive duplicates. Used as a fallback, matched by surname and name, when a row has
        /// no Tag; null until popolaListview first runs.
        /// </summary>
        private List<string[]> datiSoggetti;
        

        /// <summary>
        /// Adds no disposal of its own; only the base disposal runs.
        /// </summary>
        protected override void Dispose(System.Boolean disposing)
        {
            base.Dispose(disposing);
        }
        

        /// <summary>
        /// Builds the designer controls, attaches the shared image lists and sets the defaults:
        /// client user type, practice filter button enabled and first-load state on.
        /// </summary>
        public QueryAnagrafica() : base()
        {
            InitializeComponent();

            _toolbarRicerca.ImageList = PCTLib.Comuni.ListeDiImmagini.QueryAnagrafica_ToolbarRicerca;
            _listview.SmallImageList = PCTLib.Comuni.ListeDiImmagini.QueryAnagrafica_ListView;
            isFiltered = false;
            TipoUser = TipoUtente.CLIENTE;
            _btFiltroPratica.Enabled = true;
            firstLoad = true;            
        }

        /// <summary>
        /// Ha senso utilizzare questo metodo solo in Sezione Esecuzioni.
        /// Poter inizializzare il controllo solo quando la proprietà guida è stata impostata evita un logico
        /// numero di query dello schifo all'apertura di ogni maschera, che vengono però eseguite uan volta sola.
        /// </summary>
        public void InizializzaLayout()
        {            
            // Runs only once; later calls do nothing, so a _guida assigned after the first call no
            // longer affects the practice toggle.
            if (!layoutInizializzato)
            {
                if (_guida != null)
                {
                    // The practice filter starts pushed only when the guide reports the practice
                    // features as available.
                    _btFiltroPratica.Pushed = _guida.Dati.FunzionalitàPraticheDisponibile;
                }
                InizializzaListViewLayout();
                // Applies the stored column layout through the map just built, so the map must
                // exist first.
                LayoutListView.SetLayout(LayoutListView.Liste.Pct_QueryAnagrafica, _listview, IdColListView);
                layoutInizializzato = true;
            }
        }

        /// <summary>
        /// Builds the column-to-identifier map used when the column layout is loaded and saved.
        /// </summary>
        private void InizializzaListViewLayout()
        {
            IdColListView = new Dictionary<ColumnHeader, short>()
            {
                { ColCognome, PosCognome },
                { ColNome, PosNome },
                { ColCodF, PosCodFisc },
                { ColPIva, PosPiva },
                { ColPosizione, 4 },
                { ColPosProcessuale, 5 },
                { ColSesso, 6 }
            };
        }

        /// <summary>
        /// Affects only later searches; the list currently shown is not reloaded.
        /// </summary>
        public void setUser(TipoUtente us)
        {
            TipoUser = us;
        }

        /// <summary>
        /// Dispatches toolbar clicks. Each branch returns after handling its button, so at most one
        /// action runs per click. The save button acts only when the owning toplevel is a
        /// ParteToplevel.
        /// </summary>
        private void toolbarRicercaButtonClick(object sender, ToolBarButtonClickEventArgs e)
        {
            //filtro per cognome o denominazione
            if (e.Button == _btFiltra)
            {
                filtra();
                return;
            }
            
            //ripulisci il campo di ricerca e torna alla listview di default
            if (e.Button == _btNoFiltro)
            {
                // When the box was not already empty, clearing it raises TextChanged, which runs
                // filtra once with an empty filter before caricaListView reloads the default list.
                _txtFiltro.Text = "";
                caricaListView();
                isFiltered = false;
                // isFiltered was just set false, so the remove-filter button ends up disabled
                // here.
                _btNoFiltro.Enabled = isFiltered;
                return;
            }

            //selezione della figura desiderata
            if (e.Button == _btScegli)
            {
                caricaDati();
                return;
            }

            //imposta il filtro in base alle pratiche associate al cliente
            if (e.Button == _btFiltroPratica)
            {
                // Reloads using whatever state the toggle has when the click is handled: either
                // all subjects or only the practice's parties.
                caricaListView();
                return;
            }

            if (e.Button == _btPulisci)
            {
                pulisciPartecipante();
                return;
            }

            if (e.Button == _btSalvaInDB && _toplevel is ParteToplevel)
            {
                ((ParteToplevel)_toplevel).aggiungiParteInRubrica();
            }
        }


        //esegue il filtro dopo ogni carattere
        private void _txtFiltro_TextChanged(object sender, EventArgs e)
        {
            // Searches on every keystroke, so each change of the text opens a new query and
            // rebuilds the list.
            filtra();
        }

        /// <summary>
        /// Runs the search on the filter text. When the practice toggle is pushed, the query is
        /// restricted to the practice code from _guida; otherwise 0 is passed as the practice code.
        /// </summary>
        public void filtra()
        {
            InizializzaLayout();
            //disponibilità pulsante di ricerca
            _btNoFiltro.Enabled = _txtFiltro.Text.Length > 0;

            //preparazione query di ricerca
            var connessione = new DatabaseConnector(_btFiltroPratica.Pushed ? _guida.Dati.CodPratica : 0, _txtFiltro.Text, TipoUser);

            //esegui ricerca
            popolaListview(connessione);
        }

        /// <summary>
        /// Clears the currently chosen subject. Toplevels clear themselves; otherwise the cached
        /// boxes are emptied and then looked up again in the host form. In every case the shared
        /// sex value in Comuni is reset first.
        /// </summary>
        private void pulisciPartecipante()
        {
            PCTLib.Comuni.SessoPersona = "";
            if (_toplevel is AvvocatoToplevel)
            {
                ((AvvocatoToplevel)_toplevel).pulisciAvvocato();
            }
            else if (_toplevel is ParteToplevel)
            {
                ((ParteToplevel)_toplevel).pulisciParte(true);
            }
            else
            {
                // Clears through the references cached by the previous lookup, before they are
                // replaced.
                pulisciControlli();
                //ricerco bene tutti i riferimenti dei controlli nella maschera genitore
                GetRiferimentoParteControls(false);
            }
        }

        /// <summary>
        /// Empties each cached box and deselects the province and nation combos; null references
        /// are skipped.
        /// </summary>
        private void pulisciControlli()
        {
            if (_txtCodiceFiscalePIva != null)
                _txtCodiceFiscalePIva.Text = "";
            if (_txtNome != null)
                _txtNome.Text = "";
            if (_txtDenominazione != null)
                _txtDenominazione.Text = "";
            if (_txtVia != null)
                _txtVia.Text = "";
            if (_txtCivico != null)
                _txtCivico.Text = "";
            if (_txtCitta != null)
                _txtCitta.Text = "";
            if (_txtCap != null)
                _txtCap.Text = "";
            if (_cbProvincia != null)
                _cbProvincia.SelectedIndex = -1;
            if (_cbNazione != null)
                _cbNazione.SelectedIndex = -1;
        }

        /// <summary>
        /// Controlla se la riga è uguale all'ultima inserita
        /// </summary>
        /// <param name="lvi"></param>
        /// <returns></returns>
        private bool IsInCollection(ListViewItem lvi)
        {
            //Se non ci sono elementi andrà bene.
            if (_listview.Items.Count == 0)
                return false;

            //prendo l'ultimo elemento della collection che ho inserito.
            var itemTmp = _listview.Items[_listview.Items.Count - 1];
            //scorro le colonne per andare a controllare che non ci siano delle duplicazioni
            for (int i = 0; i < itemTmp.SubItems.Count; i++)
            {
                // Compares column by column against the last row added, so only consecutive
                // identical rows are caught. Example: results A, B, A add all three rows, while
                // results A, A, B add two.
                if (itemTmp.SubItems[i].Text != lvi.SubItems[i].Text)
                {
                    return false;
                }
            }

            //Se sono arrivato qui la parte corrente è identica all'ultima inserita
            return true;
        }

        /// <summary>
        /// Reloads the list from an open query. Each record becomes a 20-slot array stored in
        /// datiSoggetti and in the row's Tag, and the row shows seven of those slots. Birth data
        /// and sex are read only for natural persons and are left empty for everyone else.
        /// </summary>
        private void popolaListview(DatabaseConnector _connessione)
        {
            TipoIcona tipoIcona;
            var personaEmbeddedGiaCaricata = false;
            _listview.Items.Clear();

            _listview.BeginUpdate();
            datiSoggetti = new List<string[]>();
            while (_connessione.Read())
            {                
                //Escludo la parte che è (eventualmente) già presente nell'engineTree.
                if (_guida != null && _connessione.getCodUtente() == _guida.Dati.CodTitolarePratica)
                {
                    // The practice holder's record is kept only the first time it appears; later
                    // records with the same user code are skipped.
                    if (personaEmbeddedGiaCaricata)
                    {
                        continue;
                    }
                    else
                    {
                        personaEmbeddedGiaCaricata = true;
                    }
                }

                // Slots 8 and 9 are not filled here, so caricaDati's comparisons of those slots
                // with "True" give false for these rows.
                var dati = new string[20];
                dati[(PosCognome)] = _connessione.getCognome();
                dati[(PosNome)] = _connessione.getNome();
                dati[(PosCodFisc)] = _connessione.getCodiceFiscale();
                dati[(PosPiva)] = _connessione.getPIva();
                dati[4] = _connessione.getIndirizzo();
                dati[5] = _connessione.getCap();
                dati[6] = _connessione.getCitta();
                dati[7] = _connessione.getProvincia();
                dati[17] = _connessione.getNazione();
                // User codes are stored as text; caricaDati parses slot 13 back to an int.
                dati[13] = _connessione.getCodUtente().ToString();
                dati[14] = _connessione.getCodTipoUtente().ToString();
                dati[15] = _connessione.getPosizione();
                dati[16] = _connessione.getPosProcessuale();
                dati[PosNaturaGiuridica] = _connessione.getNaturaGiuridica();

                // The natural-person check on the legal-nature code picks the icon and decides
                // whether birth data and sex are read.
                if (Utilities.NaturaGiuridica.IsPersonaFisica(dati[PosNaturaGiuridica]))
                {
                    tipoIcona = TipoIcona.Persona;

                    var datonascita = _connessione.getDataNascita();
                    // The date is stored in the current culture's short date form. caricaDati
                    // parses it back with DateTime.Parse, which relies on that same culture.
                    dati[PosDataNascita] = datonascita == null ? "" : datonascita.Value.ToString("d");
                    dati[PosLuogoNascita] = _connessione.getLuogoNascita();
                    dati[PosProvNascita] = _connessione.getProvNascita();
                    dati[19] = _connessione.getSesso();
                }
                else
                {
                    tipoIcona = TipoIcona.Societa;
                    dati[PosDataNascita] = "";
                    dati[PosLuogoNascita] = "";
                    dati[PosProvNascita] = "";
                    dati[19] = "";
                }

                // Added to datiSoggetti before the duplicate check, so the stored list can hold
                // records that the ListView omits.
                datiSoggetti.Add(dati);
                // Visible columns are surname, name, tax code, VAT number, position, procedural
                // position and sex, in that order.
                var row = new ListViewItem(new[] { dati[(PosCognome)], dati[(PosNome)], dati[(PosCodFisc)], dati[(PosPiva)], dati[15], dati[16], dati[19] }, (int)tipoIcona);
                row.Tag = dati;
                if (!IsInCollection(row))
                {
                    _listview.Items.Add(row);
                }
            }
            _listview.EndUpdate();
        }

        /// <summary>
        /// Popola la ListView
        /// </summary>
        public void caricaListView()
        {
            // Sets up the layout on first use, so the column map exists before any reload.
            InizializzaLayout();
            try
            {
                // Sorting is turned off so rows stay in database order. GetValoreSelezionato reads
                // the data stored on the selected row, so it does not depend on that order.
                _listview.Sorting = SortOrder.None;

                DatabaseConnector connessione;
                if (_btFiltroPratica.Pushed == false)
                {
                    // Without the practice filter, every distinct subject is listed. The
                    // procedural-position column is collapsed to width 0 only while firstLoad is
                    // true, so later reloads leave its width as it is.
                    connessione = new DatabaseConnector(0, TipoDato.TUTTIDISTINCT, TipoUser);
                    if (firstLoad)
                        ColPosProcessuale.Width = 0;
                }
                else
                {
                    // With the filter pushed, only the parties of the current practice are listed,
                    // and the procedural-position column gets 120 pixels on first load.
                    connessione = new DatabaseConnector(_guida.Dati.CodPratica, TipoDato.PARTI_PRATICA, TipoUser);
                    if (firstLoad)
                        ColPosProcessuale.Width = 120;
                }

                popolaListview(connessione);


            }
            finally
            {
                // Runs even when the query throws, and that exception still propagates afterwards.
                // A list with exactly one row is auto-selected and loaded when the toplevel has no
                // valid subject yet; the true argument is passed on to the toplevel loaders.
                if (_listview.Items.Count == 1                        //data la selezione della parte con la sola combo                
                        && !IsPersonaGiàScelta())
                {
                    _listview.Items[0].Selected = true;
                    _listview.Select();
                    caricaDati(true);
                }
            }
                       

        }

        /// <summary>
        /// True when a SequenceToplevel ancestor is known and reports itself valid. With no
        /// toplevel it is false, so caricaListView's auto-selection proceeds.
        /// </summary>
        private bool IsPersonaGiàScelta()
        {
            return _toplevel != null && _toplevel != null && _toplevel.valido;
        }

        /// <summary>
        /// Double-click path for reference elements: copies only the selected row's tax code, or
        /// its VAT number when the tax code is empty, into the CodiceFiscaleLista edit two levels
        /// up. The edit reference is fetched on first use and then cached.
        /// </summary>
        private void caricaCF()
        {
             //se c'è una selezione allora...
            if (_listview.SelectedIndices.Count > 0)
            {
                ListViewItem item = _listview.Items[_listview.SelectedIndices[0]];
                
                //l'elemento corrente della listview
                String cf = item.SubItems[2].Text;
                String piva = item.SubItems[3].Text;

                if (_txtCodiceFiscalePIva == null)
                {
                    _txtCodiceFiscalePIva = ((CodiceFiscaleLista)this.Parent.Parent)._edit;
                }
                _txtCodiceFiscalePIva.Text = cf != "" ? cf : piva;
            }
        }

        /// <summary>
        /// Carica nella lista i partecipanti ammessi per la sezione indicata
        /// </summary>
        /// <param name="partecipanti"></param>
        /// <param name="elemento"></param>
        /// <param name="tipoDiAtto"></param>
        /// <param name="CF_old"></param>
        /// <returns></returns>
        public bool CaricaListeEstensioneAnagrafica(Elemento partecipanti, Elemento elemento, Documento tipoDiAtto, string CF_old)
        {
            string codFiscale = "";
            string pIva = "";
            string cognome = "";
            string nome = "";
            string sNatura = "";
            string sID = "";
            bool bInserisciParteDebitore = false;
            bool bInserisciParteCreditore = false;
            bool bInserisciParteDatiTerzo = false;
            bool bInserisciParteAvvocato = false;

            // The parent element's name picks the section. Any other name leaves every flag false,
            // so no participant is listed and no explanation is shown.
            switch (elemento.padre._sNome.ToLower())
            {
                case "datiprocedente": bInserisciParteCreditore = true; break;
                case "datidebitore": bInserisciParteDebitore = true; break;
                case "datiterzo": bInserisciParteDatiTerzo = true; break;
                case "riferimentoavvocato": bInserisciParteAvvocato = true; break;
            }

            //Se la lista delle persone da caricare è il datiprocedente, attivo il caricamento da rubrica.
            bool bInserisciParteRubrica = bInserisciParteCreditore && tipoDiAtto.name != "IscrizioneRuoloPignoramento"
                                            && tipoDiAtto.categoria.sNome == "Introduttivi-siecic-esecuzioni";
            // The rubrica flag is set for a creditor section of an introductory enforcement act
            // other than IscrizioneRuoloPignoramento; then Parte, ControParte and Altro are all
            // listed. Otherwise each section lists only its own kind. Example: a datidebitore
            // section lists only ControParte entries.
            _listview.Items.Clear();
            _listview.BeginUpdate();

            //Scorriamo la lista delle parti e delle controparti
            foreach (Elemento soggetto in partecipanti.lista)
            {
                // This default icon is overwritten by ottieniSoggetto, based on the legal nature,
                // whenever the subject is read.
                TipoIcona tipoIcona = TipoIcona.Persona;
                // Only the surname is reset for each participant. A row is added only when the
                // surname ends up non-empty, so kinds that are not read produce no row.
                cognome = "";
                switch (soggetto.sNome)
                {
                    case "Parte":
                        tipoIcona = TipoIcona.Persona;
                        if (bInserisciParteRubrica || bInserisciParteCreditore)
                            ottieniSoggetto(soggetto, out codFiscale, out pIva, out cognome, out nome, out sNatura, out sID, out tipoIcona);
                        break;
                    case "Attore":
                        tipoIcona = TipoIcona.Persona;
                        break;
                    case "Convenuto":
                        tipoIcona = TipoIcona.Persona;
                        break;
                    case "Chiamato":
                        tipoIcona = TipoIcona.Persona;
                        break;

                    case "ControParte":
                        tipoIcona = TipoIcona.Persona;
                        if (bInserisciParteRubrica || bInserisciParteDebitore)
                            ottieniSoggetto(soggetto, out codFiscale, out pIva, out cognome, out nome, out sNatura, out sID, out tipoIcona);
                        break;

                    case "Altro":
                        tipoIcona = TipoIcona.Persona;
                        if (bInserisciParteRubrica || bInserisciParteDatiTerzo)
                            ottieniSoggetto(soggetto, out codFiscale, out pIva, out cognome, out nome, out sNatura, out sID, out tipoIcona);
                        break;

                    // Lawyers are read by child name rather than by position, and no VAT number is
                    // taken from them.
                    case "Avvocato":
                        tipoIcona = TipoIcona.Persona;
                        if (bInserisciParteAvvocato)
                        {
                            cognome = soggetto.getElemento("cognome", false).sValore;
                            codFiscale = soggetto.getElemento("codiceFiscale", false).sValore;
                            nome = soggetto.getElemento("nome", false).sValore;
                        }
                        break;
                    case "SportelloProssimita": tipoIcona = TipoIcona.Societa; break;
                    // Any participant kind not listed here aborts the whole load with an
                    // exception.
                    default: throw new Exception("Tipo di partecipante non riconosciuto.");
                }

                if (!String.IsNullOrEmpty(cognome))
                {
                    // Rows from this path carry no Tag, so caricaDati falls back to matching
                    // datiSoggetti by surname and name.
                    ListViewItem item = new ListViewItem(new string[] { cognome, nome, codFiscale, pIva, "", "", "" }, (int)tipoIcona);
                    _listview.Items.Add(item);
                }
            }

            string sSpiegazione = "";

            _listview.EndUpdate();
            // The explanation is built only when the list is empty. Otherwise sSpiegazione stays
            // empty and SetTextLabelSpiegazione hides the label.
            if (_listview.Items.Count == 0)
            {
                if (bInserisciParteCreditore)
                {
                    // The role name is passed through Comuni.SostituisciParteControparte when the
                    // act requests the substitution; otherwise the literal 'Parte' is shown.
                    string creCreditore = tipoDiAtto.SostituisciParteControparteConCreditoreDebitore() ? PCTLib.Comuni.SostituisciParteControparte(PCTLib.Comuni.PARTE) : "Parte";
                    sSpiegazione = "Per compilare la sezione il nominativo deve essere prima acquisito tra i Partecipanti qualificati come '" + creCreditore + "'";
                }
                else if (bInserisciParteDebitore)
                {
                    string creDebitore = tipoDiAtto.SostituisciParteControparteConCreditoreDebitore() ? PCTLib.Comuni.SostituisciParteControparte(PCTLib.Comuni.CONTROPARTE) : "ControParte";
                    sSpiegazione = "Per compilare la sezione il nominativo deve essere prima acquisito tra i Partecipanti qualificati come '" + creDebitore + "'";
                }
                else if (bInserisciParteDatiTerzo)
                {
                    sSpiegazione = "Per compilare la sezione il nominativo deve essere prima acquisito tra i Partecipanti qualificati come 'Altro'";
                }
                else if (bInserisciParteAvvocato)
                {
                    sSpiegazione = "Per compilare la sezione il nominativo deve essere prima acquisito tra i Soggetti qualificati come 'Avvocato'";
                }
            }
            SetTextLabelSpiegazione(sSpiegazione);

            // Reports whether the previously stored code is still among the listed subjects.
            return verificaCF(CF_old);
        }

        /// <summary>
        /// Shows the label only for non-blank text, so a call with no argument clears and hides it.
        /// </summary>
        private void SetTextLabelSpiegazione(string text = "")
        {
            _lblSpiegazioneNoElementi.Text = text;
            _lblSpiegazioneNoElementi.Visible = !String.IsNullOrWhiteSpace(text);
        }

        /// <summary>
        /// Searches the listed rows for CF_old in either the tax-code column or the VAT column. An
        /// empty CF_old returns false without scanning.
        /// </summary>
        private bool verificaCF(string CF_old)
        {
            bool CF_usato = false;
            if (CF_old != "")
            {
                foreach(ListViewItem item in _listview.Items)
                {
                    if (item.SubItems[2].Text.Equals(CF_old) || item.SubItems[3].Text.Equals(CF_old))
                    {
                        CF_usato = true;
                        break;
                    }
                }
            }
            return CF_usato;
        }

        /// <summary>
        /// Estrae i dati anagrafici di un soggetto
        /// </summary>
        /// <param name="soggetto"></param>
        /// <param name="codFiscale"></param>
        /// <param name="pIva"></param>
        /// <param name="denominazione"></param>
        /// <param name="sNome"></param>
        /// <param name="sNatura"></param>
        /// <param name="sID"></param>
        /// <param name="icona"></param>
        private void ottieniSoggetto(Elemento soggetto, out string codFiscale, out string pIva, out string denominazione, out string sNome, out string sNatura, out string sID, out TipoIcona icona)
        {
            // Expects the subject's first three children to be denominazione, nome and the code,
            // in that order.
            denominazione   = ((Elemento)soggetto.lista[0]).sValore;
            sNome           = ((Elemento)soggetto.lista[1]).sValore;
            sID             = soggetto.getAttributo("ID", false).sValore;

            var naturaGiuridica = soggetto.getAttributo("naturaGiuridica", false);
            var indiceEnum = naturaGiuridica.indiceEnumeration();
            // The legal nature's description is the second string of the selected enumeration
            // entry; with no entry selected it is empty.
            sNatura = indiceEnum >= 0 ? ((String[])naturaGiuridica.lista[indiceEnum])[1] : "";

            string codice = ((Elemento)soggetto.lista[2]).sValore;
            // The single code goes to the tax-code output for natural persons and to the VAT
            // output otherwise, with the matching icon.
            if (Utilities.NaturaGiuridica.IsPersonaFisicaFromDescrizione(sNatura))
            {
                icona = TipoIcona.Persona;
                codFiscale = codice;
                pIva = "";
            }
            else
            {
                icona = TipoIcona.Societa;
                codFiscale = "";
                pIva = codice;
            }
        }

        /// <summary>
        /// Seleziona gli altri campi della ricerca
        /// </summary>
        private void caricaDati(bool bCaricoUnicoAvvocatoAssociato = false)
        {
            //se c'è una selezione allora...
            if (_listview.SelectedIndices.Count > 0)
            {
                // Clearing runs before the new data is read, so a failure below leaves the
                // previous subject already cleared.
                pulisciPartecipante(); //cancellazione dati ultimo soggetto aggiunto.

                //...carica sugli rispettivi controlli di riferimento i valori della ListView
                ListViewItem item = _listview.Items[_listview.SelectedIndices[0]];

                try
                {
                    // Uses the data stored on the row. Rows without it are matched by surname and
                    // name only, and the first stored match wins. With no match, dati is null and
                    // the indexing below throws into the catch.
                    var dati = item.Tag as string[] ?? datiSoggetti.Find(x => x[0].Equals(item.SubItems[0].Text) && x[1].Equals(item.SubItems[1].Text));
                    int CodUtente = 0;
                    // An unparsable code leaves CodUtente at 0.
                    int.TryParse(dati[13], out CodUtente);
                    // Sex is shared through Comuni before any loader runs.
                    PCTLib.Comuni.SessoPersona = dati[19];
                    if (_toplevel is ParteToplevel)
                    {
                        var parte = (ParteToplevel)_toplevel;                        
                        // Arguments follow the slot layout from popolaListview; an empty
                        // birth-date slot becomes null.
                        if (parte.caricaDati(dati[0], dati[1], dati[2], dati[3], dati[4], dati[5], dati[6], dati[7], dati[17],dati[19]
                                            , dati[8] == "True", dati[9] == "True", dati[PosDataNascita] == "" ? default(DateTime?) : DateTime.Parse(dati[PosDataNascita]), dati[PosLuogoNascita], dati[PosProvNascita], dati[PosNaturaGiuridica],bCaricoUnicoAvvocatoAssociato))
                        {
                            // The user code is bound only when the toplevel accepts the data;
                            // otherwise it is reset to 0.
                            parte.settaCodiceUtente(CodUtente);
                        }
                        else
                        {
                            parte.settaCodiceUtente(0);
                        }
                    }
                    else if (_toplevel is AvvocatoToplevel)//impostiamo il riferimento all'avvocato della parte sul datirifavvocatonominato
                    {
                        var avvocato = (AvvocatoToplevel)_toplevel;
                        avvocato.caricaDati(dati[0], dati[1], dati[2], dati[3], dati[4], dati[5], dati[6], dati[7], dati[17],
                                            dati[PosDataNascita] == "" ? default(DateTime?) : DateTime.Parse(dati[PosDataNascita]),
                                            dati[PosLuogoNascita], dati[PosProvNascita],bCaricoUnicoAvvocatoAssociato);                        
                    }
                    else
                    {
                        // Finds the host form's boxes and, because true is passed, fills address,
                        // province and nation from the selected row; the name and code boxes are
                        // set below.
                        GetRiferimentoParteControls(true);

                        //...cognome/denominazione
                        if (_txtNome != null)
                        {
                            if (dati[1] != "")
                                _txtNome.Text = dati[1];
                            else
                                _txtNome.Text = "";
                        }

                        if (_txtDenominazione != null)
                            _txtDenominazione.Text = dati[0];

                        if (_txtCodiceFiscalePIva != null)
                        {
                            // The tax code has priority; the VAT number is used only when the tax
                            // code is empty.
                            if (dati[2] != "")
                                _txtCodiceFiscalePIva.Text = dati[2];
                            else
                                _txtCodiceFiscalePIva.Text = dati[3];
                        }
                    }
                }
                catch (Exception e)
                {
                    // Exceptions are swallowed here; they are shown and logged only in debug mode.
                    if (Utilities.Utilita.sonoInDebug())
                    {
                        MessageBox.Show("ATTENZIONE PROGRAMMATORE! Eccezione non gestita! Metodo:  QueryAnagrafica.CaricaDati \n\n" + e.Message, "ATTENZIONE!", MessageBoxButtons.OK);
                        Utilities.GestioneErrori.WriteLogError(VarUtilities.LogType.PCT_Generici, e);
                    }
                }
            }
        }
        
        /// <summary>
        /// On the first Layout event with a parent, hides the position, procedural-position and sex
        /// columns and the filter buttons when the control is hosted in a CodiceFiscaleLista for a
        /// reference element. firstLoad then turns false whatever the host, which also stops
        /// caricaListView from adjusting column widths.
        /// </summary>
        private void queryAnagraficaLayout(object sender, LayoutEventArgs e)
        {
            if (firstLoad && this.Parent != null)
            {
                if ((Controllo)this.Parent.Parent is CodiceFiscaleLista && ((CodiceFiscaleLista)this.Parent.Parent)._elemento.IsElementoRef())
                {
                    ColPosizione.Width = 0;
                    ColPosProcessuale.Width = 0;
                    ColSesso.Width = 0;
                    _btNoFiltro.Visible = false;
                    _btFiltroPratica.Visible = false;
                    _btSeparatore1.Visible = false;
                    _btSeparatore2.Visible = false;
                    _listview.Refresh();
                }
                firstLoad = false;
            }
        }

        /// <summary>
        /// Walks up from this control to the nearest SequenceToplevel ancestor and caches it. If
        /// none is found, the previous value is kept.
        /// </summary>
        private void queryAnagraficaParentChanged(object sender, EventArgs e)
        {
            Control parent = this;
            while (parent.Parent != null)
            {
                parent = parent.Parent;
                if (parent is SequenceToplevel)
                {
                    _toplevel = (SequenceToplevel)parent;
                    return;
                }
            }
        }

        /// <summary>
        /// Esegue il giro completo degli item del genitore per prendere le referenze degli stessi
        /// per non creare errori di riferimento nell'esecuzione del programma.
        /// </summary>
        /// <param name="RiempiDati"></param>
        private void GetRiferimentoParteControls(bool RiempiDati)
        {
            // These three references are reset so that boxes from an earlier lookup are not
            // written. The address and combo references are not reset here.
            _txtNome = null;
            _txtDenominazione = null;
            _txtCodiceFiscalePIva = null;

            Provincia controlloProv = null;

            //cerco il padre(caselle di testo con I dati dei soggetti) tenendo conto che ParteLeaf
            //ha anche dei radiobutton!! oppure un codice fiscale 
            
            //controllo se il parent è del tipo NamedChoiceParte. Questo deve essere fatto perchè il genitore della queryanagrafica, in quel caso,
            //non è la vera e propria leaf, ma una user control che ne ha altri come controlli. Quindi esegui questo codice se la leaf
            //che ha come controllo genitore una namedchoicecontrol è la parte.

            if (this.Parent.Parent is NamedChoiceParte)
            {
                // In a named choice the grandparent holds the fields. With 'dettagli' chosen, the
                // first two Edits of the inner leaf are taken as name and surname; otherwise the
                // first element is a tax-code control.
                NamedChoiceParte nam = (NamedChoiceParte)this.Parent.Parent;
                if (nam._comboChoice.SelectedItem.ToString().ToLower() == "dettagli")
                {
                    SequenceLeaf leaf = (SequenceLeaf)nam._pnDisabilitabile.Controls["_elementi"].Controls[0];

                    _txtNome = ((Edit)leaf._elementi.Controls[0])._edit;
                    _txtDenominazione = ((Edit)leaf._elementi.Controls[1])._edit;
                }
                else if (((NamedChoiceParte)this.Parent.Parent)._pnDisabilitabile.Controls["_elementi"].Controls[0] is CodiceFiscale)
                {
                    _txtCodiceFiscalePIva = ((CodiceFiscale)((NamedChoiceParte)this.Parent.Parent)._pnDisabilitabile.Controls["_elementi"].Controls[0])._edit;
                }
                else if (((NamedChoiceParte)this.Parent.Parent)._pnDisabilitabile.Controls["_elementi"].Controls[0] is CodiceFiscalePIva)
                {
                    _txtCodiceFiscalePIva = ((CodiceFiscalePIva)((NamedChoiceParte)this.Parent.Parent)._pnDisabilitabile.Controls["_elementi"].Controls[0])._edit;
                }
            }
            else
            {
             
                // Precondition: on this path the grandparent must be a CodiceFiscaleLista, or the
                // cast throws.
                _txtCodiceFiscalePIva = ((CodiceFiscaleLista)this.Parent.Parent)._edit;
                
                //controllo se c'è un elemento selezionato dalla lista.
                ListViewItem item = null;
                string[] dati = null;
                // Address fields are located only when a row is selected; with no selection, only
                // the code box is found.
                if (_listview.SelectedItems.Count > 0)
                {
                    //prendo il suo riferimento in item.
                    item = _listview.Items[_listview.SelectedIndices[0]];                    
                    dati = item.Tag as string[];
                    if (dati == null && datiSoggetti != null)
                    {
                        //estraggo i dati dell'utente sulla base dei riferimenti dell'item estratto dalla listview.
                        dati = datiSoggetti.Find(x => x[0].Equals(item.SubItems[0].Text) && x[1].Equals(item.SubItems[1].Text));                        
                    }

                    //vado a cercare quali item ci sono nella maschera genitore della queryanagrafica
                    foreach (Control ctrl in this.Parent.Parent.Parent.Controls) //user controll
                    {
                        //Trovo il controllo di tipo Edit e scelgo il TextBox grazie alla stringa nome
                        if (ctrl is Edit)
                        {
                            // Edits are matched by their element name, ignoring case. 'civico' is
                            // matched but left untouched.
                            var edit = (Edit)ctrl;
                            if (edit._elemento.sNome.ToLower() == "nome")
                            {
                                _txtNome = edit._edit;
                                if (dati != null)
                                {
                                    // aggiungiControllo aligns the element with the data even when
                                    // RiempiDati is false: an empty value removes a used element,
                                    // and a non-empty value adds a placeholder. Text is written
                                    // only when RiempiDati is true.
                                    if (aggiungiControllo(dati[1], edit))
                                    {
                                        if (RiempiDati)
                                            _txtNome.Text = dati[1];
                                    }
                                }
                                // Saved after each match, whether or not any data was applied.
                                edit.salvaDatiPct();
                            }
                            else if (edit._elemento.sNome.ToLower() == "cognome")
                            {
                                _txtDenominazione = edit._edit;
                                if (dati != null)
                                {
                                    if (aggiungiControllo(dati[0], edit))
                                    {
                                        if (RiempiDati)
                                            _txtDenominazione.Text = dati[0];
                                    }
                                }
                                edit.salvaDatiPct();
                            }
                            else if (edit._elemento.sNome.ToLower() == "via")
                            {
                                _txtVia = edit._edit;
                                if (dati != null)
                                {
                                    if (aggiungiControllo(dati[4], edit))
                                    {
                                        if (RiempiDati)
                                            _txtVia.Text = dati[4];
                                    }
                                }
                                edit.salvaDatiPct();
                            }
                            else if (edit._elemento.sNome.ToLower() == "civico")
                            { }
                            else if (edit._elemento.sNome.ToLower() == "cap")
                            {
                                _txtCap = edit._edit;
                                if (dati != null)
                                {
                                    if (aggiungiControllo(dati[5], edit))
                                    {
                                        if (RiempiDati)
                                            _txtCap.Text = dati[5];
                                    }
                                }
                                edit.salvaDatiPct();
                            }
                            else if (edit._elemento.sNome.ToLower() == "localita")
                            {
                                _txtCitta = edit._edit;
                                if (dati != null)
                                {
                                    if (aggiungiControllo(dati[6], edit))
                                    {
                                        if (RiempiDati)
                                            _txtCitta.Text = dati[6];
                                        
                                    }
                                }
                                edit.salvaDatiPct();
                            }
                        }
                        else if (ctrl is Provincia)
                        {
                            //Trovo la ComboProvincia
                            controlloProv = (Provincia)ctrl;
                            _cbProvincia = controlloProv._comboProvincia;
                        }
                        else if (ctrl is Nazione)
                        {
                            //Trovo la ComboNazione
                            var controlloNaz = (Nazione)ctrl;
                            _cbNazione = controlloNaz._comboNazione;
                            // elimina is called on both nation and province before the row's
                            // values are applied; with RiempiDati false or no row data, nothing
                            // here adds them back. controlloProv is set only by an earlier
                            // Provincia in this loop, so that control must precede the Nazione.
                            controlloNaz.elimina(false, false, true);

                            controlloProv.elimina(false, false, true);   

                            if (RiempiDati && dati != null)
                            {
                                //estraggo la nazione e la provincia da porre alla freferenza della ricerca e creazione.
                                if (dati[17] != null)
                                {
                                    // Nation first, then province: each is selected and saved only
                                    // when aggiungiControllo reports a non-empty value.
                                    if (aggiungiControllo(dati[17].ToString(), null,null, controlloNaz))
                                    {
                                        controlloNaz.selectItem(dati[17].ToString());
                                        controlloNaz.salvaDatiPct();
                                    }
                                }
                                if (dati[7] != null)
                                {
                                    if (aggiungiControllo(dati[7].ToString(), null, controlloProv,null))
                                    {
                                        controlloProv.selectItem(dati[7].ToString());
                                        controlloProv.salvaDatiPct();
                                    }
                                }

                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Disabilita il controllo se non ci sono dati nella rubrica ma ci sono dati nel controllo a video
        /// Abilita il controllo se ci sono dati nella rubrica ma non ci sono dati nel controllo a video
        /// </summary>
        /// <param name="dato">Il valore da controllare</param>
        /// <param name="ctrlEdit">Il tipo Edit del controllo</param>
        /// <param name="ctrlProvincia"></param>
        /// <returns>Se il controllo è da considerare Attivo o non</returns>
        private bool aggiungiControllo(string dato, Edit ctrlEdit = null, Provincia ctrlProvincia = null, Nazione ctrlNazione = null)
        {
            bool bIsAttivo = false;

            // Only the first non-null control among Edit, Provincia and Nazione is handled.
            // Example: dato "" with a USATO edit removes the element and returns false; dato "ABC"
            // with a SEGNAPOSTO edit adds it and returns true. With no control at all, the result
            // is false.
            if (ctrlEdit != null)
            {
                if (String.IsNullOrEmpty(dato))
                {
                    if (ctrlEdit._elemento.nStato == PCTLib.Elemento.Stato.USATO)
                        ctrlEdit.elimina(false, false, true);
                }
                else
                {
                    if(ctrlEdit._elemento.nStato == PCTLib.Elemento.Stato.SEGNAPOSTO)
                        ctrlEdit.aggiungi();
                    bIsAttivo = true;
                }
            }
            else if (ctrlProvincia != null)
            {
                if(String.IsNullOrEmpty(dato))
                {
                    if (ctrlProvincia._elemento.nStato == PCTLib.Elemento.Stato.USATO)
                        ctrlProvincia.elimina(false, false, true);
                   
                }
                else
                {
                    if (ctrlProvincia._elemento.nStato == PCTLib.Elemento.Stato.SEGNAPOSTO)
                        ctrlProvincia.aggiungi();
                    
                    bIsAttivo = true;
                }
            }
            else if (ctrlNazione != null)
            {
                if (String.IsNullOrEmpty(dato))
                {
                    if (ctrlNazione._elemento.nStato == PCTLib.Elemento.Stato.USATO)
                        ctrlNazione.elimina(false, false, true);
                }
                else
                {
                    if (ctrlNazione._elemento.nStato == PCTLib.Elemento.Stato.SEGNAPOSTO)
                        ctrlNazione.aggiungi();
                    
                    bIsAttivo = true;
                }
            }
            return bIsAttivo;
        }

        /// <summary>
        /// Restituisce un dato di una determinata persona
        /// </summary>
        /// <param name="DatoDaOttenere">COGNOME; NOME; DATANASCITA; LUOGONASCITA; PROVNASCITA</param>
        /// <returns>Solo se hai selezionato una persona dalla Lista</returns>
        public string GetValoreSelezionato(DatoAnagrafico DatoDaOttenere)
        {
            try
            {
                // Only a single selected row yields a value; any other selection returns empty.
                if (_listview.SelectedItems.Count == 1)
                {
                    // Each row built from the database carries its own stored data.
                    var datiRiga = (string[])_listview.SelectedItems[0].Tag;
                    int Posizione = -1;
                    // Maps the requested item to its array slot. For example, DataNascita maps to
                    // slot 10, which holds the short date text, or empty for companies.
                    if (DatoDaOttenere == DatoAnagrafico.Cognome)
                        Posizione = PosCognome;
                    else if (DatoDaOttenere == DatoAnagrafico.Nome)
                        Posizione = PosNome;
                    else if (DatoDaOttenere == DatoAnagrafico.DataNascita)
                        Posizione = PosDataNascita;
                    else if (DatoDaOttenere == DatoAnagrafico.LuogoNascita)
                        Posizione = PosLuogoNascita;
                    else if (DatoDaOttenere == DatoAnagrafico.ProvNascita)
                        Posizione = PosProvNascita;

                    // The data comes from the row, which only popolaListview fills. Rows from
                    // CaricaListeEstensioneAnagrafica carry none, so an empty string is returned.
                    return datiRiga[Posizione];
                }
            }
            catch { }
            // Also reached after any exception in the lookup, which the empty catch discards.
            return "";
        }


        /// <summary>
        /// Designer setup: builds the list with seven columns, the filter box, the toolbar and the
        /// hidden explanation label, and wires the event handlers. The design-time ascending sort
        /// is switched off later by caricaListView.
        /// </summary>
        private void InitializeComponent()
        {
            this._listview = new System.Windows.Forms.ListView();
            this.ColCognome = new System.Windows.Forms.ColumnHeader();
            this.ColNome = new System.Windows.Forms.ColumnHeader();
            this.ColCodF = new System.Windows.Forms.ColumnHeader();
            this.ColPIva = new System.Windows.Forms.ColumnHeader();
            this.ColPosizione = new System.Windows.Forms.ColumnHeader();
            this.ColPosProcessuale = new System.Windows.Forms.ColumnHeader();
            this.ColSesso = new System.Windows.Forms.ColumnHeader();
            this._txtFiltro = new System.Windows.Forms.TextBox();
            this._lbNome = new System.Windows.Forms.Label();
            this._toolbarRicerca = new System.Windows.Forms.ToolBar();
            this._btFiltra = new System.Windows.Forms.ToolBarButton();
            this._btNoFiltro = new System.Windows.Forms.ToolBarButton();
            this._btSeparatore1 = new System.Windows.Forms.ToolBarButton();
            this._btFiltroPratica = new System.Windows.Forms.ToolBarButton();
            this._btSeparatore2 = new System.Windows.Forms.ToolBarButton();
            this._btScegli = new System.Windows.Forms.ToolBarButton();
            this._btSeparator3 = new System.Windows.Forms.ToolBarButton();
            this._btPulisci = new System.Windows.Forms.ToolBarButton();
            this._btSeparatore4 = new System.Windows.Forms.ToolBarButton();
            this._btSalvaInDB = new System.Windows.Forms.ToolBarButton();
            this._lblSpiegazioneNoElementi = new System.Windows.Forms.Label();
            this.SuspendLayout();
            //
            // _listview
            //
            this._listview.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)); 
            this._listview.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.ColCognome,
            this.ColNome,
            this.ColCodF,
            this.ColPIva,
            this.ColPosizione,
            this.ColPosProcessuale,
            this.ColSesso});
            this._listview.FullRowSelect = true;
            this._listview.HideSelection = false;
            this._listview.LabelWrap = false;
            this._listview.Location = new System.Drawing.Point(198, 22);
            this._listview.MultiSelect = false;
            this._listview.Name = "_listview";
            this._listview.Size = new System.Drawing.Size(402, 149);
            this._listview.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this._listview.TabIndex = 6;
            this._listview.UseCompatibleStateImageBehavior = false;
            this._listview.View = System.Windows.Forms.View.Details;
            this._listview.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this._listview_MouseDoubleClick);
            //
            // ColCognome
            //
            this.ColCognome.Text = "Cognome/Denominazione";
            this.ColCognome.Width = 214;
            //
            // ColNome
            //
            this.ColNome.Text = "Nome";
            this.ColNome.Width = 94;
            //
            // ColCodF
            //
            this.ColCodF.Text = "Codice Fiscale";
            this.ColCodF.Width = 125;
            //
            // ColPIva
            //
            this.ColPIva.Text = "Partita IVA";
            this.ColPIva.Width = 100;
            //
            // ColPosizione
            //
            this.ColPosizione.Text = "Posizione";
            this.ColPosizione.Width = 100;
            //
            // ColPosProcessuale
            //
            this.ColPosProcessuale.Text = "Posiz. processuale";
            this.ColPosProcessuale.Width = 120;
            //
            // ColSesso
            //
            this.ColSesso.Text = "Sesso";
            this.ColSesso.Width = 50;
            //
            // _txtFiltro
            //
            this._txtFiltro.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this._txtFiltro.Location = new System.Drawing.Point(198, 0);
            this._txtFiltro.Name = "_txtFiltro";
            this._txtFiltro.Size = new System.Drawing.Size(217, 20);
            this._txtFiltro.TabIndex = 9;
            this._txtFiltro.TextChanged += new System.EventHandler(this._txtFiltro_TextChanged);
            //
            // _lbNome
            //
            this._lbNome.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lbNome.Location = new System.Drawing.Point(44, 3);
            this._lbNome.Name = "_lbNome";
            this._lbNome.Size = new System.Drawing.Size(150, 17);
            this._lbNome.TabIndex = 13;
            this._lbNome.Text = "Ricerca dati anagrafici";
            //
            // _toolbarRicerca
            //
            this._toolbarRicerca.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right));
            this._toolbarRicerca.Appearance = System.Windows.Forms.ToolBarAppearance.Flat;
            this._toolbarRicerca.AutoSize = false;
            this._toolbarRicerca.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
            this._btFiltra,
            this._btNoFiltro,
            this._btSeparatore1,
            this._btFiltroPratica,
            this._btSeparatore2,
            this._btScegli,
            this._btSeparator3,
            this._btPulisci,
            this._btSeparatore4,
            this._btSalvaInDB});
            this._toolbarRicerca.ButtonSize = new System.Drawing.Size(16, 14);
            this._toolbarRicerca.Cursor = System.Windows.Forms.Cursors.Hand;
            this._toolbarRicerca.Divider = false;
            this._toolbarRicerca.Dock = System.Windows.Forms.DockStyle.None;
            this._toolbarRicerca.DropDownArrows = true;
            this._toolbarRicerca.Location = new System.Drawing.Point(421, 0);
            this._toolbarRicerca.Name = "_toolbarRicerca";
            this._toolbarRicerca.ShowToolTips = true;
            this._toolbarRicerca.Size = new System.Drawing.Size(176, 20);
            this._toolbarRicerca.TabIndex = 14;
            this._toolbarRicerca.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.toolbarRicercaButtonClick);
            //
            // _btFiltra
            //
            this._btFiltra.ImageIndex = 0;
            this._btFiltra.Name = "_btFiltra";
            this._btFiltra.ToolTipText = "Esegue la ricerca del cognome o denominazione";
            this._btFiltra.Visible = false;
            //
            // _btNoFiltro
            //
            this._btNoFiltro.ImageIndex = 1;
            this._btNoFiltro.Name = "_btNoFiltro";
            this._btNoFiltro.ToolTipText = "Rimuove il criterio di ricerca";
            //
            // _btSeparatore1
            //
            this._btSeparatore1.Name = "_btSeparatore1";
            this._btSeparatore1.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            //
            // _btFiltroPratica
            //
            this._btFiltroPratica.ImageIndex = 2;
            this._btFiltroPratica.Name = "_btFiltroPratica";
            this._btFiltroPratica.Style = System.Windows.Forms.ToolBarButtonStyle.ToggleButton;
            this._btFiltroPratica.ToolTipText = "Abilita o disabilita il filtro sulle parti associate alla pratica selezionata";
            //
            // _btSeparatore2
            //
            this._btSeparatore2.Name = "_btSeparatore2";
            this._btSeparatore2.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            //
            // _btScegli
            //
            this._btScegli.ImageIndex = 3;
            this._btScegli.Name = "_btScegli";
            this._btScegli.ToolTipText = "Importa i dati anagrafici selezionati";
            //
            // _btSeparator3
            //
            this._btSeparator3.Name = "_btSeparator3";
            this._btSeparator3.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            //
            // _btPulisci
            //
            this._btPulisci.ImageIndex = 4;
            this._btPulisci.Name = "_btPulisci";
            this._btPulisci.ToolTipText = "Ripulisce i campi";
            //
            // _btSeparatore4
            //
            this._btSeparatore4.Name = "_btSeparatore4";
            this._btSeparatore4.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            // 
            // _btSalvaInDB
            // 
            this._btSalvaInDB.ImageIndex = 5;
            this._btSalvaInDB.Name = "_btSalvaInDB";
            this._btSalvaInDB.ToolTipText = "Salva i dati del soggetto corrente nella rubrica";
            //_lblSpiegazioneNoElementi
            this._lblSpiegazioneNoElementi.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right));
            this._lblSpiegazioneNoElementi.BackColor = System.Drawing.SystemColors.Window;
            this._lblSpiegazioneNoElementi.ForeColor = System.Drawing.Color.Red;
            this._lblSpiegazioneNoElementi.Location = new System.Drawing.Point(203, 50);
            this._lblSpiegazioneNoElementi.Name = "_lblSpiegazioneNoElementi";
            this._lblSpiegazioneNoElementi.Size = new System.Drawing.Size(394, 52);
            this._lblSpiegazioneNoElementi.TabIndex = 15;
            this._lblSpiegazioneNoElementi.Text = "Questa label compare solo in alcuni particolari casi (Presso debitore, presso terz" +
    "o, ecc) SE non ci sono items nella lista.\r\nContiene una spiegazione del perchè n" +
    "on ci sono elementi da selezionare.";
            this._lblSpiegazioneNoElementi.Visible = false;
            //
            // QueryAnagrafica
            //
            this.Controls.Add(this._lblSpiegazioneNoElementi);
            this.Controls.Add(this._toolbarRicerca);
            this.Controls.Add(this._lbNome);
            this.Controls.Add(this._txtFiltro);
            this.Controls.Add(this._listview);
            this.Name = "QueryAnagrafica";
            this.Size = new System.Drawing.Size(600, 174);
            this.VisibleChanged += new System.EventHandler(this.QueryAnagrafica_VisibleChanged);
            this.Layout += new System.Windows.Forms.LayoutEventHandler(this.queryAnagraficaLayout);
            this.ParentChanged += new System.EventHandler(this.queryAnagraficaParentChanged);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// Shows or hides the toolbar button that saves the current subject into the rubrica.
        /// </summary>
        public void setSalvaBtnVisible(bool bVisible)
        {
            _btSalvaInDB.Visible = bVisible;
        }

        /// <summary>
        /// Sets only the toggle state; the list is reloaded on the next filtra or caricaListView.
        /// </summary>
        public void setFiltroPratica(bool Attivo)
        {
            _btFiltroPratica.Pushed = Attivo;
        }

        /// <summary>
        /// Saves the column layout whenever visibility changes, using the map from
        /// InizializzaLayout, which is still null if that method has not run yet.
        /// </summary>
        private void QueryAnagrafica_VisibleChanged(object sender, EventArgs e)
        {
            LayoutListView.SaveLayout(LayoutListView.Liste.Pct_QueryAnagrafica, _listview, IdColListView);
        }

        /// <summary>
        /// A double-click loads the selected row. In a CodiceFiscaleLista for a reference element
        /// only the code is copied; in every other case the full data goes through caricaDati.
        /// </summary>
        private void _listview_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if(_listview.SelectedItems.Count > 0)
            {
                if ((Controllo)this.Parent.Parent is CodiceFiscaleLista)
                {
                    if(((CodiceFiscaleLista)this.Parent.Parent)._elemento.IsElementoRef())
                    {
                        caricaCF();
                        return;
                    }
                    else
                    {
                        caricaDati();
                        return;
                    }
                }
                caricaDati();
            }
        }

        public void ImpostaModalitaVisualizzazione()
        {
            // In read-only mode this disables the list, the toolbar and the filter box; nothing
            // here enables them again.
            if (_guida.Dati.ModalitàSolaLettura)
            {
                _listview.Enabled = false;
                _toolbarRicerca.Enabled = false;
                _txtFiltro.Enabled = false;
            }
        }
    }
}
