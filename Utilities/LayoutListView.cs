using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Linq;
using System.Windows.Forms;
using BrightIdeasSoftware;
using System.Drawing.Printing;

namespace Utilities
{
    #region FORMUS
    /// <summary>
    /// In questa static class è presente tutta la logica per il salvataggio dei layout delle ListView: salvataggio delle impostazioni e applicazione del salvataggio precedente.
    /// </summary>
    public static class LayoutListView
    {
        #region NOMI CAMPI
        /// <summary>
        /// Column name shared by the load query, both ColumnLayout readers and the column INSERT
        /// parameter; renaming it in only one place would break the match with the
        /// LayoutListViewColumns field.
        /// </summary>
        private const string NomeCampoIdColonna = "IdColonna";
        #endregion


        #region PUBLIC
        /// <summary>
        /// Lista dei LayoutListView. Qui vengono tenute tutte le modifiche salvate a video dall'utente. Nel momento in cui il programma termina, per le sole modifiche, vengono rispecificate sul db.
        /// </summary>
        public static List<ListViewLayout> LayoutListe = new List<ListViewLayout>();
        /// <summary>
        ///Attiva o non attiva il salvataggio dei layout delle liste.Default = true;
        /// </summary>
        public static bool SalvataggioLayoutAttivo = true;

        /// <summary>
        /// When false, InizializzaLayoutListView forces SalvataggioLayoutAttivo to false, so
        /// SetLayout, SaveLayout and SaveLayoutIntoDatabase all return at once, whatever the
        /// database parameter says.
        /// </summary>
        public static bool FunzionalitàLayoutListViewAttiva = false;

        /// <summary>
        /// Inizializza il sistema di salvataggio del layout della LayoutListView. Recupera dal DB tutti i record specifici per la risoluzione in uso e li salva su un list che verrà usata poi per tutto il resto. Il salvataggio viene effettuato su 2 tabelle:
        /// -   LayoutListView: è il principale. Vengono salvate le impostazioni delle liste MENO QUELLE DELLE COLONNE;
        /// -   LayoutListViewColumns: vengono salvate le impostazioni delle sole colonne.
        /// NOTA: salvare SOLO le modifiche, è fondamentale!
        /// </summary>
        /// <param name="CodUtenteLoggato">Codice utente collegato.</param>
        /// <param name="WidthMonitor">Larghezza in px del monitor principale.</param>
        /// <param name="HeightMonitor">Altezza in px del monitor principale.</param>
        public static void InizializzaLayoutListView(long CodUtenteLoggato, int WidthMonitor, int HeightMonitor)
        {
            // Rebuilt on every call, so layouts kept from an earlier user or resolution are
            // dropped before anything else runs, even when saving turns out to be off.
            LayoutListe = new List<ListViewLayout>(60);
            if (FunzionalitàLayoutListViewAttiva)
                SalvataggioLayoutAttivo = Convert.ToBoolean(SettingsDB.GetParamConfig(VarUtilities.ParametriDB.SalvaLayoutListViewAttivo));
            else
                SalvataggioLayoutAttivo = false;
            // With saving off the list stays empty and nothing is read from the database.
            if (!SalvataggioLayoutAttivo)
                return;

            // The LEFT JOIN gives one row per column, plus a single row with null column fields
            // for a list that has no saved columns. The ORDER BY on IdListView keeps each list's
            // rows together, which the grouping loop below depends on.
            const string sqlStr = "SELECT LayoutListView.ID As IdLayoutListView, LayoutListView.IdListView, LayoutListView.IdColonnaSorter, LayoutListView.SortOrder, LayoutListViewColumns.*  FROM LayoutListView LEFT JOIN LayoutListViewColumns ON (LayoutListView.ID = LayoutListViewColumns.IdLayoutListView) WHERE LayoutListView.CodUtente = @CodUtente AND LayoutListView.WidthMonitor = @WidthMonitor AND LayoutListView.HeightMonitor = @HeightMonitor ORDER BY LayoutListView.IdListView ASC, LayoutListViewColumns.ID ASC";
            List<OleDbParameter> prms = new List<OleDbParameter> { 
                new OleDbParameter("CodUtente", CodUtenteLoggato),
                new OleDbParameter("WidthMonitor", WidthMonitor),
                new OleDbParameter("HeightMonitor", HeightMonitor)
            };
            // Every parameter appears exactly once and in the same order as the list, because OLE
            // DB binds parameters by position, not by name.
            DataTable dtLayout = DbUtils.RiempiDataTable(VariabiliGlobali.strPathDatabaseAgenda, sqlStr, prms, false);

            // Zero is never an IdListView value in Liste, so the first row always opens a new
            // layout.
            short idListaAttiva = 0;
            foreach (DataRow riga in dtLayout.Rows)
            {
                short idListaTrovata = Convert.ToInt16(riga["IdListView"]);
                // A row for the list already open belongs to the layout inserted last, and that
                // layout always sits at index 0.
                if (idListaAttiva == idListaTrovata)
                {
                    // Null column fields come from the LEFT JOIN for a list with no saved columns;
                    // no ColumnLayout is made for them.
                    if (riga[NomeCampoIdColonna] != DBNull.Value)
                        LayoutListe[0].LayoutColonne.Add(new ColumnLayout(riga));
                }
                else
                {
                    ListViewLayout nuovoLayoutListView = new ListViewLayout((Liste)idListaTrovata, riga);
                    // The insert goes at the front so LayoutListe[0] is always the list being
                    // filled. The list therefore ends up in reverse IdListView order, which
                    // GetLayoutListView does not care about.
                    LayoutListe.Insert(0, nuovoLayoutListView);
                    idListaAttiva = idListaTrovata;
                    if (riga[NomeCampoIdColonna] != DBNull.Value)
                        nuovoLayoutListView.LayoutColonne.Add(new ColumnLayout(riga));
                }
            }
        }

