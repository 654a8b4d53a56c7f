/*
 * Tree control for an element with no editable content: it shows the element's description in a
 * yellow label, or widens the name label to the panel when there is none, and marks itself valid.
 */
using System.Windows.Forms;
using System.Drawing;
using PCTLib;

namespace PCTAlbero
{
    public class Empty : Controllo
    {
        private Label _lbDescrizione;

        public Empty()
        {
            InitializeComponent();
        }

        internal Empty(Elemento elemento, TreeNodeCollection nodi, int nPos, SequenceToplevel parent, GuidaAdAlbero albero) : base(elemento, nodi, true, parent, albero)
        {
            InitializeComponent();
            // When _elemento is null, the labels and validity stay as InitializeComponent left
            // them.
            if (_elemento == null) return;

            if (elemento.sDescrizione != null)
            {
                _lbDescrizione.Text = elemento.sDescrizione;
            }
            else
            {
                _lbDescrizione.Visible = false;
                _lbNome.Width = _pnDisabilitabile.Width;
            }

            // Elements named "titoloNonEsecutivo" empty the passed node collection.
            if (elemento.sNome == "titoloNonEsecutivo")
                nodi.Clear();

            if (elemento.sNome == "riferimento" && elemento.padre.sNome.ToLower() == "sostituzioneprocuratore")
                _lbNome.Text = "Riferimento (inserire il codice fiscale dell'avvocato)";

            // Set before aggiornaValidita so that call sees valid content.
            _bContenutoValido = true;
            aggiornaValidita();
        }

        private void InitializeComponent()
        {
            _lbDescrizione = new Label();
            _pnDisabilitabile.SuspendLayout();
            SuspendLayout();
            // 
            // _lbNome
            // 
            _lbNome.Name = "_lbNome";
            // 
            // _pnDisabilitabile
            // 
            _pnDisabilitabile.Controls.Add(_lbDescrizione);
            _pnDisabilitabile.Name = "_pnDisabilitabile";
            _pnDisabilitabile.Controls.SetChildIndex(_attributi, 0);
            _pnDisabilitabile.Controls.SetChildIndex(_lbDescrizione, 0);
            // 
            // _toolbar
            // 
            _toolbar.Name = "_toolbar";
            // 
            // _attributi
            // 
            _attributi.Name = "_attributi";
            // 
            // _lbDescrizione
            // 
            _lbDescrizione.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            _lbDescrizione.BackColor = Color.LightGoldenrodYellow;
            _lbDescrizione.BorderStyle = BorderStyle.FixedSingle;
            _lbDescrizione.Location = new Point(198, 0);
            _lbDescrizione.Name = "_lbDescrizione";
            _lbDescrizione.Size = new Size(402, 20);
            _lbDescrizione.TabIndex = 7;
            // 
            // Empty
            // 
            Name = "Empty";
            _pnDisabilitabile.ResumeLayout(false);
            ResumeLayout(false);
        }

        protected internal override void ImpostaModalitaVisualizzazione()
        {
            // Only the toolbar is disabled in read-only mode, and nothing is re-enabled otherwise.
            if (guida.Dati.ModalitàSolaLettura) _toolbar.Enabled = false;
        }
    }
}
