// The registry the stand-in holds, read from an XML data file, and the evaluation of each request
// the program sends against it.
//
// Data file (attributes are the properties the replies carry; dates as yyyy-MM-dd):
//   <registro>
//     <ufficio certificato="…" distretto="…" nome="…">                      an office (group of the header)
//       <fascicolo settore="JPW_SICID|JPW_SIECIC|JPW_SIGP|JPW_CASS" idRuoloJPW="AVV" registro="CC"
//                  anno="2024" numero="1234" idDfa="…" giudice="…" …>        a case
//       <fascicolo settore="JPW_CASS" urn="urn:CONS-CASSCI" NRGText="…" …>  a Cassazione appeal, of its register's URN
//         <parte idParte="…" ruolo="…" descrizione="…" …/>                   its parties
//         <udienza data="…" tipo="…" desc="…"/>   <scadenza dataScadenza="…" …/>   <evento data="…" …/>
//         <documento idDocumento="…" idCat="…" nomeFileOriginale="…" dataDeposito="…" file="a.pdf">
//           <allegato idCat="…" nomeFileOriginale="…" dataUltimaModifica="…" file="…"/>
//         </documento>
//         <subprocedimento …/>                                                SIECIC sub-proceedings
//         <ElencoSpese …/> <QC_PartiRicorso …/> …                             any other service: rows named after it
//         <documento annoSentenza="2026" numeroSentenza="321" file="…"/>      a Cassazione judgment (downloadSentenza)
//       </fascicolo>
//     </ufficio>
//     <sentenza CODICEUFFICIO="…" IDATTO="…" NOMEGIUDICE="…" TESTO="…" file="…"/>   case-law archive
//   </registro>
// `file` names a file next to the data file: the document's content for the downloads.
//
// sicc:execute: the office is the one of the path's district whose certificate is the header's group
// (for Cassazione, which sends no group, the one of the district holding appeals); its cases of the
// path's sector (appeals: of the sicc:execute namespace's URN) give the rows of the service named by
// sicc:name (table below; another name gives the cases' children of that name). A row is the office's
// code (idUfficio), the case's attributes (anno/numero also as annoRuolo/numeroRuolo) and the child's.
// Each non-empty sicc:value filters the rows that carry a property of its name (same value, numbers
// compared as numbers); `dal`/`al` bound the service's date, `xxxDal`/`xxxAl` the property xxx; a value
// no row property names, or a date before 1900, filters nothing.
// An office missing from the file gets a SOAP fault (HTTP 500), as a server refusing the group.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Security;
using System.Text;
using System.Xml;

namespace RegistryServer
{
    public class Registro
    {
        private XmlDocument _dati;
        private readonly string _file, _cartella;
        private DateTime _letto;

        /// <summary>sicc:name → the case's children giving the rows ("" the case itself) and the date `dal`/`al` bound.</summary>
        private static readonly Dictionary<string, string[]> Servizi = new Dictionary<string, string[]>(StringComparer.OrdinalIgnoreCase)
        {
            { "Agenda", new[] { "udienza", "dataRegistrazione" } },
            { "RicercaAgenda", new[] { "udienza", "dataRegistrazione" } },
            { "RicercaScadenze", new[] { "scadenza", "dataScadenza" } },
            { "StoricoFascicolo", new[] { "evento", "data" } },
            { "DocumentiFascicolo", new[] { "documento", "dataDeposito" } },
            { "DocumentiUtente", new[] { "documento", "dataDeposito" } },
            { "ElencoDocumenti", new[] { "documento", "dataDeposito" } },
            { "ElencoDocumentiAG", new[] { "documento", "dataDeposito" } },
            { "ElencoDocumentiPubblicati", new[] { "documento", "dataDeposito" } },
            { "ElencoPartiEC", new[] { "parte", "" } },
            { "ElencoPartiPC", new[] { "parte", "" } },
            { "ElencoPartiFascicolo", new[] { "parte", "" } },
            { "ProfiloParte", new[] { "parte", "" } },
            { "ProfiloParteEC", new[] { "parte", "" } },
            { "ProfiloPartePC", new[] { "parte", "" } },
            { "ProfiloFascicolo", new[] { "", "dataIscrizione" } },
            { "RicercaInformazioniFascicoloPerNumero", new[] { "", "dataIscrizione" } },
            { "RicercaInformazioniFascicoloPerTipo", new[] { "", "dataIscrizione" } },
            { "RicercaInformazioniFascicoloPerPartiGiudiceDate", new[] { "", "dataIscrizione" } },
            { "ArchivioFascicoli", new[] { "", "dataIscrizione" } },
            { "RicercaArchivioEI", new[] { "", "dataIscrizione" } },
            { "RicercaArchivioPC", new[] { "", "dataIscrizione" } },
            { "TestWS", new[] { "", "dataIscrizione" } },
            { "QC_Ricorsi", new[] { "", "dataIscrizione" } },
            { "QP_Ricorsi", new[] { "", "dataIscrizione" } },
        };

