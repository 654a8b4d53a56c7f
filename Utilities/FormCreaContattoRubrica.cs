/*
 * Drives a modal-style WinForms dialog that collects a new address-book contact (legal nature,
 * user type, surname or company name, first name, tax code or VAT number, PEC address) and saves
 * it through DbUtils. The legal-nature combo drives the layout: AggiornaLayoutByNaturaGiuridica
 * switches labels, the first-name field and the tax-field length. Salva runs InputValido, which
 * trims and checks the fields in a fixed order, and saves only if that passes. On a positive code
 * returned by DbUtils.CreaNewAnagraficaUtente, the code is stored in CodUtenteCreato and the form
 * closes.
 */
using System;
using System.Windows.Forms;
using Utilities.Codifica;

namespace Utilities
{
    public class FormCreaContattoRubrica : Form
    {
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Code of the saved contact, for the caller to read after the form closes; it stays null
        /// when the form is closed with Annulla.
        /// </summary>
        public long? CodUtenteCreato = null;

        private System.Windows.Forms.TextBox TxtCFPIva;
        private System.Windows.Forms.Label LblCodFiscPiva;
        private System.Windows.Forms.TextBox TxtCognome;
        private System.Windows.Forms.Label LblNome;
        private System.Windows.Forms.Label LblTipoUtente;
        internal System.Windows.Forms.ComboBox CmbTipoUtente;
        private System.Windows.Forms.TextBox TxtNome;
        private System.Windows.Forms.Label LblNaturaGiuridica;
        internal System.Windows.Forms.ComboBox CmbNaturaGiuridica;
        private System.Windows.Forms.Label LblCognome;
        private System.Windows.Forms.Button BtnAnnulla;
        private System.Windows.Forms.Button BtnSalva;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ErrorProvider ErrorSignal;
        private System.Windows.Forms.TextBox TxtEmailPEC;
        private System.Windows.Forms.Panel panel1;

        /// <summary>
        /// InitializeComponent must run first so the combos exist before they are filled. The
        /// legal-nature combo is loaded before the user-type combo.
        /// </summary>
        public FormCreaContattoRubrica()
        {
            InitializeComponent();

            CaricaComboNaturaGiuridica();

            Utilita.CaricaComboTipiUtentePerCreazioneNuovoContatto(this.CmbTipoUtente);
        }

        /// <summary>
        /// Reads the selected legal nature and shows the first-name field only when IsPersonaFisica
        /// is true for its code. The surname label becomes "Ragione sociale*" and the tax field is
        /// capped at 11 characters otherwise, or at 16 characters when IsPersonaFisica is true.
        /// </summary>
        private void AggiornaLayoutByNaturaGiuridica()
        {
            var giur = CmbNaturaGiuridica.SelectedItem as NaturaGiuridica;
            var isPersonaFisica = NaturaGiuridica.IsPersonaFisica(giur.Codice);
            this.LblNome.Visible = isPersonaFisica;
            this.TxtNome.Enabled = isPersonaFisica;
            this.TxtNome.Visible = isPersonaFisica;
            if (isPersonaFisica)
            {
                this.LblCognome.Text = "Cognome*";
                this.LblCodFiscPiva.Text = "Codice fiscale";
                this.TxtCFPIva.MaxLength = 16;
            }
            else
            {
                this.LblCognome.Text = "Ragione sociale*";
                this.LblCodFiscPiva.Text = "Partita iva";
                // A hidden first name is cleared so a stale value is not passed to
                // CreaNewAnagraficaUtente on save.
                this.TxtNome.Clear();
                this.TxtCFPIva.MaxLength = 11;
            }
        }

        /// <summary>
        /// The handler is detached while the combo is filled and its default is chosen, so
        /// AggiornaLayoutByNaturaGiuridica does not run during loading. The designer's initial
        /// labels and 16-character limit equal those set by its persona-fisica branch. The handler
        /// is reattached afterwards so that later user changes update the layout.
        /// </summary>
        private void CaricaComboNaturaGiuridica()
        {
            CmbNaturaGiuridica.SelectedIndexChanged -= CmbNaturaGiuridica_SelectedIndexChanged;

            Utilita.CaricaCombo(CmbNaturaGiuridica, VarUtilities.NatureGiuridiche, "Codice", "Descrizione", false, false);

            this.CmbNaturaGiuridica.SelectedValue = NaturaGiuridica.NatGiur_PFI.Codice;

            CmbNaturaGiuridica.SelectedIndexChanged += CmbNaturaGiuridica_SelectedIndexChanged;
        }

