/*
 * Defines the numbered states an invoice record can take, each carrying a Description attribute
 * with its Italian display text; the numbers fit the long Stato field declared in the other part
 * of FattureParcelle.
 */
using System.Data.OleDb;
using System.ComponentModel;
using System.Windows.Forms;

namespace AgendaDatabase
{
    public partial class FattureParcelle
    {
        /// <summary>
        /// Values 1 to 3 step by one and later states step by tens from 30 to 110. Since the enum
        /// values are the numbers themselves, renumbering one changes which state any stored number
        /// maps to.
        /// </summary>
        public enum StatiFattura
        {
            [Description("Modificabile")] Modificabile = 1,
            [Description("Stampa cartacea")] Stampata = 2,
            [Description("Proforma trasformata in fattura")] ProformaTrasformataInFattura = 3,
            [Description("Generato Xml per invio Sdi")] GeneratoXmlSdi = 30,
            [Description("Inviata pec allo Sdi")] InviataSdi = 40,
            [Description("Ricevuta da Sdi")] RicevutaSdi = 50,
            [Description("Scartata da Sdi")] ScartaSdi = 60,
            [Description("Consegnata al Destinatario")] ConsegnataDestinatario = 70,
            [Description("Accettata dal Destinatario")] AccettataDestinatario = 80,
            [Description("Rifiutata dal Destinatario")] RifiutataDestinatario = 90,
            [Description("Decorrenza dei Termini")] DecorrenzaTermini = 100,
            [Description("Trasmessa ma impossibile recapito a destinatario")] ImpossibileRecapitoDestinatario = 110
        }
    }
}
