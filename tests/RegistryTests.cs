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
            File.WriteAllText(config, configOriginale.Replace("https://ext.processotelematico.giustizia.it/AGN/ricerche", "http://127.0.0.1:" + _server.Porta + "/AGN/ricerche"));

            var soap = new Giurisprudenza.FormGiustiziaSoap { CodiceUtente = 1, CodiceDistretto = "RM", SecurityGroup = "0580910098", SecurityName = "JPW", SecurityRole = "AVV" };
            soap.NomeFile = Path.Combine(cartella, "GiurisprudenzaLista.xml");
            soap.AgnRicerca("0580910098", "", "", "", "", "", "", "", "", "", "", "", "", "", "locazione", "", "", "", "", "", "", "", "", "", "", "", "", "", "");
            Assert.Equal(Giurisprudenza.FormGiustiziaSoap.StatoGiustiziaSoapEnum.Completato, soap.StatoGiustiziaSoap);
            using (var main = new Giurisprudenza.formMain(1))
                typeof(Giurisprudenza.formMain).GetMethod("InserisciXmlInTabellaRisultati", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(main, new object[] { soap.NomeFile });
            DataTable righe = Utilities.DbUtils.RiempiDataTable(Utilities.VariabiliGlobali.strPathDatabaseAgenda, "SELECT IdAtto, DescrizioneUfficio FROM GiuriRisultatiRicerca", null, true);
            Assert.Equal("A45", righe.Rows.Cast<DataRow>().Single()["IdAtto"]);
            Assert.Equal("Tribunale Ordinario di Roma", righe.Rows[0]["DescrizioneUfficio"]);

            soap.NomeFile = Path.Combine(cartella, "A45.pdf");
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

    /// <summary>
    /// formPolisWeb with a saved agenda query of the Rome office (test lawyer certificate in Mono's store, polisweburl at
    /// the stand-in): the agenda lists that office's hearings; a query of an office the registry lacks takes the code's
    /// error path (the server's fault shown, SendRequestError set).
    /// </summary>
    [Fact]
    public void AgendaOfASavedQueryThroughFormPolisWeb()
    {
        System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Agenda.Tests.PolisWebTests).TypeHandle);
        string cartella = Path.Combine(Path.GetTempPath(), "registro" + Guid.NewGuid().ToString("N"));
        string config = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Agenda.exe.config");
        string configOriginale = File.ReadAllText(config);
        var store = new X509Store(StoreName.My, StoreLocation.CurrentUser);
        var cert = new X509Certificate2(Path.Combine(Path.GetDirectoryName(Dati), "avvocato.cer"));
        var chiudiMessaggi = new System.Windows.Forms.Timer { Interval = 300 };
        int messaggi = 0;
        chiudiMessaggi.Tick += (s, e) =>
        {
            foreach (var f in System.Windows.Forms.Application.OpenForms.Cast<System.Windows.Forms.Form>().Where(f => f.GetType().Name.Contains("MessageBox")).ToList()) { messaggi++; f.Close(); }
        };
        store.Open(OpenFlags.ReadWrite);
        try
        {
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("it-IT");
            System.Data.OleDb.JetDatabase.CreaDatabaseMancanti(Path.Combine(Path.GetDirectoryName(typeof(PolisWeb.formPolisWeb).Assembly.Location), "_Database"), cartella + "/_Database");
            Utilities.VariabiliGlobali.strPathDatabaseAgenda = cartella + "/_Database/Agenda.mdb";
            Utilities.VariabiliGlobali.strPathDatabaseTribunali = cartella + "/_Database/Tribunali.mdb";
            PolisWeb.VarPolisWeb.PathDatabaseServer = cartella + "/_Database";
            Utilities.SettorePolisweb.InizializzaListaSettoriPolisweb();
            Utilities.RegistroPolisweb.InizializzaListaRegistriPolisweb();
            Utilities.Codifica.UfficioGiudiziario.CaricaUffici();
            long avvocato = Utilities.DbUtils.EseguiQueryReturnId(Utilities.VariabiliGlobali.strPathDatabaseAgenda,
                "INSERT INTO AnagraficaUtente (Cognome, Nome, CodTipoUtente, CodiceFiscale) VALUES ('ROSSI', 'MARIO', 3, 'RSSMRA70A01H501X')", null, true);
            PolisWeb.WebServicesUtils.salvaConfig((int)avvocato, "UtenteImpersonato", avvocato.ToString(), "");
            PolisWeb.WebServicesUtils.salvaConfig((int)avvocato, "CertificateSerial", cert.SerialNumber, "");
            foreach (string ufficio in new[] { "0580910098", "0630490094" }) // Rome, Naples (not in the registry)
                new PolisWeb.Interrogazioni.Polisquery((int)avvocato, Utilities.SettorePolisweb.GetFromJpwUrn(Utilities.SettorePolisweb.JpwSICID),
                    Utilities.RegistroPolisweb.GetFromCodiceImport("CC"), Utilities.Codifica.UfficioGiudiziario.getFromCertificato(ufficio), "AVV").Salva();
            store.Add(cert);
            File.WriteAllText(config, configOriginale.Replace("https://ext.processotelematico.giustizia.it/pda/pycons/", "http://127.0.0.1:" + _server.Porta + "/pda/pycons/"));
            chiudiMessaggi.Start();

            using (var form = new PolisWeb.formPolisWeb((int)avvocato, cartella, cod => true, cod => ""))
            {
                form.Show();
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
            }
            Assert.True(messaggi > 0);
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
}
