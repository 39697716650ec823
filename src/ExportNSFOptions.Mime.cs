/*
 * Writes one e-mail message as a MIME file from flat strings, using the LumiSoft Mime classes, and
 * provides two text helpers. CreateMimeFromLotus fills the main entity's headers in a fixed order:
 * To, Cc, Bcc, From, Date, Received, then Subject. It then makes the message multipart/mixed, adds
 * one child part per attachment path and one body part, and saves the result to the given path.
 * ParseChangeableAttributeArray turns the header object into the strings written as Received
 * lines. ImportMIME reads a file into one string without its NUL characters, and ConvertHtmlToText
 * reduces HTML to plain text through a chain of regex replacements whose order matters.
 */
using LumiSoft.Net.Mime;
using Aspose.Email.Mapi;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Microsoft.Exchange.WebServices.Data;
using Aspose.Email;
using System.Management;
using System.ComponentModel;
using qDx5nZQrl3oSyQkEEo;

namespace ObriDex
{
    public partial class ExportNSFOptions : Form
    {
        /// <summary>
        /// Builds one e-mail file at EMLDST from flat strings. Every stage has its own empty catch,
        /// so a bad recipient list, date, header, attachment or body leaves that part out and the
        /// rest is still written. Returns null when the file could not be written.
        /// </summary>
        private string CreateMimeFromLotus(string EMLDST, string MessageID, string CONTENTS, string CONTENTTYPE, string AttachFile, string FROM, string To, string CC, string BCC, string Date, string Subject, object HEADER)
        {
            // Holds the bare file name of the attachment being added; Path.GetFileName sets it
            // again for each attachment.
            string strFileName = "";

            try
            {
                //---- 새로운 메일 MIME 객체 생성
                Mime message = new Mime();
                // Every header and child part below is set on this main entity, and message.ToFile
                // at the end writes it out.
                MimeEntity mainEntity = message.MainEntity;

                //------------------해더설정

                // 받는 사람 등록
                mainEntity.To = new AddressList();

                // To, CC and BCC are trimmed outside their inner try blocks, so a null value in
                // any of them throws into the outer catch and the method returns null without
                // writing a file.
                To = To.Trim();
                if (To != "")
                {
                    // One try covers the whole list. If parsing or adding an entry throws, the
                    // entries already added stay in To, the rest of the list is dropped, and the
                    // other headers are still built.
                    try
                    {
                        String[] tokens;
                        // Recipients are separated by semicolons. The pieces are not trimmed, so a
                        // space after a semicolon stays part of the next token. An empty piece,
                        // such as the one after a trailing semicolon, is skipped.
                        tokens = To.Split(';');
                        foreach (String token in tokens)
                        {
                            if (token != "")  // 만약 비워 있지 않으면 
                            {
                                String[] parts;
                                // The token is split at every "<". With no "<" it is treated as a
                                // bare address. Otherwise the text before the first "<" is the
                                // display name, and the text after it, cut at the first ">", is
                                // the address. For "Team <x>" the parts are "Team " and "x>",
                                // giving the name "Team" and the address "x".
                                parts = Regex.Split(token, "<");
                                int nCount;
                                nCount = 0;
                                String displayName;
                                String address;

                                displayName = "";
                                address = "";

                                nCount = parts.Length;
                                if (nCount == 1)
                                {
                                    MailboxAddress mailbox;
                                    // MailboxAddress parses the single string itself. When that
                                    // yields no display name, the address is copied into it so the
                                    // header still shows a name.
                                    mailbox = new MailboxAddress(token);
                                    if (mailbox.DisplayName == "")
                                    {
                                        mailbox.DisplayName = mailbox.EmailAddress;
                                    }
                                    mainEntity.To.Add(mailbox);
                                }
                                else
                                {
                                    if (nCount > 1)
                                    {
                                        displayName = parts[0];
                                        // Double quotes, apostrophes and the "=?UTF-8?Q?" prefix
                                        // are removed, and each "=22" becomes a space before the
                                        // final trim. A quoted name such as "Team" therefore ends
                                        // up as Team, without quotes.
                                        displayName = displayName.Replace("\"", "");
                                        displayName = displayName.Replace("'", "");
                                        displayName = displayName.Replace("=?UTF-8?Q?", "");
                                        displayName = displayName.Replace("=22", " ");
                                        displayName = displayName.Trim();

                                        address = parts[1];
                                        // Only the text up to the first ">" is kept. For "a <b> c
                                        // <d>" the address is "b", and everything after the second
                                        // "<" is ignored.
                                        address = address.Split('>')[0].Trim();
                                    }
                                    // 이름이 없는 경우는 이메일 만 입력한다.
                                    if (displayName == address)
                                    {
                                        // When the cleaned name equals the address, the entry is
                                        // built from that one string, the same way as a token with
                                        // no "<".
                                        MailboxAddress mailbox;
                                        mailbox = new MailboxAddress(displayName);
                                        if (mailbox.DisplayName == "")
                                        {
                                            mailbox.DisplayName = mailbox.EmailAddress;
                                        }
                                        mainEntity.To.Add(mailbox);
                                    }
                                    else
                                    {
                                        // The name and address differ here, including when nothing
                                        // stands before the "<": "<x>" gives an empty name and the
                                        // address "x".
                                        mainEntity.To.Add(new MailboxAddress(displayName, address));
                                    }
                                }

                            }
                        }
                    }
                    catch { ;}
                }


                //CC
                mainEntity.Cc = new AddressList();
                // Cc is filled by the same rules as To: semicolon-separated tokens, "<" splitting
                // name from address, and a throw keeping only the entries added before it.
                CC = CC.Trim();
                if (CC != "")
                {
                    try
                    {
                        String[] tokens;
                        tokens = CC.Split(';');
                        foreach (String token in tokens)
                        {
                            if (token != "")  // 만약 비워 있지 않으면 
                            {
                                String[] parts;
                                parts = Regex.Split(token, "<");
                                int nCount;
                                nCount = 0;
                                String displayName;
                                String address;

                                displayName = "";
                                address = "";

                                nCount = parts.Length;
                                if (nCount == 1)
                                {
                                    MailboxAddress mailbox;
                                    mailbox = new MailboxAddress(token);
                                    if (mailbox.DisplayName == "")
                                    {
                                        mailbox.DisplayName = mailbox.EmailAddress;
                                    }
                                    mainEntity.Cc.Add(mailbox);
                                }
                                else
                                {
                                    if (nCount > 1)
                                    {
                                        displayName = parts[0];
                                        displayName = displayName.Replace("\"", "");
                                        displayName = displayName.Replace("'", "");
                                        displayName = displayName.Replace("=?UTF-8?Q?", "");
                                        displayName = displayName.Replace("=22", " ");
                                        displayName = displayName.Trim();

                                        address = parts[1];
                                        address = address.Split('>')[0].Trim();
                                    }
                                    // 이름이 없는 경우는 이메일 만 입력한다.
                                    if (displayName == address)
                                    {
                                        MailboxAddress mailbox;
                                        mailbox = new MailboxAddress(displayName);
                                        if (mailbox.DisplayName == "")
                                        {
                                            mailbox.DisplayName = mailbox.EmailAddress;
                                        }
                                        mainEntity.Cc.Add(mailbox);
                                    }
                                    else
                                    {
                                        mainEntity.Cc.Add(new MailboxAddress(displayName, address));
                                    }
                                }

                            }
                        }
                    }
                    catch { ;}
                }

                //BCC
                mainEntity.Bcc = new AddressList();
                // Bcc is filled exactly as To and Cc are.
                BCC = BCC.Trim();
                if (BCC != "")
                {
                    try
                    {
                        String[] tokens;
                        tokens = BCC.Split(';');
                        foreach (String token in tokens)
                        {
                            if (token != "")  // 만약 비워 있지 않으면 
                            {
                                String[] parts;
                                parts = Regex.Split(token, "<");
                                int nCount;
                                nCount = 0;
                                String displayName;
                                String address;

                                displayName = "";
                                address = "";

                                nCount = parts.Length;
                                if (nCount == 1)
                                {
                                    MailboxAddress mailbox;
                                    mailbox = new MailboxAddress(token);
                                    if (mailbox.DisplayName == "")
                                    {
                                        mailbox.DisplayName = mailbox.EmailAddress;
                                    }
                                    mainEntity.Bcc.Add(mailbox);
                                }
                                else
                                {
                                    if (nCount > 1)
                                    {
                                        displayName = parts[0];
                                        displayName = displayName.Replace("\"", "");
                                        displayName = displayName.Replace("'", "");
                                        displayName = displayName.Replace("=?UTF-8?Q?", "");
                                        displayName = displayName.Replace("=22", " ");
                                        displayName = displayName.Trim();

                                        address = parts[1];
                                        address = address.Split('>')[0].Trim();
                                    }
                                    // 이름이 없는 경우는 이메일 만 입력한다.
                                    if (displayName == address)
                                    {
                                        MailboxAddress mailbox;
                                        mailbox = new MailboxAddress(displayName);
                                        if (mailbox.DisplayName == "")
                                        {
                                            mailbox.DisplayName = mailbox.EmailAddress;
                                        }
                                        mainEntity.Bcc.Add(mailbox);
                                    }
                                    else
                                    {
                                        mainEntity.Bcc.Add(new MailboxAddress(displayName, address));
                                    }
                                }

                            }
                        }
                    }
                    catch { ;}
                }



                // 보내는 사람 등록
                if (FROM != "")
                {
                    try
                    {
                        mainEntity.From = new AddressList();
                        // From is created before this trim. A null FROM passes the check above and
                        // throws here, which leaves an empty From list and lets the rest of the
                        // message be built.
                        FROM = FROM.Trim();
                        String[] tokens;
                        tokens = FROM.Split(';');
                        foreach (String token in tokens)
                        {
                            if (token != "")  // 만약 비워 있지 않으면 
                            {
                                String[] parts;
                                parts = Regex.Split(token, "<");
                                int nCount;
                                nCount = 0;
                                nCount = parts.Length;
                                // 이름이 없는 경우는 이메일 만 입력한다.
                                if (nCount == 1)
                                {
                                    // Unlike To, a bare token is not parsed. It is passed
                                    // unchanged as both the display name and the address.
                                    mainEntity.From.Add(new MailboxAddress(token, token));
                                }
                                else
                                {
                                    String displayName;
                                    String address;
                                    displayName = "";
                                    address = "";
                                    if (nCount > 1)
                                    {
                                        displayName = parts[0];
                                        displayName = displayName.Replace("\"", "");
                                        displayName = displayName.Replace("'", "");
                                        displayName = displayName.Replace("=?UTF-8?Q?", "");
                                        displayName = displayName.Replace("=22", " ");
                                        displayName = displayName.Trim();

                                        address = parts[1];
                                        address = address.Split('>')[0].Trim();
                                    }
                                    // 이름과 이메일이 동일한 경우는 이메일 만 입력한다.
                                    if (displayName == address)
                                    {
                                        // When the cleaned name equals the address, the same
                                        // string fills both fields.
                                        mainEntity.From.Add(new MailboxAddress(displayName, displayName));
                                    }
                                    else
                                    {
                                        mainEntity.From.Add(new MailboxAddress(displayName, address));
                                    }
                                }
                            }
                        }
                    }
                    catch { ;}
                }
                
                //날짜 등록
                if (Date != null)
                {
                    if (Date != "")
                    {
                        try
                        {
                            // DateTime.Parse follows the current culture. Text it cannot read
                            // leaves the Date header unset rather than stopping the message.
                            mainEntity.Date = DateTime.Parse(Date);
                        }
                        catch
                        { ;}
                    }
                }

                //Received 등록
                try
                {
                    List<String> list = new List<string>();
                    if (HEADER != null)
                    {
                        // HEADER must be an object array. Each element becomes its own Received
                        // header, in array order, so an array with two values writes two
                        // Received lines.
                        list = ParseChangeableAttributeArray(HEADER);

                        foreach(string item in list)
                        {
                            mainEntity.Header.Add("Received", item);
                        }
                    }
                }
                catch { ;}

                // 제목 등록
                if (Subject != null)
                {
                    // A null subject leaves the Subject header unset, while an empty string is
                    // still assigned.
                    mainEntity.Subject = Subject;
                }



                //---------------바디설정
                       

                //----파일 첨부
                try
                {
                    // The main entity is made multipart/mixed even when there are no attachments,
                    // so the body further down is still added as a child part and not as the main
                    // entity's own content.
                    mainEntity.ContentType = MediaType_enum.Multipart_mixed;
                    if (AttachFile != "")
                    {
                        String[] attachmentPaths;
                        // Attachment paths are separated by entry 3050, the separator the caller
                        // joins them with. Empty pieces from leading or trailing separators are
                        // skipped.
                        attachmentPaths = Regex.Split(AttachFile, PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(3050));
                        foreach (String attachmentPath in attachmentPaths)
                        {
                            if (attachmentPath != "")
                            {
                                // Only the bare file name goes into the Content-Disposition
                                // filename; the folder part of the path is not written.
                                strFileName = Path.GetFileName(attachmentPath);

                                MimeEntity attachmentEntity;

                                attachmentEntity = mainEntity.ChildEntities.Add();
                                attachmentEntity.ContentType = MediaType_enum.Application_octet_stream;

                                // The type is picked by substring tests on the lower-cased path,
                                // in this order, so ".png" anywhere in the path counts:
                                // "chart.png.txt" is sent as an inline image. Paths matching none
                                // of the tests keep application/octet-stream and are marked as
                                // attachments.
                                if (attachmentPath.ToLower().Contains(".png"))
                                {
                                    attachmentEntity.ContentType = MediaType_enum.Image;
                                    attachmentEntity.ContentDisposition = ContentDisposition_enum.Inline;
                                }
                                else if (attachmentPath.ToLower().Contains(".gif"))
                                {
                                    attachmentEntity.ContentType = MediaType_enum.Image;
                                    attachmentEntity.ContentDisposition = ContentDisposition_enum.Inline;
                                }
                                else if (attachmentPath.ToLower().Contains(".jpg"))
                                {
                                    attachmentEntity.ContentType = MediaType_enum.Image_jpeg;
                                    attachmentEntity.ContentDisposition = ContentDisposition_enum.Inline;
                                }
                                else if (attachmentPath.ToLower().Contains(".jpeg"))
                                {
                                    attachmentEntity.ContentType = MediaType_enum.Image_jpeg;
                                    attachmentEntity.ContentDisposition = ContentDisposition_enum.Inline;
                                }
                                else if (attachmentPath.ToLower().Contains(".tiff"))
                                {
                                    attachmentEntity.ContentType = MediaType_enum.Image_tiff;
                                    attachmentEntity.ContentDisposition = ContentDisposition_enum.Inline;
                                }
                                else
                                {
                                    attachmentEntity.ContentDisposition = ContentDisposition_enum.Attachment;
                                }
                                // Every attachment part is base64-encoded, the inline images
                                // included.
                                attachmentEntity.ContentTransferEncoding = ContentTransferEncoding_enum.Base64;

                                attachmentEntity.ContentDisposition_FileName = strFileName;
                                // The file is read at this point. A missing or locked file throws;
                                // its empty part is taken out again and the attachments listed
                                // after it are still added.
                                try
                                {
                                    attachmentEntity.DataFromFile(attachmentPath);
                                }
                                catch
                                {
                                    mainEntity.ChildEntities.Remove(attachmentEntity);
                                }
                                
                            }
                        }
                    }
                }
                catch { ;}



                //---- 본문을 멥에 등록한다.
                try
                {
                    // The body part is added after all the attachment parts, so it becomes the
                    // last child of the multipart message.
                    MimeEntity bodyEntity = mainEntity.ChildEntities.Add();


                    // Only the text type (entry 6062) and the HTML type (entry 6072) are
                    // recognised. Both are sent quoted-printable and inline.
                    if (CONTENTTYPE == PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(6062))
                    {
                        bodyEntity.ContentType = MediaType_enum.Text_plain;
                        bodyEntity.ContentTransferEncoding = ContentTransferEncoding_enum.QuotedPrintable;
                        bodyEntity.ContentDisposition = ContentDisposition_enum.Inline;
                        bodyEntity.DataText = CONTENTS;
                    }
                    else if (CONTENTTYPE == PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(6072))
                    {
                        bodyEntity.ContentType = MediaType_enum.Text_html;
                        bodyEntity.ContentTransferEncoding = ContentTransferEncoding_enum.QuotedPrintable;
                        bodyEntity.ContentDisposition = ContentDisposition_enum.Inline;
                        bodyEntity.DataText = CONTENTS;

                    }

                    
                    
                    ///////////////////////////////본문끝
                }
                catch { ;}

                ////파일저장
                message.ToFile(EMLDST);
            }
            catch { EMLDST = null; }


            // The destination path is returned once the file is written. A failure outside the
            // per-part catches, such as the final save, returns null instead.
            return EMLDST;
        }
        

        
        /// <summary>
        /// Converts each array element with ToString and keeps the array order. A null argument
        /// returns null rather than an empty list.
        /// </summary>
        private List<string> ParseChangeableAttributeArray(object data)
        {
            List<string> retList = new List<string>();
            if (data == null)
                return null;
            // Anything that is not an object array throws InvalidCastException here. A null
            // element throws at ToString. The caller catches both and adds no Received header.
            object[] objs = (object[])data;
            foreach(object obj in objs)
            {
                retList.Add(obj.ToString());
            }
            return retList;
        }

