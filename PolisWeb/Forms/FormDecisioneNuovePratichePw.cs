/*
 * Lets the user decide, for each new Polisweb case file, whether it becomes a new practice or is
 * linked to an existing database practice that could not be matched automatically. Each
 * FascicoloPolisweb is in exactly one of three places, recorded in PosizioneNelForm: the top-left
 * grid, the middle "chosen" panel, or the bottom grid of planned operations.
 * SetPosizioneFascicoloPolisweb is the single route between them, and it removes the file from the
 * old place before adding it to the new one. A database practice likewise leaves the top-right
 * grid while it is chosen or linked and returns when released. When the form closes without the
 * sync being cancelled, SalvaDecisioniPrese writes each link back into ElencoDatiInterrogazioni.
 */
using PolisWeb.Interrogazioni;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using static PolisWeb.VarPolisWeb;
using BrightIdeasSoftware;
using Utilities;

namespace PolisWeb.Forms
{
    public partial class FormDecisioneNuovePratichePw : Form
    {
        /// <summary>
        /// Set only after the user has already confirmed in ProponiAllUtenteDiTerminareSeHaFinito,
        /// so that FormClosing does not ask a second time.
        /// </summary>
        private bool ChiudiFormSenzaChiedereNulla = false;
        /// <summary>
        /// Colours for the middle-panel labels: black when something is chosen, red when a prompt
        /// asks the user to choose.
        /// </summary>
        private readonly Color ColoreTestoValido = Color.Black;
        private readonly Color ColoreTestoNonValido = Color.Red;

        /// <summary>
        /// Backing list of the top-right grid. It shrinks while a practice is chosen or linked, and
        /// an empty list is one of the two end conditions in HasUtenteFinito.
        /// </summary>
        private List<PraticaDatabase> PraticheDbGrigliaTop;
        /// <summary>
        /// Practice shown in the middle panel. While it is set, it is removed from
        /// PraticheDbGrigliaTop and from the grid.
        /// </summary>
        private PraticaDatabase PraticaDatabaseScelta;
        /// <summary>
        /// File shown in the middle panel. Its PosizioneNelForm is MidScelto while it is held here.
        /// </summary>
        private FascicoloPolisweb FascicoloPoliswebScelto;
        /// <summary>
        /// This is the same list instance the caller passed in, so the Add and Remove calls made by
        /// this form also change the caller's list.
        /// </summary>
        private List<FascicoloPolisweb> FascicoliPolisweb;
        /// <summary>
        /// Backing list of the bottom grid. Its order has no meaning, because SalvaDecisioniPrese
        /// regroups it by query.
        /// </summary>
        private List<FascicoloPolisweb> OperazioniPianificate;
        /// <summary>
        /// Results of each query. SalvaDecisioniPrese updates their PraticheTrovate entries in
        /// place.
        /// </summary>
        public List<DatiPolisquery> ElencoDatiInterrogazioni;
        /// <summary>
        /// True only when the user confirms BtnAnnullaPianificazione. FormClosing then skips both
        /// its prompts and the save.
        /// </summary>
        public bool SincronizzazioneAnnullata = false;

        /// <summary>
        /// The three places a FascicoloPolisweb can occupy in the form.
        /// </summary>
        public enum Posizione
        {
            TopGriglia,
            MidScelto,
            BotGriglia
        }

        /// <summary>
        /// Wraps one Polisweb case with the query that found it and its index in that query's
        /// PraticheTrovate. SalvaDecisioniPrese needs that index to write the link back to the
        /// right slot.
        /// </summary>
        public class FascicoloPolisweb
        {
            public VarPolisWeb.Pratica Fascicolo;
            public Polisquery polisQuery;
            public int IndexNellePraticheTrovate;
            public Posizione PosizioneNelForm;
            public PraticaDatabase RecordCorrispondente;
            public string Parti;

            /// <summary>
            /// A new wrapper starts in the top grid with no linked record. Parti is computed once
            /// here and is not refreshed later.
            /// </summary>
            public FascicoloPolisweb(VarPolisWeb.Pratica Fascicolo, Polisquery polisQuery, int IndexNellePraticheTrovate)
            {
                this.Fascicolo = Fascicolo;
                this.polisQuery = polisQuery;
                this.IndexNellePraticheTrovate = IndexNellePraticheTrovate;
                this.PosizioneNelForm = Posizione.TopGriglia;
                this.RecordCorrispondente = null;
                this.Parti = GetParti();
            }

