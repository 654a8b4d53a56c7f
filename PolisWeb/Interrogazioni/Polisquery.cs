using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using Utilities;
using Utilities.Codifica;
using Utilities.StoricoPw;

namespace PolisWeb.Interrogazioni
{
    /// <summary>
    /// Interrogazione salvata dall'utente: una riga della tabella InterrogazioniPolisweb
    /// (settore, registro, ufficio giudiziario e ruolo con cui interrogare i registri).
    /// </summary>
    public class Polisquery
    {
        public long ID { get; set; }
        public int CodUtente { get; set; }
        public SettorePolisweb settore { get; set; }
        public RegistroPolisweb registro { get; set; }
        public UfficioGiudiziario ufficio { get; set; }
        public string ruolo { get; set; }
        public DateTime? UltimaEsecuzione { get; set; }
        public bool SelezionatoInAggiornaTutto { get; set; }
        public Interrogazione StoricoInterrogazione { get; set; }

        public string settoreNome { get { return settore == null ? "" : settore.Nome; } }
        public string ufficioNome { get { return ufficio == null ? "" : ufficio.Nome; } }
        public string registroDescrizione { get { return registro == null ? "" : registro.Descrizione; } }

        public Polisquery(int CodUtente, SettorePolisweb settore, RegistroPolisweb registro, UfficioGiudiziario ufficio, string ruolo)
        {
            this.CodUtente = CodUtente;
            this.settore = settore;
            this.registro = registro;
            this.ufficio = ufficio;
            this.ruolo = ruolo;
        }

        private Polisquery(DataRow Riga)
        {
            ID = Convert.ToInt64(Riga["ID"]);
            CodUtente = Convert.ToInt32(Riga["CodUtente"]);
            settore = SettorePolisweb.GetFromJpwUrn(Riga["Settore"].ToString());
            registro = RegistroPolisweb.GetFromCodiceImport(Riga["Registro"].ToString());
            ufficio = UfficioGiudiziario.getFromCertificato(Riga["Ente"].ToString());
            ruolo = Riga["Ruolo"].ToString();
            UltimaEsecuzione = Riga["UltimaEsecuzione"] == DBNull.Value ? (DateTime?)null : Convert.ToDateTime(Riga["UltimaEsecuzione"]);
            SelezionatoInAggiornaTutto = Riga["SelezionatoInAggiornaTutto"] != DBNull.Value && Convert.ToBoolean(Riga["SelezionatoInAggiornaTutto"]);
        }

        /// <summary>
        /// Le interrogazioni salvate dall'utente: solo quelle della Cassazione se cassazione è vero,
        /// altrimenti tutte le altre.
        /// </summary>
        public static List<Polisquery> GetInterrogazioniPolisweb(int codUtente, bool cassazione)
        {
            string sql = "SELECT * FROM InterrogazioniPolisweb WHERE CodUtente = @CodUtente AND " +
                         (cassazione ? "Settore = @Settore" : "Settore <> @Settore") + " ORDER BY ID";
            List<OleDbParameter> Parametri = new List<OleDbParameter>
            {
                new OleDbParameter("@CodUtente", codUtente),
                new OleDbParameter("@Settore", SettorePolisweb.JpwCASS)
            };
            List<Polisquery> Out = new List<Polisquery>();
            foreach (DataRow Riga in DbUtils.RiempiDataTable(VariabiliGlobali.strPathDatabaseAgenda, sql, Parametri, true).Rows)
                Out.Add(new Polisquery(Riga));
            return Out;
        }

        /// <summary>
        /// Salva l'interrogazione nel database e ne restituisce l'ID.
        /// </summary>
        public long Salva()
        {
            string sql = "INSERT INTO InterrogazioniPolisweb (CodUtente, Settore, Registro, Ente, Ruolo, SelezionatoInAggiornaTutto) " +
                         "VALUES (@CodUtente, @Settore, @Registro, @Ente, @Ruolo, @SelezionatoInAggiornaTutto)";
            List<OleDbParameter> Parametri = new List<OleDbParameter>
            {
                new OleDbParameter("@CodUtente", CodUtente),
                new OleDbParameter("@Settore", settore.Jpw),
                new OleDbParameter("@Registro", registro.CodiceImport),
                new OleDbParameter("@Ente", ufficio.Certificato),
                new OleDbParameter("@Ruolo", ruolo),
                new OleDbParameter("@SelezionatoInAggiornaTutto", SelezionatoInAggiornaTutto)
            };
            ID = DbUtils.EseguiQueryReturnId(VariabiliGlobali.strPathDatabaseAgenda, sql, Parametri, true);
            return ID;
        }

        /// <summary>
        /// Salva se l'interrogazione è spuntata in "Aggiorna tutto", per riproporla la volta successiva.
        /// </summary>
        public void SalvaFlagUsato(int codUtente)
        {
            List<OleDbParameter> Parametri = new List<OleDbParameter>
            {
                new OleDbParameter("@SelezionatoInAggiornaTutto", SelezionatoInAggiornaTutto),
                new OleDbParameter("@ID", ID),
                new OleDbParameter("@CodUtente", codUtente)
            };
            DbUtils.EseguiQuery(VariabiliGlobali.strPathDatabaseAgenda,
                "UPDATE InterrogazioniPolisweb SET SelezionatoInAggiornaTutto = @SelezionatoInAggiornaTutto WHERE ID = @ID AND CodUtente = @CodUtente",
                Parametri, null, true);
        }

        public static void Elimina(long ID)
        {
            DbUtils.EseguiQuery(VariabiliGlobali.strPathDatabaseAgenda, "DELETE FROM InterrogazioniPolisweb WHERE ID = @ID",
                new List<OleDbParameter> { new OleDbParameter("@ID", ID) }, null, true);
        }
    }
}
