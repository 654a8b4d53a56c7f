// Stands in for Limilabs Mail.dll's Limilabs.Mail.Headers: addresses, content types, encodings and
// header lists, over MimeKit.
using System;
using System.Collections.Generic;
using System.Linq;
using MimeKit;

namespace Limilabs.Mail.Headers
{
    /// <summary>A mailbox or a group of them.</summary>
    public abstract class MailAddress
    {
        public string Name { get; set; }
        public abstract IList<MailBox> GetMailboxes();

        internal abstract InternetAddress ToMimeKit();

        internal static MailAddress FromMimeKit(InternetAddress a)
        {
            if (a is GroupAddress g)
                return new MailGroup(g.Name, g.Members.Select(FromMimeKit).SelectMany(m => m.GetMailboxes()));
            MailboxAddress m = (MailboxAddress)a;
            return new MailBox(m.Address, m.Name);
        }
    }

    public class MailBox : MailAddress
    {
        public string Address { get; set; }

        public MailBox(string address) : this(address, null) { }

        public MailBox(string address, string name)
        {
            Address = address;
            Name = name;
        }

        public override IList<MailBox> GetMailboxes() { return new List<MailBox> { this }; }

        internal override InternetAddress ToMimeKit() { return new MailboxAddress(Name ?? "", Address); }
    }

    public class MailGroup : MailAddress
    {
        public List<MailBox> Addresses { get; } = new List<MailBox>();

        public MailGroup(string name, IEnumerable<MailBox> addresses)
        {
            Name = name;
            Addresses.AddRange(addresses);
        }

        public override IList<MailBox> GetMailboxes() { return Addresses; }

        internal override InternetAddress ToMimeKit() { return new GroupAddress(Name ?? "", Addresses.Select(a => a.ToMimeKit())); }
    }

    public class MailAddressParser
    {
        /// <summary>The first address of a header value such as "Name &lt;a@b.it&gt;".</summary>
        public MailAddress ParseOne(string address)
        {
            return MailAddress.FromMimeKit(InternetAddressList.Parse(address).First());
        }
    }

    /// <summary>One Received header; Date is the time after its last ';'.</summary>
    public class Received
    {
        public DateTime? Date { get; }

        internal Received(string value)
        {
            int i = value.LastIndexOf(';');
            if (i >= 0 && MimeKit.Utils.DateUtils.TryParse(value.Substring(i + 1).Trim(), out DateTimeOffset d))
                Date = d.LocalDateTime;
        }
    }

    public class ContentType
    {
        public string MimeType { get; }

        private ContentType(string mimeType) { MimeType = mimeType; }

        public static ContentType Parse(string value) { return new ContentType(MimeKit.ContentType.Parse(value).MimeType); }

        public override string ToString() { return MimeType; }

        public static readonly ContentType TextPlain = new ContentType("text/plain");
        public static readonly ContentType TextHtml = new ContentType("text/html");
        public static readonly ContentType TextXml = new ContentType("text/xml");
        public static readonly ContentType ApplicationOctetStream = new ContentType("application/octet-stream");
        public static readonly ContentType ApplicationPdf = new ContentType("application/pdf");
        public static readonly ContentType ApplicationRtf = new ContentType("application/rtf");
        public static readonly ContentType ApplicationMsWord = new ContentType("application/msword");
        public static readonly ContentType ApplicationVndMsExcel = new ContentType("application/vnd.ms-excel");
        public static readonly ContentType ApplicationZip = new ContentType("application/zip");
        public static readonly ContentType MessageRfc822 = new ContentType("message/rfc822");
        public static readonly ContentType ImageJpeg = new ContentType("image/jpeg");
        public static readonly ContentType ImageBmp = new ContentType("image/bmp");
        public static readonly ContentType ImageGif = new ContentType("image/gif");
        public static readonly ContentType ImageTiff = new ContentType("image/tiff");
    }

    public enum MimeEncoding
    {
        Bit7,
        Bit8,
        QuotedPrintable,
        Base64
    }

    /// <summary>The headers of a message or of a part: names in lower case, look-ups ignore case.</summary>
    public class HeaderCollection
    {
        private readonly HeaderList headers;

        internal HeaderCollection(HeaderList headers) { this.headers = headers; }

        public string[] AllKeys
        {
            get { return headers.Select(h => h.Field.ToLowerInvariant()).Distinct().ToArray(); }
        }

        public string this[string name]
        {
            get { return headers[name]; }
            set { headers[name] = value; }
        }
    }
}
