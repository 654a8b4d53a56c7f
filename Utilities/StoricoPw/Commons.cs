using System;
using System.Drawing;

namespace Utilities.StoricoPw
{
    /// <summary>
    /// Tipi e helper comuni dello storico Polisweb: servizi interrogati, operazioni registrate, confronti e colori
    /// del riepilogo (verde inserito, blu aggiornato, rosso eliminato o errore, nero nessuna operazione).
    /// I valori delle enum sono salvati come numeri nelle tabelle StoricoPw*: nuovi valori solo in fondo.
    /// </summary>
    public static class Commons
    {
        public enum Servizio : short
        {
            Agenda, RicercaScadenze, DocumentiFascicolo, DownloadDocumenti, DownloadAllegati, DownloadDocumento, StoricoFascicolo,
            ProfiloFascicolo, RicercaFascicolo, RicercaFascicoloPerNumero, AbbinamentoPartiPratica, ElencoParti, ProfiloParte,
            ProfiloParteRicercaCivile03, UdienzaCivileAle02, ElencoIncarichi, ProfiloIncarico, ElencoPendenze, ProfiloPendenza,
            ElencoLibretti, ProfiloLibretto, ElencoLotti, ProfiloLotto, ElencoBeniImmobili, ElencoBeniMobili, ElencoSpese,
            ElencoStatoPassivo, ElencoInsinuazioni, EstraiProfiloDocumento, EstraiMasterDetailAtto, RicercaAtti,
            ELENCO_PARTI_FASCICOLO_SIGP_REQUEST, ELENCO_PARTI_FASCICOLO_SIGP_REPLY,
            CASSAZIONE_PARTI, CASSAZIONE_RICORRENTI, CASS_CIVILE_AUTORITA, CASS_CIVILE_CONTRORICORSO, CASS_CIVILE_DIFENSORI_RICORSO,
            CASS_CIVILE_ELENCO_MEMORIE, CASS_CIVILE_LOCALITA, CASS_CIVILE_NOTIFICHE_DA_RITIRARE, CASS_CIVILE_RICERCA_PRATICA,
            CASS_CIVILE_RICORSI_105GG, CASS_CIVILE_SEZIONI, CASS_PENALE_AUTORITA, CASS_PENALE_ELENCO_RESTITUZIONI,
            CASS_PENALE_ESITO_RICORSO, CASS_PENALE_LOCALITA, CASS_PENALE_NOTIFICHE_DA_RITIRARE, CASS_PENALE_PARTI_DIFENSORI,
            CASS_PENALE_PROVVEDIMENTI_IMPUGNATI, CASS_PENALE_RICORSO, CASS_PENALE_SEZIONI, CASS_PENALE_UDIENZE_RICORSO
        }

        /// <summary>Operazione su pratica, foro, eventi e documenti; 0 = nessun dato.</summary>
        public enum Operazione : short { Insert = 1, Modificata = 2 }

        /// <summary>Operazione su una parte; 0 = nessuna ancora registrata.</summary>
        public enum OperazioneParti : short { Nessuna = 0, AbbinamentoPratica = 1, InsertAndAbbinamento = 2, Update = 3, Delete = 4, UpdateError = 5 }

        /// <summary>Esito della sincronizzazione di un fascicolo.</summary>
        public enum OperazioneFascicolo : short { Insert = 1, Update = 2, UpdateParzialePerchèDefinita = 3, SaltataPerchèNuova = 4 }

        public enum OperazioneScadenza : short { ConInserimento = 1, NulleEranoCoincidenzaParziale = 2 }

        /// <summary>PraticaDati.ValoreIndeterminato; 0 (NULL sul database) = non indicato.</summary>
        public enum ValoreIndeterminatoPratica : short { Determinato = 1, Indeterminato = 2, Rilevante = 3 }

        public static readonly Color COLORE_VERDE = Color.Green;
        public static readonly Color COLORE_BLU = Color.Blue;
        public static readonly Color COLORE_ROSSO = Color.Red;
        public static readonly Color COLORE_NERO = Color.Black;

        public const string SIMBOLO_VUOTO = "Ø";

        public static ValoreIndeterminatoPratica GetValoreIndeterminato(object ValoreDb)
        {
            return ValoreDb == null || ValoreDb == DBNull.Value ? 0 : (ValoreIndeterminatoPratica)Convert.ToInt16(ValoreDb);
        }

        /// <summary>Null e stringa vuota sono uguali; con IgnoraMaiuscoleESpazi il confronto non bada a maiuscole e spazi ai lati.</summary>
        public static bool StringheUguali(string Prima, string Dopo, bool IgnoraMaiuscoleESpazi = false)
        {
            Prima = Prima ?? ""; Dopo = Dopo ?? "";
            if (IgnoraMaiuscoleESpazi)
                return string.Equals(Prima.Trim(), Dopo.Trim(), StringComparison.OrdinalIgnoreCase);
            return Prima == Dopo;
        }

        public static bool DateUguali(DateTime? Prima, DateTime? Dopo)
        {
            return Prima.HasValue == Dopo.HasValue && (!Prima.HasValue || Prima.Value == Dopo.Value);
        }

        /// <summary>Il testo, o il simbolo di vuoto se manca.</summary>
        public static string GetStringOrEmptySimbol(string Testo)
        {
            return string.IsNullOrWhiteSpace(Testo) ? SIMBOLO_VUOTO : Testo;
        }

        public static string GetNumeroAnnoSubAccorpato(string NumeroRuolo, int AnnoRuolo, string SubProcedimento)
        {
            return Utilita.GetNumeroRuoloAccorpato(AnnoRuolo.ToString(), NumeroRuolo, SubProcedimento);
        }

        public static Color GetColore(Operazione Op)
        {
            switch (Op)
            {
                case Operazione.Insert: return COLORE_VERDE;
                case Operazione.Modificata: return COLORE_BLU;
                default: return COLORE_NERO;
            }
        }

        /// <summary>UpdateError colora anche il gruppo di parti con operazioni diverse.</summary>
        public static Color GetColore(OperazioneParti Op)
        {
            switch (Op)
            {
                case OperazioneParti.AbbinamentoPratica:
                case OperazioneParti.InsertAndAbbinamento: return COLORE_VERDE;
                case OperazioneParti.Update:
                case OperazioneParti.UpdateError: return COLORE_BLU;
                case OperazioneParti.Delete: return COLORE_ROSSO;
                default: return COLORE_NERO;
            }
        }

        public static Color GetColore(OperazioneFascicolo Op, bool ContieneModifiche)
        {
            if (!ContieneModifiche) return COLORE_NERO;
            switch (Op)
            {
                case OperazioneFascicolo.Insert: return COLORE_VERDE;
                case OperazioneFascicolo.Update:
                case OperazioneFascicolo.UpdateParzialePerchèDefinita: return COLORE_BLU;
                default: return COLORE_NERO;
            }
        }
    }
}
