using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using PCTLib;
using System.Drawing;
using DevComponents.DotNetBar;


namespace PCTAlbero
{
    /// <summary>
    /// Questa classe costituisce il tipo di controllo utilizzato per 
    /// selezionare la materia del procedimento.
    /// </summary>
    public class Ruolo : ComboEnumeration
    {
        private System.Windows.Forms.Label LblMateria;
        public System.Windows.Forms.ComboBox _cmbMateria;

        public string[] materia;

        /// <summary>
        /// Costruttore per la Designer window
        /// </summary>
        public Ruolo()
        {
            InitializeComponent();
        }


        /// <summary>
        /// Costruttore del controllo
        /// </summary>
        /// <param name="elemento">Elemento da associare al controllo</param>
        /// <param name="nodi">Collezione di nodi del treeView appartenente alla finestra alberoAtto</param>
        /// <param name="nPos">Posizione del controllo nella collezione di controlli</param>
        /// <param name="parent">Sequenza padre</param>
        /// <param name="albero">Finestra alberoAtto</param>
        internal Ruolo(Elemento elemento, TreeNodeCollection nodi, int nPos, SequenceToplevel parent, GuidaAdAlbero albero)
            : base(elemento, nodi, nPos, parent, albero)
        {
            InitializeComponent();

            // Outside "Introduttivi" the subject combo is hidden and the control shrinks by the
            // combo's height. The subject combo is still filled and indexed by AggiornaMateria.
            if (albero.documento.categoria.sNome != "Introduttivi")
            {
                //7899 - Rimozione della combo della materia
                _cmbMateria.Enabled = false;
                _cmbMateria.Visible = false;
                base.Height -= _cmbMateria.Height; // ridimensiona il control   
                LblMateria.Text = "";
            }

            // Only the first matching branch applies. The concorsuale and notarial-report cases
            // select a fixed register and lock the combo, while the three "Nuovo" cases set
            // register and subject but leave the combo editable.
            if(albero.documento.categoria.IsConcorsuale())
            {
                SelezionaRuolo("Volontaria Giurisdizione");
                BloccaRuolo(false);
            }
            else if (String.Equals(albero.documento.categoria.sNome, "Parte-siecic-esecuzioni", StringComparison.OrdinalIgnoreCase) && elemento.DocumentName == "DepositoRelazioneNotarile")
            {
                SelezionaRuolo("Espropriazioni Immobiliari");
                BloccaRuolo(false);
            }
            //7780 - Imposta il ruolo e la materia corretti per l'atto di Ricorso / Amministrazione Sostegno
            else if (albero.Dati.TipoAttoSceltoInQuestaSessione == GuidaAdAlbero.TriStateBool.Sì && String.Equals(albero.documento.categoria.sNome, "Introduttivi", StringComparison.OrdinalIgnoreCase) && String.Equals(elemento.DocumentName, "RicorsoAmministrazioneSostegno", StringComparison.OrdinalIgnoreCase))
            {
                SelezionaRuolo("Volontaria Giurisdizione");
                // SelezionaMateria takes a case-object code and maps it by prefix; "41…" gives
                // "Famiglia" in the Volontaria Giurisdizione list.
                SelezionaMateria("413061");
            }
            //7780 - Imposta il ruolo e la materia corretti per l'atto di Ricorso / TSO
            else if (albero.Dati.TipoAttoSceltoInQuestaSessione == GuidaAdAlbero.TriStateBool.Sì && String.Equals(albero.documento.categoria.sNome, "Introduttivi", StringComparison.OrdinalIgnoreCase) && String.Equals(elemento.DocumentName, "TrattamentoSanitarioObbligatorio", StringComparison.OrdinalIgnoreCase))
            {
                SelezionaRuolo("Volontaria Giurisdizione");
                SelezionaMateria("413050");
            }
            //7781 - Imposta il ruolo e la materia corretti per l'atto di Ricorso / Successioni
            else if (albero.Dati.TipoAttoSceltoInQuestaSessione == GuidaAdAlbero.TriStateBool.Sì && String.Equals(albero.documento.categoria.sNome, "Introduttivi", StringComparison.OrdinalIgnoreCase) && String.Equals(elemento.DocumentName, "Successioni", StringComparison.OrdinalIgnoreCase))
            {
                SelezionaRuolo("Volontaria Giurisdizione");
                SelezionaMateria("420300");
            }
            //7838
            //Se la tipologia di pignoramento è una sola e il campo contiene già elementi, blocco la combo
            else if (_comboEnumeration != null && _comboEnumeration.Items.Count == 1)
            {
                // An empty string makes SelezionaRuolo pick index 0 instead of matching by text.
                SelezionaRuolo("");
                BloccaRuolo(false);
            }
            aggiornaValidita();

            // The seizure type is set here as well, because selections made in the constructor may
            // happen before the selection event has any effect on the guida data.
            AggiornaTipologiaPignoramento();
        }

