// Stand-in for the old MIME classes of LumiSoft.Net that the code calls (Mime, MimeEntity,
// AddressList, MailboxAddress and the enums): keeps its own entity tree and parses / writes MIME
// through MimeKit, written from the calls in src/.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using MK = MimeKit;

namespace LumiSoft.Net.Mime
{
    public enum MediaType_enum { Multipart_mixed = 1, Application_octet_stream, Image, Image_jpeg, Image_gif, Image_tiff, Text_plain, Text_html }

    public enum ContentDisposition_enum { Inline = 1, Attachment }

    public enum ContentTransferEncoding_enum { Base64 = 1, QuotedPrintable }

    public class Mime
    {
        public Mime()
        {
            MainEntity = new MimeEntity();
        }

        public MimeEntity MainEntity { get; private set; }

        public MimeEntity[] MimeEntities
        {
            get { return MainEntity.Tree().ToArray(); }
        }

        public MimeEntity[] Attachments
        {
            get { return MainEntity.Tree().Where(e => e.IsAttachment).ToArray(); }
        }

        public string BodyHtml
        {
            get { return Body("text/html"); }
        }

        public string BodyText
        {
            get { return Body("text/plain"); }
        }

        private string Body(string type)
        {
            var e = MainEntity.Tree().FirstOrDefault(x => x.Type == type && x.Text != null && !x.IsAttachment);
            return e == null ? null : e.Text;
        }

        public static Mime Parse(string path)
        {
            var msg = MK.MimeMessage.Load(path);
            return new Mime { MainEntity = MimeEntity.Load(msg.Headers, msg.Body) };
        }

        public void ToFile(string path)
        {
            var m = MainEntity;
            var msg = new MK.MimeMessage();
            msg.Headers.Remove(MK.HeaderId.From);
            msg.Headers.Remove(MK.HeaderId.Date);
            msg.Headers.Remove(MK.HeaderId.Subject);
            AddAll(msg.From, m.From);
            AddAll(msg.To, m.To);
            AddAll(msg.Cc, m.Cc);
            AddAll(msg.Bcc, m.Bcc);
            if (m.Date != default(DateTime))
            {
                msg.Date = new DateTimeOffset(m.Date);
            }
            if (m.Subject != null)
            {
                msg.Subject = m.Subject;
            }
            foreach (var h in m.Header.Fields)
            {
                msg.Headers.Add(h.Key, h.Value);
            }
            msg.Body = m.ToKit();
            msg.WriteTo(path);
        }

        private static void AddAll(MK.InternetAddressList to, AddressList list)
        {
            if (list == null)
            {
                return;
            }
            for (int i = 0; i < list.Count; i++)
            {
                string name = list[i].DisplayName, address = list[i].EmailAddress;
                try
                {
                    to.Add(new MK.MailboxAddress(name, address));
                }
                catch (MK.ParseException)
                {
                    // Notes names such as "CN=A B/O=C" are no addr-spec: they go out as a quoted string.
                    to.Add(new MK.MailboxAddress(name, "\"" + address.Replace("\\", "\\\\").Replace("\"", "\\\"") + "\""));
                }
            }
        }
    }

    public class MimeEntity
    {
        private readonly MimeEntityCollection children = new MimeEntityCollection();
        private readonly HeaderFieldCollection header = new HeaderFieldCollection();
        private string imageFallback;
        private byte[] data, encoded;
        private MK.ContentEncoding encoding;
        private ContentDisposition_enum disposition;

        internal string Type = "text/plain";
        internal string Text;

        public AddressList From { get; set; }

        public AddressList To { get; set; }

        public AddressList Cc { get; set; }

        public AddressList Bcc { get; set; }

        public string Subject { get; set; }

        public DateTime Date { get; set; }

        public HeaderFieldCollection Header
        {
            get { return header; }
        }

        public MimeEntityCollection ChildEntities
        {
            get { return children; }
        }

        /// <summary>
        /// The content type can only be set in this stub; LumiSoft's MimeEntity also lets it be
        /// read back as a MediaType_enum.
        /// </summary>
        public MediaType_enum ContentType
        {
            set
            {
                var names = new[] { null, "multipart/mixed", "application/octet-stream", "image", "image/jpeg", "image/gif", "image/tiff", "text/plain", "text/html" };
                Type = names[(int)value];
                imageFallback = value == MediaType_enum.Image ? "image/png" : null;
            }
        }

