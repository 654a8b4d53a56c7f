// Stands in for Limilabs Mail.dll's message classes (MailBuilder, IMail, MimeData, Log), over MimeKit.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Limilabs.Mail.Headers;
using Limilabs.Mail.MIME;
using MimeKit;
using Received = Limilabs.Mail.Headers.Received;

namespace Limilabs.Mail
{
    public static class Log
    {
        /// <summary>
        /// Setting this flag has no effect in this stub, whereas in Mail.dll enabling it turns on
        /// the library's logging.
        /// </summary>
        public static bool Enabled { get; set; }
    }

    /// <summary>Builds a new message, or reads one from .eml bytes or a file.</summary>
    public class MailBuilder
    {
        public IList<MailBox> From { get; } = new List<MailBox>();
        public IList<MailAddress> To { get; } = new List<MailAddress>();
        public string Subject { get; set; }
        public string Html { get; set; }
        public string Text { get; set; }

        private bool priorityHigh;
        private readonly List<MimeData> attachments = new List<MimeData>();

        public void PriorityHigh() { priorityHigh = true; }

        /// <summary>Attaches a file; the returned part's name, type and encoding can still be set.</summary>
        public MimeData AddAttachment(string path)
        {
            MimePart part = new MimePart(MimeTypes.GetMimeType(path))
            {
                Content = new MimeContent(new MemoryStream(File.ReadAllBytes(path))),
                ContentDisposition = new ContentDisposition(ContentDisposition.Attachment),
                ContentTransferEncoding = ContentEncoding.Base64,
                FileName = path.Substring(path.LastIndexOfAny(new[] { '/', '\\' }) + 1)
            };
            MimeData data = new MimeData(part);
            attachments.Add(data);
            return data;
        }

        public IMail Create()
        {
            MimeMessage message = new MimeMessage();
            BodyBuilder body = new BodyBuilder { TextBody = Text, HtmlBody = Html };
            foreach (MimeData a in attachments)
                body.Attachments.Add(a.Entity);
            message.Body = body.ToMessageBody();
            if (priorityHigh)
            {
                message.Importance = MessageImportance.High;
                message.XPriority = XMessagePriority.Highest;
            }
            IMail mail = new MailMessage(message);
            foreach (MailBox m in From) mail.From.Add(m);
            foreach (MailAddress m in To) mail.To.Add(m);
            mail.Subject = Subject;
            return mail;
        }

        public IMail CreateFromEml(byte[] eml)
        {
            return new MailMessage(MimeMessage.Load(new MemoryStream(eml)));
        }

        public IMail CreateFromEmlFile(string path)
        {
            return CreateFromEml(File.ReadAllBytes(path));
        }
    }

    public interface IMail
    {
        string MessageID { get; set; }
        string Subject { get; set; }
        DateTime? Date { get; }
        IList<MailBox> From { get; }
        IList<MailAddress> To { get; }
        MailBox Sender { get; set; }
        IList<Received> Received { get; }
        IList<MimeData> Attachments { get; }
        bool IsHtml { get; }
        string Html { get; }
        string Text { get; }
        string GetBodyAsText();
        HeaderCollection Headers { get; }
        void Save(string path);
    }

    /// <summary>A message: addresses, subject and id are kept here and written back on Save.</summary>
    internal class MailMessage : IMail
    {
        private readonly MimeMessage message;

        public string MessageID { get; set; }
        public string Subject { get; set; }
        public DateTime? Date { get; }
        public IList<MailBox> From { get; } = new List<MailBox>();
        public IList<MailAddress> To { get; } = new List<MailAddress>();
        public MailBox Sender { get; set; }
        public IList<Received> Received { get; }
        public IList<MimeData> Attachments { get; } = new List<MimeData>();
        public HeaderCollection Headers { get; }

        internal MailMessage(MimeMessage message)
        {
            this.message = message;
            MessageID = message.MessageId;
            Subject = message.Subject;
            if (message.Headers.Contains(HeaderId.Date))
                Date = message.Date.LocalDateTime;
            foreach (MailboxAddress m in message.From.Mailboxes)
                From.Add(new MailBox(m.Address, m.Name));
            foreach (InternetAddress a in message.To)
                To.Add(MailAddress.FromMimeKit(a));
            if (message.Sender != null)
                Sender = new MailBox(message.Sender.Address, message.Sender.Name);
            Received = message.Headers.Where(h => h.Id == HeaderId.Received).Select(h => new Received(h.Value)).ToList();
            Headers = new HeaderCollection(message.Headers);
            CollectAttachments(message.Body);
        }

