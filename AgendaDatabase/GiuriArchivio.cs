/*
 * Maps rows of the GiuriArchivio table in an OLE DB database onto typed field objects, one per
 * column handled, and reads and writes them with SQL text built by string concatenation. The
 * select methods build a SELECT, optionally limited by Top, and hand it to FillDataTable.
 * FillDataTable refills the private dataset and loads the first row into the fields. Callers then
 * move through the result by setting Row, which reloads every field from that row, and stop when
 * EOF reports that the cursor has passed RowCount. Insert writes the current field values as a new
 * row and reads back the generated key, while Update and Delete target one row by its
 * IdGiuriArchivio value. Every operation uses the connection of the shared Database, which must be
 * assigned before any query runs.
 */
using System;
using System.Text;
using System.Data.OleDb;
using static AgendaDatabase.DataTypes;


namespace AgendaDatabase
{
    /// <summary>
    /// Each instance keeps its own result set and cursor, so two queries consulted side by side
    /// need two instances; only the table name is shared across instances.
    /// </summary>
    public class GiuriArchivio
    {
        /// <summary>
        /// Supplies the connection for every adapter and command built here; the constructor lets
        /// it start as null, in which case any query fails when Database.Connection is read.
        /// </summary>
        public Database Database;
        /// <summary>
        /// When greater than zero, every select puts TOP and this count before the field list, e.g.
        /// Top = 5 gives SELECT TOP 5; zero or a negative value means no limit. It is never reset,
        /// so it stays in force for every later select on the same instance.
        /// </summary>
        public long Top = 0;

        /// <summary>
        /// Static, so every instance uses the same name. It serves as the FROM, UPDATE, DELETE and
        /// INSERT target, names the DataTable filled inside the dataset, and forms part of the
        /// dataset's own name.
        /// </summary>
        private static string _tabellaDB = "GiuriArchivio";
        /// <summary>
        /// Holds only the result of the latest select, because FillDataTable clears it before each
        /// fill.
        /// </summary>
        private System.Data.DataSet _dataset = new System.Data.DataSet("ds" + _tabellaDB);
        /// <summary>
        /// Current 1-based cursor into the result: valid positions run from 1 to RowCount, and
        /// FillDataTable resets it to 1 after each query.
        /// </summary>
        private int _row = 0;