        /// <summary>Request names that differ from the property they look for.</summary>
        private static readonly Dictionary<string, string> Alias = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            { "idDoc", "idDocumento" }, { "numRuolo", "numero" }, { "annoRuolo", "anno" }, { "subpro", "subprocedimento" }, { "NRGREALE", "NRGText" },
        };

        /// <summary>Parameters of the document calls that tell who asks, not what.</summary>
        private static readonly string[] Contesto = { "idUtenteCorrente", "original", "registro", "ruoloApplicativo" };

        public Registro(string fileDati)
        {
            _file = Path.GetFullPath(fileDati);
            _cartella = Path.GetDirectoryName(_file);
            Leggi();
        }

        /// <summary>Reads the data file, again whenever it has changed since: an edited registry is answered at once.</summary>
        private void Leggi()
        {
            if (_dati != null && File.GetLastWriteTimeUtc(_file) == _letto)
                return;
            var dati = new XmlDocument();
            dati.XmlResolver = null;
            _letto = File.GetLastWriteTimeUtc(_file);
            dati.Load(_file);
            _dati = dati;
        }

        public byte[] Rispondi(string percorso, string corpo, out int stato)
        {
            stato = 200;
            lock (this) Leggi();
            string[] segmenti = percorso.Split('?')[0].Trim('/').Split('/');
            XmlDocument richiesta = new XmlDocument();
            richiesta.XmlResolver = null;
            richiesta.LoadXml(corpo);
            XmlElement body = (XmlElement)richiesta.GetElementsByTagName("Body", "http://schemas.xmlsoap.org/soap/envelope/")[0];
            XmlElement chiamata = body.ChildNodes.OfType<XmlElement>().First();

            string risposta;
            if (segmenti.Length >= 2 && segmenti[segmenti.Length - 2] == "AGN")
                risposta = Giurisprudenza(chiamata);
            else if (segmenti.Length >= 2 && segmenti[segmenti.Length - 1].StartsWith("JPW_"))
            {
                string settore = segmenti[segmenti.Length - 1], distretto = segmenti[segmenti.Length - 2];
                XmlElement dominio = (XmlElement)richiesta.GetElementsByTagName("InvocationDomain", "http://www.netserv.it/anag/security")[0];
                string gruppo = dominio == null ? "" : dominio.GetAttribute("group");
                XmlElement ufficio = _dati.DocumentElement.ChildNodes.OfType<XmlElement>().FirstOrDefault(u => u.Name == "ufficio"
                    && Uguale(u.GetAttribute("distretto"), distretto) && (gruppo == "" ? u.ChildNodes.OfType<XmlElement>().Any(f => f.GetAttribute("settore") == settore) : u.GetAttribute("certificato") == gruppo));
                if (ufficio == null)
                {
                    stato = 500;
                    return Encoding.UTF8.GetBytes(Busta("<env:Fault><faultcode>env:Client</faultcode><faultstring>Ufficio " + SecurityElement.Escape(gruppo) +
                        " non abilitato nel distretto " + SecurityElement.Escape(distretto) + "</faultstring></env:Fault>"));
                }
                List<XmlElement> fascicoli = ufficio.ChildNodes.OfType<XmlElement>().Where(f => f.Name == "fascicolo" && f.GetAttribute("settore") == settore
                    && (chiamata.LocalName != "execute" || !f.HasAttribute("urn") || f.GetAttribute("urn") == chiamata.NamespaceURI)).ToList();
                string ns = settore == "JPW_SICID" ? "urn:qbuilder-types" : "http://www.netserv.it/QBuilder/types";
                risposta = chiamata.LocalName == "execute" ? Esegui(chiamata, ufficio, fascicoli, settore, ns) : Documento(chiamata, ufficio, fascicoli, ns);
            }
            else
            {
                stato = 404;
                return new byte[0];
            }
            if (risposta == null)
            {
                stato = 500;
                risposta = Busta("<env:Fault><faultcode>env:Client</faultcode><faultstring>Documento non trovato</faultstring></env:Fault>");
            }
            return Encoding.UTF8.GetBytes(risposta);
        }

