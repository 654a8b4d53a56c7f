/*
 * Keeps per-user key and value rows from the giuriOpzioni table behind the same cursor pattern as
 * EntiDistretti: a select fills a private DataSet through FillDataTable, Row picks the current
 * record and copies it into the four field properties, and EOF marks the end. Rows can be read by
 * user code alone or with a key. They can be deleted by record id, by user and key, or by user,
 * key and value. Insert lets the database assign idGiuriOpzioni and then reads it back into
 * IdGiuriOpzioni.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Text;
using System.Windows.Forms;

namespace AgendaDatabase
{
    public class GiuriOpzioni
    {
        #region " Classe "
        /// <summary>
        /// Consente la gestione dei campi della tabella giuriOpzioni
        /// </summary>
        public GiuriOpzioni(Database database)
        {
            Database = database;
        }
        #endregion
        #region " Properties "
        /// <summary>
        /// Read-only access to the table name used in every statement built here.
        /// </summary>
        public string Tabella { get { return _tabellaDB; } }
        #endregion
        #region " Variabili "
        /// <summary>
        /// Nome fisico della tabella
        /// </summary>
        /// <remarks>Modificare a seconda delle proprie esigenze</remarks>
        private static string _tabellaDB = "giuriOpzioni";
        #endregion
        #region " Campi "
        public Database Database;
        /// <summary>
        /// Each object's Field is the column name used in the generated SQL; ValorizzaCampi
        /// replaces these property values with what ReadDataTableValue returns whenever Row
        /// changes.
        /// </summary>
        public DataTypes.FieldLong IdGiuriOpzioni { get; set; } = new DataTypes.FieldLong() { Field = "idGiuriOpzioni" };
        public DataTypes.FieldLong CodiceUtente { get; set; } = new DataTypes.FieldLong() { Field = "codiceUtente" };
        public DataTypes.FieldString Chiave { get; set; } = new DataTypes.FieldString() { Field = "chiave", maxLength = 30 };
        public DataTypes.FieldString Valore { get; set; } = new DataTypes.FieldString() { Field = "valore", maxLength = 255 };
        #endregion
        #region " Proprieta' '"
        private int _row;
        /// <summary>
        /// Same 1-based rule: anything below 1 becomes 1, anything higher is kept, and every set
        /// reloads the four properties from that row.
        /// </summary>
        public int Row
        {
            get { return _row; }
            set
            {
                _row = value;
                _row = _row < 1 ? 1 : _row;
                ValorizzaCampi();
            }
        }
        public int RowCount
        {
            // Needs a prior select, since the DataSet has no giuriOpzioni table until Fill creates
            // it.
            get { return _dataset.Tables[_tabellaDB].Rows.Count; }
        }
        #endregion
        #region " Dataset "
        private DataSet _dataset = new DataSet("ds" + _tabellaDB);
        /// <summary>
        /// Consente di recuperare il numero massimo di righe da leggere
        /// </summary>
        /// <remarks>Da usare per la clausola TOP</remarks>
        public long Top;
        #endregion
        #region " Metodi "
        /// <summary>
        /// The id and user code go back to 0 and the key and value to empty strings before each row
        /// is read.
        /// </summary>
        public void ClearFields()
        {
            IdGiuriOpzioni.Clear(0);
            CodiceUtente.Clear(0);
            Chiave.Clear("");
            Valore.Clear("");
        }
        /// <summary>
        /// A select leaves Row at 1, so a loop can read the fields, do Row++, and stop when this
        /// returns true; with 2 rows that happens at Row 3.
        /// </summary>
        public bool EOF()
        {
            if (_row > RowCount)
            {
                return true;
            }
            return false;
        }
        private void ValorizzaCampi()
        {
            ClearFields();
            IdGiuriOpzioni = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, IdGiuriOpzioni);
            CodiceUtente = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, CodiceUtente);
            Chiave = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, Chiave);
            Valore = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, Valore);
        }
        #region " Select "
        /// <summary>
        /// DataSet.Clear drops the previous query's rows but keeps the table, so RowCount counts
        /// only the new result; _row is set directly so that the fields are not read before Fill.
        /// </summary>
        private void FillDataTable(string sql)
        {
            OleDbDataAdapter da = new OleDbDataAdapter(sql, Database.Connection);

            //inizializzo il row
            _row = 1;

            //pulisco il datatable
            _dataset.Clear();
            //ed eseguo la query
            da.Fill(_dataset, _tabellaDB);
            ClearFields();
            if (_dataset.Tables[_tabellaDB].Rows.Count > 0)
            {
                ValorizzaCampi();
            }
        }
        /// <summary>
        /// Seleziona tutti i record che corrispondono agli argomenti passati
        /// </summary>
        /// <param name="fields">Campi da leggere</param>
        /// <param name="where">Clausola where</param>
        /// <param name="orderby">Ordinamento</param>
        public void SelectWhere(string fields, string where, string orderby)
        {
            // Blank arguments are allowed but null ones are not, since each is trimmed; blank
            // fields means every column.
            if (fields.Trim().Length == 0)
            {
                fields = "*";
            }
            if (where.Trim().Length > 0)
            {
                where = " WHERE " + where;
            }
            if (orderby.Trim().Length > 0)
            {
                orderby = " ORDER BY " + orderby;
            }

            // where and orderby are inserted as given after their keyword, so they must be
            // complete SQL fragments written with this table's column names, such as codiceUtente
            // or chiave.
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
        /// <summary>
        /// Seleziona tutti i record che corrispondono agli argomenti passati
        /// </summary>
        /// <param name="fields">Campi da leggere</param>
        public void Select(string fields)
        {
            if (fields.Trim().Length == 0)
            {
                fields = "*";
            }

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
        /// codUtente is a long and goes into the text unquoted: 42 gives codiceUtente = 42.
        /// </summary>
        public void Select(string fields, long codUtente)
        {
            if (fields.Trim().Length == 0)
            {
                fields = "*";
            }

            StringBuilder sql = new StringBuilder("SELECT ");
            if (Top > 0)
            {
                sql.AppendLine("TOP " + Top.ToString());
            }
            sql.AppendLine(fields);
            sql.AppendLine(" FROM " + _tabellaDB);
            sql.AppendLine(" WHERE ");
            sql.AppendLine(" ( ");
            sql.AppendLine(CodiceUtente.Field + " = " + codUtente);
            sql.AppendLine(" ) ");

            FillDataTable(sql.ToString());
        }
        /// <summary>
        /// Loads the rows for one user and one key; every row sharing that pair is loaded, in no
        /// set order since no ORDER BY is added.
        /// </summary>
        public void Select(string fields, long codUtente, string chiave)
        {
            if (fields.Trim().Length == 0)
            {
                fields = "*";
            }

            StringBuilder sql = new StringBuilder("SELECT ");
            if (Top > 0)
            {
                sql.AppendLine("TOP " + Top.ToString());
            }
            sql.AppendLine(fields);
            sql.AppendLine(" FROM " + _tabellaDB);
            sql.AppendLine(" WHERE ");
            sql.AppendLine(" ( ");
            sql.AppendLine(CodiceUtente.Field + " = " + codUtente + " AND ");
            sql.AppendLine(Chiave.Field + " = " + Libreria.GetSqlString(chiave, true));
            sql.AppendLine(" ) ");

            FillDataTable(sql.ToString());
        }
        #endregion
        #region " Add-Edit-Delete "
        /// <summary>
        /// IdGiuriOpzioni is left out because Update uses it in the WHERE clause; the shared
        /// virgola carries the separator state across the three GetSqlUpdate calls.
        /// </summary>
        private string GetStringaUpdate()
        {
            //preparo lo statement di update
            StringBuilder sql = new StringBuilder("");
            string virgola = "";

            //concateno gli update di ogni singolo campo
            sql.AppendLine(Libreria.GetSqlUpdate(CodiceUtente, ref virgola));
            sql.AppendLine(Libreria.GetSqlUpdate(Chiave, ref virgola));
            sql.AppendLine(Libreria.GetSqlUpdate(Valore, ref virgola));
            return sql.ToString();
        }
        /// <summary>
        /// Targets rows by idGiuriOpzioni; nothing is sent when GetStringaUpdate yields only line
        /// breaks, which is why the text is trimmed before its length is tested.
        /// </summary>
        public void Update(long idRecord)
        {
            string campiValori = "";
            string sql = "";

            campiValori = GetStringaUpdate();

            //se non ci sono dati da modificare esco
            if (campiValori.Trim().Length == 0)
            {
                return;
            }

            sql = " UPDATE " + _tabellaDB + Environment.NewLine;
            sql += " SET " + campiValori + Environment.NewLine;
            sql += " WHERE " + Environment.NewLine;
            sql += IdGiuriOpzioni.Field + " = " + idRecord;

            using (OleDbCommand cmd = new OleDbCommand(sql, Database.Connection))
            {
                cmd.ExecuteNonQuery();
            }
        }
        /// <summary>
        /// Removes rows whose idGiuriOpzioni equals idRecord.
        /// </summary>
        public void Delete(long idRecord)
        {
            string sql = "";

            sql = " DELETE FROM " + _tabellaDB + Environment.NewLine;
            sql += " WHERE " + Environment.NewLine;
            sql += IdGiuriOpzioni.Field + " = " + idRecord;

            using (OleDbCommand cmd = new OleDbCommand(sql, Database.Connection))
            {
                cmd.ExecuteNonQuery();
            }
        }
        /// <summary>
        /// Removes every value stored under one key for one user; the three-argument overload below
        /// also requires the value to match, so it removes only rows holding that exact value.
        /// </summary>
        public void Delete(long codutente, string chiave)
        {
            string sql = "";

            sql = " DELETE FROM " + _tabellaDB + Environment.NewLine;
            sql += " WHERE " + Environment.NewLine;
            sql += CodiceUtente.Field + " = " + codutente + " AND ";
            sql += Chiave.Field + " = " + Libreria.GetSqlString(chiave, true);

            using (OleDbCommand cmd = new OleDbCommand(sql, Database.Connection))
            {
                cmd.ExecuteNonQuery();
            }
        }
        public void Delete(long codutente, string chiave, string valore)
        {
            string sql = "";

            sql = " DELETE FROM " + _tabellaDB + Environment.NewLine;
            sql += " WHERE " + Environment.NewLine;
            sql += CodiceUtente.Field + " = " + codutente + " AND ";
            sql += Chiave.Field + " = " + Libreria.GetSqlString(chiave, true) + " AND ";
            sql += Valore.Field + " = " + Libreria.GetSqlString(valore, true);

            using (OleDbCommand cmd = new OleDbCommand(sql, Database.Connection))
            {
                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// idGiuriOpzioni is not in the column list, so the database fills it; the other three
        /// columns always come from ValueSql, in the same order as the column list.
        /// </summary>
        public void Insert()
        {
            string sql = "";
            sql += "INSERT INTO " + _tabellaDB + Environment.NewLine;
            sql += " ( " + Environment.NewLine;
            sql += CodiceUtente.Field + "," + Environment.NewLine;
            sql += Chiave.Field + "," + Environment.NewLine;
            sql += Valore.Field + Environment.NewLine;
            sql += " ) " + Environment.NewLine;
            sql += " VALUES " + Environment.NewLine;
            sql += " ( " + Environment.NewLine;
            sql += CodiceUtente.ValueSql + "," + Environment.NewLine;
            sql += Chiave.ValueSql + "," + Environment.NewLine;
            sql += Valore.ValueSql + Environment.NewLine;
            sql += " ) " + Environment.NewLine;

            using (OleDbCommand cmd = new OleDbCommand(sql, Database.Connection))
            {
                cmd.ExecuteNonQuery();
                // Reuses the same command, and so the same connection, right after the insert:
                // @@Identity returns the last identity value generated on that connection, so
                // another insert on it in between would change the answer.
                cmd.CommandText = "SELECT @@Identity";
                // ExecuteScalar returns an object, and the (int) unbox succeeds only when the
                // provider boxed an Int32; the value then goes into IdGiuriOpzioni.Value.
                IdGiuriOpzioni.Value = (int)cmd.ExecuteScalar();
            }
        }
        #endregion
        #endregion
    }
}
