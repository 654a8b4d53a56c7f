/*
 * Loads, inserts, updates and deletes payment rows of the FattureParcelle_Pagamenti table in the
 * Agenda database, and maps each row to a Pagamento through the DataRow constructor. Every
 * GetPagamenti overload goes through one private query builder, which filters by invoice ids, by a
 * CodPratica subquery, or not at all. Static helpers sum amounts over a list of payments,
 * optionally leaving one payment out, and round the remaining amounts to two decimals. CreaReport
 * totals invoices and their received payments by report type, adding a general-expenses figure
 * parsed from each invoice's text.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Linq;
using Utilities;

namespace Agenda
{
	public class Pagamento
	{
		public Int64 ID;
		public Int64 IdFattura;
		public DateTime DataPagamento;
		public string Note;
		public double ImportoPagato;
		public double? ImportoCassaAvvocati;
		public double? ImportoIVA;
		public double? ImportoImponibile;
		public double? ImportoSpeseEsenti;
		public double? ImportoRitenutaAcconto;

		/// <summary>
		/// ID, IdFatturaParcella, DataPagamento and ImportoPagato go straight through Convert, so
		/// those columns must hold values, because Convert throws on DBNull. Note becomes an empty
		/// string when the column is DBNull. The five optional amounts go through DbUtils into
		/// nullable fields.
		/// </summary>
		public Pagamento(DataRow RecordDb)
		{
			ID = Convert.ToInt64(RecordDb["ID"]);
			IdFattura = Convert.ToInt64(RecordDb["IdFatturaParcella"]);
			DataPagamento = Convert.ToDateTime(RecordDb["DataPagamento"]);
			Note = RecordDb["Note"].ToString();
			ImportoPagato = Convert.ToDouble(RecordDb["ImportoPagato"]);
			ImportoCassaAvvocati = DbUtils.GetDoubleOrNullFromDb(RecordDb["ImportoCassaAvvocati"]);
			ImportoIVA = DbUtils.GetDoubleOrNullFromDb(RecordDb["ImportoIVA"]);
			ImportoImponibile = DbUtils.GetDoubleOrNullFromDb(RecordDb["ImportoImponibile"]);
			ImportoSpeseEsenti = DbUtils.GetDoubleOrNullFromDb(RecordDb["ImportoSpeseEsenti"]);
			ImportoRitenutaAcconto = DbUtils.GetDoubleOrNullFromDb(RecordDb["ImportoRitenutaAcconto"]);
		}

		/// <summary>
		/// A non-empty IdFatture list takes priority, and CodPratica is used only when that list is
		/// null or empty. With neither, every payment in the table is returned. For example, ids
		/// {3,7} give "WHERE IdFatturaParcella IN (3,7)". Rows always come back ordered by invoice
		/// id.
		/// </summary>
		private static List<Pagamento> GetPagamentiFatture(List<Int64> IdFatture, Int64? CodPratica)
		{
			string Query = "SELECT * FROM FattureParcelle_Pagamenti ";
			if (IdFatture != null && IdFatture.Count > 0)
			{
				Query += " WHERE IdFatturaParcella IN (" + string.Join(",", IdFatture) + ") ";
			}
			else if (CodPratica != null)
			{
				Query += " WHERE IdFatturaParcella IN (SELECT ID FROM FattureParcelle WHERE CodPratica = " + CodPratica.Value.ToString() + ") ";
			}
			Query += " ORDER BY IdFatturaParcella ASC ";
			DataTable TabellaPagamenti = DbUtils.RiempiDataTable(Utilities.VariabiliGlobali.strPathDatabaseAgenda, Query, null, false);

			List<Pagamento> Pagamenti = new List<Pagamento>(TabellaPagamenti.Rows.Count);
			foreach (DataRow Riga in TabellaPagamenti.Rows)
			{
				Pagamenti.Add(new Pagamento(Riga));
			}
			return Pagamenti;
		}

		public static List<Pagamento> GetPagamenti(List<Int64> IdFatture)
		{
			return GetPagamentiFatture(IdFatture, null);
		}

		public static List<Pagamento> GetPagamenti(Int64 IdFattura)
		{
			return GetPagamentiFatture(new List<Int64>() { IdFattura }, null);
		}

		public static List<Pagamento> GetPagamenti()
		{
			return GetPagamentiFatture(null, null);
		}

		/// <summary>
		/// Int64 and long are the same type, so a plain long argument binds to the IdFattura
		/// overload; this one is picked only for a long? argument. A null CodPratica returns every
		/// payment.
		/// </summary>
		public static List<Pagamento> GetPagamenti(long? CodPratica)
		{
			return GetPagamentiFatture(null, CodPratica);
		}

		public static bool DeleteFromDatabase(Int64 IdFattura, List<Pagamento> PagamentiDaEliminare)
		{
			List<Int64> IdPagamenti = PagamentiDaEliminare.Select((Pagamento pag) => { return pag.ID; }).ToList();
			return DeleteFromDatabase(IdFattura, IdPagamenti);
		}

		/// <summary>
		/// An empty id list returns success without touching the database, which also avoids
		/// building an empty "IN ()" clause.
		/// </summary>
		public static bool DeleteFromDatabase(Int64 IdFattura, List<Int64> IdPagamenti)
		{
			if (IdPagamenti.Count == 0) // Niente da eliminare
			{
				return true;
			}
			return DbUtils.EseguiQueryOrGiveFalse(Utilities.VariabiliGlobali.strPathDatabaseAgenda, GetQueryEliminazionePagamenti(IdFattura, IdPagamenti), null, false, false);
		}

		/// <summary>
		/// With IdPagamenti null the statement deletes every payment of the invoice. With a list it
		/// deletes only those ids within that invoice; for example, (12, [4,5]) gives "... = 12 AND
		/// ID IN (4,5)".
		/// </summary>
		public static string GetQueryEliminazionePagamenti(Int64 IdFattura, List<Int64> IdPagamenti = null)
		{
			string Query = "DELETE FROM FattureParcelle_Pagamenti WHERE IdFatturaParcella = " + IdFattura.ToString();
			if (IdPagamenti != null)
			{
				Query += " AND ID IN (" + string.Join(",", IdPagamenti) + ")";
			}
			return Query;
		}

		/// <summary>
		/// OleDb binds parameters by position, not by name, so the Parametri list must follow the
		/// placeholder order of the VALUES clause. The date is passed through
		/// GetDateWithoutMilliseconds and null amounts are converted to DbNull. Any exception is
		/// logged under FatturazioneTariffario and then rethrown to the caller.
		/// </summary>
		public static bool InsertIntoDatabase(Int64 IdFatturaParcella, double ImportoPagato, DateTime DataPagamento, string Note, double? ImportoCassaAvvocati, double? ImportoIVA, double? ImportoImponibile, double? ImportoSpeseEsenti, double? ImportoRitenutaAcconto)
		{
			string Query = "INSERT INTO FattureParcelle_Pagamenti (IdFatturaParcella, ImportoPagato, DataPagamento, [Note], ImportoCassaAvvocati, ImportoIVA, ImportoImponibile, ImportoSpeseEsenti, ImportoRitenutaAcconto) " +
				"VALUES (@IdFatturaParcella, @ImportoPagato, @DataPagamento, @Note, @ImportoCassaAvvocati, @ImportoIVA, @ImportoImponibile, @ImportoSpeseEsenti, @ImportoRitenutaAcconto)";
			List<OleDbParameter> Parametri = new List<OleDbParameter>(20);
			Parametri.Add(new OleDbParameter("IdFatturaParcella", IdFatturaParcella));
			Parametri.Add(new OleDbParameter("ImportoPagato", ImportoPagato));
			Parametri.Add(new OleDbParameter("DataPagamento", DbUtils.GetDateWithoutMilliseconds(DataPagamento)));
			Parametri.Add(new OleDbParameter("Note", Note));
			Parametri.Add(new OleDbParameter("ImportoCassaAvvocati", DbUtils.GetDoubleOrDbNull(ImportoCassaAvvocati)));
			Parametri.Add(new OleDbParameter("ImportoIVA", DbUtils.GetDoubleOrDbNull(ImportoIVA)));
			Parametri.Add(new OleDbParameter("ImportoImponibile", DbUtils.GetDoubleOrDbNull(ImportoImponibile)));
			Parametri.Add(new OleDbParameter("ImportoSpeseEsenti", DbUtils.GetDoubleOrDbNull(ImportoSpeseEsenti)));
			Parametri.Add(new OleDbParameter("ImportoRitenutaAcconto", DbUtils.GetDoubleOrDbNull(ImportoRitenutaAcconto)));
			try
			{
				return DbUtils.EseguiQueryOrGiveFalse(Utilities.VariabiliGlobali.strPathDatabaseAgenda, Query, Parametri, false, false);
			}
			catch (Exception ex)
			{
				GestioneErrori.WriteLogError(Utilities.VarUtilities.LogType.FatturazioneTariffario, ex, false);
				throw;
			}
		}

		public static bool UpdateIntoDatabase(Int64 IdPagamento, double ImportoPagato, DateTime DataPagamento, string Note, double? ImportoCassaAvvocati, double? ImportoIVA, double? ImportoImponibile, double? ImportoSpeseEsenti, double? ImportoRitenutaAcconto)
		{
			string Query = "UPDATE FattureParcelle_Pagamenti SET ImportoPagato = @ImportoPagato, DataPagamento = @DataPagamento, [Note] = @Note, ImportoCassaAvvocati = @ImportoCassaAvvocati, " +
				"ImportoIVA = @ImportoIVA, ImportoImponibile = @ImportoImponibile, ImportoSpeseEsenti = @ImportoSpeseEsenti, ImportoRitenutaAcconto = @ImportoRitenutaAcconto WHERE ID = @ID";
			List<OleDbParameter> Parametri = new List<OleDbParameter>(20);
			Parametri.Add(new OleDbParameter("ImportoPagato", ImportoPagato));
			Parametri.Add(new OleDbParameter("DataPagamento", DbUtils.GetDateWithoutMilliseconds(DataPagamento)));
			Parametri.Add(new OleDbParameter("Note", Note));
			Parametri.Add(new OleDbParameter("ImportoCassaAvvocati", DbUtils.GetDoubleOrDbNull(ImportoCassaAvvocati)));
			Parametri.Add(new OleDbParameter("ImportoIVA", DbUtils.GetDoubleOrDbNull(ImportoIVA)));
			Parametri.Add(new OleDbParameter("ImportoImponibile", DbUtils.GetDoubleOrDbNull(ImportoImponibile)));
			Parametri.Add(new OleDbParameter("ImportoSpeseEsenti", DbUtils.GetDoubleOrDbNull(ImportoSpeseEsenti)));
			Parametri.Add(new OleDbParameter("ImportoRitenutaAcconto", DbUtils.GetDoubleOrDbNull(ImportoRitenutaAcconto)));
			// @ID is the last placeholder in the statement, so with positional binding its
			// parameter has to be added last.
			Parametri.Add(new OleDbParameter("ID", IdPagamento));
			try
			{
				return DbUtils.EseguiQueryOrGiveFalse(Utilities.VariabiliGlobali.strPathDatabaseAgenda, Query, Parametri, false, false);
			}
			catch (Exception ex)
			{
				GestioneErrori.WriteLogError(Utilities.VarUtilities.LogType.FatturazioneTariffario, ex, false);
				throw;
			}
		}

		/// <summary>
		/// A null list gives 0. Otherwise the ImportoPagato values are summed, skipping the payment
		/// with the excluded id if one is given.
		/// </summary>
		public static double GetTotalePagato(List<Pagamento> Pagamenti, long? IdPagamentoDaEscludere)
		{
			if (Pagamenti == null)
			{
				return 0;
			}
			return GetPagamentiDaConsiderare(Pagamenti, IdPagamentoDaEscludere).Sum((Pagamento pag) => { return pag.ImportoPagato; });
		}

		/// <summary>
		/// For example, a total of 1000 with payments of 300 and 250 gives 450, and excluding the
		/// 250 payment's id gives 700. The difference is rounded to two decimals by
		/// ArrotondaDoubleDueCifre.
		/// </summary>
		public static double GetImportoAncoraDaPagare(double TotaleFattura, List<Pagamento> Pagamenti, long? IdPagamentoDaEscludere)
		{
			double TotalePagato = GetTotalePagato(Pagamenti, IdPagamentoDaEscludere);
			return Utilita.ArrotondaDoubleDueCifre(TotaleFattura - TotalePagato);
		}

		/// <summary>
		/// A null invoice total counts as 0. Payments whose ImportoSpeseEsenti is null add nothing
		/// to the amount paid so far.
		/// </summary>
		public static double GetSpeseEsentiAncoraDaPagare(double? TotaleSpeseEsentiFattura, List<Pagamento> Pagamenti, long? IdPagamentoDaEscludere)
		{
			if (TotaleSpeseEsentiFattura == null)
			{
				TotaleSpeseEsentiFattura = 0;
			}
			double SpeseEsentiPagateFinora = GetSpeseEsentiPagateFinora(Pagamenti, IdPagamentoDaEscludere);
			return Utilita.ArrotondaDoubleDueCifre(TotaleSpeseEsentiFattura.Value - SpeseEsentiPagateFinora);
		}

		public static double GetSpeseEsentiPagateFinora(List<Pagamento> Pagamenti, long? IdPagamentoDaEscludere)
		{
			return GetPagamentiDaConsiderare(Pagamenti, IdPagamentoDaEscludere).Where((Pagamento pag) => { return pag.ImportoSpeseEsenti != null; }).Sum((Pagamento pag) => { return pag.ImportoSpeseEsenti.Value; });
		}

		/// <summary>
		/// When an id is given, a new filtered list is returned. Otherwise the caller's own list
		/// instance comes back, so changing the result changes the input.
		/// </summary>
		public static List<Pagamento> GetPagamentiDaConsiderare(List<Pagamento> Pagamenti, long? IdPagamentoDaEscludere)
		{
			if (IdPagamentoDaEscludere != null)
			{
				return Pagamenti.Where((Pagamento pag) => { return pag.ID != IdPagamentoDaEscludere.Value; }).ToList();
			}
			return Pagamenti;
		}

		/// <summary>
		/// ListaFatt keeps invoices of the effective types for this holder, dated inside the period
		/// by day with both ends included, sorted by date. The holder test uses long? equality, so
		/// a null CodIntestatario matches invoices whose holder is null. PerCompetenza leaves
		/// ListaPagamenti empty, so its totals come from invoices alone.
		/// </summary>
		public static ReportPagamenti CreaReport(ReportPagamenti.TipologiaReport TipoReport, DateTime PeriodoDal, DateTime PeriodoFine, long? CodIntestatario, List<Fattura> Fatture)
		{
			string RiepilogoFatture = "";
			List<Fattura> ListaFatt = Fatture.Where((Fattura fatt) =>
			{
				if (Fattura.GetTipiEffettiviDiFatture().Contains(fatt.Tipo))
				{
					if ((fatt.CodIntestatario == CodIntestatario) && (PeriodoDal.Date <= fatt.Data.Date && fatt.Data.Date <= PeriodoFine.Date))
					{
						return true;
					}
				}
				return false;
			}).OrderBy((Fattura fatt) => { return fatt.Data; }).ToList();
			List<Pagamento> ListaPagamenti = new List<Pagamento>();

			if (TipoReport == ReportPagamenti.TipologiaReport.PerCompetenza)
			{
				// With 3 invoices the text becomes "Sono state emesse 3 fatture: dalla numero X
				// alla numero Y", where X and Y are the earliest and latest by date. With none it
				// stays empty.
				if (ListaFatt.Count == 1)
				{
					Fattura Single = ListaFatt.First();
					RiepilogoFatture = "E' stata emessa 1 " + Single.TipologiaToString() + "   (" + Single.GetNumeroAnnoFattura() + ")";
				}
				else if (ListaFatt.Count > 1)
				{
					RiepilogoFatture = "Sono state emesse " + ListaFatt.Count + " fatture: dalla numero " + ListaFatt.First().GetNumeroAnnoFattura() + " alla numero " + ListaFatt.Last().GetNumeroAnnoFattura();
				}
			}
			else if (TipoReport == ReportPagamenti.TipologiaReport.PerCassa)
			{
				// Payments are taken from every invoice of the holder in Fatture, whatever its
				// date or type. They are filtered by payment date only later. The invoice list
				// then keeps only advance invoices whose amounts are filled in.
				ListaPagamenti = Fatture.Where((Fattura fatt) => { return fatt.CodIntestatario == CodIntestatario; }).SelectMany((Fattura fatt) => { return fatt.PagamentiRicevuti; }).ToList();
				ListaFatt = ListaFatt.Where((Fattura fatt) => { return fatt.Tipo == Fattura.Tipologia.FatturaDiAcconto && fatt.ImportiValorizzati(); }).ToList();
			}

			// Null means there is nothing to report, and callers must handle it.
			if (ListaPagamenti.Count == 0 && ListaFatt.Count == 0)
			{
				return null;
			}

			ReportPagamenti Report = new ReportPagamenti(RiepilogoFatture);
			// Only payments dated inside the period by day, both ends included, add to the totals.
			// Null amounts are skipped.
			ListaPagamenti.Where((Pagamento paym) => { return PeriodoDal.Date <= paym.DataPagamento.Date && paym.DataPagamento.Date <= PeriodoFine.Date; }).ToList().ForEach((Pagamento pagament) =>
			{
				if (pagament.ImportoImponibile != null)
				{
					Report.ImportoImponibile += pagament.ImportoImponibile.Value;
				}
				if (pagament.ImportoSpeseEsenti != null)
				{
					Report.ImportoSpeseEsenti += pagament.ImportoSpeseEsenti.Value;
				}
				if (pagament.ImportoCassaAvvocati != null)
				{
					Report.ImportoCassaAvvocati += pagament.ImportoCassaAvvocati.Value;
				}
				if (pagament.ImportoIVA != null)
				{
					Report.ImportoIVA += pagament.ImportoIVA.Value;
				}
				if (pagament.ImportoRitenutaAcconto != null)
				{
					Report.ImportoRitenutaAcconto += pagament.ImportoRitenutaAcconto.Value;
				}
			});
			// Invoice amounts add onto the payment totals. General expenses come only from
			// invoices, never from payments.
			ListaFatt.ForEach((Fattura fattura) =>
			{
				if (fattura.ImportoImponibile != null)
				{
					Report.ImportoImponibile += fattura.ImportoImponibile.Value;
				}
				if (fattura.ImportoSpeseEsenti != null)
				{
					Report.ImportoSpeseEsenti += fattura.ImportoSpeseEsenti.Value;
				}
				if (fattura.ImportoCassaAvvocati != null)
				{
					Report.ImportoCassaAvvocati += fattura.ImportoCassaAvvocati.Value;
				}
				if (fattura.ImportoIVA != null)
				{
					Report.ImportoIVA += fattura.ImportoIVA.Value;
				}
				if (fattura.ImportoRitenutaAcconto != null)
				{
					Report.ImportoRitenutaAcconto += fattura.ImportoRitenutaAcconto.Value;
				}
				Report.ImportoSpeseGenerali += GetImportoSpesaGenerale(fattura);
			});
			return Report;
		}

		/// <summary>
		/// Splits the text on CR and LF and looks for lines starting, case-insensitively, with a
		/// literal backslash followed by "tab spese generali". For each match it takes the second
		/// backslash-separated segment, so the last match wins. For example, "\tab Spese
		/// generali\tab 1.234,50" yields "tab 1.234,50", which becomes "1234,50" after "tab" and
		/// the dots are removed. Double.Parse reads that by the current culture. With no match the
		/// value is "0", and a string that cannot be parsed throws.
		/// </summary>
		private static double GetImportoSpesaGenerale(Fattura Invoice)
		{
			string ValoreDaConvertireInDouble = "0";
			List<string> Tabulatori = new List<string>(Invoice.Testo.Split(("\r\n").ToCharArray(), StringSplitOptions.RemoveEmptyEntries));
			foreach (string Tabulatore in Tabulatori)
			{
				if (Tabulatore.ToLower().StartsWith("\\tab spese generali"))
				{
					List<string> tab = new List<string>(Tabulatore.Split(("\\").ToCharArray(), StringSplitOptions.RemoveEmptyEntries));
					if (tab.Count > 1)
					{
						ValoreDaConvertireInDouble = tab[1];
					}
				}
			}
			ValoreDaConvertireInDouble = ValoreDaConvertireInDouble.Replace("tab", "");
			ValoreDaConvertireInDouble = ValoreDaConvertireInDouble.Replace(".", "");
			return Double.Parse(ValoreDaConvertireInDouble.Trim());
		}

		/// <summary>
		/// Holds the six totals, all starting at zero, which CreaReport increments. It also holds
		/// the invoice summary text, which is empty for cash reports.
		/// </summary>
		public class ReportPagamenti
		{
			public double ImportoImponibile;
			public double ImportoSpeseEsenti;
			public double ImportoCassaAvvocati;
			public double ImportoIVA;
			public double ImportoRitenutaAcconto;
			public double ImportoSpeseGenerali;
			public string RiepilogoFattureEmesse;

			public ReportPagamenti(string RiepilogoFattureEmesse)
			{
				ImportoImponibile = 0;
				ImportoSpeseEsenti = 0;
				ImportoCassaAvvocati = 0;
				ImportoIVA = 0;
				ImportoRitenutaAcconto = 0;
				ImportoSpeseGenerali = 0;
				this.RiepilogoFattureEmesse = RiepilogoFattureEmesse;
			}

			/// <summary>
			/// PerCassa sums payments received in the period plus the holder's valued advance
			/// invoices in that period. PerCompetenza sums the invoices issued in the period.
			/// </summary>
			public enum TipologiaReport
			{
				PerCassa,
				PerCompetenza
			}
		}

		/// <summary>
		/// CrLf and NewLine hold the same two-character CR+LF sequence.
		/// </summary>
		public sealed class ControlChars
		{
			public const char Back = '\b';
			public const char Cr = '\r';
			public const string CrLf = "\r\n";
			public const char FormFeed = '\f';
			public const char Lf = '\n';
			public const string NewLine = "\r\n";
			public const char NullChar = '\0';
			public const char Quote = '"';
			public const char Tab = '\t';
			public const char VerticalTab = '\v';
		}
	}
}