        /// <summary>Every part but the message's first plain and first HTML text, in order.</summary>
        private void CollectAttachments(MimeEntity entity)
        {
            if (entity is Multipart multipart)
            {
                foreach (MimeEntity child in multipart)
                    CollectAttachments(child);
                return;
            }
            if (entity is TextPart text && !text.IsAttachment && text.FileName == null
                && (text.IsPlain && !bodyPlain || text.IsHtml && !bodyHtml))
            {
                if (text.IsPlain) { bodyPlain = true; plain = text.Text; }
                else { bodyHtml = true; html = text.Text; }
                return;
            }
            if (entity != null)
                Attachments.Add(new MimeData(entity));
        }

        private bool bodyPlain, bodyHtml;
        private string plain, html;

        public bool IsHtml { get { return bodyHtml; } }
        public string Html { get { return html ?? ""; } }
        public string Text { get { return plain ?? ""; } }

        public string GetBodyAsText()
        {
            if (bodyPlain) return plain;
            return bodyHtml ? System.Net.WebUtility.HtmlDecode(System.Text.RegularExpressions.Regex.Replace(html, "<[^>]*>", "")) : "";
        }

        public void Save(string path)
        {
            using (FileStream f = File.Create(path))
                ToMimeMessage().WriteTo(f);
        }

        internal MimeMessage ToMimeMessage()
        {
            if (!string.IsNullOrEmpty(MessageID)) message.MessageId = MessageID;
            message.Subject = Subject ?? "";
            message.From.Clear();
            message.From.AddRange(From.Select(m => m.ToMimeKit()));
            message.To.Clear();
            message.To.AddRange(To.Select(m => m.ToMimeKit()));
            message.Sender = (MailboxAddress)Sender?.ToMimeKit();
            return message;
        }
    }
}

namespace Limilabs.Mail.MIME
{
    /// <summary>One part of a message (an attachment).</summary>
    public class MimeData
    {
        internal readonly MimeEntity Entity;

        internal MimeData(MimeEntity entity)
        {
            Entity = entity;
            Headers = new HeaderCollection(entity.Headers);
        }

        public HeaderCollection Headers { get; }

        public string FileName
        {
            get { return Entity.ContentDisposition?.FileName ?? Entity.ContentType.Name; }
            set
            {
                if (Entity is MimePart part) part.FileName = value;
                else (Entity.ContentDisposition ?? (Entity.ContentDisposition = new ContentDisposition(ContentDisposition.Attachment))).FileName = value;
            }
        }

        /// <summary>The file name without folders or characters a file name can't hold.</summary>
        public string SafeFileName
        {
            get
            {
                string name = FileName ?? "";
                name = name.Substring(name.LastIndexOfAny(new[] { '/', '\\' }) + 1);
                foreach (char c in Path.GetInvalidFileNameChars().Concat(new[] { ':', '*', '?', '"', '<', '>', '|' }))
                    name = name.Replace(c, '_');
                return name;
            }
        }

        public string ContentId
        {
            get { return Entity.ContentId; }
            set { Entity.ContentId = value; }
        }

        public string ContentLocation
        {
            get { return Entity.Headers[HeaderId.ContentLocation]; }
            set { Entity.Headers[HeaderId.ContentLocation] = value; }
        }

        public Limilabs.Mail.Headers.ContentType ContentType
        {
            get { return Limilabs.Mail.Headers.ContentType.Parse(Entity.ContentType.MimeType); }
            set
            {
                MimeKit.ContentType t = MimeKit.ContentType.Parse(value.MimeType);
                Entity.ContentType.MediaType = t.MediaType;
                Entity.ContentType.MediaSubtype = t.MediaSubtype;
            }
        }

        public MimeEncoding ContentTransferEncoding
        {
            get
            {
                switch ((Entity as MimePart)?.ContentTransferEncoding)
                {
                    case ContentEncoding.Base64: return MimeEncoding.Base64;
                    case ContentEncoding.QuotedPrintable: return MimeEncoding.QuotedPrintable;
                    case ContentEncoding.EightBit: return MimeEncoding.Bit8;
                    default: return MimeEncoding.Bit7;
                }
            }
            set
            {
                if (Entity is MimePart part)
                    part.ContentTransferEncoding = value == MimeEncoding.Base64 ? ContentEncoding.Base64
                        : value == MimeEncoding.QuotedPrintable ? ContentEncoding.QuotedPrintable
                        : value == MimeEncoding.Bit8 ? ContentEncoding.EightBit : ContentEncoding.SevenBit;
            }
        }

        /// <summary>The decoded content; an attached message as its .eml bytes.</summary>
        public MemoryStream GetMemoryStream()
        {
            MemoryStream stream = new MemoryStream();
            if (Entity is MessagePart message)
                message.Message.WriteTo(stream);
            else if (Entity is MimePart part && part.Content != null)
                part.Content.DecodeTo(stream);
            stream.Position = 0;
            return stream;
        }

        public long Size { get { return GetMemoryStream().Length; } }

        public void Save(string path)
        {
            File.WriteAllBytes(path, GetMemoryStream().ToArray());
        }
    }
}
