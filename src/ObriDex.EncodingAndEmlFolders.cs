/*
 * Provides byte and string conversion helpers, code-page lookup, parsers for address and
 * "key=value" text, a role-code mapper, and loading of a folder of .eml files into the message
 * list. Selecting a tree node matches its path against folderList to set currentFolderName, then
 * starts LoadSelectedFolder on a BackgroundWorker. The two DoWork handlers disable the tree and
 * call LoadEmlFolder on currentSourceFolder. That method parses each .eml file with LumiSoft's
 * Mime, builds one clsMessageHeader per message and adds it to listView_mailer. It fills the
 * shared folderMimeList and folderMessageHeaderList side by side and stores both on the folder
 * object.
 */
#region Using Directives

using System;
using System.Data;
using System.Data.OleDb;
using System.Drawing.Imaging;
using System.IO;
using System.Text;
using System.Data.SqlClient;
using System.ComponentModel;
using System.Linq;
using System.Xml.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using LumiSoft.Net.Mime;

#endregion

namespace ObriDex
{
    public partial class ObriDex : Form
    {
        /// <summary>
        /// Reads the first eight bytes as one Int64 in the machine's byte order and prefixes the
        /// decimal value with "X'". On a little-endian machine, the bytes 01 00 00 00 00 00 00 00
        /// give "X'1". Fewer than eight bytes make BitConverter throw, which gives "". A null array
        /// gives null.
        /// </summary>
        internal static string BytestoInt64(byte[] bytes)
        {
            if (bytes != null)
            {
                try
                {
                    return "X'" + BitConverter.ToInt64(bytes, 0);
                }
                catch
                {
                    return "";
                }
            }
            return null;
        }

        /// <summary>
        /// Decodes the bytes as UTF-16 little-endian, which is what Encoding.Unicode means in .NET.
        /// Null input gives null, so callers can tell "no data" from an empty string.
        /// </summary>
        internal static string BytestoUNICODE(byte[] bytes)
        {
            if (bytes != null)
                return Encoding.Unicode.GetString(bytes);
            return null;
        }

        /// <summary>
        /// Decodes UTF-8. Null input gives null, and any exception from decoding gives "" instead
        /// of reaching the caller.
        /// </summary>
        internal static string BytestoUTF8(byte[] bytes)
        {
            try
            {
                if (bytes != null)
                    return Encoding.UTF8.GetString(bytes);
                return null;
            }
            catch
            {
                return "";
            }
        }

        /// <summary>
        /// Parses the text as a base-16 Int32 and returns the four bytes of that value, in the
        /// machine's byte order, as upper-case hex pairs. On a little-endian machine "1A2B" becomes
        /// 0x1A2B, whose bytes are 2B 1A 00 00, so the result is "2B1A0000". "FFFFFFFF" parses to
        /// -1 and comes back unchanged. Text that is not hex, or that overflows 32 bits, gives "".
        /// </summary>
        private static string hexstrconverting(string hex)
        {
            try
            {
                var num = Convert.ToInt32(hex, 16);
                var bytes = BitConverter.GetBytes(num);
                var hexstr = "";
                foreach (var b in bytes)
                    hexstr += b.ToString("X2");


                return hexstr;
            }
            catch
            {
                return "";
            }
        }

        /// <summary>
        /// True only when every character is an ASCII digit '0' to '9'. An empty string passes
        /// because the loop never runs, so callers must rule out empty input first, as getEncoding
        /// does. Null would throw on text.Length.
        /// </summary>
        private static bool IsDigit(string text)
        {
            for (var k = 0; k < text.Length; k++)
            {
                var c = text[k];
                if (c < '0' || c > '9')
                    return false;
            }
            return true;
        }

