using System;
using System.Data;
using System.IO;
using System.Windows.Forms;
using Utilities;
using Utilities.Codifica;

namespace AgendaSharp
{
    public static class Program
    {
        /// <summary>
        /// The program's start: error handling, paths, databases, loaders, the logged-in user, the main window.
        /// </summary>
        [STAThread]
        static void Main()
        {
            GestioneErrori.CatchAllUnhandledException();
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Inizializza(ParametriConfig.Leggi("basefolder", Application.StartupPath));

            // What the program checks by itself in the background: revoked licences, usage statistics, the
            // ministry's outage notices (a newer version once the main window runs, FormMain_Shown).
            Licenza.AggiornaLicenzeInvalidate(VariabiliGlobali.strPathDatabaseAgenda);
            Statistica.SalvaStatistiche();
            SegnalazioneInterruzioni.InizializzaControlloSegnalazioniInterruzioni();
            Application.Run(new FormMain());
        }

        /// <summary>
        /// A newer version found by CheckVersion: its release notes offered, and on "update" the updater downloaded.
        /// </summary>
        internal static void VersioneControllata(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            string ultimaVersione = e.Error == null ? e.Result as string : null;
            if (string.IsNullOrEmpty(ultimaVersione))
                return;
            using (Utilities.UI.FormProponiAggiornamento frm = new Utilities.UI.FormProponiAggiornamento())
            {
                string pathXml = Path.Combine(VariabiliGlobali.strPathFileAusiliari, Utilities.SoftwareUpdate.CheckVersion.NomeFileReleaseNote);
                if (frm.CaricaDatiForm(pathXml, VariabiliGlobali.VersioneAgenda, VariabiliGlobali.VersioneDB, ultimaVersione, false) && frm.ShowDialog() == DialogResult.Yes)
                {
                    Utilities.SoftwareUpdate.UpdateDownloader downloader = new Utilities.SoftwareUpdate.UpdateDownloader(VariabiliGlobali.strPathFileAusiliari);
                    downloader.ProgressEvent += percentuale => { };
                    downloader.CompleteEvent += file => MessageBox.Show("Aggiornamento scaricato: " + file, "Aggiornamento", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    downloader.start();
                }
            }
        }

        /// <summary>
        /// Fills VariabiliGlobali's paths from the base folder, makes the missing databases, runs the loaders and
        /// sets the logged-in user.
        /// </summary>
        public static void Inizializza(string basePath)
        {
            string sep = Path.DirectorySeparatorChar.ToString();
            VariabiliGlobali.strBasePath = basePath.TrimEnd(Path.DirectorySeparatorChar) + sep;
            VariabiliGlobali.strPathDatabases = Path.Combine(VariabiliGlobali.strBasePath, VariabiliGlobali.SubFolderDatabase);
            VariabiliGlobali.strPathDatabaseAgenda = Path.Combine(VariabiliGlobali.strPathDatabases, VariabiliGlobali.DbAgendaNomeFile);
            VariabiliGlobali.strPathDatabaseComuni = Path.Combine(VariabiliGlobali.strPathDatabases, VariabiliGlobali.DbComuniNomeFile);
            VariabiliGlobali.strPathDatabaseTribunali = Path.Combine(VariabiliGlobali.strPathDatabases, VariabiliGlobali.DbTribunaliNomeFile);
            VariabiliGlobali.strPathDatabaseUserData = Path.Combine(VariabiliGlobali.strPathDatabases, VariabiliGlobali.DbUserData);
            VariabiliGlobali.strPathDatabaseMail = Path.Combine(VariabiliGlobali.strPathDatabases, VariabiliGlobali.DbMail);
            VariabiliGlobali.strPathErrorLogs = Path.Combine(VariabiliGlobali.strBasePath, VariabiliGlobali.SubFolderLogs);
            VariabiliGlobali.strPathDocuments = Path.Combine(VariabiliGlobali.strBasePath, VariabiliGlobali.SubFolderDocuments) + sep;
            VariabiliGlobali.strPathDocumentiUtente = Path.Combine(VariabiliGlobali.strPathDocuments, VariabiliGlobali.SubFolderDocumentiUtente);
            VariabiliGlobali.strPathPctData = Path.Combine(VariabiliGlobali.strBasePath, VariabiliGlobali.SubFolderPCT_DATA);
            VariabiliGlobali.strPathProcessoTelematico = Path.Combine(VariabiliGlobali.strBasePath, VariabiliGlobali.SubFolderProcessoTelematico);
            VariabiliGlobali.strPathProcessoTelematico_PerInvio = Path.Combine(VariabiliGlobali.strPathProcessoTelematico, VariabiliGlobali.SubFolderProcessoTelematico_PerInvio);
            VariabiliGlobali.strPathProcessoTelematico_Archiviati = Path.Combine(VariabiliGlobali.strPathProcessoTelematico, VariabiliGlobali.SubFolderProcessoTelematico_Archiviati);
            VariabiliGlobali.strPathEmail = Path.Combine(VariabiliGlobali.strBasePath, VariabiliGlobali.SubFolderEmail);
            VariabiliGlobali.strPathFatture = Path.Combine(VariabiliGlobali.strBasePath, VariabiliGlobali.SubFolderFatture);
            VariabiliGlobali.strPathEmailBozze = Path.Combine(VariabiliGlobali.strBasePath, VariabiliGlobali.strRelativePathEmailBozze.Replace('\\', Path.DirectorySeparatorChar));
            VariabiliGlobali.strPathEmailInviate = Path.Combine(VariabiliGlobali.strBasePath, VariabiliGlobali.strRelativePathEmailInviate.Replace('\\', Path.DirectorySeparatorChar));
            string backupFolder = ParametriConfig.Leggi("backupfolder", Path.Combine(VariabiliGlobali.strBasePath, VariabiliGlobali.SubFolderBackupDefault));
            VariabiliGlobali.strPathBackup = backupFolder.TrimEnd(Path.DirectorySeparatorChar) + sep;
            VariabiliGlobali.strPathTempLocale = Path.Combine(VariabiliGlobali.strBasePath, VariabiliGlobali.SubForderTEMP);
            VariabiliGlobali.strPathTempRemota = VariabiliGlobali.strPathTempLocale;
            VariabiliGlobali.strPathDBOldRemota = Path.Combine(VariabiliGlobali.strBasePath, "_DBOld");
            foreach (string cartella in new[] { VariabiliGlobali.strPathDatabases, VariabiliGlobali.strPathErrorLogs, VariabiliGlobali.strPathDocuments,
                VariabiliGlobali.strPathDocumentiUtente, VariabiliGlobali.strPathPctData, VariabiliGlobali.strPathProcessoTelematico_PerInvio,
                VariabiliGlobali.strPathProcessoTelematico_Archiviati, VariabiliGlobali.strPathEmail, VariabiliGlobali.strPathFatture,
                VariabiliGlobali.strPathEmailBozze, VariabiliGlobali.strPathEmailInviate, VariabiliGlobali.strPathBackup, VariabiliGlobali.strPathTempLocale })
                Directory.CreateDirectory(cartella);

            // A fresh install gets its empty databases from the schema.
            System.Data.OleDb.JetDatabase.CreaDatabaseMancanti(Path.Combine(Application.StartupPath, VariabiliGlobali.SubFolderDatabase), VariabiliGlobali.strPathDatabases);

            Licenza.NOME_PRODOTTO = NomeProdotto(VariabiliGlobali.TipoSetup);
            VariabiliGlobali.SerialeLicenza = ParametriConfig.Leggi("licensekey", "");
            VariabiliGlobali.VersioneAgenda = ParametriConfig.Leggi("version", "3.9.0");
            TipoUtente.InizializzaListaTipologieUtente();
            StatoPratica.InizializzaListaStatiPratica();
            TipoScadenza.InizializzaListaTipoScadenza();
            PosizioneProcessuale.InizializzaListaPosizioniProcessuali();
            RegistroPEC.InizializzaListaRegistriPEC();
            RegistroPolisweb.InizializzaListaRegistriPolisweb();
            SettorePolisweb.InizializzaListaSettoriPolisweb();
            UfficioPT.InizializzaListaUfficiPT();
            VersioneXSD.InizializzaVersioniXSD();
            VersioneAgenda.InizializzaVersioniDistribuite();
            DistrettoGiudiziario.InizializzaListaDistrettiGiudiziari();
            ComuneIstat.CaricaComuniIstat();
            OrdineAvvocato.CaricaListaOrdiniAvvocati();
            UfficioGiudiziario.CaricaUffici();

            DataTable versioneDb = DbUtils.RiempiDataTable(VariabiliGlobali.strPathDatabaseAgenda, "SELECT [value] FROM Configurazione WHERE [key] = 'VersioneDB'");
            VariabiliGlobali.VersioneDB = versioneDb.Rows.Count > 0 ? versioneDb.Rows[0][0].ToString() : VariabiliGlobali.VersioneAgenda;
            VariabiliGlobali.VersioneSoftwareNonAllineataConDatabase = Utilita.ConfrontaVersioni(VariabiliGlobali.VersioneAgenda, VariabiliGlobali.VersioneDB) == VarUtilities.RisultatoConfronto.Minore;

            VariabiliGlobali.CodUtenteLoggato = UtenteDaImpostazioni();
            VariabiliGlobali.MonitorCorrente = Screen.PrimaryScreen.Bounds;
            Tutorial.ParserTutorial.InizializzaListaTutorial();
            LayoutListView.InizializzaLayoutListView(VariabiliGlobali.CodUtenteLoggato, Screen.PrimaryScreen.Bounds.Width, Screen.PrimaryScreen.Bounds.Height);
        }

        /// <summary>
        /// The user a setting names, else the first lawyer of the office.
        /// </summary>
        static int UtenteDaImpostazioni()
        {
            int cod;
            if (int.TryParse(ParametriConfig.Leggi("utente", ""), out cod))
                return cod;
            DataTable dt = DbUtils.RiempiDataTable(VariabiliGlobali.strPathDatabaseAgenda,
                "SELECT TOP 1 CodUtente FROM AnagraficaUtente WHERE CodTipoUtente = @CodTipoUtente ORDER BY CodUtente",
                new System.Collections.Generic.List<System.Data.OleDb.OleDbParameter> { new System.Data.OleDb.OleDbParameter("@CodTipoUtente", (int)VariabiliGlobali.TipoUtente.AvvocatoStudio) });
            return dt.Rows.Count > 0 ? Convert.ToInt32(dt.Rows[0]["CodUtente"]) : 0;
        }

        static string NomeProdotto(Licenza.Prodotto prodotto)
        {
            switch (prodotto)
            {
                case Licenza.Prodotto.AgendaBase: return Licenza.APPNAME_BASE;
                case Licenza.Prodotto.AgendaLantaTo: return Licenza.APPNAME_LantaTo;
                case Licenza.Prodotto.AgendaFREE: return Licenza.APPNAME_FREE;
                case Licenza.Prodotto.AgendaLite: return Licenza.APPNAME_LITE;
                default: return Licenza.APPNAME_Completa;
            }
        }
    }
}
