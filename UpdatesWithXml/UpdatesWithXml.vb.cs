/*
 * Prepares and then starts the update. It records the form used for progress and checks
 * administrator rights. It then finds the product's registry keys, install path and current
 * version, and builds the working folder paths from that install path. Next it prepares an empty
 * restore folder and a timestamp, makes the user close the running program and confirm, and only
 * then calls MD_Upd.UpdateVersione. Results are kept in static fields shared with the rest of the
 * update code, so the call order in AvviaAggiornamento matters: each step reads fields filled by
 * the steps before it. Each failure path shown here displays a message box, and all but the
 * administrator-check failure then call MD_Utilita.TerminaAggiornamento with a termination kind.
 */
using System;
using System.Linq;
using Microsoft.Win32;

namespace UpdatesWithXml
{
    static class MD_Main
    {
        public const bool ONLY_DB = false;

        public const string versioneFrameWorkNecessaria = "4.0";
        public const string fileSetupJava = "jre-6u34-windows-i586.exe";
        public const string fileSetupFramework = "dotNetFx40_Full_x86_x64.exe";
        public const string captionMsgBox = "Aggiornamento Agenda Legale Elettronica";
        public const string PasswordDbAgenda = ";PWD=<db-password>";

        /// <summary>
        /// Install folder read from the registry; when it is set, it ends in a forward slash, and
        /// the other path fields are built by appending to it.
        /// </summary>
        public static String strBasePath;
        public static String strPathDB;
        public static String strPathDBAgenda;
        public static String strPathDbOLD;

        public const string strFileDbAgenda = "Agenda.mdb";
        public const string strFileExeConfig = "Agenda.exe.config";

        public const string strFolderDB = @"_Database/";
        public const string strFolderDbOld = @"_DBOld/";
        public const string strFolderRestoreUpdate = @"_RestoreUpdate/";
        public static string strPathCartellaRestore;

        /// <summary>
        /// The numbers do not follow the run order: MD_Upd.UpdateVersione runs ControlloFileInUso
        /// (10) and BackupFiles (8) before CopiaNuoviFiles (4).
        /// </summary>
        public enum FaseAggiornamento
        {
            Inizializzazione = 0,
            VerificaPresenzaFrameWork = 1,
            InstallazioneFrameWork = 2,
            InstallazioneJava = 3,
            CopiaNuoviFiles = 4,
            RegistrazioneDLL = 5,
            AggiornamentoDatabase = 6,
            ErroreRipristino = 7,
            BackupFiles = 8,
            AggiornamentoTerminato = 9,
            ControlloFileInUso = 10,
            AggiornamentoVersioneSoftware = 11,

        }

        public enum StatoFile
        {
            Disponibile,
            NonTrovato,
            InUso
        }

        public enum RisultatoConfronto
        {
            Maggiore,
            Minore,
            Uguale,
            Errore
        }

        public enum TipoTerminazione
        {
            CompletatoConSuccesso,
            AnnullatoDallUtente,
            ErroreGenerico,
            ImpossibileCompletare,
            TerminazioneImmediata,
        }

        public static string VersioneSoftwareNuova;
        public static string OldVersione;

        /// <summary>
        /// Writable handles on the Agenda and AgendaPCT registry keys, opened by
        /// LeggiChiaviRegistro; rkPCT may be null, and the code here checks it before each use.
        /// </summary>
        public static Microsoft.Win32.RegistryKey rk;
        public static Microsoft.Win32.RegistryKey rkPCT;
        /// <summary>
        /// Timestamp text set once by ValorizzaAddInfo during startup.
        /// </summary>
        public static string addInfo;

        public static string[] CartelleDaEscludere = { "_Backup", "_Documents", "PCT_DATA", "_Deleted" };

        public static FormUpdate FormBase;

