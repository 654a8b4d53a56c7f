/*
 * Shows a fixed-size modal window that names one program section, describes it and states what the
 * installed product type contains. The static launcher builds the form for one Funzione value and
 * waits on ShowDialog until CHIUDI closes it. The constructor fills the heading and the
 * description from that value through ImpostaDescrizione. It then replaces the designer's product
 * text with one chosen from Licenza.GetTipoProdotto. The only other action is the link label,
 * which passes a fixed web address to Process.Start.
 */
using System;
using System.Windows.Forms;
using Utilities;

namespace Utilities.UI
{
    public partial class FormVersioneFree : Form
    {
        #region LAUNCH

        /// <summary>
        /// Entry point for callers. It returns nothing and only comes back after the dialog has
        /// been closed, because ShowDialog runs a modal loop.
        /// </summary>
        public static void LanciaPopupAgendaFree(Funzione Popup)
        {
            FormVersioneFree fVersioneFree = new FormVersioneFree(Popup);
            fVersioneFree.ShowDialog();
        }

        #endregion

        #region METHODS
        
        /// <summary>
        /// Dispose delle risorse
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // InitializeComponent never assigns components here, so it stays null unless designer
            // components are added later; the check keeps Dispose from dereferencing null.
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Costruttore
        /// </summary>
        public FormVersioneFree(Funzione Popup)
        {
            // Must run first, because ImpostaDescrizione and the product branch below write to
            // labels that InitializeComponent creates; before it those fields are null.
            InitializeComponent();

            ImpostaDescrizione(Popup);

            // Receives the form after InitializeComponent has already set its title to the
            // designer value.
            Utilita.CentraTitoloForm(this);

            // Every branch overwrites the designer text of LblGratuita. AgendaFREE and AgendaLite
            // share one text, and any product type other than the four tested clears the label
            // instead of keeping the designer default.
            Licenza.Prodotto prod = Licenza.GetTipoProdotto();
            if (prod == Licenza.Prodotto.AgendaFREE || prod == Licenza.Prodotto.AgendaLite)
                LblGratuita.Text = "Questa versione consente la preparazione ed invio degli atti al sistema Processo Civile Telematico.";
            else if (prod == Licenza.Prodotto.AgendaLantaTo)
                LblGratuita.Text = "Questa versione, riservata all’Associazione Forense Esempio, contiene: Redattore Atti, Modulo Gestione p.e.c., Modulo Notificazioni a mezzo p.e.c.";
            else if (prod == Licenza.Prodotto.AgendaBase)
                LblGratuita.Text = "Questa versione contiene: Redattore Atti, Modulo Gestione p.e.c., Modulo Notificazioni a mezzo p.e.c.";
            else
                LblGratuita.Text = "";
        }

