/*
 * Base class for the service classes: it holds the query a service shares and turns the response
 * files written by requests into typed objects. Every parser takes a file path and checks that the
 * file exists, returning an empty default object otherwise. It reads the file with an
 * XmlTextReader whose resolver is disabled. Profile parsers read the file several times, once for
 * the main record and then from fresh readers for each subRows section, which fill the nested
 * lists. After a generic parse, SalvaSoap may copy the response into a folder for the current
 * service.
 */
using System;
using System.Collections.Generic;
using System.IO;
using PolisWeb.Interrogazioni;
using SicidTypes;
using SiecicTypes;
using SigpTypes;
using System.Xml;
using Utilities.StoricoPw;
using WebServicesTypes;

namespace PolisWeb
{
    class WebServices
    {
        /// <summary>
        /// Set once by the constructor and passed to every parse, so derived classes share the same
        /// query context.
        /// </summary>
        protected readonly Polisquery polisquery;

        protected WebServices(Polisquery polisquery)
        {
            this.polisquery = polisquery;
        }

        /// <summary>
        /// The string is a file path, not XML content; setting XmlResolver to null keeps the reader
        /// from resolving external references.
        /// </summary>
        private static XmlTextReader CreaXmlReader(string data)
        {
            XmlTextReader reader = new XmlTextReader(data);
            reader.XmlResolver = null;
            return reader;
        }

        /// <summary>
        /// Copies a response file into the folder of the current service. This happens only for
        /// ProfiloFascicolo and RicercaScadenze and never in debug; any other service returns
        /// without copying.
        /// </summary>
        protected void SalvaSoap(string soap)
        {
            
            if (Utilities.Utilita.sonoInDebug()) { return; }

            string directory = "";
            Utilities.StoricoPw.Commons.Servizio serviceCorrente = formPolisWeb.ErrorManager.GetServizioCorrente();

            if (serviceCorrente == Commons.Servizio.ProfiloFascicolo)
            {
                directory = VarPolisWeb.directoryElencoParti;
            }
            else if (serviceCorrente == Commons.Servizio.RicercaScadenze)
            {
                directory = VarPolisWeb.directoryRicercaScadenze;
            }
            else { return; }

            // Failures while creating the folder or copying are swallowed, so the caller's parse
            // result is returned either way.
            try
            {
                DirectoryInfo d = new DirectoryInfo(directory);
                if (!d.Exists) { d.Create(); }
                
                // When the name is taken, a numeric suffix starting at 2 goes before the
                // extension; e.g. risposta.xml, then risposta2.xml, then risposta3.xml.
                FileInfo f = new FileInfo(soap);
                string newDestFilename = directory + "\\" + f.Name;
                string pathNoExt = f.Name.Substring(0, f.Name.Length - f.Extension.Length);
                int i = 2;
                while (File.Exists(newDestFilename))
                {
                    newDestFilename = directory + "\\" + pathNoExt + i + f.Extension;
                    i++;
                }

                File.Copy(soap, newDestFilename);
            }
            catch
            {}
        }

        /// <summary>
        /// Returns an empty list when data is not an existing file; the response is saved only
        /// after parseXML has returned.
        /// </summary>
        protected List<Parametri> ParseServiceData(string data, Parametri responseParams, Polisquery polisquery)
        {
            List<Parametri> listParam = new List<Parametri>();

            if (File.Exists(data))
            {
                listParam = ResponseParser.parseXML(CreaXmlReader(data), responseParams, polisquery);

                SalvaSoap(data);
            }
            return listParam;
        }

        /// <summary>
        /// Same pattern for a document profile, but it parses from the path directly and does not
        /// save the response.
        /// </summary>
        protected ProfiloDocumento ParseServiceDataPD(string data)
        {
            ProfiloDocumento doc = new ProfiloDocumento();

            if (File.Exists(data))
            {
                doc = ResponseParser.parseXMLProfiloDocumento(data);
            }
            return doc;
        }

