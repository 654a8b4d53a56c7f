/*
 * Tracks one party of a case across a synchronization and turns what changed into a readable
 * summary. ModificheParte is one snapshot of the party's data. It can be built from raw values
 * (every string trimmed), from a database row, or from another snapshot with some contact fields
 * replaced. It can also queue its own INSERT into caller-owned lists. PartePratica gathers
 * snapshots through InsertModifica, putting pre-sync ones in Prima and post-sync ones in Dopo.
 * GetRiassunto, GetIcona and GetCognomeNomeTipoParte then read those two slots, and Dopo is used
 * ahead of Prima where both exist.
 */
using Microsoft.VisualBasic;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Drawing;
namespace Utilities.StoricoPw
{
	public class PartePratica
	{

		/// <summary>
		/// Taken from the most recent snapshot passed to InsertModifica, so a later snapshot
		/// replaces the value from an earlier one.
		/// </summary>
		public long IdInterrogazione;
		/// <summary>
		/// Starts at the enum default 0, which InsertModifica treats as "not yet set".
		/// </summary>
		public Commons.OperazioneParti OperazioneEffettuata;

		public long CodPratica;
		public long CodUtente;

		/// <summary>
		/// Latest snapshot whose PostSincronizzazione is false; null until one arrives.
		/// </summary>
		public ModificheParte Prima;
		/// <summary>
		/// Latest snapshot whose PostSincronizzazione is true; null until one arrives.
		/// </summary>
		public ModificheParte Dopo;

		/// <summary>
		/// True only once both Prima and Dopo are non-null, and recomputed on every InsertModifica
		/// call.
		/// </summary>
		public bool DatiAggiornati;

		/// <summary>
		/// The first snapshot is routed through InsertModifica, so the object starts with exactly
		/// one of Prima or Dopo set.
		/// </summary>
		public PartePratica(ModificheParte ModificaParte)
		{
			InsertModifica(ModificaParte);
		}

		/// <summary>
		/// Can be called once for each side. The order of calls matters for OperazioneEffettuata
		/// and CodUtente, but not for which slot a snapshot lands in.
		/// </summary>
		public void InsertModifica(ModificheParte ModificaParte)
		{
			IdInterrogazione = ModificaParte.IdInterrogazione;

			CodPratica = ModificaParte.CodPratica;

			// An incoming Update only fills an empty operation, while any other operation always
			// overwrites. Example: AbbinamentoPratica first and then Update keeps
			// AbbinamentoPratica; Update first and then Delete ends as Delete.
			if (ModificaParte.OperazioneEffettuata != Commons.OperazioneParti.Update || OperazioneEffettuata == 0)
				OperazioneEffettuata = ModificaParte.OperazioneEffettuata;
			
			// The post-sync snapshot always sets CodUtente. A pre-sync one sets it only if none is
			// set yet or the operation is Delete, so in the usual case a post-sync user code is
			// not replaced by a later pre-sync one.
			if (ModificaParte.PostSincronizzazione)
			{
				Dopo = ModificaParte;
				CodUtente = ModificaParte.CodUtente;
			}
			else
			{
				Prima = ModificaParte;
				// This reads OperazioneEffettuata after the update above, so the Delete test sees
				// the operation just merged in.
				if (CodUtente <= 0 || OperazioneEffettuata == Commons.OperazioneParti.Delete)
					CodUtente = ModificaParte.CodUtente;
			}

			DatiAggiornati = (Dopo != null && Prima != null);
		}

