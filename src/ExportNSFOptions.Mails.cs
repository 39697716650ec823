/*
 * Exports the mail documents of one Domino view, one row at a time, into the format named by
 * outputformat. For each entry it reads the body from the document's MIME tree, reads the header
 * items and extracts attachments into a per-row temp folder. It then passes everything to
 * CreateMimeFromLotus, which writes a MIME message file. Depending on the branch, that file is
 * kept under outputFolder, appended to logWriter, handed to AddMail, or parsed back and saved
 * again through a MapiMessage. The method shares database, tempPath, outputFolder, outputformat,
 * logWriter, the stopRequested flag and the currentLogProgress counters with the rest of the form,
 * and it updates the progress and status controls through Invoke.
 */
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
        /// <summary>
        /// Rows are 1-based view entries. Most per-row failures are swallowed so the loop
        /// continues. A failure outside the inner try blocks ends the loop and is reported in a
        /// message box.
        /// </summary>
        private void ExportViewMessages(string viewName)
        {
            // messageId is never changed here, so every call to CreateMimeFromLotus receives the
            // same empty value.
            string messageId = "";
            // Every row assigns contentType in the HTML-or-plain choice before any output branch
            // reads it.
            string contentType = PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(6072);
            try
            {
                // With no database the method returns at once and shows nothing, because only
                // exceptions reach the message box.
                if (database != null)
                {
                    int initializeRow = 0;
                    // If GetView fails or gives null, the AllEntries read on the next line ends in
                    // the outer catch, which shows the message and exports no rows.
                    NotesView notesView = database.GetView(viewName);
                    // AttachList is replaced with a fresh list for each document whose header
                    // phase reaches the attachment scan, so records never carry from one row to
                    // the next.
                    List<AttachmentList> AttachList = new List<AttachmentList>();
                    // GetNthEntry indexes the collection from 1. That is why the row loop starts
                    // at 1 and runs up to and including its limit.
                    NotesViewEntryCollection notesViewCollection = notesView.AllEntries;
                    // The progress bar's Maximum is set only for views with more than 100 entries,
                    // and smaller views keep whatever Maximum the bar already had. Invoke runs the
                    // assignment on the control's thread and waits for it to finish.
                    if (notesViewCollection.Count > 100)
                    {
                        MigrationPB.Invoke((MethodInvoker)delegate
                        {
                            MigrationPB.Maximum = notesViewCollection.Count;
                        });
                    }
                    // initializeRow is the number of rows the loop will process. Unless SoftwareAs
                    // equals the looked-up value for 1870, it is capped at 30. A view of 45
                    // entries then processes rows 1 to 30, and one of 12 entries processes all 12.
                    // When the values match, all 45 are processed.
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
                    // The loaded count records the full entry count even when the cap limits the
                    // rows. In the 45-entry example the summary shows 45 loaded against at most 30
                    // saved.
                    currentLogProgress.loaded_message_count = notesViewCollection.Count;
                    // The summary row for currentLogProgress is added once, before the loop. It
                    // goes through AddSummaryRow when the call comes from another thread and is
                    // added directly otherwise. EnsureVisible scrolls to index GetItemCount()
                    // minus one, which is the row just added.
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
                    // Each pass handles one view entry in two phases, body first and headers
                    // second, then writes the output and updates the progress display.
                    for (int rowCount = 1; rowCount <= initializeRow; rowCount++)
                    {
                        // The stop flag is checked only between rows, so a row already started is
                        // finished. Returning here skips the reference clearing after the loop and
                        // the outer catch, and any files already written stay where they are.
                        if (stopRequested == 1)
                        {
                            return;
                        }
                        // These buffers are declared inside the loop, so one message's text cannot
                        // carry into the next row's output.
                        string body = "";
                        string partText = "";
                        string plainText = "";
                        string plainBody = "";
                        // Any exception in the body phase is swallowed. If it happens before body
                        // and plainBody are assigned, both stay empty, and the row still goes on
                        // to headers and output, giving a message with no body text.
                        try
                        {
                            // The entry is fetched by position here and again for the header
                            // phase. Both phases read the same row index, but through separate
                            // entry objects.
                            var bodyEntry = notesViewCollection.GetNthEntry(rowCount);
                            if (bodyEntry != null)
                            {
                                var notesDocument = bodyEntry.Document;
                                // When the body item looked up by key 3024 is absent, notesItem is
                                // null, nothing is assigned, and the row is exported with an empty
                                // body.
                                var notesItem = notesDocument.GetFirstItem(PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(3024));
                                var htmlText = "";
                                if (notesItem != null)
                                {
                                    // The MIME entity is tried first. An item with no MIME entity
                                    // falls through to the plain-text branch further down.
                                    var notesmimeEntity = notesItem.GetMIMEEntity();
                                    if (notesmimeEntity != null)
                                    {
                                        // The top-level content type is compared in lower case. A
                                        // match means the entity is a container whose child parts
                                        // are walked, and any other type is read as a single
                                        // entity in the else branch.
                                        if (notesmimeEntity.ContentType.ToLower() == PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(7282))
                                        {
                                            // The walk starts at the first child, so the container
                                            // entity's own content is never read as text.
                                            var part = notesmimeEntity.GetFirstChildEntity();
                                            while (part != null)
                                            {
                                                // Parts with this encoding go through DecodeBase64
                                                // before their text is used. The else branch takes
                                                // ContentAsText as it is.
                                                if (part.Encoding.ToString() == PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(7304))
                                                {
                                                    // Subtypes are compared in lower case, and only two
                                                    // of them are used. The key 6072 subtype adds to
                                                    // htmlText and the key 7344 subtype adds to
                                                    // plainText. Parts of any other subtype add nothing
                                                    // to the body.
                                                    if (part.ContentSubType.ToLower()
                                                        == PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(6072))
                                                    {
                                                        // partText is reused for every part, so each part's
                                                        // value replaces the previous one before it is
                                                        // appended.
                                                        partText = part.ContentAsText;
                                                        partText = DecodeBase64(partText);
                                                        // The two replacements run in this order. First
                                                        // every key 7328 string becomes the key 7338 string,
                                                        // then every key 7338 string followed by a newline
                                                        // is removed. A key 7328 string at the end of a line
                                                        // is therefore removed too, while one in mid-line
                                                        // stays as the key 7338 string.
                                                        partText = partText.Replace(PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(7328),
                                                            PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(7338));
                                                        partText = partText.Replace(PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(7338) + Environment.NewLine, "");
                                                        // htmlText appends, so several matching parts in one
                                                        // message are joined in walk order.
                                                        htmlText += partText;
                                                    }
                                                    else
                                                    {
                                                        if (part.ContentSubType.ToLower()
                                                            == PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(7344))
                                                        {

                                                            partText = part.ContentAsText;
                                                            // Plain-text parts collect separately in
                                                            // plainText. They become the body only when no
                                                            // HTML text was found.
                                                            plainText += DecodeBase64(partText);
                                                        }
                                                    }
                                                }
                                                else
                                                {
                                                    // Parts with any other encoding use the same subtype
                                                    // tests and the same two replacements, only without
                                                    // the DecodeBase64 step.
                                                    if (part.ContentSubType.ToLower()
                                                        == PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(6072))
                                                    {
                                                        partText = part.ContentAsText;
                                                        partText = partText.Replace(PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(7328),
                                                            PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(7338));
                                                        partText = partText.Replace(PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(7338) + Environment.NewLine, "");
                                                        htmlText += partText;
                                                    }
                                                    else
                                                    {
                                                        if (part.ContentSubType.ToLower()
                                                            == PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(7344))
                                                        {

                                                            // Undecoded plain parts append too, so one message
                                                            // can mix decoded and undecoded plain text in a
                                                            // single string.
                                                            plainText += part.ContentAsText;
                                                        }
                                                    }
                                                }
                                                // This is a depth-first walk over the MIME tree. It
                                                // tries the first child, then the next sibling, then
                                                // the next sibling of the nearest ancestor that has
                                                // one. When none has, the walk ends.
                                                var nextEntity = part.GetFirstChildEntity();
                                                if (nextEntity == null)
                                                {
                                                    nextEntity = part.GetNextSibling();
                                                    for (var parent = part.GetParentEntity(); nextEntity == null && parent != null; parent = parent.GetParentEntity())
                                                    {
                                                        nextEntity = parent.GetNextSibling();
                                                    }
                                                }
                                                part = nextEntity;
                                            }
                                        }
                                        else
                                        {
                                            // A single non-container entity takes one of these two
                                            // branches by its encoding and uses the same subtype
                                            // tests as the child parts.
                                            if (notesmimeEntity.Encoding.ToString() == PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(7304))
                                            {
                                                // A failure while reading or decoding this entity is
                                                // swallowed. htmlText and plainText stay as they
                                                // were, and the row continues.
                                                try
                                                {
                                                    if (notesmimeEntity.ContentSubType.ToLower() ==
                                                        PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(6072))
                                                    {
                                                        partText = notesmimeEntity.ContentAsText;
                                                        partText = DecodeBase64(partText);
                                                        partText = partText.Replace(PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(7328),
                                                            PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(7338));
                                                        // Unlike the child-part path, the second replacement
                                                        // here removes the key 7358 string rather than the
                                                        // key 7338 string followed by a newline.
                                                        partText = partText.Replace(PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(7358), "");
                                                        htmlText += partText;
                                                    }
                                                    else
                                                    {
                                                        if (notesmimeEntity.ContentSubType.ToLower()
                                                            == PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(7344))
                                                        {

                                                            partText = notesmimeEntity.ContentAsText;
                                                            plainText += DecodeBase64(partText);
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
                                                    if (notesmimeEntity.ContentSubType.ToLower()
                                                        == PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(6072))
                                                    {
                                                        // htmlText is assigned here rather than appended.
                                                        // Appending null to a string leaves it unchanged, so
                                                        // a null ContentAsText can make htmlText null only
                                                        // on this path, and this is where the fallback below
                                                        // can fire.
                                                        htmlText = notesmimeEntity.ContentAsText;
                                                    }
                                                    else
                                                    {
                                                        if (notesmimeEntity.ContentSubType.ToLower()
                                                            == PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(7344))
                                                        {

                                                            plainText += notesmimeEntity.ContentAsText;
                                                        }
                                                    }
                                                }
                                                catch (Exception)
                                                {
                                                }
                                            }
                                            // This fallback fires only when htmlText is
                                            // null. It starts as an empty string, so an empty
                                            // result keeps the empty value and leaves the choice
                                            // to the plain-text path further down.
                                            if (htmlText == null)
                                            {
                                                // The fallback puts the item's Text into htmlText,
                                                // so if that text is not empty it is later treated
                                                // as the HTML body.
                                                htmlText = notesItem.Text;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        try
                                        {
                                            // This applies when the body item has no MIME entity.
                                            // The item's text goes into the plain-text slot, and
                                            // any failure leaves plainText empty.
                                            plainText = notesItem.Text;
                                        }
                                        catch
                                        {
                                        }
                                    }
                                    // Both values are handed out only here, after all parts are
                                    // read. An exception earlier in this block leaves both of them
                                    // empty.
                                    body = htmlText;
                                    plainBody = plainText;
                                }
                            }
                            bodyEntry = null;
                        }
                        catch (Exception)
                        {
                        }
                        // The header phase runs in its own try, so a failure reading the body does
                        // not stop the subject, addresses, date and attachments from being read.
                        var headerEntry = notesViewCollection.GetNthEntry(rowCount);
                        object receivedHeaders = null;
                        // All header fields start empty. A missing entry, or a failure before a
                        // field is read, leaves that field empty when it reaches
                        // CreateMimeFromLotus.
                        string subject = "";
                        string fromList = "";
                        string toList = "";
                        string ccList = "";
                        string bccList = "";
                        string dateText = "";
                        string attachmentPaths = "";
                        if (headerEntry != null)
                        {
                            try
                            {
                                var notesDocument = headerEntry.Document;
                                // Fields are read in the order subject, to, cc, bcc, from, date,
                                // each joined into one string by JoinValues. An exception at the
                                // cc read, for example, leaves cc, bcc, from and date empty.
                                subject = JoinValues(notesDocument.GetItemValue(PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(7366)));
                                toList = JoinValues(notesDocument.GetItemValue(PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(7384)));
                                ccList = JoinValues(notesDocument.GetItemValue(PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(7400)));
                                bccList = JoinValues(notesDocument.GetItemValue(PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(7416)));
                                fromList = JoinValues(notesDocument.GetItemValue(PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(7442)));
                                dateText = JoinValues(notesDocument.GetItemValue(PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(5878)));
                                // GetReceivedItemText returns an object that is passed unchanged
                                // to CreateMimeFromLotus. It stays null if reading fails before
                                // this point.
                                receivedHeaders = notesDocument.GetReceivedItemText();
                                try
                                {
                                    // The field is narrowed only when it contains this marker. The
                                    // regex's first capture group is kept, then cut at the first
                                    // occurrence of the second marker. Any exception leaves
                                    // fromList as far as it got.
                                    if (fromList.Contains(PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(7454)))
                                    {
                                        Regex regex = new Regex(PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(7464));
                                        Match match = regex.Match(fromList);
                                        // If the pattern does not match, Groups[1] is an empty
                                        // group, and fromList becomes an empty string rather than
                                        // keeping the original text.
                                        fromList = match.Groups[1].ToString();
                                        if (fromList.Contains(PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(7490)))
                                        {
                                            // parts[0] is the text before the first match of the
                                            // split pattern. A value that starts with that match
                                            // leaves fromList empty.
                                            string[] parts = Regex.Split(fromList, PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(7490));
                                            fromList = parts[0];
                                        }
                                    }
                                }
                                catch
                                {
                                }
                                // When the first date item gives an empty or null string, the key
                                // 7502 item is tried instead. A non-empty first value is never
                                // replaced.
                                if (dateText == "" || dateText == null)
                                {
                                    dateText = JoinValues(notesDocument.GetItemValue(PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(7502)));
                                }
                                // attachmentPaths is cleared here, so a document without embedded
                                // objects passes an empty string.
                                attachmentPaths = "";
                                AttachList = new List<AttachmentList>();
                                // Attachments are scanned only when HasEmbedded is true. Otherwise
                                // no temp folder is created for this row.
                                if (notesDocument.HasEmbedded)
                                {
                                    // Items arrives as an object array, and each element is cast
                                    // to NotesItem by the foreach.
                                    object[] items = (object[])notesDocument.Items;
                                    foreach (NotesItem item in items)
                                    {
                                        // Names are matched with Equals, an exact case-sensitive
                                        // comparison against key 3036. A document can hold several
                                        // such items, and each is handled in turn.
                                        if (item.Name.Equals(PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(3036)))
                                        {
                                            object[] values = (object[])item.Values;
                                            // Only the first value of each matching item is used,
                                            // so an item listing several names contributes only
                                            // the first file.
                                            var attachmentName = values[0].ToString();
                                            // The folder name is tempPath with the row number
                                            // appended as text, so row 7 uses tempPath followed by
                                            // "7". Each row gets its own folder, and
                                            // CreateDirectory does nothing when the folder already
                                            // exists.
                                            string attachmentFolder = tempPath + rowCount.ToString();
                                            Directory.CreateDirectory(attachmentFolder);
                                            // Path.GetFileName drops any directory part of the
                                            // stored name, so the file lands directly in the row
                                            // folder. The record's fileName keeps the name exactly
                                            // as stored.
                                            string attachmentPath = attachmentFolder + PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(2040) + Path.GetFileName(attachmentName);
                                            AttachmentList attachment = new AttachmentList();
                                            attachment.fileName = attachmentName;
                                            attachment.filepath = attachmentPath;
                                            AttachList.Add(attachment);
                                            // If extraction throws, the header try ends here. This
                                            // attachment's record is already in AttachList but its
                                            // path is not yet in attachmentPaths, and later
                                            // attachments are skipped, while fields read earlier
                                            // are kept.
                                            notesDocument.GetAttachment(values[0].ToString()).ExtractFile(attachmentPath);
                                            // Extracted paths are joined with this separator into
                                            // one string, which CreateMimeFromLotus receives along
                                            // with the other fields.
                                            attachmentPaths = attachmentPaths + attachmentPath + PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(3050);
                                        }
                                    }
                                }
                            }
                            catch (Exception)
                            {
                            }
                        }
                        headerEntry = null;
                        // A non-empty HTML body selects the HTML content type and is cleaned by
                        // the replacements below. Otherwise the plain-text content collected in plainBody
                        // becomes the body under the other content type.
                        if (!string.IsNullOrEmpty(body))
                        {
                            contentType = PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(6072);
                            // Thirteen removals and one substitution (key 7566) run in sequence on
                            // the whole body, so reordering them can change the result. The key
                            // 7328 removal matters mostly for text from the direct single-entity
                            // read and the item Text fallback, since the other HTML paths already
                            // replaced that string.
                            body = body.Replace(PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(7526), "");
                            body = body.Replace(PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(7536), "");
                            body = body.Replace(PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(7328), "");
                            body = body.Replace(PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(7546), "");
                            body = body.Replace(PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(7556), "");
                            body = body.Replace(PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(7566), PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(7576));
                            body = body.Replace(PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(7582), "");
                            body = body.Replace(PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(7592), "");
                            body = body.Replace(PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(7602), "");
                            body = body.Replace(PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(7612), "");
                            body = body.Replace(PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(7622), "");
                            body = body.Replace(PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(7632), "");
                            body = body.Replace(PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(7642), "");
                            body = body.Replace(PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(7652), "");
                        }
                        else
                        {
                            // An empty plainBody gives an empty body under the plain content type,
                            // and the message is still written.
                            contentType = PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(6062);
                            body = plainBody;
                        }
                        // outputformat is compared against six looked-up values in turn. A value
                        // matching none of them writes nothing for the row, yet the progress bar
                        // and summary still advance below.
                        if (outputformat == PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(1310))
                        {
                            // Only the file name uses the cleaned subject. The unaltered subject
                            // goes into the message itself.
                            var safeSubject = subject;
                            safeSubject = RemoveSpecialCharacters(safeSubject);
                            // The name joins outputFolder, the key 2040 joiner, the cleaned
                            // subject, the key 3066 string, the row number and the key 7662
                            // extension. For row 12 with cleaned subject "Report", the name ends
                            // in "Report", the key 3066 string, "12" and the extension.
                            string emlpath = outputFolder + PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(2040) + safeSubject +
                                                 PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(3066) + rowCount + PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(7662);
                            // Paths over 250 characters are rebuilt from at most the first 50
                            // characters of the cleaned subject, and the row-number suffix keeps
                            // names distinct when subjects repeat.
                            if (emlpath.Length > 250)
                            {
                                // With a 300-character subject, the shortened name keeps the first
                                // 50 characters. A 30-character subject stays whole, so a path
                                // that is long because of outputFolder remains over 250.
                                emlpath = outputFolder + PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(2040) + safeSubject.Substring(0, Math.Min(50, safeSubject.Length))
                                    + PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(3066) + rowCount + PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(7662);
                            }
                            // A row counts as saved only once its file is written.
                            if (CreateMimeFromLotus(emlpath, messageId, body, contentType, attachmentPaths, fromList,
                                toList, ccList, bccList, dateText, subject, receivedHeaders) != null)
                            {
                                currentLogProgress.saved_message_count++;
                            }
                            // The status line shows the row number and the file path. Invoke waits
                            // for the UI thread before the next row starts.
                            MigrationStatus.Invoke((MethodInvoker)delegate { MigrationStatus.Text = PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(43752) + rowCount.ToString() + PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(43786) + emlpath; });
                        }
                        else if (outputformat == PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(2186))
                        {
                            var safeSubject = subject;
                            safeSubject = RemoveSpecialCharacters(safeSubject);
                            // In this branch the file is written to tempPath, read back into
                            // logWriter under a timestamp header, and then deleted. Nothing is left
                            // in outputFolder.
                            string emlpath = tempPath + PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(2040) + safeSubject + PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(3066) + rowCount + PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(7662);

                            if (emlpath.Length > 250)
                            {
                                emlpath = outputFolder + PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(2040) + safeSubject.Substring(0, Math.Min(50, safeSubject.Length))
                                    + PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(3066) + rowCount + PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(7662);
                            }
                            // The return value is ignored here, and this branch has no try of its
                            // own. If the file was not written, opening it below throws, and the
                            // outer catch ends the whole export with a message box.
                            CreateMimeFromLotus(emlpath, messageId, body, contentType, attachmentPaths, fromList,
                                toList, ccList, bccList, dateText, subject, receivedHeaders);
                            // Each log block is the key 7674 string followed by the local date and
                            // time, then a line break, the full message text and another line
                            // break.
                            var logHeader = PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(7674) + DateTime.Now.ToString();
                            var fileReader = new StreamReader(emlpath);
                            string emlText = fileReader.ReadToEnd();
                            fileReader.Close();
                            logWriter.Write(logHeader);
                            logWriter.WriteLine();
                            logWriter.Write(emlText);
                            logWriter.WriteLine();
                            // The saved count rises once the text is in the log, before the temp
                            // file is removed.
                            currentLogProgress.saved_message_count++;
                            if (File.Exists(emlpath))
                            {
                                // Deleting the temp file keeps tempPath from collecting one file
                                // per row in this branch.
                                File.Delete(emlpath);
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
                            if (CreateMimeFromLotus(emlpath, messageId, body, contentType, attachmentPaths, fromList,
                                toList, ccList, bccList, dateText, subject, receivedHeaders) != null)
                            {
                                // AddMail receives only the path, so it reads the file itself. The
                                // saved count rises after it returns.
                                AddMail(emlpath);
                                currentLogProgress.saved_message_count++;
                            }
                            // This branch shows the subject in the status line, not a file path.
                            MigrationStatus.Invoke((MethodInvoker)delegate { MigrationStatus.Text = PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(43752) + rowCount.ToString() + PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(43786) + subject; });
                        }
                        else if (outputformat == PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(7714))
                        {
                            // The next three branches share one pattern. Each writes the message
                            // to a fixed temp file, parses it back with Aspose Mime, copies the
                            // headers, attachments and body into a MapiMessage, and saves it in
                            // the target format. When the temp file was not written its path is
                            // null, so the parse fails rather than reading the row before's file.
                            string emlpath = tempPath + PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(7692);
                            // The temp file is left in place after conversion and is overwritten
                            // by the next row that writes it.
                            emlpath = CreateMimeFromLotus(emlpath, messageId, body, contentType, attachmentPaths, fromList,
                                toList, ccList, bccList, dateText, subject, receivedHeaders);
                            var safeSubject = subject;
                            safeSubject = RemoveSpecialCharacters(safeSubject);
                            // The output name follows the same layout as the message-file branch
                            // with the key 7726 extension. It is shortened the same way past 250
                            // characters.
                            string msgpath = outputFolder + PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(2040) + safeSubject +
                                                      PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(3066) + rowCount + PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(7726);
                            if (msgpath.Length > 250)
                            {
                                msgpath = outputFolder + PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(2040) + safeSubject.Substring(0, Math.Min(50, safeSubject.Length))
                                    + PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(3066) + rowCount + PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(7726);

                            }
                            try
                            {
                                // Mime.Parse reads the whole temp file into a LumiSoft Mime
                                // object. If it throws, this branch's outer try skips both the
                                // save and the count.
                                var parsedMime = Mime.Parse(emlpath);
                                var entities = parsedMime.MimeEntities;
                                var mapiMessage = new MapiMessage();
                                // When MimeEntities is null none of the copying runs, yet the
                                // empty MapiMessage is still saved to msgpath and counted.
                                if (entities != null)
                                {
                                    try
                                    {
                                        // Header copy, subject and read flag share one try, so a
                                        // failure in GetMessageHeader also skips the read flag.
                                        // The subject is read after msgpath was built, so the file
                                        // name keeps the subject from the Notes document.
                                        GetMessageHeader(parsedMime, mapiMessage);
                                        subject = parsedMime.MainEntity.Subject;
                                        mapiMessage.SetMessageFlags(MapiMessageFlags.MSGFLAG_READ);
                                    }
                                    catch
                                    {
                                    }
                                    // The attachment count is read once, and each attachment is
                                    // then taken by index.
                                    int attachmentCount = parsedMime.Attachments.Length;
                                    for (int i = 0; i < attachmentCount; i++)
                                    {
                                        // Attachments with no disposition file name are skipped.
                                        if (parsedMime.Attachments[i].ContentDisposition_FileName != null)
                                        {
                                            try
                                            {
                                                // The decoded Data is tried first, and the encoded
                                                // form only if adding it throws. If both fail, this
                                                // one attachment is left out and the rest continue.
                                                mapiMessage.Attachments.Add(parsedMime.Attachments[i].ContentDisposition_FileName, parsedMime.Attachments[i].Data);
                                            }
                                            catch
                                            {
                                                try
                                                {
                                                    mapiMessage.Attachments.Add(parsedMime.Attachments[i].ContentDisposition_FileName, parsedMime.Attachments[i].DataEncoded);
                                                }
                                                catch
                                                {
                                                }
                                            }
                                        }
                                    }
                                    try
                                    {
                                        // The body is chosen in this order: HTML, then text, then
                                        // raw entity data. Text containing the key 7740 string is
                                        // stored as RTF, and other text as plain text.
                                        if (parsedMime.BodyHtml != null)
                                        {
                                            mapiMessage.SetBodyContent(parsedMime.BodyHtml, BodyContentType.Html);
                                        }
                                        else if (parsedMime.BodyText != null)
                                        {
                                            if (parsedMime.BodyText.Contains(PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(7740)))
                                            {
                                                mapiMessage.SetBodyContent(parsedMime.BodyText, BodyContentType.Rtf);
                                            }
                                            else
                                            {
                                                mapiMessage.SetBodyContent(parsedMime.BodyText, BodyContentType.PlainText);
                                            }
                                        }
                                        else
                                        {
                                            // This fallback runs only when the parsed message has
                                            // neither an HTML body nor a text body.
                                            int count = parsedMime.MimeEntities.Length;
                                            if (count > 0)
                                            {
                                                // Every entity with data overwrites the body, so the
                                                // last one wins. If three entities all carry data,
                                                // the third becomes the plain-text body.
                                                // ReadBytesAsString turns each entity's bytes into
                                                // text.
                                                for (int i = 0; i < count; i++)
                                                {
                                                    MimeEntity entity = parsedMime.MimeEntities[i];
                                                    if (entity.Data != null)
                                                    {
                                                        mapiMessage.SetBodyContent(ReadBytesAsString(entity.Data), BodyContentType.PlainText);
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
                                mapiMessage.Save(msgpath, SaveOptions.CreateSaveOptions(MailMessageSaveType.EmlxFormat));
                                currentLogProgress.saved_message_count++;
                            }
                            catch
                            {
                            }
                            // The status shows msgpath whether or not the save succeeded.
                            MigrationStatus.Invoke((MethodInvoker)delegate { MigrationStatus.Text = PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(43752) + rowCount.ToString() + PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(43786) + msgpath; });
                        }
                        else if (outputformat == PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(6072))
                        {
                            // The same steps as the branch above, differing only in the key 7756
                            // extension and the HtmlFormat save options. The copying code is
                            // repeated in each branch, so a change to one branch does not reach
                            // the others.
                            string emlpath = tempPath + PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(7692);
                            emlpath = CreateMimeFromLotus(emlpath, messageId, body, contentType, attachmentPaths, fromList,
                                toList, ccList, bccList, dateText, subject, receivedHeaders);
                            var safeSubject = subject;
                            safeSubject = RemoveSpecialCharacters(safeSubject);
                            string msgpath = outputFolder + PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(2040) + safeSubject +
                                                      PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(3066) + rowCount + PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(7756);
                            if (msgpath.Length > 250)
                            {
                                msgpath = outputFolder + PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(2040) + safeSubject.Substring(0, Math.Min(50, safeSubject.Length))
                                    + PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(3066) + rowCount + PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(7756);
                            }
                            try
                            {
                                var parsedMime = Mime.Parse(emlpath);
                                var entities = parsedMime.MimeEntities;
                                var mapiMessage = new MapiMessage();
                                if (entities != null)
                                {
                                    try
                                    {
                                        GetMessageHeader(parsedMime, mapiMessage);
                                        subject = parsedMime.MainEntity.Subject;
                                        mapiMessage.SetMessageFlags(MapiMessageFlags.MSGFLAG_READ);
                                    }
                                    catch
                                    {
                                    }
                                    int attachmentCount = parsedMime.Attachments.Length;
                                    for (int i = 0; i < attachmentCount; i++)
                                    {
                                        if (parsedMime.Attachments[i].ContentDisposition_FileName != null)
                                        {
                                            try
                                            {
                                                mapiMessage.Attachments.Add(parsedMime.Attachments[i].ContentDisposition_FileName, parsedMime.Attachments[i].Data);
                                            }
                                            catch
                                            {
                                                try
                                                {
                                                    mapiMessage.Attachments.Add(parsedMime.Attachments[i].ContentDisposition_FileName, parsedMime.Attachments[i].DataEncoded);
                                                }
                                                catch
                                                {
                                                }
                                            }
                                        }
                                    }
                                    try
                                    {
                                        if (parsedMime.BodyHtml != null)
                                        {
                                            mapiMessage.SetBodyContent(parsedMime.BodyHtml, BodyContentType.Html);
                                        }
                                        else if (parsedMime.BodyText != null)
                                        {
                                            if (parsedMime.BodyText.Contains(PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(7740)))
                                            {
                                                mapiMessage.SetBodyContent(parsedMime.BodyText, BodyContentType.Rtf);
                                            }
                                            else
                                            {
                                                mapiMessage.SetBodyContent(parsedMime.BodyText, BodyContentType.PlainText);
                                            }
                                        }
                                        else
                                        {
                                            int count = parsedMime.MimeEntities.Length;
                                            if (count > 0)
                                            {
                                                for (int i = 0; i < count; i++)
                                                {
                                                    MimeEntity entity = parsedMime.MimeEntities[i];
                                                    if (entity.Data != null)
                                                    {
                                                        mapiMessage.SetBodyContent(ReadBytesAsString(entity.Data), BodyContentType.PlainText);
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    catch
                                    {
                                    }
                                }
                                // The message is saved with Aspose's HtmlFormat save options to
                                // the key 7756 path, and the count rises only if this call
                                // returns.
                                mapiMessage.Save(msgpath, SaveOptions.CreateSaveOptions(MailMessageSaveType.HtmlFormat));
                                currentLogProgress.saved_message_count++;
                            }
                            catch
                            {
                            }
                            MigrationStatus.Invoke((MethodInvoker)delegate { MigrationStatus.Text = PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(43752) + rowCount.ToString() + PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(43786) + msgpath; });
                        }
                        else if (outputformat == PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(3056))
                        {
                            // This branch uses the key 3072 extension and saves with
                            // DefaultMsgUnicode. Every other step matches the two branches above
                            // it.
                            string emlpath = tempPath + PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(7692);
                            emlpath = CreateMimeFromLotus(emlpath, messageId, body, contentType, attachmentPaths, fromList,
                                toList, ccList, bccList, dateText, subject, receivedHeaders);
                            var safeSubject = subject;
                            safeSubject = RemoveSpecialCharacters(safeSubject);
                            string msgpath = outputFolder + PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(2040) + safeSubject +
                                                      PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(3066) + rowCount + PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(3072);
                            if (msgpath.Length > 250)
                            {
                                msgpath = outputFolder + PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(2040) + safeSubject.Substring(0, Math.Min(50, safeSubject.Length))
                                    + PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(3066) + rowCount + PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(3072);
                            }
                            try
                            {
                                var parsedMime = Mime.Parse(emlpath);
                                var entities = parsedMime.MimeEntities;
                                var mapiMessage = new MapiMessage();
                                if (entities != null)
                                {
                                    try
                                    {
                                        GetMessageHeader(parsedMime, mapiMessage);
                                        subject = parsedMime.MainEntity.Subject;
                                        mapiMessage.SetMessageFlags(MapiMessageFlags.MSGFLAG_READ);

                                    }
                                    catch
                                    {
                                    }
                                    int attachmentCount = parsedMime.Attachments.Length;
                                    for (int i = 0; i < attachmentCount; i++)
                                    {
                                        if (parsedMime.Attachments[i].ContentDisposition_FileName != null)
                                        {
                                            try
                                            {
                                                mapiMessage.Attachments.Add(parsedMime.Attachments[i].ContentDisposition_FileName, parsedMime.Attachments[i].Data);
                                            }
                                            catch
                                            {
                                                try
                                                {
                                                    mapiMessage.Attachments.Add(parsedMime.Attachments[i].ContentDisposition_FileName, parsedMime.Attachments[i].DataEncoded);
                                                }
                                                catch
                                                {
                                                }
                                            }
                                        }
                                    }
                                    try
                                    {
                                        if (parsedMime.BodyHtml != null)
                                        {
                                            mapiMessage.SetBodyContent(parsedMime.BodyHtml, BodyContentType.Html);
                                        }
                                        else if (parsedMime.BodyText != null)
                                        {
                                            if (parsedMime.BodyText.Contains(PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(7740)))
                                            {
                                                mapiMessage.SetBodyContent(parsedMime.BodyText, BodyContentType.Rtf);
                                            }
                                            else
                                            {
                                                mapiMessage.SetBodyContent(parsedMime.BodyText, BodyContentType.PlainText);
                                            }
                                        }
                                        else
                                        {
                                            int count = parsedMime.MimeEntities.Length;
                                            if (count > 0)
                                            {
                                                for (int i = 0; i < count; i++)
                                                {
                                                    MimeEntity entity = parsedMime.MimeEntities[i];
                                                    if (entity.Data != null)
                                                    {
                                                        mapiMessage.SetBodyContent(ReadBytesAsString(entity.Data), BodyContentType.PlainText);
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    catch
                                    {
                                    }
                                }
                                // DefaultMsgUnicode selects the Unicode MSG save options, and a
                                // failure here skips the count.
                                mapiMessage.Save(msgpath, SaveOptions.DefaultMsgUnicode);
                                currentLogProgress.saved_message_count++;
                            }
                            catch
                            {
                            }
                            MigrationStatus.Invoke((MethodInvoker)delegate { MigrationStatus.Text = PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(43752) + rowCount.ToString() + PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(43786) + msgpath; });
                        }
                        // The progress bar's Value is set to the row number and the summary row is
                        // refreshed, on the UI thread when needed, so the displayed saved count
                        // grows row by row.
                        if (MigrationPB.InvokeRequired)
                        {
                            MigrationPB.Invoke((MethodInvoker)delegate
                            {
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
                    // These references are cleared only when the loop runs to its end. A stop
                    // request returns before reaching here.
                    notesView = null;
                    notesViewCollection = null;
                }
            }
            catch (Exception ex)
            {
                // Only exceptions outside the inner try blocks reach this point, such as those
                // from GetView, the progress updates or the log branch. Such an exception ends the
                // remaining rows of this view.
                MessageBox.Show(ex.Message);
            }
        }
    }
}
