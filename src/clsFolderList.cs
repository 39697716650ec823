namespace ObriDex
{
    /// <summary>
    /// A folder of an opened EML folder, MSG folder, mail file or PST file: its tree node, and the
    /// messages and row headers loaded for it. The display name and path are two plain strings,
    /// with no checking of either.
    /// </summary>
    public class clsFolderList
    {

        public System.Windows.Forms.TreeNode TreeNode;

        /// <summary>
        /// "Folder" or "File" for an entry of an EML folder's tree.
        /// </summary>
        public string type;

        public Aspose.Email.Storage.Pst.FolderInfo folderInfo;

        public System.Collections.Generic.List<Aspose.Email.Mapi.MapiMessage> MessageList;

        public System.Collections.Generic.List<LumiSoft.Net.Mime.Mime> MBOXMessageList;

        public System.Collections.Generic.List<clsMessageHeader> MBOXMessageHeaderList;

        private string szFolderName;
        private string szFolderPath;

        public string FolderName
        {
            get { return this.szFolderName;  }
            set { this.szFolderName = value; }
        }

        public string FolderPath
        {
            get { return this.szFolderPath; }
            set { this.szFolderPath = value; }
        }

    }

}