        /// <summary>
        /// Rewrites the file in place. If the whole content decodes as base64 it is kept unchanged;
        /// otherwise only the non-empty lines that decode on their own are kept, joined without
        /// separators. E.g. a header line, two base64 lines and a footer become the two base64
        /// lines concatenated.
        /// </summary>
        public static void PreparaFilePerConversione(string filePath)
        {
            // Reserves room for ten million characters up front; the builder still grows beyond
            // that if needed.
            var sb = new System.Text.StringBuilder(10000000);

            string content = File.ReadAllText(filePath);

            //Se non è base 64, probabilmente è un file con più righe, in cui alcune a base 64
            //In tutti gli altri casi, estraggo soltanto le righe base 64
            if (!IsBase64Encoded(content))
            {
                foreach (String line in File.ReadLines(filePath))
                {
                    if (line != "" && IsBase64Encoded(line))
                    {
                        sb.Append(line);
                    }
                }
            }
            else
            {
                sb.Append(content);
            }

            //Aggiorno il file, mantenendo SOLTANTO le righe base 64, per evitare errori in fase di import del file
            File.WriteAllText(filePath, sb.ToString());
        }

        /// <summary>
        /// Accepts a string only if Convert.FromBase64String succeeds and its length, with spaces
        /// removed, is a multiple of 4; any decoding exception yields false.
        /// </summary>
        private static bool IsBase64Encoded(string str)
        {
            try
            {
                // If no exception is caught, then it is possibly a base64 encoded string
                Convert.FromBase64String(str);

                // Checks that the string was properly padded to the correct length
                return (str.Replace(" ", "").Length % 4 == 0);
            }
            catch
            {
            }

            // If exception is caught, then it is not a base64 encoded string
            return false;
        }

        /// <summary>
        /// Parses a case profile. The first record becomes the profile, with subprocedimento
        /// trimmed. The first subRows section gives the parties after spacing clean-up, and the
        /// second gives the civil number, of which only the first entry is kept. If the reader does
        /// not land on a second subRows element it is closed and no number is set; listInfoParte is
        /// replaced only when parties were found.
        /// </summary>
        protected WebServicesTypes.ProfiloFascicolo ParseProfiloFascicoloSicid(string data)
        {
            // The reader is created before the existence check; a missing file leaves it unused
            // and the empty profile is returned.
            XmlTextReader xtr = CreaXmlReader(data);
            List<Parametri> listParam = new List<Parametri>();
            List<Parametri> listParamSubRow = new List<Parametri>();
            WebServicesTypes.ProfiloFascicolo profF = new WebServicesTypes.ProfiloFascicolo();

            List<InfoParte> lstInfoParte = new List<InfoParte>();
            InfoParte iP = new InfoParte();
            List<NumeroCivile> lstNumeroCivile = new List<NumeroCivile>();
            NumeroCivile newNumCiv = new NumeroCivile();

            if (File.Exists(data))
            {
                listParam = ResponseParser.parseXML(xtr, profF, polisquery);
                if (listParam.Count == 0) { return profF; }
                profF = listParam[0] as WebServicesTypes.ProfiloFascicolo;

                //Nel caso in cui il campo subprocedimento sia formato da stringa vuota con almeno un carattere,
                //va bene rimuovere gli spazi (risolve anomalia PR_SC_6653)
                if (profF.subprocedimento != null)
                {
                    profF.subprocedimento = profF.subprocedimento.Trim();
                }

                // A new reader is needed because the first parse has consumed the stream; each
                // section is located again from the start of the file.
                xtr = CreaXmlReader(data);
                xtr.ReadToFollowing("subRows", "urn:qbuilder-types");
                listParamSubRow = ResponseParser.parseXML(xtr, iP, polisquery);
                foreach (InfoParte i in listParamSubRow)
                {
                    WebServicesUtils.eliminaSpaziInutili(i);
                    lstInfoParte.Add(i);
                }
                listParamSubRow.Clear();

                xtr = CreaXmlReader(data);
                xtr.ReadToFollowing("subRows", "urn:qbuilder-types");
                // The second ReadToFollowing moves past the first section to reach the second one.
                xtr.ReadToFollowing("subRows", "urn:qbuilder-types");
                if (xtr.LocalName == "subRows")
                {
                    listParamSubRow = ResponseParser.parseXML(xtr, newNumCiv, polisquery);
                }
                else { xtr.Close(); }

                foreach (NumeroCivile j in listParamSubRow)
                {
                    lstNumeroCivile.Add(j);
                }

                if (lstInfoParte.Count > 0)
                {
                    profF.listInfoParte = new List<InfoParte>();
                    profF.listInfoParte.AddRange(lstInfoParte);

                }
                if (lstNumeroCivile.Count > 0)
                {
                    profF.numeroCivile = lstNumeroCivile[0];
                }

            }

            return profF;
        }

