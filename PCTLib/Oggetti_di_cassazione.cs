using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using System.Windows.Forms;
using Utilities;
using System.IO;
using System.Linq;

namespace PCTLib
{
    /// <summary>
    /// Rappresenta una categoria, in genere riferita a una branca o sezione del diritto
    /// </summary>
    public class CategoriaCassazione
    {
        public string Nome;
        public List<MateriaCassazione> Materie;

        public CategoriaCassazione(string Nome)
        {
            this.Nome = Nome;
        }
    }

    /// <summary>
    /// Rappresenta la materia contenuta in una determinata branca o sezione del diritto
    /// </summary>
    public class MateriaCassazione
    {
        public short Codice;
        public string Nome;
        public CategoriaCassazione Categoria;
        public List<OggettoCassazione> Oggetti;

        public MateriaCassazione(short Codice, string Nome, CategoriaCassazione CategoriaDiAppartenenza)
        {
            this.Codice = Codice;
            this.Nome = Nome;
            this.Categoria = CategoriaDiAppartenenza;
        }
    }

    /// <summary>
    /// Rappresenta un oggetto
    /// </summary>
    public class OggettoCassazione
    {
        public const string NULL_Codice_Oggetto = "NULL";
        public string Codice;
        public string Descrizione;
        public MateriaCassazione Materia;

        public OggettoCassazione(string Codice, string Descrizione, MateriaCassazione MateriaDiAppartenenza)
        {
            if (string.IsNullOrWhiteSpace(Descrizione) && Utilita.sonoInDebug())
            {
                MessageBox.Show("Messaggio per programmatori: durante il parsing degli Oggetti di cassazione ne è arrivato uno senza descrizione!!!");
            }

            this.Codice = Codice;
            this.Descrizione = Descrizione.Trim();
            this.Materia = MateriaDiAppartenenza;
        }
    }

