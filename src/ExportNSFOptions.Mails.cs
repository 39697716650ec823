using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using LumiSoft.Net.Mime;
using Aspose.Email;
using Aspose.Email.Mapi;
using Domino;
using qDx5nZQrl3oSyQkEEo;

namespace ObriDex
{
    public partial class ExportNSFOptions : Form
    {
        private void ExportViewMessages(string viewName)
        {
            string blankField = "";
            string contentType = PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(6072);
            try
            {
                if (database != null)
                {
                    int initializeRow = 0;
                    NotesView domEWSView = ((NotesDatabase)database).GetView(viewName);
                    List<AttachmentList> AttachList = new List<AttachmentList>();
                    NotesViewEntryCollection notesViewCollection = domEWSView.AllEntries;
                    // A ProgressBar's default Maximum is 100, so it only needs raising when the
                    // view has more than 100 entries. With 250 entries, Maximum becomes 250 and
                    // row 250 fills the bar. With 80 entries, the default of 100 already holds
                    // every value that rowCount reaches.
                    if (notesViewCollection.Count > 100)
                    {
                        MigrationPB.Invoke((MethodInvoker)delegate
                        {
                            MigrationPB.Maximum = notesViewCollection.Count;
                        });
                    }
                    // When SoftwareAs does not match this value, at most 30 rows are processed. A
                    // view of 12 entries gives 12 rows, and a view of 500 gives 30.
                    if (SoftwareAs != PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(1870))
                    {
                        if (notesViewCollection.Count > 30)
                        {
                            initializeRow = 30;
                        }
                        else
                        {
                            initializeRow = notesViewCollection.Count;
                        }
                    }
                    else
                    {
                        initializeRow = notesViewCollection.Count;
                    }
                    // This records the full view count even when the row limit processes fewer
                    // entries. The status list can therefore show, for example, 30 saved out of
                    // 500 loaded.
                    currentLogProgress.loaded_message_count = notesViewCollection.Count;
                    // The status object is added on the UI thread. When the call is already on
                    // that thread, the list is updated inline and scrolled to the new row.
                    if (MigrationPB.InvokeRequired)
                    {
                        MigrationPB.Invoke(new MethodInvoker(AddSummaryRow));
                    }
                    else if (currentLogProgress != null)
                    {
                        utmSummary.AddObject(currentLogProgress);
                        utmSummary.RefreshObject(currentLogProgress);
                        utmSummary.EnsureVisible(utmSummary.GetItemCount() - 1);
                    }
                    // Notes view entry positions are 1-based, so rowCount runs from 1 to
                    // initializeRow inclusive. The same number feeds GetNthEntry, the progress bar
                    // value, the saved count and the file-name suffix.
                    for (int rowCount = 1; rowCount <= initializeRow; rowCount++)
                    {
                        // A stop request is checked once per row, so the row currently being
                        // written finishes before the export returns.
                        if (stopRequested == 1)
                        {
                            return;
                        }
                        string wirtersBlock = "";
                        string htmlContent = "";
                        string contentString = "";
                        string cc = "";
                        try
                        {
                            var notesViewEntryCollection = notesViewCollection.GetNthEntry(rowCount);
                            if (notesViewEntryCollection != null)
                            {
                                var notesdocument1 = notesViewEntryCollection.Document;
                                var notesItem = notesdocument1.GetFirstItem(PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(3024));
                                var textContentValue = "";
                                if (notesItem != null)
                                {
                                    var notesmimeEntity = notesItem.GetMIMEEntity();
                                    if (notesmimeEntity != null)
                                    {
                                        // A part whose lowercased content type matches this value
                                        // is walked child by child. Any other part is read as a
                                        // single body in the else branch below.
                                        if (notesmimeEntity.ContentType.ToLower().ToString() == PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(7282))
                                        {
                                            var notesmimeentity1 = notesmimeEntity.GetFirstChildEntity();
                                            while (notesmimeentity1 != null)
                                            {
                                                // Parts with this encoding go through DecodeBase64
                                                // before their text is used. The else branch takes
                                                // ContentAsText as it is.
                                                if (notesmimeentity1.Encoding.ToString() == PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(7304))
                                                {
                                                    if (notesmimeentity1.ContentSubType.ToLower().ToString()
                                                        == PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(6072))
                                                    {
                                                        htmlContent = notesmimeentity1.ContentAsText;
                                                        htmlContent = DecodeBase64(htmlContent);
                                                        htmlContent = htmlContent.Replace(PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(7328),
                                                            PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(7338));
                                                        htmlContent = htmlContent.Replace(PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(7338) + Environment.NewLine, "");
                                                        // HTML from every matching part is appended, so a
                                                        // message with several HTML parts yields one
                                                        // concatenated body.
                                                        textContentValue += htmlContent;
                                                    }
                                                    else
                                                    {
                                                        if (notesmimeentity1.ContentSubType.ToLower().ToString()
                                                            == PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(7344))
                                                        {

                                                            htmlContent = notesmimeentity1.ContentAsText;
                                                            // Plain-text parts collect separately in
                                                            // contentString. They become the body only when no
                                                            // HTML text was found.
                                                            contentString += DecodeBase64(htmlContent);
                                                        }
                                                    }
                                                }
                                                else
                                                {
                                                    if (notesmimeentity1.ContentSubType.ToLower().ToString()
                                                        == PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(6072))
                                                    {
                                                        htmlContent = notesmimeentity1.ContentAsText;
                                                        htmlContent = htmlContent.Replace(PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(7328),
                                                            PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(7338));
                                                        htmlContent = htmlContent.Replace(PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(7338) + Environment.NewLine, "");
                                                        textContentValue += htmlContent;
                                                    }
                                                    else
                                                    {
                                                        if (notesmimeentity1.ContentSubType.ToLower().ToString()
                                                            == PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(7344))
                                                        {

                                                            contentString += notesmimeentity1.ContentAsText;
                                                        }
                                                    }
                                                }
                                                // This is a depth-first walk over the MIME tree. It
                                                // tries the first child, then the next sibling, then
                                                // the next sibling of the nearest ancestor that has
                                                // one. When none has, the walk ends.
                                                var nextEntity = notesmimeentity1.GetFirstChildEntity();
                                                if (nextEntity == null)
                                                {
                                                    nextEntity = notesmimeentity1.GetNextSibling();
                                                    for (var parent = notesmimeentity1.GetParentEntity(); nextEntity == null && parent != null; parent = parent.GetParentEntity())
                                                    {
                                                        nextEntity = parent.GetNextSibling();
                                                    }
                                                }
                                                notesmimeentity1 = nextEntity;
                                            }
                                        }
                                        else
                                        {
                                            if (notesmimeEntity.Encoding.ToString() == PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(7304))
                                            {
                                                try
                                                {
                                                    if (notesmimeEntity.ContentSubType.ToLower().ToString() ==
                                                        PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(6072))
                                                    {
                                                        htmlContent = notesmimeEntity.ContentAsText;
                                                        htmlContent = DecodeBase64(htmlContent);
                                                        htmlContent = htmlContent.Replace(PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(7328),
                                                            PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(7338));
                                                        htmlContent = htmlContent.Replace(PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(7358), "");
                                                        textContentValue += htmlContent;
                                                    }
                                                    else
                                                    {
                                                        if (notesmimeEntity.ContentSubType.ToLower().ToString()
                                                            == PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(7344))
                                                        {

                                                            htmlContent = notesmimeEntity.ContentAsText;
                                                            contentString += DecodeBase64(htmlContent);
                                                        }
                                                    }
                                                }
                                                catch (Exception)
                                                {
                                                }
                                            }
                                            else
                                            {
                                                try
                                                {
                                                    if (notesmimeEntity.ContentSubType.ToLower().ToString()
                                                        == PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(6072))
                                                    {
                                                        // This assigns rather than appends, because this
                                                        // branch handles a single non-multipart entity.
                                                        textContentValue = notesmimeEntity.ContentAsText;
                                                    }
                                                    else
                                                    {
                                                        if (notesmimeEntity.ContentSubType.ToLower().ToString()
                                                            == PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(7344))
                                                        {

                                                            contentString += notesmimeEntity.ContentAsText;
                                                        }
                                                    }
                                                }
                                                catch (Exception)
                                                {
                                                }
                                            }
                                            // This fallback fires only when textContentValue is
                                            // null. It starts as an empty string, so an empty
                                            // result keeps the empty value and leaves the choice
                                            // to the plain-text path further down.
                                            if (textContentValue == null)
                                            {
                                                textContentValue = notesItem.Text;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        try
                                        {
                                            // This applies when the body item has no MIME entity.
                                            // The item's text goes into the plain-text slot, and
                                            // any failure leaves contentString empty.
                                            contentString = notesItem.Text;
                                        }
                                        catch
                                        {
                                        }
                                    }
                                    wirtersBlock = textContentValue;
                                    cc = contentString;
                                }
                            }
                            // Releasing the entry reference here matters because the same row is
                            // fetched again below for the header fields. Body extraction and
                            // header reading each have their own try block, so a failure in one
                            // does not stop the other.
                            notesViewEntryCollection = null;
                        }
                        catch (Exception)
                        {
                        }
                        // The entry is looked up a second time, so a failed body read above still
                        // lets the subject, addresses and attachments be collected.
                        var notesviewentry2 = notesViewCollection.GetNthEntry(rowCount);
                        object expReceivedDt = null;
                        string subject = "";
                        string Loadicon = "";
                        string schedulerNo = "";
                        string changeIdTask = "";
                        string appSchedulingListViewTempFileSendTo = "";
                        string postData = "";
                        string attachMents = "";
                        if (notesviewentry2 != null)
                        {
                            try
                            {
                                var notesdocument1 = notesviewentry2.Document;
                                subject = JoinValues(notesdocument1.GetItemValue(PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(7366)));
                                schedulerNo = JoinValues(notesdocument1.GetItemValue(PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(7384)));
                                changeIdTask = JoinValues(notesdocument1.GetItemValue(PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(7400)));
                                appSchedulingListViewTempFileSendTo = JoinValues(notesdocument1.GetItemValue(PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(7416)));
                                Loadicon = JoinValues(notesdocument1.GetItemValue(PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(7442)));
                                postData = JoinValues(notesdocument1.GetItemValue(PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(5878)));
                                expReceivedDt = notesdocument1.GetReceivedItemText();
                                try
                                {
                                    // The field is narrowed only when it contains this marker. The
                                    // regex's first capture group is kept, then cut at the first
                                    // occurrence of the second marker. Any exception leaves
                                    // Loadicon as far as it got.
                                    if (Loadicon.Contains(PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(7454)))
                                    {
                                        Regex regexApp = new Regex(PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(7464));
                                        Match matchRemarks = regexApp.Match(Loadicon);
                                        Loadicon = matchRemarks.Groups[1].ToString();
                                        if (Loadicon.Contains(PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(7490)))
                                        {
                                            string[] newTypesTask = Regex.Split(Loadicon, PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(7490));
                                            Loadicon = newTypesTask[0];
                                        }
                                    }
                                }
                                catch
                                {
                                }
                                // This falls back to a second item only when the first one gives
                                // null or an empty string.
                                if (postData == "" || postData == null)
                                {
                                    postData = JoinValues(notesdocument1.GetItemValue(PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(7502)));
                                }
                                attachMents = "";
                                // The attachment list is rebuilt for each row, so a document
                                // without embedded items never carries the previous row's files.
                                AttachList = new List<AttachmentList>();
                                if (notesdocument1.HasEmbedded)
                                {
                                    object[] varitem = (object[])notesdocument1.Items;
                                    foreach (NotesItem item in varitem)
                                    {
                                        if (item.Name.Equals(PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(3036)))
                                        {
                                            object[] notesItemVal = (object[])item.Values;
                                            var electronicTrafficStandardAddFileName = notesItemVal[0].ToString();
                                            // Each row extracts into its own folder named tempPath
                                            // plus the row number, for example tempPath + "7" for
                                            // row 7. Two messages with attachments of the same
                                            // name therefore do not overwrite each other.
                                            string zipPath = tempPath + rowCount.ToString();
                                            Directory.CreateDirectory(zipPath);
                                            string electronicTrafficStandardAddFilePath = zipPath + PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(2040) + Path.GetFileName(electronicTrafficStandardAddFileName);
                                            AttachmentList itemAttObj = new AttachmentList();
                                            itemAttObj.fileName = electronicTrafficStandardAddFileName;
                                            itemAttObj.filepath = electronicTrafficStandardAddFilePath;
                                            AttachList.Add(itemAttObj);
                                            notesdocument1.GetAttachment(notesItemVal[0].ToString()).ExtractFile(electronicTrafficStandardAddFilePath);
                                            // Extracted paths are joined with this separator into
                                            // one string, which CreateMimeFromLotus receives along
                                            // with the other fields.
                                            attachMents = attachMents + electronicTrafficStandardAddFilePath + PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(3050);
                                        }
                                    }
                                }
                            }
                            catch (Exception)
                            {
                            }
                        }
                        notesviewentry2 = null;
                        // A non-empty HTML body selects the HTML content type and is cleaned by
                        // the replacements below. Otherwise the plain-text content collected in cc
                        // becomes the body under the other content type.
                        if (!string.IsNullOrEmpty(wirtersBlock))
                        {
                            contentType = PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(6072);
                            wirtersBlock = wirtersBlock.Replace(PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(7526), "");
                            wirtersBlock = wirtersBlock.Replace(PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(7536), "");
                            wirtersBlock = wirtersBlock.Replace(PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(7328), "");
                            wirtersBlock = wirtersBlock.Replace(PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(7546), "");
                            wirtersBlock = wirtersBlock.Replace(PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(7556), "");
                            wirtersBlock = wirtersBlock.Replace(PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(7566), PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(7576));
                            wirtersBlock = wirtersBlock.Replace(PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(7582), "");
                            wirtersBlock = wirtersBlock.Replace(PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(7592), "");
                            wirtersBlock = wirtersBlock.Replace(PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(7602), "");
                            wirtersBlock = wirtersBlock.Replace(PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(7612), "");
                            wirtersBlock = wirtersBlock.Replace(PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(7622), "");
                            wirtersBlock = wirtersBlock.Replace(PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(7632), "");
                            wirtersBlock = wirtersBlock.Replace(PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(7642), "");
                            wirtersBlock = wirtersBlock.Replace(PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(7652), "");
                        }
                        else
                        {
                            contentType = PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(6062);
                            wirtersBlock = cc;
                        }
                        if (outputformat == PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(1310))
                        {
                            var safeSubject = subject;
                            safeSubject = RemoveSpecialCharacters(safeSubject);
                            string emlpath = outputFolder + PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(2040) + safeSubject +
                                                 PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(3066) + rowCount + PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(7662);
                            // Paths over 250 characters are rebuilt from at most the first 50
                            // characters of the cleaned subject, and the row-number suffix keeps
                            // names distinct when subjects repeat.
                            if (emlpath.Length > 250)
                            {
                                emlpath = outputFolder + PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(2040) + safeSubject.Substring(0, Math.Min(50, safeSubject.Length))
                                    + PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(3066) + rowCount + PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(7662);
                            }
                            // A row counts as saved only once its file is written.
                            if (CreateMimeFromLotus(emlpath, blankField, wirtersBlock, contentType, attachMents, Loadicon,
                                schedulerNo, changeIdTask, appSchedulingListViewTempFileSendTo, postData, subject, expReceivedDt) != null)
                            {
                                currentLogProgress.saved_message_count++;
                            }
                            MigrationStatus.Invoke((MethodInvoker)delegate { MigrationStatus.Text = PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(43752) + rowCount.ToString() + PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(43786) + emlpath; });
                        }
                        else if (outputformat == PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(2186))
                        {
                            var safeSubject = subject;
                            safeSubject = RemoveSpecialCharacters(safeSubject);
                            // In this branch the file is written to tempPath, read back into
                            // logWriter under a timestamp header, and then deleted. Nothing is left
                            // in outputFolder.
                            string attachName = tempPath + PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(2040) + safeSubject + PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(3066) + rowCount + PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(7662);

                            if (attachName.Length > 250)
                            {
                                attachName = outputFolder + PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(2040) + safeSubject.Substring(0, Math.Min(50, safeSubject.Length))
                                    + PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(3066) + rowCount + PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(7662);
                            }
                            CreateMimeFromLotus(attachName, blankField, wirtersBlock, contentType, attachMents, Loadicon,
                                schedulerNo, changeIdTask, appSchedulingListViewTempFileSendTo, postData, subject, expReceivedDt);
                            var threadsField = PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(7674) + DateTime.Now.ToString();
                            // The reader is closed before File.Delete so that the file handle is
                            // released and the delete can succeed.
                            var fileReader = new StreamReader(attachName);
                            string Addr = fileReader.ReadToEnd();
                            fileReader.Close();
                            logWriter.Write(threadsField);
                            logWriter.WriteLine();
                            logWriter.Write(Addr);
                            logWriter.WriteLine();
                            currentLogProgress.saved_message_count++;
                            if (File.Exists(attachName))
                            {
                                File.Delete(attachName);
                            }
                            MigrationStatus.Invoke((MethodInvoker)delegate { MigrationStatus.Text = PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(43752) + rowCount.ToString() + PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(43786) + subject; });
                        }
                        else if (outputformat == PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(1990))
                        {
                            // The mailbox branch reuses one fixed temp file name for every row.
                            // AddMail must finish reading it before the next row overwrites it, and
                            // a row whose file was not written adds nothing, so the file left by
                            // the row before is never added twice.
                            string emlpath = tempPath + PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(7692);
                            if (CreateMimeFromLotus(emlpath, blankField, wirtersBlock, contentType, attachMents, Loadicon,
                                schedulerNo, changeIdTask, appSchedulingListViewTempFileSendTo, postData, subject, expReceivedDt) != null)
                            {
                                AddMail(emlpath);
                                currentLogProgress.saved_message_count++;
                            }
                            MigrationStatus.Invoke((MethodInvoker)delegate { MigrationStatus.Text = PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(43752) + rowCount.ToString() + PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(43786) + subject; });
                        }
                        else if (outputformat == PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(7714))
                        {
                            // The next three branches share one pattern. Each writes the message
                            // to a fixed temp file, parses it back with Aspose Mime, copies the
                            // headers, attachments and body into a MapiMessage, and saves it in
                            // the target format. When the temp file was not written its path is
                            // null, so the parse fails rather than reading the row before's file.
                            string attachName = tempPath + PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(7692);
                            attachName = CreateMimeFromLotus(attachName, blankField, wirtersBlock, contentType, attachMents, Loadicon,
                                schedulerNo, changeIdTask, appSchedulingListViewTempFileSendTo, postData, subject, expReceivedDt);
                            var internetFormat = subject;
                            internetFormat = RemoveSpecialCharacters(internetFormat);
                            string msgpath = outputFolder + PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(2040) + internetFormat +
                                                      PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(3066) + rowCount + PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(7726);
                            if (msgpath.Length > 250)
                            {
                                msgpath = outputFolder + PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(2040) + internetFormat.Substring(0, Math.Min(50, internetFormat.Length))
                                    + PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(3066) + rowCount + PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(7726);

                            }
                            try
                            {
                                var readSaveMsg = Mime.Parse(attachName);
                                var readSaveMsgasposeEntity = readSaveMsg.MimeEntities;
                                var MimeMessage = new MapiMessage();
                                if (readSaveMsgasposeEntity != null)
                                {
                                    try
                                    {
                                        GetMessageHeader(readSaveMsg, MimeMessage);
                                        // The subject is replaced with the one parsed from the
                                        // written file, so the status label shows the subject as
                                        // it was encoded.
                                        subject = readSaveMsg.MainEntity.Subject;
                                        MimeMessage.SetMessageFlags(MapiMessageFlags.MSGFLAG_READ);
                                    }
                                    catch
                                    {
                                    }
                                    int j = readSaveMsg.Attachments.Length;
                                    for (int i = 0; i < j; i++)
                                    {
                                        // Attachments without a content-disposition file name are
                                        // skipped. When adding the decoded Data throws, the raw
                                        // DataEncoded is tried before the attachment is dropped.
                                        if (readSaveMsg.Attachments[i].ContentDisposition_FileName != null)
                                        {
                                            try
                                            {
                                                MimeMessage.Attachments.Add(readSaveMsg.Attachments[i].ContentDisposition_FileName, readSaveMsg.Attachments[i].Data);
                                            }
                                            catch
                                            {
                                                try
                                                {
                                                    MimeMessage.Attachments.Add(readSaveMsg.Attachments[i].ContentDisposition_FileName, readSaveMsg.Attachments[i].DataEncoded);
                                                }
                                                catch
                                                {
                                                }
                                            }
                                        }
                                    }
                                    try
                                    {
                                        // The body source is picked in this order: HTML, then
                                        // text, then raw entity data. Text containing this marker
                                        // is stored as RTF rather than plain text.
                                        if (readSaveMsg.BodyHtml != null)
                                        {
                                            MimeMessage.SetBodyContent(readSaveMsg.BodyHtml, BodyContentType.Html);
                                        }
                                        else if (readSaveMsg.BodyText != null)
                                        {
                                            if (readSaveMsg.BodyText.Contains(PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(7740)))
                                            {
                                                MimeMessage.SetBodyContent(readSaveMsg.BodyText, BodyContentType.Rtf);
                                            }
                                            else
                                            {
                                                MimeMessage.SetBodyContent(readSaveMsg.BodyText, BodyContentType.PlainText);
                                            }
                                        }
                                        else
                                        {
                                            // Each entity with data overwrites the body in turn,
                                            // so the last entity that has data becomes the
                                            // plain-text body.
                                            int count = readSaveMsg.MimeEntities.Length;
                                            if (count > 0)
                                            {
                                                for (int i = 0; i < count; i++)
                                                {
                                                    MimeEntity entity = readSaveMsg.MimeEntities[i];
                                                    if (entity.Data != null)
                                                    {
                                                        var data = entity.Data;
                                                        MimeMessage.SetBodyContent(ReadBytesAsString(data), BodyContentType.PlainText);
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    catch
                                    {
                                    }
                                }
                                // Any failure in parsing or saving is swallowed. The row then
                                // produces no output file and is not counted as saved, but the
                                // loop and the progress updates still go on.
                                MimeMessage.Save(msgpath, SaveOptions.CreateSaveOptions(MailMessageSaveType.EmlxFormat));
                                currentLogProgress.saved_message_count++;
                            }
                            catch
                            {
                            }
                            MigrationStatus.Invoke((MethodInvoker)delegate { MigrationStatus.Text = PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(43752) + rowCount.ToString() + PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(43786) + msgpath; });
                        }
                        else if (outputformat == PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(6072))
                        {
                            string htmlFormat = tempPath + PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(7692);
                            htmlFormat = CreateMimeFromLotus(htmlFormat, blankField, wirtersBlock, contentType, attachMents, Loadicon,
                                schedulerNo, changeIdTask, appSchedulingListViewTempFileSendTo, postData, subject, expReceivedDt);
                            var assparam = subject;
                            assparam = RemoveSpecialCharacters(assparam);
                            string msgpath = outputFolder + PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(2040) + assparam +
                                                      PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(3066) + rowCount + PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(7756);
                            if (msgpath.Length > 250)
                            {
                                msgpath = outputFolder + PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(2040) + assparam.Substring(0, Math.Min(50, assparam.Length))
                                    + PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(3066) + rowCount + PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(7756);
                            }
                            try
                            {
                                var readSaveMsg = Mime.Parse(htmlFormat);
                                var readSaveMsgasposeEntity = readSaveMsg.MimeEntities;
                                var MimeMessage = new MapiMessage();
                                if (readSaveMsgasposeEntity != null)
                                {
                                    try
                                    {
                                        GetMessageHeader(readSaveMsg, MimeMessage);
                                        subject = readSaveMsg.MainEntity.Subject;
                                        MimeMessage.SetMessageFlags(MapiMessageFlags.MSGFLAG_READ);
                                    }
                                    catch
                                    {
                                    }
                                    int j = readSaveMsg.Attachments.Length;
                                    for (int i = 0; i < j; i++)
                                    {
                                        if (readSaveMsg.Attachments[i].ContentDisposition_FileName != null)
                                        {
                                            try
                                            {
                                                MimeMessage.Attachments.Add(readSaveMsg.Attachments[i].ContentDisposition_FileName, readSaveMsg.Attachments[i].Data);
                                            }
                                            catch
                                            {
                                                try
                                                {
                                                    MimeMessage.Attachments.Add(readSaveMsg.Attachments[i].ContentDisposition_FileName, readSaveMsg.Attachments[i].DataEncoded);
                                                }
                                                catch
                                                {
                                                }
                                            }
                                        }
                                    }
                                    try
                                    {
                                        if (readSaveMsg.BodyHtml != null)
                                        {
                                            MimeMessage.SetBodyContent(readSaveMsg.BodyHtml, BodyContentType.Html);
                                        }
                                        else if (readSaveMsg.BodyText != null)
                                        {
                                            if (readSaveMsg.BodyText.Contains(PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(7740)))
                                            {
                                                MimeMessage.SetBodyContent(readSaveMsg.BodyText, BodyContentType.Rtf);
                                            }
                                            else
                                            {
                                                MimeMessage.SetBodyContent(readSaveMsg.BodyText, BodyContentType.PlainText);
                                            }
                                        }
                                        else
                                        {
                                            int count = readSaveMsg.MimeEntities.Length;
                                            if (count > 0)
                                            {
                                                for (int i = 0; i < count; i++)
                                                {
                                                    MimeEntity entity = readSaveMsg.MimeEntities[i];
                                                    if (entity.Data != null)
                                                    {
                                                        var data = entity.Data;
                                                        MimeMessage.SetBodyContent(ReadBytesAsString(data), BodyContentType.PlainText);
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    catch
                                    {
                                    }
                                }
                                MimeMessage.Save(msgpath, SaveOptions.CreateSaveOptions(MailMessageSaveType.HtmlFormat));
                                currentLogProgress.saved_message_count++;
                            }
                            catch
                            {
                            }
                            MigrationStatus.Invoke((MethodInvoker)delegate { MigrationStatus.Text = PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(43752) + rowCount.ToString() + PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(43786) + msgpath; });
                        }
                        else if (outputformat == PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(3056))
                        {
                            string mailPostedSucessMessage = tempPath + PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(7692);
                            mailPostedSucessMessage = CreateMimeFromLotus(mailPostedSucessMessage, blankField, wirtersBlock, contentType, attachMents, Loadicon,
                                schedulerNo, changeIdTask, appSchedulingListViewTempFileSendTo, postData, subject, expReceivedDt);
                            var lockCount = subject;
                            lockCount = RemoveSpecialCharacters(lockCount);
                            string msgpath = outputFolder + PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(2040) + lockCount +
                                                      PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(3066) + rowCount + PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(3072);
                            if (msgpath.Length > 250)
                            {
                                msgpath = outputFolder + PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(2040) + lockCount.Substring(0, Math.Min(50, lockCount.Length))
                                    + PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(3066) + rowCount + PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(3072);
                            }
                            try
                            {
                                var readSaveMsg = Mime.Parse(mailPostedSucessMessage);
                                var readSaveMsgasposeEntity = readSaveMsg.MimeEntities;
                                var MimeMessage = new MapiMessage();
                                if (readSaveMsgasposeEntity != null)
                                {
                                    try
                                    {
                                        GetMessageHeader(readSaveMsg, MimeMessage);
                                        subject = readSaveMsg.MainEntity.Subject;
                                        MimeMessage.SetMessageFlags(MapiMessageFlags.MSGFLAG_READ);

                                    }
                                    catch
                                    {
                                    }
                                    int j = readSaveMsg.Attachments.Length;
                                    for (int i = 0; i < j; i++)
                                    {
                                        if (readSaveMsg.Attachments[i].ContentDisposition_FileName != null)
                                        {
                                            try
                                            {
                                                MimeMessage.Attachments.Add(readSaveMsg.Attachments[i].ContentDisposition_FileName, readSaveMsg.Attachments[i].Data);
                                            }
                                            catch
                                            {
                                                try
                                                {
                                                    MimeMessage.Attachments.Add(readSaveMsg.Attachments[i].ContentDisposition_FileName, readSaveMsg.Attachments[i].DataEncoded);
                                                }
                                                catch
                                                {
                                                }
                                            }
                                        }
                                    }
                                    try
                                    {
                                        if (readSaveMsg.BodyHtml != null)
                                        {
                                            MimeMessage.SetBodyContent(readSaveMsg.BodyHtml, BodyContentType.Html);
                                        }
                                        else if (readSaveMsg.BodyText != null)
                                        {
                                            if (readSaveMsg.BodyText.Contains(PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(7740)))
                                            {
                                                MimeMessage.SetBodyContent(readSaveMsg.BodyText, BodyContentType.Rtf);
                                            }
                                            else
                                            {
                                                MimeMessage.SetBodyContent(readSaveMsg.BodyText, BodyContentType.PlainText);
                                            }
                                        }
                                        else
                                        {
                                            int count = readSaveMsg.MimeEntities.Length;
                                            if (count > 0)
                                            {
                                                for (int i = 0; i < count; i++)
                                                {
                                                    MimeEntity entity = readSaveMsg.MimeEntities[i];
                                                    if (entity.Data != null)
                                                    {
                                                        var data = entity.Data;
                                                        MimeMessage.SetBodyContent(ReadBytesAsString(data), BodyContentType.PlainText);
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    catch
                                    {
                                    }
                                }
                                // This saves in Unicode MSG format, which differs from the EMLX
                                // and HTML save types used in the two branches above.
                                MimeMessage.Save(msgpath, SaveOptions.DefaultMsgUnicode);
                                currentLogProgress.saved_message_count++;
                            }
                            catch
                            {
                            }
                            MigrationStatus.Invoke((MethodInvoker)delegate { MigrationStatus.Text = PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(43752) + rowCount.ToString() + PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(43786) + msgpath; });
                        }
                        // The loop normally runs off the UI thread, so progress and list updates
                        // are marshalled through Invoke. The else path covers a direct call from
                        // the UI thread.
                        if (MigrationPB.InvokeRequired)
                        {
                            MigrationPB.Invoke((MethodInvoker)delegate
                            {
                                // rowCount never exceeds the view count or 100, whichever is
                                // larger, so it stays within Maximum as set above.
                                MigrationPB.Value = rowCount;
                                if (currentLogProgress != null)
                                {
                                    utmSummary.RefreshObject(currentLogProgress);
                                }
                            });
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
                    domEWSView = null;
                    notesViewCollection = null;
                }
            }
            catch (Exception ex)
            {
                // Only failures outside the per-row try blocks reach this handler, for example a
                // view name that GetView cannot resolve.
                MessageBox.Show(ex.Message.ToString());
            }
        }
    }
}
