/*
 * Runs the update as one fixed sequence of steps. It first creates a DAO database engine, then
 * loads UpdateConfig.xml and hands that same XmlDocument to each step that reads the update
 * configuration. Each phase is announced through MD_Utilita.AggiornaAvanzamento just before it
 * runs. The engine is passed to the database step, and the install path comes from
 * MD_Main.strBasePath, which MD_Main.AvviaAggiornamento sets before calling in here. An exception
 * from any step jumps straight to the error message and a generic-error termination, so the later
 * steps are skipped.
 */
using System;

namespace UpdatesWithXml
{
    static class MD_Upd
    {
        public static void UpdateVersione()
        {
            System.Xml.XmlDocument xd = new System.Xml.XmlDocument();
            object dbEngine = null;

            try
            {
                // The engine is created before any file is touched, so a missing or unregistered
                // DAO library is reported before backup or copy begins.
                dbEngine = new DAO.DBEngine(); //Microsoft.Office.Interop.Access.Dao.DBEngine (stubs/DAO)
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show("Libreria DAO.dll (Access Database) corrotta, non installata o non registrata, impossibile effettuare l'aggiornamento.",
                        "Aggiornamento Agenda Legale Elettronica", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                MD_Utilita.TerminaAggiornamento(MD_Main.TipoTerminazione.TerminazioneImmediata);
            }

            try
            {
                // This is a relative path, so the file is looked up in the process's current
                // directory.
                xd.Load("UpdateConfig.xml");
                MD_Utilita.LeggiVersioneSoftwareDaXML(xd);
                MD_Utilita.TerminaSeUpdateNonPossibile();

                MD_Utilita.AggiornaAvanzamento(MD_Main.FaseAggiornamento.VerificaPresenzaFrameWork);
                MD_Utilita.ControllaInstallazioneFramework();

                MD_Utilita.AggiornaAvanzamento(MD_Main.FaseAggiornamento.ControlloFileInUso);
                MD_Utilita.ControlloFileInUso(MD_Main.strBasePath);

                MD_Utilita.AggiornaAvanzamento(MD_Main.FaseAggiornamento.BackupFiles);
                MD_Utilita.EseguiBackupFiles(xd);

                MD_Utilita.AggiornaAvanzamento(MD_Main.FaseAggiornamento.CopiaNuoviFiles);
                MD_Utilita.CopiaNuoviFiles(xd);

                MD_Utilita.AggiornaAvanzamento(MD_Main.FaseAggiornamento.RegistrazioneDLL);
                MD_Utilita.RegistraDDLS(xd);

                MD_Utilita.AggiornaAvanzamento(MD_Main.FaseAggiornamento.AggiornamentoDatabase);
                // Runs only after the new files are copied and the DLLs registered, and uses the
                // engine built at the top; the last argument is passed as null.
                MD_Utilita.AggiornaDatabase((DAO.DBEngine)dbEngine, xd, MD_Main.strBasePath, null);

                MD_Utilita.AggiornaAvanzamento(MD_Main.FaseAggiornamento.AggiornamentoVersioneSoftware);
                MD_Utilita.FlagAsObsolete();
                MD_Utilita.AggiornaAgendaExeConfig();
                MD_Utilita.UpgradeVersioneSoftwareRegistro();
                MD_Utilita.AggiornaVersioneInElencoApplicazioniWindows(true);

                MD_Utilita.AggiornaAvanzamento(MD_Main.FaseAggiornamento.AggiornamentoTerminato);
                MD_Utilita.TerminaAggiornamento(MD_Main.TipoTerminazione.CompletatoConSuccesso);

            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show("Si sono verificati problemi nell'aggiornamento del software.\r\nEccezione: " + ex.Message,
                        "Aggiornamento Agenda Legale Elettronica", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                MD_Utilita.TerminaAggiornamento(MD_Main.TipoTerminazione.ErroreGenerico);
            }
        }
    }
}
