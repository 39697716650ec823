// Stand-in for Aspose.Email.Storage.Pst (PersonalStorage, FolderInfo), written from the calls in src/.
// The "PST" is one UTF-8 text file of records, one per line, appended (and flushed) as the store
// changes, so its length on disk grows with every folder and item added:
//   PSTSTANDIN 1                               first line
//   S <name>                                   store display name (the last one counts)
//   F <id> <parentId> <name> <containerClass>  folder; the root folder is id 0 and has no record
//   M <folderId> <messageClass> <msg>          item: the item saved as a .msg file
// Fields are separated by single spaces; <name>, <containerClass> and <messageClass> are base64 of
// their UTF-8 text, <msg> is base64 of the .msg bytes. FromFile replays the records.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Aspose.Email.Mapi;

namespace Aspose.Email.Storage.Pst
{
    public enum FileFormatVersion
    {
        Unicode
    }

    public enum StandardIpmFolder
    {
        Appointments,
        Contacts,
        Journal,
        Inbox,
        Outbox,
        SentItems,
        Drafts
    }

    public class PersonalStorage : IDisposable
    {
        private const string Header = "PSTSTANDIN 1";
        private readonly Dictionary<int, FolderInfo> folders = new Dictionary<int, FolderInfo>();
        private StreamWriter writer;
        private int nextId = 1;

        private PersonalStorage()
        {
            RootFolder = new FolderInfo(this, 0, null, "", "");
            folders[0] = RootFolder;
            Store = new MessageStore(this);
        }

        public FolderInfo RootFolder { get; }

        public MessageStore Store { get; }

        public static PersonalStorage Create(string path, FileFormatVersion version)
        {
            var p = new PersonalStorage();
            p.Open(path, FileMode.Create);
            p.Write(Header);
            return p;
        }

        // Read-only unless writable is true; then records are appended to the same file.
        public static PersonalStorage FromFile(string path, bool writable = false)
        {
            string[] lines = File.ReadAllLines(path);
            if (lines.Length == 0 || lines[0] != Header)
            {
                throw new InvalidDataException("Not a PST stand-in file: " + path);
            }
            var p = new PersonalStorage();
            foreach (string[] f in lines.Skip(1).Select(l => l.Split(' ')))
            {
                if (f[0] == "S")
                {
                    p.RootFolder.DisplayName = Text(f[1]);
                }
                else if (f[0] == "F")
                {
                    int id = int.Parse(f[1]);
                    var folder = new FolderInfo(p, id, p.folders[int.Parse(f[2])], Text(f[3]), Text(f[4]));
                    p.folders[id] = folder;
                    folder.Parent.Children.Add(folder);
                    p.nextId = Math.Max(p.nextId, id + 1);
                }
                else if (f[0] == "M")
                {
                    p.folders[int.Parse(f[1])].ContentCount++;
                }
            }
            if (writable)
            {
                p.Open(path, FileMode.Append);
            }
            return p;
        }

        public FolderInfo CreatePredefinedFolder(string name, StandardIpmFolder type)
        {
            return RootFolder.Children.FirstOrDefault(f => f.DisplayName == name)
                ?? RootFolder.AddSubFolder(name, type == StandardIpmFolder.Appointments ? "IPF.Appointment"
                    : type == StandardIpmFolder.Contacts ? "IPF.Contact" : type == StandardIpmFolder.Journal ? "IPF.Journal" : "IPF.Note");
        }

        public void Dispose()
        {
            writer?.Dispose();
            writer = null;
        }

        internal FolderInfo NewFolder(FolderInfo parent, string name, string containerClass)
        {
            var folder = new FolderInfo(this, nextId, parent, name, containerClass);
            Write("F " + nextId + " " + parent.Id + " " + Base64(name) + " " + Base64(containerClass));
            folders[nextId++] = folder;
            parent.Children.Add(folder);
            return folder;
        }

        internal void AddItem(FolderInfo folder, string messageClass, byte[] msg)
        {
            Write("M " + folder.Id + " " + Base64(messageClass) + " " + Convert.ToBase64String(msg));
            folder.ContentCount++;
        }

        internal void Write(string line)
        {
            if (writer == null)
            {
                throw new InvalidOperationException("The personal storage is not open for writing.");
            }
            writer.Write(line + "\n");
            writer.Flush();
        }

        internal static string Base64(string s) => Convert.ToBase64String(Encoding.UTF8.GetBytes(s ?? ""));

        private static string Text(string s) => Encoding.UTF8.GetString(Convert.FromBase64String(s));

        private void Open(string path, FileMode mode)
        {
            writer = new StreamWriter(new FileStream(path, mode, FileAccess.Write, FileShare.ReadWrite), new UTF8Encoding(false));
        }
    }

    public class MessageStore
    {
        private readonly PersonalStorage storage;

        internal MessageStore(PersonalStorage storage)
        {
            this.storage = storage;
        }

        public void ChangeDisplayName(string name)
        {
            storage.Write("S " + PersonalStorage.Base64(name));
            storage.RootFolder.DisplayName = name;
        }
    }

    public class FolderInfo
    {
        private readonly PersonalStorage storage;
        internal readonly int Id;
        internal readonly FolderInfo Parent;
        internal readonly List<FolderInfo> Children = new List<FolderInfo>();

        internal FolderInfo(PersonalStorage storage, int id, FolderInfo parent, string name, string containerClass)
        {
            this.storage = storage;
            Id = id;
            Parent = parent;
            DisplayName = name;
            ContainerClass = containerClass;
        }

        public string DisplayName { get; internal set; }

        public string ContainerClass { get; }

        public int ContentCount { get; internal set; }

        // A folder added without a class is a mail folder.
        public FolderInfo AddSubFolder(string name)
        {
            return AddSubFolder(name, "IPF.Note");
        }

        public FolderInfo AddSubFolder(string name, string containerClass)
        {
            return storage.NewFolder(this, name, containerClass);
        }

        public IEnumerable<FolderInfo> EnumerateFolders()
        {
            return Children.ToArray();
        }

        public FolderInfoCollection GetSubFolders()
        {
            return new FolderInfoCollection(Children.ToArray());
        }

        // "\" for the root folder, "\Inbox\Sub" below it.
        public string RetrieveFullPath()
        {
            return Parent == null ? "\\" : Parent.RetrieveFullPath().TrimEnd('\\') + "\\" + DisplayName;
        }

        public void AddMessage(MapiMessage message)
        {
            storage.AddItem(this, message.MessageClass, message.ToMsg());
        }

        public void AddMapiMessageItem(IMapiMessageItem item)
        {
            if (item is MapiContact contact)
            {
                storage.AddItem(this, contact.MessageClass, contact.ToMsg());
            }
            else if (item is MapiCalendar calendar)
            {
                storage.AddItem(this, calendar.MessageClass, calendar.ToMsg());
            }
            else if (item is MapiTask task)
            {
                storage.AddItem(this, task.MessageClass, task.ToMsg());
            }
            else
            {
                AddMessage((MapiMessage)item);
            }
        }
    }

    public class FolderInfoCollection : IEnumerable<FolderInfo>
    {
        private readonly FolderInfo[] items;

        internal FolderInfoCollection(FolderInfo[] items)
        {
            this.items = items;
        }

        public IEnumerator<FolderInfo> GetEnumerator() => ((IEnumerable<FolderInfo>)items).GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => items.GetEnumerator();
    }
}
