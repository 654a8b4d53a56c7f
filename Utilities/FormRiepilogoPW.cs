/*
 * Shows the history of sync runs as two side-by-side trees, one sync at a time. The constructor
 * first reads the user's saved filter choice, then fills the combo and builds the trees, with the
 * combo and radio handlers detached while they are set up so the tree is built only once. Each
 * tree build lists a sync's queries, then each query's case files, then that file's practice,
 * court, party, event, document, deadline and error details. The built nodes are split between the
 * left and right trees. Right-clicking a node picks a context menu from the type of object stored
 * in its DataKey, and closing the form saves the filter choice for the logged-in user.
 */
using DevComponents.AdvTree;
using DevComponents.DotNetBar;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Utilities.StoricoPw;
using static Utilities.VarUtilities;
using PartePratica = Utilities.StoricoPw.PartePratica;

namespace Utilities
{
    public partial class FormRiepilogoPW : Form
    {
        /// <summary>
        /// Starts as Nessuna with parameter 0; only the open-practice menu item changes it, setting
        /// ApriPratica and the practice code just before closing. It is public so code outside the
        /// form can read it.
        /// </summary>
        public FormNextAction DaFareAllaChisura;

        /// <summary>
        /// Computed once and reused as the icon of every "Documenti inseriti" parent node.
        /// </summary>
        private readonly Image IconaPDFsmall = Utilita.GetIconaSmallByExtension(".pdf");
        /// <summary>
        /// Holds the ids of syncs whose change lists have already been loaded. Switching back to a
        /// sync or changing the filter reuses the loaded data instead of calling
        /// CaricaListaModifiche again.
        /// </summary>
        private readonly SortedSet<long> IdSincronizzazioniGiàCaricate = new SortedSet<long>();

        /// <summary>
        /// Refreshed on every tree build; when true, CreaNodoErrori adds exception message, inner
        /// message and stack trace under each error.
        /// </summary>
        private bool FilePerDebugModePresente;

        public FormRiepilogoPW()
        {
            this.InitializeComponent();

            //BUGFIX DEVCOMPONENTS 15.10.33
            Utilita.DevComponentsStyle_BugFIX(this);

            // The designer enables dropping on both trees; it is turned off here at run time.
            AlberoSx.AllowDrop = AlberoDx.AllowDrop = false;
            // Legend swatches and labels take the shared Commons colours, replacing the plain
            // colours set in the designer.
            PnlColorInsert.BackColor = Commons.COLORE_VERDE;
            LblColorInsert.ForeColor = Commons.COLORE_VERDE;
            PnlColorUpdate.BackColor = Commons.COLORE_BLU;
            LblColorUpdate.ForeColor = Commons.COLORE_BLU;
            PnlColorDelete.BackColor = Commons.COLORE_ROSSO;
            LblColorDelete.ForeColor = Commons.COLORE_ROSSO;
            PnlColorNothing.BackColor = Commons.COLORE_NERO;
            LblColorNothing.ForeColor = Commons.COLORE_NERO;

            // Runs before the combo is filled and the tree is built, so the first tree already
            // uses the saved filter.
            this.LeggiImpostazioniFormDalDB();

            this.DaFareAllaChisura = new FormNextAction { AzioneDaFare = ActionToDo.Nessuna, Parametro = 0L };

            // Passing true selects the newest sync while the selection handler is detached, so the
            // tree below is built exactly once, explicitly.
            this.CaricaComboSincronizzazioni(true);

            this.AlberoDx.DeepSort = true;
            this.AlberoSx.DeepSort = true;
            this.GeneraAlberoSincronizzazione();
        }

