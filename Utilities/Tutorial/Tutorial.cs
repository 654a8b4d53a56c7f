/*
 * Holds the tutorials offered to the user and the per-user record of which ones were watched. A
 * Tutorial carries its Schermata pages and a Guardato flag that ImpostaFlagGuardato keeps in step
 * with the TutorialGuardati table, keyed by logged-in user, tutorial id and version.
 * AvviaFormTutorial keeps a single tutorial window in VariabiliGlobali.frmTutorial and reuses it
 * on later calls. TutorialGuardato holds one id and version pair matching that table.
 */
using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Utilities;


namespace Tutorial
{
    public class Tutorial
    {
        public const string IdPrimoTutorial = "Tutorial";

        public string ID;
        public string Descrizione;
        public Utilities.VersioneAgenda.Release VersioneSoftware;
        public string Sezione;
        public List<Schermata> Schermate;
        public bool Guardato;

        public Tutorial(string ID, string Descrizione, Utilities.VersioneAgenda.Release Versione, string Sezione, bool Guardato, List<Schermata> Schermate)
        {
            this.ID = ID;
            this.Descrizione = Descrizione;
            this.VersioneSoftware = Versione;
            this.Sezione = Sezione;
            this.Guardato = Guardato;
            this.Schermate = Schermate;
        }

        /// <summary>
        /// Inserts a row when marking as watched and deletes it otherwise; both statements take the
        /// three parameters in the same order, which OleDb binds by position. The result is true
        /// only if a row was affected, so unmarking a tutorial that has no row returns false.
        /// </summary>
        public bool ImpostaFlagGuardato(bool Guardato)
        {
            string Query = "";
            var Parametri = new List<OleDbParameter>(3);

            if (Guardato)
            {
                Query = "INSERT INTO TutorialGuardati (CodUtente, IdTutorial, VersioneTutorial) VALUES (@CodUtente, @IdTutorial, @VersioneTutorial)";
            }
            else
            {
                Query = "DELETE FROM TutorialGuardati WHERE CodUtente = @CodUtente AND IdTutorial = @IdTutorial AND VersioneTutorial = @VersioneTutorial";
            }

            Parametri.Add(new OleDbParameter("CodUtente", VariabiliGlobali.CodUtenteLoggato));
            Parametri.Add(new OleDbParameter("IdTutorial", this.ID));
            // Convert.ToInt16 throws if the version value does not fit in a short.
            Parametri.Add(new OleDbParameter("VersioneTutorial", Convert.ToInt16(VersioneSoftware.Versione)));

            bool esito = DbUtils.EseguiQuery(VariabiliGlobali.strPathDatabaseAgenda, Query, Parametri) > 0;
            // The in-memory flag takes the requested value even when the statement affected no
            // row.
            this.Guardato = Guardato;
            return esito;
        }

        /// <summary>
        /// Creates the window on the first call, passing the tutorial to its constructor; later
        /// calls restore it from minimized, bring it to front and load a tutorial only when one is
        /// given, so a null argument just shows the window.
        /// </summary>
        public static void AvviaFormTutorial(Tutorial TutorialDaAprire = null)
        {
            if (VariabiliGlobali.frmTutorial == null)
            {
                VariabiliGlobali.frmTutorial = new FormTutorial(TutorialDaAprire);
                VariabiliGlobali.frmTutorial.Show();
            }
            else
            {
                VariabiliGlobali.frmTutorial.Show();
                if (VariabiliGlobali.frmTutorial.WindowState == FormWindowState.Minimized)
                {
                    VariabiliGlobali.frmTutorial.WindowState = FormWindowState.Normal;
                }
                VariabiliGlobali.frmTutorial.BringToFront();

                if (TutorialDaAprire != null)
                {
                    VariabiliGlobali.frmTutorial.CaricaTutorial(TutorialDaAprire, false);
                }
            }
        }
    }

    public class Schermata
    {
        public short NumeroPagina;
        public string Didascalia;
        public Image Immagine;

        /// <summary>
        /// NomeGenericoFileImmagine may contain "NumeroSchermata", replaced by the page number:
        /// page 3 with "p_NumeroSchermata.png" loads "p_3.png". A missing file leaves Immagine
        /// null; any exception is shown in a message box and also leaves it null.
        /// </summary>
        public Schermata(short NumeroPagina, string Didascalia, string NomeGenericoFileImmagine, DirectoryInfo CartellaFile)
        {
            this.NumeroPagina = NumeroPagina;
            this.Didascalia = Didascalia;
            this.Immagine = null;

            try
            {
                /*
                * Se viene specificato il numero di pagina (occorre includere nel nome del file, nella cartella File, le parole "NumeroSchermata"
                 * che verranno sostituite con il numero di pagina relativo
                **/
                //Esempio: immagine00000NumeroSchermata.png
                string NomeFileImmagineCompletoCartella = Path.Combine(CartellaFile.FullName, NomeGenericoFileImmagine.Replace("NumeroSchermata", NumeroPagina.ToString()));

                if (File.Exists(NomeFileImmagineCompletoCartella))   //Se l'immagine esiste
                {
                    // Image.FromFile keeps the file open until the image is disposed.
                    this.Immagine = Image.FromFile(NomeFileImmagineCompletoCartella);               //Apri l'immagine
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Si è verificato un errore durante il parsing dell'immagine di un Tutorial. Dettaglio errore: \n" + ex.Message,
                    "ERRORE",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
            }
        }
    }

    public class TutorialGuardato
    {
        public string ID;
        public short VersioneTutorial;

        public TutorialGuardato(string ID, short VersioneTutorial)
        {
            this.ID = ID;
            this.VersioneTutorial = VersioneTutorial;
        }
    }
}
