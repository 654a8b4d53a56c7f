using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;

namespace Utilities
{
    /// <summary>
    /// Le impostazioni salvate nel database (tabella DatiConfigPolisweb): una riga per utente e parametro,
    /// chiave VarUtilities.GetNomeParametro; CodUtente 0 sono le impostazioni generali.
    /// </summary>
    public static class SettingsDB
    {
        /// <summary>Il valore salvato, o "" se il parametro non c'è.</summary>
        public static string GetParamConfig(VarUtilities.ParametriDB Parametro, long CodUtente = 0)
        {
            DataTable Tabella = DbUtils.RiempiDataTable(VariabiliGlobali.strPathDatabaseAgenda,
                "SELECT Valore FROM DatiConfigPolisweb WHERE CodUtente = @CodUtente AND NomeParametro = @NomeParametro",
                Parametri(Parametro, CodUtente));
            if (Tabella == null || Tabella.Rows.Count == 0 || Tabella.Rows[0]["Valore"] == DBNull.Value)
                return "";
            return Tabella.Rows[0]["Valore"].ToString();
        }

        /// <summary>Se il valore salvato è un booleano lo mette in Valore (e dà true), altrimenti Valore resta com'è.</summary>
        public static bool GetParamConfig_Boolean(ref bool Valore, VarUtilities.ParametriDB Parametro, long CodUtente = 0)
        {
            bool Letto;
            if (!bool.TryParse(GetParamConfig(Parametro, CodUtente).Trim(), out Letto))
                return false;
            Valore = Letto;
            return true;
        }

        /// <summary>Salva il valore (aggiorna la riga o la crea, con il commento del parametro).</summary>
        public static bool SetParamConfig(VarUtilities.ParametriDB Parametro, string Valore, long CodUtente = 0)
        {
            DataTable Esistente = DbUtils.RiempiDataTable(VariabiliGlobali.strPathDatabaseAgenda,
                "SELECT IdParametro FROM DatiConfigPolisweb WHERE CodUtente = @CodUtente AND NomeParametro = @NomeParametro",
                Parametri(Parametro, CodUtente));
            List<OleDbParameter> Lista = new List<OleDbParameter> { new OleDbParameter("Valore", Valore ?? "") };
            if (Esistente != null && Esistente.Rows.Count > 0)
            {
                Lista.Add(new OleDbParameter("IdParametro", Convert.ToInt32(Esistente.Rows[0]["IdParametro"])));
                return DbUtils.EseguiQuery(VariabiliGlobali.strPathDatabaseAgenda,
                    "UPDATE DatiConfigPolisweb SET Valore = @Valore WHERE IdParametro = @IdParametro", Lista) > 0;
            }
            Lista.AddRange(Parametri(Parametro, CodUtente));
            Lista.Add(new OleDbParameter("Commento", Troncato(VarUtilities.GetCommentoParametro(Parametro), 255)));
            return DbUtils.EseguiQuery(VariabiliGlobali.strPathDatabaseAgenda,
                "INSERT INTO DatiConfigPolisweb (Valore, CodUtente, NomeParametro, Commento) VALUES (@Valore, @CodUtente, @NomeParametro, @Commento)", Lista) > 0;
        }

        private static List<OleDbParameter> Parametri(VarUtilities.ParametriDB Parametro, long CodUtente)
        {
            return new List<OleDbParameter> {
                new OleDbParameter("CodUtente", (int)CodUtente),
                new OleDbParameter("NomeParametro", VarUtilities.GetNomeParametro(Parametro)) };
        }

        private static string Troncato(string Testo, int Lunghezza)
        {
            return Testo == null || Testo.Length <= Lunghezza ? Testo : Testo.Substring(0, Lunghezza);
        }
    }
}
