// Stand-in for the EWS Managed API items, written from the calls in src/.
// Item.Save(folderId) writes one new file, named by a new GUID, into the folder's directory:
// - EmailMessage: <guid>.eml holding the MimeContent bytes as given (without MimeContent, a
//   text/plain MIME message of Subject and Body written by MimeKit), preceded by the header line
//   "X-EWS-ItemClass: <class>" when ItemClass is set and one line per extended property,
//   "X-EWS-Property: 0x<tag, 4 hex digits> <MapiPropertyType> <value>". SetExtendedProperty throws
//   ArgumentException when an array type is given a value that is not an array.
// - Appointment, Contact, Task: <guid>.xml whose root element is the type name, holding one
//   element per field set (Subject, Start, Location, GivenName, ...; dates in XML round-trip
//   form; <Body BodyType="Text">), then <PhysicalAddress Key="Home"> (Street, City, State,
//   PostalCode, CountryOrRegion), <EmailAddress Key="EmailAddress1"> (Name, Address),
//   <PhoneNumber Key="HomePhone">, and <Attachment Name="..."> holding the bytes in base64.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text;
using System.Xml;
using System.Xml.Linq;

namespace Microsoft.Exchange.WebServices.Data
{
    public enum BodyType
    {
        Text
    }

    public enum MapiPropertyType
    {
        Integer,
        IntegerArray
    }

    public enum FileAsMapping
    {
        LastCommaFirst
    }

    public enum PhysicalAddressKey
    {
        Home,
        Business,
        Other
    }

    public enum EmailAddressKey
    {
        EmailAddress1,
        EmailAddress2,
        EmailAddress3
    }

    public enum PhoneNumberKey
    {
        AssistantPhone,
        BusinessFax,
        BusinessPhone,
        BusinessPhone2,
        Callback,
        CarPhone,
        CompanyMainPhone,
        HomeFax,
        HomePhone,
        HomePhone2,
        Isdn,
        MobilePhone,
        OtherTelephone,
        Pager,
        PrimaryPhone,
        RadioPhone,
        Telex,
        TtyTddPhone
    }

    public class MessageBody
    {
        internal readonly BodyType BodyType;
        internal readonly string Text;

        public MessageBody(BodyType bodyType, string text)
        {
            BodyType = bodyType;
            Text = text;
        }

        public static implicit operator MessageBody(string textBody)
        {
            return textBody == null ? null : new MessageBody(BodyType.Text, textBody);
        }
    }

    public class MimeContent
    {
        internal readonly byte[] Content;

        /// <summary>
        /// The characterSet argument is ignored in this stub; the EWS Managed API keeps it as the
        /// CharacterSet property.
        /// </summary>
        public MimeContent(string characterSet, byte[] content)
        {
            Content = content;
        }
    }

    public class ExtendedPropertyDefinition
    {
        internal readonly int Tag;
        internal readonly MapiPropertyType Type;

        public ExtendedPropertyDefinition(int tag, MapiPropertyType mapiType)
        {
            Tag = tag;
            Type = mapiType;
        }
    }

    public class PhysicalAddressEntry
    {
        public string Street { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string PostalCode { get; set; }
        public string CountryOrRegion { get; set; }
    }

    public class EmailAddress
    {
        public string Name { get; set; }
        public string Address { get; set; }
    }

    public class AttachmentCollection
    {
        internal readonly List<KeyValuePair<string, byte[]>> Files = new List<KeyValuePair<string, byte[]>>();

        public void AddFileAttachment(string name, byte[] content)
        {
            Files.Add(new KeyValuePair<string, byte[]>(name, content));
        }
    }

    public abstract class Item
    {
        private readonly Dictionary<string, object> fields = new Dictionary<string, object>();
        internal readonly AttachmentCollection attachments = new AttachmentCollection();

        /// <summary>
        /// The service argument is ignored in this stub; in the EWS Managed API the item keeps it
        /// and Save sends the item to the server through it.
        /// </summary>
        protected Item(ExchangeService service)
        {
        }

        public string Subject { get => Get<string>(); set => Set(value); }

        public MessageBody Body { get => Get<MessageBody>(); set => Set(value); }

        internal T Get<T>([CallerMemberName] string name = null)
        {
            object value;
            return fields.TryGetValue(name, out value) ? (T)value : default(T);
        }

        internal void Set(object value, [CallerMemberName] string name = null)
        {
            if (value == null)
            {
                fields.Remove(name);
            }
            else
            {
                fields[name] = value;
            }
        }

        public virtual void Save(FolderId parentFolderId)
        {
            XElement root = new XElement(GetType().Name);
            foreach (KeyValuePair<string, object> f in fields)
            {
                MessageBody body = f.Value as MessageBody;
                root.Add(body == null ? new XElement(f.Key, f.Value) : new XElement(f.Key, new XAttribute("BodyType", body.BodyType), body.Text));
            }
            AddEntries(root);
            foreach (KeyValuePair<string, byte[]> a in attachments.Files)
            {
                root.Add(new XElement("Attachment", new XAttribute("Name", a.Key ?? ""), Convert.ToBase64String(a.Value)));
            }
            using (XmlWriter w = XmlWriter.Create(NewFile(parentFolderId, ".xml"), new XmlWriterSettings { Indent = true, NewLineHandling = NewLineHandling.Entitize }))
            {
                root.Save(w);
            }
        }

        internal virtual void AddEntries(XElement root)
        {
        }

        internal static string NewFile(FolderId folder, string extension)
        {
            return Path.Combine(folder.Existing(), Guid.NewGuid().ToString("N") + extension);
        }
    }

