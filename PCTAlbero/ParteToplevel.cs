/*
 * Displays and edits one party of a procedural document as a node of the editing tree. It is a
 * panel that embeds a QueryAnagrafica lookup above the party's attribute and element controls, and
 * it keeps the PCTLib.Elemento model and the WinForms controls in step. caricaDati copies a chosen
 * record into both after checking it against the sibling parties, and pulisciParte empties both;
 * each ends by saving and refreshing. Clearing a party also empties matching data under the
 * grandparent control (avvocato parterappresentata, estensioneAnagrafica, pressoTerzo), first in
 * the model and then in the controls. _codiceUtente decides whether aggiungiParteInRubrica inserts
 * or updates a database entry, and it is linked to the pratica each time focus leaves the panel.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using PCTLib;
using Utilities;

namespace PCTAlbero
{
    /// <summary>
    /// Party panel built on SequenceToplevel. The internal constructor relies on the base
    /// constructor having already created _lbDescrizione, _attributi, _elementi and
    /// _pnDisabilitabile, because it measures and moves them before and after adding its own query
    /// control.
    /// </summary>
    public class ParteToplevel : SequenceToplevel
    {
        /// <summary>
        /// Database code of the party's entry. Zero or less means there is no entry yet, which
        /// makes aggiungiParteInRubrica offer an insert rather than an update. The constructor and
        /// pulisciParte reset it to 0, and the database call receives it by ref, so it may come
        /// back changed.
        /// </summary>
        private int _codiceUtente = 0;

        /// <summary>
        /// caricaDati sets these birth fields from its arguments and pulisciParte resets them. A
        /// null date means that none was loaded.
        /// </summary>
        public DateTime? _dataNascita = null;
        public String _luogoNascita;
        public String _provNascita;

        /// <summary>
        /// Lookup control created by InitializeComponent and placed inside _pnDisabilitabile. The
        /// internal constructor hands it the guida before it asks the control to filter.
        /// </summary>
        public QueryAnagrafica _queryAnagrafica;

        /// <summary>
        /// Builds only the layout from InitializeComponent, with no element, tree node or guida.
        /// None of the sizing, narrowing or validity work of the other constructor happens here.
        /// </summary>
        public ParteToplevel()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Lays the panel out around the base controls. After InitializeComponent inserts the query
        /// control, the constructor pushes the element list below the attributes. It then grows the
        /// disabling panel by the label height, by the difference between this class's minimum
        /// height and the base one, and by a 4-pixel margin. If the header label is hidden, it
        /// pulls everything back up. Finally it narrows some edit fields and grows the panel again
        /// if the controls still overflow.
        /// </summary>
        internal ParteToplevel(PCTLib.Elemento elemento, TreeNodeCollection nodi, int nPos, SequenceToplevel parent, SequencePlaceholder sph, GuidaAdAlbero guida)
            : base(elemento, nodi, nPos, parent, sph, guida)
        {
            // Mi faccio restituire l'altezza della barra superiore con le etichette
            // e me ne salvo il valore per ricalcolare l'altezza minima necessaria per
            // visualizzare il tutto come vuole il sistema
            int nAltezzaEtichetteSuperiori = this._lbDescrizione.Height + 1;

            // The label height is read before this call, which adds _queryAnagrafica and places
            // both _attributi and _elementi at y=233.
            this.InitializeComponent();

            // The guida is assigned before filtra, so the filtering call already has it.
            _queryAnagrafica._guida = guida;
                        
            this._queryAnagrafica.filtra();
            // Both lists start at y=233, so the element list is moved below the attribute list
            // with a 2-pixel gap.
            this._elementi.Top += this._attributi.Height + 2;

            // this.getAltezzaMinima returns 233, so the increment is what this panel needs beyond
            // the base minimum. For example, a base minimum of 150 gives an increment of 83.
            int nIncremento = this.getAltezzaMinima() - base.getAltezzaMinima();
            this._pnDisabilitabile.Height += nAltezzaEtichetteSuperiori + nIncremento + 4;
            // The control takes the panel's height so the two stay equal after the growth above.
            this.Height = this._pnDisabilitabile.Height;
            
            // Se non è visualizzata l'intestazione da quadro, aggiorno le posizioni
            // dei controlli che seguono
            if (!this._lbDescrizione.Visible)
            {
                // Without the header, the query control, the attributes and the elements all shift
                // up by the same label height that was added to the panel, and the panel shrinks
                // back by that amount.
                this._queryAnagrafica.Top -= nAltezzaEtichetteSuperiori;
                this._attributi.Top -= nAltezzaEtichetteSuperiori;
                this._elementi.Top -= nAltezzaEtichetteSuperiori;
                this._pnDisabilitabile.Height -= nAltezzaEtichetteSuperiori;                
            }
                           
            //---------------------Proprietà scomode di larghezza-------------------
            Controllo contrListaCF = this.getControllo("codiceFiscale", false);

            // The tax-code edit gets the short width and loses its right anchor, so it keeps that
            // width instead of stretching when the panel is resized. A missing control leaves the
            // layout unchanged.
            if (contrListaCF != null)
            {
                ((contrListaCF as Edit)._edit).Width = Comuni._nLargStrCorte;
                ((contrListaCF as Edit)._edit).Anchor = (((contrListaCF as Edit)._edit).Anchor & ~AnchorStyles.Right);
            }

            // Every edit field of the address except via gets the same short, unanchored width, so
            // via alone keeps stretching with the panel.
            Controllo sequencecontrlloindirizzo = this.getControllo("indirizzo", false);
            if (sequencecontrlloindirizzo != null)
            {
                foreach (Controllo contrAtt in ((sequencecontrlloindirizzo as SequenceLeaf)._elementi.Controls))
                {
                    if (contrAtt is Edit && contrAtt._elemento.sNome != "via")
                    {
                        ((contrAtt as Edit)._edit).Anchor = (((contrAtt as Edit)._edit).Anchor & ~AnchorStyles.Right);
                        ((contrAtt as Edit)._edit).Width = Comuni._nLargStrCorte;
                    }
                }
            }

            // Once layout is done, validity is computed, the query's save button is shown, the
            // user code is reset to zero and the display mode is applied.
            this.aggiornaValidita();
            this._queryAnagrafica.setSalvaBtnVisible(true);

            this.settaCodiceUtente(0);

            this.ImpostaModalitaVisualizzazione();

            // This final check requires the attributes' bottom edge plus the element list's height
            // plus 3 pixels to fit inside the panel. For example, attributes at 233 with a height
            // of 40 and elements of 100 need 376 pixels, so a 300-pixel panel and the control
            // itself each grow by 76.
            int nNecessario = this._attributi.Top + this._attributi.Height + this._elementi.Height + 3;
            int nIncrementare = nNecessario - this._pnDisabilitabile.Height;
            if (nIncrementare > 0)
            {
                this._pnDisabilitabile.Height += nIncrementare;
                this.Height += nIncrementare;
            }

        }

        
        
        /// <summary>
        /// Only stores the code. It touches neither the database nor the lookup control.
        /// </summary>
        public void settaCodiceUtente(int nCodice)
        {
            this._codiceUtente = nCodice;
        }
        
        /// <summary>
        /// Empties the party. It resets the stored code and birth data, then blanks the surname or
        /// denominazione, the nome, the tax code and the address parts in the model, and the natura
        /// giuridica if asked. Next it clears references to this party elsewhere and blanks the
        /// controls, removing the nome and address controls where they are removable. Finally it
        /// saves and refreshes. pulisciNaturaGiuridica decides whether the natura giuridica value
        /// and its combo are cleared too.
        /// </summary>
        internal void pulisciParte(bool pulisciNaturaGiuridica)
        {
            this.settaCodiceUtente(0);
            this._dataNascita = null;
            this._luogoNascita = "";
            this._provNascita = "";

            // denominazione is preferred, and cognome is used only when no denominazione element
            // exists. The rest of the class uses the same fallback.
            PCTLib.Elemento elCogDenom = this._elemento.getElemento("denominazione", true);
            if (elCogDenom == null)
            {
                elCogDenom = this._elemento.getElemento("cognome", true);
            }
            if (elCogDenom != null)
            {
                elCogDenom.sValore = "";
            }

            PCTLib.Elemento elNome = this._elemento.getElemento("nome", true);
            if (elNome != null)
            {
                elNome.sValore = "";
            }


            // The tax code may be a child element or an attribute, so both are tried in that
            // order.
            PCTLib.Elemento elCfPiva = this._elemento.getElemento("codiceFiscale", true);
            if (elCfPiva == null)
            {
                elCfPiva = this._elemento.getAttributo("codiceFiscale", true);
            }
            if (elCfPiva != null)
            {
                elCfPiva.sValore = "";
            }


            // The five address parts are blanked in the model here, and the address control itself
            // is removed further down.
            PCTLib.Elemento elIndirizzo = this._elemento.getElemento("indirizzo", true);
            if (elIndirizzo != null)
            {
                PCTLib.Elemento elIndVia = elIndirizzo.getElemento("via", true);
                elIndVia.sValore = "";

                PCTLib.Elemento elIndCap = elIndirizzo.getElemento("cap", true);
                elIndCap.sValore = "";

                PCTLib.Elemento elIndLoca = elIndirizzo.getElemento("localita", true);
                elIndLoca.sValore = "";

                PCTLib.Elemento elIndProv = elIndirizzo.getElemento("provincia", true);
                elIndProv.sValore = "";

                PCTLib.Elemento elIndNaz = elIndirizzo.getElemento("nazione", true);
                elIndNaz.sValore = "";
            }

            // The flag lets a caller keep the party's natura giuridica while everything else is
            // emptied.
            if (pulisciNaturaGiuridica)
            {
                PCTLib.Elemento elNatGiur = this._elemento.getAttributo("naturaGiuridica", true);
                if (elNatGiur != null)
                {
                    elNatGiur.sValore = "";
                }
            }

            // The control is looked up before the cascade because, in the esecuzioni category, its
            // current text is the key used to find references to clear.
            Controllo contrCfPiva = this.getControllo("codiceFiscale", true);
            if (contrCfPiva == null)
            {
                contrCfPiva = this.getAttributo("codiceFiscale", true);
            }

            
            // Outside the esecuzioni category, references are matched by the party's ID attribute,
            // in the avvocato sections and then in the debtor-style sections. Inside that category
            // they are matched by the tax code shown in a CodiceFiscalePIva control, and only that
            // kind of control starts the cascade.
            if (guida.documento.categoria.sNome != "Introduttivi-siecic-esecuzioni")
            {
                PCTLib.Elemento sValoreId = this._elemento.getAttributo("ID", true);

                if (sValoreId != null && sValoreId.sValore != null)
                {
                    this.svuotaParteRappAvvocato(this, sValoreId.sValore);
                    this.svuotaParteRappDebitore(this, sValoreId.sValore);
                }          
            }
            else if (contrCfPiva != null && contrCfPiva is CodiceFiscalePIva)
            {

                // A party whose element is named after TipoPersonaggio.Altro is looked for in the
                // pressoTerzo data, and any other party in the debtor-style sections.
                if (this._elemento.sNome != TipoPersonaggio.Altro.ToString())
                {
                    this.svuotaParteRappDebitore(this, (contrCfPiva as CodiceFiscalePIva)._edit.Text);
                }
                else
                {
                    this.svuotaParteAltro(this, (contrCfPiva as CodiceFiscalePIva)._edit.Text);
                }

            }


            // The control is blanked only after the cascade above has read its text. Doing it
            // first would make the search use an empty key.
            if (contrCfPiva != null)
            {
                if (contrCfPiva is CodiceFiscalePIva)
                {
                    (contrCfPiva as CodiceFiscalePIva).setCF("");
                    (contrCfPiva as CodiceFiscalePIva).setPIva("");
                }
                else if (contrCfPiva is CodiceFiscale)
                {
                    (contrCfPiva as CodiceFiscale).setCodiceFiscale("");
                }
            }


            // The surname or denominazione control is found with the same fallback as its element
            // and is only blanked, never removed.
            Controllo contrCognDenom = this.getControllo("denominazione", true);
            if (contrCognDenom == null)
            {
                contrCognDenom = this.getControllo("cognome", true);
            }
            if (contrCognDenom != null)
            {
                (contrCognDenom as Edit)._edit.Text = "";
            }

            // Nome is blanked and then removed when removable, so a cleared party shows no nome
            // field until one is added again.
            Controllo contrNome = this.getControllo("nome", true);
            if (contrNome != null)
            {
                (contrNome as Edit)._edit.Text = "";
                if (contrNome.eliminabile())
                {
                    (contrNome as Edit).elimina(false, false, true);
                }
            }


            // The address control is removed only when the model has an address element.
            if (elIndirizzo != null)
            {
                Controllo contrIndirizzo = this.getControllo("indirizzo", true);
                if (contrIndirizzo != null && contrIndirizzo.eliminabile())
                {
                    contrIndirizzo.elimina(false, false,true);
                }
            }

            if (pulisciNaturaGiuridica)
            {
                // A SelectedIndex of -1 leaves the combo with no choice shown.
                Controllo contrNatGiur = this.getAttributo("naturaGiuridica", true);
                if (contrNatGiur != null)
                {
                    (contrNatGiur as ComboEnumeration)._comboEnumeration.SelectedIndex = -1;
                }
            }

            // Saving comes after both the model and the controls are cleared, and the content is
            // redrawn afterwards.
            this.salvaDatiPct();
            this.aggiornaContenuto();
        }

        /// <summary>
        /// Works in two phases. The model is searched and emptied first, and the controls are
        /// touched only when something matched.
        /// </summary>
        internal void svuotaParteAltro(Controllo ctrl, string valoreID)
        {
            string nomeElem = "";
            if (svuotaElementoPressoTerzo(ctrl, valoreID, out nomeElem))
            {
                svuotaControlloPressoTerzo(ctrl, nomeElem);
            }
        }
        /// <summary>
        /// Goes from the grandparent control to EstensioneDatiRito. Only in the esecuzioni category
        /// does it clear and revalidate every CodiceFiscaleLista among the DatiTerzo attributes of
        /// each pressoTerzo entry. It returns silently when there is no grandparent. An exception
        /// is shown in a message only in debug and is otherwise dropped.
        /// </summary>
        private void svuotaControlloPressoTerzo(Controllo corrente, string nomeElemento)
        {
            if (corrente._parent == null || corrente._parent._parent == null || corrente._parent._parent._elementi == null)
            {
                return;
            }
            try
            {
                Controllo rcontrollo = corrente._parent._parent.getControllo("EstensioneDatiRito", false);

                if (rcontrollo != null && rcontrollo is NamedChoice)
                {
                    SequenceToplevel genitore = this._parent;
                    if (this.guida.documento.categoria.sNome == "Introduttivi-siecic-esecuzioni")
                    {
                        foreach (Controllo contrEstensioneAnagraficaChoice in (rcontrollo as NamedChoice)._elementi.Controls)
                        {
                            if (contrEstensioneAnagraficaChoice != null && contrEstensioneAnagraficaChoice._elemento.sNome == "pressoTerzo")
                            {
                                Controllo sqcContrDatiParteEC = (contrEstensioneAnagraficaChoice as SequencePlaceholder)._sequence.getControllo("DatiTerzo", false);
                                if (sqcContrDatiParteEC != null && sqcContrDatiParteEC is SequenceLeaf)
                                {
                                    foreach (Controllo contr in (sqcContrDatiParteEC as SequenceLeaf)._attributi.Controls)
                                    {
                                        if (contr != null && contr is CodiceFiscaleLista)
                                        {
                                            (contr as CodiceFiscaleLista)._edit.Text = "";
                                            contr.aggiornaValidita();
                                        }
                                    }
                                }

                            }

                        }


                    }
                }
            }
            catch (Exception ex)
            {
                if (Utilities.Utilita.sonoInDebug())
                {
                    System.Windows.Forms.MessageBox.Show("ATTENZIONE PROGRAMMATORE! Eccezione non gestita! Metodo:  ParteToplevel.svuotaParteRappControlloDebitore " + ex.Message, "ATTENZIONE!", System.Windows.Forms.MessageBoxButtons.OK);
                }
            }
            
        }
        /// <summary>
        /// Looks only at the first control under the grandparent whose element is named
        /// estensionedatirito, in any case, and stops after it. In each pressoterzo child, a
        /// DatiTerzo whose codiceFiscale attribute equals valoreID exactly is emptied as a whole.
        /// nomeElemento ends as the name of the last match, and the result is true if anything
        /// matched. With no grandparent it returns false and an empty name.
        /// </summary>
        private bool svuotaElementoPressoTerzo(Controllo corrente, string valoreID, out string nomeElemento)
        {
            bool result = false;
            nomeElemento = "";
            if (corrente._parent != null && corrente._parent._parent != null)
            {
                SequenceToplevel genitore = corrente._parent._parent;

                foreach (Controllo contr in genitore._elementi.Controls)
                {
                    if (contr._elemento.sNome.ToLower() == "estensionedatirito")
                    {
                        foreach (Elemento elemAnag in contr._elemento.lista)
                        {
                            if (elemAnag._sNome.ToLower() == "pressoterzo")
                            {
                                Elemento elemabc = elemAnag.getElemento("DatiTerzo", false);
                                if (elemabc != null && elemabc.getAttributo("codiceFiscale",true).sValore == valoreID)
                                {
                                    elemabc.svuota();
                                    nomeElemento = elemabc._sNome;
                                    result = true;
                                }
                            }
                        }
                        break;
                    }

                }
            }
            return result;
        }

        /// <summary>
        /// Same two-phase pattern as svuotaParteAltro, applied to the debtor-style sections.
        /// </summary>
        internal void svuotaParteRappDebitore(Controllo ctrl, string valoreID)
        {
            string nomeElem = "";
            if (svuotaParteRappElementoDebitore(ctrl, valoreID, out nomeElem))
            {
                svuotaParteRappControlloDebitore(ctrl, nomeElem);
            }
        }
        /// <summary>
        /// Works like the pressoTerzo search but on the first estensioneanagrafica control. In
        /// datidebitore, daticreditore, datiterzo or datiprocedente children, only a codicefiscale
        /// or ref attribute equal to valoreID is emptied, not the whole child. Names are compared
        /// ignoring case, and the value is compared exactly. nomeElemento is the name of the last
        /// child that matched.
        /// </summary>
        internal bool svuotaParteRappElementoDebitore(Controllo corrente, string valoreID, out string nomeElemento)
        {
            bool result = false;
            nomeElemento = "";
            if (corrente._parent != null && corrente._parent._parent != null)
            {
                SequenceToplevel genitore = corrente._parent._parent;

                foreach (Controllo contr in genitore._elementi.Controls)
                {
                    if (contr._elemento.sNome.ToLower() == "estensioneanagrafica")
                    {
                        foreach (Elemento elemAnag in contr._elemento.lista)
                        {
                            if (elemAnag._sNome.ToLower() == "datidebitore" || elemAnag._sNome.ToLower() == "daticreditore" || elemAnag._sNome.ToLower() == "datiterzo" || elemAnag._sNome.ToLower() == "datiprocedente")
                            {
                                foreach (Elemento elemDatidebitore in elemAnag.attributi)
                                {
                                    if (elemDatidebitore.sNome.ToLower() == "codicefiscale" || elemDatidebitore.sNome.ToLower() == "ref")
                                    {
                                        if (elemDatidebitore.sValore != null && elemDatidebitore.sValore == valoreID)
                                        {
                                            elemDatidebitore.svuota();
                                            nomeElemento = elemAnag._sNome;
                                            result = true;
                                        }
                                    }
                                }
                            }
                        }
                        break;
                    }

                }
            }
            return result;
        }
        /// <summary>
        /// Refreshes the controls after the debtor-side search. In the esecuzioni category it first
        /// blanks the codiceFiscale list under DatiDebitore, whatever nomeElemento is. Then, for
        /// each of the four data sections shown as a SequenceLeaf, it blanks the first
        /// CodiceFiscaleLista of the section named exactly nomeElemento in that category. In other
        /// categories it revalidates the first ParteRappresentata ref control instead. An exception
        /// is shown only in debug.
        /// </summary>
        internal void svuotaParteRappControlloDebitore(Controllo corrente, string nomeElemento)
        {
            if (corrente._parent == null || corrente._parent._parent == null || corrente._parent._parent._elementi == null)
            {
                return;
            }
            try
            {
                Controllo rcontrollo = corrente._parent._parent.getControllo("EstensioneAnagrafica", false);
                if (rcontrollo != null && rcontrollo is SequencePlaceholder)
                {
                    if (this.guida.documento.categoria.sNome == "Introduttivi-siecic-esecuzioni")
                    {
                        Controllo sqcContrDatiParteEA = (rcontrollo as SequencePlaceholder)._sequence.getControllo("DatiDebitore", false);
                        if (sqcContrDatiParteEA != null && sqcContrDatiParteEA is SequencePlaceholder)
                        {
                            Controllo contt = (sqcContrDatiParteEA as SequencePlaceholder)._sequence.getAttributo("codiceFiscale", false);
                            if (contt != null && contt is CodiceFiscaleLista)
                            {
                                (contt as CodiceFiscaleLista)._edit.Text = "";
                                contt.aggiornaValidita();
                            }
                        }
                    }

                    // Section names are compared here ignoring case, but in the esecuzioni branch
                    // the name must equal nomeElemento exactly.
                    foreach (Controllo contrEstensioneAnagraficaChoice in (rcontrollo as SequencePlaceholder)._sequence._elementi.Controls)
                    {
                        if (contrEstensioneAnagraficaChoice._elemento.sNome.ToLower() == "datidebitore" ||
                            contrEstensioneAnagraficaChoice._elemento.sNome.ToLower() == "daticreditore" ||
                                contrEstensioneAnagraficaChoice._elemento.sNome.ToLower() == "datiterzo" ||
                                   contrEstensioneAnagraficaChoice._elemento.sNome.ToLower() == "datiprocedente")
                                {

                                    if (contrEstensioneAnagraficaChoice is SequenceLeaf)
                                    {
                                        foreach (Controllo contr in (contrEstensioneAnagraficaChoice as SequenceLeaf)._attributi.Controls)
                                        {
                                            if (this.guida.documento.categoria.sNome == "Introduttivi-siecic-esecuzioni")
                                            {
                                                if (contr is CodiceFiscaleLista && contrEstensioneAnagraficaChoice._elemento.sNome == nomeElemento)
                                                {
                                                    (contr as CodiceFiscaleLista)._edit.Text = "";
                                                    contr.aggiornaValidita();
                                                    // This break leaves only the attribute loop, so the
                                                    // remaining sections are still visited.
                                                    break;
                                                }
                                            }
                                            else
                                            {
                                                if (contr._elemento.sNome.ToLower() == "ref" && contr is ParteRappresentata)
                                                {
                                                    contr.aggiornaValidita();
                                                    break;
                                                }
                                            }
                                        }
                                    }
                                }

                    }
                }
            }
            catch (Exception ex)
            {
                if (Utilities.Utilita.sonoInDebug())
                {
                    System.Windows.Forms.MessageBox.Show("ATTENZIONE PROGRAMMATORE! Eccezione non gestita! Metodo:  ParteToplevel.svuotaParteRappControlloDebitore " + ex.Message, "ATTENZIONE!", System.Windows.Forms.MessageBoxButtons.OK);
                }
            }


        }
                

        /// <summary>
        /// Same two-phase pattern for lawyers. The controls are revalidated only when at least one
        /// parterappresentata was emptied.
        /// </summary>
        internal void svuotaParteRappAvvocato(Controllo ctrl, string valoreID)
        {
            if (this.svuotaParteRappElementoAvvocato(ctrl, valoreID))
            {
                this.svuotaParteRappControlloAvvocato(ctrl);
            }
        }
        /// <summary>
        /// Walks anagraficaprocedimento, soggetti, avvocato, parterappresentata, ref, and empties
        /// every whole parterappresentata element whose ref equals valoreID, returning true if any
        /// was. Exceptions for each entry are ignored.
        /// </summary>
        internal bool svuotaParteRappElementoAvvocato(Controllo corrente, string valoreID)
        {
            bool svuotata = false;
            if (corrente._parent != null && corrente._parent._parent != null)
            {
                SequenceToplevel genitore = corrente._parent._parent;

                // Unlike the other searches, this one scans every anagraficaprocedimento control
                // and does not break after the first.
                foreach (Controllo contr in genitore._elementi.Controls)
                {
                    if (contr._elemento.sNome.ToLower() == "anagraficaprocedimento")
                    {
                        foreach (Elemento elemAnag in contr._elemento.lista)
                        {
                            try
                            {
                                if (elemAnag._sNome.ToLower() == "soggetti")
                                {
                                    foreach (Elemento elemSogg in elemAnag.lista)
                                    {
                                        if (elemSogg.sNome.ToLower() == "avvocato")
                                        {
                                            foreach (Elemento elemPRapp in elemSogg.lista)
                                            {
                                                if (elemPRapp.sNome.ToLower() == "parterappresentata")
                                                {
                                                    foreach (Elemento elemDatidebitore in elemPRapp.attributi)
                                                    {
                                                        if (elemDatidebitore.sNome.ToLower() == "ref")
                                                        {
                                                            if (elemDatidebitore.sValore != null && elemDatidebitore.sValore == valoreID)
                                                            {
                                                                elemPRapp.svuota();
                                                                svuotata = true;
                                                            }
                                                            // Only the first ref attribute of each
                                                            // parterappresentata is checked. The break comes
                                                            // whether or not it matched.
                                                            break;
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            catch
                            {

                            }
                        }
                    }
                }
            }
            return svuotata;
        }
        /// <summary>
        /// Revalidates the first ParteRappresentata found along anagraficaprocedimento, soggetti
        /// and avvocato under the grandparent, then returns. It returns silently when there is no
        /// grandparent, and an exception is shown only in debug.
        /// </summary>
        internal void svuotaParteRappControlloAvvocato(Controllo corrente)
        {
            if (corrente._parent == null || corrente._parent._parent == null || corrente._parent._parent._elementi == null)
            {
                return;
            }
            try
            {
                foreach (Controllo contrcorrence in corrente._parent._parent._elementi.Controls)
                {
                    if (contrcorrence._elemento.sNome.ToLower() == "anagraficaprocedimento" && contrcorrence is SequenceLeaf)
                    {
                        foreach (Controllo controllo in (contrcorrence as SequenceLeaf)._elementi.Controls)
                        {
                            if (controllo._elemento.sNome.ToLower() == "soggetti" && controllo is SequencePlaceholder)
                            {
                                foreach (Controllo soggcont in (controllo as SequencePlaceholder)._sequence._elementi.Controls)
                                {
                                    if (soggcont._elemento.sNome.ToLower() == "avvocato" && soggcont is AvvocatoPlaceholder)
                                    {
                                        foreach (Controllo partecont in (soggcont as AvvocatoPlaceholder)._sequence._elementi.Controls)
                                        {
                                            if (partecont._elemento.sNome.ToLower() == "parterappresentata" && partecont is ParteRappresentata)
                                            {
                                                partecont.aggiornaValidita();
                                                return;//tanto è un sottoelemento di una classe Controllo, non c'è possibiltà di ambiguità
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                if (Utilities.Utilita.sonoInDebug())
                {
                    System.Windows.Forms.MessageBox.Show("ATTENZIONE PROGRAMMATORE! Eccezione non gestita! Metodo:  ParteToplevel.svuotaParteRappControlloAvvocato " + ex.Message, "ATTENZIONE!", System.Windows.Forms.MessageBoxButtons.OK);
                }
            }
        }

        //29/11/2007 mi faccio restituire un bool per sapere se chiamare la rinomina
        //nel chiamante
        //le stringhe su cui fare il controllo della non sensibilità della case sono state metttte
        //tutte minuscole, ma non la posso imporre (o non mi sembra il caso) a o dalla funzione chiamante.
        internal bool caricaDati(string sCognome, string sNome, string sCodiceFiscale, string sPartitaIva, string sVia,
                        string sCap, string sLocalita, string sProvincia, string sNazione,string sSesso, bool bSocieta, bool bEnte,
                    DateTime? sdataNascita, string sluogoNascita, string sprovNascita, string sNaturaGiur, 
                    bool bCaricoUnicaParteAssociata = false)
        {
            // The model elements for surname or denominazione and for nome are fetched first,
            // because the unique-party checks read their values.
            PCTLib.Elemento elCogDenom = this._elemento.getElemento("denominazione", true);
            if (elCogDenom == null)
            {
                elCogDenom = this._elemento.getElemento("cognome", true);
            }
            PCTLib.Elemento elNome = this._elemento.getElemento("nome", true);
            // In unique-party mode the load is refused with false when the party already has a
            // surname or a nome, so this method does not overwrite a filled party in that mode.
            if (bCaricoUnicaParteAssociata)
            {
                if ((elCogDenom.sValore != null && elCogDenom.sValore != "") ||
                    (elNome.sValore != null && elNome.sValore != ""))
                {
                    return false;
                }
            }
            
            // 11/01/2008 trovo la parte, per sapere se dovrò usare l'elemento Attore :
            // "l'unica 1"
            // o Convenuto :
            // "l'unica 2".
            if (bCaricoUnicaParteAssociata)
            {
                // Counts the siblings named as the category's actor and as its opponent. If this
                // party's kind appears more than once, for example two actor elements, no party is
                // the only one and the load is refused.
                int nAttori = 0, nConvenuti = 0;
                foreach (PCTLib.Elemento elem in this._parent._elemento.lista)
                {
                    if (elem.sNome == this.guida.documento.categoria.ParteAttore)
                    {
                        nAttori++;
                    }
                    if (elem.sNome == this.guida.documento.categoria.ControParteConvenuto)
                    {
                        nConvenuti++;
                    }
                }
                if ((this._elemento.sNome == this.guida.documento.categoria.ParteAttore && nAttori > 1)
                    || (this._elemento.sNome == this.guida.documento.categoria.ControParteConvenuto && nConvenuti > 1))
                {
                    return false;
                }
            }
            
            
            // Every sibling with a non-empty surname is compared with the incoming data. A match
            // needs the same surname, the same nome (or no nome element and an empty sNome) and
            // the same tax code (or none and an empty code). Because && binds tighter than ||,
            // each test reads as "both present and equal" or "sibling missing and input empty".
            // The first full match asks the user: No returns false, and Yes stops the search, so
            // the question appears at most once.
            foreach (PCTLib.Elemento elem in this._parent._elemento.lista)
            {
                PCTLib.Elemento elCognDenomP = elem.getElemento("denominazione", true);
                if (elCognDenomP == null)
                {
                    elCognDenomP = elem.getElemento("cognome", true);
                }

                    if (elCognDenomP != null && !String.IsNullOrEmpty(elCognDenomP.sValore))
                    {
                        // A sibling without a name element counts as having no name, and its tax
                        // code may be an attribute, as for this party below.
                        PCTLib.Elemento elNomeP = elem.getElemento("nome", true);
                        PCTLib.Elemento elCodiceFiscaleP = elem.getElemento("codiceFiscale", true) ?? elem.getAttributo("codiceFiscale", true);
                        string sNomeP = elNomeP != null ? elNomeP.sValore : null;
                        string sCodiceFiscaleP = elCodiceFiscaleP != null ? elCodiceFiscaleP.sValore : null;
                        if (elCognDenomP.sValore == sCognome)
                        {
                            if (sNomeP != null && sNomeP == sNome || sNomeP == null && sNome == "")
                            {
                                if (sCodiceFiscaleP != null && sCodiceFiscaleP == sCodiceFiscale || sCodiceFiscaleP == null && sCodiceFiscale == "")
                                {
                                    //verificando i pareri di diversi utenti si è deciso di aggiungere l'opzione del si e il no per far uscire la window
                                    if (MessageBox.Show("Il soggetto selezionato sembra essere già stato inserito, continuare?", "CONFERMA RICHIESTA", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                                    {
                                        return false;
                                    }
                                    else
                                    {
                                        break;
                                    }
                                }
                            }
                        }
                    }

            }

            //29/11/2007 in ogni caso le aggiorno perchè verranno sovrascritte dalla 
            // seconda che verrà aggiunta. La ricarico nel chiamante
            this._dataNascita = sdataNascita;
            // These fields are written before any control or element is changed, whatever happens
            // below.
            this._luogoNascita = sluogoNascita;
            this._provNascita = sprovNascita;
            //------------------------------

            Controllo contrCfPiva = this.getControllo("codiceFiscale", true);
            // The tax-code control is filled while sCodiceFiscale still holds the caller's value,
            // before empty strings are turned into null or a space below.
            if (contrCfPiva == null)
            {
                contrCfPiva = this.getAttributo("codiceFiscale", true);
            }
            if (contrCfPiva != null && contrCfPiva is CodiceFiscalePIva)
            {
                (contrCfPiva as CodiceFiscalePIva).setCF(sCodiceFiscale);
                (contrCfPiva as CodiceFiscalePIva).setPIva(sPartitaIva);
            }
            else if (contrCfPiva != null && contrCfPiva is CodiceFiscale)
            {
                (contrCfPiva as CodiceFiscale).setCodiceFiscale(sCodiceFiscale);
            }
            //------------------------------

            if (sCognome == "")
            {
                // Empty strings become null so that the elements written below end up without a
                // value instead of holding an empty one.
                sCognome = null;
            }
            if (sNome == "")
            {
                sNome = null;
            }
            //nel caso l'elemento era vuoto
            if (sCodiceFiscale =="")
            {
                // An empty tax code becomes a single space, not null. As a result, the later check
                // that adds a placeholder codiceFiscale control passes for any non-null input.
                sCodiceFiscale = " ";
            }
            // sNazione is never turned into null, so an empty nation string still counts as a
            // value in the address tests below.
            if (sVia == "")
            {
                sVia = null;
            }
            if (sCap == "")
            {
                sCap = null;
            }
            if (sLocalita == "")
            {
                sLocalita = null;
            }
            if (sProvincia == "")
            {
                sProvincia = null;
            }
            

            // Same fallback as elsewhere: child element first, then attribute.
            PCTLib.Elemento elCfPiva = this._elemento.getElemento("codiceFiscale",true);
            if (elCfPiva == null)
            {
                elCfPiva = this._elemento.getAttributo("codiceFiscale", true);
            }

          
            PCTLib.Elemento elIndirizzo = this._elemento.getElemento("indirizzo", true);
            PCTLib.Elemento elIndVia = null, elIndCap = null, elIndLoca = null, elIndProv = null, elIndNaz = null;
            
            // Without an address element, the five part references stay null and every write to
            // them below is skipped.
            if (elIndirizzo != null)
            {
                elIndVia = elIndirizzo.getElemento("via", true);
                elIndCap = elIndirizzo.getElemento("cap", true);
                elIndLoca = elIndirizzo.getElemento("localita", true);
                elIndProv = elIndirizzo.getElemento("provincia", true);
                elIndNaz = elIndirizzo.getElemento("nazione", true);
            }
            // The natura giuridica is stored as given, even when it is null or empty. The nome
            // handling below decides its branch from the argument, not from the element.
            PCTLib.Elemento elNatGiur = this._elemento.getAttributo("naturaGiuridica", true );
            if (elNatGiur != null)
            {
                elNatGiur.sValore = sNaturaGiur;
            }

            //il controllo è stato spostato qui per un problema di efficienza
            Controllo contrNome = this.getControllo("nome", true);
            if (contrNome != null)
             {
                 //il controllo per vedere se la persona è una social o enji è
                 //fatto dalla natura giuridica
                if (NaturaGiuridica.IsSocieta(sNaturaGiur))
                {
                    // Società and ente both set the check state and drop the nome control when it
                    // can be removed, so the party keeps no nome field.
                    contrNome._elemento.SetStatoCheckBox(NaturaGiuridica.Tipo.PG_Societa);
                    if (contrNome.eliminabile())
                    {
                        contrNome.elimina(true, false,true);
                    }
                }
                else if (NaturaGiuridica.IsEnte(sNaturaGiur))
                {
                    contrNome._elemento.SetStatoCheckBox(NaturaGiuridica.Tipo.PG_Ente);
                    if (contrNome.eliminabile())
                    {
                        contrNome.elimina(true, false,true);
                    }
                }
                else
                {
                    // A natural person gets a nome control added when a name is given and the
                    // element is still a placeholder. A nome already in use is removed and added
                    // again, which happens even when sNome is null.
                    contrNome._elemento.SetStatoCheckBox(NaturaGiuridica.Tipo.PersonaFisica);
                    if (sNome != null && elNome.nStato == Elemento.Stato.SEGNAPOSTO)
                    {
                        contrNome.aggiungi();
                    }
                    else if (elNome.nStato == Elemento.Stato.USATO && contrNome.eliminabile())
                    {
                        contrNome.elimina(true, false,true);
                        contrNome.aggiungi();
                    }
                }
             }


            // The values are written only after the nome control has been added or removed, so the
            // freshly added element receives them.
            if (elNome != null)
            {
                elNome.sValore = sNome;
            }

            // lascio prima le imprese o enti prima delle persone fisiche perché amministrativamente è prioritario l'aggiornamento dell'ente o dell'impresa
            if (elCogDenom != null)
            {
                elCogDenom.sValore = sCognome;
            }


            // Adding the control turns a codiceFiscale element that is still a placeholder into a
            // used one.
            if (sCodiceFiscale != null && elCfPiva != null && elCfPiva.nStato == PCTLib.Elemento.Stato.SEGNAPOSTO)
            {
                Controllo contrCod = this.getControllo("codiceFiscale", true);
                contrCod.aggiungi();
            }

            // A placeholder address is added only if some part is set. Loading a record with no
            // address therefore removes an address already in use and leaves none.
            if (elIndirizzo != null)
            {
                Controllo contrIndirizzo = this.getControllo("indirizzo", true);
                if (elIndirizzo.nStato == Elemento.Stato.SEGNAPOSTO)
                {
                    //verifico se almeno uno degli elementi sotto è stato settato
                    if (sVia != null || sCap != null || sLocalita != null || sProvincia != null || sNazione != null)
                    {
                        //se non è nulllo aggiungerlo
                        Controllo EstAna = this.getControllo("indirizzo", true);
                        EstAna.aggiungi();
                    }
                }
                else if (elIndirizzo.nStato == Elemento.Stato.USATO && elIndirizzo.eliminabile())
                {
                    // Eliminating empties the address already added, which is then added again on
                    // the same terms as above to take the loaded values.
                    contrIndirizzo.elimina(false, false,true);
                    if (sVia != null || sCap != null || sLocalita != null || sProvincia != null || sNazione != null)
                    {
                        contrIndirizzo.aggiungi();
                    }
                }
            }

            //fa il settaggio per prov e nazioni
            SequenceLeaf sequenceIndirizzi = (SequenceLeaf)this.getControllo("indirizzo", true);
            // The provincia and nazione controls are selected from the incoming values before the
            // model elements receive them. Every other address control is left to its own refresh.
            if (sequenceIndirizzi != null)
            {
                foreach (Controllo contr in sequenceIndirizzi._elementi.Controls)
                {
                    if (contr._elemento.sNome == "provincia")
                    {
                        Provincia provCom = (Provincia)contr;
                        provCom.selectItem(sProvincia);
                    }
                    else
                        if (contr._elemento.sNome == "nazione")
                        {
                            Nazione nazCom = (Nazione)contr;
                            nazCom.selectItem(sNazione);
                        }
                }
            }

            // Via, cap, localita and nazione are written as they are, so a null from above clears
            // them.
            if (elIndVia != null)
            {
                elIndVia.sValore = sVia;
            }
            if (elIndCap != null)
            {
                elIndCap.sValore = sCap;
            }
            if (elIndLoca != null)
            {
                elIndLoca.sValore = sLocalita;
            }
            // The province is upper-cased, so "mi" is stored as "MI". A blank province clears the
            // value, like the other address fields.
            if (elIndProv != null && !String.IsNullOrWhiteSpace(sProvincia))
            {
                elIndProv.sValore = sProvincia.ToUpper();
            }
            else if (elIndProv != null)
            {
                elIndProv.sValore = null;
            }
            if (elIndNaz != null)
            {
                elIndNaz.sValore = sNazione;
            }

            // The attribute controls refresh their content from the model. Then the validity of
            // attributes and elements is recomputed before the whole panel is redrawn, revalidated
            // and saved.
            if (this._attributi != null)
            {
                foreach (Controllo contr in this._attributi.Controls)
                {
                    contr.aggiornaContenuto();
                }
            }

            this.RicalcolaValiditàAttributi();
            this.ricalcolaValiditaElementi();
            this.aggiornaContenuto();
            this.aggiornaValidita();

            //salva i dati di questa parte
            this.salvaDatiPct();

            // This point is reached only when no check above refused the load.
            return true;
        }

        /// <summary>
        /// Builds a short label from the nome and the surname or denominazione, preferring
        /// denominazione. Either element may be null when it is missing.
        /// </summary>
        internal override string getContenutoBreve()
        {
            PCTLib.Elemento elCogDenom = this._elemento.getElemento("Denominazione", true);
            if (elCogDenom == null)
            {
                elCogDenom = this._elemento.getElemento("Cognome", true);
            }
            PCTLib.Elemento elNome = this._elemento.getElemento("nome", true);

            return Comuni.getNomeCognome(elNome, elCogDenom);
        }



        //20/02/2008
        //override che mi forza l'altezza minima di questo oggetto
        protected internal override int getAltezzaMinima()
        {
            // 153 + 80 = 233, the same height InitializeComponent gives both the panel and the
            // control. The constructor subtracts the base minimum from this value.
            return 153 + 80;
        }

        /// <summary>
        /// Designer layout. It creates the query control and places it at y=60 with a height of
        /// 171, so it ends at 231, and puts _attributi and _elementi at y=233 below it, all 600
        /// pixels wide. Applying SetChildIndex 0 to each control in turn leaves _elementi first in
        /// the panel's z-order. It also hooks Leave to ParteToplevel_Leave.
        /// </summary>
        private void InitializeComponent()
        {
            this._queryAnagrafica = new PCTAlbero.QueryAnagrafica();
            this._pnDisabilitabile.SuspendLayout();
            this.SuspendLayout();
            // 
            // _elementi
            // 
            this._elementi.Location = new System.Drawing.Point(0, 233);
            // 
            // _pnDisabilitabile
            // 
            this._pnDisabilitabile.Controls.Add(this._queryAnagrafica);
            this._pnDisabilitabile.Size = new System.Drawing.Size(600, 233);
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
            this._queryAnagrafica.Location = new System.Drawing.Point(0, 60);
            this._queryAnagrafica.Name = "_queryAnagrafica";
            this._queryAnagrafica.Size = new System.Drawing.Size(600, 171);
            this._queryAnagrafica.TabIndex = 8;
            // 
            // ParteToplevel
            // 
            this.Name = "ParteToplevel";
            this.Size = new System.Drawing.Size(600, 233);
            this.Leave += new System.EventHandler(this.ParteToplevel_Leave);
            this._pnDisabilitabile.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        /// <summary>
        /// After a yes/no question, saves the party's current data to the database: an insert when
        /// _codiceUtente is zero or less, an update otherwise. It requires a surname or
        /// denominazione, derives the tax code, VAT number and natura giuridica from the controls
        /// and the model, and requires a nome for a natural person. It then maps the nation to an
        /// id, reloads the query list and revalidates.
        /// </summary>
        public void aggiungiParteInRubrica()
        {
            bool isIntoRubrica = (this._codiceUtente <= 0);
            string soggettoMessage = isIntoRubrica ? "inserire" : "aggiornare";
            if (MessageBox.Show("Vuoi " + soggettoMessage + " i dati nella rubrica?", "Modifica dati rubrica", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
            {
                return;
            }

            PCTLib.Elemento elCogDenom = this._elemento.getElemento("denominazione", true);
            if (elCogDenom == null)
            {
                elCogDenom = this._elemento.getElemento("cognome", true);
            }

            // Answering yes still ends here, with only a message, when no surname or denominazione
            // is filled.
            if (elCogDenom == null || String.IsNullOrWhiteSpace(elCogDenom.sValore))
            {
                MessageBox.Show("Per salvare un contatto nella rubrica è necessario inserire il cognome/denominazione");
                return;
            }

            // Both codes start empty, so a missing or unexpected tax-code control sends empty
            // strings to the database.
            string _codiceFiscale = "";
            string _partitaIva = "";

            PCTLib.Elemento elNaturaGiuridica = this._elemento.getAttributo("naturaGiuridica", false);
            string _natGiur = (elNaturaGiuridica != null && !String.IsNullOrWhiteSpace(elNaturaGiuridica.sValore)) ? elNaturaGiuridica.sValore : "";

            Controllo contrCfPiva = this.getControllo("codiceFiscale", true);
            if (contrCfPiva != null)
            {
                if (contrCfPiva is CodiceFiscalePIva)
                {
                    _codiceFiscale = (contrCfPiva as CodiceFiscalePIva).getCF();
                    _partitaIva = (contrCfPiva as CodiceFiscalePIva).getPIva();
                }
                else if (contrCfPiva is CodiceFiscale)
                {
                    // With a single code field the value is split. With a natura giuridica, a
                    // natural person's value is taken as the tax code and any other as the VAT
                    // number. Without one, a 16-character value is taken as the tax code and any
                    // other length, for example 11, as the VAT number.
                    string valoreCodFisc = (contrCfPiva as CodiceFiscale)._edit.Text;
                    if (!String.IsNullOrWhiteSpace(_natGiur))
                    {
                        bool isPF = NaturaGiuridica.IsPersonaFisica(_natGiur);
                        _codiceFiscale = isPF ? valoreCodFisc : "";
                        _partitaIva = !isPF ? valoreCodFisc : "";
                    }
                    else
                    {
                        _codiceFiscale = (valoreCodFisc.Length == 16) ? valoreCodFisc : "";
                        _partitaIva = (valoreCodFisc.Length != 16) ? valoreCodFisc : "";
                    }
                    
                }
                else
                {
                    if(Utilita.IsDebugMode() || Utilita.sonoInDebug())
                    {
                        System.Windows.Forms.MessageBox.Show("Messaggio per programmatori: Tipologia Codice fiscale non prevista!!!");
                    }
                }
            }

            // The type starts as natural person. A stored natura giuridica changes it to ente or
            // società only when it is one of those. Without one, a 16-character tax code keeps
            // natural person, and anything else, including an empty code, becomes società.
            NaturaGiuridica.Tipo natGiur = NaturaGiuridica.Tipo.PersonaFisica;
            if (!String.IsNullOrWhiteSpace(_natGiur))
            {
                if (NaturaGiuridica.IsEnte(_natGiur))
                {
                    natGiur = NaturaGiuridica.Tipo.PG_Ente;
                }
                else if (NaturaGiuridica.IsSocieta(_natGiur))
                {
                    natGiur = NaturaGiuridica.Tipo.PG_Societa;
                }
            }
            else if (_codiceFiscale.Length == 16) // Persona Fisica
            {
                natGiur = NaturaGiuridica.Tipo.PersonaFisica;
            }
            else // Impresa: può essere solo sociale o enti
            {
                natGiur = NaturaGiuridica.Tipo.PG_Societa;
            }

            // Nel caso in cui non ci fosse naturagiuridica deduco il valore dai dati a disposizione.
            if (String.IsNullOrWhiteSpace(_natGiur))
            {
                if (natGiur == NaturaGiuridica.Tipo.PersonaFisica)
                {
                    _natGiur = NaturaGiuridica.NatGiur_PFI.Codice;
                }
                else if (natGiur == NaturaGiuridica.Tipo.PG_Societa)
                {
                    _natGiur = NaturaGiuridica.NatGiur_SOC.Codice;
                }
                else if (natGiur == NaturaGiuridica.Tipo.PG_Ente)
                {
                    _natGiur = NaturaGiuridica.NatGiur_ENP.Codice;
                }
            }

            PCTLib.Elemento elNome = this._elemento.getElemento("nome", true);
            // A natural person without a nome is refused here, after the type has been decided.
            if (natGiur == NaturaGiuridica.Tipo.PersonaFisica && (elNome == null || String.IsNullOrWhiteSpace(elNome.sValore)))
            {
                MessageBox.Show("Per salvare una Persona Fisica nella rubrica è necessario inserire il nome");
                return;
            }

           
            PCTLib.Elemento elIndirizzo = this._elemento.getElemento("indirizzo", false);
            PCTLib.Elemento elIndNaz = (elIndirizzo != null) ? elIndirizzo.getElemento("nazione", false) : null;
            // An empty nation gives a null id, and an id of -1 from GetIdNazione is also passed as
            // null below.
            int? idNazione = (elIndNaz == null || String.IsNullOrWhiteSpace(elIndNaz.sValore)) ? new int?() : new int?(Nazione.GetIdNazione(elIndNaz.sValore));

            PCTLib.Elemento elIndVia = (elIndirizzo != null) ? elIndirizzo.getElemento("via", false) : null;
            PCTLib.Elemento elIndCom = (elIndirizzo != null) ? elIndirizzo.getElemento("localita", false) : null;
            PCTLib.Elemento elIndProv = (elIndirizzo != null) ? elIndirizzo.getElemento("provincia", false) : null;
            PCTLib.Elemento elIndCap = (elIndirizzo != null) ? elIndirizzo.getElemento("cap", false) : null;

            // A party named after the actor is a Cliente, and any other, including one that is
            // neither actor nor opponent, is a Controparte.
            Utilities.VariabiliGlobali.TipoUtente tipoPer = (this._elemento.sNome == this.guida.documento.categoria.ParteAttore) ?
                Utilities.VariabiliGlobali.TipoUtente.Cliente : Utilities.VariabiliGlobali.TipoUtente.Controparte;

            // _codiceUtente is passed by ref, so the call can set it, and a later save of the same
            // party then takes the update path.
            DatabaseConnector dbConnect = new DatabaseConnector(true);
            dbConnect.aggiungiPartecipanteDB((elCogDenom != null) ? elCogDenom.sValore : "", 
                                            (elNome != null) ? elNome.sValore : "",
                                            (elIndVia != null) ? elIndVia.sValore : "",
                                            (elIndCom != null) ? elIndCom.sValore : "",
                                            (elIndProv != null) ? elIndProv.sValore : "",
                                            (elIndCap != null) ? elIndCap.sValore : "",
                                            (idNazione != null && idNazione != -1) ? idNazione : null,
                                            _codiceFiscale, _partitaIva,
                                            tipoPer, this.guida.Dati.CodPratica, ref this._codiceUtente, _natGiur);
            dbConnect.Dispose();
            // The lookup list is reloaded so that the new or changed entry appears in it.
            this._queryAnagrafica.caricaListView();
            this.aggiornaValidita();
        }

        /// <summary>
        /// Each time focus leaves, the party is linked to the pratica with its current code. The
        /// type is Cliente for the actor, Controparte for the opponent and 0 for any other name.
        /// The base Controllo_Leave runs last.
        /// </summary>
        private void ParteToplevel_Leave(object sender, EventArgs e)
        {
            Utilities.VariabiliGlobali.TipoUtente persona = 0;
            if (this._elemento.sNome == this.guida.documento.categoria.ParteAttore)
            {
                persona = Utilities.VariabiliGlobali.TipoUtente.Cliente;
            }
            else if (this._elemento.sNome == this.guida.documento.categoria.ControParteConvenuto)
            {
                persona = Utilities.VariabiliGlobali.TipoUtente.Controparte;
            }
            DatabaseConnector dbConn = new DatabaseConnector(true);
            dbConn.execLinkParte(persona, this.guida.Dati.CodPratica, _codiceUtente);
            dbConn.Dispose();

            this.Controllo_Leave(sender, e);
        }

        /// <summary>
        /// Se esiste un caso aperto, imposta lo stato di visualizzazione del controllo in funzione dello stato del caso
        /// Gestione modalità visualizzazione.
        /// </summary>
        protected internal override void ImpostaModalitaVisualizzazione()
        {
            // Se non sono autorizzato a modiificare la pratica devo nascondere la toolbar
            // di inserimento rapido degli elementi;
            if (guida.Dati.ModalitàSolaLettura)
            {
                _toolbar.Enabled = false;
            }
            // In caso di pratica solo lettura devo nascondere anche tutti i pulsanti della query sulle parti.
            if (_queryAnagrafica != null)
            {
                // The query control is asked on every call, read-only or not, and applies its own
                // handling.
                _queryAnagrafica.ImpostaModalitaVisualizzazione();
            }
        }
    }
}
