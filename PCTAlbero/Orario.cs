/*
 * Edits a time of day for one tree element through a time picker and keeps the element's string
 * value in step with it. The constructor builds the picker and then loads the stored value. Each
 * later picker change rewrites the value according to the element's state.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using PCTLib;
using System.Globalization;
using Utilities;

namespace PCTAlbero
{
    public class Orario : Controllo
    {
        public Orario()
        {
            InitializeComponent();
        }

        internal Orario(Elemento elemento, TreeNodeCollection nodi, SequenceToplevel parent, GuidaAdAlbero guida)
            : base(elemento, nodi, true, parent, guida)
        {
            InitializeComponent();
            // Must follow InitializeComponent, since aggiornaContenuto does nothing while _ora is
            // null.
            this.aggiornaContenuto();
        }

        protected internal override void aggiornaContenuto()
        {
            if (_ora != null && this._elemento != null)
            {
                if (!String.IsNullOrWhiteSpace(this._elemento.sValore))
                {
                    // Only a non-blank stored value replaces the picker's default time; the parsed
                    // date part is kept but not shown.
                    this._ora.Value = DateTime.Parse(this._elemento.sValore);
                }
                this.setValido(true);

                this.AggiornaSvalore();
                aggiornaValidita();
            }
        }

        private void AggiornaSvalore()
        {
            // USATO stores hours and minutes with seconds forced to zero, e.g. 9:05 becomes
            // "09:05:00"; SEGNAPOSTO stores null; other states leave sValore unchanged.
            if (this._elemento.nStato == Elemento.Stato.USATO)
                this._elemento.sValore = this._ora.Value.ToString("HH:mm:00", CultureInfo.InvariantCulture);
            else if (this._elemento.nStato == Elemento.Stato.SEGNAPOSTO)
                this._elemento.sValore = null;
        }

        private void InitializeComponent()
        {
            this._ora = new System.Windows.Forms.DateTimePicker();
            this._pnDisabilitabile.SuspendLayout();
            this.SuspendLayout();
            // 
            // _pnDisabilitabile
            // 
            this._pnDisabilitabile.Controls.Add(this._ora);
            this._pnDisabilitabile.Controls.SetChildIndex(this._ora, 0);
            this._pnDisabilitabile.Controls.SetChildIndex(this._attributi, 0);
            // 
            // _ora
            // 
            this._ora.CustomFormat = "HH:mm";
            this._ora.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this._ora.Location = new System.Drawing.Point(198, 0);
            this._ora.Name = "_ora";
            this._ora.ShowUpDown = true;
            this._ora.Size = new System.Drawing.Size(66, 20);
            this._ora.TabIndex = 6;
            this._ora.Value = new System.DateTime(2017, 3, 1, 10, 0, 0, 0);
            this._ora.ValueChanged += new System.EventHandler(this.dataValueChanged);
            // 
            // Orario
            // 
            this.Name = "Orario";
            this._pnDisabilitabile.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        DateTimePicker _ora;

        private void dataValueChanged(object sender, EventArgs e)
        {
            this.AggiornaSvalore();
        }

        protected internal override void elimina(bool forzaSalvataggioDatiPCT, bool isXSChoiceComplessoComboChange, bool ForzaRimozioneCompletaControllo = true)
        {
            base.elimina(forzaSalvataggioDatiPCT,isXSChoiceComplessoComboChange,ForzaRimozioneCompletaControllo);
            this._elemento.sValore = null;
        }

        protected internal override void ImpostaModalitaVisualizzazione()
        {
            if (guida.Dati.ModalitàSolaLettura)
            {
                this._toolbar.Enabled = false;
                this._ora.Enabled = false;
            }
        }

        
    }
}
