/*
 * Converts between the typed field holders and SQL text or DataTable contents. The GetSqlUpdate
 * overloads build the comma-separated SET list of an UPDATE from changed holders, and the
 * ReadDataTableValue overloads load a holder from a given row of a filled DataTable. The remaining
 * helpers format dates, numbers and strings as SQL literals and limit string length.
 */
using System;
using System.Linq;
using System.Data;

namespace AgendaDatabase
{
    public static class Libreria
    {
        #region metodi
        /// <summary>
        /// Returns "" for an unchanged holder and leaves virgola as it is; otherwise returns
        /// virgola, the column and its value, then sets virgola to "," for the next call. Starting
        /// from "", a first changed holder gives "A = 1" and a second ",B = 'x'".
        /// </summary>
        public static string GetSqlUpdate(this DataTypes.FieldBit campo, ref string virgola)
        {
            string ret = "";
            if (campo.Changed)
            {
                ret = virgola + campo.Field + " = " + campo.ValueSql;
                virgola = ",";
                return ret;
            }
            else
                return ret;
        }

        public static string GetSqlUpdate(this DataTypes.FieldDateTime campo, ref string virgola)
        {
            string ret = "";
            if (campo.Changed)
            {
                ret = virgola + campo.Field + " = " + campo.ValueSql;
                virgola = ",";
                return ret;
            }
            else
                return ret;
        }

        public static string GetSqlUpdate(this DataTypes.FieldString campo, ref string virgola)
        {
            string ret = "";
            if (campo.Changed)
            {
                ret = virgola + campo.Field + " = " + campo.ValueSql;
                virgola = ",";
                return ret;
            }
            else
                return ret;
        }

        public static string GetSqlUpdate(this DataTypes.FieldLong campo, ref string virgola)
        {
            string ret = "";
            if (campo.Changed)
            {
                ret = virgola + campo.Field + " = " + campo.ValueSql;
                virgola = ",";
                return ret;
            }
            else
                return ret;
        }

        public static string GetSqlUpdate(this DataTypes.FieldDouble campo, ref string virgola)
        {
            string ret = "";
            if (campo.Changed)
            {
                ret = virgola + campo.Field + " = " + campo.ValueSql;
                virgola = ",";
                return ret;
            }
            else
                return ret;
        }

        /// <summary>
        /// Column names may be bracketed for SQL, while DataTable columns carry the bare name, e.g.
        /// "[Data]" becomes "Data".
        /// </summary>
        private static string GetCampoFormatoDatatable(string campo)
        {
            campo = campo.Replace("[", "");
            campo = campo.Replace("]", "");
            return campo;
        }

        /// <summary>
        /// Row numbers are one-based: riga 1 reads the first DataTable row. An out-of-range row
        /// clears the holder, a missing column leaves it unchanged and DBNull becomes 0.
        /// </summary>
        public static DataTypes.FieldDouble ReadDataTableValue(DataTable tabella, int riga, DataTypes.FieldDouble campo)
        {
            riga--;
            if (riga < 0 || riga > tabella.Rows.Count - 1)
            {
                campo.Clear();
                return campo;
            }
            if(tabella.Columns.Contains(GetCampoFormatoDatatable(campo.Field)))
            {
                if (!DBNull.Value.Equals(tabella.Rows[riga][GetCampoFormatoDatatable(campo.Field)]))
                    campo.Value = Convert.ToDouble(tabella.Rows[riga][GetCampoFormatoDatatable(campo.Field)]);
                else
                    campo.Value = 0;
            }
            // Assigning Value marks the holder Changed, so the flag is reset to show the loaded
            // value as unmodified.
            campo.Changed = false;
            return campo;
        }

        public static DataTypes.FieldBit ReadDataTableValue(DataTable tabella, int riga, DataTypes.FieldBit campo)
        {
            riga--;
            if (riga < 0 || riga > tabella.Rows.Count - 1)
            {
                campo.Clear();
                return campo;
            }
            if (tabella.Columns.Contains(GetCampoFormatoDatatable(campo.Field)))
            {
                if (!DBNull.Value.Equals(tabella.Rows[riga][GetCampoFormatoDatatable(campo.Field)]))
                    campo.Value = Convert.ToBoolean(tabella.Rows[riga][GetCampoFormatoDatatable(campo.Field)]);
                else
                    campo.Value = false;
            }
            campo.Changed = false;
            return campo;
        }

