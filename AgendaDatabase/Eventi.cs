/*
 * Maps the Eventi table to an object that reads rows into twelve typed field objects and writes
 * them back with INSERT, UPDATE and DELETE statements sent over an OleDb connection. The Select
 * overloads concatenate SQL that filters by CodPratica alone, or by CodPratica with Data and Tipo
 * and optionally Descrizione, and pass it to FillDataTable. That method refills the private
 * DataSet, sets the cursor to row 1 and copies the row into the fields. Callers then walk the
 * result by setting Row and testing EOF. Insert and Update read the same fields, so callers set
 * them before calling either.
 */
using System;
using System.Data;
using System.Data.OleDb;
using static AgendaDatabase.DataTypes;

namespace AgendaDatabase {
    // Classe Eventi
    public class Eventi
    {
        #region DATA_VARIABLES
         /// <summary>
        /// Connessione x DB da passare in configurazione
        /// </summary>
        public Database Database;

		/// <summary>
		/// A positive value makes each Select place TOP and the number after SELECT; the default of
		/// 0 leaves the row count unlimited.
		/// </summary>
		public long Top = 0;

        // Valorizzazione Nome tabella Eventi
        private static string _tabellaDB = "Eventi";

        // Dichiarazione  campi
        private DataTypes.FieldLong _idEvento = new FieldLong { Field = "IDEvento", Value = 0 };
        /// <summary>
        /// Each descriptor pairs a column name with a typed value. IDEvento is written by neither
        /// Insert nor Update; it is used only as the WHERE key and to hold the identity read back
        /// after Insert.
        /// </summary>
        private DataTypes.FieldLong _codPratica = new FieldLong { Field = "CodPratica", Value = 0 };
        private DataTypes.FieldString _subProcedimento = new FieldString { Field = "SubProcedimento", maxLength = 255 };
        private DataTypes.FieldString _tipo = new FieldString { Field = "Tipo", maxLength = 255 };
        private DataTypes.FieldString _descrizione = new FieldString { Field = "Descrizione", maxLength = 0 };
        private DataTypes.FieldDateTime _data = new FieldDateTime { Field = "Data" };
        private DataTypes.FieldDateTime _dataRegistrazione = new FieldDateTime { Field = "DataRegistrazione" };
        private DataTypes.FieldString _idDocumento = new FieldString { Field = "IDDocumento", maxLength = 255 };
        private DataTypes.FieldString _attorePrincipale = new FieldString { Field = "AttorePrincipale", maxLength = 255 };
        private DataTypes.FieldString _convenutoPrincipale = new FieldString { Field = "ConvenutoPrincipale", maxLength = 255 };
        private DataTypes.FieldDateTime _dataOraInsertDbPW = new FieldDateTime { Field = "DataOraInsertDbPW" };
        /// <summary>
        /// The brackets are part of the Field text, so the column appears as [note], a bracketed
        /// identifier in Access and SQL Server syntax, in the INSERT column list.
        /// </summary>
        private DataTypes.FieldString _note = new FieldString { Field = "[note]", maxLength = 0 };

        /// <summary>
        /// One-based cursor into the result table, rewound to 1 by every fill.
        /// </summary>
        private int _row;

        /// <summary>
        /// Holds only the latest result; its Eventi table exists only after the first Fill, so
        /// RowCount and Row should be used only after a Select.
        /// </summary>
        DataSet _dataset = new DataSet("ds" + _tabellaDB);
        #endregion

        #region CONSTRUCTOR
        public Eventi(Database database = null)
        {
            // Null is accepted here, but every Select, Insert, Update and Delete reads
            // Database.Connection, so the field must be assigned before any of them.
            Database = database;
        }
        #endregion

        #region PROPERTY

        // Valorizzazione Nome tabella Eventi
        public string Tabella
		{ 
			 get {return _tabellaDB;}
		}

        // campi
        public DataTypes.FieldLong IDEvento
        { 
            set { _idEvento = value; }
            get { return _idEvento; }
        }

        public DataTypes.FieldLong CodPratica
        { 
            set { _codPratica = value; }
            get { return _codPratica; }
        }

        public DataTypes.FieldString SubProcedimento
        { 
            set { _subProcedimento = value; }
            get { return _subProcedimento; }
        }

        public DataTypes.FieldString Tipo
        { 
            set { _tipo = value; }
            get { return _tipo; }
        }

        public DataTypes.FieldString Descrizione
        { 
            set { _descrizione = value; }
            get { return _descrizione; }
        }

        public DataTypes.FieldDateTime Data
        { 
            set { _data = value; }
            get { return _data; }
        }

