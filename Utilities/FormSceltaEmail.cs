/*
 * Lets the user pick one of a contact's several addresses from a drop-down, with PEC addresses
 * listed after plain ones. The choice is exposed in IndirizzoScelto once Conferma closes the form.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Linq;

namespace Utilities
{
	public partial class FormSceltaEmail : Form
	{
		#region Attributi

		/// <summary>
		/// Stays null until a selection is confirmed.
		/// </summary>
		public FormDestinatariEmail.IndirizzoEmail IndirizzoScelto;

		#endregion

		#region Costruttore

		public FormSceltaEmail(List<FormDestinatariEmail.IndirizzoEmail> Indirizzi)
		{
			InitializeComponent();

			CaricaComboIndirizzi(Indirizzi);
		}

		#endregion

		#region Metodi

		private void CaricaComboIndirizzi(List<FormDestinatariEmail.IndirizzoEmail> Indirizzi)
		{
			CmbIndirizzi.Items.Clear();
			
			// OrderBy on the boolean puts false first and keeps input order within each group. For
			// example, [pec1, mail1, mail2] is listed as mail1, mail2, pec1 [P.E.C.].
			foreach (FormDestinatariEmail.IndirizzoEmail ind in Indirizzi.OrderBy(address => address.IsPec))
			{
				BrightIdeasSoftware.ComboBoxItem cbi = new BrightIdeasSoftware.ComboBoxItem(ind, ind.Indirizzo + (ind.IsPec ? " [P.E.C.]" : ""));
				CmbIndirizzi.Items.Add(cbi);
			}

			// Nothing is preselected, so the user must choose explicitly.
			CmbIndirizzi.SelectedIndex = -1;
		}

		#endregion

		#region Eventi

		private void BtnConferma_Click(object sender, System.EventArgs e)
		{
			ErrorProvider.Clear();

			if (CmbIndirizzi.SelectedIndex == -1)
			{
				ErrorProvider.SetIconAlignment(CmbIndirizzi, ErrorIconAlignment.MiddleRight);
				ErrorProvider.SetError(CmbIndirizzi, "Selezionare un indirizzo!!!");
				return;
			}

			// Key is the IndirizzoEmail object stored when the combo item was built.
			IndirizzoScelto = (FormDestinatariEmail.IndirizzoEmail)((BrightIdeasSoftware.ComboBoxItem)CmbIndirizzi.SelectedItem).Key;
			this.Close();
		}
		
		#endregion
	}
}
