/*
 * Lists the document's "ControParte" participants in a list view and lets the user pick one,
 * storing the chosen party's tax code in the bound element. aggiornaContenuto finds "Partecipanti"
 * from the tree root and rebuilds the list, passing each counterparty to GetParte, which adds a
 * row and ticks it when its tax code matches the stored value. Activating a row writes that code
 * into the element's first attribute, or into the element itself when it has no attributes, then
 * saves. Validity follows whether a row is selected, and aggiornaValidita shows it through the
 * list's background colour.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using PCTLib;

namespace PCTAlbero
{
    public partial class DebitoreIscRuoloPignoramento : Controllo
    {
        /// <summary>
        /// Tax code of the last activated row, empty until one with a code is activated;
        /// aggiornaContenuto uses it to scroll that row back into view after rebuilding the list.
        /// </summary>
        string _CodiceFiscalePIvaSelezionato = "";

        public DebitoreIscRuoloPignoramento()
            : base()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The order matters: aggiornaContenuto selects the row whose code matches the stored
        /// value, controllaValidita reads that selection, and aggiornaValidita then paints the
        /// result.
        /// </summary>
        internal DebitoreIscRuoloPignoramento(PCTLib.Elemento elemento, TreeNodeCollection nodi, int nPos, SequenceToplevel parent, GuidaAdAlbero guida)
            : base(elemento, nodi, false, parent, guida)
        {
            InitializeComponent();

            aggiornaContenuto();

            controllaValidita();

            aggiornaValidita();
        }

        /// <summary>
        /// Clearing the rows first leaves no selection, so controllaValidita marks the control
        /// invalid before the base removal runs.
        /// </summary>
        protected internal override void elimina(bool forzaSalvataggioDatiPCT, bool isXSChoiceComplessoComboChange, bool ForzaRimozioneCompletaControllo = true)
        {
            if (_listview != null)
            {
                eliminaItemsLista();
                controllaValidita();
            }

            base.elimina(forzaSalvataggioDatiPCT, isXSChoiceComplessoComboChange, ForzaRimozioneCompletaControllo);
        }

        /// <summary>
        /// The invalid colour is shown only when the element is in use (USATO); an invalid but
        /// unused element keeps the normal window background.
        /// </summary>
        protected internal override void aggiornaValidita()
        {
            base.aggiornaValidita();

            if (_listview != null)
            {
                if (!valido && _elemento.nStato == PCTLib.Elemento.Stato.USATO)
                {
                    _listview.BackColor = Comuni._sfondoInvalido;
                }
                else
                {
                    _listview.BackColor = SystemColors.Window;
                }
            }
            NotificaAlPadreValiditaFiglioCambiata();
        }

        /// <summary>
        /// Matches the height the designer gives the control and its panel.
        /// </summary>
        protected internal override int getAltezzaMinima()
        {
            return 187;
        }

        /// <summary>
        /// Builds one row: denomination, with ", " and the name appended when "nome" is in use,
        /// then legal nature, the element's own name and the codiceFiscale value; nIcon indexes
        /// _imglstParti.
        /// </summary>
        private void GetParte(PCTLib.Elemento parte, int nIcon)
        {
            string sDenominazione = parte.getElemento("denominazione", false).sValore;
            PCTLib.Elemento elemNome = parte.getElemento("nome", false);
            if (elemNome.nStato == Elemento.Stato.USATO)
                sDenominazione += ", " + elemNome.sValore;

            PCTLib.Elemento e = parte.getAttributo("naturaGiuridica", false);
            string naturaGiur = "";
            // A negative index means the attribute matches no enumeration entry, so the nature
            // column stays empty; otherwise it takes the second string of that entry.
            int e1 = e.indiceEnumeration();
            if (e1 >= 0)
                naturaGiur = ((string[])e.lista[e1])[1];

            string _CodFiscalePIva = parte.getElemento("codiceFiscale", false).sValore;
            if (string.IsNullOrEmpty(sDenominazione) && string.IsNullOrEmpty(naturaGiur))
                return;

            // A part with neither denomination nor nature was skipped above; one with an empty tax
            // code still gets a row.
            System.Windows.Forms.ListViewItem itm = new System.Windows.Forms.ListViewItem(new[] { sDenominazione, naturaGiur, parte.sNome, _CodFiscalePIva }, nIcon);
            _listview.Items.Add(itm);

            // Seleziono l'elemento se è lo stesso riferito nell'attributo
            if ((_elemento.sNome == "ref" && (_elemento.padre._sNome == "DatiDebitore" || _elemento.padre._sNome == "DatiTerzo" || _elemento.padre._sNome == "DatiProcedente" || _elemento.padre._sNome == "DatiCreditore")
                                                               && _elemento.sValore != null
                                                               && _CodFiscalePIva == _elemento.sValore) ||
                (_elemento.attributi != null && _elemento.attributi.Count > 0
                                         && _CodFiscalePIva != null && _CodFiscalePIva == ((PCTLib.Elemento)_elemento.attributi[0]).sValore))
            {
                // For a "ref" element under DatiDebitore, DatiTerzo, DatiProcedente or
                // DatiCreditore the match is against the element's own value; otherwise it is
                // against its first attribute's value.
                itm.StateImageIndex = 1; // Mettilo selezionato
                itm.Selected = true;
                setValido(true);
            }
            else
            {
                // Only under a "titolo" parent is validity repainted for an unmatched row; state
                // images 0 and 1 come from _imglstLista.
                if (_elemento.padre._sNome == "titolo")
                {
                    aggiornaValidita();
                }
                itm.StateImageIndex = 0; // Deselezionato
                itm.Selected = false;
            }

        }

        private void CaricaContropartiIscrizioneRuoloPignoramento(PCTLib.Elemento partecipanti)
        {
            // Placeholder (SEGNAPOSTO) entries and any participant not named "ControParte" are
            // left out; every added row uses icon 3.
            foreach (PCTLib.Elemento parte in partecipanti.lista)
                if (parte.nStato != Elemento.Stato.SEGNAPOSTO)
                {
                    int nIcon = 3;
                    if (parte.sNome == "ControParte")
                        GetParte(parte, nIcon);
                }
        }

        /// <summary>
        /// Returns early while the list or the element is missing; otherwise the list is cleared,
        /// so rows never pile up across refreshes.
        /// </summary>
        protected internal override void aggiornaContenuto()
        {

            if (_listview == null || _elemento == null)
                return;
            _listview.Items.Clear();

            // If no "Partecipanti" element is found under the root, the list stays empty.
            PCTLib.Elemento elePartecipanti = 
                   _elemento.getRadice().getElementoRec("Partecipanti", false, false);
            if (elePartecipanti != null)
            {
                CaricaContropartiIscrizioneRuoloPignoramento(elePartecipanti);
                //Se è stata settata la variabile _CodiceFiscalePIvaSelezionato
                //significa che la parte ha un C.F., posiziono il focus su quella parte.
                if (!string.IsNullOrEmpty(_CodiceFiscalePIvaSelezionato))
                {
                    // Only the first row whose tax-code column matches is scrolled into view.
                    foreach (System.Windows.Forms.ListViewItem itm in _listview.Items)
                    {
                        if (itm.SubItems[3].Text == _CodiceFiscalePIvaSelezionato)
                        {
                            _listview.EnsureVisible(itm.Index);
                            break;
                        }
                    }
                }
            }

        }

        /// <summary>
        /// MultiSelect is off, so the activated row is SelectedItems[0]; its column 3 holds the tax
        /// code.
        /// </summary>
        private void listviewItemActivate(object sender, EventArgs e)
        {
            _CodiceFiscalePIvaSelezionato = _listview.SelectedItems[0].SubItems[3].Text;

            // Every row sharing the chosen code gets the ticked image, so duplicated codes tick
            // more than one row.
            if (_CodiceFiscalePIvaSelezionato != "")
            {
                foreach (System.Windows.Forms.ListViewItem itm in _listview.Items)
                {
                    if (itm.SubItems[3].Text == _CodiceFiscalePIvaSelezionato)
                        itm.StateImageIndex = 1; // Mettilo selezionato
                    else
                        itm.StateImageIndex = 0; // Deselezionato
                }
                //in _elemento.attributi[0] trovo l'attributo dove salvare il codice fiscale/p.iva della parte selezionata
                //se l'elemento non ha attributi (es. ref) il valore va nell'elemento stesso
                PCTLib.Elemento elem = (_elemento.attributi != null && _elemento.attributi.Count > 0)
                    ? (PCTLib.Elemento)_elemento.attributi[0]
                    : _elemento;
                if (elem != null)
                {
                    elem.sValore = _CodiceFiscalePIvaSelezionato;
                }
                // setValido(true) runs after controllaValidita, so the control ends up valid
                // whatever the check found; the data is saved only on this branch.
                controllaValidita();
                setValido(true);
                salvaDatiPct();
            }
            else
            {
                // A row without a code is refused: the stored value is left unchanged, every row
                // is unticked and the user is warned.
                setValido(false);
                foreach (System.Windows.Forms.ListViewItem itm in _listview.Items)
                {
                    itm.StateImageIndex = 0; // Deselezionato
                }
                System.Windows.Forms.MessageBox.Show("La Parte selezionata è priva di Codice Fiscale o Partita IVA, dato obbligatorio per proseguire nella compilazione.", "Attenzione");
            }

            // Repaints the panel so the changed state images appear at once.
            _pnDisabilitabile.Refresh();
        }

        /// <summary>
        /// Valid only when the list exists and has a selected row; the stored value is not checked
        /// here.
        /// </summary>
        private void controllaValidita()
        {
            bool valido = false;
            if (_listview == null || _listview.SelectedItems.Count == 0)
            {
                valido = false;
            }
            else
            {
                valido = true;
            }
            setValido(valido);
        }

        /// <summary>
        /// Removes every row, selected or not, whenever SelectedItems is non-null.
        /// </summary>
        public void eliminaItemsLista()
        {
            if (_listview.SelectedItems != null)
            {
                _listview.Items.Clear();
            }
        }

        /// <summary>
        /// Only disables the toolbar and the list in read-only mode; nothing here re-enables them.
        /// </summary>
        protected internal override void ImpostaModalitaVisualizzazione()
        {
            if (guida.Dati.ModalitàSolaLettura)
            {
                _toolbar.Enabled = false;
                _listview.Enabled = false;
            }
        }
    }
}
