/*
 * Builds the global tutorial list from disk and the database. Each subfolder of the tutorial
 * folder stands for one release and holds an XML file named after the folder. Each Tutorial
 * element in that file becomes a Tutorial object, and its child nodes become its screens. Watched
 * state comes from the TutorialGuardati rows for the logged-in user; these are read once and
 * matched by ID and release version.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using Utilities;

namespace Tutorial {
    public static class ParserTutorial {
        private const string DA_QUESTA_VERSIONE = "@DALLA_VERSIONE_QUESTA";

        /// <summary>
        /// Resets the list first, so calling this again replaces the contents instead of appending
        /// to them.
        /// </summary>
        public static void InizializzaListaTutorial() {
            VarUtilities.ListaTutorial = new List<Tutorial>();

            // This is read outside the try, so a database failure reaches the caller instead of
            // being reported here.
            List<TutorialGuardato> TutorialGiàGuardati = GetTutorialGuardati();
            try {
                DirectoryInfo dirContainer = new DirectoryInfo(VariabiliGlobali.strPathFolderTutorialFileAusiliari);
                foreach (DirectoryInfo CartellaVersione in dirContainer.EnumerateDirectories())
                    VarUtilities.ListaTutorial.AddRange(ParseTutorial(CartellaVersione, TutorialGiàGuardati));
            }
            catch (Exception ex) {
                // A failure in any folder stops the loop. Tutorials from folders already parsed
                // stay in the list, and the error is both logged and shown to the user.
                GestioneErrori.WriteLogError(VarUtilities.LogType.Tutorial, ex, false);
                MessageBox.Show("Si è verificato un errore durante l'inizializzazione dei Tutorial.\nDettaglio errore: " + ex.Message, "ERRORE", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        #region Parser del file
        private static List<Tutorial> ParseTutorial(DirectoryInfo CartellaVersione, List<TutorialGuardato> TutorialGiàGuardati) {
            XmlDocument xmlTutorials = new XmlDocument();
            // A folder named X must contain X.xml. The folder name is also the version string
            // passed to GetVersione.
            xmlTutorials.Load(Path.Combine(CartellaVersione.FullName, CartellaVersione.Name + ".xml"));

            VersioneAgenda.Release VersioneTutorial = VersioneAgenda.GetVersione(CartellaVersione.Name);
            string DaQuestaVersioneString = GetStringDaQuestaVersione(VersioneTutorial.Stringa);
            // This query is deferred and is filtered per tutorial below, so the same ID under a
            // different release counts as not watched.
            var TutorialsDellaVersioneGuardati = TutorialGiàGuardati.Where(Tut => (Tut.VersioneTutorial == (short)VersioneTutorial.Versione));

            XmlNodeList xmlTutorial = xmlTutorials.SelectNodes("//ElencoTutorials/Tutorial");
            List<Tutorial> ElencoTutorial = new List<Tutorial>(xmlTutorial.Count);
            foreach (XmlNode xmlNodeTutorial in xmlTutorial) {
                string DescrizioneTutorial       = xmlNodeTutorial.Attributes["Descrizione"].Value;
                string SezioneTutorial           = xmlNodeTutorial.Attributes["Sezione"].Value;
                string NomeFileGifCopertinaSoloTutorial = xmlNodeTutorial.Attributes["Immagine"].Value;
                string IdTutorial                = xmlNodeTutorial.Attributes["ID"].Value;
                bool Guardato                    = TutorialsDellaVersioneGuardati.Any(Tut => Tut.ID == IdTutorial);

                XmlNodeList xmlSchermate = xmlNodeTutorial.ChildNodes;
                List<Schermata> ListaSchermate = new List<Schermata>(xmlSchermate.Count);
                foreach (XmlNode xmlNodeSchermata in xmlSchermate) {
                    // Every child node is treated as a screen and needs a Numero attribute that
                    // fits in a short. In the text, the placeholder is replaced with the version
                    // phrase and tab characters are removed.
                    short Numero   = Convert.ToInt16(xmlNodeSchermata.Attributes["Numero"].Value);
                    string Testo   = xmlNodeSchermata.InnerText.Replace(DA_QUESTA_VERSIONE, DaQuestaVersioneString).Replace("\t","");
                    ListaSchermate.Add(new Schermata(Numero, Testo, NomeFileGifCopertinaSoloTutorial, CartellaVersione));
                }

                ElencoTutorial.Add(new Tutorial(IdTutorial, DescrizioneTutorial, VersioneTutorial, SezioneTutorial, Guardato, ListaSchermate));
            }
            return ElencoTutorial;
        }

        private static string GetStringDaQuestaVersione(string VersioneTutorial) {
            // For a tutorial of the running version the phrase reads "Da questa versione (X)". Any
            // other release gets "Dalla versione X", using the tutorial's own version string.
            if (VariabiliGlobali.VersioneAgenda.EqualsIgnoreCase(VersioneTutorial)) {
                return "Da questa versione (" + VariabiliGlobali.VersioneAgenda + ")";
            }
            else {
                return "Dalla versione " + VersioneTutorial;
            }
        }
        #endregion

        #region TutorialGuardati
        private static List<TutorialGuardato> GetTutorialGuardati() {
            System.Data.DataTable dtGuardati = DbUtils.RiempiDataTable(VariabiliGlobali.strPathDatabaseAgenda, "SELECT * FROM TutorialGuardati WHERE CodUtente = " + VariabiliGlobali.CodUtenteLoggato, null, false);
            List<TutorialGuardato> ElencoGuardati = new List<TutorialGuardato>(dtGuardati.Rows.Count);

            // Each row yields a tutorial ID and its release as a short, which ParseTutorial
            // compares with the release value cast to short.
            foreach (System.Data.DataRow row in dtGuardati.Rows)
                ElencoGuardati.Add(new TutorialGuardato(row["IdTutorial"].ToString(), Convert.ToInt16(row["VersioneTutorial"])));

            return ElencoGuardati;
        }
        #endregion
    }
}
