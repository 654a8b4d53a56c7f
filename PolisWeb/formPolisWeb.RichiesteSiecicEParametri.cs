/*
 * Downloads extra SIECIC data for one case and builds the request parameter objects used by the
 * Cassazione, Procura, RegInde, SICID, SIECIC and document-download web service calls.
 * ExecuteServiziSiecicAggiuntivi creates one SiecicDbManager and runs a fixed sequence of steps,
 * each skipped when its SettingsUtente flag is off. Each step marks the current service on
 * ErrorManager, calls SiecicServices built from GetParamGeneraliSOAP and queryCorrente, and stores
 * the reply in a form field. When that field is not empty, the step passes CodPratica and the
 * shared manager to an AggiornaDatiLocali method. The GetParamRequest builders read queryCorrente,
 * form controls and helper getters, so they reflect whatever the form holds when they are called.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using CassTypes;
using RegIndeTypes;
using SicidTypes;
using SiecicTypes;
using SigpTypes;
using static PolisWeb.VarPolisWeb;
using WebServicesTypes;
using static Utilities.StoricoPw.Commons;

namespace PolisWeb {
  public partial class formPolisWeb : Form {
    /// <summary>
    /// Runs only when the current sector's Jpw is "JPW_SIECIC" and CodPratica is above zero; with
    /// CodPratica 0 or negative no service is called and no manager is created. IdDFA is passed to
    /// every step as the fascicolo id.
    /// </summary>
    public void ExecuteServiziSiecicAggiuntivi(int CodPratica, string IdDFA) {
      if (queryCorrente.settore.Jpw == "JPW_SIECIC" && CodPratica > 0) {
        // The same manager instance is handed to every step below, so all their local updates go
        // through one connection that is closed only at the end.
        var dbManager = new SiecicDbManager(_DataImportPW, queryCorrente);
        ExecuteIncarichi(CodPratica, IdDFA, dbManager);
        ExecuteElencoBeniMobili(CodPratica, IdDFA, dbManager);
        ExecuteElencoBeniImmobili(CodPratica, IdDFA, dbManager);
        ExecuteElencoSpese(CodPratica, IdDFA, dbManager);
        ExecutePendenze(CodPratica, IdDFA, dbManager);
        ExecuteLibretti(CodPratica, IdDFA, dbManager);
        ExecuteElencoStatoPassivo(CodPratica, IdDFA, dbManager);
        ExecuteElencoInsinuazioni(CodPratica, IdDFA, dbManager);
        ExecuteLotti(CodPratica, IdDFA, dbManager);
        // Reached after the last step, so every AggiornaDatiLocali call above runs while the
        // manager is still connected.
        dbManager.DisconnectFromDatabase();
      }
    }
    /// <summary>
    /// Two-stage download: first the list of incarichi for the fascicolo, then one profile request
    /// per listed incarico, and a local update only if profiles were collected.
    /// </summary>
    public void ExecuteIncarichi(int CodPratica, String idFascicolo, SiecicDbManager DbManager) {
      if (SettingsUtente.ScaricaIncarichi == false) {
        return;
      }
      ExecuteElencoIncarichi(idFascicolo);
      // Emptied before the loop so that the count check and the update below see only what this
      // run collects, not profiles from an earlier case.
      infoProfiloIncarichi.Clear();
      foreach (var incarico in infoElencoIncarichi) {
        ExecuteProfiloIncarico(idFascicolo, incarico.idIncarico);
      }
      // With no profiles the local update is skipped, so existing local incarichi are left as they
      // are rather than replaced by nothing.
      if (infoProfiloIncarichi.Count > 0) {
        AggiornaDatiLocaliElencoIncarichi(CodPratica, DbManager);
      }
    }
    /// <summary>
    /// Single-call step: one list request, result kept in infoBeniImmobili, local update only when
    /// the list has at least one entry.
    /// </summary>
    public void ExecuteElencoBeniImmobili(int CodPratica, String idFascicolo, SiecicDbManager DbManager) {
      if (SettingsUtente.ScaricaBeniImmobili == false) {
        return;
      }
      // Set before the request so that any error raised during the call is attributed to this
      // service.
      ErrorManager.SetServizioCorrente(Servizio.ElencoBeniImmobili);
      var servSiecic = new SiecicServices(GetParamGeneraliSOAP(), queryCorrente);
      // Replaces the previous contents of infoBeniImmobili; AggiornaDatiLocaliBeniImmobili reads
      // this field rather than taking the list as an argument.
      infoBeniImmobili = servSiecic.ServElencoBeniImmobili(GetParamRequestElencoBeniImmobili(idFascicolo));
      if (infoBeniImmobili.Count > 0) {
        AggiornaDatiLocaliBeniImmobili(CodPratica, DbManager);
      }
    }
    /// <summary>
    /// Same single-call pattern as the beni immobili step, writing infoBeniMobili.
    /// </summary>
    public void ExecuteElencoBeniMobili(int CodPratica, String idFascicolo, SiecicDbManager DbManager) {
      if (SettingsUtente.ScaricaBeniMobili == false) {
        return;
      }
      ErrorManager.SetServizioCorrente(Servizio.ElencoBeniMobili);
      var servSiecic = new SiecicServices(GetParamGeneraliSOAP(), queryCorrente);
      infoBeniMobili = servSiecic.ServElencoBeniMobili(GetParamRequestElencoBeniMobili(idFascicolo));
      if (infoBeniMobili.Count > 0) {
        AggiornaDatiLocaliBeniMobili(CodPratica, DbManager);
      }
    }
    /// <summary>
    /// Same single-call pattern, writing infoElencoSpese before AggiornaDatiLocaliElencoSpese reads
    /// it.
    /// </summary>
    public void ExecuteElencoSpese(int CodPratica, String idFascicolo, SiecicDbManager DbManager) {
      if (SettingsUtente.ScaricaSpese == false) {
        return;
      }
      ErrorManager.SetServizioCorrente(Servizio.ElencoSpese);
      var servSiecic = new SiecicServices(GetParamGeneraliSOAP(), queryCorrente);
      infoElencoSpese = servSiecic.ServElencoSpese(GetParamRequestElencoSpese(idFascicolo));
      if (infoElencoSpese.Count > 0) {
        AggiornaDatiLocaliElencoSpese(CodPratica, DbManager);
      }
    }
    /// <summary>
    /// Two-stage step: ExecuteElencoPendenze fills infoElencoPendenze, then each entry's idDoc
    /// drives one profile request whose results collect in infoProfiloPendenza.
    /// </summary>
    public void ExecutePendenze(int CodPratica, String idFascicolo, SiecicDbManager DbManager) {
      if (SettingsUtente.ScaricaPendenze == false) {
        return;
      }
      ExecuteElencoPendenze(idFascicolo);
      // Must be cleared here because ExecuteProfiloPendenza only appends; without it, a second
      // case would carry over the first case's profiles into AggiornaDatiLocaliPendenze.
      infoProfiloPendenza.Clear();
      foreach (var pendenza in infoElencoPendenze) {
        ExecuteProfiloPendenza(idFascicolo, pendenza.idDoc);
      }
      if (infoProfiloPendenza.Count > 0) {
        AggiornaDatiLocaliPendenze(CodPratica, DbManager);
      }
    }
    /// <summary>
    /// Overwrites infoElencoPendenze with the reply; ExecutePendenze iterates it immediately
    /// afterwards.
    /// </summary>
    public void ExecuteElencoPendenze(String idFascicolo) {
      ErrorManager.SetServizioCorrente(Servizio.ElencoPendenze);
      var servSiecic = new SiecicServices(GetParamGeneraliSOAP(), queryCorrente);
      infoElencoPendenze = servSiecic.ServElencoPendenze(GetParamRequestElencoPendenze(idFascicolo));
    }
    /// <summary>
    /// Switches ErrorManager to ProfiloPendenza, so during the loop in ExecutePendenze errors are
    /// tied to the profile call in progress, not the earlier list call.
    /// </summary>
    public void ExecuteProfiloPendenza(String idFascicolo, string idDoc) {
      ErrorManager.SetServizioCorrente(Servizio.ProfiloPendenza);
      var servSiecic = new SiecicServices(GetParamGeneraliSOAP(), queryCorrente);
      // AddRange because one profile request can return several entries; for example two pendenze
      // returning one and three entries leave four items in infoProfiloPendenza.
      infoProfiloPendenza.AddRange(servSiecic.ServProfiloPendenza(GetParamRequestProfiloPendenza(idFascicolo, idDoc)));
    }
    /// <summary>
    /// Two-stage step for libretti: list first, then one profile request per libretto by
    /// idLibretto, local update only when profiles exist.
    /// </summary>
    public void ExecuteLibretti(int CodPratica, String idFascicolo, SiecicDbManager DbManager)
    {
      if (SettingsUtente.ScaricaLibretti == false) {
        return;
      }
      ExecuteElencoLibretti(idFascicolo);
      // Cleared because ExecuteProfiloLibretto appends one entry per call; stale entries would
      // otherwise be written again for this CodPratica.
      infoProfiloLibretto.Clear();
      foreach (var libretto in infoElencoLibretti) {
        ExecuteProfiloLibretto(idFascicolo, libretto.idLibretto);
      }
      if (infoProfiloLibretto.Count > 0) {
        AggiornaDatiLocaliLibretti(CodPratica, DbManager);
      }
    }
    /// <summary>
    /// Overwrites infoElencoLibretti, which ExecuteLibretti loops over right after this returns.
    /// </summary>
    public void ExecuteElencoLibretti(String idFascicolo) {
      ErrorManager.SetServizioCorrente(Servizio.ElencoLibretti);
      var servSiecic = new SiecicServices(GetParamGeneraliSOAP(), queryCorrente);
      infoElencoLibretti = servSiecic.ServElencoLibretti(GetParamRequestElencoLibretti(idFascicolo));
    }
    public void ExecuteProfiloLibretto(String idFascicolo, string idLibretto) {
      ErrorManager.SetServizioCorrente(Servizio.ProfiloLibretto);
      var servSiecic = new SiecicServices(GetParamGeneraliSOAP(), queryCorrente);
      // Add, not AddRange: exactly one profile object is appended per call, so after the loop the
      // list has as many entries as infoElencoLibretti.
      infoProfiloLibretto.Add(servSiecic.ServProfiloLibretto(GetParamRequestProfiloLibretto(idFascicolo, idLibretto)));
    }
    /// <summary>
    /// Single-call step writing infoElencoStatoPassivo; the local update runs only for a non-empty
    /// reply.
    /// </summary>
    public void ExecuteElencoStatoPassivo(int CodPratica, String idFascicolo, SiecicDbManager DbManager) {
      if (SettingsUtente.ScaricaStatoPassivo == false) {
        return;
      }
      ErrorManager.SetServizioCorrente(Servizio.ElencoStatoPassivo);
      var servSiecic = new SiecicServices(GetParamGeneraliSOAP(), queryCorrente);
      infoElencoStatoPassivo = servSiecic.ServElencoStatoPassivo(GetParamRequestElencoStatoPassivo(idFascicolo));
      if (infoElencoStatoPassivo.Count > 0) {
        AggiornaDatiLocaliStatoPassivo(CodPratica, DbManager);
      }
    }
    /// <summary>
    /// Single-call step writing infoElencoInsinuazioni; the local update runs only for a non-empty
    /// reply.
    /// </summary>
    public void ExecuteElencoInsinuazioni(int CodPratica, String idFascicolo, SiecicDbManager DbManager)
    {
      if (SettingsUtente.ScaricaInsinuazioni == false) {
        return;
      }
      ErrorManager.SetServizioCorrente(Servizio.ElencoInsinuazioni);
      var servSiecic = new SiecicServices(GetParamGeneraliSOAP(), queryCorrente);
      infoElencoInsinuazioni = servSiecic.ServElencoInsinuazioni(GetParamRequestElencoInsinuazioni(idFascicolo));
      if (infoElencoInsinuazioni.Count > 0) {
        AggiornaDatiLocaliInsinuazioni(CodPratica, DbManager);
      }
    }
    /// <summary>
    /// Two-stage step for lotti, same shape as libretti: list, one profile per idLotto, update when
    /// at least one profile was added.
    /// </summary>
    public void ExecuteLotti(int CodPratica, String idFascicolo, SiecicDbManager DbManager) {
      if (SettingsUtente.ScaricaLotti == false) {
        return;
      }
      ExecuteElencoLotti(idFascicolo);
      // Cleared before the loop because ExecuteProfiloLotto appends to this list on each call.
      infoProfiloLotto.Clear();
      foreach (var lotto in infoElencoLotti) {
        ExecuteProfiloLotto(idFascicolo, lotto.idLotto);
      }
      if (infoProfiloLotto.Count > 0) {
        AggiornaDatiLocaliLotti(CodPratica, DbManager);
      }
    }
    /// <summary>
    /// Overwrites infoElencoLotti, the list ExecuteLotti iterates.
    /// </summary>
    public void ExecuteElencoLotti(String idFascicolo) {
      ErrorManager.SetServizioCorrente(Servizio.ElencoLotti);
      var servSiecic = new SiecicServices(GetParamGeneraliSOAP(), queryCorrente);
      infoElencoLotti = servSiecic.ServElencoLotti(GetParamRequestElencoLotti(idFascicolo));
    }
    public void ExecuteProfiloLotto(String idFascicolo, string idLotto) {
      ErrorManager.SetServizioCorrente(Servizio.ProfiloLotto);
      var servSiecic = new SiecicServices(GetParamGeneraliSOAP(), queryCorrente);
      // Appends one profile per lotto, so the profile count matches the number of listed lotti.
      infoProfiloLotto.Add(servSiecic.ServProfiloLotto(GetParamRequestProfiloLotto(idFascicolo, idLotto)));
    }
    //******************************************************************************
    //*********************************GET PARAM************************************
    //******************************************************************************
    #region Parametri Cassazione
    NotificheDaRitirare_params GetParamRequestNotificheDaRitirareCass() {
      // The office is identified by the certificate value of the current query's ufficio.
      NotificheDaRitirare_params request = new NotificheDaRitirare_params();
      request.idUfficio = queryCorrente.ufficio.Certificato;
      return request;
    }
    /// <summary>
    /// Case-specific Cassazione requests carry both NRG and NRGREALE, taken from the
    /// GetNRG_Cassazione and GetNRGREALE_Cassazione helpers.
    /// </summary>
    QC_EsitoRicorso_params GetParamRequestQC_EsitoRicorso() {
      QC_EsitoRicorso_params request = new QC_EsitoRicorso_params();
      request.NRG = GetNRG_Cassazione();
      request.NRGREALE = GetNRGREALE_Cassazione();
      return request;
    }
    QC_UdienzeRicorso_params GetParamRequestQC_UdienzeRicorso() {
      QC_UdienzeRicorso_params request = new QC_UdienzeRicorso_params();
      request.NRG = GetNRG_Cassazione();
      request.NRGREALE = GetNRGREALE_Cassazione();
      return request;
    }
    /// <summary>
    /// Builds the search filter from the Cassazione filter controls; each part is set only when its
    /// control is filled or checked, otherwise the field keeps its default.
    /// </summary>
    QC_Ricorsi_params GetParamRequestQC_Ricorsi() {
      QC_Ricorsi_params request = new QC_Ricorsi_params();
      if (txtCassazioneFiltroNumero.Text.Trim().Length > 0) {
        string numRuolo = txtCassazioneFiltroNumero.Text.Trim();
        // Left-pads the number with zeros to six characters; longer input is kept whole, not
        // truncated.
        while (numRuolo.Length < 6) {
          numRuolo = "0" + numRuolo;
        }
        // Year text, padded number and "00" are joined, e.g. year "2020" and number "123" give
        // "2020" + "000123" + "00" = "202000012300"; the year text is used untrimmed.
        request.NRGREALE = txtCassazioneFiltroAnno.Text + numRuolo + "00";
      }
      // Hearing date bounds are sent only when the checkbox is ticked, so the date pickers are
      // ignored otherwise.
      if (chkDataUdienza.Checked) {
        request.DATAUD_DA = dtpCassazioneFiltroDataUdienzaDal.Value;
        request.DATAUD_AL = dtpCassazioneFiltroDataUdienzaAl.Value;
      }
      if (chkDataDeposito.Checked) {
        request.DATADEP_DA = dtpCassazioneFiltroDataDepositoDal.Value;
        request.DATADEP_AL = dtpCassazioneFiltroDataDepositoAl.Value;
      }
      // Always set, even when the text box is blank, unlike the number and date filters.
      request.DETDIFEN = txtCassazioneFiltroDifensore.Text.Trim();
      return request;
    }
    #endregion
    #region Parametri RegInde
    /// <summary>
    /// Sends cognome, nome and codiceEnte as empty strings; no form input is read.
    /// </summary>
    RegIndeTypes.ricercaSoggetto_params GetParamRequestRegInde_RicercaSoggetto() {
      RegIndeTypes.ricercaSoggetto_params request = new RegIndeTypes.ricercaSoggetto_params();
      request.cognome = "";
      request.nome = "";
      request.codiceEnte = "";
      return request;
    }
    /// <summary>
    /// Only the trimmed codice fiscale from the RegInde text box is sent.
    /// </summary>
    RegIndeTypes.dettagliSoggettoPerCodice_params GetParamRequestRegInde_DettagliSoggettoPerCodice() {
      RegIndeTypes.dettagliSoggettoPerCodice_params request = new RegIndeTypes.dettagliSoggettoPerCodice_params {
        codiceFiscale = TxtRegInde_CodiceFiscale.Text.Trim()
      };
      return request;
    }
    #endregion
    #region Parametri Corte di Cassazione
    QC_ProvvedimentiImpugnati_params GetParamRequestQC_ProvvedimentiImpugnati() {
      QC_ProvvedimentiImpugnati_params request = new QC_ProvvedimentiImpugnati_params();
      request.NRG = GetNRG_Cassazione();
      request.NRGREALE = GetNRGREALE_Cassazione();
      return request;
    }
    QC_PartiRicorso_params GetParamRequestQC_PartiRicorso() {
      QC_PartiRicorso_params request = new QC_PartiRicorso_params();
      request.NRG = GetNRG_Cassazione();
      request.NRGREALE = GetNRGREALE_Cassazione();
      return request;
    }
    QC_DifensoriRicorso_params GetParamRequestQC_DifensoriRicorso() {
      QC_DifensoriRicorso_params request = new QC_DifensoriRicorso_params();
      request.NRG = GetNRG_Cassazione();
      request.NRGREALE = GetNRGREALE_Cassazione();
      return request;
    }
    QC_ElencoMemorie_params GetParamRequestQC_ElencoMemorie() {
      QC_ElencoMemorie_params request = new QC_ElencoMemorie_params();
      request.NRG = GetNRG_Cassazione();
      request.NRGREALE = GetNRGREALE_Cassazione();
      return request;
    }
    QC_Controricorso_params GetParamRequestQC_Controricorso() {
      QC_Controricorso_params request = new QC_Controricorso_params();
      request.NRG = GetNRG_Cassazione();
      request.NRGREALE = GetNRGREALE_Cassazione();
      return request;
    }
    /// <summary>
    /// Only COGNOME is filled, from GetCognome_Cassazione; no case number is sent.
    /// </summary>
    QC_Ricorsi105Giorni_params GetParamRequestQC_Ricorsi105Giorni() {
      QC_Ricorsi105Giorni_params request = new QC_Ricorsi105Giorni_params();
      request.COGNOME = GetCognome_Cassazione();
      return request;
    }
    /// <summary>
    /// Sezioni, Localita and Autorita requests are sent with no fields set by this code.
    /// </summary>
    QC_Sezioni_params GetParamRequestQC_Sezioni() {
      return new QC_Sezioni_params();
    }
    QC_Localita_params GetParamRequestQC_Localita() {
      return new QC_Localita_params();
    }
    QC_Autorita_params GetParamRequestQC_Autorita() {
      return new QC_Autorita_params();
    }
    #endregion
    #region Parametri Procura Cassazione
    QP_PartiDifensori_params GetParamRequestQP_PartiDifensori() {
      QP_PartiDifensori_params request = new QP_PartiDifensori_params();
      request.NRG = GetNRG_Cassazione();
      request.NRGREALE = GetNRGREALE_Cassazione();
      return request;
    }
    /// <summary>
    /// Same number padding and year join as the Corte di Cassazione builder, e.g. "2020" and "123"
    /// give "202000012300".
    /// </summary>
    QP_Ricorsi_params GetParamRequestQP_Ricorsi() {
      QP_Ricorsi_params request = new QP_Ricorsi_params();
      if (txtCassazioneFiltroNumero.Text.Trim().Length > 0) {
        string numRuolo = txtCassazioneFiltroNumero.Text.Trim();
        while (numRuolo.Length < 6) {
          numRuolo = "0" + numRuolo;
        }
        request.NRGREALE = txtCassazioneFiltroAnno.Text + numRuolo + "00";
      }
      if (chkDataUdienza.Checked) {
        request.DATAUD_DA = dtpCassazioneFiltroDataUdienzaDal.Value;
        request.DATAUD_AL = dtpCassazioneFiltroDataUdienzaAl.Value;
      }
      // The deposit-date checkbox and pickers here fill DATAISCR_DA and DATAISCR_AL, so the same
      // controls map to different fields than in the QC_Ricorsi request.
      if (chkDataDeposito.Checked) {
        request.DATAISCR_DA = dtpCassazioneFiltroDataDepositoDal.Value;
        request.DATAISCR_AL = dtpCassazioneFiltroDataDepositoAl.Value;
      }
      request.DETDIFEN = txtCassazioneFiltroDifensore.Text.Trim();
      return request;
    }
    QP_Sezioni_params GetParamRequestQP_Sezioni() {
      return new QP_Sezioni_params();
    }
    QP_Autorita_params GetParamRequestQP_Autorita() {
      return new QP_Autorita_params();
    }
    QP_EsitoRicorso_params GetParamRequestQP_EsitoRicorso() {
      QP_EsitoRicorso_params request = new QP_EsitoRicorso_params();
      request.NRG = GetNRG_Cassazione();
      request.NRGREALE = GetNRGREALE_Cassazione();
      return request;
    }
    QP_ProvvedimentiImpugnati_params GetParamRequestQP_ProvvedimentiImpugnati() {
      QP_ProvvedimentiImpugnati_params request = new QP_ProvvedimentiImpugnati_params();
      request.NRG = GetNRG_Cassazione();
      request.NRGREALE = GetNRGREALE_Cassazione();
      return request;
    }
    QP_Localita_params GetParamRequestQP_Localita() {
      return new QP_Localita_params();
    }
    QP_ElencoRestituzioni_params GetParamRequestQP_ElencoRestituzioni() {
      QP_ElencoRestituzioni_params request = new QP_ElencoRestituzioni_params();
      request.NRG = GetNRG_Cassazione();
      request.NRGREALE = GetNRGREALE_Cassazione();
      return request;
    }
    QP_UdienzeRicorso_params GetParamRequestQP_UdienzeRicorso() {
      QP_UdienzeRicorso_params request = new QP_UdienzeRicorso_params();
      request.NRG = GetNRG_Cassazione();
      request.NRGREALE = GetNRGREALE_Cassazione();
      return request;
    }
    #endregion
    #region Parametri SiciD
    /// <summary>
    /// The date range comes from dateParamDalAgenda and dateParamAlAgenda, which must be set before
    /// this builder is called.
    /// </summary>
    WebServicesTypes.Agenda_params GetParamRequestAgendaSicid() {
      WebServicesTypes.Agenda_params request = new WebServicesTypes.Agenda_params();
      request.idUfficio = queryCorrente.ufficio.Certificato;
      request.registro = GetCodiceRegistro();
      request.dal = dateParamDalAgenda;
      request.al = dateParamAlAgenda;
      return request;
    }
    /// <summary>
    /// Same shape as the agenda request plus GetFiltroScadenza(false); the dates come from the
    /// scadenze fields, not the agenda ones.
    /// </summary>
    WebServicesTypes.RicercaScadenze_params GetParamRequestScadenzeSicid() {
      WebServicesTypes.RicercaScadenze_params request = new WebServicesTypes.RicercaScadenze_params();
      request.idUfficio = queryCorrente.ufficio.Certificato;
      request.registro = GetCodiceRegistro();
      request.dal = dateParamDalScadenze;
      request.al = dateParamAlScadenze;
      request.filtroScadenza = GetFiltroScadenza(false);
      return request;
    }
    /// <summary>
    /// Registro, anno and numero come from the helpers; the sub-procedure is added only when one is
    /// present.
    /// </summary>
    DocumentiFascicolo_params GetParamRequestDocumentiFascicolo() {
      DocumentiFascicolo_params request = new DocumentiFascicolo_params();
      request.idUfficio = queryCorrente.ufficio.Certificato;
      request.registro = GetCodiceRegistro();
      request.anno = GetAnnoRuoloSeValido();
      request.numero = GetNumeroRuoloSeValido();
      string subprocedimento = GetSubProcedimento();
      // An empty sub-procedure leaves subpro at its default; a value such as "2" becomes 2, while
      // non-numeric text makes Convert.ToInt32 throw a FormatException.
      if (subprocedimento != "") {
        request.subpro = Convert.ToInt32(subprocedimento);
      }
      return request;
    }
    WebServicesTypes.StoricoFascicolo_params GetParamRequestStoricoFascicoloSicid() {
      WebServicesTypes.StoricoFascicolo_params request = new WebServicesTypes.StoricoFascicolo_params();
      request.idUfficio = queryCorrente.ufficio.Certificato;
      request.registro = GetCodiceRegistro();
      request.anno = GetAnnoRuoloSeValido();
      request.numero = GetNumeroRuoloSeValido();
      string subprocedimento = GetSubProcedimento();
      if (subprocedimento != "") {
        request.subpro = Convert.ToInt32(subprocedimento);
      }
      // The history end date is the moment the request is built, so each call asks up to the
      // current time.
      request.al = DateTime.Now;
      request.idDfa = GetIdDfa();
      return request;
    }
    #endregion
    #region Parametri Siecic
    /// <summary>
    /// Same fields as the SICID agenda request, built on the SIECIC type.
    /// </summary>
    SiecicTypes.RicercaAgenda_params GetParamRequestRicercaAgendaSiecic() {
      SiecicTypes.RicercaAgenda_params request = new SiecicTypes.RicercaAgenda_params();
      request.idUfficio = queryCorrente.ufficio.Certificato;
      request.registro = GetCodiceRegistro();
      request.dal = dateParamDalAgenda;
      request.al = dateParamAlAgenda;
      return request;
    }
    /// <summary>
    /// Uses the WebServicesTypes scadenze type, so it is field-for-field the same as the SICID
    /// scadenze request.
    /// </summary>
    WebServicesTypes.RicercaScadenze_params GetParamRequestScadenzeSiecic() {
      WebServicesTypes.RicercaScadenze_params request = new WebServicesTypes.RicercaScadenze_params();
      request.idUfficio = queryCorrente.ufficio.Certificato;
      request.registro = GetCodiceRegistro();
      request.dal = dateParamDalScadenze;
      request.al = dateParamAlScadenze;
      request.filtroScadenza = GetFiltroScadenza(false);
      return request;
    }
    /// <summary>
    /// Searches documents by ruolo year and number only; tipoDoc, idOggetto and testo are sent as
    /// empty strings.
    /// </summary>
    DocumentiUtente_params GetParamRequestDocumentiUtente() {
      DocumentiUtente_params request = new DocumentiUtente_params();
      request.idUfficio = queryCorrente.ufficio.Certificato;
      request.registro = GetCodiceRegistro();
      request.tipoDoc = "";
      request.idOggetto = "";
      request.testo = "";
      // The year goes through Convert.ToInt32 because annoRG is numeric here, while numeroRG takes
      // the helper's value directly.
      request.annoRG = Convert.ToInt32(GetAnnoRuoloSeValido());
      request.numeroRG = GetNumeroRuoloSeValido();
      // The deposit window runs from 1 January 1000 to 1 January 2099, so the date bounds do not
      // narrow ordinary deposit dates.
      request.depositoDal = new DateTime(1000, 1, 1);
      request.depositoAl = new DateTime(2099, 1, 1);
      return request;
    }
    /// <summary>
    /// Lists documents by fascicolo id from GetIdDfa rather than by ruolo year and number.
    /// </summary>
    ElencoDocumenti_params GetParamRequestElencoDocumenti() {
      ElencoDocumenti_params request = new ElencoDocumenti_params();
      request.idUfficio = queryCorrente.ufficio.Certificato;
      request.registro = GetCodiceRegistro();
      request.idDfa = GetIdDfa();
      return request;
    }
    #endregion
    #region Parametri WebServices
    /// <summary>
    /// Web service document requests identify the caller by the current codice fiscale and the
    /// application role from queryCorrente, plus the document id.
    /// </summary>
    EstraiMasterDetailAtto_params GetParamRequestMasterDetailAtto(DatiDocumentoDb datiDocumento) {
      EstraiMasterDetailAtto_params request = new EstraiMasterDetailAtto_params {
        idUtenteCorrente = GetCodiceFiscaleCorrente(),
        idDoc = datiDocumento.IdDocumento,
        registro = GetCodiceRegistro(),
        ruoloApplicativo = queryCorrente.ruolo
      };
      return request;
    }
    EstraiProfiloDocumento_params GetParamRequestEstraiProfiloDocumento(DatiDocumentoDb datiDocumento) {
      EstraiProfiloDocumento_params request = new EstraiProfiloDocumento_params {
        idUtenteCorrente = GetCodiceFiscaleCorrente(),
        idDoc = datiDocumento.IdDocumento,
        registro = GetCodiceRegistro(),
        ruoloApplicativo = queryCorrente.ruolo
      };
      return request;
    }
    /// <summary>
    /// Same caller identity fields, but the target is the fascicolo id passed in rather than a
    /// document.
    /// </summary>
    EstraiListaAttiFascicolo_params GetParamRequestEstraiListaAttiFascicolo(string IdFascicolo) {
      EstraiListaAttiFascicolo_params request = new EstraiListaAttiFascicolo_params {
        idUtenteCorrente = GetCodiceFiscaleCorrente(),
        idFascicolo = IdFascicolo,
        registro = GetCodiceRegistro(),
        ruoloApplicativo = queryCorrente.ruolo
      };
      return request;
    }
    #endregion
    #region Parametri DownloadDocumenti
    /// <summary>
    /// idCat takes IdDocumento when the record is a document and IdAllegato otherwise, e.g.
    /// IsDocumento false sends the attachment id.
    /// </summary>
    SicidTypes.DownloadDocumento_params GetParamRequestDownloadDocumentoSicid(DatiDocumentoDb datiDocumento) {
      SicidTypes.DownloadDocumento_params request = new SicidTypes.DownloadDocumento_params {
        idUtenteCorrente = GetCodiceFiscaleCorrente(),
        original = RichiediOriginale,
        codicePratica = datiDocumento.CodicePratica,
        nomeFileOriginale = datiDocumento.NomeFile,
        idCat = datiDocumento.IsDocumento ? datiDocumento.IdDocumento : datiDocumento.IdAllegato
      };
      return request;
    }
    /// <summary>
    /// Mirrors the SICID download request, but the id goes into idDoc and the file name into
    /// nomeFileFinale.
    /// </summary>
    SiecicTypes.DownloadDocumento_params GetParamRequestDownloadDocumentoSiecic(DatiDocumentoDb datiDocumento) {
      SiecicTypes.DownloadDocumento_params request = new SiecicTypes.DownloadDocumento_params {
        idUtenteCorrente = GetCodiceFiscaleCorrente(),
        original = RichiediOriginale,
        codicePratica = datiDocumento.CodicePratica,
        nomeFileFinale = datiDocumento.NomeFile,
        idDoc = datiDocumento.IsDocumento ? datiDocumento.IdDocumento : datiDocumento.IdAllegato
      };
      return request;
    }
    /// <summary>
    /// SIGP downloads always use IdDocumento as idrepeatto; there is no attachment branch and no
    /// caller identity.
    /// </summary>
    DownloadAtto_params GetParamRequestDownloadAttoSigp(DatiDocumentoDb datiDocumento) {
      DownloadAtto_params request = new DownloadAtto_params();
      request.idrepeatto = datiDocumento.IdDocumento;
      request.codicePratica = datiDocumento.CodicePratica;
      request.nomeFileOriginale = datiDocumento.NomeFile;
      return request;
    }
    /// <summary>
    /// The record's ruolo year and number are sent as the sentence year and number.
    /// </summary>
    CassTypes.DownloadDocumento_params GetParamRequestDownloadDocumentoCass(DatiDocumentoDb datiDocumento) {
      CassTypes.DownloadDocumento_params request = new CassTypes.DownloadDocumento_params {
        AnnoSentenza = datiDocumento.AnnoRuolo,
        NumeroSentenza = datiDocumento.NumeroRuolo,
        codicePratica = datiDocumento.CodicePratica,
        nomeFileFinale = datiDocumento.NomeFile
      };
      return request;
    }
    #endregion
    /// <summary>
    /// Looks up a fascicolo by office, registro, year and number, with no sub-procedure.
    /// </summary>
    RicercaInformazioniFascicoloPerNumero_params GetParamRequestRicercaInformazioniFascicoloPerNumero() {
      RicercaInformazioniFascicoloPerNumero_params request = new RicercaInformazioniFascicoloPerNumero_params {
        idUfficio = queryCorrente.ufficio.Certificato,
        registro = GetCodiceRegistro(),
        anno = GetAnnoRuoloSeValido(),
        numero = GetNumeroRuoloSeValido()
      };
      return request;
    }
    /// <summary>
    /// Same fields as the SICID history request: optional numeric subpro, end date set to now, and
    /// GetIdDfa.
    /// </summary>
    WebServicesTypes.StoricoFascicolo_params GetParamRequestStoricoFascicoloSiecic() {
      WebServicesTypes.StoricoFascicolo_params request = new WebServicesTypes.StoricoFascicolo_params {
        idUfficio = queryCorrente.ufficio.Certificato,
        registro = GetCodiceRegistro(),
        anno = GetAnnoRuoloSeValido(),
        numero = GetNumeroRuoloSeValido()
      };
      string subprocedimento = GetSubProcedimento();
      // Only a non-empty sub-procedure is converted; non-numeric text makes Convert.ToInt32 throw.
      if (subprocedimento != "") {
        request.subpro = Convert.ToInt32(subprocedimento);
      }
      request.al = DateTime.Now;
      request.idDfa = GetIdDfa();
      return request;
    }
    /// <summary>
    /// SIECIC list requests share one shape: idDfa set from the fascicolo id argument, plus office
    /// certificate and registro code.
    /// </summary>
    ElencoIncarichi_params GetParamRequestElencoIncarichi(String IdFascicolo) {
      ElencoIncarichi_params request = new ElencoIncarichi_params {
        idDfa = IdFascicolo,
        idUfficio = queryCorrente.ufficio.Certificato,
        registro = GetCodiceRegistro()
      };
      return request;
    }
    /// <summary>
    /// Profile requests add the item id to the list fields, here idIncarico, so each incarico is
    /// fetched separately.
    /// </summary>
    ProfiloIncarico_params GetParamRequestProfiloIncarico(String idFascicolo, string idIncarico) {
      ProfiloIncarico_params request = new ProfiloIncarico_params {
        idDfa = idFascicolo,
        idUfficio = queryCorrente.ufficio.Certificato,
        registro = GetCodiceRegistro(),
        idIncarico = idIncarico
      };
      return request;
    }
    ElencoBeniImmobili_params GetParamRequestElencoBeniImmobili(String IdFascicolo) {
      ElencoBeniImmobili_params request = new ElencoBeniImmobili_params {
        idDfa = IdFascicolo,
        idUfficio = queryCorrente.ufficio.Certificato,
        registro = GetCodiceRegistro()
      };
      return request;
    }
    ElencoBeniMobili_params GetParamRequestElencoBeniMobili(String IdFascicolo) {
      ElencoBeniMobili_params request = new ElencoBeniMobili_params {
        idDfa = IdFascicolo,
        idUfficio = queryCorrente.ufficio.Certificato,
        registro = GetCodiceRegistro()
      };
      return request;
    }
    ElencoSpese_params GetParamRequestElencoSpese(String IdFascicolo) {
      ElencoSpese_params request = new ElencoSpese_params {
        idDfa = IdFascicolo,
        idUfficio = queryCorrente.ufficio.Certificato,
        registro = GetCodiceRegistro()
      };
      return request;
    }
    ElencoPendenze_params GetParamRequestElencoPendenze(String IdFascicolo) {
      ElencoPendenze_params request = new ElencoPendenze_params {
        idDfa = IdFascicolo,
        idUfficio = queryCorrente.ufficio.Certificato,
        registro = GetCodiceRegistro()
      };
      return request;
    }
    /// <summary>
    /// Adds the pendenza's idDoc, taken from each infoElencoPendenze entry in ExecutePendenze.
    /// </summary>
    ProfiloPendenza_params GetParamRequestProfiloPendenza(String IdFascicolo, string idDoc) {
      ProfiloPendenza_params request = new ProfiloPendenza_params {
        idDfa = IdFascicolo,
        idUfficio = queryCorrente.ufficio.Certificato,
        registro = GetCodiceRegistro(),
        idDoc = idDoc
      };
      return request;
    }
    ElencoLibretti_params GetParamRequestElencoLibretti(String IdFascicolo) {
      ElencoLibretti_params request = new ElencoLibretti_params {
        idDfa = IdFascicolo,
        idUfficio = queryCorrente.ufficio.Certificato,
        registro = GetCodiceRegistro()
      };
      return request;
    }
    /// <summary>
    /// Adds idLibretto, taken from each entry of infoElencoLibretti.
    /// </summary>
    ProfiloLibretto_params GetParamRequestProfiloLibretto(String IdFascicolo, string idLibretto) {
      ProfiloLibretto_params request = new ProfiloLibretto_params {
        idDfa = IdFascicolo,
        idUfficio = queryCorrente.ufficio.Certificato,
        registro = GetCodiceRegistro(),
        idLibretto = idLibretto
      };
      return request;
    }
    ElencoStatoPassivo_params GetParamRequestElencoStatoPassivo(String IdFascicolo) {
      ElencoStatoPassivo_params request = new ElencoStatoPassivo_params {
        idDfa = IdFascicolo,
        idUfficio = queryCorrente.ufficio.Certificato,
        registro = GetCodiceRegistro()
      };
      return request;
    }
    ElencoInsinuazioni_params GetParamRequestElencoInsinuazioni(String IdFascicolo) {
      ElencoInsinuazioni_params request = new ElencoInsinuazioni_params {
        idDfa = IdFascicolo,
        idUfficio = queryCorrente.ufficio.Certificato,
        registro = GetCodiceRegistro()
      };
      return request;
    }
    /// <summary>
    /// Same list shape; ExecuteElencoLotti sends it and stores the reply in infoElencoLotti.
    /// </summary>
    ElencoLotti_params GetParamRequestElencoLotti(String IdFascicolo) {
      ElencoLotti_params request = new ElencoLotti_params {
        idDfa = IdFascicolo,
        idUfficio = queryCorrente.ufficio.Certificato,
        registro = GetCodiceRegistro()
      };
      return request;
    }
  }
}
