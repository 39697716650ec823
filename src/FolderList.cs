namespace ObriDex
{
	using System.Windows.Forms;

	/// <summary>
	/// A view of the opened Notes database, shown as a folder of the tree. The entries are kept
	/// in a List; Next is never set.
	/// </summary>
	public class FolderList
	{
		public string foldername;

		public string folderpath;

		public int record;

		public string type;

		public TreeNode currentNode;

		public FolderList Next;

		public FolderList()
		{
		}
	}
}