        private void InitializeComponent()
        {
            this.LblMateria = new System.Windows.Forms.Label();
            this._cmbMateria = new System.Windows.Forms.ComboBox();
            this._pnDisabilitabile.SuspendLayout();
            this.SuspendLayout();
            // 
            // _comboEnumeration
            // 
            this._comboEnumeration.BackColor = System.Drawing.Color.Salmon;
            this._comboEnumeration.Size = new System.Drawing.Size(375, 21);
            this._comboEnumeration.SelectedIndexChanged += new System.EventHandler(this.comboEnumerationSelectedIndexChanged);
            // 
            // _lbNome
            // 
            this._lbNome.ForeColor = System.Drawing.Color.Crimson;
            // 
            // _pnDisabilitabile
            // 
            this._pnDisabilitabile.Size = new System.Drawing.Size(573, 22);
            // 
            // _attributi
            // 
            this._attributi.Size = new System.Drawing.Size(617, 0);
            // 
            // LblMateria
            // 
            this.LblMateria.AutoSize = true;
            this.LblMateria.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LblMateria.Location = new System.Drawing.Point(44, 29);
            this.LblMateria.Name = "LblMateria";
            this.LblMateria.Size = new System.Drawing.Size(42, 13);
            this.LblMateria.TabIndex = 6;
            this.LblMateria.Text = "Materia";
            // 
            // _cmbMateria
            // 
            this._cmbMateria.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._cmbMateria.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._cmbMateria.FormattingEnabled = true;
            this._cmbMateria.Items.AddRange(new object[] {
            "Tutti"});
            this._cmbMateria.Location = new System.Drawing.Point(198, 22);
            this._cmbMateria.Name = "_cmbMateria";
            this._cmbMateria.Size = new System.Drawing.Size(375, 21);
            this._cmbMateria.TabIndex = 7;
            this._cmbMateria.SelectedIndexChanged += new System.EventHandler(this._cmbMateria_SelectedIndexChanged);
            // 
            // Ruolo
            // 
            this.Controls.Add(this.LblMateria);
            this.Controls.Add(this._cmbMateria);
            this.Name = "Ruolo";
            this.Size = new System.Drawing.Size(573, 44);
            this.Controls.SetChildIndex(this._cmbMateria, 0);
            this.Controls.SetChildIndex(this.LblMateria, 0);
            this.Controls.SetChildIndex(this._pnDisabilitabile, 0);
            this.Controls.SetChildIndex(this._lbNome, 0);
            this.Controls.SetChildIndex(this._toolbar, 0);
            this._pnDisabilitabile.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// The order matters: the subject list must be rebuilt, which refills materia, before
        /// AggiornaOggetto reads materia by index.
        /// </summary>
        private void comboEnumerationSelectedIndexChanged(Object sender, EventArgs e)
        {
            AggiornaMateria();
            //7830 le nuove RC non hanno beni
            if (guida.documento.categoria.sNome != "Cur-siecic-concorsuali")
            {
                cambiaBeni();
            }
            AggiornaOggetto();
            AggiornaTipologiaPignoramento();
            AggiornaFlagDocumenti();
        }

        private void AggiornaTipologiaPignoramento()
        {
            if (_comboEnumeration != null)
            {
                if (_comboEnumeration.SelectedItem != null)
                {
                    //Aggiorna la tipologia di pignoramento a seconda dell'elemento scelto.
                    if (guida.documento.categoria.sNome == "Introduttivi-siecic-esecuzioni")
                    {
                        // Any register other than "esecuzioni civili" counts as immovable seizure
                        // for this category.
                        guida.Dati.TipologiaPignoramento = String.Equals(_comboEnumeration.SelectedItem.ToString(), "esecuzioni civili", StringComparison.OrdinalIgnoreCase) ? GuidaAdAlbero.TipoPignoramento.Mobiliare : GuidaAdAlbero.TipoPignoramento.Immobiliare;
                        guida.AggiornaObbligatorietàBenePignorato();
                    }
                }
            }
        }

        /// <summary>
        /// Comportamento relativo, da attuarsi nel casi in cui l'elemento vien modificato in 
        /// corrispondenza della sezione "Documenti richiesti": fuori dalla Volontaria Giurisdizione
        /// il campo "Documenti", se valorizzato, viene rimosso.
        /// </summary>
        private void AggiornaFlagDocumenti()
        {
            if (_comboEnumeration != null)
            {
                if (_comboEnumeration.SelectedItem != null)
                {
                    //Il campo documenti può essere valorizzato solo nella VG.
                    if (String.Equals(guida.documento.name, "ProduzioneDocumentiRichiesti", StringComparison.OrdinalIgnoreCase) && !String.Equals(_comboEnumeration.SelectedItem.ToString(), "Volontaria Giurisdizione", StringComparison.OrdinalIgnoreCase))
                    {
                        // The field is looked up from the root sequence, including nested
                        // controls, not only among this control's siblings.
                        Controllo c = ((SequenceToplevel)guida._controlloRadice).getControllo("Documenti", true);
                        if (c != null && c._elemento.nStato == PCTLib.Elemento.Stato.USATO)
                        {
                            MessageBox.Show("Non è possibile valorizzare il campo 'Documenti' fuori dall'ambito della Volontaria Giuridisdizione." + Environment.NewLine + "Se era stato valorizzato, sarà rimosso.", "AVVISO", MessageBoxButtons.OK, MessageBoxIcon.Information);
                            c.elimina(true, false, true);
                        }
                    }
                }
            }
        }

        private void SelezionaRuolo(string Ruolo = "")
        {
            if (_comboEnumeration != null)
            {
                if (_comboEnumeration.Items.Count >= 1)
                {
                    // SelectedItem takes text, so a label that is not among the items leaves the
                    // selection unchanged.
                    if (String.IsNullOrWhiteSpace(Ruolo))
                        _comboEnumeration.SelectedIndex = 0;
                    else
                        _comboEnumeration.SelectedItem = Ruolo;
                }
            }
        }

        private void BloccaRuolo(bool RendiInvisibile)
        {
            if (_comboEnumeration != null)
            {
                _comboEnumeration.Enabled = false;
            }
            if (RendiInvisibile)
            {
                // With true, the whole control is hidden by setting its height to zero, without
                // removing it.
                Height = 0;
            }
        }

        private void cambiaBeni()
        {
            if (_parent == null)
                return;
            Controllo c = _parent.getControllo("Beni", false);
            // Se il comando non esiste, esco
            if (c == null || !(c is NamedChoice))
                return;
            if (c._elemento != null && c._elemento.nStato == Elemento.Stato.SEGNAPOSTO) // esco se non è attivo
                return;

            // This assumes another control always follows "Beni" in the parent list; if "Beni" is
            // last, indice + 1 is out of range.
            Int32 indice = _parent._elementi.Controls.GetChildIndex(c);
            Controllo next = (Controllo)_parent._elementi.Controls[indice + 1];
            // Rimuove tutti gli eventuali segnaposto beni pignorati iniziali presenti tra i beni del debitore e le generalità del debitore 
            while (next is SequencePlaceholder && (next._lbNome.Text.Trim().ToLower() == "bene immobile" || next._lbNome.Text.Trim().ToLower() == "bene mobile"))
            {
                next.elimina(true, false, true);
                next = (Controllo)_parent._elementi.Controls[indice + 1];
            }

            if (guida.documento.categoria.sNome == "Introduttivi-siecic-esecuzioni")
            {
                // For this category the assets list is limited by register. Every other case loads
                // it with an empty filter.
                if (_comboEnumeration.SelectedItem.ToString().ToLower() == "esecuzioni civili")
                {
                    ((NamedChoice)c).caricaComboBeni("bene mobile");
                    return;
                }
                else if (_comboEnumeration.SelectedItem.ToString().ToLower() == "espropriazioni immobiliari")
                {
                    ((NamedChoice)c).caricaComboBeni("bene immobile tavolare");
                    return;
                }
            }
            ((NamedChoice)c).caricaComboBeni("");
        }

        /// <summary>
        /// Questa funzione restituisce il codice numerico associato al ruolo passato come input.
        /// </summary>
        /// <param name="Ruolo">Parametro stringa di ingresso.</param>
        /// <returns>Il codice associato al ruolo, o -1 se si tratta di un ruolo non valido.</returns>
        public static Int32 getCodiceRuoloOggetto(string Ruolo)
        {
            Int32 codice = -1;
            if (Ruolo != null && Ruolo != "")
            {
                // Case and spaces are ignored, so "Volontaria Giurisdizione" and
                // "volontariagiurisdizione" both give 4. Null, empty or unlisted text gives -1.
                switch (Ruolo.ToLower().Replace(" ", ""))
                {
                    case "speciale":
                        codice = 0;
                        break;
                    case "contenzioso":
                        codice = 1;
                        break;
                    case "lavoro":
                        codice = 2;
                        break;
                    case "agraria":
                        codice = 3;
                        break;
                    case "volontariagiurisdizione":
                        codice = 4;
                        break;
                    case "esecuzionicivili":
                        codice = 5;
                        break;
                    case "espropriazioniimmobiliari":
                        codice = 6;
                        break;
                    case "notifiche":
                        codice = 7;
                        break;
                }
            }
            return codice;
        }

        /// <summary>
        /// Questa funzione ha lo scopo di aggiornare la lista delle materie di competenza
        /// per il ruolo selezionato. In particolare, la lista viene cancellata e vengono imposte
        /// tutte le materie di competenza per il ruolo selezionato, coincidente con quello inserito
        /// nella lista prelevata dagli XSD
        /// </summary>
        public void AggiornaMateria()
        {
            string ruoloSelezionato = "";
            if (_comboEnumeration.SelectedItem != null)
            {
                ruoloSelezionato = _comboEnumeration.SelectedItem.ToString();
            }

            List<string> materieDaFiltro = new List<string>();

            if (guida != null)
                materieDaFiltro = getMaterieByFilter(ruoloSelezionato.ToLower());

            // ControParte participants are first reset to active and mandatory (minimum 1) for
            // every register. Only the Volontaria Giurisdizione case below relaxes them again, so
            // switching away from that register restores the requirement.
            _cmbMateria.Items.Clear();
            string[] teStringhe = new string[] { };
            Elemento parteAtto = guida.documento.radice.getElementoRec("AnagraficaProcedimento");
            if (parteAtto != null)
            {
                Elemento partecipanti = parteAtto.getElementoRec("Partecipanti");
                if (partecipanti != null)
                {
                    List<Elemento> ControParti = partecipanti.getElementi("ControParte");
                    foreach (Elemento item in ControParti)
                    {
                        item.nStato = Elemento.Stato.USATO;
                        item._nMinimo = 1;
                    }
                }
            }

            switch (ruoloSelezionato)
            {
                case "Speciale":
                    materia = new string[] { "", 
                                             "1",  //Procedimenti cautelari
                                             "2",  //Procedimenti possessori
                                             "3"   //Procedimento per convalida di sfratto
                                           };

                    teStringhe = new string[] {"Tutti",
                                               "Procedimenti cautelari",
                                               "Procedimenti possessori",
                                               "Procedimento per convalida di sfratto"
                                             };
                    break;

                case "Contenzioso":
                    // The first entry "" pairs with "Tutti", and each following code pairs by
                    // position with the label in teStringhe. The two arrays must keep the same
                    // length and order.
                    materia = new string[] { "", 
                                             "0" , //Altri istituti e leggi speciali
                                             "10", "11",  //Stato della persona e diritti della personalità, Famiglia
                                             "2", //Successioni
                                             "3", //Diritti reali - possesso - trascrizioni
                                             "4", //Contratti e obbligazioni varie
                                             "5", "70",  //Persone giuridiche e diritto societario, Diritto industriale
                                             "71", //Fallimento e procedure concorsuali
                                             "8"  //Controversie di diritto amministrativo
                                           };

                    teStringhe = new string[] {"Tutti",
                                               "Altri istituti e leggi speciali",
                                               "Stato della persona e diritti della personalità",
                                               "Famiglia",
                                               "Successioni",
                                               "Diritti reali - possesso - trascrizioni",
                                               "Contratti e obbligazioni varie",
                                               "Persone giuridiche e diritto societario",
                                               "Diritto industriale", 
                                               "Fallimento e procedure concorsuali",
                                               "Controversie di diritto amministrativo"
                                             };

                    break;
                case "Lavoro":

                    materia = new string[] { "", 
                                             "1", //Procedimenti speciali
                                             "2", //Lavoro dipendente da privato
                                             "3"  //Previdenza obbligatoria
                                           };
                    teStringhe = new string[] {"Tutti",
                                               "Procedimenti speciali",
                                               "Lavoro dipendente da privato",
                                               "Previdenza obbligatoria"
                                             };
                    break;
                case "Agraria":
                    materia = new string[] { "" };
                    teStringhe = new string[] { "Tutti" };
                    break;
                case "Volontaria Giurisdizione":

                    // This list also has seven entries, aligned by position with the labels below.
                    // "0100" sits at the position of "Autorizzazioni processuali".
                    materia = new string[] { "", 
                                             "0", //Altri Istituti e leggi speciali
                                             "1", //Famiglia
                                             "2", //Successioni
                                             "0100", //Autorizzazioni processuali
                                             "5", //Diritto societario
                                             "7"  //Fallimento e procedure concorsuali                                    
                                           };

                    teStringhe = new string[] {"Tutti",
                                               "Altri Istituti e leggi speciali",
                                               "Famiglia",
                                               "Successioni",
                                               "Autorizzazioni processuali",
                                               "Diritto societario",
                                               "Fallimento e procedure concorsuali"
                                             };
                    //Solo per la Volontaria Giurisdizione, imposta la part contro come facoltativa (0).
                    if (parteAtto != null)
                    {
                        Elemento partecipanti = parteAtto.getElementoRec("Partecipanti");
                        if (partecipanti != null)
                        {
                            List<Elemento> ControParti = partecipanti.getElementi("ControParte");
                            foreach (Elemento item in ControParti)
                            {
                                item.nStato = Elemento.Stato.SEGNAPOSTO;
                                item._nMinimo = 0;
                            }
                        }
                    }
                    break;

                case "Esecuzioni Civili":
                    materia = new string[] { "" };
                    teStringhe = new string[] { "Tutti" };
                    break;
                case "Espropriazioni Immobiliari":
                    materia = new string[] { "" };
                    teStringhe = new string[] { "Tutti" };
                    break;
                case "Notifiche":
                    materia = new string[] { "" };
                    teStringhe = new string[] { "Tutti" };
                    break;
                case "Affari Civili":
                    materia = new string[] { "" };
                    teStringhe = new string[] { "Tutti" };
                    break;
                case "Cassazione Civile":
                    materia = new string[] { "" };
                    teStringhe = new string[] { "Tutti" };
                    break;
                // With no selection, ruoloSelezionato stays "" and lands here, giving a single
                // "Tutti" entry.
                case "": //LO SI VERIFICA quando è un atto unico con un solo ruolo e non permette di partire con una opzione vuota
                    materia = new string[] { "" };
                    teStringhe = new string[] { "Tutti" };
                    break;
                // Every register that can appear in _comboEnumeration needs a case here. An
                // unknown label throws, and because this method runs from the selection handler,
                // the exception escapes that event.
                default:
                    throw new Exception("ATTENZIONE: Il nuovo Ruolo giudiziario '" + ruoloSelezionato + "' non è correttamente gestito." + Environment.NewLine + "Si consiglia di contattare l'assistenza.");
            }

            List<string> materiaFiltrata = new List<string>();
            for (int i = 0; i < teStringhe.Length; i++)
            {
                string item = teStringhe[i];
                if (materieDaFiltro.Count > 0)
                {
                    // A label is kept only if it appears in the configured list after lowercasing
                    // and removing spaces, so "Diritto societario" matches the entry
                    // "dirittosocietario". An empty filter list means no filtering at all.
                    if (materieDaFiltro.Contains(item.ToLower().Replace(" ", "")))
                    {
                        _cmbMateria.Items.Add(item);
                        materiaFiltrata.Add(materia[i]);
                    }
                }
                else
                {
                    _cmbMateria.Items.Add(item);
                    materiaFiltrata.Add(materia[i]);
                }
            }
            // If the filter removes every label, including "Tutti", the combo still gets the first
            // label so that SelectedIndex = 0 below cannot fail.
            if (_cmbMateria.Items.Count == 0)
            {
                _cmbMateria.Items.Add(teStringhe[0]);
                materiaFiltrata.Add(materia[0]);
            }
            materia = materiaFiltrata.ToArray();
            // Setting the index raises _cmbMateria_SelectedIndexChanged, which refreshes the
            // case-object filter with the first entry of materia.
            _cmbMateria.SelectedIndex = 0;
        }

        /// <summary>
        /// Questa funzione ha lo scopo di aggiornare la lista degli oggetti
        /// disponibili, una volta che sia stato selezionato preventivamente
        /// il ruolo e la materia.
        /// </summary>
        public void AggiornaOggetto()
        {
            //Se siamo su cassazione (ed il filtro è attivo) e
            //si modifica il campo materia non bisogna filtrare 
            //l'elenco dell'oggetto.
            if (guida.Dati.FiltroOggettiCassazioneAttivo)
                return;

            Oggetto oggettoElemento = (Oggetto)_parent.getRoot().getControllo("Oggetto", false);
            if (oggettoElemento != null && materia != null)
            {
                // materia and the items of _cmbMateria are used as parallel arrays by index.
                // AggiornaMateria keeps only the codes of the labels that pass the config filter,
                // so the combo index always lines up with materia.
                oggettoElemento.cambiaFiltro(materia[_cmbMateria.SelectedIndex]);
                oggettoElemento.applicaFiltro();
            }
        }

        public void AggiornaEstensioneDatiRito()
        {
            Controllo c = _parent.getControllo("EstensioneDatiRito", false);
            if (c != null && c is NamedChoice)
            {
                // Only these two registers change the rite extension; any other register leaves it
                // unchanged.
                if (_comboEnumeration.SelectedItem.ToString().ToLower() == "espropriazioni immobiliari")
                {
                    ((NamedChoice)c).ScegliEstensioneDatiRito("Espropriazione immobiliare");
                }
                else if (_comboEnumeration.SelectedItem.ToString().ToLower() == "esecuzioni civili")
                {
                    ((NamedChoice)c).ScegliEstensioneDatiRito("Espropriazione mobiliare presso il debitore");
                }
            }
        }

        /// <summary>
        /// Seleziona la materia a partire dai sotto-codici dei codiciOggetto.
        /// Restituisce il codice della materia selezionata.
        /// </summary>
        /// <param name="codiceOggetto">Codice dell'oggetto</param>
        public string SelezionaMateria(string codiceOggetto)
        {
            AggiornaMateria();
            _cmbMateria.SelectedItem = getMateriaPerOggetto(codiceOggetto);
            // The code is read by the combo index, so this depends on the same alignment as
            // AggiornaOggetto. If the label from getMateriaPerOggetto is not in the combo, setting
            // SelectedItem leaves the current selection as it is.
            return materia[_cmbMateria.SelectedIndex];
        }

        /// <summary>
        /// Restituisce la materia in base al codice dell'oggetto
        /// </summary>
        private string getMateriaPerOggetto(string codiceOggetto)
        {
            string toRet = "";

            //RUOLO SPECIALE
            if (codiceOggetto.StartsWith("01")) //Procedimenti cautelari
                toRet = "Procedimenti cautelari";
            else if (codiceOggetto.StartsWith("02")) //Procedimenti possessori
                toRet = "Procedimenti possessori";
            else if (codiceOggetto.StartsWith("03")) //Procedimento per convalida di sfratto
                toRet = "Procedimento per convalida di sfratto";

            //RUOLO CONTENZIOSO
            else if (codiceOggetto.StartsWith("10")) //Altri istituti e leggi speciali
                toRet = "Altri istituti e leggi speciali";
            else if (codiceOggetto.StartsWith("110")) //Stato della persona e diritti della personalità
                toRet = "Stato della persona e diritti della personalità";
            else if (codiceOggetto.StartsWith("111")) //Famiglia
                toRet = "Famiglia";
            else if (codiceOggetto.StartsWith("12")) //Successioni
                toRet = "Successioni";
            else if (codiceOggetto.StartsWith("13")) //Diritti reali - possesso - trascrizioni
                toRet = "Diritti reali - possesso - trascrizioni";
            else if (codiceOggetto.StartsWith("14")) //Contratti e obbligazioni varie
                toRet = "Contratti e obbligazioni varie";
            else if (codiceOggetto.StartsWith("15")) //Persone giuridiche e diritto societario
                toRet = "Persone giuridiche e diritto societario";
            else if (codiceOggetto.StartsWith("170")) //Diritto industriale
                toRet = "Diritto industriale";
            else if (codiceOggetto.StartsWith("171")) //Fallimento e procedure concorsuali
                toRet = "Fallimento e procedure concorsuali";
            else if (codiceOggetto.StartsWith("18")) //Controversie di diritto amministrativo
                toRet = "Controversie di diritto amministrativo";

            //RUOLO LAVORO
            else if (codiceOggetto.StartsWith("21")) //Procedimenti speciali
                toRet = "Procedimenti speciali";
            else if (codiceOggetto.StartsWith("22")) //Lavoro dipendente da privato
                toRet = "Lavoro dipendente da privato";
            else if (codiceOggetto.StartsWith("23")) //Previdenza obbligatoria
                toRet = "Previdenza obbligatoria";

            //RUOLO VOLONTARIA GIURISDIZIONE
            else if (codiceOggetto.StartsWith("40")) //Altri Istituti e leggi speciali
                toRet = "Altri Istituti e leggi speciali";
            else if (codiceOggetto.StartsWith("41")) //Famiglia
                toRet = "Famiglia";
            else if (codiceOggetto.StartsWith("42")) //Successioni
                toRet = "Successioni";
            else if (codiceOggetto.StartsWith("45")) //Diritto societario
                toRet = "Diritto societario";
            else if (codiceOggetto.StartsWith("47")) //Fallimento e procedure concorsuali
                toRet = "Fallimento e procedure concorsuali";

            else
                toRet = "Tutti";

            return toRet;
        }

        private void _cmbMateria_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this != null)
            {
                // The chosen subject text is stored on the element, so it is the combo label, not
                // its code.
                _elemento._materiaSelezionata = _cmbMateria.SelectedItem.ToString();
            }
            AggiornaOggetto();
            // The rite extension follows the subject only for this document.
            if (guida.documento.name == "IscrizioneRuoloPignoramento")
            {
                AggiornaEstensioneDatiRito();
            }
        }

