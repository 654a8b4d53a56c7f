/*
 * Wraps the Pratica table: an instance keeps one query result in a DataSet and exposes the current
 * row through one typed field object per column. The Select overloads and SelectWhere build a
 * SELECT statement as text. FillDataTable runs it through an OleDbDataAdapter on
 * Database.Connection and copies the first row, if any, into the field properties. Setting Row
 * moves to another 1-based row, and EOF tells when that counter has passed the last one. Insert,
 * Update and Delete build their statements as text from the same field objects; Database must be
 * assigned before any query or command runs.
 */
using System;
using System.Data;
using System.Text;
using System.Windows.Forms;
using System.Data.OleDb;

namespace AgendaDatabase
{
    public class Pratica
    {
        /// <summary>
        /// Supplies the connection for every query and command. The constructor leaves it null when
        /// called without an argument, and every select or write then throws NullReferenceException
        /// until it is assigned.
        /// </summary>
        public Database Database;
        /// <summary>
        /// Static, so the table name, and the DataSet name built from it, are the same for all
        /// instances. Static initializers run before instance ones, so it is already set when
        /// _dataset below uses it.
        /// </summary>
        private static string _tabellaDB = "Pratica";
        /// <summary>
        /// Row limit for the SELECT builders: above 0 they emit TOP n, so Top = 10 returns at most
        /// ten rows. A value of 0 or less leaves the query unlimited. Update, Delete and Insert
        /// ignore it.
        /// </summary>
        public long Top;
        /// <summary>
        /// 1-based index of the current row in the loaded table, shared by Row, EOF and
        /// ValorizzaCampi.
        /// </summary>
        private int _row;
        /// <summary>
        /// Holds the latest result in a table named after _tabellaDB. Each fill clears it first, so
        /// only one result set is kept at a time.
        /// </summary>
        private DataSet _dataset = new DataSet("ds" + _tabellaDB);


