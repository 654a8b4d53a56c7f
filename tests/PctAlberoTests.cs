using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Mono.Data.Sqlite;
using PCTLib;
using Utilities;
using Xunit;

namespace Agenda.Tests
{
    // The filing wizard (A12) through its host, on a case of a database made by the start.
    public class PctAlberoTests
    {
        static long Inserisci(string sql, params object[] valori)
        {
            using (var c = new SqliteConnection("Data Source=" + VariabiliGlobali.strPathDatabaseAgenda))
            {
                c.Open();
                var cmd = c.CreateCommand();
                cmd.CommandText = sql + "; SELECT last_insert_rowid();";
                for (int i = 0; i < valori.Length; i++) cmd.Parameters.AddWithValue("@p" + i, valori[i]);
                return Convert.ToInt64(cmd.ExecuteScalar());
            }
        }

        /// <summary>
        /// The start on a new folder, the logged-in lawyer's PEC (which the wizard looks for to send the envelope) and a
        /// case of theirs, whose code is returned.
        /// </summary>
        static int AvviatoConPecEPratica(string prefisso)
        {
            AgendaSharp.Program.Inizializza(Path.Combine(Path.GetTempPath(), prefisso + Guid.NewGuid().ToString("N")));
            Inserisci("INSERT INTO AccountEmailUtenti (CodUtente, TipologiaAccount, IndirizzoEmail, Username, Password, IsPecPredefinita, Modalita) VALUES (@p0, @p1, 'agenda@localhost', 'agenda', 'agenda', 1, @p2)",
                VariabiliGlobali.CodUtenteLoggato, (short)TipologiaAccount.Pec, (short)Funzionalità.RicezioneAndInvio);
            return (int)Inserisci("INSERT INTO Pratica (CodTitolare, Oggetto) VALUES (@p0, 'Rossi c. Bianchi')", VariabiliGlobali.CodUtenteLoggato);
        }

        /// <summary>
        /// The case's filing wizard, shown, with the first document (the writ of summons) chosen.
        /// </summary>
        static PCTAlbero.FormDepositoTelematico GuidaSulPrimoDocumento(int pratica)
        {
            var guida = new PCTAlbero.FormDepositoTelematico(pratica, 0, false);
            guida.Show();
            guida.Guida.scegliDocumento((Documento)((Categoria)guida.Guida._cartella.categoria[0]).documenti[0]);
            return guida;
        }

        /// <summary>
        /// The user opens the wizard's step of that name.
        /// </summary>
        static void ApriPasso(PCTAlbero.FormDepositoTelematico guida, string passo)
        {
            guida.Guida._albero.SelectedNode = guida.Guida._albero.Nodes.Find(passo, true)[0];
            for (int i = 0; i < 10; i++) { Application.DoEvents(); System.Threading.Thread.Sleep(20); }
        }

