/*
 * Lists the messages of a Notes view into the mail list view, and provides helpers for that
 * listing and for the form. populateMails reads the view's entries by position. For each one it
 * takes HTML and plain bodies from the document's Body item, walking MIME parts and decoding
 * quoted-printable text with DecodeQuotedPrintable. It then reads the address and date items,
 * extracts attachments into a per-row folder under tempPath, and appends a MailLinkList both to
 * mailLinkList and to listView_mailer. Control changes go through folderTree.Invoke when the
 * caller is off the UI thread, and stopRequested is polled between messages. The other handlers
 * cascade folder check marks, set up icon lists on load and send a selected row to the matching
 * preview.
 */
namespace ObriDex
{
    public partial class ObriDex : System.Windows.Forms.Form
    {
        /// <summary>
        /// Builds one MailLinkList per entry of the named view, in view order, with szNo set to the
        /// entry's 1-based position. Nothing is listed when notesDatabase is null. An error outside
        /// the per-message catches, such as one from GetView, ends the listing and shows the
        /// exception message in a box; messages listed up to then stay.
        /// </summary>
        private void populateMails(string viewName)
        {
            try
            {
                // A non-empty list is replaced by a fresh one, so earlier results are not mixed
                // with this view's; an empty list is kept as it is. The list view itself is not
                // cleared here.
                if (mailLinkList.Count > 0)
                {
                    mailLinkList = new System.Collections.Generic.List<MailLinkList>();
                }
                if (notesDatabase != null)
                {
                    Domino.NotesView view = notesDatabase.GetView(viewName);
                    // Holds the attachments of the message being read; it is replaced with a new
                    // list for each message before that message's attachments are gathered.
                    System.Collections.Generic.List<AttachmentList> alNoteAttach = new System.Collections.Generic.List<AttachmentList>();
                    Domino.NotesViewEntryCollection notesViewCollection = view.AllEntries;
                    // folderTree.InvokeRequired serves as the thread test for every control on the
                    // form; when it is true, each control change is marshalled with a blocking
                    // Invoke.
                    if (this.folderTree.InvokeRequired)
                    {
                        this.folderTree.Invoke(new System.Windows.Forms.MethodInvoker(delegate
                        {
                            // The maximum is the view's entry count, so every row's value fits.
                            this.Status_Progress_Bar.Maximum = notesViewCollection.Count;
                        }));
                    }
                    else
                    {
                        this.Status_Progress_Bar.Maximum = notesViewCollection.Count;
                    }
                    // Entries are addressed by position from 1 to Count, the same range as the
                    // progress bar, so setting Value to rowCount never exceeds Maximum.
                    int rowCount = 1;
                    while (rowCount <= notesViewCollection.Count)
                    {
                        // The cancel flag is checked once per message, so listing stops between
                        // messages. Messages already added remain in mailLinkList and in the list
                        // view.
                        if (this.stopRequested)
                        {
                            break;
                        }
                        string plainbody = "";
                        string partText = "";
                        string body = "";
                        string plainText = "";
                        // Body extraction has its own catch. If anything in it throws, body and
                        // plainText stay empty and the message is still listed with its headers.
                        try
                        {
                            // The same position is fetched again further down for the headers, so
                            // body and header reading fail independently.
                            Domino.NotesViewEntry bodyEntry = notesViewCollection.GetNthEntry(rowCount);
                            if (bodyEntry != null)
                            {
                                Domino.NotesDocument document = bodyEntry.Document;
                                Domino.NotesItem item = document.GetFirstItem("Body");
                                string htmlBody = "";
                                if (item != null)
                                {
                                    // When GetMIMEEntity returns null, the item is read as plain
                                    // text in the else branch below.
                                    Domino.NotesMIMEEntity mimeEntity = item.GetMIMEEntity();
                                    if (mimeEntity != null)
                                    {
                                        // Only the top-level type is compared, lower-cased, so
                                        // "MULTIPART" also matches; any other type is handled as a
                                        // single entity.
                                        if (mimeEntity.ContentType.ToLower() == "multipart")
                                        {
                                            Domino.NotesMIMEEntity nextPart;
                                            // Every entity under the multipart root is visited.
                                            // HTML parts are appended to htmlBody, which becomes the
                                            // body, and plain parts to plainbody. Several parts of
                                            // one kind are concatenated in the order the walk
                                            // reaches them.
                                            for (Domino.NotesMIMEEntity part = mimeEntity.GetFirstChildEntity(); part != null; part = nextPart)
                                            {
                                                // Quoted-printable parts are decoded before they are
                                                // appended, and parts in any other encoding are
                                                // appended with ContentAsText as given. Parts whose
                                                // subtype is neither html nor plain, such as images,
                                                // add nothing.
                                                if (part.Encoding == Domino.MIME_ENCODING.ENC_QUOTED_PRINTABLE)
                                                {
                                                    if (part.ContentSubType.ToLower() == "html")
                                                    {
                                                        partText = part.ContentAsText;
                                                        partText = DecodeQuotedPrintable(partText);
                                                        htmlBody = htmlBody + partText;
                                                    }
                                                    else if (part.ContentSubType.ToLower() == "plain")
                                                    {
                                                        partText = part.ContentAsText;
                                                        plainbody = plainbody + DecodeQuotedPrintable(partText);
                                                    }
                                                }
                                                else if (part.ContentSubType.ToLower() == "html")
                                                {
                                                    partText = part.ContentAsText;
                                                    htmlBody = htmlBody + partText;
                                                }
                                                else if (part.ContentSubType.ToLower() == "plain")
                                                {
                                                    plainbody = plainbody + part.ContentAsText;
                                                }
                                                // The walk is depth-first: a part's first child
                                                // comes before its next sibling, and when a branch
                                                // ends it climbs to the nearest ancestor that has a
                                                // next sibling. When none has, the loop ends.
                                                nextPart = part.GetFirstChildEntity();
                                                if (nextPart == null)
                                                {
                                                    nextPart = part.GetNextSibling();
                                                    // Example: a root with children A and B, where A has
                                                    // child A1, gives the order A, A1, B. From A1 there
                                                    // is no child and no sibling, so the loop climbs to
                                                    // A and takes its sibling B. From B nothing is found
                                                    // on the way up to the root, so the walk ends.
                                                    for (Domino.NotesMIMEEntity parent = part.GetParentEntity(); nextPart == null && parent != null; parent = parent.GetParentEntity())
                                                    {
                                                        nextPart = parent.GetNextSibling();
                                                    }
                                                }
                                            }
                                        }
                                        else
                                        {
                                            // A single non-multipart entity. Its own catches mean
                                            // that a failed read leaves htmlBody and plainbody as
                                            // they were.
                                            if (mimeEntity.Encoding == Domino.MIME_ENCODING.ENC_QUOTED_PRINTABLE)
                                            {
                                                try
                                                {
                                                    if (mimeEntity.ContentSubType.ToLower() == "html")
                                                    {
                                                        partText = mimeEntity.ContentAsText;
                                                        partText = DecodeQuotedPrintable(partText);
                                                        htmlBody = htmlBody + partText;
                                                    }
                                                    else if (mimeEntity.ContentSubType.ToLower() == "plain")
                                                    {
                                                        partText = mimeEntity.ContentAsText;
                                                        plainbody = plainbody + DecodeQuotedPrintable(partText);
                                                    }
                                                }
                                                catch (System.Exception)
                                                {
                                                }
                                            }
                                            else
                                            {
                                                try
                                                {
                                                    if (mimeEntity.ContentSubType.ToLower() == "html")
                                                    {
                                                        // htmlBody is assigned here rather than appended; it
                                                        // is still empty at this point, so the result is the
                                                        // same.
                                                        htmlBody = mimeEntity.ContentAsText;
                                                    }
                                                    else if (mimeEntity.ContentSubType.ToLower() == "plain")
                                                    {
                                                        plainbody = plainbody + mimeEntity.ContentAsText;
                                                    }
                                                }
                                                catch (System.Exception)
                                                {
                                                }
                                            }
                                            // Falls back to the item's text only when
                                            // ContentAsText produced null; an empty string is
                                            // kept.
                                            if (htmlBody == null)
                                            {
                                                htmlBody = item.Text;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // Without a MIME entity, plainbody takes the item's text
                                        // and the HTML body stays empty.
                                        try
                                        {
                                            plainbody = item.Text;
                                        }
                                        catch
                                        {
                                        }
                                    }
                                    // Both bodies are copied only when the Body item exists; a
                                    // document without one is listed with empty bodies.
                                    body = htmlBody;
                                    plainText = plainbody;
                                }
                            }
                            bodyEntry = null;
                        }
                        catch (System.Exception)
                        {
                        }
                        // A null entry leaves every header field empty, and the message is still
                        // added below.
                        Domino.NotesViewEntry headerEntry = notesViewCollection.GetNthEntry(rowCount);
                        string subject = "";
                        string from = "";
                        string to = "";
                        string cc = "";
                        string bcc = "";
                        string date = "";
                        string attachmentNames = "";
                        if (headerEntry != null)
                        {
                            try
                            {
                                Domino.NotesDocument document = headerEntry.Document;
                                // Every item value, Subject and PostedDate included, goes through
                                // AddressArrayToString before use.
                                subject = AddressArrayToString(document.GetItemValue("Subject"));
                                to = AddressArrayToString(document.GetItemValue("SendTo"));
                                cc = AddressArrayToString(document.GetItemValue("CopyTo"));
                                bcc = AddressArrayToString(document.GetItemValue("BlindCopyTo"));
                                from = AddressArrayToString(document.GetItemValue("From"));
                                date = AddressArrayToString(document.GetItemValue("PostedDate"));
                                try
                                {
                                    // Only a sender containing "<" is reduced. The greedy group
                                    // takes everything between the first "<" and the last ">", so
                                    // "Name <user@host>" gives "user@host". If that result
                                    // contains "SMTP:", only the text before the first "SMTP:" is
                                    // kept. Any failure leaves from as read.
                                    if (from.Contains("<"))
                                    {
                                        System.Text.RegularExpressions.Regex fromRegex = new System.Text.RegularExpressions.Regex("<(.*)>");
                                        System.Text.RegularExpressions.Match fromMatch = fromRegex.Match(from);
                                        from = fromMatch.Groups[1].ToString();
                                        if (from.Contains("SMTP:"))
                                        {
                                            string[] fromParts = System.Text.RegularExpressions.Regex.Split(from, "SMTP:");
                                            from = fromParts[0];
                                        }
                                    }
                                }
                                catch
                                {
                                }
                                // An empty or null PostedDate falls back to the $Date item.
                                if (date == "" || date == null)
                                {
                                    date = AddressArrayToString(document.GetItemValue("$Date"));
                                }
                                attachmentNames = "";
                                alNoteAttach = new System.Collections.Generic.List<AttachmentList>();
                                // Attachments are gathered only when HasEmbedded is true. Each
                                // item whose name equals the string below contributes its first
                                // value as the attachment name.
                                if (document.HasEmbedded)
                                {
                                    foreach (Domino.NotesItem t_attachitem in (object[])document.Items)
                                    {
                                        if (t_attachitem.Name.Equals(qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(3036)))
                                        {
                                            object[] att_name = (object[])t_attachitem.Values;

                                            // GetFileName keeps only the last path segment, so a
                                            // stored name "docs\report.txt" gives "report.txt". An
                                            // empty leaf, "." or ".." skips the attachment: it is
                                            // not listed, recorded or extracted.
                                            string fileLeaf = System.IO.Path.GetFileName(att_name[0].ToString());
                                            if (string.IsNullOrEmpty(fileLeaf) || fileLeaf == "." || fileLeaf == "..")
                                            {
                                                continue;
                                            }
                                            attachmentNames = attachmentNames + att_name[0].ToString() + ";";
                                            // fileName keeps the name as stored, while filepath
                                            // below uses only the leaf, placed inside the
                                            // message's folder.
                                            string fileName = att_name[0].ToString();
                                            // Each message gets its own folder, tempPath
                                            // followed directly by the row number; for row 7 that
                                            // is tempPath + "7". No separator is inserted, and
                                            // CreateDirectory does nothing when the folder already
                                            // exists.
                                            string dname = this.tempPath + rowCount.ToString();
                                            System.IO.Directory.CreateDirectory(dname);
                                            string fileNameWithPath = dname + "\\" + fileLeaf;
                                            AttachmentList attachment = new AttachmentList();
                                            attachment.fileName = fileName;
                                            attachment.filepath = fileNameWithPath;
                                            alNoteAttach.Add(attachment);
                                            // The attachment is recorded before extraction. If
                                            // ExtractFile throws, the entry stays in alNoteAttach
                                            // and the catch below ends attachment gathering for
                                            // this message.
                                            document.GetAttachment(att_name[0].ToString()).ExtractFile(fileNameWithPath);
                                        }
                                    }
                                }
                            }
                            catch (System.Exception)
                            {
                            }
                        }
                        headerEntry = null;
                        // The node is created even when headerEntry was null or header reading
                        // failed, so every position in the view gets a row.
                        MailLinkList mail_node = new MailLinkList();
                        mail_node.szNo = rowCount;
                        mail_node.szFrom = from;
                        mail_node.szTo = to;
                        mail_node.szCc = cc;
                        mail_node.szBcc = bcc;
                        mail_node.szSubject = subject;
                        mail_node.body = body;
                        mail_node.plainbody = plainText;
                        mail_node.szDate = date;
                        // Every message is tagged as mail, whatever its Domino form.
                        mail_node.szTYPE = qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(17176);
                        // List_Attachment is assigned only when at least one attachment was
                        // collected; otherwise it is left unassigned here.
                        if (alNoteAttach.Count > 0)
                        {
                            mail_node.szATTSTAT = "PJ";
                            mail_node.List_Attachment = alNoteAttach;
                        }
                        else
                        {
                            mail_node.szATTSTAT = "NA";
                        }
                        mailLinkList.Add(mail_node);
                        // Invoke blocks until the delegate has run, so the captured rowCount and
                        // subject still hold this iteration's values when the row is added and the
                        // bar advanced.
                        if (this.folderTree.InvokeRequired)
                        {
                            this.folderTree.Invoke(new System.Windows.Forms.MethodInvoker(delegate
                            {
                                this.listView_mailer.AddObject(mail_node);
                                this.statusLabel.Text = "Listing: " + subject + " ";
                                this.Status_Progress_Bar.Value = rowCount;
                            }));
                        }
                        else
                        {
                            this.listView_mailer.AddObject(mail_node);
                            this.statusLabel.Text = "Listing: " + subject + " ";
                            this.Status_Progress_Bar.Value = rowCount;
                        }
                        // The increment comes after the UI update, so the progress bar value
                        // equals the number of rows listed so far.
                        rowCount = rowCount + 1;
                    }
                }
            }
            catch (System.Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message);
            }
        }
        /// <summary>
        /// Compares tree nodes by reference against each FolderTreeNode in exFolderTreeList and
        /// returns the first match. With no match it returns a new, empty ExMailBoxFolderTreeClass
        /// rather than null, so a null check cannot detect "not found".
        /// </summary>
        private ExMailBoxFolderTreeClass findFolderTreeClass(System.Windows.Forms.TreeNode folderNode)
        {
            ExMailBoxFolderTreeClass matchingFolder = new ExMailBoxFolderTreeClass();
            foreach (ExMailBoxFolderTreeClass child_node in this.exFolderTreeList)
            {
                if (child_node.FolderTreeNode == folderNode)
                {
                    matchingFolder = child_node;
                    break;
                }
            }
            return matchingFolder;
        }
        /// <summary>
        /// Pushes the node's new check state to its whole subtree, with repainting suspended
        /// between BeginUpdate and EndUpdate. Setting Checked on a child raises AfterCheck again
        /// for that child, so a subtree can be visited more than once; it ends in the same state.
        /// </summary>
        private void folderTree_AfterCheck(object sender, System.Windows.Forms.TreeViewEventArgs e)
        {
            this.folderTree.BeginUpdate();
            if (e.Node.Checked)
            {
                folderTree_NodeIterate(e.Node, true);
            }
            else
            {
                folderTree_NodeIterate(e.Node, false);
            }
            this.folderTree.EndUpdate();
        }
        /// <summary>
        /// Sets checked_flag on every descendant, depth-first. A leaf returns false and no path
        /// returns true, so the loop never stops early; the caller ignores the result.
        /// </summary>
        private bool folderTree_NodeIterate(System.Windows.Forms.TreeNode node, bool checked_flag)
        {
            if (node.Nodes.Count == 0)
            {
                return false;
            }
            else
            {
                foreach (System.Windows.Forms.TreeNode child in node.Nodes)
                {
                    child.Checked = checked_flag;
                    if (folderTree_NodeIterate(child, checked_flag))
                    {
                        return true;
                    }
                }
                return false;
            }
        }
        /// <summary>
        /// pattern is a regular expression, not literal text, so characters such as "." or "(" keep
        /// their regex meaning, and replacement may use "$1"-style group references. Example: input
        /// "Re: RE: x", pattern "re: " and replacement "" give "x".
        /// </summary>
        private string replaceIgnoreCase(string input, string pattern, string replacement)
        {
            input = System.Text.RegularExpressions.Regex.Replace(input, pattern, replacement, System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            return input;
        }
        /// <summary>
        /// Decodes quoted-printable text: "=XX" becomes that byte and "=" at a line end joins the
        /// two lines. The bytes are read as UTF-8.
        /// </summary>
        private string DecodeQuotedPrintable(string input)
        {
            // Decoded bytes are collected first and turned into text once at the end. A multi-byte
            // sequence spread over several escapes, such as "=C3=A9" for "é", therefore decodes as
            // one character.
            System.Collections.Generic.List<byte> bytes = new System.Collections.Generic.List<byte>();
            int i = 0;
            while (i < input.Length)
            {
                // A soft line break: "=\r\n" skips three characters, and "=\n" or a lone "=\r"
                // skips two, joining the lines.
                if (input[i] == '=' && i + 1 < input.Length && (input[i + 1] == '\r' || input[i + 1] == '\n'))
                {
                    i += input[i + 1] == '\r' && i + 2 < input.Length && input[i + 2] == '\n' ? 3 : 2;
                }
                else if (input[i] == '=' && i + 2 < input.Length && System.Uri.IsHexDigit(input[i + 1]) && System.Uri.IsHexDigit(input[i + 2]))
                {
                    // An "=" followed by two hex digits of either case becomes that byte, so "=41"
                    // adds 0x41. An "=" without two hex digits after it, or too near the end of
                    // the input, falls to the branch below and is kept as a literal "=".
                    bytes.Add(System.Convert.ToByte(input.Substring(i + 1, 2), 16));
                    i += 3;
                }
                else
                {
                    // Any other character is re-encoded as UTF-8, so literal non-ASCII text passes
                    // through unchanged alongside the decoded bytes.
                    bytes.AddRange(System.Text.Encoding.UTF8.GetBytes(input[i].ToString()));
                    i++;
                }
            }
            return System.Text.Encoding.UTF8.GetString(bytes.ToArray());
        }
        /// <summary>
        /// Sets up columns and icon lists before anything is listed. Both image lists are set to
        /// 32-bit colour and 16×16, and IconListManager is built from them only after those
        /// settings are made; the ribbon's attachment list shares the same two lists.
        /// </summary>
        private void ObriDex_Load(object sender, System.EventArgs e)
        {
            ResizeColumns(this.listView_mailer);
            this.smallIconList.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.largeIconList.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.smallIconList.ImageSize = new System.Drawing.Size(16, 16);
            this.largeIconList.ImageSize = new System.Drawing.Size(16, 16);
            this.iconListManager = new IconListManager(this.smallIconList, this.largeIconList);
            this.listAttachments_ribbon.SmallImageList = this.smallIconList;
            this.listAttachments_ribbon.LargeImageList = this.largeIconList;
            Set_Software_Name();
            this.mainForm = this;
            // BeginInvoke queues ShowEvaluationDialog on the message loop, so it runs after this
            // Load handler returns rather than inside it.
            BeginInvoke(new System.Windows.Forms.MethodInvoker(ShowEvaluationDialog));
            this.MaximizeBox = true;
        }
        /// <summary>
        /// Writes the whole array to fileName, creating the file or truncating an existing one.
        /// Returns true on success. On any exception it writes the exception to the console and
        /// returns false instead of throwing.
        /// </summary>
        private bool byteArrayToFile(string fileName, byte[] byteArray)
        {
            try
            {
                using (System.IO.FileStream fileStream = new System.IO.FileStream(fileName, System.IO.FileMode.Create, System.IO.FileAccess.Write))
                {
                    fileStream.Write(byteArray, 0, byteArray.Length);
                    fileStream.Close();
                }
                return true;
            }
            catch (System.Exception ex)
            {
                System.Console.WriteLine("Exception caught in process: {0}", ex.ToString());
            }
            return false;
        }
        /// <summary>
        /// A cleared selection does nothing. Message rows of an EML, MBOX or MSG folder go to their
        /// previews; the rows of a Notes view are MailLinkList.
        /// </summary>
        private void MailListFOListView_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            object selectedObject = this.listView_mailer.SelectedObject;
            if (selectedObject == null)
            {
                return;
            }
            if (selectedObject is clsMessageHeader)
            {
                ShowMessageHeader((clsMessageHeader)selectedObject);
                return;
            }
            // Any selected object that is not a clsMessageHeader is cast to MailLinkList, so these
            // are the only two row types this handler expects.
            ShowItemPreview((MailLinkList)selectedObject);
        }
    }
}