            /// <summary>
            /// Joins the non-blank parties with " / ". For example, attore "A" with a blank
            /// convenuto gives "A", both present gives "A / B", and neither gives "".
            /// </summary>
            public string GetParti()
            {
                List<string> Parti = new List<string>(2);
                if ( !string.IsNullOrWhiteSpace(Fascicolo.AttorePrincipale) )
                    Parti.Add(Fascicolo.AttorePrincipale);
                if ( !string.IsNullOrWhiteSpace(Fascicolo.ConvenutoPrincipale) )
                    Parti.Add(Fascicolo.ConvenutoPrincipale);
                return string.Join(" / ", Parti);
            }
        }
        // ----------------------------------------------------
        // ELEMENTI GRAFICI
        // ----------------------------------------------------
        public FormDecisioneNuovePratichePw(List<DataRow> PraticheDbNonIdentificabili, List<DatiPolisquery> ElencoDatiInterrogazioni,
            List<FascicoloPolisweb> FascicoliPolisweb)
        {
            // The order matters. Controls must exist before column getters are attached, and
            // ImportaDatiNelForm builds the lists that the three Carica calls load. The final
            // calls fill the middle-panel labels with their prompt text and set the initial button
            // states.
            InitializeComponent();
            ImpostaLayoutGriglie();
            ImportaDatiNelForm(PraticheDbNonIdentificabili, ElencoDatiInterrogazioni, FascicoliPolisweb);
            CaricaFascicoliPolisweb();
            CaricaPraticheDatabase();
            CaricaOperazioniPianificate();
            AggiornaDatiFascicoloPoliswebScelto();
            CaricaDatiPraticaDatabase(null);
            AggiornaAbilitazionePulsantiConfermaAnnulla();
        }
        /// <summary>
        /// Several columns have an empty AspectName in the designer, so their values come only from
        /// the getters assigned here. Each getter receives the row model, and the checks in the
        /// getters treat null as an empty cell.
        /// </summary>
        private void ImpostaLayoutGriglie()
        {
            // -----------------------------------------------------------
            // Colonne primo livello
            // -----------------------------------------------------------
            ColPwAnnoRuolo.AspectGetter = GetAnnoRuoloPw;
            ColPwNumeroRuolo.AspectGetter = GetNumeroRuoloPw;
            ColPwSubprocedimento.AspectGetter = GetSubProcedimentoPw;
            ColPwAttore.AspectGetter = GetAttorePw;
            ColPwConvenuto.AspectGetter = GetConvenutoPw;
            // -----------------------------------------------------------
            // Colonne secondo livello
            // -----------------------------------------------------------
            ColDecisioniNumeroRuoloAccorpato.AspectGetter = GetNumeroRuoloAccorpatoPw;
            ColDecisioniRifInterno.AspectGetter = GetRifInternoPw;
            ColDecisioniOggetto.AspectGetter = GetOggettoPw;
            ColDecisioniNominativoTitolare.AspectGetter = GetNominativoTitolarePw;
            ColDecisioniParti.AspectGetter = GetPartiPw;
            ColDecisioniOperazione.AspectGetter = GetOperazionePianificataPw;
            ColDecisioniAnnulla.AspectGetter = GetAnnullaOperazionePianificataPw;
            // -----------------------------------------------------------
            // Raggruppamento
            // -----------------------------------------------------------
            ColPwInterrogazione.GroupKeyGetter = GetGroupKeyInterrogazione;
            ColPwInterrogazione.AspectGetter = GetInterrogazionePw;
            ColPwInterrogazione.GroupKeyToTitleConverter = GetRiassuntoInterrogazionePw;

            // This runs a query against the database each time the form is built.
            RendiInvisibiliColonneTitolareSeNeEsisteSoloUno();
            RendiColonnaInterrogazioneVisibileNeiSistemiOperativiDoveIlRaggruppamentoNonFunziona();
        }
        /// <summary>
        /// The 'as' cast followed by member access assumes a non-null FascicoloPolisweb. Every
        /// caller checks for null first.
        /// </summary>
        private VarPolisWeb.Pratica GetFascicoloPw(object rowObject)
        {
            return (rowObject as FascicoloPolisweb).Fascicolo;
        }
        /// <summary>
        /// The record stays null until the user confirms a link, so the getters below show blank
        /// database columns for files planned as new practices.
        /// </summary>
        private PraticaDatabase GetPraticaDbSePresente(object rowObject)
        {
            if ( rowObject != null)
                return (rowObject as FascicoloPolisweb).RecordCorrispondente;
            return null;
        }
        private string GetAnnoRuoloPw(object rowObject)
        {
            if (rowObject != null)
                return GetFascicoloPw(rowObject).Anno;
            return "";
        }
        private string GetNumeroRuoloPw(object rowObject)
        {
            if (rowObject != null)
                return GetFascicoloPw(rowObject).Numero;
            return "";
        }
        private string GetSubProcedimentoPw(object rowObject)
        {
            if (rowObject != null)
                return GetFascicoloPw(rowObject).SubProcedimento;
            return "";
        }
        private string GetAttorePw(object rowObject)
        {
            if (rowObject != null)
                return GetFascicoloPw(rowObject).AttorePrincipale;
            return "";
        }
        private string GetConvenutoPw(object rowObject)
        {
            if (rowObject != null)
                return GetFascicoloPw(rowObject).ConvenutoPrincipale;
            return "";
        }
        private string GetNumeroRuoloAccorpatoPw(object rowObject)
        {
            if (rowObject != null)
                return GetFascicoloPw(rowObject).NumeroAnnoSubAccorpato;
            return "";
        }
        /// <summary>
        /// Returns a fixed label that the Hyperlink column draws as a link. A click on it is
        /// handled in FlvOperazioniPianificate_HyperlinkClicked.
        /// </summary>
        private string GetAnnullaOperazionePianificataPw(object rowObject)
        {
            if (rowObject != null)
                return "Annulla";
            return "";
        }
        private string GetPartiPw(object rowObject)
        {
            if (rowObject != null)
                return (rowObject as FascicoloPolisweb).Parti;
            return "";
        }
        private string GetRifInternoPw(object rowObject)
        {
            PraticaDatabase Fascicolo = GetPraticaDbSePresente(rowObject);
            if (Fascicolo != null)
                return Fascicolo.RiferimentoInterno;
            return "";
        }
        private string GetOggettoPw(object rowObject)
        {
            PraticaDatabase Fascicolo = GetPraticaDbSePresente(rowObject);
            if (Fascicolo != null)
                return Fascicolo.Oggetto;
            return "";
        }
        private string GetNominativoTitolarePw(object rowObject)
        {
            PraticaDatabase Fascicolo = GetPraticaDbSePresente(rowObject);
            if (Fascicolo != null)
                return Fascicolo.NominativoTitolare;
            return "";
        }
        /// <summary>
        /// The operation text depends only on whether RecordCorrispondente has been set.
        /// </summary>
        private string GetOperazionePianificataPw(object rowObject)
        {
            if (rowObject != null)
            {
                if ((rowObject as FascicoloPolisweb).RecordCorrispondente != null)
                    return "Associa a pratica esistente";
                else
                    return "Crea nuova pratica";
            }
            return "";
        }
        private object GetGroupKeyInterrogazione(object rowObject)
        {
            if (rowObject != null)
                return (rowObject as FascicoloPolisweb).polisQuery;
            return null;
        }
        private string GetInterrogazionePw(object rowObject)
        {
            if (rowObject != null)
                return GetRiassuntoInterrogazionePw((rowObject as FascicoloPolisweb).polisQuery);
            return "";
        }
        /// <summary>
        /// Builds a title such as "&lt;abbreviated foro&gt; | &lt;ruolo&gt; | &lt;registro
        /// description&gt;" from the query, and returns "" for a null key.
        /// </summary>
        private string GetRiassuntoInterrogazionePw(object groupKey)
        {
            if (groupKey == null)
                return "";
            Polisquery polisQuery = groupKey as Polisquery;
            return Utilita.AbbreviaForo(polisQuery.ufficio.Nome) + " | " + polisQuery.ruolo + " | " + polisQuery.registro.Descrizione;
        }
        /// <summary>
        /// Wraps each DataRow in a PraticaDatabase. The planned-operations list is sized to hold
        /// all files, since at most every file can be planned.
        /// </summary>
        private void ImportaDatiNelForm(List<DataRow> PraticheDbNonIdentificabili, List<DatiPolisquery> ElencoInterrogazioni, List<FascicoloPolisweb> FascicoliPolisweb)
        {
            this.ElencoDatiInterrogazioni = ElencoInterrogazioni;
            this.FascicoliPolisweb = FascicoliPolisweb;
            PraticheDbGrigliaTop = new List<PraticaDatabase>(PraticheDbNonIdentificabili.Count);

            foreach (DataRow Row in PraticheDbNonIdentificabili)
                PraticheDbGrigliaTop.Add(new PraticaDatabase(Row));

            this.OperazioniPianificate = new List<FascicoloPolisweb>(FascicoliPolisweb.Count);
        }
        /// <summary>
        /// Sorting uses the displayed number text returned by GetNumeroRuoloAccorpatoPw.
        /// </summary>
        private void CaricaOperazioniPianificate()
        {
            Utilita.CaricaOlv(FlvOperazioniPianificate, OperazioniPianificate, false);
            FlvOperazioniPianificate.Sort(ColDecisioniNumeroRuoloAccorpato, SortOrder.Ascending);
        }
        /// <summary>
        /// Grouping is turned on here even though the designer sets ShowGroups to false. Only the
        /// query column stays groupable, so groups always follow the query. Rows are sorted by
        /// number first and then grouped.
        /// </summary>
        private void CaricaFascicoliPolisweb()
        {
            Utilita.CaricaOlv(FlvFascicoliPw, FascicoliPolisweb, false);
            FlvFascicoliPw.ShowGroups = true;
            foreach ( OLVColumn Colonna in FlvFascicoliPw.Columns )
                if ( Colonna.Index != ColPwInterrogazione.Index )
                    Colonna.Groupable = false;
            FlvFascicoliPw.Sort(ColPwNumeroRuolo, SortOrder.Ascending);
            FlvFascicoliPw.BuildGroups(ColPwInterrogazione, SortOrder.Ascending);
        }
        private void CaricaPraticheDatabase()
        {
            Utilita.CaricaOlv(FlvPraticheDb, PraticheDbGrigliaTop, false);
            FlvPraticheDb.Sort(ColDbRifInterno, SortOrder.Ascending);
        }
        /// <summary>
        /// Undoes the current choice. Unchecking the radios fires RadioButton_CheckedChanged. The
        /// first null call sends any chosen practice back to the top grid, and the file then goes
        /// back to the top grid too. The second null call refreshes the labels now that
        /// FascicoliPolisweb is no longer empty, so HasUtenteFinito may have changed.
        /// </summary>
        private void BtnAnnullaAbbinamento_Click(object sender, EventArgs e)
        {
            UncheckAllRadioButtons();
            CaricaDatiPraticaDatabase(null);
            SetPosizioneFascicoloPolisweb(FascicoloPoliswebScelto, Posizione.TopGriglia);
            CaricaDatiPraticaDatabase(null);
            AggiornaAbilitazionePulsantiConfermaAnnulla();
        }
        private void UncheckAllRadioButtons()
        {
            RbAssociaPratica.Checked = false;
            RbCreaNuovaPratica.Checked = false;
        }
        /// <summary>
        /// The checks run in order, so the missing radio choice is reported before a missing file,
        /// and that before a missing practice.
        /// </summary>
        private void BtnConfermaAbbinamento_Click(object sender, EventArgs e)
        {
            if (!RbAssociaPratica.Checked && !RbCreaNuovaPratica.Checked)
                MessageBox.Show("Selezionare una delle opzioni", "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            else if (FascicoloPoliswebScelto == null)
                MessageBox.Show("Selezionare un fascicolo Polisweb dall'elenco in alto a sinistra", "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            else if (RbAssociaPratica.Checked && PraticaDatabaseScelta == null)
                MessageBox.Show("Selezionare una pratica locale, dall'elenco in alto a destra, a cui associare il fascicolo Polisweb scelto", "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            else
            {
                if ( RbCreaNuovaPratica.Checked )
                {
                    CaricaDatiPraticaDatabase(null);
                }
                else
                {
                    // The link is set before the null call. That call puts the chosen practice
                    // back into the top grid, so the explicit removal that follows keeps a linked
                    // practice out of the top grid.
                    FascicoloPoliswebScelto.RecordCorrispondente = PraticaDatabaseScelta;
                    CaricaDatiPraticaDatabase(null);
                    SetVisibilitàPraticaDatabaseGrigliaTop(FascicoloPoliswebScelto.RecordCorrispondente, false);
                }
                // Leaving MidScelto clears FascicoloPoliswebScelto through
                // SetPosizioneFascicoloPolisweb, so the middle panel is empty afterwards.
                SetPosizioneFascicoloPolisweb(FascicoloPoliswebScelto, Posizione.BotGriglia);
                UncheckAllRadioButtons();
                ProponiAllUtenteDiTerminareSeHaFinito();
            }
        }
        /// <summary>
        /// When the utility reports that grouping does not work, the query text is shown as an
        /// ordinary column instead.
        /// </summary>
        private void RendiColonnaInterrogazioneVisibileNeiSistemiOperativiDoveIlRaggruppamentoNonFunziona()
        {
            if ( !Utilita.IsRaggruppamentoObjectListViewFunzionante() )
            {
                ColPwInterrogazione.IsVisible = true;
                FlvFascicoliPw.RebuildColumns();
            }
        }
        /// <summary>
        /// When CodTitolare has at most one distinct value, the titolare column is hidden in both
        /// grids. ApplicaFiltroElencoPraticheDb then also stops matching on it.
        /// </summary>
        private void RendiInvisibiliColonneTitolareSeNeEsisteSoloUno()
        {
            formPolisWeb.DBManager.Command.CommandText = "SELECT DISTINCT(CodTitolare) FROM Pratica";
            DataTable dt = formPolisWeb.DBManager.RiempiDataTable(true);
            if ( dt.Rows.Count <= 1 )
            {
                ColDbNominativoTitolare.IsVisible = false;
                this.FlvPraticheDb.RebuildColumns();

                ColDecisioniNominativoTitolare.IsVisible = false;
                this.FlvOperazioniPianificate.RebuildColumns();
            }
        }
        private void FlvPratichePw_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            FascicoloPoliswebSelezionato();
        }
        private void FlvPratichePw_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
                FascicoloPoliswebSelezionato();
        }
        /// <summary>
        /// Runs only with exactly one selected row. Moving a file to the middle sends any file
        /// already chosen back to the top grid.
        /// </summary>
        private void FascicoloPoliswebSelezionato()
        {
            if (FlvFascicoliPw.SelectedObjects.Count == 1)
            {
                FascicoloPolisweb SelezionatoTopGriglia = (FlvFascicoliPw.SelectedObject as FascicoloPolisweb);
                SetPosizioneFascicoloPolisweb(SelezionatoTopGriglia, Posizione.MidScelto);
            }
        }
        private void FlvPraticheDb_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            PraticaDatabaseSelezionata();
        }
        private void FlvPraticheDb_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
                PraticaDatabaseSelezionata();
        }
        /// <summary>
        /// The local variable hides the field of the same name. The field is set only through
        /// CaricaDatiPraticaDatabase.
        /// </summary>
        private void PraticaDatabaseSelezionata()
        {
            if (FlvPraticheDb.SelectedObjects.Count == 1)
            {
                PraticaDatabase PraticaDatabaseScelta = (FlvPraticheDb.SelectedObject as PraticaDatabase);
                // For a Stragiudiziale practice the user must confirm, and the default button is
                // No.
                if (PraticaDatabaseScelta.Tipologia == VariabiliGlobali.TipologiaPraticaDb.StraGiudiziale)
                {
                    if (MessageBox.Show("ATTENZIONE: La pratica selezionata è di tipo 'Stragiudiziale'.\nI fascicoli provenienti dal Polisweb sono sempre di tipo 'Giudiziale'.\nSi è sicuri di aver selezionato la pratica giusta?",
                        "Attenzione", MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) == DialogResult.No)
                        return;
                }
                CaricaDatiPraticaDatabase(PraticaDatabaseScelta);
            }
        }

