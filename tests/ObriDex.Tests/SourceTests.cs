using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Aspose.Email;
using Aspose.Email.Mapi;
using Aspose.Email.Storage.Pst;
using LoadDialogs;
using ObriDex;
using BrightIdeasSoftware;
using Xunit;

/// <summary>
/// Opening EML folders, MBOX files, MSG folders and PST files through File > Open, listing a
/// folder's messages and previewing one.
/// </summary>
public class SourceTests
{
    private readonly string temp = Ui.NewFolder();

    private static string Mail(string from, string to, string subject, string body, string attachment = null)
    {
        string text = "From: " + from + "\r\nTo: " + to + "\r\nCc: carol@example.com\r\nSubject: " + subject + "\r\nDate: Fri, 01 Mar 2024 09:30:00 +0000\r\nMIME-Version: 1.0\r\n";
        if (attachment == null)
        {
            return text + "Content-Type: text/plain\r\n\r\n" + body + "\r\n";
        }
        return text + "Content-Type: multipart/mixed; boundary=b\r\n\r\n--b\r\nContent-Type: text/html\r\n\r\n<p>" + body + "</p>\r\n--b\r\nContent-Type: text/plain; name=" + attachment
            + "\r\nContent-Disposition: attachment; filename=" + attachment + "\r\n\r\nnotes\r\n--b--\r\n";
    }

    /// <summary>
    /// Starts the main window and opens the source through File > Open's dialog; returns once the
    /// loading that the open starts is done.
    /// </summary>
    private ObriDex.ObriDex Open(Ui ui, string type, string path)
    {
        ObriDex.ObriDex form = new ObriDex.ObriDex();
        Ui.Set(form, "tempPath", temp);
        form.Show();
        ui.Pump(() => ui.Dialogs.Any());
        ui.Answer = dialog =>
        {
            Ui.Get<RadioButton[]>(dialog, "options").Single(o => (string)o.Tag == type).Checked = true;
            Ui.Get<TextBox>(dialog, "txtPath").Text = path;
            Ui.Call(dialog, "btnOk_Click", null, null);
        };
        Ui.Get<ToolStripButton>(form, "OpenBut").PerformClick();
        ui.Wait(1000);
        return form;
    }

    private static T[] Rows<T>(ObriDex.ObriDex form)
    {
        return Ui.Get<FastObjectListView>(form, "listView_mailer").Items.Cast<ListViewItem>().Select(i => (T)i.Tag).ToArray();
    }

    private static void Preview(ObriDex.ObriDex form, int row)
    {
        Ui.Get<FastObjectListView>(form, "listView_mailer").Items[row].Selected = true;
    }