		/// <summary>
		/// Returns HTML-tagged lines, starting with one header line for the operation. Operations
		/// without a case here get no header. The detail lines depend on which snapshots exist: the
		/// changed fields when both exist, a full description when only Dopo exists, and nothing
		/// more when only Prima exists.
		/// </summary>
		public List<string> GetRiassunto()
		{
			List<string> Righe = new List<string>();

			switch (OperazioneEffettuata)
			{
				case Commons.OperazioneParti.AbbinamentoPratica:
					{
						if (DatiAggiornati)
							Righe.Add("<b>Operazione effettuata: </b>Contatto aggiornato e collegato alla pratica");
						else
							Righe.Add("<b>Operazione effettuata: </b>Contatto collegato alla pratica");
						break;
					}
				case Commons.OperazioneParti.InsertAndAbbinamento:
					{
						Righe.Add("<b>Operazione effettuata: </b>Contatto inserito in rubrica e collegato alla pratica");
						break;
					}
				case Commons.OperazioneParti.Update:
					{
						Righe.Add("<b>Operazione effettuata: </b>Contatto in rubrica aggiornato");
						break;
					}
				case Commons.OperazioneParti.Delete:
					{
						Righe.Add("<b>Operazione effettuata: </b>Parte rimossa dalla pratica poichè non presente sul Polisweb");
						break;
					}
			}

			// Only the ten fields that AggiornaDati can overwrite are compared; name, birth data,
			// role and Insinuato are not. String.Equals is ordinal and case-sensitive, so "Roma"
			// against "ROMA" yields a line here even where NecessarioAggiornamento might compare
			// them differently.
			if (Prima != null && Dopo != null)
			{
				// Both sides are non-null whenever the snapshots came from the raw-value
				// constructor, because that constructor trims every string.
				if (!Prima.CodiceFiscale.Equals(Dopo.CodiceFiscale))
					Righe.Add("<b>Codice fiscale cambiato: </b>" + Commons.GetStringOrEmptySimbol(Prima.CodiceFiscale) + "<b>  =>  </b>" + Commons.GetStringOrEmptySimbol(Dopo.CodiceFiscale));
				if (!Prima.PartitaIva.Equals(Dopo.PartitaIva))
					Righe.Add("<b>Partita Iva cambiata: </b>" + Commons.GetStringOrEmptySimbol(Prima.PartitaIva) + "<b>  =>  </b>" + Commons.GetStringOrEmptySimbol(Dopo.PartitaIva));

				if (!Prima.Indirizzo.Equals(Dopo.Indirizzo))
					Righe.Add("<b>Indirizzo cambiato: </b>" + Commons.GetStringOrEmptySimbol(Prima.Indirizzo) + "<b>  =>  </b>" + Commons.GetStringOrEmptySimbol(Dopo.Indirizzo));
				if (!Prima.Citta.Equals(Dopo.Citta))
					Righe.Add("<b>Città cambiata: </b>" + Commons.GetStringOrEmptySimbol(Prima.Citta) + "<b>  =>  </b>" + Commons.GetStringOrEmptySimbol(Dopo.Citta));
				if (!Prima.Provincia.Equals(Dopo.Provincia))
					Righe.Add("<b>Provincia cambiata: </b>" + Commons.GetStringOrEmptySimbol(Prima.Provincia) + "<b>  =>  </b>" + Commons.GetStringOrEmptySimbol(Dopo.Provincia));
				if (!Prima.Cap.Equals(Dopo.Cap))
					Righe.Add("<b>C.A.P. cambiato: </b>" + Commons.GetStringOrEmptySimbol(Prima.Cap) + "<b>  =>  </b>" + Commons.GetStringOrEmptySimbol(Dopo.Cap));

				if (!Prima.IndirizzoUfficio.Equals(Dopo.IndirizzoUfficio))
					Righe.Add("<b>Indirizzo ufficio cambiato: </b>" + Commons.GetStringOrEmptySimbol(Prima.IndirizzoUfficio) + "<b>  =>  </b>" + Commons.GetStringOrEmptySimbol(Dopo.IndirizzoUfficio));
				if (!Prima.CittaUfficio.Equals(Dopo.CittaUfficio))
					Righe.Add("<b>Città ufficio cambiata: </b>" + Commons.GetStringOrEmptySimbol(Prima.CittaUfficio) + "<b>  =>  </b>" + Commons.GetStringOrEmptySimbol(Dopo.CittaUfficio));
				if (!Prima.ProvinciaUfficio.Equals(Dopo.ProvinciaUfficio))
					Righe.Add("<b>Provincia ufficio cambiata: </b>" + Commons.GetStringOrEmptySimbol(Prima.ProvinciaUfficio) + "<b>  =>  </b>" + Commons.GetStringOrEmptySimbol(Dopo.ProvinciaUfficio));
				if (!Prima.CapUfficio.Equals(Dopo.CapUfficio))
					Righe.Add("<b>C.A.P. ufficio cambiato: </b>" + Commons.GetStringOrEmptySimbol(Prima.CapUfficio) + "<b>  =>  </b>" + Commons.GetStringOrEmptySimbol(Dopo.CapUfficio));
			}
			else if (Dopo != null)
			{
				if (!string.IsNullOrWhiteSpace(Dopo.CodiceFiscale))
					Righe.Add("<b>Cod. fiscale: </b>" + Dopo.CodiceFiscale);
				if (!string.IsNullOrWhiteSpace(Dopo.PartitaIva))
					Righe.Add("<b>P. IVA: </b>" + Dopo.PartitaIva);

				if (!string.IsNullOrWhiteSpace(Dopo.LuogoNascita))
					Righe.Add("<b>Luogo di nascita: </b>" + Dopo.LuogoNascita.CapitalizeEveryWord(true));
				if (Dopo.DataNascita.HasValue)
					Righe.Add("<b>Data di nascita: </b>" + Dopo.DataNascita.Value.ToString("dd/MM/yyyy"));

				if (!string.IsNullOrWhiteSpace(Dopo.Indirizzo))
					Righe.Add("<b>Indirizzo: </b>" + Dopo.Indirizzo.CapitalizeEveryWord(true));
				// Returns an empty string when city, province and postal code are all blank, which
				// suppresses the line.
				string Città = ComponiCittà(Dopo.Citta, Dopo.Provincia, Dopo.Cap);
				if (!string.IsNullOrEmpty(Città))
					Righe.Add("<b>Città: </b>" + Città);

				if (!string.IsNullOrWhiteSpace(Dopo.IndirizzoUfficio))
					Righe.Add("<b>Indirizzo ufficio: </b>" + Dopo.IndirizzoUfficio.CapitalizeEveryWord(true));
				string CittàUfficio = ComponiCittà(Dopo.CittaUfficio, Dopo.ProvinciaUfficio, Dopo.CapUfficio);
				if (!string.IsNullOrEmpty(CittàUfficio))
					Righe.Add("<b>Città Ufficio: </b>" + CittàUfficio);

				if (!string.IsNullOrWhiteSpace(Dopo.RuoloSocietario))
					Righe.Add("<b>Ruolo societario: </b>" + Dopo.RuoloSocietario.CapitalizeFirstLetter(true));
				if (!string.IsNullOrWhiteSpace(Dopo.Insinuato))
					Righe.Add("<b>Insinuato: </b>" + Dopo.Insinuato);
			}

			return Righe;
		}

