/*
 * Runs an export of the folders checked in the tree on a worker thread and reports progress back
 * to the form. OnStartClick starts CallToChildThread, which locks the inputs and opens the output
 * target for the chosen outputformat: a PST through CreatePST for the 1990 value, or a temp.txt
 * writer for the 2186 value. It then walks NSFFolderList and hands each checked folder to
 * Export_Data. For the PST format, Export_Data first builds the folder chain with CreateFolderPath
 * and OpenFolderPath, leaving currentFolderInfo as the target, and then dispatches on the folder
 * name to an ExportView method. The methods share form fields: outputformat, stopRequested,
 * personalStorage, pstFilePath, outputFolder and currentLogProgress.
 */
using Aspose.Email.Storage.Pst;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using qDx5nZQrl3oSyQkEEo;

namespace ObriDex
{
    public partial class ExportNSFOptions : Form
    {
        #region Form Events
        /// <summary>
        /// Choosing this option stores the 1990 value in outputformat, which is the value every
        /// later check compares against to take the PST path.
        /// </summary>
        void Radioconfig_Short_CheckedChanged(object sender, EventArgs e)
        {
            outputformat = PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(1990);
        }

        /// <summary>
        /// Handles the start button, which either launches the export worker or closes the dialog,
        /// depending on the chosen format and the button's current text.
        /// </summary>
        void OnStartClick(object sender, EventArgs e)
        {
            try
            {
                // The folder loop breaks as soon as stopRequested is 1, and a failed run leaves it
                // at 1, so it is cleared before anything else or a new run would stop at once.
                stopRequested = 0;
                // The export only starts when a mode is chosen and the button still reads its
                // start text (13592). While a run is going the button reads 13568, so a click in
                // that state closes the dialog instead of starting a second run.
                if (outputformat != "" && btnStart.Text == PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(13592))
                {
                    // This check only shows a message; the worker below is still started either
                    // way.
                    if (SoftwareAs != "export as")
                    {
                        MessageBox.Show("Please select either PST or mailbox as import option");

                    }
                    try
                    {
                        if (exportThread != null && exportThread.IsAlive)
                        {
                            exportThread.Suspend();
                            exportThreadStart = null;
                        }
                        // Each start builds a fresh worker thread. An earlier worker that is still
                        // alive is suspended first so two exports never write to the same file at
                        // once.
                        exportThreadStart = new ThreadStart(CallToChildThread);
                        exportThread = new Thread(exportThreadStart);
                        exportThread.Start();
                    }
                    catch (Exception)
                    {
                    }
                }
                else
                {
                    // Reached when no format is chosen or the button shows the running text, so
                    // the dialog simply closes.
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
        /// <summary>
        /// Disposes the open store and ignores any error, so CreatePST and the end of the run can
        /// call this without failing. The personalStorage field is not cleared here.
        /// </summary>
        void Closing_pst_file()
        {
            //Close and Dispose pst
            try
            {
                personalStorage.Dispose();
            }
            catch
            {

            }
        }

        /// <summary>
        /// Opens the PST that later folders are written into, creating it or reopening an existing
        /// file with the same name. With splitting, each call adds the current pstFileNumber to the
        /// name and then increments it, so successive calls give "... 1", "... 2" and so on.
        /// </summary>
        public void CreatePST()
        {
            try
            {
                if (outputformat == PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(1990))
                {
                    pstDisplayName = "Imported PST : Time of Creation-" + DateTime.Now.ToString();
                    if (chkSplit.Checked)
                    {
                        pstDisplayName = pstDisplayName + " " + pstFileNumber.ToString() + "";
                        pstFileNumber++;
                    }
                    // The name and the date text contain "/" and ":", which are not allowed in a
                    // file name.
                    pstDisplayName = pstDisplayName.Replace("/", "");
                    // For example, a time part such as "10:15:30" becomes "101530", and the "PST :
                    // Time" part loses its colon.
                    pstDisplayName = pstDisplayName.Replace(":", "");
                    pstFilePath = destinationFolder + @"\" + pstDisplayName + ".pst";
                    // The previous store is released before the next one is opened, so with
                    // splitting only one PST is held open at a time.
                    if (personalStorage != null)
                        Closing_pst_file();
                    if (!File.Exists(pstFilePath))
                    {
                        personalStorage = PersonalStorage.Create(pstFilePath, FileFormatVersion.Unicode);

                    }
                    else
                    {
                        // When a file of that name already exists, it is opened for writing
                        // instead of being created again, so its content is kept.
                        personalStorage = PersonalStorage.FromFile(pstFilePath, true);
                    }
                    // The name always starts with the fixed prefix at this point, so this block
                    // runs on every call.
                    if (pstDisplayName != "")
                    {
                        personalStorage.Store.ChangeDisplayName(pstDisplayName);
                        // All seven folders share one try block, so a failure on any of them skips
                        // the ones after it in this list.
                        try
                        {
                            personalStorage.CreatePredefinedFolder("Calendar", StandardIpmFolder.Appointments);
                            personalStorage.CreatePredefinedFolder("Contacts", StandardIpmFolder.Contacts);
                            personalStorage.CreatePredefinedFolder("Journals", StandardIpmFolder.Journal);
                            personalStorage.CreatePredefinedFolder("Inbox", StandardIpmFolder.Inbox);
                            personalStorage.CreatePredefinedFolder("Outbox", StandardIpmFolder.Outbox);
                            personalStorage.CreatePredefinedFolder("Sent Items", StandardIpmFolder.SentItems);
                            personalStorage.CreatePredefinedFolder("Drafts", StandardIpmFolder.Drafts);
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
        /// <summary>
        /// Runs on the worker thread. Controls belong to the UI thread, so every control change
        /// here goes through Invoke.
        /// </summary>
        public void CallToChildThread()
        {
            try
            {
                btnStart.Invoke(new MethodInvoker(delegate { btnStart.Enabled = false; })); chkSplit.Invoke(new MethodInvoker(delegate { chkSplit.Enabled = false; })); 
                txtSplitSize.Invoke(new MethodInvoker(delegate { txtSplitSize.Enabled = false; })); txtDestinationFolder.Invoke(new MethodInvoker(delegate { txtDestinationFolder.Enabled = false; })); btnSelectFile.Invoke(new MethodInvoker(delegate { btnSelectFile.Enabled = false; })); 
                // OnStartClick treats this text as "running", so a click while the run is going
                // closes the dialog.
                btnStart.Invoke(new MethodInvoker(delegate { btnStart.Text = PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(13568); }));
                // Each run starts with an empty log list and an empty display name, so CreatePST
                // builds the name fresh.
                logProgressList = new List<savingLogProgress>();
                pstDisplayName = "";
                if (outputformat == PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(1990))
                {
                    // A split size of zero means "no split". It stays zero unless
                    // ComputeSplitSizeBytes sets a positive value, which happens only when
                    // splitting is ticked and a size is entered.
                    splitSizeBytes = 0;
                    if (!chkSplit.Checked)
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
                // The 2186 format writes to destinationFolder\temp.txt. The writer is closed after
                // the loop, or in the catch if a folder fails.
                if (outputformat == PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(2186))
                {
                    string file = destinationFolder + "\\temp.txt";
                    logWriter = new StreamWriter(file);
                }
                // stopRequested is checked only before each folder, so a stop takes effect between
                // folders, not in the middle of one.
                foreach (var folder in NSFFolderList)
                {
                    if (stopRequested == 1)
                    {
                        break;
                    }
                    // Separators are removed to form the key for the tree lookup, so "Mail\Inbox"
                    // becomes "MailInbox". Only folders whose node exists and is checked are
                    // exported.
                    var folderpath = folder.folderpath;
                    folderpath = folderpath.Replace("\\","");
                    folderpath = folderpath.Replace(":","");
                    folderpath = folderpath.Replace("/","");
                    var node = GetNodeFromPath(treeView.Nodes, folderpath);
                    if (node != null && node.Checked)
                    {
                        if (outputformat == PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(1990))
                        {
                            try
                            {
                                // The split check runs before each folder. ComputeSplitSizeBytes
                                // runs on the UI thread through txtSplitSize.Invoke. For example,
                                // with splitSizeBytes at 1,000,000 and the current PST at
                                // 1,200,000 bytes, CreatePST opens the next numbered file before
                                // this folder is written. Because the check happens only between
                                // folders, a file can grow past the limit by one folder's worth of
                                // content.
                                if (chkSplit.Checked && txtSplitSize.Text != "")
                                {
                                    txtSplitSize.Invoke(new MethodInvoker(ComputeSplitSizeBytes));
                                    if (splitSizeBytes > 0)
                                    {
                                        var pstFile = new FileInfo(pstFilePath);
                                        long length = pstFile.Length;
                                        if (length >= splitSizeBytes)
                                        {
                                            CreatePST();
                                        }
                                    }
                                }
                            }
                            catch (Exception)
                            {
                            }
                            // Export_Data reads outputFolder for formats that write to disk, so it
                            // is set before every call in both branches.
                            outputFolder = destinationFolder + "\\" + folderpath;
                            outputFolder = outputFolder.Replace("\\:", "");
                            Export_Data(folder.foldername);
                        }
                        else
                        {
                            outputFolder = destinationFolder + "\\" + folderpath;
                            outputFolder = outputFolder.Replace("\\:", "");
                            Export_Data(folder.foldername);
                        }
                    }
                }
                // After the loop the output is released: the text writer for 2186, or the PST for
                // 1990.
                if (outputformat == PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(2186))
                {
                    logWriter.Close();
                }
                if (outputformat == PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(1990))
                {
                    Closing_pst_file();
                }
            }
            catch (ThreadAbortException)
            {


            }
            catch (Exception ex)
            {
                // Any other failure, such as a folder that cannot be created, ends the run as a
                // stop: the error is shown and the open text file and PST are released.
                MessageBox.Show(ex.Message);
                // A failure can happen before the writer is created, so a null writer is skipped.
                if (outputformat == PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(2186) && logWriter != null)
                {
                    logWriter.Close();
                }
                if (outputformat == PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(1990))
                {
                    Closing_pst_file();
                }
                // Setting the flag makes the code below take the stop branch for a failed run as
                // well.
                stopRequested = 1;
            }
            // The stop branch resets the button and progress bar and closes the form without
            // re-enabling the inputs. The success branch below resets the same controls, sets the
            // status text and re-enables every input that was locked at the start.
            if (stopRequested == 1)
            {
                btnStart.Invoke(new MethodInvoker(delegate { btnStart.Text = PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(13592); }));
                MigrationPB.Invoke(new MethodInvoker(delegate { MigrationPB.Value = 0; }));
                MessageBox.Show("Export has been stopped! All the messages were not exported.", "Task Stopped", MessageBoxButtons.OK);
                this.Invoke(new MethodInvoker(delegate { this.Close(); }));
            }
            else
            {
                btnStart.Invoke(new MethodInvoker(delegate { btnStart.Text = PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(13592); }));
                MigrationPB.Invoke(new MethodInvoker(delegate { MigrationPB.Value = 0; }));
                MigrationStatus.Invoke(new MethodInvoker(delegate { MigrationStatus.Text = PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(13614); }));
                MessageBox.Show("Export was successful!", "Export Complete");
                btnStart.Invoke(new MethodInvoker(delegate { btnStart.Enabled = true; })); chkSplit.Invoke(new MethodInvoker(delegate { chkSplit.Enabled = true; }));
                txtSplitSize.Invoke(new MethodInvoker(delegate { txtSplitSize.Enabled = true; })); txtDestinationFolder.Invoke(new MethodInvoker(delegate { txtDestinationFolder.Enabled = true; })); btnSelectFile.Invoke(new MethodInvoker(delegate { btnSelectFile.Enabled = true; }));
                MigrationPB.Invoke(new MethodInvoker(delegate { MigrationPB.Value = 0; }));
            }
        }
        #endregion

        #region Adding Folders to PST File

        #region CreateFolderPath       
        /// <summary>
        /// Finds or adds one folder under the PST root and gives a newly added folder a container
        /// class. Colons, backslashes and slashes are stripped from the whole path before it is
        /// split on Path.DirectorySeparatorChar, so on Windows the split yields a single name.
        /// Export_Data passes "" as the class, so the class is taken from the folder name:
        /// "Calendar" maps to IPF.Appointment, "Tasks" to IPF.Task, and any unknown name to
        /// IPF.Note.
        /// </summary>
        string CreateFolderPath(string fullpath, string folderclass)
        {   
            var fp = fullpath.Replace(":", "");
            fp = fp.Replace("\\", "");
            fp = fp.Replace("/", "");
            fullpath = fp;
            string[] path_name = fullpath.Split(Path.DirectorySeparatorChar);
            // A class given by name in singular or plural form is mapped to its IPF value first.
            // Any other value passes through unchanged.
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
            FolderInfo folder = personalStorage.RootFolder;
            foreach (string folderpath in path_name)
            {
                fullpath = null;
                fullpath = folderpath.Replace(":", "");
                fullpath = fullpath.Replace("\\", "");
                fullpath = fullpath.Replace("/", "");
                if (personalStorage != null)
                {
                    try
                    {
                        var subfolders = folder.EnumerateFolders();
                        bool folderflag = false;
                        // The loop does not break, so when several subfolders share the name, the
                        // last match becomes the parent.
                        foreach (FolderInfo subfolder in subfolders)
                        {
                            if (subfolder.DisplayName == folderpath)
                            {
                                folderflag = true;
                                folder = subfolder;
                            }
                        }
                        if (!folderflag)
                        {
                            // Once a class is chosen for the first missing level, folderclass is
                            // no longer empty, so any deeper new levels receive the same class.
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
                            // The new folder becomes the parent for the next path part.
                            folder = folder.AddSubFolder(folderpath, folderclass);
                            
                        }
                    }
                    catch (Exception)
                    {

                    }
                }
            }
            // Returns the root's full path rather than the folder found or added. Export_Data
            // ignores the result.
            return personalStorage.RootFolder.RetrieveFullPath();
        }
        #endregion

        #region OpenFolderPath        
        /// <summary>
        /// This walks or builds the path from the root and stores the final folder in currentFolderInfo,
        /// which is the folder the export writes into.
        /// </summary>
        string OpenFolderPath(string fullpath)
        {
            try
            {
                // Unlike CreatePST's caller, this path is not stripped before the split, so each
                // separator-delimited part is walked level by level. Each part is cleaned on its
                // own before it is compared.
                string[] path_name = fullpath.Split(Path.DirectorySeparatorChar);
                FolderInfo folder = personalStorage.RootFolder;
                foreach (string folderpath in path_name)
                {
                    var folderName = folderpath;
                    folderName = folderName.Replace(":", "");
                    folderName = folderName.Replace("\\", "");
                    folderName = folderName.Replace("/", "");
                    if (personalStorage != null)
                    {
                        try
                        {
                            var subfolders = folder.EnumerateFolders();
                            bool flag = false;
                            foreach (FolderInfo subfolder in subfolders)
                            {
                                if (subfolder.DisplayName == folderName)
                                {
                                    flag = true;
                                    folder = subfolder;
                                }
                            }
                            if (!flag)
                            {
                                // A folder added here gets no explicit class, so it takes the
                                // library's default. CreateFolderPath, which Export_Data calls
                                // first, is where classes are assigned.
                                folder = folder.AddSubFolder(folderName);
                            }
                        }
                        catch (Exception)
                        {

                        }
                    }
                }
                // currentFolderInfo is replaced only when the walk completes. If the outer try
                // fails, it keeps the folder from the previous call.
                currentFolderInfo = folder;
            }
            catch (Exception)
            {

            }
            return currentFolderInfo.RetrieveFullPath();
        }
        #endregion       

        #endregion

        #region  Export Data       
        /// <summary>
        /// Exports one folder. It first resets the per-folder progress record with zero loaded and
        /// saved counts, then prepares the target, then picks an exporter from the folder name.
        /// </summary>
        public void Export_Data(string path)
        {
            string folder = path;


            currentLogProgress = new savingLogProgress();
            currentLogProgress.mailbox_name = DestinationStoreName;
            currentLogProgress.folder_path = path;
            currentLogProgress.loaded_message_count = 0;
            currentLogProgress.saved_message_count = 0;

            // In PST mode the folder chain is created inside the store. Other modes, except
            // "messages", need a directory on disk at outputFolder.
            if (outputformat == PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(1990))
            {
                // Order matters: CreateFolderPath adds missing folders with a class, and
                // OpenFolderPath then finds them and sets currentFolderInfo, the folder the
                // exporters write into.
                CreateFolderPath(path,"");
                OpenFolderPath(path);
            }
            else if(outputformat != "messages")
            {
                // Directory.CreateDirectory also creates missing parent folders and does nothing
                // if the directory already exists.
                Directory.CreateDirectory(outputFolder);
            }
            // The checks are substring matches taken in order, so the first match wins. A name
            // containing "@" always goes to messages, even if it also contains "Contacts". "Team
            // Calendar" goes to appointments, and a name that matches nothing goes to messages.
            if (folder.IndexOf("@") != -1)
            {
                ExportViewMessages(folder);
            }
            else if (folder.IndexOf("Contacts") != -1)
            {
                ExportViewContacts(folder);
            }
            else if (folder == "Contacts")
            {
                ExportViewContacts(folder);
            }
            else if (folder.IndexOf("Calendar") != -1)
            {
                ExportViewAppointments(folder);
            }
            else if (folder.IndexOf("Tasks") != -1)
            {
                ExportViewTasks(folder);
            }
            else
            {
                ExportViewMessages(folder);
            }
        }
        #endregion

    }
}
