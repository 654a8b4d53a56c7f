/*
 * Maps the Scadenza table of an OLE DB database onto one object that works as a cursor. Each
 * column has a typed holder object. A Select call loads the matching rows into a private DataSet
 * and copies the current row's values into those holders. After any Select the cursor sits on row
 * 1, and the holders carry that row's values, or their cleared defaults when nothing matched.
 * Moving Row reloads the holders, and EOF reports when Row has passed the last row. Insert and
 * Update work the other way: they write the holders' current values as concatenated SQL over the
 * shared Database connection, and Insert then reads the generated identity back into IDScadenza.
 */
using System; 
using System.Data; 
using System.Data.OleDb; 
using System.Windows.Forms;

using static AgendaDatabase.DataTypes;

namespace AgendaDatabase
{
    public class Scadenza
    {
        /// <summary>
        /// Static, so it is set before any instance field initializer runs. The DataSet below is
        /// therefore named "dsScadenza", and every SQL statement and DataTable lookup in the class
        /// uses this name.
        /// </summary>
        private static string _tabellaDB = "Scadenza";

        /// <summary>
        /// Connection holder for every query. The parameterless constructor leaves it null, so it
        /// must be assigned before any Select, Update, Delete or Insert, since each of them reads
        /// Database.Connection.
        /// </summary>
        public Database Database;
        /// <summary>
        /// Row cap for the Select methods. Any value above zero adds "TOP n " right after SELECT,
        /// while zero or a negative value leaves the query unlimited. Example: Top = 5 with empty
        /// fields gives "SELECT TOP 5 * FROM Scadenza". Update, Delete and Insert ignore it.
        /// </summary>
        public long Top;
        /// <summary>
        /// Current cursor position, set to 1 after each Select. EOF treats it as past the end once
        /// it exceeds RowCount, so 1 is the first row and RowCount the last.
        /// </summary>
        private int _row;
        /// <summary>
        /// Holds the last Select's result in a table named after _tabellaDB; that table exists only
        /// after the first Fill.
        /// </summary>
        private DataSet _dataset = new DataSet("ds" + _tabellaDB);

        /// <summary>
        /// Each holder pairs a column name (Field) with that column's value for the current row.
        /// The same objects feed ClearFields, ValorizzaCampi, GetStringaUpdate and Insert, so a new
        /// column has to be added in all four. The identity column is read and cleared, but it is
        /// left out of Insert and out of the SET list.
        /// </summary>
        private FieldLong _idScadenza = new FieldLong { Field = "ID_Scadenza" };
        /// <summary>
        /// Value starts at 0 here, the same value ClearFields gives it, so these two holders hold 0
        /// even on an object that has never run a Select.
        /// </summary>
        private FieldLong _codPratica = new FieldLong { Field = "CodPratica" , Value = 0 };
        private FieldLong _codUtente = new FieldLong { Field = "CodUtente" , Value = 0 };
        private FieldLong _idVoceTariffario = new FieldLong { Field = "ID_VoceTariffario" };
        private FieldString _descrizioneScadenza = new FieldString { Field = "DescrizioneScadenza" , maxLength = 255 };
        private FieldDateTime _dataScadenza = new FieldDateTime { Field = "DataScadenza" };
        private FieldDateTime _oraScadenza = new FieldDateTime { Field = "OraScadenza" };
        private FieldLong _allarme = new FieldLong { Field = "Allarme" };
        private FieldLong _giorniPrimaAllarme = new FieldLong { Field = "GiorniPrimaAllarme" };
        private FieldLong _priorita = new FieldLong { Field = "Priorita" };
        private FieldLong _codTipoScadenza = new FieldLong { Field = "CodTipoScadenza" };
        private FieldString _ufficioCompetente = new FieldString { Field = "UfficioCompetente" , maxLength = 200 };
        private FieldString _noteScadenza = new FieldString { Field = "NoteScadenza" , maxLength = 0 };
        private FieldLong _stato = new FieldLong { Field = "Stato" };
        private FieldBit _flagAttivitaGratuita = new FieldBit { Field = "FlagAttivitaGratuita" };
        private FieldLong _idAttivitaPredefinita = new FieldLong { Field = "ID_AttivitaPredefinita" };
        private FieldLong _idScadenzaPadre = new FieldLong { Field = "IDScadenzaPadre" };
        private FieldLong _distanzaPadre = new FieldLong { Field = "DistanzaPadre" };
        private FieldString _unitaDistanzaPadre = new FieldString { Field = "UnitaDistanzaPadre" , maxLength = 50 };
        private FieldLong _tempoPrescrizione = new FieldLong { Field = "TempoPrescrizione" };
        private FieldString _tipoTempoPrescizione = new FieldString { Field = "TipoTempoPrescizione" , maxLength = 10 };
        private FieldString _campoTesto1 = new FieldString { Field = "CampoTesto1" , maxLength = 255 };
        private FieldString _campoTesto2 = new FieldString { Field = "CampoTesto2" , maxLength = 255 };
        private FieldLong _campoNumerico1 = new FieldLong { Field = "CampoNumerico1" };
        private FieldDouble _campoNumerico2 = new FieldDouble { Field = "CampoNumerico2" };
        private FieldString _idEventoGoogle = new FieldString { Field = "IdEventoGoogle" , maxLength = 255 };
        private FieldDateTime _dataOraInsertDbPW = new FieldDateTime { Field = "DataOraInsertDbPW" };
        private FieldDateTime _dataOraScadenzaPW = new FieldDateTime { Field = "DataOraScadenzaPW" };
        private FieldString _giudicePW = new FieldString { Field = "GiudicePW" , maxLength = 255 };
        private FieldString _descScadenzaPW = new FieldString { Field = "DescScadenzaPW" , maxLength = 255 };
        private FieldLong _ultimaAzionePW = new FieldLong { Field = "UltimaAzionePW" };
        private FieldBit _annullataDalPW = new FieldBit { Field = "AnnullataDalPW" };
        private FieldString _settoreImportPW = new FieldString { Field = "SettoreImportPW" , maxLength = 6 };
        private FieldString _registroImportPW = new FieldString { Field = "RegistroImportPW" , maxLength = 2 };
        private FieldString _enteImportPW = new FieldString { Field = "EnteImportPW" , maxLength = 13 };
        private FieldLong _tipoAnnullamento = new FieldLong { Field = "TipoAnnullamento" };
        private FieldDateTime _durata = new FieldDateTime { Field = "Durata" };


