/*
 * Binds a tree element to one envelope attachment by storing the attachment's IdRefXml in the
 * element's sValore. The Carica button adds an attachment through guida._imbustamento and shows
 * its path in a read-only text box. Every text change rechecks validity and writes the reference
 * back to the element. Static helpers look attachments up by IdRefXml and generate new identifiers
 * that no existing attachment uses. EditMultiLine is a multi-line text variant of Edit that has a
 * special tooltip for the "domanda" element and becomes read-only in read-only mode.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using BrightIdeasSoftware;
using PCTLib;
using Utilities;

namespace PCTAlbero
{
    public class IdAllegato : Controllo
    {
        #region Variabili

        /// <summary>
        /// The attachment currently linked, or null when none is linked. It is set by the
        /// constructor lookup and by BtnCarica_Click, and cleared by EliminaFile.
        /// </summary>
        public AllegatoBusta AllegatoID;
        private Button BtnCarica;
        private TextBox TxtFile;
        protected ToolBar _toolbarVisualizza;
        private ToolBarButton _btVisualizza;
        private ImageList _imgLstVisualizza;
        private System.ComponentModel.IContainer components;
        public Label _lbDescrizione;
        #endregion

        public IdAllegato()
        {
            InitializeComponent();
        }
        internal IdAllegato(Elemento elemento, TreeNodeCollection nodi, int nPos, SequenceToplevel parent, GuidaAdAlbero guida)
            : base(elemento, nodi, true, parent, guida)
        {
            // When an attachment is found, setting TxtFile.Text fires TxtFile_TextChanged, which
            // rechecks validity and rewrites sValore. When none is found, validity is computed
            // directly from the empty box.
            InitializeComponent();

            //se l'elemento proviene da un documento importato l'allegato dovrà già esistere, altrimenti sarà null
            AllegatoID = !string.IsNullOrWhiteSpace(elemento.sValore) ? GetAllegato(guida, elemento.sValore) : null;

            if (AllegatoID != null)
            {
                TxtFile.Text = AllegatoID.file.FullName;
            }
            else
            {
                controllaValidita();
            }

            _lbNome.Text = "File corrispondente:";
            aggiornaValidita();
        }

        /// <summary>
        /// Imposta la validità dell'elemento: è valido se è valido il contenuto e l'elemento è eliminabile oppure non è vuoto
        /// </summary>
        protected internal override void setValido(bool bContenutoValido)
        {
            // A file counts as present when the element can be removed or the box is non-blank.
            // For example, an optional element with an empty box passes, while a mandatory one
            // with an empty box fails even when bContenutoValido is true.
            bool bFilePresente = _elemento.eliminabile() || (TxtFile != null && !string.IsNullOrWhiteSpace(TxtFile.Text));

            // Colours are refreshed and the parent is notified only when the combined result
            // differs from the stored flag, which avoids repeated notifications up the tree.
            if ((bContenutoValido & bFilePresente) != _bContenutoValido)
            {
                _bContenutoValido = bContenutoValido;
                aggiornaValidita();
                NotificaAlPadreValiditaFiglioCambiata();
            }
        }
        protected internal override void aggiornaValidita()
        {
            // Returns early while the text box or the element is not yet set, so calls made before
            // the control is built do nothing.
            if (TxtFile == null || _elemento == null) return;
            base.aggiornaValidita();
            // The invalid background is shown only for elements in the USATO state; elements in
            // other states keep the normal window colour.
            if (!valido && _elemento.nStato == Elemento.Stato.USATO)
                TxtFile.BackColor = Comuni._sfondoInvalido;
            else
                TxtFile.BackColor = SystemColors.Window;
        }
        protected internal override void setAbilitato(bool bAbilitato)
        {
            base.setAbilitato(bAbilitato);
            if (_lbDescrizione != null)
                _lbDescrizione.Enabled = _bAbilitato;
        }

        /// <summary>
        /// Controlla che il controllo contenga un valore valido
        /// </summary>
        protected virtual void controllaValidita()
        {
            if (_elemento == null) return;
            bool valido = !string.IsNullOrWhiteSpace(TxtFile.Text);
            setValido(valido);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(IdAllegato));
            this._lbDescrizione = new System.Windows.Forms.Label();
            this.BtnCarica = new System.Windows.Forms.Button();
            this.TxtFile = new System.Windows.Forms.TextBox();
            this._toolbarVisualizza = new System.Windows.Forms.ToolBar();
            this._btVisualizza = new System.Windows.Forms.ToolBarButton();
            this._imgLstVisualizza = new System.Windows.Forms.ImageList(this.components);
            this._pnDisabilitabile.SuspendLayout();
            this.SuspendLayout();
            // 
            // _lbNome
            // 
            this._lbNome.AutoSize = true;
            this._lbNome.ForeColor = System.Drawing.Color.Crimson;
            this._lbNome.Location = new System.Drawing.Point(44, 8);
            this._lbNome.Size = new System.Drawing.Size(0, 13);
            // 
            // _pnDisabilitabile
            // 
            this._pnDisabilitabile.Controls.Add(this._toolbarVisualizza);
            this._pnDisabilitabile.Controls.Add(this.BtnCarica);
            this._pnDisabilitabile.Controls.Add(this.TxtFile);
            this._pnDisabilitabile.Size = new System.Drawing.Size(600, 30);
            this._pnDisabilitabile.Controls.SetChildIndex(this._attributi, 0);
            this._pnDisabilitabile.Controls.SetChildIndex(this.TxtFile, 0);
            this._pnDisabilitabile.Controls.SetChildIndex(this.BtnCarica, 0);
            this._pnDisabilitabile.Controls.SetChildIndex(this._toolbarVisualizza, 0);
            // 
            // _tooltip
            // 
            this._tooltip.AutoPopDelay = 5000;
            this._tooltip.InitialDelay = 200;
            this._tooltip.ReshowDelay = 100;
            // 
            // _lbDescrizione
            // 
            this._lbDescrizione.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right));
            this._lbDescrizione.BackColor = System.Drawing.Color.LightGoldenrodYellow;
            this._lbDescrizione.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this._lbDescrizione.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._lbDescrizione.Location = new System.Drawing.Point(198, 0);
            this._lbDescrizione.Name = "_lbDescrizione";
            this._lbDescrizione.Size = new System.Drawing.Size(402, 20);
            this._lbDescrizione.TabIndex = 8;
            // 
            // BtnCarica
            // 
            this.BtnCarica.Image = ((System.Drawing.Image)(resources.GetObject("BtnCarica.Image")));
            this.BtnCarica.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.BtnCarica.Location = new System.Drawing.Point(524, 1);
            this.BtnCarica.Name = "BtnCarica";
            this.BtnCarica.Size = new System.Drawing.Size(75, 28);
            this.BtnCarica.TabIndex = 253;
            this.BtnCarica.Text = "Carica";
            this.BtnCarica.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._tooltip.SetToolTip(this.BtnCarica, "Carica l\'allegato");
            this.BtnCarica.UseVisualStyleBackColor = true;
            this.BtnCarica.Click += new System.EventHandler(this.BtnCarica_Click);
            // 
            // TxtFile
            // 
            this.TxtFile.Location = new System.Drawing.Point(198, 5);
            this.TxtFile.Name = "TxtFile";
            this.TxtFile.ReadOnly = true;
            this.TxtFile.Size = new System.Drawing.Size(320, 20);
            this.TxtFile.TabIndex = 252;
            this.TxtFile.TabStop = false;
            this.TxtFile.TextChanged += new System.EventHandler(this.TxtFile_TextChanged);
            // 
            // _toolbarVisualizza
            // 
            this._toolbarVisualizza.Appearance = System.Windows.Forms.ToolBarAppearance.Flat;
            this._toolbarVisualizza.AutoSize = false;
            this._toolbarVisualizza.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
            this._btVisualizza});
            this._toolbarVisualizza.ButtonSize = new System.Drawing.Size(14, 14);
            this._toolbarVisualizza.Cursor = System.Windows.Forms.Cursors.Hand;
            this._toolbarVisualizza.Divider = false;
            this._toolbarVisualizza.Dock = System.Windows.Forms.DockStyle.None;
            this._toolbarVisualizza.DropDownArrows = true;
            this._toolbarVisualizza.ImageList = this._imgLstVisualizza;
            this._toolbarVisualizza.Location = new System.Drawing.Point(176, 5);
            this._toolbarVisualizza.Name = "_toolbarVisualizza";
            this._toolbarVisualizza.ShowToolTips = true;
            this._toolbarVisualizza.Size = new System.Drawing.Size(22, 20);
            this._toolbarVisualizza.TabIndex = 256;
            this._tooltip.SetToolTip(this._toolbarVisualizza, "Mostra il file");
            this._toolbarVisualizza.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this._toolbarVisualizza_ButtonClick);
            // 
            // _btVisualizza
            // 
            this._btVisualizza.ImageIndex = 0;
            this._btVisualizza.Name = "_btVisualizza";
            // 
            // _imgLstVisualizza
            // 
            this._imgLstVisualizza.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("_imgLstVisualizza.ImageStream")));
            this._imgLstVisualizza.TransparentColor = System.Drawing.Color.Transparent;
            this._imgLstVisualizza.Images.SetKeyName(0, "");
            // 
            // IdAllegato
            // 
            this.Controls.Add(this._lbDescrizione);
            this.Name = "IdAllegato";
            this.Size = new System.Drawing.Size(600, 30);
            this.Controls.SetChildIndex(this._lbDescrizione, 0);
            this.Controls.SetChildIndex(this._pnDisabilitabile, 0);
            this.Controls.SetChildIndex(this._lbNome, 0);
            this.Controls.SetChildIndex(this._toolbar, 0);
            this._pnDisabilitabile.ResumeLayout(false);
            this._pnDisabilitabile.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        protected internal override void ImpostaModalitaVisualizzazione()
        {
            if (guida.Dati.ModalitàSolaLettura)
            {
                this._toolbar.Enabled = false;
                BtnCarica.Enabled = false;
            }
        }

        private void BtnCarica_Click(object sender, EventArgs e)
        {
            //se è già stato incluso un file, e si vuole cambiarlo, elimina il files esistente
            if (AllegatoID != null)
            {
                // Choosing Cancel keeps the current attachment. Choosing OK deletes it before a
                // new one is added, so if AggiungiAllegato then returns null the element is left
                // with no attachment and an empty box.
                if (MessageBox.Show("Se si prosegue l'allegato corrente verrà eliminato, proseguire?", "", MessageBoxButtons.OKCancel,
                MessageBoxIcon.Warning) == DialogResult.Cancel) return;

                EliminaFile();
            }

            // The new attachment is created in the folder of the current practice's documents; a
            // null result leaves the text box unchanged.
            AllegatoID = guida._imbustamento.AggiungiAllegato(true, Comuni.GetFolderDocumentiPratica(guida.Dati.CodPratica), null, null, null, true);
            if (AllegatoID != null)
                TxtFile.Text = AllegatoID.file.FullName;
        }

        private void _toolbarVisualizza_ButtonClick(object sender, ToolBarButtonClickEventArgs e)
        {
            if (e.Button.Name == _btVisualizza.Name)
                PCTLib.Comuni.ApriFileFromTextBox(this, TxtFile);
        }

        private void TxtFile_TextChanged(object sender, EventArgs e)
        {
            //aggiorna il nodo e la validità
            controllaValidita();
            // In read-only mode sValore is never touched. Otherwise it holds the IdRefXml while a
            // linked file is shown, and an empty string in every other case.
            if (!guida.Dati.ModalitàSolaLettura)
            {
                if (!string.IsNullOrWhiteSpace(TxtFile.Text) && AllegatoID != null)
                    _elemento.sValore = AllegatoID.IdRefXml;
                else
                    _elemento.sValore = "";
            }
        }

        /// <summary>
        /// Removes the attachment from the envelope, then clears the box. The cleared text fires
        /// TxtFile_TextChanged, which empties sValore and rechecks validity.
        /// </summary>
        public void EliminaFile()
        {
            if (AllegatoID != null)
            {
                guida._imbustamento.EliminaAllegato(AllegatoID);
                AllegatoID = null;
            }
            TxtFile.Clear();
        }

        public static AllegatoBusta GetAllegato(GuidaAdAlbero guida, string IdRefXml)
        {
            if (guida == null || string.IsNullOrWhiteSpace(IdRefXml)) return null;
            // Matching ignores case, and the first matching attachment wins.
            return guida.Dati.Allegati.FirstOrDefault(all => all.IdRefXml.EqualsIgnoreCase(IdRefXml));
        }

        public static string GeneraNuovoIdRefXml_ConControlloUnivocità(GuidaAdAlbero guida)
        {
            string nuovoId = "";
            // Keeps generating identifiers until it gets one that is non-blank and used by no
            // existing attachment, ignoring case. The loop ends only when generaID yields a value
            // not already taken.
            while (string.IsNullOrWhiteSpace(nuovoId) || guida.Dati.Allegati.Any(all => all.IdRefXml.EqualsIgnoreCase(nuovoId)))
            {
                nuovoId = GeneraNuovoIdRefXml();
            }

            return nuovoId;
        }
        public static string GeneraNuovoIdRefXml()
        {
            return "IdAllegatoTemp_ALE_" + Comuni.generaID();
        }
    }

    public class EditMultiLine : Edit
    {
        /// <summary>
        /// Progettazione
        /// </summary>
        public EditMultiLine()
        {
            InitializeComponent();
        }
        internal EditMultiLine(Elemento elemento, TreeNodeCollection nodi, int nPos, SequenceToplevel parent, GuidaAdAlbero guida)
            : base(elemento, nodi, nPos, parent, guida)
        {
            InitializeComponent();
            // Only the element named "domanda" gets this tooltip, on both the text field and its
            // label.
            if (elemento.sNome == "domanda")
            {
                _tooltip.SetToolTip(_edit, "Testo della domanda o delle conclusioni, come riportate nell'atto di parte");
                _tooltip.SetToolTip(_lbNome, "Testo della domanda o delle conclusioni, come riportate nell'atto di parte");
            }

            //inizializzazione elemento per il form wizard
            if (_elemento.nStato == PCTLib.Elemento.Stato.SEGNAPOSTO)
                this.Height = getAltezzaMinima();
        }

        protected internal override void ImpostaModalitaVisualizzazione()
        {
            if (guida.Dati.ModalitàSolaLettura)
            {
                this._toolbar.Enabled = false;
                this._edit.ReadOnly = true;
            }
        }

        /// <summary>
        /// The text field accepts up to 30000 characters over several lines, with a vertical scroll
        /// bar.
        /// </summary>
        private void InitializeComponent()
        {
            this._pnDisabilitabile.SuspendLayout();
            this.SuspendLayout();
            // 
            // _edit
            // 
            this._edit.MaxLength = 30000;
            this._edit.Multiline = true;
            this._edit.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this._edit.Size = new System.Drawing.Size(402, 83);
            this._edit.TabIndex = 4;
            // 
            // _pnDisabilitabile
            // 
            this._pnDisabilitabile.Size = new System.Drawing.Size(600, 84);
            // 
            // EditMultiLine
            // 
            this.Name = "EditMultiLine";
            this.Size = new System.Drawing.Size(600, 84);
            this._pnDisabilitabile.ResumeLayout(false);
            this._pnDisabilitabile.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
