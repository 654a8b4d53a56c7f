/*
 * Runs the program's web-facing features against a local HTTP server process started for each
 * test. The constructor makes fresh databases and a site folder, starts SitoWeb on a free loopback
 * port, and points the LinkWeb addresses the tests use at it. Dispose kills the process and
 * deletes both folders. Each test writes the files the server should return with Scrivi, calls the
 * feature, and polls with Attendi for results that arrive from background work or through the
 * message loop.
 */
using System;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using Utilities;
using Utilities.SoftwareUpdate;
using Xunit;

// The vendor's site and the ministry's notice directory (A6, A28, A31) as the stand-in stubs/SitoWeb serves them
// from a temp folder: update offer, revoked licences, statistics (refused), outage notices.
public class SitoWebTests : IDisposable
{
    /// <summary>
    /// Both folder names carry a GUID, so each test instance works in its own site root and
    /// database folder.
    /// </summary>
    private readonly string _sito = Path.Combine(Path.GetTempPath(), "sito" + Guid.NewGuid().ToString("N"));
    private readonly string _db = Path.Combine(Path.GetTempPath(), "sitodb" + Guid.NewGuid().ToString("N"));
    private readonly Process _server;

    public SitoWebTests()
    {
        // These two subfolders match the URL paths assigned below, because files are served at the
        // same relative path as they have under the site root.
        Directory.CreateDirectory(Path.Combine(_sito, "Agenda"));
        Directory.CreateDirectory(Path.Combine(_sito, "Segnalazioni"));
        // Databases are created from the _Database schema folder next to the Utilities assembly.
        // The global paths then point at them, so the code under test reads and writes here.
        System.Data.OleDb.JetDatabase.CreaDatabaseMancanti(Path.Combine(Path.GetDirectoryName(typeof(LinkWeb).Assembly.Location), "_Database"), _db);
        VariabiliGlobali.strPathDatabaseAgenda = Path.Combine(_db, "Agenda.mdb");
        VariabiliGlobali.strPathDatabaseUserData = Path.Combine(_db, "UserData.mdb");
        VariabiliGlobali.strPathErrorLogs = _db;
        Licenza.NOME_PRODOTTO = Licenza.APPNAME_Completa;
        VersioneXSD.InizializzaVersioniXSD();
        VersioneAgenda.InizializzaVersioniDistribuite();
        // The installed version 3.9.0 is what the update tests compare the served 3.9.1 against.
        // This licence serial is the one the revoked-list test adds.
        VariabiliGlobali.VersioneAgenda = "3.9.0";
        VariabiliGlobali.SerialeLicenza = "ABCDE-FGHIJ-KLMNO-PQR";

        // Starting a listener on port 0 lets the operating system pick a free port. The port is
        // read and the listener released so the server process can bind it.
        var libera = new TcpListener(IPAddress.Loopback, 0);
        libera.Start();
        int porta = ((IPEndPoint)libera.LocalEndpoint).Port;
        libera.Stop();
        string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../stubs/SitoWeb/bin/Debug/net48/SitoWeb.exe");
        // The server runs under mono with the site folder and the port as arguments. Standard
        // output is redirected so the next line can wait on it.
        _server = Process.Start(new ProcessStartInfo("mono", "\"" + exe + "\" \"" + _sito + "\" " + porta) { UseShellExecute = false, RedirectStandardOutput = true });
        // ReadLine blocks until the server prints its first line, so no request is sent before the
        // server is ready.
        _server.StandardOutput.ReadLine(); // listening

        string sito = "http://127.0.0.1:" + porta + "/";
        LinkWeb.LinkVersioneCorrenteTxt = sito + "Agenda/VersioneCorrente.txt";
        LinkWeb.LinkReleaseNoteXml = sito + "Agenda/ReleaseNote_1.0.xml";
        LinkWeb.LinkAutoUpdateAgendaExe = sito + "Agenda/AutoUpdateAgenda.exe";
        LinkWeb.LinkLicenzeInvalideTxt = sito + "Agenda/LicenzeInvalidate.txt";
        LinkWeb.UploadStatistiche = sito + "AgendaRoma/checkLicenza.aspx";
        LinkWeb.SegnalazioneInterruzioniMinistero = sito + "Segnalazioni/";
    }

    public void Dispose()
    {
        // The process is killed and awaited, so it has exited before the folders it serves from
        // are deleted.
        _server.Kill();
        _server.WaitForExit();
        Directory.Delete(_sito, true);
        Directory.Delete(_db, true);
    }

    private void Scrivi(string file, string testo)
    {
        // Paths are relative to the site root: "Agenda/VersioneCorrente.txt", for example, is what
        // LinkVersioneCorrenteTxt points at.
        File.WriteAllText(Path.Combine(_sito, file), testo);
    }

    private static bool Attendi(Func<bool> condizione)
    {
        // Polls up to 200 times with 100 ms pauses, about 20 seconds, and stops early once the
        // condition holds. The final call decides the result, so a condition that turns true
        // during the last pause still passes.
        for (int i = 0; i < 200 && !condizione(); i++)
            Thread.Sleep(100);
        return condizione();
    }

