/*
 * Keeps the database records of a case (tables Pratica and PraticaDati) and of its court (table
 * ForoPratica) in step with the data just read for the current row. Each area follows the same
 * path: a static Get…DB method loads the stored state, a builder creates the new state from
 * _recordDati and _parentFormPolisweb.queryCorrente (mixing in stored values where the settings
 * say so), a Necessario… method compares the two, and an Update… method writes the result. Every
 * query goes through the single shared formPolisWeb.DBManager.Command, and each method overwrites
 * its CommandText and parameters, so these calls must run one at a time. Failures are sent to
 * ErrorManager when it is active and shown in a message box otherwise.
 */
using System;
using System.Data;
using static PolisWeb.VarPolisWeb;
using Utilities;
using Utilities.StoricoPw;

namespace PolisWeb
{
    public partial class FormElencoPratiche
    {
        #region GetDatiForoPraticaDb

        /// <summary>
        /// se non esiste restituisce null
        /// </summary>
        /// <param name="CodPratica"></param>
        /// <returns></returns>
        private static ForoPraticaDb? GetForoPraticaDB(int CodPratica)
        {
            // ForoPraticaDb is a value type, since its nullable form exposes .Value, so Dati
            // starts with default field values and is returned as a copy.
            ForoPraticaDb Dati = new ForoPraticaDb();
            try
            {
                // The filter Attivo = 1 means only the active court row of the case is read.
                // CodPratica is an int, so it is concatenated straight into the text, and no
                // parameters are set for this query.
                formPolisWeb.DBManager.Command.CommandText = "SELECT * FROM ForoPratica WHERE Attivo = 1 AND CodPratica = " + CodPratica;

                // Only the first returned row is used. If several active rows existed for the same
                // case, any after the first would be ignored.
                DataTable dt = formPolisWeb.DBManager.RiempiDataTable(true);

                // An empty result is the only way this method returns null. The caller can then
                // tell "no court saved yet" apart from a filled record.
                if (dt.Rows.Count == 0)
                    return null;
                DataRow row = dt.Rows[0];

                Dati.CodPratica = Convert.ToInt64(row["CodPratica"]);
                Dati.ID = Convert.ToInt64(row["ID_Foro"]);
                Dati.NumeroAnnoRuolo = row["NumeroRuolo"].ToString();
                Dati.SubProcedimento = row["SubProcedimento"].ToString();
                Dati.NomeForo = row["Foro"].ToString();
                Dati.Giudice = row["Giudice"].ToString();
                Dati.Sezione = row["Sezione"].ToString();               
                Dati.DescRuolo = row["DescRuolo"].ToString();
                Dati.DescMateria = row["DescMateria"].ToString();
                Dati.DescOggetto = row["DescOggetto"].ToString();
                Dati.Grado = row["Grado"].ToString();
                Dati.Rito = row["Rito"].ToString();
                Dati.CodForo = Convert.ToInt64(row["CodForo"]);
                // The stored Trovato number is cast to ForoTrovato without a range check, so any
                // small integer in the column becomes an enum value, even one with no named
                // member.
                Dati.Trovato = (VarUtilities.ForoTrovato)Convert.ToInt16(row["Trovato"]);
            }
            catch (Exception ex)
            {
                 // If a column is missing or a conversion fails, the error is reported here and
                 // execution falls through to return Dati. The caller then gets the fields filled
                 // before the failure rather than null.
                 if (formPolisWeb.ErrorManager.IsAttivo())
                {
                    formPolisWeb.ErrorManager.AggiungiMexErrore("Errore durante la ricerca dei dati di un foro (Codice pratica: " + CodPratica + ")", ex);
                }

                else
                {
                    System.Windows.Forms.MessageBox.Show("Errore durante la ricerca dei dati di un foro (Codice pratica: " + CodPratica + ")" + "\n\nEccezione: " + ex.Message, "ERRORE", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                }
            }
            // Reached both after a full read and after a reported exception.
            return Dati;
        }

        /// <summary>
        /// Restituisce un oggetto ForoPraticaDb completo di codPratica, NomeForo, NumeroAnnoRuolo, Trovato, Giudice, Sezione,
        /// SE VIENE PASSATO Dati -> 
        ///     SE SovrascriviGiudice = FALSE, Giudice viene mantenuto da Dati, altrimenti viene preso dal foglio elettronico
        ///     SE SovrascriviSezione = FALSE, Sezione viene mantenuto da Dati, altrimenti viene preso dal foglio elettronico
        ///     ID viene mantenuto da Dati 
        /// </summary>
        /// <param name="CodPratica"></param>
        /// <returns></returns>
        private ForoPraticaDb GetDatiForoPraticaDb(int CodPratica, ForoPraticaDb? OldForo = null, bool SovrascriviGiudice = true, bool SovrascriviSezione = true)
        {
            // Builds the court record as it should be now, taking the court from the current
            // query's office and the case details from _recordDati. Worked example: with OldForo
            // stored and SovrascriviGiudice = false, Giudice keeps the stored text while Sezione
            // (flag true) takes the trimmed PF_descSezione. With OldForo = null, both always come
            // from _recordDati and the flags have no effect.
            return new ForoPraticaDb
            {
                CodPratica = CodPratica,
                ID = OldForo == null ? -1 : OldForo.Value.ID,
                NomeForo = _parentFormPolisweb.queryCorrente.ufficio.Nome,
                NumeroAnnoRuolo = WebServicesUtils.GetNumeroRuoloAccorpatoSenzaSubProcedimento(_recordDati.PF_anno.ToString(), _recordDati.PF_numero),
                SubProcedimento = _recordDati.PF_subprocedimento,
                Giudice = OldForo != null && !SovrascriviGiudice ? OldForo.Value.Giudice : _recordDati.PF_giudice.Trim(),
                Sezione = OldForo != null && !SovrascriviSezione ? OldForo.Value.Sezione : _recordDati.PF_descSezione.Trim(),
                DescRuolo = _recordDati.PF_descRuolo.Trim(),
                DescMateria = _recordDati.PF_descMateria.Trim(),
                DescOggetto = _recordDati.PF_descOggetto.Trim(),
                Grado = _recordDati.PF_grado.Trim(),
                Rito = _recordDati.PF_rito.Trim(),
                CodForo = _parentFormPolisweb.queryCorrente.ufficio.ID,
                Trovato = VarUtilities.ForoTrovato.TrovatoDalComputer
            };


        }

        //controlla tra vecchi dati e nuovi dati del foro
        private bool NecessarioUpdateTblForoPratica(ForoPraticaDb ForoPraticaOld, ForoPraticaDb ForoPraticaNew)
        {
            // Returns true at the first field that differs and false only when all of them match.
            // ID and the record's CodPratica are not compared, so two records for different IDs
            // with equal content count as equal.
            if (ForoPraticaOld.CodForo != ForoPraticaNew.CodForo)
                return true;
            if (ForoPraticaOld.Trovato != ForoPraticaNew.Trovato)
                return true;

            // Text fields are compared through Commons.StringheUguali with its third argument set
            // to true. Any change to how that helper compares strings changes which differences
            // trigger an update.
            if (!Commons.StringheUguali(ForoPraticaOld.NomeForo, ForoPraticaNew.NomeForo, true))
                return true;
            if (!Commons.StringheUguali(ForoPraticaOld.NumeroAnnoRuolo, ForoPraticaNew.NumeroAnnoRuolo, true))
                return true;
            if (!Commons.StringheUguali(ForoPraticaOld.SubProcedimento, ForoPraticaNew.SubProcedimento, true))
                return true;
            if (!Commons.StringheUguali(ForoPraticaOld.Giudice, ForoPraticaNew.Giudice, true))
                return true;
            if (!Commons.StringheUguali(ForoPraticaOld.Sezione, ForoPraticaNew.Sezione, true))
                return true;
            if (!Commons.StringheUguali(ForoPraticaOld.DescRuolo, ForoPraticaNew.DescRuolo, true))
                return true;
            if (!Commons.StringheUguali(ForoPraticaOld.DescMateria, ForoPraticaNew.DescMateria, true))
                return true;
            if (!Commons.StringheUguali(ForoPraticaOld.DescOggetto, ForoPraticaNew.DescOggetto, true))
                return true;
            if (!Commons.StringheUguali(ForoPraticaOld.Grado, ForoPraticaNew.Grado, true))
                return true;
            if (!Commons.StringheUguali(ForoPraticaOld.Rito, ForoPraticaNew.Rito, true))
                return true;
            // All twelve compared fields matched, so there is nothing to write.
            return false;
        }

        #endregion
        #region Get/SetDatiPraticaDb

        /// <summary>
        /// Restituisce i dati dal database di una pratica
        /// </summary>
        /// <param name="CodPratica"></param>
        /// <returns></returns>
        private static PraticaDb GetPraticaDB(int CodPratica)
        {
            // PraticaDb is filled from one joined row. If anything fails, the error is reported
            // and the partly filled object is still returned.
            PraticaDb Dati = new PraticaDb();
            try
            {
                // The LEFT JOIN keeps the Pratica row even when no active PraticaDati row exists.
                // Columns from PraticaDati, such as CodTipologia, CodSettore, Valore and the
                // sentence fields, then arrive as DBNull.
                formPolisWeb.DBManager.Command.CommandText =
                    "SELECT Pratica.CodPratica, RifInterno, DecorrenzaStato, CodTitolare, StatoPolisweb, CodStatoPratica, Oggetto, NumeroRuoloImportPW, AnnoRuoloImportPW, SubProcImportPW, IdDfaImportPW, "
                    + "SettoreImportPW, IdFascicoloPW, Registro, EnteImportPW, DataUltimaUdienzaPW, ImportoSentenza, TipoSentenza, ProvvedimentoSentenza, EsitoSentenza, NumeroSentenza, DepositoSentenza, "
                    + "CodTipologia, CodSettore, CodAutorita, CodProcedimento, Valore, ValoreIndeterminato, ContributoUnificato, Pratica.DataInizio "
                    + "FROM Pratica LEFT JOIN PraticaDati ON (Pratica.CodPratica = PraticaDati.CodPratica AND PraticaDati.Attivo = 1) "
                    + "WHERE Pratica.CodPratica = " + CodPratica;
                DataTable dt = formPolisWeb.DBManager.RiempiDataTable(true);

                // This exception is caught by the catch block below in the same method. The caller
                // therefore sees the reported message and an unfilled PraticaDb, not an exception.
                if (dt.Rows.Count == 0)
                    throw (new Exception("GetPraticaDB: Pratica non trovata. CodPratica: " + CodPratica + ". Si consiglia di contattare l'assistenza"));
                DataRow row = dt.Rows[0];

                Dati.CodPratica = Convert.ToInt32(row["CodPratica"]);
                Dati.RiferimentoInterno = row["RifInterno"].ToString();
                Dati.DecorrenzaStato = Convert.ToDateTime(row["DecorrenzaStato"]);
                Dati.CodTitolare = Convert.ToInt32(row["CodTitolare"]);
                Dati.StatoPolisweb = row["StatoPolisweb"].ToString();
                Dati.CodStatoPratica = Convert.ToInt16(row["CodStatoPratica"]);
                Dati.Oggetto = row["Oggetto"].ToString();
                Dati.NumeroRuoloImport = row["NumeroRuoloImportPW"].ToString();
                Dati.AnnoRuoloImport = row["AnnoRuoloImportPW"].ToString();
                Dati.SubProcImport = row["SubProcImportPW"].ToString();
                Dati.IdDfaImport = row["IdDfaImportPW"].ToString();
                Dati.SettoreImport = row["SettoreImportPW"].ToString();
                Dati.Registro = row["Registro"].ToString();
                Dati.IdFascicoloImport = row["IdFascicoloPW"].ToString();
                Dati.EnteImport = row["EnteImportPW"].ToString();
                // Nullable date columns map DBNull to null. Convert.ToDateTime is reached only
                // when a value is present.
                Dati.DataUltimaUdienzaPW = row["DataUltimaUdienzaPW"] == DBNull.Value ? null : (DateTime?)Convert.ToDateTime(row["DataUltimaUdienzaPW"]);
                Dati.DataInizio = Convert.ToDateTime(row["DataInizio"]);
                // Money columns go through ParseMoneyNullable, so a NULL or unconvertible value
                // becomes null instead of throwing.
                Dati.ImportoSentenza = ParseMoneyNullable(row["ImportoSentenza"]);
                Dati.TipoSentenza = row["TipoSentenza"].ToString();
                Dati.ProvvedimentoSentenza = row["ProvvedimentoSentenza"].ToString();
                Dati.EsitoSentenza = row["EsitoSentenza"].ToString();
                Dati.NumeroSentenza = row["NumeroSentenza"].ToString();
                Dati.DepositoSentenza = row["DepositoSentenza"] == DBNull.Value ? null : (DateTime?)Convert.ToDateTime(row["DepositoSentenza"]);
                Dati.Tipologia = (VariabiliGlobali.TipologiaPraticaDb)Convert.ToInt16(row["CodTipologia"]);
                Dati.CodSettore = Convert.ToInt16(row["CodSettore"]);
                Dati.CodAutorita = Convert.ToInt32(row["CodAutorita"]);
                // A missing CodProcedimento becomes 0. NecessarioUpdateTblPraticaDati then
                // compares that 0 against the new code.
                Dati.CodProcedimento = row["CodProcedimento"] != DBNull.Value ? Convert.ToInt16(row["CodProcedimento"]) : (short)0;
                // ValoreIndeterminato keeps NULL as null, and the write-back in
                // UpdateTblPraticaDati turns null into DBNull again, so the column's NULL
                // round-trips.
                Dati.ValoreIndeterminato = row["ValoreIndeterminato"] == DBNull.Value ? null : (short?)Convert.ToInt16(row["ValoreIndeterminato"]);
                Dati.Valore = ParseMoneyNullable(row["Valore"]);
                Dati.ContributoUnificato = ParseMoneyNullable(row["ContributoUnificato"]);
            }
            catch (Exception ex)
            {
                 // The same reporting rule is used by every method in this file: collect the error
                 // when ErrorManager is active, otherwise show it at once.
                 if (formPolisWeb.ErrorManager.IsAttivo())
                {
                    formPolisWeb.ErrorManager.AggiungiMexErrore("Errore durante la ricerca dei dati di una pratica (Codice pratica: " + CodPratica + ")", ex);
                }

                else
                {
                    System.Windows.Forms.MessageBox.Show("Errore durante la ricerca dei dati di una pratica (Codice pratica: " + CodPratica + ")" + "\n\nEccezione: " + ex.Message, "ERRORE", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                }
            }
            return Dati;
        }


        /// <summary>
        /// Restituisce un oggetto contenente i nuovi dati relativi alla pratica. Esegue opportuni controlli sui dati vecchi e su quelli nuovi
        /// </summary>
        /// <param name="OldDatiPratica"></param>
        /// <param name="Impostazioni"></param>
        /// <returns></returns>
        private PraticaDb GetPraticaXUpdate(PraticaDb OldDatiPratica, Utilities.ConfigPolisweb.ConfigPolisweb.ConfigPratica Impostazioni)
        {
            // Builds the case record to write by mixing new values with those in OldDatiPratica.
            // The Impostazioni flags decide, field by field, whether downloaded data overwrites
            // what is stored.
            PraticaDb NewDatiPratica = new PraticaDb();

            NewDatiPratica.CodPratica = OldDatiPratica.CodPratica;

            NewDatiPratica.DecorrenzaStato = OldDatiPratica.DecorrenzaStato; //va aggiornata dopo il confronto delle stringhe, perchè, se é variato il codstatopratica, va settata a DateTime.Today
            // The owner is replaced by the impersonated user only when PraticaTitolareSovrascrivi
            // is set.
            NewDatiPratica.CodTitolare = Impostazioni.PraticaTitolareSovrascrivi ? formPolisWeb.SettingsUtente.CodUtenteImpersonato : OldDatiPratica.CodTitolare;
            NewDatiPratica.StatoPolisweb = GetStatoPolisweb();
            // A stored status of 8 is never overwritten, whatever the setting. Worked example: old
            // status 8 with PraticaStatoSovrascrivi = true stays 8, while old status 3 with the
            // flag set takes GetCodStatoPratica().
            NewDatiPratica.CodStatoPratica = OldDatiPratica.CodStatoPratica != 8 && Impostazioni.PraticaStatoSovrascrivi ? GetCodStatoPratica() : OldDatiPratica.CodStatoPratica;
            NewDatiPratica.Oggetto = Impostazioni.PraticaOggettoSovrascrivi ? GetOggetto(): OldDatiPratica.Oggetto;
            // These import keys are always taken from the current download, with no setting to
            // keep the stored ones.
            NewDatiPratica.NumeroRuoloImport = _parentFormPolisweb.GetNumeroRuoloImport();
            NewDatiPratica.AnnoRuoloImport = _parentFormPolisweb.GetAnnoRuoloImport();
            NewDatiPratica.SubProcImport = _parentFormPolisweb.GetSubProcedimento();
            NewDatiPratica.IdDfaImport = _parentFormPolisweb.GetIdDfa();
            NewDatiPratica.SettoreImport = _parentFormPolisweb.queryCorrente.settore.CodiceImport;
            NewDatiPratica.Registro = _parentFormPolisweb.queryCorrente.registro.CodiceImport;
            NewDatiPratica.IdFascicoloImport = _parentFormPolisweb.GetIdFascicolo();
            NewDatiPratica.EnteImport = _parentFormPolisweb.queryCorrente.ufficio.Certificato;
            
            //Se JPW_SIGP -> uso i nuovi dati sentenza, se presenti
            if (_parentFormPolisweb.queryCorrente.settore.Jpw == "JPW_SIGP")
            {
                // Each sentence field falls back to the stored value on its own. A null amount or
                // date, or blank text, keeps the old value, so a partial download never blanks a
                // saved sentence.
                NewDatiPratica.ImportoSentenza =  _recordDati.ImportoSentenza != null ? _recordDati.ImportoSentenza : OldDatiPratica.ImportoSentenza;
                NewDatiPratica.TipoSentenza = !string.IsNullOrWhiteSpace(_recordDati.TipoSentenza) ?_recordDati.TipoSentenza: OldDatiPratica.TipoSentenza;
                NewDatiPratica.ProvvedimentoSentenza = !string.IsNullOrWhiteSpace(_recordDati.ProvvedimentoSentenza)?_recordDati.ProvvedimentoSentenza: OldDatiPratica.ProvvedimentoSentenza;
                NewDatiPratica.EsitoSentenza = !string.IsNullOrWhiteSpace(_recordDati.EsitoSentenza)?_recordDati.EsitoSentenza: OldDatiPratica.EsitoSentenza;
                NewDatiPratica.NumeroSentenza = !string.IsNullOrWhiteSpace(_recordDati.NumeroSentenza)?_recordDati.NumeroSentenza: OldDatiPratica.NumeroSentenza;
                NewDatiPratica.DepositoSentenza = _recordDati.DepositoSentenza != null ? _recordDati.DepositoSentenza : OldDatiPratica.DepositoSentenza;
            }

            //se no, Utilizzo dati vecchi
            else
            {
                NewDatiPratica.ImportoSentenza = OldDatiPratica.ImportoSentenza;
                NewDatiPratica.TipoSentenza = OldDatiPratica.TipoSentenza;
                NewDatiPratica.ProvvedimentoSentenza = OldDatiPratica.ProvvedimentoSentenza;
                NewDatiPratica.EsitoSentenza = OldDatiPratica.EsitoSentenza;
                NewDatiPratica.NumeroSentenza = OldDatiPratica.NumeroSentenza;
                NewDatiPratica.DepositoSentenza = OldDatiPratica.DepositoSentenza;
            }

            // The state date moves only on a real status change. Worked example: old 3, new 5
            // gives DateTime.Today; old 8 stays 8 and keeps its date.
            if (OldDatiPratica.CodStatoPratica != NewDatiPratica.CodStatoPratica)
                NewDatiPratica.DecorrenzaStato = DateTime.Today;

            // impostazione sempre a proc giudiziale, non si assume nessun tipo di ipotesi diversa
            NewDatiPratica.DataUltimaUdienzaPW = GetDataUltimaUdienza();
            NewDatiPratica.Tipologia = VariabiliGlobali.TipologiaPraticaDb.Giudiziale;
            // GetCodAutorita takes the sector just computed, so the sector must be set first.
            NewDatiPratica.CodSettore = GetCodSettore();
            NewDatiPratica.CodAutorita = GetCodAutorita(NewDatiPratica.CodSettore);
            NewDatiPratica.CodProcedimento = GetCodProcedimento();
            NewDatiPratica.ContributoUnificato = GetContributoUnificato();
            double? NewValore = GetValoreCausa();
            // A new value replaces the old one only when the setting allows it and a value was
            // found. Worked example: with the flag set and GetValoreCausa() returning null, the
            // stored Valore is kept.
            NewDatiPratica.Valore = NewValore != null && Impostazioni.PraticaValoreSovrascrivi ? NewValore : OldDatiPratica.Valore;
            // With the overwrite setting on, ValoreIndeterminato is cleared to null even when
            // Valore itself kept its old value above.
            NewDatiPratica.ValoreIndeterminato = Impostazioni.PraticaValoreSovrascrivi ? null : OldDatiPratica.ValoreIndeterminato;
            NewDatiPratica.RiferimentoInterno = OldDatiPratica.RiferimentoInterno;
            NewDatiPratica.DataInizio = OldDatiPratica.DataInizio;

            // The check runs after the whole record is built and is not caught here, so the
            // exception reaches the caller and no update is attempted with a sector or authority
            // of 0 or less.
            if (NewDatiPratica.CodSettore <= 0 || NewDatiPratica.CodAutorita <= 0)
            {
                GestioneErrori.WriteMessageToLog(VarUtilities.LogType.Polisweb_Generic, "ERRORE: Codice Autorita/Settore non valido", false);
                throw new Exception("Codice Autorita/Settore non valido. Si consiglia di rivolgersi all'assistenza");
            }
            return NewDatiPratica;
        }

        /// <summary>
        /// Aggiorna tbl pratica e restituisce true o false a seconda se effettua un update
        /// </summary>
        /// <param name="DatiPraticaNew"></param>
        /// <returns></returns>
        bool UpdateTblPratica(PraticaDb DatiPraticaNew)
        {
            // result holds the number of affected rows; it stays 0 on failure.
            int result = 0;
            try
            {
                   // Only Pratica columns are written here; classification and value fields go
                   // through UpdateTblPraticaDati. RifInterno, DecorrenzaStato and DataInizio are
                   // not part of this SET.
                   formPolisWeb.DBManager.Command.CommandText =
                     "UPDATE Pratica "
                    + "SET StatoPolisweb = @StatoPolisweb, CodTitolare = @CodTitolare, CodStatoPratica = @CodStatoPratica, Oggetto = @Oggetto, "
                    + "numeroRuoloImportPW = @numeroRuoloImportPW, annoRuoloImportPW = @annoRuoloImportPW, idDfaImportPW = @idDfaImportPW, "
                    + "subProcImportPW = @subProcImportPW, settoreImportPW = @settoreImportPW, IdFascicoloPW = @IdFascicoloPW, Registro = @Registro, "
                    + "EnteImportPW = @EnteImportPW, DataUltimaUdienzaPW = @DataUltimaUdienzaPW, TipoSentenza = @TipoSentenza, ProvvedimentoSentenza = @ProvvedimentoSentenza, "
                    + "EsitoSentenza = @EsitoSentenza, ImportoSentenza = @ImportoSentenza, NumeroSentenza = @NumeroSentenza, DepositoSentenza = @DepositoSentenza "
                    + "WHERE CodPratica = @CodPratica";

                // Clearing is needed because the shared Command still holds the parameters of
                // whatever query ran before.
                formPolisWeb.DBManager.Command.Parameters.Clear();
                formPolisWeb.DBManager.Command.Parameters.AddWithValue("@StatoPolisweb", DatiPraticaNew.StatoPolisweb);
                formPolisWeb.DBManager.Command.Parameters.AddWithValue("@CodTitolare", DatiPraticaNew.CodTitolare);
                formPolisWeb.DBManager.Command.Parameters.AddWithValue("@CodStatoPratica", DatiPraticaNew.CodStatoPratica);
                formPolisWeb.DBManager.Command.Parameters.AddWithValue("@Oggetto", DatiPraticaNew.Oggetto);
                formPolisWeb.DBManager.Command.Parameters.AddWithValue("@numeroRuoloImportPW", DatiPraticaNew.NumeroRuoloImport);
                formPolisWeb.DBManager.Command.Parameters.AddWithValue("@annoRuoloImportPW", DatiPraticaNew.AnnoRuoloImport);
                formPolisWeb.DBManager.Command.Parameters.AddWithValue("@idDfaImportPW", DatiPraticaNew.IdDfaImport);
                formPolisWeb.DBManager.Command.Parameters.AddWithValue("@subProcImportPW", DatiPraticaNew.SubProcImport);
                formPolisWeb.DBManager.Command.Parameters.AddWithValue("@settoreImportPW", DatiPraticaNew.SettoreImport);
                formPolisWeb.DBManager.Command.Parameters.AddWithValue("@IdFascicoloPW", DatiPraticaNew.IdFascicoloImport);
                formPolisWeb.DBManager.Command.Parameters.AddWithValue("@Registro", DatiPraticaNew.Registro);
                formPolisWeb.DBManager.Command.Parameters.AddWithValue("@EnteImportPW", DatiPraticaNew.EnteImport);
                // Nullable dates and amounts pass through DBUtils helpers before binding rather
                // than being added directly as nullable values.
                formPolisWeb.DBManager.Command.Parameters.AddWithValue("@DataUltimaUdienzaPW", DBUtils.GetDbDate(DatiPraticaNew.DataUltimaUdienzaPW));
                formPolisWeb.DBManager.Command.Parameters.AddWithValue("@TipoSentenza", DatiPraticaNew.TipoSentenza);
                formPolisWeb.DBManager.Command.Parameters.AddWithValue("@ProvvedimentoSentenza", DatiPraticaNew.ProvvedimentoSentenza);
                formPolisWeb.DBManager.Command.Parameters.AddWithValue("@EsitoSentenza", DatiPraticaNew.EsitoSentenza);
                formPolisWeb.DBManager.Command.Parameters.AddWithValue("@ImportoSentenza", DBUtils.ParseDoubleXdatabase(DatiPraticaNew.ImportoSentenza));
                // NumeroSentenza goes through DBUtils.AddWhiteSpaceIfEmpty before binding, so an
                // empty number is not written as it stands.
                formPolisWeb.DBManager.Command.Parameters.AddWithValue("@NumeroSentenza", DBUtils.AddWhiteSpaceIfEmpty(DatiPraticaNew.NumeroSentenza));
                formPolisWeb.DBManager.Command.Parameters.AddWithValue("@DepositoSentenza", DBUtils.ParseDatetimeXdatabase(DatiPraticaNew.DepositoSentenza));
                formPolisWeb.DBManager.Command.Parameters.AddWithValue("@CodPratica", DatiPraticaNew.CodPratica);

                // ExecuteNonQuery returns the number of rows matched by CodPratica.
                result = formPolisWeb.DBManager.Command.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                if (formPolisWeb.ErrorManager.IsAttivo())
                {
                    // The message looks up the internal reference with a separate DBUtils call,
                    // which is made while the shared command is being reported on.
                    formPolisWeb.ErrorManager.AggiungiMexErrore("Errore durante la sincronizzazione della pratica con riferimento interno \"" + DBUtils.GetRiferimentoInterno(DatiPraticaNew.CodPratica) + "\"", ex );
                }

                else
                {
                    System.Windows.Forms.MessageBox.Show("Errore durante la procedura di sincronizzazione della pratica con riferimento interno \"" + DBUtils.GetRiferimentoInterno(DatiPraticaNew.CodPratica) + "\"" + "\n\nEccezione: " + ex.Message, "ERRORE", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                }
                // Any failure counts as no rows changed.
                result = 0;
            }

            // Worked example: 1 row updated gives true; 0 rows (no case with that code) or a
            // caught error gives false.
            return result == 1; //una solo riga modificata...
        }

        static double? ParseMoneyNullable(object Money)
        {
            try
            {

                if (Money == null || Money == DBNull.Value)
                    return null;
                return Convert.ToDouble(Money);
            }
            catch (Exception ex)
            {
                // The message box appears only in debug runs; otherwise the failure is silent and
                // looks like a missing amount.
                if (Utilities.Utilita.sonoInDebug())
                    System.Windows.Forms.MessageBox.Show("ERRORE PER PROGRAMMATORI: Errore nella parsificazione di valori di valuta\n\nEccezione: " + ex.Message);

                return null;
            }
        }

        /// <summary>
        /// Controlla tra vecchi dati e nuovi dati della pratica
        /// </summary>
        /// <param name="DatiPratica1"></param>
        /// <param name="DatiPratica2"></param>
        /// <returns></returns>
        private bool NecessarioUpdateTblPraticaDati(PraticaDb DatiPratica1, PraticaDb DatiPratica2)
        {
            // Compares only the fields that UpdateTblPraticaDati writes. Nullable doubles use
            // lifted !=, so null against null is equal, while null against 0 differs and triggers
            // an update.
            if (DatiPratica1.CodPratica != DatiPratica2.CodPratica)
                return true;
            if (DatiPratica1.Tipologia != DatiPratica2.Tipologia)
                return true;
            if (DatiPratica1.CodSettore != DatiPratica2.CodSettore)
                return true;
            if (DatiPratica1.CodAutorita != DatiPratica2.CodAutorita)
                return true;
            if (DatiPratica1.CodProcedimento != DatiPratica2.CodProcedimento)
                return true;
            if (DatiPratica1.ContributoUnificato != DatiPratica2.ContributoUnificato)
                return true;
            if (DatiPratica1.Valore != DatiPratica2.Valore)
                return true;
            // Equals on a nullable short works even when the left side has no value: null equals
            // null, and null against 0 is a difference.
            if (!DatiPratica1.ValoreIndeterminato.Equals(DatiPratica2.ValoreIndeterminato))
                return true;
            return false;
        }

        /// <summary>
        /// Aggiorna la tabella PraticaDati nel database
        /// </summary>
        /// <param name="DatiPraticaNew"></param>
        /// <returns></returns>
        private bool UpdateTblPraticaDati(PraticaDb DatiPraticaNew)
        {
            try
            {
                // Only the active PraticaDati row of the case is updated. If no active row exists,
                // zero rows change and the method returns false.
                formPolisWeb.DBManager.Command.CommandText =
                    "UPDATE PraticaDati "
                    + "SET CodTipologia = @CodTipologia, CodSettore = @CodSettore, CodAutorita = @CodAutorita, CodProcedimento = @CodProcedimento, "
                    + "Valore = @Valore, ValoreIndeterminato = @ValoreIndeterminato, ContributoUnificato = @ContributoUnificato "
                    + "WHERE CodPratica = @CodPratica AND Attivo = @Attivo ";
                
                // Parameters are cleared for the same reason as in UpdateTblPratica, because the
                // shared Command carries those of the previous query.
                formPolisWeb.DBManager.Command.Parameters.Clear();
                // The enum is cast to short so that the number is bound rather than the enum type.
                formPolisWeb.DBManager.Command.Parameters.AddWithValue("CodTipologia", (short)DatiPraticaNew.Tipologia);
                formPolisWeb.DBManager.Command.Parameters.AddWithValue("CodSettore", DatiPraticaNew.CodSettore);
                formPolisWeb.DBManager.Command.Parameters.AddWithValue("CodAutorita", DatiPraticaNew.CodAutorita);
                formPolisWeb.DBManager.Command.Parameters.AddWithValue("CodProcedimento", DatiPraticaNew.CodProcedimento);
                formPolisWeb.DBManager.Command.Parameters.AddWithValue("@Valore", DBUtils.ParseDoubleXdatabase(DatiPraticaNew.Valore));
                // null becomes DBNull so the column is set to NULL. The boxed short is used
                // otherwise, since both branches of the conditional must share the type object.
                formPolisWeb.DBManager.Command.Parameters.AddWithValue("@ValoreIndeterminato", DatiPraticaNew.ValoreIndeterminato == null ? DBNull.Value : (object)DatiPraticaNew.ValoreIndeterminato.Value);
                formPolisWeb.DBManager.Command.Parameters.AddWithValue("@ContributoUnificato", DBUtils.ParseDoubleXdatabase(DatiPraticaNew.ContributoUnificato));
                formPolisWeb.DBManager.Command.Parameters.AddWithValue("CodPratica", DatiPraticaNew.CodPratica);
                formPolisWeb.DBManager.Command.Parameters.AddWithValue("Attivo", 1);

                // True only when exactly one row changed; no matching active row gives false
                // without an error report.
                return formPolisWeb.DBManager.Command.ExecuteNonQuery() == 1;
            }
            catch (Exception ex)
            {
                if (formPolisWeb.ErrorManager.IsAttivo())
                {
                    formPolisWeb.ErrorManager.AggiungiMexErrore("Errore durante la sincronizzazione della pratica (Dati) con riferimento interno \"" + DBUtils.GetRiferimentoInterno(DatiPraticaNew.CodPratica) + "\"", ex);
                }

                else
                {
                    System.Windows.Forms.MessageBox.Show("Errore durante la procedura di sincronizzazione della pratica (Dati) con riferimento interno \"" + DBUtils.GetRiferimentoInterno(DatiPraticaNew.CodPratica) + "\"" + "\n\nEccezione: " + ex.Message, "ERRORE", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                }

                // After the error is reported, false is returned just like the "nothing updated"
                // case, so callers cannot tell the two apart from the result.
                return false; //si é andati in errore
            }
        }

        #endregion

        #region Update della tabella FOro

        /// <summary>
        /// Aggiorna la tabella ForoPratica nel database
        /// </summary>
        /// <param name="codPratica"></param>
        /// <param name="DatiForoNew"></param>
        /// <returns></returns>
        public bool UpdateTblForoPratica(int codPratica, ForoPraticaDb DatiForoNew)
        {
            // result starts true and turns false only in the catch block.
            bool result = true;
            try
            {
                // The row is chosen by DatiForoNew.CodPratica together with Attivo = 1, not by the
                // record's ID.
                formPolisWeb.DBManager.Command.CommandText =
                    "UPDATE ForoPratica "
                    + "SET CodForo = @CodForo, Foro = @Foro, Trovato = @Trovato, NumeroRuolo = @NumeroRuolo, SubProcedimento = @SubProcedimento, "
                    + "Giudice = @Giudice, Sezione = @Sezione, DescRuolo = @DescRuolo, DescMateria = @DescMateria, DescOggetto = @DescOggetto, "
                    + "Grado = @Grado, Rito = @Rito "
                    + "WHERE CodPratica= @CodPratica AND Attivo = 1 ";
     
                formPolisWeb.DBManager.Command.Parameters.Clear();
                formPolisWeb.DBManager.Command.Parameters.AddWithValue("@CodForo", DatiForoNew.CodForo);
                formPolisWeb.DBManager.Command.Parameters.AddWithValue("@Foro", DatiForoNew.NomeForo);
                formPolisWeb.DBManager.Command.Parameters.AddWithValue("@Trovato", DatiForoNew.Trovato);
                formPolisWeb.DBManager.Command.Parameters.AddWithValue("@NumeroRuolo", DatiForoNew.NumeroAnnoRuolo);
                formPolisWeb.DBManager.Command.Parameters.AddWithValue("@SubProcedimento", DatiForoNew.SubProcedimento);
                formPolisWeb.DBManager.Command.Parameters.AddWithValue("@Giudice", DatiForoNew.Giudice);
                formPolisWeb.DBManager.Command.Parameters.AddWithValue("@Sezione", DatiForoNew.Sezione);
                formPolisWeb.DBManager.Command.Parameters.AddWithValue("@DescRuolo", DatiForoNew.DescRuolo);
                formPolisWeb.DBManager.Command.Parameters.AddWithValue("@DescMateria", DatiForoNew.DescMateria);
                formPolisWeb.DBManager.Command.Parameters.AddWithValue("@DescOggetto", DatiForoNew.DescOggetto);
                formPolisWeb.DBManager.Command.Parameters.AddWithValue("@Grado", DatiForoNew.Grado);
                formPolisWeb.DBManager.Command.Parameters.AddWithValue("@Rito", DatiForoNew.Rito);
                formPolisWeb.DBManager.Command.Parameters.AddWithValue("@CodPratica", DatiForoNew.CodPratica);

                // The affected row count is discarded, so zero matched rows still returns true.
                formPolisWeb.DBManager.Command.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                if (formPolisWeb.ErrorManager.IsAttivo())
                {
                    formPolisWeb.ErrorManager.AggiungiMexErrore("Errore durante l'aggiornamento di un foro nel database (nCodice errore: 21)", ex);
                }

                else
                {
                    System.Windows.Forms.MessageBox.Show("Si é verificato un errore durante l'aggiornamento di un foro nel database.\nCodice errore: 21" + "\n\n" + ex.Message, "ERRORE", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                }
                // Only an exception makes this method return false.
                result = false;
            }

            return result;
        }

        #endregion





    }
}
