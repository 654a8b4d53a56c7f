/*
 * Edits a nation value through a drop-down list of Comune entries filled by
 * ComuniEStati.CaricaComboNazioni. Picking an item writes the item's name into the element, marks
 * the field valid and switches a sibling province control between Italian and foreign provinces.
 * Clearing the selection empties the value and marks it invalid. aggiornaContenuto works in the
 * other direction, selecting the item that matches the stored value, while selectItem picks an
 * item by prefix. GetIdNazione maps a name to its id through a separate nation list without
 * touching any control.
 */
using System.Windows.Forms;
using Utilities.Codifica;
using System.Linq;
using Utilities;

namespace PCTAlbero
{
    public class Nazione : Controllo
    {

        #region Oggetti grafici

        /// <summary>
        /// Items are Comune values whose nome is compared with and written to the element's value.
        /// </summary>
        public ComboBox _comboNazione;
        #endregion

        public Nazione()
        {
            InitializeComponent();
        }

        internal Nazione(PCTLib.Elemento elemento, TreeNodeCollection nodi, int nPos, SequenceToplevel parent, GuidaAdAlbero guida)
            : base(elemento, nodi, true, parent, guida)
        {
            InitializeComponent();

            // The list is loaded before validity is drawn, so the combo already has its items when
            // aggiornaValidita colors it.
            ComuniEStati.CaricaComboNazioni(_comboNazione);
            this.aggiornaValidita();
            
        } 

        protected internal override void aggiornaContenuto()
        {
            if ((this._comboNazione == null) || (this._elemento == null))
                return;

            // An empty value clears the selection. Otherwise the first item whose name matches
            // ignoring case is selected; when the index changes, this raises the change handler,
            // which writes the item's spelling back to the value. No match leaves the previous
            // selection in place.
            if (string.IsNullOrEmpty(_elemento.sValore))
                _comboNazione.SelectedIndex = -1;
            else
            {
                for (int c = 0; c < _comboNazione.Items.Count; c++)
                    if (_elemento.sValore.Equals(((Comune)_comboNazione.Items[c]).nome, System.StringComparison.InvariantCultureIgnoreCase))
                    {
                        _comboNazione.SelectedIndex = c;
                        break;
                    }
            }

            if (_comboNazione.SelectedItem != null)
            {
                string sUltimaNazioneSel = ((Comune)_comboNazione.SelectedItem).nome;
                // When the value differs from the selected name only in letter case, it is
                // replaced by the item's spelling and the provinces are filtered again.
                if (this._elemento.sValore != sUltimaNazioneSel && sUltimaNazioneSel.Equals(this._elemento.sValore, System.StringComparison.InvariantCultureIgnoreCase))
                {
                    this._elemento.sValore = sUltimaNazioneSel;
                    this.FiltraProvince(((Comune)this._comboNazione.SelectedItem).nome);
                }
            }

            // Validity is simply whether an item is selected.
            setValido(_comboNazione.SelectedIndex >= 0);
        }

        protected internal override void aggiornaValidita()
        {
            base.aggiornaValidita();

            if (this._comboNazione != null)
            {
                if (this.valido)
                    this._comboNazione.BackColor = System.Drawing.SystemColors.Window;
                else
                    this._comboNazione.BackColor = PCTLib.Comuni._sfondoInvalido;
            }
        }

        /// <summary>
        /// HAS TO RETURN AL LEAST -1
        /// </summary>
        /// <param name="sNazione"></param>
        /// <returns></returns>
        public static int GetIdNazione(string sNazione)
        {
            // Searches VarUtilities.NazioniConItaliaFirst, not the combo, with an ordinal
            // case-insensitive match. Casting to Comune? makes FirstOrDefault yield null instead
            // of a default value when nothing matches. Null, empty or unknown names give -1.
            if (!string.IsNullOrEmpty(sNazione))
            {
                Comune? result = VarUtilities.NazioniConItaliaFirst.Where(Nazione => Nazione.nome.Equals(sNazione, System.StringComparison.OrdinalIgnoreCase)).Cast<Comune?>().FirstOrDefault();
                if (result != null)
                    return result.Value.id;
            }
            return -1;
        }


        #region Component Designer generated code

        /// <summary>
        /// DropDownList style keeps input to the loaded items, and auto-complete suggests from
        /// those same items.
        /// </summary>
        private void InitializeComponent()
        {
            this._comboNazione = new ComboBox();
            _pnDisabilitabile.SuspendLayout();
            SuspendLayout();
            _lbNome.ForeColor = System.Drawing.Color.Crimson;
            this._pnDisabilitabile.Controls.Add(this._comboNazione);
            _pnDisabilitabile.Size = new System.Drawing.Size(600, 22);
            _pnDisabilitabile.Controls.SetChildIndex(_attributi, 0);
            _pnDisabilitabile.Controls.SetChildIndex(_comboNazione, 0);
            // 
            // _comboNazione
            // 
            _comboNazione.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
            _comboNazione.AutoCompleteSource = AutoCompleteSource.ListItems;
            _comboNazione.DropDownStyle = ComboBoxStyle.DropDownList;
            _comboNazione.Location = new System.Drawing.Point(198, 0);
            _comboNazione.Name = "_comboNazione";
            _comboNazione.Size = new System.Drawing.Size(203, 21);
            _comboNazione.TabIndex = 6;
            _comboNazione.SelectedIndexChanged += new System.EventHandler(comboNazioneSelectedIndexChanged);
            // 
            // Nazione
            // 
            Name = "Nazione";
            Size = new System.Drawing.Size(600, 22);
            _pnDisabilitabile.ResumeLayout(false);
            ResumeLayout(false);
        }        
 
