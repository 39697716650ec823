using System;
using System.Collections.Generic;
using System.Windows.Forms;


namespace ObriDex
{
    public partial class ObriDex : Form
    {

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void LoadSelectedFolder(clsFolderList folder)
        {
            System.Windows.Forms.MethodInvoker disableTree = null;
            System.Windows.Forms.MethodInvoker enableTree = null;
            // The tree is disabled while a view loads, so a second selection cannot start a load
            // that overlaps this one. Both branches do the same thing; only the thread they run on
            // differs.
            if (this.HvmtsO4mWX.InvokeRequired)
            {
                System.Windows.Forms.TreeView tree = this.HvmtsO4mWX;
                if (disableTree == null)
                {
                    disableTree = delegate()
                    {
                        this.HvmtsO4mWX.Enabled = false;
                    };
                }
                tree.Invoke(disableTree);
            }
            else
            {
                this.HvmtsO4mWX.Enabled = false;
            }
            try
            {
                // The list is replaced rather than cleared, so the previously loaded rows are
                // dropped. Any code still holding the old list keeps it unchanged.
                FMK7IF2vyk = new List<MailLinkList>();
            }
            catch (Exception)
            {

            }
            // The view name decides the loader: contact views first, then calendar by substring or
            // exact match. Names matching two excluded patterns load nothing at all. The order
            // matters, because a name matching several patterns takes the first branch it reaches.
            if (bfflSmw58n.IndexOf(qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(2682)) != -1)
            {
                this.LoadContactView(this.bfflSmw58n);
            }
            else if (bfflSmw58n.IndexOf(qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(2058)) != -1)
            {
                this.LoadCalendarView(this.bfflSmw58n);
            }
            else if (this.bfflSmw58n == qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(2778))
            {
                this.LoadCalendarView(this.bfflSmw58n);
            }
            else if (bfflSmw58n.IndexOf(qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(2828)) == -1 && bfflSmw58n.IndexOf(qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(2844)) == -1)
            {
                // Every other view name goes to this general loader.
                this.lCdYsijyVS(this.bfflSmw58n);
            }
            // The tree is enabled again even if a loader failed, because each loader catches its
            // own exceptions. An exception thrown outside those catches would leave the tree
            // disabled.
            if (this.HvmtsO4mWX.InvokeRequired)
            {
                System.Windows.Forms.TreeView tree = this.HvmtsO4mWX;
                if (enableTree == null)
                {
                    enableTree = delegate()
                    {

                        this.HvmtsO4mWX.Enabled = true;
                        this.HvmtsO4mWX.ExpandAll();
                    };
                }
                tree.Invoke(enableTree);
            }
            else
            {
                this.HvmtsO4mWX.Enabled = true;
                this.HvmtsO4mWX.ExpandAll();
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void LoadCalendarView(string viewName)
        {
            try
            {
                // With no open database this method does nothing and shows no message.
                if (this.d7l7RRdrcH != null)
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
                    view = this.d7l7RRdrcH.GetView(viewName);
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
                    itemNumber = 0;
                    attachments = new List<AttachmentList>();
                    // The total is shown in the title only when running off the UI thread. The
                    // progress bar maximum is set only on the UI-thread path and only when there
                    // are more than 100 entries, so the row values set later must stay within the
                    // bar's existing Maximum.
                    if (this.HvmtsO4mWX.InvokeRequired)
                    {
                        System.Windows.Forms.TreeView tree = this.HvmtsO4mWX;
                        if (showCount == null)
                        {
                            showCount = delegate()
                            {
                                this.Text = this.Text + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(14640) + notesViewCollection.Count.ToString() + ")";
                            };
                        }
                        tree.Invoke(showCount);
                    }
                    else if (notesViewCollection.Count > 100)
                    {
                        // This is reached only on the UI thread with more than 100 entries. For
                        // example, 250 entries set Maximum to 250, which covers rowCount values
                        // from 1 to 250.
                        this.KOflfUj4k0.Maximum = notesViewCollection.Count;
                    }
                    System.Windows.Forms.MethodInvoker addRow = null;
                    // Domino view collections are 1-based, so rowCount runs from 1 through Count
                    // inclusive. An empty view skips the loop and adds no rows.
                    for (int rowCount = 1; rowCount <= notesViewCollection.Count; rowCount = rowCount + 1)
                    {
                        // This is reset per row because the names are built up by appending.
                        attachmentNames = "";
                        Domino.NotesViewEntry entry = notesViewCollection.GetNthEntry(rowCount);
                        Domino.NotesDocument document = entry.Document;
                        from = this.WhIYw21n4Y(document.GetItemValue(qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(2862)));
                        location = this.WhIYw21n4Y(document.GetItemValue(qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(2874)));
                        subject = this.WhIYw21n4Y(document.GetItemValue(qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(2894)));
                        startDate = this.WhIYw21n4Y(document.GetItemValue(qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(2912)));
                        endDate = this.WhIYw21n4Y(document.GetItemValue(qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(3084)));
                        startTimeZone = this.WhIYw21n4Y(document.GetItemValue(qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(2968)));
                        endTimeZone = this.WhIYw21n4Y(document.GetItemValue(qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(2998)));
                        body = this.WhIYw21n4Y(document.GetItemValue(qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(3024)));
                        // A new list per entry stops one entry's attachments from leaking into the
                        // next row's record.
                        attachments = new List<AttachmentList>();
                        if (document.HasEmbedded)
                        {
                            object[] items = (object[])document.Items;
                            foreach (Domino.NotesItem item in items)
                            {
                                if (item.Name.Equals(qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(3036)))
                                {
                                    object[] values = (object[])item.Values;
                                    // Only values[0] of each matching item is used, so an item
                                    // holding several values contributes just its first name. The
                                    // separator is appended after every name, so the joined string
                                    // always ends with one.
                                    attachmentNames = attachmentNames + values[0].ToString() + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(3050);
                                    string fileName = values[0].ToString();
                                    // Each entry's attachments go in their own folder named after
                                    // its 1-based position in the view. For example, row 7 uses
                                    // XuZlJNBiSt + "7", so two entries with the same attachment
                                    // file name do not overwrite each other. XuZlJNBiSt is
                                    // concatenated directly, so any separator has to be part of
                                    // its value.
                                    string folder = this.XuZlJNBiSt + (rowCount).ToString();
                                    System.IO.Directory.CreateDirectory(folder);
                                    // Path.GetFileName keeps only the last path segment of the
                                    // stored attachment name. A name that carries directory parts
                                    // therefore still lands inside this row's folder.
                                    string filePath = folder + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(2040) + System.IO.Path.GetFileName(values[0].ToString());
                                    AttachmentList attachment = new AttachmentList();
                                    attachment.fileName = fileName;
                                    attachment.filepath = filePath;
                                    attachments.Add(attachment);
                                    // The files are extracted only after the attachment record is
                                    // added to the list. If extraction throws, the record is
                                    // already in the list, and the outer catch then ends the whole
                                    // view load.
                                    document.GetAttachment(values[0].ToString()).ExtractFile(filePath);
                                }
                            }
                        }
                        itemNumber = itemNumber + 1;
                        this.RFGluYbfWB = new MailLinkList();
                        this.RFGluYbfWB.szNo = itemNumber;
                        this.RFGluYbfWB.szFrom = from;
                        this.RFGluYbfWB.locations = location;
                        this.RFGluYbfWB.szSubject = subject;
                        this.RFGluYbfWB.body = body;
                        this.RFGluYbfWB.szDate = date;
                        this.RFGluYbfWB.startdate = startDate;
                        this.RFGluYbfWB.enddate = endDate;
                        this.RFGluYbfWB.szTYPE = qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(16278);
                        // The attachment list is attached only when it has entries. Otherwise
                        // List_Attachment keeps whatever default MailLinkList gives it.
                        if (attachments.Count > 0)
                        {
                            this.RFGluYbfWB.szATTSTAT = qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(22944);
                            this.RFGluYbfWB.List_Attachment = attachments;
                        }
                        else
                        {
                            this.RFGluYbfWB.szATTSTAT = qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(17130);
                        }
                        this.RFGluYbfWB.startdate_timezone = startTimeZone;
                        this.RFGluYbfWB.enddate_timezone = endTimeZone;
                        this.FMK7IF2vyk.Add(this.RFGluYbfWB);
                        if (this.YPItV31clT.InvokeRequired)
                        {
                            Paravit.FastObjectListView listView = this.YPItV31clT;
                            if (addRow == null)
                            {
                                addRow = delegate()
                                {
                                    // RFGluYbfWB is a form field, not a local, so the row added
                                    // here is whatever object the field points to when the
                                    // delegate runs. Reassigning the field anywhere between the
                                    // Add above and this Invoke would show a different row.
                                    this.YPItV31clT.AddObject(this.RFGluYbfWB);
                                    this.agOlUigGLo.Text = qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(23166) + subject + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(21494);
                                    // The delegate is built once and reused for every row, but it
                                    // reads rowCount, RFGluYbfWB and subject when it runs, not
                                    // when it was built. Invoke blocks until the UI thread has run
                                    // it, so each call sees the current row's values; switching to
                                    // BeginInvoke would let later rows overwrite them before the
                                    // UI reads them.
                                    this.KOflfUj4k0.Value = rowCount;
                                };
                            }
                            listView.Invoke(addRow);
                        }
                        else
                        {
                            this.YPItV31clT.AddObject(this.RFGluYbfWB);
                            this.agOlUigGLo.Text = qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(23166) + subject + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(21494);
                            this.KOflfUj4k0.Value = rowCount;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure stops the rest of the view. Rows already added stay in the list and
                // the grid.
                System.Windows.Forms.MessageBox.Show(ex.Message.ToString());
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void LoadContactView(string viewName)
        {
            try
            {
                // This clears rows left over from a previous load before contacts are appended.
                // The calendar loader keeps appending to whatever list it finds.
                if (this.FMK7IF2vyk.Count > 0)
                {
                    this.FMK7IF2vyk = new List<MailLinkList>();
                }
                if (this.d7l7RRdrcH != null)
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
                    view = this.d7l7RRdrcH.GetView(viewName);
                    notesViewCollection = view.AllEntries;
                    if (this.HvmtsO4mWX.InvokeRequired)
                    {
                        System.Windows.Forms.TreeView tree = this.HvmtsO4mWX;
                        if (showCount == null)
                        {
                            showCount = delegate()
                            {
                                this.Text = this.Text + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(14640) + notesViewCollection.Count.ToString() + ")";
                            };
                        }
                        tree.Invoke(showCount);
                    }
                    else if (notesViewCollection.Count > 100)
                    {
                        this.KOflfUj4k0.Maximum = notesViewCollection.Count;
                    }
                    // Each row is numbered from its 1-based view position.
                    for (int rowCount = 1; rowCount <= notesViewCollection.Count; rowCount = rowCount + 1)
                    {
                        body = "";
                        plainBody = "";
                        // This per-row try lets one bad contact show a message box and the loop
                        // carry on with the next row. The calendar loader has no per-row try, so
                        // one failure there stops the whole view.
                        try
                        {
                            System.Windows.Forms.MethodInvoker addRow = null;
                            string fullName;
                            // GetNthEntry is 1-based, matching the loop bounds. Every field is
                            // reset to "" below before it is read, so a failed read leaves blanks
                            // rather than the previous contact's values.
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
                            // A null entry still produces a row, with every field blank, so row
                            // numbers stay aligned with view positions.
                            if (entry != null)
                            {
                                // If any single field read fails, this catch swallows it. The
                                // fields read up to that point are kept, the rest stay "", and the
                                // row is still added.
                                try
                                {
                                    Domino.NotesDocument document = entry.Document;
                                    body = this.WhIYw21n4Y(document.GetItemValue(qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(3024)));
                                    shortName = this.WhIYw21n4Y(document.GetItemValue(qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(4598)));
                                    companyName = this.WhIYw21n4Y(document.GetItemValue(qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(4620)));
                                    jobTitle = this.WhIYw21n4Y(document.GetItemValue(qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(4646)));
                                    department = this.WhIYw21n4Y(document.GetItemValue(qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(4666)));
                                    location = this.WhIYw21n4Y(document.GetItemValue(qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(2874)));
                                    comment = this.WhIYw21n4Y(document.GetItemValue(qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(4690)));
                                    assistant = this.WhIYw21n4Y(document.GetItemValue(qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(4708)));
                                    manager = this.WhIYw21n4Y(document.GetItemValue(qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(4730)));
                                    spouse = this.WhIYw21n4Y(document.GetItemValue(qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(4748)));
                                    children = this.WhIYw21n4Y(document.GetItemValue(qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(4764)));
                                    officePhoneNumber = this.WhIYw21n4Y(document.GetItemValue(qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(4784)));
                                    officeFaxPhoneNumber = this.WhIYw21n4Y(document.GetItemValue(qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(4822)));
                                    cellPhoneNumber = this.WhIYw21n4Y(document.GetItemValue(qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(4866)));
                                    phoneNumber6 = this.WhIYw21n4Y(document.GetItemValue(qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(4900)));
                                    phoneNumber = this.WhIYw21n4Y(document.GetItemValue(qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(4930)));
                                    homeFaxPhoneNumber = this.WhIYw21n4Y(document.GetItemValue(qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(4956)));
                                    webSite = this.WhIYw21n4Y(document.GetItemValue(qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(4996)));
                                    officeZip = this.WhIYw21n4Y(document.GetItemValue(qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(5014)));
                                    officeCountry = this.WhIYw21n4Y(document.GetItemValue(qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(5036)));
                                    zip = this.WhIYw21n4Y(document.GetItemValue(qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(5066)));
                                    country = this.WhIYw21n4Y(document.GetItemValue(qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(5076)));
                                    birthday = this.WhIYw21n4Y(document.GetItemValue(qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(5094)));
                                    form = this.WhIYw21n4Y(document.GetItemValue(qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(5114)));
                                    homeAddress = this.WhIYw21n4Y(document.GetItemValue(qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(5126)));
                                    fullName = this.WhIYw21n4Y(document.GetItemValue(qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(5152)));
                                    areaCodeFromLoc = this.WhIYw21n4Y(document.GetItemValue(qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(5172)));
                                    miscPhone1 = this.WhIYw21n4Y(document.GetItemValue(qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(5206)));
                                    miscPhone2 = this.WhIYw21n4Y(document.GetItemValue(qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(5230)));
                                    miscPhone3 = this.WhIYw21n4Y(document.GetItemValue(qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(5254)));
                                    persPager = this.WhIYw21n4Y(document.GetItemValue(qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(5278)));
                                    anniversary = this.WhIYw21n4Y(document.GetItemValue(qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(5300)));
                                    altFullNameSort = this.WhIYw21n4Y(document.GetItemValue(qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(5326)));
                                    mailDomain = this.WhIYw21n4Y(document.GetItemValue(qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(5360)));
                                    mailSystem = this.WhIYw21n4Y(document.GetItemValue(qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(5384)));
                                    nameDisplayPref = this.WhIYw21n4Y(document.GetItemValue(qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(5408)));
                                    title = this.WhIYw21n4Y(document.GetItemValue(qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(5442)));
                                    suffix = this.WhIYw21n4Y(document.GetItemValue(qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(5456)));
                                    categories = this.WhIYw21n4Y(document.GetItemValue(qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(5472)));
                                    officeStreetAddress = this.WhIYw21n4Y(document.GetItemValue(qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(5496)));
                                    officeCity = this.WhIYw21n4Y(document.GetItemValue(qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(5538)));
                                    officeState = this.WhIYw21n4Y(document.GetItemValue(qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(5562)));
                                    streetAddress = this.WhIYw21n4Y(document.GetItemValue(qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(5588)));
                                    city = this.WhIYw21n4Y(document.GetItemValue(qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(5618)));
                                    state = this.WhIYw21n4Y(document.GetItemValue(qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(5630)));
                                    firstName = this.WhIYw21n4Y(document.GetItemValue(qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(5644)));
                                    middleInitial = this.WhIYw21n4Y(document.GetItemValue(qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(5666)));
                                    lastName = this.WhIYw21n4Y(document.GetItemValue(qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(5696)));
                                    mailAddress = this.WhIYw21n4Y(document.GetItemValue(qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(5716)));
                                    altFullName = this.WhIYw21n4Y(document.GetItemValue(qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(5742)));
                                    altFullNameLanguage = this.WhIYw21n4Y(document.GetItemValue(qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(5768)));
                                    internetAddress = this.WhIYw21n4Y(document.GetItemValue(qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(5810)));
                                    businessAddress = this.WhIYw21n4Y(document.GetItemValue(qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(5844)));
                                    date = this.WhIYw21n4Y(document.GetItemValue(qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(5878)));
                                    attachmentNames = "";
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
                            entry = null;
                            this.RFGluYbfWB = new MailLinkList();
                            // Contacts are numbered by view position, so skipped or failed rows
                            // still use up their number. Calendar rows instead use a separate
                            // counter that only advances for rows that are added.
                            this.RFGluYbfWB.szNo = rowCount;
                            // The display name falls back to the first name when the full name is
                            // empty. For example, an empty full name with first name "Ann" shows
                            // "Ann".
                            if (fullName == "")
                            {
                                this.RFGluYbfWB.szFrom = firstName;
                            }
                            else
                            {
                                this.RFGluYbfWB.szFrom = fullName;
                            }
                            // The company name fills the subject column, so contacts and calendar
                            // entries can share the same list columns.
                            this.RFGluYbfWB.szSubject = companyName;
                            this.RFGluYbfWB.ShortName = shortName;
                            this.RFGluYbfWB.CompanyName = companyName;
                            this.RFGluYbfWB.JobTitle = jobTitle;
                            this.RFGluYbfWB.Department = department;
                            this.RFGluYbfWB.Location = location;
                            this.RFGluYbfWB.Comment = comment;
                            this.RFGluYbfWB.Assistant = assistant;
                            this.RFGluYbfWB.Manager = manager;
                            this.RFGluYbfWB.Spouse = spouse;
                            this.RFGluYbfWB.Children = children;
                            this.RFGluYbfWB.OfficePhoneNumber = officePhoneNumber;
                            this.RFGluYbfWB.OfficeFAXPhoneNumber = officeFaxPhoneNumber;
                            this.RFGluYbfWB.CellPhoneNumber = cellPhoneNumber;
                            this.RFGluYbfWB.PhoneNumber_6 = phoneNumber6;
                            this.RFGluYbfWB.PhoneNumber = phoneNumber;
                            this.RFGluYbfWB.HomeFAXPhoneNumber = homeFaxPhoneNumber;
                            this.RFGluYbfWB.WebSite = webSite;
                            this.RFGluYbfWB.OfficeZIP = officeZip;
                            this.RFGluYbfWB.OfficeCountry = officeCountry;
                            this.RFGluYbfWB.Zip = zip;
                            this.RFGluYbfWB.country = country;
                            this.RFGluYbfWB.Birthday = birthday;
                            this.RFGluYbfWB.Form = form;
                            this.RFGluYbfWB.HomeAddress = homeAddress;
                            this.RFGluYbfWB.FullName = fullName;
                            this.RFGluYbfWB.AreaCodeFromLoc = areaCodeFromLoc;
                            this.RFGluYbfWB.MiscPhone1 = miscPhone1;
                            this.RFGluYbfWB.MiscPhone2 = miscPhone2;
                            this.RFGluYbfWB.MiscPhone3 = miscPhone3;
                            this.RFGluYbfWB.PersPager = persPager;
                            this.RFGluYbfWB.Anniversary = anniversary;
                            this.RFGluYbfWB.AltFullNameSort = altFullNameSort;
                            this.RFGluYbfWB.MailDomain = mailDomain;
                            this.RFGluYbfWB.MailSystem = mailSystem;
                            this.RFGluYbfWB.NameDisplayPref = nameDisplayPref;
                            this.RFGluYbfWB.Title = title;
                            this.RFGluYbfWB.Suffix = suffix;
                            this.RFGluYbfWB.Categories = categories;
                            this.RFGluYbfWB.OfficeStreetAddress = officeStreetAddress;
                            this.RFGluYbfWB.OfficeCity = officeCity;
                            this.RFGluYbfWB.OfficeState = officeState;
                            this.RFGluYbfWB.StreetAddress = streetAddress;
                            this.RFGluYbfWB.City = city;
                            this.RFGluYbfWB.State = state;
                            this.RFGluYbfWB.FirstName = firstName;
                            this.RFGluYbfWB.MiddleInitial = middleInitial;
                            this.RFGluYbfWB.LastName = lastName;
                            this.RFGluYbfWB.MailAddress = mailAddress;
                            this.RFGluYbfWB.AltFullName = altFullName;
                            this.RFGluYbfWB.AltFullNameLanguage = altFullNameLanguage;
                            this.RFGluYbfWB.InternetAddress = internetAddress;
                            this.RFGluYbfWB.BusinessAddress = businessAddress;
                            this.RFGluYbfWB.body = body;
                            // plainBody is reset per row but never read from the document, so this
                            // property is always "" for contacts.
                            this.RFGluYbfWB.plainbody = plainBody;
                            this.RFGluYbfWB.szDate = date;
                            this.RFGluYbfWB.szTYPE = qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(17196);
                            // Contacts always get the no-attachment status, even when attachment
                            // names were collected above. Nothing is extracted for contacts.
                            this.RFGluYbfWB.szATTSTAT = qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(17130);
                            FMK7IF2vyk.Add(RFGluYbfWB);
                            if (this.YPItV31clT.InvokeRequired)
                            {
                                Paravit.FastObjectListView listView = this.YPItV31clT;
                                if (addRow == null)
                                {
                                    addRow = delegate()
                                    {
                                        this.YPItV31clT.AddObject(this.RFGluYbfWB);
                                        this.agOlUigGLo.Text = qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(23166) + fullName + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(21494);
                                        // As in the calendar loader, this reusable delegate reads
                                        // the shared loop variable rowCount, the RFGluYbfWB field
                                        // and fullName at run time. It gives the right row only
                                        // because Invoke waits for the UI thread before the loop
                                        // moves on.
                                        this.KOflfUj4k0.Value = rowCount;
                                    };
                                }
                                listView.Invoke(addRow);
                            }
                            else
                            {
                                this.YPItV31clT.AddObject(this.RFGluYbfWB);
                                this.agOlUigGLo.Text = qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(23166) + fullName + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(21494);
                                this.KOflfUj4k0.Value = rowCount;
                            }
                        }
                        catch (Exception ex)
                        {
                            System.Windows.Forms.MessageBox.Show(ex.Message.ToString());
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message.ToString());
            }
        }
    }
}
