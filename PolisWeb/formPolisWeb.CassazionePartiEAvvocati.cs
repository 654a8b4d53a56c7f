/*
 * Rebuilds the parties and lawyers linked to the current pratica from a Cassazione appeal picked
 * in the results grid, for civil or criminal appeals. Each import method reads the selected row's
 * "Parti" and "NRGText" cells and asks the web service for the appeal's parties. It deletes the
 * pratica's existing links, then writes one LinkParti row per party and one per lawyer. Each
 * person is resolved through CassazioneCercaUtenteInAnagrafica or FormAnagraficaDifensore, which
 * may open dialogs and insert new registry records. All methods share the form's table objects
 * _tableLinkParti, _tableAnagraficaUtente and _tableAliasUtenti, whose current record changes with
 * every select. The remaining methods build the results grid columns that the import reads, and
 * refresh the lawyer combo and the saved queries list.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Utilities.StoricoPw;
using AgendaDatabase;
using static AgendaDatabase.DataTypes;
using BrightIdeasSoftware;
using System.Data.Common;
using static Utilities.VarUtilities;
using Utilities;
using DevComponents.DotNetBar;
using System.Windows;
using System.Xml.Xsl;
using PolisWeb.Interrogazioni;
using System.Security.Principal;


namespace PolisWeb
{
    public partial class formPolisWeb: Form
    {
        #region Funzioni cassazione
        #region Importazione ricorsi cassazione penale

        /// <summary>
        /// Scans the criminal appeal's defenders in list order and returns the first tax code whose
        /// registry record has CodTipoUtente equal to 3, or an empty string if none does or the
        /// list is empty. The import methods compare each lawyer's tax code with this value to
        /// decide whether the lawyer is AvvocatoStudio.
        /// </summary>
        private string CassazionePenaleGetCodiceFiscaleAvvocatoStudio(List<CassTypes.QP_PartiDifensori> listaPartiDifensori)
        {
            // Ritorna il codice fiscale di un avvocato dello studio
            foreach (CassTypes.QP_PartiDifensori difensore in listaPartiDifensori)
            {
                // Defenders with a blank tax code are skipped, so no registry query runs for them.
                if (difensore.codiceFiscaleDifensore.Trim().Length > 0)
                {
                    // Only CodTipoUtente is loaded, filtered by the escaped tax code, and the
                    // result becomes the table's current record.
                    _tableAnagraficaUtente.SelectWhere(_tableAnagraficaUtente.CodTipoUtente.Field, _tableAnagraficaUtente.CodiceFiscale.Field + "=" + Libreria.GetSqlString(difensore.codiceFiscaleDifensore, true), "");
                    // The first matching defender wins, so later defenders are never queried.
                    if (_tableAnagraficaUtente.CodTipoUtente.Value == 3)
                    {
                        return difensore.codiceFiscaleDifensore;
                    }
                }
            }
            return "";
        }

        /// <summary>
        /// Imports the parties of a civil appeal into the current pratica. For each party it
        /// resolves the registry user, writes a party link and then, when a defender is given, a
        /// lawyer link with the same procedural position. It collects up to three link
        /// IDProgressivo values: the first client, the first opposing party and the first study
        /// lawyer of a client. It then passes them to ImpostaIntestatariPratica. It requires a
        /// selected grid row and a loaded _tablePratica record.
        /// </summary>
        private void CassazioneCivileAggiornaParti()
        {
            long codiceClienteCliente = 0;
            // Type given to lawyers of parties that are not clients; it also seeds the type used
            // when such a lawyer has to be created in the registry.
            long tipoUtenteDifensoreTerzo = (long)VariabiliGlobali.TipoUtente.AvvocatoControparte;
            long codUtenteTemp = 0;
            // Holds Cliente or Controparte for the party being processed; it is reassigned on
            // every iteration.
            long codiceDifensioreCliente = (long)VariabiliGlobali.TipoUtente.Controparte;
            string nominativoCliente = "";
            string codiceFiscaleAvvocatoStudio = "";
            // The three progressive IDs start at 0 and double as "already recorded" flags, so each
            // is captured once, from the first matching link.
            long idProgressivoCliente = 0;
            long idProgressivoAvversario = 0;
            long idProgressivoCliente2 = 0;
            long codiceUtenteDifensore = 0;

            // Any failure, including an empty grid selection, marks the Cassazione import state as
            // ErroreImportazioneParti and is rethrown.
            try
            {
                // Collects link IDProgressivo values as strings, in the order they were first met,
                // for ImpostaIntestatariPratica.
                List<string> listaPartiProcedimenti = new List<string>();
                // Il nominativo del Cliente viene ricavato dalla stringa delle parti nel caso di Ricorrente risultato
                // Se la stringa delle parti non contiene il carattere C/ il Cliente è il primo delle liste delle parti
                string[] cercaCliente = dgvCassazioneRisultati.SelectedRows[0].Cells["Parti"].Value.ToString().Split(new string[] { "C/" }, StringSplitOptions.None);
                // Split always returns at least one element, so the first part always exists. For
                // "A C/ B" it yields "A " and " B", and the client name becomes "A". Without "C/"
                // the whole trimmed string is used.
                if (cercaCliente[0] != null)
                    nominativoCliente = cercaCliente[0].Trim();

                // Tags later errors with the CASSAZIONE_RICORRENTI service for the error manager.
                ErrorManager.SetServizioCorrente(Utilities.StoricoPw.Commons.Servizio.CASSAZIONE_RICORRENTI);
                CassServices service = new CassServices(GetParamGeneraliSOAP(), queryCorrente);
                CassTypes.QC_PartiRicorso_params parametri = new CassTypes.QC_PartiRicorso_params();
                // NRGText is the hidden grid column added by SetGridViewCassazioneRisultati; its
                // text is the appeal number sent to the service.
                parametri.NRGREALE = dgvCassazioneRisultati.SelectedRows[0].Cells["NRGText"].Value.ToString();
                List<CassTypes.PartiRicorso> listaPartiRicorso = service.ServQCPartiRicorso(parametri);

                // The early return happens before the delete below, so when the service gives no
                // parties the existing links of the pratica are kept.
                if (listaPartiRicorso == null || listaPartiRicorso.Count == 0)
                    return;
                // Il nominativo del cliente viene ricavato dalla lista delle parti
                List<string> listaClienti = CassazioneGetNomeClientiParti(listaPartiRicorso);
                // Computed once from the whole list, before any row is written, and compared with
                // each client lawyer's tax code further down.
                codiceFiscaleAvvocatoStudio = CassazioneGetCodiceFiscaleAvvocatoStudio(listaPartiRicorso);

                // All links of the pratica are removed first, so every import rebuilds them from
                // the service data alone.
                _tableLinkParti.DeleteByCodPratica(_tablePratica.CodPratica.Value);
               
                foreach (CassTypes.PartiRicorso parte in listaPartiRicorso)
                {
                    // In the civil import a party counts as client when its name is in the list of
                    // client names, so several parties can be clients.
                    if (listaClienti.Contains(parte.Nominativo))
                    {
                        codiceDifensioreCliente = (long)VariabiliGlobali.TipoUtente.Cliente;
                    }
                    else
                    {
                        codiceDifensioreCliente = (long)VariabiliGlobali.TipoUtente.Controparte;
                    }
                    // Cliente o Avversario nella controparte
                    codiceClienteCliente = CassazioneCercaUtenteInAnagrafica(parte.CodiceFiscale, parte.Nominativo, codiceDifensioreCliente);
                    // Se non trova il record facendo la ricerca del codice fiscale, lo cerca nel campo NominativoPW

                    _tableLinkParti.SelectWhere("*", _tableLinkParti.CodPratica.Field + "=" + _tablePratica.CodPratica.Value + " AND " + _tableLinkParti.CodUtente.Field + "=" + codiceClienteCliente, "");
                    // Because the links were deleted above, a row is found here only if the same
                    // user code was already linked earlier in this loop, for example as a
                    // duplicate party or as a lawyer. In that case the row is updated, not
                    // duplicated.
                    bool eofLinkPartiCliente = _tableLinkParti.EOF();

                    // Key fields are set after the select, so the found record, or the empty one,
                    // is overwritten with this party's data.
                    _tableLinkParti.CodPratica.Value = _tablePratica.CodPratica.Value;
                    _tableLinkParti.CodUtente.Value = codiceClienteCliente;
                    if (parte.Nominativo == nominativoCliente) //il cliente è il primo della lista delle parti
                        codUtenteTemp = 2; //ricorrente
                    else
                        codUtenteTemp = (long)Utils.PosizioneProcessuale.Intimato;    //resistente
                    // The position chosen here is reused for this party's lawyer link below.
                    _tableLinkParti.CodPosizProcessuale.Value = codUtenteTemp;
                    _tableLinkParti.CodTipoUtente.Value = codiceDifensioreCliente;
                    //Gestione del campo NOTE
                    if (eofLinkPartiCliente && parte.Difensore.Trim().Length > 0)
                        _tableLinkParti.Note.Value = "Avvocato:";
                    else if (_tableLinkParti.Note.Value.Trim().Length > 0)
                        _tableLinkParti.Note.Value += " ;";
                    else
                        _tableLinkParti.Note.Value += "Avvocato:";
                    // Trace: a new link with defender "X" gets "Avvocato: X". If the same user
                    // reappears with defender "Y", the existing note gets " ;" and then " Y",
                    // giving "Avvocato: X ; Y".
                    _tableLinkParti.Note.Value += " " + parte.Difensore;
                    // The remaining columns get neutral defaults; IntestatarioPratica is set later
                    // by ImpostaIntestatariPratica.
                    _tableLinkParti.IntestatarioPratica.Value = 0;
                    _tableLinkParti.CampoTesto1.Value = "";
                    _tableLinkParti.CampoNumerico1.Value = 0;
                    _tableLinkParti.IdParte.Value = "";
                    _tableLinkParti.IdParteCliente.Value = "";
                    // Date and time of import are both stamped with DateTime.Now, in separate
                    // columns.
                    _tableLinkParti.DataImportPW.Value = DateTime.Now;
                    _tableLinkParti.OraImportPW.Value = DateTime.Now;
                    // Insert when no link existed for this pratica and user; otherwise update the
                    // found row by its IDProgressivo.
                    if(eofLinkPartiCliente)                
                        _tableLinkParti.Insert();
                    else 
                        _tableLinkParti.Update(_tableLinkParti.IDProgressivo.Value);

                    // memorizzo l'idProgressivo di linkParti del cliente
                    if (codiceDifensioreCliente == (long)VariabiliGlobali.TipoUtente.Cliente && idProgressivoCliente == 0)
                    {
                        // Read after Insert or Update, so it holds the progressive ID of the row
                        // just written.
                        idProgressivoCliente = _tableLinkParti.IDProgressivo.Value;
                        // aggiungo in all lista idProgressivoCLiente
                        listaPartiProcedimenti.Add(_tableLinkParti.IDProgressivo.Value.ToString());
                    }
                    // Only the first opposing party is recorded; later ones are linked but not
                    // passed as intestatari.
                    if (codiceDifensioreCliente == (long)VariabiliGlobali.TipoUtente.Controparte && idProgressivoAvversario == 0)
                    {
                        idProgressivoAvversario = _tableLinkParti.IDProgressivo.Value;
                        // aggiungo in all lista idProgressivoAvversario
                        listaPartiProcedimenti.Add(_tableLinkParti.IDProgressivo.Value.ToString());
                    }

                    // Associo Difensore (contropari) e Procuratori (parti)
                    if (parte.codiceFiscaleDifensore.Trim().Length > 0 || parte.Difensore.Trim().Length > 0)
                    {
                        // Clears the party values left in the table object so none of them carry
                        // into the lawyer link.
                        _tableLinkParti.ClearFields();
                        // A defender name without a tax code is resolved by name through the
                        // registry search, which may prompt the user.
                        if (parte.Difensore.Trim().Length > 0 && parte.codiceFiscaleDifensore.Trim().Length == 0)
                        {
                            // controllo se il difensore è un cliente dello studio
                            long tipoUtenteAvvocato = tipoUtenteDifensoreTerzo;
                            if (listaClienti.Contains(parte.Nominativo))
                            {
                                // Lawyers of client parties are searched, and created if missing,
                                // with user type 6 instead of the opposing-lawyer type.
                                tipoUtenteAvvocato = 6;
                            }
                            // The tax code passed here is blank, so the search goes straight to
                            // the name-based steps.
                            codiceUtenteDifensore = CassazioneCercaUtenteInAnagrafica(parte.codiceFiscaleDifensore, parte.Difensore, tipoUtenteAvvocato);
                        }
                        else
                        {
                            // With a tax code the lawyer is looked up directly; the registry code
                            // read here is replaced below if nothing is found.
                            _tableAnagraficaUtente.SelectWhere(_tableAnagraficaUtente.CodUtente.Field, _tableAnagraficaUtente.CodiceFiscale.Field + "=" + Libreria.GetSqlString(parte.codiceFiscaleDifensore, true), "");
                            codiceUtenteDifensore = _tableAnagraficaUtente.CodUtente.Value;
                            // No registry record holds this tax code, so a new lawyer record is
                            // created through FormAnagraficaDifensore.
                            if (_tableAnagraficaUtente.EOF())
                            {
                                Forms.FormAnagraficaDifensore frmDifensore = new Forms.FormAnagraficaDifensore();
                                frmDifensore.Difensore = parte.Difensore;
                                frmDifensore.CodiceFiscale = parte.codiceFiscaleDifensore;
                                if (listaClienti.Contains(parte.Nominativo))
                                    frmDifensore.TipoUtente = 6;
                                else
                                    frmDifensore.TipoUtente = tipoUtenteDifensoreTerzo;
                                // When the name can be split into surname and first name
                                // automatically, the record is saved without showing the form.
                                if (frmDifensore.EseguiSplitCognomeNome())
                                {
                                    frmDifensore.Salva();
                                    codiceUtenteDifensore = frmDifensore.CodiceUtente;
                                }
                                else
                                {
                                    // Otherwise the user completes the data in the dialog, and the
                                    // code it produced is read back.
                                    frmDifensore.ShowDialog(this);
                                    codiceUtenteDifensore = frmDifensore.CodiceUtente;
                                }

                                // A code of 0 means nothing was saved, so the dialog is shown once
                                // more; a second 0 is kept as is.
                                if (codiceUtenteDifensore == 0)
                                {
                                    frmDifensore.ShowDialog(this);
                                    codiceUtenteDifensore = frmDifensore.CodiceUtente;
                                }
                            }
                        }

                        // Same upsert check as for the party, now keyed on the lawyer's user code.
                        _tableLinkParti.SelectWhere("*", _tableLinkParti.CodPratica.Field + "=" + _tablePratica.CodPratica.Value + " AND " + _tableLinkParti.CodUtente.Field + "=" + codiceUtenteDifensore, "");
                        eofLinkPartiCliente = _tableLinkParti.EOF();

                        _tableLinkParti.CodPratica.Value = _tablePratica.CodPratica.Value;
                        _tableLinkParti.CodUtente.Value = codiceUtenteDifensore;
                        // The lawyer takes the procedural position of the party it defends.
                        _tableLinkParti.CodPosizProcessuale.Value = codUtenteTemp; 
                        _tableAnagraficaUtente.SelectWhere(_tableAnagraficaUtente.CodTipoUtente.Field, _tableAnagraficaUtente.CodiceFiscale.Field + "=" + Libreria.GetSqlString(parte.codiceFiscaleDifensore, true), "");
                        if (listaClienti.Contains(parte.Nominativo))
                        { //il difensore è avvocato di una ricorrente
                            // A client's lawyer is AvvocatoStudio only when its tax code equals
                            // the one found among the study's lawyers; any other client lawyer is
                            // AvvocatoControparte.
                            if (parte.codiceFiscaleDifensore == codiceFiscaleAvvocatoStudio)
                            {
                                _tableLinkParti.CodTipoUtente.Value = (long)VariabiliGlobali.TipoUtente.AvvocatoStudio;
                            }
                            else
                            {
                                _tableLinkParti.CodTipoUtente.Value = (long)VariabiliGlobali.TipoUtente.AvvocatoControparte;
                            }
                        }
                        else
                        {
                            // Lawyers of non-client parties get the opposing-lawyer type.
                            _tableLinkParti.CodTipoUtente.Value = tipoUtenteDifensoreTerzo;
                            tipoUtenteDifensoreTerzo = (long)VariabiliGlobali.TipoUtente.AvvocatoControparte; //riporto il valore di difensore di controparte alla variabile di difensore terzo
                        }

                        // Lawyer links carry an empty note; the defender name is stored only in
                        // the party's note.
                        _tableLinkParti.Note.Value = "";
                        _tableLinkParti.IntestatarioPratica.Value = 0;     // 0 Nessuna
                        _tableLinkParti.CampoTesto1.Value = "";
                        _tableLinkParti.CampoNumerico1.Value = 0;
                        _tableLinkParti.IdParte.Value = "";
                        _tableLinkParti.IdParteCliente.Value = "";       // parti da collegre a un idprogressivo di utenti
                        _tableLinkParti.DataImportPW.Value = DateTime.Now;
                        _tableLinkParti.OraImportPW.Value = DateTime.Now;
                        // Inserts the lawyer link or updates the row already linking this user to
                        // the pratica.
                        if (eofLinkPartiCliente)
                            _tableLinkParti.Insert();
                        else
                            _tableLinkParti.Update(_tableLinkParti.IDProgressivo.Value);

                        if (listaClienti.Contains(parte.Nominativo))
                        {// memorizzo idProgressivo Avvocato dello Studio del Cliente
                            // Only the first study-lawyer link of a client is collected, as the
                            // third intestatario candidate.
                            if (_tableLinkParti.CodTipoUtente.Value == (long)VariabiliGlobali.TipoUtente.AvvocatoStudio && idProgressivoCliente2 == 0)
                            {
                                idProgressivoCliente2 = _tableLinkParti.IDProgressivo.Value;
                                // aggiungo in all lista idProgressivoCLiente
                                listaPartiProcedimenti.Add(_tableLinkParti.IDProgressivo.Value.ToString());

                            }
                        }
                    }
                }

                // Aggiornamento campo intestatario pratica
                _tableLinkParti.ImpostaIntestatariPratica(_tablePratica.CodPratica.Value,listaPartiProcedimenti);
            }
            catch(Exception)
            {
                // The state is set before rethrowing, so callers see both the failed state and the
                // original exception.
                _cassazione.Stato = Cassazione.StatoCassazione.ErroreImportazioneParti;                
                // A bare throw keeps the original stack trace.
                throw;
            }
        }

        /// <summary>
        /// Imports the parties of a criminal appeal with the same steps as the civil import, but
        /// with different rules. The client is the single party whose name matches
        /// CassazionePenaleGetNomeCliente. The position is ricorrente only for the party named
        /// before "C/" in the grid. The first ricorrente and the first intimato links are chosen by
        /// position rather than by user type.
        /// </summary>
        private void CassazionePenaleAggiornaParti()
        {
            long codiceClienteCliente = 0;
            long codUtenteTemp = 0;
            long codiceDifensioreCliente = 0;
            long tipoUtenteDifensoreTerzo = (long)VariabiliGlobali.TipoUtente.AvvocatoControparte;
            // Two names are kept apart: nominativoRicorrente, from the grid text, sets the
            // position, while nominativoCliente, from the service list, sets the user type.
            string nominativoRicorrente = "";
            string nominativoCliente = "";
            string codiceFiscaleAvvocatoStudio = "";
            long idProgressivoCliente = 0;
            long idProgressivoAvversario = 0;
            long idProgressivoCliente2 = 0;
            long codiceUtenteDifensore = 0;

            try
            {
                List<string> listaPartiProcedimenti = new List<string>();
                // Il nominativo del Ricorrente viene ricavato dalla stringa delle parti
                // Se la stringa delle parti non contiene il carattere C/ il Ricorrente è il primo delle liste delle parti
                string[] cercaCliente = dgvCassazioneRisultati.SelectedRows[0].Cells["Parti"].Value.ToString().Split(new string[] { "C/" }, StringSplitOptions.None);
                // For "A C/ B" the ricorrente becomes "A"; without "C/" the whole trimmed text is
                // used.
                if (cercaCliente[0] != null)
                    nominativoRicorrente = cercaCliente[0].Trim();

                // Errors from here on are tagged with the CASSAZIONE_PARTI service.
                ErrorManager.SetServizioCorrente(Utilities.StoricoPw.Commons.Servizio.CASSAZIONE_PARTI);
                CassServices service = new CassServices(GetParamGeneraliSOAP(),queryCorrente);
                CassTypes.QP_PartiDifensori_params parametri = new CassTypes.QP_PartiDifensori_params();
                parametri.NRGREALE = dgvCassazioneRisultati.SelectedRows[0].Cells["NRGText"].Value.ToString();
                // The criminal query returns parties together with their defenders' names and tax
                // codes.
                List<CassTypes.QP_PartiDifensori> listaPartiRicorso = service.ServQPPartiDifensori(parametri);
                                
                // Returning here leaves the current links untouched, because the delete comes
                // later.
                if (listaPartiRicorso == null || listaPartiRicorso.Count == 0)
                    return;

                // Il nominativo del cliente viene ricavato dalla lista delle parti
                nominativoCliente = CassazionePenaleGetNomeCliente(listaPartiRicorso);
                // Must run before the loop, because each client lawyer's type depends on it.
                codiceFiscaleAvvocatoStudio = CassazionePenaleGetCodiceFiscaleAvvocatoStudio(listaPartiRicorso);

                // Removes the old links so that the loop below rebuilds them all.
                _tableLinkParti.DeleteByCodPratica(_tablePratica.CodPratica.Value);
                
                foreach (CassTypes.QP_PartiDifensori parte in listaPartiRicorso)
                {
                    // Exact string comparison: only parties named identically to the single client
                    // name become Cliente.
                    if (parte.Parte == nominativoCliente)
                    {
                        codiceDifensioreCliente = (long)VariabiliGlobali.TipoUtente.Cliente;
                    }
                    else
                    {
                        codiceDifensioreCliente = (long)VariabiliGlobali.TipoUtente.Controparte;
                    }

                    // Cliente o Avversario nella controparte
                    codiceClienteCliente = CassazioneCercaUtenteInAnagrafica(parte.codiceFiscale, parte.Parte, codiceDifensioreCliente);
                    // Se non trova il record facendo la ricerca del codice fiscale, lo cerca nel campo NominativoPW

                    _tableLinkParti.SelectWhere("*", _tableLinkParti.CodPratica.Field + "=" + _tablePratica.CodPratica.Value + " AND " + _tableLinkParti.CodUtente.Field + "=" + codiceClienteCliente, "");
                    // True only for a user not yet linked in this run, because the pratica's links
                    // were deleted before the loop.
                    bool eofLinkPartiCliente = _tableLinkParti.EOF();

                    _tableLinkParti.CodPratica.Value = _tablePratica.CodPratica.Value;
                    _tableLinkParti.CodUtente.Value = codiceClienteCliente;
                    // A party matches as ricorrente only by exact name equality with the grid text
                    // before "C/".
                    if (parte.Parte == nominativoRicorrente) //il ricorrente è il primo della lista delle parti
                        codUtenteTemp = 2; //ricorrente
                    else
                        codUtenteTemp = (long)Utils.PosizioneProcessuale.Intimato;    //resistente
                    _tableLinkParti.CodPosizProcessuale.Value = codUtenteTemp;
                    _tableLinkParti.CodTipoUtente.Value = codiceDifensioreCliente;
                    //Gestione del campo NOTE
                    if (eofLinkPartiCliente && parte.Difensore.Trim().Length > 0)
                        _tableLinkParti.Note.Value = "Avvocato:";
                    else if (_tableLinkParti.Note.Value.Trim().Length > 0)
                        _tableLinkParti.Note.Value += " ;";
                    else
                        _tableLinkParti.Note.Value += "Avvocato:";
                    _tableLinkParti.Note.Value += " " + parte.Difensore;
                    _tableLinkParti.IntestatarioPratica.Value = 0;
                    _tableLinkParti.CampoTesto1.Value = "";
                    _tableLinkParti.CampoNumerico1.Value = 0;
                    _tableLinkParti.IdParte.Value = "";
                    _tableLinkParti.IdParteCliente.Value = "";
                    _tableLinkParti.DataImportPW.Value = DateTime.Now;
                    _tableLinkParti.OraImportPW.Value = DateTime.Now;
                    if (eofLinkPartiCliente)
                        _tableLinkParti.Insert();
                    else
                        _tableLinkParti.Update(_tableLinkParti.IDProgressivo.Value);

                    // memorizzo l'idProgressivo di linkParti del cliente
                    if (codUtenteTemp == (long)Utils.PosizioneProcessuale.Ricorrente && idProgressivoCliente == 0)
                    {
                        // Chosen by position, not by client type, so the first ricorrente is
                        // recorded even when it is not the client.
                        idProgressivoCliente = _tableLinkParti.IDProgressivo.Value;
                        // aggiungo in all lista idProgressivoCLiente
                        listaPartiProcedimenti.Add(_tableLinkParti.IDProgressivo.Value.ToString());
                    }

                    // memorizzo l'idProgressivo di linkParti del Resistente
                    if ((codUtenteTemp == (long)Utils.PosizioneProcessuale.Intimato) && idProgressivoAvversario == 0)
                    {
                        // The first intimato link becomes the second intimatario candidate; later
                        // ones are skipped.
                        idProgressivoAvversario = _tableLinkParti.IDProgressivo.Value;
                        // aggiungo in all lista idProgressivoAvversario
                        listaPartiProcedimenti.Add(_tableLinkParti.IDProgressivo.Value.ToString());
                    }

                    // Associo Difensore (contropari) e Procuratori (parti)
                    if (parte.codiceFiscaleDifensore.Trim().Length > 0 || parte.Difensore.Trim().Length > 0)
                    {
                        // Clears the party's field values before the lawyer link is built.
                        _tableLinkParti.ClearFields();
                        // Name without tax code: the lawyer is resolved or created by name only.
                        if (parte.Difensore.Trim().Length > 0 && parte.codiceFiscaleDifensore.Trim().Length == 0)
                        {    // controllo se il difensore è un cliente dello studio
                            long tipoUtenteAvvocato = tipoUtenteDifensoreTerzo;
                            if (parte.Parte == nominativoCliente)
                            {
                                // The client's lawyer is searched and created with user type 6.
                                tipoUtenteAvvocato = 6;
                            }
                            codiceUtenteDifensore = CassazioneCercaUtenteInAnagrafica(parte.codiceFiscaleDifensore, parte.Difensore, tipoUtenteAvvocato);
                        }
                        else
                        {
                            // Direct lookup by the defender's tax code.
                            _tableAnagraficaUtente.SelectWhere(_tableAnagraficaUtente.CodUtente.Field, _tableAnagraficaUtente.CodiceFiscale.Field + "=" + Libreria.GetSqlString(parte.codiceFiscaleDifensore, true), "");
                            codiceUtenteDifensore = _tableAnagraficaUtente.CodUtente.Value;
                            // Not in the registry: the lawyer is created through
                            // FormAnagraficaDifensore, silently when the name splits, otherwise
                            // through the dialog.
                            if (_tableAnagraficaUtente.EOF())
                            {                                
                                    Forms.FormAnagraficaDifensore frmDifensore = new Forms.FormAnagraficaDifensore();
                                    frmDifensore.Difensore = parte.Difensore;
                                    frmDifensore.CodiceFiscale = parte.codiceFiscaleDifensore;
                                    if (parte.Parte == nominativoCliente)
                                        frmDifensore.TipoUtente = 6;
                                    else
                                        frmDifensore.TipoUtente = tipoUtenteDifensoreTerzo;
                                    // Saved without showing the form when the surname/first name
                                    // split succeeds.
                                    if (frmDifensore.EseguiSplitCognomeNome())
                                    {
                                        frmDifensore.Salva();
                                        codiceUtenteDifensore = frmDifensore.CodiceUtente;
                                    }
                                    else
                                    {
                                        frmDifensore.ShowDialog(this);
                                        codiceUtenteDifensore = frmDifensore.CodiceUtente;
                                    }

                                    // A zero code after the first attempt shows the dialog a
                                    // second time.
                                    if (codiceUtenteDifensore == 0)
                                    {
                                        frmDifensore.ShowDialog(this);
                                        codiceUtenteDifensore = frmDifensore.CodiceUtente;
                                    }
                            }
                        }
                        // Associazione a PraticaUtente
                        _tableLinkParti.SelectWhere("*", _tableLinkParti.CodPratica.Field + "=" + _tablePratica.CodPratica.Value + " AND " + _tableLinkParti.CodUtente.Field + "=" + codiceUtenteDifensore, "");
                        // Decides whether the lawyer link is inserted or updates the row already
                        // linking this user to the pratica.
                        eofLinkPartiCliente = _tableLinkParti.EOF();

                        _tableLinkParti.CodPratica.Value = _tablePratica.CodPratica.Value;
                        _tableLinkParti.CodUtente.Value = codiceUtenteDifensore;
                        // The lawyer inherits the position of the party it defends.
                        _tableLinkParti.CodPosizProcessuale.Value = codUtenteTemp;                        
                        _tableAnagraficaUtente.SelectWhere(_tableAnagraficaUtente.CodTipoUtente.Field, _tableAnagraficaUtente.CodiceFiscale.Field + "=" + Libreria.GetSqlString(parte.codiceFiscaleDifensore, true), "");
                        // Only the client's lawyer can become AvvocatoStudio, and only when its
                        // tax code matches the study lawyer found earlier.
                        if (parte.Parte == nominativoCliente)
                        { //il difensore è avvocato di una ricorrente
                            if (parte.codiceFiscaleDifensore == codiceFiscaleAvvocatoStudio)
                            {
                                _tableLinkParti.CodTipoUtente.Value = (long)VariabiliGlobali.TipoUtente.AvvocatoStudio;
                            }
                            else
                            {
                                _tableLinkParti.CodTipoUtente.Value = (long)VariabiliGlobali.TipoUtente.AvvocatoControparte;
                            }
                        }
                        else
                        {
                            // Non-client lawyers always get the opposing-lawyer type.
                            _tableLinkParti.CodTipoUtente.Value = tipoUtenteDifensoreTerzo;
                            tipoUtenteDifensoreTerzo = (long)VariabiliGlobali.TipoUtente.AvvocatoControparte; //riporto il valore di difensore di controparte alla variabile di difensore terzo
                        }

                        // Lawyer links start with an empty note, unlike party links.
                        _tableLinkParti.Note.Value="";
                        _tableLinkParti.IntestatarioPratica.Value = 0;     // 0 Nessuna
                        _tableLinkParti.CampoTesto1.Value = "";
                        _tableLinkParti.CampoNumerico1.Value = 0;
                        _tableLinkParti.IdParte.Value = "";
                        _tableLinkParti.IdParteCliente.Value = "";       // parti da collegre a un idprogressivo di utenti
                        _tableLinkParti.DataImportPW.Value = DateTime.Now;
                        _tableLinkParti.OraImportPW.Value = DateTime.Now;
                        // Inserts or updates the lawyer link by IDProgressivo.
                        if (eofLinkPartiCliente)
                            _tableLinkParti.Insert();
                        else
                            _tableLinkParti.Update(_tableLinkParti.IDProgressivo.Value);
                            
                        // memorizzo codice dell'avvocato cliente                                             
                        if (parte.Parte == nominativoCliente)
                        {                           
                            // Records the first study-lawyer link of the client as the third
                            // intestatario candidate.
                            if (_tableLinkParti.CodTipoUtente.Value == (long)VariabiliGlobali.TipoUtente.AvvocatoStudio && idProgressivoCliente2 == 0)
                            {
                                idProgressivoCliente2 = _tableLinkParti.IDProgressivo.Value;
                                // aggiungo in all lista idProgressivoCLiente
                                listaPartiProcedimenti.Add(_tableLinkParti.IDProgressivo.Value.ToString());
                            }
                        }
                    }
                }

                // Aggiornamento campo intestatario pratica
                _tableLinkParti.ImpostaIntestatariPratica(_tablePratica.CodPratica.Value, listaPartiProcedimenti);
            }
            catch (Exception)
            {
                // Marks the import as failed for the parties step before passing the exception on.
                _cassazione.Stato = Cassazione.StatoCassazione.ErroreImportazioneParti;
                
                throw;
            }
        }

        #endregion
        
        #region Funzioni generali di utilità
        /// <summary>
        /// Left-pads the number with zeros to at least 10 characters, then keeps the first 8.
        /// Example: "12345" becomes "0000012345" and then "00000123". A 12-character input skips
        /// the padding and keeps its first 8 characters. A null input throws on Length.
        /// </summary>
        private string FormattaNumeroRuolo(string numeroRuolo)
        {
            while (numeroRuolo.Length < 10)
                numeroRuolo = "0" + numeroRuolo;
            numeroRuolo = numeroRuolo.Substring(0, 8);
            return numeroRuolo;
        }        
        /// <summary>
        /// Returns the registry user code for a person, trying in order: tax code, NominativoPW,
        /// Cognome equal to the whole name, surname plus first name, and surname and first name
        /// swapped. Every hit is passed through the alias table, so an alias resolves to its linked
        /// user. If nothing matches, a modal form asks the user to complete the data or pick an
        /// existing user, and new registry rows are inserted. A blank name returns 0 without any
        /// query.
        /// </summary>
        private long CassazioneCercaUtenteInAnagrafica(string codiceFiscale, string cognomeNome, long tipoUtente)
        {            
            // This guard also protects the index into the split list below, which would be empty
            // for a whitespace-only name.
            if (cognomeNome.Trim().Length == 0)
                return 0;
            string nome = "";
            string cognome = "";
            // The last word is taken as the first name and all earlier words as the surname.
            // Example: "A B C" gives surname "A B" and first name "C". A single word becomes the
            // surname, with an empty first name.
            List<string> listaCognomiNomi = cognomeNome.Split(new string[] { " " }, StringSplitOptions.RemoveEmptyEntries).ToList();
            if (listaCognomiNomi.Count > 1)
            {
                for (int i = 0; i <= listaCognomiNomi.Count - 1; i++)
                {
                    if (i < listaCognomiNomi.Count - 1)
                    {
                        cognome += listaCognomiNomi[i] + " ";
                    }
                    else
                    {
                        nome += listaCognomiNomi[i] + " ";
                    }
                }
            }
            else
            {
                cognome = listaCognomiNomi[0];
            }
            cognome = cognome.Trim();
            nome = nome.Trim();

            // The tax code search runs only when one is given; otherwise the name-based steps
            // start at once.
            if (codiceFiscale.Trim().Length > 0)
            {
                _tableAnagraficaUtente.SelectWhere(_tableAnagraficaUtente.CodUtente.Field, _tableAnagraficaUtente.CodiceFiscale.Field + "=" + Libreria.GetSqlString(codiceFiscale,true), "");
                // A non-zero CodUtente means the select found a record.
                if (_tableAnagraficaUtente.CodUtente.Value != 0)
                {
                    // controllo se l'utente è un alias
                    _tableAliasUtenti.Select(_tableAliasUtenti.IdUtente.Field, _tableAnagraficaUtente.CodUtente.Value);
                    // When an alias row is found, its IdUtente is returned instead of the registry
                    // code.
                    if(!_tableAliasUtenti.EOF())
                    {
                        return _tableAliasUtenti.IdUtente.Value;
                    }
                    return _tableAnagraficaUtente.CodUtente.Value;
                }
            }
            // Second step: match on the stored NominativoPW with the full name as received.
            _tableAnagraficaUtente.SelectByNominativoPolisweb(_tableAnagraficaUtente.CodUtente.Field, cognomeNome);
            if (_tableAnagraficaUtente.CodUtente.Value != 0)
            {
                // controllo se l'utente è un alias
                _tableAliasUtenti.SelectByAlias(_tableAliasUtenti.IdUtente.Field, _tableAnagraficaUtente.CodUtente.Value);
                if (!_tableAliasUtenti.EOF())
                {                    
                    return _tableAliasUtenti.IdUtente.Value;
                }                
                return _tableAnagraficaUtente.CodUtente.Value;
            }

            // Third step: the whole name string compared with the Cognome column, for records
            // whose full name is stored in the surname.
            _tableAnagraficaUtente.SelectWhere(_tableAnagraficaUtente.CodUtente.Field, _tableAnagraficaUtente.Cognome.Field + "=" + Libreria.GetSqlString(cognomeNome, true), "");
            if (_tableAnagraficaUtente.CodUtente.Value != 0)
            {
                // controllo se l'utente è un alias
                _tableAliasUtenti.SelectByAlias(_tableAliasUtenti.IdUtente.Field, _tableAnagraficaUtente.CodUtente.Value);
                if (!_tableAliasUtenti.EOF())
                {
                    return _tableAliasUtenti.IdUtente.Value;
                }
                return _tableAnagraficaUtente.CodUtente.Value;
            }

            // Fourth step: surname and first name as split above.
            _tableAnagraficaUtente.SelectWhere(_tableAnagraficaUtente.CodUtente.Field, _tableAnagraficaUtente.Cognome.Field + "=" + Libreria.GetSqlString(cognome, true) + " AND " + _tableAnagraficaUtente.Nome.Field + "=" + Libreria.GetSqlString(nome, true), "");
            if (_tableAnagraficaUtente.CodUtente.Value != 0)
            {
                // controllo se l'utente è un alias
                _tableAliasUtenti.SelectByAlias(_tableAliasUtenti.IdUtente.Field, _tableAnagraficaUtente.CodUtente.Value);
                if (!_tableAliasUtenti.EOF())
                {
                    return _tableAliasUtenti.IdUtente.Value;
                }
                return _tableAnagraficaUtente.CodUtente.Value;
            }

            // Fifth step: the same two values swapped, for records stored with first name and
            // surname reversed.
            _tableAnagraficaUtente.SelectWhere(_tableAnagraficaUtente.CodUtente.Field, _tableAnagraficaUtente.Nome.Field + "=" + Libreria.GetSqlString(cognome, true) + " AND " + _tableAnagraficaUtente.Cognome.Field + "=" + Libreria.GetSqlString(nome, true), "");
            if (_tableAnagraficaUtente.CodUtente.Value != 0)
            {
                // controllo se l'utente è un alias
                _tableAliasUtenti.SelectByAlias(_tableAliasUtenti.IdUtente.Field, _tableAnagraficaUtente.CodUtente.Value);
                if (!_tableAliasUtenti.EOF())
                {
                    return _tableAliasUtenti.IdUtente.Value;
                }
                return _tableAnagraficaUtente.CodUtente.Value;
            }

            // se non trova niente, effettuo inserimento
            WebServicesTypes.InfoParte parte = new WebServicesTypes.InfoParte();
            // Prefills the form data with the split name, the description of the requested user
            // type and the tax code.
            parte.cognome = cognome;
            parte.nome = nome;
            parte.descrizione = cognome + " " + nome;
            // The type table is pointed at the form's database before the description lookup.
            _tableTipoUtente.Database = _database;
            _tableTipoUtente.Select(_tableTipoUtente.Descrizione.Field, tipoUtente);
            parte.tipo = _tableTipoUtente.Descrizione.Value;
            parte.codiceFiscale = codiceFiscale;
            parte.codiceFiscaleParte = codiceFiscale;

            // The data is passed by ref, so the form can change the name used in the insert
            // further down.
            FormCompletaDatiParte frmParte = new FormCompletaDatiParte(ref parte, "", null);
            // The form works on the shared DBManager connection, which is opened here if needed
            // and closed after the dialog.
            if (DBManager.Connection.State != ConnectionState.Open)
                DBManager.ConnectToDatabase();
            frmParte.ShowDialog();
            DBManager.DisconnectFromDatabase();
            // A non-zero CodUtente means the user picked an existing person in the form.
            if (frmParte.CodUtente != 0)
            {
                // se ho utilizzato un utente già esistente
                _tableAnagraficaUtente.ClearFields();
                // A new registry record with the imported name is still inserted, so that later
                // imports can find this name through NominativoPW.
                _tableAnagraficaUtente.Cognome.Value = cognome;
                _tableAnagraficaUtente.Nome.Value = nome;
                _tableAnagraficaUtente.CodTipoUtente.Value = tipoUtente;
                _tableAnagraficaUtente.NaturaGiuridica.Value = "";
                _tableAnagraficaUtente.CodImportPolisweb.Value = "Cassazione";
                _tableAnagraficaUtente.DataImportPW.Value = DateTime.Now;
                _tableAnagraficaUtente.OraImportPW.Value = DateTime.Now;
                _tableAnagraficaUtente.NominativoPW.Value = cognomeNome;
                _tableAnagraficaUtente.Insert();

                // inserisco in alias utenti il legame
                _tableAliasUtenti.ClearFields();
                // The alias row links the new record (IdAlias) to the chosen person (IdUtente);
                // later alias lookups then return the chosen person.
                _tableAliasUtenti.IdUtente.Value = frmParte.CodUtente;
                _tableAliasUtenti.IdAlias.Value = _tableAnagraficaUtente.CodUtente.Value;
                _tableAliasUtenti.DataCreazione.Value = DateTime.Now;
                _tableAliasUtenti.DataUltimaMod.Value = DateTime.Now;
                _tableAliasUtenti.Insert();

                // The chosen existing user is returned, not the record just inserted.
                return frmParte.CodUtente;
            }
            else
            {
                _tableAnagraficaUtente.ClearFields();
                // Otherwise the record is built from the form's data, including its legal nature
                // code, and the CodUtente held after Insert is returned.
                _tableAnagraficaUtente.Cognome.Value = parte.cognome;
                _tableAnagraficaUtente.Nome.Value = parte.nome;
                _tableAnagraficaUtente.CodTipoUtente.Value = tipoUtente;
                _tableAnagraficaUtente.NaturaGiuridica.Value = frmParte.NatGiuridica.Codice;
                _tableAnagraficaUtente.CodImportPolisweb.Value = "Cassazione";
                _tableAnagraficaUtente.DataImportPW.Value = DateTime.Now;
                _tableAnagraficaUtente.OraImportPW.Value = DateTime.Now;
                _tableAnagraficaUtente.NominativoPW.Value = cognomeNome;
                _tableAnagraficaUtente.Insert();

                return _tableAnagraficaUtente.CodUtente.Value;
            }
        }

        #endregion
         
        #region Gestione Tab cassazione Ricerca
        /// <summary>
        /// Builds the results grid columns once; the column names are the keys that the import
        /// methods read from the selected row.
        /// </summary>
        private void SetGridViewCassazioneRisultati()
        {
            // Returning when columns already exist makes repeated calls harmless and avoids
            // duplicate columns.
            if (dgvCassazioneRisultati.Columns.Count > 0)
                return;
            DataGridUtilty gestoreDataGrid = new DataGridUtilty(null);
            gestoreDataGrid.SetDefaults(dgvCassazioneRisultati);
            dgvCassazioneRisultati.Columns.Clear();

            // Each call passes a column name, a header and a bound property name; codpratica has
            // an empty header because it is hidden below.
            gestoreDataGrid.AddColonnaTesto(dgvCassazioneRisultati, "codpratica", "", "codpratica");
            gestoreDataGrid.AddColonnaTesto(dgvCassazioneRisultati, "NRG", "NRG", "NRG");
            gestoreDataGrid.AddColonnaTesto(dgvCassazioneRisultati, "NRGText", "NRGText", "NRGText");
            gestoreDataGrid.AddColonnaTesto(dgvCassazioneRisultati, "numeroricorso", "Numero", "numeroricorso");
            gestoreDataGrid.AddColonnaData(dgvCassazioneRisultati, "dataDeposito", "Data deposito", "dataDeposito");
            // The "Parti" column, shown with the header "Ricorrente", holds the text the import
            // methods split on "C/".
            gestoreDataGrid.AddColonnaTesto(dgvCassazioneRisultati, "Parti", "Ricorrente", "Parti");
            gestoreDataGrid.AddColonnaTesto(dgvCassazioneRisultati, "Sezione", "Sezione", "Sezione");
            gestoreDataGrid.AddColonnaTesto(dgvCassazioneRisultati, "Materia", "Materia", "Materia");
            gestoreDataGrid.AddColonnaData(dgvCassazioneRisultati, "dataUdienza", "Data udienza", "dataUdienza");
            gestoreDataGrid.AddColonnaTesto(dgvCassazioneRisultati, "tipoUdienza", "Tipo udienza", "tipoUdienza");
            gestoreDataGrid.AddColonnaTesto(dgvCassazioneRisultati, "Autorita", "Autorità", "Autorita");
            gestoreDataGrid.AddColonnaTesto(dgvCassazioneRisultati, "Localita", "Luogo", "Localita");

            // The code and number columns stay in the grid for lookups but are hidden from the
            // user.
            dgvCassazioneRisultati.Columns["codpratica"].Visible = false;
            dgvCassazioneRisultati.Columns["NRG"].Visible = false;
            dgvCassazioneRisultati.Columns["NRGText"].Visible = false;
            dgvCassazioneRisultati.Columns["numeroricorso"].Width = 100;
            dgvCassazioneRisultati.Columns["dataDeposito"].Width = 100;            
            dgvCassazioneRisultati.Columns["dataUdienza"].Width = 100;

        }
        #endregion
        #endregion
        #region Caricamento dati

        /// <summary>
        /// The combo is reloaded first, so the impersonated user can be selected among the fresh
        /// items.
        /// </summary>
        public void AggiornaElencoAvvocati()
        {
            AggiornaComboAvvocati();
            AggiornaAvvocatoCorrente(C_Avvocati);
        }
       
        private void AggiornaComboAvvocati()
        {
            // Reloads the study's lawyers into Avvocati with the given flags, then fills the combo
            // from them.
            Avvocati = DbUtils.GetAvvocatiStudio(false, false, false, true);
            CaricaComboAvvocati(C_Avvocati);
        }

        /// <summary>
        /// Reloads the saved queries list for the impersonated user, limited to Cassazione queries
        /// when a Cassazione tab is active. It checks the query saved as current and scrolls to it.
        /// Default sorting applies only on request and when no saved sort layout exists.
        /// </summary>
        public void AggiornaOlvInterrogazioni(bool UseDefaultSorting = false)
        {
            bool cassazione = false;
            // Either of the two Cassazione tabs switches the list to Cassazione queries.
            if (tabServices.SelectedTab.Name == tabCassazione.Name || 
                tabServices.SelectedTab.Name == tabCassazioneRicorsi.Name)
            {
                cassazione = true;
            }

            // Queries belong to the impersonated user, not necessarily the logged-in one.
            List<Polisquery> DATA = Polisquery.GetInterrogazioniPolisweb(SettingsUtente.CodUtenteImpersonato,cassazione);

            olvInterrogazioni.SetObjects(DATA);
            
            AggiornaAbilitazioneTasti();
            Polisquery selectedPoliq = null;
            // Only the first query whose ID equals the saved ID is checked; with no match nothing
            // is checked or scrolled to.
            foreach (Polisquery item in olvInterrogazioni.Objects)
            {
                if (item.ID == SettingsUtente.IdPolisqueryPolisweb)
                {
                    selectedPoliq = item;
                    olvInterrogazioni.CheckedObject = item;
                    break;
                }
            }
            // A saved sort layout takes precedence over the default sort by ente.
            if(UseDefaultSorting && !LayoutListView.HasSortingLayout(LayoutListView.Liste.Pol_FormPolisweb))
            {
                olvInterrogazioni.Sort(colEnte, SortOrder.Ascending);
            }
            
            // Scrolling happens after sorting, so the checked query stays visible in its final
            // place.
            if (selectedPoliq != null)
            {
                olvInterrogazioni.EnsureModelVisible(selectedPoliq);                
            }
        }
        
        /// <summary>
        /// Selects in C_Avvocati the first combo item whose CodUtente equals the impersonated user;
        /// with no match the selection is left unchanged.
        /// </summary>
        public void AggiornaAvvocatoCorrente(ComboBox Combo)
        {
            // The foreach casts every item to UtenteAgenda, so an item of any other type throws
            // InvalidCastException.
            foreach (UtenteAgenda item in Combo.Items)
            {
                if (item.CodUtente == SettingsUtente.CodUtenteImpersonato)
                {
                    C_Avvocati.SelectedItem = item;
                    return;
                }
            }
        }
        #endregion
    }
}
