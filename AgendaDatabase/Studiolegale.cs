/*
 * Maps the AnagraficaUtente table, keyed by its CodStudio column, to an object whose public
 * DataTypes fields each hold one column of the current row. The selects build their SQL with a
 * StringBuilder, one part per line, and FillDataTable loads the result into a private DataSet and
 * copies row 1 into the fields. Setting Row copies another 1-based row. Insert, Update and Delete
 * build SQL from the fields and run it on Database.Connection, which must be assigned first. Row,
 * RowCount and EOF read the loaded table, so a select has to run before them.
 */
using System;
namespace AgendaDatabase
{
    // Classe per gestire il db Agenda
    public class Studiolegale
    {
        /// <summary>
        /// Table name for every SQL string and for the DataTable inside _dataset; being static, it
        /// is shared by all instances.
        /// </summary>
        private static string _tabellaDB = "AnagraficaUtente";
        /// <summary>
        /// Gets a table named AnagraficaUtente only on the first FillDataTable; until then RowCount
        /// and Row have no table to read.
        /// </summary>
        private System.Data.DataSet _dataset = new System.Data.DataSet("ds" + _tabellaDB);
        /// <summary>
        /// 1-based cursor position; each select resets it to 1.
        /// </summary>
        private int _row = 0;

        /// <summary>
        /// Connection source for all queries and commands; null unless it is passed to the
        /// constructor or set later.
        /// </summary>
        public Database Database;

        /// <summary>
        /// A value above zero adds TOP and the count on its own line after SELECT, e.g. Top = 5
        /// gives SELECT TOP 5 followed by the fields on the next line; zero or less returns every
        /// row.
        /// </summary>
        public long Top = 0;

        //CAMPI DI ANAGRAFICA UTENTE!!
        public DataTypes.FieldLong CodStudio = new DataTypes.FieldLong()
        {
            Field = "CodStudio",

        };

        public DataTypes.FieldString RagioneSociale = new DataTypes.FieldString()
        {
            Field = "RagioneSociale",
            maxLength = 255
        };
        public DataTypes.FieldString Nome = new DataTypes.FieldString()
        {
            Field = "Nome",
            maxLength = 50
        };
        public DataTypes.FieldString Cognome = new DataTypes.FieldString()
        {
            Field = "Cognome",
            maxLength = 50
        };
        public DataTypes.FieldString Titolo = new DataTypes.FieldString()
        {
            Field = "Titolo",
            maxLength = 50
        };
        public DataTypes.FieldString Indirizzo = new DataTypes.FieldString()
        {
            Field = "Indirizzo",
            maxLength = 255
        };
        public DataTypes.FieldString Citta= new DataTypes.FieldString()
        {
            Field = "Citta",
            maxLength = 100
        };
        public DataTypes.FieldString Cap = new DataTypes.FieldString()
        {
            Field = "Cap",
            maxLength = 50
        };
        public DataTypes.FieldString Provincia = new DataTypes.FieldString()
        {
            Field = "Provincia",
            maxLength = 50
        };
        public DataTypes.FieldString Tel = new DataTypes.FieldString()
        {
            Field = "Tel",
            maxLength = 50
        };
        public DataTypes.FieldString Fax= new DataTypes.FieldString()
        {
            Field = "Fax",
            maxLength = 50
        };
        public DataTypes.FieldString Cell = new DataTypes.FieldString()
        {
            Field = "Cell",
            maxLength = 50
        };
        public DataTypes.FieldString Email = new DataTypes.FieldString()
        {
            Field = "Email",
            maxLength = 50
        };
        public DataTypes.FieldString PIva = new DataTypes.FieldString()
        {
            Field = "PIva",
            maxLength = 50
        };
        public DataTypes.FieldString CodiceFiscale = new DataTypes.FieldString()
        {
            Field = "CodiceFiscale",
            maxLength = 20
        };

        /// <summary>
        /// Stores the database only; nothing is read until a select runs.
        /// </summary>
        public Studiolegale(Database database = null)
        {
            this.Database = database;
        }

