// Stand-in for the EWS Managed API service and folders, written from the calls in src/.
// No server is contacted: the mailbox of user U is the directory <store root>/U, where the store
// root is the appSetting "EwsMailboxStore", else the environment variable EWS_MAILBOX_STORE, else
// <temp>/ews-mailboxes. MsgFolderRoot is the mailbox directory, Inbox its subdirectory "Inbox".
// A folder is a directory named after its DisplayName; its FolderClass is the text of the file
// ".folderclass" inside it. The Url is only stored and the version is not used. Reaching a
// well-known folder throws ServiceRequestException when the user name or password is empty, the
// store root is missing ("Unable to connect") or the mailbox directory is missing ("(401)").
using System;
using System.Collections;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;

namespace Microsoft.Exchange.WebServices.Data
{
    public enum ExchangeVersion
    {
        Exchange2007_SP1,
        Exchange2010,
        Exchange2010_SP1,
        Exchange2010_SP2,
        Exchange2013,
        Exchange2013_SP1
    }

    public enum WellKnownFolderName
    {
        MsgFolderRoot,
        Inbox
    }

    public class ServiceRequestException : Exception
    {
        public ServiceRequestException(string message) : base(message)
        {
        }
    }

    public abstract class ExchangeCredentials
    {
    }

    public class WebCredentials : ExchangeCredentials
    {
        internal readonly string UserName;
        internal readonly string Password;

        public WebCredentials(string username, string password)
        {
            UserName = username;
            Password = password;
        }
    }

    public class FolderView
    {
        internal readonly int PageSize;

        public FolderView(int pageSize)
        {
            PageSize = pageSize;
        }
    }

    public class FolderId
    {
        internal readonly string Path;

        internal FolderId(string path)
        {
            Path = path;
        }

        internal string Existing()
        {
            if (!Directory.Exists(Path))
            {
                throw new ServiceRequestException("The specified folder could not be found in the store.");
            }
            return Path;
        }
    }

    public class FindFoldersResults : IEnumerable<Folder>
    {
        private readonly List<Folder> folders;

        internal FindFoldersResults(List<Folder> folders)
        {
            this.folders = folders;
        }

        public IEnumerator<Folder> GetEnumerator()
        {
            return folders.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public class ExchangeService
    {
        public ExchangeService()
        {
        }

        public ExchangeService(ExchangeVersion requestedServerVersion)
        {
        }

        public ExchangeCredentials Credentials { get; set; }

        public Uri Url { get; set; }

        public bool UseDefaultCredentials { get; set; }

        public FindFoldersResults FindFolders(WellKnownFolderName parentFolderName, FolderView view)
        {
            return FindFolders(WellKnown(parentFolderName), view);
        }

        public FindFoldersResults FindFolders(FolderId parentFolderId, FolderView view)
        {
            return new FindFoldersResults(Directory.GetDirectories(parentFolderId.Existing())
                .OrderBy(d => d, StringComparer.Ordinal).Take(view.PageSize).Select(Folder.Load).ToList());
        }

        internal static string StoreRoot()
        {
            string root = ConfigurationManager.AppSettings["EwsMailboxStore"];
            if (string.IsNullOrEmpty(root))
            {
                root = Environment.GetEnvironmentVariable("EWS_MAILBOX_STORE");
            }
            return string.IsNullOrEmpty(root) ? Path.Combine(Path.GetTempPath(), "ews-mailboxes") : root;
        }

        internal FolderId WellKnown(WellKnownFolderName name)
        {
            WebCredentials c = Credentials as WebCredentials;
            if (c == null || string.IsNullOrEmpty(c.UserName) || string.IsNullOrEmpty(c.Password))
            {
                throw new ServiceRequestException("The request failed. The remote server returned an error: (401) Unauthorized.");
            }
            string root = StoreRoot();
            if (!Directory.Exists(root))
            {
                throw new ServiceRequestException("The request failed. Unable to connect to the remote server.");
            }
            string mailbox = Path.Combine(root, c.UserName);
            if (c.UserName.Trim('.').Length == 0 || c.UserName.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0 || !Directory.Exists(mailbox))
            {
                throw new ServiceRequestException("The request failed. The remote server returned an error: (401) Unauthorized.");
            }
            if (name == WellKnownFolderName.MsgFolderRoot)
            {
                return new FolderId(mailbox);
            }
            string inbox = Path.Combine(mailbox, "Inbox");
            if (!Directory.Exists(inbox))
            {
                Folder.Create(inbox, "IPF.Note");
            }
            return new FolderId(inbox);
        }
    }

    public class Folder
    {
        private const string ClassFile = ".folderclass";

        /// <summary>
        /// The service argument is ignored in this stub; in the EWS Managed API the folder keeps it
        /// and later calls such as Save go through it.
        /// </summary>
        public Folder(ExchangeService service)
        {
        }

        public FolderId Id { get; private set; }

        public string DisplayName { get; set; }

        public string FolderClass { get; set; }

        public static Folder Bind(ExchangeService service, WellKnownFolderName name)
        {
            return Load(service.WellKnown(name).Path);
        }

        public void Save(FolderId parentFolderId)
        {
            string dir = Path.Combine(parentFolderId.Existing(), DisplayName);
            if (Directory.Exists(dir))
            {
                // A duplicate folder name throws ServiceRequestException in this stub; the EWS
                // Managed API reports it from the server response as ServiceResponseException.
                throw new ServiceRequestException("A folder with the specified name already exists.");
            }
            Create(dir, FolderClass);
            Id = new FolderId(dir);
        }

        internal static void Create(string dir, string folderClass)
        {
            Directory.CreateDirectory(dir);
            if (folderClass != null)
            {
                File.WriteAllText(Path.Combine(dir, ClassFile), folderClass);
            }
        }

        internal static Folder Load(string dir)
        {
            string classFile = Path.Combine(dir, ClassFile);
            return new Folder(null)
            {
                Id = new FolderId(dir),
                DisplayName = Path.GetFileName(dir),
                FolderClass = File.Exists(classFile) ? File.ReadAllText(classFile) : null
            };
        }
    }
}