        public DataTypes.FieldDateTime DataRegistrazione
        { 
            set { _dataRegistrazione = value; }
            get { return _dataRegistrazione; }
        }

        public DataTypes.FieldString IDDocumento
        { 
            set { _idDocumento = value; }
            get { return _idDocumento; }
        }

        public DataTypes.FieldString AttorePrincipale
        { 
            set { _attorePrincipale = value; }
            get { return _attorePrincipale; }
        }

        public DataTypes.FieldString ConvenutoPrincipale
        { 
            set { _convenutoPrincipale = value; }
            get { return _convenutoPrincipale; }
        }

        public DataTypes.FieldDateTime DataOraInsertDbPW
        { 
            set { _dataOraInsertDbPW = value; }
            get { return _dataOraInsertDbPW; }
        }

        public DataTypes.FieldString Note
        { 
            set { _note = value; }
            get { return _note; }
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
                // Row = 0 is stored as 1, so low values load the first row instead of failing.
                // There is no upper clamp, and EOF is the check for running past the end.
                if (_row < 1) _row = 1;
                ValorizzaCampi();
            }
        }

        /// <summary>
        /// Num rows
        /// </summary>
        public int RowCount
        {
            // A typical walk sets Row = 1, 2, 3 while EOF is false: with two rows, Row = 3 makes
            // EOF true because 3 > 2.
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
            _idEvento.Clear(0);
            _codPratica.Clear(0);
            _subProcedimento.Clear("");
            _tipo.Clear("");
            _descrizione.Clear("");
            // Date fields are cleared with no argument, while numeric fields are reset to 0 and
            // text fields to an empty string.
            _data.Clear();
            _dataRegistrazione.Clear();
            _idDocumento.Clear("");
            _attorePrincipale.Clear("");
            _convenutoPrincipale.Clear("");
            _dataOraInsertDbPW.Clear();
            _note.Clear("");
        }

        /// <summary>
        /// eof
        /// </summary>
        /// <returns></returns>
        public bool EOF()
        {
            // Verifica se fine tabella
            if (_row > RowCount)  return true;
            else  return false;
        }