        /// <summary>
        /// Imposta la descrizione del popup in base al menu scelto
        /// </summary>
        private void ImpostaDescrizione(Funzione Popup)
        {
            // Both strings start empty, so a value that matches no case, such as an integer cast
            // to Funzione outside its fifteen members, clears both labels instead of keeping the
            // designer's AGENDA heading. Every declared member has its own case. The heading need
            // not match the member name: Fatturazione shows PARCELLAZIONE, and Pratica shows
            // PRATICHE.
            string descrizione = "";
            string funzionalita = "";
            switch (Popup)
            {
                case Funzione.Agenda:
                    funzionalita = "AGENDA";
                    // The \n forces a line break inside the centred description label.
                    descrizione = "Diario contenente appuntamenti, scadenze, udienze ed altri impegni inseriti dall'utente. \n" +
                                  "Aggiornabile automaticamente con i dati prelevati dai Registri di cancelleria e sincronizzabile con dispositivi mobili mediante Google Calendar";
                    break;
                case Funzione.Rubrica:
                    funzionalita = "RUBRICA";
                    descrizione = "Suddivisa in 7 sezioni contiene le schede anagrafiche di: Clienti, Contropoarti, Avvocati Studio, Avvocati controparte, Collaboratori, Ausiliari e Personali.";
                    break;
                case Funzione.Utilita:
                    funzionalita = "UTILITA'";
                    descrizione = "Sezione di configurazione per il funzionamento del programma in locale ed in rete, Backup e Restore dei dati";
                    break;
                case Funzione.Polisweb:
                    funzionalita = "POLISWEB";
                    descrizione = "Collegamento automatico ai registri di cancelleria degli uffici giudiziari dove si risulta " +
                                  "costituiti, consente l'aggiornamento automatico del diario con scadenze di " +
                                  "termini, date di udienza nonché la creazione ed il costante aggiornamento di " +
                                  "tutti i fascicoli processuali comprensivi dei documenti.";
                    break;
                case Funzione.Google:
                    funzionalita = "SINCRONIZZAZIONE GOOGLE CALENDAR";
                    descrizione = "Impostazione e controllo dei parametri per la sincronizzazione con il Google Calendar tra il Diario ed i dispositivi mobili";
                    break;
                case Funzione.Memoranda:
                    funzionalita = "MEMORANDA";
                    descrizione = "Sezione dedicata alla visualizzazione ed evidenziazione delle attività più importanti in scadenza. L'inclusione nella finestra è effettuata in base ai parametri impostati dall'utente.";
                    break;
                case Funzione.Mail:
                    funzionalita = "GESTIONE EMAIL";
                    descrizione = "Sezione per la gestione della casella P.E.C. dell'utente. " +
                                    "Ricezione automatica delle mail di conferma in seguito al deposito atti e conseguente controllo dell'accettazione degli stessi. Memorizzazione automatica delle mail tra i documenti delle pratiche. Impostazione degli indirizzi dei mittenti da includere nella ricezione automatica (collaboratori, colleghi, uffici giudiziari. Le PEC degli uffici giudiziari abilitati al Processo Telematico sono già implementate)";
                    break;
                case Funzione.Pratica:
                    funzionalita = "PRATICHE";
                    descrizione = "Archivio contenente tutti i fascicoli di studio dell'avvocato, creati dall'utente o importati dai registri di cancelleria. Unitamente alla funzione Polisweb consente di disporre in locale di una copia esatta del fascicolo d'ufficio";
                    break;
                // This entry and DelegaCongiunta set only a heading, which leaves the description
                // label blank.
                case Funzione.PCT_SalvaInRubrica:
                    funzionalita = "IMPORTAZIONE IN RUBRICA";
                    descrizione = "";
                    break;
                case Funzione.DelegaCongiunta:
                    funzionalita = "DELEGA CONGIUNTA";
                    descrizione = "";
                    break;
                case Funzione.UtilitaCalcolando:
                    funzionalita = "CALCOLANDO";
                    descrizione = "Programma per il calcolo della rivalutazione monetaria";
                    break;
                case Funzione.UtilitaArchivi:
                    funzionalita = "ARCHIVI";
                    descrizione = "Sezione che permette di personalizzare le Autorità e le Posizioni processuali (Dati legati alle pratiche)";
                    break;
                case Funzione.UtilitaInattivita:
                    funzionalita = "INATTIVITA'";
                    descrizione = "Sezione che permette di personalizzare i periodi di inattività (Festività, ferie estive, ecc.)";
                    break;
                case Funzione.Notificazioni:
                    funzionalita = "NOTIFICAZIONI";
                    descrizione = "Sezione che permette di gestire le Notificazioni a mezzo P.E.C.";
                    break;
                case Funzione.Fatturazione:
                    funzionalita = "PARCELLAZIONE";
                    descrizione = "Sezione che permette di generare Parcelle, Fatture, gestire Acconti, gestire il Fondo Spese, ecc.";
                    break;
            }
            
            // The labels are assigned after the switch, so every path, including a value with no
            // matching case, writes both exactly once.
            this.LblDescrizione.Text = descrizione;
            this.LblFunzionalita.Text = funzionalita;
        }

        #endregion

        #region CONTROLLI

        #region BTN CHIUDI
        
        private void BtnChiudi_Click(object sender, EventArgs e)
        {
            // Close ends the modal loop started by ShowDialog in LanciaPopupAgendaFree. The
            // designer hides the control box and makes this button the AcceptButton, so clicking
            // it or pressing Enter is the visible way to dismiss the window.
            Close();
        }

        #endregion

        #region LBL LINK SITO

        private void LblLinkSito_Click(object sender, EventArgs e)
        {
            // The address is taken from LinkWeb.PaginaWebSelneRix_IT and handed to Process.Start.
            // Nothing here closes the dialog, which stays open afterwards.
            System.Diagnostics.Process.Start(LinkWeb.PaginaWebSelneRix_IT);
        }
        #endregion

        #endregion

        #region ENUM

        /// <summary>
        /// Selects which heading and description ImpostaDescrizione shows. The switch matches by
        /// member name, not by numeric value.
        /// </summary>
        public enum Funzione
        {
            Agenda,
            Rubrica,
            Polisweb,
            Utilita,
            Google,
            Memoranda,
            Mail,
            Pratica,
            PCT_SalvaInRubrica,
            DelegaCongiunta,
            UtilitaCalcolando,
            UtilitaArchivi,
            UtilitaInattivita,
            Notificazioni,
            Fatturazione
        }
        #endregion
    }
}
