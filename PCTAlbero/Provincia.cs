/*
 * Shows Italian or foreign provinces in a combo box and keeps the element's value in step with the
 * selection. CaricaProvince fills the combo with "SIGLA – nome" entries from one of two static
 * lists, and the selection handler stores the first two characters back in the element.
 * aggiornaContenuto goes the other way, finding the entry whose first two characters match the
 * stored value and reloading the other list once if none does. It then sets validity, which
 * aggiornaValidita shows as the combo's background colour.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using PCTLib;
using Utilities;
using Utilities.Codifica;

namespace PCTAlbero
{
	public partial class Provincia : Controllo
	{
		protected static readonly IList<Utilities.Codifica.Provincia> PROVINCE_ITALIANE = ComuniEStati.getProvince(true, false);
		protected static readonly IList<Utilities.Codifica.Provincia> PROVINCE_ESTERE   = ComuniEStati.getProvince(false,true);

		internal enum TipoProvince
		{
			SoloItaliane,
			SoloEstere
		}
		/// <summary>
		/// Null until CaricaProvince first runs; afterwards it records which list is loaded.
		/// </summary>
		internal TipoProvince? ProvinceContenute = null;

		public Provincia()
		{
			InitializeComponent();
		}
		internal Provincia(Elemento elemento, TreeNodeCollection nodi, int nPos, SequenceToplevel parent, GuidaAdAlbero guida)
			: base(elemento, nodi, true, parent, guida)
		{
			InitializeComponent();
			CaricaProvince(TipoProvince.SoloItaliane);
			aggiornaValidita();
		}

		internal void CaricaProvince(TipoProvince TipologiaFiltro)
		{
			_comboProvincia.Items.Clear();

			ProvinceContenute = TipologiaFiltro;
			
			if(TipologiaFiltro == TipoProvince.SoloItaliane)
			{
				foreach(Utilities.Codifica.Provincia pr in PROVINCE_ITALIANE)
				{
					_comboProvincia.Items.Add(pr.sigla.ToUpper() + " – " + pr.nome);
				}
			}
			else if(TipologiaFiltro == TipoProvince.SoloEstere)
			{
				foreach(Utilities.Codifica.Provincia pr in PROVINCE_ESTERE)
				{
					_comboProvincia.Items.Add(pr.sigla.ToUpper() + " – " + pr.nome);
				}
			}
		}

		/// <summary>
		/// Upper-cases the argument and selects the first entry starting with it; with no match the
		/// index becomes -1, clearing the selection.
		/// </summary>
		public void selectItem(string itemMin)
		{
			if(string.IsNullOrEmpty(itemMin)) return;
			string item = itemMin.ToUpper();
			int index = -1;
			for(int ii = 0; ii < _comboProvincia.Items.Count; ii ++)
			{
				if(_comboProvincia.Items[ii].ToString().StartsWith(item))
				{
					index = ii;
					break;
				}
			}
			_comboProvincia.SelectedIndex = index;
		}

		internal protected override void aggiornaContenuto()
		{
			if(_comboProvincia == null || _elemento == null) return;
			// A blank stored value clears the selection, so the control is then marked invalid.
			if(string.IsNullOrWhiteSpace(_elemento.sValore)) _comboProvincia.SelectedIndex = -1;
			else SelezionaElemento(_elemento.sValore);

			setValido(_comboProvincia.SelectedIndex >= 0);
		}
		private void SelezionaElemento(string ProvinciaDaSelezionare, bool RicorsioneAttiva = true)
		{
			int indice = 0;
			foreach(string itemPr in _comboProvincia.Items)
			{
				if(itemPr.Length >= 2 && itemPr.Substring(0, 2) == _elemento.sValore) break;
				indice ++;
			}

			if(indice != _comboProvincia.Items.Count) _comboProvincia.SelectedIndex = indice;
			else 
			{
				// The second pass never reloads, which keeps the recursion to one level; a value
				// still unmatched just clears the selection.
				if(RicorsioneAttiva == false) { _comboProvincia.SelectedIndex = -1; return; }

				// Example: stored "RM" while the foreign list is loaded finds no match, reloads
				// the Italian list and retries.
				if(_elemento.sValore == ComuniEStati.ProvinciaEE)
					{ CaricaProvince(TipoProvince.SoloEstere); }
				else
					{ CaricaProvince(TipoProvince.SoloItaliane); }
					
				SelezionaElemento(ProvinciaDaSelezionare, false);
			}
		}
		internal protected override void aggiornaValidita()
		{
			base.aggiornaValidita();
			if(_comboProvincia != null)
			{
				if(valido) _comboProvincia.BackColor = SystemColors.Window;
				else _comboProvincia.BackColor = Comuni._sfondoInvalido;
			}
		}
	}
}
