/*
 * Modal dialog that asks for a short description and, optionally, the type of a
 * ProcessoTelematico, either new or passed in to be edited. The constructor prefills from the item
 * being edited and can hide the type panel. While typing, the text box drops every character
 * returned by Utilita.GetInvalidFileNameChars. Confirming validates the input, copies the choices
 * into the public fields and sets DialogResult to OK, so callers read DescrizioneScelta and
 * TipologiaScelta after the dialog closes.
 */
using System;
using System.Linq;
using System.Windows.Forms;

namespace Utilities
{
    public partial class FormNuovoPT : Form
    {
        public string DescrizioneScelta = "";
        /// <summary>
        /// When the type panel is hidden, this keeps its default or the edited item's type, because
        /// the confirm handler then never overwrites it.
        /// </summary>
        public ProcessoTelematico.TipologiaPT TipologiaScelta = ProcessoTelematico.TipologiaPT.ProcessoAmministrativo;

        /// <summary>
        /// Stays null when creating; it is passed to EsistePT alongside the description.
        /// </summary>
        private long? IdPtDaModificare = null;
        public FormNuovoPT(ProcessoTelematico DaModificare, bool NascondiSceltaTipologia)
        {
            InitializeComponent();

            // Fills the label's placeholder with the same 15 used for MaxLength on the next line,
            // so the two stay in step.
            LblDescrizione.Text = LblDescrizione.Text.Replace("@MaxLength", (15).ToString());
            TxtDescrizione.MaxLength = 15;

            if (DaModificare != null)
            {
                TxtDescrizione.Text = DaModificare.Descrizione;
                IdPtDaModificare = DaModificare.ID;
                TipologiaScelta = DaModificare.GetTipologia();
                LblDescrizione.Text = LblDescrizione.Text.Replace("una breve", "la nuova");
            }
            if (NascondiSceltaTipologia)
            {
                // The panel is docked at the top, so shrinking the form by its height removes the
                // gap once it is hidden.
                this.Height -= this.PnlSceltaTipologia.Height;
                this.PnlSceltaTipologia.Visible = false;
            }
        }

        private bool InputValido()
        {
            ErrorProvider.Clear();

            // The type is required only while its panel is visible.
            if (PnlSceltaTipologia.Visible && !RbAmministrativo.Checked && !RbTributario.Checked)
            {
                ErrorProvider.SetError(LblSelezionareTipologia, "Selezionare la tipologia");
                return false;
            }

            if (string.IsNullOrWhiteSpace(TxtDescrizione.Text.Trim()))
            {
                ErrorProvider.SetError(TxtDescrizione, "Inserire la descrizione");
                return false;
            }

            if (ProcessoTelematico.EsistePT(TxtDescrizione.Text.Trim(), IdPtDaModificare))
            {
                ErrorProvider.SetError(TxtDescrizione, "Questa descrizione è già stata usata. Sceglierne un altra");
                return false;
            }

            return true;
        }
        private void BtnConferma_Click(object sender, EventArgs e)
        {
            if (!InputValido()) { return; }

            DescrizioneScelta = TxtDescrizione.Text.Trim();
            if (PnlSceltaTipologia.Visible)
            {
                TipologiaScelta = RbAmministrativo.Checked ? ProcessoTelematico.TipologiaPT.ProcessoAmministrativo : ProcessoTelematico.TipologiaPT.ProcessoTributario;
            }

            DialogResult = DialogResult.OK;
        }
        private void BtnAnnulla_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }

        private void RbTributario_CheckedChanged(object sender, EventArgs e)
        {
            ErrorProvider.Clear();
        }
        private void RbAmministrativo_CheckedChanged(object sender, EventArgs e)
        {
            ErrorProvider.Clear();
        }

        /// <summary>
        /// Clearing first drops any earlier error as soon as the user edits the text.
        /// </summary>
        private void TxtDescrizione_TextChanged(object sender, EventArgs e)
        {
            ErrorProvider.Clear();

            var _posizioneCursore = TxtDescrizione.SelectionStart;

            var _caratteriNonValidi = Utilita.GetInvalidFileNameChars();
            var _nuovoTesto = "";
            foreach (var _c in TxtDescrizione.Text)
            {
                if (!_caratteriNonValidi.Contains(_c))
                {
                    _nuovoTesto += _c;
                }
            }

            if (TxtDescrizione.Text != _nuovoTesto)
            {
                // The handler is detached during the assignment so that rewriting the text does
                // not re-enter it.
                TxtDescrizione.TextChanged -= TxtDescrizione_TextChanged;
                TxtDescrizione.Text = _nuovoTesto; 
                TxtDescrizione.TextChanged += TxtDescrizione_TextChanged;
                // Steps the cursor back by one and then clamps it to the range 0 to the text
                // length. For example, typing one invalid character at index 5 leaves
                // SelectionStart at 6, which becomes 5.
                _posizioneCursore--;
                if (_posizioneCursore < 0)
                {
                    _posizioneCursore = 0;
                }
                TxtDescrizione.SelectionStart = _posizioneCursore > TxtDescrizione.Text.Length ? TxtDescrizione.Text.Length : _posizioneCursore;
            }
        }

        private void FormNuovoPT_Shown(object sender, EventArgs e)
        {
            // Both radio buttons are cleared on show, even when editing, so a visible type panel
            // forces an explicit choice.
            RbAmministrativo.Checked = false;
            RbTributario.Checked = false;

            TxtDescrizione.Focus();
        }
    }
}
