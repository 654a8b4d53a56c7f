/*
 * A list control, derived from ListEnumeration, for choosing an item for a tree element. The items
 * it loads depend on a key built from a role code and the current filter string. The role code
 * comes from a "destinazione" or, failing that, a "procedimento" element under the element's
 * parent. The filter is set from the matter that a Ruolo control returns for the element's value.
 * When the constructor runs, it may reload the list through that filter and, for a few
 * "Introduttivi" documents, preselect a fixed item.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using PCTLib;
using Utilities;

namespace PCTAlbero
{
    public class Oggetto : ListEnumeration
    {
        private string filtro;
        public Oggetto()
        {
            InitializeComponent();
        }

        internal Oggetto(PCTLib.Elemento elemento, TreeNodeCollection nodi, SequenceToplevel parent, GuidaAdAlbero guida)
            : base(elemento, nodi, parent, guida, false)
        {
            InitializeComponent();
            aggiornaValidita();
            // Starts every instance with an empty filter, so the key built in aggiornaContenuto
            // holds only the role code until cambiaFiltro sets a matter.
            filtro = "";
            // For this kind of element the list button is hidden and the filter stays empty;
            // otherwise the filter is derived from the role control and the list is reloaded.
            if (elemento.IsOggettoCassazione == true)
                this._btLista.Visible = false;
            else
                selezionaMateriaEaggiornaFiltro();
            // Preselection happens only when the act type was answered No in this session; each
            // match returns at once, so at most one code is selected.
            if (guida.Dati.TipoAttoSceltoInQuestaSessione == GuidaAdAlbero.TriStateBool.No)
            {
                if (guida.documento.categoria.sNome.EqualsIgnoreCase("Introduttivi") && elemento.DocumentName.EqualsIgnoreCase("RicorsoAmministrazioneSostegno"))
                { SelezionaOggetto("413061"); return; }
                if (guida.documento.categoria.sNome.EqualsIgnoreCase("Introduttivi") && elemento.DocumentName.EqualsIgnoreCase("TrattamentoSanitarioObbligatorio"))
                { SelezionaOggetto("413050"); return; }
                if (guida.documento.categoria.sNome.EqualsIgnoreCase("Introduttivi") && elemento.DocumentName.EqualsIgnoreCase("Successioni"))
                { SelezionaOggetto("420300"); return; }
            }
        }

        /// <summary>
        /// Scans the items in order and selects the first one whose text equals the code, ignoring
        /// case, then calls AggiornaSelezione(true); if nothing matches, the selection stays
        /// cleared.
        /// </summary>
        private void SelezionaOggetto(string oggettoDaSelezionare)
        {
            this._listview.SelectedItems.Clear();
            if (this._listview != null && this._listview.Items.Count > 0)
                for (int index = 0; index < this._listview.Items.Count; ++index)
                {
                    if (this._listview.Items[index].Text.EqualsIgnoreCase(oggettoDaSelezionare))
                    {
                        this._listview.SelectedIndices.Add(index);
                        AggiornaSelezione(true);
                        break;
                    }
                }
        }

        protected internal void aggiornaContenuto(bool forceFiltering = false)
        {
            if (_elemento == null)
                return;
            // -1 means no role element was found; the "destinazione" element is tried before
            // "procedimento".
            int iRuolo = -1;
            PCTLib.Elemento ruolo = _elemento.padre.getElemento("destinazione", false);
            if (ruolo != null)
            {
                iRuolo = Ruolo.getCodiceRuoloOggetto(ruolo.getAttributo("ruolo", false).sValore);
            }
            else
            {
                ruolo = _elemento.padre.getElemento("procedimento", false);
                if (ruolo != null)
                    iRuolo = Ruolo.getCodiceRuoloOggetto(ruolo.getAttributo("ruolo", false).sValore);
            }
            // Both branches build the same key and differ only in the flag passed on; e.g. role
            // code 3 with filtro "abc" gives the key "3abc", and with no role the key is empty.
            if (forceFiltering == true)
            {
                if (iRuolo != -1)
                {
                    caricaListEnumeration(iRuolo + filtro, true);
                }
                else
                {
                    caricaListEnumeration("", true);
                }
            }
            else
            {
                if (iRuolo != -1)
                {
                    caricaListEnumeration(iRuolo + filtro, false);
                }
                else
                {
                    caricaListEnumeration("", false);
                }
            }
        }//aggiornaContenuto

        /// <summary>
        /// Reloads the list with filtering forced, so the current filtro takes effect.
        /// </summary>
        public void applicaFiltro()
        {
            aggiornaContenuto(true);
        }

        private List<string> getOggettiByFilter(string ruoloSelezionato, string materiaSelezionata)
        {
            List<string> listaOggetti = new List<string>();
            List<string> filterFileRowList = new List<string>();
            string rigaDelFiltro = "";
            try
            {
                filterFileRowList = DatabaseConnector.getRigheFiltroAtti("Oggetto");
                foreach (string s in filterFileRowList)
                {
                    rigaDelFiltro = s.ToLower().Replace(" ", "");
                    if (rigaDelFiltro.Length > 2 && rigaDelFiltro.Substring(0, 2) != "//")
                    {
                        string[] filtroDatiAlbero = rigaDelFiltro.Split('|');
                        if (filtroDatiAlbero[0] == "*" || filtroDatiAlbero[0] == guida.documento.categoria.sNome.ToLower().Replace(" ", ""))
                            if (filtroDatiAlbero[1] == guida.documento.radice.sNome.ToLower().Replace(" ", "") && filtroDatiAlbero[2] == ruoloSelezionato.ToLower().Replace(" ", ""))
                                if (filtroDatiAlbero[3] == "*" || filtroDatiAlbero[3] == materiaSelezionata.ToLower().Replace(" ", ""))
                                {
                                    string[] oggettiValidi = filtroDatiAlbero[4].Split(',');
                                    foreach (string eOggetto in oggettiValidi)
                                        listaOggetti.Add(eOggetto);
                                }
                    }
                }
            }
            catch (Exception e)
            {
                MessageBox.Show("Errore durante la lettura del file atti-filter.config. Testo della riga con errori: " + rigaDelFiltro +
                        "  Eccezione generata: " + e.Message);
                //continuiamo il caricamento dell'albero, non la interrompiamo
            }
            return listaOggetti;
        }

        /// <summary>
        /// Needs a value on the element and a role control on the root; without either it returns
        /// and leaves the filter unchanged.
        /// </summary>
        protected internal void selezionaMateriaEaggiornaFiltro()
        {
            try
            {
                if (_elemento.sValore == null)
                    return;
                Controllo controlloRuolo = _parent.getRoot().getControllo("destinazione", false);
                if (controlloRuolo == null)
                {
                    controlloRuolo = _parent.getRoot().getControllo("procedimento", false);
                }
                if (controlloRuolo == null)
                    return;
                // Only the first Ruolo among the role control's attribute controls is used; the
                // filter must be set before applicaFiltro, because aggiornaContenuto reads filtro.
                foreach (Controllo c in controlloRuolo._attributi.Controls)
                {
                    if (c is Ruolo)
                    {
                        string materiaSelezionata = ((Ruolo)c).SelezionaMateria(_elemento.sValore);
                        cambiaFiltro(materiaSelezionata);
                        applicaFiltro();
                        break;
                    }
                }
            }
            catch (Exception e)
            {
                // Outside debug, errors are swallowed and the tree keeps loading; in debug they
                // are logged and rethrown.
                if (Utilita.sonoInDebug())
                {
                    Utilities.GestioneErrori.WriteLogError(VarUtilities.LogType.PCT_Generici, e, false);
                    throw;
                }
            }
        }

        public void cambiaFiltro(string valore)
        {
            filtro = valore;
        }

        /// <summary>
        /// In read-only mode both the toolbar and the list are disabled; otherwise their state is
        /// left as it is.
        /// </summary>
        protected internal override void ImpostaModalitaVisualizzazione()
        {
            if (guida.Dati.ModalitàSolaLettura)
            {
                _toolbar.Enabled = false;
                _listview.Enabled = false;
            }
        }

        private void InitializeComponent()
        {
            this._pnDisabilitabile.SuspendLayout();
            this.SuspendLayout();
            // 
            // Oggetto
            // 
            this.Name = "Oggetto";
            this._pnDisabilitabile.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
