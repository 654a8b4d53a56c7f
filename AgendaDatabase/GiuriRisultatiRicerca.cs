/*
 * Reads and writes one table of search results through an in-memory cursor, with one typed field
 * object per column holding its name, size and current value. Select, Select by request id and
 * SelectWhere build SQL text, and FillDataTable runs it into a private DataSet, moves the cursor
 * to the first row and copies that row into the fields. Setting Row moves the cursor and reloads
 * the fields, and EOF reports when it has passed the last row. Insert, Update and Delete build
 * statements from the field values or the given keys and run them at once on Database.Connection,
 * which must be assigned before any of these calls.
 */
using System;
using System.Text;
using System.Data;
using System.Data.OleDb;

namespace AgendaDatabase
{
  /// <summary>
  /// Instances keep state between calls: the loaded rows, the cursor position and the Top limit all
  /// persist, so each Select replaces the previous result and moves the cursor back to its first
  /// row.
  /// </summary>
  public class GiuriRisultatiRicerca
  {

    /// <summary>
    /// Serves two roles: it is the table name written into every statement, and the name of the
    /// DataTable inside the dataset, which RowCount and ValorizzaCampi look up.
    /// </summary>
    private static string _tabellaDB = "giuriRisultatiRicerca";
    /// <summary>
    /// Every query and command reads Connection from here, so a null Database, the constructor
    /// default, makes those calls fail.
    /// </summary>
    public Database Database;
    /// <summary>
    /// Each field object carries the column name in Field, which is used to build column lists and
    /// WHERE clauses, and maxLength for text columns.
    /// </summary>
    public DataTypes.FieldString IdRichiesta { get; set; } = new DataTypes.FieldString { Field = "idRichiesta", maxLength = 15};
    /// <summary>
    /// Together with IdRichiesta, this forms the key used by Update and by the two-argument Delete.
    /// </summary>
    public DataTypes.FieldLong Riga { get; set; } = new DataTypes.FieldLong { Field = "riga"};
    public DataTypes.FieldString IdAtto { get; set; } = new DataTypes.FieldString { Field = "idAtto", maxLength = 20};
    public DataTypes.FieldString IdFasc { get; set; } = new DataTypes.FieldString { Field = "idFasc", maxLength = 20};
    public DataTypes.FieldDateTime Attestazione { get; set; } = new DataTypes.FieldDateTime { Field = "attestazione"};
    public DataTypes.FieldString SenderId { get; set; } = new DataTypes.FieldString { Field = "senderId", maxLength = 20};
    public DataTypes.FieldLong AnnoRuolo { get; set; } = new DataTypes.FieldLong { Field = "annoRuolo"};
    public DataTypes.FieldLong NumeroRuolo { get; set; } = new DataTypes.FieldLong { Field = "numeroRuolo"};
    public DataTypes.FieldString Ruolo { get; set; } = new DataTypes.FieldString { Field = "ruolo", maxLength = 25};
    public DataTypes.FieldString Subprocedimento { get; set; } = new DataTypes.FieldString { Field = "subprocedimento", maxLength = 20};
    public DataTypes.FieldString CodiceUfficio { get; set; } = new DataTypes.FieldString { Field = "codiceUfficio", maxLength = 20};
    public DataTypes.FieldString DescrizioneUfficio { get; set; } = new DataTypes.FieldString { Field = "descrizioneUfficio", maxLength = 255};
    public DataTypes.FieldString CodiceSezione { get; set; } = new DataTypes.FieldString { Field = "codiceSezione", maxLength = 10};
    public DataTypes.FieldLong AnnoSentenza { get; set; } = new DataTypes.FieldLong { Field = "annoSentenza"};
    public DataTypes.FieldLong NumeroSentenza { get; set; } = new DataTypes.FieldLong { Field = "numeroSentenza"};
    public DataTypes.FieldString Sentenza { get; set; } = new DataTypes.FieldString { Field = "sentenza", maxLength = 25};
    public DataTypes.FieldString CodiceOggetto { get; set; } = new DataTypes.FieldString { Field = "codiceOggetto", maxLength = 20};
    public DataTypes.FieldString CodiceStato { get; set; } = new DataTypes.FieldString { Field = "codiceStato", maxLength = 5};
    public DataTypes.FieldString NomeGiudice { get; set; } = new DataTypes.FieldString { Field = "nomeGiudice", maxLength = 255};
    public DataTypes.FieldString Parte { get; set; } = new DataTypes.FieldString { Field = "parte", maxLength = 255};
    public DataTypes.FieldString Controparte { get; set; } = new DataTypes.FieldString { Field = "controparte", maxLength = 255};
    public DataTypes.FieldDateTime DataUltimaModifica { get; set; } = new DataTypes.FieldDateTime { Field = "dataUltimaModifica"};
    public DataTypes.FieldString CodiceRuolo { get; set; } = new DataTypes.FieldString { Field = "codiceRuolo", maxLength = 5};
    public DataTypes.FieldString CfGiudice { get; set; } = new DataTypes.FieldString { Field = "cfGiudice", maxLength = 20};
    public DataTypes.FieldString GradoGiudizio { get; set; } = new DataTypes.FieldString { Field = "gradoGiudizio", maxLength = 5};
    public DataTypes.FieldString TipoDocumento { get; set; } = new DataTypes.FieldString { Field = "tipoDocumento", maxLength = 5};
    public DataTypes.FieldString TipoContenuto { get; set; } = new DataTypes.FieldString { Field = "tipoContenuto", maxLength = 20};
    public DataTypes.FieldString SenderName { get; set; } = new DataTypes.FieldString { Field = "senderName", maxLength = 255};
    /// <summary>
    /// The dataset is reused for every Select: FillDataTable empties it first so old rows do not
    /// mix with new ones.
    /// </summary>
    private DataSet _dataset = new DataSet("ds" + _tabellaDB);
    /// <summary>
    /// The cursor is counted from 1: FillDataTable sets it to 1 for the first row, and EOF compares
    /// it with RowCount.
    /// </summary>
    private Int32 _row = 0;
    /// <summary>
    /// When greater than zero, every Select form adds "TOP n" right after SELECT. For example, Top
    /// = 10 gives "SELECT TOP 10". Zero or a negative value means no limit, and the value stays in
    /// force for later calls until it is reset.
    /// </summary>
    public Int64 Top = 0;
    /// <summary>
    /// Database may be left null here and assigned later through the public field, but it must be
    /// set before the first query.
    /// </summary>
    public GiuriRisultatiRicerca(Database database = null)
    {
      Database = database;
    }

