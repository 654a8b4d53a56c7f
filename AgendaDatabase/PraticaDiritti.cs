/*
 * Reads and writes the PraticaDiritti table, whose rows hold a CodUtente, a CodPratica and a
 * Visualizzazione flag, and keeps the last query's rows in a DataSet behind a one-based cursor.
 * The Select overloads build SQL and call FillDataTable, which refills the DataSet, sets the
 * cursor to row 1 and loads that row into the three fields. Row then moves the cursor, and EOF
 * reports when it has passed the end. With no Id column, Update and Delete find rows by the pair
 * of codes, and Insert reads no key back. Database must hold a usable Connection, and a Select
 * must run before RowCount or EOF.
 */
using System;
using System.Data;
using System.Data.OleDb;
using static AgendaDatabase.DataTypes;

namespace AgendaDatabase
{
	public class PraticaDiritti
	{
		/// <summary>
		/// Static so the _dataset initializer can use it in the table name.
		/// </summary>
		private static string _tabellaDB = "PraticaDiritti";
		public string Tabella
		{
			get { return _tabellaDB; }
		}
		public Database Database;
		public Int64 Top;

		private int _row;
		private DataSet _dataset = new DataSet("ds" + _tabellaDB);
		private FieldLong _codUtente = new FieldLong
		{
			Field = "CodUtente",
			Value = 0
		};
		private FieldLong _codPratica = new FieldLong
		{
			Field = "CodPratica",
			Value = 0
		};
		private FieldBit _visualizzazione = new FieldBit
		{
			Field = "Visualizzazione",
			Value = false
		};

		#region PROPERTIES
		public FieldLong CodUtente { get { return _codUtente; } set { _codUtente = value; } }
		public FieldLong CodPratica { get { return _codPratica; } set { _codPratica = value; } }
		public FieldBit Visualizzazione { get { return _visualizzazione; } set { _visualizzazione = value; } }
		/// <summary>
		/// Values below 1 become 1 before that row is loaded into the fields.
		/// </summary>
		public Int32 Row
		{
			get { return _row; }
			set
			{
				_row = value;
				_row = _row < 1 ? 1 : _row;
				ValorizzaCampi();
			}
		}
		public int RowCount
		{
			get { return _dataset.Tables[_tabellaDB].Rows.Count; }
		}
		#endregion

		#region CONSTRUCTORS
		public PraticaDiritti(Database database = null)
		{
			this.Database = database;
		}
		#endregion

		#region METHODS

		public void ClearFields()
		{
			_codUtente.Clear(0);
			_codPratica.Clear(0);
			_visualizzazione.Clear(false);
		}

		/// <summary>
		/// With an empty result this is true at once, since Row is 1 and RowCount is 0.
		/// </summary>
		public bool EOF()
		{
			if (_row > this.RowCount)
				return true;
			else
				return false;
		}

