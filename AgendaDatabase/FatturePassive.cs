/*
 * Maps the FatturePassive table to an object: each public DataTypes field names one column and
 * holds that column's value for the current row. A Select or SelectWhere call builds a SELECT
 * string, and FillDataTable loads the result into a private DataSet and copies row 1 into the
 * fields. Setting Row moves to another 1-based row and copies its values. Insert, Update and
 * Delete build SQL text from the fields and run it on Database.Connection, so Database must be set
 * before any of them. Row, RowCount and EOF act as a cursor over the loaded table and are only
 * meaningful after a select has filled it.
 */
using System;
using System.Data.OleDb;
using System.Data;

namespace AgendaDatabase
{
    // Classe per gestire il db Agenda
    public class FatturePassive
    {
        /// <summary>
        /// Table name used in every SQL string and as the DataTable name inside _dataset; being
        /// static, it is shared by all instances.
        /// </summary>
        private static string _tabellaDB = "FatturePassive";
        /// <summary>
        /// Holds the rows of the last select in a table named after _tabellaDB; that table exists
        /// only after the first FillDataTable, so RowCount and Row can read it only once a select
        /// has run.
        /// </summary>
        private System.Data.DataSet _dataset = new System.Data.DataSet("ds" + _tabellaDB);
        /// <summary>
        /// Current 1-based position in the loaded table; FillDataTable resets it to 1 and the Row
        /// setter keeps it at 1 or more.
        /// </summary>
        private int _row = 0;

        /// <summary>
        /// Supplies the connection for every query and command; it stays null when the constructor
        /// gets no argument, so it must be assigned before any select or write.
        /// </summary>
        public Database Database;

        /// <summary>
        /// When above zero, each select puts TOP and this count before the field list, e.g. Top =
        /// 10 gives SELECT TOP 10 *; zero or less returns every row.
        /// </summary>
        public long Top = 0;

        public DataTypes.FieldLong FatturePassiveID =
            new DataTypes.FieldLong()
            {
                Field = "fatturePassiveID",
            };

        public DataTypes.FieldLong CodUtente =
            new DataTypes.FieldLong()
            {
                Field = "codUtente",
            };

        /// <summary>
        /// Compared with the nomeFile argument by the Select overload that takes a string.
        /// </summary>
        public DataTypes.FieldString NomeFileXml =
            new DataTypes.FieldString()
            {
                Field = "nomeFileXml",
                maxLength = 0
            };

        public DataTypes.FieldString Cartella =
            new DataTypes.FieldString()
            {
                Field = "cartella",
                maxLength = 20
            };

        public DataTypes.FieldString RagSocFornitore =
            new DataTypes.FieldString()
            {
                Field = "ragSocFornitore",
                maxLength = 255
            };

        public DataTypes.FieldString PIvaFornitore =
            new DataTypes.FieldString()
            {
                Field = "pIvaFornitore",
                maxLength = 20
            };

        public DataTypes.FieldDouble Totale =
            new DataTypes.FieldDouble()
            {
                Field = "totale",
            };

        public DataTypes.FieldString Tipo =
            new DataTypes.FieldString()
            {
                Field = "tipo",
                maxLength = 5
            };

        public DataTypes.FieldString NumeroDoc =
            new DataTypes.FieldString()
            {
                Field = "numeroDoc",
                maxLength = 30
            };

        public DataTypes.FieldDateTime DataDoc =
            new DataTypes.FieldDateTime()
            {
                Field = "dataDoc",
            };

        public DataTypes.FieldDateTime Scadenza =
            new DataTypes.FieldDateTime()
            {
                Field = "scadenza"
            };

        public DataTypes.FieldBit FlagVisualizzata =
            new DataTypes.FieldBit()
            {
                Field = "flagVisualizzata",
            };

        public DataTypes.FieldString StatoPagamento =
            new DataTypes.FieldString()
            {
                Field = "statoPagamento",
                maxLength = 1
            };

        public DataTypes.FieldString NoteUtente =
            new DataTypes.FieldString()
            {
                Field = "noteUtente",
                maxLength = 0
            };

