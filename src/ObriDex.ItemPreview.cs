/*
 * Fills the form's preview pane for one selected list entry. It looks the entry up in mailLinkList
 * by its 1-based number, clears and refills the attachment list, and copies szFrom, szSubject,
 * szDate, szTo and szCc into their text boxes. It then builds an HTML page for the entry and shows
 * it in browser_ribbon. The entry's type string picks one of four branches, which differ mainly in
 * how the page is built: from the stored body, from labelled header and date fields, or from
 * labelled contact fields. Every branch writes its page to the same file under tempPath, so each
 * call overwrites the previous preview, and Log_rtf receives the entry's plain text body.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Reflection;
using System.Resources;
using System.Runtime.Remoting;
using Microsoft.Win32;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Security;
using System.Reflection.Emit;

namespace ObriDex
{
	public partial class ObriDex : System.Windows.Forms.Form
	{
		/// <summary>
		/// Uses the selected row only for its szNo; everything displayed comes from the matching
		/// mailLinkList entry, not from row itself. A null row, a number of zero or less, or a type
		/// string that matches no branch leaves every control except the attachment list unchanged.
		/// In those cases the pane keeps showing the previously previewed item with an empty
		/// attachment list.
		/// </summary>
		private void ShowItemPreview( MailLinkList row )
		{
            int i = 0;
            MailLinkList node;
            String szType = "";
            String szHtml = "";
            String _body = "";
            String _plainbody = "";

            // Clearing is marshalled through folderTree.Invoke when the call comes from a thread
            // other than the one that owns the form's controls. Invoke runs the delegate
            // synchronously, so the list is empty before any attachment is added below.
            if (folderTree.InvokeRequired)
                folderTree.Invoke(new MethodInvoker(delegate { listAttachments_ribbon.Items.Clear(); }));
            else
                listAttachments_ribbon.Items.Clear();

            // i stays 0 when no row is given, which makes the lookup below skip entirely.
            if (row != null)
                i = row.szNo;
            // szNo is 1-based: a row with szNo 3 selects mailLinkList[2]. A number larger than the
            // list's count makes the indexer throw, and nothing in this method catches that.
            if (i > 0)
            {
                node = mailLinkList[i - 1];
                szType = node.szTYPE;
                // Each type string is fetched from a4RfjT6W0t by a numeric index, and == compares
                // strings by ordinal equality. This first branch accepts either of two type
                // strings.
                if (szType == qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(22764) || szType == qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(17176))
                {
                    try
                    {
                        // If List_Attachment is null, Count throws and the empty catch below
                        // swallows it, as it does any failure while adding items or icons. Items
                        // added before a failure stay in the list.
                        if (node.List_Attachment.Count > 0)
                        {
                            // Only this branch stores the item's attachment list in the form field
                            // attachmentList. The other branches add the same kind of items but
                            // leave that field holding whatever it held before.
                            attachmentList = node.List_Attachment;
                            foreach (AttachmentList _attachmentList in attachmentList)
                            {
                                //https://stackoverflow.com/questions/24056139/invokerequired-error-and-mechanism-to-read-data-using-api-tcp
                                if (folderTree.InvokeRequired)
                                    folderTree.Invoke(new MethodInvoker(delegate
                                        {
                                            // Each item shows the attachment's fileName with the
                                            // image index that iconListManager.AddFileIcon returns
                                            // for its filepath. Because Invoke blocks until the
                                            // delegate has run, items are added in list order.
                                            listAttachments_ribbon.Items.Add(_attachmentList.fileName, iconListManager.AddFileIcon(_attachmentList.filepath));

                                        }));
                                else
                                    listAttachments_ribbon.Items.Add(_attachmentList.fileName, iconListManager.AddFileIcon(_attachmentList.filepath));

                            }
                        }
                    }
                    catch (Exception) { }
                    // These assignments come after the attachment block, so they run even when
                    // attachment listing failed part way.
                    fromTextBox.Text = node.szFrom;
                    subjectTextBox.Text = node.szSubject;
                    dateTextBox.Text = node.szDate;
                    toTextBox.Text = node.szTo;
                    ccTextBox.Text = node.szCc;
                    _body = node.body;
                    _plainbody = node.plainbody;
                    // The stored HTML body is cleaned with string replacements here and below. The
                    // node's own body field is not changed, since each Replace returns a new
                    // string.
                    _body = _body.Replace(qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(6776), qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(6704));
                    String previewPath = tempPath + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(23278);
                    // The StreamWriter constructor creates the file or truncates an existing one,
                    // and writes UTF-8 text. It throws if the path's folder does not exist or
                    // cannot be written.
                    StreamWriter sw = new StreamWriter(previewPath);

                    // When the entry has an HTML body, that body is shown after cleanup. The plain
                    // text body is used only when the HTML body is null or empty.
                    if (!string.IsNullOrEmpty(_body))
                    {
                        // The replacements run in this order, and each one sees the result of the
                        // one before. Most delete a string entirely, and one swaps a string for
                        // another. Reordering them can change the output where one removed string
                        // contains or overlaps another.
                        _body = _body.Replace(qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(7526), "");
                        _body = _body.Replace(qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(7536), "");
                        _body = _body.Replace(qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(7328), "");
                        _body = _body.Replace(qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(7546), "");
                        _body = _body.Replace(qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(7556), "");
                        _body = _body.Replace(qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(7566), qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(7576));
                        _body = _body.Replace(qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(7582), "");
                        _body = _body.Replace(qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(7592), "");
                        _body = _body.Replace(qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(7602), "");
                        _body = _body.Replace(qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(7612), "");
                        _body = _body.Replace(qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(7622), "");
                        _body = _body.Replace(qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(7632), "");
                        _body = _body.Replace(qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(7642), "");
                        _body = _body.Replace(qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(7652), "");
                        // Only occurrences directly followed by Environment.NewLine are removed,
                        // which is "\r\n" on Windows. A body using bare "\n" line ends keeps this
                        // string, as does any occurrence elsewhere.
                        _body = _body.Replace(qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(7338) + System.Environment.NewLine, "");
                        sw.Write(_body);
                    }
                    else
                    {
                        // Plain text is HTML-encoded first so characters such as < and & display
                        // literally; for example "a < b & c" becomes "a &lt; b &amp; c". Encoding
                        // has to come before the newline replacement, or the replacement string
                        // would itself be encoded.
                        _body = System.Net.WebUtility.HtmlEncode(_plainbody);
                        // Each Environment.NewLine is replaced by the same string (index 23308)
                        // that ends every labelled field in the other branches. The plain text's
                        // lines are therefore separated the same way those fields are.
                        _body = _body.Replace(System.Environment.NewLine, qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(23308));
                        sw.Write(_body);
                    }
                    // Closing flushes the buffered text to disk. The browser must not be pointed
                    // at the file before this, or it could load a partial page.
                    sw.Close();
                    // The browser is navigated only when the file is found after writing. Log_rtf
                    // is updated under the same condition, so both stay on the previous item if
                    // the file is missing.
                    if (File.Exists(previewPath))
                    {
                        // Setting Url makes the browser control navigate to a file URI built from
                        // previewPath. The Uri constructor throws if previewPath is not an
                        // absolute path.
                        browser_ribbon.Url = (new System.Uri(previewPath));
                        // Log_rtf always gets the plain text body, even when the browser shows the
                        // HTML body.
                        Log_rtf.Text = _plainbody;
                    }
                }
                else if (szType == qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(16278))
                {
                    // The page starts with two fixed strings. The first (index 23320) is shared
                    // with the next branch, while the second differs between the two branches.
                    szHtml += qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(23320);
                    szHtml += qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(23430);

                    // Each field is written as a label string, then the HTML-encoded value, then
                    // the closing string at index 23308. The fixed order is sender, subject,
                    // locations, startdate, enddate, body. The body is encoded here too, so any
                    // markup it holds appears as text rather than being rendered.
                    szHtml = szHtml + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(23506) + System.Net.WebUtility.HtmlEncode(node.szFrom) + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(23308);
                    szHtml = szHtml + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(23536) + System.Net.WebUtility.HtmlEncode(node.szSubject) + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(23308);
                    szHtml = szHtml + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(23572) + System.Net.WebUtility.HtmlEncode(node.locations) + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(23308);
                    szHtml = szHtml + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(23610) + System.Net.WebUtility.HtmlEncode(node.startdate) + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(23308);
                    szHtml = szHtml + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(23652) + System.Net.WebUtility.HtmlEncode(node.enddate) + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(23308);
                    szHtml = szHtml + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(23690) + System.Net.WebUtility.HtmlEncode(node.body) + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(23308);

                    // Unlike the first branch, attachments are added directly, with no
                    // InvokeRequired check, so this path needs the caller to be on the controls'
                    // thread. As in the first branch, any exception in this block is swallowed and
                    // the page is still written.
                    try
                    {
                        if (node.List_Attachment.Count > 0)
                        {
                            List<AttachmentList> attachments = node.List_Attachment;
                            foreach (AttachmentList _attachmentList in attachments)
                            {
                                listAttachments_ribbon.Items.Add(_attachmentList.fileName, iconListManager.AddFileIcon(_attachmentList.filepath));
                            }
                        }
                    }
                    catch (Exception) { }
                    // The text boxes get the raw field values, while the page above used
                    // HTML-encoded copies.
                    fromTextBox.Text = node.szFrom;
                    subjectTextBox.Text = node.szSubject;
                    dateTextBox.Text = node.szDate;
                    toTextBox.Text = node.szTo;
                    ccTextBox.Text = node.szCc;

                    _body = node.body;
                    _plainbody = node.plainbody;
                    // The page is written exactly as built, with none of the body cleanup
                    // replacements, to the same preview file every branch uses.
                    String previewPath = tempPath + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(23278);
                    StreamWriter sw = new StreamWriter(previewPath);
                    sw.Write(szHtml);
                    sw.Close();
                    if (File.Exists(previewPath))
                    {
                        browser_ribbon.Url = (new System.Uri(previewPath));
                        Log_rtf.Text = _plainbody;
                    }
                }
                else if (szType == qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(2592))
                {
                    // Same first string as the previous branch but a different second one. The
                    // page then lists sender, subject, startdate and enddate, with no locations or
                    // body.
                    szHtml += qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(23320);
                    szHtml += qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(23744);

                    // The sender label here (index 23812) and the end label (index 23842) differ
                    // from the previous branch. The subject and start labels are the same strings
                    // as there.
                    szHtml = szHtml + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(23812) + System.Net.WebUtility.HtmlEncode(node.szFrom) + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(23308);
                    szHtml = szHtml + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(23536) + System.Net.WebUtility.HtmlEncode(node.szSubject) + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(23308);
                    szHtml = szHtml + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(23610) + System.Net.WebUtility.HtmlEncode(node.startdate) + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(23308);
                    szHtml = szHtml + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(23842) + System.Net.WebUtility.HtmlEncode(node.enddate) + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(23308);

                    try
                    {
                        // Same swallowed-exception attachment listing as the previous branch: no
                        // marshalling through Invoke, and the list is not stored in
                        // attachmentList.
                        if (node.List_Attachment.Count > 0)
                        {
                            List<AttachmentList> attachments = node.List_Attachment;
                            foreach (AttachmentList _attachmentList in attachments)
                            {
                                listAttachments_ribbon.Items.Add(_attachmentList.fileName, iconListManager.AddFileIcon(_attachmentList.filepath));
                            }
                        }
                    }
                    catch (Exception) { }
                    fromTextBox.Text = node.szFrom;
                    subjectTextBox.Text = node.szSubject;
                    dateTextBox.Text = node.szDate;
                    toTextBox.Text = node.szTo;
                    ccTextBox.Text = node.szCc;

                    _body = node.body;
                    _plainbody = node.plainbody;

                    // Written and loaded exactly as in the previous branch. The plain text body
                    // goes to Log_rtf even though the page does not include it.
                    String previewPath = tempPath + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(23278);
                    StreamWriter sw = new StreamWriter(previewPath);
                    sw.Write(szHtml);
                    sw.Close();
                    if (File.Exists(previewPath))
                    {
                        browser_ribbon.Url = (new System.Uri(previewPath));
                        Log_rtf.Text = _plainbody;
                    }
                }
                else if (szType == qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(22776) || szType == qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(17196))
                {
                    // This branch starts from a single fixed string and adds no attachments, so
                    // the attachment list stays as it was cleared at the top of the method.
                    szHtml = qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(0);
                    // The header text boxes are filled from the same five fields as in the other
                    // branches, even though the page below is built from other fields.
                    fromTextBox.Text = node.szFrom;
                    subjectTextBox.Text = node.szSubject;
                    dateTextBox.Text = node.szDate;
                    toTextBox.Text = node.szTo;
                    ccTextBox.Text = node.szCc;
                    _plainbody = node.plainbody;

                    // Each field below is added only when it is not exactly the empty string, so
                    // empty fields produce neither label nor value. A null field is not equal to
                    // "", so it passes the check. HtmlEncode returns null for it, and
                    // concatenation treats that as empty, leaving the label with no value.
                    if (node.ShortName != "")
                    {
                        szHtml = szHtml + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(23880) + System.Net.WebUtility.HtmlEncode(node.ShortName) + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(23308);
                    }

                    // Worked example: a CompanyName of "A & B" adds its label, then "A &amp; B",
                    // then the closing string, and the browser shows it as "A & B".
                    if (node.CompanyName != "")
                    {
                        szHtml = szHtml + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(23922) + System.Net.WebUtility.HtmlEncode(node.CompanyName) + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(23308);
                    }
                    if (node.JobTitle != "")
                    {
                        szHtml = szHtml + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(23968) + System.Net.WebUtility.HtmlEncode(node.JobTitle) + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(23308);
                    }
                    if (node.Department != "")
                    {
                        szHtml = szHtml + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(24008) + System.Net.WebUtility.HtmlEncode(node.Department) + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(23308);
                    }
                    if (node.Location != "")
                    {
                        szHtml = szHtml + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(23572) + System.Net.WebUtility.HtmlEncode(node.Location) + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(23308);
                    }
                    if (node.Comment != "")
                    {
                        szHtml = szHtml + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(24050) + System.Net.WebUtility.HtmlEncode(node.Comment) + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(23308);
                    }
                    if (node.Assistant != "")
                    {
                        szHtml = szHtml + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(24086) + System.Net.WebUtility.HtmlEncode(node.Assistant) + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(23308);
                    }
                    if (node.Manager != "")
                    {
                        szHtml = szHtml + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(24126) + System.Net.WebUtility.HtmlEncode(node.Manager) + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(23308);
                    }
                    if (node.Spouse != "")
                    {
                        szHtml = szHtml + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(24162) + System.Net.WebUtility.HtmlEncode(node.Spouse) + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(23308);
                    }
                    if (node.Children != "")
                    {
                        szHtml = szHtml + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(24196) + System.Net.WebUtility.HtmlEncode(node.Children) + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(23308);
                    }
                    if (node.OfficePhoneNumber != "")
                    {
                        szHtml = szHtml + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(24234) + System.Net.WebUtility.HtmlEncode(node.OfficePhoneNumber) + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(23308);
                    }
                    if (node.OfficeFAXPhoneNumber != "")
                    {
                        szHtml = szHtml + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(24294) + System.Net.WebUtility.HtmlEncode(node.OfficeFAXPhoneNumber) + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(23308);
                    }
                    if (node.CellPhoneNumber != "")
                    {
                        szHtml = szHtml + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(24362) + System.Net.WebUtility.HtmlEncode(node.CellPhoneNumber) + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(23308);
                    }
                    if (node.PhoneNumber_6 != "")
                    {
                        szHtml = szHtml + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(24418) + System.Net.WebUtility.HtmlEncode(node.PhoneNumber_6) + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(23308);
                    }
                    if (node.PhoneNumber != "")
                    {
                        szHtml = szHtml + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(24468) + System.Net.WebUtility.HtmlEncode(node.PhoneNumber) + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(23308);
                    }
                    if (node.HomeFAXPhoneNumber != "")
                    {
                        szHtml = szHtml + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(24514) + System.Net.WebUtility.HtmlEncode(node.HomeFAXPhoneNumber) + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(23308);
                    }
                    if (node.WebSite != "")
                    {
                        szHtml = szHtml + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(24578) + System.Net.WebUtility.HtmlEncode(node.WebSite) + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(23308);
                    }
                    if (node.OfficeZIP != "")
                    {
                        szHtml = szHtml + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(24614) + System.Net.WebUtility.HtmlEncode(node.OfficeZIP) + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(23308);
                    }
                    if (node.OfficeCountry != "")
                    {
                        szHtml = szHtml + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(24656) + System.Net.WebUtility.HtmlEncode(node.OfficeCountry) + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(23308);
                    }
                    if (node.Zip != "")
                    {
                        szHtml = szHtml + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(24706) + System.Net.WebUtility.HtmlEncode(node.Zip) + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(23308);
                    }
                    if (node.country != "")
                    {
                        szHtml = szHtml + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(24706) + System.Net.WebUtility.HtmlEncode(node.country) + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(23308);
                    }
                    if (node.Birthday != "")
                    {
                        szHtml = szHtml + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(24734) + System.Net.WebUtility.HtmlEncode(node.Birthday) + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(23308);
                    }
                    if (node.Form != "")
                    {
                        szHtml = szHtml + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(24774) + System.Net.WebUtility.HtmlEncode(node.Form) + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(23308);
                    }
                    if (node.HomeAddress != "")
                    {
                        szHtml = szHtml + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(24804) + System.Net.WebUtility.HtmlEncode(node.HomeAddress) + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(23308);
                    }
                    if (node.FullName != "")
                    {
                        szHtml = szHtml + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(24850) + System.Net.WebUtility.HtmlEncode(node.FullName) + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(23308);
                    }
                    // The page order is fixed by the order of these checks, not by any order in
                    // the entry. A new field appears wherever its check is inserted.
                    if (node.AreaCodeFromLoc != "")
                    {
                        szHtml = szHtml + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(24890) + System.Net.WebUtility.HtmlEncode(node.AreaCodeFromLoc) + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(23308);
                    }
                    if (node.MiscPhone1 != "")
                    {
                        szHtml = szHtml + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(24948) + System.Net.WebUtility.HtmlEncode(node.MiscPhone1) + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(23308);
                    }
                    if (node.MiscPhone2 != "")
                    {
                        szHtml = szHtml + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(24992) + System.Net.WebUtility.HtmlEncode(node.MiscPhone2) + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(23308);
                    }
                    if (node.MiscPhone3 != "")
                    {
                        szHtml = szHtml + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(25036) + System.Net.WebUtility.HtmlEncode(node.MiscPhone3) + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(23308);
                    }
                    if (node.PersPager != "")
                    {
                        szHtml = szHtml + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(25080) + System.Net.WebUtility.HtmlEncode(node.PersPager) + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(23308);
                    }
                    if (node.Anniversary != "")
                    {
                        szHtml = szHtml + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(25122) + System.Net.WebUtility.HtmlEncode(node.Anniversary) + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(23308);
                    }
                    if (node.AltFullNameSort != "")
                    {
                        szHtml = szHtml + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(25166) + System.Net.WebUtility.HtmlEncode(node.AltFullNameSort) + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(23308);
                    }
                    if (node.MailDomain != "")
                    {
                        szHtml = szHtml + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(25224) + System.Net.WebUtility.HtmlEncode(node.MailDomain) + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(23308);
                    }
                    if (node.MailSystem != "")
                    {
                        szHtml = szHtml + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(25268) + System.Net.WebUtility.HtmlEncode(node.MailSystem) + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(23308);
                    }
                    if (node.NameDisplayPref != "")
                    {
                        szHtml = szHtml + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(25312) + System.Net.WebUtility.HtmlEncode(node.NameDisplayPref) + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(23308);
                    }
                    if (node.Title != "")
                    {
                        szHtml = szHtml + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(25368) + System.Net.WebUtility.HtmlEncode(node.Title) + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(23308);
                    }
                    if (node.Suffix != "")
                    {
                        szHtml = szHtml + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(25400) + System.Net.WebUtility.HtmlEncode(node.Suffix) + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(23308);
                    }
                    if (node.Categories != "")
                    {
                        szHtml = szHtml + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(25434) + System.Net.WebUtility.HtmlEncode(node.Categories) + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(23308);
                    }
                    if (node.OfficeStreetAddress != "")
                    {
                        szHtml = szHtml + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(25476) + System.Net.WebUtility.HtmlEncode(node.OfficeStreetAddress) + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(23308);
                    }
                    if (node.OfficeCity != "")
                    {
                        szHtml = szHtml + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(25540) + System.Net.WebUtility.HtmlEncode(node.OfficeCity) + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(23308);
                    }
                    if (node.OfficeState != "")
                    {
                        szHtml = szHtml + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(25584) + System.Net.WebUtility.HtmlEncode(node.OfficeState) + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(23308);
                    }
                    if (node.StreetAddress != "")
                    {
                        szHtml = szHtml + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(25630) + System.Net.WebUtility.HtmlEncode(node.StreetAddress) + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(23308);
                    }
                    if (node.City != "")
                    {
                        szHtml = szHtml + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(25680) + System.Net.WebUtility.HtmlEncode(node.City) + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(23308);
                    }
                    if (node.State != "")
                    {
                        szHtml = szHtml + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(25710) + System.Net.WebUtility.HtmlEncode(node.State) + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(23308);
                    }
                    if (node.FirstName != "")
                    {
                        szHtml = szHtml + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(25742) + System.Net.WebUtility.HtmlEncode(node.FirstName) + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(23308);
                    }
                    if (node.MiddleInitial != "")
                    {
                        szHtml = szHtml + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(25784) + System.Net.WebUtility.HtmlEncode(node.MiddleInitial) + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(23308);
                    }
                    if (node.LastName != "")
                    {
                        szHtml = szHtml + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(25834) + System.Net.WebUtility.HtmlEncode(node.LastName) + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(23308);
                    }
                    if (node.MailAddress != "")
                    {
                        szHtml = szHtml + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(25874) + System.Net.WebUtility.HtmlEncode(node.MailAddress) + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(23308);
                    }
                    if (node.AltFullName != "")
                    {
                        szHtml = szHtml + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(25920) + System.Net.WebUtility.HtmlEncode(node.AltFullName) + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(23308);
                    }
                    if (node.AltFullNameLanguage != "")
                    {
                        szHtml = szHtml + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(25968) + System.Net.WebUtility.HtmlEncode(node.AltFullNameLanguage) + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(23308);
                    }
                    if (node.InternetAddress != "")
                    {
                        szHtml = szHtml + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(26034) + System.Net.WebUtility.HtmlEncode(node.InternetAddress) + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(23308);
                    }
                    // This is the last field. The page ends with its closing string, or with the
                    // closing string of the last non-empty field before it.
                    if (node.BusinessAddress != "")
                    {
                        szHtml = szHtml + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(26088) + System.Net.WebUtility.HtmlEncode(node.BusinessAddress) + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(23308);
                    }


                    // Same write-and-load step as the other branches. If the constructor or the
                    // write throws, the exception leaves the method and the browser keeps the
                    // previous page.
                    String previewPath = tempPath + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(23278);
                    StreamWriter sw = new StreamWriter(previewPath);
                    sw.Write(szHtml);
                    sw.Close();
                    if (File.Exists(previewPath))
                    {
                        browser_ribbon.Url = (new System.Uri(previewPath));
                        Log_rtf.Text = _plainbody;
                    }
                }
            }
        }
    }
}
