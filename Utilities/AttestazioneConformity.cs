using System;

namespace Utilities
{
    /// <summary>
    /// Builds the pieces of text for certificates of conformity. Missing data is shown as "...".
    /// </summary>
    public static class AttestazioneConformità
    {
        public const string puntini = "...";

        /// <summary>
        /// Ritorna il luogo dove l'utente specificato ha lo studio legale (esegue il controllo nella tabella anagraficaUtente)<br/>
        /// Controlla prima se esiste Citta_Ufficio, poi Città e infine Citta_Altro. Se nessuna delle tre è valida, ritorna una stringa vuota
        /// </summary>
        public static string GetLuogo(long CodUtenteAvvocatoFirmatario)
        {
            // Only the first row is read. The blank check is applied after Trim, so a value made
            // only of spaces counts as missing.
            var query = "SELECT TOP 1 Citta_Ufficio, Citta, Citta_Altro FROM AnagraficaUtente WHERE CodUtente = " + CodUtenteAvvocatoFirmatario;
            var dt = DbUtils.RiempiDataTable(VariabiliGlobali.strPathDatabaseAgenda, query, null, false);
            if (dt.Rows.Count > 0)
            {
                var cittaUfficio = dt.Rows[0]["Citta_Ufficio"].ToString().Trim();
                if (!string.IsNullOrWhiteSpace(cittaUfficio)) { return cittaUfficio; }

                var citta = dt.Rows[0]["Citta"].ToString().Trim();
                if (!string.IsNullOrWhiteSpace(citta)) { return citta; }

                var cittaAltro = dt.Rows[0]["Citta_Altro"].ToString().Trim();
                if (!string.IsNullOrWhiteSpace(cittaAltro)) { return cittaAltro; }
            }
            return "";
        }

        /// <summary>
        /// Come luogo data nell'ordine specificato dal parametro<br/>
        /// Se il luogo non ci fosse, ritorna solo la data formattata
        /// </summary>
        public static string GetDataLuogo(long CodUtenteAvvocatoFirmatario, bool PrimaLuogoPoiData = false)
        {
            // Example with luogo "Roma": "Roma, <data>" if PrimaLuogoPoiData is true, otherwise
            // "<data>, Roma". With no luogo only the date is returned, with no separator.
            string luogo = GetLuogo(CodUtenteAvvocatoFirmatario);
            string data = GetDataDiOggi();
            if (PrimaLuogoPoiData)
            {
                return luogo + (!string.IsNullOrWhiteSpace(luogo) ? ", " : "") + data;
            }
            else
            {
                return data + (!string.IsNullOrWhiteSpace(luogo) ? ", " + luogo : "");
            }
        }

        /// <summary>
        /// Come GetDataLuogo, ma ritorna sempre il luogo prima della data (se ci fosse)
        /// </summary>
        public static string GetLuogoData(long CodUtenteAvvocatoFirmatario)
        {
            return GetDataLuogo(CodUtenteAvvocatoFirmatario, true);
        }

        /// <summary>
        /// Ritorna la stringa composta con "Avv. " + Nome + " " + Cognome
        /// </summary>
        public static string GetCognomeNomeAvvocato(Avvocato AvvocatoFirmatario)
        {
            return "Avv. " + AvvocatoFirmatario.Nome + " " + AvvocatoFirmatario.Cognome;
        }

        public static string GetOrdineAvvocato(Avvocato AvvocatoFirmatario)
        {
            // An advocate with no Ordine gets "...".
            return (AvvocatoFirmatario.Ordine == null) ? puntini : AvvocatoFirmatario.Ordine.Descrizione;
        }

        /// <summary>
        /// Ritorna la stringa composta con Nominativo + CodiceFiscale
        /// </summary>
        public static string GetAnagraficaAvvocato(Avvocato AvvocatoFirmatario)
        {
            // Only an empty string is replaced by "...". A null or blank CodiceFiscale is written
            // as it is. The result always ends with a space.
            return AvvocatoFirmatario.Nome + " " + AvvocatoFirmatario.Cognome + " - C.F. " + ((AvvocatoFirmatario.CodiceFiscale == "") ? puntini : AvvocatoFirmatario.CodiceFiscale) + " ";
        }

