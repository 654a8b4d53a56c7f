/*
 * Maps the SettingsFatturazione table onto one object whose typed public fields hold one row of
 * the latest query. A Select method builds the SQL text and passes it to FillDataTable, which
 * reloads the private DataSet and copies row 1 into the fields through ValorizzaCampi. Setting Row
 * copies another row in, and EOF tells when Row has passed the last one. Insert and Update write
 * the current field values, and Delete removes rows by key, all through Database.Connection. Each
 * field renders its own SQL value through ValueSql and Libreria.
 */
using System;
using System.Data;
using System.Data.OleDb;

namespace AgendaDatabase
{
    public class SettingsFatturazione
    {
        /// <summary>
        /// Named from the static table name, giving "dsSettingsFatturazione". Static fields are set
        /// before any instance field initializer runs, so declaring _tabellaDB on the next line
        /// does not leave it null here. The DataSet holds only the rows of the latest query, in a
        /// table with the same name.
        /// </summary>
        private DataSet _dataset = new DataSet("ds" + _tabellaDB);
        static string _tabellaDB = "SettingsFatturazione";
        /// <summary>
        /// A 1-based cursor into the loaded rows. It is 0 until the first query, and FillDataTable
        /// sets it to 1.
        /// </summary>
        private int _row = 0;
        public Database Database;
        /// <summary>
        /// The row limit for every Select method. A value above 0 adds TOP n, and 0 or less selects
        /// all rows.
        /// </summary>
        public long Top = 0;
        /// <summary>
        /// The key column, stored in the database as "ID". Insert sends its current value and then
        /// overwrites it with the identity value the database reports.
        /// </summary>
        public DataTypes.FieldLong IdSettingsFatturazione = new DataTypes.FieldLong()
        {
            Field = "ID",
            Value = 0,
        };
        public DataTypes.FieldLong CodUtente = new DataTypes.FieldLong()
        {
            Field = "CodUtente",
            Value = 0,
        };