        /// <summary>
        /// A folder name counts as a system folder when it is exactly 32 hex characters in either
        /// case, for example a GUID written without hyphens. Null or empty names give false.
        /// </summary>
        private static bool IsSystemFolder(string name)
        {
            if (!string.IsNullOrEmpty(name))
            {
                var pattern = @"^[0-9a-fA-F]{32}$";
                var rgx = new Regex(pattern, RegexOptions.IgnoreCase);
                if (rgx.IsMatch(name))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Turns an all-digit name into a numeric code page, as in "1252", and looks up any other
        /// name as a charset label, as in "utf-8". Empty input, an unknown name, or a digit string
        /// too long for Int32 falls back to Encoding.Default and does not throw.
        /// </summary>
        private Encoding getEncoding(string name)
        {
            var encoding = Encoding.Default;
            try
            {
                if (!string.IsNullOrEmpty(name))
                    if (IsDigit(name))
                    {
                        var codePage = Convert.ToInt32(name);
                        encoding = Encoding.GetEncoding(codePage);
                    }
                    else
                    {
                        encoding = Encoding.GetEncoding(name);
                    }
                return encoding;
            }
            catch
            {
                return encoding;
            }
        }

        /// <summary>
        /// Returns the first encoding from the detector's result for this text, or the given
        /// fallback when the detector yields nothing or throws. The loop body returns on its first
        /// pass, so later candidates are never looked at.
        /// </summary>
        private Encoding detectEncode(string text, Encoding encoding)
        {
            try
            {
                var probableEncodings = href.Utils.EncodingTools.DetectOutgoingEncodings(text, href.Utils.EncodingTools
                .AllEncodings, true);
                foreach (var detected in probableEncodings)
                    return detected;
                return encoding;
            }
            catch
            {
                return encoding;
            }
        }

        /// <summary>
        /// Pulls the user and domain out of a form such as "Name &lt;user@host&gt;", and falls back
        /// to "(user@host)" when no angle-bracket form is found. The results go out only through
        /// the ref parameters, and the method returns "" on every path. When nothing matches,
        /// username and domain keep whatever values the caller passed in.
        /// </summary>
        private static string getEmailFromSmtp(string address, ref string username, ref string domain)
        {
            // The .+ groups are greedy, so with "<a@b@c>" the user group takes "a@b" and the
            // domain group takes "c".
            var result = "";
            try
            {
                var matchColl = Regex.Matches(address, @"<(.+)@(.+)>");
                if (matchColl.Count == 0)
                    matchColl = Regex.Matches(address, @"\((.+)@(.+)\)");
                if (matchColl.Count >= 1)
                {
                    username = matchColl[0].Groups[1].Value;
                    domain = matchColl[0].Groups[2].Value;
                }
                return result;
            }
            catch
            {
                return result;
            }
        }

        /// <summary>
        /// Splits the text on spaces and takes the first token that begins with "main=", "stb=" or
        /// "sip=" as that key's value, with the prefix removed. All three outputs are cleared to ""
        /// first, so a missing key or any exception leaves "" and never an old value.
        /// </summary>
        private void getEmail(string text, ref string mainValue,
        ref string stbValue, ref string sipValue)
        {
            try
            {
                mainValue = "";
                stbValue = "";
                sipValue = "";
                if (!string.IsNullOrEmpty(text))
                {
                    // For "main=100 stb=200 sip=300 main=999" this gives 100, 200 and 300. The
                    // later "main=999" is ignored because mainValue is already set.
                    var arr = text.Split(new string[] { " " }, StringSplitOptions.RemoveEmptyEntries);
                    if (arr.Length >= 1)
                        foreach (var s in arr)
                        {
                            if (!string.IsNullOrEmpty(s))
                            {
                                // The Contains test ignores case but the prefix test does not. A
                                // token such as "MAIN=5" therefore enters this branch, is not
                                // taken, and the continue still stops it from reaching the stb and
                                // sip checks.
                                if (s.ToLower().Contains("main="))
                                {
                                    // Contains has already proved the token is at least five
                                    // characters long, so Substring(0, 5) cannot run past its end.
                                    var main = s.Substring(0, 5);
                                    if (main == "main=" && string.IsNullOrEmpty(mainValue))
                                        mainValue = s.Replace("main=", "").Trim();
                                    continue;
                                }
                                if (s.ToLower().Contains("stb="))
                                {
                                    var stb = s.Substring(0, 4);
                                    if (stb == "stb=" && string.IsNullOrEmpty(stbValue))
                                        stbValue = s.Replace("stb=", "").Trim();
                                    continue;
                                }
                                if (s.ToLower().Contains("sip="))
                                {
                                    var sip = s.Substring(0, 4);
                                    if (sip == "sip=" && string.IsNullOrEmpty(sipValue))
                                        sipValue = s.Replace("sip=", "").Trim();
                                }
                            }
                        }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Maps free text to a role code by searching for substrings. The result is one of "2",
        /// "5", "3", "13", "14", "9", "1" or "STAFF". The digit tests match anywhere, so "2015"
        /// holds "5" and maps to "5", and "10" holds "0" and maps to "9". Matching is
        /// case-sensitive: "staff", "guest" and "admin" are tested in lower case, while "Guest" and
        /// the longer role titles are tested as written.
        /// </summary>
        private string getRecognizeAs(string text)
        {
            // "STAFF" is the result only when no branch matches, for example for "Manager" or "".
            var recognizeAs = "STAFF";
            // Checks run in this order and stop at the first hit, so a string containing "4" maps
            // to "2" even if it also says "STAFF MANAGER". The "4" and "3" checks pass over "14"
            // and "13", which have their own branches below.
            if ((text.Contains("4") && !text.Contains("14")) || text.Contains("staff"))
                recognizeAs = "2";
            else if (text.Contains("5") || text.Contains("STAFF MANAGER"))
                recognizeAs = "5";
            else if ((text.Contains("3") && !text.Contains("13")) || text.Contains("LEGAL STAFF"))
                recognizeAs = "3";
            else if (text.Contains("13") || text.Contains("STAFF EXECUTIVE"))
                recognizeAs = "13";
            else if (text.Contains("14") || text.Contains("EXECUTIVE COMMITTEE MEMBER"))
                recognizeAs = "14";
            else if (text.Contains("0") || text.Contains("guest") || text.Contains("Guest") || text.Contains("N\\A") || text.Contains("4 UPDATE"))
                recognizeAs = "9";
            else if (text.Contains("1") || text.Contains("admin"))
                recognizeAs = "1";
            else
                recognizeAs = "STAFF";
            return recognizeAs;
        }

        /// <summary>
        /// Deletes the file if it exists. A null or empty path, or any I/O or permission error, is
        /// silently ignored.
        /// </summary>
        private static void SafeDelete(string path)
        {
            try
            {
                if (!string.IsNullOrEmpty(path))
                    if (File.Exists(path))
                        File.Delete(path);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Runs on tree selection. It does nothing until isLoaded is set. It resets stopRequested,
        /// finds the folderList entry whose path matches the selected node, and loads that folder
        /// on a background thread.
        /// </summary>
        private void folderTree_AfterSelect(object sender, TreeViewEventArgs e)
        {
            try
            {
                if (!isLoaded)
                    return;
                try
                {
                    stopRequested = false;
                    // If no node is selected, tn is null and tn.FullPath throws. The inner catch
                    // swallows that, so no load starts.
                    var tn = folderTree.SelectedNode;
                    var subpath = "";
                    currentFolderName = "";
                    subpath = tn.FullPath;
                    // Removes "mailFile\" from the node path, leaving the path below that root. A
                    // node equal to the root leaves the path unchanged, and an empty subpath skips
                    // the loop.
                    subpath = subpath.Replace(mailFile + "\\", "");
                    if (subpath != "")
                        foreach (var folder in folderList)
                        {
                            var folderpath = folder.folderpath;
                            // Both paths have their backslashes and hyphens stripped before
                            // comparison, so a nested view matches its node. If several entries
                            // match, the last one in the list wins.
                            folderpath = folderpath.Replace("\\", "");
                            subpath = subpath.Replace("\\", "");
                            folderpath = folderpath.Replace("-", "");
                            subpath = subpath.Replace("-", "");
                            if (subpath == folderpath)
                                currentFolderName = folder.foldername;
                        }
                    // An empty currentFolderName means no entry matched, so no worker is started.
                    // LoadSelectedFolder then runs on a thread-pool thread and reads
                    // currentFolderName from this shared field.
                    if (currentFolderName != "")
                    {
                        var worker = new BackgroundWorker();
                        worker.DoWork += new DoWorkEventHandler(LoadSelectedFolder);
                        worker.RunWorkerAsync();
                    }
                }
                catch
                {
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// The tree is disabled while LoadEmlFolder runs, so the user cannot start a second folder
        /// load. Both toggles go through Invoke when this runs on a worker thread, because WinForms
        /// controls may only be changed on the UI thread.
        /// </summary>
        private void EmlWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            if (folderTree.InvokeRequired)
            {
                folderTree.Invoke((MethodInvoker)delegate { folderTree.Enabled = false; });
            }
            else
            {
                folderTree.Enabled = false;
            }
            // LoadEmlFolder catches its own exceptions, so control always returns here and the
            // tree is always re-enabled.
            LoadEmlFolder(currentSourceFolder);
            if (folderTree.InvokeRequired)
            {
                folderTree.Invoke((MethodInvoker)delegate { folderTree.Enabled = true; });
            }
            else
            {
                folderTree.Enabled = true;
            }
        }

        /// <summary>
        /// Parses every ".eml" file directly in the folder at cFolderInfo.TreeNode.FullPath, which
        /// means the node's path is used as a disk path. It fills folderMimeList and
        /// folderMessageHeaderList in step and adds one row per message to listView_mailer. Both
        /// lists are replaced with new empty lists on every call. They are stored on cFolderInfo
        /// only when the folder has at least one file, so an empty folder leaves cFolderInfo's
        /// lists untouched.
        /// </summary>
        private void LoadEmlFolder(clsFolderList cFolderInfo)
        {
            folderMimeList = new System.Collections.Generic.List<Mime>();
            folderMessageHeaderList = new System.Collections.Generic.List<clsMessageHeader>();
            try
            {
                var folder = new DirectoryInfo(cFolderInfo.TreeNode.FullPath);
                if (folder.GetFiles().Count() > 0)
                {
                    // The file count includes files with any extension. It sets both the progress
                    // bar maximum and the "of N" total in the status text.
                    var countfile = folder.GetFiles().Count();
                    if (countfile > 0)
                    {
                        if (fromLabel.InvokeRequired)
                        {
                            fromLabel.Invoke((MethodInvoker)delegate
                            {
                                // The maximum is count + 1, while Value is set to the message
                                // index before it is incremented, so Value stays between 0 and
                                // count - 1 and never goes past Maximum.
                                Status_Progress_Bar.Maximum = countfile + 1;
                                statusLabel.Text = "Trying to Process : " + cFolderInfo.TreeNode.FullPath + "";
                            });
                        }
                        else
                        {
                            Status_Progress_Bar.Maximum = countfile + 1;
                            statusLabel.Text = "Trying to Process : " + cFolderInfo.TreeNode.FullPath + "";
                        }
                        if (countfile > 0)
                        {
                            // countj counts only messages that parsed. It is each header's index
                            // and its position in both lists, so header.no matches the index of
                            // its Mime in folderMimeList.
                            var countj = 0;
                            var counter = countfile;
                            foreach (var fi in folder.GetFiles())
                            {
                                var ext = fi.Extension;
                                // The extension is compared in lower case, so ".EML" files load
                                // too. Files with other extensions are skipped, but they still
                                // count toward the progress total.
                                if (ext.ToLower() == ".eml")
                                    try
                                    {
                                        // Mime.Parse reads the file from its path. A file that
                                        // fails to parse throws into the empty catch below and is
                                        // skipped without using up an index.
                                        var mailmsg = new Mime();
                                        mailmsg = Mime.Parse(fi.FullName);
                                        var tempheader = new clsMessageHeader();
                                        var sFrom = "";
                                        var sCC = "";
                                        var sBCC = "";
                                        var subject = "";
                                        var sTo = "";
                                        var dateText = "";
                                        // Addresses from every MIME entity are added onto the same
                                        // strings, each followed by ";", so two senders give
                                        // "a@x;b@y;". The subject is taken from the last entity
                                        // that has a non-null one.
                                        var mes = mailmsg.MimeEntities;
                                        if (mes != null)
                                        {
                                            foreach (var m in mes)
                                            {
                                                if (m.From != null)
                                                    try
                                                    {
                                                        var adds = m.From;
                                                        for (var k = 0; k < adds.Count; k++)
                                                        {
                                                            if (adds[k] == null)
                                                                continue;
                                                            try
                                                            {
                                                                // An entry that is not a MailboxAddress makes this
                                                                // direct cast throw. The per-entry catch skips that
                                                                // entry and keeps the rest of the list.
                                                                var mbadd = (MailboxAddress)adds[k];
                                                                if (mbadd != null)
                                                                    sFrom += mbadd.MailboxString + ";";
                                                            }
                                                            catch (Exception)
                                                            {
                                                            }
                                                        }
                                                    }
                                                    catch (Exception)
                                                    {
                                                    }
                                                if (m.Cc != null)
                                                    try
                                                    {
                                                        var addsCC = m.Cc;
                                                        for (var k1 = 0; k1 < addsCC.Count; k1++)
                                                        {
                                                            if (addsCC[k1] == null)
                                                                continue;
                                                            try
                                                            {
                                                                var mbaddCC = (MailboxAddress)addsCC[k1];
                                                                if (mbaddCC != null)
                                                                    sCC += mbaddCC.MailboxString + ";";
                                                            }
                                                            catch (Exception)
                                                            {
                                                            }
                                                        }
                                                    }
                                                    catch (Exception)
                                                    {
                                                    }
                                                if (m.Bcc != null)
                                                    try
                                                    {
                                                        var addsBCC = m.Bcc;
                                                        for (var k2 = 0; k2 < addsBCC.Count; k2++)
                                                        {
                                                            if (addsBCC[k2] == null)
                                                                continue;
                                                            try
                                                            {
                                                                var mbaddBCC = (MailboxAddress)addsBCC[k2];
                                                                if (mbaddBCC != null)
                                                                    sBCC += mbaddBCC.MailboxString + ";";
                                                            }
                                                            catch (Exception)
                                                            {
                                                            }
                                                        }
                                                    }
                                                    catch (Exception)
                                                    {
                                                    }
                                                if (m.To != null)
                                                    try
                                                    {
                                                        var addsTo = m.To;
                                                        for (var k3 = 0; k3 < addsTo.Count; k3++)
                                                        {
                                                            if (addsTo[k3] == null)
                                                                continue;
                                                            try
                                                            {
                                                                var mbaddTo = (MailboxAddress)addsTo[k3];
                                                                if (mbaddTo != null)
                                                                    sTo += mbaddTo.MailboxString + ";";
                                                            }
                                                            catch (Exception)
                                                            {
                                                            }
                                                        }
                                                    }
                                                    catch (Exception)
                                                    {
                                                    }
                                                if (m.Subject != null)
                                                    subject = m.Subject;
                                            }
                                            // The date comes from the main entity only and is set
                                            // only when MimeEntities is not null. Otherwise
                                            // dateText stays "".
                                            var date = mailmsg.MainEntity.Date;
                                            dateText = mailmsg.MainEntity.Date.ToString();
                                        }
                                        // The status becomes "With Attachment" if any attachment
                                        // entity has a content-disposition file name. Attachments
                                        // without one leave it as "No Attachment".
                                        tempheader.szATTSTAT = "No Attachment";
                                        foreach (var m in mailmsg.Attachments)
                                            if (m.ContentDisposition_FileName != null)
                                                tempheader.szATTSTAT = "With Attachment";
                                        tempheader.no = countj;
                                        tempheader.szDate = dateText;
                                        tempheader.szFrom = sFrom;
                                        tempheader.szSubject = subject;
                                        tempheader.szTO = sTo;
                                        tempheader.szCC = sCC;
                                        tempheader.szBCC = sBCC;
                                        // The list and the progress bar are changed on the UI
                                        // thread when this runs on a worker, in the same way as
                                        // the tree toggles in the DoWork handlers.
                                        if (listView_mailer.InvokeRequired)
                                        {
                                            listView_mailer.Invoke((MethodInvoker)delegate
                                            {
                                                Status_Progress_Bar.Value = countj;
                                                listView_mailer.AddObject(tempheader);
                                            });
                                        }
                                        else
                                        {
                                            Status_Progress_Bar.Value = countj;
                                            listView_mailer.AddObject(tempheader);
                                        }
                                        // The message and its header are added together, so the
                                        // two lists stay the same length.
                                        folderMimeList.Add(mailmsg);
                                        folderMessageHeaderList.Add(tempheader);
                                        countj += 1;
                                        // fromLabel is only used to test for and marshal to the UI
                                        // thread. The text actually shown is statusLabel's.
                                        if (fromLabel.InvokeRequired)
                                        {
                                            fromLabel.Invoke((MethodInvoker)delegate
                                            {
                                                if (subject != null)
                                                    statusLabel.Text = "Processed : " + countj + " of " + counter + " Subject : " + subject + "";
                                            });
                                        }
                                        else
                                        {
                                            if (subject != null)
                                                statusLabel.Text = "Processed : " + countj + " of " + counter + " Subject : " + subject + "";
                                        }
                                    }
                                    catch
                                    {
                                    }
                            }
                        }
                    }
                    // Both lists are handed to the folder object, so later reads of its message
                    // lists see the Mime objects and headers built in this call.
                    cFolderInfo.MBOXMessageList = folderMimeList;
                    cFolderInfo.MBOXMessageHeaderList = folderMessageHeaderList;
                }
            }
            catch (Exception ex)
            {
                // MessageBox.Show is called from whatever thread LoadEmlFolder is running on. When
                // it runs from a DoWork handler, that is the worker thread.
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Does the same thing as EmlWorker_DoWork, so either handler can be attached to a worker
        /// that loads currentSourceFolder.
        /// </summary>
        private void worker_DoWork(object sender, DoWorkEventArgs e)
        {
            // Same pattern as EmlWorker_DoWork: the tree stays disabled while LoadEmlFolder runs.
            if (folderTree.InvokeRequired)
            {
                folderTree.Invoke((MethodInvoker)delegate { folderTree.Enabled = false; });
            }
            else
            {
                folderTree.Enabled = false;
            }
            LoadEmlFolder(currentSourceFolder);
            if (folderTree.InvokeRequired)
            {
                folderTree.Invoke((MethodInvoker)delegate { folderTree.Enabled = true; });
            }
            else
            {
                folderTree.Enabled = true;
            }
        }
    }
}
