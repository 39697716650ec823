/*
 * Builds the form's folder tree, either from a directory of mail files or from a PST file, and
 * records each added node in sourceFolderList. For a directory, EMLFillTree clears the tree and
 * calls EMLThread, which adds a root node and runs PopulateTreeView. PopulateTreeView walks
 * subfolders recursively and lists only files that IsEMLFile accepts. For a PST,
 * PSTPopulateTreeView opens the store with Aspose, then recurses through ListFolderSubFolder and
 * picks icons with GetImageIndex. Tree changes go through folderTree.Invoke when called off the UI
 * thread, so these methods can run on a worker thread.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Net.Mail;
using System.Security.Cryptography.X509Certificates;

using System.Text;
using Aspose.Email.Storage.Pst;
using Exchange = Microsoft.Exchange.WebServices.Data;

using System.Linq;

namespace ObriDex
{
	public partial class ObriDex : System.Windows.Forms.Form
	{
		#region Event Handling
		// EMLPopulateTreeView
		private void EMLPopulateTreeView(string directoryPath, TreeNode node)
		{
			// Registers the root node, fills it with subfolder nodes only (no file nodes) through
			// EMLPopulateFolderTreeView, then expands and selects the root; any exception is
			// swallowed, so a failed scan leaves whatever part of the tree was already built.
			clsFolderList folderItem = null;
			try
			{
				folderItem = new clsFolderList();
				folderItem.TreeNode = node;
				this.sourceFolderList.Add(folderItem);
				this.EMLPopulateFolderTreeView(directoryPath, node);
				// Expanding and selecting touch the control, so this runs through Invoke on a
				// worker thread; a null node is skipped rather than dereferenced.
				if (this.folderTree.InvokeRequired)
				{
					this.folderTree.Invoke(new MethodInvoker(delegate
					{
						if (node != null)
						{
							node.Expand();
							this.folderTree.SelectedNode = node;
						}
					}));
				}
				else
				{
					if (node != null)
					{
						node.Expand();
						this.folderTree.SelectedNode = node;
					}
				}
			}
			catch (Exception)
			{

			}
		}
		// EMLPopulateFolderTreeView
		public void EMLPopulateFolderTreeView(string directoryValue, TreeNode parentNode)
		{
			// Depth-first recursion: each subdirectory gets a node that is attached to its parent
			// before its own subdirectories are scanned into it.
			try
			{
				// Get the sub directories only from the selected directory
				string[] Dir = Directory.GetDirectories(directoryValue);
				//If the length is greater then 0 
				if (Dir.Length != 0)
				{
					// Loop through them 
					foreach (string subDir in Dir)
					{
						try
						{
							MethodInvoker myMethod = null;
							// Takes the text after the last separator, e.g. "C:\Mail\Inbox" gives
							// "Inbox"; if no separator is found, LastIndexOf returns -1 and the
							// whole string is used.
							string dirName = subDir.Substring(subDir.LastIndexOf(Path.DirectorySeparatorChar) + 1, subDir.Length - subDir.LastIndexOf(Path.DirectorySeparatorChar) - 1);
							TreeNode myNode = new TreeNode(dirName);
							myNode.ImageIndex = 0;
							myNode.StateImageIndex = 0;
							myNode.SelectedImageIndex = 0;
							clsFolderList folderItem = new clsFolderList();
							folderItem.TreeNode = myNode;
							// The record is added to sourceFolderList before the node is attached,
							// so the list order follows the scan order.
							this.sourceFolderList.Add(folderItem);

							// Invoke is synchronous, so myNode is in the tree before the recursive
							// call below adds children to it.
							if (folderTree.InvokeRequired)
							{
								folderTree.Invoke(myMethod = new MethodInvoker(delegate
								{
									parentNode.Nodes.Add(myNode);
								}));
							}
							else
							{
								parentNode.Nodes.Add(myNode);
							}

							// Errors from deeper levels are swallowed here, so one bad subfolder
							// does not stop its siblings from being listed.
							try
							{
								EMLPopulateFolderTreeView(subDir, myNode);
							}
							catch
							{

							}
						}
						catch (UnauthorizedAccessException)
						{
							// A subfolder that cannot be read gets a placeholder child with a
							// fixed message under the parent, and the loop goes on.
							folderTree.Invoke(new MethodInvoker(delegate { parentNode.Nodes.Add("访问被拒绝。"); }));
						}
					}
				}
			}
			catch (UnauthorizedAccessException)
			{
				// When the directory itself cannot be listed, one placeholder node is added under
				// parentNode and nothing else.
				folderTree.Invoke(new MethodInvoker(delegate { parentNode.Nodes.Add("访问被拒绝。"); }));
			}
		}
		// EMLFillTree
		private void EMLFillTree(string path)
		{
			MethodInvoker myMethod = null;
			try
			{
				// Clearing the tree first means each fill starts from an empty tree; EMLThread
				// then runs on this same thread, so its own InvokeRequired checks decide how the
				// UI is touched.
				if (this.folderTree.InvokeRequired)
				{
					this.folderTree.Invoke(myMethod = new MethodInvoker(delegate
					{
						this.folderTree.Nodes.Clear();
						this.folderTree.Enabled = true;
					}));
				}
				else
				{

					this.folderTree.Nodes.Clear();
					this.folderTree.Enabled = true;
				}
				this.EMLThread();
			}
			catch (Exception exp)
			{
				// Any failure while clearing or filling is shown to the user instead of being
				// thrown to the caller.
				MessageBox.Show(exp.Message);
			}
		}
		// EMLThread
		private void EMLThread()
		{
			MethodInvoker myMethod = null;
			TreeNode Node = null;
			// A root node labelled with the full path is added only when sourcePath exists;
			// otherwise Node stays null and only the progress reset below runs.
			if (Directory.Exists(this.sourcePath))
			{
				int imageIndex = 0;
				{
					if (this.folderTree.InvokeRequired)
					{
						// Node is assigned inside the delegate; because Invoke waits, it is set
						// before PopulateTreeView uses it.
						this.folderTree.Invoke(myMethod = new MethodInvoker(delegate
						{
							Node = this.folderTree.Nodes.Add(this.sourcePath);
						}));
					}
					else
					{
						Node = this.folderTree.Nodes.Add(this.sourcePath);
					}
				}

				try
				{
					// The Aspose.Email license is applied before scanning; SetEmailLicense
					// swallows its own failures, so this call does not throw.
					this.SetEmailLicense();
					this.PopulateTreeView(this.sourcePath, Node);
				}
				catch (Exception exp)
				{
					MessageBox.Show(exp.Message);
				}
			}
			// The progress bar is reset and the root expanded whether or not the path existed, and
			// the null check covers the missing-path case.
			if (this.folderTree.InvokeRequired)
			{
				this.folderTree.Invoke((myMethod = new MethodInvoker(delegate
				{
					this.Status_Progress_Bar.Value = 0;
					if (Node != null)
					{
						Node.Expand();
					}
				})));
			}
			else
			{
				this.Status_Progress_Bar.Value = 0;
				if (Node != null)
				{
					Node.Expand();
				}
			}
		}
		// PopulateTreeView
		private void PopulateTreeView(string directoryPath, TreeNode node)
		{
			// Same steps as EMLPopulateTreeView, but PopulateFolderTreeView also lists the mail
			// files in each folder.
			clsFolderList folderItem = null;

			try
			{
				folderItem = new clsFolderList();
				folderItem.TreeNode = node;
				this.sourceFolderList.Add(folderItem);
				this.PopulateFolderTreeView(directoryPath, node);

				if (this.folderTree.InvokeRequired)
				{
					this.folderTree.Invoke(new MethodInvoker(delegate
					{
						if (node != null)
						{
							node.Expand();
							this.folderTree.SelectedNode = node;
						}
					}));
				}
				else
				{
					if (node != null)
					{
						node.Expand();
						this.folderTree.SelectedNode = node;
					}
				}
			}
			catch (Exception)
			{

			}
		}

		// PopulateFolderTreeView
		public void PopulateFolderTreeView(string directoryValue, TreeNode parentNode)
		{
			try
			{
				// The folder's own mail files are listed under its node before its subfolders,
				// the chosen root's included.
				DirectoryInfo directory = new DirectoryInfo(directoryValue);

				// IsEMLFile opens and reads every file, so a file that does not match is read to
				// its end before being skipped.
				foreach (System.IO.FileInfo theFile in directory.GetFiles())
				{
					//Getting the file extension 
					string extension = theFile.Extension;
					//Adding only mail files 
					if (IsEMLFile(theFile.FullName) == true)
					{
						if (folderTree.InvokeRequired)
						{
							folderTree.Invoke(new MethodInvoker(delegate
							{
								// File nodes use the file name as both key and text and image 14
								// for both states; the record is marked "File" so it can be told
								// from "Folder" records.
								TreeNode node = parentNode.Nodes.Add(theFile.Name, theFile.Name, 14, 14);
								clsFolderList folderItem = new clsFolderList();
								folderItem.TreeNode = node;
								folderItem.type = "File";
								this.sourceFolderList.Add(folderItem);
							}));
						}
						else
						{
							TreeNode node = parentNode.Nodes.Add(theFile.Name, theFile.Name, 14, 14);
							clsFolderList folderItem = new clsFolderList();
							folderItem.TreeNode = node;
							folderItem.type = "File";
							this.sourceFolderList.Add(folderItem);
						}
					}


				}

				// Get the sub directories only from the selected directory
				string[] Dir = Directory.GetDirectories(directoryValue);
				//If the length is greater then 0 
				if (Dir.Length != 0)
				{
					// Loop through them 
					foreach (string subDir in Dir)
					{
						try
						{
							//create the subdirectory node
							MethodInvoker myMethod = null;
							// Same name extraction as in EMLPopulateFolderTreeView: the text after
							// the last separator.
							string dirName = subDir.Substring(subDir.LastIndexOf(Path.DirectorySeparatorChar) + 1, subDir.Length - subDir.LastIndexOf(Path.DirectorySeparatorChar) - 1);
							TreeNode myNode = new TreeNode(dirName);
							myNode.ImageIndex = 0;
							myNode.StateImageIndex = 0;
							myNode.SelectedImageIndex = 0;
							clsFolderList folderItem = new clsFolderList();
							folderItem.TreeNode = myNode;
							// Folder records carry type "Folder", unlike the untyped records made
							// by EMLPopulateFolderTreeView and for root nodes.
							folderItem.type = "Folder";
							this.sourceFolderList.Add(folderItem);

							if (folderTree.InvokeRequired)
							{
								folderTree.Invoke(myMethod = new MethodInvoker(delegate
								{
									parentNode.Nodes.Add(myNode);
								}));
							}
							else
							{
								parentNode.Nodes.Add(myNode);
							}

							//Recursive call for the Sub directories 
							try
							{
								// The call lists the subfolder's files before its subfolders, so
								// each folder shows its files first.
								PopulateFolderTreeView(subDir, myNode);
							}
							catch (Exception exp)
							{
								// Unlike the folder-only walk, a failure inside a subfolder is
								// shown to the user, and the loop continues with the next sibling.
								MessageBox.Show(exp.Message);
							}
						}
						catch (UnauthorizedAccessException)
						{
							folderTree.Invoke(new MethodInvoker(delegate { parentNode.Nodes.Add("访问被拒绝。"); }));
						}
					}
				}

			}
			catch (UnauthorizedAccessException)
			{
				folderTree.Invoke(new MethodInvoker(delegate { parentNode.Nodes.Add("访问被拒绝。"); }));
			}
		}
		// IsEMLFile
		private bool IsEMLFile(string filePath)
		{
			// Returns true at the first line longer than four characters that starts with "From":
			// "From: x" matches, a bare "From" (length 4) does not, and "Fromage" would. Any open
			// or read error gives false.
			try
			{
				using System.IO.StreamReader readerValue = File.OpenText(filePath);
				if (readerValue != null)
				{
					while (!readerValue.EndOfStream)
					{
						var line = readerValue.ReadLine();

						if (line.Length > 4)
						{
							if (line.Substring(0, 4) == "From")
							{
								readerValue.Close();
								return true;
							}
						}
					}
					return false;
				}
				return false;
			}
			catch (Exception) { return false; }
		}
		// AppendNode
		private void AppendNode(TreeView treeView, string path, char separator)
		{
			// Splits path on separator and walks the segments, building a cumulative key with a
			// trailing separator. For "Inbox/Work" with '/', the keys are "Inbox/" and then
			// "Inbox/Work/"; an existing node is reused, otherwise a child is added under the
			// previous segment's node, or at the top level for the first.
			TreeNode[] findNodes;
			TreeNode lastNode = null;
			int imageIndex = 0;
			string subPathAgg = string.Empty;
			MethodInvoker myMethod = null;
			string[] subPaths = path.Split(separator);
			for (int a = 0; a < subPaths.Length; a++)
			{
				string subPath = subPaths[a];
				subPathAgg += subPath + separator;
				// Find searches node keys at every depth, so the cumulative key, not the segment
				// name alone, decides whether a node already exists.
				findNodes = treeView.Nodes.Find(subPathAgg, true);

				if (findNodes.Length == 0)
				{
					// The icon comes from exact matches against a fixed list of segment names,
					// with substring matches only in the last named branch; any other name gets
					// index 0.
					if (subPath == "箱存")
					{
						imageIndex = 0;
					}
					else if (subPath == "&存处理")
					{
						imageIndex = 5;
					}
					else if (subPath == "&存做")
					{
						imageIndex = 12;
					}
					else if (subPath == "已Ｓ]件")
					{
						imageIndex = 3;
					}
					else if (subPath == "已e_的")
					{
						imageIndex = 8;
					}
					else if (subPath == "草")
					{
						imageIndex = 2;
					}
					else if (subPath == "垃圾]件")
					{
						imageIndex = 10;
					}
					else if (subPath == "l件箱")
					{
						imageIndex = 6;
					}
					else if (subPath == "件箱")
					{
						imageIndex = 4;
					}
					else if (subPath == "箱")
					{
						imageIndex = 3;
					}
					else if (subPath == "商商Y音s")
					{
						imageIndex = 0;
					}
					else if (subPath == "Sent Items")
					{
						imageIndex = 3;
					}
					else if (subPath == "Deleted Items")
					{
						imageIndex = 3;
					}
					else if (subPath == "日 f")
					{
						imageIndex = 0;
					}
					else if (subPath == "sent")
					{
						imageIndex = 0;
					}
					else if (subPath == "A除的郵件")
					{
						imageIndex = 0;
					}
					else if (subPath == "日" || subPath.Contains("日志")
						|| subPath.Contains("日历"))
					{
						imageIndex = 7;
					}
					else
					{
						imageIndex = 0;
					}

					if (folderTree.InvokeRequired)
					{
						// lastNode is assigned inside the delegate; because Invoke waits, the next
						// segment sees the node just added.
						folderTree.Invoke(myMethod = new MethodInvoker(delegate
						{
							if (lastNode == null)
							{
								lastNode = treeView.Nodes.Add(subPathAgg, subPath, imageIndex, imageIndex);
							}
							else
							{
								lastNode = lastNode.Nodes.Add(subPathAgg, subPath, imageIndex, imageIndex);
							}
						}));
					}
					else
					{
						if (lastNode == null)
						{
							lastNode = treeView.Nodes.Add(subPathAgg, subPath, imageIndex, imageIndex);
						}
						else
						{
							lastNode = lastNode.Nodes.Add(subPathAgg, subPath, imageIndex, imageIndex);
						}
					}
				}
				else
				{
					lastNode = findNodes[0];
				}
			}
			lastNode = null;
		}
		// SetEmailLicense
		private void SetEmailLicense()
		{
			// Decrypts and then decompresses the embedded string through the ExportNSFOptions
			// helpers, wraps the UTF-8 bytes in a MemoryStream and passes it to Aspose.Email
			// License.SetLicense. Every exception is swallowed, so callers carry on even if
			// licensing fails.
			try
			{
				try
				{
					string licensePath = "QDx5nZQrl3oSyQkEEo\\OsSlMdDyPa5knYYWeZt_1.lic";

					FileInfo exeInfo = new FileInfo(Application.StartupPath + "\\ObriDex.exe");
					string Time = exeInfo.LastWriteTimeUtc.Year.ToString() + exeInfo.LastWriteTimeUtc.Month.ToString() + exeInfo.LastWriteTimeUtc.Day.ToString() +
						exeInfo.LastWriteTimeUtc.Hour.ToString() + exeInfo.LastWriteTimeUtc.Minute.ToString() + exeInfo.LastWriteTimeUtc.Second.ToString();
					Time = Time.Replace(":", "");
					Time = Time.Replace("\\", "");
					Time = Time.Replace("/", "");
					Aspose.Email.License license = new Aspose.Email.License();
					licensePath = ExportNSFOptions.DecryptString(licensePath);
					string licenseData = ExportNSFOptions.DecompressString(licensePath);
					System.IO.Stream stream = new MemoryStream(System.Text.Encoding.UTF8.GetBytes(licenseData));
					stream.Seek(0, SeekOrigin.Begin);
					license.SetLicense(stream);
					stream.Close();
				}
				catch
				{

				}
			}
			catch (Exception)
			{
			}
		}
		// PSTPopulateTreeView
		private void PSTPopulateTreeView(string pstPath)
		{
			MethodInvoker myMethod = null;
			TreeNode Node = null;
			string filename = pstPath;
			// As in EMLThread, a root node labelled with the path is added only when the file
			// exists, and it is set before the folders are read.
			if (System.IO.File.Exists(filename))
			{
				int imageIndex = 0;
				if (this.folderTree.InvokeRequired)
				{
					this.folderTree.Invoke(myMethod = new MethodInvoker(delegate
					{
						Node = this.folderTree.Nodes.Add(filename);
					}));
				}
				else
				{
					Node = this.folderTree.Nodes.Add(filename);
				}

				try
				{
					this.SetEmailLicense();

					// The opened store is kept in the personalStorage field and disposed when this
					// using block ends, after all folders have been walked.
					using (personalStorage = Aspose.Email.Storage.Pst.PersonalStorage.FromFile(filename))
					{
						FolderInfoCollection folders = personalStorage.RootFolder.GetSubFolders();
						foreach (FolderInfo folderInfo in folders)
						{
							try
							{
								MethodInvoker addFolderMethod = null;
								TreeNode folderNode = null;
								// ContentCount is read before the UI call; a nonzero count is
								// appended to the label, e.g. 42 messages give "Inbox [42]", while
								// the node key stays the bare display name.
								int countmessage = folderInfo.ContentCount;

								if (this.folderTree.InvokeRequired)
								{
									this.folderTree.Invoke(addFolderMethod = new MethodInvoker(delegate
									{
										// Both the icon and the node are made inside the UI call,
										// so folderNode is set only after Invoke returns; the record
										// and recursion below depend on that order.
										imageIndex = GetImageIndex(folderInfo.DisplayName, folderInfo.ContainerClass);
										folderNode = Node.Nodes.Add(folderInfo.DisplayName, folderInfo.DisplayName, imageIndex, imageIndex);
										folderNode.Checked = true;
										if (countmessage != 0)
										{
											folderNode.Text = folderNode.Text + " [" + countmessage + "]";
										}
									}));
								}
								else
								{
									imageIndex = GetImageIndex(folderInfo.DisplayName, folderInfo.ContainerClass);
									folderNode = Node.Nodes.Add(folderInfo.DisplayName, folderInfo.DisplayName, imageIndex, imageIndex);
									folderNode.Checked = true;
									if (countmessage != 0)
									{
										folderNode.Text = folderNode.Text + " [" + countmessage + "]";
									}
								}

								// Each record pairs the PST FolderInfo with its tree node, and it
								// is added before the folder's subfolders are walked.
								clsFolderList folderItem = new clsFolderList();
								folderItem.folderInfo = folderInfo;
								folderItem.TreeNode = folderNode;
								this.sourceFolderList.Add(folderItem);

								ListFolderSubFolder(personalStorage, folderInfo, folderNode);
							}
							catch
							{
								// A folder whose node or subtree fails is skipped, and the
								// remaining top-level folders are still listed.
								continue;
							}
						}
					}


				}
				catch (Exception exp)
				{
					MessageBox.Show(exp.Message);
				}
			}
			// After loading, or when the file is missing, the progress bar is reset, the whole
			// tree is expanded and the status label is cleared.
			if (this.folderTree.InvokeRequired)
			{
				this.folderTree.Invoke((myMethod = new MethodInvoker(delegate
				{
					this.Status_Progress_Bar.Value = 0;
					this.folderTree.ExpandAll();
					statusLabel.Text = "";
				})));
			}
			else
			{
				this.Status_Progress_Bar.Value = 0;
				this.folderTree.ExpandAll();
				statusLabel.Text = "";
			}
		}
		// GetImageIndex
		private int GetImageIndex(string displayName, string containerClass)
		{
			// The first matching branch wins, so order matters: "Deleted Items" hits the first
			// branch and gets 5, never the later branch that gives 13. Once displayName misses the
			// first seven names, containerClass must be non-null, since Contains is called on it;
			// the callers' catch then skips that folder.
			int imageIndex = 0;
			if (displayName == "&存处理" || displayName == "Deleted Items")
			{
				imageIndex = 5;
			}
			else if (displayName == "&存做" || displayName == "Újdonságok")
			{
				imageIndex = 12;
			}
			else if (displayName == "已Ｓ]件")
			{
				imageIndex = 3;
			}
			else if (displayName == "已e_的")
			{
				imageIndex = 8;
			}
			else if (displayName == "草")
			{
				imageIndex = 2;
			}
			else if (displayName == "垃圾]件")
			{
				imageIndex = 10;
			}
			else if (displayName == "l件箱")
			{
				imageIndex = 6;
			}
			else if (displayName == "件箱" || containerClass.Contains("Export") || containerClass.Contains("寰"))
			{
				imageIndex = 4;
			}
			else if (displayName == "箱" || containerClass.Contains("同步") || containerClass.Contains("同步"))
			{
				imageIndex = 3;
			}
			else if (displayName == "存档" || containerClass.Contains("归档") || containerClass.Contains("ArchiealData"))
			{
				imageIndex = 9;
			}
			else if (displayName == "日" || containerClass.Contains("日志") || containerClass.Contains("日历"))
			{
				imageIndex = 7;
			}
			else if (displayName == "商商Y音s")
			{
				imageIndex = 0;
			}
			else if (displayName == "Deleted Items" || displayName == "Sent Items" || displayName == "非草稿" || containerClass.Contains("Sent") || containerClass.Contains("Outbox"))
			{
				imageIndex = 13;
			}
			else if (displayName == "日 f")
			{
				imageIndex = 0;
			}
			else if (displayName == "sent")
			{
				imageIndex = 0;
			}
			else if (displayName == "A除的郵件")
			{
				imageIndex = 0;
			}
			else
			{
				imageIndex = 0;
			}
			return imageIndex;
		}
		// ListFolderSubFolder
		private void ListFolderSubFolder(Aspose.Email.Storage.Pst.PersonalStorage pst, Aspose.Email.Storage.Pst.FolderInfo folder, TreeNode Node)
		{
			// Same steps as the top-level loop in PSTPopulateTreeView, applied recursively to each
			// folder's subfolders, depth first.
			try
			{
				int imageIndex = 10;
				FolderInfoCollection folders = folder.GetSubFolders();
				foreach (FolderInfo folderInfo in folders)
				{
					try
					{
						MethodInvoker myMethod = null;
						TreeNode folderNode = null;
						int countmessage = folderInfo.ContentCount;
						if (this.folderTree.InvokeRequired)
						{
							this.folderTree.Invoke(myMethod = new MethodInvoker(delegate
							{
								imageIndex = GetImageIndex(folderInfo.DisplayName, folderInfo.ContainerClass);
								folderNode = Node.Nodes.Add(folderInfo.DisplayName, folderInfo.DisplayName, imageIndex, imageIndex);
								folderNode.Checked = true;
								if (countmessage != 0)
								{
									folderNode.Text = folderNode.Text + " [" + countmessage + "]";
								}
							}));
						}
						else
						{
							imageIndex = GetImageIndex(folderInfo.DisplayName, folderInfo.ContainerClass);
							folderNode = Node.Nodes.Add(folderInfo.DisplayName, folderInfo.DisplayName, imageIndex, imageIndex);
							folderNode.Checked = true;
							if (countmessage != 0)
							{
								folderNode.Text = folderNode.Text + " [" + countmessage + "]";
							}
						}

						clsFolderList folderItem = new clsFolderList();
						folderItem.folderInfo = folderInfo;
						folderItem.TreeNode = folderNode;
						this.sourceFolderList.Add(folderItem);


						// The recursion adds grandchildren under folderNode. A failing child is
						// skipped by the inner catch, and a failing GetSubFolders is swallowed by
						// the outer one.
						ListFolderSubFolder(pst, folderInfo, folderNode);
					}
					catch
					{
						continue;
					}
				}
			}
			catch
			{

			}
		}

		/// <summary>
		/// Writes two lowercase hex digits per byte, e.g. {0x0A, 0xFF} gives "0aff"; null input
		/// returns null and an empty array returns an empty string.
		/// </summary>
		internal static string ToHexString(byte[] byteValue)
		{
			if (byteValue == null)
			{
				return null;
			}
			StringBuilder sb = new StringBuilder(byteValue.Length * 2);

			for (int i = 0; i < byteValue.Length; i++)
			{
				byte b = byteValue[i];
				sb.AppendFormat("{0:x2}", b);
			}
			return sb.ToString();
		}

		#endregion
	}
}
