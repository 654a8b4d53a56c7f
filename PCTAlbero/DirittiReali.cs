/*
 * A drop-down for choosing a real right from {code, description} pairs, with the element's
 * attributes shown as child controls beneath it. The list comes from the element or, if that is
 * empty, from DirittiReali.xml, and selecting an entry writes its code into the element. Validity
 * needs a selection whenever any attribute is required. Every change of validity is pushed to the
 * parent via NotificaAlPadreValiditaFiglioCambiata.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Drawing;
using System.Xml;
using PCTLib;
using Utilities;

namespace PCTAlbero {
  public class DirittiReali : Controllo {
	protected internal ComboBox _comboEnumeration;

	public DirittiReali() {
	  InitializeComponent();
	}
	internal DirittiReali(Elemento elemento, TreeNodeCollection nodi, int nPos, SequenceToplevel parent, GuidaAdAlbero guida)
	  : base(elemento, nodi, true, parent, guida) {
	  InitializeComponent();
	  if ( elemento.lista.Count == 0 )
		elemento.lista = caricaDirittiReali();
	  // Each entry shows the beautified code plus the description in parentheses when present.
	  // Combo index equals list index, which controllaValidita relies on.
	  foreach ( string[] reale in elemento.lista ) {
		string testo = PCTLib.Comuni.beautify(reale[0]);
		if ( reale[1] != null )
		  testo = testo + " (" + reale[1] + ")";
		_comboEnumeration.Items.Add(testo);
	  }
	  // Each attribute gets a child control docked at the bottom. Both panels grow by its height,
	  // and the control itself grows only when enabled.
	  foreach ( Elemento attributo in elemento.attributi ) {
		Controllo controllo = Controllo.crea(attributo, nodi, -1, _parent, guida, false);
		controllo.indentaLabel();
		controllo.Dock = System.Windows.Forms.DockStyle.Bottom;
		_attributi.Controls.Add(controllo);
		_attributi.Height += controllo.Height;
		_pnDisabilitabile.Height += controllo.Height;
		if ( _bAbilitato )
		  Height += controllo.Height;
	  }
	  controllaValidita();
	  aggiornaValidita();
	}
	/// <summary>
	/// For each "enumeration" node, the code is its first attribute and the description is the text
	/// of its first child's first child. A null XmlResolver stops external resources from being
	/// resolved.
	/// </summary>
	private ArrayList caricaDirittiReali() {
	  ArrayList diritti = new ArrayList();
	  XmlDocument xmlDiritti = new XmlDocument();
	  xmlDiritti.XmlResolver = null;
	  xmlDiritti.Load(Application.StartupPath + "\\File Ausiliari\\DirittiReali.xml");
	  XmlNodeList elenco = xmlDiritti.DocumentElement.GetElementsByTagName("enumeration");
	  foreach ( XmlNode diritto in elenco ) {
		string codice = diritto.Attributes[0].Value;
		string descrizione = diritto.FirstChild.FirstChild.InnerText;
		diritti.Add(new string[]{codice, descrizione});
	  }
	  return diritti;
	}
	protected internal override void aggiornaContenuto() {
	  if ( _comboEnumeration == null || _elemento == null )
		return;
	  // The position comes from indiceEnumeration; -1 clears the selection, and setValido then
	  // marks the control invalid.
	  _comboEnumeration.SelectedIndex = _elemento.indiceEnumeration();
	  setValido(_comboEnumeration.SelectedIndex >= 0);
	}
	protected internal override void aggiornaValidita() {
	  if ( _comboEnumeration == null )
		return;
	  base.aggiornaValidita();
	  bool valido = true;
	  // Invalid as soon as any required attribute exists while nothing is selected or the control
	  // is already invalid. With no required attributes the result is valid.
	  foreach ( Controllo controllo in _attributi.Controls ) {
		if ( controllo._elemento.obbligatorio() && (_comboEnumeration.SelectedItem == null || !this.valido) ) {
		  valido = false;
		  break;
		}
	  }
	  setValido(valido);
	  _comboEnumeration.BackColor = this.valido ? System.Drawing.SystemColors.Window : Comuni._sfondoInvalido;
	}
	#region Windows Form Designer generated code
	private void InitializeComponent() {
	  this._comboEnumeration = new System.Windows.Forms.ComboBox();
	  this._pnDisabilitabile.SuspendLayout();
	  this.SuspendLayout();
	  // 
	  // _attributi
	  // 
	  this._attributi.Size = new System.Drawing.Size(644, 0);
	  // 
	  // _pnDisabilitabile
	  // 
	  this._pnDisabilitabile.Controls.Add(this._comboEnumeration);
	  this._pnDisabilitabile.Size = new System.Drawing.Size(600, 22);
	  this._pnDisabilitabile.Controls.SetChildIndex(this._attributi, 0);
	  this._pnDisabilitabile.Controls.SetChildIndex(this._comboEnumeration, 0);
	  // 
	  // _comboEnumeration
	  // 
	  this._comboEnumeration.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
	  this._comboEnumeration.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
	  this._comboEnumeration.Location = new System.Drawing.Point(198, 0);
	  this._comboEnumeration.Name = "_comboEnumeration";
	  this._comboEnumeration.Size = new System.Drawing.Size(402, 21);
	  this._comboEnumeration.TabIndex = 5;
	  this._comboEnumeration.SelectedIndexChanged += new System.EventHandler(comboEnumerationSelectedIndexChanged);
	  // 
	  // DirittiReali
	  // 
	  this.Name = "ComboEnumeration";
	  this.Size = new System.Drawing.Size(600, 22);
	  this._pnDisabilitabile.ResumeLayout(false);
	  this.ResumeLayout(false);

	}
	#endregion Windows Form Designer generated code
	private void comboEnumerationSelectedIndexChanged(object sender, System.EventArgs e) {
	  controllaValidita();
	}
	/// <summary>
	/// A valid index stores the entry's code and sets the flag directly. Otherwise the value is
	/// nulled while the flag is left for setValido to lower.
	/// </summary>
	private void controllaValidita() {
	  if ( _comboEnumeration.SelectedIndex >= 0 && _comboEnumeration.SelectedIndex < _elemento.lista.Count ) {
		_elemento.sValore = ((string[])_elemento.lista[_comboEnumeration.SelectedIndex])[0];
		_bContenutoValido = true;
	  } else
		_elemento.sValore = null;
	  aggiornaValidita();
	  NotificaAlPadreValiditaFiglioCambiata();
	}
	/// <summary>
	/// Effective validity is the requested value AND a selection. State is stored, refreshed and
	/// notified only when it changes, so the aggiornaValidita to setValido call chain stops on the
	/// second pass.
	/// </summary>
	protected internal override void setValido(bool bContenutoValido) {
	  bool selected = _comboEnumeration != null && _comboEnumeration.SelectedItem != null;
	  if ( (bContenutoValido & selected) != _bContenutoValido ) {
		_bContenutoValido = bContenutoValido & selected;
		aggiornaValidita();
		NotificaAlPadreValiditaFiglioCambiata();
	  }
	}
    protected internal override void ImpostaModalitaVisualizzazione() {
      // Read-only mode disables the toolbar and the drop-down.
      if ( guida.Dati.ModalitàSolaLettura ) {
        _toolbar.Enabled = false;
        _comboEnumeration.Enabled = false;
      }
    }
  }
}
