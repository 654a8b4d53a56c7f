/*
 * Defines two account kinds as short values 1 and 2, leaving zero without a member.
 */
using System.Data.SqlClient;
using System.Net.Mail;
using Limilabs.Mail;
using Limilabs.Mail.Headers;
using Limilabs.Mail.MIME;
using System.Xml.Serialization;

namespace Utilities
{
    public enum TipologiaAccount : short
    {
        Pec = 1,
        Normale = 2
    }
}