        /// <summary>
        /// PrimoAvvio true selects the newest sync. With false, used after a sync has been removed,
        /// this method sets no selection itself.
        /// </summary>
        private void CaricaComboSincronizzazioni(bool PrimoAvvio)
        {
            // Detached so that loading the items and setting the selection do not trigger a tree
            // rebuild; it is reattached at the end.
            ComboSincronizzazioni.SelectedIndexChanged -= this.ComboSincronizzazioni_SelectedIndexChanged;
            List<Sincronizzazione> SincronizzazioniDB = Sincronizzazione.GetSincronizzazioni().OrderByDescending(Sincro => Sincro.DataInizio).ThenByDescending(Sincro => Sincro.IdSincronizzazione).ToList();
            Utilita.CaricaCombo(ComboSincronizzazioni, SincronizzazioniDB, "IdSincronizzazione", "DataInizio", true, true);
            // The drop-down shows two columns per sync: start date and the user who ran it.
            this.ComboSincronizzazioni.DropDownColumns = "DataInizio,CognomeNomeUtente";
            this.ComboSincronizzazioni.DropDownColumnsHeaders = "Data e ora di inizio" + Environment.NewLine + "Effettuata da";
            if (PrimoAvvio && this.ComboSincronizzazioni.Items.Count > 0)
            {
                // The list is sorted by descending start date, then id (start dates are kept to
                // the second), so the first item is the most recent sync.
                this.ComboSincronizzazioni.SelectedItem = SincronizzazioniDB.First();
            }
            this.ComboSincronizzazioni.SelectedIndexChanged += this.ComboSincronizzazioni_SelectedIndexChanged;
        }