        /// <summary>
        /// Order matters here: the registry keys must be open before the path and version are read,
        /// and strBasePath must be set before the derived paths below are built.
        /// </summary>
        public static void AvviaAggiornamento(FormUpdate FrmUpdate)
        {
            FormBase = FrmUpdate;

            MD_Utilita.AggiornaAvanzamento(FaseAggiornamento.Inizializzazione);
            ControllaDirittiAdmin();
            LeggiChiaviRegistro();
            LeggiPathInstallazioneAgenda();
            LeggiOldVersioneSoftware();

            // Example: if the registry Path is D:\Agenda, strBasePath is D:\Agenda/ and strPathDB
            // becomes D:\Agenda/_Database/; Windows file APIs accept the mixed slashes.
            strPathDB = strBasePath + strFolderDB;
            strPathDBAgenda = strBasePath + @"_Database/" + strFileDbAgenda;
            strPathCartellaRestore = strBasePath + strFolderRestoreUpdate;
            strPathDbOLD = strBasePath + strFolderDbOld;
            // Depends on strPathCartellaRestore, which is assigned two lines above.
            CreaCartellaRestore();

            ValorizzaAddInfo();

            // Runs last, just before the update itself, so the close-the-program and backup
            // prompts appear only after all earlier checks have passed.
            ControllaEsecuzioneAgenda();

            MD_Upd.UpdateVersione();

        }