        /// <summary>
        /// Same approach for another format with a different namespace. The role number is
        /// normalised by GetNumeroRuolo8Cifre, and one subRows section, read only if the reader has
        /// not reached end of file, supplies the sub-procedures.
        /// </summary>
        protected WebServicesTypes.ProfiloFascicoloSiecic ParseProfiloFascicoloSiecic(string data)
        {
            XmlTextReader xtr = CreaXmlReader(data);
            List<Parametri> listParam = new List<Parametri>();
            List<Parametri> listParamSubRow = new List<Parametri>();
            WebServicesTypes.ProfiloFascicoloSiecic profF = new WebServicesTypes.ProfiloFascicoloSiecic();
            List<SubProcedimentiALL> lstSubProcedimenti = new List<SubProcedimentiALL>();
            SubProcedimentiALL sP = new SubProcedimentiALL();

            if (File.Exists(data))
            {
                listParam = ResponseParser.parseXML(xtr, profF, polisquery);
                if (listParam.Count == 0) { return profF; }
                profF = listParam[0] as WebServicesTypes.ProfiloFascicoloSiecic;
                profF.numeroRuolo = Utilities.Utilita.GetNumeroRuolo8Cifre(profF.numeroRuolo);

                xtr = CreaXmlReader(data);
                xtr.ReadToFollowing("subRows", "http://www.netserv.it/QBuilder/types");
                if (!xtr.EOF)
                {
                    listParamSubRow = ResponseParser.parseXML(xtr, sP, polisquery);
                    foreach (SubProcedimentiALL subpro in listParamSubRow)
                    {
                        lstSubProcedimenti.Add(subpro);
                    }
                }

                if (lstSubProcedimenti.Count > 0)
                {
                    profF.listaSubProcedimenti = lstSubProcedimenti;
                }
            }
            return profF;
        }

        /// <summary>
        /// Parties come from a single subRows section. When the file is missing, listInfoParte is
        /// still set to an empty list; an empty main parse returns before it is set.
        /// </summary>
        protected SigpTypes.ProfiloFascicolo ParseProfiloFascicoloSigp(string data)
        {
            XmlTextReader xtr = CreaXmlReader(data);
            List<Parametri> listParam = new List<Parametri>();
            List<Parametri> listParamSubRow = new List<Parametri>();
            SigpTypes.ProfiloFascicolo profF = new SigpTypes.ProfiloFascicolo();

            List<InfoParte> lstInfoParte = new List<InfoParte>();
            InfoParte iP = new InfoParte();

            if (File.Exists(data))
            {
                listParam = ResponseParser.parseXML(xtr, profF, polisquery);
                if (listParam.Count == 0) { return profF; }
                profF = listParam[0] as SigpTypes.ProfiloFascicolo;
                profF.numero = Utilities.Utilita.GetNumeroRuolo8Cifre(profF.numero);

                xtr = CreaXmlReader(data);
                xtr.ReadToFollowing("subRows", "http://www.netserv.it/QBuilder/types");
                listParamSubRow = ResponseParser.parseXML(xtr, iP, polisquery);
                foreach (InfoParte i in listParamSubRow)
                {
                    WebServicesUtils.eliminaSpaziInutili(i);
                    lstInfoParte.Add(i);
                }
            }

            profF.listInfoParte = lstInfoParte;

            return profF;
        }

