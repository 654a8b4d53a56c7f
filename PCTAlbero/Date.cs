/*
 * Edits an element's date through a DateTimePicker and stores it in the element as a "yyyy-MM-dd"
 * string. The constructor narrows the picker's range from the element's date constraint, then
 * marks the control valid. aggiornaContenuto loads the stored string into the picker, and when
 * there is no value it blanks the display and marks the control invalid. Picking a date writes the
 * value back through dataValueChanged, and elimina clears both. For the element named
 * DataCitazione, the label is changed and the guide's citation date is kept in step.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using PCTLib;
using Utilities;

namespace PCTAlbero {
  public class Date : Controllo {
	private DateTimePicker _data;
	public Date() {
	  InitializeComponent();
	}
	internal Date(Elemento elemento, TreeNodeCollection nodi, int nPos, SequenceToplevel parent, GuidaAdAlbero guida)
	  : base(elemento, nodi, true, parent, guida) {
	  InitializeComponent();
	  // Date constraints are applied only when this rules flag is set; otherwise the picker keeps
	  // its default range.
	  if ( guida.Dati.ValiditàRegole.Dalla333compresaInPoi )
		if ( elemento.VincoloImmissione is Elemento.VincoloValoreData ) {
		  Elemento.VincoloValoreData part = elemento.VincoloImmissione as Elemento.VincoloValoreData;
		  DateTime data = part.LimiteData.Date;
		  switch ( elemento.VincoloImmissione.TipoVincolo ) {
			case Elemento.VincoloValoreImmesso.MinInclusivo: _data.MinDate = data; break;
			// Exclusive bounds are turned into inclusive ones by shifting one day. An exclusive
			// minimum of 10 March gives a MinDate of 11 March, and an exclusive maximum of 10
			// March gives a MaxDate of 9 March.
			case Elemento.VincoloValoreImmesso.MinEsclusivo: _data.MinDate = data.AddDays(1); break;
			case Elemento.VincoloValoreImmesso.MaxInclusivo: _data.MaxDate = data; break;
			case Elemento.VincoloValoreImmesso.MaxEsclusivo: _data.MaxDate = data.AddDays(-1); break;
		  }
		}
	  setValido(true);
	  aggiornaValidita();
      if ( elemento._sNome == DataCitazione ) {
        _lbNome.Text = "Data citazione";
      }
	}
	protected internal override void aggiornaContenuto() {
	  if ( _data == null || _elemento == null )
		return;
	  if ( !string.IsNullOrWhiteSpace(_elemento.sValore) )
		try {
		  _data.Value = DateTime.Parse(_elemento.sValore);
		} catch ( Exception exception ) {
		  // In debug the parse error is logged and rethrown. Otherwise the unparsable string is
		  // replaced by the picker's current date, so the element ends up holding a parseable
		  // value.
		  if ( Utilita.sonoInDebug() ) {
			GestioneErrori.WriteLogError(VarUtilities.LogType.PCT_Generici, exception, false);
			throw;
		  }
		  _elemento.sValore = _data.Value.ToString("yyyy-MM-dd");
		}
      //  Aggiunto valore dalla data alla guida 
      if ( _elemento._sNome == DataCitazione ) {
        guida.Dati.DataCitazione = _data.Value;
      }
      if ( !string.IsNullOrEmpty(_elemento.sValore) ) {
        setValido(true);
      } else {
        // A single-space custom format makes the picker show blank even though it always holds
        // some date. dataValueChanged restores a visible format.
        _data.CustomFormat = " ";
        _data.Format = DateTimePickerFormat.Custom;
        setValido(false);
      }
	  aggiornaValidita();
	}

	#region Windows Form Designer generated code

	private void InitializeComponent() {
	  _data = new DateTimePicker();
	  _pnDisabilitabile.SuspendLayout();
	  SuspendLayout();
	  // 
	  // _lbNome
	  // 
	  _lbNome.Name = "_lbNome";
	  // 
	  // _pnDisabilitabile
	  // 
	  _pnDisabilitabile.Controls.Add(_data);
	  _pnDisabilitabile.Name = "_pnDisabilitabile";
	  _pnDisabilitabile.Controls.SetChildIndex(_data, 0);
	  _pnDisabilitabile.Controls.SetChildIndex(_attributi, 0);
	  // 
	  // _toolbar
	  // 
	  _toolbar.Name = "_toolbar";
	  // 
	  // _attributi
	  // 
	  _attributi.Name = "_attributi";
	  // 
	  // _data
	  // 
	  _data.CustomFormat = " ";
	  _data.Format = DateTimePickerFormat.Custom;
	  _data.Location = new System.Drawing.Point(198, 0);
	  _data.Name = "_data";
	  _data.Size = new System.Drawing.Size(110, 20);
	  _data.TabIndex = 6;
	  _data.ValueChanged += new EventHandler(dataValueChanged);
	  // 
	  // Date
	  // 
	  Name = "Date";
	  _pnDisabilitabile.ResumeLayout(false);
	  ResumeLayout(false);
	}

	#endregion Windows Form Designer generated code
    /// <summary>
    /// Element name that marks the citation date field.
    /// </summary>
    private const string DataCitazione = "Datacitazione";
    #region attività 58A
    /// <summary>
    /// Each picker change stores the date as "yyyy-MM-dd", marks the control valid and switches the
    /// display to day/month/year.
    /// </summary>
    private void dataValueChanged(object sender, EventArgs e) {     
      _data.CustomFormat = "dd/MM/yyyy";
      _elemento.sValore = _data.Value.ToString("yyyy-MM-dd");
      setValido(true);
    }
	#endregion

    protected internal override void elimina(bool forzaSalvataggioDatiPCT, bool isXSChoiceComplessoComboChange, bool ForzaRimozioneCompletaControllo = true) {
	  base.elimina(forzaSalvataggioDatiPCT, isXSChoiceComplessoComboChange, ForzaRimozioneCompletaControllo);
	  // After the base removal the picker is blanked and the value nulled, so a later
	  // aggiornaContenuto takes the empty branch.
	  _data.ResetText();
      _data.CustomFormat = " ";
      _elemento.sValore = null;
	}
    protected internal override void ImpostaModalitaVisualizzazione() {
      if ( guida.Dati.ModalitàSolaLettura ) {
        _toolbar.Enabled = false;
        _data.Enabled = false;
      }
    }
  }
}
