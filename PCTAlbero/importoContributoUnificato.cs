/*
 * Provides the tree-node editor for the unified contribution amount of a filing, built on
 * ValoreCausa, plus a panel for attaching a receipt of a payment already made online. The amount
 * can be computed, imported from the practice database, or typed in. Computing tries
 * DatabaseConnector first and then a local rule set keyed on the Oggetto code and the case value.
 * The receipt toggle state (pagTelSelezionato, mirrored by checkPagTel.ImageIndex) and the path in
 * _pathRicevuta are shared by the constructor, the toggle handler, the file dialog handler and
 * aggiornaValidita, which colours each field and reports overall validity. Turning the toggle on
 * deletes the debito attribute, the EstremiPagamento element and the Lottomatica tree node;
 * turning it off deletes the copied receipt file once the user confirms.
 */
#region Using directives

using System;
using System.Globalization;
using System.IO;

using System.ComponentModel;
using System.Windows.Forms;
using System.Diagnostics;
using Utilities;
using PCTLib;
using PCTAlbero;
using System.Runtime.Remoting;
using System.Drawing;

#endregion

namespace PCTAlbero
{
    /// <summary>
    /// The constructor passes false as the last base argument. The amount lives in the inherited
    /// _edit box, and the extra receipt panel sits below it.
    /// </summary>
    public class ImportoContributoUnificato : ValoreCausa
    {
        /*
         * CONTRIBUTO UNIFICATO nel telematico
         * Nel caso in cui il valore venga impostato manualmente inserendo il valore nella TextBox, allora troveremo un attributo "debito" = "true", 
         * altrimenti l'informazione viene letta dal testo attraverso la struttura <EstremiPagamento>
         */

        #region Variabili locali

        private bool pagTelSelezionato = false;
        /// <summary>
        /// Guide passed to the constructor, kept here for the attachments folder path and for the
        /// practice code used by the database import; other methods use the inherited guida.
        /// </summary>
        private GuidaAdAlbero _guida;
        /// <summary>
        /// Holds the last "Lottomatica" node that RimuoviNodoLottomatica detached, so it stays
        /// reachable after removal; null until that method runs.
        /// </summary>
        public TreeNode LottoMaticaNode;
        public bool isEstremiPagamento = false;

        #endregion

        #region Controlli

        /// <summary>
        /// Container that owns the tooltip and the image list, so Dispose can release them
        /// together.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.PictureBox _btnCalcCU;
        private System.Windows.Forms.ToolTip _ttCalcola;
        private System.Windows.Forms.Panel _pannelloPagTel;
        private System.Windows.Forms.Button _btnSfoglia;
        /// <summary>
        /// Read-only box holding the full path of the receipt copied into the attachments folder,
        /// or empty when there is none; validity checks and deletion both read this text.
        /// </summary>
        private System.Windows.Forms.TextBox _pathRicevuta;
        private System.Windows.Forms.OpenFileDialog dialogoSfoglia;
        private System.Windows.Forms.ImageList checkboxImages;
        /// <summary>
        /// Flat button used as a checkbox: image 1 of checkboxImages means selected and image 0
        /// means not, and checkPagTel_Click reads ImageIndex to decide which way to switch.
        /// </summary>
        private System.Windows.Forms.Button checkPagTel;
        private System.Windows.Forms.PictureBox _btnTabellaCU;
        protected internal System.Windows.Forms.Label _lblPagTel;
        protected internal System.Windows.Forms.Label _lblRicevuta;
        private System.Windows.Forms.PictureBox _btnImportaContributoUnificato;
        /// <summary>
        /// Clicking this link opens the same PDF table as _btnTabellaCU.
        /// </summary>
        private System.Windows.Forms.LinkLabel _lblVerificareContributo;
        private System.Windows.Forms.Button BtnPagaContributo;

        #endregion

        #region Costruttori e distruttori

        /// <summary>
        /// Builds the controls, then sets the receipt toggle from whether a receipt already sits in
        /// the PCT attachments folder.
        /// </summary>
        internal ImportoContributoUnificato(   Elemento elemento, TreeNodeCollection nodi, int nPos,
                                                        SequenceToplevel parent, GuidaAdAlbero guida)
            : base(elemento, nodi, nPos, parent, guida, false)
        {
            #region Codice costruttore
            _guida = guida;
            InitializeComponent();
            // Adds 21 pixels to the height set by InitializeComponent, so the receipt panel below
            // the amount row fits.
            this.Height = this.Height + 21;

            // cerco la ricevuta telematica nella cartella allegati PCT
            // se trovo il file lo setto su textbox altrimenti disabilito option e lascio abilitato sfoglia
            FileInfo fiRicevuta = Comuni.trovaRicevutaTelematica(_guida._pathCartellaAllegatiPCT);
            // No receipt found: the toggle starts unchecked and Sfoglia is disabled. Otherwise the
            // found path is shown and the toggle starts checked.
            if (fiRicevuta == null)
            {
                // disabilito per impostare il valore di default
                disabilitaRicevutaTelematica();
            }
            else
            {
                // stampo il percorso sulla textbox della ricevuta
                _pathRicevuta.Text = fiRicevuta.FullName;

                // abilito al contrario e setto l'immagine
                abilitaRicevutaTelematica();
            }

            // Runs last, after the toggle state and path are both set, because the receipt check
            // reads both.
            controllaValidita();
            #endregion
        }

        /// <summary>
        /// Releases the designer-owned components, then lets the base dispose the rest.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Eventi