        public static DataTypes.FieldDateTime ReadDataTableValue(DataTable tabella, int riga, DataTypes.FieldDateTime campo)
        {
            riga--;
            if (riga < 0 || riga > tabella.Rows.Count - 1)
            {
                campo.Clear();
                return campo;
            }
            if (tabella.Columns.Contains(GetCampoFormatoDatatable(campo.Field)))
            {
                // The cast needs the column to hold a DateTime; DBNull maps to the 1900-01-01
                // empty value, which ValueSql writes as null.
                if (!DBNull.Value.Equals(tabella.Rows[riga][GetCampoFormatoDatatable(campo.Field)]))
                    campo.Value = (DateTime)tabella.Rows[riga][GetCampoFormatoDatatable(campo.Field)];
                else
                    campo.Value = new DateTime(1900, 1, 1);
            }
            campo.Changed = false;
            return campo;
        }

        public static DataTypes.FieldString ReadDataTableValue(DataTable tabella, int riga, DataTypes.FieldString campo)
        {
            riga--;
            if (riga < 0 || riga > tabella.Rows.Count - 1)
            {
                campo.Clear();
                return campo;
            }
            if (tabella.Columns.Contains(GetCampoFormatoDatatable(campo.Field)))
            {
                // DBNull becomes ""; the Value assignment also applies the holder's maxLength.
                if (!DBNull.Value.Equals(tabella.Rows[riga][GetCampoFormatoDatatable(campo.Field)]))
                    campo.Value = (string)tabella.Rows[riga][GetCampoFormatoDatatable(campo.Field)];
                else
                    campo.Value = "";
            }
            campo.Changed = false;
            return campo;
        }

        public static DataTypes.FieldLong ReadDataTableValue(DataTable tabella, int riga, DataTypes.FieldLong campo)
        {
            riga--;
            if (riga < 0 || riga > tabella.Rows.Count - 1)
            {
                campo.Clear();
                return campo;
            }
            if (tabella.Columns.Contains(GetCampoFormatoDatatable(campo.Field)))
            {
                // The stored value goes through Convert.ToInt32 before being widened to long.
                if (!DBNull.Value.Equals(tabella.Rows[riga][GetCampoFormatoDatatable(campo.Field)]))
                    campo.Value = Convert.ToInt32(tabella.Rows[riga][GetCampoFormatoDatatable(campo.Field)]);
                else
                    campo.Value = 0;
            }
            campo.Changed = false;
            return campo;
        }

        /// <summary>
        /// Builds a #...# literal from unpadded parts, so a month of 3 appears as 3, not 03;
        /// isShortDate drops the time part.
        /// </summary>
        public static string GetSqlDate(DateTime data, bool isShortDate = false)
        {
            if (isShortDate)
                return "#" + data.Year + "-" + data.Month + "-" + data.Day + "#";
            else
                return "#" + data.Year + "-" + data.Month + "-" + data.Day + " " + data.Hour + ":" + data.Minute + ":" + data.Second + "#";
        }

        /// <summary>
        /// Only the comma is replaced, e.g. "1234,56" becomes "1234.56".
        /// </summary>
        public static string GetSqlFloat(string testo)
        {
            return testo.Replace(",", ".");
        }

        /// <summary>
        /// Trims, doubles each single quote and by default wraps the text in quotes: "l'anno "
        /// gives 'l''anno'.
        /// </summary>
        public static string GetSqlString(this string testo, bool isInserisciApici = true)
        {
            testo = testo.Trim();
            if (isInserisciApici)
                return "'" + testo.Replace("'", "''") + "'";
            else
                return testo.Replace("'", "''");
        }

        /// <summary>
        /// Trailing spaces are removed before measuring: "abcdef  " with maxLength 4 gives "abcd",
        /// and a maxLength below 1 returns the trimmed text whole.
        /// </summary>
        public static string GetTextMaxLength(string testo, int maxLength)
        {
            testo = testo.TrimEnd();
            if (maxLength < 1)
                return testo;
            if (testo.Length > maxLength)
                return testo.Substring(0, maxLength);
            else
                return testo;
        }
        #endregion
    }
}
