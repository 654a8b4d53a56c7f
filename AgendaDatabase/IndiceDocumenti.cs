/*
 * Maps rows of the IndiceDocumenti table to a record object with one typed field holder per
 * column, and issues SELECT, INSERT, UPDATE and DELETE statements built as SQL text over the
 * shared Database connection. A Select call fills a private DataSet and loads row 1 into the
 * holders; setting Row loads another row, and EOF reports when Row has moved past the last one,
 * giving a loop of Select, read, Row++ until EOF. Update writes only holders marked Changed, while
 * Insert writes every column except the key and then reads the new key back. Database must be set
 * and opened before any query.
 */
using System;
using System.Data;
using System.Data.OleDb;

namespace AgendaDatabase
{
    public class IndiceDocumenti
    {
        /// <summary>
        /// Stored in the TipoLink column as a long and exposed only through the TipoLink property.
        /// </summary>
        public enum TipiLinks : long
        {
            Collegamento = 0,
            Copia = 1
        }

        #region private
        /// <summary>
        /// Used both as the table name in SQL and as the name of the DataTable inside _dataset.
        /// </summary>
        private static string _tabellaDB = "IndiceDocumenti";
        /// <summary>
        /// One-based position of the row currently loaded into the field holders.
        /// </summary>
        private int _row = 0;
        /// <summary>
        /// Private holder behind TipoLink; it still takes part in ClearFields, reads, Update and
        /// Insert like the public holders.
        /// </summary>
        private DataTypes.FieldLong _tipoLink = new DataTypes.FieldLong() { Field = "TipoLink" };
        private DataSet _dataset = new DataSet("ds" + _tabellaDB);
        #endregion

        #region fields
        public Database Database = null;
        /// <summary>
        /// Row limit for the Select methods; 0 or less omits the TOP clause.
        /// </summary>
        public long Top = 0;

        /// <summary>
        /// Key column; Update and Delete use it only in the WHERE clause, and Insert fills it from
        /// the generated identity.
        /// </summary>
        public DataTypes.FieldLong IDDocumento { get; set; } = new DataTypes.FieldLong() { Field = "ID_Documento" };
        public DataTypes.FieldLong CodPratica { get; set; } = new DataTypes.FieldLong() { Field = "CodPratica" };
        public DataTypes.FieldString Descrizione { get; set; } = new DataTypes.FieldString() { Field = "Descrizione", maxLength = 255 };
        public DataTypes.FieldDateTime Data { get; set; } = new DataTypes.FieldDateTime() { Field = "Data" };
        public DataTypes.FieldLong CodUtente { get; set; } = new DataTypes.FieldLong() { Field = "CodUtente" };
        public DataTypes.FieldString File { get; set; } = new DataTypes.FieldString() { Field = "File", maxLength = 255 };
        public DataTypes.FieldString EstensioneFile { get; set; } = new DataTypes.FieldString() { Field = "EstensioneFile", maxLength = 10 };
        public DataTypes.FieldString FlagPolisweb { get; set; } = new DataTypes.FieldString() { Field = "FlagPolisweb", maxLength = 100 };
        public DataTypes.FieldString IdDocumentoPolisweb { get; set; } = new DataTypes.FieldString() { Field = "IdDocumentoPolisweb", maxLength = 50 };
        public DataTypes.FieldString IdDAllegatoPolisweb { get; set; } = new DataTypes.FieldString() { Field = "IdDAllegatoPolisweb", maxLength = 50 };
        public DataTypes.FieldDateTime DataImportPW { get; set; } = new DataTypes.FieldDateTime() { Field = "DataImportPW" };
        public DataTypes.FieldDateTime OraImportPW { get; set; } = new DataTypes.FieldDateTime() { Field = "OraImportPW" };
        public DataTypes.FieldString AutorePW { get; set; } = new DataTypes.FieldString() { Field = "AutorePW", maxLength = 255 };
        public DataTypes.FieldBit OriginalePW { get; set; } = new DataTypes.FieldBit() { Field = "OriginalePW" };
        public DataTypes.FieldString NomeFileOriginalePW { get; set; } = new DataTypes.FieldString() { Field = "NomeFileOriginalePW", maxLength = 255 };
        public DataTypes.FieldString VeroNomeFileOriginalePW { get; set; } = new DataTypes.FieldString() { Field = "VeroNomeFileOriginalePW", maxLength = 255 };
        public DataTypes.FieldLong PraticaDiProvenienza { get; set; } = new DataTypes.FieldLong() { Field = "PraticaDiProvenienza" };
        public DataTypes.FieldLong SezioneDocumenti { get; set; } = new DataTypes.FieldLong() { Field = "SezioneDocumenti" };
        #endregion