        /// <summary>
        /// The disposition can only be set in this stub; LumiSoft's MimeEntity also lets it be read
        /// back as ContentDisposition_enum.
        /// </summary>
        public ContentDisposition_enum ContentDisposition
        {
            set { disposition = value; }
        }

        public ContentTransferEncoding_enum ContentTransferEncoding
        {
            set { encoding = value == ContentTransferEncoding_enum.Base64 ? MK.ContentEncoding.Base64 : MK.ContentEncoding.QuotedPrintable; }
        }

        public string ContentDisposition_FileName { get; set; }

        public string ContentType_Name { get; private set; }

        public string DataText
        {
            set
            {
                Text = value;
                data = Encoding.UTF8.GetBytes(value ?? "");
                encoded = null;
            }
        }

        public byte[] Data
        {
            get { return data; }
        }

        public byte[] DataEncoded
        {
            get { return encoded ?? (data == null ? null : Encode()); }
        }

        public void DataFromFile(string path)
        {
            data = File.ReadAllBytes(path);
            encoded = null;
            Text = null;
        }

        internal bool IsAttachment
        {
            get { return disposition == ContentDisposition_enum.Attachment || ContentDisposition_FileName != null || ContentType_Name != null; }
        }

        internal IEnumerable<MimeEntity> Tree()
        {
            return new[] { this }.Concat(children.Items.SelectMany(c => c.Tree()));
        }

        private MK.ContentEncoding BestEncoding()
        {
            return encoding != MK.ContentEncoding.Default ? encoding : Text != null ? MK.ContentEncoding.QuotedPrintable : MK.ContentEncoding.Base64;
        }

        private byte[] Encode()
        {
            var ms = new MemoryStream();
            using (var f = new MK.IO.FilteredStream(ms))
            {
                f.Add(MK.IO.Filters.EncoderFilter.Create(BestEncoding()));
                f.Write(data, 0, data.Length);
                f.Flush();
            }
            return ms.ToArray();
        }

        internal static MimeEntity Load(MK.HeaderList h, MK.MimeEntity body)
        {
            var e = new MimeEntity
            {
                From = Addresses(h, MK.HeaderId.From),
                To = Addresses(h, MK.HeaderId.To),
                Cc = Addresses(h, MK.HeaderId.Cc),
                Bcc = Addresses(h, MK.HeaderId.Bcc),
                Subject = h[MK.HeaderId.Subject]
            };
            DateTimeOffset date;
            if (h.Contains(MK.HeaderId.Date) && MK.Utils.DateUtils.TryParse(h[MK.HeaderId.Date], out date))
            {
                e.Date = date.LocalDateTime;
            }
            if (body == null)
            {
                return e;
            }
            e.Type = body.ContentType.MimeType.ToLowerInvariant();
            e.ContentType_Name = body.ContentType.Name;
            if (body.ContentDisposition != null)
            {
                e.ContentDisposition_FileName = body.ContentDisposition.FileName;
                e.disposition = body.ContentDisposition.IsAttachment ? ContentDisposition_enum.Attachment : ContentDisposition_enum.Inline;
            }
            var multipart = body as MK.Multipart;
            var part = body as MK.MimePart;
            var message = body as MK.MessagePart;
            if (multipart != null)
            {
                foreach (var child in multipart)
                {
                    e.children.Items.Add(Load(child.Headers, child));
                }
            }
            else if (part != null && part.Content != null)
            {
                e.encoding = part.ContentTransferEncoding;
                var raw = new MemoryStream();
                part.Content.Stream.Position = 0;
                part.Content.Stream.CopyTo(raw);
                e.encoded = raw.ToArray();
                var decoded = new MemoryStream();
                part.Content.DecodeTo(decoded);
                e.data = decoded.ToArray();
                var text = part as MK.TextPart;
                e.Text = text == null ? null : text.Text;
            }
            else if (message != null && message.Message != null)
            {
                var raw = new MemoryStream();
                message.Message.WriteTo(raw);
                e.data = e.encoded = raw.ToArray();
            }
            return e;
        }