    public class EmailMessage : Item
    {
        private readonly Dictionary<int, string> properties = new Dictionary<int, string>();

        public EmailMessage(ExchangeService service) : base(service)
        {
        }

        public MimeContent MimeContent { get; set; }

        public string ItemClass { get; set; }

        public void SetExtendedProperty(ExtendedPropertyDefinition extendedPropertyDefinition, object value)
        {
            if (extendedPropertyDefinition.Type == MapiPropertyType.IntegerArray && !(value is int[]))
            {
                throw new ArgumentException("The property " + extendedPropertyDefinition.Type + " needs an array value.");
            }
            properties[extendedPropertyDefinition.Tag] = extendedPropertyDefinition.Type + " " + Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        public override void Save(FolderId parentFolderId)
        {
            StringBuilder head = new StringBuilder();
            if (ItemClass != null)
            {
                head.Append("X-EWS-ItemClass: ").Append(ItemClass).Append("\r\n");
            }
            foreach (KeyValuePair<int, string> p in properties)
            {
                head.AppendFormat("X-EWS-Property: 0x{0:X4} {1}\r\n", p.Key, p.Value);
            }
            byte[] headBytes = Encoding.UTF8.GetBytes(head.ToString());
            using (FileStream fs = File.Create(NewFile(parentFolderId, ".eml")))
            {
                fs.Write(headBytes, 0, headBytes.Length);
                if (MimeContent != null)
                {
                    fs.Write(MimeContent.Content, 0, MimeContent.Content.Length);
                }
                else
                {
                    MimeKit.MimeMessage message = new MimeKit.MimeMessage();
                    message.Subject = Subject ?? "";
                    message.Body = new MimeKit.TextPart("plain") { Text = Body == null ? "" : Body.Text };
                    message.WriteTo(fs);
                }
            }
        }
    }

    public class Appointment : Item
    {
        public Appointment(ExchangeService service) : base(service)
        {
        }

        public DateTime Start { get => Get<DateTime>(); set => Set(value); }

        public DateTime End { get => Get<DateTime>(); set => Set(value); }

        public string Location { get => Get<string>(); set => Set(value); }

        public AttachmentCollection Attachments => attachments;
    }

    public class Task : Item
    {
        public Task(ExchangeService service) : base(service)
        {
        }

        public DateTime? StartDate { get => Get<DateTime?>(); set => Set(value); }

        public DateTime? DueDate { get => Get<DateTime?>(); set => Set(value); }

        public AttachmentCollection Attachments => attachments;
    }

    public class Contact : Item
    {
        public Contact(ExchangeService service) : base(service)
        {
        }

        public string DisplayName { get => Get<string>(); set => Set(value); }
        public string GivenName { get => Get<string>(); set => Set(value); }
        public string MiddleName { get => Get<string>(); set => Set(value); }
        public string Surname { get => Get<string>(); set => Set(value); }
        public string NickName { get => Get<string>(); set => Set(value); }
        public string Initials { get => Get<string>(); set => Set(value); }
        public FileAsMapping FileAsMapping { get => Get<FileAsMapping>(); set => Set(value); }
        public string CompanyName { get => Get<string>(); set => Set(value); }
        public string Department { get => Get<string>(); set => Set(value); }
        public string Manager { get => Get<string>(); set => Set(value); }
        public string OfficeLocation { get => Get<string>(); set => Set(value); }
        public string Profession { get => Get<string>(); set => Set(value); }
        public string JobTitle { get => Get<string>(); set => Set(value); }
        public string AssistantName { get => Get<string>(); set => Set(value); }
        public string BusinessHomePage { get => Get<string>(); set => Set(value); }
        public string SpouseName { get => Get<string>(); set => Set(value); }

        public Dictionary<PhysicalAddressKey, PhysicalAddressEntry> PhysicalAddresses { get; } = new Dictionary<PhysicalAddressKey, PhysicalAddressEntry>();
        public Dictionary<EmailAddressKey, EmailAddress> EmailAddresses { get; } = new Dictionary<EmailAddressKey, EmailAddress>();
        public Dictionary<PhoneNumberKey, string> PhoneNumbers { get; } = new Dictionary<PhoneNumberKey, string>();

        internal override void AddEntries(XElement root)
        {
            foreach (KeyValuePair<PhysicalAddressKey, PhysicalAddressEntry> p in PhysicalAddresses)
            {
                root.Add(Entry("PhysicalAddress", p.Key, "Street", p.Value.Street, "City", p.Value.City, "State", p.Value.State, "PostalCode", p.Value.PostalCode, "CountryOrRegion", p.Value.CountryOrRegion));
            }
            foreach (KeyValuePair<EmailAddressKey, EmailAddress> e in EmailAddresses)
            {
                root.Add(Entry("EmailAddress", e.Key, "Name", e.Value.Name, "Address", e.Value.Address));
            }
            foreach (KeyValuePair<PhoneNumberKey, string> n in PhoneNumbers)
            {
                root.Add(new XElement("PhoneNumber", new XAttribute("Key", n.Key), n.Value));
            }
        }

        private static XElement Entry(string name, object key, params string[] nameValues)
        {
            XElement entry = new XElement(name, new XAttribute("Key", key));
            for (int i = 0; i < nameValues.Length; i += 2)
            {
                if (nameValues[i + 1] != null)
                {
                    entry.Add(new XElement(nameValues[i], nameValues[i + 1]));
                }
            }
            return entry;
        }
    }
}
