/*
 * Edits and sends one PEC notification: its recipients, its generic attachments, the
 * power-of-attorney (procura) file, the service report (relazione), and the sender, signer and
 * subject options. The constructor decides read-only mode from the notification state, fills the
 * combos and lists, and sets every control from the NotificazionePEC object. While it does so,
 * CaricamentoFormInCorso holds back some database writes. Most user actions write straight to the
 * agenda database through DbUtils, then copy the value into Notificazione, stamp the last-modified
 * date and refresh the lists, the report and procura boxes and the size label. Adding, removing or
 * renaming attachments, or changing the procura, deletes any existing report, so it must be
 * generated or loaded again before PossoInviare lets BtnInviaEmail_Click pass the notification to
 * InvioMail.
 */
namespace Utilities
{
	using BrightIdeasSoftware;
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Data.OleDb;
	using System.Drawing;
	using System.IO;
	using System.Linq;
	using System.Windows.Forms;

	public partial class FormNotificazionePEC : Form
	{
		/// <summary>
		/// Set to true only after InvioMail reports success and the Inviata state has been
		/// recorded. It is public so the code that opened the form can read it after the form
		/// closes.
		/// </summary>
		public bool NotificazioneInviata;
		/// <summary>
		/// True while the constructor loads values into controls. While it is set,
		/// SetDataConferimento, ChkEscludiProcura_CheckedChanged and ChkAggiungiHash_CheckedChanged
		/// skip their database UPDATE, so loading does not rewrite the stored values. It starts
		/// true and is cleared at the end of the constructor.
		/// </summary>
		bool CaricamentoFormInCorso = true;
		/// <summary>
		/// This is 2^20 bytes. PossoInviare compares the envelope size against 3 * MegaByte =
		/// 3,145,728 bytes to decide whether to warn that sending may take long.
		/// </summary>
		const long MegaByte = 1048576; //1 Megabyte contiene 1048576 byte

		/// <summary>
		/// The notification being edited. The form updates its fields in memory after each
		/// successful database write, so the object and the row stay in step.
		/// </summary>
		private NotificazionePEC Notificazione;
		/// <summary>
		/// True when the notification state is anything other than Creata. It turns the form into a
		/// viewer: edit buttons are disabled, the combos are swapped for read-only text boxes and
		/// the list columns become non-editable.
		/// </summary>
		private bool ModalitaVisualizzazione;
		private string PathDbAgenda;
		/// <summary>
		/// Maps each list column to a fixed number for LayoutListView. InizializzaListViewLayout
		/// fills both maps before the constructor calls SetLayout.
		/// </summary>
		private Dictionary<ColumnHeader, short> IdColDestDestinatari;
		private Dictionary<ColumnHeader, short> IdColAllegati;