        /// <summary>
        /// Each field object pairs a column name, used verbatim in the generated SQL, with the
        /// value read or written; string fields also carry a maxLength. IdGiuriArchivio is the key
        /// that Select(fields, idrecord), Update and Delete filter on, and Insert fills it from the
        /// generated identity.
        /// </summary>
        public FieldLong IdGiuriArchivio { get; set; } = new FieldLong() { Field = "IdGiuriArchivio",  };
        public FieldLong CodiceUtente { get; set; } = new FieldLong() { Field = "CodiceUtente",  };
        public FieldString IdAtto { get; set; } = new FieldString() { Field = "idAtto", maxLength=20 };
        public FieldString IdFasc { get; set; } = new FieldString() { Field = "idFasc", maxLength=20 };
        public FieldDateTime Attestazione { get; set; } = new FieldDateTime() { Field = "attestazione",  };
        public FieldString SenderId { get; set; } = new FieldString() { Field = "senderId", maxLength=20 };
        public FieldLong AnnoRuolo { get; set; } = new FieldLong() { Field = "annoRuolo",  };
        public FieldLong NumeroRuolo { get; set; } = new FieldLong() { Field = "numeroRuolo",  };
        public FieldString Ruolo { get; set; } = new FieldString() { Field = "ruolo", maxLength=25 };
        public FieldString Subprocedimento { get; set; } = new FieldString() { Field = "subprocedimento", maxLength=20 };
        public FieldString CodiceUfficio { get; set; } = new FieldString() { Field = "codiceUfficio", maxLength=20 };
        public FieldString DescrizioneUfficio { get; set; } = new FieldString() { Field = "descrizioneUfficio", maxLength=255 };
        public FieldString CodiceSezione { get; set; } = new FieldString() { Field = "codiceSezione", maxLength=10 };
        public FieldLong AnnoSentenza { get; set; } = new FieldLong() { Field = "annoSentenza",  };
        public FieldLong NumeroSentenza { get; set; } = new FieldLong() { Field = "numeroSentenza",  };
        public FieldString Sentenza { get; set; } = new FieldString() { Field = "sentenza", maxLength=25 };
        public FieldString CodiceOggetto { get; set; } = new FieldString() { Field = "codiceOggetto", maxLength=20 };
        public FieldString CodiceStato { get; set; } = new FieldString() { Field = "codiceStato", maxLength=5 };
        public FieldString NomeGiudice { get; set; } = new FieldString() { Field = "nomeGiudice", maxLength=255 };
        public FieldString Parte { get; set; } = new FieldString() { Field = "parte", maxLength=255 };
        public FieldString Controparte { get; set; } = new FieldString() { Field = "controparte", maxLength=255 };
        public FieldDateTime DataUltimaModifica { get; set; } = new FieldDateTime() { Field = "dataUltimaModifica",  };
        public FieldString CodiceRuolo { get; set; } = new FieldString() { Field = "codiceRuolo", maxLength=5 };
        public FieldString CfGiudice { get; set; } = new FieldString() { Field = "cfGiudice", maxLength=20 };
        public FieldString GradoGiudizio { get; set; } = new FieldString() { Field = "gradoGiudizio", maxLength=5 };
        public FieldString TipoDocumento { get; set; } = new FieldString() { Field = "tipoDocumento", maxLength=5 };
        public FieldString TipoContenuto { get; set; } = new FieldString() { Field = "tipoContenuto", maxLength=20 };
        public FieldString SenderName { get; set; } = new FieldString() { Field = "senderName", maxLength=255 };
        public FieldString Tag { get; set; } = new FieldString() { Field = "tag", maxLength=0 };
        public FieldString Nota { get; set; } = new FieldString() { Field = "nota", maxLength=0 };
        public FieldLong Proprietario { get; set; } = new FieldLong() { Field = "proprietario",  };
        public FieldDateTime DataIns { get; set; } = new FieldDateTime() { Field = "dataIns",  };
        public FieldDateTime DataMod { get; set; } = new FieldDateTime() { Field = "dataMod",  };


        /// <summary>
        /// The Database may be left null here and assigned later through the public field, but it
        /// must be set before any select, insert, update or delete.
        /// </summary>
        public GiuriArchivio(Database database= null)
        {
            Database = database;
        }

        public string Tabella
        {
            // Returns the static table name; there is no setter, so the name cannot be changed per
            // instance.
            get { return _tabellaDB; }
        }

        // Get-Set di row.
        public int Row
        {
            // Values below 1 are raised to 1, e.g. Row = 0 or Row = -3 both give 1, and then every
            // field is reloaded from that row. There is no upper clamp, so callers check EOF to
            // keep the cursor within 1..RowCount.
            set
            {
                _row = value;
                _row = _row < 1 ? 1 : _row;
                ValorizzaCampi();
            }
            // Returns the cursor without reloading anything.
            get { return _row; }
        }

        /// <summary>
        /// restituisce il numero di record contenuti nell'archivio restituito dall'ultima operazione di query.
        /// </summary>
        public int RowCount
        {
            // Counts the rows of the table created by the last fill. Before any select has run,
            // the dataset holds no table of this name, so a select must come first.
            get { return _dataset.Tables[_tabellaDB].Rows.Count; }
        }


        /// <summary>
        /// Metodo che pulisce ogni campo con i più appropriati valori di default
        /// </summary>
        public void ClearFields()
        {
            // Longs reset to 0, strings to the empty string, and dates through the parameterless
            // Clear.
            IdGiuriArchivio.Clear(0);
            CodiceUtente.Clear(0);
            IdAtto.Clear("");
            IdFasc.Clear("");
            Attestazione.Clear();
            SenderId.Clear("");
            AnnoRuolo.Clear(0);
            NumeroRuolo.Clear(0);
            Ruolo.Clear("");
            Subprocedimento.Clear("");
            CodiceUfficio.Clear("");
            DescrizioneUfficio.Clear("");
            CodiceSezione.Clear("");
            AnnoSentenza.Clear(0);
            NumeroSentenza.Clear(0);
            Sentenza.Clear("");
            CodiceOggetto.Clear("");
            CodiceStato.Clear("");
            NomeGiudice.Clear("");
            Parte.Clear("");
            Controparte.Clear("");
            DataUltimaModifica.Clear();
            CodiceRuolo.Clear("");
            CfGiudice.Clear("");
            GradoGiudizio.Clear("");
            TipoDocumento.Clear("");
            TipoContenuto.Clear("");
            SenderName.Clear("");
            Tag.Clear("");
            Nota.Clear("");
            Proprietario.Clear(0);
            DataIns.Clear();
            DataMod.Clear();
        }

