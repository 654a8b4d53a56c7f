/*
 * Runs the PolisWeb web-service requests behind the main form and puts their answers on screen.
 * Most Execute methods first tell ErrorManager which service is running, then branch on
 * queryCorrente.settore.Jpw (JPW_SICID, JPW_SIECIC, JPW_SIGP, sometimes JPW_CASS). Each branch
 * builds the matching services object from GetParamGeneraliSOAP() and the current query, stores
 * the reply in a form field and, where asked, binds it to a grid. The agenda date range is saved
 * to the per-user config after each agenda query and read back when the calendars are set up.
 * Document downloads depend on the RichiediOriginale field, which ExecuteDownloadDocumento sets
 * before each call to the helper that does the download.
 */
using System.Windows.Forms;
using System.Collections.Generic;
using System.Linq;
using Utilities.StoricoPw;
using WebServicesTypes;
using System;
using Utilities;
using System.Data.SqlClient;
using System.Data;
using System.Globalization;
using System.Reflection;
using Utilities.UI;
using static Utilities.StoricoPw.Commons;
using System.Web;

namespace PolisWeb {
	public partial class formPolisWeb : Form {



		/// <summary>
		/// Fills a combo from a tab-separated setting whose entries have the form value|display,
		/// sorted by display text. For example, "02|Lavoro\t01|Civile" gives Civile (value 01) and
		/// then Lavoro (value 02). An entry without a '|' makes p[1] throw. BeginUpdate and
		/// EndUpdate keep the combo from redrawing while the data source is replaced.
		/// </summary>
		private static void CaricaComboFromSettings(ComboBox combo, String setting, bool selection) {
			combo.BeginUpdate();
			var settori = setting.Split('\t');
			combo.DisplayMember = "display";
			combo.ValueMember = "value";
			combo.DataSource = settori
				.Select(p => p.Split('|'))
				.Select(p => new { display = p[1], value = p[0] })
				.OrderBy(p => p.display).ToList();
			// Binding a data source selects the first item; when selection is false the combo is
			// left with nothing selected.
			if (!selection) {
				combo.SelectedItem = null;
			}
			combo.EndUpdate();
		}
		private void InizializzaCalendari() {
			try {
				// A cloned culture with a dd/MM/yyyy pattern is used so that stored dates are
				// parsed in the same format ExecuteAgenda writes them in.
				CultureInfo ci = (CultureInfo)CultureInfo.CreateSpecificCulture("").Clone();
				ci.DateTimeFormat.ShortDatePattern = "dd/MM/yyyy";
				ci.DateTimeFormat.DateSeparator = "/";

				// The agenda end date cannot be later than today, so the saved value must not pass
				// today either, or setting Value below throws and the catch reports it.
				this.datePickerAlAgenda.MaxDate = DateTime.Today;

				string dataAgendaDaDb = WebServicesUtils.getConfig(CodUtenteLoggato, "DataDalAgenda");
				string dataAgendaAlDb = WebServicesUtils.getConfig(CodUtenteLoggato, "DataAlAgenda");
				string dataScadenzeDaDb = WebServicesUtils.getConfig(CodUtenteLoggato, "DataDalScadenze");

				if (!String.IsNullOrEmpty(dataAgendaDaDb)) {
					datePickerDalAgenda.Value = DateTime.Parse(dataAgendaDaDb, ci);
				}
				else {
					datePickerDalAgenda.Value = DateTime.Today;
				}
				if (!String.IsNullOrEmpty(dataAgendaAlDb)) {
					datePickerAlAgenda.Value = DateTime.Parse(dataAgendaAlDb, ci);
				}
				else {
					datePickerAlAgenda.Value = DateTime.Today;
				}
				// A saved scadenze start date means the user last searched past deadlines, so the
				// checkbox is restored together with the date.
				if (!String.IsNullOrEmpty(dataScadenzeDaDb)) {
					ChkScadenzaPassate.Checked = true;
					datePickerDalScadenze.Value = DateTime.Parse(dataScadenzeDaDb, ci);
				}
				else {
					ChkScadenzaPassate.Checked = false;
					datePickerDalScadenze.Value = VarPolisWeb.DefaultDataDalScadenze.AddMonths(-1);
				}

				DtpComparizioneArchivio.Value = DateTime.Today;
				DtpUdienzaArchivio.Value = DateTime.Today;

				// The scadenze end picker cannot go below the default start date, whatever value
				// was restored above.
				dateParamDalScadenze = VarPolisWeb.DefaultDataDalScadenze;
				datePickerAlScadenze.MinDate = dateParamDalScadenze;
			}
			catch (Exception ecce) {
				MessageBox.Show("Si é verificato un errore durante l'inizializzazione dei calendari.\nEccezione: " + ecce.Message, "ATTENZIONE", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			}
		}

		public void ExecuteRicorsi_Cassazione() {
			ErrorManager.SetServizioCorrente(Servizio.CASS_CIVILE_RICERCA_PRATICA);
			var servizioCassazione = new CassServices(this.GetParamGeneraliSOAP(), queryCorrente);
			List<CassTypes.Ricorso> listaRisultati = servizioCassazione.ServQCRicorsi(this.GetParamRequestQC_Ricorsi());
		}

		/// <summary>
		/// Queries the agenda for the current sector and binds the result to dgvAgenda. During a
		/// full update (AggiornaTuttoRunning) the local practice list and agenda data are not
		/// refreshed here. The chosen date range is then saved so InizializzaCalendari can restore
		/// it.
		/// </summary>
		public void ExecuteAgenda() {
			ErrorManager.SetServizioCorrente(Servizio.Agenda);
			if (this.queryCorrente.settore.Jpw == "JPW_SICID") {
				SicidServices sicidServ = new SicidServices(GetParamGeneraliSOAP(), queryCorrente);
				infoAgendaSicid = sicidServ.ServAgenda(GetParamRequestAgendaSicid());
				VisualizzaDatiDiRispostaSuGrid(infoAgendaSicid, dgvAgenda);
			} else if (queryCorrente.settore.Jpw == "JPW_SIECIC") {
				SiecicServices siecicServ = new SiecicServices(GetParamGeneraliSOAP(), queryCorrente);
				infoRicercaAgendaSiecic = siecicServ.ServRicercaAgenda(GetParamRequestRicercaAgendaSiecic());
				VisualizzaDatiDiRispostaSuGrid(infoRicercaAgendaSiecic, dgvAgenda);
			} else if (queryCorrente.settore.Jpw == "JPW_SIGP") {
				SigpServices sigpServ = new SigpServices(GetParamGeneraliSOAP(), queryCorrente);
				infoAgendaSigp = sigpServ.ServAgenda(GetParamRequestAgendaSigp());
				VisualizzaDatiDiRispostaSuGrid(infoAgendaSigp, dgvAgenda);
			}
			if (!AggiornaTuttoRunning) {
				CaricaElencoPratiche(dgvAgenda, listPraticheA, !AggiornaTuttoRunning);
				AggiornaDatiLocaliAgenda();
			}

			WebServicesUtils.salvaConfig(CodUtenteLoggato, "DataDalAgenda", GetDataDalAgenda().ToString("dd/MM/yyyy"), "Data inizio intervallo ultimo aggiornamento Agenda");
			WebServicesUtils.salvaConfig(CodUtenteLoggato, "DataAlAgenda", GetDataAlAgenda().ToString("dd/MM/yyyy"), "Data fine intervallo ultimo aggiornamento Agenda");
			// The no-events message appears only when all three agenda lists are empty and no full
			// update is running.
			if (infoAgendaSicid.Count == 0 && infoRicercaAgendaSiecic.Count == 0 && infoAgendaSigp.Count == 0 && !AggiornaTuttoRunning) {
				MessageBox.Show("Non è stato individuato alcun evento nel range di date selezionato", "Servizio Agenda", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			}
		}

		/// <summary>
		/// Results are appended with AddRange rather than assigned, so each call adds to what the
		/// scadenze lists already hold.
		/// </summary>
		public void ExecuteRicercaScadenze() {
			ErrorManager.SetServizioCorrente(Servizio.RicercaScadenze);
			if (queryCorrente.settore.Jpw == "JPW_SIECIC") {
				SiecicServices siecicServ = new SiecicServices(GetParamGeneraliSOAP(), queryCorrente);
				infoScadenzeSiecic.AddRange(siecicServ.ServRicercaScadenze(GetParamRequestScadenzeSiecic()));
			} else if (queryCorrente.settore.Jpw == "JPW_SICID") {
				SicidServices sicidServ = new SicidServices(GetParamGeneraliSOAP(), queryCorrente);
				infoScadenzeSicid.AddRange(sicidServ.ServRicercaScadenze(GetParamRequestScadenzeSicid()));
			} else if (queryCorrente.settore.Jpw == "JPW_SIGP") {
				SigpServices sigpServ = new SigpServices(GetParamGeneraliSOAP(), queryCorrente);
				infoScadenzeSigp.AddRange(sigpServ.ServRicercaScadenze(GetParamRequestScadenzeSigp()));
			}
		}

		/// <summary>
		/// Gets the case-file profile for the current sector. The file id is cleared and the parts
		/// folder emptied first, so nothing from an earlier case carries over. For SIECIC and SIGP
		/// the list of parties is then fetched only when EseguiInterrogazioniParti is true and the
		/// profile returned a non-empty file id. The party profiles collected by the service are
		/// kept as well.
		/// </summary>
		public void ExecuteProfiloFascicolo(bool EseguiInterrogazioniParti = true) {
			_idFascicolo = "";
			WebServicesUtils.SvuotaFolder(VarPolisWeb.directoryElencoParti);
			ErrorManager.SetServizioCorrente(Servizio.ProfiloFascicolo);
			if (queryCorrente.settore.Jpw == "JPW_SICID") {
				SicidServices sicidServ = new SicidServices(GetParamGeneraliSOAP(), queryCorrente);
				infoProfiloFascicoloSicid = sicidServ.ServProfiloFascicolo(GetParamRequestProfiloFascicoloSicid());
			} else if (queryCorrente.settore.Jpw == "JPW_SIECIC") {
				SiecicServices siecicServ = new SiecicServices(GetParamGeneraliSOAP(), queryCorrente);
				infoProfiloFascicoloSiecic = siecicServ.ServProfiloFascicolo(GetParamRequestProfiloFascicoloSiecic());
				_idFascicolo = infoProfiloFascicoloSiecic.idFascicolo; //serve per la querei elencoparti
				if (EseguiInterrogazioniParti && !string.IsNullOrEmpty(_idFascicolo)) {
					infoProfiloFascicoloSiecic.listInfoParte = siecicServ.GetElencoParti(GetParamRequestElencoParti());
					listaProfiliPartiSiecic = siecicServ.ProfiliParti;
				}
			} else if (queryCorrente.settore.Jpw == "JPW_SIGP") {
				SigpServices sigpServ = new SigpServices(GetParamGeneraliSOAP(), queryCorrente);
				infoProfiloFascicoloSigp = sigpServ.ServProfiloFascicolo(GetParamRequestProfiloFascicoloSIGP());
				_idFascicolo = infoProfiloFascicoloSigp.idFascicolo; //serve per la querei elencoparti
				if (EseguiInterrogazioniParti && !string.IsNullOrEmpty(_idFascicolo)) {
					infoProfiloFascicoloSigp.listInfoParte = sigpServ.GetElencoParti(GetParamRequestElencoPartiSIGP(_idFascicolo));
					listaProfiliPartiSigp = sigpServ.ProfiliParti;
				}
			}
		}

		/// <summary>
		/// Joins number and year as "numero/anno", for example numero "1234" and anno "2021" give
		/// "1234/2021". Returns an empty string if the object or either part is missing.
		/// </summary>
		private string formattaNumeroCivile(NumeroCivile ugly) {
			string better = "";
			if (ugly == null || String.IsNullOrEmpty(ugly.numero) || String.IsNullOrEmpty(ugly.anno)){
				return "";
			}
			better = ugly.numero + "/" + ugly.anno;

			return better;
		}

		private string formattaConservatoria(bool conservatoria) {
			string stringa = "No";
			if (conservatoria){
				stringa = "Sì";
			}
			return stringa;
		}

		/// <summary>
		/// Turns a date value into a short date in the current culture, dropping the time. If the
		/// value cannot be converted it returns an empty string, and it shows the exception only in
		/// debug builds.
		/// </summary>
		private string formattaDataSenzaOra(object date) {
			string stringa = "";
			try {
				stringa = Convert.ToDateTime(date).ToShortDateString();
			}
			catch (Exception ecce) {
				if (Utilita.sonoInDebug()){
					MessageBox.Show("ERRORE PER PROGRAMMATORI: ecce. nel metodo formattaDataSenzaOra\n" + ecce.Message);
				}
			}
				
			return stringa;
		}

		/// <summary>
		/// Returns false only when the value's text parses as a date in year 1, which is how an
		/// unset DateTime prints. Any text that does not parse as a date counts as valid, so
		/// ordinary strings and numbers still get shown.
		/// </summary>
		private bool isDataValueValido(object unknown) {
			bool valoreValido = true;
			DateTime dummy = new DateTime(2,2,2);
			if (DateTime.TryParse(unknown.ToString(), out dummy)){
				valoreValido = (dummy.Year == 1) ? false : true;
			}
			return valoreValido;
		}
		/// <summary>
		/// Shows the profile for the current sector when the stored profile has an office id,
		/// treating that as proof a case file was found. It enables the download button and returns
		/// true in that case. Otherwise it disables the button and shows the not-found message,
		/// unless an error is already being reported, and returns false.
		/// </summary>
		private bool VisualizzaProfiloFascicolo() {
			if (queryCorrente.settore.Jpw == "JPW_SIECIC" && infoProfiloFascicoloSiecic.idUfficio != null) {
				this.BtnScaricaPratica.Enabled = true;
				VisualizzaProfiloFascicolo(infoProfiloFascicoloSiecic, infoProfiloFascicoloSiecic.listInfoParte);
				return true;
			} else if (queryCorrente.settore.Jpw == "JPW_SIGP" && infoProfiloFascicoloSigp.idUfficio != null) {
				this.BtnScaricaPratica.Enabled = true;
				VisualizzaProfiloFascicolo(infoProfiloFascicoloSigp, infoProfiloFascicoloSigp.listInfoParte);
				return true;
			} else if (queryCorrente.settore.Jpw == "JPW_SICID" && infoProfiloFascicoloSicid.idUfficio != null) {
				this.BtnScaricaPratica.Enabled = true;
				VisualizzaProfiloFascicolo(infoProfiloFascicoloSicid, infoProfiloFascicoloSicid.listInfoParte);
				return true;
			} else {
				if (!ErrorManager.IsAttivo()) {
					this.BtnScaricaPratica.Enabled = false;
					MessageBox.Show("Non è stato individuato alcun fascicolo corrispondente ai parametri di ricerca inseriti", "Servizio Profilo Fascicolo", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				}
				return false;
			}
		}

		/// <summary>
		/// Fills two name/value grids by reflection over the public fields of the profile and of
		/// each party. Column 0 holds the field name and column 1 (the variable named row) holds
		/// the value. Values that are null or look like an unset date leave the value cell empty.
		/// </summary>
		private void VisualizzaProfiloFascicolo(Object ProfiloFascicolo, List<InfoParte> ListaParti) {
			try {
				int column = 0;
				int row = 1;

				FieldInfo[] dataFields = ProfiloFascicolo.GetType().GetFields();
				dgvProfiloFascicolo.ColumnCount = 2;

				int index = 0;

				// Names must be lower case, because ScrematuraCampi compares them with the
				// lower-cased field name.
				List<String> ElementiDaRimuovere = new List<String>{ "listinfoparte", "listasubprocedimenti",
				"listprofiloparte", "descrritoroot",
				"verbali", "infoparte",
				"scadenzatermine"};
				var camposcramatura = this.ScrematuraCampi(dataFields, ElementiDaRimuovere);
				foreach (var field in camposcramatura) {
					dgvProfiloFascicolo.RowCount++;
					dgvProfiloFascicolo[column, index].Value = field.Name;
					Object value = null;
					// numeroCivile is turned into a number/year string and conservatoria into Sì
					// or No.
					if (field.Name == "numeroCivile") {
						// caso particolare sintesi numero/anno
						value = formattaNumeroCivile((NumeroCivile)field.GetValue(ProfiloFascicolo));
					} else if (field.Name == "conservatoria") {
						value = formattaConservatoria((bool)field.GetValue(ProfiloFascicolo));
					} else {
						value = field.GetValue(ProfiloFascicolo);
					}
					if (value != null && isDataValueValido(value)) {
						dgvProfiloFascicolo[row, index].Value = value.ToString();
					}
					index++;
				}

				if (ListaParti != null && ListaParti.Count > 0) {
					//Lista Parti
					dataFields = ListaParti[0].GetType().GetFields();
					dgvParti.RowCount = ListaParti.Count;
					dgvParti.ColumnCount = 2;
					index = 0;

					ElementiDaRimuovere = new List<String>{"idparte",
						"descrizione",
						"codice",
						"hasomonimo"};
					// Each sector also hides one more personal-data field from the party grid.
					if (queryCorrente.settore.Jpw == "JPW_SICID") {
						ElementiDaRimuovere.Add("codicefiscale");
					} else if (queryCorrente.settore.Jpw == "JPW_SIECIC") {
						ElementiDaRimuovere.Add("datanascita");
					} else if (queryCorrente.settore.Jpw == "JPW_SIGP") {
						ElementiDaRimuovere.Add("codicefiscaleparte");
					}

					// Fields are read from each party's own type, and an empty row follows each
					// party to separate it from the next.
					for (int i = 0; i < ListaParti.Count; i++) {
						dataFields = ListaParti[i].GetType().GetFields();
						foreach (var field in this.ScrematuraCampi(dataFields, ElementiDaRimuovere)) {
							dgvParti.RowCount++;
							dgvParti[column, index].Value = field.Name;
							Object value = null;
							if (field.Name == "dataNascita") {
								value = formattaDataSenzaOra(field.GetValue(ListaParti[i]));
							} else {
								value = field.GetValue(ListaParti[i]);
							}
							if (value != null && isDataValueValido(value)) {
								dgvParti[row, index].Value = value.ToString();
							}
							index++;
						}
						dgvParti[column, index].Value = String.Empty;
						dgvParti[row, index].Value = String.Empty;
						index++;
					}
				}
			} catch (Exception ecce) {
				if (!ErrorManager.IsAttivo()) {
					MessageBox.Show("Si è verificato un errore durante la visualizzazione del profilo fascicolo\n\n" +
						"Eccezione: " + ecce.Message, "Servizio Profilo Fascicolo", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}
			}
			// The columns are renamed even if filling the grids failed part way.
			RinominaColonneDgvParti();
			RinominaColonneDgvProfiloFascicolo();
		}

		/// <summary>
		/// Returns the fields whose lower-cased name does not exactly match any entry in the list,
		/// keeping their original order.
		/// </summary>
		private List<FieldInfo> ScrematuraCampi(FieldInfo[] dataFields, List<String> ElementiDaRimuovere) {
			List<FieldInfo> NewDataFields = new List<FieldInfo>();
			foreach (var field in dataFields) {
				bool removi = false;
				foreach (var fieldToRemove in ElementiDaRimuovere) {
					if (field.Name.ToLower().Equals(fieldToRemove)) {
						removi = true;
						break;
					}
				}
				if (!removi) {
					NewDataFields.Add(field);
				}
			}
			return NewDataFields;
		}
		/// <summary>
		/// Gets the document list for the case file, showing a wait form if asked, and returns
		/// whether a non-empty list was obtained. Each sector calls a different service, and for
		/// SIECIC the documents are filtered by sub-procedure. For SIGP with AggiornaSentenza set,
		/// the stored sentences are replaced and the grid is not touched.
		/// </summary>
		public bool ExecuteDocumentiFascicolo(bool showWaitForm, bool LanciaPopupSeZeroDocumentiTrovati, bool AggiornaSentenza = false) {
			ErrorManager.SetServizioCorrente(Servizio.DocumentiFascicolo);
			if (showWaitForm) {
				formWait = SimpleWait.startWaitingForm(this, 
					"Consultazione del Polisweb in corso.\nL'operazione potrebbe richiedere alcuni minuti. Attendere prego...", false);
			}
			bool risultato = false;
			if (queryCorrente.settore.Jpw == "JPW_SICID") {
				SicidServices sicidServ = new SicidServices(GetParamGeneraliSOAP(), queryCorrente);
				infoDocumentoFascicolo = sicidServ.ServDocumentiFascicolo(GetParamRequestDocumentiFascicolo());
				risultato = infoDocumentoFascicolo != null;
			} else if (queryCorrente.settore.Jpw == "JPW_SIECIC") {
				SiecicServices siecicServ = new SiecicServices(GetParamGeneraliSOAP(), queryCorrente);
				infoDocumentoUtente = FiltraDocumentiSiecicXsubProcedimento(siecicServ.ServDocumentiUtente(GetParamRequestDocumentiUtente()));
				risultato = infoDocumentoUtente != null;
			} else if (queryCorrente.settore.Jpw == "JPW_SIGP") {
				SigpServices sigpServ = new SigpServices(GetParamGeneraliSOAP(), queryCorrente);
				infoDocumentoPubblicato = sigpServ.ServElencoDocumentiPubblicati(GetParamRequestElencoDocumentiPubblicati());
				risultato = infoDocumentoPubblicato != null;
			}

			if (AggiornaSentenza && queryCorrente.settore.Jpw == "JPW_SIGP") {
				CancellaSentenzePresenti();
				AggiornaDatiSentenza();
			} else {
				// Cancelling the wait form is honoured only when the wait form was shown, and a
				// cancelled or failed request clears the grid.
				if (risultato && (!showWaitForm || !formWait.Cancelled)) {
					if (queryCorrente.settore.Jpw == "JPW_SIECIC" && infoDocumentoUtente.Count > 0) {
						VisualizzaDatiDiRispostaSuGrid(infoDocumentoUtente, dgvDocumentiFascicolo);
					} else if (queryCorrente.settore.Jpw == "JPW_SICID" && infoDocumentoFascicolo.Count > 0) {
						VisualizzaDatiDiRispostaSuGrid(infoDocumentoFascicolo, dgvDocumentiFascicolo);
					} else if (queryCorrente.settore.Jpw == "JPW_SIGP" && infoDocumentoPubblicato.Count > 0) {
						VisualizzaDatiDiRispostaSuGrid(infoDocumentoPubblicato, dgvDocumentiFascicolo);
					} else {
						dgvDocumentiFascicolo.DataSource = null; //svuotare la dataGrid
						if ((LanciaPopupSeZeroDocumentiTrovati) || showWaitForm) {
							MessageBox.Show("Non è stato individuato alcun documento legato alla pratica corrispondente ai parametri di ricerca inseriti", "Servizio Documenti Fascicolo", 
								MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
						}
						// An empty list is reported as failure to the caller even though the
						// request itself succeeded.
						risultato = false;
					}
					if (dgvDocumentiFascicolo.Rows.Count > 0) {
						// Whenever the grid has rows, the first document is set up for download.
						SettaParamIdDocPerDownloadDoc(0, true);
					}
				} else {
					SvuotaGrigliaDocumentiFascicolo();
				}
			}

			if (showWaitForm) {
				SimpleWait.closeWaitingForm(this, formWait);
			}
			return risultato;
		}
		private void SvuotaGrigliaDocumentiFascicolo() {
			dgvDocumentiFascicolo.DataSource = null; //svuotare la dataGrid
		}

		/// <summary>
		/// Only SICID and SIECIC provide master/detail data. Any other sector returns null, so
		/// callers must allow for that.
		/// </summary>
		public WebServicesTypes.DocumentoPolisweb ExecuteMasterDetailAtto(VarPolisWeb.DatiDocumentoDb datiDocumento) {
			if (queryCorrente.settore.Jpw == "JPW_SICID") {
				ErrorManager.SetServizioCorrente(Servizio.EstraiMasterDetailAtto);
				SicidServices sicidServ = new SicidServices(GetParamGeneraliSOAP(), queryCorrente);
				return sicidServ.ServMasterDetailAtto(GetParamRequestMasterDetailAtto(datiDocumento), queryCorrente.settore);
			} else if (queryCorrente.settore.Jpw == "JPW_SIECIC") {				
				ErrorManager.SetServizioCorrente(Servizio.EstraiMasterDetailAtto);
				SiecicServices siecicServ = new SiecicServices(GetParamGeneraliSOAP(), queryCorrente);
				return siecicServ.ServMasterDetailAtto(GetParamRequestMasterDetailAtto(datiDocumento), queryCorrente.settore);
			}
			return null;
		}

		/// <summary>
		/// Downloads one document as either a copy or a signed original, depending on the
		/// RichiediOriginale field, which the caller must set first. When customPath is empty it
		/// skips documents already stored and records new ones in the database. The outcome is
		/// added to RisultatoDownload in every case.
		/// </summary>
		private void ExecuteDownloadDocumentoAux(VarPolisWeb.DatiDocumentoDb datiDocumento, ContatoreDocumenti RisultatoDownload, String customPath = "") {
			ErrorManager.SetServizioCorrente(Servizio.DownloadDocumento);              

			//nel caso in cui non si stia richiedendo un file originale ma il nome dello stesso è formattato '.doc.p7m' si rimuove l'ulteriore estensione
			//ad indicare che il documento non è firmato digitalmente (in questo caso) ma è semplicemente un doc
			if (RichiediOriginale == false && !String.IsNullOrEmpty(datiDocumento.NomeFileOriginalePW)) {
				datiDocumento.NomeFileOriginalePW = Utilita.RemoveP7mExtension(datiDocumento.NomeFileOriginalePW);
			}

			// SIGP names files by document id, CASS keeps the name it was given, and the other
			// sectors build the name from the document data.
			if (queryCorrente.settore.Jpw == "JPW_SIGP") {
				datiDocumento.NomeFile = ComponiNomeDocumentoSigp(datiDocumento.IdDocumento);
			} else if (queryCorrente.settore.Jpw != "JPW_CASS") {
				datiDocumento.NomeFile = ComponiNomeDocumento(datiDocumento);
			}
			if (GetSettingRichiediOriginale(queryCorrente.settore)) {
				datiDocumento.NomeFile = PrefissoDupInformatico + datiDocumento.NomeFile;
			}
			// The result starts as already present, so when the download is skipped the counter
			// records the document as one already in the database.
			VarPolisWeb.RisultatoDownload risultato = VarPolisWeb.RisultatoDownload.DocumentoGiàPresenteNelDb;
			string percorsoSalvato = "";

			// A custom path always forces a download, even when the document is already stored.
			if (customPath != "" || !EsisteDocumento(datiDocumento, RichiediOriginale)) {
				if (queryCorrente.settore.Jpw == "JPW_SICID") {
					SicidServices sicidServ = new SicidServices(GetParamGeneraliSOAP(), queryCorrente);
					percorsoSalvato = sicidServ.ServDownloadDocumento(GetParamRequestDownloadDocumentoSicid(datiDocumento), datiDocumento, customPath);
				} else if (queryCorrente.settore.Jpw == "JPW_SIECIC") {
					SiecicServices siecicServ = new SiecicServices(GetParamGeneraliSOAP(), queryCorrente);
					percorsoSalvato = siecicServ.ServDownloadDocumento(GetParamRequestDownloadDocumentoSiecic(datiDocumento), datiDocumento, customPath);
				} else if (queryCorrente.settore.Jpw == "JPW_SIGP") {
					SigpServices sigpServ = new SigpServices(GetParamGeneraliSOAP(), queryCorrente);
					percorsoSalvato = sigpServ.ServDownloadAtto(GetParamRequestDownloadAttoSigp(datiDocumento), datiDocumento, customPath);
				} else if (queryCorrente.settore.Jpw == "JPW_CASS") {
					CassServices cassServ = new CassServices(GetParamGeneraliSOAP(), queryCorrente);
					percorsoSalvato = cassServ.DownloadDocumento(GetParamRequestDownloadDocumentoCass(datiDocumento), datiDocumento, customPath);
				}
				// An empty saved path from any service counts as a failed download.
				if (percorsoSalvato.Length > 0) {
					risultato = VarPolisWeb.RisultatoDownload.ScaricatoConSuccesso;
				} else {
					risultato = VarPolisWeb.RisultatoDownload.ErroreDownload;
				}
			}

			// Only downloads to the default location are recorded in the database, with NomeFile
			// replaced by the full saved path; a failed insert turns the result into an error.
			if (customPath == "" && risultato == VarPolisWeb.RisultatoDownload.ScaricatoConSuccesso) {
				datiDocumento.NomeFile = percorsoSalvato;
				if (!this.InserisciDocumentoNelDatabase(datiDocumento)) {
					risultato = VarPolisWeb.RisultatoDownload.ErroreDownload;
				}
			}

			InserisciRisultato(risultato, RisultatoDownload, datiDocumento.IsDocumento);
		}
		/// <summary>
		/// Picks copy and/or original downloads from the user setting and sets RichiediOriginale
		/// before each call to the helper. CASS and SIGP only ever get the copy. With
		/// CopieAndDuplicati other sectors download twice, first the copy and then the original, on
		/// the same data object. The helper rebuilds the file name on each call.
		/// </summary>
		public void ExecuteDownloadDocumento(VarPolisWeb.DatiDocumentoDb datiDocumento, ContatoreDocumenti RisultatoDownload, String customPath = "") {
			ImpostazioniUtente.OpzioniDownloadDocumenti selezione = SettingsUtente.OpzioniDocumenti;
			if (queryCorrente.settore.Jpw == "JPW_CASS") {
				RichiediOriginale = false;
				ExecuteDownloadDocumentoAux(datiDocumento, RisultatoDownload, customPath);
				return;
			}
			if (selezione == ImpostazioniUtente.OpzioniDownloadDocumenti.CopieAndDuplicati ||
				selezione == ImpostazioniUtente.OpzioniDownloadDocumenti.SoloCopie ||
				queryCorrente.settore.Jpw == "JPW_SIGP") {
				RichiediOriginale = false;
				ExecuteDownloadDocumentoAux(datiDocumento, RisultatoDownload, customPath);
			}
			if (selezione == ImpostazioniUtente.OpzioniDownloadDocumenti.CopieAndDuplicati ||
				selezione == ImpostazioniUtente.OpzioniDownloadDocumenti.SoloDuplicati) {
				if (queryCorrente.settore.Jpw != "JPW_SIGP") {
					RichiediOriginale = true;
					ExecuteDownloadDocumentoAux(datiDocumento, RisultatoDownload, customPath);
				}
			}
		}
		/// <summary>
		/// Each attachment starts from a copy of the parent's data, overlaid with the attachment's
		/// own data, and then follows the same copy/original rules as a main document, adding to
		/// the same counter.
		/// </summary>
		public void ExecuteDownloadAllegati(VarPolisWeb.DatiDocumentoDb datiPadre, List<WebServicesTypes.DocumentoPolisweb> ListaAllegati, ContatoreDocumenti Risultato, String customPath = "") {
			ErrorManager.SetServizioCorrente(Servizio.DownloadAllegati);
			foreach (var Allegato in ListaAllegati) {
				VarPolisWeb.DatiDocumentoDb datiAllegato = CopiaDatiDocumento(datiPadre);
				ImportaDatiDocumentoPW(ref datiAllegato, Allegato);
				ExecuteDownloadDocumento(datiAllegato, Risultato, customPath);
			}
		}
		/// <summary>
		/// Only SICID performs a request here; SIECIC and SIGP just show a message.
		/// </summary>
		public void ExecuteProfiloDocumento(VarPolisWeb.DatiDocumentoDb datiDocumento) {
			ErrorManager.SetServizioCorrente(Servizio.EstraiProfiloDocumento);
			if (queryCorrente.settore.Jpw == "JPW_SICID") {
				SicidServices sicidServ = new SicidServices(GetParamGeneraliSOAP(), queryCorrente);
				sicidServ.ServEstraiProfiloDocumento(GetParamRequestEstraiProfiloDocumento(datiDocumento));
			} else if (queryCorrente.settore.Jpw == "JPW_SIECIC") {
				MessageBox.Show("Download dettagli documento SIECIC in fase di sviluppo");
			} else if (queryCorrente.settore.Jpw == "JPW_SIGP") {
				MessageBox.Show("Download dettagli documento SIGP in fase di sviluppo");
			}			
		}

		/// <summary>
		/// Gets the case history for the current sector. When EseguiSoloInterrogazione is true it
		/// only fills the history lists, with no grid, message or update of the practice's events.
		/// </summary>
		public void ExecuteStoricoFascicolo(bool EseguiSoloInterrogazione = false) {
			ErrorManager.SetServizioCorrente(Servizio.StoricoFascicolo);
			if (this.queryCorrente.settore.Jpw == "JPW_SIECIC") {
				SiecicServices siecicServ = new SiecicServices(GetParamGeneraliSOAP(), queryCorrente);
				infoStoricoFascicoloSiecic = siecicServ.ServStoricoFascicolo(GetParamRequestStoricoFascicoloSiecic());
				if (!EseguiSoloInterrogazione) {
					VisualizzaDatiDiRispostaSuGrid(infoStoricoFascicoloSiecic, dgvStoricoFascicolo);
				}
			} else if (queryCorrente.settore.Jpw == "JPW_SICID") {
				SicidServices sicidServ = new SicidServices(GetParamGeneraliSOAP(), queryCorrente);
				infoStoricoFascicoloSicid = sicidServ.ServStoricoFascicolo(GetParamRequestStoricoFascicoloSicid());
				if (!EseguiSoloInterrogazione) {
					VisualizzaDatiDiRispostaSuGrid(infoStoricoFascicoloSicid, dgvStoricoFascicolo);
				}
			} else if (queryCorrente.settore.Jpw == "JPW_SIGP") {
				SigpServices sigpServ = new SigpServices(GetParamGeneraliSOAP(), queryCorrente);
				infoStoricoFascicoloSigp = sigpServ.ServStoricoFascicolo(GetParamRequestStoricoFascicoloSIGP());
				if (!EseguiSoloInterrogazione) {
					VisualizzaDatiDiRispostaSuGrid(infoStoricoFascicoloSigp, dgvStoricoFascicolo);
				}
			}
			if (!EseguiSoloInterrogazione) {
				// The no-events message needs all three history lists empty and no error being
				// reported.
				if (!ErrorManager.IsAttivo() && infoStoricoFascicoloSicid.Count == 0 && infoStoricoFascicoloSiecic.Count == 0 && infoStoricoFascicoloSigp.Count == 0) {
					MessageBox.Show("Non è stato individuato alcun evento relativo al fascicolo corrispondente ai parametri di ricerca inseriti", "Servizio Storico Fascicolo", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				}
				AggiornaEventiPratica();
			}
		}

		/// <summary>
		/// Acts only for SIECIC. It clears the sub-procedure combo, searches by number and resets
		/// the SIECIC profile to an empty object, so an older profile cannot be shown for the new
		/// search.
		/// </summary>
		public void ExecuteRicercaFascicoloPerNumero() {
			ErrorManager.SetServizioCorrente(Servizio.RicercaFascicoloPerNumero);
			if (this.queryCorrente.settore.Jpw == "JPW_SIECIC") {
				PulisciCmbSubProcedimenti();
				SiecicServices siecicServ = new SiecicServices(GetParamGeneraliSOAP(), queryCorrente);
				infoFascicolo = siecicServ.ServRicercaInformazioniFascicoloPerNumero(GetParamRequestRicercaInformazioniFascicoloPerNumero());
				infoProfiloFascicoloSiecic = new WebServicesTypes.ProfiloFascicoloSiecic();
				if (infoFascicolo.Count == 0) {
					PulisciSubProcedimenti();
					if (!ErrorManager.IsAttivo()) {
						MessageBox.Show("Non è stato individuato alcun fascicolo corrispondente ai parametri di ricerca inseriti", "Servizio Ricerca Fascicolo", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					}
				} else {
					CaricaComboSubprocedimentiSIECIC(infoFascicolo);
				}
			}
		}
		/// <summary>
		/// Always uses the SIECIC service, whatever the current sector, and replaces the stored
		/// list of assignments.
		/// </summary>
		public void ExecuteElencoIncarichi(string idFascicolo) {
			ErrorManager.SetServizioCorrente(Servizio.ElencoIncarichi);
			SiecicServices siecicServ = new SiecicServices(GetParamGeneraliSOAP(), queryCorrente);
			infoElencoIncarichi = siecicServ.ServElencoIncarichi(GetParamRequestElencoIncarichi(idFascicolo));
		}
		/// <summary>
		/// Appends the profile of one assignment to infoProfiloIncarichi, so calling it once per
		/// assignment builds up the full list.
		/// </summary>
		public void ExecuteProfiloIncarico(string idFascicolo, string idIncarico) {
			ErrorManager.SetServizioCorrente(Servizio.ProfiloIncarico);
			SiecicServices siecicServ = new SiecicServices(GetParamGeneraliSOAP(), queryCorrente);
			infoProfiloIncarichi.AddRange(siecicServ.ServProfiloIncarico(GetParamRequestProfiloIncarico(idFascicolo, idIncarico)));
		}
	}
}
