/*
 * Handles the form's menu and toolbar commands. Opening a source runs a selection dialog, clears
 * the old source through ClearSource and fills folderTree by source type. Picking a tree node then
 * starts a background worker to list that folder's messages. The form fields sourceType, isLoaded,
 * sourceFolderList and currentSourceFolder are shared: ClearSource sets them before a tree is
 * filled, and SourceTree_AfterSelect and ShowMessageHeader read them later. The remaining handlers
 * open export and activation dialogs and product web pages, and Set_Software_Name sets the window
 * title and the LIC or DEMO mode that later dialogs receive.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Security.Cryptography;
using System.Windows.Forms;
using Aspose.Email;
using Microsoft.Exchange.WebServices.Data;
using Microsoft.Win32;
using LoadDialogs;

namespace ObriDex
{
    public partial class ObriDex : Form
    {
        /// <summary>
        /// The File menu's Exit ends the whole application, not just this window; mnExit_Click
        /// does the same.
        /// </summary>
        void ExitMenuItem_Click(object sender, EventArgs e)
        {
            Application.Exit();
        }

        void mnExit_Click(object sender, EventArgs e)
        {
            Application.Exit();
        }

        void OpenFile_Click(object sender, EventArgs e)
        {
            
            // The dialog's choice is acted on in its FormClosed handler, which runs before
            // ShowDialog returns; a cancelled dialog leaves the loaded source untouched.
            SelectSourceDialog frm = new SelectSourceDialog();
            frm.StartPosition = FormStartPosition.CenterParent;
            frm.setProductDetails(product);
            frm.SetLicense(license);
            frm.SetSoftware(SoftwareAs);
            frm.FormClosed += delegate(object sender1, FormClosedEventArgs arg)
            {
                if (frm.CancelProcess)
                {
                    return;
                }
                // NSF returns before ClearSource, so the current tree stays until OpenNSF_Click
                // takes over.
                if (frm.SourceType == SelectSourceDialog.NSF)
                {
                    OpenNSF_Click(null, null);
                    return;
                }
                // This must come before any filling, because it empties folderTree and sets the
                // sourceType that SourceTree_AfterSelect uses to choose a worker.
                ClearSource(frm.SourceType);
                if (frm.SourceType == SelectSourceDialog.PST)
                {
                    PSTPopulateTreeView(frm.SourcePath);
                }
                else if (frm.SourceType == SelectSourceDialog.MBOX)
                {
                    // An MBOX file becomes one list entry whose tree node is labelled with the
                    // file path.
                    clsFolderList mboxFile = new clsFolderList();
                    mboxFile.TreeNode = folderTree.Nodes.Add(frm.SourcePath);
                    // The entry is added before the node is selected because selecting raises
                    // AfterSelect, and SourceTree_AfterSelect finds the folder by node in
                    // sourceFolderList; the other order would find nothing and list no messages.
                    sourceFolderList.Add(mboxFile);
                    folderTree.SelectedNode = mboxFile.TreeNode;
                }
                else
                {
                    // Any type that is not NSF, PST or MBOX, which includes EML and MSG, is filled
                    // as a folder tree from the chosen path.
                    sourcePath = frm.SourcePath;
                    EMLFillTree(sourcePath);
                }
            };
            frm.ShowDialog();

        }

        /// <summary>
        /// Empties the tree, the mail list and the folder lists before a new source is loaded, so
        /// nothing of the previous source stays.
        /// </summary>
        void ClearSource(string type)
        {
            sourceType = type;
            isLoaded = false;
            folderTree.Nodes.Clear();
            listView_mailer.ClearObjects();
            folderList.Clear();
            sourceFolderList.Clear();
        }

        /// <summary>
        /// Selecting a folder of an EML or MSG folder, or an MBOX file, lists its messages on a
        /// worker: an MSG folder through FolderWorker_DoWork, an EML folder through EmlWorker_DoWork
        /// and a mail file through MboxWorker_DoWork. A PST file's tree only shows its folders.
        /// </summary>
        void SourceTree_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // While isLoaded is set, selection changes start no new listing.
            if (isLoaded || sourceType == SelectSourceDialog.PST)
            {
                return;
            }
            // The match is by node reference, so nodes without a list entry, such as the tree's
            // own child nodes, are ignored.
            clsFolderList folder = sourceFolderList.Find(delegate(clsFolderList f) { return f.TreeNode == e.Node; });
            if (folder == null)
            {
                return;
            }
            currentSourceFolder = folder;
            listView_mailer.ClearObjects();
            // Each selection gets a fresh worker; the message list is cleared before it starts so
            // rows of the previous folder do not mix in.
            BackgroundWorker worker = new BackgroundWorker();
            if (sourceType == SelectSourceDialog.MSG)
            {
                worker.DoWork += FolderWorker_DoWork;
            }
            else if (sourceType == SelectSourceDialog.EML && folder.type != "File")
            {
                worker.DoWork += EmlWorker_DoWork;
            }
            else
            {
                // This branch catches both MBOX sources and EML entries whose type is "File", so a
                // single mail file under an EML source is read like an MBOX file.
                worker.DoWork += MboxWorker_DoWork;
            }
            worker.RunWorkerAsync();
        }

        /// <summary>
        /// Previews a message row: the contacts, appointments and tasks of an MSG folder through
        /// ShowMapiItem, its other messages through ShowMapiMessage, and the messages of an EML
        /// folder or mail file through ShowMboxMessage.
        /// </summary>
        void ShowMessageHeader(clsMessageHeader header)
        {
            // Every source other than MSG is previewed by ShowMboxMessage, whatever the message
            // kind.
            if (sourceType != SelectSourceDialog.MSG)
            {
                ShowMboxMessage(header);
                return;
            }
            // header.no indexes currentSourceFolder.MessageList, so the header must belong to the
            // folder selected last; the class is lowered so that, for example, "IPM.Appointment"
            // becomes "ipm.appointment" and matches.
            string messageClass = currentSourceFolder.MessageList[header.no].MessageClass.ToLower();
            if (messageClass.Contains("ipm.contact") || messageClass.Contains("ipm.appointment") || messageClass.Contains("ipm.task"))
            {
                // The row carries only number, sender, subject and date, copied into the header
                // type ShowMapiItem takes.
                ExMailHeaderClass row = new ExMailHeaderClass();
                row.szNo = header.no;
                row.szFrom = header.szFrom;
                row.szSubject = header.szSubject;
                row.szDate = header.szDate;
                ShowMapiItem(row);
            }
            else
            {
                ShowMapiMessage(header);
            }
        }

        void UpgradeBuyToolStripMenuItem_Click(object sender, EventArgs e)
        {

        }

        void Convertbut_Click(object sender, EventArgs e)
        {
            // With an empty tree there is nothing to export, so no dialog opens.
            if (folderTree.Nodes.Count == 0)
            {
                return;
            }
            ExportNSFOptions frm = new ExportNSFOptions();
            frm.Owner = this;
            frm.database = notesDatabase;
            frm.tempPath = tempPath;
            frm.treeView = folderTree;
            frm.NSFFolderList = folderList;
            frm.SoftwareAs = SoftwareAs;
            frm.ParentNode = rootNode;
            frm.pd = product;
            frm.DestinationStoreName = Path.GetFileNameWithoutExtension(mailFile);
            frm.StartPosition = FormStartPosition.CenterScreen;
            frm.FormClosed += delegate(object sender1, FormClosedEventArgs arg)
            {};
            frm.ShowDialog();
        }

        void EmailASupport_Click(object sender, EventArgs e)
        {
            // Process.Start hands the product's URL to the system, which opens it with the default
            // handler.
            Process.Start(product.pd_support_url);
        }

        void OpenHelpInBrowser_Click(object sender, EventArgs e)
        {
            Process.Start(product.pd_helpurl);
        }

        void VisitPriraTraWebpage_Click(object sender, EventArgs e)
        {
            Process.Start(product.pd_buyurl);
        }

        void AboutPriraTraInBrowser_Click(object sender, EventArgs e)
        {
            Process.Start(product.pd_about_url);
        }

        

        /// <summary>
        /// The NSF toolbar button reuses the menu's NSF open handler; OpenNSF_Click is called with
        /// null sender and args, so it must not rely on either.
        /// </summary>
        void ReadNSF_Click(object sender, EventArgs e)
        {
            OpenNSF_Click(null, null);
        }

        void ConvertMenuItem_Click(object sender, EventArgs e)
        {
            // Convertbut_Click reads neither argument, so null is passed for both.
            Convertbut_Click(null, null);
        }

        void ActivateButton_Click(object sender, EventArgs e)
        {

            ActivateSoftware frm = new ActivateSoftware();
            frm.StartPosition = FormStartPosition.CenterParent;
            frm.pd = product;
            frm.lc = license;
            frm.FormClosed += delegate(object sender1, FormClosedEventArgs arg)
            {};
           frm.ShowDialog();
        }

        void ExportToOffice365_Click(object sender, EventArgs e)
        {

            // As with Convertbut_Click, the export dialog opens only when a tree is loaded.
            if (folderTree.Nodes.Count == 0)
            {
                return;
            }
            try
            {


                ExportToOffice365 frm = new ExportToOffice365();
                frm.Owner = this;
                frm.database = notesDatabase;
                frm.tempPath = tempPath;
                frm.treeView = folderTree;
                frm.NSFFolderList = folderList;
                // With a license whose Plan is "3.5", a message is shown and the export runs in
                // DEMO mode; any other license, or none, keeps the current SoftwareAs.
                if (license != null)
                {
                    if (license.Plan == "3.5")
                    {
                        MessageBox.Show("License not valid for this version!", product.pd_title);
                        frm.SoftwareAs = "DEMO";
                    }
                    else
                    {
                        frm.SoftwareAs = SoftwareAs;
                    }
                }
                else
                {
                    frm.SoftwareAs = SoftwareAs;
                }
                // The server host is fixed here rather than chosen by the user.
                frm.SERVER = "outlook.office365.com";
                frm.ParentNode = rootNode;
                frm.DestinationStoreName = Path.GetFileNameWithoutExtension(mailFile);
                frm.StartPosition = FormStartPosition.CenterScreen;
                frm.FormClosed += delegate(object sender1, FormClosedEventArgs arg)
                {
                };
                frm.ShowDialog();
            }
            catch { }
        }

        void ShowEvaluationDialog()
        {
            // The evaluation dialog appears only in DEMO mode; in LIC mode the method does
            // nothing.
            if (SoftwareAs == "DEMO")
            {
                EvaluationsDlg frm = new EvaluationsDlg();
                frm.Owner = this;
                frm.pd = product;
                frm.StartPosition = FormStartPosition.CenterParent;
                frm.FormClosed += delegate(object sender1, FormClosedEventArgs arg)
                {};
                frm.ShowDialog();
            }
        }

        void Set_Software_Name()
        {
            // The mode set here, "LIC" or "DEMO", is the SoftwareAs that the export and evaluation
            // code read, so it has to run before them.
            if (IsLicenseActive())
            {
                try
                {
                    PdName = product.pd_title;
                    SoftwareAs = "LIC";
                    this.Text = PdName + " ~ Version " + product.pd_version;
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, product.pd_title);
                }
            }
            else
            {
                try
                {
                    SoftwareAs = "DEMO";
                    PdName = product.pd_title;
                    // The title differs only by the "[DEMO]" marker, giving "title [DEMO] ~
                    // Version v" instead of "title ~ Version v".
                    this.Text = PdName + " [DEMO] ~ Version " + product.pd_version;
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, product.pd_title);
                }
            }
        }
    }
}
