using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Windows.Forms;

namespace Utilities
{
    /// <summary>
    /// Classe che rappresenta un singolo avviso relativo a una segnalzione disservizio 
    /// </summary>
    public partial class AvvisoDisservizio
    {
        public string Sistema;
        public DateTime DataInizio;
        public DateTime? DataFineDisservizio; /*Quando il disservizio non è ancora finito questo campo è vuoto, 
        infatti se non la status in risoluzione, significa che dovrà comunque finire.*/
        public string Note;

        public AvvisoDisservizio(string Sistema, DateTime DataInizio, DateTime? DataFineDisservizio, string Note)
        {
            this.Sistema = Sistema;
            this.DataInizio = DataInizio;
            this.DataFineDisservizio = DataFineDisservizio;
            this.Note = Note;
        }

        /// <summary>
        /// Fills Segnalazione.Avvisi from the district XML, one notice per Fermi/Fermo node. Avvisi
        /// is assigned only after every node is read, so on any error it stays as it was.
        /// </summary>
        public static void ParseAvvisiDistretto(string XmlDistretto, DisservizioDistretto Segnalazione)
        {
            try
            {
                XmlDocument Documento = new XmlDocument();
                Documento.LoadXml(XmlDistretto);

                XmlNodeList ElencoAvvisi = Documento.SelectNodes("//Fermi/Fermo");

                List<AvvisoDisservizio> ElencoAvvisiNuovo = new List<AvvisoDisservizio>(ElencoAvvisi.Count);
                foreach (XmlNode AvvisoNodo in ElencoAvvisi)
                {
                    // A missing sistema, dataora_dal or note attribute throws and makes the whole
                    // file fail.
                    string Sistema = AvvisoNodo.Attributes["sistema"].Value;
                    string DataDal = AvvisoNodo.Attributes["dataora_dal"].Value;
                    string DataAl = AvvisoNodo.Attributes["dataora_al"] != null ? AvvisoNodo.Attributes["dataora_al"].Value : null; //In caso di disservizio non terminato non ci sarà un valore 'AL' proveniente dal ministero
                    /*Questo perchè mi preme far partire i grafici gli avvisi dal giorno stesso in cui è cominciato il disserrvizio, ma se il ministero
                    mi porta 24 di ora, io non mi trovo nulla. Quindi cambio a istante zero, il giorno dopo.*/
                    DataDal = DataDal.ReplaceIgnoreCase("24:00:00", "00:00:00");
                    // DataAl is null when the notice is still open.
                    if (DataAl != null)
                        DataAl = DataAl.ReplaceIgnoreCase("24:00:00", "00:00:00");
                    string Note = AvvisoNodo.Attributes["note"].Value;

                    ElencoAvvisiNuovo.Add(new AvvisoDisservizio(Sistema, Convert.ToDateTime(DataDal), DataAl == null ? (DateTime?)null : Convert.ToDateTime(DataAl), Note));
                }

                Segnalazione.Avvisi = ElencoAvvisiNuovo;
            }
            catch (Exception es)
            {
                GestioneErrori.WriteLogError(VarUtilities.LogType.SegnalazioneInterruzioni_Parser, es, false);
                if (Utilita.sonoInDebug())
                {
                    MessageBox.Show("AVVISO PER PROGRAMMATORI: Errore nel parsing di un file di segnalazione disservizi ministeriali:\n" + Segnalazione.GetNomeFileXml());
                }
            }
        }
    }
}
