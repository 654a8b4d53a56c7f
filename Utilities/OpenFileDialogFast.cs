using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace Utilities
{
    /// <summary>
    /// Crea le finestre di scelta file con i filtri dei tipi di file che l'Agenda tratta.
    /// </summary>
    public static class OpenFileDialogFast
    {
        public enum TipoFile { Pdf, P7m, Rtf, Email, Documento, TuttiIfile, AllByDispositivo }

        /// <summary>Le estensioni (senza punto) di ciascun tipo; TuttiIfile non ne ha: vale qualsiasi file.</summary>
        private static string[] GetEstensioni(TipoFile Tipo)
        {
            switch (Tipo)
            {
                case TipoFile.Pdf: return new[] { "pdf" };
                case TipoFile.P7m: return new[] { "p7m" };
                case TipoFile.Rtf: return new[] { "rtf" };
                case TipoFile.Email: return new[] { "eml", "msg" };
                case TipoFile.Documento: return new[] { "pdf", "doc", "docx", "odt", "rtf", "txt" };
                // I formati che le specifiche tecniche del processo telematico ammettono per gli allegati.
                case TipoFile.AllByDispositivo: return new[] { "pdf", "p7m", "rtf", "txt", "jpg", "jpeg", "gif", "tif", "tiff", "xml", "eml", "msg", "zip", "rar", "arj" };
                default: return new string[0];
            }
        }

        private static string GetDescrizione(TipoFile Tipo)
        {
            switch (Tipo)
            {
                case TipoFile.Pdf: return "Documenti PDF";
                case TipoFile.P7m: return "File firmati digitalmente (CAdES)";
                case TipoFile.Rtf: return "Documenti RTF";
                case TipoFile.Email: return "Messaggi e-mail";
                case TipoFile.Documento: return "Documenti";
                case TipoFile.AllByDispositivo: return "File ammessi nel deposito telematico";
                default: return "Tutti i file";
            }
        }

        public static bool TutteLeEstensioniAccettate(List<TipoFile> Tipi)
        {
            return Tipi == null || Tipi.Count == 0 || Tipi.Contains(TipoFile.TuttiIfile);
        }

        /// <summary>Le estensioni dei tipi, senza doppioni, con o senza il punto davanti.</summary>
        public static List<string> GetEstensioniComprese(List<TipoFile> Tipi, bool ConPunto)
        {
            return Tipi.SelectMany(GetEstensioni).Distinct().Select(e => ConPunto ? "." + e : e).ToList();
        }

        /// <summary>L'estensione (con o senza punto) è fra quelle dei tipi? Con TuttiIfile lo è sempre.</summary>
        public static bool IsEstensioneConsentita(List<TipoFile> Tipi, string Estensione)
        {
            if (TutteLeEstensioniAccettate(Tipi)) return true;
            string SenzaPunto = (Estensione ?? "").TrimStart('.');
            return GetEstensioniComprese(Tipi, false).Contains(SenzaPunto, StringComparer.OrdinalIgnoreCase);
        }

        /// <summary>La cartella "Computer" di Windows; altrove la cartella dell'utente.</summary>
        public static string GetInitialDirectory_RisorseDelComputer()
        {
            return Environment.OSVersion.Platform == PlatformID.Win32NT
                ? "::{20D04FE0-3AEA-1069-A2D8-08002B30309D}"
                : Environment.GetFolderPath(Environment.SpecialFolder.UserProfile);
        }

        /// <summary>
        /// La finestra con un filtro per tutti i tipi insieme, uno per tipo e (se non già compreso) "Tutti i file".
        /// </summary>
        public static OpenFileDialog Create(List<TipoFile> Tipi, bool SelezioneMultipla, string Titolo, string CartellaIniziale = "", int IndiceFiltro = 0, string NomeFile = "")
        {
            List<string> Filtri = new List<string>();
            List<TipoFile> ConEstensioni = Tipi.Where(t => GetEstensioni(t).Length > 0).Distinct().ToList();
            if (ConEstensioni.Count > 1)
                Filtri.Add("Tutti i tipi ammessi|" + string.Join(";", GetEstensioniComprese(ConEstensioni, false).Select(e => "*." + e)));
            foreach (TipoFile Tipo in ConEstensioni)
                Filtri.Add(GetDescrizione(Tipo) + "|" + string.Join(";", GetEstensioni(Tipo).Select(e => "*." + e)));
            if (TutteLeEstensioniAccettate(Tipi))
                Filtri.Add("Tutti i file|*.*");

            OpenFileDialog Dialog = new OpenFileDialog
            {
                Filter = string.Join("|", Filtri),
                FilterIndex = IndiceFiltro + 1,
                Multiselect = SelezioneMultipla,
                Title = Titolo,
                FileName = NomeFile ?? "",
                CheckFileExists = true,
                RestoreDirectory = true
            };
            if (!string.IsNullOrEmpty(CartellaIniziale))
                Dialog.InitialDirectory = CartellaIniziale;
            return Dialog;
        }
    }
}
