using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Xml;
using Xunit;

// The registry stand-in (stubs/RegistryServer) on tests/data/registry/registro.xml, asked as the program asks:
// envelopes as WebServicesRequest/SicidWebRequest and FormGiustiziaSoap write them, replies read as
// ResponseParser and formMain read them.
public class RegistryTests : IDisposable
{
    private static readonly string Dati = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../data/registry/registro.xml");
    private readonly RegistryServer.Server _server = new RegistryServer.Server(Dati, 0);

    public RegistryTests() { _server.Start(); }
    public void Dispose() { _server.Stop(); }

    private string Invia(string percorso, string soap)
    {
        var rqst = (HttpWebRequest)WebRequest.Create("http://127.0.0.1:" + _server.Porta + percorso);
        rqst.Method = "POST";
        rqst.ProtocolVersion = HttpVersion.Version10;
        rqst.ContentType = "text/xml";
        rqst.Host = "ext.processotelematico.giustizia.it";
        rqst.Headers["X-Wasp-User"] = "RSSMRA70A01H501X";
        byte[] bytes = Encoding.UTF8.GetBytes(soap);
        using (Stream s = rqst.GetRequestStream()) s.Write(bytes, 0, bytes.Length);
        using (var r = new StreamReader(rqst.GetResponse().GetResponseStream())) return r.ReadToEnd();
    }

    private static string Execute(string gruppo, string nome, string valori)
    {
        return "<env:Envelope xmlns:env=\"http://schemas.xmlsoap.org/soap/envelope/\">\n<env:Header>\n<ws:InvocationDomain xmlns:ws=\"http://www.netserv.it/anag/security\" group=\"" + gruppo +
            "\" name=\"JPW\" role=\"AVV\" env:mustUnderstand=\"true\">\n</ws:InvocationDomain>\n</env:Header>\n<env:Body>\n<sicc:execute xmlns:sicc=\"urn:sicid-consultazioni\">\n<sicc:name>" + nome +
            "</sicc:name>\n<sicc:valueSet>\n<sicc:value name=\"idRuoloJPW\" type=\"string\">AVV</sicc:value>\n" + valori +
            "</sicc:valueSet>\n<sicc:orderBy>\n<sicc:entry mode=\"asc\" property=\"annoruolo, numeroruolo\" />\n</sicc:orderBy>\n</sicc:execute>\n</env:Body>\n</env:Envelope>";
    }

    /// <summary>The rows as ResponseParser reads them: `available` rows of the sector's namespace, the wanted property of each.</summary>
    private static string[] Righe(string risposta, string proprieta)
    {
        var xml = new XmlTextReader(new StringReader(risposta));
        xml.ReadToFollowing("return");
        xml.MoveToAttribute("available");
        int n = Convert.ToInt32(xml.Value);
        var valori = new string[n];
        for (int i = 0; i < n; i++)
        {
            xml.ReadToFollowing("row", "urn:qbuilder-types");
            var riga = XmlReader.Create(new StringReader(xml.ReadOuterXml()));
            while (riga.ReadToFollowing("property", "urn:qbuilder-types"))
                if (riga.GetAttribute("name") == proprieta) valori[i] = riga.ReadString();
        }
        return valori;
    }

    /// <summary>The profile query's year and number pick the case; its parties come as sub-rows.</summary>
    [Fact]
    public void ProfileQueryGivesTheCaseWithItsParties()
    {
        string risposta = Invia("/pda/pycons/RM/JPW_SICID", Execute("0580910098", "ProfiloFascicolo",
            "<sicc:value name=\"anno\" type=\"string\">2025</sicc:value>\n<sicc:value name=\"numero\" type=\"integer\">77</sicc:value>\n"));
        Assert.Equal(new[] { "BRUNI CARLO" }, Righe(risposta, "giudice"));
        Assert.Contains("<qb:subRows>", risposta);
        Assert.Contains(">ALFA SRL<", risposta);
    }

    [Fact]
    public void DocumentDownload()
    {
        string risposta = Invia("/pda/pycons/RM/JPW_SICID", "<env:Envelope xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:env=\"http://schemas.xmlsoap.org/soap/envelope/\" xmlns:urn=\"urn:BEAFascicoloInformatico-distr\">\n" +
            "<env:Body>\n<urn:downloadDocumento env:encodingStyle=\"http://schemas.xmlsoap.org/soap/encoding/\">\n<idUtenteCorrente xsi:type=\"xsd:string\">RSSMRA70A01H501X</idUtenteCorrente>\n" +
            "<idCat xsi:type=\"xsd:string\">D1</idCat>\n<original xsi:type=\"xsd:boolean\">True</original>\n</urn:downloadDocumento>\n</env:Body>\n</env:Envelope>");
        // As PreparaFilePerConversione: only the base64 lines.
        string base64 = string.Concat(risposta.Split('\n').Where(l => l != "" && !l.Contains("<")));
        Assert.Equal(File.ReadAllBytes(Path.Combine(Path.GetDirectoryName(Dati), "citazione.pdf")), Convert.FromBase64String(base64));
    }