        /// <summary>
        /// The optional database lets the object be created first and wired later through the
        /// public Database field. No query runs here, so the dataset has no tables until a Select.
        /// </summary>
        public Scadenza(Database database = null)
        {
            this.Database = database;
        }

        /// <summary>
        /// Read-only access to the table name used in all generated SQL.
        /// </summary>
        public string Tabella
        {
            get { return _tabellaDB; }
        }
        /// <summary>
        /// Each property hands out the live holder object. Changing its Value alters what the next
        /// Insert or Update writes, and the setter swaps the whole holder, including the column
        /// name those statements use. ValorizzaCampi stores whatever ReadDataTableValue returns, so
        /// read the property again after moving Row rather than keeping an older reference.
        /// </summary>
        public FieldLong IDScadenza
        {
            get { return _idScadenza; }
            set { _idScadenza = value; }
        }
        public FieldLong CodPratica
        {
            get { return _codPratica; }
            set { _codPratica = value; }
        }
        public FieldLong CodUtente
        {
            get { return _codUtente; }
            set { _codUtente = value; }
        }
        public FieldLong IDVoceTariffario
        {
            get { return _idVoceTariffario; }
            set { _idVoceTariffario = value; }
        }
        public FieldString DescrizioneScadenza
        {
            get { return _descrizioneScadenza; }
            set { _descrizioneScadenza = value; }
        }
        public FieldDateTime DataScadenza
        {
            get { return _dataScadenza; }
            set { _dataScadenza = value; }
        }
        public FieldDateTime OraScadenza
        {
            get { return _oraScadenza; }
            set { _oraScadenza = value; }
        }
        public FieldLong Allarme
        {
            get { return _allarme; }
            set { _allarme = value; }
        }
        public FieldLong GiorniPrimaAllarme
        {
            get { return _giorniPrimaAllarme; }
            set { _giorniPrimaAllarme = value; }
        }
        public FieldLong Priorita
        {
            get { return _priorita; }
            set { _priorita = value; }
        }
        public FieldLong CodTipoScadenza
        {
            get { return _codTipoScadenza; }
            set { _codTipoScadenza = value; }
        }
        public FieldString UfficioCompetente
        {
            get { return _ufficioCompetente; }
            set { _ufficioCompetente = value; }
        }
        public FieldString NoteScadenza
        {
            get { return _noteScadenza; }
            set { _noteScadenza = value; }
        }
        public FieldLong Stato
        {
            get { return _stato; }
            set { _stato = value; }
        }
        public FieldBit FlagAttivitaGratuita
        {
            get { return _flagAttivitaGratuita; }
            set { _flagAttivitaGratuita = value; }
        }
        public FieldLong IDAttivitaPredefinita
        {
            get { return _idAttivitaPredefinita; }
            set { _idAttivitaPredefinita = value; }
        }
        public FieldLong IDScadenzaPadre
        {
            get { return _idScadenzaPadre; }
            set { _idScadenzaPadre = value; }
        }
        public FieldLong DistanzaPadre
        {
            get { return _distanzaPadre; }
            set { _distanzaPadre = value; }
        }
        public FieldString UnitaDistanzaPadre
        {
            get { return _unitaDistanzaPadre; }
            set { _unitaDistanzaPadre = value; }
        }
        public FieldLong TempoPrescrizione
        {
            get { return _tempoPrescrizione; }
            set { _tempoPrescrizione = value; }
        }
        public FieldString TipoTempoPrescizione
        {
            get { return _tipoTempoPrescizione; }
            set { _tipoTempoPrescizione = value; }
        }
        public FieldString CampoTesto1
        {
            get { return _campoTesto1; }
            set { _campoTesto1 = value; }
        }
        public FieldString CampoTesto2
        {
            get { return _campoTesto2; }
            set { _campoTesto2 = value; }
        }
        public FieldLong CampoNumerico1
        {
            get { return _campoNumerico1; }
            set { _campoNumerico1 = value; }
        }
        public FieldDouble CampoNumerico2
        {
            get { return _campoNumerico2; }
            set { _campoNumerico2 = value; }
        }
        public FieldString IdEventoGoogle
        {
            get { return _idEventoGoogle; }
            set { _idEventoGoogle = value; }
        }
        public FieldDateTime DataOraInsertDbPW
        {
            get { return _dataOraInsertDbPW; }
            set { _dataOraInsertDbPW = value; }
        }
        public FieldDateTime DataOraScadenzaPW
        {
            get { return _dataOraScadenzaPW; }
            set { _dataOraScadenzaPW = value; }
        }
        public FieldString GiudicePW
        {
            get { return _giudicePW; }
            set { _giudicePW = value; }
        }
        public FieldString DescScadenzaPW
        {
            get { return _descScadenzaPW; }
            set { _descScadenzaPW = value; }
        }
        public FieldLong UltimaAzionePW
        {
            get { return _ultimaAzionePW; }
            set { _ultimaAzionePW = value; }
        }
        public FieldBit AnnullataDalPW
        {
            get { return _annullataDalPW; }
            set { _annullataDalPW = value; }
        }
        public FieldString SettoreImportPW
        {
            get { return _settoreImportPW; }
            set { _settoreImportPW = value; }
        }
        public FieldString RegistroImportPW
        {
            get { return _registroImportPW; }
            set { _registroImportPW = value; }
        }
        public FieldString EnteImportPW
        {
            get { return _enteImportPW; }
            set { _enteImportPW = value; }
        }
        public FieldLong TipoAnnullamento
        {
            get { return _tipoAnnullamento; }
            set { _tipoAnnullamento = value; }
        }
        public FieldDateTime Durata
        {
            get { return _durata; }
            set { _durata = value; }
        }

