/*
 * Edits one lawyer in a document tree. An embedded QueryAnagrafica search, filtered to lawyers,
 * supplies records, and caricaDati copies a chosen record into the element's surname, name, fiscal
 * code and address children and their controls, then saves with salvaDatiPct and revalidates.
 * pulisciAvvocato reverses this by emptying those values and removing optional parts. In the
 * Introduttivi-siecic-esecuzioni category, clearing the fiscal code also empties the matching
 * riferimentoAvvocato code under the sibling estensioneanagrafica/datiprocedente: first in the
 * element data and then, only if something matched, in its control. An instance made with the
 * parameterless constructor only records the chosen code in _sCodFiscale.
 */
namespace PCTAlbero
{
    using PCTLib;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using Utilities;

    public class AvvocatoToplevel : SequenceToplevel
    {
        private QueryAnagrafica _queryAnagrafica;
        /// <summary>
        /// Fiscal code chosen when bCodFiscFin is true; caricaDati writes it here instead of into
        /// elements.
        /// </summary>
        public string _sCodFiscale;
        /// <summary>
        /// Birth date, place and province from the last loaded record; they are kept on the
        /// control, not in the element tree, and pulisciAvvocato resets them.
        /// </summary>
        public DateTime? _sDataNascita;
        public string _sLuogoNascita;
        public string _sProvNascita;
        /// <summary>
        /// True only for the parameterless constructor, where caricaDati skips the element updates.
        /// </summary>
        private bool bCodFiscFin = false;

        public AvvocatoToplevel()
        {
            InitializeComponent();
            _toolbar.Visible = false;
            bCodFiscFin = true;
            // This instance is a plain chooser with no toolbar, used to pick the fiscal code that
            // signs the envelope.
            _lbDescrizione.Text = "Scegliere codice fiscale per firmare la busta";
        }

        internal AvvocatoToplevel(Elemento elemento, TreeNodeCollection nodi, int nPos, SequenceToplevel parent,
                                  SequencePlaceholder sph, GuidaAdAlbero guida)
            : base(elemento, nodi, nPos, parent, sph, guida)
        {
            // The base layout positions are read before InitializeComponent, which moves
            // _attributi and _elementi to y=233.
            int attributiOriginalTopPosition = _attributi.Top;
            int elementiOriginalTopPosition = _elementi.Top;
            int originalElementsHeight = _elementi.Height;
            int originalPnDisabilitabileHeight = _pnDisabilitabile.Height;
            // The tree constructor always writes loaded data into the elements.
            bCodFiscFin = false;
            InitializeComponent();
            _queryAnagrafica._guida = guida;
            // The search is set up for lawyers and run once so that the list is filled when the
            // panel opens.
            _queryAnagrafica.setFiltroPratica(true);
            _queryAnagrafica.setUser(TipoUtente.AVVOCATO);
            _queryAnagrafica.filtra();                                                                 

            int decAltezza = 0;
            // The offset is the extra minimum height of this class (230) over the base class; for
            // example, a base minimum of 50 would give 180 pixels.
            decAltezza = getAltezzaMinima() - base.getAltezzaMinima();                                  
            if (!_lbDescrizione.Visible)                                                                
            {
                // A hidden description label frees its height plus one pixel, so everything below
                // moves up by that much.
                decAltezza = decAltezza - (_lbDescrizione.Height + 1);                                  
            }                                                                      
            _attributi.Top = attributiOriginalTopPosition + decAltezza;                                
                                                                      
            _elementi.Top = _attributi.Top + _attributi.Height + 2;                                   
            // Panel and control heights are set together so that the control grows with its
            // content, plus a 2 pixel margin.
            _pnDisabilitabile.Height = Height = originalPnDisabilitabileHeight + decAltezza + 2;        
            if (!_lbDescrizione.Visible)                                                                
            {
                // The query panel takes the place of the hidden label as well.
                _queryAnagrafica.Top = _queryAnagrafica.Top - _lbDescrizione.Height - 1;
            }
                                                                                
            //aumento ulteriormente l'altezza 40 px
            if (guida.documento.name == "AttoRichiestaVisibilita" && guida.documento.categoria.sNome =="Parte")
            {
                // This document and category combination gets 38 extra pixels above the elements
                // and 40 more on the panel and on the control.
                _elementi.Top += 38;
                _pnDisabilitabile.Height += 40;
                Height += 40;
            }      
            //il Textbox non è lungo come il CF nella query
            var stuffo = (Edit)getControllo("codiceFiscale", false);
            // Removing the right anchor stops the fiscal code box from stretching with the panel,
            // so the fixed short width holds.
            stuffo._edit.Anchor &= ~(AnchorStyles.Right);
            stuffo._edit.Width = Comuni._nLargStrCorte;
            aggiornaValidita();     
            //per evitare discrepanze anche i dati dell'avvocato della query non possono essere cancellati
            _queryAnagrafica.setSalvaBtnVisible(false);                                              
                                                              
            // Read-only mode is applied last, once the query panel exists, so that it reaches the
            // query panel as well.
            ImpostaModalitaVisualizzazione();                                                        
        }

