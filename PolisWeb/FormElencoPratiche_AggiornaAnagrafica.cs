/*
 * Imports parties and their personal data from PolisWeb into the local database. It links a party
 * to a pratica in LinkParti, fills NominativoPW, fiscal code, VAT number and addresses in
 * AnagraficaUtente from profiles downloaded for the SIECIC or SIGP sectors, and refreshes the
 * pratica, pratica-data and foro records. Profile lookup (TrovaProfiloParte*) feeds
 * AggiornaAnagrafica*, and both of those end in UpdateAnagraficaDb. Every query goes through the
 * single shared formPolisWeb.DBManager.Command, so each step clears the parameters and sets
 * CommandText before executing. While AggiornaTuttoRunning is set, changes are also recorded as
 * before/after pairs in the last ModificheFascicolo of the current interrogation. Failures caught
 * here go to ErrorManager when it is active, otherwise to a message box.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Utilities;
using static PolisWeb.VarPolisWeb;
using Utilities.StoricoPw;
using System.Web;
using static Utilities.ConfigPolisweb.ConfigPolisweb;

/*
 * Le note sull'avvocato non vengono sovrascritte da quelle passate da polisweb,
 * perchè le note sull'avvocato possono essere aggiornate tramite "Attributi pratica"
 * e le eventuali note inserite da polisweb sarebbero distrutte ad ogni aggiornamento
 */