        //--------------------------------
        //
        //  definizione dei campi della tabella
        //
        //--------------------------------
        public DataTypes.FieldLong CodPratica { get; set; } =       new DataTypes.FieldLong()      { Field = "CodPratica" };
        /// <summary>
        /// Each property pairs a column name (Field) with its current value. ValorizzaCampi
        /// replaces these objects when a row is loaded, which is why they have setters. The Field
        /// text is what goes into the SQL, so it must match the column name in the table.
        /// </summary>
        public DataTypes.FieldLong CodTitolare { get; set; } =       new DataTypes.FieldLong()      { Field = "CodTitolare" };
        public DataTypes.FieldString RifInterno { get; set; } =       new DataTypes.FieldString()      { Field = "RifInterno" , maxLength = 25 };
        public DataTypes.FieldString Oggetto { get; set; } =       new DataTypes.FieldString()      { Field = "Oggetto" , maxLength = 255 };
        public DataTypes.FieldString Note { get; set; } =       new DataTypes.FieldString()      { Field = "Note" , maxLength = 0 };
        public DataTypes.FieldLong CodStatoPratica { get; set; } =       new DataTypes.FieldLong()      { Field = "CodStatoPratica" };
        public DataTypes.FieldDateTime DecorrenzaStato { get; set; } =       new DataTypes.FieldDateTime()      { Field = "DecorrenzaStato" };
        public DataTypes.FieldDateTime DataInizio { get; set; } =       new DataTypes.FieldDateTime()      { Field = "DataInizio" };
        public DataTypes.FieldString CampoTesto1 { get; set; } =       new DataTypes.FieldString()      { Field = "CampoTesto1" , maxLength = 255 };
        public DataTypes.FieldString CampoTesto2 { get; set; } =       new DataTypes.FieldString()      { Field = "CampoTesto2" , maxLength = 255 };
        public DataTypes.FieldLong CampoNumerico1 { get; set; } =       new DataTypes.FieldLong()      { Field = "CampoNumerico1" };
        public DataTypes.FieldLong CampoNumerico2 { get; set; } =       new DataTypes.FieldLong()      { Field = "CampoNumerico2" };
        public DataTypes.FieldString NumeroSentenza { get; set; } =       new DataTypes.FieldString()      { Field = "NumeroSentenza" , maxLength = 50 };
        public DataTypes.FieldDateTime Provvedimento { get; set; } =       new DataTypes.FieldDateTime()      { Field = "Provvedimento" };
        public DataTypes.FieldDateTime Registrazione { get; set; } =       new DataTypes.FieldDateTime()      { Field = "Registrazione" };
        public DataTypes.FieldDateTime DepositoSentenza { get; set; } =       new DataTypes.FieldDateTime()      { Field = "DepositoSentenza" };
        public DataTypes.FieldDateTime NotificaSentenza { get; set; } =       new DataTypes.FieldDateTime()      { Field = "NotificaSentenza" };
        public DataTypes.FieldDateTime PassaggioGiudicato { get; set; } =       new DataTypes.FieldDateTime()      { Field = "PassaggioGiudicato" };
        public DataTypes.FieldString NotaA { get; set; } =       new DataTypes.FieldString()      { Field = "NotaA" , maxLength = 255 };
        public DataTypes.FieldString NotaB { get; set; } =       new DataTypes.FieldString()      { Field = "NotaB" , maxLength = 0 };
        public DataTypes.FieldBit FlagNote { get; set; } =       new DataTypes.FieldBit()      { Field = "FlagNote" };
        public DataTypes.FieldString CodPolisWeb { get; set; } =       new DataTypes.FieldString()      { Field = "CodPolisWeb" , maxLength = 50 };
        public DataTypes.FieldString StatoPolisweb { get; set; } =       new DataTypes.FieldString()      { Field = "StatoPolisweb" , maxLength = 255 };
        public DataTypes.FieldString IdFascicoloPW { get; set; } =       new DataTypes.FieldString()      { Field = "IdFascicoloPW" , maxLength = 15 };
        public DataTypes.FieldString NumeroRuoloImportPW { get; set; } =       new DataTypes.FieldString()      { Field = "numeroRuoloImportPW" , maxLength = 15 };
        public DataTypes.FieldString AnnoRuoloImportPW { get; set; } =       new DataTypes.FieldString()      { Field = "annoRuoloImportPW" , maxLength = 4 };
        public DataTypes.FieldString IdDfaImportPW { get; set; } =       new DataTypes.FieldString()      { Field = "idDfaImportPW" , maxLength = 15 };
        public DataTypes.FieldString SubProcImportPW { get; set; } =       new DataTypes.FieldString()      { Field = "subProcImportPW" , maxLength = 2 };
        public DataTypes.FieldString SettoreImportPW { get; set; } =       new DataTypes.FieldString()      { Field = "settoreImportPW" , maxLength = 1 };
        public DataTypes.FieldBit VisionePresa { get; set; } =       new DataTypes.FieldBit()      { Field = "VisionePresa" };
        public DataTypes.FieldString RegistroImportPW { get; set; } =       new DataTypes.FieldString()      { Field = "RegistroImportPW" , maxLength = 2 };
        public DataTypes.FieldString EnteImportPW { get; set; } =       new DataTypes.FieldString()      { Field = "EnteImportPW" , maxLength = 13 };
        public DataTypes.FieldDateTime DataUltimaUdienzaPW { get; set; } =       new DataTypes.FieldDateTime()      { Field = "DataUltimaUdienzaPW" };
        public DataTypes.FieldString Registro { get; set; } =       new DataTypes.FieldString()      { Field = "Registro" , maxLength = 2 };
        public DataTypes.FieldString TipoSentenza { get; set; } =       new DataTypes.FieldString()      { Field = "TipoSentenza" , maxLength = 255 };
        public DataTypes.FieldString ProvvedimentoSentenza { get; set; } =       new DataTypes.FieldString()      { Field = "ProvvedimentoSentenza" , maxLength = 255 };
        public DataTypes.FieldString EsitoSentenza { get; set; } =       new DataTypes.FieldString()      { Field = "EsitoSentenza" , maxLength = 255 };
        public DataTypes.FieldDouble ImportoSentenza { get; set; } =       new DataTypes.FieldDouble()      { Field = "ImportoSentenza" };
        public DataTypes.FieldLong UltimaOperazionePW { get; set; } =       new DataTypes.FieldLong()      { Field = "UltimaOperazionePW" };
        public DataTypes.FieldLong CodPraticaPrecedente { get; set; } =       new DataTypes.FieldLong()      { Field = "CodPraticaPrecedente" };
        public DataTypes.FieldString FattElRifAmministrazione { get; set; } =       new DataTypes.FieldString()      { Field = "fattelRifAmministrazione" , maxLength = 11 };
        public DataTypes.FieldString FattElCausale { get; set; } =       new DataTypes.FieldString()      { Field = "fattelCausale" , maxLength = 200 };