		/// <summary>
		/// The flag is true for a natural person, who gets the user icon; an Ente or Società gets
		/// the building icon. Prima is only read when Dopo is null.
		/// </summary>
		public Image GetIcona()
		{
			bool FlagEnteSocietà = ((Dopo != null) ? Dopo.FlagEnteSocieta == ModificheParte.TipoPersona.PersonaFisica : Prima.FlagEnteSocieta == ModificheParte.TipoPersona.PersonaFisica);

			if (!FlagEnteSocietà)
				return Properties.Resources.Factory_Building_16;
			else
				return Properties.Resources.Utente_Avvocato_16;
		}

		/// <summary>
		/// Each part adds a trailing space only when present, and Trim removes the last one.
		/// Example: a blank city, province "RM" and a blank postal code give "(RM) ", returned as
		/// "(RM)".
		/// </summary>
		private string ComponiCittà(string Città, string Provincia, string Cap)
		{
			return ((string.IsNullOrWhiteSpace(Città) ? "" : Città.CapitalizeEveryWord(true) + " ") + (string.IsNullOrWhiteSpace(Provincia) ? "" : "(" + Provincia + ") " ) + (string.IsNullOrWhiteSpace(Cap) ? "" : Cap)).Trim();
		}

		/// <summary>
		/// Returns an empty string when no snapshot has been stored.
		/// </summary>
		public string GetCognomeNomeTipoParte()
		{
			if (Dopo != null)
				return Dopo.GetCognomeNomeTipoParte();

			if (Prima != null)
				return Prima.GetCognomeNomeTipoParte();

			return "";
		}




		/// <summary>
		/// One snapshot of a party at a point in the synchronization. PostSincronizzazione decides
		/// which slot of PartePratica it fills.
		/// </summary>
		public class ModificheParte
		{
			public long IdInterrogazione;
			public bool PostSincronizzazione;
			public Commons.OperazioneParti OperazioneEffettuata;

