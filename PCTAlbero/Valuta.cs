/*
 * Shows an amount in an edit box with a euro image and flags invalid amounts as the user types.
 * Every text change, whether typed or assigned in code, reruns aggiornaValidita. That method tests
 * the text with isImportoValido, colours the edit and name label, and records the outcome with
 * setValido and SetErrorProvider. An element named "stima" gets a label and tooltips asking for
 * two decimals separated by a point. Read-only mode disables the toolbar and makes the edit box
 * read-only.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;


using PCTLib;

namespace PCTAlbero
{
    using StringT = System.String;
    using Boolean = System.Boolean;
    using Int32 = System.Int32;

    public class Valuta : Edit
    {
        //[attributi]
        private System.Windows.Forms.PictureBox _imgEuro;

        // [costruttori]
        public Valuta()
        {
            InitializeComponent();
        }

        internal Valuta(PCTLib.Elemento elemento, TreeNodeCollection nodi, int nPos, SequenceToplevel parent, GuidaAdAlbero guida)
            : base(elemento, nodi, nPos, parent, guida)
        {
            InitializeComponent();
            // Checked once at construction, so the starting text is coloured before any change
            // event fires.
            aggiornaValidita();

            // Exact, case-sensitive name match, and only "stima" gets the two-decimal hints.
            if (elemento.sNome == "stima")
            {
                _lbNome.Text = "Stima (2 cifre decimali)";
                _tooltip.SetToolTip(_lbNome, "Inserire un valore con 2 posizioni decimali, separate da un punto");
                _tooltip.SetToolTip(_edit, "Inserire un valore con 2 posizioni decimali, separate da un punto");
            }


        }

        #region contorllo con validazione

        /// <summary>
        /// Wired up in InitializeComponent. Derived controls that set _edit.Text, such as
        /// ValoreCausa, trigger it as well.
        /// </summary>
        private void _edit_TextChanged(object sender, EventArgs e)
        {
            aggiornaValidita();
        }

        #endregion controllo con validazione


        // metodi ereditati da Elemento


        // controllo e segnalazione validità
        protected internal override void aggiornaValidita()
        {
            // The check can run before the edit box exists, and in that case it does nothing.
            if (_edit == null)
                return;

            bool valido = isImportoValido(_edit.Text);

            // A valid amount restores the system colours, and an invalid one uses the shared
            // invalid colours from Comuni.
            if (valido)
            {
                _edit.BackColor = SystemColors.Window;
                _lbNome.ForeColor = SystemColors.ControlText;
            }
            else
            {
                _edit.BackColor = Comuni._sfondoInvalido;
                _lbNome.ForeColor = Comuni._coloreInvalido;
            }
            setValido(valido);
            // False only for invalid text on an element that is not SEGNAPOSTO. An invalid
            // placeholder is passed true, the same as a valid value.
            bool bErrSet = valido
                        || _elemento.nStato == Elemento.Stato.SEGNAPOSTO;
            SetErrorProvider(bErrSet, _lbNome);
        }

        #region modalità

        /// <summary>
        /// Only acts in read-only mode, so it never re-enables anything.
        /// </summary>
        protected internal override void ImpostaModalitaVisualizzazione()
        {
            if (guida.Dati.ModalitàSolaLettura)
            {
                _toolbar.Enabled = false;
                _edit.ReadOnly = true;
            }
        }

        #endregion modalità

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Valuta));
            this._imgEuro = new System.Windows.Forms.PictureBox();
            this._pnDisabilitabile.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._imgEuro)).BeginInit();
            this.SuspendLayout();
            // 
            // _edit
            // 
            this._edit.TabIndex = 4;
            this._edit.TextChanged += new System.EventHandler(this._edit_TextChanged);
            // 
            // _pnDisabilitabile
            // 
            this._pnDisabilitabile.Controls.Add(this._imgEuro);
            this._pnDisabilitabile.Controls.SetChildIndex(this._imgEuro, 0);
            this._pnDisabilitabile.Controls.SetChildIndex(this._edit, 0);
            this._pnDisabilitabile.Controls.SetChildIndex(this._attributi, 0);
            // 
            // _imgEuro
            // 
            this._imgEuro.Image = ((System.Drawing.Image)(resources.GetObject("_imgEuro.Image")));
            this._imgEuro.Location = new System.Drawing.Point(180, 2);
            this._imgEuro.Name = "_imgEuro";
            this._imgEuro.Size = new System.Drawing.Size(16, 16);
            this._imgEuro.TabIndex = 6;
            this._imgEuro.TabStop = false;
            // 
            // Valuta
            // 
            this.Name = "Valuta";
            this._pnDisabilitabile.ResumeLayout(false);
            this._pnDisabilitabile.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._imgEuro)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
