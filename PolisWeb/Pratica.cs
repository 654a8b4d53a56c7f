/*
 * Builds a flat record of a case file from values already read elsewhere. The constructor copies
 * the fields, composes the holder's name as surname plus name, and splits the combined role
 * number/year with Utilita, retrying once on a string cleaned by WebServicesUtils when parsing
 * throws. Parsing failures are swallowed and leave default values; any other exception shows a
 * warning box and leaves a partly filled object.
 */
using System;
using Utilities;
using PolisWeb;

namespace PolisWeb
{
    public class Pratica
    {
        public int CodPratica;
        public string RiferimentoInterno;
        public int CodTitolare;
        public string NominativoTitolare;
        public string Oggetto;
        public string StatoPolisweb;
        public string NumeroRuolo;
        public int AnnoRuolo;
        public string SubProcedimento;
        public string NumeroAnnoAccorpato;
        public int CodTipologia;
        public string Tipologia;
        public int CodSettore;
        public string Settore;
        public string Registro;
        public int? CodForo;
        public string NomeForo;
        public string Parti;

        /// <summary>
        /// Costruttore primario della classe Pratica, costruisce semplicemente l'oggetto alimentandolo con i parametri passati
        /// </summary>
        public Pratica(int CodPratica, string RiferimentoInterno,
                       int CodTitolare, string NomeTitolare, string CognomeTitolare,
                       string Oggetto, string StatoPolisweb,
                       string NumeroAnnoRuoloAccorpati, string SubProcedimento,
                       int CodTipologia, string Tipologia,
                       int CodSettore, string Settore,
                       string Registro, string NomeForo, int? CodForo,
                       string Parti)
        {
            try
            {
                this.CodPratica = CodPratica;
                this.RiferimentoInterno = RiferimentoInterno;
                this.CodTitolare = CodTitolare;
                // Concatenation treats a null part as empty, so a missing surname gives a name
                // with a leading space.
                this.NominativoTitolare = CognomeTitolare + " " + NomeTitolare;
                this.Oggetto = Oggetto;
                this.StatoPolisweb = StatoPolisweb;

                // Stored exactly as passed, before any cleaning done below.
                this.NumeroAnnoAccorpato = NumeroAnnoRuoloAccorpati;

                //Aggiungo il parsing di Numero e anno di ruolo
                try
                {
                    // If extraction throws, the string is cleaned and tried once more; a second
                    // failure leaves NumeroRuolo null.
                    this.NumeroRuolo = Utilita.EstraiNumeroRuolo(NumeroAnnoRuoloAccorpati);
                }
                catch
                {
                    try 
		                {	        
                        // The cleaned string replaces the parameter, so the year extraction below
                        // starts from it instead of the original.
                        NumeroAnnoRuoloAccorpati = WebServicesUtils.PulisciAnnoNumeroAccorpati(NumeroAnnoRuoloAccorpati);
                        this.NumeroRuolo = Utilita.EstraiNumeroRuolo(NumeroAnnoRuoloAccorpati);
		                }
		                catch{}
                    
                }
                try
                {
                    // AnnoRuolo remains 0 when both attempts throw.
                    this.AnnoRuolo = Utilita.EstraiAnnoRuolo(NumeroAnnoRuoloAccorpati);
                }
                catch 
                {
                    try 
		                {	        
                        // When the number step already cleaned the string, this cleans that result
                        // a second time.
                        NumeroAnnoRuoloAccorpati = WebServicesUtils.PulisciAnnoNumeroAccorpati(NumeroAnnoRuoloAccorpati);
                        this.AnnoRuolo = Utilita.EstraiAnnoRuolo(NumeroAnnoRuoloAccorpati);
		                }
		                catch{}
                }
                

                
                // Null or empty both become an empty string, so SubProcedimento is not null after
                // construction.
                if (string.IsNullOrEmpty(SubProcedimento))
                {
                    this.SubProcedimento = "";
                }
                else
                {
                    this.SubProcedimento = SubProcedimento;
                }


                this.CodTipologia = CodTipologia;
                this.Tipologia = Tipologia;
                this.CodSettore = CodSettore;
                this.Settore = Settore;
                this.Registro = Registro;
                this.CodForo = CodForo;
                this.NomeForo = NomeForo;
                this.Parti = Parti;
            }
            catch (Exception ex)
            {
                // The message is the only report: the constructor returns normally and the caller
                // gets the object with the fields set so far.
                System.Windows.Forms.MessageBox.Show("Errore nella visualizzazione di una pratica\n\nEccezione: " + ex.Message, "ERRORE", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
            }
        }
    }
}