			public long CodPratica;
			public long CodUtente;

			public string Nome;
			public string Cognome;
			public string CodiceFiscale;
			public string PartitaIva;
			public TipoPersona FlagEnteSocieta;
			public TipoUtente TipologiaUtente;
			public NaturaGiuridica NaturaGiur;
			public string RuoloSocietario;
			public string Insinuato;

			public string Indirizzo;
			public string Citta;
			public string Provincia;
			public string Cap;
			public string LuogoNascita;
			public DateTime? DataNascita;

			public string IndirizzoUfficio;
			public string CittaUfficio;
			public string ProvinciaUfficio;
			public string CapUfficio;

			/// <summary>
			/// Every string argument is trimmed, so passing null for any of them throws
			/// NullReferenceException. FlagEnte wins over FlagSocietà when both are true, and only
			/// both false gives PersonaFisica.
			/// </summary>
			public ModificheParte(long IdInterrogazione, bool PostSincronizzazione, Commons.OperazioneParti OperazioneEffettuata, long CodPratica, long CodUtente, string Nome, string Cognome, string CodiceFiscale, string Piva, bool FlagEnte, bool FlagSocietà, short CodTipoUtente, NaturaGiuridica NaturaGiur, DateTime? DataNascita, string RuoloSocietario, string Insinuato, string Indirizzo, string Citta, string Provincia, string Cap, string LuogoNascita, string IndirizzoUfficio, string CittaUfficio, string ProvinciaUfficio, string CapUfficio)
			{
				this.IdInterrogazione = IdInterrogazione;
				this.PostSincronizzazione = PostSincronizzazione;
				this.OperazioneEffettuata = OperazioneEffettuata;

				this.CodPratica = CodPratica;
				this.CodUtente = CodUtente;

				this.Nome = Nome.Trim();
				this.Cognome = Cognome.Trim();
				this.CodiceFiscale = CodiceFiscale.Trim();
				this.PartitaIva = Piva.Trim();
				if (FlagEnte)
					this.FlagEnteSocieta = TipoPersona.Ente;
				else if (FlagSocietà)
					this.FlagEnteSocieta = TipoPersona.Società;
				else
					this.FlagEnteSocieta = TipoPersona.PersonaFisica;
				this.TipologiaUtente = TipoUtente.GetByCod(CodTipoUtente);
				this.NaturaGiur = NaturaGiur;
				this.DataNascita = DbUtils.GetDateOrNull(DataNascita);
				this.RuoloSocietario = RuoloSocietario.Trim();
				this.Insinuato = Insinuato.Trim();

				this.Indirizzo = Indirizzo.Trim();
				this.Citta = Citta.Trim();
				this.Provincia = Provincia.Trim();
				this.Cap = Cap.Trim();
				this.LuogoNascita = LuogoNascita.Trim();

				this.IndirizzoUfficio = IndirizzoUfficio.Trim();
				this.CittaUfficio = CittaUfficio.Trim();
				this.ProvinciaUfficio = ProvinciaUfficio.Trim();
				this.CapUfficio = CapUfficio.Trim();
			}
			/// <summary>
			/// Copies every field from DaCopiare, then lets AggiornaDati replace only the contact
			/// fields given as non-blank. A blank argument keeps the copied value.
			/// </summary>
			public ModificheParte(ModificheParte DaCopiare, string CodiceFiscale, string Piva, string Indirizzo, string Citta, string Provincia, string Cap, string IndirizzoUfficio, string CittaUfficio, string ProvinciaUfficio, string CapUfficio)
			{
				this.IdInterrogazione = DaCopiare.IdInterrogazione;
				this.PostSincronizzazione = DaCopiare.PostSincronizzazione;
				this.OperazioneEffettuata = DaCopiare.OperazioneEffettuata;

				this.CodPratica = DaCopiare.CodPratica;
				this.CodUtente = DaCopiare.CodUtente;

				this.Nome = DaCopiare.Nome;
				this.Cognome = DaCopiare.Cognome;
				this.FlagEnteSocieta = DaCopiare.FlagEnteSocieta;
				this.TipologiaUtente = DaCopiare.TipologiaUtente;
				this.NaturaGiur = DaCopiare.NaturaGiur;
				this.DataNascita = DaCopiare.DataNascita;
				this.LuogoNascita = DaCopiare.LuogoNascita;
				this.RuoloSocietario = DaCopiare.RuoloSocietario;
				this.Insinuato = DaCopiare.Insinuato;

				this.CodiceFiscale = DaCopiare.CodiceFiscale;
				this.PartitaIva = DaCopiare.PartitaIva;
				this.Indirizzo = DaCopiare.Indirizzo;
				this.Citta = DaCopiare.Citta;
				this.Provincia = DaCopiare.Provincia;
				this.Cap = DaCopiare.Cap;

				this.IndirizzoUfficio = DaCopiare.IndirizzoUfficio;
				this.CittaUfficio = DaCopiare.CittaUfficio;
				this.ProvinciaUfficio = DaCopiare.ProvinciaUfficio;
				this.CapUfficio = DaCopiare.CapUfficio;
				
				AggiornaDati(CodiceFiscale, Piva, Indirizzo, Citta, Provincia, Cap, IndirizzoUfficio, CittaUfficio, ProvinciaUfficio, CapUfficio);
			}
			/// <summary>
			/// Rebuilds the snapshot through the raw-value constructor. FlagEnteSocieta has to be
			/// split back into the two booleans, and the type code and legal form go through their
			/// lookups again. Strings are trimmed again, and a null string field would throw.
			/// </summary>
			public static ModificheParte Copia(ModificheParte DaCopiare)
			{
				return new ModificheParte(DaCopiare.IdInterrogazione, DaCopiare.PostSincronizzazione, DaCopiare.OperazioneEffettuata, DaCopiare.CodPratica, DaCopiare.CodUtente, DaCopiare.Nome, DaCopiare.Cognome,
														DaCopiare.CodiceFiscale, DaCopiare.PartitaIva, (DaCopiare.FlagEnteSocieta == TipoPersona.Ente), (DaCopiare.FlagEnteSocieta == TipoPersona.Società), DaCopiare.TipologiaUtente.CodTipoUtente, DaCopiare.NaturaGiur,
														DaCopiare.DataNascita, DaCopiare.RuoloSocietario, DaCopiare.Insinuato,
														DaCopiare.Indirizzo, DaCopiare.Citta, DaCopiare.Provincia, DaCopiare.Cap, DaCopiare.LuogoNascita,
														DaCopiare.IndirizzoUfficio, DaCopiare.CittaUfficio, DaCopiare.ProvinciaUfficio, DaCopiare.CapUfficio);
			}
			/// <summary>
			/// Column names must match the ones written by InserisciQuery. Text columns holding
			/// DBNull become empty strings through ToString, while DBNull in the numeric or boolean
			/// columns makes Convert throw.
			/// </summary>
			public ModificheParte(DataRow RigaDb) : this(Convert.ToInt64(RigaDb["IdInterrogazione"]), Convert.ToBoolean(RigaDb["PostSincronizzazione"]), (Commons.OperazioneParti)Convert.ToInt16(RigaDb["OperazioneEffettuata"]),
				Convert.ToInt64(RigaDb["CodPratica"]), Convert.ToInt64(RigaDb["CodUtente"]), RigaDb["Nome"].ToString(), RigaDb["Cognome"].ToString(), RigaDb["CodiceFiscale"].ToString(), RigaDb["Piva"].ToString(), Convert.ToBoolean(RigaDb["FlagEnte"]), Convert.ToBoolean(RigaDb["FlagSocieta"]), Convert.ToInt16(RigaDb["CodTipoUtente"]), NaturaGiuridica.GetBySigla(RigaDb["NaturaGiuridica"].ToString()),
				DbUtils.GetDateOrNull(RigaDb["DataNascita"]), RigaDb["RuoloSocietario"].ToString(), RigaDb["Insinuato"].ToString(),
				RigaDb["Indirizzo"].ToString(), RigaDb["Citta"].ToString(), RigaDb["Provincia"].ToString(), RigaDb["Cap"].ToString(), RigaDb["LuogoNascita"].ToString(),
				RigaDb["IndirizzoUfficio"].ToString(), RigaDb["CittaUfficio"].ToString(), RigaDb["ProvinciaUfficio"].ToString(), RigaDb["CapUfficio"].ToString())
			{ }



