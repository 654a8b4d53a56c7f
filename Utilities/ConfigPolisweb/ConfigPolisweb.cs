/*
 * Reads and writes rows of the ConfigImportPW table, each holding nine overwrite, add and unlink
 * flags. A row is keyed by a case code (CodPratica), or, for a user's general settings, by a user
 * code with CodPratica NULL or 0. Lookups fall back from the case row, to the user's general row,
 * to built-in defaults with every flag true. SetConfigPw first checks for a row under the same key
 * rules, then updates it or inserts a new one. All database work goes through DbUtils. The methods
 * with a try block show errors in a message box and return false or nothing; the three Get lookups
 * do not catch.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Windows.Forms;

namespace Utilities.ConfigPolisweb
{
    public static class ConfigPolisweb
    {
        /// <summary>
        /// One row of settings. CodPratica and CodUtente are 0 when the column is NULL. A row with
        /// CodPratica 0 and a positive CodUtente is a user's general settings.
        /// </summary>
        public struct ConfigPratica
	    {
            public long     CodPratica;
            public long     CodUtente;

            /// <summary>
            /// Each flag is read with Convert.ToBoolean and written as an OleDb parameter; the
            /// defaults set all nine to true.
            /// </summary>
            public bool     PraticaTitolareSovrascrivi;
            public bool     PraticaStatoSovrascrivi;
            public bool     PraticaOggettoSovrascrivi;
            public bool     PraticaValoreSovrascrivi;
            public bool     ForoGiudiceSovrascrivi;
            public bool     ForoSezioneSovrascrivi;
            public bool     PartiAggiungiNuove;
            public bool     PartiAggiornaEsistenti;
            public bool     PartiScollegaNonEsistentiNelPw;
	    }

        /// <summary>
        /// Builds a ConfigPratica from one row. The two codes map NULL to 0, but the nine flags are
        /// converted directly, so a NULL flag column throws. Any exception is shown as a warning,
        /// and the struct comes back with only the fields assigned before the failure; the flags
        /// after it stay false.
        /// </summary>
        private static ConfigPratica ParseConfigPolisweb(DataRow Record)
        {
            ConfigPratica TmpStruct = new ConfigPratica();
            try
            {
                if (Record["CodPratica"] != System.DBNull.Value)
                    TmpStruct.CodPratica = Convert.ToInt64(Record["CodPratica"]);
                else
                    TmpStruct.CodPratica = 0;
                if (Record["CodUtente"] != System.DBNull.Value)
                    TmpStruct.CodUtente = Convert.ToInt64(Record["CodUtente"]);
                else
                    TmpStruct.CodUtente = 0;

                TmpStruct.PraticaTitolareSovrascrivi    = Convert.ToBoolean(Record["PraticaTitolareSovrascrivi"]);
                TmpStruct.PraticaStatoSovrascrivi       = Convert.ToBoolean(Record["PraticaStatoSovrascrivi"]);
                TmpStruct.PraticaOggettoSovrascrivi     = Convert.ToBoolean(Record["PraticaOggettoSovrascrivi"]);
                TmpStruct.PraticaValoreSovrascrivi      = Convert.ToBoolean(Record["PraticaValoreSovrascrivi"]);
                TmpStruct.ForoGiudiceSovrascrivi        = Convert.ToBoolean(Record["ForoGiudiceSovrascrivi"]);
                TmpStruct.ForoSezioneSovrascrivi        = Convert.ToBoolean(Record["ForoSezioneSovrascrivi"]);
                TmpStruct.PartiAggiungiNuove            = Convert.ToBoolean(Record["PartiAggiungiNuove"]);
                TmpStruct.PartiAggiornaEsistenti        = Convert.ToBoolean(Record["PartiAggiornaEsistenti"]);
                TmpStruct.PartiScollegaNonEsistentiNelPw= Convert.ToBoolean(Record["PartiScollegaNonEsistentiNelPw"]);
            }
            catch (Exception e)
            {
                MessageBox.Show("Errore nel parsing delle impostazioni polisweb\n\nErrore: " + e.Message, "ERRORE POLISWEB", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

            return TmpStruct;
        }

        /// <summary>
        /// Parses every row of the table in row order; an empty table gives an empty list.
        /// </summary>
        private static List<ConfigPratica> ParseConfigPolisweb(DataTable Tabella)
        {
            List<ConfigPratica> list = new List<ConfigPratica>();
            foreach (DataRow line in Tabella.Rows)
            { 
                list.Add(ParseConfigPolisweb(line));
            }
            return list;
        }

        public static bool EsisteConfigPw(string   PathDatabases,
                                          ConfigPratica Impostazioni)
        {
            try
            {
                // A positive CodPratica settles the check by case. Otherwise a positive CodUtente
                // looks up the user's general row. Only otherwise is the case code 0 looked up.
                if (Impostazioni.CodPratica > 0)
                    return EsisteConfigPw(PathDatabases, Impostazioni.CodPratica);
                // Reached when CodPratica is 0 or negative: the general row matches this user with
                // a NULL or 0 case code.
                if (Impostazioni.CodUtente > 0)
                {
                    string myQuery = "SELECT * FROM ConfigImportPW WHERE CodUtente = " + Impostazioni.CodUtente.ToString() + " AND (CodPratica IS NULL OR CodPratica = 0)";
                    DataTable dt = DbUtils.RiempiDataTable(PathDatabases, myQuery, null);
                    return (dt.Rows.Count > 0);
                }
                // Reached only when both codes are 0 or negative. It then checks for any row whose
                // CodPratica equals that value, whatever its CodUtente. For example, CodPratica 0
                // and CodUtente 0 finds any row stored with CodPratica 0.
                return EsisteConfigPw(PathDatabases, Impostazioni.CodPratica);
            }
            catch (Exception ex)
            {
                MessageBox.Show("Si è verificato un errore durante la verifica dell'esistenza delle impostazioni polisweb nel database.\n\nEccezione: " + ex.Message, "ERRORE", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Stop);
                return false;
            }
        }

        /// <summary>
        /// True when at least one row has exactly this case code. On error the message is shown and
        /// false is returned, the same result as when no row exists.
        /// </summary>
        public static bool EsisteConfigPw(string PathDatabases,
                                          long   CodPratica)
        {
            try
            {
                string myQuery = "SELECT * FROM ConfigImportPW WHERE CodPratica = " + CodPratica.ToString();
                DataTable dt = DbUtils.RiempiDataTable(PathDatabases, myQuery, null);
                return (dt.Rows.Count > 0);
            }
            catch (Exception ex)
            {
                MessageBox.Show("Si è verificato un errore durante la verifica dell'esistenza delle impostazioni polisweb di una pratica nel database.\n\nEccezione: " + ex.Message, "ERRORE", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Stop);
                return false;
            }
        }

        /// <summary>
        /// Saves the nine flags with an UPDATE when a matching row exists and an INSERT otherwise.
        /// Returns true only when EseguiQuery returns a positive value; an exception from it is
        /// shown and gives false. If the existence check itself fails, it shows its own message and
        /// returns false, so the INSERT branch is taken.
        /// </summary>
        public static bool SetConfigPw(string PathDatabases,
                                       ConfigPratica Impostazioni)
        {
            string Query = "";

            //Verifica se nel database esistono già impostazioni polisweb per la pratica/utente
            if (EsisteConfigPw(PathDatabases, Impostazioni))
            {
                Query = "UPDATE ConfigImportPW SET PraticaTitolareSovrascrivi = @PraticaTitolareSovrascrivi, PraticaStatoSovrascrivi = @PraticaStatoSovrascrivi, PraticaOggettoSovrascrivi = @PraticaOggettoSovrascrivi, PraticaValoreSovrascrivi = @PraticaValoreSovrascrivi, ForoGiudiceSovrascrivi = @ForoGiudiceSovrascrivi, ForoSezioneSovrascrivi = @ForoSezioneSovrascrivi, PartiAggiungiNuove = @PartiAggiungiNuove, PartiAggiornaEsistenti = @PartiAggiornaEsistenti, PartiScollegaNonEsistentiNelPw = @PartiScollegaNonEsistentiNelPw WHERE ";

                // The UPDATE targets the case row when CodPratica is positive, otherwise the user
                // row. This order matches the check in EsisteConfigPw.
                if (Impostazioni.CodPratica > 0)
                    Query = Query + "CodPratica = " + Impostazioni.CodPratica.ToString();
                else
                    Query = Query + "CodUtente = " + Impostazioni.CodUtente.ToString() + " AND (CodPratica IS NULL OR CodPratica = 0)";
            }
            else
                Query = "INSERT INTO ConfigImportPW (PraticaTitolareSovrascrivi, PraticaStatoSovrascrivi, PraticaOggettoSovrascrivi, PraticaValoreSovrascrivi, ForoGiudiceSovrascrivi, ForoSezioneSovrascrivi, PartiAggiungiNuove, PartiAggiornaEsistenti, PartiScollegaNonEsistentiNelPw, CodPratica, CodUtente) VALUES (@PraticaTitolareSovrascrivi, @PraticaStatoSovrascrivi, @PraticaOggettoSovrascrivi, @PraticaValoreSovrascrivi, @ForoGiudiceSovrascrivi, @ForoSezioneSovrascrivi, @PartiAggiungiNuove, @PartiAggiornaEsistenti, @PartiScollegaNonEsistentiNelPw, " + Impostazioni.CodPratica.ToString() + " , " + Impostazioni.CodUtente.ToString() + ")";

            // OleDb binds parameters by position, not by name, so these nine must stay in the
            // order of the @ placeholders in both the UPDATE and the INSERT text. The two codes go
            // into the INSERT as literals instead, so a general row is stored with CodPratica 0.
            List<OleDbParameter> Parametri = new List<OleDbParameter>();
            Parametri.Add(new OleDbParameter("PraticaTitolareSovrascrivi",   Impostazioni.PraticaTitolareSovrascrivi));
            Parametri.Add(new OleDbParameter("PraticaStatoSovrascrivi",      Impostazioni.PraticaStatoSovrascrivi));
            Parametri.Add(new OleDbParameter("PraticaOggettoSovrascrivi",    Impostazioni.PraticaOggettoSovrascrivi));
            Parametri.Add(new OleDbParameter("PraticaValoreSovrascrivi",     Impostazioni.PraticaValoreSovrascrivi));
            Parametri.Add(new OleDbParameter("ForoGiudiceSovrascrivi",       Impostazioni.ForoGiudiceSovrascrivi));
            Parametri.Add(new OleDbParameter("ForoSezioneSovrascrivi",       Impostazioni.ForoSezioneSovrascrivi));
            Parametri.Add(new OleDbParameter("PartiAggiungiNuove",           Impostazioni.PartiAggiungiNuove));
            Parametri.Add(new OleDbParameter("PartiAggiornaEsistenti",       Impostazioni.PartiAggiornaEsistenti));
            Parametri.Add(new OleDbParameter("PartiScollegaNonEsistentiNelPw", Impostazioni.PartiScollegaNonEsistentiNelPw));

            try
            {
                return DbUtils.EseguiQuery(PathDatabases, Query, Parametri, null) > 0;
            }
            catch (Exception ex)
            {
                MessageBox.Show("Si è verificato un errore durante il salvataggio delle impostazioni polisweb nel database.\n\nEccezione: " + ex.Message, "ERRORE", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Stop);
                return false;
            }
        }

        /// <summary>
        /// Deletes every row with this case code and returns nothing; an error is only reported in
        /// a message box.
        /// </summary>
        public static void DeleteConfigPw(string PathDatabases,
                                          long CodPratica)
        {
            try
            {
                DbUtils.EseguiQuery(PathDatabases, "DELETE * FROM ConfigImportPW WHERE CodPratica = " + CodPratica.ToString(), null, null);
            }
            catch (Exception ex)
            {
                MessageBox.Show("Si è verificato un errore durante l'eliminazione delle impostazioni pratica-polisweb nel database.\n\nEccezione: " + ex.Message, "ERRORE", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Stop);
                return;
            }
        }

        /// <summary>
        /// Deletes every row carrying this user code, both the general row and any case rows. By
        /// overload resolution, a call with an int argument such as DeleteConfigPw(path, 5) lands
        /// here, while a long argument deletes by case code.
        /// </summary>
        public static void DeleteConfigPw(string PathDatabases,
                                          int  CodUtente)
        {
            try
            {
                DbUtils.EseguiQuery(PathDatabases, "DELETE * FROM ConfigImportPW WHERE CodUtente = " + CodUtente.ToString(), null, null);
            }
            catch (Exception ex)
            {
                MessageBox.Show("Si è verificato un errore durante l'eliminazione delle impostazioni utente-polisweb nel database.\n\nEccezione: " + ex.Message, "ERRORE", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Stop);
                return;
            }
        }

        /// <summary>
        /// Resolves the settings for a case in three steps: the first row with this CodPratica,
        /// else the user's general row, else the defaults. Exceptions from the query are not caught
        /// here. A default result has both codes 0, not the ones asked for.
        /// </summary>
        public static ConfigPratica GetConfigPolisweb(string PathDatabases,
                                                      long   CodPratica,
                                                      long CodUtente)
        {
            //Verifica se nel database esistono già impostazioni polisweb per la pratica/utente
            string myQuery = "SELECT * FROM ConfigImportPW WHERE CodPratica = " + CodPratica.ToString();
            DataTable dt = DbUtils.RiempiDataTable(PathDatabases, myQuery, null);
            if (dt.Rows.Count > 0)
                return ParseConfigPolisweb(dt.Rows[0]);

            return GetConfigPoliswebGeneriche(PathDatabases, CodUtente);
        }

        /// <summary>
        /// Returns the user's general row, or the defaults when none exists. When several rows
        /// match, only the first one returned by the query is used.
        /// </summary>
        public static ConfigPratica GetConfigPoliswebGeneriche(string PathDatabases,
                                                      long CodUtente)
        {
            //Verifica se nel database esistono già impostazioni polisweb per la pratica/utente
            string myQuery = "SELECT * FROM ConfigImportPW WHERE CodUtente = " + CodUtente + " AND (CodPratica IS NULL OR CodPratica = 0)";
            DataTable dt = DbUtils.RiempiDataTable(PathDatabases, myQuery, null);
            if (dt.Rows.Count > 0)
                return ParseConfigPolisweb(dt.Rows[0]);

            return GetConfigPoliswebDefault();
        }

        /// <summary>
        /// Starting values when no row applies: every flag true and both codes 0.
        /// </summary>
        public static ConfigPratica GetConfigPoliswebDefault()
        {
            ConfigPratica TmpConfigStruct = new ConfigPratica();
            TmpConfigStruct.PraticaTitolareSovrascrivi      = true;
            TmpConfigStruct.PraticaStatoSovrascrivi         = true;
            TmpConfigStruct.PraticaOggettoSovrascrivi       = true;
            TmpConfigStruct.PraticaValoreSovrascrivi        = true;
            TmpConfigStruct.ForoGiudiceSovrascrivi          = true;
            TmpConfigStruct.ForoSezioneSovrascrivi          = true;
            TmpConfigStruct.PartiAggiungiNuove              = true;
            TmpConfigStruct.PartiAggiornaEsistenti          = true;
            TmpConfigStruct.PartiScollegaNonEsistentiNelPw  = true;

            return TmpConfigStruct;
        }

        /// <summary>
        /// Loads every case-specific row, skipping general rows whose CodPratica is NULL or 0, for
        /// use with GetConfigPratica.
        /// </summary>
        public static List<ConfigPratica> GetConfigPoliswebAllPratiche(string PathDatabases)
        {
            string myQuery = "SELECT * FROM ConfigImportPW WHERE CodPratica IS NOT NULL AND CodPratica > 0 ";
            DataTable dt = DbUtils.RiempiDataTable(PathDatabases, myQuery, null);
            return ParseConfigPolisweb(dt);
        }

        /// <summary>
        /// Finds the first entry with this case code, removes it from the caller's list and returns
        /// it; if none matches, ConfigDefault is returned and the list is unchanged. The nullable
        /// marks "not found", since a struct cannot be null. Example: with entries for cases 10 and
        /// 20, a call for 10 returns that entry and leaves only 20. A second call for 10 then gets
        /// the default, unless the list held a duplicate.
        /// </summary>
        public static ConfigPratica GetConfigPratica(long CodPratica, ref List<ConfigPratica> ConfigSpecifiche, ConfigPratica ConfigDefault)
        {
            ConfigPratica? Config = null;
            for (int i = 0; i < ConfigSpecifiche.Count; i++)
            {
                ConfigPratica TmpStr = ConfigSpecifiche[i];
                if (CodPratica == TmpStr.CodPratica)
                {
                    Config = TmpStr;
                    ConfigSpecifiche.RemoveAt(i);
                    break;
                }
            }
            if (!Config.HasValue)
                Config = ConfigDefault;

            return Config.Value;
        }

    }
}