		public FormNotificazionePEC(NotificazionePEC Notificazione)
		{
			// InitializeComponent must run first because the layout maps and converters below
			// refer to the column objects it creates. The maps must also exist before SetLayout
			// receives them.
			InitializeComponent();
			InizializzaListViewLayout();
			LayoutListView.SetLayout(LayoutListView.Liste.Uti_FormNotif_Destinatari, OlvDestinatari, IdColDestDestinatari);
			LayoutListView.SetLayout(LayoutListView.Liste.Uti_FormNotif_Allegati, OlvAllegati, IdColAllegati);

			CaricamentoFormInCorso = true;
			// These converters turn raw aspect values into display text: DaFirmare becomes yes/no,
			// a byte count becomes a readable size, the file type enum becomes its name and the
			// registry object becomes its short code.
			ColDaFirmare.AspectToStringConverter = BooleanToSiNo;
			ColDimensioneFile.AspectToStringConverter = FormattaDimensioneInBytes;
			ColTipoFileAllegato.AspectToStringConverter = FormattaTipoFileAllegato;
			ColRegistroPecDest.AspectToStringConverter = GetSiglaRegistro;
			OlvAllegati.SmallImageList = VarUtilities.IconeSmall;
			// The ImageGetter receives the row object and returns its extension. ObjectListView
			// uses that string as a key into SmallImageList to pick the file icon.
			ColNomeFile.ImageGetter += EstensioneGetter;

			this.Notificazione = Notificazione;
			this.PathDbAgenda = VariabiliGlobali.strPathDatabaseAgenda;
			// This must be computed before the combo loads and the enablement calls below, because
			// they all branch on it.
			ModalitaVisualizzazione = Notificazione.Stato != NotificazionePEC.StatoNotifica.Creata;

			CaricaComboMittente();
			CaricaComboFirmatario();
			// A new notification has ID 0. Its database row is created here, before the list loads
			// and the UPDATE statements that filter on Notificazione.ID.
			if (Notificazione.ID == 0)
			{
				NotificazionePEC.CreaNotificazioneDbSeNonEsiste(PathDbAgenda, Notificazione, VariabiliGlobali.CodUtenteLoggato);
			}

			// Both loads reread from the database and apply the default sort when no saved sort
			// exists.
			CaricaOlvDestinatari(true, true);
			CaricaOlvAllegati(true, true);
			AggiornaTextBoxRelazione();

			// Set before AggiornaTextBoxProcura, so SetDataConferimento clamps a stored future
			// date to today.
			DtpDataConferimentoProcura.MaxDate = DateTime.Today;
			AggiornaTextBoxProcura();
			CaricaCheckImprontaAllegati();
			AggiornaDimensioneBusta();
			// These two calls run while loading and are not guarded by CaricamentoFormInCorso. In
			// edit mode they write the chosen signer and sender back to the notification row, so a
			// default picked by the combo loaders is stored at once.
			AggiornaFirmatarioSelezionato();
			AggiornaMittenteSelezionato();
			// Assigning Checked fires ChkAllegaFileInChiaro_CheckedChanged only when the stored
			// value differs from the designer default, which is unchecked. That handler writes the
			// flag back to the database.
			ChkAllegaFileInChiaro.Checked = Notificazione.AllegaFileInChiaro;
			ChkAllegaFileInChiaro.Enabled = !ModalitaVisualizzazione;
			// A non-empty stored custom subject checks the box, and its CheckedChanged handler
			// enables TxtOggettoMail. The text itself is filled on the next lines.
			ChkOggettoMail.Checked = Notificazione.OggettoCustom.Length > 0;
			ChkOggettoMail.Enabled = !ModalitaVisualizzazione;
			TxtOggettoMail.Text = Notificazione.OggettoCustom;
			TxtOggettoMail.ReadOnly = ModalitaVisualizzazione;

			// This relies on the order of the StatoNotifica values: the delivery status column
			// appears from Inviata onwards and the delivery-mail date from ConsegnaRicevuta
			// onwards. RebuildColumns applies the new IsVisible values to the list.
			ColStatoConsegna.IsVisible = Notificazione.Stato >= NotificazionePEC.StatoNotifica.Inviata;
			ColDataMailDiConsegna.IsVisible = Notificazione.Stato >= NotificazionePEC.StatoNotifica.ConsegnaRicevuta;
			OlvDestinatari.RebuildColumns();

			AggiornaAbilitazioneControlli();

			if (ModalitaVisualizzazione)
			{
				MessageBox.Show("Questa notificazione non è modificabile in quanto è già stata inviata.", "AVVISO", MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
			NotificazioneInviata = false;

			//### FLAG "DA FIRMARE" SULLA PROCURA: INIZIO ###

			if (Notificazione.Procura != null)
			{
				// The designer checks rbDaFirmareDigitalmente by default. An existing procura
				// overrides that with its stored DaFirmare flag; with no procura the default
				// stays.
				if (Notificazione.Procura.DaFirmare)
				{
					rbDaFirmareDigitalmente.Checked = true;
				}
				else
				{
					rbDaNonFirmareDigitalmente.Checked = true;
				}
			}
			//### FLAG "DA FIRMARE" SULLA PROCURA: FINE ###

			CaricamentoFormInCorso = false;
		}

		/// <summary>
		/// The same maps go to SetLayout when the form opens and to SaveLayout when it closes. When
		/// columns are added or reordered, keep each number tied to its column so a saved layout
		/// still applies to the right one.
		/// </summary>
		private void InizializzaListViewLayout()
		{
			IdColDestDestinatari = new Dictionary<ColumnHeader, short>
			{
				{ColCognomeDest, 0}, {ColNome, 1}, {ColCF, 2}, {ColPIva, 3}, {ColDomiciliatario, 4}, {ColEmail, 5}, { ColRegistroPecDest, 6 },
				{ColDataVerificaPecDest, 7}, {ColDataMailDiConsegna, 8}, {ColStatoConsegna, 9}
			};
			IdColAllegati = new Dictionary<ColumnHeader, short>
			{
				{ColDaFirmare, 0}, { ColDataInserimento, 1 }, { ColDimensioneFile, 2 }, { ColNomeFile, 3 }, {ColTipoFileAllegato, 4}, {ColDescrizioneAllegato, 5}
			};
		}

		///<summary> Abilita o disabilita dei controlli in base alla condizione di Readonly della notificazione </summary>
		/// <remarks> ModalitaVisualizzazione = True -> Significa che è in sola lettura. False = Modifica </remarks>
		private void AggiornaAbilitazioneControlli()
		{
			// Read-only mode locks every attachment column, including the description and type
			// columns, which are otherwise edited with a single click.
			if (ModalitaVisualizzazione)
			{
				foreach (OLVColumn column in OlvAllegati.Columns)
				{
					column.IsEditable = false;
				}
			}

			DtpDataConferimentoProcura.Enabled = !ModalitaVisualizzazione;
			BtnCaricaProcura.Enabled = !ModalitaVisualizzazione;
			BtnDelProcura.Enabled = !ModalitaVisualizzazione;
			CmbFirmatario.Enabled = !ModalitaVisualizzazione;
			CmbMittente.Enabled = !ModalitaVisualizzazione;
			BtnInviaEmail.Enabled = !ModalitaVisualizzazione;
			BtnDelRelNotif.Enabled = !ModalitaVisualizzazione && Notificazione.Relazione != null;
			// BtnDelProcura is assigned twice. This second assignment, which also requires an
			// existing procura, is the one that takes effect.
			BtnDelProcura.Enabled = !ModalitaVisualizzazione && Notificazione.Procura != null;
		}

		private string FormattaDimensioneInBytes(Object CellValue)
		{
			// The size aspect is converted to double before Utilita formats it as a readable size.
			return Utilita.FormattaDimensioneFile(Convert.ToDouble(CellValue));
		}

		private string BooleanToSiNo(Object CellValue)
		{
			return Utilita.FormattaBooleanToSiNo(CellValue);
		}

		private string EstensioneGetter(object CellValue)
		{
			// ObjectListView passes the row object to an ImageGetter, so this cast matches the
			// AllegatoNotificazione rows that OlvAllegati is loaded with.
			return (CellValue as AllegatoNotificazione).Estensione;
		}

		private string FormattaTipoFileAllegato(object CellValue)
		{
			// The cell value is the TipoFile enum. GetNomeTipoAllegato gives the name shown in the
			// Tipologia column; the editing combo in OlvAllegati_CellEditStarting offers the same
			// names.
			return AllegatoNotificazione.GetNomeTipoAllegato((AllegatoNotificazione.TipoFileAllegato)CellValue);
		}

		private void AggiornaTextBoxRelazione()
		{
			bool EsisteRelazione = Notificazione.Relazione != null;
			// A salmon background marks a missing report. Setting Text also fires
			// TxtRelazione_TextChanged, which refreshes the open and delete buttons.
			TxtRelazione.Text = EsisteRelazione ? Notificazione.Relazione.file.FullName : "";
			TxtRelazione.BackColor = EsisteRelazione ? Color.White : Color.Salmon;
		}

		private void AggiornaTextBoxProcura()
		{
			ChkEscludiProcura.Enabled = !ModalitaVisualizzazione;
			// The date is set before the exclude flag. When the flag ends up checked,
			// ChkEscludiProcura_CheckedChanged clears the date again. Setting Checked fires that
			// handler only if the value actually changes.
			SetDataConferimento(Notificazione.DataConferimentoProcura);
			ChkEscludiProcura.Checked = Notificazione.EscludiProcura;
			// Changing the path text fires TxtProcura_TextChanged, which enables the open and
			// delete buttons when a procura exists.
			TxtProcura.Text = Notificazione.Procura != null ? Notificazione.Procura.file.FullName : "";
		}

		private void CaricaCheckImprontaAllegati()
		{
			// The fingerprint option is hidden, disabled and unchecked on every load. This happens
			// while CaricamentoFormInCorso is true, so ChkAggiungiHash_CheckedChanged does not
			// write it, and every branch that depends on ChkAggiungiImpronta.Checked starts from
			// false.
			ChkAggiungiImpronta.Visible = false;
			ChkAggiungiImpronta.Enabled = false;
			ChkAggiungiImpronta.Checked = false;
		}

		private void AggiornaSfondoProcura()
		{
			// White when the procura is excluded or a path is shown; salmon when a procura is
			// required but missing.
			TxtProcura.BackColor = ChkEscludiProcura.Checked || TxtProcura.Text.Trim().Length > 0 ? Color.White : Color.Salmon;
		}

		/// <summary>
		/// A null date blanks the picker and stores DBNull. A real date is clamped into the picker
		/// range for display. After loading, the UPDATE stores Data itself, and
		/// Notificazione.DataConferimentoProcura changes only when at least one row was updated.
		/// </summary>
		private void SetDataConferimento(DateTime? Data)
		{
			if (!Data.HasValue) //Quando si chiama il metodo per pulire il datepicker
			{
				// A single space as the custom format makes the picker show nothing. PossoInviare
				// treats any CustomFormat other than dd/MM/yyyy as meaning no date was chosen.
				DtpDataConferimentoProcura.CustomFormat = " ";
				DtpDataConferimentoProcura.Format = DateTimePickerFormat.Custom;
			}
			else
			{
				ImpostaFormatCorrettoDataConferimento();

				// Example: with MaxDate set to today by the constructor, a stored date one day in
				// the future is shown as today. The value written to the database below is still
				// the unclamped Data.
				if (Data < DtpDataConferimentoProcura.MinDate) //Se la data è inferiore al minimo consentito, metto il minimo come valore
				{
					DtpDataConferimentoProcura.Value = DtpDataConferimentoProcura.MinDate;
				}
				else if (Data > DtpDataConferimentoProcura.MaxDate) //Se la data è superiore al massimo consentito, metto il massimo come valore
				{
					DtpDataConferimentoProcura.Value = DtpDataConferimentoProcura.MaxDate;
				}
				else
				{
					DtpDataConferimentoProcura.Value = Data.Value;
				}
			}

			try
			{
				if (!CaricamentoFormInCorso)
				{
					// OleDb binds parameters by position, so the list must follow the order of the
					// @ names in the query: the date first, then the ID.
					List<OleDbParameter> Parametri = new List<OleDbParameter>();
					if (!Data.HasValue)
					{
						Parametri.Add(new OleDbParameter("DataConferimentoProcura", DBNull.Value));
					}
					else
					{
						Parametri.Add(new OleDbParameter("DataConferimentoProcura", Data.Value));
					}
					Parametri.Add(new OleDbParameter("IdNotificazione", Notificazione.ID.ToString()));

					string Query = "UPDATE NotificazioniPEC SET DataConferimentoProcura = @DataConferimentoProcura WHERE ID = @IdNotificazione";
					if (DbUtils.EseguiQuery(PathDbAgenda, Query, Parametri) > 0)
					{
						Notificazione.DataConferimentoProcura = Data;
					}
				}
			}
			catch (Exception e)
			{
				// Database failures here are only logged, not shown to the user, and the in-memory
				// date keeps its previous value.
				GestioneErrori.WriteLogError(VarUtilities.LogType.Notificazione_Database, e, false);
			}
		}

		/// <summary>
		/// Only the custom format string is set here. Once SetDataConferimento(null) has switched
		/// Format to Custom it stays Custom, so this line is what makes a chosen date visible
		/// again.
		/// </summary>
		private void ImpostaFormatCorrettoDataConferimento()
		{
			DtpDataConferimentoProcura.CustomFormat = "dd/MM/yyyy";
		}

		private void GestisciTastiDestinatari()
		{
			BtnAddDestinatari.Enabled = !ModalitaVisualizzazione;
			// Remove needs at least one selected recipient and edit needs exactly one; both stay
			// disabled in read-only mode. PerformClick does nothing on a disabled button, so these
			// rules also gate the Delete and Enter keys in OlvDestinatari_KeyDown.
			BtnDelDestinatari.Enabled = !ModalitaVisualizzazione ? OlvDestinatari.SelectedObjects.Count > 0 : false;
			BtnModDestinatari.Enabled = !ModalitaVisualizzazione ? OlvDestinatari.SelectedObjects.Count == 1 : false;
		}

		private void GestisciTastiAllegati()
		{
			BtnCaricaRelazione.Enabled = !ModalitaVisualizzazione;
			BtnGeneraRelazione.Enabled = !ModalitaVisualizzazione;
			BtnAddAllegato.Enabled = !ModalitaVisualizzazione;
			BtnDelAllegato.Enabled = !ModalitaVisualizzazione ? OlvAllegati.SelectedObjects.Count > 0 : false;
			// Opening a file or showing its folder needs exactly one selected attachment and is
			// allowed in read-only mode. Adding, deleting and renaming are not allowed in that
			// mode.
			BtnApriAllegato.Enabled = OlvAllegati.SelectedObjects.Count == 1;
			BtnMostraCartellaAllegato.Enabled = OlvAllegati.SelectedObjects.Count == 1;
			BtnRinominaAllegato.Enabled = !ModalitaVisualizzazione ? OlvAllegati.SelectedObjects.Count > 0 : false;
		}

		private void SplitContainer_SplitterMoved(object sender, SplitterEventArgs e)
		{
			LblRelazioneNotif.Focus();
		}

		private void FormNotificazionePEC_SizeChanged(object sender, EventArgs e)
		{
		}

		private void BtnApriRelazione_Click(object sender, EventArgs e)
		{
			if (Notificazione.Relazione != null)
			{
				Utilita.ApriFile(Notificazione.Relazione.file, true, false);
			}
		}

		private void BtnApriProcura_Click(object sender, EventArgs e)
		{
			if (Notificazione.Procura != null)
			{
				Utilita.ApriFile(Notificazione.Procura.file, true, false);
			}
		}

		private void OlvDestinatari_SelectionChanged(object sender, EventArgs e)
		{
			GestisciTastiDestinatari();
		}

		private void OlvAllegati_SelectionChanged(object sender, EventArgs e)
		{
			GestisciTastiAllegati();
		}

		private void OlvDestinatari_KeyDown(object sender, KeyEventArgs e)
		{
			// Delete and Enter reuse the button handlers through PerformClick, so the confirmation
			// dialogs and enablement rules apply to the keys as well.
			if (e.KeyCode == Keys.Delete)
			{
				BtnDelDestinatari.PerformClick();
			}
			else if (e.KeyCode == Keys.Return)
			{
				BtnModDestinatari.PerformClick();
			}
		}

		private void OlvAllegati_KeyDown(object sender, KeyEventArgs e)
		{
			// Enter opens the single selected attachment. With zero or several selected, the open
			// button is disabled and PerformClick has no effect.
			if (e.KeyCode == Keys.Delete)
			{
				BtnDelAllegato.PerformClick();
			}

			if (e.KeyCode == Keys.Return)
			{
				BtnApriAllegato.PerformClick();
			}
		}

		private void CaricaComboMittente()
		{
			// In read-only mode the stored sender address is shown in a text box instead of the
			// combo.
			if (ModalitaVisualizzazione)
			{
				CmbMittente.Visible = false;
				TxtMittente.Visible = true;
				TxtMittente.Text = Notificazione.EmailMittente;
			}
			else
			{
				try
				{
					// The handler is detached while the combo is filled and its index is set, so
					// the SelectedIndex changes below do not each write the sender to the
					// database. AggiornaMittenteSelezionato in the constructor stores the final
					// choice.
					CmbMittente.SelectedIndexChanged -= CmbMittente_SelectedIndexChanged;
					List<Avvocato> Avvocati = DbUtils.GetAvvocatiConPecConfigurata(true, false, true);
					Avvocati = Avvocati.OrderBy(o => o.NominativoAndPEC).ToList();
					Utilita.CaricaCombo(CmbMittente, Avvocati, "CodUtente", "NominativoAndPEC", false, true);

					if (CmbMittente.Items.Count > 0)
					{
						ImpostaValiditaMittente(true);
						// Index 0 is the fallback. A stored sender is matched by
						// CodUtenteMittente. With no stored address, ScegliAvvMittente(true) picks
						// the logged-in user if that user is in the list. Example: items sorted as
						// A, B, C, with C the logged-in user and no stored sender, give index 2.
						CmbMittente.SelectedIndex = 0;
						if (!string.IsNullOrEmpty(Notificazione.EmailMittente))
						{
							for (int i = 0; i < CmbMittente.Items.Count; i++)
							{
								if (Notificazione.CodUtenteMittente == (CmbMittente.Items[i] as Avvocato).CodUtente)
								{
									CmbMittente.SelectedIndex = i;
									break;
								}
							}
						}
						else
						{
							ScegliAvvMittente(true);
						}

						// Copies the selection into Notificazione in memory only; the database
						// write comes later from AggiornaMittenteSelezionato.
						AggiornaMittenteFromCombo();
					}
					else
					{
						// An empty list means there is no sender, and the ErrorProvider icon on
						// the combo explains why. AggiornaMittenteSelezionato then sets
						// CodUtenteMittente to null, so PossoInviare blocks sending.
						ImpostaValiditaMittente(false);
					}
					CmbMittente.SelectedIndexChanged += CmbMittente_SelectedIndexChanged;
				}
				catch (Exception Ex)
				{
					MessageBox.Show("Errore durante il caricamento dell'elenco Avvocati Mittenti." +
						"\nDettaglio errore: " + Ex.Message, "ERRORE", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}
			}
		}

		private void CaricaComboFirmatario()
		{
			if (ModalitaVisualizzazione)
			{
				CmbFirmatario.Visible = false;
				TxtFirmatario.Visible = true;
				// In read-only mode the text box shows the stored tax code of the signer.
				TxtFirmatario.Text = Notificazione.CodiceFiscFirmatario;
			}
			else
			{
				CmbFirmatario.SelectedIndexChanged -= CmbFirmatario_SelectedIndexChanged;
				try
				{
					List<Avvocato> AvvocatiFirmatari = DbUtils.GetAvvocatiConCodiceFiscale();
					AvvocatiFirmatari = AvvocatiFirmatari.OrderBy(o => o.NominativoAndCodFisc).ToList();

					Utilita.CaricaCombo(CmbFirmatario, AvvocatiFirmatari, "CodUtente", "NominativoAndCodFisc", false, true);

					if (CmbFirmatario.Items.Count > 0)
					{
						// Index 0 is the fallback. A stored signer is matched on tax code;
						// otherwise the logged-in user is preselected when present in the list.
						CmbFirmatario.SelectedIndex = 0;
						if (!string.IsNullOrEmpty(Notificazione.CodiceFiscFirmatario))
						{
							for (int i = 0; i < CmbFirmatario.Items.Count; i++)
							{
								if (Notificazione.CodiceFiscFirmatario == (CmbFirmatario.Items[i] as Avvocato).CodiceFiscale)
								{
									CmbFirmatario.SelectedIndex = i;
									break;
								}
							}
						}
						else
						{
							for (int i = 0; i < CmbFirmatario.Items.Count; i++)
							{
								if (VariabiliGlobali.CodUtenteLoggato == (CmbFirmatario.Items[i] as Avvocato).CodUtente)
								{
									CmbFirmatario.SelectedIndex = i;
									break;
								}
							}
						}
					}
					// Stores the resulting tax code in memory, or an empty string when the list is
					// empty. AggiornaFirmatarioSelezionato writes it to the database.
					Notificazione.CodiceFiscFirmatario = GetCodFiscFirmatarioSelezionato();
					CmbFirmatario.SelectedIndexChanged += CmbFirmatario_SelectedIndexChanged;
				}
				catch (Exception Ex)
				{
					MessageBox.Show("Errore durante il caricamento dell'elenco avvocati firmatari." +
						"\nDettaglio errore: " + Ex.Message, "ERRORE", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}
			}
		}

		private string GetCodFiscFirmatarioSelezionato()
		{
			// In read-only mode TxtFirmatario holds the stored code; otherwise the combo selection
			// is read. When the combo has items, a selection exists because the loader sets
			// SelectedIndex.
			if (TxtFirmatario.Visible)
			{
				return TxtFirmatario.Text;
			}
			else
			{
				if (CmbFirmatario.Items.Count > 0)
				{
					return (CmbFirmatario.SelectedItem as Avvocato).CodiceFiscale;
				}
				else
				{
					return "";
				}
			}
		}

		private void AggiornaMittenteFromCombo()
		{
			if (ModalitaVisualizzazione)
			{
				return;
			}

			// With no selectable senders, both fields are cleared so PossoInviare can detect the
			// missing sender.
			if (CmbMittente.Items.Count == 0)
			{
				Notificazione.CodUtenteMittente = null;
				Notificazione.EmailMittente = null;
			}
			else
			{
				Avvocato Mittente = CmbMittente.SelectedItem as Avvocato;
				Notificazione.CodUtenteMittente = Mittente.CodUtente;
				Notificazione.EmailMittente = Mittente.EmailPEC;
			}
		}

		private void AggiornaFirmatarioSelezionato()
		{
			if (ModalitaVisualizzazione)
			{
				return;
			}

			string CodFiscFirmatario = GetCodFiscFirmatarioSelezionato();
			Notificazione.CodiceFiscFirmatario = CodFiscFirmatario;
			try
			{
				List<OleDbParameter> Parametri = new List<OleDbParameter>();
				// A null tax code is stored as an empty string.
				Parametri.Add(new OleDbParameter("CodFiscaleFirmatario", CodFiscFirmatario ?? ""));
				Parametri.Add(new OleDbParameter("IdNotificazione", Notificazione.ID));

				DbUtils.EseguiQuery(PathDbAgenda, "UPDATE NotificazioniPEC SET " +
													   "CodFiscaleFirmatario = @CodFiscaleFirmatario " +
													   "WHERE ID = @IdNotificazione", Parametri);
			}
			catch (Exception Ex)
			{
				GestioneErrori.WriteLogError(VarUtilities.LogType.Notificazione_Database, Ex, false);
			}
		}

		private void AggiornaMittenteSelezionato()
		{
			if (ModalitaVisualizzazione)
			{
				return;
			}

			AggiornaMittenteFromCombo();

			try
			{
				List<OleDbParameter> Parameters = new List<OleDbParameter>();
				// A missing sender is stored as DBNull in both columns. The parameters follow the
				// order of the @ names in the query.
				if (Notificazione.CodUtenteMittente == null)
				{
					Parameters.Add(new OleDbParameter("CodUtenteMittente", DBNull.Value));
					Parameters.Add(new OleDbParameter("EmailMittente", DBNull.Value));
				}
				else
				{
					Parameters.Add(new OleDbParameter("CodUtenteMittente", Notificazione.CodUtenteMittente));
					Parameters.Add(new OleDbParameter("EmailMittente", Notificazione.EmailMittente));
				}
				Parameters.Add(new OleDbParameter("IdNotificazione", Notificazione.ID));

				string Query = "UPDATE NotificazioniPEC SET " +
									"CodUtenteMittente = @CodUtenteMittente, EmailMittente = @EmailMittente " +
									 "WHERE ID = @IdNotificazione";

				DbUtils.EseguiQuery(PathDbAgenda, Query, Parameters);
			}
			catch (Exception Ex)
			{
				GestioneErrori.WriteLogError(VarUtilities.LogType.PCT_Database, Ex, false);
			}
		}

		/// <summary> Seleziona in combo mittente l'avv. in usa sessione se possibile</summary>
		/// <remarks> 
		/// Viene chiamato all'apertura del form e all'evento cambio combo firmatario 
		/// Seleziona l'ultimo firmatario selezionato 
		/// </remarks>
		private void ScegliAvvMittente(bool PrimoCaricamento)
		{
			// On first load the logged-in user is preferred. Afterwards, when the signer changes,
			// the sender follows the signer if that lawyer also has a configured PEC. Example:
			// choosing the signer with CodUtente 7 selects the sender item with CodUtente 7, or
			// leaves the sender unchanged when no such item exists. Once the handler is attached,
			// setting SelectedIndex here fires CmbMittente_SelectedIndexChanged, which writes the
			// sender to the database.
			if (PrimoCaricamento)
			{
				for (int i = 0; i < CmbMittente.Items.Count; i++)
				{
					if (VariabiliGlobali.CodUtenteLoggato == (CmbMittente.Items[i] as Avvocato).CodUtente)
					{
						CmbMittente.SelectedIndex = i;
						break;
					}
				}
			}
			else if (CmbFirmatario.SelectedItem != null && (CmbFirmatario.SelectedItem as Avvocato).CodUtente > 0)
			{
				for (int i = 0; i < CmbMittente.Items.Count; i++)
				{
					if ((CmbFirmatario.SelectedItem as Avvocato).CodUtente == (CmbMittente.Items[i] as Avvocato).CodUtente)
					{
						CmbMittente.SelectedIndex = i;
						break;
					}
				}
			}
		}

		private void ImpostaValiditaMittente(bool Valido)
		{
			if (Valido)
			{
				// Clear removes every error set on this ErrorProvider; in this form the only one
				// is the sender combo error.
				ErrorProvider.Clear();
			}
			else
			{
				ErrorProvider.SetIconAlignment(CmbMittente, ErrorIconAlignment.MiddleRight);
				ErrorProvider.SetError(CmbMittente, "Non sono presenti utenti in rubrica con la PEC correttamente configurata!");
			}
		}

		private void CmbFirmatario_SelectedIndexChanged(object sender, EventArgs e)
		{
			// The signer is stored first, then the sender is synced. This is the path from a
			// signer change to both database columns.
			AggiornaFirmatarioSelezionato();
			ScegliAvvMittente(false);
		}

		private void CmbMittente_SelectedIndexChanged(object sender, EventArgs e)
		{
			AggiornaMittenteSelezionato();
		}

		private void TxtRelazione_TextChanged(object sender, EventArgs e)
		{
			bool EsisteRelazione = Notificazione.Relazione != null;

			// The button states follow Notificazione.Relazione rather than the text itself; the
			// text change is only the trigger.
			BtnDelRelNotif.Enabled = !ModalitaVisualizzazione && Notificazione.Relazione != null;
			BtnApriRelazione.Enabled = EsisteRelazione;
		}

		private void BtnChiudi_Click(object sender, EventArgs e)
		{
			this.Close();
		}

		private string GetPathDocumentiPratica()
		{
			// The starting folder for the document picker, taken from the case folder of the
			// notification.
			return Utilita.GetPathDocumentiPratica(Notificazione.CodPratica, true);
		}

		/// <summary> Carica la relazione, SOSTITUENDOLA a quella esistente! </summary>
		private void BtnCaricaRelazione_Click(object sender, EventArgs e)
		{
			// A report loaded by hand cannot carry the attachment fingerprints. The option is
			// switched off after the user confirms; otherwise loading is abandoned.
			if (ChkAggiungiImpronta.Checked)
			{
				var Result = MessageBox.Show("Se si carica manualmente una relazione non sarà possibile inserire l'impronta degli allegati." +
								"\nTale opzione verrà disattivata. Proseguire ugualmente?",
								"ATTENZIONE", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
				if (Result == DialogResult.Yes)
				{
					ChkAggiungiImpronta.Checked = false;
				}
				else
				{
					return;
				}
			}

			List<OpenFileDialogFast.TipoFile> TipiFileConsentiti = new List<OpenFileDialogFast.TipoFile>()
			{
				OpenFileDialogFast.TipoFile.Pdf,
				OpenFileDialogFast.TipoFile.P7m
			};
			// Only PDF and P7M files can be chosen, one at a time; the first returned path is
			// used.
			string[] FileSelezionati = FormSelezioneDocumenti.ConsentiSceltaDocumenti(Notificazione.CodPratica, TipiFileConsentiti, false, "Selezionare la relazione di notificazione", GetPathDocumentiPratica(), Utilita.SezioneAgenda.Notificazioni);
			if (FileSelezionati.Length > 0)
			{
				SalvaRelazione(FileSelezionati[0], false);
			}
		}

		private void SalvaRelazione(string FileRelazione, bool GenerataTramiteAgenda)
		{
			// The existing report is deleted before the new one is saved, and if that deletion
			// fails nothing is saved. The report is saved with DaFirmare set to true.
			if (Notificazione.Relazione == null || Notificazione.Relazione.EliminaAllegato(PathDbAgenda))
			{
				if (SalvaAllegato(FileRelazione, AllegatoNotificazione.TipoAllegato.Relazione, DateTime.Now, true, ""))
				{
					// This flag records whether Agenda generated the report. ChkAggiungiHash_Click
					// refuses the fingerprint option for a report loaded by hand.
					Notificazione.AggiornaFlagGenerataByAgenda(PathDbAgenda, GenerataTramiteAgenda);
					NotificazionePEC.AggiornaDataUltimaModifica(Notificazione.ID, DateTime.Now);
				}

				// The text box and size label are refreshed even when saving failed, so they
				// reflect the deletion of the old report.
				AggiornaTextBoxRelazione();
				AggiornaDimensioneBusta();
			}
		}

		private void BtnCaricaProcura_Click(object sender, EventArgs e)
		{
			// The warning appears only when a report is present. With an empty path box, the
			// short-circuit goes straight to file selection.
			if (TxtRelazione.Text == "" || MessageBox.Show("ATTENZIONE: Aggiungendo o rimuovendo allegati e/o Procura verrà invalidata la relazione di notificazione attualmente presente. " +
					"\nSarà necessario generarla nuovamente prima di procedere con l'invio." +
					"\n\nSi desidera procedere ugualmente?", "ATTENZIONE", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.OK)
			{
				List<OpenFileDialogFast.TipoFile> TipiFileConsentiti = new List<OpenFileDialogFast.TipoFile>()
				{
					OpenFileDialogFast.TipoFile.Pdf,
					OpenFileDialogFast.TipoFile.P7m
				};
				string[] FileSelezionati = FormSelezioneDocumenti.ConsentiSceltaDocumenti(Notificazione.CodPratica, TipiFileConsentiti, false, "Selezionare la procura alle liti", GetPathDocumentiPratica(), Utilita.SezioneAgenda.Notificazioni);
				if (FileSelezionati.Length > 0)
				{
					// The old procura is removed first. The new one is saved with the signing flag
					// taken from the radio buttons.
					if (Notificazione.Procura == null || Notificazione.Procura.EliminaAllegato(PathDbAgenda))
					{
						//### SALVO NOTIFICAZIONE ALLEGATO: INIZIO ###
						if (SalvaAllegato(FileSelezionati[0], AllegatoNotificazione.TipoAllegato.ProcuraLiti, DateTime.Now, rbDaFirmareDigitalmente.Checked, ""))
						{
							NotificazionePEC.AggiornaDataUltimaModifica(Notificazione.ID, DateTime.Now);
						}
						//### SALVO NOTIFICAZIONE ALLEGATO: FINE ###

						if (TxtRelazione.Text != "") //Se c'era una relazione la cancello perchè sono state modificate le procure
						{
							// EliminaRelata runs here whether or not the new procura was saved.
							EliminaRelata();
						}

						AggiornaTextBoxProcura();
						AggiornaDimensioneBusta();
					}
				}
			}
		}

		private int SalvaAllegati(string[] FullFileNames, AllegatoNotificazione.TipoAllegato Tipologia, DateTime DataInserimento, bool VannoFirmati, List<string> DescrizioniAllegati)
		{
			int SalvatiConSuccesso = 0;
			// The type dialog is shown once for the whole batch, and its TipoDiFile is applied to
			// every file. The constructor argument tells it whether one file or several are being
			// added.
			FormTipoAllegato frmSceltaTipo = new FormTipoAllegato(FullFileNames.Length == 1);
			frmSceltaTipo.ShowDialog();

			this.Cursor = Cursors.WaitCursor;
			for (int i = 0; i < FullFileNames.Length; i++)
			{
				// Descriptions are matched to files by index, and missing ones become empty.
				// Example: three files with two descriptions leave the third with an empty
				// description, which OlvAllegati_FormatCell highlights in orange.
				string Descrizione = DescrizioniAllegati.Count > i ? DescrizioniAllegati[i] : "";
				// Each file goes through SalvaAllegato on its own, so one failure does not stop
				// the others. The return value counts only the successes.
				bool Salvato = SalvaAllegato(FullFileNames[i], Tipologia, DataInserimento, VannoFirmati, Descrizione, frmSceltaTipo.TipoDiFile);
				if (Salvato)
				{
					SalvatiConSuccesso++;
				}
			}
			this.Cursor = Cursors.Default;

			return SalvatiConSuccesso;
		}

		private bool EqualsNomeFileRelazione(string DaConfrontare)
		{
			List<string> ListaNomiFile = new List<string>();
			// The default report names and the current report name, each with and without the .p7m
			// suffix, are reserved. The comparison ignores case, so RELATA.PDF matches.
			ListaNomiFile.Add("Relata.pdf");
			ListaNomiFile.Add("Relata.pdf.p7m");
			if (Notificazione.Relazione != null)
			{
				ListaNomiFile.Add(Notificazione.Relazione.file.Name);
				ListaNomiFile.Add(Notificazione.Relazione.file.Name + ".p7m");
			}

			foreach (var NomeFile in ListaNomiFile)
			{
				if (DaConfrontare.Equals(NomeFile, StringComparison.InvariantCultureIgnoreCase))
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// The checks run in order: reserved report names, then the procura name (compared
		/// case-sensitively), then an existing attachment with the same name. Only a generic
		/// attachment can replace a same-named one, and only after the user agrees.
		/// </summary>
		private bool PossoImportareAllegato(string FileName, AllegatoNotificazione.TipoAllegato Tipologia)
		{
			//### NOME RELAZIONE: INIZIO ###

			if (Tipologia != AllegatoNotificazione.TipoAllegato.Relazione && EqualsNomeFileRelazione(FileName))
			{
				MessageBox.Show("Il file: '" + FileName + "' ha lo stesso nome della Relazione di notificazione. Impossibile aggiungerlo. Occorre rinominarlo.",
												"Attenzione", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}
			//### NOME RELAZIONE: FINE ###

			//### NOME PROCURA: INIZIO ###

			if (Tipologia != AllegatoNotificazione.TipoAllegato.ProcuraLiti && 
				Notificazione.Procura != null && 
				FileName == Notificazione.Procura.NomeFile)
			{
				MessageBox.Show("Il file: '" + FileName + "' ha lo stesso nome della Procura alle liti. Impossibile aggiungerlo. ",
											"Attenzione", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}
			//### NOME PROCURA: FINE ###

			//### SE ESISTE GIA UN FILE CON QUESTO IDENTICO NOME ###

			AllegatoNotificazione ExistAllegato = AllegatoNotificazione.GetAllegato(Notificazione.Allegati, FileName);
			if (ExistAllegato != null) //Se già ce n'è uno con questo nome...
			{
				if (Tipologia == AllegatoNotificazione.TipoAllegato.ProcuraLiti ||
					Tipologia == AllegatoNotificazione.TipoAllegato.Relazione)
				{
					MessageBox.Show("Esiste già un allegato generico con questo nome ('" + FileName + "'). Impossibile caricare il file. ",
												"Attenzione", MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return false;
				}
				else
				{
					DialogResult Risposta = MessageBox.Show("Un allegato con nome del file '" + FileName + "' è già presente nell'elenco. Si desidera sovrascriverlo?",
																	"Attenzione", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
					if (Risposta == DialogResult.Yes)
					{
						// On overwrite, the old attachment is deleted first and the list is
						// refreshed from memory. The result of that deletion decides whether the
						// new file may be copied.
						bool Eliminato = ExistAllegato.EliminaAllegato(PathDbAgenda);
						CaricaOlvAllegati(false, false);
						return Eliminato;
					}
					else
					{
						return false;
					}
				}
			}

			return true;
		}

		/// <summary> Copia l'allegato all'interno della cartella dell'agenda, poi lo notifica all'interno del DB </summary>
		private bool SalvaAllegato(string FullFileName, AllegatoNotificazione.TipoAllegato Tipologia, DateTime DataInserimento, bool DaFirmare, string DescrizioneAllegato, AllegatoNotificazione.TipoFileAllegato TipoFile = AllegatoNotificazione.TipoFileAllegato.NonSpecificato)
		{
			string CleanedFileNameWithExt, DestFullFileName, SourceFileName;
			FileInfo Copiato;

			SourceFileName = Path.GetFileName(FullFileName);
			// The name is cleaned and shortened against the attachments folder before any check,
			// so the duplicate checks compare the name the file will actually have.
			CleanedFileNameWithExt = Utilita.GetValidFileNameXministero_AndCutIfTooLong(SourceFileName, Notificazione.CartellaAllegati);

			if (!PossoImportareAllegato(CleanedFileNameWithExt, Tipologia))
			{
				return false;
			}

			DestFullFileName = Path.Combine(Notificazione.CartellaAllegati, CleanedFileNameWithExt);
			// The attachments folder is created on demand.
			if (!Directory.Exists(Notificazione.CartellaAllegati))
			{
				Directory.CreateDirectory(Notificazione.CartellaAllegati);
			}

			try
			{
				//Copio il file all'interno della cartella dell'agenda
				File.Copy(FullFileName, DestFullFileName, true);
			}
			catch (Exception e)
			{
				// A failed copy only shows a message. Whether the save goes on is decided by the
				// existence check on the destination file below.
				MessageBox.Show("Errore durante la copia del seguente file:\n" + SourceFileName +
								"\nDettaglio errore: " + e.Message, "ERRORE", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}

			Copiato = new FileInfo(DestFullFileName);
			if (!Copiato.Exists)
			{
				return false;
			}

			// The FileInfo of the copied file supplies the size stored in the database.
			return SalvaAllegatoSuDb(Tipologia, CleanedFileNameWithExt, DataInserimento, Copiato, DaFirmare, DescrizioneAllegato, TipoFile);
		}

		private bool SalvaAllegatoSuDb(AllegatoNotificazione.TipoAllegato Tipologia, string CleanedFileNameWithExt, DateTime DataInserimento, FileInfo Copiato, bool DaFirmare, string DescrizioneAllegato, AllegatoNotificazione.TipoFileAllegato TipoFile = AllegatoNotificazione.TipoFileAllegato.NonSpecificato)
		{
			try
			{
				string Query = "INSERT INTO NotificazioniAllegati (IdNotificazione, Tipologia, NomeFile, Dimensione, DaFirmare, DataInserimento, Descrizione, TipoFile, NomeFileFirmato) " +
							   "VALUES (@IdNotificazione, @Tipologia, @NomeFile, @Dimensione, @DaFirmare, @DataInserimento, @Descrizione, @TipoFile, @NomeFileFirmato)";

				// Nine parameters, bound by position in the order of the VALUES list.
				List<OleDbParameter> Parameters = new List<OleDbParameter>(10);
				Parameters.Add(new OleDbParameter("IdNotificazione", Notificazione.ID));
				Parameters.Add(new OleDbParameter("Tipologia", Tipologia));
				Parameters.Add(new OleDbParameter("NomeFile", CleanedFileNameWithExt));
				Parameters.Add(new OleDbParameter("Dimensione", Copiato.Length));
				Parameters.Add(new OleDbParameter("DaFirmare", DaFirmare));
				// Milliseconds are dropped from the insertion date before it is stored.
				Parameters.Add(new OleDbParameter("DataInserimento", DbUtils.GetDateWithoutMilliseconds(DataInserimento)));
				Parameters.Add(new OleDbParameter("Descrizione", DescrizioneAllegato));
				// Only generic attachments store a file type, as a short; procura and report rows
				// get DBNull.
				Parameters.Add(new OleDbParameter("TipoFile", Tipologia == AllegatoNotificazione.TipoAllegato.Generico ? (object)Convert.ToInt16(TipoFile) : DBNull.Value));
				// The signed file name starts empty. AggiornaSulDbNomiFileAllegatiFIRMATI fills it
				// after signing.
				Parameters.Add(new OleDbParameter("NomeFileFirmato", ""));
				long IdInserito = DbUtils.EseguiQueryReturnId(VariabiliGlobali.strPathDatabaseAgenda, Query, Parameters, true);

				if (IdInserito > 0)
				{
					//### AGGIORNO ALLEGATI UI ###

					AllegatoNotificazione NuovoAllegato = AllegatoNotificazione.GetAllegatoFromDb(Notificazione, IdInserito);
					Notificazione.AggiungiAllegato(NuovoAllegato);
					AggiornaDimensioneBusta();
					return true;
				}
				else
				{
					return false;
				}
			}
			catch (Exception e)
			{
				MessageBox.Show("Errore durante l'inserimento nel database del seguente allegato:\n" + CleanedFileNameWithExt +
								"\nDettaglio errore: " + e.Message, "ERRORE", MessageBoxButtons.OK, MessageBoxIcon.Error);
				// If the insert throws, the copied file is deleted so the folder is not left with
				// a file that has no database row.
				Utilita.DeleteFile(Copiato, false, false);
				return false;
			}
		}

		private void CaricaOlvAllegati(bool PrimoAvvio, bool RileggiDatiDalDb)
		{
			//### COLONNA SPUNTATA ###
			OlvAllegati.CheckBoxes = !ModalitaVisualizzazione;

			// Rereading is needed only when changes were made outside Notificazione, as after
			// renaming; otherwise the in-memory list is shown again.
			if (RileggiDatiDalDb)
			{
				Notificazione.LeggiAllegatiDaDb();
			}
			Utilita.CaricaOlv(OlvAllegati, Notificazione.Allegati, false);

			// The default name sort is applied only on first load and only when no saved sort
			// exists, so a sort the user saved is kept.
			if (PrimoAvvio && !LayoutListView.HasSortingLayout(LayoutListView.Liste.Uti_FormNotif_Allegati))
			{
				OlvAllegati.Sort(ColNomeFile, SortOrder.Ascending);
			}

			GestisciTastiAllegati();
		}

		private void CaricaOlvDestinatari(bool PrimoAvvio, bool RileggiDatiDalDb)
		{
			// The count is tested before rereading. A list that was empty, for example before the
			// first recipient is added, is treated like a first load and gets the default surname
			// sort.
			if (Notificazione.Destinatari.Count == 0)
			{
				PrimoAvvio = true;
			}

			if (RileggiDatiDalDb)
			{
				Notificazione.Destinatari = DestinatarioNotificazione.GetDestinatari(PathDbAgenda, Notificazione.ID);
			}
			Utilita.CaricaOlv(OlvDestinatari, Notificazione.Destinatari, false);

			if (PrimoAvvio && !LayoutListView.HasSortingLayout(LayoutListView.Liste.Uti_FormNotif_Destinatari))
			{
				OlvDestinatari.Sort(ColCognomeDest, SortOrder.Ascending);
			}

			GestisciTastiDestinatari();
		}

		private void BtnAddAllegato_Click(object sender, EventArgs e)
		{
			if (TxtRelazione.Text == "" || MessageBox.Show("ATTENZIONE: Aggiungendo o rimuovendo allegati e/o Procura verrà invalidata la relazione di notificazione attualmente presente. " +
					"\nSarà necessario generarla nuovamente prima di procedere con l'invio." +
					"\n\nSi desidera procedere ugualmente?", "ATTENZIONE", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.OK)
			{
				// ### AGGIUNTO FILTRO SUI TIPI E FIRMA ###

				List<OpenFileDialogFast.TipoFile> TipiFileConsentiti = new List<OpenFileDialogFast.TipoFile>()
				{
					OpenFileDialogFast.TipoFile.TuttiIfile
				};

				// All file types and multiple selection are allowed. The picker also returns the
				// descriptions entered for each file.
				FormSelezioneDocumenti FormSelDoc = FormSelezioneDocumenti.ShowDialogSceltaDocumenti(Notificazione.CodPratica, TipiFileConsentiti, true, "Selezionare i file da allegare alla notificazione", GetPathDocumentiPratica(), Utilita.SezioneAgenda.Notificazioni);
				if (FormSelDoc.FileSelezionati.Length > 0)
				{
					string DomFirmaFileAllegati = "Si desidera firmare " + ((FormSelDoc.FileSelezionati.Length > 1) ? "i file appena selezionati?" : "il file appena selezionato?");
					// One answer sets the signing flag for every selected file.
					bool FirmaAllegati = MessageBox.Show(DomFirmaFileAllegati, "", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes;

					//### AGGIUNTO FILTRO SUI TIPI E FIRMA ###

					int AllegatiAggiuntiConSuccesso = SalvaAllegati(FormSelDoc.FileSelezionati, AllegatoNotificazione.TipoAllegato.Generico, DateTime.Now, FirmaAllegati, FormSelDoc.DescrizioniAllegatiSelezionati);
					if (AllegatiAggiuntiConSuccesso > 0)
					{
						NotificazionePEC.AggiornaDataUltimaModifica(Notificazione.ID, DateTime.Now);
						MessageBox.Show("Allegati aggiunti con successo: " + AllegatiAggiuntiConSuccesso, "Operazione completata", MessageBoxButtons.OK, MessageBoxIcon.Information);
						// The list is refreshed from memory because SalvaAllegatoSuDb has already
						// added each new attachment to Notificazione.
						CaricaOlvAllegati(false, false);

						if (TxtRelazione.Text != "") //Se c'era una relazione la cancello perchè sono stati aggiunti allegati
						{
							EliminaRelata();
						}
					}
				}
			}
		}

		/// <summary>
		/// Deletes the report, after a warning, only when the fingerprint option is on and a report
		/// exists. It is used after changes to an attachment's check, description or type.
		/// </summary>
		private void InvalidaRelata()
		{
			if (ChkAggiungiImpronta.Checked && Notificazione.Relazione != null)
			{
				MessageBox.Show("L'aggiunta, l'eliminazione o la modifica di un allegato comporta l'eliminazione della relazione di notificazione.", 
									"Attenzione", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				EliminaRelata();
			}
		}

		private void BtnDelAllegato_Click(object sender, EventArgs e)
		{
			if (MessageBox.Show("Confermare l'eliminazione degli allegati selezionati? " +
						"\nL'operazione non è reversibile.", "Attenzione", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
			{
				// There are two confirmations: one for the deletion itself and, when a report
				// exists, one for its invalidation.
				if (TxtRelazione.Text == "" || MessageBox.Show("ATTENZIONE: Aggiungendo o rimuovendo allegati e/o Procura verrà invalidata la relazione di notificazione attualmente presente. " +
							"\nSarà necessario generarla nuovamente prima di procedere con l'invio." +
							"\n\nSi desidera procedere ugualmente?", "ATTENZIONE", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.OK)
				{
					int AllegatiEliminati = 0;
					// The cursor is switched for each attachment, and each deletion is counted
					// only when EliminaAllegato reports success.
					foreach (AllegatoNotificazione Allegato in OlvAllegati.SelectedObjects)
					{
						this.Cursor = Cursors.WaitCursor;
						if (Allegato.EliminaAllegato(PathDbAgenda))
						{
							AllegatiEliminati++;
						}
						this.Cursor = Cursors.Default;
					}

					if (AllegatiEliminati == 0)
					{
						MessageBox.Show("Nessun allegato è stato eliminato", "Operazione fallita", MessageBoxButtons.OK, MessageBoxIcon.Warning);
						return;
					}
					else
					{
						NotificazionePEC.AggiornaDataUltimaModifica(Notificazione.ID, DateTime.Now);
					}

					// SelectedObjects still holds the selection made before deletion, so the
					// difference is the number of failures. Example: 4 selected and 3 deleted
					// report 1 not deleted.
					if (AllegatiEliminati == OlvAllegati.SelectedObjects.Count)
					{
						MessageBox.Show("Allegati eliminati con successo", "Operazione completata", MessageBoxButtons.OK, MessageBoxIcon.Information);
					}
					else
					{
						MessageBox.Show("Allegati eliminati con successo: " + AllegatiEliminati.ToString() + "\nAllegati non eliminati: "
							+ (OlvAllegati.SelectedObjects.Count - AllegatiEliminati).ToString(), "Operazione completata con errori", MessageBoxButtons.OK, MessageBoxIcon.Warning);
					}

					// The list is refreshed from memory without rereading, and the report is then
					// deleted if one is present.
					CaricaOlvAllegati(false, false);
					AggiornaDimensioneBusta();

					if (TxtRelazione.Text != "") //Se c'era una relazione la cancello perchè sono stati eliminati allegati
					{
						EliminaRelata();
					}
				}
			}
		}

		private void BtnApriAllegato_Click(object sender, EventArgs e)
		{
			// The button is enabled only with exactly one selection, so SelectedObject is set when
			// it is clicked.
			Utilita.ApriFile((OlvAllegati.SelectedObject as AllegatoNotificazione).file, true, false);
		}

		private void OlvAllegati_ItemChecked(object sender, ItemCheckedEventArgs e)
		{
			// The checkbox column is bound to DaFirmare. The flag is saved per attachment, and the
			// size label and date are refreshed only when SetDaFirmareFlag succeeds.
			AllegatoNotificazione Allegato = (AllegatoNotificazione)((OLVListItem)e.Item).RowObject;
			if (Allegato.SetDaFirmareFlag(e.Item.Checked))
			{
				NotificazionePEC.AggiornaDataUltimaModifica(Notificazione.ID, DateTime.Now);
				AggiornaDimensioneBusta();
			}
			InvalidaRelata();
		}

		//### COLONNA SPUNTATA ###

		private void SetDaFirmareFlagTuttiAllegati(bool DaFirmare)
		{
			// The handler is detached so that checking all rows at once does not run
			// OlvAllegati_ItemChecked for each row. A single UPDATE covers every generic
			// attachment of the notification, and bool.ToString writes True or False into the SQL
			// text.
			OlvAllegati.ItemChecked -= OlvAllegati_ItemChecked;
			string Query = "UPDATE NotificazioniAllegati SET DaFirmare = " + DaFirmare.ToString() +
						   " WHERE IdNotificazione = " + Notificazione.ID +
						   " AND Tipologia = " + ((short)AllegatoNotificazione.TipoAllegato.Generico).ToString();

			if (DbUtils.EseguiQuery(PathDbAgenda, Query) > 0)
			{
				if (DaFirmare)
				{
					OlvAllegati.CheckObjects(OlvAllegati.Objects);
				}
				else
				{
					OlvAllegati.UncheckObjects(OlvAllegati.Objects);
				}
				NotificazionePEC.AggiornaDataUltimaModifica(Notificazione.ID, DateTime.Now);
			}
			OlvAllegati.ItemChecked += OlvAllegati_ItemChecked;
			// The handler is reattached before the list refresh, which redraws the check states
			// from the attachments.
			CaricaOlvAllegati(false, false);
			AggiornaDimensioneBusta();
		}

		private void OlvAllegati_MouseDoubleClick(object sender, MouseEventArgs e)
		{
			BtnApriAllegato.PerformClick();
		}

		/// <summary>
		/// Each failed check shows its own message and stops, so the order decides which problem is
		/// reported first. When all checks pass, a confirmation dialog still follows, so false can
		/// also mean the user cancelled.
		/// </summary>
		private bool PossoInviare()
		{
			if (OlvDestinatari.Items.Count == 0)
			{
				MessageBox.Show("E' necessario inserire almeno un destinatario", "Dati mancanti", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}
			else if (Notificazione.Allegati.Count == 0)
			{
				MessageBox.Show("E' necessario inserire almeno un allegato", "Dati mancanti", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}
			else if (!ChkEscludiProcura.Checked && DtpDataConferimentoProcura.CustomFormat != "dd/MM/yyyy")
			{
				// This check reads the picker format, not Notificazione: SetDataConferimento sets
				// dd/MM/yyyy whenever a date is shown and a blank format otherwise.
				MessageBox.Show("Se non si esclude la procura alle liti è necessario selezionare la data di conferimento", "ATTENZIONE", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				DtpDataConferimentoProcura.Focus();
				return false;
			}
			else if (Notificazione.Relazione == null)
			{
				MessageBox.Show("E' necessario inserire la relazione di notificazione", "Dati mancanti", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}
			else if (ChkOggettoMail.Checked && string.IsNullOrEmpty(TxtOggettoMail.Text))
			{
				MessageBox.Show("Non è possibile concatenare all'oggetto un testo vuoto. Se non si desidera concatenare del testo all'oggetto della mail, disattivare l'opzione",
					"Dati non conformi", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				TxtOggettoMail.Focus();
				return false;
			}
			else if (Notificazione.CodUtenteMittente == null)
			{
				MessageBox.Show("E' necessario selezionare il mittente", "Dati mancanti", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}

			// Outside debug builds the sender may not also be a recipient; they are compared by
			// CodUtente.
			if (!Utilita.sonoInDebug())
			{
				foreach (DestinatarioNotificazione Destinatario in Notificazione.Destinatari)
				{
					if (Notificazione.CodUtenteMittente == Destinatario.CodUtente)
					{
						MessageBox.Show("Il mittente della mail non può essere incluso nell'elenco dei destinatari", "Dati non conformi", MessageBoxButtons.OK, MessageBoxIcon.Warning);
						return false;
					}
				}
			}

			foreach (AllegatoNotificazione Allegato in Notificazione.Allegati)
			{
				// Attachments with a stored SHA-256 fingerprint are hashed again, and the MD5
				// fingerprint is compared only when one was stored. Any mismatch blocks sending.
				if (!string.IsNullOrEmpty(Allegato.ImprontaSha256))
				{
					bool MD5IsOk = string.IsNullOrEmpty(Allegato.ImprontaMD5) || Allegato.ImprontaMD5 == Allegato.GetImprontaMD5();
					bool HashSha265IsOk = Allegato.ImprontaSha256 == Allegato.GetImpronta256();
					if (!HashSha265IsOk || !MD5IsOk)
					{
						MessageBox.Show("L'impronta del file " + Allegato.NomeFile + " calcolata in precedenza non corrisponde con quella del file attualmente allegato." +
										"\nIl file è stato alterato al di fuori di Agenda, pertanto l'invio non è possibile.", "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
						return false;
					}
				}

				//### VA FIRMATO SE NON VA FIRMATO IN SCIA ###

				if (Allegato.DaFirmare && !Allegato.file.Extension.Equals(".p7m"))
				{
					// A file marked for signing whose signed copy (same full path plus .p7m) is
					// also attached is unmarked in memory, so it is not signed again. Example:
					// Atto.pdf with Atto.pdf.p7m present gets DaFirmare false; the database flag
					// is not changed here.
					foreach (AllegatoNotificazione EvalAlleg in Notificazione.Allegati)
					{
						if ((Allegato.file.FullName + ".p7m").Equals(EvalAlleg.file.FullName))
						{
							Allegato.DaFirmare = false;
						}
					}
				}
			}

			//### DIMENSIONI BUSTA P.E.C ###

			long DimensioneBusta = Notificazione.GetDimensioneBusta();
			string BustaGrande = "";
			// Example: a 5 MB envelope exceeds 3 * MegaByte, so the confirmation starts with a
			// note that sending may take a few minutes.
			if (DimensioneBusta > 3 * MegaByte)
			{
				BustaGrande = "In base alla dimensione totale della busta (" + Utilita.FormattaDimensioneFile(DimensioneBusta) + "), l'invio potrebbe durare alcuni minuti. \n\n";
			}

			//### CONFERMA INVIO ###

			return MessageBox.Show(BustaGrande + "Confermare l'invio della busta?", "Conferma invio", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK;
		}

		private void BtnDelDestinatari_Click(object sender, EventArgs e)
		{
			if (MessageBox.Show("Confermare la rimozione dei destinatari selezionati?", "CONFERMA RICHIESTA", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
			{
				// IDs are collected as strings and removed in one call. The list is reread from
				// the database only when that call succeeds.
				List<string> IDdaEliminare = new List<string>();
				foreach (DestinatarioNotificazione Destinatario in OlvDestinatari.SelectedObjects)
				{
					IDdaEliminare.Add(Destinatario.ID.ToString());
				}

				if (DestinatarioNotificazione.EliminaDestinatari(PathDbAgenda, IDdaEliminare))
				{
					NotificazionePEC.AggiornaDataUltimaModifica(Notificazione.ID, DateTime.Now);
					MessageBox.Show("Eliminazione completata con successo", "OPERAZIONE COMPLETATA", MessageBoxButtons.OK, MessageBoxIcon.Information);
					CaricaOlvDestinatari(false, true);
				}
			}
		}

		private void BtnModDestinatari_Click(object sender, EventArgs e)
		{
			if (MessageBox.Show("Confermare la volontà di modificare le informazioni del destinatario selezionato?", 
				"CONFERMA RICHIESTA", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
			{
				DestinatarioNotificazione DestSelezionato = OlvDestinatari.SelectedObject as DestinatarioNotificazione;

				FormDestinatarioNotificazione frmDestinatario = new FormDestinatarioNotificazione(PathDbAgenda, Notificazione, DestSelezionato);
				frmDestinatario.ShowDialog();

				// Nothing is reloaded or stamped when the dialog was cancelled.
				if (!frmDestinatario.TastoAnnullaPremuto)
				{
					NotificazionePEC.AggiornaDataUltimaModifica(Notificazione.ID, DateTime.Now);
					CaricaOlvDestinatari(false, true);
				}
			}
		}

		private void BtnInviaEmail_Click(object sender, EventArgs e)
		{
			InvioMail.RisultatoInvio RisultatoSendMail = InvioMail.RisultatoInvio.Errore;

			// The procura signing choice is passed on through a static field of NotificazionePEC,
			// before validation runs.
			NotificazionePEC.bProcuraDaFirmare = rbDaFirmareDigitalmente.Checked;

			if (PossoInviare())
			{
				InvioMail SessionMail = new InvioMail(Notificazione, "", CmbFirmatario.SelectedItem as Avvocato);
				// Sending repeats until it succeeds, until InvioMail reports a cancel by the user,
				// or until the user answers Cancel to the retry prompt. The same InvioMail
				// instance is reused for every attempt.
				while (RisultatoSendMail != InvioMail.RisultatoInvio.Successo)
				{
					this.Cursor = Cursors.WaitCursor;
					RisultatoSendMail = SessionMail.InviaEmail_RegistraInvioSulDB(this, true, true);
					this.Cursor = Cursors.Default;

					if (RisultatoSendMail == InvioMail.RisultatoInvio.Successo)
					{
						// On success the Inviata state is recorded with the logged-in user, and
						// NotificazioneInviata is set for the caller.
						NotificazionePEC.AggiungiStato(PathDbAgenda, Notificazione.ID, NotificazionePEC.StatoNotifica.Inviata, DateTime.Now, VariabiliGlobali.CodUtenteLoggato, null);
						MessageBox.Show("Mail inviata con successo", "OPERAZIONE COMPLETATA", MessageBoxButtons.OK, MessageBoxIcon.Information);
						NotificazioneInviata = true;
					}
					else if (RisultatoSendMail == InvioMail.RisultatoInvio.AnnullatoDaUtente || MessageBox.Show("Si è verificato un errore durante l'invio della mail. Ritentare l'invio?",
						"SCEGLIERE COME PROSEGUIRE", MessageBoxButtons.RetryCancel, MessageBoxIcon.Question) == DialogResult.Cancel)
					{
						break;
					}
				}
			}

			// The form closes only after a successful send; a cancel or a failure keeps it open.
			if (RisultatoSendMail == InvioMail.RisultatoInvio.Successo)
			{
				this.Close();
			}
		}

		private void BtnAddDestinatari_Click(object sender, EventArgs e)
		{
			FormDestinatarioNotificazione frmDestinatario = new FormDestinatarioNotificazione(PathDbAgenda, Notificazione, null);
			frmDestinatario.ShowDialog();

			if (!frmDestinatario.TastoAnnullaPremuto)
			{
				NotificazionePEC.AggiornaDataUltimaModifica(Notificazione.ID, DateTime.Now);
				CaricaOlvDestinatari(false, true);
			}
		}

		private string GetSiglaRegistro(object CellValue)
		{
			if (CellValue != null)
			{
				// A missing registry shows an empty cell. The tooltip handler below shows the full
				// registry name.
				return (CellValue as RegistroPEC).Sigla;
			}
			else
			{
				return "";
			}
		}

		private void OlvDestinatari_CellToolTipShowing(object sender, ToolTipShowingEventArgs e)
		{
			if (e.ColumnIndex == ColRegistroPecDest.Index)
			{
				RegistroPEC Registro = (e.Model as DestinatarioNotificazione).RegistroPec;
				e.Text = Registro == null ? "" : Registro.Nome;
			}
		}

		private void CmbFirmatario_SelectionChangeCommitted(object sender, EventArgs e)
		{
			// SelectionChangeCommitted is raised only for selections the user makes, so
			// programmatic index changes never stamp the date here. The stamp is skipped when the
			// chosen tax code equals the one held in Notificazione.
			if ((CmbFirmatario.SelectedItem as Avvocato).CodiceFiscale != Notificazione.CodiceFiscFirmatario)
			{
				NotificazionePEC.AggiornaDataUltimaModifica(Notificazione.ID, DateTime.Now);
			}
		}

		private void CmbMittente_SelectionChangeCommitted(object sender, EventArgs e)
		{
			// This is the user-only counterpart for the sender, compared by CodUtente.
			if ((CmbMittente.SelectedItem as Avvocato).CodUtente != Notificazione.CodUtenteMittente)
			{
				NotificazionePEC.AggiornaDataUltimaModifica(Notificazione.ID, DateTime.Now);
			}
		}

		private void BtnDelRelNotif_Click(object sender, EventArgs e)
		{
			if (Notificazione.Relazione == null)
			{
				return;
			}

			if (MessageBox.Show("Confermare l'eliminazione della relazione di notificazione? " +
						"\nL'operazione non è reversibile.", "Attenzione", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
			{
				EliminaRelata();
			}
		}

		private void EliminaRelata()
		{
			// Requires Notificazione.Relazione to be set; callers check TxtRelazione.Text or
			// Relazione first. After a successful deletion, the generated-by-Agenda flag is reset
			// to false.
			if (Notificazione.Relazione.EliminaAllegato(PathDbAgenda))
			{
				MessageBox.Show("Relazione di notificazione eliminata con successo", "Operazione completata", MessageBoxButtons.OK, MessageBoxIcon.Information);
				NotificazionePEC.AggiornaDataUltimaModifica(Notificazione.ID, DateTime.Now);
				AggiornaDimensioneBusta();
				AggiornaTextBoxRelazione();

				Notificazione.AggiornaFlagGenerataByAgenda(PathDbAgenda, false);
			}
			else
			{
				MessageBox.Show("Non è stato possibile eliminare la relazione di notificazione", "Operazione fallita", MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}

		private void BtnDelProcura_Click(object sender, EventArgs e)
		{
			if (Notificazione.Procura == null) //Se non ho nessuna procura, non serve fare nulla
			{
				return;
			}

			if (MessageBox.Show("Confermare l'eliminazione della procura alle liti? " +
						"\nL'operazione non è reversibile.", "Attenzione", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
			{
				if (TxtRelazione.Text == "" || MessageBox.Show("ATTENZIONE: Aggiungendo o rimuovendo allegati e/o Procura verrà invalidata la relazione di notificazione attualmente presente. " +
							"\nSarà necessario generarla nuovamente prima di procedere con l'invio." +
							"\n\nSi desidera procedere ugualmente?", "ATTENZIONE", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.OK)
				{
					if (Notificazione.Procura.EliminaAllegato(PathDbAgenda))
					{
						MessageBox.Show("Procura alle liti eliminata con successo", "Operazione completata", MessageBoxButtons.OK, MessageBoxIcon.Information);
						NotificazionePEC.AggiornaDataUltimaModifica(Notificazione.ID, DateTime.Now);
						AggiornaDimensioneBusta();
						AggiornaTextBoxProcura();
					}
					else
					{
						MessageBox.Show("Non è stato possibile eliminare la procura alle liti", "Operazione fallita", MessageBoxButtons.OK, MessageBoxIcon.Warning);
					}

					// The report is deleted when present, even if the procura deletion failed.
					if (TxtRelazione.Text != "") //Se c'era una relazione la cancello perchè sono stati eliminati allegati
					{
						EliminaRelata();
					}
				}
			}
		}

		private void AggiornaDimensioneBusta()
		{
			// The label shows the formatted value of GetDimensioneBusta. It is refreshed after
			// every change that adds, removes or resizes envelope content.
			long Dimensione = Notificazione.GetDimensioneBusta();
			string Formattata = Utilita.FormattaDimensioneFile(Dimensione);

			LblDimensioneBusta.Text = "Dimensione totale: " + Formattata;
		}

		private void ChkOggettoMail_CheckedChanged(object sender, EventArgs e)
		{
			TxtOggettoMail.Enabled = ChkOggettoMail.Checked;
			if (ChkOggettoMail.Checked)
			{
				TxtOggettoMail.Focus();
			}

			// Unchecking clears the text and stores the empty subject at once. Checking only
			// focuses the box; the text is stored when the box loses focus.
			if (!ChkOggettoMail.Checked)
			{
				TxtOggettoMail.Clear();
				AggiornaOggettoCustom();
			}
		}

		private void ChkAllegaFileInChiaro_CheckedChanged(object sender, EventArgs e)
		{
			// The flag is written first, and the in-memory flag and the size label change only
			// when a row was updated.
			List<OleDbParameter> Parametri = new List<OleDbParameter>();
			Parametri.Add(new OleDbParameter("AllegaFileInChiaro", ChkAllegaFileInChiaro.Checked));
			Parametri.Add(new OleDbParameter("IdNotificazione", Notificazione.ID));

			string Query = "UPDATE NotificazioniPEC SET AllegaFileInChiaro = @AllegaFileInChiaro WHERE ID = @IdNotificazione";
			if (DbUtils.EseguiQuery(PathDbAgenda, Query, Parametri) > 0)
			{
				Notificazione.AllegaFileInChiaro = ChkAllegaFileInChiaro.Checked;
				AggiornaDimensioneBusta();
			}
		}

		private void TxtOggettoMail_Leave(object sender, EventArgs e)
		{
			AggiornaOggettoCustom();
		}

		private void AggiornaOggettoCustom()
		{
			// The text is trimmed before it is stored. Example: "  Urgente  " is saved as
			// "Urgente". Notificazione.OggettoCustom changes only if the UPDATE touched a row.
			TxtOggettoMail.Text = TxtOggettoMail.Text.Trim();

			List<OleDbParameter> Parametri = new List<OleDbParameter>();
			Parametri.Add(new OleDbParameter("OggettoCustom", TxtOggettoMail.Text));
			Parametri.Add(new OleDbParameter("IdNotificazione", Notificazione.ID));

			string Query = "UPDATE NotificazioniPEC SET OggettoCustom = @OggettoCustom WHERE ID = @IdNotificazione";
			if (DbUtils.EseguiQuery(PathDbAgenda, Query, Parametri) > 0)
			{
				Notificazione.OggettoCustom = TxtOggettoMail.Text;
			}
		}

		private void FormNotificazionePEC_FormClosing(object sender, FormClosingEventArgs e)
		{
			// Closing may not raise Leave on the subject box, so pending text is stored
			// explicitly.
			if (TxtOggettoMail.Focused)
			{
				AggiornaOggettoCustom();
			}
			OlvDestinatari.Focus(); //Forza la perdita del focus negli altri controlli

			// Column layouts are saved with the same column maps that were used to restore them.
			LayoutListView.SaveLayout(LayoutListView.Liste.Uti_FormNotif_Destinatari, OlvDestinatari, IdColDestDestinatari);
			LayoutListView.SaveLayout(LayoutListView.Liste.Uti_FormNotif_Allegati, OlvAllegati, IdColAllegati);
		}

		//### CAMBIO COLOR CELLA "STATO CONSEGNA" ###

		private void OlvDestinatari_FormatCell(object sender, FormatCellEventArgs e)
		{
			if (e.ColumnIndex == ColStatoConsegna.Index)
			{
				// The status column has no AspectName, so its text is set here from the recipient
				// model each time the cell is formatted. Delivered is shown in green, failed in
				// red, and other states keep the default color.
				DestinatarioNotificazione.StatoMailConsegna StatoMail = ((DestinatarioNotificazione)e.Model).StatoMailDiConsegna;
				e.SubItem.Text = DestinatarioNotificazione.FormattaStatoMailConsegna(StatoMail);

				if (StatoMail == DestinatarioNotificazione.StatoMailConsegna.ConsegnaAvvenuta)
				{
					e.SubItem.ForeColor = Color.Green;
				}
				else if (StatoMail == DestinatarioNotificazione.StatoMailConsegna.ConsegnaFallita)
				{
					e.SubItem.ForeColor = Color.Red;
				}
			}
		}

		private void TxtProcura_TextChanged(object sender, EventArgs e)
		{
			bool EsisteProcura = Notificazione.Procura != null;

			BtnDelProcura.Enabled = !ModalitaVisualizzazione && Notificazione.Procura != null;
			BtnApriProcura.Enabled = EsisteProcura;
		}

		private void ChkEscludiProcura_Click(object sender, EventArgs e)
		{
			// The designer sets AutoCheck to false, so this handler sets the state itself.
			// Unchecking is always allowed. Checking with a procura present first runs the procura
			// delete button, with its confirmations, and checks the box only if no procura is left
			// afterwards. Without a procura, the box is checked directly.
			if (ChkEscludiProcura.Checked)
			{
				ChkEscludiProcura.Checked = false;
				return;
			}
			else
			{
				if (Notificazione.Procura != null)
				{
					BtnDelProcura.PerformClick(); //Chiamo il click sull'eliminazione

					if (Notificazione.Procura == null)
					{
						ChkEscludiProcura.Checked = true;
					}
				}
				else //SE NON HO ANCORA LA PROCURA
				{
					//Ok, posso scegliere di metterla a ON, poichè non ho la proc tanto vale a selezionarla
					ChkEscludiProcura.Checked = true;
				}
			}
		}

		private void ChkEscludiProcura_CheckedChanged(object sender, EventArgs e)
		{
			// Excluding the procura disables the whole procura row and clears the conferral date.
			// After loading, SetDataConferimento also writes that cleared date as DBNull.
			PnlProcura.Enabled = !ChkEscludiProcura.Checked;

			// ### SE SELEZIONO LA CHECK DI ESCLUDI PROCURA, NON C'È LA DATA ###

			if (ChkEscludiProcura.Checked)
			{
				SetDataConferimento(null); //Visto che ho messo la check di ESCLUDI PROCURA, posso pulire in automatico le date
			}

			// ### FINE CHECK ESCLUDI PROCURA ###

			try
			{
				if (!CaricamentoFormInCorso)
				{
					// bool.ToString gives True or False, which is written straight into the SQL
					// text. The in-memory flag changes only when a row is updated.
					string Query = "UPDATE NotificazioniPEC SET EscludiProcura = " + ChkEscludiProcura.Checked.ToString() + " WHERE ID = " + Notificazione.ID.ToString();
					if (DbUtils.EseguiQuery(PathDbAgenda, Query) > 0)
					{
						Notificazione.EscludiProcura = ChkEscludiProcura.Checked;
					}
				}
			}
			catch (Exception Excep)
			{
				GestioneErrori.WriteLogError(VarUtilities.LogType.Notificazione_Database, Excep, false);
			}
		}

		private bool PossoGenerareRelazione()
		{
			// This works on Notificazione values rather than on control state. PossoInviare checks
			// the same missing-date rule through the picker format.
			if (Notificazione.Destinatari.Count == 0)
			{
				MessageBox.Show("E' necessario inserire almeno un destinatario per poter generare la relazione", "Impossibile proseguire", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}

			if (Notificazione.Allegati.Count == 0)
			{
				MessageBox.Show("E' necessario inserire almeno un allegato generico per poter generare la relazione", "Impossibile proseguire", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}

			if (!Notificazione.EscludiProcura && !Notificazione.DataConferimentoProcura.HasValue)
			{
				MessageBox.Show("E' necessario inserire la data di conferimento oppure escludere la procura alle liti", "Impossibile proseguire", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				DtpDataConferimentoProcura.Focus();
				return false;
			}

			return true;
		}

		//### FLAG DA FIRMARE ###

		private bool AggiornaSulDbNomiFileAllegatiFIRMATI()
		{
			// One UPDATE is queued per attachment marked for signing whose signed file exists, and
			// they are run together through EseguiQueryMultiple.
			string Query = "UPDATE NotificazioniAllegati SET NomeFileFirmato = @NomeFileFirmato WHERE ID = @ID";
			List<string> Querys = new List<string>();
			List<List<OleDbParameter>> ParametersMultipleQuery = new List<List<OleDbParameter>>();

			foreach (AllegatoNotificazione Allegato in Notificazione.Allegati.Where(item => item.DaFirmare))
			{
				if ((Allegato.fileFirmato != null) && (File.Exists(Allegato.fileFirmato.FullName)))
				{
					Querys.Add(Query);
					ParametersMultipleQuery.Add(new List<OleDbParameter>()
					{
						new OleDbParameter("NomeFileFirmato", Allegato.fileFirmato.Name),
						new OleDbParameter("ID", Allegato.ID)
					});
				}
			}

			return DbUtils.EseguiQueryMultiple(VariabiliGlobali.strPathDatabaseAgenda, Querys, ParametersMultipleQuery);
		}

		private void BtnGeneraRelazione_Click(object sender, EventArgs e)
		{
			if (PossoGenerareRelazione())
			{
				//### SE DEVE FIRMARI GLI ALLEGATI ###

				if (ChkAggiungiImpronta.Checked)
				{
					// Signing happens before the report dialog only when the fingerprint option is
					// on and at least one attachment is marked. TuttoOk stores the signed file
					// names, Errore shows a message, and any other result returns without a
					// message.
					if (Notificazione.Allegati.Any(item => item.DaFirmare)) //Se esiste almeno un allegato con il flag DA FIRMARE TRUE
					{
						InvioMail.RisultatoFirmaAllegati RisFirma = InvioMail.firmaAllegati(Notificazione.Allegati, (Avvocato)this.CmbFirmatario.SelectedItem);
						if (RisFirma == InvioMail.RisultatoFirmaAllegati.TuttoOk)
						{
							AggiornaSulDbNomiFileAllegatiFIRMATI();
						}
						else
						{
							if (RisFirma == InvioMail.RisultatoFirmaAllegati.Errore)
							{
								MessageBox.Show("Si è verificato un errore durante la firma degli allegati.", "Impossibile proseguire", MessageBoxButtons.OK, MessageBoxIcon.Warning);
							}
							return;
						}
					}
				}

				int NAvvocati = 0;
				// NAvvocati is filled by reference together with the names of the defended
				// parties. Both go to the report dialog along with the forum section and role.
				string NomiDifese = DbUtils.GetPartiDifese(PathDbAgenda, Notificazione.CodPratica, ref NAvvocati);
				string SezRuolo = DbUtils.GetForoSezioneRuolo(PathDbAgenda, Notificazione.CodPratica);
				Relazione frmRelata = new Relazione(Notificazione, (Avvocato)this.CmbFirmatario.SelectedItem, NomiDifese, SezRuolo, NAvvocati);
				if (frmRelata.ShowDialog() == DialogResult.OK)
				{
					// A report produced by the dialog is saved as generated by Agenda.
					SalvaRelazione(frmRelata.PathRelata, true);
				}
			}
		}

		private void DtpDataConferimentoProcura_ValueChanged(object sender, EventArgs e)
		{
			//Usare l'evento CloseUp, per evitare di scatenare l'evento ValueChange fintanto che l'utente continua a modificare la data.
			//L'evento deve armarsi dopo che l'utente abbia finito di cambiare data
		}

		private void DtpDataConferimentoProcura_CloseUp(object sender, EventArgs e)
		{
			// The date is stored only when the calendar closes. The format is restored first, so a
			// picker that was blank shows the chosen date.
			ImpostaFormatCorrettoDataConferimento();
			SetDataConferimento(DtpDataConferimentoProcura.Value);
		}

		private void OlvAllegati_CellEditStarting(object sender, CellEditEventArgs e)
		{
			// Only the type column gets a custom editor; other editable columns, such as the
			// description, use ObjectListView's default editor.
			if (e.Column != ColTipoFileAllegato) //Se non è le colonna grazie alla quale si può modificare la tipologia dell'allegato
			{
				return;
			}

			ComboBox Cmb = new ComboBox();
			Cmb.Bounds = e.CellBounds;
			Cmb.Font = (sender as ObjectListView).Font;
			Cmb.DropDownStyle = ComboBoxStyle.DropDownList;
			// The handler is attached before the current value is preselected, so the preselection
			// also fires CmbTipoAllegato_SelectedIndexChanged. That call sees the stored type and
			// does nothing. Later picks are saved at once, before editing finishes.
			Cmb.SelectedIndexChanged += CmbTipoAllegato_SelectedIndexChanged;

			foreach (AllegatoNotificazione.TipoFileAllegato Tipo in Enum.GetValues(typeof(AllegatoNotificazione.TipoFileAllegato)))
			{
				Cmb.Items.Add(new ComboBoxItem(Tipo, AllegatoNotificazione.GetNomeTipoAllegato(Tipo)));
			}

			for (int i = 0; i < Cmb.Items.Count; i++)
			{
				if ((AllegatoNotificazione.TipoFileAllegato)((ComboBoxItem)Cmb.Items[i]).Key == (AllegatoNotificazione.TipoFileAllegato)e.Value)
				{
					Cmb.SelectedItem = Cmb.Items[i];
					break;
				}
			}

			e.Control = Cmb;
		}

		private void OlvAllegati_CellEditFinishing(object sender, CellEditEventArgs e)
		{
			if (e.Cancel)
			{
				return;
			}

			if (e.Column == ColTipoFileAllegato)
			{
				// Hands the chosen enum back to ObjectListView as the new cell value.
				e.NewValue = (AllegatoNotificazione.TipoFileAllegato)((ComboBoxItem)((ComboBox)e.Control).SelectedItem).Key;
			}
			else if (e.Column == ColDescrizioneAllegato)
			{
				string VecchiaDescr = (e.RowObject as AllegatoNotificazione).Descrizione;
				string NuovaDescr = e.NewValue.ToString();

				// The description is saved only when it differs from the stored one, and the
				// report is invalidated only when that save succeeds.
				if (VecchiaDescr != NuovaDescr && (e.RowObject as AllegatoNotificazione).AggiornaDescrizione(e, NuovaDescr, PathDbAgenda))
				{
					InvalidaRelata();
				}
			}
		}

		private void CmbTipoAllegato_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (OlvAllegati.SelectedObject == null)
			{
				return;
			}

			AllegatoNotificazione Allegato = OlvAllegati.SelectedObject as AllegatoNotificazione;
			// VecchioValore holds the type just picked in the combo and NuovoValore the
			// attachment's current type. When they differ, the picked type is passed to
			// AggiornaTipoFile. Example: changing NonSpecificato to another type triggers one
			// update followed by InvalidaRelata.
			AllegatoNotificazione.TipoFileAllegato VecchioValore = (AllegatoNotificazione.TipoFileAllegato)((ComboBoxItem)((ComboBox)sender).SelectedItem).Key;
			AllegatoNotificazione.TipoFileAllegato NuovoValore = Allegato.TipoFile;

			if (VecchioValore != NuovoValore && Allegato.AggiornaTipoFile(VecchioValore, PathDbAgenda))
			{
				InvalidaRelata();
			}
		}

		private void OlvAllegati_CellToolTipShowing(object sender, ToolTipShowingEventArgs e)
		{
			if (e.ColumnIndex == ColTipoFileAllegato.Index)
			{
				// The two editable columns show their editing hint as the tooltip of every cell.
				e.Text = ColTipoFileAllegato.ToolTipText;
			}
			else if (e.ColumnIndex == ColDescrizioneAllegato.Index)
			{
				e.Text = ColDescrizioneAllegato.ToolTipText;
			}
		}

		private void OlvAllegati_FormatCell(object sender, FormatCellEventArgs e)
		{
			if (e.ColumnIndex == ColDescrizioneAllegato.Index)
			{
				//Se la descrizione è vuota, il campo viene evidenziato
				if (string.IsNullOrEmpty((e.Model as AllegatoNotificazione).Descrizione))
				{
					e.SubItem.BackColor = Color.Orange;
				}
				else
				{
					e.SubItem.BackColor = SystemColors.Window;
				}
			}
			else if (e.ColumnIndex == ColTipoFileAllegato.Index)
			{
				//Se l'allegato è di tipo "Non specificato", evidenzio la cella in quanto campo obbligatorio non immesso
				if ((e.Model as AllegatoNotificazione).TipoFile == AllegatoNotificazione.TipoFileAllegato.NonSpecificato)
				{
					e.SubItem.BackColor = Color.Orange;
				}
				else
				{
					e.SubItem.BackColor = SystemColors.Window;
				}
			}
		}

		private void ChkAggiungiHash_CheckedChanged(object sender, EventArgs e)
		{
			try
			{
				if (!CaricamentoFormInCorso)
				{
					// Stores the fingerprint option; this does not run while the form is loading.
					string Query = "UPDATE NotificazioniPEC SET ImprontaHash = " + ChkAggiungiImpronta.Checked.ToString() + " WHERE ID = " + Notificazione.ID.ToString();
					if (DbUtils.EseguiQuery(PathDbAgenda, Query) > 0)
					{
						Notificazione.AggiungiHash = ChkAggiungiImpronta.Checked;
					}
				}
			}
			catch (Exception Excep)
			{
				GestioneErrori.WriteLogError(VarUtilities.LogType.Notificazione_Database, Excep, false);
			}
		}

		private void ChkAggiungiHash_Click(object sender, EventArgs e)
		{
			// AutoCheck is false in the designer, so this handler decides the new state. Turning
			// the option on is refused when the current report was loaded by hand. Turning it on
			// while a report exists goes through InvalidaRelata, which deletes the report because
			// the box is now checked.
			if (Notificazione.Relazione != null && !Notificazione.RelazioneGenerataByAgenda && ChkAggiungiImpronta.Checked == false)
			{
				MessageBox.Show("Non è possibile inserire l'impronta degli allegati poichè la relazione non è stata generata tramite Agenda.", "ATTENZIONE", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}

			if (ChkAggiungiImpronta.Checked) //Se era selezionato allora lo deseleziono senza cancellare la relazione
			{
				ChkAggiungiImpronta.Checked = false;
				return;
			}
			else //Se non era selezionato, allora lo seleziono e cancello eventuali relazioni caricate e non valide
			{
				ChkAggiungiImpronta.Checked = true;
				if (Notificazione.Relazione != null)
				{
					InvalidaRelata();
				}
			}
		}

		private void BtnMostraCartellaAllegato_Click(object sender, EventArgs e)
		{
			try
			{
				AllegatoNotificazione SelAllegato = OlvAllegati.SelectedObject as AllegatoNotificazione;

				// If the file exists, the folder opens with the file selected; otherwise the
				// attachments folder itself is opened. Errors are shown to the user, not logged.
				if ((SelAllegato.file != null) && (File.Exists(SelAllegato.file.FullName)))
				{
					Utilita.OpenFolderAndSelectFile(SelAllegato.file.FullName);
				}
				else
				{
					System.Diagnostics.Process.Start(this.Notificazione.CartellaAllegati);
				}
			}
			catch (Exception Excep)
			{
				MessageBox.Show("Errore durante l'apertura di una cartella. Dettaglio errore:\n" + Excep.Message, "ERRORE", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		private void OlvDestinatari_MouseDoubleClick(object sender, MouseEventArgs e)
		{
			if (OlvDestinatari.SelectedObjects.Count == 1)
			{
				BtnModDestinatari.PerformClick();
			}
		}

		private void BtnRinominaAllegato_Click(object sender, EventArgs e)
		{
			frmRinominaAllegatiNotificazione frmRinominaAllegati = null;
			string pathsavedfile = "";

			if (TxtRelazione.Text == "" || MessageBox.Show("ATTENZIONE: Rinominando allegati verrà invalidata la relazione di notificazione attualmente presente. " +
					"\nSarà necessario generarla nuovamente prima di procedere con l'invio." +
					"\n\nSi desidera procedere ugualmente?", "ATTENZIONE", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.OK)
			{
				// One rename dialog is shown per selected attachment, in turn.
				foreach (AllegatoNotificazione Allegato in OlvAllegati.SelectedObjects)
				{
					pathsavedfile = Allegato.file.DirectoryName;
					frmRinominaAllegati = new frmRinominaAllegatiNotificazione(Allegato.file, Notificazione.ID.ToString());
					frmRinominaAllegati.ShowDialog();
				}
				if (TxtRelazione.Text != "") //Se c'era una relazione la cancello perchè sono stati rinominati degli allegati
				{
					EliminaRelata();
				}
				// The list is reread from the database because the renames are made by the rename
				// dialog, not through Notificazione.
				CaricaOlvAllegati(false, true);
			}
		}

		/// <summary>
		/// Pairs a file type with its display name, which is computed once in the constructor.
		/// </summary>
		public class OlvTipoFile
		{
			public string Descrizione { get; private set; }
			public AllegatoNotificazione.TipoFileAllegato Tipo { get; private set; }

			public OlvTipoFile(AllegatoNotificazione.TipoFileAllegato Tipo)
			{
				this.Tipo = Tipo;
				Descrizione = AllegatoNotificazione.GetNomeTipoAllegato(Tipo);
			}
		}
	}
}
