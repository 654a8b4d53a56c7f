/*
 * Maps rows of the FasePratica table through OLE DB onto typed field objects that callers read and
 * set one row at a time. A select method builds a SELECT statement and passes it to FillDataTable,
 * which loads the result into a private DataSet, moves the cursor to the first row and copies that
 * row into the fields. Callers then move through the rows by setting Row and stop when EOF()
 * returns true. Insert, Update and Delete build their SQL text from the current field values and
 * run it directly on the shared Database connection, which must be assigned before any of them is
 * called.
 */
using System;
using System.Data;
using System.Data.OleDb;
using static AgendaDatabase.DataTypes;
using AgendaDatabase;

namespace AgendaDatabase
{
    public class FasePratica
    {
        #region DEFINIZIONI E PROPRIETA'

        /// <summary>
        /// Static table name, used as the target of every SQL statement and as the key of the
        /// DataTable inside _dataset.
        /// </summary>
        private static string _tabellaDB = "FasePratica";
        /// <summary>
        /// Key column: Insert and GetStringaUpdate leave it out, so it is only filled by reading a
        /// row or by the identity read back after Insert.
        /// </summary>
        private DataTypes.FieldLong _idFase = new DataTypes.FieldLong { Field = "IdFase" };
        private DataTypes.FieldLong _codPratica = new DataTypes.FieldLong { Field = "CodPratica" };
        private DataTypes.FieldString _foro = new DataTypes.FieldString { Field = "Foro", maxLength = 150 };
        private DataTypes.FieldString _sezione = new DataTypes.FieldString { Field = "Sezione", maxLength = 150 };
        private DataTypes.FieldString _giudice = new DataTypes.FieldString { Field = "Giudice", maxLength = 150 };
        private DataTypes.FieldString _numeroRuolo = new DataTypes.FieldString { Field = "NumeroRuolo", maxLength = 100 };
        private DataTypes.FieldString _numeroGiudice = new DataTypes.FieldString { Field = "NumeroGiudice", maxLength = 100 };
        private DataTypes.FieldString _provvedimento = new DataTypes.FieldString { Field = "Provvedimento", maxLength = 150 };
        /// <summary>
        /// The brackets are part of the column name text, so every SELECT, INSERT and SET built
        /// from this field carries the quoted form.
        /// </summary>
        private DataTypes.FieldDateTime _data = new DataTypes.FieldDateTime { Field = "[Data]" };
        private DataTypes.FieldDateTime _dataDeposito = new DataTypes.FieldDateTime { Field = "DataDeposito" };
        private DataTypes.FieldDateTime _dataComunicazione = new DataTypes.FieldDateTime { Field = "DataComunicazione" };
        private DataTypes.FieldDateTime _dataNotifica = new DataTypes.FieldDateTime { Field = "DataNotifica" };

        /// <summary>
        /// Its Connection goes straight into every adapter and command; this class neither opens
        /// nor closes it, so it must be assigned and usable before any query.
        /// </summary>
        public Database Database = null;

        /// <summary>
        /// When greater than zero, each select method adds "TOP n"; zero or a negative value
        /// returns every matching row.
        /// </summary>
        public long Top = 0;

        /// <summary>
        /// Holds only the result of the latest select, because FillDataTable clears it before each
        /// fill.
        /// </summary>
        private DataSet _dataset = new DataSet("ds"+_tabellaDB);
        /// <summary>
        /// One-based cursor into the loaded rows: FillDataTable sets it to 1, and EOF treats any
        /// value above RowCount as past the end.
        /// </summary>
        private int _row = 0;

