using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Utilities;
using static Utilities.StoricoPw.Commons;
using ModificheParte = Utilities.StoricoPw.PartePratica.ModificheParte;

namespace PolisWeb
{
    partial class FormElencoPratiche
    {
        /// <summary>
        /// Gestisce i dati di una parte prelevati da SIECIC ed esegue le operazioni di aggiornamento dei dati e degli 
        /// abbinamenti anagrafica-pratica sul Polisweb.
        /// </summary>
        /// <param name="CodPratica">Codice della pratica del Polisweb</param>
        /// <param name="TipologiaUtente">Tipologia di parte</param>
        /// <param name="Parte">Informazioni sulla parte presenti in SIECIC</param>
        /// <param name="CanInsert">Indica se i dati possono essere inseriti</param>
        /// <param name="CanUpdate">Indica se i dati possono essere modificati</param>
        /// <param name="AvvocatiDomiciliatariAndCongiunti">Lista di avvocati presenti sul Polisweb domiciliatari o congiunti</param>
        /// <param name="NotePadre">Eventuali note provenienti da un altra parte correlata</param>
        private void GestisciParteSIECIC(int CodPratica, VarPolisWeb.TipoUtente TipologiaUtente, WebServicesTypes.InfoParte Parte, bool CanInsert, bool CanUpdate, List<VarUtilities.UtenteAgenda> AvvocatiDomiciliatariAndCongiunti, string NotePadre, List<long> PartiPolisweb)
        {
            // Cerco la parte nel polisweb
            List<ModificheParte> riscontri = DBUtils.GetPartiByCodiceFiscaleOrPiva(Parte.codiceFiscale, CodPratica);
            // A single tax-code match is taken as is; zero or several matches fall back to a name
            // lookup, so homonyms sharing no tax code can still match the first record by name.
            ModificheParte RiscontroParte =
                riscontri.Count == 1 ? riscontri[0] : GetAnagrafica(Parte, CodPratica);
            // Without a matching SIECIC profile nothing is inserted, linked or updated, and the
            // party is not added to PartiPolisweb, so a later unlink pass may detach it.
            WebServicesTypes.ProfiloParte ProfiloSIECIC = TrovaProfiloParteSiecic(Parte);
            if (ProfiloSIECIC == null)
                return;

            bool ParteNonPresente = RiscontroParte == null;
            // descrizioneLegale must not be null here, because Trim is called before the empty
            // check.
            bool HaAvvocato = !string.IsNullOrEmpty(ProfiloSIECIC.descrizioneLegale.Trim());

            // When CanInsert is false a missing party stays missing: no dialog is shown and
            // nothing is linked.
            if (ParteNonPresente && CanInsert)
            {
                // Se non c'è il riscontro ed è previsto il riconoscimento manuale di clienti
                // bisogna chiedere all'utente di scegliere un contatto in cui far confluire la 
                // parte processuale proveniente da SIECIC
                if (NecessarioInterventoUtente(TipologiaUtente))
                {
                    // The dialog only opens for SIECIC clients with a non-empty idParte; otherwise
                    // the result carries CodUtente -1 and none of the branches below applies,
                    // leaving RiscontroParte null.
                    IdentificazioneParte idParte = AskUserToCompleteData(Parte, TipologiaUtente,
                        riscontri, CodPratica);
                    if (idParte.parteIdentificata != null)
                    {
                        // A contact picked from the list counts as already present, so it is
                        // checked for an existing link and its data are updated like any found
                        // party.
                        ParteNonPresente = false;
                        RiscontroParte = idParte.parteIdentificata;
                    }
                    else if (idParte.CodUtente > 0)
                    {
                        ParteNonPresente = false;
                        // A positive code means the user chose an existing contact by code; it is
                        // loaded for this case and treated as found.
                        RiscontroParte = StoricoPolisweb.CreaStoricoParte(idParte.CodUtente, CodPratica, false);
                    }
                    else if (idParte.CodUtente == 0)
                        RiscontroParte = AggiungiParteSIECIC(CodPratica, Parte, TipologiaUtente, ProfiloSIECIC, idParte.naturaGiuridica);
                }
                else
                {
                    // Altrimenti se non è necessario il riconoscimento manuale aggiungo la parte automaticamente
                    RiscontroParte = AggiungiParteSIECIC(CodPratica, Parte, TipologiaUtente, ProfiloSIECIC, null);
                }
            }

            // The position code comes from the party type and narrows the link check, so the same
            // contact may hold separate links under different positions.
            int CodPosizioneProcessuale = WebServicesUtils.GetCodPosizioneProcessuale(Parte.tipo);
            // Short-circuit keeps RiscontroParte from being dereferenced when the party was not
            // found.
            bool ParteAbbinata = !ParteNonPresente &&
                                 EsisteAbbinamentoParte(RiscontroParte.CodUtente, CodPratica, CodPosizioneProcessuale);

            // A newly inserted party keeps ParteNonPresente true, so it is always linked here even
            // though it was just created.
            if (CanInsert && (ParteNonPresente || !ParteAbbinata))
            {
                // If the insert returned null, AbbinaParte receives null; its result decides
                // whether the party is counted as linked.
                ParteAbbinata = AbbinaParte(RiscontroParte, CodPratica, Parte, TipologiaUtente,
                                            false, CodPosizioneProcessuale, NotePadre);
            }

            // Only records that existed before this run are updated; freshly inserted ones already
            // carry the SIECIC data.
            if (!ParteNonPresente && CanUpdate)
                AggiornaAnagraficaSiecic(CodPratica, RiscontroParte, Parte, false, ProfiloSIECIC);
            // The lawyer note is written on the link row matching the position, so it needs the
            // link to exist first.
            if (HaAvvocato && ParteAbbinata && CanUpdate)
                AggiornaNotaAvvocato(RiscontroParte.CodUtente, CodPratica, CodPosizioneProcessuale, ProfiloSIECIC.descrizioneLegale.Trim());

            if (ParteAbbinata)
            {
                // Every linked party is collected so that parties absent from this list can be
                // unlinked at the end.
                PartiPolisweb.Add(RiscontroParte.CodUtente);
            }

            if (HaAvvocato)
            {
                // Se la parte ha anche un avvocato, lo trattiamo separatamente
                string CfPivaLegale = ProfiloSIECIC != null ? ProfiloSIECIC.codiceFiscaleLegale : "";
                // The lawyer is looked up by its own tax code; an empty code normally yields no
                // single match and falls back to the lawyer lists.
                List<ModificheParte> riscontriAvv = DBUtils.GetPartiByCodiceFiscaleOrPiva(CfPivaLegale, CodPratica);

                ModificheParte RiscontroAvvocato =
                    riscontriAvv.Count == 1 ? riscontriAvv[0] : GetAvvocatoSiecicSigp(CodPratica, Parte, AvvocatiDomiciliatariAndCongiunti);
                bool AvvocatoNonPresente = RiscontroAvvocato == null;

                if (AvvocatoNonPresente && CanInsert)
                {
                    // The new lawyer is typed with code 0, because no contact exists yet to derive
                    // the type from.
                    RiscontroAvvocato = AggiungiAvvocatoSIECIC(CodPratica, Parte, ProfiloSIECIC, GetTipoUtenteAvv(0, TipologiaUtente, true));
                }

                // Lawyers are linked with position 0, so the check matches any link of that
                // contact on the case.
                bool AvvocatoAffiliato = !AvvocatoNonPresente &&
                                         EsisteAbbinamentoParte(RiscontroAvvocato.CodUtente, CodPratica, 0);

                if (CanInsert && (AvvocatoNonPresente || !AvvocatoAffiliato))
                {
                    // The type is computed again with the real code, since the contact now exists;
                    // a null lawyer here would throw when CanInsert is true and the insert failed.
                    AvvocatoAffiliato = AbbinaParte(RiscontroAvvocato, CodPratica, Parte,
                        GetTipoUtenteAvv(RiscontroAvvocato.CodUtente, TipologiaUtente, false),
                        true, 0, "");
                }
                if (!AvvocatoNonPresente && CanUpdate)
                    AggiornaAnagraficaSiecic(CodPratica, RiscontroAvvocato, Parte, true, ProfiloSIECIC);
                if (AvvocatoAffiliato)
                    PartiPolisweb.Add(RiscontroAvvocato.CodUtente);
            }
        }

