/*
 * Asks whether the proceedings are introduced by ricorso or citazione and reports the answer
 * through TipoAtto. The constructor stores a preset type, the Shown handler turns it into
 * radio-button state, and the confirm button writes the chosen type and raises a flag before
 * closing. OnFormClosing reads that flag on every close path, including the title-bar close
 * button, so any close not reached through a confirmed choice leaves TipoAtto at NESSUNA.
 */
using System;

using System.Windows.Forms;

namespace PCTAlbero
{
    /// <summary>
    /// Dialog asking how the proceedings are introduced. After closing, the caller reads TipoAtto,
    /// where NESSUNA means the user cancelled.
    /// </summary>
    public class PopupNir : Form
    {
        private System.ComponentModel.IContainer components;
        private Label label1;
        private RadioButton RbRicorso;
        private RadioButton RbCitazione;
        private Button BtnGeneraNir;
        private Button BtnAnnulla;

        public PopupNir(TipoNIR tipologiaNIR)
        {
            InitializeComponent();
            // This value only pre-selects a radio button, and that happens when the dialog is
            // shown.
            this.TipoAtto = tipologiaNIR;
        }

        public TipoNIR TipoAtto;

        /// <summary>
        /// Raised only by the confirm button just before Close, then read and cleared in
        /// OnFormClosing.
        /// </summary>
        private bool sceltaConfermata;

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // Clearing the flag afterwards means a second showing of the same instance must be
            // confirmed again rather than inheriting an earlier confirmation.
            if (!sceltaConfermata)
                TipoAtto = TipoNIR.NESSUNA;
            sceltaConfermata = false;
            base.OnFormClosing(e);
        }
     
        private void BtnAnnulla_Click(object sender, EventArgs e)
        {
            // Cancelling overwrites any preset type, so callers never see the preset as a
            // confirmed choice.
            TipoAtto = TipoNIR.NESSUNA;
            this.Close();
        }

        private void BtnGeneraNir_Click(object sender, EventArgs e)
        {

            // Citazione is tested first, so it wins if both buttons were somehow checked.
            if (this.RbCitazione.Checked)
                this.TipoAtto = TipoNIR.CITAZIONE;
            else if(RbRicorso.Checked)
                this.TipoAtto = TipoNIR.RICORSO;
            else
            {
                // With nothing chosen the dialog stays open and TipoAtto keeps its previous value.
                MessageBox.Show("E' necessario scegliere una delle opzioni", "Attenzione!", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;                
            }

            // The flag has to be set before Close, because Close runs OnFormClosing, which would
            // otherwise overwrite the chosen type with NESSUNA.
            sceltaConfermata = true;
            this.Close();

        }

        private void PopupNir_Shown(object sender, EventArgs e)
        {
            switch (this.TipoAtto)
            {
                case TipoNIR.RICORSO: 
                                    this.RbRicorso.Checked = true;
                                    this.RbCitazione.Checked = false;
                                    break;
                case TipoNIR.CITAZIONE:
                                   this.RbCitazione.Checked = true;
                                   this.RbRicorso.Checked = false;
                                   break;
                // Any other preset clears both buttons, so the user has to pick one explicitly.
                default:
                            this.RbCitazione.Checked = false;
                            this.RbRicorso.Checked = false;
                            break;
            }                                            
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PopupNir));
            this.label1 = new System.Windows.Forms.Label();
            this.RbRicorso = new System.Windows.Forms.RadioButton();
            this.RbCitazione = new System.Windows.Forms.RadioButton();
            this.BtnGeneraNir = new System.Windows.Forms.Button();
            this.BtnAnnulla = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(56, 20);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(218, 14);
            this.label1.TabIndex = 0;
            this.label1.Text = "Il procedimento viene introdotto con: ";
            // 
            // RbRicorso
            // 
            this.RbRicorso.AutoSize = true;
            this.RbRicorso.Location = new System.Drawing.Point(92, 43);
            this.RbRicorso.Name = "RbRicorso";
            this.RbRicorso.Size = new System.Drawing.Size(63, 18);
            this.RbRicorso.TabIndex = 1;
            this.RbRicorso.TabStop = true;
            this.RbRicorso.Text = "Ricorso";
            this.RbRicorso.UseVisualStyleBackColor = true;
            // 
            // RbCitazione
            // 
            this.RbCitazione.AutoSize = true;
            this.RbCitazione.Location = new System.Drawing.Point(180, 43);
            this.RbCitazione.Name = "RbCitazione";
            this.RbCitazione.Size = new System.Drawing.Size(73, 18);
            this.RbCitazione.TabIndex = 2;
            this.RbCitazione.Text = "Citazione";
            this.RbCitazione.UseVisualStyleBackColor = true;
            // 
            // BtnGeneraNir
            // 
            this.BtnGeneraNir.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.BtnGeneraNir.Location = new System.Drawing.Point(42, 79);
            this.BtnGeneraNir.Name = "BtnGeneraNir";
            this.BtnGeneraNir.Size = new System.Drawing.Size(117, 28);
            this.BtnGeneraNir.TabIndex = 3;
            this.BtnGeneraNir.Text = "GENERA N.I.R.";
            this.BtnGeneraNir.UseVisualStyleBackColor = true;
            this.BtnGeneraNir.Click += new System.EventHandler(this.BtnGeneraNir_Click);
            // 
            // BtnAnnulla
            // 
            this.BtnAnnulla.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.BtnAnnulla.Location = new System.Drawing.Point(177, 79);
            this.BtnAnnulla.Name = "BtnAnnulla";
            this.BtnAnnulla.Size = new System.Drawing.Size(117, 28);
            this.BtnAnnulla.TabIndex = 4;
            this.BtnAnnulla.Text = "ANNULLA";
            this.BtnAnnulla.UseVisualStyleBackColor = true;
            this.BtnAnnulla.Click += new System.EventHandler(this.BtnAnnulla_Click);
            // 
            // PopupNir
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(337, 123);
            this.Controls.Add(this.BtnAnnulla);
            this.Controls.Add(this.BtnGeneraNir);
            this.Controls.Add(this.RbCitazione);
            this.Controls.Add(this.RbRicorso);
            this.Controls.Add(this.label1);
            this.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "PopupNir";
            this.ShowIcon = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Shown += new System.EventHandler(this.PopupNir_Shown);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
