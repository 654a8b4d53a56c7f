// Stand-in for DAO (Microsoft DAO 3.6 / Access database engine, a COM library), which Mono can't have:
// the engine and database members the updater calls (DBEngine.BeginTrans/OpenDatabase/CommitTrans,
// Database.Execute/CreateQueryDef/QueryDefs.Delete/Close), over the same SQLite files as the Jet
// stand-in (stubs/JetOleDb), whose SQL translation it uses. The interfaces Database, QueryDefs, … are
// the updater's own declarations (005 DAO/MsAccessDLL.cs); here are the types they rest on.
using System;
using System.Collections.Generic;
using System.Data.OleDb;

namespace DAO
{
    public interface _DAO { }
    public interface _Collection { }
    public interface _DynaCollection : _Collection { }
    public interface QueryDef : _DAO { }
    public interface TableDef : _DAO { }

    // The engine's transaction (BeginTrans … CommitTrans) spans every database it opens.
    public class DBEngine : _DBEngine
    {
        private readonly List<DatabaseJet> _aperti = new List<DatabaseJet>();
        internal bool InTransazione;

        public DBEngine()
        {
            // A transaction left open when the process ends is undone, as DAO does.
            AppDomain.CurrentDomain.ProcessExit += (s, e) => { foreach (var db in _aperti.ToArray()) db.Close(); };
        }

        public Workspaces Workspaces { get { throw new NotSupportedException("Workspaces"); } }

        public Database OpenDatabase(string Name, object Options, object ReadOnly, object Connect)
        {
            var db = new DatabaseJet(this, Name);
            _aperti.Add(db);
            return db;
        }

        public void BeginTrans()
        {
            InTransazione = true;
            foreach (var db in _aperti) db.IniziaTransazione();
        }

        public void CommitTrans(int Option = 0)
        {
            foreach (var db in _aperti) db.Conferma();
            InTransazione = false;
        }

        internal void Chiuso(DatabaseJet db) { _aperti.Remove(db); }
    }

    internal class DatabaseJet : Database, QueryDefs
    {
        private readonly DBEngine _engine;
        private OleDbConnection _connessione;
        private OleDbTransaction _transazione;

        internal DatabaseJet(DBEngine engine, string percorso)
        {
            _engine = engine;
            _connessione = new OleDbConnection("Data Source=" + percorso);
            _connessione.Open();
            if (engine.InTransazione) IniziaTransazione();
        }

        internal void IniziaTransazione() { if (_transazione == null) _transazione = _connessione.BeginTransaction(); }

        internal void Conferma()
        {
            if (_transazione == null) return;
            _transazione.Commit();
            _transazione = null;
        }

        private int Esegui(string sql, params object[] valori)
        {
            if (_connessione == null) throw new InvalidOperationException("Database chiuso.");
            using (var cmd = new OleDbCommand(sql, _connessione, _transazione))
            {
                foreach (object v in valori) cmd.Parameters.AddWithValue("@p", v);
                return cmd.ExecuteNonQuery();
            }
        }

        public TableDefs TableDefs { get { throw new NotSupportedException("TableDefs"); } }
        public QueryDefs QueryDefs { get { return this; } }

        public void Execute(string Query, object Options) { Esegui(Query); }

        // Saved queries go where the Jet stand-in's "EXECUTE name" finds them; a name already there fails.
        public QueryDef CreateQueryDef(object Name, object SQLText)
        {
            Esegui("CREATE TABLE IF NOT EXISTS [_SavedQueries] ([Name] TEXT PRIMARY KEY, [Sql] TEXT)");
            Esegui("INSERT INTO [_SavedQueries] ([Name], [Sql]) VALUES (@Name, @Sql)", Convert.ToString(Name), Convert.ToString(SQLText));
            return null;
        }

        public void Delete(string Name)
        {
            if (Esegui("DELETE FROM [_SavedQueries] WHERE [Name] = @Name", Name) == 0)
                throw new InvalidOperationException("Elemento non trovato nell'insieme: " + Name);
        }

        public QueryDef this[object Item] { get { throw new NotSupportedException("QueryDefs[]"); } }

        // Closing with the engine's transaction still open undoes it.
        public void Close()
        {
            if (_connessione == null) return;
            if (_transazione != null) _transazione.Rollback();
            _transazione = null;
            _connessione.Close();
            _connessione = null;
            _engine.Chiuso(this);
        }
    }
}
