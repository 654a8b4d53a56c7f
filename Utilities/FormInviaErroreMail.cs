/*
 * Shows a dialog that collects an optional description and a required email address, then sends
 * the given exception details as an error report. The send button first checks the email through
 * InputValido. ComponiTestoEmail then joins the user's text, the email, system data and the
 * exception text into one message body, which InvioMail sends with the account from
 * GetEmailAgendaLogs. After the dialog closes, the caller can read EmailInviata to know whether
 * the report went out.
 */
using System;
using System.Text;
using System.Drawing;
using System.Windows.Forms;

using Utilities;

namespace Utilities
{
	public partial class FormInviaErroreMail : DevComponents.DotNetBar.Metro.MetroForm
	{
		#region Attributi

		/// <summary>
		/// Exception text passed in by the caller; it is appended unchanged as the last section of
		/// the report body.
		/// </summary>
		private string DettagliEccezione;
		/// <summary>
		/// Set to true only when the send reports Successo. It stays false on cancel or on any other
		/// send result.
		/// </summary>
		public bool EmailInviata;

		#endregion
		#region Costruttori

		public FormInviaErroreMail(string DettagliEccezione)
		{
			InitializeComponent();
			this.DettagliEccezione = DettagliEccezione;
		}

		#endregion
		#region Metodi
		
		#region Gestione errori

		private void BtnAnnulla_Click(object sender, EventArgs e)
		{
			this.Close();
		}

		#endregion

		/// <summary>
		///Verifica che i dati inseriti siano corretti
		/// </summary>
		private bool InputValido()
		{
			// Writing the trimmed text back raises TextChanged when spaces were removed, which
			// clears any earlier error mark before a new one is set below.
			TxtEmail.Text = TxtEmail.Text.Trim();
			if (string.IsNullOrWhiteSpace(TxtEmail.Text))
			{
				errorProvider.SetIconAlignment(TxtEmail, ErrorIconAlignment.MiddleRight);
				errorProvider.SetError(TxtEmail, "Inserire un indirizzo email");
				return false;
			}

			// Each failure marks TxtEmail through errorProvider and returns false, so the click
			// handler stops without sending.
			if (!string.IsNullOrWhiteSpace(TxtEmail.Text) && !Utilita.VerificaIndirizzoMail(TxtEmail.Text))
			{
				errorProvider.SetIconAlignment(TxtEmail, ErrorIconAlignment.MiddleRight);
				errorProvider.SetError(TxtEmail, "Verificare l'indirizzo email");
				return false;
			}

			return true;
		}

		private void BtnInviaErrore_Click(object sender, EventArgs e)
		{
			if(!InputValido())	{
				return;
			}
            
			// The body is built only after validation passes, so its email section is always
			// present here.
			string TestoEmail = ComponiTestoEmail();
			AccountEmail Account = GetEmailAgendaLogs();
			InvioMail InvioErrore = new InvioMail(TestoEmail, "Unhandled Exception", Account.Email, Account);

			// On any result other than Successo the dialog stays open, so the user can retry or
			// cancel.
			InvioMail.RisultatoInvio ris =  InvioErrore.InviaEmail_RegistraInvioSulDB(this, false, true);
			if(ris == InvioMail.RisultatoInvio.Successo)
			{
				MessageBox.Show("L'errore è stato inviato all'assistenza.\n\nGrazie per il suo contributo.", "Invio completato", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                EmailInviata = true;
				this.Close();
			}
		}

		private AccountEmail GetEmailAgendaLogs()
		{
			// The SMTP host comes from the "smtperrori" config parameter, with a built-in fallback
			// when it is missing, and port 465 is fixed.
			return new AccountEmail(TipologiaAccount.Pec, false, false, Funzionalità.SoloInvio, "errorlogs@mailer.example", "errorlogs@mailer.example", "SMTP_PASSWORD_PLACEHOLDER", ParametriConfig.Leggi("smtperrori", "smtps.aruba.it"), 465, "", 0);
		}

		private string ComponiTestoEmail()
		{
			// Sections are added only when their text is non-blank; the system data and exception
			// sections are always written, each closed by a dashed line. With empty details, the
			// body starts at "[Email utente]".
			string dettagliAggiuntivi = TxtDettagliAggiuntivi.Text.Trim();
			string email = TxtEmail.Text.Trim();

			StringBuilder sb = new StringBuilder();

			//Dettagli aggiuntivi
			if (!string.IsNullOrWhiteSpace(dettagliAggiuntivi))
			{
					sb.AppendLine("[Dettagli errore]");
					sb.AppendLine(dettagliAggiuntivi);
					sb.AppendLine("------------------------------");
			}

			//Email utente
			if (!string.IsNullOrWhiteSpace(email))
			{
					sb.AppendLine("[Email utente]");
					sb.AppendLine(email);
					sb.AppendLine("------------------------------");
			}

			//Dati Sistema
			sb.AppendLine("[Dati sistema]");
			sb.AppendLine("Prodotto: " + Utilita.GetVersioneAgendaStringata());
			sb.AppendLine("S.O.: " + Utilita.GetDescription(VariabiliGlobali.SistemaOperativoPcCorrente));
			sb.AppendLine("Bit4id: " + Bit4Id.GetVersioniInstallateToString(Bit4Id.GetVersioniInstallate()));
			sb.AppendLine("------------------------------");

			//Dettagli eccezione
			sb.AppendLine("[Eccezione]");
			sb.AppendLine(DettagliEccezione);
			sb.AppendLine("------------------------------");

			return sb.ToString();
		}

		#endregion

		#region Eventi

		private void TxtEmail_TextChanged(object sender, EventArgs e)
		{
			// Removes the validation mark as soon as the user edits the address.
			errorProvider.Clear();
		}

		private void FormInviaErroreMail_Shown(object sender, EventArgs e)
		{
			// The designer sets these labels black; they turn red only once the dialog is shown.
			LblDettagliAggiuntivi.ForeColor = Color.Red;
			LblEmailInfo.ForeColor = Color.Red;
			LblEsempio.ForeColor = Color.Red;
		}

		#endregion
	}
}