        /// <summary>
        /// Identifica le liste da salvare per nome.
        /// </summary>
        public enum Liste : short
        {
            /// <summary>
            /// These values are stored in LayoutListView.IdListView. Changing or reusing one
            /// orphans or mixes saved layouts, so only add new values.
            /// </summary>
            Age_FormAgenda = 101,
            Age_FormBaseMemoranda = 102,
            Age_FormEmailPratichePrat = 103,
            Age_FormEmailPratichePct = 104,
            Age_FormNotificazioni = 105,
            Age_FormPctElenco = 106,
            Age_FormPraticheElenco = 107,
            Age_FormPraticheParcellaAttivita = 108,
            Age_FormPraticheParcellaTariffario = 109,
            Age_FormPraticheParcellaVociParcella = 110,
            Age_FormRubricaUtenti = 111,
            Age_FormUtilitaMailRicevuti = 112,
            Age_FormUtilitaMailInviati = 113,
            Age_FormUtilitaMailImpostazioni = 114,
            Age_FormUtilitaMailRubrica = 115,
            Age_FormUtilitaMailUffici = 116,
            Age_FormUtilitaMailMittenti = 117,

            Age_UcDettPraticaAgenda = 118,
            Age_UcDettPraticaAppuntamenti = 119,
            Age_UcDettPraticaAppunti = 120,
            Age_UcDettPraticaAttivita = 121,
            /// <summary>
            /// No value maps to 122; a new member must not reuse a number that is already taken.
            /// </summary>
            Age_UcDettPraticaDocumenti = 123,
            Age_UcDettPraticaEmailRicevute = 124,
            Age_UcDettPraticaEventi = 125,
            Age_UcDettPraticaFori = 126,
            Age_UcDettPraticaNotificazioni = 127,
            Age_UcDettPraticaParcella = 128,
            Age_UcDettPraticaParti = 129,
            Age_UcDettPraticaPct = 130,
            Age_UcDettPraticaProtezioneDx = 131,
            Age_UcDettPraticaProtezioneSx = 132,
            Age_UcDettPraticaUdienze = 133,
            Age_UcDettUtenteAlias = 134,
            Age_UcDettUtenteCollaboratori = 135,
            Age_UcDettUtenteDelega = 136,
            Age_UcDettUtenteGoogle = 137,
            Age_UcDettUtentePratiche = 138,
            Age_UcDettPraticaEmailInviate = 139,
            Age_UcDettPraticaEmailInPreparazione = 140,
            Age_FormUtilitaMailInPreparazione = 141,

            Pct_ImbustamentoFirmatari = 201,
            Pct_ParteRappresentata = 202,
            Pct_QueryAnagrafica = 203,

            Pol_FormImpostazioni = 301,
            Pol_FormPolisweb = 302,
            Pol_FormSincronizzaPratiche = 303,
            Pol_FormScadenzeSaltate = 304,
            Pol_FormElencoPratiche = 305,