        /// <summary>
        /// Expects the codiceFiscale, cognome and nome elements and controls to exist, since they
        /// are used without null checks; indirizzo and domicilio are optional.
        /// </summary>
        internal void pulisciAvvocato()
        {
            _sDataNascita = null;
            _sLuogoNascita = "";
            _sProvNascita = "";
            Elemento elem = _elemento.getElemento("codiceFiscale", false);
            elem.sValore = "";
            elem = _elemento.getElemento("cognome", false);
            elem.sValore = "";
            elem = _elemento.getElemento("nome", false);
            elem.sValore = "";
            Elemento indirizzo = _elemento.getElemento("indirizzo", false);
            if (indirizzo != null)
            {
                Elemento el = indirizzo.getElemento("via", false);
                el.sValore = "";
                el = indirizzo.getElemento("cap", false);
                el.sValore = "";
                el = indirizzo.getElemento("localita", false);
                el.sValore = "";
                el = indirizzo.getElemento("provincia", false);
                el.sValore = "";
                el = indirizzo.getElemento("nazione", false);
                el.sValore = "";
            }
            Elemento domicilio = _elemento.getElemento("domicilio", false);
            if (domicilio != null)
            {
                Elemento el = domicilio.getElemento("via", false);
                el.sValore = "";
                el = domicilio.getElemento("cap", false);
                el.sValore = "";
                el = domicilio.getElemento("localita", false);
                el.sValore = "";
                el = domicilio.getElemento("provincia", false);
                el.sValore = "";
                el = domicilio.getElemento("nazione", false);
                el.sValore = "";
            }
            Controllo ctrl = getControllo("codiceFiscale", false);
            if (ctrl != null)
            {
                var cf = (CodiceFiscalePIva)ctrl;
                // The linked reference must be cleared with the old code still in the edit box, so
                // this has to run before setCF("").
                if (guida.documento.categoria.sNome == "Introduttivi-siecic-esecuzioni")
                    svuotaRiferimentoAvvocato(this, cf._edit.Text);
                cf.setCF("");
                cf.setPIva("");
            }
            var cognome = (Edit)getControllo("cognome", false);
            cognome._edit.Text = "";
            var nome = (Edit)getControllo("nome", false);
            nome._edit.Text = "";
            // Optional parts are removed from the tree after their values are emptied; the save
            // and refresh run last so that they see the final state.
            if (nome != null && nome.eliminabile())
                nome.elimina(false, false, true);
            if (indirizzo != null && indirizzo.eliminabile())
                getControllo("indirizzo", false).elimina(false, false, true);
            if (domicilio != null && domicilio.eliminabile())
                getControllo("domicilio", false).elimina(false, false, true);
            salvaDatiPct();
            aggiornaContenuto();
        }

        internal void svuotaRiferimentoAvvocato(Controllo ctrl, string CF)
        {
            // The control is touched only when the element pass found and emptied a matching code.
            if (svuotaParteRappElementoRifAvvocato(ctrl, CF))
                svuotaParteRappControlloRifAvvocato(ctrl);
        }

