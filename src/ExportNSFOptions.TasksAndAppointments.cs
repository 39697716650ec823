/*
 * Reads the entries of a named Notes view from the open database and rebuilds each one as an
 * Aspose MAPI task or calendar appointment. Each item is either added to the current PST folder or
 * saved as its own MSG file. Both methods run the same sequence: open the view, fix how many
 * entries to read, record the loaded count and show the summary row, then for each entry collect
 * fields, build and write one item, and update the status text and progress bar. They share form
 * state such as database, outputformat, outputFolder, tempPath, currentFolderInfo,
 * currentLogProgress and the controls MigrationPB, MigrationStatus and utmSummary. Per-item
 * failures are swallowed, while failures outside the per-item try end the run with a message box.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Aspose.Email;
using Domino;
using BrightIdeasSoftware;
using qDx5nZQrl3oSyQkEEo;

namespace ObriDex
{
    public partial class ExportNSFOptions : Form
    {
        /// <summary>
        /// Exports the entries of the named view as MapiTask items, either into the open PST
        /// through currentFolderInfo or as one MSG file per entry under outputFolder, depending
        /// on whether outputformat is the PST mode (1990) or the MSG mode (3056). Any other
        /// value of outputformat reads every entry but writes nothing.
        /// </summary>
        private void ExportViewTasks(string viewName)
        {
            NotesView notesView = null;
            NotesViewEntryCollection notesViewEntryCollection = null;

            // documentVal is how many entries the loop reads, counted from the first. With
            // SoftwareAs "UK_P" it equals the view's count; otherwise it is the count capped at
            // 30. A view of 45 entries gives 45 or 30, a view of 12 gives 12 either way, and an
            // empty view gives 0, so the loop body never runs.
            int documentVal = 0;

            // These hold the text of the current entry's items. An empty string means the item was
            // not found, and the date texts are parsed only when non-empty.
            string dueDateText = "";
            string startDateText = "";
            string subject = "";
            string locationText = "";
            string attachmentNames = "";


            try
            {
                // Without an open database the method returns at once: no counts are set, no
                // summary row is added and nothing is written.
                if (database != null)
                {
                    // The view is fetched by its name, and AllEntries is the collection that the
                    // loop reads by position with GetNthEntry.
                    notesView = database.GetView(viewName);
                    notesView.EntryCount.ToString();
                    notesViewEntryCollection = notesView.AllEntries;
                    notesViewEntryCollection.Count.ToString();

                    startDateText = "";
                    dueDateText = "";
                    subject = "";
                    locationText = "";
                    attachmentNames = "";



                    // This is an ordinary case-sensitive string comparison, so only the exact text
                    // "UK_P" lifts the 30-entry cap.
                    if (SoftwareAs != "UK_P")
                    {
                        if (notesViewEntryCollection.Count > 30)
                        {
                            documentVal = 30;
                        }
                        else
                        {
                            documentVal = notesViewEntryCollection.Count;
                        }
                    }
                    else
                    {
                        documentVal = notesViewEntryCollection.Count;
                    }


                    // loaded_message_count gets the full view count even when the loop is capped,
                    // so a capped run over a 45-entry view reports 45 loaded against at most 30
                    // saved.
                    currentLogProgress.loaded_message_count = notesViewEntryCollection.Count;
                    // Controls may only be touched on the thread that created them. Off that
                    // thread the work is handed to AddSummaryRow through Invoke instead of running the
                    // list calls below directly.
                    if (MigrationPB.InvokeRequired)
                    {
                        MethodInvoker v = AddSummaryRow;

                        MigrationPB.Invoke(v);
                    }
                    else
                    {
                        // On the UI thread the summary list gets the progress object as a new row,
                        // redraws it, and scrolls to the last row, whose index is the item count
                        // minus one.
                        if (currentLogProgress != null)
                        {
                            utmSummary.AddObject(currentLogProgress);
                            utmSummary.RefreshObject(currentLogProgress);
                            utmSummary.EnsureVisible(utmSummary.GetItemCount() - 1);
                        }
                    }



                    // rowCount starts at 1 because GetNthEntry numbers entries from 1. The same
                    // value names the entry in the status text, becomes the progress bar value,
                    // and is the suffix of both the temp subfolder and the MSG file name.
                    for (int rowCount = 1; rowCount <= documentVal; rowCount++)
                    {
                        // The loop below assigns a field only when its item is found, so every
                        // field is cleared per entry and a document lacking one keeps it empty.
                        attachmentNames = "";
                        subject = "";
                        startDateText = "";
                        dueDateText = "";
                        // This lookup and the reading of Items sit outside the per-entry try, so a
                        // failure here reaches the outer catch and ends the whole export rather
                        // than skipping one entry.
                        NotesViewEntry notesViewEntry = notesViewEntryCollection.GetNthEntry(rowCount);
                        NotesDocument notesDocument = notesViewEntry.Document;
                        // Every item of the document is visited and its name compared exactly. If
                        // a document held two items with the same name, the later one would
                        // overwrite the value taken from the earlier.
                        Array itemArray = (Array)notesDocument.Items;
                        for (int k = 0; k < itemArray.Length; k++)
                        {
                            NotesItem notesItem = (NotesItem)itemArray.GetValue(k);
                            if (notesItem.Name == "ChairPerson")
                            {
                                _ = notesItem.Text;
                            }

                            if (notesItem.Name == "Comments")
                            {
                                _ = notesItem.Text;
                            }

                            // Subject fills the task subject and, in MSG mode, the base of the
                            // file name.
                            if (notesItem.Name == "Subject")
                            {
                                subject = notesItem.Text;
                            }

                            // Dates are kept as text here and only turned into DateTime values
                            // when the task is built, so a value that fails to parse costs only
                            // that field.
                            if (notesItem.Name == "StartDate")
                            {
                                locationText = notesItem.Text;
                                startDateText = locationText;
                            }

                            if (notesItem.Name == "DueDateText")
                            {
                                dueDateText = notesItem.Text;
                            }

                            if (notesItem.Name == "Body")
                            {
                                _ = notesItem.Text;
                            }

                            if (notesItem.Name == "AppendText")
                            {
                                _ = notesItem.Text;
                            }

                            if (notesItem.Name == "AppendField")
                            {
                                _ = notesItem.Text;
                            }
                        }

                        // outputformat is compared exactly with the strings
                        // PMQfpWVqnlOEIHIHqT.a4RfjT6W0t returns for entries 1990 and 3056. When
                        // neither matches, the status text is not updated but the progress update
                        // after this chain still runs for the entry.
                        if (outputformat == PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(1990))
                        {
                            Aspose.Email.Mapi.MapiTask task = new Aspose.Email.Mapi.MapiTask();

                            if (task != null)
                            {
                                // This try covers building the task, extracting attachments and
                                // adding it to the folder. Anything thrown in it ends work on this
                                // entry only; the status and progress updates after it still run.
                                try
                                {
                                    task.Subject = subject;
                                    // Each date has its own try, so an unparsable start date does
                                    // not stop the due date from being set. DateTime.Parse reads
                                    // the text with the current culture, so the same text can
                                    // parse differently under different regional settings. When
                                    // parsing fails, that property of the task is simply not
                                    // assigned.
                                    try
                                    {
                                        if (startDateText != "")
                                        {
                                            task.StartDate = DateTime.Parse(startDateText);
                                        }
                                    }
                                    catch
                                    {

                                    }

                                    try
                                    {
                                        if (dueDateText != "")
                                        {
                                            task.DueDate = DateTime.Parse(dueDateText);
                                        }
                                    }
                                    catch
                                    {

                                    }


                                    // Attachments are only looked for when the document reports
                                    // embedded content; the items are then scanned a second time,
                                    // here as object[].
                                    if (notesDocument.HasEmbedded)
                                    {
                                        object[] items = (object[])notesDocument.Items;
                                        foreach (object item in items)
                                        {
                                            NotesItem notesitem = (NotesItem)item;
                                            // Attachments appear as items named by entry 3036.
                                            // values[0] holds the stored file name.
                                            if (notesitem.Name.Equals(PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(3036)))
                                            {
                                                // Only the first value of the attachment item is
                                                // used as the file name. The names are also gathered
                                                // in attachmentNames, each followed by ", ".
                                                object[] values = (object[])notesitem.Values;
                                                attachmentNames = attachmentNames + values[0].ToString() + ", ";
                                                values[0].ToString();
                                                // tempPath and rowCount are joined with no
                                                // separator, so tempPath needs its own trailing
                                                // separator for this to be a subfolder; then entry 7
                                                // extracts into a folder named 7 under tempPath.
                                                // CreateDirectory does nothing when the folder
                                                // already exists, so several attachments of one
                                                // entry share it.
                                                string userPath = tempPath + rowCount.ToString();
                                                System.IO.Directory.CreateDirectory(userPath);
                                                // Path.GetFileName drops any directory part of the
                                                // stored name, so the extracted file is placed in
                                                // userPath.
                                                string filename = userPath + "\\" + Path.GetFileName(values[0].ToString());
                                                ((NotesEmbeddedObject)notesDocument.GetAttachment(values[0].ToString())).ExtractFile(filename);
                                                // Only adding the bytes is guarded here; a failed
                                                // extraction above throws into the per-entry catch
                                                // and drops the whole task.
                                                try
                                                {
                                                    // The whole file is read into memory, and the full
                                                    // extracted path, not just the file name, is passed
                                                    // as the attachment's name.
                                                    task.Attachments.Add(filename, File.ReadAllBytes(filename));

                                                }
                                                catch
                                                {

                                                }

                                            }

                                        }
                                    }


                                    // Any failure before or during this call drops only the
                                    // current entry, which is then not counted as saved. The loop
                                    // moves on and the progress value still advances.
                                    currentFolderInfo.AddMapiMessageItem(task);
                                    // The count rises only when AddMapiMessageItem returns without
                                    // throwing, so saved_message_count counts items actually
                                    // handed to the PST folder.
                                    currentLogProgress.saved_message_count++;
                                }
                                catch
                                {

                                }
                            }

                            // Control.Invoke runs the delegate on the UI thread and waits for it,
                            // so rowCount and subject are read while they still hold this entry's
                            // values. This call is outside the per-entry try, so a failure here
                            // ends the export through the outer catch.
                            MigrationStatus.Invoke((MethodInvoker)delegate
                            {
                                MigrationStatus.Text = PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(43752) + rowCount.ToString() + PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(43786) + subject;
                            });
                        }
                        else if (outputformat == PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(3056))
                        {
                            string safeSubject = subject;
                            if (safeSubject == "")
                            {
                                safeSubject = subject;
                            }

                            // RemoveSpecialCharacters filters the subject only for the path; the
                            // unfiltered subject is still used as the task's own subject.
                            safeSubject = RemoveSpecialCharacters(safeSubject);
                            // The path is outputFolder, a backslash, the cleaned subject, an
                            // underscore, rowCount and ".msg". For a cleaned subject "Budget" at
                            // entry 4 the file is Budget_4.msg, and a second "Budget" entry at
                            // position 9 becomes Budget_9.msg rather than overwriting it.
                            string msgPath = outputFolder + "\\" + safeSubject + "_" + rowCount.ToString() + ".msg";
                            // Past 250 characters the subject part is cut to at most its first 50
                            // characters. The folder and the suffix are kept as they are.
                            if (msgPath.Length > 250)
                            {
                                // Example: a 30-character outputFolder and a 300-character subject
                                // at entry 12 first give 30 + 1 + 300 + 1 + 2 + 4 = 338
                                // characters, so the path is rebuilt as 30 + 1 + 50 + 1 + 2 + 4 =
                                // 88. Math.Min keeps Substring in range when the subject is
                                // shorter than 50.
                                msgPath = outputFolder + "\\" + safeSubject.Substring(0, Math.Min(50, safeSubject.Length)) + "_" + rowCount.ToString() + ".msg";
                            }


                            // A fresh task is built for each entry, so no field or attachment
                            // carries over from the previous one.
                            Aspose.Email.Mapi.MapiTask task = new Aspose.Email.Mapi.MapiTask();
                            if (task != null)
                            {
                                try
                                {
                                    // As in PST mode, a throw from here up to the count increment
                                    // loses only this entry's file.
                                    task.Subject = subject;
                                    try
                                    {
                                        if (startDateText != "")
                                        {
                                            task.StartDate = DateTime.Parse(startDateText);
                                        }
                                    }
                                    catch
                                    {

                                    }

                                    try
                                    {
                                        if (dueDateText != "")
                                        {
                                            task.DueDate = DateTime.Parse(dueDateText);
                                        }
                                    }
                                    catch
                                    {

                                    }

                                    // Attachment handling matches the PST branch, including
                                    // extraction into tempPath plus rowCount.
                                    if (notesDocument.HasEmbedded)
                                    {
                                        object[] items = (object[])notesDocument.Items;
                                        foreach (object item in items)
                                        {
                                            NotesItem notesitem = (NotesItem)item;
                                            if (notesitem.Name.Equals(PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(3036)))
                                            {
                                                object[] values = (object[])notesitem.Values;
                                                attachmentNames = attachmentNames + values[0].ToString() + ", ";
                                                values[0].ToString();
                                                string userPath = tempPath + rowCount.ToString();
                                                System.IO.Directory.CreateDirectory(userPath);
                                                string filename = userPath + "\\" + Path.GetFileName(values[0].ToString());
                                                ((NotesEmbeddedObject)notesDocument.GetAttachment(values[0].ToString())).ExtractFile(filename);
                                                try
                                                {
                                                    task.Attachments.Add(filename, File.ReadAllBytes(filename));

                                                }
                                                catch
                                                {

                                                }

                                            }

                                        }
                                    }
                                    // A failed save is swallowed like a failed PST add. That entry
                                    // produces no file, is not counted, and the export continues.
                                    task.Save(msgPath, Aspose.Email.Mapi.TaskSaveFormat.Msg);
                                    // Counted only after Save returns, so a file that could not be
                                    // written is not counted.
                                    currentLogProgress.saved_message_count++;
                                }
                                catch
                                {

                                }
                            }


                            // The status shows the intended path whether or not the save
                            // succeeded.
                            MigrationStatus.Invoke((MethodInvoker)delegate
                            {
                                MigrationStatus.Text = PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(43752) + rowCount.ToString() + PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(43786) + msgPath;
                            });
                        }

                        // Both branches set the progress value and refresh the row for
                        // currentLogProgress.
                        if (MigrationPB.InvokeRequired)
                        {
                            // The delegate reads rowCount when it runs. Because Invoke waits for
                            // it to finish before the loop moves on, it sees this entry's number.
                            MethodInvoker v = delegate
                            {
                                // ProgressBar.Value throws when set outside the bar's Minimum to
                                // Maximum range, and such an exception would reach the outer catch
                                // and stop the export.
                                MigrationPB.Value = rowCount;
                                if (currentLogProgress != null)
                                {
                                    utmSummary.RefreshObject(currentLogProgress);
                                }
                            };

                            MigrationPB.Invoke(v);
                        }
                        else
                        {
                            MigrationPB.Value = rowCount;
                            if (currentLogProgress != null)
                            {
                                utmSummary.RefreshObject(currentLogProgress);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The outer catch reports the message and returns. Items already added or files
                // already saved stay in place, and the remaining entries are not processed.
                MessageBox.Show(ex.Message);
            }
        }


        /// <summary>
        /// Same flow as ExportViewTasks, but writes MapiCalendar appointments. The fields are read
        /// directly by item name through JoinValues instead of by scanning all items.
        /// </summary>
        private void ExportViewAppointments(string viewName)
        {
            NotesView notesView = null;
            NotesViewEntryCollection notesViewEntryCollection = null;
            int documentVal = 0;
            string dueDateText = "";
            string startDateText = "";
            string subject = "";
            string locationText = "";
            string attachmentNames = "";

            try
            {
                // As for tasks, a missing database means nothing is counted, shown or written.
                if (database != null)
                {
                    notesView = database.GetView(viewName);
                    notesView.EntryCount.ToString();
                    notesViewEntryCollection = notesView.AllEntries;
                    notesViewEntryCollection.Count.ToString();

                    startDateText = "";
                    dueDateText = "";
                    subject = "";
                    locationText = "";
                    attachmentNames = "";


                    // Same 30-entry cap as in ExportViewTasks: unless SoftwareAs is "UK_P", no more
                    // than 30 entries are read.
                    if (SoftwareAs != "UK_P")
                    {
                        if (notesViewEntryCollection.Count > 30)
                        {
                            documentVal = 30;
                        }
                        else
                        {
                            documentVal = notesViewEntryCollection.Count;
                        }
                    }
                    else
                    {
                        documentVal = notesViewEntryCollection.Count;
                    }

                    // As with tasks, the loaded count is the whole view even when only 30 entries
                    // are read.
                    currentLogProgress.loaded_message_count = notesViewEntryCollection.Count;
                    // Off the control's thread the list update goes through AddSummaryRow via Invoke.
                    // On that thread the row is added and scrolled to directly.
                    if (MigrationPB.InvokeRequired)
                    {
                        MethodInvoker v = AddSummaryRow;

                        MigrationPB.Invoke(v);
                    }
                    else
                    {
                        if (currentLogProgress != null)
                        {
                            utmSummary.AddObject(currentLogProgress);
                            utmSummary.RefreshObject(currentLogProgress);
                            utmSummary.EnsureVisible(utmSummary.GetItemCount() - 1);
                        }
                    }

                    // rowCount runs from 1 because GetNthEntry is 1-based. The same number feeds
                    // the status text, the progress value, the temp subfolder and the file name
                    // suffix.
                    for (int rowCount = 1; rowCount <= documentVal; rowCount++)
                    {
                        // Only attachmentNames needs clearing here, because each field below is
                        // reassigned on every entry, so no value can carry over from the previous
                        // one.
                        attachmentNames = "";
                        NotesViewEntry notesViewEntry = notesViewEntryCollection.GetNthEntry(rowCount);
                        NotesDocument notesDocument = notesViewEntry.Document;
                        // GetItemValue fetches an item by name and JoinValues turns its values
                        // into the string used here. AppendField becomes the body, Comments the
                        // location, Subject the subject, and StartDate and EndDateTime the two
                        // date texts.
                        string appointmentBody = JoinValues(notesDocument.GetItemValue("AppendField"));
                        JoinValues(notesDocument.GetItemValue("ChairPerson"));
                        locationText = JoinValues(notesDocument.GetItemValue("Comments"));
                        subject = JoinValues(notesDocument.GetItemValue("Subject"));
                        startDateText = JoinValues(notesDocument.GetItemValue("StartDate"));
                        // The end date comes from EndDateTime, whereas ExportViewTasks takes its
                        // due date from an item named DueDateText.
                        dueDateText = JoinValues(notesDocument.GetItemValue("EndDateTime"));
                        JoinValues(notesDocument.GetItemValue("Body"));
                        JoinValues(notesDocument.GetItemValue("AppendText"));


                        // Same exact comparison with the strings for entries 1990 and 3056 as in
                        // ExportViewTasks.
                        if (outputformat == PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(1990))
                        {
                            Aspose.Email.Mapi.MapiCalendar calendar = new Aspose.Email.Mapi.MapiCalendar();

                            // One try covers the whole appointment: setting fields, extracting
                            // attachments and adding it to the folder. A throw anywhere in it
                            // skips this entry, but the status and progress updates below still
                            // run.
                            try
                            {
                                calendar.Subject = subject;
                                // Location comes from the Comments item read above.
                                calendar.Location = locationText;
                                // The PST appointment gets the AppendField text as its body. The MSG branch below
                                // sets no body.
                                calendar.Body = appointmentBody;

                                // Start and end are parsed separately with the current culture, so
                                // a bad end text still leaves a valid start in place. An empty
                                // text leaves that date unassigned.
                                try
                                {
                                    if (startDateText != "")
                                    {
                                        calendar.StartDate = DateTime.Parse(startDateText);
                                    }
                                }
                                catch
                                {

                                }

                                try
                                {
                                    if (dueDateText != "")
                                    {
                                        calendar.EndDate = DateTime.Parse(dueDateText);
                                    }
                                }
                                catch
                                {

                                }

                                // Attachments are collected as for tasks: the first value of each
                                // matching item is extracted and then attached under its full
                                // extracted path.
                                if (notesDocument.HasEmbedded)
                                {
                                    object[] items = (object[])notesDocument.Items;
                                    foreach (object item in items)
                                    {
                                        NotesItem notesitem = (NotesItem)item;
                                        if (notesitem.Name.Equals(PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(3036)))
                                        {
                                            object[] values = (object[])notesitem.Values;
                                            attachmentNames = attachmentNames + values[0].ToString() + ", ";
                                            values[0].ToString();
                                            // As in ExportViewTasks, each entry extracts into tempPath
                                            // plus rowCount, so attachments of different entries
                                            // stay apart.
                                            string userPath = tempPath + rowCount.ToString();
                                            System.IO.Directory.CreateDirectory(userPath);
                                            string filename = userPath + "\\" + Path.GetFileName(values[0].ToString());
                                            ((NotesEmbeddedObject)notesDocument.GetAttachment(values[0].ToString())).ExtractFile(filename);
                                            try
                                            {
                                                calendar.Attachments.Add(filename, File.ReadAllBytes(filename));

                                            }
                                            catch
                                            {

                                            }

                                        }

                                    }
                                }

                                // Failures while building or adding the appointment are swallowed.
                                // Only this entry is lost and left uncounted, and the loop continues.
                                currentFolderInfo.AddMapiMessageItem(calendar);
                                // Counted only after AddMapiMessageItem returns normally.
                                currentLogProgress.saved_message_count++;


                            }
                            catch
                            {

                            }

                            // Like the other status updates, this Invoke is outside the per-entry
                            // try, so a failure here ends the export.
                            MigrationStatus.Invoke((MethodInvoker)delegate
                            {
                                MigrationStatus.Text = PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(43752) + rowCount.ToString() + PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(43786) + subject;
                            });
                        }
                        else if (outputformat == PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(3056))
                        {
                            string safeSubject = subject;
                            if (safeSubject == "")
                            {
                                safeSubject = subject;
                            }

                            // The cleaned subject is used only in the path; the raw subject stays
                            // as the calendar's subject.
                            safeSubject = RemoveSpecialCharacters(safeSubject);
                            // The rowCount suffix separates entries with equal subjects. Paths
                            // over 250 characters keep at most the first 50 characters of the
                            // subject.
                            string msgPath = outputFolder + "\\" + safeSubject + "_" + rowCount.ToString() + ".msg";
                            // Same cut as for tasks: at most 50 characters of the subject, with
                            // Math.Min guarding shorter subjects.
                            if (msgPath.Length > 250)
                            {
                                msgPath = outputFolder + "\\" + safeSubject.Substring(0, Math.Min(50, safeSubject.Length)) + "_" + rowCount.ToString() + ".msg";
                            }

                            // A new calendar per entry keeps fields and attachments from carrying
                            // over between entries.
                            Aspose.Email.Mapi.MapiCalendar calendar = new Aspose.Email.Mapi.MapiCalendar();

                            try
                            {
                                // Subject and location are set here as in the PST branch.
                                calendar.Subject = subject;
                                calendar.Location = locationText;

                                // Dates are handled exactly as in the PST branch.
                                try
                                {
                                    if (startDateText != "")
                                    {
                                        calendar.StartDate = DateTime.Parse(startDateText);
                                    }
                                }
                                catch
                                {

                                }

                                try
                                {
                                    if (dueDateText != "")
                                    {
                                        calendar.EndDate = DateTime.Parse(dueDateText);
                                    }
                                }
                                catch
                                {

                                }

                                // Same extraction into tempPath plus rowCount as the other
                                // branches.
                                if (notesDocument.HasEmbedded)
                                {
                                    object[] items = (object[])notesDocument.Items;
                                    foreach (object item in items)
                                    {
                                        NotesItem notesitem = (NotesItem)item;
                                        if (notesitem.Name.Equals(PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(3036)))
                                        {
                                            object[] values = (object[])notesitem.Values;
                                            attachmentNames = attachmentNames + values[0].ToString() + ", ";
                                            values[0].ToString();
                                            string userPath = tempPath + rowCount.ToString();
                                            System.IO.Directory.CreateDirectory(userPath);
                                            string filename = userPath + "\\" + Path.GetFileName(values[0].ToString());
                                            ((NotesEmbeddedObject)notesDocument.GetAttachment(values[0].ToString())).ExtractFile(filename);
                                            try
                                            {
                                                calendar.Attachments.Add(filename, File.ReadAllBytes(filename));

                                            }
                                            catch
                                            {

                                            }

                                        }

                                    }
                                }

                                // Appointments are saved with AppointmentSaveFormat.Msg, unlike
                                // the tasks in ExportViewTasks, which use TaskSaveFormat.Msg.
                                calendar.Save(msgPath, Aspose.Email.Calendar.AppointmentSaveFormat.Msg);
                                // Counted only once Save returns, so an unwritten file is not
                                // counted.
                                currentLogProgress.saved_message_count++;

                            }
                            catch
                            {

                            }

                            // The status shows msgPath whether or not the save succeeded.
                            MigrationStatus.Invoke((MethodInvoker)delegate
                            {
                                MigrationStatus.Text = PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(43752) + rowCount.ToString() + PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(43786) + msgPath;
                            });
                        }

                        // This update runs for every entry read, whichever branch ran and whether
                        // it failed. When no failure stops the run, the bar ends at documentVal.
                        if (MigrationPB.InvokeRequired)
                        {
                            MethodInvoker v = delegate
                            {
                                // Invoke waits for the delegate, so it sees this entry's rowCount.
                                MigrationPB.Value = rowCount;
                                if (currentLogProgress != null)
                                {
                                    utmSummary.RefreshObject(currentLogProgress);
                                }
                            };
                            MigrationPB.Invoke(v);
                        }
                        else
                        {
                            MigrationPB.Value = rowCount;
                            if (currentLogProgress != null)
                            {
                                utmSummary.RefreshObject(currentLogProgress);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Reports the error and returns. Items already added or saved stay, and later
                // entries are skipped.
                MessageBox.Show(ex.Message);
            }
        }
    }
}
