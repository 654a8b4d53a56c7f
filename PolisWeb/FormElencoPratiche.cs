/*
 * Lists the legal matters (pratiche) that the logged-in user owns or may view, and lets the user
 * create a new one from the court-record data the parent Polisweb form passes in. The constructor
 * fills the grid, the two combos and the new-matter fields in a fixed order. Creating a matter
 * opens a panel pre-filled from that record; confirming validates the input, checks the role
 * number is not already linked, then SalvaNuovaPratica writes the matter's rows and calls back
 * into the parent form to import documents, history and extra services. Each button handler opens
 * the shared DBManager connection and closes it in a finally block.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Utilities;
using VarUtilities = Utilities.VarUtilities;
using Utilita = Utilities.Utilita;
using LayoutListView = Utilities.LayoutListView;
using System.Linq;
using static Utilities.StringExtensions;
using System.Data.OleDb;
using BrightIdeasSoftware;
using static PolisWeb.WebServicesUtils;

namespace PolisWeb
{
    public partial class FormElencoPratiche : System.Windows.Forms.Form
    {
        /// <summary>
        /// When true, SalvaNuovaPratica stops after the Pratica, PraticaDati and fee rows, stores
        /// the new code in CodicePratica, closes the form and returns null, so rights, court,
        /// parties and history are not written.
        /// </summary>
        private Boolean _isPraticaCassazione = false;

        List<PartePratica> PartiProcessate;

        private formPolisWeb _parentFormPolisweb;
        private VarPolisWeb.DatiPratica _recordDati;

        private DateTime DataImportPW;

        private Boolean PraticaModificata;

        /// <summary>
        /// Set to true only after SalvaNuovaPratica returns a result in the confirm handler; it is
        /// public so the caller can read it once the form has closed.
        /// </summary>
        public Boolean praticaSalvata = false;

        /// <summary>
        /// Maps each grid column to the stable id LayoutListView uses; it must be built before
        /// SetLayout runs in the constructor.
        /// </summary>
        private Dictionary<ColumnHeader, short> IdColonneLv;

        /// <summary>
        /// The order matters: InitializeComponent creates the columns that
        /// InizializzaListViewLayout maps, and SetLayout needs that map. The parent form and record
        /// are stored before the loaders run, because ImpostaParametriDaiDatiRicevuti reads
        /// _recordDati.
        /// </summary>
        public FormElencoPratiche(formPolisWeb parentForm, VarPolisWeb.DatiPratica recordDati)
        {
            InitializeComponent();
            InizializzaListViewLayout();
            LayoutListView.SetLayout(LayoutListView.Liste.Pol_FormElencoPratiche, FlvPratiche, IdColonneLv);


            _parentFormPolisweb = parentForm;
            _recordDati = recordDati;

            CaricaElencoPratiche();
            CaricaComboTipologiaPratica();
            CaricaComboStatoPratica();
            ImpostaParametriDaiDatiRicevuti();
        }

        /// <summary>
        /// Rebuilds the whole grid from the database. A row that fails to convert is reported and
        /// skipped, so the grid shows only the rows that were read; the grid is replaced only after
        /// every row has been processed.
        /// </summary>
        private void CaricaElencoPratiche()
        {
            try
            {
                // The two '?' placeholders are positional under OleDb, and both are bound to the
                // logged-in user: a matter is listed if the user owns it or has a PraticaDiritti
                // row with Visualizzazione true. The INNER JOIN on PraticaDati with Attivo = 1
                // drops matters without an active data row. Parti joins the holder parties of link
                // types 1 and 2; in Jet SQL '+' gives Null if either side is Null. For example,
                // with both present it yields "C1 N1 / C2 N2", and with only the first it yields
                // "C1 N1" with no slash.
                string strSQL = "SELECT Pratica.CodTitolare, TipologiaPratica.Descrizione As TipologiaPratica, TipologiaPratica.CodTipologiaPratica, " +
                   "ForoPratica.Foro, ForoPratica.NumeroRuolo, RifInterno, Pratica.Oggetto, AnagraficaUtente.Cognome as CognomeTitolare, AnagraficaUtente.Nome as NomeTitolare, " +
                   "Pratica.CodPratica, Pratica.StatoPolisweb, ForoPratica.SubProcedimento, SettorePratica.CodSettore, SettorePratica.Descrizione As SettorePratica, " +
                   "Pratica.Registro, ForoPratica.CodForo, (IIf(ISNull(au1.Cognome+au1.Nome), '', au1.Cognome+' '+au1.Nome) " +
                   " + IIf(NOT ISNull(au1.Cognome+au1.Nome) AND NOT ISNull(au2.Cognome+au2.Nome), ' / ', '') " +
                   " + IIf(ISNull(au2.Cognome+au2.Nome), '', au2.Cognome+' '+au2.Nome)) AS Parti FROM ((((((((Pratica LEFT JOIN ForoPratica ON " +
                   " Pratica.CodPratica = ForoPratica.CodPratica) INNER JOIN AnagraficaUtente ON AnagraficaUtente.CodUtente = Pratica.CodTitolare) INNER JOIN PraticaDati ON (PraticaDati.CodPratica = Pratica.CodPratica AND PraticaDati.Attivo = 1)) INNER JOIN " +
                   "TipologiaPratica ON TipologiaPratica.CodTipologiaPratica = PraticaDati.CodTipologia) LEFT JOIN SettorePratica ON " +
                   "(PraticaDati.CodSettore = SettorePratica.CodSettore)) " +
                " LEFT JOIN LinkParti AS lp1 ON (Pratica.CodPratica=lp1.CodPratica AND lp1.CodTipoUtente=1 AND lp1.IntestatarioPratica=1)) " +
                " LEFT JOIN LinkParti AS lp2 ON (Pratica.CodPratica=lp2.CodPratica AND lp2.CodTipoUtente=2 AND lp2.IntestatarioPratica=1)) " +
                " LEFT JOIN AnagraficaUtente AS au1 ON (lp1.CodUtente=au1.CodUtente)) " +
                " LEFT JOIN AnagraficaUtente AS au2 ON (lp2.CodUtente=au2.CodUtente) " +
                "WHERE Pratica.CodTitolare = ? OR " +
                "(SELECT Visualizzazione FROM PraticaDiritti WHERE PraticaDiritti.CodPratica = Pratica.CodPratica " +
                " AND PraticaDiritti.CodUtente = ? ) = True ORDER BY RifInterno DESC";

                List<OleDbParameter> parametri = new List<OleDbParameter>
                {
                    new OleDbParameter("@CodTitolare", formPolisWeb.CodUtenteLoggato),
                    new OleDbParameter("@CodUtente", formPolisWeb.CodUtenteLoggato)
                };

                DataTable myTable = DbUtils.RiempiDataTable(VariabiliGlobali.strPathDatabaseAgenda, strSQL, parametri);

                List<Pratica> elencoPratiche = new List<Pratica>();
                foreach (DataRow row in myTable.Rows)
                {
                    try
                    {
                        // Direct casts throw on DBNull. A row whose CodSettore is null because of
                        // the LEFT JOIN on SettorePratica therefore ends up in the catch below,
                        // and only this row is lost.
                        int codpratica = (int)row["CodPratica"];
                        string rifinterno = row["RifInterno"].ToString();
                        int codtitolare = (int)row["codTitolare"];
                        string nometitolare = row["NomeTitolare"].ToString();
                        string cognometitolare = row["CognomeTitolare"].ToString();
                        string oggetto = row["Oggetto"].ToString();
                        string statopw = row["StatoPolisweb"].ToString();
                        string numeroruolo = row["NumeroRuolo"].ToString();
                        string subprocedimento = row["SubProcedimento"].ToString();
                        int codtipologia = (int)row["CodTipologiaPratica"];
                        string tipologiapratica = row["TipologiaPratica"].ToString();
                        int codsettore = (int)row["CodSettore"];
                        string settorepratica = row["SettorePratica"].ToString();
                        string registro = row["Registro"].ToString();
                        string foro = row["Foro"].ToString();
                        // CodForo can be DBNull when the matter has no ForoPratica row, so it
                        // becomes a null int? instead of being cast. Text columns such as
                        // NumeroRuolo become "" through DBNull.ToString().
                        int? codForo = row["CodForo"] != DBNull.Value ? (int?)row["CodForo"] : null;
                        string parti = row["Parti"].ToString();

                        Pratica pratica = new Pratica(codpratica, rifinterno, codtitolare,
                            nometitolare, cognometitolare, oggetto, statopw, numeroruolo, subprocedimento,
                            codtipologia, tipologiapratica, codsettore, settorepratica, registro, foro, codForo, parti);

                        elencoPratiche.Add(pratica);
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show("Errore nel parsing dell'elenco delle pratiche\n\nEccezione: " + ex.Message, "ERRO"
                            + "RE", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }


                FlvPratiche.ClearObjects();
                FlvPratiche.SetObjects(elencoPratiche);
            }
            catch (Exception ef)
            {
                MessageBox.Show("Errore nel caricamento della griglia pratiche.\n\nEccezione: " + ef.Message, "ERRORE", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
                        
            finally
            {
                // Closes any reader left open on the shared DBManager, even when loading failed.
                if (formPolisWeb.DBManager.Dr != null)
                    formPolisWeb.DBManager.Dr.Close();
            }
        }

        private void InizializzaListViewLayout()
        {
            // These indexes are the column ids that LayoutListView.SetLayout uses to save and
            // restore the layout, so they must stay stable.
            IdColonneLv = new Dictionary<ColumnHeader, short>()
                {
                    {ColRifInterno, 0},
                    {ColNominativoTitolare, 1},
                    {ColOggetto, 2},
                    {ColNumeroRuolo, 3},
                    {ColAnnoRuolo, 4},
                    {ColSubprocedimento, 5},
                    {ColNumeroAnnoAccorpato, 6},
                    {ColTipologia, 7},
                    {ColSettore, 8},
                    {ColRegistro, 9},
                    {ColNomeForo, 10},
                    {ColStatoPolisweb, 11},
                    {ColCodPratica, 12},
                    {ColParti, 13}
                };
        }

        /// <summary>
        /// ValueMember and DisplayMember are set before DataSource so that binding uses them
        /// immediately. idTipologiaPratica is a string, so the ordering is textual: "10" sorts
        /// before "2".
        /// </summary>
        private void CaricaComboTipologiaPratica()
        {
            cmbTipologiaPratica.BeginUpdate();
            cmbTipologiaPratica.ValueMember = "idTipologiaPratica";
            cmbTipologiaPratica.DisplayMember = "nomeTipologiaPratica";
            cmbTipologiaPratica.DataSource = GetTipologiePratica().OrderBy(tp => tp.idTipologiaPratica).ToList();
            cmbTipologiaPratica.EndUpdate();
        }

        /// <summary>
        /// After filling the combo sorted by CodStatoPratica, selects the state derived from the
        /// Polisweb status text. When that text is null or empty, the selection is left as
        /// CaricaCombo set it.
        /// </summary>
        private void CaricaComboStatoPratica()
        {
            cmbStatoPratica.BeginUpdate();
            Utilita.CaricaCombo(cmbStatoPratica, VarUtilities.StatiPratica.OrderBy(sp => sp.CodStatoPratica).ToList(), "CodStatoPratica", "Descrizione", true);
            cmbStatoPratica.EndUpdate();

            string statoPolisweb = GetStatoPolisweb();

            if (!string.IsNullOrEmpty(statoPolisweb))
            {
                cmbStatoPratica.SelectedValue = GetStatoPraticaFromStatoPolisweb(statoPolisweb);
            }
        }

        /// <summary>
        /// Checks run in order and the first match wins, so a text that contains both "PASSATO IN
        /// ARCHIVIO" and "DEFINIT" gives 2, not 8. Word stems such as "INTERROTT" match both the
        /// masculine and feminine endings. Contains is case-sensitive, so lowercase text falls
        /// through to the default 1.
        /// </summary>
        private short GetStatoPraticaFromStatoPolisweb(string statoPolisweb)
        {
            if (statoPolisweb.Contains("PASSATO IN ARCHIVIO"))
                return 2;
            if (statoPolisweb.Contains("INTERROTT") || statoPolisweb.Contains("SOSPES"))
                return 3;
            if (statoPolisweb.Contains("CANCELLAT"))
                return 6;
            if (statoPolisweb.Contains("ESTINT"))
                return 7;
            if (statoPolisweb.Contains("ACCOLT"))
                return 10;
            if (statoPolisweb.Contains("DEFINIT") || statoPolisweb.Contains("RIGETTAT") || statoPolisweb.Contains("IMPROCEDIBILE") || statoPolisweb.Contains("FALLIMENTO") || statoPolisweb.Contains("INAMMISSIBILE") || statoPolisweb.Contains("OMOLOGAZIONE CONCESSA"))
                return 8;
            return 1;
        }

        private List<VarPolisWeb.TipologiaPratica> GetTipologiePratica()
        {
            // The 3 is only an initial capacity; every row of TipologiaPratica is added.
            List<VarPolisWeb.TipologiaPratica> lista = new List<VarPolisWeb.TipologiaPratica>(3);

            DataTable myTable = DbUtils.RiempiDataTable(VariabiliGlobali.strPathDatabaseAgenda, "SELECT CodTipologiaPratica,Descrizione FROM TipologiaPratica");
            foreach (DataRow row in myTable.Rows)
            {
                lista.Add(new VarPolisWeb.TipologiaPratica()
                {
                    idTipologiaPratica = row["CodTipologiaPratica"].ToString(),
                    nomeTipologiaPratica = row["Descrizione"].ToString()
                });
            }

            return lista;
        }

        /// <summary>
        /// Compares Nominativo with surname+name and with name+surname, joined with no separator,
        /// through EqualsIgnoreCase. For example, Nome "Ab" and Cognome "Cd" match "cdab" or "ABCD"
        /// but not "Cd Ab".
        /// </summary>
        private static bool NominativoEqualsIgnoreCase(string Nominativo, string Nome, string Cognome)
        {
            return Nominativo.EqualsIgnoreCase(Cognome + Nome) || Nominativo.EqualsIgnoreCase(Nome + Cognome);
        }

        /// <summary>
        /// Shows the new-matter panel only if the connection opens and NumeroRuoloNonAbbinato
        /// accepts the record for the parent's current query. The fields are then reloaded from
        /// _recordDati, which discards earlier edits. The finally block disconnects even when the
        /// connection attempt returned false.
        /// </summary>
        private void btnCreaNuovaPratica_Click(object sender, EventArgs e)
        {
            try
            {
                if (formPolisWeb.DBManager.ConnectToDatabase())
                {

                    if (NumeroRuoloNonAbbinato(_recordDati, this._parentFormPolisweb.queryCorrente))
                    {
                        SetVisiblePanelNuovaPratica(true);
                        ImpostaParametriDaiDatiRicevuti();
                    }
                    else
                    {
                        MessageBox.Show("Il numero di ruolo selezionato è già presente.\nNon è possibile creare una nuova pratica con il medesimo numero/anno di ruolo.", "ATTENZIONE", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
            }
            finally
            {
                formPolisWeb.DBManager.DisconnectFromDatabase();
            }
        }

        /// <summary>
        /// Copies the received record into the new-matter fields. Any exception, for example a date
        /// outside the picker's MinDate/MaxDate range, is shown in a message, and the fields
        /// already set keep their values.
        /// </summary>
        private void ImpostaParametriDaiDatiRicevuti()
        {
            try
            {
                txtRifInterno.Text = _recordDati.RifInterno;
                txtAnnoRuolo.Text = _recordDati.PF_anno.ToString();
                txtNumeroRuolo.Text = _recordDati.PF_numero;
                txtSubProcedimento.Text = _recordDati.PF_subprocedimento;
                // Trim removes only the outer spaces, so an empty middle part leaves a double
                // space. For example, "A", "" and "C" give "A  C".
                txtOggettoPratica.Text = (_recordDati.PF_descRuolo + " " + _recordDati.PF_descMateria + " " + _recordDati.PF_descOggetto).Trim();

                // A year of 2 or less is treated as "no date", which covers default(DateTime)
                // (year 1). The picker then falls back to today.
                if (_recordDati.PF_dataIscrizione.Year > 2)
                    dateTimeInizioPratica.Value = _recordDati.PF_dataIscrizione;
                else
                    dateTimeInizioPratica.Value = DateTime.Today;

                // The status start date prefers the last-modification date, then the enrolment
                // date, then today, each under the same year > 2 rule.
                if (_recordDati.PF_dataUltimaModifica.Year > 2)
                    dateTimeDecorrStato.Value = _recordDati.PF_dataUltimaModifica;
                else if (_recordDati.PF_dataIscrizione.Year > 2)
                    dateTimeDecorrStato.Value = _recordDati.PF_dataIscrizione;
                else
                    dateTimeDecorrStato.Value = DateTime.Today;

                txtValoreCausa.Text = _recordDati.ValoreCausa.HasValue ? _recordDati.ValoreCausa.Value.ToString() : "";
                txtContributoUnificato.Text = _recordDati.ContributoUnificato.HasValue ? _recordDati.ContributoUnificato.Value.ToString() : "";
            }
            catch (Exception exc)
            {
                MessageBox.Show("Errore durante l'importazione dei parametri dai dati ricevuti. Eccezione: \n" + exc.Message, "ERRORE", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void btnAnnullaNuovaPratica_Click(object sender, EventArgs e)
        {
            SetVisiblePanelNuovaPratica(false);
        }

        /// <summary>
        /// Checks run in order and stop at the first failure, moving focus to the failing field.
        /// The reference must be non-empty and unused (GetCodPratica &gt; 0 means it is taken), and
        /// both amounts must pass IsValidDouble.
        /// </summary>
        private Boolean InputValido()
        {
            if (string.IsNullOrEmpty(txtRifInterno.Text))
            {
                MessageBox.Show("Inserire un riferimento interno", "ATTENZIONE", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                txtRifInterno.Focus();
                return false;
            }
            else
            {
                if (GetCodPratica(txtRifInterno.Text) > 0)
                {
                    MessageBox.Show("Riferimento interno già esistente, inserirne un altro", "ATTENZIONE", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    txtRifInterno.Focus();
                    return false;
                }
            }

            if (!IsValidDouble(txtValoreCausa.Text))
            {
                MessageBox.Show("Il valore della causa non é valido.", "ATTENZIONE", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                txtValoreCausa.Focus();
                return false;
            }

            if (!IsValidDouble(txtContributoUnificato.Text))
            {
                MessageBox.Show("Il contributo unificato non é valido.", "ATTENZIONE", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                txtContributoUnificato.Focus();
                return false;
            }

            return true;
        }

        /// <summary>
        /// Validation runs only after the connection opens. The panel is hidden before the
        /// duplicate and parent-procedure checks, so those messages leave it closed.
        /// GetCodPraticaDaNumeroRuolo returning "" means no existing matter for that year, number
        /// and sub-procedure.
        /// </summary>
        private void btnConfermaNuovaPratica_Click(object sender, EventArgs e)
        {
            try
            {
                if (formPolisWeb.DBManager.ConnectToDatabase())
                {
                    if (!InputValido())
                        return;

                    SetVisiblePanelNuovaPratica(false);

                    if (GetCodPraticaDaNumeroRuolo(txtAnnoRuolo.Text, txtNumeroRuolo.Text, txtSubProcedimento.Text, this._parentFormPolisweb.queryCorrente) != "")
                    {
                        MessageBox.Show("Esiste già una pratica con questo numero/anno ruolo e Foro, per sincronizzarla (Sovrascrivendo i dati già presenti) utilizzare la funzione 'Associa alla pratica selezionata'", "ATTENZIONE", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    else if (!EsisteProcedimentoPadre(txtAnnoRuolo.Text, txtNumeroRuolo.Text, txtSubProcedimento.Text, this._parentFormPolisweb.queryCorrente))
                    {
                        LanciaMessaggioERRORE_NonEsistePadre();
                    }
                    else
                    {
                        // The wait form is closed on success just before the message box, and
                        // again in the finally block, which covers every exit path including
                        // exceptions.
                        formPolisWeb.formWait = Utilities.UI.SimpleWait.startWaitingForm(this, "Consultazione del Polisweb in corso.\nL'operazione potrebbe richiedere alcuni minuti. Attendere prego...", false);

                        CaricaElencoPratiche();

                        // A null result means either the sector/authority lookup failed or the
                        // cassation branch closed the form. In both cases praticaSalvata stays
                        // false and no success message is shown.
                        if (SalvaNuovaPratica(DBUtils.GetAvvocatiDomiciliatariAndCongiunti()) != null)
                        {
                            Utilities.UI.SimpleWait.closeWaitingForm(this, formPolisWeb.formWait);
                            praticaSalvata = true;
                            MessageBox.Show("Importazione avvenuta con successo", "OPERAZIONE ESEGUITA", MessageBoxButtons.OK, MessageBoxIcon.Information);

                            CaricaElencoPratiche();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Impossibile importare la pratica. Dettaglio errore: \n" + ex.Message, "ERRORE", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                Utilities.UI.SimpleWait.closeWaitingForm(this, formPolisWeb.formWait);
                formPolisWeb.DBManager.DisconnectFromDatabase();
            }

        }

        /// <summary>
        /// The checks on codSettore and codAutorita run before any write, so if either is not
        /// positive nothing is inserted. codAutorita depends on codSettore, so a failed sector
        /// lookup also blocks the authority lookup.
        /// </summary>
        public VarPolisWeb.Pratica.CorrispondenzaDb SalvaNuovaPratica(List<VarUtilities.UtenteAgenda> AvvocatiDomiciliatariAndCongiunti)
        {
            Int32 codSettore = GetCodSettore();
            Int32 codAutorita = GetCodAutorita(codSettore);

            Int16 codStatoPratica = Convert.ToInt16(GetCodStatoPratica());

            if ((codSettore > 0) && (codAutorita > 0))
            {
                Utilities.StoricoPw.Pratica p = null;
                Utilities.StoricoPw.ForoPratica fp = null;

                // These parent calls run before the inserts: the documents are fetched, the
                // existing sentences are cleared, and _recordDati is refreshed, so the rows
                // written below use the refreshed record.
                _parentFormPolisweb.ExecuteDocumentiFascicolo(false, false, false);
                _parentFormPolisweb.CancellaSentenzePresenti();
                _recordDati = _parentFormPolisweb.GetRecordDati();

                // InsertRecordInTblPratica supplies the new code and the Pratica object p. Every
                // later insert is keyed on codPratica, and PraticaDati receives p by ref, so this
                // call must come first.
                Int32 codPratica = InsertRecordInTblPratica(txtRifInterno.Text, codStatoPratica, out p);
                InsertRecordInTblPraticaDati(codPratica, codSettore, codAutorita, ref p);
                InsertRecordInTblFattureParcelle_AumentiRiduzioni(codPratica);

                if (_isPraticaCassazione)
                {
                    this._codicePratica = codPratica;
                    this.Close();
                    return null;
                }

                InsertRecordInTblPraticaDiritti(codPratica);

                // The court row is built for the new code; its result fp is kept so it can be
                // added to the running refresh below.
                fp = InsertRecordInTblForoPratica(GetDatiForoPraticaDb(codPratica, null, true, true));
         
                AbbinaPartiPratica(codPratica, AvvocatiDomiciliatariAndCongiunti, null);

                _parentFormPolisweb.ExecuteStoricoFascicolo(false);
                // The additional services need the new code and the parent's IdDfa, so they run
                // only after the history import.
                _parentFormPolisweb.ExecuteServiziSiecicAggiuntivi(codPratica, _parentFormPolisweb.GetIdDfa());


                // During a full refresh, the new pratica and court rows are added to the last
                // fascicolo of the current interrogation's history.
                if (formPolisWeb.AggiornaTuttoRunning)
                {
                    var fas = formPolisWeb.InterrogazioneCorrente.StoricoInterrogazione.FascicoliInteressati.Last();
                    fas.InsertPratica(p);
                    fas.InsertForo(fp);
                }

                // Returns the new code as text together with the state code used for the insert.
                return new VarPolisWeb.Pratica.CorrispondenzaDb(codPratica.ToString(), codStatoPratica);
            }
            else
            {
                MessageBox.Show("Impossibile importare la pratica: corrispondenza non trovata per il settore/autorità", "ERRORE", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return null;
            }
        }

    }
}