        private void svuotaParteRappControlloRifAvvocato(Controllo corrente)
        {
            // The search starts from the grandparent toplevel, the one holding the sibling
            // estensioneanagrafica.
            if (corrente._parent == null || corrente._parent._parent == null || corrente._parent._parent._elementi == null)
                return;
            try
            {
                foreach (Controllo ctrl in corrente._parent._parent._elementi.Controls)
                {
                    // Only the first estensioneanagrafica placeholder is searched, and the outer
                    // break follows it whatever the inner loop found.
                    if (ctrl._elemento.sNome.ToLower() == "estensioneanagrafica" && ctrl is SequencePlaceholder)
                    {
                        foreach (Controllo sub in ((SequencePlaceholder)ctrl)._sequence._elementi.Controls)
                        {
                            if (sub._elemento.sNome.ToLower() == "datiprocedente" && sub is SequenceLeaf)
                            {
                                var riferimentoAvvocato = ((SequenceLeaf)sub).getControllo("riferimentoAvvocato", false);
                                if (riferimentoAvvocato != null)
                                {
                                    Controllo cod = riferimentoAvvocato.getAttributo("codiceFiscale", false);
                                    if (cod != null)
                                    {
                                        var CODFISCLISTA = (CodiceFiscaleLista)cod;
                                        // No code comparison is done here: the element pass has
                                        // already matched the code, so the box is simply emptied
                                        // and revalidated.
                                        CODFISCLISTA._edit.Text = "";
                                        CODFISCLISTA.aggiornaValidita();
                                        break;
                                    }
                                }
                            }
                        }//for
                        break;
                    }
                }//for
            }
            catch (Exception ex)
            {
                // Failures are swallowed; the message box appears only in debug mode.
                if (Utilities.Utilita.sonoInDebug())
                    MessageBox.Show("ATTENZIONE PROGRAMMATORE! Eccezione non gestita! Metodo:  ParteToplevel.svuotaParteRappControlloDebitore " + ex.Message, "ATTENZIONE!", MessageBoxButtons.OK);
            }
        }