    [Fact]
    public void AnEmlFolderShowsItsFoldersAndListsAndPreviewsTheirMessages()
    {
        string folder = Ui.NewFolder();
        Directory.CreateDirectory(folder + "Sub");
        File.WriteAllText(folder + "a.eml", Mail("Alice <alice@example.com>", "bob@example.com", "Root mail", "hello"));
        File.WriteAllText(Path.Combine(folder + "Sub", "b.eml"), Mail("Bob <bob@example.com>", "alice@example.com", "Budget", "numbers", "budget.txt"));
        File.WriteAllText(Path.Combine(folder + "Sub", "c.eml"), Mail("Carol <carol@example.com>", "alice@example.com", "Trip", "tickets"));
        File.WriteAllText(Path.Combine(folder + "Sub", "notes.txt"), "no mail here\r\n");
        using (Ui ui = new Ui())
        {
            ObriDex.ObriDex form = Open(ui, SelectSourceDialog.EML, folder);
            TreeView tree = Ui.Get<TreeView>(form, "folderTree");
            // The root's mail files are listed as the subfolders' are, and the scan lets go of the files it read.
            Assert.Contains("a.eml", tree.Nodes[0].Nodes.Cast<TreeNode>().Select(n => n.Text));
            File.Open(Path.Combine(folder + "Sub", "notes.txt"), FileMode.Open, FileAccess.ReadWrite, FileShare.None).Dispose();
            Assert.Equal("Root mail", Rows<clsMessageHeader>(form).Single().szSubject);
            tree.SelectedNode = tree.Nodes[0].Nodes.Cast<TreeNode>().Single(n => n.Text == "Sub");
            ui.Pump(() => Rows<clsMessageHeader>(form).Length == 2 && tree.Enabled);
            clsMessageHeader budget = Rows<clsMessageHeader>(form).Single(h => h.szSubject == "Budget");
            Assert.Contains("bob@example.com", budget.szFrom);
            Assert.Equal(("alice@example.com;", "carol@example.com;"), (budget.szTO, budget.szCC));
            Preview(form, Rows<clsMessageHeader>(form).ToList().IndexOf(budget));
            Assert.Equal("Budget", Ui.Get<TextBox>(form, "subjectTextBox").Text);
            Assert.Equal(("alice@example.com;", "carol@example.com;"), (Ui.Get<TextBox>(form, "toTextBox").Text, Ui.Get<TextBox>(form, "ccTextBox").Text));
            Assert.Contains("<p>numbers</p>", File.ReadAllText(temp + "26142"));
            Assert.Equal("budget.txt", Ui.Get<ListView>(form, "listAttachments_ribbon").Items.Cast<ListViewItem>().Single().Text);
            Assert.Equal("notes", File.ReadAllText(temp + "budget.txt").Trim());
        }
    }

    [Fact]
    public void AnMboxFileIsSplitIntoItsMessages()
    {
        string mbox = Ui.NewFolder() + "mail.mbx";
        File.WriteAllText(mbox, string.Concat(new[] { "One", "Two", "Three" }.Select(s => "From someone@example.com Fri Mar  1 09:30:00 2024\r\n" + Mail("Dan <dan@example.com>", "alice@example.com", s, "body " + s))));
        using (Ui ui = new Ui())
        {
            ObriDex.ObriDex form = Open(ui, SelectSourceDialog.MBOX, mbox);
            ui.Pump(() => Rows<clsMessageHeader>(form).Length == 3);
            Assert.Equal(new[] { "One", "Two", "Three" }, Rows<clsMessageHeader>(form).Select(h => h.szSubject));
            Preview(form, 1);
            Assert.Equal("Two", Ui.Get<TextBox>(form, "subjectTextBox").Text);
            Assert.Contains("carol@example.com", Ui.Get<TextBox>(form, "ccTextBox").Text);
            Assert.Contains("body Two", File.ReadAllText(temp + "26164"));
            ui.Pump(() => Ui.Get<TreeView>(form, "folderTree").Enabled);
            File.Open(mbox, FileMode.Open, FileAccess.ReadWrite, FileShare.None).Dispose();
        }
    }