        /// <summary>
        /// Gestisce i dati di una parte prelevati da SIGP ed esegue le operazioni di aggiornamento dei dati e degli 
        /// abbinamenti anagrafica-pratica sul Polisweb.
        /// </summary>
        /// <param name="CodPratica">Codice della pratica del Polisweb</param>
        /// <param name="TipologiaUtente">Tipologia di parte</param>
        /// <param name="Parte">Informazioni sulla parte presenti in SIGP</param>
        /// <param name="CanInsert">Indica se i dati possono essere inseriti</param>
        /// <param name="CanUpdate">Indica se i dati possono essere modificati</param>
        /// <param name="AvvocatiDomiciliatariAndCongiunti">Lista di avvocati presenti sul Polisweb domiciliatari o congiunti</param>
        private void GestisciParteSIGP(int CodPratica, VarPolisWeb.TipoUtente TipologiaUtente, WebServicesTypes.InfoParte Parte, bool CanInsert, bool CanUpdate, List<VarUtilities.UtenteAgenda> AvvocatiDomiciliatariAndCongiunti, List<long> PartiPolisweb)
        {
            // Cerco la parte nel polisweb
            List<ModificheParte> riscontri = DBUtils.GetPartiByCodiceFiscaleOrPiva(Parte.codiceFiscale, CodPratica);
            // Same lookup as for SIECIC: a unique tax-code match, otherwise the first record found
            // by name.
            ModificheParte RiscontroParte =
                riscontri.Count == 1 ? riscontri[0] : GetAnagrafica(Parte, CodPratica);
            SigpTypes.ProfiloParte ProfiloSigp = TrovaProfiloParteSigp(Parte);
            // Without a SIGP profile the party is skipped and left out of PartiPolisweb.
            if (ProfiloSigp == null)
                return;

            bool ParteNonPresente = RiscontroParte == null;
            // avvocato must not be null here, because Trim is called before the empty check.
            bool HaAvvocato = !string.IsNullOrEmpty(ProfiloSigp.avvocato.Trim());

            if (ParteNonPresente && CanInsert)
            {
                // SIGP never asks the user; missing parties are always inserted automatically when
                // CanInsert is true.
                RiscontroParte = AggiungiParteSIGP(CodPratica, Parte, TipologiaUtente, ProfiloSigp);
            }

            int CodPosizioneProcessuale = WebServicesUtils.GetCodPosizioneProcessuale(Parte.tipo);
            // Short-circuit avoids dereferencing a null RiscontroParte.
            bool ParteAbbinata = !ParteNonPresente &&
                                 EsisteAbbinamentoParte(RiscontroParte.CodUtente, CodPratica, CodPosizioneProcessuale);

            // A newly inserted party still has ParteNonPresente set, so it is always linked.
            if (CanInsert && (ParteNonPresente || !ParteAbbinata))
            {
                ParteAbbinata = AbbinaParte(RiscontroParte, CodPratica, Parte, TipologiaUtente,
                                            false, CodPosizioneProcessuale, "");
            }

            // Only records that existed before this run are updated.
            if (!ParteNonPresente && CanUpdate)
                AggiornaAnagraficaSigp(CodPratica, RiscontroParte, Parte, ProfiloSigp);
            // The note goes on the link row of this position, so the party must already be linked.
            if (HaAvvocato && ParteAbbinata && CanUpdate)
                AggiornaNotaAvvocato(RiscontroParte.CodUtente, CodPratica, CodPosizioneProcessuale, ProfiloSigp.avvocato.Trim());

            if (ParteAbbinata)
            {
                PartiPolisweb.Add(RiscontroParte.CodUtente);
            }

            if (HaAvvocato)
            {
                // Se la parte ha anche un avvocato, lo trattiamo separatamente
                ModificheParte RiscontroAvvocato =
                    GetAvvocatoSiecicSigp(CodPratica, Parte, AvvocatiDomiciliatariAndCongiunti);
                bool AvvocatoNonPresente = RiscontroAvvocato == null;

                if (AvvocatoNonPresente && CanInsert)
                {
                    // Code 0 is passed because the contact does not exist yet.
                    RiscontroAvvocato = AggiungiAvvocatoSIGP(CodPratica, Parte, ProfiloSigp, GetTipoUtenteAvv(0, TipologiaUtente, true));
                }

                // Lawyers are linked with position 0, so any link of that contact on the case
                // counts.
                bool AvvocatoAffiliato = !AvvocatoNonPresente &&
                                         EsisteAbbinamentoParte(RiscontroAvvocato.CodUtente, CodPratica, 0);

                if (CanInsert && (AvvocatoNonPresente || !AvvocatoAffiliato))
                {
                    // The type is recomputed with the real code now that the contact exists.
                    AvvocatoAffiliato = AbbinaParte(RiscontroAvvocato, CodPratica, Parte,
                        GetTipoUtenteAvv(RiscontroAvvocato.CodUtente, TipologiaUtente, false),
                        true, 0, "");
                }

                // Unlike SIECIC, an existing SIGP lawyer's data are never updated; it is only
                // linked and counted.
                if (AvvocatoAffiliato)
                    PartiPolisweb.Add(RiscontroAvvocato.CodUtente);
            }
        }