        public FasePratica(Database database = null)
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
        public DataTypes.FieldLong IdFase
        {
            get
            {
                return _idFase;
            }
            set
            {
                _idFase = value;
            }

        }
        public DataTypes.FieldLong CodPratica
        {
            get
            {
                return _codPratica;
            }
            set
            {
                _codPratica = value;
            }

        }
        public DataTypes.FieldString Foro
        {
            get
            {
                return _foro;
            }
            set
            {
                _foro = value;
            }

        }
        public DataTypes.FieldString Sezione
        {
            get
            {
                return _sezione;
            }
            set
            {
                _sezione = value;
            }

        }
        public DataTypes.FieldString Giudice
        {
            get
            {
                return _giudice;
            }
            set
            {
                _giudice = value;
            }

        }
        public DataTypes.FieldString NumeroRuolo
        {
            get
            {
                return _numeroRuolo;
            }
            set
            {
                _numeroRuolo = value;
            }

        }
        public DataTypes.FieldString NumeroGiudice
        {
            get
            {
                return _numeroGiudice;
            }
            set
            {
                _numeroGiudice = value;
            }

        }
        public DataTypes.FieldString Provvedimento
        {
            get
            {
                return _provvedimento;
            }
            set
            {
                _provvedimento = value;
            }

        }
        public DataTypes.FieldDateTime Data
        {
            get
            {
                return _data;
            }
            set
            {
                _data = value;
            }

        }
        public DataTypes.FieldDateTime DataDeposito
        {
            get
            {
                return _dataDeposito;
            }
            set
            {
                _dataDeposito = value;
            }

        }
        public DataTypes.FieldDateTime DataComunicazione
        {
            get
            {
                return _dataComunicazione;
            }
            set
            {
                _dataComunicazione = value;
            }

        }
        public DataTypes.FieldDateTime DataNotifica
        {
            get
            {
                return _dataNotifica;
            }
            set
            {
                _dataNotifica = value;
            }

        }
        /// <summary>
        /// Setting Row clamps values below 1 to 1 and then reloads every field from that row, so
        /// Row = 0 or Row = -3 both show the first row.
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
        /// Reads the table that Fill created in _dataset, so it needs at least one earlier select
        /// call to have run.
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
        /// <summary>
        /// Resets numeric keys to 0 and texts to empty strings, and clears the dates with their own
        /// default, so no value from an earlier row is left behind.
        /// </summary>
        public void ClearFields()
        {
            _idFase.Clear(0);
            _codPratica.Clear(0);
            _foro.Clear("");
            _giudice.Clear("");
            _sezione.Clear("");
            _numeroRuolo.Clear("");
            _numeroGiudice.Clear("");
            _provvedimento.Clear("");
            _data.Clear();
            _dataDeposito.Clear();
            _dataComunicazione.Clear();
            _dataNotifica.Clear();
        }

