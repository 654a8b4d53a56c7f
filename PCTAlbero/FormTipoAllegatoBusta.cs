/*
 * Shows a modal dialog where the user picks one attachment typology and one file type to apply to
 * the attachments being enveloped. Each constructor builds the controls and hands the two lists to
 * CaricaForm, which fills both combo boxes and preselects entries. It then either confirms at
 * once, when neither combo is enabled, or blocks in ShowDialog. ConfermaScelta is the step that
 * writes the public fields TipologiaAllegato and TipoFile and closes the form. Because the
 * constructor itself shows the dialog, the caller reads the two fields after construction returns.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using BrightIdeasSoftware;
using PCTLib;
using static PCTAlbero.Imbustamento;
using System.Windows.Forms;

namespace PCTAlbero
{
    public class FormTipoAllegatoBusta : Form
    {        
        /// <summary>
        /// Written only by ConfermaScelta, together with TipoFile; until then both fields keep
        /// their default values.
        /// </summary>
        public TipologieAllegatiDoc TipologiaAllegato;
        public TipoFileAllegato TipoFile;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ComboBox CmbTipologia;
        private System.Windows.Forms.Button BtnConferma;
        private System.Windows.Forms.Label LblSelezionare;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox CmbTipoFile;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ErrorProvider ErrorProvider;
                
        /// <summary>
        /// Il costruttore è il cuore di questo Form: l'utente può selezionare le proprietà da applicare agli allegati prima di finire l'imbustamento
        /// </summary>        
        public FormTipoAllegatoBusta(List<TipologieAllegatiDoc> TipologieAllegati, List<TipoFileAllegato> TipiDiFile)
        {
            InitializeComponent();
            CaricaForm(TipologieAllegati, TipiDiFile);
        }

        /// <summary>
        /// Il costruttore è il cuore di questo Form: l'utente può selezionare le proprietà da applicare agli allegati prima di finire l'imbustamento
        /// </summary>        
        public FormTipoAllegatoBusta(List<TipologieAllegatiDoc> TipologieAllegati, List<TipoFileAllegato> TipiDiFile, TipologieAllegatiDoc TipologiaDaPreselezionare)
        {
            InitializeComponent();
            CaricaForm(TipologieAllegati, TipiDiFile, TipologiaDaPreselezionare);
        }

        /// <summary>
        /// Il costruttore è il cuore di questo Form: l'utente può selezionare le proprietà da applicare agli allegati prima di finire l'imbustamento
        /// </summary>        
        public FormTipoAllegatoBusta(List<TipologieAllegatiDoc> TipologieAllegati, List<TipoFileAllegato> TipiDiFile, TipoFileAllegato TipologiaFileDaPreselezionare)
        {
            InitializeComponent();
            // The file type is cast to short so CaricaForm can compare it numerically with each
            // TipoFileAllegato. Passing null for the typology makes CaricaForm use
            // GetTipoAllegatoDefault.
            CaricaForm(TipologieAllegati, TipiDiFile, null, (short)TipologiaFileDaPreselezionare);
        }

        /// <summary>
        /// Fills both combos, applies the preselection rules and ends with either ConfermaScelta or
        /// ShowDialog, so the constructor does not return until a choice is made or the dialog
        /// closes.
        /// </summary>
        private void CaricaForm(List<TipologieAllegatiDoc> TipologieAllegati, List<TipoFileAllegato> TipiDiFile, TipologieAllegatiDoc TipologiaAllegatoDiDefault = null, short? TipologiaFileDaPreselezionare = null)
        {
            //Carica la combobox delle TipologieAllegati                        
            foreach (TipologieAllegatiDoc TipologiaAllegato in TipologieAllegati)
                CmbTipologia.Items.Add(new ComboBoxItem(TipologiaAllegato, Extensions.GetNomeTipo(TipologiaAllegato.Tipo)));

            //Preseleziona la TipologiaAllegato corrente
            //se non è stata passata una tipologia specifica di default, carica la tipologia di default
            if (TipologiaAllegatoDiDefault == null)
                TipologiaAllegatoDiDefault = TipologieAllegatiDoc.GetTipoAllegatoDefault();

            // Items are matched on Tipo rather than by reference, so a default instance built
            // elsewhere still matches an item with the same Tipo. Each selection change fires
            // CmbTipologia_SelectedIndexChanged while CmbTipoFile is still empty, so at this point
            // the handler only sets CmbTipoFile.Enabled.
            for (int j = 0; j < CmbTipologia.Items.Count; j++)
            {
                if (((TipologieAllegatiDoc)(CmbTipologia.Items[j] as ComboBoxItem).Key).Tipo == TipologiaAllegatoDiDefault.Tipo)
                {
                    CmbTipologia.SelectedItem = CmbTipologia.Items[j];
                    break;
                }
            }
            // Falls back to the first typology when the default is not in the list; the list needs
            // at least one entry.
            if (CmbTipologia.SelectedIndex == -1) CmbTipologia.SelectedIndex = 0;

            //Carica la combobox dei TipiDiFile
            CmbTipoFile.Items.Clear();            
            ComboBoxItem ItemTipoFile = null;

            //carica i tipi di file come richiesto dalle preferenze, pre-selezionando quello richiesto
            foreach (TipoFileAllegato TipoFile in TipiDiFile)
            {
                // The nullable short is compared with the enum value widened to int, so
                // preselection works on numeric values.
                ComboBoxItem ComboBoxT = new ComboBoxItem(TipoFile, TipoFile.ToText());                
                if (TipologiaFileDaPreselezionare != null)
                    if (TipologiaFileDaPreselezionare == ((int)TipoFile)) 
                        ItemTipoFile = ComboBoxT;
                CmbTipoFile.Items.Add(ComboBoxT);
            }

            // Preselection order is the requested type, then the second entry, then the only
            // entry. For example, with three types and none requested, index 1 is chosen. With no
            // types nothing is selected, and ConfermaScelta will then show the error.
            if (ItemTipoFile != null)
                CmbTipoFile.SelectedItem = ItemTipoFile;
            else if (CmbTipoFile.Items.Count > 1)
                CmbTipoFile.SelectedIndex = 1; //pre-seleziona versione notificabile
            else if (CmbTipoFile.Items.Count == 1)
                CmbTipoFile.SelectedIndex = 0;

            
            if (CmbTipologia.Items.Count == 1)
            {
                CmbTipologia.Enabled = false;
                CmbTipologia.SelectedIndex = 0;
            }

            if (CmbTipoFile.Items.Count == 1)
            {
                CmbTipoFile.Enabled = false;
                CmbTipoFile.SelectedIndex = 0;
            }            

            //se c'è solo una scelta possibile per entrambe le combobox, non apre la maschera e imposta automaticamente i valori
            if (!CmbTipologia.Enabled && !CmbTipoFile.Enabled)
            {
                ConfermaScelta();
            }
            else
            {
                this.ShowDialog();
            }            
                     
        }

        //salva le selezioni effettuate
        private void BtnConferma_Click(object sender, EventArgs e)
        {
            ConfermaScelta();
        }

        private void ConfermaScelta()
        {
            this.ErrorProvider.Clear();

            // Only the file type is validated, because the typology always has a selection thanks
            // to the fallback above. The error icon is removed again in
            // CmbTipoFile_SelectedIndexChanged.
            if (this.CmbTipoFile.SelectedIndex == -1)
            {
                this.ErrorProvider.SetIconAlignment(this.CmbTipoFile, ErrorIconAlignment.MiddleRight);
                this.ErrorProvider.SetError(this.CmbTipoFile, "Selezionare una voce");
                return;
            }

            TipologiaAllegato = (TipologieAllegatiDoc)((BrightIdeasSoftware.ComboBoxItem)this.CmbTipologia.SelectedItem).Key;
            TipoFile = (TipoFileAllegato)((ComboBoxItem)this.CmbTipoFile.SelectedItem).Key;
            Close();
        }

        private void CmbTipoFile_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.CmbTipoFile.SelectedIndex != -1) this.ErrorProvider.Clear();
        }

        /// <summary>
        /// Every change of typology resets the file type to the second entry, or to the only one,
        /// discarding any earlier pick. The file type stays locked while the typology text contains
        /// "RdA".
        /// </summary>
        private void CmbTipologia_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.CmbTipoFile.Items.Count > 0)
                this.CmbTipoFile.SelectedIndex = this.CmbTipoFile.Items.Count > 1 ? 1 : 0;
            this.CmbTipoFile.Enabled = !this.CmbTipologia.Text.Contains("RdA");
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// ControlBox is false, so the form has no close box and Conferma is its way out.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormTipoAllegatoBusta));
            this.CmbTipologia = new System.Windows.Forms.ComboBox();
            this.BtnConferma = new System.Windows.Forms.Button();
            this.LblSelezionare = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.CmbTipoFile = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.ErrorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // CmbTipologia
            // 
            this.CmbTipologia.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CmbTipologia.FormattingEnabled = true;
            this.CmbTipologia.Location = new System.Drawing.Point(136, 83);
            this.CmbTipologia.Name = "CmbTipologia";
            this.CmbTipologia.Size = new System.Drawing.Size(192, 21);
            this.CmbTipologia.TabIndex = 1;
            this.CmbTipologia.SelectedIndexChanged += new System.EventHandler(this.CmbTipologia_SelectedIndexChanged);
            // 
            // BtnConferma
            // 
            this.BtnConferma.Image = ((System.Drawing.Image)(resources.GetObject("BtnConferma.Image")));
            this.BtnConferma.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.BtnConferma.Location = new System.Drawing.Point(136, 151);
            this.BtnConferma.Name = "BtnConferma";
            this.BtnConferma.Size = new System.Drawing.Size(84, 26);
            this.BtnConferma.TabIndex = 10;
            this.BtnConferma.Text = "Conferma";
            this.BtnConferma.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.BtnConferma.UseVisualStyleBackColor = true;
            this.BtnConferma.Click += new System.EventHandler(this.BtnConferma_Click);
            // 
            // LblSelezionare
            // 
            this.LblSelezionare.Location = new System.Drawing.Point(2, 1);
            this.LblSelezionare.Margin = new System.Windows.Forms.Padding(0);
            this.LblSelezionare.Name = "LblSelezionare";
            this.LblSelezionare.Size = new System.Drawing.Size(354, 62);
            this.LblSelezionare.TabIndex = 11;
            this.LblSelezionare.Text = "Selezionare le caratteristiche da impostare a tutti gli allegati scelti.\r\n\r\nSarà possibile modificarle in seguito cliccando sulle singole righe.";
            this.LblSelezionare.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(20, 86);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(101, 13);
            this.label1.TabIndex = 12;
            this.label1.Text = "Tipologia di allegato";
            // 
            // CmbTipoFile
            // 
            this.CmbTipoFile.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CmbTipoFile.FormattingEnabled = true;
            this.CmbTipoFile.Location = new System.Drawing.Point(136, 110);
            this.CmbTipoFile.Name = "CmbTipoFile";
            this.CmbTipoFile.Size = new System.Drawing.Size(192, 21);
            this.CmbTipoFile.TabIndex = 13;
            this.CmbTipoFile.SelectedIndexChanged += new System.EventHandler(this.CmbTipoFile_SelectedIndexChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(20, 113);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(55, 13);
            this.label2.TabIndex = 14;
            this.label2.Text = "Tipo di file";
            // 
            // ErrorProvider
            // 
            this.ErrorProvider.ContainerControl = this;
            // 
            // FormTipoAllegatoBusta
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.AutoSize = true;
            this.ClientSize = new System.Drawing.Size(357, 181);
            this.ControlBox = false;
            this.Controls.Add(this.label2);
            this.Controls.Add(this.CmbTipoFile);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.LblSelezionare);
            this.Controls.Add(this.BtnConferma);
            this.Controls.Add(this.CmbTipologia);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormTipoAllegatoBusta";
            this.Padding = new System.Windows.Forms.Padding(14);
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