		private void ValorizzaCampi()
		{
			ClearFields();
			{
				_codUtente = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, _codUtente);
				_codPratica = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, _codPratica);
				_visualizzazione = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, _visualizzazione);
			}
		}

		/// <summary>
		/// Clears before Fill so an earlier query's rows are not kept, then resets the fields so an
		/// empty result leaves both codes at 0 and Visualizzazione false.
		/// </summary>
		private void FillDataTable(string sql)
		{
			OleDbDataAdapter dataAdapter = new OleDbDataAdapter(sql, Database.Connection);
			_row = 1;
			_dataset.Clear();
			dataAdapter.Fill(_dataset, _tabellaDB);
			ClearFields();
			if (_dataset.Tables[_tabellaDB].Rows.Count > 0)
				ValorizzaCampi();
		}

		public void SelectWhere(string fields, string where, string orderby)
		{
			if (fields.Trim().Length == 0)
				fields = "*";
			if (where.Trim().Length > 0)
				where = " WHERE " + where;
			if (orderby.Trim().Length > 0)
				orderby = " ORDER BY " + orderby;
			string sql = "SELECT ";
			if (Top > 0)
				sql += "TOP " + Top.ToString() + " ";
			sql += fields;
			sql += " FROM " + _tabellaDB;
			sql += where;
			sql += orderby;

			FillDataTable(sql);
		}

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
		/// Filters on CodPratica alone, so the result holds a row for every CodUtente stored with
		/// that code.
		/// </summary>
		public void Select(string fields, Int64 codpratica)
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
			sql += _codPratica.Field + " = " + codpratica;
			sql += " ) ";

			FillDataTable(sql);
		}

		/// <summary>
		/// Both codes must match, joined with AND.
		/// </summary>
		public void Select(string fields, Int64 codutente, Int64 codpratica)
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
			sql += _codUtente.Field + " = " + codutente + " AND ";
			sql += _codPratica.Field + " = " + codpratica;
			sql += " ) ";

			FillDataTable(sql);
		}

		/// <summary>
		/// The SET text is built from all three fields, the two codes included, so an update can
		/// also rewrite the codes of the matched rows.
		/// </summary>
		private string GetStringaUpdate()
		{
			string txt = "";
			string error = "";
			{
				txt += Libreria.GetSqlUpdate(_codUtente, ref error);
				txt += Libreria.GetSqlUpdate(_codPratica, ref error);
				txt += Libreria.GetSqlUpdate(_visualizzazione, ref error);
			}
			return txt.ToString();
		}

		/// <summary>
		/// The WHERE clause uses the arguments, not the current field values, so rows are found by
		/// these codes while SET writes the field values.
		/// </summary>
		public void Update(Int64 codutente, Int64 codpratica)
		{
			string txt = "";
			string sql = "";
			txt = GetStringaUpdate();
			if (txt.Trim().Length == 0)
				return;
			sql = " UPDATE " + _tabellaDB + Environment.NewLine;
			sql += " SET " + txt + Environment.NewLine;
			sql += " WHERE " + Environment.NewLine;
			sql += "(";
			sql += _codUtente.Field + " = " + codutente + " AND ";
			sql += _codPratica.Field + " = " + codpratica;
			sql += ")";
			using (OleDbCommand cmd = new OleDbCommand(sql, this.Database.Connection))
				cmd.ExecuteNonQuery();
		}

		/// <summary>
		/// Removes only rows where both codes match.
		/// </summary>
		public void Delete(Int64 codutente, Int64 codpratica)
		{
			string sql = "";
			sql = " DELETE FROM " + _tabellaDB + Environment.NewLine;
			sql += " WHERE " + Environment.NewLine;
			sql += _codUtente.Field + " = " + codutente + " AND ";
			sql += _codPratica.Field + " = " + codpratica;
			using (OleDbCommand cmd = new OleDbCommand(sql, this.Database.Connection))
				cmd.ExecuteNonQuery();
		}

		/// <summary>
		/// Writes all three fields, the codes included, since this table has no generated key to
		/// read back.
		/// </summary>
		public void Insert()
		{
			string sql = "";
			sql += "INSERT INTO " + _tabellaDB + Environment.NewLine;
			sql += " ( " + Environment.NewLine;
			sql += _codUtente.Field + "," + Environment.NewLine;
			sql += _codPratica.Field + "," + Environment.NewLine;
			sql += _visualizzazione.Field + Environment.NewLine;
			sql += " ) " + Environment.NewLine;
			sql += " VALUES " + Environment.NewLine;
			sql += " ( " + Environment.NewLine;
			sql += _codUtente.ValueSql + "," + Environment.NewLine;
			sql += _codPratica.ValueSql + "," + Environment.NewLine;
			sql += _visualizzazione.ValueSql + Environment.NewLine;
			sql += " ) " + Environment.NewLine;
			using (OleDbCommand cmd = new OleDbCommand(sql, this.Database.Connection))
				cmd.ExecuteNonQuery();
		}
		#endregion
	}
}