        /// <summary>
        /// Le parti senza avvocato non vengono impostate come attive da Siecic o Sicid
        /// </summary>
        /// <param name="CodPratica"></param>
        public void AttivaPartiPratica(int CodPratica)
        {
            // Errors are shown to the user and not rethrown, so the caller continues to the client
            // check.
            try
            {
                // Only types that do not yet have a holder on this case are read, so holders
                // already set are never changed.
                formPolisWeb.DBManager.Command.CommandText = @"SELECT [ID-Progressivo], CodTipoUtente, CodPosizProcessuale FROM LinkParti WHERE CodPratica = @CodPratica AND CodTipoUtente NOT IN 
                    (SELECT DISTINCT(CodTipoUtente) FROM LinkParti WHERE CodPratica = @CodPratica AND IntestatarioPratica = 1) 
                    ORDER BY CodTipoUtente";
                formPolisWeb.DBManager.Command.Parameters.Clear();
                formPolisWeb.DBManager.Command.Parameters.AddWithValue("@CodPratica", CodPratica);
                // With no rows, every type already has a holder and nothing needs activating.
                DataTable dt = formPolisWeb.DBManager.RiempiDataTable(true);

                if (dt.Rows.Count == 0)
                    return;

                // Choosing by position applies only to SIECIC; other sources always take the first
                // row of each type.
                var GestisciPosizProcessuale = _parentFormPolisweb.queryCorrente.settore.Jpw == "JPW_SIECIC";

                var TutteLeParti = dt.Rows.Cast<DataRow>();

                // One group per user type. Example: rows of types 3,3,5 give two groups, and at
                // most two rows are activated.
                var TuttiIGruppiContipoUtente = TutteLeParti.GroupBy((DataRow Riga) =>
                        {
                            return Convert.ToInt16(Riga["CodTipoUtente"]);
                        }).
                        Select(grp => grp.ToList()).ToList();

                var IDPartiDaActivare = new List<long>(TuttiIGruppiContipoUtente.Count);

                foreach (var GruppoAttuale in TuttiIGruppiContipoUtente)
                {
                    DataRow rigaDaUsare = null;

                    // A single-row group needs no choice, so the position check runs only on
                    // groups of two or more rows.
                    if (GestisciPosizProcessuale && GruppoAttuale.Count > 1)
                    {
                        // Rileviamo se c'è un record con una posiz processuale da attivare
                        rigaDaUsare = GruppoAttuale.FirstOrDefault((DataRow RigaParte) =>
                        {
                            // DBNull is tested first because Convert.ToInt16 throws on DBNull.
                            return RigaParte["CodPosizProcessuale"] != DBNull.Value &&
                                   Convert.ToInt16(RigaParte["CodPosizProcessuale"]) == 11;
                        });
                    }
                    // With no position-11 row, the row with the lowest type in query order is
                    // used; groups are never empty, so First does not throw.
                    if (rigaDaUsare == null)
                        rigaDaUsare = GruppoAttuale.First();
                    if (rigaDaUsare != null)
                        IDPartiDaActivare.Add(Convert.ToInt64(rigaDaUsare["ID-Progressivo"]));
                }

                if (IDPartiDaActivare.Count > 0)
                {
                    // The IDs are longs read from the table, so the IN list holds only numbers.
                    // Example: IDs 12 and 40 give "12,40".
                    string parametri = string.Join(",", IDPartiDaActivare);
                    formPolisWeb.DBManager.Command.CommandText = "UPDATE LinkParti SET IntestatarioPratica = 1 WHERE [ID-Progressivo] IN (" + parametri + ")";
                    formPolisWeb.DBManager.Command.ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(
                    "Errore durante l'attivazione delle parti\n\nEccezione: " + ex.Message,
                    "ERRORE", MessageBoxButtons.OK, MessageBoxIcon.Error
                    );
            }
        }

        /// <summary>
        /// Abbina le Parti della pratica con le anagrafiche del Polisweb. 
        /// Se la Parte o l'avvocato non vengono trovati, verranno Inseriti sul Polisweb. 
        /// </summary>
        /// <param name="CodPratica">Codice della Pratica</param>
        /// <param name="AvvocatiDomiciliatariAndCongiunti">Lista degli avvocati della Rubrica utenze. 
        /// Serve per sapere se gli avvocati rilevati da WS Siecic sono già presenti e a quale Anagrafica sono associate.</param>
        /// <returns></returns>
        public bool AbbinaPartiPratica(int CodPratica, List<VarUtilities.UtenteAgenda> AvvocatiDomiciliatariAndCongiunti, Utilities.ConfigPolisweb.ConfigPolisweb.ConfigPratica? ImpostazioniUpdate)
        {
            // The flag is reset on each call; the handlers set it when they change data, and it is
            // the return value.
            PraticaModificata = false;
            PartiProcessate = new List<PartePratica>();

            // Without settings, insert, update and unlink are all allowed.
            bool AggiungiParti = ImpostazioniUpdate.HasValue ? ImpostazioniUpdate.Value.PartiAggiungiNuove : true;
            bool AggiornaParti = ImpostazioniUpdate.HasValue ? ImpostazioniUpdate.Value.PartiAggiornaEsistenti : true;
            bool ScollegaParti = ImpostazioniUpdate.HasValue ? ImpostazioniUpdate.Value.PartiScollegaNonEsistentiNelPw : true;

            try
            {
                // Milliseconds are dropped so that this timestamp matches values stored without
                // them.
                DataImportPW = DbUtils.GetDateWithoutMilliseconds(DateTime.Now);

                // Ordina le parti in modo da avere quelle omonime vicine per l'utente e automatizzare l'inserimento dei dati
                OrdinaParti(ref _recordDati.PF_listInfoParte, AvvocatiDomiciliatariAndCongiunti);

                // GetTipoUtente fills this list with the lawyers it recognises; they are linked
                // after the loop.
                List<VarUtilities.UtenteAgenda> AvvocatiRilevati = new List<VarUtilities.UtenteAgenda>();
                // Collects the contact codes linked during this run; the unlink step keeps only
                // these.
                List<long> PartiPolisweb = new List<long>();

                for (int i = 0; i < _recordDati.PF_listInfoParte.Count; i++)
                {
                    WebServicesTypes.InfoParte parteAttuale = _recordDati.PF_listInfoParte[i];
                    string NotePadre = "";

                    VarPolisWeb.TipoUtente TipologiaUtente = GetTipoUtente(
                        CodPratica, parteAttuale, AvvocatiDomiciliatariAndCongiunti, AvvocatiRilevati, ref NotePadre);

                    // An unknown sector handles no party, but the party is still added to
                    // PartiPolisweb's companion list PartiProcessate.
                    if (_parentFormPolisweb.queryCorrente.settore.Jpw == "JPW_SICID")
                    {
                        GestisciParteSICID(CodPratica, TipologiaUtente, parteAttuale, AggiungiParti, AggiornaParti, AvvocatiDomiciliatariAndCongiunti, PartiPolisweb);
                    }
                    else if (_parentFormPolisweb.queryCorrente.settore.Jpw == "JPW_SIECIC")
                    {
                        GestisciParteSIECIC(CodPratica, TipologiaUtente, parteAttuale, AggiungiParti, AggiornaParti, AvvocatiDomiciliatariAndCongiunti, NotePadre, PartiPolisweb);
                    }
                    else if (_parentFormPolisweb.queryCorrente.settore.Jpw == "JPW_SIGP")
                    {
                        GestisciParteSIGP(CodPratica, TipologiaUtente, parteAttuale, AggiungiParti, AggiornaParti, AvvocatiDomiciliatariAndCongiunti, PartiPolisweb);
                    }

                    PartiProcessate.Add(new PartePratica(parteAttuale, TipologiaUtente));
                }

                // Runs after the loop so that lawyers found from any party are linked once, and
                // their codes are added before the unlink.
                ControllaAssociazioneAvvocatiParte(CodPratica, AvvocatiRilevati, PartiPolisweb);
                AggiungiAvvocatoImpersonato(CodPratica, PartiPolisweb);

                // The unlink must come after every link step, or contacts linked in this run would
                // be detached.
                if (ScollegaParti)
                {
                    SganciaPartiNonPresentiNelPolisweb(CodPratica, PartiPolisweb);
                }

                // Attiva le parti con un Unico aungente disponibile e imposta l'unica parte presente in una porzione del processo
                AttivaPartiPratica(CodPratica);
                // Runs after activation so the client check sees the final holders.
                ControllaEsistenzaClientePratica(CodPratica);
            }
            catch (Exception ex)
            {
                // Both branches log the exception; only the display depends on whether the error
                // manager is active.
                if (formPolisWeb.ErrorManager.IsAttivo())
                {
                    AggiungiErrorePersonalizzato("Errore durante l'abbinamento delle parti della pratica",
                        Servizio.AbbinamentoPartiPratica);
                }
                else
                {
                    MessageBox.Show(
                        "Errore durante l'abbinamento delle parti della pratica.\n\nEccezione: " + ex.Message,
                        "ATTENZIONE", MessageBoxButtons.OK, MessageBoxIcon.Warning
                        );
                }
                GestioneErrori.WriteLogError(VarUtilities.LogType.Polisweb_Generic, ex, false);
            }

            // After an error this still returns whatever changes were flagged before the failure.
            return PraticaModificata;
        }

        /// <summary>
        /// Ordina le Parti in modo da avere quelle omonime vicine per l'utente, in modo da 
        /// automatizzare l'inserimento dei dati
        /// </summary>
        /// <param name="UnSorted"></param>
        private void OrdinaParti(ref List<WebServicesTypes.InfoParte> UnSorted,
            List<VarUtilities.UtenteAgenda> AvvocatiDomiciliatariAndCongiunti)
        {
            // Controllo che non sia null
            if (UnSorted == null)
                return;

            // Insertion sort by surname then name; each party is inserted at the position found by
            // the scan.
            List<WebServicesTypes.InfoParte> Sorted = new List<WebServicesTypes.InfoParte>();

            foreach (WebServicesTypes.InfoParte ParteAttuale in UnSorted)
            {
                int Scorr = 0;
                int strCmpCognome = 0, strCmpNome = 0;

                while (Scorr < Sorted.Count)
                {
                    // string.Compare is culture-sensitive and orders null before any string.
                    strCmpCognome = string.Compare(ParteAttuale.cognome, Sorted[Scorr].cognome);

                    if (strCmpCognome > 0)
                    {
                        // Ordinanomento crescente. Se la stringa dell'elemento in fondo
                        // è maggiore della stringa che stiamo ordinando, vuol dire che la stringa appena
                        // inserita viene dopo. Andare al prossimo elemento di cui fare il confronto
                        Scorr++;
                    }
                    else
                    {
                        strCmpNome = string.Compare(ParteAttuale.nome, Sorted[Scorr].nome);
                        if (strCmpNome > 0)
                        {
                            // Ordinanomento crescente. Se la stringa dell'elemento in fondo
                            // è maggiore della stringa che stiamo ordinando, vuol dire che la stringa appena
                            // inserita viene dopo. Andare al prossimo elemento di cui fare il confronto
                            Scorr++;
                        }
                        else
                        {
                            // Reaching here with both zero means same surname and name: a homonym.
                            if (strCmpCognome != 0 || strCmpNome != 0)
                            {
                                // Se i due elementi non sono uguali posso inserirli nelle posizioni corrette
                                break;
                            }
                            else
                            {
                                // Attiva il flag che indica che c'è un Omonimo. Indica che i dati devono essere 
                                // approfonditi
                                ParteAttuale.HasOmonimo = true;
                                // Both homonyms are flagged so later steps treat them as needing
                                // checks.
                                Sorted[Scorr].HasOmonimo = true;

                                // Homonyms without a lawyer move past the existing entry, so they
                                // end up after it.
                                if (string.IsNullOrEmpty(ParteAttuale.avvocato))
                                {
                                    // Non ha avvocato, quindi devo cercare un punto dove inserirlo in modo da 
                                    // avere gli omonimi vicini successivamente
                                    Scorr++;
                                }
                                else
                                {
                                    // A homonym whose lawyer is known stops here and goes before
                                    // the matching entry.
                                    if (CercaAvvocato(ParteAttuale.avvocato, AvvocatiDomiciliatariAndCongiunti) != 0)
                                    {
                                        // Abbiamo già trovato un punto per piazzare i dati in modo da avere
                                        // omonimo con avvocato insieme ad altro omonimo con o senza avvocato
                                        break;
                                    }

                                    Scorr++;
                                }
                            }
                        }
                    }
                }
                // Scorr equals Sorted.Count when no stop was found, so the party is appended.
                Sorted.Insert(Scorr, ParteAttuale);
            }

            // Dati ordinati
            UnSorted = Sorted;
        }

        /// <summary>
        /// Verifica se le anagrafiche degli avvocati sono registrate come PP in LinkParti e ne aggiunge nel caso non lo siano.
        /// </summary>
        /// <param name="codPratica"></param>
        /// <param name="AvvocatiRilevati"></param>
        private void ControllaAssociazioneAvvocatiParte(long CodPratica, List<VarUtilities.UtenteAgenda> AvvocatiRilevati, List<long> PartiPolisweb)
        {
            // Each recognised lawyer not yet linked under any position is linked as co-defender.
            foreach (var avvocato in AvvocatiRilevati)
            {
                if (!EsisteAbbinamentoParte(avvocato.CodUtente, CodPratica))
                {
                    // A temporary party is built from name and surname only, as the lawyer has no
                    // court record of its own.
                    WebServicesTypes.InfoParte InfoLegale = CreaAvvocatoTemp(avvocato.Nome, avvocato.Cognome);
                    var RiscontroAvv = StoricoPolisweb.CreaStoricoParte(avvocato.CodUtente, CodPratica, false);
                    AbbinaParte(RiscontroAvv, CodPratica, InfoLegale,
                        VarPolisWeb.TipoUtente.Codifensore, true, 0, "");
                    PartiPolisweb.Add(RiscontroAvv.CodUtente);
                }
            }
        }

        /// <summary>
        /// Controlla che la pratica abbia un intestatario. In caso contrario emette un messaggio di attenzione
        /// </summary>
        /// <param name="CodPratica">Codice Pratica</param>
        private void ControllaEsistenzaClientePratica(int CodPratica)
        {
            // For the "CUR" role no client warning is given.
            if (_parentFormPolisweb.queryCorrente.ruolo != "CUR")
            {
                if (!EsisteClientePratica(CodPratica))
                {
                    string RifINT = DBUtils.GetRiferimentoInterno(CodPratica);
                    if (formPolisWeb.ErrorManager.IsAttivo())
                    {
                        // With the error manager active, the warning is collected instead of
                        // shown.
                        AggiungiErrorePersonalizzato("La pratica con riferimento interno \"" + RifINT + "\" non ha nessun cliente ad essa collegato.", Servizio.AbbinamentoPartiPratica);
                    }
                    else
                    {
                        MessageBox.Show(
                            "La pratica con riferimento interno \"" + RifINT + "\" non ha nessun cliente ad essa collegato.\nSe nella sezione Profilo fascicolo sono presenti una o più parti che sono clienti, potrebbe essersi verificato un errore nel riconoscimento dell'avvocato delle stesse.",
                            "ATTENZIONE", MessageBoxButtons.OK, MessageBoxIcon.Warning
                            );
                    }
                }
            }
        }

        /// <summary>
        /// Chiede all'utente di inserire alcuni dati relativi ad una parte mancante.
        /// </summary>
        /// <param name="parte">Parte di cui completare le informazioni</param>
        /// <param name="TipologiaUtente">La tipologia dell'utente</param>
        /// <param name="Riscontri">Riscontri dei record che hanno lo stesso nome e cognome</param>
        private IdentificazioneParte AskUserToCompleteData(WebServicesTypes.InfoParte parte, VarPolisWeb.TipoUtente TipologiaUtente, List<ModificheParte> Riscontri, int codPratica)
        {
            // Read before the dialog because the dialog shows it to the user.
            string NumeroAnnoSubPro = WebServicesUtils.GetNumeroAnnoSubPro(codPratica);

            int Scelta = -1;
            NaturaGiuridica NaturaScelta = null;
            if (_parentFormPolisweb.queryCorrente.settore.Jpw == "JPW_SIECIC")
            {
                // Only SIECIC clients with a court id get the dialog; every other party returns
                // -1.
                if (parte.idParte.Length > 0 && TipologiaUtente == VarPolisWeb.TipoUtente.Cliente)
                {
                    FormCompletaDatiParte Dialog = new FormCompletaDatiParte(ref parte, NumeroAnnoSubPro, Riscontri);
                    Dialog.ShowDialog();

                    if (Dialog.ContattoIdentificatoDaElenco != null)
                    {
                        // La parte è stata identificata
                        return new IdentificazioneParte(Dialog.ContattoIdentificatoDaElenco);
                    }

                    // The code chosen in the dialog: 0 means create a new contact, a positive
                    // value means an existing one.
                    Scelta = Dialog.CodUtente;
                    NaturaScelta = Dialog.NatGiuridica;
                }
            }

            return new IdentificazioneParte(Scelta, NaturaScelta);
        }

        /// <summary>
        /// Aggiunge un messaggio di errore personalizzato.
        /// </summary>
        /// <param name="messaggioErrore">Testo del messaggio di errore.</param>
        /// <param name="ServizioTemporaneo">Servizio utilizzato solo in questa chiamata del metodo.</param>
        private void AggiungiErrorePersonalizzato(string messaggioErrore, Servizio ServizioTemporaneo)
        {
            // The current service is saved and restored so the message is filed under the
            // temporary service only.
            Servizio ServizioInizialeMod = formPolisWeb.ErrorManager.GetServizioCorrente();
            formPolisWeb.ErrorManager.SetServizioCorrente(ServizioTemporaneo);
            formPolisWeb.ErrorManager.AggiungiMexErrore(messaggioErrore, null);
            formPolisWeb.ErrorManager.SetServizioCorrente(ServizioInizialeMod);
        }

        // ******************************************************
        // **************************************************** *
        // ** Verifiche varie tra WSSiecic e Anagr locale  **** *
        // **************************************************** *
        // ******************************************************

        #region Controllo omonimie
        /// <summary>
        /// Controlla se c'è già la parte indicata come parametro nell'anagrafica.
        /// </summary>
        /// <param name="parte"></param>
        /// <returns></returns>
        public static ModificheParte GetAnagrafica(
            WebServicesTypes.InfoParte parte, int CodPratica)
        {
            ModificheParte retVal = null;

            string cmd =
                @"SELECT TOP 1 CodUtente, Nome, Cognome, CodiceFiscale, 
            Piva, FlagEnte, FlagSocieta, CodTipoUtente, NaturaGiuridica, DataNascita, RuoloSocietario, Insinuato,
            Indirizzo, Citta, Provincia, Cap, LuogoNascita, 
            Indirizzo_Ufficio, Citta_Ufficio, Provincia_Ufficio, Cap_Ufficio FROM AnagraficaUtente ";

            // Se il nome della Parte non è specificato, troviamo un risultato 
            // con lo stesso cognome e non abbia già un ruolo giuridico.
            // Unica società con lo stesso nome potrà avere è il Concomnio societario
            // già registrato come tale
            formPolisWeb.DBManager.Command.Parameters.Clear();

            // Without a name the surname alone is searched, excluding records with the PFI legal
            // nature.
            if (string.IsNullOrEmpty(parte.nome))
            {
                // An exact match on the user-set display name wins over the LIKE search.
                retVal = GetParteByNominativoPw(parte.cognome, CodPratica, true);

                if (retVal != null)
                    return retVal;

                cmd += @"WHERE Cognome LIKE @Cognome AND " +
                       "(NaturaGiuridica <> '" + NaturaGiuridica.NatGiur_PFI.Codice + @"')";
                formPolisWeb.DBManager.Command.Parameters.AddWithValue("Cognome", parte.cognome);
            }
            else if (string.IsNullOrEmpty(parte.cognome))
            {
                // Without a surname, the name is searched in the Cognome column.
                retVal = GetParteByNominativoPw(parte.nome, CodPratica, true);

                if (retVal != null)
                    return retVal;

                // The name is matched against Cognome, where a single-field name would be stored.
                cmd += @"WHERE Cognome LIKE @Nome AND " +
                       "(NaturaGiuridica <> '" + NaturaGiuridica.NatGiur_PFI.Codice + @"')";
                formPolisWeb.DBManager.Command.Parameters.AddWithValue("Nome", parte.nome);
            }
            else
            {
                // LIKE with no wildcards added matches on equality, except where the value itself
                // holds % or _.
                cmd += @"WHERE Cognome LIKE @Cognome AND Nome LIKE @Nome ";
                formPolisWeb.DBManager.Command.Parameters.AddWithValue("Cognome", parte.cognome);
                formPolisWeb.DBManager.Command.Parameters.AddWithValue("Nome", parte.nome);
            }

            try
            {
                formPolisWeb.DBManager.Command.CommandText = cmd;
                DataTable DTRecord = formPolisWeb.DBManager.RiempiDataTable(true);
                // Only the first row is used, so among several matches the result depends on
                // database order.
                if (DTRecord.Rows.Count > 0)
                {
                    retVal = StoricoPolisweb.CreaStoricoParte(DTRecord.Rows[0],
                        CodPratica, false, OperazioneParti.Nessuna);
                }
            }
            catch (Exception ex)
            {
                if (formPolisWeb.ErrorManager.IsAttivo())
                {
                    formPolisWeb.ErrorManager.AggiungiMexErrore("Errore durante la ricerca di una parte in rubrica.", ex);
                }
                else
                {
                    MessageBox.Show(
                        "Errore durante la ricerca di una parte in rubrica.\n\nEccezione: " + ex.Message,
                        "ERRORE", MessageBoxButtons.OK, MessageBoxIcon.Hand
                        );
                }
            }

            return retVal;
        }

        /// <summary>
        /// Restituisce una anagrafica in base al nome impostato dall'utente. 
        /// Controlla se la ricerca restituiesce un risultato univoco altrimenti null.
        /// </summary>
        /// <param name="NominativoPw"></param>
        /// <param name="CodPratica"></param>
        /// <returns></returns>
        private static ModificheParte GetParteByNominativoPw(string NominativoPw, long CodPratica, bool SoloUnivoco = false)
        {
            // A blank display name would match records with an empty name, so it returns null at
            // once.
            if (string.IsNullOrWhiteSpace(NominativoPw))
            {
                return null;
            }

            try
            {
                formPolisWeb.DBManager.Command.CommandText = "SELECT TOP 2 CodUtente, Nome, Cognome, CodiceFiscale, " +
                                                             "Piva, FlagEnte, FlagSocieta, CodTipoUtente, NaturaGiuridica, DataNascita, RuoloSocietario, Insinuato, " +
                                                             "Indirizzo, Citta, Provincia, Cap, LuogoNascita, " +
                                                             "Indirizzo_Ufficio, Citta_Ufficio, Provincia_Ufficio, Cap_Ufficio " +
                                                             "FROM AnagraficaUtente WHERE NominativoPW = @NominativoPW";
                formPolisWeb.DBManager.Command.Parameters.Clear();
                formPolisWeb.DBManager.Command.Parameters.AddWithValue("NominativoPW", NominativoPw);

                DataTable DTRecord = formPolisWeb.DBManager.RiempiDataTable(true);

                // TOP 2 is enough to tell a unique match from several. With SoloUnivoco only a
                // unique one is returned; a lawyer's lookup takes the first, as a null there adds
                // a new contact on every run.
                if (DTRecord.Rows.Count == 1 || (!SoloUnivoco && DTRecord.Rows.Count > 0))
                    return StoricoPolisweb.CreaStoricoParte(DTRecord.Rows[0],
                        CodPratica, false, OperazioneParti.Nessuna);
            }
            catch (Exception ex)
            {
                if (formPolisWeb.ErrorManager.IsAttivo())
                {
                    formPolisWeb.ErrorManager.AggiungiMexErrore("Errore durante la ricerca di un nominativo Polisweb.", ex);
                }
                else
                {
                    MessageBox.Show(
                        "Errore durante la ricerca di un nominativo Polisweb.\n\nEccezione: " + ex.Message,
                        "ERRORE", MessageBoxButtons.OK, MessageBoxIcon.Hand
                        );
                }
            }

            return null;
        }
        #endregion

        /// <summary>
        /// Controlla se c'è un cliente tra le parti che hanno l'intestatario.
        /// </summary>
        /// <param name="TipologiaUtente"></param>
        /// <param name="codPratica"></param>
        /// <returns></returns>
        private bool EsisteIntestatarioPratica(VarPolisWeb.TipoUtente TipologiaUtente, long codPratica)
        {
            try
            {
                // Checks whether this type already holds a holder row on the case.
                formPolisWeb.DBManager.Command.CommandText =
                    @"SELECT TOP 1 [ID-Progressivo] FROM LinkParti WHERE CodPratica = @CodPratica 
                    AND CodTipoUtente = @CodTipoUtente AND IntestatarioPratica = @IntestatarioPratica";
                formPolisWeb.DBManager.Command.Parameters.Clear();
                formPolisWeb.DBManager.Command.Parameters.AddWithValue("@CodPratica", codPratica);
                formPolisWeb.DBManager.Command.Parameters.AddWithValue("@CodTipoUtente", (int)TipologiaUtente);
                formPolisWeb.DBManager.Command.Parameters.AddWithValue("@IntestatarioPratica", 1);

                return formPolisWeb.DBManager.RiempiDataTable(true).Rows.Count > 0;
            }
            catch (Exception ex)
            {
                if (formPolisWeb.ErrorManager.IsAttivo())
                {
                    formPolisWeb.ErrorManager.AggiungiMexErrore("Errore durante la ricerca dell'intestatario di una pratica.", ex);
                }
                else
                {
                    MessageBox.Show(
                        "Errore durante la ricerca dell'intestatario di una pratica.\n\nEccezione: " + ex.Message,
                        "ERRORE", MessageBoxButtons.OK, MessageBoxIcon.Hand
                        );
                }
                // An error is reported as having no holder.
                return false;
            }
        }

        /// <summary>
        /// Aggiorna il campo NOTE della parte in base al parametro CodPosizioneProcessuale..<br />
        /// Può essere utilizzato per gli avvocati
        /// </summary>
        /// <param name="CodUtente"></param>
        /// <param name="DescrizioneLegale"></param>
        /// <returns></returns>
        private bool AggiornaNotaAvvocato(long CodUtente, int CodPratica, int CodPosizioneProcessuale, string DescrizioneLegale)
        {
            string NotaInserimento = "";
            int SortProgr = 0;

            try
            {
                formPolisWeb.DBManager.Command.CommandText =
                    @"SELECT [ID-Progressivo] as ID, [Note] FROM LinkParti WHERE CodPratica = @CodPratica AND
                        CodUtente = @CodUtente AND CodPosizProcessuale = @CodPosizProcessuale";
                formPolisWeb.DBManager.Command.Parameters.Clear();
                formPolisWeb.DBManager.Command.Parameters.AddWithValue("@CodPratica", CodPratica);
                formPolisWeb.DBManager.Command.Parameters.AddWithValue("@CodUtente", CodUtente);
                formPolisWeb.DBManager.Command.Parameters.AddWithValue("@CodPosizProcessuale", CodPosizioneProcessuale);
                DataTable dt = formPolisWeb.DBManager.RiempiDataTable(true);

                if (dt.Rows.Count > 0)
                {
                    NotaInserimento = dt.Rows[0]["Note"].ToString();
                    SortProgr = Convert.ToInt32(dt.Rows[0]["ID"]);

                    // A note that already contains the lawyer, in any letter case, is left
                    // untouched.
                    if (!StringExtensions.ContainsIgnoreCase(NotaInserimento, DescrizioneLegale))
                    {
                        // Inserisco o aggiorno la nota legale
                        NotaInserimento = NotaInserimento.Replace("Avvocato: ", "Avvocati: ");
                        if (!string.IsNullOrEmpty(NotaInserimento))
                            NotaInserimento += ", ";
                        NotaInserimento += DescrizioneLegale;

                        formPolisWeb.DBManager.Command.CommandText = @"UPDATE LinkParti SET [Note] = @Note WHERE [ID-Progressivo] = @ID";
                        formPolisWeb.DBManager.Command.Parameters.Clear();
                        formPolisWeb.DBManager.Command.Parameters.AddWithValue("@Note", NotaInserimento);
                        formPolisWeb.DBManager.Command.Parameters.AddWithValue("@ID", SortProgr);
                        // Returns true only when exactly one row was updated.
                        return formPolisWeb.DBManager.Command.ExecuteNonQuery() == 1;
                    }
                }
            }
            catch (Exception ex)
            {
                if (formPolisWeb.ErrorManager.IsAttivo())
                {
                    formPolisWeb.ErrorManager.AggiungiMexErrore("Errore durante l'aggiornamento delle note relative all'avvocato.", ex);
                }
                else
                {
                    MessageBox.Show(
                        "Errore durante l'aggiornamento delle note relative all'avvocato\n\nEccezione: " + ex.Message,
                        "ERRORE", MessageBoxButtons.OK, MessageBoxIcon.Hand
                        );
                }
            }

            return false;
        }

        /// <summary>
        /// Restituisce true se l'anagrafica è abbinata con la pratica, altrimenti false
        /// </summary>
        /// <param name="CodUtente"></param>
        /// <returns></returns>
        private bool EsisteAbbinamentoParte(long CodUtente, long CodPratica, int CodPosizioneProcessuale = 0)
        {
            bool retVal = false;

            try
            {
                formPolisWeb.DBManager.Command.CommandText =
                    "SELECT * FROM LinkParti WHERE CodPratica = @CodPratica AND CodUtente = @CodUtente ";
                formPolisWeb.DBManager.Command.Parameters.Clear();
                formPolisWeb.DBManager.Command.Parameters.AddWithValue("@CodPratica", CodPratica);
                formPolisWeb.DBManager.Command.Parameters.AddWithValue("@CodUtente", CodUtente);

                // Position 0 means "any position", so the check then ignores the position.
                if (CodPosizioneProcessuale != 0)
                {
                    // The space at the end of the base query keeps this AND clause separated.
                    formPolisWeb.DBManager.Command.CommandText += "AND CodPosizProcessuale = @CodPosizProcessuale";
                    formPolisWeb.DBManager.Command.Parameters.AddWithValue("@CodPosizProcessuale", CodPosizioneProcessuale);
                }

                DataTable dt = formPolisWeb.DBManager.RiempiDataTable(true);

                if (dt.Rows.Count > 0)
                {
                    retVal = true;
                }
            }
            catch (Exception ex)
            {
                // On error false is returned, so callers may try to link again.
                if (formPolisWeb.ErrorManager.IsAttivo())
                {
                    formPolisWeb.ErrorManager.AggiungiMexErrore("Errore durante la ricerca di un abbinamento anagrafica-pratica.", ex);
                }
                else
                {
                    MessageBox.Show(
                        "Errore durante la ricerca di un abbinamento anagrafica-pratica.\n\nEccezione: " + ex.Message,
                        "ERRORE", MessageBoxButtons.OK, MessageBoxIcon.Hand
                        );
                }
            }

            return retVal;
        }
    }
}