        /// <summary>
        /// A usual loop runs while !EOF(), reads the fields, then sets Row = Row + 1; with 3 rows
        /// loaded, EOF becomes true once Row reaches 4.
        /// </summary>
        public bool EOF()
        {
            if (_row > RowCount)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Clears first and then replaces each field with the object returned by ReadDataTableValue
        /// for the current _row, so the field objects held by callers may be swapped out.
        /// </summary>
        private void ValorizzaCampi()
        {
            ClearFields();

			_idFase = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB],_row,_idFase);
            _codPratica = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, _codPratica);
            _foro = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, _foro);
            _giudice = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, _giudice);
            _sezione = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, _sezione);
            _numeroRuolo = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, _numeroRuolo);
            _numeroGiudice = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, _numeroGiudice);
            _provvedimento = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, _provvedimento);
            _data = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, _data);
            _dataDeposito = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, _dataDeposito);
            _dataComunicazione = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, _dataComunicazione);
            _dataNotifica = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, _dataNotifica);
        }
        #endregion

        #region SELECT

        /// <summary>
        /// The order matters: the cursor is reset, old rows are dropped, the new result is loaded,
        /// and only then are the fields filled.
        /// </summary>
        private void FillDataTable(string sql)
        {
            OleDbDataAdapter ad = new OleDbDataAdapter(sql, Database.Connection);

            _row = 1;
            // Without this, Fill would add the new rows to those from the previous select in the
            // same table.
            _dataset.Clear();
            ad.Fill(_dataset, _tabellaDB);

            // With an empty result the fields stay cleared, and RowCount is 0, so EOF() is already
            // true at row 1.
            ClearFields();

            if (_dataset.Tables[_tabellaDB].Rows.Count > 0)
            {
               ValorizzaCampi();
            }
        }

        /// <summary>
        /// Each argument is trimmed, so none may be null; empty where or orderby strings add no
        /// clause. For example fields "", where "CodPratica = 7" and orderby "" give "SELECT * FROM
        /// FasePratica WHERE CodPratica = 7".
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

            // With Top = 5 the statement starts "SELECT TOP 5 ".
            if (Top > 0)
            strSQL += "TOP " + Top.ToString() + " ";

            strSQL += fields;
            strSQL += " FROM " + _tabellaDB;
            strSQL += where;
            strSQL += orderby;

            FillDataTable(strSQL);
        }

        /// <summary>
        /// Loads the whole table; an empty fields string becomes "*", as in "SELECT * FROM
        /// FasePratica".
        /// </summary>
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
        /// Matches on the key column, so it loads at most one row; Select("", 12) builds "SELECT *
        /// FROM FasePratica WHERE ( IdFase = 12 )".
        /// </summary>
        public void Select(string fields, long idFase)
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
            strSQL += _idFase.Field + " = " + idFase+"";
            strSQL += " ) ";

            FillDataTable(strSQL);
        }

        /// <summary>
        /// Loads every phase whose CodPratica equals the given number, e.g. 7 gives "... WHERE (
        /// CodPratica = 7 )".
        /// </summary>
        public void SelectByCodicePratica(string fields, long codicePratica)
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
            strSQL += _codPratica.Field + " = " + codicePratica+"";
            strSQL += " ) ";

            FillDataTable(strSQL);
        }



        #endregion

        #region UPDATE

        /// <summary>
        /// Builds the SET list by joining what GetSqlUpdate returns for each field except the key,
        /// in a fixed order.
        /// </summary>
        private string GetStringaUpdate()
        {
            string strValues = "";
            string strUpdateValues = "";
            string strSQL;

            // strUpdateValues is passed by reference to every call, so each call can see what the
            // earlier calls left in it.
            strSQL = strValues + Libreria.GetSqlUpdate(_codPratica, ref strUpdateValues);
            strSQL = strSQL + Libreria.GetSqlUpdate(_foro, ref strUpdateValues);
            strSQL = strSQL + Libreria.GetSqlUpdate(_sezione, ref strUpdateValues);
            strSQL = strSQL + Libreria.GetSqlUpdate(_giudice, ref strUpdateValues);
            strSQL = strSQL + Libreria.GetSqlUpdate(_numeroRuolo, ref strUpdateValues);
            strSQL = strSQL + Libreria.GetSqlUpdate(_numeroGiudice, ref strUpdateValues);
            strSQL = strSQL + Libreria.GetSqlUpdate(_provvedimento, ref strUpdateValues);
            strSQL = strSQL + Libreria.GetSqlUpdate(_data, ref strUpdateValues);
            strSQL = strSQL + Libreria.GetSqlUpdate(_dataDeposito, ref strUpdateValues);
            strSQL = strSQL + Libreria.GetSqlUpdate(_dataComunicazione, ref strUpdateValues);
            strSQL = strSQL + Libreria.GetSqlUpdate(_dataNotifica, ref strUpdateValues);


            strSQL = strSQL.ToString();

            return strSQL;
        }

        /// <summary>
        /// Writes the current field values to the row whose key equals idFase, e.g. Update(12) ends
        /// with "WHERE (IdFase = 12)"; the loaded DataSet is not reloaded.
        /// </summary>
        public void Update(long idFase)
        {
            string strValues = "";
            string strSQL = "";

            strValues = GetStringaUpdate();
            // If GetStringaUpdate produced nothing, no statement is sent.
            if (strValues.Trim().Length == 0)
                return;

            strSQL = " UPDATE " + _tabellaDB + System.Environment.NewLine;
            strSQL += " SET " + strValues + System.Environment.NewLine;
            strSQL += " WHERE " + System.Environment.NewLine;
            strSQL += "(";
            strSQL += _idFase.Field + " = " + idFase+"";
            strSQL += ")";

            using (OleDbCommand cmd = new OleDbCommand(strSQL, Database.Connection))
            {
                cmd.ExecuteNonQuery();
            }
        }
        #endregion

        #region DELETE

        /// <summary>
        /// Removes the row with the given key; rows already loaded in _dataset and the current
        /// fields stay as they were.
        /// </summary>
        public void Delete(long idFase)
        {
            string strSQL = "";

            strSQL = " DELETE FROM " + _tabellaDB + System.Environment.NewLine;
            strSQL += " WHERE " + System.Environment.NewLine;
            strSQL += _idFase.Field + " = " + idFase+"";

            using (OleDbCommand cmd = new OleDbCommand(strSQL, Database.Connection))
            {
                cmd.ExecuteNonQuery();
            }
        }
        #endregion

        #region INSERT

        /// <summary>
        /// Adds one row from the current field values and then stores the key produced by the
        /// database in IdFase.
        /// </summary>
        public void Insert()
        {
            string strSQL = "";

            strSQL += "INSERT INTO " + _tabellaDB + System.Environment.NewLine;
            strSQL += " ( " + System.Environment.NewLine;

            // The column list and the VALUES list below must stay in the same order and have the
            // same count, eleven each, since values are matched by position.
            strSQL += _codPratica.Field + "," + System.Environment.NewLine;
            strSQL += _foro.Field + "," + System.Environment.NewLine;
            strSQL += _sezione.Field + "," + System.Environment.NewLine;
            strSQL += _giudice.Field + "," + System.Environment.NewLine;
            strSQL += _numeroRuolo.Field + "," + System.Environment.NewLine;
            strSQL += _numeroGiudice.Field + "," + System.Environment.NewLine;
            strSQL += _provvedimento.Field + "," + System.Environment.NewLine;
            strSQL += _data.Field + "," + System.Environment.NewLine;
            strSQL += _dataDeposito.Field + "," + System.Environment.NewLine;
            strSQL += _dataComunicazione.Field + "," + System.Environment.NewLine;
            strSQL += _dataNotifica.Field + System.Environment.NewLine;

            strSQL += " ) " + System.Environment.NewLine;
            strSQL += " VALUES " + System.Environment.NewLine;
            strSQL += " ( " + System.Environment.NewLine;

            strSQL += _codPratica.ValueSql + "," + System.Environment.NewLine;
            strSQL += _foro.ValueSql + "," + System.Environment.NewLine;
            strSQL += _sezione.ValueSql + "," + System.Environment.NewLine;
            strSQL += _giudice.ValueSql + "," + System.Environment.NewLine;
            strSQL += _numeroRuolo.ValueSql + "," + System.Environment.NewLine;
            strSQL += _numeroGiudice.ValueSql + "," + System.Environment.NewLine;
            strSQL += _provvedimento.ValueSql + "," + System.Environment.NewLine;
            strSQL += _data.ValueSql + "," + System.Environment.NewLine;
            strSQL += _dataDeposito.ValueSql + "," + System.Environment.NewLine;
            strSQL += _dataComunicazione.ValueSql + "," + System.Environment.NewLine;
            strSQL += _dataNotifica.ValueSql + System.Environment.NewLine;

            strSQL += " ) " + System.Environment.NewLine;

            using (OleDbCommand cmd = new OleDbCommand(strSQL, Database.Connection))
            {
                cmd.ExecuteNonQuery();
                // Runs on the same command and connection right after the insert, so @@Identity
                // returns the key generated by that insert.
                cmd.CommandText = "SELECT @@Identity";
                _idFase.Value = (int)cmd.ExecuteScalar();
            }
        }
        #endregion

    }
}