namespace PolisWeb
{
    public partial class FormElencoPratiche : Form
    {
        // Aggiunge su db l'abbinamento della parte passata con la pratica
        // e, se mancante, aggiorna il nominativo polisweb della parte
        //
        //Parametri:
        //IsAvvocato = true se Avvocato, false se Parte
        private bool AbbinaParte(Utilities.StoricoPw.PartePratica.ModificheParte UtenteDaAbbinare, long codPratica, WebServicesTypes.InfoParte parte, VarPolisWeb.TipoUtente TipologiaUtente, bool IsAvvocato, int codPosizioneProcessuale = 0, string NoteParte = "")
        {
            // The method inserts one LinkParti row and returns true only when ExecuteNonQuery
            // reports exactly one affected row. error keeps the exception text for the message box
            // and InnerException keeps the exception itself for ErrorManager. row stays 0 on any
            // failure, including a null idParte, which throws at the Length check inside the try.
            string error = "";
            string sql = "";
            int row = 0;

            // The default note applies only when the caller passed no notes, the party is not a
            // lawyer and parte.avvocato has text. In that case the note becomes "Avvocato: "
            // followed by that name. Notes passed explicitly are kept unchanged, and lawyers never
            // get this default.
            if (NoteParte == "" && !IsAvvocato && !String.IsNullOrEmpty(parte.avvocato))
                NoteParte = "Avvocato: " + parte.avvocato;

            // A nonzero position passed by the caller is kept. Otherwise the position is derived
            // from parte.tipo.
            if (codPosizioneProcessuale == 0 && TipologiaUtente != VarPolisWeb.TipoUtente.AvvControparte)
            {
                //se TipologiaUtente=AvvControparte, codPosizioneProcessuale resta 0
                codPosizioneProcessuale = WebServicesUtils.GetCodPosizioneProcessuale(parte.tipo);
            }

            Exception InnerException = null;
            try
            {
                // The command object is shared by every method in this class. Clearing its
                // parameters first keeps values left by a previous query out of this insert.
                formPolisWeb.DBManager.Command.Parameters.Clear();

                formPolisWeb.DBManager.Command.Parameters.AddWithValue("CodPratica", codPratica);
                formPolisWeb.DBManager.Command.Parameters.AddWithValue("CodUtente", UtenteDaAbbinare.CodUtente);
                formPolisWeb.DBManager.Command.Parameters.AddWithValue("CodTipoUtente", (int)TipologiaUtente);
                // This method always writes IntestatarioPratica as 0.
                formPolisWeb.DBManager.Command.Parameters.AddWithValue("IntestatarioPratica", (int)0);
                formPolisWeb.DBManager.Command.Parameters.AddWithValue("CodPosizProcessuale", (int)codPosizioneProcessuale);

                // The same DataImportPW instant is split into a date column and a time-of-day
                // column.
                formPolisWeb.DBManager.Command.Parameters.AddWithValue("DataImportPW", DataImportPW.Date);
                formPolisWeb.DBManager.Command.Parameters.AddWithValue("OraImportPW", DataImportPW.TimeOfDay);

                formPolisWeb.DBManager.Command.Parameters.AddWithValue("Note", NoteParte);

                // A non-empty idParte adds one extra column: IdParteCliente for lawyers, IdParte
                // for parties. @IdParte is added only in this branch, so the parameter list always
                // matches the column list of the chosen INSERT.
                if (parte.idParte.Length > 0)
                {
                    formPolisWeb.DBManager.Command.Parameters.AddWithValue("IdParte", parte.idParte);
                    String campoIdParte = (IsAvvocato) ? "IdParteCliente" : "IdParte";

                    sql = "INSERT INTO LinkParti (CodPratica,CodUtente,CodTipoUtente,IntestatarioPratica,CodPosizProcessuale, DataImportPW, OraImportPW, [Note], " + campoIdParte + ") ";
                    sql += "VALUES(@CodPratica,@CodUtente,@CodTipoUtente,@IntestatarioPratica,@CodPosizProcessuale,@DataImportPW,@OraImportPW,@Note,@IdParte)";
                }
                else
                {
                    sql = "INSERT INTO LinkParti (CodPratica,CodUtente,CodTipoUtente,IntestatarioPratica,CodPosizProcessuale, DataImportPW, OraImportPW, [Note]) ";
                    sql += "VALUES(@CodPratica,@CodUtente,@CodTipoUtente,@IntestatarioPratica,@CodPosizProcessuale,@DataImportPW,@OraImportPW,@Note)";
                }

                formPolisWeb.DBManager.Command.CommandText = sql;
                row = formPolisWeb.DBManager.Command.ExecuteNonQuery();

                // On success PraticaModificata is raised for the caller. The history step below
                // runs only during a full update.
                if (row == 1)
                {
                    PraticaModificata = true;
                    if (formPolisWeb.AggiornaTuttoRunning)
                    {
                        /*INSERIRE LA PARTE SE NON ESISTE FRA LE MODIFICHE PARTI*/
                        Utilities.StoricoPw.ModificheFascicolo ModificheFasc = formPolisWeb.InterrogazioneCorrente.StoricoInterrogazione.FascicoliInteressati.Last();
                        // The user is not added if the same CodUtente is already logged as
                        // InsertAndAbbinamento in this fascicolo, so a party inserted and linked
                        // in this cycle is not listed twice.
                        bool GiaPresenteMp = ModificheFasc.ModificheParti.Any(delegate(Utilities.StoricoPw.PartePratica Mp)
                        {
                            return (
                                        Mp.CodUtente == UtenteDaAbbinare.CodUtente &&
                                        Mp.OperazioneEffettuata == Commons.OperazioneParti.InsertAndAbbinamento
                                   );
                        });
                        if (!GiaPresenteMp)
                        {
                            // UtenteDaAbbinare is changed in place before it is wrapped. The
                            // caller's object therefore also carries PostSincronizzazione = true
                            // and AbbinamentoPratica afterwards.
                            UtenteDaAbbinare.PostSincronizzazione = true;
                            UtenteDaAbbinare.OperazioneEffettuata = Commons.OperazioneParti.AbbinamentoPratica;
                            ModificheFasc.ModificheParti.Add(new Utilities.StoricoPw.PartePratica(UtenteDaAbbinare));
                        }
                    }
                }
                
            }
            catch (Exception ex)
            {
                // Forces the failure path below even if the insert had already run.
                row = 0;
                error = "\n\nEccezione: " + ex.Message;
                InnerException = ex;
            }

            if (row == 1)
            {
                // The name update is skipped only when IsAvvocato is true and the type is
                // AvvStudio. A counterparty lawyer, or a party passed with IsAvvocato false, still
                // reaches it.
                if (!IsAvvocato || TipologiaUtente != VarPolisWeb.TipoUtente.AvvStudio)
                {
                    InserisciNominativoPWifNotExist(UtenteDaAbbinare.CodUtente, parte, IsAvvocato);
                }
            }

            // row is 0 either after an exception or when the insert touched no row. In the second
            // case error is empty and InnerException is null.
            if (row == 0)
            {
                String cognomeenome = parte.cognome + "   " + parte.nome;

                if (formPolisWeb.ErrorManager.IsAttivo())
                {
                    formPolisWeb.ErrorManager.AggiungiMexErrore("Errore durante l'abbinamento della parte '" + cognomeenome + "' con la pratica con riferimento interno '" + DBUtils.GetRiferimentoInterno(codPratica) + "'", InnerException);
                }
                else
                {
                    MessageBox.Show("Errore durante la procedura di abbinamento della parte\n'" + cognomeenome + "'\ncon la pratica con riferimento interno '" + DBUtils.GetRiferimentoInterno(codPratica) + "'\n\n" + error, "ERRORE", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }

            return (row == 1);
        }

        /// <summary>
        /// Fa in modo che se nn ci sono dati di nominativoPolisweb li prenda dalla parte
        /// </summary>
        private void InserisciNominativoPWifNotExist(long CodUtente, WebServicesTypes.InfoParte parte, bool IsAvvocato)
        {
            // Only the JPW_SIECIC sector with a non-empty descrizione writes anything. Every other
            // call returns without touching the database.
            if (_parentFormPolisweb.queryCorrente.settore.Jpw == "JPW_SIECIC" && !String.IsNullOrEmpty(parte.descrizione))
            {
                try
                {
                    // The WHERE clause fills only a NominativoPW that is null or empty, so a
                    // stored name is never replaced and repeated calls change nothing after the
                    // first write.
                    formPolisWeb.DBManager.Command.CommandText = "UPDATE AnagraficaUtente SET NominativoPW = @NominativoPW " +
                    "WHERE CodUtente = @CodUtente AND (NominativoPW IS NULL OR NominativoPW = '')";

                    formPolisWeb.DBManager.Command.Parameters.Clear();
                    // Lawyers get parte.avvocato as their name and parties get parte.descrizione.
                    formPolisWeb.DBManager.Command.Parameters.AddWithValue("@NominativoPW", (IsAvvocato) ? parte.avvocato : parte.descrizione);
                    formPolisWeb.DBManager.Command.Parameters.AddWithValue("@CodUtente", CodUtente);
                    formPolisWeb.DBManager.Command.ExecuteNonQuery();
                }
                catch (Exception ex)
                {
                    // The failure is reported but not rethrown, so AbbinaParte still returns true
                    // because the link row is already in place.
                    if (formPolisWeb.ErrorManager.IsAttivo())
                    {
                        formPolisWeb.ErrorManager.AggiungiMexErrore("Errore durante l'aggiornamento del nominativo polisweb di una parte. Codice utente: " + CodUtente.ToString(), ex);
                    }
                    else
                    {
                        MessageBox.Show("Si è verificato un errore durante l'aggiornamento del nominativo polisweb di una parte. Codice utente: " + CodUtente.ToString() + "\n\nEccezione:  " + ex.Message, "ERRORE", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
            }
        }

        /// <summary>
        /// Picks the profile whose idParte equals the party's, ignoring case. A match counts as
        /// exact when it is the only idParte match, or when exactly one candidate also has
        /// descrizioneLegale equal to parte.avvocato. Any match that is not exact is removed from
        /// listaProfiliPartiSiecic once returned.
        /// </summary>
        private WebServicesTypes.ProfiloParte TrovaProfiloParteSiecic(WebServicesTypes.InfoParte Parte)
        {
            bool AggiuntoEsatto = false;
            int idxMatch = -1;
            // The returned indexes address listaProfiliPartiSiecic directly and are used below
            // with ElementAt and RemoveAt.
            List<int> matchIdx = _parentFormPolisweb.listaProfiliPartiSiecic.FindIndexes(Prof => Prof.idParte.EqualsIgnoreCase(Parte.idParte));
            if (matchIdx.Count > 0)
            {
                if (matchIdx.Count == 1)
                {
                    idxMatch = matchIdx.First();
                    AggiuntoEsatto = true;
                }
                else
                {
                    // Several profiles share the idParte, so the lawyer name breaks the tie.
                    List<int> ExatMatchIdx = _parentFormPolisweb.listaProfiliPartiSiecic.FindIndexes(Prof => Prof.idParte.EqualsIgnoreCase(Parte.idParte) && Prof.descrizioneLegale.EqualsIgnoreCase(Parte.avvocato));
                    if (ExatMatchIdx.Count == 1)
                    {
                        idxMatch = ExatMatchIdx.First();
                        AggiuntoEsatto = true;
                    }
                    else if (ExatMatchIdx.Count > 1)
                    {
                        // Several candidates match both idParte and lawyer. The first one is used
                        // but not treated as exact, so it is removed.
                        idxMatch = ExatMatchIdx.First();
                    }
                    else
                    {
                        // No candidate matches the lawyer name. The first idParte match is the
                        // fallback and is removed.
                        idxMatch = matchIdx.First();
                    }
                }
            }

            if (idxMatch >= 0)
            {
                WebServicesTypes.ProfiloParte profilo = _parentFormPolisweb.listaProfiliPartiSiecic.ElementAt(idxMatch);
                // For example, the list holds A(id 7, lawyer X) and B(id 7, lawyer Y), and the
                // party has id 7 with lawyer Z. No lawyer name matches, so A is returned and
                // removed. A later lookup for id 7 finds only B, which is a single match, exact,
                // and kept.
                if (!AggiuntoEsatto)
                {
                    //Se non va bene, lo tolgo, così quando ci andrà bene, lo troverà subito
                    _parentFormPolisweb.listaProfiliPartiSiecic.RemoveAt(idxMatch);
                }
                return profilo;
            }
            else
            {
                // No profile has this idParte. The lookup is reported and null is returned;
                // AggiornaAnagraficaSiecic accepts null and passes blank values on.
                if (formPolisWeb.ErrorManager.IsAttivo())
                {
                    formPolisWeb.ErrorManager.AggiungiMexErrore("Errore durante la ricerca di un profilo parte.", null);
                }
                else
                {
                    MessageBox.Show("Errore durante la ricerca di un profilo parte.", "ERRORE", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                return null;
            }
        }

        /// <summary>
        /// Uses the same selection and removal rules as TrovaProfiloParteSiecic, over
        /// listaProfiliPartiSigp. The tie is broken by the profile's avvocato field instead of
        /// descrizioneLegale.
        /// </summary>
        private SigpTypes.ProfiloParte TrovaProfiloParteSigp(WebServicesTypes.InfoParte Parte)
        {
            bool AggiuntoEsatto = false;
            int idxMatch = -1;
            List<int> matchIdx = _parentFormPolisweb.listaProfiliPartiSigp.FindIndexes(Prof => Prof.idParte.EqualsIgnoreCase(Parte.idParte));
            if (matchIdx.Count > 0)
            {
                if (matchIdx.Count == 1)
                {
                    idxMatch = matchIdx.First();
                    AggiuntoEsatto = true;
                }
                else
                {
                    List<int> ExatMatchIdx = _parentFormPolisweb.listaProfiliPartiSigp.FindIndexes(Prof => Prof.idParte.EqualsIgnoreCase(Parte.idParte) && Prof.avvocato.EqualsIgnoreCase(Parte.avvocato));
                    if (ExatMatchIdx.Count == 1)
                    {
                        idxMatch = ExatMatchIdx.First();
                        AggiuntoEsatto = true;
                    }
                    else if (ExatMatchIdx.Count > 1)
                    {
                        idxMatch = ExatMatchIdx.First();
                    }
                    else
                    {
                        idxMatch = matchIdx.First();
                    }
                }
            }

            if (idxMatch >= 0)
            {
                SigpTypes.ProfiloParte profilo = _parentFormPolisweb.listaProfiliPartiSigp.ElementAt(idxMatch);
                if (!AggiuntoEsatto)
                {
                    //Se non va bene, lo tolgo, così quando ci andrà bene, lo troverà subito
                    _parentFormPolisweb.listaProfiliPartiSigp.RemoveAt(idxMatch);
                }
                return profilo;
            }
            else
            {
                if (formPolisWeb.ErrorManager.IsAttivo())
                {
                    formPolisWeb.ErrorManager.AggiungiMexErrore("Errore durante la ricerca di un profilo parte.", null);
                }
                else
                {
                    MessageBox.Show("Errore durante la ricerca di un profilo parte.", "ERRORE", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                return null;
            }
        }

        //ritorna true se ha aggiornato qualcosa
        private bool AggiornaAnagraficaSiecic(long Codpratica, Utilities.StoricoPw.PartePratica.ModificheParte DaAggiornare, WebServicesTypes.InfoParte parte, bool isAvvocatoSiecic, WebServicesTypes.ProfiloParte profilo)
        {
            // For lawyers the fiscal code comes from codiceFiscaleLegale, for parties from codice,
            // and it is empty when there is no profile.
            string cfavvSiecic = (profilo == null) ? "" : (isAvvocatoSiecic) ? GetCodFiscOnlyIfValid(profilo.codiceFiscaleLegale) : GetCodFiscOnlyIfValid(profilo.codice); //se c'è il cf lo uso se no uso partita iva oppure lascio vuoto ;-
            // For example, a company with an 11-character code gets the same string in both
            // CodiceFiscale and PartitaIva. A 16-character code of a natural person fills only
            // CodiceFiscale, and lawyers never get a VAT number here.
            string pivaavvSiecic = (!isAvvocatoSiecic && cfavvSiecic.Length == 11 && !DaAggiornare.NaturaGiur.IsPersonaFisica()) ? cfavvSiecic : ""; //usare come partita iva il cf solo se è di 11 cifre (altrimenti err. 'Partita IVA non corretta!'...)

            if (profilo != null)
            {
                // Lawyers receive only the office (Ufficio) address fields and parties only the
                // home address fields. The other group is passed as empty strings.
                if (isAvvocatoSiecic)
                {
                    return UpdateAnagraficaDb(Codpratica, DaAggiornare, DataImportPW, parte.dataNascita, cfavvSiecic, pivaavvSiecic, "", "", "", "", profilo.indirizzoAvv, profilo.localitaAvv, profilo.provinciaAvv, profilo.capAvv);
                }
                else
                {
                    return UpdateAnagraficaDb(Codpratica, DaAggiornare, DataImportPW, parte.dataNascita, cfavvSiecic, pivaavvSiecic, profilo.indirizzoParte, profilo.localitaParte, profilo.provinciaParte, profilo.capParte, "", "", "", "");
                }
            }
            else
            {
                // With no profile, only empty strings and the party's birth date reach
                // UpdateAnagraficaDb. Whether that counts as a change is left to its comparison.
                return UpdateAnagraficaDb(Codpratica, DaAggiornare, DataImportPW, parte.dataNascita, "", "", "", "", "", "", "", "", "", "");
            }
        }

        // Dati presi di solito da profilo parte, fa un update solo se almeno un campo è diverso
        //ritorna true se ha aggiornato, false se non ha aggiornato perchè non ha trovato nessun campo da aggiornare
        //in caso di errore ritorna false (non c'è nessun modo di separare i due casi... 
        //l'anagrafica di un avvocato dello studio non viene MAI aggiornata
        private bool UpdateAnagraficaDb(long CodPratica, Utilities.StoricoPw.PartePratica.ModificheParte AnagraficaAttuale, DateTime DataImportPW, DateTime? DataNascita, string CodiceFiscale = "", string PartitaIva = "", string Indirizzo = "", string Citta = "", string Provincia = "", string Cap = "", string IndirizzoUfficio = "", string CittaUfficio = "", string ProvinciaUfficio = "", string CapUfficio = "")
        {
            // The method builds the after-state, writes AnagraficaUtente only when something
            // differs, then logs the change. It returns false both when nothing changed and on
            // error.
            try
            {
                //formatta la stringa con il cap, se è un numero con zeri in testa gli mette... se è alfanumerico c'è l'eccezione... così almeno formatta bene anche per i cap esteri, che possono avere caratteri
                Cap = GetCapOnlyIfValid(Cap);
                CapUfficio = GetCapOnlyIfValid(CapUfficio);
                // Dopo is the after-state built from the current record plus the new values. It is
                // compared with AnagraficaAttuale below and is also the source of every written
                // field.
                Utilities.StoricoPw.PartePratica.ModificheParte Dopo = new Utilities.StoricoPw.PartePratica.ModificheParte(AnagraficaAttuale, CodiceFiscale, PartitaIva, Indirizzo, Citta, Provincia, Cap, IndirizzoUfficio, CittaUfficio, ProvinciaUfficio, CapUfficio);

                //controllo se qualcosa è cambiato,
                if (!AnagraficaAttuale.NecessarioAggiornamento(Dopo))
                {
                    //nessun campo è cambiato... ok per non fare nulla
                    return false;
                }

                // Milliseconds are trimmed before the value is split into the date and time
                // columns.
                DataImportPW = DbUtils.GetDateWithoutMilliseconds(DataImportPW);
                // The CodTipoUtente filter makes the update match no row for a studio lawyer.
                // RowsAffected is then false, nothing is logged and false is returned.
                formPolisWeb.DBManager.Command.CommandText = "UPDATE AnagraficaUtente SET DataImportPW = @DataImportPW, OraImportPW = @OraImportPW, CodiceFiscale = @CodiceFiscale, Piva=@PartitaIva, Indirizzo = @Indirizzo, Citta = @Citta, Cap = @Cap, Provincia = @Provincia, Indirizzo_Ufficio = @IndirizzoUfficio, Citta_Ufficio = @CittaUfficio, Cap_Ufficio = @CapUfficio, Provincia_Ufficio = @ProvinciaUfficio " +
                                                             " WHERE CodUtente = @CodUtente AND CodTipoUtente <> @TipoUtenteAvvStudio ";

                formPolisWeb.DBManager.Command.Parameters.Clear();
                formPolisWeb.DBManager.Command.Parameters.AddWithValue("DataImportPW", DataImportPW.Date);
                formPolisWeb.DBManager.Command.Parameters.AddWithValue("OraImportPW", DataImportPW.TimeOfDay);
                formPolisWeb.DBManager.Command.Parameters.AddWithValue("CodiceFiscale", Dopo.CodiceFiscale);
                formPolisWeb.DBManager.Command.Parameters.AddWithValue("Piva", Dopo.PartitaIva);
                formPolisWeb.DBManager.Command.Parameters.AddWithValue("Indirizzo", Dopo.Indirizzo);
                formPolisWeb.DBManager.Command.Parameters.AddWithValue("Citta", Dopo.Citta);
                formPolisWeb.DBManager.Command.Parameters.AddWithValue("Cap", Dopo.Cap);
                formPolisWeb.DBManager.Command.Parameters.AddWithValue("Provincia", Dopo.Provincia);
                formPolisWeb.DBManager.Command.Parameters.AddWithValue("IndirizzoUfficio", Dopo.IndirizzoUfficio);
                formPolisWeb.DBManager.Command.Parameters.AddWithValue("CittaUfficio", Dopo.CittaUfficio);
                formPolisWeb.DBManager.Command.Parameters.AddWithValue("CapUfficio", Dopo.CapUfficio);
                formPolisWeb.DBManager.Command.Parameters.AddWithValue("ProvinciaUfficio", Dopo.ProvinciaUfficio);
                formPolisWeb.DBManager.Command.Parameters.AddWithValue("CodUtente", AnagraficaAttuale.CodUtente);
                
                formPolisWeb.DBManager.Command.Parameters.AddWithValue("TipoUtenteAvvStudio", (short)VarPolisWeb.TipoUtente.AvvStudio);
                

                // Success means exactly one row was updated.
                bool RowsAffected = (formPolisWeb.DBManager.Command.ExecuteNonQuery() == 1);

                if (formPolisWeb.AggiornaTuttoRunning & RowsAffected)
                {
                    Utilities.StoricoPw.ModificheFascicolo ModificheFasc = formPolisWeb.InterrogazioneCorrente.StoricoInterrogazione.FascicoliInteressati.Last();
                    //Cerco se la parte era già presente nelle modifiche (se è una nuova inserita l'avrò appena messa
                    //Chiaramente non importa se era considerata nuova, va solo aggiornata nella lista, è più facile che aggiungere nuova ricerca...)
                    Utilities.StoricoPw.PartePratica ModPartePraticaEsistente = ModificheFasc.ModificheParti.FirstOrDefault(delegate(Utilities.StoricoPw.PartePratica Mp)
                        {
                            // The matching entry is for the same user, already has an after-state
                            // and is not a deletion.
                            return (Mp.CodUtente == AnagraficaAttuale.CodUtente && Mp.Dopo != null && Mp.OperazioneEffettuata != Commons.OperazioneParti.Delete);
                        });
                    if (ModPartePraticaEsistente != null)
                    {
                        //Era già stata modificata nel ciclo attuale, aggiorno la lista modifiche semplicemente aggiornando "Dopo"
                        Utilities.StoricoPw.PartePratica.ModificheParte Temp = Utilities.StoricoPw.PartePratica.ModificheParte.Copia(AnagraficaAttuale);
                        Temp.PostSincronizzazione = false;
                        if (Temp.OperazioneEffettuata == Commons.OperazioneParti.Nessuna)
                        {
                            //Se era già stata escluda poi reinclusa a mano, ed era ancora esclusa, la parte non era stata salvata,
                            //e salvo come parte modificata
                            Temp.OperazioneEffettuata = Commons.OperazioneParti.Update;
                        }
                        ModPartePraticaEsistente.InsertModifica(Temp);
                        ModPartePraticaEsistente.Dopo.AggiornaDati(Dopo.CodiceFiscale, Dopo.PartitaIva, Dopo.Indirizzo, Dopo.Citta, Dopo.Provincia, Dopo.Cap, Dopo.IndirizzoUfficio, Dopo.CittaUfficio, Dopo.ProvinciaUfficio, Dopo.CapUfficio);
                        // An after-state still marked Nessuna is promoted to Update so the change
                        // shows in the history.
                        if (ModPartePraticaEsistente.Dopo.OperazioneEffettuata == Utilities.StoricoPw.Commons.OperazioneParti.Nessuna)
                            ModPartePraticaEsistente.Dopo.OperazioneEffettuata = Commons.OperazioneParti.Update;
                    }
                    else
                    {
                        //Non era ancora stata modificata, la aggiungo alla lista delle modifiche
                        AnagraficaAttuale.PostSincronizzazione = false;
                        AnagraficaAttuale.OperazioneEffettuata = Commons.OperazioneParti.Update;
                        Utilities.StoricoPw.PartePratica MpNuova = new Utilities.StoricoPw.PartePratica(AnagraficaAttuale);
                        Dopo.PostSincronizzazione = true;
                        Dopo.OperazioneEffettuata = Commons.OperazioneParti.Update;
                        MpNuova.InsertModifica(Dopo);
                        ModificheFasc.ModificheParti.Add(MpNuova);
                    }

                }

                return RowsAffected;

            }
            catch (Exception ex)
            {
                // The error is reported and false is returned, which the caller cannot tell apart
                // from "nothing changed".
                if (formPolisWeb.ErrorManager.IsAttivo())
                {
                    formPolisWeb.ErrorManager.AggiungiMexErrore("Errore durante l'aggiornamento di una parte nel database. Codutente: " + AnagraficaAttuale.CodUtente.ToString(), ex);
                }
                else
                {
                    MessageBox.Show("Errore durante la procedura di aggiornamento di una parte nel database. Codutente: " + AnagraficaAttuale.CodUtente.ToString() + "\"\n\nEccezione: " + ex.Message, "ERRORE", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                return false;
            }
        }

        //ritorna true se ha aggiornato qualcosa
        private bool AggiornaAnagraficaSigp(long Codpratica, Utilities.StoricoPw.PartePratica.ModificheParte DaAggiornare, WebServicesTypes.InfoParte parte, SigpTypes.ProfiloParte profilo)
        {
            // With no profile, no database call is made and the method returns true.
            if (profilo == null)
            {
                //ho fatto così per essere + chiari, non ho dovuto mettere altri else
                return true;
            }

            string cfSigp = GetCodFiscOnlyIfValid(profilo.codicefiscale); //formatta la stringa con il cf, se nn è un cf valido restituisce stringa vuota
            // The profile's fiscal code is preferred. If it is empty after validation, the party's
            // own codiceFiscale is tried.
            string cfProfiloParte = (cfSigp != "") ? cfSigp : GetCodFiscOnlyIfValid(parte.codiceFiscale);
            // The same 11-character VAT rule applies, but it is checked against FlagEnteSocieta
            // instead of NaturaGiur.
            string pivaProfiloParte = (cfProfiloParte.Length == 11 && DaAggiornare.FlagEnteSocieta != Utilities.StoricoPw.PartePratica.ModificheParte.TipoPersona.PersonaFisica) ? cfProfiloParte : ""; //usare come partita iva il cf solo se è di 11 cifre (altrimenti err. 'Partita IVA non corretta!'...)
            // The birth date comes from the party when it converts to a date, otherwise from the
            // profile. If neither converts, it is null.
            DateTime? datanascitaProfiloParte = DbUtils.GetDateOrNull(parte.dataNascita) != null ? DbUtils.GetDateOrNull(parte.dataNascita) : DbUtils.GetDateOrNull(profilo.dataNascita);

            // SIGP profiles supply only home address fields, so the office fields are passed
            // blank.
            return UpdateAnagraficaDb(Codpratica, DaAggiornare, DataImportPW, datanascitaProfiloParte, cfProfiloParte, pivaProfiloParte, profilo.indirizzo, profilo.citta, profilo.provincia, profilo.cap, "", "", "", "");
        }

        //Percorso comune degli aggiornamenti (cambiano proprietà delle pratiche solo in base alla potenza)
        //
        //Ritorna true se qualcosa da aggiornare è stato aggiornato
        public bool AggiornaDatiPratica(int codPratica, ConfigPratica Impostazioni)
        {
            // RetVal starts true, so a pratica with nothing to change returns true. It turns false
            // only when an update call returns false, and every later database step checks it
            // first, so a failed pratica update skips the data and foro updates.
            bool RetVal = true;
            bool AggiornatoTblPraticaDati = false;
            bool AggiuntoForoPratica = false;
            VarPolisWeb.ForoPraticaDb? ForoPraticaOldTemp = null;
            VarPolisWeb.ForoPraticaDb ForoPraticaNew = default(VarPolisWeb.ForoPraticaDb);

            //Sigp (in attesa di sostituire il download dati pratica direttamente nell'aggiornamento pratica e fascicolo
            if (_parentFormPolisweb.queryCorrente.settore.Jpw == "JPW_SIGP")
            {
                // For the SIGP sector only, these three calls run and _recordDati is replaced
                // before the stored pratica is read.
                _parentFormPolisweb.ExecuteDocumentiFascicolo(false, false, false);
                _parentFormPolisweb.CancellaSentenzePresenti();
                _recordDati = _parentFormPolisweb.GetRecordDati();
            }

            // The stored pratica is read, and the new one is built from it and Impostazioni. The
            // comparisons below decide which tables are written.
            VarPolisWeb.PraticaDb PraticaVecchia = GetPraticaDB(codPratica);
            VarPolisWeb.PraticaDb PraticaNuova = GetPraticaXUpdate(PraticaVecchia, Impostazioni);


            bool AggiornatoTblPratica = NecessarioUpdateTblPratica(PraticaVecchia, PraticaNuova);
            if (AggiornatoTblPratica)
            {
                RetVal = UpdateTblPratica(PraticaNuova);
            }

            //aggiorno dati pratica
            if (RetVal)
            {
                AggiornatoTblPraticaDati = NecessarioUpdateTblPraticaDati(PraticaVecchia, PraticaNuova);
                if (AggiornatoTblPraticaDati)
                {
                    RetVal = UpdateTblPraticaDati(PraticaNuova);
                }
            }

            //aggiorno il foro
            if (RetVal)
            {
                // With no foro row, one is inserted using both overwrite flags set to true.
                // AggiuntoForoPratica stays false, so this insert is not logged in the history
                // below.
                ForoPraticaOldTemp = GetForoPraticaDB(codPratica);
                if (!ForoPraticaOldTemp.HasValue)
                {
                    Utilities.StoricoPw.ForoPratica ForoPraticaNewPmMex = InsertRecordInTblForoPratica(GetDatiForoPraticaDb(codPratica, null, true, true));
                }
                else
                {
                    // For an existing foro row, the judge and section overwrite flags come from
                    // Impostazioni.
                    ForoPraticaNew = GetDatiForoPraticaDb(codPratica, ForoPraticaOldTemp, Impostazioni.ForoGiudiceSovrascrivi, Impostazioni.ForoSezioneSovrascrivi);
                    AggiuntoForoPratica = NecessarioUpdateTblForoPratica(ForoPraticaOldTemp.Value, ForoPraticaNew);
                    if (AggiuntoForoPratica)
                    {
                        RetVal = UpdateTblForoPratica(codPratica, ForoPraticaNew);
                    }
                }
            }

            if (formPolisWeb.AggiornaTuttoRunning && _parentFormPolisweb.queryCorrente.settore.Jpw != "JPW_CASS") //cassaz nn deve salvare x ovvi motivi ;-
            {
                Utilities.StoricoPw.ModificheFascicolo ModificheFasc = formPolisWeb.InterrogazioneCorrente.StoricoInterrogazione.FascicoliInteressati.Last();
                // The single | evaluates both flags, and a change in either table logs one old/new
                // pair of the pratica.
                if (AggiornatoTblPratica | AggiornatoTblPraticaDati) //NB in TblPraticaDati ci sono dati come ultima udienza a soft/cassaz, quindi non è stato aggiunto allo storico
                {
                    //Per lo storico salviamo sia la versione precedente che quella nuova
                    ModificheFasc.InsertPratica(StoricoPolisweb.CreaStoricoPratica(PraticaVecchia, false, Utilities.StoricoPw.Commons.Operazione.Modificata));
                    ModificheFasc.InsertPratica(StoricoPolisweb.CreaStoricoPratica(PraticaNuova, true, Utilities.StoricoPw.Commons.Operazione.Modificata));
                }

                // AggiuntoForoPratica is set only in the branch where ForoPraticaOldTemp has a
                // value, so .Value here reads an existing row.
                if (AggiuntoForoPratica)
                {
                    //Per lo storico salviamo sia la versione precedente che quella nuova
                    ModificheFasc.InsertForo(StoricoPolisweb.CreaStoricoForo(ForoPraticaOldTemp.Value, false, Utilities.StoricoPw.Commons.Operazione.Modificata));
                    ModificheFasc.InsertForo(StoricoPolisweb.CreaStoricoForo(ForoPraticaNew, true, Utilities.StoricoPw.Commons.Operazione.Modificata));
                }
            }
            return RetVal;
        }

        //Ritorna true se ci sono state modifiche da effettuare su db
        private bool NecessarioUpdateTblPratica(VarPolisWeb.PraticaDb DatiPraticaOld, VarPolisWeb.PraticaDb DatiPraticaNew)
        {
            //Controllo i dati e restituisco true se qualcosa da salvare è stato trovato
            if (DatiPraticaOld.CodPratica != DatiPraticaNew.CodPratica) { return true;}
            // Fields are compared in a fixed order, and the first difference returns true. Text
            // fields go through StringheUguali and the others use !=. A PraticaDb field that
            // should trigger a save has to be added to this list.
            if (DatiPraticaOld.DecorrenzaStato != DatiPraticaNew.DecorrenzaStato) { return true;}
            if (DatiPraticaOld.CodTitolare != DatiPraticaNew.CodTitolare) { return true;}
            if (!Utilities.StoricoPw.Commons.StringheUguali(DatiPraticaOld.StatoPolisweb, DatiPraticaNew.StatoPolisweb)) { return true;}
            if (DatiPraticaOld.CodStatoPratica != DatiPraticaNew.CodStatoPratica) { return true;}
            if (!Utilities.StoricoPw.Commons.StringheUguali(DatiPraticaOld.Oggetto, DatiPraticaNew.Oggetto)) { return true;}
            if (!Utilities.StoricoPw.Commons.StringheUguali(DatiPraticaOld.NumeroRuoloImport, DatiPraticaNew.NumeroRuoloImport)) { return true;}
            if (!Utilities.StoricoPw.Commons.StringheUguali(DatiPraticaOld.AnnoRuoloImport, DatiPraticaNew.AnnoRuoloImport)) { return true;}
            if (!Utilities.StoricoPw.Commons.StringheUguali(DatiPraticaOld.SubProcImport, DatiPraticaNew.SubProcImport)) { return true;}
            if (!Utilities.StoricoPw.Commons.StringheUguali(DatiPraticaOld.IdDfaImport, DatiPraticaNew.IdDfaImport, false)) { return true;}
            if (!Utilities.StoricoPw.Commons.StringheUguali(DatiPraticaOld.SettoreImport, DatiPraticaNew.SettoreImport)) { return true;}
            if (!Utilities.StoricoPw.Commons.StringheUguali(DatiPraticaOld.Registro, DatiPraticaNew.Registro)) { return true;}
            if (!Utilities.StoricoPw.Commons.StringheUguali(DatiPraticaOld.IdFascicoloImport, DatiPraticaNew.IdFascicoloImport)) { return true;}
            if (!Utilities.StoricoPw.Commons.StringheUguali(DatiPraticaOld.EnteImport, DatiPraticaNew.EnteImport)) { return true; }
            if (DatiPraticaOld.DataUltimaUdienzaPW != DatiPraticaNew.DataUltimaUdienzaPW) { return true;}
            if (DatiPraticaOld.ImportoSentenza != DatiPraticaNew.ImportoSentenza) { return true;}
            if (!Utilities.StoricoPw.Commons.StringheUguali(DatiPraticaOld.TipoSentenza, DatiPraticaNew.TipoSentenza)) { return true;}
            if (!Utilities.StoricoPw.Commons.StringheUguali(DatiPraticaOld.ProvvedimentoSentenza, DatiPraticaNew.ProvvedimentoSentenza)) { return true; }
            if (!Utilities.StoricoPw.Commons.StringheUguali(DatiPraticaOld.EsitoSentenza, DatiPraticaNew.EsitoSentenza)) { return true; }
            if (!Utilities.StoricoPw.Commons.StringheUguali(DatiPraticaOld.NumeroSentenza, DatiPraticaNew.NumeroSentenza)) { return true; }
            if (DatiPraticaOld.DepositoSentenza != DatiPraticaNew.DepositoSentenza) { return true;}

            //Se sono arrivato qui senza trovare cose da modificare torno false ;-
            return false;
        }
    }
}
