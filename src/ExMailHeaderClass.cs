using System.Windows.Forms;

namespace ObriDex
{
    /// <summary>
    /// A mail-list row for an item of a loaded MSG folder that is previewed through ShowMapiItem.
    /// szNo is the item's index in the folder's message list.
    /// </summary>
    public class ExMailHeaderClass
    {
        public int szNo { get; set; }
        public string szFrom { get; set; }
        public string szSubject { get; set; }
        public string szDate { get; set; }
    }

    /// <summary>
    /// A folder of a mailbox tree and the tree node that shows it.
    /// </summary>
    public class ExMailBoxFolderTreeClass
    {
        public TreeNode FolderTreeNode;
    }

    public class ExMailBoxDetailsClass
    {
    }

    public class ExMailBoxTableList
    {
    }

    public class ExMailBoxTableColumnList
    {
    }

    public class ExSetColumnNameWithIndex
    {
    }
}