        [Fact]
        public void GuidaDeposito_SceltoIlDocumentoSalvaDatiAtto_ERiapertaLoMostraEFaLaNir()
        {
            int pratica = AvviatoConPecEPratica("pct");

            var guida = GuidaSulPrimoDocumento(pratica);
            // The party's tax code, as the calculator computes it from name, birth date and municipality.
            var calcolatore = new PCTAlbero.CalcolaCodiceFiscale("Rossi", "Mario", new DateTime(1980, 1, 1), "Roma", "RM", "M");
            typeof(PCTAlbero.CalcolaCodiceFiscale).GetMethod("_btnCalcola_Click", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(calcolatore, new object[] { null, EventArgs.Empty });
            guida.Guida.documento.radice.getElementoRec("codiceFiscale").sValore = calcolatore.txtCodiceFiscale.Text;
            guida.Guida.documento.radice.getElementoRec("ValoreCausa").sValore = "1000";
            guida.Guida.documento.radice.getElementoRec("Destinazione").getAttributo("ufficio").sValore = "0580910098";
            guida.Guida.AggiornaDatiAttoXml();
            guida.Close();

            var riaperta = new PCTAlbero.FormDepositoTelematico(pratica, guida.Guida.Dati.IdPct, false);
            Assert.Equal("AttoCitazione", riaperta.Guida.documento.name);
            Assert.Equal("1000.00", riaperta.Guida.documento.radice.getElementoRec("ValoreCausa", false, true).sValore);
            Assert.Equal("RSSMRA80A01H501U", riaperta.Guida.documento.radice.getElementoRec("codiceFiscale", false, true).sValore);

            // The NIR of the reopened filing, from the office and the data saved, as its "Importa" button makes it.
            var nir = new PCTAlbero.GeneratoreNIR(riaperta.Guida, PCTAlbero.TipoNIR.CITAZIONE);
            typeof(PCTAlbero.GeneratoreNIR).GetMethod("_btnImporta_Click", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(nir, new object[] { null, EventArgs.Empty });
            Assert.StartsWith("%PDF", File.ReadAllText(nir.GetPathOutputFilePDF()));

            // The conformity attestation of that attachment, signed by the office's lawyer.
            var conformita = new PCTAlbero.GeneratoreConformitàPCT(pratica, new List<AllegatoBusta> { new AllegatoBusta(new FileInfo(nir.GetPathOutputFilePDF()), TipologiaAllegato.Semplice, AddToConformità: true) },
                DbUtils.GetAvvocatiConCodiceFiscale()[0]);
            typeof(PCTAlbero.GeneratoreConformitàPCT).GetMethod("_btnImporta_Click", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(conformita, new object[] { null, EventArgs.Empty });
            Assert.StartsWith("%PDF", File.ReadAllText(conformita.PathFileGenerato));
            riaperta.Close();
        }

        [Fact]
        public void CodiceFiscalePIva_IlCodiceFiscaleDigitatoRestaInteroENeiDatiAtto()
        {
            int pratica = AvviatoConPecEPratica("pctcf");

            var guida = GuidaSulPrimoDocumento(pratica);
            // The user opens the party's step and types its tax code, key after key, in the CF/P.Iva box.
            ApriPasso(guida, "Parte");
            var cf = (PCTAlbero.CodiceFiscalePIva)Utente.Controllo(guida, "CodiceFiscalePIva");
            var casella = (TextBox)Utente.Controllo(cf, "_edit");
            foreach (char c in "BNCLRA85M41F205X")
                casella.AppendText(c.ToString());
            Assert.Equal("BNCLRA85M41F205X", casella.Text);
            Assert.Equal("BNCLRA85M41F205X", cf.getCF());
            guida.Guida.AggiornaDatiAttoXml();
            Assert.Contains(">BNCLRA85M41F205X<", File.ReadAllText(Path.Combine(guida.Guida._pathCartellaPCT, Comuni.DatiAttoXml)));
            guida.Close();
        }

        [Fact]
        public void Parte_ImportataDallaRubrica_RiempieCognomeNomeCodiceFiscaleEIlRiepilogo()
        {
            int pratica = AvviatoConPecEPratica("pctrub");
            // A client in the address book.
            long bianchi = Inserisci("INSERT INTO AnagraficaUtente (Cognome, Nome, CodTipoUtente, CodiceFiscale, NaturaGiuridica) VALUES ('Bianchi', 'Luca', 1, 'BNCLCU75C03H501Z', 'PFI')");
            // A namesake of theirs, listed first.
            Inserisci("INSERT INTO AnagraficaUtente (Cognome, Nome, CodTipoUtente, CodiceFiscale, NaturaGiuridica) VALUES ('Bianchi', 'Luca', 1, 'BNCLCU70A01H501O', 'PFI')");

            var guida = GuidaSulPrimoDocumento(pratica);
            // The user opens the party's step, picks the contact in its address-book list and imports it.
            ApriPasso(guida, "Parte");
            var parte = guida.Controls.Find("_queryAnagrafica", true).Select(c => c.Parent.Parent).OfType<PCTAlbero.ParteToplevel>().First();
            var ricerca = parte._queryAnagrafica;
            ricerca._listview.Items.Cast<ListViewItem>().Single(r => r.SubItems[2].Text == "BNCLCU75C03H501Z").Selected = true;
            var importa = (ToolBarButton)typeof(PCTAlbero.QueryAnagrafica).GetField("_btScegli", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(ricerca);
            typeof(PCTAlbero.QueryAnagrafica).GetMethod("toolbarRicercaButtonClick", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(ricerca, new object[] { null, new ToolBarButtonClickEventArgs(importa) });

            Assert.Equal("Bianchi", Utente.Controllo(parte.getControllo("cognome"), "_edit").Text);
            Assert.Equal("Luca", Utente.Controllo(parte.getControllo("nome"), "_edit").Text);
            Assert.Equal("BNCLCU75C03H501Z", ((PCTAlbero.CodiceFiscalePIva)parte.getControllo("codiceFiscale")).getCF());
            // The user saves it back to the address book, which updates that contact: it is the case's party.
            var salva = (ToolBarButton)typeof(PCTAlbero.QueryAnagrafica).GetField("_btSalvaInDB", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(ricerca);
            using (new Utente(f => false))
                typeof(PCTAlbero.QueryAnagrafica).GetMethod("toolbarRicercaButtonClick", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(ricerca, new object[] { null, new ToolBarButtonClickEventArgs(salva) });
            Assert.Single(DbUtils.RiempiDataTable(VariabiliGlobali.strPathDatabaseAgenda, "SELECT * FROM LinkParti WHERE CodPratica = " + pratica + " AND CodUtente = " + bianchi).Rows);
            // The participants' step sums the party up by its name.
            ApriPasso(guida, "Partecipanti");
            Assert.StartsWith("Bianchi, Luca", Utente.Controllo(guida, "_edDati").Text);
            guida.Guida.AggiornaDatiAttoXml();
            Assert.Contains(">BNCLCU75C03H501Z<", File.ReadAllText(Path.Combine(guida.Guida._pathCartellaPCT, Comuni.DatiAttoXml)));
            guida.Close();
        }
    }
}
