/*
 * Maps rows of the FattureParcelle_Compensi table onto typed field objects, one per column, and
 * keeps a one-based cursor over the last query result. Each Select method assembles a SELECT
 * statement, with a TOP clause when Top is set, and passes it to FillDataTable. FillDataTable
 * reloads the private DataSet and copies the first row into the fields; assigning Row copies
 * another row. Insert, Update and Delete build their SQL from the same field objects and run it on
 * Database.Connection, so a caller sets field values before calling Insert or Update.
 */
using System;
using static AgendaDatabase.DataTypes;

namespace AgendaDatabase
{
    public class FattureParcelleCompensi
    {
        /// <summary>
        /// One name serves as both the DataSet table key and the target of every SQL statement, so
        /// the DataTable that is read always matches the table that is queried.
        /// </summary>
        private static string _tabellaDB  ="FattureParcelle_Compensi";

        /// <summary>
        /// The constructor accepts null, so this must be assigned before any Select, Insert, Update
        /// or Delete runs.
        /// </summary>
        public Database Database;

        /// <summary>
        /// Every Select method reads this value. Any value above zero adds "TOP n", so Top = 10
        /// gives "SELECT TOP 10 ...", while 0 or a negative value adds nothing. The value stays in
        /// effect for later queries until it is changed.
        /// </summary>
        public long Top;

        /// <summary>
        /// Insert fills this from the new identity value. Update and Delete take the key as a
        /// parameter and do not read this value.
        /// </summary>
        public FieldLong FattureParcelleCompensiID = new FieldLong { Field="ID", Value=0 } ;

        public FieldLong IdFatturaParcella = new FieldLong { Field="IdFatturaParcella", Value=0 };

        public FieldLong IdCompensoPratica = new FieldLong { Field="IdCompensoPratica" };

        public FieldLong OrdineStampaInFattura = new FieldLong { Field="OrdineStampaInFattura" };

        public FieldLong CodPratica = new FieldLong { Field="CodPratica" };

        public FieldString Descrizione = new FieldString { Field="Descrizione", maxLength=255 };

        public FieldDouble Quantita = new FieldDouble { Field="Quantita" };

        public FieldDouble Importo = new FieldDouble { Field="Importo" };

        public FieldDouble Esente = new FieldDouble { Field="Esente" };

        public FieldDateTime DataCompenso = new FieldDateTime { Field="DataCompenso" };

        public FieldBit AttivitaOraria = new FieldBit { Field="AttivitaOraria" };

        public FieldBit FlagSpesa = new FieldBit { Field="FlagSpesa" };

        public FieldLong AnnoTariffa = new FieldLong { Field="AnnoTariffa" };

        public FieldLong SettoreTariffario = new FieldLong { Field="SettoreTariffario" };

        public FieldBit UsaFondoSpese = new FieldBit { Field="UsaFondoSpese" };

        /// <summary>
        /// One-based index of the current row. FillDataTable sets it to 1 without going through the
        /// Row setter.
        /// </summary>
        private int _row;

        /// <summary>
        /// Holds only the latest result, because FillDataTable clears it before each fill.
        /// </summary>
        private System.Data.DataSet _dataset = new System.Data.DataSet("ds" + _tabellaDB );							// Dataset

        public FattureParcelleCompensi(Database database = null)
        {
            Database = database;
        }

        public string Tabella
        {
            get { return _tabellaDB; }
        }

        /// <summary>
        /// Assigning an index both moves the cursor and loads that row into the fields, so Row = 2
        /// copies the second row.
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
        /// The table is added to the DataSet only by Fill. Before the first Select, the name
        /// indexer returns null and this property throws, so a query must come first.
        /// </summary>
        public int RowCount
        {
            get
            {
                return _dataset.Tables[_tabellaDB].Rows.Count;
            }
        }

        /// <summary>
        /// Resets each of the 15 fields to 0, an empty string, false, or the date field's own
        /// default. Every row read and every empty result therefore starts from known values.
        /// </summary>
        public void ClearFields()
        {
            FattureParcelleCompensiID.Clear(0);
            IdFatturaParcella.Clear(0);
            IdCompensoPratica.Clear(0);
            OrdineStampaInFattura.Clear(0);
            CodPratica.Clear(0);
            Descrizione.Clear("");
            Quantita.Clear(0);
            Importo.Clear(0);
            Esente.Clear(0);
            DataCompenso.Clear();
            AttivitaOraria.Clear(false);
            FlagSpesa.Clear(false);
            AnnoTariffa.Clear(0);
            SettoreTariffario.Clear(0);
            UsaFondoSpese.Clear(false);
        }

