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

    [Fact]
    public void AgendaQueryGivesTheHearingsOfItsOfficeAndAnUnknownOfficeAFault()
    {
        string valori = "<sicc:value name=\"idUfficio\" type=\"string\">0580910098</sicc:value>\n<sicc:value name=\"registro\" type=\"string\">CC</sicc:value>\n" +
            "<sicc:value name=\"dal\" type=\"date\">01/11/2026</sicc:value>\n<sicc:value name=\"al\" type=\"date\">30/11/2026</sicc:value>\n";
        string risposta = Invia("/pda/pycons/RM/JPW_SICID", Execute("0580910098", "Agenda", valori));
        Assert.Equal(new[] { "Prima comparizione", "Precisazione conclusioni" }, Righe(risposta, "desc"));

        // A case's parties: profile with parties as sub-rows; history by year and number.
        risposta = Invia("/pda/pycons/RM/JPW_SICID", Execute("0580910098", "ProfiloFascicolo",
            "<sicc:value name=\"anno\" type=\"string\">2025</sicc:value>\n<sicc:value name=\"numero\" type=\"integer\">77</sicc:value>\n"));
        Assert.Equal(new[] { "BRUNI CARLO" }, Righe(risposta, "giudice"));
        Assert.Contains("<qb:subRows>", risposta);
        Assert.Contains(">ALFA SRL<", risposta);

        var ex = Assert.Throws<WebException>(() => Invia("/pda/pycons/NA/JPW_SICID", Execute("0630490094", "Agenda", valori)));
        Assert.Equal(HttpStatusCode.InternalServerError, ((HttpWebResponse)ex.Response).StatusCode);
    }

    [Fact]
    public void DocumentDownload()
    {
        string risposta = Invia("/pda/pycons/RM/JPW_SICID", "<env:Envelope xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:env=\"http://schemas.xmlsoap.org/soap/envelope/\" xmlns:urn=\"urn:BEAFascicoloInformatico-distr\">\n" +
            "<env:Body>\n<urn:downloadDocumento env:encodingStyle=\"http://schemas.xmlsoap.org/soap/encoding/\">\n<idUtenteCorrente xsi:type=\"xsd:string\">RSSMRA70A01H501X</idUtenteCorrente>\n" +
            "<idCat xsi:type=\"xsd:string\">C1</idCat>\n<original xsi:type=\"xsd:boolean\">True</original>\n</urn:downloadDocumento>\n</env:Body>\n</env:Envelope>");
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
            store.Remove(cert);
            store.Close();
            Directory.Delete(cartella, true);
        }
    }
}
