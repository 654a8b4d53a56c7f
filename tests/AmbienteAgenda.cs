using System;
using System.IO;
using Limilabs.Client.IMAP;
using Limilabs.Mail;
using Utilities;

namespace Agenda.Tests
{
    /// <summary>A fresh install in a temp folder: databases from the schema, VariabiliGlobali's paths under it.</summary>
    public sealed class AmbienteAgenda : IDisposable
    {
        public readonly string Cartella = Path.Combine(Path.GetTempPath(), "agenda-" + Guid.NewGuid().ToString("N"));

        static readonly string Schema = Path.Combine(Path.GetDirectoryName(typeof(DbUtils).Assembly.Location), "_Database");

        // The program's own folder (the runner's here) holds the databases read at class load (Comuni.mdb).
        static AmbienteAgenda()
        {
            System.Data.OleDb.JetDatabase.CreaDatabaseMancanti(Schema, Path.Combine(System.Windows.Forms.Application.StartupPath, "_Database"));
        }

        public AmbienteAgenda()
        {
            string db = Path.Combine(Cartella, "_Database");
            System.Data.OleDb.JetDatabase.CreaDatabaseMancanti(Schema, db);
            VariabiliGlobali.strBasePath = Cartella;
            VariabiliGlobali.strPathDatabases = db;
            VariabiliGlobali.strPathDatabaseAgenda = Path.Combine(db, "Agenda.mdb");
            VariabiliGlobali.strPathDocuments = Path.Combine(Cartella, "_Documents");
            VariabiliGlobali.strPathTempLocale = Directory.CreateDirectory(Path.Combine(Cartella, "Temp")).FullName;
            VariabiliGlobali.strPathErrorLogs = Path.Combine(Cartella, "ErrorLogs");
            VariabiliGlobali.CodUtenteLoggato = 1;
        }

        public string File(string nome, string testo)
        {
            string percorso = Path.Combine(Cartella, nome);
            System.IO.File.WriteAllText(percorso, testo);
            return percorso;
        }

        /// <summary>The local mail server's account (.ci/services), as saved in the address book.</summary>
        public static AccountEmail Account(TipologiaAccount tipo = TipologiaAccount.Pec)
        {
            return new AccountEmail(tipo, true, true, Funzionalità.RicezioneAndInvio, "agenda@localhost", "agenda", "agenda", "127.0.0.1", 25, "127.0.0.1", 993, null, null, 1);
        }

        /// <summary>The mail whose subject holds the text, read from the local IMAP server (waits for delivery).</summary>
        public static IMail MailRicevuta(string oggetto)
        {
            using (var imap = new Imap())
            {
                imap.ConnectSSL("127.0.0.1", 993);
                imap.UseBestLogin("agenda", "agenda");
                imap.SelectInbox();
                for (int i = 0; i < 50; i++)
                {
                    var trovate = imap.Search(Expression.Subject(oggetto));
                    if (trovate.Count > 0)
                        return new MailBuilder().CreateFromEml(imap.PeekMessageByUID(trovate[trovate.Count - 1]));
                    System.Threading.Thread.Sleep(200);
                }
            }
            return null;
        }

        public void Dispose()
        {
            try { Directory.Delete(Cartella, true); } catch (IOException) { }
        }
    }
}
