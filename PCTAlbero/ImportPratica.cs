/*
 * A user control that lists records read through DatabaseConnector, showing object, surname and a
 * zero-width code column, with an icon picked by NaturaGiuridica.IsPersonaFisica. The filter
 * button reloads the list using the two text boxes as criteria. It then stays disabled until the
 * reset button clears the boxes and reloads with empty criteria. Choosing a row, from the toolbar
 * or by activating it, parses the code from the third column and passes it to the GuidaAdAlbero
 * given to the constructor. isFiltered and the two buttons' Enabled states are updated together
 * after each filter or reset.
 */
using System;

using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Utilities;

namespace PCTAlbero
{
	/// <summary>
	/// Summary description for ImportPratica.
	/// </summary>
	public class ImportPratica : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// True while the list shows search results. A second filter click then reruns nothing
		/// until reset.
		/// </summary>
		bool isFiltered ;
		/// <summary>
		/// Set only by the second constructor; settaCod hands the chosen code to it.
		/// </summary>
		GuidaAdAlbero _albero ;

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ToolBar _toolbarRicerca;
		private System.Windows.Forms.ToolBarButton _btFiltra;
		private System.Windows.Forms.ToolBarButton _btNoFiltro;
		private System.Windows.Forms.ToolBarButton _btSeparatore1;
		private System.Windows.Forms.ToolBarButton _btScegli;
		private System.Windows.Forms.ImageList _imgLstRicerca;
		private System.Windows.Forms.Label _lbNome;
		private System.Windows.Forms.TextBox _txtOgg;
		private System.Windows.Forms.ImageList _imgLstNatura;
		private System.Windows.Forms.ListView _listview;
		private System.Windows.Forms.ColumnHeader _chCognome;
		private System.Windows.Forms.ColumnHeader _chOggetto;
		private System.Windows.Forms.ColumnHeader _chCodice;
		private System.Windows.Forms.TextBox _txtCogn;
		private System.Windows.Forms.Label label1;

