/*
 * Shows the parties of a filing, or the bidders of an award, in a list where activating a row
 * ticks it and writes its ID back into the element. aggiornaContenuto clears the list and picks
 * one loader by category, document and element name, and each loader adds rows through
 * AggiungiParte or AggiungiOfferente. Those helpers tick the row whose ID matches what the element
 * already stores. listviewItemActivate then leaves ticked only the rows matching the activated ID,
 * writes that ID into the element, sets validity and calls salvaDatiPct. aggiornaValidita reads
 * the ticks back through HasCheckedItems, so its result depends on the list having been filled
 * first, and _IDSelezionato carries the last activated ID across reloads.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using PCTLib;
using Utilities;

namespace PCTAlbero
{
    /// <summary>
    /// List of parties, or of bidders for an award, where the user ticks the one represented. The
    /// ticked item's ID, kept in a fourth subitem with no column header, is written back into the
    /// element.
    /// </summary>
    public class ParteRappresentata : Controllo
    {
        /// <summary>
        /// ID of the last activated item. After a reload it is used to scroll that item back into
        /// view.
        /// </summary>
        private string _IDSelezionato = "";
        /// <summary>
        /// Every lookup in this class matches rows by SubItems[3], so each row added here must
        /// carry four texts, with the ID last.
        /// </summary>
        private ListView _listview;
        /// <summary>
        /// Holds the two toggle buttons that switch the list between List and Details views.
        /// </summary>
        private ToolBar _toolbarVista;
        private ToolBarButton _btLista;
        /// <summary>
        /// The widths given to these headers in InitializeComponent are replaced by auto-sizing at
        /// the end of every aggiornaContenuto.
        /// </summary>
        private ColumnHeader _chDenominazione;
        private ColumnHeader _chNatura;
        private ColumnHeader _chPartecipante;
        private ToolBarButton _btDettagli;

        /// <summary>
        /// Builds the controls only; the image lists and the award-specific column title set by the
        /// other constructor are not applied.
        /// </summary>
        public ParteRappresentata()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Image lists are assigned after InitializeComponent, which leaves them unset; in the
        /// state list index 0 draws an empty box and index 1 a tick, as the loaders and
        /// listviewItemActivate expect.
        /// </summary>
        internal ParteRappresentata(PCTLib.Elemento elemento, TreeNodeCollection nodi, int nPos, SequenceToplevel parent,
                                    GuidaAdAlbero guida)
            : base(elemento, nodi, false, parent, guida)
        {
            InitializeComponent();
            _listview.SmallImageList = PCTLib.Comuni.ListeDiImmagini.ParteRappresentata_ListViewParti;
            _listview.StateImageList = PCTLib.Comuni.ListeDiImmagini.ParteRappresentata_ListViewCheck;
            _toolbarVista.ImageList = PCTLib.Comuni.ListeDiImmagini.ParteRappresentata_ToolbarVista;

            // Runs before any row has been loaded, so the rules below that rely on HasCheckedItems
            // see an empty list at this point.
            aggiornaValidita();
            // For an award, the second column holds the bidder's tax code, which is what
            // AggiungiOfferente puts in that position, so the title is changed to match.
            if (elemento.sNome.EqualsIgnoreCase("Aggiudicatario") && guida.documento.name.EqualsIgnoreCase("AggiudicazioneLotto"))
                _listview.Columns[1].Text = "Codice fiscale";
        }

        /// <summary>
        /// Returns true so the host treats this control as one that takes a splitter.
        /// </summary>
        internal override bool wantsSplitter()
        { return true; }

        /// <summary>
        /// Matches the 150-pixel height the control and its panel are given in InitializeComponent.
        /// </summary>
        protected internal override int getAltezzaMinima()
        { return 150; }

        /// <summary>
        /// The checks run in sequence, so a later branch can override an earlier one. The base
        /// validity is computed first, then narrowed by the rules for the award winner, for an
        /// empty ref under the Dati* parents, and for elements whose reference sits in attribute 0.
        /// </summary>
        protected internal override void aggiornaValidita()
        {
            // Without an element there is nothing to check, and the list colour is left unchanged.
            if (_elemento == null)
                return;
            // Sets the starting result; each branch below may replace it with setValido, and no
            // branch restores it.
            base.aggiornaValidita();
            if (_elemento.sNome.EqualsIgnoreCase("Aggiudicatario"))
            {
                // The award winner is valid only while at least one bidder row is ticked.
                setValido(HasCheckedItems());
                // Repaints the panel so the new validity shows at once; the same call follows
                // every setValido in this class.
                _pnDisabilitabile.Refresh();
            }
            else if(_elemento._sNome.ToLower()=="ref" && string.IsNullOrEmpty(_elemento.sValore))
            {
                // An empty ref is invalid only under these four parents; under any other parent
                // the base result stands.
                if (_elemento.padre._sNome == "DatiProcedente" || _elemento.padre._sNome == "DatiTerzo" ||
                    _elemento.padre._sNome == "DatiDebitore" || _elemento.padre._sNome == "DatiCreditore")
                {
                    setValido(false);
                    _pnDisabilitabile.Refresh();
                }
            }
            // Guards the conditions below, two of which read attributi[0].
            if (_elemento.attributi.Count > 0)
            {
                // Three cases: the lawyer's represented party with an empty first attribute, the
                // element named after the category's claimant under NominaConsulenteParte with an
                // empty first attribute, and "parte" under NominaConsulenteParte in
                // NominaCTPexart87 whatever its attribute holds.
                if ((_elemento._sNome == "parteRappresentata" && _elemento.padre._sNome == "Avvocato" &&
                     string.IsNullOrEmpty(((PCTLib.Elemento) (_elemento.attributi[0])).sValore))
                    || (   _elemento._sNome == guida.documento.categoria.ParteAttore && _elemento.padre._sNome == "NominaConsulenteParte" &&
                     string.IsNullOrEmpty(((PCTLib.Elemento) (_elemento.attributi[0])).sValore))
                    || (_elemento.padre.DocumentName == "NominaCTPexart87" && _elemento.padre._sNome == "NominaConsulenteParte"
                        && _elemento._sNome == "parte"))
                {
                    setValido(HasCheckedItems());
                    _pnDisabilitabile.Refresh();
                }
            }

            // The colour is applied last, so it reflects whichever branch above set validity.
            if (_listview != null)
            {
                // The invalid colour is shown only once the element has been set, so a form that
                // was never touched is not painted as an error.
                if (!valido && _elemento.nStato == PCTLib.Elemento.Stato.USATO)
                    _listview.BackColor = PCTLib.Comuni._sfondoInvalido;
                else
                    _listview.BackColor = SystemColors.Window;
            }
        }

        /// <summary>
        /// Returns false for a missing or empty list, so validity computed before loading treats
        /// the element as having no choice.
        /// </summary>
        private bool HasCheckedItems()
        {
            if (_listview != null)
                foreach (ListViewItem ei in _listview.Items)
                    if (ei.Checked == true)
                        return true;

            return false;
        }

        /// <summary>
        /// Each non-empty participant gets an icon by its type name. Any type name not listed
        /// throws, which stops the load.
        /// </summary>
        private void CaricaPartecipantiGenerica(PCTLib.Elemento partecipanti)
        {
            // Placeholder (SEGNAPOSTO) entries are skipped before the switch, so they never reach
            // the throw.
            foreach (PCTLib.Elemento eParte in partecipanti.lista)
            {
                if (eParte.nStato != PCTLib.Elemento.Stato.SEGNAPOSTO)
                {
                    int nIcon;
                    // Parte gets icon 0, Attore 1, Convenuto 2, and the other four recognised
                    // names share 3.
                    switch (eParte.sNome)
                    {
                        case "Parte":
                            nIcon = 0;
                            break;
                        case "Attore":
                            nIcon = 1;
                            break;
                        case "Convenuto":
                            nIcon = 2;
                            break;
                        case "Chiamato":
                            nIcon = 3;
                            break;
                        case "ControParte":
                            nIcon = 3;
                            break;
                        case "Altro":
                            nIcon = 3;
                            break;
                        case "SportelloProssimita":
                            nIcon = 3;
                            break;
                        default:
                            // Nothing here catches it, so it leaves aggiornaContenuto, and the
                            // rows already added stay in the list.
                            throw new Exception("Tipo di partecipante non riconosciuto.");
                    }
                    // The icon is passed on; AggiungiParte may still drop the party if both its
                    // name and legal nature are empty.
                    AggiungiParte(eParte, nIcon);
                }
            }
        }

        /// <summary>
        /// Expects the party to have denominazione, nome, naturaGiuridica and ID, because they are
        /// read without a null check. A party with neither a name nor a legal nature is skipped.
        /// </summary>
        private void AggiungiParte(PCTLib.Elemento parte, int nIcon)
        {
            // The name is joined to the surname after a comma only when nome is in use, so "Rossi"
            // and "Mario" give "Rossi, Mario".
            string sDenominazione = parte.getElemento("denominazione", false).sValore;
            PCTLib.Elemento nome = parte.getElemento("nome", false);
            if (nome.nStato == PCTLib.Elemento.Stato.USATO)
                sDenominazione += ", " + nome.sValore;
            PCTLib.Elemento nat = parte.getAttributo("naturaGiuridica", false);
            string sNatura = "";
            // A negative index leaves the column empty; otherwise element 1 of the string array at
            // that index in nat.lista is shown.
            int ni = nat.indiceEnumeration();
            if (ni >= 0)
                sNatura = ((string[]) nat.lista[ni])[1];
            if (string.IsNullOrEmpty(sDenominazione) && string.IsNullOrEmpty(sNatura))
                return;
            string sTipoParte = parte.sNome;
            // Some documents show party and counterparty as creditor and debtor; only the
            // displayed type changes.
            if (guida.documento.SostituisciParteControparteConCreditoreDebitore())
                sTipoParte = PCTLib.Comuni.SostituisciParteControparte(sTipoParte);
            // The ID is read after the skip test above, so skipped parties are never looked up by
            // ID.
            string ID = parte.getAttributo("ID", false).sValore;

            // nIcon picks the small image, and the four texts fill the three columns plus the ID
            // subitem.
            ListViewItem lviParte = new ListViewItem(new string[] {sDenominazione, sNatura, sTipoParte, ID}, nIcon);
            _listview.Items.Add(lviParte);
            // The item is ticked when its ID equals the ref value under a Dati* parent, or the
            // value of the element's first attribute.
            if (((_elemento.sNome == "ref") && ((_elemento.padre._sNome == "DatiDebitore" || _elemento.padre._sNome == "DatiTerzo" ||
                    _elemento.padre._sNome == "DatiProcedente" || _elemento.padre._sNome == "DatiCreditore") && ((_elemento.sValore != null) && ID == _elemento.sValore))) ||
                (_elemento.attributi != null && (_elemento.attributi.Count > 0 &&
                    ID == ((PCTLib.Elemento)(_elemento.attributi[0])).sValore)))
            {
                // StateImageIndex and Checked are set together so the drawn tick and
                // HasCheckedItems agree.
                lviParte.StateImageIndex = 1;
                lviParte.Selected = true;
                lviParte.Checked = true;
            }
            else
            {
                // Setting the unticked state explicitly keeps each new row consistent with the
                // tick rule above.
                lviParte.StateImageIndex = 0;
                lviParte.Selected = false;
                lviParte.Checked = false;
            }
        }

        /// <summary>
        /// Bidders are listed as "surname name", for example "Rossi Mario", or with whichever part
        /// is present; a bidder with neither is skipped. The tax code serves as the ID.
        /// </summary>
        private void AggiungiOfferente(PCTLib.Elemento offerente, int nIcon)
        {
            // Unlike AggiungiParte, each child is looked up with true and checked for null before
            // its value is read.
            PCTLib.Elemento nomeElem = offerente.getElemento("nome", true);
            string nomeStr = (nomeElem != null && !string.IsNullOrWhiteSpace(nomeElem.sValore)) ? nomeElem.sValore : "";

            PCTLib.Elemento cognomeElem = offerente.getElemento("cognome", true);
            string cognomeStr = (cognomeElem != null && !string.IsNullOrWhiteSpace(cognomeElem.sValore)) ? cognomeElem.sValore : "";

            string denominazioneStr = "";
            // Whitespace-only parts already count as missing, so a bidder whose nome and cognome
            // are blank adds no row.
            if (String.IsNullOrWhiteSpace(nomeStr) && String.IsNullOrWhiteSpace(cognomeStr))
                return;
            else if (String.IsNullOrWhiteSpace(nomeStr) && !String.IsNullOrWhiteSpace(cognomeStr))
                denominazioneStr = cognomeStr;
            else if (!String.IsNullOrWhiteSpace(nomeStr) && String.IsNullOrWhiteSpace(cognomeStr))
                denominazioneStr = nomeStr;
            else
                denominazioneStr = cognomeStr + " " + nomeStr;

            // A bidder without a tax code gets an empty ID, so the tick rule below can never match
            // it.
            PCTLib.Elemento codiceFiscaleElem = offerente.getElemento("codiceFiscale", true);
            string codiceFiscaleStr =  (codiceFiscaleElem != null && !string.IsNullOrWhiteSpace(codiceFiscaleElem.sValore)) ? codiceFiscaleElem.sValore : "";

            string sTipoParte = offerente.sNome;
            string ID = codiceFiscaleStr;

            ListViewItem lviParte = new ListViewItem(new string[] { denominazioneStr, codiceFiscaleStr, sTipoParte, ID }, nIcon);
            _listview.Items.Add(lviParte);

            string codiceFiscaleDaSelezionare = "";
            // The award winner is looked up again from the root for each bidder, and every row is
            // compared with the same stored code.
            PCTLib.Elemento aggiudicatario = offerente.getRadice().getElementoRec("Aggiudicatario", true, false);
            if (aggiudicatario != null)
            {
                PCTLib.Elemento aggiudicatarioCF = aggiudicatario.getAttributo("CodiceFiscale", true);
                codiceFiscaleDaSelezionare = (aggiudicatarioCF != null && !string.IsNullOrWhiteSpace(aggiudicatarioCF.sValore)) ? aggiudicatarioCF.sValore : "";
            }

            // The bidder is ticked when its tax code equals the award winner's CodiceFiscale,
            // ignoring case. An empty stored code ticks nothing.
            if (!String.IsNullOrWhiteSpace(codiceFiscaleDaSelezionare) && Utilities.StringExtensions.EqualsIgnoreCase(codiceFiscaleDaSelezionare, codiceFiscaleStr))
            {
                // The same tick state as in AggiungiParte, so listviewItemActivate and
                // HasCheckedItems treat bidders and parties alike.
                lviParte.StateImageIndex = 1;
                lviParte.Selected = true;
                lviParte.Checked = true;
            }
            else
            {
                lviParte.StateImageIndex = 0;
                lviParte.Selected = false;
                lviParte.Checked = false;
            }
        }

        /// <summary>
        /// The parent name decides which side is listed: claimant, counterparty, or "Altro" for the
        /// third party. Any other parent lists nothing.
        /// </summary>
        private void CaricaPartecipantiIscrizioneRuoloPignoramento(PCTLib.Elemento partecipanti)
        {
            foreach (PCTLib.Elemento eParte in partecipanti.lista)
            {
                if (eParte.nStato != PCTLib.Elemento.Stato.SEGNAPOSTO)
                {
                    int nIcon = 0;
                    // The switch is on the element's parent, not on the party, so one pass keeps
                    // only the kind of party that belongs in this slot.
                    switch (_elemento.padre.sNome)
                    {
                        // DatiProcedente lists parties named after the category's claimant with
                        // icon 0, DatiDebitore those named after its defendant side with icon 3,
                        // and DatiTerzo those named "Altro" with icon 3.
                        case "DatiProcedente":
                            {
                                nIcon = 0;
                                if (eParte.sNome == guida.documento.categoria.ParteAttore)
                                    AggiungiParte(eParte, nIcon);
                            }
                            break;
                        case "DatiDebitore":
                            {
                                nIcon = 3;
                                if (eParte.sNome == guida.documento.categoria.ControParteConvenuto)
                                    AggiungiParte(eParte, nIcon);
                            }
                            break;
                        case "DatiTerzo":
                            {
                                nIcon = 3;
                                if (eParte.sNome == "Altro")
                                    AggiungiParte(eParte, nIcon);
                            }
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Same scheme as the seizure loader, with creditor and debtor slots and no third-party
        /// case.
        /// </summary>
        private void CaricaPartecipantiIscrizioneRuoloPrefallimentare(PCTLib.Elemento partecipanti)
        {
            foreach (PCTLib.Elemento eParte in partecipanti.lista)
            {
                if (eParte.nStato != PCTLib.Elemento.Stato.SEGNAPOSTO)
                {
                    int nIcon = 0;
                    // Compared in lower case, unlike the seizure variant above.
                    switch (_elemento.padre.sNome.ToLower())
                    {
                        case "daticreditore":
                            {
                                nIcon = 0;
                                if (eParte.sNome == guida.documento.categoria.ParteAttore)
                                    AggiungiParte(eParte, nIcon);
                            }
                            break;
                        case "datidebitore":
                            {
                                nIcon = 3;
                                if (eParte.sNome == guida.documento.categoria.ControParteConvenuto)
                                    AggiungiParte(eParte, nIcon);
                            }
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds the list from the element tree. The first branch serves NominaCTPexart87 in the
        /// CorsoCausa and Parte categories, the second serves the award, and the last uses the
        /// participants section.
        /// </summary>
        protected internal override void aggiornaContenuto()
        {
            // Both the list and the element are needed, so a control built by the parameterless
            // constructor loads nothing.
            if (_listview == null || _elemento == null)
                return;
            // Rows are cleared first, so every branch rebuilds the list from the element tree
            // rather than adding to it.
            _listview.Items.Clear();
            // For NominaCTPexart87 only the claimant of the grandparent is listed. It is added
            // only when both its name and its legal nature are non-empty, and is ticked when its
            // ID equals the first attribute.
            if ((guida.documento.categoria.sNome == "CorsoCausa" || guida.documento.categoria.sNome == "Parte")
                && _elemento.DocumentName == "NominaCTPexart87")
            {
                // The claimant is taken from two levels above the element, not from the
                // participants section used by the other branch.
                PCTLib.Elemento parti = _elemento.padre.padre.getElemento(guida.documento.categoria.ParteAttore, false);
                if (parti != null)
                {
                    string sDenominazione = parti.getElemento("denominazione", false).sValore;
                    PCTLib.Elemento nome = parti.getElemento("nome", false);
                    if (nome.nStato == PCTLib.Elemento.Stato.USATO)
                        sDenominazione += ", " + nome.sValore;
                    PCTLib.Elemento nat = parti.getAttributo("naturaGiuridica", false);
                    string sNatura = "";
                    int ni = nat.indiceEnumeration();
                    if (ni >= 0)
                        sNatura = ((string[]) nat.lista[ni])[1];
                    string ID = parti.getAttributo("ID", false).sValore;
                    if (sDenominazione != "" && sNatura != "")
                    {
                        ListViewItem lviParte = new ListViewItem(new string[] {sDenominazione, sNatura, parti.sNome, ID}, 0);
                        bool bSel = false;
                        if (ID == ((PCTLib.Elemento) _elemento.attributi[0]).sValore)
                        {
                            lviParte.StateImageIndex = 1;
                            lviParte.Checked = true;
                            bSel = true;
                            _listview.Refresh();
                        }
                        _listview.Items.Add(lviParte);
                        // Validity is recomputed here only when the claimant was ticked; otherwise
                        // the previous validity stays until the next call.
                        if (bSel)
                            aggiornaValidita();
                    }
                }
            }
            else if (_elemento.sNome.EqualsIgnoreCase("Aggiudicatario") && guida.documento.name.EqualsIgnoreCase("AggiudicazioneLotto"))
            {
                // For an award the list holds the bidders found under each "Offerte" of the
                // "SenzaIncanto" section.
                PCTLib.Elemento senzaIncanto = _elemento.getRadice().getElementoRec("SenzaIncanto", true, false);
                if (senzaIncanto != null)
                {
                    // Each Offerte entry is searched recursively for its Offerente, and an entry
                    // without one adds no row.
                    List<PCTLib.Elemento> offerenti = senzaIncanto.getElementi("Offerte", true);
                    foreach (PCTLib.Elemento offerente in offerenti)
                    {
                        PCTLib.Elemento offerenteEl = offerente.getElementoRec("Offerente", true, false);
                        if (offerenteEl != null)
                            AggiungiOfferente(offerenteEl, 0);
                    }
                }
            }
            else
            {
                // Found by a recursive search from the root; when it is missing the list stays
                // empty.
                PCTLib.Elemento partecipanti = _elemento.getRadice().getElementoRec("Partecipanti", false, false);
                if (partecipanti != null)
                {
                    // The two special loaders run only for elements not named parteRappresentata;
                    // those always fall through to the generic loader.
                    if (guida.documento.categoria.sNome == "Introduttivi-siecic-esecuzioni" && guida.documento.name == "IscrizioneRuoloPignoramento" && _elemento.sNome != "parteRappresentata")
                        CaricaPartecipantiIscrizioneRuoloPignoramento(partecipanti);
                    else if (guida.documento.categoria.sNome == "Introduttivi-siecic-concorsuali" && _elemento.DocumentName.EqualsIgnoreCase("IscrizioneRuoloPrefallimentare") && _elemento.sNome != "parteRappresentata")
                        CaricaPartecipantiIscrizioneRuoloPrefallimentare(partecipanti);
                    else
                        CaricaPartecipantiGenerica(partecipanti);
                    // Only scrolls to the last activated row; ticks come from the element's stored
                    // ID inside the loaders.
                    if (!string.IsNullOrEmpty(_IDSelezionato))
                    {
                        foreach (ListViewItem lvi in _listview.Items)
                        {
                            if (lvi.SubItems[3].Text == _IDSelezionato)
                            {
                                _listview.EnsureVisible(lvi.Index);
                                break;
                            }
                        }
                    }
                }
            }
            // A width of -1 sizes a column to its content, and -2 sizes the last column to fill
            // the remaining width.
            _chDenominazione.Width = -1;
            _chNatura.Width = -1;
            _chPartecipante.Width = -2;
        }

        /// <summary>
        /// Designer layout: the view toolbar sits at x 176, left of the list at x 198. The list
        /// starts in Details view with the details button pushed, and ItemActivate and ButtonClick
        /// are wired here.
        /// </summary>
        private void InitializeComponent()
        {
            this._listview = new System.Windows.Forms.ListView();
            this._chDenominazione = new System.Windows.Forms.ColumnHeader();
            this._chNatura = new System.Windows.Forms.ColumnHeader();
            this._chPartecipante = new System.Windows.Forms.ColumnHeader();
            this._toolbarVista = new System.Windows.Forms.ToolBar();
            this._btLista = new System.Windows.Forms.ToolBarButton();
            this._btDettagli = new System.Windows.Forms.ToolBarButton();
            this._pnDisabilitabile.SuspendLayout();
            this.SuspendLayout();
            // 
            // _lbNome
            // 
            this._lbNome.Size = new System.Drawing.Size(128, 17);
            // 
            // _pnDisabilitabile
            // 
            this._pnDisabilitabile.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                                                                                    | System.Windows.Forms.AnchorStyles.Left)
                                                                                   | System.Windows.Forms.AnchorStyles.Right)));
            this._pnDisabilitabile.Controls.Add(this._toolbarVista);
            this._pnDisabilitabile.Controls.Add(this._listview);
            this._pnDisabilitabile.Size = new System.Drawing.Size(600, 150);
            this._pnDisabilitabile.Controls.SetChildIndex(this._attributi, 0);
            this._pnDisabilitabile.Controls.SetChildIndex(this._listview, 0);
            this._pnDisabilitabile.Controls.SetChildIndex(this._toolbarVista, 0);
            // 
            // _attributi
            // 
            this._attributi.Size = new System.Drawing.Size(644, 0);
            // 
            // _listview
            // 
            this._listview.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                                                                            | System.Windows.Forms.AnchorStyles.Left)
                                                                           | System.Windows.Forms.AnchorStyles.Right)));
            this._listview.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
                                                                                    this._chDenominazione,
                                                                                    this._chNatura,
                                                                                    this._chPartecipante});
            this._listview.FullRowSelect = true;
            this._listview.HideSelection = false;
            this._listview.LabelWrap = false;
            this._listview.Location = new System.Drawing.Point(198, 0);
            this._listview.MultiSelect = false;
            this._listview.Name = "_listview";
            this._listview.Size = new System.Drawing.Size(402, 149);
            this._listview.TabIndex = 5;
            this._listview.UseCompatibleStateImageBehavior = false;
            this._listview.View = System.Windows.Forms.View.Details;
            this._listview.ItemActivate += new System.EventHandler(this.listviewItemActivate);
            // 
            // _chDenominazione
            // 
            this._chDenominazione.Text = "Denominazione";
            this._chDenominazione.Width = 200;
            // 
            // _chNatura
            // 
            this._chNatura.Text = "Natura Giuridica";
            this._chNatura.Width = 150;
            // 
            // _chPartecipante
            // 
            this._chPartecipante.Text = "Tipologia";
            this._chPartecipante.Width = 100;
            // 
            // _toolbarVista
            // 
            this._toolbarVista.Appearance = System.Windows.Forms.ToolBarAppearance.Flat;
            this._toolbarVista.AutoSize = false;
            this._toolbarVista.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
                                                                                          this._btLista,
                                                                                          this._btDettagli});
            this._toolbarVista.ButtonSize = new System.Drawing.Size(14, 16);
            this._toolbarVista.Divider = false;
            this._toolbarVista.Dock = System.Windows.Forms.DockStyle.None;
            this._toolbarVista.DropDownArrows = true;
            this._toolbarVista.Location = new System.Drawing.Point(176, 0);
            this._toolbarVista.Name = "_toolbarVista";
            this._toolbarVista.ShowToolTips = true;
            this._toolbarVista.Size = new System.Drawing.Size(22, 38);
            this._toolbarVista.TabIndex = 6;
            this._toolbarVista.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.ToolbarVistaButtonClick);
            // 
            // _btLista
            // 
            this._btLista.ImageIndex = 0;
            this._btLista.Name = "_btLista";
            this._btLista.Style = System.Windows.Forms.ToolBarButtonStyle.ToggleButton;
            this._btLista.ToolTipText = "Visualizza le scelte in colonne.";
            // 
            // _btDettagli
            // 
            this._btDettagli.ImageIndex = 1;
            this._btDettagli.Name = "_btDettagli";
            this._btDettagli.Pushed = true;
            this._btDettagli.Style = System.Windows.Forms.ToolBarButtonStyle.ToggleButton;
            this._btDettagli.ToolTipText = "Visualizza le scelte in righe con la descrizione.";
            // 
            // ParteRappresentata
            // 
            this.Name = "ParteRappresentata";
            this.Size = new System.Drawing.Size(600, 150);
            this._pnDisabilitabile.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Keeps the two toggle buttons mutually exclusive, so exactly one stays pushed, matching
        /// the current view.
        /// </summary>
        private void ToolbarVistaButtonClick(object sender, ToolBarButtonClickEventArgs e)
        {
            if (e.Button == _btLista)
            {
                this._btLista.Pushed = true;
                this._btDettagli.Pushed = false;
                this._listview.View = View.List;
            }
            else if (e.Button == _btDettagli)
            {
                this._btLista.Pushed = false;
                this._btDettagli.Pushed = true;
                this._listview.View = View.Details;
            }
        }

        /// <summary>
        /// With no selected item the indexer throws and the ID becomes empty, which unticks every
        /// item. Only one item is ever ticked.
        /// </summary>
        private void listviewItemActivate(object sender, EventArgs e)
        {
            try
            {
                _IDSelezionato = _listview.SelectedItems[0].SubItems[3].Text;
            }
            catch
            {
                _IDSelezionato = "";
            }

            // Rows are matched by their ID text, not by position, so the tick follows the ID even
            // after a reload.
            foreach (ListViewItem lvi in _listview.Items)
            {
                if (lvi.SubItems[3].Text == _IDSelezionato)
                {
                    lvi.StateImageIndex = 1;
                    lvi.Checked = true;
                }
                else
                {
                    lvi.StateImageIndex = 0;
                    lvi.Checked = false;
                }
            }

            // Stays false unless one of the branches below writes the ID somewhere.
            bool valido = false;

            // The ID is stored in the award winner's CodiceFiscale, in the element value for ref
            // under a Dati* parent, or else in the first attribute named "ref". If none of these
            // applies, the element is marked invalid.
            if (_elemento.sNome.EqualsIgnoreCase("Aggiudicatario") && !string.IsNullOrWhiteSpace(_IDSelezionato))
            {
                // When the attribute is missing nothing is written and valido stays false.
                PCTLib.Elemento aggiudicatarioCF = _elemento.getAttributo("CodiceFiscale", true);
                if (aggiudicatarioCF != null)
                {
                    aggiudicatarioCF.sValore = _IDSelezionato;
                    valido = true;
                }
            }
            else if (_elemento.sNome == "ref" && ((_elemento.padre._sNome == "DatiDebitore" || _elemento.padre._sNome == "DatiCreditore" ||
                _elemento.padre._sNome == "DatiTerzo" || _elemento.padre._sNome == "DatiProcedente")))
            {
                // Here the value is read from the selected row itself rather than from
                // _IDSelezionato.
                _elemento.sValore = _listview.SelectedItems[0].SubItems[3].Text;
                valido = true;
            }
            else if (!string.IsNullOrWhiteSpace(_IDSelezionato))
            {
                // Only the first attribute named ref receives the ID; any later ones are left as
                // they were.
                foreach (PCTLib.Elemento eRef in _elemento.attributi)
                {
                    if (eRef.sNome == "ref")
                    {
                        eRef.sValore = _IDSelezionato;
                        valido = true;
                        break;
                    }
                }
            }

            // Validity is set before the data is saved, so the saved state matches the tick.
            setValido(valido);
            _pnDisabilitabile.Refresh();
            // Called last, after the element has been updated and validity set.
            salvaDatiPct();
        }

        /// <summary>
        /// In read-only mode the base toolbar and the list are disabled, so no row can be activated
        /// and nothing is written from here.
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
