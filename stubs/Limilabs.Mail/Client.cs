// Stands in for Limilabs Mail.dll's IMAP and SMTP clients, over MailKit.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Authentication;
using Limilabs.Mail;
using MailKit;
using MailKit.Net.Imap;
using MailKit.Search;
using MailKit.Security;

namespace Limilabs.Client
{
    /// <summary>An error reported by the server, or a connection the server closed.</summary>
    public class ServerException : Exception
    {
        public ServerException(string message) : base(message) { }
        public ServerException(string message, Exception inner) : base(message, inner) { }

        /// <summary>The text this library gives when the server closes the connection.</summary>
        internal const string ConnectionClosed = "Tried to read a line. Only '' received.";
    }

    public class SSLConfiguration
    {
        public SslProtocols EnabledSslProtocols { get; set; }
    }
}

namespace Limilabs.Client.IMAP
{
    public interface ICriterion { }

    internal class Criterion : ICriterion
    {
        internal readonly SearchQuery Query;
        internal Criterion(SearchQuery query) { Query = query; }
    }

    /// <summary>IMAP SEARCH criteria.</summary>
    public static class Expression
    {
        private static SearchQuery Q(ICriterion c) { return ((Criterion)c).Query; }

        public static ICriterion All() { return new Criterion(SearchQuery.All); }
        public static ICriterion Or(ICriterion a, ICriterion b) { return new Criterion(SearchQuery.Or(Q(a), Q(b))); }
        public static ICriterion And(params ICriterion[] criteria) { return new Criterion(criteria.Select(Q).Aggregate(SearchQuery.And)); }
        public static ICriterion SentBefore(DateTime date) { return new Criterion(SearchQuery.SentBefore(date)); }
        public static ICriterion SentOn(DateTime date) { return new Criterion(SearchQuery.SentOn(date)); }
        public static ICriterion SentSince(DateTime date) { return new Criterion(SearchQuery.SentSince(date)); }
        public static ICriterion Subject(string text) { return new Criterion(SearchQuery.SubjectContains(text)); }
        public static ICriterion From(string text) { return new Criterion(SearchQuery.FromContains(text)); }
        public static ICriterion Header(string name, string value) { return new Criterion(SearchQuery.HeaderContains(name, value)); }
        public static ICriterion Body(string text) { return new Criterion(SearchQuery.BodyContains(text)); }
        public static ICriterion MessageId(string id) { return new Criterion(SearchQuery.HeaderContains("Message-ID", id)); }
    }

    public enum ImapResponseStatus { Ok, No, Bad }

    public class ImapResponse
    {
        public ImapResponseStatus Status { get; }
        public string Message { get; }
        internal ImapResponse(ImapResponseStatus status, string message) { Status = status; Message = message; }
    }

    /// <summary>The server answered a command with NO or BAD.</summary>
    public class ImapResponseException : ServerException
    {
        public ImapResponse Response { get; }

        internal ImapResponseException(ImapResponse response, Exception inner) : base(response.Message, inner)
        {
            Response = response;
        }
    }

    public class Imap : IDisposable
    {
        private readonly ImapClient client = new ImapClient();
        private IMailFolder folder;

        public TimeSpan ReceiveTimeout { get { return TimeSpan.FromMilliseconds(client.Timeout); } set { client.Timeout = (int)value.TotalMilliseconds; } }
        /// <summary>
        /// SendTimeout and ReceiveTimeout both read and write MailKit's single Timeout, so in this
        /// stub setting either one sets both, unlike Mail.dll, where they are separate settings.
        /// </summary>
        public TimeSpan SendTimeout { get { return ReceiveTimeout; } set { ReceiveTimeout = value; } }
        public SSLConfiguration SSLConfiguration { get; }

        public Imap()
        {
            SSLConfiguration = new SSLConfiguration { EnabledSslProtocols = client.SslProtocols };
        }

        public void ConnectSSL(string host) { ConnectSSL(host, 993); }

        public void ConnectSSL(string host, int port)
        {
            client.SslProtocols = SSLConfiguration.EnabledSslProtocols;
            Run(() => client.Connect(host, port, SecureSocketOptions.SslOnConnect));
        }

        public void Connect(string host, int port = 143)
        {
            Run(() => client.Connect(host, port, SecureSocketOptions.None));
        }