        private static AddressList Addresses(MK.HeaderList h, MK.HeaderId id)
        {
            int index = h.IndexOf(id);
            if (index < 0)
            {
                return null;
            }
            var list = new AddressList();
            MK.InternetAddressList parsed;
            if (MK.InternetAddressList.TryParse(h[index].RawValue, out parsed))
            {
                foreach (var m in parsed.Mailboxes)
                {
                    var a = m.Address;
                    if (a.Length > 1 && a[0] == '"' && a[a.Length - 1] == '"')
                    {
                        a = a.Substring(1, a.Length - 2).Replace("\\\"", "\"").Replace("\\\\", "\\");
                    }
                    list.Add(new MailboxAddress(m.Name, a));
                }
            }
            else
            {
                foreach (var part in h[index].Value.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    list.Add(new MailboxAddress(part));
                }
            }
            return list;
        }

        internal MK.MimeEntity ToKit()
        {
            var t = Type.Split('/');
            if (t[0] == "multipart" || children.Items.Count > 0)
            {
                var multipart = new MK.Multipart(t[0] == "multipart" ? t[1] : "mixed");
                foreach (var c in children.Items)
                {
                    multipart.Add(c.ToKit());
                }
                return multipart;
            }
            if (imageFallback != null)
            {
                var guess = MK.MimeTypes.GetMimeType(ContentDisposition_FileName ?? "");
                t = (guess.StartsWith("image/") ? guess : imageFallback).Split('/');
            }
            var part = new MK.MimePart(t[0], t[1])
            {
                Content = new MK.MimeContent(new MemoryStream(data ?? new byte[0])),
                ContentTransferEncoding = BestEncoding()
            };
            if (Text != null)
            {
                part.ContentType.Charset = "utf-8";
            }
            if (ContentType_Name != null)
            {
                part.ContentType.Name = ContentType_Name;
            }
            if (disposition != 0 || ContentDisposition_FileName != null)
            {
                part.ContentDisposition = new MK.ContentDisposition(disposition == ContentDisposition_enum.Inline ? "inline" : "attachment");
                part.ContentDisposition.FileName = ContentDisposition_FileName;
            }
            return part;
        }
    }

    public class MimeEntityCollection
    {
        internal readonly List<MimeEntity> Items = new List<MimeEntity>();

        public MimeEntity Add()
        {
            var e = new MimeEntity();
            Items.Add(e);
            return e;
        }

        public void Remove(MimeEntity entity)
        {
            Items.Remove(entity);
        }
    }

    public class HeaderFieldCollection
    {
        internal readonly List<KeyValuePair<string, string>> Fields = new List<KeyValuePair<string, string>>();

        public void Add(string name, string value)
        {
            Fields.Add(new KeyValuePair<string, string>(name, value));
        }
    }

    public class AddressList
    {
        private readonly List<MailboxAddress> items = new List<MailboxAddress>();

        public int Count
        {
            get { return items.Count; }
        }

        public MailboxAddress this[int index]
        {
            get { return items[index]; }
        }

        public void Add(MailboxAddress address)
        {
            items.Add(address);
        }
    }

    public class MailboxAddress
    {
        private string displayName = "", emailAddress = "";

        public MailboxAddress(string address)
        {
            address = address ?? "";
            int lt = address.LastIndexOf('<'), gt = address.LastIndexOf('>');
            if (lt >= 0 && gt > lt)
            {
                DisplayName = address.Substring(0, lt).Trim().Trim('"').Trim();
                EmailAddress = address.Substring(lt + 1, gt - lt - 1).Trim();
            }
            else
            {
                EmailAddress = address.Trim();
            }
        }

        public MailboxAddress(string displayName, string emailAddress)
        {
            DisplayName = displayName;
            EmailAddress = emailAddress;
        }

        public string DisplayName
        {
            get { return displayName; }
            set { displayName = value ?? ""; }
        }

        public string EmailAddress
        {
            get { return emailAddress; }
            set { emailAddress = value ?? ""; }
        }

        public string MailboxString
        {
            get { return displayName == "" ? emailAddress : "\"" + displayName + "\" <" + emailAddress + ">"; }
        }
    }
}
