using System;
using System.Collections.Generic;
using System.Linq;

namespace Utilities
{
    /// <summary>
    /// La natura giuridica di un soggetto (AnagraficaUtente.NaturaGiuridica, tre lettere): persona fisica,
    /// società o ente. L'elenco per le combo è VarUtilities.NatureGiuridiche.
    /// </summary>
    public class NaturaGiuridica
    {
        public enum Tipo { PersonaFisica, PG_Societa, PG_Ente }

        public static readonly NaturaGiuridica NatGiur_PFI = new NaturaGiuridica("PFI", "Persona fisica", Tipo.PersonaFisica);
        public static readonly NaturaGiuridica NatGiur_SOC = new NaturaGiuridica("SOC", "Società", Tipo.PG_Societa);
        public static readonly NaturaGiuridica NatGiur_ENP = new NaturaGiuridica("ENP", "Ente", Tipo.PG_Ente);

        public static List<NaturaGiuridica> Elenco
        {
            get { return new List<NaturaGiuridica> { NatGiur_PFI, NatGiur_SOC, NatGiur_ENP }; }
        }

        public string Codice { get; private set; }
        public string Descrizione { get; private set; }
        public Tipo TipoNatura { get; private set; }

        private NaturaGiuridica(string Codice, string Descrizione, Tipo TipoNatura)
        {
            this.Codice = Codice; this.Descrizione = Descrizione; this.TipoNatura = TipoNatura;
        }

        /// <summary>La natura con quel codice; un codice vuoto o sconosciuto dà la persona fisica.</summary>
        public static NaturaGiuridica GetBySigla(string Sigla)
        {
            return Elenco.FirstOrDefault(n => n.Codice.Equals((Sigla ?? "").Trim(), StringComparison.OrdinalIgnoreCase)) ?? NatGiur_PFI;
        }

        /// <summary>Un codice vuoto vale persona fisica.</summary>
        public static bool IsPersonaFisica(string Sigla)
        {
            return GetBySigla(Sigla).TipoNatura == Tipo.PersonaFisica;
        }

        public bool IsPersonaFisica()
        {
            return TipoNatura == Tipo.PersonaFisica;
        }

        public static bool IsSocieta(string Sigla)
        {
            return GetBySigla(Sigla).TipoNatura == Tipo.PG_Societa;
        }

        public static bool IsEnte(string Sigla)
        {
            return GetBySigla(Sigla).TipoNatura == Tipo.PG_Ente;
        }

        /// <summary>Dalla descrizione (come negli elenchi dell'atto): vuota vale persona fisica.</summary>
        public static bool IsPersonaFisicaFromDescrizione(string Descrizione)
        {
            return string.IsNullOrWhiteSpace(Descrizione) || Descrizione.Trim().Equals(NatGiur_PFI.Descrizione, StringComparison.OrdinalIgnoreCase);
        }

        public override string ToString()
        {
            return Descrizione;
        }
    }
}