        // ----------------------------------------------------
        // INTERFACCIA GRAFICA (GUI)
        // ----------------------------------------------------
        private void AggiornaDatiFascicoloPoliswebScelto()
        {
            // Builds "<number> (<attore> / <convenuto>)". With only one party it becomes "<number>
            // (<party>)", and with neither party only the number remains. With no file chosen, the
            // text is a prompt, or empty once HasUtenteFinito is true.
            string Frase = "";
            if (FascicoloPoliswebScelto != null)
            {
                Frase = Utilita.GetNumeroRuoloAccorpato(FascicoloPoliswebScelto.Fascicolo.Anno, FascicoloPoliswebScelto.Fascicolo.Numero, FascicoloPoliswebScelto.Fascicolo.SubProcedimento);
                bool HaParte = false;
                if (!string.IsNullOrWhiteSpace(FascicoloPoliswebScelto.Fascicolo.AttorePrincipale))
                {
                    Frase += " (" + FascicoloPoliswebScelto.Fascicolo.AttorePrincipale;
                    HaParte = true;
                }
                if (!string.IsNullOrWhiteSpace(FascicoloPoliswebScelto.Fascicolo.ConvenutoPrincipale))
                    Frase += (HaParte ? " / " : " (") + FascicoloPoliswebScelto.Fascicolo.ConvenutoPrincipale + ")";
                else if (HaParte)
                    Frase += ")";
            }
            else if (!HasUtenteFinito())
                Frase = "Scegliere un fascicolo polisweb dall'elenco in alto a sinistra";

            LblDatiFascicoloPolisweb.ForeColor = (FascicoloPoliswebScelto == null ? ColoreTestoNonValido : ColoreTestoValido);
            LblDatiFascicoloPolisweb.Text = Frase.Trim();
        }
        /// <summary>
        /// This is the only path that changes PraticaDatabaseScelta, so the grid contents and the
        /// labels stay in step.
        /// </summary>
        private void CaricaDatiPraticaDatabase(PraticaDatabase Pratica)
        {
            SetPraticaDatabaseScelta(Pratica);
            AggiornaDatiPraticaDbScelta();
        }
        /// <summary>
        /// Fills the three middle-panel labels. Only the second label carries the prompt and the
        /// red colour when nothing is chosen.
        /// </summary>
        private void AggiornaDatiPraticaDbScelta()
        {
            string Intestazione = "";
            string FrasePar = "";
            string FraseRif = "";
            if (PraticaDatabaseScelta != null)
            {
                Intestazione = "Rif. interno: " + PraticaDatabaseScelta.RiferimentoInterno + "  -  Oggetto: " + PraticaDatabaseScelta.Oggetto;
                FrasePar += PraticaDatabaseScelta.Parti;
                string FraseUfficio = !string.IsNullOrWhiteSpace(PraticaDatabaseScelta.Ufficio) ? "        Ufficio: " + PraticaDatabaseScelta.Ufficio : "";
                FraseRif += "Numero di ruolo: " + PraticaDatabaseScelta.NumeroAnnoSubAccorpato + FraseUfficio;
            }
            else if (!HasUtenteFinito())
                FrasePar = "Scegliere una pratica dall'elenco in alto a destra";

            LblDatiPraticaDatabase1.Text = Intestazione.Trim();
            LblDatiPraticaDatabase2.ForeColor = (PraticaDatabaseScelta == null ? ColoreTestoNonValido : ColoreTestoValido);
            LblDatiPraticaDatabase2.Text = FrasePar.Trim();
            LblDatiPraticaDatabase3.Text = FraseRif.Trim();
        }
        /// <summary>
        /// Swaps the chosen practice. The previous one goes back to the top grid and the new one is
        /// removed from it. "Associa" is checked automatically only when no practice was chosen
        /// before. For example, picking a second practice while one is shown swaps them and leaves
        /// the radios as they are.
        /// </summary>
        private void SetPraticaDatabaseScelta(PraticaDatabase Scelta)
        {
            bool GiàPresente = false;
            if (PraticaDatabaseScelta != null)
            {
                GiàPresente = true;
                SetVisibilitàPraticaDatabaseGrigliaTop(PraticaDatabaseScelta, true);
            }
            PraticaDatabaseScelta = Scelta;
            if (PraticaDatabaseScelta != null)
            {
                SetVisibilitàPraticaDatabaseGrigliaTop(PraticaDatabaseScelta, false);
                if ( !GiàPresente && !RbAssociaPratica.Checked )
                    RbAssociaPratica.Checked = true;
            }
            AggiornaAbilitazionePulsantiConfermaAnnulla();
        }
        /// <summary>
        /// With the flag true, a file already in the middle is first sent back to the top grid, so
        /// the panel never holds two files.
        /// </summary>
        private void SetFascicoloPoliswebScelto(FascicoloPolisweb Scelto, bool SpostaEventualeSceltaPrecedenteInAlto)
        {
            if ((SpostaEventualeSceltaPrecedenteInAlto) && (FascicoloPoliswebScelto != null))
                SetPosizioneFascicoloPolisweb(FascicoloPoliswebScelto, Posizione.TopGriglia);
            FascicoloPoliswebScelto = Scelto;
        }
        /// <summary>
        /// The backing list and the grid are changed together. HasUtenteFinito reads the list, so
        /// changing only one of them would make the two disagree.
        /// </summary>
        private void SetVisibilitàPraticaDatabaseGrigliaTop(PraticaDatabase PraticaDb, bool Visible)
        {
            if (Visible)
            {
                PraticheDbGrigliaTop.Add(PraticaDb);
                FlvPraticheDb.AddObject(PraticaDb);
            }
            else
            {
                PraticheDbGrigliaTop.Remove(PraticaDb);
                FlvPraticheDb.RemoveObject(PraticaDb);
            }
        }
        /// <summary>
        /// Same pairing for the top-left list and grid.
        /// </summary>
        private void SetVisibilitàFascicoloPoliswebGrigliaTop(FascicoloPolisweb FascicoloPw, bool Visible)
        {
            if (Visible)
            {
                FascicoliPolisweb.Add(FascicoloPw);
                FlvFascicoliPw.AddObject(FascicoloPw);
            }
            else
            {
                FascicoliPolisweb.Remove(FascicoloPw);
                FlvFascicoliPw.RemoveObject(FascicoloPw);
            }
        }
        /// <summary>
        /// Same pairing for the bottom list and grid.
        /// </summary>
        private void SetVisibilitàFascicoloPoliswebGrigliaBot(FascicoloPolisweb FascicoloPw, bool Visible)
        {
            if (Visible)
            {
                OperazioniPianificate.Add(FascicoloPw);
                FlvOperazioniPianificate.AddObject(FascicoloPw);
            }
            else
            {
                OperazioniPianificate.Remove(FascicoloPw);
                FlvOperazioniPianificate.RemoveObject(FascicoloPw);
            }
        }
        /// <summary>
        /// Central transition for a file. When the position actually changes, the file is first
        /// removed from its old place and then added to its new one. Leaving MidScelto passes
        /// false, so it cannot move another file in turn. Entering MidScelto defaults the radios to
        /// "Crea nuova" when neither is checked. The middle label is refreshed whenever either end
        /// of the move is MidScelto.
        /// </summary>
        private void SetPosizioneFascicoloPolisweb(FascicoloPolisweb FascicoloPw, Posizione NuovaPosizione)
        {
            if (FascicoloPw == null)
                return;
            Posizione VecchiaPosizione = FascicoloPw.PosizioneNelForm;
            if (VecchiaPosizione != NuovaPosizione)
            {
                FascicoloPw.PosizioneNelForm = NuovaPosizione;
                switch (VecchiaPosizione)
                {
                    case Posizione.BotGriglia:
                        SetVisibilitàFascicoloPoliswebGrigliaBot(FascicoloPw, false);
                        break;
                    case Posizione.MidScelto:
                        SetFascicoloPoliswebScelto(null, false);
                        break;
                    case Posizione.TopGriglia:
                        SetVisibilitàFascicoloPoliswebGrigliaTop(FascicoloPw, false);
                        break;
                }
                switch (NuovaPosizione)
                {
                    case Posizione.BotGriglia:
                        SetVisibilitàFascicoloPoliswebGrigliaBot(FascicoloPw, true);
                        break;
                    case Posizione.MidScelto:
                        SetFascicoloPoliswebScelto(FascicoloPw, true);
                        if (!RbCreaNuovaPratica.Checked && !RbAssociaPratica.Checked)
                            RbCreaNuovaPratica.Checked = true;
                        AggiornaAbilitazionePulsantiConfermaAnnulla();
                        break;
                    case Posizione.TopGriglia:
                        SetVisibilitàFascicoloPoliswebGrigliaTop(FascicoloPw, true);
                        break;
                }
            }
            if (VecchiaPosizione == Posizione.MidScelto || NuovaPosizione == Posizione.MidScelto)
                AggiornaDatiFascicoloPoliswebScelto();
        }
        /// <summary>
        /// Cells are tinted with the header colour of their source grid, so the user can see which
        /// data came from Polisweb and which from the database. The Annulla cell is drawn as a blue
        /// underlined link.
        /// </summary>
        private void FlvOperazioniPianificate_FormatCell(object sender, FormatCellEventArgs e)
        {
            if (e.Column == ColDecisioniAnnulla)
            {
                e.SubItem.Font = new Font(e.SubItem.Font, FontStyle.Underline);
                e.SubItem.ForeColor = Color.Blue;
            }
            else if (e.Column == ColDecisioniNumeroRuoloAccorpato || e.Column == ColDecisioniParti)
            {
                e.SubItem.BackColor = LblTitoloTopSx.BackColor;
            }
            else if (e.Column == ColDecisioniRifInterno || e.Column == ColDecisioniOggetto || e.Column == ColDecisioniNominativoTitolare)
            {
                e.SubItem.BackColor = LblTitoloTopDx.BackColor;
            }
        }
        /// <summary>
        /// Cancels a planned operation. Any linked practice goes back to the top grid and the link
        /// is cleared, then the file returns to the top-left grid. The cursor is reset to the
        /// default afterwards.
        /// </summary>
        private void FlvOperazioniPianificate_HyperlinkClicked(object sender, HyperlinkClickedEventArgs e)
        {
            FascicoloPolisweb FascicoloPw = e.Model as FascicoloPolisweb;
            if (FascicoloPw.RecordCorrispondente != null)
            {
                SetVisibilitàPraticaDatabaseGrigliaTop(FascicoloPw.RecordCorrispondente, true);
                FascicoloPw.RecordCorrispondente = null;
            }
            SetPosizioneFascicoloPolisweb(FascicoloPw, Posizione.TopGriglia);
            AggiornaDatiFascicoloPoliswebScelto();
            AggiornaDatiPraticaDbScelta();
            FlvOperazioniPianificate.Cursor = Cursors.Default;
        }
        /// <summary>
        /// Writes only the links. Files planned as new practices leave their PraticheTrovate
        /// entries unchanged. Files are grouped by query, and First throws if no DatiPolisquery has
        /// that query. For example, a linked file with IndexNellePraticheTrovate 3 replaces
        /// PraticheTrovate[3] with the value SetDbRecord returns.
        /// </summary>
        private void SalvaDecisioniPrese()
        {
            IEnumerable<IGrouping<Polisquery, FascicoloPolisweb>> Raggruppamento = OperazioniPianificate.GroupBy(Op => Op.polisQuery);
            foreach (IGrouping<Polisquery, FascicoloPolisweb> ElencoOperazioni in Raggruppamento)
            {
                DatiPolisquery DatoInterrogazione = ElencoDatiInterrogazioni.First(interr => interr.polisQuery == ElencoOperazioni.Key);
                foreach (FascicoloPolisweb Operazione in ElencoOperazioni.Where(Op => Op.RecordCorrispondente != null))
                    DatoInterrogazione.PraticheTrovate[Operazione.IndexNellePraticheTrovate] = VarPolisWeb.SetDbRecord(DatoInterrogazione.PraticheTrovate[Operazione.IndexNellePraticheTrovate],
                        new VarPolisWeb.Pratica.CorrispondenzaDb(Operazione.RecordCorrispondente));
            }
        }

