/*
 * Loads the entries of a named Notes view from notesDatabase into two places: the form's row list
 * mailLinkList and the listView_mailer grid. It also updates the title, status label and progress
 * bar as rows arrive. LoadSelectedFolder is the entry point: it locks the folder tree and clears
 * the grid, picks a loader by matching currentFolderName against fixed strings, then unlocks and
 * expands the tree. LoadCalendarView and LoadContactView each walk the view's entries by 1-based
 * position, copy item values through AddressArrayToString into a new currentMailLink, and append
 * it to mailLinkList before adding it to the grid. Control updates go through Invoke when the
 * caller is off the UI thread, so the loaders can run inside a background worker.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;


namespace ObriDex
{
    public partial class ObriDex : Form
    {

        /// <summary>
        /// Has the DoWork handler signature, so it may run on a worker thread; sender and e are not
        /// used. The steps run in a fixed order: the tree is disabled and the grid emptied,
        /// mailLinkList is replaced, at most one loader fills both, and only then is the tree
        /// re-enabled. The user therefore cannot pick another folder while rows of this one are
        /// still being added.
        /// </summary>
        private void LoadSelectedFolder(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            // Both delegates start null and are created just before their first use. Invoke runs
            // them synchronously on the UI thread.
            System.Windows.Forms.MethodInvoker disableTree = null;
            System.Windows.Forms.MethodInvoker enableTree = null;
            // When already on the UI thread, the same two steps run inline instead of through
            // Invoke.
            if (this.folderTree.InvokeRequired)
            {
                System.Windows.Forms.TreeView tree = this.folderTree;
                if (disableTree == null)
                {
                    disableTree = delegate()
                    {
                        this.folderTree.Enabled = false;
                        this.listView_mailer.ClearObjects();
                    };
                }
                // Invoke waits for the delegate to finish, so the tree is disabled and
                // ClearObjects has emptied the grid before the list below is replaced and any
                // loader starts adding rows.
                tree.Invoke(disableTree);
            }
            else
            {
                this.folderTree.Enabled = false;
                this.listView_mailer.ClearObjects();
            }
            try
            {
                // The list is replaced, and the mail list emptied above, so the rows shown are the
                // new view's and each row's number indexes this list.
                mailLinkList = new List<MailLinkList>();
            }
            catch (Exception)
            {

            }
            // The tests run in order and the first match wins, so a name containing the
            // a4RfjT6W0t(2682) string loads as contacts even if it also contains the calendar
            // string. Calendar is chosen when the name contains the a4RfjT6W0t(2058) string or
            // equals the a4RfjT6W0t(2778) string exactly. Any other name goes to populateMails
            // unless it contains the 2828 or the 2844 string; then nothing is loaded and the grid
            // stays empty.
            if (currentFolderName.IndexOf(qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(2682)) != -1)
            {
                // The loader opens its view by the same name, currentFolderName, that chose it.
                this.LoadContactView(this.currentFolderName);
            }
            else if (currentFolderName.IndexOf(qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(2058)) != -1)
            {
                this.LoadCalendarView(this.currentFolderName);
            }
            else if (this.currentFolderName == qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(2778))
            {
                this.LoadCalendarView(this.currentFolderName);
            }
            else if (currentFolderName.IndexOf(qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(2828)) == -1 && currentFolderName.IndexOf(qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(2844)) == -1)
            {
                // populateMails receives currentFolderName after mailLinkList has been reset to an
                // empty list and the grid cleared.
                this.populateMails(this.currentFolderName);
            }
            // This runs after whichever loader was chosen, or after none, so the tree is
            // re-enabled even when no branch matched. ExpandAll opens every node once the tree is
            // usable again.
            if (this.folderTree.InvokeRequired)
            {
                System.Windows.Forms.TreeView tree = this.folderTree;
                if (enableTree == null)
                {
                    enableTree = delegate()
                    {

                        this.folderTree.Enabled = true;
                        this.folderTree.ExpandAll();
                    };
                }
                tree.Invoke(enableTree);
            }
            else
            {
                this.folderTree.Enabled = true;
                this.folderTree.ExpandAll();
            }
        }

        /// <summary>
        /// Reads every entry of the view named viewName as a calendar row, numbered 1 upward in
        /// view order. The whole body is one try block, so the first exception from any entry, item
        /// read or attachment extraction stops the loop. Rows already added stay in mailLinkList
        /// and the grid, and the exception's message is shown in a box.
        /// </summary>
        private void LoadCalendarView(string viewName)
        {
            try
            {
                // With no database open, the method returns without touching the title, progress
                // bar or grid.
                if (this.notesDatabase != null)
                {
                    Domino.NotesView view;
                    Domino.NotesViewEntryCollection notesViewCollection;
                    string body;
                    string startDate;
                    string endDate;
                    string subject;
                    string location;
                    string attachmentNames;
                    string date;
                    string from;
                    string startTimeZone;
                    string endTimeZone;
                    int itemNumber;
                    List<AttachmentList> attachments;
                    System.Windows.Forms.MethodInvoker showCount = null;
                    // GetView is called with the same string used to pick this loader. AllEntries
                    // gives the collection the loop walks by position.
                    view = this.notesDatabase.GetView(viewName);
                    notesViewCollection = view.AllEntries;
                    body = "";
                    startDate = "";
                    endDate = "";
                    subject = "";
                    location = "";
                    attachmentNames = "";
                    date = "";
                    from = "";
                    startTimeZone = "";
                    endTimeZone = "";
                    // itemNumber rises by one on every completed pass, and any failure leaves the
                    // method. So when it is stored it always equals rowCount: the third entry gets
                    // szNo 3.
                    itemNumber = 0;
                    attachments = new List<AttachmentList>();
                    // The total is shown in the title only when running off the UI thread. There
                    // the progress bar maximum becomes the entry count; on the UI thread it is
                    // raised only when there are more than 100 entries.
                    if (this.folderTree.InvokeRequired)
                    {
                        // folderTree is only the Invoke target here; the delegate itself writes
                        // the form's title and the progress bar maximum.
                        System.Windows.Forms.TreeView tree = this.folderTree;
                        if (showCount == null)
                        {
                            showCount = delegate()
                            {
                                this.Text = this.Text + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(14640) + notesViewCollection.Count.ToString() + ")";
                                this.Status_Progress_Bar.Maximum = notesViewCollection.Count;
                            };
                        }
                        tree.Invoke(showCount);
                    }
                    else if (notesViewCollection.Count > 100)
                    {
                        // On the UI thread with 100 entries or fewer, the progress bar keeps
                        // whatever maximum it already had and the title is left unchanged.
                        this.Status_Progress_Bar.Maximum = notesViewCollection.Count;
                    }
                    System.Windows.Forms.MethodInvoker addRow = null;
                    // Positions are 1-based and run from 1 to Count inclusive. With an empty view
                    // the body never runs and no rows are added.
                    for (int rowCount = 1; rowCount <= notesViewCollection.Count; rowCount = rowCount + 1)
                    {
                        // Reset per entry so that each entry's attachment names start empty rather
                        // than extending the previous entry's.
                        attachmentNames = "";
                        Domino.NotesViewEntry entry = notesViewCollection.GetNthEntry(rowCount);
                        Domino.NotesDocument document = entry.Document;
                        // Each field is fetched by item name with GetItemValue and turned into one
                        // string by AddressArrayToString; the item names are the strings returned
                        // by a4RfjT6W0t. These variables are overwritten on every pass, and a
                        // failing read ends the whole load.
                        from = this.AddressArrayToString(document.GetItemValue(qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(2862)));
                        location = this.AddressArrayToString(document.GetItemValue(qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(2874)));
                        subject = this.AddressArrayToString(document.GetItemValue(qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(2894)));
                        startDate = this.AddressArrayToString(document.GetItemValue(qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(2912)));
                        endDate = this.AddressArrayToString(document.GetItemValue(qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(3084)));
                        startTimeZone = this.AddressArrayToString(document.GetItemValue(qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(2968)));
                        endTimeZone = this.AddressArrayToString(document.GetItemValue(qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(2998)));
                        body = this.AddressArrayToString(document.GetItemValue(qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(3024)));
                        // A fresh list for each entry is needed because the previous entry's list
                        // has already been handed to its row; reusing it would make rows share
                        // attachments.
                        attachments = new List<AttachmentList>();
                        // Only documents that report embedded objects are scanned. Each item whose
                        // name equals the a4RfjT6W0t(3036) string counts as one attachment, using
                        // the first element of its Values array as the stored file name. Several
                        // such items give several attachments.
                        if (document.HasEmbedded)
                        {
                            object[] items = (object[])document.Items;
                            foreach (Domino.NotesItem item in items)
                            {
                                if (item.Name.Equals(qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(3036)))
                                {
                                    object[] values = (object[])item.Values;
                                    // A separator, the a4RfjT6W0t(3050) string, is added after
                                    // every name, so names a and b give a, separator, b,
                                    // separator.
                                    attachmentNames = attachmentNames + values[0].ToString() + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(3050);
                                    string fileName = values[0].ToString();
                                    // Each entry's attachments go in their own folder named after
                                    // its 1-based position in the view. For example, row 7 uses
                                    // tempPath + "7", so two entries with the same attachment
                                    // file name do not overwrite each other. tempPath is
                                    // concatenated directly, so any separator has to be part of
                                    // its value.
                                    string folder = this.tempPath + (rowCount).ToString();
                                    // CreateDirectory does nothing when the folder already exists.
                                    // An entry with several attachments, or a later load of the
                                    // same view, therefore reuses the same numbered folder.
                                    System.IO.Directory.CreateDirectory(folder);
                                    // Path.GetFileName keeps only the last segment of the stored
                                    // name, so a name with directory parts is still placed
                                    // directly inside the row folder. The a4RfjT6W0t(2040) string
                                    // sits between the folder and the file name.
                                    string filePath = folder + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(2040) + System.IO.Path.GetFileName(values[0].ToString());
                                    // fileName keeps the name as stored in the document, while
                                    // filepath is where the copy is written. The two differ in
                                    // more than the folder when the stored name carries directory
                                    // parts.
                                    AttachmentList attachment = new AttachmentList();
                                    attachment.fileName = fileName;
                                    attachment.filepath = filePath;
                                    attachments.Add(attachment);
                                    // The embedded file is looked up by its full stored name, not
                                    // the shortened one, and written to filePath.
                                    document.GetAttachment(values[0].ToString()).ExtractFile(filePath);
                                }
                            }
                        }
                        itemNumber = itemNumber + 1;
                        // currentMailLink is replaced for every entry, so each row in mailLinkList
                        // is a separate object.
                        this.currentMailLink = new MailLinkList();
                        this.currentMailLink.szNo = itemNumber;
                        this.currentMailLink.szFrom = from;
                        this.currentMailLink.locations = location;
                        this.currentMailLink.szSubject = subject;
                        this.currentMailLink.body = body;
                        this.currentMailLink.szDate = date;
                        this.currentMailLink.startdate = startDate;
                        this.currentMailLink.enddate = endDate;
                        // Every calendar row gets the type string a4RfjT6W0t(16278); contact rows
                        // get a4RfjT6W0t(17196) instead.
                        this.currentMailLink.szTYPE = qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(16278);
                        // The status is a4RfjT6W0t(22944) when at least one attachment item was
                        // found. Otherwise it is a4RfjT6W0t(17130), the same value every contact
                        // row gets. List_Attachment is set only in the first case.
                        if (attachments.Count > 0)
                        {
                            this.currentMailLink.szATTSTAT = qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(22944);
                            this.currentMailLink.List_Attachment = attachments;
                        }
                        else
                        {
                            this.currentMailLink.szATTSTAT = qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(17130);
                        }
                        this.currentMailLink.startdate_timezone = startTimeZone;
                        this.currentMailLink.enddate_timezone = endTimeZone;
                        // The row enters mailLinkList before it reaches the grid, so both receive
                        // rows in the same order. When the list starts empty, as
                        // LoadSelectedFolder arranges, the row for entry n sits at index n-1.
                        this.mailLinkList.Add(this.currentMailLink);
                        // Off the UI thread, the grid add, status text and progress value all run
                        // through one Invoke per row. That blocks this loop until the UI thread
                        // has shown the row.
                        if (this.listView_mailer.InvokeRequired)
                        {
                            BrightIdeasSoftware.FastObjectListView listView = this.listView_mailer;
                            if (addRow == null)
                            {
                                addRow = delegate()
                                {
                                    // currentMailLink is a form field, not a local, so the row added
                                    // here is whatever object the field points to when the
                                    // delegate runs. Reassigning the field anywhere between the
                                    // Add above and this Invoke would show a different row.
                                    this.listView_mailer.AddObject(this.currentMailLink);
                                    this.statusLabel.Text = qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(23166) + subject + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(21494);
                                    // The delegate is built once and reused for every row, but it
                                    // reads rowCount, currentMailLink and subject when it runs, not
                                    // when it was built. Invoke blocks until the UI thread has run
                                    // it, so each call sees the current row's values; switching to
                                    // BeginInvoke would let later rows overwrite them before the
                                    // UI reads them.
                                    this.Status_Progress_Bar.Value = rowCount;
                                };
                            }
                            listView.Invoke(addRow);
                        }
                        else
                        {
                            this.listView_mailer.AddObject(this.currentMailLink);
                            this.statusLabel.Text = qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(23166) + subject + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(21494);
                            // On the UI thread the same three updates happen inline, in the same
                            // order.
                            this.Status_Progress_Bar.Value = rowCount;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception ends the whole calendar load and only its message is shown.
                // LoadSelectedFolder then goes on to re-enable the tree.
                System.Windows.Forms.MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Reads every entry of the view named viewName as a contact row, numbered by its position
        /// in the view, with errors contained per row. A failure while reading a document's items
        /// keeps the fields read so far and still adds the row. A failure while building or showing
        /// a row shows its message and moves on to the next position. No attachment files are
        /// extracted here.
        /// </summary>
        private void LoadContactView(string viewName)
        {
            try
            {
                // The list is replaced only when it already holds rows. Called from
                // LoadSelectedFolder, it is already empty, so this changes nothing there.
                if (this.mailLinkList.Count > 0)
                {
                    this.mailLinkList = new List<MailLinkList>();
                }
                // With no database open, nothing is read and no rows are added.
                if (this.notesDatabase != null)
                {
                    Domino.NotesView view;
                    Domino.NotesViewEntryCollection notesViewCollection;
                    string body;
                    string plainBody;
                    Domino.NotesViewEntry entry;
                    string shortName;
                    string companyName;
                    string jobTitle;
                    string department;
                    string location;
                    string comment;
                    string assistant;
                    string manager;
                    string spouse;
                    string children;
                    string officePhoneNumber;
                    string officeFaxPhoneNumber;
                    string cellPhoneNumber;
                    string phoneNumber6;
                    string phoneNumber;
                    string homeFaxPhoneNumber;
                    string webSite;
                    string officeZip;
                    string officeCountry;
                    string zip;
                    string country;
                    string birthday;
                    string form;
                    string homeAddress;
                    string areaCodeFromLoc;
                    string miscPhone1;
                    string miscPhone2;
                    string miscPhone3;
                    string persPager;
                    string anniversary;
                    string altFullNameSort;
                    string mailDomain;
                    string mailSystem;
                    string nameDisplayPref;
                    string title;
                    string suffix;
                    string categories;
                    string officeStreetAddress;
                    string officeCity;
                    string officeState;
                    string streetAddress;
                    string city;
                    string state;
                    string firstName;
                    string middleInitial;
                    string lastName;
                    string mailAddress;
                    string altFullName;
                    string altFullNameLanguage;
                    string internetAddress;
                    string businessAddress;
                    string date;
                    string attachmentNames;
                    System.Windows.Forms.MethodInvoker showCount = null;
                    // The view is fetched by name as in LoadCalendarView, and the count text is
                    // appended to the existing title rather than replacing it.
                    view = this.notesDatabase.GetView(viewName);
                    notesViewCollection = view.AllEntries;
                    // Same rule as the calendar loader. Off the UI thread, both the title and the
                    // maximum are set; on it, only the maximum, and only when there are more than
                    // 100 entries.
                    if (this.folderTree.InvokeRequired)
                    {
                        System.Windows.Forms.TreeView tree = this.folderTree;
                        if (showCount == null)
                        {
                            showCount = delegate()
                            {
                                this.Text = this.Text + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(14640) + notesViewCollection.Count.ToString() + ")";
                                this.Status_Progress_Bar.Maximum = notesViewCollection.Count;
                            };
                        }
                        tree.Invoke(showCount);
                    }
                    else if (notesViewCollection.Count > 100)
                    {
                        this.Status_Progress_Bar.Maximum = notesViewCollection.Count;
                    }
                    // rowCount is stored as szNo, so row numbers follow view position even when a
                    // row fails. If position 4 throws before its row is added, the rows read 1, 2,
                    // 3, 5.
                    for (int rowCount = 1; rowCount <= notesViewCollection.Count; rowCount = rowCount + 1)
                    {
                        // body and plainBody start empty at every position, before the per-row
                        // try.
                        body = "";
                        plainBody = "";
                        try
                        {
                            System.Windows.Forms.MethodInvoker addRow = null;
                            string fullName;
                            // Every field is reset to empty at each position before anything is
                            // read. This keeps a document that fails partway, or a null entry,
                            // from inheriting values from the previous contact.
                            entry = notesViewCollection.GetNthEntry(rowCount);
                            shortName = "";
                            companyName = "";
                            jobTitle = "";
                            department = "";
                            location = "";
                            comment = "";
                            assistant = "";
                            manager = "";
                            spouse = "";
                            children = "";
                            officePhoneNumber = "";
                            officeFaxPhoneNumber = "";
                            cellPhoneNumber = "";
                            phoneNumber6 = "";
                            phoneNumber = "";
                            homeFaxPhoneNumber = "";
                            webSite = "";
                            officeZip = "";
                            officeCountry = "";
                            zip = "";
                            country = "";
                            birthday = "";
                            form = "";
                            homeAddress = "";
                            fullName = "";
                            areaCodeFromLoc = "";
                            miscPhone1 = "";
                            miscPhone2 = "";
                            miscPhone3 = "";
                            persPager = "";
                            anniversary = "";
                            altFullNameSort = "";
                            mailDomain = "";
                            mailSystem = "";
                            nameDisplayPref = "";
                            title = "";
                            suffix = "";
                            categories = "";
                            officeStreetAddress = "";
                            officeCity = "";
                            officeState = "";
                            streetAddress = "";
                            city = "";
                            state = "";
                            firstName = "";
                            middleInitial = "";
                            lastName = "";
                            mailAddress = "";
                            altFullName = "";
                            altFullNameLanguage = "";
                            internetAddress = "";
                            businessAddress = "";
                            date = "";
                            attachmentNames = "";
                            // A null entry skips all reads and still yields a row, numbered by its
                            // position, whose fields are all empty.
                            if (entry != null)
                            {
                                // This inner catch swallows any failure while reading items.
                                // Fields read before the failing call keep their values, the rest
                                // stay empty, and the row is still built and added below. For
                                // example, if the read for spouse throws, body through manager are
                                // kept and spouse onward stay empty.
                                try
                                {
                                    Domino.NotesDocument document = entry.Document;
                                    // location and body use the same item names, the 2874 and 3024
                                    // strings, as the calendar loader; the other names are used
                                    // only for contacts.
                                    body = this.AddressArrayToString(document.GetItemValue(qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(3024)));
                                    shortName = this.AddressArrayToString(document.GetItemValue(qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(4598)));
                                    companyName = this.AddressArrayToString(document.GetItemValue(qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(4620)));
                                    jobTitle = this.AddressArrayToString(document.GetItemValue(qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(4646)));
                                    department = this.AddressArrayToString(document.GetItemValue(qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(4666)));
                                    location = this.AddressArrayToString(document.GetItemValue(qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(2874)));
                                    comment = this.AddressArrayToString(document.GetItemValue(qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(4690)));
                                    assistant = this.AddressArrayToString(document.GetItemValue(qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(4708)));
                                    manager = this.AddressArrayToString(document.GetItemValue(qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(4730)));
                                    spouse = this.AddressArrayToString(document.GetItemValue(qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(4748)));
                                    children = this.AddressArrayToString(document.GetItemValue(qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(4764)));
                                    officePhoneNumber = this.AddressArrayToString(document.GetItemValue(qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(4784)));
                                    officeFaxPhoneNumber = this.AddressArrayToString(document.GetItemValue(qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(4822)));
                                    cellPhoneNumber = this.AddressArrayToString(document.GetItemValue(qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(4866)));
                                    phoneNumber6 = this.AddressArrayToString(document.GetItemValue(qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(4900)));
                                    phoneNumber = this.AddressArrayToString(document.GetItemValue(qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(4930)));
                                    homeFaxPhoneNumber = this.AddressArrayToString(document.GetItemValue(qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(4956)));
                                    webSite = this.AddressArrayToString(document.GetItemValue(qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(4996)));
                                    officeZip = this.AddressArrayToString(document.GetItemValue(qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(5014)));
                                    officeCountry = this.AddressArrayToString(document.GetItemValue(qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(5036)));
                                    zip = this.AddressArrayToString(document.GetItemValue(qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(5066)));
                                    country = this.AddressArrayToString(document.GetItemValue(qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(5076)));
                                    birthday = this.AddressArrayToString(document.GetItemValue(qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(5094)));
                                    form = this.AddressArrayToString(document.GetItemValue(qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(5114)));
                                    homeAddress = this.AddressArrayToString(document.GetItemValue(qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(5126)));
                                    // fullName decides the row's display name below, with
                                    // firstName as the fallback.
                                    fullName = this.AddressArrayToString(document.GetItemValue(qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(5152)));
                                    areaCodeFromLoc = this.AddressArrayToString(document.GetItemValue(qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(5172)));
                                    miscPhone1 = this.AddressArrayToString(document.GetItemValue(qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(5206)));
                                    miscPhone2 = this.AddressArrayToString(document.GetItemValue(qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(5230)));
                                    miscPhone3 = this.AddressArrayToString(document.GetItemValue(qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(5254)));
                                    persPager = this.AddressArrayToString(document.GetItemValue(qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(5278)));
                                    anniversary = this.AddressArrayToString(document.GetItemValue(qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(5300)));
                                    altFullNameSort = this.AddressArrayToString(document.GetItemValue(qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(5326)));
                                    mailDomain = this.AddressArrayToString(document.GetItemValue(qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(5360)));
                                    mailSystem = this.AddressArrayToString(document.GetItemValue(qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(5384)));
                                    nameDisplayPref = this.AddressArrayToString(document.GetItemValue(qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(5408)));
                                    title = this.AddressArrayToString(document.GetItemValue(qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(5442)));
                                    suffix = this.AddressArrayToString(document.GetItemValue(qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(5456)));
                                    categories = this.AddressArrayToString(document.GetItemValue(qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(5472)));
                                    officeStreetAddress = this.AddressArrayToString(document.GetItemValue(qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(5496)));
                                    officeCity = this.AddressArrayToString(document.GetItemValue(qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(5538)));
                                    officeState = this.AddressArrayToString(document.GetItemValue(qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(5562)));
                                    streetAddress = this.AddressArrayToString(document.GetItemValue(qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(5588)));
                                    city = this.AddressArrayToString(document.GetItemValue(qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(5618)));
                                    state = this.AddressArrayToString(document.GetItemValue(qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(5630)));
                                    firstName = this.AddressArrayToString(document.GetItemValue(qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(5644)));
                                    middleInitial = this.AddressArrayToString(document.GetItemValue(qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(5666)));
                                    lastName = this.AddressArrayToString(document.GetItemValue(qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(5696)));
                                    mailAddress = this.AddressArrayToString(document.GetItemValue(qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(5716)));
                                    altFullName = this.AddressArrayToString(document.GetItemValue(qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(5742)));
                                    altFullNameLanguage = this.AddressArrayToString(document.GetItemValue(qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(5768)));
                                    internetAddress = this.AddressArrayToString(document.GetItemValue(qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(5810)));
                                    businessAddress = this.AddressArrayToString(document.GetItemValue(qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(5844)));
                                    date = this.AddressArrayToString(document.GetItemValue(qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(5878)));
                                    attachmentNames = "";
                                    // Attachment names are gathered with the same item-name test
                                    // and separator as in LoadCalendarView. No files are extracted
                                    // and no attachment list is built.
                                    if (document.HasEmbedded)
                                    {
                                        object[] items = (object[])document.Items;
                                        foreach (Domino.NotesItem item in items)
                                        {
                                            if (item.Name.Equals(qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(3036)))
                                            {
                                                object[] values = (object[])item.Values;
                                                attachmentNames = attachmentNames + values[0].ToString() + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(3050);
                                            }
                                        }
                                    }
                                }
                                catch (Exception)
                                {
                                }
                            }
                            // The entry reference is cleared once its document has been read; the
                            // next position assigns a new one.
                            entry = null;
                            // Each contact gets a new MailLinkList in the shared currentMailLink
                            // field, with szNo set to the view position.
                            this.currentMailLink = new MailLinkList();
                            this.currentMailLink.szNo = rowCount;
                            // The display name is fullName, falling back to firstName when
                            // fullName came back empty. A contact with only a first name shows
                            // that first name, and one with neither shows an empty name.
                            if (fullName == "")
                            {
                                this.currentMailLink.szFrom = firstName;
                            }
                            else
                            {
                                this.currentMailLink.szFrom = fullName;
                            }
                            // companyName fills both szSubject and CompanyName.
                            this.currentMailLink.szSubject = companyName;
                            this.currentMailLink.ShortName = shortName;
                            this.currentMailLink.CompanyName = companyName;
                            this.currentMailLink.JobTitle = jobTitle;
                            this.currentMailLink.Department = department;
                            this.currentMailLink.Location = location;
                            this.currentMailLink.Comment = comment;
                            this.currentMailLink.Assistant = assistant;
                            this.currentMailLink.Manager = manager;
                            this.currentMailLink.Spouse = spouse;
                            this.currentMailLink.Children = children;
                            this.currentMailLink.OfficePhoneNumber = officePhoneNumber;
                            this.currentMailLink.OfficeFAXPhoneNumber = officeFaxPhoneNumber;
                            this.currentMailLink.CellPhoneNumber = cellPhoneNumber;
                            this.currentMailLink.PhoneNumber_6 = phoneNumber6;
                            this.currentMailLink.PhoneNumber = phoneNumber;
                            this.currentMailLink.HomeFAXPhoneNumber = homeFaxPhoneNumber;
                            this.currentMailLink.WebSite = webSite;
                            this.currentMailLink.OfficeZIP = officeZip;
                            this.currentMailLink.OfficeCountry = officeCountry;
                            this.currentMailLink.Zip = zip;
                            this.currentMailLink.country = country;
                            this.currentMailLink.Birthday = birthday;
                            this.currentMailLink.Form = form;
                            this.currentMailLink.HomeAddress = homeAddress;
                            this.currentMailLink.FullName = fullName;
                            this.currentMailLink.AreaCodeFromLoc = areaCodeFromLoc;
                            this.currentMailLink.MiscPhone1 = miscPhone1;
                            this.currentMailLink.MiscPhone2 = miscPhone2;
                            this.currentMailLink.MiscPhone3 = miscPhone3;
                            this.currentMailLink.PersPager = persPager;
                            this.currentMailLink.Anniversary = anniversary;
                            this.currentMailLink.AltFullNameSort = altFullNameSort;
                            this.currentMailLink.MailDomain = mailDomain;
                            this.currentMailLink.MailSystem = mailSystem;
                            this.currentMailLink.NameDisplayPref = nameDisplayPref;
                            this.currentMailLink.Title = title;
                            this.currentMailLink.Suffix = suffix;
                            this.currentMailLink.Categories = categories;
                            this.currentMailLink.OfficeStreetAddress = officeStreetAddress;
                            this.currentMailLink.OfficeCity = officeCity;
                            this.currentMailLink.OfficeState = officeState;
                            this.currentMailLink.StreetAddress = streetAddress;
                            this.currentMailLink.City = city;
                            this.currentMailLink.State = state;
                            this.currentMailLink.FirstName = firstName;
                            this.currentMailLink.MiddleInitial = middleInitial;
                            this.currentMailLink.LastName = lastName;
                            this.currentMailLink.MailAddress = mailAddress;
                            this.currentMailLink.AltFullName = altFullName;
                            this.currentMailLink.AltFullNameLanguage = altFullNameLanguage;
                            this.currentMailLink.InternetAddress = internetAddress;
                            this.currentMailLink.BusinessAddress = businessAddress;
                            this.currentMailLink.body = body;
                            this.currentMailLink.plainbody = plainBody;
                            this.currentMailLink.szDate = date;
                            // Every contact row gets the type string a4RfjT6W0t(17196) and the
                            // status a4RfjT6W0t(17130), whatever attachments the document holds.
                            this.currentMailLink.szTYPE = qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(17196);
                            this.currentMailLink.szATTSTAT = qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(17130);
                            // As in the calendar loader, the row enters mailLinkList before the
                            // grid, so both receive rows in the same order.
                            mailLinkList.Add(currentMailLink);
                            // Here addRow is declared inside the loop body, so it is null and
                            // rebuilt at every position. It still runs synchronously through
                            // Invoke, one call per row.
                            if (this.listView_mailer.InvokeRequired)
                            {
                                BrightIdeasSoftware.FastObjectListView listView = this.listView_mailer;
                                if (addRow == null)
                                {
                                    addRow = delegate()
                                    {
                                        this.listView_mailer.AddObject(this.currentMailLink);
                                        this.statusLabel.Text = qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(23166) + fullName + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(21494);
                                        // As in the calendar loader, this reusable delegate reads
                                        // the shared loop variable rowCount, the currentMailLink field
                                        // and fullName at run time. It gives the right row only
                                        // because Invoke waits for the UI thread before the loop
                                        // moves on.
                                        this.Status_Progress_Bar.Value = rowCount;
                                    };
                                }
                                listView.Invoke(addRow);
                            }
                            else
                            {
                                // On the UI thread the grid add, status text and progress value
                                // run inline, in the same order as inside the delegate.
                                this.listView_mailer.AddObject(this.currentMailLink);
                                this.statusLabel.Text = qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(23166) + fullName + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(21494);
                                this.Status_Progress_Bar.Value = rowCount;
                            }
                        }
                        catch (Exception ex)
                        {
                            // A failure here ends only the current position; the loop continues
                            // with the next one.
                            System.Windows.Forms.MessageBox.Show(ex.Message);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Reached only for failures outside the per-row handler, such as in GetView or
                // reading AllEntries. In that case no rows are added.
                System.Windows.Forms.MessageBox.Show(ex.Message);
            }
        }
    }
}