        #region proprieta
        public IndiceDocumenti(Database database = null) { Database = database; }
        public string Tabella { get { return _tabellaDB; } }
        /// <summary>
        /// Casts between the enum and the stored long, so a stored 1 reads back as Copia.
        /// </summary>
        public TipiLinks TipoLink { get { return (TipiLinks)_tipoLink.Value; } set { _tipoLink.Value = (long)value; } }
        /// <summary>
        /// Values below 1 are raised to 1 before the row is loaded; a value past RowCount loads no
        /// data and leaves every holder cleared, which EOF then reports. A Select must have filled
        /// the table first.
        /// </summary>
        public int Row { get { return _row; } set { _row = value; _row = _row < 1 ? 1 : _row; ValorizzaCampi(); } }
        /// <summary>
        /// The DataTable exists only after a Select has filled it.
        /// </summary>
        public int RowCount { get { return _dataset.Tables[_tabellaDB].Rows.Count; } }
        #endregion

        #region metodi
        /// <summary>
        /// Resets every holder to its default and clears Changed, so a following Update writes
        /// nothing until fields are set again.
        /// </summary>
        public void ClearFields()
        {
            IDDocumento.Clear();
            CodPratica.Clear();
            Descrizione.Clear();
            Data.Clear();
            CodUtente.Clear();
            File.Clear();
            EstensioneFile.Clear();
            _tipoLink.Clear();
            FlagPolisweb.Clear();
            IdDocumentoPolisweb.Clear();
            IdDAllegatoPolisweb.Clear();
            DataImportPW.Clear();
            OraImportPW.Clear();
            AutorePW.Clear();
            OriginalePW.Clear();
            NomeFileOriginalePW.Clear();
            VeroNomeFileOriginalePW.Clear();
            PraticaDiProvenienza.Clear();
            SezioneDocumenti.Clear();
        }

        /// <summary>
        /// With 3 rows, Row 3 still gives false and Row 4 gives true; with no rows, the Row of 1
        /// set by a Select already gives true.
        /// </summary>
        public bool EOF()
        {
            if (_row > RowCount)
                return true;
            return false;
        }