        /// <summary>
        /// Evento per il recupero del contributo unificato
        /// </summary>
        private void _btnCalcCU_Click(object sender, EventArgs e)
        {
            // The root element name serves as the act type: it is compared case-insensitively
            // below and passed as tipoAtto to the lookup.
            string oggetto = guida.documento.radice._sNome;
            string category = guida.documento.categoria.sNome;
            bool hasCalcoloOk = false;

            //SE OGGETTO = istanzaVendita e categoria= Esecuzioni.        
            if (category == "Parte-siecic-esecuzioni" && oggetto.ToLower() == "istanzavendita")
            {
                // Only for istanzaVendita in the Parte-siecic-esecuzioni category: the amount
                // comes from the ruolo attribute of procedimento, without the database.
                Elemento procedimento = guida.documento.radice.getElementoRec("procedimento", false, false);
                Elemento ruolo=null;
                if ( procedimento != null)
                {
                    ruolo = procedimento.getAttributo("ruolo", false);
                }
                // If a ruolo exists but matches neither value, no amount is set, no message
                // appears and nothing is saved.
                if (ruolo != null)
                {
                    // Replace removes the spaces, so the attribute must equal EsecuzioniCivili.
                    // Answering Yes gives 139.00 and No gives 43.00.
                    if (ruolo.sValore == "Esecuzioni Civili".Replace(" ", ""))
                    {
                        if (MessageBox.Show("Il valore del precetto è superiore a 2.500€?", "INFORMAZIONE RICHIESTA", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                        {
                            _edit.Text = "139.00";
                        }
                        else
                        {
                            _edit.Text = "43.00";
                        }
                        hasCalcoloOk = true;
                    }
                    else if (ruolo.sValore == "Espropriazioni Immobiliari".Replace(" ", ""))
                    {
                        _edit.Text = "278.00";
                        hasCalcoloOk = true;
                    }
                }
                else
                {
                    // Only a missing ruolo (or missing procedimento) gets a message in this
                    // branch.
                    MessageBox.Show("Impossibile calcolare il contributo unificato.\nE' necessario selezionare prima il Ruolo","INFORMAZIONE",MessageBoxButtons.OK,MessageBoxIcon.Information);
                }
            }
            else
            {
                // Every other category: ruolo is read from procedimento or, when that element is
                // absent, from destinazione.
                Elemento procedimento = guida.documento.radice.getElementoRec("procedimento", false, false);
                Elemento Ruolo=null;
                if (procedimento != null)
                {
                    Ruolo = procedimento.getAttributo("ruolo", false);
                }
                else
                {
                    Elemento destinazione = guida.documento.radice.getElementoRec("destinazione", false, false);
                    if (destinazione != null)
                    {
                        Ruolo = destinazione.getAttributo("ruolo", false);
                    }
                }            
                // ValoreCausa and Oggetto are read with getElemento on the root, not with the
                // recursive getElementoRec used for procedimento.
                Elemento valoreCausaNode = guida.documento.radice.getElemento("ValoreCausa", false);
                Elemento oggettoNode = guida.documento.radice.getElemento("Oggetto", false);

                // Empty strings stand in for missing values. An empty sOggetto makes the fallback
                // skip every code rule.
                string sValoreCausa = "";
                string sOggetto = "";
                string sRuolo = "";
                if (Ruolo != null && !string.IsNullOrEmpty(Ruolo.sValore))
                {
                    sRuolo = Ruolo.sValore;
                }
                if (valoreCausaNode != null && !string.IsNullOrEmpty(valoreCausaNode.sValore))
                {
                    sValoreCausa = valoreCausaNode.sValore;
                }
                if (oggettoNode != null && !string.IsNullOrEmpty(oggettoNode.sValore))
                {
                    sOggetto = oggettoNode.sValore;
                }
                // The database answer wins. Only when it is null do the local rules in
                // getContributoFromOggettoEtValoreCausa decide.
                decimal? cu = calcolaContributoUnificato(category, oggetto, sValoreCausa, sRuolo, sOggetto);
                if (cu != null)
                {
                    // Formats with invariant culture and two decimals, e.g. 118.5 becomes
                    // "118.50", so the dot separator does not depend on the user's locale.
                    _edit.Text = ((double)cu).ToString("0.00", CultureInfo.InvariantCulture);
                    hasCalcoloOk = true;
                }
                else
                {
                    // On failure the field is cleared. The message asks for Oggetto when it was
                    // empty, otherwise it points to the table.
                    _edit.Text = "";
                    string Avviso = "";
                    if (sOggetto == "")
                    {
                        Avviso = "Impossibile calcolare il contributo unificato basandosi sui dati inseriti. \nCompilare il campo Oggetto e riprovare";
                    }
                    else
                    {
                        Avviso = "Impossibile calcolare il contributo unificato basandosi sui dati inseriti. \nSi consiglia di consultare la tabella contributo unificato";
                    }
                    MessageBox.Show(Avviso, "INFORMAZIONE", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            // Saves only when an amount was actually set; failed or skipped cases leave the stored
            // data untouched.
            if (hasCalcoloOk)
            {
                salvaDatiPct();
            }
        }

        /// <summary>
        /// Public entry to the computation. valoreCausa must not be null because Replace is called
        /// on it (the click handler passes "" when missing). Dots become commas before the
        /// fallback, matching the comma form in its example.
        /// </summary>
        public decimal? calcolaContributoUnificato(string categoria, string tipoAtto, string valoreCausa, string ruolo, string oggetto)
        {
            decimal? contributoUnificato = DatabaseConnector.getContributoUnificatoFromDB(categoria, tipoAtto, valoreCausa, ruolo, oggetto);
            if (contributoUnificato == null)
            {
                contributoUnificato = getContributoFromOggettoEtValoreCausa(oggetto, valoreCausa.Replace('.', ','));
            }
            return contributoUnificato;
        }
        /// <summary>
        /// Two-stage rule set. The first digit of the code and the remaining digits choose either a
        /// fixed amount (isSingleContributo false, originalContributo at least 0), returned
        /// directly, or a percentage (isSingleContributo true) applied to the value-band table.
        /// When no rule matches, the full band amount is used.
        /// </summary>
        private decimal? getContributoFromOggettoEtValoreCausa(string codOggetto, string valoreCausa)
        {
            // -1 marks "no rule matched". Any value of 0 or more with isSingleContributo false is
            // final.
            decimal originalContributo = -1;
            bool isSingleContributo = false;
            if (codOggetto != "")
            {
                // Substring(0, 1) picks the group and Substring(1) the rest, so "016001" goes to
                // case "0" with "16001". The code needs at least one character, which the empty
                // check guarantees.
                switch (codOggetto.Substring(0, 1))
                {
                    case "0":
                        switch (codOggetto.Substring(1))
                        {
                            case "16001":
                            case "16011":
                                isSingleContributo = false;
                                originalContributo = 0;
                                break;
                            // Any other code starting with 0 becomes a 50 percent rule, halving
                            // the band amount.
                            default:
                                isSingleContributo = true;
                                originalContributo = 50;
                                break;
                        } break;
                    case "1":
                        // Codes starting with 1 mostly map to fixed amounts. 171001 and 171002 are
                        // 50 percent rules, and unlisted codes keep -1 and fall to the full table.
                        switch (codOggetto.Substring(1))
                        {
                            case "00021": //Locale seminterrato e dei sottotetti abitabili per ogni vano
                            case "00022": //Fabbricati strumentali all'attività agricola di ogni vano e accessori
                                originalContributo = 168;
                                break;
                            case "11001": //Impugnazione atti impositivi della tassa automobilistica
                            case "11011": //Impugnazione provvedimenti di irrogazione sanzioni amministrative in materia di circolazione stradale
                            case "11021": //Impugnazione provvedimenti di irrogazione sanzioni amministrative in materia tributaria
                            case "11101": //Impugnazione provvedimenti di una Autorità Amministrativa Indipendente
                                originalContributo = 43;
                                break;
                            case "10001": //Fascicolo di parte
                            case "10002": //Fascicolo di ufficio
                            case "10999": //Altri casi
                            case "11301": //Impugnazione dell'avviso di accertamento in materia doganale emesso dall'Ufficio delle Dogane 
                            case "11999": //Altri casi
                                originalContributo = 0;
                                break;
                            case "11002": //Reclami, appelli, note o controdeduzioni in materia tributaria
                            case "11012": //Opposizione all'iscrizione ipotecaria o al fermo amministrativo di beni mobili registrati
                            case "11022": //Procedimento per la liquidazione delle somme dovute per la partecipazione a processi penali
                            case "11501":
                            case "11502":
                            case "11503": //Giudizio di appello
                                originalContributo = 98;
                                break;
                            case "71001":
                                originalContributo = 50;//Atto di citazione davanti al g.d.p., a seguito di opposizione all'ordinanza-ingiunzione avente ad oggetto il pagamento di sanzioni amministrative
                                isSingleContributo = true;
                                break;
                            case "71002":
                                originalContributo = 50;//Atto di appello contro sentenze pronunciate dal g.d.p. in materia di opposizione all'ordinanza-ingiunzione avente ad oggetto il pagamento di sanzioni amministrative
                                isSingleContributo = true;
                                break;
                            default: break;
                        } break;
                    case "3": //Diritto del lavoro
                        // Only 310001 has a rule here (50 percent); other codes starting with 3
                        // fall to the full table.
                        switch (codOggetto.Substring(1))
                        {
                            case "10001": //Ricorsi in appello ai sensi dell'art. 434, primo comma del C.p.c.
                                originalContributo = 50;
                                isSingleContributo = true;
                                break;
                            default: break;
                        }
                        break;
                    case "4": //Diritto societario e procedure concorsuali
                        // Prefix and range tests compare whole strings with CompareTo, e.g.
                        // "411600" lies between "411510" and "411999" and gets a fixed 98.
                        // Unmatched codes fall to the full table.
                        if (codOggetto.StartsWith("420"))
                        {
                            originalContributo = 98;
                            isSingleContributo = false;
                        }
                        else if (codOggetto.CompareTo("411510") >= 0 && codOggetto.CompareTo("411999") <= 0)
                        {
                            //Giudizio di appello
                            originalContributo = 98;
                            isSingleContributo = false;
                        }
                        else if (codOggetto.CompareTo("412301") >= 0 && codOggetto.CompareTo("412999") <= 0)
                        {
                            //Procedimenti concorsuali
                            originalContributo = 0;
                            isSingleContributo = false;
                        }
                        else if (codOggetto.Equals("471401"))
                        {
                            originalContributo = 98;
                            isSingleContributo = false;
                        }
                        break;
                    case "5"://Esecuzioni
                        // Range test first, then two codes whose amount depends on the value:
                        // "1800" gives 43 and "3000" gives 139. With an empty value, -1 is kept
                        // and the method ends returning null.
                        if (codOggetto.CompareTo("511010") >= 0 && codOggetto.CompareTo("511999") <= 0)
                        {
                            //Giudizio di appello
                            originalContributo = 98;
                            isSingleContributo = false;
                        }
                        else
                        {
                            switch (codOggetto.Substring(1))
                            {
                                case "10001": //Causa allegata alla procedura di esecuzione con valore massimo 2.500
                                case "10002": //Causa allegata alla procedura di esecuzione con valore superiore a 2.500
                                    if (!string.IsNullOrEmpty(valoreCausa) && Convert.ToDouble(valoreCausa) <= 2500)
                                    {
                                        originalContributo = 43;
                                        isSingleContributo = false;
                                    }
                                    else if (!string.IsNullOrEmpty(valoreCausa))
                                    {
                                        originalContributo = 139;
                                        isSingleContributo = false;
                                    }
                                    break;
                                default: break;
                            } break;
                        }
                        break;
                    case "6"://Espropriazioni
                        // Only 610001 has a fixed 278; other codes starting with 6 fall to the
                        // full table.
                        switch (codOggetto.Substring(1))
                        {
                            case "10001":
                                originalContributo = 278;
                                isSingleContributo = false;
                                break;
                            default: break;
                        } break;
                    case "7"://Fallimentare
                        // The listed codes share the default branch, so every code starting with 7
                        // returns a fixed 0.
                        switch (codOggetto.Substring(1))
                        {
                                    case "00000": //Istanza per la dichiarazione di fallimento ex artt. 6 e 7 L.F.
                                    case "00001": //Reclamo dinanzi alla Corte d'Appello avverso il decreto che rigetta l'istanza di fallimento
                                    case "00002": //Causa allegata alla procedura fallimentare con valore massimo 2500
                                    case "00003": //Causa allegata alla procedura fallimentare con valore da 2500 a 5000
                                    case "00004": //Causa allegata alla procedura fallimentare con valore da 5001 a 26000
                                    case "00005": //Causa allegata alla procedura fallimentare con valore da 26001 a 52000
                                    case "00006": //Causa allegata alla procedura fallimentare con valore da 52001 a 260000
                                    case "00007": //Causa allegata alla procedura fallimentare con valore da 260001 a 520000
                                    case "00008": //Causa allegata alla procedura fallimentare con valore oltre 520000
                                    default:
                                        isSingleContributo = false;
                                        originalContributo = 0;
                                        break;
                        }
                        break;
                    default: break;
                }
            }

            // Fixed amounts return here regardless of valoreCausa, including 0.
            if (!isSingleContributo && originalContributo >= 0)
            {
                return originalContributo;
            }
            // Percentage to apply: the rule's own when it is a percentage rule, otherwise 100,
            // which covers unmatched codes and an empty codOggetto.
            decimal contributo = (isSingleContributo ? originalContributo : 100);
            // Example: "279705,28" parses to 279705.28, which is above 260000 and at most 520000,
            // so the band amount is 1214; at 100 percent the result is 1214.
            if (!string.IsNullOrEmpty(valoreCausa))
            {
                //esempio valoreCausa = "279705,28"
                decimal dValoreCausa = decimal.Parse(valoreCausa);
                decimal originale;
                // A value of exactly 0 takes 518, the same amount as the 26000 to 52000 band, not
                // the lowest band.
                if(dValoreCausa == 0.0M)
                {
                    originale = 518.0M;
                }
                else if (dValoreCausa <= 1100)
                {
                    originale = 43.0M;
                }
                else if (dValoreCausa <= 5200)
                {
                    originale = 98.0M;
                }
                else if (dValoreCausa <= 26000)
                {
                    originale = 237.0M;
                }
                else if (dValoreCausa <= 52000)
                {
                    originale = 518.0M;
                }
                else if (dValoreCausa <= 260000)
                {
                    originale = 759.0M;
                }
                else if (dValoreCausa <= 520000)
                {
                    originale = 1214.0M;
                }
                else
                {
                    originale = 1686.0M;
                }


                // Scales by the percentage, e.g. 237 at 50 percent gives 118.5, and at 100 the
                // band amount is unchanged.
                originale = originale * contributo / 100;
                return originale;
            }
            else
            {
                // Without a value, even a matched percentage rule yields null, so the caller
                // reports failure.
                return null;
            }
        }
        /// <summary>
        /// Only opens the dialog; the import itself happens in dialogoSfoglia_FileOk.
        /// </summary>
        private void _btnSfoglia_Click(object sender, EventArgs e)
        {
            // The Desktop is set first; SetPercorsoSfoglia runs after it for the PCT section and
            // gets the last word on the starting folder.
            dialogoSfoglia.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
            Utilita.SetPercorsoSfoglia(dialogoSfoglia, Utilita.SezioneAgenda.PCT);
            dialogoSfoglia.Filter = "File XML (*.xml)|*.xml|" +
                                                "File firmati (*.p7m)|*.p7m|" +
                                                "Tutti i file (*.*)|*.*";
            dialogoSfoglia.FilterIndex = 0;
            // The dialog result is ignored because FileOk does all the work.
            dialogoSfoglia.ShowDialog(this);
        }
        /// <summary>
        /// Replaces the receipt: the old file is deleted first, then the chosen file is copied into
        /// the attachments folder under Comuni.defaultNameRicevutaTelematica plus the original
        /// extension.
        /// </summary>
        private void dialogoSfoglia_FileOk(object sender, System.ComponentModel.CancelEventArgs e)
        {
            //recupero il percorso del file
            FileInfo fiFileScelto = new FileInfo(dialogoSfoglia.FileName);

            // se il file contenuto in textbox esite lo elimino
            if (!eliminaRicevuta(_pathRicevuta.Text.Trim()))
            {
                // Stops when the old receipt could not be deleted. e.Cancel is not set, so the
                // dialog still closes, and the old path stays in the box.
                return;
            }

            // Any failure in creating the folder or copying is shown to the user. By this point
            // the old receipt may already be deleted and the box cleared.
            try
            {
                // recupero il percorso della comunicazione
                string percorso = guida._pathCartellaAllegatiPCT;

                // controllo se esiste la sottocartella indicata come percorso
                if (!Directory.Exists(percorso))
                    Directory.CreateDirectory(percorso);

                //Aggiorno la data dell'ultima sfogliata
                Utilita.UpdatePercorsoSfoglia(dialogoSfoglia, Utilita.SezioneAgenda.PCT);

                // recupero l'estensione del file
                string estensione = fiFileScelto.Extension;
                // For a signed file the inner extension is kept too: "ricevuta.xml.p7m" loses
                // ".p7m" to give "ricevuta.xml", whose extension ".xml" is joined back into
                // ".xml.p7m".
                if (estensione == ".p7m")
                {
                    // per il p7m si deve forzare esempio.zip.p7m
                    FileInfo fiRicevuta = new FileInfo(fiFileScelto.Name.Substring(0, fiFileScelto.Name.Length - estensione.Length));
                    estensione = fiRicevuta.Extension + estensione;
                }

                // recupero percorso e nome comunicazione presente nella cartella allegati
                percorso += @"\" + Comuni.defaultNameRicevutaTelematica + estensione;

                //copio il file dal percorso selezionato alla cartella allegati PCT.
                File.Copy(dialogoSfoglia.FileName, percorso, true);

                //Imposto nella text box il percorso della comunicazione
                _pathRicevuta.Text = percorso;

                // Revalidates so the path field stops showing as invalid once the copied file
                // exists.
                controllaValidita();
            }
            catch (Exception ex)
            {
                MessageBox.Show("Non é stato possibile importare in locale la ricevuta telematica. \n" + "Eccezione: " + ex.Message, "Attenzione", MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
        }

        /// <summary>
        /// Removes the first EstremiPagamento control among the parent's children, then the
        /// Lottomatica node. With no parent or no children it returns at once, and the node is left
        /// in place.
        /// </summary>
        private void eliminaEstremiPagamento()
        {
            // The null checks run left to right, so _parent._elementi is only read once _parent is
            // known to be set.
            if (_parent == null || _parent == null || _parent._elementi == null || _parent._elementi.Controls.Count == 0)
            {
                return;
            }
            foreach (Controllo control in _parent._elementi.Controls)
            {
                if (control._elemento.sNome == "EstremiPagamento")
                {
                    control.elimina(true, false, true);
                    break;
                }
            }

            RimuoviNodoLottomatica();
        }

        /// <summary>
        /// Iterates over an ArrayList copy of the parent's nodes, so calling Remove inside the loop
        /// does not modify the collection being enumerated. Every node titled Lottomatica is
        /// detached, and LottoMaticaNode keeps the last one. Requires _parent to be set.
        /// </summary>
        public void RimuoviNodoLottomatica()
        {
            foreach (TreeNode node in new System.Collections.ArrayList(_parent._nodo.Nodes))
            {
                if (node.Text == "Lottomatica")
                {
                    LottoMaticaNode = node;
                    node.Remove();
                }
            }
        }

        /// <summary>
        /// Removes the first debito attribute control, which the class comment ties to a manually
        /// entered amount, then the Lottomatica node. It returns early, leaving the node, when
        /// there are no attributes.
        /// </summary>
        private void eliminaDebito()
        {
            if (_attributi == null)
            {
                return;
            }
            foreach (Controllo control in _attributi.Controls)
            {
                if (control._elemento.sNome == "debito")
                {
                    control.elimina(true, false, true);
                    break;
                }
            }
            RimuoviNodoLottomatica();
        }

        /// <summary>
        /// Keeps the flag, both labels, the checkbox image and Sfoglia in step. It does not touch
        /// the path text or validity; callers follow with controllaValidita.
        /// </summary>
        internal void disabilitaRicevutaTelematica()
        {
            if (this != null)
            {
                pagTelSelezionato = false;
                _lblPagTel.Enabled = false;
                _lblRicevuta.Enabled = false;             
                checkPagTel.ImageIndex = 0;
                _btnSfoglia.Enabled = false;
            }
        }

        /// <summary>
        /// Mirror of disabilitaRicevutaTelematica that sets the checked state. Sfoglia is enabled
        /// here, so a receipt can only be chosen while the toggle is on.
        /// </summary>
        internal void abilitaRicevutaTelematica()
        {
            if (this != null)
            {       
                pagTelSelezionato = true;
                _lblPagTel.Enabled = true;
                _lblRicevuta.Enabled = true;         
                checkPagTel.ImageIndex = 1;
                _btnSfoglia.Enabled = true;
            }
        }

        /// <summary>
        /// The current image decides the direction: image 1 means the user is turning the receipt
        /// off, and any other image means turning it on.
        /// </summary>
        private void checkPagTel_Click(object sender, EventArgs e)
        {
            if (checkPagTel.ImageIndex == 1)
            {
                // se ho espresso il consenso permetto, l'eliminazione...
                if (!disabilitaEliminaRicTel())
                {
                    // The user declined or the deletion failed: the toggle stays on and validity
                    // is not recomputed.
                    return;
                }
            }
            else
            {
                //se era disabilitata all'interno dei for che controllano se sono stati eliminati gli attributi del campo XML per il debito,
                // se era stato riempito in passato, le query immaginano di andare a leggere (che nemmeno viene eseguita, quindi va su caselle vuote), 
                // ma se le caselle sono ancora disabilitate/colorate va in exception
                // in più si eliminano le caselle a seconda se si è scelto il contributo unificato o il pagamento telematico
                abilitaRicevutaTelematica();
                // Turning the receipt on removes the debito attribute and the EstremiPagamento
                // element, each followed by the Lottomatica node removal.
                eliminaDebito();
                eliminaEstremiPagamento();

            }
            //quando premo il pulsante per selezionare / deselezionare la spunta visualizzo stato validità
            controllaValidita();
        }

        /// <summary>
        /// Controlla la validità dell'elemento corrente
        /// </summary>
        protected override void controllaValidita()
        {
            //Aggiorno lo stato di validità del campo.
            aggiornaValidita();
        }

        //Aggiorna la validità dell'elemento visualizzato
        internal protected override void aggiornaValidita()
        {
            // Returns while the controls are not yet created, since the checks below dereference
            // both.
            if (_edit == null || _pathRicevuta == null)
                return;

            //Stato di validità dell'elemento.
            bool valido = true;
            
            //Stato di validità del importo.
            bool validoContrUnificato = isImportoValido(_edit.Text);
            // An invalid amount colours the box and the name label and marks the whole element
            // invalid.
            if (validoContrUnificato)
            {
                _edit.BackColor = SystemColors.Window;
                _lbNome.ForeColor = SystemColors.ControlText;
            }
            else
            {
                _edit.BackColor = Comuni._sfondoInvalido;
                _lbNome.ForeColor = Comuni._coloreInvalido;
                valido = false;
            }
            // Shows or clears the error marker on the name label to match the amount check.
            SetErrorProvider(validoContrUnificato, _lbNome);

            //Stato di validità del campo ricevuta telematica  
            bool validoRicevuta = !pagTelSelezionato || File.Exists(_pathRicevuta.Text);
            // The receipt passes when the toggle is off, or when it is on and the shown file
            // exists; toggle on with an empty path fails.
            if (validoRicevuta)
            {
                _pathRicevuta.BackColor = SystemColors.Window;
                _lblRicevuta.ForeColor = SystemColors.ControlText;
                _lblPagTel.ForeColor = SystemColors.ControlText;
            }
            else
            {
                _pathRicevuta.BackColor = Comuni._sfondoInvalido;
                _lblRicevuta.ForeColor = Comuni._coloreInvalido;
                _lblPagTel.ForeColor = Comuni._coloreInvalido;
                valido = false;
            }

            // The element is valid only when both the amount and the receipt pass.
            setValido(valido);
        }
        
        private void _btnTabellaCU_Click(object sender, EventArgs e)
        {
            ApriTabellaContributoUnificato();
        }

        /// <summary>
        /// The table is a PDF under "File Ausiliari" in the startup folder. A missing file gets a
        /// warning showing the expected path.
        /// </summary>
        private void ApriTabellaContributoUnificato()
        {
            string percorsoTabella = Application.StartupPath + @"\File Ausiliari\TabellaCU.pdf";

            //Controllo l'esistenza del file tabella.
            if (!File.Exists(percorsoTabella))
            {
                MessageBox.Show("Tabella Contributo Unificato non trovata! " +
                                        "\nPercorso predefinito: " + percorsoTabella, "Attenzione",
                                MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            //Carico il file e catturo eventuali eccezioni.
            try
            {
                // Hands the path to Process.Start to open the PDF; any exception is caught and its
                // message shown.
                Process.Start(percorsoTabella);
            }
            catch (Exception ex)
            {
                MessageBox.Show(    "Errore durante l'apertura della Tabella Contributo Unificato." +
                                        "\nDettaglio errore: " + ex.Message, "Attenzione",
                                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Returns true when there is nothing to delete (empty path or missing file) or when the
        /// deletion succeeded. It returns false only after showing an error.
        /// </summary>
        public bool eliminaRicevuta(string percorsoRicevutaTelematica)
        {
            //recupero percorso e nome comunicazione presente nella cartella allegati
            try
            {
                // se non è valorizzato return true
                if (string.IsNullOrEmpty(percorsoRicevutaTelematica) || !File.Exists(percorsoRicevutaTelematica))
                {
                    return true;
                }

                FileInfo fi = new FileInfo(percorsoRicevutaTelematica);
                // Clears the read-only flag first, because FileInfo.Delete fails on a read-only
                // file.
                fi.IsReadOnly = false;
                fi.Delete();
                // Empties the box so later validity checks see no receipt.
                _pathRicevuta.Text = "";
                return true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(    "Non é stato possibile eliminare la precedente ricevuta telematica. \n" +
                                        "Dettaglio errore: " + ex.Message, "Attenzione", 
                                        MessageBoxButtons.OK, MessageBoxIcon.Stop);
                return false;
            }
        }

        /// <summary>
        /// Returns true once the toggle is off, whether or not a file existed. It returns false
        /// when the user answers No or the deletion fails, leaving the toggle on.
        /// </summary>
        public bool disabilitaEliminaRicTel()
        {
            // quando clicco sulla spunta controllo se esiste la ricevuta, se è così chiedo conferma per eliminarla
            string percorsoRicevutaTelematica = _pathRicevuta.Text.Trim();
            if (!string.IsNullOrEmpty(percorsoRicevutaTelematica) && File.Exists(percorsoRicevutaTelematica))
            {
                // ho cliccato la spunta con file selezionato: chiedo conferma di voler eliminare il file
                if (MessageBox.Show(    "Proseguendo con l'operazione corrente la ricevuta telematica caricata in precedenza sarà eliminata. Continuare?",
                                        "Attenzione", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.Yes)
                {
                    // cancello e se ci riesco lo disabilito
                    if (eliminaRicevuta(percorsoRicevutaTelematica))
                    {
                        disabilitaRicevutaTelematica();
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }
            else
            {
                // nessuna ricevuta presente: disabilito direttamente
                disabilitaRicevutaTelematica();
            }

            return true;
        }

        /// <summary>
        /// Reads the amount saved for the current practice from the database. A missing value sets
        /// the element value to null and empties the box.
        /// </summary>
        private void _btnImportaContributoUnificato_Click(object sender, EventArgs e)
        {
            DatabaseConnector connector = new DatabaseConnector(_guida.Dati.CodPratica, TipoDato.CONTRIBUTOUNIFICATO);
            connector.Read();
            double? contributoUnificato = connector.getContributoUnificato();

            string sContributo = "";
            if (contributoUnificato != null)
            {
                // The double is turned to text with ToString and then formatted by
                // Comuni.formattaStringaEuro, before being stored in the element and shown in the
                // box.
                sContributo = Comuni.formattaStringaEuro(contributoUnificato.ToString());
                _elemento.sValore = sContributo;
            }
            else
            {
                _elemento.sValore = null;
            }
            _edit.Text = sContributo;
            controllaValidita();
            // The connector is disposed only after its value has been read and shown.
            connector.Dispose();
        }

        private void _lblVerificareContributo_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            ApriTabellaContributoUnificato();
        }

        /// <summary>
        /// Read-only mode disables every input here. Nothing in this method re-enables them when
        /// the mode is off.
        /// </summary>
        internal protected override void ImpostaModalitaVisualizzazione()
        {
            if (guida.Dati.ModalitàSolaLettura)
            {
                _toolbar.Enabled = false;
                _btnImportaContributoUnificato.Enabled = false;
                _btnCalcCU.Enabled = false;
                _edit.ReadOnly = true;
                checkPagTel.Enabled = false;
                _pathRicevuta.Enabled = false;
                _btnSfoglia.Enabled = false;
            }
        }

        #endregion

        /// <summary>
        /// Opens the online payment page through UtilitaInternet.ApriUrlWeb; nothing is read back
        /// from it.
        /// </summary>
        private void BtnPagaContributo_Click(object sender, EventArgs e)
        {
            // Url della pagina per effettuare i pagamenti del Cu e delle Marche
            string urlWeb = "https://pst.giustizia.it/PST/authentication/it/pst_ar.wp";
            UtilitaInternet.ApriUrlWeb(urlWeb, false);
        }

        #region Codice generato da Progettazione componenti

        /// <summary>
        /// Designer layout. The buttons join the inherited _pnDisabilitabile next to _edit, the
        /// receipt panel is placed at y 22 below the amount row, and checkboxImages supplies the
        /// two toggle images, index 0 and index 1.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ImportoContributoUnificato));
            this._btnCalcCU = new System.Windows.Forms.PictureBox();
            this._ttCalcola = new System.Windows.Forms.ToolTip(this.components);
            this._btnTabellaCU = new System.Windows.Forms.PictureBox();
            this._btnImportaContributoUnificato = new System.Windows.Forms.PictureBox();
            this._lblVerificareContributo = new System.Windows.Forms.LinkLabel();
            this._pannelloPagTel = new System.Windows.Forms.Panel();
            this._lblRicevuta = new System.Windows.Forms.Label();
            this._lblPagTel = new System.Windows.Forms.Label();
            this.checkPagTel = new System.Windows.Forms.Button();
            this.checkboxImages = new System.Windows.Forms.ImageList(this.components);
            this._btnSfoglia = new System.Windows.Forms.Button();
            this._pathRicevuta = new System.Windows.Forms.TextBox();
            this.dialogoSfoglia = new System.Windows.Forms.OpenFileDialog();
            this.BtnPagaContributo = new System.Windows.Forms.Button();
            this._pnDisabilitabile.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._btnCalcCU)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._btnTabellaCU)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._btnImportaContributoUnificato)).BeginInit();
            this._pannelloPagTel.SuspendLayout();
            this.SuspendLayout();
            // 
            // _edit
            // 
            this._edit.Size = new System.Drawing.Size(110, 20);
            this._edit.TabIndex = 1;
            // 
            // _pnDisabilitabile
            // 
            this._pnDisabilitabile.Controls.Add(this.BtnPagaContributo);
            this._pnDisabilitabile.Controls.Add(this._lblVerificareContributo);
            this._pnDisabilitabile.Controls.Add(this._btnImportaContributoUnificato);
            this._pnDisabilitabile.Controls.Add(this._btnTabellaCU);
            this._pnDisabilitabile.Controls.SetChildIndex(this._btnTabellaCU, 0);
            this._pnDisabilitabile.Controls.SetChildIndex(this._edit, 0);
            this._pnDisabilitabile.Controls.SetChildIndex(this._attributi, 0);
            this._pnDisabilitabile.Controls.SetChildIndex(this._btnImportaContributoUnificato, 0);
            this._pnDisabilitabile.Controls.SetChildIndex(this._lblVerificareContributo, 0);
            this._pnDisabilitabile.Controls.SetChildIndex(this.BtnPagaContributo, 0);
            // 
            // _btnCalcCU
            // 
            this._btnCalcCU.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("_btnCalcCU.BackgroundImage")));
            this._btnCalcCU.Cursor = System.Windows.Forms.Cursors.Hand;
            this._btnCalcCU.InitialImage = ((System.Drawing.Image)(resources.GetObject("_btnCalcCU.InitialImage")));
            this._btnCalcCU.Location = new System.Drawing.Point(162, 2);
            this._btnCalcCU.Name = "_btnCalcCU";
            this._btnCalcCU.Size = new System.Drawing.Size(16, 16);
            this._btnCalcCU.TabIndex = 9;
            this._btnCalcCU.TabStop = false;
            this._ttCalcola.SetToolTip(this._btnCalcCU, "Calcola contributo unificato");
            this._btnCalcCU.Click += new System.EventHandler(this._btnCalcCU_Click);
            // 
            // _btnTabellaCU
            // 
            this._btnTabellaCU.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("_btnTabellaCU.BackgroundImage")));
            this._btnTabellaCU.Cursor = System.Windows.Forms.Cursors.Hand;
            this._btnTabellaCU.Location = new System.Drawing.Point(400, 3);
            this._btnTabellaCU.Name = "_btnTabellaCU";
            this._btnTabellaCU.Size = new System.Drawing.Size(16, 16);
            this._btnTabellaCU.TabIndex = 11;
            this._btnTabellaCU.TabStop = false;
            this._ttCalcola.SetToolTip(this._btnTabellaCU, "Mostra tabella contributo unificato");
            this._btnTabellaCU.Click += new System.EventHandler(this._btnTabellaCU_Click);
            // 
            // _btnImportaContributoUnificato
            // 
            this._btnImportaContributoUnificato.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("_btnImportaContributoUnificato.BackgroundImage")));
            this._btnImportaContributoUnificato.Cursor = System.Windows.Forms.Cursors.Hand;
            this._btnImportaContributoUnificato.InitialImage = null;
            this._btnImportaContributoUnificato.Location = new System.Drawing.Point(143, 2);
            this._btnImportaContributoUnificato.Name = "_btnImportaContributoUnificato";
            this._btnImportaContributoUnificato.Size = new System.Drawing.Size(16, 16);
            this._btnImportaContributoUnificato.TabIndex = 12;
            this._btnImportaContributoUnificato.TabStop = false;
            this._ttCalcola.SetToolTip(this._btnImportaContributoUnificato, "Recupera il contributo unificato dalla pratica");
            this._btnImportaContributoUnificato.Click += new System.EventHandler(this._btnImportaContributoUnificato_Click);
            // 
            // _lblVerificareContributo
            // 
            this._lblVerificareContributo.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this._lblVerificareContributo.Cursor = System.Windows.Forms.Cursors.Hand;
            this._lblVerificareContributo.ForeColor = System.Drawing.Color.Crimson;
            this._lblVerificareContributo.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this._lblVerificareContributo.LinkColor = System.Drawing.Color.Crimson;
            this._lblVerificareContributo.Location = new System.Drawing.Point(425, 4);
            this._lblVerificareContributo.Name = "_lblVerificareContributo";
            this._lblVerificareContributo.Size = new System.Drawing.Size(175, 38);
            this._lblVerificareContributo.TabIndex = 13;
            this._lblVerificareContributo.TabStop = true;
            this._lblVerificareContributo.Text = "Si raccomanda di verificare l'esattezza del contributo calcolato prima di procedere al pagamento";
            this._ttCalcola.SetToolTip(this._lblVerificareContributo, "Mostra tabella contributo unificato");
            this._lblVerificareContributo.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this._lblVerificareContributo_LinkClicked);
            // 
            // _pannelloPagTel
            // 
            this._pannelloPagTel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this._pannelloPagTel.Controls.Add(this._lblRicevuta);
            this._pannelloPagTel.Controls.Add(this._lblPagTel);
            this._pannelloPagTel.Controls.Add(this.checkPagTel);
            this._pannelloPagTel.Controls.Add(this._btnSfoglia);
            this._pannelloPagTel.Controls.Add(this._pathRicevuta);
            this._pannelloPagTel.Location = new System.Drawing.Point(0, 22);
            this._pannelloPagTel.Name = "_pannelloPagTel";
            this._pannelloPagTel.Size = new System.Drawing.Size(600, 26);
            this._pannelloPagTel.TabIndex = 10;
            // 
            // _lblRicevuta
            // 
            this._lblRicevuta.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._lblRicevuta.Location = new System.Drawing.Point(296, 6);
            this._lblRicevuta.Name = "_lblRicevuta";
            this._lblRicevuta.Size = new System.Drawing.Size(53, 13);
            this._lblRicevuta.TabIndex = 6;
            this._lblRicevuta.Text = "Ricevuta: ";
            // 
            // _lblPagTel
            // 
            this._lblPagTel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._lblPagTel.Location = new System.Drawing.Point(42, 6);
            this._lblPagTel.Name = "_lblPagTel";
            this._lblPagTel.Size = new System.Drawing.Size(177, 13);
            this._lblPagTel.TabIndex = 5;
            this._lblPagTel.Text = "Pagamento telematico già effettuato";
            // 
            // checkPagTel
            // 
            this.checkPagTel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.checkPagTel.FlatAppearance.BorderSize = 0;
            this.checkPagTel.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(224, 224, 224);
            this.checkPagTel.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.checkPagTel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.checkPagTel.ImageIndex = 0;
            this.checkPagTel.ImageList = this.checkboxImages;
            this.checkPagTel.Location = new System.Drawing.Point(1, 4);
            this.checkPagTel.Name = "checkPagTel";
            this.checkPagTel.Size = new System.Drawing.Size(17, 15);
            this.checkPagTel.TabIndex = 2;
            this.checkPagTel.UseVisualStyleBackColor = true;
            this.checkPagTel.Click += new System.EventHandler(this.checkPagTel_Click);
            // 
            // checkboxImages
            // 
            this.checkboxImages.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("checkboxImages.ImageStream")));
            this.checkboxImages.TransparentColor = System.Drawing.Color.Transparent;
            this.checkboxImages.Images.SetKeyName(0, "");
            this.checkboxImages.Images.SetKeyName(1, "");
            // 
            // _btnSfoglia
            // 
            this._btnSfoglia.Enabled = false;
            this._btnSfoglia.Location = new System.Drawing.Point(530, 2);
            this._btnSfoglia.Name = "_btnSfoglia";
            this._btnSfoglia.Size = new System.Drawing.Size(62, 23);
            this._btnSfoglia.TabIndex = 4;
            this._btnSfoglia.Text = "&Sfoglia...";
            this._btnSfoglia.UseVisualStyleBackColor = true;
            this._btnSfoglia.Click += new System.EventHandler(this._btnSfoglia_Click);
            // 
            // _pathRicevuta
            // 
            this._pathRicevuta.Location = new System.Drawing.Point(355, 3);
            this._pathRicevuta.Name = "_pathRicevuta";
            this._pathRicevuta.ReadOnly = true;
            this._pathRicevuta.Size = new System.Drawing.Size(171, 20);
            this._pathRicevuta.TabIndex = 3;
            this._pathRicevuta.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // dialogoSfoglia
            // 
            this.dialogoSfoglia.InitialDirectory = "%userprofile%";
            this.dialogoSfoglia.FileOk += new System.ComponentModel.CancelEventHandler(this.dialogoSfoglia_FileOk);
            // 
            // BtnPagaContributo
            // 
            this.BtnPagaContributo.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.BtnPagaContributo.Image = ((System.Drawing.Image)(resources.GetObject("BtnPagaContributo.Image")));
            this.BtnPagaContributo.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.BtnPagaContributo.Location = new System.Drawing.Point(312, 0);
            this.BtnPagaContributo.Margin = new System.Windows.Forms.Padding(0);
            this.BtnPagaContributo.Name = "BtnPagaContributo";
            this.BtnPagaContributo.Size = new System.Drawing.Size(75, 21);
            this.BtnPagaContributo.TabIndex = 14;
            this.BtnPagaContributo.Text = "PAGA";
            this.BtnPagaContributo.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this._ttCalcola.SetToolTip(this.BtnPagaContributo, "Vai al sito per pagare il contributo unificato");
            this.BtnPagaContributo.UseVisualStyleBackColor = true;
            this.BtnPagaContributo.Click += new System.EventHandler(this.BtnPagaContributo_Click);
            // 
            // ImportoContributoUnificato
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._pannelloPagTel);
            this.Controls.Add(this._btnCalcCU);
            this.Name = "ImportoContributoUnificato";
            this.Size = new System.Drawing.Size(600, 48);
            this.Controls.SetChildIndex(this._lbDescrizione, 0);
            this.Controls.SetChildIndex(this._pnDisabilitabile, 0);
            this.Controls.SetChildIndex(this._lbNome, 0);
            this.Controls.SetChildIndex(this._toolbar, 0);
            this.Controls.SetChildIndex(this._btnCalcCU, 0);
            this.Controls.SetChildIndex(this._pannelloPagTel, 0);
            this._pnDisabilitabile.ResumeLayout(false);
            this._pnDisabilitabile.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._btnCalcCU)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._btnTabellaCU)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._btnImportaContributoUnificato)).EndInit();
            this._pannelloPagTel.ResumeLayout(false);
            this._pannelloPagTel.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