        /// <summary>
        /// Builds a passbook profile: the first subRows section gives the balances, of which only
        /// the first is kept, and the second gives the movements. Once the main record parses, both
        /// movimentiXLibretto and saldoLibretto are set, falling back to the placeholder balance
        /// when none is found.
        /// </summary>
        protected ProfiloLibretto ParseProfiloLibretto(string data)
        {
            XmlTextReader xtr = CreaXmlReader(data);
            List<Parametri> listParam = new List<Parametri>();
            List<Parametri> listParamSubRow = new List<Parametri>();
            ProfiloLibretto profL = new ProfiloLibretto();
            List<SaldoLibretto> lstSaldiLibretto = new List<SaldoLibretto>();
            SaldoLibretto saldoLibretto = new SaldoLibretto();
            // An empty saldo gives the fallback balance below a non-null amount.
            saldoLibretto.saldo = "";
            List<MovimentiXLibretto> lstMovimentiXLibretto = new List<MovimentiXLibretto>();
            MovimentiXLibretto movimentiXLibretto = new MovimentiXLibretto();

            if (File.Exists(data))
            {
                listParam = ResponseParser.parseXML(xtr, profL, polisquery);
                if (listParam.Count == 0) { return profL; }
                profL = listParam[0] as ProfiloLibretto;

                xtr = CreaXmlReader(data);
                xtr.ReadToFollowing("subRows", "http://www.netserv.it/QBuilder/types");
                listParamSubRow = ResponseParser.parseXML(xtr, saldoLibretto, polisquery);
                foreach (SaldoLibretto saldo in listParamSubRow)
                {
                    lstSaldiLibretto.Add(saldo);
                }
                listParamSubRow.Clear();

                xtr = CreaXmlReader(data);
                xtr.ReadToFollowing("subRows", "http://www.netserv.it/QBuilder/types");
                xtr.ReadToFollowing("subRows", "http://www.netserv.it/QBuilder/types");
                // Checks that the reader actually stopped on a second section before parsing;
                // otherwise the movement list stays empty.
                if (xtr.LocalName == "subRows")
                {
                    listParamSubRow = ResponseParser.parseXML(xtr, movimentiXLibretto, polisquery);
                }
                else { xtr.Close(); }

                foreach (MovimentiXLibretto mxl in listParamSubRow)
                {
                    lstMovimentiXLibretto.Add(mxl);
                }
                profL.movimentiXLibretto = lstMovimentiXLibretto;
                if (lstSaldiLibretto.Count > 0)
                {
                    profL.saldoLibretto = lstSaldiLibretto[0];
                }
                else
                {
                    profL.saldoLibretto = saldoLibretto;
                }
            }
            return profL;
        }

        /// <summary>
        /// Lot profile: one optional subRows section gives the goods list, which is assigned even
        /// when it is empty.
        /// </summary>
        protected SiecicTypes.ProfiloLotto ParseProfiloLotto(string data)
        {
            XmlTextReader xtr = CreaXmlReader(data);
            List<Parametri> listParam = new List<Parametri>();
            List<Parametri> listParamSubRow = new List<Parametri>();
            SiecicTypes.ProfiloLotto profL = new SiecicTypes.ProfiloLotto();
            List<ElencoBeniXLotto> lstBeniXLotto = new List<ElencoBeniXLotto>();

            if (File.Exists(data))
            {
                listParam = ResponseParser.parseXML(xtr, profL, polisquery);
                if (listParam.Count == 0) { return profL; }
                profL = listParam[0] as SiecicTypes.ProfiloLotto;

                xtr = CreaXmlReader(data);
                xtr.ReadToFollowing("subRows", "http://www.netserv.it/QBuilder/types");
                if (xtr.LocalName == "subRows")
                {
                    listParamSubRow = ResponseParser.parseXML(xtr, new ElencoBeniXLotto(), polisquery);
                }
                else { xtr.Close(); }

                foreach (ElencoBeniXLotto beneXLotto in listParamSubRow)
                {
                    lstBeniXLotto.Add(beneXLotto);
                }
                profL.elencoBeniXlotto = lstBeniXLotto;
            }
            return profL;
        }
    }
}
