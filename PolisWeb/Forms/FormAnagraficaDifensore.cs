using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Windows.Forms;
using Utilities;

namespace PolisWeb.Forms
{
    /// <summary>
    /// Crea in rubrica il difensore di un ricorso in Cassazione che non vi è ancora: cognome e
    /// nome sono ricavati dal nominativo del registro (o inseriti dall'utente), con il codice
    /// fiscale e il tipo di utente dati.
    /// </summary>
    public class FormAnagraficaDifensore : Form
    {
        public string Difensore { get; set; }
        public string CodiceFiscale { get; set; }
        public long TipoUtente { get; set; }
        public long CodiceUtente { get; private set; }

        private TextBox txtCognome;
        private TextBox txtNome;
        private TextBox txtCodiceFiscale;

        public FormAnagraficaDifensore()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            TableLayoutPanel tlp = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, RowCount = 5, Padding = new Padding(8) };
            tlp.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 100));
            tlp.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
            Label lblDifensore = new Label { Name = "lblDifensore", Dock = DockStyle.Fill };
            txtCognome = new TextBox { Name = "txtCognome", Dock = DockStyle.Fill };
            txtNome = new TextBox { Name = "txtNome", Dock = DockStyle.Fill };
            txtCodiceFiscale = new TextBox { Name = "txtCodiceFiscale", Dock = DockStyle.Fill };
            Button btnSalva = new Button { Name = "btnSalva", Text = "Salva" };
            btnSalva.Click += (s, e) =>
            {
                if (txtCognome.Text.Trim() == "")
                {
                    MessageBox.Show("Inserire il cognome del difensore", "Difensore", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }
                Salva();
                Close();
            };
            tlp.Controls.Add(lblDifensore, 0, 0);
            tlp.SetColumnSpan(lblDifensore, 2);
            tlp.Controls.Add(new Label { Text = "Cognome", Dock = DockStyle.Fill }, 0, 1);
            tlp.Controls.Add(txtCognome, 1, 1);
            tlp.Controls.Add(new Label { Text = "Nome", Dock = DockStyle.Fill }, 0, 2);
            tlp.Controls.Add(txtNome, 1, 2);
            tlp.Controls.Add(new Label { Text = "Codice fiscale", Dock = DockStyle.Fill }, 0, 3);
            tlp.Controls.Add(txtCodiceFiscale, 1, 3);
            tlp.Controls.Add(btnSalva, 1, 4);
            Controls.Add(tlp);
            Text = "Anagrafica difensore";
            ClientSize = new System.Drawing.Size(420, 170);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            Shown += (s, e) =>
            {
                lblDifensore.Text = Difensore;
                if (txtCognome.Text == "" && txtNome.Text == "")
                    EseguiSplitCognomeNome();
                txtCodiceFiscale.Text = CodiceFiscale;
            };
        }

        /// <summary>
        /// Divide il nominativo in cognome e nome; falso se non ci sono almeno due parole.
        /// </summary>
        public bool EseguiSplitCognomeNome()
        {
            string Nome = "", Cognome = "";
            WebServicesUtils.TrovaNomeCognome(Difensore, ref Nome, ref Cognome, true);
            txtCognome.Text = Cognome;
            txtNome.Text = Nome;
            return Cognome != "" && Nome != "";
        }

        /// <summary>
        /// Inserisce il difensore in AnagraficaUtente e ne tiene il codice in CodiceUtente.
        /// </summary>
        public void Salva()
        {
            CodiceUtente = DbUtils.EseguiQueryReturnId(VariabiliGlobali.strPathDatabaseAgenda,
                "INSERT INTO AnagraficaUtente (Cognome, Nome, CodiceFiscale, CodTipoUtente, NominativoPW, CodImportPolisweb, DataImportPW) " +
                "VALUES (@Cognome, @Nome, @CodiceFiscale, @CodTipoUtente, @NominativoPW, @CodImportPolisweb, @DataImportPW)",
                new List<OleDbParameter>
                {
                    new OleDbParameter("@Cognome", txtCognome.Text.Trim()), new OleDbParameter("@Nome", txtNome.Text.Trim()),
                    new OleDbParameter("@CodiceFiscale", (CodiceFiscale ?? "").Trim()), new OleDbParameter("@CodTipoUtente", TipoUtente),
                    new OleDbParameter("@NominativoPW", Difensore ?? ""), new OleDbParameter("@CodImportPolisweb", "Cassazione"),
                    new OleDbParameter("@DataImportPW", DateTime.Now)
                });
        }
    }
}
