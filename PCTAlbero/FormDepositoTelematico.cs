/*
 * Opens the guided telematic-deposit editor for a practice in a window of its own. With IdPct 0
 * the constructor first inserts a new PCT row and stores its folder path. It then fills Guida.Dati
 * with the practice owner, the logged user, the license flag, empty attachment and signer lists
 * and the first XSD version. Finally it initializes the guide on the XSD folder and the PCT
 * folder, and reloads the file named by Comuni.DatiAttoXml when that file already exists there.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using PCTLib;
using Utilities;

namespace PCTAlbero
{
    /// <summary>
    /// Finestra che ospita la guida al deposito telematico (GuidaAdAlbero) sul PCT di una pratica:
    /// con IdPct 0 ne crea uno nuovo, altrimenti riapre il suo dati-atto.xml
    /// </summary>
    public class FormDepositoTelematico : Form
    {
        public readonly GuidaAdAlbero Guida;

        public FormDepositoTelematico(int CodPratica, int IdPct, bool LicenzaProdottoValida)
        {
            Text = "Deposito telematico";
            Size = new Size(1100, 760);
            // Zero means there is no deposit yet, so a row is created and its id is used from here
            // on.
            if (IdPct == 0)
                IdPct = NuovoPct(CodPratica);
            Guida = new GuidaAdAlbero(this) { Dock = DockStyle.Fill };
            Controls.Add(Guida);

            DataTable Pratica = DbUtils.RiempiDataTable(VariabiliGlobali.strPathDatabaseAgenda, "SELECT CodTitolare FROM Pratica WHERE CodPratica = @CodPratica",
                new List<OleDbParameter> { new OleDbParameter("CodPratica", CodPratica) });
            Guida.Dati.IdPct = IdPct;
            Guida.Dati.CodPratica = CodPratica;
            // With no matching practice row, or a null CodTitolare, the owner code is 0.
            Guida.Dati.CodTitolarePratica = Pratica.Rows.Count > 0 && Pratica.Rows[0]["CodTitolare"] != DBNull.Value ? Convert.ToInt64(Pratica.Rows[0]["CodTitolare"]) : 0;
            Guida.Dati.UtenteLoggato = new GuidaAdAlbero.DatiUtente { CodUtente = VariabiliGlobali.CodUtenteLoggato };
            Guida.Dati.LicenzaProdottoValida = LicenzaProdottoValida;
            Guida.Dati.TipoAttoSceltoInQuestaSessione = GuidaAdAlbero.TriStateBool.No;
            Guida.Dati.Allegati = new List<AllegatoBusta>();
            Guida.Dati.FirmatariAggiuntiviAttoPrincipale = new List<Avvocato>();
            // The first entry of VersioniXSD is used; its folder is also the one the existing file
            // is read with below.
            Guida.Dati.VersioneXsdAtto = VersioneXSD.VersioniXSD[0];
            Guida.Dati.AggiornaValiditàRegole();

            string CartellaPct = Utilita.GetFolderPCT(CodPratica, IdPct, true);
            // Backslashes become forward slashes, e.g. C:\Dati\Xsd turns into C:/Dati/Xsd.
            CartellaXSD Cartella = new CartellaXSD(Guida.Dati.VersioneXsdAtto.AbsoluteFolderPath.Replace('\\', '/'));
            Guida.Inizializza(Cartella, CartellaPct, VariabiliGlobali.strPathDatabaseAgenda);
            string DatiAtto = Path.Combine(CartellaPct, Comuni.DatiAttoXml);
            // Without the file, the guide starts empty, as for a new deposit.
            if (File.Exists(DatiAtto))
                Guida.scegliDocumento(Cartella.leggiXml(DatiAtto));
        }

        /// <summary>
        /// Nuova riga di PCT per la pratica, in preparazione; restituisce l'IdPct
        /// </summary>
        private static int NuovoPct(int CodPratica)
        {
            // Both date columns get the same value, with milliseconds dropped.
            DateTime Adesso = DbUtils.GetDateWithoutMilliseconds(DateTime.Now);
            List<OleDbParameter> Parametri = new List<OleDbParameter> {
                new OleDbParameter("CodPratica", CodPratica), new OleDbParameter("Data", Adesso), new OleDbParameter("DataModifica", Adesso),
                new OleDbParameter("Descrizione", "Deposito telematico"), new OleDbParameter("Stato", (int)StatoPCT.Creato) };
            int IdPct = DbUtils.EseguiQueryReturnId(VariabiliGlobali.strPathDatabaseAgenda,
                "INSERT INTO PCT (CodPratica, Data, DataModifica, Descrizione, Stato) VALUES (@CodPratica, @Data, @DataModifica, @Descrizione, @Stato)", Parametri);
            // The path depends on the new IdPct, so it can only be stored once the insert has
            // returned it; it is the same folder the constructor opens.
            DbUtils.EseguiQuery(VariabiliGlobali.strPathDatabaseAgenda, "UPDATE Pct SET Path = @Path WHERE IdPct = @IdPct",
                new List<OleDbParameter> { new OleDbParameter("Path", Utilita.GetFolderPCT(CodPratica, IdPct, true)), new OleDbParameter("IdPct", IdPct) });
            return IdPct;
        }
    }
}