        #region Import MBOX - MIME를 추출한다.
        //---- 파일에서 읽어들여 텍스트로 반환한다.
        static String ImportMIME(String Source)
        {
            // Characters are appended one at a time, so the result is the whole file as text minus
            // its NUL characters.
            String MIMETEXT = "";
            System.IO.StreamReader filestreamMIME;   //파일 읽기
            // The true argument lets a byte-order mark override UTF-8, so a UTF-16 file with a BOM
            // is still decoded correctly. A file without a BOM is read as UTF-8.
            filestreamMIME = new System.IO.StreamReader(Source, Encoding.UTF8, true);

            char character;  // 특수문자 확인
            int readCount = 0;

            while (!(filestreamMIME.EndOfStream == true))
            {
                character = (char)filestreamMIME.Read();
                // Characters with code 0 are left out. Every other character, line breaks and
                // control characters included, is kept as read.
                if (Convert.ToInt32(character) != 0)
                {
                    MIMETEXT = MIMETEXT + character;
                }
                readCount = readCount + 1;

            }

            filestreamMIME.Close();
            filestreamMIME.Dispose();

            return MIMETEXT;
        }


        //---- HTML 을 텍스트를 변경한다
        public static string ConvertHtmlToText(string source)
        {
            // Remove new lines since they are not visible in HTML


            string result = source.Replace("\r", " ");

            // Remove new lines since they are not visible in HTML
            result = result.Replace("\n", " ");

            // Remove tab spaces
            result = result.Replace("\t", string.Empty);

            // Remove multiple white spaces from HTML
            result = Regex.Replace(result, "\\s+", " ");

            // Remove HEAD tag
            result = Regex.Replace(result, @"<\s*head[^>]*>", "<head>", RegexOptions.IgnoreCase);
            // Opening head tags with attributes were just normalised to "<head>"; this does the
            // same for closing tags with inner spaces, so the pattern on the next line can find
            // both ends. Because "." does not match "\n", the earlier replacement of line breaks
            // with spaces is what lets that pattern span several source lines.
            result = Regex.Replace(result, @"<\s*/\s*head\s*>", "</head>", RegexOptions.IgnoreCase);
            // The match is non-greedy, so "<head>a</head>b<head>c</head>" loses both head blocks
            // but keeps "b".
            result = Regex.Replace(result, "<head.*?</head>", "", RegexOptions.IgnoreCase);

            // Remove any JavaScript
            result = Regex.Replace(result, @"<\s*script[^>]*>", "<script>", RegexOptions.IgnoreCase);
            // Script tags are normalised the same way as head tags, so that each script block,
            // attributes and all, is removed with its code by the next line.
            result = Regex.Replace(result, @"<\s*/\s*script\s*>", "</script>", RegexOptions.IgnoreCase);
            result = Regex.Replace(result, @"<script.*?</script>", "", RegexOptions.IgnoreCase);

            // Remove inline stylesheets
            result = Regex.Replace(result, @"<\s*style[^>]*>", "<style>", RegexOptions.IgnoreCase);
            // Style blocks are handled last among the three. The tag-to-line-break rules that
            // follow only match bare tags such as "<br>", "<br/>" or "<p>", so "<p class=x>" gets
            // no line break and is simply removed by the general tag strip.
            result = Regex.Replace(result, @"<\s*/\s*style\s*>", "</style>", RegexOptions.IgnoreCase);
            result = Regex.Replace(result, @"<style.*?</style>", string.Empty, RegexOptions.IgnoreCase);

            // Extract text from table's td
            result = Regex.Replace(result, @"<td([^>])*>", "\t", RegexOptions.IgnoreCase);

            // <br>
            result = Regex.Replace(result, @"<br((\s)*(/)*)*>", "\n", RegexOptions.IgnoreCase);

            // <li>
            result = Regex.Replace(result, @"<li((\s)*(/)*)*>", "\n", RegexOptions.IgnoreCase);

            // <div>
            result = Regex.Replace(result, @"<div((\s)*(/)*)*>", "\n", RegexOptions.IgnoreCase);

            // <p>
            result = Regex.Replace(result, @"<p((\s)*(/)*)*>", "\n", RegexOptions.IgnoreCase);

            // <h1> to <h9>
            result = Regex.Replace(result, @"<h(\d+)((\s)*(/)*)*>", "\n", RegexOptions.IgnoreCase);

            // remove any values between the tags <[< ... >]>
            // <[^>]*>
            // must be careful when using it because if any
            // < or > appears within the content itself, text
            // after that point will be completely lost
            result = Regex.Replace(result, @"<[^>]*>", string.Empty, RegexOptions.IgnoreCase);

            // replace special characters:
            result = Regex.Replace(result, @" ", " ", RegexOptions.IgnoreCase);
            // Entities are decoded only after all tags have been removed. A decoded "&lt;b&gt;"
            // therefore survives as the visible text "<b>" instead of being stripped as a tag. The
            // catch-all entity removal further down also takes plain text that fits its pattern:
            // "A & B; C" loses "& B;" and becomes "A  C".
            result = Regex.Replace(result, @"&bull;", "*", RegexOptions.IgnoreCase);
            result = Regex.Replace(result, @"&lsaquo;", "<", RegexOptions.IgnoreCase);
            result = Regex.Replace(result, @"&rsaquo;", ">", RegexOptions.IgnoreCase);
            result = Regex.Replace(result, @"&trade;", "(tm)", RegexOptions.IgnoreCase);
            result = Regex.Replace(result, @"&frasl;", "/", RegexOptions.IgnoreCase);
            result = Regex.Replace(result, @"&lt;", "<", RegexOptions.IgnoreCase);
            result = Regex.Replace(result, @"&gt;", ">", RegexOptions.IgnoreCase);
            result = Regex.Replace(result, @"&copy;", "(c)", RegexOptions.IgnoreCase);
            result = Regex.Replace(result, @"&reg;", "(r)", RegexOptions.IgnoreCase);
            // Any remaining entity of 2 to 6 characters between "&" and ";" is removed. For
            // example, "&amp;" and "&#169;" vanish entirely.
            result = Regex.Replace(result, @"&(.{2,6});", string.Empty, RegexOptions.IgnoreCase);

            // make line breaking consistent
            result = Regex.Replace(result, @"\n", "\n", RegexOptions.IgnoreCase);

            // Remove extra line breaks and tabs:
            // replace over 2 breaks with 2 and over 4 tabs with 4. 
            // Prepare first to remove any whitespaces in between
            // the escaped characters and remove redundant tabs in between line breaks
            result = Regex.Replace(result, "(\t)", "\t", RegexOptions.IgnoreCase);
            result = Regex.Replace(result, @"(\n)", "\n", RegexOptions.IgnoreCase);
            // A line holding only spaces or tabs becomes an empty line, so "\n \t\n" turns into
            // "\n\n".
            result = Regex.Replace(result, @"(\n( |\t)*\n)", "\n\n", RegexOptions.IgnoreCase);
            // A tab followed by spaces just before a line break is dropped, so a tab left by a
            // final "<td>" no longer trails its line: "a\t\n" becomes "a\n".
            result = Regex.Replace(result, @"(\t *\n)", "\n", RegexOptions.IgnoreCase);
            // Runs of three or more line breaks shrink to two, leaving at most one blank line
            // between blocks. It runs after the two steps above so that whitespace-only lines are
            // counted too: "\n \n\n" first becomes "\n\n\n" and then "\n\n".
            result = Regex.Replace(result, @"\n\n\n*", "\n\n", RegexOptions.IgnoreCase);

            string mystring = @"\t\t\t*";
            string rstring = @"\t\t";
            for (int i = 0; i < result.Length; i++)
            {
                result = result.Replace(mystring, "\n");
                result = result.Replace(rstring, @"\t");

                mystring = mystring + "\r";
                rstring = rstring + "\t";
            }

            // that's it.
            return result;
        }
        #endregion


    }
}