    /// <summary>
    /// The case-law search of 006 (FormGiustiziaSoap with the lawyer's certificate from the store, the archive at the
    /// giurisprudenzaurl setting): the matching judgment lands in the search results, and its download is the file.
    /// </summary>
    [Fact]
    public void CaseLawSearchThroughTheProgram()
    {
        string cartella = Path.Combine(Path.GetTempPath(), "registro" + Guid.NewGuid().ToString("N"));
        string config = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Agenda.exe.config");
        string configOriginale = File.ReadAllText(config);
        var store = new X509Store(StoreName.My, StoreLocation.CurrentUser);
        var cert = new X509Certificate2(Path.Combine(Path.GetDirectoryName(Dati), "avvocato.cer"));
        try
        {
            System.Data.OleDb.JetDatabase.CreaDatabaseMancanti(Path.Combine(Path.GetDirectoryName(typeof(Giurisprudenza.formMain).Assembly.Location), "_Database"), cartella);
            Utilities.VariabiliGlobali.strPathDatabaseAgenda = Path.Combine(cartella, "Agenda.mdb");
            Utilities.VariabiliGlobali.strPathDatabaseTribunali = Path.Combine(cartella, "Tribunali.mdb");
            var db = new AgendaDatabase.Database();
            db.Open(Utilities.VariabiliGlobali.strPathDatabaseAgenda);
            var cmd = db.Connection.CreateCommand();
            cmd.CommandText = "INSERT INTO AnagraficaUtente (Cognome, Nome, CodiceFiscale) VALUES ('ROSSI', 'MARIO', 'RSSMRA70A01H501X')";
            cmd.ExecuteNonQuery();
            cmd.CommandText = "INSERT INTO DatiConfigPolisweb (CodUtente, NomeParametro, Valore) VALUES (1, 'CertificateSerial', @s)";
            cmd.Parameters.AddWithValue("s", cert.SerialNumber);
            cmd.ExecuteNonQuery();
            db.Close();
            // The lawyer's test certificate stays in Mono's store: test runs on this machine share it.
            store.Open(OpenFlags.ReadWrite);
            store.Add(cert);
            // Mono's X509Store reads its certificates once: the program's shared personal store, if an earlier test opened it, is opened anew to see this one.
            if (Utilities.VariabiliGlobali.CertificateStore?.Name == "My") Utilities.VariabiliGlobali.CertificateStore = null;
            File.WriteAllText(config, configOriginale.Replace("https://ext.processotelematico.giustizia.it/AGN/ricerche", "http://127.0.0.1:" + _server.Porta + "/AGN/ricerche"));

            var soap = new Giurisprudenza.FormGiustiziaSoap { CodiceUtente = 1, CodiceDistretto = "RM", SecurityGroup = "0580910098", SecurityName = "JPW", SecurityRole = "AVV" };
            soap.NomeFile = Path.Combine(cartella, "GiurisprudenzaLista.xml");
            soap.AgnRicerca("0580910098", "", "", "", "", "", "", "", "", "", "", "", "", "", "locazione", "", "", "", "", "", "", "", "", "", "", "", "", "", "");
            Assert.Equal(Giurisprudenza.FormGiustiziaSoap.StatoGiustiziaSoapEnum.Completato, soap.StatoGiustiziaSoap);
            Utilities.VariabiliGlobali.strPathDocuments = cartella + "/";
            using (var main = new Giurisprudenza.formMain(1))
            {
                typeof(Giurisprudenza.formMain).GetMethod("InserisciXmlInTabellaRisultati", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(main, new object[] { soap.NomeFile });
                DataTable righe = Utilities.DbUtils.RiempiDataTable(Utilities.VariabiliGlobali.strPathDatabaseAgenda, "SELECT Riga, IdAtto, DescrizioneUfficio FROM GiuriRisultatiRicerca", null, true);
                Assert.Equal("A45", righe.Rows.Cast<DataRow>().Single()["IdAtto"]);
                Assert.Equal("Tribunale Ordinario di Roma", righe.Rows[0]["DescrizioneUfficio"]);

                // Saved into the archive (FormSalvaInArchivio, as SalvaRicerca opens it), then downloaded to its archived file.
                using (var salva = new Giurisprudenza.FormSalvaInArchivio { Azione = Giurisprudenza.FormSalvaInArchivio.AzioneEnum.Nuovo, CodiceUtente = 1, TestoTag = "locazione", Selezione = righe.Rows[0]["Riga"].ToString() })
                    typeof(Giurisprudenza.FormSalvaInArchivio).GetMethod("SalvaNuovo", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(salva, null);
                DataTable archivio = Utilities.DbUtils.RiempiDataTable(Utilities.VariabiliGlobali.strPathDatabaseAgenda, "SELECT IdAtto, Tag FROM GiuriArchivio", null, true);
                Assert.Equal("A45", archivio.Rows.Cast<DataRow>().Single()["IdAtto"]);
                Assert.Equal("locazione", archivio.Rows[0]["Tag"]);
                soap.NomeFile = (string)typeof(Giurisprudenza.formMain).GetMethod("GetNomeFilePDFArchiviato", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(main, new object[] { "A45" });
            }
            soap.ArchivioGiurisprudenzialeDistrettuale_Download("A45");
            Assert.Equal(File.ReadAllBytes(Path.Combine(Path.GetDirectoryName(Dati), "sentenza45.txt")), File.ReadAllBytes(soap.NomeFile));
        }
        finally
        {
            File.WriteAllText(config, configOriginale);
            store.Close();
            Directory.Delete(cartella, true);
        }
    }

    /// <summary>The texts of the message boxes FormPolisWebSulRegistro closed, in order.</summary>
    private static readonly List<string> Messaggi = new List<string>();

    /// <summary>
    /// formPolisWeb of a lawyer (ROSSI MARIO, test certificate in Mono's store, polisweburl at the stand-in on `porta`)
    /// with a saved SICID query of each office and a Cassazione query of each register given; message boxes are closed as
    /// they come (their count is returned, their texts kept in Messaggi).
    /// </summary>
    private static int FormPolisWebSulRegistro(int porta, string[] uffici, Action<PolisWeb.formPolisWeb> prova, params string[] registriCassazione)
    {
        System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Agenda.Tests.PolisWebTests).TypeHandle);
        string cartella = Path.Combine(Path.GetTempPath(), "registro" + Guid.NewGuid().ToString("N"));
        string config = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Agenda.exe.config");
        string configOriginale = File.ReadAllText(config);
        var store = new X509Store(StoreName.My, StoreLocation.CurrentUser);
        var cert = new X509Certificate2(Path.Combine(Path.GetDirectoryName(Dati), "avvocato.cer"));
        var chiudiMessaggi = new System.Windows.Forms.Timer { Interval = 300 };
        int messaggi = 0;
        Messaggi.Clear();
        chiudiMessaggi.Tick += (s, e) =>
        {
            foreach (var f in System.Windows.Forms.Application.OpenForms.Cast<System.Windows.Forms.Form>().Where(f => f.GetType().Name.Contains("MessageBox")).ToList())
            {
                messaggi++;
                Messaggi.Add((string)f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f));
                f.Close();
            }
        };
        store.Open(OpenFlags.ReadWrite);
        try
        {
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("it-IT");
            System.Data.OleDb.JetDatabase.CreaDatabaseMancanti(Path.Combine(Path.GetDirectoryName(typeof(PolisWeb.formPolisWeb).Assembly.Location), "_Database"), cartella + "/_Database");
            Utilities.VariabiliGlobali.strPathDatabaseAgenda = cartella + "/_Database/Agenda.mdb";
            Utilities.VariabiliGlobali.strPathDatabaseTribunali = cartella + "/_Database/Tribunali.mdb";
            Utilities.VariabiliGlobali.strPathDocuments = cartella + "/Documenti";
            PolisWeb.VarPolisWeb.PathDatabaseServer = cartella + "/_Database";
            Utilities.SettorePolisweb.InizializzaListaSettoriPolisweb();
            Utilities.RegistroPolisweb.InizializzaListaRegistriPolisweb();
            Utilities.TipoScadenza.InizializzaListaTipoScadenza();
            Utilities.StatoPratica.InizializzaListaStatiPratica();
            Utilities.TipoUtente.InizializzaListaTipologieUtente();
            Utilities.PosizioneProcessuale.InizializzaListaPosizioniProcessuali();
            Utilities.Codifica.UfficioGiudiziario.CaricaUffici();
            long avvocato = Utilities.DbUtils.EseguiQueryReturnId(Utilities.VariabiliGlobali.strPathDatabaseAgenda,
                "INSERT INTO AnagraficaUtente (Cognome, Nome, CodTipoUtente, CodiceFiscale) VALUES ('ROSSI', 'MARIO', 3, 'RSSMRA70A01H501X')", null, true);
            Utilities.VariabiliGlobali.CodUtenteLoggato = (int)avvocato;
            PolisWeb.WebServicesUtils.salvaConfig((int)avvocato, "UtenteImpersonato", avvocato.ToString(), "");
            PolisWeb.WebServicesUtils.salvaConfig((int)avvocato, "CertificateSerial", cert.SerialNumber, "");
            foreach (string ufficio in uffici)
                new PolisWeb.Interrogazioni.Polisquery((int)avvocato, Utilities.SettorePolisweb.GetFromJpwUrn(Utilities.SettorePolisweb.JpwSICID),
                    Utilities.RegistroPolisweb.GetFromCodiceImport("CC"), Utilities.Codifica.UfficioGiudiziario.getFromCertificato(ufficio), "AVV").Salva();
            foreach (string registro in registriCassazione)
                new PolisWeb.Interrogazioni.Polisquery((int)avvocato, Utilities.SettorePolisweb.GetFromJpwUrn(Utilities.SettorePolisweb.JpwCASS),
                    Utilities.RegistroPolisweb.GetFromCodiceImport(registro), Utilities.Codifica.UfficioGiudiziario.getFromCertificato("99999CSCMO"), "AVV").Salva();
            store.Add(cert);
            // Mono's X509Store reads its certificates once: the program's shared personal store, if an earlier test opened it, is opened anew to see this one.
            if (Utilities.VariabiliGlobali.CertificateStore?.Name == "My") Utilities.VariabiliGlobali.CertificateStore = null;
            File.WriteAllText(config, configOriginale.Replace("https://ext.processotelematico.giustizia.it/pda/pycons/", "http://127.0.0.1:" + porta + "/pda/pycons/"));
            chiudiMessaggi.Start();

            using (var form = new PolisWeb.formPolisWeb((int)avvocato, cartella, cod => true, Agenda.AumentiRiduzioni.GetQueryInsert))
            {
                form.Show();
                prova(form);
            }
            return messaggi;
        }
        finally
        {
            chiudiMessaggi.Dispose();
            File.WriteAllText(config, configOriginale);
            store.Close();
            PolisWeb.formPolisWeb.DBManager.DisconnectFromDatabase();
            Directory.Delete(cartella, true);
        }
    }