            Uti_FormDestNotifDestinatario = 401,
            Uti_FormDestNotifDomiciliazione = 402,
            Uti_FormNotif_Destinatari = 403,
            Uti_FormNotif_Allegati = 404,
            Uti_FormCorrezioneForoCustom = 405,
            Uti_FormInvioPec_Destinatari = 406,
            Uti_FormInvioPec_Allegati = 407,
            Uti_FormDestMailRubrica = 408,

            Uti_FormAttestazioneConformità = 421,
        }
        #endregion

        /// <summary>
        /// Classe che rappresenta ogni riga della tabella LayoutListView nel database in cui sono salvate le impostazioni delle LayoutListView.
        /// </summary>
        public class ListViewLayout
        {
            #region DATI
            /// <summary>
            /// Zero means there is no database row yet, and SaveLayoutIntoDatabase then uses INSERT
            /// instead of UPDATE.
            /// </summary>
            public long IdRigaDb;
            public Liste NomeListView;
            public List<ColumnLayout> LayoutColonne;
            public SortOrder Ordinamento;
            public short? IdColonnaSorter;
            /// <summary>
            /// Set only when the sort order or sort column changes; column changes are tracked on
            /// each ColumnLayout on its own.
            /// </summary>
            public bool ModificheDaSalvare;
            #endregion

            /// <summary>
            /// RigaDb is null for a layout made at run time; that layout starts with no sort and is
            /// already marked for saving.
            /// </summary>
            public ListViewLayout(Liste QualeListView, DataRow RigaDb)
            {
                NomeListView = QualeListView;
                LayoutColonne = new List<ColumnLayout>();
                if (RigaDb != null)
                {
                    // Reads the ID alias from the load query, not the column table's ID.
                    IdRigaDb = Convert.ToInt32(RigaDb["IdLayoutListView"]);
                    Ordinamento = (SortOrder)Convert.ToInt16(RigaDb["SortOrder"]);
                    IdColonnaSorter = RigaDb["IdColonnaSorter"] == DBNull.Value ? null : (short?)Convert.ToInt16(RigaDb["IdColonnaSorter"]);
                    ModificheDaSalvare = false;
                }
                else
                {
                    IdRigaDb = 0;
                    Ordinamento = SortOrder.None;
                    IdColonnaSorter = null;
                    ModificheDaSalvare = true;
                }
            }
        }

        /// <summary>
        /// Classe che rappresenta ogni riga della tabella LayoutListViewColumns nel database in cui sono salvate le impostazioni delle colonne delle LayoutListView.
        /// </summary>
        public class ColumnLayout
        {
            #region Dati
            /// <summary>
            /// Zero means the row has not been inserted; after an insert it stays zero for the rest
            /// of the session, so a later change still goes through the guarded INSERT, whose NOT
            /// EXISTS skips it.
            /// </summary>
            public long IdRigaDb;
            public short IdColonna;
            public int Larghezza;
            public int DisplayIndex;
            public bool Visibile;
            public bool ModificheDaSalvare;
            #endregion