        /// <summary>
        /// Rebuilds both trees for the sync selected in the combo, applying the current radio
        /// filter; all views of the data go through here.
        /// </summary>
        private void GeneraAlberoSincronizzazione()
        {
            // The trees are cleared and repainted first, so the old sync never stays visible while
            // the new one loads or when nothing is selected.
            this.AlberoSx.Nodes.Clear();
            this.AlberoDx.Nodes.Clear();
            this.Refresh();
            // With an empty combo the trees stay empty and the cursor is left unchanged.
            if (ComboSincronizzazioni.SelectedItem == null)
            {
                return;
            }
            this.Cursor = Cursors.WaitCursor;

            Sincronizzazione SincronizzazioneSelezionata = ComboSincronizzazioni.SelectedItem as Sincronizzazione;
            // True when this sync's id is not yet in the set, so change lists are loaded only on
            // the first view of each sync.
            bool DettagliGiàCaricati = !this.IdSincronizzazioniGiàCaricate.Contains(SincronizzazioneSelezionata.IdSincronizzazione);

            this.FilePerDebugModePresente = Utilita.IsDebugMode();
            List<Interrogazione> InterrogazioniDaVisualizzare = new List<Interrogazione>();
            // CaricaListaModifiche needs a ref flag; its value is not used here.
            bool dummy = false;
            foreach (Interrogazione UnaPolisQuery in SincronizzazioneSelezionata.Interrogazioni)
            {
                if (DettagliGiàCaricati)
                {
                    UnaPolisQuery.CaricaListaModifiche(ref dummy);
                }
                // Show-all keeps every query; the other filter drops queries whose IsVuota returns
                // true.
                if (this.RbMostraTutto.Checked || !UnaPolisQuery.IsVuota())
                {
                    InterrogazioniDaVisualizzare.Add(UnaPolisQuery);
                }
            }
            // The id is recorded only after every query of the sync has loaded its changes.
            if (DettagliGiàCaricati)
            {
                this.IdSincronizzazioniGiàCaricate.Add(SincronizzazioneSelezionata.IdSincronizzazione);
            }

            // If EliminaSeVuota returns true, the trees stay empty and the combo is reloaded
            // without the removed sync.
            if ((this.ComboSincronizzazioni.SelectedItem as Sincronizzazione).EliminaSeVuota(false))
            {
                MessageBox.Show("La sincronizzazione selezionata nel menù a tendina in alto è stata rimossa dall'elenco in quanto non aveva apportato nessuna modifica.\nProbabilmente era stata interrotta in modo imprevisto in seguito a un errore.", "Sincronizzazione eliminata", MessageBoxButtons.OK, MessageBoxIcon.Information);
                this.CaricaComboSincronizzazioni(false);
            }
            else
            {
                List<Node> TuttiNodi = new List<Node>(InterrogazioniDaVisualizzare.Count);
                foreach (Interrogazione UnaQueryModificata in InterrogazioniDaVisualizzare)
                {
                    Node UnNodo = this.GeneraNodo(UnaQueryModificata);
                    if (UnNodo != null)
                    {
                        TuttiNodi.Add(UnNodo);
                    }
                }
                // Example: 5 nodes give Metà 3, so indexes 0 to 2 go left and 3 to 4 go right; 1
                // node goes left and the right tree stays empty.
                int Metà = this.CalcolaMetà(TuttiNodi.Count);
                for (int i = 0; i < TuttiNodi.Count; i++)
                {
                    if (i < Metà)
                    {
                        this.AlberoSx.Nodes.Add(TuttiNodi[i]);
                    }
                    else
                    {
                        this.AlberoDx.Nodes.Add(TuttiNodi[i]);
                    }
                }
            }

            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Builds one query node: an error group first, then one child per case file sorted by
        /// operation. The title count is taken before filtering, so it counts every file found,
        /// shown or not.
        /// </summary>
        private Node GeneraNodo(Interrogazione PolisQuery)
        {
            string Titolo = "<b>" + Utilita.AbbreviaForo(PolisQuery.Ufficio.Nome) + " - " + PolisQuery.Registro.CodiceImport + " - " + PolisQuery.Ruolo + "</b>"
                + " - [" + PolisQuery.FascicoliInteressati.Count + " fascicoli trovati]";
            Node NodoPolisQuery = TreeAdv.CreaNodo(Titolo, Properties.Resources.Folder_32, Color.DarkViolet);
            NodoPolisQuery.DataKey = PolisQuery;

            //AGGIUNTA NODO ERRORI INTERROGAZIONE
            Node NodoErrori = this.CreaNodoErrori(PolisQuery.Errori);
            if (NodoErrori != null)
            {
                NodoPolisQuery.Nodes.Add(NodoErrori);
            }

            foreach (ModificheFascicolo Fascicolo in PolisQuery.FascicoliInteressati.OrderBy(Mod => Mod.OperazioneEffettuata))
            {
                Node NodoFascicolo = this.GeneraNodo(Fascicolo);
                if (NodoFascicolo != null)
                {
                    NodoPolisQuery.Nodes.Add(NodoFascicolo);
                }
            }
            NodoPolisQuery.Expanded = true;
            // Under the modifications-only filter, a query with no child node (no errors and no
            // kept file) is dropped. With show-all it is always returned, even when empty.
            return NodoPolisQuery.Nodes.Count != 0 || !this.RbMostraSoloModifiche.Checked ? NodoPolisQuery : null;
        }

        /// <summary>
        /// When ContieneModifiche is false, the "no operation" text is returned whatever the
        /// operation is. Enum values not listed fall to the error text.
        /// </summary>
        private string GetOperazioneEffettuata(Commons.OperazioneFascicolo Operazione, bool ContieneModifiche)
        {
            if (!ContieneModifiche)
            {
                return "[Nessuna operazione effettuata]";
            }

            switch (Operazione)
            {
                case Commons.OperazioneFascicolo.Insert:
                    return "[Inserita]";
                case Commons.OperazioneFascicolo.Update:
                    return "[Aggiornata]";
                case Commons.OperazioneFascicolo.UpdateParzialePerchèDefinita:
                    return "[Aggiornata parzialmente perchè definita]";
                case Commons.OperazioneFascicolo.SaltataPerchèNuova:
                    return "[Nuova - NON IMPORTATA]";
                default:
                    return "ERRORE GetOperazioneEffettuata - Caso non previsto";
            }
        }

        /// <summary>
        /// The node colour depends on both the operation and the ContieneModifiche flag. Detail
        /// children are built only when the file has changes, and each helper returns null when it
        /// has nothing to show.
        /// </summary>
        private Node GeneraNodo(ModificheFascicolo Fascicolo)
        {
            string OperazioneEffettuata = this.GetOperazioneEffettuata(Fascicolo.OperazioneEffettuata, Fascicolo.ContieneModifiche);
            string Titolo = "<b>" + Fascicolo.GetNumeroAnnoSubAccorpato() + "   -   " + Fascicolo.RiferimentoInterno + "</b>"
                + "   -    " + OperazioneEffettuata;
            Node NodoFascicolo = TreeAdv.CreaNodo(Titolo, Properties.Resources.Folder_32, Commons.GetColore(Fascicolo.OperazioneEffettuata, Fascicolo.ContieneModifiche));
            NodoFascicolo.DataKey = Fascicolo;
            if (Fascicolo.ContieneModifiche)
            {
                //AGGIUNTA NODO PRATICA
                Node NodoPratica = this.CreaNodoPratica(Fascicolo);
                if (NodoPratica != null)
                {
                    NodoFascicolo.Nodes.Add(NodoPratica);
                }

                //AGGIUNTA NODO FORO
                Node NodoForo = this.CreaNodoForo(Fascicolo.ForoPrima, Fascicolo.ForoDopo);
                if (NodoForo != null)
                {
                    NodoFascicolo.Nodes.Add(NodoForo);
                }

                //AGGIUNTA NODO PARTI
                Node NodoParti = this.CreaNodoParti(Fascicolo.ModificheParti);
                if (NodoParti != null)
                {
                    NodoFascicolo.Nodes.Add(NodoParti);
                }

                //AGGIUNTA NODO EVENTI INSERITI
                Node NodoEventi = this.CreaNodoEventi(Fascicolo.EventiInseriti);
                if (NodoEventi != null)
                {
                    NodoFascicolo.Nodes.Add(NodoEventi);
                }

                //AGGIUNTA NODO DOCUMENTI INSERITI
                Node NodoDocumenti = this.CreaNodoDocumenti(Fascicolo.DocumentiInseriti);
                if (NodoDocumenti != null)
                {
                    NodoFascicolo.Nodes.Add(NodoDocumenti);
                }

                //AGGIUNTA NODO SCADENZE INSERITE
                Node NodoScadenze = this.CreaNodoScadenze(Fascicolo.Scadenze);
                if (NodoScadenze != null)
                {
                    NodoFascicolo.Nodes.Add(NodoScadenze);
                }
            }

            // With the modifications-only filter, a file without children is dropped. This covers
            // a file with no changes, and also one whose detail helpers all returned null.
            return this.RbMostraTutto.Checked || NodoFascicolo.Nodes.Count > 0 ? NodoFascicolo : null;
        }

        /// <summary>
        /// Returns null when the before/after practice comparison yields no text differences. The
        /// node stores the whole ModificheFascicolo, so right-clicking it opens the practice menu
        /// too.
        /// </summary>
        private Node CreaNodoPratica(ModificheFascicolo Fascicolo)
        {
            List<string> ListaDiffs = Pratica.GetCambiamentiTestuali(Fascicolo.PraticaPrima, Fascicolo.PraticaDopo);
            if (ListaDiffs.Count == 0)
            {
                return null;
            }
            Node NodoPratica = TreeAdv.CreaNodo("<b>Dettaglio fascicolo</b>", Properties.Resources.Folder_Lens_Search_16, Commons.GetColore(Fascicolo.PraticaDopo.OperazioneEffettuata));
            NodoPratica.DataKey = Fascicolo;
            NodoPratica.Nodes.AddRange(TreeAdv.CreaNodi(ListaDiffs));
            return NodoPratica;
        }

        private Node CreaNodoForo(ForoPratica Prima, ForoPratica Dopo)
        {
            List<string> ListaDiffs = ForoPratica.GetCambiamentiTestuali(Prima, Dopo);
            if (ListaDiffs.Count == 0)
            {
                return null;
            }
            // Coloured by the "after" court's operation; the DataKey is a ForoPratica, which the
            // right-click handler ignores.
            Node NodoForo = TreeAdv.CreaNodo("<b>Foro</b>", Properties.Resources.Tribunale_Government_16, Commons.GetColore(Dopo.OperazioneEffettuata));
            NodoForo.DataKey = Dopo;
            NodoForo.Nodes.AddRange(TreeAdv.CreaNodi(ListaDiffs));
            return NodoForo;
        }

        /// <summary>
        /// The parent takes the common colour of its parties, or the UpdateError colour when the
        /// colours differ.
        /// </summary>
        private Node CreaNodoParti(List<PartePratica> Parti)
        {
            if (Parti.Count == 0)
            {
                return null;
            }
            Node NodoPadreParti = TreeAdv.CreaNodo("<b>Parti</b>", Properties.Resources.Utente_Avvocato_16);
            bool TutteLeOperazioniUguali = true;
            // The reference colour comes from the first party in list order while the loop walks
            // sorted order; only equality is tested, so the order does not affect the result.
            Color PrimoColore = Commons.GetColore(Parti[0].OperazioneEffettuata);
            foreach (PartePratica UnaParte in Parti.OrderBy(Prt => Prt.OperazioneEffettuata))
            {
                Color ColoreParte = Commons.GetColore(UnaParte.OperazioneEffettuata);
                if (ColoreParte != PrimoColore)
                {
                    TutteLeOperazioniUguali = false;
                }
                Node NodoParte = TreeAdv.CreaNodo("<b>" + UnaParte.GetCognomeNomeTipoParte() + "</b>", UnaParte.GetIcona(), ColoreParte);
                NodoParte.DataKey = UnaParte;
                NodoParte.Nodes.AddRange(TreeAdv.CreaNodi(UnaParte.GetRiassunto()));
                NodoPadreParti.Nodes.Add(NodoParte);
            }
            // Example: two inserted parties leave the parent in the insert colour, while one
            // inserted and one deleted party give it the UpdateError colour.
            TreeAdv.SetColoreTesto(NodoPadreParti, TutteLeOperazioniUguali ? PrimoColore : Commons.GetColore(Commons.OperazioneParti.UpdateError));
            return NodoPadreParti;
        }

        /// <summary>
        /// Lists the inserted events newest first under a parent in the insert colour; each node's
        /// tooltip carries the full event description.
        /// </summary>
        private Node CreaNodoEventi(List<EventoPratica> Eventi)
        {
            if (Eventi.Count == 0)
            {
                return null;
            }
            Node NodoPadreEventi = TreeAdv.CreaNodo("<b>Eventi inseriti</b>", Properties.Resources.Calendar_16, Commons.GetColore(Commons.Operazione.Insert));
            foreach (EventoPratica Evento in Eventi.OrderByDescending(Ev => Ev.Data)) // OrderByDescending, voglio mettere sopra gli eventi più recenti
            {
                Node NodoEvento = TreeAdv.CreaNodo(Evento.GetRiassunto(), false, Properties.Resources.Calendar_16, 0);
                NodoEvento.DataKey = Evento;
                NodoEvento.TooltipSet(Evento.Descrizione);
                NodoPadreEventi.Nodes.Add(NodoEvento);
            }
            return NodoPadreEventi;
        }

        /// <summary>
        /// Lists the inserted documents in two sortable columns, date and file name. The date
        /// column gets a date sorter, so it sorts by date rather than by text.
        /// </summary>
        private Node CreaNodoDocumenti(List<Documento> Documenti)
        {
            if (Documenti.Count == 0)
            {
                return null;
            }
            Node NodoPadreDocumenti = TreeAdv.CreaNodo("<b>Documenti inseriti</b>", this.IconaPDFsmall, Commons.GetColore(Commons.Operazione.Insert));
            DevComponents.AdvTree.ColumnHeader Colonna = TreeAdv.CreaColonna("Data", true);
            TreeAdv.AgganciaOrdinatoreData(Colonna);
            NodoPadreDocumenti.NodesColumns.Add(Colonna);
            NodoPadreDocumenti.NodesColumns.Add(TreeAdv.CreaColonna("Nome file", true));
            // Ties on date are broken by Polisweb id, then entries not flagged Documento before
            // those flagged Documento (false sorts before true), then originals first.
            IOrderedEnumerable<Documento> ListaDocumenti = Documenti.OrderByDescending(Doc => Doc.Data)            // OrderByDescending, voglio mettere sopra i documenti più recenti
                                                                    .ThenBy(Doc => Doc.IdDocumentoPolisweb)
                                                                    .ThenBy(Doc => Doc.FlagPolisweb == Documento.Tipologia.Documento)    // Prima i fascicoli e poi i documenti
                                                                    .ThenBy(Doc => !Doc.OriginalePW);    // Prima gli originali e poi i non originali;
            foreach (Documento unDocumento in ListaDocumenti)
            {
                Image IconaFile = Utilita.GetIconaSmallByExtension(Path.GetExtension(unDocumento.NomeFile));
                // Albero_MouseUp copies the image from a document node's Cells[1] into the menu
                // item, so these nodes need an image in their second cell.
                Node NodoDocumento = TreeAdv.CreaNodo(unDocumento.GetRiassunto(), true, IconaFile, 1);
                NodoDocumento.DataKey = unDocumento;
                NodoDocumento.TooltipSet(unDocumento.NomeFile);
                NodoPadreDocumenti.Nodes.Add(NodoDocumento);
            }
            return NodoPadreDocumenti;
        }

        private Node CreaNodoScadenze(List<ScadenzaPratica> Scadenze)
        {
            if (Scadenze.Count == 0)
            {
                return null;
            }
            Node NodoPadreScadenze = TreeAdv.CreaNodo("<b>Scadenze inserite</b>", Properties.Resources.Alarm_Clock_16, Commons.GetColore(Commons.Operazione.Insert));
            // Sorted on the full date and time, though the text below shows the date only.
            foreach (ScadenzaPratica Scadenza in Scadenze.OrderByDescending(Sc => Sc.DataOraScadenza)) // OrderByDescending, voglio mettere sopra le scadenze più recenti
            {
                string StrScadenza = "<b>Data: </b>" + Scadenza.DataOraScadenza.ToString("dd/MM/yyyy") + "   <b>Descrizione: </b>" + Scadenza.DescrizioneScadenza;
                Node NodoScadenza = TreeAdv.CreaNodo(StrScadenza, Properties.Resources.Alarm_Clock_16);
                NodoScadenza.DataKey = Scadenza;
                NodoScadenza.TooltipSet(Scadenza.DescrizioneScadenza);
                NodoPadreScadenze.Nodes.Add(NodoScadenza);
            }
            return NodoPadreScadenze;
        }

        /// <summary>
        /// Groups errors under a header for each service, in list order. A new header starts
        /// whenever the service differs from the previous error's service.
        /// </summary>
        private Node CreaNodoErrori(List<Errore> Errori)
        {
            if (Errori.Count == 0)
            {
                return null;
            }
            Node NodoPadreErrori = TreeAdv.CreaNodo("<b>Errori</b>", Properties.Resources.Error_Warning_16, Commons.COLORE_ROSSO);
            Node ServizioPrecedente = null;
            foreach (Errore UnErrore in Errori)
            {
                // The grouping follows consecutive runs: errors for services A, B, A produce three
                // headers, not two.
                if (ServizioPrecedente == null || (ServizioPrecedente.DataKey as Errore).ServizioInteressato != UnErrore.ServizioInteressato)
                {
                    ServizioPrecedente = TreeAdv.CreaNodo("<b>" + Errore.GetStringaServizioCorrente(UnErrore.ServizioInteressato, false) + "</b>", Properties.Resources.Error_Warning_16, Commons.COLORE_ROSSO);
                    // The header keeps the first error of its run as DataKey; this is what the
                    // next error's service is compared against.
                    ServizioPrecedente.DataKey = UnErrore;
                    NodoPadreErrori.Nodes.Add(ServizioPrecedente);
                }
                Node NodoErrore = null;
                string StrUnErrore = "<b>Data: </b>" + UnErrore.DataOra.ToString("dd/MM/yyyy HH:mm:ss") + "<b>  Testo errore: </b>" + UnErrore.TestoErrore;
                // Errors tied to a case file get a second line with the file's number and internal
                // reference.
                if (UnErrore.DatiFascicolo == null)
                {
                    NodoErrore = TreeAdv.CreaNodo(StrUnErrore, Properties.Resources.Error_Warning_16);
                }
                else
                {
                    List<string> Strs = new List<string>
                    {
                        StrUnErrore,
                        "<b>Fascicolo: </b>" + UnErrore.DatiFascicolo.GetNumeroAnnoSubAccorpato() + "   -   <b>Riferimento interno: </b>" + UnErrore.DatiFascicolo.RiferimentoInterno
                    };
                    NodoErrore = TreeAdv.CreaNodo(Strs, false, Properties.Resources.Error_Warning_16, 0);
                }
                if (this.FilePerDebugModePresente)
                {
                    if (!string.IsNullOrWhiteSpace(UnErrore.ExceptionMessage))
                    {
                        NodoErrore.Nodes.Add(TreeAdv.CreaNodo("<b>Dettaglio errore: </b>" + UnErrore.ExceptionMessage));
                    }

                    if (!string.IsNullOrWhiteSpace(UnErrore.ExceptionInnerMessage))
                    {
                        NodoErrore.Nodes.Add(TreeAdv.CreaNodo("<b>Dettaglio errore interno: </b>" + UnErrore.ExceptionInnerMessage));
                    }

                    if (!string.IsNullOrWhiteSpace(UnErrore.ExceptionStackTrace))
                    {
                        Node NodoStackTrace = TreeAdv.CreaNodo("<b>Stack trace</b>");
                        // The stack trace is split on CRLF, and each line becomes its own child
                        // node.
                        NodoStackTrace.Nodes.AddRange(TreeAdv.CreaNodi(Regex.Split(UnErrore.ExceptionStackTrace, @"\r\n")));
                        NodoErrore.Nodes.Add(NodoStackTrace);
                    }
                }
                ServizioPrecedente.Nodes.Add(NodoErrore);
            }
            return NodoPadreErrori;
        }

        private void ComboSincronizzazioni_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.GeneraAlberoSincronizzazione();
        }