    /// <summary>
    /// formPolisWeb with a saved agenda query of the Rome office: the agenda lists that office's hearings; a query of an
    /// office the registry lacks takes the code's error path (the server's fault shown, SendRequestError set).
    /// </summary>
    [Fact]
    public void AgendaOfASavedQueryThroughFormPolisWeb()
    {
        int messaggi = FormPolisWebSulRegistro(_server.Porta, new[] { "0580910098", "0630490094" }, form => // Rome, Naples (not in the registry)
        {
            var elenco = (BrightIdeasSoftware.ObjectListView)form.Controls.Find("olvInterrogazioni", true)[0];
            elenco.CheckedObject = elenco.Objects.Cast<PolisWeb.Interrogazioni.Polisquery>().First(q => q.ufficio.Certificato == "0580910098");
            form.AggiornaQueryCorrente();
            form.RicercaAgenda(new DateTime(2026, 11, 1), new DateTime(2026, 11, 30));
            var agenda = (System.Windows.Forms.DataGridView)form.Controls.Find("dgvAgenda", true)[0];
            Assert.Equal(new[] { "Precisazione conclusioni", "Prima comparizione" },
                agenda.Rows.Cast<System.Windows.Forms.DataGridViewRow>().Select(r => r.Cells["desc"].Value.ToString()).OrderBy(d => d));
            Assert.False(PolisWeb.formPolisWeb.SendRequestError.errorePresente);

            elenco.CheckedObject = elenco.Objects.Cast<PolisWeb.Interrogazioni.Polisquery>().First(q => q.ufficio.Certificato == "0630490094");
            form.AggiornaQueryCorrente();
            form.RicercaAgenda(new DateTime(2026, 11, 1), new DateTime(2026, 11, 30));
            Assert.True(PolisWeb.formPolisWeb.SendRequestError.errorePresente);
            Assert.Equal(0, agenda.Rows.Count);
        });
        Assert.True(messaggi > 0);
    }