    /// <summary>
    /// Classe di utilità per gestire gli Oggetti per il deposito in Corte di Cassazione.
    /// </summary>
    public static class UtilsOggettiCassazione
    {
        /// <summary>
        /// Carica gli Oggetti dal relativo file nella memoria (all'avvio del programma).
        /// </summary>
        public static List<OggettoCassazione> ParseXml(ArrayList ListaOggetti)
        {
            // The capacity of 600 is only an initial size; the list grows if the file holds more
            // subjects.
            List<OggettoCassazione> OggettiTrovati = new List<OggettoCassazione>(600);
            Dictionary<string, string> DictDescrizioniOggetti = new Dictionary<string, string>(ListaOggetti.Count);
            // Each element must be a string array with at least two entries, code then
            // description; a duplicate code makes Add throw before the file is read, and that
            // exception is outside the try below.
            foreach (string[] pair in ListaOggetti)
            {
                DictDescrizioniOggetti.Add(pair[0], pair[1]);
            }

            try
            {
                XmlDocument doc = new XmlDocument();
                // With no resolver, external entities and DTDs referenced by the file are not
                // fetched while loading.
                doc.XmlResolver = null;
                doc.Load(Path.Combine(VariabiliGlobali.strPathFileAusiliari, "MaterieOggetti_Cassazione.xml"));

                XmlNodeList ListaNodiCategoria = doc.SelectNodes("//ElencoCategorie/Categoria");
                foreach (XmlNode nCategoria in ListaNodiCategoria)
                {
                    string strNomeCategoria = nCategoria.Attributes["Nome"].Value;
                    CategoriaCassazione Categoria = new CategoriaCassazione(strNomeCategoria);

                    // Every child node is taken as a matter, so a comment or text node here would
                    // have no attributes and throw, ending the whole parse.
                    XmlNodeList ListaNodiMateria = nCategoria.ChildNodes;
                    Categoria.Materie = new List<MateriaCassazione>(ListaNodiMateria.Count);
                    foreach (XmlNode nMateria in ListaNodiMateria)
                    {
                        string strNomeMateria = nMateria.Attributes["Nome"].Value;
                        // Convert.ToInt16 throws on a non-numeric code or one outside the short
                        // range, which stops parsing at this point.
                        short shCodMateria = Convert.ToInt16(nMateria.Attributes["Codice"].Value);
                        MateriaCassazione Materia = new MateriaCassazione(shCodMateria, strNomeMateria, Categoria);

                        XmlNodeList ListaNodiOggetti = nMateria.ChildNodes;
                        Materia.Oggetti = new List<OggettoCassazione>(ListaNodiOggetti.Count);
                        foreach (XmlNode nOggetto in ListaNodiOggetti)
                        {
                            // The subject code is the element text, not an attribute; an empty
                            // element yields an empty code here, while lookups replace a blank
                            // code with NULL_Codice_Oggetto instead.
                            string strCodiceOggetto = nOggetto.InnerText;
                            XmlNode attrDescrizione = nOggetto.Attributes["Descrizione"];
                            string strDescrizioneOggetto = "";
                            // An explicit Descrizione attribute wins over the description supplied
                            // by the caller; with neither, the description stays empty.
                            if (attrDescrizione != null)
                            {
                                strDescrizioneOggetto = attrDescrizione.InnerText;
                            }
                            else if (DictDescrizioniOggetti.ContainsKey(strCodiceOggetto))
                            {
                                strDescrizioneOggetto = DictDescrizioniOggetti[strCodiceOggetto];
                            }

                            OggettoCassazione Oggetto = new OggettoCassazione(strCodiceOggetto, strDescrizioneOggetto, Materia);
                            Materia.Oggetti.Add(Oggetto);
                            // Each subject is added both to its matter and to the flat list
                            // returned, so both hold the same instances.
                            OggettiTrovati.Add(Oggetto);
                        }

                        Categoria.Materie.Add(Materia);
                    }
                }
            }
            catch (Exception ErrParsing)
            {
                GestioneErrori.WriteLogError(VarUtilities.LogType.PCT_XmlParsing, ErrParsing, false);
                MessageBox.Show("Si è verificato un errore durante il parsing degli Oggetti (Cassazione).\nDettaglio errore: " + ErrParsing.Message,
                    "ERRORE", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            return OggettiTrovati;
        }

        /// <summary>
        /// Rintraccia all'interno della lista l'oggetto col codice e la descrizione richiesti
        /// </summary>
        /// <param name="Codice">Se il codice è sconosciuto la funzione ritorna null</param>
        /// <returns>NULL se non trovato</returns>
        public static OggettoCassazione GetOggettoCassazione(string Codice, string Descrizione)
        {
            //Esigenza di sostituire il valore null con la parola "NULL"
            string CodiceDaConfrontare = string.IsNullOrWhiteSpace(Codice) ? OggettoCassazione.NULL_Codice_Oggetto : Codice;
            // Match is on code and exact description together, because the same code can appear
            // under more than one matter; Descrizione must not be null or Equals throws.
            return Comuni.OggettiCassazione.
                FirstOrDefault(delegate (OggettoCassazione Ogg)
                {
                    // Stored descriptions are trimmed at load, so a caller passing untrimmed text
                    // finds nothing.
                    return (Ogg.Codice == CodiceDaConfrontare) && Descrizione.Equals(Ogg.Descrizione);
                });
        }

        /// <summary>
        /// Rintraccia all'interno della lista l'oggetto col codice e la materia richiesti
        /// </summary>
        /// <param name="Codice">Se il codice è sconosciuto la funzione ritorna null</param>
        /// <param name="CodMateria">Se il codice è minore di zero non verrà considerato</param>
        /// <returns>NULL se non trovato</returns>
        public static OggettoCassazione GetOggettoCassazione(string Codice, short CodMateria)
        {
            //Esigenza di sostituire il valore null con la parola "NULL"
            string CodiceDaConfrontare = string.IsNullOrWhiteSpace(Codice) ? OggettoCassazione.NULL_Codice_Oggetto : Codice;
            // A negative matter code means "any matter" and falls through to the code-only search
            // below.
            if (CodMateria >= 0)
            {
                return Comuni.OggettiCassazione.
                    FirstOrDefault(delegate (OggettoCassazione Ogg)
                    {
                        return (Ogg.Codice == CodiceDaConfrontare) && (Ogg.Materia.Codice == CodMateria);
                    });
            }


            IEnumerable<OggettoCassazione> OggettiDaControllare = Comuni.OggettiCassazione.Where((Ogg) => (Ogg.Codice == CodiceDaConfrontare));
            // A code that is missing or shared by several matters gives null, since the matter
            // cannot be told apart; for example a code found under two matters returns null here.
            if (OggettiDaControllare.Count() != 1)
            {
                return null;
            }

            return OggettiDaControllare.First();
        }
    }
}
