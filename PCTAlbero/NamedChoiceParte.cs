/*
 * Shows a named choice of parties as a drop-down plus a child area that holds the control for the
 * chosen alternative. The constructor fills the combo from the element's alternatives and restores
 * the stored index. Setting that index raises the selection handler, which removes the controls
 * for the previous choice and creates the control for the new one through Controllo.crea at a
 * computed tree position. The handler then grows this control and its parent by the new height.
 * The chosen index is kept as text in the element's value, and the first control in the child area
 * decides this control's element validity.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using PCTLib;
using Utilities;

namespace PCTAlbero
{

    /// <summary>
    /// Controllo linea contenente cond choice dei partecipanti
    /// </summary>
    public class NamedChoiceParte : Controllo
    {
        /// <summary>
        /// Display text of the last applied choice, used to find and remove its controls on the
        /// next change; null until the first change.
        /// </summary>
        private string oldSelection;
        public ComboBox _comboChoice;
        public Panel _elementi;
        private Label _lbDescrizione;
        private ToolTip _tooltipChoice;
        private QueryAnagrafica queryAnagrafica;
        private System.ComponentModel.IContainer components;

        public NamedChoiceParte()
        {
            InitializeComponent();
        }

        /// <summary>
        /// An element with no alternatives stops right after positioning, leaving the combo empty
        /// and the description label unset.
        /// </summary>
        internal NamedChoiceParte(PCTLib.Elemento elemento, TreeNodeCollection nodi, int nPos, SequenceToplevel parent, GuidaAdAlbero guida)
            : base(elemento, nodi, true, parent, guida)
        {
            InitializeComponent();
            this.queryAnagrafica._guida = guida;

            if (_attributi.Height != 0)
                _elementi.Top += _attributi.Height;

            if (elemento.lista.Count == 0)
                return;

            queryAnagrafica.setSalvaBtnVisible(false);
            queryAnagrafica.setFiltroPratica(false);

            foreach (PCTLib.Elemento elementoCorrente in elemento.lista)
            {
                string sNome = Comuni.beautify(elementoCorrente.sNome);
                this._comboChoice.Items.Add(sNome);
            }

            // A missing value selects the first alternative. Otherwise the value must be numeric
            // text, since int.Parse throws on anything else, and must lie within the item count.
            // Either assignment raises comboChoiceSelectedIndexChanged, which builds the child
            // control during construction.
            if (this._elemento.sValore == null)
                this._comboChoice.SelectedIndex = 0;
            else
                this._comboChoice.SelectedIndex = int.Parse(this._elemento.sValore);

            if (!string.IsNullOrEmpty(elemento.sDescrizione))
                this._lbDescrizione.Text = elemento.sDescrizione;
            else
                _lbDescrizione.Visible = false;

            // The drop-down always holds a selection, so the control's own content counts as
            // valid; validity of the chosen part is tracked through the child area.
            _bContenutoValido = true;
            aggiornaValidita();
        }

        protected override void Dispose(bool bDisposing)
        {
            if (bDisposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(bDisposing);
        }

        /// <summary>
        /// Returns the first control in the child area whose element name matches by
        /// EqualsIgnoreCase, or null when none does.
        /// </summary>
        internal Controllo getControllo(string sNome)
        {
            Controllo controlloDaTornare = null;

            foreach (Controllo controlloCorrente in _elementi.Controls)
            {
                if (controlloCorrente._elemento.sNome.EqualsIgnoreCase(sNome))
                {
                    controlloDaTornare = controlloCorrente;

                    break;
                }
            }

            return controlloDaTornare;
        }

        /// <summary>
        /// Unlike getControllo, removes spaces from both names before comparing and collects every
        /// match; for example, an element named "Parte Attrice" matches the argument
        /// "ParteAttrice".
        /// </summary>
        internal List<Controllo> getControlliTutti(string sNome)
        {
            List<Controllo> controlliDaTornare = new List<Controllo>();

            foreach (Controllo controlloCorrente in _elementi.Controls)
            {
                if (controlloCorrente._elemento.sNome.Replace(" ", "").EqualsIgnoreCase(sNome.Replace(" ", "")))
                {
                    controlliDaTornare.Add(controlloCorrente);
                    
                }
            }

            return controlliDaTornare;
        }


        protected internal override void setAbilitato(bool bAbilitato)
        {
            base.setAbilitato(bAbilitato);

            if (this._lbDescrizione != null)
                this._lbDescrizione.Enabled = this._bAbilitato;
        }

        /// <summary>
        /// Calcola la validità dell'elemento in base alla validità dei suoi figli
        /// </summary>
        /// <returns></returns>
        protected internal override void ricalcolaValiditaElementi()
        {
            // Only the first control in the child area is checked, so the area must hold at least
            // one control; an element that is not in use counts as valid whatever its own state.
            if (this._elementi != null)
            {
                Controllo q = (Controllo)this._elementi.Controls[0];
                this._bElementiValidi = (q._elemento.nStato != PCTLib.Elemento.Stato.USATO) || q.valido; //CASO BASE : Sequence vuota
            }
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this._comboChoice = new ComboBox();
            this._elementi = new Panel();
            this._lbDescrizione = new Label();
            this._tooltipChoice = new ToolTip(this.components);
            this.queryAnagrafica = new PCTAlbero.QueryAnagrafica();
            _pnDisabilitabile.SuspendLayout();
            SuspendLayout();
            // 
            // _pnDisabilitabile
            // 
            _lbNome.ForeColor = System.Drawing.Color.Crimson;
            this._pnDisabilitabile.BackColor = System.Drawing.Color.Transparent;
            this._pnDisabilitabile.Controls.Add(this.queryAnagrafica);
            this._pnDisabilitabile.Controls.Add(this._elementi);
            this._pnDisabilitabile.Controls.Add(this._comboChoice);
            this._pnDisabilitabile.Size = new System.Drawing.Size(748, 310);
            this._pnDisabilitabile.Controls.SetChildIndex(this._attributi, 0);
            this._pnDisabilitabile.Controls.SetChildIndex(this._comboChoice, 0);
            this._pnDisabilitabile.Controls.SetChildIndex(this._elementi, 0);
            this._pnDisabilitabile.Controls.SetChildIndex(this.queryAnagrafica, 0);
            // 
            // _attributi
            // 
            this._attributi.Location = new System.Drawing.Point(0, 198);
            // 
            // _comboChoice
            // 
            this._comboChoice.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right;
            this._comboChoice.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._comboChoice.Location = new System.Drawing.Point(198, 0);
            this._comboChoice.Name = "_comboChoice";
            this._comboChoice.Size = new System.Drawing.Size(550, 21);
            this._comboChoice.TabIndex = 6;
            this._comboChoice.SelectedIndexChanged += new System.EventHandler(comboChoiceSelectedIndexChanged);
            // 
            // _elementi
            // 
            this._elementi.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right;
            this._elementi.Location = new System.Drawing.Point(0, 198);
            this._elementi.Name = "_elementi";
            this._elementi.Size = new System.Drawing.Size(748, 0);
            this._elementi.TabIndex = 9;
            // 
            // _lbDescrizione
            // 
            this._lbDescrizione.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right;
            this._lbDescrizione.BackColor = System.Drawing.Color.LightGoldenrodYellow;
            this._lbDescrizione.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this._lbDescrizione.FlatStyle = FlatStyle.System;
            this._lbDescrizione.Location = new System.Drawing.Point(198, 1);
            this._lbDescrizione.Name = "_lbDescrizione";
            this._lbDescrizione.Size = new System.Drawing.Size(550, 20);
            this._lbDescrizione.TabIndex = 9;
            // 
            // queryAnagrafica
            // 
            this.queryAnagrafica.Location = new System.Drawing.Point(0, 22);
            this.queryAnagrafica.Name = "queryAnagrafica";
            this.queryAnagrafica.Size = new System.Drawing.Size(745, 171);
            this.queryAnagrafica.TabIndex = 10;
            // 
            // NamedChoiceParte
            // 
            this.Controls.Add(this._lbDescrizione);
            this.Name = "NamedChoiceParte";
            this.Size = new System.Drawing.Size(748, 312);
            this.Controls.SetChildIndex(this._lbDescrizione, 0);
            this.Controls.SetChildIndex(this._pnDisabilitabile, 0);
            this.Controls.SetChildIndex(this._lbNome, 0);
            this.Controls.SetChildIndex(this._toolbar, 0);
            this._pnDisabilitabile.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
        #region gestori

        //append su parent
        private void comboChoiceSelectedIndexChanged(object sender, System.EventArgs e)
        {            
            // Height before any change, used at the end to compute how much the parent must grow.
            int iAltezza = this.Height;

            if (this.Parent != null)
                this.Parent.SuspendLayout();


            //elimino la roba vecchia
            if (!string.IsNullOrWhiteSpace(oldSelection)) //forzo l'eliminazione
            {                   
                // The stored display text is compared with element names after removing spaces, so
                // every control created for the previous choice is removed, and the data is saved
                // before the new part is built.
                List<Controllo> l = getControlliTutti(oldSelection.Replace(" ", ""));
                foreach (Controllo c in l)
                    c.elimina(false,false,true);

                this.salvaDatiPct();
            }

            // The index is stored as text so the constructor can restore it with int.Parse; an
            // out-of-range index clears the value.
            if(this._comboChoice.SelectedIndex >= 0 && this._comboChoice.SelectedIndex < this._elemento.lista.Count)
                this._elemento.sValore = this._comboChoice.SelectedIndex.ToString();
            else
                this._elemento.sValore = null;

            PCTLib.Elemento parteSelezionata = (PCTLib.Elemento)this._elemento.lista[this._comboChoice.SelectedIndex];
            if (parteSelezionata.sDescrizione != null)
                this._tooltipChoice.SetToolTip(this._comboChoice, parteSelezionata.sDescrizione);
            // Starts from the guide's base position and adds one for each earlier sibling that is
            // an in-use edit element not made only of fixed one-liners or fixed subsequences,
            // stopping at this element. For example, a base of 2 with three such siblings before
            // it gives 5.
            int pos = NamedChoice.GetPosizioneIniziale(guida);

            //Prendo in esame la parte selezionata, se viene raggiunta la posizione del controllo corrente si interrompe.
            foreach (Elemento elementoCorrente in this._parent._elemento.lista)
            {
                if (elementoCorrente == this._elemento)
                    break;
                if (elementoCorrente.nTipo == Elemento.Tipo.EDIT && 
                    elementoCorrente.nStato == Elemento.Stato.USATO && 
                    !elementoCorrente.haSoloOnelinersInNumeroFisso() && 
                    !elementoCorrente.haSoloSottosequenzeInNumeroFisso())
                    pos++;
            }


            // The new control receives the parent's tree node collection and the computed
            // position, not this control's own node.
            Controllo c1 = Controllo.crea(parteSelezionata, this._parent._nodo.Nodes, pos, this._parent, this.guida,false);           

            // The panel and the child area grow by the child's height; the control's own height
            // follows only when it is enabled.
            this._pnDisabilitabile.Height += c1.Height;
            this._elementi.Height += c1.Height;

            if (this._bAbilitato)
                this.Height = this._pnDisabilitabile.Height;

            // For this one alternative, the new control's name label gets a different caption;
            // this relies on index 2 of the new control's Controls being that label.
            if (parteSelezionata._sNome == "IstanzaRichiestaEsecutorietaExArt647")
            {
                //prendo il controllo del nome e lo modifico con la dicitura Riferimento Parte COME DA RICHIESTA
                Label c = (Label)c1.Controls[2]; //2 E' LA LABEL DEL NOME DEL CONTROLLO.
                c.Text = "Riferimento Parte";
            }

            this._elementi.Controls.Add(c1);


            if (this.Parent != null)
            {
                //propago di sopra
                int deltah = this._pnDisabilitabile.Height - iAltezza;

                this.Parent.Height += deltah;
                this._parent._pnDisabilitabile.Height += deltah;
                this._parent.Height += deltah;


                this.Parent.ResumeLayout();
            }

            // Re-evaluates validity now that the child area holds the new control.
            validitaFiglioCambiata();

            // Saved after the rebuild so that the next change removes these controls.
            oldSelection = this._comboChoice.SelectedItem.ToString();

        }
          

        #endregion

        /// <summary>
        /// Imposta la modalità View Only scollegando i pulsanti
        /// </summary>
        protected internal override void ImpostaModalitaVisualizzazione()
        {
            // Read-only mode locks the toolbar and the combo; the search panel always receives the
            // call and decides on its own.
            if (guida.Dati.ModalitàSolaLettura)
            {
                this._toolbar.Enabled = false;
                this._comboChoice.Enabled = false;
            }

            if (this.queryAnagrafica != null)
            {
                queryAnagrafica.ImpostaModalitaVisualizzazione();
            }
        }

    } //end class

} //end namespace
