/*
 * Checks in the background for a newer published version. CheckVersione runs only when the
 * CheckVersion setting is "true"; it stores the installed version in a static field and starts a
 * BackgroundWorker. DoWork downloads the current-version file and reads it through
 * LeggiVersioneCorrente. If the installed version compares Minore, it downloads the release notes
 * and returns the current version as e.Result to the caller's handler; otherwise, or on any
 * exception, Result stays null.
 */
using System;
using System.IO;
using System.ComponentModel;
using static Utilities.VarUtilities;
using System.IO.Compression;


namespace Utilities.SoftwareUpdate
{
    public static class CheckVersion
    {
        private static String VersioneInstallata = "";
        public static readonly string NomeFileVersioneCorrente = "VersioneCorrente.txt";
        public static readonly string NomeFileReleaseNote = "ReleaseNote_1.0.xml";
        /// <summary>
        /// Built once when the class is initialized, so strPathFileAusiliari must already be set;
        /// later changes to it are not seen here.
        /// </summary>
        static String pathFileVersioneCorrente = Path.Combine(VariabiliGlobali.strPathFileAusiliari, NomeFileVersioneCorrente);


        /// <summary>
        /// Returns the trimmed first line, or "0" if the file is missing or unreadable; an empty
        /// file makes ReadLine return null, and the exception thrown by Trim is caught, leaving
        /// "0".
        /// </summary>
        static String LeggiVersioneCorrente()
        {
            String versione = "0";
            if (File.Exists(pathFileVersioneCorrente))
            {
                try
                {
                    //Leggo lo stato individuato nel file VersioneCorrente.txt
                    using (StreamReader sr = new StreamReader(pathFileVersioneCorrente))
                    {
                        versione = sr.ReadLine().Trim();
                    }
                }
                catch { } //Errore generico
            }
            return versione;
        }

        static void bgWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            //Valore di ritorno: una stringa con la VersioneCorrente

            string pathFileXml = Path.Combine(VariabiliGlobali.strPathFileAusiliari, NomeFileReleaseNote);

            try
            {
                string versioneAgendaInInstallazione = VariabiliGlobali.VersioneAgenda;
                bool risultatoDown = UtilitaInternet.DownloadFileSilent(LinkWeb.LinkVersioneCorrenteTxt, pathFileVersioneCorrente, true);
                if (risultatoDown)
                {


                    string versioneCorrente = LeggiVersioneCorrente();

                    //Se la versione attualmente installata è minore di quella valida, cancello il file AutoUpdateAgenda.exe
                    if (Utilita.ConfrontaVersioni(versioneAgendaInInstallazione, versioneCorrente) == RisultatoConfronto.Minore)
                    {
                        File.Delete(Path.Combine(VariabiliGlobali.strPathFileAusiliari, UpdateDownloader.NomeFileAutoUpdateAgenda));
                    }

                    if (Utilita.ConfrontaVersioni(VersioneInstallata, versioneCorrente) == RisultatoConfronto.Minore)
                    {
                        bool risultDownReleaseNotes = UtilitaInternet.DownloadFileSilent(LinkWeb.LinkReleaseNoteXml, pathFileXml, true);
                        if (risultDownReleaseNotes)
                        {
                            e.Result = versioneCorrente;
                        }
                    }
                }
            }
            catch
            {
            }
        }

        public static void CheckVersione(string versioneInstallata, RunWorkerCompletedEventHandler handler)
        {
            if (SettingsDB.GetParamConfig(ParametriDB.CheckVersion, 0) == "true")
            {
                // Assigned before RunWorkerAsync, so the worker thread reads the value passed to
                // this call.
                VersioneInstallata = versioneInstallata;
                BackgroundWorker bgWorker = new BackgroundWorker();
                bgWorker.DoWork += bgWorker_DoWork;
                // The caller's handler runs after DoWork ends and finds the new version, or null,
                // in e.Result.
                bgWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(handler.Invoke);
                bgWorker.RunWorkerAsync();
            }
        }
    }
}
