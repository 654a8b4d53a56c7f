/*
 * Shows a modal message with a caller-given title, body text and height, and reports whether the
 * user ticked the do-not-show-again box. The static ShowDialog builds the form, waits for it to
 * close and returns NonVisualizzarePiu, which only the OK button sets.
 */
using System;
using System.Windows.Forms;

namespace Utilities.UI
{
	public partial class PopupDisabilitabile : System.Windows.Forms.Form
	{
		#region ATTRIBUTI

        public bool NonVisualizzarePiu = false;

		#endregion
		

		#region DISPOSE

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null)
				components.Dispose();
			base.Dispose( disposing );
		}
		#endregion

		#region COSTRUTTORE

        public PopupDisabilitabile(string Text, string TitleText, int AltezzaPopup)
		{
			InitializeComponent();

            this.ChkNonVisualizzare.Checked = false;
            
            LblDescrizione.Text = Text;
            this.Text = TitleText;
            // Height covers the whole window, so any value above the designer's MaximumSize height
            // of 313 is clamped to 313.
            this.Height = AltezzaPopup;
            Utilita.CentraTitoloForm(this);
        }
        #endregion

        #region STATIC

        public static bool ShowDialog(string Text, string TitleText, int AltezzaPopup)
        {
            PopupDisabilitabile popup = new PopupDisabilitabile(Text, TitleText, AltezzaPopup);
            popup.ShowDialog();
            // Read after the dialog closes; it stays false if the form is closed any way other
            // than OK.
            return popup.NonVisualizzarePiu;
        }

        #endregion

        #region CONTROLLI

        #region BTN OK

        private void BtnOk_Click(object sender, EventArgs e)
        {
            // The checkbox state is copied before Close so the static caller can still read it.
            NonVisualizzarePiu = this.ChkNonVisualizzare.Checked;
            this.Close();
        }
        #endregion

        #endregion
    }
}
