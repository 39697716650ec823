namespace ObriDex
{
    /// <summary>
    /// This holds a folder's display name and its path as two plain strings, with no checking of
    /// either.
    /// </summary>
    public class clsFolderList
    {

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