        /// <summary>
        /// Only stores the database reference; nothing is read until a select runs.
        /// </summary>
        public FatturePassive(Database database = null)
        {
            this.Database = database;
        }


        public string Tabella
        {
            get { return _tabellaDB; }
        }

        /// <summary>
        /// The setter raises values below 1 to 1 and then reloads every field from that row, e.g.
        /// Row = 0 reads row 1; the upper end is not limited, so callers test EOF.
        /// </summary>
        public int Row
        {
            get { return _row; }
            set
            {
                _row = value;
                _row = _row < 1 ? 1 : _row;
                ValorizzaCampi();
            }
        }

        /// <summary>
        /// Reads the loaded table directly, so a select must have created it first; it is zero
        /// after a select that matched nothing.
        /// </summary>
        public int RowCount
        {
            get { return _dataset.Tables[_tabellaDB].Rows.Count; }
        }

        /// <summary>
        /// Resets every field to its empty value (0, empty string, false, or the parameterless
        /// Clear for the dates) so that values from an earlier row never survive a new read or an
        /// empty result.
        /// </summary>
        public void ClearFields()
        {
            FatturePassiveID.Clear(0);
            CodUtente.Clear(0);
            NomeFileXml.Clear("");
            Cartella.Clear("");
            RagSocFornitore.Clear("");
            PIvaFornitore.Clear("");
            Totale.Clear(0);
            Tipo.Clear("");
            NumeroDoc.Clear("");
            DataDoc.Clear();
            Scadenza.Clear();
            FlagVisualizzata.Clear(false);
            StatoPagamento.Clear("");
            NoteUtente.Clear("");
        }

