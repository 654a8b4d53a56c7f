/*
 * Holds one event that a query run recorded in a case. It can be built field by field or from a
 * database row, turned into display lines, and queued for insertion into StoricoPwEventi. The
 * DataRow constructor converts each column and passes the values on to the full constructor.
 * InserisciQuery runs nothing itself: it appends the SQL text and its matching parameter list to
 * two parallel lists, which the caller executes together, as ModificheFascicolo.SalvaNelDb does.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;

namespace Utilities.StoricoPw
{
    /// <summary>Un evento inserito in una pratica da un'interrogazione Polisweb (tabella StoricoPwEventi).</summary>
    public class EventoPratica
    {
        public long IdInterrogazione, CodPratica, IdEvento;
        /// <summary>
        /// The value is read as Int16 from the row and written back as short, so every
        /// Commons.Operazione value used here must fit in a short.
        /// </summary>
        public Commons.Operazione OperazioneEffettuata;
        public string Tipo, Descrizione, IdDocumento, AttorePrincipale, ConvenutoPrincipale;
        public DateTime Data;
        /// <summary>
        /// Null means no registration date; InserisciQuery stores it as DBNull through
        /// DbUtils.GetDateOrDbNull.
        /// </summary>
        public DateTime? DataRegistrazione;

        public EventoPratica(long IdInterrogazione, Commons.Operazione OperazioneEffettuata, long CodPratica, long IdEvento, string Tipo, string Descrizione,
            DateTime Data, DateTime? DataRegistrazione, string IdDocumento, string AttorePrincipale, string ConvenutoPrincipale)
        {
            this.IdInterrogazione = IdInterrogazione; this.OperazioneEffettuata = OperazioneEffettuata; this.CodPratica = CodPratica;
            this.IdEvento = IdEvento; this.Tipo = Tipo; this.Descrizione = Descrizione; this.Data = Data; this.DataRegistrazione = DataRegistrazione;
            this.IdDocumento = IdDocumento; this.AttorePrincipale = AttorePrincipale; this.ConvenutoPrincipale = ConvenutoPrincipale;
        }

        /// <summary>
        /// Convert.ToInt64, ToInt16 and ToDateTime throw on a DBNull column, while ToString on
        /// DBNull gives "", so text columns that are null in the database come back as empty
        /// strings.
        /// </summary>
        public EventoPratica(DataRow RigaDb) :
            this(Convert.ToInt64(RigaDb["IdInterrogazione"]), (Commons.Operazione)Convert.ToInt16(RigaDb["OperazioneEffettuata"]),
                 Convert.ToInt64(RigaDb["CodPratica"]), Convert.ToInt64(RigaDb["IdEvento"]), RigaDb["Tipo"].ToString(), RigaDb["Descrizione"].ToString(),
                 Convert.ToDateTime(RigaDb["Data"]), DbUtils.GetDateOrNull(RigaDb["DataRegistrazione"]), RigaDb["IdDocumento"].ToString(),
                 RigaDb["AttorePrincipale"].ToString(), RigaDb["ConvenutoPrincipale"].ToString())
        { }

        /// <summary>Le righe del nodo: data e tipo, descrizione, parti principali se ci sono.</summary>
        public List<string> GetRiassunto()
        {
            // The first line holds the bold date as dd/MM/yyyy, three spaces and the type. The
            // description is always the second line, even when it is empty.
            List<string> Righe = new List<string> { "<b>" + Data.ToString("dd/MM/yyyy") + "</b>   " + Tipo, Descrizione };
            // The parties line appears when at least one side is not blank; the blank side is
            // rendered by Commons.GetStringOrEmptySimbol.
            if (!string.IsNullOrWhiteSpace(AttorePrincipale) || !string.IsNullOrWhiteSpace(ConvenutoPrincipale))
                Righe.Add("<b>Parti: </b>" + Commons.GetStringOrEmptySimbol(AttorePrincipale) + " / " + Commons.GetStringOrEmptySimbol(ConvenutoPrincipale));
            return Righe;
        }

        public void InserisciQuery(List<string> QueryList, List<List<OleDbParameter>> Parametri)
        {
            // OleDb binds parameters by position, not by name, so the column order in VALUES must
            // match the order of the parameter list below.
            QueryList.Add("INSERT INTO StoricoPwEventi (IdInterrogazione, OperazioneEffettuata, CodPratica, IdEvento, Tipo, Descrizione, Data, DataRegistrazione, IdDocumento, AttorePrincipale, ConvenutoPrincipale) " +
                          "VALUES (@IdInterrogazione, @OperazioneEffettuata, @CodPratica, @IdEvento, @Tipo, @Descrizione, @Data, @DataRegistrazione, @IdDocumento, @AttorePrincipale, @ConvenutoPrincipale)");
            // Null strings become "", so the text columns are never written as NULL; Data is saved
            // without milliseconds.
            Parametri.Add(new List<OleDbParameter> {
                new OleDbParameter("IdInterrogazione", IdInterrogazione), new OleDbParameter("OperazioneEffettuata", (short)OperazioneEffettuata),
                new OleDbParameter("CodPratica", CodPratica), new OleDbParameter("IdEvento", IdEvento), new OleDbParameter("Tipo", Tipo ?? ""),
                new OleDbParameter("Descrizione", Descrizione ?? ""), new OleDbParameter("Data", DbUtils.GetDateWithoutMilliseconds(Data)),
                new OleDbParameter("DataRegistrazione", DbUtils.GetDateOrDbNull(DataRegistrazione)), new OleDbParameter("IdDocumento", IdDocumento ?? ""),
                new OleDbParameter("AttorePrincipale", AttorePrincipale ?? ""), new OleDbParameter("ConvenutoPrincipale", ConvenutoPrincipale ?? "") });
        }
    }
}