        /// <summary>
        /// Setting this moves the cursor and reloads every holder from the new row.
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
                // Clamps only at the lower bound: Row = 0 and Row = -3 both become 1. A value past
                // RowCount is kept as given, and only EOF reports it. Example: after a Select that
                // returns 3 rows, setting Row = Row + 1 three times leaves _row at 4 and EOF true.
                _row = (_row < 1) ? 1 : _row;
                // The reload runs even when the value equals the current row, which overwrites any
                // unsaved edits in the holders with the stored values.
                ValorizzaCampi();
            }            
        }

        /// <summary>
        /// Counts the rows in the last result. Before any Select the dataset has no table with this
        /// name, so the DataTableCollection indexer returns null and reading Rows throws. RowCount,
        /// and therefore EOF, needs a Select first.
        /// </summary>
        public int RowCount
        {
            get
            {
                return _dataset.Tables[_tabellaDB].Rows.Count;
            }
        }

        /// <summary>
        /// Resets every holder to its empty value: 0 for numeric columns, "" for text, false for
        /// bit columns, and the parameterless Clear for date-time columns. It runs before each row
        /// load and after each fill, so loading always starts from these defaults.
        /// </summary>
        public void ClearFields()
        {
            _idScadenza.Clear(0);
            _codPratica.Clear(0);
            _codUtente.Clear(0);
            _idVoceTariffario.Clear(0);
            _descrizioneScadenza.Clear("");
            _dataScadenza.Clear();
            _oraScadenza.Clear();
            _allarme.Clear(0);
            _giorniPrimaAllarme.Clear(0);
            _priorita.Clear(0);
            _codTipoScadenza.Clear(0);
            _ufficioCompetente.Clear("");
            _noteScadenza.Clear("");
            _stato.Clear(0);
            _flagAttivitaGratuita.Clear(false);
            _idAttivitaPredefinita.Clear(0);
            _idScadenzaPadre.Clear(0);
            _distanzaPadre.Clear(0);
            _unitaDistanzaPadre.Clear("");
            _tempoPrescrizione.Clear(0);
            _tipoTempoPrescizione.Clear("");
            _campoTesto1.Clear("");
            _campoTesto2.Clear("");
            _campoNumerico1.Clear(0);
            _campoNumerico2.Clear(0);
            _idEventoGoogle.Clear("");
            _dataOraInsertDbPW.Clear();
            _dataOraScadenzaPW.Clear();
            _giudicePW.Clear("");
            _descScadenzaPW.Clear("");
            _ultimaAzionePW.Clear(0);
            _annullataDalPW.Clear(false);
            _settoreImportPW.Clear("");
            _registroImportPW.Clear("");
            _enteImportPW.Clear("");
            _tipoAnnullamento.Clear(0);
            _durata.Clear();
        }
        
        /// <summary>
        /// True once the cursor is past the last row. With 2 rows, _row 1 and 2 give false and 3
        /// gives true. With an empty result RowCount is 0 and _row is 1, so EOF is true straight
        /// after the Select.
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
        /// Copies the current row into every holder. ClearFields runs first so each holder starts
        /// from its default. Each ReadDataTableValue call receives the result table, the cursor's
        /// _row as it stands, and the holder, whose Field names the column. Its return value
        /// replaces the holder.
        /// </summary>
        private void ValorizzaCampi()
        {
            ClearFields();
            _idScadenza = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, _idScadenza);
            _codPratica = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, _codPratica);
            _codUtente = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, _codUtente);
            _idVoceTariffario = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, _idVoceTariffario);
            _descrizioneScadenza = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, _descrizioneScadenza);
            _dataScadenza = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, _dataScadenza);
            _oraScadenza = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, _oraScadenza);
            _allarme = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, _allarme);
            _giorniPrimaAllarme = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, _giorniPrimaAllarme);
            _priorita = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, _priorita);
            _codTipoScadenza = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, _codTipoScadenza);
            _ufficioCompetente = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, _ufficioCompetente);
            _noteScadenza = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, _noteScadenza);
            _stato = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, _stato);
            _flagAttivitaGratuita = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, _flagAttivitaGratuita);
            _idAttivitaPredefinita = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, _idAttivitaPredefinita);
            _idScadenzaPadre = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, _idScadenzaPadre);
            _distanzaPadre = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, _distanzaPadre);
            _unitaDistanzaPadre = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, _unitaDistanzaPadre);
            _tempoPrescrizione = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, _tempoPrescrizione);
            _tipoTempoPrescizione = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, _tipoTempoPrescizione);
            _campoTesto1 = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, _campoTesto1);
            _campoTesto2 = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, _campoTesto2);
            _campoNumerico1 = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, _campoNumerico1);
            _campoNumerico2 = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, _campoNumerico2);
            _idEventoGoogle = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, _idEventoGoogle);
            _dataOraInsertDbPW = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, _dataOraInsertDbPW);
            _dataOraScadenzaPW = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, _dataOraScadenzaPW);
            _giudicePW = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, _giudicePW);
            _descScadenzaPW = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, _descScadenzaPW);
            _ultimaAzionePW = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, _ultimaAzionePW);
            _annullataDalPW = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, _annullataDalPW);
            _settoreImportPW = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, _settoreImportPW);
            _registroImportPW = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, _registroImportPW);
            _enteImportPW = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, _enteImportPW);
            _tipoAnnullamento = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, _tipoAnnullamento);
            _durata = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, _durata);
        }

        /// <summary>
        /// Runs a SELECT and puts the cursor on its first row, in this order. _row is set to 1
        /// before the fill, so the later ValorizzaCampi reads the first row. _dataset.Clear removes
        /// the previous result's rows while the table and its columns stay, so Fill does not append
        /// to them. ClearFields then leaves defaults in every holder when the query returns
        /// nothing.
        /// </summary>
        private void FillDataTable(string sql)
        {
            // OleDbDataAdapter.Fill opens a closed connection itself and closes it again
            // afterwards. Selecting therefore works whether or not the connection is already open,
            // unlike the ExecuteNonQuery calls in Update, Delete and Insert, which need it open.
            OleDbDataAdapter adapter = new OleDbDataAdapter(sql, this.Database.Connection);
            _row = 1 ;
            _dataset.Clear();
            // Fill adds any column the existing table lacks. After Selects with different field
            // lists the table can hold columns from both, and columns the current query did not
            // return are null in its rows.
            adapter.Fill(_dataset, _tabellaDB);
            ClearFields();

            // Loads only when there is at least one row. Otherwise the cleared holders, together
            // with EOF returning true, describe the empty result.
            if (_dataset.Tables[_tabellaDB].Rows.Count > 0)
            {
                ValorizzaCampi();
            }
        }

        /// <summary>
        /// Builds a free-form SELECT from three text parts; none may be null, because Trim is
        /// called on each. An empty fields becomes "*", and the WHERE and ORDER BY keywords are
        /// added only for non-blank where and orderby. Example: fields "", where "Stato = 1",
        /// orderby "DataScadenza" with Top = 0 gives "SELECT * FROM Scadenza WHERE Stato = 1 ORDER
        /// BY DataScadenza". The where and orderby text enters the SQL unchanged, so it must
        /// already be valid SQL for the provider.
        /// </summary>
        public void SelectWhere(string fields, string where, string orderby)
        {
            string sql = "";
			
			if(fields.Trim().Length==0)
			{
				fields = "*";
			}
			
			// A where made only of spaces fails this test but is still appended below, which adds
			// nothing but whitespace after the table name.
			if(where.Trim().Length>0)
			{
				where = " WHERE " + where;
			}

			if(orderby.Trim().Length>0)
			{
				orderby = " ORDER BY " + orderby;
			}
			
			sql = "SELECT " ;
			if(Top > 0)
			{
				sql = sql + "TOP " + Top.ToString() + " ";
			}
			sql = sql + fields;
			sql = sql + " FROM " + _tabellaDB ;
			sql = sql + where;
			sql = sql + orderby;

			FillDataTable(sql) ;
        }

        /// <summary>
        /// Reads the whole table, or the first Top rows, with no filter and no ordering.
        /// </summary>
        public void Select(string fields)
        {
			string sql = "" ;
			
			if(fields.Trim().Length==0)
			{
				fields = "*";
			}
			
			sql = "SELECT ";
			if(Top > 0)
			{
				sql = sql + "TOP " + Top.ToString() + " ";
			}
			sql = sql + fields;			
			sql = sql + " FROM " + _tabellaDB ;
			
			FillDataTable(sql) ;
        }
			
        /// <summary>
        /// Filters on CodPratica only. The number is concatenated directly, so codpratica 42 with
        /// empty fields and Top 0 gives "SELECT * FROM Scadenza WHERE  ( CodPratica = 42 ) ".
        /// </summary>
        public void Select(string fields,  long codpratica)
        {
			string sql = "";
			
			if(fields.Trim().Length==0)
			{
				fields = "*";
			}
			
			sql = "SELECT ";
			if(Top > 0)
			{
				sql = sql + "TOP " + Top.ToString() + " ";
			}
			sql = sql + fields;
			sql = sql + " FROM " + _tabellaDB ;
			sql = sql + " WHERE ";
			sql = sql + " ( ";
			// The column name comes from the holder's Field, so swapping the CodPratica holder
			// through its setter also changes this filter.
			sql = sql + _codPratica.Field + " = " + codpratica;
			sql = sql + " ) ";

			FillDataTable(sql) ;
        }

        /// <summary>
        /// Filters on practice, user and due date together with AND, so only rows matching all
        /// three values are returned. Libreria.GetSqlDate turns the date into the text compared
        /// here. The test is equality, so a row matches only when its stored DataScadenza equals
        /// that value exactly.
        /// </summary>
        public void Select(string fields,  long codpratica, long codiceutente, DateTime datascadenza)
        {
			string sql = "";
			
			if(fields.Trim().Length==0)
			{
				fields = "*";
			}
			
			sql = "SELECT ";
			if(Top > 0)
			{
				sql = sql + "TOP " + Top.ToString() + " ";
			}
			sql = sql + fields;
			sql = sql + " FROM " + _tabellaDB ;
			sql = sql + " WHERE ";
			sql = sql + " ( ";
			sql = sql + _codPratica.Field + " = " + codpratica + " AND ";
			sql = sql + _codUtente.Field + " = " + codiceutente + " AND ";			
			sql = sql + _dataScadenza.Field + " = " + Libreria.GetSqlDate(datascadenza, true);
			sql = sql + " ) ";

			FillDataTable(sql) ;
        }
			
        /// <summary>
        /// Joins one SET fragment per holder, in the same column order as Insert, without the
        /// identity column. numerorighe starts empty and is passed by ref to every call, so each
        /// GetSqlUpdate call sees whatever the earlier calls left in it. Update treats an all-blank
        /// result as nothing to write.
        /// </summary>
        private string GetStringaUpdate()
        {
			string risultato = "";
			string numerorighe = "";
			
			risultato = risultato + Libreria.GetSqlUpdate(_codPratica, ref numerorighe);
			risultato = risultato + Libreria.GetSqlUpdate(_codUtente, ref numerorighe);
			risultato = risultato + Libreria.GetSqlUpdate(_idVoceTariffario, ref numerorighe);
			risultato = risultato + Libreria.GetSqlUpdate(_descrizioneScadenza, ref numerorighe);
			risultato = risultato + Libreria.GetSqlUpdate(_dataScadenza, ref numerorighe);
			risultato = risultato + Libreria.GetSqlUpdate(_oraScadenza, ref numerorighe);
			risultato = risultato + Libreria.GetSqlUpdate(_allarme, ref numerorighe);
			risultato = risultato + Libreria.GetSqlUpdate(_giorniPrimaAllarme, ref numerorighe);
			risultato = risultato + Libreria.GetSqlUpdate(_priorita, ref numerorighe);
			risultato = risultato + Libreria.GetSqlUpdate(_codTipoScadenza, ref numerorighe);
			risultato = risultato + Libreria.GetSqlUpdate(_ufficioCompetente, ref numerorighe);
			risultato = risultato + Libreria.GetSqlUpdate(_noteScadenza, ref numerorighe);
			risultato = risultato + Libreria.GetSqlUpdate(_stato, ref numerorighe);
			risultato = risultato + Libreria.GetSqlUpdate(_flagAttivitaGratuita, ref numerorighe);
			risultato = risultato + Libreria.GetSqlUpdate(_idAttivitaPredefinita, ref numerorighe);
			risultato = risultato + Libreria.GetSqlUpdate(_idScadenzaPadre, ref numerorighe);
			risultato = risultato + Libreria.GetSqlUpdate(_distanzaPadre, ref numerorighe);
			risultato = risultato + Libreria.GetSqlUpdate(_unitaDistanzaPadre, ref numerorighe);
			risultato = risultato + Libreria.GetSqlUpdate(_tempoPrescrizione, ref numerorighe);
			risultato = risultato + Libreria.GetSqlUpdate(_tipoTempoPrescizione, ref numerorighe);
			risultato = risultato + Libreria.GetSqlUpdate(_campoTesto1, ref numerorighe);
			risultato = risultato + Libreria.GetSqlUpdate(_campoTesto2, ref numerorighe);
			risultato = risultato + Libreria.GetSqlUpdate(_campoNumerico1, ref numerorighe);
			risultato = risultato + Libreria.GetSqlUpdate(_campoNumerico2, ref numerorighe);
			risultato = risultato + Libreria.GetSqlUpdate(_idEventoGoogle, ref numerorighe);
			risultato = risultato + Libreria.GetSqlUpdate(_dataOraInsertDbPW, ref numerorighe);
			risultato = risultato + Libreria.GetSqlUpdate(_dataOraScadenzaPW, ref numerorighe);
			risultato = risultato + Libreria.GetSqlUpdate(_giudicePW, ref numerorighe);
			risultato = risultato + Libreria.GetSqlUpdate(_descScadenzaPW, ref numerorighe);
			risultato = risultato + Libreria.GetSqlUpdate(_ultimaAzionePW, ref numerorighe);
			risultato = risultato + Libreria.GetSqlUpdate(_annullataDalPW, ref numerorighe);
			risultato = risultato + Libreria.GetSqlUpdate(_settoreImportPW, ref numerorighe);
			risultato = risultato + Libreria.GetSqlUpdate(_registroImportPW, ref numerorighe);
			risultato = risultato + Libreria.GetSqlUpdate(_enteImportPW, ref numerorighe);
			risultato = risultato + Libreria.GetSqlUpdate(_tipoAnnullamento, ref numerorighe);
			risultato = risultato + Libreria.GetSqlUpdate(_durata, ref numerorighe);

			return risultato.ToString();
        }

        /// <summary>
        /// Writes every holder's current value to the row whose ID_Scadenza equals idevento. The
        /// target ID is the argument, not _idScadenza.Value, so values loaded from one row can be
        /// written to another. Example: after a Select and Row = 2, Update(7) writes row 2's
        /// values, with any edits, into record 7. The affected-row count is not checked.
        /// </summary>
        public void Update( long idevento)
        {
			string stringa_aggiornamento = "" ;
			string sql = "" ;
			
			stringa_aggiornamento = GetStringaUpdate();
			
			// Blank SET text means there is nothing to write. The method returns without touching
			// the database instead of running "UPDATE ... SET  WHERE", which the provider could
			// not parse.
			if (stringa_aggiornamento.Trim().Length == 0)
			{
				return ;
			}

			sql = " UPDATE " + _tabellaDB + Environment.NewLine;
			sql = sql + " SET " + stringa_aggiornamento + Environment.NewLine;
			sql = sql + " WHERE " + Environment.NewLine;
			sql = sql + "(";
			// The ID is appended directly inside the parentheses, so idevento 7 gives
			// "(ID_Scadenza = 7)".
			sql = sql + _idScadenza.Field + " = " + idevento;
			sql = sql + ")";
			
			// The command is disposed at the end of the block, while the connection stays open and
			// belongs to Database.
			using(OleDbCommand cmd = new OleDbCommand(sql, this.Database.Connection))            
			{
			    cmd.ExecuteNonQuery();
			}
		}
				
        /// <summary>
        /// Removes each row whose ID_Scadenza equals idevento over the shared connection, which
        /// must be open. The cursor, dataset and holders are left as they were, so RowCount still
        /// counts a deleted row until the next Select.
        /// </summary>
        public void Delete( long idevento)
        {
			string sql = "";
			
			sql = " DELETE FROM " + _tabellaDB + Environment.NewLine;
			sql = sql + " WHERE " + Environment.NewLine;
			sql = sql + _idScadenza.Field + " = " + idevento;
			
			using(OleDbCommand cmd = new OleDbCommand(sql, this.Database.Connection))            
			{
			    cmd.ExecuteNonQuery();
			}
        }
        
        
        /// <summary>
        /// Adds one row from the holders' current values, then stores the generated ID in
        /// IDScadenza. The column list and the VALUES list are built in the same order and must
        /// stay aligned one for one. ID_Scadenza is left out of both so the database generates it.
        /// </summary>
        public void Insert()
        {
            string sql = "";
			
			sql = sql + "INSERT INTO " + _tabellaDB + Environment.NewLine;
			sql = sql + " ( " + Environment.NewLine;
			sql = sql + _codPratica.Field + "," + Environment.NewLine;
			sql = sql + _codUtente.Field + "," + Environment.NewLine;
			sql = sql + _idVoceTariffario.Field + "," + Environment.NewLine;
			sql = sql + _descrizioneScadenza.Field + "," + Environment.NewLine;
			sql = sql + _dataScadenza.Field + "," + Environment.NewLine;
			sql = sql + _oraScadenza.Field + "," + Environment.NewLine;
			sql = sql + _allarme.Field + "," + Environment.NewLine;
			sql = sql + _giorniPrimaAllarme.Field + "," + Environment.NewLine;
			sql = sql + _priorita.Field + "," + Environment.NewLine;
			sql = sql + _codTipoScadenza.Field + "," + Environment.NewLine;
			sql = sql + _ufficioCompetente.Field + "," + Environment.NewLine;
			sql = sql + _noteScadenza.Field + "," + Environment.NewLine;
			sql = sql + _stato.Field + "," + Environment.NewLine;
			sql = sql + _flagAttivitaGratuita.Field + "," + Environment.NewLine;
			sql = sql + _idAttivitaPredefinita.Field + "," + Environment.NewLine;
			sql = sql + _idScadenzaPadre.Field + "," + Environment.NewLine;
			sql = sql + _distanzaPadre.Field + "," + Environment.NewLine;
			sql = sql + _unitaDistanzaPadre.Field + "," + Environment.NewLine;
			sql = sql + _tempoPrescrizione.Field + "," + Environment.NewLine;
			sql = sql + _tipoTempoPrescizione.Field + "," + Environment.NewLine;
			sql = sql + _campoTesto1.Field + "," + Environment.NewLine;
			sql = sql + _campoTesto2.Field + "," + Environment.NewLine;
			sql = sql + _campoNumerico1.Field + "," + Environment.NewLine;
			sql = sql + _campoNumerico2.Field + "," + Environment.NewLine;
			sql = sql + _idEventoGoogle.Field + "," + Environment.NewLine;
			sql = sql + _dataOraInsertDbPW.Field + "," + Environment.NewLine;
			sql = sql + _dataOraScadenzaPW.Field + "," + Environment.NewLine;
			sql = sql + _giudicePW.Field + "," + Environment.NewLine;
			sql = sql + _descScadenzaPW.Field + "," + Environment.NewLine;
			sql = sql + _ultimaAzionePW.Field + "," + Environment.NewLine;
			sql = sql + _annullataDalPW.Field + "," + Environment.NewLine;
			sql = sql + _settoreImportPW.Field + "," + Environment.NewLine;
			sql = sql + _registroImportPW.Field + "," + Environment.NewLine;
			sql = sql + _enteImportPW.Field + "," + Environment.NewLine;
			sql = sql + _tipoAnnullamento.Field + "," + Environment.NewLine;
			// The last column has no trailing comma. A column added after it needs a comma on this
			// line, and the same change is needed in the VALUES list.
			sql = sql + _durata.Field + Environment.NewLine;
			sql = sql + " ) " + Environment.NewLine;

			
			sql = sql + " VALUES " + Environment.NewLine;
			sql = sql + " ( " + Environment.NewLine;
			
			// Values follow the column order above exactly; a missing or swapped line shifts every
			// later value into the wrong column.
			sql = sql + _codPratica.ValueSql + "," + Environment.NewLine;
			sql = sql + _codUtente.ValueSql + "," + Environment.NewLine;
			sql = sql + _idVoceTariffario.ValueSql + "," + Environment.NewLine;
			sql = sql + _descrizioneScadenza.ValueSql + "," + Environment.NewLine;
			sql = sql + _dataScadenza.ValueSql + "," + Environment.NewLine;
			sql = sql + _oraScadenza.ValueSql + "," + Environment.NewLine;
			sql = sql + _allarme.ValueSql + "," + Environment.NewLine;
			sql = sql + _giorniPrimaAllarme.ValueSql + "," + Environment.NewLine;
			sql = sql + _priorita.ValueSql + "," + Environment.NewLine;
			sql = sql + _codTipoScadenza.ValueSql + "," + Environment.NewLine;
			sql = sql + _ufficioCompetente.ValueSql + "," + Environment.NewLine;
			sql = sql + _noteScadenza.ValueSql + "," + Environment.NewLine;
			sql = sql + _stato.ValueSql + "," + Environment.NewLine;
			sql = sql + _flagAttivitaGratuita.ValueSql + "," + Environment.NewLine;
			sql = sql + _idAttivitaPredefinita.ValueSql + "," + Environment.NewLine;
			sql = sql + _idScadenzaPadre.ValueSql + "," + Environment.NewLine;
			sql = sql + _distanzaPadre.ValueSql + "," + Environment.NewLine;
			sql = sql + _unitaDistanzaPadre.ValueSql + "," + Environment.NewLine;
			sql = sql + _tempoPrescrizione.ValueSql + "," + Environment.NewLine;
			sql = sql + _tipoTempoPrescizione.ValueSql + "," + Environment.NewLine;
			sql = sql + _campoTesto1.ValueSql + "," + Environment.NewLine;
			sql = sql + _campoTesto2.ValueSql + "," + Environment.NewLine;
			sql = sql + _campoNumerico1.ValueSql + "," + Environment.NewLine;
			sql = sql + _campoNumerico2.ValueSql + "," + Environment.NewLine;
			sql = sql + _idEventoGoogle.ValueSql + "," + Environment.NewLine;
			sql = sql + _dataOraInsertDbPW.ValueSql + "," + Environment.NewLine;
			sql = sql + _dataOraScadenzaPW.ValueSql + "," + Environment.NewLine;
			sql = sql + _giudicePW.ValueSql + "," + Environment.NewLine;
			sql = sql + _descScadenzaPW.ValueSql + "," + Environment.NewLine;
			sql = sql + _ultimaAzionePW.ValueSql + "," + Environment.NewLine;
			sql = sql + _annullataDalPW.ValueSql + "," + Environment.NewLine;
			sql = sql + _settoreImportPW.ValueSql + "," + Environment.NewLine;
			sql = sql + _registroImportPW.ValueSql + "," + Environment.NewLine;
			sql = sql + _enteImportPW.ValueSql + "," + Environment.NewLine;
			sql = sql + _tipoAnnullamento.ValueSql + "," + Environment.NewLine;
			sql = sql + _durata.ValueSql + Environment.NewLine;
			sql = sql + " ) " + Environment.NewLine;

			// ExecuteNonQuery needs the Database connection already open; unlike Fill, it does not
			// open the connection itself.
			using (OleDbCommand cmd = new OleDbCommand(sql, this.Database.Connection))
			{
			    cmd.ExecuteNonQuery();
			    
			    // Reusing the same command keeps the identity query on the connection that just
			    // ran the INSERT, so @@Identity returns the ID generated by that insert.
			    cmd.CommandText = @"SELECT @@Identity";
                // ExecuteScalar returns object, which is unboxed here as int and stored only in
                // the holder's Value. No Select runs afterwards, so the dataset, Row and RowCount
                // do not include the new row.
                _idScadenza.Value = (int)cmd.ExecuteScalar();
			}            
        }                      
     }
}