        //---------------------------------
        //
        // inizializza la classe e memorizza la connessione
        //
        //---------------------------------
        public Pratica(Database database = null)
        {
            // Only stores the reference and runs no query. The DataSet has no Pratica table until
            // the first select fills it.
            this.Database = database;
        }


        //---------------------------------
        //
        //  Nome fisico della tabella
        //
        //---------------------------------
        public string Tabella
        {
            get { return _tabellaDB; }
        }


        //---------------------------------
        //
        //  Record corrente
        //
        //---------------------------------
        public int Row
        {
            // Values below 1 are clamped to 1, so Row = 0 and Row = -5 both load the first row.
            // Every assignment reloads the fields at once from the new row. EOF compares this same
            // counter with RowCount.
            get { return _row; }
            set { _row = value;
                    _row = (_row < 1) ? 1 : _row;
                    // ValorizzaCampi reads Row, which now returns the clamped value.
                    ValorizzaCampi();
                }
        }

        //---------------------------------
        //
        //  ritorna il numero di record 
        //  della query attualmente aperta
        //
        //---------------------------------
        public int RowCount
        {
            // Counts the rows of the last loaded result. The table only exists in the DataSet
            // after a select has filled it, so calling this earlier finds a null table and throws.
            get { return _dataset.Tables[_tabellaDB].Rows.Count; }
        }


        /// <summary>
        /// Resets every field to its empty value: 0 for numbers, "" for text, false for bit fields
        /// and the parameterless Clear for dates. FillDataTable calls it so that an empty result
        /// keeps nothing from a previous query, and ValorizzaCampi calls it before reading a row.
        /// </summary>
        public void ClearFields()
        {
            CodPratica.Clear(0);
            CodTitolare.Clear(0);
            RifInterno.Clear("");
            Oggetto.Clear("");
            Note.Clear("");
            CodStatoPratica.Clear(0);
            DecorrenzaStato.Clear();
            DataInizio.Clear();
            CampoTesto1.Clear("");
            CampoTesto2.Clear("");
            CampoNumerico1.Clear(0);
            CampoNumerico2.Clear(0);
            NumeroSentenza.Clear("");
            Provvedimento.Clear();
            Registrazione.Clear();
            DepositoSentenza.Clear();
            NotificaSentenza.Clear();
            PassaggioGiudicato.Clear();
            NotaA.Clear("");
            NotaB.Clear("");
            FlagNote.Clear(false);
            CodPolisWeb.Clear("");
            StatoPolisweb.Clear("");
            IdFascicoloPW.Clear("");
            NumeroRuoloImportPW.Clear("");
            AnnoRuoloImportPW.Clear("");
            IdDfaImportPW.Clear("");
            SubProcImportPW.Clear("");
            SettoreImportPW.Clear("");
            VisionePresa.Clear(false);
            RegistroImportPW.Clear("");
            EnteImportPW.Clear("");
            DataUltimaUdienzaPW.Clear();
            Registro.Clear("");
            TipoSentenza.Clear("");
            ProvvedimentoSentenza.Clear("");
            EsitoSentenza.Clear("");
            ImportoSentenza.Clear(0);
            UltimaOperazionePW.Clear(0);
            CodPraticaPrecedente.Clear(0);
            FattElRifAmministrazione.Clear("");
            FattElCausale.Clear("");
        }

        //---------------------------------
        //
        // ritorna TRUE se il record counter oltrepassa
        // l'ultimo record
        //
        //---------------------------------
        public bool EOF()
        {
            // True once the counter is past the last row: with 3 rows, Row 3 gives false and Row 4
            // gives true. With an empty result _row is 1 and RowCount is 0, so EOF is already true
            // straight after the select.
            if (_row > RowCount)
                return true;
            else
                return false;
        }

