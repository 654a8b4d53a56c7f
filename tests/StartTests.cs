using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Utilities;
using Utilities.Codifica;
using Xunit;

namespace Agenda.Tests
{
    // The start (A1): paths, databases made from the schema, loaders, the logged-in user.
    public class StartTests : IDisposable
    {
        private readonly string _base = Path.Combine(Path.GetTempPath(), "start" + Guid.NewGuid().ToString("N"));

        public StartTests()
        {
            // The program reads its own files (schema, offices, tutorials) from its folder: the runner's here.
            string programma = Path.GetDirectoryName(typeof(AgendaSharp.Program).Assembly.Location);
            foreach (string file in new[] { "Uffici.xml", "XSD/ServiziTelematici.xml", "File ausiliari/Tutorials/3.9.0/3.9.0.xml" }
                .Concat(Directory.GetFiles(Path.Combine(programma, "_Database"), "*.sql").Select(f => "_Database/" + Path.GetFileName(f))))
            {
                string destinazione = Path.Combine(Application.StartupPath, file);
                Directory.CreateDirectory(Path.GetDirectoryName(destinazione));
                if (Path.GetFullPath(destinazione) != Path.GetFullPath(Path.Combine(programma, file)))
                    File.Copy(Path.Combine(programma, file), destinazione, true);
            }
        }

        public void Dispose()
        {
            Directory.Delete(_base, true);
        }

        [Fact]
        public void Inizializza_MakesTheDatabasesRunsTheLoadersAndLogsTheFirstLawyerIn()
        {
            AgendaSharp.Program.Inizializza(_base);

            Assert.True(File.Exists(Path.Combine(_base, "_Database", "Agenda.mdb")));
            Assert.Equal(Path.Combine(_base, "_Backup") + Path.DirectorySeparatorChar, VariabiliGlobali.strPathBackup);
            Assert.Contains(VarUtilities.TipologieUtente, t => t.Descrizione == "Cliente");
            Assert.Contains(UfficioGiudiziario.Tutti, u => u.Certificato == "0580910098" && u.Distretto == "RM");
            Assert.Contains(VarUtilities.ListaTutorial, t => t.ID == "Tutorial" && !t.Guardato);
            int avvocato = VariabiliGlobali.CodUtenteLoggato;
            Assert.True(avvocato > 0);

            // A second start reuses the databases: what the first one stored is still there.
            Assert.True(VarUtilities.ListaTutorial.First(t => t.ID == "Tutorial").ImpostaFlagGuardato(true));
            AgendaSharp.Program.Inizializza(_base);
            Assert.Contains(VarUtilities.ListaTutorial, t => t.ID == "Tutorial" && t.Guardato);
        }
    }
}
