/*
 * Writes the data lists of one case into local database tables, one public Save method per kind of
 * data, every row keyed by the CodicePratica value passed in. IncarichiPratica, PendenzePratica,
 * LibrettiPratica and LottiPratica are upserted one row at a time: a conditional INSERT runs
 * first, and an UPDATE follows when the key already exists. BeniPratica, SpesePratica,
 * StatiPassiviPratica and InsinuazioniPratica are replaced wholesale by deleting the case's rows
 * and reinserting the list. Passbook and lot rows own child rows in LibrettiMovimenti and
 * LottiBeni, which are rebuilt only after the parent row was saved. Every statement runs on the
 * one Command inherited from DBUtils, so calls must run one after another, never overlapping.
 */
using System.Windows.Forms;

namespace PolisWeb
{
    using System;
    using System.Collections.Generic;    
    using PolisWeb.Interrogazioni;    

    /// <summary>
    /// Gets Command and ConnectToDatabase from DBUtils. It stamps each parent row it writes with
    /// the import timestamp held in _dataImportPW. Child rows in LibrettiMovimenti and LottiBeni
    /// are written without that stamp. A failed row is reported and swallowed, and the loop carries
    /// on with the next item.
    /// </summary>
    public class SiecicDbManager: DBUtils
    {
        /// <summary>
        /// Set only in the constructor and split on every write into two columns: DataImportPW gets
        /// the Date part with its time at midnight, and OraImportPW gets the TimeOfDay part. For a
        /// value taken at 14:30:15, every row gets that same day at 00:00:00 plus 14:30:15. All
        /// rows written through one instance therefore share a single stamp.
        /// </summary>
        private DateTime _dataImportPW;
        private readonly Polisquery polisquery;
        
        /// <summary>
        /// Stores the import timestamp first and calls the base class's ConnectToDatabase last. The
        /// Save methods then use the inherited Command directly, without any connect step of their
        /// own.
        /// </summary>
        public SiecicDbManager(DateTime dataImportPolisweb, Polisquery polisquery)
        {
            _dataImportPW = dataImportPolisweb;
            this.polisquery = polisquery;
            ConnectToDatabase();
        }

        #region Incarichi
        /// <summary>
        /// Upserts each assignment in list order and deletes nothing. Rows already stored for this
        /// case but missing from the list stay as they are. A null list throws at Count outside any
        /// try block, so the exception reaches the caller. An empty list writes nothing. The
        /// Boolean from each insert is discarded, so a failed row is known only through the error
        /// report.
        /// </summary>
        public void SaveServElencoIncarichi(List<SiecicTypes.ProfiloIncarico> listProfiliIncarichi, Int32 CodicePratica)
        {
            for (Int32 i = 0; i < listProfiliIncarichi.Count; i++)
            {                
                InsertRecordServIncarichi(CodicePratica, listProfiliIncarichi[i]);
            }            
        }

