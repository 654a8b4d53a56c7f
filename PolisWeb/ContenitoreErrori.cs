using System;
using System.Collections.Generic;
using Utilities.StoricoPw;
using static Utilities.StoricoPw.Commons;

namespace PolisWeb
{
    /// <summary>
    /// Classe di comodo per memorizzare gli errori che possono derivare da una sincronizzazione
    /// </summary>
    public class ContenitoreErrori
    {
        /// <summary>
        /// False until AttivaESvuota is called. AggiungiMexErrore does not check this flag.
        /// </summary>
        private Boolean Attivo;
        /// <summary>
        /// Null until SetServizioCorrente is called. Each message is prefixed with its title.
        /// </summary>
        private Servizio ServizioCorrente;
        private List<string> ListaErrori;
        private void Svuota()
        {
            this.ListaErrori.Clear();
        }

        public ContenitoreErrori()
        {
            this.ListaErrori = new List<string>();
        }

        /// <summary>
        /// Restituisce se l'oggetto è attivo e può raccogliere gli errori
        /// </summary>
        /// <returns>true/false</returns>
        public Boolean IsAttivo()
        {
            return this.Attivo;
        }

        /// <summary>
        /// Restituisce se l'oggetto contiene errori
        /// </summary>
        /// <returns>true/false</returns>
        public Boolean ContieneErrori()
        {
            return this.ListaErrori.Count > 0;
        }

        /// <summary>
        /// Attiva l'oggetto e svuota di precedenti eventuali errori
        /// </summary>
        public void AttivaESvuota()
        {
            this.Attivo = true;
            this.Svuota();
        }

        /// <summary>
        /// Disattiva l'oggetto e svuota di eventuali errori
        /// </summary>
        public void DisattivaESvuota()
        {
            this.Attivo = false;
            this.Svuota();
        }

        /// <summary>
        /// Aggiunge un errore alla lista degli errori, se non è già presente
        /// </summary>
        /// <param name="MessaggioErrore">Il messaggio di errore da aggiungere</param>
        public void AggiungiMexErrore(string MessaggioErrore, Exception ex)
        {
            string titoloServizio = Errore.GetStringaServizioCorrente(this.ServizioCorrente, true);
            // A title of three characters or fewer is treated as no title, and no prefix is added.
            if (titoloServizio.Length <= 3) { titoloServizio = ""; }

            // Duplicates are checked on the prefixed text. The same message under two different
            // services is kept twice.
            string extMessaggioErrore = titoloServizio + MessaggioErrore;

            //Se l'elemento non è già presente allora aggiungo
            if (ListaErrori.Contains(extMessaggioErrore) == false)
            {
                ListaErrori.Add(extMessaggioErrore);
            }

            //Scrivo anche l'errore nel database dello storico interrogazioni
            if (formPolisWeb.AggiornaTuttoRunning && formPolisWeb.InterrogazioneCorrente != null && formPolisWeb.InterrogazioneCorrente.StoricoInterrogazione != null)
                Errore.InsertErroreNelDb(formPolisWeb.InterrogazioneCorrente.StoricoInterrogazione, this.ServizioCorrente, MessaggioErrore, ex, DateTime.Now, formPolisWeb.SincronizzazionePraticheRunning);
        }

        /// <summary>
        /// Lancia il messaggio di errore che compone tutti gli errori presenti nell'oggetto
        /// </summary>
        public void LanciaPopup()
        {
            string strErrori = "Durante la procedura si sono verificati i seguenti problemi:\n";
            // With no errors, no popup is shown.
            if (this.ListaErrori.Count > 0)
            {
                for (int i = 0; i < ListaErrori.Count; i++)
                {
                    strErrori = strErrori + "\n" + ListaErrori[i];
                    //Impongo per non far sfuggire la stringa a video
                    if (i == 14)
                    {
                        strErrori += "\nUlteriori altri errori....";
                        break;
                    }
                }

                System.Windows.Forms.MessageBox.Show(strErrori, "ATTENZIONE", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
            }

        }

        /// <summary>
        /// Permette di settare il servizio corrente, per rendere più chiari gli errori che si verificano
        /// </summary>
        /// <param name="Service">Il servizio corrente</param>
        public void SetServizioCorrente(Servizio Service)
        {
            this.ServizioCorrente = Service;
        }

        /// <summary>
        /// Permette di prendere il servizio corrente, per rendere più chiari gli errori che si verificano
        /// </summary>
        public Servizio GetServizioCorrente()
        {
            return this.ServizioCorrente;
        }



    }



}
