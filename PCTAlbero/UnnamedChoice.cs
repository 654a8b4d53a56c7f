/*
 * A choice without its own label: a drop-down lists the element's alternatives. Selecting one
 * stores its index as the element's value and replaces the single child control built for that
 * alternative. The child's tree node goes into the parent sequence's nodes, and the heights of
 * this control, its container and the parent sequence all grow by the size change.
 */
namespace PCTAlbero
{
	using System;
	using System.ComponentModel;
	using System.Drawing;
	using System.Windows.Forms;

	using PCTLib;
	using Utilities;



	/// <summary>
	/// Descrizione di riepilogo per UnnamedChoice.
	/// </summary>
	public class UnnamedChoice : Controllo
	{
		/// <summary>
		/// Creazione di un controllo
		/// </summary>
		public UnnamedChoice()
		{
			//
			// Necessario per il supporto di Progettazione di Windows Form
			//
			InitializeComponent();
		}


		/// <summary>
		/// Rilascio delle risorse in uso.
		/// </summary>
		protected override void Dispose(bool bDisposing)
		{
			// components owns the tooltip, so disposing it also releases the tooltip.
			if (bDisposing)
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose(bDisposing);
		}

		/// <summary>
		/// The base receives null as its guide, so the guide is kept in _albero and passed to crea
		/// when children are built.
		/// </summary>
		internal UnnamedChoice(Elemento elemento,
			TreeNodeCollection nodi, int nPos, 
			SequenceToplevel parent, GuidaAdAlbero albero)
		: base(elemento, nodi, true, parent, null)
		{
			//
			// Necessario per il supporto di Progettazione di Windows Form
			//
			InitializeComponent();

			_albero = albero;


			// carica elementi figli
			foreach (Elemento c in elemento.lista)
			{
				string figlio = Comuni.beautify(c.sNome);
				_comboChoice.Items.Add(figlio);
			}
			// The combo starts at -1, so this assignment raises SelectedIndexChanged, which builds
			// the first alternative's child at once. At least one alternative is required.
			_comboChoice.SelectedIndex = 0;

			// per reset mostra
			_bContenutoValido = true;
			aggiornaValidita();
		}

		/// <summary>
		/// Abilitazione controllo
		/// </summary>
		/// <param name="bAbilitato">abilitazione o disabilitazione</param>
		protected internal override void setAbilitato(bool bAbilitato)
		{
			// pannello principale
			_pnDisabilitabile.Visible =
				_bAbilitato = bAbilitato;

			// controlli
			if (_comboChoice != null)
				_comboChoice.Enabled = bAbilitato;
			// The name label stays hidden whatever the new state is.
			_lbNome.Visible = false;
		}

		private GuidaAdAlbero _albero;

		private Controllo _ctrlFiglio;

		public System.Windows.Forms.ComboBox _comboChoice;
		private System.Windows.Forms.ToolTip _tooltipChoice;
		private System.ComponentModel.IContainer components;

