/*
 * Loads the messages of one mail folder into listView_mailer, for use from a BackgroundWorker. A
 * directory of .msg files is read as MapiMessage objects. A directory of .eml files, or a single
 * mbox-style text file, is parsed into Mime objects. For each message that loads, a
 * clsMessageHeader is filled with sender, recipients, subject, date and an attachment icon, then
 * added both as a list row and to a header list kept in parallel with the message list. Both lists
 * are finally stored on the clsFolderList passed in. Control updates go through MethodInvoker
 * delegates whenever InvokeRequired is true. The two DoWork handlers disable folderTree while
 * currentSourceFolder loads and enable it again afterwards.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Aspose.Email.Mapi;
using LumiSoft.Net.Mime;
using BrightIdeasSoftware;
using ObriDex.Properties;

namespace ObriDex
{
    public partial class ObriDex : Form
    {
        /// <summary>
        /// Fills mapiMessages and selectedMessageHeaderList from the .msg files directly inside the
        /// directory named by the tree node. Both fields are replaced with new lists before
        /// anything else, so they hold only this folder's messages even if loading stops part way.
        /// They are handed to cFolderInfo only when the directory holds at least one file of any
        /// kind.
        /// </summary>
        private void LoadMsgFolder(clsFolderList cFolderInfo)
        {
            mapiMessages = new List<MapiMessage>();
            selectedMessageHeaderList = new List<clsMessageHeader>();
            try
            {
                // TreeNode.FullPath joins the node texts with the tree's PathSeparator, a
                // backslash by default. The node texts must therefore add up to a real directory
                // path, or DirectoryInfo.GetFiles throws and the catch at the end shows the
                // message.
                System.IO.DirectoryInfo folder = new System.IO.DirectoryInfo(cFolderInfo.TreeNode.FullPath);
                // An empty directory skips all the work, including the assignment to cFolderInfo,
                // so cFolderInfo then keeps whatever lists it held before.
                if (Enumerable.Count(folder.GetFiles()) > 0)
                {
                    MethodInvoker folderInvoker = null;
                    // countfile counts every file in the directory, not just .msg files. For
                    // example, 3 .msg files and 2 others give countfile 5.
                    int countfile = Enumerable.Count(folder.GetFiles());

                    if (countfile > 0)
                    {
                        // fromLabel, the progress bar and statusLabel all belong to this form, so
                        // the thread test on fromLabel decides for all three. From the worker
                        // thread, Invoke runs the delegate on the UI thread and waits for it to
                        // finish.
                        if (fromLabel.InvokeRequired)
                        {
                            if (folderInvoker == null)
                            {
                                folderInvoker = delegate
                                {
                                    // Maximum is countfile + 1, but Value is set to countj before
                                    // countj is incremented, so it runs from 0 up to one less than
                                    // the number of loaded messages. With 4 files the bar gets
                                    // Maximum 5 and values 0 to 3.
                                    Status_Progress_Bar.Maximum = countfile + 1;
                                    statusLabel.Text = "?좄E]함EU̹쵄E?[" + cFolderInfo.TreeNode.FullPath + "]?좄E]휅U?";
                                };
                            }
                            fromLabel.Invoke(folderInvoker);
                        }
                        else
                        {
                            Status_Progress_Bar.Maximum = countfile + 1;
                            statusLabel.Text = "?좄E]함EU̹쵄E?[" + cFolderInfo.TreeNode.FullPath + "]?좄E]휅U?";
                        }
                        if (countfile > 0)
                        {
                            // countj counts only messages that loaded, and becomes both the row
                            // number and the position in the two lists. counter keeps a copy of
                            // countfile for the status text written on the UI thread.
                            int countj = 0;
                            int counter = countfile;

                            foreach (var item in folder.GetFiles())
                            {
                                string extension;
                                extension = item.Extension;
                                // The comparison is in lower case, so a file ending in ".MSG"
                                // loads too. Skipped files still count in countfile and in the
                                // total shown in the status text.
                                if (extension.ToLower() == ".msg")
                                {
                                    // Every step for one file sits inside this try. A file that
                                    // MapiMessage.FromFile or any later step rejects is dropped by
                                    // the empty catch: it gets no row, joins neither list and does
                                    // not advance countj, so the next good file takes its number.
                                    try
                                    {
                                        MethodInvoker addRowInvoker = null;
                                        MethodInvoker progressInvoker = null;
                                        MapiMessage message = MapiMessage.FromFile(item.FullName);
                                        clsMessageHeader tempheader = new clsMessageHeader();

                                        string sender = "";
                                        string ccList = "";
                                        string bccList = "";
                                        string subject = "";
                                        string toList = "";
                                        string dateText = "";

                                        // When SenderName is set, the sender shows as
                                        // "Name<address>". Otherwise only the address is shown,
                                        // which may itself be null.
                                        if (message.SenderName != null)
                                            sender = message.SenderName + "<" + message.SenderEmailAddress + ">";
                                        else
                                            sender = message.SenderEmailAddress;

                                        foreach (MapiRecipient r in message.Recipients)
                                        {
                                            if (r.RecipientType == MapiRecipientType.MAPI_TO)
                                                toList += r.DisplayName + "<" + r.EmailAddress + ">;";
                                        }

                                        foreach (MapiRecipient r in message.Recipients)
                                        {
                                            if (r.RecipientType == MapiRecipientType.MAPI_CC)
                                                ccList += r.DisplayName + "<" + r.EmailAddress + ">;";
                                        }

                                        foreach (MapiRecipient r in message.Recipients)
                                        {
                                            if (r.RecipientType == MapiRecipientType.MAPI_BCC)
                                                bccList += r.DisplayName + "<" + r.EmailAddress + ">;";
                                        }

                                        subject = message.Subject;
                                        // DeliveryTime is turned into text with the current
                                        // culture's default format. The column therefore shows it
                                        // in whatever form that culture uses.
                                        dateText = message.DeliveryTime.ToString();

                                        // The icon starts as PictureNodeIcon4 and becomes
                                        // PictureAttachment as soon as any attachment has a
                                        // non-null FileName. The loop never sets it back, so the
                                        // order of the attachments does not matter.
                                        tempheader.szATTSTAT = Resources.PictureNodeIcon4;

                                        int attachmentCount, attachmentIndex;
                                        attachmentCount = message.Attachments.Count;
                                        for (attachmentIndex = 0; attachmentIndex < attachmentCount; attachmentIndex++)
                                        {
                                            if (message.Attachments[attachmentIndex].FileName != null)
                                            {
                                                tempheader.szATTSTAT = Resources.PictureAttachment;
                                            }
                                        }
                                        // no is the zero-based load index, equal to this message's
                                        // position in mapiMessages and selectedMessageHeaderList.
                                        tempheader.no = countj;
                                        tempheader.szDate = dateText;
                                        tempheader.szFrom = sender;
                                        tempheader.szSubject = subject;
                                        tempheader.szTO = toList;
                                        tempheader.szCC = ccList;
                                        tempheader.szBCC = bccList;

                                        // tempheader is declared afresh on each pass, so the
                                        // delegate adds this message's header. Because Invoke
                                        // waits for the delegate, countj still holds its value for
                                        // this message when the bar is set.
                                        if (listView_mailer.InvokeRequired)
                                        {
                                            if (addRowInvoker == null)
                                            {
                                                addRowInvoker = delegate
                                                {
                                                    Status_Progress_Bar.Value = countj;
                                                    listView_mailer.AddObject(tempheader);
                                                };
                                            }
                                            listView_mailer.Invoke(addRowInvoker);
                                        }
                                        else
                                        {
                                            Status_Progress_Bar.Value = countj;
                                            listView_mailer.AddObject(tempheader);
                                        }

                                        // Each message and its header are added together, which
                                        // keeps the two lists the same length.
                                        mapiMessages.Add(message);
                                        selectedMessageHeaderList.Add(tempheader);
                                        countj += 1;

                                        // countj has already been incremented here, so the first
                                        // message shows "1/N". N is countfile, which includes
                                        // skipped files, so 3 .msg files among 5 files end at
                                        // "3/5".
                                        if (fromLabel.InvokeRequired)
                                        {
                                            if (progressInvoker == null)
                                            {
                                                // Any exception while setting the status text is
                                                // swallowed inside the delegate, so a bad text never
                                                // reaches the Invoke call or the per-file catch.
                                                progressInvoker = delegate
                                                {
                                                    try
                                                    {
                                                        statusLabel.Text = "Message Converting.. " + countj + "/" + countfile + ":" + subject + "?좄E]휅U?";
                                                    }
                                                    catch
                                                    {

                                                    }
                                                };
                                            }
                                            fromLabel.Invoke(progressInvoker);
                                        }
                                        else
                                        {
                                            // On the UI thread the status text is left unchanged
                                            // when the subject is null. The worker-thread branch
                                            // above writes the text either way.
                                            if (subject != null)
                                            {
                                                statusLabel.Text = "Message Converting.. " + countj + "/" + counter + ":" + subject + "?좄E]휅U?";
                                            }
                                        }
                                    }
                                    catch { }
                                }
                            }
                        }
                    }
                    // These assignments hand over the same list objects that the form fields hold,
                    // so a later change through either reference is seen by both.
                    cFolderInfo.MessageList = mapiMessages;
                    cFolderInfo.MBOXMessageHeaderList = selectedMessageHeaderList;
                }
            }
            catch (Exception ex)
            {
                // Failures outside the per-file try land here, such as a missing or unreadable
                // directory. The message is shown and the lists are not stored on cFolderInfo.
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// BackgroundWorker handler that loads currentSourceFolder with LoadMboxFolder while
        /// folderTree is disabled. Only the marshalled branch makes the progress bar visible and
        /// sets its style. Unlike FolderWorker_DoWork, it does not clear the status text or reset
        /// the bar afterwards, so the last progress text stays on screen.
        /// </summary>
        private void MboxWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            MethodInvoker disableInvoker, enableInvoker;
            disableInvoker = null;
            enableInvoker = null;

            // The delegate is built and run at once through folderTree.Invoke, which blocks the
            // worker until the UI thread has disabled the tree. Loading therefore starts only
            // after the tree is disabled.
            if (folderTree.InvokeRequired)
            {
                if (disableInvoker == null)
                {
                    disableInvoker = delegate
                    {
                        // The tree is disabled before loading so another folder cannot be selected
                        // while currentSourceFolder is being loaded.
                        folderTree.Enabled = false;

                        //설정
                        Status_Progress_Bar.Visible = true;
                        Status_Progress_Bar.Style = ProgressBarStyle.Blocks;
                    };
                }
                folderTree.Invoke(disableInvoker);
            }
            else
            {
                folderTree.Enabled = false;
            }

            // currentSourceFolder is read here on the worker thread, so it has to be set before the worker
            // starts. LoadMboxFolder catches its own exceptions, so the re-enable below still runs
            // when loading fails.
            LoadMboxFolder(currentSourceFolder);

            // The tree is re-enabled through Invoke whenever the handler runs off the UI thread,
            // so a new folder can be chosen only after the load has returned.
            if (folderTree.InvokeRequired)
            {
                if (enableInvoker == null)
                {
                    enableInvoker = delegate
                    {
                        folderTree.Enabled = true;
                    };
                }
                folderTree.Invoke(enableInvoker);
            }
            else
            {
                folderTree.Enabled = true;
            }
        }

        /// <summary>
        /// Loads currentSourceFolder into mimeList and messageHeaderList, both replaced with new
        /// lists first. If the node's path is an existing directory, every .eml file directly
        /// inside it is parsed. Otherwise the path is opened as one text file and split into
        /// messages at lines that start with "From ". Each message goes through a temporary .eml
        /// file before it is parsed.
        /// </summary>
        private void LoadMboxFolder(
            clsFolderList cFolderInfo
        )
        {
            mimeList = new List<Mime>();
            messageHeaderList = new List<clsMessageHeader>();
            try
            {
                //사용자 pop/smtp/imap eml 형식
                if (Directory.Exists(cFolderInfo.TreeNode.FullPath))
                {
                    DirectoryInfo folder = new DirectoryInfo(cFolderInfo.TreeNode.FullPath);

                    // An empty directory skips the assignment to cFolderInfo at the end of this
                    // branch, so its earlier lists stay in place.
                    if (Enumerable.Count(folder.GetFiles()) > 0)
                    {
                        MethodInvoker folderInvoker = null;
                        int countfile = Enumerable.Count(folder.GetFiles());
                        if (countfile > 0)
                        {
                            // The two branches set different status texts. From the worker thread,
                            // which is how MboxWorker_DoWork calls this method, the marshalled
                            // text is the one shown.
                            if (fromLabel.InvokeRequired)
                            {
                                if (folderInvoker == null)
                                {
                                    folderInvoker = delegate
                                    {
                                        Status_Progress_Bar.Maximum = countfile + 1;
                                        statusLabel.Text = "?좄E]함EU̹쵄E?[" + cFolderInfo.TreeNode.FullPath + "]?좄E]휅U?";
                                    };
                                }
                                fromLabel.Invoke(folderInvoker);
                            }
                            else
                            {
                                Status_Progress_Bar.Maximum = countfile + 1;
                                statusLabel.Text = "Open [" + cFolderInfo.TreeNode.FullPath + "].";
                            }
                            if (countfile > 0)
                            {
                                int countj = 0;
                                int counter = countfile;
                                foreach (var item in folder.GetFiles())
                                {
                                    string extension;
                                    extension = item.Extension;
                                    // Only ".eml", in any case, is parsed; other files still
                                    // count in countfile.
                                    if (extension.ToLower() == ".eml")
                                    {

                                        // Any failure while parsing or reading one .eml file drops
                                        // just that file through the empty catch. It adds no row
                                        // and joins neither list, and countj is not incremented.
                                        try
                                        {
                                            MethodInvoker addRowInvoker = null;
                                            MethodInvoker progressInvoker = null;
                                            Mime message = new Mime();

                                            // Mime.Parse returns a new object, so the empty Mime
                                            // created just above is replaced at once.
                                            message = Mime.Parse(item.FullName);
                                            clsMessageHeader tempheader = new clsMessageHeader();

                                            string sender = "";
                                            string ccList = "";
                                            string bccList = "";
                                            string subject = "";
                                            string toList = "";
                                            string dateText = "";

                                            // Addresses are gathered from every entity in
                                            // MimeEntities that has the header, so one message's
                                            // lists can hold addresses from more than one entity.
                                            // The subject comes from the last entity that has one.
                                            MimeEntity[] entities = message.MimeEntities;

                                            if (entities != null)
                                            {
                                                int j;
                                                int entityCount;

                                                entityCount = entities.Length;

                                                for (j = 0; j < entityCount; j++)
                                                {
                                                    if (entities[j].From != null)
                                                    {
                                                        try
                                                        {
                                                            AddressList addresses = entities[j].From;
                                                            for (int k = 0; k < addresses.Count; k++)
                                                            {
                                                                if (addresses[k] != null)
                                                                {
                                                                    try
                                                                    {
                                                                        // An entry that is not a MailboxAddress fails this
                                                                        // cast. The inner catch skips it, so only that entry
                                                                        // is lost and the rest of the list is still read.
                                                                        MailboxAddress mailbox = (MailboxAddress)addresses[k];
                                                                        if (mailbox != null)
                                                                        {
                                                                            // Every sender entry, the last one too, ends with
                                                                            // ";".
                                                                            sender += mailbox.MailboxString + ";";
                                                                        }
                                                                    }
                                                                    catch (Exception ex)
                                                                    {


                                                                    }
                                                                }
                                                            }
                                                        }
                                                        catch (Exception ex)
                                                        {

                                                        }
                                                    }

                                                    if (entities[j].Cc != null)
                                                    {
                                                        try
                                                        {
                                                            AddressList addresses = entities[j].Cc;
                                                            for (int k = 0; k < addresses.Count; k++)
                                                            {
                                                                if (addresses[k] != null)
                                                                {
                                                                    try
                                                                    {
                                                                        MailboxAddress mailbox = (MailboxAddress)addresses[k];
                                                                        if (mailbox != null)
                                                                        {
                                                                            ccList += mailbox.MailboxString + ";";
                                                                        }
                                                                    }
                                                                    catch (Exception ex)
                                                                    {

                                                                    }
                                                                }
                                                            }
                                                        }
                                                        catch (Exception ex)
                                                        {

                                                        }
                                                    }

                                                    if (entities[j].Bcc != null)
                                                    {
                                                        try
                                                        {
                                                            AddressList addresses = entities[j].Bcc;
                                                            for (int k = 0; k < addresses.Count; k++)
                                                            {
                                                                if (addresses[k] != null)
                                                                {
                                                                    try
                                                                    {
                                                                        MailboxAddress mailbox = (MailboxAddress)addresses[k];
                                                                        if (mailbox != null)
                                                                        {
                                                                            bccList += mailbox.MailboxString + ";";
                                                                        }
                                                                    }
                                                                    catch (Exception ex)
                                                                    {

                                                                    }
                                                                }
                                                            }
                                                        }
                                                        catch (Exception ex)
                                                        {

                                                        }
                                                    }

                                                    if (entities[j].To != null)
                                                    {
                                                        try
                                                        {
                                                            AddressList addresses = entities[j].To;
                                                            for (int k = 0; k < addresses.Count; k++)
                                                            {
                                                                if (addresses[k] != null)
                                                                {
                                                                    try
                                                                    {
                                                                        MailboxAddress mailbox = (MailboxAddress)addresses[k];
                                                                        if (mailbox != null)
                                                                        {
                                                                            toList += mailbox.MailboxString + ";";
                                                                        }
                                                                    }
                                                                    catch (Exception ex)
                                                                    {

                                                                    }
                                                                }
                                                            }
                                                        }
                                                        catch (Exception ex)
                                                        {

                                                        }
                                                    }

                                                    if (entities[j].Subject != null)
                                                    {
                                                        subject = entities[j].Subject;
                                                    }
                                                }
                                                // The date is taken from MainEntity only, after the
                                                // loop. It is read only when MimeEntities is
                                                // non-null, so without entities dateText stays "".
                                                dateText = message.MainEntity.Date.ToString();
                                            }

                                            tempheader.szATTSTAT = Resources.PictureNodeIcon4;

                                            int attachmentCount, attachmentIndex;
                                            // Here only a content-disposition file name marks an
                                            // attachment. The mbox path below also accepts a
                                            // content-type name.
                                            attachmentCount = message.Attachments.Length;
                                            for (attachmentIndex = 0; attachmentIndex < attachmentCount; attachmentIndex++)
                                            {
                                                if (message.Attachments[attachmentIndex].ContentDisposition_FileName != null)
                                                {
                                                    tempheader.szATTSTAT = Resources.PictureAttachment;
                                                }
                                            }
                                            // no is the zero-based count of .eml files loaded so
                                            // far and matches the message's position in mimeList
                                            // and messageHeaderList.
                                            tempheader.no = countj;
                                            tempheader.szDate = dateText;
                                            tempheader.szFrom = sender;
                                            tempheader.szTO = toList;
                                            tempheader.szBCC = bccList;
                                            tempheader.szCC = ccList;
                                            tempheader.szSubject = subject;

                                            // tempheader is new on each pass, and Invoke waits for
                                            // the delegate, so the row and the progress value both
                                            // belong to this message.
                                            if (listView_mailer.InvokeRequired)
                                            {
                                                if (addRowInvoker == null)
                                                {
                                                    addRowInvoker = delegate
                                                    {
                                                        Status_Progress_Bar.Value = countj;
                                                        listView_mailer.AddObject(tempheader);
                                                    };
                                                }
                                                listView_mailer.Invoke(addRowInvoker);
                                            }
                                            else
                                            {
                                                Status_Progress_Bar.Value = countj;
                                                listView_mailer.AddObject(tempheader);
                                            }

                                            // The message and its header are stored together, so
                                            // the two lists stay the same length.
                                            mimeList.Add(message);
                                            messageHeaderList.Add(tempheader);
                                            countj += 1;

                                            // The text shows countj after the increment against
                                            // countfile, which also counts files that are not
                                            // .eml. The subject comes from MainEntity rather than
                                            // from the subject picked in the loop above.
                                            if (fromLabel.InvokeRequired)
                                            {
                                                if (progressInvoker == null)
                                                {
                                                    progressInvoker = delegate
                                                    {
                                                        statusLabel.Text = "Message Converting.. " + countj + "/" + countfile + ":" + message.MainEntity.Subject.ToString() + "?좄E]휅U?";
                                                    };
                                                }
                                                fromLabel.Invoke(progressInvoker);
                                            }
                                            else
                                            {
                                                statusLabel.Text = "Message Converting.. " + countj + "/" + counter + ":" + message.MainEntity.Subject.ToString() + "?좄E]휅U?";
                                            }
                                        }
                                        catch { }
                                    }
                                }
                            }
                        }
                        // These are the same list objects as the form's mimeList and
                        // messageHeaderList fields, not copies.
                        cFolderInfo.MBOXMessageList = mimeList;
                        cFolderInfo.MBOXMessageHeaderList = messageHeaderList;
                    }
                }
                else
                {
                    //사용자 *.mbx 경우

                    MethodInvoker addRowInvoker = null;
                    // addRowInvoker is built once, on the first message. The delegate captures the
                    // variable tempheader, not its value, and tempheader is reassigned for each
                    // message, so every later Invoke adds the current header.
                    clsMessageHeader tempheader = null;

                    using StreamReader text_file = File.OpenText(cFolderInfo.TreeNode.FullPath);
                    string line = null;
                    bool isFirstLine = true;

                    // The scratch folder is emptied before use, so .eml files left from an earlier
                    // split cannot get mixed in. CreateDirectory does nothing when the folder
                    // already exists.
                    string emlFolder = Path.GetTempPath() + @"mbx2eml\";
                    if (Directory.Exists(emlFolder))
                        ClearFolder(emlFolder);
                    Directory.CreateDirectory(emlFolder);

                    StringBuilder sb = new StringBuilder();

                    int counter = 0;

                    // An empty file leaves the loop at once, and cFolderInfo receives the two
                    // empty lists.
                    while (!text_file.EndOfStream)
                    {
                        line = text_file.ReadLine();
                        // isFirstLine is true only for the first line read, so the archive's opening
                        // "From " line never closes an empty message. That line goes into sb and
                        // stays at the top of the first message. Every later "From " line closes
                        // the message gathered so far and is not appended itself. When the last
                        // line is read, the message is closed without that line being appended
                        // either. A file of a single line therefore produces no message, and an
                        // empty file leaves the loop at once.
                        if ((line.StartsWith("From ") || text_file.EndOfStream) && !isFirstLine)
                        {
                            // For an archive with two "From " lines, the text gathered before the
                            // second one is written as 000000.eml. The next message, starting with
                            // the line after that "From " line, is written as 000001.eml when the
                            // last line is read.
                            string messageText = sb.ToString();
                            // The "000000" format pads counter to six digits, so counter 12 gives
                            // "000012". Past 999999 the name just grows longer.
                            string number = counter.ToString("000000");
                            string emlPath = emlFolder + number + ".eml";

                            // File.WriteAllText replaces any existing file of that name and writes
                            // UTF-8 with no byte order mark. The lines joined by AppendLine end
                            // with Environment.NewLine.
                            File.WriteAllText(emlPath, messageText);
                            //메세지 읽어들인다.
                            string sender = "";
                            string toList = "";
                            string ccList = "";
                            string bccList = "";
                            string subject = "";
                            string dateText = "";

                            Mime mime = new Mime();
                            // Unlike the directory path, this split has no per-message try. An
                            // exception here or further down reaches the outer catch and ends the
                            // split. The lists are then not stored on cFolderInfo, though the rows
                            // added so far stay in listView_mailer.
                            mime = Mime.Parse(emlPath);
                            mimeList.Add(mime);

                            tempheader = new clsMessageHeader();

                            MimeEntity[] entities = mime.MimeEntities;

                            if (entities != null)
                            {
                                int j;
                                int entityCount;

                                entityCount = entities.Length;

                                for (j = 0; j < entityCount; j++)
                                {
                                    if (entities[j].From != null)
                                    {
                                        try
                                        {
                                            AddressList addresses = entities[j].From;
                                            for (int k = 0; k < addresses.Count; k++)
                                            {
                                                if (addresses[k] != null)
                                                {
                                                    try
                                                    {
                                                        // An entry of any other address type fails the cast
                                                        // and is skipped by the inner catch. The other
                                                        // sender entries are still read.
                                                        MailboxAddress mailbox = (MailboxAddress)addresses[k];
                                                        if (mailbox != null)
                                                        {
                                                            sender += mailbox.MailboxString + ";";
                                                        }
                                                    }
                                                    catch (Exception ex)
                                                    {


                                                    }
                                                }
                                            }
                                        }
                                        catch (Exception ex)
                                        {

                                        }
                                    }

                                    if (entities[j].Cc != null)
                                    {
                                        try
                                        {
                                            AddressList addresses = entities[j].Cc;
                                            for (int k = 0; k < addresses.Count; k++)
                                            {
                                                if (addresses[k] != null)
                                                {
                                                    try
                                                    {
                                                        MailboxAddress mailbox = (MailboxAddress)addresses[k];
                                                        if (mailbox != null)
                                                        {
                                                            ccList += mailbox.MailboxString + ";";
                                                        }
                                                    }
                                                    catch (Exception ex)
                                                    {


                                                    }
                                                }
                                            }
                                        }
                                        catch (Exception ex)
                                        {

                                        }
                                    }

                                    if (entities[j].Bcc != null)
                                    {
                                        try
                                        {
                                            AddressList addresses = entities[j].Bcc;
                                            for (int k = 0; k < addresses.Count; k++)
                                            {
                                                if (addresses[k] != null)
                                                {
                                                    try
                                                    {
                                                        MailboxAddress mailbox = (MailboxAddress)addresses[k];
                                                        if (mailbox != null)
                                                        {
                                                            bccList += mailbox.MailboxString + ";";
                                                        }
                                                    }
                                                    catch (Exception ex)
                                                    {


                                                    }
                                                }
                                            }
                                        }
                                        catch (Exception ex)
                                        {

                                        }
                                    }

                                    if (entities[j].To != null)
                                    {
                                        try
                                        {
                                            AddressList addresses = entities[j].To;
                                            for (int k = 0; k < addresses.Count; k++)
                                            {
                                                if (addresses[k] != null)
                                                {
                                                    try
                                                    {
                                                        // The To header gets its own handling. Apostrophes
                                                        // are removed, and when the list holds exactly one
                                                        // address that address replaces toList with no ";",
                                                        // dropping any To addresses taken from earlier
                                                        // entities. With two or more, each address is
                                                        // appended with ";", giving "A;B;".
                                                        MailboxAddress mailbox = (MailboxAddress)addresses[k];
                                                        if (mailbox != null)
                                                        {
                                                            string address = mailbox.MailboxString;
                                                            address = address.Replace(@"'", "");
                                                            if (addresses.Count == 1)
                                                            {
                                                                toList = address;
                                                            }
                                                            else
                                                            {
                                                                toList = toList + address + ";";
                                                            }
                                                        }
                                                    }
                                                    catch (Exception ex)
                                                    {


                                                    }
                                                }
                                            }
                                        }
                                        catch (Exception ex)
                                        {

                                        }
                                    }

                                    if (entities[j].Subject != null)
                                    {
                                        subject = entities[j].Subject;
                                    }
                                }
                                // A Date header that yields DateTime's default value is recognised
                                // by comparing the two strings. Both sides use the same
                                // current-culture format, so the comparison holds in any culture.
                                // In that case the raw message text is searched instead.
                                dateText = mime.MainEntity.Date.ToString();

                                if (dateText == new DateTime().ToString())
                                {
                                    dateText = ReadFromDate(messageText).ToString();
                                }
                            }
                            // An attachment counts if it has either a content-disposition file
                            // name or a content-type name. Once set, the icon stays
                            // PictureAttachment for that message.
                            tempheader.szATTSTAT = Resources.PictureNodeIcon4;

                            int attachmentCount, attachmentIndex;
                            attachmentCount = mime.Attachments.Length;
                            for (attachmentIndex = 0; attachmentIndex < attachmentCount; attachmentIndex++)
                            {
                                if (mime.Attachments[attachmentIndex].ContentDisposition_FileName != null || mime.Attachments[attachmentIndex].ContentType_Name != null)
                                {
                                    tempheader.szATTSTAT = Resources.PictureAttachment;
                                }
                            }
                            // counter is both the row number and the number in the temporary file
                            // name, so row 5 was parsed from 000005.eml.
                            tempheader.no = counter;
                            tempheader.szDate = dateText;
                            tempheader.szFrom = sender;
                            tempheader.szSubject = subject;
                            tempheader.szTO = toList;
                            tempheader.szBCC = bccList;
                            tempheader.szCC = ccList;


                            // This path sets no progress value. It only adds the row, on the UI
                            // thread when called from the worker.
                            if (listView_mailer.InvokeRequired)
                            {
                                if (addRowInvoker == null)
                                {
                                    addRowInvoker = delegate
                                    {
                                        listView_mailer.AddObject(tempheader);
                                    };
                                }
                                listView_mailer.Invoke(addRowInvoker);
                            }
                            else
                            {
                                listView_mailer.AddObject(tempheader);
                            }

                            messageHeaderList.Add(tempheader);

                            // sb is emptied only after a message is fully handled. The line that
                            // closed the message is not carried over into the next one.
                            sb.Remove(0, sb.Length);
                            counter = counter + 1;
                        }
                        else
                        {
                            sb.AppendLine(line);
                        }
                        // Cleared after every line, so only the very first line read can skip the
                        // split test.
                        isFirstLine = false;
                    }

                    cFolderInfo.MBOXMessageList = mimeList;
                    cFolderInfo.MBOXMessageHeaderList = messageHeaderList;
                }
            }
            catch (Exception x)
            {
                MessageBox.Show(x.Message);
            }
        }

        /// <summary>
        /// Returns the first text that looks like a numeric date and time written with dashes and a
        /// colon, or DateTime.Now when there is none. Every digit group in the pattern may be
        /// empty, so even "--x:" matches. That text fails TryParse, and DateTime.Now is returned
        /// too.
        /// </summary>
        private DateTime ReadFromDate(string text)
        {
            string regex = @"([0-9]{0,4}[-][0-9]{0,2}[-][0-9]{0,2}.[0-9]{0,2}[:][0-9]{0,2})";
            // The pattern's dot matches any one character except a newline, such as a space or a
            // letter T between the date and the time.
            var match = Regex.Match(text, regex, RegexOptions.IgnoreCase);
            if (match.Success)
            {
                string dateText = match.Value;
                DateTime dt;

                // TryParse uses the current culture, so the same digits can give a different day
                // and month depending on the machine's settings.
                if (DateTime.TryParse(dateText, out dt))
                {
                    return dt;
                }
                else
                    return DateTime.Now;

            }
            else
            {
                return DateTime.Now;
            }
        }



        /// <summary>
        /// Deletes everything inside FolderName but keeps the folder itself. Each subfolder is
        /// emptied by a recursive call before it is deleted. The try covers the whole method, so
        /// the first failure, such as a locked file, silently stops clearing at that level and
        /// leaves the remaining entries.
        /// </summary>
        private void ClearFolder(string FolderName)
        {
            try
            {
                DirectoryInfo dir = new DirectoryInfo(FolderName);

                foreach (FileInfo fi in dir.GetFiles())
                {
                    fi.Delete();
                }

                foreach (DirectoryInfo di in dir.GetDirectories())
                {
                    ClearFolder(di.FullName);
                    // If the recursive call stopped early, this Delete fails on the non-empty
                    // folder, and the parent level stops as well.
                    di.Delete();
                }
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Decodes base64 text as UTF-8. Input that is not valid base64 makes
        /// Convert.FromBase64String throw FormatException. Byte sequences that are not valid UTF-8
        /// come out as replacement characters rather than an error.
        /// </summary>
        private string DecodeBase64(
            string base64String
        )
        {
            byte[] bytes = Convert.FromBase64String(base64String);
            return Encoding.UTF8.GetString(bytes);
        }

        private string ResolvRFC2047(
            string text)
        {
            return "";
        }


        /// <summary>
        /// Turns an array of address objects into one string. null or an empty array gives "". One
        /// element gives its ToString(). Several elements are joined with ";" and no trailing
        /// separator. The SMTP:, EX: and X400: prefixes are then removed.
        /// </summary>
        private string AddressArrayToString(object addresses)
        {
            string addr = "";
            if (addresses == null) return "";
            try
            {
                Type myType = addresses.GetType();
                {
                    // addresses must be an object array; anything else fails this cast and the
                    // method returns "".
                    Object[] myArray = (Object[])addresses;
                    if (myArray.Count() == 0)
                    {
                    }
                    else if (myArray.Count() == 1)
                    {
                        addr = myArray[0].ToString();
                    }
                    else
                    {
                        // Each element is cast to string here. If one is not a string, the cast
                        // throws, the empty catch swallows it, and the method returns the entries
                        // joined so far, each with its ";" and none of the prefixes removed.
                        foreach (string item in myArray)
                        {
                            addr += item + ";";
                        }
                        if (addr.Length > 0)
                        {
                            // Only the trailing ";" from the last item is cut off, so "a;b;"
                            // becomes "a;b".
                            addr = addr.Substring(0, addr.Length - 1);
                        }
                    }
                }
                if (!string.IsNullOrEmpty(addr))
                {
                    addr = addr.Replace("SMTP:", "");
                    addr = addr.Replace("EX:", "");
                    addr = addr.Replace("X400:", "");
                }
            }
            catch
            {
            }
            return addr;
        }

        /// <summary>
        /// BackgroundWorker handler that loads currentSourceFolder as a .msg directory with
        /// LoadMsgFolder. The tree is disabled and a block progress bar shown before loading.
        /// Afterwards the status text is cleared, the bar goes back to zero and is hidden in
        /// marquee style, and the tree is enabled again. Both thread branches do the same steps.
        /// </summary>
        private void FolderWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            MethodInvoker disableInvoker, enableInvoker;
            disableInvoker = null;
            enableInvoker = null;
            if (folderTree.InvokeRequired)
            {
                if (disableInvoker == null)
                {
                    disableInvoker = delegate
                    {
                        folderTree.Enabled = false;

                        //설정
                        Status_Progress_Bar.Visible = true;
                        Status_Progress_Bar.Style = ProgressBarStyle.Blocks;
                    };
                }
                folderTree.Invoke(disableInvoker);
            }
            else
            {
                folderTree.Enabled = false;

                //설정
                Status_Progress_Bar.Visible = true;
                Status_Progress_Bar.Style = ProgressBarStyle.Blocks;
            }

            // currentSourceFolder is read here on the worker thread, so it has to be set before the worker
            // starts.
            LoadMsgFolder(currentSourceFolder);

            // Resetting here means the next load starts from an empty status and a zero bar. Value
            // goes back to 0 before the style turns to marquee, which does not show a value.
            if (folderTree.InvokeRequired)
            {
                if (enableInvoker == null)
                {
                    enableInvoker = delegate
                    {
                        statusLabel.Text = "";
                        Status_Progress_Bar.Value = 0;

                        folderTree.Enabled = true;
                        //설정
                        Status_Progress_Bar.Style = ProgressBarStyle.Marquee;
                        Status_Progress_Bar.Visible = false;
                    };
                }
                folderTree.Invoke(enableInvoker);
            }
            else
            {
                statusLabel.Text = "";
                Status_Progress_Bar.Value = 0;

                folderTree.Enabled = true;
                //설정
                Status_Progress_Bar.Style = ProgressBarStyle.Marquee;
                Status_Progress_Bar.Visible = false;
            }
        }
    }
}