        //7305 Metodo per prendere le materie filtrate
        private List<string> getMaterieByFilter(string ruoloSelezionato)
        {
            List<string> materie = new List<string>();
            List<string> configFileContent = new List<string>();
            string rigaDaValutare = "";
            try
            {
                configFileContent = DatabaseConnector.getRigheFiltroAtti("Materia");
                foreach (string rigaLetta in configFileContent)
                {
                    rigaDaValutare = rigaLetta.ToLower().Replace(" ", "");
                    // Rows of two characters or fewer, and rows starting with "//", are skipped.
                    // The whole row is lowercased and stripped of spaces before the split, so the
                    // config values compare in that form.
                    if (rigaDaValutare.Length > 2 && rigaDaValutare.Substring(0, 2) != "//")
                    {
                        string[] splittedRow = rigaDaValutare.Split('|');
                        // "*" in the category or section column matches any document. The role
                        // column has no wildcard and must equal the selected register.
                        if (splittedRow[(int)DatabaseConnector.Filtro.Categoria_col] == "*" || splittedRow[(int)DatabaseConnector.Filtro.Categoria_col] == guida.documento.categoria.sNome.ToLower().Replace(" ", ""))
                        {
                            if (splittedRow[(int)DatabaseConnector.Filtro.Sezione_col] == "*" || splittedRow[(int)DatabaseConnector.Filtro.Sezione_col] == guida.documento.radice.sNome.ToLower().Replace(" ", ""))
                            {
                                if (splittedRow[(int)DatabaseConnector.Filtro.CampoScelta_col] == ruoloSelezionato.ToLower().Replace(" ", ""))
                                {
                                    // The Scelte column is split on commas; since the whole row
                                    // was lowercased and stripped of spaces, each entry must be
                                    // written that way to match a label in AggiornaMateria (e.g.
                                    // "dirittosocietario").
                                    string[] materieInLista = splittedRow[(int)DatabaseConnector.Filtro.Scelte_col].Split(',');
                                    foreach (string materiaSingola in materieInLista)
                                    {
                                        materie.Add(materiaSingola);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                MessageBox.Show("Errore durante la lettura del file atti-filter.config. Testo della riga con errori: " + rigaDaValutare + "  Eccezione generata: " + e.Message);
            }

            return materie;
        }

        protected internal override void ImpostaModalitaVisualizzazione()
        {
            // Only the read-only mode changes the controls here; otherwise their enabled state is
            // left as set earlier, for example by BloccaRuolo.
            if (guida.Dati.ModalitàSolaLettura)
            {
                _toolbar.Enabled = false;
                _cmbMateria.Enabled = false;
                _comboEnumeration.Enabled = false;
            }
        }

        public static Boolean IsRuoloVolontariaGiurisdizione(GuidaAdAlbero GuidaAlbero)
        {
            //L'atto è in ambito "Volontaria Giurisdizione" anche quando il ruolo con valore "VolontariaGiurisdizione"
            //si trova in Parte obbligatoria.
            Elemento ruolo = GuidaAlbero.GetRuolo();
            // The match ignores case, but the stored value is compared without spaces, unlike the
            // combo text "Volontaria Giurisdizione".
            if (ruolo != null && !String.IsNullOrWhiteSpace(ruolo.sValore) && String.Equals(ruolo.sValore, "VolontariaGiurisdizione", StringComparison.OrdinalIgnoreCase))
                return true;
            return false;
        }
    }
}
