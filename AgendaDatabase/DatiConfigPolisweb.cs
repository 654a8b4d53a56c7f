/*
 * Maps the DatiConfigPolisweb table to an object that runs SQL over an OleDb connection and
 * exposes one cached row at a time through typed field objects. Each Select overload builds a
 * SELECT string and hands it to FillDataTable. FillDataTable reloads the private DataSet, rewinds
 * to row 1 and copies that row into the fields. Callers then move through the results by setting
 * Row and testing EOF. Insert, Update and Delete go the other way: they build command text from
 * the field values and run it at once on Database.Connection, which must be set first.
 */
using System;
using System.Text;
using System.Data;
using System.Data.OleDb;
using static AgendaDatabase.DataTypes;

namespace AgendaDatabase {
    // Classe DatiConfigPolisweb
    public class DatiConfigPolisweb
    {
        #region DATA_VARIABLES

        public Database Database;

		/// <summary>
		/// When above zero, each Select overload adds TOP and this number after SELECT, so Top = 10
		/// returns at most 10 rows; zero, the default, adds nothing.
		/// </summary>
		public long Top = 0;

        // Valorizzazione Nome tabella DatiConfigPolisweb
        private static string _tabellaDB = "DatiConfigPolisweb";

        // Dichiarazione  campi
        private FieldLong _idParametro = new FieldLong { Field = "IdParametro" };
        /// <summary>
        /// IdParametro is absent from the Insert and Update column lists; it is used only in WHERE
        /// clauses and to receive the key read back after Insert.
        /// </summary>
        private FieldLong _codUtente = new FieldLong { Field = "CodUtente" };
        private FieldString _nomeParametro = new FieldString { Field = "NomeParametro", maxLength = 100 };
        private FieldString _valore = new FieldString { Field = "Valore", maxLength = 255 };
        private FieldString _commento = new FieldString { Field = "Commento", maxLength = 255 };

        /// <summary>
        /// One-based position of the current row: FillDataTable resets it to 1 and the Row setter
        /// never stores less than 1.
        /// </summary>
        private int _row;

        DataSet _dataset = new DataSet("ds" + _tabellaDB);

        #endregion

        #region CONSTRUCTOR

        /// <summary>
        /// Class constructor
        /// </summary>
        /// <param name="database"></param>
        public DatiConfigPolisweb(Database database = null)
        {
            Database = database;
        }
        #endregion

        #region PROPERTY

        // Valorizzazione Nome tabella DatiConfigPolisweb
        public string Tabella
		{ 
			 get {return _tabellaDB;}
		}

        // campi
        public FieldLong IdParametro
        { 
            set { _idParametro = value; }
            get { return _idParametro; }
        }

        public FieldLong CodUtente
        { 
            set { _codUtente = value; }
            get { return _codUtente; }
        }

        public FieldString NomeParametro
        { 
            set { _nomeParametro = value; }
            get { return _nomeParametro; }
        }

        public FieldString Valore
        { 
            set { _valore = value; }
            get { return _valore; }
        }

        public FieldString Commento
        { 
            set { _commento = value; }
            get { return _commento; }
        }

        /// <summary>
        /// Row corrente
        /// </summary>
        public int Row
        {
            get { return _row; }
            set
            {
                _row = value;
                // Values below 1 are clamped, so Row = 0 or Row = -5 both load row 1 into the
                // fields.
                if (_row < 1) _row = 1;
                ValorizzaCampi();
            }
        }

        /// <summary>
        /// Num rows
        /// </summary>
        public int RowCount
        {
            // EOF compares the current row with this count. With 3 rows, Row 3 is the last valid
            // position and Row 4 makes EOF true. An empty result gives 0, so EOF is already true
            // right after the Select.
            get { return _dataset.Tables[_tabellaDB].Rows.Count;}
        }

		#endregion
        #region METHODS

        /// <summary>
        /// Pulisce i campi
        /// </summary>
        public void ClearFields()
        {
            // Clear Campi
            _idParametro.Clear(0);
            _codUtente.Clear(0);
            _nomeParametro.Clear("");
            _valore.Clear("");
            _commento.Clear("");
        }
        
        /// <summary>
        /// eof
        /// </summary>
        /// <returns></returns>
        public bool EOF()
        {
            // Verifica se fine tabella
            if (_row > RowCount) return true;
            else return false;
        }