        /// <summary>
        /// End test for the 1-based cursor: with 3 rows it is false for Row 1 to 3 and true at 4;
        /// after a select with no rows _row is 1 and RowCount is 0, so it is true at once.
        /// </summary>
        public bool EOF()
        {
            if (_row > RowCount)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Clears first, then reassigns each public field with the value
        /// Libreria.ReadDataTableValue returns for the current _row.
        /// </summary>
        private void ValorizzaCampi()
        {
            ClearFields();

            FatturePassiveID = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, FatturePassiveID);
            CodUtente = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, CodUtente);
            NomeFileXml = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, NomeFileXml);
            Cartella = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, Cartella);
            RagSocFornitore = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, RagSocFornitore);
            PIvaFornitore = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, PIvaFornitore);
            Totale = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, Totale);
            Tipo = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, Tipo);
            NumeroDoc = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, NumeroDoc);
            DataDoc = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, DataDoc);
            Scadenza = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, Scadenza);
            FlagVisualizzata = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, FlagVisualizzata);
            StatoPagamento = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, StatoPagamento);
            NoteUtente = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, NoteUtente);
        }

        /// <summary>
        /// Common end of every select: it runs the SQL through an OleDbDataAdapter, replaces the
        /// previous result and leaves the cursor on row 1.
        /// </summary>
        private void FillDataTable(string sql)
        {
            OleDbDataAdapter da = new OleDbDataAdapter(sql, this.Database.Connection);
            _row = 1;
            // Clearing before Fill keeps the new rows from being appended to the rows of the last
            // select.
            _dataset.Clear();
            da.Fill(_dataset, _tabellaDB);
            // Fields are emptied even when rows came back; ValorizzaCampi then loads row 1, while
            // an empty result leaves them cleared.
            ClearFields();

            if (_dataset.Tables[_tabellaDB].Rows.Count > 0)
                ValorizzaCampi();
        }

        /// <summary>
        /// fields, where and orderby must not be null, because each one is trimmed; a blank where
        /// or orderby drops that clause, and the rest is inserted as written, e.g. with Top 0, ("",
        /// "codUtente = 3", "dataDoc") builds SELECT * FROM FatturePassive WHERE codUtente = 3
        /// ORDER BY dataDoc.
        /// </summary>
        public void SelectWhere(string fields, string where, string orderby)
        {
            if (fields.Trim().Length == 0)
                fields = "*";
            if (where.Trim().Length > 0)
                where = " WHERE " + where;
            if (orderby.Trim().Length > 0)
                orderby = " ORDER BY " + orderby;


            string resultString = "SELECT ";
            if (this.Top > 0)
                resultString += "TOP " + this.Top + " ";

            resultString += fields;
            resultString += " FROM " + _tabellaDB;
            resultString += where;
            resultString += orderby;

            FillDataTable(resultString);
        }

        /// <summary>
        /// Loads the whole table, limited only by Top; a blank field list becomes *.
        /// </summary>
        public void Select(string fields)
        {
            if (fields.Trim().Length == 0)
                fields = "*";

            string resultString = "SELECT ";
            if (this.Top > 0)
                resultString += "TOP " + this.Top + " ";

            resultString += fields;
            resultString += " FROM " + _tabellaDB;

            FillDataTable(resultString);
        }

        /// <summary>
        /// Loads the row whose key equals recordId, e.g. 42 gives ... WHERE ( fatturePassiveID = 42
        /// ); no match leaves RowCount at 0 and the fields cleared.
        /// </summary>
        public void Select(string fields, long recordId)
        {
            if (fields.Trim().Length == 0)
                fields = "*";

            string resultString = "SELECT ";
            if (this.Top > 0)
                resultString += "TOP " + this.Top + " ";

            resultString += fields;
            resultString += " FROM " + _tabellaDB;

            resultString += " WHERE ";
            resultString += " ( ";
            resultString += FatturePassiveID.Field + " = " + recordId;
            resultString += " ) ";

            FillDataTable(resultString);
        }

        /// <summary>
        /// A string argument selects this overload instead of the one that takes a long;
        /// Libreria.GetSqlString turns nomeFile into the SQL value that is compared with
        /// nomeFileXml.
        /// </summary>
        public void Select(string fields, string nomeFile)
        {
            if (fields.Trim().Length == 0)
                fields = "*";

            string resultString = "SELECT ";
            if (this.Top > 0)
                resultString += "TOP " + this.Top + " ";

            resultString += fields;
            resultString += " FROM " + _tabellaDB;

            resultString += " WHERE ";
            resultString += " ( ";
            resultString += NomeFileXml.Field + " = " + Libreria.GetSqlString(nomeFile, true);
            resultString += " ) ";

            FillDataTable(resultString);
        }

        /// <summary>
        /// Builds the SET list by joining what Libreria.GetSqlUpdate returns for each column except
        /// the key; the same ref string goes to every call, so each call can see what earlier calls
        /// left in it, but only the returned pieces form the result.
        /// </summary>
        private string GetStringaUpdate()
        {
            string strCampi = "";
            string strListaCampiValori = "";

            return strCampi + Libreria.GetSqlUpdate(CodUtente, ref strListaCampiValori) +
                           Libreria.GetSqlUpdate(NomeFileXml, ref strListaCampiValori) +
                           Libreria.GetSqlUpdate(Cartella, ref strListaCampiValori) +
                           Libreria.GetSqlUpdate(RagSocFornitore, ref strListaCampiValori) +
                           Libreria.GetSqlUpdate(PIvaFornitore, ref strListaCampiValori) +
                           Libreria.GetSqlUpdate(Totale, ref strListaCampiValori) +
                           Libreria.GetSqlUpdate(Tipo, ref strListaCampiValori) +
                           Libreria.GetSqlUpdate(NumeroDoc, ref strListaCampiValori) +
                           Libreria.GetSqlUpdate(DataDoc, ref strListaCampiValori) +
                           Libreria.GetSqlUpdate(Scadenza, ref strListaCampiValori) +
                           Libreria.GetSqlUpdate(FlagVisualizzata, ref strListaCampiValori) +
                           Libreria.GetSqlUpdate(StatoPagamento, ref strListaCampiValori) +
                           Libreria.GetSqlUpdate(NoteUtente, ref strListaCampiValori);
        }

        /// <summary>
        /// Writes the current field values to the row whose key is recordId; if GetStringaUpdate
        /// yields only blanks, the method returns and nothing reaches the database.
        /// </summary>
        public void Update(long recordId)
        {
            string strListaCampiValori = "";
            string strSql = "";

            strListaCampiValori = GetStringaUpdate();

            if (strListaCampiValori.Trim().Length == 0)
                return;

            // e.g. recordId 7 gives UPDATE FatturePassive SET <list> WHERE (fatturePassiveID = 7),
            // split over lines by Environment.NewLine, which SQL reads as whitespace.
            strSql = " UPDATE " + _tabellaDB + Environment.NewLine;
            strSql = strSql + " SET " + strListaCampiValori + Environment.NewLine;

            strSql = strSql + " WHERE " + Environment.NewLine;
            strSql = strSql + "(";
            strSql += FatturePassiveID.Field + " = " + recordId;
            strSql = strSql + ")";

            // ExecuteNonQuery does not open the connection itself, so Database.Connection must
            // already be open here, unlike the select path, where the adapter's Fill opens a
            // closed connection.
            using (OleDbCommand Cmd = new OleDbCommand(strSql, this.Database.Connection))
            {
                Cmd.ExecuteNonQuery();
            }

        }

        /// <summary>
        /// Removes the row(s) whose key equals recordId; a key that matches nothing deletes no rows
        /// and raises no error.
        /// </summary>
        public void Delete(long recordId)
        {
            string strSql = "";

            strSql = " DELETE FROM " + _tabellaDB + Environment.NewLine;

            strSql = strSql + " WHERE " + Environment.NewLine;
            strSql += FatturePassiveID.Field + " = " + recordId;

            using (OleDbCommand Cmd = new OleDbCommand(strSql, this.Database.Connection))
            {
                Cmd.ExecuteNonQuery();
            }
        }

        public void Insert()
        {
            // The column list and the VALUES list below must keep the same order, so a new field
            // goes into both at the same position, and only the last entry of each list has no
            // trailing comma.
            string strSql = "";

            //istruzione di insert
            strSql = strSql +
                    "INSERT INTO " + _tabellaDB + Environment.NewLine +
                    " ( " + Environment.NewLine +
                            CodUtente.Field + "," + Environment.NewLine +
                            NomeFileXml.Field + "," + Environment.NewLine +
                            Cartella.Field + "," + Environment.NewLine +
                            RagSocFornitore.Field + "," + Environment.NewLine +
                            PIvaFornitore.Field + "," + Environment.NewLine +
                            Totale.Field + "," + Environment.NewLine +
                            Tipo.Field + "," + Environment.NewLine +
                            NumeroDoc.Field + "," + Environment.NewLine +
                            DataDoc.Field + "," + Environment.NewLine +
                            Scadenza.Field + "," + Environment.NewLine +
                            FlagVisualizzata.Field + "," + Environment.NewLine +
                            StatoPagamento.Field + "," + Environment.NewLine +
                            NoteUtente.Field + Environment.NewLine +
                    " ) " + Environment.NewLine +
                    " VALUES " + Environment.NewLine +
                    " ( " + Environment.NewLine +
                            CodUtente.ValueSql + "," + Environment.NewLine +
                            NomeFileXml.ValueSql + "," + Environment.NewLine +
                            Cartella.ValueSql + "," + Environment.NewLine +
                            RagSocFornitore.ValueSql + "," + Environment.NewLine +
                            PIvaFornitore.ValueSql + "," + Environment.NewLine +
                            Totale.ValueSql + "," + Environment.NewLine +
                            Tipo.ValueSql + "," + Environment.NewLine +
                            NumeroDoc.ValueSql + "," + Environment.NewLine +
                            DataDoc.ValueSql + "," + Environment.NewLine +
                            Scadenza.ValueSql + "," + Environment.NewLine +
                            FlagVisualizzata.ValueSql + "," + Environment.NewLine +
                            StatoPagamento.ValueSql + "," + Environment.NewLine +
                            NoteUtente.ValueSql + Environment.NewLine +
                    " ) " + Environment.NewLine;

            using (OleDbCommand Cmd = new OleDbCommand(strSql, this.Database.Connection))
            {
                Cmd.ExecuteNonQuery();

                // @@Identity is read on the same command and connection right after the insert, so
                // it returns the key generated for this row; the (int) cast unboxes the scalar and
                // therefore needs an Int32 from the provider.
                Cmd.CommandText = "SELECT @@Identity";
                FatturePassiveID.Value = (int)Cmd.ExecuteScalar();
            }
        }
    }
}