			/// <summary>
			/// Overwrites a field only when the new value is non-blank, so missing data never
			/// clears what is already stored. Unlike the raw-value constructor, the values are not
			/// trimmed here.
			/// </summary>
			public void AggiornaDati(string CodiceFiscale, string Piva, string Indirizzo, string Citta, string Provincia, string Cap, string IndirizzoUfficio, string CittaUfficio, string ProvinciaUfficio, string CapUfficio)
			{
				if (!string.IsNullOrWhiteSpace(CodiceFiscale))
					this.CodiceFiscale = CodiceFiscale;
				if (!string.IsNullOrWhiteSpace(Piva))
					this.PartitaIva = Piva;

				if (!string.IsNullOrWhiteSpace(Indirizzo))
					this.Indirizzo = Indirizzo;
				if (!string.IsNullOrWhiteSpace(Citta))
					this.Citta = Citta;
				if (!string.IsNullOrWhiteSpace(Provincia))
					this.Provincia = Provincia;
				if (!string.IsNullOrWhiteSpace(Cap))
					this.Cap = Cap;

				if (!string.IsNullOrWhiteSpace(IndirizzoUfficio))
					this.IndirizzoUfficio = IndirizzoUfficio;
				if (!string.IsNullOrWhiteSpace(CittaUfficio))
					this.CittaUfficio = CittaUfficio;
				if (!string.IsNullOrWhiteSpace(ProvinciaUfficio))
					this.ProvinciaUfficio = ProvinciaUfficio;
				if (!string.IsNullOrWhiteSpace(CapUfficio))
					this.CapUfficio = CapUfficio;
			}

