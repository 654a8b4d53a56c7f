/*
 * Maps rows of the FattureParcelle_CompensiCliente table onto the public typed field objects and
 * acts as a simple cursor over an OleDb query result. Each Select method builds a SELECT string
 * and passes it to FillDataTable. FillDataTable refills the private DataSet, resets the cursor to
 * row 1 and copies that row into the fields, and setting Row later moves the cursor and reloads
 * them. Insert, Update and Delete build SQL from the current field values or a given ID and run it
 * on Database.Connection, so Database must be set before any query. Insert also writes the
 * generated key back into FattureParcelleCompensiClienteID.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Windows.Forms;
using static AgendaDatabase.DataTypes;

namespace AgendaDatabase
{
	public class FattureParcelleCompensiCliente
	{
	
		#region  Condizioni WHERE
	
		
		#endregion

		#region  Campi

		public FieldLong FattureParcelleCompensiClienteID = new FieldLong { Field = "ID", Value = 0 };
		public FieldLong IdFatturaParcella = new FieldLong { Field = "IdFatturaParcella", Value = 0 };
		public FieldLong IdCompensoCliente = new FieldLong { Field = "IdCompensoCliente" };
		public FieldLong OrdineStampaInFattura = new FieldLong { Field = "OrdineStampaInFattura" };
		public FieldLong CodCliente = new FieldLong { Field = "CodCliente" };
		public FieldString Descrizione = new FieldString { Field = "Descrizione", maxLength = 255 };
		public FieldDouble Quantita = new FieldDouble { Field = "Quantita" };
		public FieldDouble Importo = new FieldDouble { Field = "Importo" };
		public FieldDouble Esente = new FieldDouble { Field = "Esente" };
		public FieldDateTime DataCompenso = new FieldDateTime { Field = "DataCompenso" };
		public FieldBit AttivitaOraria = new FieldBit { Field = "AttivitaOraria" };
		public FieldBit FlagSpesa = new FieldBit { Field = "FlagSpesa" };
		public FieldLong AnnoTariffa = new FieldLong { Field = "AnnoTariffa" };
		public FieldLong SettoreTariffario = new FieldLong { Field = "SettoreTariffario" };
		public FieldBit UsaFondoSpese = new FieldBit { Field = "UsaFondoSpese" };
		
	
		#endregion

		#region  Proprieta
		public Database Database;
		/// <summary>
		/// When greater than zero, every Select adds a TOP clause; zero or a negative value returns
		/// all rows. Example: Top = 5 gives "SELECT TOP 5 * FROM ...".
		/// </summary>
		public long Top;
		/// <summary>
		/// One-based cursor position in the loaded table. FillDataTable resets it to 1 without
		/// going through Row, and EOF compares it with RowCount.
		/// </summary>
		private int _row;
		/// <summary>
		/// The static _tabellaDB is initialised before any instance exists, so the name is already
		/// set when this runs.
		/// </summary>
		private DataSet _dataset = new DataSet("ds" + _tabellaDB);
		private static string _tabellaDB = "FattureParcelle_CompensiCliente";
		#endregion
		
		#region  Metodi
		#region  Public
		public FattureParcelleCompensiCliente(Database database = null)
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
				// Row = 0 or Row = -3 both end up at 1 and load the first row.
				_row = _row < 1 ? 1 : _row; //evito che sia minore di 1
				ValorizzaCampi(); //richiamo la procedura per valorizzare i campi della classe
			}
		}
		
		public int RowCount
		{
			get
			{
				// The table exists only after a Select has filled the DataSet; before that the
				// lookup by name returns null, so call a Select before RowCount or EOF.
				return _dataset.Tables[_tabellaDB].Rows.Count;
			}
		}
		
		/// <summary>
		/// Resets all fifteen fields, including the key, so no value from a previous row survives a
		/// reload or an empty result.
		/// </summary>
		public void ClearFields()
		{
			FattureParcelleCompensiClienteID.Clear(0);
			IdFatturaParcella.Clear(0);
			IdCompensoCliente.Clear(0);
			OrdineStampaInFattura.Clear(0);
			CodCliente.Clear(0);
			Descrizione.Clear("");
			Quantita.Clear(0.0);
			Importo.Clear(0.0);
			Esente.Clear(0.0);
			DataCompenso.Clear();
			AttivitaOraria.Clear(false);
			FlagSpesa.Clear(false);
			AnnoTariffa.Clear(0);
			SettoreTariffario.Clear(0);
			UsaFondoSpese.Clear(false);
			
		}

        /// <summary>
        /// With 3 rows, Row 1 to 3 give false and Row 4 gives true. After a query returning nothing
        /// it is true at once, because _row is 1 and RowCount is 0.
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
		/// Clears the fields first, then replaces each one with what Libreria.ReadDataTableValue
		/// returns for its column at the current Row.
		/// </summary>
		private void ValorizzaCampi()
		{
			ClearFields();
			FattureParcelleCompensiClienteID = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], Row, FattureParcelleCompensiClienteID);
			IdFatturaParcella = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], Row, IdFatturaParcella);
			IdCompensoCliente = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], Row, IdCompensoCliente);
			OrdineStampaInFattura = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], Row, OrdineStampaInFattura);
			CodCliente = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], Row, CodCliente);
			Descrizione = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], Row, Descrizione);
			Quantita = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], Row, Quantita);
			Importo = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], Row, Importo);
			Esente = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], Row, Esente);
			DataCompenso = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], Row, DataCompenso);
			AttivitaOraria = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], Row, AttivitaOraria);
			FlagSpesa = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], Row, FlagSpesa);
			AnnoTariffa = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], Row, AnnoTariffa);
			SettoreTariffario = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], Row, SettoreTariffario);
			UsaFondoSpese = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], Row, UsaFondoSpese);
		
		}

		private void FillDataTable(string sql)
		{
			// Fill opens and closes a closed connection by itself; the ExecuteNonQuery calls
			// further down need Database.Connection already open.
			OleDbDataAdapter dataadapter = new OleDbDataAdapter(sql, Database.Connection);
			_row = 1;
			// Without this, Fill would append the new rows to those from the previous query.
			_dataset.Clear();
			dataadapter.Fill(_dataset, _tabellaDB);
            // Clearing before the row check means an empty result leaves default values rather
            // than values from the previous query.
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
		/// None of the three strings may be null, because Trim is called on each. A blank fields
		/// becomes *, and where or orderby are added as written with their keyword only when
		/// non-blank. Example: ("", "CodCliente = 7", "Descrizione") with Top 0 gives "SELECT *
		/// FROM FattureParcelle_CompensiCliente WHERE CodCliente = 7 ORDER BY Descrizione".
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
		/// Loads the rows whose ID equals recordId; if none match, EOF is true and the fields stay
		/// cleared.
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
            sql += FattureParcelleCompensiClienteID.Field + " = " + recordId;
            sql += " ) ";
			
			FillDataTable(sql);
		}
		
		/// <summary>
		/// Loads the rows whose IdFatturaParcella equals idFattura, sorted by
		/// OrdineStampaInFattura, so stepping Row from 1 to RowCount follows that order.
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
            sql += " ORDER BY ";
            sql += OrdineStampaInFattura.Field;
			FillDataTable(sql);
		}
		
		
		/// <summary>
		/// Joins the fragments Libreria.GetSqlUpdate returns for the fourteen non-key fields, in
		/// declaration order; the ID field is left out so an update never changes the key.
		/// </summary>
		private string GetStringaUpdate()
		{
			string stringaUpdate = "";
			string listaCampi = "";
			stringaUpdate = stringaUpdate + Libreria.GetSqlUpdate(IdFatturaParcella, ref listaCampi);
			stringaUpdate = stringaUpdate + Libreria.GetSqlUpdate(IdCompensoCliente, ref listaCampi);
			stringaUpdate = stringaUpdate + Libreria.GetSqlUpdate(OrdineStampaInFattura, ref listaCampi);
			stringaUpdate = stringaUpdate + Libreria.GetSqlUpdate(CodCliente, ref listaCampi);
			stringaUpdate = stringaUpdate + Libreria.GetSqlUpdate(Descrizione, ref listaCampi);
			stringaUpdate = stringaUpdate + Libreria.GetSqlUpdate(Quantita, ref listaCampi);
			stringaUpdate = stringaUpdate + Libreria.GetSqlUpdate(Importo, ref listaCampi);
			stringaUpdate = stringaUpdate + Libreria.GetSqlUpdate(Esente, ref listaCampi);
			stringaUpdate = stringaUpdate + Libreria.GetSqlUpdate(DataCompenso, ref listaCampi);
			stringaUpdate = stringaUpdate + Libreria.GetSqlUpdate(AttivitaOraria, ref listaCampi);
			stringaUpdate = stringaUpdate + Libreria.GetSqlUpdate(FlagSpesa, ref listaCampi);
			stringaUpdate = stringaUpdate + Libreria.GetSqlUpdate(AnnoTariffa, ref listaCampi);
			stringaUpdate = stringaUpdate + Libreria.GetSqlUpdate(SettoreTariffario, ref listaCampi);
			stringaUpdate = stringaUpdate + Libreria.GetSqlUpdate(UsaFondoSpese, ref listaCampi);
			
			return (stringaUpdate).ToString();
		}



        /// <summary>
        /// The match uses recordId, not the current value of the key field.
        /// </summary>
        public void Update(long recordId)
        {
            string listaCampi = "";
            string sql = "";
            listaCampi = GetStringaUpdate(); //creo la lista campi da inserire nella tabella
            // If no field produced any text, the SET list would be empty and the UPDATE invalid,
            // so the method returns without touching the database.
            if (listaCampi.Trim().Length == 0)
            {
                return; //se non ci sono campi da inserire non inserisco nulla
            }
            //creo l'istruzione sql
            sql = " UPDATE " + Tabella + Environment.NewLine;
            sql = sql + " SET " + listaCampi + Environment.NewLine;
            sql = sql + " WHERE " + Environment.NewLine;
            sql += "(";
            sql += FattureParcelleCompensiClienteID.Field + " = " + recordId;
            sql += ")";
            //lancio la query
            using (OleDbCommand oledbcommand = new OleDbCommand(sql, Database.Connection))
            {
                oledbcommand.ExecuteNonQuery();
            }
        }

		/// <summary>
		/// Deletes by key only; the loaded DataSet and fields are left as they were, so run a
		/// Select again if they must reflect the deletion.
		/// </summary>
		public void Delete(long recordId)
		{

                string sql = "";
                sql = " DELETE FROM " + Tabella + Environment.NewLine;
                sql = sql + " WHERE " + Environment.NewLine;
                sql +=   FattureParcelleCompensiClienteID.Field + " = " + recordId;
                using (OleDbCommand oledbcommand = new OleDbCommand(sql, Database.Connection))
                {
                    oledbcommand.ExecuteNonQuery();
                }
            
		}

		/// <summary>
		/// Column names and ValueSql values are listed in the same order, and only the last entry
		/// of each list has no trailing comma, so a new column must go into both lists at the same
		/// position. ID is omitted so the database assigns it.
		/// </summary>
		public void Insert()
		{
			string sql = "";
			
			sql = sql + "INSERT INTO " + Tabella + Environment.NewLine;
			sql = sql + " ( " + Environment.NewLine;
			sql = sql +  IdFatturaParcella.Field + "," + Environment.NewLine;
			sql = sql +  IdCompensoCliente.Field + "," + Environment.NewLine;
			sql = sql +  OrdineStampaInFattura.Field + "," + Environment.NewLine;
			sql = sql +  CodCliente.Field + "," + Environment.NewLine;
			sql = sql +  Descrizione.Field + "," + Environment.NewLine;
			sql = sql +  Quantita.Field + "," + Environment.NewLine;
			sql = sql +  Importo.Field + "," + Environment.NewLine;
			sql = sql +  Esente.Field + "," + Environment.NewLine;
			sql = sql +  DataCompenso.Field + "," + Environment.NewLine;
			sql = sql +  AttivitaOraria.Field + "," + Environment.NewLine;
			sql = sql +  FlagSpesa.Field + "," + Environment.NewLine;
			sql = sql +  AnnoTariffa.Field + "," + Environment.NewLine;
			sql = sql +  SettoreTariffario.Field + "," + Environment.NewLine;
			sql = sql +  UsaFondoSpese.Field + Environment.NewLine;
			sql = sql + " ) " + Environment.NewLine;
			sql = sql + " VALUES " + Environment.NewLine;
			sql = sql + " ( " + Environment.NewLine;
			sql = sql +  IdFatturaParcella.ValueSql + "," + Environment.NewLine;
			sql = sql +  IdCompensoCliente.ValueSql + "," + Environment.NewLine;
			sql = sql +  OrdineStampaInFattura.ValueSql + "," + Environment.NewLine;
			sql = sql +  CodCliente.ValueSql + "," + Environment.NewLine;
			sql = sql +  Descrizione.ValueSql + "," + Environment.NewLine;
			sql = sql +  Quantita.ValueSql + "," + Environment.NewLine;
			sql = sql +  Importo.ValueSql + "," + Environment.NewLine;
			sql = sql +  Esente.ValueSql + "," + Environment.NewLine;
			sql = sql +  DataCompenso.ValueSql + "," + Environment.NewLine;
			sql = sql +  AttivitaOraria.ValueSql + "," + Environment.NewLine;
			sql = sql +  FlagSpesa.ValueSql + "," + Environment.NewLine;
			sql = sql +  AnnoTariffa.ValueSql + "," + Environment.NewLine;
			sql = sql +  SettoreTariffario.ValueSql + "," + Environment.NewLine;
			sql = sql +  UsaFondoSpese.ValueSql + Environment.NewLine;
			sql = sql + " ) " + Environment.NewLine;
			
			using (OleDbCommand oledbcommand = new OleDbCommand(sql, Database.Connection))
			{
				oledbcommand.ExecuteNonQuery();
				// Reusing the same command and connection makes @@Identity return the key created
				// by the INSERT just run.
				oledbcommand.CommandText = "SELECT @@Identity";
				// The (int) cast unboxes the scalar, so it works only when the provider returns a
				// 32-bit integer. The loaded DataSet does not receive the new row.
				FattureParcelleCompensiClienteID.Value = (int)oledbcommand.ExecuteScalar();
			}
		}
		#endregion
	}
}
