namespace PCTAlbero
{
	using System.Windows.Forms;
	public partial class Provincia
	{
		#region Codice generato da Progettazione componenti

		/// <summary> 
		/// Metodo necessario per il supporto della finestra di progettazione. Non modificare 
		/// il contenuto del metodo con l'editor di codice.
		/// </summary>
		private void InitializeComponent()
		{
            this._comboProvincia = new System.Windows.Forms.ComboBox();
            this._pnDisabilitabile.SuspendLayout();
            this.SuspendLayout();
            // 
            // _lbNome
            // 
            this._lbNome.ForeColor = System.Drawing.Color.Crimson;
            // 
            // _pnDisabilitabile
            // 
            this._pnDisabilitabile.Controls.Add(this._comboProvincia);
            this._pnDisabilitabile.Size = new System.Drawing.Size(600, 22);
            this._pnDisabilitabile.Controls.SetChildIndex(this._attributi, 0);
            this._pnDisabilitabile.Controls.SetChildIndex(this._comboProvincia, 0);
            // 
            // _comboProvincia
            // 
            this._comboProvincia.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this._comboProvincia.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this._comboProvincia.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._comboProvincia.Location = new System.Drawing.Point(198, 0);
            this._comboProvincia.Name = "_comboProvincia";
            this._comboProvincia.Size = new System.Drawing.Size(150, 21);
            this._comboProvincia.TabIndex = 6;
            this._comboProvincia.SelectedIndexChanged += new System.EventHandler(this.comboProvinciaSelectedIndexChanged);
            // 
            // Provincia
            // 
            this.Name = "Provincia";
            this.Size = new System.Drawing.Size(600, 22);
            this._pnDisabilitabile.ResumeLayout(false);
            this.ResumeLayout(false);
		}

		#endregion

		public System.Windows.Forms.ComboBox _comboProvincia;

		private void comboProvinciaSelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(_comboProvincia.SelectedItem != null)
			{
				_elemento.sValore = ((string)_comboProvincia.SelectedItem).Substring(0, 2);
				setValido(true);
			}
			else
			{
				_elemento.sValore = null;
				setValido(false);
			}
		}
		protected internal override void ImpostaModalitaVisualizzazione() {
			if(guida.Dati.ModalitàSolaLettura)
			{
				this._toolbar.Enabled = false;
				this._comboProvincia.Enabled = false;
			}
		}


	}
}
