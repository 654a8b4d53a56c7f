/*
 * Reads and writes a single table that links users to aliases, by building SQL text and running it
 * through the OleDb connection held in the Database field. Each Select variant assembles a SELECT
 * statement and passes it to FillDataTable, which reloads the DataSet, moves the cursor to the
 * first record and copies that row into the field objects through ValorizzaCampi. Callers step
 * through the result by setting Row, which reloads the fields, and test EOF to know when to stop.
 * Insert and Update take their values from the current field objects, so those should be set
 * before the call; Insert writes the generated key back into ID.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Text;
using System.Windows.Forms;
using static AgendaDatabase.DataTypes;

namespace AgendaDatabase
{
    #region Classe AliasUtenti
    public class AliasUtenti
    {
        #region costruttore / destructor
        /// <summary>
        /// The database argument may be omitted, but it must be assigned before any query or
        /// command method runs, since each of them reads Database.Connection.
        /// </summary>
        public AliasUtenti(Database database = null)
        {
            this.Database = database;
        }
        #endregion

        public Database Database;

        /// <summary>
        /// When greater than zero, every Select variant puts TOP n right after SELECT; for example,
        /// Top = 5 gives "SELECT TOP 5 * FROM AliasUtenti". Zero or a negative value adds no limit.
        /// </summary>
        public long Top;

        /// <summary>
        /// One-based cursor into the loaded table; FillDataTable resets it to 1 on every query.
        /// </summary>
        private int _row = 0;
        private static string _tabellaDB = "AliasUtenti";
        /// <summary>
        /// A single DataSet is reused by every query, and its one table is filled under the name
        /// held in _tabellaDB.
        /// </summary>
        private DataSet _dataset = new DataSet("ds" + _tabellaDB);  // ds = dataset

        /// <summary>
        /// Each field object pairs a bracketed column name with a value; the column names are used
        /// in the WHERE, SET, INSERT column and VALUES text built below.
        /// </summary>
        private DataTypes.FieldLong _id = new DataTypes.FieldLong { Field = "[ID]", Value = 0 };
        private DataTypes.FieldLong _idUtente = new DataTypes.FieldLong { Field = "[IdUtente]" };
        private DataTypes.FieldLong _idAlias = new DataTypes.FieldLong { Field = "[IdAlias]" };
        private DataTypes.FieldLong _idCreatore = new DataTypes.FieldLong { Field = "[IdCreatore]" };
        private DataTypes.FieldDateTime _dataCreazione = new DataTypes.FieldDateTime { Field = "[DataCreazione]" };
        private DataTypes.FieldDateTime _dataUltimaMod = new DataTypes.FieldDateTime { Field = "[DataUltimaMod]" };
        private DataTypes.FieldString _note = new DataTypes.FieldString { Field = "[Note]" };

        public string Tabella
        {
            get { return _tabellaDB; }
        }

        public DataTypes.FieldLong ID
        {
            set { _id = value; }
            get { return _id; }
        }
        public DataTypes.FieldLong IdUtente
        {
            set { _idUtente = value; }
            get { return _idUtente; }
        }
        public DataTypes.FieldLong IdAlias
        {
            set { _idAlias = value; }
            get { return _idAlias; }
        }
        public DataTypes.FieldLong IdCreatore
        {
            set { _idCreatore = value; }
            get { return _idCreatore; }
        }
        public DataTypes.FieldDateTime DataCreazione
        {
            set { _dataCreazione = value; }
            get { return _dataCreazione; }
        }
        public DataTypes.FieldDateTime DataUltimaMod
        {
            set { _dataUltimaMod = value; }
            get { return _dataUltimaMod; }
        }
        public DataTypes.FieldString Note
        {
            set { _note = value; }
            get { return _note; }
        }

        //property per navigazione record
        public int Row
        {
            set
            {
                // Values below 1 are raised to 1, so Row = 0 or Row = -3 both load the first
                // record; there is no upper clamp, and EOF is what tells a loop it has passed the
                // last record.
                _row = value;
                //l'indice non può essere minore di 1
                _row = (_row < 1) ? 1 : _row;
                // Setting Row replaces all the field objects with the values of that row, so any
                // unsaved values assigned to them are lost.
                ValorizzaCampi();
            }
            get
            {
                return _row;
            }
        }

        public int RowCount
        {
            get
            {
                // The table exists in the DataSet only after a Select has filled it, so this needs
                // a prior query.
                return _dataset.Tables[_tabellaDB].Rows.Count;
            }
        }

        //metodi
        #region funzioni e sub di classe
        public void ClearFields()
        {
            // Numeric fields go back to 0 and the note to an empty string, the same state used
            // when a query returns no rows.
            _id.Clear(0);
            _idUtente.Clear(0);
            _idAlias.Clear(0);
            _idCreatore.Clear(0);
            _dataCreazione.Clear();
            _dataUltimaMod.Clear();
            _note.Clear("");
        }
        public bool EOF()
        {
            // With 3 rows loaded, Row = 4 gives true; with an empty result, _row is 1 and RowCount
            // is 0, so EOF is true straight away.
            if (_row > this.RowCount)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        #endregion

        #region subroutine per riempimento
        //(privata) riempimento proprietà
        private void ValorizzaCampi()
        {
            this.ClearFields();
            // The 1-based _row is passed as is to Libreria.ReadDataTableValue, and each returned
            // field object replaces the stored one.
            _id = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, _id);
            _idUtente = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, _idUtente);
            _idAlias = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, _idAlias);
            _idCreatore = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, _idCreatore);
            _dataCreazione = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, _dataCreazione);
            _dataUltimaMod = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, _dataUltimaMod);
            _note = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, _note);
        }
        //(privata) riempi dataset
        private void FillDataTable(string sql)
        {
            OleDbDataAdapter adapter = new OleDbDataAdapter(sql, this.Database.Connection);
            // The cursor is reset before filling, so every new result starts at its first record
            // whatever Row was before.
            _row = 1;   //Mi riposiziono al primo record
            // Fill adds rows to an existing table, so without this clear the rows of the previous
            // query would remain mixed with the new ones.
            _dataset.Clear();   //pulisco dataset
            adapter.Fill(_dataset, _tabellaDB);
            if (_dataset.Tables[_tabellaDB].Rows.Count > 0)
            {
                ValorizzaCampi();
            }
            else
            {
                // An empty result leaves every field in its cleared state, so no values from an
                // earlier query remain visible.
                this.ClearFields();
            }
        }
        #endregion

        #region subroutine Query
        //SELECT centralizzata
        public void SelectWhere(string fields, string where, string orderby)
        {
            //elenco campi
            if (fields.Trim().Length == 0)
            {
                // An empty or whitespace-only field list becomes "*"; none of the three arguments
                // may be null, because Trim is called on each.
                fields = "*";
            }
            //where
            if (where.Trim().Length > 0)
            {
                where = " WHERE " + where;
            }
            //orderby
            if (orderby.Trim().Length > 0)
            {
                // An empty where or orderby argument simply leaves that clause out of the
                // statement.
                orderby = " ORDER BY " + orderby;
            }

            // For example, fields "", where "[IdUtente] = 7", orderby "[Note]" and Top 0 build
            // "SELECT * FROM AliasUtenti WHERE [IdUtente] = 7 ORDER BY [Note]".
            string strSql = "SELECT ";

            if (this.Top > 0)
            {
                strSql = strSql + "TOP " + this.Top.ToString() + " ";
            }

            //elenco campi
            strSql = strSql + fields;
            strSql = strSql + " FROM " + _tabellaDB;
            //where
            strSql = strSql + where;
            //orderby
            strSql = strSql + orderby;
            //riempie dataset
            this.FillDataTable(strSql);
        }

        //SELECT tutti i campi della tabella
        public void Select(string fields)
        {
            //elenco campi
            if (fields.Trim().Length == 0)
            {
                fields = "*";
            }
            // Without a WHERE clause, this loads the whole table, limited only by Top.
            string strSql = "SELECT ";

            if (this.Top > 0)
            {
                strSql = strSql + "TOP " + this.Top.ToString() + " ";
            }

            //elenco campi
            strSql = strSql + fields;
            strSql = strSql + " FROM " + _tabellaDB;
            //riempie dataset
            this.FillDataTable(strSql);
        }

        //select su una chiave primaria
        public void Select(string fields, long id)
        {
            //elenco campi
            if (fields.Trim().Length == 0)
            {
                fields = "*";
            }
            string strSql = "SELECT ";

            if (this.Top > 0)
            {
                strSql = strSql + "TOP " + this.Top.ToString() + " ";
            }

            //elenco campi
            strSql = strSql + fields;
            strSql = strSql + " FROM " + _tabellaDB;
            strSql = strSql + " WHERE ";
            strSql = strSql + " ( ";
            // The id is appended as a number; for example, id 12 gives "SELECT * FROM AliasUtenti
            // WHERE  ( [ID] = 12 ) ", which matches at most the one record with that key.
            strSql = strSql + _id.Field + " = " + id;
            strSql = strSql + " ) ";
            //riempie dataset
            this.FillDataTable(strSql);
        }

        //select su un campo: idAlias
        public void SelectByAlias(string fields, long idAlias)
        {
            //elenco campi
            if (fields.Trim().Length == 0)
            {
                fields = "*";
            }
            string strSql = "SELECT ";

            if (this.Top > 0)
            {
                strSql = strSql + "TOP " + this.Top.ToString() + " ";
            }

            //elenco campi
            strSql = strSql + fields;
            strSql = strSql + " FROM " + _tabellaDB;
            strSql = strSql + " WHERE ";
            strSql = strSql + " ( ";
            // This filters on the IdAlias column instead of the key, so it can load several rows;
            // callers step through them with Row and EOF.
            strSql = strSql + _idAlias.Field + " = " + idAlias;
            strSql = strSql + " ) ";
            //riempie dataset
            this.FillDataTable(strSql);
        }

        //private: prepara la stringa per la query sql
        private string GetStringaUpdate()
        {
            StringBuilder strClausola = new StringBuilder("");
            // The same virgola variable is passed by reference to every GetSqlUpdate call, so the
            // separator state is shared across all six columns in this order.
            string virgola = "";    //gestione virgola tra i campi

            strClausola.AppendLine(Libreria.GetSqlUpdate(_idUtente, ref virgola));
            strClausola.AppendLine(Libreria.GetSqlUpdate(_idAlias, ref virgola));
            strClausola.AppendLine(Libreria.GetSqlUpdate(_idCreatore, ref virgola));
            strClausola.AppendLine(Libreria.GetSqlUpdate(_dataCreazione, ref virgola));
            strClausola.AppendLine(Libreria.GetSqlUpdate(_dataUltimaMod, ref virgola));
            // ID is left out of the SET list; it appears only in the WHERE clause that Update
            // adds.
            strClausola.AppendLine(Libreria.GetSqlUpdate(_note, ref virgola));

            return strClausola.ToString();
        }

        //update record
        public void Update(long id)
        {
            string strClausola = "";
            string strSql = "";

            strClausola = GetStringaUpdate();

            // When every column contributes only blank text, the clause trims to empty and no
            // statement is sent to the database.
            if (strClausola.Trim().Length == 0)
            {   //non ci sono modifiche da fare
                return;
            }

            strSql = " UPDATE " + _tabellaDB + System.Environment.NewLine;
            strSql = strSql + " SET " + strClausola + System.Environment.NewLine;
            strSql = strSql + " WHERE " + System.Environment.NewLine;
            strSql = strSql + "(";
            // The record is chosen by the id argument, not by _id.Value; for example, Update(12)
            // ends with "([ID] = 12)".
            strSql = strSql + _id.Field + " = " + id;
            strSql = strSql + ")";

            using (OleDbCommand tmpCmd = new OleDbCommand(strSql, this.Database.Connection))
            {
                tmpCmd.ExecuteNonQuery();
            }
        }

        //delete record
        public void Delete(long id)
        {
            string strSql = "";

            // This deletes the rows whose ID equals id but leaves the loaded DataSet unchanged, so
            // a new Select is needed to see the change.
            strSql = " DELETE FROM " + _tabellaDB + System.Environment.NewLine;
            strSql = strSql + " WHERE " + System.Environment.NewLine;
            strSql = strSql + _id.Field + " = " + id;
            using (OleDbCommand tmpCmd = new OleDbCommand(strSql, this.Database.Connection))
            {
                tmpCmd.ExecuteNonQuery();
            }
        }

        //Insert di un nuovo record
        public void Insert()
        {
            string strSql = "";

            // The column list and the VALUES list follow the same order, and ID is in neither, so
            // the key comes from the database.
            strSql = strSql + "INSERT INTO " + _tabellaDB + System.Environment.NewLine;
            strSql = strSql + " ( " + System.Environment.NewLine;
            strSql = strSql + _idUtente.Field + "," + System.Environment.NewLine;
            strSql = strSql + _idAlias.Field + "," + System.Environment.NewLine;
            strSql = strSql + _idCreatore.Field + "," + System.Environment.NewLine;
            strSql = strSql + _dataCreazione.Field + "," + System.Environment.NewLine;
            strSql = strSql + _dataUltimaMod.Field + "," + System.Environment.NewLine;
            strSql = strSql + _note.Field + System.Environment.NewLine;
            strSql = strSql + " ) " + System.Environment.NewLine;
            strSql = strSql + " VALUES " + System.Environment.NewLine;
            strSql = strSql + " ( " + System.Environment.NewLine;
            strSql = strSql + _idUtente.ValueSql + "," + System.Environment.NewLine;
            strSql = strSql + _idAlias.ValueSql + "," + System.Environment.NewLine;
            strSql = strSql + _idCreatore.ValueSql + "," + System.Environment.NewLine;
            strSql = strSql + _dataCreazione.ValueSql + "," + System.Environment.NewLine;
            strSql = strSql + _dataUltimaMod.ValueSql + "," + System.Environment.NewLine;
            strSql = strSql + _note.ValueSql + System.Environment.NewLine;
            strSql = strSql + " ) " + System.Environment.NewLine;


            using (OleDbCommand tmpCmd = new OleDbCommand(strSql, this.Database.Connection))
            {
                // The same command on the same connection is then reused to read @@Identity, which
                // yields the key generated by this insert; storing it in ID.Value lets the caller
                // reselect or update the new record, for example with Select(fields, ID.Value).
                tmpCmd.ExecuteNonQuery();
                //necessario per ottenere questo record successivamente
                tmpCmd.CommandText = "SELECT @@Identity";
                this.ID.Value = (int)tmpCmd.ExecuteScalar();
            }
        }
        #endregion
    }
    #endregion
}
