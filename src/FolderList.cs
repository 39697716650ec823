namespace ObriDex
{
	using System.Windows.Forms;

	/// <summary>
	/// Node in a singly linked list of folders; Next is null on the last entry.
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
