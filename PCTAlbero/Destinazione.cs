/*
 * Lets the user choose a judicial office by its certificate code from a list, built on
 * ListEnumeration. The first instance built for a guide, tracked through PrimoUfficioDisegnato in
 * the shared guide data, acts as the destination office and later ones do not. An empty list is
 * filled from UfficioGiudiziario.Tutti, then sorted and loaded, and a row is preselected from the
 * stored value or a Cassation default. Toolbar buttons and the Enter key filter the list, and one
 * button reads the office from the practice through DatabaseConnector.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using PCTLib;
using Utilities;
using Utilities.Codifica;

namespace PCTAlbero {
  public class Destinazione : ListEnumeration {
    // distinguo se l'oggetto è associato ad un UfficioDestinazione o ad una CAP
    internal bool IsUfficioDestinazione;

    GuidaAdAlbero _albero;
    public Destinazione() {
      InitializeComponent();
    }
    internal Destinazione(Elemento elemento, TreeNodeCollection nodi, SequenceToplevel parent, GuidaAdAlbero albero)
      : base(elemento, nodi, parent, albero, false) {
      _albero = albero;
      // The shared flag is set on first construction so later instances see it; creation order
      // decides which control is the destination.
      if ( !_albero.Dati.PrimoUfficioDisegnato ) {
        IsUfficioDestinazione = true;
        _albero.Dati.PrimoUfficioDisegnato = true;
      }
      else
        IsUfficioDestinazione = false;
      // The destination list keeps offices that have a Pec and a Certificato not equal to "";
      // other lists keep offices with a non-empty Certificato. Each entry is {code, name}.
      if ( _elemento.lista.Count == 0 ) {
        ArrayList tempList = null;
        if ( IsUfficioDestinazione )
          tempList = new ArrayList(UfficioGiudiziario.Tutti.
            ToList().Where(u => !string.IsNullOrEmpty(u.Pec) && u.Certificato != "").
            Select(u => new string[]{u.Certificato, u.Nome}).ToArray());
        else
          tempList = new ArrayList(UfficioGiudiziario.Tutti.
            ToList().Where(u => !string.IsNullOrEmpty(u.Certificato)).
            Select(u => new string[]{u.Certificato, u.Nome}).ToArray());
        _elemento.lista = tempList;
      }
      IComparer comparer = new PCTLib.Comuni.DescriptionComparer();
      _elemento.lista.Sort(comparer);
      caricaListEnumeration("", false);
      aggiornaValidita();
      // The default row is 0. A stored value that is found moves it to that row, but a stored
      // value that is not found leaves it at 0.
      int rowSel = 0;
      if ( _listview.Items.Count > 0 ) {
        if ( !string.IsNullOrEmpty(_elemento.sValore) ) {
          int rowIdx = TrovaRigaByCodice(_elemento.sValore);
          if ( rowIdx >= 0 )
            rowSel = rowIdx;
        }
        else if ( _elemento.sNome == "ufficio"  && IsUfficioDestinazione && guida.documento.categoria.IsCassazione()) {
          const string codCas = "99999CSCMO";
          int rowIdx = TrovaRigaByCodice(codCas);
          if ( rowIdx >= 0 ) {
            rowSel = rowIdx;
            _elemento.sValore = codCas;// su autoselezione del primo elemento nella lista, è necessario sempre un aggiornamento di _elemento.sValore.
          }
        }
        // A row is taken as chosen only when some value is set; _nScelto then records it.
        if ( _elemento.sValore != null && rowSel < _listview.Items.Count ) {
          //imposta il valore di _nscelto (per calcola HashOBJ del documento)
          _nScelto = rowSel;
          setValido(true);
          if ( _elemento.sNome == "ufficio" && IsUfficioDestinazione ) {
            // The code and the third column's text (SubItems[2]) are copied into the guide's
            // Ufficio.
            albero.Dati.Ufficio.Codice = _elemento.sValore; albero.Dati.Ufficio.Nome = _listview.Items[rowSel].SubItems[2].Text;
          }
        }
      }
      // The height reached after loading is captured before InitializeComponent and restored
      // afterwards, so the designer layout does not replace it.
      int height = _pnDisabilitabile.Height;
      InitializeComponent();
      aggiornaValidita();
      _pnDisabilitabile.Height = this.Height = height;
      aggiornaValidita();
      aggiornaContenuto();
      _listview.Focus();
      _lbNome.Focus();
      // If still empty, the destination tries the practice's office silently; passing false
      // suppresses the warning boxes.
      if ( IsUfficioDestinazione && string.IsNullOrEmpty(_elemento.sValore) )
        LeggiUfficioDaPratica(false);
      _btLeggiUfficioDaDb.Visible = IsUfficioDestinazione;
    }
    /// <summary>
    /// Linear search on the first column; returns -1 when the code is absent.
    /// </summary>
    private int TrovaRigaByCodice(string Codice) {
      for ( int rowIdx = 0; rowIdx < _listview.Items.Count; rowIdx++ )
        if ( Codice == _listview.Items[rowIdx].SubItems[0].Text )
          return rowIdx;
      return -1;
    }

    #region Windows Form Designer generated code

    private IContainer components;
    private ToolTip _ttipSuggerimento;
    private Label label1;
    private ToolBar _toolbarRicerca;
    private ToolBarButton _btFiltra;
    private ToolBarButton _btNoFiltro;
    private TextBox _txtCriterio;
    private ImageList _imgLstRicerca;
    private ToolBarButton _btLeggiUfficioDaDb;

    protected override void Dispose(bool disposing) {
      if ( disposing && components != null ) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }
    
    private void InitializeComponent() {
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Destinazione));
      this._ttipSuggerimento = new System.Windows.Forms.ToolTip(this.components);
      this.label1 = new System.Windows.Forms.Label();
      this._toolbarRicerca = new System.Windows.Forms.ToolBar();
      this._btFiltra = new System.Windows.Forms.ToolBarButton();
      this._btNoFiltro = new System.Windows.Forms.ToolBarButton();
      this._btLeggiUfficioDaDb = new System.Windows.Forms.ToolBarButton();
      this._imgLstRicerca = new System.Windows.Forms.ImageList(this.components);
      this._txtCriterio = new System.Windows.Forms.TextBox();
      this._pnDisabilitabile.SuspendLayout();
      this.SuspendLayout();
      // 
      // _attributi
      // 
      this._attributi.Size = new System.Drawing.Size(0, 0);
      // 
      // _listview
      // 
      this._listview.Location = new System.Drawing.Point(198, 26);
      this._listview.Size = new System.Drawing.Size(402, 172);
      // 
      // _pnDisabilitabile
      // 
      this._pnDisabilitabile.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this._pnDisabilitabile.Controls.Add(this.label1);
      this._pnDisabilitabile.Controls.Add(this._toolbarRicerca);
      this._pnDisabilitabile.Controls.Add(this._txtCriterio);
      this._pnDisabilitabile.Controls.SetChildIndex(this._listview, 0);
      this._pnDisabilitabile.Controls.SetChildIndex(this._attributi, 0);
      this._pnDisabilitabile.Controls.SetChildIndex(this._txtCriterio, 0);
      this._pnDisabilitabile.Controls.SetChildIndex(this._toolbarRicerca, 0);
      this._pnDisabilitabile.Controls.SetChildIndex(this.label1, 0);
      // 
      // label1
      // 
      this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.label1.Location = new System.Drawing.Point(166, 6);
      this.label1.Name = "label1";
      this.label1.Size = new System.Drawing.Size(30, 17);
      this.label1.TabIndex = 20;
      this.label1.Text = "Filtro";
      // 
      // _toolbarRicerca
      // 
      this._toolbarRicerca.Appearance = System.Windows.Forms.ToolBarAppearance.Flat;
      this._toolbarRicerca.AutoSize = false;
      this._toolbarRicerca.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
            this._btFiltra,
            this._btNoFiltro,
            this._btLeggiUfficioDaDb});
      this._toolbarRicerca.ButtonSize = new System.Drawing.Size(16, 14);
      this._toolbarRicerca.Cursor = System.Windows.Forms.Cursors.Hand;
      this._toolbarRicerca.Divider = false;
      this._toolbarRicerca.Dock = System.Windows.Forms.DockStyle.None;
      this._toolbarRicerca.DropDownArrows = true;
      this._toolbarRicerca.ImageList = this._imgLstRicerca;
      this._toolbarRicerca.Location = new System.Drawing.Point(451, 3);
      this._toolbarRicerca.Name = "_toolbarRicerca";
      this._toolbarRicerca.ShowToolTips = true;
      this._toolbarRicerca.Size = new System.Drawing.Size(92, 21);
      this._toolbarRicerca.TabIndex = 19;
      this._toolbarRicerca.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this._toolbarRicerca_ButtonClick);
      // 
      // _btFiltra
      // 
      this._btFiltra.ImageIndex = 0;
      this._btFiltra.Name = "_btFiltra";
      this._btFiltra.ToolTipText = "Filtra i risultati";
      // 
      // _btNoFiltro
      // 
      this._btNoFiltro.ImageIndex = 1;
      this._btNoFiltro.Name = "_btNoFiltro";
      this._btNoFiltro.ToolTipText = "Rimuove il filtro";
      // 
      // _btLeggiUfficioDaDb
      // 
      this._btLeggiUfficioDaDb.ImageIndex = 4;
      this._btLeggiUfficioDaDb.Name = "_btLeggiUfficioDaDb";
      this._btLeggiUfficioDaDb.ToolTipText = "Recupera l\'ufficio dalla pratica";
      // 
      // _imgLstRicerca
      // 
      this._imgLstRicerca.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("_imgLstRicerca.ImageStream")));
      this._imgLstRicerca.TransparentColor = System.Drawing.Color.Transparent;
      this._imgLstRicerca.Images.SetKeyName(0, "");
      this._imgLstRicerca.Images.SetKeyName(1, "");
      this._imgLstRicerca.Images.SetKeyName(2, "");
      this._imgLstRicerca.Images.SetKeyName(3, "");
      this._imgLstRicerca.Images.SetKeyName(4, "DatabaseRefresh.png");
      // 
      // _txtCriterio
      // 
      this._txtCriterio.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this._txtCriterio.Location = new System.Drawing.Point(198, 3);
      this._txtCriterio.Name = "_txtCriterio";
      this._txtCriterio.Size = new System.Drawing.Size(250, 20);
      this._txtCriterio.TabIndex = 18;
      this._txtCriterio.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this._txtCriterio_PreviewKeyDown);
      // 
      // Destinazione
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Name = "Destinazione";
      this._pnDisabilitabile.ResumeLayout(false);
      this._pnDisabilitabile.PerformLayout();
      this.ResumeLayout(false);
    }

    /// <summary>
    /// The filter button applies the criterion text. The clear button empties it and filters with
    /// "". The database button reads from the practice with warnings enabled.
    /// </summary>
    private void _toolbarRicerca_ButtonClick(object sender, ToolBarButtonClickEventArgs e) {
      if ( e.Button == _btFiltra )
        filtraListEnumeration(_txtCriterio.Text);
      else
        if ( e.Button == _btNoFiltro ) {
          _txtCriterio.Text = "";
          filtraListEnumeration(_txtCriterio.Text);
        }
        else
          if ( e.Button == _btLeggiUfficioDaDb )
            LeggiUfficioDaPratica(true);
    }

    /// <summary>
    /// Looks up the practice's office; if its certificate matches a row, only that row is selected
    /// and AggiornaSelezione(true) runs. Warnings appear only when PossoLanciareAvviso is true: one
    /// for an office missing from the list, one for no office found.
    /// </summary>
    internal void LeggiUfficioDaPratica(bool PossoLanciareAvviso) {
      UfficioGiudiziario ufficio = DatabaseConnector.GetUfficioFromPratica(_albero.Dati.CodPratica);
      if ( ufficio != null ) {
        bool Trovato = false;
        for ( int n = 0; n < _listview.Items.Count; n++ ) {
          if ( _listview.Items[n].SubItems[0].Text == ufficio.Certificato ) {
            Trovato = true;
            _listview.SelectedItems.Clear();
            _listview.Items[n].Selected = true;
            AggiornaSelezione(true);
            break;
          }
        }
        if ( !Trovato & PossoLanciareAvviso )
          MessageBox.Show("Il foro selezionato all'interno della pratica ('" + ufficio.Nome + "') non é abilitato alla ricezione di atti giudiziari", "ATTENZIONE", MessageBoxButtons.OK, MessageBoxIcon.Warning);
      }
      else
        if ( PossoLanciareAvviso )
          MessageBox.Show("Non é possibile importare l'ufficio dalla pratica in quanto il foro attivo, se presente, non é stato scelto tra quelli censiti", "ATTENZIONE", MessageBoxButtons.OK, MessageBoxIcon.Warning);

    }
    #endregion Windows Form Designer generated code


    /// <summary>
    /// Pressing Enter in the criterion box filters just like the filter button.
    /// </summary>
    private void _txtCriterio_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e) {
      if ( e.KeyCode == Keys.Return )
        filtraListEnumeration(_txtCriterio.Text);
    }
    protected internal override void ImpostaModalitaVisualizzazione() {
      // Read-only mode disables both toolbars, the list and the criterion box.
      if ( guida.Dati.ModalitàSolaLettura ) {
        _toolbar.Enabled = false;
        _toolbarRicerca.Enabled = false;
        _listview.Enabled = false;
        _txtCriterio.Enabled = false;
      }
    }
  }
}
