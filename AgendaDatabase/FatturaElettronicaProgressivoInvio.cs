/*
 * Maps rows of the FatturaElettronicaProgressivoInvio table, a key, a user code and a
 * progressivoInvio text, onto public typed fields through OLE DB. The select methods build a
 * SELECT statement and hand it to FillDataTable, which reloads a private DataSet, puts the cursor
 * on row 1 and copies that row into the fields. Callers walk the result by setting Row until EOF()
 * returns true. Insert, Update and Delete build SQL from the field values and run it on the
 * Database connection, which must be set first.
 */
using System;
using System.Data;
using System.Data.OleDb;
using static AgendaDatabase.DataTypes;
using AgendaDatabase;

namespace AgendaDatabase
{
    public class FatturaElettronicaProgressivoInvio
    {
        #region DEFINIZIONI E PROPRIETA'

        private static string _tabellaDB = "FatturaElettronicaProgressivoInvio";
        public DataTypes.FieldLong FatturaElettronicaProgressivioInvioID = new DataTypes.FieldLong { Field = "fatturaElettronicaProgressivoInvioID", Value = 0 };
        public DataTypes.FieldLong CodiceUtente = new DataTypes.FieldLong { Field = "codiceUtente", Value = 0 };
        /// <summary>
        /// Public fields let callers set values directly before Insert or Update, but
        /// ValorizzaCampi swaps in new objects on each row change, so references kept by callers
        /// can go stale.
        /// </summary>
        public DataTypes.FieldString ProgressivoInvio = new DataTypes.FieldString { Field = "progressivoInvio" };

        public Database Database = null;

        public long Top = 0;

        /// <summary>
        /// Holds only the latest select result, since FillDataTable clears it before each fill.
        /// </summary>
        private DataSet _dataset = new DataSet("ds"+_tabellaDB);
        private int _row = 0;

        public FatturaElettronicaProgressivoInvio(Database database = null)
        {
            Database = database;
        }

        public string Tabella
        {
            get
            {
                return _tabellaDB;
            }
        }

        /// <summary>
        /// Values below 1 become 1, and every set reloads the three fields from that row.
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
                _row = (_row < 1 ? 1 : _row);

