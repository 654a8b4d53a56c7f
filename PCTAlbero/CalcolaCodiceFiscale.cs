/*
 * Collects name, surname, sex, birth date, province and birth town, computes a fiscal code with
 * Utilities.CodiceFiscale and shows it for the caller to take. The constructor fills the fields
 * from its arguments while the two combo-box handlers are detached, then attaches them again.
 * Picking a province reloads the town list through caricaComuni. Picking a town while no province
 * is chosen sets that town's province. The calculate button checks the input with DatiOk before
 * computing, and a non-empty result enables Importa, which closes the dialog with OK.
 */
#region Using directives

using System;
using System.Windows.Forms;
using Utilities;
using Utilities.Codifica;
using System.Linq;
#endregion

namespace PCTAlbero
{
	public partial class CalcolaCodiceFiscale : System.Windows.Forms.Form
	{
        public CalcolaCodiceFiscale(string cognome, string nome, DateTime? data, string comuneNascita, string siglaProv, string sesso)
        {
			InitializeComponent();

            // InitializeComponent wired these handlers; detaching them stops the preselection
            // below from reloading the town list or forcing a province midway.
            cmbProvince.SelectedIndexChanged -= new System.EventHandler(cmbProvince_SelectedIndexChanged);
            cmbComuni.SelectedIndexChanged -= new System.EventHandler(cmbComuni_SelectedIndexChanged);

            txtCognome.Text = cognome;
            txtNome.Text = nome;
            dataNascita.MaxDate = DateTime.Today;
            if (sesso == "M")
            {
                rdbMaschio.Checked = true;
            }
            if (sesso == "F")
            {
                rdbFemmina.Checked = true;
            }
            if (data.HasValue)
            {
                dataNascita.Value = data.Value;
            }
            else
            {
                dataNascita.Value = DateTime.Today.AddYears(-40);
            }
            // The provinces must be bound before a sigla can be matched through SelectedValue.
            caricaProvince();
            if (!string.IsNullOrEmpty(siglaProv))
            {
                cmbProvince.SelectedValue = siglaProv.ToUpperInvariant();
            }

            // SelectedValue is null here when no sigla was given, and getComuni then receives
            // null.
            caricaComuni((string)cmbProvince.SelectedValue);

            if (!string.IsNullOrEmpty(comuneNascita))
            {
                // Matches by town name ignoring case; the first match wins, and with no match no
                // town is selected.
                foreach (Comune c in cmbComuni.Items)
                {
                    if (c.nome.Equals(comuneNascita, StringComparison.InvariantCultureIgnoreCase))
                    {
                        cmbComuni.SelectedItem = c;
                        break;
                    }
                }
            }

            cmbProvince.SelectedIndexChanged += new System.EventHandler(cmbProvince_SelectedIndexChanged);
            cmbComuni.SelectedIndexChanged += new System.EventHandler(cmbComuni_SelectedIndexChanged);
            
        }

        private void caricaProvince()
        {
            var lstProvince = (from p in ComuniEStati.getProvince(true, true) orderby p.nome select p).ToList();
            BindingSource vbs = new BindingSource(lstProvince, null);
            cmbProvince.DataSource = vbs;
            cmbProvince.DisplayMember = "nome";
            cmbProvince.ValueMember = "sigla";
            // Binding a data source selects the first item by default; -1 starts with no province
            // chosen.
            cmbProvince.SelectedIndex = -1;
        }
        
		private void _btnCalcola_Click(object sender, EventArgs e)
		{
            string strNome = txtNome.Text;
			string strCognome = txtCognome.Text;
            // '\0' stands for no sex chosen, which DatiOk rejects.
            char sesso = '\0';

            if (rdbFemmina.Checked) { sesso = 'F'; }
            else if (rdbMaschio.Checked) { sesso = 'M'; }

			DateTime dtNascita = dataNascita.Value;
			// Null when no town is chosen, which DatiOk reports as a missing field.
			string LuogoDiNascita = cmbComuni.SelectedItem == null ? null: ((Comune)(cmbComuni.SelectedItem)).nome;
			String siglaProv = (string)cmbProvince.SelectedValue;
            string error = "";
            if (DatiOk(strNome, strCognome, LuogoDiNascita, sesso, ref error))
			{
				string strCodiceFisc = Utilities.CodiceFiscale.CalcolaCodiceFiscale(strNome, strCognome,
					dataNascita.Value, sesso, LuogoDiNascita,
					siglaProv);

				// Setting the text raises _txtCF_TextChanged, which enables btnImporta, so the
				// focus call that follows lands on an enabled button.
				txtCodiceFiscale.Text = strCodiceFisc;
				btnImporta.Focus();
			}
			else 
			{
				MessageBox.Show(error, " Errore", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

        private bool DatiOk(string strNome, string strCognome, string strLuogoNascita, char cSesso, ref string strErrore)
        {
            strErrore = "";
            // Only an exact empty string counts as missing for name and surname. The first failing
            // check sets the message and returns false.
            if (strNome == "" || strCognome == "" || strLuogoNascita == null)
            {
                strErrore = "Campi indispensabili vuoti.";
                return false;
            }
            else if (cSesso != 'M' && cSesso != 'F')
            {
                strErrore = "Sesso non selezionato.";
                return false;
            }
            return true;
        }

        private void caricaComuni(string Prov)
        {
            var lstComuni = (from c in ComuniEStati.getComuni(Prov, null) orderby c.nome select c).ToList();

            BindingSource csource = new BindingSource(lstComuni, null);

            cmbComuni.DataSource = csource;
            cmbComuni.ValueMember = "codiceCatasto";
            cmbComuni.DisplayMember = "nome";

            // Clears the default first-item selection so the town must be picked by the user; the
            // town handler ignores index -1.
            cmbComuni.SelectedIndex = -1;
        }

		private void _btnImporta_Click(object sender, EventArgs e)
		{
			// Setting DialogResult closes the modal form; the caller reads txtCodiceFiscale.
			DialogResult = DialogResult.OK;
		}

		private void _btnAnnulla_Click(object sender, EventArgs e)
		{
            DialogResult = DialogResult.Cancel;
		}

		private void noDigits(object sender, KeyPressEventArgs e)
		{
            if (Char.IsDigit(e.KeyChar) )
			{
				e.Handled = true;
			}
		}

		private void _txtCF_TextChanged(object sender, System.EventArgs e)
		{
			// Import is allowed only while a code is shown.
			btnImporta.Enabled = (txtCodiceFiscale.TextLength > 0);
		}

        private void cmbProvince_SelectedIndexChanged(object sender, EventArgs e)
        {
            caricaComuni(((Utilities.Codifica.Provincia)this.cmbProvince.SelectedItem).sigla);
        }

        private void cmbComuni_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cmbComuni.SelectedIndex > -1 && cmbProvince.SelectedIndex == -1)
            {
                // Forza solo la selezione del comune, imponendo la sua provincia, 
                // senza che questa attivi la ricaricamento dei comuni
                cmbProvince.SelectedIndexChanged -= new System.EventHandler(cmbProvince_SelectedIndexChanged);
                // The town's provincia is matched against the provinces' sigla value member.
                Comune c = (Comune)cmbComuni.SelectedItem;
                cmbProvince.SelectedValue = c.provincia;
                cmbProvince.SelectedIndexChanged += new System.EventHandler(cmbProvince_SelectedIndexChanged);
            }
        }
	}
}