        /// <summary>
        /// Rounds half up: 7 gives 3.5, which becomes 4 on the left; 6 gives 3.
        /// </summary>
        private int CalcolaMetà(int Totale)
        {
            return Convert.ToInt32(Math.Ceiling(Totale / 2D));
        }

        /// <summary>
        /// Handles right-clicks on both trees. The node is looked up in the tree that raised the
        /// event, using that tree's coordinates, and the menu is placed at the cursor converted to
        /// form coordinates.
        /// </summary>
        private void Albero_MouseUp(object sender, MouseEventArgs e) // Pulsante destro del mouse
        {
            if (e.Button == MouseButtons.Right)
            {
                Node QualeItemSiTrova = sender == this.AlberoDx ? this.AlberoDx.GetNodeAt(new Point(e.X, e.Y)) : this.AlberoSx.GetNodeAt(new Point(e.X, e.Y));
                // Clicks on empty space or on nodes without data do nothing, and so do nodes
                // holding other object types, such as queries, parties, events or errors.
                if (QualeItemSiTrova == null || QualeItemSiTrova.DataKey == null)
                {
                    return;
                }
                if (QualeItemSiTrova.DataKey is ModificheFascicolo)
                {
                    // The menu's Tag carries the clicked object; the click handlers read it back
                    // through GetCurrentParent.
                    this.CmsPratica.Tag = QualeItemSiTrova.DataKey;
                    this.CmsPratica.Show(this, this.PointToClient(Cursor.Position));
                    return;
                }
                if (QualeItemSiTrova.DataKey is Documento)
                {
                    this.TsmDocumentoApri.Image = QualeItemSiTrova.Cells[1].Images.Image;
                    this.CmsDocumento.Tag = QualeItemSiTrova.DataKey;
                    this.CmsDocumento.Show(this, this.PointToClient(Cursor.Position));
                }
            }
        }

