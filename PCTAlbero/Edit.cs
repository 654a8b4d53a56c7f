/*
 * Provides a text-box control that edits the string value of one Elemento and keeps that value,
 * its validity and the box colour in step with what is typed. The constructor reads the element's
 * name, parent, category, document and base type to choose a list of regular expressions, a length
 * limit, a width and a class of allowed characters. For some elements it also loads the ruolo
 * number, year or subprocedure from the database, then runs a first validity check. Each text
 * change filters out refused characters, copies the text into sValore, and re-checks it against
 * the required flag, fixed lengths, patterns and integer limits. The result goes to setValido,
 * which recolours the box and notifies the parent when the stored validity changes. Every
 * assignment to _edit.Text fires editTextChanged, and so revalidates, except inside
 * RemoveInvalidChars, which detaches the handler first.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;

using PCTLib;

using Utilities;
using DevComponents.DotNetBar;

namespace PCTAlbero
{
	/// <summary>
	/// Single-line editor for one Elemento, placed after the name label and before the toolbar that
	/// the Controllo base provides.
	/// </summary>
	public class Edit : Controllo
    {
        /// <summary>
        /// Has no anchors of its own; both controlla and controllaValidita require the match to
        /// cover the whole text, so only exactly five digits pass.
        /// </summary>
        private const string PatternCap = "[0-9]{5,5}"; // \d{5,5}
        private PictureBox _btnAggiornaNumeroAnno;
        /// <summary>
        /// Picks the character filter in IsValid; Stringa defers to the element's sTipoBase
        /// instead.
        /// </summary>
        private TipologiaCampo TipoCampo;
        /// <summary>
        /// Set by ImpostaLarghezzaEdit so that the default width chosen from sTipoBase at the end
        /// of the constructor does not override a width set by an earlier branch.
        /// </summary>
        private bool LarghezzaMaxGiàImpostata;
        protected internal TextBox _edit;
        /// <summary>
        /// Regular expressions checked by controllaValidita; text that matches any one entry
        /// passes. The entry "collapse" is a marker meaning trim the text, not a regex, and it acts
        /// on the entries after it.
        /// </summary>
        public ArrayList _pattern;
        public Label _lbDescrizione;


        /// <summary>
        /// Class of characters the user may type, checked one character at a time by IsValid.
        /// </summary>
        private enum TipologiaCampo
        {
            Stringa,
            NumeroConVirgola,
            Intero
        }

        /// <summary>
        /// Builds only the designer layout; no Elemento is bound and _pattern stays null.
        /// </summary>
        public Edit()
        {
            // This call is required by the Windows Forms Designer.
            InitializeComponent();
        }

        /// <summary>
        /// Confronta il testo con il pattern.
        /// </summary>
        /// <param name="sText">Testo da confrontare.</param>
        /// <param name="sPattern">Pattern</param>
        /// <returns><i>true</i> se il confronto è positivo.</returns>
        public static bool controlla(string sText, string sPattern)
        {
            // sPattern is compiled as a .NET regular expression on every call.
            Regex rex = new Regex(sPattern);

            Match match = rex.Match(sText);
            // Only the first, leftmost match is measured, so a full match elsewhere does not
            // count: with pattern a|ab and text ab the match is a, length 1 against 2, and the
            // result is false.
            return match.Success && match.Length == sText.Length;
        }
        private Controllo getControllo(string sNome)
        {
            // Returns the first control in the parent's _elementi whose element has exactly that
            // name, or null when there is none or _elementi is null.
            Controllo ok = null;
            if (_parent._elementi != null)
                foreach (Controllo controllo in _parent._elementi.Controls)
                {
                    if (controllo._elemento.sNome == sNome)
                    {
                        ok = controllo;
                        break;
                    }
                }
            return ok;
        }

        /// <summary>
        /// Per uso interno
        /// </summary>
        /// <param name="elemento"></param>
        /// <param name="nPos"></param>
        /// <param name="parent"></param>
        /// <param name="nodi"></param>
        /// <param name="guida"></param>
        internal Edit(Elemento elemento, TreeNodeCollection nodi, int nPos, SequenceToplevel parent, GuidaAdAlbero guida)
            : base(elemento, nodi, true, parent, guida)
        {
            // This call is required by the Windows Forms Designer.
            InitializeComponent();
            // Default class; IsValid then falls back to sTipoBase unless a branch below changes
            // it.
            TipoCampo = TipologiaCampo.Stringa;
            LarghezzaMaxGiàImpostata = false;

            _pattern = new System.Collections.ArrayList();
            // For partitaTavolare the element's list is not turned into patterns.
            if (!elemento.sNome.EqualsIgnoreCase("partitaTavolare"))
            {
                if (elemento.lista.Count > 0)
                {
                    // The type of the first item decides how the whole list is read, so every item
                    // is cast to that same type.
                    Type t1 = elemento.lista[0].GetType();
                    if (t1 == typeof(string[]))
                    {
                        // Only the first string of each array becomes a pattern.
                        foreach (string[] s in elemento.lista)
                            _pattern.Add(s[0]);
                    }
                    else if (t1.Name == "Elemento")
                    {
                        // Child element names become patterns, so the text must equal one of them.
                        foreach (Elemento elem in elemento.lista)
                            _pattern.Add(elem.sNome);
                    }
                }
            }
            if (elemento.padre != null)
            {
                if (elemento.padre.sNome.ToLower() == "estensionedatirito"
                    && elemento.sNome.ToLower() == "immobiliare")
                {
                    // Height is also set to 0 so that the hidden control takes no room in the
                    // layout.
                    this.Visible = false;
                    this.Height = 0;
                }
            }
            if (elemento.sNome == "LuogoTrascrizioneMatrmonio")
            {
                _lbNome.Text = "Luogo Trascrizione Matrim.";
            }
            // Only the first matching branch of this chain applies. Later, separate tests for anno
            // and codVestanet, the sTipoBase defaults and the ruolo loading still run afterwards.
            if (elemento.sNome.ToLower() == "cap")
            {
                // Added after any patterns taken from the list, not in place of them, so a value
                // matching any list entry also passes.
                _pattern.Add(PatternCap);
                this.TipoCampo = TipologiaCampo.Intero;
                _edit.MaxLength = 5;
                ImpostaLarghezzaEdit(Comuni._nLargCampiCorti);
            }
            else if (elemento.sNome.EqualsIgnoreCase("CUI"))
            {
                // The exact length of 7 is enforced in controllaValidita; MaxLength only limits
                // typing.
                _edit.MaxLength = 7;
                ImpostaLarghezzaEdit(Comuni._nLargInteri);
            }
            else if ((elemento.CategoriaAtto == "Cur-siecic-concorsuali") && ((elemento.sNome == "CancellazionePregiudizievoli") || (elemento.sNome == "CancellazioneFormalitaPregiudizievoli")))
            {
                _lbNome.Text = "Cancellazione Pregiudizievoli";
                _tooltip.SetToolTip(_edit, "Cancellazione formalità pregiudizievoli");
            }
            else if (elemento.CategoriaAtto == "Introduttivi-siecic-concorsuali" && elemento.sNome == "ref")
            {
                // The field is shown but cannot be edited.
                this._edit.Enabled = false;
            }
            else if(elemento.CategoriaAtto == "Introduttivi-siecic-concorsuali" && elemento.sNome == "ordinario")
            {
                _tooltip.SetToolTip(_lbNome, "Inserire: A art. 160 c. 1 lett. a LF – B  art. 160 c. 1 lett. b LF – AB entrambe");
                _tooltip.SetToolTip(_edit, "Inserire: A art. 160 c. 1 lett. a LF – B  art. 160 c. 1 lett. b LF – AB entrambe");
                _edit.MaxLength = 2;
                _edit.CharacterCasing = CharacterCasing.Upper;
                // The list patterns are dropped. The first pattern accepts any two letters from A
                // and B, so AA, AB, BA and BB all pass. Lowercase input is turned to uppercase by
                // CharacterCasing before it is checked.
                _pattern.Clear();
                _pattern.Add("^[AB]{2,2}?$");
                _pattern.Add("^[A]{1,1}?$");
                _pattern.Add("^[B]{1,1}?$");
            }
            else if (elemento.sNome.ToLower() == "lotto")
            {
                // Digits only, at most 4 of them, in a short box.
                TipoCampo = TipologiaCampo.Intero;
                _edit.MaxLength = 4;
                ImpostaLarghezzaEdit(Comuni._nLargCampiCorti);
            }
            else if (elemento.sNome == "Identificativo"
                && ((elemento.DocumentName == "RinunciaRivendicazione")
                   || (elemento.DocumentName == "RinunciaInsinuazione")
                   || (elemento.DocumentName == "DomandeAmmissione")
                   || (elemento.CategoriaAtto == "Cur-siecic-concorsuali")))
            {
                _edit.MaxLength = 10;
                _edit.CharacterCasing = CharacterCasing.Upper;
                // Only the placeholder text in the description is changed, and the same text is
                // then used for both tooltips.
                elemento.sDescrizione = elemento.sDescrizione.Replace(@"""Pnnnnn""",@"""Pnnnnnnnnn""").Replace(@"""Cnnnnn""",@"""Cnnnnnnnnn""");
                _tooltip.SetToolTip(_lbNome, elemento.sDescrizione);
                _tooltip.SetToolTip(_edit, elemento.sDescrizione);
                ImpostaLarghezzaEdit(Comuni._nLargInteri);
            }
            else if (elemento.sNome.ToLower() == "articolo" 
                && elemento.CategoriaAtto == "Introduttivi-cassazione" 
                && (
                elemento.DocumentName.ToLower() == "controricorso"
                || elemento.DocumentName.ToLower() == "controricorsoincidentale"
                || elemento.DocumentName.ToLower() == "ricorso"
                || elemento.DocumentName.ToLower() == "ricorsosuccessivo"))
            {
                // Clearing the list leaves no pattern, so any text of up to 4 characters passes
                // the pattern step.
                _edit.MaxLength = 4;
                _pattern.Clear();
            }
            else if (elemento.sNome == "Ricavo" || elemento.sNome == "Ammontare"
                || elemento.sNome == "Immobilizzato" || elemento.sNome == "Immobili"
                || elemento.sNome == "Partecipazioni" || elemento.sNome == "Circolante"
                || elemento.sNome == "Crediti" || elemento.sNome == "Magazzino"
                || elemento.sNome == "Liquidita" || elemento.sNome == "Altro"
                && elemento.padre.sNome == "Attivo" || elemento.sNome == "DebitiBreve"
                || elemento.sNome == "DebitiLungo" || elemento.sNome == "CapitaleProprio")
            {
                // && binds tighter than || in the condition above, so only Altro needs a parent
                // named Attivo; the other names match under any parent. The list patterns are
                // replaced: 12 and 12.50 pass, while 12. and .5 fail. A comma cannot be typed at
                // all under NumeroConVirgola.
                _pattern.Clear();
                _pattern.Add(@"^[0-9]+(\.[0-9]+)?$");    // ^[0-9]+(\.[0-9]+)?$
                TipoCampo = TipologiaCampo.NumeroConVirgola;
            }
            else if (elemento.sNome.ToLower() == "natoa")
            {
                _lbNome.Text = "Nato a";
            }
            else if (elemento.sNome == "ID" && elemento.padre != null && elemento.padre.sNome.EqualsIgnoreCase("marca"))
            {
                // The width is pinned before the exact 14-digit pattern is added.
                ImpostaLarghezzaEdit(Comuni._nLargInteri);
                _pattern.Add("^[0-9]{14,14}$");
                _edit.MaxLength = 14;
                TipoCampo = TipologiaCampo.Intero;
            }
            else if (elemento.sNome.ToLower() == "quantita")
            {
                // Appended without clearing, so values from the element's list are still accepted
                // too.
                _pattern.Add(@"^[0-9]+(\.[0-9]+)?$");    // ^[0-9]+(\.[0-9]+)?$
                ImpostaLarghezzaEdit(Comuni._nLargFloat);
                TipoCampo = TipologiaCampo.NumeroConVirgola;
            }
            else if (elemento.sNome.ToLower() == "quota")
            {
                // Exactly two decimals are required: 0.05 and 0.50 pass, while 0.5, 0.00 and 1.00
                // fail; 1 passes through the second pattern.
                _pattern.Add(@"^0\.((0[1-9])|[1-9][0-9])$");  // accetta da 0.01 a 0.99
                _pattern.Add(@"^1$");                         // accetta 1
                _lbNome.Text = "Quota (valore tra 0.01 e 1)";
                _tooltip.SetToolTip(_lbNome, "Inserire un valore compreso tra 0.01 e 1");
                _tooltip.SetToolTip(_edit, "Inserire un valore compreso tra 0.01 e 1");
                ImpostaLarghezzaEdit(Comuni._nLargCampiCorti);
                TipoCampo = TipologiaCampo.NumeroConVirgola;
            }
            else if (elemento.sDerivaDa == "Percentuale")
            {
                _pattern.Clear();
                // 100, 100.0 and 100.00 pass, as do one or two digits with up to two decimals,
                // such as 5 or 99.99. The two lookaheads refuse any value made only of zeros, such
                // as 0 or 00.0. 100.5 and 123 fail.
                _pattern.Add(@"(^100(\.0{1,2})?$)|((?!^0*$)(?!^0*\.0*$)^\d{1,2}(\.\d{1,2})?$)"); //accetta da 0 a 100 e da 0.01 a 99.99
                _lbNome.Text = _lbNome.Text + " (0-100 %)";
                ImpostaLarghezzaEdit(Comuni._nLargCampiCorti);
                TipoCampo = TipologiaCampo.NumeroConVirgola;
            }
            else if (_elemento.sNome == "numero" && _elemento.sTipoBase == "nonNegativeInteger")
            {
                // Digits only, up to 8 of them.
                _edit.MaxLength = 8;
                ImpostaLarghezzaEdit(Comuni._nLargInteri);
                TipoCampo = TipologiaCampo.Intero;
            }
            else if (guida.Dati.ValiditàRegole.Dalla338compresaInPoi
                && _elemento.sNome == "descrizione" && _elemento.padre != null && _elemento.padre.sNome.Equals("beneMobile", StringComparison.CurrentCultureIgnoreCase))
            {
                // Applies only when the rules flag Dalla338compresaInPoi is set; the box gets a
                // fixed width of 350 pixels.
                _edit.MaxLength = 36;
                ImpostaLarghezzaEdit(350);
            }
            else if (guida.Dati.ValiditàRegole.Dalla342compresaInPoi
                && _elemento.sNome == "descrizione" && _elemento.padre != null && _elemento.padre.sNome.EqualsIgnoreCase("titoloEsecutivo"))
            {
                // The width is not set here, so the sTipoBase default below may still size the
                // box.
                _edit.MaxLength = 80;
            }
            else if(this._elemento.sNome.EqualsIgnoreCase("Protocollo") && guida.documento.name.EqualsIgnoreCase("TrattamentoSanitarioObbligatorio")){
                // Only digits may be typed.
                this.TipoCampo = TipologiaCampo.Intero;
                ImpostaLarghezzaEdit(Comuni._nLargInteri);
            }
            if (!string.IsNullOrWhiteSpace(elemento.sDescrizione))
            {
                // Environment.NewLine is replaced first, then any bare \n left over, so the
                // description fits on one line.
                _lbDescrizione.Text = elemento.sDescrizione.Replace(Environment.NewLine, " - ").Replace("\n", " - ");
            }
            else
            {
                // Hidden when the description is empty or blank.
                _lbDescrizione.Visible = false;
            }
            
            // Runs even when a branch above already matched. Here MaxLength only stops typing; the
            // exact length of 4 is checked in controllaValidita.
            if (_elemento.sNome.ToLower() == "anno" || _elemento.sNome == "annoIGPG" || _elemento.sNome.EqualsIgnoreCase("annoProv"))
            {
                _edit.MaxLength = 4;
                ImpostaLarghezzaEdit(Comuni._nLargCampiCorti);
            }
            else if (_elemento.sNome.EqualsIgnoreCase("codVestanet"))
            {
                _edit.MaxLength = 9;
                ImpostaLarghezzaEdit(Comuni._nLargInteri);
            }
            // Default width by base type, used only when nothing above called
            // ImpostaLarghezzaEdit.
            if (!LarghezzaMaxGiàImpostata)
            {
                switch (_elemento.sTipoBase)
                {
                    case "nonNegativeInteger":
                    case "positiveInteger":
                    case "integer":
                        ImpostaLarghezzaEdit(Comuni._nLargInteri);
                        break;
                    case "float":
                    case "decimal":
                        ImpostaLarghezzaEdit(Comuni._nLargFloat);
                        break;
                    // year also limits the box to 4 characters and switches typing to digits only.
                    case "year":
                        ImpostaLarghezzaEdit(Comuni._nLargInteri);
                        _edit.MaxLength = 4;
                        this.TipoCampo = TipologiaCampo.Intero;
                        break;
                    default:
                        // An element with no base type gets the integer setup only when it is
                        // named numero.
                        if (_elemento.sTipoBase == null)
                        {
                            // il campo serve per un tipo derivato
                            if (_elemento.sNome == "numero")
                            {
                                _edit.MaxLength = 8;
                                ImpostaLarghezzaEdit(Comuni._nLargInteri);
                                this.TipoCampo = TipologiaCampo.Intero;
                            }
                        }
                        break;
                }
            }
            // Applies when the category is not Introduttivi and the element is numero or anno
            // under procedimento or riferimentoCausa, or sub under numero.
            if (elemento.CategoriaAtto != "Introduttivi" && elemento.padre != null &&
                (elemento.padre.sNome == "procedimento" && (elemento.sNome == "numero" || elemento.sNome == "anno") ||
                    (elemento.padre.sNome == "riferimentoCausa" && (elemento.sNome == "numero" || elemento.sNome == "anno")) ||
                    (elemento.padre.sNome == "numero" && elemento.sNome == "sub")))
            {
                // Not forced, so the database is read only when the value is still empty, and a
                // missing result shows no warning.
                LoadNumeroAnno_SubProcedimento(false);
            }
            // TextBox.MaxLength limits only typing, not text set in code, so a longer stored value
            // is cut here. With MaxLength 4, 12345 becomes 1234. The assignment fires
            // editTextChanged, which stores the shortened value in sValore.
            if (this._edit.Text.Length > this._edit.MaxLength && !this.guida.Dati.ModalitàSolaLettura)
            {
                // Il test per regola è errato, i dati in input possono essere lunghi quanto il controllo
                // quindi si verifica se maxlength sia impostato correttamente nelle impostazioni inziali
                this._edit.Text = this._edit.Text.Remove(this._edit.MaxLength);    // elimina il testo fin oltre il massimo consentito
            }
            // setValido recolours the box only when validity changes, so aggiornaValidita is also
            // called directly to give the box its first colour.
            controllaValidita();
            aggiornaValidita();
        }

        protected bool isImportoValido(string valore)
        {
            bool importoValido = false;
            double importo;

            // Each non-collapse pattern overwrites the result, so only the last pattern tested
            // counts here.
            if (_pattern != null && _pattern.Count > 0)
            {
                foreach (string pattern in _pattern)
                {
                    if (pattern == "collapse")
                    {
                        valore = valore.Trim();
                    }
                    else
                    {
                        importoValido = controlla(valore, pattern);
                    }
                }
            }
            bool check = true;
            // double.TryParse uses the current culture's number format; text that does not parse
            // is invalid.
            if (importoValido && double.TryParse(valore, out importo))
            {
                // Because check is always true, the test reduces to: a named amount field accepts
                // any parsed value, including 0, and any other field needs a value above 0.
                if (((this._elemento.sNome == "ValoreCausa") || (this._elemento.sNome == "Ricavo") || (this._elemento.sNome == "Ammontare")
                    || (this._elemento.sNome == "Immobilizzato") || (this._elemento.sNome == "Immobili") || (this._elemento.sNome == "Partecipazioni")
                    || (this._elemento.sNome == "Circolante") || (this._elemento.sNome == "Crediti") || (this._elemento.sNome == "Magazzino")
                    || (this._elemento.sNome == "Liquidita") || (this._elemento.sNome == "Altro" && this._elemento.padre.sNome == "Attivo") || (this._elemento.sNome == "DebitiBreve")
                 || (this._elemento.sNome == "DebitiLungo") || (this._elemento.sNome == "CapitaleProprio") || (this._elemento.sNome == "AttivoRealizzato")
                 || (this._elemento.sNome == "PassivoAccertato") || (this._elemento.sNome == "Importo")) & check || importo > 0)
                {
                    importoValido = true;
                }
                else
                {
                    importoValido = false;
                }
            }
            else
            {
                importoValido = false;
            }
            return importoValido;
        }

        private string TogliZeriLeft(string strN)
        {
            string valoreFinale = "";

            // Returns the text from the first character that is not '0': 00042 gives 42, while 000
            // and an empty string give an empty string.
            for (int i = 0; i <= (strN.Length - 1); i++)
            {
                if (strN[i] != '0')
                {
                    valoreFinale = strN.Substring(i);
                    break;
                }                
            }

            return valoreFinale;
        }

        private void ManageNumeroRuoloMessages(bool ForzaLoadDaDB)
        {
            // Warnings appear only on a forced reload (the refresh button), so the silent load in
            // the constructor never shows a message.
            if (ForzaLoadDaDB)
            {
                string strCampo = "";

                switch (this._elemento._sNome)
                {
                    case "numero":
                        strCampo = "Numero di ruolo";
                        break;
                    case "anno":
                        strCampo = "Anno di ruolo";
                        break;
                    case "sub":
                        strCampo = "Subprocedimento";
                        break;
                }

                // For an element name other than numero, anno or sub, the field name in the
                // message is empty.
                MessageBox.Show("Non è stato possibile recuperare il valore per il campo '" + strCampo + "'", "Valore non trovato", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void GestioneNumeroRuolo(string NumeroRuolo, bool ForzaLoadDaDB)
        {
            if (NumeroRuolo != null && NumeroRuolo != "")
            {
                // The ruolo value is split at its first slash: with 00042/17, numero gets 42 with
                // the leading zeros removed, and anno gets 17 as it stands.
                if (NumeroRuolo.Contains("/"))
                {
                    int pos;

                    pos = NumeroRuolo.IndexOf("/");
                    string finale = NumeroRuolo.Substring(pos + 1);
                    string iniziale = NumeroRuolo.Substring(0, pos);
                    string Scelto = "";

                    Scelto = this.TogliZeriLeft(iniziale);

                    switch (this._elemento._sNome)
                    {
                        case "numero":
                            if (Scelto != "" && Scelto != null)
                            {
                                // Setting Text fires editTextChanged, which also writes sValore
                                // and revalidates; the explicit assignment below repeats that.
                                this._edit.Text = Scelto;
                                _elemento.sValore = Scelto;
                            }
                            else
                            {
                                ManageNumeroRuoloMessages(ForzaLoadDaDB);
                            }
                            break;

                        case "anno":
                            if (finale != "" && finale != null)
                            {
                                this._edit.Text = finale;
                                _elemento.sValore = finale;
                            }
                            else
                            {
                                ManageNumeroRuoloMessages(ForzaLoadDaDB);
                            }
                            break;
                    }
                }
                else
                {
                    // A value with no slash, or an empty one, only produces the warning on a
                    // forced reload; the field keeps its current text.
                    ManageNumeroRuoloMessages(ForzaLoadDaDB);
                }
            }
            else
            {
                ManageNumeroRuoloMessages(ForzaLoadDaDB);
            }
        }

        private void GestioneSubProcedimento(string strSubProcedimento, bool ForzaLoadDaDB)
        {
            // The subprocedure field is limited to 2 characters and its element's _nMinimo is set
            // to 1 before any value is known, even when the lookup returns nothing.
            this._edit.MaxLength = 2;
            this._elemento._nMinimo = 1;
            if (strSubProcedimento != null && strSubProcedimento != "")
            {
                this._edit.Text = strSubProcedimento;
                _elemento.sValore = strSubProcedimento;
                // The element is marked USATO, so aggiornaValidita may show the invalid colour for
                // it.
                _elemento.nStato = Elemento.Stato.USATO;
            }
            else
            {
                ManageNumeroRuoloMessages(ForzaLoadDaDB);
            }
        }

        private void LoadNumeroAnno_SubProcedimento(bool ForzaLoadDaDB)
        {
            // The refresh button is shown for every element that reaches this method, whether or
            // not a load happens.
            this._btnAggiornaNumeroAnno.Visible = true;
            // Loads when the element has no value yet, or always when forced; both lookups use the
            // current pratica's code as text.
            if ((_elemento.sValore == "" || _elemento.sValore == null) || ForzaLoadDaDB)
            {
                if (_elemento.sNome == "anno" || _elemento.sNome == "numero")
                {
                    string NumeroRuolo = DatabaseConnector.GetNumeroRuolo(this.guida.Dati.CodPratica.ToString());
                    this.GestioneNumeroRuolo(NumeroRuolo, ForzaLoadDaDB);
                }
                else if (_elemento.sNome == "sub")
                {
                    string SubProcedimento = DatabaseConnector.GetSubProcedimento(this.guida.Dati.CodPratica.ToString());
                    this.GestioneSubProcedimento(SubProcedimento, ForzaLoadDaDB);
                }
            }
        }

        protected internal override void setValido(bool bContenutoValido)
        {
            bool check=false;
            if (this._elemento._sNome == "quantita")
            {
                // quantita counts only when the box has text, even if the element is removable.
                check = this._edit!=null && !string.IsNullOrEmpty(this._edit.Text);
            }
            else if (_elemento.eliminabile() || (_edit != null && !string.IsNullOrEmpty(_edit.Text)))
            {
                    check = true;
            }
            // The combined value is compared with the stored state, but the raw bContenutoValido
            // is what gets stored. Parent notification follows the colour update.
            if ((bContenutoValido & check) != _bContenutoValido)
            {
                _bContenutoValido = bContenutoValido;
                aggiornaValidita();
                NotificaAlPadreValiditaFiglioCambiata();
            }
            else if (_elemento.sNome == "superficie" && _elemento.padre != null && _elemento.padre.sNome == "Accatastamenti")
            {
                // A superficie under Accatastamenti recalculates its attributes and notifies the
                // parent even when validity has not changed.
                RicalcolaValiditàAttributi();
                aggiornaValidita();
                NotificaAlPadreValiditaFiglioCambiata();
            }
        }
        protected internal override void aggiornaValidita()
        {
            if (_edit == null || _elemento == null)
                return;
            base.aggiornaValidita();
            // The invalid colour is shown only for elements already marked USATO. Any other state
            // gets the normal window colour.
            if (!valido && _elemento.nStato == Elemento.Stato.USATO)
                _edit.BackColor = Comuni._sfondoInvalido;
            else
                // il controllo può risultare non valido perché non editato benché sia richiesto. Non si elimina
                // l'indicazione di colore solo perché sono stati cancellati tutti i dati dai campi
                _edit.BackColor = SystemColors.Window;
        }
        protected internal override void aggiornaContenuto()
        {
            if (_edit == null || _elemento == null)
                return;
            // An empty sValore leaves the current text untouched. Setting Text fires
            // editTextChanged, so the loaded value is validated at once.
            if (!string.IsNullOrEmpty(_elemento.sValore))
            {
                if (_edit.Tag != null && _edit.Tag.ToString().ToLower() == "codicefiscale")
                    _edit.Text = _elemento.sValore.ToUpper();
                else
                    _edit.Text = _elemento.sValore;
            }
        }
        protected internal override void setAbilitato(bool bAbilitato)
        {
            // call parent
            base.setAbilitato(bAbilitato);
        }
        /// <summary>
        /// Controlla se il contenuto è stato editato ed è corrispondente al pattern,
        /// solo in questo modo il controllo è valido, stesso principio per gli altri
        /// controlli.
        /// </summary>
        protected virtual void controllaValidita()
        {
            if (_elemento == null)
                return;
            bool bValido = true;
            // The rules are checked in order, and a required but empty field fails before any
            // name-specific length rule.
            if (_elemento.obbligatorio() && _edit.Text == "")
                bValido = false;
            else if (_elemento.sNome.EqualsIgnoreCase("anno") || _elemento.sNome.EqualsIgnoreCase("annoIGPG") || _elemento.sNome.EqualsIgnoreCase("annoProv"))
            {
                if (this._edit.Text.Length != 4)
                {
                    bValido = false;
                }
            }
            else if (_elemento.sNome.EqualsIgnoreCase("codVestanet"))
            {
                if (this._edit.Text.Length != 9)
                {
                    bValido = false;
                }
            }
            else if (this._elemento.sNome.EqualsIgnoreCase("CUI"))
            {
                if (this._edit.Text.Length != 7)
                {
                    bValido = false;
                }
            }
            else if (_elemento._sNome == "codiceFiscale" && !Regex.IsMatch(_edit.Text, @"^(\p{Nd}|\p{L}){14,16}$") && !Regex.IsMatch(_edit.Text, @"^[0-9]{11,11}$"))
            {
                bValido = false;
            }
            // Text that fails an earlier rule is never tested against the patterns.
            if (bValido && _pattern != null && _pattern.Count > 0 && bValido)
            {
                var text = this._edit.Text;
                foreach (string pattern in _pattern)
                {
                    // collapse trims the working copy, so it must come before the patterns it
                    // should affect.
                    if (pattern == "collapse")
                        text = pulizia(text);
                    else
                    {
                        // Each pattern is wrapped in ^(?:...)$ so that the whole text must match.
                        // The loop stops at the first match; otherwise bValido keeps the result of
                        // the last pattern tried.
                        bValido = Regex.IsMatch(text, "^(?:" + pattern + ")$");
                        // For the fisso element, the text 0 passes whatever the patterns say.
                        if (_elemento.sNome == "fisso" && _edit.Text == "0")
                            bValido = true;
                        if (bValido)
                            break;
                    }
                }
            }
            // Empty text ends as invalid even for an optional field, so an empty box is never
            // reported valid here.
            if (bValido)
            {
                if (_edit == null || string.IsNullOrEmpty(_edit.Text))
                    bValido = false;
            }
            if (guida.Dati.ValiditàRegole.Dalla333compresaInPoi && bValido && _elemento.VincoloImmissione != null)
            {
                // The limit is checked on the stored sValore, not on the box text, and only when
                // the rules flag Dalla333compresaInPoi is set.
                bValido = ControllaVincoloImmissione(_elemento.VincoloImmissione, _elemento.sValore);
            }
            setValido(bValido);
        }

        private bool ControllaVincoloImmissione(Elemento.VincoloValore Vincolo, string sValore)
        {
            // Blank values fail, as does any constraint that is not an integer constraint.
            if (string.IsNullOrWhiteSpace(sValore))
                return false;

            if (Vincolo is Elemento.VincoloValoreIntero)
            {
                int valore;
                if (int.TryParse(sValore, out valore))
                {
                    // With MinEsclusivo and a limit of 0, a value of 0 returns false and 1 returns
                    // true. An unparsable value, or a TipoVincolo not listed below, ends in false.
                    int valorelimite = (Vincolo as Elemento.VincoloValoreIntero).LimiteIntero;
                    if (Vincolo.TipoVincolo == Elemento.VincoloValoreImmesso.MinEsclusivo)
                        return valore > valorelimite;
                    else if (Vincolo.TipoVincolo == Elemento.VincoloValoreImmesso.MinInclusivo)
                        return valore >= valorelimite;
                    else if (Vincolo.TipoVincolo == Elemento.VincoloValoreImmesso.MaxEsclusivo)
                        return valore < valorelimite;
                    else if (Vincolo.TipoVincolo == Elemento.VincoloValoreImmesso.MaxInclusivo)
                        return valore <= valorelimite;
                }
            }
            return false;
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Edit));
            this._lbDescrizione = new System.Windows.Forms.Label();
            this._edit = new System.Windows.Forms.TextBox();
            this._btnAggiornaNumeroAnno = new System.Windows.Forms.PictureBox();
            this._pnDisabilitabile.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._btnAggiornaNumeroAnno)).BeginInit();
            this.SuspendLayout();
            // 
            // _lbNome
            // 
            this._lbNome.AutoSize = true;
            this._lbNome.ForeColor = System.Drawing.Color.Crimson;
            this._lbNome.Size = new System.Drawing.Size(0, 13);
            // 
            // _pnDisabilitabile
            // 
            this._pnDisabilitabile.Controls.Add(this._edit);
            this._pnDisabilitabile.Controls.Add(this._btnAggiornaNumeroAnno);
            this._pnDisabilitabile.Controls.SetChildIndex(this._attributi, 0);
            this._pnDisabilitabile.Controls.SetChildIndex(this._btnAggiornaNumeroAnno, 0);
            this._pnDisabilitabile.Controls.SetChildIndex(this._edit, 0);
            // 
            // _tooltip
            // 
            this._tooltip.AutoPopDelay = 5000;
            this._tooltip.InitialDelay = 200;
            this._tooltip.ReshowDelay = 100;
            // 
            // _lbDescrizione
            // 
            this._lbDescrizione.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._lbDescrizione.BackColor = System.Drawing.Color.LightGoldenrodYellow;
            this._lbDescrizione.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this._lbDescrizione.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._lbDescrizione.Location = new System.Drawing.Point(198, 0);
            this._lbDescrizione.Name = "_lbDescrizione";
            this._lbDescrizione.Size = new System.Drawing.Size(402, 20);
            this._lbDescrizione.TabIndex = 8;
            // 
            // _edit
            // 
            this._edit.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._edit.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this._edit.Location = new System.Drawing.Point(198, 0);
            this._edit.MaxLength = 250;
            this._edit.Name = "_edit";
            this._edit.Size = new System.Drawing.Size(402, 20);
            this._edit.TabIndex = 5;
            this._edit.TextChanged += new System.EventHandler(this.editTextChanged);
            this._edit.Leave += new System.EventHandler(this.editLeave);
            // 
            // _btnAggiornaNumeroAnno
            // 
            this._btnAggiornaNumeroAnno.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("_btnAggiornaNumeroAnno.BackgroundImage")));
            this._btnAggiornaNumeroAnno.Cursor = System.Windows.Forms.Cursors.Hand;
            this._btnAggiornaNumeroAnno.InitialImage = null;
            this._btnAggiornaNumeroAnno.Location = new System.Drawing.Point(180, 0);
            this._btnAggiornaNumeroAnno.Name = "_btnAggiornaNumeroAnno";
            this._btnAggiornaNumeroAnno.Size = new System.Drawing.Size(16, 16);
            this._btnAggiornaNumeroAnno.TabIndex = 11;
            this._btnAggiornaNumeroAnno.TabStop = false;
            this._btnAggiornaNumeroAnno.Visible = false;
            this._btnAggiornaNumeroAnno.Click += new System.EventHandler(this._btnAggiornaNumeroAnno_Click);
            this._btnAggiornaNumeroAnno.MouseHover += new System.EventHandler(this._btnAggiornaNumeroAnno_MouseHover);
            // 
            // Edit
            // 
            this.Controls.Add(this._lbDescrizione);
            this.Name = "Edit";
            this.Controls.SetChildIndex(this._lbDescrizione, 0);
            this.Controls.SetChildIndex(this._pnDisabilitabile, 0);
            this.Controls.SetChildIndex(this._lbNome, 0);
            this.Controls.SetChildIndex(this._toolbar, 0);
            this._pnDisabilitabile.ResumeLayout(false);
            this._pnDisabilitabile.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._btnAggiornaNumeroAnno)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        protected void editTextChanged(Object sender, EventArgs e)
        {
            // Refused characters are removed first, so the stored value and the validity check
            // always see the filtered text.
            RemoveInvalidChars();
            var valore = this._edit.Text;
            // Here collapse is honoured only as the first pattern, while controllaValidita applies
            // it wherever it appears in the list.
            if (_pattern != null && _pattern.Count > 0 && (string)_pattern[0] == "collapse")
            {
                valore = pulizia(valore);
            }

            this._elemento.sValore = valore; // aggiorna dati
            controllaValidita();

            #region etichetta del controllo
            if (_elemento.padre!=null)
            {
                if (_elemento.sNome == "descrizione")
                {
                    if (_elemento.padre.sNome.ToLower() == "benemobile"
                        || _elemento.padre.sNome.ToLower() == "beneimmobile"
                        || _elemento.padre.sNome.ToLower() == "beneimmobiletavolare")
                    {
                        // The tree label is refreshed because descriptions of movable and
                        // immovable goods feed the node text.
                        AggiornaLabelAlbero(this);
                    }
                }
                if (_elemento.sNome == "codiceFiscale")
                {
                    if (_elemento.padre.sNome.ToLower() == "datidebitore"
                        || _elemento.padre.sNome.ToLower() == "custode"
                        || _elemento.padre.sNome.ToLower() == "datiterzo")
                    {
                        // The codice fiscale refreshes the tree label only in the
                        // IscrizioneRuoloPignoramento document.
                        if (_elemento.DocumentName == "IscrizioneRuoloPignoramento")
                        {
                            AggiornaLabelAlbero(this);
                        }
                    }
                }
            }
            #endregion etichetta del controllo
        }
        private void editLeave(Object sender, EventArgs e)
        {
            // Each assignment to Text below fires editTextChanged again, so the trimmed and
            // uppercased text is revalidated and stored.
            if (_pattern.Count > 0 && (string)_pattern[0] == "collapse")
            {
                this._edit.Text = pulizia(this._edit.Text);
            }
            this._edit.Text = this._edit.Text.Trim();   // toglie gli spazi di testa e di coda
            if(_edit.Tag != null && _edit.Tag.ToString().ToLower() == "codicefiscale")
                this._edit.Text = this._edit.Text.ToUpper();

            // Writes the final text back even when no assignment above changed it.
            if(_elemento != null)
                _elemento.sValore = _edit.Text;
        }
        private string pulizia(string text)
        {
            return text.Trim();
        }

        private bool IsValid(char Carattere)
        {
            #region Caratteri di Controllo
            // Lascia digitare Canc, Backspace ed altri tasti di controllo (tiene conto delle necessità altrui)
            if (char.IsControl(Carattere))
                return true;
            #endregion Caratteri di Controllo
            #region Caratteri di divieto
            // < and > are refused for every field type.
            if (Carattere == '>' || Carattere == '<')
                return false;
            #endregion Caratteri di divieto
            #region Elementi speciali
            #region Tipo campo
            // A TipoCampo set by the constructor wins over sTipoBase; only Stringa falls through
            // to the base-type rules.
            switch (TipoCampo)
            {
                case TipologiaCampo.Stringa:
                    break;
                case TipologiaCampo.NumeroConVirgola:
                    return char.IsDigit(Carattere) || Carattere == '.';
                case TipologiaCampo.Intero:
                    return char.IsDigit(Carattere);
                default:
                    return true;
            }
            #endregion Tipo campo
            #region Tipo campo non settato
            switch (_elemento.sTipoBase)
            {
                case "nonNegativeInteger":
                case "positiveInteger":
                case "integer":
                case "int":
                case "year":
                    return char.IsDigit(Carattere);
                case "float":
                case "decimal":
                case "double":
                    return char.IsDigit(Carattere) || Carattere == '.';
                case "string":
                case "normalizedString":
                case "NMTOKEN":
                case "anySimpleType":
                    // The listed string types accept any character other than < and >.
                    return true;
                default:
                    break;
            }
            // An element with no base type is restricted to digits only when this control is a
            // ComuneCodIstat; otherwise every character is allowed.
            if (_elemento.sTipoBase == null)
            {
                // il campo serve per un tipo derivato
                if (this is ComuneCodIstat)
                    return char.IsDigit(Carattere);
            } 
            else if (Utilita.sonoInDebug())
            {
                // In debug builds, an unknown base type shows a message box before the character
                // is accepted.
                MessageBox.Show("Tipo di EDIT non gestito: " + _elemento.sTipoBase);
            }
            #endregion Tipo campo non settato
            return true;
            #endregion Elementi speciali
        }

        private void _btnAggiornaNumeroAnno_Click(object sender, EventArgs e)
        {
            // Forced reload: the database is queried even when a value exists, and a missing
            // result shows a warning.
            LoadNumeroAnno_SubProcedimento(true);            
        }

        private void _btnAggiornaNumeroAnno_MouseHover(object sender, EventArgs e)
        {
            // The tooltip text depends on the element name; names other than numero, anno and sub
            // get no text.
            ToolTip tp = new ToolTip();
            switch (this._elemento._sNome)
            {
                case "numero":
                    {
                        tp.SetToolTip(this._btnAggiornaNumeroAnno, "Recupera il numero di ruolo relativo alla pratica corrente");
                        break;
                    }
                case "anno":
                    {
                        tp.SetToolTip(this._btnAggiornaNumeroAnno, "Recupera l'anno di ruolo relativo alla pratica corrente");
                        break;
                    }
                case "sub":
                    {
                        tp.SetToolTip(this._btnAggiornaNumeroAnno, "Recupera il subprocedimento relativo alla pratica corrente");
                        break;
                    }
            }            
        }

        private void RemoveInvalidChars()
        {
            var selectionStart = _edit.SelectionStart;
            var text = "";

            // Each character is checked with IsValid, so a paste is filtered in the same way as a
            // single keystroke.
            foreach (var carattere in this._edit.Text)
            {
                if (IsValid(carattere))
                {
                    text += carattere.ToString();
                }
            }

            var modificato = _edit.Text != text;
            if (modificato)
            {
                // The handler is detached while the filtered text is written back; otherwise
                // editTextChanged would start again in the middle of its own run.
                _edit.TextChanged -= editTextChanged;
                _edit.Text = text;
                _edit.TextChanged += editTextChanged;
                // The caret moves back one place, as if one refused character had been typed just
                // before it. Typing 12a with the caret at 3 leaves 12 with the caret at 2. A paste
                // that drops several characters still moves the caret back by only one.
                selectionStart--;
                if (selectionStart < 0) selectionStart = 0;
                // The caret is kept between 0 and the new text length.
                _edit.SelectionStart = selectionStart > _edit.Text.Length ? _edit.Text.Length : selectionStart;
            }
        }

        #region Modalità sola lettura
        internal protected override void ImpostaModalitaVisualizzazione()
        {
            // In read-only mode the toolbar and the refresh button are disabled and the box is
            // made read-only. Otherwise nothing is changed.
            if (this.guida.Dati.ModalitàSolaLettura)
            {
                _toolbar.Enabled = false;
                _btnAggiornaNumeroAnno.Enabled = false;
                _edit.ReadOnly = true;
            }
        }
        #endregion Modalità sola lettura

        private void ImpostaLarghezzaEdit(int Width, bool ImpostaComeMassimaLarghezza = true)
        {
            // The designer anchors _edit both left and right, so without MaximumSize the box would
            // stretch with the control; pinning it keeps the chosen width.
            this._edit.Width = Width;
            if (ImpostaComeMassimaLarghezza)
                this._edit.MaximumSize = new Size(Width, this._edit.Height);
            // Set even when no maximum is applied, which still stops the default width step in the
            // constructor.
            LarghezzaMaxGiàImpostata = true;
        }
    }
}
