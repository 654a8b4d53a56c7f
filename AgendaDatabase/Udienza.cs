/*
 * Maps rows of the Udienza table to typed field objects and builds OLE DB SQL text to select,
 * insert, update and delete them. A select method composes a SELECT statement. FillDataTable then
 * loads the result into a private DataSet and copies the first row into the fields. Setting Row
 * copies another row, and EOF reports when Row has passed the last one. Insert, Update and Delete
 * work from the current field values or a given key and run a command directly. Every query uses
 * Database.Connection, so Database must be set before any of them runs.
 */
using System;
using System.Data;
using System.Data.OleDb;
using static AgendaDatabase.DataTypes;

namespace AgendaDatabase {
  public class Udienza {
    /// <summary>
    /// Table name shared by every instance; it names the DataSet, the DataTable filled by selects
    /// and the table in every SQL statement.
    /// </summary>
    private static String _tabellaDB = "Udienza";

    private DataSet _dataset = new DataSet("ds" + _tabellaDB);
    /// <summary>
    /// ID_Udienza is the key: the key lookup, Update and Delete filter on it, while Insert and the
    /// update list leave it out and Insert fills it afterwards from the generated identity.
    /// </summary>
    private FieldLong _idUdienza = new FieldLong() { Field = "ID_Udienza" };
    private FieldLong _idScadenza = new FieldLong() { Field = "ID_Scadenza" };
    private FieldDateTime _dataProvenienza = new FieldDateTime() { Field = "DataProvenienza" };
    private FieldDateTime _dataSuccessiva = new FieldDateTime() { Field = "DataSuccessiva" };
    private FieldString _adempimento = new FieldString() { Field = "Adempimento", maxLength = 0 };
    /// <summary>
    /// The brackets quote the column name as an identifier, and the whole string, brackets
    /// included, is what goes into the generated SQL.
    /// </summary>
    private FieldString _note = new FieldString() { Field = "[Note]", maxLength = 0 };
    private FieldString _provvedimento = new FieldString() { Field = "Provvedimento", maxLength = 0 };
    private FieldLong _idForoPratica = new FieldLong() { Field = "ID_ForoPratica" };
    private FieldString _autorita = new FieldString() { Field = "Autorita", maxLength = 200 };
    private FieldString _campoTesto1 = new FieldString() { Field = "CampoTesto1", maxLength = 255 };
    private FieldLong _campoNumerico1 = new FieldLong() { Field = "CampoNumerico1" };
    
    public Database Database;
    /// <summary>
    /// When greater than zero, every select adds TOP with this value; zero or a negative value
    /// returns all matching rows.
    /// </summary>
    public Int64 Top;

    /// <summary>
    /// Current 1-based position in the filled table; FillDataTable resets it to 1 on every select.
    /// </summary>
    private Int32 _row;

    /// <summary>
    /// Database may be left null here, but it must be assigned before any query or command runs,
    /// since each one reads its Connection.
    /// </summary>
    public Udienza(Database database = null) {
      this.Database = database;
    }

    public String Tabella {
      get { return _tabellaDB; }
    }
    public FieldLong IDUdienza {
        get { return _idUdienza; }
        set { _idUdienza = value; }
    }

    public FieldLong IDScadenza {
        get { return _idScadenza; }
        set { _idScadenza = value; }
    }

    public FieldDateTime DataProvenienza {
        get { return _dataProvenienza; }
        set { _dataProvenienza = value; }
    }

    public FieldDateTime DataSuccessiva {
        get { return _dataSuccessiva; }
        set { _dataSuccessiva = value; }
    }

    public FieldString Adempimento {
        get { return _adempimento; }
        set { _adempimento = value; }
    }

    public FieldString Note {
        get { return _note; }
        set { _note = value; }
    }

    public FieldString Provvedimento {
        get { return _provvedimento; }
        set { _provvedimento = value; }
    }

    public FieldLong IdForoPratica {
        get { return _idForoPratica; }
        set { _idForoPratica = value; }
    }

    public FieldString Autorita {
        get { return _autorita; }
        set { _autorita = value; }
    }

    public FieldString CampoTesto1 {
        get { return _campoTesto1; }
        set { _campoTesto1 = value; }
    }

    public FieldLong CampoNumerico1 {
        get { return _campoNumerico1; }
        set { _campoNumerico1 = value; }
    }

    /// <summary>
    /// Setting clamps values below 1 to 1 and then reloads all fields from that row; values above
    /// RowCount are kept as given. Example: Row = 0 becomes 1 and loads the first row.
    /// </summary>
    public Int32 Row {
      get { return _row; }
      set {
        _row = value;
        _row = _row < 1 ? 1 : _row;
        ValorizzaCampi();
      }
    }

    /// <summary>
    /// Reads the DataTable that FillDataTable creates, so a select must have run first for the
    /// table to exist in the DataSet.
    /// </summary>
    public Int32 RowCount {
      get { return _dataset.Tables[_tabellaDB].Rows.Count; }
    }

