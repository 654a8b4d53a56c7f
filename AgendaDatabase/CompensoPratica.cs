/*
 * Follows the same query-and-cursor pattern as CompensoCliente, here over a table with a key, two
 * period dates and one flag. Select methods compose SQL text and pass it to FillDataTable, which
 * refills the dataset, returns to the first row and copies it into the public fields; the Row
 * setter moves and recopies, and EOF marks the end. Update, Delete and Insert write back through
 * commands on Database.Connection, and Insert reads back the generated key, so Database has to be
 * set before any call that reaches the database.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Windows.Forms;
using static AgendaDatabase.DataTypes;

namespace AgendaDatabase
{
    #region Classe CompensoPratica
    public class CompensoPratica
    {
        #region costruttore/destructor
        public CompensoPratica(Database database = null)
        {
            this.Database = database;
        }
        #endregion

        /// <summary>
        /// Left null when the constructor gets no argument; every query and write dereferences its
        /// Connection.
        /// </summary>
        public Database Database;

        /// <summary>
        /// A positive value adds "TOP n" to each select built afterwards; the queries never reset
        /// it.
        /// </summary>
        public long Top;

        /// <summary>
        /// 1-based cursor into the loaded rows.
        /// </summary>
        private int _row = 0;
        /// <summary>
        /// Static because the _dataset initializer refers to it; it is also the name of the
        /// DataTable filled inside _dataset.
        /// </summary>
        private static string _tabellaDB = "CompensoPratica";
        private DataSet _dataset = new DataSet("ds" + _tabellaDB);  // ds = dataset

        public DataTypes.FieldLong IDCompensoPratica = new DataTypes.FieldLong { Field = "IDCompensoPratica", Value = 0 };
        public DataTypes.FieldDateTime DataInizioPeriodo = new DataTypes.FieldDateTime { Field = "DataInizioPeriodo" };
        public DataTypes.FieldDateTime DataFinePeriodo = new DataTypes.FieldDateTime { Field = "DataFinePeriodo" };
        public DataTypes.FieldBit FlagGratuitoPatrocinio = new DataTypes.FieldBit { Field = "FlagGratuitoPatrocinio" };

        public string Tabella
        {
            get { return _tabellaDB; }
        }

        //property per navigazione record
        public int Row
        {
            set
            {
                // Setting Row to 0 or less stores 1; larger values are kept even past RowCount,
                // where EOF returns true, and the fields are reloaded on every assignment.
                _row = value;
                //l'indice non può essere minore di 1
                _row = (_row < 1) ? 1 : _row;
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
                // Throws before the first select, because the named table is only created by the
                // first Fill.
                return _dataset.Tables[_tabellaDB].Rows.Count;
            }
        }

        //metodi
        #region funzioni e sub di classe
        public void ClearFields()
        {
            // Resets fields to the given defaults (0 for the key, false for the flag); called
            // before each reload so no value survives from a previous row or query.
            this.IDCompensoPratica.Clear(0);
            this.DataInizioPeriodo.Clear();
            this.DataFinePeriodo.Clear();
            this.FlagGratuitoPatrocinio.Clear(false);
        }

        public bool EOF()
        {
            // With 0 rows the cursor is 1 after a fill, so EOF is true at once; with 3 rows it
            // turns true when Row reaches 4.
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
            // Clears, then reads the four fields of row _row; the result of each read replaces the
            // field object.
            this.ClearFields();
            this.IDCompensoPratica = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, IDCompensoPratica);
            this.DataInizioPeriodo = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, DataInizioPeriodo);
            this.DataFinePeriodo = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, DataFinePeriodo);
            this.FlagGratuitoPatrocinio = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, FlagGratuitoPatrocinio);
        }
        //(privata) riempi dataset
        private void FillDataTable(string sql)
        {
            OleDbDataAdapter adapter = new OleDbDataAdapter(sql, this.Database.Connection);
            // Order matters: the cursor is reset and the old rows cleared before Fill, so the new
            // result does not mix with the previous one and reading starts at its first row.
            _row = 1;   //Mi riposiziono al primo record
            _dataset.Clear();   //pulisco dataset
            adapter.Fill(_dataset, _tabellaDB);
            this.ClearFields();
            // Fields are copied only when rows came back; otherwise they stay cleared.
            if (_dataset.Tables[_tabellaDB].Rows.Count > 0)
            {
                ValorizzaCampi();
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
                // Null arguments throw on Trim; blank fields become "*", and blank where and
                // orderby add no clause. Example: fields "", where "DataFinePeriodo IS NULL",
                // orderby "", Top 0 gives "SELECT * FROM CompensoPratica WHERE DataFinePeriodo IS
                // NULL".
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
                orderby = " ORDER BY " + orderby;
            }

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
                // Unfiltered form of the query, limited only by Top.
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
            //riempie dataset
            this.FillDataTable(strSql);
        }

        //select su un campo: idCompensoPratica
        public void Select(string fields, long recordId)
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
            // Filters on the key column: recordId 12 gives "... WHERE  ( IDCompensoPratica = 12 )
            // ".
            strSql = strSql + " FROM " + _tabellaDB;
            strSql = strSql + " WHERE ";
            strSql = strSql + " ( ";
            strSql = strSql + this.IDCompensoPratica.Field + " = " + recordId;
            strSql = strSql + " ) ";
            //riempie dataset
            this.FillDataTable(strSql);
        }

        //select su un campo: idFatturaParcella
        public void SelectByIdFatturaParcella(string fields, long recordId)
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
            // Membership test through the FattureParcelle_Compensi link table: only rows whose key
            // is listed there with the given IdFatturaParcella are loaded.
            strSql = strSql + this.IDCompensoPratica.Field + " IN (SELECT IDCompensoPratica FROM FattureParcelle_Compensi WHERE IdFatturaParcella = " + recordId + ")";
            strSql = strSql + " ) ";
            //riempie dataset
            this.FillDataTable(strSql);
        }

        //private: prepara la stringa per la query sql
        private string GetStringaUpdate()
        {
            string strClausola = "";
            string virgola = "";    //gestione virgola tra i campi

            // The same virgola variable goes by reference through the three calls, so each can see
            // what the earlier ones left in it.
            strClausola += Libreria.GetSqlUpdate(this.DataInizioPeriodo, ref virgola);
            strClausola += Libreria.GetSqlUpdate(this.DataFinePeriodo, ref virgola);
            strClausola += Libreria.GetSqlUpdate(this.FlagGratuitoPatrocinio, ref virgola);

            return strClausola.ToString();
        }
        //update record
        public void Update(long recordId)
        {
            string strClausola = "";
            string strSql = "";

            strClausola = GetStringaUpdate();

            // A blank SET clause ends the method with no database call.
            if (strClausola.Trim().Length == 0)
            {   //non ci sono modifiche da fare
                return;
            }

            // recordId, not IDCompensoPratica.Value, picks the row: 12 gives "UPDATE
            // CompensoPratica SET <clause> WHERE (IDCompensoPratica = 12)".
            strSql = " UPDATE " + _tabellaDB + System.Environment.NewLine;
            strSql = strSql + " SET " + strClausola + System.Environment.NewLine;
            strSql = strSql + " WHERE " + System.Environment.NewLine;
            strSql = strSql + "(";
            strSql = strSql + this.IDCompensoPratica.Field + " = " + recordId;
            strSql = strSql + ")";

            // Needs an open connection; a recordId that matches no row updates nothing and raises
            // no error.
            using (OleDbCommand tmpCmd = new OleDbCommand(strSql, this.Database.Connection))
            {
                tmpCmd.ExecuteNonQuery();
            }
        }

        //delete record
        public void Delete(long recordId)
        {
            string strSql = "";

            // Removes the row in the database only; rows already loaded in the dataset and the
            // public fields stay as they were.
            strSql = " DELETE FROM " + _tabellaDB + System.Environment.NewLine;
            strSql = strSql + " WHERE " + System.Environment.NewLine;
            strSql = strSql + this.IDCompensoPratica.Field + " = " + recordId;
            using (OleDbCommand tmpCmd = new OleDbCommand(strSql, this.Database.Connection))
            {
                tmpCmd.ExecuteNonQuery();
            }
        }

        //Insert di un nuovo record
        public void Insert()
        {
            string strSql = "";

            // The column list and the VALUES list must stay in the same order and length, and only
            // the last entry of each has no comma.
            strSql = strSql + "INSERT INTO " + _tabellaDB + System.Environment.NewLine;
            strSql = strSql + " ( " + System.Environment.NewLine;
            strSql = strSql + this.DataInizioPeriodo.Field + "," + System.Environment.NewLine;
            strSql = strSql + this.DataFinePeriodo.Field + "," + System.Environment.NewLine;
            strSql = strSql + this.FlagGratuitoPatrocinio.Field + System.Environment.NewLine;
            strSql = strSql + " ) " + System.Environment.NewLine;
            strSql = strSql + " VALUES " + System.Environment.NewLine;
            strSql = strSql + " ( " + System.Environment.NewLine;
            strSql = strSql + this.DataInizioPeriodo.ValueSql + "," + System.Environment.NewLine;
            strSql = strSql + this.DataFinePeriodo.ValueSql + "," + System.Environment.NewLine;
            strSql = strSql + this.FlagGratuitoPatrocinio.ValueSql + System.Environment.NewLine;
            strSql = strSql + " ) " + System.Environment.NewLine;


            using (OleDbCommand tmpCmd = new OleDbCommand(strSql, this.Database.Connection))
            {
                // Reusing the command keeps the same connection, which @@Identity needs to return
                // the key generated by this INSERT; the value is cast to int and written to
                // IDCompensoPratica.
                tmpCmd.ExecuteNonQuery();
                //necessario per ottenere questo record successivamente
                tmpCmd.CommandText = "SELECT @@Identity";
                this.IDCompensoPratica.Value = (int)tmpCmd.ExecuteScalar();
            }
        }
        #endregion
    }
    #endregion
}
