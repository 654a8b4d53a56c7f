/*
 * Loads rows of the PraticaDati table into an in-memory DataSet, exposes one row at a time through
 * FieldLong properties, and writes rows back with generated UPDATE, DELETE and INSERT statements.
 * Every Select overload builds SQL text and passes it to FillDataTable, which refills the DataSet,
 * puts the cursor on row 1 and copies that row into the fields through ValorizzaCampi. Callers
 * then step with Row and stop when EOF is true. Database must hold a usable Connection before any
 * query or command runs, and a Select must run before RowCount or EOF are read, because the table
 * exists only after a fill.
 */
using System;
using System.Data;
using System.Data.OleDb;
using static AgendaDatabase.DataTypes;

namespace AgendaDatabase
{
	public class PraticaDati
	{
		/// <summary>
		/// Static so the _dataset field initializer below can use it, since instance field
		/// initializers cannot read instance fields.
		/// </summary>
		private static string _tabellaDB = "PraticaDati";

		public string Tabella
		{
			get { return _tabellaDB; }
		}
		public Database Database;
		/// <summary>
		/// Row limit for the TOP clause, and zero or negative leaves it out; for example, Top = 5
		/// with empty fields gives "SELECT TOP 5 * FROM PraticaDati".
		/// </summary>
		public Int64 Top;

		private int _row;
		private DataSet _dataset = new DataSet("ds" + _tabellaDB);
		private FieldLong _id = new FieldLong
		{
			Field = "Id",
		};
		private FieldLong _codPratica = new FieldLong
		{
			Field = "CodPratica",
			Value = 0
		};
		private FieldLong _codTipologia = new FieldLong
		{
			Field = "CodTipologia",
			Value = 0
		};
		private FieldLong _codSettore = new FieldLong
		{
			Field = "CodSettore",
			Value = 0
		};
		private FieldLong _codAutorita = new FieldLong
		{
			Field = "CodAutorita",
			Value = 0
		};

		#region PROPERTIES
		public FieldLong Id { get { return _id; } set { _id = value; } }
		public FieldLong CodPratica { get { return _codPratica; } set { _codPratica = value; } }
		public FieldLong CodTipologia { get { return _codTipologia; } set { _codTipologia = value; } }
		public FieldLong CodSettore { get { return _codSettore; } set { _codSettore = value; } }
		public FieldLong CodAutorita { get { return _codAutorita; } set { _codAutorita = value; } }
		/// <summary>
		/// One-based cursor: values below 1 are raised to 1, then the fields are reloaded from that
		/// row, so Row = Row + 1 in a loop moves to the next record.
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
		/// <summary>
		/// Throws before the first Select, because Fill is what adds the named table to the
		/// DataSet.
		/// </summary>
		public int RowCount
		{
			get { return _dataset.Tables[_tabellaDB].Rows.Count; }
		}
		#endregion

		#region CONSTRUCTORS
		public PraticaDati(Database database = null)
		{
			this.Database = database;
		}
		#endregion

		#region METHODS

		public void ClearFields()
		{
			_id.Clear(0);
			_codPratica.Clear(0);
			_codTipologia.Clear(0);
			_codSettore.Clear(0);
			_codAutorita.Clear(0);
		}

		/// <summary>
		/// True once the cursor passes the last row; with an empty result RowCount is 0 and Row is
		/// 1, so it is true right after the Select.
		/// </summary>
		public bool EOF()
		{
			if (_row > this.RowCount)
				return true;
			else
				return false;
		}

		/// <summary>
		/// Resets every field first, then keeps the field returned by Libreria.ReadDataTableValue
		/// for each column of the current row.
		/// </summary>
		private void ValorizzaCampi()
		{
			ClearFields();
			{
				_id = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, _id);
				_codPratica = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, _codPratica);
				_codTipologia = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, _codTipologia);
				_codSettore = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, _codSettore);
				_codAutorita = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, _codAutorita);
			}
		}

		private void FillDataTable(string sql)
		{
			OleDbDataAdapter dataAdapter = new OleDbDataAdapter(sql, Database.Connection);
			_row = 1;
			// Fill appends to an existing table, so clearing first keeps only the new result.
			_dataset.Clear();
			dataAdapter.Fill(_dataset, _tabellaDB);
			// With no rows the fields stay at zero instead of holding values from the previous
			// query.
			ClearFields();
			if (_dataset.Tables[_tabellaDB].Rows.Count > 0)
				ValorizzaCampi();
		}

		/// <summary>
		/// fields, where and orderby must not be null because each is trimmed; an empty where or
		/// orderby leaves that clause out, and empty fields selects every column.
		/// </summary>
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
		/// The id number is written straight into the SQL text of the WHERE clause.
		/// </summary>
		public void Select(string fields, Int64 id)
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
			sql += _id.Field + " = " + id;
			sql += " ) ";

			FillDataTable(sql);
		}

		public void SelectByCodPratica(string fields, Int64 codpratica)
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
		/// Builds the SET text from the four code fields only, so Id is never written; the error
		/// text filled by Libreria.GetSqlUpdate is not read here.
		/// </summary>
		private string GetStringaUpdate()
		{
			string txt = "";
			string error = "";
			{
				txt += Libreria.GetSqlUpdate(_codPratica, ref error);
				txt += Libreria.GetSqlUpdate(_codTipologia, ref error);
				txt += Libreria.GetSqlUpdate(_codSettore, ref error);
				txt += Libreria.GetSqlUpdate(_codAutorita, ref error);
			}
			return txt.ToString();
		}

		/// <summary>
		/// Sends no command when GetStringaUpdate returns only whitespace.
		/// </summary>
		public void Update(Int64 id)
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
			sql += _id.Field + " = " + id;
			sql += ")";
			using (OleDbCommand cmd = new OleDbCommand(sql, this.Database.Connection))
				cmd.ExecuteNonQuery();
		}

		public void Delete(Int64 id)
		{
			string sql = "";
			sql = " DELETE FROM " + _tabellaDB + Environment.NewLine;
			sql += " WHERE " + Environment.NewLine;
			sql += _id.Field + " = " + id;
			using (OleDbCommand cmd = new OleDbCommand(sql, this.Database.Connection))
				cmd.ExecuteNonQuery();
		}

		public void Insert()
		{
			string sql = "";
			sql += "INSERT INTO " + _tabellaDB + Environment.NewLine;
			sql += " ( " + Environment.NewLine;
			sql += _codPratica.Field + "," + Environment.NewLine;
			sql += _codTipologia.Field + "," + Environment.NewLine;
			sql += _codSettore.Field + "," + Environment.NewLine;
			sql += _codAutorita.Field + Environment.NewLine;
			sql += " ) " + Environment.NewLine;
			sql += " VALUES " + Environment.NewLine;
			sql += " ( " + Environment.NewLine;
			sql += _codPratica.ValueSql + "," + Environment.NewLine;
			sql += _codTipologia.ValueSql + "," + Environment.NewLine;
			sql += _codSettore.ValueSql + "," + Environment.NewLine;
			sql += _codAutorita.ValueSql + Environment.NewLine;
			sql += " ) " + Environment.NewLine;
			using (OleDbCommand cmd = new OleDbCommand(sql, this.Database.Connection))
			{
				cmd.ExecuteNonQuery();
				cmd.CommandText = "SELECT @@Identity";
				// The cast unboxes the scalar, so it succeeds only when the provider returns an
				// Int32.
				_id.Value = (int)cmd.ExecuteScalar();
			}
		}
		#endregion
	}
}