        /// <summary>
        /// Passing false means the sync goes on, so FormClosing asks for confirmation unless it has
        /// already been given.
        /// </summary>
        private void BtnConcludiPianificazione_Click(object sender, EventArgs e)
        {
            ChiudiForm(false);
        }
        /// <summary>
        /// Runs on every close, including the window's close box. A cancelled sync returns before
        /// saving. Otherwise the user is asked to confirm, unless
        /// ProponiAllUtenteDiTerminareSeHaFinito already asked, and the decisions are saved only if
        /// the close goes ahead.
        /// </summary>
        private void FormDecisioneNuovePratichePw_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (SincronizzazioneAnnullata)
                return;
            if (!ChiudiFormSenzaChiedereNulla)
            {
                if (!HasUtenteFinito())
                {
                    if (MessageBox.Show("Non è stata pianificata un operazione per tutti i fascicoli Polisweb nuovi.\n" +
                            "Se si conferma la chiusura i rimanenti fascicoli nell'elenco in alto a sinistra verranno tutti importati come NUOVE pratiche." +
                            "\n\nSi conferma di voler concludere la pianificazione e proseguire la sincronizzazione?", 
                            "Avviso", MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) == DialogResult.No)
                        e.Cancel = true;
                }
                else if (MessageBox.Show("Si conferma di voler concludere la pianificazione e proseguire la sincronizzazione?", 
                    "Conferma di sicurezza", MessageBoxButtons.YesNo, MessageBoxIcon.Information) == DialogResult.No)
                    e.Cancel = true;
            }
            if (!e.Cancel)
                SalvaDecisioniPrese();
        }
        /// <summary>
        /// The flag must be set before Close so that FormClosing can read it.
        /// </summary>
        private void ChiudiForm(bool AnnullaSincronizzazione)
        {
            SincronizzazioneAnnullata = AnnullaSincronizzazione;
            this.Close();
        }

        /// <summary>
        /// Clear fires TextChanged and starts the timer. The direct call then applies the empty
        /// filter at once and stops the timer. Focus moves to the label, leaving the text box.
        /// </summary>
        private void TxtFiltroPW_ButtonCustomClick(object sender, EventArgs e)
        {
            TxtFiltroFascicoliPolisweb.Clear();
            LabelScegliereComeProcedere.Focus();
            ApplicaFiltroElencoFascicoliPolisweb();
        }
        private void TxtFiltroDB_ButtonCustomClick(object sender, EventArgs e)
        {
            TxtFiltroPraticheDatabase.Clear();
            LabelScegliereComeProcedere.Focus();
            ApplicaFiltroElencoPraticheDb();
        }
        private void TimerFiltroPolisweb_Tick(object sender, EventArgs e)
        {
            ApplicaFiltroElencoFascicoliPolisweb();
        }
        private void TimerFiltroPraticheDb_Tick(object sender, EventArgs e)
        {
            ApplicaFiltroElencoPraticheDb();
        }
        /// <summary>
        /// Debounce: each keystroke restarts the 350 ms interval. For example, typing three
        /// characters 100 ms apart applies the filter once, 350 ms after the last one.
        /// </summary>
        private void TxtFiltroFascicoliPolisweb_TextChanged(object sender, EventArgs e)
        {
            if (TimerFiltroPolisweb.Enabled)
                TimerFiltroPolisweb.Stop();
            TimerFiltroPolisweb.Start();
        }
        private void TxtFiltroDB_TextChanged(object sender, EventArgs e)
        {
            if (TimerFiltroPraticheDb.Enabled)
                TimerFiltroPraticheDb.Stop();
            TimerFiltroPraticheDb.Start();
        }
        /// <summary>
        /// Stops the debounce timer first, so a timer tick and a direct call do not both apply the
        /// filter. A blank or whitespace-only text removes the filter. Otherwise the untrimmed text
        /// is matched against the number, attore and convenuto, ignoring case.
        /// </summary>
        private void ApplicaFiltroElencoFascicoliPolisweb()
        {
            this.TimerFiltroPolisweb.Stop();
            if (this.TxtFiltroFascicoliPolisweb.Text.Trim().Length == 0)
                FlvFascicoliPw.ModelFilter = null;
            else
            {
                string Filtro = this.TxtFiltroFascicoliPolisweb.Text;
                FlvFascicoliPw.ModelFilter = new ModelFilter(x => {
                    FascicoloPolisweb Fascicolo = (FascicoloPolisweb)x;
                    return ( Fascicolo.Fascicolo.NumeroAnnoSubAccorpato.ContainsIgnoreCase(Filtro) ||
                        Fascicolo.Fascicolo.AttorePrincipale.ContainsIgnoreCase(Filtro) ||
                        Fascicolo.Fascicolo.ConvenutoPrincipale.ContainsIgnoreCase(Filtro) );
                });
            }
        }
        /// <summary>
        /// Same pattern for the database grid. The titolare field takes part only while its column
        /// is visible.
        /// </summary>
        private void ApplicaFiltroElencoPraticheDb()
        {
            this.TimerFiltroPraticheDb.Stop();
            if (this.TxtFiltroPraticheDatabase.Text.Trim().Length == 0)
                FlvPraticheDb.ModelFilter = null;
            else
            {
                string Filtro = this.TxtFiltroPraticheDatabase.Text;
                FlvPraticheDb.ModelFilter = new ModelFilter(x => {
                    PraticaDatabase Fascicolo = (PraticaDatabase)x;
                    return ( Fascicolo.RiferimentoInterno.ContainsIgnoreCase(Filtro) ||
                        Fascicolo.Oggetto.ContainsIgnoreCase(Filtro) ||
                        Fascicolo.Parti.ContainsIgnoreCase(Filtro) ||
                        Fascicolo.NumeroAnnoSubAccorpato.ContainsIgnoreCase(Filtro) ||
                        Fascicolo.Ufficio.ContainsIgnoreCase(Filtro) ||
                        Fascicolo.Registro.ContainsIgnoreCase(Filtro) ||
                        (ColDbNominativoTitolare.IsVisible && Fascicolo.NominativoTitolare.ContainsIgnoreCase(Filtro))
                    );
                });
            }
        }
        /// <summary>
        /// "Annulla" needs something to undo. "Conferma" needs a chosen file with "Crea nuova"
        /// checked, or a file and a practice with "Associa" checked.
        /// </summary>
        private void AggiornaAbilitazionePulsantiConfermaAnnulla()
        {
            BtnAnnullaAbbinamento.Enabled = (FascicoloPoliswebScelto != null || PraticaDatabaseScelta != null);
            BtnConfermaAbbinamento.Enabled = (RbCreaNuovaPratica.Checked && FascicoloPoliswebScelto != null) ||
                (RbAssociaPratica.Checked && FascicoloPoliswebScelto != null && PraticaDatabaseScelta != null);
        }
        private void RadioButton_CheckedChanged(object sender, EventArgs e)
        {
            AggiornaAbilitazionePulsantiConfermaAnnulla();
        }
        // ----------------------------------------------------
        // Proposta di finire quando non ci sono più opzioni
        // ----------------------------------------------------
        private bool HasUtenteFinito()
        {
            // When either list is empty, no more links can be made. This also suppresses the
            // middle-panel prompts.
            return (FascicoliPolisweb.Count == 0 || PraticheDbGrigliaTop.Count == 0);
        }
        /// <summary>
        /// Called after each confirmation. If the user agrees, the form closes without a second
        /// prompt.
        /// </summary>
        private void ProponiAllUtenteDiTerminareSeHaFinito()
        {
            if (HasUtenteFinito())
                if (MessageBox.Show("Tutte le possibili corrispondenze tra fascicoli Polisweb e Pratiche nel database sono state confermate.\n" +
                    (FascicoliPolisweb.Count > 0 ? "I fascicoli rimanenti nell'elenco in alto a sinistra verranno tutti importati come NUOVE pratiche\n" : "") + 
                    "\nSi desidera concludere la pianificazione e proseguire la sincronizzazione?", "Conferma chiusura",
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                ChiudiFormSenzaChiedereNulla = true;
                ChiudiForm(false);
            }
        }
        /// <summary>
        /// Closes with SincronizzazioneAnnullata set, so FormClosing saves nothing.
        /// </summary>
        private void BtnAnnullaPianificazione_Click(object sender, EventArgs e)
        {
            if ( MessageBox.Show("Si desidera annullare la sincronizzazione?", "Conferma annullamento sincronizzazione", 
                MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes )
                ChiudiForm(true);
        }
    }
}
