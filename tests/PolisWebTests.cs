/*
 * These tests check that saved registry replies are parsed, that saved queries and user settings
 * survive a reload, that deadlines, events, goods and cases are written without duplicates, and
 * that the main window opens with its tabs. Each test instance gets its own temp folder: the
 * constructor copies the template databases there, points the global paths at them and loads the
 * static lookup lists. Dispose disconnects the shared DBManager and deletes the folder. Replies
 * are written as SOAP files by Risposta and read through Leggi, which reaches the internal parser
 * by reflection. Tests that use the static formPolisWeb.DBManager connect it first.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using PolisWeb;
using PolisWeb.Interrogazioni;
using Utilities;
using Utilities.Codifica;
using Xunit;

namespace Agenda.Tests
{
    // Part 011 (A8, A9): replies saved as files read by ResponseParser, the saved query made with NuovaPolisquery,
    // deadlines written by DBScadenzeUtils without duplicates, the main screen with its tabs and queries.
    public class PolisWebTests : IDisposable
    {
        /// <summary>
        /// Folder of the test assembly; the template _Database folder is looked for there.
        /// </summary>
        private static readonly string Bin = Path.GetDirectoryName(typeof(PolisWebTests).Assembly.Location);
        /// <summary>
        /// xUnit builds a new instance for each test, so every test gets its own unique folder and
        /// databases.
        /// </summary>
        private readonly string _cartella = Path.Combine(Path.GetTempPath(), "pw" + Guid.NewGuid().ToString("N"));
        private const string Tribunale = "0580910098"; // Tribunale Ordinario di Roma in Uffici.xml

        public PolisWebTests()
        {
            // The tests run under the Italian culture, and PeriodoAgendaRilettoConAltraLingua
            // switches away from it and back.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("it-IT");
            string db = Path.Combine(_cartella, "_Database");
            // Fills the test folder's _Database from the templates next to the test assembly.
            System.Data.OleDb.JetDatabase.CreaDatabaseMancanti(Path.Combine(Bin, "_Database"), db);
            // The program reads these static paths for every database call, so they are set before
            // the lookup lists below are loaded.
            VariabiliGlobali.strPathDatabaseAgenda = Path.Combine(db, "Agenda.mdb");
            VariabiliGlobali.strPathDatabaseTribunali = Path.Combine(db, "Tribunali.mdb");
            VariabiliGlobali.strPathErrorLogs = Path.Combine(_cartella, "ErrorLogs");
            VarPolisWeb.PathDatabaseServer = db;
            // Query, GetFromJpwUrn, GetFromCodiceImport and getFromCertificato resolve against
            // these static lists, so they must be loaded before any query is built.
            SettorePolisweb.InizializzaListaSettoriPolisweb();
            RegistroPolisweb.InizializzaListaRegistriPolisweb();
            TipoScadenza.InizializzaListaTipoScadenza();
            StatoPratica.InizializzaListaStatiPratica();
            Utilities.TipoUtente.InizializzaListaTipologieUtente();
            Utilities.PosizioneProcessuale.InizializzaListaPosizioniProcessuali();
            UfficioGiudiziario.CaricaUffici();
            // A fresh settings object, so user choices made in one test do not carry over into the
            // next.
            formPolisWeb.SettingsUtente = new ImpostazioniUtente();
        }

        public void Dispose()
        {
            // DBManager is static and shared, so it is disconnected before the folder holding its
            // database is deleted.
            formPolisWeb.DBManager.DisconnectFromDatabase();
            Directory.Delete(_cartella, true);
        }

        // ResponseParser and DBScadenzeUtils are internal to the program: called through reflection.
        private static object Chiama(object istanza, string tipo, string metodo, params object[] argomenti)
        {
            // Looks the type up by its full name in the program's assembly; istanza is null for
            // static methods such as parseXML.
            Type t = typeof(formPolisWeb).Assembly.GetType(tipo);
            // GetMethod by name alone finds only public methods and throws if the name is
            // overloaded.
            return t.GetMethod(metodo).Invoke(istanza, argomenti);
        }

        private static List<WebServicesTypes.Parametri> Leggi(string file, WebServicesTypes.Parametri modello, Polisquery query)
        {
            // The model instance picks the row type the parser fills in, and the list holds that
            // type. The reader is disposed once parsing ends.
            using (var xml = new XmlTextReader(file))
                return (List<WebServicesTypes.Parametri>)Chiama(null, "PolisWeb.ResponseParser", "parseXML", xml, modello, query);
        }

        private static Polisquery Query(string jpw, string registro, int codUtente = 1)
        {
            // Sector chosen by its Jpw urn, register by its import code, office fixed to
            // Tribunale, and role AVV. The user code defaults to 1.
            return new Polisquery(codUtente, SettorePolisweb.GetFromJpwUrn(jpw), RegistroPolisweb.GetFromCodiceImport(registro), UfficioGiudiziario.getFromCertificato(Tribunale), "AVV");
        }

        // A reply as the registries send it: <return available="N"> and N rows of properties in the sector's namespace.
        private string Risposta(string cartella, string ns, params string[][] righe)
        {
            // The available attribute is the row count: with two rows it reads available="2".
            string xml = "<env:Envelope xmlns:env=\"http://schemas.xmlsoap.org/soap/envelope/\"><env:Body><q:executeResponse xmlns:q=\"" + ns + "\"><return available=\"" + righe.Length + "\">";
            foreach (string[] riga in righe)
            {
                xml += "<q:row>";
                // Each row array alternates name and value, so i steps by 2 and an array of odd
                // length fails at riga[i + 1]. Values are written as given, so they must be plain
                // text.
                for (int i = 0; i < riga.Length; i += 2)
                    xml += "<q:property name=\"" + riga[i] + "\" type=\"string\">" + riga[i + 1] + "</q:property>";
                xml += "</q:row>";
            }
            // A unique name under Polisweb/cartella, so repeated calls such as the two passes of
            // the import test do not overwrite each other.
            string file = Path.Combine(_cartella, "Polisweb", cartella, Guid.NewGuid().ToString("N") + ".xml");
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            File.WriteAllText(file, xml + "</return></q:executeResponse></env:Body></env:Envelope>");
            return file;
        }

        private List<WebServicesTypes.Parametri> Scadenze()
        {
            // The first row has an empty subProcedimento; the second lacks that property
            // altogether.
            string file = Risposta("RicercaScadenze", "urn:qbuilder-types",
                new[] { "idUfficio", Tribunale, "annoRuolo", "2024", "numeroRuolo", "123", "subProcedimento", "", "tipoScadenza", "UDIENZA",
                        "descScadenza", "Udienza di comparizione", "dataScadenza", "15/03/2027 10:30:00", "giudice", "Rossi Mario" },
                new[] { "idUfficio", Tribunale, "annoRuolo", "2023", "numeroRuolo", "77", "tipoScadenza", "TERMINE",
                        "descScadenza", "Deposito memorie", "dataScadenza", "01/02/2027 00:00:00", "giudice", "Bianchi" });
            // Both rows are read as InfoScadenze for a SICID query on the CC register.
            return Leggi(file, new WebServicesTypes.InfoScadenze(), Query(SettorePolisweb.JpwSICID, "CC"));
        }

        [Fact]
        public void ParserDelleRisposteSalvate()
        {
            // Rows come back in reply order, with annoRuolo parsed as a number and dataScadenza as
            // a date and time.
            var scadenze = Scadenze().Cast<WebServicesTypes.InfoScadenze>().ToList();
            Assert.Equal(2, scadenze.Count);
            Assert.Equal(2024, scadenze[0].annoRuolo);
            Assert.Equal("123", scadenze[0].numeroRuolo);
            Assert.Equal(new DateTime(2027, 3, 15, 10, 30, 0), scadenze[0].dataScadenza);
            Assert.Equal("Deposito memorie", scadenze[1].descScadenza);

            // A different namespace from the deadlines reply, to show the parser reads the rows of
            // each sector's namespace.
            string parti = Risposta("ElencoParti", "http://www.netserv.it/QBuilder/types",
                new[] { "idParte", "P1", "ruolo", "CR", "descrizione", "BANCA SPA", "codice", "01234567890" },
                new[] { "idParte", "P2", "ruolo", "DE", "descrizione", "VERDI LUCA", "codice", "" });
            List<WebServicesTypes.Parametri> elenco = Leggi(parti, new WebServicesTypes.ElencoParti(), Query(SettorePolisweb.JpwSIECIC, "EI"));
            Assert.Equal(new[] { "BANCA SPA", "VERDI LUCA" }, elenco.Cast<WebServicesTypes.ElencoParti>().Select(p => p.descrizione));
            Assert.Equal("DE", ((WebServicesTypes.ElencoParti)elenco[1]).ruolo);
        }

        [Fact]
        public void InterrogazioneSalvataERilettaDopoIlRiavvio()
        {
            // The query is saved for user code 5 and read back below with the same code.
            using (var form = new PolisWeb.Forms.NuovaPolisquery(5, true))
            {
                // Show creates the controls and runs the load handlers that fill the combo boxes.
                form.Show();
                var uffici = (ComboBox)form.Controls.Find("cmbUfficio", true)[0];
                uffici.SelectedItem = UfficioGiudiziario.getFromCertificato(Tribunale);
                // Once an ordinary office is chosen, the Cassazione sector is not offered.
                Assert.DoesNotContain(((ComboBox)form.Controls.Find("cmbSettore", true)[0]).Items.Cast<SettorePolisweb>(), s => s.Jpw == SettorePolisweb.JpwCASS);
                ((Button)form.Controls.Find("btnOk", true)[0]).PerformClick();
                Assert.Equal(DialogResult.OK, form.DialogResult);
            }

            // Single: exactly one saved query for user 5, carrying the office, register and role
            // chosen on the form.
            Polisquery letta = Polisquery.GetInterrogazioniPolisweb(5, false).Single();
            Assert.Equal(Tribunale, letta.ufficio.Certificato);
            Assert.Equal("CC", letta.registro.CodiceImport);
            Assert.Equal("AVV", letta.ruolo);
            Assert.True(letta.SelezionatoInAggiornaTutto);
            // Nothing is returned with the second argument true or for another user (6), so saved
            // queries are kept per user.
            Assert.Empty(Polisquery.GetInterrogazioniPolisweb(5, true));
            Assert.Empty(Polisquery.GetInterrogazioniPolisweb(6, false));

            // SalvaFlagUsato stores the changed flag, and a new read shows it cleared.
            letta.SelezionatoInAggiornaTutto = false;
            letta.SalvaFlagUsato(5);
            Assert.False(Polisquery.GetInterrogazioniPolisweb(5, false).Single().SelezionatoInAggiornaTutto);
        }

        [Fact]
        public void ImportDelleScadenzeSenzaDoppioni()
        {
            string agenda = VariabiliGlobali.strPathDatabaseAgenda;
            // EseguiQueryReturnId returns the new row's key. The case gets an active ForoPratica
            // numbered 123/2024 at the Rome office, which matches the first deadline row
            // (2024/123).
            long titolare = DbUtils.EseguiQueryReturnId(agenda, "INSERT INTO AnagraficaUtente (Cognome, Nome, CodTipoUtente) VALUES ('Neri', 'Anna', 3)", null, true);
            long pratica = DbUtils.EseguiQueryReturnId(agenda, "INSERT INTO Pratica (CodTitolare, RifInterno, Registro) VALUES (" + titolare + ", '2024/123', 'CC')", null, true);
            DbUtils.EseguiQuery(agenda, "INSERT INTO ForoPratica (CodPratica, Foro, NumeroRuolo, SubProcedimento, Attivo, CodForo) VALUES (" + pratica +
                ", 'Tribunale Ordinario di Roma', '123/2024', '', 1, " + UfficioGiudiziario.getFromCertificato(Tribunale).ID + ")", null, null, true);

            Polisquery query = Query(SettorePolisweb.JpwSICID, "CC");
            object gestore = Activator.CreateInstance(typeof(formPolisWeb).Assembly.GetType("PolisWeb.DBScadenzeUtils"));
            // RegistraScadenzaSulDB is run with the shared DBManager connected.
            Assert.True(formPolisWeb.DBManager.ConnectToDatabase());
            // The same reply is imported twice; the count at the end shows the second pass adds no
            // row.
            for (int volta = 0; volta < 2; volta++)
            {
                // Collects the deadlines that match no case in the diary.
                var ignorate = new List<VarPolisWeb.ScadenzaDB>();
                List<WebServicesTypes.Parametri> scadenze = Scadenze();
                // The first row matches the case and on both passes gives a record in state
                // AppenaCopiato.
                var record = (DBUtils.RecordScadenzaDB)Chiama(gestore, "PolisWeb.DBScadenzeUtils", "RegistraScadenzaSulDB", scadenze[0], ignorate, DateTime.Now, query);
                // The second row (77/2023) has no case, so it returns null and lands in ignorate,
                // whose accorpato number starts with 77.
                Assert.Null(Chiama(gestore, "PolisWeb.DBScadenzeUtils", "RegistraScadenzaSulDB", scadenze[1], ignorate, DateTime.Now, query));
                Assert.Equal("77", ignorate.Single().NumeroRuoloAccorpato.Split('/')[0]);
                Assert.Equal(VarPolisWeb.StatoRecord.AppenaCopiato, record.StatoRecordDB);
            }

            DataTable righe = DbUtils.RiempiDataTable(agenda, "SELECT * FROM Scadenza", null, true);
            // One Scadenza row after two passes, tied to the case, dated 15/03/2027, with the
            // office code as EnteImportPW. Its UDIENZA type also gives one Udienza row.
            Assert.Equal(1, righe.Rows.Count);
            Assert.Equal(pratica, Convert.ToInt64(righe.Rows[0]["CodPratica"]));
            Assert.Equal(new DateTime(2027, 3, 15), Convert.ToDateTime(righe.Rows[0]["DataScadenza"]).Date);
            Assert.Equal(Tribunale, righe.Rows[0]["EnteImportPW"].ToString());
            Assert.Equal(1, DbUtils.RiempiDataTable(agenda, "SELECT * FROM Udienza", null, true).Rows.Count);
        }

        [Fact]
        public void EventoInseritoDuranteLAggiornaTutto()
        {
            long pratica = DbUtils.EseguiQueryReturnId(VariabiliGlobali.strPathDatabaseAgenda, "INSERT INTO Pratica (RifInterno) VALUES ('2024/123')", null, true);
            // GetUninitializedObject builds the history without running its constructor; only the
            // list of cases involved is set.
            var storico = (Utilities.StoricoPw.Interrogazione)System.Runtime.Serialization.FormatterServices.GetUninitializedObject(typeof(Utilities.StoricoPw.Interrogazione));
            storico.FascicoliInteressati = new List<Utilities.StoricoPw.ModificheFascicolo> { new Utilities.StoricoPw.ModificheFascicolo(0, pratica, "123", 2024, "") };
            formPolisWeb.InterrogazioneCorrente = Query(SettorePolisweb.JpwSICID, "CC");
            formPolisWeb.InterrogazioneCorrente.StoricoInterrogazione = storico;
            // While AggiornaTuttoRunning is true, InsertEvento records the new event on the
            // matching case in the current query's history. The finally block resets this static
            // state.
            formPolisWeb.AggiornaTuttoRunning = true;
            try
            {
                Assert.True(formPolisWeb.DBManager.ConnectToDatabase());
                Assert.True(formPolisWeb.DBManager.InsertEvento(new VarPolisWeb.EventoDB { CodPratica = pratica.ToString(), Descrizione = "Deposito atto", Data = DateTime.Today, DataRegistrazione = DateTime.Today, DataOraInsertDbPW = DateTime.Now }));
                Assert.Single(storico.FascicoliInteressati[0].EventiInseriti);
            }
            finally { formPolisWeb.AggiornaTuttoRunning = false; formPolisWeb.InterrogazioneCorrente = null; }
        }

        [Fact]
        public void AvvocatiCongiuntiDallaListaDelleDeleghe()
        {
            string agenda = VariabiliGlobali.strPathDatabaseAgenda;
            long avvocato = DbUtils.EseguiQueryReturnId(agenda, "INSERT INTO AnagraficaUtente (Cognome, Nome, CodTipoUtente) VALUES ('Neri', 'Anna', 3)", null, true);
            // DelegaCongiuntaCon holds a text list of user codes. This user lists the lawyer's
            // code exactly.
            long congiunto = DbUtils.EseguiQueryReturnId(agenda, "INSERT INTO AnagraficaUtente (Cognome, Nome, CodTipoUtente, DelegaCongiuntaCon) VALUES ('Rossi', 'Ugo', 3, '" + avvocato + "')", null, true);
            // The lawyer's code followed by 0, then 7: with lawyer code 1 the text reads "10, 7",
            // which must not match code 1.
            DbUtils.EseguiQuery(agenda, "INSERT INTO AnagraficaUtente (Cognome, Nome, CodTipoUtente, DelegaCongiuntaCon) VALUES ('Bruni', 'Eva', 3, '" + avvocato + "0, 7')", null, null, true);
            formPolisWeb.SettingsUtente.CodUtenteImpersonato = (int)avvocato;
            Assert.True(formPolisWeb.DBManager.ConnectToDatabase());
            // Only the user with the exact code is returned; the lawyer is not in the list either.
            Assert.Equal(new[] { (int)congiunto }, DBUtils.GetAvvocatiDomiciliatariAndCongiunti().Select(a => a.CodUtente));
        }

        [Fact]
        public void BeniMobiliNelleLoroColonne()
        {
            // SiecicDbManager uses its own connection, closed before the row is read back through
            // DbUtils.
            var siecic = new SiecicDbManager(DateTime.Now, Query(SettorePolisweb.JpwSIECIC, "EI"));
            siecic.SaveServBeniMobili(new List<SiecicTypes.BeniMobili> { new SiecicTypes.BeniMobili { debitori = "VERDI LUCA", descrizione = "Autovettura", stima = "1.500,00" } }, 7);
            siecic.DisconnectFromDatabase();
            DataRow bene = DbUtils.RiempiDataTable(VariabiliGlobali.strPathDatabaseAgenda, "SELECT * FROM BeniPratica", null, true).Rows[0];
            // Description and debtors each end up in their own column.
            Assert.Equal("Autovettura", bene["Descrizione"]);
            Assert.Equal("VERDI LUCA", bene["Debitori"]);
        }

        [Fact]
        public void PeriodoAgendaRilettoConAltraLingua()
        {
            // Day and month differ in both dates, so reading them in the other order gives another
            // date (5 March as 3 May) or none (day 20 as a month).
            var salvate = new ImpostazioniUtente { CodUtenteImpersonato = 5, PeriodoAgendaDal = new DateTime(2024, 3, 5), PeriodoAgendaAl = new DateTime(2024, 4, 20) };
            Assert.True(salvate.SalvaImpostazioniUtente(false));
            Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
            var lette = ImpostazioniUtente.GetImpostazioniUtente(false, 5, new List<VarUtilities.UtenteAgenda> { new VarUtilities.UtenteAgenda(5, "Anna", "Neri", "", "") });
            // The Italian culture is restored before asserting, so the rest of the test runs as it
            // started.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("it-IT");
            Assert.Equal(new[] { salvate.PeriodoAgendaDal, salvate.PeriodoAgendaAl }, new[] { lette.PeriodoAgendaDal, lette.PeriodoAgendaAl });
        }

        [Fact]
        public void ImpostazioniNonSalvateSenzaDatabase()
        {
            // Points the server database path at a folder that does not exist, so saving cannot
            // succeed.
            VarPolisWeb.PathDatabaseServer = Path.Combine(_cartella, "assente");
            using (var utente = new Utente(f => false))
            {
                Assert.False(new ImpostazioniUtente { CodUtenteImpersonato = 5 }.SalvaImpostazioniUtente(false));
                // Exactly one message is shown to the user for the failed save.
                Assert.Single(utente.Messaggi);
            }
        }

        [Fact]
        public void ImportDellaPraticaEDellePartiSenzaDoppioni()
        {
            string agenda = VariabiliGlobali.strPathDatabaseAgenda;
            long avvocato = DbUtils.EseguiQueryReturnId(agenda, "INSERT INTO AnagraficaUtente (Cognome, Nome, CodTipoUtente, CodiceFiscale) VALUES ('Neri', 'Anna', 3, 'NRENNA70A41H501X')", null, true);
            // The lawyer is stored as the impersonated user, and one SICID CC query is saved for
            // them.
            WebServicesUtils.salvaConfig((int)avvocato, "UtenteImpersonato", avvocato.ToString(), "");
            Query(SettorePolisweb.JpwSICID, "CC", (int)avvocato).Salva();

            // Rows of the case's tables, to compare the second import with the first.
            Func<string> Righe = () => string.Join(";", new[] { "Pratica", "PraticaDati", "ForoPratica", "AnagraficaUtente", "LinkParti" }
                .Select(t => t + "=" + DbUtils.RiempiDataTable(agenda, "SELECT * FROM " + t, null, true).Rows.Count));
            string primaImport;
            // The main form for the lawyer, with the test folder as base path; the case-creation
            // callback accepts every code.
            using (var form = new formPolisWeb((int)avvocato, _cartella, cod => true, Agenda.AumentiRiduzioni.GetQueryInsert))
            {
                // The case profile as the registry gives it (ProfiloFascicolo and its parties); the registry itself is not
                // reached (no certificate), its faults go to the error collector.
                formPolisWeb.ErrorManager.AttivaESvuota();
                Assert.True(formPolisWeb.DBManager.ConnectToDatabase());
                // Year and number are set as the user would type them on the Fascicolo tab.
                form.SetAnnoRuoloControls("2024");
                form.SetNumeroRuoloControls("123");
                // The two parties have types AT and CO; the second has no fiscal code.
                form.infoProfiloFascicoloSicid = new WebServicesTypes.ProfiloFascicolo
                {
                    idUfficio = Tribunale, anno = "2024", numero = "123", subprocedimento = "", descRuolo = "CONTENZIOSO CIVILE", descOggetto = "Contratti",
                    giudice = "ROSSI MARIO", dataIscrizione = new DateTime(2024, 2, 1), listInfoParte = new List<WebServicesTypes.InfoParte>
                    {
                        new WebServicesTypes.InfoParte { idParte = "1", tipo = "AT", nome = "LUCA", cognome = "BIANCHI", descrizione = "BIANCHI LUCA", avvocato = "", codiceFiscaleParte = "BNCLCU70A01H501X" },
                        new WebServicesTypes.InfoParte { idParte = "2", tipo = "CO", nome = "PAOLA", cognome = "VERDI", descrizione = "VERDI PAOLA", avvocato = "", codiceFiscaleParte = "" }
                    }
                };
                // As the parser leaves them: text properties the reply lacks are empty, not null.
                foreach (var campo in typeof(WebServicesTypes.ProfiloFascicolo).GetFields().Where(f => f.FieldType == typeof(string) && f.GetValue(form.infoProfiloFascicoloSicid) == null))
                    campo.SetValue(form.infoProfiloFascicoloSicid, "");
                // The first import creates the case, and its new code is kept for the update
                // below.
                int codPratica;
                using (var elenco = new FormElencoPratiche(form, form.GetRecordDati()))
                    codPratica = elenco.SalvaNuovaPratica(DBUtils.GetAvvocatiDomiciliatariAndCongiunti()).CodPraticaInt;
                // Row counts after the first import, compared with the counts after the second.
                primaImport = Righe();
                using (var elenco = new FormElencoPratiche(form, form.GetRecordDati()))
                {
                    // The second import runs on the existing case with that case's settings;
                    // updating its data and matching its parties must add no rows.
                    var config = Utilities.ConfigPolisweb.ConfigPolisweb.GetConfigPolisweb(VarPolisWeb.PathDatabaseServer, codPratica, (int)avvocato);
                    Assert.True(elenco.AggiornaDatiPratica(codPratica, config));
                    elenco.AbbinaPartiPratica(codPratica, DBUtils.GetAvvocatiDomiciliatariAndCongiunti(), config);
                }
                // Turns error collection off again before the form is disposed.
                formPolisWeb.ErrorManager.DisattivaESvuota();
            }

            Assert.Equal(primaImport, Righe());
            Assert.Equal(1, DbUtils.RiempiDataTable(agenda, "SELECT * FROM Pratica", null, true).Rows.Count);
            // The active court number is stored as number/year.
            Assert.Equal("123/2024", DbUtils.RiempiDataTable(agenda, "SELECT NumeroRuolo FROM ForoPratica WHERE Attivo = 1", null, true).Rows[0][0].ToString());
            DataTable parti = DbUtils.RiempiDataTable(agenda, "SELECT Cognome FROM AnagraficaUtente INNER JOIN LinkParti ON AnagraficaUtente.CodUtente = LinkParti.CodUtente", null, true);
            // Linked parties are the two parties plus the lawyer, compared uppercase and sorted.
            Assert.Equal(new[] { "BIANCHI", "NERI", "VERDI" }, parti.Rows.Cast<DataRow>().Select(r => r[0].ToString().ToUpper()).OrderBy(c => c));
        }

        [Fact]
        public void FinestraPrincipaleConTabEInterrogazioni()
        {
            string agenda = VariabiliGlobali.strPathDatabaseAgenda;
            long avvocato = DbUtils.EseguiQueryReturnId(agenda, "INSERT INTO AnagraficaUtente (Cognome, Nome, CodTipoUtente, CodiceFiscale) VALUES ('Neri', 'Anna', 3, 'NRENNA70A41H501X')", null, true);
            WebServicesUtils.salvaConfig((int)avvocato, "UtenteImpersonato", avvocato.ToString(), "");
            Query(SettorePolisweb.JpwSICID, "CC", (int)avvocato).Salva();

            using (var form = new formPolisWeb((int)avvocato, _cartella, cod => true, cod => ""))
            {
                form.Show();
                // Lets the messages queued by Show be handled, so load-time work has run before
                // the checks.
                Application.DoEvents();
                var tab = (TabControl)form.Controls.Find("tabServices", true)[0];
                // Tabs are checked by their text and in this order.
                Assert.Equal(new[] { "Agenda", "Scadenze", "Fascicolo", "Cassazione" }, tab.TabPages.Cast<TabPage>().Select(t => t.Text));
                var elenco = (BrightIdeasSoftware.ObjectListView)form.Controls.Find("olvInterrogazioni", true)[0];
                // The one saved query is listed, and it is the current one, in the SICID sector.
                Assert.Single(elenco.Objects.Cast<Polisquery>());
                Assert.Equal(SettorePolisweb.JpwSICID, form.queryCorrente.settore.Jpw);
            }
        }
    }
}
