using Aspose.Email.Storage.Pst;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using NotesSaveData;
using NotesCommon;

namespace ObriDex
{
    public partial class ExportNSFOptions : Form
    {
        #region Form Events
        void Radioconfig_Short_CheckedChanged(object sender, EventArgs e)
        {
            G21MTSIygH = "short";
        }

        void Implementation(object sender, EventArgs e)
        {
            try
            {
                edFMyyP0xq = 0;
                // The export only starts when a mode is chosen and the button still reads "Export
                // Data". While a run is going the button reads "Converting...", so a click in that
                // state closes the dialog instead of starting a second run.
                if (G21MTSIygH != "" && C2WMMluBjm.Text == "Export Data")
                {
                    if (SoftwareAs != "export as")
                    {
                        MessageBox.Show("Please select either PST or mailbox as import option");

                    }
                    try
                    {
                        if (m8CMOVw2qP != null)
                        {
                            m8CMOVw2qP.Suspend();
                            lmsMN9omPa = null;
                        }
                        // Each start builds a fresh worker thread. Any earlier worker is suspended
                        // first so two exports never write to the same file at once.
                        lmsMN9omPa = new ThreadStart(CallToChildThread);
                        m8CMOVw2qP = new Thread(lmsMN9omPa);
                        m8CMOVw2qP.Start();
                    }
                    catch (Exception)
                    {
                    }
                }
                else
                {
                    Close();
                }
            }
            catch (Exception es)
            {
                MessageBox.Show(es.Message);
            }
        }
        #endregion

        #region CreatePST      
        void Closing_pst_file()
        {
            //Close and Dispose pst
            try
            {
                LcpMosZuZW.Dispose();
            }
            catch
            {

            }
        }