		public ImportPratica()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			caricaListView() ;
		}

		public ImportPratica( GuidaAdAlbero albero )
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			// The list is loaded before _albero is assigned, which works because caricaListView
			// never uses it.
			caricaListView() ;
			_albero = albero;
		}
		#region caricamento toolbar

		private void _toolbarRicerca_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			if( e.Button == this._btFiltra )
			{
				//Eseguo la ricerca solo se non ero già in filtrato
				if( !isFiltered ) 
				{
					DatabaseConnector db = new DatabaseConnector( _txtCogn.Text, _txtOgg.Text) ;
					_listview.Items.Clear( ) ;
					while (db.Read( ) )
					{
						// Image index 0 in _imgLstNatura marks a natural person and 1 anything
						// else.
						if( NaturaGiuridica.IsPersonaFisica( db.getNaturaGiuridica( ) ) )
						{
							int i = new int(  ) ;
							i = 0;
							System.Windows.Forms.ListViewItem item1 =  new ListViewItem( new String[]{db.getOggetto( ), db.getCognome(), db.getCodPratica().ToString()} , i ) ;
							_listview.Items.Add( item1 ) ;
						}
						else
						{
							int i1 = new int(  ) ;
							i1 = 1;
							System.Windows.Forms.ListViewItem item1 =  new ListViewItem( new String[]{db.getOggetto( ), db.getCognome(), db.getCodPratica().ToString()} , i1 ) ;
							_listview.Items.Add( item1 ) ;
						} 
					}
					isFiltered = true;
				}
								//gestisco le abilitazioni dei pulsanti
				_btNoFiltro.Enabled = isFiltered ;
				_btFiltra.Enabled = !isFiltered;
			} 
			else
				if( e.Button == this._btNoFiltro )
			{
				// The boxes are emptied so they match the unfiltered list reloaded next.
				_txtCogn.Text = "" ;
				_txtOgg.Text = "";
				caricaListView() ;
				isFiltered = false; 
				//gestisco le abilitazioni dei pulsanti
				_btNoFiltro.Enabled = isFiltered ;
				_btFiltra.Enabled = !isFiltered;
			}
			else
				if( e.Button == _btScegli ) 
			{
				settaCod() ;
			}
		}
		#endregion

		private void settaCod()
		{
			// With no selection nothing happens; MultiSelect is false, so there is at most one
			// selected item.
			if( _listview.SelectedItems.Count == 0 )
				return ;
			// SubItems[2] holds getCodPratica().ToString(), so a base-10 parse gets the integer
			// back, e.g. "42" gives 42.
			_albero.scegliPratica( Convert.ToInt32 (_listview.SelectedItems[0].SubItems[2].Text, 10) ) ;
		} 

		private void _listview_ItemActivate(object sender, System.EventArgs e)
		{
			settaCod() ;
		}

		private void caricaListView()
		{
			// Both criteria are empty, matching a filter run with both boxes blank.
			DatabaseConnector db = new DatabaseConnector( "", "" ) ;
			_listview.Items.Clear( ) ;
			while (db.Read( ) )
			{
				if( NaturaGiuridica.IsPersonaFisica( db.getNaturaGiuridica( )) )
				{
					int i = new int(  ) ;
					i = 0;
					System.Windows.Forms.ListViewItem item1 =  new ListViewItem( new String[]{db.getOggetto( ), db.getCognome(), db.getCodPratica().ToString()} , i ) ;
					_listview.Items.Add( item1 ) ;
				}
				else
				{
					int i1 = new int(  ) ;
					i1 = 1;
					System.Windows.Forms.ListViewItem item1 =  new ListViewItem( new String[]{db.getOggetto( ), db.getCognome(), db.getCodPratica().ToString()} , i1 ) ;
					_listview.Items.Add( item1 ) ;
				}
			}

			// Width -1 fits the column to its longest item and -2 fits it to its header text.
			_chOggetto.Width = -1;
			_chCognome.Width = -2 ;
		}


		#region Codice generato da Progettazione Windows Form
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ImportPratica));
			this._toolbarRicerca = new System.Windows.Forms.ToolBar();
			this._btFiltra = new System.Windows.Forms.ToolBarButton();
			this._btNoFiltro = new System.Windows.Forms.ToolBarButton();
			this._btSeparatore1 = new System.Windows.Forms.ToolBarButton();
			this._btScegli = new System.Windows.Forms.ToolBarButton();
			this._imgLstRicerca = new System.Windows.Forms.ImageList(this.components);
			this._lbNome = new System.Windows.Forms.Label();
			this._txtOgg = new System.Windows.Forms.TextBox();
			this._imgLstNatura = new System.Windows.Forms.ImageList(this.components);
			this._listview = new System.Windows.Forms.ListView();
			this._chOggetto = new System.Windows.Forms.ColumnHeader();
			this._chCognome = new System.Windows.Forms.ColumnHeader();
			this._chCodice = new System.Windows.Forms.ColumnHeader();
			this._txtCogn = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// _toolbarRicerca
			// 
			this._toolbarRicerca.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
			this._toolbarRicerca.Appearance = System.Windows.Forms.ToolBarAppearance.Flat;
			this._toolbarRicerca.AutoSize = false;
			this._toolbarRicerca.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
																							   this._btFiltra,
																							   this._btNoFiltro,
																							   this._btSeparatore1,
																							   this._btScegli});
			this._toolbarRicerca.ButtonSize = new System.Drawing.Size(16, 14);
			this._toolbarRicerca.Divider = false;
			this._toolbarRicerca.Dock = System.Windows.Forms.DockStyle.None;
			this._toolbarRicerca.DropDownArrows = true;
			this._toolbarRicerca.ImageList = this._imgLstRicerca;
			this._toolbarRicerca.Location = new System.Drawing.Point(412, 30);
			this._toolbarRicerca.Name = "_toolbarRicerca";
			this._toolbarRicerca.ShowToolTips = true;
			this._toolbarRicerca.Size = new System.Drawing.Size(147, 20);
			this._toolbarRicerca.TabIndex = 18;
			this._toolbarRicerca.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this._toolbarRicerca_ButtonClick);
			// 
			// _btFiltra
			// 
			this._btFiltra.ImageIndex = 0;
			this._btFiltra.Name = "_btFiltra";
			this._btFiltra.ToolTipText = "Esegue la ricerca del cognome o denominazione";
			// 
			// _btNoFiltro
			// 
			this._btNoFiltro.Enabled = false;
			this._btNoFiltro.ImageIndex = 1;
			this._btNoFiltro.Name = "_btNoFiltro";
			this._btNoFiltro.ToolTipText = "Rimuove il criterio di ricerca";
			// 
			// _btSeparatore1
			// 
			this._btSeparatore1.Name = "_btSeparatore1";
			this._btSeparatore1.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// _btScegli
			// 
			this._btScegli.ImageIndex = 3;
			this._btScegli.Name = "_btScegli";
			this._btScegli.ToolTipText = "Importa i dati anagrafici selezionati";
			// 
			// _imgLstRicerca
			// 
			this._imgLstRicerca.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("_imgLstRicerca.ImageStream")));
			this._imgLstRicerca.TransparentColor = System.Drawing.Color.Transparent;
			this._imgLstRicerca.Images.SetKeyName(0, "");
			this._imgLstRicerca.Images.SetKeyName(1, "");
			this._imgLstRicerca.Images.SetKeyName(2, "");
			this._imgLstRicerca.Images.SetKeyName(3, "");
			// 
			// _lbNome
			// 
			this._lbNome.Location = new System.Drawing.Point(2, 6);
			this._lbNome.Name = "_lbNome";
			this._lbNome.Size = new System.Drawing.Size(150, 17);
			this._lbNome.TabIndex = 17;
			this._lbNome.Text = "Oggetto Pratica";
			// 
			// _txtOgg
			// 
			this._txtOgg.Location = new System.Drawing.Point(156, 3);
			this._txtOgg.Name = "_txtOgg";
			this._txtOgg.Size = new System.Drawing.Size(250, 20);
			this._txtOgg.TabIndex = 16;
			// 
			// _imgLstNatura
			// 
			this._imgLstNatura.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("_imgLstNatura.ImageStream")));
			this._imgLstNatura.TransparentColor = System.Drawing.Color.Transparent;
			this._imgLstNatura.Images.SetKeyName(0, "");
			this._imgLstNatura.Images.SetKeyName(1, "");
			// 
			// _listview
			// 
			this._listview.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
			this._listview.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																						this._chOggetto,
																						this._chCognome,
																						this._chCodice});
			this._listview.FullRowSelect = true;
			this._listview.HideSelection = false;
			this._listview.LabelWrap = false;
			this._listview.Location = new System.Drawing.Point(156, 56);
			this._listview.MultiSelect = false;
			this._listview.Name = "_listview";
			this._listview.Size = new System.Drawing.Size(451, 149);
			this._listview.SmallImageList = this._imgLstNatura;
			this._listview.Sorting = System.Windows.Forms.SortOrder.Ascending;
			this._listview.TabIndex = 15;
			this._listview.UseCompatibleStateImageBehavior = false;
			this._listview.View = System.Windows.Forms.View.Details;
			this._listview.ItemActivate += new System.EventHandler(this._listview_ItemActivate);
			// 
			// _chOggetto
			// 
			this._chOggetto.Text = "Oggetto Pratica";
			this._chOggetto.Width = 100;
			// 
			// _chCognome
			// 
			this._chCognome.Text = "Cognome/Denominazione";
			this._chCognome.Width = 140;
			// 
			// _chCodice
			// 
			this._chCodice.Text = "Codice";
			this._chCodice.Width = 0;
			// 
			// _txtCogn
			// 
			this._txtCogn.Location = new System.Drawing.Point(156, 30);
			this._txtCogn.Name = "_txtCogn";
			this._txtCogn.Size = new System.Drawing.Size(250, 20);
			this._txtCogn.TabIndex = 19;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(2, 33);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(150, 17);
			this.label1.TabIndex = 20;
			this.label1.Text = "Cognome Cliente";
			// 
			// ImportPratica
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.label1);
			this.Controls.Add(this._txtCogn);
			this.Controls.Add(this._toolbarRicerca);
			this.Controls.Add(this._lbNome);
			this.Controls.Add(this._txtOgg);
			this.Controls.Add(this._listview);
			this.Name = "ImportPratica";
			this.Size = new System.Drawing.Size(610, 214);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