        /// <summary>
        /// Cerca il nominativo del cliente nell'anagrafica e ritorna la stringa contenente COGNOME NOME
        /// </summary>
        /// <param name="InserisciCodiceFiscale">Se true, inserisce il cod. fiscale del cliente alla fine della stringa - separato dal nominativo da " - CF: "</param>
        public static string GetNominativoClienteAttivo(long CodPratica, bool InserisciCodiceFiscale = true)
        {
            // Uses the first client marked as owner of the case. If there is none the query
            // returns no rows and the method returns "...".
            var sql = "SELECT (Cognome + ' ' + Nome) AS Nominativo, CodiceFiscale FROM AnagraficaUtente WHERE CodUtente = (SELECT TOP 1 CodUtente FROM LinkParti WHERE CodPratica = " + CodPratica + " AND CodTipoUtente = " + (short)VariabiliGlobali.TipoUtente.Cliente + " AND IntestatarioPratica = 1) ORDER BY Cognome, Nome ASC";
            var dt = DbUtils.RiempiDataTable(VariabiliGlobali.strPathDatabaseAgenda, sql, null, false);
            if (dt.Rows.Count == 0) { return puntini; }

            var nominativo = dt.Rows[0]["Nominativo"].ToString();
            var cf = dt.Rows[0]["CodiceFiscale"].ToString();

            if (InserisciCodiceFiscale && !string.IsNullOrWhiteSpace(cf))
            {
                nominativo += " - CF: " + cf;
            }

            return nominativo;
        }

        /// <summary>
        /// Ritorna un testo composto dal numero ruolo, dal nome del foro di appartenenza, da un "-" e da una eventuale "Sez. " + sezione<br/>
        /// In caso di mancanza di dati specifici, sostituisce con puntini ("...")
        /// </summary>
        /// <param name="NomeForoPrimaDelNRG">Imposta se il nome del foro viene inserito prima o dopo il numero ruolo. Se true, prima di "NRG..."</param>
        /// <param name="InserisciSuffissoSezione">Imposta se inserire il prefisso "Sez. " prima della sezione</param>
        public static string GetNumeroRuoloAndUfficio(long CodPratica, bool NomeForoPrimaDelNRG, bool InserisciSuffissoSezione)
        {
            // Only the first active court record of the case is used.
            var sql = "SELECT TOP 1 CodForo, NumeroRuolo, Sezione FROM ForoPratica WHERE CodPratica = " + CodPratica + " AND Attivo = 1";
            var dt = DbUtils.RiempiDataTable(VariabiliGlobali.strPathDatabaseAgenda, sql, null, false);
            if (dt.Rows.Count == 0) { return puntini; }

            //Numero ruolo
            var numroRuolo = dt.Rows[0]["NumeroRuolo"].ToString();

            //Foro
            var foro = "";
            if (dt.Rows[0]["CodForo"] != DBNull.Value)
            {
                // A code that matches no office leaves foro empty.
                var ufficio = Codifica.UfficioGiudiziario.getFromID(Convert.ToInt32(dt.Rows[0]["CodForo"]));
                if (ufficio != null) { foro = ufficio.Nome; }
            }

            //Sezione
            var sezione = dt.Rows[0]["Sezione"].ToString().Trim();
            // For example, "lavoro" with the prefix becomes " - Sez. Lavoro". A blank section adds
            // nothing.
            if (!string.IsNullOrWhiteSpace(sezione)) { sezione = " - " + (InserisciSuffissoSezione ? "Sez. " : "") + sezione.CapitalizeEveryWord(true); }

            if (NomeForoPrimaDelNRG)
            {
                // Example: "Milano - Sez. Lavoro   NRG: 123". Trim removes the leading spaces when
                // foro and sezione are empty.
                return (foro + sezione + (!string.IsNullOrWhiteSpace(numroRuolo) ? "   NRG: " + numroRuolo : "")).Trim();
            }
            else
            {
                // Example: "123 del Milano - Sez. Lavoro". This form is not trimmed and prints
                // "del" even when foro is empty.
                return numroRuolo + " del " + foro + sezione;
            }
        }

        public static string GetDataDiOggi()
        {
            // Short date pattern of the current culture.
            return System.DateTime.Today.ToString("d");
        }
    }
}
