/*
 * A text field for a name whose label switches between "Cognome" and "Denominazione" depending on
 * the parent element's "naturaGiuridica" attribute. Validity and text handling come from Edit:
 * aggiornaContenuto relabels after the base refresh, and text changes are forwarded to Edit's
 * handler.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using PCTLib;
using Utilities;

namespace PCTAlbero {
  public class Denominazione : Edit {
	public Denominazione() {
	  InitializeComponent();
    }
	internal Denominazione(Elemento elemento, System.Windows.Forms.TreeNodeCollection nodi, int nPos, SequenceToplevel parent, GuidaAdAlbero guida)
	  : base(elemento, nodi, nPos, parent, guida) {
	  InitializeComponent();
	  controllaValidita();
	  aggiornaValidita();
	}
	protected internal override void aggiornaContenuto() {
	  if ( _edit == null || _elemento == null )
		return;
	  base.aggiornaContenuto();
	  if ( isPersonaFisica() )
		_lbNome.Text = "Cognome";
	  else
		_lbNome.Text = "Denominazione";
      // For this particular parent element in the "CorsoCausa" category, a combined label
      // overrides the one chosen above.
      if (_parent != null &&
          _parent._elemento._sNome.ToLower() == "istanzarichiestaesecutorietaexart647" && guida.documento.categoria.sNome == "CorsoCausa") {
        _lbNome.Text = "Cognome / Denominazione";
      }
    }
	/// <summary>
	/// Scans the parent's attributes; the first "naturaGiuridica" with a non-empty value decides,
	/// compared upper-cased against the PFI code. With no such attribute the result is false, so
	/// the label becomes "Denominazione".
	/// </summary>
	private bool isPersonaFisica() {
	  if ( _elemento != null )
		foreach ( Elemento attributo in _elemento.padre.attributi )
		  if ( attributo.sNome == "naturaGiuridica" && !string.IsNullOrEmpty(attributo.sValore) )
			return attributo.sValore.ToUpper() == NaturaGiuridica.NatGiur_PFI.Codice;
	  return false;
	}
    /// <summary>
    /// Forwards to Edit's handler so the base text-change logic still runs.
    /// </summary>
    private void _edit_TextChanged(object sender, EventArgs e) {
      editTextChanged(sender, e);
    }
    protected internal override void ImpostaModalitaVisualizzazione() {
      // In read-only mode the toolbar is disabled and the text made read-only; otherwise nothing
      // changes.
      if ( guida.Dati.ModalitàSolaLettura ) {
        _toolbar.Enabled = false;
        _edit.ReadOnly = true;
      }
    }

	#region Windows Form Designer generated code

	private IContainer components;

	protected override void Dispose(bool disposing) {
	  if ( disposing && components != null ) {
		components.Dispose();
	  }
	  base.Dispose(disposing);
	}

	private void InitializeComponent() {
      _pnDisabilitabile.SuspendLayout();
      this.SuspendLayout();
      // 
      // _edit
      // 
      this._edit.TextChanged += new System.EventHandler(this._edit_TextChanged);
      // 
      // Denominazione
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Name = "Denominazione";
      this._pnDisabilitabile.ResumeLayout(false);
      this._pnDisabilitabile.PerformLayout();
      this.ResumeLayout(false);
	}

	#endregion Windows Form Designer generated code
  }
}