        internal bool svuotaParteRappElementoRifAvvocato(Controllo corrente, string CF)
        {
            bool aggiorn = false;
            if (corrente._parent != null && corrente._parent._parent != null)
            {
                // Names are compared case-insensitively, and only the first estensioneanagrafica
                // control is scanned before the break.
                SequenceToplevel toplev = corrente._parent._parent; 
                foreach (Controllo ctrl in toplev._elementi.Controls)
                {
                    if (ctrl._elemento.sNome.ToLower() == "estensioneanagrafica")
                    {
                        foreach (PCTLib.Elemento sec1 in ctrl._elemento.lista)
                        {
                            if (sec1._sNome.ToLower() == "datiprocedente")
                            {
                                // Only the first child of each datiprocedente entry is checked for
                                // riferimentoavvocato.
                                var elem = (Elemento)sec1.lista[0];
                                if (elem.sNome.ToLower() == "riferimentoavvocato")
                                {
                                    foreach (PCTLib.Elemento sec2 in elem.attributi)
                                    {
                                        if (sec2.sNome.ToLower() == "codicefiscale")
                                        {
                                            // A null CF never matches, so a null value is never
                                            // emptied.
                                            if (sec2.sValore != null && sec2.sValore == CF)
                                            {
                                                sec2.svuota();
                                                aggiorn = true;
                                                // The parent is told that the child's validity may
                                                // have changed, because the reference is now empty.
                                                NotificaAlPadreValiditaFiglioCambiata();
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        break;
                    }
                }//for
            }
            return aggiorn;
        }
     
        internal void caricaDati(String sCognome, String sNome, String sCodiceFiscale, String sPartitaIva,
                                 String sVia, String sCap, String sLocalita, String sProvincia, String sNazione,
                                 DateTime? sDataNascita, String sLuogoNascita, String sProvNascita,
                                 bool bCaricoUnicoAvvocatoAssociato = false)
        {
            Elemento elmCognome = _elemento.getElemento("cognome", false);
            Elemento elmNome = _elemento.getElemento("nome", false);
            // Automatic loading of the single associated lawyer never overwrites a lawyer that
            // already has a surname or a name.
            if (bCaricoUnicoAvvocatoAssociato)
            {
                if (!string.IsNullOrEmpty(elmCognome.sValore) || !string.IsNullOrEmpty(elmNome.sValore))
                {
                    return;
                }
            }
            if (bCaricoUnicoAvvocatoAssociato)
            {
                bool flag = false;
                // A second Avvocato entry in the parent aborts the automatic load, so it fills in
                // a lawyer only when exactly one exists.
                foreach (Elemento toplev in _parent._elemento.lista)
                {
                    if (toplev.sNome == "Avvocato")
                    {
                        if (flag == false)
                        {
                            flag = true;
                            continue;
                        }
                        else
                        {
                            return;
                        }
                    }
                }
            }
            // The duplicate check covers every Avvocato sibling, this one included, and treats
            // null as equal to "" when comparing surname, name and code. Loading the same surname,
            // name and code again asks before continuing, and No cancels the load.
            foreach (Elemento elem in _parent._elemento.lista)
            {
                if (elem.sNome == "Avvocato")
                {
                    if (elem.getElemento("cognome", false).sValore != "")
                    {
                        if ((elem.getElemento("cognome", false).sValore != null &&
                             elem.getElemento("cognome", false).sValore == sCognome) ||
                            (elem.getElemento("cognome", false).sValore == null && sCognome == ""))
                        {
                            if ((elem.getElemento("nome", false).sValore != null &&
                                 elem.getElemento("nome", false).sValore == sNome) ||
                                (elem.getElemento("nome", false).sValore == null && sNome == ""))
                            {
                                if ((elem.getElemento("codiceFiscale", false).sValore != null &&
                                     elem.getElemento("codiceFiscale", false).sValore == sCodiceFiscale) ||
                                    (elem.getElemento("codiceFiscale", false).sValore == null &&
                                     sCodiceFiscale == ""))
                                    if (MessageBox.Show("Il soggetto selezionato sembra essere già stato inserito, continuare?",
                                        "", MessageBoxButtons.YesNo) == DialogResult.No)
                                        return;
                            }
                        }
                    }
                }
            }
            // The birth data and the code and VAT number on the control are set even in chooser
            // mode.
            _sDataNascita = sDataNascita;
            _sLuogoNascita = sLuogoNascita;
            _sProvNascita = sProvNascita;
            ((CodiceFiscalePIva)getControllo("codiceFiscale", false)).setCF(sCodiceFiscale);
            ((CodiceFiscalePIva)getControllo("codiceFiscale", false)).setPIva(sPartitaIva);

            if (!bCodFiscFin)                    //vedi query anagrafica
            {
                // Empty strings become null so that optional elements get removed below. An empty
                // code becomes a single space instead, so the codiceFiscale branch below always
                // adds the element.
                if (sCognome == "")
                    sCognome = null;
                if (sNome == "")
                    sNome = null;
                if (sCodiceFiscale == "")
                    sCodiceFiscale = " ";
                if (sVia == "")
                    sVia = null;
                if (sCap == "")
                    sCap = null;
                if (sLocalita == "")
                    sLocalita = null;
                if (sProvincia == "")
                    sProvincia = null;
                Elemento elm1 = _elemento.getElemento("codiceFiscale", false);
                Elemento elm2 = _elemento.getElemento("indirizzo", false);
                if (elm2 != null)
                {
                    Elemento elmVia = elm2.getElemento("via", false);
                    Elemento elmCap = elm2.getElemento("cap", false);
                    Elemento elmLocalita = elm2.getElemento("localita", false);
                    Elemento elmProvincia = elm2.getElemento("provincia", false);
                    Elemento elmNazione = elm2.getElemento("nazione", false);
                    // The address is added when any of street, postcode, town or province has a
                    // value; otherwise it is removed unless it is still a placeholder. The country
                    // alone does not count.
                    if (sVia != null || sCap != null || sLocalita != null || sProvincia != null)
                    {
                        if (elm2.nStato != Elemento.Stato.USATO)
                        {
                            getControllo("indirizzo", false).aggiungi();
                        }
                    }
                    else if (elm2.nStato != Elemento.Stato.SEGNAPOSTO && elm2.eliminabile())
                        getControllo("indirizzo", false).elimina(false, false, true);
                    SequenceLeaf seqIndirizzo = (SequenceLeaf)getControllo("indirizzo", false);
                    // The province and country combos are set directly, in addition to the element
                    // values assigned below.
                    foreach (Controllo ctrl in seqIndirizzo._elementi.Controls)
                    {
                        if (ctrl._elemento.sNome == "provincia")
                        {
                            var provincia = (Provincia)ctrl;
                            provincia.selectItem(sProvincia);
                        }
                        else if (ctrl._elemento.sNome == "nazione")
                        {
                            var nazione = (Nazione)ctrl;
                            nazione.selectItem(sNazione);
                        }
                    }
                    elmVia.sValore = sVia;
                    elmCap.sValore = sCap;
                    elmLocalita.sValore = sLocalita;
                    // The province is stored in upper case, for example "rm" gives "RM". An empty
                    // province clears the value, like the other address fields.
                    if (!String.IsNullOrEmpty(sProvincia))
                    {
                        elmProvincia.sValore = sProvincia.ToUpper();
                    }
                    else
                        elmProvincia.sValore = sProvincia;

                    elmNazione.sValore = sNazione;
                }
                elmCognome.sValore = sCognome;

                // The name element is added when a name is given and removed when the name is
                // null.
                if (sNome != null)
                {
                    if (elmNome.nStato != Elemento.Stato.USATO)
                        getControllo("nome", false).aggiungi();
                }
                else if (elmNome.nStato != Elemento.Stato.SEGNAPOSTO && elmNome.eliminabile())
                    getControllo("nome", false).elimina(true, false, true);
                elmNome.sValore = sNome;

                if (sCodiceFiscale != null)
                {
                    if (elm1.nStato != Elemento.Stato.USATO)
                        getControllo("codiceFiscale", false).aggiungi();
                }
                elm1.sValore = sCodiceFiscale;
                aggiornaContenuto();
            }
            else
                _sCodFiscale = sCodiceFiscale;
            salvaDatiPct();
            aggiornaValidita();
        }

        /// <summary>
        /// Gives the surname plus the first initial, e.g. "Rossi" and "Mario" give "Rossi,M."; with
        /// a blank surname the name is ignored, and the result may be null.
        /// </summary>
        internal override string getContenutoBreve()
        {
            Elemento elmCognome = _elemento.getElemento("cognome", false);
            Elemento elmNome = _elemento.getElemento("nome", false);
            string contenutoBreve = "";
            if (elmCognome != null)
                contenutoBreve = elmCognome.sValore;
            if (elmNome != null && !string.IsNullOrWhiteSpace(contenutoBreve) && !string.IsNullOrWhiteSpace(elmNome.sValore))
                contenutoBreve = contenutoBreve + "," + elmNome.sValore[0] + ".";
            return contenutoBreve;
        }
        protected internal override int getAltezzaMinima()
        {
            // Used by the constructor to work out how far the layout moves down.
            return 230;
        }

        protected internal override void ImpostaModalitaVisualizzazione()
        {
            if (guida.Dati.ModalitàSolaLettura)
            {
                _toolbar.Enabled = false;
            }

            // Guards against the query panel not having been created yet; when it exists it always
            // applies its own display mode.
            if (_queryAnagrafica != null)
            {
                _queryAnagrafica.ImpostaModalitaVisualizzazione();
            }
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// The query panel spans y=60 to y=234, which is why _attributi and _elementi start at 233.
        /// </summary>
        private void InitializeComponent()
        {
            this._queryAnagrafica = new PCTAlbero.QueryAnagrafica();
            _elementi.BackColor = Color.White;
            _elementi.Location = new System.Drawing.Point(0, 233);
            _lbNome.ForeColor = Color.Crimson;
            _pnDisabilitabile.BackColor = Color.White;
            this._pnDisabilitabile.SuspendLayout();
            this.SuspendLayout();
            // 
            // _pnDisabilitabile
            // 
            this._pnDisabilitabile.Controls.Add(this._queryAnagrafica);
            this._pnDisabilitabile.Size = new System.Drawing.Size(600, 250);
            this._pnDisabilitabile.Controls.SetChildIndex(this._lbDescrizione, 0);
            this._pnDisabilitabile.Controls.SetChildIndex(this._queryAnagrafica, 0);
            this._pnDisabilitabile.Controls.SetChildIndex(this._attributi, 0);
            this._pnDisabilitabile.Controls.SetChildIndex(this._elementi, 0);
            // 
            // _attributi
            // 
            this._attributi.Location = new System.Drawing.Point(0, 233);
            // 
            // _queryAnagrafica
            // 
            this._queryAnagrafica.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this._queryAnagrafica.BackColor = System.Drawing.Color.White;
            this._queryAnagrafica.Location = new System.Drawing.Point(0, 60);
            this._queryAnagrafica.Name = "_queryAnagrafica";
            this._queryAnagrafica.Size = new System.Drawing.Size(600, 174);
            this._queryAnagrafica.TabIndex = 8;
            // 
            // AvvocatoToplevel
            // 
            this.BackColor = System.Drawing.Color.White;
            this.Name = "AvvocatoToplevel";
            this.Size = new System.Drawing.Size(600, 270);
            this._pnDisabilitabile.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
