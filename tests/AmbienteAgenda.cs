using System;
using System.IO;
using System.Linq;
using Limilabs.Client.IMAP;
using Limilabs.Mail;
using Utilities;

namespace System.Runtime.CompilerServices
{
    // C# 9's module initializers, for net48 (Mono runs them before the first call into the test assembly).
    [AttributeUsage(AttributeTargets.Method)]
    sealed class ModuleInitializerAttribute : Attribute { }
}

namespace Agenda.Tests
{
    /// <summary>A fresh install in a temp folder: databases from the schema, VariabiliGlobali's paths under it.</summary>
    public sealed class AmbienteAgenda : IDisposable
    {
        public readonly string Cartella = Path.Combine(Path.GetTempPath(), "agenda-" + Guid.NewGuid().ToString("N"));

        static readonly string Schema = Path.Combine(Path.GetDirectoryName(typeof(DbUtils).Assembly.Location), "_Database");

        /// <summary>
        /// Before any test, the program's own folder (the runner's here) gets what the program ships beside Agenda.exe (schema, models,
        /// XSD, templates, tutorials, offices) and the databases its first start makes there (Comuni.mdb, read when VarUtilities loads).
        /// </summary>
        [System.Runtime.CompilerServices.ModuleInitializer]
        internal static void CartellaDelProgramma()
        {
            string programma = Path.GetDirectoryName(typeof(DbUtils).Assembly.Location), cartella = System.Windows.Forms.Application.StartupPath;
            if (Path.GetFullPath(programma) != Path.GetFullPath(cartella))
                foreach (string file in new[] { "Modelli", "XSD", "template", "File ausiliari" }.SelectMany(d => Directory.GetFiles(Path.Combine(programma, d), "*", SearchOption.AllDirectories))
                    .Concat(Directory.GetFiles(Schema, "*.sql")).Concat(new[] { Path.Combine(programma, "Uffici.xml") }))
                {
                    string destinazione = cartella + file.Substring(programma.Length);
                    Directory.CreateDirectory(Path.GetDirectoryName(destinazione));
                    System.IO.File.Copy(file, destinazione, true);
                }
            System.Data.OleDb.JetDatabase.CreaDatabaseMancanti(Schema, Path.Combine(cartella, "_Database"));
        }

        public AmbienteAgenda()
        {
            string db = Path.Combine(Cartella, "_Database");
            System.Data.OleDb.JetDatabase.CreaDatabaseMancanti(Schema, db);
            VariabiliGlobali.strBasePath = Cartella;
            VariabiliGlobali.strPathDatabases = db;
            VariabiliGlobali.strPathDatabaseAgenda = Path.Combine(db, "Agenda.mdb");
            VariabiliGlobali.strPathDatabaseMail = Path.Combine(db, VariabiliGlobali.DbMail);
            VariabiliGlobali.strPathDocuments = Path.Combine(Cartella, "_Documents");
            VariabiliGlobali.strPathTempLocale = Directory.CreateDirectory(Path.Combine(Cartella, "Temp")).FullName;
            VariabiliGlobali.strPathErrorLogs = Path.Combine(Cartella, "ErrorLogs");
            VariabiliGlobali.strPathProcessoTelematico_PerInvio = Path.Combine(Cartella, "PT", "Da inviare");
            VariabiliGlobali.strPathProcessoTelematico_Archiviati = Path.Combine(Cartella, "PT", "Allegati");
            VariabiliGlobali.CodUtenteLoggato = 1;
            // Two of the start's loaders (AgendaSharp.Program.Inizializza) that the mail windows read.
            RegistroPEC.InizializzaListaRegistriPEC();
            OrdineAvvocato.CaricaListaOrdiniAvvocati();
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
        public static IMail MailRicevuta(string oggetto, string testo = null)
        {
            using (var imap = new Imap())
            {
                imap.ConnectSSL("127.0.0.1", 993);
                imap.UseBestLogin("agenda", "agenda");
                imap.SelectInbox();
                for (int i = 0; i < 50; i++)
                {
                    var trovate = imap.Search(testo == null ? Expression.Subject(oggetto) : Expression.And(Expression.Subject(oggetto), Expression.Body(testo)));
                    if (trovate.Count > 0)
                        return new MailBuilder().CreateFromEml(imap.PeekMessageByUID(trovate[trovate.Count - 1]));
                    System.Threading.Thread.Sleep(200);
                }
            }
            return null;
        }

        /// <summary>Points a key of the program's Agenda.exe.config (e.g. an SMTP server) at a value, as an operator does.</summary>
        public static void ImpostaParametroConfig(string chiave, string valore)
        {
            string percorso = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Agenda.exe.config");
            var doc = new System.Xml.XmlDocument();
            doc.Load(percorso);
            ((System.Xml.XmlElement)doc.SelectSingleNode("configuration/parameters/add[@key='" + chiave + "']")).SetAttribute("value", valore);
            doc.Save(percorso);
        }

        public void Dispose()
        {
            try { Directory.Delete(Cartella, true); } catch (IOException) { }
        }
    }

    /// <summary>
    /// Plays the user while the program shows its windows: every 100 ms an open message box is answered OK (its text
    /// kept); with none open, each shown form goes to the handler until it returns true. Clicks are posted, so a
    /// window they open runs its own loop while the user goes on.
    /// </summary>
    public sealed class Utente : IDisposable
    {
        public readonly System.Collections.Generic.List<string> Messaggi = new System.Collections.Generic.List<string>();
        private readonly System.Collections.Generic.HashSet<System.Windows.Forms.Form> finiti = new System.Collections.Generic.HashSet<System.Windows.Forms.Form>();
        private readonly System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 };

        public Utente(Func<System.Windows.Forms.Form, bool> gestisci)
        {
            timer.Tick += (s, e) =>
            {
                var aperti = System.Windows.Forms.Application.OpenForms.Cast<System.Windows.Forms.Form>().Where(f => f.Visible).ToList();
                var box = aperti.FirstOrDefault(f => f.GetType().Name == "MessageBoxForm");
                if (box != null)
                {
                    var testo = box.GetType().GetField("msgbox_text", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
                    Messaggi.Add(box.Text + ": " + (testo == null ? "" : testo.GetValue(box)));
                    box.DialogResult = System.Windows.Forms.DialogResult.OK;
                    return;
                }
                foreach (var f in aperti)
                    if (!finiti.Contains(f) && gestisci(f))
                        finiti.Add(f);
            };
            timer.Start();
        }

        public static void Clicca(System.Windows.Forms.Control contenitore, string nome)
        {
            System.Windows.Forms.Control bottone = Controllo(contenitore, nome);
            bottone.BeginInvoke(new Action(() => bottone.GetType().GetMethod("PerformClick", Type.EmptyTypes).Invoke(bottone, null)));
        }

        public static System.Windows.Forms.Control Controllo(System.Windows.Forms.Control contenitore, string nome)
        {
            return contenitore.Controls.Find(nome, true)[0];
        }

        public void Dispose() { timer.Stop(); timer.Dispose(); }
    }
}
