using System;
using System.Security.Cryptography;
using System.Text;

namespace Utilities
{
    /// <summary>
    /// Codice che, nell'oggetto delle mail inviate, permette al Mail Downloader di riconoscere le ricevute
    /// dirette a questa installazione (stessa cartella dei database) e, a richiesta, al mittente.
    /// </summary>
    static public class IdInstallazione_MailDownloader
    {
        /// <summary>
        /// Es. ".3FA2C1" o, con IncludiCodUtente, ".3FA2C1.12": inizia con un punto, così resta separato dall'ID numerico che lo precede.
        /// </summary>
        static public string GetIdInstallazione(long CodUtenteMittente, bool IncludiCodUtente = false)
        {
            string Cartella = (VariabiliGlobali.strPathDatabaseAgenda ?? "").ToUpperInvariant();
            byte[] Hash;
            using (SHA256 sha = SHA256.Create())
                Hash = sha.ComputeHash(Encoding.UTF8.GetBytes(Cartella));
            string Id = "." + BitConverter.ToString(Hash, 0, 3).Replace("-", "");
            return IncludiCodUtente ? Id + "." + CodUtenteMittente : Id;
        }
    }
}
