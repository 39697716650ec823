// Stand-in for the Lotus Notes client COM interop (Domino), written from the calls in src/.
// NotesSession.GetDatabase reads a Notes database written as an XML file; only the members
// src/ calls are here.
//
// Database file (XML):
// <database>
//   <view name="Inbox">                    views in order; a view's documents in order (a document
//     <document>                           that shows in two views is written in each)
//       <item name="Subject"><value>Hello</value><value>More</value></item>   text, one <value> per value
//       <item name="Size" type="number"><value>12.5</value></item>           double, invariant culture
//       <item name="PostedDate" type="datetime"><value>2024-01-02T10:00:00</value></item>
//       <item name="Body" type="richtext">plain text</item>                    Values is this string
//       <item name="Body" type="mime">                                         GetMIMEEntity gives the root
//         <entity type="multipart" subtype="alternative">
//           <entity type="text" subtype="plain">hi</entity>
//           <entity type="text" subtype="html" encoding="base64">PHA+aGk8L3A+</entity>
//         </entity>
//       </item>
//       <attachment name="a.txt">aGk=</attachment>
//     </document>
//   </view>
// </database>
// Names are any strings; item names are matched without case, as Notes does. An <attachment>
// holds the file's bytes in base64 and adds an item named "$FILE" (or the name in its item="..."
// attribute) whose one value is the file name. An entity's type/subtype default to text/plain and
// its encoding (none, quoted-printable, base64) to none; its text is kept as written, so
// ContentAsText gives it undecoded. Items named "Received" feed GetReceivedItemText.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace Domino
{
    public enum MIME_ENCODING
    {
        ENC_NONE = 1725,
        ENC_QUOTED_PRINTABLE = 1726,
        ENC_BASE64 = 1727
    }

    public class NotesSession
    {
        public bool ConvertMime { get; set; } = true;

        public void Initialize(string password)
        {
        }

        public NotesDatabase GetDatabase(string server, string path, bool createOnFail)
        {
            XDocument doc;
            using (FileStream s = File.OpenRead(path))
            {
                doc = XDocument.Load(s);
            }
            if (doc.Root.Name != "database")
            {
                throw new InvalidDataException("Not a Notes database file: " + path);
            }
            return new NotesDatabase(doc.Root);
        }
    }

    public class NotesDatabase
    {
        private readonly NotesView[] views;

        internal NotesDatabase(XElement e)
        {
            views = e.Elements("view").Select(v => new NotesView(v)).ToArray();
        }

        public object Views => views.ToArray<object>();

        public NotesView GetView(string name)
        {
            return views.FirstOrDefault(v => string.Equals(v.Name, name, StringComparison.OrdinalIgnoreCase));
        }
    }

    public class NotesView
    {
        private readonly NotesViewEntry[] entries;

        internal NotesView(XElement e)
        {
            Name = (string)e.Attribute("name");
            entries = e.Elements("document").Select(d => new NotesViewEntry(new NotesDocument(d))).ToArray();
        }

        public string Name { get; }

        public int EntryCount => entries.Length;

        public NotesViewEntryCollection AllEntries => new NotesViewEntryCollection(entries);
    }

    public class NotesViewEntryCollection
    {
        private readonly NotesViewEntry[] entries;

        internal NotesViewEntryCollection(NotesViewEntry[] entries)
        {
            this.entries = entries;
        }

        public int Count => entries.Length;

        public NotesViewEntry GetNthEntry(int n)
        {
            return n >= 1 && n <= entries.Length ? entries[n - 1] : null;
        }
    }

    public class NotesViewEntry
    {
        internal NotesViewEntry(NotesDocument document)
        {
            Document = document;
        }

        public NotesDocument Document { get; }
    }

    public class NotesDocument
    {
        private readonly List<NotesItem> items = new List<NotesItem>();
        private readonly Dictionary<string, byte[]> files = new Dictionary<string, byte[]>();

        internal NotesDocument(XElement e)
        {
            foreach (XElement x in e.Elements())
            {
                if (x.Name == "item")
                {
                    items.Add(new NotesItem(x));
                }
                else if (x.Name == "attachment")
                {
                    string name = (string)x.Attribute("name");
                    files[name] = Convert.FromBase64String(x.Value);
                    items.Add(new NotesItem((string)x.Attribute("item") ?? "$FILE", new object[] { name }, null));
                }
            }
        }

        public object Items => items.ToArray<object>();

        public bool HasEmbedded => files.Count > 0;

        public NotesItem GetFirstItem(string name)
        {
            return items.FirstOrDefault(i => string.Equals(i.Name, name, StringComparison.OrdinalIgnoreCase));
        }

        public object GetItemValue(string name)
        {
            NotesItem item = GetFirstItem(name);
            if (item == null)
            {
                return new object[0];
            }
            return item.Values as object[] ?? new object[] { item.Values };
        }

        public NotesEmbeddedObject GetAttachment(string name)
        {
            return files.TryGetValue(name, out byte[] data) ? new NotesEmbeddedObject(data) : null;
        }

        public object GetReceivedItemText()
        {
            return items.Where(i => string.Equals(i.Name, "Received", StringComparison.OrdinalIgnoreCase)).Select(i => (object)i.Text).ToArray();
        }
    }

    public class NotesItem
    {
        private readonly NotesMIMEEntity mime;

        internal NotesItem(string name, object values, NotesMIMEEntity mime)
        {
            Name = name;
            Values = values;
            this.mime = mime;
        }

        internal NotesItem(XElement e)
        {
            Name = (string)e.Attribute("name");
            string type = (string)e.Attribute("type") ?? "text";
            if (type == "richtext")
            {
                Values = e.Value;
            }
            else if (type == "mime")
            {
                Values = new object[0];
                mime = new NotesMIMEEntity(e.Element("entity"), null);
            }
            else
            {
                Values = e.Elements("value").Select(v => ParseValue(type, v.Value)).ToArray();
            }
        }

        public string Name { get; }

        // object[] of string / double / DateTime; a String for rich text, as Notes gives it.
        public object Values { get; }

        public string Text => Values is object[] a ? string.Join(";", a.Select(v => v.ToString())) : (string)Values;

        public NotesMIMEEntity GetMIMEEntity()
        {
            return mime;
        }

        private static object ParseValue(string type, string s)
        {
            if (type == "number")
            {
                return double.Parse(s, CultureInfo.InvariantCulture);
            }
            if (type == "datetime")
            {
                return DateTime.Parse(s, CultureInfo.InvariantCulture);
            }
            return s;
        }
    }

    public class NotesEmbeddedObject
    {
        private readonly byte[] data;

        internal NotesEmbeddedObject(byte[] data)
        {
            this.data = data;
        }

        public void ExtractFile(string path)
        {
            File.WriteAllBytes(path, data);
        }
    }

    public class NotesMIMEEntity
    {
        private readonly NotesMIMEEntity parent;
        private readonly List<NotesMIMEEntity> children = new List<NotesMIMEEntity>();
        private readonly string encoding;

        internal NotesMIMEEntity(XElement e, NotesMIMEEntity parent)
        {
            this.parent = parent;
            ContentType = (string)e.Attribute("type") ?? "text";
            ContentSubType = (string)e.Attribute("subtype") ?? "plain";
            encoding = (string)e.Attribute("encoding") ?? "none";
            ContentAsText = string.Concat(e.Nodes().OfType<XText>().Select(t => t.Value));
            foreach (XElement c in e.Elements("entity"))
            {
                children.Add(new NotesMIMEEntity(c, this));
            }
        }

        public string ContentType { get; }

        public string ContentSubType { get; }

        public string ContentAsText { get; }

        public MIME_ENCODING Encoding
        {
            get
            {
                switch (encoding.ToLowerInvariant())
                {
                    case "base64": return MIME_ENCODING.ENC_BASE64;
                    case "quoted-printable": return MIME_ENCODING.ENC_QUOTED_PRINTABLE;
                    default: return MIME_ENCODING.ENC_NONE;
                }
            }
        }

        public string Headers => "Content-Type: " + ContentType + "/" + ContentSubType
            + (Encoding == MIME_ENCODING.ENC_NONE ? "" : "\r\nContent-Transfer-Encoding: " + encoding);

        public NotesMIMEEntity GetFirstChildEntity()
        {
            return children.Count > 0 ? children[0] : null;
        }

        public NotesMIMEEntity GetNextSibling()
        {
            if (parent == null)
            {
                return null;
            }
            int i = parent.children.IndexOf(this) + 1;
            return i < parent.children.Count ? parent.children[i] : null;
        }

        public NotesMIMEEntity GetParentEntity()
        {
            return parent;
        }
    }
}