        #region sicc:execute
        private string Esegui(XmlElement execute, XmlElement ufficio, List<XmlElement> fascicoli, string settore, string ns)
        {
            string servizio = execute.ChildNodes.OfType<XmlElement>().First(e => e.LocalName == "name").InnerText.Trim();
            var valori = new List<string[]>();
            XmlElement valueSet = execute.ChildNodes.OfType<XmlElement>().FirstOrDefault(e => e.LocalName == "valueSet");
            if (valueSet != null)
                foreach (XmlElement v in valueSet.ChildNodes.OfType<XmlElement>())
                    if (v.InnerText.Trim() != "")
                        valori.Add(new[] { v.GetAttribute("name"), v.GetAttribute("type"), v.InnerText.Trim() });

            string[] servizioDati;
            if (!Servizi.TryGetValue(servizio, out servizioDati))
                servizioDati = new[] { servizio, "" };

            var righe = new List<KeyValuePair<Dictionary<string, string>, XmlElement>>();
            foreach (XmlElement fascicolo in fascicoli)
            {
                IEnumerable<XmlElement> figli = servizioDati[0] == "" ? new[] { fascicolo }
                    : fascicolo.ChildNodes.OfType<XmlElement>().Where(f => Uguale(f.Name, servizioDati[0]));
                foreach (XmlElement figlio in figli)
                {
                    Dictionary<string, string> riga = Proprieta(ufficio, fascicolo, figlio);
                    if (valori.All(v => Soddisfa(riga, v, servizioDati[1])))
                        righe.Add(new KeyValuePair<Dictionary<string, string>, XmlElement>(riga, fascicolo));
                }
            }

            var sb = new StringBuilder();
            sb.Append("<sicc:executeResponse xmlns:sicc=\"" + SecurityElement.Escape(execute.NamespaceURI) + "\">\n");
            sb.Append("<return available=\"" + righe.Count + "\" xmlns:qb=\"" + ns + "\">\n");
            foreach (var riga in righe)
            {
                sb.Append(Riga(riga.Key));
                // The case profile carries its parties (SIECIC: its sub-proceedings) as sub-rows.
                if (servizio.Equals("ProfiloFascicolo", StringComparison.OrdinalIgnoreCase))
                {
                    string nomeFigli = settore == "JPW_SIECIC" ? "subprocedimento" : "parte";
                    sb.Append("<qb:subRows>\n");
                    foreach (XmlElement figlio in riga.Value.ChildNodes.OfType<XmlElement>().Where(f => f.Name == nomeFigli))
                        sb.Append(Riga(Proprieta(ufficio, riga.Value, figlio)) + "</qb:row>\n");
                    sb.Append("</qb:subRows>\n");
                }
                sb.Append("</qb:row>\n");
            }
            sb.Append("</return>\n</sicc:executeResponse>");
            return Busta(sb.ToString());
        }

