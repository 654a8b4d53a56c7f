/*
 * Maps rows of the ForoPratica table onto typed field objects and keeps a one-based cursor over
 * the last loaded result. Each select method assembles a SELECT statement, optionally with TOP,
 * and passes it to FillDataTable. FillDataTable replaces the DataSet contents and loads the first
 * row into the fields; assigning Row loads another row. Update, Delete, DeleteByCodicePratica and
 * Insert build SQL from the field objects and execute it on Database.Connection. The id_foro key
 * is held in a private field and exposed through IdForo.
 */
using System;
using static AgendaDatabase.DataTypes;

namespace AgendaDatabase
{
    public class ForoPratica
    {
        /// <summary>
        /// The DataTable inside the DataSet and the FROM and INTO targets of every statement all
        /// share this name, so they stay in step.
        /// </summary>
        private static string _tabellaDB  ="ForoPratica";

        /// <summary>
        /// Starts as null unless the constructor receives a database, and every query and command
        /// reads its Connection.
        /// </summary>
        public Database Database;

        /// <summary>
        /// A positive value makes every select method emit "TOP n", for example Top = 5 gives
        /// "SELECT TOP 5 ...". Zero or a negative value emits no limit, and the setting persists
        /// between queries.
        /// </summary>
        public long Top;

        /// <summary>
        /// ClearFields and Insert work on this backing object, and ValorizzaCampi stores the field
        /// returned by the library helper back into it.
        /// </summary>
        private FieldLong _idForo = new FieldLong { Field="id_foro", Value=0 };

        public FieldLong CodPratica = new FieldLong { Field="CodPratica" };

        /// <summary>
        /// The non-key fields are auto-properties with public setters. Insert and GetStringaUpdate
        /// read Field from whatever object is stored in them, so replacing an object also changes
        /// the column name used in the SQL.
        /// </summary>
        public FieldString Foro { get; set; } = new FieldString { Field="Foro", maxLength=150 };

        public FieldString Giudice { get; set; } = new FieldString { Field="Giudice", maxLength=150 };

        public FieldString Sezione { get; set; } = new FieldString { Field="Sezione", maxLength=150 };

        public FieldString NumeroRuolo { get; set; } = new FieldString { Field="NumeroRuolo", maxLength=100 };

        public FieldString NumeroGiudice { get; set; } = new FieldString { Field="NumeroGiudice", maxLength=100 };

        public FieldBit Attivo { get; set; } = new FieldBit { Field="Attivo" };

        /// <summary>
        /// The square brackets become part of the column text that Insert writes verbatim into its
        /// column list, where they quote the identifier.
        /// </summary>
        public FieldString Note { get; set; } = new FieldString { Field="[Note]", maxLength=255 };

        public FieldString DescRuolo { get; set; } = new FieldString { Field="DescRuolo", maxLength=255 };

        public FieldString DescMateria { get; set; } = new FieldString { Field="DescMateria", maxLength=255 };

        public FieldString DescOggetto { get; set; } = new FieldString { Field="DescOggetto", maxLength=255 };

        public FieldString Grado { get; set; } = new FieldString { Field="Grado",maxLength=255 };

        public FieldString Rito { get; set; } = new FieldString { Field="Rito",maxLength=255 };

        public FieldString SubProcedimento { get; set; } = new FieldString { Field="SubProcedimento", maxLength=2 };

        public FieldLong CodForo { get; set; } = new FieldLong { Field="CodForo" };

        public FieldBit Trovato { get; set; } = new FieldBit { Field="Trovato" };


        /// <summary>
        /// One-based position in the loaded table. FillDataTable resets it to 1 directly, without
        /// going through the Row setter.
        /// </summary>
        private int _row;

        /// <summary>
        /// Reused for every query. FillDataTable empties it before refilling, so it never holds
        /// more than one result.
        /// </summary>
        private System.Data.DataSet _dataset = new System.Data.DataSet( "ds" + _tabellaDB );							// Dataset

        public ForoPratica(Database database = null)
        {
            Database = database;
        }

        public string Tabella
        {
            get { return _tabellaDB; }
        }

        /// <summary>
        /// The setter swaps in another field object. Select(fields, idforo), Update, Delete and
        /// Insert all read _idForo.Field, so the stored object decides the key column name.
        /// </summary>
        public FieldLong IdForo
        {
            get { return _idForo; }
            set { _idForo = value; }
        }