        public void Login(string user, string password) { Run(() => client.Authenticate(user, password)); }

        public void UseBestLogin(string user, string password) { Login(user, password); }

        public void SelectInbox()
        {
            Run(() => { folder = client.Inbox; folder.Open(FolderAccess.ReadWrite); });
        }

        public List<long> Search(ICriterion criterion)
        {
            List<long> uids = null;
            Run(() => uids = folder.Search(((Criterion)criterion).Query).Select(u => (long)u.Id).ToList());
            return uids;
        }

        /// <summary>The message's .eml bytes, leaving it unread; null when the UID is not there.</summary>
        public byte[] PeekMessageByUID(long uid)
        {
            byte[] eml = null;
            Run(() =>
            {
                try
                {
                    using (Stream s = folder.GetStream(new UniqueId((uint)uid), string.Empty))
                    using (MemoryStream m = new MemoryStream())
                    {
                        s.CopyTo(m);
                        eml = m.ToArray();
                    }
                }
                catch (MessageNotFoundException) { }
            });
            return eml;
        }

        public void Close() { Run(() => client.Disconnect(true)); }

        public void Dispose()
        {
            try { if (client.IsConnected) client.Disconnect(true); } catch (Exception) { }
            client.Dispose();
        }

        /// <summary>Turns MailKit's errors into this library's: a refused command or login into
        /// ImapResponseException, a closed connection into ServerException.</summary>
        private static void Run(Action action)
        {
            try { action(); }
            catch (MailKit.Security.AuthenticationException e)
            {
                throw new ImapResponseException(new ImapResponse(ImapResponseStatus.No, e.Message), e);
            }
            catch (ImapCommandException e)
            {
                ImapResponseStatus status = e.Response == ImapCommandResponse.No ? ImapResponseStatus.No
                    : e.Response == ImapCommandResponse.Bad ? ImapResponseStatus.Bad : ImapResponseStatus.Ok;
                throw new ImapResponseException(new ImapResponse(status, e.Message), e);
            }
            catch (ImapProtocolException e)
            {
                throw new ServerException(ServerException.ConnectionClosed, e);
            }
        }
    }
}

namespace Limilabs.Client.SMTP
{
    public enum SendMessageStatus { Success, PartialSuccess, Failure }

    public interface ISendMessageResult
    {
        SendMessageStatus Status { get; }
    }

    internal class SendMessageResult : ISendMessageResult
    {
        public SendMessageStatus Status { get; set; }
    }

    public class Smtp : IDisposable
    {
        private readonly MailKit.Net.Smtp.SmtpClient client = new MailKit.Net.Smtp.SmtpClient();

        public void Connect(string host, int port = 25) { Run(() => client.Connect(host, port, SecureSocketOptions.None)); }

        public void ConnectSSL(string host, int port = 465) { Run(() => client.Connect(host, port, SecureSocketOptions.SslOnConnect)); }

        public void UseBestLogin(string user, string password) { Run(() => client.Authenticate(user, password)); }

        /// <summary>A refused sender or recipient gives Failure; a broken connection throws.</summary>
        public ISendMessageResult SendMessage(IMail mail)
        {
            // In this stub, any command the server refuses while sending gives Failure, including
            // a single rejected recipient, so PartialSuccess is never returned; Mail.dll reports
            // PartialSuccess when only some recipients are refused.
            SendMessageResult result = new SendMessageResult { Status = SendMessageStatus.Success };
            Run(() =>
            {
                try { client.Send(((MailMessage)mail).ToMimeMessage()); }
                catch (MailKit.Net.Smtp.SmtpCommandException) { result.Status = SendMessageStatus.Failure; }
            });
            return result;
        }

        public void Close() { Run(() => client.Disconnect(true)); }

        public void Dispose()
        {
            try { if (client.IsConnected) client.Disconnect(true); } catch (Exception) { }
            client.Dispose();
        }

        private static void Run(Action action)
        {
            try { action(); }
            catch (MailKit.Security.AuthenticationException e) { throw new ServerException(e.Message, e); }
            catch (MailKit.Net.Smtp.SmtpCommandException e) { throw new ServerException(e.Message, e); }
            catch (MailKit.Net.Smtp.SmtpProtocolException e) { throw new ServerException(ServerException.ConnectionClosed, e); }
        }
    }
}
