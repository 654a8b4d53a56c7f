/*
 * Turns parties and lawyers read from the SICID, SIECIC and SIGP services into AnagraficaUtente
 * rows, and works out which user type each party gets. Each Aggiungi* method decides between
 * person and company, then passes its fields to InsertAnagraficaDb. That method runs a
 * parameterized INSERT and returns a ModificheParte record; during a running full update it also
 * appends the record to the current interrogation history. GetTipoUtente checks, in order: the
 * party's lawyer against the current user and known lawyers, the party against the studio lawyers,
 * then the parent practice and earlier homonyms. Most methods share
 * formPolisWeb.DBManager.Command, so each one sets CommandText and clears Parameters before adding
 * its own.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Windows.Forms;
using System.Data.OleDb;
using Utilities;
using BrightIdeasSoftware;
using static PolisWeb.VarPolisWeb;
using Utilities.StoricoPw;
using static Utilities.StoricoPw.Commons;
using static Utilities.VarUtilities;
using AgendaDatabase;
using TipoUtente = PolisWeb.VarPolisWeb.TipoUtente;
using WebServicesTypes;
using ModificheParte = Utilities.StoricoPw.PartePratica.ModificheParte;


namespace PolisWeb
{
	public partial class FormElencoPratiche : Form
	{
		#region Creazione Pratiche

		private ModificheParte InsertAnagraficaDb(long CodPratica, string Nome, string Cognome, bool FlagSocieta, TipoUtente TipologiaUtente, DateTime DataImportPW,
												  NaturaGiuridica NaturaGiur, string CodImportPolisweb, DateTime? DataNascita, string NominativoPW = "", string CodFiscale = "", string Indirizzo = "",
												  string Citta = "", string Provincia = "", string Cap = "", string RuoloSocietario = "", string Insinuato = "", string LuogoNascita = "",
												  string IndirizzoUfficio = "", string CittaUfficio = "", string ProvinciaUfficio = "", string CapUfficio = "")
		{
			// Stays null when the insert throws or returns no positive id, so callers get null for
			// every failed insert.
			ModificheParte modPP = null;

			// The checked fiscal code is used for CodiceFiscale and, for companies, also for Piva.
			var NewCodFisc = GetCodFiscOnlyIfValid(CodFiscale);
			// For example, a company whose checked code has 11 characters gets that code as Piva.
			// A person, or a company whose code is not 11 characters long, gets an empty Piva.
			string NewPiva = FlagSocieta && NewCodFisc.Length == 11 ? NewCodFisc : "";
			// FlagEnte is false for every insert, both in the row and in the history record.
			bool FlagEnte = false;

			Cap = GetCapOnlyIfValid(Cap);
			CapUfficio = GetCapOnlyIfValid(CapUfficio);
			// NominativoPW defaults to "" and is trimmed, so the stored value has no surrounding
			// spaces.
			NominativoPW = NominativoPW.Trim();

			// Nome is cut to 100 characters and Cognome to 255. The cut values are also used in
			// the history record. Both must be non-null, because Length is read outside the try
			// block.
			if(Nome.Length > 100)
				Nome = Nome.Substring(0, 100);

			if(Cognome.Length > 255)
				Cognome = Cognome.Substring(0, 255);

			// This overwrites the shared command text, so any query a caller had prepared on
			// DBManager.Command is lost.
			formPolisWeb.DBManager.Command.CommandText = "INSERT INTO AnagraficaUtente " +
				"(Nome, Cognome, FlagEnte, FlagSocieta, CodTipoUtente, DataImportPW, OraImportPW, NaturaGiuridica, CodImportPolisweb, Gruppo, DataNascita, NominativoPW, CodiceFiscale, " +
				"Piva, Indirizzo, Citta, Provincia, Cap, RuoloSocietario, Insinuato, LuogoNascita, Indirizzo_Ufficio, Citta_Ufficio, Cap_Ufficio, Provincia_Ufficio) " +
				"VALUES (@Nome, @Cognome, @FlagEnte, @FlagSocieta, @CodTipoUtente, @DataImportPW, @OraImportPW, @NaturaGiuridica, @CodImportPolisweb, @Gruppo, @DataNascita, @NominativoPW, @CodiceFiscale, " +
				"@Piva, @Indirizzo, @Citta, @Provincia, @Cap, @RuoloSocietario, @Insinuato, @LuogoNascita, @Indirizzo_Ufficio, @Citta_Ufficio, @Cap_Ufficio, @Provincia_Ufficio)";

			// Clears parameters left by earlier queries on the shared command. The calls below
			// follow the column order of the INSERT, so keep them aligned when adding a column.
			formPolisWeb.DBManager.Command.Parameters.Clear();

			formPolisWeb.DBManager.Command.Parameters.AddWithValue("Nome", Nome);
			formPolisWeb.DBManager.Command.Parameters.AddWithValue("Cognome", Cognome);
			formPolisWeb.DBManager.Command.Parameters.AddWithValue("FlagEnte", FlagEnte);
			formPolisWeb.DBManager.Command.Parameters.AddWithValue("FlagSocieta", FlagSocieta);
			formPolisWeb.DBManager.Command.Parameters.AddWithValue("CodTipoUtente", Convert.ToInt16(TipologiaUtente));
			// The import timestamp is split into two columns. An import at 14:30 stores the date
			// at midnight in DataImportPW and a 14:30 TimeSpan in OraImportPW.
			formPolisWeb.DBManager.Command.Parameters.AddWithValue("DataImportPW", DataImportPW.Date);
			formPolisWeb.DBManager.Command.Parameters.AddWithValue("OraImportPW", DataImportPW.TimeOfDay);
			formPolisWeb.DBManager.Command.Parameters.AddWithValue("NaturaGiuridica", NaturaGiur.Codice);
			formPolisWeb.DBManager.Command.Parameters.AddWithValue("CodImportPolisweb", CodImportPolisweb);
			// Gruppo is written as NULL for every inserted party.
			formPolisWeb.DBManager.Command.Parameters.AddWithValue("Gruppo", DBNull.Value);
			// The nullable birth date goes through DBUtils.GetDbDate instead of being passed
			// directly.
			formPolisWeb.DBManager.Command.Parameters.AddWithValue("DataNascita", DBUtils.GetDbDate(DataNascita));
			formPolisWeb.DBManager.Command.Parameters.AddWithValue("NominativoPW", NominativoPW);
			formPolisWeb.DBManager.Command.Parameters.AddWithValue("CodiceFiscale", NewCodFisc);
			formPolisWeb.DBManager.Command.Parameters.AddWithValue("Piva", NewPiva);
			formPolisWeb.DBManager.Command.Parameters.AddWithValue("Indirizzo", Indirizzo);
			formPolisWeb.DBManager.Command.Parameters.AddWithValue("Citta", Citta);
			formPolisWeb.DBManager.Command.Parameters.AddWithValue("Provincia", Provincia);
			formPolisWeb.DBManager.Command.Parameters.AddWithValue("Cap", Cap);
			formPolisWeb.DBManager.Command.Parameters.AddWithValue("RuoloSocietario", RuoloSocietario);
			formPolisWeb.DBManager.Command.Parameters.AddWithValue("Insinuato", Insinuato);
			formPolisWeb.DBManager.Command.Parameters.AddWithValue("LuogoNascita", LuogoNascita);
			formPolisWeb.DBManager.Command.Parameters.AddWithValue("Indirizzo_Ufficio", IndirizzoUfficio);
			formPolisWeb.DBManager.Command.Parameters.AddWithValue("Citta_Ufficio", CittaUfficio);
			formPolisWeb.DBManager.Command.Parameters.AddWithValue("Cap_Ufficio", CapUfficio);
			formPolisWeb.DBManager.Command.Parameters.AddWithValue("Provincia_Ufficio", ProvinciaUfficio);

			try
			{
				// Only a positive returned id counts as a successful insert; that id becomes the
				// CodParte in the history record.
				int CodParte = formPolisWeb.DBManager.EseguiQueryReturnId(true);

				if(CodParte > 0)
				{
					PraticaModificata = true;

					// Outside a running full update the history record gets interrogation id 0.
					long IdInterrogazione = formPolisWeb.AggiornaTuttoRunning ? formPolisWeb.InterrogazioneCorrente.StoricoInterrogazione.ID : 0;
					// The record is marked InsertAndAbbinamento with the truncated names and
					// checked codes, so the history matches what was written.
					modPP = new ModificheParte(IdInterrogazione, true, OperazioneParti.InsertAndAbbinamento, CodPratica, CodParte, Nome, Cognome, NewCodFisc, NewPiva, FlagEnte,
												FlagSocieta, Convert.ToInt16(TipologiaUtente), NaturaGiur, DataNascita, RuoloSocietario, Insinuato, Indirizzo, Citta, Provincia, Cap,
												LuogoNascita, IndirizzoUfficio, CittaUfficio, ProvinciaUfficio, CapUfficio);

					// The record is added to the last FascicoliInteressati entry. If that call
					// throws, the catch reports the error, but modPP is already set and is still
					// returned.
					if(formPolisWeb.AggiornaTuttoRunning)
						formPolisWeb.InterrogazioneCorrente.StoricoInterrogazione.FascicoliInteressati.Last().ModificheParti.Add(new Utilities.StoricoPw.PartePratica(modPP));
				}
			}
			catch(Exception ex)
			{
				// Errors go to the ErrorManager queue when it is active, otherwise to a message
				// box; they are never rethrown.
				if(formPolisWeb.ErrorManager.IsAttivo())
				{
					formPolisWeb.ErrorManager.AggiungiMexErrore("Errore durante l'inserimento di un anagrafica nel database", ex);
				}
				else
					MessageBox.Show("Si é verificato un errore durante l'inserimento di un anagrafica nel database." +
						"\n\nEccezione: " + ex.Message, "ERRORE", MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}

			return modPP;
		}

		/// <summary>
		/// For a SICID party, an empty nome or an empty cognome marks a company. The non-empty part
		/// goes into Cognome with NatGiur_SOC. For example, nome "" and cognome "X SRL" gives
		/// company "X SRL". When both are filled the party is a person with NatGiur_PFI. Only the
		/// birth date and the fiscal code are passed on, tagged "ParteSicid".
		/// </summary>
		private ModificheParte AggiungiParteSICID(long codPratica, InfoParte parte, TipoUtente TipologiaUtente)
		{
			string Nome = parte.nome;
			string Cognome = parte.cognome;
			bool FlagSocieta = false;
			NaturaGiuridica nat = NaturaGiuridica.NatGiur_PFI;

			if(string.IsNullOrEmpty(parte.nome))
			{
				FlagSocieta = true;
				Cognome = parte.cognome;
				Nome = "";
				nat = NaturaGiuridica.NatGiur_SOC;
			}
			else if(string.IsNullOrEmpty(parte.cognome))
			{
				FlagSocieta = true;
				Cognome = parte.nome;
				Nome = "";
				nat = NaturaGiuridica.NatGiur_SOC;
			}

			return InsertAnagraficaDb(codPratica, Nome, Cognome, FlagSocieta, TipologiaUtente, DataImportPW, nat,
									  "ParteSicid", parte.dataNascita, CodFiscale: parte.codiceFiscaleParte);
		}

		private ModificheParte AggiungiAvvocatoSICID(long codPratica, InfoParte parte, TipoUtente TipoUtenteAvvocato)
		{
			// If parte.avvocato is null, Trim throws here, so callers must supply a string.
			string temp = parte.avvocato.Trim();

			// A blank lawyer string inserts nothing and returns null.
			if(temp.Length == 0)
			{
				return null;
			}

			string nome = "";
			string cognome = "";
			// The split name and surname fill the columns, while the whole trimmed string is kept
			// as NominativoPW.
			WebServicesUtils.TrovaNomeCognome(temp, ref nome, ref cognome, true);

			return InsertAnagraficaDb(codPratica, nome, cognome, false, TipoUtenteAvvocato, DataImportPW, NaturaGiuridica.NatGiur_PFI,
									  "AvvocatoSicid", null, NominativoPW: temp);
		}

		/// <summary>
		/// Splits descrizioneLegale into name and surname. It then passes, by position,
		/// NominativoPW and the fiscal code, seven empty strings (Indirizzo through LuogoNascita),
		/// and the lawyer's address into the four office columns. Unlike SICID, there is no blank
		/// check.
		/// </summary>
		private ModificheParte AggiungiAvvocatoSIECIC(long codPratica, InfoParte parte, ProfiloParte profilo, TipoUtente TipoUtenteAvvocato)
		{
			string nome = "";
			string cognome = "";
			WebServicesUtils.TrovaNomeCognome(profilo.descrizioneLegale.Trim(), ref nome, ref cognome, true);

			return InsertAnagraficaDb(codPratica, nome, cognome, false, TipoUtenteAvvocato, DataImportPW, NaturaGiuridica.NatGiur_PFI,
									  "AvvocatoSiecic", null, profilo.descrizioneLegale, profilo.codiceFiscaleLegale, "", "", "", "", "", "", "", profilo.indirizzoAvv,
									  profilo.localitaAvv, profilo.provinciaAvv, profilo.capAvv);
		}

		/// <summary>
		/// Only the split name and the raw profilo.avvocato (as NominativoPW) are stored; no fiscal
		/// code or address is passed.
		/// </summary>
		private ModificheParte AggiungiAvvocatoSIGP(long CodPratica, InfoParte parte, SigpTypes.ProfiloParte profilo, TipoUtente TipoUtenteAvvocato)
		{
			string nome = "";
			string cognome = "";
			WebServicesUtils.TrovaNomeCognome(profilo.avvocato, ref nome, ref cognome, true);

			return InsertAnagraficaDb(CodPratica, nome, cognome, false, TipoUtenteAvvocato, DataImportPW, NaturaGiuridica.NatGiur_PFI,
									  "AvvocatoSigp", null, profilo.avvocato);
		}

		/// <summary>
		/// Links an existing user instead of inserting one. A match from CercaAvvocato becomes a
		/// history record for that CodUtente; otherwise GetParteByNominativoPw is tried. An empty
		/// name returns null.
		/// </summary>
		private ModificheParte GetAvvocatoSicid(string Avvocato, List<UtenteAgenda> AvvocatiDomiciliatariAndCongiunti, long CodPratica)
		{
			if(string.IsNullOrEmpty(Avvocato))
				return null;

			int CodAvvocato = CercaAvvocato(Avvocato, AvvocatiDomiciliatariAndCongiunti);

			if(CodAvvocato > 0)
				return StoricoPolisweb.CreaStoricoParte(CodAvvocato, CodPratica, false);

			return GetParteByNominativoPw(Avvocato, CodPratica);
		}

		private ModificheParte GetAvvocatoSiecicSigp(long codPratica, InfoParte Parte, List<UtenteAgenda> AvvocatiDomiciliatariAndCongiunti)
		{
			if(string.IsNullOrEmpty(Parte.avvocato))
				return null;

			// CodAvvocato starts at 0, so CercaAvvocato always runs first.
			int CodAvvocato = 0;

			try
			{
				if(CodAvvocato == 0)
					CodAvvocato = CercaAvvocato(Parte.avvocato, AvvocatiDomiciliatariAndCongiunti);

				if(CodAvvocato == 0)
				{
					// Fallback: reads the parties already linked to this practice under the same
					// IdParteCliente. With the LEFT JOIN a missing AnagraficaUtente row gives
					// DBNull, and ToString turns that into "".
					formPolisWeb.DBManager.Command.CommandText = "SELECT LinkParti.CodUtente, Au.Cognome, Au.Nome FROM LinkParti LEFT JOIN AnagraficaUtente AS Au ON " +
						"(Au.CodUtente = LinkParti.CodUtente) WHERE LinkParti.CodPratica = @CodPratica AND LinkParti.IdParteCliente = @IdParteCliente";

					formPolisWeb.DBManager.Command.Parameters.Clear();
					formPolisWeb.DBManager.Command.Parameters.AddWithValue("CodPratica", codPratica);
					formPolisWeb.DBManager.Command.Parameters.AddWithValue("IdParteCliente", Parte.idParte);

					DataTable DT = formPolisWeb.DBManager.RiempiDataTable(true);

					foreach(DataRow row in DT.Rows)
					{
						string Cognome = WebServicesUtils.PulisciStringaNominativo(row["Cognome"].ToString(), true, false);
						string Nome = WebServicesUtils.PulisciStringaNominativo(row["Nome"].ToString(), true, false);

						// The first row whose cleaned name and surname match the lawyer string
						// wins.
						if(NominativoEqualsIgnoreCase(Parte.avvocato, Nome, Cognome))
						{
							CodAvvocato = Convert.ToInt32(row["CodUtente"]);
							break;
						}
					}
				}

				if(CodAvvocato > 0)
					return StoricoPolisweb.CreaStoricoParte(CodAvvocato, codPratica, false);

				// When neither lookup finds the lawyer, the search by NominativoPW decides the
				// result.
				return GetParteByNominativoPw(Parte.avvocato, codPratica);
			}
			catch(Exception ex)
			{
				if(formPolisWeb.ErrorManager.IsAttivo())
				{
					formPolisWeb.ErrorManager.AggiungiMexErrore("Errore durante la ricerca di un avvocato siecic/sigp", ex);
				}
				else
					MessageBox.Show("Errore durante la ricerca di un avvocato siecic/sigp." +
						"\n\nEccezione: " + ex.Message, "ERRORE", MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}

			return null;
		}

		private ModificheParte AggiungiParteSIECIC(long codPratica, InfoParte parte, TipoUtente TipologiaUtente, ProfiloParte profilo, NaturaGiuridica naturaGiuridica)
		{
			string Nome = parte.nome;
			string Cognome = parte.cognome;
			bool FlagSocieta = false;
			NaturaGiuridica nat = naturaGiuridica;

			// Only when the user type needs no manual intervention is descrizione split into name
			// and surname. The result is written back into parte, so the caller's object changes
			// and the checks below test the new values.
			if(!NecessarioInterventoUtente(TipologiaUtente))
			{
				WebServicesUtils.TrovaNomeCognome(parte.descrizione, ref Nome, ref Cognome, false);
				parte.cognome = Cognome;
				parte.nome = Nome;
			}

			// The company checks read parte.nome and parte.cognome, not the local copies. When the
			// split was skipped they test the fields as received.
			if(string.IsNullOrEmpty(parte.nome))
			{
				FlagSocieta = true;
				Cognome = parte.cognome;
				Nome = "";

				// A natura giuridica from the caller is kept; only a null one defaults to
				// NatGiur_SOC for companies and NatGiur_PFI for persons.
				if(nat == null)
				{
					nat = NaturaGiuridica.NatGiur_SOC;
				}
			}
			else if(string.IsNullOrEmpty(parte.cognome))
			{
				FlagSocieta = true;
				Cognome = parte.nome;
				Nome = "";

				if(nat == null)
					nat = NaturaGiuridica.NatGiur_SOC;
			}
			else if(nat == null)
			{
				nat = NaturaGiuridica.NatGiur_PFI;
			}

			// Passed by position: NominativoPW is the description and CodFiscale is parte.codice.
			// Then come the party address, city, province and CAP, followed by RuoloSocietario and
			// Insinuato from the profile.
			return InsertAnagraficaDb(codPratica, Nome, Cognome, FlagSocieta, TipologiaUtente, DataImportPW, nat,
									  "ParteSiecic", parte.dataNascita, parte.descrizione, parte.codice, profilo.indirizzoParte,
									  profilo.localitaParte, profilo.provinciaParte, profilo.capParte, profilo.ruoloSocietario,
									  profilo.insinuato);
		}

		/// <summary>
		/// Names come from the SIGP profile, not from parte, using the same company rule as SICID.
		/// The description, code and birth date come from parte. LuogoNascita is filled from
		/// profilo.cittaNascita after two empty strings for RuoloSocietario and Insinuato.
		/// </summary>
		private ModificheParte AggiungiParteSIGP(long codPratica, InfoParte parte, TipoUtente TipologiaUtente, SigpTypes.ProfiloParte profilo)
		{
			string Nome = "";
			string Cognome = "";
			bool FlagSocieta = false;
			NaturaGiuridica nat = NaturaGiuridica.NatGiur_PFI;

			if(string.IsNullOrEmpty(profilo.nome))
			{
				FlagSocieta = true;
				Cognome = profilo.cognome;
				Nome = "";
				nat = NaturaGiuridica.NatGiur_SOC;
			}
			else if(string.IsNullOrEmpty(profilo.cognome))
			{
				FlagSocieta = true;
				Cognome = profilo.nome;
				Nome = "";
				nat = NaturaGiuridica.NatGiur_SOC;
			}
			else
			{
				Nome = profilo.nome;
				Cognome = profilo.cognome;
			}

			return InsertAnagraficaDb(codPratica, Nome, Cognome, FlagSocieta, TipologiaUtente, DataImportPW, nat,
									  "ParteSigp", parte.dataNascita, parte.descrizione, parte.codice, profilo.indirizzo, profilo.citta,
									  profilo.provincia, profilo.cap, "", "", profilo.cittaNascita);
		}

		#endregion

		#region Parti e Avvocati

		/// <summary>
		/// Returns the stored type only if it is one of the four lawyer types listed here. A
		/// missing user or any other type gives null.
		/// </summary>
		private TipoUtente? GetTipoUtenteIfIsAvvocato(int CodUtente)
		{
			var TipiUtenteAvvocati = new List<int>();
			TipiUtenteAvvocati.Add(Convert.ToInt32(TipoUtente.AvvStudio));
			TipiUtenteAvvocati.Add(Convert.ToInt32(TipoUtente.AvvControparte));
			TipiUtenteAvvocati.Add(Convert.ToInt32(TipoUtente.AvvDomiciliatario));
			TipiUtenteAvvocati.Add(Convert.ToInt32(TipoUtente.Codifensore));

			// This query goes through DbUtils against the agenda database path, not through the
			// shared DBManager command. The integer code is concatenated into the SQL text.
			DataTable DtResult = DbUtils.RiempiDataTable(VariabiliGlobali.strPathDatabaseAgenda, "SELECT CodTipoUtente FROM AnagraficaUtente WHERE CodUtente = " +
																							CodUtente.ToString());

			if(DtResult.Rows.Count > 0)
			{
				int CodTipoUtente = Convert.ToInt32(DtResult.Rows[0]["CodTipoUtente"]);

				if(TipiUtenteAvvocati.Contains(CodTipoUtente))
					return (TipoUtente)CodTipoUtente;
			}

			return null;
		}

		private TipoUtente CercaTipoParteNelPadre(int CodicePratica, InfoParte parte, TipoUtente TipologiaUtente, ref string NoteParte)
		{
			// Runs only for a SIECIC Controparte that has sub-procedure text and no lawyer; in
			// every other case the type is returned unchanged.
			if(_parentFormPolisweb.queryCorrente.settore.Jpw != "JPW_SIECIC" || TipologiaUtente != TipoUtente.Controparte ||
				string.IsNullOrEmpty(txtSubProcedimento.Text) || !string.IsNullOrEmpty(parte.avvocato))
			{
				return TipologiaUtente;
			}

			// Finds the parent practice from the year and number in the form; an empty result
			// leaves the type unchanged.
			string CodPraticaPadre = WebServicesUtils.GetCodPraticaDaNumeroRuolo(txtAnnoRuolo.Text, txtNumeroRuolo.Text, "", _parentFormPolisweb.queryCorrente);

			if(CodPraticaPadre == "")
			{
				return TipologiaUtente;
			}

			try
			{
				formPolisWeb.DBManager.Command.CommandText = "SELECT AU.Cognome, AU.Nome, AU.CodTipoUtente, AU.NominativoPW, LP.Note " +
					"FROM LinkParti as LP LEFT JOIN AnagraficaUtente as AU ON (AU.CodUtente = LP.CodUtente) WHERE LP.CodPratica = @CodPratica";

				formPolisWeb.DBManager.Command.Parameters.Clear();
				formPolisWeb.DBManager.Command.Parameters.AddWithValue("@CodPratica", CodPraticaPadre);

				DataTable DT = formPolisWeb.DBManager.RiempiDataTable(true);

				// The party name is built as cognome followed by nome before cleaning, and
				// compared with each parent Cliente's cleaned name and surname.
				string nominativoParte = WebServicesUtils.PulisciStringaNominativo(parte.cognome + parte.nome, true, false);

				foreach(DataRow row in DT.Rows)
				{
					if(Convert.ToInt16(row["CodTipoUtente"]) == (short)TipoUtente.Cliente)
					{
						string nomePartePadre = WebServicesUtils.PulisciStringaNominativo(row["Nome"].ToString(), true, false);
						string cognomePartePadre = WebServicesUtils.PulisciStringaNominativo(row["Cognome"].ToString(), true, false);
						string nominativoPulitoPartePadre = row["NominativoPW"].ToString();

						// A match on name, or a non-blank parent NominativoPW equal to the
						// description ignoring case, makes the party a Cliente. The parent's link
						// notes are copied into NoteParte, and the first match stops the loop.
						if(NominativoEqualsIgnoreCase(nominativoParte, nomePartePadre, cognomePartePadre) ||
							(!string.IsNullOrWhiteSpace(nominativoPulitoPartePadre) && nominativoPulitoPartePadre.EqualsIgnoreCase(parte.descrizione)))
						{
							TipologiaUtente = TipoUtente.Cliente;
							NoteParte = row["Note"].ToString();
							break;
						}
					}
				}
			}
			catch(Exception ex)
			{
				if(formPolisWeb.ErrorManager.IsAttivo())
				{
					formPolisWeb.ErrorManager.AggiungiMexErrore("Errore durante la ricerca della tipologia di una parte in " +
						"un Procedimento 'Padre'.", ex);
				}
				else
					MessageBox.Show("Si é verificato un errore durante la ricerca della tipologia di una parte in " +
						"un Procedimento 'Padre'." + "\n\nEccezione: " + ex.Message, "ERRORE", MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}

			return TipologiaUtente;
		}

		/// <summary>
		/// Order matters. A lawyer who is the current user gives Cliente. A lawyer in the
		/// domiciliary list gives Cliente and adds that user to AvvocatiRilevati as a side effect.
		/// A party who is a studio lawyer gives AvvStudio.
		/// </summary>
		private TipoUtente GetTipoUtente(int CodicePratica, InfoParte Parte, List<UtenteAgenda> AvvocatiDomiciliatariAndCongiunti, List<UtenteAgenda> AvvocatiRilevati, ref string NotePadre)
		{
			try
			{
				string nominativoPulitoPw = WebServicesUtils.PulisciStringaNominativo(Parte.avvocato, true, false);

				if(!string.IsNullOrWhiteSpace(nominativoPulitoPw))
				{
					if(NominativoEqualsIgnoreCase(nominativoPulitoPw, formPolisWeb.SettingsUtente.Nome, formPolisWeb.SettingsUtente.Cognome))
					{
						return TipoUtente.Cliente;
					}
					else
					{
						foreach(UtenteAgenda UA in AvvocatiDomiciliatariAndCongiunti)
						{
							string NomeAvvUA = WebServicesUtils.PulisciStringaNominativo(UA.Nome, true, false);
							string CognomeAvvUA = WebServicesUtils.PulisciStringaNominativo(UA.Cognome, true, false);

							if(NominativoEqualsIgnoreCase((nominativoPulitoPw), NomeAvvUA, CognomeAvvUA))
							{
								AvvocatiRilevati.Add(UA);
								return TipoUtente.Cliente;
							}
						}
					}
				}

				if(IsAvvocatoDiStudio(Parte))
					return TipoUtente.AvvStudio;
			}
			catch(Exception ex)
			{
				// An exception in the checks above is reported, and the party then goes through
				// the Controparte path.
				if(formPolisWeb.ErrorManager.IsAttivo())
				{
					formPolisWeb.ErrorManager.AggiungiMexErrore("Errore durante la ricerca del codice tipologia utente", ex);
				}
				else
					MessageBox.Show("Errore durante la ricerca del codice tipologia utente." +
						"\n\nEccezione: " + ex.Message, "ERRORE", MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}

			// Starts from Controparte; the parent practice can turn it into Cliente, and only a
			// party still Controparte is checked against earlier homonyms.
			var TipologiaUtente = TipoUtente.Controparte;
			TipologiaUtente = CercaTipoParteNelPadre(CodicePratica, Parte, TipologiaUtente, ref NotePadre);
			TipologiaUtente = CercaTipoParteTraGliOminimiInseritiInPrecedenza(Parte, TipologiaUtente);

			return TipologiaUtente;
		}

		private bool IsAvvocatoDiStudio(InfoParte Parte)
		{
			// A non-blank fiscal code equal to a studio lawyer's code is enough; otherwise the
			// names are compared.
			if(!string.IsNullOrWhiteSpace(Parte.codiceFiscale) && _parentFormPolisweb.Avvocati.Any(Avv => Avv.CodiceFiscale.EqualsIgnoreCase(Parte.codiceFiscale)))
				return true;

			string cognome = WebServicesUtils.PulisciStringaNominativo(Parte.cognome, true, false);
			string nome = WebServicesUtils.PulisciStringaNominativo(Parte.nome, true, false);

			if(!string.IsNullOrEmpty(cognome) || !string.IsNullOrEmpty(nome))
			{
				// Both orders are tried. Cleaned cognome A and nome B give AB and BA; when one
				// part is empty, or both are equal, the two strings match and the second check is
				// skipped.
				string nominativoTemp = cognome + nome;
				string nominativoTemp2 = nome + cognome;
				bool diverso = nominativoTemp2 != nominativoTemp;

				foreach(UtenteAgenda utenteAgenda in _parentFormPolisweb.Avvocati)
				{
					string cognomeTemp = WebServicesUtils.PulisciStringaNominativo(utenteAgenda.Cognome, true, false);
					string nomeTemp = WebServicesUtils.PulisciStringaNominativo(utenteAgenda.Nome, true, false);
					string nominativoTemp3 = cognomeTemp + nomeTemp;
					string nominativoTemp4 = nomeTemp + cognomeTemp;

					if(NominativoEqualsIgnoreCase(nominativoTemp, nomeTemp, cognomeTemp))
						return true;
					else if(diverso && NominativoEqualsIgnoreCase(nominativoTemp2, nomeTemp, cognomeTemp))
						return true;
				}
			}

			return false;
		}

		private TipoUtente CercaTipoParteTraGliOminimiInseritiInPrecedenza(InfoParte Parte, TipoUtente TipologiaUtente)
		{
			// Runs only for a Controparte party flagged HasOmonimo, and only when parties have
			// already been processed in this run.
			if(TipologiaUtente != TipoUtente.Controparte || !Parte.HasOmonimo || PartiProcessate.Count == 0)
				return TipologiaUtente;

			foreach(PartePratica partePratica in PartiProcessate)
			{
				// Returns the type of the first earlier homonym whose cleaned surname and name
				// both equal this party's, ignoring case.
				if(partePratica.HasOmonimo && WebServicesUtils.PulisciStringaNominativo(Parte.cognome, true, false).EqualsIgnoreCase(WebServicesUtils.PulisciStringaNominativo(partePratica.Cognome, true, false)) &&
					WebServicesUtils.PulisciStringaNominativo(Parte.nome, true, false).EqualsIgnoreCase(WebServicesUtils.PulisciStringaNominativo(partePratica.Nome, true, false)))
					return partePratica.TipologiaUtente;
			}

			return TipologiaUtente;
		}

		public int CercaAvvocato(string AvvocatoParte, List<UtenteAgenda> AvvocatiDomiciliatariAndCongiunti)
		{
			string nomeAvvocatoUtente = formPolisWeb.SettingsUtente.Nome;
			string CognomeAvvocatoUtente = formPolisWeb.SettingsUtente.Cognome;
			string nominativoAvvocatoPulitoPw = WebServicesUtils.PulisciStringaNominativo(AvvocatoParte, true, false);

			// An empty cleaned name returns 0, meaning not found.
			if(string.IsNullOrEmpty(nominativoAvvocatoPulitoPw))
				return 0;

			// The current user's match returns CodUtenteImpersonato. Otherwise the first matching
			// entry in the list returns its CodUtente, and no match returns 0.
			if(NominativoEqualsIgnoreCase(nominativoAvvocatoPulitoPw, nomeAvvocatoUtente, CognomeAvvocatoUtente))
			{
				return formPolisWeb.SettingsUtente.CodUtenteImpersonato;
			}
			else
			{
				foreach(UtenteAgenda UA in AvvocatiDomiciliatariAndCongiunti)
				{
					if(NominativoEqualsIgnoreCase(nominativoAvvocatoPulitoPw, UA.Nome, UA.Cognome))
						return UA.CodUtente;
				}
			}

			return 0;
		}

		private void AggiornaTitolarePratica(int CodicePratica, int CodUtenteTitolare)
		{
			// Does nothing unless both codes are positive.
			if(CodicePratica > 0 && CodUtenteTitolare > 0)
			{
				try
				{
					formPolisWeb.DBManager.Command.CommandText = "UPDATE Pratica SET CodTitolare = @CodTitolare WHERE CodPratica = @CodPratica";

					formPolisWeb.DBManager.Command.Parameters.Clear();
					formPolisWeb.DBManager.Command.Parameters.AddWithValue("@CodTitolare", CodUtenteTitolare);
					formPolisWeb.DBManager.Command.Parameters.AddWithValue("@CodPratica", CodicePratica);

					// Runs directly on the shared command; the number of affected rows is not
					// checked.
					formPolisWeb.DBManager.Command.ExecuteNonQuery();
				}
				catch(Exception ex)
				{
					if(formPolisWeb.ErrorManager.IsAttivo())
					{
						formPolisWeb.ErrorManager.AggiungiMexErrore("Errore durante l'aggiornamento del titolare di una pratica", ex);
					}
					else
						MessageBox.Show("Si é verificato un errore durante l'aggiornamento del titolare di una pratica" +
							"\n\nEccezione: " + ex.Message, "ERRORE", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				}
			}
		}

		#endregion

		#region Operazioni su pratiche esistenti

		private short GetCodStatoPratica()
		{
			return Convert.ToInt16(cmbStatoPratica.SelectedValue);
		}

		private string GetStatoPolisweb()
		{
			return _recordDati.PF_descStato;
		}

		private DateTime GetDataInizioPratica()
		{
			// Date drops the time of day from the picker.
			return dateTimeInizioPratica.Value.Date;
		}

		private DateTime GetDataDecorrenzaStato()
		{
			return dateTimeDecorrStato.Value.Date;
		}

		private DateTime? GetDataUltimaUdienza()
		{
			// Year 1 is the default DateTime, so a hearing date never filled in is returned as
			// null.
			if(_recordDati.PF_dataUltimaUdienza.Year == 1)
				return null;

			return _recordDati.PF_dataUltimaUdienza;
		}

		private int GetCodPratica(string rifInterno)
		{
			int codPratica = 0;

			try
			{
				// When several practices share the trimmed RifInterno, the one with the highest
				// CodPratica is returned. No match, or an error, gives 0.
				formPolisWeb.DBManager.Command.CommandText = "SELECT TOP 1 CodPratica FROM Pratica WHERE RifInterno = @RifInterno ORDER BY CodPratica DESC";

				formPolisWeb.DBManager.Command.Parameters.Clear();
				formPolisWeb.DBManager.Command.Parameters.AddWithValue("@RifInterno", rifInterno.Trim());

				DataTable DT = formPolisWeb.DBManager.RiempiDataTable(true);

				if(DT.Rows.Count > 0)
				{
					codPratica = Convert.ToInt32(DT.Rows[0]["CodPratica"]);
				}
			}
			catch(Exception exc)
			{
				if(formPolisWeb.ErrorManager.IsAttivo())
				{
					formPolisWeb.ErrorManager.AggiungiMexErrore("Errore durante la ricerca della pratica con Riferimento Interno = "
						+ rifInterno, exc);
				}
				else
					MessageBox.Show("Errore durante la ricerca della pratica con Riferimento Interno = " + rifInterno +
						"\n\nEccezione: " + exc.Message, "ERRORE", MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}

			return codPratica;
		}

		private short GetCodTipologia()
		{
			return Convert.ToInt16(cmbTipologiaPratica.SelectedValue);
		}

		private short GetCodSettore()
		{
			short CodSettore = 0;

			// Maps the registry import code to a sector code; for example, "EI" and "EM" both give
			// 8. An unknown code throws, so callers must handle the exception.
			switch(_parentFormPolisweb.queryCorrente.registro.CodiceImport)
			{
				case "GP": //SICID - Giudice di Pace
				case "CC":
				case "VG": //SICID - Volontaria Giurisdizione
				case "KC":
					//Datamanager - Contenzioso Civile
					CodSettore = 4;
					break;

				case "KP":
					//Datamanager - Lavoro
					CodSettore = 2;
					break;
				case "DL":
					//SICID Diritto del Lavoro
					CodSettore = 6;
					break;
				case "EI": //SICID Esecuzioni Immobiliari
				case "EM": //SICID Esecuzioni Mobiliari
					CodSettore = 8;
					break;
				case "PC":
					//SICID Procedure Concorsuali
					CodSettore = 7;
					break;

				default:
					throw new Exception("GetCodSettore: errore nel riconoscimento del settore: '" + _parentFormPolisweb.queryCorrente.registro.CodiceImport + "'");
			}

			return CodSettore;
		}

		private short GetCodProcedimento()
		{
			short CodProcedimento = 0;

			// Maps the registry description to a procedure code. Unlike GetCodSettore, an unknown
			// description does not throw and returns 0.
			switch(_parentFormPolisweb.queryCorrente.registro.Descrizione)
			{
				case "Contenzioso Civile":
				case "Diritto del Lavoro":
				case "Volontaria Giurisdizione":
				case "Procedimenti davanti al Giudice di Pace":
					//Contenzioso
					CodProcedimento = 1;
					break;

				case "Esecuzioni Mobiliari":
				case "Esecuzioni Immobiliari":
					//Esecuzioni
					CodProcedimento = 2;
					break;

				case "Procedure Concorsuali":
					//Fallimenti
					CodProcedimento = 4;
					break;
			}

			return CodProcedimento;
		}
		#endregion
	}
}
