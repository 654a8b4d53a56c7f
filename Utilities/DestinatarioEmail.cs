/*
 * Models one recipient row of the EmailDestinatari table in the agenda database, tied either to a
 * draft e-mail or to a sent one, together with its delivery-receipt status. Rows are loaded by
 * GetDestinatari through a LEFT JOIN with AnagraficaUtente, and the DataRow constructor takes the
 * personal data from the address-book columns when CodUtente is set. New recipients are built in
 * memory with ID -1 and written by SalvaNelDb with parameterised INSERTs, always with no receipt
 * date and NonAncoraArrivata. AggiornaStatoConsegna later records only the first receipt. Errors
 * while saving or deleting are shown in a message box and returned as false.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Linq;
using System.Windows.Forms;

namespace Utilities
{
    public class DestinatarioEmail
    {
        /// <summary>
        /// Stored as a 16-bit integer in the StatoMailConsegna column, which is why saves convert
        /// with Convert.ToInt16 and the DataRow constructor casts the column straight to the enum.
        /// </summary>
        public enum StatoMailConsegna : short
        {
            NonAncoraArrivata = 0,
            ConsegnaAvvenuta = 1,
            ConsegnaFallita = 2
        }

        /// <summary>
        ///     Identificativo del destinatario nel database AGENDA.mdb (non quello contenuto in AnagraficaUtente È (il CodUtente)
        /// </summary>
        public long ID;

        /// <summary>
        ///     Id della mail bozza (tabella EmailBozze) a cui è associato questa rga di destinatario mail
        /// </summary>
        public long? IdEmailBozza;

        /// <summary>
        ///     Id della mail inviata (tabella EmailStorico) a cui è associato questa rga di destinatario mail (SONO O ENTRAMBE
        ///     NULL o solo una delle due)
        /// </summary>
        public long? IdEmailInviata;

        /// <summary>
        ///     Email del destinatario
        /// </summary>
        public string Email;

        /// <summary>
        ///     Nome
        /// </summary>
        public string Nome;

        /// <summary>
        ///     Cognome
        /// </summary>
        public string Cognome;

        /// <summary>
        ///     Codice fiscale
        /// </summary>
        public string CodiceFiscale;

        /// <summary>
        ///     Partita iva
        /// </summary>
        public string PIva;

        /// <summary>
        ///     A questo destinatario può corrispondere un contatto nella rubrica (allora viene salvato anche il codice utente).
        ///     Altrimenti l'indirizzo mail è stato aggiunto a parte (non in rubrica)
        /// </summary>
        public long? CodUtente;

        /// <summary>
        ///     Data in cui si è ricevuta la mail di consegna
        /// </summary>
        public DateTime? DataMailDiConsegna;

        /// <summary>
        ///     Stato della mail di consegna
        /// </summary>
        public StatoMailConsegna StatoMailDiConsegna;

        /// <summary>
        /// Any value outside the three members, such as a cast from 3, throws instead of returning
        /// text.
        /// </summary>
        public static string FormattaStatoMailConsegna(StatoMailConsegna Stato)
        {
            switch (Stato)
            {
                case StatoMailConsegna.NonAncoraArrivata: return "Non ancora ricevuta";
                case StatoMailConsegna.ConsegnaAvvenuta: return "Consegna avvenuta";
                case StatoMailConsegna.ConsegnaFallita: return "Consegna fallita";
                default: throw new Exception("GetStatoMailConsegna: caso non gestito");
            }
        }

        /// <summary>
        ///     Inizializza dati letti dal database
        /// </summary>
        /// <param name="RigaDb"></param>
        public DestinatarioEmail(DataRow RigaDb)
        {
            // The direct casts need exact column types: ID and CodUtente must come back as 32-bit
            // integers and StatoMailConsegna as a 16-bit integer, or the unboxing throws
            // InvalidCastException.
            ID = (int) RigaDb["ID"];
            IdEmailBozza = RigaDb["IdEmailBozza"] == DBNull.Value ? new long?() : Convert.ToInt64(RigaDb["IdEmailBozza"]);
            IdEmailInviata = RigaDb["IdEmailInviata"] == DBNull.Value ? new long?() : Convert.ToInt64(RigaDb["IdEmailInviata"]);
            DataMailDiConsegna = !RigaDb["DataMailDiConsegna"].Equals(DBNull.Value) ? Convert.ToDateTime(RigaDb["DataMailDiConsegna"]) : new DateTime?();
            StatoMailDiConsegna = (StatoMailConsegna) RigaDb["StatoMailConsegna"];
            CodUtente = !RigaDb["CodUtente"].Equals(DBNull.Value) ? (int) RigaDb["CodUtente"] : new long?();

            // SE CONTIENE IL CODICE UTENTE ALLORA PRENDO I DATI ANAGRAFICI DALLA RUBRICA
            Email = RigaDb["Email"].ToString();
            // A NULL Nome or Cognome becomes an empty string through DBNull's ToString, while a
            // NULL fiscal code or VAT number is mapped to an empty string explicitly.
            if (!CodUtente.HasValue)
            {
                Nome = RigaDb["Nome"].ToString();
                Cognome = RigaDb["Cognome"].ToString();
                CodiceFiscale = RigaDb["CodiceFiscale"].Equals(DBNull.Value) ? "" : RigaDb["CodiceFiscale"].ToString();
                PIva = RigaDb["PIva"].Equals(DBNull.Value) ? "" : RigaDb["PIva"].ToString();
            }
            else
            {
                // These aliased columns come only from the LEFT JOIN in GetDestinatari, so this
                // constructor needs rows from that query. If CodUtente has no matching
                // AnagraficaUtente row, the columns are NULL and these fields end up empty.
                Nome = RigaDb["NomeRubrica"].ToString();
                Cognome = RigaDb["CognomeRubrica"].ToString();
                CodiceFiscale = RigaDb["CodiceFiscaleRubrica"].Equals(DBNull.Value) ? "" : RigaDb["CodiceFiscaleRubrica"].ToString();
                PIva = RigaDb["PIvaRubrica"].Equals(DBNull.Value) ? "" : RigaDb["PIvaRubrica"].ToString();
            }
        }

        /// <summary>
        ///     Crea un destinatario di una mail bozza
        /// </summary>
        /// <param name="IdEmailBozza"></param>
        /// <param name="Email"></param>
        public DestinatarioEmail(long IdEmailBozza, string Email)
        {
            // ID -1 marks a recipient that is not yet stored. SalvaNelDb does not write ID, so the
            // database assigns it on insert.
            ID = -1;
            this.Email = Email;
            this.IdEmailBozza = IdEmailBozza;
            IdEmailInviata = new long?();
            DataMailDiConsegna = new DateTime?();
            StatoMailDiConsegna = StatoMailConsegna.NonAncoraArrivata;
            CodUtente = new long?();

            Nome = "";
            Cognome = "";
            CodiceFiscale = "";
            PIva = "";
        }

        public DestinatarioEmail(long IdEmailBozza, FormDestinatariEmail.ContattoRubrica ContattoInRubrica, FormDestinatariEmail.IndirizzoEmail IndirizzoScelto)
        {
            ID = -1;
            Email = IndirizzoScelto.Indirizzo;
            this.IdEmailBozza = IdEmailBozza;
            IdEmailInviata = new long?();
            DataMailDiConsegna = new DateTime?();
            StatoMailDiConsegna = StatoMailConsegna.NonAncoraArrivata;
            // Because CodUtente is set, a later reload through the DataRow constructor takes the
            // name and codes from the address book rather than the values copied here.
            CodUtente = ContattoInRubrica.CodUtente;

            Nome = ContattoInRubrica.Nome;

            Cognome = ContattoInRubrica.Cognome;

            CodiceFiscale = ContattoInRubrica.CodiceFiscale;
            PIva = ContattoInRubrica.PIva;
        }

        /// <summary>
        ///     Salva un destinatario nel database
        /// </summary>
        public bool SalvaNelDb(DestinatarioEmail DestinatarioDaSalvare)
        {
            // Saves the argument, not the instance the method is called on, by wrapping it in a
            // one-element list for the batch overload.
            return SalvaNelDb(new List<DestinatarioEmail> { DestinatarioDaSalvare });
        }

        public static bool SalvaNelDb(List<DestinatarioEmail> ListaDaSalvareNelDB)
        {
            try
            {
                // Builds one INSERT per recipient, with its own parameter list kept at the same
                // index, and runs them all together. An empty input passes two empty lists to
                // EseguiQueryMultiple.
                var Queries = new List<string>(ListaDaSalvareNelDB.Count);
                var ListaParametriQueries = new List<List<OleDbParameter>>(ListaDaSalvareNelDB.Count);
                foreach (var DaSalvare in ListaDaSalvareNelDB)
                {
                    Queries.Add("INSERT INTO EmailDestinatari (IdEmailBozza, IdEmailInviata, Email, Nome, Cognome, CodiceFiscale, PIva, CodUtente, DataMailDiConsegna, StatoMailConsegna) " +
                        "VALUES (@IdEmailBozza, @IdEmailInviata, @Email, @Nome, @Cognome, @CodiceFiscale, @PIva, @CodUtente, @DataMailDiConsegna, @StatoMailConsegna)");
                    // OLE DB binds parameters by position, so this list must stay in the same
                    // order as the VALUES placeholders. Blank or whitespace-only names and codes
                    // are stored as NULL. The receipt date and state are always reset to NULL and
                    // NonAncoraArrivata, whatever the object holds, so that AggiornaStatoConsegna
                    // can record a receipt later.
                    var ListaParametri = new List<OleDbParameter>(10) {
                        new OleDbParameter("IdEmailBozza", DaSalvare.IdEmailBozza.HasValue ? DaSalvare.IdEmailBozza.Value : (object)DBNull.Value),
                        new OleDbParameter("IdEmailInviata", DaSalvare.IdEmailInviata.HasValue ? DaSalvare.IdEmailInviata.Value : (object)DBNull.Value),
                        new OleDbParameter("Email", DaSalvare.Email),
                        new OleDbParameter("Nome", string.IsNullOrWhiteSpace(DaSalvare.Nome) ? (object)DBNull.Value : DaSalvare.Nome),
                        new OleDbParameter("Cognome", string.IsNullOrWhiteSpace(DaSalvare.Cognome) ? (object)DBNull.Value : DaSalvare.Cognome),
                        new OleDbParameter("CodiceFiscale", string.IsNullOrWhiteSpace(DaSalvare.CodiceFiscale) ? (object)DBNull.Value : DaSalvare.CodiceFiscale),
                        new OleDbParameter("PIva", string.IsNullOrWhiteSpace(DaSalvare.PIva) ? (object)DBNull.Value : DaSalvare.PIva),
                        new OleDbParameter("CodUtente", DaSalvare.CodUtente.HasValue ? DaSalvare.CodUtente.Value : (object)DBNull.Value),
                        new OleDbParameter("DataMailDiConsegna", DBNull.Value),
                        new OleDbParameter("StatoMailConsegna", Convert.ToInt16(StatoMailConsegna.NonAncoraArrivata))};
                    ListaParametriQueries.Add(ListaParametri);
                }
                return DbUtils.EseguiQueryMultiple(VariabiliGlobali.strPathDatabaseAgenda, Queries, ListaParametriQueries);
            }
            catch (Exception e)
            {
                MessageBox.Show("Errore durante l'inserimento di un nuovo Destinatario mail nel database. Dettaglio errore:\n" + e.Message,
                    "ERRORE", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
        }

        public static List<DestinatarioEmail> GetDestinatariEmailBozza(long IdEmailBozza)
        {
            return GetDestinatari(IdEmailBozza, null);
        }

        public static List<DestinatarioEmail> GetDestinatariEmailInviata(long IdEmailInviata)
        {
            return GetDestinatari(null, IdEmailInviata);
        }

        private static List<DestinatarioEmail> GetDestinatari(long? IdEmailBozza, long? IdEmailInviata)
        {
            List<DestinatarioEmail> Destinatari = new List<DestinatarioEmail>();
            string Query = "SELECT Dest.*, Ag.Nome as NomeRubrica, Ag.Cognome as CognomeRubrica, Ag.CodiceFiscale as CodiceFiscaleRubrica, Ag.PIva as PIvaRubrica FROM EmailDestinatari as Dest LEFT JOIN AnagraficaUtente as Ag ON (Dest.CodUtente = Ag.CodUtente) ";
            // Only one filter is applied: the draft id wins if both are given, and giving neither
            // throws.
            if(IdEmailBozza != null) Query += "WHERE IdEmailBozza = " + IdEmailBozza;
            else if (IdEmailInviata != null) Query += "WHERE IdEmailInviata = " + IdEmailInviata;
            else throw new Exception("DestinatarioEmail.GetDestinatari: Caso non gestito");

            DataTable DtParametriMail = DbUtils.RiempiDataTable(VariabiliGlobali.strPathDatabaseAgenda, Query,null);
            foreach (DataRow Riga in DtParametriMail.Rows)
                Destinatari.Add(new DestinatarioEmail(Riga));
            return Destinatari;
        }

        public static bool EliminaDestinatari(List<string> IdDaEliminare)
        {
            // Se non devo eliminare nulla ritorno true
            if (IdDaEliminare == null || IdDaEliminare.Count == 0) return true;

            try
            {
                // Each id is trimmed and parsed as a long, so the strings " 12" and "7 " become ID
                // IN (12,7). A non-numeric id raises a FormatException, which is caught below, and
                // nothing is deleted.
                var listaId= string.Join(",", IdDaEliminare.Select(Id => long.Parse(Id.Trim())));
                // Returns true only when EseguiQuery returns more than zero, so ids that no longer
                // exist give false without a message.
                return DbUtils.EseguiQuery(VariabiliGlobali.strPathDatabaseAgenda,
                "DELETE FROM EmailDestinatari WHERE ID IN ("+listaId+")") > 0;
            }
            catch (Exception e)
            {
                MessageBox.Show("Errore durante l'eliminazione di uno o più destinatari di una mail. Dettaglio errore:\n" + e.Message,
                    "ERRORE", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
        }


        public static bool AggiornaStatoConsegna(DateTime DataMailDiConsegna, StatoMailConsegna Stato, long IdDestinatario)
        {
            // The IS NULL condition makes the first recorded receipt final: once a date is stored,
            // later calls change nothing and return false. GetDateWithoutMilliseconds strips the
            // milliseconds before binding, and the three parameters follow the placeholder order,
            // as OLE DB requires.
            string Query = "UPDATE EmailDestinatari SET DataMailDiConsegna = @DataMailDiConsegna, StatoMailConsegna = @StatoMailConsegna WHERE ID = @IdDestinatario AND DataMailDiConsegna is NULL";
            List<OleDbParameter> ListaParam = new List<OleDbParameter>();
            ListaParam.Add(new OleDbParameter("DataMailDiConsegna", DbUtils.GetDateWithoutMilliseconds(DataMailDiConsegna)));
            ListaParam.Add(new OleDbParameter("StatoMailConsegna", Convert.ToInt16(Stato)));
            ListaParam.Add(new OleDbParameter("IdDestinatario", IdDestinatario));
            return DbUtils.EseguiQuery(VariabiliGlobali.strPathDatabaseAgenda, Query, ListaParam) > 0;
        }
    }
}