        public void CreatePST()
        {
            try
            {
                if (G21MTSIygH == "short")
                {
                    KE0MhM6nn1 = "Imported PST : Time of Creation-" + DateTime.Now.ToString();
                    if (UNc2I3R4W.Checked)
                    {
                        // When splitting is on, a running counter is added to the name. Files
                        // created within the same second then get distinct names.
                        KE0MhM6nn1 = KE0MhM6nn1 + " " + p5kMZ5TUTw.ToString() + "";
                        p5kMZ5TUTw++;
                    }
                    // The date text can contain "/", which is not allowed in a file name.
                    KE0MhM6nn1 = KE0MhM6nn1.Replace("/", "");
                    KE0MhM6nn1 = KE0MhM6nn1.Replace("\\:", "");
                    CcPMDl7hic = ePwMHe3G2S + @"\" + KE0MhM6nn1 + ".pst";
                    // The current store is disposed before the next file is opened, so only one
                    // PST is held open at a time.
                    if (LcpMosZuZW != null)
                        Closing_pst_file();
                    // A file with the same name is reopened for writing rather than overwritten.
                    if (!File.Exists(CcPMDl7hic))
                    {
                        LcpMosZuZW = PersonalStorage.Create(CcPMDl7hic, FileFormatVersion.Unicode);

                    }
                    else
                    {
                        LcpMosZuZW = PersonalStorage.FromFile(CcPMDl7hic, true);
                    }
                    if (KE0MhM6nn1 != "")
                    {
                        LcpMosZuZW.Store.ChangeDisplayName(KE0MhM6nn1);
                        // Any failure while adding the standard folders is ignored so the store
                        // stays usable for the export.
                        try
                        {
                            LcpMosZuZW.CreatePredefinedFolder("Calendar", StandardIpmFolder.Appointments);
                            LcpMosZuZW.CreatePredefinedFolder("Contacts", StandardIpmFolder.Contacts);
                            LcpMosZuZW.CreatePredefinedFolder("Journals", StandardIpmFolder.Journal);
                            LcpMosZuZW.CreatePredefinedFolder("Inbox", StandardIpmFolder.Inbox);
                            LcpMosZuZW.CreatePredefinedFolder("Outbox", StandardIpmFolder.Outbox);
                            LcpMosZuZW.CreatePredefinedFolder("Sent Items", StandardIpmFolder.SentItems);
                            LcpMosZuZW.CreatePredefinedFolder("Drafts", StandardIpmFolder.Drafts);
                        }
                        catch
                        {

                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        #endregion

        #region  Child Thread
        public void CallToChildThread()
        {
            try
            {
                // This method runs on a worker thread, so every control change is marshalled to
                // the UI thread through Invoke.
                C2WMMluBjm.Invoke(new MethodInvoker(delegate { C2WMMluBjm.Enabled = false; })); UNc2I3R4W.Invoke(new MethodInvoker(delegate { UNc2I3R4W.Enabled = false; })); 
                Tt962e8Ra.Invoke(new MethodInvoker(delegate { Tt962e8Ra.Enabled = false; })); W6BqnRhCQ.Invoke(new MethodInvoker(delegate { W6BqnRhCQ.Enabled = false; })); vfuMKJWEB3.Invoke(new MethodInvoker(delegate { vfuMKJWEB3.Enabled = false; })); 
                C2WMMluBjm.Invoke(new MethodInvoker(delegate { C2WMMluBjm.Text = "Converting..."; }));
                // A new progress log list is started for each run.
                noSMwOqOlq = new List<savingLogProgress>();
                KE0MhM6nn1 = "";
                if (G21MTSIygH == "short")
                {
                    // A split size of zero means "no split". It stays zero unless ApplySplitSize
                    // sets a positive value, which happens only when splitting is ticked and a
                    // size is entered.
                    jp4M5MvRjE = 0;
                    if (!UNc2I3R4W.Checked)
                    {
                        CreatePST();
                    }
                    else
                    {
                        try
                        {
                            CreatePST();
                        }
                        catch (Exception ex)
                        {
                            MessageBox.Show(ex.Message);
                            return;
                        }
                    }
                }
                if (G21MTSIygH == "txt")
                {
                    string file = ePwMHe3G2S + "\\temp.txt";
                    // In text mode every folder is written through this one writer, which is
                    // closed after the loop.
                    m0bMXmeSI1 = new StreamWriter(file);
                }
                foreach (var item1 in NSFFolderList)
                {
                    // The stop flag is checked only before each folder, so a folder already being
                    // exported runs to the end before the loop exits.
                    if (edFMyyP0xq == 1)
                    {
                        break;
                    }
                    var folderpath = item1.folderpath;
                    // Separators and colons are removed so the path matches the key
                    // GetNodeFromPath expects. For example, "Mail\Inbox" becomes "MailInbox".
                    folderpath = folderpath.Replace("\\","");
                    folderpath = folderpath.Replace(":","");
                    folderpath = folderpath.Replace("/","");
                    var node = GetNodeFromPath(treeView.Nodes, folderpath);
                    if (node != null && node.Checked)
                    {
                        if (G21MTSIygH == "short")
                        {
                            try
                            {
                                if (UNc2I3R4W.Checked && Tt962e8Ra.Text != "")
                                {
                                    Tt962e8Ra.Invoke(new MethodInvoker(ApplySplitSize));
                                    // The size check runs only between folders and reads the
                                    // file's length on disk. A file can therefore grow past the
                                    // limit by up to one folder's worth before the next file is
                                    // started.
                                    if (jp4M5MvRjE > 0)
                                    {
                                        var pstFile = new FileInfo(CcPMDl7hic);
                                        long length = pstFile.Length;
                                        if (length >= jp4M5MvRjE)
                                        {
                                            CreatePST();
                                        }
                                    }
                                }
                            }
                            catch (Exception)
                            {
                            }
                            W12MgXiU00 = ePwMHe3G2S + "\\" + folderpath;
                            W12MgXiU00 = W12MgXiU00.Replace("\\:", "");
                            Export_Data(item1.foldername);
                        }
                        else
                        {
                            W12MgXiU00 = ePwMHe3G2S + "\\" + folderpath;
                            W12MgXiU00 = W12MgXiU00.Replace("\\:", "");
                            Export_Data(item1.foldername);
                        }
                    }
                }
                if (G21MTSIygH == "txt")
                {
                    m0bMXmeSI1.Close();
                }
                // The last or only PST is released here so its file is complete on disk.
                if (G21MTSIygH == "short")
                {
                    Closing_pst_file();
                }
            }
            catch (ThreadAbortException)
            {


            }
            // A stopped run closes the dialog, so the controls disabled at the start are not
            // enabled again.
            if (edFMyyP0xq == 1)
            {
                C2WMMluBjm.Invoke(new MethodInvoker(delegate { C2WMMluBjm.Text = "Export Data"; }));
                FmmMt6Vf49.Invoke(new MethodInvoker(delegate { FmmMt6Vf49.Value = 0; }));
                MessageBox.Show("Export has been stopped! All the messages were not exported.", "Task Stopped", MessageBoxButtons.OK);
                this.Close();
            }
            else
            {
                C2WMMluBjm.Invoke(new MethodInvoker(delegate { C2WMMluBjm.Text = "Export Data"; }));
                FmmMt6Vf49.Invoke(new MethodInvoker(delegate { FmmMt6Vf49.Value = 0; }));
                jv3MliWYhU.Invoke(new MethodInvoker(delegate { jv3MliWYhU.Text = ""; }));
                MessageBox.Show("Export was successful!", "Export Complete");
                C2WMMluBjm.Invoke(new MethodInvoker(delegate { C2WMMluBjm.Enabled = true; })); UNc2I3R4W.Invoke(new MethodInvoker(delegate { UNc2I3R4W.Enabled = true; }));
                Tt962e8Ra.Invoke(new MethodInvoker(delegate { Tt962e8Ra.Enabled = true; })); W6BqnRhCQ.Invoke(new MethodInvoker(delegate { W6BqnRhCQ.Enabled = true; })); vfuMKJWEB3.Invoke(new MethodInvoker(delegate { vfuMKJWEB3.Enabled = true; }));
                FmmMt6Vf49.Invoke(new MethodInvoker(delegate { FmmMt6Vf49.Value = 0; }));
            }
        }
        #endregion

        #region Adding Folders to PST File

        #region CreateFolderPath       
        /// <summary>
        /// The separators are stripped before the split, so the whole stripped name is treated as a
        /// single folder under the root. The caller's folder class is first mapped to an IPF
        /// container class.
        /// </summary>
        string CreateFolderPath(string fullpath, string folderclass)
        {   
            var fp = fullpath.Replace(":", "");
            fp = fp.Replace("\\", "");
            fp = fp.Replace("/", "");
            fullpath = fp;
            string[] path_name = fullpath.Split(Path.DirectorySeparatorChar);
            if (folderclass == "Appointment" || folderclass == "Calendar")
            {
                folderclass = "IPF.Appointment";
            }   
            else if (folderclass == "Journal" || folderclass == "Journals")
            {
                folderclass = "IPF.Journal";
            }
            else if (folderclass == "Task" || folderclass == "Tasks")
            {
                folderclass = "IPF.Task";
            }
            else if (folderclass == "Notes" || folderclass == "Note")
            {
                folderclass = "IPF.StickyNote";
            }
            else if (folderclass == "Contact" || folderclass == "Contacts")
            {
                folderclass = "IPF.Contact";
            }
            FolderInfo folder = LcpMosZuZW.RootFolder;
            foreach (string folderpath in path_name)
            {
                fullpath = null;
                fullpath = folderpath.Replace(":", "");
                fullpath = fullpath.Replace("\\", "");
                fullpath = fullpath.Replace("/", "");
                if (LcpMosZuZW != null)
                {
                    try
                    {
                        var subfolders = folder.EnumerateFolders();
                        bool folderflag = false;
                        foreach (FolderInfo subfolder in subfolders)
                        {
                            // Folders are matched by display name. If several subfolders share the
                            // name, the last one enumerated is used.
                            if (subfolder.DisplayName == folderpath)
                            {
                                folderflag = true;
                                folder = (FolderInfo)subfolder;
                            }
                        }
                        if (!folderflag)
                        {
                            // When no class is given, the class is worked out from the folder's
                            // own name. Names that are not recognised default to a mail folder
                            // (IPF.Note). Export_Data always passes an empty class.
                            if (folderclass == "")
                            {
                                if (folderpath == "Calendar")
                                {
                                    folderclass = "IPF.Appointment";
                                }
                                else if (folderpath == "Inbox")
                                {
                                    folderclass = "IPF.Note";
                                }
                                else if (folderpath == "Contacts")
                                {
                                    folderclass = "IPF.Contact";
                                }
                                else if (folderpath == "Journals")
                                {
                                    folderclass = "IPF.Journal";
                                }
                                else if (folderpath == "Tasks")
                                {
                                    folderclass = "IPF.Task";
                                }
                                else if (folderpath == "Notes")
                                {
                                    folderclass = "IPF.StickyNote";
                                }
                                else
                                {
                                    folderclass = "IPF.Note";
                                }
                            }
                            // The new folder becomes the parent for the next path segment.
                            folder = folder.AddSubFolder(folderpath, (string)folderclass);
                            
                        }
                    }
                    catch (Exception)
                    {

                    }
                }
            }
            // This returns the path of the root folder, not of the folder that was found or
            // created.
            return LcpMosZuZW.RootFolder.RetrieveFullPath();
        }
        #endregion

        #region OpenFolderPath        
        /// <summary>
        /// This walks or builds the path from the root and stores the final folder in WJBMmWH2GF,
        /// which is the folder the export writes into.
        /// </summary>
        string OpenFolderPath(string fullpath)
        {
            try
            {
                string[] path_name = fullpath.Split(Path.DirectorySeparatorChar);
                FolderInfo folder = LcpMosZuZW.RootFolder;
                foreach (string folderpath in path_name)
                {
                    var tmp = folderpath;
                    tmp = tmp.Replace(":", "");
                    tmp = tmp.Replace("\\", "");
                    tmp = tmp.Replace("/", "");
                    if (LcpMosZuZW != null)
                    {
                        try
                        {
                            var subfolders = folder.EnumerateFolders();
                            bool flag = false;
                            foreach (FolderInfo subfolder in subfolders)
                            {
                                if (subfolder.DisplayName == tmp)
                                {
                                    flag = true;
                                    folder = (FolderInfo)subfolder;
                                }
                            }
                            if (!flag)
                            {
                                // Folders created here get no explicit container class.
                                folder = folder.AddSubFolder(tmp);
                            }
                        }
                        catch (Exception)
                        {

                        }
                    }
                }
                WJBMmWH2GF = folder;
            }
            catch (Exception)
            {

            }
            return WJBMmWH2GF.RetrieveFullPath();
        }
        #endregion       

        #endregion

        #region  Export Data       
        /// <summary>
        /// Prepares a progress entry and a destination for one folder, then picks an exporter from
        /// the folder name.
        /// </summary>
        public void Export_Data(string path)
        {
            string folder = path;


            jj9MiPRjqW = new savingLogProgress();
            jj9MiPRjqW.mailbox_name = DestinationStoreName;
            jj9MiPRjqW.folder_path = path;
            jj9MiPRjqW.loaded_message_count = 0;
            jj9MiPRjqW.saved_message_count = 0;

            // In PST mode the folder chain is created inside the store. Other modes, except
            // "messages", need a directory on disk at W12MgXiU00.
            if (G21MTSIygH == "short")
            {
                CreateFolderPath(path,"");
                OpenFolderPath(path);
            }
            else if(G21MTSIygH != "messages")
            {
                Directory.CreateDirectory(W12MgXiU00);
            }
            // The order of these checks matters because they match substrings. A name containing
            // "@" is always treated as a mailbox, even if it also contains "Contacts" or
            // "Calendar".
            if (folder.IndexOf("@") != -1)
            {
                ExportMailboxFolder(folder);
            }
            else if (folder.IndexOf("Contacts") != -1)
            {
                ExportContacts(folder);
            }
            else if (folder == "Contacts")
            {
                ExportContacts(folder);
            }
            else if (folder.IndexOf("Calendar") != -1)
            {
                ExportCalendar(folder);
            }
            else if (folder.IndexOf("Tasks") != -1)
            {
                // Folders whose names contain "Tasks" go through the calendar exporter.
                ExportCalendar(folder);
            }
            else
            {
                ExportMessages(folder);
            }
        }
        #endregion

    }
}