                ValorizzaCampi();
            }
        }

        /// <summary>
        /// Needs an earlier select, because the DataTable only exists in _dataset once Fill has
        /// created it.
        /// </summary>
        public int RowCount
        {
            get
            {
                return _dataset.Tables[_tabellaDB].Rows.Count;
            }
        }

        #endregion

        #region FUNZIONI UTILI
        public void ClearFields()
        {
            FatturaElettronicaProgressivioInvioID.Clear(0);
            CodiceUtente.Clear(0);
            ProgressivoInvio.Clear("");
        }

        /// <summary>
        /// True once the cursor is past the last loaded row, e.g. Row = 3 with 2 rows.
        /// </summary>
        public bool EOF()
        {
            if (_row > RowCount)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Clears the fields and then reads each one from the current _row of the loaded table.
        /// </summary>
        private void ValorizzaCampi()
        {
            ClearFields();

            FatturaElettronicaProgressivioInvioID = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB],_row,FatturaElettronicaProgressivioInvioID);
            CodiceUtente = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, CodiceUtente);
            ProgressivoInvio = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, ProgressivoInvio);
        }
        #endregion

        #region SELECT

        private void FillDataTable(string sql)
        {
            OleDbDataAdapter ad = new OleDbDataAdapter(sql, Database.Connection);

            _row = 1;
            // Without the clear, Fill would append the new rows to those already in the table.
            _dataset.Clear();
            ad.Fill(_dataset, _tabellaDB);

            ClearFields();

            if (_dataset.Tables[_tabellaDB].Rows.Count > 0)
            {
               ValorizzaCampi();
            }
        }

        /// <summary>
        /// None of the arguments may be null, because each is trimmed; empty where and orderby
        /// strings add no clause.
        /// </summary>
        public void SelectWhere(string fields, string where, string orderby)
        {
            if (fields.Trim().Length == 0)
                fields = "*";

            if (where.Trim().Length > 0)
                where = " WHERE " + where;

            if (orderby.Trim().Length > 0)
                orderby = " ORDER BY " + orderby;

            string strSQL = "SELECT ";

            if (Top > 0)
            strSQL += "TOP " + Top.ToString() + " ";

            strSQL += fields;
            strSQL += " FROM " + _tabellaDB;
            strSQL += where;
            strSQL += orderby;

            FillDataTable(strSQL);
        }

        public void Select(string fields)
        {
            if (fields.Trim().Length == 0)
                fields = "*";

            string strSQL = "SELECT ";

            if (Top > 0)
            strSQL += "TOP " + Top.ToString() + " ";

            strSQL += fields;
            strSQL += " FROM " + _tabellaDB;

            FillDataTable(strSQL);
        }

        /// <summary>
        /// Filters on the key column; Select("", 5) gives "SELECT * FROM
        /// FatturaElettronicaProgressivoInvio WHERE ( fatturaElettronicaProgressivoInvioID = 5 )".
        /// </summary>
        public void Select(string fields, long recordId)
        {
            if (fields.Trim().Length == 0)
                fields = "*";

            string strSQL = "SELECT ";

            if (Top > 0)
            strSQL += "TOP " + Top.ToString() + " ";

            strSQL += fields;
            strSQL += " FROM " + _tabellaDB;

            strSQL += " WHERE ";
            strSQL += " ( ";
            strSQL += FatturaElettronicaProgressivioInvioID.Field + " = " + recordId+"";
            strSQL += " ) ";

            FillDataTable(strSQL);
        }

        /// <summary>
        /// Loads every row whose codiceUtente equals the given number.
        /// </summary>
        public void SelectByCodiceUtente(string fields, long codiceUtente)
        {
            if (fields.Trim().Length == 0)
                fields = "*";

            string strSQL = "SELECT ";

            if (Top > 0)
            strSQL += "TOP " + Top.ToString() + " ";

            strSQL += fields;
            strSQL += " FROM " + _tabellaDB;

            strSQL += " WHERE ";
            strSQL += " ( ";
            strSQL += CodiceUtente.Field + " = " + codiceUtente+"";
            strSQL += " ) ";

            FillDataTable(strSQL);
        }



        #endregion

        #region UPDATE

        /// <summary>
        /// Only CodiceUtente and ProgressivoInvio go into the SET list; strUpdateValues is shared
        /// by reference between the two calls.
        /// </summary>
        private string GetStringaUpdate()
        {
            string strValues = "";
            string strUpdateValues = "";
            string strSQL;

            strSQL = strValues + Libreria.GetSqlUpdate(CodiceUtente, ref strUpdateValues);
            strSQL = strSQL + Libreria.GetSqlUpdate(ProgressivoInvio, ref strUpdateValues);


            strSQL = strSQL.ToString();

            return strSQL;
        }

        public void Update(long recordId)
        {
            string strValues = "";
            string strSQL = "";

            strValues = GetStringaUpdate();
            // No statement runs when GetStringaUpdate returns only blanks.
            if (strValues.Trim().Length == 0)
                return;

            strSQL = " UPDATE " + _tabellaDB + System.Environment.NewLine;
            strSQL += " SET " + strValues + System.Environment.NewLine;
            strSQL += " WHERE " + System.Environment.NewLine;
            strSQL += "(";
            strSQL += FatturaElettronicaProgressivioInvioID.Field + " = " + recordId+"";
            strSQL += ")";

            using (OleDbCommand cmd = new OleDbCommand(strSQL, Database.Connection))
            {
                cmd.ExecuteNonQuery();
            }
        }
        #endregion

        #region DELETE

        /// <summary>
        /// Deletes by key without touching the rows already loaded or the current fields.
        /// </summary>
        public void Delete(long recordId)
        {
            string strSQL = "";

            strSQL = " DELETE FROM " + _tabellaDB + System.Environment.NewLine;
            strSQL += " WHERE " + System.Environment.NewLine;
            strSQL += FatturaElettronicaProgressivioInvioID.Field + " = " + recordId+"";

            using (OleDbCommand cmd = new OleDbCommand(strSQL, Database.Connection))
            {
                cmd.ExecuteNonQuery();
            }
        }
        #endregion

        #region INSERT

        /// <summary>
        /// The two-column list and the two values must stay in the same order; the new key is then
        /// read back into FatturaElettronicaProgressivioInvioID.
        /// </summary>
        public void Insert()
        {
            string strSQL = "";

            strSQL += "INSERT INTO " + _tabellaDB + System.Environment.NewLine;
            strSQL += " ( " + System.Environment.NewLine;

            strSQL += CodiceUtente.Field + "," + System.Environment.NewLine;
            strSQL += ProgressivoInvio.Field + System.Environment.NewLine;

            strSQL += " ) " + System.Environment.NewLine;
            strSQL += " VALUES " + System.Environment.NewLine;
            strSQL += " ( " + System.Environment.NewLine;

            strSQL += CodiceUtente.ValueSql + "," + System.Environment.NewLine;
            strSQL += ProgressivoInvio.ValueSql;

            strSQL += " ) " + System.Environment.NewLine;

            using (OleDbCommand cmd = new OleDbCommand(strSQL, Database.Connection))
            {
                cmd.ExecuteNonQuery();
                // Reuses the same command and connection, so @@Identity gives the key created by
                // the insert just run.
                cmd.CommandText = "SELECT @@Identity";
                FatturaElettronicaProgressivioInvioID.Value = (int)cmd.ExecuteScalar();
            }
        }
        #endregion

    }
}