        /// <summary>
        /// The setter raises values below 1 to 1 and then reloads every field from that row, e.g.
        /// Row = -3 reads row 1; the upper end is not limited, so callers test EOF.
        /// </summary>
        public int Row
        {
            get { return _row; }
            set { _row = value; _row = _row < 1 ? 1 : _row; ValorizzaCampi(); }
        }

        /// <summary>
        /// Row count of the last select; read before any select, it finds no table.
        /// </summary>
        public int RowCount
        {
            get { return _dataset.Tables[_tabellaDB].Rows.Count; }
        }

        /// <summary>
        /// Empties every field so that a new row or an empty result never keeps values from an
        /// earlier one.
        /// </summary>
        public void ClearFields()
        {
            CodStudio.Clear(0);
            RagioneSociale.Clear("");
            Nome.Clear("");
            Cognome.Clear("");
            Titolo.Clear("");
            Indirizzo.Clear("");
            Citta.Clear("");
            Cap.Clear("");
            Provincia.Clear("");
            Tel.Clear("");
            Fax.Clear("");
            Cell.Clear("");
            Email.Clear("");
            PIva.Clear("");
            CodiceFiscale.Clear("");
        }

        /// <summary>
        /// True once the cursor is past the last row: with 2 rows, Row 1 and 2 give false and Row 3
        /// gives true; after a select that returned nothing it is true at once, since _row is 1 and
        /// RowCount is 0.
        /// </summary>
        public bool EOF()
        {
            if (_row > RowCount)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Clears first, then reassigns each public field with what Libreria.ReadDataTableValue
        /// returns for the current _row.
        /// </summary>
        private void ValorizzaCampi()
        {
            ClearFields();

            CodStudio           = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, CodStudio);
            RagioneSociale      = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, RagioneSociale);
            Nome      = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, Nome);
            Cognome   = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, Cognome);
            Titolo      = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, Titolo);
            Indirizzo       = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, Indirizzo);
            Citta = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, Citta);
            Cap      = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, Cap);
            Provincia   = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, Provincia);
            Tel       = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, Tel);
            Fax      = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, Fax);
            Cell      = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, Cell);
            Email   = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, Email);
            PIva   = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, PIva);
            CodiceFiscale   = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, CodiceFiscale);
        }

        /// <summary>
        /// Common end of all selects: _dataset is emptied so Fill does not append to the previous
        /// result, the cursor goes back to row 1, and row 1 is copied into the fields only if rows
        /// came back; otherwise the fields stay cleared.
        /// </summary>
        private void FillDataTable(string sql)
        {
            System.Data.OleDb.OleDbDataAdapter da = new System.Data.OleDb.OleDbDataAdapter(sql, this.Database.Connection);
            _row = 1;
            _dataset.Clear();
            da.Fill(_dataset, _tabellaDB);
            ClearFields();

            if (_dataset.Tables[_tabellaDB].Rows.Count > 0)
                ValorizzaCampi();
        }

        /// <summary>
        /// fields, where and orderby must not be null, because each one is trimmed; a blank where
        /// or orderby drops that clause, and the rest is placed in the SQL as written, e.g. with
        /// Top 0, ("Nome, Cognome", "CodStudio &gt; 10", "Cognome") gives SELECT Nome, Cognome /
        /// FROM AnagraficaUtente / WHERE CodStudio &gt; 10 / ORDER BY Cognome, one part per line.
        /// </summary>
        public void SelectWhere(string fields, string where, string orderby)
        {
            if (fields.Trim().Length == 0)
                fields = "*";//se non ho passato i campi seleziono tutti

            if (where.Trim().Length > 0)
                where = " WHERE " + where;

            if (orderby.Trim().Length > 0)
                orderby = " ORDER BY " + orderby;

            // AppendLine ends each part with a line break, and those breaks serve as the
            // whitespace between the SQL keywords and the values.
            System.Text.StringBuilder strBuild = new System.Text.StringBuilder("SELECT ");
            if (this.Top > 0) strBuild.AppendLine("TOP " + this.Top);
            strBuild.AppendLine(fields);
            strBuild.AppendLine(" FROM " + _tabellaDB);

            strBuild.AppendLine(where);
            strBuild.AppendLine(orderby);

            FillDataTable(strBuild.ToString());
        }

        /// <summary>
        /// Loads the whole table, limited only by Top; a blank field list becomes *.
        /// </summary>
        public void Select(string fields)
        {
            if (fields.Trim().Length == 0)
                fields = "*";//se non ho passato i campi seleziono tutti

            System.Text.StringBuilder strBuild = new System.Text.StringBuilder("SELECT ");
            if (this.Top > 0) strBuild.AppendLine("TOP " + this.Top);
            strBuild.AppendLine(fields);
            strBuild.AppendLine(" FROM " + _tabellaDB);

            FillDataTable(strBuild.ToString());
        }

        /// <summary>
        /// Loads the record whose CodStudio equals codStudio, e.g. 12 gives a WHERE ( CodStudio =
        /// 12 ) clause; no match leaves the table empty and the fields cleared.
        /// </summary>
        public void Select(string fields, long codStudio)
        {
            if (fields.Trim().Length == 0)
                fields = "*";//se non ho passato i campi seleziono tutti

            System.Text.StringBuilder strBuild = new System.Text.StringBuilder("SELECT ");
            if (this.Top > 0) strBuild.AppendLine("TOP " + this.Top);
            strBuild.AppendLine(fields);
            strBuild.AppendLine(" FROM " + _tabellaDB);

            strBuild.AppendLine(" WHERE ");
            strBuild.AppendLine(" ( ");
            strBuild.AppendLine(CodStudio.Field + " = " + codStudio);
            strBuild.AppendLine(" ) ");

            FillDataTable(strBuild.ToString());
        }

        /// <summary>
        /// Appends, one per line, what Libreria.GetSqlUpdate returns for each column except
        /// CodStudio; the same ref string goes to every call, so each call can see what earlier
        /// calls left in it, while the result is built only from the returned text.
        /// </summary>
        private string GetStringaUpdate()
        {
            System.Text.StringBuilder strCampi = new System.Text.StringBuilder("");
            string strListaCampiValori = "";

            strCampi.AppendLine(Libreria.GetSqlUpdate(RagioneSociale, ref strListaCampiValori));
            strCampi.AppendLine(Libreria.GetSqlUpdate(Cognome, ref strListaCampiValori));
            strCampi.AppendLine(Libreria.GetSqlUpdate(Nome, ref strListaCampiValori));
            strCampi.AppendLine(Libreria.GetSqlUpdate(Titolo, ref strListaCampiValori));
            strCampi.AppendLine(Libreria.GetSqlUpdate(Indirizzo, ref strListaCampiValori));
            strCampi.AppendLine(Libreria.GetSqlUpdate(Citta, ref strListaCampiValori));
            strCampi.AppendLine(Libreria.GetSqlUpdate(Provincia, ref strListaCampiValori));
            strCampi.AppendLine(Libreria.GetSqlUpdate(Cap, ref strListaCampiValori));
            strCampi.AppendLine(Libreria.GetSqlUpdate(Tel, ref strListaCampiValori));
            strCampi.AppendLine(Libreria.GetSqlUpdate(Fax, ref strListaCampiValori));
            strCampi.AppendLine(Libreria.GetSqlUpdate(Cell, ref strListaCampiValori));
            strCampi.AppendLine(Libreria.GetSqlUpdate(Email, ref strListaCampiValori));
            strCampi.AppendLine(Libreria.GetSqlUpdate(PIva, ref strListaCampiValori));
            strCampi.AppendLine(Libreria.GetSqlUpdate(CodiceFiscale, ref strListaCampiValori));

            return strCampi.ToString();
        }

        /// <summary>
        /// Writes the current fields to the row whose CodStudio equals codStudio. The text from
        /// GetStringaUpdate always contains the line breaks added by AppendLine, but Trim removes
        /// them, so when every piece is blank the method returns without touching the database.
        /// </summary>
        public void Update(long codStudio)
        {
            string strListaCampiValori = "";
            string strSql = "";

            strListaCampiValori = GetStringaUpdate();

            if (strListaCampiValori.Trim().Length == 0)
                return;

            // e.g. codStudio 4 gives UPDATE AnagraficaUtente SET <list> WHERE (CodStudio = 4),
            // spread over several lines.
            strSql = " UPDATE " + _tabellaDB + Environment.NewLine;
            strSql = strSql + " SET " + strListaCampiValori + Environment.NewLine;

            strSql = strSql + " WHERE " + Environment.NewLine;
            strSql = strSql + "(";
            strSql += CodStudio.Field + " = " + codStudio;            
            strSql = strSql + ")";

            // ExecuteNonQuery does not open the connection itself, so Database.Connection must
            // already be open here, whereas the select path goes through the adapter's Fill, which
            // opens a closed connection.
            using (System.Data.OleDb.OleDbCommand Cmd = new System.Data.OleDb.OleDbCommand(strSql, this.Database.Connection))
            {
                Cmd.ExecuteNonQuery();
            }
            
        }

        /// <summary>
        /// Deletes the row(s) whose CodStudio equals codStudio; with no match nothing is removed
        /// and no error is raised. Here the condition has no parentheses, as written.
        /// </summary>
        public void Delete(long codStudio)
        {
            string strSql = "";
            
            strSql = " DELETE FROM " + _tabellaDB + Environment.NewLine;
            
            strSql = strSql + " WHERE " + Environment.NewLine;
            strSql += CodStudio.Field + " = " + codStudio;
            
            using (System.Data.OleDb.OleDbCommand Cmd = new System.Data.OleDb.OleDbCommand(strSql, this.Database.Connection))
            {
                Cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Inserts every field except CodStudio, taking each value from its ValueSql text; the
        /// column list and the VALUES list must keep the same order as each other, and that order
        /// is not the one ClearFields uses.
        /// </summary>
        public void Insert()
        {
            string strSql = "";

            //istruzione di insert
            strSql = strSql +
                    "INSERT INTO " + _tabellaDB + Environment.NewLine +
                    " ( " + Environment.NewLine +
                            RagioneSociale.Field + "," + Environment.NewLine +
                            Nome.Field + "," + Environment.NewLine +
                            Cognome.Field + "," + Environment.NewLine +
                            Titolo.Field + "," + Environment.NewLine +
                            Indirizzo.Field + "," + Environment.NewLine +
                            Citta.Field + "," + Environment.NewLine +
                            Provincia.Field + "," + Environment.NewLine +
                            Cap.Field + "," + Environment.NewLine +
                            Tel.Field + "," + Environment.NewLine +
                            Fax.Field + "," + Environment.NewLine +
                            Cell.Field + "," + Environment.NewLine +
                            Email.Field + "," + Environment.NewLine +
                            PIva.Field + "," + Environment.NewLine +
                            CodiceFiscale.Field + Environment.NewLine +
                    " ) " + Environment.NewLine +
                    " VALUES " + Environment.NewLine +
                    " ( " + Environment.NewLine +
                            RagioneSociale.ValueSql + "," + Environment.NewLine +
                            Nome.ValueSql + "," + Environment.NewLine +
                            Cognome.ValueSql + "," + Environment.NewLine +
                            Titolo.ValueSql + "," + Environment.NewLine +
                            Indirizzo.ValueSql + "," + Environment.NewLine +
                            Citta.ValueSql + "," + Environment.NewLine +
                            Provincia.ValueSql + "," + Environment.NewLine +
                            Cap.ValueSql + "," + Environment.NewLine +
                            Tel.ValueSql + "," + Environment.NewLine +
                            Fax.ValueSql + "," + Environment.NewLine +
                            Cell.ValueSql + "," + Environment.NewLine +
                            Email.ValueSql + "," + Environment.NewLine +
                            PIva.ValueSql + "," + Environment.NewLine +
                            CodiceFiscale.ValueSql + Environment.NewLine +
                    " ); " + Environment.NewLine;

            using (System.Data.OleDb.OleDbCommand Cmd = new System.Data.OleDb.OleDbCommand(strSql, this.Database.Connection))
            {
                Cmd.ExecuteNonQuery();

                // @@Identity runs on the same command and connection right after the insert, so it
                // returns the key generated for this row, which goes into CodStudio; the (int)
                // cast unboxes the scalar and therefore needs an Int32 from the provider.
                Cmd.CommandText = "SELECT @@Identity";
                CodStudio.Value = (int)Cmd.ExecuteScalar();
            }
        }
    }
}
