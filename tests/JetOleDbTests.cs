/*
 * Exercises the record classes of the database layer and raw commands on an Agenda.mdb created
 * from the shipped schema folder in a new temporary directory. xUnit makes a new instance for each
 * test, so every test gets its own freshly created database: the constructor creates and opens it,
 * and Dispose closes it before deleting the folder. The tests cover insert/select/update/delete
 * round trips, parameter binding, Jet SQL functions, saved queries, a reader open during another
 * connection's write, and the exception type. They also cover the updater's XML-driven schema
 * changes, which run while this connection is closed.
 */
extern alias updater;
using System;
using System.Data.Common;
using System.IO;
using AgendaDatabase;
using Xunit;

namespace Agenda.Tests
{
    // The Jet stand-in (stubs/JetOleDb) through part 001's own classes, on a database made from the schema.
    public class JetOleDbTests : IDisposable
    {
        /// <summary>
        /// The GUID in the folder name keeps runs and tests from sharing a database file.
        /// </summary>
        private readonly string _cartella = Path.Combine(Path.GetTempPath(), "jet" + Guid.NewGuid().ToString("N"));
        private readonly Database _db = new Database();

        public JetOleDbTests()
        {
            // The "_Database" schema folder is looked up next to the assembly that defines
            // Pratica.
            string sql = Path.Combine(Path.GetDirectoryName(typeof(Pratica).Assembly.Location), "_Database");
            System.Data.OleDb.JetDatabase.CreaDatabaseMancanti(sql, _cartella);
            _db.Open(_cartella + "\\Agenda.mdb");
        }

        public void Dispose()
        {
            // Close comes before Delete, so the database file is no longer held open when its
            // folder is removed.
            _db.Close();
            Directory.Delete(_cartella, true);
        }

        [Fact]
        public void Pratica_InsertSelectUpdateDelete()
        {
            var p = new Pratica(_db);
            p.RifInterno.Value = "R/1";
            p.Oggetto.Value = "Recupero crediti dell'anno";
            p.AnnoRuoloImportPW.Value = "2024";
            p.NumeroRuoloImportPW.Value = "123";
            p.DataInizio.Value = new DateTime(2024, 3, 5, 9, 7, 0);
            // Insert writes the counter key back into CodPratica, and the rest of the test uses
            // that value as the row's identity.
            p.Insert();
            long cod = p.CodPratica.Value;
            Assert.True(cod > 0);

            var letta = new Pratica(_db);
            // An empty column list still reads back Oggetto and DataInizio, so every column is
            // loaded. The following arguments are the key values.
            letta.Select("", cod);
            Assert.Equal(1, letta.RowCount);
            Assert.Equal("Recupero crediti dell'anno", letta.Oggetto.Value);
            Assert.Equal(new DateTime(2024, 3, 5, 9, 7, 0), letta.DataInizio.Value);
            // The same row is found a second time by year and number of the roll ("2024", "123"),
            // with only two columns asked for.
            letta.Select("CodPratica, RifInterno", "2024", "123");
            Assert.Equal(cod, letta.CodPratica.Value);
            Assert.Equal("R/1", letta.RifInterno.Value);

            letta.Oggetto.Value = "Sfratto";
            // Only Oggetto was changed. The later check that RifInterno is still "R/1" shows that
            // Update leaves the other fields as they were.
            letta.Update(cod);
            var dopo = new Pratica(_db);
            dopo.Select("", cod);
            Assert.Equal("Sfratto", dopo.Oggetto.Value);
            Assert.Equal("R/1", dopo.RifInterno.Value);

            dopo.Delete(cod);
            dopo.Select("", cod);
            // A Select for the deleted code does not throw; it leaves RowCount at 0.
            Assert.Equal(0, dopo.RowCount);
        }

        [Fact]
        public void AnagraficaUtente_InsertStoresTheInvoicePec()
        {
            var u = new AnagraficaUtente(_db);
            u.Cognome.Value = "Rossi";
            u.FattElEmailPecFattura.Value = "fatture@pec.it";
            u.Insert();

            var letto = new AnagraficaUtente(_db);
            letto.Select("", u.CodUtente.Value);
            Assert.Equal("fatture@pec.it", letto.FattElEmailPecFattura.Value);
        }

        [Fact]
        public void Scadenza_DateLiteralFindsTheDeadline()
        {
            var s = new Scadenza(_db);
            s.CodPratica.Value = 7;
            s.CodUtente.Value = 3;
            s.DescrizioneScadenza.Value = "Udienza";
            s.DataScadenza.Value = new DateTime(2024, 3, 5);
            s.Insert();
            Assert.True(s.IDScadenza.Value > 0);

            var letta = new Scadenza(_db);
            // A DateTime passed as a key must reach the SQL in a form Jet compares correctly. 5
            // March matches the one row and 6 March matches none.
            letta.Select("", 7, 3, new DateTime(2024, 3, 5));
            Assert.Equal(1, letta.RowCount);
            Assert.Equal(new DateTime(2024, 3, 5), letta.DataScadenza.Value);
            letta.Select("", 7, 3, new DateTime(2024, 3, 6));
            Assert.Equal(0, letta.RowCount);
        }

