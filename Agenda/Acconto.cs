using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Linq;
using Utilities;

namespace Agenda
{
    /// <summary>
    /// Acconto della pratica (tabella Acconti): un anticipo ricevuto, o un versamento nel fondo spese
    /// (ConteggioSeparato), che si detrae dalle fatture tramite FattureParcelle_DetrazioneAcconti.
    /// Il saldo del fondo spese (SaldoFondoSpese) esiste solo finché una fattura lo detrae.
    /// </summary>
    public class Acconto
    {
        /// <summary>
        /// Filter for GetByIdFatturaDetrazione. Separato keeps rows with ConteggioSeparato true,
        /// NonSeparato keeps rows with false, and Entrambi adds no condition.
        /// </summary>
        public enum FlagConteggioSeparato { NonSeparato, Separato, Entrambi }

        public long ID;
        public long CodPratica;
        public DateTime Data;
        public double Importo;
        public string Descrizione;
        public bool ConteggioSeparato;
        public bool SaldoFondoSpese;

        public Acconto(DataRow RecordDb)
        {
            // ID, CodPratica and Data are converted without a DBNull check, so a null in those
            // columns throws. Importo reads null as 0 and the two flags read null as false.
            ID = Convert.ToInt64(RecordDb["ID"]);
            CodPratica = Convert.ToInt64(RecordDb["CodPratica"]);
            Data = Convert.ToDateTime(RecordDb["Data"]);
            Importo = RecordDb["Importo"] == DBNull.Value ? 0 : Convert.ToDouble(RecordDb["Importo"]);
            Descrizione = RecordDb["Descrizione"].ToString();
            ConteggioSeparato = RecordDb["ConteggioSeparato"] != DBNull.Value && Convert.ToBoolean(RecordDb["ConteggioSeparato"]);
            SaldoFondoSpese = RecordDb["SaldoFondoSpese"] != DBNull.Value && Convert.ToBoolean(RecordDb["SaldoFondoSpese"]);
        }

        /// <summary>
        /// L'acconto collegato alla fattura (o ricevuta) di acconto tramite FattureParcelle.IdAcconto; null se non c'è
        /// </summary>
        public static Acconto GetByIdFatturaOrRicevutaAcconto(long CodPratica, long IdFattura)
        {
            // Because of the CodPratica condition, an invoice belonging to another pratica gives
            // null even when it has an acconto.
            string Query = "SELECT a.* FROM Acconti a INNER JOIN FattureParcelle f ON f.IdAcconto = a.ID WHERE a.CodPratica = @CodPratica AND f.ID = @IdFattura";
            // OleDb binds parameters by position, not by name, so this list must follow the order
            // of the placeholders in the query.
            List<OleDbParameter> Parametri = new List<OleDbParameter> { new OleDbParameter("CodPratica", CodPratica), new OleDbParameter("IdFattura", IdFattura) };
            DataTable DT = DbUtils.RiempiDataTable(VariabiliGlobali.strPathDatabaseAgenda, Query, Parametri);
            return DT.Rows.Count > 0 ? new Acconto(DT.Rows[0]) : null;
        }

        /// <summary>
        /// Gli acconti detratti nella fattura indicata
        /// </summary>
        public static List<Acconto> GetByIdFatturaDetrazione(long CodPratica, long IdFattura, FlagConteggioSeparato Flag)
        {
            string Query = "SELECT a.* FROM Acconti a INNER JOIN FattureParcelle_DetrazioneAcconti d ON d.IdAcconto = a.ID WHERE a.CodPratica = @CodPratica AND d.IdFatturaParcella = @IdFattura";
            // The flag is written as a literal TRUE or FALSE rather than a parameter, so the two
            // parameters keep their positions.
            if (Flag != FlagConteggioSeparato.Entrambi)
                Query += " AND a.ConteggioSeparato = " + (Flag == FlagConteggioSeparato.Separato ? "TRUE" : "FALSE");
            // Same positional order as the placeholders: CodPratica first, then IdFattura.
            List<OleDbParameter> Parametri = new List<OleDbParameter> { new OleDbParameter("CodPratica", CodPratica), new OleDbParameter("IdFattura", IdFattura) };
            // Sorting by date and then ID gives acconti on the same day a fixed order.
            return DbUtils.RiempiDataTable(VariabiliGlobali.strPathDatabaseAgenda, Query + " ORDER BY a.Data, a.ID", Parametri).Rows.Cast<DataRow>().Select(r => new Acconto(r)).ToList();
        }

        /// <summary>
        /// Query che eliminano i saldi del fondo spese che nessuna fattura detrae più
        /// </summary>
        public static List<string> GetQueryPuliziaSaldiFondoSpeseOrfani()
        {
            // This only returns the statement and the caller runs it. The IS NOT NULL filter
            // matters: a NULL in the NOT IN list would make the test unknown for every row, and
            // nothing would be deleted. Rows with SaldoFondoSpese false are never removed here,
            // detracted or not.
            return new List<string> { "DELETE FROM Acconti WHERE SaldoFondoSpese = TRUE AND ID NOT IN (SELECT IdAcconto FROM FattureParcelle_DetrazioneAcconti WHERE IdAcconto IS NOT NULL)" };
        }