    [Fact]
    public void NewerVersionIsOfferedWithItsNotesAndTheUpdaterDownloaded_EqualVersionOffersNothing()
    {
        // Enables the version check for user 0.
        SettingsDB.SetParamConfig(VarUtilities.ParametriDB.CheckVersion, "true", 0);
        Scrivi("Agenda/VersioneCorrente.txt", "3.9.1\n");
        Scrivi("Agenda/ReleaseNote_1.0.xml", "<root><messaggioVersione date=\"13/12/2026\" text=\"Nuova versione\" /><releaseNotes>" +
            "<releaseNote version=\"3.9.1\" date=\"13/12/2026\"><nota>Scadenze più veloci</nota></releaseNote>" +
            "<releaseNote version=\"3.9.0\" date=\"01/11/2026\"><nota>Già installata</nota></releaseNote></releaseNotes></root>");
        Scrivi("Agenda/AutoUpdateAgenda.exe", "MZ updater");

        // controlla runs one version check and waits for its callback. The sentinel string tells
        // "no answer yet" apart from a null result.
        Func<string, object> controlla = versione =>
        {
            object risultato = "nessuna risposta";
            CheckVersion.CheckVersione(versione, (s, e) => risultato = e.Result);
            // DoEvents pumps the message loop while waiting, so a callback delivered through it
            // can run on this thread.
            Attendi(() => { Application.DoEvents(); return !"nessuna risposta".Equals(risultato); });
            return risultato;
        };
        // Installed 3.9.0 against the served 3.9.1 returns the newer version, while the same
        // version returns null.
        Assert.Equal("3.9.1", controlla("3.9.0"));
        Assert.Null(controlla("3.9.1"));

        // The offer shows the notes of the versions after the installed one; "update" downloads the updater.
        using (var frm = new Utilities.UI.FormProponiAggiornamento())
        {
            // The release notes are read from the auxiliary folder under
            // CheckVersion.NomeFileReleaseNote, with 3.9.0 installed and 3.9.1 offered.
            Assert.True(frm.CaricaDatiForm(Path.Combine(VariabiliGlobali.strPathFileAusiliari, CheckVersion.NomeFileReleaseNote), "3.9.0", "3.9.0", "3.9.1", false));
            string note = frm.Controls.Find("RtbReleaseNote", true)[0].Text;
            // Only notes after the installed version appear: 3.9.1 is shown with its date, and the
            // 3.9.0 note is left out.
            Assert.Contains("VERSIONE 3.9.1 - 13/12/2026", note);
            Assert.DoesNotContain("Già installata", note);
        }
        string scaricato = "";
        var downloader = new UpdateDownloader(VariabiliGlobali.strPathFileAusiliari);
        // CompleteEvent passes the downloaded file, and the empty string marks "not finished"
        // while waiting.
        downloader.CompleteEvent += file => scaricato = file;
        downloader.ProgressEvent += percentuale => { };
        downloader.start();
        Assert.True(Attendi(() => { Application.DoEvents(); return scaricato != ""; }));
        Assert.NotNull(scaricato);
        // The saved updater must hold exactly the text the server served.
        Assert.Equal("MZ updater", File.ReadAllText(Path.Combine(VariabiliGlobali.strPathFileAusiliari, UpdateDownloader.NomeFileAutoUpdateAgenda)));
    }

    // The start's check (A28): once the main window is shown, the offer of the served newer version is built on the UI thread.
    [Fact]
    public void MainWindowShownOffersTheNewerVersionOnTheUiThread()
    {
        SettingsDB.SetParamConfig(VarUtilities.ParametriDB.CheckVersion, "true", 0);
        Scrivi("Agenda/VersioneCorrente.txt", "3.9.1\n");
        Scrivi("Agenda/ReleaseNote_1.0.xml", "<root><messaggioVersione date=\"13/12/2026\" text=\"Nuova versione\" /><releaseNotes>" +
            "<releaseNote version=\"3.9.1\" date=\"13/12/2026\"><nota>Scadenze più veloci</nota></releaseNote></releaseNotes></root>");
        // These globals are set before FormMain is built: the software is marked as aligned with
        // the database, and the tutorial list is empty.
        VariabiliGlobali.VersioneSoftwareNonAllineataConDatabase = false;
        VarUtilities.ListaTutorial = new System.Collections.Generic.List<Tutorial.Tutorial>();

        bool? altroThread = null;
        // For the update offer, the callback records whether the form needed Invoke, answers No
        // and returns true. It returns false for any other form.
        using (new Agenda.Tests.Utente(f =>
        {
            if (!(f is Utilities.UI.FormProponiAggiornamento)) return false;
            altroThread = f.InvokeRequired;
            f.DialogResult = DialogResult.No;
            return true;
        }))
        using (var main = new AgendaSharp.FormMain())
        {
            main.Show();
            // altroThread stays null until the offer appears, so this wait also covers the start's
            // version check.
            Assert.True(Attendi(() => { Application.DoEvents(); return altroThread != null; }));
        }
        // False means the offer was created on the thread that owns the main window.
        Assert.False(altroThread);
    }