        [Fact]
        public void Comandi_ParametriRipetutiSqlJetEdErrori()
        {
            var cmd = _db.Connection.CreateCommand();
            // "@Cod" twice and "@cod" in another case are one parameter: the second value binds "@Descr".
            cmd.CommandText = "INSERT INTO AliasUtenti (IdUtente, IdAlias, IdCreatore, Note) VALUES (@Cod, @Cod, @cod, @Descr)";
            cmd.Parameters.AddWithValue("Cod", 5);
            cmd.Parameters.AddWithValue("Descr", "nota");
            Assert.Equal(1, cmd.ExecuteNonQuery());
            cmd.Parameters.Clear();
            // @@Identity returns the counter of the last insert made on this connection, and it is
            // typed as int.
            cmd.CommandText = "SELECT @@Identity";
            object id = cmd.ExecuteScalar();
            Assert.IsType<int>(id);

            // TOP, IIF, ISNULL and string concatenation with a number are Jet SQL. Note + '-' +
            // IdAlias gives "nota" + "-" + 5 = "nota-5".
            cmd.CommandText = "SELECT TOP 1 IIF(ISNULL(Note), 'x', Note + '-' + IdAlias) FROM AliasUtenti WHERE IdCreatore = 5 AND TRUE";
            Assert.Equal("nota-5", cmd.ExecuteScalar());
            // 5 + 5 = 10 matches the single row inserted above.
            cmd.CommandText = "SELECT COUNT(*) FROM AliasUtenti WHERE IdUtente + IdAlias = 10";
            Assert.Equal(1, cmd.ExecuteScalar());

            // Saved query: INSERTP_TBL_LinkParti codPratica, codUtente, 0, tipo, '', intestatario.
            cmd.CommandText = "EXECUTE INSERTP_TBL_LinkParti 9, 5, 0, 1, '', 1";
            cmd.ExecuteNonQuery();
            // Running the saved query twice inserts two rows with CodPratica 9, as the count of 2
            // below confirms.
            cmd.ExecuteNonQuery();
            var parti = new LinkParti(_db);
            parti.SelectWhere("", "CodPratica = 9", "");
            Assert.Equal(2, parti.RowCount);
            // DataTable.Load keeps rows whose key repeats, as with Jet's provider.
            cmd.CommandText = "SELECT l1.* FROM LinkParti l1 INNER JOIN LinkParti l2 ON l1.CodPratica = l2.CodPratica";
            var tabella = new System.Data.DataTable();
            using (var r = cmd.ExecuteReader()) tabella.Load(r);
            // The self-join on CodPratica pairs each of the two rows with both of them: 2 × 2 = 4.
            Assert.Equal(4, tabella.Rows.Count);
            // A reader left open does not stop another connection's write (Jet locks by page).
            var aperto = cmd.ExecuteReader();
            aperto.Read();
            var altro = new Database();
            altro.Open(_cartella + "/Agenda.mdb");
            var scrittura = altro.Connection.CreateCommand();
            scrittura.CommandText = "DELETE FROM LinkParti";
            // The second connection deletes both LinkParti rows while the first reader is still
            // positioned on one of them.
            Assert.Equal(2, scrittura.ExecuteNonQuery());
            altro.Close();
            aperto.Close();

            cmd.CommandText = "SELECT Nessuna FROM Tabella";
            // ThrowsAny accepts any DbException subclass, and the name check then requires
            // OleDbException in particular.
            var ex = Assert.ThrowsAny<DbException>(() => cmd.ExecuteScalar());
            Assert.Equal("OleDbException", ex.GetType().Name);
        }

        [Fact]
        public void Aggiornamento_QueryESavedQueryDaUpdateConfig()
        {
            string xml = Path.Combine(_cartella, "UpdateConfig.xml");
            // The same ALTER appears twice, so the second one meets a column that already exists.
            // The CREATE TABLE and the stored procedure after it must still take effect, because
            // both are used below.
            File.WriteAllText(xml, "<update version=\"9.9\"><databases><database>"
                + "<query manageerror=\"no\">ALTER TABLE Pratica ADD COLUMN NotaAggiornamento TEXT(50)</query>"
                + "<query manageerror=\"no\">ALTER TABLE Pratica ADD COLUMN NotaAggiornamento TEXT(50)</query>"
                + "<query manageerror=\"yes\">CREATE TABLE Nuova (ID COUNTER PRIMARY KEY, Nome TEXT(20), Attiva YESNO)</query>"
                + "<storedprocedure name=\"SELECTP_CONTA_PraticheStato\">PARAMETERS CodStato Long; SELECT COUNT(*) FROM Pratica WHERE CodStatoPratica = CodStato</storedprocedure>"
                + "</database></databases></update>");
            // This connection is closed while the updater works on the file and is reopened
            // afterwards to see the changes.
            _db.Close();
            updater::UpdatesWithXml.GestoreDatabase.AggiornaDatabaseAgenda(xml, _cartella + "/Agenda.mdb", _cartella + "/");
            _db.Open(_cartella + "/Agenda.mdb");

            var p = new Pratica(_db);
            p.CodStatoPratica.Value = 2;
            p.Insert();
            var cmd = _db.Connection.CreateCommand();
            cmd.CommandText = "UPDATE Pratica SET NotaAggiornamento = 'x'";
            Assert.Equal(1, cmd.ExecuteNonQuery());
            cmd.CommandText = "INSERT INTO Nuova (Nome) VALUES ('a')";
            cmd.ExecuteNonQuery();
            cmd.CommandText = "SELECT ID, Attiva FROM Nuova";
            // The new COUNTER column starts at 1, and the YESNO column reads false when no value
            // is given.
            using (var r = cmd.ExecuteReader()) { r.Read(); Assert.Equal(1, r["ID"]); Assert.Equal(false, r["Attiva"]); }
            cmd.CommandText = "EXECUTE SELECTP_CONTA_PraticheStato 2";
            // The saved query takes its parameter by position: 2 matches the one Pratica inserted
            // with CodStatoPratica 2.
            Assert.Equal(1, cmd.ExecuteScalar());
        }
    }
}
