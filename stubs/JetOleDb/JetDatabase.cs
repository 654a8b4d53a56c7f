// Part of the stand-in for Jet (see OleDbConnection.cs): makes the program's empty databases, each an
// SQLite file named "<name>.mdb", from the schema files "<name>.sql" shipped in "_Database".
using System.IO;
using Sqlite = Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    public static class JetDatabase
    {
        // Every "<name>.sql" of cartellaSql whose "<name>.mdb" is missing in cartellaDatabase becomes that database.
        public static void CreaDatabaseMancanti(string cartellaSql, string cartellaDatabase)
        {
            cartellaSql = cartellaSql.Replace('\\', '/');
            cartellaDatabase = cartellaDatabase.Replace('\\', '/');
            Directory.CreateDirectory(cartellaDatabase);
            foreach (string fileSql in Directory.GetFiles(cartellaSql, "*.sql"))
            {
                string mdb = Path.Combine(cartellaDatabase, Path.GetFileNameWithoutExtension(fileSql) + ".mdb");
                if (File.Exists(mdb)) continue;
                string temp = mdb + ".tmp";
                File.Delete(temp);
                using (var c = new Sqlite.SqliteConnection("Data Source=" + temp + ";Version=3;Pooling=False"))
                {
                    c.Open();
                    using (var cmd = c.CreateCommand())
                    {
                        cmd.CommandText = File.ReadAllText(fileSql);
                        cmd.ExecuteNonQuery();
                    }
                }
                File.Move(temp, mdb);
            }
        }
    }
}
