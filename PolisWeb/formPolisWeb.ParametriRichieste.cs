/*
 * Builds the request parameter objects for the SICID, SIECIC and SIGP web service calls of
 * formPolisWeb, and reads the form's controls and grids that feed them. Each GetParamRequest
 * method creates a new params object and fills it from queryCorrente (office certificate,
 * registry, sector), from form fields such as dateParamDalScadenze and _idDfa, and from small
 * getters that read text boxes, radio buttons and date pickers. The anno and numero ruolo getters
 * validate the boxes and show a message box unless AggiornaTuttoRunning is set, returning an empty
 * string or 0 rather than throwing. Grid helpers copy rows into typed objects or into lists of
 * pratiche, which are then ordered by the key comparison in vaInseritoPiuInAlto.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using WebServicesTypes;
using System.Reflection;
using Utilities;
using AgendaDatabase;
using SigpTypes;
using SicidTypes;

namespace PolisWeb
{
    public partial class formPolisWeb : Form
    {
        #region GETTER

        /// <summary>
        /// Lot profile request: the caller's IdFascicolo goes into idDfa, while office and registry
        /// come from queryCorrente, so queryCorrente.ufficio and queryCorrente.registro must be set
        /// before this is called.
        /// </summary>
        private SiecicTypes.ProfiloLotto_params GetParamRequestProfiloLotto(string IdFascicolo, string idLotto)
        {
            SiecicTypes.ProfiloLotto_params info = new SiecicTypes.ProfiloLotto_params();
            info.idDfa = IdFascicolo;
            info.idUfficio = queryCorrente.ufficio.Certificato;
            info.registro = GetCodiceRegistro();
            info.idLotto = idLotto;
            return info;
        }

        /// <summary>
        /// Due-date search for SIGP: copies the dateParamDalScadenze and dateParamAlScadenze fields
        /// as they are, so those fields must be assigned first; this method does not call
        /// GetDataDalRicercaScadenze or GetDataAlRicercaScadenze itself.
        /// </summary>
        private SigpTypes.RicercaScadenze_params GetParamRequestScadenzeSigp()
        {
            SigpTypes.RicercaScadenze_params info = new SigpTypes.RicercaScadenze_params();
            info.dal = this.dateParamDalScadenze;
            info.al = this.dateParamAlScadenze;
            info.filtroScadenza = GetFiltroScadenza(true);                   
            return info;
        }

        /// <summary>
        /// Returns "U" when asked for SIGP and an empty string otherwise; the only call in this
        /// code passes true.
        /// </summary>
        private string GetFiltroScadenza(bool IsSIGP)
        {
            if (IsSIGP)
            { return "U"; }

            return "";
        }

        /// <summary>
        /// SIGP file profile: anno and numero come from the validating getters, so a bad box yields
        /// anno "" or numero "0" (the int 0 turned into text) rather than an exception, and the
        /// request is still built and returned.
        /// </summary>
        private SigpTypes.ProfiloFascicolo_params GetParamRequestProfiloFascicoloSIGP()
        {
            SigpTypes.ProfiloFascicolo_params info = new SigpTypes.ProfiloFascicolo_params();
            info.anno = this.GetAnnoRuoloSeValido();
            info.numero = this.GetNumeroRuoloSeValido().ToString();
            // subpro is the raw, untrimmed text of TxtSubprocedimento, sent as a string for SIGP,
            // whereas the SICID and SIECIC builders convert it to int.
            info.subpro = this.GetSubProcedimento();
            info.scadTermini = GetScadenzaTermini();
            return info;
        }

        /// <summary>
        /// Agenda request: copies the dateParamDalAgenda and dateParamAlAgenda fields, which this
        /// method does not compute; GetDataDalAgenda and GetDataAlAgenda are not called here.
        /// </summary>
        private SigpTypes.Agenda_params GetParamRequestAgendaSigp()
        {
            SigpTypes.Agenda_params info = new SigpTypes.Agenda_params();
            info.dal = this.dateParamDalAgenda;
            info.al = this.dateParamAlAgenda;
            return info;
        }

        /// <summary>
        /// Reads anno and numero through GetAnnoRuoloImport and GetNumeroRuoloImport, not through
        /// the TxtAnno and TxtNumero validating getters used by the profile builders.
        /// </summary>
        private SigpTypes.RicercaAtti_params GetParamRequestRicercaAtti()
        {
            SigpTypes.RicercaAtti_params info = new SigpTypes.RicercaAtti_params();
            info.annoRuolo = this.GetAnnoRuoloImport();
            info.numRuolo = this.GetNumeroRuoloImport();
            return info;
        }

        /// <summary>
        /// idFascicolo comes from GetIdFascicolo, so it is "" when _idFascicolo is null; idSentenza
        /// is always sent empty.
        /// </summary>
        private SigpTypes.ElencoDocumentiPubblicati_params GetParamRequestElencoDocumentiPubblicati()
        {
            SigpTypes.ElencoDocumentiPubblicati_params info = new SigpTypes.ElencoDocumentiPubblicati_params();
            info.idFascicolo = this.GetIdFascicolo();
            info.idSentenza = "";
            return info;
        }

        /// <summary>
        /// SIGP history request: the same anno, numero and subpro sources as the SIGP profile
        /// request, with the end date set to the current moment, time of day included.
        /// </summary>
        private SigpTypes.StoricoFascicolo_params GetParamRequestStoricoFascicoloSIGP()
        {
            SigpTypes.StoricoFascicolo_params info = new SigpTypes.StoricoFascicolo_params();
            info.anno = this.GetAnnoRuoloSeValido();
            info.numero = this.GetNumeroRuoloSeValido().ToString();
            info.subpro = this.GetSubProcedimento();
            info.al = System.DateTime.Now;
            return info;
        }

        private SigpTypes.ElencoPartiFascicolo_params GetParamRequestElencoPartiSIGP(string idFascicolo)
        {
            SigpTypes.ElencoPartiFascicolo_params info = new SigpTypes.ElencoPartiFascicolo_params();
            info.idFascicolo = idFascicolo;
            return info;
        }

        /// <summary>
        /// SICID profile: numero is sent as an int, so an invalid box gives 0, and anno is ""
        /// whenever TxtAnno is not exactly four characters long.
        /// </summary>
        private SicidTypes.ProfiloFascicolo_params GetParamRequestProfiloFascicoloSicid()
        {
            SicidTypes.ProfiloFascicolo_params info = new SicidTypes.ProfiloFascicolo_params();
            info.idUfficio = queryCorrente.ufficio.Certificato;
            info.registro = GetCodiceRegistro();
            info.anno = this.GetAnnoRuoloSeValido();
            info.numero = this.GetNumeroRuoloSeValido();
            info.scadTermini = GetScadenzaTermini();
            string subProcedimento;
            subProcedimento = this.GetSubProcedimento();
            // subpro is set only when the text box is non-empty, otherwise the params object keeps
            // its default; text that is not a number makes Convert.ToInt32 throw FormatException,
            // which this method does not catch.
            if (subProcedimento != "")
            { info.subpro = System.Convert.ToInt32(subProcedimento); }
            return info;
        }

        /// <summary>
        /// SIECIC profile: takes anno from the import box but numero from the validated TxtNumero,
        /// and adds idDfa from _idDfa through GetIdDfa.
        /// </summary>
        private SiecicTypes.ProfiloFascicolo_params GetParamRequestProfiloFascicoloSiecic()
        {
            SiecicTypes.ProfiloFascicolo_params info = new SiecicTypes.ProfiloFascicolo_params();
            info.idUfficio = queryCorrente.ufficio.Certificato;
            info.registro = GetCodiceRegistro();
            info.anno = this.GetAnnoRuoloImport();  //Nel caso siecic si prendono gli anni e i numeri ruolo che erano nelle caselle di import
            info.numero = this.GetNumeroRuoloSeValido();
            info.scadTermini = GetScadenzaTermini();
            string subProcedimento;
            subProcedimento = this.GetSubProcedimento();
            // Same subpro rule as the SICID builder: empty text leaves it unset and non-numeric
            // text throws.
            if (subProcedimento != "")
            { info.subpro = System.Convert.ToInt32(subProcedimento); }
            info.idDfa = this.GetIdDfa();
            return info;
        }

        /// <summary>
        /// SICID archive search: text criteria are trimmed by their getters, and an unchecked date
        /// picker sends VarPolisWeb.DataVuota in place of a date.
        /// </summary>
        private WebServicesTypes.ArchivioFascicoli_params GetParamRequestArchivioFascicoliSicid()
        {
            WebServicesTypes.ArchivioFascicoli_params info = new WebServicesTypes.ArchivioFascicoli_params();
            info.idUfficio = queryCorrente.ufficio.Certificato;
            info.registro = GetCodiceRegistro();
            info.attore = this.GetAttoreArchivio();
            info.convenuto = this.GetConvenutoArchivio();
            info.dataComparizione = this.GetDataComparizioneArchivio();
            info.dataUdienza = this.GetDataUdienzeArchivio();
            return info;
        }

        /// <summary>
        /// The EI and PC archive builders fill the same seven fields from the same getters and
        /// differ only in the params type, so a new criterion has to be added to both.
        /// </summary>
        private SiecicTypes.RicercaArchivioEI_params GetParamRequestRicercaArchivioEISiecic()
        {
            SiecicTypes.RicercaArchivioEI_params info = new SiecicTypes.RicercaArchivioEI_params();
            info.idUfficio = queryCorrente.ufficio.Certificato;
            info.registro = GetCodiceRegistro();
            info.cognome = this.GetCognomeArchivio();
            info.nome = this.GetNomeArchivio();
            info.denominazione = this.GetDenominazioneArchivio();
            info.codFiscale = this.GetCodFiscArchivio();
            info.personaFisica = this.GetPersonaFisicaArchivio();
            return info;
        }

        private SiecicTypes.RicercaArchivioPC_params GetParamRequestRicercaArchivioPCSiecic()
        {
            SiecicTypes.RicercaArchivioPC_params info = new SiecicTypes.RicercaArchivioPC_params();
            info.idUfficio = queryCorrente.ufficio.Certificato;
            info.registro = GetCodiceRegistro();
            info.cognome = this.GetCognomeArchivio();
            info.nome = this.GetNomeArchivio();
            info.denominazione = this.GetDenominazioneArchivio();
            info.codFiscale = this.GetCodFiscArchivio();
            info.personaFisica = this.GetPersonaFisicaArchivio();
            return info;
        }

        /// <summary>
        /// SIGP archive search carries no office, registry or hearing date, only attore, convenuto
        /// and the comparizione date.
        /// </summary>
        private SigpTypes.ArchivioFascicoli_params GetParamRequestArchivioFascicoliSIGP()
        {
            SigpTypes.ArchivioFascicoli_params info = new SigpTypes.ArchivioFascicoli_params();
            info.attore = this.GetAttoreArchivio();
            info.convenuto = this.GetConvenutoArchivio();
            info.dataComparizione = this.GetDataComparizioneArchivio();
            return info;
        }

        /// <summary>
        /// The three TestWS builders differ only in their params type; each sends just the office
        /// certificate.
        /// </summary>
        private SicidTypes.TestWS_params GetParamRequestTestWsSicid()
        {
            SicidTypes.TestWS_params info = new SicidTypes.TestWS_params();
            info.idUfficio = queryCorrente.ufficio.Certificato;
            return info;
        }

        private SiecicTypes.TestWS_params GetParamRequestTestWsSiecic()
        {
            SiecicTypes.TestWS_params info = new SiecicTypes.TestWS_params();
            info.idUfficio = queryCorrente.ufficio.Certificato;
            return info;
        }

        private SigpTypes.TestWS_params GetParamRequestTestWsSigp()
        {
            SigpTypes.TestWS_params info = new SigpTypes.TestWS_params();
            info.idUfficio = queryCorrente.ufficio.Certificato;
            return info;
        }

        /// <summary>
        /// Elenco parti for registries other than Procedure Concorsuali; the PC builder below fills
        /// the same three fields from the same sources, so changes must go into both.
        /// </summary>
        private WebServicesTypes.ElencoPartiEC_params GetParamRequestElencoPartiEC()
        {
            WebServicesTypes.ElencoPartiEC_params info = new WebServicesTypes.ElencoPartiEC_params();
            //se è JPW_SIECIC significa che nella consultazione ci sono i dati di riconoscimento del fascicolo
            info.idDfa = this.GetIdDfa();
            info.idUfficio = queryCorrente.ufficio.Certificato;
            info.registro = GetCodiceRegistro();
            return info;
        }

        /// <summary>
        /// Chooses PC or EC params by comparing the registry description with the exact literal
        /// "Procedure Concorsuali"; any other description, an empty one included, falls to EC, and
        /// the shared ParametriRichiesta return type hides which one was built.
        /// </summary>
        private ParametriRichiesta GetParamRequestElencoParti()
        {
            if (queryCorrente.registro.Descrizione == "Procedure Concorsuali")
            {
                return GetParamRequestElencoPartiPC();
            }
            else 
            {
                return GetParamRequestElencoPartiEC();
            }
        }

        private WebServicesTypes.ElencoPartiPC_params GetParamRequestElencoPartiPC()
        {
            WebServicesTypes.ElencoPartiPC_params info = new WebServicesTypes.ElencoPartiPC_params();
            //se è JPW_SIECIC significa che nella consultazione ci sono i dati di riconoscimento del fascicolo
            info.idDfa = this.GetIdDfa();
            info.idUfficio = queryCorrente.ufficio.Certificato;
            info.registro = GetCodiceRegistro();
            return info;
        }

        /// <summary>
        /// Builds the settings shared by the SOAP calls: the registry URN and role from
        /// queryCorrente, the user's tax code and certificate serial from the static
        /// SettingsUtente, and the host read with ParametriConfig.Leggi from the polisweburl key,
        /// with a default value passed alongside it.
        /// </summary>
        private VarPolisWeb.ParametriGeneraliSOAP GetParamGeneraliSOAP()
        {
            //SettingsUtente è un variabile statica, quindi posso utilizzarla dall'esterno
            VarPolisWeb.ParametriGeneraliSOAP info;
            info = new VarPolisWeb.ParametriGeneraliSOAP();
            info.urnRegistroConsultazioni = queryCorrente.registro.Urn;
            info.paramRegistro = ""; //Non specificato
            info.role = queryCorrente.ruolo;
            info.host = Utilities.ParametriConfig.Leggi("polisweburl", "https://ext.processotelematico.giustizia.it/pda/pycons/");
            // A district that is null, empty or only spaces stops the request with an Exception
            // whose message names the office; without it, path would begin with a bare slash,
            // since it is built from the district.
            if (String.IsNullOrWhiteSpace(queryCorrente.ufficio.Distretto))
            {   throw new Exception("Distretto non trovato per questo ufficio:\n" + queryCorrente.ufficio.Nome + " (" + queryCorrente.ufficio.Certificato + ")\nContattare l'assistenza!");  }
            // Example: district D1 and sector JPW_SICID give path "D1/JPW_SICID".
            info.path = queryCorrente.ufficio.Distretto + "/" + queryCorrente.settore.Jpw;
            info.name = "JPW";
            info.codiceFiscale = SettingsUtente.CodiceFiscale;
            info.cert = SettingsUtente.SerialeCertificato;

            //Perchè la cassazione non vuole il gruppo?
            if (queryCorrente.settore.Jpw == "JPW_CASS")
            { info.group = ""; }
            else
            { info.group = queryCorrente.ufficio.Certificato; }

            // info.group was set just above to empty for JPW_CASS and to the office certificate
            // for every other sector.
            return info;
        }

        /// <summary>
        /// Agenda start date: with the interval radio button, the picker's date without its time;
        /// otherwise a span back from today picked by the 1, 3 or 6 month buttons, and 12 months
        /// when none of them is checked. AddMonths clamps to the end of the shorter month, so on
        /// the last day of a 31-day month, 3 months back lands on that target month's last day.
        /// </summary>
        private DateTime GetDataDalAgenda()
        {
            if (this.rbIntervalloAgenda.Checked)
            { return this.datePickerDalAgenda.Value.Date; }

            if (this.rb1MesePrecedente.Checked)
            { return System.DateTime.Today.AddMonths(-1); }

            if (this.rb3MesiPrecedenti.Checked)
            { return System.DateTime.Today.AddMonths(-3); }

            if (this.rb6MesiPrecedenti.Checked)
            { return System.DateTime.Today.AddMonths(-6); }

            return System.DateTime.Today.AddMonths(-12);
        }

        /// <summary>
        /// Agenda end date: the picker's date for an interval, today at midnight in every other
        /// case.
        /// </summary>
        private DateTime GetDataAlAgenda()
        {
            if (this.rbIntervalloAgenda.Checked)
            { return this.datePickerAlAgenda.Value.Date; }

            return System.DateTime.Today;
        }

        /// <summary>
        /// With ChkScadenzaPassate checked the picker value is returned with its time part, unlike
        /// the agenda getters that take .Date; otherwise the current dateParamDalScadenze field is
        /// returned unchanged.
        /// </summary>
        private DateTime GetDataDalRicercaScadenze()
        {
            if (ChkScadenzaPassate.Checked)
            { return this.datePickerDalScadenze.Value; }

            return dateParamDalScadenze;
        }

        private DateTime GetDataAlRicercaScadenze()
        {
            //Data massima
            //Se è l'intervallo
            if (rbIntervalloScadenze.Checked)
            { return this.datePickerAlScadenze.Value; }

            // Without an interval, the end is the dateParamDalScadenze field plus the months from
            // GetNumeroMesiDaAggiungere; for example, a start on the 10th of a month with 6 months
            // checked ends on the 10th six months later.
            return dateParamDalScadenze.AddMonths( GetNumeroMesiDaAggiungere() );
        }

        /// <summary>
        /// Maps the checked forward-range radio button to a month count of 1, 3, 6, 12, 24, 36 or
        /// 48; when none of these seven is checked, 60 is returned as the fallback.
        /// </summary>
        private int GetNumeroMesiDaAggiungere()
        {
            if (this.rb1MeseSuccessivo.Checked)
            { return 1; }

            if (this.rb3MesiSuccessivi.Checked)
            { return 3; }

            if (this.rb6MesiSuccessivi.Checked)
            { return 6; }

            if (this.rb12MesiSuccessivi.Checked)
            { return 12; }

            if (this.rb2AnniSuccessivi.Checked)
            { return 24; }

            if (this.rb3AnniSuccessivi.Checked)
            { return 36; }

            if (this.rb4AnniSuccessivi.Checked)
            { return 48; }

            return 60;
        }

        /// <summary>
        /// Enforced only for the JPW_SIECIC sector, where other sectors always pass. An empty box
        /// shows an error and returns false, while text made only of spaces is accepted.
        /// </summary>
        private bool isIdDfaValido(TextBox textBox)
        {
            if (queryCorrente.settore.Jpw != "JPW_SIECIC") return true;
            if (textBox.Text == "")
            {
                MessageBox.Show("IdDfa (Id Flusso Fascicolo) non valorizzato", " Errore parametri di ricerca", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Never returns null: a null _idDfa becomes "", so callers and request builders can
        /// compare with "" directly.
        /// </summary>
        public string GetIdDfa()
        {
            if (this._idDfa == null) return "";

            return this._idDfa;
        }

        /// <summary>
        /// Same null-to-empty rule as GetIdDfa, applied to _idFascicolo.
        /// </summary>
        public string GetIdFascicolo()
        {
            if (this._idFascicolo == null) return "";

            return this._idFascicolo;
        }

        private string GetCodiceFiscaleCorrente()
        {
            //SettingsUtente è un variabile statica, quindi posso utilizzarla dall'esterno
            return SettingsUtente.CodiceFiscale;
        }

        /// <summary>
        /// Fills infoObj by reflection: for each public field of its runtime type, the value of the
        /// row column with the same name is assigned, so column names must match field names and
        /// cell values must be assignable to the field types.
        /// </summary>
        private WebServicesTypes.Parametri GetRowDataFromGrid(int rowIndex, DataGridView dgv, WebServicesTypes.Parametri infoObj)
        {
            try
            {
                FieldInfo[] fi;
                System.Data.DataRowView dr;

                fi = infoObj.GetType().GetFields();

                // dgv.DataSource must be a BindingSource whose list holds DataRowView items, and
                // rowIndex indexes that list; otherwise the cast throws and is caught below.
                dr = (DataRowView) ((BindingSource)dgv.DataSource).List[rowIndex];

                foreach (FieldInfo f in fi)
                {
                    //Questo solo per i tipi di grid di tipo Evento Sigp
                    if (f.Name.EqualsIgnoreCase("SubEventiComplementari") == false)
                    {
                        // Fields named SubEventiComplementari, compared with EqualsIgnoreCase, are
                        // left untouched; a missing column or a value of the wrong type throws
                        // here and ends the copy at that field.
                        infoObj.GetType().GetField(f.Name).SetValue(infoObj, dr[f.Name]);
                    }
                }
            }
            catch {
                // Every failure is swallowed: fields already copied keep their new values, the
                // rest keep their old ones, and the same infoObj is returned; the message box
                // appears only when Utilita.sonoInDebug() is true.
                if (Utilita.sonoInDebug())
                {
                    MessageBox.Show("Errore in GetRowDataFromGrid", "ERRORE PER PROGRAMMATORI", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);                
                }
            }

            return infoObj;
        }

        /// <summary>
        /// Returns "numero/anno" for a clicked row whose background is VarPolisWeb.Arancione, and
        /// "" for header clicks (RowIndex -1) or rows of any other colour. Example: annoRuolo 2010
        /// and numeroRuolo 1414 give "1414/2010".
        /// </summary>
        private string GetSelectedAnnoNumeroRuoloFromGrid(DataGridView dgv, DataGridViewCellEventArgs e)
        {
            string sRetVal = "";
            System.Drawing.Color color;
            string anno = "";
            string numero = "";

            if (e.RowIndex >= 0)
            {
                color = dgv.Rows[e.RowIndex].DefaultCellStyle.BackColor;

                //Se non è il fascicolo principale non carico niente
                if (color == VarPolisWeb.Arancione)
                {
                    // The annoRuolo and numeroRuolo columns must exist and hold non-null values on
                    // highlighted rows, since ToString is called on them directly.
                    anno = dgv["annoRuolo", e.RowIndex].Value.ToString();
                    numero =  dgv["numeroRuolo", e.RowIndex].Value.ToString();
                    sRetVal = numero + "/" + anno;
                }
            }

            return sRetVal;
        }

        /// <summary>
        /// Torna il valore della cella passata per argomento del datagridview passato, in base al nome della colonna e al numero di riga
        /// </summary>
        private string GetCellValue(DataGridView dgvSource, int rowIndex, string columnName)
        {
            // Column names are compared after ToUpper, so matching ignores case; null cells are
            // skipped, a matching column with a null cell yields "", and when several columns
            // match, the last one wins.
            string val = "";
            for (int j = 0; j < dgvSource.ColumnCount; j++)
            {
                if (dgvSource[j, rowIndex].Value != null && dgvSource.Columns[j].Name.ToUpper() == columnName.ToUpper())
                {
                    val = dgvSource[j, rowIndex].Value.ToString();
                }
            }
            return val;
        }

        /// <summary>
        /// Maps the registry description in queryCorrente to the code sent as registro; the match
        /// is exact and case-sensitive, and any unlisted description returns "", which the builders
        /// then send as is.
        /// </summary>
        private string GetCodiceRegistro()
        {
            string codRegistro = queryCorrente.registro.Descrizione;

            switch (codRegistro)
            {
                //Contenzioso Civile e Contenzioso Civile Lavoro sono registri fittizi creati da noi, sicid prevede un codice PCT per il civile e uno per il lavoro
                case "Procedure Concorsuali":
                    return "FALL";

                case "Esecuzioni Mobiliari":
                    return "ESM";

                case "Esecuzioni Immobiliari":
                    return "ESIM";

                case "Contenzioso Civile": //Questo registro è fittizio, creato da noi per poter accorpare i registri KC e LAV
                    return "CC";

                case "Diritto del Lavoro": //Questo registro è fittizio, creato da noi per poter accorpare i registri KC e LAV
                    return "LAV";

                case "Volontaria Giurisdizione":
                    return "VG";

                case "Civile":
                    return "KC";

                case "Penale":
                    return "KP";
            }

            return "";
        }

        /// <summary>
        /// Torna il Sub Procedimento o una stringa vuota se non inserito
        /// </summary>
        public string GetSubProcedimento()
        {
            // The text is returned untrimmed, so a box holding only spaces counts as a value and
            // makes Convert.ToInt32 throw in the SICID and SIECIC builders.
            return TxtSubprocedimento.Text;
        }

        /// <summary>
        /// The archive text getters trim their boxes, so a criterion made only of spaces is sent as
        /// "".
        /// </summary>
        private string GetAttoreArchivio()
        {
            return TxtAttoreArchivio.Text.Trim();
        }

        private string GetConvenutoArchivio()
        {
            return TxtConvenutoArchivio.Text.Trim();

        }

        private string GetCognomeArchivio()
        {
            return TxtCognomeArchivio.Text.Trim();
        }

        private string GetNomeArchivio()
        {
            return TxtNomeArchivio.Text.Trim();
            
        }

        private string GetDenominazioneArchivio()
        {
            return TxtDenominazioneArchivio.Text.Trim();

        }

        private string GetCodFiscArchivio()
        {
            return TxtCodFiscArchivio.Text.Trim();
        }

        private bool GetPersonaFisicaArchivio()
        {
            return ChkPersonaFisicaArchivio.Checked;
        }

        /// <summary>
        /// Returns only the date part when the picker's checkbox is ticked and
        /// VarPolisWeb.DataVuota when it is not; GetDataUdienzeArchivio below follows the same
        /// rule.
        /// </summary>
        private System.DateTime GetDataComparizioneArchivio()
        {
            if (DtpComparizioneArchivio.Checked)
            {
                return DtpComparizioneArchivio.Value.Date;
            }

            return VarPolisWeb.DataVuota;
        }

        private System.DateTime GetDataUdienzeArchivio()
        {
            if (DtpUdienzaArchivio.Checked)
            {
                return DtpUdienzaArchivio.Value.Date;
            }

            return VarPolisWeb.DataVuota;
        }

        /// <summary>
        /// Cassation search getters, each returning its box's text trimmed like the archive
        /// getters.
        /// </summary>
        private string GetNRG_Cassazione()
        {
            return TxtCassazione_Nrg.Text.Trim();
        }

        private string GetNRGREALE_Cassazione()
        {
            return TxtCassazione_NrgReale.Text.Trim();
        }

        private string GetParte_Cassazione()
        {
            return TxtCassazione_Parti.Text.Trim();
        }

        private string GetCognome_Cassazione()
        {
            return TxtCassazione_Cognome.Text.Trim();
        }

        /// <summary>
        /// Turns every row of dgvSource into a VarPolisWeb.Pratica and returns them ordered by
        /// OrdinaListaNumeriAnniRuolo. For JPW_SIECIC a row gives its idDfa and a key without
        /// sub-procedure; otherwise the SUBPROCEDIMENTO column is read and the key includes it.
        /// </summary>
        private List<VarPolisWeb.Pratica> GetElencoPraticheFromGrid(DataGridView dgvSource, bool AggiungiProcedimentiPadre, bool ValorizzaAttoreConvenuto)
        {
            List<string> dictCorrente;
            dictCorrente = new List<string>();

            List<VarPolisWeb.Pratica> dict; //string per le chiavi e un tipo che contiene dati due stringhe
            dict = new List<VarPolisWeb.Pratica>();

            string numero = "";
            string anno = "";
            string sub = "";
            string accorpato = "";
            string idDfa = "";

            // bIsSicid is true only for the JPW_SIECIC sector; it decides both the columns read
            // per row and the attore and convenuto column names.
            bool bIsSicid = (queryCorrente.settore.Jpw == "JPW_SIECIC");
            
            string attoreChiave = bIsSicid ? "CREDITORI" : "ATTOREPRINCIPALE";
            string convenutoChiave = bIsSicid ? "DEBITORI" : "CONVENUTOPRINCIPALE";

            for (int i = 0; i < dgvSource.RowCount; i++) //lavora sulla tabella a cui riferisce l'oggetto
            {
                // Each row needs non-null ANNORUOLO and NUMERORUOLO cells, since ToString is
                // called on them directly.
                anno = dgvSource["ANNORUOLO", i].Value.ToString().Trim();
                numero = dgvSource["NUMERORUOLO", i].Value.ToString().Trim();


                if (bIsSicid)
                {
                    idDfa = dgvSource["IDDFA", i].Value.ToString().Trim();  //IDDFA
                    if (string.IsNullOrEmpty(idDfa)) idDfa = dgvSource["IDDFAROOT", i].Value.ToString();  //IDDFAROOT in caso di IDDFA non valorizzato
                    // sub stays "" for the whole loop in this branch, because it is only assigned
                    // in the else branch and bIsSicid does not change between rows.
                    accorpato = WebServicesUtils.GetNumeroRuoloAccorpatoSenzaSubProcedimento(anno, numero);
                }
                else
                {
                    sub = dgvSource["SUBPROCEDIMENTO", i].Value.ToString().Trim();
                    if (sub == null) sub = "";
                    accorpato = Utilita.GetNumeroRuoloAccorpato(anno, numero, sub);
                    idDfa = "";
                }

                //Aggiungo il padre se passato per argomento true
                if (!bIsSicid & AggiungiProcedimentiPadre && !string.IsNullOrEmpty(sub))
                {                    
                    // For a row with a sub-procedure, a parent entry with empty sub and the key
                    // without sub-procedure is added first; several rows of the same number each
                    // add such a parent, so duplicates exist before sorting.
                    dict.Add(VarPolisWeb.CreaPratica(anno, numero, "", WebServicesUtils.GetNumeroRuoloAccorpatoSenzaSubProcedimento(anno, numero), idDfa, "", "", null));
                }

                string attore = "";
                string convenuto = "";
                // Attore and convenuto are read only when requested and when dgvSource is the
                // agenda grid itself, from CREDITORI and DEBITORI for JPW_SIECIC or
                // ATTOREPRINCIPALE and CONVENUTOPRINCIPALE otherwise; every other call gets empty
                // strings.
                if (ValorizzaAttoreConvenuto && dgvSource == this.dgvAgenda)
                {
                    attore = dgvSource[attoreChiave, i].Value.ToString().Trim();
                    convenuto = dgvSource[convenutoChiave, i].Value.ToString().Trim();
                }

                dict.Add(VarPolisWeb.CreaPratica(anno, numero, sub, accorpato, idDfa, attore, convenuto, null));
            }

            // The sort skips any entry whose key equals the one placed just before it, which
            // collapses the repeated parent entries into one.
            return OrdinaListaNumeriAnniRuolo(dict);
        }

        //Ordina gli elementi, mettendo come primo tutti i numeri ruoli, dall'ultimo in poi
        //(in ogni numero ruolo ordina dalla maggiore alla minore)
        private List<VarPolisWeb.Pratica> OrdinaListaNumeriAnniRuolo(List<VarPolisWeb.Pratica> unsorted)
        {
            // Selection sort: each pass scans the remaining entries for the one
            // vaInseritoPiuInAlto ranks highest, appends a copy to sorted and calls
            // unsorted.Remove with that copy; the loop runs until unsorted is empty and costs time
            // quadratic in the entry count.
            List<VarPolisWeb.Pratica> sorted = new List<VarPolisWeb.Pratica>();

            string chiaveCorrente = "";
            string chiaveMaggiore = "";
            VarPolisWeb.Pratica valoreMaggiore;
            valoreMaggiore = new VarPolisWeb.Pratica();

            while (unsorted.Count > 0) //Finchè ci sono elementi da ordinare
            {
                chiaveMaggiore = "";
                foreach (var dd in unsorted)
                {
                    // vaInseritoPiuInAlto is strict, so among entries with equal keys the first
                    // one in list order is kept as the pick.
                    if (chiaveMaggiore == "" || vaInseritoPiuInAlto(dd.NumeroAnnoSubAccorpato, chiaveMaggiore))
                    {
                        chiaveMaggiore = dd.NumeroAnnoSubAccorpato;
                        valoreMaggiore = VarPolisWeb.CopiaPratica(dd);
                    }
                }

                // Equal keys are picked in consecutive passes, so an entry whose key matches the
                // last appended one is not added but is still removed below; each key thus appears
                // once in the result.
                if (chiaveCorrente != chiaveMaggiore) //La sotituzione del valore chiaveMaggiore in chiaveCorrente può avvenire solo quando il chiaveMaggiore è diverso dal chiaveCorrente
                {
                    sorted.Add(valoreMaggiore); //Aggiungo all'end dell'array il valore trovato
                    chiaveCorrente = chiaveMaggiore;
                }

                unsorted.Remove(valoreMaggiore); //Rimuovo l'elemento precedentemente aggiunto all'end dell'array dalla prossima tornata di ricerca
            }

            return sorted;
        }

        //Ordina gli elementi, mettendo come primo tutti i numeri ruoli, dall'ultimo in poi
        //(in ogni numero ruolo ordina dalla maggiore alla minore)
        private List<string> OrdinaListaNumeriAnniRuolo(List<string> unsorted)
        {
            // Same ordering as the Pratica overload but with no duplicate check: every string,
            // repeats included, is appended, and the caller's list ends up empty since Remove
            // drops the first equal string on each pass.
            List<string> sorted = new List<string>();

            string chiaveMaggiore = "";

            while (unsorted.Count > 0) //Finchè ci sono elementi da ordinare
            {
                chiaveMaggiore = "";
                foreach (var chiave in unsorted)
                {
                    if (chiaveMaggiore == "")
                    {
                        chiaveMaggiore = chiave;
                    }
                    else if (vaInseritoPiuInAlto(chiave, chiaveMaggiore))
                    {
                        chiaveMaggiore = chiave;
                    }
                }
                sorted.Add(chiaveMaggiore); //Aggiungo all'end dell'array il valore trovato
                unsorted.Remove(chiaveMaggiore); //Rimuovo l'elemento precedentemente aggiunto all'end dell'array dalla prossima tornata di ricerca
            }

            return sorted;
        }

        //Dice se numeroRuolo1 va posizionato più in alto di numeroRuolo2 durante l'ordinamento
        private bool vaInseritoPiuInAlto(string numeroRuolo1, string numeroRuolo2)
        {
            //parte del numeroRuolo1 successiva allo slash
            int posizioneSlash1 = numeroRuolo1.IndexOf("/") + 1; //Aggiungo +1 per prendere tutti gli elementi successivi, nota che 1/2010-0  restituisce 2010-0 (anche se è 4° elemento e non 3°)
            int numRuolo1 = 0;
            // Without a slash IndexOf gives -1, so the position becomes 0 and the first 4
            // characters of the key are read instead; a remainder of 3 characters or fewer leaves
            // the number at 0.
            if (numeroRuolo1.Substring(posizioneSlash1).Length > 3) //Se la lunghezza dell'array degli elementi successivi a posizione1Slash è > 3 Es: 2010-0 è > 3, 1414/2010 è < 5
            {
                numRuolo1 = int.Parse(numeroRuolo1.Substring(posizioneSlash1, 4)); //Prendo i 4 char a partire dalla posizioneSlash
            }

            int numRuolo2 = 0;
            int posizioneSlash2 = numeroRuolo2.IndexOf("/") + 1;
            if (numeroRuolo2.Substring(posizioneSlash2).Length > 3) //Se la lunghezza dell'array degli elementi successivi a posizione1Slash è > 3 Es: 2010-0 è > 3, 1414/2010 è < 5
            {
                numRuolo2 = int.Parse(numeroRuolo2.Substring(posizioneSlash2, 4));
            }

            // Both keys must begin with at least 8 characters that int.Parse accepts, or Substring
            // or int.Parse throws; nothing in this method catches it.
            int anno1 = int.Parse(numeroRuolo1.Substring(0, 8)); //Es: ruolo è 20100001/2010, prendo dalla posizione 0 gli 8 char compresi (20100001)
            int anno2 = int.Parse(numeroRuolo2.Substring(0, 8));

            int sub1Pos = numeroRuolo1.IndexOf("-");
            int sub2Pos = numeroRuolo2.IndexOf("-");
            int sub1 = 0;
            int sub2 = 0;

            // The sub length is Length - 14, which places the dash at index 13, right after 8
            // characters, the slash and 4 characters; for "20100001/2010-12", of length 16, this
            // reads 2 characters, "12".
            if (sub1Pos != -1) //se esiste il sub nel primo niumero ruolo (nota che IndexOf torna -1 se non è stato trovato)
            {
                //numero sub numeroRuolo1
                sub1 = int.Parse(numeroRuolo1.Substring(sub1Pos + 1, numeroRuolo1.Length - 14));
            }

            if (sub2Pos != -1) //se esiste il sub nel secondo ruolo
            {
                //numero sub numeroRuolo2
                sub2 = int.Parse(numeroRuolo2.Substring(sub2Pos + 1, numeroRuolo2.Length - 14));
            }

            if ((numRuolo1 > numRuolo2) || ( numRuolo1 == numRuolo2 && (anno1 < anno2 || ( anno1 == anno2 && sub1 < sub2) )))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Collects the agenda grid's pratiche with parent entries added and attore and convenuto
        /// filled, in the order given by OrdinaListaNumeriAnniRuolo.
        /// </summary>
        public List<VarPolisWeb.Pratica> GetElencoPratiche()
        {
            return GetElencoPraticheFromGrid(this.dgvAgenda, true, true);
        }

        /// <summary>
        /// Converts the document list kept for the current sector into DatiDocumentoDb rows tagged
        /// with CodPratica: infoDocumentoFascicolo for JPW_SICID, infoDocumentoUtente for
        /// JPW_SIECIC, and for JPW_SIGP infoDocumentoPubblicato plus history documents; any other
        /// sector returns an empty list.
        /// </summary>
        private List<VarPolisWeb.DatiDocumentoDb> GetElencoDocumenti(string CodPratica)
        {
            List<VarPolisWeb.DatiDocumentoDb> dict; //string per le chiavi e un tipo che contiene dati due stringhe
            dict = new List<VarPolisWeb.DatiDocumentoDb>();

            VarPolisWeb.DatiDocumentoDb documentoDb;
            documentoDb = new VarPolisWeb.DatiDocumentoDb();

            if (queryCorrente.settore.Jpw == "JPW_SICID")
            {
                for (int i = 0; i < infoDocumentoFascicolo.Count; i++)
                {
                    documentoDb.IsDocumento = true;
                    documentoDb.IdDocumento = infoDocumentoFascicolo[i].IdDocumento;
                    documentoDb.IdAllegato = "";
                    documentoDb.AnnoRuolo = infoDocumentoFascicolo[i].annoFascicolo;
                    documentoDb.NumeroRuolo = infoDocumentoFascicolo[i].numeroFascicolo;
                    documentoDb.Tipo = infoDocumentoFascicolo[i].tipo;
                    documentoDb.DataDeposito = infoDocumentoFascicolo[i].dataDeposito;
                    documentoDb.CodicePratica = CodPratica;
                    documentoDb.Descrizione = infoDocumentoFascicolo[i].tipo;
                    documentoDb.Autore = infoDocumentoFascicolo[i].autore;

                    dict.Add(documentoDb);
                }
            }
            else if (queryCorrente.settore.Jpw == "JPW_SIECIC")
            {
                for (int i = 0; i < infoDocumentoUtente.Count; i++)
                {
                    documentoDb.IsDocumento = true;
                    documentoDb.IdDocumento = infoDocumentoUtente[i].idAtto;
                    documentoDb.IdAllegato = "";
                    documentoDb.AnnoRuolo = infoDocumentoUtente[i].annoRuolo.ToString();
                    documentoDb.NumeroRuolo = infoDocumentoUtente[i].numeroRuolo.ToString();
                    documentoDb.Tipo = infoDocumentoUtente[i].tipoAtto;
                    documentoDb.DataDeposito = infoDocumentoUtente[i].dataDeposito;
                    documentoDb.CodicePratica = CodPratica;
                    documentoDb.Descrizione = infoDocumentoUtente[i].descrStorico;
                    documentoDb.Autore = infoDocumentoUtente[i].mittente;
                    
                    dict.Add(documentoDb);
                }
            }
            else if (queryCorrente.settore.Jpw == "JPW_SIGP")
            {
                for (int i = 0; i < infoDocumentoPubblicato.Count; i++)
                {
                    documentoDb.IsDocumento = true;
                    documentoDb.IdDocumento = infoDocumentoPubblicato[i].idCat;
                    documentoDb.IdAllegato = "";
                    documentoDb.AnnoRuolo = infoDocumentoPubblicato[i].annoFascicolo;
                    documentoDb.NumeroRuolo = infoDocumentoPubblicato[i].numFascicolo;
                    documentoDb.Tipo = infoDocumentoPubblicato[i].tipoSentenza;
                    documentoDb.DataDeposito = infoDocumentoPubblicato[i].DataEmissione;  //Questo non è una data di deposito, ma di emissione
                    documentoDb.CodicePratica = CodPratica;
                    documentoDb.Descrizione = infoDocumentoPubblicato[i].tipoSentenza;
                    documentoDb.Autore = "";

                    dict.Add(documentoDb);
                }

                // ExecuteStoricoFascicolo(true) runs before infoStoricoFascicoloSigp is read in
                // the loop below, and only for the SIGP sector.
                this.ExecuteStoricoFascicolo(true);
                for (int i = 0; i < infoStoricoFascicoloSigp.Count; i++)
                {
                    // History entries with an empty idDocumento are skipped, and the others are
                    // added only when no published document has the same idCat, so a document
                    // found in both lists appears once, taken from the published list.
                    if (infoStoricoFascicoloSigp[i].idDocumento != "")
                    {
                        bool trovato;
                        trovato = false;
                        for (int j=0; j < infoDocumentoPubblicato.Count; j++)
                        {
                            if (infoStoricoFascicoloSigp[i].idDocumento == infoDocumentoPubblicato[j].idCat)
                            { trovato = true;}
                        }
                        if (!trovato)
                        {
                            documentoDb.IsDocumento = true;
                            documentoDb.IdDocumento = infoStoricoFascicoloSigp[i].idDocumento;
                            documentoDb.IdAllegato = "";
                            documentoDb.AnnoRuolo = infoStoricoFascicoloSigp[i].anno;
                            documentoDb.NumeroRuolo = infoStoricoFascicoloSigp[i].numero;
                            documentoDb.Tipo = infoStoricoFascicoloSigp[i].tipo;
                            documentoDb.DataDeposito = infoStoricoFascicoloSigp[i].data;
                            documentoDb.CodicePratica = CodPratica;
                            documentoDb.Descrizione = infoStoricoFascicoloSigp[i].desc;
                            documentoDb.Autore = "";

                            dict.Add(documentoDb);
                        }
                    }
                }

            }
            return dict;
        }

        /// <summary>
        /// Controlla che il valore dell'anno ruolo inserito sia valido (di 4 cifre, esattamente)
        /// se lo è torna l'anno ottenuto dal textbox, in caso contrario restituisce una stringa vuota
        /// </summary>
        private string GetAnnoRuoloSeValido()
        {
            // Only the length is checked: any four characters pass, and the text is returned
            // untrimmed.
            if (this.TxtAnno.Text.Length != 4)
            {
                // While AggiornaTuttoRunning is set the message is suppressed, so an invalid year
                // just yields "" with no dialog.
                if (!AggiornaTuttoRunning)
                {
                    MessageBox.Show("Inserire un anno ruolo valido", " Errore parametri di ricerca", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
                
                return "";
            }

            return this.TxtAnno.Text;
        }

        /// <summary>
        /// Controlla che il valore del numero ruolo inserito sia un numero valido diverso da zero;
        /// in caso negativo viene visualizzato un messaggio di errore e la funzione ritorna 0.
        /// In caso positivo restituisce il numero ruolo inserito.
        /// </summary>
        private int GetNumeroRuoloSeValido()
        {
            // Convert.ToInt32 returns 0 for a null string and throws for empty, non-numeric or
            // out-of-range text; each of these ends with 0 returned, while negative numbers pass
            // through unchanged.
            int NumeroRuolo = 0;

            try
            {
                NumeroRuolo = System.Convert.ToInt32(this.TxtNumero.Text);
                // A zero only triggers the message; 0 is still returned and the callers build
                // their request with it.
                if (NumeroRuolo == 0 && !AggiornaTuttoRunning)
                {
                    MessageBox.Show("Inserire un numero ruolo diverso da zero", " Errore parametri di ricerca", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
            }
            catch
            {
                // Both messages here are suppressed while AggiornaTuttoRunning is set, the same
                // rule GetAnnoRuoloSeValido follows.
                if (!AggiornaTuttoRunning)
                {
                    MessageBox.Show("Inserire un numero ruolo valido", " Errore parametri di ricerca", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
            }


            return NumeroRuolo;
		}
        #endregion
    }
}
