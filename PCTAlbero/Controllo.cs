/*
 * Builds and maintains the Windows Forms editor row for one node of a schema-driven document tree.
 * Each row pairs an Elemento model with a name label, an add/remove/tick toolbar and a panel of
 * attribute rows. The static crea factory first rewrites the Elemento's state, bounds and type
 * according to the document category, the document name and the rule-version flags, and only then
 * picks the concrete subclass to construct. Validity flows upward: a row recomputes its own flags
 * and then calls the same routine on the Controllo three Parent levels above it. Adding or
 * removing occurrences edits the model, then adjusts the heights of the enclosing panels by hand
 * inside SuspendLayout/ResumeLayout pairs, refreshes the sibling buttons and saves the document
 * through the shared GuidaAdAlbero.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Xml.Schema;

using PCTLib;

using Utilities;

namespace PCTAlbero
{
	/// <summary>
	/// Rappresenta uno UserControl base per tutti i controlli che rappresentano gli elementi o attributi.
	/// </summary>
	public class Controllo:UserControl
	{
		#region VARIABILI
		/// <summary>
		/// Il controllo che visualizza quando un campo non è valorizzato.
		/// </summary>
		internal ErrorProvider ErrorProvider;
		/// <summary>
		/// Elemento che rappresenta il modello di questo controllo.
		/// </summary>
		internal Elemento _elemento;
		/// <summary>
		/// SequenceToplevel di scheda padre. Non Tutti i tipi di controllo possono contenere il riferimento
		/// al proprio padre.
		/// </summary>
		protected internal SequenceToplevel _parent;
		/// <summary>
		/// Label presente in tutti i controlli.
		/// </summary>
		protected internal Label _lbNome;
		/// <summary>
		/// Pannello contenitore di eventuali attributi.
		/// </summary>
		protected internal Panel _pnDisabilitabile;
		/// <summary>
		/// ToolBar presente in tutti i controlli, utilizzata per visualizzare le icone per gestire gli elementi.
		/// </summary>
		protected internal ToolBar _toolbar;
		/// <summary>
		/// Pannello contenitore degli attributi di questo controllo
		/// </summary>
		protected internal Panel _attributi;
		/// <summary>
		/// Contener <see cref="Component"/>
		/// </summary>
		private IContainer components;
		/// <summary>
		/// Content validity: the constructor sets it from whether the model value is null, and
		/// setValido overwrites it later. The valido property needs this flag and the next two to
		/// be true together.
		/// </summary>
		protected internal Boolean _bContenutoValido;
		/// <summary>
		/// Recomputed by RicalcolaValiditàAttributi, where only attributes in the USATO state
		/// count. It starts false, so a row reads as invalid until validitaFiglioCambiata has run
		/// once, which the constructor does at its end.
		/// </summary>
		protected internal Boolean _bAttributiValidi;
		/// <summary>
		/// Recomputed by ricalcolaValiditaElementi. The base version simply sets it to true; rows
		/// with child element panels can override that method to fold in their children's validity.
		/// </summary>
		protected internal Boolean _bElementiValidi;
		/// <summary>
		/// Last value applied by setAbilitato. setAbilitato compares against it and skips all work
		/// when the value does not change, except for elements named "stato", which are reprocessed
		/// every time.
		/// </summary>
		protected internal bool _bAbilitato = true;
		/// <summary>
		/// Guida dell'albero a cui appartiene il controllo
		/// </summary>
		public GuidaAdAlbero guida = null;
		/// <summary>
		/// Indica se il controllo è già stato svuotato
		/// </summary>
		public bool _svuotato = false;
		/// <summary>
		/// Utilizzata dai named choice trasformati dalla RicostruisciListe.
		/// </summary>
		private bool _isXSChoiceComplesso = false;
		/// <summary>
		/// Nearest SequenceToplevel whose panels must grow or shrink when an occurrence is added or
		/// removed. GetSequenceTopLevel fills it by walking up the Parent chain and sets it to null
		/// when no such ancestor exists. aggiungi instead falls back to _parent when this row has
		/// not been placed in a container yet.
		/// </summary>
		internal SequenceToplevel stlRicalcoloAltezze = null;
		/// <summary>
		/// ToolTip dei pulsanti sulla ToolBar
		/// </summary>
		public ToolTip _tooltip;
		/// <summary>
		/// The three toolbar buttons never act by themselves: toolbarButtonClick maps each click to
		/// aggiungi, elimina or the tick logic. aggiornaAbilitazioni decides whether the row shows
		/// the add/remove pair or the single tick button.
		/// </summary>
		private ToolBarButton _btAggiungi;
		private ToolBarButton _btElimina;
		private ToolBarButton _btSpunta;
		/// <summary>
		/// Contiene i controlli da ricalcolare l'Height
		/// </summary>
		internal ArrayList lstControlliRicalcoloAltezze = new ArrayList();
		#endregion

		#region COSTRUTTORI
		/// <summary>
		/// Questo costruttore crea un <see cref="Controllo"/>.
		/// </summary>
		protected internal Controllo()
		{
			//
			// Necessario per il supporto di Progettazione Windows Form
			// Aggiungere qualsiasi metodo del costruttore di
			// sotto a InitializeComponent
			//
			InitializeComponent();
		}

		/// <summary>
		/// Questo costruttore crea un <see cref="Controllo"/>.
		/// </summary>
		/// <param name="elemento">L'elemento da cui è generato questo controllo.</param>
		/// <param name="nodi">Nodi parent di questo controllo</param>
		protected Controllo(Elemento elemento, TreeNodeCollection nodi, Boolean bAttributi, SequenceToplevel parent, GuidaAdAlbero albero)
		{
			// The model, the owning top-level sequence and the guide must be stored first, because
			// aggiornaAbilitazioni, crea for the attributes, and validitaFiglioCambiata all read
			// these fields later in this constructor.
			this._elemento = elemento;
			this._parent = parent;
			this.guida = albero;

			//
			// Necessario per il supporto di Progettazione Windows Form
			// Aggiungere qualsiasi metodo del costruttore di
			// sotto a InitializeComponent
			//
			InitializeComponent();

			// All rows share one image list. The indices used elsewhere assume its layout: 0 for
			// add, 1 for remove, 2 and 3 for the ticked and unticked states of the tick button.
			this._toolbar.ImageList = Comuni.ListeDiImmagini.Controllo_Toolbar;

			// Docking to the top stacks sibling rows vertically inside their container panel.
			// Attribute rows are later re-docked to the bottom by the code that adds them.
			this.Dock = DockStyle.Top;

			// The label starts from the beautified model name. Two specific names get an
			// input-format hint appended so the user sees the expected digit layout next to the
			// field.
			String etichetta = Comuni.beautify(elemento.sNome);

			if (etichetta == "Agenzia")
				etichetta += " (Formato: nn/nnn)";
			else if (etichetta == "Vcy")
				etichetta += " (Formato: nnnn)";

			_lbNome.Text = etichetta;

			// An element that belongs to a special sequence carries an extra label suffix, which
			// is appended after any format hint.
			if (_elemento._labelSequenzaSpeciale != "")
			{
				_lbNome.Text += _elemento._labelSequenzaSpeciale;
			}

			// H 28/02/2011      
			if (elemento.sNome == "ProcuraSpecialeSostituzioneRevoca")
			{
				// For this one element the whole label is replaced with an abbreviation, and the
				// full wording goes into the tooltip. Because this happens after the suffix step,
				// any suffix added earlier is discarded.
				_lbNome.Text = "Procura Spec. Sost. Rev.";
				_tooltip.SetToolTip(_lbNome, "Procura Speciale Sostituzione Revoca");
			}
			//FINE H 28/02/2011

			if (elemento.sDescrizione != null)
			{
				// A model description overrides any tooltip set just above, since SetToolTip keeps
				// only the last text for the label. The same description is also shown on the tick
				// button.
				_tooltip.SetToolTip(_lbNome, elemento.sDescrizione);
				_btSpunta.ToolTipText = elemento.sDescrizione;
			}

			// Only a null value marks the content invalid and paints the label in the invalid
			// colour. An empty string counts as valid content at this stage.
			if (elemento.sValore == null)
			{
				_bContenutoValido = false;
				_lbNome.ForeColor = Comuni._coloreInvalido;
			}
			else
				_bContenutoValido = true;

			//Se è un contributo unificato, devo visualizzarlo cmq come un aggiungiElimina
			if (this is ContributoUnificatoPlaceholder)
			{
				// For a new document, the minimum is raised to 1 and the state set to USATO only
				// for the aggiornaAbilitazioni call, so buttons and enabling are computed as for a
				// used, required element. The minimum is then put back to 0, so the model stays
				// removable.
				if (albero._isNewPct)
				{
					elemento._nMinimo = 1;
					elemento.nStato = Elemento.Stato.USATO;

					aggiornaAbilitazioni();
					elemento._nMinimo = 0;

					((ContributoUnificatoPlaceholder)this)._devoEliminarlo = false;
				}
				else if (elemento.nStato == Elemento.Stato.SEGNAPOSTO)
				{
					// For an existing document whose element is still a placeholder, the same
					// temporary raise of the minimum is used, but the row is flagged to be removed
					// later. An element that is already used keeps its own state and is not
					// flagged.
					elemento._nMinimo = 1;
					elemento.nStato = Elemento.Stato.USATO;

					aggiornaAbilitazioni();
					elemento._nMinimo = 0;
					((ContributoUnificatoPlaceholder)this)._devoEliminarlo = true;
				}
				else
				{
					((ContributoUnificatoPlaceholder)this)._devoEliminarlo = false;
					aggiornaAbilitazioni();
				}
			}
			else
			{
				// Every other row computes its buttons and its enabled state straight from the
				// model.
				aggiornaAbilitazioni();
			}


			// «««««««««««««««««««««««««««««««««««««««««««««««««««««««««««««««««««««««««««««««««««««
			// Quest'istruzione aggiunge i controlli per gli attributi.
			// «««««««««««««««««««««««««««««««««««««««««««««««««««««««««««««««««««««««««««««««««««««
			if (bAttributi &&
				elemento.sNome.ToLower() != "dirittireali")		//Blocco introdotto per non visualizzare i controlli
			{													// Ispezione e Trascrizione in DirittiReali.Equiparazione.
				// Attribute rows are built only when the caller asks for them and the element is
				// not named dirittireali. An attribute of CHOICE or SEQUENCE type aborts
				// construction with an exception.
				foreach (Elemento attributo in elemento.attributi)
				{
					if (attributo.nTipo == Elemento.Tipo.CHOICE || attributo.nTipo == Elemento.Tipo.SEQUENCE)
					{
						throw new Exception("Attributo complesso non gestito.");
					}

					// An attribute row is owned by this row when this row is itself a
					// SequenceToplevel; otherwise it inherits this row's own top-level owner.
					Controllo c = Controllo.crea(attributo, nodi, -1, (this is SequenceToplevel) ? (SequenceToplevel)this : _parent, guida, false);

					// ID-token attributes get a row built but never placed in any panel. Their
					// value is filled with a freshly generated ID when empty, and they are marked
					// USATO so the value is written out.
					if (attributo.isId_Token())
					{
						if (String.IsNullOrEmpty(attributo.sValore))
						{
							attributo.sValore = PCTLib.Comuni.generaID();
							attributo.nStato = Elemento.Stato.USATO;
						}
					}
					else
					{
						// Visible attribute rows are indented, docked to the bottom and stacked in
						// the attribute panel. Each one adds its height to _attributi and
						// _pnDisabilitabile. The row itself grows only when its element is USATO,
						// e.g. two 21-pixel attributes on a used element add 42 to all three; on a
						// placeholder only the two panels grow.
						c.indentaLabel();
						c.Dock = DockStyle.Bottom;
						_attributi.Controls.Add(c);
						_attributi.Height += c.Height;

						/* L'algoritmo ricorsivo dei calcoli altezza prevede un calcolo per ogni livello
						* di annidamento, quindi l'altezza del _pnDisabilitabile va aggiornata qui.*/
						_pnDisabilitabile.Height += c.Height;
						if (elemento.nStato == Elemento.Stato.USATO)
							this.Height += c.Height;
					}

				}
			}
			// «««««««««««««««««««««««««««««««««««««««««««««««««««««««««««««««««««««««««««««««««««««

			validitaFiglioCambiata();
		}
		#endregion


		#region METODI
		/// <summary>
		/// Crea il controllo adatto a rappresentare l'elemento indicato.
		/// </summary>
		/// <param name="elemento">Elemento da rappresentare.</param>
		/// <param name="nodi">Nodi parent del controllo.</param>
		/// <param name="nPos">Posizione di inserimento del nodo.</param>
		/// <param name="parent">SequenceToplevel padre.</param>
		/// <param name="albero">Guida dell'albero.</param>
		/// <param name="isXSChoiceComplesso">Indica se il controllo appartiene ad un choice complesso.</param>
		/// <returns>Il controllo creato.</returns>
		public static Controllo crea(Elemento elemento, TreeNodeCollection nodi, int nPos, SequenceToplevel parent, GuidaAdAlbero albero, bool isXSChoiceComplesso = false)
		{
			// Factory for every row. The long run of if blocks below only rewrites the Elemento
			// (state, minimum, nillable flags, type or name); the control-type selection further
			// down reads those values, so new rules must be placed before it.
			Controllo c = null;
			// Almost every rule below is keyed on these two strings and on the rule-version flags
			// of albero.Dati.ValiditàRegole, with names compared sometimes exactly and sometimes
			// case-insensitively.
			String sCategoria = albero.documento.categoria.sNome;
			String sDocumento = albero.documento.name;

			// From this rule version on, the codice fiscale of this notarial deposit is forced
			// into use, and depositoMandato in this act is turned into an EMPTY type, so it later
			// gets an Empty row that carries no value.
			if (albero.Dati.ValiditàRegole.Dalla333compresaInPoi)
			{
				if (elemento.sNome.ToLower() == "codicefiscale" && sCategoria == "Parte-siecic-esecuzioni" && sDocumento == "DepositoRelazioneNotarile")
				{
					elemento.nStato = Elemento.Stato.USATO;
				}
				else if (elemento.sNome == "depositoMandato" && sDocumento == "AttoCostituzioneAvvocato")
				{
					elemento.nTipo = Elemento.Tipo.EMPTY;
				}
			}

			// For these categories, Soggetti becomes an optional, omittable placeholder when the
			// value of the first child of its first child is missing or empty. The null and count
			// checks make an element with no children count as empty.
			if (elemento._sNome == "Soggetti")
			{
				if (sCategoria == "Cur-siecic-concorsuali" || sCategoria == "Cus-siecic-esecuzioni" ||
					sCategoria == "Del-siecic-esecuzioni" || sCategoria.StartsWith("Prof"))
				{
					String valore = "";
					if (elemento.lista != null && elemento.lista.Count > 0)
					{
						Elemento primo = (Elemento)elemento.lista[0];
						if (primo != null && primo.lista.Count > 0)
						{
							Elemento interno = (Elemento)primo.lista[0];
							if (interno != null)
								valore = interno.sValore;
						}
					}
					if (String.IsNullOrEmpty(valore))
					{
						// SEGNAPOSTO together with _nMinimo 0 and both nillable flags is the
						// pattern used throughout this method for an element that starts unticked
						// and may be left out entirely.
						elemento.nStato = Elemento.Stato.SEGNAPOSTO;
						elemento._nMinimo = 0;
						elemento.nillable = true;
						elemento.omitNillable = true;
					}
				}
			}

			if (sCategoria == "Introduttivi-siecic-esecuzioni")
			{
				if (elemento.sNome.ToLower() == "estensioneanagrafica" || elemento.sNome.ToLower() == "datanotificapignoramento")
				{
					// USATO together with isEnabledDisabledByClick false is the pattern for an
					// element that is in use and cannot be unticked: toolbarButtonClick only
					// removes an element on a tick click when that flag is true.
					elemento.nStato = Elemento.Stato.USATO;
					elemento.isEnabledDisabledByClick = false;
				}
			}

			if (sCategoria == "Introduttivi" && elemento.sNome.EqualsIgnoreCase("nazioneProvenienza"))
			{
				elemento.nStato = Elemento.Stato.USATO;
				elemento._nMinimo = 1;
			}

			// Applies the benePignorato rule for esecuzioni acts. Its boolean result is not needed
			// here, only the side effects on minimum and state.
			SetObbligatorietàBenePignorato(albero, elemento);

			// When the first child of datotavolare has no value, the parent of datotavolare
			// becomes a placeholder, so the whole enclosing block starts unticked.
			if (sCategoria == "Introduttivi-siecic-esecuzioni" && elemento.padre != null &&
				elemento.sNome.ToLower() == "datotavolare" && String.IsNullOrEmpty(((Elemento)elemento.lista[0]).sValore))
			{
				elemento.padre.nStato = Elemento.Stato.SEGNAPOSTO;
			}

			// From this rule version on, Sezione under DatiCatastali becomes optional and
			// omittable, regardless of whether it holds a value.
			if (albero.Dati.ValiditàRegole.Dalla364compresaInPoi && elemento.sNome.EqualsIgnoreCase("Sezione") &&
				elemento.padre.sNome.EqualsIgnoreCase("DatiCatastali"))
			{
				elemento.nStato = Elemento.Stato.SEGNAPOSTO;
				elemento._nMinimo = 0;
				elemento.nillable = true;
				elemento.omitNillable = true;
			}

			if (albero.Dati.ValiditàRegole.Dalla364compresaInPoi)
			{
				if (sCategoria.EqualsIgnoreCase("Introduttivi") || sCategoria.EqualsIgnoreCase("Introduttivi-siecic-concorsuali") ||
					sCategoria.EqualsIgnoreCase("Introduttivi-siecic-esecuzioni"))
				{
					// The address of an Avvocato directly under Soggetti is made mandatory for the
					// three introductory categories; the parent and grandparent checks keep other
					// Indirizzo elements untouched.
					if (elemento.sNome.EqualsIgnoreCase("Indirizzo") && elemento.padre != null && elemento.padre.sNome.EqualsIgnoreCase("Avvocato") &&
						elemento.padre.padre != null && elemento.padre.padre.sNome.EqualsIgnoreCase("Soggetti"))
					{
						elemento.nStato = Elemento.Stato.USATO;
						elemento._nMinimo = 1;
					}
				}
			}

			if (albero.Dati.ValiditàRegole.Dalla364compresaInPoi && sCategoria.EqualsIgnoreCase("Parte-siecic-esecuzioni"))
			{
				if (elemento.sNome.EqualsIgnoreCase("Titolo") || elemento.sNome.EqualsIgnoreCase("PrecisazioneCredito"))
				{
					if (elemento.padre != null && elemento.padre.sNome.EqualsIgnoreCase("AttoIntervento"))
					{
						elemento.nStato = Elemento.Stato.USATO;
						elemento._nMinimo = 1;
					}
				}
			}

			// tipologia under partitaTavolare is forced in use and mandatory. The ListEnumeration
			// branch further down explicitly excludes this parent, so this element reaches another
			// branch.
			if (elemento.sNome.EqualsIgnoreCase("tipologia") && elemento.padre.sNome.EqualsIgnoreCase("partitaTavolare"))
			{
				elemento.nStato = Elemento.Stato.USATO;
				elemento.isEnabledDisabledByClick = false;
				elemento._nMinimo = 1;
			}

			if (albero.Dati.ValiditàRegole.Dalla354compresaInPoi && sCategoria.EqualsIgnoreCase("Cur-siecic-concorsuali") &&
				sDocumento.EqualsIgnoreCase("DomandeAmmissione") && elemento.sNome.EqualsIgnoreCase("DataAggiornamento") &&
				elemento.padre != null && elemento.padre.sNome.EqualsIgnoreCase("PrecisazioneCredito"))
			{
				elemento.nStato = Elemento.Stato.USATO;
				elemento._nMinimo = 1;
				elemento.isEnabledDisabledByClick = false;
			}

			if (sCategoria == "Introduttivi-siecic-concorsuali" && elemento.sNome.ToLower() == "estensioneanagrafica")
			{
				elemento.nStato = Elemento.Stato.USATO;
				elemento.isEnabledDisabledByClick = false;
			}

			// Forcing the base type to "date" makes the generic EDIT case below build a Date row
			// for datacitazione.
			if (elemento.sNome.ToLower() == "datacitazione")
			{
				elemento.sTipoBase = "date";
			}

			if (sCategoria == "Introduttivi" && sDocumento == "CitazioneSfratto" && elemento.sNome.ToLower() == "intimazione")
			{
				elemento.nStato = Elemento.Stato.USATO;
				elemento.isEnabledDisabledByClick = false;
			}

			if (elemento.sNome.ToLower() == "relazionenotarile" && sCategoria == "Parte-siecic-esecuzioni" && sDocumento == "DepositoRelazioneNotarile")
			{
				// The relazioneNotarile of this deposit is forced into use only when
				// TipoAttoSceltoInQuestaSessione is 0.
				if (albero.Dati.TipoAttoSceltoInQuestaSessione == 0)
				{
					elemento.nStato = Elemento.Stato.USATO;
				}
			}
			else if (sDocumento.ToLower() == "ricorsodivorzio" || sDocumento.ToLower() == "ricorsoseparazione" ||
					 sDocumento.ToLower() == "modificacondizionidivorzio" || sDocumento.ToLower() == "modificacondizioniseparazione")
			{
				if (elemento.sNome.ToLower() == "cittamatrimonio" || elemento.sNome.ToLower() == "datacelebrazionematrimonio")
				{
					elemento.nStato = Elemento.Stato.USATO;
					elemento.isEnabledDisabledByClick = false;
				}
			}

			// For ControParte under Partecipanti in the listed introductory acts, the Ruolo
			// attribute of the first Destinazione element decides: a value equal to the text with
			// its spaces removed makes the counterpart an optional placeholder, any other value
			// makes it mandatory and impossible to untick.
			if (sCategoria == "Introduttivi" && elemento.padre != null && elemento.padre.sNome == "Partecipanti" && elemento.sNome == "ControParte")
			{
				if (sDocumento == "Citazione" || sDocumento == "CitazioneAppello" || sDocumento == "CitazioneInRiassunzione" ||
					sDocumento == "CitazioneSfratto" || sDocumento == "OpposizioneDecretoIngiuntivo" || sDocumento == "OpposizioneLocazioni" ||
					sDocumento == "Ricorso" || sDocumento == "Ricorso702Bis" || sDocumento == "RicorsoAppello" ||
					sDocumento == "RicorsoDecretoIngiuntivo" || sDocumento == "RicorsoDivorzio" || sDocumento == "RicorsoSeparazione" ||
					sDocumento == "RicorsoOpposizioneDecretoIngiuntivo")
				{
					Elemento destinazione = albero.documento.radice.getElementoRec("Destinazione", true, false);
					Elemento ruolo = destinazione.getAttributo("Ruolo", true);
					if (ruolo.sValore == "Volontaria Giurisdizione".Replace(" ", ""))
					{
						elemento.nStato = Elemento.Stato.SEGNAPOSTO;
						elemento._nMinimo = 0;
					}
					else
					{
						elemento.nStato = Elemento.Stato.USATO;
						elemento._nMinimo = 1;
						elemento.isEnabledDisabledByClick = false;
					}
				}
			}

			// ContributoUnificato of a plain Ricorso becomes optional and omittable when the first
			// Oggetto element found holds exactly this code value.
			if (sCategoria == "Introduttivi" && elemento.padre != null && elemento.padre.sNome == "Ricorso" &&
				elemento.sNome == "ContributoUnificato" && sDocumento == "Ricorso" &&
				albero.documento.radice.getElementoRec("Oggetto", false, false).sValore == "411670")
			{
				elemento.nStato = Elemento.Stato.SEGNAPOSTO;
				elemento._nMinimo = 0;
				elemento.nillable = true;
				elemento.omitNillable = true;
			}

			// RefId starts as a placeholder whose tick button cannot add it, since
			// toolbarButtonClick checks isCheckBoxCheckkabile before calling aggiungi.
			if (elemento._sNome == "RefId")
			{
				elemento.nStato = Elemento.Stato.SEGNAPOSTO;
				elemento.isCheckBoxCheckkabile = false;
			}

			if (elemento.sNome.ToLower() == "rito")
			{
				if (sCategoria == "Introduttivi-siecic-concorsuali" || sCategoria == "Parte-siecic-concorsuali" ||
					sCategoria == "Prof-siecic-concorsuali" || sCategoria == "Cur-siecic-concorsuali")
				{
					elemento.nStato = Elemento.Stato.USATO;
					elemento.isEnabledDisabledByClick = false;
				}
			}

			// Forcing the SEQUENCE type routes these elements through the sequence branch of the
			// final switch unless an earlier branch claims them.
			if (elemento.sNome == "RelazioneQuotate" || elemento.sNome == "Questionario")
			{
				elemento.nTipo = Elemento.Tipo.SEQUENCE;
			}

			if (elemento.sNome.ToLower() == "natoa")
			{
				elemento.sDescrizione = "Nato a";
			}

			if (sCategoria == "Cur-siecic-concorsuali" && sDocumento == "DepositoRapportoRiepilogativoAnte2013" &&
				elemento.sNome.ToLower() == "comitatocreditori")
			{
				elemento.nStato = Elemento.Stato.USATO;
				elemento.isEnabledDisabledByClick = false;
			}

			// In Cur-siecic-concorsuali, comitatocreditori is always locked in use. Before rule
			// version 333, the Inventario reference fields (riferimento under beneImmobile,
			// riferimentoInventario under beneMobile) are locked as well.
			if (sCategoria == "Cur-siecic-concorsuali")
			{
				if (elemento.sNome.ToLower() == "comitatocreditori" ||
					(albero.Dati.ValiditàRegole.FinoAlla333esclusa && elemento.DocumentName == "Inventario" && elemento.padre != null &&
					 ((elemento.padre.sNome == "beneImmobile" && elemento.sNome.ToLower() == "riferimento") ||
					  (elemento.padre.sNome == "beneMobile" && elemento.sNome == "riferimentoInventario"))))
				{
					elemento.nStato = Elemento.Stato.USATO;
					elemento.isEnabledDisabledByClick = false;
				}
			}

			if (sCategoria == "Parte" && elemento.padre != null && elemento.padre.sNome == "IstanzaGenerica" && elemento.sNome == "deposito")
			{
				elemento.nillable = true;
				elemento.omitNillable = true;
				elemento.nStato = Elemento.Stato.SEGNAPOSTO;
			}

			if (sCategoria == "Introduttivi-siecic-esecuzioni" && elemento.padre != null && elemento.padre.sNome == "EstensioneDatiRito" &&
				elemento.sNome == "immobiliare")
			{
				elemento.nillable = true;
				elemento.omitNillable = true;
				elemento.nStato = Elemento.Stato.SEGNAPOSTO;
			}

			if (elemento.DocumentName == "IscrizioneRuoloPignoramento" && elemento.sNome == "Beni" && elemento.padre != null)
			{
				elemento.nStato = Elemento.Stato.USATO;
			}

			if (elemento.padre != null && elemento.padre.sNome == "parte" && elemento.sNome == "codiceFiscale")
			{
				elemento.nStato = Elemento.Stato.USATO;
				elemento.isEnabledDisabledByClick = false;
			}

			if (elemento.padre != null && elemento.DocumentName == "OpposizioneDecretoIngiuntivo")
			{
				if (elemento.padre.sNome == "DatiDecreto")
				{
					if (elemento.sNome.ToLower() == "causa" || elemento.sNome.ToLower() == "decreto" || elemento.sNome.ToLower() == "data")
					{
						elemento.nStato = Elemento.Stato.USATO;
						elemento.isEnabledDisabledByClick = false;
					}
				}
				else if (elemento.padre.sNome == "causa" || elemento.padre.sNome == "decreto")
				{
					if (elemento.sNome == "ufficio")
					{
						elemento.nStato = Elemento.Stato.USATO;
						elemento.isEnabledDisabledByClick = false;
					}
				}
			}

			if (elemento.padre != null && elemento.DocumentName == "CitazioneAppello")
			{
				if (elemento.padre.sNome == "Provvedimento" || elemento.padre.sNome == "Fascicolo")
				{
					if (elemento.sNome == "ufficio")
					{
						elemento.nStato = Elemento.Stato.USATO;
						elemento.isEnabledDisabledByClick = false;
					}
				}
			}

			if (elemento.DocumentName == "Inventario")
			{
				if (elemento.sNome == "Beni" || elemento.sNome == "Escluso")
				{
					elemento.nTipo = Elemento.Tipo.SEQUENCE;
				}
			}

			if (elemento != null && sCategoria == "Cur-siecic-concorsuali")
			{
				if (elemento.sNome == "precisazioneCredito" || elemento.sNome == "ElencoBeni" || elemento.sNome == "Beni")
				{
					elemento.nStato = Elemento.Stato.USATO;
					elemento.isEnabledDisabledByClick = false;
					elemento._nMinimo = 1;
				}
			}

			if (elemento.DocumentName == "Inventario")
			{
				if (elemento.sNome.ToLower() == "benemobile" || elemento.sNome.ToLower() == "beneimmobile")
				{
					// Setting both bounds to 0 for the Inventario goods affects what the model
					// reports as addable and removable, and therefore which toolbar buttons the
					// rows show.
					elemento._nMassimo = 0;
					elemento._nMinimo = 0;
				}
			}

			if (albero.Dati.ValiditàRegole.FinoAlla333esclusa && elemento.DocumentName != "IscrizioneRuoloPignoramento" &&
				elemento.sNome == "numero" && elemento.padre != null && elemento.padre.sNome == "titoloEsecutivo")
			{
				elemento.nStato = Elemento.Stato.USATO;
				elemento._nMinimo = 1;
			}

			if (albero.Dati.ValiditàRegole.FinoAlla333esclusa)
			{
				if (elemento.sNome == "LegaleProcedura" || elemento.sNome == "CompensoCustode")
				{
					if (elemento.padre != null && elemento.padre.sNome == "Prededuzione")
					{
						elemento.nStato = Elemento.Stato.USATO;
						elemento._nMinimo = 1;
					}
				}
			}

			if ((elemento.sNome == "istanze" && elemento.DocumentName == "MemoriaGenerica") ||
				(elemento.sNome == "deposito" && elemento.DocumentName == "IstanzaGenerica"))
			{
				elemento._nMinimo = 0;
				elemento.nStato = Elemento.Stato.SEGNAPOSTO;
				elemento.nillable = true;
				elemento.omitNillable = true;
			}

			if (elemento.sNome == "Identificativo" && elemento.DocumentName == "DomandeAmmissione")
			{
				elemento._nMinimo = 1;
				elemento.nStato = Elemento.Stato.USATO;
			}

			// For each Custode child other than codiceFiscale, the nillable flags are set,
			// omission is disabled, and the state follows the value: empty or null means
			// placeholder with minimum 0, otherwise used with minimum 1.
			if (elemento.sNome == "Custode")
			{
				foreach (Elemento figlio in elemento.lista)
				{
					if (figlio.sNome != "codiceFiscale")
					{
						figlio.nillable = true;
						figlio.omitNillable = true;
						figlio._omitElementOnXML = false;
						if (String.IsNullOrEmpty(figlio.sValore))
						{
							figlio.nStato = Elemento.Stato.SEGNAPOSTO;
							figlio._nMinimo = 0;
						}
						else
						{
							figlio.nStato = Elemento.Stato.USATO;
							figlio._nMinimo = 1;
						}
					}
				}
			}

			// From rule version 358, subalterno under datiCatastali becomes nillable and is
			// removed from the model when its value is null, empty or whitespace only. The row is
			// still created for the removed element below.
			if (albero.Dati.ValiditàRegole.Dalla358compresaInPoi && elemento.sNome.EqualsIgnoreCase("subalterno") &&
				elemento.padre != null && elemento.padre.sNome.EqualsIgnoreCase("datiCatastali"))
			{
				elemento.nillable = true;
				elemento.omitNillable = true;
				if (String.IsNullOrWhiteSpace(elemento.sValore))
				{
					elemento.elimina();
				}
			}

			if (albero.Dati.ValiditàRegole.Dalla358compresaInPoi && sCategoria == "Introduttivi-siecic-esecuzioni" &&
				elemento.sNome.EqualsIgnoreCase(albero.documento.categoria.ControParteConvenuto))
			{
				elemento.nStato = Elemento.Stato.USATO;
				elemento._nMinimo = 1;
			}

			// Children of these parents have their names cut to the first 19 characters, e.g. a
			// 25-character name keeps characters 0 to 18. Later name comparisons see the shortened
			// name.
			if (elemento.padre != null)
			{
				if (elemento.padre.sNome == "DepositoRapportoImmobiliareFinale" || elemento.padre.sNome == "Acconto" ||
					elemento.padre.sNome == "Uscite" || elemento.padre.sNome == "SpeseDiLiquidazione" || elemento.padre.sNome == "DatiGenerali")
				{
					if (elemento.sNome.Length > 19 && elemento.sNome != "DepositoRapportoImmobiliareFinale")
					{
						elemento.sNome = elemento.sNome.Substring(0, 19);
					}
				}
			}

			// Scelta del tipo di controllo da creare
			if (albero.Dati.ValiditàRegole.FinoAlla333esclusa && elemento.sNome == "parte" && elemento.padre != null &&
				elemento.padre.sNome == "depositoMemorie" && sDocumento == "AttoGenerico" && sCategoria == "Parte-siecic-concorsuali")
			{
				// Control-type selection: the first matching branch wins, so the narrow,
				// category-specific cases sit before the general name tests, and the switch on
				// nTipo at the end handles everything else.
				c = new Denominazione(elemento, nodi, nPos, parent, albero);
			}
			else if (albero.Dati.ValiditàRegole.Dalla368compresaInPoi && sCategoria == "Del-siecic-esecuzioni" &&
				sDocumento.EqualsIgnoreCase("DepositoSemplice") && elemento.sNome.EqualsIgnoreCase("istanzaLiquidazioneProfessionistaDelegato"))
			{
				c = new Empty(elemento, nodi, nPos, parent, albero);
			}
			else if (albero.Dati.ValiditàRegole.Dalla368compresaInPoi && elemento.sNome.EqualsIgnoreCase("Aggiudicatario") &&
				sDocumento.EqualsIgnoreCase("AggiudicazioneLotto") && elemento.padre != null && elemento.padre.sNome.EqualsIgnoreCase("SenzaIncanto"))
			{
				c = new ParteRappresentata(elemento, nodi, nPos, parent, albero);
			}
			else if (elemento.sNome == "DomiciliazioneDifensore" && sCategoria == "Introduttivi-cassazione")
			{
				c = new SequencePlaceholder(elemento, nodi, nPos, parent, albero);
			}
			else if (elemento.sNome.EqualsIgnoreCase("codVestanet"))
			{
				c = new Edit(elemento, nodi, nPos, parent, albero);
			}
			else if (sCategoria == "Introduttivi-cassazione" && elemento.sNome == "codiceFiscale" && elemento.padre != null &&
				elemento.padre.sNome == "DomiciliazioneDifensore")
			{
				elemento.nStato = Elemento.Stato.USATO;
				elemento._nMinimo = 1;
				c = new CodiceFiscaleLista(elemento, nodi, nPos, parent, albero, CodiceFiscaleLista.Filtro.AVVOCATI);
			}
			else if (sCategoria == "Introduttivi-cassazione" && elemento.padre != null && elemento.padre.sNome == "DomiciliazioneDifensore" &&
				(elemento.sNome == "domiciliatario" || elemento.sNome == "difensore" || elemento.sNome == "pressoCorteCassazione" || elemento.sNome == "exArt135"))
			{
				c = new CheckBox(elemento, nodi, nPos, parent, albero);
			}
			else if (sCategoria == "Introduttivi-cassazione" && elemento.padre != null && elemento.padre.sNome == "TipoRicorso" && elemento.sTipoBase == null)
			{
				// Children of TipoRicorso without a base type become invisible zero-height Empty
				// rows, so they still exist in the model and the tree but take no screen space.
				elemento.nTipo = Elemento.Tipo.EMPTY;
				c = new Empty(elemento, nodi, nPos, parent, albero);
				c.Height = 0;
				c.Visible = false;
			}
			else if (sDocumento.EqualsIgnoreCase("DepositoRapportoImmobiliareFinale") && elemento.padre != null &&
				elemento.padre.sNome.EqualsIgnoreCase("Creditori") && elemento.sNome.EqualsIgnoreCase("TitoloCredito"))
			{
				// The Creditori TitoloCredito values are sorted with the shared code comparer
				// before the combo is built, so the options appear in that order.
				elemento.lista.Sort(new Comuni.CodeComparer());
				c = new ComboEnumeration(elemento, nodi, nPos, parent, albero);
			}
			else if (albero.Dati.ValiditàRegole.Dalla359compresaInPoi && elemento.padre != null &&
				elemento.padre.sNome.EqualsIgnoreCase("TipoIstante") && elemento.sNome.EqualsIgnoreCase("parte"))
			{
				c = new ComboEnumeration(elemento, nodi, nPos, parent, albero);
			}
			else if (albero.Dati.ValiditàRegole.Dalla359compresaInPoi && elemento.sNome.EqualsIgnoreCase("TipoIstante"))
			{
				c = new Empty(elemento, nodi, nPos, parent, albero);
			}
			else if (elemento.sNome == "parte" && sDocumento == "AttoGenerico" &&
				(sCategoria == "Parte-siecic-esecuzioni" || sCategoria == "Parte-siecic-concorsuali"))
			{
				c = new Empty(elemento, nodi, nPos, parent, albero);
			}
			else if (elemento.DocumentName == "Inventario" && (elemento.sNome == "Beni" || elemento.sNome == "Escluso"))
			{
				c = new SequencePlaceholder(elemento, nodi, nPos, parent, albero);
			}
			else if (elemento.sNome == "depositoPianoRiparto")
			{
				c = new Empty(elemento, nodi, nPos, parent, albero);
			}
			else if (sCategoria == "Introduttivi-siecic-esecuzioni" && elemento.sNome.ToLower() == "debitore")
			{
				c = new DebitoreIscRuoloPignoramento(elemento, nodi, nPos, parent, albero);
			}
			else if (elemento.sNome.ToLower() == "indicebusta")
			{
				c = new Empty(elemento, nodi, nPos, parent, albero);
				c.Height = 0;
				c.Visible = false;
				elemento.nStato = Elemento.Stato.USATO;
			}
			else if ((elemento.nTipo != Elemento.Tipo.EMPTY && elemento.sNome.EqualsIgnoreCase("Altri dati") && elemento.padre != null && elemento.padre.sNome.EqualsIgnoreCase("delegatoDa")) ||
				(elemento.sNome.EqualsIgnoreCase("Beneficiario") && sDocumento.EqualsIgnoreCase("RicorsoAmministrazioneSostegno")) ||
				(elemento.sNome.EqualsIgnoreCase("SottopostoTSO") && sDocumento.EqualsIgnoreCase("TrattamentoSanitarioObbligatorio")) ||
				(elemento.sNome.EqualsIgnoreCase("DatiDefunto") && sDocumento.EqualsIgnoreCase("Successioni")) ||
				(elemento.sNome.EqualsIgnoreCase("Amministrazione") && sCategoria.EqualsIgnoreCase("Parte") && sDocumento.EqualsIgnoreCase("IstanzaGenerica")) ||
				elemento.sNome == albero.documento.categoria.ParteAttore ||
				elemento.sNome == albero.documento.categoria.ControParteConvenuto ||
				elemento.sNome.EqualsIgnoreCase("sportelloprossimita") ||
				elemento.sNome == "Chiamato" ||
				(elemento.sNome == "Altro" && elemento.padre.sNome != "Attivo" && elemento.padre.sNome != "Entrate") ||
				elemento.sNome == "Proprieta" || elemento.sNome == "SoggettoFavore" || elemento.sNome == "SoggettoContro" ||
				(elemento.sNome == "Anagrafica" && (sCategoria == "Parte-siecic-concorsuali" || sCategoria == "Parte-siecic-esecuzioni" ||
													 sCategoria == "Prof-siecic-esecuzioni" || sCategoria == "Prof-siecic-concorsuali")) ||
				(sCategoria == "Del-siecic-esecuzioni" && elemento.padre != null && elemento.padre.sNome == "Parti" &&
				 (elemento.sNome == "Debitori" || elemento.sNome == "Creditori")) ||
				(albero.Dati.ValiditàRegole.Dalla333compresaInPoi &&
				 (elemento.sNome == "CoadiutoriNominati" ||
				  (sCategoria == "Del-siecic-esecuzioni" && (elemento.sNome == "Offerente" || elemento.sNome == "Aggiudicatario")))))
			{
				// All these names and contexts are shown as party placeholders. The test also
				// matches when the name equals the category's configured ParteAttore or
				// ControParteConvenuto names.
				c = new PartePlaceholder(elemento, nodi, nPos, parent, albero);
			}
			else if (albero.Dati.ValiditàRegole.Dalla333compresaInPoi && albero.Dati.ValiditàRegole.FinoAlla367Compresa &&
				sCategoria == "Del-siecic-esecuzioni" && elemento.sNome == "codiceFiscale" && elemento.padre != null &&
				elemento.padre.sNome == "Aggiudicatario" && elemento.padre.padre != null && elemento.padre.padre.sNome != "ConIncanto")
			{
				c = new CodiceFiscaleLista(elemento, nodi, nPos, parent, albero, CodiceFiscaleLista.Filtro.CLIENTE);
			}
			else if (elemento.sNome.EqualsIgnoreCase("dirittireali"))
			{
				c = new DirittiReali(elemento, nodi, nPos, parent, albero);
			}
			else if (elemento.sNome == "Avvocato" ||
				(sCategoria.EqualsIgnoreCase("Parte") && (elemento.sNome.EqualsIgnoreCase("Funzionario") || elemento.sNome.EqualsIgnoreCase("Funzionari"))))
			{
				c = new AvvocatoPlaceholder(elemento, nodi, nPos, parent, albero);
			}
			else if (elemento.sNome == "Fascicolo" ||
				(elemento.sNome == "Provvedimento" && (elemento.DocumentName == "CitazioneAppello" || elemento.DocumentName == "CitazioneInRiassunzione")))
			{
				c = new SequencePlaceholder(elemento, nodi, nPos, parent, albero);
			}
			else if (elemento._sNome.EqualsIgnoreCase("grado"))
			{
				c = new ComboEnumeration(elemento, nodi, nPos, parent, albero);
			}
			else if (elemento.sDerivaDa == "TipologiaPrivilegio")
			{
				c = new ListEnumeration(elemento, nodi, parent, albero, false);
			}
			else if (elemento.sNome == "parteRappresentata" ||
				(elemento.sNome == "parte" && elemento.padre.sNome != "IstanzaRichiestaEsecutorietaExArt647" &&
				 elemento.padre.sNome != "depositoIstanza41TUB" && elemento.padre.sNome != "depositoRinunciaEsecuzione" &&
				 elemento.padre.sNome != "depositoRinunciaMandato"))
			{
				if (sDocumento == "AttoRichiestaVisibilita")
				{
					elemento.nStato = Elemento.Stato.USATO;
					// In AttoRichiestaVisibilita the parte row is hidden: the element is marked
					// used, and its ref attribute is copied from the ID attribute of the first
					// Parte element under the root, so the reference is filled without user input.
					elemento.getAttributo("ref", false).sValore = elemento.getRadice().getElementoRec("Parte", false, false).getAttributo("ID", false).sValore;
					c = new Empty(elemento, nodi, nPos, parent, albero);
					c.Height = 0;
					c.Visible = false;
				}
				else
				{
					c = new ParteRappresentata(elemento, nodi, nPos, parent, albero);
				}
			}
			else if (elemento.nTipo == Elemento.Tipo.EDIT && elemento.sNome == "domanda")
			{
				if (albero.Dati.ValiditàRegole.Dalla333compresaInPoi && sDocumento == "AttoCostituzioneNuovoAvvocato" && sCategoria == "Parte")
				{
					elemento._nMinimo = 0;
					elemento.nillable = true;
					elemento.omitNillable = true;
				}
				c = new EditMultiLine(elemento, nodi, nPos, parent, albero);
			}
			else if (elemento.sNome == "Atto" && elemento.padre != null && elemento.padre.sNome == "Provenienza")
			{
				c = new EditMultiLine(elemento, nodi, nPos, parent, albero);
			}
			else if ((elemento.sNome == "ref" && albero != null &&
					  (sDocumento == "IscrizioneRuoloPignoramento" ||
					   (sCategoria.EqualsIgnoreCase("Introduttivi-siecic-concorsuali") && elemento.padre.sNome.EqualsIgnoreCase("DatiDebitore")) ||
					   sDocumento.EqualsIgnoreCase("IscrizioneRuoloPrefallimentare") ||
					   sDocumento == "DomandeAmmissione" || sDocumento == "Rivendicazione" || sDocumento == "DomandaInsinuazione" ||
					   sDocumento == "SostituzioneDomande" || sDocumento == "ElencoDomande")) ||
					 elemento.sNome.EqualsIgnoreCase("parteDelegante"))
			{
				c = new ParteRappresentata(elemento, nodi, nPos, parent, albero);
			}
			else if (sCategoria == "Cur-siecic-concorsuali" && sDocumento == "DepositoRapportoRiepilogativo" && elemento.padre != null &&
				(elemento.sNome == "Nome" || elemento.sNome == "Cognome" || elemento.sNome == "CodiceFiscale") &&
				(elemento.padre.sNome == "Fallito" || elemento.padre.sNome == "Soci" || elemento.padre.sNome == "GiudiceDelegato" ||
				 elemento.padre.sNome == "GiudiciPrecedenti" || elemento.padre.sNome == "Curatore" || elemento.padre.sNome == "Creditore" ||
				 elemento.padre.sNome == "IncaricatoVendita"))
			{
				// Each of these three names builds its row on a sibling chosen by fixed position
				// in the parent's list: Nome uses lista[2] as a CodiceFiscaleLista, Cognome uses
				// lista[0], and CodiceFiscale uses lista[1]. The correct result depends on the
				// schema order of those siblings.
				if (elemento.sNome == "Nome")
					c = new CodiceFiscaleLista((Elemento)elemento.padre.lista[2], nodi, nPos, parent, albero, CodiceFiscaleLista.Filtro.CLIENTE);
				else if (elemento.sNome == "Cognome")
					c = new Edit((Elemento)elemento.padre.lista[0], nodi, nPos, parent, albero);
				else if (elemento.sNome.ToLower() == "codicefiscale")
					c = new Edit((Elemento)elemento.padre.lista[1], nodi, nPos, parent, albero);

				// The row is bound to a sibling element, so its content is refreshed from that
				// element right after construction.
				c.aggiornaContenuto();
			}
			else if (sCategoria == "Introduttivi-siecic-esecuzioni" && elemento.padre != null && elemento.padre.sNome == "Custode" &&
				(elemento.sNome.ToLower() == "nome" || elemento.sNome.ToLower() == "cognome" || elemento.sNome.ToLower() == "codicefiscale" ||
				 elemento.sNome.ToLower() == "via" || elemento.sNome.ToLower() == "civico" || elemento.sNome.ToLower() == "cap" ||
				 elemento.sNome.ToLower() == "localita" || elemento.sNome.ToLower() == "provincia" || elemento.sNome.ToLower() == "nazione"))
			{
				// Same positional remapping for the nine Custode fields, e.g. "via" builds a
				// CodiceFiscaleLista over lista[8], "civico" an Edit over lista[6], "nome" a
				// Provincia over lista[4], and "codicefiscale" a Nazione over lista[5].
				String nomeCampo = elemento.sNome.ToLower();
				if (nomeCampo == "via")
					c = new CodiceFiscaleLista((Elemento)elemento.padre.lista[8], nodi, nPos, parent, albero, CodiceFiscaleLista.Filtro.CLIENTE);
				else if (nomeCampo == "civico")
					c = new Edit((Elemento)elemento.padre.lista[6], nodi, nPos, parent, albero);
				else if (nomeCampo == "cap")
					c = new Edit((Elemento)elemento.padre.lista[7], nodi, nPos, parent, albero);
				else if (nomeCampo == "localita")
					c = new Edit((Elemento)elemento.padre.lista[0], nodi, nPos, parent, albero);
				else if (nomeCampo == "provincia")
					c = new Edit((Elemento)elemento.padre.lista[1], nodi, nPos, parent, albero);
				else if (nomeCampo == "nazione")
					c = new Edit((Elemento)elemento.padre.lista[2], nodi, nPos, parent, albero);
				else if (nomeCampo == "cognome")
					c = new Edit((Elemento)elemento.padre.lista[3], nodi, nPos, parent, albero);
				else if (nomeCampo == "nome")
					c = new Provincia((Elemento)elemento.padre.lista[4], nodi, nPos, parent, albero);
				else if (nomeCampo == "codicefiscale")
					c = new Nazione((Elemento)elemento.padre.lista[5], nodi, nPos, parent, albero);

				c.aggiornaContenuto();
			}
			else if (elemento.sNome == "refBene" ||
				(albero.Dati.ValiditàRegole.Dalla333compresaInPoi && elemento.sNome == "ref" && elemento.padre != null && elemento.padre._sNome == "DirittiReali"))
			{
				c = new RefBene(elemento, nodi, nPos, parent, albero);
			}
			else if (elemento.sNome == "Importo" &&
				((elemento.padre != null && elemento.padre.sNome.EqualsIgnoreCase("contributounificato")) || sCategoria == "Parte-cassazione"))
			{
				c = new ImportoContributoUnificato(elemento, nodi, nPos, parent, albero);
			}
			else if ((sCategoria == "Parte-cassazione" && elemento.sNome.EqualsIgnoreCase("daticontributo")) ||
				elemento.sNome.EqualsIgnoreCase("contributounificato"))
			{
				c = new ContributoUnificatoPlaceholder(elemento, nodi, nPos, parent, albero);
			}
			else if (elemento.sDerivaDa == "CodiceOggetto")
			{
				c = new Oggetto(elemento, nodi, parent, albero);
			}
			else if (elemento.sNome == "provincia" || elemento.sNome == "Provincia")
			{
				c = new Provincia(elemento, nodi, nPos, parent, albero);
			}
			else if (elemento.sNome.ToLower() == "nazione" || elemento.sNome.EqualsIgnoreCase("nazioneProvenienza"))
			{
				c = new Nazione(elemento, nodi, nPos, parent, albero);
			}
			else if (elemento.sNome == "ruolo")
			{
				c = new Ruolo(elemento, nodi, nPos, parent, albero);
			}
			else if (elemento.sNome == "classe")
			{
				c = new ListEnumeration(elemento, nodi, parent, albero, false);
			}
			else if (elemento.sNome == "tipologia" &&
				(elemento.sDerivaDa == "TipologiaBeneMobile" ||
				 (elemento.sDerivaDa == null && !elemento.padre.sNome.EqualsIgnoreCase("partitaTavolare") &&
				  ((sCategoria == "Introduttivi-siecic-esecuzioni" && elemento.padre.sNome.ToLower() != "datidenuncia") ||
				   sCategoria == "Parte-siecic-concorsuali" ||
				   (sCategoria == "Cur-siecic-concorsuali" && elemento.DocumentName.ToLower() != "depositorelazioneiniziale" &&
					elemento.padre.sNome.ToLower() != "professionisti" && elemento.padre.sNome.ToLower() != "garanzie" &&
					elemento.padre.sNome.ToLower() != "aggiungi /rimuovielemento" && elemento.padre.sNome.ToLower() != "entrate" &&
					elemento.padre.sNome.ToLower() != "uscite")))))
			{
				c = new ListEnumeration(elemento, nodi, parent, albero, true);
			}
			else if (elemento.sNome == "ValoreCausa")
			{
				c = new ValoreCausa(elemento, nodi, nPos, parent, albero, true);
			}
			else if (elemento.sDerivaDa == "Valuta" || elemento.sNome == "Stimato" || elemento.sNome == "DaRealizzare" ||
				elemento.sNome == "Realizzato" || elemento.sNome == "Saldo" || elemento.sNome == "SpesePrededuzione" ||
				elemento.sNome == "SpeseGiustizia" || elemento.sNome == "SpeseAmministrazione" || elemento.sNome == "CompensiCuratore" ||
				elemento.sNome == "Privilegio" || elemento.sNome == "Valore" || elemento.sNome == "TotaleIpotecari" ||
				elemento.sNome == "TotalePrivilegiSpeciali" || elemento.sNome == "TotalePrivilegiGenerali" ||
				elemento.sNome == "TotaleChirografari" || elemento.sNome == "Entrata" || elemento.sNome == "Uscita")
			{
				c = new Valuta(elemento, nodi, nPos, parent, albero);
			}
			else if (elemento.sNome.ToLower() == "codicefiscale")
			{
				// Codice fiscale selection in two steps. The outer test decides whether the field
				// is one of the listed contexts; outside them the row is a CodiceFiscalePIva.
				// Inside, the inner test picks a pick-list row; the remaining contexts get
				// CodiceFiscalePIva from rule version 358 on, and CodiceFiscale before it.
				String sDoc = elemento.DocumentName.ToLower();

				if ((sCategoria == "CorsoCausa" && elemento.padre != null && elemento.padre.sNome.ToLower() == albero.documento.categoria.ParteAttore.ToLower() &&
					 elemento.padre.nTipo == Elemento.Tipo.CHOICE && elemento.padre.lista != null && elemento.padre.lista.Count == 2) ||
					(sCategoria == "CorsoCausa" && elemento.padre != null && elemento.padre.sNome == "ctu") ||
					((sCategoria == "Prof-siecic-esecuzioni" || sCategoria == "Del-siecic-esecuzioni" || sCategoria == "Cur-siecic-concorsuali") &&
					 (elemento.padre._sNome.ToLower() == "creditore" || elemento.padre._sNome.ToLower() == "debitore" || elemento.padre._sNome.ToLower() == "comproprietario")) ||
					(sCategoria == "Cur-siecic-concorsuali" && sDoc == "depositorendiconto") ||
					(sCategoria == "Cur-siecic-concorsuali" && sDoc == "progettodistribuzione") ||
					(sCategoria == "Cur-siecic-concorsuali" && sDoc == "integrazionedocumentale") ||
					(sCategoria == "Cur-siecic-concorsuali" && sDoc == "annullamentodomande") ||
					(sCategoria == "Parte-siecic-esecuzioni" && sDoc == "attocostituzioneavvocato" && elemento.padre != null && elemento.padre.sNome.ToLower() == "riferimento") ||
					(sCategoria == "Parte-siecic-esecuzioni" && sDoc == "attogenerico") ||
					(sCategoria == "Parte-siecic-esecuzioni" && sDoc == "istanzaassegnazione") ||
					(sCategoria == "Parte-siecic-esecuzioni" && sDoc == "istanzadistribuzione") ||
					(sCategoria == "Parte-siecic-esecuzioni" && sDoc == "istanzavendita") ||
					(sCategoria == "Parte-siecic-esecuzioni" && sDoc == "notaprecisazionecredito") ||
					(sCategoria == "Parte-siecic-esecuzioni" && sDoc == "rinunciadebitori") ||
					(sCategoria == "Parte-siecic-esecuzioni" && sDoc == "attorichiestavisibilita" && elemento.padre != null && elemento.padre.sNome.ToLower() == "parte") ||
					(sCategoria == "Parte-siecic-esecuzioni" && sDoc == "sostituzionecreditore" && elemento.padre != null && elemento.padre.sNome.ToLower() == "creditore") ||
					(sCategoria == "Parte-siecic-esecuzioni" && sDoc == "attointervento" && elemento.padre != null && elemento.padre._sNome.ToLower() == "debitore") ||
					(sCategoria == "Parte-siecic-concorsuali" && sDoc == "attogenerico") ||
					(sCategoria == "Parte-siecic-concorsuali" && sDoc == "attocostituzioneavvocato" && elemento.padre != null && elemento.padre.sNome.ToLower() == "riferimento") ||
					(elemento.CategoriaAtto == "Del-siecic-esecuzioni" && elemento.DocumentName.EqualsIgnoreCase("AggiudicazioneLotto")) ||
					(elemento.CategoriaAtto == "Del-siecic-esecuzioni" && sDoc == "progettodistribuzione") ||
					(sCategoria == "Parte-cassazione" && sDoc == "integrazioneanagrafica" && elemento.padre != null && elemento.padre.sNome.ToLower() == "riferimento") ||
					(sCategoria == "Introduttivi-siecic-esecuzioni" && elemento.padre != null && elemento.padre.sNome.ToLower() != "parte" &&
					 elemento.padre.sNome.ToLower() != "controparte" && elemento.padre.sNome.ToLower() != "altro" && elemento.padre.sNome.ToLower() != "avvocato"))
				{
					if ((sCategoria == "Parte-siecic-esecuzioni" && sDoc == "attogenerico") ||
						(sCategoria == "Parte-siecic-concorsuali" && sDoc == "attogenerico" && elemento.padre != null && elemento.padre.sNome == "parte") ||
						(sCategoria == "Parte-siecic-esecuzioni" && sDoc == "istanzavendita") ||
						(sCategoria == "Parte-siecic-esecuzioni" && sDoc == "attorichiestavisibilita" && elemento.padre != null && elemento.padre.sNome.ToLower() == "parte") ||
						(sCategoria == "Parte-siecic-esecuzioni" && sDoc == "sostituzionecreditore" && elemento.padre != null && elemento.padre.sNome.ToLower() == "creditore") ||
						(sCategoria == "Parte-siecic-esecuzioni" && sDoc == "notaprecisazionecredito") ||
						(sCategoria == "Parte-siecic-esecuzioni" && sDoc == "rinunciadebitori") ||
						((sCategoria == "Parte-siecic-esecuzioni" || sCategoria == "Parte-siecic-concorsuali") &&
						 sDoc == "attocostituzioneavvocato" && elemento.padre != null && elemento.padre.sNome.ToLower() == "riferimento") ||
						(sCategoria == "Parte-siecic-esecuzioni" && sDoc == "istanzadistribuzione") ||
						(sCategoria == "Parte-siecic-esecuzioni" && sDoc == "istanzaassegnazione") ||
						(sCategoria == "Cur-siecic-concorsuali" && sDoc == "integrazionedocumentale") ||
						(sCategoria == "Cur-siecic-concorsuali" && sDoc == "annullamentodomande") ||
						(sCategoria == "CorsoCausa" && elemento.padre != null && elemento.padre.sNome == "ctu") ||
						(sCategoria == "Parte-siecic-esecuzioni" && sDoc == "attointervento" && elemento.padre != null && elemento.padre._sNome.ToLower() == "debitore") ||
						((sCategoria == "Prof-siecic-esecuzioni" || sCategoria == "Del-siecic-esecuzioni" || sCategoria == "Cur-siecic-concorsuali") &&
						 (elemento.padre._sNome.ToLower() == "creditore" || elemento.padre._sNome.ToLower() == "debitore" || elemento.padre._sNome.ToLower() == "comproprietario")) ||
						elemento.IsListaEsecuzioni(albero.documento))
					{
						// The pick list is filtered on clients, except in attocostituzioneavvocato
						// acts or under riferimentoavvocato, where it is filtered on lawyers.
						if (sDoc != "attocostituzioneavvocato" && elemento.padre != null && elemento.padre._sNome.ToLower() != "riferimentoavvocato")
							c = new CodiceFiscaleLista(elemento, nodi, nPos, parent, albero, CodiceFiscaleLista.Filtro.CLIENTE);
						else
							c = new CodiceFiscaleLista(elemento, nodi, nPos, parent, albero, CodiceFiscaleLista.Filtro.AVVOCATI);
					}
					else if (albero.Dati.ValiditàRegole.Dalla358compresaInPoi)
					{
						c = new CodiceFiscalePIva(elemento, nodi, nPos, parent, albero);
					}
					else
					{
						c = new CodiceFiscale(elemento, nodi, nPos, parent, albero);
					}
				}
				else
				{
					c = new CodiceFiscalePIva(elemento, nodi, nPos, parent, albero);
				}
			}
			else if (elemento.sNome == "denominazione")
			{
				c = new Denominazione(elemento, nodi, nPos, parent, albero);
			}
			else if (elemento.sNome == "Comune" && elemento.sTipoBase != "boolean" && sDocumento == "CitazioneSfratto")
			{
				c = new ComuneCodIstat(elemento, nodi, nPos, parent, albero);
			}
			else if ((elemento.sNome == "Capoluogo" || elemento.sNome == "Comune") && elemento.sTipoBase != "boolean")
			{
				c = new Edit(elemento, nodi, nPos, parent, albero);
			}
			else if (elemento.sNome == "ufficio")
			{
				if (elemento.padre != null)
				{
					// An ufficio under one of these parents, or any ufficio in ricorsodivorzio,
					// gets a Destinazione row; under causa, destinazione, decreto, provvedimento
					// or fascicolo it is also made mandatory. Every other ufficio is a plain Edit.
					if (elemento.padre._sNome.ToLower() == "destinazione" || elemento.padre._sNome.ToLower() == "decreto" ||
						elemento.padre._sNome.ToLower() == "causa" || elemento.padre._sNome == "Sentenza" ||
						elemento.padre._sNome.ToLower() == "riferimentomerito" || elemento.padre._sNome == "numeroRicorso" ||
						elemento.padre._sNome.ToLower() == "procedimento" || elemento.padre._sNome.ToLower() == "riferimentocausa" ||
						elemento.padre._sNome.ToLower() == "provvedimento" || elemento.padre._sNome.ToLower() == "fascicolo" ||
						sDocumento.ToLower() == "ricorsodivorzio")
					{
						if (elemento.padre.sNome.ToLower() == "causa" || elemento.padre.sNome.ToLower() == "destinazione" ||
							elemento.padre.sNome.ToLower() == "decreto" || elemento.padre.sNome.ToLower() == "provvedimento" ||
							elemento.padre.sNome.ToLower() == "fascicolo")
						{
							elemento.nStato = Elemento.Stato.USATO;
							elemento._nMinimo = 1;
						}
						c = new Destinazione(elemento, nodi, parent, albero);
					}
					else
					{
						c = new Edit(elemento, nodi, nPos, parent, albero);
					}
				}
				else
				{
					c = new Edit(elemento, nodi, nPos, parent, albero);
				}
			}
			else if ((elemento.sNome.ToLower() == "separazionegiudiziale" || elemento.sNome.ToLower() == "separazioneconsensuale") &&
				sCategoria == "Introduttivi")
			{
				c = new SequencePlaceholder(elemento, nodi, nPos, parent, albero);
			}
			else if (elemento.sNome.ToLower() == "tipo" && elemento.sDerivaDa != null && elemento.sDerivaDa.ToLower() == "tipodivorzio")
			{
				c = new ComboEnumeration(elemento, nodi, nPos, parent, albero);
				if (elemento.DocumentName.ToLower() == "modificacondizioniseparazione")
				{
					// In this act the divorce-type combo is removed again at once, without saving,
					// and its label is cleared, so it is created only to be taken out of the
					// document.
					c.elimina(false);
					c._lbNome.Text = "";
				}
			}
			else if (elemento.padre != null && sCategoria == "Introduttivi" && elemento.DocumentName.ToLower() == "modificacondizioniseparazione" &&
				elemento.sNome.ToLower() == "datidivorzio")
			{
				// The divorce data block of this act reuses the NamedChoice row with its combo
				// hidden and a relabelled caption.
				c = new NamedChoice(elemento, nodi, nPos, parent, albero);
				((NamedChoice)c)._comboChoice.Visible = false;
				c._lbNome.Text = "Dati separazione";
			}
			else if (elemento.padre != null && sCategoria == "Introduttivi" && elemento.DocumentName.ToLower() == "modificacondizioniseparazione" &&
				elemento.padre.sNome.ToLower() == "datidivorzio" && elemento._sNome.ToLower() == "congiunto")
			{
				c = new NamedChoice(elemento, nodi, nPos, parent, albero);
				c._lbNome.Text = "Tipo";
			}
			else if (elemento.sNome.ToLower() == "capitalizzazione" &&
				(sCategoria == "Introduttivi-siecic-esecuzioni" || sCategoria == "Parte-siecic-esecuzioni" ||
				 sCategoria == "Parte-siecic-concorsuali" || sCategoria == "Cur-siecic-concorsuali"))
			{
				c = new ComboEnumeration(elemento, nodi, nPos, parent, albero);
			}
			else if (sCategoria == "Cur-siecic-concorsuali" &&
				(elemento.sNome.ToLower() == "professionisti" || elemento.sNome.ToLower() == "liquidi" || elemento.sNome.ToLower() == "attivo" ||
				 elemento.sNome.ToLower() == "passivo" || elemento.sNome.ToLower() == "causecorso" || elemento.sNome.ToLower() == "pianiriparto" ||
				 elemento.sNome.ToLower() == "risultatogestione" || elemento.sNome.ToLower() == "attichiusura"))
			{
				c = new SequencePlaceholder(elemento, nodi, nPos, parent, albero);
			}
			else if (elemento.sNome.ToLower() == "variabile" &&
				((sCategoria == "Introduttivi-siecic-esecuzioni" && elemento.DocumentName == "IscrizioneRuoloPignoramento") ||
				 (sCategoria == "Parte-siecic-esecuzioni" && elemento.DocumentName.ToLower() == "attointervento") ||
				 (sCategoria == "Parte-siecic-esecuzioni" && elemento.DocumentName.ToLower() == "istanzadistribuzione") ||
				 (sCategoria == "Parte-siecic-esecuzioni" && elemento.DocumentName.ToLower() == "notaprecisazionecredito") ||
				 (sCategoria == "Parte-siecic-concorsuali" && elemento.DocumentName.ToLower() == "rinunciainsinuazione") ||
				 (sCategoria == "Parte-siecic-concorsuali" && elemento.DocumentName.ToLower() == "domandainsinuazione") ||
				 (sCategoria == "Cur-siecic-concorsuali" && elemento.DocumentName.ToLower() == "elencoinsinuazioni")))
			{
				// In these acts "variabile" is shown as a fixed-content SequenceLeaf rather than
				// through the generic sequence rules.
				c = new SequenceLeaf(elemento, nodi, nPos, parent, albero);
			}
			else if (elemento._forzaSequencePlaceHolder)
			{
				c = new SequencePlaceholder(elemento, nodi, nPos, parent, albero);
			}
			else if (elemento.sNome.ToLower() == "notifica" && sCategoria == "Introduttivi-cassazione" &&
				(elemento.DocumentName.ToLower() == "controricorso" || elemento.DocumentName.ToLower() == "controricorsoincidentale" ||
				 elemento.DocumentName.ToLower() == "ricorso" || elemento.DocumentName.ToLower() == "ricorsosuccessivo"))
			{
				c = new Date(elemento, nodi, nPos, parent, albero);
			}
			else if (elemento.sNome.ToLower() == "articolo" && sCategoria == "Introduttivi-cassazione" &&
				(elemento.DocumentName.ToLower() == "controricorso" || elemento.DocumentName.ToLower() == "controricorsoincidentale" ||
				 elemento.DocumentName.ToLower() == "ricorso" || elemento.DocumentName.ToLower() == "ricorsosuccessivo"))
			{
				c = new Edit(elemento, nodi, nPos, parent, albero);
			}
			else if (elemento.sNome == "id" &&
				((elemento.DocumentName == "IstanzaVendita" && elemento.padre != null && elemento.padre.sNome == "relazioneNotarile") ||
				 (albero.Dati.ValiditàRegole.Dalla333compresaInPoi && elemento.CategoriaAtto == "Cur-siecic-concorsuali" &&
				  elemento.DocumentName.EqualsIgnoreCase("DepositoAPC")) ||
				 (albero.Dati.ValiditàRegole.Dalla354compresaInPoi && elemento.CategoriaAtto == "Cur-siecic-concorsuali" &&
				  (elemento.DocumentName.EqualsIgnoreCase("DomandeAmmissione") || elemento.DocumentName.EqualsIgnoreCase("IntegrazioneDocumentale") ||
				   elemento.DocumentName.EqualsIgnoreCase("SostituzioneDomande")))))
			{
				// In these documents and rule versions, an "id" element is shown as an attachment
				// row instead of a text field.
				c = new IdAllegato(elemento, nodi, nPos, parent, albero);
			}
			else
			{
				// Generic choice by model type. Any type not listed, or a null row left by an
				// earlier branch, makes the lines after the switch fail, so new types must be
				// added here.
				switch (elemento.nTipo)
				{
					case Elemento.Tipo.EMPTY:
						c = new Empty(elemento, nodi, nPos, parent, albero);
						break;
					case Elemento.Tipo.EDIT:
						// EDIT rows follow the base type: date or dateTime gives a Date row,
						// boolean a CheckBox, time an Orario, a string named "note" a multi-line
						// edit, and anything else a single-line Edit.
						if (elemento.sTipoBase == "date" || elemento.sTipoBase == "dateTime")
							c = new Date(elemento, nodi, nPos, parent, albero);
						else if (elemento.sTipoBase == "boolean")
							c = new CheckBox(elemento, nodi, nPos, parent, albero);
						else if (elemento.sTipoBase == "time")
							c = new Orario(elemento, nodi, parent, albero);
						else if (elemento.sNome == "note" && elemento.sTipoBase == "string")
							c = new EditMultiLine(elemento, nodi, nPos, parent, albero);
						else
							c = new Edit(elemento, nodi, nPos, parent, albero);
						break;
					case Elemento.Tipo.SEQUENCESPECIALE:
						// A special sequence is represented by a SequenceLeaf built on its first
						// child, not on the sequence element itself.
						c = new SequenceLeaf((Elemento)elemento.lista[0], nodi, nPos, parent, albero);
						break;
					case Elemento.Tipo.SEQUENCE:
						// With no owning top-level sequence, the element becomes the top level
						// itself. Fixed-count content stays inline as a leaf, and anything
						// repeatable gets a placeholder that opens its own sequence.
						if (parent == null)
							c = new SequenceToplevel(elemento, nodi, nPos, parent, (SequencePlaceholder)null, albero);
						else if (elemento.haSoloOnelinersInNumeroFisso())
							c = new SequenceLeaf(elemento, nodi, nPos, parent, albero);
						else if (elemento.haSoloSottosequenzeInNumeroFisso())
							c = new SequenceLeaf(elemento, nodi, nPos, parent, albero);
						else
							c = new SequencePlaceholder(elemento, nodi, nPos, parent, albero);
						break;
					case Elemento.Tipo.ENUMERATION:
						// Enumerations pick the widget by option count: up to 4 options use radio
						// buttons, 5 to 20 a combo, 21 or more a list, e.g. 12 options give a
						// ComboEnumeration.
						if (elemento.lista.Count <= 4)
							c = new RadioEnumeration(elemento, nodi, nPos, parent, albero);
						else if (elemento.lista.Count <= 20)
							c = new ComboEnumeration(elemento, nodi, nPos, parent, albero);
						else
							c = new ListEnumeration(elemento, nodi, parent, albero, false);
						break;
					case Elemento.Tipo.CHOICE:
						// Anonymous choices, named choices called "parte", and all other named
						// choices each get their own row type.
						if (elemento.bAnonimo)
							c = new UnnamedChoiceSpeciale(elemento, nodi, nPos, parent, albero);
						else if (elemento.sNome == "parte")
							c = new NamedChoiceParte(elemento, nodi, nPos, parent, albero);
						else
							c = new NamedChoice(elemento, nodi, nPos, parent, albero);
						break;
					default:
						throw new Exception("Tipo di elemento o attributo non supportati.");
				}
			}

			// Both values are assigned after construction, so subclass constructors always see
			// _isXSChoiceComplesso as false; aggiungi passes the flag on to the rows it creates.
			c.guida = albero;
			c._isXSChoiceComplesso = isXSChoiceComplesso;

			// A top-level row of an esecuzioni act whose document name contains "terzo" activates
			// the Altro participant right away.
			if (parent == null && sCategoria == "Introduttivi-siecic-esecuzioni" && sDocumento.ContainsIgnoreCase("terzo"))
			{
				c.AggiungiPartecipanteAltroSeNonPresente();
			}

			// rito rows are hidden and flattened to zero height from rule version 332 for
			// non-concorsuali categories, and from 330 for the listed esecuzioni acts and
			// RicorsoDecretoIngiuntivo.
			if (elemento.sNome == "rito")
			{
				if ((albero.Dati.ValiditàRegole.Dalla332compresaInPoi && !sCategoria.ContainsIgnoreCase("concorsuali")) ||
					(albero.Dati.ValiditàRegole.Dalla330compresaInPoi &&
					 ((sCategoria == "Parte-siecic-esecuzioni" &&
					   (elemento.DocumentName == "AttoIntervento" || elemento.DocumentName == "AttoCostituzioneAvvocato" ||
						elemento.DocumentName == "AttoRichiestaVisibilita" || elemento.DocumentName == "DepositoRelazioneNotarile" ||
						elemento.DocumentName == "IstanzaAssegnazione" || elemento.DocumentName == "IstanzaVendita" ||
						elemento.DocumentName == "IstanzaDistribuzione" || elemento.DocumentName == "NotaPrecisazioneCredito" ||
						elemento.DocumentName == "RinunciaDebitori" || elemento.DocumentName == "SostituzioneCreditore" ||
						elemento.DocumentName == "AttoGenerico")) ||
					  elemento.DocumentName == "RicorsoDecretoIngiuntivo")))
				{
					c.Height = 0;
					c.Visible = false;
				}
			}

			c.ImpostaModalitaVisualizzazione();

			// Creation counter shared through the guide: when it exceeds 25 a full garbage
			// collection is forced and the counter restarts, so a collection happens on every 26th
			// row created.
			albero.ControlliCreati++;
			if (albero.ControlliCreati > 25)
			{
				GC.Collect();
				albero.ControlliCreati = 0;
			}

			// For a newly chosen introductory act of these two kinds, the contributo unificato row
			// is removed from the finished top-level sequence and the document is saved.
			if (elemento.padre == null && c is SequenceToplevel && albero.Dati.TipoAttoSceltoInQuestaSessione == 0 &&
				sCategoria.EqualsIgnoreCase("Introduttivi"))
			{
				if (elemento.DocumentName.EqualsIgnoreCase("RicorsoAmministrazioneSostegno") ||
					elemento.DocumentName.EqualsIgnoreCase("TrattamentoSanitarioObbligatorio"))
				{
					Controllo contributo = ((SequenceToplevel)c).getControllo("contributounificato", true);
					if (contributo != null)
					{
						contributo.elimina(true);
					}
				}
			}

			return c;
		}

		/// <summary>
		/// Effettua il clean-up delle risorse utilizzate.
		/// </summary>
		/// <param name="bDisposing">Indica se dispose File è chiamato
		/// da codice della finestra di progettazione o da runtime.
		/// Se bDisposing è true, tutti i componenti gestiti sono
		/// rilasciati dalla finestra di progettazione oltre alle risorse
		/// di memory.</param>
		protected override void Dispose(Boolean bDisposing)
		{
			// Designer components such as the tooltip and the error provider are disposed only on
			// explicit disposal; the base class then releases the control itself.
			if (bDisposing)
			{
				if (components != null)
					components.Dispose();
			}
			base.Dispose(bDisposing);
		}

		/// <summary>
		/// Indica se questo controllo è contenitore di uno splitter.
		/// </summary>
		/// <returns>E' contenitore dello splitter.</returns>
		virtual internal Boolean wantsSplitter()
		{
			// Base answer for rows that do not host a splitter; subclasses override it.
			return false;
		}

		/// <summary>
		/// Aggiorna la validità visualizzata quando cambia il contenuto.
		/// </summary>
		protected internal virtual void aggiornaValidita()
		{
			// The label colour follows the combined validity. The error icon is suppressed for
			// valid rows and for placeholders, since an unticked optional element must not be
			// flagged as missing.
			if (valido) _lbNome.ForeColor = SystemColors.ControlText;
			else _lbNome.ForeColor = Comuni._coloreInvalido;

			//In caso di propertySingolo + lista di propertySingolo
			Boolean bIsVisible = valido || _elemento.nStato == Elemento.Stato.SEGNAPOSTO;
			SetErrorProvider(bIsVisible, _lbNome);
		}

		/// <summary>
		/// Svuota gli elementi e attributi del controllo e lo rilascia.
		/// </summary>
		private void SvuotaEDispose()
		{
			// The model subtree is emptied before _elemento is cleared. Once it is null,
			// controlloLayout returns at once, so later layout events on a disposed row do
			// nothing.
			svuotaListeElementiAttributi();
			_elemento = null;
			base.Dispose();
		}

		public void svuota()
		{
			// Tear-down dispatches on the exact runtime type name, so a subclass missing from this
			// switch reaches the default case: it only shows a message in debug builds and is
			// neither emptied nor disposed. Children are torn down before their parent in every
			// case.
			String nomeTipo = this.GetType().Name.ToString();

			switch (nomeTipo)
			{
				case "SequenceToplevel":
					foreach (Controllo child in ((SequenceToplevel)this)._elementi.Controls)
					{
						child.svuota();
					}
					foreach (Controllo child in ((SequenceToplevel)this)._attributi.Controls)
					{
						child.svuota();
					}
					SvuotaEDispose();
					break;
				case "ParteRappresentata":
					foreach (Controllo child in ((ParteRappresentata)this)._attributi.Controls)
					{
						child.svuota();
					}
					SvuotaEDispose();
					break;
				case "Date":
					foreach (Controllo child in ((Date)this)._attributi.Controls)
					{
						child.svuota();
					}
					SvuotaEDispose();
					break;
				case "Orario":
					foreach (Controllo child in ((Orario)this)._attributi.Controls)
					{
						child.svuota();
					}
					SvuotaEDispose();
					break;
				case "ValoreCausa":
					foreach (Controllo child in ((ValoreCausa)this)._attributi.Controls)
					{
						child.svuota();
					}
					SvuotaEDispose();
					break;
				case "SequenceLeaf":
					foreach (Controllo child in ((SequenceLeaf)this)._elementi.Controls)
					{
						child.svuota();
					}
					foreach (Controllo child in ((SequenceLeaf)this)._attributi.Controls)
					{
						child.svuota();
					}
					SvuotaEDispose();
					break;
				case "NamedChoice":
					foreach (Controllo child in ((NamedChoice)this)._elementi.Controls)
					{
						child.svuota();
					}
					foreach (Controllo child in ((NamedChoice)this)._attributi.Controls)
					{
						child.svuota();
					}
					SvuotaEDispose();
					break;
				case "NamedChoiceParte":
					foreach (Controllo child in ((NamedChoiceParte)this)._elementi.Controls)
					{
						child.svuota();
					}
					foreach (Controllo child in ((NamedChoiceParte)this)._attributi.Controls)
					{
						child.svuota();
					}
					SvuotaEDispose();
					break;
				case "ComboEnumeration":
					foreach (Controllo child in ((ComboEnumeration)this)._attributi.Controls)
					{
						child.svuota();
					}
					SvuotaEDispose();
					break;
				case "Destinazione":
					foreach (Controllo child in ((Destinazione)this)._attributi.Controls)
					{
						child.svuota();
					}
					SvuotaEDispose();
					break;
				case "Edit":
					foreach (Controllo child in ((Edit)this)._attributi.Controls)
					{
						child.svuota();
					}
					SvuotaEDispose();
					break;
				case "SequencePlaceholder":
					foreach (Controllo child in ((SequencePlaceholder)this)._attributi.Controls)
					{
						child.svuota();
					}

					// A placeholder also tears down the row attached to its tree node, and the
					// element rows of the sequence it opens, before disposing itself.
					if (((SequencePlaceholder)this)._nodo != null)
					{
						if (((SequencePlaceholder)this)._nodo._controllo != null)
						{
							if (((Controllo)((SequencePlaceholder)this)._nodo._controllo) != null)
								((Controllo)((SequencePlaceholder)this)._nodo._controllo).svuota();
						}
					}
					if (((SequencePlaceholder)this)._sequence != null)
					{
						if (((SequencePlaceholder)this)._sequence._elementi != null)
						{
							foreach (Controllo child in ((SequencePlaceholder)this)._sequence._elementi.Controls)
							{
								child.svuota();
							}
						}
					}

					SvuotaEDispose();
					break;
				case "Empty":
					foreach (Controllo child in ((Empty)this)._attributi.Controls)
					{
						child.svuota();
					}
					SvuotaEDispose();
					break;
				case "RadioEnumeration":
					foreach (Controllo child in ((RadioEnumeration)this)._attributi.Controls)
					{
						child.svuota();
					}
					SvuotaEDispose();
					break;
				case "UnnamedChoice":
					foreach (Controllo child in ((UnnamedChoice)this)._attributi.Controls)
					{
						child.svuota();
					}
					SvuotaEDispose();
					break;
				case "PartePlaceholder":
					foreach (Controllo child in ((PartePlaceholder)this)._attributi.Controls)
					{
						child.svuota();
					}
					SvuotaEDispose();
					break;
				case "CheckBox":
					foreach (Controllo child in ((CheckBox)this)._attributi.Controls)
					{
						child.svuota();
					}
					SvuotaEDispose();
					break;
				case "AvvocatoPlaceholder":
					foreach (Controllo child in ((AvvocatoPlaceholder)this)._attributi.Controls)
					{
						child.svuota();
					}
					SvuotaEDispose();
					break;
				case "AvvocatoToplevel":
					foreach (Controllo child in ((AvvocatoToplevel)this)._elementi.Controls)
					{
						child.svuota();
					}
					foreach (Controllo child in ((AvvocatoToplevel)this)._attributi.Controls)
					{
						child.svuota();
					}
					SvuotaEDispose();
					break;
				case "CodiceFiscale":
					foreach (Controllo child in ((CodiceFiscale)this)._attributi.Controls)
					{
						child.svuota();
					}
					SvuotaEDispose();
					break;
				case "CodiceFiscalePIva":
					foreach (Controllo child in ((CodiceFiscalePIva)this)._attributi.Controls)
					{
						child.svuota();
					}
					SvuotaEDispose();
					break;
				case "CodiceFiscaleLista":
					foreach (Controllo child in ((CodiceFiscaleLista)this)._attributi.Controls)
					{
						child.svuota();
					}
					SvuotaEDispose();
					break;
				case "ContributoUnificatoPlaceholder":
					foreach (Controllo child in ((ContributoUnificatoPlaceholder)this)._attributi.Controls)
					{
						child.svuota();
					}
					SvuotaEDispose();
					break;
				case "Denominazione":
					foreach (Controllo child in ((Denominazione)this)._attributi.Controls)
					{
						child.svuota();
					}
					SvuotaEDispose();
					break;
				case "ImportoContributoUnificato":
					foreach (Controllo child in ((ImportoContributoUnificato)this)._attributi.Controls)
					{
						child.svuota();
					}
					SvuotaEDispose();
					break;
				case "ListEnumeration":
					foreach (Controllo child in ((ListEnumeration)this)._attributi.Controls)
					{
						child.svuota();
					}
					SvuotaEDispose();
					break;
				case "Oggetto":
					foreach (Controllo child in ((Oggetto)this)._attributi.Controls)
					{
						child.svuota();
					}
					SvuotaEDispose();
					break;
				case "ParteToplevel":
					foreach (Controllo child in ((ParteToplevel)this)._elementi.Controls)
					{
						child.svuota();
					}
					foreach (Controllo child in ((ParteToplevel)this)._attributi.Controls)
					{
						child.svuota();
					}
					SvuotaEDispose();
					break;
				case "Provincia":
					foreach (Controllo child in ((Provincia)this)._attributi.Controls)
					{
						child.svuota();
					}
					SvuotaEDispose();
					break;
				case "Nazione":
					foreach (Controllo child in ((Nazione)this)._attributi.Controls)
					{
						child.svuota();
					}
					SvuotaEDispose();
					break;
				case "RefBene":
					foreach (Controllo child in ((RefBene)this)._attributi.Controls)
					{
						child.svuota();
					}
					SvuotaEDispose();
					break;
				case "Ruolo":
					foreach (Controllo child in ((Ruolo)this)._attributi.Controls)
					{
						child.svuota();
					}
					SvuotaEDispose();
					break;
				case "Valuta":
					foreach (Controllo child in ((Valuta)this)._attributi.Controls)
					{
						child.svuota();
					}
					SvuotaEDispose();
					break;
				case "DebitoreIscRuoloPignoramento":
					foreach (Controllo child in ((DebitoreIscRuoloPignoramento)this)._attributi.Controls)
					{
						child.svuota();
					}
					SvuotaEDispose();
					break;
				case "DirittiReali":
					foreach (Controllo child in ((DirittiReali)this)._attributi.Controls)
					{
						child.svuota();
					}
					SvuotaEDispose();
					break;
				case "UnnamedChoiceSpeciale":
					foreach (Controllo child in ((UnnamedChoiceSpeciale)this)._elementi.Controls)
					{
						child.svuota();
					}
					foreach (Controllo child in ((UnnamedChoiceSpeciale)this)._attributi.Controls)
					{
						child.svuota();
					}
					SvuotaEDispose();
					break;
				case "EditMultiLine"://E' una stringa multilinea anche se nel PCT è un elemento
					foreach (Controllo child in ((EditMultiLine)this)._attributi.Controls)
					{
						child.svuota();
					}
					SvuotaEDispose();
					break;
				case "IdAllegato":
					foreach (Controllo child in ((IdAllegato)this)._attributi.Controls)
					{
						child.svuota();
					}
					SvuotaEDispose();
					break;
				default:
					//Tipo di elemento o attributo non previsto!!
					if (Utilities.Utilita.sonoInDebug())
						MessageBox.Show("ATTENZIONE PROGRAMMATORE! vai nel metodo Controllo.svuota() e cercami, ho trovato un tipo non gestito!!!! " + nomeTipo
												, "ATTENZIONE!", MessageBoxButtons.OK);
					break;
			}
			// Runs after every svuota call, including each recursive child call, so tearing down a
			// large tree forces many collections.
			GC.Collect();

		}

		/// <summary>
		/// Svuota gli elementi dell'albero , necessario per evitare che gli attributi dell'ultima
		/// opzione selezionata vengano riutilizzati per le altre opzioni.
		/// </summary>
		public void svuotaListeElementiAttributi()
		{
			svuotaElementiAttributiRicorsivo(_elemento);
		}

		/// <summary>
		/// Svuota gli elementi dell'albero , necessario per evitare che gli attributi dell'ultima
		/// opzione selezionata vengano riutilizzati per le altre opzioni.
		/// </summary>
		/// <param name="elem"></param>
		private void svuotaElementiAttributiRicorsivo(Elemento elem)
		{
			// Depth-first: each attribute and child is emptied before the parent's lists are
			// cleared. Names, document and category fields are blanked too, so any later lookup by
			// name on this subtree finds nothing.
			if (elem != null)
			{
				elem.sValore = "";
				elem._materiaSelezionata = "";
				elem._sNome = "";
				elem.CategoriaAtto = "";
				elem.DocumentName = "";
				elem.sDescrizione = "";

				//Lista Filtro
				elem._listaFiltrata.Clear();

				if (elem.attributi.Count > 0)
				{
					foreach (Object obj in elem.attributi)
					{
						if (obj != null)
						{
							if (obj is Elemento)
							{
								svuotaElementiAttributiRicorsivo((Elemento)obj);
							}

						}

					}

					elem.attributi.Clear();
				}
				if (elem.lista.Count > 0)
				{
					foreach (Object obj in elem.lista)
					{
						if (obj != null)
						{
							if (obj is Elemento)
							{
								svuotaElementiAttributiRicorsivo((Elemento)obj);
							}

						}

					}

					elem.lista.Clear();
				}
			}
		}

		/// <summary>
		/// Svuota gli elementi dell'albero , necessario per evitare che gli attributi dell'ultima
		/// opzione selezionata vengano riutilizzati per le altre opzioni.
		/// </summary>
		public void svuotaElementi()
		{
			svuotaElementoRicorsivo(_elemento);
		}

		/// <summary>
		/// Svuota gli elementi dell'albero , necessario per evitare che gli attributi dell'ultima
		/// opzione selezionata vengano riutilizzati per le altre opzioni.
		/// </summary>
		private void svuotaElementoRicorsivo(Elemento elem)
		{
			// Unlike the routine above, only the values are set to null, recursively, while names
			// and structure stay in place. A null value is what the constructor treats as invalid
			// content. elem must not be null.
			elem.sValore = null;

			foreach (Object obj in elem.attributi)
			{
				if (obj != null)
				{
					if (obj is Elemento)
					{
						svuotaElementoRicorsivo((Elemento)obj);
					}
				}

			}
			foreach (Object obj in elem.lista)
			{
				if (obj != null)
				{
					if (obj is Elemento)
					{
						svuotaElementoRicorsivo((Elemento)obj);
					}
				}

			}
		}

		/// <summary>
		/// Aggiorna il contenuto di questo controllo.
		/// </summary>
		protected internal virtual void aggiornaContenuto()
		{
		}

		/// <summary>
		/// Aggiorna la modalità di visualizzazione dell'albero.
		/// </summary>
		protected internal virtual void ImpostaModalitaVisualizzazione()
		{
		}

		/// <summary>
		/// Aggiorna la validità degli elementi.
		/// </summary>
		protected internal virtual void ricalcolaValiditaElementi()
		{
			// The base row has no child elements, so they count as valid; container subclasses
			// override this.
			_bElementiValidi = true;
		}

		/// <summary>
		/// Aggiorna la validità degli attributi
		/// </summary>
		protected internal void RicalcolaValiditàAttributi()
		{
			// Placeholder attributes are ignored; the loop stops at the first used attribute that
			// is invalid, since a single one makes the whole set invalid.
			_bAttributiValidi = true;
			foreach (Controllo ctrlAttributo in _attributi.Controls)
			{
				if (ctrlAttributo._elemento.nStato == Elemento.Stato.USATO &&
					!ctrlAttributo.valido)
				{
					_bAttributiValidi = false;
					// Si trovato un attributo invalido:
					// Se trovo un elemento non valido,
					// posso uscire dal ciclo subito.
					break;
				}
			}
		}

		/// <summary>
		/// Questo metodo viene chiamato quando cambia la validità di un certo figlio (attributo o elemento).
		/// </summary>
		protected internal virtual Boolean validitaFiglioCambiata()
		{
			// The old flags are kept so the label refresh below runs only when attribute or
			// element validity really changed.
			Boolean bAttributiValidi = _bAttributiValidi;
			Boolean bElementiValidi = _bElementiValidi;

			RicalcolaValiditàAttributi();
			ricalcolaValiditaElementi();	// Padre dei figli son io:
			//	Chiedo a tutti i miei figli se sono validi e mi regolo di conseguenza.
			setValido(_bAttributiValidi && _bElementiValidi);
			if (_bAttributiValidi != bAttributiValidi || _bElementiValidi != bElementiValidi)
			{
				aggiornaValidita();
			}

			// Returns true only when a Controllo was found three levels up and told to revalidate;
			// elimina uses a false result to fall back to the root row.
			return NotificaAlPadreValiditaFiglioCambiata();
		}

		/// <summary>
		/// Notifica al padre (se esiste) la validità di questo controllo.
		/// </summary>
		internal Boolean NotificaAlPadreValiditaFiglioCambiata()
		{
			// Notifico al padre che evidentemente esiste (non sono connesso solo io..)
			if (this.Parent != null && this.Parent.Parent.Parent is Controllo)
			{
				//In this.Parent c'è _tableLayout poi _pnDisabilitabile e infine il padre.
				((Controllo)this.Parent.Parent.Parent).validitaFiglioCambiata();
				// The chain relies on the fixed nesting panel, _pnDisabilitabile, owning row. A
				// row placed directly in some other control is not reported.
				return true;
			}
			return false;
		}

		/// <summary>
		/// Aggiorna lo stato di validità (attributi, elementi e contenuto).
		/// </summary>
		/// <param name="bContenutoValido">TRUE per validità, FALSE per invalidità.</param>
		protected internal virtual void setValido(Boolean bContenutoValido)
		{
			// Works only on a real change, which stops repeated identical calls from repainting
			// and from propagating up the tree again.
			if (bContenutoValido != _bContenutoValido)
			{
				_bContenutoValido = bContenutoValido;
				aggiornaValidita();

				//Notifico valiDitaFiglioCambiata al mio Padre.
				NotificaAlPadreValiditaFiglioCambiata();
			}
		}

		/// <summary>
		/// Ottiene tutti i controlli di nome "sNome" contenuti nel pannello indicato.
		/// </summary>
		/// <param name="sNome">Nome dei controlli da restituire.</param>
		/// <param name="pElementi">Pannello in cui cercare.</param>
		public static List<Controllo> getControlliTutti(String sNome, Panel pElementi)
		{
			// The match ignores spaces, hyphens and case on both sides, e.g. "Bene Mobile" matches
			// "beneMobile". Every child of the panel must be a Controllo, because the foreach
			// casts each one.
			List<Controllo> res = new List<Controllo>();
			foreach (Controllo child in pElementi.Controls)
			{
				if (child._elemento.sNome.Replace(" ", "").Replace("-", "").ToLower() == sNome.Replace(" ", "").Replace("-", "").ToLower())
					res.Add(child);
			}
			return res;
		}

		/// <summary>
		/// Ottiene l'elemento attributo di nome "sNome".
		/// </summary>
		/// <param name="sNomeDaCercare">Nome dell'attributo da restituire.</param>						  
		public Controllo getAttributo(String sNomeDaCercare, Boolean IgnoreCase = false)
		{
			// Returns the first attribute row with that name, matched exactly or
			// case-insensitively as requested, and null when none matches or the panel is missing.
			if (_attributi != null)
			{
				foreach (Controllo child in _attributi.Controls)
				{
					if ((!IgnoreCase && child._elemento.sNome == sNomeDaCercare) || (IgnoreCase && child._elemento.sNome.EqualsIgnoreCase(sNomeDaCercare)))
						return child;
				}
			}
			return null;
		}

		/// <summary>
		/// Proprietà di lettura della validità di questo controllo.
		/// </summary>
		protected internal Boolean valido
		{
			// A row counts as valid only when content, attributes and elements are all valid.
			get { return _bContenutoValido == true && _bAttributiValidi == true && _bElementiValidi == true; }
		}

		/// <summary>
		/// Cerca risalendo i padri il SequenceToplevel che contiene il controllo
		/// e lo memorizza in stlRicalcoloAltezze.
		/// </summary>
		/// <param name="Ctrl">Controllo da cui partire.</param>
		private void GetSequenceTopLevel(Control Ctrl)
		{
			// Recursive upward walk that stores the nearest SequenceToplevel ancestor, or null
			// once the top of the control chain is reached without finding one.
			if (Ctrl.Parent != null)
			{
				if (Ctrl.Parent is SequenceToplevel)
				{
					stlRicalcoloAltezze = (SequenceToplevel)Ctrl.Parent;
					return;
				}
				GetSequenceTopLevel(Ctrl.Parent);
				return;
			}
			stlRicalcoloAltezze = null;
		}

		/// <summary>
		/// Aggiunge un elemento di questo tipo
		/// </summary>
		protected internal virtual void aggiungi()
		{
			//Se non c'è gestione delle sequenze Speciali con minimo a 1...Cmq non vogliamo campi obbligatori
			if (_elemento._sNome == "sub")
			{
				// Elements named "sub" gain a minimum of 1 on every add, which changes what the
				// model later reports as removable.
				_elemento._nMinimo = 1;
			}
			// A placeholder is activated in place instead of adding a new occurrence: its state
			// becomes USATO, an EMPTY element becomes valid straight away because it needs no
			// value, then buttons and validity are refreshed.
			if (_elemento.nStato == Elemento.Stato.SEGNAPOSTO)
			{
				//Indipendentemente dal minimo della wildcard trovata, la cambio ad attivo
				_elemento.nStato = Elemento.Stato.USATO;

				//Se è un elemento vuoto...
				if (_elemento.nTipo == Elemento.Tipo.EMPTY)
				{
					//...non ha bisogno di valore.
					_bContenutoValido = true;
				}

				//Aggiorno le abilitazioni.
				if (_elemento._omitElementOnXML)
				{
					// Special-sequence entries get both buttons enabled directly instead of asking
					// the model.
					this._btAggiungi.Enabled = true;
					this._btElimina.Enabled = true;
				}
				else
				{
					aggiornaAbilitazioni();
				}
				aggiornaValidita();

				//Se è estermi pagamento spuntolo già qua
				if (_lbNome.Text == "Estremi Pagamento")
				{
					/* H 16/02/2011
					* Se è diventato uno NamedChoice (EstremiPagamento) selezionalo, 
					* ma prima controlla che esista il valore SelectedIndex, se non esiste (null) assegnalo 
					* a zero.
					* Il SelectedIndex != da -1 forza l'evento comboChoiceSelectedIndexChanged del NamedChoice
					* necessario per la gestione dell'attributo ruolo di LottoMatica
					* */
					if (_elemento.sValore == null)
					{
						// The row must be a NamedChoice here. A missing value is filled with the
						// combo's current index as text, and the selection handler is then fired
						// by hand, which is what runs the selection-dependent logic.
						NamedChoice nm = (NamedChoice)this;
						_elemento.sValore = nm._comboChoice.SelectedIndex.ToString();
					}

					SequenceToplevel padre;
					ImportoContributoUnificato ic;
					padre = _parent;
					// The amount row of the same top-level sequence is told that payment details
					// are now present.
					ic = (ImportoContributoUnificato)padre.getControllo("Importo", false);
					if (ic != null)
						ic.isEstremiPagamento = true;

					((NamedChoice)this).comboChoiceSelectedIndexChanged(this, new EventArgs());
				}
			}
			else
			{
				// A row with no Parent has not been placed yet; its owner _parent is used as the
				// sequence whose panels will grow.
				if (this.Parent == null)
				{
					//Il SeqTop della Categoria sta a un livello inferiore (<data> <anagrafica> ecc..)
					stlRicalcoloAltezze = _parent;
				}
				else
				{
					GetSequenceTopLevel(this);
				}

				Control _cElementi = stlRicalcoloAltezze._elementi;
				Control _cDisabilitabile = stlRicalcoloAltezze._pnDisabilitabile;
				Control _cSequenceTopLevel = stlRicalcoloAltezze;

				Elemento v;
				// A special sequence adds an occurrence by cloning the first entry of the parent
				// list: a new Elemento is built with the same group, maximum, category and
				// document, and one child is created for each schema item of the group before
				// appending it. Other elements let the model create the sibling.
				if (_elemento._omitElementOnXML)
				{
					//Aggiungo un'altra opzione clonando l'elemento wildcard
					Elemento prev = (Elemento)_elemento.padre._lista[0];
					v = new Elemento(_elemento.padre, prev._gb, prev._nMassimo, prev.CategoriaAtto, prev.DocumentName);

					foreach (XmlSchemaObject item in prev._gb.Items)
					{
						XmlSchemaAnnotated xp = (XmlSchemaAnnotated)item;
						v._lista.Add(new Elemento(v, xp, prev.CategoriaAtto, prev.DocumentName, true, false));
					}
					_elemento.padre._lista.Add(v);
				}
				else
				{
					//Aggiongo lo stesso elemento;
					v = _elemento.aggiungi();
				}

				//Controllo da aggiungere
				int nInsertIndex = -1;
				//HACK Perche non distinguiamo piu il tipo Choice dal suo padre!
				if (this is SequencePlaceholder)
				{
					// Only for placeholders, the new tree node goes right after this row's node;
					// -1 leaves the position to the constructor.
					nInsertIndex = _parent._nodo.Nodes.IndexOf(((SequencePlaceholder)this)._nodo) + 1;
				}

				// The new row is built by the same factory, so all category rules apply to it too,
				// and it inherits the complex-choice flag.
				Controllo c = crea(v, _parent._nodo.Nodes, nInsertIndex, _parent, guida, _isXSChoiceComplesso);

				c.Dock = DockStyle.Bottom;

				if (_isXSChoiceComplesso)
				{
					// Inside a complex choice, the new row goes into this row's own panel just
					// after this row. The three direct ancestors and the toplevel's panels all
					// grow by the new height before the row is added.
					Int32 indexNuovoElemento = this.Parent.Controls.GetChildIndex(this) + 1; //Li aggiungo allo stesso livello di ultima wildcard

					// Layout is suspended from the outermost container inward and resumed in the
					// reverse order, so the height changes and the insertion are laid out in one
					// pass.
					if (_cSequenceTopLevel.Parent != null)
						_cSequenceTopLevel.Parent.SuspendLayout();

					_cSequenceTopLevel.SuspendLayout();
					_cDisabilitabile.SuspendLayout();
					_cElementi.SuspendLayout();

					this.Parent.Parent.Parent.SuspendLayout();
					this.Parent.Parent.SuspendLayout();
					this.Parent.SuspendLayout();
					_cSequenceTopLevel.Height += c.Height;
					_cDisabilitabile.Height += c.Height;
					_cElementi.Height += c.Height;

					this.Parent.Height += c.Height;
					this.Parent.Parent.Height += c.Height;
					this.Parent.Parent.Parent.Height += c.Height;

					this.Parent.Controls.Add(c);
					this.Parent.Controls.SetChildIndex(c, indexNuovoElemento);

					this.Parent.ResumeLayout();
					this.Parent.Parent.ResumeLayout();
					this.Parent.Parent.Parent.ResumeLayout();

					_cElementi.ResumeLayout();
					_cDisabilitabile.ResumeLayout();
					_cSequenceTopLevel.ResumeLayout();

					if (_cSequenceTopLevel.Parent != null)
						_cSequenceTopLevel.Parent.ResumeLayout();
				}
				else
				{
					Int32 indexNuovoElemento = 0;

					//« Aggiungo controllo PCT spot alla corretta posizione »
					if (guida.documento.categoria.sNome == "Introduttivi-siecic-esecuzioni")
					{
						// For goods in esecuzioni introductory acts, the position is derived from
						// the number of Riferimento rows in the owner's element panel, e.g. 3 such
						// rows give index 10 + 2 = 12.
						if (_elemento.sNome.ToLower() == "benemobile" || _elemento.sNome.ToLower() == "beneimmobile" || _elemento.sNome.ToLower() == "beneimmobiletavolare")
						{
							//NB: dopo l'aggiunta, il "getchindIndex" ritorna come "corrente" il new (spot) Elemento; occorre quindi compensare il valore calcolato;
							//	  il calcolo è basto sull'occorenza di "Riferimento" all'inizio della stessa sequence interessata dall'operazione aggiungi;
							List<Controllo> sameParentControlli = getControlliTutti("Riferimento", _parent._elementi);

							indexNuovoElemento = 10 + (sameParentControlli.Count - 1);

						}
						else
						{
							indexNuovoElemento = _cElementi.Controls.GetChildIndex(this) + 1; //Li aggiungo dopo
						}
					}
					else
					{
						indexNuovoElemento = _cElementi.Controls.GetChildIndex(this) + 1; //Li aggiungo dopo
					}

					if (_cSequenceTopLevel.Parent != null)
						_cSequenceTopLevel.Parent.SuspendLayout();

					_cSequenceTopLevel.SuspendLayout();
					_cDisabilitabile.SuspendLayout();
					_cElementi.SuspendLayout();

					// Each container is made taller by the new row's height before the row is
					// added and moved to its index.
					_cSequenceTopLevel.Height += c.Height;
					_cDisabilitabile.Height += c.Height;
					_cElementi.Height += c.Height;

					_cElementi.Controls.Add(c);
					_cElementi.Controls.SetChildIndex(c, indexNuovoElemento);

					_cElementi.ResumeLayout();
					_cDisabilitabile.ResumeLayout();
					_cSequenceTopLevel.ResumeLayout();

					if (_cSequenceTopLevel.Parent != null)
						_cSequenceTopLevel.Parent.ResumeLayout();

				}

				//Aggiorno eliminabili delle altre dello stesso tipo...
				if (_elemento._omitElementOnXML)
				{
					// Special sequences recount their entries to set the buttons; other rows ask
					// the model again for every sibling of the same name, since adding one can
					// make the others removable or no longer addable.
					this.aggiornaAbilitazioniSequenzeSpeciali(_cElementi);
				}
				else
				{
					foreach (Controllo sib in _cElementi.Controls)
					{
						if (sib._elemento.sNome == _elemento.sNome)
							sib.aggiornaAbilitazioni();
					}
				}


			}

			// Adding Escluso in Inventario also adds a benemobile in the sequence it opens. When
			// that leaves more than one BeneMobile row, the first one is removed, so the count of
			// these rows does not grow past what was there.
			if (_elemento.sNome == "Escluso" && this is SequencePlaceholder &&
				guida.documento.categoria.sNome == "Cur-siecic-concorsuali" && guida.documento.name == "Inventario")
			{
				SequenceToplevel parentSenquence = ((this as SequencePlaceholder)._sequence);

				Controllo _benemobile = parentSenquence.getControllo("benemobile", true);
				if (_benemobile != null)
				{
					_benemobile.aggiungi();

					List<Controllo> sameParentControlli = Controllo.getControlliTutti("BeneMobile", parentSenquence._elementi);

					if (sameParentControlli.Count > 1)
					{
						sameParentControlli[0].elimina(true);
					}

				}
			}

			//BugFix SE agiungo un choice (con id per esempio) lo devo risalvare...
			if (this is UnnamedChoiceSpeciale)
				((UnnamedChoiceSpeciale)this).SelezionaPrimoElemento();


			// The parent is told to revalidate, since a new or newly used child can change its
			// validity.
			NotificaAlPadreValiditaFiglioCambiata();

			// A used ID attribute that is still empty receives a generated ID, so every added
			// occurrence has its own identifier.
			Elemento nuovo_id = _elemento.getAttributo("ID", false);

			if (nuovo_id != null && String.IsNullOrEmpty(nuovo_id.sValore) && nuovo_id.nStato == Elemento.Stato.USATO)
			{
				nuovo_id.sValore = PCTLib.Comuni.generaID();
			}
		}

		/// <summary>
		/// H 16/02/2011 - Metodo che forza l'aggiornamento dell'albero XML (UnnamedChoice o NamedChoice) 
		/// </summary>
		/// <param name="ctrl">Controllo da aggiornare</param>
		public void AggiornaLabelAlbero(Controllo ctrl)
		{
			//Aggiorna la label dell'albero dello scheletro in base alle scelte effettuate.
			//Se il controllo è di tipo XsUnnamedChoice
			if (ctrl.Parent != null
				&& ctrl.Parent.Parent != null
				&& ctrl.Parent.Parent.Parent != null
				&& ctrl.Parent.Parent.Parent is SequenceToplevel)
			{
				((SequenceToplevel)ctrl.Parent.Parent.Parent)._nodo.impostaTestoAndIcona();
			}
			else if (ctrl.Parent != null
					&& ctrl.Parent.Parent != null
					&& ctrl.Parent.Parent.Parent != null
					&& ctrl.Parent.Parent.Parent is SequenceLeaf
					&& ctrl.Parent.Parent.Parent.Parent.Parent.Parent is SequenceToplevel)
				{
				((SequenceToplevel)(ctrl.Parent.Parent.Parent.Parent.Parent.Parent))._nodo.impostaTestoAndIcona();
			}

		}


		/// <summary>
		/// Does nothing unless full removal is requested; otherwise it takes the row out of its
		/// panel, disposes it, and then reduces the three enclosing heights by the row's height.
		/// </summary>
		private void RicalcolaAltezzeEliminazione(Control sequence, Control disabilitabile, Control elementi, Boolean ForzaRimozioneCompletaControllo)
		{
			if (ForzaRimozioneCompletaControllo)
			{
				if (sequence.Parent != null)
					sequence.Parent.SuspendLayout();

				sequence.SuspendLayout();
				disabilitabile.SuspendLayout();
				elementi.SuspendLayout();

				elementi.Controls.Remove(this);

				base.Dispose();

				// For one specific child of EstremiPagamento, the sequence height is left
				// unchanged while the inner panels still shrink.
				if (!(_elemento.sNome == "LottoMatica" && _elemento.padre.sNome == "EstremiPagamento"))
				{
					//Riduce l'altezza della sequence di un valore pari all'height che rimuovo
					sequence.Height -= this.Height;
				}

				disabilitabile.Height -= this.Height;
				elementi.Height -= this.Height;

				elementi.ResumeLayout();
				disabilitabile.ResumeLayout();
				sequence.ResumeLayout();

				if (sequence.Parent != null)
					sequence.Parent.ResumeLayout();

			}
		}

		/// <summary>
		/// Modificata per gestire le sequenze complesse (Named Choice) che sono anche
		/// multiple: ricalcola anche le altezze del SequenceToplevel che le contiene.
		/// </summary>
		/// <param name="sequence"></param>
		/// <param name="disabilitabile"></param>
		/// <param name="elementi"></param>
		private void RicalcolaAltezzeEliminazioneXSChoiceComplesso(Control sequence, Control disabilitabile, Control elementi)
		{
			// Complex-choice variant: it shrinks both the direct containers and the separately
			// found SequenceToplevel by this row's height. stlRicalcoloAltezze must already be
			// set, which elimina ensures before calling it.
			Control _cElementi = stlRicalcoloAltezze._elementi;
			Control _cDisabilitabile = stlRicalcoloAltezze._pnDisabilitabile;
			Control _cSequenceTopLevel = stlRicalcoloAltezze;

			if (_cSequenceTopLevel.Parent != null)
				_cSequenceTopLevel.Parent.SuspendLayout();

			_cSequenceTopLevel.SuspendLayout();
			_cDisabilitabile.SuspendLayout();
			_cElementi.SuspendLayout();

			if (sequence.Parent != null)
				sequence.Parent.SuspendLayout();

			sequence.SuspendLayout();
			disabilitabile.SuspendLayout();
			elementi.SuspendLayout();

			sequence.Height -= this.Height;
			disabilitabile.Height -= this.Height;
			elementi.Height -= this.Height;

			_cSequenceTopLevel.Height -= this.Height;
			_cDisabilitabile.Height -= this.Height;
			_cElementi.Height -= this.Height;

			elementi.Controls.Remove(this);
			base.Dispose();

			_cElementi.ResumeLayout();
			_cDisabilitabile.ResumeLayout();
			_cSequenceTopLevel.ResumeLayout();

			if (_cSequenceTopLevel.Parent != null)
				_cSequenceTopLevel.Parent.ResumeLayout();

			elementi.ResumeLayout();
			disabilitabile.ResumeLayout();
			sequence.ResumeLayout();

			if (sequence.Parent != null)
				sequence.Parent.ResumeLayout();
		}

		/// <summary>
		/// Verifica se il controllo è eliminabile 
		/// </summary>
		/// <returns>True se il controllo è eliminabile, altrimenti False</returns>
		public Boolean eliminabile()
		{
			// The decision belongs entirely to the model.
			return _elemento.eliminabile();
		}

		/// <summary>
		/// Elimina questo elemento dalla lista del padre.
		/// </summary>
		protected internal virtual void elimina(Boolean forzaSalvataggioDatiPCT, Boolean isXSChoiceComplessoComboChange = false, Boolean ForzaRimozioneCompletaControllo = true)
		{
			if (this == null)
			{
				// incredibilmente chiamavano il metodo elimina su un controllo nullo
				// non ho capito come, certo è che facendo questo nessun crash 
				// lo abbiamo verificato sullo sbarramaento su caricaProvvedimento=>carica =>elimina 
				return;
			}

			// Removing a good also drops its non-blank id from the shared listaBeni registry.
			if (_elemento.attributi != null)
			{
				if (_elemento.sNome.ToLower() == "benemobile" || _elemento.sNome.ToLower() == "beneimmobile" || _elemento.sNome.ToLower() == "beneimmobiletavolare")
				{
					Elemento id = _elemento.getAttributo("id", true);
					if (id != null && !String.IsNullOrWhiteSpace(id.sValore))
					{
						if (Comuni.listaBeni.ContainsKey(id.sValore))
							Comuni.listaBeni.Remove(id.sValore);
					}
				}
			}
			// With no Parent the row is not part of any panel; it returns without touching the
			// model and without saving.
			if (this.Parent == null)
			{
				//Può succedere quando elimino un elemento della categoria!
				//Deve fra parte il <data> o il <parteCI> dello XS:Sequence della Categoria che inizia un 
				//level più in giù
				return;
			}

			Control _elementi = this.Parent;

			// The owning panel must be one of the two named row panels; any other nesting throws,
			// since the height math below depends on it.
			if (_elementi.Name != "_elementi" && _elementi.Name != "_attributi")
				throw new Exception("Annidamento errato 2.");

			Int32 nControlIndex = _elementi.Controls.GetChildIndex(this);

			// The row counts as a repeated entry when the control right before or right after it
			// in the panel has the same element name.
			Boolean bSiblings = false;
			if (nControlIndex > 0 && _elementi.Controls[nControlIndex - 1] is Controllo)
			{
				Controllo prec = (Controllo)_elementi.Controls[nControlIndex - 1];
				if (prec._elemento.sNome == this._elemento.sNome)
					bSiblings = true;
			}

			if (nControlIndex < (_elementi.Controls.Count - 1) && _elementi.Controls[nControlIndex + 1] is Controllo)
			{
				Controllo succ = (Controllo)_elementi.Controls[nControlIndex + 1];
				if (succ._elemento.sNome == this._elemento.sNome)
					bSiblings = true;
			}

			//Se esiste almeno uno stesso che precede o un successore dello stesso elemento elimino il presente.
			if ((bSiblings || this._elemento.padre.nTipo == Elemento.Tipo.CHOICE)
				&& _elemento.padre.sNome.ToUpper() != "DATIDIVORZIO" || (_elemento._sNome.ToLower() == "giudiziale" || _elemento._sNome.ToLower() == "congiunto"))
			{
				// && binds tighter than ||, so elements named giudiziale or congiunto always take
				// this removal path whatever their neighbours or parent. The others need a
				// same-name neighbour or a CHOICE parent, and a parent other than DATIDIVORZIO.
				_bAttributiValidi = true;
				_bElementiValidi = true;
				_bContenutoValido = true;

				// A party row gets a placeholder ref value and reports its validity before
				// removal, so the parent no longer counts an empty reference as a missing field.
				if (this is ParteRappresentata)
				{
					Elemento _ref = _elemento.getAttributo("ref", false);

					if (_ref != null)
						_ref.sValore = "DummyValue";

					aggiornaValidita();
					NotificaAlPadreValiditaFiglioCambiata();
				}

				_elemento.elimina();

				// Special entries are also taken out of the parent's list directly, in addition to
				// the model's own removal.
				if (this._elemento._omitElementOnXML)
				{
					this._elemento.padre._lista.Remove(_elemento);
				}

				// The disabling panel and the sequence row are the next two Parent levels above
				// the element panel.
				Control _cDisabilitabile = _elementi.Parent;
				Control _cSequenceTopLevel = _cDisabilitabile.Parent;

				// The complex-choice height routine is used only when a SequenceToplevel ancestor
				// exists and the removal does not come from a combo change; otherwise the plain
				// routine runs.
				if (_isXSChoiceComplesso && !isXSChoiceComplessoComboChange)
				{
					GetSequenceTopLevel(this);

					if (stlRicalcoloAltezze != null)
						RicalcolaAltezzeEliminazioneXSChoiceComplesso(_cSequenceTopLevel, _cDisabilitabile, _elementi);
					else
						RicalcolaAltezzeEliminazione(_cSequenceTopLevel, _cDisabilitabile, _elementi, ForzaRimozioneCompletaControllo);
				}
				else
				{
					RicalcolaAltezzeEliminazione(_cSequenceTopLevel, _cDisabilitabile, _elementi, ForzaRimozioneCompletaControllo);
				}

				//Aggiorno eliminabili delle altre dello stesso tipo...
				if (this._elemento._omitElementOnXML)
				{
					// After a special entry is removed, a single remaining same-name entry gets
					// add enabled and remove disabled on the first control of the panel; with more
					// entries, all of them get both buttons.
					Int32 nCounter = 0;
					foreach (Controllo sib in _elementi.Controls)
					{
						if (sib._elemento.sNome == this._elemento.sNome)
						{
							nCounter += 1;
						}
					}
					if (nCounter == 1)
					{
						Controllo sib = (Controllo)_elementi.Controls[0];
						sib._btAggiungi.Enabled = true;
						sib._btElimina.Enabled = false;
					}
					else
					{
						foreach (Controllo sib in _elementi.Controls)
						{
							if (sib._elemento.sNome == this._elemento.sNome)
							{
								sib._btAggiungi.Enabled = true;
								sib._btElimina.Enabled = true;
							}
						}
					}

				}
				else
				{
					foreach (Controllo sib in _elementi.Controls)
					{
						if (sib._elemento.sNome == this._elemento.sNome)
							sib.aggiornaAbilitazioni();
					}
				}
			}
			else
			{
				//Fallback, non è una lista o non posso cancellarlo
				_elemento.svuota();
				// Fallback when the element cannot be removed as an occurrence: the model is
				// emptied and set back to placeholder, and the row's widgets are reset to match.
				_elemento.nStato = Elemento.Stato.SEGNAPOSTO;

				if (this is RadioEnumeration)
				{
					//Scansiono i radio per ottenere quello scelto ed applico il clear all'elemento
					foreach (RadioButton child in ((RadioEnumeration)this)._pnRadio.Controls)
					{
						// All radio options are unchecked so no choice is shown.
						child.Checked = false;
					}
				}
				else if (this is NamedChoice)
				{
					// A NamedChoice clears the amount row's payment flag, resets its combo to the
					// first option unless it is EstremiPagamento, and empties the text fields
					// beneath it.
					SequenceToplevel padre;
					ImportoContributoUnificato ic;
					padre = _parent;
					ic = (ImportoContributoUnificato)padre.getControllo("Importo", false);
					if (ic != null)
						ic.isEstremiPagamento = false;

					if (((NamedChoice)this)._elemento._sNome != "EstremiPagamento")
						((NamedChoice)this)._comboChoice.SelectedIndex = 0;

					//Scansiono le text box compilate in scheda, svuotandole
					clearEditChildren(typeof(NamedChoice), this);

					// Controllo PCT Spot
					if (_elemento != null && _elemento._sNome.ToLower() == "beni" &&
						guida.documento.categoria.sNome == "Introduttivi-siecic-esecuzioni")
					{
						// In esecuzioni introductory acts, the goods placeholders that directly
						// follow Beni are removed one by one. The next control is re-read at the
						// same index after each removal, because removing shifts the following
						// rows up.
						Int32 indexThis = _parent._elementi.Controls.GetChildIndex(this);
						Controllo sequenceSpot = indexThis + 1 < _parent._elementi.Controls.Count ? (Controllo)_parent._elementi.Controls[indexThis + 1] : null;

						while (sequenceSpot is SequencePlaceholder &&
							(sequenceSpot._lbNome.Text.Trim().ToLower() == "bene immobile" ||
								sequenceSpot._lbNome.Text.Trim().ToLower() == "bene mobile"))
						{
							sequenceSpot.elimina(true);
							sequenceSpot = indexThis + 1 < _parent._elementi.Controls.Count ? (Controllo)_parent._elementi.Controls[indexThis + 1] : null;
						}
					}

				}
				else if (this is SequenceLeaf)
				{
					clearEditChildren(typeof(SequenceLeaf), this);
				}
				else if (this is UnnamedChoice)
				{
					((UnnamedChoice)this)._comboChoice.SelectedIndex = 0;
				}
				else if (this is ListEnumeration)
				{
					// The chosen list item's image is reset and the choice index returned to -1,
					// meaning nothing selected.
					if (((ListEnumeration)this)._nScelto != -1)
					{
						((ListEnumeration)this)._listview.Items[((ListEnumeration)this)._nScelto].ImageIndex = 0;
						((ListEnumeration)this)._nScelto = -1;
					}
				}
				else if (this is CodiceFiscale)
				{
					CodiceFiscale _this = (CodiceFiscale)this;
					// The description label is shown again when a codice fiscale is cleared.
					_this._lbDescrizione.Visible = true;
				}
				else if (!(this is CodiceFiscalePIva) && this is Edit)
				{
					((Edit)this)._edit.Text = "";
				}

				// Controllo cUP
				if (_elemento != null && this is SequencePlaceholder && _elemento.sNome.ToLower() == "nominaconsulenteparte"
					&& guida.documento.categoria.sNome == "CorsoCausa")
				{
					// The nominated consultant sequence is reduced by removing the control at
					// index 1 until only two remain, so the first and last controls stay in place.
					SequencePlaceholder _this = (SequencePlaceholder)this;

					// Devo lasciare inalterato lo schema e lavorare sulle label
					// perchè qui semplicemente elimino i controlli

					while (_this._sequence._elementi.Controls.Count > 2)
					{
						Controllo c = (Controllo)_this._sequence._elementi.Controls[1];
						c.elimina(true);
					}
				}
				else if (_elemento.sNome == "titolo" && this is SequencePlaceholder)
				{
					// Every row of the titolo sequence except the first debitore is removed. The
					// pass repeats until the count stops changing, because removals inside a
					// foreach over the same collection can skip controls.
					Int32 count_iniziali = 0;
					Boolean bDebitore = false;

					do
					{
						count_iniziali = ((SequencePlaceholder)this)._sequence._elementi.Controls.Count;

						bDebitore = false;
						foreach (Controllo child in ((SequencePlaceholder)this)._sequence._elementi.Controls)
						{
							if (!bDebitore && child._elemento.sNome == "debitore")
							{
								bDebitore = true;
								continue;
							}

							child.elimina(true);
						}
					}
					while (count_iniziali != ((SequencePlaceholder)this)._sequence._elementi.Controls.Count);
				}
				// For an Empty row, an id attribute shown as an attachment row also deletes its
				// file.
				if (this is Empty)
				{
					//cerca attributo di nome id, se esiste ed è di tipo IdAllegato, svuota la textbox
					Controllo attId = this.getAttributo("id", false);
					if (attId != null)
					{
						if (attId is IdAllegato)
						{
							((IdAllegato)attId).EliminaFile();
						}
					}
				}

				// Buttons are recomputed for the placeholder state, and the row is marked invalid
				// and reports that change upward.
				aggiornaAbilitazioni();
				setValido(false);
			}
			// When no parent row was reached, the root row is revalidated; if that also reaches
			// nobody, a placeholder revalidates its own top-level owner.
			if (!NotificaAlPadreValiditaFiglioCambiata())
			{
				//Verifico il caso della sequenza top level....
				if (guida != null && guida._controlloRadice != null && !guida._controlloRadice.validitaFiglioCambiata())
				{
					if (this is SequencePlaceholder && _parent != null)
					{
						_parent.validitaFiglioCambiata();
					}
				}
			}
			// Callers removing several rows pass false to avoid saving after each one.
			if (forzaSalvataggioDatiPCT)
				salvaDatiPct();

		}

		/// <summary>
		/// Scorre i controlli su PEV alla ricerca degli Edit che devono essere svuotati.
		/// </summary>
		/// <param name="parent">Controllo di cui svuotare i figli</param>
		/// <param name="tipo">Serve per il choice complessivi</param>
		protected void clearEditChildren(Type tipo, Controllo parent)
		{
			// Only exactly SequenceLeaf and NamedChoice supply a child collection, because the
			// type test compares Type objects for equality. Any other type, subclasses included,
			// clears nothing. Non-Edit children are handled recursively with their own runtime
			// type.
			if (parent == null)
				return;

			ControlCollection controlli = null;

			if (tipo == typeof(SequenceLeaf))
			{
				if (((SequenceLeaf)parent)._elementi != null && ((SequenceLeaf)parent)._elementi.Controls != null)
				{
					controlli = ((SequenceLeaf)parent)._elementi.Controls;
				}
			}
			else if (tipo == typeof(NamedChoice))
			{
				if (((NamedChoice)parent)._elementi != null && ((NamedChoice)parent)._elementi.Controls != null)
				{
					controlli = ((NamedChoice)parent)._elementi.Controls;
				}
			}

			if (controlli != null)
			{
				foreach (Controllo ctrlFiglio in controlli)
				{
					if (ctrlFiglio is Edit)
					{
						((Edit)ctrlFiglio)._edit.Text = "";

						if (((Edit)ctrlFiglio)._attributi != null && ((Edit)ctrlFiglio)._attributi.Controls != null)
						{
							foreach (Controllo c in ((Edit)ctrlFiglio)._attributi.Controls)
							{
								if (c is Edit)
								{
									((Edit)c)._edit.Text = "";
								}
							}
						}
					}
					else
						clearEditChildren(ctrlFiglio.GetType(), ctrlFiglio);
				}
			}
		}

		/// <summary>
		/// Incrementa (o Decrementa) il valore di _pnDisabilitabile.Height 
		/// per la somma delle altezze degli attributi per consentire la visualizzazione
		/// correta di tutti gli attributi
		/// </summary>
		public void IncrementaAltezzaAttributi(Boolean Incrementa, Boolean SonoNelCostruttoreDelControllo)
		{
			// Sums the heights of all attribute rows and adds the total, or subtracts it when
			// Incrementa is false, to the attribute panel, the row and the disabling panel. The
			// attribute panel is moved to the row's current bottom first. Example: two 21-pixel
			// attributes change each height by 42.
			if (_attributi == null || this._attributi.Controls.Count == 0)
				return;

			Int32 Altezza = 0;

			foreach (Control ctrl in _attributi.Controls)
			{
				Altezza = Altezza + ctrl.Height;
			}

			if (Altezza == 0)
				return;

			if (!Incrementa)
				Altezza = Altezza * -1;

			_attributi.Top = this.Height;
			this._attributi.Height = this._attributi.Height + Altezza;

			this.Height = this.Height + Altezza;
			this._pnDisabilitabile.Height = this._pnDisabilitabile.Height + Altezza;

			// Outside the constructor, the owning top-level sequence and its panels also change by
			// the same amount, since they are already laid out.
			if (SonoNelCostruttoreDelControllo == false)
			{
				if (this._parent != null && this._parent is Controllo)
				{
					_parent.SuspendLayout();

					// Rende Dinamica l'altezza se l'elemento contenitore è una Sequence
					_parent.Height += Altezza;
					_parent._pnDisabilitabile.Height += Altezza;

					if (_parent._elementi != null)
						_parent._elementi.Height += Altezza;

					_parent.ResumeLayout();
				}
			}
		}

		/// <summary>
		/// Imposta se questo controllo è abilitato o meno.
		/// </summary>
		/// <param name="bAbilitato">TRUE indica che è abilitato, FALSE no.</param>
		protected internal virtual void setAbilitato(Boolean bAbilitato)
		{
			// Works only on a real change, except that "stato" is reprocessed on every call.
			if (this._bAbilitato != bAbilitato || _elemento.sNome == "stato")
			{
				this._lbNome.Enabled = bAbilitato;
				this._bAbilitato = bAbilitato;
				try
				{
					//Se questo elemento e più precisamente il suo _pnDisabilitabile non è visibile, sicuramente
					//il padre non si preoccuperà di aggiornare l'altezza del suo pnDisabilitabile dandoci come
					//risultato dei sovrapponimenti nel caso avessimo un numero di  controlli tale da richiedere
					//una barra di scorrimento, il controllo viene segnato come Visibile false dunque scrollbar
					//permettono lo scorrimento, in caso contrario scrollbar viene ricalcolata cm se i controlli
					//ci fossero davvero..
					_pnDisabilitabile.Visible = bAbilitato;
				}
				catch (Exception ex)
				{
					GestioneErrori.WriteLogError(VarUtilities.LogType.PCT_Generici, ex);
				}

				// These elements change enabling but never their height; naturaPrivilegio resizes
				// through its attribute rows instead, and a disabled datoTavolare only repaints
				// its container.
				if (_elemento._sNome == "formaSocietaria" || _elemento._sNome == "privilegio")
					return;
				if (_elemento.sNome == "naturaPrivilegio")
				{
					this.IncrementaAltezzaAttributi(bAbilitato, false);
					return;
				}
				if (_elemento.sNome == "datoTavolare" && !bAbilitato)
				{
					//aggiustamento della schermata del datotavolare
					if (this.Parent != null)
					{
						this.Parent.Refresh();
					}
					return;
				}
				if (this.Parent != null)
				{

					// The delta restores the full panel height when enabling a collapsed row, or
					// collapses to the minimum height when disabling a full one, e.g. panel 84 and
					// row 21 give +63 on enable; row 84 equal to panel 84 gives 21 - 84 = -63 on
					// disable.
					int deltaAltezza = 0;
					// Nel caso in cui il controllo da disabilitare supera già d'aprtenza la dimensione minima..
					if (bAbilitato == true && this.Height != this._pnDisabilitabile.Height)
					{
						deltaAltezza = this._pnDisabilitabile.Height - this.Height;
					}
					else
					{
						// Incongruenza tra this.Height e _pnDisabilitabile.Height
						if (bAbilitato == false && this.Height == this._pnDisabilitabile.Height)
						{
							// 1. Incongruenze tra this.Height e _pnDisabilitabile.Height
							deltaAltezza = this.getAltezzaMinima() - this.Height;
						}
					}

					if (deltaAltezza != 0)
					{
						// Growth is always applied; shrinking is skipped for SequenceToplevel and
						// Empty rows.
						if (deltaAltezza > 0 || (!(this is SequenceToplevel) && !(this is Empty)))
						{
							_parent.SuspendLayout();

							// The owner and two ancestor levels follow the delta. unitamisura and
							// stato reach further up the Parent chain because of their deeper
							// nesting.
							_parent.Height += deltaAltezza;
							this.Parent.Parent.Height += deltaAltezza;

							if (_elemento._sNome.ToLower() == "unitamisura")
							{
								this._parent._pnDisabilitabile.Height += deltaAltezza;
								this.Parent.Parent.Parent.Parent.Height += deltaAltezza;
								this.Parent.Parent.Parent.Height += deltaAltezza;
							}

							//Caso Causale Incasso
							if (_elemento.sNome == "stato")
							{
								this.Parent.Parent.Parent.Parent.Height += deltaAltezza;
								this.Parent.Parent.Parent.Parent.Parent.Height += deltaAltezza;
								this.Parent.Parent.Parent.Height += deltaAltezza;
							}

							this.Parent.Height += deltaAltezza;

							// A row inside an attribute panel also pushes the sibling _elementi
							// panel of the same container down by the delta, so the two panels do
							// not overlap.
							if (this.Parent.Name == "_attributi")
							{
								foreach (Control ctrl in this.Parent.Parent.Controls)
								{
									if (ctrl.Name == "_elementi")
									{
										ctrl.Top += deltaAltezza;
										break;
									}
								}
							}
							this.Height += deltaAltezza;

							_parent.ResumeLayout();
						}
					}
				}
			}
		}

		/// <summary>
		/// Indenta la label di questo controllo.
		/// </summary>
		protected internal void indentaLabel()
		{
			// A bullet is prepended to this label and to all attribute labels, and to child
			// element labels for a SequenceLeaf. Each call adds another bullet, so the method must
			// run once per row.
			_lbNome.Text = " • " + _lbNome.Text;
			foreach (Controllo child in _attributi.Controls)
			{
				child.indentaLabel();
			}

			//Se padre SequenceLeaf indentalo...
			if (this is SequenceLeaf)
			{
				SequenceLeaf p = (SequenceLeaf)this;
				foreach (Controllo child in p._elementi.Controls)
				{
					child.indentaLabel();
				}
			}
		}

		/// <summary>
		/// Aggiorna le abilitazioni di una sequenze speciale
		/// </summary>
		protected internal void aggiornaAbilitazioniSequenzeSpeciali(Control elementi)
		{
			// Counts the rows with this element's name. With one row, the first control of the
			// panel may add but not remove; at the model maximum, e.g. 3 of 3, all rows may remove
			// but not add; otherwise all may do both.
			Int32 nCounter = 0;
			foreach (Controllo sib in elementi.Controls)
			{
				if (sib._elemento.sNome == _elemento.sNome)
					nCounter += 1;
			}

			if (nCounter == 1)
			{
				Controllo sib = (Controllo)elementi.Controls[0];
				sib._btAggiungi.Enabled = true;
				sib._btElimina.Enabled = false;
			}
			else if (nCounter == this._elemento._nMassimo)
			{
				foreach (Controllo sib in elementi.Controls)
				{
					if (sib._elemento.sNome == _elemento.sNome)
					{
						sib._btAggiungi.Enabled = false;
						sib._btElimina.Enabled = true;
					}
				}
			}
			else
			{
				foreach (Controllo sib in elementi.Controls)
				{
					if (sib._elemento.sNome == _elemento.sNome)
					{
						sib._btAggiungi.Enabled = true;
						sib._btElimina.Enabled = true;
					}
				}
			}

			GestioneCursore();
		}

		/// <summary>
		/// Aggiorna le abilitazioni di aggiunta e/o eliminazione.
		/// </summary>
		protected internal void aggiornaAbilitazioni()
		{
			// A tickable element shows only the tick button, image 2 when in use and 3 when not;
			// toolbarButtonClick reads 3 as "not ticked yet". Otherwise add and remove follow the
			// model and are hidden when both are disabled.
			this._btSpunta.Visible = this._elemento.spuntabile();
			this._btElimina.Visible = !this._btSpunta.Visible;
			this._btAggiungi.Visible = this._btElimina.Visible;

			if (this._btSpunta.Visible)
			{
				if (_elemento.nStato == Elemento.Stato.USATO)
				{
					_btSpunta.ImageIndex = 2;
				}
				else
				{
					_btSpunta.ImageIndex = 3;
				}
			}
			else
			{
				this._btAggiungi.Enabled = this._elemento.aggiungibile();
				this._btElimina.Enabled = this._elemento.eliminabile();

				if (!_btAggiungi.Enabled && !_btElimina.Enabled)
				{
					this._btAggiungi.Visible = false;
					this._btElimina.Visible = false;
				}
			}

			// Children of a special sequence never show add or remove; the sequence's own entries
			// handle that.
			if (_elemento._isFiglioSequenzaSpeciale)
			{
				this._btAggiungi.Visible = false;
				this._btElimina.Visible = false;
			}
			// Enabling follows the model and may resize the row through setAbilitato.
			this.setAbilitato(_elemento.abilitato());

			//Forzo la rimozione di eventuali bottoni
			if (_elemento._sNome == "codiceFiscale")
			{
				// codiceFiscale rows are forced to show no add or remove buttons, whatever the
				// model allows.
				_btAggiungi.Visible = false;
				_btAggiungi.Enabled = false;

				_btElimina.Visible = false;
				_btElimina.Enabled = false;
			}

			// H 10/03/2011 Non permetto l'eliminazione della matria come giudiziale o congiunta
			if (_elemento.DocumentName == "ModificaCondizioniSeparazione" && _elemento.sNome == "tipo")
			{
				_btSpunta.Visible = false;
			}

			// Gestione visibilità del cursore in base alle modifice effettuate dinamicamente ai bottoni
			GestioneCursore();
		}

		private void GestioneCursore()
		{
			//Se entrambi i bottoni sono forzati a visibilità FALSA il cursore passa alla viisvilità di default
			if (!this._btAggiungi.Visible && !this._btElimina.Visible)
			{
				// With both buttons hidden the toolbar shows the default cursor instead of the
				// hand set at design time.
				this._toolbar.Cursor = Cursors.Default;
			}
		}
		/// <summary>
		/// Restituisce l'altezza minima di questo controllo.
		/// </summary>
		/// <returns>Altezza minima.</returns>
		protected internal virtual int getAltezzaMinima()
		{
			// Default collapsed height, the same 21 pixels the designer gives the row and its
			// disabling panel.
			return 21;
		}
		#endregion

		#region CODICE GENERATO DA PROGETTAZIONE COMPONENTI
		/// <summary>
		/// InitializeComponent
		/// </summary>
		public void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this._tooltip = new System.Windows.Forms.ToolTip(this.components);
			this._toolbar = new System.Windows.Forms.ToolBar();
			this._btAggiungi = new System.Windows.Forms.ToolBarButton();
			this._btElimina = new System.Windows.Forms.ToolBarButton();
			this._btSpunta = new System.Windows.Forms.ToolBarButton();
			this._pnDisabilitabile = new System.Windows.Forms.Panel();
			this._attributi = new System.Windows.Forms.Panel();
			this._lbNome = new System.Windows.Forms.Label();
			this.ErrorProvider = new System.Windows.Forms.ErrorProvider(this.components);
			this._pnDisabilitabile.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).BeginInit();
			this.SuspendLayout();
			// 
			// _toolbar
			// 
			this._toolbar.Appearance = System.Windows.Forms.ToolBarAppearance.Flat;
			this._toolbar.AutoSize = false;
			this._toolbar.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
            this._btAggiungi,
            this._btElimina,
            this._btSpunta});
			this._toolbar.ButtonSize = new System.Drawing.Size(14, 14);
			this._toolbar.Cursor = System.Windows.Forms.Cursors.Hand;
			this._toolbar.Divider = false;
			this._toolbar.Dock = System.Windows.Forms.DockStyle.None;
			this._toolbar.DropDownArrows = true;
			this._toolbar.Location = new System.Drawing.Point(0, 0);
			this._toolbar.Name = "_toolbar";
			this._toolbar.ShowToolTips = true;
			this._toolbar.Size = new System.Drawing.Size(42, 20);
			this._toolbar.TabIndex = 4;
			this._toolbar.Wrappable = false;
			this._toolbar.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.toolbarButtonClick);
			// 
			// _btAggiungi
			// 
			this._btAggiungi.ImageIndex = 0;
			this._btAggiungi.Name = "_btAggiungi";
			this._btAggiungi.ToolTipText = "Aggiungi un elemento di questo tipo.";
			// 
			// _btElimina
			// 
			this._btElimina.ImageIndex = 1;
			this._btElimina.Name = "_btElimina";
			this._btElimina.ToolTipText = "Elimina questo elemento.";
			// 
			// _btSpunta
			// 
			this._btSpunta.ImageIndex = 2;
			this._btSpunta.Name = "_btSpunta";
			this._btSpunta.Visible = false;
			// 
			// _pnDisabilitabile
			// 
			this._pnDisabilitabile.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this._pnDisabilitabile.Controls.Add(this._attributi);
			this._pnDisabilitabile.Location = new System.Drawing.Point(0, 0);
			this._pnDisabilitabile.Name = "_pnDisabilitabile";
			this._pnDisabilitabile.Size = new System.Drawing.Size(600, 21);
			this._pnDisabilitabile.TabIndex = 5;
			// 
			// _attributi
			// 
			this._attributi.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this._attributi.Location = new System.Drawing.Point(0, 21);
			this._attributi.Name = "_attributi";
			this._attributi.Size = new System.Drawing.Size(600, 0);
			this._attributi.TabIndex = 5;
			// 
			// _lbNome
			// 
			this._lbNome.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._lbNome.Location = new System.Drawing.Point(44, 3);
			this._lbNome.Name = "_lbNome";
			this._lbNome.Size = new System.Drawing.Size(150, 15);
			this._lbNome.TabIndex = 4;
			// 
			// ErrorProvider
			// 
			this.ErrorProvider.ContainerControl = this;
			// 
			// Controllo
			// 
			this.Controls.Add(this._toolbar);
			this.Controls.Add(this._lbNome);
			this.Controls.Add(this._pnDisabilitabile);
			this.Name = "Controllo";
			this.Size = new System.Drawing.Size(600, 21);
			this.Layout += new System.Windows.Forms.LayoutEventHandler(this.controlloLayout);
			this.Leave += new System.EventHandler(this.Controllo_Leave);
			this._pnDisabilitabile.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		#region EVENTI
		/// <summary>
		/// Gestisce gli eventi di una barra degli strumenti.
		/// </summary>
		/// <param name="sender">The ToolBar contenente il pulsante.</param>
		/// <param name="e">The <see cref="ToolBarButtonClickEventArgs"/> esecuito.</param>
		private void toolbarButtonClick(object sender, ToolBarButtonClickEventArgs e)
		{
			// Add and remove clicks go straight to aggiungi and elimina; elimina is asked to save
			// the document afterwards.
			if (e.Button == this._btAggiungi)
			{
				aggiungi();
			}
			else if (e.Button == this._btElimina)
			{
				elimina(true);
			}
			else if (e.Button == _btSpunta)
			{
				//Controlli speciali prima di aggiungere i records
				if (_btSpunta.ImageIndex == 3)
				{
					// An unticked element first shows its informational message, if it has one.
					if (!String.IsNullOrEmpty(_elemento.MessaggioCheckBoxChecking))
					{
						MessageBox.Show(_elemento.MessaggioCheckBoxChecking, "INFORMAZIONE", MessageBoxButtons.OK, MessageBoxIcon.Information);
					}

					//H 04/08/2011	- Controllo per vedere se il bottone Documenti è stato cliccato in fase di inserimento da SIC
					if (_elemento.sNome.EqualsIgnoreCase("documenti") &&
						_elemento.DocumentName.EqualsIgnoreCase("ProduzioneDocumentiRichiesti") &&
						!Ruolo.IsRuoloVolontariaGiurisdizione(guida))
					{
						// Documenti in this act may be ticked only when the role is voluntary
						// jurisdiction; otherwise the click is refused with a notice.
						MessageBox.Show("Non è possibile valorizzare il campo 'Documenti' fuori dall'ambito della Volontaria Giuridisdizione", "AVVISO", MessageBoxButtons.OK, MessageBoxIcon.Information);
						return;
					}

					// Ticking adds the element only when its model allows it; a non-checkable
					// element ignores the click.
					if (_elemento.isCheckBoxCheckkabile)
						aggiungi();
					//Spunta non abilitata
					return;
				}
				else
				{//Se il bottone è spuntato
					// Unticking the contributo unificato when a telematic receipt is present
					// removes it only after the amount row's confirmation step succeeds.
					if (_elemento.sNome.ToLower() == "contributounificato" && PCTLib.Comuni.esisteRicevutaTelematica(guida._pathCartellaAllegatiPCT))
					{
						if (eliminaRicevutaTelematicaDopoConferma(guida._pathCartellaPCT))
							elimina(true);
					}
					else
					{
						//Opzione da considerare se volessimo forzare l'aggiornamento scheletro da parte di
						//partecipanti Anagrafica Procedimento
						Boolean _forzatura_partecipanti = true;

						//Escludo il forzare per i Partecipanti di Anagrafica Procedimento (NamedChoice)
						if (this.Parent != null && this.Parent.Parent != null && this.Parent.Parent.Parent is NamedChoice)
						{
							// Inside a NamedChoice, full control removal is turned off, so
							// RicalcolaAltezzeEliminazione leaves the row in place while the model
							// is still updated.
							_forzatura_partecipanti = false;
						}

						// Elements locked by crea (isEnabledDisabledByClick false) cannot be
						// unticked.
						if (_elemento.isEnabledDisabledByClick)
							elimina(true, false, _forzatura_partecipanti);				//Elimina l'elemento e ne aggiorna la view
					}
				}
			}
		}

		private Boolean eliminaRicevutaTelematicaDopoConferma(String percorsoCartellaPCT)
		{
			// Only a SequenceToplevel asks its first ImportoContributoUnificato child; every other
			// case allows the removal by returning true.
			if (this is SequenceToplevel)
			{
				foreach (Control c in ((SequenceToplevel)this)._elementi.Controls)
				{
					if (c is Controllo)
					{
						if (c is ImportoContributoUnificato)
							return ((ImportoContributoUnificato)c).disabilitaEliminaRicTel();
					}
				}
			}
			return true;
		}

		/// <summary>
		/// Aggiorna l'interfaccia per reagire a cambi nel layout.
		/// </summary>
		/// <param name="sender">Chiamante del metodo.</param>
		/// <param name="e">Argomenti dell'evento.</param>
		private void controlloLayout(object sender, LayoutEventArgs e)
		{
			// Aggiusto abilitazioni quando l'albero è stato resettato in seguito ad un cambiamento dei parametri.
			if (this._elemento == null)
				return;

			// Questo if è necessario per definire quelle label che non devono essere visualizzate
			if (
				!_elemento.sNome.EqualsIgnoreCase("unitamisura")
				&& !_elemento.sNome.EqualsIgnoreCase("benemobile"))
			{
				// Every layout pass refreshes buttons, content and validity. unitamisura and
				// benemobile skip the button refresh; special sequences also recount their
				// same-name entries.
				this.aggiornaAbilitazioni();

				if (this._elemento._omitElementOnXML)
					this.aggiornaAbilitazioniSequenzeSpeciali(this._parent._elementi);
			}
			this.aggiornaContenuto();
			this.aggiornaValidita();
		}
		#endregion

		#region METODI PERSONALE

		/// <summary>
		/// Metodo che salva tutto il dataset in base alle modifiche effettuate nell'albero 
		/// </summary>
		protected void Controllo_Leave(Object sender, EventArgs e)
		{
			// Leaving any row saves the document, except when the sender is a CheckBox row.
			if (!(sender is CheckBox))
				salvaDatiPct();
		}

		/// <summary>
		/// Metodo che salva tutto il dataset in base alle modifiche effettuate nell'albero
		/// </summary>
		public void salvaDatiPct()
		{
			// Saving is delegated to the guide, which updates the act's XML data; without a guide
			// nothing is saved.
			if (guida != null)
			{
				// Salva i dati dell'atto per il salvataggio automatico dei dati
				guida.AggiornaDatiAttoXml();
			}
		}

		/// <summary>
		/// Visualizza o rimuove l'icona di errore accanto all'etichetta indicata.
		/// </summary>
		internal void SetErrorProvider(Boolean Visibile, Label Etichetta)
		{
			// The icon is cleared for valid rows and whenever the remove button is visible.
			// Otherwise the icon is placed top-left, and the "not filled in" text is set only for
			// leaf-type rows, never for the listed container and placeholder types.
			if (Visibile == true || this._btElimina.Visible == true)
			{
				this.ErrorProvider.Clear();
			}
			else
			{

				if (Etichetta != null)
				{
					// Se la variabile Label è nulla non c'è niente da visualizzare...
					ErrorProvider.SetIconAlignment(Etichetta, ErrorIconAlignment.TopLeft);

					if (this is SequencePlaceholder == false && this is SequenceToplevel == false && this is SequenceLeaf == false &&
						this is PartePlaceholder == false && this is Empty == false && this is ParteToplevel == false &&
						this is ContributoUnificatoPlaceholder == false && this is AvvocatoPlaceholder == false && this is AvvocatoToplevel == false)
						ErrorProvider.SetError(Etichetta, "Campo non compilato");
				}

			}
		}

		/// <summary>
		/// Metodo per sostituzione del contenuto di label Nome
		/// </summary>
		/// <param name="OldValue"></param>
		/// <param name="NewValue"></param>
		public void ReplaceTextLabelNome(string OldValue, string NewValue, bool IgnoreCase)
		{
			// Replaces the text inside the current label, case-insensitively when asked; the
			// label's other text is kept.
			if (IgnoreCase)
				this._lbNome.Text = this._lbNome.Text.ReplaceIgnoreCase(OldValue, NewValue);
			else
				this._lbNome.Text = this._lbNome.Text.Replace(OldValue, NewValue);
		}


		/// <summary>
		/// Aggiunge se non presente il Partecipante di tipo Altro nel Choice Partecipanti..
		/// Viene chiamatao se lo scheletro del procedimento è del tipo Esecuzioni, Nome file che inizia per Terzo..
		/// 
		/// </summary>
		public void AggiungiPartecipanteAltroSeNonPresente()
		{
			// Activates the Altro participant in the model when it is a placeholder that the model
			// allows to add, then refreshes the Altro row reached through AnagraficaProcedimento,
			// Partecipanti and its inner sequence. Without _parent, this row must be a
			// SequenceToplevel.
			Elemento altro = guida.GetPartecipanteAltro();
			if (altro != null)
			{
				if (altro.nStato == Elemento.Stato.SEGNAPOSTO)
				{
					if (altro.aggiungibile())
					{
						altro.nStato = Elemento.Stato.USATO;

						Controllo ctrlPadre = null;

						if (_parent != null)
							ctrlPadre = _parent.getControllo("AnagraficaProcedimento", false);
						else
							ctrlPadre = (this as SequenceToplevel).getControllo("AnagraficaProcedimento", false);

						if (ctrlPadre != null && ctrlPadre is SequenceLeaf)
						{
							Controllo ctrlChild = (ctrlPadre as SequenceLeaf).getControllo("Partecipanti", false);
							if (ctrlChild != null && ctrlChild is SequencePlaceholder && (ctrlChild as SequencePlaceholder)._sequence != null)
							{
								Controllo ctrlChildTruelove = (ctrlChild as SequencePlaceholder)._sequence.getControllo("Altro", false);
								if (ctrlChildTruelove != null)
								{
									ctrlChildTruelove.aggiornaAbilitazioni();

								}
							}
						}
					}
				}
			}

		}

		/// <summary>
		/// Imposta l'obbligatorietà dell'elemento BenePignorato in base alla tipologia di pignoramento
		/// dell'atto (solo per gli atti Introduttivi-siecic-esecuzioni).
		/// </summary>
		/// <param name="guida"></param>
		/// <param name="BenePignorato"></param>
		/// <returns>True se il bene pignorato è stato reso non obbligatorio.</returns>
		public static Boolean SetObbligatorietàBenePignorato(GuidaAdAlbero guida, Elemento BenePignorato)
		{
			// Only for benePignorato in esecuzioni introductory acts: an immobiliare seizure makes
			// it mandatory and used; any other seizure type sets the minimum to 0 and returns
			// true. With no seizure, it is made mandatory from rule version 343 in
			// IscrizioneRuoloPignoramento.
			if (guida.documento.categoria.sNome == "Introduttivi-siecic-esecuzioni" &&
				BenePignorato.sNome.EqualsIgnoreCase("benePignorato"))
			{
				if (guida.Dati.TipologiaPignoramento != GuidaAdAlbero.TipoPignoramento.NonPignoramento)		// Pignoramento normale
				{
					// Caso SIC normale beni pignorati è gestito così... 
					if (guida.Dati.TipologiaPignoramento == GuidaAdAlbero.TipoPignoramento.Immobiliare)
					{
						BenePignorato._nMinimo = 1;
						BenePignorato.nStato = Elemento.Stato.USATO;
					}
					else
					{
						BenePignorato._nMinimo = 0;
						return true;
					}
				}
				else if (guida.Dati.ValiditàRegole.Dalla343compresaInPoi && guida.documento.name.EqualsIgnoreCase("IscrizioneRuoloPignoramento"))
				{
					BenePignorato._nMinimo = 1;
					BenePignorato.nStato = Elemento.Stato.USATO;
				}
			}

			// false means the element was made mandatory or left unchanged.
			return false;
		}

		/// <summary>
		/// Elimina Partecipante di tipo Altro se non c'è nessunaa informazioine, se ci sono informazioni
		/// non fa niente.. (non mi risulta ci siano altre possibilità)..
		/// 
		/// </summary>
		public void EliminaPartecipanteAltroSeNonCompilato()
		{
			// The reverse of the activation above: a used Altro participant with no compiled data
			// goes back to placeholder, and the same Altro row is refreshed.
			Elemento altro = guida.GetPartecipanteAltro();
			if (altro != null)
			{
				if (altro.nStato == Elemento.Stato.USATO)
				{
					if (!IsPartecipanteCompilato(altro))
					{
						altro.nStato = Elemento.Stato.SEGNAPOSTO;

						Controllo ctrlPadre = null;

						if (_parent != null)
							ctrlPadre = _parent.getControllo("AnagraficaProcedimento", false);
						else
							ctrlPadre = (this as SequenceToplevel).getControllo("AnagraficaProcedimento", false);

						if (ctrlPadre != null && ctrlPadre is SequenceLeaf)
						{
							Controllo ctrlChild = (ctrlPadre as SequenceLeaf).getControllo("Partecipanti", false);
							if (ctrlChild != null && ctrlChild is SequencePlaceholder && (ctrlChild as SequencePlaceholder)._sequence != null)
							{
								Controllo ctrlChildTruelove = (ctrlChild as SequencePlaceholder)._sequence.getControllo("Altro", false);
								if (ctrlChildTruelove != null)
								{
									ctrlChildTruelove.aggiornaAbilitazioni();
								}
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Verifica se vi sono dati compilati all'interno del Controllo (Elemento)
		/// </summary>
		/// <param name="Partecipante"></param>
		/// <returns></returns>
		private static Boolean IsPartecipanteCompilato(Elemento Partecipante)
		{
			// Checks the fields in a fixed order and returns true at the first non-empty one;
			// address parts count only when the address is in use.
			try
			{
				Elemento _natGiuridica = Partecipante.getAttributo("NaturaGiuridica", true);
				if (_natGiuridica != null && !String.IsNullOrEmpty(_natGiuridica.sValore))
					return true;

				Elemento _deno = Partecipante.getElemento("Denominazione", true);
				if (_deno != null && !String.IsNullOrEmpty(_deno.sValore))
					return true;

				Elemento _nome = Partecipante.getElemento("Nome", true);
				if (_nome != null && !String.IsNullOrEmpty(_nome.sValore))
					return true;

				Elemento _cf = Partecipante.getElemento("CodiceFiscale", true);
				if (_cf != null && !String.IsNullOrEmpty(_cf.sValore))
					return true;

				Elemento _indirizzo = Partecipante.getElemento("Indirizzo", true);
				if (_indirizzo != null && _indirizzo.nStato == Elemento.Stato.USATO)
				{
					Elemento _via = _indirizzo.getElemento("Via", true);
					if (_via != null && !String.IsNullOrEmpty(_via.sValore))
						return true;

					Elemento _civico = _indirizzo.getElemento("Civico", true);
					if (_civico != null && !String.IsNullOrEmpty(_civico.sValore))
						return true;

					Elemento _cap = _indirizzo.getElemento("Cap", true);
					if (_cap != null && !String.IsNullOrEmpty(_cap.sValore))
						return true;

					Elemento _localita = _indirizzo.getElemento("Localita", true);
					if (_localita != null && !String.IsNullOrEmpty(_localita.sValore))
						return true;

					Elemento _provincia = _indirizzo.getElemento("Provincia", true);
					if (_provincia != null && !String.IsNullOrEmpty(_provincia.sValore))
						return true;

					Elemento _naz = _indirizzo.getElemento("Nazione", true);
					if (_naz != null && !String.IsNullOrEmpty(_naz.sValore))
						return true;
				}
			}
			catch (Exception ex)
			{
				GestioneErrori.WriteLogError(VarUtilities.LogType.PCT_Generici, ex);
				// Any lookup error is logged and treated as compiled, so
				// EliminaPartecipanteAltroSeNonCompilato keeps the participant rather than
				// discarding data.
				return true;
			}

			// No listed field holds a value, so the participant counts as empty.
			return false;
		}
		#endregion
	}
}
