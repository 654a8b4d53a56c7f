/*
 * Inserts a new case (Pratica) with its data, rights, aggregation and court rows during a Polisweb
 * import, and reconciles the parties linked to a case with those Polisweb reports. Most methods
 * share the single command object of formPolisWeb.DBManager, rewriting its CommandText and usually
 * clearing its parameters first, so calls must run one at a time. InsertRecordInTblPratica returns
 * the new CodPratica that the other inserts take as their key, and when a full update
 * (AggiornaTuttoRunning) is running it also builds a history Pratica that
 * InsertRecordInTblPraticaDati extends by ref. Errors are shown in a message box, mostly logged as
 * well, and not rethrown, so failure shows only in return values such as -1, false or null. The
 * party methods collect the CodUtente values Polisweb still reports, delete LinkParti rows for the
 * rest, and add the removed parties to the last fascicolo of the current interrogation's history.
 */
#region

using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Linq;
using System.Windows.Forms;
using DevComponents.DotNetBar.Controls;
using static PolisWeb.VarPolisWeb;
using WebServicesTypes;
using Microsoft.Win32;
using Utilities;
using Utilities.StoricoPw;

#endregion



namespace PolisWeb
{
    public partial class FormElencoPratiche : Form
    {
        /// <summary>
	    /// Inserimento Record in tabella Pratica
	    /// </summary>
	    private int InsertRecordInTblPratica(string riferimentoInterno, short CodStatoPratica, out Utilities.StoricoPw.Pratica StoricoPratica)
        {
            // The out parameter is assigned first so every path, including a failed insert or a
            // run outside a full update, leaves it set; it stays null unless a positive id comes
            // back while AggiornaTuttoRunning is true.
            StoricoPratica = null;
            // These values are read once and reused both for the INSERT and for the history
            // object, so the database row and the history record carry the same data.
            DateTime? DataInizioPratica = GetDataInizioPratica();
            string StatoPolisweb = GetStatoPolisweb();
            DateTime? DataUltimaUdienza = GetDataUltimaUdienza();
            string oggetto = GetOggetto();
            // The 25 placeholders are filled below in exactly the order of the column list.
            formPolisWeb.DBManager.Command.CommandText = "INSERT INTO Pratica (CodTitolare, RifInterno, Oggetto, CodStatoPratica, DecorrenzaStato, DataInizio, StatoPolisweb, numeroRuoloImportPW, annoRuoloImportPW, idDfaImportPW, subProcImportPW, settoreImportPW, IdFascicoloPW, VisionePresa, UltimaOperazionePW, RegistroImportPW, Registro, EnteImportPW, DataUltimaUdienzaPW, TipoSentenza, ProvvedimentoSentenza, EsitoSentenza, ImportoSentenza, NumeroSentenza, DepositoSentenza) VALUES (@CodTitolare, @RifInterno, @Oggetto, @CodStatoPratica, @DecorrenzaStato, @DataInizio, @StatoPolisweb, @numeroRuoloImportPW,  @annoRuoloImportPW, @idDfaImportPW, @subProcImportPW, @settoreImportPW, @IdFascicoloPW, @VisionePresa, @UltimaOperazionePW, @RegistroImportPW, @Registro,  @EnteImportPW, @DataUltimaUdienzaPW, @TipoSentenza, @ProvvedimentoSentenza, @EsitoSentenza, @ImportoSentenza, @NumeroSentenza, @DepositoSentenza)";
            // Cleared because the command object is shared with the other insert methods and may
            // still hold their parameters.
            formPolisWeb.DBManager.Command.Parameters.Clear();
            formPolisWeb.DBManager.Command.Parameters.AddWithValue("@CodTitolare", formPolisWeb.SettingsUtente.CodUtenteImpersonato);
            formPolisWeb.DBManager.Command.Parameters.AddWithValue("@RifInterno", riferimentoInterno.Trim());
            formPolisWeb.DBManager.Command.Parameters.AddWithValue("@Oggetto", oggetto.Trim());
            formPolisWeb.DBManager.Command.Parameters.AddWithValue("@CodStatoPratica", CodStatoPratica);
            formPolisWeb.DBManager.Command.Parameters.AddWithValue("@DecorrenzaStato", GetDataDecorrenzaStato());
            formPolisWeb.DBManager.Command.Parameters.AddWithValue("@DataInizio", DataInizioPratica);
            // A null Polisweb state is stored as an empty string, and that same empty string is
            // what the history object receives.
            if (StatoPolisweb == null)
                StatoPolisweb = "";
            formPolisWeb.DBManager.Command.Parameters.AddWithValue("@StatoPolisweb", StatoPolisweb);
            formPolisWeb.DBManager.Command.Parameters.AddWithValue("@numeroRuoloImportPW", _parentFormPolisweb.GetNumeroRuoloImport());
            formPolisWeb.DBManager.Command.Parameters.AddWithValue("@annoRuoloImportPW", _parentFormPolisweb.GetAnnoRuoloImport());
            formPolisWeb.DBManager.Command.Parameters.AddWithValue("@idDfaImportPW", _parentFormPolisweb.GetIdDfa());
            formPolisWeb.DBManager.Command.Parameters.AddWithValue("@subProcImportPW", _parentFormPolisweb.GetSubProcedimento());
            // Settore, registro and ufficio codes come from queryCorrente of the parent form, i.e.
            // the query that produced this record.
            formPolisWeb.DBManager.Command.Parameters.AddWithValue("@settoreImportPW", _parentFormPolisweb.queryCorrente.settore.CodiceImport);
            formPolisWeb.DBManager.Command.Parameters.AddWithValue("@IdFascicoloPW", _parentFormPolisweb.GetIdFascicolo());
            formPolisWeb.DBManager.Command.Parameters.AddWithValue("@VisionePresa", false);
            formPolisWeb.DBManager.Command.Parameters.AddWithValue("@UltimaOperazionePW", (short)Commons.OperazioneFascicolo.Insert);
            formPolisWeb.DBManager.Command.Parameters.AddWithValue("@RegistroImportPW", _parentFormPolisweb.queryCorrente.registro.CodiceImport);
            // RegistroImportPW and Registro both receive the same registry import code.
            formPolisWeb.DBManager.Command.Parameters.AddWithValue("@Registro", _parentFormPolisweb.queryCorrente.registro.CodiceImport);
            formPolisWeb.DBManager.Command.Parameters.AddWithValue("@EnteImportPW", _parentFormPolisweb.queryCorrente.ufficio.Certificato);
            formPolisWeb.DBManager.Command.Parameters.AddWithValue("@DataUltimaUdienzaPW", DBUtils.GetDbDate(DataUltimaUdienza));
            // Missing sentence fields are normalised on _recordDati itself, so the defaults (empty
            // strings, amount 0) stay in the record and are what the history object is built from.
            if(_recordDati.TipoSentenza == null)
                _recordDati.TipoSentenza = "";
            if(_recordDati.ProvvedimentoSentenza == null)
                _recordDati.ProvvedimentoSentenza = "";
            if(_recordDati.EsitoSentenza == null)
                _recordDati.EsitoSentenza = "";
            if(!_recordDati.ImportoSentenza.HasValue)
                _recordDati.ImportoSentenza = 0;
            // Trim is safe here only because the null checks just above turned every null into an
            // empty string.
            formPolisWeb.DBManager.Command.Parameters.AddWithValue("@TipoSentenza", _recordDati.TipoSentenza.Trim());
            formPolisWeb.DBManager.Command.Parameters.AddWithValue("@ProvvedimentoSentenza", _recordDati.ProvvedimentoSentenza.Trim());
            formPolisWeb.DBManager.Command.Parameters.AddWithValue("@EsitoSentenza", _recordDati.EsitoSentenza.Trim());
            formPolisWeb.DBManager.Command.Parameters.AddWithValue("@ImportoSentenza", DBUtils.ParseDoubleXdatabase(_recordDati.ImportoSentenza));
            if(_recordDati.NumeroSentenza == null)
                _recordDati.NumeroSentenza = "";
            // A missing deposit date is first set to 1900-01-01 and, by the check below, turned
            // back to null; so both a null date and a date that is exactly 1900-01-01 reach the
            // database through ParseDatetimeXdatabase as null.
            if(!_recordDati.DepositoSentenza.HasValue)
                _recordDati.DepositoSentenza = new DateTime(1900, 1, 1);
            // The sentence number goes through DBUtils.AddWhiteSpaceIfEmpty instead of being
            // passed as is, so an empty number is handed to that helper rather than stored
            // directly.
            formPolisWeb.DBManager.Command.Parameters.AddWithValue("@NumeroSentenza", DBUtils.AddWhiteSpaceIfEmpty(_recordDati.NumeroSentenza));
            if(_recordDati.DepositoSentenza == new DateTime(1900, 1, 1))
                _recordDati.DepositoSentenza = null;
            formPolisWeb.DBManager.Command.Parameters.AddWithValue("@DepositoSentenza", DBUtils.ParseDatetimeXdatabase(_recordDati.DepositoSentenza));
            // Stays -1 when the insert throws, which is how the caller can tell the case was not
            // created.
            int codPratica = -1;
            try
            {
                // EseguiQueryReturnId(true) runs the INSERT and returns the generated id; the
                // history object is built only for a positive id during a full update.
                codPratica = formPolisWeb.DBManager.EseguiQueryReturnId(true);
                // A missing start date is passed as DataInizioPratica.GetValueOrDefault(), i.e.
                // DateTime.MinValue.
                if(formPolisWeb.AggiornaTuttoRunning && codPratica > 0)
                    StoricoPratica =
                    new Utilities.StoricoPw.Pratica(_parentFormPolisweb.queryCorrente.StoricoInterrogazione.ID, true, Commons.Operazione.Insert, codPratica,
                    riferimentoInterno, DataInizioPratica.GetValueOrDefault(), DataUltimaUdienza, StatoPolisweb, formPolisWeb.SettingsUtente.CodUtenteImpersonato, CodStatoPratica,
                    oggetto, _recordDati.NumeroSentenza, _recordDati.DepositoSentenza, _recordDati.TipoSentenza, _recordDati.ProvvedimentoSentenza,
                    _recordDati.EsitoSentenza, _recordDati.ImportoSentenza, _parentFormPolisweb.queryCorrente.registro.CodiceImport );
            }
            catch(Exception ex)
            {
                // The exception is reported and logged but swallowed, so execution continues and
                // codPratica is returned as -1.
                MessageBox.Show("Si è verificato un errore durante l'inserimento di un record nella tabella PRATICA. \n\nEccezione:  "
                    + ex.Message, "ERRORE", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                GestioneErrori.WriteLogError(VarUtilities.LogType.Polisweb_Generic, ex, false);
            }
            return codPratica;
        }

        /// <summary>
        /// Inserimento Record in tabella PraticaDiritti
        /// </summary>
        private void InsertRecordInTblPraticaDiritti(int codPratica)
        {
            try
            {
                // The INSERT ... SELECT writes one PraticaDiritti row for every AnagraficaUtente
                // row whose User is neither null nor empty, all pointing to the new case with
                // visibility true; for example three such users give three rows.
                formPolisWeb.DBManager.Command.CommandText = "INSERT INTO PraticaDiritti (CodUtente, CodPratica, Visualizzazione) " +
                                                  "SELECT CodUtente, @CodPratica, @Visualizzazione FROM AnagraficaUtente WHERE " +
                                                  "(NOT User IS NULL AND User <> '')";
                formPolisWeb.DBManager.Command.Parameters.Clear();
                formPolisWeb.DBManager.Command.Parameters.AddWithValue("@CodPratica", codPratica);
                // The visibility flag for every created rights row is true.
                formPolisWeb.DBManager.Command.Parameters.AddWithValue("@Visulizzazione", true);
                formPolisWeb.DBManager.Command.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                MessageBox.Show("Si è verificato un errore durante la creazione dei diritti della pratica. Eccezione: \n\n" + ex.Message, "ERRORE", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                GestioneErrori.WriteLogError(VarUtilities.LogType.Polisweb_Generic, ex, false);
            }
            finally
            {
                // Closed in finally so a reader left open on the shared manager does not remain
                // open; the null-conditional does nothing when Dr is null.
                formPolisWeb.DBManager.Dr?.Close();
            }
        }

        /// <summary>
        /// Inserimento Record in tabella PraticaDati
        /// </summary>
        private bool InsertRecordInTblPraticaDati(int codPratica, int codSettore, int codAutorita, ref Utilities.StoricoPw.Pratica StoricoPratica)
        {
            try
            {
                // The field lookups sit inside the try, so an exception thrown by them is reported
                // the same way as a database error.
                short CodTipologia = GetCodTipologia();
                short CodProcedimento = GetCodProcedimento();
                double? ValoreCausa = GetValoreCausa();
                double? ContributoUnificato = GetContributoUnificato();
                formPolisWeb.DBManager.Command.CommandText = "INSERT INTO PraticaDati (CodPratica, CodTipologia, CodSettore, CodAutorita, CodProcedimento, DataInizio, Attivo, Valore, ValoreIndeterminato, ContributoUnificato) " +
                                                  "VALUES (@CodPratica, @CodTipologia, @CodSettore, @CodAutorita, @CodProcedimento, @DataInizio, @Attivo, @Valore, @ValoreIndeterminato, @ContributoUnificato)";
                formPolisWeb.DBManager.Command.Parameters.Clear();
                formPolisWeb.DBManager.Command.Parameters.AddWithValue("@CodPratica", codPratica);
                formPolisWeb.DBManager.Command.Parameters.AddWithValue("@CodTipologia", CodTipologia);
                formPolisWeb.DBManager.Command.Parameters.AddWithValue("@CodSettore", codSettore);
                formPolisWeb.DBManager.Command.Parameters.AddWithValue("@CodAutorita", codAutorita);
                formPolisWeb.DBManager.Command.Parameters.AddWithValue("@CodProcedimento", CodProcedimento);
                // The start date is read again from GetDataInizioPratica rather than passed in, so
                // it matches the one used for the Pratica row only while that source is unchanged.
                formPolisWeb.DBManager.Command.Parameters.AddWithValue("@DataInizio", GetDataInizioPratica());
                formPolisWeb.DBManager.Command.Parameters.AddWithValue("@Attivo", (byte)1);
                formPolisWeb.DBManager.Command.Parameters.AddWithValue("@Valore", DBUtils.ParseDoubleXdatabase(ValoreCausa));
                // ValoreIndeterminato is always stored as DBNull; the value of the cause, when
                // present, goes into Valore.
                formPolisWeb.DBManager.Command.Parameters.AddWithValue("@ValoreIndeterminato", DBNull.Value);
                formPolisWeb.DBManager.Command.Parameters.AddWithValue("@ContributoUnificato", DBUtils.ParseDoubleXdatabase(ContributoUnificato));
                // Success means at least one row affected; zero rows falls through to false with
                // no message shown.
                if(formPolisWeb.DBManager.Command.ExecuteNonQuery() > 0)
                {
                    if(formPolisWeb.AggiornaTuttoRunning)
                    {
                        // StoricoPratica must be the object produced by InsertRecordInTblPratica
                        // in the same full update, since it is dereferenced without a null check
                        // whenever AggiornaTuttoRunning is true.
                        StoricoPratica.InsertPraticaDati(CodTipologia, (short)codSettore, codAutorita, CodProcedimento, ValoreCausa, ContributoUnificato);
                    }
                    return true;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Si è verificato un errore durante la creazione di una pratica. Eccezione: \n\n" + ex.Message, "ERRORE", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                GestioneErrori.WriteLogError(VarUtilities.LogType.Polisweb_Generic, ex, false);
            }
            return false;
        }

        /// <summary>
        /// Gets the statement from formPolisWeb.GetQueryInsertAumentiRiduzioniDelegate and runs it
        /// through Utilities.DbUtils.EseguiQuery on the agenda database path, not through the
        /// shared DBManager command; true only when at least one row is affected.
        /// </summary>
        private bool InsertRecordInTblFattureParcelle_AumentiRiduzioni(int CodPratica)
        {
            try
            {
                string query = formPolisWeb.GetQueryInsertAumentiRiduzioniDelegate((long)CodPratica);
                return Utilities.DbUtils.EseguiQuery(VariabiliGlobali.strPathDatabaseAgenda, query, null, null, false) > 0;
            }
            catch (Exception ex)
            {
                MessageBox.Show("Si è verificato un errore durante l'inserimento di un record nella tabella FattureParcelle_AumentiRiduzioni. Eccezione: \n\n" + ex.Message, "ERRORE", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                GestioneErrori.WriteLogError(VarUtilities.LogType.Polisweb_Generic, ex, false);
                return false;
            }
        }

        private double? GetValoreCausa()
        {
            if (string.IsNullOrWhiteSpace(txtValoreCausa.Text))
                return null;
            try
            {
                return Convert.ToDouble(txtValoreCausa.Text);
            }
            catch (Exception ex)
            {
                // Unparseable text also returns null; the message appears only when
                // Utilita.sonoInDebug() is true, so in a normal run a bad value is silently
                // treated as no value.
                if (Utilita.sonoInDebug())
                    MessageBox.Show("ERRORE PER PROGRAMMATORI: Errore nella lettura del valore Causa\n\nEccezione: " + ex.Message);
                return null;
            }
        }

        /// <summary>
        /// Same rules as GetValoreCausa: empty text or a parse failure both give null, and the
        /// message shows only in debug.
        /// </summary>
        private double? GetContributoUnificato()
        {
            if (string.IsNullOrWhiteSpace(txtContributoUnificato.Text))
                return null;
            try
            {
                return Convert.ToDouble(txtContributoUnificato.Text);
            }
            catch (Exception ex)
            {
                if (Utilita.sonoInDebug())
                    MessageBox.Show("ERRORE PER PROGRAMMATORI: Errore nella lettura del contributo unificato\n\nEccezione: " + ex.Message);
                return null;
            }
        }

        /// <summary>
        /// Inserts one ForoPratica row; during a full update it reads back the new id and returns
        /// the history record from StoricoPolisweb.CreaStoricoForo, otherwise it returns null even
        /// when the insert succeeds.
        /// </summary>
        private ForoPratica InsertRecordInTblForoPratica(ForoPraticaDb DatiForo)
        {
            //                                             1    2    3     4       5     6  7  8  9      10     11     12        13      14
            formPolisWeb.DBManager.Command.CommandText = "INSERT INTO ForoPratica (CodPratica, Foro, Giudice, Sezione, NumeroRuolo, Attivo, DescRuolo, DescMateria, DescOggetto, Grado, Rito, SubProcedimento, CodForo, Trovato) " +
                                                         "VALUES (@CodPratica, @Foro, @Giudice, @Sezione, @NumeroRuolo, @Attivo, @DescRuolo, @DescMateria, @DescOggetto, @Grado, @Rito, @SubProcedimento, @CodForo, @Trovato)";
            // Parameters are cleared because the command is shared, then added in the same order
            // as the fourteen columns; NumeroRuolo takes NumeroAnnoRuolo.
            formPolisWeb.DBManager.Command.Parameters.Clear();
            formPolisWeb.DBManager.Command.Parameters.AddWithValue("@CodPratica", DatiForo.CodPratica);
            formPolisWeb.DBManager.Command.Parameters.AddWithValue("@Foro", DatiForo.NomeForo);
            formPolisWeb.DBManager.Command.Parameters.AddWithValue("@Giudice", DatiForo.Giudice);
            formPolisWeb.DBManager.Command.Parameters.AddWithValue("@Sezione", DatiForo.Sezione);
            formPolisWeb.DBManager.Command.Parameters.AddWithValue("@NumeroRuolo", DatiForo.NumeroAnnoRuolo);
            formPolisWeb.DBManager.Command.Parameters.AddWithValue("@Attivo", (byte)1);
            formPolisWeb.DBManager.Command.Parameters.AddWithValue("@DescRuolo", DatiForo.DescRuolo);
            formPolisWeb.DBManager.Command.Parameters.AddWithValue("@DescMateria", DatiForo.DescMateria);
            formPolisWeb.DBManager.Command.Parameters.AddWithValue("@DescOggetto", DatiForo.DescOggetto);
            formPolisWeb.DBManager.Command.Parameters.AddWithValue("@Grado", DatiForo.Grado);
            formPolisWeb.DBManager.Command.Parameters.AddWithValue("@Rito", DatiForo.Rito);
            formPolisWeb.DBManager.Command.Parameters.AddWithValue("@SubProcedimento", DatiForo.SubProcedimento);
            formPolisWeb.DBManager.Command.Parameters.AddWithValue("@CodForo", DatiForo.CodForo);
            formPolisWeb.DBManager.Command.Parameters.AddWithValue("@Trovato", DatiForo.Trovato);
            try
            {
                if(formPolisWeb.AggiornaTuttoRunning)
                {
                    // The generated id is written into DatiForo before the history record is
                    // created, so that record carries the database id.
                    DatiForo.ID = formPolisWeb.DBManager.EseguiQueryReturnId(true);
                    return StoricoPolisweb.CreaStoricoForo(DatiForo, true, Commons.Operazione.Insert);
                }
                else
                    formPolisWeb.DBManager.Command.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                MessageBox.Show("Si è verificato un errore durante l'inserimento di un record nella tabella FORO PRATICA. Eccezione: \n\n" + ex.Message, "ERRORE", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                GestioneErrori.WriteLogError(VarUtilities.LogType.Polisweb_Generic, ex, false);
            }
            // Reached after a normal insert as well as after an error, so null alone does not mean
            // failure.
            return null;
        }

        /// <summary>
        /// Questa funzione è stata inserita perché, al momento, alcune interrogazioni non forniscono tutte le parti della pratica
        /// </summary>
        private void SganciaPartiNonPresentiNelPolisweb(long CodPratica, List<long> PartiPresentiNelPolisweb)
        {
            // Duplicates are removed before joining, e.g. [5, 7, 5] becomes "5, 7"; with an empty
            // list the NOT IN filter is left out, so every party linked to the case is selected
            // for unlinking.
            string IdParti = string.Join(", ", PartiPresentiNelPolisweb.Distinct().ToList());
            List<long> PartiDaSganciare = new List<long>();
            // The joined anagraphic columns are read so StoricoPolisweb.CreaStoricoParte can build
            // a complete history record of each party being unlinked.
            formPolisWeb.DBManager.Command.CommandText = "SELECT LinkParti.CodUtente, LinkParti.CodTipoUtente, LinkParti.CodPratica, Nome, Cognome, CodiceFiscale, Piva, FlagEnte, FlagSocieta, NaturaGiuridica, DataNascita, RuoloSocietario, Insinuato, Indirizzo, Citta, Provincia, Cap, LuogoNascita, Indirizzo_Ufficio, Citta_Ufficio, Provincia_Ufficio, Cap_Ufficio " +
                                                         "FROM LinkParti " +
                                                         "LEFT JOIN AnagraficaUtente ON (LinkParti.CodUtente = AnagraficaUtente.CodUtente) " +
                                                         "WHERE LinkParti.CodPratica = " + CodPratica.ToString() + (IdParti.Length > 0 ? " AND LinkParti.CodUtente NOT IN (" + IdParti + ")" : "");
            DataTable dt = formPolisWeb.DBManager.RiempiDataTable(true);
            List<Utilities.StoricoPw.PartePratica.ModificheParte> PartiSganciate = new List<Utilities.StoricoPw.PartePratica.ModificheParte>(); 
            foreach(DataRow r in dt.Rows)
            {
                // Each selected row becomes a history record with a Delete operation, and its
                // CodUtente is collected for the DELETE below.
                var p = StoricoPolisweb.CreaStoricoParte(r, CodPratica, false, Commons.OperazioneParti.Delete);
                PartiSganciate.Add(p);
                PartiDaSganciare.Add(p.CodUtente);
            }
            if(PartiDaSganciare.Count > 0)
            {
                try
                {
                    // Only the LinkParti rows joining the parties to this case are deleted; the
                    // AnagraficaUtente records themselves stay.
                    formPolisWeb.DBManager.Command.CommandText = "DELETE FROM LinkParti WHERE CodPratica = " + CodPratica + " AND CodUtente IN (" +
                        string.Join<long>(",", PartiDaSganciare) + ")";
                    // ok is true only when at least one link row was actually deleted; history is
                    // updated only in that case and only during a full update.
                    bool ok = formPolisWeb.DBManager.Command.ExecuteNonQuery() > 0;
                    if(ok && formPolisWeb.AggiornaTuttoRunning)
                    {
                        PraticaModificata = true;
                        // The removed parties are appended to the last fascicolo in
                        // FascicoliInteressati, the one being processed in the current
                        // interrogation.
                        var fasc = formPolisWeb.InterrogazioneCorrente.StoricoInterrogazione.FascicoliInteressati.Last();
                        foreach(Utilities.StoricoPw.PartePratica.ModificheParte parte in PartiSganciate)
                            fasc.ModificheParti.Add(new Utilities.StoricoPw.PartePratica(parte));
                    }
                }
                catch (Exception ex)
                {
                    // Unlike the insert methods this error is only shown, not written to the log.
                    MessageBox.Show("Si e' verificato un errore durante l'eliminazione di una o più associazioni anagrafica - pratica" +
                        "\nCodPratica: " + CodPratica + "\n" + ex.Message, "ERRORE", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
        }

        /// <summary>
        /// For each party in _recordDati.PF_listInfoParte it looks up both the party and its lawyer
        /// in the database, keeps the codes of those found, and then unlinks every other party of
        /// the case through EliminaPartiNonPoliswebAux.
        /// </summary>
        private void EliminaPartiNonPolisweb(int CodPratica, List<VarUtilities.UtenteAgenda> AvvocatiDomiciliatariAndCongiunti)
        {
            List<long> PartiPresentiNelPolisweb = new List<long>();
            foreach (InfoParte parte in _recordDati.PF_listInfoParte)
            {
                Utilities.StoricoPw.PartePratica.ModificheParte ParteInDb = GetAnagrafica(parte, CodPratica);
                // The lawyer lookup depends on the sector: JPW_SICID looks the lawyer up by the
                // name in parte.avvocato, any other sector uses GetAvvocatoSiecicSigp on the whole
                // party.
                Utilities.StoricoPw.PartePratica.ModificheParte AvvInDb = _parentFormPolisweb.queryCorrente.settore.Jpw == "JPW_SICID" ?
                                    GetAvvocatoSicid(parte.avvocato, AvvocatiDomiciliatariAndCongiunti, CodPratica) :
                                    GetAvvocatoSiecicSigp(CodPratica, parte, AvvocatiDomiciliatariAndCongiunti);
                if (ParteInDb != null)
                    PartiPresentiNelPolisweb.Add(ParteInDb.CodUtente);
                if (AvvInDb != null)
                    PartiPresentiNelPolisweb.Add(AvvInDb.CodUtente);
            }
            // Duplicates are removed because a lawyer shared by several parties is added once per
            // party.
            PartiPresentiNelPolisweb = PartiPresentiNelPolisweb.Distinct().ToList();
            EliminaPartiNonPoliswebAux(CodPratica, PartiPresentiNelPolisweb);
        }

        /// <summary>
        /// Unlike SganciaPartiNonPresentiNelPolisweb, the filter is applied in memory: every link
        /// of the case is read and those whose CodUtente is not in partiPolisweb are deleted; e.g.
        /// links 3, 4 and 9 with partiPolisweb {3, 9} delete only 4, and an empty list deletes
        /// every link of the case.
        /// </summary>
        private void EliminaPartiNonPoliswebAux(int CodPratica, List<long> partiPolisweb)
        {
            List<string> CodUtenteDaCanc = new List<string>();
            List<Utilities.StoricoPw.PartePratica.ModificheParte> CodUtenteSganciate = new List<Utilities.StoricoPw.PartePratica.ModificheParte>();
            formPolisWeb.DBManager.Command.CommandText = "SELECT LinkParti.CodUtente, LinkParti.CodTipoUtente, LinkParti.CodPratica, Nome, Cognome, CodiceFiscale, Piva, FlagEnte, FlagSocieta, NaturaGiuridica, DataNascita, RuoloSocietario, Insinuato, Indirizzo, Citta, Provincia, Cap, LuogoNascita, Indirizzo_Ufficio, Citta_Ufficio, Provincia_Ufficio, Cap_Ufficio FROM LinkParti LEFT JOIN AnagraficaUtente ON (LinkParti.CodUtente = AnagraficaUtente.CodUtente) WHERE LinkParti.CodPratica = " + CodPratica;
            DataTable dt = formPolisWeb.DBManager.RiempiDataTable(true);
            foreach(DataRow r in dt.Rows)
            {
                int CodUtente = Convert.ToInt32(r["CodUtente"]);
                // The int CodUtente is widened to long for the lookup in the List<long>.
                if(!partiPolisweb.Contains(CodUtente))
                {
                    CodUtenteDaCanc.Add(CodUtente.ToString());
                    CodUtenteSganciate.Add(StoricoPolisweb.CreaStoricoParte(r, CodPratica, false, Commons.OperazioneParti.Delete));
                }
            }
            if(CodUtenteDaCanc.Count > 0)
            {
                // Duplicates are removed because the LEFT JOIN may return the same CodUtente more
                // than once.
                CodUtenteDaCanc = CodUtenteDaCanc.Distinct().ToList();
                try
                {
                    formPolisWeb.DBManager.Command.CommandText = "DELETE FROM LinkParti WHERE CodPratica = " + CodPratica + " AND CodUtente IN (" +
                        string.Join(",", CodUtenteDaCanc) + ")"; //Lista codutente non più valide
                    // The DELETE has no placeholders; clearing removes parameters left on the
                    // shared command by earlier calls.
                    formPolisWeb.DBManager.Command.Parameters.Clear();
                    bool ok = formPolisWeb.DBManager.Command.ExecuteNonQuery() > 0;
                    if(ok && formPolisWeb.AggiornaTuttoRunning)
                    {
                        // Marks the case as modified and records the unlinked parties in the last
                        // fascicolo's history, only when rows were deleted during a full update.
                        PraticaModificata = true;
                        var fasc = formPolisWeb.InterrogazioneCorrente.StoricoInterrogazione.FascicoliInteressati.Last();
                        foreach(var parte in CodUtenteSganciate)
                            fasc.ModificheParti.Add(new Utilities.StoricoPw.PartePratica(parte));
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Si e' verificato un errore durante l'eliminazione di una o più associazioni anagrafica - pratica" +
                        "\nCodPratica: " + CodPratica + "\n" + ex.Message, "ERRORE", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
        }

        /// <summary>
        /// Acts only when GetTipoUtenteIfIsAvvocato returns a type for the impersonated user: it
        /// links that user to the case if not already linked and then adds the code to
        /// PartiPolisweb, which is modified in place so a later removal pass keeps this link.
        /// </summary>
        private void AggiungiAvvocatoImpersonato(int CodPratica, List<long> PartiPolisweb)
        {
            var TipologiaAvvocato = GetTipoUtenteIfIsAvvocato(formPolisWeb.SettingsUtente.CodUtenteImpersonato);
            if (TipologiaAvvocato != null)
            {
                bool EsisteAbbinamento = EsisteAbbinamentoParte(formPolisWeb.SettingsUtente.CodUtenteImpersonato, CodPratica, 0);
                if (!EsisteAbbinamento)
                {
                    // AbbinaParte needs an InfoParte, so a placeholder is built from the name and
                    // surname in the user settings.
                    InfoParte AvvTemp = CreaAvvocatoTemp(formPolisWeb.SettingsUtente.Nome, formPolisWeb.SettingsUtente.Cognome);
                    Utilities.StoricoPw.PartePratica.ModificheParte NewParte = StoricoPolisweb.CreaStoricoParte(formPolisWeb.SettingsUtente.CodUtenteImpersonato, CodPratica, false);
                    AbbinaParte(NewParte, CodPratica, AvvTemp, (VarPolisWeb.TipoUtente)TipologiaAvvocato, true, 0, "");
                }
                // Added whether the link was just created or already existed.
                PartiPolisweb.Add(formPolisWeb.SettingsUtente.CodUtenteImpersonato);
            }
        }

        /// <summary>
        /// Every string field is set to empty rather than left null, and the birth date is
        /// DateTime(1, 1, 1), the same as DateTime.MinValue.
        /// </summary>
        private InfoParte CreaAvvocatoTemp(string nome, string cognome)
        {
            InfoParte AvvTemp = new InfoParte();
            AvvTemp.nome = nome;
            AvvTemp.cognome = cognome; 
            AvvTemp.tipo = "";
            AvvTemp.dataNascita = new DateTime(1,1,1);
            AvvTemp.avvocato = "";
            AvvTemp.idParte = "";
            AvvTemp.descrizione = "";
            AvvTemp.codice = "";
            AvvTemp.codiceFiscale = "";
            return AvvTemp;
        }

		/// <summary>
		/// Handles one SICID party: finds it in the database, inserts it when missing and CanInsert
		/// allows, updates it when it exists and CanUpdate allows, links it with its procedural
		/// position, stores the lawyer note, then repeats lookup, insert and link for its lawyer;
		/// linked codes go into PartiPolisweb.
		/// </summary>
		private void GestisciParteSICID(int CodPratica, VarPolisWeb.TipoUtente TipologiaUtente, InfoParte Parte, bool CanInsert, bool CanUpdate, List<VarUtilities.UtenteAgenda> AvvocatiDomiciliatariAndCongiunti, List<long> PartiPolisweb)
        {
            Utilities.StoricoPw.PartePratica.ModificheParte ParteInDb = GetAnagrafica(Parte, CodPratica);
            // Parte.avvocato must not be null, since it is trimmed before the emptiness check.
            bool HaAvvocato = !string.IsNullOrEmpty(Parte.avvocato.Trim());
            // Records whether the party was missing before any insert; later steps still rely on
            // this even after ParteInDb has been filled by the insert.
            bool InsertParte = ParteInDb == null;
            if(CanInsert && InsertParte)
                ParteInDb = AggiungiParteSICID(CodPratica, Parte, TipologiaUtente);
            if(!InsertParte && CanUpdate)
            {
                // Only a fiscal code that GetCodFiscOnlyIfValid accepts is passed on; the
                // remaining fields are sent as empty strings.
                string codFiscParte = GetCodFiscOnlyIfValid(Parte.codiceFiscaleParte);
                bool ok = UpdateAnagraficaDb(CodPratica, ParteInDb, DataImportPW, Parte.dataNascita, codFiscParte, "", "", "", "", "", "", "", "", "");
            }
            // The procedural position is derived from Parte.tipo and used both for the link check
            // and for the new link.
            int CodPosizioneProc = WebServicesUtils.GetCodPosizioneProcessuale(Parte.tipo);
            // A freshly inserted or still missing party counts as not linked without querying,
            // thanks to the short-circuit on InsertParte.
            bool EsisteAbbinamento = !InsertParte && EsisteAbbinamentoParte(ParteInDb.CodUtente, CodPratica, CodPosizioneProc);
            // A link is created when inserts are allowed and the party is new or not yet linked,
            // and EsisteAbbinamento then takes AbbinaParte's result.
            if(CanInsert && (InsertParte || !EsisteAbbinamento))
                EsisteAbbinamento = AbbinaParte(ParteInDb, CodPratica, Parte, TipologiaUtente, false, CodPosizioneProc, "");
            // The lawyer's name is stored as a note on the party's link only when the link exists
            // and updates are allowed.
            if(HaAvvocato && EsisteAbbinamento && CanUpdate)
                AggiornaNotaAvvocato(ParteInDb.CodUtente, CodPratica, CodPosizioneProc, Parte.avvocato.Trim());
            // Only linked parties are added, so a party that could not be inserted or linked is
            // left out of PartiPolisweb.
            if(EsisteAbbinamento)
                PartiPolisweb.Add(ParteInDb.CodUtente);
            if(HaAvvocato)
            {
                // The lawyer is looked up by the name in Parte.avvocato among the domiciled
                // lawyers and relatives passed in.
                Utilities.StoricoPw.PartePratica.ModificheParte AvvocatoDb = GetAvvocatoSicid(Parte.avvocato, AvvocatiDomiciliatariAndCongiunti, CodPratica);
                bool InsertAv = AvvocatoDb == null;
                // A missing lawyer is created only when inserts are allowed; GetTipoUtenteAvv is
                // called with code 0 and true here, and with the real CodUtente and false when
                // linking below.
                if(InsertAv && CanInsert)
                    AvvocatoDb = AggiungiAvvocatoSICID(CodPratica, Parte, GetTipoUtenteAvv(0, TipologiaUtente, true));
                // The lawyer's link is checked with position 0, the same position used when the
                // link is created.
                bool EsisteAbbinamentoAv = !InsertAv && EsisteAbbinamentoParte(AvvocatoDb.CodUtente, CodPratica, 0);
                if(CanInsert && (InsertAv || !EsisteAbbinamentoAv))
                    EsisteAbbinamentoAv = AbbinaParte(AvvocatoDb, CodPratica, Parte, GetTipoUtenteAvv(AvvocatoDb.CodUtente, TipologiaUtente, false), true, 0, "");
                // The lawyer's code is kept only when a link exists, matching the rule used for
                // the party.
                if(EsisteAbbinamentoAv)
                    PartiPolisweb.Add(AvvocatoDb.CodUtente);
            }
        }
    }
}