        /// <summary>
        /// Assigning Row also loads that row into the fields. To walk the result, increment Row
        /// until EOF() returns true.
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
                _row = _row < 1 ? 1 : _row; // Se inv&auml;lido imposta sul primo elemento
                ValorizzaCampi();
            }
        }

        /// <summary>
        /// Valid only after a select has run. Before that, the DataSet has no table by this name,
        /// the indexer yields null, and this property throws.
        /// </summary>
        public int RowCount
        {
            get
            {
                return _dataset.Tables[_tabellaDB].Rows.Count;
            }
        }

        /// <summary>
        /// Resets all 17 fields, including the private key, to 0, an empty string or false.
        /// ValorizzaCampi calls this before each row read.
        /// </summary>
        public void ClearFields()
        {
            _idForo.Clear(0);
            CodPratica.Clear(0);
            Foro.Clear("");
            Giudice.Clear("");
            Sezione.Clear("");
            NumeroRuolo.Clear("");
            NumeroGiudice.Clear("");
            Attivo.Clear(false);
            Note.Clear("");
            DescRuolo.Clear("");
            DescMateria.Clear("");
            DescOggetto.Clear("");
            Grado.Clear("");
            Rito.Clear("");
            SubProcedimento.Clear("");
            CodForo.Clear(0);
            Trovato.Clear(false);
        }

        /// <summary>
        /// After a select that returns two rows, Row 1 and Row 2 give false and Row 3 gives true.
        /// An empty result is already at EOF, because _row is 1 and RowCount is 0.
        /// </summary>
        public bool EOF()
        {
            if (_row > RowCount)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Each field is handed to Libreria.ReadDataTableValue with the table and the current _row,
        /// and the field it returns replaces the member.
        /// </summary>
        private void ValorizzaCampi()
        {
            ClearFields();
            _idForo = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, _idForo );
            CodPratica = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, CodPratica );
            Foro = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, Foro );
            Giudice = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, Giudice );
            Sezione = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, Sezione );
            NumeroRuolo = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, NumeroRuolo );
            NumeroGiudice = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, NumeroGiudice );
            Attivo = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, Attivo );
            Note = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, Note );
            DescRuolo = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, DescRuolo );
            DescMateria = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, DescMateria );
            DescOggetto = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, DescOggetto );
            Grado = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, Grado );
            Rito = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, Rito );
            SubProcedimento = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, SubProcedimento );
            CodForo = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, CodForo );
            Trovato = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, Trovato );
        }

        private void FillDataTable(string sql)
        {
            // The adapter takes the SQL text as its select command on the shared connection. Fill
            // opens a closed connection for the call and closes it again afterwards.
            System.Data.OleDb.OleDbDataAdapter da = new System.Data.OleDb.OleDbDataAdapter( sql, Database.Connection );

            //	Ricavo i DataSet in base ai parametri assegnati
            _row = 1;
            // Removes the previous query's rows so that Fill does not append the new result to
            // them.
            _dataset.Clear();
            // Riempio il Data Table contenuto nei due DataSet
            da.Fill( _dataset, _tabellaDB );
            // Clearing first means that when no rows come back, the fields show defaults rather
            // than the last record read.
            ClearFields();
            if ( _dataset.Tables[_tabellaDB].Rows.Count > 0 ) // Se ci sono dati 
            {
                ValorizzaCampi();
            }
        }

        /// <summary>
        /// Each argument is trimmed, so passing null throws; use "" to leave a part out. With
        /// fields "Foro", where "Attivo = True" and orderby "Foro", the statement becomes "SELECT
        /// Foro FROM ForoPratica WHERE Attivo = True ORDER BY Foro".
        /// </summary>
        public void SelectWhere(string fields, string where, string orderby)
        {
            if ( fields.Trim().Length == 0 )
                fields = "*";

            if ( where.Trim().Length > 0 )
                where = " WHERE " + where;

            if ( orderby.Trim().Length > 0 )
                orderby = " ORDER BY " + orderby;

            string sql = "SELECT ";

            // Top
            if ( Top > 0 )
                sql += "TOP " + Top.ToString() + " ";

            // Fields
            sql += fields;

            // Table
            sql += " FROM " + _tabellaDB;

            // Where
            sql += where;

            // Ordine  
            sql += orderby;

            FillDataTable(sql);
        }

        /// <summary>
        /// Runs an unfiltered query, so the result holds every row unless Top limits it.
        /// </summary>
        public void Select(string fields)
        {
            if ( fields.Trim().Length == 0 )
                fields = "*";

            string sql = "SELECT ";

            // Top
            if ( Top > 0 )
                sql += "TOP " + Top.ToString() + " ";

            // Fields
            sql += fields;

            // Table
            sql += " FROM " + _tabellaDB;

            FillDataTable(sql);
        }

        /// <summary>
        /// Filters on the column named by _idForo.Field. For idforo 9 the statement ends in "WHERE
        /// ( id_foro = 9 ) ".
        /// </summary>
        public void Select(string fields, long idforo)
        {
            if ( fields.Trim().Length == 0 )
                fields = "*";

            string sql = "SELECT ";

            // Top
            if ( Top > 0 )
                sql += "TOP " + Top.ToString() + " ";

            // Fields
            sql += fields;

            // Table
            sql += " FROM " + _tabellaDB;

            // Where
            sql += " WHERE ";
            sql += " ( ";
            sql += _idForo.Field + " = " + idforo;
            sql += " ) ";

            FillDataTable(sql);
        }

        /// <summary>
        /// Loads every row linked to the given CodPratica value, in whatever order the database
        /// returns them.
        /// </summary>
        public void SelectByCodicePratica(string fields, long codicePratica)
        {
            if ( fields.Trim().Length == 0 )
                fields = "*";

            string sql = "SELECT ";

            // Top
            if ( Top > 0 )
                sql += "TOP " + Top.ToString() + " ";

            // Fields
            sql += fields;

            // Table
            sql += " FROM " + _tabellaDB;

            // Where
            sql += " WHERE ";
            sql += " ( ";
            sql += CodPratica.Field + " = " + codicePratica;
            sql += " ) ";

            FillDataTable(sql);
        }

        /// <summary>
        /// Both conditions must hold: codicePratica 12 and codiceForo 3 give "WHERE  ( CodPratica =
        /// 12 AND CodForo = 3 ) ".
        /// </summary>
        public void SelectByCodicePratica(string fields, long codicePratica, long codiceForo)
        {
            if ( fields.Trim().Length == 0 )
                fields = "*";

            string sql = "SELECT ";

            // Top
            if ( Top > 0 )
                sql += "TOP " + Top.ToString() + " ";

            // Fields
            sql += fields;

            // Table
            sql += " FROM " + _tabellaDB;

            // Where
            sql += " WHERE ";
            sql += " ( ";
            sql += CodPratica.Field + " = " + codicePratica + " AND ";
            sql += CodForo.Field + " = " + codiceForo;
            sql += " ) ";

            FillDataTable(sql);
        }

        /// <summary>
        /// Joins the 16 non-key fragments from Libreria.GetSqlUpdate, sharing one temp variable by
        /// ref across the calls. AppendLine adds a newline even after an empty fragment, so if all
        /// 16 fragments are empty the result is 16 line breaks.
        /// </summary>
        private string GetStringaUpdate()
        {
            System.Text.StringBuilder s = new System.Text.StringBuilder("");
            string temp="";

            s.AppendLine(Libreria.GetSqlUpdate(CodPratica, ref temp));
            s.AppendLine(Libreria.GetSqlUpdate(Foro, ref temp));
            s.AppendLine(Libreria.GetSqlUpdate(Giudice, ref temp));
            s.AppendLine(Libreria.GetSqlUpdate(Sezione, ref temp));
            s.AppendLine(Libreria.GetSqlUpdate(NumeroRuolo, ref temp));
            s.AppendLine(Libreria.GetSqlUpdate(NumeroGiudice, ref temp));
            s.AppendLine(Libreria.GetSqlUpdate(Attivo, ref temp));
            s.AppendLine(Libreria.GetSqlUpdate(Note, ref temp));
            s.AppendLine(Libreria.GetSqlUpdate(DescRuolo, ref temp));
            s.AppendLine(Libreria.GetSqlUpdate(DescMateria, ref temp));
            s.AppendLine(Libreria.GetSqlUpdate(DescOggetto, ref temp));
            s.AppendLine(Libreria.GetSqlUpdate(Grado, ref temp));
            s.AppendLine(Libreria.GetSqlUpdate(Rito, ref temp));
            s.AppendLine(Libreria.GetSqlUpdate(SubProcedimento, ref temp));
            s.AppendLine(Libreria.GetSqlUpdate(CodForo, ref temp));
            s.AppendLine(Libreria.GetSqlUpdate(Trovato, ref temp));
            return s.ToString();
        }

        /// <summary>
        /// Trimming reduces a result made only of line breaks to length 0, so nothing runs when no
        /// field produced a fragment. The idforo argument selects the row, and the connection must
        /// already be open for ExecuteNonQuery.
        /// </summary>
        public void Update(long idforo)
        {
            string updStr="";
            string sql="";

            updStr=GetStringaUpdate();
            if ( updStr.Trim().Length == 0 ) return;

            // Table
            sql =" UPDATE " + _tabellaDB + Environment.NewLine;

            // Set
            sql += " SET " + updStr + Environment.NewLine;

            // Where
            sql += " WHERE " + Environment.NewLine;
            sql += "(";
            sql += _idForo.Field + " = " + idforo;
            sql += ")";

            using (System.Data.OleDb.OleDbCommand cmd = new System.Data.OleDb.OleDbCommand(sql, Database.Connection))
            {
               cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Removes only the row whose key equals idforo. ExecuteNonQuery needs an open connection.
        /// </summary>
        public void Delete(long idforo)
        {
            string sql="";

            // Delete
            sql =" DELETE FROM " + _tabellaDB + Environment.NewLine;

            // Where
            sql += " WHERE " + Environment.NewLine;
            sql += _idForo.Field + " = " + idforo;

            using (System.Data.OleDb.OleDbCommand cmd = new System.Data.OleDb.OleDbCommand(sql, Database.Connection))
            {
               cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Removes in one statement every row whose CodPratica matches, which can be several rows
        /// or none.
        /// </summary>
        public void DeleteByCodicePratica(long codicePratica)
        {
            string sql="";

            // Delete
            sql =" DELETE FROM " + _tabellaDB + Environment.NewLine;

            // Where
            sql += " WHERE " + Environment.NewLine;
            sql += CodPratica.Field + " = " + codicePratica;

            using (System.Data.OleDb.OleDbCommand cmd = new System.Data.OleDb.OleDbCommand(sql, Database.Connection))
            {
               cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Inserts the current field values; the key is omitted from both lists. The column list
        /// and the value list match by position, so their order must stay identical.
        /// </summary>
        public void Insert()
        {
            string sql="";

            // Insert
            sql = "INSERT INTO " + _tabellaDB + Environment.NewLine;

            // Campi
            sql += " ( " + Environment.NewLine;
            sql += CodPratica.Field + "," + Environment.NewLine;
            sql += Foro.Field + "," + Environment.NewLine;
            sql += Giudice.Field + "," + Environment.NewLine;
            sql += Sezione.Field + "," + Environment.NewLine;
            sql += NumeroRuolo.Field + "," + Environment.NewLine;
            sql += NumeroGiudice.Field + "," + Environment.NewLine;
            sql += Attivo.Field + "," + Environment.NewLine;
            sql += Note.Field + "," + Environment.NewLine;
            sql += DescRuolo.Field + "," + Environment.NewLine;
            sql += DescMateria.Field + "," + Environment.NewLine;
            sql += DescOggetto.Field + "," + Environment.NewLine;
            sql += Grado.Field + "," + Environment.NewLine;
            sql += Rito.Field + "," + Environment.NewLine;
            sql += SubProcedimento.Field + "," + Environment.NewLine;
            sql += CodForo.Field + "," + Environment.NewLine;
            sql += Trovato.Field + Environment.NewLine;
            sql += " ) " + Environment.NewLine;

            // Valori
            sql += " VALUES " + Environment.NewLine;
            sql +=" ( " + Environment.NewLine;
            sql += CodPratica.ValueSql + "," + Environment.NewLine;
            sql += Foro.ValueSql + "," + Environment.NewLine;
            sql += Giudice.ValueSql + "," + Environment.NewLine;
            sql += Sezione.ValueSql + "," + Environment.NewLine;
            sql += NumeroRuolo.ValueSql + "," + Environment.NewLine;
            sql += NumeroGiudice.ValueSql + "," + Environment.NewLine;
            sql += Attivo.ValueSql + "," + Environment.NewLine;
            sql += Note.ValueSql + "," + Environment.NewLine;
            sql += DescRuolo.ValueSql + "," + Environment.NewLine;
            sql += DescMateria.ValueSql + "," + Environment.NewLine;
            sql += DescOggetto.ValueSql + "," + Environment.NewLine;
            sql += Grado.ValueSql + "," + Environment.NewLine;
            sql += Rito.ValueSql + "," + Environment.NewLine;
            sql += SubProcedimento.ValueSql + "," + Environment.NewLine;
            sql += CodForo.ValueSql + "," + Environment.NewLine;
            sql += Trovato.ValueSql + Environment.NewLine;
            sql +=" ) " + Environment.NewLine;

            // Esegue lo statement di inserimento nel db
            using (System.Data.OleDb.OleDbCommand cmd = new System.Data.OleDb.OleDbCommand(sql, Database.Connection))
            {
                cmd.ExecuteNonQuery();
                // Legge l'ultimo valore di autoincremento della connessione (ossia il mio)
                cmd.CommandText="SELECT @@Identity";
                // The (int) cast unboxes the scalar result, so it works only when the provider
                // returns an Int32; the value then widens into the long field.
                _idForo.Value = (int)cmd.ExecuteScalar();
            }
        }
    }
}
