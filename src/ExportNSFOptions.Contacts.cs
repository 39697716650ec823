/*
 * Reads entries of one Notes view from the open database, turns each entry's document into 53
 * string fields plus a subject, and writes them out in the form named by outputformat. It relies
 * on form state set elsewhere: database, outputFolder, tempPath, outputformat, SoftwareAs,
 * demoContenetText, currentFolderInfo and currentLogProgress, plus the writer field it opens and
 * closes itself. The steps run in a fixed order: progress bar setup, header line, entry limit,
 * summary row, then one iteration per entry that reads the fields, branches on the format, bumps
 * the saved count and moves the bar. Progress, status and summary controls are updated through
 * Invoke, so the method can run on a worker thread.
 */
using System;
using System.Windows.Forms;
using System.Reflection;
using System.Management;
using System.IO;
using Aspose.Email;
using Aspose.Email.Mapi;
using Microsoft.Exchange.WebServices.Data;
using System.Security.Cryptography;
using System.ComponentModel;
using qDx5nZQrl3oSyQkEEo;


namespace ObriDex
{
    public partial class ExportNSFOptions : Form
    {
        /// <summary>
        /// Exports the first count entries of the named view in the format chosen by
        /// outputformat: one text line per entry, one contact added to the open PST, or one MSG
        /// or vCard file per entry. Failures are reported in a message box and never rethrown, so
        /// callers get no error signal.
        /// </summary>
        private void ExportViewContacts(string viewname)
        {
            try
            {
                // count is how many entries the loop visits. It is set only inside the database
                // branch, and the loop lives in that same branch, so its starting value of 0 is
                // never used for a pass.
                int count = 0;
                // textLine holds the header first and is then rebuilt for each row. Only the text
                // format ever writes it.
                string textLine = "";
                // Only the text output opens this path; the other formats write beside it under
                // outputFolder or into currentFolderInfo.
                string Viewpath = outputFolder + PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(3110);
                // When database is null the method does nothing visible: no file is opened, no
                // summary row is added and no message is shown.
                if (database != null)
                {
                    // Notes view collections are 1-based, which is why rowCount and i both start
                    // at 1 below.
                    Domino.NotesViewEntryCollection notesViewCollection = database.GetView(viewname).AllEntries;
                    // The bar's range is set to the entry count only for views of more than 100
                    // entries; smaller views keep whatever range the bar already had.
                    if (notesViewCollection.Count > 100)
                    {
                        // Invoke runs the block on the UI thread and waits for it to finish, so
                        // the new range is in place before the loop sets its first Value.
                        MigrationPB.Invoke(new MethodInvoker(() =>
                        {
                            // Value is set to 0 first, so a bar left full by an earlier export
                            // starts empty for this one.
                            MigrationPB.Value = 0;
                            MigrationPB.Minimum = 0;
                            // Maximum is the full view size, not count. With a 150-entry view
                            // capped at 30, the bar stops at 30 of 150.
                            MigrationPB.Maximum = notesViewCollection.Count;
                            // Step is set here, but the loop assigns Value directly from rowCount
                            // and never steps the bar.
                            MigrationPB.Step = 1;
                        }));
                    }
                    // The header line is written once, before any entry. The column order built
                    // inside the loop must stay in step with it.
                    if (outputformat == PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(3138))
                    {
                        // writer is a form field rather than a local, so the same stream stays
                        // open across every iteration and is reached again for Close after the
                        // loop. This constructor overwrites any existing file at Viewpath rather
                        // than appending to it.
                        writer = new System.IO.StreamWriter(Viewpath);
                        textLine = PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(3148);
                        // The header ends with Environment.NewLine, the same ending each row gets,
                        // so the file holds one line per record.
                        textLine += System.Environment.NewLine;
                        writer.Write(textLine);
                    }
                    // When SoftwareAs matches this entry, at most 30 entries are converted. A view
                    // of 45 gives count 30; a view of 12 gives 12.
                    if (SoftwareAs == PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(4586))
                    {
                        // The cap is checked against the full view size, and the loop walks
                        // entries from index 1 upward, so the entries kept are always the first
                        // ones in view order.
                        if (notesViewCollection.Count > 30)
                            count = 30;
                        else
                            count = notesViewCollection.Count;
                    }
                    else
                    {
                        // Without the match every entry is visited. An empty view gives count 0
                        // and the loop body never runs, but in text format the header is still
                        // written and the file closed.
                        count = notesViewCollection.Count;
                    }
                    // loaded_message_count records the whole view even when count is capped. The
                    // summary can then show 45 loaded against at most 30 saved.
                    currentLogProgress.loaded_message_count = notesViewCollection.Count;
                    // This method can run off the UI thread. In that case the row is added to the
                    // list through Invoke; on the UI thread it is added directly.
                    if (MigrationPB.InvokeRequired == true)
                    {
                        // Invoke blocks this thread until AddSummaryRow has run on the UI thread,
                        // so the later RefreshObject calls run only after that call has returned.
                        MigrationPB.Invoke(new MethodInvoker(AddSummaryRow));
                    }
                    else
                    {
                        // On the direct path a row is added only when currentLogProgress is set.
                        if (currentLogProgress != null)
                        {
                            this.utmSummary.AddObject(currentLogProgress);
                            this.utmSummary.RefreshObject(currentLogProgress);
                            // GetItemCount() - 1 is the index of the last row. With 5 rows the
                            // list scrolls to index 4.
                            this.utmSummary.EnsureVisible(this.utmSummary.GetItemCount() - 1);
                        }
                    }
                    // rowCount and i advance together. rowCount is used as the entry index, the
                    // progress value and the suffix that keeps output and temp names distinct.
                    int rowCount = 1;
                    // i only counts passes. rowCount carries the entry index, and i is not read
                    // after the loop.
                    int i;
                    // The bound is inclusive, so count 30 gives the passes i = 1 through 30,
                    // thirty in all.
                    for (i = 1; (i <= count); i = (i + 1))
                    {
                        // subject is reset to empty at the start of each pass, so a previous
                        // entry's subject never reaches this entry's body.
                        string subject = "";
                        try
                        {
                            // Each entry runs inside its own try, so one bad document only costs
                            // that entry and the loop continues with the next.
                            Domino.NotesViewEntry notesViewEntry = notesViewCollection.GetNthEntry(rowCount);
                            // Each field starts as an empty string. Every contact branch tests for
                            // emptiness before setting a property, so an item that was never read
                            // is treated the same as a blank one.
                            string nickname = "";
                            string companyName = "";
                            string jobTitle = "";
                            string department = "";
                            string homeAddress = "";
                            string notes = "";
                            string extra1 = "";
                            string extra2 = "";
                            string spouseName = "";
                            string children = "";
                            string businessPhone = "";
                            string businessFax = "";
                            string carPhone = "";
                            string businessPhone2 = "";
                            string homePhone = "";
                            string homeFax = "";
                            string homePage = "";
                            string workPostalCode = "";
                            string workCountry = "";
                            string homePostalCode = "";
                            string homeCountry = "";
                            string birthday = "";
                            string emailDisplayName = "";
                            string emailAddress = "";
                            string FullName = "";
                            string extra3 = "";
                            string ttyPhone = "";
                            string extra4 = "";
                            string extra5 = "";
                            string pager = "";
                            string anniversary = "";
                            string extra6 = "";
                            string extra7 = "";
                            string extra8 = "";
                            string extra9 = "";
                            string initials = "";
                            string surname = "";
                            string extra10 = "";
                            string workStreet = "";
                            string workCity = "";
                            string workState = "";
                            string homeStreet = "";
                            string homeCity = "";
                            string homeState = "";
                            string firstName = "";
                            string middleInitial = "";
                            string lastName = "";
                            string homeAddress2 = "";
                            string extra11 = "";
                            string extra12 = "";
                            string otherAddress = "";
                            string workAddress = "";
                            string extra13 = "";
                            string AttachmentFileName = "";
                            // The document is fetched once per entry and then reused for every
                            // item read and for the attachment scan in the contact branches.
                            Domino.NotesDocument notesDocument = notesViewEntry.Document;
                            if (notesViewEntry != null)
                            {
                                // A failed item read leaves the fields read before it filled and
                                // the rest empty. The entry is still written with what was
                                // gathered.
                                try
                                {
                                    // Every item goes through JoinValues to become a single
                                    // string. Adding a field therefore means a new local, a read
                                    // in this block, and a place in the text row and in each
                                    // contact branch.
                                    subject = JoinValues(notesDocument.GetItemValue(PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(3024)));
                                    // Every edition except the one matching entry 1870 gets
                                    // demoContenetText prepended. The subject later replaces the
                                    // contact body, so the prefix shows up there.
                                    if (SoftwareAs != PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(1870))
                                    {
                                        // The prefix is added before any output is built. The text
                                        // row does not include subject, so the prefix appears only
                                        // in the contact formats.
                                        subject = demoContenetText + subject;
                                    }
                                    // All reads share one try, so their order decides which fields
                                    // survive a failure. If the read for jobTitle throws, nickname
                                    // and companyName keep their values and jobTitle and every
                                    // later field stay empty.
                                    nickname = JoinValues(notesDocument.GetItemValue(PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(4598)));
                                    companyName = JoinValues(notesDocument.GetItemValue(PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(4620)));
                                    jobTitle = JoinValues(notesDocument.GetItemValue(PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(4646)));
                                    department = JoinValues(notesDocument.GetItemValue(PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(4666)));
                                    homeAddress = JoinValues(notesDocument.GetItemValue(PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(2874)));
                                    // notes becomes the contact body only when subject is empty,
                                    // because the subject assignment comes last in each contact
                                    // branch.
                                    notes = JoinValues(notesDocument.GetItemValue(PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(4690)));
                                    extra1 = JoinValues(notesDocument.GetItemValue(PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(4708)));
                                    extra2 = JoinValues(notesDocument.GetItemValue(PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(4730)));
                                    spouseName = JoinValues(notesDocument.GetItemValue(PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(4748)));
                                    children = JoinValues(notesDocument.GetItemValue(PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(4764)));
                                    businessPhone = JoinValues(notesDocument.GetItemValue(PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(4784)));
                                    businessFax = JoinValues(notesDocument.GetItemValue(PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(4822)));
                                    carPhone = JoinValues(notesDocument.GetItemValue(PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(4866)));
                                    businessPhone2 = JoinValues(notesDocument.GetItemValue(PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(4900)));
                                    homePhone = JoinValues(notesDocument.GetItemValue(PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(4930)));
                                    homeFax = JoinValues(notesDocument.GetItemValue(PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(4956)));
                                    homePage = JoinValues(notesDocument.GetItemValue(PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(4996)));
                                    workPostalCode = JoinValues(notesDocument.GetItemValue(PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(5014)));
                                    workCountry = JoinValues(notesDocument.GetItemValue(PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(5036)));
                                    homePostalCode = JoinValues(notesDocument.GetItemValue(PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(5066)));
                                    homeCountry = JoinValues(notesDocument.GetItemValue(PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(5076)));
                                    // birthday is kept as raw text here. Only the contact branches
                                    // parse it; the text row writes it unchanged.
                                    birthday = JoinValues(notesDocument.GetItemValue(PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(5094)));
                                    emailDisplayName = JoinValues(notesDocument.GetItemValue(PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(5114)));
                                    emailAddress = JoinValues(notesDocument.GetItemValue(PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(5126)));
                                    // FullName is also shown in the status line for the text and
                                    // PST formats, and it is the first choice for the MSG and
                                    // vCard file name.
                                    FullName = JoinValues(notesDocument.GetItemValue(PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(5152)));
                                    extra3 = JoinValues(notesDocument.GetItemValue(PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(5172)));
                                    ttyPhone = JoinValues(notesDocument.GetItemValue(PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(5206)));
                                    extra4 = JoinValues(notesDocument.GetItemValue(PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(5230)));
                                    extra5 = JoinValues(notesDocument.GetItemValue(PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(5254)));
                                    pager = JoinValues(notesDocument.GetItemValue(PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(5278)));
                                    anniversary = JoinValues(notesDocument.GetItemValue(PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(5300)));
                                    extra6 = JoinValues(notesDocument.GetItemValue(PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(5326)));
                                    extra7 = JoinValues(notesDocument.GetItemValue(PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(5360)));
                                    extra8 = JoinValues(notesDocument.GetItemValue(PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(5384)));
                                    extra9 = JoinValues(notesDocument.GetItemValue(PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(5408)));
                                    initials = JoinValues(notesDocument.GetItemValue(PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(5442)));
                                    surname = JoinValues(notesDocument.GetItemValue(PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(5456)));
                                    extra10 = JoinValues(notesDocument.GetItemValue(PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(5472)));
                                    workStreet = JoinValues(notesDocument.GetItemValue(PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(5496)));
                                    workCity = JoinValues(notesDocument.GetItemValue(PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(5538)));
                                    workState = JoinValues(notesDocument.GetItemValue(PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(5562)));
                                    homeStreet = JoinValues(notesDocument.GetItemValue(PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(5588)));
                                    homeCity = JoinValues(notesDocument.GetItemValue(PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(5618)));
                                    homeState = JoinValues(notesDocument.GetItemValue(PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(5630)));
                                    firstName = JoinValues(notesDocument.GetItemValue(PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(5644)));
                                    middleInitial = JoinValues(notesDocument.GetItemValue(PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(5666)));
                                    lastName = JoinValues(notesDocument.GetItemValue(PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(5696)));
                                    homeAddress2 = JoinValues(notesDocument.GetItemValue(PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(5716)));
                                    extra11 = JoinValues(notesDocument.GetItemValue(PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(5742)));
                                    extra12 = JoinValues(notesDocument.GetItemValue(PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(5768)));
                                    otherAddress = JoinValues(notesDocument.GetItemValue(PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(5810)));
                                    workAddress = JoinValues(notesDocument.GetItemValue(PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(5844)));
                                    extra13 = JoinValues(notesDocument.GetItemValue(PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(5878)));
                                    // AttachmentFileName starts empty for each entry. It collects
                                    // names only in the contact branches, each name followed by
                                    // entry 3050.
                                    AttachmentFileName = "";
                                }
                                catch (Exception ex1)
                                {

                                }
                            }
                            // The extraN fields reach only this text row; the contact formats
                            // below do not map them.
                            if (outputformat == PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(3138))
                            {
                                // Each row has 53 fields joined by 52 separators and is wrapped at
                                // both ends by entry 5908. Values are written as read, without
                                // escaping.
                                string separator = PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(5914);
                                // textLine is rebuilt from scratch here, replacing the header or
                                // the previous row it held.
                                textLine = PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(5908) + nickname + separator + companyName + separator + jobTitle + separator + department + separator + homeAddress + separator + notes + separator + extra1 + separator + extra2 + separator + spouseName + separator + children + separator
                                    + businessPhone + separator + businessFax + separator + carPhone + separator + businessPhone2 + separator + homePhone + separator + homeFax + separator + homePage + separator + workPostalCode + separator + workCountry + separator + homePostalCode + separator
                                    + homeCountry + separator + birthday + separator + emailDisplayName + separator + emailAddress + separator + FullName + separator + extra3 + separator + ttyPhone + separator + extra4 + separator + extra5 + separator + pager + separator + anniversary + separator
                                    + extra6 + separator + extra7 + separator + extra8 + separator + extra9 + separator + initials + separator + surname + separator + extra10 + separator + workStreet + separator + workCity + separator + workState + separator + homeStreet + separator
                                    + homeCity + separator + homeState + separator + firstName + separator + middleInitial + separator + lastName + separator + homeAddress2 + separator + extra11 + separator + extra12 + separator + otherAddress + separator + workAddress + separator
                                    + extra13 + PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(5908);
                                // A row is written only when the entry got this far without
                                // throwing. The file ends up with the header plus one row per
                                // entry that did not fail.
                                textLine += System.Environment.NewLine;
                                // The writer is closed only after the loop, so rows accumulate in
                                // one open stream for the whole export.
                                writer.Write(textLine);
                                // The lambda captures rowCount. Invoke waits for the UI thread, so
                                // the label shows this entry's number before the increment at the
                                // end of the pass.
                                MigrationStatus.Invoke(new MethodInvoker(() => { MigrationStatus.Text = PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(43752) + rowCount.ToString() + PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(43786) + FullName; }));
                            }
                            else if (outputformat == PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(1990))
                            {
                                // Only non-empty values are assigned, so an empty Notes field
                                // leaves the MAPI property unset instead of setting it to an empty
                                // string.
                                MapiContact contact = new MapiContact();
                                // A new MapiContact is made for each entry, so no property from an
                                // earlier contact carries over.
                                if (nickname != "") contact.NameInfo.Nickname = nickname;
                                if (companyName != "") contact.ProfessionalInfo.CompanyName = companyName;
                                if (jobTitle != "") contact.ProfessionalInfo.Title = jobTitle;
                                if (department != "") contact.ProfessionalInfo.DepartmentName = department;
                                if (homeAddress != "") contact.PhysicalAddresses.HomeAddress.Address = homeAddress;
                                if (notes != "") contact.Body = notes;
                                if (spouseName != "") contact.PersonalInfo.SpouseName = spouseName;
                                // The split keeps the spaces around the commas: "Ann, Bo" becomes
                                // "Ann" and " Bo".
                                if (children != "") contact.PersonalInfo.Children = children.Split(new char[] { ',' });
                                // Phone numbers go under Telephones, while the two fax numbers
                                // below go under ElectronicAddresses.
                                if (businessPhone != "") contact.Telephones.BusinessTelephoneNumber = businessPhone;
                                if (businessFax != "") contact.ElectronicAddresses.BusinessFax.FaxNumber = businessFax;
                                if (carPhone != "") contact.Telephones.CarTelephoneNumber = carPhone;
                                if (businessPhone2 != "") contact.Telephones.Business2TelephoneNumber = businessPhone2;
                                if (homePhone != "") contact.Telephones.HomeTelephoneNumber = homePhone;
                                if (homeFax != "") contact.ElectronicAddresses.HomeFax.FaxNumber = homeFax;
                                if (homePage != "") contact.PersonalInfo.PersonalHomePage = homePage;
                                if (workPostalCode != "") contact.PhysicalAddresses.WorkAddress.PostalCode = workPostalCode;
                                if (workCountry != "") contact.PhysicalAddresses.WorkAddress.Country = workCountry;
                                if (homePostalCode != "") contact.PhysicalAddresses.HomeAddress.PostalCode = homePostalCode;
                                if (homeCountry != "") contact.PhysicalAddresses.HomeAddress.Country = homeCountry;
                                // DateTime.TryParse uses the current culture. Text it cannot read
                                // leaves that date unset and the contact is still added.
                                if (birthday != "" && DateTime.TryParse(birthday, out DateTime birthdayDate)) contact.Events.Birthday = birthdayDate;
                                // Only Email1 is filled, so each contact gets at most one address
                                // from this view.
                                if (emailDisplayName != "") contact.ElectronicAddresses.Email1.DisplayName = emailDisplayName;
                                if (emailAddress != "") contact.ElectronicAddresses.Email1.EmailAddress = emailAddress;
                                // This value is overwritten further down when firstName is
                                // non-empty. For FullName "Ann Lee" and firstName "Ann", GivenName
                                // ends up "Ann".
                                if (FullName != "") contact.NameInfo.GivenName = FullName;
                                // ttyPhone and pager have no competing field later on, so any
                                // non-empty value is kept.
                                if (ttyPhone != "") contact.Telephones.TtyTddPhoneNumber = ttyPhone;
                                if (pager != "") contact.Telephones.PagerTelephoneNumber = pager;
                                // This follows the same parse rule as birthday. Text with no time
                                // part parses to midnight of that day.
                                if (anniversary != "" && DateTime.TryParse(anniversary, out DateTime anniversaryDate)) contact.Events.WeddingAnniversary = anniversaryDate;
                                // A non-empty middleInitial set further down replaces this value.
                                if (initials != "") contact.NameInfo.Initials = initials;
                                if (surname != "") contact.NameInfo.Surname = surname;
                                if (workStreet != "") contact.PhysicalAddresses.WorkAddress.Street = workStreet;
                                if (workCity != "") contact.PhysicalAddresses.WorkAddress.City = workCity;
                                if (workState != "") contact.PhysicalAddresses.WorkAddress.StateOrProvince = workState;
                                if (homeStreet != "") contact.PhysicalAddresses.HomeAddress.Street = homeStreet;
                                if (homeCity != "") contact.PhysicalAddresses.HomeAddress.City = homeCity;
                                if (homeState != "") contact.PhysicalAddresses.HomeAddress.StateOrProvince = homeState;
                                // Later assignments win. firstName replaces FullName,
                                // middleInitial replaces initials, lastName replaces surname, and
                                // homeAddress2 replaces homeAddress, whenever the later value is
                                // non-empty.
                                if (firstName != "") contact.NameInfo.GivenName = firstName;
                                if (middleInitial != "") contact.NameInfo.Initials = middleInitial;
                                if (lastName != "") contact.NameInfo.Surname = lastName;
                                // For homeAddress "A" and homeAddress2 "B", the home address ends
                                // up "B". For homeAddress "A" and an empty homeAddress2, it stays
                                // "A".
                                if (homeAddress2 != "") contact.PhysicalAddresses.HomeAddress.Address = homeAddress2;
                                // otherAddress and workAddress have no earlier competitor for the
                                // same property, so they are set whenever non-empty.
                                if (otherAddress != "") contact.PhysicalAddresses.OtherAddress.Address = otherAddress;
                                if (workAddress != "") contact.PhysicalAddresses.WorkAddress.Address = workAddress;
                                // This comes after notes, so a non-empty subject replaces the
                                // notes text as the body.
                                if (subject != "") contact.Body = subject;
                                // Only items named by entry 3036 are treated as attachments, and
                                // only their first value is used as the attachment name.
                                if (notesDocument.HasEmbedded == true)
                                {
                                    // Items comes back untyped and is cast to an array here.
                                    // foreach then casts each element to NotesItem.
                                    object[] notesItems = (object[])notesDocument.Items;
                                    // Every item of the document is scanned, not only the embedded
                                    // ones. The name test below picks the attachment items.
                                    foreach (Domino.NotesItem item in notesItems)
                                    {
                                        // String Equals is an ordinal, case-sensitive comparison,
                                        // so only an exact match on the item name counts.
                                        if (item.Name.Equals(PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(3036)) == true)
                                        {
                                            // Values is cast to an array and only index 0 is read,
                                            // so an item holding several names contributes only
                                            // its first.
                                            object[] values = (object[])item.Values;
                                            AttachmentFileName = AttachmentFileName + values[0].ToString() + PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(3050);
                                            // Each entry extracts into its own folder named after
                                            // rowCount. Same-named attachments from different
                                            // entries therefore do not overwrite each other on
                                            // disk.
                                            string path = tempPath + rowCount.ToString();
                                            // CreateDirectory does nothing when the folder already
                                            // exists, so all attachments of one entry share the
                                            // same rowCount folder.
                                            Directory.CreateDirectory(path);
                                            // GetFileName removes any directory part from the
                                            // stored name, so the file lands directly in this
                                            // entry's folder.
                                            string file = path + PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(2040) + System.IO.Path.GetFileName(values[0].ToString());
                                            // Extraction runs outside the inner try. A failure
                                            // here ends the whole entry rather than just this
                                            // attachment.
                                            notesDocument.GetAttachment(values[0].ToString()).ExtractFile(file);
                                            // An attachment that cannot be read back is dropped
                                            // silently and the contact is still saved without it.
                                            // The extracted file stays in the temp folder.
                                            try
                                            {
                                                // The attachment is added under the full extracted
                                                // path as its name, with its bytes read back from
                                                // disk.
                                                contact.Attachments.Add(file, File.ReadAllBytes(file));
                                            }
                                            catch
                                            {
                                            }
                                        }
                                    }
                                }
                                // The contact goes into the PST opened elsewhere; nothing is
                                // written to outputFolder for this format.
                                currentFolderInfo.AddMapiMessageItem(contact);
                                // As in the text branch, the status shows the entry number and
                                // FullName. No file path exists to show for this format.
                                MigrationStatus.Invoke(new MethodInvoker(() => MigrationStatus.Text = PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(43752) + rowCount.ToString() + PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(43786) + FullName));
                            }
                            else if (outputformat == PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(3056))
                            {
                                // The file name falls back to firstName when FullName is empty.
                                // When both are empty, the name part is empty and the rowCount
                                // suffix alone tells files apart.
                                string contactName = FullName;
                                // An empty FullName is the only trigger for the fallback. A
                                // FullName of spaces is kept as the name.
                                if (contactName == "")
                                {
                                    contactName = firstName;
                                }
                                // The name is cleaned before it goes into the path, so the
                                // 250-character check below measures the cleaned name.
                                contactName = RemoveSpecialCharacters(contactName);
                                // The rowCount suffix keeps two contacts with the same name from
                                // overwriting each other. Two "Ann Lee" entries at rows 3 and 9
                                // get different files.
                                string msgpath = outputFolder + PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(2040) + contactName + PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(3066) + rowCount.ToString() + PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(3072);
                                // Over 250 characters, at most the first 50 characters of the
                                // cleaned name are kept and the rest of the path is rebuilt unchanged.
                                if (msgpath.Length > 250)
                                {
                                    // Math.Min keeps Substring inside the name. A 20-character
                                    // name keeps all 20, and a 300-character name keeps 50.
                                    msgpath = outputFolder + PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(2040) + contactName.Substring(0, Math.Min(50, contactName.Length)) + PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(3066) + rowCount.ToString() + PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(3072);
                                }
                                // The field mapping and attachment handling match the PST branch,
                                // including the order in which later fields overwrite earlier
                                // ones.
                                MapiContact contact = new MapiContact();
                                if (nickname != "") contact.NameInfo.Nickname = nickname;
                                if (companyName != "") contact.ProfessionalInfo.CompanyName = companyName;
                                if (jobTitle != "") contact.ProfessionalInfo.Title = jobTitle;
                                if (department != "") contact.ProfessionalInfo.DepartmentName = department;
                                if (homeAddress != "") contact.PhysicalAddresses.HomeAddress.Address = homeAddress;
                                if (notes != "") contact.Body = notes;
                                if (spouseName != "") contact.PersonalInfo.SpouseName = spouseName;
                                if (children != "") contact.PersonalInfo.Children = children.Split(new char[] { ',' });
                                if (businessPhone != "") contact.Telephones.BusinessTelephoneNumber = businessPhone;
                                if (businessFax != "") contact.ElectronicAddresses.BusinessFax.FaxNumber = businessFax;
                                if (carPhone != "") contact.Telephones.CarTelephoneNumber = carPhone;
                                if (businessPhone2 != "") contact.Telephones.Business2TelephoneNumber = businessPhone2;
                                if (homePhone != "") contact.Telephones.HomeTelephoneNumber = homePhone;
                                if (homeFax != "") contact.ElectronicAddresses.HomeFax.FaxNumber = homeFax;
                                if (homePage != "") contact.PersonalInfo.PersonalHomePage = homePage;
                                if (workPostalCode != "") contact.PhysicalAddresses.WorkAddress.PostalCode = workPostalCode;
                                if (workCountry != "") contact.PhysicalAddresses.WorkAddress.Country = workCountry;
                                if (homePostalCode != "") contact.PhysicalAddresses.HomeAddress.PostalCode = homePostalCode;
                                if (homeCountry != "") contact.PhysicalAddresses.HomeAddress.Country = homeCountry;
                                // The birthday and anniversary parse here and in the vCard branch
                                // follow the same culture rule as the PST branch.
                                if (birthday != "" && DateTime.TryParse(birthday, out DateTime birthdayDate)) contact.Events.Birthday = birthdayDate;
                                if (emailDisplayName != "") contact.ElectronicAddresses.Email1.DisplayName = emailDisplayName;
                                if (emailAddress != "") contact.ElectronicAddresses.Email1.EmailAddress = emailAddress;
                                if (FullName != "") contact.NameInfo.GivenName = FullName;
                                if (ttyPhone != "") contact.Telephones.TtyTddPhoneNumber = ttyPhone;
                                if (pager != "") contact.Telephones.PagerTelephoneNumber = pager;
                                if (anniversary != "" && DateTime.TryParse(anniversary, out DateTime anniversaryDate)) contact.Events.WeddingAnniversary = anniversaryDate;
                                if (initials != "") contact.NameInfo.Initials = initials;
                                if (surname != "") contact.NameInfo.Surname = surname;
                                if (workStreet != "") contact.PhysicalAddresses.WorkAddress.Street = workStreet;
                                if (workCity != "") contact.PhysicalAddresses.WorkAddress.City = workCity;
                                if (workState != "") contact.PhysicalAddresses.WorkAddress.StateOrProvince = workState;
                                if (homeStreet != "") contact.PhysicalAddresses.HomeAddress.Street = homeStreet;
                                if (homeCity != "") contact.PhysicalAddresses.HomeAddress.City = homeCity;
                                if (homeState != "") contact.PhysicalAddresses.HomeAddress.StateOrProvince = homeState;
                                if (firstName != "") contact.NameInfo.GivenName = firstName;
                                if (middleInitial != "") contact.NameInfo.Initials = middleInitial;
                                if (lastName != "") contact.NameInfo.Surname = lastName;
                                if (homeAddress2 != "") contact.PhysicalAddresses.HomeAddress.Address = homeAddress2;
                                if (otherAddress != "") contact.PhysicalAddresses.OtherAddress.Address = otherAddress;
                                if (workAddress != "") contact.PhysicalAddresses.WorkAddress.Address = workAddress;
                                if (subject != "") contact.Body = subject;
                                // Attachments are extracted into the same tempPath folders
                                // numbered by rowCount as in the PST branch.
                                if (notesDocument.HasEmbedded == true)
                                {
                                    object[] notesItems = (object[])notesDocument.Items;
                                    foreach (Domino.NotesItem item in notesItems)
                                    {
                                        if (item.Name.Equals(PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(3036)) == true)
                                        {
                                            object[] values = (object[])item.Values;
                                            AttachmentFileName = AttachmentFileName + values[0].ToString() + PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(3050);
                                            string path = tempPath + rowCount.ToString();
                                            Directory.CreateDirectory(path);
                                            string file = path + PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(2040) + System.IO.Path.GetFileName(values[0].ToString());
                                            // As in the PST branch, a failed extraction throws out
                                            // of the entry, so this contact is neither saved nor
                                            // counted.
                                            notesDocument.GetAttachment(values[0].ToString()).ExtractFile(file);
                                            try
                                            {
                                                contact.Attachments.Add(file, File.ReadAllBytes(file));
                                            }
                                            catch
                                            {
                                            }
                                        }
                                    }
                                }
                                // Save writes to msgpath directly, so an existing file with the
                                // same name is replaced.
                                contact.Save(msgpath, ContactSaveFormat.Msg);
                                // Here the status shows the written path instead of FullName, so
                                // the user can see which file each entry became.
                                MigrationStatus.Invoke(new MethodInvoker(() => MigrationStatus.Text = PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(43752) + rowCount.ToString() + PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(43786) + msgpath));
                            }
                            else if (outputformat == PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(5924))
                            {
                                // The name fallback and cleaning repeat the MSG branch, so both
                                // formats give the same base name for an entry.
                                string contactName = FullName;
                                if (contactName == "")
                                {
                                    contactName = firstName;
                                }
                                contactName = RemoveSpecialCharacters(contactName);
                                // Same naming rules as the MSG branch; only the extension entry
                                // differs.
                                string msgpath = outputFolder + PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(2040) + contactName + PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(3066) + rowCount.ToString() + PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(5934);
                                // The limit and the 50-character trim are the same as for MSG,
                                // applied to the path with this branch's extension.
                                if (msgpath.Length > 250)
                                {
                                    msgpath = outputFolder + PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(2040) + contactName.Substring(0, Math.Min(50, contactName.Length)) + PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(3066) + rowCount.ToString() + PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(5934);
                                }
                                // The mapping repeats the PST branch, so changes to the field
                                // rules belong in all three contact branches.
                                MapiContact contact = new MapiContact();
                                // The field rules from here on are a copy of the MSG branch, and
                                // they differ from it only in the save format at the end.
                                if (nickname != "") contact.NameInfo.Nickname = nickname;
                                if (companyName != "") contact.ProfessionalInfo.CompanyName = companyName;
                                if (jobTitle != "") contact.ProfessionalInfo.Title = jobTitle;
                                if (department != "") contact.ProfessionalInfo.DepartmentName = department;
                                if (homeAddress != "") contact.PhysicalAddresses.HomeAddress.Address = homeAddress;
                                if (notes != "") contact.Body = notes;
                                if (spouseName != "") contact.PersonalInfo.SpouseName = spouseName;
                                if (children != "") contact.PersonalInfo.Children = children.Split(new char[] { ',' });
                                if (businessPhone != "") contact.Telephones.BusinessTelephoneNumber = businessPhone;
                                if (businessFax != "") contact.ElectronicAddresses.BusinessFax.FaxNumber = businessFax;
                                if (carPhone != "") contact.Telephones.CarTelephoneNumber = carPhone;
                                if (businessPhone2 != "") contact.Telephones.Business2TelephoneNumber = businessPhone2;
                                if (homePhone != "") contact.Telephones.HomeTelephoneNumber = homePhone;
                                if (homeFax != "") contact.ElectronicAddresses.HomeFax.FaxNumber = homeFax;
                                if (homePage != "") contact.PersonalInfo.PersonalHomePage = homePage;
                                if (workPostalCode != "") contact.PhysicalAddresses.WorkAddress.PostalCode = workPostalCode;
                                if (workCountry != "") contact.PhysicalAddresses.WorkAddress.Country = workCountry;
                                if (homePostalCode != "") contact.PhysicalAddresses.HomeAddress.PostalCode = homePostalCode;
                                if (homeCountry != "") contact.PhysicalAddresses.HomeAddress.Country = homeCountry;
                                if (birthday != "" && DateTime.TryParse(birthday, out DateTime birthdayDate)) contact.Events.Birthday = birthdayDate;
                                if (emailDisplayName != "") contact.ElectronicAddresses.Email1.DisplayName = emailDisplayName;
                                if (emailAddress != "") contact.ElectronicAddresses.Email1.EmailAddress = emailAddress;
                                if (FullName != "") contact.NameInfo.GivenName = FullName;
                                if (ttyPhone != "") contact.Telephones.TtyTddPhoneNumber = ttyPhone;
                                if (pager != "") contact.Telephones.PagerTelephoneNumber = pager;
                                if (anniversary != "" && DateTime.TryParse(anniversary, out DateTime anniversaryDate)) contact.Events.WeddingAnniversary = anniversaryDate;
                                if (initials != "") contact.NameInfo.Initials = initials;
                                if (surname != "") contact.NameInfo.Surname = surname;
                                if (workStreet != "") contact.PhysicalAddresses.WorkAddress.Street = workStreet;
                                if (workCity != "") contact.PhysicalAddresses.WorkAddress.City = workCity;
                                if (workState != "") contact.PhysicalAddresses.WorkAddress.StateOrProvince = workState;
                                if (homeStreet != "") contact.PhysicalAddresses.HomeAddress.Street = homeStreet;
                                if (homeCity != "") contact.PhysicalAddresses.HomeAddress.City = homeCity;
                                if (homeState != "") contact.PhysicalAddresses.HomeAddress.StateOrProvince = homeState;
                                if (firstName != "") contact.NameInfo.GivenName = firstName;
                                if (middleInitial != "") contact.NameInfo.Initials = middleInitial;
                                if (lastName != "") contact.NameInfo.Surname = lastName;
                                if (homeAddress2 != "") contact.PhysicalAddresses.HomeAddress.Address = homeAddress2;
                                if (otherAddress != "") contact.PhysicalAddresses.OtherAddress.Address = otherAddress;
                                if (workAddress != "") contact.PhysicalAddresses.WorkAddress.Address = workAddress;
                                if (subject != "") contact.Body = subject;
                                // The attachment scan is the same as in the other contact
                                // branches, including the per-entry folder under tempPath.
                                if (notesDocument.HasEmbedded == true)
                                {
                                    object[] notesItems = (object[])notesDocument.Items;
                                    foreach (Domino.NotesItem item in notesItems)
                                    {
                                        if (item.Name.Equals(PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(3036)) == true)
                                        {
                                            object[] values = (object[])item.Values;
                                            AttachmentFileName = AttachmentFileName + values[0].ToString() + PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(3050);
                                            string path = tempPath + rowCount.ToString();
                                            Directory.CreateDirectory(path);
                                            string file = path + PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(2040) + System.IO.Path.GetFileName(values[0].ToString());
                                            notesDocument.GetAttachment(values[0].ToString()).ExtractFile(file);
                                            try
                                            {
                                                contact.Attachments.Add(file, File.ReadAllBytes(file));
                                            }
                                            catch
                                            {
                                            }
                                        }
                                    }
                                }
                                // The same MapiContact is written in vCard form here instead of
                                // MSG.
                                contact.Save(msgpath, ContactSaveFormat.VCard);
                                // As in the MSG branch, the status shows the path written for this
                                // entry.
                                MigrationStatus.Invoke(new MethodInvoker(() => MigrationStatus.Text = PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(43752) + rowCount.ToString() + PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(43786) + msgpath));
                            }
                            // This count sits outside the format branches, so it rises for every
                            // entry that gets here without throwing, whatever outputformat holds.
                            currentLogProgress.saved_message_count++;
                            // The progress value is rowCount. That stays within the bar's range
                            // only when the range was set above or already covers count.
                            if (MigrationPB.InvokeRequired == true)
                            {
                                // The bar value and the summary refresh go to the UI thread in one
                                // Invoke call, so they stay in step for each entry.
                                MigrationPB.Invoke(new MethodInvoker(() => { MigrationPB.Value = rowCount; if (currentLogProgress != null) { utmSummary.RefreshObject(currentLogProgress); } }));
                            }
                            else
                            {
                                // On this path the method already runs on the UI thread, so the
                                // bar is set directly.
                                MigrationPB.Value = rowCount;
                                // The list row is refreshed on both paths, matching the add
                                // above.
                                if (currentLogProgress != null)
                                {
                                    // Refreshing redraws the row so it shows the updated
                                    // saved_message_count.
                                    this.utmSummary.RefreshObject(currentLogProgress);
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            // The message box blocks the loop until it is closed, so every failing
                            // entry pauses the export once.
                            MessageBox.Show(ex.Message);
                        }
                        // This runs after both success and failure, so a failed entry still uses
                        // up its index and its suffix number.
                        rowCount = rowCount + 1;
                    }
                    // The writer exists only for the text format. For the other formats, closing
                    // it here would touch a writer this method never opened.
                    if (outputformat == PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(3138))
                    {
                        // Close flushes the rows still buffered in the writer to disk. Until this
                        // point the file may not yet hold every row written in the loop.
                        writer.Close();
                    }
                }
            }
            catch (Exception ex)
            {
                // Anything outside the per-entry try lands here. Examples are a missing view or a
                // failure opening the text file. The export then stops with a message and leaves
                // the writer as it was.
                MessageBox.Show(ex.Message);
            }
        }
    }
}