        /// <summary>
        /// True once the cursor has passed the last row. With 3 rows, a cursor of 3 gives false and
        /// 4 gives true. With an empty result, RowCount is 0 and the cursor, reset to 1, is already
        /// past it, so a while (!EOF()) loop never runs its body.
        /// </summary>
        public bool EOF()
        {
            if (_row > RowCount)
            {
                return true;
            }
            else
            {
                return false;
            }
        }


        /// <summary>
        /// Metodo che valorizza tutti i campi a partire dal select (di solito)
        /// </summary>
        private void ValorizzaCampi()
        {
            // Reads use _row as it stands, so the cursor must be set, through Row or
            // FillDataTable, before this is called.
            ClearFields();
            // Each call reads the column named by the field's Field from the current row of the
            // filled table. Its return value replaces the property, so afterwards the property
            // refers to the object returned.
            IdGiuriArchivio = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, IdGiuriArchivio);
            CodiceUtente = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, CodiceUtente);
            IdAtto = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, IdAtto);
            IdFasc = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, IdFasc);
            Attestazione = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, Attestazione);
            SenderId = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, SenderId);
            AnnoRuolo = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, AnnoRuolo);
            NumeroRuolo = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, NumeroRuolo);
            Ruolo = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, Ruolo);
            Subprocedimento = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, Subprocedimento);
            CodiceUfficio = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, CodiceUfficio);
            DescrizioneUfficio = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, DescrizioneUfficio);
            CodiceSezione = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, CodiceSezione);
            AnnoSentenza = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, AnnoSentenza);
            NumeroSentenza = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, NumeroSentenza);
            Sentenza = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, Sentenza);
            CodiceOggetto = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, CodiceOggetto);
            CodiceStato = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, CodiceStato);
            NomeGiudice = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, NomeGiudice);
            Parte = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, Parte);
            Controparte = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, Controparte);
            DataUltimaModifica = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, DataUltimaModifica);
            CodiceRuolo = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, CodiceRuolo);
            CfGiudice = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, CfGiudice);
            GradoGiudizio = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, GradoGiudizio);
            TipoDocumento = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, TipoDocumento);
            TipoContenuto = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, TipoContenuto);
            SenderName = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, SenderName);
            Tag = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, Tag);
            Nota = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, Nota);
            Proprietario = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, Proprietario);
            DataIns = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, DataIns);
            DataMod = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, DataMod);
        }

        // Popola il dataset con il risultato dell'operazione sql.
        private void FillDataTable(string sql)
        {
            // The adapter takes the SQL text and the shared connection. Fill opens a closed
            // connection for the duration of the fill and closes it again, and leaves an already
            // open one open.
            OleDbDataAdapter myDataAdapter = new OleDbDataAdapter(sql, Database.Connection);
            // The cursor is set directly rather than through Row, so no field load is attempted
            // before the new data is in.
            _row = 1;
            // Fill appends rows to an existing table of the same name. Without this clear, the
            // rows of the previous query would stay ahead of the new ones and shift every row
            // position.
            _dataset.Clear();

            myDataAdapter.Fill(_dataset, _tabellaDB);
            // Fields are cleared in every case and loaded from row 1 only when the result is not
            // empty. An empty result therefore leaves every field at its default instead of
            // keeping values from the previous query.
            ClearFields();
            if (_dataset.Tables[_tabellaDB].Rows.Count > 0)
            {
                ValorizzaCampi();
            }
        }


        /// <summary>
        /// Metodo che effettua il select su tutti i campi di questa classe
        /// </summary>
        public void SelectWhere(string fields, string where, string orderby)
        {
            // Null arguments are not accepted, since Trim on null throws. A blank field list
            // becomes *, and a blank where or orderby adds nothing to the query.
            if (fields.Trim().Length == 0)
            {
                fields = "*";
            }
            // The where and orderby texts go in verbatim after their keywords, so the caller
            // writes them in the database's SQL dialect and must quote any values inside them.
            if (where.Trim().Length > 0)
            {
                where = " WHERE " + where;
            }
            if (orderby.Trim().Length > 0)
            {
                orderby = " ORDER BY " + orderby;
            }

            // Example with Top = 10, fields "", where "annoRuolo = 2020" and orderby
            // "numeroRuolo": the lines read SELECT TOP 10, *, FROM GiuriArchivio, WHERE annoRuolo
            // = 2020, ORDER BY numeroRuolo. AppendLine ends each part with a line break, which
            // also keeps adjacent tokens apart.
            StringBuilder sql = new StringBuilder("SELECT ");
            if (Top>0)
            {
                sql.AppendLine("TOP " + Top.ToString());
            }
            sql.AppendLine(fields);
            sql.AppendLine(" FROM " + _tabellaDB);
            sql.AppendLine(where);
            sql.AppendLine(orderby);

            FillDataTable(sql.ToString());
        }


        /// <summary>
        /// Metodo che effettua il select su tutti i campi di questa classe
        /// </summary>
        public void Select(string fields)
        {
            // Builds the same query as SelectWhere with an empty where and orderby: every row,
            // capped only by Top, in whatever order the database returns them.
            if (fields.Trim().Length == 0)
            {
                fields = "*";
            }
            StringBuilder sql = new StringBuilder("SELECT ");
            if (Top > 0)
            {
                sql.AppendLine("TOP " + Top.ToString());
            }
            sql.AppendLine(fields);
            sql.AppendLine(" FROM " + _tabellaDB);

            FillDataTable(sql.ToString());
        }


        /// <summary>
        /// Seleziona dalla tabella GiuriArchivio il record specificato
        /// </summary>
        public void Select(string fields, int idrecord)
        {
            // Returns the row whose key equals idrecord. The int is concatenated without quoting,
            // and Top, if set, still comes before the field list.
            if (fields.Trim().Length == 0)
            {
                fields = "*";
            }
            StringBuilder sql = new StringBuilder("SELECT ");
            if (Top > 0)
            {
                sql.AppendLine("TOP " + Top.ToString());
            }
            sql.AppendLine(fields);
            sql.AppendLine(" FROM " + _tabellaDB);
            sql.AppendLine(" WHERE ");
            sql.AppendLine(" ( ");
            sql.AppendLine(IdGiuriArchivio.Field + " = " + idrecord);
            sql.AppendLine(" ) ");

            FillDataTable(sql.ToString());
        }

		        /// <summary>
        /// Seleziona dalla tabella GiuriArchivio un record con indice univoco IdAtto
        /// </summary>
        public void SelectByIdAtto(string fields, string idatto)
        {
            // Filters on the idAtto column instead of the numeric key. The same blank-to-* rule
            // and Top handling apply as in the other selects.
            if (fields.Trim().Length == 0)
            {
                fields = "*";
            }
            StringBuilder sql = new StringBuilder("SELECT ");
            if (Top > 0)
            {
                sql.AppendLine("TOP " + Top.ToString());
            }
            sql.AppendLine(fields);
            sql.AppendLine(" FROM " + _tabellaDB);
            sql.AppendLine(" WHERE ");
            sql.AppendLine(" ( ");
            // Unlike the numeric key, the text value passes through Libreria.GetSqlString before
            // it is placed in the WHERE clause.
            sql.AppendLine(IdAtto.Field + " = " + Libreria.GetSqlString(idatto, true));
            sql.AppendLine(" ) ");

            FillDataTable(sql.ToString());
        }


        /// <summary>
        /// private function that prepare the sql string for the update method.
        /// </summary>
        private string GetStringaUpdate()
        {
            // Collects one line per field from the string that Libreria.GetSqlUpdate returns, in
            // declaration order, including the key. The StringToUpdate passed by ref to each call
            // is a local that is dropped at the end; only the joined return values reach Update.
            StringBuilder QRY = new StringBuilder("");
            string StringToUpdate = "";

            QRY.AppendLine(Libreria.GetSqlUpdate(IdGiuriArchivio, ref StringToUpdate));
            QRY.AppendLine(Libreria.GetSqlUpdate(CodiceUtente, ref StringToUpdate));
            QRY.AppendLine(Libreria.GetSqlUpdate(IdAtto, ref StringToUpdate));
            QRY.AppendLine(Libreria.GetSqlUpdate(IdFasc, ref StringToUpdate));
            QRY.AppendLine(Libreria.GetSqlUpdate(Attestazione, ref StringToUpdate));
            QRY.AppendLine(Libreria.GetSqlUpdate(SenderId, ref StringToUpdate));
            QRY.AppendLine(Libreria.GetSqlUpdate(AnnoRuolo, ref StringToUpdate));
            QRY.AppendLine(Libreria.GetSqlUpdate(NumeroRuolo, ref StringToUpdate));
            QRY.AppendLine(Libreria.GetSqlUpdate(Ruolo, ref StringToUpdate));
            QRY.AppendLine(Libreria.GetSqlUpdate(Subprocedimento, ref StringToUpdate));
            QRY.AppendLine(Libreria.GetSqlUpdate(CodiceUfficio, ref StringToUpdate));
            QRY.AppendLine(Libreria.GetSqlUpdate(DescrizioneUfficio, ref StringToUpdate));
            QRY.AppendLine(Libreria.GetSqlUpdate(CodiceSezione, ref StringToUpdate));
            QRY.AppendLine(Libreria.GetSqlUpdate(AnnoSentenza, ref StringToUpdate));
            QRY.AppendLine(Libreria.GetSqlUpdate(NumeroSentenza, ref StringToUpdate));
            QRY.AppendLine(Libreria.GetSqlUpdate(Sentenza, ref StringToUpdate));
            QRY.AppendLine(Libreria.GetSqlUpdate(CodiceOggetto, ref StringToUpdate));
            QRY.AppendLine(Libreria.GetSqlUpdate(CodiceStato, ref StringToUpdate));
            QRY.AppendLine(Libreria.GetSqlUpdate(NomeGiudice, ref StringToUpdate));
            QRY.AppendLine(Libreria.GetSqlUpdate(Parte, ref StringToUpdate));
            QRY.AppendLine(Libreria.GetSqlUpdate(Controparte, ref StringToUpdate));
            QRY.AppendLine(Libreria.GetSqlUpdate(DataUltimaModifica, ref StringToUpdate));
            QRY.AppendLine(Libreria.GetSqlUpdate(CodiceRuolo, ref StringToUpdate));
            QRY.AppendLine(Libreria.GetSqlUpdate(CfGiudice, ref StringToUpdate));
            QRY.AppendLine(Libreria.GetSqlUpdate(GradoGiudizio, ref StringToUpdate));
            QRY.AppendLine(Libreria.GetSqlUpdate(TipoDocumento, ref StringToUpdate));
            QRY.AppendLine(Libreria.GetSqlUpdate(TipoContenuto, ref StringToUpdate));
            QRY.AppendLine(Libreria.GetSqlUpdate(SenderName, ref StringToUpdate));
            QRY.AppendLine(Libreria.GetSqlUpdate(Tag, ref StringToUpdate));
            QRY.AppendLine(Libreria.GetSqlUpdate(Nota, ref StringToUpdate));
            QRY.AppendLine(Libreria.GetSqlUpdate(Proprietario, ref StringToUpdate));
            QRY.AppendLine(Libreria.GetSqlUpdate(DataIns, ref StringToUpdate));
            QRY.AppendLine(Libreria.GetSqlUpdate(DataMod, ref StringToUpdate));

            return QRY.ToString();
        }

        /// <summary>
        /// Metodo che effettua l'update dei campi specificati dove il campo specificato.
        /// </summary>
        public void Update(int idrecord)
        {
            // If every line from GetStringaUpdate is blank, the method returns without running any
            // command. Otherwise those lines follow SET as returned, and the WHERE picks the row
            // by key. For idrecord 42 this gives UPDATE GiuriArchivio, SET followed by the lines,
            // WHERE, (IdGiuriArchivio = 42).
            string StringToUpdate = "";
            string sql = "";
            StringToUpdate = GetStringaUpdate();
            if (StringToUpdate.Trim().Length == 0)
            {
                return;
            }

            sql = " UPDATE " + _tabellaDB + Environment.NewLine;
            sql = sql + " SET " + StringToUpdate + Environment.NewLine;
            sql = sql + " WHERE " + Environment.NewLine;
            sql = sql + "(";
            sql = sql + IdGiuriArchivio.Field + " = " + idrecord;
            sql = sql + ")";
            // ExecuteNonQuery requires the connection to be open already, because the command does
            // not open it the way the adapter fill does. The using block disposes only the
            // command, not the shared connection.
            using (OleDbCommand cmd = new OleDbCommand(sql, Database.Connection))
            {
                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Metodo che effettua la cancellazione su GiuriArchivio del record specificato
        /// </summary>
        public void Delete(int idrecord)
        {
            // Removes the rows whose key equals idrecord, e.g. 42 gives DELETE FROM GiuriArchivio
            // WHERE IdGiuriArchivio = 42. The loaded dataset and fields are left as they are, so a
            // new select is needed to see the change.
            string sql = "";
            sql = " DELETE FROM " + _tabellaDB + Environment.NewLine;
            sql = sql + " WHERE " + Environment.NewLine;
            sql = sql + IdGiuriArchivio.Field + " = " + idrecord;
            // As in Update, the connection must already be open for ExecuteNonQuery to run.
            using (OleDbCommand cmd = new OleDbCommand(sql, Database.Connection))
            {
                cmd.ExecuteNonQuery();
            }
        }
        /// <summary>
        /// Metodo che effettua l'insert sulla tabella GiuriArchivio dei campi valorizzati sulla classe
        /// </summary>
        public void Insert()
        {
            string sql = "";

            // The column list leaves out IdGiuriArchivio, so the database assigns the key. It
            // lists the other 32 columns in the same order as the VALUES block, so a column added
            // to one list must go in at the same position in the other.
            sql = sql + "INSERT INTO " + _tabellaDB + Environment.NewLine;
            sql = sql + " ( " + Environment.NewLine;
            sql = sql + CodiceUtente.Field + "," + Environment.NewLine;
            sql = sql + IdAtto.Field + "," + Environment.NewLine;
            sql = sql + IdFasc.Field + "," + Environment.NewLine;
            sql = sql + Attestazione.Field + "," + Environment.NewLine;
            sql = sql + SenderId.Field + "," + Environment.NewLine;
            sql = sql + AnnoRuolo.Field + "," + Environment.NewLine;
            sql = sql + NumeroRuolo.Field + "," + Environment.NewLine;
            sql = sql + Ruolo.Field + "," + Environment.NewLine;
            sql = sql + Subprocedimento.Field + "," + Environment.NewLine;
            sql = sql + CodiceUfficio.Field + "," + Environment.NewLine;
            sql = sql + DescrizioneUfficio.Field + "," + Environment.NewLine;
            sql = sql + CodiceSezione.Field + "," + Environment.NewLine;
            sql = sql + AnnoSentenza.Field + "," + Environment.NewLine;
            sql = sql + NumeroSentenza.Field + "," + Environment.NewLine;
            sql = sql + Sentenza.Field + "," + Environment.NewLine;
            sql = sql + CodiceOggetto.Field + "," + Environment.NewLine;
            sql = sql + CodiceStato.Field + "," + Environment.NewLine;
            sql = sql + NomeGiudice.Field + "," + Environment.NewLine;
            sql = sql + Parte.Field + "," + Environment.NewLine;
            sql = sql + Controparte.Field + "," + Environment.NewLine;
            sql = sql + DataUltimaModifica.Field + "," + Environment.NewLine;
            sql = sql + CodiceRuolo.Field + "," + Environment.NewLine;
            sql = sql + CfGiudice.Field + "," + Environment.NewLine;
            sql = sql + GradoGiudizio.Field + "," + Environment.NewLine;
            sql = sql + TipoDocumento.Field + "," + Environment.NewLine;
            sql = sql + TipoContenuto.Field + "," + Environment.NewLine;
            sql = sql + SenderName.Field + "," + Environment.NewLine;
            sql = sql + Tag.Field + "," + Environment.NewLine;
            sql = sql + Nota.Field + "," + Environment.NewLine;
            sql = sql + Proprietario.Field + "," + Environment.NewLine;
            sql = sql + DataIns.Field + "," + Environment.NewLine;
            sql = sql + DataMod.Field + Environment.NewLine;
            sql = sql + " ) " + Environment.NewLine;

            sql = sql + " VALUES " + Environment.NewLine;

            sql = sql + " ( " + Environment.NewLine;
            // Each value is the field's ValueSql placed as is, so any quoting or formatting in the
            // statement is whatever ValueSql supplies; the last entry has no trailing comma,
            // matching the column list.
            sql = sql + CodiceUtente.ValueSql + "," + Environment.NewLine;
            sql = sql + IdAtto.ValueSql + "," + Environment.NewLine;
            sql = sql + IdFasc.ValueSql + "," + Environment.NewLine;
            sql = sql + Attestazione.ValueSql + "," + Environment.NewLine;
            sql = sql + SenderId.ValueSql + "," + Environment.NewLine;
            sql = sql + AnnoRuolo.ValueSql + "," + Environment.NewLine;
            sql = sql + NumeroRuolo.ValueSql + "," + Environment.NewLine;
            sql = sql + Ruolo.ValueSql + "," + Environment.NewLine;
            sql = sql + Subprocedimento.ValueSql + "," + Environment.NewLine;
            sql = sql + CodiceUfficio.ValueSql + "," + Environment.NewLine;
            sql = sql + DescrizioneUfficio.ValueSql + "," + Environment.NewLine;
            sql = sql + CodiceSezione.ValueSql + "," + Environment.NewLine;
            sql = sql + AnnoSentenza.ValueSql + "," + Environment.NewLine;
            sql = sql + NumeroSentenza.ValueSql + "," + Environment.NewLine;
            sql = sql + Sentenza.ValueSql + "," + Environment.NewLine;
            sql = sql + CodiceOggetto.ValueSql + "," + Environment.NewLine;
            sql = sql + CodiceStato.ValueSql + "," + Environment.NewLine;
            sql = sql + NomeGiudice.ValueSql + "," + Environment.NewLine;
            sql = sql + Parte.ValueSql + "," + Environment.NewLine;
            sql = sql + Controparte.ValueSql + "," + Environment.NewLine;
            sql = sql + DataUltimaModifica.ValueSql + "," + Environment.NewLine;
            sql = sql + CodiceRuolo.ValueSql + "," + Environment.NewLine;
            sql = sql + CfGiudice.ValueSql + "," + Environment.NewLine;
            sql = sql + GradoGiudizio.ValueSql + "," + Environment.NewLine;
            sql = sql + TipoDocumento.ValueSql + "," + Environment.NewLine;
            sql = sql + TipoContenuto.ValueSql + "," + Environment.NewLine;
            sql = sql + SenderName.ValueSql + "," + Environment.NewLine;
            sql = sql + Tag.ValueSql + "," + Environment.NewLine;
            sql = sql + Nota.ValueSql + "," + Environment.NewLine;
            sql = sql + Proprietario.ValueSql + "," + Environment.NewLine;
            sql = sql + DataIns.ValueSql + "," + Environment.NewLine;
            sql = sql + DataMod.ValueSql + Environment.NewLine;
            sql = sql + " ) " + Environment.NewLine;

            // Both statements run on one command and therefore on one connection, which has to be
            // open already. @@Identity is read on that same connection right after the insert.
            using (OleDbCommand cmd = new OleDbCommand(sql, Database.Connection))
            {
                cmd.ExecuteNonQuery();

                cmd.CommandText = "SELECT @@Identity";
                // ExecuteScalar returns an object, and the cast to int unboxes it, so the provider
                // must return the identity as an Int32. The value is stored in IdGiuriArchivio so
                // the caller can pass the new key to Update or Delete.
                IdGiuriArchivio.Value = (int)cmd.ExecuteScalar();
            }
        }
    }

}