        private void BtnAnnulla_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Saves only after validation succeeds. If the returned code is zero or negative, the form
        /// stays open and CodUtenteCreato is left unchanged.
        /// </summary>
        private void BtnSalva_Click(object sender, EventArgs e)
        {
            if (!InputValido())
                return;

            var NatGiuridicaSelected = CmbNaturaGiuridica.SelectedItem as NaturaGiuridica;
            var isPersonaFisica = NaturaGiuridica.IsPersonaFisica(NatGiuridicaSelected.Codice);
            // The single tax field feeds exactly one of the two parameters, chosen by the legal
            // nature, and the other is sent as an empty string.
            var CodFisc = isPersonaFisica ? TxtCFPIva.Text : "";
            var PartIVA = !isPersonaFisica ? TxtCFPIva.Text : "";

            var UtenteCreato = DbUtils.CreaNewAnagraficaUtente(Nome: TxtNome.Text, Cognome: TxtCognome.Text,
                CodFiscale: CodFisc, PIva: PartIVA,
                TipoUtente: (TipoUtente)CmbTipoUtente.SelectedItem,
                NaturaGiuridica: NatGiuridicaSelected,
                EmailPEC: TxtEmailPEC.Text);

            if (UtenteCreato > 0)
            {
                this.CodUtenteCreato = UtenteCreato;
                this.Close();
            }
        }