        //---------------------------------
        //
        // trasferisce il campi della query nel
        // buffer della classe
        //
        //---------------------------------
        private void ValorizzaCampi()
        {
            // Clearing first means each field starts from its default before its value is read
            // from the row.
            ClearFields();

            // Each column is read from the current row, and its field object is replaced by the
            // one ReadDataTableValue returns. A column that is not listed here is never loaded.
            CodPratica = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], Row, CodPratica );
            CodTitolare = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], Row, CodTitolare );
            RifInterno = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], Row, RifInterno );
            Oggetto = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], Row, Oggetto );
            Note = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], Row, Note );
            CodStatoPratica = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], Row, CodStatoPratica );
            DecorrenzaStato = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], Row, DecorrenzaStato );
            DataInizio = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], Row, DataInizio );
            CampoTesto1 = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], Row, CampoTesto1 );
            CampoTesto2 = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], Row, CampoTesto2 );
            CampoNumerico1 = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], Row, CampoNumerico1 );
            CampoNumerico2 = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], Row, CampoNumerico2 );
            NumeroSentenza = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], Row, NumeroSentenza );
            Provvedimento = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], Row, Provvedimento );
            Registrazione = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], Row, Registrazione );
            DepositoSentenza = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], Row, DepositoSentenza );
            NotificaSentenza = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], Row, NotificaSentenza );
            PassaggioGiudicato = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], Row, PassaggioGiudicato );
            NotaA = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], Row, NotaA );
            NotaB = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], Row, NotaB );
            FlagNote = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], Row, FlagNote );
            CodPolisWeb = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], Row, CodPolisWeb );
            StatoPolisweb = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], Row, StatoPolisweb );
            IdFascicoloPW = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], Row, IdFascicoloPW );
            NumeroRuoloImportPW = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], Row, NumeroRuoloImportPW );
            AnnoRuoloImportPW = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], Row, AnnoRuoloImportPW );
            IdDfaImportPW = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], Row, IdDfaImportPW );
            SubProcImportPW = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], Row, SubProcImportPW );
            SettoreImportPW = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], Row, SettoreImportPW );
            VisionePresa = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], Row, VisionePresa );
            RegistroImportPW = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], Row, RegistroImportPW );
            EnteImportPW = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], Row, EnteImportPW );
            DataUltimaUdienzaPW = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], Row, DataUltimaUdienzaPW );
            Registro = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], Row, Registro );
            TipoSentenza = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], Row, TipoSentenza );
            ProvvedimentoSentenza = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], Row, ProvvedimentoSentenza );
            EsitoSentenza = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], Row, EsitoSentenza );
            ImportoSentenza = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], Row, ImportoSentenza );
            UltimaOperazionePW = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], Row, UltimaOperazionePW );
            CodPraticaPrecedente = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], Row, CodPraticaPrecedente );
            FattElRifAmministrazione = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], Row, FattElRifAmministrazione );
            FattElCausale = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], Row, FattElCausale );
        }

        //---------------------------------
        //
        //  Carica la query nel dataset dellaclasse
        //  e sincronizza gli elementi ai campi
        //  della classe.
        //
        //---------------------------------
        private void FillDataTable(string sql)
        {
            // The SQL text is used exactly as built. Fill opens the connection itself if it is
            // closed and closes it again afterwards, whereas the commands in Update, Delete and
            // Insert need it already open.
            OleDbDataAdapter da = new OleDbDataAdapter(sql, this.Database.Connection);

            // Set on the field rather than through Row, so no load happens yet, while the table
            // may still hold the previous result.
            _row = 1;
            // Removes the previous rows before Fill, which would otherwise append the new rows
            // after them in the same table.
            _dataset.Clear();
            da.Fill(_dataset, _tabellaDB);
            // Resets the fields before the row count is checked, so an empty result shows defaults
            // instead of the last record.
            ClearFields();
            
            if (_dataset.Tables[_tabellaDB].Rows.Count > 0)
            {
                // Only a non-empty result is copied into the fields, starting from row 1.
                ValorizzaCampi();
            }
        }

        //---------------------------------
        //
        //  Seleziona i campi richiesti in base
        //  alla clausola WHERE e di eventuale
        //  ORDER BY
        //
        //---------------------------------
        public void SelectWhere(string fields,string where,string orderby)
        {
            StringBuilder sb;

            // Null arguments are not accepted, because Trim on null throws NullReferenceException;
            // pass "" instead. An empty field list selects every column.
            if (fields.Trim().Length == 0)
            {
                fields = "*";
            }
            // The WHERE and ORDER BY keywords are added only for non-blank text, so callers pass
            // just the condition, for example "CodTitolare = 5".
            if (where.Trim().Length > 0)
            {
                where = " WHERE " + where;
            }

            if (orderby.Trim().Length > 0)
            {
                orderby = " ORDER BY " + orderby;
            }

            // With Top = 10, fields "", where "CodTitolare = 5" and orderby "", the lines read
            // SELECT TOP 10, then *, then FROM Pratica, then WHERE CodTitolare = 5. The line
            // breaks from AppendLine serve as the spaces between clauses.
            sb = new StringBuilder("SELECT ");
            if (Top > 0)
            {
                sb.AppendLine("TOP " + Top.ToString());
            }
            sb.AppendLine(fields);
            // The FROM clause always comes from _tabellaDB, so the caller's text cannot change the
            // table.
            sb.AppendLine(" FROM " + _tabellaDB);
            // The where and orderby texts go into the statement as given, so their syntax is the
            // caller's to get right.
            sb.AppendLine(where);
            sb.AppendLine(orderby);

            FillDataTable(sb.ToString());
        }

        //---------------------------------
        //
        //  Seleziona tutti i record della tabella
        //  con l'aggiunta dei campi richiesti
        //---------------------------------
        public void Select(string fields)
        {
            StringBuilder sb;

            // Same as SelectWhere without filtering: every row of the table, limited only by Top.
            if (fields.Trim().Length == 0)
            {
                fields = "*";
            }
            sb = new StringBuilder("SELECT ");
            
            if (Top > 0)
            {
                sb.AppendLine("TOP " + Top.ToString());
            }

            sb.AppendLine(fields);
            sb.AppendLine(" FROM " + _tabellaDB);
            FillDataTable(sb.ToString());
        }


        //---------------------------------
        //
        //  Seleziona il record della tabella identificato
        //  da chiave primaria
        //
        //---------------------------------
        public void Select(string fields,long codpratica)
        {
            StringBuilder sb;

            // Loads the rows whose CodPratica equals codpratica. The key is a number and is
            // written into the text unquoted. With no match, the fields are left at their
            // defaults.
            if (fields.Trim().Length == 0)
            {
                fields = "*";
            }
            sb = new StringBuilder("SELECT ");

            if (Top > 0)
            {
                sb.AppendLine("TOP " + Top.ToString());
            }

            sb.AppendLine(fields);
            sb.AppendLine(" FROM " + _tabellaDB);
            sb.AppendLine(" WHERE ");
            sb.AppendLine(" ( ");
            // The column name comes from CodPratica.Field, so the key column is renamed in one
            // place.
            sb.AppendLine(CodPratica.Field+ " = " + codpratica);
            sb.AppendLine(" ) ");
            FillDataTable(sb.ToString());
        }


        //---------------------------------
        //
        //  Seleziona i record della tabella 
        //  filtrando sulla base dei campi passati come parametri, con l'aggiunta dei campi richiesti
        //
        //---------------------------------
        public void Select(string fields,string annoRuolo,string numeroRuolo)
        {
            StringBuilder sb;

            if (fields.Trim().Length == 0)
            {
                fields = "*";
            }
            sb = new StringBuilder("SELECT ");

            if (Top > 0)
            {
                sb.AppendLine("TOP " + Top.ToString());
            }

            sb.AppendLine(fields);
            sb.AppendLine(" FROM " + _tabellaDB);
            sb.AppendLine(" WHERE ");
            sb.AppendLine(" ( ");
            // Both values pass through Libreria.GetSqlString before being joined. The two
            // conditions are combined with AND, so a row must match both the year and the number.
            sb.AppendLine( AnnoRuoloImportPW.Field + " = " + Libreria.GetSqlString( annoRuolo, true) + " AND ");
            sb.AppendLine( NumeroRuoloImportPW.Field + " = " + Libreria.GetSqlString( numeroRuolo, true));
            sb.AppendLine(" ) ");

            FillDataTable(sb.ToString());
        }

        /// <summary>
        /// Builds the SET list from the current field values, with one helper call per column. sep
        /// starts empty and is passed by reference, so each call sees the separator state left by
        /// the previous one. CodPratica is not included, because it identifies the row in the WHERE
        /// clause.
        /// </summary>
        private string GetStringaUpdate()
        {
            var returnValue = new StringBuilder("");
            string sep      = "";

             returnValue.AppendLine(Libreria.GetSqlUpdate(CodTitolare, ref sep));
             returnValue.AppendLine(Libreria.GetSqlUpdate(RifInterno, ref sep));
             returnValue.AppendLine(Libreria.GetSqlUpdate(Oggetto, ref sep));
             returnValue.AppendLine(Libreria.GetSqlUpdate(Note, ref sep));
             returnValue.AppendLine(Libreria.GetSqlUpdate(CodStatoPratica, ref sep));
             returnValue.AppendLine(Libreria.GetSqlUpdate(DecorrenzaStato, ref sep));
             returnValue.AppendLine(Libreria.GetSqlUpdate(DataInizio, ref sep));
             returnValue.AppendLine(Libreria.GetSqlUpdate(CampoTesto1, ref sep));
             returnValue.AppendLine(Libreria.GetSqlUpdate(CampoTesto2, ref sep));
             returnValue.AppendLine(Libreria.GetSqlUpdate(CampoNumerico1, ref sep));
             returnValue.AppendLine(Libreria.GetSqlUpdate(CampoNumerico2, ref sep));
             returnValue.AppendLine(Libreria.GetSqlUpdate(NumeroSentenza, ref sep));
             returnValue.AppendLine(Libreria.GetSqlUpdate(Provvedimento, ref sep));
             returnValue.AppendLine(Libreria.GetSqlUpdate(Registrazione, ref sep));
             returnValue.AppendLine(Libreria.GetSqlUpdate(DepositoSentenza, ref sep));
             returnValue.AppendLine(Libreria.GetSqlUpdate(NotificaSentenza, ref sep));
             returnValue.AppendLine(Libreria.GetSqlUpdate(PassaggioGiudicato, ref sep));
             returnValue.AppendLine(Libreria.GetSqlUpdate(NotaA, ref sep));
             returnValue.AppendLine(Libreria.GetSqlUpdate(NotaB, ref sep));
             returnValue.AppendLine(Libreria.GetSqlUpdate(FlagNote, ref sep));
             returnValue.AppendLine(Libreria.GetSqlUpdate(CodPolisWeb, ref sep));
             returnValue.AppendLine(Libreria.GetSqlUpdate(StatoPolisweb, ref sep));
             returnValue.AppendLine(Libreria.GetSqlUpdate(IdFascicoloPW, ref sep));
             returnValue.AppendLine(Libreria.GetSqlUpdate(NumeroRuoloImportPW, ref sep));
             returnValue.AppendLine(Libreria.GetSqlUpdate(AnnoRuoloImportPW, ref sep));
             returnValue.AppendLine(Libreria.GetSqlUpdate(IdDfaImportPW, ref sep));
             returnValue.AppendLine(Libreria.GetSqlUpdate(SubProcImportPW, ref sep));
             returnValue.AppendLine(Libreria.GetSqlUpdate(SettoreImportPW, ref sep));
             returnValue.AppendLine(Libreria.GetSqlUpdate(VisionePresa, ref sep));
             returnValue.AppendLine(Libreria.GetSqlUpdate(RegistroImportPW, ref sep));
             returnValue.AppendLine(Libreria.GetSqlUpdate(EnteImportPW, ref sep));
             returnValue.AppendLine(Libreria.GetSqlUpdate(DataUltimaUdienzaPW, ref sep));
             returnValue.AppendLine(Libreria.GetSqlUpdate(Registro, ref sep));
             returnValue.AppendLine(Libreria.GetSqlUpdate(TipoSentenza, ref sep));
             returnValue.AppendLine(Libreria.GetSqlUpdate(ProvvedimentoSentenza, ref sep));
             returnValue.AppendLine(Libreria.GetSqlUpdate(EsitoSentenza, ref sep));
             returnValue.AppendLine(Libreria.GetSqlUpdate(ImportoSentenza, ref sep));
             returnValue.AppendLine(Libreria.GetSqlUpdate(UltimaOperazionePW, ref sep));
             returnValue.AppendLine(Libreria.GetSqlUpdate(CodPraticaPrecedente, ref sep));
            return returnValue.ToString();
        }


        //---------------------------------
        //
        //  Aggiorna il record della tabella identifcato da
        //  chiave primaria
        //
        //---------------------------------
        public void Update(long codpratica)
        {
            string sql      ="";
            string set      ="";
            
            // The SET text comes from the field values as they stand, so set the properties before
            // calling Update.
            set = GetStringaUpdate();
            
            // If no column produced any text, the method returns without touching the database.
            if (set.Trim().Length == 0)
            {
                return;
            }

            sql =             " UPDATE " + _tabellaDB + Environment.NewLine;
            sql = sql + " SET " + set + Environment.NewLine;
            sql = sql + " WHERE " + Environment.NewLine;
            sql = sql + "(";
            // The key is passed in separately from CodPratica.Value, so the row updated is the one
            // named here, even if the loaded fields came from another record.
            sql = sql + CodPratica.Field + " = " + codpratica;
            sql = sql + ")";
            using (OleDbCommand cmd = new OleDbCommand(sql, this.Database.Connection))
            {
                // Runs on Database.Connection, which must already be open.
                cmd.ExecuteNonQuery();

            }
        }


        //---------------------------------
        //
        //  Cancella il record della tabella
        //  identificato da chiave primaria
        //
        //---------------------------------
        public void Delete(long codpratica)
        {
            // Removes every row whose CodPratica equals the argument. The loaded DataSet and
            // fields are left as they were, so they still show the deleted record until the next
            // select.
            string sql = "";

            sql =             " DELETE FROM " + _tabellaDB + Environment.NewLine;
            sql = sql + " WHERE " + Environment.NewLine;
            // The key goes in as a plain number, as in Update, but without the surrounding
            // parentheses.
            sql = sql + CodPratica.Field + " = " + codpratica;
            using (OleDbCommand cmd = new OleDbCommand(sql, this.Database.Connection))
            {
                cmd.ExecuteNonQuery();

            }
        }

        //---------------------------------
        //
        //  Aggiunge un nuovo record nella tabella
        //
        //---------------------------------
        public void Insert()
        {
            string sql  = "";

            // The column list and the VALUES list below must keep the same length and order.
            // CodPratica is in neither, because the database generates it and the value is read
            // back after the insert.
            sql =                 "INSERT INTO " + _tabellaDB + Environment.NewLine;
            sql = sql + " ( " + Environment.NewLine;
             sql = sql + CodTitolare.Field +"," + Environment.NewLine;
             sql = sql + RifInterno.Field +"," + Environment.NewLine;
             sql = sql + Oggetto.Field +"," + Environment.NewLine;
             sql = sql + Note.Field +"," + Environment.NewLine;
             sql = sql + CodStatoPratica.Field +"," + Environment.NewLine;
             sql = sql + DecorrenzaStato.Field +"," + Environment.NewLine;
             sql = sql + DataInizio.Field +"," + Environment.NewLine;
             sql = sql + CampoTesto1.Field +"," + Environment.NewLine;
             sql = sql + CampoTesto2.Field +"," + Environment.NewLine;
             sql = sql + CampoNumerico1.Field +"," + Environment.NewLine;
             sql = sql + CampoNumerico2.Field +"," + Environment.NewLine;
             sql = sql + NumeroSentenza.Field +"," + Environment.NewLine;
             sql = sql + Provvedimento.Field +"," + Environment.NewLine;
             sql = sql + Registrazione.Field +"," + Environment.NewLine;
             sql = sql + DepositoSentenza.Field +"," + Environment.NewLine;
             sql = sql + NotificaSentenza.Field +"," + Environment.NewLine;
             sql = sql + PassaggioGiudicato.Field +"," + Environment.NewLine;
             sql = sql + NotaA.Field +"," + Environment.NewLine;
             sql = sql + NotaB.Field +"," + Environment.NewLine;
             sql = sql + FlagNote.Field +"," + Environment.NewLine;
             sql = sql + CodPolisWeb.Field +"," + Environment.NewLine;
             sql = sql + StatoPolisweb.Field +"," + Environment.NewLine;
             sql = sql + IdFascicoloPW.Field +"," + Environment.NewLine;
             sql = sql + NumeroRuoloImportPW.Field +"," + Environment.NewLine;
             sql = sql + AnnoRuoloImportPW.Field +"," + Environment.NewLine;
             sql = sql + IdDfaImportPW.Field +"," + Environment.NewLine;
             sql = sql + SubProcImportPW.Field +"," + Environment.NewLine;
             sql = sql + SettoreImportPW.Field +"," + Environment.NewLine;
             sql = sql + VisionePresa.Field +"," + Environment.NewLine;
             sql = sql + RegistroImportPW.Field +"," + Environment.NewLine;
             sql = sql + EnteImportPW.Field +"," + Environment.NewLine;
             sql = sql + DataUltimaUdienzaPW.Field +"," + Environment.NewLine;
             sql = sql + Registro.Field +"," + Environment.NewLine;
             sql = sql + TipoSentenza.Field +"," + Environment.NewLine;
             sql = sql + ProvvedimentoSentenza.Field +"," + Environment.NewLine;
             sql = sql + EsitoSentenza.Field +"," + Environment.NewLine;
             sql = sql + ImportoSentenza.Field +"," + Environment.NewLine;
             sql = sql + UltimaOperazionePW.Field +"," + Environment.NewLine;
             sql = sql + CodPraticaPrecedente.Field +"," + Environment.NewLine;
             sql = sql + FattElRifAmministrazione.Field +"," + Environment.NewLine;
             // The last column has no trailing comma. A new column added after it needs a comma
             // here and a matching entry at the end of the VALUES list.
             sql = sql + FattElCausale.Field + Environment.NewLine;
             sql = sql + " ) " + Environment.NewLine;
             sql = sql + " VALUES " + Environment.NewLine;
             sql = sql + " ( " + Environment.NewLine;
             // Each ValueSql supplies the SQL text for that field's current value, in the same
             // order as the columns above.
             sql = sql + CodTitolare.ValueSql + "," + Environment.NewLine;
             sql = sql + RifInterno.ValueSql + "," + Environment.NewLine;
             sql = sql + Oggetto.ValueSql + "," + Environment.NewLine;
             sql = sql + Note.ValueSql + "," + Environment.NewLine;
             sql = sql + CodStatoPratica.ValueSql + "," + Environment.NewLine;
             sql = sql + DecorrenzaStato.ValueSql + "," + Environment.NewLine;
             sql = sql + DataInizio.ValueSql + "," + Environment.NewLine;
             sql = sql + CampoTesto1.ValueSql + "," + Environment.NewLine;
             sql = sql + CampoTesto2.ValueSql + "," + Environment.NewLine;
             sql = sql + CampoNumerico1.ValueSql + "," + Environment.NewLine;
             sql = sql + CampoNumerico2.ValueSql + "," + Environment.NewLine;
             sql = sql + NumeroSentenza.ValueSql + "," + Environment.NewLine;
             sql = sql + Provvedimento.ValueSql + "," + Environment.NewLine;
             sql = sql + Registrazione.ValueSql + "," + Environment.NewLine;
             sql = sql + DepositoSentenza.ValueSql + "," + Environment.NewLine;
             sql = sql + NotificaSentenza.ValueSql + "," + Environment.NewLine;
             sql = sql + PassaggioGiudicato.ValueSql + "," + Environment.NewLine;
             sql = sql + NotaA.ValueSql + "," + Environment.NewLine;
             sql = sql + NotaB.ValueSql + "," + Environment.NewLine;
             sql = sql + FlagNote.ValueSql + "," + Environment.NewLine;
             sql = sql + CodPolisWeb.ValueSql + "," + Environment.NewLine;
             sql = sql + StatoPolisweb.ValueSql + "," + Environment.NewLine;
             sql = sql + IdFascicoloPW.ValueSql + "," + Environment.NewLine;
             sql = sql + NumeroRuoloImportPW.ValueSql + "," + Environment.NewLine;
             sql = sql + AnnoRuoloImportPW.ValueSql + "," + Environment.NewLine;
             sql = sql + IdDfaImportPW.ValueSql + "," + Environment.NewLine;
             sql = sql + SubProcImportPW.ValueSql + "," + Environment.NewLine;
             sql = sql + SettoreImportPW.ValueSql + "," + Environment.NewLine;
             sql = sql + VisionePresa.ValueSql + "," + Environment.NewLine;
             sql = sql + RegistroImportPW.ValueSql + "," + Environment.NewLine;
             sql = sql + EnteImportPW.ValueSql + "," + Environment.NewLine;
             sql = sql + DataUltimaUdienzaPW.ValueSql + "," + Environment.NewLine;
             sql = sql + Registro.ValueSql + "," + Environment.NewLine;
             sql = sql + TipoSentenza.ValueSql + "," + Environment.NewLine;
             sql = sql + ProvvedimentoSentenza.ValueSql + "," + Environment.NewLine;
             sql = sql + EsitoSentenza.ValueSql + "," + Environment.NewLine;
             sql = sql + ImportoSentenza.ValueSql + "," + Environment.NewLine;
             sql = sql + UltimaOperazionePW.ValueSql + "," + Environment.NewLine;
             sql = sql + CodPraticaPrecedente.ValueSql + "," + Environment.NewLine;
             sql = sql + FattElRifAmministrazione.ValueSql + "," + Environment.NewLine;
             // Last value without a trailing comma, matching FattElCausale at the end of the
             // column list.
             sql = sql + FattElCausale.ValueSql + Environment.NewLine;
            sql = sql + " ) " + Environment.NewLine;

            // esegue la query e ritorna il nuovo valore del campo progressivo.
            using (OleDbCommand cmd = new OleDbCommand(sql, this.Database.Connection))
            {
                // @@Identity is read on the same command, and so on the same connection, which
                // ties it to the identity value generated on that connection by this insert.
                cmd.ExecuteNonQuery();
                cmd.CommandText = "SELECT @@Identity";
                // The (int) cast unboxes the scalar, so the provider must return an Int32. After
                // this, the instance holds the key of the new row in CodPratica.
                CodPratica.Value = (int)cmd.ExecuteScalar();
            }
            
            
    }

    }


} //----- FINE NAMESPACE -----