        public DataTypes.FieldBit SettingsGenerici = new DataTypes.FieldBit()
        {
            Field = "SettingsGenerici",
        };
        public DataTypes.FieldBit Attivo = new DataTypes.FieldBit()
        {
            Field = "Attivo",
        };
        public DataTypes.FieldDateTime DataAttivazione = new DataTypes.FieldDateTime()
        {
            Field = "DataAttivazione",
        };
        public DataTypes.FieldDateTime DataDisattivazione = new DataTypes.FieldDateTime()
        {
            Field = "DataDisattivazione",
        };
        public DataTypes.FieldDouble CassaAvvocati = new DataTypes.FieldDouble()
        {
            Field = "CassaAvvocati",
        };
        public DataTypes.FieldDouble RitenutaAcconto = new DataTypes.FieldDouble()
        {
            Field = "RitenutaAcconto",
        };
        public DataTypes.FieldDouble IVA = new DataTypes.FieldDouble()
        {
            Field = "IVA",
        };
        public DataTypes.FieldBit RegimeAgevolato = new DataTypes.FieldBit()
        {
            Field = "RegimeAgevolato",
        };
        public DataTypes.FieldLong TipoRegimeAgevolato = new DataTypes.FieldLong()
        {
            Field = "TipoRegimeAgevolato",
        };
        public DataTypes.FieldDouble BolloRegimeAgevolato = new DataTypes.FieldDouble()
        {
            Field = "BolloRegimeAgevolato",
        };
        public DataTypes.FieldDouble SogliaApplicazioneBollo = new DataTypes.FieldDouble()
        {
            Field = "SogliaApplicazioneBollo",
        };
        public DataTypes.FieldBit CreatoAutomaticamente = new DataTypes.FieldBit()
        {
            Field = "CreatoAutomaticamente",
        };
        public DataTypes.FieldString AutorizzazioneMarcaDaBollo = new DataTypes.FieldString
        {
            Field = "AutorizzazioneMarcaDaBollo",
            maxLength = 255,
        };
        public DataTypes.FieldString FattElCodRegimeFiscale = new DataTypes.FieldString
        {
            Field = "fattelCodRegimeFiscale",
            maxLength = 4,
        };
        public DataTypes.FieldString FattElArticoloRegFisc = new DataTypes.FieldString
        {
            Field = "fattelArticoloRegFisc",
            maxLength = 100,
        };
        public DataTypes.FieldString FattElCodTipoCassa = new DataTypes.FieldString
        {
            Field = "fattelCodTipoCassa",
            maxLength = 4,
        };
        public DataTypes.FieldLong FattElEnte = new DataTypes.FieldLong
        {
            Field = "fattelEnte",
        };
        public DataTypes.FieldString FattElIndirizzoPecSdi = new DataTypes.FieldString
        {
            Field = "fattelIndirizzoPecSdi",
            maxLength = 255,
        };
        /// <summary>
        /// Builds the SET list for Update by joining, in this order, whatever Libreria.GetSqlUpdate
        /// returns for each field. The same sqlupdate string is passed by ref to every call. If the
        /// result is blank, Update runs nothing.
        /// </summary>
        private string GetStringaUpdate()
        {
            string s = "";
            string sqlupdate = "";

            s = s + Libreria.GetSqlUpdate(CodUtente, ref sqlupdate);
            s = s + Libreria.GetSqlUpdate(IdSettingsFatturazione, ref sqlupdate);
            s = s + Libreria.GetSqlUpdate(SettingsGenerici, ref sqlupdate);
            s = s + Libreria.GetSqlUpdate(Attivo, ref sqlupdate);
            s = s + Libreria.GetSqlUpdate(DataAttivazione, ref sqlupdate);
            s = s + Libreria.GetSqlUpdate(DataDisattivazione, ref sqlupdate);
            s = s + Libreria.GetSqlUpdate(CassaAvvocati, ref sqlupdate);
            s = s + Libreria.GetSqlUpdate(RitenutaAcconto, ref sqlupdate);
            s = s + Libreria.GetSqlUpdate(IVA, ref sqlupdate);
            s = s + Libreria.GetSqlUpdate(RegimeAgevolato, ref sqlupdate);
            s = s + Libreria.GetSqlUpdate(TipoRegimeAgevolato, ref sqlupdate);
            s = s + Libreria.GetSqlUpdate(BolloRegimeAgevolato, ref sqlupdate);
            s = s + Libreria.GetSqlUpdate(SogliaApplicazioneBollo, ref sqlupdate);
            s = s + Libreria.GetSqlUpdate(CreatoAutomaticamente, ref sqlupdate);
            s = s + Libreria.GetSqlUpdate(AutorizzazioneMarcaDaBollo, ref sqlupdate);
            s = s + Libreria.GetSqlUpdate(FattElCodRegimeFiscale, ref sqlupdate);
            s = s + Libreria.GetSqlUpdate(FattElArticoloRegFisc, ref sqlupdate);
            s = s + Libreria.GetSqlUpdate(FattElCodTipoCassa, ref sqlupdate);
            s = s + Libreria.GetSqlUpdate(FattElEnte, ref sqlupdate);
            s = s + Libreria.GetSqlUpdate(FattElIndirizzoPecSdi, ref sqlupdate);
            return s;
        }
        /// <summary>
        /// Database may be left null here. Every query and command reads Database.Connection, so
        /// Database must be set before any of them runs.
        /// </summary>
        public SettingsFatturazione(Database database = null)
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
        /// Moving the cursor reloads all fields from that row. Values below 1 become 1, so Row = 0
        /// reads the first row. Values above RowCount are kept as given, and EOF checks for them.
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
                _row = _row < 1 ? 1 : _row;
                ValorizzaCampi();
            }
        }
        /// <summary>
        /// Looks up the table by name. DataTableCollection returns null for a name it does not
        /// hold, so a Select must have filled the DataSet before RowCount or EOF is read.
        /// </summary>
        public int RowCount
        {
            get
            {
                return _dataset.Tables[_tabellaDB].Rows.Count;
            }
        }

        /// <summary>
        /// Resets every field to its empty value: 0, false, "" or the date fields' own default. It
        /// runs before each row is read and after each fill, so a query with no rows leaves these
        /// defaults in place.
        /// </summary>
        public void ClearFields()
        {
            IdSettingsFatturazione.Clear(0);
            CodUtente.Clear(0);
            IdSettingsFatturazione.Clear(0);
            SettingsGenerici.Clear(false);
            Attivo.Clear(false);
            DataAttivazione.Clear();
            DataDisattivazione.Clear();
            CassaAvvocati.Clear(0);
            RitenutaAcconto.Clear(0);
            IVA.Clear(0);
            RegimeAgevolato.Clear(false);
            TipoRegimeAgevolato.Clear(0);
            BolloRegimeAgevolato.Clear(0);
            SogliaApplicazioneBollo.Clear(0);
            CreatoAutomaticamente.Clear(false);
            AutorizzazioneMarcaDaBollo.Clear("");
            FattElCodRegimeFiscale.Clear("");
            FattElArticoloRegFisc.Clear("");
            FattElCodTipoCassa.Clear("");
            FattElEnte.Clear(0);
            FattElIndirizzoPecSdi.Clear("");
        }
        /// <summary>
        /// True once the cursor passes the last row: with 3 rows loaded, Row = 4 gives true. After
        /// a query that returns nothing, _row is 1 and RowCount is 0, so it is true at once. A loop
        /// can therefore read fields while !EOF() and step with Row = Row + 1.
        /// </summary>
        public bool EOF()
        {
            if (_row > this.RowCount)
            { return true; }
            return false;
        }
        /// <summary>
        /// Copies row _row of the loaded table into the fields, starting from ClearFields so no
        /// value from the previous row remains. Each ReadDataTableValue call gets the current field
        /// and returns the value that is assigned back to it.
        /// </summary>
        private void ValorizzaCampi()
        {
            ClearFields();
            IdSettingsFatturazione = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, IdSettingsFatturazione);
            CodUtente = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, CodUtente);
            IdSettingsFatturazione = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, IdSettingsFatturazione);
            SettingsGenerici = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, SettingsGenerici);
            Attivo = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, Attivo);
            DataAttivazione = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, DataAttivazione);
            DataDisattivazione = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, DataDisattivazione);
            CassaAvvocati = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, CassaAvvocati);
            RitenutaAcconto = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, RitenutaAcconto);
            IVA = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, IVA);
            RegimeAgevolato = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, RegimeAgevolato);
            TipoRegimeAgevolato = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, TipoRegimeAgevolato);
            BolloRegimeAgevolato = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, BolloRegimeAgevolato);
            SogliaApplicazioneBollo = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, SogliaApplicazioneBollo);
            CreatoAutomaticamente = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, CreatoAutomaticamente);
            AutorizzazioneMarcaDaBollo = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, AutorizzazioneMarcaDaBollo);
            FattElCodRegimeFiscale = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, FattElCodRegimeFiscale);
            FattElArticoloRegFisc = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, FattElArticoloRegFisc);
            FattElCodTipoCassa = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, FattElCodTipoCassa);
            FattElEnte = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, FattElEnte);
            FattElIndirizzoPecSdi = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, FattElIndirizzoPecSdi);
        }
        /// <summary>
        /// Runs a SELECT and replaces the previous rows with its result. _row goes back to 1,
        /// DataSet.Clear removes the old rows, and Fill adds the new rows to the table named
        /// _tabellaDB, creating that table on first use. The fields are then cleared and, only if
        /// at least one row came back, filled from row 1. Fill opens and closes a closed connection
        /// by itself, but the commands in Update, Delete and Insert need it already open.
        /// </summary>
        private void FillDataTable(string sql)
        {
            OleDbDataAdapter da = new OleDbDataAdapter(sql, Database.Connection);
            _row = 1;
            _dataset.Clear();
            da.Fill(_dataset, _tabellaDB);
            ClearFields();
            if (_dataset.Tables[_tabellaDB].Rows.Count > 0)
            {
                ValorizzaCampi();
            }
        }
        /// <summary>
        /// Builds SELECT [TOP n] fields FROM table [WHERE where] [ORDER BY orderby]. A blank fields
        /// value becomes *, and a blank where or orderby adds nothing. All three arguments must be
        /// non-null because each is trimmed. With Top = 1, SelectWhere("", "CodUtente = 5", "ID")
        /// runs SELECT TOP 1 * FROM SettingsFatturazione WHERE CodUtente = 5 ORDER BY ID.
        /// </summary>
        public void SelectWhere(string fields, string where, string orderby)
        {
            if (fields.Trim().Length == 0)
            { fields = "*"; }
            if (where.Trim().Length > 0)
            { where = " WHERE " + where; }
            if (orderby.Trim().Length > 0)
            { orderby = " ORDER BY " + orderby; }
            string sql = "SELECT ";
            if (Top > 0)
            {
                sql = sql + "TOP " + Top.ToString() + " ";
            }
            sql = sql + fields;
            sql = sql + " FROM " + _tabellaDB;
            sql = sql + where;
            sql = sql + orderby;
            FillDataTable(sql);
        }
        /// <summary>
        /// Works like SelectWhere with no filter or ordering, loading all rows or the first Top
        /// rows.
        /// </summary>
        public void Select(string fields)
        {
            if (fields.Trim().Length == 0)
            { fields = "*"; }
            string sql = "SELECT ";
            if (Top > 0)
            {
                sql = sql + "TOP " + Top.ToString() + " ";
            }
            sql = sql + fields;
            sql = sql + " FROM " + _tabellaDB;
            FillDataTable(sql);
        }
        /// <summary>
        /// Selects by key. Select("", 7) runs SELECT * FROM SettingsFatturazione WHERE ( ID = 7 ).
        /// </summary>
        public void Select(string fields, long idSettingsFatturazione)
        {
            if (fields.Trim().Length == 0)
            { fields = "*"; }
            string sql = "SELECT ";
            if (Top > 0)
            {
                sql = sql + "TOP " + Top.ToString() + " ";
            }
            sql = sql + fields;
            sql = sql + " FROM " + _tabellaDB;
            sql = sql + " WHERE ";
            sql = sql + " ( ";
            sql = sql + IdSettingsFatturazione.Field + " = " + idSettingsFatturazione;
            sql = sql + " ) ";
            FillDataTable(sql);
        }
        /// <summary>
        /// Writes the current field values to the rows whose ID equals the argument, using the SET
        /// list from GetStringaUpdate. If that list is blank after Trim, no command runs.
        /// </summary>
        public void Update(long idfattura)
        {
            string s = GetStringaUpdate();
            if (s.Trim().Length == 0)
            { return; }
            string sql = " UPDATE " + _tabellaDB + System.Environment.NewLine;
            sql = sql + " SET " + s + System.Environment.NewLine;
            sql = sql + " WHERE " + System.Environment.NewLine;
            sql = sql + "(";
            sql = sql + IdSettingsFatturazione.Field + " = " + idfattura;
            sql = sql + ")";

            using (OleDbCommand cmd = new OleDbCommand(sql, this.Database.Connection))
            {
                cmd.ExecuteNonQuery();
            }
        }
        /// <summary>
        /// Deletes the rows whose ID equals the argument, for example DELETE FROM
        /// SettingsFatturazione WHERE ID = 7. ExecuteNonQuery does not treat zero affected rows as
        /// an error.
        /// </summary>
        public void Delete(long idfattura)
        {
            string sql = " DELETE FROM " + _tabellaDB + System.Environment.NewLine;
            sql = sql + " WHERE " + System.Environment.NewLine;
            sql = sql + IdSettingsFatturazione.Field + " = " + idfattura;

            using (OleDbCommand cmd = new OleDbCommand(sql, this.Database.Connection))
            {
                cmd.ExecuteNonQuery();
            }
        }
        /// <summary>
        /// Inserts one row from the current field values. The column list and the VALUES list name
        /// the same 20 fields in the same order, and only the last entry of each list has no
        /// trailing comma. A field that is added or moved must change both lists the same way.
        /// </summary>
        public void Insert()
        {
            string sql = "INSERT INTO " + _tabellaDB + System.Environment.NewLine;
            sql = sql + " ( " + System.Environment.NewLine;
            sql = sql + IdSettingsFatturazione.Field + "," + System.Environment.NewLine;
            sql = sql + CodUtente.Field + "," + System.Environment.NewLine;
            sql = sql + SettingsGenerici.Field + "," + System.Environment.NewLine;
            sql = sql + Attivo.Field + "," + System.Environment.NewLine;
            sql = sql + DataAttivazione.Field + "," + System.Environment.NewLine;
            sql = sql + DataDisattivazione.Field + "," + System.Environment.NewLine;
            sql = sql + CassaAvvocati.Field + "," + System.Environment.NewLine;
            sql = sql + RitenutaAcconto.Field + "," + System.Environment.NewLine;
            sql = sql + IVA.Field + "," + System.Environment.NewLine;
            sql = sql + RegimeAgevolato.Field + "," + System.Environment.NewLine;
            sql = sql + TipoRegimeAgevolato.Field + "," + System.Environment.NewLine;
            sql = sql + BolloRegimeAgevolato.Field + "," + System.Environment.NewLine;
            sql = sql + SogliaApplicazioneBollo.Field + "," + System.Environment.NewLine;
            sql = sql + CreatoAutomaticamente.Field + "," + System.Environment.NewLine;
            sql = sql + AutorizzazioneMarcaDaBollo.Field + "," + System.Environment.NewLine;
            sql = sql + FattElCodRegimeFiscale.Field + "," + System.Environment.NewLine;
            sql = sql + FattElArticoloRegFisc.Field + "," + System.Environment.NewLine;
            sql = sql + FattElCodTipoCassa.Field + "," + System.Environment.NewLine;
            sql = sql + FattElEnte.Field + "," + System.Environment.NewLine;
            sql = sql + FattElIndirizzoPecSdi.Field + System.Environment.NewLine;
            sql = sql + " ) " + System.Environment.NewLine;
            sql = sql + " VALUES " + System.Environment.NewLine;
            sql = sql + " ( " + System.Environment.NewLine;
            sql = sql + IdSettingsFatturazione.ValueSql + "," + System.Environment.NewLine;
            sql = sql + CodUtente.ValueSql + "," + System.Environment.NewLine;
            sql = sql + SettingsGenerici.ValueSql + "," + System.Environment.NewLine;
            sql = sql + Attivo.ValueSql + "," + System.Environment.NewLine;
            sql = sql + DataAttivazione.ValueSql + "," + System.Environment.NewLine;
            sql = sql + DataDisattivazione.ValueSql + "," + System.Environment.NewLine;
            sql = sql + CassaAvvocati.ValueSql + "," + System.Environment.NewLine;
            sql = sql + RitenutaAcconto.ValueSql + "," + System.Environment.NewLine;
            sql = sql + IVA.ValueSql + "," + System.Environment.NewLine;
            sql = sql + RegimeAgevolato.ValueSql + "," + System.Environment.NewLine;
            sql = sql + TipoRegimeAgevolato.ValueSql + "," + System.Environment.NewLine;
            sql = sql + BolloRegimeAgevolato.ValueSql + "," + System.Environment.NewLine;
            sql = sql + SogliaApplicazioneBollo.ValueSql + "," + System.Environment.NewLine;
            sql = sql + CreatoAutomaticamente.ValueSql + "," + System.Environment.NewLine;
            sql = sql + AutorizzazioneMarcaDaBollo.ValueSql + "," + System.Environment.NewLine;
            sql = sql + FattElCodRegimeFiscale.ValueSql + "," + System.Environment.NewLine;
            sql = sql + FattElArticoloRegFisc.ValueSql + "," + System.Environment.NewLine;
            sql = sql + FattElCodTipoCassa.ValueSql + "," + System.Environment.NewLine;
            sql = sql + FattElEnte.ValueSql + "," + System.Environment.NewLine;
            sql = sql + FattElIndirizzoPecSdi.ValueSql + System.Environment.NewLine;
            sql = sql + " ) " + System.Environment.NewLine;
            
            using (OleDbCommand cmd = new OleDbCommand(sql, this.Database.Connection))
            {
                cmd.ExecuteNonQuery();
                // Reuses the same command, and so the same connection, to read @@Identity, the
                // last identity value generated on that connection. The result is stored in the
                // key field so the object points at the new row.
                cmd.CommandText = "SELECT @@Identity";
                IdSettingsFatturazione.Value = (int)cmd.ExecuteScalar(); // LastId
            }
        }
    }
}