        /// <summary>
        /// Each reader copies the column value into the holder and resets Changed; a column absent
        /// from the SELECT list keeps the default set by ClearFields.
        /// </summary>
        private void ValorizzaCampi()
        {
            ClearFields();

            // The readers return the same holder instance they receive, so each assignment keeps
            // the object the caller already references.
            IDDocumento = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, IDDocumento);
            CodPratica = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, CodPratica);
            Descrizione = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, Descrizione);
            Data = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, Data);
            CodUtente = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, CodUtente);
            File = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, File);
            EstensioneFile = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, EstensioneFile);
            _tipoLink = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, _tipoLink);
            FlagPolisweb = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, FlagPolisweb);
            IdDocumentoPolisweb = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, IdDocumentoPolisweb);
            IdDAllegatoPolisweb = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, IdDAllegatoPolisweb);
            DataImportPW = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, DataImportPW);
            OraImportPW = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, OraImportPW);
            AutorePW = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, AutorePW);
            OriginalePW = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, OriginalePW);
            NomeFileOriginalePW = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, NomeFileOriginalePW);
            VeroNomeFileOriginalePW = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, VeroNomeFileOriginalePW);
            PraticaDiProvenienza = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, PraticaDiProvenienza);
            SezioneDocumenti = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, SezioneDocumenti);
        }

        private void FillDataTable(string sql)
        {
            // Database.Connection must already be open; the adapter runs the query on it.
            OleDbDataAdapter sqladapter = new OleDbDataAdapter(sql, Database.Connection);
            _row = 1;
            // Clearing removes the rows of the previous query so Fill does not append to them.
            _dataset.Clear();
            sqladapter.Fill(_dataset, _tabellaDB);
            // Clearing first leaves every holder at its default when the query returns no rows.
            ClearFields();
            if(_dataset.Tables[_tabellaDB].Rows.Count > 0)
                ValorizzaCampi();
        }

        public void SelectWhere(string fields, string where, string orderby)
        {
            // An empty field list selects all columns.
            if (fields.Trim().Length == 0)
                fields = "*";
            // Where and order strings are passed without their keywords: where "CodPratica = 3"
            // and orderby "Data" with Top 5 give SELECT TOP 5 * FROM IndiceDocumenti WHERE
            // CodPratica = 3 ORDER BY Data, spread over several lines.
            if (where.Trim().Length > 0)
                where = " WHERE " + where;
            if (orderby.Trim().Length > 0)
                orderby = " ORDER BY " + orderby;
            string sql = "SELECT ";
            if (Top > 0)
                sql += "TOP " + Top.ToString() + Environment.NewLine;
            sql += fields + Environment.NewLine;
            sql += " FROM " + _tabellaDB + Environment.NewLine;
            sql += where + Environment.NewLine;
            sql += orderby + Environment.NewLine;
            FillDataTable(sql);
        }

        public void Select(string fields)
        {
            if (fields.Trim().Length == 0)
                fields = "*";
            string sql = "SELECT ";
            if (Top > 0)
                sql += "TOP " + Top.ToString() + Environment.NewLine;
            sql += fields + Environment.NewLine;
            sql += " FROM " + _tabellaDB + Environment.NewLine;
            FillDataTable(sql.ToString());
        }

        /// <summary>
        /// Builds SELECT ... FROM IndiceDocumenti WHERE ( ID_Documento = id ), so only rows with
        /// that key are loaded.
        /// </summary>
        public void Select(string fields, long iddocumento)
        {
            if (fields.Trim().Length == 0)
                fields = "*";
            string sql = "SELECT ";
            if (Top > 0)
                sql += "TOP " + Top.ToString() + Environment.NewLine;
            sql += fields;
            sql += " FROM " + _tabellaDB;
            sql += " WHERE ";
            sql += " ( ";
            sql += IDDocumento.Field + " = " + iddocumento;
            sql += " ) ";
            FillDataTable(sql.ToString());
        }

        /// <summary>
        /// Each GetSqlUpdate call adds "Column = value" only for a holder marked Changed, and the
        /// shared virgola puts a comma before every entry after the first, e.g. only Descrizione
        /// and Data changed gives Descrizione = '...',Data = #...#.
        /// </summary>
        private string GetStringaUpdate()
        {
            string sql = "";
            string virgola = "";
            string ret = "";

            sql = Libreria.GetSqlUpdate(CodPratica, ref virgola);
            sql += Libreria.GetSqlUpdate(Descrizione, ref virgola);
            sql += Libreria.GetSqlUpdate(Data, ref virgola);
            sql += Libreria.GetSqlUpdate(CodUtente, ref virgola);
            sql += Libreria.GetSqlUpdate(File, ref virgola);
            sql += Libreria.GetSqlUpdate(EstensioneFile, ref virgola);
            sql += Libreria.GetSqlUpdate(_tipoLink, ref virgola);
            sql += Libreria.GetSqlUpdate(FlagPolisweb, ref virgola);
            sql += Libreria.GetSqlUpdate(IdDocumentoPolisweb, ref virgola);
            sql += Libreria.GetSqlUpdate(IdDAllegatoPolisweb, ref virgola);
            sql += Libreria.GetSqlUpdate(DataImportPW, ref virgola);
            sql += Libreria.GetSqlUpdate(OraImportPW, ref virgola);
            sql += Libreria.GetSqlUpdate(AutorePW, ref virgola);
            sql += Libreria.GetSqlUpdate(OriginalePW, ref virgola);
            sql += Libreria.GetSqlUpdate(NomeFileOriginalePW, ref virgola);
            sql += Libreria.GetSqlUpdate(VeroNomeFileOriginalePW, ref virgola);
            sql += Libreria.GetSqlUpdate(PraticaDiProvenienza, ref virgola);
            sql += Libreria.GetSqlUpdate(SezioneDocumenti, ref virgola);
            ret = sql.ToString();

            return ret;
        }

        public void Update(long iddocumento)
        {
            string val = "";
            string sql = "";
            val = GetStringaUpdate();
            // With no changed holders there is nothing to set, so no statement is executed.
            if (val.Trim().Length == 0)
                return;
            sql = " UPDATE " + _tabellaDB + Environment.NewLine;
            sql += " SET " + val + Environment.NewLine;
            sql += " WHERE " + Environment.NewLine;
            sql += "(" ;
            // The key comes from the argument, not from IDDocumento.Value, so the changed values
            // go to whichever row the argument names.
            sql += IDDocumento.Field + " = " + iddocumento;
            sql += ")";
            using (OleDbCommand cmd = new OleDbCommand(sql, Database.Connection))
            {
                cmd.ExecuteNonQuery();
            }
        }

        public void Delete(long iddocumento)
        {
            string sql = "";
            sql = " DELETE FROM " + _tabellaDB + Environment.NewLine;
            sql += " WHERE " + Environment.NewLine;
            // Removes every row whose ID_Documento equals the argument; the loaded holders and
            // dataset are not touched.
            sql += IDDocumento.Field + " = " + iddocumento;
            using (OleDbCommand cmd = new OleDbCommand(sql, Database.Connection))
            {
                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Every column but the key is written whatever its Changed flag, so unset holders store
        /// their defaults: 0, an empty string, false, or null for the 1900-01-01 date.
        /// </summary>
        public void Insert()
        {
            string sql = "";
            
            sql += "INSERT INTO " + _tabellaDB + Environment.NewLine;
            sql += " ( " + Environment.NewLine;
            sql += CodPratica.Field + "," + Environment.NewLine;
            sql += Descrizione.Field + "," + Environment.NewLine;
            sql += Data.Field + "," + Environment.NewLine;
            sql += CodUtente.Field + "," + Environment.NewLine;
            sql += File.Field + "," + Environment.NewLine;
            sql += EstensioneFile.Field + "," + Environment.NewLine;
            sql += _tipoLink.Field + "," + Environment.NewLine;
            sql += FlagPolisweb.Field + "," + Environment.NewLine;
            sql += IdDocumentoPolisweb.Field + "," + Environment.NewLine;
            sql += IdDAllegatoPolisweb.Field + "," + Environment.NewLine;
            sql += DataImportPW.Field + "," + Environment.NewLine;
            sql += OraImportPW.Field + "," + Environment.NewLine;
            sql += AutorePW.Field + "," + Environment.NewLine;
            sql += OriginalePW.Field + "," + Environment.NewLine;
            sql += NomeFileOriginalePW.Field + "," + Environment.NewLine;
            sql += VeroNomeFileOriginalePW.Field + "," + Environment.NewLine;
            sql += PraticaDiProvenienza.Field + "," + Environment.NewLine;
            // The last column and the last value carry no trailing comma; the column list and the
            // value list must stay in the same order.
            sql += SezioneDocumenti.Field + "" + Environment.NewLine;
            sql += " ) " + Environment.NewLine;

            sql += " VALUES " + Environment.NewLine;
            sql += " ( " + Environment.NewLine;
            sql += CodPratica.ValueSql + "," + Environment.NewLine;
            sql += Descrizione.ValueSql + "," + Environment.NewLine;
            sql += Data.ValueSql + "," + Environment.NewLine;
            sql += CodUtente.ValueSql + "," + Environment.NewLine;
            sql += File.ValueSql + "," + Environment.NewLine;
            sql += EstensioneFile.ValueSql + "," + Environment.NewLine;
            sql += _tipoLink.ValueSql + "," + Environment.NewLine;
            sql += FlagPolisweb.ValueSql + "," + Environment.NewLine;
            sql += IdDocumentoPolisweb.ValueSql + "," + Environment.NewLine;
            sql += IdDAllegatoPolisweb.ValueSql + "," + Environment.NewLine;
            sql += DataImportPW.ValueSql + "," + Environment.NewLine;
            sql += OraImportPW.ValueSql + "," + Environment.NewLine;
            sql += AutorePW.ValueSql + "," + Environment.NewLine;
            sql += OriginalePW.ValueSql + "," + Environment.NewLine;
            sql += NomeFileOriginalePW.ValueSql + "," + Environment.NewLine;
            sql += VeroNomeFileOriginalePW.ValueSql + "," + Environment.NewLine;
            sql += PraticaDiProvenienza.ValueSql + "," + Environment.NewLine;
            sql += SezioneDocumenti.ValueSql + Environment.NewLine;
            sql += " ) " + Environment.NewLine;

            using (OleDbCommand cmd = new OleDbCommand(sql, Database.Connection))
            {
                cmd.ExecuteNonQuery();
                // @@Identity is read on the same connection right after the insert, which gives
                // the key generated by it; the Value assignment marks IDDocumento as Changed.
                cmd.CommandText = "SELECT @@Identity";
                IDDocumento.Value = Convert.ToInt64(cmd.ExecuteScalar());
            }
        }
        #endregion
    }
}
