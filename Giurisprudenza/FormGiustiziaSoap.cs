/*
 * Sends search and download requests to the district case-law archive as SOAP over HTTPS, and
 * keeps a timestamped progress log in its window. AgnRicerca and
 * ArchivioGiurisprudenzialeDistrettuale_Download each build a request body and pass it to Invia.
 * Invia reads the user's certificate serial and tax code from the agenda database, wraps the body
 * in an envelope with the InvocationDomain header, and returns the response bytes or null. On
 * success the caller writes NomeFile and calls Completa. Failures in Invia and in decoding a
 * download go through Errore. CodiceUtente and NomeFile must be set before either public method is
 * called.
 */
using System;
using System.Drawing;
using System.IO;
using System.Net;
using System.Security;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using AgendaDatabase;
using Utilities;

namespace Giurisprudenza
{
    /// <summary>
    /// Finestra delle richieste all'archivio giurisprudenziale distrettuale (AGN): invia ricerca e download
    /// con GiustiziaSoap.CreateRequest (certificato dell'utente, codice fiscale in X-Wasp-User) all'indirizzo
    /// del parametro "giurisprudenzaurl", scrive la risposta in NomeFile e mostra lo stato.
    /// </summary>
    public class FormGiustiziaSoap : Form
    {
        /// <summary>
        /// Pronto after construction, InCorso from the start of Invia, then Completato or Errore
        /// once a request ends; the public methods return nothing, so callers read
        /// StatoGiustiziaSoap to learn the outcome.
        /// </summary>
        public enum StatoGiustiziaSoapEnum { Pronto, InCorso, Completato, Errore }

        /// <summary>
        /// Passed with the key giurisprudenzaurl to ParametriConfig.Leggi each time a request is
        /// built.
        /// </summary>
        public const string UrlPredefinito = "https://ext.processotelematico.giustizia.it/AGN/ricerche";

        /// <summary>
        /// Selects the user whose CertificateSerial setting and tax code Invia reads.
        /// </summary>
        public int CodiceUtente { get; set; }
        /// <summary>
        /// CodiceDistretto and the three Security values go into the InvocationDomain header; a
        /// null value is sent as an empty element.
        /// </summary>
        public string CodiceDistretto { get; set; }
        public string SecurityGroup { get; set; }
        public string SecurityName { get; set; }
        public string SecurityRole { get; set; }
        /// <summary>
        /// File in cui si scrive la risposta (l'XML delle righe della ricerca, o il PDF scaricato)
        /// </summary>
        public string NomeFile { get; set; }
        public StatoGiustiziaSoapEnum StatoGiustiziaSoap { get; private set; }

        private readonly TextBox txtStato = new TextBox { Dock = DockStyle.Fill, Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Vertical };

        /// <summary>
        /// Names the values of AgnRicerca by position: entry i labels valori[i], so the 29 names
        /// must stay in the same order as the method's parameters, and adding a parameter means
        /// changing both.
        /// </summary>
        private static readonly string[] NomiParametriRicerca = {
            "codiceUfficio", "codiceSezione", "codiceRuolo", "subprocedimento", "nomeGiudice", "cfGiudice", "gradoGiudizio",
            "numeroRuolo", "annoRuolo", "numeroSentenza", "annoSentenza", "dataDepositoDal", "dataDepositoAl", "parte", "parolaChiave",
            "controparte", "codiceOggetto", "codiceStato", "senderId", "senderName", "idFasc", "idAtto", "tipoContenuto", "tipoDocumento",
            "registro", "dataModificaDal", "dataModificaAl", "ordinamento", "numeroMassimoRisultati" };

        public FormGiustiziaSoap()
        {
            Text = "Archivio giurisprudenziale";
            Size = new Size(500, 220);
            StartPosition = FormStartPosition.CenterParent;
            Controls.Add(txtStato);
            StatoGiustiziaSoap = StatoGiustiziaSoapEnum.Pronto;
        }

        public void AgnRicerca(string codiceUfficio, string codiceSezione, string codiceRuolo, string subprocedimento, string nomeGiudice, string cfGiudice, string gradoGiudizio,
            string numeroRuolo, string annoRuolo, string numeroSentenza, string annoSentenza, string dataDepositoDal, string dataDepositoAl, string parte, string parolaChiave,
            string controparte, string codiceOggetto, string codiceStato, string senderId, string senderName, string idFasc, string idAtto, string tipoContenuto, string tipoDocumento,
            string registro, string dataModificaDal, string dataModificaAl, string ordinamento, string numeroMassimoRisultati)
        {
            string[] valori = { codiceUfficio, codiceSezione, codiceRuolo, subprocedimento, nomeGiudice, cfGiudice, gradoGiudizio, numeroRuolo, annoRuolo, numeroSentenza, annoSentenza,
                dataDepositoDal, dataDepositoAl, parte, parolaChiave, controparte, codiceOggetto, codiceStato, senderId, senderName, idFasc, idAtto, tipoContenuto, tipoDocumento,
                registro, dataModificaDal, dataModificaAl, ordinamento, numeroMassimoRisultati };
            StringBuilder corpo = new StringBuilder("<agn:ricercaAtti>");
            for (int i = 0; i < valori.Length; i++)
                corpo.Append("<agn:value name=\"" + NomiParametriRicerca[i] + "\">" + SecurityElement.Escape(valori[i] ?? "") + "</agn:value>");
            corpo.Append("</agn:ricercaAtti>");

            byte[] risposta = Invia(corpo.ToString(), "Ricerca nell'ufficio " + codiceUfficio);
            // Null means Invia has already logged the problem and set Errore, so nothing is
            // written.
            if (risposta == null)
                return;
            // The whole response envelope is written as received, without parsing.
            File.WriteAllBytes(NomeFile, risposta);
            Completa("Ricerca completata");
        }

