/*
 * Represents one attachment of an email draft, read from a row of the EmailBozzeAllegati table,
 * and keeps a reference to its parent draft. The constructor reads the row: a null size becomes 0,
 * and the fifth base argument is NomeFile plus ".p7m" when DaFirmare is true, otherwise an empty
 * string. GetAllegatoFromDb loads a single attachment. SetDaFirmareFlag writes the flag to the
 * database first and only then updates the object. EliminaAllegato deletes the file, any signed
 * copy, the row and finally the list entry, in that order.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.IO;
using System.Windows.Forms;

namespace Utilities
{
    /// <summary>
    /// Allegato di una email in preparazione (tabella EmailBozzeAllegati), salvato nella cartella allegati della bozza
    /// </summary>
    public class AllegatoEmailBozza : AllegatoEmail
    {
        public EmailBozza Bozza;
        public long ID;
        public DateTime DataInserimento;

        // INIZIALIZZAZIONE dall'allegato contenuto nel DB
        public AllegatoEmailBozza(DataRow RigaDb, EmailBozza Bozza)
            : base(RigaDb["NomeFile"].ToString(),
                   Bozza.CartellaAllegati,
                   Convert.ToBoolean(RigaDb["DaFirmare"]),
                   RigaDb["Dimensione"] != DBNull.Value ? Convert.ToInt64(RigaDb["Dimensione"]) : 0,
                   Convert.ToBoolean(RigaDb["DaFirmare"]) ? RigaDb["NomeFile"].ToString() + ".p7m" : "")
        {
            this.Bozza = Bozza;
            ID = Convert.ToInt64(RigaDb["ID"]);
            DataInserimento = Convert.ToDateTime(RigaDb["DataInserimento"]);
        }

        // Get from Db
        public static AllegatoEmailBozza GetAllegatoFromDb(EmailBozza Bozza, long IdAllegato)
        {
            // The query also filters by the draft's ID, so an attachment ID that belongs to
            // another draft yields null.
            string Query = "SELECT * FROM EmailBozzeAllegati WHERE IdEmailBozza = @IdEmailBozza AND ID = @IdAllegato";
            List<OleDbParameter> Param = new List<OleDbParameter>()
            {
                new OleDbParameter("IdEmailBozza", Bozza.ID),
                new OleDbParameter("IdAllegato", IdAllegato),
            };

            DataTable Tabella = DbUtils.RiempiDataTable(VariabiliGlobali.strPathDatabaseAgenda, Query, Param);
            // No matching row returns null and more than one throws, so a caller gets at most one
            // attachment.
            if (Tabella.Rows.Count == 0)
                return null;
            else if (Tabella.Rows.Count > 1)
                throw new Exception("AllegatoEmailBozza.GetAllegatoFromDb: Troppi record trovati");
            else
                return new AllegatoEmailBozza(Tabella.Rows[0], Bozza);
        }

        public bool SetDaFirmareFlag(bool DaFirmare)
        {
            List<OleDbParameter> Param = new List<OleDbParameter>()
            {
                new OleDbParameter("DaFirmare", DaFirmare),
                new OleDbParameter("ID", ID),
            };
            // When the update fails, the in-memory flag is left as it was, so the object keeps
            // matching the table.
            if (!DbUtils.EseguiQueryOrGiveFalse(VariabiliGlobali.strPathDatabaseAgenda, "UPDATE EmailBozzeAllegati SET DaFirmare = @DaFirmare WHERE ID = @ID", Param, false, false))
                return false;

            this.DaFirmare = DaFirmare;
            return true;
        }

        // Elimina allegato (file, eventuale file firmato e riga del Db) e lo toglie dalla bozza
        public bool EliminaAllegato()
        {
            try
            {
                // If the main file cannot be deleted, the method stops here and leaves the signed
                // copy, the row and the list untouched.
                if (!Utilita.DeleteFile(file, true))
                    return false;
                // The signed copy is optional, and the result of deleting it is ignored.
                if (fileFirmato != null && File.Exists(fileFirmato.FullName))
                    Utilita.DeleteFile(fileFirmato, true);

                List<OleDbParameter> Param = new List<OleDbParameter>() { new OleDbParameter("ID", ID) };
                DbUtils.EseguiQuery(VariabiliGlobali.strPathDatabaseAgenda, "DELETE FROM EmailBozzeAllegati WHERE ID = @ID", Param);

                // The attachment is removed from Bozza.Allegati only after its files and row are
                // gone.
                Bozza.Allegati.Remove(this);
                return true;
            }
            catch (Exception ex)
            {
                // Any exception from the steps above is shown to the user and returned as false,
                // and steps already done are not undone.
                MessageBox.Show("Errore durante l'eliminazione del seguente allegato:\n" + NomeFile + "\nDettaglio errore: " + ex.Message, "ERRORE", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
        }
    }
}
