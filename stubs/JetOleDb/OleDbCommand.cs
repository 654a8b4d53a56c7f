// Stand-in for System.Data.OleDb over the Jet engine: commands, parameters, reader and adapter, over
// Mono.Data.Sqlite (see OleDbConnection.cs).
using System.Collections;
using System.Collections.Generic;
using System.Data.Common;
using Sqlite = Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    public sealed class OleDbCommand : DbCommand
    {
        private string _commandText;
        private readonly OleDbParameterCollection _parameters = new OleDbParameterCollection();

        public OleDbCommand() : this("", null) { }
        public OleDbCommand(string cmdText) : this(cmdText, null) { }
        public OleDbCommand(string cmdText, OleDbConnection connection) { _commandText = cmdText ?? ""; Connection = connection; }
        public OleDbCommand(string cmdText, OleDbConnection connection, OleDbTransaction transaction) : this(cmdText, connection) { Transaction = transaction; }

        public override string CommandText { get { return _commandText; } set { _commandText = value ?? ""; } }
        /// <summary>
        /// CommandTimeout starts at 0 and is never read, so no statement is cut short, while
        /// System.Data.OleDb starts it at 30 and rejects negative values with ArgumentException.
        /// </summary>
        public override int CommandTimeout { get; set; }
        /// <summary>
        /// CommandType starts at 0 here, not CommandType.Text as in System.Data.OleDb, and its
        /// value is ignored: CommandText is always parsed as SQL, even for StoredProcedure or
        /// TableDirect.
        /// </summary>
        public override CommandType CommandType { get; set; }
        public override bool DesignTimeVisible { get; set; }
        /// <summary>
        /// UpdatedRowSource defaults to None here, whereas System.Data.OleDb defaults it to Both.
        /// </summary>
        public override UpdateRowSource UpdatedRowSource { get; set; }
        public new OleDbConnection Connection { get; set; }
        protected override DbConnection DbConnection { get { return Connection; } set { Connection = (OleDbConnection)value; } }
        public new OleDbTransaction Transaction { get; set; }
        protected override DbTransaction DbTransaction { get { return Transaction; } set { Transaction = (OleDbTransaction)value; } }
        public new OleDbParameterCollection Parameters { get { return _parameters; } }
        protected override DbParameterCollection DbParameterCollection { get { return _parameters; } }

        /// <summary>
        /// Cancel does nothing in this stub, unlike OleDbCommand, which asks the provider to stop a
        /// running command.
        /// </summary>
        public override void Cancel() { }
        /// <summary>
        /// Prepare does nothing here, even with a closed connection, while OleDbCommand prepares
        /// the statement at the provider and throws InvalidOperationException when the connection
        /// is not open.
        /// </summary>
        public override void Prepare() { }
        protected override DbParameter CreateDbParameter() { return new OleDbParameter(); }

        // The statement's SQLite commands, parameters bound; the caller disposes them.
        private List<Sqlite.SqliteCommand> Prepara()
        {
            if (Connection == null || Connection.Interna == null) throw new InvalidOperationException("La connessione non è aperta.");
            var toks = JetSql.Tokens(_commandText);
            var mappa = JetSql.MappaParametri(toks);
            if (toks.Count > 1 && (toks[0].E("EXECUTE") || toks[0].E("EXEC"))) toks = QuerySalvata(toks);
            List<string> istruzioni;
            try { istruzioni = JetSql.Traduci(toks, mappa); }
            catch (KeyNotFoundException) { throw new OleDbException("Nessun valore specificato per alcuni parametri necessari.", null); }
            if (_parameters.Count < mappa.Count) throw new OleDbException("Nessun valore specificato per alcuni parametri necessari.", null);
            var comandi = new List<Sqlite.SqliteCommand>();
            foreach (string sql in istruzioni)
            {
                var c = new Sqlite.SqliteCommand(sql, Connection.Interna);
                if (Transaction != null) c.Transaction = Transaction.Interna;
                for (int i = 0; i < mappa.Count; i++) c.Parameters.AddWithValue("@p" + i, JetSql.ValoreParametro(_parameters[i].Value));
                comandi.Add(c);
            }
            return comandi;
        }

        // EXECUTE name arg, …: the saved query's body (table _SavedQueries) with its parameters, in order of
        // declaration (PARAMETERS …;) or of first appearance, replaced by the arguments.
        private List<JetSql.Tok> QuerySalvata(List<JetSql.Tok> toks)
        {
            string nome = toks[1].Testo, corpo;
            using (var c = new Sqlite.SqliteCommand("SELECT Sql FROM _SavedQueries WHERE Name = @n", Connection.Interna))
            {
                c.Parameters.AddWithValue("@n", nome);
                try { corpo = c.ExecuteScalar() as string; }
                catch (Sqlite.SqliteException ex) { throw new OleDbException(ex.Message, ex); }
            }
            if (corpo == null) throw new OleDbException("Query '" + nome + "' non trovata.", null);
            var argomenti = new List<List<JetSql.Tok>> { new List<JetSql.Tok>() };
            int livello = 0;
            for (int i = 2; i < toks.Count; i++)
            {
                if (toks[i].S("(")) livello++;
                if (toks[i].S(")")) livello--;
                if (toks[i].S(",") && livello == 0) argomenti.Add(new List<JetSql.Tok>());
                else argomenti[argomenti.Count - 1].Add(toks[i]);
            }
            var b = JetSql.Tokens(corpo);
            var nomi = new List<string>();
            bool dichiarati = b.Count > 0 && b[0].E("PARAMETERS");
            if (dichiarati)
            {
                int i = 1;
                for (bool nuovo = true; i < b.Count && !b[i].S(";"); i++)
                {
                    if (nuovo) nomi.Add(b[i].Testo.TrimStart('@').ToLowerInvariant());
                    nuovo = b[i].S(",");
                }
                b.RemoveRange(0, Math.Min(i + 1, b.Count));
            }
            else
                foreach (var t in b)
                    if (t.Tipo == JetSql.T.Parametro && !nomi.Contains(t.Testo.TrimStart('@').ToLowerInvariant())) nomi.Add(t.Testo.TrimStart('@').ToLowerInvariant());
            var r = new List<JetSql.Tok>();
            foreach (var t in b)
            {
                int k = (t.Tipo == JetSql.T.Parametro || (dichiarati && (t.Tipo == JetSql.T.Parola || t.Tipo == JetSql.T.Parentesi))) ? nomi.IndexOf(t.Testo.TrimStart('@').ToLowerInvariant()) : -1;
                if (k < 0 || (t.Tipo != JetSql.T.Parametro && k >= argomenti.Count)) { r.Add(t); continue; }
                if (k >= argomenti.Count || argomenti[k].Count == 0) throw new OleDbException("Nessun valore specificato per alcuni parametri necessari.", null);
                r.Add(new JetSql.Tok(JetSql.T.Simbolo, "("));
                r.AddRange(argomenti[k]);
                r.Add(new JetSql.Tok(JetSql.T.Simbolo, ")"));
            }
            return r;
        }

        private T Esegui<T>(Func<List<Sqlite.SqliteCommand>, T> azione)
        {
            var comandi = Prepara();
            try { return azione(comandi); }
            catch (Sqlite.SqliteException ex) { throw new OleDbException(ex.Message, ex); }
            finally { foreach (var c in comandi) c.Dispose(); }
        }

        public override int ExecuteNonQuery()
        {
            return Esegui(comandi => { int n = 0; foreach (var c in comandi) n = c.ExecuteNonQuery(); return n; });
        }

        public override object ExecuteScalar()
        {
            return Esegui(comandi =>
            {
                for (int i = 0; i < comandi.Count - 1; i++) comandi[i].ExecuteNonQuery();
                using (var r = new OleDbDataReader(comandi[comandi.Count - 1].ExecuteReader(), null))
                    return r.Read() && r.FieldCount > 0 ? r.GetValue(0) : null;
            });
        }

        public new OleDbDataReader ExecuteReader() { return ExecuteReader(CommandBehavior.Default); }
        public new OleDbDataReader ExecuteReader(CommandBehavior behavior) { return (OleDbDataReader)ExecuteDbDataReader(behavior); }
        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior)
        {
            return Esegui(comandi =>
            {
                for (int i = 0; i < comandi.Count - 1; i++) comandi[i].ExecuteNonQuery();
                return new OleDbDataReader(comandi[comandi.Count - 1].ExecuteReader(), (behavior & CommandBehavior.CloseConnection) != 0 ? Connection : null);
            });
        }
    }

    public sealed class OleDbParameter : DbParameter
    {
        public OleDbParameter() { }
        public OleDbParameter(string name, object value) { ParameterName = name; Value = value; }

        public override DbType DbType { get; set; }
        public override ParameterDirection Direction { get; set; } = ParameterDirection.Input;
        public override bool IsNullable { get; set; }
        public override string ParameterName { get; set; }
        public override int Size { get; set; }
        public override string SourceColumn { get; set; }
        public override bool SourceColumnNullMapping { get; set; }
        public override DataRowVersion SourceVersion { get; set; } = DataRowVersion.Current;
        public override object Value { get; set; }
        /// <summary>
        /// ResetDbType does nothing here, so DbType keeps its last value; OleDbParameter instead
        /// goes back to inferring the type from Value.
        /// </summary>
        public override void ResetDbType() { }
    }

    // Bound by position, as Jet does: names are not matched.
    public sealed class OleDbParameterCollection : DbParameterCollection
    {
        private readonly List<OleDbParameter> _lista = new List<OleDbParameter>();

        /// <summary>
        /// Add accepts null and a parameter already held by another collection, where
        /// OleDbParameterCollection throws ArgumentNullException or ArgumentException.
        /// </summary>
        public OleDbParameter Add(OleDbParameter value) { _lista.Add(value); return value; }
        public OleDbParameter AddWithValue(string parameterName, object value) { return Add(new OleDbParameter(parameterName, value)); }
        public void AddRange(OleDbParameter[] values) { _lista.AddRange(values); }
        public new OleDbParameter this[int index] { get { return _lista[index]; } set { _lista[index] = value; } }

        public override int Add(object value) { _lista.Add((OleDbParameter)value); return _lista.Count - 1; }
        public override void AddRange(Array values) { foreach (object v in values) Add(v); }
        public override void Clear() { _lista.Clear(); }
        public override bool Contains(object value) { return _lista.Contains(value as OleDbParameter); }
        public override bool Contains(string value) { return IndexOf(value) >= 0; }
        public override void CopyTo(Array array, int index) { ((ICollection)_lista).CopyTo(array, index); }
        public override int Count { get { return _lista.Count; } }
        public override IEnumerator GetEnumerator() { return _lista.GetEnumerator(); }
        public override int IndexOf(object value) { return _lista.IndexOf(value as OleDbParameter); }
        public override int IndexOf(string parameterName) { return _lista.FindIndex(p => string.Equals(p.ParameterName, parameterName, StringComparison.OrdinalIgnoreCase)); }
        public override void Insert(int index, object value) { _lista.Insert(index, (OleDbParameter)value); }
        public override bool IsFixedSize { get { return false; } }
        public override bool IsReadOnly { get { return false; } }
        public override bool IsSynchronized { get { return false; } }
        public override void Remove(object value) { _lista.Remove(value as OleDbParameter); }
        public override void RemoveAt(int index) { _lista.RemoveAt(index); }
        /// <summary>
        /// An unknown name gives IndexOf -1, so RemoveAt and GetParameter/SetParameter by name
        /// throw ArgumentOutOfRangeException from List, while OleDbParameterCollection throws
        /// IndexOutOfRangeException.
        /// </summary>
        public override void RemoveAt(string parameterName) { _lista.RemoveAt(IndexOf(parameterName)); }
        public override object SyncRoot { get { return _lista; } }
        protected override DbParameter GetParameter(int index) { return _lista[index]; }
        protected override DbParameter GetParameter(string parameterName) { return _lista[IndexOf(parameterName)]; }
        protected override void SetParameter(int index, DbParameter value) { _lista[index] = (OleDbParameter)value; }
        protected override void SetParameter(string parameterName, DbParameter value) { _lista[IndexOf(parameterName)] = (OleDbParameter)value; }
    }

    // Values as Jet returns them: Long and counters as Int32, dates as DateTime. The rows are read at once
    // and SQLite's statement ends, so an unfinished reader holds no lock that stops other connections'
    // writes (Jet locks by page).
    public sealed class OleDbDataReader : DbDataReader
    {
        private readonly string[] _nomi;
        private readonly string[] _tipiDb;
        private readonly Type[] _tipi;
        private readonly List<object[]> _righe = new List<object[]>();
        private readonly int _recordsAffected;
        private readonly OleDbConnection _daChiudere;
        private int _riga = -1;
        private bool _chiuso;

        internal OleDbDataReader(Sqlite.SqliteDataReader r, OleDbConnection daChiudere)
        {
            _daChiudere = daChiudere;
            using (r)
            {
                int n = r.FieldCount;
                _nomi = new string[n]; _tipiDb = new string[n]; _tipi = new Type[n];
                for (int i = 0; i < n; i++)
                {
                    _nomi[i] = r.GetName(i);
                    _tipiDb[i] = r.GetDataTypeName(i) ?? "";
                    _tipi[i] = r.GetFieldType(i) == typeof(long) ? typeof(int) : r.GetFieldType(i);
                }
                while (r.Read())
                {
                    var valori = new object[n];
                    for (int i = 0; i < n; i++) valori[i] = JetSql.Valore(r.GetValue(i), _tipiDb[i].Length == 0);
                    _righe.Add(valori);
                }
                _recordsAffected = r.RecordsAffected;
            }
            // A column without a declared type (an expression) takes the type of its first value.
            for (int i = 0; i < _tipi.Length; i++)
                if (_tipiDb[i].Length == 0)
                {
                    var v = _righe.Find(x => !(x[i] is DBNull));
                    if (v != null) _tipi[i] = v[i].GetType();
                }
        }

        /// <summary>
        /// GetValue before the first Read or after the last row indexes the row list out of range
        /// and throws ArgumentOutOfRangeException, whereas OleDbDataReader throws
        /// InvalidOperationException ("no data exists").
        /// </summary>
        public override object GetValue(int i) { return _righe[_riga][i]; }
        public override Type GetFieldType(int i) { return _tipi[i]; }
        public override int GetValues(object[] values)
        {
            int n = Math.Min(values.Length, FieldCount);
            Array.Copy(_righe[_riga], values, n);
            return n;
        }
        public override object this[int ordinal] { get { return GetValue(ordinal); } }
        public override object this[string name] { get { return GetValue(GetOrdinal(name)); } }
        public override int Depth { get { return 0; } }
        public override int FieldCount { get { return _nomi.Length; } }
        public override bool HasRows { get { return _righe.Count > 0; } }
        public override bool IsClosed { get { return _chiuso; } }
        public override int RecordsAffected { get { return _recordsAffected; } }
        public override bool Read() { if (_chiuso || _riga >= _righe.Count) return false; return ++_riga < _righe.Count; }
        public override bool NextResult() { return false; }
        public override bool IsDBNull(int i) { return GetValue(i) is DBNull; }
        public override string GetName(int i) { return _nomi[i]; }
        public override int GetOrdinal(string name)
        {
            int i = Array.FindIndex(_nomi, x => string.Equals(x, name, StringComparison.OrdinalIgnoreCase));
            if (i < 0) throw new IndexOutOfRangeException(name);
            return i;
        }
        public override string GetDataTypeName(int i) { return _tipiDb[i]; }
        /// <summary>
        /// The typed getters convert with Convert, so for example a string "1" gives 1, while
        /// OleDbDataReader throws InvalidCastException when the column's type differs.
        /// </summary>
        public override bool GetBoolean(int i) { return Convert.ToBoolean(GetValue(i)); }
        public override byte GetByte(int i) { return Convert.ToByte(GetValue(i)); }
        public override char GetChar(int i) { return Convert.ToChar(GetValue(i)); }
        public override DateTime GetDateTime(int i) { return Convert.ToDateTime(GetValue(i)); }
        public override decimal GetDecimal(int i) { return Convert.ToDecimal(GetValue(i)); }
        public override double GetDouble(int i) { return Convert.ToDouble(GetValue(i)); }
        public override float GetFloat(int i) { return Convert.ToSingle(GetValue(i)); }
        public override Guid GetGuid(int i) { return (Guid)GetValue(i); }
        public override short GetInt16(int i) { return Convert.ToInt16(GetValue(i)); }
        public override int GetInt32(int i) { return Convert.ToInt32(GetValue(i)); }
        public override long GetInt64(int i) { return Convert.ToInt64(GetValue(i)); }
        public override string GetString(int i) { return (string)GetValue(i); }
        public override long GetBytes(int i, long dataOffset, byte[] buffer, int bufferOffset, int length)
        {
            var b = (byte[])GetValue(i);
            if (buffer == null) return b.Length;
            int n = (int)Math.Max(0, Math.Min(length, b.Length - dataOffset));
            Array.Copy(b, dataOffset, buffer, bufferOffset, n);
            return n;
        }
        public override long GetChars(int i, long dataOffset, char[] buffer, int bufferOffset, int length)
        {
            string t = Convert.ToString(GetValue(i));
            if (buffer == null) return t.Length;
            int n = (int)Math.Max(0, Math.Min(length, t.Length - dataOffset));
            t.CopyTo((int)dataOffset, buffer, bufferOffset, n);
            return n;
        }
        public override IEnumerator GetEnumerator() { return new DbEnumerator(this); }

        // No key columns, as Jet's provider without CommandBehavior.KeyInfo: DataTable.Load keeps every row.
        public override DataTable GetSchemaTable()
        {
            var t = new DataTable("SchemaTable");
            t.Columns.Add(SchemaTableColumn.ColumnName, typeof(string));
            t.Columns.Add(SchemaTableColumn.ColumnOrdinal, typeof(int));
            t.Columns.Add(SchemaTableColumn.ColumnSize, typeof(int));
            t.Columns.Add(SchemaTableColumn.NumericPrecision, typeof(short));
            t.Columns.Add(SchemaTableColumn.NumericScale, typeof(short));
            t.Columns.Add(SchemaTableColumn.DataType, typeof(Type));
            t.Columns.Add(SchemaTableColumn.ProviderType, typeof(int));
            t.Columns.Add(SchemaTableColumn.IsLong, typeof(bool));
            t.Columns.Add(SchemaTableColumn.AllowDBNull, typeof(bool));
            t.Columns.Add(SchemaTableOptionalColumn.IsReadOnly, typeof(bool));
            t.Columns.Add(SchemaTableOptionalColumn.IsRowVersion, typeof(bool));
            t.Columns.Add(SchemaTableColumn.IsUnique, typeof(bool));
            t.Columns.Add(SchemaTableColumn.IsKey, typeof(bool));
            t.Columns.Add(SchemaTableOptionalColumn.IsAutoIncrement, typeof(bool));
            t.Columns.Add(SchemaTableColumn.BaseColumnName, typeof(string));
            for (int i = 0; i < FieldCount; i++)
                t.Rows.Add(_nomi[i], i, -1, DBNull.Value, DBNull.Value, _tipi[i], DBNull.Value, false, true, false, false, false, false, false, _nomi[i]);
            return t;
        }
        public override void Close()
        {
            if (_chiuso) return;
            _chiuso = true;
            if (_daChiudere != null) _daChiudere.Close();
        }
        protected override void Dispose(bool disposing) { if (disposing) Close(); base.Dispose(disposing); }
    }

    public sealed class OleDbDataAdapter : DbDataAdapter, IDbDataAdapter
    {
        public OleDbDataAdapter() { }
        public OleDbDataAdapter(OleDbCommand selectCommand) { SelectCommand = selectCommand; }
        public OleDbDataAdapter(string selectCommandText, OleDbConnection selectConnection) { SelectCommand = new OleDbCommand(selectCommandText, selectConnection); }
        public OleDbDataAdapter(string selectCommandText, string selectConnectionString) : this(selectCommandText, new OleDbConnection(selectConnectionString)) { }

        public new OleDbCommand SelectCommand { get; set; }
        public new OleDbCommand InsertCommand { get; set; }
        public new OleDbCommand UpdateCommand { get; set; }
        public new OleDbCommand DeleteCommand { get; set; }
        IDbCommand IDbDataAdapter.SelectCommand { get { return SelectCommand; } set { SelectCommand = (OleDbCommand)value; } }
        IDbCommand IDbDataAdapter.InsertCommand { get { return InsertCommand; } set { InsertCommand = (OleDbCommand)value; } }
        IDbCommand IDbDataAdapter.UpdateCommand { get { return UpdateCommand; } set { UpdateCommand = (OleDbCommand)value; } }
        IDbCommand IDbDataAdapter.DeleteCommand { get { return DeleteCommand; } set { DeleteCommand = (OleDbCommand)value; } }
    }
}
