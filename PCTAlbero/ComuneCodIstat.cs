/*
 * Edits the ISTAT code of a municipality. The text is valid only when ComuneIstat.GetComune finds
 * a municipality for it, whose name is then shown in a label next to the box. The code can be
 * typed, with the length limits from VarUtilities shown in the tooltip, or picked from the
 * frmComuniIstat dialog opened by the search button.
 */
namespace PCTAlbero
{
    using PCTLib;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using Utilities;

    public class ComuneCodIstat : Edit
    {
        private System.ComponentModel.IContainer components = null;
        public Button _btnCerca;
        private ToolTip Tooltip;
        private Label _lbNomeComune;
        public ComuneCodIstat()
        {
            this.InitializeComponent();
        }

        internal ComuneCodIstat(Elemento elemento, TreeNodeCollection nodi, int nPos, SequenceToplevel parent, GuidaAdAlbero guida)
            : base(elemento, nodi, nPos, parent, guida)
        {
            this.InitializeComponent();
            // The tooltip shows a single count when the minimum and maximum lengths are equal,
            // otherwise a range such as "Da 4 a 6".
            bool bLunghezzaFissa = VarUtilities.LunghezzaMaxCodiceIstat == VarUtilities.LunghezzaMinimaCodiceIstat;
            string sTooltip = "";
            if (bLunghezzaFissa)
            {
                sTooltip = VarUtilities.LunghezzaMaxCodiceIstat.ToString();
            }
            else
            {
                sTooltip = "Da " + VarUtilities.LunghezzaMinimaCodiceIstat.ToString() + " a " +
                    VarUtilities.LunghezzaMaxCodiceIstat.ToString();
            }
            sTooltip = "Codice istat del comune (" + sTooltip + " cifre)";
            Tooltip.SetToolTip(_edit, sTooltip);
            Tooltip.SetToolTip(_lbNome, sTooltip);
            // Typing is capped at the maximum length, and the checks run once so that a loaded
            // value shows its validity and name straight away.
            _edit.MaxLength = VarUtilities.LunghezzaMaxCodiceIstat;
            aggiornaContenuto();
            controllaValidita();
            aggiornaValidita();

        }
        protected override void controllaValidita()
        {
            // Any text with no match, an empty one included, marks the field invalid and clears
            // the name label.
            ComuneIstat Comune = ComuneIstat.GetComune(_edit.Text);
            setValido(Comune != null);
            AggiornaLblNomeComune(Comune);
        }

        private void AggiornaLblNomeComune(ComuneIstat Comune)
        {
            if (_lbNomeComune != null)
            {
                if (Comune == null)
                {
                    _lbNomeComune.Text = "";
                    return;
                }
                _lbNomeComune.Text = Comune.Nome;
            }


        }


        private void _btnCerca_Click(object sender, EventArgs e)
        {
            frmComuniIstat frmComuniIstat = new frmComuniIstat();
            // The dialog is modal; closing it without a choice leaves the code unchanged.
            frmComuniIstat.ShowDialog();
            if (frmComuniIstat.ComuneScelto != null)
            {
                this._edit.Text = frmComuniIstat.ComuneScelto.CodiceIstat;
                AggiornaLblNomeComune(frmComuniIstat.ComuneScelto);
            }


        }

        private void _edit_Leave(object sender, EventArgs e)
        {
            // With a fixed length the code is padded with leading zeros on leaving the box; with a
            // length of 6, "1001" becomes "001001". Variable lengths are left as typed.
            if (_edit.Text.Length > 0)
            {
                if (VarUtilities.LunghezzaMaxCodiceIstat == VarUtilities.LunghezzaMinimaCodiceIstat)
                    _edit.Text = _edit.Text.PadLeft(VarUtilities.LunghezzaMaxCodiceIstat, '0');
            }
        }
        protected internal override void ImpostaModalitaVisualizzazione()
        {
            // Read-only mode locks the toolbar, the search button and the text box.
            if (guida.Dati.ModalitàSolaLettura)
            {
                _toolbar.Enabled = false;
                _btnCerca.Enabled = false;
                _edit.ReadOnly = true;
            }
        }


        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                // The container owns the tooltip, which is released here.
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        # region Windows Form Designer generated code
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ComuneCodIstat));
            this._btnCerca = new System.Windows.Forms.Button();
            this.Tooltip = new System.Windows.Forms.ToolTip(this.components);
            this._lbNomeComune = new System.Windows.Forms.Label();
            this._pnDisabilitabile.SuspendLayout();
            this.SuspendLayout();
            // 
            // _edit
            // 
            this._edit.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this._edit.Location = new System.Drawing.Point(229, 0);
            this._edit.Size = new System.Drawing.Size(80, 20);
            this._edit.Leave += new System.EventHandler(this._edit_Leave);
            // 
            // _pnDisabilitabile
            // 
            this._pnDisabilitabile.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
            this._pnDisabilitabile.Controls.Add(this._lbNomeComune);
            this._pnDisabilitabile.Controls.Add(this._btnCerca);
            this._pnDisabilitabile.Controls.SetChildIndex(this._btnCerca, 0);
            this._pnDisabilitabile.Controls.SetChildIndex(this._edit, 0);
            this._pnDisabilitabile.Controls.SetChildIndex(this._attributi, 0);
            this._pnDisabilitabile.Controls.SetChildIndex(this._lbNomeComune, 0);
            // 
            // _toolbar
            // 
            this._toolbar.Size = new System.Drawing.Size(43, 20);
            // 
            // _btnCerca
            // 
            this._btnCerca.Cursor = System.Windows.Forms.Cursors.Hand;
            this._btnCerca.Image = ((System.Drawing.Image)(resources.GetObject("_btnCerca.Image")));
            this._btnCerca.Location = new System.Drawing.Point(198, 0);
            this._btnCerca.Name = "_btnCerca";
            this._btnCerca.Size = new System.Drawing.Size(28, 21);
            this._btnCerca.TabIndex = 6;
            this.Tooltip.SetToolTip(this._btnCerca, "Cerca nell\'elenco dei comuni ISTAT");
            this._btnCerca.UseVisualStyleBackColor = true;
            this._btnCerca.Click += new System.EventHandler(this._btnCerca_Click);
            // 
            // _lbNomeComune
            // 
            this._lbNomeComune.AutoSize = true;
            this._lbNomeComune.Location = new System.Drawing.Point(325, 5);
            this._lbNomeComune.Name = "_lbNomeComune";
            this._lbNomeComune.Size = new System.Drawing.Size(93, 13);
            this._lbNomeComune.TabIndex = 12;
            this._lbNomeComune.Text = "Nome del comune";
            // 
            // ComuneCodIstat
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "ComuneCodIstat";
            this._pnDisabilitabile.ResumeLayout(false);
            this._pnDisabilitabile.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
