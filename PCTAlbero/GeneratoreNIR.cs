/*
 * Builds the "Nota Iscrizione a Ruolo" shown in this form by filling an RTF template whose
 * placeholders are written as [?key?]. The constructor loads the template into _rtcNIR and calls
 * importaDatiNIR. That method opens dati-atto.xml through the shared xpnav navigator and, for each
 * placeholder, either inserts a computed text or evaluates the key as an XPath below the root
 * element. Party, goods and custodian blocks are first built in the hidden _RTCAnagrafica control
 * from smaller RTF templates, formatted piece by piece by RiempiTemplate, then pasted as RTF at
 * the caret of _rtcNIR. Fields such as xpnav, it, ref_bene, numBeni and EsenteContributoUnificato
 * carry state between these steps, so the helpers only work after importaDatiNIR has opened the
 * XML. The import button renders a PDF and closes the dialog with OK, and the cancel button closes
 * it with Cancel.
 */
namespace PCTAlbero
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.IO;
    using System.Windows.Forms;
    using System.Xml;
    using System.Xml.XPath;
    using Utilities;
    using PCTLib;
    using RichTextEditor;
    using DevComponents.DotNetBar;

    public partial class GeneratoreNIR : Form
    {
        /// <summary>
        /// Pattern passed to every ToString call that formats a date in this class, so all dates in
        /// the note come out as two-digit day, two-digit month and four-digit year separated by
        /// slashes.
        /// </summary>
        public static string FormatoData = "dd/MM/yyyy";
        /// <summary>
        /// Source of the document model (documento.radice, categoria), the PCT folder paths and the
        /// participant and lawyer lookups; stored once by the constructor and read by nearly every
        /// helper below.
        /// </summary>
        private GuidaAdAlbero guida;
        /// <summary>
        /// ID attribute of the immovable good being rendered by getDatiBeneNIR;
        /// getDirittiBeneImmobile compares benePignorato refBene attributes against this field, so
        /// it must be set before that call for each good.
        /// </summary>
        private string ref_bene = "";
        /// <summary>
        /// XPath fragments chosen from the document category in the constructor: the root of the
        /// parties, the element names of party, counterparty and "Altro", and the rite/role root.
        /// Every party XPath in this class is built by concatenating them.
        /// </summary>
        private PathPerCategoria PercorsiXPathPerCategoria;
        /// <summary>
        /// Registry sentences placed at [?RuoloDiIscrizione?]. mod8RuoloEC and mod8RuoloEI also
        /// work as selectors: importaDatiNIR compares ruoloIscrizione against them to choose
        /// movable or immovable goods, and getDatiBeneNIR, RiempiTemplate and getTipologiaBene
        /// receive them as tipoBene.
        /// </summary>
        private const string mod1Ruolo = "al RUOLO GENERALE DEGLI AFFARI CIVILI DI VOLONTARIA GIURISDIZIONE E/O DA TRATTARSI IN CAMERA DI CONSIGLIO della seguente causa:";
        private const string mod6Ruolo = "al RUOLO GENERALE DEGLI AFFARI CIVILI – CONTROVERSIE AGRARIE della seguente causa:";
        private const string mod8RuoloEC = "nel RUOLO GENERALE DELLE ESECUZIONI CIVILI della seguente causa:";
        private const string mod8RuoloEI = "nel RUOLO GENERALE DELLE ESPROPRIAZIONI IMMOBILIARI della seguente causa:";
        private const string mod11Ruolo = "al RUOLO GENERALE DEGLI AFFARI CIVILI – CONTROVERSIE IN MATERIA DI LAVORO E DI PREVIDENZA O ASSISTENZA OBBLIGATORIE della seguente causa:";
        private const string mod13Ruolo = "al RUOLO GENERALE DEGLI AFFARI CIVILI – PROCEDIMENTI SPECIALI SOMMARI della seguente causa:";
        /// <summary>
        /// Labels prefixed to the notification dates listed by
        /// getDataNotificaPrecettoEPignoramento; each dated line begins with a line break followed
        /// by one of these.
        /// </summary>
        private const string DataPrecetto = "Data di notifica del precetto: ";
        private const string DataPignoramento = "Data di notifica del pignoramento: ";
        /// <summary>
        /// Count of goods found by the probing loop of getDatiBeneNIR; reset to zero on each call
        /// and also printed after "Unità negoziale" by getDirittiBeneImmobile.
        /// </summary>
        private int numBeni;
        /// <summary>
        /// Set to true by getImportoContributoUnificato when there is not exactly one Importo node.
        /// importaDatiNIR resets it before scanning, and the RicevutaTelematica case reads it to
        /// avoid writing "Non versato" for an exempt act, so that placeholder must come after
        /// ImportoContributoUnificato in the template.
        /// </summary>
        private bool EsenteContributoUnificato;
        /// <summary>
        /// Navigator over dati-atto.xml, created in importaDatiNIR; every XPath helper queries it,
        /// so none of them may run before that method has opened the file.
        /// </summary>
        private XPathNavigator xpnav;
        /// <summary>
        /// Iterator holding the result of the latest XPath selection. RiempiTemplate reads
        /// it.Current directly, so callers must select and MoveNext on it just before calling, and
        /// any helper that selects again overwrites what an earlier step left there.
        /// </summary>
        private XPathNodeIterator it;

        /// <summary>
        /// Kind of custodian resolved by GetTipoCustode; Nessuno means the Custode placeholder is
        /// removed without rendering any block.
        /// </summary>
        private enum TipoCustode
        {
            PressoTerzo = 0,
            PressoDebitore,
            Nessuno
        }

        /// <summary>
        /// Fills the whole template during construction, so the caller receives a ready form;
        /// TipologiaNir chooses both the output folder and the text put at the [?Tipo?]
        /// placeholder.
        /// </summary>
        public GeneratoreNIR(GuidaAdAlbero guida, TipoNIR TipologiaNir)
        {
            InitializeComponent();

            try
            {
                // The wait cursor is set on the calling form for the whole load; the finally block
                // restores the default cursor even when the template or the XML fails to load.
                guida.Cursor = Cursors.WaitCursor;

                this.guida = guida;
                this.PercorsiXPathPerCategoria = new PathPerCategoria();
                this.PercorsiXPathPerCategoria.rootParti = guida.documento.categoria.XPathRootParti;
                this.PercorsiXPathPerCategoria.parte = guida.documento.categoria.ParteAttore;
                this.PercorsiXPathPerCategoria.controParte = guida.documento.categoria.ControParteConvenuto;
                // Only the esecuzioni category assigns an element name for the "Altro"
                // participants, which the AnagraficaAltro and RuoloAltro placeholders need.
                if (guida.documento.categoria.sNome == "Introduttivi-siecic-esecuzioni")
                {
                    this.PercorsiXPathPerCategoria.altro = "Altro";
                }
                this.PercorsiXPathPerCategoria.rootRitoRuolo = guida.documento.categoria.RitoRuolo;

                this._rtcNIR.AbilitaPDF(true);
                // The allegati folder must exist before a non-pignoramento note can be written
                // into it, so it is created here whatever the note type.
                if (!System.IO.Directory.Exists(guida._pathCartellaPCT + "/allegati"))
                {
                    System.IO.Directory.CreateDirectory(guida._pathCartellaPCT + "/allegati");
                }
                // A pignoramento note is written straight into the PCT folder, every other type
                // into its allegati subfolder; the temporary name NIR_TEMP is used for the output
                // file in both cases.
                this._rtcNIR.OutputFolderPath = TipologiaNir == TipoNIR.PIGNORAMENTO ? guida._pathCartellaPCT : guida._pathCartellaPCT + @"\allegati\";
                this._rtcNIR.OutputFileNameWithoutExt = "NIR_TEMP";
                // The template is read from the Modelli folder next to the executable;
                // importaDatiNIR must run after this load, because it scans the loaded text for
                // placeholders.
                this._rtcNIR.rtbDoc.LoadFile(System.IO.Path.Combine(System.Windows.Forms.Application.StartupPath, @"Modelli\NIR.rtf"));
                this.importaDatiNIR(TipologiaNir);
                // Puts the caret back at the top so the user sees the start of the filled note
                // rather than the spot of the last replacement.
                this._rtcNIR.rtbDoc.Select(0, 0);
                this._rtcNIR.rtbDoc.ScrollToCaret();
            }
            finally
            {
                guida.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Delegates to the editor control, whose output folder and file name were set in the
        /// constructor; read it after the dialog returns OK, since CreaPDF runs only in the import
        /// handler.
        /// </summary>
        public string GetPathOutputFilePDF()
        {
            return this._rtcNIR.PathOutputFilePDF();
        }

        /// <summary>
        /// Renders the edited note to PDF before closing; setting DialogResult on a modal form
        /// closes it, so the caller sees OK only after CreaPDF has returned.
        /// </summary>
        private void _btnImporta_Click(object sender, System.EventArgs e)
        {
            _rtcNIR.CreaPDF();
            this.DialogResult = System.Windows.Forms.DialogResult.OK;
        }

        /// <summary>
        /// Closes the modal form with Cancel and creates no PDF.
        /// </summary>
        private void _btnAbort_Click(object sender, System.EventArgs e)
        {
            this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        }

        /// <summary>
        /// Maps the party kind to the shared root path and to the element name for that kind. Any
        /// other kind gives an empty name, and local-name()='' matches no element, so the XPath
        /// built from it selects nothing.
        /// </summary>
        private void getRootPartiEPersonaggio(TipoPersonaggio TipoParte, string categoria, out string rootParti, out string personaggio)
        {
            rootParti = PercorsiXPathPerCategoria.rootParti;
            if (TipoParte == TipoPersonaggio.Parte)
            {
                personaggio = PercorsiXPathPerCategoria.parte;
            }
            else if (TipoParte == TipoPersonaggio.Controparte)
            {
                personaggio = PercorsiXPathPerCategoria.controParte;
            }
            else if (TipoParte == TipoPersonaggio.Altro)
            {
                personaggio = PercorsiXPathPerCategoria.altro;
            }
            else
            {
                personaggio = "";
            }
        }

        /// <summary>
        /// Decides which custodian block applies. The value of EstensioneDatiRito is read as a
        /// zero-based index into its lista; the entry there must be an Elemento in state USATO with
        /// a Custode child also in state USATO. Example: value 1 with lista[1] named pressoDebitore
        /// and a used Custode gives PressoDebitore. A blank value, an index past the list or any
        /// failed check gives Nessuno.
        /// </summary>
        private TipoCustode GetTipoCustode(string CodOggetto)
        {
            Elemento estensione = guida.documento.radice.getElemento("EstensioneDatiRito", false);
            if (estensione != null && !string.IsNullOrWhiteSpace(estensione.sValore))
            {
                //Si riferisce di sicuro al tipo di dati estensione, ovvero PressoTerzo oppure PressoDebitore, la codifica va fatta su questo
                int stato = Convert.ToInt32(estensione.sValore);
                // The count check guards the index, and the type test is needed because lista can
                // hold entries that are not Elemento (getDescrizioneFromElemento reads lista as
                // string[] pairs).
                if (estensione.lista != null && estensione.lista.Count > stato && estensione.lista[stato] is Elemento)
                {
                    Elemento statoelemento = estensione.lista[stato] as Elemento;
                    if (statoelemento != null && statoelemento.nStato == Elemento.Stato.USATO)
                    {
                        Elemento custodeelemento = statoelemento.getElemento("Custode", false);
                        if (custodeelemento != null && custodeelemento.nStato == Elemento.Stato.USATO)
                        {
                            // The entry's name decides the kind, compared without regard to letter
                            // case; a used custodian under an entry with any other name still
                            // yields Nessuno.
                            if (statoelemento.sNome.EqualsIgnoreCase("pressoTerzo"))
                            {
                                return TipoCustode.PressoTerzo;
                            }
                            else if (statoelemento.sNome.EqualsIgnoreCase("pressoDebitore"))
                            {
                                return TipoCustode.PressoDebitore;
                            }
                        }
                    }
                }
            }
            return TipoCustode.Nessuno;
        }

        /// <summary>
        /// Renders Custode.rtf for the kind found by GetTipoCustode and pastes it at the caret of
        /// _rtcNIR, returning the characters inserted so the caller can resume its scan after them.
        /// Each [?expr?] in the sub-template is an XPath suffix appended to
        /// .../EstensioneDatiRito[1]/pressoDebitore/Custode or .../pressoTerzo/Custode;
        /// placeholders that match nothing are deleted.
        /// </summary>
        private int getDatiCustode(string basePath, TipoCustode CustodeKind)
        {
            int numCaratteri = 0;
            int index, end;
            string path = basePath;
            string iteratorPath = "";

            if (CustodeKind == TipoCustode.PressoDebitore)
            {
                path += @"/*[local-name()='EstensioneDatiRito'][1]/*[local-name()='pressoDebitore']/*[local-name()='Custode']";
            }
            else if (CustodeKind == TipoCustode.PressoTerzo)
            {
                path += @"/*[local-name()='EstensioneDatiRito'][1]/*[local-name()='pressoTerzo']/*[local-name()='Custode']";
            }
            iteratorPath = path;

            this._RTCAnagrafica.rtbDoc.SelectionStart = 0;
            // Loading a file replaces the scratch control's whole content, so each block starts
            // from a clean copy of the sub-template.
            this._RTCAnagrafica.rtbDoc.LoadFile(Application.StartupPath + @"\template\Custode.rtf");
            // Placeholder loop shared by all the sub-template renderers: find "[?", find the next
            // "?]", select the inner text and run it as an XPath, then select the whole
            // placeholder so the replacement also removes the brackets. Example: for "[?/x?]" at
            // 10, end is 14, the inner selection starts at 12 with length 2, the whole one starts
            // at 10 with length 6.
            index = this._RTCAnagrafica.rtbDoc.Text.IndexOf("[?");

            while (index != -1)
            {
                end = this._RTCAnagrafica.rtbDoc.Text.IndexOf("?]", index);
                this._RTCAnagrafica.rtbDoc.Select(index + 2, end - index - 2);
                this._RTCAnagrafica.rtbDoc.ScrollToCaret();
                it = xpnav.Select(iteratorPath + this._RTCAnagrafica.rtbDoc.SelectedText);
                this._RTCAnagrafica.rtbDoc.Select(index, end - index + 2);

                // A placeholder that matches nothing is deleted and the search restarts from the
                // same position, since the following text has shifted left into it.
                if (it.Count == 0)
                {
                    this._RTCAnagrafica.rtbDoc.SelectedText = "";
                    index = this._RTCAnagrafica.rtbDoc.Text.IndexOf("[?", index);
                }
                else
                {
                    // The iterator must be positioned before RiempiTemplate reads it.Current. The
                    // next search then starts past the length of it.Current.Value as
                    // RiempiTemplate left it, which for some keys is an attribute value rather
                    // than the element's.
                    it.MoveNext();
                    RiempiTemplate("");
                    //riimposto l'index
                    index = this._RTCAnagrafica.rtbDoc.Text.IndexOf("[?", index + it.Current.Value.Length);
                }
            }

            // The caller has just replaced the [?Custode?] placeholder with an empty string, so
            // this caret is exactly where the placeholder stood and the block is pasted there.
            int currPos = this._rtcNIR.rtbDoc.SelectionStart;

            this._RTCAnagrafica.rtbDoc.SelectAll();
            // Pasting SelectedRtf keeps the sub-template's fonts and styles, which plain text
            // would lose.
            this._rtcNIR.rtbDoc.SelectedRtf = this._RTCAnagrafica.rtbDoc.SelectedRtf;

            // Moves the caret past the pasted block by the scratch text length plus one, so later
            // insertions land after it. Example: a 40-character block pasted at 100 leaves the
            // caret at 141.
            this._rtcNIR.rtbDoc.Select(currPos + this._RTCAnagrafica.rtbDoc.SelectedText.Length + 1, 0);
            numCaratteri = numCaratteri + this._RTCAnagrafica.rtbDoc.SelectedText.Length;

            return numCaratteri;
        }


        /// <summary>
        /// Renders one block per movable or immovable good and pastes each at the caret of _rtcNIR,
        /// returning the total characters inserted, or 0 when no good exists. tipoBene must be
        /// mod8RuoloEI or mod8RuoloEC; it picks the XPath under Beni[1], the sub-template and the
        /// extra text appended after each good.
        /// </summary>
        private int getDatiBeneNIR(string basePath, string tipoBene)
        {
            int numCaratteri = 0;
            bool fineIndici = false;
            this.numBeni = 0;
            int index, end;
            string path = basePath;
            string iteratorPath = "";

            if (tipoBene == mod8RuoloEI)
            {
                path += @"/*[local-name()='Beni'][1]/*[local-name()='beneImmobileTavolare']";
            }
            else if (tipoBene == mod8RuoloEC)
            {
                path += @"/*[local-name()='Beni'][1]/*[local-name()='beneMobile']";
            }
            // Counts consecutive goods by probing [1], [2], ... until a position matches nothing,
            // then undoes the overshoot. Example: two beneMobile nodes make the loop probe 1, 2
            // and 3, leaving numBeni at 2. XPath positions are 1-based, so the rendering loop
            // below runs from 1 to numBeni inclusive.
            while (!fineIndici)
            {
                this.numBeni++;
                it = xpnav.Select(path + "[" + this.numBeni.ToString() + "]");
                it.MoveNext();
                if (it.Count == 0)
                {
                    fineIndici = true;
                    this.numBeni--;
                }
            }

            // With no goods nothing is pasted, and the zero return leaves the caller's index where
            // the placeholder was.
            if (this.numBeni == 0)
            {
                return 0;
            }

            for (int i = 1; i <= this.numBeni; i++)
            {
                iteratorPath = path + "[" + i.ToString() + "]";
                if (tipoBene == mod8RuoloEI)
                {
                    // The good's ID is stored in ref_bene before its template is filled, because
                    // getDirittiBeneImmobile matches benePignorato entries against that field once
                    // the template is done.
                    string newPath = path + "[" + i.ToString() + "]/@ID";
                    XmlNamespaceManager ns = new XmlNamespaceManager(xpnav.NameTable);
                    it = xpnav.Select(newPath);
                    it.MoveNext();
                    this.ref_bene = it.Current.Value;
                }
                this._RTCAnagrafica.rtbDoc.SelectionStart = 0;
                // Immovable and movable goods use different sub-templates, chosen by the same
                // tipoBene test that chose the XPath above.
                if (tipoBene == mod8RuoloEI)
                {
                    this._RTCAnagrafica.rtbDoc.LoadFile(Application.StartupPath + @"\template\BeneImmobileNIR.rtf");
                }
                else if (tipoBene == mod8RuoloEC)
                {
                    this._RTCAnagrafica.rtbDoc.LoadFile(Application.StartupPath + @"\template\BeneMobileNIR.rtf");
                }
                index = this._RTCAnagrafica.rtbDoc.Text.IndexOf("[?");

                while (index != -1)
                {
                    end = this._RTCAnagrafica.rtbDoc.Text.IndexOf("?]", index);
                    this._RTCAnagrafica.rtbDoc.Select(index + 2, end - index - 2);
                    this._RTCAnagrafica.rtbDoc.ScrollToCaret();
                    it = xpnav.Select(iteratorPath + this._RTCAnagrafica.rtbDoc.SelectedText);
                    this._RTCAnagrafica.rtbDoc.Select(index, end - index + 2);

                    if (it.Count == 0)
                    {
                        this._RTCAnagrafica.rtbDoc.SelectedText = "";
                        index = this._RTCAnagrafica.rtbDoc.Text.IndexOf("[?", index);
                    }
                    else
                    {
                        it.MoveNext();
                        // tipoBene is passed so RiempiTemplate adds the "Indirizzo: " label and
                        // turns tipologia codes into descriptions, which it does not do for
                        // parties.
                        RiempiTemplate(tipoBene);
                        //riimposto l'index
                        index = this._RTCAnagrafica.rtbDoc.Text.IndexOf("[?", index + it.Current.Value.Length);
                    }
                }

                if (tipoBene == mod8RuoloEI)
                {
                    // Rights on the immovable and the debtor data follow the filled template; an
                    // empty result still adds a line break.
                    string erano_presenti = getDirittiBeneImmobile(ref_bene);
                    AccodaTesto(this._RTCAnagrafica, erano_presenti + Environment.NewLine, FontStyle.Regular);
                }
                else if (tipoBene == mod8RuoloEC)
                {
                    // The value comes from the document model by the 1-based position i, not from
                    // the XPath node. It is written on its own line only when not blank, and
                    // AppendText adds it at the end of the scratch text.
                    string ValoreBene = GetValoreBeneMobile(i);
                    if(!string.IsNullOrWhiteSpace(ValoreBene))
                    {
                        if (! this._RTCAnagrafica.rtbDoc.Text.EndsWith("\n"))
                        {
                            this._RTCAnagrafica.rtbDoc.AppendText(Environment.NewLine);
                        }
                        this._RTCAnagrafica.rtbDoc.AppendText("Valore:  € " + ValoreBene);
                    }
                }
                // A trailing line break separates consecutive goods once they are pasted one after
                // another.
                this._RTCAnagrafica.rtbDoc.AppendText(Environment.NewLine);

                // Same paste-and-advance step as in getDatiCustode, repeated for each good so that
                // the blocks follow each other in document order.
                int currPos = this._rtcNIR.rtbDoc.SelectionStart;
                this._RTCAnagrafica.rtbDoc.SelectAll();
                this._rtcNIR.rtbDoc.SelectedRtf = this._RTCAnagrafica.rtbDoc.SelectedRtf;

                this._rtcNIR.rtbDoc.Select(currPos + this._RTCAnagrafica.rtbDoc.SelectedText.Length + 1, 0);
                // Characters add up over all goods; the caller adds the total to its scan index to
                // skip the whole inserted section.
                numCaratteri = numCaratteri + this._RTCAnagrafica.rtbDoc.SelectedText.Length;
            }

            return numCaratteri;
        }

        /// <summary>
        /// Returns the valoreBene of the NumeroBene-th beneMobile (1-based) under the Beni element,
        /// or an empty string when the element, the position or the value is absent. Example:
        /// NumeroBene 2 reads lista_beni_mobile[1].
        /// </summary>
        private string GetValoreBeneMobile(int NumeroBene)
        {
            Elemento beni = this.guida.documento.radice.getElementoRec("Beni", false, false);
            if (beni != null)
            {
                List<Elemento> lista_beni_mobile = beni.getElementi("beneMobile", true);
                if (lista_beni_mobile.Count >= NumeroBene)
                {
                    Elemento Valore_del_bene = lista_beni_mobile[NumeroBene - 1].getElemento("valoreBene", true);
                    if (Valore_del_bene != null && !string.IsNullOrWhiteSpace(Valore_del_bene.sValore))
                    {
                        return Valore_del_bene.sValore;
                    }
                }
            }
            return "";
        }

        /// <summary>
        /// Renders participants of one kind from AttoreNIR.rtf and pastes them at the caret of
        /// _rtcNIR, returning the characters inserted. For Parte and Controparte only the first
        /// participant is rendered here, for Altro every one is. After each participant it may
        /// append notification dates and lawyers, and after the last one the extra blocks of its
        /// kind.
        /// </summary>
        private int importaAnagraficaNIR(TipoPersonaggio TipoParte, string basePath, string categoria, string mod = "", bool ImportaEventualiAvvocati = true)
        {
            int numCaratteri = 0;
            int numPart = 0;
            bool fineIndici = false;
            int index, end;
            string path, iteratorPath;
            string CodiceFiscale = "", rootParti = "", personaggio = "";

            // determina il percorso del personaggio specifico dalle lookup per categoria
            getRootPartiEPersonaggio(TipoParte, categoria, out rootParti, out personaggio);

            // Path shape: basePath, then rootParti, then /Partecipanti[1]/ and the kind's element
            // name; matching by local-name() makes the lookup independent of namespace prefixes in
            // dati-atto.xml.
            path = basePath + rootParti;
            path = path + "/*[local-name()='Partecipanti'][1]/*[local-name()='" + personaggio + "']";

            // Same probing count as in getDatiBeneNIR: numPart ends as the number of consecutive
            // matching positions, 0 when none match.
            while (!fineIndici)
            {
                numPart++;
                it = xpnav.Select(path + "[" + numPart.ToString() + "]");
                it.MoveNext();
                if (it.Count == 0)
                {
                    fineIndici = true;
                    numPart--;
                }
            }

            // ottengo gli attributi ID dei partecipanti solo per quelli di recuperati dalla categoria selezionata
            Dictionary<int, string> attributiID = new Dictionary<int, string>(numPart);
            // IDs are gathered by 1-based position before numPart may be cut to 1; positions whose
            // ID is blank get no entry, so no lawyer is looked up for them.
            for (int i = 1; i <= numPart; i++)
            {
                XPathNodeIterator iter = xpnav.Select(path + "[" + i.ToString() + "]/@ID");
                iter.MoveNext();
                string valore = iter.Current.Value;
                if (!string.IsNullOrWhiteSpace(valore))
                {
                    attributiID.Add(i, valore);
                }
            }

            // For Parte and Controparte the template is rendered once even when no participant
            // matched, and then only its fixed text remains because every placeholder is deleted.
            if (TipoParte != TipoPersonaggio.Altro)
            {
                // importa solo la prima se non di tipo altro
                numPart = 1;
            }

            for (int i = 1; i <= numPart; i++)
            {
                iteratorPath = path + "[" + i.ToString() + "]";
                // Each participant starts from a fresh copy of AttoreNIR.rtf, whose placeholders
                // are XPath suffixes relative to that participant's node.
                this._RTCAnagrafica.rtbDoc.LoadFile(Application.StartupPath + @"\template\AttoreNIR.rtf");
                this._RTCAnagrafica.rtbDoc.SelectionStart = 0;
                index = this._RTCAnagrafica.rtbDoc.Text.IndexOf("[?");

                while (index != -1)
                {
                    end = this._RTCAnagrafica.rtbDoc.Text.IndexOf("?]", index);
                    this._RTCAnagrafica.rtbDoc.Select(index + 2, end - index - 2);
                    this._RTCAnagrafica.rtbDoc.ScrollToCaret();
                    it = xpnav.Select(iteratorPath + this._RTCAnagrafica.rtbDoc.SelectedText);
                    this._RTCAnagrafica.rtbDoc.Select(index, end - index + 2);

                    if (it.Count == 0)
                    {
                        this._RTCAnagrafica.rtbDoc.SelectedText = "";
                        index = this._RTCAnagrafica.rtbDoc.Text.IndexOf("[?", index);
                    }
                    else
                    {
                        it.MoveNext();
                        // The codice fiscale is taken while the placeholder is still selected,
                        // because the comparison needs its bracketed text and RiempiTemplate then
                        // replaces it; the value keys the notification-date lookup below.
                        if (TipoParte == TipoPersonaggio.Altro || TipoParte == TipoPersonaggio.Controparte)
                        {
                            if (@"[?/*[local-name()='codiceFiscale']?]" == this._RTCAnagrafica.rtbDoc.SelectedText)
                            {
                                CodiceFiscale = it.Current.Value;
                            }
                        }
                        RiempiTemplate();
                        //riimposto l'index
                        index = this._RTCAnagrafica.rtbDoc.Text.IndexOf("[?", index + it.Current.Value.Length);
                    }
                }
                // Cerco eventuali date di notifica del precentto e pignoramento
                if (TipoParte == TipoPersonaggio.Controparte && guida.documento.categoria.sNome == "Introduttivi-siecic-esecuzioni")
                {
                    // Only counterparties in the esecuzioni category get precetto and pignoramento
                    // dates, matched through the codice fiscale taken from the filled template.
                    string DateString = getDataNotificaPrecettoEPignoramento(CodiceFiscale);
                    if (!string.IsNullOrWhiteSpace(DateString))
                    {
                        AccodaTesto(this._RTCAnagrafica, DateString, FontStyle.Regular);
                    }
                }

                // Gli eventuali avvocati
                string IdTokenParteRappresentata;
                // Lawyers are found through the participant's ID attribute; the
                // AnagraficaCreditore case turns this lookup off through ImportaEventualiAvvocati.
                if (ImportaEventualiAvvocati && attributiID.TryGetValue(i, out IdTokenParteRappresentata))
                {
                    string Avvocato = GetAvvocato(IdTokenParteRappresentata);
                    if (!string.IsNullOrWhiteSpace(Avvocato))
                    {
                        AccodaTesto(this._RTCAnagrafica, Environment.NewLine + Environment.NewLine + Avvocato, FontStyle.Regular);
                    }
                }

                // For Parte and Controparte numPart is 1 here, so a counterparty gets the
                // beneficiary and TSO blocks right after its single rendered participant, before
                // the paste below.
                if (i == numPart) // ossia arrivo all'ultimo 
                {
                    /*  Qui andranno tutte quelle cose che devono comparire solo alla fine dell'anagrafica ad esempio:
                     *      Pressotterzo, Pressodebitore
                     *      Dati beneficiario
                     *      Dati Sottopostotso
                     */
                    if (TipoParte == TipoPersonaggio.Altro)
                    {
                        AccodaDatiTerzoPignorato();
                    }
                    if (TipoParte == TipoPersonaggio.Controparte)
                    {
                        AccodaDatiBeneficiario();
                        AccodaDatiSottopostoTSO();
                    }
                }
                
                // The scratch control now holds the participant with all appended blocks; it is
                // pasted at the caret of _rtcNIR and the caret is moved past it, as in
                // getDatiCustode.
                int currPos = this._rtcNIR.rtbDoc.SelectionStart;
                this._RTCAnagrafica.rtbDoc.SelectAll();
                this._rtcNIR.rtbDoc.SelectedRtf = this._RTCAnagrafica.rtbDoc.SelectedRtf;

                this._rtcNIR.rtbDoc.Select(currPos + this._RTCAnagrafica.rtbDoc.SelectedText.Length + 1, 0);
                numCaratteri = numCaratteri + this._RTCAnagrafica.rtbDoc.SelectedText.Length;
            }
            return numCaratteri;
        }

        /// <summary>
        /// Appends to the scratch control a summary for each DatiTerzo under PressoTerzo: its
        /// codice fiscale, the name of the "Altro" participant with the same codice fiscale, and
        /// the notification dates. A DatiTerzo without codice fiscale ends the whole method, so
        /// later DatiTerzo entries are skipped as well.
        /// </summary>
        private void AccodaDatiTerzoPignorato()
        {
            // per il pignoramento presso terzi si cercano le informazioni del terzo nell'anagrafica ALTRO
            Elemento pressoterzo = GetPressoTerzo();
            if (pressoterzo != null)
            {
                string CodiceFiscale = "";
                List<Elemento> datiterzi = pressoterzo.getElementi("DatiTerzo", true);
                foreach (Elemento datoterzo in datiterzi)
                {
                    Elemento cf = datoterzo.getAttributo("codiceFiscale", true);
                    if (cf != null && !string.IsNullOrWhiteSpace(cf.sValore))
                    {
                        CodiceFiscale = cf.sValore;
                    }
                    else
                    {
                        // senza il codice fiscale non vale neanche la pena accodare le informazioni dal terzo pignorato
                        return;
                    }
                    string Cognome = "";
                    // Cerco il nome nell'anagrafica ad Altro direttamente tramite il CF
                    List<Elemento> AnagraficaPartiAltro = guida.GetPartecipantiAltro();
                    foreach (Elemento Parte in AnagraficaPartiAltro)
                    {
                        Elemento ParteCF = Parte.getElemento("CodiceFiscale", true);
                        // The first "Altro" participant whose CodiceFiscale matches, ignoring
                        // letter case, gives the name; Denominazione is preferred and Cognome is
                        // used only when no Denominazione element exists.
                        if (ParteCF != null && !string.IsNullOrWhiteSpace(ParteCF.sValore) && CodiceFiscale.Equals(ParteCF.sValore, StringComparison.InvariantCultureIgnoreCase))
                        {
                            Elemento Denominazione = Parte.getElemento("Denominazione", true);
                            if (Denominazione == null)
                            {
                                Denominazione = Parte.getElemento("Cognome", true);
                            }
                            Elemento Nome = Parte.getElemento("Nome", true);
                            // Example: Cognome A and Nome B give "A B"; without a Nome only the
                            // surname or denomination is kept, and both branches stop the search.
                            Cognome = Denominazione != null && !string.IsNullOrWhiteSpace(Denominazione.sValore) ? Denominazione.sValore : "";
                            if (Nome == null || string.IsNullOrWhiteSpace(Nome.sValore))
                            {
                                break;
                            }
                            else
                            {
                                Cognome += " " + Nome.sValore;
                            }
                            break;
                        }
                    }
                    // accodo un riassunto delle informazioni
                    AccodaTesto(this._RTCAnagrafica, Environment.NewLine + Environment.NewLine + "Terzo Pignorato (Altro)", FontStyle.Bold);
                    if (!string.IsNullOrWhiteSpace(Cognome))
                    {
                        AccodaTesto(this._RTCAnagrafica, Environment.NewLine + "Cognome Nome o Denominazione:  " + Cognome.Trim(), FontStyle.Regular);
                    }
                    if (!string.IsNullOrWhiteSpace(CodiceFiscale))
                    {
                        AccodaTesto(this._RTCAnagrafica, Environment.NewLine + "Codice Fiscale:   " + CodiceFiscale, FontStyle.Regular);
                    }
                    // Calcola la data di notifica del precetto e del pignoramento

                    Elemento DataNotificaPrecetto = pressoterzo.getElementoRec("dataNotificaPrecetto", false, false);
                    // The dates are read from the PressoTerzo element rather than from the current
                    // DatiTerzo, parsed with Convert.ToDateTime and reprinted in FormatoData.
                    if (DataNotificaPrecetto != null && !string.IsNullOrWhiteSpace(DataNotificaPrecetto.sValore))
                    {
                        AccodaTesto(this._RTCAnagrafica, Environment.NewLine + "Data notifica precetto: " + Convert.ToDateTime(DataNotificaPrecetto.sValore).ToString(FormatoData), FontStyle.Regular);
                    }
                    Elemento DataNotificaPignoramento = pressoterzo.getElementoRec("dataNotificaPignoramento", false, false);
                    if (DataNotificaPignoramento != null && !string.IsNullOrWhiteSpace(DataNotificaPignoramento.sValore))
                    {
                        AccodaTesto(this._RTCAnagrafica, Environment.NewLine + "Data notifica pignoramento: " + Convert.ToDateTime(DataNotificaPignoramento.sValore).ToString(FormatoData), FontStyle.Regular);
                    }
                }
            }
        }

        /// <summary>
        /// Appends a "Beneficiario" summary for the element of that name under the root control:
        /// name, codice fiscale and, only when a name exists, residence address, city, domicile and
        /// nationality on separate lines. The bold heading is written whenever the element exists,
        /// even when every field is empty.
        /// </summary>
        private void AccodaDatiBeneficiario()
        {
            Elemento Beneficiario = guida._controlloRadice._elemento.getElemento("Beneficiario", true);
            if (Beneficiario != null)
            {
                string CF = "";
                Elemento elparte_cf = Beneficiario.getElemento("codiceFiscale", true);
                if (elparte_cf != null && !string.IsNullOrWhiteSpace(elparte_cf.sValore))
                {
                    CF = elparte_cf.sValore;
                }
                string CognomeNome = "";
                Elemento elparte_denominazione = Beneficiario.getElemento("Denominazione", true);
                if (elparte_denominazione == null)
                {
                    elparte_denominazione = Beneficiario.getElemento("Cognome", true);
                }
                Elemento elparte_nome = Beneficiario.getElemento("Nome", true);
                // Example: Denominazione A and Nome B give "A B"; a blank Denominazione leaves "
                // B", which the Trim at print time reduces to "B".
                CognomeNome = (elparte_denominazione != null && !string.IsNullOrWhiteSpace(elparte_denominazione.sValore)) ? elparte_denominazione.sValore : "";
                if (elparte_nome != null && !string.IsNullOrWhiteSpace(elparte_nome.sValore))
                {
                    CognomeNome += " " + elparte_nome.sValore;
                }
                string IndResCitDomNaz = "";
                if (!string.IsNullOrWhiteSpace(CognomeNome))
                {
                    Elemento IndRes = Beneficiario.getElemento("IndirizzoResidenza", true);
                    if (IndRes != null && !string.IsNullOrWhiteSpace(IndRes.sValore))
                    {
                        IndResCitDomNaz = "Indirizzo di residenza:   " + IndRes.sValore;
                    }
                    Elemento CittaRes = Beneficiario.getElemento("CittaResidenza", true);
                    if(CittaRes != null && !string.IsNullOrWhiteSpace(CittaRes.sValore))
                    {
                        // A line break goes only between fields, never before the first, so absent
                        // fields leave no blank lines.
                        IndResCitDomNaz += (IndResCitDomNaz.Length > 0 ? Environment.NewLine : "") + "Città di residenza:   " + CittaRes.sValore;
                    }
                    Elemento Domic = Beneficiario.getElemento("Domicilio", true);
                    if(Domic != null && !string.IsNullOrWhiteSpace(Domic.sValore))
                    {
                        IndResCitDomNaz += (IndResCitDomNaz.Length > 0 ? Environment.NewLine : "") + "Domicilio:   " + Domic.sValore;
                    }
                    Elemento Nazion = Beneficiario.getElemento("Nazionalita", true);
                    if(Nazion != null && !string.IsNullOrWhiteSpace(Nazion.sValore))
                    {
                        IndResCitDomNaz += (IndResCitDomNaz.Length > 0 ? Environment.NewLine : "") + "Nazionalità:   " + Nazion.sValore;
                    }
                }
                // accodo un riassunto delle informazioni
                AccodaTesto(this._RTCAnagrafica, Environment.NewLine + Environment.NewLine + "Beneficiario", FontStyle.Bold);
                if (!string.IsNullOrWhiteSpace(CognomeNome))
                {
                    AccodaTesto(this._RTCAnagrafica, Environment.NewLine + "Cognome Nome o Denominazione:  " + CognomeNome.Trim(), FontStyle.Regular);
                }
                if (!string.IsNullOrWhiteSpace(CF))
                {
                    AccodaTesto(this._RTCAnagrafica, Environment.NewLine + "Codice Fiscale:   " + CF, FontStyle.Regular);
                }
                if(!string.IsNullOrWhiteSpace(IndResCitDomNaz))
                {
                    AccodaTesto(this._RTCAnagrafica, Environment.NewLine + IndResCitDomNaz, FontStyle.Regular);
                }
            }
        }

        /// <summary>
        /// Same summary as AccodaDatiBeneficiario for the SottopostoTSO element, without the
        /// nationality line.
        /// </summary>
        private void AccodaDatiSottopostoTSO()
        {
            Elemento SottopostoTSO = guida._controlloRadice._elemento.getElemento("SottopostoTSO", true);
            if (SottopostoTSO != null)
            {
                string CF = "";
                Elemento elparte_cf = SottopostoTSO.getElemento("codiceFiscale", true);
                if (elparte_cf != null && !string.IsNullOrWhiteSpace(elparte_cf.sValore))
                {
                    CF = elparte_cf.sValore;
                }
                string CognomeNome = "";
                Elemento elparte_denominazione = SottopostoTSO.getElemento("Denominazione", true);
                if (elparte_denominazione == null)
                {
                    elparte_denominazione = SottopostoTSO.getElemento("Cognome", true);
                }
                Elemento elparte_nome = SottopostoTSO.getElemento("Nome", true);
                CognomeNome = (elparte_denominazione != null && !string.IsNullOrWhiteSpace(elparte_denominazione.sValore)) ? elparte_denominazione.sValore : "";
                if (elparte_nome != null && !string.IsNullOrWhiteSpace(elparte_nome.sValore))
                {
                    CognomeNome += " " + elparte_nome.sValore;
                }
                string IndResCitDomNaz = "";
                if (!string.IsNullOrWhiteSpace(CognomeNome))
                {
                    Elemento IndRes = SottopostoTSO.getElemento("IndirizzoResidenza", true);
                    if (IndRes != null && !string.IsNullOrWhiteSpace(IndRes.sValore))
                    {
                        IndResCitDomNaz = "Indirizzo di residenza:   " + IndRes.sValore;
                    }
                    Elemento CittaRes = SottopostoTSO.getElemento("CittaResidenza", true);
                    if (CittaRes != null && !string.IsNullOrWhiteSpace(CittaRes.sValore))
                    {
                        IndResCitDomNaz += (IndResCitDomNaz.Length > 0 ? Environment.NewLine : "") + "Città di residenza:   " + CittaRes.sValore;
                    }
                    Elemento Domic = SottopostoTSO.getElemento("Domicilio", true);
                    if (Domic != null && !string.IsNullOrWhiteSpace(Domic.sValore))
                    {
                        IndResCitDomNaz += (IndResCitDomNaz.Length > 0 ? Environment.NewLine : "") + "Domicilio:   " + Domic.sValore;
                    }
                }
                // accodo un riassunto delle informazioni
                AccodaTesto(this._RTCAnagrafica, Environment.NewLine + Environment.NewLine + "Sottoposto TSO", FontStyle.Bold);
                if (!string.IsNullOrWhiteSpace(CognomeNome))
                {
                    AccodaTesto(this._RTCAnagrafica, Environment.NewLine + "Cognome Nome o Denominazione:  " + CognomeNome.Trim(), FontStyle.Regular);
                }
                if (!string.IsNullOrWhiteSpace(CF))
                {
                    AccodaTesto(this._RTCAnagrafica, Environment.NewLine + "Codice Fiscale:   " + CF, FontStyle.Regular);
                }
                if (!string.IsNullOrWhiteSpace(IndResCitDomNaz))
                {
                    AccodaTesto(this._RTCAnagrafica, Environment.NewLine + IndResCitDomNaz, FontStyle.Regular);
                }
            }
        }

        /// <summary>
        /// Builds the text of every lawyer with a ParteRappresentata whose Ref attribute equals the
        /// participant's ID, compared exactly and case-sensitively. Each block holds name, domicile
        /// or address, and codice fiscale; several matches are joined with a blank line, and a
        /// blank ID or no match returns an empty string.
        /// </summary>
        private string GetAvvocato(string IdTokenParteRappresentata)
        {
            List<string> AnagrafCompress = new List<string>(1);//normalmente è uno solo l'avvocato
            if (!string.IsNullOrWhiteSpace(IdTokenParteRappresentata))
            {
                // Ottengo l'avvocato tramite l'ID del partecipante
                List<Elemento> AnagraficaAvvocati = guida.GetSoggettiAvvocati();
                foreach (Elemento Avvocato in AnagraficaAvvocati)
                {
                    List<Elemento> AvvParteRappresentate = Avvocato.getElementi("ParteRappresentata", true);
                    foreach (Elemento AvvParteRappresentata in AvvParteRappresentate)
                    {
                        Elemento parteRapp_ref = AvvParteRappresentata.getAttributo("Ref", true);
                        if (parteRapp_ref != null && !string.IsNullOrEmpty(parteRapp_ref.sValore) && parteRapp_ref.sValore.Equals(IdTokenParteRappresentata))
                        {
                            string AvvocatoAnagrafica = "";
                            Elemento AvvCognome = Avvocato.getElemento("Cognome", true);
                            Elemento AvvNome = Avvocato.getElemento("Nome", true);
                            AvvocatoAnagrafica = (AvvCognome != null && !string.IsNullOrWhiteSpace(AvvCognome.sValore)) ? AvvCognome.sValore : "";
                            if (AvvNome != null && !string.IsNullOrWhiteSpace(AvvNome.sValore))
                            {
                                AvvocatoAnagrafica += " " + AvvNome.sValore;
                            }
                            if (!string.IsNullOrWhiteSpace(AvvocatoAnagrafica))
                            {
                                /*Il formato sarà:
                            Cognome Nome dell'Avvocato:
                            Indirizzo 
                            Codice Fiscale:
                            */
                                AvvocatoAnagrafica = "Cognome e Nome dell’Avvocato:   " + AvvocatoAnagrafica;
                            }
                            if (!string.IsNullOrWhiteSpace(AvvocatoAnagrafica))
                            {
                                // Domicilio takes precedence; Indirizzo is used only when the
                                // domicile yields no text, and the label printed says which of the
                                // two it is.
                                string Indirizzo_o_domicilio = GetElementiIndirizzoOrDomicilio(Avvocato.getElemento("Domicilio", true));
                                if (!string.IsNullOrWhiteSpace(Indirizzo_o_domicilio))
                                {
                                    Indirizzo_o_domicilio = "Domicilio:   " + Indirizzo_o_domicilio;
                                }
                                else
                                {
                                    // Nel caso in cui non è specificato nessun Domicilio prendo il dato dall'indirizzo
                                    Indirizzo_o_domicilio = GetElementiIndirizzoOrDomicilio(Avvocato.getElemento("Indirizzo", true));
                                    if (!string.IsNullOrWhiteSpace(Indirizzo_o_domicilio))
                                    {
                                        Indirizzo_o_domicilio = "Indirizzo:   " + Indirizzo_o_domicilio;
                                    }
                                }
                                if (!string.IsNullOrWhiteSpace(Indirizzo_o_domicilio))
                                {
                                    AvvocatoAnagrafica += Environment.NewLine + Indirizzo_o_domicilio;
                                }
                            }
                            if (!string.IsNullOrWhiteSpace(AvvocatoAnagrafica))
                            {
                                Elemento AvvCodFisc = Avvocato.getElemento("CodiceFiscale", true);
                                if (AvvCodFisc != null && !string.IsNullOrWhiteSpace(AvvCodFisc.sValore))
                                {
                                    AvvocatoAnagrafica += Environment.NewLine + "Codice Fiscale:    " + AvvCodFisc.sValore;
                                }
                            }
                            AnagrafCompress.Add(AvvocatoAnagrafica);
                        }
                    }
                }
            }
            // Example: two matching lawyers give the first block, two line breaks, then the
            // second; Trim removes line breaks left at either end by an empty block.
            return String.Join(Environment.NewLine + Environment.NewLine, AnagrafCompress).Trim();
        }

        /// <summary>
        /// Formats an address element as street and civic number, then cap and locality joined by "
        /// - ", then the province in parentheses, skipping blank parts. Example: Via V, Civico 3,
        /// Cap C, Localita L, Provincia P give "V 3 - C - L (P)". An absent element or one not in
        /// state USATO gives an empty string, and the civic number is read only when a street
        /// exists.
        /// </summary>
        private string GetElementiIndirizzoOrDomicilio(Elemento IndirizzoOrDomicilio)
        {
            string IndirizzoOrDomicilioAnagrafica = "";
            if (IndirizzoOrDomicilio != null && IndirizzoOrDomicilio.nStato == Elemento.Stato.USATO)
            {
                Elemento Via = IndirizzoOrDomicilio.getElemento("Via", true);
                Elemento Cap = IndirizzoOrDomicilio.getElemento("Cap", true);
                Elemento Localita = IndirizzoOrDomicilio.getElemento("Localita", true);
                Elemento Provincia = IndirizzoOrDomicilio.getElemento("Provincia", true);
                if (Via != null && !string.IsNullOrWhiteSpace(Via.sValore))
                {
                    IndirizzoOrDomicilioAnagrafica += Via.sValore;
                    Elemento Civico = IndirizzoOrDomicilio.getElemento("Civico", true);
                    if (Civico != null && !string.IsNullOrWhiteSpace(Civico.sValore))
                    {
                        IndirizzoOrDomicilioAnagrafica += " " + Civico.sValore;
                    }
                }
                if (Cap != null && !string.IsNullOrWhiteSpace(Cap.sValore))
                {
                    IndirizzoOrDomicilioAnagrafica += (IndirizzoOrDomicilioAnagrafica.Length > 0 ? " - " : "") + Cap.sValore;
                }
                if (Localita != null && !string.IsNullOrWhiteSpace(Localita.sValore))
                {
                    IndirizzoOrDomicilioAnagrafica += (IndirizzoOrDomicilioAnagrafica.Length > 0 ? " - " : "") + Localita.sValore;
                }
                if (Provincia != null && !string.IsNullOrWhiteSpace(Provincia.sValore))
                {
                    // The province has no separator check, so an address made only of a province
                    // starts with a space, which the final Trim removes.
                    IndirizzoOrDomicilioAnagrafica += " (" + Provincia.sValore + ")";
                }
            }
            return IndirizzoOrDomicilioAnagrafica.Trim();
        }

        /// <summary>
        /// Renders the participant at 1-based position numeroParte and pastes it at the caret of
        /// _rtcNIR; importaDatiNIR calls it for positions 2 to 200 to list the parties after the
        /// first. Positions beyond the last participant return without inserting anything, so at
        /// most 200 participants of a kind reach the note.
        /// </summary>
        private void ImportaAltraParteNIR(TipoPersonaggio TipoParte, string basePath, string categoria, int numeroParte)
        {
            // Probing starts at [2] because numPart is incremented before the first query; the
            // result is the number of consecutive participants, but never less than 1. Example:
            // three participants probe 2, 3 and 4 and end at 3; one or none end at 1, so a call
            // with numeroParte 2 returns at once.
            int numPart = 1;
            bool fineIndici = false;
            int index, end;
            string path, iteratorPath;
            string CodiceFiscale = "", rootParti = "", personaggio = "";

            getRootPartiEPersonaggio(TipoParte, categoria, out rootParti, out personaggio);
            path = basePath + rootParti;
            path = path + "/*[local-name()='Partecipanti'][1]/*[local-name()='" + personaggio + "']";

            while (!fineIndici)
            {
                numPart++;
                it = xpnav.Select(path + "[" + numPart.ToString() + "]");
                it.MoveNext();
                if (it.Count == 0)
                {
                    fineIndici = true;
                    numPart--;
                }
            }

            // Non esiste il caso in cui venga richiesta un'altra parte che ha un indice più alto, di massimo 1 alla fine potrà essere uguale
            // ma non superiore di uno
            if (numeroParte > numPart) return;
            
            // Unlike importaAnagraficaNIR, these parties get no lawyer, third-party, beneficiary
            // or TSO block; only counterparties in the esecuzioni category get their dates.
            iteratorPath = path + "[" + numeroParte.ToString() + "]";
            this._RTCAnagrafica.rtbDoc.SelectionStart = 0;
            this._RTCAnagrafica.rtbDoc.LoadFile(Application.StartupPath + @"\template\AttoreNIR.rtf");
            index = this._RTCAnagrafica.rtbDoc.Text.IndexOf("[?");

            while (index != -1)
            {
                end = this._RTCAnagrafica.rtbDoc.Text.IndexOf("?]", index);
                this._RTCAnagrafica.rtbDoc.Select(index + 2, end - index - 2);
                this._RTCAnagrafica.rtbDoc.ScrollToCaret();
                it = xpnav.Select(iteratorPath + this._RTCAnagrafica.rtbDoc.SelectedText);
                this._RTCAnagrafica.rtbDoc.Select(index, end - index + 2);

                if (it.Count == 0)
                {
                    this._RTCAnagrafica.rtbDoc.SelectedText = "";
                    index = this._RTCAnagrafica.rtbDoc.Text.IndexOf("[?", index);
                }
                else
                {
                    it.MoveNext();
                    // Taken while the placeholder is still selected, as in importaAnagraficaNIR;
                    // only counterparties need it, for the notification-date lookup below.
                    if (TipoParte == TipoPersonaggio.Controparte && @"[?/*[local-name()='codiceFiscale']?]" == this._RTCAnagrafica.rtbDoc.SelectedText)
                    {
                        CodiceFiscale = it.Current.Value;
                    }
                    RiempiTemplate();
                    //riimposto l'index
                    index = this._RTCAnagrafica.rtbDoc.Text.IndexOf("[?", index + it.Current.Value.Length);
                }
            }
            // Cerco eventuali date di notifica del precentto e pignoramento
            if (TipoParte == TipoPersonaggio.Controparte && guida.documento.categoria.sNome == "Introduttivi-siecic-esecuzioni")
            {
                string DateString = getDataNotificaPrecettoEPignoramento(CodiceFiscale);
                AccodaTesto(this._RTCAnagrafica, DateString, FontStyle.Regular);
            }
            // Nothing is returned, so the caller does not advance its index; it rescans from the
            // AltreParti position, passing over these blocks, whose placeholders have all been
            // replaced.
            this._RTCAnagrafica.rtbDoc.SelectAll();
            this._rtcNIR.rtbDoc.SelectedRtf = this._RTCAnagrafica.rtbDoc.SelectedRtf;

            this._rtcNIR.rtbDoc.Select(this._rtcNIR.rtbDoc.SelectionStart, 0);
        }

        /// <summary>
        /// Replaces the selected placeholder in the scratch control with one XPath result, choosing
        /// prefix, suffix and separators by comparing the whole selected text, brackets included,
        /// with known keys. Callers must have selected the full placeholder and positioned it on
        /// the node. Keys must match the template text exactly, including the space between path
        /// steps. Returns true only for a non-blank domicile cap or locality.
        /// </summary>
        private bool RiempiTemplate(string tipoBene = "")
        {
            bool isNumAvalore = false;
            if ("[?/*[local-name()='ubicazione'] /*[local-name()='via']?]" == this._RTCAnagrafica.rtbDoc.SelectedText
                || "[?/*[local-name()='indirizzo'] /*[local-name()='via']?]" == this._RTCAnagrafica.rtbDoc.SelectedText)
            {
                // The "Indirizzo: " label is added only for goods, where tipoBene is set; party
                // addresses print the street alone.
                if (tipoBene != "")
                    this._RTCAnagrafica.rtbDoc.SelectedText = "Indirizzo: " + it.Current.Value;
                else
                    this._RTCAnagrafica.rtbDoc.SelectedText = it.Current.Value;
            }
            else if ("[?/*[local-name()='ubicazione'] /*[local-name()='civico']?]" == this._RTCAnagrafica.rtbDoc.SelectedText ||
                    "[?/*[local-name()='indirizzo'] /*[local-name()='civico']?]" == this._RTCAnagrafica.rtbDoc.SelectedText)
            {
                this._RTCAnagrafica.rtbDoc.SelectedText = it.Current.Value;
            }
            else if ("[?/*[local-name()='indirizzo'] /*[local-name()='cap']?]" == this._RTCAnagrafica.rtbDoc.SelectedText ||
                    "[?/*[local-name()='ubicazione'] /*[local-name()='cap']?]" == this._RTCAnagrafica.rtbDoc.SelectedText ||
                    "[?/*[local-name()='indirizzo'] /*[local-name()='localita']?]" == this._RTCAnagrafica.rtbDoc.SelectedText ||
                    "[?/*[local-name()='ubicazione'] /*[local-name()='localita']?]" == this._RTCAnagrafica.rtbDoc.SelectedText)
            {
                // Cap and locality of addresses and locations get a leading " - " so they continue
                // the line after the street and civic number.
                this._RTCAnagrafica.rtbDoc.SelectedText = " - " + it.Current.Value;
            }
            else if ("[?/*[local-name()='domicilio'] /*[local-name()='cap']?]" == this._RTCAnagrafica.rtbDoc.SelectedText ||
                    "[?/*[local-name()='domicilio'] /*[local-name()='localita']?]" == this._RTCAnagrafica.rtbDoc.SelectedText ||
                    "[?/*[local-name()='ubicazione'] /*[local-name()='localita']?]" == this._RTCAnagrafica.rtbDoc.SelectedText)
            {
                this._RTCAnagrafica.rtbDoc.SelectedText = " - " + it.Current.Value;
                if (!string.IsNullOrEmpty(it.Current.Value.Trim()))
                {
                    isNumAvalore = true;
                }
            }
            else if ("[?/*[local-name()='ubicazione'] /*[local-name()='nazione']?]" == this._RTCAnagrafica.rtbDoc.SelectedText ||
                    "[?/*[local-name()='indirizzo'] /*[local-name()='nazione']?]" == this._RTCAnagrafica.rtbDoc.SelectedText)
            {
                // The nation closes the address line with a line break.
                this._RTCAnagrafica.rtbDoc.SelectedText = " - " + it.Current.Value + Environment.NewLine;
            }
            else if ("[?/*[local-name()='indirizzo'] /*[local-name()='provincia']?]" == this._RTCAnagrafica.rtbDoc.SelectedText ||
                    "[?/*[local-name()='domicilio'] /*[local-name()='provincia']?]" == this._RTCAnagrafica.rtbDoc.SelectedText ||
                    "[?/*[local-name()='ubicazione'] /*[local-name()='provincia']?]" == this._RTCAnagrafica.rtbDoc.SelectedText)
            {
                // The province is wrapped in parentheses, so value P becomes " (P)" right after
                // the locality.
                this._RTCAnagrafica.rtbDoc.SelectedText = " (" + it.Current.Value + ")";
            }
            else if ("[?/*[local-name()='tipologia']?]" == this._RTCAnagrafica.rtbDoc.SelectedText && tipoBene != "")
            {
                // For goods the tipologia code is replaced by its description from
                // getTipologiaBene; for parties the same key reaches the last branch and the code
                // is printed as it is.
                this._RTCAnagrafica.rtbDoc.SelectedText = getTipologiaBene(it.Current, tipoBene);
            }
            else if ("[?/*[local-name()='datiCatastali'] /*[local-name()='sezione']?]" == this._RTCAnagrafica.rtbDoc.SelectedText)
            {
                // Cadastral fields build one sentence in the order the template places them: "Dati
                // catastali: sezione S, foglio F, particella P", and so on up to ", graffato G. ".
                // A node that matches nothing drops its whole fragment, comma included.
                this._RTCAnagrafica.rtbDoc.SelectedText = "Dati catastali: sezione " + it.Current.Value;
            }
            else if (@"[?/*[local-name()='datiCatastali'] /*[local-name()='foglio']?]" == this._RTCAnagrafica.rtbDoc.SelectedText)
            {
                this._RTCAnagrafica.rtbDoc.SelectedText = ", foglio " + it.Current.Value;
            }
            else if (@"[?/*[local-name()='datiCatastali'] /*[local-name()='particella']?]" == this._RTCAnagrafica.rtbDoc.SelectedText)
            {
                this._RTCAnagrafica.rtbDoc.SelectedText = ", particella " + it.Current.Value;
            }
            else if ("[?/*[local-name()='datiCatastali'] /*[local-name()='subparticella']?]" == this._RTCAnagrafica.rtbDoc.SelectedText)
            {
                this._RTCAnagrafica.rtbDoc.SelectedText = ", subparticella  " + it.Current.Value;
            }
            else if ("[?/*[local-name()='datiCatastali'] /*[local-name()='subalterno']?]" == this._RTCAnagrafica.rtbDoc.SelectedText)
            {
                this._RTCAnagrafica.rtbDoc.SelectedText = ", subalterno " + it.Current.Value;
            }
            else if ("[?/*[local-name()='datiCatastali'] /*[local-name()='subalterno2']?]" == this._RTCAnagrafica.rtbDoc.SelectedText)
            {
                this._RTCAnagrafica.rtbDoc.SelectedText = ", subalterno2 " + it.Current.Value;
            }
            else if ("[?/*[local-name()='datiCatastali'] /*[local-name()='graffato']?]" == this._RTCAnagrafica.rtbDoc.SelectedText)
            {
                this._RTCAnagrafica.rtbDoc.SelectedText = ", graffato " + it.Current.Value + ". ";
            }
            else if ("[?/*[local-name()='datiDenuncia'] /*[local-name()='tipologia']?]" == this._RTCAnagrafica.rtbDoc.SelectedText)
            {
                // The denuncia type is shown as its description followed by the code in
                // parentheses; for example P gives "Dati denuncia: Protocollo (P), ".
                this._RTCAnagrafica.rtbDoc.SelectedText = "Dati denuncia: " + getTipoDenuncia(it.Current.Value) + " (" + it.Current.Value + "), ";
            }
            else if ("[?/*[local-name()='datiDenuncia'] /*[local-name()='numero']?]" == this._RTCAnagrafica.rtbDoc.SelectedText)
            {
                this._RTCAnagrafica.rtbDoc.SelectedText = "numero " + it.Current.Value + ", ";
            }
            else if ("[?/*[local-name()='datiDenuncia'] /*[local-name()='anno']?]" == this._RTCAnagrafica.rtbDoc.SelectedText)
            {
                this._RTCAnagrafica.rtbDoc.SelectedText = "anno " + it.Current.Value + ", ";
            }
            else if ("[?/*[local-name()='datiDenuncia'] /*[local-name()='data']?]" == this._RTCAnagrafica.rtbDoc.SelectedText)
            {
                this._RTCAnagrafica.rtbDoc.SelectedText = "data " + it.Current.Value + ". ";
            }
            else if ("[?/*[local-name()='edificio']?]" == this._RTCAnagrafica.rtbDoc.SelectedText)
            {
                // Starts a new line for the urban cadastral details that scala, interno, piano and
                // vani continue; vani closes the sentence with a full stop and a line break.
                this._RTCAnagrafica.rtbDoc.SelectedText = Environment.NewLine + "Accatastamento urbano: edificio " + it.Current.Value + ", ";
            }
            else if ("[?/*[local-name()='scala']?]" == this._RTCAnagrafica.rtbDoc.SelectedText)
            {
                this._RTCAnagrafica.rtbDoc.SelectedText = "scala " + it.Current.Value + ", ";
            }
            else if ("[?/*[local-name()='interno']?]" == this._RTCAnagrafica.rtbDoc.SelectedText)
            {
                this._RTCAnagrafica.rtbDoc.SelectedText = "interno " + it.Current.Value + ", ";
            }
            else if ("[?/*[local-name()='piano']?]" == this._RTCAnagrafica.rtbDoc.SelectedText)
            {
                this._RTCAnagrafica.rtbDoc.SelectedText = "piano " + it.Current.Value + ", ";
            }
            else if ("[?/*[local-name()='vani']?]" == this._RTCAnagrafica.rtbDoc.SelectedText)
            {
                this._RTCAnagrafica.rtbDoc.SelectedText = "vani " + it.Current.Value + ". " + Environment.NewLine;
            }
            else if ("[?/*[local-name()='valorebene']?]" == this._RTCAnagrafica.rtbDoc.SelectedText)
            {
                this._RTCAnagrafica.rtbDoc.SelectedText = "TEST ";
            }
            else if ("[?/*[local-name()='classe']?]" == this._RTCAnagrafica.rtbDoc.SelectedText)
            {
                // After each assignment the selection collapses to the end of the inserted text,
                // so every += reads an empty selection and simply inserts more text after it.
                // Example: class code K with description D and a first attribute "false" gives "K
                // - D (non classato) ".
                this._RTCAnagrafica.rtbDoc.SelectedText = it.Current.Value + " - ";
                this._RTCAnagrafica.rtbDoc.SelectedText += getNomeClasse(it.Current);
                if (it.Current.HasAttributes)
                {
                    // MoveToFirstAttribute moves the shared navigator onto the attribute, so from
                    // here it.Current.Value is the attribute's value, also when the caller
                    // measures how far to advance its index.
                    it.Current.MoveToFirstAttribute();
                    if (it.Current.Value == "false")
                    {
                        this._RTCAnagrafica.rtbDoc.SelectedText += " (non classato) ";
                    }
                    else
                    {
                        this._RTCAnagrafica.rtbDoc.SelectedText += " (classato) ";
                    }
                }
            }
            else if ("[?/*[local-name()='AccatastamentiTerreni']?]" == this._RTCAnagrafica.rtbDoc.SelectedText)
            {
                // Land cadastre line: the element's value, a space, then the first attribute's
                // value when the element has attributes.
                this._RTCAnagrafica.rtbDoc.SelectedText = Environment.NewLine + "Accatastamento terreni: " + it.Current.Value + " ";
                if (it.Current.HasAttributes)
                {
                    it.Current.MoveToFirstAttribute();
                    this._RTCAnagrafica.rtbDoc.SelectedText += it.Current.Value;
                }
            }
            else if ("[?/*[local-name()='quantita']?]" == this._RTCAnagrafica.rtbDoc.SelectedText)
            {
                // Unit codes MT, KG, LT and UN become words, and any other code leaves the
                // quantity without a unit. Example: value 3 with first attribute KG gives
                // "Quantità: 3 chilogrammi" on its own line.
                string quant = "Quantità: " + it.Current.Value;
                if (it.Current.HasAttributes)
                {
                    it.Current.MoveToFirstAttribute();
                    switch (it.Current.Value)
                    {
                        case "MT":
                            quant += " metri";
                            break;
                        case "KG":
                            quant += " chilogrammi";
                            break;
                        case "LT":
                            quant += " litri";
                            break;
                        case "UN":
                            quant += " unità";
                            break;
                    }
                }
                this._RTCAnagrafica.rtbDoc.SelectedText = Environment.NewLine + quant + " " + Environment.NewLine;
            }
            else if ("[?/*[local-name()='riferimento']?]" == this._RTCAnagrafica.rtbDoc.SelectedText)
            {
                this._RTCAnagrafica.rtbDoc.SelectedText = Environment.NewLine + "Riferimento " + it.Current.Value + ". ";
            }
            else if ("[?/*[local-name()='riferimentoInventario']?]" == this._RTCAnagrafica.rtbDoc.SelectedText)
            {
                this._RTCAnagrafica.rtbDoc.SelectedText = "Riferimento inventario: " + it.Current.Value + ". ";
            }
            else if ("[?/*[local-name()='dataInventario']?]" == this._RTCAnagrafica.rtbDoc.SelectedText)
            {
                // Parsed with Convert.ToDateTime under the current culture and reprinted in
                // FormatoData.
                this._RTCAnagrafica.rtbDoc.SelectedText = "Data inventario: " + Convert.ToDateTime(it.Current.Value).ToString(FormatoData);
            }
            else if (this._RTCAnagrafica.rtbDoc.SelectedText == "[?/@naturaGiuridica?]")
            {
                // Legal nature is printed as code, " - " and description; an empty value or a code
                // unknown to NaturaGiuridica.GetBySigla removes the placeholder.
                if(string.IsNullOrEmpty(it.Current.Value))
                {
                    this._RTCAnagrafica.rtbDoc.SelectedText = "";
                }
                else
                {
                    NaturaGiuridica NatGiur = NaturaGiuridica.GetBySigla(it.Current.Value);
                    this._RTCAnagrafica.rtbDoc.SelectedText = (NatGiur != null) ? it.Current.Value + " - " + NatGiur.Descrizione : "";
                }
            }
            else if (this._RTCAnagrafica.rtbDoc.SelectedText == "[?/*[local-name()='datoTavolare']?]")
            {
                // Land-register data come from the document model through getElementoRec, not from
                // the current XPath node. Comune ends with a line break, and the optional fields
                // skip empty values and are joined by ", ". Example: comune A, partitaTavolare 7
                // and corpoTavolare 2 give "Comune: A", then a new line with "Partita tavolare: 7,
                // corpo tavolare: 2".
                string datotavolare = "";
                Elemento tavolari = this.guida.documento.radice.getElementoRec("datoTavolare", false, false);
                foreach (Elemento data in tavolari._lista)
                {
                    switch (data.sNome)
                    {
                        case "comune":
                            datotavolare += "Comune: " + data.sValore + Environment.NewLine;
                            break;
                        case "partitaTavolare":
                            datotavolare += "Partita tavolare: " + data.sValore;
                            break;
                        case "corpoTavolare":
                            if (string.IsNullOrEmpty(data.sValore))
                                continue;
                            datotavolare += (datotavolare.Length == 0 ? "" : ", ") + "corpo tavolare: " + data.sValore;
                            break;
                        case "particellaCatastale":
                            if (string.IsNullOrEmpty(data.sValore))
                                continue;
                            datotavolare += (datotavolare.Length == 0 ? "" : ", ") + "particella catastale: " + data.sValore;
                            break;
                        case "subalterno":
                            if (string.IsNullOrEmpty(data.sValore))
                                continue;
                            datotavolare += (datotavolare.Length == 0 ? "" : ", ") + "subalterno: " + data.sValore;
                            break;
                        case "particellaFondiaria":
                            if (string.IsNullOrEmpty(data.sValore))
                                continue;
                            datotavolare += (datotavolare.Length == 0 ? "" : ", ") + "particella fondiaria: " + data.sValore;
                            break;
                        case "particellaEdilizia":
                            if (string.IsNullOrEmpty(data.sValore))
                                continue;
                            datotavolare += (datotavolare.Length == 0 ? "" : ", ") + "particella edilizia: " + data.sValore;
                            break;
                        case "particelleMateriali":
                            if (string.IsNullOrEmpty(data.sValore))
                                continue;
                            datotavolare += (datotavolare.Length == 0 ? "" : ", ") + "particelle materiali: " + data.sValore;
                            break;
                    }
                }
                // The placeholder is still selected here, so the first AccodaTesto replaces it
                // with the bold heading and the second inserts the data right after it.
                this.AccodaTesto(this._RTCAnagrafica, Environment.NewLine + "Dati tavolare" + Environment.NewLine, FontStyle.Bold);
                this.AccodaTesto(this._RTCAnagrafica, datotavolare, FontStyle.Regular);
            }
            else
            {
                // Any other key prints the node value unchanged.
                this._RTCAnagrafica.rtbDoc.SelectedText = it.Current.Value;
            }

            return isNumAvalore;
        }

        /// <summary>
        /// Inserts text at the control's current selection, replacing any selected text, in the
        /// given style. Font family and size are copied from the selection font of _RTCAnagrafica
        /// whatever control is passed, so only the style is chosen by the caller.
        /// </summary>
        private void AccodaTesto(RichTextControl RichTextCtrl, string StringaDaAccodare, FontStyle StileDaImpostare = FontStyle.Regular)
        {
            RichTextCtrl.rtbDoc.SelectionFont = new Font(this._RTCAnagrafica.rtbDoc.SelectionFont.FontFamily, this._RTCAnagrafica.rtbDoc.SelectionFont.SizeInPoints, StileDaImpostare);
            RichTextCtrl.rtbDoc.SelectedText = StringaDaAccodare;
        }

        /// <summary>
        /// Debtor header for getDirittiBeneImmobile. Only when the DatiDebitore element carries a
        /// codiceFiscale attribute, the text holds the "Diritti sul bene immobile" heading, the
        /// legal nature and name of the ControParte with the same codice fiscale, and that codice
        /// fiscale; otherwise it is empty.
        /// </summary>
        private string getDatiDebitore(Elemento Debitore)
        {
            string datidebitore = "";
            if (Debitore != null)
            {
                Elemento CF = Debitore.getAttributo("codiceFiscale", false);
                if (CF != null)
                {
                    datidebitore += "\nDiritti sul bene immobile\n";
                    datidebitore += "Dati del debitore: " + Environment.NewLine;

                    Elemento Anagrafica = this.guida.documento.radice.getElementoRec("AnagraficaProcedimento", false, false);
                    if (Anagrafica != null)
                    {
                        Elemento Partecipanti = Anagrafica.getElementoRec("Partecipanti", false, false);
                        if (Partecipanti != null)
                        {
                            // The first counterparty whose codice fiscale is exactly equal is
                            // used; a missing or empty denominazione skips the name line, but the
                            // codice fiscale line below is still written.
                            foreach (Elemento ControParte in Partecipanti.getElementi("ControParte", true))
                            {
                                Elemento ControParteCF = ControParte.getElemento("codiceFiscale", false);
                                if (ControParteCF != null && ControParteCF.sValore == CF.sValore)
                                {
                                    // Essendoci anche soggetti impresa, probabile che la controparte non abbia la natura giuridica
                                    Elemento ControParteNatGiuric = ControParte.getAttributo("naturaGiuridica", false);
                                    if (ControParteNatGiuric != null && !string.IsNullOrEmpty(ControParteNatGiuric.sValore))
                                    {
                                        datidebitore += "Natura giuridica: " + ControParteNatGiuric.sValore + " - " + NaturaGiuridica.GetBySigla(ControParteNatGiuric.sValore).Descrizione + Environment.NewLine;
                                    }

                                    Elemento ControParteDenominazione = ControParte.getElemento("denominazione", false);
                                    if (ControParteDenominazione == null || string.IsNullOrEmpty(ControParteDenominazione.sValore))
                                        break;
                                    datidebitore += "Cognome Nome o Denominazione: " + ControParteDenominazione.sValore;
                                    Elemento ControParteNome = ControParte.getElemento("nome", false);
                                    if (ControParteNome != null && !string.IsNullOrEmpty(ControParteNome.sValore))
                                    {
                                        datidebitore += " " + ControParteNome.sValore;
                                    }
                                    datidebitore += Environment.NewLine;
                                    break;
                                }
                            }
                        }
                    }
                    // The codice fiscale closes the header whether or not a matching counterparty
                    // was found.
                    datidebitore += "Codice Fiscale: " + CF.sValore + Environment.NewLine;
                }
            }
            return datidebitore;
        }

        /// <summary>
        /// Collects, for every DatiDebitore under EstensioneAnagrafica, each benePignorato whose
        /// refBene attribute equals ref_bene. Each match gives the debtor header, "Unità
        /// negoziale", the real-rights description and any used quota, stato and stima attributes,
        /// followed by a line break. No match gives an empty string.
        /// </summary>
        private string getDirittiBeneImmobile(string id_ref)
        {
            string diritti = "";

            Elemento estensioneAnagrafica = this.guida.documento.radice.getElemento("EstensioneAnagrafica", false);
            if (estensioneAnagrafica != null)
            {
                List<Elemento> Lista = estensioneAnagrafica.getElementi("DatiDebitore", true);
                if (Lista != null)
                {
                    foreach (Elemento datodebitor in Lista)
                    {
                        if (datodebitor != null)
                        {                            
                            foreach (Elemento benepignorato in datodebitor._lista)
                            {
                                // Only children named benePignorato are considered, and ref_bene
                                // must already hold the ID of the good being rendered.
                                if (benepignorato.sNome == "benePignorato" && benepignorato.getAttributo("refBene", false).sValore == this.ref_bene)
                                {
                                    string testo = "";
                                    string sezione = "";
                                    testo += "Unità negoziale: " + this.numBeni;
                                    sezione += getDatiDebitore(datodebitor);

                                    Elemento dirReal = benepignorato.getElemento("dirittiReali", false);
                                    // Rights are printed only when dirittiReali has a value; its
                                    // attributes then count only when non-empty and in state
                                    // USATO.
                                    if (dirReal != null && !string.IsNullOrEmpty(dirReal.sValore))
                                    {
                                        testo += Environment.NewLine + "Diritti reali: " + getDescrizioneFromElemento(dirReal);
                                        foreach (Elemento attr in dirReal.attributi)
                                        {
                                            if (!string.IsNullOrEmpty(attr.sValore) && attr.nStato == Elemento.Stato.USATO)
                                            {
                                                switch (attr.sNome)
                                                {
                                                    case "quota":
                                                        // The quota is parsed with the current culture after
                                                        // turning "." into ",", then scaled to hundredths.
                                                        // Example: "0.5" becomes "0,5", which under a
                                                        // culture with comma decimals is 0.5, printed as
                                                        // "Quota: 50 su 100".
                                                        testo += Environment.NewLine + "Quota: " + (Convert.ToDouble(attr.sValore.Replace(".", ",")) * 100) + " su 100";
                                                        break;
                                                    case "stato":
                                                        // Only the three known stato codes print a line; any
                                                        // other value adds nothing.
                                                        switch (attr.sValore)
                                                        {
                                                            case "Inventariato":
                                                                testo += Environment.NewLine + "Stato: inventariato";
                                                                break;
                                                            case "InventariatoTerzo":
                                                                testo += Environment.NewLine + "Stato: inventariato terzo";
                                                                break;
                                                            case "NonRinvenuto":
                                                                testo += Environment.NewLine + "Stato: non rinvenuto";
                                                                break;
                                                        }
                                                        break;
                                                    case "stima":
                                                        // The estimate goes through
                                                        // Comuni.formattaStringaEuro and is followed by the
                                                        // euro sign.
                                                        testo += Environment.NewLine + "Stima: " + Comuni.formattaStringaEuro(attr.sValore) + " €";
                                                        break;
                                                }
                                            }
                                        }
                                    }
                                    diritti += sezione + testo + Environment.NewLine;
                                }
                            }
                        }
                    }
                }
            }
            return diritti;
        }

        /// <summary>
        /// Turns an element's coded value into its description: lista is read as string[] pairs of
        /// code and description, and the first pair whose code equals sValore wins. Example: pairs
        /// {X, Alfa} and {Y, Beta} with sValore Y give Beta; no match gives an empty string.
        /// </summary>
        private string getDescrizioneFromElemento(Elemento elemento)
        {
            string descr = "";
            foreach (string[] valoriLista in elemento.lista)
            {
                if (valoriLista[0] == elemento.sValore)
                {
                    descr = valoriLista[1];
                    break;
                }
            }
            return descr;
        }
        /// <summary>
        /// Appearance date for the DataComparizione placeholders, never given in the esecuzioni
        /// category. An attribute named Datacitazione is tried first, then an element
        /// dataCitazione; the value is reprinted in FormatoData, or empty when absent or blank.
        /// </summary>
        private string getDataCitazione()
        {
            if (this.guida.documento.categoria.sNome != "Introduttivi-siecic-esecuzioni")
            {
                Elemento C_DataCitazione = this.guida.documento.radice.getAttributoRec("Datacitazione", true, true);
                if (C_DataCitazione == null)
                {
                    C_DataCitazione = this.guida.documento.radice.getElementoRec("dataCitazione", true, true);
                }
                if (C_DataCitazione != null && !string.IsNullOrWhiteSpace(C_DataCitazione.sValore))
                {
                    return Convert.ToDateTime(C_DataCitazione.sValore).ToString(FormatoData);
                }
            }
            return "";
        }

        /// <summary>
        /// Extra case references for [?DatiVari?], chosen by DocumentName within the Introduttivi
        /// category: appeals, resumptions, the opposition documents and Ricorso each read their own
        /// numero/anno pairs, and other documents give an empty string. A pair is written only when
        /// both parts are not blank. Example: an appeal with fascicolo 15/A and sentenza 7/B gives
        /// two lines, the second ending with the court name and its preposition.
        /// </summary>
        private string getDatiVariFascicolo(Elemento radice)
        {
            string dati_vari = "";
            if (radice.DocumentName == "CitazioneAppello" && radice.CategoriaAtto == "Introduttivi")
            {
                Elemento DatAppello = radice.getElemento("DatiAppello", false);
                if (DatAppello != null)
                {
                    Elemento Fascicolo = DatAppello.getElemento("Fascicolo", false);
                    if (Fascicolo != null)
                    {
                        Elemento NumeroFascicolo = Fascicolo.getElemento("numero", false);
                        Elemento AnnoFascicolo = Fascicolo.getElemento("anno", false);
                        if (NumeroFascicolo != null && AnnoFascicolo != null && !string.IsNullOrWhiteSpace(NumeroFascicolo.sValore) && !string.IsNullOrWhiteSpace(AnnoFascicolo.sValore))
                        {
                            dati_vari += "N.R.G. Procedimento 1° grado: " + NumeroFascicolo.sValore + "/" + AnnoFascicolo.sValore;
                        }
                    }
                    Elemento Provvedimento = DatAppello.getElemento("Provvedimento", false);
                    if (Provvedimento != null)
                    {
                        Elemento NumeroSentenza = Provvedimento.getElemento("numero", false);
                        Elemento AnnoSentenza = Provvedimento.getElemento("anno", false);
                        if (NumeroSentenza != null && AnnoSentenza != null && !string.IsNullOrWhiteSpace(NumeroSentenza.sValore) && !string.IsNullOrWhiteSpace(AnnoSentenza.sValore))
                        {
                            dati_vari += (dati_vari.Length > 0 ? Environment.NewLine : "") + "Sentenza appellata: " + NumeroSentenza.sValore + "/" + AnnoSentenza.sValore;
                            Elemento UfficioSentenza = Provvedimento.getAttributo("ufficio", false);
                            if (UfficioSentenza != null && !string.IsNullOrWhiteSpace(UfficioSentenza.sValore))
                            {
                                // The ufficio attribute is a code resolved by
                                // UfficioGiudiziario.getFromCertificato; an unresolved code adds
                                // nothing to the line.
                                Utilities.Codifica.UfficioGiudiziario ufficioGiudiziario = Utilities.Codifica.UfficioGiudiziario.getFromCertificato(UfficioSentenza.sValore);
                                if (ufficioGiudiziario != null)
                                {
                                    dati_vari += AppendPrefixUfficio(ufficioGiudiziario.Nome);
                                }
                            }
                        }
                    }
                }
            }
            else if (radice.DocumentName == "CitazioneInRiassunzione" && radice.CategoriaAtto == "Introduttivi")
            {
                Elemento DatProcedimento = radice.getElemento("DatiProcedimento", false);
                if (DatProcedimento != null)
                {
                    Elemento NumRicorso = DatProcedimento.getElemento("numeroRicorso", false);
                    if (NumRicorso != null)
                    {
                        Elemento NumeroRicorso = NumRicorso.getElemento("numero", false);
                        Elemento AnnoRicorso = NumRicorso.getElemento("anno", false);
                        if (NumeroRicorso != null && AnnoRicorso != null && !string.IsNullOrWhiteSpace(NumeroRicorso.sValore) && !string.IsNullOrWhiteSpace(AnnoRicorso.sValore))
                        {
                            dati_vari += "N.R.G.: " + NumeroRicorso.sValore + "/" + AnnoRicorso.sValore;
                            // The provision date goes on the same line as the number, separated by
                            // spaces, and only after a complete number/year pair.
                            Elemento DataProvvedimento = DatProcedimento.getElemento("dataProvvedimento", false);
                            if (DataProvvedimento != null && !string.IsNullOrWhiteSpace(DataProvvedimento.sValore))
                            {
                                DateTime dt = Convert.ToDateTime(DataProvvedimento.sValore);
                                dati_vari += "      Data provvedimento: " + dt.ToString(FormatoData);
                            }
                        }
                    }
                }
            }
            else if ((radice.DocumentName == "OpposizioneDecretoIngiuntivo" || radice.DocumentName == "OpposizioneLocazioni" || radice.DocumentName == "RicorsoOpposizioneDecretoIngiuntivo") && radice.CategoriaAtto == "Introduttivi")
            {
                Elemento DatiDecreto = radice.getElemento("DatiDecreto", false);
                if (DatiDecreto != null)
                {
                    Elemento DatiIscrizioneRuolo = DatiDecreto.getElemento("causa", false);
                    if (DatiIscrizioneRuolo != null)
                    {
                        Elemento NumeroRicorso = DatiIscrizioneRuolo.getElemento("numero", false);
                        Elemento AnnoRicorso = DatiIscrizioneRuolo.getElemento("anno", false);
                        if (NumeroRicorso != null && AnnoRicorso != null && !string.IsNullOrWhiteSpace(NumeroRicorso.sValore) && !string.IsNullOrWhiteSpace(AnnoRicorso.sValore))
                        {
                            dati_vari += "N.R. Ricorso: " + NumeroRicorso.sValore + "/" + AnnoRicorso.sValore;
                        }
                    }
                    Elemento NumOAnnoCausa = DatiDecreto.getElemento("decreto", false);
                    if (NumOAnnoCausa != null)
                    {
                        Elemento NumeroDecreto = NumOAnnoCausa.getElemento("numero", false);
                        Elemento AnnoDecreto = NumOAnnoCausa.getElemento("anno", false);
                        if (NumeroDecreto != null && AnnoDecreto != null && !string.IsNullOrWhiteSpace(NumeroDecreto.sValore) && !string.IsNullOrWhiteSpace(AnnoDecreto.sValore))
                        {
                            dati_vari += (dati_vari.Length > 0 ? Environment.NewLine : "") + "N.R. Decreto: " + NumeroDecreto.sValore + "/" + AnnoDecreto.sValore;
                            Elemento UfficioDecre = NumOAnnoCausa.getAttributo("ufficio", false);
                            if (UfficioDecre != null && !string.IsNullOrWhiteSpace(UfficioDecre.sValore))
                            {
                                Utilities.Codifica.UfficioGiudiziario ufficioGiudiziario = Utilities.Codifica.UfficioGiudiziario.getFromCertificato(UfficioDecre.sValore);
                                if (ufficioGiudiziario != null)
                                {
                                    dati_vari += AppendPrefixUfficio(ufficioGiudiziario.Nome);
                                }
                            }
                            // The decree date is read from DatiDecreto, not from its decreto
                            // child, and printed only after a complete decree number.
                            Elemento DataDecreto = DatiDecreto.getElemento("data", false);
                            if (DataDecreto != null && !string.IsNullOrWhiteSpace(DataDecreto.sValore))
                            {
                                DateTime dt = Convert.ToDateTime(DataDecreto.sValore);
                                dati_vari += "      Data: " + dt.ToString(FormatoData);
                            }
                        }
                    }
                }
            }
            else if (radice.DocumentName == "Ricorso" && radice.CategoriaAtto == "Introduttivi")
            {
                Elemento DataSentenza = radice.getElemento("RiferimentoMerito", false);
                if (DataSentenza != null)
                {
                    Elemento Numero = DataSentenza.getElemento("numero", false);
                    Elemento Anno = DataSentenza.getElemento("anno", false);
                    if (Numero != null && Anno != null && !string.IsNullOrWhiteSpace(Numero.sValore) && !string.IsNullOrWhiteSpace(Anno.sValore))
                    {
                        dati_vari += "N.R.G.: " + Numero.sValore + "/" + Anno.sValore;
                        Elemento UfficioGiudiziario = DataSentenza.getAttributo("ufficio", false);
                        if (UfficioGiudiziario != null && !string.IsNullOrWhiteSpace(UfficioGiudiziario.sValore))
                        {
                            Utilities.Codifica.UfficioGiudiziario ufficioGiudiziario = Utilities.Codifica.UfficioGiudiziario.getFromCertificato(UfficioGiudiziario.sValore);
                            if (ufficioGiudiziario != null)
                            {
                                dati_vari += AppendPrefixUfficio(ufficioGiudiziario.Nome);
                            }
                        }
                    }
                }
            }
            return dati_vari;
        }

        /// <summary>
        /// Puts " della " before office names starting with "corte" in any letter case and " del "
        /// before any other name; a blank name gives an empty string. Example: "Tribunale di T"
        /// becomes " del Tribunale di T".
        /// </summary>
        private string AppendPrefixUfficio(string Nomeufficio)
        {
            if (string.IsNullOrWhiteSpace(Nomeufficio))
            {
                return "";
            }
            string NomePreposizione = Nomeufficio.StartsWith("corte", StringComparison.OrdinalIgnoreCase) ? " della " : " del ";
            return NomePreposizione + Nomeufficio;
        }

        /// <summary>
        /// Maps the denuncia type codes P, S and V to their words; any other code, lowercase ones
        /// included, maps to an empty string.
        /// </summary>
        private string getTipoDenuncia(string codTipo)
        {
            string tipo = "";
            if (codTipo == "P")
            {
                tipo = "Protocollo";
            }
            else if (codTipo == "S")
            {
                tipo = "Scheda";
            }
            else if (codTipo == "V")
            {
                tipo = "Variazione";
            }
            return tipo;
        }

        /// <summary>
        /// Describes a class code using the first beneImmobile in the document model, or the first
        /// beneImmobileTavolare when there is none: its first child named classe holds
        /// code/description pairs, and the pair whose code equals the navigator's value wins. Only
        /// that first classe child is searched, and no match gives an empty string.
        /// </summary>
        private string getNomeClasse(XPathNavigator iterator)
        {
            string classe = "";
            Elemento beneImmobile = this.guida.documento.radice.getElementoRec("beneImmobile", false, false);
            if (beneImmobile == null)
            {
                beneImmobile = this.guida.documento.radice.getElementoRec("beneImmobileTavolare", false, false);
            }
            if (beneImmobile != null)
            {
                foreach (Elemento classeList in beneImmobile._lista)
                {
                    if (classeList.sNome == "classe")
                    {
                        foreach (string[] classi in classeList.lista)
                        {
                            if (classi[0] == iterator.Value)
                            {
                                classe = classi[1];
                                break;
                            }
                        }
                        break;
                    }
                }
            }
            return classe;
        }

        /// <summary>
        /// Same lookup as getNomeClasse for the tipologia child, with the good element picked by
        /// tipoBene: beneImmobile or beneImmobileTavolare for immovables, beneMobile for movables,
        /// none for any other value.
        /// </summary>
        private string getTipologiaBene(XPathNavigator iterator, string tipoBene)
        {
            Elemento elemento = null;
            string tipologia = "";
            if (tipoBene == mod8RuoloEI)
            {
                elemento = this.guida.documento.radice.getElementoRec("beneImmobile", false, false);
                if (elemento == null)
                {
                    elemento = this.guida.documento.radice.getElementoRec("beneImmobileTavolare", false, false);
                }
            }
            else if (tipoBene == mod8RuoloEC)
            {
                elemento = this.guida.documento.radice.getElementoRec("beneMobile", false, false);
            }
            if (elemento != null)
            {
                foreach (Elemento tipolog in elemento._lista)
                {
                    if (tipolog.sNome == "tipologia")
                    {
                        foreach (string[] tipi in tipolog.lista)
                        {
                            if (tipi[0] == iterator.Value)
                            {
                                tipologia = tipi[1];
                                break;
                            }
                        }
                        break;
                    }
                }
            }
            return tipologia;
        }

        /// <summary>
        /// Returns the first participant's denominazione, followed by a space and the nome when a
        /// nome node exists; empty when there is no denominazione node.
        /// </summary>
        private string nomeParte(TipoPersonaggio TipoParte, string basePath, string categoria)
        {
            string parte = "";
            string rootParti = "", personaggio = "";

            getRootPartiEPersonaggio(TipoParte, categoria, out rootParti, out personaggio);
            parte = basePath + rootParti;
            parte = parte + "/*[local-name()='Partecipanti'][1]/*[local-name()='" + personaggio + "'][1]";
            it = xpnav.Select(parte + "/*[local-name()='denominazione']");
            if (it.Count == 0)//se il nodo è nullo non esiste
            {
                return "";
            }
            it.MoveNext();
            string valoreTemp = it.Current.Value;
            it = xpnav.Select(parte + "/*[local-name()='nome']");
            it.MoveNext();
            if (it.Count > 0)
            {
                valoreTemp = valoreTemp + " " + it.Current.Value;
            }
            return valoreTemp;
        }

        /// <summary>
        /// Returns the category's element name for the party kind, which the template prints as the
        /// role heading; a kind with no entry gives an empty string.
        /// </summary>
        private string trovaRuoloParte(TipoPersonaggio TipoParte, string categoria)
        {
            switch (TipoParte)
            {
                case TipoPersonaggio.Parte:
                    return PercorsiXPathPerCategoria.parte;
                case TipoPersonaggio.Controparte:
                    return PercorsiXPathPerCategoria.controParte;
                case TipoPersonaggio.Altro:
                    return PercorsiXPathPerCategoria.altro;
            }
            return "";
        }

        /// <summary>
        /// Exactly one Importo node gives the amount line; none or several mark the act as exempt
        /// through EsenteContributoUnificato, which the RicevutaTelematica case reads later.
        /// </summary>
        private string getImportoContributoUnificato(string basePath)
        {
            string path = basePath + "/*[local-name()='ContributoUnificato'][1]/*[local-name()='Importo']";
            it = xpnav.Select(path);
            it.MoveNext();
            if (it.Count == 1 && it.Current.Value != null)
            {
                return "Importo del contributo unificato:  € " + it.Current.Value;
            }
            else
            {
                EsenteContributoUnificato = true;
                return "Esente contributo unificato";
            }
        }

        /// <summary>
        /// Only in the esecuzioni category and only when an ImportoPrecetto element exists; a blank
        /// amount still prints the label with nothing after it.
        /// </summary>
        private string getImportoPrecetto(string basePath)
        {
            if (guida.documento.categoria.sNome == "Introduttivi-siecic-esecuzioni")
            {
                Elemento Importo = guida.documento.radice.getElementoRec("ImportoPrecetto", false, false);
                if (Importo != null)
                {
                    string SImportoPrecetto = string.IsNullOrEmpty(Importo.sValore) ? "" : "€ " + Comuni.formattaStringaEuro(Importo.sValore);
                    return "Importo del precetto: " + SImportoPrecetto;
                }
            }
            return "";
        }
        
        /// <summary>
        /// Exactly one ValoreCausa node is required. A value that parses as zero under the current
        /// culture means an indeterminate value, and any other text, parseable or not, is printed
        /// as it is. Example: "0" gives "Indeterminato", "1500" gives "€ 1500", and no node gives
        /// "non specificato".
        /// </summary>
        private string getValoreControversia(string basePath)
        {
            string path = basePath + "/*[local-name()='ValoreCausa']";
            it = xpnav.Select(path);
            it.MoveNext();
            if (it.Count == 1 && it.Current.Value != null)
            {
                double valore = 99.99;
                bool isDouble = double.TryParse(it.Current.Value, out valore);
                if (isDouble && valore == 0)
                {
                    return "Valore della controversia: Indeterminato";
                }
                return "Valore della controversia:  € " + it.Current.Value;
            }
            return "Valore della controversia: non specificato";
        }

        private Elemento GetOggettoAtto()
        {
            return this.guida.documento.radice.getElementoRec("Oggetto", false, false);
        }

        /// <summary>
        /// Prints "A debito" only when the Importo's debito attribute is exactly the string "true".
        /// </summary>
        private string getDebito(string basePath)
        {
            string path = basePath + "/*[local-name()='ContributoUnificato'][1]/*[local-name()='Importo']/@debito";
            it = xpnav.Select(path);
            it.MoveNext();
            if (it.Count == 1 && it.Current.Value == "true")
            {
                return "A debito";
            }
            else
            {
                return "";
            }
        }

        /// <summary>
        /// Looks for a telematic payment receipt in the attachments folder through
        /// Comuni.esisteRicevutaTelematica; no receipt gives an empty string.
        /// </summary>
        private string getRicevutaTelematica()
        {
            if (Comuni.esisteRicevutaTelematica(guida._pathCartellaAllegatiPCT))
            {
                return "Versato telematicamente";
            }
            else
            {
                return "";
            }
        }

        /// <summary>
        /// When an EstremiPagamento block exists, the date comes from the first source present, in
        /// order: the first LottoMatica Marca, then BollettinoPostale, then ModelloF23. Values are
        /// read with ValueAsDateTime, so they must use XML date formats. No date gives an empty
        /// string without label.
        /// </summary>
        private string getDataPagamentoCU(string basePath)
        {
            string xPath = basePath + "/*[local-name()='ContributoUnificato'][1]/*[local-name()='EstremiPagamento']";
            string dataPagamento = "";
            it = xpnav.Select(xPath);
            it.MoveNext();
            if (it.Count != 0)
            {
                it = xpnav.Select(xPath + "/*[local-name()='LottoMatica']/*[local-name()='Marca'][1]/@data");
                it.MoveNext();
                if (it.Count != 0)
                {
                    dataPagamento = it.Current.ValueAsDateTime.ToString(FormatoData);
                }
                else
                {
                    it = xpnav.Select(xPath + "/*[local-name()='BollettinoPostale']/@data");
                    it.MoveNext();
                    if (it.Count != 0)
                    {
                        dataPagamento = it.Current.ValueAsDateTime.ToString(FormatoData);
                    }
                    else
                    {
                        it = xpnav.Select(xPath + "/*[local-name()='ModelloF23']/@data");
                        it.MoveNext();
                        if (it.Count != 0)
                        {
                            dataPagamento = it.Current.ValueAsDateTime.ToString(FormatoData);
                        }
                    }
                }
            }
            if (string.IsNullOrEmpty(dataPagamento))
            {
                return dataPagamento;
            }
            return "Data di pagamento: " + dataPagamento;
        }

        /// <summary>
        /// Lists the notification dates of each DatiDebitore whose codiceFiscale attribute equals
        /// CF: a precetto line for dataNotificaPrecetto and a pignoramento line for
        /// dataPignoramento, each starting with a line break and in FormatoData. Every matching
        /// debtor contributes, in the order of its children.
        /// </summary>
        private string getDataNotificaPrecettoEPignoramento(string CF)
        {
            string rtn = "";

            Elemento estensioneAnagrafica = this.guida.documento.radice.getElemento("EstensioneAnagrafica", false);
            if (estensioneAnagrafica != null)
            {
                List<Elemento> Lista = estensioneAnagrafica.getElementi("DatiDebitore", true);
                if (Lista != null)
                {
                    foreach (Elemento esecutato in Lista)
                    {
                        if (esecutato != null)
                        {
                            Elemento esecutatoCF = esecutato.getAttributo("codiceFiscale", false);
                            if (esecutatoCF != null && esecutatoCF.sValore == CF)
                            {
                                foreach (Elemento datoEsecutato in esecutato._lista)
                                {
                                    if (!string.IsNullOrWhiteSpace(datoEsecutato.sValore))
                                    {
                                        if (datoEsecutato.sNome == "dataNotificaPrecetto")
                                        {
                                            rtn += Environment.NewLine + DataPrecetto + Convert.ToDateTime(datoEsecutato.sValore).ToString(FormatoData);
                                        }
                                        else if (datoEsecutato.sNome == "dataPignoramento")
                                        {
                                            rtn += Environment.NewLine + DataPignoramento + Convert.ToDateTime(datoEsecutato.sValore).ToString(FormatoData);
                                        }
                                    }
                                }    
                            }
                        }
                    }
                }
            }
            return rtn;
        }

		  /// <summary>
		  /// Scans _rtcNIR from start to end for [?key?] placeholders and replaces each: keys named
		  /// in the switch get computed text, any other key is an XPath evaluated under the XML
		  /// root. After each replacement the scan resumes past the inserted text, so inserted
		  /// values are not scanned again.
		  /// </summary>
		  private void importaDatiNIR(TipoNIR TipologiaNir)
        {
            string categoria = this.guida.documento.categoria.sNome;
            string oggetto = "";
            string ruolo = "";
            string ruoloIscrizione = "";

            // The role code chooses both the registry sentence and the displayed role; for roles
            // not renamed below, ruolo keeps the raw code, which the Ruolo case passes through
            // Comuni.beautify.
            Elemento L_Ruolo = this.guida.GetRuolo();
            if (L_Ruolo != null)
            {
                oggetto = L_Ruolo.sValore;
                ruolo = oggetto;
            }
            Elemento L_OggettoAtto = GetOggettoAtto();
            
            switch (oggetto) 
            {
                case "VolontariaGiurisdizione":
                    ruoloIscrizione = mod1Ruolo;
                    break;
                case "Agraria":
                    ruoloIscrizione = mod6Ruolo;
                    ruolo = "Controversie Agrarie";
                    break;
                case "EsecuzioniCivili":
                    ruoloIscrizione = mod8RuoloEC;
                    break;
                case "EspropriazioniImmobiliari":
                    ruoloIscrizione = mod8RuoloEI;
                    break;
                case "Lavoro":
                    ruoloIscrizione = mod11Ruolo;
                    ruolo = "Lavoro – Previdenza – Assistenze Obbligatorie";
                    break;
                case "Speciale":
                    ruoloIscrizione = mod13Ruolo;
                    ruolo = "Procedimenti Speciali Sommari";
                    break;
                default:
                    // A missing or unknown role is treated as ordinary causes; oggetto is renamed,
                    // while ruolo keeps the raw code.
                    ruoloIscrizione = "al RUOLO GENERALE DEGLI AFFARI CIVILI – CAUSE ORDINARIE";
                    oggetto = "Cause Ordinarie";
                    break;
            }

            // Becomes true once a payment date, a debit flag or a telematic receipt has been
            // written, in template order; only the RicevutaTelematica case reads it.
            bool inserisciPagina = false;
            // Reset before the scan because only getImportoContributoUnificato sets it, and only
            // when its placeholder is met.
            this.EsenteContributoUnificato = false;
            // All XPath helpers query this navigator over dati-atto.xml in the PCT folder, so it
            // must exist before the scan starts.
            xpnav = (new XPathDocument(System.IO.Path.Combine(this.guida._pathCartellaPCT, @"dati-atto.xml"))).CreateNavigator();
            int index = this._rtcNIR.rtbDoc.Text.IndexOf("[?");
            it = xpnav.Select("/*");
            it.MoveNext();
            string basePath = "/*[local-name()='" + it.Current.LocalName + "']";
            while (index != -1)
            {
                int end = this._rtcNIR.rtbDoc.Text.IndexOf("?]", index);
                // The inner text between "[?" and "?]" is selected first to pick the case; each
                // case then selects the whole placeholder before replacing it.
                this._rtcNIR.rtbDoc.Select(index + 2, end - index - 2);
                this._rtcNIR.rtbDoc.ScrollToCaret();
                switch (this._rtcNIR.rtbDoc.SelectedText)
                {
                    case "Tribunale":
                        this._rtcNIR.rtbDoc.Select(index, end - index + 2);
                        this._rtcNIR.rtbDoc.SelectedText = this.guida.Dati.Ufficio.Nome.ToUpper();
                        // Each case moves index past its inserted text and searches for the next
                        // "[?" from there. Example: a five-character office name inserted at 40
                        // makes the search start at 45.
                        index = index + this.guida.Dati.Ufficio.Nome.Length;
                        index = this._rtcNIR.rtbDoc.Text.IndexOf("[?", index);
                        break;
                    case "Ruolo":
                        this._rtcNIR.rtbDoc.Select(index, end - index + 2);
                        this._rtcNIR.rtbDoc.SelectedText = Comuni.beautify(ruolo);
                        index = index + Comuni.beautify(ruolo).Length;
                        index = this._rtcNIR.rtbDoc.Text.IndexOf("[?", index);
                        break;
                    case "RuoloDiIscrizione":
                        this._rtcNIR.rtbDoc.Select(index, end - index + 2);
                        this._rtcNIR.rtbDoc.SelectedText = ruoloIscrizione;
                        index = index + ruoloIscrizione.Length;
                        index = this._rtcNIR.rtbDoc.Text.IndexOf("[?", index);
                        break;
                    case "ImportoContributoUnificato":
                        this._rtcNIR.rtbDoc.Select(index, end - index + 2);
                        string ImportoContrUnificato = getImportoContributoUnificato(basePath);
                        this._rtcNIR.rtbDoc.SelectedText = ImportoContrUnificato;
                        index = index + ImportoContrUnificato.Length;
                        index = this._rtcNIR.rtbDoc.Text.IndexOf("[?", index);
                        break;
                    case "ValoreControversia":
                        this._rtcNIR.rtbDoc.Select(index, end - index + 2);
                        string ValoreControversia = getValoreControversia(basePath);
                        this._rtcNIR.rtbDoc.SelectedText = ValoreControversia;
                        index = index + ValoreControversia.Length;
                        index = this._rtcNIR.rtbDoc.Text.IndexOf("[?", index);
                        break;
                    case "DataPagamentoCU":
                        this._rtcNIR.rtbDoc.Select(index, end - index + 2);
                        string Data_pag_CU = getDataPagamentoCU(basePath);
                        this._rtcNIR.rtbDoc.SelectedText = Data_pag_CU;
                        // A non-empty payment date counts as evidence of payment for the
                        // RicevutaTelematica case further on.
                        if (Data_pag_CU.Length > 0)
                        {
                            inserisciPagina = true;
                        }
                        index = index + Data_pag_CU.Length;
                        index = this._rtcNIR.rtbDoc.Text.IndexOf("[?", index);
                        break;
                    case "Debito":
                        this._rtcNIR.rtbDoc.Select(index, end - index + 2);
                        string GetDebito = getDebito(basePath);
                        this._rtcNIR.rtbDoc.SelectedText = GetDebito;
                        if (GetDebito.Length > 0)
                        {
                            inserisciPagina = true;
                        }
                        index = index + GetDebito.Length;
                        index = this._rtcNIR.rtbDoc.Text.IndexOf("[?", index);
                        break;
                    case "RicevutaTelematica":
                        this._rtcNIR.rtbDoc.Select(index, end - index + 2);
                        string RicevutaTelematica = getRicevutaTelematica();
                        if (RicevutaTelematica.Length > 0)
                        {
                            inserisciPagina = true;
                        }
                        // "Non versato" is written only when nothing so far showed a payment and
                        // the act is not exempt; both flags come from earlier placeholders, so
                        // DataPagamentoCU, Debito and ImportoContributoUnificato must precede this
                        // one. Example: no payment date, no debit, no receipt and one Importo node
                        // give "Non versato".
                        if (!inserisciPagina && !EsenteContributoUnificato)
                        {
                            RicevutaTelematica = RicevutaTelematica + "Non versato";
                        }
                        this._rtcNIR.rtbDoc.SelectedText = RicevutaTelematica;
                        index = index + RicevutaTelematica.Length;
                        index = this._rtcNIR.rtbDoc.Text.IndexOf("[?", index);
                        break;
                    case "DataCitazione":
                        this._rtcNIR.rtbDoc.Select(index, end - index + 2);
                        string data_citazione = "";

                        // The hearing date here comes only from the PressoTerzo extension; without
                        // it the placeholder is simply removed.
                        Elemento PressoTerzo = GetPressoTerzo();
                        if (PressoTerzo != null)
                        {
                            Elemento C_DataCitazione = PressoTerzo.getElementoRec("dataCitazione", false, false);
                            if (C_DataCitazione != null && !string.IsNullOrWhiteSpace(C_DataCitazione.sValore))
                            {
                                data_citazione = "Data udienza in citazione: " + Convert.ToDateTime(C_DataCitazione.sValore).ToString(FormatoData);
                            }
                        }

                        this._rtcNIR.rtbDoc.SelectedText = data_citazione;
                        index = index + data_citazione.Length;
                        index = this._rtcNIR.rtbDoc.Text.IndexOf("[?", index);
                        break;
                    case "DescrizioneOggetto":
                        string DescrOggetto = "";
                        this._rtcNIR.rtbDoc.Select(index, end - index + 2);
                        if (L_OggettoAtto != null)
                        {
                            DescrOggetto = getDescrizioneFromElemento(L_OggettoAtto);
                        }
                        this._rtcNIR.rtbDoc.SelectedText = DescrOggetto;
                        index = index + DescrOggetto.Length;
                        index = this._rtcNIR.rtbDoc.Text.IndexOf("[?", index);
                        break;
                    case "DatiVari":
                        this._rtcNIR.rtbDoc.Select(index, end - index + 2);
                        string daticitazione = getDatiVariFascicolo(this.guida.documento.radice);
                        this._rtcNIR.rtbDoc.SelectedText = daticitazione;
                        index = index + daticitazione.Length;
                        index = this._rtcNIR.rtbDoc.Text.IndexOf("[?", index);
                        break;
                    case "Tipo":
                        // Text form of the NIR type given to the constructor.
                        string TipoNIR = TipologiaNir.ToText();
                        this._rtcNIR.rtbDoc.Select(index, end - index + 2);
                        this._rtcNIR.rtbDoc.SelectedText = TipoNIR;
                        index = index + TipoNIR.Length;
                        index = this._rtcNIR.rtbDoc.Text.IndexOf("[?", index);
                        break;
                    case "RuoloParte":
                        this._rtcNIR.rtbDoc.Select(index, end - index + 2);
                        string ruoloParte = trovaRuoloParte(TipoPersonaggio.Parte, categoria);
                        if (ruoloParte != null)
                        {
                            // Documents flagged for it rename the party roles through
                            // Comuni.SostituisciParteControparte before printing.
                            if (this.guida.documento.SostituisciParteControparteConCreditoreDebitore())
                            {
                                ruoloParte = Comuni.SostituisciParteControparte(ruoloParte);
                            }
                            this._rtcNIR.rtbDoc.SelectedText = ruoloParte;
                            index = index + ruoloParte.Length;
                        }
                        else
                        {
                            // When nothing is inserted the search moves one character on before
                            // looking for the next placeholder.
                            this._rtcNIR.rtbDoc.SelectedText = "";
                            index = index + 1;
                        }
                        index = this._rtcNIR.rtbDoc.Text.IndexOf("[?", index);
                        break;
                    case "RuoloControparte":
                        this._rtcNIR.rtbDoc.Select(index, end - index + 2);
                        string ruoloCtrParte = trovaRuoloParte(TipoPersonaggio.Controparte, categoria);
                        if (ruoloCtrParte != null)
                        {
                            if (this.guida.documento.SostituisciParteControparteConCreditoreDebitore())
                            {
                                ruoloCtrParte = Comuni.SostituisciParteControparte(ruoloCtrParte);
                            }
                            this._rtcNIR.rtbDoc.SelectedText = ruoloCtrParte;
                            index = index + ruoloCtrParte.Length;
                        }
                        else
                        {
                            this._rtcNIR.rtbDoc.SelectedText = "";
                            index = index + 1;
                        }
                        index = this._rtcNIR.rtbDoc.Text.IndexOf("[?", index);
                        break;
                    case "RuoloAltreParti":
                        this._rtcNIR.rtbDoc.Select(index, end - index + 2);
                        string AltreParti = "Altre Parti";
                        AltreParti = this.guida.documento.SostituisciParteControparteConCreditoreDebitore() ? Comuni.SostituisciParteControparte(AltreParti) : AltreParti;
                        this._rtcNIR.rtbDoc.SelectedText = AltreParti;
                        index = this._rtcNIR.rtbDoc.Text.IndexOf("[?", index + AltreParti.Length);
                        break;
                    case "RuoloAltreControparti":
                        this._rtcNIR.rtbDoc.Select(index, end - index + 2);
                        string AltreCtrParti = "Altre Controparti";
                        AltreCtrParti = this.guida.documento.SostituisciParteControparteConCreditoreDebitore() ? Comuni.SostituisciParteControparte(AltreCtrParti) : AltreCtrParti;
                        this._rtcNIR.rtbDoc.SelectedText = AltreCtrParti;
                        index = this._rtcNIR.rtbDoc.Text.IndexOf("[?", index + AltreCtrParti.Length);
                        break;
                    case "TitoloEsecutivo":
                        this._rtcNIR.rtbDoc.Select(index, end - index + 2);
                        if (this.guida.documento.categoria.sNome == "Introduttivi-siecic-esecuzioni")//Ho voluto mettere un riferimento alla categoria, in modo che in teoria se ci fosse una futura categoria "Esecuzioni",
                        {//Non andrebbe ad inserire dei dati errati.
                            string DatiTitoloEsecutivo = "Dati titolo esecutivo (creditore)";
                            this._rtcNIR.rtbDoc.SelectedText = DatiTitoloEsecutivo;
                            index = index + DatiTitoloEsecutivo.Length;
                        }
                        else
                        {
                            this._rtcNIR.rtbDoc.SelectedText = "";
                            index = index + 1;
                        }
                        index = this._rtcNIR.rtbDoc.Text.IndexOf("[?", index);
                        break;
                    case "AnagraficaCreditore":
                        this._rtcNIR.rtbDoc.Select(index, end - index + 2);
                        // The placeholder is removed first so the anagrafica is pasted exactly
                        // where it stood; creditor data appear only in the esecuzioni category,
                        // and without lawyers.
                        this._rtcNIR.rtbDoc.SelectedText = "";
                        if (this.guida.documento.categoria.sNome == "Introduttivi-siecic-esecuzioni") 
                        {
                            index += this.importaAnagraficaNIR(TipoPersonaggio.Parte, basePath, categoria, oggetto, false);
                        }
                        else
                        {
                            this._rtcNIR.rtbDoc.SelectedText = "";
                            index++;
                        } 
                        index = this._rtcNIR.rtbDoc.Text.IndexOf("[?", index);
                        break;
                    case "DescrizioneTitoloEsecutivo":
                        this._rtcNIR.rtbDoc.Select(index, end - index + 2);
                        string DescrTitoloEsecutivo = "";
                        if (this.guida.documento.categoria.sNome == "Introduttivi-siecic-esecuzioni") 
                        {
                            DescrTitoloEsecutivo = trovaTitoloEsecutivo();
                        }
                        if (!string.IsNullOrWhiteSpace(DescrTitoloEsecutivo))
                        {
                            this._rtcNIR.rtbDoc.SelectedText = DescrTitoloEsecutivo;
                            index = index + DescrTitoloEsecutivo.Length;
                        }
                        else
                        {
                            this._rtcNIR.rtbDoc.SelectedText = "";
                            index = index + 1;
                        }
                        index = this._rtcNIR.rtbDoc.Text.IndexOf("[?", index);
                        break;
                    case "AnagraficaRicorrenti":
                        this._rtcNIR.rtbDoc.Select(index, end - index + 2);
                        this._rtcNIR.rtbDoc.SelectedText = "";
                        // importaAnagraficaNIR returns the characters it pasted, so the scan jumps
                        // over the whole inserted block.
                        index = index + this.importaAnagraficaNIR(TipoPersonaggio.Parte, basePath, categoria, oggetto);
                        index = this._rtcNIR.rtbDoc.Text.IndexOf("[?", index);
                        break;
                    case "RuoloAltro":
                        string ruoloAltro = "";
                        this._rtcNIR.rtbDoc.Select(index, end - index + 2);
                        string ruoloAlt = trovaRuoloParte(TipoPersonaggio.Altro, categoria);
                        if (!string.IsNullOrWhiteSpace(ruoloAlt))
                        {
                            ruoloAltro = ruoloAlt;
                            this._rtcNIR.rtbDoc.SelectedText = ruoloAltro;
                            index = index + ruoloAltro.Length;
                        }
                        else
                        {
                            this._rtcNIR.rtbDoc.SelectedText = "";
                            index = index + 1;
                        }
                        index = this._rtcNIR.rtbDoc.Text.IndexOf("[?", index);
                        break;
                    case "AnagraficaAltro":
                        this._rtcNIR.rtbDoc.Select(index, end - index + 2);
                        // Third parties are rendered only when the root model reports a used
                        // "Altro" participant; otherwise the placeholder just disappears.
                        Elemento AnagraficaPartiAltro = this.guida.GetPartecipanteAltro();
                        if (AnagraficaPartiAltro != null && AnagraficaPartiAltro.nStato == Elemento.Stato.USATO)
                        {
                            this._rtcNIR.rtbDoc.SelectedText = "";
                            index = index + this.importaAnagraficaNIR(TipoPersonaggio.Altro, basePath, categoria, oggetto);
                        }
                        else
                        {
                            this._rtcNIR.rtbDoc.SelectedText = "";
                            index = index + 1;
                        }
                        index = this._rtcNIR.rtbDoc.Text.IndexOf("[?", index);
                        break;
                    case "AnagraficaResistenti":
                        this._rtcNIR.rtbDoc.Select(index, end - index + 2);
                        this._rtcNIR.rtbDoc.SelectedText = "";
                        index = index + this.importaAnagraficaNIR(TipoPersonaggio.Controparte, basePath, categoria, oggetto);
                        index = this._rtcNIR.rtbDoc.Text.IndexOf("[?", index);
                        break;
                    case "AltreParti":
                        this._rtcNIR.rtbDoc.Select(index, end - index + 2);
                        this._rtcNIR.rtbDoc.SelectedText = "";
                        // Positions 2 to 200, because the first party was already rendered by
                        // AnagraficaRicorrenti; calls past the last existing party return at once.
                        // index stays at the placeholder's old position, since
                        // ImportaAltraParteNIR returns no length.
                        for (int i = 2; i < 201; i++)
                        {
                            this.ImportaAltraParteNIR(TipoPersonaggio.Parte, basePath, categoria, i);
                        }
                        index = this._rtcNIR.rtbDoc.Text.IndexOf("[?", index);
                        break;
                    case "AltreControparti":
                        this._rtcNIR.rtbDoc.Select(index, end - index + 2);
                        this._rtcNIR.rtbDoc.SelectedText = "";
                        // Same loop for the counterparties after the first one rendered by
                        // AnagraficaResistenti.
                        for (int i = 2; i < 201; i++)
                        {
                            this.ImportaAltraParteNIR(TipoPersonaggio.Controparte, basePath, categoria, i);
                        }
                        index = this._rtcNIR.rtbDoc.Text.IndexOf("[?", index);
                        break;
                    case "Data":
                        this._rtcNIR.rtbDoc.Select(index, end - index + 2);
                        // Today's date in FormatoData, taken when the note is generated.
                        DateTime date = DateTime.Today;
                        string dateString = date.ToString(FormatoData);
                        this._rtcNIR.rtbDoc.SelectedText = dateString;
                        index = this._rtcNIR.rtbDoc.Text.IndexOf("[?", index + dateString.Length);
                        break;
                    case "DataNotifica":
                        this._rtcNIR.rtbDoc.Select(index, end - index + 2);
                        string DataNotifica = guida.documento.IsCitazione() ? "Data notifica: " : "";
                        this._rtcNIR.rtbDoc.SelectedText = DataNotifica;
                        index = this._rtcNIR.rtbDoc.Text.IndexOf("[?", index + DataNotifica.Length);
                        break;
                    case "DataNotificaValue":
                        this._rtcNIR.rtbDoc.Select(index, end - index + 2);
                        // Notification label and value are written only for citazione documents;
                        // for any other document both placeholders become empty.
                        string DN = (!guida.documento.IsCitazione()) ? "" : guida.Dati.DataNotifica.Value.ToString(FormatoData);
                        this._rtcNIR.rtbDoc.SelectedText = DN;
                        index = this._rtcNIR.rtbDoc.Text.IndexOf("[?", index + DN.Length);
                        break;
                    case "DataComparizione":
                        this._rtcNIR.rtbDoc.Select(index, end - index + 2);
                        // The label is written only when a comparizione date exists, so label and
                        // value always appear together or not at all.
                        string DataComparizione = getDataCitazione();
                        string tempDataComp = (!string.IsNullOrWhiteSpace(DataComparizione)) ? "Data comparizione: " : "";
                        this._rtcNIR.rtbDoc.SelectedText = tempDataComp;
                        index = this._rtcNIR.rtbDoc.Text.IndexOf("[?", index + tempDataComp.Length);
                        break;
                    case "DataComparizioneValue":
                        this._rtcNIR.rtbDoc.Select(index, end - index + 2);
                        string DC = getDataCitazione();
                        this._rtcNIR.rtbDoc.SelectedText = (!string.IsNullOrWhiteSpace(DC)) ? DC : "";
                        index = this._rtcNIR.rtbDoc.Text.IndexOf("[?", index + DC.Length);
                        break;
                    case "TipoBene":
                        // Starting at -1 moves the search start one character back when no goods
                        // block is rendered, since nothing was inserted where the placeholder
                        // stood.
                        int numCaratteri = -1;
                        this._rtcNIR.rtbDoc.Select(index, end - index + 2);
                        this._rtcNIR.rtbDoc.SelectedText = "";

                        // Goods are rendered only for the two execution roles, and the
                        // ruoloIscrizione constant tells which kind.
                        if(ruoloIscrizione == mod8RuoloEI)
                        {
                            numCaratteri = this.getDatiBeneNIR(basePath, mod8RuoloEI);
                        }
                        else if(ruoloIscrizione == mod8RuoloEC)
                        {
                            numCaratteri = this.getDatiBeneNIR(basePath, mod8RuoloEC);
                        }

                        index = index + numCaratteri;
                        index = this._rtcNIR.rtbDoc.Text.IndexOf("[?", index);
                        break;
                    case "Custode":
                        int numCarCust = -1;
                        this._rtcNIR.rtbDoc.Select(index, end - index + 2);
                        this._rtcNIR.rtbDoc.SelectedText = "";
                        // The custodian block is rendered only when GetTipoCustode finds a used
                        // custodian; otherwise the search start moves back one character as in
                        // TipoBene.
                        TipoCustode CustodeKind = GetTipoCustode(L_OggettoAtto != null ? L_OggettoAtto.sValore : "");

                        if (CustodeKind != TipoCustode.Nessuno)
                        {
                            numCarCust = this.getDatiCustode(basePath, CustodeKind);
                        }

                        index = index + numCarCust;
                        index = this._rtcNIR.rtbDoc.Text.IndexOf("[?", index);
                        break;
                    case "ImportoPrecetto":
                        string ImpPrecetto = getImportoPrecetto(basePath);
                        this._rtcNIR.rtbDoc.Select(index, end - index + 2);
                        this._rtcNIR.rtbDoc.SelectedText = ImpPrecetto;
                        index = index + ImpPrecetto.Length;
                        index = this._rtcNIR.rtbDoc.Text.IndexOf("[?", index);
                        break;

                    default:
                        // Fallback: the key itself is an XPath appended to basePath; when nothing
                        // matches, the placeholder is removed and the search restarts from the
                        // same position.
                        this.it = this.xpnav.Select(basePath + this._rtcNIR.rtbDoc.SelectedText);
                        this._rtcNIR.rtbDoc.Select(index, end - index + 2);
                        if (this.it.Count == 0)
                        {
                            this._rtcNIR.rtbDoc.SelectedText = "";
                            index = this._rtcNIR.rtbDoc.Text.IndexOf("[?", index);
                        }
                        else
                        {
                            this.it.MoveNext();
                            // The Oggetto code is split into pipe-separated groups of one, two and
                            // three characters. Example: "123456" gives "|1|23|456|", "12" gives
                            // "|1|", and an empty value gives "||". The name comparison includes
                            // the N1 prefix, so an Oggetto node with another prefix is printed as
                            // it is.
                            if (this.it.Current.Name == "N1:Oggetto")
                            {
                                string nuovoOggetto = "|";
                                if (this.it.Current.Value.Length >= 1)
                                {
                                    nuovoOggetto = nuovoOggetto + this.it.Current.Value[0] + "|";
                                    if (this.it.Current.Value.Length >= 3)
                                    {
                                        nuovoOggetto = nuovoOggetto + this.it.Current.Value.Substring(1, 2) + "|";
                                        if (this.it.Current.Value.Length >= 6)
                                        {
                                            nuovoOggetto = nuovoOggetto + this.it.Current.Value.Substring(3, 3) + "|";
                                        }
                                    }
                                }
                                else
                                {
                                    nuovoOggetto = nuovoOggetto + "|";
                                }
                                this._rtcNIR.rtbDoc.SelectedText = nuovoOggetto;
                                index = this._rtcNIR.rtbDoc.Text.IndexOf("[?", index + nuovoOggetto.Length);
                              
                            }
                            else
                            {
                                // Other nodes print their string value, which for an element is
                                // the concatenated text of the element and its descendants.
                                this._rtcNIR.rtbDoc.SelectedText = this.it.Current.Value;
                                index = this._rtcNIR.rtbDoc.Text.IndexOf("[?", index + this.it.Current.Value.Length);
                            }
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Looks up PressoTerzo under EstensioneDatiRito in the root control's element; returns
        /// null when either is absent.
        /// </summary>
        private Elemento GetPressoTerzo()
        {
            Elemento EstensioneDatiRito = this.guida._controlloRadice._elemento.getElemento("EstensioneDatiRito", true);
            if(EstensioneDatiRito != null)
            {
                return EstensioneDatiRito.getElemento("PressoTerzo", true);
            }
            return null;
        }


        /// <summary>
        /// Builds the titolo esecutivo text: a heading and the description of its tipologia code,
        /// then descrizione, numero and dataEmissione from the children that have a value or
        /// children of their own. Without a tipologia attribute the result is empty. Example:
        /// descrizione D and numero 5 give "Descrizione: D, n. 5".
        /// </summary>
        private string trovaTitoloEsecutivo()
        {
            string DatiTitolo = "";
            Elemento C_titoloEsecutivo = this.guida.documento.radice.getElementoRec("titoloEsecutivo", false, false);
            if (C_titoloEsecutivo != null)
            {
                Elemento TipoTitolo = C_titoloEsecutivo.getAttributo("tipologia", false);
                if (TipoTitolo != null && !string.IsNullOrEmpty(TipoTitolo.sValore))
                {
                    DatiTitolo += "Titolo esecutivo" + Environment.NewLine + getDescrizioneFromElemento(TipoTitolo) + Environment.NewLine;
                    foreach (Elemento DatoTitolo in C_titoloEsecutivo._lista)
                    {
                        if (!string.IsNullOrEmpty(DatoTitolo.sValore) || DatoTitolo._lista.Count != 0)
                        {
                            switch (DatoTitolo.sNome)
                            {
                                case "descrizione":
                                    DatiTitolo += "Descrizione: " + DatoTitolo.sValore;
                                    break;
                                case "numero":
                                    DatiTitolo += ", n. " + DatoTitolo.sValore;
                                    break;
                                case "dataEmissione":
                                    DatiTitolo += ", emesso il " + Convert.ToDateTime(DatoTitolo.sValore).ToString(FormatoData);
                                    break;
                            }
                        }
                    }
                }
            }
            return DatiTitolo;
		}
    }
}
