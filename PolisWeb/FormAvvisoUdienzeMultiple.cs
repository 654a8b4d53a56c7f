/*
 * Shows a window listing case files that have more than one pending hearing dated today or later.
 * ShowFormSeServe is the entry point: if VarPolisWeb.FormDiAvviso already holds a window it
 * triggers that window's refresh, otherwise it runs GetPratiche and creates and shows the form
 * only when rows come back. FormClosed sets the shared reference back to null so a later call can
 * build a new window. Double-click and the context menu both go through ApriPraticaSelezionata,
 * which rechecks the file, asks for confirmation and may first close the synchronization form.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.ComponentModel;
using System.Windows.Forms;
using Utilities;
using Utilities.UI;

namespace PolisWeb
{
  public class FormAvvisoUdienzeMultiple : Form
  {
    // Fields
    private IContainer components;
    private BrightIdeasSoftware.FastObjectListView FlvPraticheDb;
    private BrightIdeasSoftware.OLVColumn ColDbRifInterno;
    private BrightIdeasSoftware.OLVColumn ColDbOggetto;
    private BrightIdeasSoftware.OLVColumn ColDbParti;
    private BrightIdeasSoftware.OLVColumn ColDbNumeroAnnoAccorpato;
    private BrightIdeasSoftware.OLVColumn ColDbNomeForo;
    private BrightIdeasSoftware.OLVColumn ColDbNominativoTitolare;
    private Panel PnlTop;
    private Label LblTitoloTopDx;
    /// <summary>
    /// Besides the user's click, ShowFormSeServe calls PerformClick on it to refresh an already
    /// open window.
    /// </summary>
    private Button BtnRefresh;
    private ToolTip ToolTip;
    private ContextMenuStrip CmsPratica;
    private ToolStripMenuItem TsmApriPratica;
    private Button BtnChiudi;
    private Button BtnStampa;

    public FormAvvisoUdienzeMultiple()
    {
      this.InitializeComponent();
    }

    /// <summary>
    /// Apre la finestra solo se esistono pratiche con più di una udienza da evadere con data odierna o futura
    /// </summary>
    public static void ShowFormSeServe()
    {
      // Any exception from the query or the form is logged and not rethrown to the caller.
      try
      {
        // The shared static reference keeps a single window: when it is set, the existing window
        // reloads instead of a second one opening.
        if (VarPolisWeb.FormDiAvviso != null)
        {
          // Se la Form è già stata creata e aperta aggiorna i dati nella griglia
          VarPolisWeb.FormDiAvviso.BtnRefresh.PerformClick();
        }
        else
        {
          // Controlla se ci sono o meno pratiche (altrimenti non apre la Form)
          List<VarPolisWeb.PraticaDatabase> pratiche = FormAvvisoUdienzeMultiple.GetPratiche();
          // With no rows nothing is created, so FormDiAvviso stays null and the next call queries
          // again.
          if (pratiche.Count > 0)
          {
            // Apre la Form e carica la griglia
            VarPolisWeb.FormDiAvviso = new FormAvvisoUdienzeMultiple();
            VarPolisWeb.FormDiAvviso.CaricaGrigliaPraticheDatabase(pratiche);
            VarPolisWeb.FormDiAvviso.Show();
          }
        }
      }
      catch (Exception ex)
      {
        GestioneErrori.WriteLogError(VarUtilities.LogType.Generico, ex, false);
      }
    }

    /// <summary>
    /// Carica gli elementi nella griglia delle pratiche 
    /// </summary>
    /// <param name="Pratiche">Lista delle pratiche</param>
    private void CaricaGrigliaPraticheDatabase(List<VarPolisWeb.PraticaDatabase> Pratiche)
    {
      // Each load ends with an ascending sort on the internal reference column, replacing any sort
      // the user picked before a refresh.
      Utilita.CaricaOlv(this.FlvPraticheDb, Pratiche, false);
      this.FlvPraticheDb.Sort(this.ColDbRifInterno, SortOrder.Ascending);
    }

    /// <summary>
    /// Restituisce una lista di oggetti PraticaDatabase (tutte le pratiche con più di una udienza da evadere con data odierna o futura)
    /// </summary>
    /// <returns>lista di oggetti PraticaDatabase (tutte le pratiche con più di una udienza da evadere con data odierna o futura)</returns>
    private static List<VarPolisWeb.PraticaDatabase> GetPratiche()
    {
      // Preparo la query e i parametri
      string queryCore = "SELECT Pratica.CodPratica, Pratica.Registro, Pratica.CodStatoPratica, Pratica.CodTitolare, " +
                         "(au3.Cognome+' '+au3.Nome) as NominativoTitolare, " +
                         "ForoPratica.Foro, ForoPratica.CodForo, ForoPratica.NumeroRuolo, ForoPratica.SubProcedimento, " +
                         "Pratica.RifInterno, Pratica.Oggetto, " +
                         "(IIf(ISNull(au1.Cognome+au1.Nome), '', au1.Cognome+' '+au1.Nome) + IIf(NOT ISNull(au1.Cognome+au1.Nome) AND NOT ISNull(au2.Cognome+au2.Nome), ' / ', '') + IIf(ISNull(au2.Cognome+au2.Nome), '', au2.Cognome+' '+au2.Nome)) AS Parti " +
                         "FROM ((((((Pratica " +
                         "LEFT JOIN ForoPratica ON (ForoPratica.CodPratica = Pratica.CodPratica AND ForoPratica.Attivo = 1)) " +
                         "LEFT JOIN LinkParti AS lp1 ON (Pratica.CodPratica=lp1.CodPratica AND lp1.CodTipoUtente=1 AND lp1.IntestatarioPratica=1)) " +
                         "LEFT JOIN LinkParti AS lp2 ON (Pratica.CodPratica=lp2.CodPratica AND lp2.CodTipoUtente=2 AND lp2.IntestatarioPratica=1)) " +
                         "LEFT JOIN AnagraficaUtente AS au1 ON (lp1.CodUtente=au1.CodUtente)) " +
                         "LEFT JOIN AnagraficaUtente AS au2 ON (lp2.CodUtente=au2.CodUtente)) " +
                         "LEFT JOIN AnagraficaUtente AS au3 ON (Pratica.CodTitolare=au3.CodUtente)) " +
                         "WHERE Pratica.CodPratica IN " +
                         "(SELECT CodPratica FROM Scadenza " +
                         "WHERE CodTipoScadenza = @CodTipoScadenza AND Stato = @StatoScadenza AND DateValue(DataScadenza) > DateValue(@Ieri) " +
                         "GROUP BY  CodPratica HAVING (COUNT(CodPratica) > 1))";

      // OleDb binds parameters by position, not by name, so this list must follow the order of the
      // placeholders in the query. The subquery keeps files with more than one hearing of state 1
      // whose date is after yesterday: run on any day, a hearing that day counts and one the day
      // before does not, so a file with two such hearings is listed and one with a single hearing
      // is not.
      List<OleDbParameter> parameters = new List<OleDbParameter>(3) { new OleDbParameter("CodTipoScadenza", TipoScadenza.UDIENZA.CodTipoScadenza),
                                                                      new OleDbParameter("StatoScadenza",   (short)1),
                                                                      new OleDbParameter("Ieri", DateTime.Today.Date.AddDays(-1))  };
      // Parti joins the heading parties of user types 1 and 2 with ' / ' only when both names
      // exist; with one it is that name alone, with neither an empty string.
      DataTable dt = DbUtils.RiempiDataTable(VariabiliGlobali.strPathDatabaseAgenda, queryCore, parameters, true);

      //Genero la lista delle pratiche
      List<VarPolisWeb.PraticaDatabase> Pratiche = new List<VarPolisWeb.PraticaDatabase>(dt.Rows.Count);
      // Each row becomes one PraticaDatabase, in a list pre-sized to the row count.
      foreach (DataRow row in dt.Rows)
      {
        Pratiche.Add(new VarPolisWeb.PraticaDatabase(row));
      }

      // An empty list, never null, when nothing matches; ShowFormSeServe tests its Count.
      return Pratiche;
    }

    /// <summary>
    /// Aggiorna l'elenco rieseguendo la query nel database
    /// </summary>
    private void BtnRefresh_Click(object sender, EventArgs e)
    {
      // An empty result does not close the window; the grid is just reloaded with no rows.
      List<VarPolisWeb.PraticaDatabase> Pratiche = FormAvvisoUdienzeMultiple.GetPratiche();

      // This goes through the shared FormDiAvviso reference rather than this, so it relies on that
      // reference pointing at this window as ShowFormSeServe sets it.
      VarPolisWeb.FormDiAvviso.CaricaGrigliaPraticheDatabase(Pratiche);
    }

    /// <summary>
    /// Evento di chiusura Form: mi serve per intercettare la chiusura delle Form via riquadro e mettere a null la variabile globale statica
    /// </summary>
    private void FormAvvisoUdienzeMultiple_FormClosed(object sender, FormClosedEventArgs e)
    {
      // Without this reset ShowFormSeServe would keep refreshing a closed window and never open a
      // new one.
      VarPolisWeb.FormDiAvviso = null;
    }

    /// <summary>
    /// Apre la pratica selezionata
    /// </summary>
    private void ApriPraticaSelezionata()
    {
      // Becomes true only after the user confirms and, when the synchronization form is open, that
      // form has actually closed; it alone decides whether the file is opened.
      bool connessioneDaChiudere = false;
      // Nothing happens unless exactly one row is selected; with MultiSelect off the other case is
      // no selection.
      if (this.FlvPraticheDb.SelectedObjects.Count == 1)
      {
        VarPolisWeb.PraticaDatabase PraticaSelez = this.FlvPraticheDb.SelectedObject as VarPolisWeb.PraticaDatabase;
        long codPraticaSelez = Convert.ToInt64(PraticaSelez.CodPratica);

        //Verifico che la pratica non è stata distrutta nel frattempo!
        if (!DbUtils.EsistePratica(codPraticaSelez))
        {
          // The row can be stale: the file may have been deleted after the grid was filled.
          MessageBox.Show("La pratica selezionata non esiste più, è stata eliminata di recente.", "Pratica inesistente", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }
        else
        {
          // Verifico se la Form di sincronizzazione delle pratiche è aperta
          bool FormAperta = formPolisWeb.formSincronizzaPratiche != null;

          // An open synchronization form must close before the file opens; CloseFormIfPossible can
          // refuse, and then nothing is opened.
          if (FormAperta)
          {
            // Memorizzo il nome della form
            string nomeform = formPolisWeb.formSincronizzaPratiche.Text;

            // Chiedo conferma
            DialogResult risp = MessageBox.Show("Procedere con l'apertura della pratica selezionata?\nPer permetterne la consultazione la finestra '" + nomeform + "' verrà chiusa",
                                          "Conferma richiesta", MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
            if (risp == DialogResult.OK)
            {
              // Cerco di chiudere la form di sincronizzazione... se vado a vuoto non continuo
              bool riuscito = formPolisWeb.formSincronizzaPratiche.CloseFormIfPossible();
              if (riuscito)
              {
                connessioneDaChiudere = true;
              }
              else
              {
                // On refusal the flag stays false and only this notice is shown, so the user can
                // retry later.
                MessageBox.Show("In questo momento non è possibile chiudere chiudere la finestra '" + nomeform + "', riprovare più tardi",
                                "Conferma richiesta", MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk);
              }
            }
          }
          else
          {
            // Chiedo conferma
            DialogResult risp = MessageBox.Show("Procedere con l'apertura della pratica selezionata?",
                                          "Conferma richiesta", MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
            if (risp == DialogResult.OK)
            {
              connessioneDaChiudere = true;
            }
          }


          // Se sono sopra devo fare le operazioni necessarie
          if (connessioneDaChiudere)
          {
            // Attivo il cursore di attesa, è un'azione che richiede un attimo
            this.Cursor = Cursors.WaitCursor;

            // Prendo 'la pratica e apro la fornm di dettaglio
            VariabiliGlobali.AzionePostAperturaPratica = VariabiliGlobali.AzioneDaFarePostAperturaPratica.ApriTabUdienze;
            // The post-open action is set before this call so it is already in place when the file
            // with the selected code is opened.
            formPolisWeb.ApriPraticaDelegate(codPraticaSelez);

            // Disattivo il cursore di attesa
            this.Cursor = Cursors.Default;
          }
        }
      }
    }

    /// <summary>
    /// Se nel contextmenù clicco sulla pratica apro la maschera di dettaglio pratica.
    /// </summary>
    private void TsmApriPratica_Click(object sender, EventArgs e)
    {
      this.ApriPraticaSelezionata();
    }

    /// <summary>
    /// Se faccio doppio clic su una riga carico quella pratica nella maschera di dettaglio.
    /// </summary>
    private void FlvPraticheDb_MouseDoubleClick(object sender, MouseEventArgs e)
    {
      this.ApriPraticaSelezionata();
    }

    /// <summary>
    /// Se la selezione nella griglia non computa una selezione valida, non apro il contestMenu
    /// </summary>
    private void CmsPratica_Opening(object sender, CancelEventArgs e)
    {
      // Cancelling keeps the menu closed unless one row is selected, the same rule
      // ApriPraticaSelezionata applies.
      if (this.FlvPraticheDb.SelectedObjects.Count != 1)
        e.Cancel = true;
    }

    /// <summary>
    /// Chiudi finestra corrente
    /// </summary>
    private void BtnChiudi_Click(object sender, EventArgs e)
    {
      // Closing raises FormClosed, which clears VarPolisWeb.FormDiAvviso.
      this.Close();
    }

    /// <summary>
    /// Stampa tutte le pratiche presenti
    /// </summary>
    private void BtnStampa_Click(object sender, EventArgs e)
    {
      // The grid itself is passed for printing, with two titles and a line stamped with the
      // current time.
      FormStampaLista.ShowDialogPrintList(this.FlvPraticheDb, "Elenco pratiche", "Elenco pratiche con più udienze", "Agenda Legale Elettronica - " + DateTime.Now.ToString());
    }

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      // components owns the context menu and tooltip created in InitializeComponent, so they are
      // disposed together with the form.
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Codice generato da Progettazione Windows Form

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormAvvisoUdienzeMultiple));
      this.FlvPraticheDb = new BrightIdeasSoftware.FastObjectListView();
      this.ColDbRifInterno = new BrightIdeasSoftware.OLVColumn();
      this.ColDbOggetto = new BrightIdeasSoftware.OLVColumn();
      this.ColDbParti = new BrightIdeasSoftware.OLVColumn();
      this.ColDbNumeroAnnoAccorpato = new BrightIdeasSoftware.OLVColumn();
      this.ColDbNomeForo = new BrightIdeasSoftware.OLVColumn();
      this.ColDbNominativoTitolare = new BrightIdeasSoftware.OLVColumn();
      this.CmsPratica = new System.Windows.Forms.ContextMenuStrip(this.components);
      this.TsmApriPratica = new System.Windows.Forms.ToolStripMenuItem();
      this.PnlTop = new System.Windows.Forms.Panel();
      this.BtnStampa = new System.Windows.Forms.Button();
      this.BtnRefresh = new System.Windows.Forms.Button();
      this.LblTitoloTopDx = new System.Windows.Forms.Label();
      this.ToolTip = new System.Windows.Forms.ToolTip(this.components);
      this.BtnChiudi = new System.Windows.Forms.Button();
      ((System.ComponentModel.ISupportInitialize)(this.FlvPraticheDb)).BeginInit();
      this.CmsPratica.SuspendLayout();
      this.PnlTop.SuspendLayout();
      this.SuspendLayout();
      // 
      // FlvPraticheDb
      // 
      this.FlvPraticheDb.AllColumns.Add(this.ColDbRifInterno);
      this.FlvPraticheDb.AllColumns.Add(this.ColDbOggetto);
      this.FlvPraticheDb.AllColumns.Add(this.ColDbParti);
      this.FlvPraticheDb.AllColumns.Add(this.ColDbNumeroAnnoAccorpato);
      this.FlvPraticheDb.AllColumns.Add(this.ColDbNomeForo);
      this.FlvPraticheDb.AllColumns.Add(this.ColDbNominativoTitolare);
      this.FlvPraticheDb.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.ColDbRifInterno,
            this.ColDbOggetto,
            this.ColDbParti,
            this.ColDbNumeroAnnoAccorpato,
            this.ColDbNomeForo,
            this.ColDbNominativoTitolare});
      this.FlvPraticheDb.ContextMenuStrip = this.CmsPratica;
      this.FlvPraticheDb.Cursor = System.Windows.Forms.Cursors.Default;
      this.FlvPraticheDb.Dock = DockStyle.Fill;
      this.FlvPraticheDb.FullRowSelect = true;
      this.FlvPraticheDb.GridLines = true;
      this.FlvPraticheDb.Location = new System.Drawing.Point(0, 56);
      this.FlvPraticheDb.MultiSelect = false;
      this.FlvPraticheDb.Name = "FlvPraticheDb";
      this.FlvPraticheDb.ShowCommandMenuOnRightClick = true;
      this.FlvPraticheDb.ShowGroups = false;
      this.FlvPraticheDb.ShowItemCountOnGroups = true;
      this.FlvPraticheDb.Size = new System.Drawing.Size(1008, 506);
      this.FlvPraticheDb.SortGroupItemsByPrimaryColumn = false;
      this.FlvPraticheDb.TabIndex = 9;
      this.FlvPraticheDb.UseCompatibleStateImageBehavior = false;
      this.FlvPraticheDb.UseFilterIndicator = true;
      this.FlvPraticheDb.UseFiltering = true;
      this.FlvPraticheDb.UseHotItem = true;
      this.FlvPraticheDb.View = System.Windows.Forms.View.Details;
      this.FlvPraticheDb.VirtualMode = true;
      this.FlvPraticheDb.MouseDoubleClick += new MouseEventHandler(this.FlvPraticheDb_MouseDoubleClick);
      // 
      // ColDbRifInterno
      // 
      this.ColDbRifInterno.AspectName = "RiferimentoInterno";
      this.ColDbRifInterno.Text = "Riferimento interno";
      this.ColDbRifInterno.Width = 105;
      // 
      // ColDbOggetto
      // 
      this.ColDbOggetto.AspectName = "Oggetto";
      this.ColDbOggetto.Text = "Oggetto";
      this.ColDbOggetto.Width = 147;
      // 
      // ColDbParti
      // 
      this.ColDbParti.AspectName = "Parti";
      this.ColDbParti.Text = "Parti";
      this.ColDbParti.Width = 248;
      // 
      // ColDbNumeroAnnoAccorpato
      // 
      this.ColDbNumeroAnnoAccorpato.AspectName = "NumeroAnnoSubAccorpato";
      this.ColDbNumeroAnnoAccorpato.Text = "Num/Anno ruolo";
      this.ColDbNumeroAnnoAccorpato.ToolTipText = "Numero/Anno di ruolo come salvato su Database";
      this.ColDbNumeroAnnoAccorpato.Width = 115;
      // 
      // ColDbNomeForo
      // 
      this.ColDbNomeForo.AspectName = "Ufficio";
      this.ColDbNomeForo.Text = "Foro attivo";
      this.ColDbNomeForo.Width = 175;
      // 
      // ColDbNominativoTitolare
      // 
      this.ColDbNominativoTitolare.AspectName = "NominativoTitolare";
      this.ColDbNominativoTitolare.Text = "Titolare";
      this.ColDbNominativoTitolare.Width = 135;
      // 
      // CmsPratica
      // 
      this.CmsPratica.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.TsmApriPratica});
      this.CmsPratica.Name = "CmsPratica";
      this.CmsPratica.Size = new System.Drawing.Size(186, 26);
      this.CmsPratica.Opening += new System.ComponentModel.CancelEventHandler(this.CmsPratica_Opening);
      // 
      // TsmApriPratica
      // 
      this.TsmApriPratica.Image = ((System.Drawing.Image)(resources.GetObject("TsmApriPratica.Image")));
      this.TsmApriPratica.Name = "TsmApriPratica";
      this.TsmApriPratica.Size = new System.Drawing.Size(185, 22);
      this.TsmApriPratica.Text = "Apri dettaglio pratica";
      this.TsmApriPratica.Click += new System.EventHandler(this.TsmApriPratica_Click);
      // 
      // PnlTop
      // 
      this.PnlTop.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(128)))));
      this.PnlTop.Controls.Add(this.BtnStampa);
      this.PnlTop.Controls.Add(this.BtnRefresh);
      this.PnlTop.Controls.Add(this.LblTitoloTopDx);
      this.PnlTop.Dock = DockStyle.Top;
      this.PnlTop.Location = new System.Drawing.Point(0, 0);
      this.PnlTop.Name = "PnlTop";
      this.PnlTop.Size = new System.Drawing.Size(1008, 56);
      this.PnlTop.TabIndex = 251;
      // 
      // BtnStampa
      // 
      this.BtnStampa.Image = ((System.Drawing.Image)(resources.GetObject("BtnStampa.Image")));
      this.BtnStampa.Location = new System.Drawing.Point(38, 9);
      this.BtnStampa.Margin = new Padding(0);
      this.BtnStampa.Name = "BtnStampa";
      this.BtnStampa.Size = new System.Drawing.Size(36, 36);
      this.BtnStampa.TabIndex = 253;
      this.ToolTip.SetToolTip(this.BtnStampa, "Stampa elenco");
      this.BtnStampa.UseVisualStyleBackColor = true;
      this.BtnStampa.Click += new System.EventHandler(this.BtnStampa_Click);
      // 
      // BtnRefresh
      // 
      this.BtnRefresh.Image = ((System.Drawing.Image)(resources.GetObject("BtnRefresh.Image")));
      this.BtnRefresh.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.BtnRefresh.Location = new System.Drawing.Point(2, 9);
      this.BtnRefresh.Margin = new Padding(0);
      this.BtnRefresh.Name = "BtnRefresh";
      this.BtnRefresh.Size = new System.Drawing.Size(36, 36);
      this.BtnRefresh.TabIndex = 252;
      this.BtnRefresh.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      this.ToolTip.SetToolTip(this.BtnRefresh, "Aggiorna elenco");
      this.BtnRefresh.UseVisualStyleBackColor = true;
      this.BtnRefresh.Click += new System.EventHandler(this.BtnRefresh_Click);
      // 
      // LblTitoloTopDx
      // 
      this.LblTitoloTopDx.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(128)))));
      this.LblTitoloTopDx.Dock = DockStyle.Fill;
      this.LblTitoloTopDx.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.5F, System.Drawing.FontStyle.Bold);
      this.LblTitoloTopDx.ForeColor = System.Drawing.Color.Red;
      this.LblTitoloTopDx.Location = new System.Drawing.Point(0, 0);
      this.LblTitoloTopDx.Margin = new Padding(0);
      this.LblTitoloTopDx.Name = "LblTitoloTopDx";
      this.LblTitoloTopDx.Padding = new Padding(80, 0, 0, 0);
      this.LblTitoloTopDx.Size = new System.Drawing.Size(1008, 56);
      this.LblTitoloTopDx.TabIndex = 251;
      this.LblTitoloTopDx.Text = "AVVISO: Alle seguenti pratiche sono legate due o più udienze da evadere con data uguale o superiore a quella odierna";
      this.LblTitoloTopDx.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // BtnChiudi
      // 
      this.BtnChiudi.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
      this.BtnChiudi.FlatAppearance.BorderSize = 0;
      this.BtnChiudi.Image = ((System.Drawing.Image)(resources.GetObject("BtnChiudi.Image")));
      this.BtnChiudi.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.BtnChiudi.Location = new System.Drawing.Point(923, 531);
      this.BtnChiudi.Name = "BtnChiudi";
      this.BtnChiudi.Size = new System.Drawing.Size(84, 30);
      this.BtnChiudi.TabIndex = 252;
      this.BtnChiudi.Text = "Chiudi";
      this.BtnChiudi.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      this.BtnChiudi.UseVisualStyleBackColor = true;
      this.BtnChiudi.Click += new System.EventHandler(this.BtnChiudi_Click);
      // 
      // FormAvvisoUdienzeMultiple
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.BackColor = System.Drawing.Color.White;
      this.ClientSize = new System.Drawing.Size(1008, 562);
      this.Controls.Add(this.BtnChiudi);
      this.Controls.Add(this.FlvPraticheDb);
      this.Controls.Add(this.PnlTop);
      this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
      this.MinimumSize = new System.Drawing.Size(560, 300);
      this.Name = "FormAvvisoUdienzeMultiple";
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
      this.Text = "Avviso presenza multiple udienze future";
      this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FormAvvisoUdienzeMultiple_FormClosed);
      ((System.ComponentModel.ISupportInitialize)(this.FlvPraticheDb)).EndInit();
      this.CmsPratica.ResumeLayout(false);
      this.PnlTop.ResumeLayout(false);
      this.ResumeLayout(false);

    }
    #endregion
  }
}
