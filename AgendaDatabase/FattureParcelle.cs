/*
 * Maps the FattureParcelle table onto one object whose public field descriptors each pair a column
 * name with the value of the current row. A Select method builds SELECT text, and FillDataTable
 * loads the results into a private DataSet and copies row 1 into the fields. Callers pick another
 * row by setting Row, which reloads every field, and EOF reports when the position has passed the
 * last row. Update and Insert go the other way, turning field values into UPDATE or INSERT text,
 * while Delete removes a row by ID. Every statement runs on the connection of the Database given
 * to the constructor or assigned later.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Windows.Forms;

namespace AgendaDatabase
{
    public partial class FattureParcelle
    {
        /// <summary>
        /// Holds the results of the last Select in a table named after _tabellaDB; each Select
        /// clears it first, so only one result set is kept at a time.
        /// </summary>
        private DataSet _dataset = new DataSet("ds" + _tabellaDB);

        /// <summary>
        /// Used both in the SQL text and as the DataTable name inside _dataset, so the two always
        /// match; being static, it is set before the instance initializer of _dataset reads it.
        /// </summary>
        private static string _tabellaDB = "FattureParcelle";

        /// <summary>
        /// Each descriptor pairs a column name (Field) with a value. The Field strings, not the
        /// member names, go into SQL, so renaming a member leaves queries unchanged while editing a
        /// Field string changes the column used. ID is the key used by Select with an id, Update
        /// and Delete, and it receives the new identity after Insert.
        /// </summary>
        public DataTypes.FieldLong IdFattureParcelle = new DataTypes.FieldLong { Field = "ID", Value = 0 };
        public DataTypes.FieldLong CodPratica = new DataTypes.FieldLong { Field = "CodPratica", Value = 0 };
        public DataTypes.FieldString Testo = new DataTypes.FieldString { Field = "Testo", maxLength = 0 };
        public DataTypes.FieldString Numero = new DataTypes.FieldString { Field = "Numero", maxLength = 50 };
        public DataTypes.FieldDateTime Data = new DataTypes.FieldDateTime { Field = "Data" };
        public DataTypes.FieldLong IdSettingsFatturazione = new DataTypes.FieldLong { Field = "IdSettingsFatturazione" };
        public DataTypes.FieldDateTime DataCreazione = new DataTypes.FieldDateTime { Field = "DataCreazione" };
        public DataTypes.FieldDateTime DataUltimaModifica = new DataTypes.FieldDateTime { Field = "DataUltimaModifica" };
        public DataTypes.FieldLong Tipologia = new DataTypes.FieldLong { Field = "Tipologia", Value = 0 };
        public DataTypes.FieldBit OpzioniMostraAcconti = new DataTypes.FieldBit { Field = "OpzioniMostraAcconti" };
        public DataTypes.FieldBit OpzioniMostraTestata = new DataTypes.FieldBit { Field = "OpzioniMostraTestata" };
        public DataTypes.FieldBit OpzioniUsaIndirizzoStudio = new DataTypes.FieldBit { Field = "OpzioniUsaIndirizzoStudio" };
        public DataTypes.FieldBit OpzioniMostraDettagli = new DataTypes.FieldBit { Field = "OpzioniMostraDettagli" };
        public DataTypes.FieldLong CodIntestatario = new DataTypes.FieldLong { Field = "CodIntestatario" };
        public DataTypes.FieldLong CodDestinatario = new DataTypes.FieldLong { Field = "CodDestinatario" };
        public DataTypes.FieldBit Archiviata = new DataTypes.FieldBit { Field = "Archiviata" };
        public DataTypes.FieldLong IdAcconto = new DataTypes.FieldLong { Field = "IdAcconto" };
        public DataTypes.FieldLong IdFatturaCorrispondente = new DataTypes.FieldLong { Field = "IdFatturaCorrispondente" };
        public DataTypes.FieldLong IdProformaOriginaria = new DataTypes.FieldLong { Field = "IdProformaOriginaria" };
        public DataTypes.FieldDouble TotaleImporto = new DataTypes.FieldDouble { Field = "TotaleImporto" };
        public DataTypes.FieldDouble ImportoCassaAvvocati = new DataTypes.FieldDouble { Field = "ImportoCassaAvvocati" };
        public DataTypes.FieldDouble ImportoIVA = new DataTypes.FieldDouble { Field = "ImportoIVA" };
        public DataTypes.FieldDouble ImportoImponibile = new DataTypes.FieldDouble { Field = "ImportoImponibile" };
        public DataTypes.FieldDouble ImportoSpeseEsenti = new DataTypes.FieldDouble { Field = "ImportoSpeseEsenti" };
        public DataTypes.FieldDouble ImportoRitenutaAcconto = new DataTypes.FieldDouble { Field = "ImportoRitenutaAcconto" };
        public DataTypes.FieldBit MarcaDaBollo_Pagata = new DataTypes.FieldBit { Field = "MarcaDaBollo_Pagata" };
        public DataTypes.FieldLong MarcaDaBollo_Tipologia = new DataTypes.FieldLong { Field = "MarcaDaBollo_Tipologia" };
        public DataTypes.FieldString MarcaDaBollo_ID = new DataTypes.FieldString { Field = "MarcaDaBollo_ID", maxLength = 255 };
        public DataTypes.FieldDouble SpeseGenerali = new DataTypes.FieldDouble { Field = "SpeseGenerali" };
        public DataTypes.FieldString FattElRifAmministrazione = new DataTypes.FieldString { Field = "fattelRifAmministrazione", maxLength = 11 };
        public DataTypes.FieldString FattElCausale = new DataTypes.FieldString { Field = "fattelCausale", maxLength = 200 };
        public DataTypes.FieldString FattElCondizioniPagamento = new DataTypes.FieldString { Field = "fattelCondizioniPagamento", maxLength = 4 };
        public DataTypes.FieldString FattElModalitaPagamento = new DataTypes.FieldString { Field = "fattelModalitaPagamento", maxLength = 4 };
        public DataTypes.FieldDateTime FattElDataRiferimentoTerminiPagamento = new DataTypes.FieldDateTime { Field = "fattelDataRiferimentoTerminiPagamento" };
        public DataTypes.FieldLong FattElGiorniTerminePagamento = new DataTypes.FieldLong { Field = "fattelGiorniTerminePagamento" };
        public DataTypes.FieldDateTime FattElDataScadenzaPagamento = new DataTypes.FieldDateTime { Field = "fattelDataScadenzaPagamento" };
        public DataTypes.FieldString FattElIstitutoFinanziario = new DataTypes.FieldString { Field = "fattelIstitutoFinanziario", maxLength = 200 };
        public DataTypes.FieldString FattElIBAN = new DataTypes.FieldString { Field = "fattelIBAN", maxLength = 50 };
        public DataTypes.FieldLong Stato = new DataTypes.FieldLong { Field = "Stato" };
        public DataTypes.FieldLong FattElEsigibilitaIVA = new DataTypes.FieldLong { Field = "fattelEsigibilitaIVA" };
        public DataTypes.FieldString FattElNomeFileSdi = new DataTypes.FieldString { Field = "fattElNomeFileSdi", maxLength = 50 };
        public DataTypes.FieldString FattElIdentificativoSdi = new DataTypes.FieldString { Field = "fattElIdentificativoSdi", maxLength = 12 };
        public DataTypes.FieldString FattElXmlSdi = new DataTypes.FieldString { Field = "FattElXmlSdi", maxLength = 0 };


        /// <summary>
        /// Database may be null here and assigned later through the public field, but it must be
        /// set before any Select, Update, Delete or Insert, since each reads Database.Connection.
        /// </summary>
        public FattureParcelle(Database database = null)
        {
            Database = database;
        }

        public string Tabella
        {
            get { return _tabellaDB; }
        }

        /// <summary>
        /// The 1-based position of the current row within the loaded results; FillDataTable resets
        /// it to 1.
        /// </summary>
        private int _row;
        // La chiamata di questa routine ValorizzaCampi
        // posiziona in automatico i campi nella riga indicata
        public int Row
        {
            get { return _row; }
            set
            {
                _row = value;
                // Values below 1 are raised to 1, so Row = 0 or Row = -3 both load the first row.
                _row = (_row < 1) ? 1 : _row;
                // Setting Row always reloads every field from the DataTable, so changes made to
                // the fields and not yet written with Update or Insert are lost.
                ValorizzaCampi();
            }
        }

        public int RowCount
        {
            get
            {
                // Counts the rows of the last Select; the table exists in _dataset only after a
                // Select has filled it, so a Select must come before this, EOF or Row.
                return _dataset.Tables[_tabellaDB].Rows.Count;
            }
        }

        // specificare il numero di righe da considerare
        public long Top = 0;

        // Implementazione DB
        public Database Database;


        /// <summary>
        /// Resets every field: numbers to 0, strings to empty text, bits to false and dates through
        /// their parameterless Clear. IdFattureParcelle is reset too, so afterwards the object no
        /// longer holds the ID of any stored row.
        /// </summary>
        public void ClearFields()
        {
            IdFattureParcelle.Clear(0);
            CodPratica.Clear(0);
            Testo.Clear("");
            Numero.Clear("");
            Data.Clear();
            IdSettingsFatturazione.Clear(0);
            DataCreazione.Clear();
            DataUltimaModifica.Clear();
            Tipologia.Clear(0);
            OpzioniMostraAcconti.Clear(false);
            OpzioniMostraTestata.Clear(false);
            OpzioniUsaIndirizzoStudio.Clear(false);
            OpzioniMostraDettagli.Clear(false);
            CodIntestatario.Clear(0);
            CodDestinatario.Clear(0);
            Archiviata.Clear(false);
            IdAcconto.Clear(0);
            IdFatturaCorrispondente.Clear(0);
            IdProformaOriginaria.Clear(0);
            TotaleImporto.Clear(0);
            ImportoCassaAvvocati.Clear(0);
            ImportoIVA.Clear(0);
            ImportoImponibile.Clear(0);
            ImportoSpeseEsenti.Clear(0);
            ImportoRitenutaAcconto.Clear(0);
            MarcaDaBollo_Pagata.Clear(false);
            MarcaDaBollo_Tipologia.Clear(0);
            MarcaDaBollo_ID.Clear("");
            SpeseGenerali.Clear(0);
            FattElRifAmministrazione.Clear("");
            FattElCausale.Clear("");
            FattElCondizioniPagamento.Clear("");
            FattElModalitaPagamento.Clear("");
            FattElDataRiferimentoTerminiPagamento.Clear();
            FattElGiorniTerminePagamento.Clear(0);
            FattElDataScadenzaPagamento.Clear();
            FattElIstitutoFinanziario.Clear("");
            FattElIBAN.Clear("");
            Stato.Clear(0);
            FattElEsigibilitaIVA.Clear(0);
            FattElNomeFileSdi.Clear("");
            FattElIdentificativoSdi.Clear("");
            FattElXmlSdi.Clear("");
        }

        /// <summary>
        /// Compares _row with RowCount only. With an empty result RowCount is 0 and _row is 1, so
        /// EOF is true straight after the Select; with 3 rows it turns true once _row reaches 4.
        /// </summary>
        public bool EOF()
        {
            if (_row > RowCount)
                return true;

            return false;
        }

        /// <summary>
        /// Copies the values at _row into every field. Fields are cleared first so each starts from
        /// a known default, then each descriptor is passed with the table and the 1-based _row to
        /// Libreria.ReadDataTableValue and replaced by what it returns.
        /// </summary>
        private void ValorizzaCampi()
        {
            ClearFields();
            // Reads follow the declaration order; adding a column means adding a line here and in
            // ClearFields, GetStringaUpdate and both lists of Insert.
            IdFattureParcelle = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, IdFattureParcelle);
            CodPratica = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, CodPratica);
            Testo = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, Testo);
            Numero = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, Numero);
            Data = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, Data);
            IdSettingsFatturazione = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, IdSettingsFatturazione);
            DataCreazione = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, DataCreazione);
            DataUltimaModifica = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, DataUltimaModifica);
            Tipologia = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, Tipologia);
            OpzioniMostraAcconti = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, OpzioniMostraAcconti);
            OpzioniMostraTestata = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, OpzioniMostraTestata);
            OpzioniUsaIndirizzoStudio = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, OpzioniUsaIndirizzoStudio);
            OpzioniMostraDettagli = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, OpzioniMostraDettagli);
            CodIntestatario = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, CodIntestatario);
            CodDestinatario = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, CodDestinatario);
            Archiviata = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, Archiviata);
            IdAcconto = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, IdAcconto);
            IdFatturaCorrispondente = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, IdFatturaCorrispondente);
            IdProformaOriginaria = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, IdProformaOriginaria);
            TotaleImporto = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, TotaleImporto);
            ImportoCassaAvvocati = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, ImportoCassaAvvocati);
            ImportoIVA = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, ImportoIVA);
            ImportoImponibile = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, ImportoImponibile);
            ImportoSpeseEsenti = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, ImportoSpeseEsenti);
            ImportoRitenutaAcconto = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, ImportoRitenutaAcconto);
            MarcaDaBollo_Pagata = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, MarcaDaBollo_Pagata);
            MarcaDaBollo_Tipologia = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, MarcaDaBollo_Tipologia);
            MarcaDaBollo_ID = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, MarcaDaBollo_ID);
            SpeseGenerali = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, SpeseGenerali);
            FattElRifAmministrazione = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, FattElRifAmministrazione);
            FattElCausale = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, FattElCausale);
            FattElCondizioniPagamento = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, FattElCondizioniPagamento);
            FattElModalitaPagamento = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, FattElModalitaPagamento);
            FattElDataRiferimentoTerminiPagamento = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, FattElDataRiferimentoTerminiPagamento);
            FattElGiorniTerminePagamento = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, FattElGiorniTerminePagamento);
            FattElDataScadenzaPagamento = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, FattElDataScadenzaPagamento);
            FattElIstitutoFinanziario = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, FattElIstitutoFinanziario);
            FattElIBAN = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, FattElIBAN);
            Stato = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, Stato);
            FattElEsigibilitaIVA = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, FattElEsigibilitaIVA);
            FattElNomeFileSdi = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, FattElNomeFileSdi);
            FattElIdentificativoSdi = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, FattElIdentificativoSdi);
            FattElXmlSdi = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, FattElXmlSdi);
        }

        /// <summary>
        /// Runs sql through an OleDbDataAdapter on Database.Connection and makes row 1 current.
        /// Fill opens the connection itself if it is closed and closes it again afterwards, unlike
        /// the commands in Update, Delete and Insert.
        /// </summary>
        private void FillDataTable(string sql)
        {

            OleDbDataAdapter ad = new OleDbDataAdapter(sql, Database.Connection);
            // Set directly rather than through Row, so no field load is attempted before the new
            // data exists.
            _row = 1;

            // Without this, Fill would add the new results to the rows of the previous query in
            // the same table, and RowCount and row positions would cover both.
            _dataset.Clear();

            ad.Fill(_dataset, _tabellaDB);
            // On an empty result the fields stay at these cleared defaults and nothing is read.
            ClearFields();
            if (_dataset.Tables[_tabellaDB].Rows.Count > 0)
            {
                ValorizzaCampi();
            }
        }


        /// <summary>
        /// Builds SELECT [TOP n] fields FROM FattureParcelle [WHERE where] [ORDER BY orderby] and
        /// loads it. where and orderby are SQL fragments without their keywords; blank ones add
        /// nothing. None of the three may be null, because Trim is called on each. Example: Top =
        /// 5, fields "", where "Stato = 30", orderby "Data" gives SELECT TOP 5 * FROM
        /// FattureParcelle WHERE Stato = 30 ORDER BY Data.
        /// </summary>
        public void SelectWhere(string fields, string where, string orderby)
        {
            // A blank field list selects every column.
            if (fields.Trim().Length == 0)
                fields = "*";

            if (where.Trim().Length > 0)
                where = " WHERE " + where;

            if (orderby.Trim().Length > 0)
                orderby = " ORDER BY " + orderby;

            string sql = "SELECT ";

            // Top applies only when positive, so the default 0 returns all rows; it stays set
            // across calls until changed.
            if (Top > 0)
                sql += "TOP " + Top.ToString() + " ";

            sql += fields;
            sql += " FROM " + _tabellaDB;
            sql += where;
            sql += orderby;

            FillDataTable(sql);
        }

        /// <summary>
        /// Loads the whole table with the given columns, limited by Top when positive; a blank list
        /// means every column.
        /// </summary>
        public void Select(string fields)
        {
            if (fields.Trim().Length == 0)
                fields = "*";

            string sql = "SELECT ";

            if (Top > 0)
                sql += "TOP " + Top.ToString() + " ";

            sql += fields;
            sql += " FROM " + _tabellaDB;

            FillDataTable(sql);
        }

        /// <summary>
        /// Loads the rows whose ID equals idFattura; Top still applies. Example: fields "" and
        /// idFattura 42 give SELECT * FROM FattureParcelle WHERE  ( ID = 42 ) .
        /// </summary>
        public void Select(string fields, long idFattura)
        {
            if (fields.Trim().Length == 0)
                fields = "*";

            string sql = "SELECT ";

            if (Top > 0)
                sql += "TOP " + Top.ToString() + " ";

            sql += fields;
            sql += " FROM " + _tabellaDB;
            sql += " WHERE ";
            sql += " ( ";
            // idFattura is appended as its decimal text, so no quoting is involved for this
            // numeric key.
            sql += IdFattureParcelle.Field + " = " + idFattura;
            sql += " ) ";

            FillDataTable(sql);
        }

        /// <summary>
        /// Concatenates one fragment per field, returned by Libreria.GetSqlUpdate, into the SET
        /// list of an UPDATE. IdFattureParcelle is left out, so the key is never rewritten; it
        /// appears only in the WHERE clause of Update. The same value variable is passed by ref to
        /// every call, so whatever one call leaves in it is what the next call receives.
        /// </summary>
        private string GetStringaUpdate()
        {
            string sqlUpdate = "";
            string value = "";

            sqlUpdate += Libreria.GetSqlUpdate(CodPratica, ref value);
            sqlUpdate += Libreria.GetSqlUpdate(Testo, ref value);
            sqlUpdate += Libreria.GetSqlUpdate(Numero, ref value);
            sqlUpdate += Libreria.GetSqlUpdate(Data, ref value);
            sqlUpdate += Libreria.GetSqlUpdate(IdSettingsFatturazione, ref value);
            sqlUpdate += Libreria.GetSqlUpdate(DataCreazione, ref value);
            sqlUpdate += Libreria.GetSqlUpdate(DataUltimaModifica, ref value);
            sqlUpdate += Libreria.GetSqlUpdate(Tipologia, ref value);
            sqlUpdate += Libreria.GetSqlUpdate(OpzioniMostraAcconti, ref value);
            sqlUpdate += Libreria.GetSqlUpdate(OpzioniMostraTestata, ref value);
            sqlUpdate += Libreria.GetSqlUpdate(OpzioniUsaIndirizzoStudio, ref value);
            sqlUpdate += Libreria.GetSqlUpdate(OpzioniMostraDettagli, ref value);
            sqlUpdate += Libreria.GetSqlUpdate(CodIntestatario, ref value);
            sqlUpdate += Libreria.GetSqlUpdate(CodDestinatario, ref value);
            sqlUpdate += Libreria.GetSqlUpdate(Archiviata, ref value);
            sqlUpdate += Libreria.GetSqlUpdate(IdAcconto, ref value);
            sqlUpdate += Libreria.GetSqlUpdate(IdFatturaCorrispondente, ref value);
            sqlUpdate += Libreria.GetSqlUpdate(IdProformaOriginaria, ref value);
            sqlUpdate += Libreria.GetSqlUpdate(TotaleImporto, ref value);
            sqlUpdate += Libreria.GetSqlUpdate(ImportoCassaAvvocati, ref value);
            sqlUpdate += Libreria.GetSqlUpdate(ImportoIVA, ref value);
            sqlUpdate += Libreria.GetSqlUpdate(ImportoImponibile, ref value);
            sqlUpdate += Libreria.GetSqlUpdate(ImportoSpeseEsenti, ref value);
            sqlUpdate += Libreria.GetSqlUpdate(ImportoRitenutaAcconto, ref value);
            sqlUpdate += Libreria.GetSqlUpdate(MarcaDaBollo_Pagata, ref value);
            sqlUpdate += Libreria.GetSqlUpdate(MarcaDaBollo_Tipologia, ref value);
            sqlUpdate += Libreria.GetSqlUpdate(MarcaDaBollo_ID, ref value);
            sqlUpdate += Libreria.GetSqlUpdate(SpeseGenerali, ref value);
            sqlUpdate += Libreria.GetSqlUpdate(FattElRifAmministrazione, ref value);
            sqlUpdate += Libreria.GetSqlUpdate(FattElCausale, ref value);
            sqlUpdate += Libreria.GetSqlUpdate(FattElCondizioniPagamento, ref value);
            sqlUpdate += Libreria.GetSqlUpdate(FattElModalitaPagamento, ref value);
            sqlUpdate += Libreria.GetSqlUpdate(FattElDataRiferimentoTerminiPagamento, ref value);
            sqlUpdate += Libreria.GetSqlUpdate(FattElGiorniTerminePagamento, ref value);
            sqlUpdate += Libreria.GetSqlUpdate(FattElDataScadenzaPagamento, ref value);
            sqlUpdate += Libreria.GetSqlUpdate(FattElIstitutoFinanziario, ref value);
            sqlUpdate += Libreria.GetSqlUpdate(FattElIBAN, ref value);
            sqlUpdate += Libreria.GetSqlUpdate(Stato, ref value);
            sqlUpdate += Libreria.GetSqlUpdate(FattElEsigibilitaIVA, ref value);
            sqlUpdate += Libreria.GetSqlUpdate(FattElNomeFileSdi, ref value);
            sqlUpdate += Libreria.GetSqlUpdate(FattElIdentificativoSdi, ref value);
            sqlUpdate += Libreria.GetSqlUpdate(FattElXmlSdi, ref value);

            return sqlUpdate.ToString();
        }

        /// <summary>
        /// Writes the current field values into the row whose ID is idfattura; the argument, not
        /// IdFattureParcelle.Value, chooses the row. ExecuteNonQuery does not open the connection,
        /// so Database.Connection must already be open.
        /// </summary>
        public void Update(long idfattura)
        {

            string sqlUpdate = "";
            string sqlExec = "";
            sqlUpdate = GetStringaUpdate();

            // A blank SET list would make the UPDATE invalid SQL, so the method returns without
            // touching the database.
            if (sqlUpdate.Trim().Length == 0)
                return;

            // Example: idfattura 42 gives UPDATE FattureParcelle SET ... WHERE (ID = 42), with
            // line breaks between the clauses.
            sqlExec = " UPDATE " + _tabellaDB + Environment.NewLine;
            sqlExec += " SET " + sqlUpdate + Environment.NewLine;
            sqlExec += " WHERE " + Environment.NewLine;
            sqlExec += "(";
            sqlExec += IdFattureParcelle.Field + " = " + idfattura;
            sqlExec += ")";

            using (OleDbCommand cmd = new OleDbCommand(sqlExec, Database.Connection))
            {
                cmd.ExecuteNonQuery();
            };
        }

        /// <summary>
        /// Removes the row whose ID equals idfattura; an ID matching no row runs without affecting
        /// anything. The loaded fields and _dataset are left as they were, and the connection must
        /// already be open.
        /// </summary>
        public void Delete(long idfattura)
        {
            string sqlDelete = "";
            sqlDelete = " DELETE FROM " + _tabellaDB + Environment.NewLine;
            sqlDelete += " WHERE " + Environment.NewLine;
            sqlDelete += IdFattureParcelle.Field + " = " + idfattura;

            using (OleDbCommand cmd = new OleDbCommand(sqlDelete, Database.Connection))
            {
                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Inserts every field, ID included, as one new row. The column list and the VALUES list
        /// are written in the same order, so the nth column receives the nth ValueSql, and a field
        /// added to one list must go into the other at the same place. Only the last entry of each
        /// list has no trailing comma.
        /// </summary>
        public void Insert()
        {
            string sqlInsert = "";
            sqlInsert += "INSERT INTO " + _tabellaDB + Environment.NewLine;
            sqlInsert += " ( " + Environment.NewLine;
            sqlInsert += IdFattureParcelle.Field + "," + Environment.NewLine;
            sqlInsert += CodPratica.Field + "," + Environment.NewLine;
            sqlInsert += Testo.Field + "," + Environment.NewLine;
            sqlInsert += Numero.Field + "," + Environment.NewLine;
            sqlInsert += Data.Field + "," + Environment.NewLine;
            sqlInsert += IdSettingsFatturazione.Field + "," + Environment.NewLine;
            sqlInsert += DataCreazione.Field + "," + Environment.NewLine;
            sqlInsert += DataUltimaModifica.Field + "," + Environment.NewLine;
            sqlInsert += Tipologia.Field + "," + Environment.NewLine;
            sqlInsert += OpzioniMostraAcconti.Field + "," + Environment.NewLine;
            sqlInsert += OpzioniMostraTestata.Field + "," + Environment.NewLine;
            sqlInsert += OpzioniUsaIndirizzoStudio.Field + "," + Environment.NewLine;
            sqlInsert += OpzioniMostraDettagli.Field + "," + Environment.NewLine;
            sqlInsert += CodIntestatario.Field + "," + Environment.NewLine;
            sqlInsert += CodDestinatario.Field + "," + Environment.NewLine;
            sqlInsert += Archiviata.Field + "," + Environment.NewLine;
            sqlInsert += IdAcconto.Field + "," + Environment.NewLine;
            sqlInsert += IdFatturaCorrispondente.Field + "," + Environment.NewLine;
            sqlInsert += IdProformaOriginaria.Field + "," + Environment.NewLine;
            sqlInsert += TotaleImporto.Field + "," + Environment.NewLine;
            sqlInsert += ImportoCassaAvvocati.Field + "," + Environment.NewLine;
            sqlInsert += ImportoIVA.Field + "," + Environment.NewLine;
            sqlInsert += ImportoImponibile.Field + "," + Environment.NewLine;
            sqlInsert += ImportoSpeseEsenti.Field + "," + Environment.NewLine;
            sqlInsert += ImportoRitenutaAcconto.Field + "," + Environment.NewLine;
            sqlInsert += MarcaDaBollo_Pagata.Field + "," + Environment.NewLine;
            sqlInsert += MarcaDaBollo_Tipologia.Field + "," + Environment.NewLine;
            sqlInsert += MarcaDaBollo_ID.Field + "," + Environment.NewLine;
            sqlInsert += SpeseGenerali.Field + "," + Environment.NewLine;
            sqlInsert += FattElRifAmministrazione.Field + "," + Environment.NewLine;
            sqlInsert += FattElCausale.Field + "," + Environment.NewLine;
            sqlInsert += FattElCondizioniPagamento.Field + "," + Environment.NewLine;
            sqlInsert += FattElModalitaPagamento.Field + "," + Environment.NewLine;
            sqlInsert += FattElDataRiferimentoTerminiPagamento.Field + "," + Environment.NewLine;
            sqlInsert += FattElGiorniTerminePagamento.Field + "," + Environment.NewLine;
            sqlInsert += FattElDataScadenzaPagamento.Field + "," + Environment.NewLine;
            sqlInsert += FattElIstitutoFinanziario.Field + "," + Environment.NewLine;
            sqlInsert += FattElIBAN.Field + "," + Environment.NewLine;
            sqlInsert += Stato.Field + "," + Environment.NewLine;
            sqlInsert += FattElEsigibilitaIVA.Field + "," + Environment.NewLine;
            sqlInsert += FattElNomeFileSdi.Field + "," + Environment.NewLine;
            sqlInsert += FattElIdentificativoSdi.Field + "," + Environment.NewLine;
            sqlInsert += FattElXmlSdi.Field + Environment.NewLine;
            sqlInsert += " ) " + Environment.NewLine;
            sqlInsert += " VALUES " + Environment.NewLine;
            sqlInsert += " ( " + Environment.NewLine;
            sqlInsert += IdFattureParcelle.ValueSql + "," + Environment.NewLine;
            sqlInsert += CodPratica.ValueSql + "," + Environment.NewLine;
            sqlInsert += Testo.ValueSql + "," + Environment.NewLine;
            sqlInsert += Numero.ValueSql + "," + Environment.NewLine;
            sqlInsert += Data.ValueSql + "," + Environment.NewLine;
            sqlInsert += IdSettingsFatturazione.ValueSql + "," + Environment.NewLine;
            sqlInsert += DataCreazione.ValueSql + "," + Environment.NewLine;
            sqlInsert += DataUltimaModifica.ValueSql + "," + Environment.NewLine;
            sqlInsert += Tipologia.ValueSql + "," + Environment.NewLine;
            sqlInsert += OpzioniMostraAcconti.ValueSql + "," + Environment.NewLine;
            sqlInsert += OpzioniMostraTestata.ValueSql + "," + Environment.NewLine;
            sqlInsert += OpzioniUsaIndirizzoStudio.ValueSql + "," + Environment.NewLine;
            sqlInsert += OpzioniMostraDettagli.ValueSql + "," + Environment.NewLine;
            sqlInsert += CodIntestatario.ValueSql + "," + Environment.NewLine;
            sqlInsert += CodDestinatario.ValueSql + "," + Environment.NewLine;
            sqlInsert += Archiviata.ValueSql + "," + Environment.NewLine;
            sqlInsert += IdAcconto.ValueSql + "," + Environment.NewLine;
            sqlInsert += IdFatturaCorrispondente.ValueSql + "," + Environment.NewLine;
            sqlInsert += IdProformaOriginaria.ValueSql + "," + Environment.NewLine;
            sqlInsert += TotaleImporto.ValueSql + "," + Environment.NewLine;
            sqlInsert += ImportoCassaAvvocati.ValueSql + "," + Environment.NewLine;
            sqlInsert += ImportoIVA.ValueSql + "," + Environment.NewLine;
            sqlInsert += ImportoImponibile.ValueSql + "," + Environment.NewLine;
            sqlInsert += ImportoSpeseEsenti.ValueSql + "," + Environment.NewLine;
            sqlInsert += ImportoRitenutaAcconto.ValueSql + "," + Environment.NewLine;
            sqlInsert += MarcaDaBollo_Pagata.ValueSql + "," + Environment.NewLine;
            sqlInsert += MarcaDaBollo_Tipologia.ValueSql + "," + Environment.NewLine;
            sqlInsert += MarcaDaBollo_ID.ValueSql + "," + Environment.NewLine;
            sqlInsert += SpeseGenerali.ValueSql + "," + Environment.NewLine;
            sqlInsert += FattElRifAmministrazione.ValueSql + "," + Environment.NewLine;
            sqlInsert += FattElCausale.ValueSql + "," + Environment.NewLine;
            sqlInsert += FattElCondizioniPagamento.ValueSql + "," + Environment.NewLine;
            sqlInsert += FattElModalitaPagamento.ValueSql + "," + Environment.NewLine;
            sqlInsert += FattElDataRiferimentoTerminiPagamento.ValueSql + "," + Environment.NewLine;
            sqlInsert += FattElGiorniTerminePagamento.ValueSql + "," + Environment.NewLine;
            sqlInsert += FattElDataScadenzaPagamento.ValueSql + "," + Environment.NewLine;
            sqlInsert += FattElIstitutoFinanziario.ValueSql + "," + Environment.NewLine;
            sqlInsert += FattElIBAN.ValueSql + "," + Environment.NewLine;
            sqlInsert += Stato.ValueSql + "," + Environment.NewLine;
            sqlInsert += FattElEsigibilitaIVA.ValueSql + "," + Environment.NewLine;
            sqlInsert += FattElNomeFileSdi.ValueSql + "," + Environment.NewLine;
            sqlInsert += FattElIdentificativoSdi.ValueSql + "," + Environment.NewLine;
            sqlInsert += FattElXmlSdi.ValueSql + Environment.NewLine;
            sqlInsert += " ) " + Environment.NewLine;

            using (OleDbCommand cmd = new OleDbCommand(sqlInsert, Database.Connection))
            {
                cmd.ExecuteNonQuery();
                // Run on the same connection right after the insert, @@Identity returns the last
                // identity value generated there; storing it in IdFattureParcelle.Value lets a
                // later Update(IdFattureParcelle.Value) or Delete reach the new row.
                cmd.CommandText = "SELECT @@Identity";
                IdFattureParcelle.Value = (int)cmd.ExecuteScalar();
            }
        }

    }
}
