/*
 * Prepares an update of the database: it creates a DAO engine, loads the update description XML
 * and hands both, with the base folder and the database path, to MD_Utilita.AggiornaDatabase.
 */
using System;
using System.Windows.Forms;
using System.Xml;

namespace UpdatesWithXml
{
    public static class GestoreDatabase
    {
        public static void AggiornaDatabaseAgenda(string updateConfigFullPath, string dbFullPath, string BasePath)
        {
            XmlDocument updateConfig = new XmlDocument();
            object Wkp = null;

            try
            {
                // If the engine cannot be created, a message is shown and immediate termination is
                // requested through MD_Utilita; Wkp stays null.
                Wkp = new DAO.DBEngine();
            }
            catch (Exception)
            {
                MessageBox.Show("Libreria DAO.dll (Access Database) corrotta, non installata o non registrata: impossibile effettuare l'aggiornamento.", "Aggiornamento Agenda Legale Elettronica", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                MD_Utilita.TerminaAggiornamento(MD_Main.TipoTerminazione.TerminazioneImmediata);
            }

            try
            {
                updateConfig.Load(updateConfigFullPath);
            }
            catch (Exception)
            {
                MessageBox.Show("Il file Updateconfig.xml non è stato trovato o non è valido.", "Aggiornamento Agenda Legale Elettronica", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                MD_Utilita.TerminaAggiornamento(MD_Main.TipoTerminazione.TerminazioneImmediata);
            }

            // Wkp is declared as object and cast back to DAO.DBEngine here.
            MD_Utilita.AggiornaDatabase((DAO.DBEngine)Wkp, updateConfig, BasePath, dbFullPath);
        }
    }
}