        /// <summary>
        /// Clears old error icons, then trims every text field in place, so the saved values are
        /// trimmed as well. It checks fields in tab order and stops at the first failure, marking
        /// and focusing that control. The tax field is optional and is checked by
        /// CodiceFiscale.VerificaCFPIva only when it is filled in. The PEC address is mandatory and
        /// must be well formed.
        /// </summary>
        private bool InputValido()
        {
            ErrorSignal.Clear();

            TxtCognome.Text = TxtCognome.Text.Trim();
            TxtCFPIva.Text = TxtCFPIva.Text.Trim();
            TxtEmailPEC.Text = TxtEmailPEC.Text.Trim();
            TxtNome.Text = TxtNome.Text.Trim();

            //Natura giuridica
            if (CmbNaturaGiuridica.SelectedIndex < 0)
            {
                ErrorSignal.SetError(CmbNaturaGiuridica, "Campo obbligatorio");
                CmbNaturaGiuridica.Focus();
                return false;
            }

            if (CmbTipoUtente.SelectedIndex < 0)
            {
                ErrorSignal.SetError(CmbTipoUtente, "Campo obbligatorio");
                CmbTipoUtente.Focus();
                return false;
            }

            if (string.IsNullOrWhiteSpace(TxtCognome.Text))
            {
                ErrorSignal.SetError(TxtCognome, "Campo obbligatorio");
                TxtCognome.Focus();
                return false;
            }

            // Safe to read SelectedItem here because the index was checked above.
            var isPersonaFisica = NaturaGiuridica.IsPersonaFisica((CmbNaturaGiuridica.SelectedItem as NaturaGiuridica).Codice);

            //Se persona fisica, controllo Nome
            if (isPersonaFisica)
            {
                if (string.IsNullOrWhiteSpace(TxtNome.Text))
                {
                    ErrorSignal.SetError(TxtNome, "Campo obbligatorio");
                    TxtNome.Focus();
                    return false;
                }
            }

            if (!string.IsNullOrWhiteSpace(TxtCFPIva.Text))
            {
                if (!CodiceFiscale.VerificaCFPIva(TxtCFPIva.Text, isPersonaFisica))
                {
                    ErrorSignal.SetError(TxtCFPIva, "Verificare i dati inseriti");
                    TxtCFPIva.Focus();
                    return false;
                }
            }

            if (string.IsNullOrWhiteSpace(TxtEmailPEC.Text))
            {
                ErrorSignal.SetError(TxtEmailPEC, "Campo obbligatorio");
                TxtEmailPEC.Focus();
                return false;
            }
            if (!Utilita.VerificaIndirizzoMail(TxtEmailPEC.Text))
            {
                ErrorSignal.SetError(TxtEmailPEC, "Verificare i dati inseriti");
                TxtEmailPEC.Focus();
                return false;
            }

            //CONTROLLO IL MAIL
            var UtenteEsistente = DbUtils.IsMailUnivoca(TxtEmailPEC.Text.Trim(), null);
            // A non-empty result names the contact that already has this PEC. OK accepts the
            // duplicate. Cancel flags the field and blocks the save.
            if (!string.IsNullOrEmpty(UtenteEsistente))
            {
                System.Windows.Forms.DialogResult Intenzione = MessageBox.Show("L'indirizzo PEC inserito è identico a quello di '" + UtenteEsistente + "'." +
                            "\n\nSi desidera salvare ugualmente?", "Avviso indirizzo PEC non univoco", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);
                if (Intenzione == System.Windows.Forms.DialogResult.Cancel)
                {
                    this.ErrorSignal.SetError(this.TxtEmailPEC, "L'indirizzo PEC inserito è identico a quello di '" + UtenteEsistente + "'");
                    this.TxtEmailPEC.Focus();
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Each input's change handler removes only that control's error icon, so errors on other
        /// fields stay visible.
        /// </summary>
        private void CmbNaturaGiuridica_SelectedIndexChanged(object sender, EventArgs e)
        {
            AggiornaLayoutByNaturaGiuridica();
            this.PulisciErrorProvider(this.CmbNaturaGiuridica);
        }

        private void CmbTipoUtente_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.PulisciErrorProvider(this.CmbTipoUtente);
        }

        private void TxtCognome_TextChanged(object sender, EventArgs e)
        {
            this.PulisciErrorProvider(this.TxtCognome);
        }

        private void TxtNome_TextChanged(object sender, EventArgs e)
        {
            this.PulisciErrorProvider(this.TxtNome);
        }

        private void TxtCFPIva_TextChanged(object sender, EventArgs e)
        {
            this.PulisciErrorProvider(this.TxtCFPIva);
        }

        private void TxtEmailPEC_TextChanged(object sender, EventArgs e)
        {
            this.PulisciErrorProvider(this.TxtEmailPEC);
        }

        /// <summary>
        /// Setting an empty message removes the ErrorProvider icon for the control.
        /// </summary>
        private void PulisciErrorProvider(Control Controllo)
        {
            this.ErrorSignal.SetError(Controllo, "");
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the controls. Tab order runs from legal nature (0) through user type, surname,
        /// name and tax field to PEC (5). The tax field upper-cases its input, and both combos are
        /// sorted drop-down lists.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormCreaContattoRubrica));
            this.TxtCFPIva = new System.Windows.Forms.TextBox();
            this.LblCodFiscPiva = new System.Windows.Forms.Label();
            this.TxtCognome = new System.Windows.Forms.TextBox();
            this.LblNome = new System.Windows.Forms.Label();
            this.LblTipoUtente = new System.Windows.Forms.Label();
            this.CmbTipoUtente = new System.Windows.Forms.ComboBox();
            this.TxtNome = new System.Windows.Forms.TextBox();
            this.LblNaturaGiuridica = new System.Windows.Forms.Label();
            this.CmbNaturaGiuridica = new System.Windows.Forms.ComboBox();
            this.LblCognome = new System.Windows.Forms.Label();
            this.BtnAnnulla = new System.Windows.Forms.Button();
            this.BtnSalva = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.ErrorSignal = new System.Windows.Forms.ErrorProvider(this.components);
            this.TxtEmailPEC = new System.Windows.Forms.TextBox();
            this.panel1 = new System.Windows.Forms.Panel();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorSignal)).BeginInit();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // TxtCFPIva
            // 
            this.TxtCFPIva.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.TxtCFPIva.Location = new System.Drawing.Point(108, 76);
            this.TxtCFPIva.MaxLength = 16;
            this.TxtCFPIva.Name = "TxtCFPIva";
            this.TxtCFPIva.Size = new System.Drawing.Size(204, 20);
            this.TxtCFPIva.TabIndex = 4;
            this.TxtCFPIva.TextChanged += new System.EventHandler(this.TxtCFPIva_TextChanged);
            // 
            // LblCodFiscPiva
            // 
            this.LblCodFiscPiva.AutoSize = true;
            this.LblCodFiscPiva.Location = new System.Drawing.Point(13, 80);
            this.LblCodFiscPiva.Name = "LblCodFiscPiva";
            this.LblCodFiscPiva.Size = new System.Drawing.Size(73, 13);
            this.LblCodFiscPiva.TabIndex = 286;
            this.LblCodFiscPiva.Text = "Codice fiscale";
            // 
            // TxtCognome
            // 
            this.TxtCognome.Location = new System.Drawing.Point(108, 46);
            this.TxtCognome.MaxLength = 255;
            this.TxtCognome.Name = "TxtCognome";
            this.TxtCognome.Size = new System.Drawing.Size(204, 20);
            this.TxtCognome.TabIndex = 2;
            this.TxtCognome.TextChanged += new System.EventHandler(this.TxtCognome_TextChanged);
            // 
            // LblNome
            // 
            this.LblNome.AutoSize = true;
            this.LblNome.Location = new System.Drawing.Point(339, 49);
            this.LblNome.Name = "LblNome";
            this.LblNome.Size = new System.Drawing.Size(39, 13);
            this.LblNome.TabIndex = 283;
            this.LblNome.Text = "Nome*";
            // 
            // LblTipoUtente
            // 
            this.LblTipoUtente.AutoSize = true;
            this.LblTipoUtente.Location = new System.Drawing.Point(339, 18);
            this.LblTipoUtente.Name = "LblTipoUtente";
            this.LblTipoUtente.Size = new System.Drawing.Size(87, 13);
            this.LblTipoUtente.TabIndex = 285;
            this.LblTipoUtente.Text = "Tipologia utente*";
            // 
            // CmbTipoUtente
            // 
            this.CmbTipoUtente.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CmbTipoUtente.FormattingEnabled = true;
            this.CmbTipoUtente.Location = new System.Drawing.Point(434, 15);
            this.CmbTipoUtente.Name = "CmbTipoUtente";
            this.CmbTipoUtente.Size = new System.Drawing.Size(221, 21);
            this.CmbTipoUtente.Sorted = true;
            this.CmbTipoUtente.TabIndex = 1;
            this.CmbTipoUtente.SelectedIndexChanged += new System.EventHandler(this.CmbTipoUtente_SelectedIndexChanged);
            // 
            // TxtNome
            // 
            this.TxtNome.Location = new System.Drawing.Point(434, 46);
            this.TxtNome.MaxLength = 100;
            this.TxtNome.Name = "TxtNome";
            this.TxtNome.Size = new System.Drawing.Size(221, 20);
            this.TxtNome.TabIndex = 3;
            this.TxtNome.TextChanged += new System.EventHandler(this.TxtNome_TextChanged);
            // 
            // LblNaturaGiuridica
            // 
            this.LblNaturaGiuridica.AutoSize = true;
            this.LblNaturaGiuridica.Location = new System.Drawing.Point(13, 18);
            this.LblNaturaGiuridica.Name = "LblNaturaGiuridica";
            this.LblNaturaGiuridica.Size = new System.Drawing.Size(85, 13);
            this.LblNaturaGiuridica.TabIndex = 284;
            this.LblNaturaGiuridica.Text = "Natura giuridica*";
            // 
            // CmbNaturaGiuridica
            // 
            this.CmbNaturaGiuridica.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CmbNaturaGiuridica.FormattingEnabled = true;
            this.CmbNaturaGiuridica.Location = new System.Drawing.Point(109, 14);
            this.CmbNaturaGiuridica.Name = "CmbNaturaGiuridica";
            this.CmbNaturaGiuridica.Size = new System.Drawing.Size(204, 21);
            this.CmbNaturaGiuridica.Sorted = true;
            this.CmbNaturaGiuridica.TabIndex = 0;
            this.CmbNaturaGiuridica.SelectedIndexChanged += new System.EventHandler(this.CmbNaturaGiuridica_SelectedIndexChanged);
            // 
            // LblCognome
            // 
            this.LblCognome.AutoSize = true;
            this.LblCognome.Location = new System.Drawing.Point(13, 50);
            this.LblCognome.Name = "LblCognome";
            this.LblCognome.Size = new System.Drawing.Size(56, 13);
            this.LblCognome.TabIndex = 282;
            this.LblCognome.Text = "Cognome*";
            // 
            // BtnAnnulla
            // 
            this.BtnAnnulla.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.BtnAnnulla.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold);
            this.BtnAnnulla.Image = ((System.Drawing.Image)(resources.GetObject("BtnAnnulla.Image")));
            this.BtnAnnulla.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.BtnAnnulla.Location = new System.Drawing.Point(214, 1);
            this.BtnAnnulla.Margin = new System.Windows.Forms.Padding(2);
            this.BtnAnnulla.Name = "BtnAnnulla";
            this.BtnAnnulla.Size = new System.Drawing.Size(122, 43);
            this.BtnAnnulla.TabIndex = 287;
            this.BtnAnnulla.Text = "ANNULLA";
            this.BtnAnnulla.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.BtnAnnulla.UseVisualStyleBackColor = true;
            this.BtnAnnulla.Click += new System.EventHandler(this.BtnAnnulla_Click);
            // 
            // BtnSalva
            // 
            this.BtnSalva.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.BtnSalva.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.BtnSalva.Image = ((System.Drawing.Image)(resources.GetObject("BtnSalva.Image")));
            this.BtnSalva.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.BtnSalva.Location = new System.Drawing.Point(341, 1);
            this.BtnSalva.Name = "BtnSalva";
            this.BtnSalva.Size = new System.Drawing.Size(122, 43);
            this.BtnSalva.TabIndex = 288;
            this.BtnSalva.Text = "SALVA";
            this.BtnSalva.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.BtnSalva.UseVisualStyleBackColor = true;
            this.BtnSalva.Click += new System.EventHandler(this.BtnSalva_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(339, 81);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(82, 13);
            this.label1.TabIndex = 290;
            this.label1.Text = "Indirizzo P.E.C.*";
            // 
            // ErrorSignal
            // 
            this.ErrorSignal.ContainerControl = this;
            // 
            // TxtEmailPEC
            // 
            this.TxtEmailPEC.Location = new System.Drawing.Point(434, 76);
            this.TxtEmailPEC.MaxLength = 255;
            this.TxtEmailPEC.Name = "TxtEmailPEC";
            this.TxtEmailPEC.Size = new System.Drawing.Size(221, 20);
            this.TxtEmailPEC.TabIndex = 5;
            this.TxtEmailPEC.TextChanged += new System.EventHandler(this.TxtEmailPEC_TextChanged);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.BtnAnnulla);
            this.panel1.Controls.Add(this.BtnSalva);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 109);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(676, 45);
            this.panel1.TabIndex = 292;
            // 
            // FormCreaContattoRubrica
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(128)))));
            this.ClientSize = new System.Drawing.Size(676, 154);
            this.ControlBox = false;
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.TxtEmailPEC);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.TxtCFPIva);
            this.Controls.Add(this.LblCodFiscPiva);
            this.Controls.Add(this.TxtCognome);
            this.Controls.Add(this.LblNome);
            this.Controls.Add(this.LblTipoUtente);
            this.Controls.Add(this.CmbTipoUtente);
            this.Controls.Add(this.TxtNome);
            this.Controls.Add(this.LblNaturaGiuridica);
            this.Controls.Add(this.CmbNaturaGiuridica);
            this.Controls.Add(this.LblCognome);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FormCreaContattoRubrica";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Crea un nuovo contatto in rubrica";
            ((System.ComponentModel.ISupportInitialize)(this.ErrorSignal)).EndInit();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