    [Fact]
    public void AnMsgFolderListsItsItemsAndPreviewsAMailAndAContact()
    {
        string folder = Ui.NewFolder();
        MapiMessage mail = new MapiMessage();
        mail.Subject = "Invoice";
        mail.SenderName = "Erin";
        mail.Recipients.Add("bob@example.com", "Bob", MapiRecipientType.MAPI_TO);
        mail.Recipients.Add("carol@example.com", "Carol", MapiRecipientType.MAPI_CC);
        mail.SetBodyContent("<p>Please pay</p>", BodyContentType.Html);
        mail.Attachments.Add("invoice.txt", Encoding.UTF8.GetBytes("total 10"));
        mail.Save(folder + "invoice.msg", SaveOptions.DefaultMsgUnicode);
        MapiContact contact = new MapiContact();
        contact.NameInfo.GivenName = "Frank";
        contact.NameInfo.Surname = "Friend";
        contact.ProfessionalInfo.CompanyName = "Friends Ltd";
        contact.ProfessionalInfo.DepartmentName = "R&D <EMEA>";
        contact.Save(folder + "frank.msg", ContactSaveFormat.Msg);
        using (Ui ui = new Ui())
        {
            ObriDex.ObriDex form = Open(ui, SelectSourceDialog.MSG, folder);
            ui.Pump(() => Rows<clsMessageHeader>(form).Length == 2);
            clsMessageHeader[] rows = Rows<clsMessageHeader>(form);
            int invoice = rows.ToList().FindIndex(h => h.szSubject == "Invoice");
            Assert.Equal("Bob<bob@example.com>;", rows[invoice].szTO);
            Assert.Equal("Carol<carol@example.com>;", rows[invoice].szCC);
            Preview(form, invoice);
            Assert.Equal("Invoice", Ui.Get<TextBox>(form, "subjectTextBox").Text);
            Assert.Equal("total 10", File.ReadAllText(temp + "invoice.txt"));
            Assert.Contains("Please pay", File.ReadAllText(temp + "26142"));
            Preview(form, 1 - invoice);
            Assert.Contains("Friends Ltd", File.ReadAllText(temp + "extra.html"));
            Assert.Contains("Department::R&amp;D &lt;EMEA&gt;", File.ReadAllText(temp + "extra.html"));
        }
    }

    [Fact]
    public void AnMsgFolderPreviewsAnAppointmentAndATaskWithTheirTextAsWritten()
    {
        string folder = Ui.NewFolder();
        MapiCalendar appointment = new MapiCalendar();
        appointment.Subject = "Q&A <draft>";
        appointment.Location = "Room <4> & 5";
        appointment.Save(folder + "meeting.msg", Aspose.Email.Calendar.AppointmentSaveFormat.Msg);
        MapiTask task = new MapiTask();
        task.Subject = "Fix <br> & test";
        task.Save(folder + "task.msg", TaskSaveFormat.Msg);
        using (Ui ui = new Ui())
        {
            ObriDex.ObriDex form = Open(ui, SelectSourceDialog.MSG, folder);
            ui.Pump(() => Rows<clsMessageHeader>(form).Length == 2);
            int meeting = Rows<clsMessageHeader>(form).ToList().FindIndex(h => h.szSubject == "Q&A <draft>");
            Preview(form, meeting);
            Assert.Contains("<p>Location::Room &lt;4&gt; &amp; 5</p><p>Subject::Q&amp;A &lt;draft&gt;</p>", File.ReadAllText(temp + "extra.html"));
            Preview(form, 1 - meeting);
            Assert.Contains("<p>Subject::Fix &lt;br&gt; &amp; test</p>", File.ReadAllText(temp + "extra.html"));
        }
    }

    [Fact]
    public void APstFileShowsItsFoldersWithTheirItemCounts()
    {
        string pst = Ui.NewFolder() + "archive.pst";
        using (PersonalStorage storage = PersonalStorage.Create(pst, FileFormatVersion.Unicode))
        {
            FolderInfo inbox = storage.RootFolder.AddSubFolder("Inbox");
            inbox.AddMessage(new MapiMessage());
            inbox.AddMessage(new MapiMessage());
            inbox.AddSubFolder("Old");
        }
        using (Ui ui = new Ui())
        {
            ObriDex.ObriDex form = Open(ui, SelectSourceDialog.PST, pst);
            TreeNode root = Ui.Get<TreeView>(form, "folderTree").Nodes.Cast<TreeNode>().Single();
            TreeNode inbox = root.Nodes.Cast<TreeNode>().Single();
            Assert.Equal("Inbox [2]", inbox.Text);
            Assert.Equal("Old", inbox.Nodes.Cast<TreeNode>().Single().Text);
        }
    }

    [Fact]
    public void AMailFileThatDoesNotExistShowsTheCodesMessage()
    {
        using (Ui ui = new Ui())
        {
            Open(ui, SelectSourceDialog.MBOX, "/no/such/mail.mbx");
            ui.Pump(() => ui.Messages.Any());
            Assert.Contains("mail.mbx", ui.Messages.Single());
        }
    }
}
