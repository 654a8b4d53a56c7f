/*
 * Holds a static registry of judicial offices that CaricaUffici builds from two XML files and one
 * database table. ServiziTelematici.xml gives a PEC address for each certificate code. Uffici.xml
 * gives each office's id, name, city, certificate and type. The EntiDistretti table assigns
 * districts. CaricaUffici must run before the lookups, which only search the tutti list. Every
 * office goes into tutti, and offices with a PEC also go into conPec. In debug mode three model
 * offices are registered ahead of the file data.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using static Utilities.VarUtilities;

namespace Utilities.Codifica
{
	public class UfficioGiudiziario
	{
		public enum TipoUfficio
		{
			IGNOTO = 0,
			CORTE_APPELLO = 1,
			GIUDICE_PACE = 2,
			PROCURA = 3,
			TRIBUNALE = 4,
			CORTE_ASSISE = 5,
			CORTE_ASSISE_APPELLO = 6,
			SUPREMO = 7,
			TAR = 8
		}
		public const string CorteDiCassazione_Certificato = "99999CSCMO";

		public static ICollection<UfficioGiudiziario> Tutti { get { return tutti; } }
		public static ICollection<UfficioGiudiziario> ConPec { get { return conPec; } }

		static readonly List<UfficioGiudiziario> tutti = new List<UfficioGiudiziario>(1800);
		static readonly List<UfficioGiudiziario> conPec = new List<UfficioGiudiziario>(300);
		public static readonly UfficioGiudiziario MODEL_OFFICE = new UfficioGiudiziario(999999, "987654321V", "--  Model Office SICID", "", "mopectest01@civile.ptel.giustiziacert.it", TipoUfficio.TRIBUNALE);
		public static readonly UfficioGiudiziario MODEL_OFFICE_CORTE_APPELLO = new UfficioGiudiziario(999997, "987654321Z", "--  Model Office Corte Appello", "", "mopectest02@civile.ptel.giustiziacert.it", TipoUfficio.TRIBUNALE);
		public static readonly UfficioGiudiziario MODEL_OFFICE_CASSAZIONE = new UfficioGiudiziario(999998, CorteDiCassazione_Certificato, "- Model Office CASSAZIONE", "", "mopectest08@civile.ptel.giustiziacert.it", TipoUfficio.TRIBUNALE);

		public readonly int ID;
		public string Certificato { get; private set; }
		public string Nome { get; private set; }
		public string Città { get; private set; }
		public string Pec { get; private set; }
		public TipoUfficio Tipo { get; private set; }
		public string Distretto { get; private set; }

		public static UfficioGiudiziario getFromCertificato(String CodiceCertificato)
		{
			if (String.IsNullOrWhiteSpace(CodiceCertificato))
				return null;

			// Returns the first office whose certificate is exactly equal; null or blank input
			// returns null with no search.
			return Tutti.FirstOrDefault(Uff => Uff.Certificato == CodiceCertificato);
		}

		public static UfficioGiudiziario getFromID(int id)
		{
			foreach (UfficioGiudiziario uff in Tutti)
				if (uff.ID == id)
					return uff;
			return null;
		}

		public static UfficioGiudiziario getFromPec(String emailPec) {

			if (String.IsNullOrWhiteSpace(emailPec))
				return null;

			// Offices without a PEC are skipped; matching goes through
			// StringExtensions.EqualsIgnoreCase.
			return Tutti.FirstOrDefault(Uff => !String.IsNullOrWhiteSpace(Uff.Pec) && StringExtensions.EqualsIgnoreCase(Uff.Pec, emailPec));
		}
		public static ICollection<UfficioGiudiziario> GetUfficioGiudiziario_Polisweb(String filtro)
		{
			List<UfficioGiudiziario> lista = new List<UfficioGiudiziario>(1500);

			// Keeps offices that have a certificate and whose name does not contain "procura", in
			// any case. A blank filter then returns all of them; otherwise the filter must appear
			// in the name.
			foreach (UfficioGiudiziario uff in Tutti.Where(Uff => Uff.Certificato != null && Uff.Nome.IndexOf("procura",StringComparison.CurrentCultureIgnoreCase)==-1))
			{
				if (string.IsNullOrWhiteSpace(filtro) || uff.Nome.IndexOf(filtro, StringComparison.CurrentCultureIgnoreCase) >= 0)
					lista.Add(uff);
			}
			return lista;
		}

		private static IDictionary<String, String> trovaPECUfficioGiudiziario()
		{
			IDictionary<String, String> uffici = new SortedDictionary<String, String>();

			XmlDocument xmlDoc = new XmlDocument();
			try
			{
				// The file lives in the XSD folder under the startup path; a load failure is
				// logged and then rethrown with a message naming the file.
				xmlDoc.Load(Path.Combine(Application.StartupPath, "XSD", "ServiziTelematici.xml"));
			}
			catch (Exception ex)
			{
				GestioneErrori.WriteLogError(LogType.Generico, ex, false);
				throw new Exception("Impossibile caricare il file ServiziTelematici.xml", ex);
			}

			try
			{
				XmlNodeList nodiUfficio = xmlDoc.GetElementsByTagName("Ufficio");
				foreach (XmlNode nodo in nodiUfficio)
				{
					String idUfficio = nodo.Attributes["codice"].Value;
					if (nodo.Attributes["IndirizzoPEC"] != null)
					{
						String indirizzoPec = nodo.Attributes["IndirizzoPEC"].Value;
						if (indirizzoPec != "")
							uffici.Add(idUfficio, indirizzoPec);
					}
				}
				return uffici;
			}
			catch (Exception ex)
			{
				throw new Exception("Il file ServiziTelematici.xml non è nel formato corretto", ex);
			}
		}

		private UfficioGiudiziario(int id, String certificato, String nome, String città, String pec, TipoUfficio tipo)
		{
			ID = id;
			Certificato = certificato;
			Città = città;
			Pec = pec;
			Nome = nome;
			Tipo = tipo;
			Distretto = "";
		}

		public static void CaricaUffici()
		{
			// Clearing first makes a second call rebuild the lists instead of adding duplicates.
			tutti.Clear();
			conPec.Clear();
			// In debug mode the model offices are registered too, and they also need a district in
			// EntiDistretti, because the district check below covers them as well.
			if (Utilita.IsDebugMode())
			{
				tutti.Add(UfficioGiudiziario.MODEL_OFFICE);
				conPec.Add(UfficioGiudiziario.MODEL_OFFICE);

				tutti.Add(UfficioGiudiziario.MODEL_OFFICE_CASSAZIONE);
				conPec.Add(UfficioGiudiziario.MODEL_OFFICE_CASSAZIONE);

				tutti.Add(MODEL_OFFICE_CORTE_APPELLO);
				conPec.Add(MODEL_OFFICE_CORTE_APPELLO);

			}
			IDictionary<String, String> pec = trovaPECUfficioGiudiziario();
			String dati = Path.Combine(Application.StartupPath, "Uffici.xml");
			if (!File.Exists(dati))
				throw new Exception("Il file '" + dati + "' non è stato trovato sul disco. Contattare l'assistenza");

			XmlDocument xmlDoc = new XmlDocument();
			xmlDoc.Load(dati);
			XmlNodeList nodiUfficio = xmlDoc.GetElementsByTagName("Ufficio");

			foreach (XmlNode nodo in nodiUfficio)
			{
				String cert = null;
				String strPec = null;

				XmlAttribute certificato = nodo.Attributes["certificato"];
				if (certificato != null)
				{
					cert = certificato.Value;
					// Offices without a certificate, or whose certificate has no entry in
					// ServiziTelematici.xml, keep a null Pec and stay out of conPec.
					if (pec.ContainsKey(cert))
						strPec = pec[cert];
				}

				String città = nodo.Attributes["città"].Value;
				// The name is the element's text, and the type comes from the tipo attribute of
				// the parent element cast to TipoUfficio.
				UfficioGiudiziario ufficio = new UfficioGiudiziario(Int32.Parse(nodo.Attributes["id"].Value), cert, nodo.InnerText, città, strPec, (TipoUfficio)Int32.Parse(nodo.ParentNode.Attributes["tipo"].Value));

				tutti.Add(ufficio);
				if (strPec != null)
					conPec.Add(ufficio);
			}

			// ora aggiorno i distretti relativi a questi enti

			IDictionary<String, String> dictEntiDistretti = UfficioGiudiziario.GetDistrettiUffici();

			List<String> listSenzaDistretto = new List<string>();
			foreach (UfficioGiudiziario ufficio in tutti)
			{
				// Offices without a certificate and PROCURA offices are not checked, so their
				// Distretto stays "".
				if ((string.IsNullOrWhiteSpace(ufficio.Certificato)) 
					|| (ufficio.Tipo == TipoUfficio.PROCURA)
					)
					continue;

				if (dictEntiDistretti.ContainsKey(ufficio.Certificato))
					ufficio.Distretto = dictEntiDistretti[ufficio.Certificato];
				else
					listSenzaDistretto.Add(ufficio.Certificato);
			}

			// This throws after tutti and conPec have already been filled, so the lists stay
			// loaded even though the call fails.
			if (listSenzaDistretto.Count > 0)
			{
				String elenco = String.Join(", ", listSenzaDistretto);
				String messaggio = "Caricamento elenco Uffici: distretto non trovato per i seguenti enti: " +
									"\n" + elenco;
				MessageBox.Show( messaggio, "ERRORE", MessageBoxButtons.OK, MessageBoxIcon.Error);
				throw new Exception(messaggio);
			}

		}

		public static Dictionary<String, String> GetDistrettiUffici()
		{
			// carico tutte le associazioni CodiceEnte -> CodiceDistretto
			Dictionary<String, String> dictEntiDistretti = new Dictionary<String, String>(1300);
			System.Data.DataTable dtDistretti = DbUtils.RiempiDataTable(VariabiliGlobali.strPathDatabaseTribunali, "SELECT CodiceEnte, CodiceDistretto FROM EntiDistretti", null, false);
			foreach (System.Data.DataRow riga in dtDistretti.Rows)
			{
				// A repeated CodiceEnte in the table makes Add throw.
				dictEntiDistretti.Add(riga["CodiceEnte"].ToString(), riga["CodiceDistretto"].ToString());
			}
			return dictEntiDistretti;
		}




	}
}