        /// <summary>
        /// Vero se almeno uno degli acconti è già detratto in un documento della tipologia indicata
        /// </summary>
        public static bool AlmenoUnoDetrattoInDocumento(List<long> IdAcconti, Fattura.Tipologia Tipo)
        {
            // An empty list would produce "IN ()", which is not valid SQL, so false is returned
            // without querying.
            if (IdAcconti.Count == 0)
                return false;

            // Tipologia is written as its short number. The IDs are long values joined by commas,
            // so 4 and 7 give "IN (4,7)".
            string Query = "SELECT COUNT(*) AS N FROM FattureParcelle_DetrazioneAcconti d INNER JOIN FattureParcelle f ON f.ID = d.IdFatturaParcella WHERE f.Tipologia = " + ((short)Tipo).ToString() + " AND d.IdAcconto IN (" + string.Join(",", IdAcconti) + ")";
            DataTable DT = DbUtils.RiempiDataTable(VariabiliGlobali.strPathDatabaseAgenda, Query);
            // COUNT(*) returns one row, and N is 0 when no detraction matches.
            return DT.Rows.Count > 0 && Convert.ToInt64(DT.Rows[0]["N"]) > 0;
        }
    }

    /// <summary>
    /// Acconto del cliente (tabella AccontiCliente): come Acconto, per le fatture intestate al cliente
    /// (detrazioni in FattureParcelle_DetrazioneAccontiCliente).
    /// </summary>
    public class AccontoCliente
    {
        /// <summary>
        /// Same meaning as Acconto.FlagConteggioSeparato, but it is a separate type, so one enum
        /// needs an explicit cast to become the other.
        /// </summary>
        public enum FlagConteggioSeparato { NonSeparato, Separato, Entrambi }

        public long ID;
        public long CodCliente;
        public DateTime Data;
        public double Importo;
        public string Descrizione;
        public bool ConteggioSeparato;
        public bool SaldoFondoSpese;

        public AccontoCliente(DataRow RecordDb)
        {
            // Same null handling as Acconto: ID, CodCliente and Data must not be null.
            ID = Convert.ToInt64(RecordDb["ID"]);
            CodCliente = Convert.ToInt64(RecordDb["CodCliente"]);
            Data = Convert.ToDateTime(RecordDb["Data"]);
            Importo = RecordDb["Importo"] == DBNull.Value ? 0 : Convert.ToDouble(RecordDb["Importo"]);
            Descrizione = RecordDb["Descrizione"].ToString();
            ConteggioSeparato = RecordDb["ConteggioSeparato"] != DBNull.Value && Convert.ToBoolean(RecordDb["ConteggioSeparato"]);
            SaldoFondoSpese = RecordDb["SaldoFondoSpese"] != DBNull.Value && Convert.ToBoolean(RecordDb["SaldoFondoSpese"]);
        }

        public static AccontoCliente GetByIdFatturaOrRicevutaAcconto(long CodCliente, long IdFattura)
        {
            // Joins on FattureParcelle.IdAccontoCliente rather than IdAcconto, and filters by
            // CodCliente.
            string Query = "SELECT a.* FROM AccontiCliente a INNER JOIN FattureParcelle f ON f.IdAccontoCliente = a.ID WHERE a.CodCliente = @CodCliente AND f.ID = @IdFattura";
            List<OleDbParameter> Parametri = new List<OleDbParameter> { new OleDbParameter("CodCliente", CodCliente), new OleDbParameter("IdFattura", IdFattura) };
            DataTable DT = DbUtils.RiempiDataTable(VariabiliGlobali.strPathDatabaseAgenda, Query, Parametri);
            return DT.Rows.Count > 0 ? new AccontoCliente(DT.Rows[0]) : null;
        }

        public static List<AccontoCliente> GetByIdFatturaDetrazione(long CodCliente, long IdFattura, FlagConteggioSeparato Flag)
        {
            // Here d.IdAcconto refers to AccontiCliente.ID.
            string Query = "SELECT a.* FROM AccontiCliente a INNER JOIN FattureParcelle_DetrazioneAccontiCliente d ON d.IdAcconto = a.ID WHERE a.CodCliente = @CodCliente AND d.IdFatturaParcella = @IdFattura";
            if (Flag != FlagConteggioSeparato.Entrambi)
                Query += " AND a.ConteggioSeparato = " + (Flag == FlagConteggioSeparato.Separato ? "TRUE" : "FALSE");
            List<OleDbParameter> Parametri = new List<OleDbParameter> { new OleDbParameter("CodCliente", CodCliente), new OleDbParameter("IdFattura", IdFattura) };
            return DbUtils.RiempiDataTable(VariabiliGlobali.strPathDatabaseAgenda, Query + " ORDER BY a.Data, a.ID", Parametri).Rows.Cast<DataRow>().Select(r => new AccontoCliente(r)).ToList();
        }

        public static List<string> GetQueryPuliziaSaldiFondoSpeseOrfani()
        {
            // Same NULL exclusion in the subquery as in Acconto's cleanup, applied to the client
            // tables.
            return new List<string> { "DELETE FROM AccontiCliente WHERE SaldoFondoSpese = TRUE AND ID NOT IN (SELECT IdAcconto FROM FattureParcelle_DetrazioneAccontiCliente WHERE IdAcconto IS NOT NULL)" };
        }

        public static bool AlmenoUnoDetrattoInDocumento(List<long> IdAcconti, Fattura.Tipologia Tipo)
        {
            if (IdAcconti.Count == 0)
                return false;

            string Query = "SELECT COUNT(*) AS N FROM FattureParcelle_DetrazioneAccontiCliente d INNER JOIN FattureParcelle f ON f.ID = d.IdFatturaParcella WHERE f.Tipologia = " + ((short)Tipo).ToString() + " AND d.IdAcconto IN (" + string.Join(",", IdAcconti) + ")";
            DataTable DT = DbUtils.RiempiDataTable(VariabiliGlobali.strPathDatabaseAgenda, Query);
            return DT.Rows.Count > 0 && Convert.ToInt64(DT.Rows[0]["N"]) > 0;
        }
    }
}
