using System;
using System.Collections.Generic;
using System.Linq;

namespace Utilities
{
    /// <summary>Un avvocato dello studio: dati anagrafici, PEC e ordine di appartenenza.</summary>
    public class Avvocato : VarUtilities.UtenteAgenda
    {
        public string EmailPEC { get; private set; }
        public OrdineAvvocato Ordine { get; private set; }
        /// <summary>"Cognome Nome".</summary>
        public string Nominativo { get { return CognomeNome; } }
        /// <summary>"Cognome Nome  [pec]".</summary>
        public string NominativoAndPEC { get { return CognomeNome + "  [" + EmailPEC + "]"; } }
        /// <summary>Firma l'atto principale del deposito (spunta della lista dei firmatari).</summary>
        public bool IsFirmatarioAttoPrinc { get; set; }

        public Avvocato(int CodUtente, string Nome, string Cognome, string CodiceFiscale, string EmailPEC, OrdineAvvocato Ordine)
            : base(CodUtente, Nome, Cognome, CodiceFiscale, "")
        {
            this.EmailPEC = EmailPEC ?? "";
            this.Ordine = Ordine;
        }

        /// <summary>C'è nell'elenco un avvocato con questo codice fiscale (senza badare a maiuscole e spazi)?</summary>
        public static bool IsCodiceFiscalePresente(string CodiceFiscale, List<Avvocato> Avvocati)
        {
            string Cercato = (CodiceFiscale ?? "").Trim();
            return Avvocati.Any(a => (a.CodiceFiscale ?? "").Trim().Equals(Cercato, StringComparison.OrdinalIgnoreCase));
        }
    }
}
