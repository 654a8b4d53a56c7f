/*
 * Maps the EntiDistretti table onto a one-record cursor. Each select method builds SQL text and
 * passes it to FillDataTable, which reloads the private DataSet, rewinds to row 1 and copies that
 * row into the public field objects. Setting Row later copies another row, and EOF tells when Row
 * has passed the last one. Insert, Update and Delete go the other way: they turn the current field
 * values into a statement run on Database.Connection and leave the loaded rows as they were. A
 * positive Top adds a TOP clause to every select.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Text;
using System.Windows.Forms;

namespace AgendaDatabase
{
    public class EntiDistretti
    {
        #region " Classe "
        /// <summary>
        /// Consente la gestione dei campi della tabella EntiDistretti
        /// </summary>
        public EntiDistretti(Database database)
        {
            Database = database;
        }
        #endregion
        #region " Variabili "
        /// <summary>
        /// Nome fisico della tabella
        /// </summary>
        /// <remarks>Modificare a seconda delle proprie esigenze</remarks>
        private static string _tabellaDB = "EntiDistretti";
        #endregion
        #region " Campi "
        /// <summary>
        /// Supplies the OleDbConnection for every query; the adapter in FillDataTable opens and
        /// closes it if it is closed, but ExecuteNonQuery in Insert, Update and Delete needs it
        /// already open.
        /// </summary>
        public Database Database;
        /// <summary>
        /// Field holds the column name written into the SQL; ValorizzaCampi assigns each of these
        /// fields the object ReadDataTableValue returns, so read them from this instance after Row
        /// changes rather than keeping an earlier reference.
        /// </summary>
        public DataTypes.FieldString NomeEnte = new DataTypes.FieldString() { Field = "NomeEnte", maxLength = 255 };
        public DataTypes.FieldString CodiceEnte = new DataTypes.FieldString() { Field = "CodiceEnte", maxLength = 15 };
        public DataTypes.FieldString CodiceDistretto = new DataTypes.FieldString() { Field = "CodiceDistretto", maxLength = 7 };
        public DataTypes.FieldBit Soppresso = new DataTypes.FieldBit() { Field = "Soppresso" };
        #endregion
        #region " Proprieta' '"
        private int _row;
        /// <summary>
        /// Row is 1-based and clamped only from below: setting 0 or -5 gives 1, while a value past
        /// RowCount is kept so EOF can report it; every set, even to the same number, refills the
        /// fields.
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
        /// <summary>
        /// Valid only after a select has run, since the table is created in the DataSet by the
        /// first Fill, and the Tables indexer by name gives null before that.
        /// </summary>
        public int RowCount
        {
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
        /// Resets each field to an empty string or false, so a field that ReadDataTableValue does
        /// not set keeps nothing from an earlier row.
        /// </summary>
        public void ClearFields()
        {
            NomeEnte.Clear("");
            CodiceEnte.Clear("");
            CodiceDistretto.Clear("");
            Soppresso.Clear(false);
        }
        /// <summary>
        /// With 3 rows, Row 1 to 3 are records and 4 is EOF; after a select that returns nothing,
        /// RowCount is 0 and Row is 1, so EOF is true at once.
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
            NomeEnte = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, NomeEnte);
            CodiceEnte = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, CodiceEnte);
            CodiceDistretto = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, CodiceDistretto);
            Soppresso = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, Soppresso);
        }
        #region " Select "
        /// <summary>
        /// Sets _row through the field rather than the Row property, so ValorizzaCampi does not run
        /// before the new rows are loaded.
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
            // An empty result leaves the fields cleared and EOF true, and no row is read.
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
            // fields, where and orderby must not be null, since each is trimmed; a blank fields
            // list becomes *, and a blank where or orderby adds only an empty line.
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

            // AppendLine keeps the parts apart: with Top 10, blank fields, where "Soppresso=0" and
            // orderby "NomeEnte", the lines are SELECT TOP 10, *, FROM EntiDistretti, WHERE
            // Soppresso=0, ORDER BY NomeEnte.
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
        /// Loads rows whose CodiceEnte equals codiceEnte, formatted by Libreria.GetSqlString with
        /// its second argument true; no ORDER BY is added.
        /// </summary>
        public void Select(string fields, string codiceEnte)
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
            sql.AppendLine(CodiceEnte.Field + " = " + Libreria.GetSqlString(codiceEnte, true));
            sql.AppendLine(" ) ");

            FillDataTable(sql.ToString());
        }

        public void SelectByNomeEnte(string fields, string nomeEnte)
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
            sql.AppendLine(NomeEnte.Field + " = " + Libreria.GetSqlString(nomeEnte, true));
            sql.AppendLine(" ) ");

            FillDataTable(sql.ToString());
        }

        /// <summary>
        /// Matches text anywhere in NomeEnte: tribunale "abc" gives NomeEnte LIKE '%abc%', with the
        /// quotes and percent signs written here, so GetSqlString gets false. With
        /// escludiSoppressi, only rows whose Soppresso is 0 are kept; results are ordered by
        /// NomeEnte.
        /// </summary>
        public void SelectTribunali(string fields, string tribunale, bool escludiSoppressi)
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
            sql.AppendLine(NomeEnte.Field + " LIKE '%" + Libreria.GetSqlString(tribunale, false) + "%'");
            if (escludiSoppressi)
            {
                sql.AppendLine(" AND " + Soppresso.Field + "=0");
            }
            sql.AppendLine(" ) ");
            sql.AppendLine(" ORDER BY " + NomeEnte.Field);

            FillDataTable(sql.ToString());
        }
        #endregion
        #region " Add-Edit-Delete "
        /// <summary>
        /// virgola is passed by reference to all four GetSqlUpdate calls, so the separator state
        /// carries from one field to the next; GetSqlUpdate decides which fields enter the SET
        /// list.
        /// </summary>
        private string GetStringaUpdate()
        {
            //preparo lo statement di update
            StringBuilder sql = new StringBuilder("");
            string virgola = "";

            //concateno gli update di ogni singolo campo
            sql.AppendLine(Libreria.GetSqlUpdate(NomeEnte, ref virgola));
            sql.AppendLine(Libreria.GetSqlUpdate(CodiceEnte, ref virgola));
            sql.AppendLine(Libreria.GetSqlUpdate(CodiceDistretto, ref virgola));
            sql.AppendLine(Libreria.GetSqlUpdate(Soppresso, ref virgola));
            return sql.ToString();
        }
        /// <summary>
        /// The row is found by the codiceEnte argument, while the SET list can carry the CodiceEnte
        /// field's own value, so passing the old code with a new value in CodiceEnte changes the
        /// code.
        /// </summary>
        public void Update(string codiceEnte)
        {
            string campiValori = "";
            campiValori = GetStringaUpdate();

            //se non ci sono dati da modificare esco
            if (campiValori.Trim().Length == 0)
            {
                // The Trim test matters because AppendLine adds line breaks even when every
                // GetSqlUpdate call returns nothing; then no statement is sent.
                return;
            }

            string sql = " UPDATE " + _tabellaDB + Environment.NewLine;
            sql += " SET " + campiValori + Environment.NewLine;
            sql += " WHERE " + Environment.NewLine;
            sql += CodiceEnte.Field + " = " + Libreria.GetSqlString( codiceEnte, true);

            // The loaded DataSet is not refreshed; run a select again to see the change.
            using (OleDbCommand cmd = new OleDbCommand(sql, Database.Connection))
            {
                cmd.ExecuteNonQuery();
            }
        }
        /// <summary>
        /// Deletes every row whose CodiceEnte matches, without checking how many there are.
        /// </summary>
        public void Delete(string codiceEnte)
        {
            string sql = " DELETE FROM " + _tabellaDB + Environment.NewLine;
            sql += " WHERE " + Environment.NewLine;
            sql += CodiceEnte.Field + " = " + Libreria.GetSqlString( codiceEnte, true);

            using (OleDbCommand cmd = new OleDbCommand(sql, Database.Connection))
            {
                cmd.ExecuteNonQuery();
            }
        }
        /// <summary>
        /// Writes all four columns from ValueSql, whatever GetSqlUpdate would choose; the column
        /// list and the value list must stay in the same order.
        /// </summary>
        public void Insert()
        {
            string sql = "";
            sql += "INSERT INTO " + _tabellaDB + Environment.NewLine;
            sql += " ( " + Environment.NewLine;
            sql += NomeEnte.Field + "," + Environment.NewLine;
            sql += CodiceEnte.Field + "," + Environment.NewLine;
            sql += CodiceDistretto.Field + "," + Environment.NewLine;
            sql += Soppresso.Field + Environment.NewLine;
            sql += " ) " + Environment.NewLine;
            sql += " VALUES " + Environment.NewLine;
            sql += " ( " + Environment.NewLine;
            sql += NomeEnte.ValueSql + "," + Environment.NewLine;
            sql += CodiceEnte.ValueSql + "," + Environment.NewLine;
            sql += CodiceDistretto.ValueSql + "," + Environment.NewLine;
            sql += Soppresso.ValueSql + Environment.NewLine;
            sql += " ) " + Environment.NewLine;

            using (OleDbCommand cmd = new OleDbCommand(sql, Database.Connection))
            {
                cmd.ExecuteNonQuery();
            }
        }
        #endregion
        #endregion
    }
}
