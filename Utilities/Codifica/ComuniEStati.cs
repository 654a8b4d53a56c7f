/*
 * Reads Italian municipalities, provinces and foreign states from a local Access database through
 * OLE DB. It also turns the rows into Comune and Provincia values for lookups and combo boxes.
 * Each query method opens its own connection and closes it after one read. On an OleDbException a
 * method shows a warning box and returns an empty result ("", an empty list or null) instead of
 * throwing. Foreign states are stored as comuni whose provincia is ProvinciaEE, which is how
 * getNazioni builds its list of countries.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Windows.Forms;
using static Utilities.VarUtilities;

namespace Utilities.Codifica
{
	public struct Provincia
	{
		public String sigla { get; set; }
		public String nome { get; set; }
	}

	/// <summary>
	/// Ordered by nome alone, so List&lt;Comune&gt;.Sort arranges entries alphabetically by name
	/// and ignores id and provincia.
	/// </summary>
	public struct Comune : IComparable<Comune>
	{
		public String codiceCatasto { get; set; }
		public int id { get; set; }
		public String nome { get; set; }
		public String provincia { get; set; }

		int IComparable<Comune>.CompareTo(Comune other)
		{
			return (this.nome.CompareTo(other.nome));
		}
	}

	public static class ComuniEStati
	{
		/// <summary>
		/// Built once when the class is first used, and points to Comuni.mdb in the _Database
		/// folder next to the executable.
		/// </summary>
		private static readonly String CONNECTION_STRING = "Provider=Microsoft.Jet.OLEDB.4.0;Jet OLEDB:Database Password="

				+ "DATABASE_PASSWORD_PLACEHOLDER"

				+ ";Data Source=" + Application.StartupPath + @"\_Database\Comuni.mdb";

		private const string CaptionMessageBox = "ERRORE CALCOLO CODICE FISCALE";

		/// <summary>
		/// Name given to the Italy entry that getNazioni adds itself, with id 0.
		/// </summary>
		public static String ITALIA = "ITALIA";

		/// <summary>
		/// Province code for foreign states; getNazioni, getProvince and the countries flag of
		/// getCodiceComune filter on it.
		/// </summary>
		public static String ProvinciaEE = "EE";

		/// <summary>
		/// Linear scan that returns the first match, or null when no element has that id.
		/// </summary>
		public static Nullable<Comune> GetComuneById(List<Comune> Comuni, int Id)
		{
			foreach (Comune comune in Comuni)
				if (comune.id == Id)
					return comune;
			return null;
		}

		public static void CaricaComboNazioni(ComboBox Combo)
		{
			Combo.Items.Clear();

			foreach (Comune nazione in VarUtilities.NazioniConItaliaFirst)
				Combo.Items.Add(nazione);

			// These name properties of Comune, so the combo shows the name and exposes the id as
			// its value.
			Combo.ValueMember = "id";
			Combo.DisplayMember = "nome";
		}

		public static string getCodiceComune(string comune, bool countries)
		{
			if (comune == null)
				throw new ArgumentNullException("Il comune non può essere null.");

			// Stays "" if the query fails; when no row matches, ExecuteScalar returns null, so the
			// method returns null.
			string codice = "";

			try
			{
				string strCasiConnect = "SELECT CodiceComune FROM comuni WHERE comune = @Comune ";
				// Leaves out rows of foreign states unless countries is true.
				if (!countries)
					strCasiConnect += " AND Provincia <> 'EE' ";

				using (OleDbConnection cnnDatabase = new OleDbConnection(CONNECTION_STRING))
				using (OleDbCommand cmdCasiConnect = new OleDbCommand(strCasiConnect, cnnDatabase))
				{
					cnnDatabase.Open();
					// OLE DB binds parameters by position, not by name, so the different casing of
					// the name does not matter.
					cmdCasiConnect.Parameters.AddWithValue("@comune", comune);

					codice = (string)cmdCasiConnect.ExecuteScalar();
				}

			}
			catch (OleDbException ex)
			{
				MessageBox.Show("Errore di connessione al database dei Comuni. \n\nEccezione: " + ex.Message, CaptionMessageBox, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}

			return codice;
		}

		public static String getCodiceComune(String provincia, String comune)
		{
			if (comune == null)
				throw new ArgumentNullException("Il comune non può essere null.");
			if (provincia == null)
				throw new ArgumentNullException("La provincia non può essere null.");

			String codice = "";

			try
			{
				string strCasiConnect = "SELECT codiceCatasto FROM comuni  WHERE provincia = @Provincia AND comune = @comune ";

				using (OleDbConnection cnnDatabase = new OleDbConnection(CONNECTION_STRING))
				using (OleDbCommand cmdCasiConnect = new OleDbCommand(strCasiConnect, cnnDatabase))
				{
					cnnDatabase.Open();
					// Parameters are positional in OLE DB, so this order must match the order of
					// the placeholders in the query: provincia first, then comune.
					cmdCasiConnect.Parameters.AddWithValue("@provincia", provincia);
					cmdCasiConnect.Parameters.AddWithValue("@comune", comune);

					codice = (String)cmdCasiConnect.ExecuteScalar();
				}

			}
			catch (OleDbException ex)
			{
				MessageBox.Show("Errore di connessione al database dei Comuni. \n\nEccezione: " + ex.Message, CaptionMessageBox, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}

			return codice;
		}

		public static List<Comune> getNazioni(bool ItaliaPerPrima)
		{
			// Countries are the non-extinct rows of province ProvinciaEE; an OleDbException makes
			// this list empty, so the result then holds only Italy.
			List<Comune> nazioni = getComuni(ProvinciaEE, false);
			Comune italia = new Comune { id = 0, nome = ITALIA };

			// With true, the countries are sorted first and Italy goes in at index 0. With false,
			// Italy is sorted in among them by name.
			if (ItaliaPerPrima)
			{
				nazioni.Sort();
				nazioni.Insert(0, italia);
			}
			else
			{
				nazioni.Add(italia);
				nazioni.Sort();
			}
			return nazioni;
		}

		/// <param name="siglaProvincia">Sigla della provincia, oppure null per recuperare tutti i comuni</param>
		/// <param name="estinti">se null recupera tutti, true recupera gli estinti, false i non estinti</param>
		public static List<Comune> getComuni(String siglaProvincia, Nullable<bool> estinti)
		{
			DataTable dtInformation = new DataTable();
			String strCasiConnect = "SELECT codiceCatasto, comune, provincia, id FROM comuni ";

			try
			{
				using (OleDbConnection cnnDatabase = new OleDbConnection(CONNECTION_STRING))
				using (OleDbCommand cmdCasiConnect = new OleDbCommand(strCasiConnect, cnnDatabase))
				{
					cnnDatabase.Open();

					if (siglaProvincia != null)
					{
						// The WHERE clause is appended after Open. This works because the command
						// text is read only when the reader runs.
						cmdCasiConnect.CommandText += " WHERE provincia = @Provincia ";
						// Upper-cased so that, for example, "ee" matches EE.
						cmdCasiConnect.Parameters.AddWithValue("@Provincia", siglaProvincia.ToUpperInvariant());
					}
					if (estinti != null)
						cmdCasiConnect.CommandText += (siglaProvincia != null ? " AND" : " WHERE") + " estinto = " + (estinti.Value ? "1" : "0") + " ";

					dtInformation.Load(cmdCasiConnect.ExecuteReader(CommandBehavior.CloseConnection));
				}
			}
			catch (OleDbException ex)
			{
				MessageBox.Show("Errore di connessione al database dei Comuni. \n\nEccezione: " + ex.Message, CaptionMessageBox, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}

			// When the query fails, dtInformation has no rows, so an empty list is returned.
			List<Comune> comuni = new List<Comune>(dtInformation.Rows.Count);
			foreach (DataRow riga in dtInformation.Rows)
				comuni.Add(new Comune { codiceCatasto = (String)riga[0], nome = (String)riga[1], provincia = (String)riga[2], id = (int)riga[3] });

			dtInformation.Dispose();
			return comuni;
		}

		public static IList<Provincia> getProvince(bool Italiane, bool estere)
		{
			// At least one of the two kinds must be requested. Passing both true adds no WHERE
			// clause and returns every province.
			if ((!Italiane && !estere))
				throw new Exception("Codifica.getProvince ha ricevuto dei parametri di input non corretti!");
			
			DataTable dtInformation = new DataTable();
			
			String strCasiConnect = "SELECT sigla, provincia FROM province ";

			try
			{
				if (Italiane && !estere)
					strCasiConnect += " WHERE sigla <> '" + Codifica.ComuniEStati.ProvinciaEE + "'";
				else if (!Italiane & estere)
					strCasiConnect += " WHERE sigla = '" + Codifica.ComuniEStati.ProvinciaEE + "'";
				using (OleDbConnection cnnDatabase = new OleDbConnection(CONNECTION_STRING))
				using (OleDbCommand cmdCasiConnect = new OleDbCommand(strCasiConnect, cnnDatabase))
				{
					cnnDatabase.Open();
					dtInformation.Load(cmdCasiConnect.ExecuteReader(CommandBehavior.CloseConnection));
				}
			}
			catch (OleDbException ex)
			{
				MessageBox.Show("Errore di connessione al database dei Comuni. \n\nEccezione: " + ex.Message, CaptionMessageBox, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}

			IList<Provincia> province = new List<Provincia>(200);
			foreach (DataRow riga in dtInformation.Rows)
				province.Add(new Provincia { nome = (String)riga[1], sigla = (String)riga[0] });

			dtInformation.Dispose();
			return province;
		}

		public static Nullable<Comune> getComune(int id)
		{
			DataTable dtInformation = new DataTable();

			try
			{
				// Returns null when no row has the id, or after a database error has been
				// reported.
				String strCasiConnect = "SELECT id, comune, provincia, codiceCatasto FROM comuni WHERE id = " + id;

				using (OleDbConnection cnnDatabase = new OleDbConnection(CONNECTION_STRING))
				using (OleDbCommand cmdCasiConnect = new OleDbCommand(strCasiConnect, cnnDatabase))
				{
					cnnDatabase.Open();
					dtInformation.Load(cmdCasiConnect.ExecuteReader(CommandBehavior.CloseConnection));

					if (dtInformation.Rows.Count == 0)
						return null;

					DataRow riga = dtInformation.Rows[0];
					// Columns are read by name here, unlike the positional reads in getComuni.
					return new Comune { id = (int)riga["id"], nome = (String)riga["comune"], codiceCatasto = (String)riga["codiceCatasto"], provincia = (String)riga["provincia"] };
				}
			}
			catch (OleDbException ex)
			{
				MessageBox.Show("Errore di connessione al database dei Comuni. \n\nEccezione: " + ex.Message, CaptionMessageBox, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return null;
			}
		}
	}
}