        public void ArchivioGiurisprudenzialeDistrettuale_Download(string idAtto)
        {
            byte[] risposta = Invia("<agn:downloadAtto><agn:idAtto>" + SecurityElement.Escape(idAtto) + "</agn:idAtto></agn:downloadAtto>", "Download dell'atto " + idAtto);
            if (risposta == null)
                return;
            try
            {
                // Il documento arriva in base64 nel testo della risposta
                XmlDocument doc = new XmlDocument();
                // With no resolver, the parser does not fetch external resources that the response
                // may reference.
                doc.XmlResolver = null;
                doc.LoadXml(Encoding.UTF8.GetString(risposta));
                // InnerText of the root joins the text of every node in the envelope; it is
                // trimmed and then decoded from base64, and a malformed string throws
                // FormatException, which is caught below.
                File.WriteAllBytes(NomeFile, Convert.FromBase64String(doc.DocumentElement.InnerText.Trim()));
                Completa("Download completato");
            }
            catch (Exception ex)
            {
                Errore("Risposta non valida: " + ex.Message);
            }
        }

        private byte[] Invia(string corpo, string descrizione)
        {
            StatoGiustiziaSoap = StatoGiustiziaSoapEnum.InCorso;
            Scrivi(descrizione + "...");

            string serial = "", codiceFiscale = "";
            // The agenda database is opened for each request only to read two values, and it is
            // closed before the network call.
            Database db = new Database();
            db.Open(VariabiliGlobali.strPathDatabaseAgenda);
            DatiConfigPolisweb datiPol = new DatiConfigPolisweb(db);
            datiPol.Select(datiPol.Valore.Field, CodiceUtente, "CertificateSerial");
            serial = datiPol.Valore.Value;
            AnagraficaUtente utente = new AnagraficaUtente(db);
            utente.Select(utente.CodiceFiscale.Field, CodiceUtente);
            codiceFiscale = utente.CodiceFiscale.Value;
            db.Close();

            HttpWebRequest request = GiustiziaSoap.CreateRequest(ParametriConfig.Leggi("giurisprudenzaurl", UrlPredefinito), serial, codiceFiscale, false);
            // With no client certificate attached, the request is not sent.
            if (request.ClientCertificates.Count == 0)
            {
                Errore("Non sono stati rilevati certificati validi per l'autenticazione.");
                return null;
            }

            // Header values are escaped, but corpo is inserted as is because the callers pass it
            // already built and escaped.
            string envelope = "<env:Envelope xmlns:env=\"http://schemas.xmlsoap.org/soap/envelope/\" xmlns:agn=\"urn:AGN-ricerche\">" +
                "<env:Header><ws:InvocationDomain xmlns:ws=\"http://www.netserv.it/anag/security\"><group>" + SecurityElement.Escape(SecurityGroup ?? "") + "</group><name>" + SecurityElement.Escape(SecurityName ?? "") +
                "</name><role>" + SecurityElement.Escape(SecurityRole ?? "") + "</role><distretto>" + SecurityElement.Escape(CodiceDistretto ?? "") + "</distretto></ws:InvocationDomain></env:Header>" +
                "<env:Body>" + corpo + "</env:Body></env:Envelope>";
            try
            {
                byte[] bytes = Encoding.UTF8.GetBytes(envelope);
                using (Stream requestStream = request.GetRequestStream())
                    requestStream.Write(bytes, 0, bytes.Length);
                // The request stream is closed before GetResponse, and the whole reply is buffered
                // in memory before it is returned.
                using (WebResponse response = request.GetResponse())
                using (MemoryStream ms = new MemoryStream())
                {
                    response.GetResponseStream().CopyTo(ms);
                    return ms.ToArray();
                }
            }
            catch (Exception ex)
            {
                // Any failure in sending or reading is logged and turned into null, including a
                // non-success HTTP status, which GetResponse raises as WebException.
                Errore("Errore di comunicazione con l'archivio: " + ex.Message);
                return null;
            }
        }

        private void Completa(string messaggio)
        {
            StatoGiustiziaSoap = StatoGiustiziaSoapEnum.Completato;
            Scrivi(messaggio);
        }

        private void Errore(string messaggio)
        {
            StatoGiustiziaSoap = StatoGiustiziaSoapEnum.Errore;
            Scrivi(messaggio);
        }

        private void Scrivi(string messaggio)
        {
            // Each entry is prefixed with the time, e.g. "14:05:09 Ricerca completata"; DoEvents
            // processes pending window messages so the text repaints while the calling thread
            // waits on the network.
            txtStato.AppendText(DateTime.Now.ToString("HH:mm:ss") + " " + messaggio + Environment.NewLine);
            Application.DoEvents();
        }
    }
}
