using System;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Utilities.Codifica;

namespace Utilities
{
    /// <summary>Calcolo e verifica del codice fiscale delle persone fisiche e verifica della partita IVA.</summary>
    public static class CodiceFiscale
    {
        private const string Mesi = "ABCDEHLMPRST";
        private const string Vocali = "AEIOU";
        // Valori dei caratteri in posizione dispari (1ª, 3ª, …) per il carattere di controllo: cifre e lettere A-Z.
        private static readonly int[] ValoriDispari = { 1, 0, 5, 7, 9, 13, 15, 17, 19, 21, 2, 4, 18, 20, 11, 3, 6, 8, 12, 14, 16, 10, 22, 25, 24, 23 };
        // Le cifre che sostituiscono i numeri nei codici omocodici.
        private const string CifreOmocodia = "LMNPQRSTUV";

        /// <summary>
        /// Il codice fiscale di una persona nata nel comune (o nello stato estero, provincia "EE") indicato.
        /// </summary>
        public static string CalcolaCodiceFiscale(string Nome, string Cognome, DateTime DataNascita, char Sesso, string LuogoNascita, string SiglaProvincia)
        {
            StringBuilder cf = new StringBuilder();
            cf.Append(CodificaCognome(Cognome));
            cf.Append(CodificaNome(Nome));
            cf.Append((DataNascita.Year % 100).ToString("00"));
            cf.Append(Mesi[DataNascita.Month - 1]);
            cf.Append((DataNascita.Day + (char.ToUpperInvariant(Sesso) == 'F' ? 40 : 0)).ToString("00"));
            string Comune = ComuniEStati.getCodiceComune(SiglaProvincia, LuogoNascita);
            if (string.IsNullOrEmpty(Comune))
                throw new ArgumentException("Codice catastale non trovato per " + LuogoNascita + " (" + SiglaProvincia + ")");
            cf.Append(Comune.ToUpperInvariant());
            cf.Append(CarattereDiControllo(cf.ToString()));
            return cf.ToString();
        }

        private static string SoloLettere(string Testo)
        {
            string SenzaAccenti = new string((Testo ?? "").Normalize(NormalizationForm.FormD)
                .Where(c => CharUnicodeInfo.GetUnicodeCategory(c) != UnicodeCategory.NonSpacingMark).ToArray());
            return new string(SenzaAccenti.ToUpperInvariant().Where(c => c >= 'A' && c <= 'Z').ToArray());
        }

        private static string CodificaCognome(string Cognome)
        {
            string s = SoloLettere(Cognome);
            string Consonanti = new string(s.Where(c => !Vocali.Contains(c)).ToArray());
            string VocaliTrovate = new string(s.Where(c => Vocali.Contains(c)).ToArray());
            return (Consonanti + VocaliTrovate + "XXX").Substring(0, 3);
        }

        /// <summary>Con quattro o più consonanti si prendono la prima, la terza e la quarta.</summary>
        private static string CodificaNome(string Nome)
        {
            string s = SoloLettere(Nome);
            string Consonanti = new string(s.Where(c => !Vocali.Contains(c)).ToArray());
            if (Consonanti.Length >= 4)
                return "" + Consonanti[0] + Consonanti[2] + Consonanti[3];
            string VocaliTrovate = new string(s.Where(c => Vocali.Contains(c)).ToArray());
            return (Consonanti + VocaliTrovate + "XXX").Substring(0, 3);
        }

        /// <summary>Il carattere di controllo dei primi 15 caratteri.</summary>
        private static char CarattereDiControllo(string Primi15)
        {
            int Somma = 0;
            for (int i = 0; i < 15; i++)
            {
                char c = Primi15[i];
                int Indice = char.IsDigit(c) ? c - '0' : c - 'A';
                Somma += i % 2 == 0 ? ValoriDispari[Indice] : Indice;
            }
            return (char)('A' + Somma % 26);
        }

        /// <summary>
        /// Con IsCodiceFiscale verifica un codice fiscale di persona fisica (16 caratteri, anche omocodico, con il
        /// carattere di controllo giusto); altrimenti una partita IVA (11 cifre con la cifra di controllo giusta).
        /// </summary>
        public static bool VerificaCFPIva(this string Codice, bool IsCodiceFiscale)
        {
            string c = (Codice ?? "").Trim().ToUpperInvariant();
            if (IsCodiceFiscale)
            {
                string Cifra = "[0-9" + CifreOmocodia + "]";
                if (!Regex.IsMatch(c, "^[A-Z]{6}" + Cifra + "{2}[" + Mesi + "]" + Cifra + "{2}[A-Z]" + Cifra + "{3}[A-Z]$"))
                    return false;
                return CarattereDiControllo(c) == c[15];
            }
            if (!Regex.IsMatch(c, "^[0-9]{11}$"))
                return false;
            int Somma = 0;
            for (int i = 0; i < 11; i++)
            {
                int d = c[i] - '0';
                if (i % 2 == 1) { d *= 2; if (d > 9) d -= 9; }
                Somma += d;
            }
            return Somma % 10 == 0;
        }
    }
}