        private static bool IsAgendaExecuting()
        {
            try
            {
                // Matches processes by name without the .exe extension, so any running process
                // named Agenda counts.
                return System.Diagnostics.Process.GetProcessesByName("Agenda").Length > 0;
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show("Errore durante la ricerca dell'agenda tra i processi aperti. Eccezione:\r\n" + ex.Message,
                        captionMsgBox, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
            // Reached only after a failed lookup; returning false lets ControllaEsecuzioneAgenda
            // treat the program as not running and move on.
            return false;
        }

        private static void ControllaDirittiAdmin()
        {
            try
            {
                // The admin check applies only on Windows NT platforms; elsewhere the empty branch
                // lets the update continue without it.
                if (System.Environment.OSVersion.Platform != PlatformID.Win32NT || IsWindowsAdmin() )
                {
                }
                else
                {
                    System.Windows.Forms.MessageBox.Show("Per eseguire l'aggiornamento occorre essere amministratori del computer.",
                        captionMsgBox, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                    MD_Utilita.TerminaAggiornamento(TipoTerminazione.ImpossibileCompletare);
                }
            }
            catch (Exception ex)
            {
                // A failure to perform the check is only a warning: no termination is requested,
                // so the update goes on.
                System.Windows.Forms.MessageBox.Show("Non é stato possibile verificare se l'utente é amministratore del computer."
                    + " In caso di problemi durante l'aggiornamento, lanciare nuovamente l'aggiornamento con i diritti di amministratore."
                    + " Eccezione:\r\n" + ex.Message,
                        captionMsgBox, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }

        private static void ValorizzaAddInfo()
        {
            try
            {
                // The fields are zero-padded and joined with dots and an underscore, so the text
                // holds no characters that are invalid in file names.
                addInfo = string.Format("{0:yyyy.MM.dd_HH.mm.ss}", DateTime.Now);
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show("Errore durante la lettura della data di sistema, l'aggiornamento non può proseguire.",
                        captionMsgBox, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                MD_Utilita.TerminaAggiornamento(MD_Main.TipoTerminazione.TerminazioneImmediata);
            }
        }

        private static void CreaCartellaRestore()
        {
            try
            {
                // Any previous restore folder is removed first, so this run starts with an empty
                // one; the Exists check also covers the case where the deletion left the folder in
                // place.
                MD_Utilita.EliminaCartellaRestore();
                if (!System.IO.Directory.Exists(strPathCartellaRestore))
                {
                    System.IO.Directory.CreateDirectory(strPathCartellaRestore);
                }
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show("Errore durante la creazione della cartella di restore, l'aggiornamento non può proseguire.",
                        captionMsgBox, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                MD_Utilita.TerminaAggiornamento(MD_Main.TipoTerminazione.TerminazioneImmediata);
            }

        }

        private static void ControllaEsecuzioneAgenda()
        {
            // Retry checks the process list again; Cancel requests termination as cancelled by the
            // user.
            while (IsAgendaExecuting())
            {
                if (System.Windows.Forms.MessageBox.Show("Il programma agenda risulta in esecuzione (Agenda.exe), prima di procedere occorre chiudere l'applicazione.",
                        captionMsgBox, System.Windows.Forms.MessageBoxButtons.RetryCancel, System.Windows.Forms.MessageBoxIcon.Error) == System.Windows.Forms.DialogResult.Cancel)
                {
                    MD_Utilita.TerminaAggiornamento(TipoTerminazione.AnnullatoDallUtente);
                }
            }

            // This prompt is shown even when the program was not running; answering No cancels the
            // update.
            if (System.Windows.Forms.MessageBox.Show("Prima di effettuare l'aggiornamento, assicurarsi di aver effettuato un backup, e che nessun utente stia accedendo all'agenda o ai suoi documenti (anche in rete).\r\nContinuare?",
                        captionMsgBox, System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Exclamation) == System.Windows.Forms.DialogResult.No)
            {
                MD_Utilita.TerminaAggiornamento(TipoTerminazione.AnnullatoDallUtente);
            }
        }

        private static bool IsWindowsAdmin()
        {
            bool result = false;
            // True when the current Windows identity is in the built-in Administrators role; under
            // UAC, a member running without elevation is not counted.
            if (new System.Security.Principal.WindowsPrincipal(System.Security.Principal.WindowsIdentity.GetCurrent()).IsInRole(System.Security.Principal.WindowsBuiltInRole.Administrator))
            {
                result = true;
            }
            else
            {
                result = false;
            }
            return result;
        }

        private static void ChiediPercorsoDatabase()
        {
            // Accepts any file type, requires an existing file, and opens on the desktop.
            System.Windows.Forms.OpenFileDialog ofd = new System.Windows.Forms.OpenFileDialog()
            {
                Title = "Selezionare il database da aggiornare",
                Filter = "Tutti i file (*.*)|*.*",
                CheckFileExists = true,
                CheckPathExists = true,
                Multiselect = false,
                InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory) + @"\"

            };
            ofd.ShowDialog();
            // FileName stays empty when the dialog is cancelled, and the check below turns that
            // into a user cancellation.
            strPathDBAgenda = ofd.FileName;
            if (string.IsNullOrEmpty(strPathDBAgenda))
            {

                MD_Utilita.TerminaAggiornamento(TipoTerminazione.AnnullatoDallUtente);
            }
        }

        private static void LeggiPathInstallazioneAgenda()
        {

            try
            {
                // Reset first so that a stale value cannot survive when neither key holds a Path.
                strBasePath = "";
                // The Agenda key's Path takes precedence. AgendaPCT is used only when Agenda's
                // Path is missing or blank, which is the case after FixChiaveRegAgendaMancante has
                // created Agenda with an empty Path.
                if (!string.IsNullOrWhiteSpace(Convert.ToString(rk.GetValue("Path"))))
                {
                    // The value is joined with / before conversion; a null value would give just
                    // /, but the blank check above rules that out.
                    strBasePath = Convert.ToString(rk.GetValue("Path") + @"/");
                }
                else if (rkPCT != null && !string.IsNullOrWhiteSpace(Convert.ToString(rkPCT.GetValue("Path"))))
                {
                    strBasePath = Convert.ToString(rkPCT.GetValue("Path") + @"/");
                }


                if (string.IsNullOrWhiteSpace(strBasePath))
                {
                    System.Windows.Forms.MessageBox.Show("Non è stato possibile determinare il percorso di installazione del prodotto.\r\nPrima di eseguire l'aggiornamento occorre eseguire almeno una volta l'Agenda Elettronica.",
                    captionMsgBox, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                    MD_Utilita.TerminaAggiornamento(TipoTerminazione.TerminazioneImmediata);
                }

                // A path containing \bin\x86 is accepted only after the user confirms it.
                if (strBasePath.Contains(@"\bin\x86"))
                {
                    if (System.Windows.Forms.MessageBox.Show("Il percorso di installazione del software é " + strBasePath + "\r\nSi é sicuri di voler continuare?", captionMsgBox, System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Exclamation) == System.Windows.Forms.DialogResult.No)
                    {
                        MD_Utilita.TerminaAggiornamento(TipoTerminazione.TerminazioneImmediata);
                    }
                }

            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show("Errore durante l'analisi del percorso di installazione. Eccezione:\r\n" + ex.Message,
                    captionMsgBox, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                MD_Utilita.TerminaAggiornamento(TipoTerminazione.TerminazioneImmediata);
            }


        }

        private static void LeggiChiaviRegistro()
        {

            try
            {
                FixChiaveRegAgendaMancante();

                // Opened writable because LeggiOldVersioneSoftware may write Version back into
                // these keys.
                rk = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"SOFTWARE\ML\Agenda", true);
                rkPCT = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"SOFTWARE\ML\AgendaPCT", true);

                // Only the Agenda key is required; a missing AgendaPCT key just leaves rkPCT null.
                if (rk == null)
                {
                    System.Windows.Forms.MessageBox.Show("Prima di eseguire l'aggiornamento è necessario installare l'agenda ed eseguirla almeno una volta.",
                        captionMsgBox, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                    MD_Utilita.TerminaAggiornamento(MD_Main.TipoTerminazione.TerminazioneImmediata);
                }

            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show("Errore durante la lettura delle chiavi di registro di sistema, l'aggiornamento non può proseguire.",
                    captionMsgBox, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                MD_Utilita.TerminaAggiornamento(MD_Main.TipoTerminazione.TerminazioneImmediata);
            }


        }

        private static void FixChiaveRegAgendaMancante()
        {
            // Any exception is swallowed, so a failed repair shows up only later as
            // LeggiChiaviRegistro's missing-key message.
            try
            {
                // These locals shadow the static rk and rkPCT; LeggiChiaviRegistro opens the
                // static fields separately afterwards.
                RegistryKey rk = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"SOFTWARE\ML\Agenda", true);
                RegistryKey rkPCT = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"SOFTWARE\ML\AgendaPCT", true);
                // There is nothing to repair unless AgendaPCT exists.
                if (rkPCT == null)
                {
                    return;
                }

                if (rk == null)
                {
                    // Creates the missing Agenda key with an empty Path, so path lookup falls
                    // through to AgendaPCT, and copies AgendaPCT's Version when it is not blank.
                    rk = Microsoft.Win32.Registry.LocalMachine.CreateSubKey(@"SOFTWARE\ML\Agenda", RegistryKeyPermissionCheck.ReadWriteSubTree, RegistryOptions.None);
                    if (rk != null)
                    {
                        rk.SetValue("Path", "");
                        string vers = Convert.ToString(rkPCT.GetValue("Version"));
                        if (!string.IsNullOrWhiteSpace(vers))
                        {
                            rk.SetValue("Version", vers);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
            }
        }

        private static void LeggiOldVersioneSoftware()
        {

            // A value already in OldVersione is kept. Otherwise Version is taken from Agenda, then
            // AgendaPCT, then the executable's config file, stopping at the first value that is
            // not blank.
            if (string.IsNullOrWhiteSpace(OldVersione) && rk != null)
            {
                OldVersione = Convert.ToString(rk.GetValue("Version"));
            }

            if (string.IsNullOrWhiteSpace(OldVersione) && rkPCT != null)
            {
                OldVersione = Convert.ToString(rkPCT.GetValue("Version"));
            }

            if (string.IsNullOrWhiteSpace(OldVersione))
            {
                OldVersione = MD_License.GetVersioneSoftwareFromAgendaExeConfig();
                if (string.IsNullOrWhiteSpace(OldVersione))
                {
                    System.Windows.Forms.MessageBox.Show("Non è stato possibile determinare la versione attualmente installata del software.\r\nPrima di eseguire l'aggiornamento è necessario installare l'agenda ed eseguirla almeno una volta.",
                    captionMsgBox, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                    MD_Utilita.TerminaAggiornamento(MD_Main.TipoTerminazione.TerminazioneImmediata);
                }
                else
                {
                    // A version found only in the config file is written back to whichever keys
                    // are open, so the registry holds it on the next run.
                    if (rk != null)
                        rk.SetValue("Version", OldVersione);
                    if (rkPCT != null)
                        rkPCT.SetValue("Version", OldVersione);
                }
            }

        }
    }
}