    /// <summary>
    /// "Aggiorna tutto" (FormSincronizzaPratiche) on both offices' queries, new cases imported: the three cases come into
    /// the diary with their parties (the client of the office's lawyer among them), hearings and deadlines; a second run
    /// changes nothing; a case changed in the registry is updated, and the change shows in the history (FormRiepilogoPW), which
    /// opens on that run even when it started within the same second as the one before.
    /// </summary>
    [Fact]
    public void AggiornaTuttoImportsTheCasesOnceAndRecordsAChange()
    {
        string copia;
        string dati = DatiConScadenzeDaOggi(out copia);
        var server = new RegistryServer.Server(dati, 0);
        server.Start();
        string agenda = null;
        Func<string> Righe = () => string.Join(";", new[] { "Pratica", "ForoPratica", "AnagraficaUtente", "LinkParti", "Scadenza", "Udienza" }
            .Select(t => t + "=" + Utilities.DbUtils.RiempiDataTable(agenda, "SELECT * FROM " + t, null, true).Rows.Count));
        try
        {
            FormPolisWebSulRegistro(server.Porta, new[] { "0580910098", "0151460098" }, form =>
            {
                agenda = Utilities.VariabiliGlobali.strPathDatabaseAgenda;
                Func<string> AggiornaTutto = () => AggiornaTuttoSu(form, q => true, true, true);

                Assert.Equal("Sincronizzazione completata.", AggiornaTutto());
                string primaImport = Righe();
                Assert.Equal("Pratica=3;ForoPratica=3;AnagraficaUtente=9;LinkParti=11;Scadenza=5;Udienza=4", primaImport);
                DataTable clienti = Utilities.DbUtils.RiempiDataTable(agenda, "SELECT DISTINCT Cognome FROM AnagraficaUtente INNER JOIN LinkParti ON AnagraficaUtente.CodUtente = LinkParti.CodUtente WHERE LinkParti.CodTipoUtente = 1", null, true);
                Assert.Equal(new[] { "ESPOSITO", "LUNA SRL" }, clienti.Rows.Cast<DataRow>().Select(r => r[0].ToString().ToUpper()).OrderBy(c => c));

                Assert.Equal("Sincronizzazione completata.", AggiornaTutto());
                Assert.Equal(primaImport, Righe());

                DateTime rinvio = Spostata("2027-01-18").AddDays(7);
                File.WriteAllText(dati, System.Text.RegularExpressions.Regex.Replace(File.ReadAllText(dati).Replace("descOggetto=\"Locazione\"", "descOggetto=\"Locazione commerciale\""),
                    "(Precisazione conclusioni\" dataScadenza=\")[0-9-]{10}", m => m.Groups[1].Value + rinvio.ToString("yyyy-MM-dd")));
                Assert.Equal("Sincronizzazione completata.", AggiornaTutto());
                Assert.Equal("Locazione commerciale", Utilities.DbUtils.RiempiDataTable(agenda, "SELECT Oggetto FROM Pratica WHERE RifInterno = 'P_2024\\00001234\\CC'", null, true).Rows[0][0]);
                // The third run started within the second run's second, as on a fast machine (start times are kept to the second).
                Utilities.DbUtils.EseguiQuery(agenda, "UPDATE StoricoPwInterrogazioni SET DataInizio = (SELECT MIN(DataInizio) FROM StoricoPwInterrogazioni WHERE IdSincronizzazione = 2) WHERE IdSincronizzazione = 3");
                using (var storico = new Utilities.FormRiepilogoPW())
                {
                    var testi = new List<string>();
                    Action<DevComponents.AdvTree.NodeCollection> Leggi = null;
                    Leggi = nodi => { foreach (DevComponents.AdvTree.Node n in nodi) { testi.Add(n.Text); Leggi(n.Nodes); } };
                    foreach (string albero in new[] { "AlberoSx", "AlberoDx" })
                        Leggi(((DevComponents.AdvTree.AdvTree)typeof(Utilities.FormRiepilogoPW).GetField(albero, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(storico)).Nodes);
                    Assert.Contains(testi, t => t.Contains("00001234/2024") && t.Contains("[Aggiornata]"));
                    Assert.Contains("<b>Oggetto cambiato: </b>Locazione<b>  =>  </b>Locazione commerciale", testi);
                    Assert.Contains("<b>Data: </b>" + rinvio.ToString("dd/MM/yyyy") + "   <b>Descrizione: </b>Precisazione conclusioni", testi);
                    Assert.Equal(1, testi.Count(t => t.Contains("[Aggiornata]")));
                }
            });
        }
        finally
        {
            server.Stop();
            Directory.Delete(copia, true);
        }
    }

    /// <summary>
    /// A saved SIECIC query (the Rome office's real-estate enforcements): Storico lists the enforcement case's events, and
    /// "Scarica pratica" imports the case (FormElencoPratiche, its creditor a new contact) with its events and the SIECIC
    /// extras that follow the history: its real estate and, with their download on, its costs, both dated today. Another
    /// number on the same query is searched again, and imported with its own idDfa or reported not found. A civil
    /// case imported next in the same window takes no idDfa; "Aggiorna tutto" in a new window writes the extras again dated today.
    /// </summary>
    [Fact]
    public void SiecicHistoryShownAndImportedWithItsExtras()
    {
        FormPolisWebSulRegistro(_server.Porta, new string[0], form =>
        {
            new PolisWeb.Interrogazioni.Polisquery(Utilities.VariabiliGlobali.CodUtenteLoggato, Utilities.SettorePolisweb.GetFromJpwUrn(Utilities.SettorePolisweb.JpwSIECIC),
                Utilities.RegistroPolisweb.GetFromCodiceImport("EI"), Utilities.Codifica.UfficioGiudiziario.getFromCertificato("0580910098"), "AVV").Salva();
            form.AggiornaOlvInterrogazioni();
            form.AggiornaQueryCorrente();
            PolisWeb.formPolisWeb.SettingsUtente.ScaricaSpese = true;
            Campo<System.Windows.Forms.TabControl>(form, "tabServices").SelectedTab = Campo<System.Windows.Forms.TabPage>(form, "tabFascicolo");
            form.SetAnnoRuoloControls("2025");
            form.SetNumeroRuoloControls("321");
            Campo<System.Windows.Forms.Button>(form, "BtnScaricaStorico").PerformClick();
            Assert.Equal(new object[] { "Deposito istanza di vendita", "Iscrizione a ruolo" },
                Campo<System.Windows.Forms.DataGridView>(form, "dgvStoricoFascicolo").Rows.Cast<System.Windows.Forms.DataGridViewRow>().Select(r => r.Cells["DESC"].Value));

            var cliccati = new HashSet<string>();
            using (new Agenda.Tests.Utente(f =>
            {
                var elenco = f as PolisWeb.FormElencoPratiche;
                if (elenco != null && elenco.praticaSalvata)
                    elenco.BeginInvoke((Action)elenco.Close);
                else if (elenco != null)
                {
                    string pulsante = Agenda.Tests.Utente.Controllo(f, "pnlNuovaPratica").Visible ? "btnConfermaNuovaPratica" : "btnCreaNuovaPratica";
                    if (cliccati.Add(pulsante))
                        Agenda.Tests.Utente.Clicca(f, pulsante);
                    return false;
                }
                else if (f is PolisWeb.FormCompletaDatiParte)
                    Agenda.Tests.Utente.Clicca(f, "btnNuovo");
                return true;
            }))
                Campo<System.Windows.Forms.Button>(form, "BtnScaricaPratica").PerformClick();
            Func<string, string> Valori = sql => string.Join(";", Utilities.DbUtils.RiempiDataTable(Utilities.VariabiliGlobali.strPathDatabaseAgenda, sql, null, true).Rows.Cast<DataRow>().Select(r => string.Join("|", r.ItemArray)));
            Assert.Equal(@"P_2025\00000321\EI|DFA321", Valori("SELECT RifInterno, idDfaImportPW FROM Pratica"));
            Assert.Equal("Iscrizione a ruolo;Deposito istanza di vendita", Valori("SELECT Descrizione FROM Eventi ORDER BY IDEvento"));
            Assert.Equal("ROMA, VIA APPIA NUOVA 100|185000|" + DateTime.Today, Valori("SELECT Ubicazione, Stima, DataImportPW FROM BeniPratica"));
            Assert.Equal("BANCA ROMANA SPA|MARRONI ELSA|1200|" + DateTime.Today, Valori("SELECT Parte, Beneficiario, TotaleMovimento, DataImportPW FROM SpesePratica"));

            // Another number on the same query is searched again: 555 comes with its own idDfa, 999 is not found.
            form.SetNumeroRuoloControls("555");
            using (CreaNuovaPraticaNeiDialoghi())
                Campo<System.Windows.Forms.Button>(form, "BtnScaricaPratica").PerformClick();
            Assert.Equal(@"P_2025\00000321\EI|DFA321;P_2025\00000555\EI|DFA555", Valori("SELECT RifInterno, idDfaImportPW FROM Pratica ORDER BY CodPratica"));
            form.SetNumeroRuoloControls("999");
            Campo<System.Windows.Forms.Button>(form, "BtnScaricaPratica").PerformClick();
            Assert.Contains(Messaggi, m => m.StartsWith("Non è stato individuato alcun fascicolo"));

            // Then the civil query ticked: the civil case imported in the same window takes no idDfa.
            new PolisWeb.Interrogazioni.Polisquery(Utilities.VariabiliGlobali.CodUtenteLoggato, Utilities.SettorePolisweb.GetFromJpwUrn(Utilities.SettorePolisweb.JpwSICID),
                Utilities.RegistroPolisweb.GetFromCodiceImport("CC"), Utilities.Codifica.UfficioGiudiziario.getFromCertificato("0580910098"), "AVV").Salva();
            form.AggiornaOlvInterrogazioni();
            var elenco = Campo<BrightIdeasSoftware.ObjectListView>(form, "olvInterrogazioni");
            elenco.ModelToItem(elenco.Objects.Cast<PolisWeb.Interrogazioni.Polisquery>().Single(q => q.registro.CodiceImport == "CC")).Checked = true;
            form.SetAnnoRuoloControls("2024");
            form.SetNumeroRuoloControls("1234");
            using (CreaNuovaPraticaNeiDialoghi())
                Campo<System.Windows.Forms.Button>(form, "BtnScaricaPratica").PerformClick();
            Assert.Equal(@"P_2025\00000321\EI|DFA321;P_2025\00000555\EI|DFA555;P_2024\00001234\CC|", Valori("SELECT RifInterno, idDfaImportPW FROM Pratica ORDER BY CodPratica"));

            // "Aggiorna tutto" in a new window on the SIECIC query alone writes the imported case's extras with today's date.
            Utilities.DbUtils.EseguiQuery(Utilities.VariabiliGlobali.strPathDatabaseAgenda, "DELETE FROM BeniPratica");
            Utilities.DbUtils.EseguiQuery(Utilities.VariabiliGlobali.strPathDatabaseAgenda, "DELETE FROM SpesePratica");
            using (var nuova = new PolisWeb.formPolisWeb(Utilities.VariabiliGlobali.CodUtenteLoggato, PolisWeb.VarPolisWeb.BasePathServer, cod => true, Agenda.AumentiRiduzioni.GetQueryInsert))
            {
                PolisWeb.formPolisWeb.SettingsUtente.ScaricaSpese = true;
                AggiornaTuttoSu(nuova, q => q.registro.CodiceImport == "EI", false, true);
            }
            Assert.Equal(DateTime.Today + "|" + DateTime.Today, Valori("SELECT DataImportPW FROM BeniPratica") + "|" + Valori("SELECT DataImportPW FROM SpesePratica"));
        });
    }

    /// <summary>
    /// "Aggiorna tutto" importing new cases: the deadlines of the cases it imports are not reported as skipped; with new
    /// cases not imported, a case new in the registry is left out and the notice counts its deadline alone.
    /// </summary>
    [Fact]
    public void AggiornaTuttoReportsOnlyTheDeadlinesOfCasesLeftOut()
    {
        string copia;
        string dati = DatiConScadenzeDaOggi(out copia);
        var server = new RegistryServer.Server(dati, 0);
        server.Start();
        try
        {
            FormPolisWebSulRegistro(server.Porta, new[] { "0580910098", "0151460098" }, form =>
            {
                Action<bool> AggiornaTutto = importaNuove => AggiornaTuttoSu(form, q => true, importaNuove, false);
                AggiornaTutto(true);
                Assert.Equal(3, Utilities.DbUtils.RiempiDataTable(Utilities.VariabiliGlobali.strPathDatabaseAgenda, "SELECT * FROM Pratica", null, true).Rows.Count);
                Assert.DoesNotContain(Messaggi, m => m.Contains("non sono state importate"));

                string testo = File.ReadAllText(dati);
                File.WriteAllText(dati, testo.Insert(testo.IndexOf("</ufficio>"), "<fascicolo settore=\"JPW_SICID\" idRuoloJPW=\"AVV\" registro=\"CC\" anno=\"2026\" numero=\"00000404\" subprocedimento=\"\" " +
                    "idFascicolo=\"F404\" giudice=\"VERDI ANNA\" descOggetto=\"Sfratto\" attorePrincipale=\"ESPOSITO GIOVANNI\" convenutoPrincipale=\"NERI SARA\">" +
                    "<scadenza tipoScadenza=\"UDIENZA\" descScadenza=\"Convalida di sfratto\" dataScadenza=\"" + DateTime.Today.AddDays(10).ToString("yyyy-MM-dd") + "T09:00:00\"/></fascicolo>"));
                Messaggi.Clear();
                AggiornaTutto(false);
                Assert.Single(Messaggi, m => m.StartsWith("Sul server erano presenti 1 scadenze che non sono state importate"));
            });
        }
        finally
        {
            server.Stop();
            Directory.Delete(copia, true);
        }
    }

    /// <summary>
    /// A copy of the registry data in a new folder (`copia`), whose deadlines come as many days after today as they are
    /// after 13/12/2026: the deadlines are searched from today on.
    /// </summary>
    private static string DatiConScadenzeDaOggi(out string copia)
    {
        copia = Path.Combine(Path.GetTempPath(), "registro" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(copia);
        foreach (string f in Directory.GetFiles(Path.GetDirectoryName(Dati)))
            File.Copy(f, Path.Combine(copia, Path.GetFileName(f)));
        string dati = Path.Combine(copia, "registro.xml");
        File.WriteAllText(dati, System.Text.RegularExpressions.Regex.Replace(File.ReadAllText(dati), "dataScadenza=\"([0-9-]{10})", m => "dataScadenza=\"" + Spostata(m.Groups[1].Value).ToString("yyyy-MM-dd")));
        return dati;
    }

    private static DateTime Spostata(string data) { return DateTime.Parse(data).AddDays((DateTime.Today - new DateTime(2026, 12, 13)).TotalDays); }

    /// <summary>
    /// "Aggiorna tutto" (FormSincronizzaPratiche) of form on the queries chosen, with deadlines, importing new cases or not,
    /// over August to November 2026 or the window's own period: the run's closing state.
    /// </summary>
    private static string AggiornaTuttoSu(PolisWeb.formPolisWeb form, Func<PolisWeb.Interrogazioni.Polisquery, bool> quali, bool importaNuove, bool agostoNovembre)
    {
        using (var sincronizza = new PolisWeb.FormSincronizzaPratiche(form))
        {
            sincronizza.Show();
            Campo<System.Windows.Forms.CheckBox>(sincronizza, "chkImportaPraticheNuove").Checked = importaNuove;
            Campo<System.Windows.Forms.CheckBox>(sincronizza, "chkAggiornaScadenze").Checked = true;
            if (agostoNovembre)
            {
                Campo<System.Windows.Forms.RadioButton>(sincronizza, "rbPeriodoCustomAgenda").Checked = true;
                Campo<System.Windows.Forms.DateTimePicker>(sincronizza, "datePickerDalAgenda").Value = new DateTime(2026, 8, 1);
                Campo<System.Windows.Forms.DateTimePicker>(sincronizza, "datePickerAlAgenda").Value = new DateTime(2026, 11, 30);
            }
            var elenco = Campo<BrightIdeasSoftware.ObjectListView>(sincronizza, "olvInterrogazioni");
            elenco.CheckedObjects = elenco.Objects.Cast<PolisWeb.Interrogazioni.Polisquery>().Where(quali).ToList();
            typeof(PolisWeb.FormSincronizzaPratiche).GetMethod("btnSincronizza_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(sincronizza, new object[] { null, EventArgs.Empty });
            return Campo<System.Windows.Forms.Label>(sincronizza, "lblStatoSincronizzazione").Text;
        }
    }

    private static T Campo<T>(object form, string nome) { return (T)form.GetType().GetField(nome, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form); }

    /// <summary>
    /// The registry settings (FormImpostazioni, as the Impostazioni button opens it) for a second lawyer of the office:
    /// the lawyer's certificate with its key is listed and passes the certificate test on the stand-in; lawyer,
    /// certificate, download and overwrite rules saved, then read back by a new formPolisWeb and shown by its settings.
    /// </summary>
    [Fact]
    public void RegistrySettingsSavedAndReadBackWithTheCertificateTest()
    {
        X509Store storeProgramma = Utilities.VariabiliGlobali.CertificateStore;
        var store = new X509Store("AgendaTestImpostazioni", StoreLocation.CurrentUser);
        store.Open(OpenFlags.ReadWrite);
        store.RemoveRange(new X509Certificate2Collection(store.Certificates));
        X509Certificate2 cert = Agenda.Tests.SigningTests.CertificatoDiProva("BNCNNA75C41H501K");
        store.Add(cert);
        Utilities.VariabiliGlobali.CertificateStore = store;
        Func<PolisWeb.formPolisWeb, System.Windows.Forms.Form> Impostazioni = f => (System.Windows.Forms.Form)Activator.CreateInstance(typeof(PolisWeb.FormImpostazioni), BindingFlags.NonPublic | BindingFlags.Instance, null, new object[] { f }, null);
        try
        {
            FormPolisWebSulRegistro(_server.Porta, new string[0], form =>
            {
                long bianchi = Utilities.DbUtils.EseguiQueryReturnId(Utilities.VariabiliGlobali.strPathDatabaseAgenda,
                    "INSERT INTO AnagraficaUtente (Cognome, Nome, CodTipoUtente, CodiceFiscale) VALUES ('BIANCHI', 'ANNA', 3, 'BNCNNA75C41H501K')", null, true);
                form.AggiornaElencoAvvocati();
                // Saved settings whose lawyer is no longer in the list: the window opens with no lawyer chosen.
                PolisWeb.formPolisWeb.SettingsUtente.CodUtenteImpersonato = (int)bianchi + 1;
                using (var imp = Impostazioni(form))
                    Assert.Null(Campo<System.Windows.Forms.ComboBox>(imp, "C_Avvocati").SelectedItem);
                using (var imp = Impostazioni(form))
                {
                    imp.Show();
                    var avvocati = Campo<System.Windows.Forms.ComboBox>(imp, "C_Avvocati");
                    avvocati.SelectedItem = avvocati.Items.Cast<Utilities.VarUtilities.UtenteAgenda>().Single(a => a.CodUtente == bianchi);
                    typeof(PolisWeb.FormImpostazioni).GetMethod("C_Avvocati_SelectionChangeCommitted", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(imp, new object[] { null, EventArgs.Empty });
                    var certificati = Campo<System.Windows.Forms.ListView>(imp, "LV_Cert");
                    certificati.Items[cert.SerialNumber].Selected = true;
                    Assert.Equal(PolisWeb.VarPolisWeb.RisultatoAutenticazione.Riuscita, PolisWeb.WebServicesUtils.TestAutenticazione(certificati.SelectedItems[0].Name, "BNCNNA75C41H501K"));
                    Campo<System.Windows.Forms.CheckBox>(imp, "CK_BeniMobili").Checked = false;
                    Campo<System.Windows.Forms.CheckBox>(imp, "CK_Spese").Checked = true;
                    Campo<System.Windows.Forms.CheckBox>(imp, "CK_PraticaTitolare").Checked = false;
                    Campo<System.Windows.Forms.NumericUpDown>(imp, "nudGiorniPreavviso").Value = 30;
                    Campo<System.Windows.Forms.RadioButton>(imp, "RbDecisioneAutomatica").Checked = true;
                    typeof(PolisWeb.FormImpostazioni).GetMethod("B_Salva_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(imp, new object[] { null, EventArgs.Empty });
                }
                using (var riaperta = new PolisWeb.formPolisWeb(Utilities.VariabiliGlobali.CodUtenteLoggato, PolisWeb.VarPolisWeb.BasePathServer, cod => true, Agenda.AumentiRiduzioni.GetQueryInsert))
                using (var imp = Impostazioni(riaperta))
                {
                    imp.Show();
                    Assert.Equal(bianchi, ((Utilities.VarUtilities.UtenteAgenda)Campo<System.Windows.Forms.ComboBox>(imp, "C_Avvocati").SelectedItem).CodUtente);
                    Assert.Equal(cert.SerialNumber, Campo<System.Windows.Forms.ListView>(imp, "LV_Cert").SelectedItems[0].Name);
                    Assert.Equal(new[] { false, true, false, true }, new[] { "CK_BeniMobili", "CK_Spese", "CK_PraticaTitolare", "CK_PraticaOggetto" }.Select(c => Campo<System.Windows.Forms.CheckBox>(imp, c).Checked));
                    Assert.Equal(30m, Campo<System.Windows.Forms.NumericUpDown>(imp, "nudGiorniPreavviso").Value);
                    Assert.True(Campo<System.Windows.Forms.RadioButton>(imp, "RbDecisioneAutomatica").Checked);
                }
            });
        }
        finally
        {
            Utilities.VariabiliGlobali.CertificateStore = storeProgramma;
            store.RemoveRange(new X509Certificate2Collection(store.Certificates));
            store.Close();
        }
    }

    /// <summary>
    /// Two saved queries (Rome, Milan): ticking the one that is not current makes it the current and only ticked query,
    /// the agenda is searched on it, and a new formPolisWeb opens with it current.
    /// </summary>
    [Fact]
    public void TickedSavedQueryBecomesCurrentAndStays()
    {
        FormPolisWebSulRegistro(_server.Porta, new[] { "0580910098", "0151460098" }, form =>
        {
            var elenco = Campo<BrightIdeasSoftware.ObjectListView>(form, "olvInterrogazioni");
            var milano = elenco.Objects.Cast<PolisWeb.Interrogazioni.Polisquery>().Single(q => q.ufficio.Certificato == "0151460098");
            Assert.NotEqual(milano.ID, form.queryCorrente.ID);
            elenco.ModelToItem(milano).Checked = true;
            Assert.Equal(new[] { milano }, elenco.CheckedObjects.Cast<PolisWeb.Interrogazioni.Polisquery>());
            form.RicercaAgenda(new DateTime(2026, 9, 1), new DateTime(2026, 11, 30));
            Assert.Equal(new[] { "Ammissione prove" }, Campo<System.Windows.Forms.DataGridView>(form, "dgvAgenda").Rows.Cast<System.Windows.Forms.DataGridViewRow>().Select(r => r.Cells["desc"].Value.ToString()));
            using (var riaperta = new PolisWeb.formPolisWeb(Utilities.VariabiliGlobali.CodUtenteLoggato, PolisWeb.VarPolisWeb.BasePathServer, cod => true, Agenda.AumentiRiduzioni.GetQueryInsert))
                Assert.Equal(milano.ID, riaperta.queryCorrente.ID);
        });
    }

    /// <summary>Clicks through the dialogs of an import as a new case (FormElencoPratiche, FormCompletaDatiParte, closed once saved) while it runs.</summary>
    private static System.Windows.Forms.Timer CreaNuovaPraticaNeiDialoghi()
    {
        var passi = new System.Windows.Forms.Timer { Interval = 200 };
        passi.Tick += (s, e) =>
        {
            passi.Stop();
            foreach (var f in System.Windows.Forms.Application.OpenForms.Cast<System.Windows.Forms.Form>().ToList())
            {
                string pulsante = f is PolisWeb.FormCompletaDatiParte ? "btnNuovo" : !(f is PolisWeb.FormElencoPratiche) ? null
                    : ((PolisWeb.FormElencoPratiche)f).praticaSalvata ? "btnChiudi"
                    : f.Controls.Find("pnlNuovaPratica", true)[0].Visible ? "btnConfermaNuovaPratica" : "btnCreaNuovaPratica";
                if (pulsante != null)
                    ((System.Windows.Forms.Button)f.Controls.Find(pulsante, true)[0]).PerformClick();
            }
            passi.Start();
        };
        passi.Start();
        return passi;
    }

    /// <summary>
    /// The Fascicolo tab with the case typed as 1234/2024 (the registry's 00001234): "Scarica pratica" imports it with the
    /// number the diary stores, and its document is then downloaded into that case. With no number it warns once and imports nothing.
    /// </summary>
    [Fact]
    public void CaseTypedWithoutLeadingZerosImportedAndItsDocumentDownloaded()
    {
        using (CreaNuovaPraticaNeiDialoghi())
            FormPolisWebSulRegistro(_server.Porta, new[] { "0580910098" }, form =>
            {
                Action<string, EventArgs> Clicca = (n, e) => typeof(PolisWeb.formPolisWeb).GetMethod(n, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { null, e });
                Campo<System.Windows.Forms.TabControl>(form, "tabServices").SelectedTab = Campo<System.Windows.Forms.TabPage>(form, "tabFascicolo");
                Campo<System.Windows.Forms.TextBox>(form, "TxtAnno").Text = "2024";
                Clicca("BtnScaricaPratica_Click", EventArgs.Empty);
                string agenda = Utilities.VariabiliGlobali.strPathDatabaseAgenda;
                Assert.Equal(new[] { "Inserire un numero ruolo valido" }, Messaggi);
                Assert.Equal(0, Utilities.DbUtils.RiempiDataTable(agenda, "SELECT CodPratica FROM Pratica", null, true).Rows.Count);
                Campo<System.Windows.Forms.TextBox>(form, "TxtNumero").Text = "1234";
                Clicca("BtnScaricaPratica_Click", EventArgs.Empty);
                Assert.Equal("1|00001234|2024", string.Join("|", Utilities.DbUtils.RiempiDataTable(agenda, "SELECT CodPratica, numeroRuoloImportPW, annoRuoloImportPW FROM Pratica", null, true).Rows.Cast<DataRow>().Single().ItemArray));

                Clicca("btnDocumentiFascicolo_Click", EventArgs.Empty);
                Clicca("dgvDocumentiFascicolo_CellClick", new System.Windows.Forms.DataGridViewCellEventArgs(0, 0));
                Assert.Equal("1", Campo<PolisWeb.VarPolisWeb.DatiDocumentoDb>(form, "_datiDocumentoSelezionato").CodicePratica); // else the download asks for a folder
                Clicca("btnScaricaDocumento_Click", EventArgs.Empty);
                Assert.Equal(new[] { "[Dupl Informatico]_D1_citazione.pdf", "_D1_citazione.pdf" }, Utilities.DbUtils.RiempiDataTable(agenda, "SELECT File FROM IndiceDocumenti WHERE CodPratica = 1 ORDER BY File", null, true).Rows.Cast<DataRow>().Select(r => r[0].ToString()));
                Assert.Equal(File.ReadAllBytes(Path.Combine(Path.GetDirectoryName(Dati), "citazione.pdf")), File.ReadAllBytes(Utilities.VariabiliGlobali.strPathDocuments + "/1/_D1_citazione.pdf"));
            });
    }

    /// <summary>
    /// The Cassazione tab on the Court's saved civil and criminal queries: each search lists its appeal (the criminal one
    /// by number and year), "Crea nuova pratica" makes the case through FormElencoPratiche and imports its court, hearing,
    /// events and parties, and the civil appeal's judgment is downloaded among the case's documents.
    /// </summary>
    [Fact]
    public void CassazioneAppealsImportedIntoTheDiary()
    {
        using (CreaNuovaPraticaNeiDialoghi())
        {
            FormPolisWebSulRegistro(_server.Porta, new string[0], form =>
            {
                Action<string> Clicca = n => typeof(PolisWeb.formPolisWeb).GetMethod(n, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { null, EventArgs.Empty });
                Campo<System.Windows.Forms.TabControl>(form, "tabServices").SelectedTab = Campo<System.Windows.Forms.TabPage>(form, "tabCassazione");
                var elenco = Campo<BrightIdeasSoftware.ObjectListView>(form, "olvInterrogazioni");
                var risultati = Campo<System.Windows.Forms.DataGridView>(form, "dgvCassazioneRisultati");
                foreach (string registro in new[] { "KC", "KP" })
                {
                    elenco.CheckedObject = elenco.Objects.Cast<PolisWeb.Interrogazioni.Polisquery>().Single(q => q.registro.CodiceImport == registro);
                    form.AggiornaQueryCorrente();
                    Campo<System.Windows.Forms.TextBox>(form, "txtCassazioneFiltroNumero").Text = registro == "KP" ? "9012" : "";
                    Campo<System.Windows.Forms.TextBox>(form, "txtCassazioneFiltroAnno").Text = registro == "KP" ? "2025" : "";
                    Clicca("btnCassazioneRicerca_Click");
                    Assert.Equal(1, risultati.Rows.Count);
                    risultati.Rows[0].Selected = true;
                    Clicca("tsbCassazioneCreaNuovaPratica_Click");
                }
                Assert.Equal("2", risultati.Rows[0].Cells["codpratica"].Value.ToString()); // the criminal appeal's row links its new case
                Func<string, string> Valori = sql => string.Join(";", Utilities.DbUtils.RiempiDataTable(Utilities.VariabiliGlobali.strPathDatabaseAgenda, sql, null, true).Rows.Cast<DataRow>().Select(r => string.Join("|", r.ItemArray)));
                Assert.Equal(@"P_2024\00005678\KC|00005678|2024|00005678/2024|Corte di Cassazione civile;P_2025\00009012\KP|00009012|2025|00009012/2025|Corte di Cassazione penale",
                    Valori("SELECT RifInterno, numeroRuoloImportPW, annoRuoloImportPW, NumeroRuolo, Descrizione FROM " +
                    "((Pratica INNER JOIN ForoPratica ON Pratica.CodPratica = ForoPratica.CodPratica) INNER JOIN PraticaDati ON Pratica.CodPratica = PraticaDati.CodPratica) " +
                    "INNER JOIN Autorita ON PraticaDati.CodAutorita = Autorita.CodAutorita ORDER BY Pratica.CodPratica"));
                Assert.Equal("DEPOSITO RICORSO;DECISO;ORDINANZA: 2026-321;DEPOSITO CONTRORICORSO: da GIALLI PIETRO per BIANCHI LUCA;NOTIFICA CONTRORICORSO: da GIALLI PIETRO per BIANCHI LUCA;" +
                    "Memoria del ricorrente;DEPOSITO RICORSO;FISSATO", Valori("SELECT Descrizione FROM Eventi ORDER BY IDEvento"));
                Assert.Equal("1|ADUNANZA CAMERALE|15/06/2026 09:00:00;2|UDIENZA PUBBLICA|14/04/2027 09:00:00", Valori("SELECT CodPratica, DescrizioneScadenza, OraScadenza FROM Scadenza ORDER BY CodPratica"));
                Assert.Equal("ESPOSITO;VERDI", Valori("SELECT Cognome FROM AnagraficaUtente INNER JOIN LinkParti ON AnagraficaUtente.CodUtente = LinkParti.CodUtente WHERE LinkParti.CodTipoUtente = 1 ORDER BY CodPratica"));
                Assert.Equal("1|1500/2023;2|800/2024", Valori("SELECT CodPratica, NumeroGiudice FROM FasePratica ORDER BY CodPratica"));
                Assert.Equal("1|2026-321.pdf|Documento", Valori("SELECT CodPratica, File, FlagPolisweb FROM IndiceDocumenti"));
                Assert.Equal(File.ReadAllBytes(Path.Combine(Path.GetDirectoryName(Dati), "sentenza45.txt")), File.ReadAllBytes(Utilities.VariabiliGlobali.strPathDocuments + "/1/2026-321.pdf"));

                // Searched again, the civil appeal is the diary's case; "Aggiorna pratica" adds nothing new, and gives the case back a data row it lost.
                Func<string> Conteggi = () => string.Join(",", new[] { "Pratica", "ForoPratica", "Eventi", "Scadenza", "Udienza", "LinkParti", "AnagraficaUtente", "IndiceDocumenti", "FasePratica" }
                    .Select(t => Valori("SELECT COUNT(*) FROM " + t)));
                string conteggi = Conteggi();
                Utilities.DbUtils.EseguiQuery(Utilities.VariabiliGlobali.strPathDatabaseAgenda, "DELETE FROM PraticaDati WHERE CodPratica = 1");
                elenco.CheckedObject = elenco.Objects.Cast<PolisWeb.Interrogazioni.Polisquery>().Single(q => q.registro.CodiceImport == "KC");
                form.AggiornaQueryCorrente();
                Clicca("btnCassazioneNuovaRicerca_Click");
                Clicca("btnCassazioneRicerca_Click");
                Assert.Equal("1", risultati.Rows[0].Cells["codpratica"].Value);
                risultati.Rows[0].Selected = true;
                Clicca("tsbCassazioneAggiornaPratica_Click");
                Assert.Equal(PolisWeb.Cassazione.StatoCassazione.Corretto, Campo<PolisWeb.Cassazione>(form, "_cassazione").Stato);
                Assert.Equal(conteggi, Conteggi());
                Assert.Equal("1|8;2|16", Valori("SELECT CodPratica, CodAutorita FROM PraticaDati ORDER BY CodPratica"));
            }, "KC", "KP");
        }
    }
}
