/*
 * Maps the TipoUtente table in the same way: four typed fields hold one row of the latest query.
 * The Select methods fill a private DataSet through FillDataTable and load row 1, Row moves to
 * another row, and EOF signals the end. Update, Delete and Insert run directly through
 * Database.Connection. The SQL is built with StringBuilder.AppendLine, so its parts are separated
 * by line breaks, which SQL reads as whitespace.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Text;


namespace AgendaDatabase
{
    public class TipoUtente
    {
        private DataSet _dataset = new DataSet("ds" + _tabellaDB);
        private static string _tabellaDB = "TipoUtente";
        private int _row = 0;
        public Database Database;
        public long Top = 0;
        public DataTypes.FieldLong CodTipoUtente = new DataTypes.FieldLong()
        {
            Field = "CodTipoUtente",
        };

        public DataTypes.FieldString Descrizione = new DataTypes.FieldString()
        {
            Field = "Descrizione",
            maxLength = 50,
        };
        public DataTypes.FieldBit PosizioneParte = new DataTypes.FieldBit()
        {
            Field = "PosizioneParte",
        };

        public DataTypes.FieldLong CodTipoUtenteLink = new DataTypes.FieldLong()
        {
            Field = "CodTipoUtenteLink",
        };
        /// <summary>
        /// Only the three non-key fields go into the SET list, so Update leaves CodTipoUtente
        /// unchanged. AppendLine adds a line break after each piece even when GetSqlUpdate returns
        /// nothing. In that case the result is pure whitespace, and Update's Trim check treats it
        /// as empty.
        /// </summary>
        private string GetStringaUpdate()
        {
            StringBuilder b = new StringBuilder("");
            string sqlupdate = "";

            b.AppendLine(Libreria.GetSqlUpdate(Descrizione, ref sqlupdate));
            b.AppendLine(Libreria.GetSqlUpdate(PosizioneParte, ref sqlupdate));
            b.AppendLine(Libreria.GetSqlUpdate(CodTipoUtenteLink, ref sqlupdate));
            return b.ToString();
        }
        public TipoUtente(Database database = null)
        {
            Database = database;
        }

        /// <summary>
        /// Values below 1 become 1, and the four fields are reloaded from that row. A value past
        /// RowCount is kept as given and makes EOF return true.
        /// </summary>
        public int Row
        {
            get
            {
                return _row;
            }
            set
            {
                _row = value;
                _row = _row < 1 ? 1 : _row;
                ValorizzaCampi();
            }
        }
        public int RowCount
        {
            get
            {
                return _dataset.Tables[_tabellaDB].Rows.Count;
            }
        }

        public void ClearFields()
        {
            CodTipoUtente.Clear(0);
            Descrizione.Clear("");
            PosizioneParte.Clear(false);
            CodTipoUtenteLink.Clear(0);
        }
        /// <summary>
        /// True when Row passes RowCount. After a query with no rows it is true at once, because
        /// _row is 1 and RowCount is 0.
        /// </summary>
        public bool EOF()
        {
            if (_row > this.RowCount)
            { return true; }
            return false;
        }
        private void ValorizzaCampi()
        {
            ClearFields();
            CodTipoUtente = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, CodTipoUtente);
            Descrizione = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, Descrizione);
            PosizioneParte = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, PosizioneParte);
            CodTipoUtenteLink = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, CodTipoUtenteLink);
        }
        /// <summary>
        /// Resets the cursor to 1 and replaces the previous rows with the query result. Row 1 is
        /// loaded only if it exists; otherwise the fields keep their ClearFields defaults.
        /// </summary>
        private void FillDataTable(string sql)
        {
            OleDbDataAdapter da = new OleDbDataAdapter(sql, Database.Connection);
            _row = 1;
            _dataset.Clear();
            da.Fill(_dataset, _tabellaDB);
            ClearFields();
            if (_dataset.Tables[_tabellaDB].Rows.Count > 0)
            {
                ValorizzaCampi();
            }
        }
        /// <summary>
        /// With Top = 0, SelectWhere("", "", "Descrizione") produces "SELECT *", " FROM
        /// TipoUtente", an empty line and " ORDER BY Descrizione" on separate lines. A blank where
        /// still gets its own empty line. All arguments must be non-null because each is trimmed.
        /// </summary>
        public void SelectWhere(string fields, string where, string orderby)
        {
            if (fields.Trim().Length == 0)
            { fields = "*"; }
            if (where.Trim().Length > 0)
            { where = " WHERE " + where; }
            if (orderby.Trim().Length > 0)
            { orderby = " ORDER BY " + orderby; }
            StringBuilder sql = new StringBuilder("SELECT ");
            if (Top > 0)
            {
                sql.AppendLine("TOP " + Top.ToString());
            }
            sql.AppendLine(fields);
            sql.AppendLine(" FROM " + _tabellaDB);
            sql.AppendLine(where);
            sql.AppendLine(orderby);
            FillDataTable(sql.ToString());
        }
        public void Select(string fields)
        {
            if (fields.Trim().Length == 0)
            { fields = "*"; }
            StringBuilder sql = new StringBuilder("SELECT ");
            if (Top > 0)
            {
                sql.AppendLine("TOP " + Top.ToString());
            }
            sql.AppendLine(fields);
            sql.AppendLine(" FROM " + _tabellaDB);
            FillDataTable(sql.ToString());
        }
        /// <summary>
        /// Selects the rows whose CodTipoUtente equals the argument, wrapping the condition in
        /// parentheses on its own lines.
        /// </summary>
        public void Select(string fields, long codtipoutente)
        {
            if (fields.Trim().Length == 0)
            { fields = "*"; }
            StringBuilder sql = new StringBuilder("SELECT ");
            if (Top > 0)
            {
                sql.AppendLine("TOP " + Top.ToString());
            }
            sql.AppendLine(fields);
            sql.AppendLine(" FROM " + _tabellaDB);
            sql.AppendLine(" WHERE ");
            sql.AppendLine(" ( ");
            sql.AppendLine(CodTipoUtente.Field + " = " + codtipoutente);
            sql.AppendLine(" ) ");
            FillDataTable(sql.ToString());
        }
        /// <summary>
        /// Sets Descrizione, PosizioneParte and CodTipoUtenteLink on the rows whose CodTipoUtente
        /// matches the argument. The connection must already be open.
        /// </summary>
        public void Update(long codtipoutente)
        {
            string s = GetStringaUpdate();
            if (s.Trim().Length == 0)
            { return; }
            string sql = " UPDATE " + _tabellaDB + System.Environment.NewLine;
            sql = sql + " SET " + s + System.Environment.NewLine;
            sql = sql + " WHERE " + System.Environment.NewLine;
            sql = sql + CodTipoUtente.Field + " = " + codtipoutente;

            using (OleDbCommand cmd = new OleDbCommand(sql, this.Database.Connection))
            {
                cmd.ExecuteNonQuery();
            }
        }
        public void Delete(long codtipoutente)
        {
            string sql = "";
            sql = " DELETE FROM " + _tabellaDB + System.Environment.NewLine;
            sql = sql + " WHERE " + System.Environment.NewLine;
            sql = sql + CodTipoUtente.Field + " = " + codtipoutente;

            using (OleDbCommand cmd = new OleDbCommand(sql, this.Database.Connection))
            {
                cmd.ExecuteNonQuery();
            }
        }
        /// <summary>
        /// The column and VALUES lists must name the same four fields in the same order.
        /// CodTipoUtente is sent explicitly with its current value, and nothing is read back after
        /// the insert.
        /// </summary>
        public void Insert()
        {
            string sql = "";
            sql = sql + "INSERT INTO " + _tabellaDB + System.Environment.NewLine;
            sql = sql + " ( " + System.Environment.NewLine;
            sql = sql + CodTipoUtente.Field + "," + System.Environment.NewLine;
            sql = sql + Descrizione.Field + "," + System.Environment.NewLine;
            sql = sql + PosizioneParte.Field + "," + System.Environment.NewLine;
            sql = sql + CodTipoUtenteLink.Field + System.Environment.NewLine;
            sql = sql + " ) " + System.Environment.NewLine;
            sql = sql + " VALUES " + System.Environment.NewLine;
            sql = sql + " ( " + System.Environment.NewLine;
            sql = sql + CodTipoUtente.ValueSql + "," + System.Environment.NewLine;
            sql = sql + Descrizione.ValueSql + "," + System.Environment.NewLine;
            sql = sql + PosizioneParte.ValueSql + "," + System.Environment.NewLine;
            sql = sql + CodTipoUtenteLink.ValueSql + System.Environment.NewLine;
            sql = sql + " ) " + System.Environment.NewLine;

            using (OleDbCommand cmd = new OleDbCommand(sql, this.Database.Connection))
            {
                cmd.ExecuteNonQuery();
            }
        }
    }
}
