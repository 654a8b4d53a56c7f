/*
 * Stores and reads billing settings in the SettingsFatturazione table: tax rates, stamp-duty
 * rules, pension fund and e-invoicing data, kept either as one generic set or as one set per user.
 * A read returns the newest active row. A user with no active row gets the generic set, and if no
 * generic row exists one is first built from the key/value CONFIGURAZIONE table. A change never
 * edits a row: it deactivates the active row, inserts a new active one and deletes inactive rows
 * that no FattureParcelle row references, all sent as one batch through
 * DbUtils.EseguiQueryMultiple. The ValoriUguali overloads decide whether a change needs to be
 * written at all.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Data;
using System.Data.OleDb;

using Utilities;


namespace Agenda
{
	public partial class SettingsTariffazione
	{
		/// <summary>
		/// Primary key of the row; GetSettingsFatturazione(long) reads a row by this value, and
		/// invoices refer to it through FattureParcelle.IdSettingsFatturazione.
		/// </summary>
		public long ID;
		public TipologiaImpostazioni TipoImpostazioni;
		/// <summary>
		/// Null for the generic set; for a personal set it holds the owning user's code, which the
		/// queries match with CodUtente = value.
		/// </summary>
		public long? CodUtente;
		public bool Attivo;
		public DateTime DataAttivazione;
		/// <summary>
		/// Stays null while the row is active; the deactivation query fills it in when a newer row
		/// replaces this one.
		/// </summary>
		public DateTime? DataDisattivazione;
		public double CassaAvvocati;
		public double RitenutaAcconto;
		public double IVA;
		public bool RegimeAgevolato;
		/// <summary>
		/// Stored in the database as a short, so the numeric values of TipologiaRegimeAgevolato are
		/// what is persisted.
		/// </summary>
		public TipologiaRegimeAgevolato TipoRegimeAgevolato;
		public double BolloRegimeAgevolato;
		public double SogliaApplicazioneBollo;
		public string AutorizzazioneMarcaDaBollo;
		/// <summary>
		/// Saved to the fattelEnte column as a short, so the numeric value of the enum member is
		/// what the database keeps.
		/// </summary>
		public TipologiaCassa TipoCassa;
		public string ProgressivoInvio;
		public long ModalitaProgressivoInvio;
		public string CodiceRegimeFiscale;
		public string ArticoloRegFisc;
		public string CodTipoCassa;
		public bool FatturaElettronica;
		public string IndirizzoPecSdi;

		public SettingsTariffazione(long ID, TipologiaImpostazioni TipoImpostazioni, long? CodUtente, bool Attivo, DateTime DataAttivazione, DateTime? DataDisattivazione,
										double CassaAvvocati, double RitenutaAcconto, double IVA, bool RegimeAgevolato, TipologiaRegimeAgevolato TipoRegimeAgevolato,
										double BolloRegimeAgevolato, double SogliaApplicazioneBollo, string AutorizzazioneMarcaDaBollo, TipologiaCassa TipoCassa,
										string ProgressivoInvio, long ModalitaProgressivoInvio, string CodRegimeFiscale, bool FatturaElettronica, string IndirizzoPecSdi)
		{
			this.ID = ID;
			this.TipoImpostazioni = TipoImpostazioni;
			this.CodUtente = CodUtente;
			this.Attivo = Attivo;
			this.DataAttivazione = DataAttivazione;
			this.DataDisattivazione = DataDisattivazione;
			this.CassaAvvocati = CassaAvvocati;
			this.RitenutaAcconto = RitenutaAcconto;
			this.IVA = IVA;
			this.RegimeAgevolato = RegimeAgevolato;
			this.TipoRegimeAgevolato = TipoRegimeAgevolato;
			this.BolloRegimeAgevolato = BolloRegimeAgevolato;
			this.SogliaApplicazioneBollo = SogliaApplicazioneBollo;
			this.AutorizzazioneMarcaDaBollo = AutorizzazioneMarcaDaBollo;
			this.TipoCassa = TipoCassa;
			this.ProgressivoInvio = ProgressivoInvio;
			this.ModalitaProgressivoInvio = ModalitaProgressivoInvio;
			this.CodiceRegimeFiscale = CodRegimeFiscale;
			this.FatturaElettronica = FatturaElettronica;
			this.IndirizzoPecSdi = IndirizzoPecSdi;
		}

		/// <summary>
		/// Compares the 13 tariff values of two instances by delegating to the 26-argument
		/// overload. ID, CodUtente, Attivo, the two dates, CodiceRegimeFiscale, ArticoloRegFisc and
		/// CodTipoCassa take no part, so callers that care about those must compare them
		/// themselves.
		/// </summary>
		static public bool ValoriUguali(SettingsTariffazione Settaggi, SettingsTariffazione DaConfrontare)
		{
			return
			ValoriUguali(Settaggi.CassaAvvocati, Settaggi.RitenutaAcconto, Settaggi.IVA, Settaggi.RegimeAgevolato, Settaggi.TipoRegimeAgevolato, Settaggi.BolloRegimeAgevolato,
				Settaggi.SogliaApplicazioneBollo, Settaggi.AutorizzazioneMarcaDaBollo, Settaggi.TipoCassa, Settaggi.ProgressivoInvio, Settaggi.ModalitaProgressivoInvio,
				Settaggi.FatturaElettronica, Settaggi.IndirizzoPecSdi, DaConfrontare.CassaAvvocati, DaConfrontare.RitenutaAcconto, DaConfrontare.IVA, DaConfrontare.RegimeAgevolato,
				DaConfrontare.TipoRegimeAgevolato, DaConfrontare.BolloRegimeAgevolato, DaConfrontare.SogliaApplicazioneBollo, DaConfrontare.AutorizzazioneMarcaDaBollo,
				DaConfrontare.TipoCassa, DaConfrontare.ProgressivoInvio, DaConfrontare.ModalitaProgressivoInvio, DaConfrontare.FatturaElettronica, DaConfrontare.IndirizzoPecSdi);
		}

		public bool ValoriUguali(SettingsTariffazione DaConfrontare)
		{
			return ValoriUguali(this, DaConfrontare);
		}

		/// <summary>
		/// Compares this instance's values with loose candidate values. The order of the two groups
		/// is irrelevant because every check in the static overload is a symmetric inequality.
		/// </summary>
		public bool ValoriUguali(double CassaAvvocati, double RitenutaAcconto, double IVA, bool RegimeAgevolato, TipologiaRegimeAgevolato TipoRegimeAgevolato, double BolloRegimeAgevolato,
		double SogliaApplicazioneBollo, string AutorizzazioneMarcaDaBollo, TipologiaCassa TipoCAssa, string ProgressivoInvio, long ModProgressivoInvio, bool FatturaElettronica, string IndirizzoPecSdi)
		{
			return ValoriUguali(CassaAvvocati, RitenutaAcconto, IVA, RegimeAgevolato, TipoRegimeAgevolato, BolloRegimeAgevolato, SogliaApplicazioneBollo,
				AutorizzazioneMarcaDaBollo, TipoCAssa, ProgressivoInvio, ModProgressivoInvio, FatturaElettronica, IndirizzoPecSdi, this.CassaAvvocati, this.RitenutaAcconto,
				this.IVA, this.RegimeAgevolato, this.TipoRegimeAgevolato, this.BolloRegimeAgevolato, this.SogliaApplicazioneBollo, this.AutorizzazioneMarcaDaBollo,
				this.TipoCassa, this.ProgressivoInvio, this.ModalitaProgressivoInvio, this.FatturaElettronica, this.IndirizzoPecSdi);
		}

		/// <summary>
		/// Returns false at the first pair that differs. Doubles use exact ==, so 22 and 22.0000001
		/// count as different. Strings use value equality, so null and "" also count as different.
		/// </summary>
		static public bool ValoriUguali(double CassaAvvocati, double RitenutaAcconto, double IVA, bool RegimeAgevolato, TipologiaRegimeAgevolato TipoRegimeAgevolato, double BolloRegimeAgevolato,
										double SogliaApplicazioneBollo, string AutorizzazioneMarcaDaBollo, TipologiaCassa TipoCassa, string ProgressivoInvio, long ModProgressivoInvio, bool FatturaElettronica, string PecSdi,
										double CassaAvvocati2, double RitenutaAcconto2, double IVA2, bool RegimeAgevolato2, TipologiaRegimeAgevolato TipoRegimeAgevolato2, double BolloRegimeAgevolato2,
										double SogliaApplicazioneBollo2, string AutorizzazioneMarcaDaBollo2, TipologiaCassa TipoCassa2, string ProgressivoInvio2, long ModProgressivoInvio2, bool FatturaElettronica2, string PecSdi2)
		{
			if (CassaAvvocati != CassaAvvocati2) return false;
			if (RitenutaAcconto != RitenutaAcconto2) return false;
			if (IVA != IVA2) return false;
			if (RegimeAgevolato != RegimeAgevolato2) return false;
			if (TipoRegimeAgevolato != TipoRegimeAgevolato2) return false;
			if (BolloRegimeAgevolato != BolloRegimeAgevolato2) return false;
			if (SogliaApplicazioneBollo != SogliaApplicazioneBollo2) return false;
			if (AutorizzazioneMarcaDaBollo != AutorizzazioneMarcaDaBollo2) return false;
			if (TipoCassa != TipoCassa2) return false;
			if (ProgressivoInvio != ProgressivoInvio2) return false;
			if (ModProgressivoInvio != ModProgressivoInvio2) return false;
			if (FatturaElettronica != FatturaElettronica2) return false;
			if (PecSdi != PecSdi2) return false;
			return true;
		}

		const TipologiaRegimeAgevolato DefaultTipoRegimeAgevolato = TipologiaRegimeAgevolato.Ordinario;

		/// <summary>
		/// Returns the active generic set. Through the fallback chain it may first create that set
		/// from CONFIGURAZIONE, and it returns null only if that seeding still leaves no row.
		/// </summary>
		public static SettingsTariffazione GetSettingsFatturazione_Generici()
		{
			return GetSettingsFatturazione(TipologiaImpostazioni.Generici, null, false);
		}

		/// <summary>
		/// Returns the user's active personal set, or the generic set when the user has none.
		/// </summary>
		public static SettingsTariffazione GetSettingsFatturazione_Utente(long CodUtente)
		{
			return GetSettingsFatturazione(TipologiaImpostazioni.Personali, CodUtente, false);
		}

		/// <summary>
		/// Picks the newest active row of the requested kind. A miss on Personali retries once as
		/// Generici. A miss on Generici imports from CONFIGURAZIONE and retries with
		/// RicorsioneGiàUsata = true, so the import runs at most once per call chain before null is
		/// returned. Example: user 7 with no personal row reaches Generici; if that table has no
		/// generic row either, one is seeded and then read back.
		/// </summary>
		static SettingsTariffazione GetSettingsFatturazione(TipologiaImpostazioni TipoImpostazioni, long? CodUtente, bool RicorsioneGiàUsata)
		{
			// CodUtente.Value is read only on the Personali branch, so it must be non-null for
			// personal lookups. TOP 1 with ORDER BY DataAttivazione DESC returns the newest row if
			// several are active.
			string Q1 = "SELECT TOP 1 * FROM SettingsFatturazione WHERE Attivo = TRUE " + (TipoImpostazioni == TipologiaImpostazioni.Generici ? "AND SettingsGenerici = TRUE "
																							: "AND CodUtente = " + CodUtente.Value.ToString()) + " ORDER BY DataAttivazione DESC";

			DataTable Risultato = Utilities.DbUtils.RiempiDataTable(VariabiliGlobali.strPathDatabaseAgenda, Q1);
			if (Risultato.Rows.Count > 0) return new SettingsTariffazione(Risultato.Rows[0]);
			else
			{
				if (TipoImpostazioni == TipologiaImpostazioni.Personali)
					return GetSettingsFatturazione(TipologiaImpostazioni.Generici, null, false);
				else if (TipoImpostazioni == TipologiaImpostazioni.Generici && !RicorsioneGiàUsata)
				{
					// The import's result is ignored; the retry that follows decides the outcome,
					// and with the flag set it cannot trigger another import.
					InsertIntoDatabaseSettingsGenerici_FromOldTblConfigurazione();
					return GetSettingsFatturazione(TipoImpostazioni, CodUtente, true);
				}
			}

			return null;
		}

		/// <summary>
		/// Reads one settings row by ID whether it is active or not, for example the row an invoice
		/// was issued with. Returns null when the ID is not found.
		/// </summary>
		public static SettingsTariffazione GetSettingsFatturazione(long IdSettingsTariffazione)
		{
			string Query = "SELECT TOP 1 * FROM SettingsFatturazione WHERE ID = " + IdSettingsTariffazione.ToString();
			DataTable Risultato = DbUtils.RiempiDataTable(VariabiliGlobali.strPathDatabaseAgenda, Query);
			if (Risultato.Rows.Count > 0) return new SettingsTariffazione(Risultato.Rows[0]);
			return null;
		}

		static bool InsertIntoDatabaseSettingsGenerici_FromOldTblConfigurazione()
		{
			List<DataRow> ToList = DbUtils.RiempiDataTable(VariabiliGlobali.strPathDatabaseAgenda, "SELECT [key],[value] FROM CONFIGURAZIONE").Rows.Cast<DataRow>().ToList();
			double CassaAvvocati = Convert.ToDouble(ToList.Single((Riga) => Riga.ItemArray[0].ToString().EqualsIgnoreCase("cassaAvvocati"))["value"]);
			double Iva = Convert.ToDouble(ToList.Single((Riga) => Riga.ItemArray[0].ToString().EqualsIgnoreCase("iva"))["value"]);
			double RitenutaAcconto = Convert.ToDouble(ToList.Single((Riga) => Riga.ItemArray[0].ToString().EqualsIgnoreCase("ritenutaAcconto"))["value"]);
			// This old flag becomes the RegimeAgevolato switch, while the regime type is fixed to
			// Ordinario because the old table holds no type.
			bool EsenteIvaPerRegimeAgevolato = Convert.ToBoolean(ToList.Single((Riga) => Riga.ItemArray[0].ToString().EqualsIgnoreCase("flagContribuenteMinimo"))["value"]);
            TipologiaRegimeAgevolato TipoRegimeAgevolato = TipologiaRegimeAgevolato.Ordinario;
			double BolloPerRegimeAgevolato = Convert.ToDouble(ToList.Single((Riga) => Riga.ItemArray[0].ToString().EqualsIgnoreCase("bollo"))["value"]);
			double sogliaApplicazioneBollo = Convert.ToDouble(ToList.Single((Riga) => Riga.ItemArray[0].ToString().EqualsIgnoreCase("sogliaContribuentiMinimi"))["value"]);
			string AutorizzazioneMarcaDaBollo = "";
            // Marked CreatoAutomaticamente = true. Fiscal-code strings are empty, the send counter
            // mode is 0 and e-invoicing is off, so a user must complete these values later through
            // an update.
            return InsertIntoDatabase(true, TipologiaImpostazioni.Generici, null, CassaAvvocati, RitenutaAcconto, Iva, EsenteIvaPerRegimeAgevolato, TipoRegimeAgevolato, BolloPerRegimeAgevolato, sogliaApplicazioneBollo, AutorizzazioneMarcaDaBollo, "", "", "", TipologiaCassa.CASAGIT, "", 0, false, "sdi01@pec.fatturapa.it");
		}


		/// <summary>
		/// Writes a new active set as three queries in a fixed order. Current active rows of the
		/// same kind are deactivated first, so the new row is not hit by that UPDATE. The insert
		/// follows. Cleanup runs last so that the row just deactivated is deleted when no invoice
		/// references it. Queries and Parametri must stay index-aligned, one parameter list per
		/// query.
		/// </summary>
		static bool InsertIntoDatabase(bool CreatoAutomaticamente, TipologiaImpostazioni TipoImpostazioni, long? CodUtente, double CassaAvvocati, double RitenutaAcconto, double IVA, bool RegimeAgevolato,
									TipologiaRegimeAgevolato TipoRegimeAgevolato, double BolloRegimeAgevolato, double SogliaApplicazioneBollo, string AutorizzazioneMarcaDaBollo, string CodRegimeFiscale,
									string ArticoloRegFisc, string CodTipoCassa, TipologiaCassa Ente, string ProgressivoInvio, long ModProgressivoInvio, bool FatturaElettronica, string IndirizzoPecSdi)
		{
			// One timestamp is used both as the old row's DataDisattivazione and as the new row's
			// DataAttivazione, so the two periods meet exactly.
			DateTime Adesso = DbUtils.GetDateWithoutMilliseconds(DateTime.Now);

			List<string> Queries = new List<string>(2);
			List<List<OleDbParameter>> Parametri = new List<List<OleDbParameter>>(2);

			Queries.Add(GetQueryDisattivazioneSettingsAttuali(TipoImpostazioni));
			Parametri.Add(GetParameteriQueryDisattivazioneSettingsAttuali(CodUtente, Adesso));

            Queries.Add("INSERT INTO SettingsFatturazione " +
                "(CodUtente, SettingsGenerici, Attivo, DataAttivazione, DataDisattivazione, CassaAvvocati, RitenutaAcconto, IVA, RegimeAgevolato, TipoRegimeAgevolato, BolloRegimeAgevolato, SogliaApplicazioneBollo, CreatoAutomaticamente, AutorizzazioneMarcaDaBollo, " +
                "fattelCodRegimeFiscale, fattelArticoloRegFisc, fattelCodTipoCassa, fattelEnte, fattelProgressivoInvio, fattelModalitaProgressivoInvio, FlagFatturaElettronica, fattelIndirizzoPecSdi) " +
                "VALUES (@CodUtente, @SettingsGenerici, @Attivo, @DataAttivazione, @DataDisattivazione, @CassaAvvocati, @RitenutaAcconto, @IVA, @RegimeAgevolato, @TipoRegimeAgevolato, " +
                "@BolloRegimeAgevolato, @SogliaApplicazioneBollo, @CreatoAutomaticamente, @AutorizzazioneMarcaDaBollo, @fattelCodRegimeFiscale, @fattelArticoloRegFisc, @fattelCodTipoCassa, @fattelEnte, @fattelProgressivoInvio, @fattelModalitaProgressivoInvio, @FlagFatturaElettronica, @fattelIndirizzoPecSdi)");

			// OleDb binds parameters by position, not by name, so the order of these Add calls
			// must match the order of the placeholders in the VALUES clause.
			List<OleDbParameter> _Parametri = new List<OleDbParameter>(18);

			// A generic row stores DBNull in CodUtente; the cleanup query relies on this when it
			// selects generic rows with CodUtente IS NULL.
			_Parametri.Add(new OleDbParameter("CodUtente", (TipoImpostazioni == TipologiaImpostazioni.Personali) ? CodUtente.Value : (object)DBNull.Value));
			_Parametri.Add(new OleDbParameter("SettingsGenerici", (TipoImpostazioni == TipologiaImpostazioni.Generici)));
			_Parametri.Add(new OleDbParameter("Attivo", true));
			_Parametri.Add(new OleDbParameter("DataAttivazione", Adesso));
			_Parametri.Add(new OleDbParameter("DataDisattivazione", DBNull.Value));
			_Parametri.Add(new OleDbParameter("CassaAvvocati", CassaAvvocati));
			_Parametri.Add(new OleDbParameter("RitenutaAcconto", RitenutaAcconto));
			_Parametri.Add(new OleDbParameter("IVA", IVA));
			_Parametri.Add(new OleDbParameter("RegimeAgevolato", RegimeAgevolato));
			_Parametri.Add(new OleDbParameter("TipoRegimeAgevolato", (short)TipoRegimeAgevolato));
			_Parametri.Add(new OleDbParameter("BolloRegimeAgevolato", BolloRegimeAgevolato));
			_Parametri.Add(new OleDbParameter("SogliaApplicazioneBollo", SogliaApplicazioneBollo));
			_Parametri.Add(new OleDbParameter("CreatoAutomaticamente", CreatoAutomaticamente));
			_Parametri.Add(new OleDbParameter("AutorizzazioneMarcaDaBollo", AutorizzazioneMarcaDaBollo));
			_Parametri.Add(new OleDbParameter("fattelCodRegimeFiscale", CodRegimeFiscale));
			_Parametri.Add(new OleDbParameter("fattelArticoloRegFisc", ArticoloRegFisc));
			_Parametri.Add(new OleDbParameter("fattelCodTipoCassa", CodTipoCassa));
			_Parametri.Add(new OleDbParameter("fattelEnte", (short)Ente));
			_Parametri.Add(new OleDbParameter("fattelProgressivoInvio", ProgressivoInvio));
			_Parametri.Add(new OleDbParameter("fattelModalitaProgressivoInvio", ModProgressivoInvio));
			_Parametri.Add(new OleDbParameter("FlagFatturaElettronica", FatturaElettronica));
			_Parametri.Add(new OleDbParameter("fattelIndirizzoPecSdi", IndirizzoPecSdi));

			Parametri.Add(_Parametri);

			// The cleanup query takes no parameters, but it still gets an empty list so the two
			// lists keep matching indexes.
			Queries.Add(GetQueryPuliziaRecordInutili(TipoImpostazioni, CodUtente));
			Parametri.Add(GetParametriQueryPuliziaRecordInutili());

			return DbUtils.EseguiQueryMultiple(VariabiliGlobali.strPathDatabaseAgenda, Queries, Parametri);
		}

		public static bool AggiornaSettingsAttuali_Generici(double CassaAvvocati, double RitenutaAcconto, double IVA, bool RegimeAgevolato, TipologiaRegimeAgevolato TipoRegimeAgevolato, double BolloRegimeAgevolato, double SogliaApplicazioneBollo,
													string AutorizzazioneMarcaDaBollo, string CodRegimeFiscale, string ArticoloRegFisc, string CodTipoCassa, TipologiaCassa Ente, string ProgressivoInvio, long ModProgressivoInvio, bool FatturaElettronica, string IndirizzoPecSdi)
		{
			return AggiornaSettingsAttuali(TipologiaImpostazioni.Generici, null, CassaAvvocati, RitenutaAcconto, IVA, RegimeAgevolato, TipoRegimeAgevolato, BolloRegimeAgevolato, SogliaApplicazioneBollo,
										AutorizzazioneMarcaDaBollo, CodRegimeFiscale, ArticoloRegFisc, CodTipoCassa, Ente, ProgressivoInvio, ModProgressivoInvio, FatturaElettronica, IndirizzoPecSdi);
		}

		public static bool AggiornaSettingsAttuali_Utente(long CodUtente, double CassaAvvocati, double RitenutaAcconto, double IVA, bool RegimeAgevolato, TipologiaRegimeAgevolato TipoRegimeAgevolato, double BolloRegimeAgevolato, double SogliaApplicazioneBollo,
													string AutorizzazioneMarcaDaBollo, string CodRegimeFiscale, string ArticoloRegFisc, string CodTipoCassa, TipologiaCassa Ente, string ProgressivoInvio, long ModProgressivoInvio, bool FatturaElettronica, string IndirizzoPecSdi)
		{
			return AggiornaSettingsAttuali(TipologiaImpostazioni.Personali, CodUtente, CassaAvvocati, RitenutaAcconto, IVA, RegimeAgevolato, TipoRegimeAgevolato, BolloRegimeAgevolato, SogliaApplicazioneBollo,
										AutorizzazioneMarcaDaBollo, CodRegimeFiscale, ArticoloRegFisc, CodTipoCassa, Ente, ProgressivoInvio, ModProgressivoInvio, FatturaElettronica, IndirizzoPecSdi);
		}

		/// <summary>
		/// Returns false without writing when the new values equal the current ones. The three
		/// fiscal-code strings are compared here because ValoriUguali leaves them out. For a user
		/// without a personal set, GetSettingsFatturazione returns the generic set, so values
		/// identical to the generic set do not create a personal row.
		/// </summary>
		static bool AggiornaSettingsAttuali(TipologiaImpostazioni TipoImpostazioni, long? CodUtente, double CassaAvvocati, double RitenutaAcconto, double IVA, bool RegimeAgevolato, TipologiaRegimeAgevolato TipoRegimeAgevolato, double BolloRegimeAgevolato, double SogliaApplicazioneBollo,
													string AutorizzazioneMarcaDaBollo, string CodRegimeFiscale, string ArticoloRegFisc, string CodTipoCassa, TipologiaCassa Ente, string ProgressivoInvio, long ModProgressivoInvio, bool FatturaElettronica, string IndirizzoPecSdi)
		{
			SettingsTariffazione SettingsAttuali = GetSettingsFatturazione(TipoImpostazioni, CodUtente, false);
			if (SettingsAttuali.ValoriUguali(CassaAvvocati, RitenutaAcconto, IVA, RegimeAgevolato, TipoRegimeAgevolato, BolloRegimeAgevolato, SogliaApplicazioneBollo,
											AutorizzazioneMarcaDaBollo, Ente, ProgressivoInvio, ModProgressivoInvio, FatturaElettronica, IndirizzoPecSdi) && CodRegimeFiscale == SettingsAttuali.CodiceRegimeFiscale
				&& ArticoloRegFisc == SettingsAttuali.ArticoloRegFisc && CodTipoCassa == SettingsAttuali.CodTipoCassa) return false;
			return InsertIntoDatabase(false, TipoImpostazioni, CodUtente, CassaAvvocati, RitenutaAcconto, IVA, RegimeAgevolato, TipoRegimeAgevolato, BolloRegimeAgevolato, SogliaApplicazioneBollo,
										AutorizzazioneMarcaDaBollo, CodRegimeFiscale, ArticoloRegFisc, CodTipoCassa, Ente, ProgressivoInvio, ModProgressivoInvio, FatturaElettronica, IndirizzoPecSdi);
		}

		public static bool DisattivaSettingsAttuali_Utente(long CodUtente)
		{
			return DisattivaSettingsAttuali(TipologiaImpostazioni.Personali, CodUtente);
		}

		/// <summary>
		/// Deactivates the active set and cleans up, without inserting a replacement. After this
		/// call a personal lookup for that user falls back to the generic set.
		/// </summary>
		static bool DisattivaSettingsAttuali(TipologiaImpostazioni TipoImpostazioni, long? CodUtente)
		{
			List<string> Queries = new List<string>(2);
			List<List<OleDbParameter>> Parametri = new List<List<OleDbParameter>>(2);

			Queries.Add(GetQueryDisattivazioneSettingsAttuali(TipoImpostazioni));
			Parametri.Add(GetParameteriQueryDisattivazioneSettingsAttuali(CodUtente, DateTime.Now));

			Queries.Add(GetQueryPuliziaRecordInutili(TipoImpostazioni, CodUtente));
			Parametri.Add(GetParametriQueryPuliziaRecordInutili());

			return DbUtils.EseguiQueryMultiple(VariabiliGlobali.strPathDatabaseAgenda, Queries, Parametri);
		}

		/// <summary>
		/// Matches only rows with Attivo = TRUE, so rows deactivated earlier keep their original
		/// DataDisattivazione.
		/// </summary>
		static string GetQueryDisattivazioneSettingsAttuali(TipologiaImpostazioni TipoImpostazioni)
		{
			return "UPDATE SettingsFatturazione SET Attivo = FALSE, DataDisattivazione = @DataDisattivazione WHERE Attivo = TRUE " +
			(TipoImpostazioni == TipologiaImpostazioni.Generici ? " AND SettingsGenerici = TRUE " : " AND CodUtente = @CodUtente");
		}

		static List<OleDbParameter> GetParameteriQueryDisattivazioneSettingsAttuali(long? CodUtente, DateTime Adesso)
		{
			return new List<OleDbParameter>(2) { new OleDbParameter("DataDisattivazione", DbUtils.GetDateWithoutMilliseconds(Adesso)), new OleDbParameter("CodUtente", CodUtente ?? (object)DBNull.Value) };
		}

		/// <summary>
		/// Builds a DELETE limited to one user (CodUtente = n) or to the generic rows (CodUtente IS
		/// NULL). It always spares IDs referenced by FattureParcelle, so invoices keep the settings
		/// they were issued with. Example: Personali, user 5, default flag gives WHERE CodUtente =
		/// 5 AND Attivo = FALSE AND ID NOT IN (...).
		/// </summary>
		static string GetQueryPuliziaRecordInutili(TipologiaImpostazioni TipoImpostazioni, long? CodUtente, bool SoloSeDisattivati = true)
		{
			return "DELETE FROM SettingsFatturazione WHERE CodUtente " + (TipoImpostazioni == TipologiaImpostazioni.Personali ? " = " + CodUtente.Value.ToString() : " IS NULL ") +
				(SoloSeDisattivati ? " AND Attivo = FALSE " : "") + " AND ID NOT IN (SELECT DISTINCT IdSettingsFatturazione FROM FattureParcelle)";
		}

		/// <summary>
		/// Passes SoloSeDisattivati = false, so the active row of the user is deleted as well,
		/// still sparing rows used by invoices. The query is only returned as text, for the caller
		/// to run.
		/// </summary>
		public static string GetQueryPuliziaRecord_PerEliminazioneUtente(long CodUtente)
		{
			return GetQueryPuliziaRecordInutili(TipologiaImpostazioni.Personali, CodUtente, false);
		}

		static List<OleDbParameter> GetParametriQueryPuliziaRecordInutili()
		{
			return new List<OleDbParameter>();
		}

		#region Funzioni di supporto

		public enum TipologiaImpostazioni { Personali = 0, Generici = 1 }

		/// <summary>
		/// The short values are stored in fattelEnte. Vuoto is -1 and the others count up from 0 in
		/// declaration order, so inserting a member mid-list would change the meaning of stored
		/// rows. The Description text is the code tied to each member.
		/// </summary>
		public enum TipologiaCassa : short
		{
			[Description("")]
			Vuoto = -1,
			[Description("CASSAFORENSE")]
			CassaForenze = 0,//	Cassa nazionale di previdenza e assistenza forense
			[Description("CNPADC")]
			CNPADC,//	                Cassa nazionale di previdenza e assistenza a favore dei dottori commmercialisti
			[Description("CIPAG")]
			CIPAG,//	                        Cassa italiana di previdenza e assistenza a favore dei geometri
			[Description("INARCASSA")]
			INARCASSA,//	                        Cassa nazionale di previdenza e assistenza a favore degli ingegneri e architetti
			[Description("CASSA NOTARIATO")]
			CassaNotariato,
			[Description("CASSA RAGIONIERI")]
			CassaRagionieri,//	        Cassa italiana di previdenza e assistenza a favore dei ragionieri e periti commerciali
			[Description("ENPACL")]
			ENPACL,//	                        Ente nazionale di previdenza e assistenza a favore dei consulenti del lavoro
			[Description("ENPAM")]
			ENPAM,//	                        Ente nazionale di previdenza e assistenza medici
			[Description("ENPAV")]
			ENPAV,//	                        Ente nazionale di previdenza e assistenza veterinari
			[Description("INPGI")]
			INPGI,//	                        Istituto nazionale di previdenza dei giornalisti italiani "Giovanni Amendola"
			[Description("CASAGIT")]
			CASAGIT,//						Cassa Autonoma di Assistenza e Integrativa dei Giornalisti Italiani
			[Description("EPPI")]
			EPPI,//	                                Ente di previdenza dei periti industriali e dei periti industriali laureati
			[Description("EPAP")]
			EPAP,
			[Description("ENPAB")]
			ENPAB,//	                        Ente nazionale di previdenza e assistenza per i biologi
			[Description("ENPAPI")]
			ENPAPI,
			[Description("ENPAP")]
			ENPAP,//	                        Ente nazionale di previdenza e assistenza della professione di psicologo
			[Description("INPS")]
			INPS,
		}

		/// <summary>
		/// The explicit short values are what the TipoRegimeAgevolato column stores, and each
		/// Description holds a display label for the regime.
		/// </summary>
		public enum TipologiaRegimeAgevolato : short
		{
			[Description("Ordinario")]
			Ordinario = 0,
			[Description("Vantaggio DL 98/2011")]
			Vantaggio = 1,
			[Description("Forfettario L 190/2014")]
			Forfetario = 2,
			[Description("Contr.Min. L 244/2007")]
			Minimi = 3,
			[Description("Iva cassa DL 83/2012")]
			IvaPerCassa = 4,
		}

		/// <summary>
		/// Returns the exemption note for the given regime: text for Vantaggio and Forfetario, and
		/// an empty string for Ordinario, Minimi, IvaPerCassa and any other value. Only the
		/// argument is used, not this instance's TipoRegimeAgevolato.
		/// </summary>
		public string GetStringaFattura(TipologiaRegimeAgevolato TipologiaContribuente)
		{
			switch (TipologiaContribuente)
			{
				case TipologiaRegimeAgevolato.Vantaggio:
					return "Operazione senza l’applicazione dell’IVA ai sensi dell’art. 1, comma 100, della L. n. 244/2007, regime fiscale di vantaggio dell’imprenditoria giovanile e per i lavoratori in mobilità ex artt. 27 commi 1 e 2 D.L. 98/2011";
				case TipologiaRegimeAgevolato.Forfetario:
					return "Operazione senza applicazione dell’IVA ai sensi dell’art. 1, comma 58, della L. 190/2014";
			}

			return "";
		}

		#endregion
	}
}