		#region Codice generato da Progettazione Windows Form
		/// <summary>
		/// Metodo necessario per il supporto della finestra di progettazione. Non modificare
		/// il contenuto di questo metodo nell'editor di codice.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this._comboChoice = new System.Windows.Forms.ComboBox();
			this._tooltipChoice = new System.Windows.Forms.ToolTip(this.components);
			this._pnDisabilitabile.SuspendLayout();
			this.SuspendLayout();
			// 
			// _lbNome
			// 
			this._lbNome.Visible = false;
			// 
			// _comboChoice
			// 
			this._comboChoice.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._comboChoice.Location = new System.Drawing.Point(44, 0);
			this._comboChoice.Name = "_comboChoice";
			this._comboChoice.Size = new System.Drawing.Size(150, 21);
			this._comboChoice.TabIndex = 5;
			this._comboChoice.SelectedIndexChanged += new System.EventHandler(this.comboChoiceSelectedIndexChanged);
			// 
			// UnnamedChoice
			// 
			this.Controls.Add(this._comboChoice);
			this.Name = "UnnamedChoice";
			this.Size = new System.Drawing.Size(600, 22);
			this.Controls.SetChildIndex( this._pnDisabilitabile, 0 ) ;
			this.Controls.SetChildIndex( this._lbNome, 0 ) ;
			this.Controls.SetChildIndex( this._toolbar, 0 ) ;
			this.Controls.SetChildIndex( this._comboChoice, 0 ) ;
			this._pnDisabilitabile.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		private void comboChoiceSelectedIndexChanged(object sender, System.EventArgs e)
		{
			// The starting height is kept so that the growth can be passed on to the containers
			// afterwards.
			int altezzaIniziale = this.Height;
			if (this.Parent != null)
				this.Parent.SuspendLayout();
			// imposta valore dell'elemento in base a quello selezionato nella lista
			if (_comboChoice.SelectedIndex>=0 && _comboChoice.SelectedIndex<_elemento.lista.Count)
			{
				// nuovo valore
				_elemento.sValore = _comboChoice.SelectedIndex.ToString();
			}
			else
			{
				_elemento.sValore = null;
			}		

			// cambiamento descrizione
			Elemento eChoice = (Elemento)_elemento.lista[_comboChoice.SelectedIndex];
			if (!String.IsNullOrEmpty(eChoice.sDescrizione))
				_tooltipChoice.SetToolTip(this._comboChoice, eChoice.sDescrizione);

			// gestisci controllo
			int nPos = NamedChoice.GetPosizioneIniziale(guida);
			// The insertion point counts each CHOICE sibling that comes before this element. For
			// example, with a start of 0 and siblings Choice, Simple, Choice followed by this
			// element, nPos is 2.
			for (int i = 0; i < _parent._elemento.lista.Count; i++)
			{
				if (_parent._elemento.lista[i] == _elemento)
					break;
				if (((Elemento)_parent._elemento.lista[i]).nTipo == Elemento.Tipo.CHOICE)
					nPos++;
			}
			// The previous alternative's control, its tree node and its resources are released
			// before the new one is built, so switching never leaves stale nodes behind.
			if (_ctrlFiglio != null)
			{
				_pnDisabilitabile.Controls.Remove(_ctrlFiglio);
				if (_ctrlFiglio is SequencePlaceholder && ((SequencePlaceholder)_ctrlFiglio)._nodo != null)
					((SequencePlaceholder)_ctrlFiglio)._nodo.Remove();
				_ctrlFiglio.Dispose();
				_ctrlFiglio = null;
			}
			Controllo ctrl = crea(eChoice, _parent._nodo.Nodes, nPos, _parent, _albero, false);
			_ctrlFiglio = ctrl;
			ctrl._lbNome.Visible = false;
			_pnDisabilitabile.Height = ctrl.Height;
			this.Height = ctrl.Height;
			_pnDisabilitabile.Controls.Add(ctrl);
			if (this.Parent != null)
			{
				// This is the new child height minus the starting height. For example, going from
				// 22 to 80 adds 58 to the container, the parent's panel and the parent; the value
				// is negative when the control shrinks.
				int maxIncremento = _pnDisabilitabile.Height - altezzaIniziale;
				this.Parent.Height += maxIncremento;
				_parent._pnDisabilitabile.Height += maxIncremento;
				_parent.Height += maxIncremento;
				this.Parent.ResumeLayout();
			 }

			// This passes the validity of the newly built child on to this control and its
			// ancestors.
			validitaFiglioCambiata();
		
		}
		
		
		/// <summary>
		/// In read-only mode the combo is also disabled, so the chosen alternative cannot be
		/// changed.
		/// </summary>
		protected internal override void ImpostaModalitaVisualizzazione()
		{
			if(guida.Dati.ModalitàSolaLettura)
			{
				_toolbar.Enabled = false;
				_comboChoice.Enabled = false;
			}
		}
	}
}