        private static Dictionary<string, string> Proprieta(XmlElement ufficio, XmlElement fascicolo, XmlElement figlio)
        {
            var riga = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            riga["idUfficio"] = ufficio.GetAttribute("certificato");
            foreach (XmlAttribute a in fascicolo.Attributes)
                riga[a.Name] = a.Value;
            if (riga.ContainsKey("anno") && !riga.ContainsKey("annoRuolo")) riga["annoRuolo"] = riga["anno"];
            if (riga.ContainsKey("numero") && !riga.ContainsKey("numeroRuolo")) riga["numeroRuolo"] = riga["numero"];
            if (figlio != fascicolo)
                foreach (XmlAttribute a in figlio.Attributes)
                    riga[a.Name] = a.Value;
            riga.Remove("file");
            riga.Remove("settore");
            riga.Remove("urn");
            return riga;
        }

        private static string Riga(Dictionary<string, string> riga)
        {
            var sb = new StringBuilder("<qb:row>\n");
            foreach (var p in riga)
                sb.Append("<qb:property name=\"" + SecurityElement.Escape(p.Key) + "\" type=\"" + (p.Key.StartsWith("data") ? "date" : "string") + "\">" +
                    SecurityElement.Escape(p.Value) + "</qb:property>\n");
            return sb.ToString();
        }

        /// <summary>One sicc:value (name, type, value) against a row; campoData is the date `dal`/`al` bound.</summary>
        private static bool Soddisfa(Dictionary<string, string> riga, string[] valore, string campoData)
        {
            string nome = valore[0];
            // A date field the program leaves unset goes out as 01/01/0001: it asks nothing.
            if (valore[1] == "date" && Data(valore[2]).Year < 1900)
                return true;
            if (valore[1] == "date" && (nome == "dal" || nome == "al" || nome.EndsWith("Dal") || nome.EndsWith("Al")))
            {
                bool dal = nome == "dal" || nome.EndsWith("Dal");
                string campo = nome == "dal" || nome == "al" ? campoData : nome.Substring(0, nome.Length - (dal ? 3 : 2));
                string testo;
                if (campo == "" || !riga.TryGetValue(campo, out testo))
                    return true;
                DateTime data = Data(testo).Date, limite = Data(valore[2]).Date;
                return dal ? data >= limite : data <= limite;
            }
            string proprieta;
            if (!riga.TryGetValue(Alias.ContainsKey(nome) ? Alias[nome] : nome, out proprieta) && !riga.TryGetValue(nome, out proprieta))
                return true;
            if (valore[1] == "date")
                return Data(proprieta).Date == Data(valore[2]).Date;
            return Uguale(proprieta, valore[2]);
        }
        #endregion