        #endregion
        
        /// <summary>
        /// Gestisce il cambiamento della stringa
        /// </summary>
        /// <param name="sender">Mittente</param>
        /// <param name="e">Argomenti</param>
        private void comboNazioneSelectedIndexChanged(object sender, System.EventArgs e)
        {
            // A null selection, such as after SelectedIndex is set to -1, clears the value and
            // invalidates the field instead of filtering provinces.
            if (this._comboNazione.SelectedItem != null)
            {
                string sNomeNazioneSelezionata = ((Comune)this._comboNazione.SelectedItem).nome;
                this._elemento.sValore = sNomeNazioneSelezionata;
                setValido(true);                
                FiltraProvince(sNomeNazioneSelezionata);
            }
            else
            {
                this._elemento.sValore = null;
                setValido(false);
            }
        }   

        /// <summary>
        /// Crea la lista di tutte le province italiane o estere
        /// </summary>
        /// <returns></returns>
        private void FiltraProvince(string NomeNazione)
        {
            // Any exception during lookup or reload ends the filtering without being reported,
            // leaving the nation selection as set.
            try
            {                
                Controllo comboProvince = null;

                 //RICERCA LA PROVINCIA IN INDIRIZZO O IN CUSTODE (ISTANZA RICHIESTA DIRITTI DI CANCELLIERE)
                Controllo indirizzo = this._parent.getControllo("indirizzo", false);
                if ((indirizzo != null) && (indirizzo is SequenceLeaf))
                    comboProvince = (indirizzo as SequenceLeaf).getControllo("provincia", false);

                if (comboProvince == null) //RICERCA PROVINCIA IN CUSTODE
                {
                    Controllo custode = this._parent.getControllo("Custode", false);
                    if ((custode != null) && (custode is SequenceLeaf))
                        comboProvince = (custode as SequenceLeaf).getControllo("provincia", false);
                }    

                if ((comboProvince != null) && (comboProvince is Provincia))
                {   
                    // Only an exact, case-sensitive match with ComuniEStati.ITALIA loads Italian
                    // provinces; any other name loads foreign ones.
                    Provincia.TipoProvince TipoProvinceDaCaricare = NomeNazione == ComuniEStati.ITALIA ? Provincia.TipoProvince.SoloItaliane : Provincia.TipoProvince.SoloEstere;

                    Provincia comboProvincia = (Provincia)comboProvince;
                    // Provinces are reloaded only when none are loaded yet or the loaded kind
                    // differs, so reselecting the same nation keeps the current province choice.
                    if (!comboProvincia.ProvinceContenute.HasValue || comboProvincia.ProvinceContenute.Value != TipoProvinceDaCaricare)
                        comboProvincia.CaricaProvince(TipoProvinceDaCaricare);

                    // When no province is chosen, the province field is marked invalid so it shows
                    // as needing a value.
                    if (comboProvincia._comboProvincia.SelectedIndex == -1)
                        comboProvincia.setValido(false);
                }
            }
            catch
            {
            }
        } //end FiltraProvince

        public void selectItem(string itemMin)
        {
            // Empty or null input leaves the selection unchanged.
            if (itemMin == "")
                return;
            if (itemMin == null)
                return;
            // count ends at the index of the first item whose name starts with the input, ignoring
            // case. When no item matches, count equals Items.Count and the selection is cleared.
            // For example, with items A, Bx, By and input "b", the loop stops at 1 and Bx is
            // selected.
            int count = 0;
            string itemOrgName = "";
            foreach (Comune item in _comboNazione.Items)
            {
                if (item.nome.IndexOf(itemMin, System.StringComparison.InvariantCultureIgnoreCase) == 0)
                {
                    itemOrgName = item.nome;
                    break;
                }
                else
                    count++;
            }

            if (count != _comboNazione.Items.Count)
            {
                _comboNazione.SelectedIndex = count;
            }
            else
            {
                _comboNazione.SelectedIndex = -1;
            }
        }

        /// <summary>
        /// Imposta la modalità View Only scollegando i pulsanti
        /// </summary>
        protected internal override void ImpostaModalitaVisualizzazione()
        {
            // Read-only mode locks only the toolbar and the combo.
            if (guida.Dati.ModalitàSolaLettura)
            {
                this._toolbar.Enabled = false;
                this._comboNazione.Enabled = false;
            }
        }

    }
}