    /// <summary>
    /// Exposes the same name used in the SQL, so callers can refer to the table without repeating
    /// the string.
    /// </summary>
    public string Tabella
    {
      get { return _tabellaDB; }
    }


    /// <summary>
    /// Reading Row only returns the position, while writing it also reloads every field from that
    /// row.
    /// </summary>
    public int Row
    {
      get { return _row; }

      set
      {
        _row = value;
        // Values below 1 are raised to 1, so Row = 0 or Row = -5 both land on the first row. There
        // is no upper bound here; EOF is what reports a position past the end.
        if (_row < 1)
        {
          _row = 1;
        }
        // Assigning Row therefore has a side effect: every field is cleared and then refilled from
        // the new position.
        this.ValorizzaCampi();
      }
    }
    /// <summary>
    /// This needs a prior Select. The table named after _tabellaDB only exists in the dataset once
    /// Fill has created it.
    /// </summary>
    public int RowCount
    {
      get { return _dataset.Tables[_tabellaDB].Rows.Count; }
    }

    /// <summary>
    /// Resets all 28 field objects. ValorizzaCampi and FillDataTable call it so that values from an
    /// earlier row are not left behind.
    /// </summary>
    public void ClearFields()
    {
      IdRichiesta.Clear();
      Riga.Clear();
      IdAtto.Clear();
      IdFasc.Clear();
      Attestazione.Clear();
      SenderId.Clear();
      AnnoRuolo.Clear();
      NumeroRuolo.Clear();
      Ruolo.Clear();
      Subprocedimento.Clear();
      CodiceUfficio.Clear();
      DescrizioneUfficio.Clear();
      CodiceSezione.Clear();
      AnnoSentenza.Clear();
      NumeroSentenza.Clear();
      Sentenza.Clear();
      CodiceOggetto.Clear();
      CodiceStato.Clear();
      NomeGiudice.Clear();
      Parte.Clear();
      Controparte.Clear();
      DataUltimaModifica.Clear();
      CodiceRuolo.Clear();
      CfGiudice.Clear();
      GradoGiudizio.Clear();
      TipoDocumento.Clear();
      TipoContenuto.Clear();
      SenderName.Clear();
    }