        /// <summary>
        /// With three rows loaded, Row values 1 to 3 give false and Row = 4 gives true. With zero
        /// rows this is true at once, because _row is 1 and RowCount is 0.
        /// </summary>
        public bool EOF()
        {
            if (_row > RowCount)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Clears the fields first, then passes each field object to Libreria.ReadDataTableValue
        /// together with the table and _row, and stores the field it returns back into the member.
        /// </summary>
        private void ValorizzaCampi()
        {
            ClearFields();
            FattureParcelleCompensiID = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, FattureParcelleCompensiID );
            IdFatturaParcella = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, IdFatturaParcella );
            IdCompensoPratica = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, IdCompensoPratica );
            OrdineStampaInFattura = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, OrdineStampaInFattura );
            CodPratica = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, CodPratica );
            Descrizione = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, Descrizione );
            Quantita = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, Quantita );
            Importo = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, Importo );
            Esente = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, Esente );
            DataCompenso = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, DataCompenso );
            AttivitaOraria = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, AttivitaOraria );
            FlagSpesa = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, FlagSpesa );
            AnnoTariffa = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, AnnoTariffa );
            SettoreTariffario = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, SettoreTariffario );
            UsaFondoSpese = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, UsaFondoSpese );
        }

        private void FillDataTable(string sql)
        {
            // Fill opens and closes the connection itself when the connection is closed.
            System.Data.OleDb.OleDbDataAdapter da = new System.Data.OleDb.OleDbDataAdapter(sql, Database.Connection);

            //	Ricavo i DataSet in base ai parametri assegnati
            _row = 1;
            // Without this step, Fill would append the new rows after those of the previous query.
            _dataset.Clear();
            // Riempio il Data Table contenuto nei due DataSet
            da.Fill(_dataset, _tabellaDB);
            // Clearing before the row check means an empty result leaves the defaults in place
            // instead of the previous record's values.
            ClearFields();
            if (_dataset.Tables[_tabellaDB].Rows.Count > 0) // Se ci sono dati 
            {
                ValorizzaCampi();
            }
        }

        /// <summary>
        /// Each argument is trimmed, so none may be null; pass "" to omit a part. The text is
        /// inserted as raw SQL. Example: fields "", where "CodPratica = 7", orderby "" and Top 0
        /// give "SELECT * FROM FattureParcelle_Compensi WHERE CodPratica = 7".
        /// </summary>
        public void SelectWhere(string fields, string where, string orderby)
        {
            if (fields.Trim().Length == 0)
                fields = "*";

            if (where.Trim().Length > 0)
                where = " WHERE " + where;

            if (orderby.Trim().Length > 0)
                orderby = " ORDER BY " + orderby;

            string sql = "SELECT ";

            // Top
            if (Top > 0)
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
        /// Loads the whole table, or only its first Top rows, with no filter or ordering.
        /// </summary>
        public void Select(string fields)
        {
            if (fields.Trim().Length == 0)
                fields = "*";

            string sql = "SELECT ";

            // Top
            if (Top > 0)
                sql += "TOP " + Top.ToString() + " ";

            // Fields
            sql += fields;

            // Table
            sql += " FROM " + _tabellaDB;

            FillDataTable(sql);
        }

        /// <summary>
        /// Filters on the ID column. For recordId 42 the statement ends in "WHERE  ( ID = 42 ) ".
        /// </summary>
        public void Select(string fields, long recordId)
        {
            if (fields.Trim().Length == 0)
                fields = "*";

            string sql = "SELECT ";

            // Top
            if (Top > 0)
                sql += "TOP " + Top.ToString() + " ";

            // Fields
            sql += fields;

            // Table
            sql += " FROM " + _tabellaDB;

            // Where
            sql += " WHERE ";
            sql += " ( ";
            sql += FattureParcelleCompensiID.Field + " = " + recordId;
            sql += " ) ";

            FillDataTable(sql);
        }

        /// <summary>
        /// Returns the rows whose IdFatturaParcella equals idFattura, sorted by
        /// OrdineStampaInFattura. When Top is set, it keeps the first n rows of that ordering.
        /// </summary>
        public void SelectByIdFatturaParcella(string fields, long idFattura)
        {
            if (fields.Trim().Length == 0)
                fields = "*";

            string sql = "SELECT ";

            // Top
            if (Top > 0)
                sql += "TOP " + Top.ToString() + " ";

            // Fields
            sql += fields;

            // Table
            sql += " FROM " + _tabellaDB;

            // Where
            sql += " WHERE ";
            sql += " ( ";
            sql += IdFatturaParcella.Field + " = " + idFattura;
            sql += " ) ";
            sql += " ORDER BY ";
            sql += OrdineStampaInFattura.Field;

            FillDataTable(sql);
        }
    
        /// <summary>
        /// Builds the SET list from the 14 fields other than the ID key, so Update never rewrites
        /// the key. The same temp variable is passed by ref to each GetSqlUpdate call, so whatever
        /// that helper stores in it carries over from one field to the next.
        /// </summary>
        private string GetStringaUpdate()
        {
            string s="";
            string temp="";

            s += Libreria.GetSqlUpdate(IdFatturaParcella, ref temp);
            s += Libreria.GetSqlUpdate(IdCompensoPratica, ref temp);
            s += Libreria.GetSqlUpdate(OrdineStampaInFattura, ref temp);
            s += Libreria.GetSqlUpdate(CodPratica, ref temp);
            s += Libreria.GetSqlUpdate(Descrizione, ref temp);
            s += Libreria.GetSqlUpdate(Quantita, ref temp);
            s += Libreria.GetSqlUpdate(Importo, ref temp);
            s += Libreria.GetSqlUpdate(Esente, ref temp);
            s += Libreria.GetSqlUpdate(DataCompenso, ref temp);
            s += Libreria.GetSqlUpdate(AttivitaOraria, ref temp);
            s += Libreria.GetSqlUpdate(FlagSpesa, ref temp);
            s += Libreria.GetSqlUpdate(AnnoTariffa, ref temp);
            s += Libreria.GetSqlUpdate(SettoreTariffario, ref temp);
            s += Libreria.GetSqlUpdate(UsaFondoSpese, ref temp);
            return s;
        }

        /// <summary>
        /// The recordId argument picks the row; FattureParcelleCompensiID.Value is not used. When
        /// the SET list is blank, the method returns without running anything. ExecuteNonQuery
        /// needs Database.Connection to be open already, unlike Fill.
        /// </summary>
        public void Update(long recordId)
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
            sql += FattureParcelleCompensiID.Field + " = " + recordId;
            sql += ")";

            using (System.Data.OleDb.OleDbCommand cmd = new System.Data.OleDb.OleDbCommand(sql, Database.Connection))
            {
               cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Deletes the row whose ID equals recordId. The connection must already be open.
        /// </summary>
        public void Delete(long recordId)
        {
            string sql="";

            // Delete
            sql =" DELETE FROM " + _tabellaDB + Environment.NewLine;

            // Where
            sql += " WHERE " + Environment.NewLine;
            sql += FattureParcelleCompensiID.Field + " = " + recordId;

            using (System.Data.OleDb.OleDbCommand cmd = new System.Data.OleDb.OleDbCommand(sql, Database.Connection))
            {
               cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Writes the current field values as a new row. ID is left out of the column list. The
        /// column list and the VALUES list pair up by position, so any field added to one must be
        /// added to the other at the same place.
        /// </summary>
        public void Insert()
        {
            string sql="";

            // Insert
            sql = "INSERT INTO " + _tabellaDB + Environment.NewLine;

            // Campi
            sql += " ( " + Environment.NewLine;
            sql += IdFatturaParcella.Field + "," + Environment.NewLine;
            sql += IdCompensoPratica.Field + "," + Environment.NewLine;
            sql += OrdineStampaInFattura.Field + "," + Environment.NewLine;
            sql += CodPratica.Field + "," + Environment.NewLine;
            sql += Descrizione.Field + "," + Environment.NewLine;
            sql += Quantita.Field + "," + Environment.NewLine;
            sql += Importo.Field + "," + Environment.NewLine;
            sql += Esente.Field + "," + Environment.NewLine;
            sql += DataCompenso.Field + "," + Environment.NewLine;
            sql += AttivitaOraria.Field + "," + Environment.NewLine;
            sql += FlagSpesa.Field + "," + Environment.NewLine;
            sql += AnnoTariffa.Field + "," + Environment.NewLine;
            sql += SettoreTariffario.Field + "," + Environment.NewLine;
            sql += UsaFondoSpese.Field + Environment.NewLine;
            sql += " ) " + Environment.NewLine;

            // Valori
            sql += " VALUES " + Environment.NewLine;
            sql +=" ( " + Environment.NewLine;
            sql += IdFatturaParcella.ValueSql + "," + Environment.NewLine;
            sql += IdCompensoPratica.ValueSql + "," + Environment.NewLine;
            sql += OrdineStampaInFattura.ValueSql + "," + Environment.NewLine;
            sql += CodPratica.ValueSql + "," + Environment.NewLine;
            sql += Descrizione.ValueSql + "," + Environment.NewLine;
            sql += Quantita.ValueSql + "," + Environment.NewLine;
            sql += Importo.ValueSql + "," + Environment.NewLine;
            sql += Esente.ValueSql + "," + Environment.NewLine;
            sql += DataCompenso.ValueSql + "," + Environment.NewLine;
            sql += AttivitaOraria.ValueSql + "," + Environment.NewLine;
            sql += FlagSpesa.ValueSql + "," + Environment.NewLine;
            sql += AnnoTariffa.ValueSql + "," + Environment.NewLine;
            sql += SettoreTariffario.ValueSql + "," + Environment.NewLine;
            sql += UsaFondoSpese.ValueSql + Environment.NewLine;
            sql +=" ) " + Environment.NewLine;

            // Esegue lo statement di inserimento nel db
            using (System.Data.OleDb.OleDbCommand cmd = new System.Data.OleDb.OleDbCommand(sql, Database.Connection))
            {
                cmd.ExecuteNonQuery();
                // Legge l'ultimo valore di autoincremento della connessione (ossia il mio)
                cmd.CommandText="SELECT @@Identity";
                // ExecuteScalar returns an object, and the (int) cast unboxes it. The cast
                // succeeds only when the provider returns an Int32; the int then widens into the
                // long field.
                FattureParcelleCompensiID.Value = (int)cmd.ExecuteScalar();
            }
        }
    }
}
