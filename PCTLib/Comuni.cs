/*
 * Shared static constants and helpers for building filing packages: category codes, file and
 * folder names, act and role names, UI colours and widths, plus text and filesystem utilities. The
 * static constructor fills the accent dictionary and the category code table before any static
 * member is used. beautify relies on checkDizionario reading that dictionary, and the two
 * GetCategoriaAtto overloads translate in both directions over the code table. File helpers look
 * for the receipt in the attachments folder, empty folders recursively and rewrite dati-atto.xml
 * by plain text replacement. Several mutable static fields hold process-wide state seen by every
 * caller.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Drawing;
using System.Text;
using System.Linq;


using Microsoft.Win32;
using Utilities;


namespace PCTLib
{
    public class Comuni
    {
        //Serve a stabilire dal nuovo controllo dei campi obbligatori a che plugin dire quali campi dei controlli saranno obbligatori solo quelli con l'Altezza >= 21, 20 sono campi ancora "vecchio stile"
        public const int AltezzaMinimaControllo = 21;

        #region AlgoritmoPerConventoTelematico
        /// <summary>
        /// Has no initializer, so it stays null until some caller assigns a list.
        /// </summary>
        public static List<OggettoCassazione> OggettiCassazione;
        #endregion

        /// <summary>
        /// One instance, created when the type is initialized, serves every consumer of these image
        /// lists.
        /// </summary>
        public static ContenitoreImageList ListeDiImmagini = new ContenitoreImageList();

        public static ArrayList listaDirittiReali = new ArrayList();

        public static bool ImbustamentoPCTinCorso = false;
        public const string DatiAttoXml = "dati-atto.xml";
        public const string DatiAttoXmlTempImbustamento = "dati-atto_IMBUSTATO.xml"; //Non mettere mai il p7m su questo file, mettere su ogni altro file PROCURA.P7M e DATI-ATTO.XML
        public const string nomeAttributoListaUffici = "ufficio";
        public const string nomeTipoAttributoListaUffici = "UfficioTelematico";
        public const string ParteRappresentata = "parteRappresentata";

        //Keys per il TAG di Serizalizzazione dei vari allegati che contengono allegati presi dal menu Allegato del plugin principale
        public const string IdAllegatoRefSTRING = "IdAllegatoTemp_ALE";

        /* Le seguenti costanti sono dei ruoli previsti dall'applicazione */
        public const string Ruolo_Speciale = "Speciale";
        public const string Ruolo_Lavoro = "Lavoro";
        public const string Ruolo_Agraria = "Agraria";
        public const string Ruolo_Contenzioso = "Contenzioso";
        public const string Ruolo_VolontariaGiurisdizione = "Volontaria Giurisdizione";

        public const string Ruolo_EsecuzioniCivili = "Esecuzioni Civili";
        public const string Ruolo_EspropriazioniImmobiliari = "Espropriazioni Immobiliari";
        public const string Ruolo_Notifiche = "Notifiche";
        public const string Ruolo_AffariCivili = "Affari Civili";

        public const string Ruolo_CassazioneCivile = "Cassazione Civile";

        public const string AGGIUDICATARIO = "Aggiudicatario";

        public const string NIR_PDF = "NIR.pdf";
        public const string NIR_GenerataTEMP = "NIR_TEMP";
        public const string NIR_GenerataTEMP_PDF = "NIR_TEMP.pdf";
        /// <summary>
        /// Relative paths built at compile time, e.g. "allegati\NIR.pdf" and
        /// "allegati\NIR.pdf.p7m"; they use a backslash, while defaultDirectoryAllegati uses a
        /// forward slash.
        /// </summary>
        public const string Allegati_NIR_PDF = @"allegati\" + NIR_PDF;
        public const string Allegati_NIR_P7M = @"allegati\" + NIR_PDF + ".p7m";

        public static readonly Color _sfondoInvalido = Color.Salmon;
        public static readonly Color _sfondoValido = Color.White;
        public static readonly int _nLargCampiCorti = 50;
        public static readonly int _nLargInteri = 110;
        public static readonly int _nLargFloat = 110;
        public static readonly int _nLargStrCorte = 150;
        public static readonly Color _coloreInvalido = Color.Crimson;


        public static readonly String defaultNameRicevutaTelematica = "RicevutaTelematica";
        public static readonly String defaultNameConformità = "Conformita.pdf";
        /// <summary>
        /// The leading slash acts as the separator because EsisteAllegato concatenates it directly
        /// after the package folder; with Path.Combine a leading slash would make it count as a
        /// rooted path.
        /// </summary>
        public static readonly String defaultDirectoryAllegati = "/allegati";
        public static readonly String defaultNameListaFileAllegati = "lista_file.txt";
        /// <summary>
        /// Evaluated once, at type initialization, from the executable's startup folder.
        /// </summary>
        public static readonly string defaultNameDirectoryXSD = Application.StartupPath + @"\XSD";

        //Categorie

        public const string IntroduttiviCateg = "Introduttivi";
        public const string IntroduttiviCassazione = "Introduttivi-cassazione";
        public const string IntroduttiviSiecicConcorsuali = "Introduttivi-siecic-concorsuali";
        public const string IntroduttiviSiecicEsecuz = "Introduttivi-siecic-esecuzioni";

        public const string CorsoCausaCateg = "CorsoCausa";
        public const string CorsoCausaCassazione = "CorsoCausa-cassazione";

        public const string CurSiecicConcorsuali = "Cur-siecic-concorsuali";
        public const string CusSiecicEsecuz = "Cus-siecic-esecuzioni";

        public const string DelSiecicEsecuz = "Del-siecic-esecuzioni";

        public const string ParteCateg = "Parte";
        public const string ParteCassazione = "Parte-cassazione";
        public const string ParteSiecicConcorsuali = "Parte-siecic-concorsuali";
        public const string ParteSiecicEsecuz = "Parte-siecic-esecuzioni";

        public const string ProfessionistaCateg = "Professionista";
        public const string ProfSiecicConcorsuali = "Prof-siecic-concorsuali";
        public const string ProfSiecicEsecuz = "Prof-siecic-esecuzioni";

        public const string SistemaPubbl_Sicid = "Sistema-pubbl-sicid";
        public const string SistemaPubbl_Siecic = "Sistema-pubbl-siecic";
        //Categorie

        //Oggetti
        public const string OggettoIntroduttivi_RicorsoAmministrazioneSostegno = "413061";
        public const string OggettoIntroduttivi_TrattamentoSanitarioObbligatorio = "413050";
        public const string OggettoIntroduttivi_Successioni = "420300";

        public const string IscrizioneRuoloPrefallimentare = "IscrizioneRuoloPrefallimentare";

        public const string Introduttivi_Successioni = "Successioni";
        public const string Introduttivi_TrattamentoSanitarioObbligatorio = "TrattamentoSanitarioObbligatorio";
        public const string Introduttivi_RicorsoAmministrazioneSostegno = "RicorsoAmministrazioneSostegno";

        public const string ProduzioneDocumentiRichiesti = "ProduzioneDocumentiRichiesti";
        public const string AggiudicazioneLotto = "AggiudicazioneLotto";
        //Oggetti

        #region VOLONTARIA GIURISDIZIONE
        public const bool BloccoDocumentiAttivo_VolontariaGiurisdizione = true;
        public const string AvvisoDocumenti_VolontariaGiurisdizione = "Non è possibile valorizzare il campo 'Documenti' fuori dall'ambito della Volontaria Giuridisdizione";
        #endregion

        public const string CodVestanet = "codVestanet";
        public const string AnnoProv = "annoProv";
        public const string CodiceCUI = "CUI";

        public const string Rito_NuovoFallimentare = "Nuovo Fallimentare";

        #region Atti Specifici
        //Costanti contenenti il nome del nodo delle funzioni da andare a considerare
        public const string CorsoCausaIstanzaGenericaExArt647 = "IstanzaRichiestaEsecutorietaExArt647";

        public const string ProfSiecicEsecuzioniDepositoIstanza41TUB = "depositoIstanza41TUB";
        public const string ProfSiecicEsecuzioniDepositoRinunciaEsecuzione = "depositoRinunciaEsecuzione";
        public const string ProfSiecicEsecuzioniDepositoRinunciaMandato = "depositoRinunciaMandato";

        public const string CurSiecicConcorsualiCoadiutoriNominati = "CoadiutoriNominati";

        public const string IscrizioneRuoloPignoramento = "IscrizioneRuoloPignoramento";
        public const string IscrizioneRuoloPignoramentoTerzo = "IscrizioneRuoloPignoramentoTerzo";

        /// <summary>
        /// attoDaNascondere matches these names exactly and case-sensitively.
        /// </summary>
        public static readonly List<String> listaAttiDaNascondere = new List<String> { "Acconto", "SeparazioneGiudiziale", "SeparazioneConsensuale", "AnagraficaProcedimento", "ModificheAnagrafica", "relazioneNotarile", "AnagraficaCuratore" };

        public const string ParteSiecicEsecuzioniRinunciaDebitori = "RinunciaDebitori";
        public const string ParteSiecicEsecuzioniIstanzaDistribuzione = "IstanzaDistribuzione";
        public const string ParteSiecicEsecuzioniIstanzaAssegnazione = "IstanzaAssegnazione";
        public const string ParteSiecicEsecuzioniAttoIntervento = "AttoIntervento";
        public const string ParteSiecicEsecuzioniSostituzioneCreditore = "SostituzioneCreditore";

        public const string ParteSiecicConcorsualiDepositoMemorie = "depositoMemorie";

        public const string DelSiecicEsecuzioniSenzaIncanto = "SenzaIncanto";
        public const string DelSiecicEsecuzioniConIncanto = "ConIncanto";
        public const string DelSiecicEsecuzioniOfferte = "Offerte";

        public const string CurSiecicConcorsualiDepositoRendicontoAzioniPromosse = "AzioniPromosse";
        /// <summary>
        /// Holds the same string as CurSiecicConcorsualiCoadiutoriNominati.
        /// </summary>
        public const string CurSiecicConcorsualiDepositoRendicontoAzioniCoadiutoriNominati = "CoadiutoriNominati";

        public const string labelCorsoCausaIstanzaGenericaExArt647 = "Riferimento Parte";
        public const string labelProfSiecicesecuzioniTUB41_RinunciaEsecuzione_RinunciaMandato = "Riferimento Soggetto";

        /// <summary>
        /// Lowercases the element name and returns true when it is in a fixed list, or in three
        /// parent-dependent cases. For example "Offerte" becomes "offerte", which is in the list,
        /// so the result is true. "titolo" is true only under an IstanzaDistribuzione or
        /// AttoIntervento parent; under any other parent it falls through to the list, which lacks
        /// it, so the result is false. A null element gives false, but a null sNome would throw at
        /// ToLower.
        /// </summary>
        public static bool ElementoisCodiceFiscale(Elemento e)
        {
            if (e != null)
            {

                // The list is rebuilt on every call; entries are stored lowercased so the
                // comparison at the end ignores case.
                List<String> elenco = new List<String>();
                elenco.Add("privilegiato");

                elenco.Add("chirografo");

                elenco.Add("comproprietari");

                elenco.Add("restituzione");

                elenco.Add(CorsoCausaIstanzaGenericaExArt647.ToLower());

                elenco.Add(ProfSiecicEsecuzioniDepositoIstanza41TUB.ToLower());
                elenco.Add(ProfSiecicEsecuzioniDepositoRinunciaEsecuzione.ToLower());
                elenco.Add(ProfSiecicEsecuzioniDepositoRinunciaMandato.ToLower());

                elenco.Add(ParteSiecicEsecuzioniRinunciaDebitori.ToLower());
                elenco.Add(ParteSiecicEsecuzioniIstanzaDistribuzione.ToLower());
                elenco.Add(ParteSiecicEsecuzioniIstanzaAssegnazione.ToLower());
                elenco.Add(ParteSiecicEsecuzioniSostituzioneCreditore.ToLower());

                elenco.Add(ParteSiecicConcorsualiDepositoMemorie.ToLower());

                elenco.Add(DelSiecicEsecuzioniSenzaIncanto.ToLower());
                elenco.Add(DelSiecicEsecuzioniConIncanto.ToLower());
                elenco.Add(DelSiecicEsecuzioniOfferte.ToLower());

                // These branches can only add true results; when their parent test fails, control
                // falls through to the list lookup.
                if (e.sNome.ToLower() == "titolo")
                {
                    if (e.padre != null)
                        if (e.padre.sNome.ToLower() == ParteSiecicEsecuzioniIstanzaDistribuzione.ToLower() || e.padre.sNome.ToLower() == ParteSiecicEsecuzioniAttoIntervento.ToLower())
                            return true;
                }
                else if (e.sNome.ToLower() == "sostituzioneprocuratore")
                {
                    if (e.padre != null && e.padre.sNome.ToLower() == "deposito")
                        return true;
                }
                else if (e.sNome.ToLower() == "gestione" && e.padre != null && e.padre.sNome.ToLower() == "depositorendiconto")
                {
                    return true;
                }

                return elenco.Contains(e.sNome.ToLower());
            }

            return false;
        }
        #endregion

        /// <summary>
        /// Exact, case-sensitive match against listaAttiDaNascondere.
        /// </summary>
        public static bool attoDaNascondere(string nomeElemento)
        {
            return listaAttiDaNascondere.Contains(nomeElemento);
        }

        #region Gestione Dizionario
        /*
         * Usare l'assegnazione "incrociata" (ad es dizionario.Add("localita", "località"); e dizionario.Add("località", "localita");)
         * anzichè "sdoppiata" (es: localita = località, localita = localita) per assicurarsi che non ci siano accenti anche sul campo di 'arrivo'
         */
        public static Hashtable _dizionario = new Hashtable();
        #endregion

        /// <summary>
        /// Maps party labels to creditor and debtor labels, e.g. "ControParte" becomes "Debitore".
        /// Any string without an entry comes back unchanged. The lookup is case-sensitive, and a
        /// null argument makes ContainsKey throw ArgumentNullException.
        /// </summary>
        public static string SostituisciParteControparte(string DaSostituire)
        {
            if (!SostituzioniPartiControparti.ContainsKey(DaSostituire))
                return DaSostituire;
            return SostituzioniPartiControparti[DaSostituire];
        }

        #region Gestione Sostituzioni
        public static readonly string PARTE = ParteCateg;
        public static readonly string CONTROPARTE = "ControParte";
        public static readonly string CONTRO_PARTE = "Contro Parte";
        /// <summary>
        /// Static field initializers run in textual order, so PARTE and CONTROPARTE must stay
        /// declared above this line; if they were moved below, they would still be null here and
        /// the dictionary initializer would throw on a null key.
        /// </summary>
        private static Dictionary<String, String> SostituzioniPartiControparti = new Dictionary<String, String>() { { PARTE, "Creditore" }, { CONTROPARTE, "Debitore" }, { CONTRO_PARTE, "Debitore" }, { "Altre Controparti", "Altri Debitori" }, { "Altre Parti", "Altri Creditori" } };
        #endregion

        public const string IdentificativoPctALE = "f077d9bb-5179-4516-b000-d3467aa19454";

        /*
         * Restituisce true se nella cartella allegati è presente la ricevuta telematica
         * NON  verifica se il P7M è valido e/o se esiste il pdf corrispondente
         */
        public static bool esisteRicevutaTelematica(string percorsoCartellaAllegati)
        {
            // Returns true only if some file's base name, once its extension is removed, is
            // exactly "RicevutaTelematica". The prefix test is ordinal and case-sensitive. A
            // missing folder gives false.
            if (!Directory.Exists(percorsoCartellaAllegati)) return false;
            DirectoryInfo dirInfos = new DirectoryInfo(percorsoCartellaAllegati);
            foreach (FileInfo f in dirInfos.GetFiles())
            {
                if (f.Name.StartsWith(defaultNameRicevutaTelematica, StringComparison.Ordinal))
                {
                    string sExt = f.Extension;
                    // For "RicevutaTelematica.xml.p7m" sExt becomes ".p7m" + ".xml". The order is
                    // reversed, but only its length, 8, is used to cut the name back to
                    // "RicevutaTelematica". A name like "RicevutaTelematica_old.xml" leaves
                    // "RicevutaTelematica_old" and is skipped.
                    if (sExt == ".p7m")
                        sExt += Path.GetExtension(f.Name.Substring(0, f.Name.Length - sExt.Length));
                    string s = f.Name.Substring(0, f.Name.Length - sExt.Length);
                    if (s == defaultNameRicevutaTelematica)
                        return true;
                }
            }
            return false;
        }

        /*
         * Cerca e restituisce a ricevuta telematica (estensioni: .xml, .xml.p7m)
         */
        public static FileInfo trovaRicevutaTelematica(string percorsoCartellaAllegati)
        {
            #region MyRegion
            // Unlike esisteRicevutaTelematica, this accepts any name that merely starts with the
            // prefix (culture-sensitive StartsWith). It returns the first such file in the order
            // GetFiles lists them, or null if there is none or the folder is missing.
            DirectoryInfo dirInfos = new DirectoryInfo(percorsoCartellaAllegati);
            if (dirInfos.Exists)
            {
                foreach (FileInfo f in dirInfos.GetFiles())
                {
                    if (f.Name.StartsWith(defaultNameRicevutaTelematica))
                        return f;
                }
            }
            #endregion
            return null; ;
        }

        public static Dictionary<string, string> listaBeni = new Dictionary<string, string>();
        private static Dictionary<int, String> CategorieAtto = new Dictionary<int, String>();
        /// <summary>
        /// Hashtable.Add and Dictionary.Add throw on a duplicate key, so a repeated key here would
        /// make type initialization fail and Comuni unusable. Dictionary keys are lowercase,
        /// unaccented forms; category codes run contiguously from 0 to 23.
        /// </summary>
        static Comuni() // qui l'ordine segue il codice categoria
        {
            _dizionario.Add("localita", "località");
            _dizionario.Add("lottomatica", "lottomatica");
            _dizionario.Add("societa", "società");
            _dizionario.Add("nominactpexart87", "NominaCTP ExArt87");

            CategorieAtto.Add(0, IntroduttiviCateg);
            CategorieAtto.Add(1, CorsoCausaCateg);
            CategorieAtto.Add(2, CurSiecicConcorsuali);
            CategorieAtto.Add(3, CusSiecicEsecuz);
            CategorieAtto.Add(4, DelSiecicEsecuz);
            CategorieAtto.Add(5, IntroduttiviSiecicConcorsuali);
            CategorieAtto.Add(6, IntroduttiviSiecicEsecuz);
            CategorieAtto.Add(7, ParteSiecicConcorsuali);
            CategorieAtto.Add(8, ParteSiecicEsecuz);
            CategorieAtto.Add(9, ProfSiecicConcorsuali);
            CategorieAtto.Add(10, ProfSiecicEsecuz);
            CategorieAtto.Add(11, "Decreto");

            CategorieAtto.Add(12, "Mag-siecic-concorsuali");
            CategorieAtto.Add(13, "Mag-siecic-esecuzioni");
            CategorieAtto.Add(14, "Ordinanza");
            CategorieAtto.Add(15, "Sentenza");
            CategorieAtto.Add(16, "Verbale Udienza");
            CategorieAtto.Add(17, CorsoCausaCassazione);
            CategorieAtto.Add(18, IntroduttiviCassazione);
            CategorieAtto.Add(19, ParteCateg);
            CategorieAtto.Add(20, ProfessionistaCateg);
            CategorieAtto.Add(AltezzaMinimaControllo, ParteCassazione);
            CategorieAtto.Add(22, SistemaPubbl_Sicid);
            CategorieAtto.Add(23, SistemaPubbl_Siecic);

        }

        /// <summary>
        /// Unknown codes leave sRes null after TryGetValue, which is turned into "". For example 21
        /// gives "Parte-cassazione" and 99 gives "".
        /// </summary>
        public static String GetCategoriaAtto(int CodCategoria)
        {
            string sRes;
            CategorieAtto.TryGetValue(CodCategoria, out sRes);
            if (String.IsNullOrEmpty(sRes)) sRes = "";
            return sRes;
        }
        /// <summary>
        /// Reverse lookup by a linear, case-insensitive scan; all values are distinct, so "parte"
        /// gives 19. It returns -1 when there is no match and throws on a null argument.
        /// </summary>
        public static int GetCategoriaAtto(String Categoria)
        {
            foreach (KeyValuePair<int, string> item in CategorieAtto)
            {
                if (item.Value.ToLower() == Categoria.ToLower()) return item.Key;
            }
            return -1;

        }
        /// <summary>
        /// Turns identifiers into readable labels. It inserts a space before each uppercase letter
        /// that follows a non-uppercase one, and before each run of digits, unless that character
        /// is the last. Each resulting word is then passed through the dictionary. Examples:
        /// "localitaNascita" becomes "Localita Nascita" and then "Località Nascita"; "lotto12"
        /// becomes "Lotto 12"; "lotto2" stays "Lotto2".
        /// </summary>
        public static string beautify(string s)
        {
            StringBuilder sb = new StringBuilder();
            s = checkDizionario(s);
            if ((s != null) && (s.Length > 0))
            {
                // The first character is always uppercased, whatever its case in the input.
                sb.Append(Char.ToUpper(s[0]));
                // Start at one to skip first character
                for (int i = 1; i < s.Length; i++)
                {
                    // If the character is uppercase, put a space in front.
                    if (Char.IsUpper(s, i) && !Char.IsUpper(s, i - 1))
                        if (i != (s.Length - 1)) // per evitare che si metta uno spazio prima dell'ultimo carattere
                            sb.Append(' ');

                    if (Char.IsDigit(s, i) && !Char.IsDigit(s, i - 1))
                        if (i != (s.Length - 1)) // per evitare che si metta uno spazio prima dell'ultimo carattere
                            sb.Append(' ');

                    // Copy the original character
                    sb.Append(s[i]);
                }
            }
            // Splitting on hyphens and spaces turns hyphens into spaces, e.g.
            // "Sistema-pubbl-sicid" becomes "Sistema pubbl sicid". It also lets the dictionary
            // correct each word on its own.
            String[] chunks = sb.ToString().Split(@"- ".ToCharArray());
            sb.Remove(0, sb.Length);
            for (int i = 0; i < chunks.Length; i++)
            {
                sb.Append(checkDizionario(chunks[i]));
                sb.Append(" ");
            }
            // Split always returns at least one chunk, so at least one space was appended and this
            // removal cannot underflow; a null or empty input ends up as "".
            sb.Remove(sb.Length - 1, 1);//eliminazione dello spazio in coda a tutto

            return sb.ToString();

        }

        /// <summary>
        /// Sorts string-array rows by element 0 with culture-aware case-insensitive comparison;
        /// anything other than a string[] with that element causes an exception.
        /// </summary>
        public class CodeComparer : System.Collections.IComparer
        {
            int System.Collections.IComparer.Compare(object x, object y)
            {
                return new CaseInsensitiveComparer().Compare(((String[])x)[0], ((String[])y)[0]);
            }
        }

        /// <summary>
        /// Same as CodeComparer but orders rows by element 1.
        /// </summary>
        public class DescriptionComparer : System.Collections.IComparer
        {
            int System.Collections.IComparer.Compare(object x, object y)
            {
                return new CaseInsensitiveComparer().Compare(((String[])x)[1], ((String[])y)[1]);
            }
        }


        // Restituisce nomecognome
        public static string getNomeCognome(Elemento nome, Elemento cognome)
        {
            // Builds "surname,initial." e.g. surname "Abc" and name "Def" give "Abc,D.". Without a
            // non-blank surname the name is ignored and "" is returned.
            string sNomeCognome = "";
            if (cognome != null && !string.IsNullOrWhiteSpace(cognome.sValore))
                sNomeCognome = cognome.sValore;
            if (nome != null && !string.IsNullOrWhiteSpace(nome.sValore) && !string.IsNullOrWhiteSpace(sNomeCognome))
                sNomeCognome += "," + nome.sValore[0] + ".";
            return sNomeCognome;
        }

        public const string InviatoTramiteAgendaCommento = "Inviato tramite Agenda Legale Elettronica ";

        public static string GetCommentoXmlInviatoDaAgenda()
        {
            // Produces a newline followed by an XML comment that carries the fixed text and
            // VariabiliGlobali.VersioneAgenda; the inserted text must not contain "--" or the XML
            // comment becomes invalid.
            return Environment.NewLine + "<!-- " + InviatoTramiteAgendaCommento + VariabiliGlobali.VersioneAgenda + " - Studio Esempio S.R.L. -->";
        }
        /*
         * Elimina tutti i file e le cartelle contenute all'interno della cartella di path dato.
         * 
         * Restituisce: 
         *      true su successo
         *      false su insuccesso
         */
        public static bool SvuotaCartella(String percorsoCartella)
        {
            // Removes the folder's contents but keeps the folder itself. Read-only files are
            // unflagged first because FileInfo.Delete refuses read-only files. Subfolders are
            // emptied recursively before Delete, because the non-recursive DirectoryInfo.Delete
            // requires an empty folder. Any exception, or a missing folder, yields false, possibly
            // after some items were already deleted.
            try
            {
                if (!Directory.Exists(@percorsoCartella)) return false;

                DirectoryInfo dirInfos = new DirectoryInfo(@percorsoCartella);

                foreach (FileInfo file in dirInfos.GetFiles())
                {
                    file.IsReadOnly = false;
                    file.Delete();
                }
                foreach (DirectoryInfo subDir in dirInfos.GetDirectories())
                {
                    if (!SvuotaCartella(subDir.FullName)) return false;
                    subDir.Delete();
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Looks up the lowercased input. If the input starts uppercase, the replacement is
        /// returned with its first letter uppercased: "Societa" becomes "Società", "societa"
        /// becomes "società". Inputs with no entry, including "", come back unchanged and null
        /// returns null. IsUpper(s, 0) is reached only after a key match.
        /// </summary>
        public static string checkDizionario(string s)
        {
            if (s == null) return s;
            if (_dizionario.ContainsKey(s.ToLower()))
            {
                if (Char.IsUpper(s, 0))
                {
                    StringBuilder sb = new StringBuilder();
                    sb.Append(Char.ToUpper(_dizionario[s.ToLower()].ToString()[0]));
                    sb.Append(_dizionario[s.ToLower()].ToString().Substring(1));
                    return sb.ToString();
                }
                return _dizionario[s.ToLower()].ToString();
            }
            return s;
        }

        /// <summary>
        /// Genera un GUID-4 valido
        /// </summary>
        /// <returns>Stringa GUID</returns>
        public static String generaID()
        {
            // Random GUID in the default hyphenated 36-character format.
            return Guid.NewGuid().ToString();
        }


        public static string SessoPersona = "";

        #region Metodi per XSD3
        /*
         * usata per modificare la stringa e assicurarsi che siano presenti almeno 2 caratteri dopo la virgola...
         */
        public static String formattaStringaEuro(String dirty)
        {
            // Normalizes an amount to at least two decimals with a dot separator: "12,5" becomes
            // "12.50", "100" becomes "100.00". Longer decimals such as "3.456" are kept as they
            // are, never truncated. A null argument throws.
            Boolean virgolapresente = false;
            int decimali = 0;
            StringBuilder clean = new StringBuilder();
            dirty = dirty.Replace(',', '.');
            for (int i = 0; i < dirty.Length; i++)
            {
                // Counting before the dot test keeps the dot itself out of the decimal count;
                // every character after the first dot is counted.
                if (virgolapresente) decimali++;
                if (dirty[i] == '.') virgolapresente = true;
                clean.Append(dirty[i]);
            }
            if (virgolapresente)
            {
                for (int i = decimali; i < 2; i++)
                {
                    clean.Append("0");
                }
            }
            else
            {
                clean.Append(".00");
            }
            return clean.ToString();
        }
        #endregion

        #region HELPERS
        public static bool EsisteAllegato(string PathCartellaPCT, string FileName)
        {
            // Only the file-name part of FileName is used, so "C:\x\doc.pdf" is looked up as
            // <package>/allegati/doc.pdf.
            return File.Exists(PathCartellaPCT + defaultDirectoryAllegati + "/" + Path.GetFileName(FileName));
        }
        public static String AggiungiP7mSeServe(string FullFileName)
        {
            // The test ignores case: "a.PDF.P7M" is returned unchanged and "a.pdf" becomes
            // "a.pdf.p7m".
            return FullFileName + (FullFileName.EndsWith(".p7m", StringComparison.OrdinalIgnoreCase) ? "" : ".p7m");
        }

        public static string GetFolderDocumentiPratica(Int64 CodPratica)
        {
            // Each case gets a subfolder named by its decimal code under the documents path.
            return Path.Combine(VariabiliGlobali.strPathDocuments, CodPratica.ToString());
        }
        /// <summary>
        /// Opens the text box's file through its shell association. Blank text does nothing and a
        /// missing file shows a warning. If the launch fails, only .pdf files get a warning about a
        /// missing viewer; other failures are rethrown. The finally block clears the wait cursor as
        /// soon as Process.Start returns, not when the viewer closes.
        /// </summary>
        public static void ApriFileFromTextBox(UserControl ThisControl, System.Windows.Forms.TextBox Txt)
        {
            if (!string.IsNullOrWhiteSpace(Txt.Text))
            {
                if (File.Exists(Txt.Text))
                {
                    try
                    {
                        ThisControl.UseWaitCursor = true;
                        System.Diagnostics.Process.Start(Txt.Text);
                    }
                    catch
                    {
                        if (Txt.Text.ToLower().EndsWith(".pdf"))
                            MessageBox.Show("Impossibile visualizzare il file " + Txt.Text + "\n(verificare che sul PC sia presente un programma per la visualizzazione di file PDF)", "Attenzione", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        else
                            throw;
                    }
                    finally
                    {
                        ThisControl.UseWaitCursor = false;
                    }
                }
                else
                    MessageBox.Show("Impossibile trovare il file " + Txt.Text, "Attenzione", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        public static string GetAbsolutePathPCT(string relativePathPct)
        {
            // Path.Combine returns relativePathPct alone when it is already rooted, ignoring
            // strBasePath.
            return Path.Combine(VariabiliGlobali.strBasePath, relativePathPct);
        }

        /// <summary>
        /// Effettua una sostituzione semplice di DaSostituire con Sostitutiva se la trova all'interno del dati-atto.xml
        /// </summary>
        /// <param name="AbsolutePathFolderPCT">path assoluto in cui si trova il dati-atto.xml</param>
        /// <param name="DaSostituire">Stringa da sostituire</param>
        /// <param name="StringaSostitutiva">Stringa sostitutiva</param>
        public static bool SostituisciStringaInDatiAttoXml(string AbsolutePathFolderPCT, string DaSostituire, string StringaSostitutiva)
        {
            // Reads the whole dati-atto.xml into memory, replaces every occurrence of
            // DaSostituire, not just the first, and writes the whole file back. It returns true
            // only when the file was rewritten; a missing file returns false.
            String fPathDati = Path.Combine(AbsolutePathFolderPCT, DatiAttoXml);
            if (File.Exists(fPathDati))
            {
                string strtemp = File.ReadAllText(fPathDati);

                // The file is rewritten only when IndexOf reports a position greater than zero;
                // otherwise it is left untouched and false is returned.
                if (strtemp.IndexOf(DaSostituire) > 0)
                {
                    strtemp = strtemp.Replace(DaSostituire, StringaSostitutiva);
                    File.WriteAllText(fPathDati, strtemp);
                    return true;
                }
            }
            return false;
        }

        #endregion
    }
}