    /// <summary>
    /// With three rows loaded, EOF is false for Row 1 to 3 and true from Row 4. After an empty
    /// result, _row is 1 and RowCount is 0, so it is true at once, which suits a loop that tests
    /// EOF before reading.
    /// </summary>
    public bool EOF()
    {
      if (_row > RowCount)
      {
        return true;
      }
      return false;
    }

    /// <summary>
    /// Copies the current row into the fields. Each property is replaced by whatever
    /// ReadDataTableValue returns for the row at _row and that field's column.
    /// </summary>
    private void ValorizzaCampi()
    {
      // Clearing first gives every row a clean starting point before the 28 reads below.
      this.ClearFields();
      // All reads use the same table and the same _row, so the cursor must already point at the
      // intended row when this runs.
      IdRichiesta = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, IdRichiesta);
      Riga = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, Riga);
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
    }

    /// <summary>
    /// This is the one place where queries are executed. All three Select forms end here with
    /// finished SQL text.
    /// </summary>
    private void FillDataTable(string sql)
    {    
      // The adapter opens Database.Connection itself when it is closed and restores that state
      // after Fill. This is unlike the commands in Insert, Update and Delete, which need it
      // already open.
      OleDbDataAdapter da = new OleDbDataAdapter(sql, Database.Connection);
      // The cursor is reset before filling, so after any Select, Row is 1 whether or not rows came
      // back.
      _row = 1;
      // DataSet.Clear removes the rows of every table but keeps the tables. Without this step,
      // Fill would add the new result after the old one.
      this._dataset.Clear();
      // On the first call, Fill creates the table named _tabellaDB in the dataset. Later calls
      // refill that same table.
      da.Fill(this._dataset, _tabellaDB);
      this.ClearFields();
      // On an empty result the fields stay cleared and are not read, because there is no row 1 to
      // read.
      if (_dataset.Tables[_tabellaDB].Rows.Count > 0)
      {
        this.ValorizzaCampi();
      }
    }

    /// <summary>
    /// All three arguments must be non-null, since each is trimmed. Pass an empty string to use
    /// every column, no filter or no ordering. The where and orderby texts go into the SQL as
    /// given.
    /// </summary>
    public void SelectWhere(string fields, string where, string orderby)
    {
      // A blank field list becomes "*", so every column is returned.
      if (fields.Trim().Length == 0)
      {
        fields = "*";
      }
      // The WHERE and ORDER BY keywords are only added to non-blank text. For example, "riga = 1"
      // becomes " WHERE riga = 1", while blank text stays blank and only adds an empty line.
      if (where.Trim().Length > 0)
      {
        where = " WHERE " + where;
      }
      if (orderby.Trim().Length > 0)
      {
        orderby = " ORDER BY " + orderby;
      };
      StringBuilder sb = new StringBuilder("SELECT ");
      // "SELECT " plus AppendLine("TOP 10") gives "SELECT TOP 10" followed by a line break, and
      // the field list starts on the next line.
      if (Top > 0)
      {
        sb.AppendLine("TOP " + Top.ToString());
      };
      sb.AppendLine(fields);
      sb.AppendLine(" FROM " + _tabellaDB);
      sb.AppendLine(where);
      sb.AppendLine(orderby);
      // With Top = 0, fields "", where "riga = 2" and orderby "" the text is "SELECT *", " FROM
      // giuriRisultatiRicerca", " WHERE riga = 2" on separate lines.
      FillDataTable(sb.ToString());
    }

    /// <summary>
    /// Loads the whole table, or its first Top rows when Top is above zero. The fields argument
    /// follows the same blank-means-star rule as SelectWhere.
    /// </summary>
    public void Select(string fields)
    {
      if (fields.Trim().Length == 0)
      {
        fields = "*";
      };
      StringBuilder sb = new StringBuilder("SELECT ");
      if (Top > 0)
      {
        sb.AppendLine("TOP " + Top.ToString());
      };
      sb.AppendLine(fields);
      sb.AppendLine(" FROM " + _tabellaDB);
      FillDataTable(sb.ToString());
    }

    /// <summary>
    /// Loads every line of one request. The value goes through Libreria.GetSqlString before it is
    /// placed after the column name, so it is compared as a string.
    /// </summary>
    public void Select(string fields, string idrichiesta)
    {
      if (fields.Trim().Length == 0)
      {
        fields = "*";
      }
      StringBuilder sb = new StringBuilder("SELECT ");
      if (Top > 0)
      {
        sb.AppendLine("TOP " + Top.ToString());
      };
      sb.AppendLine(fields);
      sb.AppendLine(" FROM " + _tabellaDB);
      sb.AppendLine(" WHERE ");
      sb.AppendLine(" ( ");
      // The column name comes from the IdRichiesta field object, so a renamed column only needs
      // changing in its Field value.
      sb.AppendLine(this.IdRichiesta.Field + " = " + Libreria.GetSqlString(idrichiesta));
      sb.AppendLine(" ) ");
      FillDataTable(sb.ToString());
    }

    /// <summary>
    /// Builds the SET list for Update from all 28 fields, in declaration order. The result is the
    /// text of the returned StringBuilder, not the updatefields variable passed by reference.
    /// </summary>
    private string GetStringaUpdate()
    {
      StringBuilder sb = new StringBuilder("");
      string updatefields = "";
      // Each call adds its own line, even an empty one, so the result contains line breaks even
      // when no field contributes anything.
      sb.AppendLine(Libreria.GetSqlUpdate(this.IdRichiesta, ref updatefields));
      sb.AppendLine(Libreria.GetSqlUpdate(this.Riga, ref updatefields));
      sb.AppendLine(Libreria.GetSqlUpdate(this.IdAtto, ref updatefields));
      sb.AppendLine(Libreria.GetSqlUpdate(this.IdFasc, ref updatefields));
      sb.AppendLine(Libreria.GetSqlUpdate(this.Attestazione, ref updatefields));
      sb.AppendLine(Libreria.GetSqlUpdate(this.SenderId, ref updatefields));
      sb.AppendLine(Libreria.GetSqlUpdate(this.AnnoRuolo, ref updatefields));
      sb.AppendLine(Libreria.GetSqlUpdate(this.NumeroRuolo, ref updatefields));
      sb.AppendLine(Libreria.GetSqlUpdate(this.Ruolo, ref updatefields));
      sb.AppendLine(Libreria.GetSqlUpdate(this.Subprocedimento, ref updatefields));
      sb.AppendLine(Libreria.GetSqlUpdate(this.CodiceUfficio, ref updatefields));
      sb.AppendLine(Libreria.GetSqlUpdate(this.DescrizioneUfficio, ref updatefields));
      sb.AppendLine(Libreria.GetSqlUpdate(this.CodiceSezione, ref updatefields));
      sb.AppendLine(Libreria.GetSqlUpdate(this.AnnoSentenza, ref updatefields));
      sb.AppendLine(Libreria.GetSqlUpdate(this.NumeroSentenza, ref updatefields));
      sb.AppendLine(Libreria.GetSqlUpdate(this.Sentenza, ref updatefields));
      sb.AppendLine(Libreria.GetSqlUpdate(this.CodiceOggetto, ref updatefields));
      sb.AppendLine(Libreria.GetSqlUpdate(this.CodiceStato, ref updatefields));
      sb.AppendLine(Libreria.GetSqlUpdate(this.NomeGiudice, ref updatefields));
      sb.AppendLine(Libreria.GetSqlUpdate(this.Parte, ref updatefields));
      sb.AppendLine(Libreria.GetSqlUpdate(this.Controparte, ref updatefields));
      sb.AppendLine(Libreria.GetSqlUpdate(this.DataUltimaModifica, ref updatefields));
      sb.AppendLine(Libreria.GetSqlUpdate(this.CodiceRuolo, ref updatefields));
      sb.AppendLine(Libreria.GetSqlUpdate(this.CfGiudice, ref updatefields));
      sb.AppendLine(Libreria.GetSqlUpdate(this.GradoGiudizio, ref updatefields));
      sb.AppendLine(Libreria.GetSqlUpdate(this.TipoDocumento, ref updatefields));
      sb.AppendLine(Libreria.GetSqlUpdate(this.TipoContenuto, ref updatefields));
      sb.AppendLine(Libreria.GetSqlUpdate(this.SenderName, ref updatefields));
      // If every GetSqlUpdate call returns an empty string, this text holds only line breaks, and
      // Trim in Update reduces it to empty.
      return sb.ToString();
    }

    /// <summary>
    /// Changes the single row matching both idrichiesta and riga, writing the SET text built from
    /// the current field values.
    /// </summary>
    public void Update(string idrichiesta, int riga)
    {

      string updatefields = "";
      string query = "";
      updatefields = GetStringaUpdate();
      // When GetStringaUpdate produced nothing but whitespace, the method returns without running
      // any statement.
      if (updatefields.Trim().Length == 0)
      {
        return;
      }
      query = " UPDATE " + _tabellaDB + Environment.NewLine;
      query = query + " SET " + updatefields + Environment.NewLine;
      query = query + " WHERE " + Environment.NewLine;
      query = query + "(";
      // The key values come from the arguments, not from the IdRichiesta and Riga fields. This
      // lets a row be targeted whatever the fields currently hold. riga is written as a plain
      // integer.
      query = query + IdRichiesta.Field + " = " + Libreria.GetSqlString(idrichiesta) + " AND ";
      query = query + Riga.Field + " = " + riga;
      query = query + ")";
      
      // ExecuteNonQuery needs Database.Connection to be open already. The command is disposed by
      // the using block, but the connection is not.
      using (OleDbCommand command = new OleDbCommand(query, Database.Connection))
      {
        command.ExecuteNonQuery();
      }
    }

    /// <summary>
    /// Removes every row of the given request, whatever its riga, in one statement.
    /// </summary>
    public void Delete(string idrichiesta)
    {
      string query = "";
      query = " DELETE FROM " + _tabellaDB + Environment.NewLine;
      query = query + " WHERE " + Environment.NewLine;
      // Uses the same GetSqlString treatment as Select by request id, so the two match the same
      // rows for the same value.
      query = query + this.IdRichiesta.Field + " = " + Libreria.GetSqlString(idrichiesta);
      using (OleDbCommand cmd = new OleDbCommand(query, Database.Connection))
      {
        cmd.ExecuteNonQuery();
      }
    }

    /// <summary>
    /// Removes only the one row of the request whose riga equals the argument. The key is built the
    /// same way as in Update.
    /// </summary>
    public void Delete(string idrichiesta, int riga)
    {
      string query = "";
      query = " DELETE FROM " + _tabellaDB + Environment.NewLine;
      query = query + " WHERE " + Environment.NewLine;
      query = query + "(";
      query = query + IdRichiesta.Field + " = " + Libreria.GetSqlString(idrichiesta) + " AND ";
      query = query + Riga.Field + " = " + riga;
      query = query + ")";
      using (OleDbCommand cmd = new OleDbCommand(query, Database.Connection))
      {
        cmd.ExecuteNonQuery();
      }
    }

    /// <summary>
    /// Inserisce un record nel database.
    /// </summary>
    public void Insert()
    {
      // Builds one INSERT with all 28 columns. The column list and the VALUES list are written in
      // the same order, so adding or moving a column means changing both in step.
      string query = "";
      query = query + "INSERT INTO " + _tabellaDB + Environment.NewLine;
      query = query + " ( " + Environment.NewLine;
      query = query + this.IdRichiesta.Field + "," + Environment.NewLine;
      query = query + this.Riga.Field + "," + Environment.NewLine;
      query = query + this.IdAtto.Field + "," + Environment.NewLine;
      query = query + this.IdFasc.Field + "," + Environment.NewLine;
      query = query + this.Attestazione.Field + "," + Environment.NewLine;
      query = query + this.SenderId.Field + "," + Environment.NewLine;
      query = query + this.AnnoRuolo.Field + "," + Environment.NewLine;
      query = query + this.NumeroRuolo.Field + "," + Environment.NewLine;
      query = query + this.Ruolo.Field + "," + Environment.NewLine;
      query = query + this.Subprocedimento.Field + "," + Environment.NewLine;
      query = query + this.CodiceUfficio.Field + "," + Environment.NewLine;
      query = query + this.DescrizioneUfficio.Field + "," + Environment.NewLine;
      query = query + this.CodiceSezione.Field + "," + Environment.NewLine;
      query = query + this.AnnoSentenza.Field + "," + Environment.NewLine;
      query = query + this.NumeroSentenza.Field + "," + Environment.NewLine;
      query = query + this.Sentenza.Field + "," + Environment.NewLine;
      query = query + this.CodiceOggetto.Field + "," + Environment.NewLine;
      query = query + this.CodiceStato.Field + "," + Environment.NewLine;
      query = query + this.NomeGiudice.Field + "," + Environment.NewLine;
      query = query + this.Parte.Field + "," + Environment.NewLine;
      query = query + this.Controparte.Field + "," + Environment.NewLine;
      query = query + this.DataUltimaModifica.Field + "," + Environment.NewLine;
      query = query + this.CodiceRuolo.Field + "," + Environment.NewLine;
      query = query + this.CfGiudice.Field + "," + Environment.NewLine;
      query = query + this.GradoGiudizio.Field + "," + Environment.NewLine;
      query = query + this.TipoDocumento.Field + "," + Environment.NewLine;
      query = query + this.TipoContenuto.Field + "," + Environment.NewLine;
      // The last column and the last value have no trailing comma. This keeps the lists valid, and
      // any new column added after it must put the comma back on this line.
      query = query + this.SenderName.Field + Environment.NewLine;
      query = query + " ) " + Environment.NewLine;
      query = query + " VALUES " + Environment.NewLine;
      query = query + " ( " + Environment.NewLine;
      // Each ValueSql provides the field's current value as SQL text, so the fields must be filled
      // in before calling Insert.
      query = query + this.IdRichiesta.ValueSql + "," + Environment.NewLine;
      query = query + this.Riga.ValueSql + "," + Environment.NewLine;
      query = query + this.IdAtto.ValueSql + "," + Environment.NewLine;
      query = query + this.IdFasc.ValueSql + "," + Environment.NewLine;
      query = query + this.Attestazione.ValueSql + "," + Environment.NewLine;
      query = query + this.SenderId.ValueSql + "," + Environment.NewLine;
      query = query + this.AnnoRuolo.ValueSql + "," + Environment.NewLine;
      query = query + this.NumeroRuolo.ValueSql + "," + Environment.NewLine;
      query = query + this.Ruolo.ValueSql + "," + Environment.NewLine;
      query = query + this.Subprocedimento.ValueSql + "," + Environment.NewLine;
      query = query + this.CodiceUfficio.ValueSql + "," + Environment.NewLine;
      query = query + this.DescrizioneUfficio.ValueSql + "," + Environment.NewLine;
      query = query + this.CodiceSezione.ValueSql + "," + Environment.NewLine;
      query = query + this.AnnoSentenza.ValueSql + "," + Environment.NewLine;
      query = query + this.NumeroSentenza.ValueSql + "," + Environment.NewLine;
      query = query + this.Sentenza.ValueSql + "," + Environment.NewLine;
      query = query + this.CodiceOggetto.ValueSql + "," + Environment.NewLine;
      query = query + this.CodiceStato.ValueSql + "," + Environment.NewLine;
      query = query + this.NomeGiudice.ValueSql + "," + Environment.NewLine;
      query = query + this.Parte.ValueSql + "," + Environment.NewLine;
      query = query + this.Controparte.ValueSql + "," + Environment.NewLine;
      query = query + this.DataUltimaModifica.ValueSql + "," + Environment.NewLine;
      query = query + this.CodiceRuolo.ValueSql + "," + Environment.NewLine;
      query = query + this.CfGiudice.ValueSql + "," + Environment.NewLine;
      query = query + this.GradoGiudizio.ValueSql + "," + Environment.NewLine;
      query = query + this.TipoDocumento.ValueSql + "," + Environment.NewLine;
      query = query + this.TipoContenuto.ValueSql + "," + Environment.NewLine;
      query = query + this.SenderName.ValueSql + Environment.NewLine;
      query = query + " ) " + Environment.NewLine;
      // Runs on the shared connection without a transaction, and like Update and Delete it expects
      // the connection to be open.
      using (OleDbCommand cmd = new OleDbCommand(query, Database.Connection))
      {
        cmd.ExecuteNonQuery();
      }
    }
  }
}
