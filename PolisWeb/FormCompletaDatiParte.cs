using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Utilities;
using WebServicesTypes;
using ModificheParte = Utilities.StoricoPw.PartePratica.ModificheParte;

namespace PolisWeb
{
    /// <summary>
    /// Chiede all'utente come importare una parte del registro: abbinarla a uno dei contatti con
    /// lo stesso nominativo (Riscontri), crearla come nuovo contatto con la natura giuridica
    /// scelta, o non importarla (CodUtente = -1). Cognome, nome e codice fiscale corretti qui
    /// tornano nella parte.
    /// </summary>
    public class FormCompletaDatiParte : Form
    {
        private InfoParte _parte;
        private readonly List<ModificheParte> _riscontri;

        /// <summary>
        /// Set only when the party is matched to an existing contact.
        /// </summary>
        public ModificheParte ContattoIdentificatoDaElenco { get; private set; }
        /// <summary>
        /// Defaults to not importing, so closing the window without a button means the party is
        /// skipped.
        /// </summary>
        public int CodUtente { get; private set; } = VarPolisWeb.CodRetFormParte_NonImportare;
        public NaturaGiuridica NatGiuridica { get; private set; }

        private TextBox txtCognome, txtNome, txtCodiceFiscale;
        private ComboBox cmbNaturaGiuridica;
        private ListBox lstRiscontri;

        public FormCompletaDatiParte(ref InfoParte parte, string NumeroAnnoSubPro, List<ModificheParte> Riscontri)
        {
            // Chiudi writes the corrected values back into this object.
            _parte = parte;
            _riscontri = Riscontri ?? new List<ModificheParte>();
            InitializeComponent(NumeroAnnoSubPro);
        }

        private void InitializeComponent(string NumeroAnnoSubPro)
        {
            TableLayoutPanel tlp = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, RowCount = 8, Padding = new Padding(8) };
            tlp.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 120));
            tlp.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
            tlp.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            Label lblParte = new Label { Name = "lblParte", AutoSize = true,
                Text = (string.IsNullOrEmpty(NumeroAnnoSubPro) ? "" : "Fascicolo " + NumeroAnnoSubPro + " - ") + "Parte: " + _parte.descrizione + " (" + _parte.tipo + ")" };
            txtCognome = new TextBox { Name = "txtCognome", Dock = DockStyle.Fill, Text = _parte.cognome };
            txtNome = new TextBox { Name = "txtNome", Dock = DockStyle.Fill, Text = _parte.nome };
            txtCodiceFiscale = new TextBox { Name = "txtCodiceFiscale", Dock = DockStyle.Fill, Text = _parte.codiceFiscale };
            cmbNaturaGiuridica = new ComboBox { Name = "cmbNaturaGiuridica", Dock = DockStyle.Fill, DropDownStyle = ComboBoxStyle.DropDownList };
            cmbNaturaGiuridica.Items.AddRange(NaturaGiuridica.Elenco.ToArray());
            cmbNaturaGiuridica.SelectedItem = NaturaGiuridica.NatGiur_PFI;
            lstRiscontri = new ListBox { Name = "lstRiscontri", Dock = DockStyle.Fill, Height = 90 };
            foreach (ModificheParte r in _riscontri)
                lstRiscontri.Items.Add((r.Cognome + " " + r.Nome).Trim() + (string.IsNullOrEmpty(r.CodiceFiscale) ? "" : " - " + r.CodiceFiscale));
            Button btnAbbina = new Button { Name = "btnAbbina", Text = "Abbina al contatto scelto", AutoSize = true, Enabled = _riscontri.Count > 0 };
            Button btnNuovo = new Button { Name = "btnNuovo", Text = "Crea nuovo contatto", AutoSize = true };
            Button btnNonImportare = new Button { Name = "btnNonImportare", Text = "Non importare", AutoSize = true };
            btnAbbina.Click += (s, e) =>
            {
                if (lstRiscontri.SelectedIndex < 0) return;
                ContattoIdentificatoDaElenco = _riscontri[lstRiscontri.SelectedIndex];
                CodUtente = (int)ContattoIdentificatoDaElenco.CodUtente;
                Chiudi();
            };
            btnNuovo.Click += (s, e) =>
            {
                CodUtente = VarPolisWeb.CodRetFormParte_CreareNewParte;
                NatGiuridica = cmbNaturaGiuridica.SelectedItem as NaturaGiuridica;
                Chiudi();
            };
            btnNonImportare.Click += (s, e) => { CodUtente = VarPolisWeb.CodRetFormParte_NonImportare; Close(); };

            tlp.Controls.Add(lblParte, 0, 0); tlp.SetColumnSpan(lblParte, 2);
            tlp.Controls.Add(new Label { Text = "Cognome", Dock = DockStyle.Fill }, 0, 1); tlp.Controls.Add(txtCognome, 1, 1);
            tlp.Controls.Add(new Label { Text = "Nome", Dock = DockStyle.Fill }, 0, 2); tlp.Controls.Add(txtNome, 1, 2);
            tlp.Controls.Add(new Label { Text = "Codice fiscale", Dock = DockStyle.Fill }, 0, 3); tlp.Controls.Add(txtCodiceFiscale, 1, 3);
            tlp.Controls.Add(new Label { Text = "Natura giuridica", Dock = DockStyle.Fill }, 0, 4); tlp.Controls.Add(cmbNaturaGiuridica, 1, 4);
            tlp.Controls.Add(new Label { Text = "Contatti omonimi", Dock = DockStyle.Fill }, 0, 5); tlp.Controls.Add(lstRiscontri, 1, 5);
            FlowLayoutPanel pulsanti = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.RightToLeft, AutoSize = true };
            pulsanti.Controls.AddRange(new Control[] { btnNonImportare, btnNuovo, btnAbbina });
            tlp.Controls.Add(pulsanti, 0, 6); tlp.SetColumnSpan(pulsanti, 2);
            Controls.Add(tlp);
            Text = "Completa i dati della parte";
            ClientSize = new System.Drawing.Size(520, 330);
            StartPosition = FormStartPosition.CenterParent;
        }

        /// <summary>
        /// Only matching and creating come here. Non importare calls Close directly, so its edits
        /// are not copied back.
        /// </summary>
        private void Chiudi()
        {
            _parte.cognome = txtCognome.Text.Trim();
            _parte.nome = txtNome.Text.Trim();
            _parte.codiceFiscale = txtCodiceFiscale.Text.Trim();
            Close();
        }
    }
}
