/*
 * Imports one Cassazione appeal, the one selected in dgvCassazioneRisultati, into the tables of
 * the practice currently loaded in _tablePratica. Each method that calls a CassServices query
 * sends the NRGText cell of the first selected grid row as NRGREALE, then writes the returned rows
 * into the phase, forum, event, deadline and hearing tables. Most writes share one pattern: select
 * by a key, save the id, ClearFields, fill the fields, then Insert when the id is 0 and Update
 * otherwise. The hearing readers also create deadlines with linked hearing rows. They chain each
 * new hearing to the one created before it and hand published rulings to
 * CassazioneDownloadDocumenti. The remaining helpers seed practice rights, build a party list, and
 * match defenders' fiscal codes against _tableAnagraficaUtente users with CodTipoUtente 3.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using OM = BrightIdeasSoftware;
using Ash = Utilities;
using System.Data;
using AgendaDatabase;
using Utilities.StoricoPw;
using static Utilities.StoricoPw.Commons;
using static AgendaDatabase.DataTypes;

namespace PolisWeb
{
    public partial class formPolisWeb : Form
    {
        #region Cassazione
        /// <summary>
        /// Passes one ruling to ExecuteDownloadDocumento. numeroProvvedimento must split on "-"
        /// into at least two non-empty parts: the first becomes AnnoRuolo, the second NumeroRuolo,
        /// and the whole string is both IdDocumento and the PDF file name. For example, "12-345"
        /// gives AnnoRuolo "12", NumeroRuolo "345" and NomeFile "12-345.pdf". A value with no dash,
        /// or one such as "12-", leaves a single part, and the method returns without opening the
        /// database.
        /// </summary>
        private void CassazioneDownloadDocumenti(String numeroProvvedimento, DateTime data, String descrizione)
        {

            // RemoveEmptyEntries drops the empty pieces, so "12--345" still gives two parts, while
            // "-345" gives only one and is skipped by the count check.
            List<String> numeroProvvedimentoSplittato = numeroProvvedimento.Split(new String[] { "-" }, StringSplitOptions.RemoveEmptyEntries).ToList();
            if (numeroProvvedimentoSplittato.Count < 2)
                return;
            VarPolisWeb.DatiDocumentoDb datiPerDownload = new VarPolisWeb.DatiDocumentoDb();
            ContatoreDocumenti contatore = new ContatoreDocumenti();
            String idAllegatoPadre = "";
            datiPerDownload.DataDeposito = data;
            // The practice code comes from the record loaded in _tablePratica, so the caller must
            // have positioned that table on the target practice first.
            datiPerDownload.CodicePratica = _tablePratica.CodPratica.Value.ToString();
            datiPerDownload.AnnoRuolo = numeroProvvedimentoSplittato[0];
            datiPerDownload.NumeroRuolo = numeroProvvedimentoSplittato[1];
            datiPerDownload.IdDocumento = numeroProvvedimento;
            datiPerDownload.IdAllegato = "";
            datiPerDownload.IsDocumento = true;
            datiPerDownload.NomeFile = numeroProvvedimento + ".pdf";
            datiPerDownload.Descrizione = descrizione;
            datiPerDownload.NomeFileOriginalePW = "";
            // The judgment is recorded through DBManager's connection, which the import keeps closed.
            DBManager.ConnectToDatabase();
            // A new ContatoreDocumenti is created on every call, so no count carries over from one
            // ruling to the next. An exception from the download propagates to the caller. In the
            // hearing readers below, that caller's catch records ErroreImportazioneUdienze and
            // rethrows.
            ExecuteDownloadDocumento(datiPerDownload, contatore, idAllegatoPadre);
            DBManager.DisconnectFromDatabase();
        }
        /// <summary>
        /// Carica i dati in Fase
        /// </summary>
        private void CassazioneCivileLeggiProvedimentiImpugnati(String numeroRuolo, String annoRuolo)
        {
            // Writes each ProvvedimentoImpugnato returned by ServQCProvvedimentiImpugnati for the
            // selected NRG into the practice's _tableFasePratica record. It stores the authority
            // and place as Foro, the number as NumeroGiudice, the ruling kind and the deposit
            // date.
            try
            {
                // Holds the id found by the lookup; the code treats 0 as "no phase yet" and
                // inserts in that case.
                long idFase = 0;
                ErrorManager.SetServizioCorrente(Servizio.CASS_CIVILE_RICERCA_PRATICA);
                CassServices service = new CassServices(GetParamGeneraliSOAP(), queryCorrente);
                CassTypes.QC_ProvvedimentiImpugnati_params ServiceParam = new CassTypes.QC_ProvvedimentiImpugnati_params();
                // The NRG is read from the first selected row of dgvCassazioneRisultati. If no row
                // is selected, SelectedRows[0] throws, and the catch below records the error state
                // before rethrowing.
                ServiceParam.NRGREALE = dgvCassazioneRisultati.SelectedRows[0].Cells["NRGText"].Value.ToString();
                List<CassTypes.ProvvedimentoImpugnato> serviceResult = service.ServQCProvvedimentiImpugnati(ServiceParam);
                foreach (CassTypes.ProvvedimentoImpugnato row in serviceResult)
                {

                    // The existing phase is looked up by practice code alone; nothing from the
                    // service row enters the lookup.
                    _tableFasePratica.SelectByCodicePratica(_tableFasePratica.IdFase.Field, _tablePratica.CodPratica.Value);
                    idFase = _tableFasePratica.IdFase.Value;
                    // ClearFields runs only after the id has been saved, so the values of the
                    // found row are dropped and every field written below comes from the service
                    // row.
                    _tableFasePratica.ClearFields();
                    _tableFasePratica.CodPratica.Value = _tablePratica.CodPratica.Value;
                    // Joins authority and place, so Autorita "Tribunale" with Localita "Milano" is
                    // stored as "Tribunale di Milano".
                    _tableFasePratica.Foro.Value = row.Autorita + " di " + row.Localita;
                    _tableFasePratica.Giudice.Value = "";
                    _tableFasePratica.NumeroRuolo.Value = "";
                    _tableFasePratica.NumeroGiudice.Value = row.Numero;
                    // Matching uses the upper-cased Tipo, so "Sentenza n." and "SENTENZA" both
                    // give "Sentenza". If both words appear, SENTENZA wins. A Tipo containing
                    // neither word leaves Provvedimento at its cleared value.
                    if (row.Tipo.ToUpper().Contains("SENTENZA"))
                    {
                        _tableFasePratica.Provvedimento.Value = "Sentenza";
                    }
                    else if (row.Tipo.ToUpper().Contains("ORDINANZA"))
                    {
                        _tableFasePratica.Provvedimento.Value = "Ordinanza";
                    }
                    _tableFasePratica.DataDeposito.Value = Ash.Utilita.GetDate(row.Data);
                    // Uses the id saved before ClearFields: 0 means Insert; otherwise the found
                    // phase is overwritten with Update.
                    if (idFase == 0)
                    {
                        _tableFasePratica.Insert();
                    }
                    else
                    {
                        _tableFasePratica.Update(idFase);
                    }
                }
            }
            catch (Exception)
            {
                // Records on _cassazione which import step failed, then rethrows so the caller
                // still receives the original exception.
                _cassazione.Stato = Cassazione.StatoCassazione.ErroreImportazioneProvvedimentiImpugnati;
                throw;
            }
            
        }

        /// <summary>
        /// Penal counterpart of the civil reader above, with the same phase write and the same
        /// Sentenza/Ordinanza mapping. It registers CASS_PENALE_PROVVEDIMENTI_IMPUGNATI with
        /// ErrorManager and queries ServQPProvvedimentiImpugnati, whose rows are
        /// QP_ProvvedimentoImpugnato.
        /// </summary>
        private void CassazionePenaleLeggiProvedimentiImpugnati(String numeroRuolo, String annoRuolo)
        {
            long idFase = 0;
            try
            {
                ErrorManager.SetServizioCorrente(Servizio.CASS_PENALE_PROVVEDIMENTI_IMPUGNATI);
                CassServices service = new CassServices(GetParamGeneraliSOAP(), queryCorrente);
                CassTypes.QP_ProvvedimentiImpugnati_params ServiceParam = new CassTypes.QP_ProvvedimentiImpugnati_params();
                // Like every service reader here, it needs a selected row in
                // dgvCassazioneRisultati; otherwise SelectedRows[0] throws inside the try.
                ServiceParam.NRGREALE = dgvCassazioneRisultati.SelectedRows[0].Cells["NRGText"].Value.ToString();
                List<CassTypes.QP_ProvvedimentoImpugnato> serviceResult = service.ServQPProvvedimentiImpugnati(ServiceParam);
                foreach (CassTypes.QP_ProvvedimentoImpugnato row in serviceResult)
                {

                    // As in the civil reader, the lookup key is the practice code only, and the id
                    // is read before ClearFields wipes it.
                    _tableFasePratica.SelectByCodicePratica(_tableFasePratica.IdFase.Field, _tablePratica.CodPratica.Value);
                    idFase = _tableFasePratica.IdFase.Value;
                    _tableFasePratica.ClearFields();
                    _tableFasePratica.CodPratica.Value = _tablePratica.CodPratica.Value;
                    _tableFasePratica.Foro.Value = row.Autorita + " di " + row.Localita;
                    _tableFasePratica.Giudice.Value = "";
                    _tableFasePratica.NumeroRuolo.Value = "";
                    _tableFasePratica.NumeroGiudice.Value = row.Numero;
                    if (row.Tipo.ToUpper().Contains("SENTENZA"))
                    {
                        _tableFasePratica.Provvedimento.Value = "Sentenza";
                    }
                    else if (row.Tipo.ToUpper().Contains("ORDINANZA"))
                    {
                        _tableFasePratica.Provvedimento.Value = "Ordinanza";
                    }
                    _tableFasePratica.DataDeposito.Value = Ash.Utilita.GetDate(row.Data);
                    if (idFase == 0)
                    {
                        _tableFasePratica.Insert();
                    }
                    else
                    {
                        _tableFasePratica.Update(idFase);
                    }
                }
            }
            catch (Exception)
            {
                // Sets the same error state as the civil reader, so the state alone does not tell
                // which of the two failed.
                _cassazione.Stato = Cassazione.StatoCassazione.ErroreImportazioneProvvedimentiImpugnati;
                throw;
            }
            
        }

        /// <summary>
        /// Creates or refreshes the forum row of the current practice for the Corte suprema di
        /// Cassazione. It stores the given section, the role as numero/anno, the Cassazione office
        /// code and the practice subject. The id saved before ClearFields decides between Insert
        /// and Update.
        /// </summary>
        private void CassazioneNuovaPraticaInserisciForo(String numeroRuolo, String annoRuolo, String sezione)
        {
            try
            {
                _tableForoPratica.SelectByCodicePratica(_tableForoPratica.IdForo.Field, _tablePratica.CodPratica.Value);
                long idFori = _tableForoPratica.IdForo.Value;
                _tableForoPratica.ClearFields();
                _tableForoPratica.CodPratica.Value = _tablePratica.CodPratica.Value;
                _tableForoPratica.Foro.Value = "Corte suprema di Cassazione";
                _tableForoPratica.Giudice.Value = "";
                _tableForoPratica.Sezione.Value = sezione;
                // Puts the number before the year, so numeroRuolo "345" with annoRuolo "12" is
                // stored as "345/12".
                _tableForoPratica.NumeroRuolo.Value = numeroRuolo + "/" + annoRuolo;
                _tableForoPratica.Attivo.Value = true;
                _tableForoPratica.Trovato.Value = true;
                // CodForo comes from _cassazione.CodiceUfficioCassazione, and DescMateria copies
                // the practice's Oggetto, so both must be set before this call.
                _tableForoPratica.CodForo.Value = _cassazione.CodiceUfficioCassazione;
                _tableForoPratica.DescMateria.Value = _tablePratica.Oggetto.Value;
                if (idFori == 0)
                {
                    _tableForoPratica.Insert();
                }
                else
                {
                    _tableForoPratica.Update(idFori);
                    // ClearFields emptied IdForo, so on the update path the found id is written
                    // back into the field for any code that reads IdForo afterwards.
                    _tableForoPratica.IdForo.Value = idFori;
                }
            }
            catch (Exception)
            {
                // Sets ErroreInserimentoForo and rethrows, so a failed forum write stops the
                // caller just as a failed import does.
                _cassazione.Stato = Cassazione.StatoCassazione.ErroreInserimentoForo;
                throw;
            }
        }

        /// <summary>
        /// Stores each memorial returned by ServQCElencoMemorie as a MEMORIA event. Each is looked
        /// up by practice, deposit date and the type MEMORIA. A found id leads to Update instead of
        /// Insert.
        /// </summary>
        private void CassazioneCivileLeggiMemorie()
        {
            try
            {
                ErrorManager.SetServizioCorrente(Servizio.CASS_CIVILE_ELENCO_MEMORIE);
                CassServices service = new CassServices(GetParamGeneraliSOAP(), queryCorrente);
                CassTypes.QC_ElencoMemorie_params ServiceParam = new CassTypes.QC_ElencoMemorie_params();
                ServiceParam.NRGREALE = dgvCassazioneRisultati.SelectedRows[0].Cells["NRGText"].Value.ToString();
                List<CassTypes.MemorieRicorso> serviceResult = service.ServQCElencoMemorie(ServiceParam);
                foreach (CassTypes.MemorieRicorso row in serviceResult)
                {

                    _tableEventi.Select(_tableEventi.IDEvento.Field, _tablePratica.CodPratica.Value, Ash.Utilita.GetDate(row.dataDeposito), "MEMORIA");
                    long idEventi = _tableEventi.IDEvento.Value;
                    // Clearing after reading the id means nothing from the stored event survives;
                    // every column is rewritten from the service row.
                    _tableEventi.ClearFields();
                    _tableEventi.CodPratica.Value = _tablePratica.CodPratica.Value;
                    _tableEventi.SubProcedimento.Value = "";
                    _tableEventi.Tipo.Value = "MEMORIA";
                    _tableEventi.Descrizione.Value = row.Note;
                    _tableEventi.Data.Value = Ash.Utilita.GetDate(row.dataDeposito);
                    // DataRegistrazione gets the same placeholder DateTime that the hearing
                    // readers use as their "unset" marker.
                    _tableEventi.DataRegistrazione.Value = new DateTime(1900, 1, 1);
                    _tableEventi.IDDocumento.Value = "";
                    _tableEventi.AttorePrincipale.Value = "";
                    _tableEventi.ConvenutoPrincipale.Value = "";
                    // DataOraInsertDbPW is set to now on both paths, so an update replaces the
                    // earlier import time.
                    _tableEventi.DataOraInsertDbPW.Value = DateTime.Now;
                    _tableEventi.Note.Value = "";
                    if (idEventi == 0)
                    {
                        _tableEventi.Insert();
                    }
                    else
                    {
                        _tableEventi.Update(idEventi);
                    }
                }
            }
            catch (Exception)
            {
                // Sets ErroreImportazioneMemorie and rethrows the original exception.
                _cassazione.Stato = Cassazione.StatoCassazione.ErroreImportazioneMemorie;
                throw;
            }
        }
        /// <summary>
        /// Stores each counter-appeal returned by ServQCControricorso as a DEPOSITO event on its
        /// deposit date. When a notification date is present, it also stores a NOTIFICA event on
        /// that date.
        /// </summary>
        private void CassazioneCivileLeggiControricorsi()
        {
            try
            {
                ErrorManager.SetServizioCorrente(Servizio.CASS_CIVILE_CONTRORICORSO);
                CassServices service = new CassServices(GetParamGeneraliSOAP(), queryCorrente);
                CassTypes.QC_Controricorso_params ServiceParam = new CassTypes.QC_Controricorso_params();
                ServiceParam.NRGREALE =  dgvCassazioneRisultati.SelectedRows[0].Cells["NRGText"].Value.ToString();
                List<CassTypes.Controricorso> serviceResult = service.ServQCControricorso(ServiceParam);
                foreach (CassTypes.Controricorso row in serviceResult)
                {
                    // Loads Descrizione together with IDEvento, because the stored description is
                    // passed into GetDescrizioneControricorso below.
                    _tableEventi.Select(_tableEventi.IDEvento.Field + "," + _tableEventi.Descrizione.Field, _tablePratica.CodPratica.Value, Ash.Utilita.GetDate(row.dataDeposito), "DEPOSITO");
                    long idEventi = _tableEventi.IDEvento.Value;
                    // There is no ClearFields here, unlike the other readers, because clearing
                    // would discard the loaded Descrizione before it is combined. Every other
                    // column is written explicitly.
                    _tableEventi.CodPratica.Value = _tablePratica.CodPratica.Value;
                    _tableEventi.SubProcedimento.Value = "";
                    _tableEventi.Tipo.Value = "DEPOSITO";
                    // The new description is built from the event kind, the stored description,
                    // the defender, the party and the upper-cased tipoAtto.
                    _tableEventi.Descrizione.Value = _cassazione.GetDescrizioneControricorso("DEPOSITO", _tableEventi.Descrizione.Value, row.Difensore, row.Parte, row.tipoAtto.ToUpper());
                    _tableEventi.Data.Value = Ash.Utilita.GetDate(row.dataDeposito);
                    _tableEventi.DataRegistrazione.Value = new DateTime(1900, 1, 1);
                    _tableEventi.IDDocumento.Value = "";
                    _tableEventi.AttorePrincipale.Value = "";
                    _tableEventi.ConvenutoPrincipale.Value = "";
                    _tableEventi.DataOraInsertDbPW.Value = DateTime.Now;
                    _tableEventi.Note.Value = "";
                    if (idEventi == 0)
                    {
                        _tableEventi.Insert();
                    }
                    else
                    {
                        _tableEventi.Update(idEventi);
                    }
                    // A blank or whitespace-only dataNotifica skips the NOTIFICA event. Otherwise
                    // the same lookup and write are repeated with the notification date and type.
                    if (row.dataNotifica.Trim().Length > 0)
                    {
                        _tableEventi.Select(_tableEventi.IDEvento.Field + "," + _tableEventi.Descrizione.Field, _tablePratica.CodPratica.Value, Ash.Utilita.GetDate(row.dataNotifica), "NOTIFICA");
                        // idEventi is reused and now holds the NOTIFICA lookup result, not the
                        // DEPOSITO id.
                        idEventi = _tableEventi.IDEvento.Value;
                        _tableEventi.CodPratica.Value = _tablePratica.CodPratica.Value;
                        _tableEventi.SubProcedimento.Value = "";
                        _tableEventi.Tipo.Value = "NOTIFICA";
                        _tableEventi.Descrizione.Value = _cassazione.GetDescrizioneControricorso("NOTIFICA", _tableEventi.Descrizione.Value, row.Difensore, row.Parte, row.tipoAtto.ToUpper());
                        _tableEventi.Data.Value = Ash.Utilita.GetDate(row.dataNotifica);
                        _tableEventi.DataRegistrazione.Value = new DateTime(1900, 1, 1);
                        _tableEventi.IDDocumento.Value = "";
                        _tableEventi.AttorePrincipale.Value = "";
                        _tableEventi.ConvenutoPrincipale.Value = "";
                        _tableEventi.DataOraInsertDbPW.Value = DateTime.Now;
                        _tableEventi.Note.Value = "";
                        if (idEventi == 0)
                        {
                            _tableEventi.Insert();
                        }
                        else
                        {
                            _tableEventi.Update(idEventi);
                        }
                    }
                }
            }
            catch (Exception)
            {
                // Sets ErroreImportazioneControricorsi and rethrows.
                _cassazione.Stato = Cassazione.StatoCassazione.ErroreImportazioneControricorsi;
                throw;
            }
        }

        /// <summary>
        /// Imports the hearings of the selected civil appeal. For each row it writes a hearing
        /// event. If the row has a linked ruling, it also writes a ruling event and downloads the
        /// ruling's PDF. If no deadline exists on that date, it adds a _tableScadenza deadline with
        /// a linked _tableUdienza hearing. When idForo is positive, the forum row receives the last
        /// section and Relatore found.
        /// </summary>
        private void CassazioneCivileLeggiUdienze(long idForo=0)
        {
            // Section and relatore of the last row that carried a section; they are written to the
            // forum row after the loop.
            string sezioneCassazione = "";
            string giudiceSezioneCassazione = "";
            // Event ids are only meaningful within one iteration; each lookup overwrites this.
            long lastIdEventi = 0;
            // Date of the hearing created most recently in this run. The placeholder DateTime
            // means none has been created yet.
            DateTime dataPec = new DateTime(1900, 1, 1);
            // Carries the id of a hearing created in the previous iteration into the next one, so
            // that hearing can receive the next row's date. 0 means there is nothing to link.
            long lastIdUdienza = 0;
            try
            {
                ErrorManager.SetServizioCorrente(Servizio.CASS_CIVILE_RICERCA_PRATICA);
                CassServices service = new CassServices(GetParamGeneraliSOAP(), queryCorrente);
                CassTypes.QC_UdienzeRicorso_params ServiceParam = new CassTypes.QC_UdienzeRicorso_params();
                ServiceParam.NRGREALE = dgvCassazioneRisultati.SelectedRows[0].Cells["NRGText"].Value.ToString();
                List<CassTypes.UdienzeRicorso> serviceResult = service.ServQCUdienzeRicorso(ServiceParam);
                foreach (CassTypes.UdienzeRicorso row in serviceResult)
                {
                    // The hearing event key is practice, hearing date and row.Tipo.
                    _tableEventi.Select(_tableEventi.IDEvento.Field, _tablePratica.CodPratica.Value, Ash.Utilita.GetDate(row.Data), row.Tipo);
                    lastIdEventi = _tableEventi.IDEvento.Value;
                    _tableEventi.ClearFields();
                    _tableEventi.CodPratica.Value = _tablePratica.CodPratica.Value;
                    _tableEventi.Tipo.Value = row.Tipo;
                    // The hearing event's description is the appeal status reported with that
                    // hearing.
                    _tableEventi.Descrizione.Value = row.statoRicorso;
                    _tableEventi.Data.Value = Ash.Utilita.GetDate(row.Data);
                    _tableEventi.AttorePrincipale.Value = "";
                    _tableEventi.ConvenutoPrincipale.Value = "";
                    _tableEventi.DataOraInsertDbPW.Value = DateTime.Now;
                    if (lastIdEventi == 0)
                    {
                        _tableEventi.Insert();
                    }
                    else
                    {
                        _tableEventi.Update(lastIdEventi);
                    }
                    // Only rows with a non-blank tipoProvvedimento produce a ruling event and a
                    // download.
                    if (row.tipoProvvedimento.Trim().Length > 0)
                    {
                        string descrizioneEvento = "";
                        // A publication date makes the event type "DEPOSITO PROVVEDIMENTO";
                        // otherwise the hearing Tipo is reused. Either way the event is dated from
                        // dataPubblicazione.
                        if (row.dataPubblicazione.Trim().Length > 0)
                        {
                            descrizioneEvento = "DEPOSITO PROVVEDIMENTO";
                        }
                        else
                        {
                            descrizioneEvento = row.Tipo;
                        }
                        // This lookup adds the description "tipoProvvedimento: RaccoltaGenerale"
                        // as a further argument, for example "Sentenza: 12-345". Rulings with the
                        // same date and type therefore differ by that text.
                        _tableEventi.Select(_tableEventi.IDEvento.Field, _tablePratica.CodPratica.Value, Ash.Utilita.GetDate(row.dataPubblicazione), descrizioneEvento, row.tipoProvvedimento + ": " + row.RaccoltaGenerale);
                        lastIdEventi = _tableEventi.IDEvento.Value;
                        _tableEventi.ClearFields();
                        _tableEventi.CodPratica.Value = _tablePratica.CodPratica.Value;
                        _tableEventi.Tipo.Value = descrizioneEvento;
                        _tableEventi.Descrizione.Value = row.tipoProvvedimento + ": " + row.RaccoltaGenerale;
                        _tableEventi.Data.Value = Ash.Utilita.GetDate(row.dataPubblicazione);
                        _tableEventi.AttorePrincipale.Value = "";
                        _tableEventi.ConvenutoPrincipale.Value = "";
                        _tableEventi.DataOraInsertDbPW.Value = DateTime.Now;
                        // Note keeps the ruling text, and IDDocumento keeps RaccoltaGenerale, the
                        // same id that is passed to the download.
                        _tableEventi.Note.Value = row.testo;
                        _tableEventi.IDDocumento.Value = row.RaccoltaGenerale;
                        if (lastIdEventi == 0)
                        {
                            _tableEventi.Insert();
                        }
                        else
                        {
                            _tableEventi.Update(lastIdEventi);
                        }
                        // Uses RaccoltaGenerale as the "-"-separated document id, and the event
                        // Tipo still loaded in _tableEventi as the description. A RaccoltaGenerale
                        // without a dash makes CassazioneDownloadDocumenti return without
                        // downloading.
                        CassazioneDownloadDocumenti(row.RaccoltaGenerale, Ash.Utilita.GetDate(row.dataPubblicazione), _tableEventi.Tipo.Value);
                    }
                    // If the previous row created a hearing, that hearing's DataSuccessiva becomes
                    // this row's date. _tableUdienza is not cleared first, so its other fields
                    // still hold the values from that insert.
                    if (lastIdUdienza != 0)
                    {
                        _tableUdienza.DataSuccessiva.Value = Ash.Utilita.GetDate(row.Data);
                        _tableUdienza.Update(lastIdUdienza);
                    }
                    // Resets the link so a row whose deadline already exists passes nothing on;
                    // only a hearing created just below sets it again.
                    lastIdUdienza = 0;
                    // Looks up a deadline by practice, owner (CodTitolare) and hearing date. Any
                    // match skips both the deadline and the hearing for this row.
                    _tableScadenza.Select(_tableScadenza.IDScadenza.Field, _tablePratica.CodPratica.Value, _tablePratica.CodTitolare.Value, Ash.Utilita.GetDate(row.Data));
                    if (_tableScadenza.RowCount == 0)
                    {
                        _tableScadenza.ClearFields();
                        _tableScadenza.CodPratica.Value = _tablePratica.CodPratica.Value;
                        _tableScadenza.CodUtente.Value = _tablePratica.CodTitolare.Value;
                        _tableScadenza.DescrizioneScadenza.Value = row.Tipo;
                        _tableScadenza.DataScadenza.Value = Ash.Utilita.GetDate(row.Data);
                        // OraScadenza is the hearing day at 09:00. It is rebuilt from Year, Month
                        // and Day of the parsed date, so any time of day in row.Data is dropped.
                        _tableScadenza.OraScadenza.Value = new DateTime(Ash.Utilita.GetDate(row.Data).Year, Ash.Utilita.GetDate(row.Data).Month, Ash.Utilita.GetDate(row.Data).Day, 9, 0, 0);
                        _tableScadenza.Allarme.Value = 1;
                        _tableScadenza.GiorniPrimaAllarme.Value = 20;
                        _tableScadenza.Priorita.Value = 2;
                        _tableScadenza.CodTipoScadenza.Value = 3;
                        _tableScadenza.UfficioCompetente.Value = "";
                        _tableScadenza.NoteScadenza.Value = "Importata dal Polisweb";
                        _tableScadenza.Stato.Value = 2;
                        _tableScadenza.DataOraInsertDbPW.Value = DateTime.Now;
                        _tableScadenza.DataOraScadenzaPW.Value = DateTime.Now;
                        // GiudicePW takes the relatore, and RegistroImportPW is "KC". The penal
                        // reader writes an empty judge and "KP" instead.
                        _tableScadenza.GiudicePW.Value = row.Relatore;
                        _tableScadenza.SettoreImportPW.Value = "1";
                        _tableScadenza.RegistroImportPW.Value="KC";
                        _tableScadenza.UltimaAzionePW.Value = 1;
                        // Durata keeps a one-hour length in the time part of the placeholder date.
                        _tableScadenza.Durata.Value = new DateTime(1900, 1, 1, 1, 0, 0);
                        _tableScadenza.Insert();
                        _tableUdienza.ClearFields();
                        // Links the hearing to the deadline just inserted through the IDScadenza
                        // read back from _tableScadenza.
                        _tableUdienza.IDScadenza.Value = _tableScadenza.IDScadenza.Value;
                        _tableUdienza.Note.Value = "Importata da Polisweb";
                        _tableUdienza.IdForoPratica.Value = idForo;
                        _tableUdienza.Autorita.Value = "Corte suprema di Cassazione";
                        // DataProvenienza is set only when an earlier hearing was created in this
                        // run, and then holds that hearing's date. Example: rows for days A and B,
                        // with no deadlines. Row A creates H1, sets dataPec to A and sets
                        // lastIdUdienza to H1. Row B sets H1's DataSuccessiva to B and creates H2
                        // with DataProvenienza A.
                        if (dataPec != new DateTime(1900, 1, 1))
                        {
                            _tableUdienza.DataProvenienza.Value = dataPec;
                        }
                        // dataPec moves only when a hearing is created, so a skipped row does not
                        // change the back-link of the next new hearing.
                        dataPec = Ash.Utilita.GetDate(row.Data);
                        _tableUdienza.Insert();
                        // Saved so the next iteration can write its date into this hearing's
                        // DataSuccessiva.
                        lastIdUdienza = _tableUdienza.IDUdienza.Value;
                    }
                    // A later row with a non-blank Sezione overrides earlier ones, and its
                    // Relatore is taken with it.
                    if (row.Sezione.Trim().Length > 0)
                    {
                        giudiceSezioneCassazione = row.Relatore;
                        sezioneCassazione = row.Sezione.ToString();
                    }
                }
                // The forum row changes only when idForo is positive and a section was found.
                // ClearFields runs first, so only Giudice and Sezione are filled before
                // Update(idForo).
                if (idForo>0 && sezioneCassazione.Trim().Length > 0)
                {
                    _tableForoPratica.ClearFields();
                    _tableForoPratica.Giudice.Value = giudiceSezioneCassazione;
                    _tableForoPratica.Sezione.Value = sezioneCassazione;
                    _tableForoPratica.Update(idForo);
                }
            }
            catch (Exception)
            {
                // Sets ErroreImportazioneUdienze and rethrows; this includes failures raised from
                // CassazioneDownloadDocumenti.
                _cassazione.Stato = Cassazione.StatoCassazione.ErroreImportazioneUdienze;
                throw;
            }
        }

        /// <summary>
        /// Penal version of the hearing import, using ServQPUdienzeRicorso. It runs the same event,
        /// ruling, deadline, hearing and chaining steps. It keeps no relatore, writes an empty
        /// GiudicePW with RegistroImportPW "KP", and updates only Sezione on the forum row.
        /// </summary>
        private void CassazionePenaleLeggiUdienze(long idForo = 0)
        {
            string sezioneCassazione = "";
            long lastIdEventi = 0;
            DateTime dataPec = new DateTime(1900, 1, 1);
            long lastIdUdienza = 0;
            try
            {
                ErrorManager.SetServizioCorrente(Servizio.CASS_PENALE_UDIENZE_RICORSO);
                CassServices service = new CassServices(GetParamGeneraliSOAP(), queryCorrente);
                CassTypes.QP_UdienzeRicorso_params ServiceParam = new CassTypes.QP_UdienzeRicorso_params();
                ServiceParam.NRGREALE = dgvCassazioneRisultati.SelectedRows[0].Cells["NRGText"].Value.ToString(); 
                List<CassTypes.QP_UdienzeRicorso> serviceResult = service.ServQPUdienzeRicorso(ServiceParam);
                foreach (CassTypes.QP_UdienzeRicorso row in serviceResult)
                {
                    // Same hearing event key as the civil reader: practice, date and row.Tipo.
                    _tableEventi.Select(_tableEventi.IDEvento.Field, _tablePratica.CodPratica.Value, Ash.Utilita.GetDate(row.Data),row.Tipo);
                    lastIdEventi = _tableEventi.IDEvento.Value;
                    _tableEventi.ClearFields();
                    _tableEventi.CodPratica.Value = _tablePratica.CodPratica.Value;
                    _tableEventi.Tipo.Value = row.Tipo;
                    _tableEventi.Descrizione.Value = row.statoRicorso;
                    _tableEventi.Data.Value = Ash.Utilita.GetDate(row.Data);
                    _tableEventi.AttorePrincipale.Value = "";
                    _tableEventi.ConvenutoPrincipale.Value = "";
                    _tableEventi.DataOraInsertDbPW.Value = DateTime.Now;
                    if (lastIdEventi == 0)
                    {
                        _tableEventi.Insert();
                    }
                    else
                    {
                        _tableEventi.Update(lastIdEventi);
                    }
                    // Only rows with a non-blank tipoProvvedimento add a ruling event and a
                    // download.
                    if (row.tipoProvvedimento.Trim().Length>0)
                    {
                        string descrizioneEvento = "";
                        if (row.dataPubblicazione.Trim().Length > 0)
                        {
                            descrizioneEvento= "DEPOSITO PROVVEDIMENTO";
                        }
                        else
                        {
                            descrizioneEvento = row.Tipo;
                        }
                        // As in the civil reader, the ruling description is passed as a further
                        // lookup argument.
                        _tableEventi.Select(_tableEventi.IDEvento.Field, _tablePratica.CodPratica.Value, Ash.Utilita.GetDate(row.dataPubblicazione), descrizioneEvento, row.tipoProvvedimento + ": " + row.RaccoltaGenerale);
                        lastIdEventi = _tableEventi.IDEvento.Value;
                        _tableEventi.ClearFields();
                        _tableEventi.CodPratica.Value = _tablePratica.CodPratica.Value;
                        _tableEventi.Tipo.Value = descrizioneEvento;
                        _tableEventi.Descrizione.Value = row.tipoProvvedimento + ": " + row.RaccoltaGenerale;
                        _tableEventi.Data.Value = Ash.Utilita.GetDate(row.dataPubblicazione);
                        _tableEventi.AttorePrincipale.Value = "";
                        _tableEventi.ConvenutoPrincipale.Value = "";
                        _tableEventi.DataOraInsertDbPW.Value = DateTime.Now;
                        _tableEventi.Note.Value = row.testo;
                        _tableEventi.IDDocumento.Value = row.RaccoltaGenerale;
                        if (lastIdEventi == 0)
                        {
                            _tableEventi.Insert();
                        }
                        else
                        {
                            _tableEventi.Update(lastIdEventi);
                        }
                        
                        // The download uses RaccoltaGenerale as the "-"-separated id, and an
                        // exception here lands in this method's catch.
                        CassazioneDownloadDocumenti(row.RaccoltaGenerale, Ash.Utilita.GetDate(row.dataPubblicazione), _tableEventi.Tipo.Value);
                    }
                    // Same chaining as the civil reader: a hearing created in the previous
                    // iteration receives this row's date as DataSuccessiva.
                    if (lastIdUdienza != 0)
                    {
                        _tableUdienza.DataSuccessiva.Value = Ash.Utilita.GetDate(row.Data);
                        _tableUdienza.Update(lastIdUdienza);
                    }
                    lastIdUdienza = 0;
                    // Any deadline already present for practice, owner and date skips both the
                    // deadline and the hearing.
                    _tableScadenza.Select(_tableScadenza.IDScadenza.Field, _tablePratica.CodPratica.Value, _tablePratica.CodTitolare.Value, Ash.Utilita.GetDate(row.Data));
                    if (_tableScadenza.RowCount == 0)
                    {
                        _tableScadenza.ClearFields();
                        _tableScadenza.CodPratica.Value = _tablePratica.CodPratica.Value;
                        _tableScadenza.CodUtente.Value = _tablePratica.CodTitolare.Value;
                        _tableScadenza.DescrizioneScadenza.Value = row.Tipo;
                        _tableScadenza.DataScadenza.Value = Ash.Utilita.GetDate(row.Data);
                        _tableScadenza.OraScadenza.Value = new DateTime(Ash.Utilita.GetDate(row.Data).Year, Ash.Utilita.GetDate(row.Data).Month, Ash.Utilita.GetDate(row.Data).Day, 9, 0, 0);
                        _tableScadenza.Allarme.Value = 1;
                        _tableScadenza.GiorniPrimaAllarme.Value = 20;
                        _tableScadenza.Priorita.Value = 2;
                        _tableScadenza.CodTipoScadenza.Value = 3;
                        _tableScadenza.UfficioCompetente.Value = "";
                        _tableScadenza.NoteScadenza.Value = "Importata dal Polisweb";
                        _tableScadenza.Stato.Value = 2;
                        _tableScadenza.DataOraInsertDbPW.Value = DateTime.Now;
                        _tableScadenza.DataOraScadenzaPW.Value = DateTime.Now;
                        // Unlike the civil reader, GiudicePW stays empty and the register is "KP".
                        _tableScadenza.GiudicePW.Value = "";
                        _tableScadenza.SettoreImportPW.Value = "1";
                        _tableScadenza.RegistroImportPW.Value = "KP";
                        _tableScadenza.UltimaAzionePW.Value = 1;
                        _tableScadenza.Durata.Value = new DateTime(1900, 1, 1, 1, 0, 0);
                        _tableScadenza.Insert();
                        _tableUdienza.ClearFields();
                        _tableUdienza.IDScadenza.Value = _tableScadenza.IDScadenza.Value;
                        _tableUdienza.Note.Value = "Importata da Polisweb";
                        _tableUdienza.IdForoPratica.Value = idForo;
                        _tableUdienza.Autorita.Value = "Corte suprema di Cassazione";
                        // The back-link to the previously created hearing follows the same rule as
                        // in the civil reader.
                        if (dataPec != new DateTime(1900, 1, 1))
                        {
                            _tableUdienza.DataProvenienza.Value = dataPec;
                        }
                        dataPec = Ash.Utilita.GetDate(row.Data);
                        _tableUdienza.Insert();
                        lastIdUdienza = _tableUdienza.IDUdienza.Value;
                    }
                    // The last non-blank Sezione wins.
                    if (row.Sezione.Trim().Length > 0)
                    {
                        sezioneCassazione = row.Sezione.ToString();
                    }
                }
                // After ClearFields only Sezione is set, so Giudice is left out of the forum
                // update.
                if (idForo > 0 && sezioneCassazione.Trim().Length > 0)
                {
                    _tableForoPratica.ClearFields();
                    _tableForoPratica.Sezione.Value = sezioneCassazione;
                    _tableForoPratica.Update(idForo);
                }
            }
            catch (Exception)
            {
                // Same error state as the civil hearing import.
                _cassazione.Stato = Cassazione.StatoCassazione.ErroreImportazioneUdienze;
                throw;
            }
        }

        /// <summary>
        /// Gives every user returned by SelectAvvocatiStudio a visibility row on the current
        /// practice, and does so only once. If any _tablePraticaDiritti row already exists for the
        /// practice, the method returns, so users added later get no row when the import runs
        /// again.
        /// </summary>
        private void CassazioneAggiornaDirittiPratica()
        {
            try
            {
                _tablePraticaDiritti.Select(_tablePraticaDiritti.CodPratica.Field, _tablePratica.CodPratica.Value);
                if (_tablePraticaDiritti.RowCount > 0)
                {
                    return;
                }
                // Selects only CodUtente, which is all the insert loop needs.
                _tableAnagraficaUtente.SelectAvvocatiStudio(_tableAnagraficaUtente.CodUtente.Field);
                // Cursor loop that stops at EOF(); with no users, nothing is inserted.
                while (!_tableAnagraficaUtente.EOF())
                {
                    _tablePraticaDiritti.ClearFields();
                    _tablePraticaDiritti.CodPratica.Value = _tablePratica.CodPratica.Value;
                    _tablePraticaDiritti.CodUtente.Value = _tableAnagraficaUtente.CodUtente.Value;
                    _tablePraticaDiritti.Visualizzazione.Value = true;
                    _tablePraticaDiritti.Insert();
                    // Advances the cursor; without this increment EOF() would never become true.
                    _tableAnagraficaUtente.Row++;
                }
            }
            catch (Exception)
            {
                // Sets ErroreAggiornamentoDirittiPratica and rethrows.
                _cassazione.Stato = Cassazione.StatoCassazione.ErroreAggiornamentoDirittiPratica;
                throw;
            }
        }

        /// <summary>
        /// Builds the party list of the selected appeal. Outside the JPW_CASS sector it returns an
        /// empty list without calling the service. It has no catch, so a service error reaches the
        /// caller without any StatoCassazione being set.
        /// </summary>
        private List<WebServicesTypes.InfoParte> CassazioneGetListaPartiPratica()
        {
            String ruoloParte = "AP";
            List<WebServicesTypes.InfoParte> listaPartiCassazione = new List<WebServicesTypes.InfoParte>();
            // The current service is registered before the sector check, so it changes even when
            // the method returns early.
            ErrorManager.SetServizioCorrente(Servizio.CASSAZIONE_PARTI);
            if (queryCorrente.settore.Jpw != "JPW_CASS")
            {
                return listaPartiCassazione;
            }
            CassServices service = new CassServices(GetParamGeneraliSOAP(), queryCorrente);
            CassTypes.QC_PartiRicorso_params ServiceParam = new CassTypes.QC_PartiRicorso_params();
            ServiceParam.NRGREALE = dgvCassazioneRisultati.SelectedRows[0].Cells["NRGText"].Value.ToString();
            List<CassTypes.PartiRicorso> serviceResult = service.ServQCPartiRicorso(ServiceParam);
            foreach (CassTypes.PartiRicorso row in serviceResult)
            {
                WebServicesTypes.InfoParte infoParte = new WebServicesTypes.InfoParte();
                infoParte.codiceFiscale = row.CodiceFiscale;
                infoParte.codiceFiscaleParte = row.CodiceFiscale;
                // Nominativo is stored whole in both cognome and descrizione; nome is empty and
                // dataNascita gets the placeholder date.
                infoParte.cognome = row.Nominativo;
                infoParte.dataNascita = new DateTime(1900, 1, 1);
                infoParte.descrizione = row.Nominativo;
                infoParte.HasOmonimo = false;
                infoParte.idParte = "";
                infoParte.nome = "";
                // Only the first party gets tipo "AP". ruoloParte is cleared right after it, so
                // every later party gets an empty tipo, and an empty result gives an empty list.
                infoParte.tipo = ruoloParte;
                infoParte.avvocato = row.Difensore;
                ruoloParte = "";
                listaPartiCassazione.Add(infoParte);
            }
            return listaPartiCassazione;
        }

        /// <summary>
        /// Returns the Nominativo of every party whose defender's fiscal code matches a
        /// _tableAnagraficaUtente user with CodTipoUtente 3. Names keep the input order and
        /// duplicates are kept; an empty input gives an empty list.
        /// </summary>
        private List<String> CassazioneGetNomeClientiParti(List<CassTypes.PartiRicorso> listaPartiRicorso)
        {
            List<string> listaClientiStudio = new List<string>();
            foreach (CassTypes.PartiRicorso row in listaPartiRicorso)
            {
                // Parties with a blank defender fiscal code are skipped without a query.
                if (row.codiceFiscaleDifensore.Trim().Length > 0)
                {
                    // Selects only CodTipoUtente and filters on CodiceFiscale, with the code
                    // formatted through Libreria.GetSqlString.
                    _tableAnagraficaUtente.SelectWhere(_tableAnagraficaUtente.CodTipoUtente.Field, _tableAnagraficaUtente.CodiceFiscale.Field + "=" + Libreria.GetSqlString(row.codiceFiscaleDifensore, true), "");
                    if (_tableAnagraficaUtente.CodTipoUtente.Value == 3)
                    {
                        listaClientiStudio.Add(row.Nominativo);
                    }
                }
            }
            return listaClientiStudio;
        }

        /// <summary>
        /// Penal variant that stops at the first party whose defender matches a user with
        /// CodTipoUtente 3 and returns that row's Parte. It returns "" when nothing matches or the
        /// list is empty.
        /// </summary>
        private String CassazionePenaleGetNomeCliente(List<CassTypes.QP_PartiDifensori> listaPartiDifensori)
        {
            foreach (CassTypes.QP_PartiDifensori row in listaPartiDifensori)
            {
                if (row.codiceFiscaleDifensore.Trim().Length > 0)
                {
                    _tableAnagraficaUtente.SelectWhere(_tableAnagraficaUtente.CodTipoUtente.Field, _tableAnagraficaUtente.CodiceFiscale.Field + "=" + Libreria.GetSqlString(row.codiceFiscaleDifensore, true), "");
                    if (_tableAnagraficaUtente.CodTipoUtente.Value == 3)
                    {
                        return row.Parte;
                    }
                }
            }
            return "";
        }

        /// <summary>
        /// Same scan as CassazioneGetNomeClientiParti, but it returns the first matching defender's
        /// fiscal code instead of collecting names. It returns "" when nothing matches.
        /// </summary>
        private String CassazioneGetCodiceFiscaleAvvocatoStudio(List<CassTypes.PartiRicorso> listaPartiRicorso)
        {
            foreach (CassTypes.PartiRicorso row in listaPartiRicorso)
            {
                if (row.codiceFiscaleDifensore.Trim().Length > 0)
                {
                    _tableAnagraficaUtente.SelectWhere(_tableAnagraficaUtente.CodTipoUtente.Field, _tableAnagraficaUtente.CodiceFiscale.Field + "=" + Libreria.GetSqlString(row.codiceFiscaleDifensore, true), "");
                    if (_tableAnagraficaUtente.CodTipoUtente.Value == 3)
                    {
                        return row.codiceFiscaleDifensore;
                    }
                }
            }
            return "";
        }

        #endregion
    }
}//End of namespace