        #region rpc document calls
        /// <summary>
        /// downloadDocumento, downloadAtto, downloadSentenza: the file of the element the parameters name, in base64;
        /// estraiMasterDetailAtto, estraiProfiloDocumento: the document; estraiListaAttiFascicolo, ricercaAtti: rows.
        /// </summary>
        private string Documento(XmlElement chiamata, XmlElement ufficio, List<XmlElement> fascicoli, string ns)
        {
            var parametri = Parametri(chiamata);
            string operazione = chiamata.LocalName;
            string urn = SecurityElement.Escape(chiamata.NamespaceURI);
            if (operazione == "estraiListaAttiFascicolo" || operazione == "ricercaAtti")
            {
                var righe = new StringBuilder();
                int n = 0;
                foreach (XmlElement f in fascicoli.Where(f => Corrisponde(f, parametri)))
                    foreach (XmlElement d in f.ChildNodes.OfType<XmlElement>().Where(d => d.Name == "documento"))
                    {
                        righe.Append(Riga(Proprieta(ufficio, f, d)) + "</qb:row>\n");
                        n++;
                    }
                return Busta("<urn:" + operazione + "Response xmlns:urn=\"" + urn + "\"><return available=\"" + n + "\" xmlns:qb=\"" + ns + "\">\n" +
                    righe + "</return></urn:" + operazione + "Response>");
            }

            // The documents, their attachments and (for a judgment) the case itself.
            XmlElement elemento = fascicoli.SelectMany(f => f.GetElementsByTagName("documento").OfType<XmlElement>()
                    .Concat(f.GetElementsByTagName("allegato").OfType<XmlElement>()).Concat(new[] { f }))
                .FirstOrDefault(e => Corrisponde(e, parametri));
            if (elemento == null)
                return null;
            string contenuto;
            if (operazione == "estraiMasterDetailAtto")
            {
                contenuto = "<docPrimario>" + Elementi(elemento, "dataDeposito", "idDocumento", "nomeFileOriginale") + "</docPrimario>\n<docsSecondari>\n";
                foreach (XmlElement allegato in elemento.ChildNodes.OfType<XmlElement>().Where(a => a.Name == "allegato"))
                    contenuto += "<item>" + Elementi(allegato, "dataUltimaModifica", "idCat", "nomeFileOriginale") + "</item>\n";
                contenuto += "</docsSecondari>";
            }
            else if (operazione == "estraiProfiloDocumento")
            {
                // Attributes written a_b become nested elements <a><b>, as the profile's paths read them.
                contenuto = "<datiSGR>\n";
                foreach (XmlAttribute a in elemento.Attributes)
                {
                    if (a.Name == "file") continue;
                    string[] nomi = a.Name.Split('_');
                    contenuto += string.Concat(nomi.Select(n => "<" + n + ">")) + SecurityElement.Escape(a.Value) + string.Concat(nomi.Reverse().Select(n => "</" + n + ">")) + "\n";
                }
                if (elemento.HasAttribute("file"))
                    contenuto += "<dimensioneFile>" + new FileInfo(Path.Combine(_cartella, elemento.GetAttribute("file"))).Length + "</dimensioneFile>\n";
                contenuto += "</datiSGR>";
            }
            else
            {
                if (!elemento.HasAttribute("file"))
                    return null;
                // Base64 on lines of its own: the program keeps only the base64 lines of the reply.
                contenuto = "<return xsi:type=\"xsd:base64Binary\" xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\">\n" +
                    Convert.ToBase64String(File.ReadAllBytes(Path.Combine(_cartella, elemento.GetAttribute("file"))), Base64FormattingOptions.InsertLineBreaks) + "\n</return>";
            }
            return Busta("<urn:" + operazione + "Response xmlns:urn=\"" + urn + "\">\n" + contenuto + "\n</urn:" + operazione + "Response>");
        }

        private static Dictionary<string, string> Parametri(XmlElement chiamata)
        {
            var parametri = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            foreach (XmlElement p in chiamata.GetElementsByTagName("*"))
                if (!p.ChildNodes.OfType<XmlElement>().Any() && p.InnerText.Trim() != "" && !Contesto.Contains(p.LocalName))
                    parametri[Alias.ContainsKey(p.LocalName) ? Alias[p.LocalName] : p.LocalName] = p.InnerText.Trim();
            return parametri;
        }

        /// <summary>The element carries at least one of the parameters and agrees with each one it carries.</summary>
        private static bool Corrisponde(XmlElement e, Dictionary<string, string> parametri)
        {
            var comuni = parametri.Where(p => e.HasAttribute(p.Key)).ToList();
            return comuni.Count > 0 && comuni.All(p => Uguale(e.GetAttribute(p.Key), p.Value));
        }

        /// <summary>
        /// Each value in a wrapper of its own: the program reads one with ReadElementContentAsString, which leaves the
        /// reader on the next node, and finds the next with ReadToFollowing, which never sees the node it stands on.
        /// </summary>
        private static string Elementi(XmlElement e, params string[] nomi)
        {
            return string.Concat(nomi.Select(n => "<campo><" + n + ">" + SecurityElement.Escape(e.GetAttribute(n)) + "</" + n + "></campo>"));
        }
        #endregion