        /// <summary>
        /// Valorizza i campi
        /// </summary>
        void ValorizzaCampi()
        {
            // Clearing first means each reader call starts from a reset field before the value of
            // row _row is read.
            ClearFields();
            // Each field is replaced with what Libreria.ReadDataTableValue returns for the current
            // row of the Eventi result table.
            _idEvento = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, _idEvento);
            _codPratica = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, _codPratica);
            _subProcedimento = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, _subProcedimento);
            _tipo = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, _tipo);
            _descrizione = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, _descrizione);
            _data = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, _data);
            _dataRegistrazione = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, _dataRegistrazione);
            _idDocumento = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, _idDocumento);
            _attorePrincipale = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, _attorePrincipale);
            _convenutoPrincipale = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, _convenutoPrincipale);
            _dataOraInsertDbPW = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, _dataOraInsertDbPW);
            _note = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, _note);
        }

        /// <summary>
        /// Fill Table
        /// </summary>
        /// <param name="sql"></param>
        void FillDataTable(string sql)
        {
            // Fill tramite query creata
            OleDbDataAdapter oleDbDataAdapter = new OleDbDataAdapter(sql, Database.Connection);
            // The cursor is rewound before filling so that Row and EOF refer to the new result
            // from the start.
            _row = 1;
            // Fill appends to an existing table, so the dataset is emptied first; otherwise two
            // Selects in a row would return their rows combined.
            _dataset.Clear();
            oleDbDataAdapter.Fill(_dataset, _tabellaDB);

            ClearFields();
            // Fields are loaded only when at least one row came back; with none, they stay cleared
            // and RowCount is 0.
            if (_dataset.Tables[_tabellaDB].Rows.Count > 0) ValorizzaCampi();
        }

        public void SelectWhere(string fields, string where, string orderby)
        {
            // Select con composizione where
            if (fields.Trim().Length == 0) fields = "*";
            // The leading spaces keep the keywords apart from the text before them, since the
            // parts are joined with no separator: where Tipo = 'X' and orderby Data give ... FROM
            // Eventi WHERE Tipo = 'X' ORDER BY Data.
            if (where.Trim().Length > 0) where = " WHERE " + where;
            if (orderby.Trim().Length > 0) orderby = " ORDER BY " + orderby;

            // Valorizza stringa SQL
            string sql = "SELECT ";
            // The space after the number separates it from the field list, so Top = 20 with empty
            // fields yields SELECT TOP 20 * FROM Eventi.
            if (Top > 0) sql = sql + "TOP " + Top.ToString() + " ";
            sql = sql + fields;
            sql = sql + " FROM " + _tabellaDB;
            sql = sql + where;
            sql = sql + orderby;

            FillDataTable(sql);
        }

        public void Select(string fields)
        {
            // Select base
            if (fields.Trim().Length == 0) fields = "*";

            // Valorizza stringa SQL
            string sql = "SELECT ";
            if (Top > 0) sql = sql + "TOP " + Top.ToString() + " ";
            sql = sql + fields;
            sql = sql + " FROM " + _tabellaDB;

            FillDataTable(sql);
        }

        public void Select( string fields, long codpratica)
        {
            // Select By CodPratica
            if (fields.Trim().Length == 0) fields = "*";

            // Valorizza stringa SQL
            string sql = "SELECT ";
            if (Top > 0) sql = sql + "TOP " + Top.ToString() + " ";
            sql = sql + fields;
            sql = sql + " FROM " + _tabellaDB;
            sql = sql + " WHERE ";
            sql = sql + " ( ";
            // The filter is on CodPratica rather than IDEvento, so several rows can match.
            // Codpratica 7 gives WHERE ( CodPratica = 7 ), and the caller walks the rows through
            // Row.
            sql = sql + _codPratica.Field + " = " + codpratica;
            sql = sql + " ) ";
            
            FillDataTable(sql);
        }

        public void Select( string fields, long codpratica, DateTime data, string tipo)
        {
            // Select By Chiave Univoca
            if (fields.Trim().Length == 0) fields = "*";

            // Valorizza stringa SQL
            string sql = "SELECT ";
            if (Top > 0) sql = sql + "TOP " + Top.ToString() + " ";
            sql = sql + fields;
            sql = sql + " FROM " + _tabellaDB;
            sql = sql + " WHERE ";
            sql = sql + " ( ";
            sql = sql + _codPratica.Field + " = " + codpratica + " AND ";
            // The date is formatted by Libreria.GetSqlDate, the type by Libreria.GetSqlString, and
            // codpratica is written bare; the AND at each line end links the three tests.
            sql = sql + _data.Field + " = " + Libreria.GetSqlDate(data) + " AND ";
            sql = sql + _tipo.Field + " = " + Libreria.GetSqlString(tipo);
            sql = sql + " ) ";
            
            FillDataTable(sql);
        }
        
        //Eventi
        public void Select( string fields, long codpratica, DateTime data, string tipo, string descrizione)
        {
            // Select By Chiave Univoca
            if (fields.Trim().Length == 0) fields = "*";

            // Valorizza stringa SQL
            string sql = "SELECT ";
            if (Top > 0) sql = sql + "TOP " + Top.ToString() + " ";
            sql = sql + fields;
            sql = sql + " FROM " + _tabellaDB;
            sql = sql + " WHERE ";
            sql = sql + " ( ";
            sql = sql + _codPratica.Field + " = " + codpratica + " AND ";
            sql = sql + _data.Field + " = " + Libreria.GetSqlDate(data) + " AND ";
            sql = sql + _tipo.Field + " = " + Libreria.GetSqlString(tipo) + " AND ";
            // The extra test on Descrizione, also formatted by Libreria.GetSqlString, narrows the
            // three-field match to an exact description.
            sql = sql + _descrizione.Field + " = " + Libreria.GetSqlString(descrizione);
            sql = sql + " ) ";
            
            FillDataTable(sql);
        }

        // Restituisce stringa SQL Update per Query Apertura tabella
        private string GetStringaUpdate()
        {
            string stringa = "";
            // One virgola variable goes by reference to every GetSqlUpdate call, so each call sees
            // what the previous one left in it.
            String virgola = "";


            // Valorizza stringa SQL Update
            stringa = stringa + Libreria.GetSqlUpdate(_codPratica, ref virgola);
            stringa = stringa + Libreria.GetSqlUpdate(_subProcedimento, ref virgola);
            stringa = stringa + Libreria.GetSqlUpdate(_tipo, ref virgola);
            stringa = stringa + Libreria.GetSqlUpdate(_descrizione, ref virgola);
            stringa = stringa + Libreria.GetSqlUpdate(_data, ref virgola);
            stringa = stringa + Libreria.GetSqlUpdate(_dataRegistrazione, ref virgola);
            stringa = stringa + Libreria.GetSqlUpdate(_idDocumento, ref virgola);
            stringa = stringa + Libreria.GetSqlUpdate(_attorePrincipale, ref virgola);
            stringa = stringa + Libreria.GetSqlUpdate(_convenutoPrincipale, ref virgola);
            stringa = stringa + Libreria.GetSqlUpdate(_dataOraInsertDbPW, ref virgola);
            stringa = stringa + Libreria.GetSqlUpdate(_note, ref virgola);


            // Parts are joined with nothing between them, so the result is empty exactly when
            // every GetSqlUpdate call returned an empty string.
            return stringa;
        }
        
        /// <summary>
        /// Update Database
        /// </summary>
        public void Update(long idevento)
        {
            // Valorizza stringa Update x Database
            string stringa = "";
            string comando = "";
            stringa = GetStringaUpdate();
            // A blank SET list makes Update return without running anything, since an UPDATE with
            // nothing after SET would not be valid SQL.
            if (stringa.Trim().Length == 0) return;

            comando = " UPDATE " + _tabellaDB + Environment.NewLine;
            comando = comando + " SET " + stringa + Environment.NewLine;
            comando = comando + " WHERE " + Environment.NewLine;
            comando += "(";
            // The row is chosen by the idevento argument, written as a bare number, not by the
            // IDEvento field; idevento 15 gives WHERE (IDEvento = 15).
            comando += _idEvento.Field + " = " + idevento;
            comando += ")";

            //Esegue Update
            using (var myCommand = new OleDbCommand(comando, Database.Connection))
            {
                // ExecuteNonQuery expects Database.Connection to be open already; only
                // OleDbDataAdapter.Fill opens a closed connection on its own.
                myCommand.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Delete su Database
        /// </summary>
        /// <param name="idevento"></param>
        public void Delete(long idevento)
        {
            // Valorizza stringa Delete x Database
            string comando = "";
            comando = " DELETE FROM " + _tabellaDB + Environment.NewLine;
            comando = comando + " WHERE " + Environment.NewLine;
            // No parentheses are needed around this single test; every row with this IDEvento is
            // removed, and an unmatched id removes nothing.
            comando += _idEvento.Field + " = " + idevento;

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
            comando = comando + "INSERT INTO " + _tabellaDB + Environment.NewLine;
            comando = comando + " ( " + Environment.NewLine;
            // The column list runs from CodPratica to [note] in the same order as the VALUES list
            // below, so the two must be edited together.
            comando = comando + _codPratica.Field + "," + Environment.NewLine;
            comando = comando + _subProcedimento.Field + "," + Environment.NewLine;
            comando = comando + _tipo.Field + "," + Environment.NewLine;
            comando = comando + _descrizione.Field + "," + Environment.NewLine;
            comando = comando + _data.Field + "," + Environment.NewLine;
            comando = comando + _dataRegistrazione.Field + "," + Environment.NewLine;
            comando = comando + _idDocumento.Field + "," + Environment.NewLine;
            comando = comando + _attorePrincipale.Field + "," + Environment.NewLine;
            comando = comando + _convenutoPrincipale.Field + "," + Environment.NewLine;
            comando = comando + _dataOraInsertDbPW.Field + "," + Environment.NewLine;
            // The last column has no trailing comma, because the closing parenthesis follows on
            // the next line.
            comando = comando + _note.Field + Environment.NewLine;
            comando = comando + " ) " + Environment.NewLine;
            comando = comando + " VALUES " + Environment.NewLine;
            comando = comando + " ( " + Environment.NewLine;
            comando = comando + _codPratica.ValueSql + "," + Environment.NewLine;
            comando = comando + _subProcedimento.ValueSql + "," + Environment.NewLine;
            comando = comando + _tipo.ValueSql + "," + Environment.NewLine;
            comando = comando + _descrizione.ValueSql + "," + Environment.NewLine;
            comando = comando + _data.ValueSql + "," + Environment.NewLine;
            comando = comando + _dataRegistrazione.ValueSql + "," + Environment.NewLine;
            comando = comando + _idDocumento.ValueSql + "," + Environment.NewLine;
            comando = comando + _attorePrincipale.ValueSql + "," + Environment.NewLine;
            comando = comando + _convenutoPrincipale.ValueSql + "," + Environment.NewLine;
            comando = comando + _dataOraInsertDbPW.ValueSql + "," + Environment.NewLine;
            // Each ValueSql supplies the SQL text of its field's value in the same position as its
            // column name above.
            comando = comando + _note.ValueSql + Environment.NewLine;
            comando = comando + " ) " + Environment.NewLine;
            
            //Esegue Insert
            using (var myCommand = new OleDbCommand(comando, Database.Connection))
            {
                myCommand.ExecuteNonQuery();
                // The identity query reuses the command, and with it the connection, so @@Identity
                // returns the key generated by this INSERT.
                myCommand.CommandText = "SELECT @@Identity";
                // The new key is stored in IDEvento, so a caller can read it to pass to Update or
                // Delete.
                _idEvento.Value = (int)myCommand.ExecuteScalar();
            }
        }
        
                #endregion
    }
}