        /// <summary>
        /// Valorizza i campi
        /// </summary>
        void ValorizzaCampi()
        {
            ClearFields();
            _idParametro = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, _idParametro);
            _codUtente = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, _codUtente);
            _nomeParametro = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, _nomeParametro);
            _valore = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, _valore);
            _commento = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, _commento);
        }

        /// <summary>
        /// Fill Table
        /// </summary>
        /// <param name="sql"></param>
        void FillDataTable(string sql)
        {
            // Fill tramite query creata
            OleDbDataAdapter oleDbDataAdapter = new OleDbDataAdapter(sql, Database.Connection);
            _row = 1;
            // OleDbDataAdapter.Fill adds rows to an existing table, so clearing first keeps the
            // rows of an earlier Select out of the new result.
            _dataset.Clear();
            oleDbDataAdapter.Fill(_dataset, _tabellaDB);

            ClearFields();
            // On an empty result the fields keep their cleared values, 0 for the numbers and empty
            // strings for the text.
            if (_dataset.Tables[_tabellaDB].Rows.Count > 0) ValorizzaCampi();
        }

        public void SelectWhere(string fields, string where, string orderby)
        {
            // Select con composizione where
            if (fields.Trim().Length == 0) fields = "*";
            // Each keyword is added only for a non-blank argument, so empty where and orderby
            // strings give a plain SELECT of the whole table.
            if (where.Trim().Length > 0) where = " WHERE " + where;
            if (orderby.Trim().Length > 0) orderby = " ORDER BY " + orderby;

            // Valorizza StringBuilder
            StringBuilder sb = new StringBuilder("SELECT ");
            // AppendLine ends every part with a line break, which separates the tokens: Top = 5,
            // empty fields and where CodUtente = 3 give SELECT TOP 5, then *, FROM
            // DatiConfigPolisweb and WHERE CodUtente = 3 on successive lines.
            if (Top > 0)  sb.AppendLine("TOP " + Top.ToString());
            sb.AppendLine(fields);
            sb.AppendLine(" FROM " + _tabellaDB);
            sb.AppendLine(where);
            sb.AppendLine(orderby);
            
            FillDataTable(sb.ToString());
        }

        public void Select(string fields)
        {
            // Select base
            if (fields.Trim().Length == 0) fields = "*";

            // Valorizza StringBuilder
            StringBuilder sb = new StringBuilder("SELECT ");
            if (Top > 0)  sb.AppendLine("TOP " + Top.ToString());
            sb.AppendLine(fields);
            sb.AppendLine(" FROM " + _tabellaDB);

            FillDataTable(sb.ToString());
        }

        public void Select( string fields, int idparametro)
        {
            // Select By Chiave Primaria
            if (fields.Trim().Length == 0) fields = "*";

            // Valorizza StringBuilder
            StringBuilder sb = new StringBuilder("SELECT ");
            if (Top > 0)  sb.AppendLine("TOP " + Top.ToString());
            sb.AppendLine(fields);
            sb.AppendLine(" FROM " + _tabellaDB);
            sb.AppendLine(" WHERE ");
            sb.AppendLine(" ( ");
            // The key is an int and is written as a bare number, so idparametro 42 gives
            // IdParametro = 42 between the parentheses.
            sb.AppendLine(_idParametro.Field + " = " + idparametro);
            sb.AppendLine(" ) ");
            
            FillDataTable(sb.ToString());
        }

        //DatiConfigPolisweb
        public void Select( string fields, int codutente, string nomeparametro)
        {
            // Select By Chiave Univoca
            if (fields.Trim().Length == 0) fields = "*";

            // Valorizza StringBuilder
            StringBuilder sb = new StringBuilder("SELECT ");
            if (Top > 0)  sb.AppendLine("TOP " + Top.ToString());
            sb.AppendLine(fields);
            sb.AppendLine(" FROM " + _tabellaDB);
            sb.AppendLine(" WHERE ");
            sb.AppendLine(" ( ");
            // The trailing AND joins this numeric test to the name test on the next line, where
            // the name is formatted by Libreria.GetSqlString instead of being written bare.
            sb.AppendLine(_codUtente.Field + " = " + codutente + " AND ");
            sb.AppendLine(_nomeParametro.Field + " = " + Libreria.GetSqlString(nomeparametro));
            sb.AppendLine(" ) ");
            
            FillDataTable(sb.ToString());
        }

        // Restituisce stringa SQL Update per Query Apertura tabella
        private string GetStringaUpdate()
        {
            StringBuilder temp = new StringBuilder("");
            // One virgola variable is passed by reference to every GetSqlUpdate call, so whatever
            // a call leaves in it is seen by the next, in the order CodUtente, NomeParametro,
            // Valore, Commento.
            string virgola = "";

            // Valorizza stringa SQL Update
            temp.AppendLine(Libreria.GetSqlUpdate(_codUtente, ref virgola));
            temp.AppendLine(Libreria.GetSqlUpdate(_nomeParametro, ref virgola));
            temp.AppendLine(Libreria.GetSqlUpdate(_valore, ref virgola));
            temp.AppendLine(Libreria.GetSqlUpdate(_commento, ref virgola));

            return temp.ToString();
        }
        
        /// <summary>
        /// Update Database
        /// </summary>
        public void Update(int idparametro)
        {
            // Valorizza stringa Update x Database
            string stringa = "";
            string comando = "";
            stringa = GetStringaUpdate();
            // AppendLine always adds line breaks, so when all four GetSqlUpdate calls return empty
            // strings only whitespace remains, and Trim lets Update return without running a
            // command.
            if (stringa.Trim().Length == 0) return;

            comando = " UPDATE " + _tabellaDB + Environment.NewLine;
            comando = comando + " SET " + stringa + Environment.NewLine;
            comando = comando + " WHERE " + Environment.NewLine;
            comando += "(";
            // The row to change is picked by the idparametro argument, not by the IdParametro
            // field.
            comando += _idParametro.Field + " = " + idparametro;
            comando += ")";

            //Esegue Update
            using (var myCommand = new OleDbCommand(comando, Database.Connection))
            {
                // ExecuteNonQuery needs Database.Connection to be open already, unlike
                // OleDbDataAdapter.Fill, which opens a closed connection itself.
                myCommand.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Delete su Database
        /// </summary>
        /// <param name="idrecord"></param>
        public void Delete(int idrecord)
        {
            // Valorizza stringa Delete x Database
            string comando = "";
            comando = " DELETE FROM " + _tabellaDB + Environment.NewLine;
            comando = comando + " WHERE " + Environment.NewLine;
            // Every row whose IdParametro equals idrecord is removed; an id with no match affects
            // nothing and raises no error.
            comando += _idParametro.Field + " = " + idrecord;

            //Esegue Delete
            using (var myCommand = new OleDbCommand(comando, Database.Connection))
            {
                myCommand.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Esegue un Insert nel Database
        /// </summary>
        public void Insert()
        {
            //Valorizza stringa Insert x Database
            string comando = "";
            // Columns and VALUES are listed in the same order, CodUtente, NomeParametro, Valore,
            // Commento, so each ValueSql lines up with its column.
            comando = comando + "INSERT INTO " + _tabellaDB + Environment.NewLine;
            comando = comando + " ( " + Environment.NewLine;
            comando = comando + _codUtente.Field + "," + Environment.NewLine;
            comando = comando + _nomeParametro.Field + "," + Environment.NewLine;
            comando = comando + _valore.Field + "," + Environment.NewLine;
            comando = comando + _commento.Field + Environment.NewLine;
            comando = comando + " ) " + Environment.NewLine;
            comando = comando + " VALUES " + Environment.NewLine;
            comando = comando + " ( " + Environment.NewLine;
            comando = comando + _codUtente.ValueSql + "," + Environment.NewLine;
            comando = comando + _nomeParametro.ValueSql + "," + Environment.NewLine;
            comando = comando + _valore.ValueSql + "," + Environment.NewLine;
            comando = comando + _commento.ValueSql + Environment.NewLine;
            comando = comando + " ) " + Environment.NewLine;
            
            //Esegue Insert
            using (var myCommand = new OleDbCommand(comando, Database.Connection))
            {
                myCommand.ExecuteNonQuery();
                // Reusing the command keeps the identity query on the same connection, which
                // @@Identity needs in order to return the key generated by the INSERT just run.
                myCommand.CommandText = "SELECT @@Identity";
                _idParametro.Value = (int)myCommand.ExecuteScalar();
            }
        }
        
                #endregion
    }
}