    [Fact]
    public void RevokedListMarksTheLicenceOnlyWhenItHoldsTheSerial()
    {
        VariabiliGlobali.RegistrazioneInvalidata = false;
        VariabiliGlobali.StatoLicenza = VariabiliGlobali.StatoRegistrazione.Registrata;
        // elencata tells whether a serial is stored in the LicenzeINVALIDATE table of the agenda
        // database.
        Func<string, bool> elencata = seriale =>
            DbUtils.RiempiDataTable(VariabiliGlobali.strPathDatabaseAgenda, "SELECT ID FROM LicenzeINVALIDATE WHERE Seriale = '" + seriale + "'").Rows.Count > 0;

        // The first list names only another serial. Once that serial is stored, the check must
        // leave this licence valid.
        Scrivi("Agenda/LicenzeInvalidate.txt", "<!-- LICENZE -->\nZZZZZ-ZZZZZ-ZZZZZ-ZZZ\n");
        Licenza.AggiornaLicenzeInvalidate(VariabiliGlobali.strPathDatabaseAgenda);
        Assert.True(Attendi(() => elencata("ZZZZZ-ZZZZZ-ZZZZZ-ZZZ")));
        Licenza.ControllaLicenzeInvalidate(VariabiliGlobali.strPathDatabaseAgenda);
        Assert.False(VariabiliGlobali.RegistrazioneInvalidata);

        // Adding this installation's serial must make the update invalidate the registration and
        // set its state to RegistrazioneScaduta.
        Scrivi("Agenda/LicenzeInvalidate.txt", "<!-- LICENZE -->\nZZZZZ-ZZZZZ-ZZZZZ-ZZZ\n" + VariabiliGlobali.SerialeLicenza + "\n");
        Licenza.AggiornaLicenzeInvalidate(VariabiliGlobali.strPathDatabaseAgenda);
        Assert.True(Attendi(() => VariabiliGlobali.RegistrazioneInvalidata));
        Assert.Equal(VariabiliGlobali.StatoRegistrazione.RegistrazioneScaduta, VariabiliGlobali.StatoLicenza);
    }

    [Fact]
    public void StatisticsAreRefusedAndStayPending()
    {
        // Because the server refuses the upload, the saved row stays marked DaInviare with no
        // DataInvio.
        Statistica.SalvaStatistiche();
        DataTable righe = DbUtils.RiempiDataTable(VariabiliGlobali.strPathDatabaseUserData, "SELECT DaInviare, DataInvio FROM Statistiche");
        Assert.Single(righe.Rows);
        Assert.True(Convert.ToBoolean(righe.Rows[0]["DaInviare"]));
        Assert.Equal(DBNull.Value, righe.Rows[0]["DataInvio"]);
    }

    [Fact]
    public void NoticesOfTheServedFilesAreStoredAndListed()
    {
        // RM gets two notices, the second with no end time, and NA gets one. Dates are written
        // day/month/year.
        Scrivi("Segnalazioni/RM.xml", "<Fermi><Fermo sistema=\"SICID\" dataora_dal=\"14/12/2026 08:00:00\" dataora_al=\"14/12/2026 18:00:00\" note=\"Manutenzione\" />" +
            "<Fermo sistema=\"SIECIC\" dataora_dal=\"20/12/2026 09:00:00\" note=\"Aggiornamento\" /></Fermi>");
        Scrivi("Segnalazioni/NA.xml", "<Fermi><Fermo sistema=\"PCT\" dataora_dal=\"01/12/2026 10:00:00\" dataora_al=\"01/12/2026 12:00:00\" note=\"Guasto\" /></Fermi>");
        // The check runs in the background, and a last-check date that is no longer null marks it
        // finished.
        SegnalazioneInterruzioni.InizializzaControlloSegnalazioniInterruzioni();
        Assert.True(Attendi(() => SegnalazioneInterruzioni.GetDataUltimoControlloEffettuato() != null));

        var distretti = SegnalazioneInterruzioni.GetDisserviziArchiviati();
        // Districts come back as NA then RM, so RM sits at index 1.
        Assert.Equal(new[] { "NA", "RM" }, distretti.Select(d => d.SiglaDistretto));
        var rm = distretti[1].Avvisi.OrderBy(a => a.DataInizio).ToList();
        Assert.Equal(new[] { "SICID", "SIECIC" }, rm.Select(a => a.Sistema));
        // Sorting RM's notices by start puts SICID (14 December) first. Its end, 18:00 that day,
        // is read from dataora_al.
        Assert.Equal(new DateTime(2026, 12, 14, 18, 0, 0), rm[0].DataFineDisservizio);
    }
}