            /// <summary>
            /// Nel costruttore vengono letti solo i dati relativi al layout delle colonne. I dati relativi alla LayoutListView principale sono stati letti dalla parte che ha richiamato questa colonna.
            /// </summary>
            /// <param name="RigaDb">Riga del datatable contenente la riga del db.</param>
            public ColumnLayout(DataRow RigaDb)
            {
                // In the load query "ID" comes from LayoutListViewColumns.*, because the list's
                // own ID is aliased as IdLayoutListView.
                IdRigaDb = Convert.ToInt32(RigaDb["ID"]);
                IdColonna = Convert.ToInt16(RigaDb[NomeCampoIdColonna]);
                Larghezza = Convert.ToInt32(RigaDb["Width"]);
                DisplayIndex = Convert.ToInt16(RigaDb["DisplayIndex"]);
                Visibile = Convert.ToBoolean(RigaDb["Visible"]);
                ModificheDaSalvare = false;
            }
            /// <summary>
            /// Captures a column seen for the first time. Only OLVColumn has a visibility state, so
            /// a plain ColumnHeader always counts as visible.
            /// </summary>
            public ColumnLayout(ColumnHeader Colonna, short IdColonna)
            {
                IdRigaDb = 0;
                this.IdColonna = IdColonna;
                Larghezza = Colonna.Width;
                DisplayIndex = Colonna.DisplayIndex;
                Visibile = Colonna is OLVColumn ? ((OLVColumn)Colonna).IsVisible : true;
                ModificheDaSalvare = true;
            }
        }
        #endregion
        #region METODI
        #region PUBLIC
        /// <summary>
        /// Cerca una ListViewLayout nella lista contenente i layout salvati.
        /// </summary>
        /// <param name="QualeLista">Quale lista cercare.</param>
        /// <returns>Nullo in caso di errore o non trovato. La ListViewLayout in caso di trovato.</returns>
        private static ListViewLayout GetLayoutListView(Liste QualeLista)
        {
            try
            {
                // Gives null when the list has no saved layout, and callers treat that as "use the
                // defaults".
                return LayoutListe.FirstOrDefault(Elemento => Elemento.NomeListView == QualeLista);
            }
            catch (Exception ex)
            {
                GestioneErrori.WriteLogError(VarUtilities.LogType.LayoutListView, ex);
                if (Utilita.IsDebugMode())
                    MessageBox.Show("Errore in SetLayoutListView: " + ex.Message, "ERRORE PER PROGRAMMATORI", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return null;
            }
        }

        /// <summary>
        /// Scorre la lista dei ListViewLayout per trovare l'oggetto relativo ala lista passata. Se il risultato è nullo o se il risultato non contiene IdColonnaSorter, ritorna false.
        /// </summary>
        /// <param name="QualeLista">Quale lista controllare.</param>
        /// <returns>Ritorna True se la lista trovata contiene una colonna per l'ordinamento.</returns>
        public static bool HasSortingLayout(Liste QualeLista)
        {
            ListViewLayout layoutLista = GetLayoutListView(QualeLista);
            return layoutLista != null && layoutLista.IdColonnaSorter.HasValue;
        }

        /// <summary>
        /// Questo metodo viene richiamata tutte le volte che viene caricata la lista. Nel momento in cui la lista venga caricata, si identifica qual è la lista in questione e se il salvataggio del layout è attivo si cercano i valori presenti in LayoutListe. Se è la prima volta che si visualizza, non viene trovato nessun risultato e parte la logica di default. In caso contrario si annullano le impostazioni di default (per quella singola lista) di ognuno degli elementi della colonna  e si applicano quelli salvati in LayoutListe.
        /// </summary>
        /// <param name="QualeListView">Lista da gestire.</param>
        /// <param name="Lista">Listview da gestire. Come default è una ListView (ma può essere anche una ObjectListView, senza dover applicare modifiche)</param>
        /// <param name="IdColonneLv">Dictionary con chiave ColumnHeader e valore short (è l'ID preso da Impostazioni.ElencoColonneLv.First(...)). Mi serve come riferimento.</param>
        public static void SetLayout(Liste QualeListView, ListView Lista, Dictionary<ColumnHeader, short> IdColonneLv)
        {
            if (!SalvataggioLayoutAttivo)
                return;
            // In debug builds a missing map throws so the caller gets fixed; in release the list
            // just keeps its default layout.
            if (IdColonneLv == null)
            {
                if (Utilita.sonoInDebug())
                    throw new Exception("IdColonneLv vuoto! Lista: " + QualeListView.ToString());
                return;
            }

            ListViewLayout Layout = GetLayoutListView(QualeListView);
            if (Layout != null)
            {
                if (Lista is ObjectListView)
                {
                    ObjectListView elenco = Lista as ObjectListView;
                    elenco.PrimarySortOrder = Layout.Ordinamento;
                    // If no column has the saved sorter id, FirstOrDefault gives a default pair
                    // whose Key is null, so PrimarySortColumn is set to null.
                    elenco.PrimarySortColumn = IdColonneLv.Where(Coppia => Coppia.Value == Layout.IdColonnaSorter).FirstOrDefault().Key as OLVColumn;
                    elenco.Sort();
                    bool rigeneraColonne = false;
                    // Goes through AllColumns rather than Columns so hidden OLV columns get their
                    // saved width, order and visibility too.
                    foreach (ColumnHeader Colonna in elenco.AllColumns)
                        if (SetLayoutColumn(Colonna, Layout, IdColonneLv[Colonna]))
                            rigeneraColonne = true;
                    // Visibility changes only take effect after RebuildColumns, and it runs once
                    // even when several columns changed.
                    if (rigeneraColonne)
                        elenco.RebuildColumns();
                }
                else
                    foreach (ColumnHeader Colonna in Lista.Columns)
                        SetLayoutColumn(Colonna, Layout, IdColonneLv[Colonna]);
            }
        }
        /// <summary>
        /// Returns true only when an OLV column's visibility was changed, which tells the caller a
        /// rebuild is needed. A column with no saved settings keeps its defaults.
        /// </summary>
        private static bool SetLayoutColumn(ColumnHeader Colonna, ListViewLayout Layout, short IdColonna)
        {
            bool rigeneraColonne = false;
            ColumnLayout Impostazioni = Layout.LayoutColonne.FirstOrDefault(Elemento => Elemento.IdColonna == IdColonna);
            if (Impostazioni != null)
            {
                Colonna.Width = Impostazioni.Larghezza;
                Colonna.DisplayIndex = Impostazioni.DisplayIndex;
                if (Colonna is OLVColumn && (Colonna as OLVColumn).IsVisible != Impostazioni.Visibile)
                {
                    (Colonna as OLVColumn).IsVisible = Impostazioni.Visibile;
                    rigeneraColonne = true;
                }
            }
            return rigeneraColonne;
        }

        /// <summary>
        /// Questo metodo viene richiamata tutte le volte che viene cambiato il layout della LayoutListView. Nel momento in cui il layout viene modificato, si identifica qual è la lista in questione e se il salvataggio del layout è attivo si cerca la lista e la colonna da modificare in LayoutListe. L'append dei dati verso la lista viene però eseguita SOLO in seguito quando il programma viene chiuso.
        /// </summary>
        /// <param name="QualeListView">Lista da gestire.</param>
        /// <param name="Lista">Listview da gestire. Come default è una ListView (ma può essere anche una ObjectListView, senza dover applicare modifiche)</param>
        /// <param name="IdColonneLv">Dictionary con chiave ColumnHeader e valore short (è l'ID preso da Impostazioni.ElencoColonneLv.First(...)). Mi serve come riferimento.</param>
        public static void SaveLayout(Liste QualeListView, ListView Lista, Dictionary<ColumnHeader, short> IdColonneLv)
        {
            if (!SalvataggioLayoutAttivo)
                return;
            if (IdColonneLv == null)
            {
                if (Utilita.sonoInDebug())
                    throw new Exception("IdColonneLv vuoto! Lista: " + QualeListView.ToString());
                return;
            }

            ListViewLayout layout = GetLayoutListView(QualeListView);
            if (layout == null)
            {
                // First layout for this list in the session: it is marked for saving and queued
                // for INSERT.
                layout = new ListViewLayout(QualeListView, null);
                LayoutListe.Add(layout);
            }
            if (Lista is ObjectListView)
            {
                ObjectListView elenco = Lista as ObjectListView;
                if (layout.Ordinamento != elenco.PrimarySortOrder)
                {
                    layout.Ordinamento = elenco.PrimarySortOrder;
                    layout.ModificheDaSalvare = true;
                }
                // PrimarySortColumn can be null when the list is unsorted, and the dictionary
                // lookup then throws; the catch keeps the old sorter and does not let the column
                // save stop.
                try
                {
                    short IdColonnaSortKey = IdColonneLv[elenco.PrimarySortColumn];
                    if (layout.IdColonnaSorter != IdColonnaSortKey)
                    {
                        layout.IdColonnaSorter = IdColonnaSortKey;
                        layout.ModificheDaSalvare = true;
                    }
                }
                catch (Exception ex)
                {
                    if (Utilita.IsDebugMode())
                        MessageBox.Show("Errore in SaveLayout (PrimarySortColumn): " + ex.Message, "ERRORE PER PROGRAMMATORI", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
            }
            if (Lista is ObjectListView)
            {
                foreach (ColumnHeader Colonna in (Lista as ObjectListView).AllColumns)
                    SaveLayoutColumn(layout, Colonna, IdColonneLv[Colonna]);
            }
            else
                foreach (ColumnHeader Colonna in Lista.Columns)
                    SaveLayoutColumn(layout, Colonna, IdColonneLv[Colonna]);
        }
        /// <summary>
        /// A column not seen before is added already marked for saving, so there is nothing to
        /// compare it with.
        /// </summary>
        private static void SaveLayoutColumn(ListViewLayout Layout, ColumnHeader Colonna, short IdColonna)
        {
            ColumnLayout layoutColonna = Layout.LayoutColonne.FirstOrDefault(Elemento => Elemento.IdColonna == IdColonna);
            if (layoutColonna == null)
            {
                layoutColonna = new ColumnLayout(Colonna, IdColonna);
                Layout.LayoutColonne.Add(layoutColonna);
                return;
            }
            if (layoutColonna.Larghezza != Colonna.Width)
            {
                layoutColonna.Larghezza = Colonna.Width;
                layoutColonna.ModificheDaSalvare = true;
            }
            if (layoutColonna.DisplayIndex != Colonna.DisplayIndex)
            {
                layoutColonna.DisplayIndex = Colonna.DisplayIndex;
                layoutColonna.ModificheDaSalvare = true;
            }
            if (Colonna is OLVColumn && layoutColonna.Visibile != (Colonna as OLVColumn).IsVisible)
            {
                layoutColonna.Visibile = (Colonna as OLVColumn).IsVisible;
                layoutColonna.ModificheDaSalvare = true;
            }
        }

        /// <summary>
        /// Questo metodo viene richiamato quando viene chiuso il programma. In questo metodo vengono eseguite tutte le query sulle tabelle LayoutListView e LayoutListViewColumns specifiche per ogni lista, chiudendo il cerchio! Ovviamente vengono considerate le sole modifiche e se è la prima volta viene eseguito l'insert invece di un update.
        /// </summary>
        public static void SaveLayoutIntoDatabase(string PathDatabases, long CodUtenteLoggato, int WidthMonitor, int HeightMonitor)
        {
            if (!SalvataggioLayoutAttivo)
                return;

            List<string> strSqls = new List<string>();
            List<List<OleDbParameter>> prmsLista = new List<List<OleDbParameter>>();

            List<string> strSqlsCol = new List<string>();
            List<List<OleDbParameter>> prmsListaCol = new List<List<OleDbParameter>>();

            // Scorro le liste
            foreach (ListViewLayout layoutListView in LayoutListe)
            {
                #region SALVATAGGIO DATI LIST VIEW
                //prendo i dati di ogni layout. Questo fa riferimento sia a quelli modificati che a quelli non modificati, devo quindi prendere le sole modifiche.
                if (layoutListView.ModificheDaSalvare)
                {
                    string strSqlLista = "";
                    List<OleDbParameter> prmsLista1;

                    // Se la tabella non contiene i dati di quella lista, devo eseguire l'insert, in caso contrario  l'update.
                    if (layoutListView.IdRigaDb == 0)
                    {
                        // Configurazione is only used as a source for one row, so TOP 1 assumes it
                        // has at least one row. NOT EXISTS stops a second row being made for the
                        // same user, resolution and list.
                        strSqlLista = @"INSERT INTO LayoutListView (CodUtente, WidthMonitor, HeightMonitor, IdListView, IdColonnaSorter, SortOrder) 
                                        SELECT top 1 @CodUtente, @WidthMonitor, @HeightMonitor, @IdListView, @IdColonnaSorter, @SortOrder 
                                        FROM Configurazione 
                                        WHERE ((Exists(
                                                        SELECT ID 
                                                        FROM LayoutListView 
                                                        WHERE CodUtente = @CodUtente 
                                                            AND WidthMonitor = @WidthMonitor
                                                            AND HeightMonitor = @HeightMonitor
                                                            AND IdListView = @IdListView
                                                       ))=False)";
                        // (Col codice sopra viene aggiunto il solo record se non esiste).

                        prmsLista1 = new List<OleDbParameter>
                        {
                            new OleDbParameter("CodUtente", CodUtenteLoggato),
                            new OleDbParameter("WidthMonitor", WidthMonitor),
                            new OleDbParameter("HeightMonitor", HeightMonitor),
                            new OleDbParameter("IdListView", (short)layoutListView.NomeListView),
                            new OleDbParameter("IdColonnaSorter", layoutListView.IdColonnaSorter.HasValue ? layoutListView.IdColonnaSorter.Value : (object)DBNull.Value),
                            new OleDbParameter("SortOrder", (short)layoutListView.Ordinamento),
                        };
                    }
                    else
                    {
                        strSqlLista = @"UPDATE LayoutListView SET IdColonnaSorter = @IdColonnaSorter, SortOrder = @SortOrder WHERE ID = @ID";
                        prmsLista1 = new List<OleDbParameter>
                        {
                            new OleDbParameter("IdColonnaSorter", layoutListView.IdColonnaSorter.HasValue ? layoutListView.IdColonnaSorter.Value : (object)DBNull.Value),
                            new OleDbParameter("SortOrder", (short)layoutListView.Ordinamento),
                            new OleDbParameter("ID", layoutListView.IdRigaDb),
                        };
                    }

                    strSqls.Add(strSqlLista);
                    prmsLista.Add(prmsLista1);

                    // IdRigaDb stays 0 after the insert, so a later save in the same session sends
                    // the guarded INSERT again, which adds nothing.
                    layoutListView.ModificheDaSalvare = false;
                }
                #endregion

                #region SALVATAGGIO DATI COLUMN
                //prendo i dati di ogni layout. Questo fa riferimento sia a quelli modificati che a quelli non modificati, devo quindi prendere le sole modifiche.
                foreach (ColumnLayout layoutColonna in layoutListView.LayoutColonne)
                {
                    if (layoutColonna.ModificheDaSalvare)
                    {
                        string strSqlCol = "";
                        List<OleDbParameter> prmsLista2;
                        // Se la tabella non contiene i dati di quella colonna, devo eseguire l'insert, in caso contrario  l'update.
                        if (layoutColonna.IdRigaDb == 0)
                        {
                            // The subquery is used twice and gets its parameters each time.
                            // Parameters bind by position, so the list below has to follow that
                            // order, and the same query logic appears again on purpose.
                            const string selectIdLayoutListView = " (SELECT ID FROM LayoutListView WHERE CodUtente = @CodUtente AND WidthMonitor = @WidthMonitor AND HeightMonitor = @HeightMonitor AND IdListView = @IdListView) ";
                            strSqlCol = @"INSERT INTO LayoutListViewColumns (IdLayoutListView, IdColonna, Width, Visible, DisplayIndex) SELECT top 1 " + selectIdLayoutListView + @", @IdColonna, @Width, @Visible, @DisplayIndex 
                                        FROM Configurazione 
                                        WHERE ((Exists(
                                                        SELECT ID 
                                                        FROM LayoutListViewColumns 
                                                        WHERE IdLayoutListView = " + selectIdLayoutListView + @"
                                                            AND IdColonna = @IdColonna
                                                       ))=False)";
                            // (Col codice sopra viene aggiunto il solo record se non esiste).
                            prmsLista2 = new List<OleDbParameter>
                            {
                                new OleDbParameter("CodUtente", CodUtenteLoggato),
                                new OleDbParameter("WidthMonitor", WidthMonitor),
                                new OleDbParameter("HeightMonitor", HeightMonitor),
                                new OleDbParameter("IdListView", (short)layoutListView.NomeListView),
                                new OleDbParameter(NomeCampoIdColonna, layoutColonna.IdColonna),
                                new OleDbParameter("Width", layoutColonna.Larghezza),
                                new OleDbParameter("Visible", layoutColonna.Visibile),
                                new OleDbParameter("DisplayIndex", layoutColonna.DisplayIndex),
                            };
                        }
                        else
                        {
                            strSqlCol = @"UPDATE LayoutListViewColumns SET Width = @Width, Visible = @Visible, DisplayIndex = @DisplayIndex WHERE ID = @ID";
                            prmsLista2 = new List<OleDbParameter>
                            {
                                new OleDbParameter("Width", layoutColonna.Larghezza),
                                new OleDbParameter("Visible", layoutColonna.Visibile),
                                new OleDbParameter("DisplayIndex", layoutColonna.DisplayIndex),
                                new OleDbParameter("ID", layoutColonna.IdRigaDb),
                            };
                        }
                        strSqlsCol.Add(strSqlCol);
                        prmsListaCol.Add(prmsLista2);
                        layoutColonna.ModificheDaSalvare = false;
                    }
                }
                #endregion
            }
            // Two batches in this order: list rows first, so that column inserts can find their
            // parent.
            if (strSqls.Count > 0)
                DbUtils.EseguiQueryMultiple(PathDatabases, strSqls, prmsLista, false);
            if (strSqlsCol.Count > 0)
                DbUtils.EseguiQueryMultiple(PathDatabases, strSqlsCol, prmsListaCol, false);
        }
        #endregion
        #endregion
    }
}