			/// <summary>
			/// Does not touch the database. It appends the SQL text and its parameter list to two
			/// caller-owned lists at the same index, so the caller can run them together later; the
			/// two lists must stay aligned.
			/// </summary>
			public void InserisciQuery(List<string> QueryList, List<List<OleDbParameter>> Parametri)
			{
				const string Query = "INSERT INTO StoricoPwParti (IdInterrogazione, PostSincronizzazione, OperazioneEffettuata, CodUtente, CodPratica, Nome, Cognome, CodiceFiscale, Piva, FlagEnte, FlagSocieta, CodTipoUtente, NaturaGiuridica, DataNascita, RuoloSocietario, Insinuato, Indirizzo, Citta, Provincia, Cap, LuogoNascita, IndirizzoUfficio, CittaUfficio, ProvinciaUfficio, CapUfficio) VALUES (@IdInterrogazione, @PostSincronizzazione, @OperazioneEffettuata, @CodUtente, @CodPratica, @Nome, @Cognome, @CodiceFiscale, @Piva, @FlagEnte, @FlagSocieta, @CodTipoUtente, @NaturaGiuridica, @DataNascita, @RuoloSocietario, @Insinuato, @Indirizzo, @Citta, @Provincia, @Cap, @LuogoNascita, @IndirizzoUfficio, @CittaUfficio, @ProvinciaUfficio, @CapUfficio) ";

				// The OLE DB provider binds parameters by position, not by name, so the Add order
				// below must match the VALUES order in Query exactly.
				List<OleDbParameter> ParamQuery = new List<OleDbParameter>(25);
				ParamQuery.Add(new OleDbParameter("IdInterrogazione", this.IdInterrogazione));
				ParamQuery.Add(new OleDbParameter("PostSincronizzazione", this.PostSincronizzazione));
				// Stored as its numeric value, which the DataRow constructor reads back with
				// Convert.ToInt16.
				ParamQuery.Add(new OleDbParameter("OperazioneEffettuata", (short)this.OperazioneEffettuata));
				ParamQuery.Add(new OleDbParameter("CodUtente", this.CodUtente));
				ParamQuery.Add(new OleDbParameter("CodPratica", this.CodPratica));
				ParamQuery.Add(new OleDbParameter("Nome", this.Nome));
				ParamQuery.Add(new OleDbParameter("Cognome", this.Cognome));
				ParamQuery.Add(new OleDbParameter("CodiceFiscale", this.CodiceFiscale));
				ParamQuery.Add(new OleDbParameter("Piva", this.PartitaIva));
				// The three-way enum is stored as two booleans, and PersonaFisica is written as
				// both false; the raw-value constructor decodes this pairing.
				ParamQuery.Add(new OleDbParameter("FlagEnte", (this.FlagEnteSocieta == TipoPersona.Ente)));
				ParamQuery.Add(new OleDbParameter("FlagSocieta", (this.FlagEnteSocieta == TipoPersona.Società)));
				ParamQuery.Add(new OleDbParameter("CodTipoUtente", this.TipologiaUtente.CodTipoUtente));
				ParamQuery.Add(new OleDbParameter("NaturaGiuridica", this.NaturaGiur.Codice));
				// A missing birth date goes to the database as DBNull rather than a null
				// reference.
				ParamQuery.Add(new OleDbParameter("DataNascita", DbUtils.GetDateOrDbNull(this.DataNascita)));
				ParamQuery.Add(new OleDbParameter("RuoloSocietario", this.RuoloSocietario));
				ParamQuery.Add(new OleDbParameter("Insinuato", this.Insinuato));
				ParamQuery.Add(new OleDbParameter("Indirizzo", this.Indirizzo));
				ParamQuery.Add(new OleDbParameter("Citta", this.Citta));
				ParamQuery.Add(new OleDbParameter("Provincia", this.Provincia));
				ParamQuery.Add(new OleDbParameter("Cap", this.Cap));
				ParamQuery.Add(new OleDbParameter("LuogoNascita", this.LuogoNascita));
				ParamQuery.Add(new OleDbParameter("IndirizzoUfficio", this.IndirizzoUfficio));
				ParamQuery.Add(new OleDbParameter("CittaUfficio", this.CittaUfficio));
				ParamQuery.Add(new OleDbParameter("ProvinciaUfficio", this.ProvinciaUfficio));
				ParamQuery.Add(new OleDbParameter("CapUfficio", this.CapUfficio));

				QueryList.Add(Query);
				Parametri.Add(ParamQuery);
			}

