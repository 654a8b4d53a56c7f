/*
 * Carries out an in-place update described by an XML manifest. It checks that the update may run,
 * offers missing runtimes and waits for locked files, then saves every touched file into a restore
 * folder. After that it replaces or deletes files, sets COM registrations, applies SQL and saved
 * queries to the Access database through DAO, merges user settings into the new config file and
 * writes the new version to the registry. All state is shared through static fields of MD_Main.
 * Failures go through TerminaAggiornamento, which on ErroreGenerico copies the restore folder back
 * before ending the process, so the backups must come before any change.
 */
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Diagnostics;
using System.IO;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using System.Xml;
using DAO;
using IWshRuntimeLibrary;
using File = System.IO.File;

namespace UpdatesWithXml
{
    /// <summary>
    /// Marks the class as a Visual Basic module, so Visual Basic code reaches its members without
    /// naming the class; every member here is static.
    /// </summary>
    [StandardModule]
    internal sealed class MD_Utilita
    {
        /// <summary>
        /// Ends the process with no rollback when the free licence is past its cut-off, or when the
        /// installed version ranks above the one being installed. It reads
        /// MD_Main.VersioneSoftwareNuova, so LeggiVersioneSoftwareDaXML has to have run first. Any
        /// comparison result other than Maggiore lets the update go on.
        /// </summary>
        public static void TerminaSeUpdateNonPossibile()
        {
            DateTime DataFineAggiornamentiFree = new DateTime(2016, 1, 1).Date;
            // The check holds from the cut-off day onward, and only when MD_License reports the
            // free edition.
            if (DateTime.Compare(DateTime.Today, DataFineAggiornamentiFree) >= 0 && MD_License.IsVersioneFree())
            {
                MessageBox.Show("Dal " + DataFineAggiornamentiFree.ToString("dd/MM/yyyy") + " non è più possibile aggiornare la versione gratuita di Agenda" + "\r\n" + "Aggiornamento non possibile.", "Aggiornamento Agenda Legale Elettronica", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                // TerminazioneImmediata shows no message of its own, so the box above is the only
                // explanation the user gets.
                TerminaAggiornamento(MD_Main.TipoTerminazione.TerminazioneImmediata);
            }
            string vOldVersione = MD_Main.OldVersione;
            string vNewVersione = MD_Main.VersioneSoftwareNuova;
            // A D marker is cut off before comparing, e.g. 5.2.1D becomes 5.2.1, so the marker
            // takes no part in the comparison.
            if (MD_Main.OldVersione.Contains("D"))
            {
                vOldVersione = MD_Main.OldVersione.Substring(0, MD_Main.OldVersione.Length - 1);
            }
            if (MD_Main.VersioneSoftwareNuova.Contains("D"))
            {
                vNewVersione = MD_Main.VersioneSoftwareNuova.Substring(0, MD_Main.VersioneSoftwareNuova.Length - 1);
            }
            // Maggiore is read as the first argument, the installed version, ranking above the
            // second; the message shows both trimmed strings.
            if (CheckVersion.confrontaVersioni(vOldVersione, vNewVersione) == CheckVersion.RisultatoConfronto.Maggiore)
            {
                MessageBox.Show("La versione  dell'Agenda Legale Elettronica che si sta cercando di installare (" + vNewVersione + ") é meno recente di quella attualmente installata (" + vOldVersione + ")" + "\r\n" + "Aggiornamento non necessario.", "Aggiornamento Agenda Legale Elettronica", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                TerminaAggiornamento(MD_Main.TipoTerminazione.TerminazioneImmediata);
            }
        }

        /// <summary>
        /// Makes sure a desktop shortcut to the main executable exists after the update. If either
        /// desktop already has a .lnk pointing at it, nothing is done. Otherwise the shortcut goes
        /// on the all-users desktop, or on the current user's desktop when that folder is missing.
        /// Errors are only reported, so a shortcut problem never stops the update.
        /// </summary>
        public static void RicreaShortcutDesktop()
        {
            string PercorsoDesktopTuttiUtenti = Environment.GetFolderPath(Environment.SpecialFolder.CommonDesktopDirectory);
            string PercorsoDesktopQuestoUtente = Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory);
            string NomeCollegamento = "Agenda Elettronica.lnk";
            // strBasePath is joined by plain concatenation here and throughout the module, so it
            // has to end with a path separator.
            string PercorsoAgendaExe = MD_Main.strBasePath + "Agenda.exe";
            try
            {
                if (EsisteCollegamentoAdAgendaSulDesktop(PercorsoAgendaExe, PercorsoDesktopTuttiUtenti, PercorsoDesktopQuestoUtente))
                {
                    // Se sul desktop di una delle cartelle utente esiste già un collegamento, non ne ricreo uno locale per evitare "doppione"
                    return;
                }

                string PercorsoCompletoCollegamento = "";

                // Cerco di creare collegamento in All Users
                if (Directory.Exists(PercorsoDesktopTuttiUtenti))
                {
                    PercorsoCompletoCollegamento = Path.Combine(PercorsoDesktopTuttiUtenti, NomeCollegamento);
                }
                // Cerco di creare collegamento in "utente corrente"
                else if (Directory.Exists(PercorsoDesktopQuestoUtente))
                {
                    PercorsoCompletoCollegamento = Path.Combine(PercorsoDesktopQuestoUtente, NomeCollegamento);
                }

                // Neither desktop folder exists, so there is nowhere to put the shortcut and the
                // method leaves quietly.
                if (string.IsNullOrWhiteSpace(PercorsoCompletoCollegamento))
                {
                    return;
                }

                // File.Delete does not fail when the file is missing; here it clears a same-named
                // shortcut so the new one is written fresh.
                File.Delete(PercorsoCompletoCollegamento);
                // CreateShortcut only builds the shortcut object in memory; nothing reaches the
                // disk until Save is called after the target is set.
                IWshShortcut shortcut = (IWshShortcut)(new WshShell().CreateShortcut(PercorsoCompletoCollegamento));
                shortcut.TargetPath = PercorsoAgendaExe;
                shortcut.Save();
            }
            catch (Exception ex)
            {
                // SetProjectError and ClearProjectError, used in every catch of this module, only
                // copy the exception into the Visual Basic Err object and reset it; they do not
                // change control flow.
                ProjectData.SetProjectError(ex);
                MessageBox.Show("Non é stato possibile ricreare il collegamento sul desktop. " + "\r\n" + "E' comunque possibile crearlo manualmente al termine dell'aggiornamento", "Aggiornamento Agenda Legale Elettronica", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                ProjectData.ClearProjectError();
            }
        }

        /// <summary>
        /// Returns true when any top-level .lnk file on the all-users or current-user desktop
        /// targets PercorsoAgendaExe, compared ignoring case. Any exception, such as an unreadable
        /// shortcut, ends the scan with false, so the caller then tries to create a shortcut
        /// itself.
        /// </summary>
        private static bool EsisteCollegamentoAdAgendaSulDesktop(string PercorsoAgendaExe, string PercorsoDesktopTuttiUtenti, string PercorsoDesktopQuestoUtente)
        {
            try
            {
                // Cerca prima nella cartella All User, poi in quella specifica dell'utente corrente.
                string[] vPathToVerify = { PercorsoDesktopTuttiUtenti, PercorsoDesktopQuestoUtente };
                foreach (string vPath in vPathToVerify)
                {
                    if (Directory.Exists(vPath))
                    {
                        var vLnkFileList = Directory.GetFiles(vPath, "*.lnk", SearchOption.TopDirectoryOnly);
                        foreach (string vLnkFile in vLnkFileList)
                        {
                            // Each shortcut is opened through a fresh WshShell; CreateShortcut on
                            // an existing .lnk loads its stored properties, so TargetPath can be
                            // read.
                            WshShell vShell = new WshShell();
                            IWshShortcut vLink = (IWshShortcut)vShell.CreateShortcut(vLnkFile);
                            var vTargetPath = vLink.TargetPath;
                            // The comparison is on the path text, so a shortcut naming the same
                            // file through a different path form is not recognised.
                            if (PercorsoAgendaExe.Equals(vTargetPath, StringComparison.InvariantCultureIgnoreCase))
                            {
                                return true;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                ProjectData.ClearProjectError();
            }
            return false;
        }

        /// <summary>
        /// Returns true as soon as one of the four listed runtime version keys can be opened under
        /// HKEY_LOCAL_MACHINE. The loop stops at the first hit, and regKey stays null only when
        /// none of them opens.
        /// </summary>
        private static bool isRightJavaVersionInstalled()
        {
            RegistryKey regKey = null;
            var javaVersionToCheck = new[] { "1.6.0_34", "1.6.0_33", "1.6.0_32", "1.6.0_31" };
            foreach (string javaVersion in javaVersionToCheck)
            {
                regKey = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\\JavaSoft\\Java Runtime Environment\\" + javaVersion, true);
                if (regKey != null)
                {
                    break;
                }
            }

            return regKey != null;
        }

        /// <summary>
        /// Returns the highest .NET Framework version named by the subkeys of the setup key,
        /// without the leading v, or 0 when none qualifies. For subkeys v2.0.50727, v3.5 and v4 the
        /// candidates are 2.0.50727, 3.5 and 4, and the one confrontaVersioni ranks highest is
        /// kept.
        /// </summary>
        private static string getLatestDotNetFrameworkVersion()
        {
            string vVersioneNetFramework = "0";
            try
            {
                // When the setup key is missing, OpenSubKey yields null and GetSubKeyNames throws
                // into the catch: a message is shown and 0 is returned, which the caller then
                // compares against 4.0.
                string[] vSubKeyNetFramework = Registry.LocalMachine.OpenSubKey("SOFTWARE\\Microsoft\\NET Framework Setup\\NDP", false).GetSubKeyNames();
                foreach (string vKey in vSubKeyNetFramework)
                {
                    // Only names starting with v, in either case, are considered; Substring(1)
                    // then drops that letter.
                    if ((vKey.Length > 0) && (vKey.ToLower().StartsWith("v")))
                    {
                        string vCurrentVersion = vKey.Substring(1);
                        if (CheckVersion.confrontaVersioni(vCurrentVersion, vVersioneNetFramework) == CheckVersion.RisultatoConfronto.Maggiore)
                        {
                            vVersioneNetFramework = vCurrentVersion;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                MessageBox.Show("Non é stata possibile individuare la versione correntemente installata del NetFramework", "Aggiornamento Agenda Legale Elettronica", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                ProjectData.ClearProjectError();
            }
            return vVersioneNetFramework;
        }
        /// <summary>
        /// Offers to run the bundled Java runtime installer when none of the accepted versions is
        /// found. The installer is started from the current working directory and awaited, but its
        /// exit code is not read and the registry is not checked again. The user is warned when
        /// they decline or the installer cannot be started, and the update goes on in every case.
        /// </summary>
        public static void ControllaInstallazioneJava()
        {
            // Set to true when the user declined or the installer could not be started; it
            // triggers the closing warning.
            bool vInstallarela = false;
            if (!isRightJavaVersionInstalled())
            {
                if (MessageBox.Show("Non è stata rilevata la presenza della versione richiesta di Java Runtime Environment (v 6.33), necessaria per il funzionamento di Agenda Elettronica. Si desidera installarla?", "Aggiornamento Agenda Legale Elettronica", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.Yes)
                {
                    // InstallaSoftware returns false only when the installer process cannot be
                    // started.
                    if (!InstallaSoftware("jre-6u34-windows-i586.exe"))
                    {
                        vInstallarela = true;
                    }
                }
                else
                {
                    vInstallarela = true;
                }
            }

            if (vInstallarela)
            {
                MessageBox.Show("L'installazione di Java Runtime Environment 6.33 non è stata completata. Il software potrebbe non funzionare correttamente.", "Aggiornamento Agenda Legale Elettronica", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }
        /// <summary>
        /// Runs only when the .NET Framework 4.0 installer sits in the current working directory;
        /// without it the framework is not checked at all. If the installed framework ranks below
        /// 4.0 the user may install it. A refusal or a failed start leads to a question about
        /// stopping, and Yes ends the update as cancelled by the user, with no rollback.
        /// </summary>
        public static void ControllaInstallazioneFramework()
        {
            if (File.Exists("dotNetFx40_Full_x86_x64.exe"))
            {
                // vIsFrameworkPresent is true when the highest installed version ranks below 4.0,
                // and only then is the installation offered.
                bool vIsFrameworkPresent = CheckVersion.confrontaVersioni(getLatestDotNetFrameworkVersion(), "4.0") == CheckVersion.RisultatoConfronto.Minore;
                bool vInstallarela = false;
                if (vIsFrameworkPresent)
                {
                    if (MessageBox.Show("Non é stata rilevata la presenza della versione richiesta di .NET Framework (4.0), necessaria per il funzionamento di Agenda Elettronica. Si desidera installarla adesso?", "Aggiornamento Agenda Legale Elettronica", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.Yes)
                    {
                        // Progress moves to the installation phase before the installer starts,
                        // because WaitForExit blocks the thread until the installer ends.
                        AggiornaAvanzamento(MD_Main.FaseAggiornamento.InstallazioneFrameWork);
                        if (InstallaSoftware("dotNetFx40_Full_x86_x64.exe"))
                        {
                            vInstallarela = false;
                        }
                        else
                        {
                            vInstallarela = true;
                        }
                    }
                    else
                    {
                        vInstallarela = true;
                    }
                }

                // vInstallarela is true when the offer was declined or the installer could not be
                // started; answering No here lets the update go on without the framework.
                if (vInstallarela)
                {
                    if (MessageBox.Show("L'installazione di .NET Framework 4.0 non é stata completata. L'agenda non funzionerà correttamente senza questo componente."+"\r\n"+"Si desidera interrompere l'aggiornamento dell'Agenda Legale Elettronica?", "Aggiornamento Agenda Legale Elettronica", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.Yes)
                    {
                        TerminaAggiornamento(MD_Main.TipoTerminazione.AnnullatoDallUtente);
                    }
                }
            }
        }
        /// <summary>
        /// Stores the version attribute of the first update element anywhere in the manifest into
        /// MD_Main.VersioneSoftwareNuova, which the version check and the registry writes read
        /// later. A missing element or attribute raises a NullReferenceException, which ends the
        /// update as ImpossibileCompletare, with no rollback.
        /// </summary>
        public static void LeggiVersioneSoftwareDaXML(XmlDocument ObjXml)
        {
            try
            {
                MD_Main.VersioneSoftwareNuova = ObjXml.SelectSingleNode("//update").Attributes["version"].Value;
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                MessageBox.Show("Si sono verificati problemi durante la lettura della versione software" + "\r\n" + "Eccezione: " + ex.Message, "Aggiornamento Agenda Legale Elettronica", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                TerminaAggiornamento(MD_Main.TipoTerminazione.ImpossibileCompletare);
                ProjectData.ClearProjectError();
            }
        }

        /// <summary>
        /// Copies the database at MD_Main.strPathDBAgenda into the strPathDbOLD folder, creating
        /// that folder if needed, under a name with MD_Main.addInfo inserted before the extension.
        /// </summary>
        private static void EseguiBackupDBAgenda()
        {
            string vPathNuovoNomeDBAgendaCopiato = "";
            string vExtension = Path.GetExtension("Agenda.mdb");
            try
            {
                vPathNuovoNomeDBAgendaCopiato = MD_Main.strPathDbOLD + "Agenda.mdb";
                if (!Directory.Exists(MD_Main.strPathDbOLD))
                {
                    Directory.CreateDirectory(MD_Main.strPathDbOLD);
                }
                // Removes the four characters of .mdb and then appends addInfo and the extension
                // again: with addInfo _1, strPathDbOLD plus the base name plus .mdb becomes
                // strPathDbOLD plus the base name plus _1.mdb.
                vPathNuovoNomeDBAgendaCopiato = vPathNuovoNomeDBAgendaCopiato.Substring(0, vPathNuovoNomeDBAgendaCopiato.Length - vExtension.Length);
                vPathNuovoNomeDBAgendaCopiato = vPathNuovoNomeDBAgendaCopiato + MD_Main.addInfo + vExtension;
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                MessageBox.Show("Si sono verificati problemi durante il backup del database AGENDA. Eccezione:" + "\r\n" + "\r\n" + ex.Message, "Aggiornamento Agenda Legale Elettronica", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                ProjectData.ClearProjectError();
            }

            try
            {
                // FileCopy deletes an older backup of the same name first, so a repeated run with
                // the same addInfo replaces it.
                FileCopy(MD_Main.strPathDBAgenda, vPathNuovoNomeDBAgendaCopiato);
            }
            catch (Exception ex2)
            {
                ProjectData.SetProjectError(ex2);
                Exception ex3 = ex2;
                MessageBox.Show("Si sono verificati problemi durante il backup del database AGENDA." + "\r\n" + "Percorso di origine: " + "Agenda.mdb" + "\r\n" +
                    "Percorso di destinazione: " + vPathNuovoNomeDBAgendaCopiato + "\r\n" +
                    "Eccezione: " + ex3.Message, "Aggiornamento Agenda Legale Elettronica", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                TerminaAggiornamento(MD_Main.TipoTerminazione.ImpossibileCompletare);
                ProjectData.ClearProjectError();
            }
        }

        /// <summary>
        /// Saves everything rollback needs. It first makes a named copy of the database in the
        /// old-database folder. Then it copies the database, the installed config and every file
        /// and folder named in the manifest into the restore folder, under their paths relative to
        /// the base path. That mirror lets RipristinaVersionePrecedente put the old installation
        /// back with a single directory copy.
        /// </summary>
        public static void EseguiBackupFiles(XmlDocument ObjXml)
        {
            EseguiBackupDBAgenda();
            // These relative paths must match the layout under strBasePath, since the restore
            // folder is copied back over it as is; Windows accepts the forward slash as a
            // separator.
            CopiaInCartellaRestore(@"_Database/Agenda.mdb");
            CopiaInCartellaRestore(@"Agenda.exe.config");
            EseguiBackupFilesInLista(ObjXml);
        }

        /// <summary>
        /// Walks the same //files/file and //files/folder nodes that CopiaNuoviFiles acts on, so
        /// every target that may be replaced or deleted is saved first, whatever its type
        /// attribute. Targets that do not exist yet are skipped by CopiaInCartellaRestore.
        /// </summary>
        private static void EseguiBackupFilesInLista(XmlDocument ObjXml)
        {
            int i = 0;
            XmlNodeList vListaFiles;
            vListaFiles = ObjXml.SelectNodes("//files/file");
            while (i < vListaFiles.Count)
            {
                CopiaInCartellaRestore(vListaFiles[i].Attributes["target"].Value);
                i += 1;
            }
            i = 0;
            vListaFiles = ObjXml.SelectNodes("//files/folder");
            while (i < vListaFiles.Count)
            {
                CopiaInCartellaRestore(vListaFiles[i].Attributes["target"].Value, true);
                i += 1;
            }
        }
        /// <summary>
        /// Copies the base path plus RelativeSourcePath to the restore folder plus the same
        /// relative path: bin\a.dll goes from base\bin\a.dll to restore\bin\a.dll. A source that
        /// does not exist is skipped silently, which covers files the update will add. An exception
        /// ends the update as ImpossibileCompletare, without rollback.
        /// </summary>
        private static void CopiaInCartellaRestore(string RelativeSourcePath, bool isFolder = false)
        {
            string SourcePath = MD_Main.strBasePath + RelativeSourcePath;
            string DestPath = MD_Main.strPathCartellaRestore + RelativeSourcePath;
            try
            {
                if (isFolder && Directory.Exists(SourcePath))
                {
                    DirectoryCopy(SourcePath, DestPath);
                }
                else if (!isFolder && File.Exists(SourcePath))
                {
                    string DestFolderName = Path.GetDirectoryName(DestPath);
                    // Nested relative paths need their folder created inside the restore tree
                    // before the copy.
                    if (!Directory.Exists(DestFolderName)) { Directory.CreateDirectory(DestFolderName); }
                    FileCopy(SourcePath, DestPath);
                }
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                Exception ex2 = ex;
                MessageBox.Show("Si sono verificati problemi durante la copia di una cartella o di un file nella cartella di restore" + "\r\n" +
                    "Percorso di origine" + SourcePath + "\r\n" +
                    "Percorso di destinazione" + DestPath + "\r\n" +
                    "Eccezione: " + ex2.Message, "Aggiornamento Agenda Legale Elettronica", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                TerminaAggiornamento(MD_Main.TipoTerminazione.ImpossibileCompletare);
                ProjectData.ClearProjectError();
            }
        }

        /// <summary>
        /// Tells missing, free and locked files apart by trying to open the file for reading and
        /// writing with no sharing. Any failure to open counts as InUso, so a read-only file, or
        /// one the user may not write, also reports InUso. The stream is closed in finally, so the
        /// probe leaves no lock behind.
        /// </summary>
        private static MD_Main.StatoFile GetStatoFile(string filePath)
        {
            MD_Main.StatoFile statoFile;
            if (!File.Exists(filePath)) { statoFile = MD_Main.StatoFile.NonTrovato; }
            else
            {
                FileStream stream = null;
                try
                {
                    stream = File.Open(filePath, FileMode.Open, FileAccess.ReadWrite, FileShare.None);
                    statoFile = MD_Main.StatoFile.Disponibile;
                }
                catch (Exception ex)
                {
                    ProjectData.SetProjectError(ex);
                    Exception ex2 = ex;
                    statoFile = MD_Main.StatoFile.InUso;
                    ProjectData.ClearProjectError();
                }
                finally { if (stream != null) { stream.Close(); } }
            }
            return statoFile;
        }
        /// <summary>
        /// Runs one statement with the DAO Database.Execute method. With segnalaErrore true, a
        /// failure is shown with the query text and false is returned. With it false, the error is
        /// swallowed and true is returned, so the caller carries on as if the statement had worked.
        /// </summary>
        private static bool ExecuteSQL(Database objDB, string queryText, bool segnalaErrore)
        {
            bool vExecuteSQLResult;
            try
            {
                objDB.Execute(queryText);
                vExecuteSQLResult = true;
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                Exception ex2 = ex;
                if (segnalaErrore)
                {
                    MessageBox.Show("Si sono verificati problemi nell'aggiornamento del database." + "\r\n" + "Query: " + queryText + "\r\n" + "Eccezione: " + ex2.Message, "Aggiornamento Agenda Legale Elettronica", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    vExecuteSQLResult = false;
                    ProjectData.ClearProjectError();
                }
                else  /*Se non devo mostrare il messaggio di errore è perchè potrebbe esserci un campo già esistente da non aggiungere */
                {
                    ProjectData.ClearProjectError();
                    vExecuteSQLResult = true;
                }
            }
            return vExecuteSQLResult;
        }

        /// <summary>
        /// Copies a folder tree into destinationPath, creating it if needed: first the files of
        /// this level, then each subfolder recursively. The copy merges, so same-named files are
        /// overwritten and other files already in the destination stay. A missing source, a folder
        /// that cannot be created or a failing subfolder returns false and leaves whatever was
        /// copied so far.
        /// </summary>
        private static bool DirectoryCopy(string sourcePath, string destinationPath)
        {
            bool vCopySuccess = false;
            if (!Directory.Exists(sourcePath))
            {
                MessageBox.Show("Attenzione: la cartella " + sourcePath + "\r\n" + "Non esiste. Funzione: DirectoryCopy", "Aggiornamento Agenda Legale Elettronica", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                vCopySuccess = false;
            }
            else
            {
                try
                {
                    if (!Directory.Exists(destinationPath))
                    {
                        Directory.CreateDirectory(destinationPath);
                    }
                }
                catch (Exception ex)
                {
                    ProjectData.SetProjectError(ex);
                    MessageBox.Show("Attenzione: Non é stato possibile creare la cartella " + destinationPath + "\r\n" + "Funzione: DirectoryCopy" + "\r\n" + "Eccezione: " + ex.Message, "Aggiornamento Agenda Legale Elettronica", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    ProjectData.ClearProjectError();
                    return false;
                }
                DirectoryInfo vCurrentDir = new DirectoryInfo(sourcePath);
                FileInfo[] Files = vCurrentDir.GetFiles();
                int i;
                FileInfo file;
                for (i = 0; i < Files.Length; i++)
                {
                    file = Files[i];
                    try
                    {
                        // Paths are joined with a forward slash, which Windows file APIs treat
                        // like a backslash.
                        FileCopy(sourcePath + @"/" + file.Name, destinationPath + @"/" + file.Name);
                    }
                    catch (Exception ex)
                    {
                        ProjectData.SetProjectError(ex);
                        MessageBox.Show("Attenzione: Non é stato possibile creare il file " + destinationPath + @"\" + file.Name + "\r\n" + "Funzione: DirectoryCopy" + "\r\n" + "Eccezione: " + ex.Message, "Aggiornamento Agenda Legale Elettronica", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        ProjectData.ClearProjectError();
                        return false;
                    }
                }
                DirectoryInfo[] subDirectories = vCurrentDir.GetDirectories();
                for (i = 0; i < subDirectories.Length; i++)
                {
                    DirectoryInfo subDir = subDirectories[i];
                    if (!DirectoryCopy(subDir.FullName, destinationPath + @"/" + subDir.Name))
                    {
                        return false;
                    }
                }
                vCopySuccess = true;
            }
            return vCopySuccess;
        }
        /// <summary>
        /// Deletes a folder tree bottom-up: every file through DeleteFileOrDirectory, then each
        /// subfolder recursively, then the folder itself. A folder that does not exist counts as
        /// deleted. The first file or subfolder that fails stops the walk and returns false,
        /// leaving the rest in place.
        /// </summary>
        private static bool DirectoryDelete(string sourcePath)
        {
            bool vDeleteSuccess = false;
            if (!Directory.Exists(sourcePath))
            {
                vDeleteSuccess = true;
            }
            else
            {
                DirectoryInfo vCurrentDir = new DirectoryInfo(sourcePath);
                FileInfo[] vFilesToDelete = vCurrentDir.GetFiles();
                int i;
                for (i = 0; i < vFilesToDelete.Length; i++)
                {
                    if (!DeleteFileOrDirectory(vFilesToDelete[i].FullName, false))
                    {
                        return false;
                    }
                }
                DirectoryInfo[] vSubDirectories = vCurrentDir.GetDirectories();
                for (i = 0; i < vSubDirectories.Length; i++)
                {
                    if (!DirectoryDelete(vSubDirectories[i].FullName))
                    {
                        return false;
                    }
                }
                // Directory.Delete without the recursive flag needs an empty folder, and the two
                // loops above have emptied it by this point.
                Directory.Delete(sourcePath);
                vDeleteSuccess = true;
            }
            return vDeleteSuccess;
        }

        /// <summary>
        /// Walks pathFolder recursively and waits on every locked file until the user frees it or
        /// cancels; Cancel ends the update as AnnullatoDallUtente, without rollback. The one file
        /// compared by name first is skipped. Subfolders whose name contains an entry of
        /// MD_Main.CartelleDaEscludere are not visited.
        /// </summary>
        public static void ControlloFileInUso(string pathFolder)
        {
            DirectoryInfo vCurrentDir = new DirectoryInfo(pathFolder);
            try
            {
                FileInfo[] vFilesInDir = vCurrentDir.GetFiles();
                string vMsg;
                for (int i = 0; i < vFilesInDir.Length; i++)
                {
                    FileInfo file = vFilesInDir[i];
                    // The read-only flag is cleared first because GetStatoFile opens for writing
                    // and would report a read-only file as in use, and FileCopy later deletes each
                    // target before copying over it.
                    file.IsReadOnly = false;
                    if (file.Name.Equals("AutoUpdateAgenda.exe", StringComparison.InvariantCultureIgnoreCase) == false)
                    {
                        // Each Retry probes the file again; the loop ends only when the file opens
                        // exclusively or the process ends through Cancel.
                        while (MD_Utilita.IsFileInUso(file.FullName))
                        {
                            // Before the usual prompt, this one file gets an extra notice about
                            // moving the update folder out of the installation folder; the retry
                            // loop still follows.
                            if (file.Name.Equals("UpdatesWithXml.exe", StringComparison.InvariantCultureIgnoreCase))
                            {
                                MessageBox.Show("Il file " + file.FullName + " risulta essere in uso." + "\r\n" + "Si avvisa che se si sta lanciando l'AutoUpdate manualmente, occorre spostare la cartella dell'AutoUpdate fuori dalla Directory di Agenda", "Aggiornamento Agenda Legale Elettronica", MessageBoxButtons.OK, MessageBoxIcon.Information);
                            }

                            vMsg = "Il file " + file.FullName + " risulta essere in uso. Chiudere il processo che lo sta utilizzando e riprovare";
                            if (MessageBox.Show(vMsg, "Aggiornamento Agenda Legale Elettronica", MessageBoxButtons.RetryCancel, MessageBoxIcon.Exclamation) == DialogResult.Cancel)
                            {
                                TerminaAggiornamento(MD_Main.TipoTerminazione.AnnullatoDallUtente);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any other error, such as a folder that cannot be listed, ends the update as
                // ErroreGenerico, which rolls back.
                ProjectData.SetProjectError(ex);
                MessageBox.Show("Si è verificato un problema durante il controllo di integrità. Directory corrente: " + "\r\n" + vCurrentDir.FullName + "\r\n" + "Eccezione: " + ex.Message, "Aggiornamento Agenda Legale Elettronica", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                TerminaAggiornamento(MD_Main.TipoTerminazione.ErroreGenerico);
                ProjectData.ClearProjectError();
            }

            DirectoryInfo[] vSubDirectories = vCurrentDir.GetDirectories();
            var vIsCartellaEsclusa = true;
            foreach (DirectoryInfo subDir in vSubDirectories)
            {
                // vIsCartellaEsclusa stays true only when no entry of CartelleDaEscludere occurs
                // in the folder name, and only then is the folder visited. The match is a
                // case-sensitive substring test, so an entry Log also skips a folder named
                // OldLogs.
                vIsCartellaEsclusa = true;
                string[] cartelleDaEscludere = MD_Main.CartelleDaEscludere;
                for (int i = 0; i < cartelleDaEscludere.Length; i++)
                {
                    string cartella = cartelleDaEscludere[i];
                    if (subDir.Name.Contains(cartella))
                    {
                        vIsCartellaEsclusa = false;
                        break;
                    }
                }

                if (vIsCartellaEsclusa)
                {
                    ControlloFileInUso(subDir.FullName);
                }
            }
        }
        /// <summary>
        /// Creates an empty marker file in an older installation under a fixed Program Files
        /// folder, with either the English or the Italian folder name, when the current
        /// installation lives elsewhere. Paths are compared in lower case, so the letter case of
        /// the base path does not matter. Errors are only reported.
        /// </summary>
        public static void FlagAsObsolete()
        {
            try
            {
                if (!MD_Main.strBasePath.ToLower().StartsWith(@"c:\program files\") && !MD_Main.strBasePath.ToLower().StartsWith(@"c:\programmi\"))
                {
                    if (Directory.Exists(@"c:\programmi\ml\agenda elettronica\") || Directory.Exists(@"c:\program files\ml\agenda elettronica\"))
                    {
                        string vPath;
                        // The Italian-named folder is preferred when both exist.
                        vPath = @"c:\programmi\ml\agenda elettronica\";
                        if (!Directory.Exists(vPath))
                        {
                            vPath = @"c:\program files\ml\agenda elettronica\";
                        }
                        // File.Create returns an open stream; closing it at once leaves an empty
                        // file and releases the handle, and an existing marker is cut to zero
                        // bytes.
                        File.Create(vPath + "_obsolete.txt").Close();
                    }
                }
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                MessageBox.Show("Si sono verificati problemi durante il flagging to obsolete" + "\r\n" + "Eccezione: " + ex.Message, "Aggiornamento Agenda Legale Elettronica", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                ProjectData.ClearProjectError();
            }
        }
        /// <summary>
        /// A missing file is not InUso, so the waiting loops built on this check end at once for
        /// it.
        /// </summary>
        private static bool IsFileInUso(string pathFile)
        {
            return MD_Utilita.GetStatoFile(pathFile) == MD_Main.StatoFile.InUso;
        }
        /// <summary>
        /// Applies the manifest's database changes to the Access file at dbFullPath, or at
        /// MD_Main.strPathDBAgenda when that is null. Each query element goes through ExecuteSQL,
        /// then each storedprocedure element through CreaStoredProcedure, inside one DAO
        /// transaction that is committed only at the end. A failing step ends the update as
        /// ErroreGenerico. PulisciTabellaPCT then runs on its own OLE DB connection, and BasePath
        /// is used only there.
        /// </summary>
        public static void AggiornaDatabase(DBEngine objDBEngine, XmlDocument ObjXml, string BasePath, string dbFullPath = null)
        {
            int i;
            string percorsoDBInput = dbFullPath ?? MD_Main.strPathDBAgenda;

            // Each Retry checks the file again; Cancel ends the update without touching the
            // database and restores the previous version.
            while (MD_Utilita.IsFileInUso(percorsoDBInput))
            {
                if (MessageBox.Show("Il file " + percorsoDBInput + " risulta essere in uso. Chiudere il processo che lo sta utilizzando e riprovare.", "Aggiornamento Agenda Legale Elettronica", MessageBoxButtons.RetryCancel, MessageBoxIcon.Exclamation) == DialogResult.Cancel)
                {
                    TerminaAggiornamento(MD_Main.TipoTerminazione.ErroreGenerico);
                }
            }

            // The transaction is opened before the database; a failed open ends the update, and
            // the pending transaction is undone when the process ends.
            objDBEngine.BeginTrans();
            // Only the first database element is taken. When the manifest has none, this is null
            // and the first SelectNodes below throws into the catch, ending the update with
            // rollback.
            XmlNode vInsiemeDiQuery = ObjXml.SelectSingleNode("//databases/database");
            XmlNodeList vDatabaseUpdateNodeList;
            Database vDatabase;
            try
            {
                // Opens the file non-exclusively and read-write, passing the database password in
                // the DAO connect string.
                vDatabase = objDBEngine.OpenDatabase(percorsoDBInput, false, false, ";PWD=<DB_PASSWORD>");

            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                MessageBox.Show("Si sono verificati problemi durante l'apertura del database" + "\r\n" + "Percorso Database: " + percorsoDBInput + "\r\n" + "Eccezione: " + ex.Message, "Aggiornamento Agenda Legale Elettronica", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                TerminaAggiornamento(MD_Main.TipoTerminazione.ErroreGenerico);
                ProjectData.ClearProjectError();
                return;
            }
            try
            {
                // An XPath starting with // searches the whole document, not only below
                // vInsiemeDiQuery, so every query element in the manifest runs, in document order.
                vDatabaseUpdateNodeList = vInsiemeDiQuery.SelectNodes("//query");
                for (i = 0; i < vDatabaseUpdateNodeList.Count; i++)
                {
                    // Only a manageerror value of exactly yes, compared case-sensitively, makes a
                    // failure stop the update with rollback; any other value lets the statement
                    // fail silently. An element without manageerror throws here and lands in the
                    // catch below.
                    if (!ExecuteSQL(vDatabase, vDatabaseUpdateNodeList[i].InnerText, Operators.CompareString(vDatabaseUpdateNodeList[i].Attributes["manageerror"].Value, "yes", false) == 0))
                    {
                        TerminaAggiornamento(MD_Main.TipoTerminazione.ErroreGenerico);
                    }
                }
                // Saved queries are created after all SQL statements have run, so they can refer
                // to tables or fields those statements add.
                vDatabaseUpdateNodeList = vInsiemeDiQuery.SelectNodes("//storedprocedure");
                for (i = 0; i < vDatabaseUpdateNodeList.Count; i++)
                {
                    if (!CreaStoredProcedure(ref vDatabase, vDatabaseUpdateNodeList[i].Attributes["name"].Value, vDatabaseUpdateNodeList[i].InnerText))
                    {
                        TerminaAggiornamento(MD_Main.TipoTerminazione.ErroreGenerico);
                    }
                }
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                Exception ex2 = ex;
                // The database is closed before rollback so its file is not held open while the
                // saved copy is written back over it.
                vDatabase.Close();
                TerminaAggiornamento(MD_Main.TipoTerminazione.ErroreGenerico);
                ProjectData.ClearProjectError();
            }
            // Reached only when every statement either succeeded or was allowed to fail. The DAO
            // database is closed before PulisciTabellaPCT opens the same file through OLE DB.
            objDBEngine.CommitTrans(0);
            vDatabase.Close();
            PulisciTabellaPCT(percorsoDBInput, BasePath);
        }

        /// <summary>
        /// Brings the COM registration of the listed DLLs in line with the manifest: register true
        /// registers a DLL that is not yet registered, and register false unregisters one that is.
        /// A DLL already in the wanted state, or missing under the base path, is left alone. The
        /// first exception shows which DLL failed and returns false, skipping the remaining
        /// entries; otherwise the result is true, also for an empty list.
        /// </summary>
        public static bool RegistraDDLS(XmlDocument ObjXml)
        {
            int i = 0;
            XmlNodeList vListaDLL = ObjXml.SelectNodes("//dllregister/file");
            if (vListaDLL != null)
            {
                while (i < vListaDLL.Count)
                {
                    try
                    {
                        // Manifest paths are relative to strBasePath, and an entry whose file is
                        // absent is skipped without a message.
                        if (File.Exists(MD_Main.strBasePath + vListaDLL[i].Attributes["path"].Value))
                        {
                            // Only true and false, compared case-sensitively, trigger an action;
                            // any other register value leaves the DLL untouched.
                            if ((Operators.CompareString(vListaDLL[i].Attributes["register"].Value, "true", false) == 0 && RegCOMServer.IsDllRegistered(MD_Main.strBasePath + vListaDLL[i].Attributes["path"].Value) == false) || (Operators.CompareString(vListaDLL[i].Attributes["register"].Value, "false", false) == 0 && RegCOMServer.IsDllRegistered(MD_Main.strBasePath + vListaDLL[i].Attributes["path"].Value)))
                            {
                                string PathDLLToRegister = MD_Main.strBasePath + vListaDLL[i].Attributes["path"].Value;
                                bool registerIt = Operators.CompareString(vListaDLL[i].Attributes["register"].Value, "true", false) == 0;
                                // registerIt is true for entries that should become registered and
                                // false for those that should stop being registered.
                                RegCOMServer.RegisterServer(ref PathDLLToRegister, ref registerIt);
                            }
                        }
                        i += 1;
                    }
                    catch (Exception ex)
                    {
                        ProjectData.SetProjectError(ex);
                        MessageBox.Show("Si sono verificati problemi durante la registrazione di una dll" + "\r\n" + "Dll corrente: " + vListaDLL[i].Attributes["path"].Value + "\r\n" + "Eccezione: " + ex.Message, "Aggiornamento Agenda Legale Elettronica", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        ProjectData.ClearProjectError();
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Applies the manifest's file entries first and its folder entries after them. Type
        /// substitute copies the new source over the target, delete removes the target, and
        /// copyifnotexists copies only when the target is absent; other types are ignored. Sources
        /// are used as given, so relative ones resolve against the working directory, while targets
        /// are joined to strBasePath. Any failure ends the update as ErroreGenerico, which rolls
        /// back.
        /// </summary>
        public static void CopiaNuoviFiles(XmlDocument ObjXml)
        {
            int i;
            XmlNodeList vListaFiles = ObjXml.SelectNodes("//files/file");
            //Prima controllo se ci sono i file e poi le cartelle
            i = 0;
            while (i < vListaFiles.Count)
            {
                // Type values are lower-cased first, so Substitute or SUBSTITUTE match as well.
                if (Operators.CompareString(vListaFiles[i].Attributes["type"].Value.ToLower(), "substitute", false) == 0)
                {
                    if (!CopiaNuovoElemento(vListaFiles[i].Attributes["new"].Value, MD_Main.strBasePath + vListaFiles[i].Attributes["target"].Value))
                    {
                        TerminaAggiornamento(MD_Main.TipoTerminazione.ErroreGenerico);
                    }
                }
                else if (Operators.CompareString(vListaFiles[i].Attributes["type"].Value.ToLower(), "delete", false) == 0)
                {
                    // File.Delete does not fail on a missing file, so a target that is already
                    // gone counts as deleted as long as its folder exists.
                    if (!DeleteFileOrDirectory(MD_Main.strBasePath + vListaFiles[i].Attributes["target"].Value))
                    {
                        TerminaAggiornamento(MD_Main.TipoTerminazione.ErroreGenerico);
                    }
                }
                else if (Operators.CompareString(vListaFiles[i].Attributes["type"].Value.ToLower(), "copyifnotexists", false) == 0)
                {
                    // copyifnotexists checks the target under strBasePath, so a file already
                    // installed keeps its current content.
                    if (!File.Exists(MD_Main.strBasePath + vListaFiles[i].Attributes["target"].Value))
                    {
                        if (!CopiaNuovoElemento(vListaFiles[i].Attributes["new"].Value, MD_Main.strBasePath + vListaFiles[i].Attributes["target"].Value))
                        {
                            TerminaAggiornamento(MD_Main.TipoTerminazione.ErroreGenerico);
                        }
                    }
                }
                i += 1;
            }

            i = 0;
            vListaFiles = ObjXml.SelectNodes("//files/folder");
            while (i < vListaFiles.Count)
            {
                if (Operators.CompareString(vListaFiles[i].Attributes["type"].Value.ToLower(), "substitute", false) == 0)
                {
                    // For folder substitution the target attribute also serves as the source,
                    // resolved against the working directory, so the update package has to hold
                    // that folder under the same relative path.
                    if (!CopiaNuovoElemento(vListaFiles[i].Attributes["target"].Value, MD_Main.strBasePath + vListaFiles[i].Attributes["target"].Value, true))
                    {
                        TerminaAggiornamento(MD_Main.TipoTerminazione.ErroreGenerico);
                    }
                }
                else if (Operators.CompareString(vListaFiles[i].Attributes["type"].Value.ToLower(), "delete", false) == 0)
                {
                    // Folder deletion goes through DirectoryDelete, where a folder that is already
                    // gone counts as success.
                    if (!DeleteFileOrDirectory(MD_Main.strBasePath + vListaFiles[i].Attributes["target"].Value, true))
                    {
                        TerminaAggiornamento(MD_Main.TipoTerminazione.ErroreGenerico);
                    }
                }
                else if (Operators.CompareString(vListaFiles[i].Attributes["type"].Value.ToLower(), "copyifnotexists", false) == 0)
                {
                    if (!Directory.Exists(MD_Main.strBasePath + vListaFiles[i].Attributes["target"].Value))
                    {
                        if (!CopiaNuovoElemento(vListaFiles[i].Attributes["new"].Value, MD_Main.strBasePath + vListaFiles[i].Attributes["target"].Value, true))
                        {
                            TerminaAggiornamento(MD_Main.TipoTerminazione.ErroreGenerico);
                        }
                    }
                }
                i += 1;
            }
        }

        /// <summary>
        /// Copies one file or folder for CopiaNuoviFiles and returns whether it worked. Folders go
        /// through DirectoryCopy and so merge into an existing target. Files get their destination
        /// folder created first and then go through FileCopy. An exception is reported with the
        /// destination path, and false is returned.
        /// </summary>
        private static bool CopiaNuovoElemento(string source, string destination, bool IsFolder = false)
        {
            bool resume;
            try
            {
                if (IsFolder)
                {
                    resume = DirectoryCopy(source, destination);
                }
                else
                {
                    if (!Directory.Exists(Path.GetDirectoryName(destination)))
                    {
                        Directory.CreateDirectory(Path.GetDirectoryName(destination));
                    }
                    resume = FileCopy(source, destination);
                }
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                Exception ex2 = ex;
                string vMessLocalizate = "del seguente file: ";
                if (IsFolder)
                {
                    vMessLocalizate = "della seguente cartella: ";
                }
                MessageBox.Show("Si sono verificati problemi nell'aggiornamento/sostituzione " + vMessLocalizate + "\r\n" + destination + "\r\n" + "Eccezione: " + ex2.Message, "Aggiornamento Agenda Legale Elettronica", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                resume = false;
                ProjectData.ClearProjectError();
            }
            return resume;
        }

        /// <summary>
        /// Replaces destination with a copy of source. The existing file is deleted first, so a
        /// read-only target throws instead of being overwritten; ControlloFileInUso clears those
        /// flags earlier. Any exception is shown and turned into false, so callers never receive an
        /// exception from here.
        /// </summary>
        private static bool FileCopy(string source, string destination)
        {
            try
            {
                if (File.Exists(destination))
                {
                    File.Delete(destination);
                }
                File.Copy(source, destination, true);
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                MessageBox.Show("Si sono verificati problemi durante la copia di un file: " + destination + "\r\n\r\n" + "Eccezione: " + ex.Message, "Aggiornamento Agenda Legale Elettronica", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                ProjectData.ClearProjectError();
                return false;
            }
            return true;
        }
        /// <summary>
        /// Cerca di creare una stored procedure con nome e testo passati per parametri. Se l'operazione fallisce, cerca di cancellare prima per sicurezza e poi la ricrea
        /// </summary>
        /// <param name="objDB">Database da usare</param>
        /// <param name="storedProcName">Nome della stored procedure</param>
        /// <param name="storedProcTEXT">Testo stored procedure</param>
        /// <returns>True se procedura ha avuto successo, False altrimenti</returns>
        /// <remarks></remarks>
        private static bool CreaStoredProcedure(ref Database objDB, string storedProcName, string storedProcTEXT)
        {
            try
            {
                // With a name given, the DAO CreateQueryDef method saves the query into the
                // database at once; it throws when a query of that name already exists, which
                // leads to the delete-and-recreate path.
                objDB.CreateQueryDef(storedProcName, storedProcTEXT);
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                try
                {
                    //Provo a cancellare la stored procedure in caso esista già
                    objDB.QueryDefs.Delete(storedProcName);
                    //Ricreo la stored procedure
                    objDB.CreateQueryDef(storedProcName, storedProcTEXT);
                }
                catch (Exception ex2)
                {
                    ProjectData.SetProjectError(ex2);
                    MessageBox.Show("Si sono verificati dei problemi nell'aggiornamento della versione software." + "\r\n" + "Funzione: UpdateStoreProcedure" + "\r\n" + "Eccezione: " + ex2.Message, "Aggiornamento Agenda Legale Elettronica", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    ProjectData.ClearProjectError();
                    // A false result makes AggiornaDatabase end the update as ErroreGenerico.
                    return false;
                }
                ProjectData.ClearProjectError();
            }
            return true;
        }

        /// <summary>
        /// Writes MD_Main.VersioneSoftwareNuova into the Version registry values.
        /// </summary>
        public static void UpgradeVersioneSoftwareRegistro()
        {
            ImpostaVersioneSoftwareRegistro(true);
        }

        /// <summary>
        /// Writes MD_Main.OldVersione back into the Version registry values;
        /// RipristinaVersionePrecedente calls it during rollback.
        /// </summary>
        public static void RestoreVersioneSoftwareRegistro()
        {
            ImpostaVersioneSoftwareRegistro();
        }

        /// <summary>
        /// A failure while writing the new version ends the update with rollback. A failure while
        /// restoring is only reported, so the rollback already in progress can still copy the
        /// files back.
        /// </summary>
        private static void ImpostaVersioneSoftwareRegistro(bool NuovaVersione = false)
        {
            try
            {
                // IIf evaluates both arguments and returns the chosen one as object, hence the
                // conversion to string.
                string vValoreNuovaVersioneInRegistro = Conversions.ToString(Interaction.IIf(NuovaVersione, MD_Main.VersioneSoftwareNuova, MD_Main.OldVersione));
                // MD_Main.rk has to be opened writable beforehand; rkPCT is optional and gets the
                // same value only when it was opened.
                MD_Main.rk.SetValue("Version", vValoreNuovaVersioneInRegistro);
                if ((MD_Main.rkPCT != null))
                    MD_Main.rkPCT.SetValue("Version", vValoreNuovaVersioneInRegistro);
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                MessageBox.Show("Si sono verificati dei problemi nella modifica della versione software nel registro di sistema." + "\r\n" + "Eccezione: " + ex.Message, "Aggiornamento Agenda Legale Elettronica", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                if (NuovaVersione)
                {
                    TerminaAggiornamento(MD_Main.TipoTerminazione.ErroreGenerico);
                }
                ProjectData.ClearProjectError();
            }
        }
        /// <summary>
        /// Sets DisplayVersion of the program's entry in the installed-programs list to the new
        /// version, or back to the old one when NuovaVersione is false. The native registry path is
        /// tried first and the Wow6432Node path second. A value is only overwritten when it already
        /// exists, and every error is ignored, so a missing entry never stops the update.
        /// </summary>
        public static void AggiornaVersioneInElencoApplicazioniWindows(bool NuovaVersione)
        {
            try
            {
                string guidCUpdateFilters = "{8BB8F919-9151-4562-82D6-F3858B1525C0}";
                // se il sistema è a 64 bit il valore viene collocato in HKEY_LOCAL_MACHINE\SOFTWARE\Wow6432Node\Microsoft\Windows\
                string RegPathSystem32 = @"SOFTWARE\Wow6432Node\Microsoft\Windows\CurrentVersion\Uninstall\" + guidCUpdateFilters;
                string RegPathSystem64 = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\" + guidCUpdateFilters;
                // RegPathSystem64 is tried first, and RegPathSystem32, which holds the Wow6432Node
                // path, only when that key cannot be opened.
                RegistryKey regKeyAppRoot = Registry.LocalMachine.OpenSubKey(RegPathSystem64, true);
                if (regKeyAppRoot == null)
                    regKeyAppRoot = Registry.LocalMachine.OpenSubKey(RegPathSystem32, true);
                // Requiring an existing DisplayVersion keeps the method from adding a value to an
                // entry that never had one.
                if (regKeyAppRoot != null && regKeyAppRoot.GetValue("DisplayVersion") != null)
                    regKeyAppRoot.SetValue("DisplayVersion", Interaction.IIf(NuovaVersione, MD_Main.VersioneSoftwareNuova, MD_Main.OldVersione));
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                ////chiave di registro non trovata, probabilmente il programma è stato copiato a mano e non risulta tra quelli installtti
                ////in ognicaso non è un problema bloccante
                ProjectData.ClearProjectError();
            }
        }

        /// <summary>
        /// Path of the installed config file that AggiornaAgendaExeConfig rewrites; the packaged
        /// config is read from the working directory instead.
        /// </summary>
        public static string GetPathAgendaExeConfigDaAggiornare()
        {
            return Path.Combine(MD_Main.strBasePath, "Agenda.exe.config");
        }

        /// <summary>
        /// Rebuilds the installed config from the packaged one while keeping the user's settings.
        /// From the installed file it saves the first line containing each of licensekey,
        /// backupfolder, defaultnetworkpath and AllowMultipleInstances, plus every line of the
        /// first networkpath block. It then deletes that file and writes the packaged file line by
        /// line, putting each saved line in place of the first packaged line with the same keyword.
        /// A missing file or any error ends the update as ErroreGenerico, which brings back the
        /// saved config.
        /// </summary>
        public static void AggiornaAgendaExeConfig()
        {
            string vPathExeConfig = "Agenda.exe.config";
            string vPathFileConfigDaleggere = GetPathAgendaExeConfigDaAggiornare();
            if ((File.Exists(vPathExeConfig) == false))
            {
                MessageBox.Show("Si sono verificati dei problemi nell'aggiornamento del file di configurazione: " + "\r\n" + "File non trovato: " + vPathExeConfig + "\r\n" + "Funzione: AggiornaAgendaExeConfig", "Aggiornamento Agenda Legale Elettronica", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                TerminaAggiornamento(MD_Main.TipoTerminazione.ErroreGenerico);
            }
            if ((File.Exists(vPathFileConfigDaleggere) == false))
            {
                MessageBox.Show("Si sono verificati dei problemi nell'aggiornamento del file di configurazione: " + "\r\n" + "File non trovato: " + vPathFileConfigDaleggere + "\r\n" + "Funzione: AggiornaAgendaExeConfig", "Aggiornamento Agenda Legale Elettronica", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                TerminaAggiornamento(MD_Main.TipoTerminazione.ErroreGenerico);
            }
            try
            {
                //Cerco impostazioni presenti
                //Apro il file di configurazione agenda.exe.config
                StreamReader vReaderAgendaExeConfig = new StreamReader(vPathFileConfigDaleggere);
                string vBackupFolder = "";
                string vLicenseKey = "";
                string vDefaultNetworkPath = "";
                string vLine = "";
                List<string> vListPathNetwork = new List<string>();
                string vAllowMultipleInstances = "";
                while (vReaderAgendaExeConfig.Peek() >= 0)
                {
                    vLine = vReaderAgendaExeConfig.ReadLine();
                    // Matching is a substring test on whole lines; only the first line with each
                    // keyword is kept, because the saved string is no longer empty afterwards.
                    if (string.IsNullOrEmpty(vLicenseKey) & vLine.Contains("licensekey"))
                    {
                        vLicenseKey = vLine;
                        continue;
                    }
                    if (string.IsNullOrEmpty(vBackupFolder) & vLine.Contains("backupfolder"))
                    {
                        vBackupFolder = vLine;
                        continue;
                    }
                    if (string.IsNullOrEmpty(vDefaultNetworkPath) & vLine.Contains("defaultnetworkpath"))
                    {
                        vDefaultNetworkPath = vLine;
                        continue;
                    }
                    if (vListPathNetwork.Count == 0 & vLine.Contains("<networkpath>"))
                    {
                        //l'elemento networkpath è un gruppo a cui feccio il backup tutto
                        while (vLine.Contains("</networkpath>") == false)
                        {
                            vListPathNetwork.Add(vLine);
                            vLine = vReaderAgendaExeConfig.ReadLine();
                        }
                        vListPathNetwork.Add(vLine);
                        continue;
                    }
                    if (string.IsNullOrEmpty(vAllowMultipleInstances) & vLine.Contains("AllowMultipleInstances"))
                    {
                        vAllowMultipleInstances = vLine;
                        continue;
                    }
                }
                vReaderAgendaExeConfig.Close();
                // The installed file is deleted before the new one is written, so after this point
                // an error leaves only the restore folder copy to fall back on.
                File.Delete(vPathFileConfigDaleggere);
                //creo il file nuovo con le nuove impostazioni
                StreamWriter vWriterNewConfig = new StreamWriter(vPathFileConfigDaleggere);
                int i = 0;
                // The packaged config drives the output: its lines set the order and bring in any
                // new settings, while saved lines only replace matching ones.
                StreamReader vReadConfigFileNew = new StreamReader(vPathExeConfig);
                while (vReadConfigFileNew.Peek() >= 0)
                {
                    vLine = vReadConfigFileNew.ReadLine();
                    if (!string.IsNullOrEmpty(vLicenseKey) & vLine.Contains("licensekey"))
                    {
                        vWriterNewConfig.WriteLine(vLicenseKey);
                        // Clearing the saved line after writing it means a second packaged line
                        // with the same keyword is copied unchanged.
                        vLicenseKey = "";
                        continue;
                    }
                    if (!string.IsNullOrEmpty(vDefaultNetworkPath) & vLine.Contains("defaultnetworkpath"))
                    {
                        vWriterNewConfig.WriteLine(vDefaultNetworkPath);
                        vDefaultNetworkPath = "";
                        continue;
                    }
                    if (!string.IsNullOrEmpty(vBackupFolder) & vLine.Contains("backupfolder"))
                    {
                        vWriterNewConfig.WriteLine(vBackupFolder);
                        vBackupFolder = "";
                        continue;
                    }
                    // i doubles as a marker: it starts at 0 and, once the saved block is written,
                    // equals the number of saved lines, so only the first packaged block is
                    // replaced. The packaged block's own lines, up to and including the closing
                    // tag, are read and dropped.
                    if (i == 0 & vLine.Contains("<networkpath>"))
                    {
                        int vCountListPathNetwork = vListPathNetwork.Count - 1;
                        i = 0;
                        for (; i <= vCountListPathNetwork; i++)
                        {
                            vWriterNewConfig.WriteLine(vListPathNetwork[i]);
                        }
                        while (vLine.Contains("</networkpath>") == false)
                        {
                            vLine = vReadConfigFileNew.ReadLine();
                        }
                        continue;
                    }
                    if (!string.IsNullOrEmpty(vAllowMultipleInstances) & vLine.Contains("AllowMultipleInstances"))
                    {
                        vWriterNewConfig.WriteLine(vAllowMultipleInstances);
                        vAllowMultipleInstances = "";
                        continue;
                    }
                    // Every line not matched above is copied from the packaged file unchanged.
                    vWriterNewConfig.WriteLine(vLine);
                }
                vReadConfigFileNew.Close();
                vWriterNewConfig.Close();
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                MessageBox.Show("Si sono verificati dei problemi nell'aggiornamento del file di configurazione. Eccezione: " + ex.Message, "Aggiornamento Agenda Legale Elettronica", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                TerminaAggiornamento(MD_Main.TipoTerminazione.ErroreGenerico);
                ProjectData.ClearProjectError();
            }
        }

        /// <summary>
        /// Checks each row of the PCT table: its Path, with null read as empty, is combined with
        /// BasePath, and when that folder does not exist the method tries to create it. Rows whose
        /// folder cannot be created are deleted afterwards, and existing folders are left alone. It
        /// uses OLE DB with the Jet 4.0 provider and the same password as the DAO connection, and
        /// it only reports errors without ending the update.
        /// </summary>
        private static bool PulisciTabellaPCT(string dbFullPath, string BasePath)
        {
            var result = false;
            string vConnectionString = "Provider=Microsoft.Jet.OLEDB.4.0;Jet OLEDB:Database Password=<DB_PASSWORD>;Data Source=" + dbFullPath;
            List<object> vListaIDPCTDaCANCELLARE = new List<object>();
            string vSqlDeleteRiga = "";
            OleDbConnection vConnectionDB = null;
            try
            {
                vConnectionDB = new OleDbConnection(vConnectionString);

                // All columns are read, but only Path and IDPCT are used.
                OleDbCommand vCommand = new OleDbCommand("SELECT * FROM PCT", vConnectionDB);
                vConnectionDB.Open();

                OleDbDataReader vDataReader = vCommand.ExecuteReader();
                while (vDataReader.Read())
                {
                    // IIf evaluates both branches, but reading the field twice has no side effect;
                    // DBNull becomes an empty string.
                    string vPath = Conversions.ToString(Interaction.IIf(vDataReader["Path"].Equals(DBNull.Value), "", vDataReader["Path"]));
                    // Path.Combine returns the stored path itself when it is rooted; otherwise,
                    // with BasePath base and Path docs\x, the folder checked is base\docs\x.
                    vPath = Path.Combine(BasePath, vPath);
                    if (!Directory.Exists(vPath))
                    {
                        // Se non esiste la cartella che dovrebbe esserci, provo a crearla
                        try
                        {
                            // Failing to create the folder is what marks the row; its IDPCT is
                            // collected here and deleted only later.
                            Directory.CreateDirectory(vPath);
                        }
                        catch (Exception ex)
                        {
                            ProjectData.SetProjectError(ex);
                            Exception ex2 = ex;
                            vListaIDPCTDaCANCELLARE.Add(vDataReader["IDPCT"]);
                            ProjectData.ClearProjectError();
                        }
                        // La cartella creata solo per la verifica viene rimossa
                        if (Directory.Exists(vPath))
                        {
                            Directory.Delete(vPath);
                        }
                    }
                }
                vDataReader.Close();

                // Deletes run only after the reader loop ends and the reader is closed, so rows are
                // not removed while the reader is still walking them.
                foreach (object vIDPCT in vListaIDPCTDaCANCELLARE)
                {
                    // OLE DB uses positional ? placeholders, so the parameter name passed below is
                    // only a label, and the value keeps the type it had in the reader.
                    vSqlDeleteRiga = "DELETE FROM PCT WHERE IDPCT = ?";
                    OleDbCommand vCommandDelete = new OleDbCommand(vSqlDeleteRiga, vConnectionDB);
                    vCommandDelete.Parameters.AddWithValue("IDPCT", vIDPCT);
                    vCommandDelete.ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                MessageBox.Show("Si sono verificati dei problemi durante l'aggiornamento di una tabella nel database" + "\r\n" + "Funzione: PulisciTabellaPCT" + "\r\n" + "Eccezione: " + ex.Message, "Aggiornamento Agenda Legale Elettronica", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                ProjectData.ClearProjectError();
            }
            finally
            {
                // The connection is closed in finally so the database file is not held open after
                // an error.
                if (vConnectionDB != null && vConnectionDB.State != ConnectionState.Closed)
                {
                    vConnectionDB.Close();
                }
            }
            vListaIDPCTDaCANCELLARE.Clear();
            return result;
        }

        /// <summary>
        /// Deletes a folder tree through DirectoryDelete, or a single file through File.Delete,
        /// showing a message and returning false when the file cannot be deleted. File.Delete does
        /// not fail on a missing file, so a file that is already gone counts as deleted.
        /// </summary>
        private static bool DeleteFileOrDirectory(string sourcePath, bool isFolder = false)
        {
            bool vFunctionResult;
            if (isFolder)
            {
                vFunctionResult = DirectoryDelete(sourcePath);
            }
            else
            {
                try
                {
                    File.Delete(sourcePath);
                    vFunctionResult = true;
                }
                catch (Exception ex)
                {
                    ProjectData.SetProjectError(ex);
                    MessageBox.Show("Si sono verificati dei problemi durante l'eliminazione di un file." + "\r\n" + "File: " + sourcePath + "\r\n" + "Funzione: DeleteFileOrDirectory" + "\r\n" + "Eccezione: " + ex.Message, "Aggiornamento Agenda Legale Elettronica", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    vFunctionResult = false;
                    ProjectData.ClearProjectError();
                }
            }
            return vFunctionResult;
        }

        /// <summary>
        /// Starts nomeFile, so a bare file name resolves against the working directory, and blocks
        /// until the process exits. True means only that the process could be started; its exit
        /// code is not inspected.
        /// </summary>
        private static bool InstallaSoftware(string nomeFile)
        {
            bool vOperationResult;
            try
            {
                Process.Start(nomeFile).WaitForExit();
                vOperationResult = true;
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                MessageBox.Show("Errore durante l'installazione del seguente file: " + "\r\n" + nomeFile + "\r\n" + "Eccezione: " + ex.Message, "Aggiornamento Agenda Legale Elettronica", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                vOperationResult = false;
                ProjectData.ClearProjectError();
            }
            return vOperationResult;
        }

        /// <summary>
        /// Maps an update phase to a fixed percentage and caption and hands them to
        /// MD_Main.FormBase. The percentages rise with the listed phases: 0, 5, 10, 30, 35, 40, 65,
        /// 70, 95 and 100, with the rollback phase sharing 95 with the version step. A phase not
        /// listed shows 0 with an empty caption.
        /// </summary>
        public static void AggiornaAvanzamento(MD_Main.FaseAggiornamento fase)
        {
            string vDescrizioneFase = "";
            int vPercentuale = 0;
            switch (fase)
            {
                case MD_Main.FaseAggiornamento.Inizializzazione:
                    vDescrizioneFase = "Inizialiazzazione";
                    vPercentuale = 0;
                    break;
                case MD_Main.FaseAggiornamento.VerificaPresenzaFrameWork:
                    vDescrizioneFase = "Verifica della presenenza di Microsoft .Net Framework";
                    vPercentuale = 5;
                    break;
                case MD_Main.FaseAggiornamento.InstallazioneFrameWork:
                    vDescrizioneFase = "Installazione di Microsoft .Net Framework";
                    vPercentuale = 10;
                    break;
                case MD_Main.FaseAggiornamento.ControlloFileInUso:
                    vDescrizioneFase = "Controllo integrità file";
                    vPercentuale = 30;
                    break;
                case MD_Main.FaseAggiornamento.BackupFiles:
                    vDescrizioneFase = "Creazione copia di backup dei files ";
                    vPercentuale = 35;
                    break;
                case MD_Main.FaseAggiornamento.CopiaNuoviFiles:
                    vDescrizioneFase = "Copia dei nuovi files";
                    vPercentuale = 40;
                    break;
                case MD_Main.FaseAggiornamento.RegistrazioneDLL:
                    vDescrizioneFase = "Registrazione delle DLLs";
                    vPercentuale = 65;
                    break;
                case MD_Main.FaseAggiornamento.AggiornamentoDatabase:
                    vDescrizioneFase = "Aggiornamento del database interno";
                    vPercentuale = 70;
                    break;
                case MD_Main.FaseAggiornamento.AggiornamentoVersioneSoftware:
                    vDescrizioneFase = "Aggiornamento versione software";
                    vPercentuale = 95;
                    break;
                case MD_Main.FaseAggiornamento.ErroreRipristino:
                    vDescrizioneFase = "Ripristino versione precedente";
                    vPercentuale = 95;
                    break;
                case MD_Main.FaseAggiornamento.AggiornamentoTerminato:
                    vDescrizioneFase = "Aggiornamento completato";
                    vPercentuale = 100;
                    break;
            }
            // FormBase has to exist before the first call, since every progress update goes
            // through it.
            MD_Main.FormBase.Aggiorna(vPercentuale, vDescrizioneFase);
        }


        /// <summary>
        /// Ends the whole update: it shows the message for the given kind, rolls back first for
        /// ErroreGenerico, deletes the restore folder and then ends the process through
        /// ProjectData.EndApp, so code after a call to it does not run. Only ErroreGenerico
        /// restores anything; ImpossibileCompletare and AnnullatoDallUtente leave the installation
        /// as it is, so they suit only points before any installed file has changed.
        /// TerminazioneImmediata and unknown kinds show no message.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.NoOptimization)]
        public static void TerminaAggiornamento(MD_Main.TipoTerminazione terminazione)
        {
            switch (terminazione)
            {
                case MD_Main.TipoTerminazione.ImpossibileCompletare:
                    MessageBox.Show("Impossibile completare l'aggiornamento", "Aggiornamento Agenda Legale Elettronica", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    break;
                case MD_Main.TipoTerminazione.AnnullatoDallUtente:
                    MessageBox.Show("Aggiornamento annullato dall'utente", "Aggiornamento Agenda Legale Elettronica", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    break;
                case MD_Main.TipoTerminazione.CompletatoConSuccesso:
                    MessageBox.Show("Aggiornamento effettuato con successo", "Aggiornamento Agenda Legale Elettronica", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    break;
                case MD_Main.TipoTerminazione.ErroreGenerico:
                    // The rollback result only decides which message is shown; the process ends
                    // either way.
                    if (RipristinaVersionePrecedente())
                    {
                        MessageBox.Show("Aggiornamento non riuscito. Ripristinata versione precedente", "Aggiornamento Agenda Legale Elettronica", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    }
                    else
                    {
                        MessageBox.Show("Aggiornamento non riuscito. Non é stato possibile ripristinare la versione precedente. Si consiglia di contattare il servizio di assistenza", "Aggiornamento Agenda Legale Elettronica", MessageBoxButtons.OK, MessageBoxIcon.Hand);

                    }
                    break;
                case MD_Main.TipoTerminazione.TerminazioneImmediata:
                    break;
                default:
                    break;
            }
            // The restore folder is deleted only after rollback, because rollback reads from it.
            EliminaCartellaRestore();
            ProjectData.EndApp();
        }

        /// <summary>
        /// Deletes the temporary restore folder and its contents; a failure is reported and ends
        /// the process immediately.
        /// </summary>
        public static void EliminaCartellaRestore()
        {
            if (DirectoryDelete(MD_Main.strPathCartellaRestore) == false)
            {
                MessageBox.Show("Non é stato possibile eliminare la cartella temporanea di restore (" + MD_Main.strPathCartellaRestore + ")", "Aggiornamento Agenda Legale Elettronica", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                TerminaAggiornamento(MD_Main.TipoTerminazione.TerminazioneImmediata);
            }
        }

        /// <summary>
        /// Puts the previous version back. It updates progress, writes the old version to the
        /// registry and to the installed-programs list, then copies the restore folder over the
        /// base path. The result reflects only that copy. Because DirectoryCopy merges, files the
        /// update added without a backup stay in place, while every backed-up file, including the
        /// database and config, is overwritten with its saved copy.
        /// </summary>
        private static bool RipristinaVersionePrecedente()
        {
            bool resume;
            AggiornaAvanzamento(MD_Main.FaseAggiornamento.ErroreRipristino);
            RestoreVersioneSoftwareRegistro();
            AggiornaVersioneInElencoApplicazioniWindows(false);
            // The registry is reset before the copy, so even a failed copy leaves the old version
            // number recorded.
            resume = DirectoryCopy(MD_Main.strPathCartellaRestore, MD_Main.strBasePath);
            return resume;
        }
    }
}