        private void TsmApriPratica_Click(object sender, EventArgs e)
        {
            // Reads the file back from the Tag of the menu shown by Albero_MouseUp.
            long CodPraticaDaAprire = ((((sender as ToolStripMenuItem).GetCurrentParent() as ContextMenuStrip).Tag as ModificheFascicolo).CodPratica);
            // The practice is checked in the database first, because it may have been deleted
            // since the sync.
            if (!DbUtils.EsistePratica(CodPraticaDaAprire))
            {
                MessageBox.Show("La pratica selezionata non esiste più, è stata cancellata manualmente.", "Pratica inesistente", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            if (MessageBox.Show("Procedere con l'apertura della pratica selezionata?\nLo storico verrà chiuso.", "Conferma richiesta", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK)
            {
                this.DaFareAllaChisura.AzioneDaFare = ActionToDo.ApriPratica;
                this.DaFareAllaChisura.Parametro = CodPraticaDaAprire;
                // Close also runs FormRiepilogoPW_FormClosing, so the filter choice is saved on
                // this path too.
                this.Close();
            }
        }

        private void TsmDocumentoApri_Click(object sender, EventArgs e)
        {
            // Both document actions resolve the path from the menu Tag and check that the file
            // still exists before acting.
            string PathCompleto = this.GetFullPathDocumento(sender as ToolStripMenuItem);

            if (!File.Exists(PathCompleto))
            {
                MessageBox.Show("Il documento selezionato non esiste più, è stato cancellato manualmente.", "Documento inesistente", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            Utilita.ApriFile(new FileInfo(PathCompleto), true, true, LogType.Generico, false);
        }

        private void TsmDocumentoMostraCartella_Click(object sender, EventArgs e)
        {
            string PathCompleto = this.GetFullPathDocumento(sender as ToolStripMenuItem);

            if (!File.Exists(PathCompleto))
            {
                MessageBox.Show("Il documento selezionato non esiste più, è stato cancellato manualmente.", "Documento inesistente", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            Utilita.OpenFolderAndSelectFile(PathCompleto);
        }

        /// <summary>
        /// Example: CodPratica 123 and NomeFile "atto.pdf" give strPathDocuments\123\atto.pdf.
        /// </summary>
        private string GetFullPathDocumento(ToolStripMenuItem TsmDocumentoCliccato)
        {
            Documento DocCliccato = ((TsmDocumentoCliccato.GetCurrentParent() as ContextMenuStrip).Tag as Documento);
            return Path.Combine(VariabiliGlobali.strPathDocuments, DocCliccato.CodPratica.ToString(), DocCliccato.NomeFile);
        }

        private void BtnChiudi_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// The choice is stored per logged-in user as the enum's number in text. An empty or
        /// missing value keeps the designer default, MostraTutto checked. Any number other than 1
        /// selects modifications only, and a non-numeric value makes Convert.ToInt16 throw.
        /// </summary>
        private void LeggiImpostazioniFormDalDB()
        {
            string Settings = SettingsDB.GetParamConfig(ParametriDB.FormRiepilogoPW_RbMostraTutto, VariabiliGlobali.CodUtenteLoggato);
            if (!string.IsNullOrEmpty(Settings))
            {
                ImpostazioniVisibilità Imp = (ImpostazioniVisibilità)Convert.ToInt16(Settings);
                // Handlers are detached so that setting Checked here does not rebuild the tree
                // before the combo is loaded.
                this.RbMostraTutto.CheckedChanged -= this.RbMostraTutto_CheckedChanged;
                this.RbMostraSoloModifiche.CheckedChanged -= this.RbMostraTutto_CheckedChanged;
                this.RbMostraTutto.Checked = Imp == ImpostazioniVisibilità.MostraTutto;
                this.RbMostraSoloModifiche.Checked = !this.RbMostraTutto.Checked;
                this.RbMostraTutto.CheckedChanged += this.RbMostraTutto_CheckedChanged;
                this.RbMostraSoloModifiche.CheckedChanged += this.RbMostraTutto_CheckedChanged;
            }
        }

        /// <summary>
        /// Saves the current filter on every close, whichever way the form is closed.
        /// </summary>
        private void FormRiepilogoPW_FormClosing(object sender, FormClosingEventArgs e)
        {
            ImpostazioniVisibilità ImpostazioniDaSalvare = this.RbMostraTutto.Checked ? ImpostazioniVisibilità.MostraTutto : ImpostazioniVisibilità.MostraSoloModificheAndInserimenti;
            SettingsDB.SetParamConfig(ParametriDB.FormRiepilogoPW_RbMostraTutto, ((short)ImpostazioniDaSalvare).ToString(), VariabiliGlobali.CodUtenteLoggato);
        }

        /// <summary>
        /// Both radios share this handler, and a switch raises it once for each. Only the radio
        /// becoming checked passes the first test, so each switch leads to at most one rebuild.
        /// </summary>
        private void RbMostraTutto_CheckedChanged(object sender, EventArgs e)
        {
            if ((sender as RadioButton).Checked && this.ComboSincronizzazioni.SelectedIndex >= 0)
            {
                bool ServeRipristinareElencoPratiche = false;
                Sincronizzazione Sinc = this.ComboSincronizzazioni.SelectedItem as Sincronizzazione;
                // Ho la sincr selezionata
                // Verifico se ce ne sono di vuote tra le sincr, se ce ne sono e sto selezionando mostra tutto -> devo ricaricare la lista delle pratiche per quella sincronizzazione
                if (Sinc.Interrogazioni.Any(Int => Int.IsVuota()))
                {
                    ServeRipristinareElencoPratiche = true;
                }
                if (!ServeRipristinareElencoPratiche)
                {
                    // Verifico se ci sono sincr senza modifiche tra le pratiche, se ce ne sono e sto selezionando mostra solo modifiche -> devo ricaricare la lista delle pratiche per quella sincronizzazione
                    if (Sinc.Interrogazioni.Any(Int => Int.FascicoliInteressati.Any(Prat => !Prat.ContieneModifiche)))
                    {
                        ServeRipristinareElencoPratiche = true;
                    }
                }
                // If the sync has no empty query and no unchanged file, both filters give the same
                // tree, so the rebuild is skipped.
                if (ServeRipristinareElencoPratiche)
                {
                    this.GeneraAlberoSincronizzazione();
                }
            }
        }

        /// <summary>
        /// Stored in the settings table as "1" or "2".
        /// </summary>
        private enum ImpostazioniVisibilità : short
        {
            MostraTutto = 1,
            MostraSoloModificheAndInserimenti = 2
        }
    }
}