			/// <summary>
			/// Never stored as a number; InserisciQuery and the raw-value constructor convert it to
			/// and from the FlagEnte and FlagSocieta pair.
			/// </summary>
			public enum TipoPersona : short
			{
				PersonaFisica = 1,
				Ente = 2,
				Società = 3,
			}

			/// <summary>
			/// A blank first name adds nothing, so no stray space appears. The party type
			/// description is appended in brackets after three spaces.
			/// </summary>
			public string GetCognomeNomeTipoParte()
			{
				return Cognome.CapitalizeEveryWord(true) + (string.IsNullOrWhiteSpace(Nome) ? "" : " " + Nome.CapitalizeEveryWord(true)) + "   [" + this.TipologiaUtente.Descrizione + "]";
			}
			/// <summary>
			/// Checks the same ten contact fields that AggiornaDati overwrites and stops at the
			/// first difference. Returns false only when all ten are equal under
			/// Commons.StringheUguali.
			/// </summary>
			public bool NecessarioAggiornamento(ModificheParte NuoviDati)
			{
				if (!Commons.StringheUguali(CodiceFiscale, NuoviDati.CodiceFiscale, true))
					return true;
				if (!Commons.StringheUguali(PartitaIva, NuoviDati.PartitaIva, true))
					return true;

				if (!Commons.StringheUguali(Indirizzo, NuoviDati.Indirizzo, true))
					return true;
				if (!Commons.StringheUguali(Citta, NuoviDati.Citta, true))
					return true;
				if (!Commons.StringheUguali(Provincia, NuoviDati.Provincia, true))
					return true;
				if (!Commons.StringheUguali(Cap, NuoviDati.Cap, true))
					return true;

				if (!Commons.StringheUguali(IndirizzoUfficio, NuoviDati.IndirizzoUfficio, true))
					return true;
				if (!Commons.StringheUguali(CittaUfficio, NuoviDati.CittaUfficio, true))
					return true;
				if (!Commons.StringheUguali(ProvinciaUfficio, NuoviDati.ProvinciaUfficio, true))
					return true;
				if (!Commons.StringheUguali(CapUfficio, NuoviDati.CapUfficio, true))
					return true;

				return false;
			}

		}


	}
}