    /// <summary>
    /// Resets numeric fields to 0, text fields to an empty string and date fields to their own
    /// cleared state.
    /// </summary>
    public void ClearFields() {
        _idUdienza.Clear(0);
        _idScadenza.Clear(0);
        _dataProvenienza.Clear();
        _dataSuccessiva.Clear();
        _adempimento.Clear("");
        _note.Clear("");
        _provvedimento.Clear("");
        _idForoPratica.Clear(0);
        _autorita.Clear("");
        _campoTesto1.Clear("");
        _campoNumerico1.Clear(0);
    }

    /// <summary>
    /// True once the position passes the last row. Example: with 3 rows, Row 3 gives false and Row
    /// 4 gives true; with no rows, the position 1 set by a select already gives true.
    /// </summary>
    public Boolean EOF() {
      if (_row > RowCount) {
        return true;
      } else {
        return false;
      }
    }

    /// <summary>
    /// Clears first so each field object starts from its cleared value, then reads every column of
    /// row _row into the matching field, replacing each field object with the one returned.
    /// </summary>
    private void ValorizzaCampi() {
      ClearFields();
        _idUdienza = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, _idUdienza);
        _idScadenza = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, _idScadenza);
        _dataProvenienza = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, _dataProvenienza);
        _dataSuccessiva = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, _dataSuccessiva);
        _adempimento = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, _adempimento);
        _note = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, _note);
        _provvedimento = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, _provvedimento);
        _idForoPratica = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, _idForoPratica);
        _autorita = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, _autorita);
        _campoTesto1 = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, _campoTesto1);
        _campoNumerico1 = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, _campoNumerico1);
    }

    /// <summary>
    /// Resets the position to 1 and empties the DataSet before filling, so rows from an earlier
    /// query never mix with the new ones. Fields are cleared in every case and loaded only when at
    /// least one row came back, so an empty result leaves them cleared.
    /// </summary>
    private void FillDataTable(String sql) {
      OleDbDataAdapter da = new OleDbDataAdapter(sql, this.Database.Connection);
      _row = 1;
      _dataset.Clear();
      da.Fill(_dataset, _tabellaDB);
      ClearFields();
      if (_dataset.Tables[_tabellaDB].Rows.Count > 0) {
        ValorizzaCampi();
      }
    }

    /// <summary>
    /// A blank fields argument becomes *, and WHERE and ORDER BY are added only for nonblank
    /// arguments. Example: Top 5, fields "", where "ID_Scadenza = 3", orderby "" gives SELECT TOP 5
    /// * FROM Udienza WHERE ID_Scadenza = 3.
    /// </summary>
    public void SelectWhere(String fields, String where, String orderby) {
      if (fields.Trim().Length == 0) {
        fields = "*";
      }
      if (where.Trim().Length > 0) {
        where = " WHERE " + where;
      }
      if (orderby.Trim().Length > 0) {
        orderby = " ORDER BY " + orderby;
      }
      String sql = "SELECT ";
      if (this.Top > 0) {
        sql = sql + "TOP " + this.Top.ToString() + " ";
      }
      sql = sql + fields;
      sql = sql + " FROM " + _tabellaDB;
      sql = sql + where;
      sql = sql + orderby;
      FillDataTable(sql);
    }

    /// <summary>
    /// Same composition as SelectWhere with no filter or order, so it loads every row of the table,
    /// limited only by Top.
    /// </summary>
    public void Select(String fields) {
      if (fields.Trim().Length == 0) {
        fields = "*";
      }
      String sql = "SELECT ";
      if (this.Top > 0) {
        sql = sql + "TOP " + this.Top.ToString() + " ";
      }
      sql = sql + fields;
      sql = sql + " FROM " + _tabellaDB;
      FillDataTable(sql);
    }

    /// <summary>
    /// Filters on ID_Udienza, with the number appended directly as text inside parentheses.
    /// </summary>
    public void Select(String fields, Int64 idUdienza) {
        if (fields.Trim().Length == 0) {
            fields = "*";
        }
        String sql = "SELECT ";
        if (this.Top > 0) {
            sql = sql + "TOP " + this.Top.ToString() + " ";
        }
        sql = sql + fields;
        sql = sql + " FROM " + _tabellaDB;
        sql += " WHERE ";
        sql += " ( ";
        sql += _idUdienza.Field + " = " + idUdienza;
        sql += " ) ";
        FillDataTable(sql);
    }

    /// <summary>
    /// Same as the key lookup but filters on ID_Scadenza, so several rows can come back; step
    /// through them with Row and EOF.
    /// </summary>
    public void SelectByScadenza(String fields, Int64 idscadenza) {
        if (fields.Trim().Length == 0) {
            fields = "*";
        }
        String sql = "SELECT ";
        if (this.Top > 0) {
            sql = sql + "TOP " + this.Top.ToString() + " ";
        }
        sql = sql + fields;
        sql = sql + " FROM " + _tabellaDB;
        sql += " WHERE ";
        sql += " ( ";
        sql += _idScadenza.Field + " = " + idscadenza;
        sql += " ) ";
        FillDataTable(sql);
    }

    /// <summary>
    /// Builds the SET list from every field except ID_Udienza. The same campo string is passed by
    /// ref to each call in order, so each call receives whatever the previous one left in it.
    /// </summary>
    private String GetStringaUpdate() {
      String s = "";
      String campo = "";
      s +=
          Libreria.GetSqlUpdate(_idScadenza, ref campo) +
          Libreria.GetSqlUpdate(_dataProvenienza, ref campo) +
          Libreria.GetSqlUpdate(_dataSuccessiva, ref campo) +
          Libreria.GetSqlUpdate(_adempimento, ref campo) +
          Libreria.GetSqlUpdate(_note, ref campo) +
          Libreria.GetSqlUpdate(_provvedimento, ref campo) +
          Libreria.GetSqlUpdate(_idForoPratica, ref campo) +
          Libreria.GetSqlUpdate(_autorita, ref campo) +
          Libreria.GetSqlUpdate(_campoTesto1, ref campo) +
          Libreria.GetSqlUpdate(_campoNumerico1, ref campo);
      return s.ToString();
    }

    /// <summary>
    /// Writes the current field values to the row whose ID_Udienza equals idudienza; when the SET
    /// list is blank, no command runs.
    /// </summary>
    public void Update(Int64 idudienza) {
      String campi = "";
      String sql = "";
      campi = GetStringaUpdate();
      if (campi.Trim().Length == 0) {
        return;
      }
      sql = " UPDATE " + _tabellaDB + Environment.NewLine;
      sql = sql + " SET " + campi + Environment.NewLine;
      sql = sql + " WHERE " + Environment.NewLine;
        sql += "(";
            sql += _idUdienza.Field + " = " + idudienza;
        sql += ")";
      using (OleDbCommand cm = new OleDbCommand(sql, this.Database.Connection)) {
        cm.ExecuteNonQuery();
      }
    }

    /// <summary>
    /// Deletes the rows matching idudienza; the filter uses only the key column.
    /// </summary>
    public void Delete(Int64 idudienza) {
      String sql = "";
      sql = " DELETE FROM " + _tabellaDB + Environment.NewLine;
      sql = sql + " WHERE " + Environment.NewLine;
        sql += _idUdienza.Field + " = " + idudienza;
        using (OleDbCommand cm = new OleDbCommand(sql, this.Database.Connection)) {
        cm.ExecuteNonQuery();
      }
    }

    /// <summary>
    /// The column list and the VALUES list must stay in the same order, with one entry each, and
    /// both omit ID_Udienza; the last entry of each has no trailing comma.
    /// </summary>
    public void Insert() {
      String sql = "";
      sql = sql + "INSERT INTO " + _tabellaDB + Environment.NewLine;
      sql = sql + " ( " + Environment.NewLine;
          sql += _idScadenza.Field + "," + Environment.NewLine;
          sql += _dataProvenienza.Field + "," + Environment.NewLine;
          sql += _dataSuccessiva.Field + "," + Environment.NewLine;
          sql += _adempimento.Field + "," + Environment.NewLine;
          sql += _note.Field + "," + Environment.NewLine;
          sql += _provvedimento.Field + "," + Environment.NewLine;
          sql += _idForoPratica.Field + "," + Environment.NewLine;
          sql += _autorita.Field + "," + Environment.NewLine;
          sql += _campoTesto1.Field + "," + Environment.NewLine;
          sql += _campoNumerico1.Field + Environment.NewLine;
          sql += " ) " + Environment.NewLine;
          sql += " VALUES " + Environment.NewLine;
          sql += " ( " + Environment.NewLine;
          sql += _idScadenza.ValueSql + "," + Environment.NewLine;
          sql += _dataProvenienza.ValueSql + "," + Environment.NewLine;
          sql += _dataSuccessiva.ValueSql + "," + Environment.NewLine;
          sql += _adempimento.ValueSql + "," + Environment.NewLine;
          sql += _note.ValueSql + "," + Environment.NewLine;
          sql += _provvedimento.ValueSql + "," + Environment.NewLine;
          sql += _idForoPratica.ValueSql + "," + Environment.NewLine;
          sql += _autorita.ValueSql + "," + Environment.NewLine;
          sql += _campoTesto1.ValueSql + "," + Environment.NewLine;
          sql += _campoNumerico1.ValueSql + Environment.NewLine;
      sql = sql + " ) " + Environment.NewLine;
      using (OleDbCommand cm = new OleDbCommand(sql, this.Database.Connection)) {
        cm.ExecuteNonQuery();
        // Reuses the same command and connection right after the insert to read the identity
        // value, which is cast to Int32 and stored in the key field.
        cm.CommandText = "SELECT @@Identity";
        this._idUdienza.Value = (Int32)cm.ExecuteScalar();
      }
    }
  }
}