        #region case-law archive (AGN)
        /// <summary>
        /// ricercaAtti: the archive's judgments matching each non-empty agn:value (names, parties and judge by
        /// part of the text, the keyword in any property, dataDepositoDal/Al on DATADEPOSITO, the others equal),
        /// as rows of properties named in capitals; downloadAtto: the judgment's file in base64.
        /// </summary>
        private string Giurisprudenza(XmlElement chiamata)
        {
            List<XmlElement> sentenze = _dati.DocumentElement.ChildNodes.OfType<XmlElement>().Where(s => s.Name == "sentenza").ToList();
            if (chiamata.LocalName == "downloadAtto")
            {
                string idAtto = chiamata.InnerText.Trim();
                XmlElement s = sentenze.FirstOrDefault(x => x.GetAttribute("IDATTO") == idAtto && x.HasAttribute("file"));
                if (s == null)
                    return null;
                return Busta("<agn:downloadAttoResponse xmlns:agn=\"urn:AGN-ricerche\"><agn:return>" +
                    Convert.ToBase64String(File.ReadAllBytes(Path.Combine(_cartella, s.GetAttribute("file")))) + "</agn:return></agn:downloadAttoResponse>");
            }

            int massimo = int.MaxValue;
            foreach (XmlElement v in chiamata.ChildNodes.OfType<XmlElement>())
            {
                string nome = v.GetAttribute("name"), valore = v.InnerText.Trim();
                if (valore == "")
                    continue;
                if (nome == "numeroMassimoRisultati")
                    massimo = int.Parse(valore);
                else if (nome == "parolaChiave")
                    sentenze = sentenze.Where(s => s.Attributes.OfType<XmlAttribute>().Any(a => Contiene(a.Value, valore))).ToList();
                else if (nome == "nomeGiudice" || nome == "parte" || nome == "controparte")
                    sentenze = sentenze.Where(s => Contiene(s.GetAttribute(nome.ToUpper()), valore)).ToList();
                else if (nome == "dataDepositoDal" || nome == "dataDepositoAl")
                    sentenze = sentenze.Where(s => nome.EndsWith("Dal") ? Data(s.GetAttribute("DATADEPOSITO")) >= Data(valore) : Data(s.GetAttribute("DATADEPOSITO")) <= Data(valore)).ToList();
                else if (nome != "ordinamento")
                    sentenze = sentenze.Where(s => !s.HasAttribute(nome.ToUpper()) || Uguale(s.GetAttribute(nome.ToUpper()), valore)).ToList();
            }
            sentenze = sentenze.Take(massimo).ToList();

            var sb = new StringBuilder("<agn:ricercaAttiResponse xmlns:agn=\"urn:AGN-ricerche\"><return available=\"" + sentenze.Count + "\">\n");
            foreach (XmlElement s in sentenze)
            {
                sb.Append("<row>\n");
                foreach (XmlAttribute a in s.Attributes)
                    if (a.Name != "file" && a.Name != "TESTO")
                        sb.Append("<property name=\"" + a.Name + "\">" + SecurityElement.Escape(a.Value) + "</property>\n");
                sb.Append("</row>\n");
            }
            return Busta(sb.Append("</return></agn:ricercaAttiResponse>").ToString());
        }
        #endregion

        private static string Busta(string corpo)
        {
            return "<?xml version=\"1.0\" encoding=\"UTF-8\"?>\n<env:Envelope xmlns:env=\"http://schemas.xmlsoap.org/soap/envelope/\"><env:Body>\n" + corpo + "\n</env:Body></env:Envelope>";
        }

        private static bool Uguale(string a, string b)
        {
            long x, y;
            if (long.TryParse(a.Trim(), out x) && long.TryParse(b.Trim(), out y))
                return x == y;
            return string.Equals(a.Trim(), b.Trim(), StringComparison.OrdinalIgnoreCase);
        }

        private static bool Contiene(string testo, string parte)
        {
            return testo.IndexOf(parte, StringComparison.OrdinalIgnoreCase) >= 0;
        }

        /// <summary>Dates of the data file (yyyy-MM-dd), of the valueSet (dd/MM/yyyy) or in the machine's short format.</summary>
        private static DateTime Data(string testo)
        {
            DateTime d;
            if (DateTime.TryParseExact(testo.Trim(), new[] { "yyyy-MM-dd", "yyyy-MM-ddTHH:mm:ss", "dd/MM/yyyy" }, CultureInfo.InvariantCulture, DateTimeStyles.None, out d))
                return d;
            return DateTime.Parse(testo, CultureInfo.CurrentCulture);
        }
    }
}