        /// <summary>
        /// Returns true when the INSERT added exactly one row, or when it added none and the
        /// fallback UPDATE changed exactly one row. Returns false after a reported exception, since
        /// lRecordsAffected is still 0 at that point.
        /// </summary>
        private Boolean InsertRecordServIncarichi(Int32 CodPratica, SiecicTypes.ProfiloIncarico Incarico)
        {
            int lRecordsAffected = 0;

            // Insert-if-absent. SELECT TOP 1 over Configurazione yields one row of parameter
            // values only while no IncarichiPratica row has the same CodPratica and IdIncarico.
            // Importing the same assignment again therefore inserts 0 rows instead of a duplicate.
            // Because the values are selected from Configurazione, that table must hold at least
            // one row: if it is empty, nothing is inserted even for a new key, the UPDATE also
            // matches 0 rows, and the result is false.
            Command.CommandText = "INSERT INTO IncarichiPratica (CodPratica, IdIncarico, Tipo, Nominativo, Quesito, DataNomina, DataScadenza, DataDeposito, DataLiquidazione, DataRevoca, DataFineIncarico, DataImportPW, OraImportPW) SELECT TOP 1 @CodPratica,@IdIncarico,@Tipo,@Nominativo,@Quesito,@DataNomina,@DataScadenza,@DataDeposito,@DataLiquidazione,@DataRevoca,@DataFineIncarico,@DataImportPW,@OraImportPW FROM Configurazione WHERE (((Exists (SELECT * FROM IncarichiPratica WHERE CodPratica = @codPratica AND IdIncarico = @IdIncarico))=False))";
            // The shared Command still carries the parameters of whatever statement ran before, so
            // they are cleared before binding this statement's values.
            Command.Parameters.Clear();
            Command.Parameters.AddWithValue("@CodPratica", CodPratica);
            Command.Parameters.AddWithValue("@IdIncarico", Incarico.idIncarico);
            Command.Parameters.AddWithValue("@Tipo", Incarico.tipo);
            Command.Parameters.AddWithValue("@Nominativo", Incarico.nominativo);
            Command.Parameters.AddWithValue("@Quesito", Incarico.quesito);
            Command.Parameters.AddWithValue("@DataNomina", GetDbDate(Incarico.dataNomina));
            Command.Parameters.AddWithValue("@DataScadenza", GetDbDate(Incarico.dataScadenza));
            Command.Parameters.AddWithValue("@DataDeposito", GetDbDate(Incarico.dataDeposito));
            Command.Parameters.AddWithValue("@DataLiquidazione", GetDbDate(Incarico.dataLiquidazione));
            Command.Parameters.AddWithValue("@DataRevoca", GetDbDate(Incarico.dataRevoca));
            Command.Parameters.AddWithValue("@DataFineIncarico", GetDbDate(Incarico.dataFineIncarico));
            // The date and the time of the same import stamp go to separate columns.
            Command.Parameters.AddWithValue("@DataImportPW", _dataImportPW.Date);
            Command.Parameters.AddWithValue("@OraImportPW", _dataImportPW.TimeOfDay);
            try { 
                lRecordsAffected = Command.ExecuteNonQuery();
                // Zero rows means the existence test found the key already stored, so the existing
                // row is refreshed instead, and the UPDATE's result becomes this method's result.
                // Example: re-importing an IdIncarico already stored for CodPratica 12 gives 0
                // here; the UPDATE then matches 1 row and the method returns true.
                if (lRecordsAffected == 0)
                {
                    return UpdateRecordServIncarichi(CodPratica, Incarico);
                }
            }
            catch (Exception ex)
            {
                // IsAttivo decides between collecting the message in the error manager and showing
                // a modal box that blocks until dismissed. In both cases the exception goes no
                // further, and the code 30 in the text identifies this statement.
                if (formPolisWeb.ErrorManager.IsAttivo())
                {
                    formPolisWeb.ErrorManager.AggiungiMexErrore("Errore durante l'inserimento di un incarico nel database (Codice errore: 30)", ex);
                }
                else
                {
                    MessageBox.Show("Si è verificato un errore durante l'inserimento di un incarico nel database.\nCodice errore: 30\n\nEccezione: " + ex.Message, "ERRORE", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                
            }
            // TOP 1 limits the insert to a single row, so on this path the count is 0 or 1.
            return lRecordsAffected == 1;
        }
        /// <summary>
        /// Overwrites every non-key column of the matching IncarichiPratica row, including the
        /// import stamp. Returns true only when exactly one row matched. If two rows shared the
        /// key, both would be updated and the result would still be false, because 2 is not 1.
        /// </summary>
        private Boolean UpdateRecordServIncarichi(Int32 CodPratica, SiecicTypes.ProfiloIncarico Incarico)
        {
            int lRecordsAffected = 0;

            Command.CommandText = "UPDATE IncarichiPratica SET Tipo = @Tipo, Nominativo = @Nominativo, Quesito = @Quesito, DataNomina = @DataNomina, DataScadenza= @DataScadenza, DataDeposito = @DataDeposito, DataLiquidazione = @DataLiquidazione, DataRevoca = @DataRevoca, DataFineIncarico = @DataFineIncarico, DataImportPW = @DataImportPW, OraImportPW = @OraImportPW WHERE CodPratica = @CodPratica AND IdIncarico = @IdIncarico";
            // Values are added in the order their placeholders appear in the UPDATE text, with the
            // two key values last to match the WHERE clause. Keep that alignment when the
            // statement changes.
            Command.Parameters.Clear();        
            Command.Parameters.AddWithValue("@Tipo", Incarico.tipo);
            Command.Parameters.AddWithValue("@Nominativo", Incarico.nominativo);
            Command.Parameters.AddWithValue("@Quesito", Incarico.quesito);
            Command.Parameters.AddWithValue("@DataNomina", GetDbDate(Incarico.dataNomina));
            Command.Parameters.AddWithValue("@DataScadenza", GetDbDate(Incarico.dataScadenza));
            Command.Parameters.AddWithValue("@DataDeposito", GetDbDate(Incarico.dataDeposito));
            Command.Parameters.AddWithValue("@DataLiquidazione", GetDbDate(Incarico.dataLiquidazione));
            Command.Parameters.AddWithValue("@DataRevoca", GetDbDate(Incarico.dataRevoca));
            Command.Parameters.AddWithValue("@DataFineIncarico", GetDbDate(Incarico.dataFineIncarico));
            Command.Parameters.AddWithValue("@DataImportPW", _dataImportPW.Date);
            Command.Parameters.AddWithValue("@OraImportPW", _dataImportPW.TimeOfDay);            
            Command.Parameters.AddWithValue("@CodPratica", CodPratica);
            Command.Parameters.AddWithValue("@IdIncarico", Incarico.idIncarico);
            try { 
                lRecordsAffected = Command.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                // Code 31 separates an update failure from the insert failure (30) in reports. The
                // exception is not rethrown, so the caller only sees false.
                if (formPolisWeb.ErrorManager.IsAttivo())
                {
                    formPolisWeb.ErrorManager.AggiungiMexErrore("Errore durante l'aggiornamento di un incarico nel database (Codice errore: 31)", ex);
                }
                else
                {
                    MessageBox.Show("Si è verificato un errore durante l'aggiornamento di un incarico nel database.\nCodice errore: 31\n\nEccezione: " + ex.Message, "ERRORE", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            return lRecordsAffected == 1;
        }
        #endregion

        #region Beni
        /// <summary>
        /// Replaces all movable goods of the case. Every BeniPratica row with this CodPratica and
        /// the BeneMobile type is removed, then the list is inserted. An empty list leaves the case
        /// with no movable goods. Importing the same list twice gives the same rows, not
        /// duplicates. The loop runs whatever the delete returns.
        /// </summary>
        public void SaveServBeniMobili(List<SiecicTypes.BeniMobili> listBeniMobili, Int32 CodicePratica)
        {
            // Must run before the loop, because the inserts have no existence check and would
            // otherwise add a second copy of rows already stored.
            DeleteRecordServBeniPratica(CodicePratica, VarPolisWeb.TipologiaBene.BeneMobile);
            for (Int32 i = 0; i < listBeniMobili.Count; i++)
            {                
                InsertRecordServBeniMobili(CodicePratica, listBeniMobili[i]);
            }            
        }

        /// <summary>
        /// Plain INSERT with no key from the source item, so uniqueness rests entirely on the
        /// preceding delete. Returns true for the one inserted row and false after a reported
        /// exception.
        /// </summary>
        private Boolean InsertRecordServBeniMobili(Int32 CodPratica, SiecicTypes.BeniMobili Bene)
        {
            int lRecordsAffected = 0;

            Command.CommandText = "INSERT INTO BeniPratica (CodPratica, CodTipoBene, Descrizione, Debitori, StatoDiritto, Classe, Quantita, UnitaDiMisura, Stima, DataImportPW, OraImportPW) VALUES (@CodPratica, @CodTipoBene, @Descrizione, @Debitori, @StatoDiritto, @Classe, @Quantita, @UnitaDiMisura, @Stima, @DataImportPW, @OraImportPW)";                            
            Command.Parameters.Clear();
            Command.Parameters.AddWithValue("@CodPratica", CodPratica);
            // The delete filters on the integer value of VarPolisWeb.TipologiaBene.BeneMobile.
            // This literal must equal that value, or rows written here would never be removed on
            // the next import.
            Command.Parameters.AddWithValue("@CodTipoBene", 1); // 1- bene mobile, 2- bene immobile
            Command.Parameters.AddWithValue("@Descrizione", Bene.descrizione);
            Command.Parameters.AddWithValue("@Debitori", Bene.debitori);
            Command.Parameters.AddWithValue("@StatoDiritto", Bene.statoDiritto);
            Command.Parameters.AddWithValue("@Classe", Bene.classe);
            Command.Parameters.AddWithValue("@Quantita", Bene.quantita);
            Command.Parameters.AddWithValue("@UnitaDiMisura", Bene.unitaDiMisura);
            // Like every euro amount this class stores, the estimate goes through
            // WebServicesUtils.GetEuroStringa before binding.
            Command.Parameters.AddWithValue("@Stima", WebServicesUtils.GetEuroStringa(Bene.stima));          
            Command.Parameters.AddWithValue("@DataImportPW", _dataImportPW.Date);
            Command.Parameters.AddWithValue("@OraImportPW", _dataImportPW.TimeOfDay);
            try { 
                lRecordsAffected = Command.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                if (formPolisWeb.ErrorManager.IsAttivo())
                {
                    formPolisWeb.ErrorManager.AggiungiMexErrore("Errore durante l'inserimento di un bene mobile nel database (Codice errore: 33)", ex);
                }
                else
                {
                    MessageBox.Show("Si è verificato un errore durante l'inserimento di un bene mobile nel database.\nCodice errore: 33\n\nEccezione: " + ex.Message, "ERRORE", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            return lRecordsAffected == 1;
        }

        /// <summary>
        /// Same replace pattern as SaveServBeniMobili, but limited to the BeneImmobile type, so
        /// movable goods of the case are left untouched.
        /// </summary>
        public void SaveServBeniImmobili(List<SiecicTypes.BeniImmobili> listBeniImmobili, Int32 CodicePratica)
        {
            // Runs before the inserts for the same reason as in SaveServBeniMobili: the inserts
            // below do not check for existing rows.
            DeleteRecordServBeniPratica(CodicePratica, VarPolisWeb.TipologiaBene.BeneImmobile);
            for (Int32 i = 0; i < listBeniImmobili.Count; i++)
            {                                
                InsertRecordServBeniImmobili(CodicePratica, listBeniImmobili[i]);
            }            
        }

        /// <summary>
        /// Inserts one immobile row with no duplicate check. Returns true for one inserted row and
        /// false after a reported exception.
        /// </summary>
        private Boolean InsertRecordServBeniImmobili(Int32 CodPratica, SiecicTypes.BeniImmobili Bene)
        {
            int lRecordsAffected = 0;

            // Fills Ubicazione, Frazione and TipoDiritto and leaves out Classe, Quantita and
            // UnitaDiMisura, the reverse of the movable insert. Both kinds share BeniPratica and
            // are told apart only by CodTipoBene.
            Command.CommandText = "INSERT INTO BeniPratica (CodPratica, CodTipoBene, Descrizione, Debitori, StatoDiritto, Ubicazione, Frazione, TipoDiritto, Stima, DataImportPW, OraImportPW) VALUES (@CodPratica, @CodTipoBene, @Descrizione, @Debitori, @StatoDiritto, @Ubicazione, @Frazione, @TipoDiritto, @Stima, @DataImportPW, @OraImportPW)";                                    
            Command.Parameters.Clear();
            Command.Parameters.AddWithValue("@CodPratica", CodPratica);
            // Must equal the integer value of VarPolisWeb.TipologiaBene.BeneImmobile, which the
            // matching delete filters on.
            Command.Parameters.AddWithValue("@CodTipoBene", 2); // 1- bene mobile, 2- bene immobile
            Command.Parameters.AddWithValue("@Descrizione", Bene.descrizione);
            Command.Parameters.AddWithValue("@Debitori", Bene.debitori);
            Command.Parameters.AddWithValue("@StatoDiritto", Bene.statoDiritto);
            Command.Parameters.AddWithValue("@Ubicazione", Bene.ubicazione);
            Command.Parameters.AddWithValue("@Frazione", Bene.frazione);
            Command.Parameters.AddWithValue("@TipoDiritto", Bene.tipoDiritto);
            Command.Parameters.AddWithValue("@Stima", WebServicesUtils.GetEuroStringa(Bene.stima));
            Command.Parameters.AddWithValue("@DataImportPW", _dataImportPW.Date);
            Command.Parameters.AddWithValue("@OraImportPW", _dataImportPW.TimeOfDay);
            try { 
                lRecordsAffected = Command.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                if (formPolisWeb.ErrorManager.IsAttivo())
                {
                    formPolisWeb.ErrorManager.AggiungiMexErrore("Errore durante l'inserimento di un bene immobile nel database (Codice errore: 35)", ex);
                }
                else
                {
                    MessageBox.Show("Si è verificato un errore durante l'inserimento di un bene immobile nel database.\nCodice errore: 35\n\nEccezione: " + ex.Message, "ERRORE", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            return lRecordsAffected == 1;
        }

        /// <summary>
        /// Removes one kind of goods for the case, so replacing one kind does not touch the other.
        /// The row count is ignored: deleting zero rows counts as success, and false is returned
        /// only when the statement throws.
        /// </summary>
        private Boolean DeleteRecordServBeniPratica(Int32 CodPratica, VarPolisWeb.TipologiaBene TipologiaBene)
        {
            Boolean isOk = true;
            Command.CommandText = "DELETE FROM BeniPratica WHERE CodPratica = @CodPratica AND CodTipoBene = @CodTipoBene";            
            Command.Parameters.Clear();
            Command.Parameters.AddWithValue("@CodPratica", CodPratica);
            // The enum is cast to its integer value to compare with the numeric CodTipoBene
            // column.
            Command.Parameters.AddWithValue("@CodTipoBene", (int)TipologiaBene);
            try { 
                Command.ExecuteNonQuery();
            }
            catch (Exception ex)
            {                
                isOk = false;
                if (formPolisWeb.ErrorManager.IsAttivo())
                {
                    formPolisWeb.ErrorManager.AggiungiMexErrore("Errore durante l'eliminazione di un bene nel database (Codice errore: 34)", ex);
                }
                else
                {
                    MessageBox.Show("Si è verificato un errore durante l'eliminazione di un bene nel database.\nCodice errore: 34\n\nEccezione: " + ex.Message, "ERRORE", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            return isOk;
        }
        #endregion

        #region Spese
        /// <summary>
        /// Full replace of SpesePratica for the case: all of its rows are deleted, then each entry
        /// is inserted in list order. An empty list clears the case's expenses. A null list throws
        /// at Count after the delete has already run.
        /// </summary>
        public void SaveServElencoSpese(List<SiecicTypes.ElencoSpese> listElencoSpese, Int32 CodicePratica)
        {
            // Must precede the inserts, because InsertRecordServElencoSpese adds a new row every
            // time and would otherwise duplicate expenses already stored.
            DeleteRecordServSpesePratica(CodicePratica);
			for (Int32 i = 0; i < listElencoSpese.Count; i++)
            {                
                InsertRecordServElencoSpese(CodicePratica, listElencoSpese[i]);
            }            
        }

        /// <summary>
        /// Adds one expense row per call with no key or existence check. Returns true for the one
        /// inserted row and false after a reported exception.
        /// </summary>
        private Boolean InsertRecordServElencoSpese(Int32 CodPratica, SiecicTypes.ElencoSpese Spesa)
        {
            int lRecordsAffected = 0;
                
            Command.CommandText = "INSERT INTO SpesePratica (CodPratica, Data, DescrizioneStato, Parte, Beneficiario, TotaleMovimento, DataImportPW, OraImportPW) VALUES (@CodPratica, @Data, @DescrizioneStato, @Parte, @Beneficiario, @TotaleMovimento, @DataImportPW, @OraImportPW)";                
            Command.Parameters.Clear();
            Command.Parameters.AddWithValue("@CodPratica", CodPratica);
            // The source date passes through the base class's GetDbDate before binding, as most
            // dates written by this class do.
            Command.Parameters.AddWithValue("@Data", GetDbDate(Spesa.data));
            Command.Parameters.AddWithValue("@DescrizioneStato", Spesa.descrizioneStato);
            Command.Parameters.AddWithValue("@Parte", Spesa.parte);
            Command.Parameters.AddWithValue("@Beneficiario", Spesa.beneficiario);
            // The movement total is converted with GetEuroStringa like the other amounts.
            Command.Parameters.AddWithValue("@TotaleMovimento", WebServicesUtils.GetEuroStringa(Spesa.totaleMovimento));                
            Command.Parameters.AddWithValue("@DataImportPW", _dataImportPW.Date);
            Command.Parameters.AddWithValue("@OraImportPW", _dataImportPW.TimeOfDay);
            try { 
                lRecordsAffected = Command.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                if (formPolisWeb.ErrorManager.IsAttivo())
                {
                    formPolisWeb.ErrorManager.AggiungiMexErrore("Errore durante l'inserimento di una spesa nel database (Codice errore: 36)", ex);
                }
                else
                {
                    MessageBox.Show("Si è verificato un errore durante l'inserimento di una spesa nel database.\nCodice errore: 36\n\nEccezione: " + ex.Message, "ERRORE", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            return lRecordsAffected == 1;
        }

        /// <summary>
        /// Deletes every expense row of the case regardless of content. Returns false only if the
        /// statement throws, not when there was nothing to delete.
        /// </summary>
        private Boolean DeleteRecordServSpesePratica(Int32 CodPratica)
        {
            Boolean isOk = true;
            Command.CommandText = "DELETE FROM SpesePratica WHERE CodPratica = @CodPratica";
            
            Command.Parameters.Clear();
            Command.Parameters.AddWithValue("@CodPratica", CodPratica);
            try
            {
                Command.ExecuteNonQuery();
            }
            catch (Exception ex)
            {                
                isOk = false;
                if (formPolisWeb.ErrorManager.IsAttivo())
                {
                    formPolisWeb.ErrorManager.AggiungiMexErrore("Errore durante l'eliminazione delle spese di una pratica nel database (Codice errore: 37)", ex);
                }
                else
                {
                    MessageBox.Show("Si è verificato un errore durante l'eliminazione delle spese di una pratica nel database.\nCodice errore: 37\n\nEccezione: " + ex.Message, "ERRORE", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            return isOk;
        }
        #endregion

        #region Pendenze
        /// <summary>
        /// Upserts each pending item by CodPratica and IdPendenza and deletes nothing. Items no
        /// longer in the list stay in PendenzePratica. An empty list writes nothing, and a null
        /// list throws at Count to the caller.
        /// </summary>
        public void SaveServElencoPendenze(List<SiecicTypes.ProfiloPendenza> listProfiliPendenze, Int32 CodicePratica)
        {
            for (Int32 i = 0; i < listProfiliPendenze.Count; i++)
            {
                InsertRecordServPendenze(CodicePratica, listProfiliPendenze[i]);
            }            
        }

        /// <summary>
        /// Same insert-then-update flow as InsertRecordServIncarichi, keyed by IdPendenza. True
        /// means exactly one row was inserted, or exactly one was updated by the fallback.
        /// </summary>
        private Boolean InsertRecordServPendenze(Int32 CodPratica, SiecicTypes.ProfiloPendenza Pendenza)
        {
            int lRecordsAffected = 0;
            
            // The row is inserted only when no PendenzePratica row has this CodPratica and
            // IdPendenza, and only if Configurazione has at least one row to select the values
            // from.
            Command.CommandText = "INSERT INTO PendenzePratica (CodPratica, IdPendenza, RegistroDecode, NumeroRuolo, AnnoRuolo, NumeroEstensione, Debitori, Creditori, Provenienza, DescrizioneRito, TipoDocumento, DataRichiesta, DataTermine, DataSollecito, DataConsegna, DataImportPW, OraImportPW) SELECT TOP 1 @CodPratica,@IdPendenza,@RegistroDecode,@NumeroRuolo,@AnnoRuolo,@NumeroEstensione,@Debitori,@Creditori,@Provenienza,@DescrizioneRito,@TipoDocumento,@DataRichiesta,@DataTermine,@DataSollecito,@DataConsegna,@DataImportPW,@OraImportPW FROM Configurazione WHERE (((Exists (SELECT * FROM  PendenzePratica WHERE CodPratica = @codPratica AND IdPendenza = @IdPendenza))=False))";                
            Command.Parameters.Clear();
            Command.Parameters.AddWithValue("@CodPratica", CodPratica);
            Command.Parameters.AddWithValue("@IdPendenza", Pendenza.idPendenza);
            Command.Parameters.AddWithValue("@RegistroDecode", Pendenza.registroDecode);
            Command.Parameters.AddWithValue("@NumeroRuolo", Pendenza.numeroRuolo);
            Command.Parameters.AddWithValue("@AnnoRuolo", Pendenza.annoRuolo);
            Command.Parameters.AddWithValue("@NumeroEstensione", Pendenza.numeroEstensione);
            Command.Parameters.AddWithValue("@Debitori", Pendenza.debitori);
            Command.Parameters.AddWithValue("@Creditori", Pendenza.creditori);
            Command.Parameters.AddWithValue("@Provenienza", Pendenza.provenienza);
            Command.Parameters.AddWithValue("@DescrizioneRito", Pendenza.descrRito);
            Command.Parameters.AddWithValue("@TipoDocumento", Pendenza.tipoDocumento);
            Command.Parameters.AddWithValue("@DataRichiesta", GetDbDate(Pendenza.dataRichiesta));
            Command.Parameters.AddWithValue("@DataTermine", GetDbDate(Pendenza.dataTermine));
            Command.Parameters.AddWithValue("@DataSollecito", GetDbDate(Pendenza.dataSollecito));
            Command.Parameters.AddWithValue("@DataConsegna", GetDbDate(Pendenza.dataConsegna));
            Command.Parameters.AddWithValue("@DataImportPW", _dataImportPW.Date);
            Command.Parameters.AddWithValue("@OraImportPW", _dataImportPW.TimeOfDay);
            try { 
                lRecordsAffected = Command.ExecuteNonQuery();

                // A zero count means the key is already stored, so the row is refreshed instead,
                // and the UPDATE's Boolean is returned directly.
                if (lRecordsAffected == 0)
                {
                    return UpdateRecordServPendenze(CodPratica, Pendenza);
                }
            }
            catch (Exception ex)
            {
                // Code 38 marks a pending-item insert failure. The method then returns false,
                // since lRecordsAffected was never set.
                if (formPolisWeb.ErrorManager.IsAttivo())
                {
                    formPolisWeb.ErrorManager.AggiungiMexErrore("Errore durante l'inserimento di una pendenza nel database (Codice errore: 38)", ex);
                }
                else
                {
                    MessageBox.Show("Si è verificato un errore durante l'inserimento di una pendenza nel database.\nCodice errore: 38\n\nEccezione: " + ex.Message, "ERRORE", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            return lRecordsAffected == 1;
        }

        /// <summary>
        /// Rewrites all non-key columns and the import stamp of the matching pending item. True
        /// only when exactly one row matched.
        /// </summary>
        private Boolean UpdateRecordServPendenze(Int32 CodPratica, SiecicTypes.ProfiloPendenza Pendenza)
        {
            int lRecordsAffected = 0;
            
            Command.CommandText = "UPDATE PendenzePratica SET RegistroDecode=@RegistroDecode, NumeroRuolo=@NumeroRuolo, AnnoRuolo=@AnnoRuolo, NumeroEstensione=@NumeroEstensione, Debitori=@Debitori, Creditori=@Creditori, Provenienza=@Provenienza, DescrizioneRito=@DescrizioneRito, TipoDocumento=@TipoDocumento, DataRichiesta=@DataRichiesta, DataTermine=@DataTermine, DataSollecito=@DataSollecito, DataConsegna=@DataConsegna, DataImportPW=@DataImportPW, OraImportPW=@OraImportPW WHERE CodPratica=@CodPratica AND IdPendenza=@IdPendenza";                
            // Bound in placeholder order, with CodPratica and IdPendenza last to match the WHERE
            // clause.
            Command.Parameters.Clear();
            Command.Parameters.AddWithValue("@RegistroDecode", Pendenza.registroDecode);
            Command.Parameters.AddWithValue("@NumeroRuolo", Pendenza.numeroRuolo);
            Command.Parameters.AddWithValue("@AnnoRuolo", Pendenza.annoRuolo);
            Command.Parameters.AddWithValue("@NumeroEstensione", Pendenza.numeroEstensione);
            Command.Parameters.AddWithValue("@Debitori", Pendenza.debitori);
            Command.Parameters.AddWithValue("@Creditori", Pendenza.creditori);
            Command.Parameters.AddWithValue("@Provenienza", Pendenza.provenienza);
            Command.Parameters.AddWithValue("@DescrizioneRito", Pendenza.descrRito);
            Command.Parameters.AddWithValue("@TipoDocumento", Pendenza.tipoDocumento);
            Command.Parameters.AddWithValue("@DataRichiesta", GetDbDate(Pendenza.dataRichiesta));
            Command.Parameters.AddWithValue("@DataTermine", GetDbDate(Pendenza.dataTermine));
            Command.Parameters.AddWithValue("@DataSollecito", GetDbDate(Pendenza.dataSollecito));
            Command.Parameters.AddWithValue("@DataConsegna", GetDbDate(Pendenza.dataConsegna));
            Command.Parameters.AddWithValue("@DataImportPW", _dataImportPW.Date);
            Command.Parameters.AddWithValue("@OraImportPW", _dataImportPW.TimeOfDay);            
            Command.Parameters.AddWithValue("@CodPratica", CodPratica);
            Command.Parameters.AddWithValue("@IdPendenza", Pendenza.idPendenza);
            try { 
                lRecordsAffected = Command.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                // Code 39 is the update counterpart of 38, reported the same way, and the
                // exception is not rethrown.
                if (formPolisWeb.ErrorManager.IsAttivo())
                {
                    formPolisWeb.ErrorManager.AggiungiMexErrore("Errore durante l'aggiornamento di una pendenza nel database (Codice errore: 39)", ex);
                }
                else
                {
                    MessageBox.Show("Si è verificato un errore durante l'aggiornamento di una pendenza nel database.\nCodice errore: 39\n\nEccezione: " + ex.Message, "ERRORE", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            return lRecordsAffected == 1;
        }
        #endregion

        #region Libretti
        /// <summary>
        /// For each passbook the parent row is upserted first. Only when that returns true are its
        /// LibrettiMovimenti rows for this case and IdLibretto deleted and rebuilt from
        /// movimentiXLibretto. If the parent save fails, the movements already stored for that
        /// passbook stay as they were. Passbooks missing from the list keep both their row and
        /// their movements.
        /// </summary>
        public void SaveServElencoLibretti(List<SiecicTypes.ProfiloLibretto> listProfiliLibretti, Int32 CodicePratica)
        {
            for (Int32 i = 0; i < listProfiliLibretti.Count; i++)
            {
                // The gate for the child rows: movements are rewritten only under a parent row
                // that was just inserted or updated.
                Boolean lLibrettoOK = InsertRecordServLibretti(CodicePratica, listProfiliLibretti[i]);
                if (lLibrettoOK)
                {
                    // The delete runs per passbook, right before its own movements are written, so
                    // movements of other passbooks in the same case are untouched.
                    DeleteRecordServLibrettiMovimenti(CodicePratica, listProfiliLibretti[i].idLibretto);
                    // A null movimentiXLibretto throws here, outside any try block, which ends the
                    // loop for the remaining passbooks and reaches the caller.
                    foreach (SiecicTypes.MovimentiXLibretto MovimentiLibretti in listProfiliLibretti[i].movimentiXLibretto)
                    {
                        InsertRecordServLibrettiMovimenti(CodicePratica, listProfiliLibretti[i], MovimentiLibretti);
                    }
                }
            }
        }

        /// <summary>
        /// Insert-if-absent keyed by CodPratica and IdLibretto, falling back to
        /// UpdateRecordServLibretti. Its Boolean is what SaveServElencoLibretti uses to decide
        /// whether to rebuild movements.
        /// </summary>
        private Boolean InsertRecordServLibretti(Int32 CodPratica, SiecicTypes.ProfiloLibretto Libretto)
        {
            int lRecordsAffected = 0;

            // Inserts only while no LibrettiPratica row has this key, selecting the values through
            // a single row of Configurazione. If that table is empty, nothing is inserted.
            Command.CommandText = "INSERT INTO LibrettiPratica (CodPratica, IdLibretto, Numero, Intestazione, DescrizioneStato, Istituto, Filiale, ApertoDa, Saldo, DataApertura, DataImportPW, OraImportPW) SELECT TOP 1 @CodPratica,@IdLibretto,@Numero,@Intestazione,@DescrizioneStato,@Istituto,@Filiale,@ApertoDa,@Saldo,@DataApertura,@DataImportPW,@OraImportPW FROM Configurazione WHERE (((Exists (SELECT * FROM LibrettiPratica WHERE CodPratica=@codPratica AND IdLibretto=@IdLibretto))=False))";                        
            Command.Parameters.Clear();
            Command.Parameters.AddWithValue("@CodPratica", CodPratica);
            Command.Parameters.AddWithValue("@IdLibretto", Libretto.idLibretto);            
            Command.Parameters.AddWithValue("@Numero", Libretto.numero);
            Command.Parameters.AddWithValue("@Intestazione", Libretto.intestazione);
            Command.Parameters.AddWithValue("@DescrizioneStato", Libretto.descrizioneStato);
            Command.Parameters.AddWithValue("@Istituto", Libretto.istituto);
            Command.Parameters.AddWithValue("@Filiale", Libretto.filiale);
            Command.Parameters.AddWithValue("@ApertoDa", Libretto.apertoDa);
            // Only the saldo member of saldoLibretto is stored. A null saldoLibretto throws while
            // the parameters are built, before the try, so the exception leaves this method and
            // the save loop.
            Command.Parameters.AddWithValue("@Saldo", WebServicesUtils.GetEuroStringa(Libretto.saldoLibretto.saldo));            
            Command.Parameters.AddWithValue("@DataApertura", GetDbDate(Libretto.dataApertura));
            Command.Parameters.AddWithValue("@DataImportPW", _dataImportPW.Date);
            Command.Parameters.AddWithValue("@OraImportPW", _dataImportPW.TimeOfDay);
            try { 
                lRecordsAffected = Command.ExecuteNonQuery();
                // Zero means the passbook already exists, so its row is refreshed, and the
                // UPDATE's result also decides whether movements are rebuilt.
                if (lRecordsAffected == 0)
                {
                    return UpdateRecordServLibretti(CodPratica, Libretto);
                }
            }
            catch (Exception ex)
            {
                if (formPolisWeb.ErrorManager.IsAttivo())
                {
                    formPolisWeb.ErrorManager.AggiungiMexErrore("Errore durante l'inserimento di un libretto nel database (Codice errore: 40)", ex);
                }
                else
                {
                    MessageBox.Show("Si è verificato un errore durante l'inserimento di un libretto nel database.\nCodice errore: 40\n\nEccezione: " + ex.Message, "ERRORE", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            return lRecordsAffected == 1;
        }

        /// <summary>
        /// Refreshes every non-key column and the import stamp of the passbook. True only for
        /// exactly one matched row. Example: if two rows shared the key, both would be changed, the
        /// result would be false, and SaveServElencoLibretti would then skip the movements.
        /// </summary>
        private Boolean UpdateRecordServLibretti(Int32 CodPratica, SiecicTypes.ProfiloLibretto Libretto)
        {
            int lRecordsAffected = 0;
            Command.CommandText = "UPDATE LibrettiPratica SET Numero=@Numero, Intestazione=@Intestazione, DescrizioneStato=@DescrizioneStato, Istituto=@Istituto, Filiale=@Filiale, ApertoDa=@ApertoDa, Saldo=@Saldo, DataApertura=@DataApertura, DataImportPW=@DataImportPW, OraImportPW=@OraImportPW WHERE CodPratica=@CodPratica AND IdLibretto=@IdLibretto";                
            // Values follow the placeholder order of the UPDATE, with the key pair added last for
            // the WHERE clause.
            Command.Parameters.Clear();
            Command.Parameters.AddWithValue("@Numero", Libretto.numero);
            Command.Parameters.AddWithValue("@Intestazione", Libretto.intestazione);
            Command.Parameters.AddWithValue("@DescrizioneStato", Libretto.descrizioneStato);
            Command.Parameters.AddWithValue("@Istituto", Libretto.istituto);
            Command.Parameters.AddWithValue("@Filiale", Libretto.filiale);
            Command.Parameters.AddWithValue("@ApertoDa", Libretto.apertoDa);
            Command.Parameters.AddWithValue("@Saldo", WebServicesUtils.GetEuroStringa(Libretto.saldoLibretto.saldo));            
            Command.Parameters.AddWithValue("@DataApertura", GetDbDate(Libretto.dataApertura));
            Command.Parameters.AddWithValue("@DataImportPW", _dataImportPW.Date);
            Command.Parameters.AddWithValue("@OraImportPW", _dataImportPW.TimeOfDay);            
            Command.Parameters.AddWithValue("@CodPratica", CodPratica);
            Command.Parameters.AddWithValue("@IdLibretto", Libretto.idLibretto);
            try { 
                lRecordsAffected = Command.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                if (formPolisWeb.ErrorManager.IsAttivo())
                {
                    formPolisWeb.ErrorManager.AggiungiMexErrore("Errore durante l'aggiornamento di un libretto nel database (Codice errore: 41)", ex);
                }
                else
                {
                    MessageBox.Show("Si è verificato un errore durante l'aggiornamento di un libretto nel database.\nCodice errore: 41\n\nEccezione: " + ex.Message, "ERRORE", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            return lRecordsAffected == 1;
        }

        /// <summary>
        /// Adds one movement row keyed by case and passbook, without import stamp or duplicate
        /// check. It depends on DeleteRecordServLibrettiMovimenti having cleared that passbook's
        /// movements first.
        /// </summary>
        private Boolean InsertRecordServLibrettiMovimenti(Int32 CodPratica, SiecicTypes.ProfiloLibretto Libretto, SiecicTypes.MovimentiXLibretto Movimento)
        {
            int lRecordsAffected = 0;
            
            Command.CommandText = "INSERT INTO LibrettiMovimenti (CodPratica, IdLibretto, Importo, Causale, DataMovimento) VALUES (@CodPratica,@IdLibretto,@Importo,@Causale,@DataMovimento)";                
            Command.Parameters.Clear();
            Command.Parameters.AddWithValue("@CodPratica", CodPratica);
            Command.Parameters.AddWithValue("@IdLibretto", Libretto.idLibretto);
            // The movement amount is converted with GetEuroStringa, and its date with GetDbDate,
            // before binding.
            Command.Parameters.AddWithValue("@Importo", WebServicesUtils.GetEuroStringa(Movimento.importo));
            Command.Parameters.AddWithValue("@Causale", Movimento.causale);
            Command.Parameters.AddWithValue("@DataMovimento", GetDbDate(Movimento.dataMovimento));            
            try { 
                lRecordsAffected = Command.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                if (formPolisWeb.ErrorManager.IsAttivo())
                {
                    formPolisWeb.ErrorManager.AggiungiMexErrore("Errore durante l'inserimento di un movimento libretto nel database (Codice errore: 42)", ex);
                }
                else
                {
                    MessageBox.Show("Si è verificato un errore durante l'inserimento di un movimento libretto nel database.\nCodice errore: 42\n\nEccezione: " + ex.Message, "ERRORE", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            return lRecordsAffected == 1;
        }

        /// <summary>
        /// Deletes all movements of one passbook in one case. IdLibretto is a string here, the same
        /// value the save loop takes from idLibretto. Deleting nothing is success; false only when
        /// the statement throws.
        /// </summary>
        private Boolean DeleteRecordServLibrettiMovimenti(Int32 CodPratica, String IdLibretto)
        {
            Boolean isOk = true;

            Command.CommandText = "DELETE FROM LibrettiMovimenti WHERE CodPratica = @CodPratica AND IdLibretto = @IdLibretto";
            
            Command.Parameters.Clear();
            Command.Parameters.AddWithValue("@CodPratica", CodPratica);
            Command.Parameters.AddWithValue("@IdLibretto", IdLibretto);
            try { 
                Command.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                isOk = false;
                if (formPolisWeb.ErrorManager.IsAttivo())
                {
                    formPolisWeb.ErrorManager.AggiungiMexErrore("Errore durante l'eliminazione dei movimenti di un libretto nel database (Codice errore: 43)", ex);
                }
                else
                {
                    MessageBox.Show("Si è verificato un errore durante l'eliminazione dei movimenti di un libretto nel database.\nCodice errore: 43\n\nEccezione: " + ex.Message, "ERRORE", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            return isOk;
        }
        #endregion

        #region Stato passivo
        /// <summary>
        /// Full replace of StatiPassiviPratica for the case: delete all rows, then insert each
        /// entry. An empty list leaves the case with no rows, and re-importing an identical list
        /// does not duplicate them.
        /// </summary>
        public void SaveServStatoPassivo(List<SiecicTypes.ElencoStatoPassivo> listElencoStatoPassivo, Int32 CodicePratica)
        {
            // Must precede the inserts, which add new rows unconditionally.
            DeleteRecordServStatoPassivo(CodicePratica);
            for (Int32 i = 0; i < listElencoStatoPassivo.Count; i++)
            {
                InsertRecordServStatoPassivo(CodicePratica, listElencoStatoPassivo[i]);
            }
        }

        /// <summary>
        /// Adds one row per entry with no existence check. Returns true for one inserted row and
        /// false after a reported exception.
        /// </summary>
        private Boolean InsertRecordServStatoPassivo(Int32 CodPratica, SiecicTypes.ElencoStatoPassivo StatoPassivo)
        {
            int lRecordsAffected = 0;
            
            Command.CommandText = "INSERT INTO StatiPassiviPratica (CodPratica, Creditore, NumeroEtipoInsinuazione, DescrizioneCredito, StatoCredito, ImportoCredito, CapitaleCredito, DataDecorrenzaCredito, DataImportPW, OraImportPW) VALUES (@CodPratica, @Creditore, @NumeroEtipoInsinuazione, @DescrizioneCredito, @StatoCredito, @ImportoCredito, @CapitaleCredito, @DataDecorrenzaCredito, @DataImportPW, @OraImportPW)";                
            Command.Parameters.Clear();
            Command.Parameters.AddWithValue("@CodPratica", CodPratica);
            Command.Parameters.AddWithValue("@Creditore", StatoPassivo.creditore);
            Command.Parameters.AddWithValue("@NumeroEtipoInsinuazione", StatoPassivo.numeroEtipoInsinuazione);
            Command.Parameters.AddWithValue("@DescrizioneCredito", StatoPassivo.descrizioneCredito);
            Command.Parameters.AddWithValue("@StatoCredito", StatoPassivo.statoCredito);
            // Both the credit amount and its capital share are converted with GetEuroStringa.
            Command.Parameters.AddWithValue("@ImportoCredito", WebServicesUtils.GetEuroStringa(StatoPassivo.importoCredito));
            Command.Parameters.AddWithValue("@CapitaleCredito", WebServicesUtils.GetEuroStringa(StatoPassivo.capitaleCredito));
            // This value is bound as it comes from the source object, without going through
            // GetDbDate.
            Command.Parameters.AddWithValue("@DataDecorrenzaCredito", StatoPassivo.dataDecorrenzaCredito);                    
            Command.Parameters.AddWithValue("@DataImportPW", _dataImportPW.Date);
            Command.Parameters.AddWithValue("@OraImportPW", _dataImportPW.TimeOfDay);            
            try { 
                lRecordsAffected = Command.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                if (formPolisWeb.ErrorManager.IsAttivo())
                {
                    formPolisWeb.ErrorManager.AggiungiMexErrore("Errore durante l'inserimento di uno stato passivo nel database (Codice errore: 44)", ex);
                }
                else
                {
                    MessageBox.Show("Si è verificato un errore durante l'inserimento di uno stato passivo nel database.\nCodice errore: 44\n\nEccezione: " + ex.Message, "ERRORE", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            return lRecordsAffected == 1;
        }

        /// <summary>
        /// Deletes every StatiPassiviPratica row of the case. Returns false only when the statement
        /// throws.
        /// </summary>
        private Boolean DeleteRecordServStatoPassivo(Int32 CodPratica)
        {
            Boolean isOk = true;

            Command.CommandText = "DELETE FROM StatiPassiviPratica WHERE CodPratica = @CodPratica";

            Command.Parameters.Clear();
            Command.Parameters.AddWithValue("@CodPratica", CodPratica);
            try { 
                Command.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                isOk = false;
                if (formPolisWeb.ErrorManager.IsAttivo())
                {
                    formPolisWeb.ErrorManager.AggiungiMexErrore("Errore durante l'eliminazione degli stati passivi di una pratica nel database (Codice errore: 45)", ex);
                }
                else
                {
                    MessageBox.Show("Si è verificato un errore durante l'eliminazione degli stati passivi di una pratica nel database.\nCodice errore: 45\n\nEccezione: " + ex.Message, "ERRORE", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            return isOk;
        }
        #endregion

        #region Insinuazioni
        /// <summary>
        /// Full replace of InsinuazioniPratica for the case: delete all rows, then insert each
        /// entry. An empty list clears them. A null list throws at Count after the delete.
        /// </summary>
        public void SaveServInsinuazioni(List<SiecicTypes.ElencoInsinuazioni> listElencoInsinuazioni, Int32 CodicePratica)
        {
            DeleteRecordServInsinuazioni(CodicePratica);
            for (Int32 i = 0; i < listElencoInsinuazioni.Count; i++)
            {               
                InsertRecordServInsinuazioni(CodicePratica, listElencoInsinuazioni[i]);
            }            
        }

        /// <summary>
        /// Adds one row per entry with only creditor, number and type, date, and the import stamp.
        /// Returns true for one inserted row.
        /// </summary>
        private Boolean InsertRecordServInsinuazioni(Int32 CodPratica, SiecicTypes.ElencoInsinuazioni Insinuazione)
        {
            int lRecordsAffected = 0;
            
            Command.CommandText = "INSERT INTO InsinuazioniPratica (CodPratica, Creditore, NumeroEtipo, Data, DataImportPW, OraImportPW) VALUES (@CodPratica, @Creditore, @NumeroEtipo, @Data, @DataImportPW, @OraImportPW)";                
            Command.Parameters.Clear();
            Command.Parameters.AddWithValue("@CodPratica", CodPratica);
            Command.Parameters.AddWithValue("@Creditore", Insinuazione.creditore);
            Command.Parameters.AddWithValue("@NumeroEtipo", Insinuazione.numeroEtipo);
            // The source date is converted with GetDbDate before binding.
            Command.Parameters.AddWithValue("@Data", GetDbDate(Insinuazione.data));
            Command.Parameters.AddWithValue("@DataImportPW", _dataImportPW.Date);
            Command.Parameters.AddWithValue("@OraImportPW", _dataImportPW.TimeOfDay);
            try { 
                lRecordsAffected = Command.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                if (formPolisWeb.ErrorManager.IsAttivo())
                {
                    formPolisWeb.ErrorManager.AggiungiMexErrore("Errore durante l'inserimento di una insinuazione nel database (Codice errore: 46)", ex);
                }
                else
                {
                    MessageBox.Show("Si è verificato un errore durante l'inserimento di una insinuazione nel database.\nCodice errore: 46\n\nEccezione: " + ex.Message, "ERRORE", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            return lRecordsAffected == 1;
        }

        /// <summary>
        /// Deletes every InsinuazioniPratica row of the case so the inserts that follow start from
        /// empty. False only when the statement throws.
        /// </summary>
        private Boolean DeleteRecordServInsinuazioni(Int32 CodPratica)
        {
            Boolean isOk = true;
            
            Command.CommandText = "DELETE FROM InsinuazioniPratica WHERE CodPratica = @CodPratica";

            Command.Parameters.Clear();
            Command.Parameters.AddWithValue("@CodPratica", CodPratica);
            try { 
                Command.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                isOk = false;
                if (formPolisWeb.ErrorManager.IsAttivo())
                {
                    formPolisWeb.ErrorManager.AggiungiMexErrore("Errore durante l'eliminazione delle insinuazioni di una pratica nel database (Codice errore: 47)", ex);
                }
                else
                {
                    MessageBox.Show("Si è verificato un errore durante l'eliminazione delle insinuazioni di una pratica nel database.\nCodice errore: 47\n\nEccezione: " + ex.Message, "ERRORE", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            return isOk;
        }
        #endregion

        #region Lotti
        /// <summary>
        /// Same parent-then-children flow as SaveServElencoLibretti. Each lot is upserted, and only
        /// when that returns true are its LottiBeni rows deleted and rebuilt from elencoBeniXlotto.
        /// Lots missing from the list, and the goods of lots whose save failed, stay as they were.
        /// </summary>
        public void SaveServElencoLotti(List<SiecicTypes.ProfiloLotto> listLotti, Int32 CodicePratica)
        {   
            for (Int32 i = 0; i < listLotti.Count; i++)
            {
                // The Boolean from the lot upsert gates the rebuild of that lot's goods.
                Boolean lLottoOK = InsertRecordServLotti(CodicePratica, listLotti[i]);
                if (lLottoOK)
                {                    
                    // Clears only this lot's goods for the case before reinserting them, so other
                    // lots are untouched.
                    DeleteRecordServBenixLotto(CodicePratica, listLotti[i].idLotto);
                    // A null elencoBeniXlotto throws here outside any try block, stopping the loop
                    // and reaching the caller.
                    foreach (SiecicTypes.ElencoBeniXLotto BeneXLotto in listLotti[i].elencoBeniXlotto)
                    {                        
                        InsertRecordServBenixLotto(CodicePratica, listLotti[i], BeneXLotto);
                    }
                }
            }
        }

        /// <summary>
        /// Insert-if-absent keyed by CodPratica and IdLotto, with UpdateRecordServLotto as the
        /// fallback. True when exactly one row was inserted or updated.
        /// </summary>
        private Boolean InsertRecordServLotti(Int32 CodPratica, SiecicTypes.ProfiloLotto Lotto)
        {
            int lRecordsAffected = 0;

            // The row is inserted only when no LottiPratica row has this key, and only if
            // Configurazione has at least one row to select from.
            Command.CommandText = "INSERT INTO LottiPratica (CodPratica, IdLotto, Descrizione, Numero, Tipo, Autorizzato, InVendita, Stato, BaseAsta, Stima, Aggiudicatario, Importo, DataUdienza, DataImportPW, OraImportPW) SELECT TOP 1 @CodPratica,@IdLotto,@Descrizione,@Numero,@Tipo,@Autorizzato,@InVendita,@Stato,@BaseAsta,@Stima,@Aggiudicatario,@Importo,@DataUdienza,@DataImportPW,@OraImportPW FROM Configurazione WHERE (((Exists (SELECT * FROM LottiPratica WHERE CodPratica = @codPratica AND IdLotto = @IdLotto))=False))";            
            Command.Parameters.Clear();
            Command.Parameters.AddWithValue("@CodPratica", CodPratica);
            Command.Parameters.AddWithValue("@IdLotto", Lotto.idLotto);
            Command.Parameters.AddWithValue("@Descrizione", Lotto.descrizione);
            Command.Parameters.AddWithValue("@Numero", Lotto.numero);
            Command.Parameters.AddWithValue("@Tipo", Lotto.tipo);
            Command.Parameters.AddWithValue("@Autorizzato", Lotto.autorizzato);
            Command.Parameters.AddWithValue("@InVendita", Lotto.inVendita);
            Command.Parameters.AddWithValue("@Stato", Lotto.stato);
            // Three amounts are stored for a lot, BaseAsta, Stima and Importo, each converted with
            // GetEuroStringa.
            Command.Parameters.AddWithValue("@BaseAsta", WebServicesUtils.GetEuroStringa(Lotto.baseAsta));
            Command.Parameters.AddWithValue("@Stima", WebServicesUtils.GetEuroStringa(Lotto.stima));
            Command.Parameters.AddWithValue("@Aggiudicatario", Lotto.aggiudicatario);
            Command.Parameters.AddWithValue("@Importo", WebServicesUtils.GetEuroStringa(Lotto.importo));
            Command.Parameters.AddWithValue("@DataUdienza", GetDbDate(Lotto.dataUdienza));
            Command.Parameters.AddWithValue("@DataImportPW", _dataImportPW.Date);
            Command.Parameters.AddWithValue("@OraImportPW", _dataImportPW.TimeOfDay);
            try { 
                lRecordsAffected = Command.ExecuteNonQuery();

                // Zero rows means the lot already exists, so its row is refreshed, and the
                // UPDATE's result decides whether the lot's goods are rebuilt.
                if (lRecordsAffected == 0)
                {
                    return UpdateRecordServLotto(CodPratica, Lotto);
                }
            }
            catch (Exception ex)
            {
                if (formPolisWeb.ErrorManager.IsAttivo())
                {
                    formPolisWeb.ErrorManager.AggiungiMexErrore("Errore durante l'inserimento di un lotto nel database (Codice errore: 48)", ex);
                }
                else
                {
                    MessageBox.Show("Si è verificato un errore durante l'inserimento di un lotto nel database.\nCodice errore: 48\n\nEccezione: " + ex.Message, "ERRORE", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            return lRecordsAffected == 1;
        }

        /// <summary>
        /// Overwrites all non-key columns and the import stamp of the lot. True only when exactly
        /// one row matched.
        /// </summary>
        private Boolean UpdateRecordServLotto(Int32 CodPratica, SiecicTypes.ProfiloLotto Lotto)
        {
            int lRecordsAffected = 0;
            
            Command.CommandText = "UPDATE LottiPratica SET Descrizione=@Descrizione, Numero=@Numero, Tipo=@Tipo, Autorizzato=@Autorizzato, InVendita=@InVendita, Stato=@Stato, BaseAsta=@BaseAsta, Stima=@Stima, Aggiudicatario=@Aggiudicatario, Importo=@Importo, DataUdienza=@DataUdienza, DataImportPW=@DataImportPW, OraImportPW=@OraImportPW WHERE CodPratica=@CodPratica AND IdLotto=@IdLotto";
            // Values follow the placeholder order, with CodPratica and IdLotto last to match the
            // WHERE clause.
            Command.Parameters.Clear();            
            Command.Parameters.AddWithValue("@Descrizione", Lotto.descrizione);
            Command.Parameters.AddWithValue("@Numero", Lotto.numero);
            Command.Parameters.AddWithValue("@Tipo", Lotto.tipo);
            Command.Parameters.AddWithValue("@Autorizzato", Lotto.autorizzato);
            Command.Parameters.AddWithValue("@InVendita", Lotto.inVendita);
            Command.Parameters.AddWithValue("@Stato", Lotto.stato);
            Command.Parameters.AddWithValue("@BaseAsta", WebServicesUtils.GetEuroStringa(Lotto.baseAsta));
            Command.Parameters.AddWithValue("@Stima", WebServicesUtils.GetEuroStringa(Lotto.stima));
            Command.Parameters.AddWithValue("@Aggiudicatario", Lotto.aggiudicatario);
            Command.Parameters.AddWithValue("@Importo", WebServicesUtils.GetEuroStringa(Lotto.importo));
            Command.Parameters.AddWithValue("@DataUdienza", GetDbDate(Lotto.dataUdienza));
            Command.Parameters.AddWithValue("@DataImportPW", _dataImportPW.Date);
            Command.Parameters.AddWithValue("@OraImportPW", _dataImportPW.TimeOfDay);
            Command.Parameters.AddWithValue("@CodPratica", CodPratica);
            Command.Parameters.AddWithValue("@IdLotto", Lotto.idLotto);
            try { 
                lRecordsAffected = Command.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                if (formPolisWeb.ErrorManager.IsAttivo())
                {
                    formPolisWeb.ErrorManager.AggiungiMexErrore("Errore durante l'aggiornamento di un lotto nel database (Codice errore: 49)", ex);
                }
                else
                {
                    MessageBox.Show("Si è verificato un errore durante l'aggiornamento di un lotto nel database.\nCodice errore: 49\n\nEccezione: " + ex.Message, "ERRORE", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            return lRecordsAffected == 1;
        }

        /// <summary>
        /// Adds one good under a lot, without import stamp or duplicate check. It relies on
        /// DeleteRecordServBenixLotto having cleared that lot first. The Immobiliare value is bound
        /// as received.
        /// </summary>
        private Boolean InsertRecordServBenixLotto(Int32 CodPratica, SiecicTypes.ProfiloLotto Lotto, SiecicTypes.ElencoBeniXLotto BeneXLotto)
        {
            int lRecordsAffected = 0;

            Command.CommandText = "INSERT INTO LottiBeni (CodPratica, IdLotto, DescrizioneBene, ClasseBene, FrazioneBene, TipoDiritto, Stima, Immobiliare) VALUES (@CodPratica, @IdLotto, @DescrizioneBene, @ClasseBene, @FrazioneBene, @TipoDiritto, @Stima, @Immobiliare)";                
            Command.Parameters.Clear();
            Command.Parameters.AddWithValue("@CodPratica", CodPratica);
            Command.Parameters.AddWithValue("@IdLotto", Lotto.idLotto);
            Command.Parameters.AddWithValue("@DescrizioneBene", BeneXLotto.DescrizioneBene);
            Command.Parameters.AddWithValue("@ClasseBene", BeneXLotto.ClasseBene);
            Command.Parameters.AddWithValue("@FrazioneBene", BeneXLotto.FrazioneBene);
            Command.Parameters.AddWithValue("@TipoDiritto", BeneXLotto.TipoDiritto);
            // The good's estimate is converted with GetEuroStringa like the other amounts.
            Command.Parameters.AddWithValue("@Stima", WebServicesUtils.GetEuroStringa(BeneXLotto.Stima));
            Command.Parameters.AddWithValue("@Immobiliare", BeneXLotto.Immobiliare);
            try { 
                lRecordsAffected = Command.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                if (formPolisWeb.ErrorManager.IsAttivo())
                {
                    formPolisWeb.ErrorManager.AggiungiMexErrore("Errore durante l'inserimento di un bene relativo a un lotto nel database (Codice errore: 50)", ex);
                }
                else
                {
                    MessageBox.Show("Si è verificato un errore durante l'inserimento di un bene relativo a un lotto nel database.\nCodice errore: 50\n\nEccezione: " + ex.Message, "ERRORE", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            return lRecordsAffected == 1;
        }

        /// <summary>
        /// Deletes all LottiBeni rows for one lot in one case; IdLotto is the string taken from
        /// idLotto by the save loop. Returns false only when the statement throws, reported under
        /// code 51.
        /// </summary>
        private Boolean DeleteRecordServBenixLotto(Int32 CodPratica, String IdLotto)
        {
            Boolean isOk = true;

            Command.CommandText = "DELETE FROM LottiBeni WHERE CodPratica = @CodPratica AND IdLotto = @IdLotto";
            Command.Parameters.Clear();
            Command.Parameters.AddWithValue("@CodPratica", CodPratica);
            Command.Parameters.AddWithValue("@IdLotto", IdLotto);
            try { 
                Command.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                isOk = false;
                if (formPolisWeb.ErrorManager.IsAttivo())
                {
                    formPolisWeb.ErrorManager.AggiungiMexErrore("Errore durante l'eliminazione dei movimenti di un bene relativo a un lotto nel database (Codice errore: 51)", ex);
                }
                else
                {
                    MessageBox.Show("Si è verificato un errore durante l'eliminazione dei movimenti di un bene relativo a un lotto nel database.\nCodice errore: 51\n\nEccezione: " + ex.Message, "ERRORE", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            return isOk;
        }              
        

        #endregion

    }
}
