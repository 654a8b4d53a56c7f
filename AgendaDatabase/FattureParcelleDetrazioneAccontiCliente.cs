/*
 * Wraps the FattureParcelle_DetrazioneAccontiCliente table, where each row links an
 * IdFatturaParcella to an IdAcconto under an ID key, and exposes the last query result one row at
 * a time. The Select methods compose SELECT text for FillDataTable, which refills the DataSet,
 * resets the cursor to row 1 and copies that row into the fields; setting Row reloads them from
 * another row. Update and Delete act on a given key, Insert writes the current field values and
 * records the new key, and all three need Database.Connection open.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Windows.Forms;
using static AgendaDatabase.DataTypes;

namespace AgendaDatabase
{
	public class FattureParcelleDetrazioneAccontiCliente
	{
	
		#region  Condizioni WHERE
	
		
		#endregion

		#region  Campi

		public FieldLong FattureParcelleDetrazioneAccontiClienteID = new FieldLong { Field = "ID", Value = 0 };
		public FieldLong IdFatturaParcella = new FieldLong { Field = "IdFatturaParcella", Value = 0 };
		public FieldLong IdAcconto = new FieldLong { Field = "IdAcconto" };
		
	
		#endregion

		#region  Proprieta
		public Database Database;
		/// <summary>
		/// When above zero, a TOP clause limits every Select; otherwise all matching rows load.
		/// </summary>
		public long Top;
		/// <summary>
		/// One-based position read by ValorizzaCampi and compared with RowCount by EOF.
		/// </summary>
		private int _row;
		private DataSet _dataset = new DataSet("ds" + _tabellaDB);
		private static string _tabellaDB = "FattureParcelle_DetrazioneAccontiCliente";
		#endregion
		
		#region  Metodi
		#region  Public
		public FattureParcelleDetrazioneAccontiCliente(Database database = null)
		{
			Database = database;
			
		}
		
		public string Tabella
		{
		    get
		    {
		        return _tabellaDB;
		    }
		}
		
		public int Row
		{
			get
			{
				return _row;
			}
			set
			{
				_row = value; //assegno il nuovo valore
				// Any value under 1 becomes 1; Row = -1 therefore shows the first row.
				_row = _row < 1 ? 1 : _row; //evito che sia minore di 1
				ValorizzaCampi(); //richiamo la procedura per valorizzare i campi della classe
			}
		}
		
		public int RowCount
		{
			get
			{
				// Only valid after a Select, because the table is created by Fill and the lookup
				// by name returns null before that.
				return _dataset.Tables[_tabellaDB].Rows.Count;
			}
		}
		
		public void ClearFields()
		{
			FattureParcelleDetrazioneAccontiClienteID.Clear(0);
			IdFatturaParcella.Clear(0);
			IdAcconto.Clear(0);
			
		}

        /// <summary>
        /// True when the cursor is past the end. With 4 rows, Row 5 is the first position that
        /// returns true; an empty result returns true immediately.
        /// </summary>
        public bool EOF()
        {
            if (_row > RowCount)
            {
                return true;
            }
            return false;
        }

		#endregion

		#region  Privati
		
		/// <summary>
		/// Resets the three fields and reads each from the current Row of the loaded table.
		/// </summary>
		private void ValorizzaCampi()
		{
			ClearFields();
			FattureParcelleDetrazioneAccontiClienteID = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], Row, FattureParcelleDetrazioneAccontiClienteID);
			IdFatturaParcella = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], Row, IdFatturaParcella);
			IdAcconto = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], Row, IdAcconto);
		
		}

		private void FillDataTable(string sql)
		{
			OleDbDataAdapter dataadapter = new OleDbDataAdapter(sql, Database.Connection);
			// Assigned directly so no load from the previous result happens here.
			_row = 1;
			// Empties the old rows so Fill does not append to them.
			_dataset.Clear();
			dataadapter.Fill(_dataset, _tabellaDB);
            // With an empty result the fields keep these cleared values.
            ClearFields();
			if (_dataset.Tables[_tabellaDB].Rows.Count > 0)
			{
				ValorizzaCampi();
			}
		}
		#endregion
		
		#endregion
		
		#region  Select, Update, Delete, Insert
		
		/// <summary>
		/// None of the three strings may be null. A blank fields selects *, and where and orderby
		/// get their keywords only when non-blank and are inserted verbatim. Example: Top 3, ("",
		/// "", "IdAcconto") gives "SELECT TOP 3 * FROM FattureParcelle_DetrazioneAccontiCliente
		/// ORDER BY IdAcconto".
		/// </summary>
		public void SelectWhere(string fields, string where, string orderby)
		{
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
			    sql += "TOP " + Top.ToString() + " ";
			}
			sql += fields;
			sql += " FROM ";
			sql += Tabella;
			sql += where;
			sql += orderby;
			
			FillDataTable(sql);
		}

		public void Select(string fields)
		{
			if (fields.Trim().Length == 0)
			{
				fields = "*";
			}
			string sql = "SELECT ";
		    if (Top > 0)
		    {
		        sql += "TOP " + Top.ToString() + " ";
		    }
			sql += fields;
			sql += " FROM ";
			sql += Tabella;
			
			FillDataTable(sql);
		}

		/// <summary>
		/// Loads the rows whose ID equals recordId; if none match, EOF is true and the fields
		/// remain cleared.
		/// </summary>
		public void Select(string fields, long recordId)
		{

            if (fields.Trim().Length == 0)
            {
                fields = "*";
            }
            string sql = "SELECT ";
            if (Top > 0)
            {
                sql += "TOP " + Top.ToString() + " ";
            }
            sql += fields;
            sql += " FROM ";
            sql += _tabellaDB;
            sql += " WHERE ";
            sql += " ( ";
            sql += FattureParcelleDetrazioneAccontiClienteID.Field + " = " + recordId;
            sql += " ) ";
			
			FillDataTable(sql);
		}
		
		/// <summary>
		/// Filters on IdFatturaParcella with no ORDER BY, so row order is left to the database.
		/// </summary>
		public void SelectByIdFatturaParcella(string fields, long idFattura)
		{
			
            if (fields.Trim().Length == 0)
            {
                fields = "*";
            }
            string sql = "SELECT ";
            if (Top > 0)
            {
                sql += "TOP " + Top.ToString() + " ";
            }
            sql += fields;
            sql += " FROM ";
            sql += _tabellaDB;
            sql += " WHERE ";
            sql += " ( ";
            sql += IdFatturaParcella.Field + " = " + idFattura;
            sql += " ) ";
			
			FillDataTable(sql);
		}
		
		
		/// <summary>
		/// Only IdFatturaParcella and IdAcconto contribute to the SET list, so an update cannot
		/// alter the key.
		/// </summary>
		private string GetStringaUpdate()
		{
			string stringaUpdate = "";
			string listaCampi = "";
			stringaUpdate = stringaUpdate + Libreria.GetSqlUpdate(IdFatturaParcella, ref listaCampi);
			stringaUpdate = stringaUpdate + Libreria.GetSqlUpdate(IdAcconto, ref listaCampi);
			
			return (stringaUpdate).ToString();
		}



        /// <summary>
        /// Uses recordId for the match, not the key field's current value; a blank SET list ends
        /// the method before any SQL is built.
        /// </summary>
        public void Update(long recordId)
        {
            string listaCampi = "";
            string sql = "";
            listaCampi = GetStringaUpdate(); //creo la lista campi da inserire nella tabella
            if (listaCampi.Trim().Length == 0)
            {
                return; //se non ci sono campi da inserire non inserisco nulla
            }
            //creo l'istruzione sql
            sql = " UPDATE " + Tabella + Environment.NewLine;
            sql = sql + " SET " + listaCampi + Environment.NewLine;
            sql = sql + " WHERE " + Environment.NewLine;
            sql += "(";
            sql += FattureParcelleDetrazioneAccontiClienteID.Field + " = " + recordId;
            sql += ")";
            //lancio la query
            using (OleDbCommand oledbcommand = new OleDbCommand(sql, Database.Connection))
            {
                oledbcommand.ExecuteNonQuery();
            }
        }

		/// <summary>
		/// Removes the rows with the given key; the loaded DataSet is not touched.
		/// </summary>
		public void Delete(long recordId)
		{

                string sql = "";
                sql = " DELETE FROM " + Tabella + Environment.NewLine;
                sql = sql + " WHERE " + Environment.NewLine;
                sql +=   FattureParcelleDetrazioneAccontiClienteID.Field + " = " + recordId;
                using (OleDbCommand oledbcommand = new OleDbCommand(sql, Database.Connection))
                {
                    oledbcommand.ExecuteNonQuery();
                }
            
		}

		/// <summary>
		/// The column list and value list must stay in the same order, and ID is left out so the
		/// database assigns it.
		/// </summary>
		public void Insert()
		{
			string sql = "";
			
			sql = sql + "INSERT INTO " + Tabella + Environment.NewLine;
			sql = sql + " ( " + Environment.NewLine;
			sql = sql +  IdFatturaParcella.Field + "," + Environment.NewLine;
			sql = sql +  IdAcconto.Field + Environment.NewLine;
			sql = sql + " ) " + Environment.NewLine;
			sql = sql + " VALUES " + Environment.NewLine;
			sql = sql + " ( " + Environment.NewLine;
			sql = sql +  IdFatturaParcella.ValueSql + "," + Environment.NewLine;
			sql = sql +  IdAcconto.ValueSql + Environment.NewLine;
			sql = sql + " ) " + Environment.NewLine;
			
			using (OleDbCommand oledbcommand = new OleDbCommand(sql, Database.Connection))
			{
				oledbcommand.ExecuteNonQuery();
				// Executed on the same connection right after the INSERT, so it returns that
				// insert's key; the (int) cast needs the scalar to be a 32-bit integer.
				oledbcommand.CommandText = "SELECT @@Identity";
				FattureParcelleDetrazioneAccontiClienteID.Value = (int)oledbcommand.ExecuteScalar();
			}
		}
		#endregion
	}
}
