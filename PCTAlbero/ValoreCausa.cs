/*
 * Edits the money value of a case, filling the field from the element or, failing that, from the
 * database. With IsValoreDellaCausa true, the constructor uses the element's own sValore if it has
 * one. Otherwise it reads the practice's value through a DatabaseConnector of kind VALORE. Either
 * way the result is written to Valore, _edit.Text and, after a database read, back into
 * _elemento.sValore. A found value marks the element USATO and shows its panel. The picture-box
 * button repeats the database read on demand, and read-only mode locks it together with the edit
 * box.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using PCTLib;

namespace PCTAlbero
{
    using StringT = System.String;
    using Boolean = System.Boolean;
    using Int32 = System.Int32;

    public class ValoreCausa : Valuta
    {
        //[attributi]
        private System.ComponentModel.IContainer components;

        //[contesto]
        private String Valore;
        private System.Windows.Forms.ToolTip _ttCalcola;
        private System.Windows.Forms.PictureBox _btnAggiornaValore;

        //[metodi]


        public ValoreCausa()
        {
            InitializeComponent();
        }



        /// <summary>
        /// The base constructor runs first, so Valuta's setup and validity check have already
        /// happened. With IsValoreDellaCausa false nothing more is done here.
        /// </summary>
        internal ValoreCausa(PCTLib.Elemento elemento, TreeNodeCollection nodi, int nPos,
                             SequenceToplevel parent, GuidaAdAlbero guida, bool IsValoreDellaCausa)
            : base(elemento, nodi, nPos, parent, guida)
        {
            InitializeComponent();
            if (IsValoreDellaCausa)
            {
                // Becomes true whenever a value is available, whether from the element or from a
                // successful database read.
                bool dbHasData = false;
                // Both null and "" count as unset and trigger the database lookup.
                if (String.IsNullOrEmpty(_elemento.sValore))
                {
                    // se il valore non è stato impostato, allora prova a recuperarlo dal DB
                    if (LeggiValorePraticaDalDb())
                        dbHasData = true;
                }
                else
                {
                    // altrimenti imposta il valore così com'è
                    dbHasData = true;
                    Valore = Comuni.formattaStringaEuro(_elemento.sValore);
                    _edit.Text = Valore;
                }
                // Se il valore c'è allora elemento diventa "compilato"
                if (dbHasData)
                {
                    // Only a found value switches the element to USATO and enables its panel. With
                    // no value the element keeps its previous state.
                    _elemento.nStato = Elemento.Stato.USATO;
                    setAbilitato(true);
                    _pnDisabilitabile.Visible = true;
                }
                // aggiornaContenuto copies sValore back into the edit box, and aggiornaValidita
                // then recolours the field for the new text.
                aggiornaContenuto();
                aggiornaValidita();
            }
        }





        /// <summary>
        /// Opens a connector for the current practice code and data kind VALORE. On success the
        /// formatted value is written to Valore, the edit box and the element. On failure all three
        /// are left unchanged, and Read's result is returned.
        /// </summary>
        private bool LeggiValorePraticaDalDb()
        {
            DatabaseConnector conn = new DatabaseConnector(guida.Dati.CodPratica, TipoDato.VALORE);
            bool rc = conn.Read();
            if (rc)
            {// recupero del valore riuscito
                Valore = Comuni.formattaStringaEuro(conn.getValore().ToString());
                _edit.Text = Valore;
                _elemento.sValore = Valore;
            }
            conn.Dispose();
            return rc;
        }



        /// <summary>
        /// The boolean result is ignored, so a failed read keeps the current text before validity
        /// is checked again.
        /// </summary>
        private void _btnAggiornaValore_Click(object sender, System.EventArgs e)
        {
            LeggiValorePraticaDalDb();
            controllaValidita();
        }



        // metodi ereditati da Elemento

        protected internal override void aggiornaContenuto()
        {
            // Guards against calls made before the controls or the element exist.
            if (_edit == null || _elemento == null) return;

            // An empty stored value leaves whatever the edit box already shows.
            if (_elemento.sValore != "")
                _edit.Text = _elemento.sValore;
        }

        #region modalità

        /// <summary>
        /// Unlike the base version, this also disables the refresh button. It only ever disables
        /// and never re-enables.
        /// </summary>
        protected internal override void ImpostaModalitaVisualizzazione()
        {
            if (guida.Dati.ModalitàSolaLettura)
            {
                _toolbar.Enabled = false;
                _btnAggiornaValore.Enabled = false;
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ValoreCausa));
            this._btnAggiornaValore = new System.Windows.Forms.PictureBox();
            this._ttCalcola = new System.Windows.Forms.ToolTip(this.components);
            this._pnDisabilitabile.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._btnAggiornaValore)).BeginInit();
            this.SuspendLayout();
            // 
            // _btnAggiornaValore
            // 
            this._btnAggiornaValore.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("_btnAggiornaValore.BackgroundImage")));
            this._btnAggiornaValore.Cursor = System.Windows.Forms.Cursors.Hand;
            this._btnAggiornaValore.InitialImage = null;
            this._btnAggiornaValore.Location = new System.Drawing.Point(160, 2);
            this._btnAggiornaValore.Name = "_btnAggiornaValore";
            this._btnAggiornaValore.Size = new System.Drawing.Size(16, 16);
            this._btnAggiornaValore.TabIndex = 10;
            this._btnAggiornaValore.TabStop = false;
            this._ttCalcola.SetToolTip(this._btnAggiornaValore, "Recupera il valore della causa");
            this._btnAggiornaValore.Click += new System.EventHandler(this._btnAggiornaValore_Click);
            // 
            // ValoreCausa
            // 
            this.Controls.Add(this._btnAggiornaValore);
            this.Name = "ValoreCausa";
            this.Controls.SetChildIndex(this._lbDescrizione, 0);
            this.Controls.SetChildIndex(this._pnDisabilitabile, 0);
            this.Controls.SetChildIndex(this._lbNome, 0);
            this.Controls.SetChildIndex(this._toolbar, 0);
            this.Controls.SetChildIndex(this._btnAggiornaValore, 0);
            this._pnDisabilitabile.ResumeLayout(false);
            this._pnDisabilitabile.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._btnAggiornaValore)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
