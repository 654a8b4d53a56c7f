// Stand-in for System.Data.OleDb over the Jet engine (Microsoft.Jet.OLEDB.4.0), which Mono lacks: the
// OleDb classes the program calls, handing on to Mono.Data.Sqlite. Each ".mdb" is an SQLite file at the
// same path. Compiled as source into the program, so these types win over System.Data's.
using System.Collections.Generic;
using System.Data.Common;
using System.IO;
using Sqlite = Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    public sealed class OleDbConnection : DbConnection
    {
        private string _connectionString = "";
        internal Sqlite.SqliteConnection Interna;

        public OleDbConnection() { }
        public OleDbConnection(string connectionString) { _connectionString = connectionString ?? ""; }

        public override string ConnectionString { get { return _connectionString; } set { _connectionString = value ?? ""; } }
        public override string Database { get { return ""; } }
        public override string DataSource { get { return Percorso(_connectionString); } }
        /// <summary>
        /// ServerVersion is a fixed string here even with the connection closed, whereas
        /// OleDbConnection throws InvalidOperationException when it is not open.
        /// </summary>
        public override string ServerVersion { get { return "04.00.0000"; } }
        public override ConnectionState State { get { return Interna == null ? ConnectionState.Closed : ConnectionState.Open; } }

        // "Provider=…;Jet OLEDB:Database Password=…;Data Source=<path>" in any order; "\" is a separator.
        internal static string Percorso(string connectionString)
        {
            foreach (string parte in connectionString.Split(';'))
            {
                int uguale = parte.IndexOf('=');
                if (uguale > 0 && parte.Substring(0, uguale).Trim().Equals("Data Source", StringComparison.OrdinalIgnoreCase))
                    return parte.Substring(uguale + 1).Trim().Trim('"').Replace('\\', '/');
            }
            return "";
        }

        public override void Open()
        {
            if (Interna != null) throw new InvalidOperationException("La connessione è già aperta.");
            JetSql.Registra();
            string percorso = Percorso(_connectionString);
            if (!File.Exists(percorso)) throw new OleDbException("Impossibile trovare il file '" + percorso + "'.", null);
            var c = new Sqlite.SqliteConnection("Data Source=" + percorso + ";Version=3;FailIfMissing=True;Pooling=False;Default Timeout=30");
            try { c.Open(); }
            catch (Exception ex) { c.Dispose(); throw new OleDbException(ex.Message, ex); }
            Interna = c;
        }

        public override void Close()
        {
            if (Interna == null) return;
            Interna.Dispose();
            Interna = null;
        }

        public new OleDbCommand CreateCommand() { return new OleDbCommand("", this); }
        protected override DbCommand CreateDbCommand() { return CreateCommand(); }

        public new OleDbTransaction BeginTransaction() { return (OleDbTransaction)BeginDbTransaction(IsolationLevel.Unspecified); }
        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel)
        {
            if (Interna == null) throw new InvalidOperationException("La connessione è chiusa.");
            return new OleDbTransaction(this, Interna.BeginTransaction());
        }

        public override void ChangeDatabase(string databaseName) { throw new NotSupportedException(); }

        // GetSchema("Tables", {catalog, schema, name, type}): the user tables, TABLE_NAME third as in Jet.
        public override DataTable GetSchema(string collectionName, string[] restrictionValues)
        {
            // Only the "Tables" collection is served here, while OleDbConnection offers many
            // schema collections; with the connection closed, Interna is null and CreateCommand
            // fails with NullReferenceException, not InvalidOperationException.
            if (!string.Equals(collectionName, "Tables", StringComparison.OrdinalIgnoreCase)) throw new NotSupportedException(collectionName);
            var t = new DataTable("Tables");
            foreach (string c in new[] { "TABLE_CATALOG", "TABLE_SCHEMA", "TABLE_NAME", "TABLE_TYPE" }) t.Columns.Add(c, typeof(string));
            string nome = restrictionValues != null && restrictionValues.Length > 2 ? restrictionValues[2] : null;
            string tipo = restrictionValues != null && restrictionValues.Length > 3 ? restrictionValues[3] : null;
            using (var cmd = Interna.CreateCommand())
            {
                cmd.CommandText = "SELECT name, type FROM sqlite_master WHERE type IN ('table','view') AND name NOT LIKE 'sqlite_%' AND name <> '_SavedQueries' ORDER BY name";
                using (var r = cmd.ExecuteReader())
                    while (r.Read())
                    {
                        string tt = r.GetString(1) == "view" ? "VIEW" : "TABLE";
                        if ((nome == null || string.Equals(nome, r.GetString(0), StringComparison.OrdinalIgnoreCase)) && (tipo == null || tipo == tt))
                            t.Rows.Add(null, null, r.GetString(0), tt);
                    }
            }
            return t;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) Close();
            base.Dispose(disposing);
        }
    }

    public sealed class OleDbTransaction : DbTransaction
    {
        private readonly OleDbConnection _connection;
        internal readonly Sqlite.SqliteTransaction Interna;
        internal OleDbTransaction(OleDbConnection connection, Sqlite.SqliteTransaction interna) { _connection = connection; Interna = interna; }
        public new OleDbConnection Connection { get { return _connection; } }
        protected override DbConnection DbConnection { get { return _connection; } }
        /// <summary>
        /// Serializable is reported whatever level was asked for, while OleDbTransaction reports
        /// the level passed to BeginTransaction.
        /// </summary>
        public override IsolationLevel IsolationLevel { get { return IsolationLevel.Serializable; } }
        public override void Commit() { Interna.Commit(); }
        public override void Rollback() { Interna.Rollback(); }
        protected override void Dispose(bool disposing) { if (disposing) Interna.Dispose(); base.Dispose(disposing); }
    }

    // Raised for a failing statement, as Jet's provider does; ErrorCode carries the OLE DB HRESULT.
    public sealed class OleDbException : DbException
    {
        internal OleDbException(string message, Exception inner) : base(message, inner)
        {
            HResult = -2147217900; // DB_E_ERRORSINCOMMAND
        }
    }
}
