/*
 * Maps the LinkParti table to one object with one typed field per column, and reads, inserts,
 * updates and deletes its rows through OLE DB commands built as SQL text. Each select method
 * builds a SELECT and passes it to FillDataTable, which reloads the private DataSet, moves the
 * cursor to row 1 and copies that row into the fields. Callers move through the results by setting
 * Row until EOF() is true. Insert and GetStringaUpdate read the current field values back into
 * SQL, so a caller sets the fields before calling Insert or Update.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.Data.OleDb;

namespace AgendaDatabase
{
    public class LinkParti
    {
        /// <summary>
        /// Table name used in every SQL statement and as the DataTable name inside _dataset; it is
        /// static, so every instance shares it.
        /// </summary>
        private static string _tabellaDB = "LinkParti";
        /// <summary>
        /// Holds only the result of the latest select, because FillDataTable clears it before each
        /// fill.
        /// </summary>
        private DataSet _dataset = new DataSet("ds" + _tabellaDB);

        //vari campi di record

        private DataTypes.FieldLong _idProgressivo = new DataTypes.FieldLong() { Field = "[ID-Progressivo]", Value = 0 };

        /// <summary>
        /// Each Field holds the column name pasted into the SQL; square brackets, as in [Note],
        /// quote names that contain a hyphen or could clash with a reserved word.
        /// </summary>
        public DataTypes.FieldLong CodPratica { get; set; } = new DataTypes.FieldLong() { Field = "CodPratica" };
        public DataTypes.FieldLong CodUtente { get; set; } = new DataTypes.FieldLong() { Field = "CodUtente" };
        public DataTypes.FieldLong CodPosizProcessuale { get; set; } = new DataTypes.FieldLong() { Field = "CodPosizProcessuale" };
        public DataTypes.FieldLong CodTipoUtente { get; set; } = new DataTypes.FieldLong() { Field = "CodTipoUtente" };
        /// <summary>
        /// The maxLength values are kept on the field objects themselves; nothing in this class
        /// checks them.
        /// </summary>
        public DataTypes.FieldString Note { get; set; } = new DataTypes.FieldString() { Field = "[Note]", maxLength = 255 };
        public DataTypes.FieldLong IntestatarioPratica { get; set; } = new DataTypes.FieldLong() { Field = "IntestatarioPratica" };
        public DataTypes.FieldString CampoTesto1 { get; set; } = new DataTypes.FieldString() { Field = "CampoTesto1", maxLength = 255 };
        public DataTypes.FieldLong CampoNumerico1 { get; set; } = new DataTypes.FieldLong() { Field = "CampoNumerico1" };
        public DataTypes.FieldString IdParte { get; set; } = new DataTypes.FieldString() { Field = "IdParte", maxLength = 100 };
        public DataTypes.FieldString IdParteCliente { get; set; } = new DataTypes.FieldString() { Field = "IdParteCliente", maxLength = 100 };
        public DataTypes.FieldDateTime DataImportPW { get; set; } = new DataTypes.FieldDateTime() { Field = "DataImportPW" };
        public DataTypes.FieldDateTime OraImportPW { get; set; } = new DataTypes.FieldDateTime() { Field = "OraImportPW" };

        /// <summary>
        /// Must be set, here or through the constructor, before any method that touches the
        /// database runs; the constructor's default leaves it null.
        /// </summary>
        public Database Database;

        /// <summary>
        /// Zero or a negative value means no TOP clause; for example, 10 turns a select into
        /// "SELECT TOP 10 ...".
        /// </summary>
        public Int64 Top = 0;

        public LinkParti(Database database = null)
        {
            this.Database = database;
        }

        public string Tabella
        {
            get { return _tabellaDB; }
        }

        /// <summary>
        /// After a read it holds the current row's key; after Insert it holds the key the database
        /// assigned.
        /// </summary>
        public DataTypes.FieldLong IDProgressivo
        {
            get
            {
                return _idProgressivo;
            }
            set
            {
                _idProgressivo = value;
            }
        }

        /// <summary>
        /// One-based cursor into the loaded rows, so 1 is the first row and RowCount is the last.
        /// </summary>
        private int _row = 0;

        /// <summary>
        /// Setting it reloads every field from the chosen row, so a loop sets Row = Row + 1 and
        /// then checks EOF().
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
                // Any value below 1, such as 0 or -5, becomes 1; there is no upper clamp here, and
                // EOF() is how the end is found.
                _row = _row < 1 ? 1 : _row;
                ValorizzaCampi();
            }
        }

        /// <summary>
        /// The named table exists only after a select has filled it, so before any select this
        /// lookup finds no table and throws.
        /// </summary>
        public int RowCount
        {
            get
            {
                return _dataset.Tables[_tabellaDB].Rows.Count;
            }
        }

        /// <summary>
        /// Resets the numbers to 0 and the strings to "", and resets the dates with the
        /// parameterless Clear.
        /// </summary>
        public void ClearFields()
        {
            //ripulisce tutti i campi
            _idProgressivo.Clear(0);
            CodPratica.Clear(0);
            CodUtente.Clear(0);
            CodPosizProcessuale.Clear(0);
            CodTipoUtente.Clear(0);
            Note.Clear("");
            IntestatarioPratica.Clear(0);
            CampoTesto1.Clear("");
            CampoNumerico1.Clear(0);
            IdParte.Clear("");
            IdParteCliente.Clear("");
            DataImportPW.Clear();
            OraImportPW.Clear();
        }

        /// <summary>
        /// True once the cursor passes the last row; for example, with 3 rows, Row 4 gives true and
        /// Row 3 gives false.
        /// </summary>
        public bool EOF()
        {
            //verifica se siamo alla fine dei record
            if (_row > RowCount) { return true; }
            return false;
        }

        /// <summary>
        /// Clears first, so the fields start from their defaults before the current row's values
        /// are read in. Each property is then replaced by the object ReadDataTableValue returns.
        /// </summary>
        private void ValorizzaCampi()
        {
            //imposta i campi
            ClearFields();
            _idProgressivo = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, _idProgressivo);
            CodPratica = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, CodPratica);
            CodUtente = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, CodUtente);
            CodPosizProcessuale = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, CodPosizProcessuale);
            CodTipoUtente = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, CodTipoUtente);
            Note = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, Note);
            IntestatarioPratica = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, IntestatarioPratica);
            CampoTesto1 = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, CampoTesto1);
            CampoNumerico1 = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, CampoNumerico1);
            IdParte = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, IdParte);
            IdParteCliente = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, IdParteCliente);
            DataImportPW = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, DataImportPW);
            OraImportPW = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, OraImportPW);
        }

        /// <summary>
        /// Fill opens the connection itself if it is closed.
        /// </summary>
        private void FillDataTable(string sql)
        {
            //riempie il dataTable
            OleDbDataAdapter olda = new OleDbDataAdapter(sql, this.Database.Connection);

            // The cursor is reset before the fill, so a new result always starts at its first row.
            _row = 1;
            // Without this Clear, Fill would append the new rows to the old ones under the same
            // table name.
            _dataset.Clear();
            olda.Fill(_dataset, _tabellaDB);

            // When no row matches, the fields are cleared instead, so values from the previous
            // result are not left behind.
            if (_dataset.Tables[_tabellaDB].Rows.Count > 0)
            {
                //imposta i valori dei campi visibili
                ValorizzaCampi();
            }
            else
            {
                ClearFields();
            }
        }

        /// <summary>
        /// Blank arguments are left out of the SQL, but a null argument throws at Trim. For
        /// example, Top 5 with fields "", where "CodPratica = 3" and orderby "" builds "SELECT TOP
        /// 5 * FROM LinkParti WHERE CodPratica = 3".
        /// </summary>
        public void SelectWhere(string fields, string where, string orderby)
        {
            //riempie i campi con il record selezionato
            if (fields.Trim().Length == 0)
            {
                fields = "*";
            }

            if (where.Trim().Length > 0)
            {
                where = " WHERE " + where;
            }

            if (orderby.Trim().Length > 0)
            {
                orderby = " ORDER BY " + orderby;
            }

            string sql = "SELECT ";
            if (Top > 0)
            {
                sql = sql + "TOP " + Top.ToString() + " ";
            }
            sql += fields;
            sql = sql + " FROM " + _tabellaDB;
            sql += where;
            sql += orderby;

            FillDataTable(sql);
        }

        /// <summary>
        /// Loads the whole table, or its first Top rows, with no filter or ordering.
        /// </summary>
        public void Select(string fields)
        {
            //riempie i campi con il record selezionato
            if (fields.Trim().Length == 0)
            {
                fields = "*";
            }

            string sql = "SELECT ";
            if (Top > 0)
            {
                sql = sql + "TOP " + Top.ToString() + " ";
            }
            sql += fields;
            sql = sql + " FROM " + _tabellaDB;
            FillDataTable(sql);
        }

        /// <summary>
        /// Filters on the key column; for example, fields "" and id 42 build "SELECT * FROM
        /// LinkParti WHERE ( [ID-Progressivo] = 42 )".
        /// </summary>
        public void Select(string fields, Int64 idprogressivo)
        {
            //riempie i campi con il record selezionato
            if (fields.Trim().Length == 0)
            {
                fields = "*";
            }

            string sql = "SELECT ";
            if (Top > 0)
            {
                sql = sql + "TOP " + Top.ToString() + " ";
            }
            sql += fields;
            sql = sql + " FROM " + _tabellaDB;
            sql += " WHERE ";
            sql += " ( ";
            sql += _idProgressivo.Field + " = " + idprogressivo;
            sql += " ) ";
            FillDataTable(sql);
        }

        /// <summary>
        /// Builds the SET list for Update from the twelve data fields and leaves out the key. The
        /// same string s is passed by reference to every call, so each call can read and change
        /// what the earlier calls left in it.
        /// </summary>
        private string GetStringaUpdate()
        {
            StringBuilder ret = new StringBuilder("");
            string s = "";

            // AppendLine adds a line break even when the returned piece is empty, so the result
            // can be only whitespace.
            ret.AppendLine(Libreria.GetSqlUpdate(this.CodPratica, ref s));
            ret.AppendLine(Libreria.GetSqlUpdate(this.CodUtente, ref s));
            ret.AppendLine(Libreria.GetSqlUpdate(this.CodPosizProcessuale, ref s));
            ret.AppendLine(Libreria.GetSqlUpdate(this.CodTipoUtente, ref s));
            ret.AppendLine(Libreria.GetSqlUpdate(this.Note, ref s));
            ret.AppendLine(Libreria.GetSqlUpdate(this.IntestatarioPratica, ref s));
            ret.AppendLine(Libreria.GetSqlUpdate(this.CampoTesto1, ref s));
            ret.AppendLine(Libreria.GetSqlUpdate(this.CampoNumerico1, ref s));
            ret.AppendLine(Libreria.GetSqlUpdate(this.IdParte, ref s));
            ret.AppendLine(Libreria.GetSqlUpdate(this.IdParteCliente, ref s));
            ret.AppendLine(Libreria.GetSqlUpdate(this.DataImportPW, ref s));
            ret.AppendLine(Libreria.GetSqlUpdate(this.OraImportPW, ref s));

            return ret.ToString();
        }

        /// <summary>
        /// Unlike Fill, ExecuteNonQuery needs the connection to be open already.
        /// </summary>
        public void Update(Int64 idprogressivo)
        {
            //aggiorna il record
            string campi = "";
            string sql = "";

            campi = GetStringaUpdate();

            // Trim discards the bare line breaks, so the method returns without running anything
            // when no field added a piece.
            if (campi.Trim().Length == 0)
            {
                return;
            }

            sql = " UPDATE " + _tabellaDB + Environment.NewLine;
            sql = sql + " SET " + campi + Environment.NewLine;
            sql = sql + " WHERE " + Environment.NewLine;
            sql += "(";
            sql += _idProgressivo.Field + " = " + idprogressivo;
            sql += ")";
            using (OleDbCommand cmd = new OleDbCommand(sql, this.Database.Connection))
            {
                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Removes at most the one row whose key matches.
        /// </summary>
        public void Delete(Int64 idprogressivo)
        {
            //elimina il record

            string sql = "";

            sql = " DELETE FROM " + _tabellaDB + Environment.NewLine;
            sql = sql + " WHERE " + Environment.NewLine;
            sql += _idProgressivo.Field + " = " + idprogressivo;
            using (OleDbCommand cmd = new OleDbCommand(sql, this.Database.Connection))
            {
                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Removes every row linked to the given CodPratica, whatever its key.
        /// </summary>
        public void DeleteByCodPratica(Int64 codPratica)
        {
            //elimina i record di codPratica

            string sql = "";

            sql = " DELETE FROM " + _tabellaDB + Environment.NewLine;
            sql = sql + " WHERE " + Environment.NewLine;            

            sql += CodPratica.Field + " = " + codPratica;

            using (OleDbCommand cmd = new OleDbCommand(sql, this.Database.Connection))
            {
                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// The key column is not listed, so the database assigns it.
        /// </summary>
        public void Insert()
        {
            //inserisce un nuovo record
            string sql = "";

            sql = sql + "INSERT INTO " + _tabellaDB + Environment.NewLine;
            sql = sql + " ( " + Environment.NewLine;

            // The column list and the ValueSql list below must stay in the same order and have the
            // same count, because values are matched to columns by position.
            sql = sql + CodPratica.Field + "," + Environment.NewLine;
            sql = sql + CodUtente.Field + "," + Environment.NewLine;
            sql = sql + CodPosizProcessuale.Field + "," + Environment.NewLine;
            sql = sql + CodTipoUtente.Field + "," + Environment.NewLine;
            sql = sql + Note.Field + "," + Environment.NewLine;
            sql = sql + IntestatarioPratica.Field + "," + Environment.NewLine;
            sql = sql + CampoTesto1.Field + "," + Environment.NewLine;
            sql = sql + CampoNumerico1.Field + "," + Environment.NewLine;
            sql = sql + IdParte.Field + "," + Environment.NewLine;
            sql = sql + IdParteCliente.Field + "," + Environment.NewLine;
            sql = sql + DataImportPW.Field + "," + Environment.NewLine;
            sql = sql + OraImportPW.Field + Environment.NewLine;

            sql = sql + " ) " + Environment.NewLine;
            sql = sql + " VALUES " + Environment.NewLine;
            sql = sql + " ( " + Environment.NewLine;

            // ValueSql supplies each value already written as SQL text, so it is placed in the
            // statement without added quotes.
            sql = sql + CodPratica.ValueSql + "," + Environment.NewLine;
            sql = sql + CodUtente.ValueSql + "," + Environment.NewLine;
            sql = sql + CodPosizProcessuale.ValueSql + "," + Environment.NewLine;
            sql = sql + CodTipoUtente.ValueSql + "," + Environment.NewLine;
            sql = sql + Note.ValueSql + "," + Environment.NewLine;
            sql = sql + IntestatarioPratica.ValueSql + "," + Environment.NewLine;
            sql = sql + CampoTesto1.ValueSql + "," + Environment.NewLine;
            sql = sql + CampoNumerico1.ValueSql + "," + Environment.NewLine;
            sql = sql + IdParte.ValueSql + "," + Environment.NewLine;
            sql = sql + IdParteCliente.ValueSql + "," + Environment.NewLine;
            sql = sql + DataImportPW.ValueSql + "," + Environment.NewLine;
            sql = sql + OraImportPW.ValueSql + Environment.NewLine;

            sql = sql + " ) " + Environment.NewLine;

            using (OleDbCommand cmd = new OleDbCommand(sql, this.Database.Connection))
            {
                cmd.ExecuteNonQuery();
                // Runs on the same command and connection right after the INSERT, so @@Identity
                // returns the key that insert generated.
                cmd.CommandText = "SELECT @@Identity";
                // The (int) cast unboxes the scalar, so it succeeds only when the provider returns
                // an Int32.
                _idProgressivo.Value = ((int)cmd.ExecuteScalar());
            }
        }

        /// <summary>
        /// Runs the SELECTP_VAL_PraticaDescrizione procedure with the given number as its only
        /// argument.
        /// </summary>
        public void AggiornaParteContropartePratica(Int64 codpratica)
        {
            //esegue la stored procedure sulla pratica indicata
            string sql = " EXECUTE SELECTP_VAL_PraticaDescrizione " + codpratica;
            using (OleDbCommand cmd = new OleDbCommand(sql, this.Database.Connection))
            {
                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Only the listed rows are set to 1; any other row keeps its current IntestatarioPratica
        /// value. An empty list returns before any SQL is built.
        /// </summary>
        public void ImpostaIntestatariPratica(Int64 codpratica, List<string> idprogressivo)
        {
            //imposta i record indicati come intestatari della pratica

            if (idprogressivo.Count == 0) { return; }
            string sql = "UPDATE " + _tabellaDB;
            string d = "";
            sql += " SET ";
            sql += " IntestatarioPratica = 1 ";
            sql += " WHERE ";
            sql += " [ID-Progressivo] in (";

            // d is empty before the first id and "," after it, so the ids come out comma-separated
            // with no leading comma.
            foreach (string s in idprogressivo)
            {
                long id;
                // Entries that are not integers are skipped; for example, "4", "x", "9" give
                // "[ID-Progressivo] in (4,9".
                if (!long.TryParse(s, out id)) { continue; }
                sql = sql + d + id;
                d = ",";
            }

            // If no entry parsed, d is still empty and the method returns rather than run an empty
            // IN list.
            if (d.Length == 0) { return; }

            sql += ")";
            using (OleDbCommand cmd = new OleDbCommand(sql, this.Database.Connection))
            {
                cmd.ExecuteNonQuery();
            }
        }
    }
}
