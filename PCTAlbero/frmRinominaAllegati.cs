/*
 * Supplies, as overrides of frmRinominaAllegatiNotificazione, the PctAllegati name update and the
 * log type for renaming a filing attachment.
 */
using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.IO;
using Utilities;

namespace PCTAlbero
{
    /// <summary>
    /// Rinomina un allegato del PCT come quello della notificazione (file e copia firmata .p7m), con il nome
    /// nella tabella PctAllegati.
    /// </summary>
    public class frmRinominaAllegati : frmRinominaAllegatiNotificazione
    {
        /// <summary>
        /// Kept as text and converted to Int32 only when the update runs, so a non-numeric id
        /// throws there.
        /// </summary>
        private readonly string IdPct;

        public frmRinominaAllegati(FileInfo FileAllegato, string IdPct) : base(FileAllegato, IdPct)
        {
            this.IdPct = IdPct;
        }

        protected override void AggiornaNomeSulDb(string VecchioNome, string NuovoNome)
        {
            // OleDb binds by position, so this order must match the placeholders: NomeFile, IdPct,
            // VecchioNome.
            List<OleDbParameter> Parametri = new List<OleDbParameter> {
                new OleDbParameter("NomeFile", NuovoNome), new OleDbParameter("IdPct", Convert.ToInt32(IdPct)), new OleDbParameter("VecchioNome", VecchioNome) };
            // Matching both IdPct and the old name limits the change to this filing's row.
            DbUtils.EseguiQuery(VariabiliGlobali.strPathDatabaseAgenda,
                "UPDATE PctAllegati SET NomeFile = @NomeFile WHERE IdPct = @IdPct AND NomeFile = @VecchioNome", Parametri, null, true);
        }

        protected override VarUtilities.LogType TipoLog { get { return VarUtilities.LogType.PCT_Database; } }
    }
}
