using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Aspose.Email.Storage.Pst;
using MimeKit;
using ObriDex;
using Xunit;

/// <summary>
/// Exporting the ticked views through the main window's Export button and ExportNSFOptions, one
/// test per format, then the split rule, the demo limit and Cancel.
/// </summary>
public class ExportTests
{
    private readonly string destination = Ui.NewFolder().TrimEnd(Path.DirectorySeparatorChar);

    /// <summary>
    /// Opens the database, opens the export dialog with the Export button, lets choose pick the
    /// format, sets the destination as Browse does and starts the export; returns once the worker
    /// is done.
    /// </summary>
    private void Export(Ui ui, string database, Action<ExportNSFOptions> choose, Action<ExportNSFOptions> whileRunning = null)
    {
        ObriDex.ObriDex form = NsfTests.Open(ui, database, Ui.NewFolder());
        ui.Answer = form2 =>
        {
            ExportNSFOptions dialog = (ExportNSFOptions)form2;
            choose(dialog);
            Ui.Set(dialog, "destinationFolder", destination);
            Ui.Get<TextBox>(dialog, "txtDestinationFolder").Text = destination;
            if (whileRunning != null)
            {
                whileRunning(dialog);
            }
            Ui.Call(dialog, "OnStartClick", null, EventArgs.Empty);
            System.Threading.Thread worker = Ui.Get<System.Threading.Thread>(dialog, "exportThread");
            ui.Pump(() => worker == null || !worker.IsAlive);
            ui.Wait(300);
        };
        Ui.Get<ToolStripButton>(form, "WritePST").PerformClick();
        ui.Pump(() => ui.Dialogs.OfType<ExportNSFOptions>().Any() && Application.OpenForms.OfType<ExportNSFOptions>().Count() == 0);
    }

    private static Action<ExportNSFOptions> Combo(int id)
    {
        return dialog =>
        {
            ComboBox formats = Ui.Get<ComboBox>(dialog, "selectDestinationType");
            formats.SelectedIndex = formats.Items.IndexOf(id.ToString());
        };
    }

    private static Action<ExportNSFOptions> Option(string name)
    {
        return dialog => dialog.Controls.OfType<RadioButton>().Single(r => r.Text == name).PerformClick();
    }

    private string[] Written(string ending)
    {
        return Directory.GetFiles(destination, "*", SearchOption.AllDirectories).Where(f => f.EndsWith(ending)).ToArray();
    }

    private static string Mails(int count, int attachmentBytes = 0)
    {
        StringBuilder xml = new StringBuilder("<database><view name=\"Inbox\">");
        for (int i = 1; i <= count; i++)
        {
            xml.Append("<document><item name=\"7366\"><value>Mail " + i + "</value></item>");
            if (attachmentBytes > 0)
            {
                xml.Append("<attachment name=\"big.bin\" item=\"3036\">" + Convert.ToBase64String(new byte[attachmentBytes]) + "</attachment>");
            }
            xml.Append("</document>");
        }
        xml.Append("</view><view name=\"Archive\"><document><item name=\"7366\"><value>Old</value></item></document></view></database>");
        string path = Ui.NewFolder() + "db.xml";
        File.WriteAllText(path, xml.ToString());
        return path;
    }

    [Fact]
    public void PstHoldsAFolderPerViewAndOpensAgain()
    {
        using (Ui ui = new Ui())
        {
            Export(ui, Ui.Data("sample.nsf.xml"), Combo(456));
            Assert.Contains("Export was successful!", ui.Messages);
            using (PersonalStorage pst = PersonalStorage.FromFile(Written(".pst").Single()))
            {
                FolderInfo[] folders = pst.RootFolder.GetSubFolders().Cast<FolderInfo>().ToArray();
                Assert.Subset(folders.Select(f => f.DisplayName).ToHashSet(), new[] { "Calendar", "Contacts", "Inbox", "Outbox", "Sent Items", "Drafts" }.ToHashSet());
                Assert.Equal(2, folders.Single(f => f.DisplayName == "Inbox").ContentCount);
                Assert.Equal(1, folders.Single(f => f.DisplayName == "Contacts2682").ContentCount);
                Assert.Equal(1, folders.Single(f => f.DisplayName == "Calendar2058").ContentCount);
                Assert.Equal(1, folders.Single(f => f.DisplayName == "Tasks").ContentCount);
            }
            // The log list shows each view's loaded and saved counts.
            BrightIdeasSoftware.FastObjectListView log = Ui.Get<BrightIdeasSoftware.FastObjectListView>(ui.Dialogs.OfType<ExportNSFOptions>().Single(), "utmSummary");
            savingLogProgress[] rows = log.Items.Cast<ListViewItem>().Select(i => (savingLogProgress)i.Tag).ToArray();
            Assert.Equal(new[] { 1L, 1L, 1L, 2L }, rows.Select(r => r.loaded_message_count).OrderBy(n => n));
            Assert.Equal(new[] { 1L, 1L, 1L, 2L }, rows.Select(r => r.saved_message_count).OrderBy(n => n));
        }
    }

    [Fact]
    public void MsgFilesCarryTheMailsContactsAppointmentsAndTasks()
    {
        using (Ui ui = new Ui())
        {
            Export(ui, Ui.Data("sample.nsf.xml"), Option("MSG"));
            MsgReader.Outlook.Storage.Message[] items = Written("3072").Concat(Written(".msg")).Select(f => new MsgReader.Outlook.Storage.Message(f)).ToArray();
            MsgReader.Outlook.Storage.Message report = items.Single(m => m.Subject == "Quarterly report");
            Assert.Equal("bob@example.com", report.Recipients.First(r => r.Type == MsgReader.Outlook.RecipientType.To).Email);
            Assert.Equal(("Alice Example", "alice@example.com"), (report.Sender.DisplayName, report.Sender.Email));
            Assert.Contains("report.txt", report.Attachments.OfType<MsgReader.Outlook.Storage.Attachment>().Single().FileName);
            Assert.Contains(items, m => m.Contact != null && m.Contact.Company == "Example Corp");
            MsgReader.Outlook.Storage.Appointment meeting = items.Single(m => m.Subject == "Planning meeting").Appointment;
            Assert.Equal(TimeSpan.FromHours(1), meeting.End - meeting.Start);
            Assert.Contains(items, m => m.Subject == "Send invoices");
        }
    }

    [Fact]
    public void EmlFilesHoldTheMimeBuiltFromTheMails()
    {
        using (Ui ui = new Ui())
        {
            Export(ui, Ui.Data("sample.nsf.xml"), Combo(510));
            MimeMessage report = Written("7662").Select(f => MimeMessage.Load(f)).Single(m => m.Subject == "Quarterly report");
            Assert.Equal("bob@example.com", report.To.Mailboxes.Single().Address);
            Assert.Equal("carol@example.com", report.Cc.Mailboxes.Single().Address);
            Assert.Contains("<b>report</b>", report.HtmlBody);
            Assert.Contains("report.txt", report.Attachments.OfType<MimePart>().Single().FileName);
        }
    }

    [Fact]
    public void EmlxFilesHoldTheMessageLengthTheMessageAndItsFlags()
    {
        using (Ui ui = new Ui())
        {
            Export(ui, Ui.Data("sample.nsf.xml"), Combo(590));
            byte[] emlx = File.ReadAllBytes(Written("7726").Single(f => File.ReadAllText(f).Contains("Quarterly report")));
            int newline = Array.IndexOf(emlx, (byte)'\n');
            int length = int.Parse(Encoding.ASCII.GetString(emlx, 0, newline));
            MimeMessage message = MimeMessage.Load(new MemoryStream(emlx, newline + 1, length));
            Assert.Equal("Quarterly report", message.Subject);
            Assert.Equal("\"Alice Example\" <alice@example.com>", message.From.ToString());
            Assert.Contains("<plist", Encoding.UTF8.GetString(emlx, newline + 1 + length, emlx.Length - newline - 1 - length));
        }
    }

    [Fact]
    public void HtmlFilesShowTheHeadersAndTheBody()
    {
        using (Ui ui = new Ui())
        {
            Export(ui, Ui.Data("sample.nsf.xml"), Option("HTML"));
            string html = Written("7756").Select(File.ReadAllText).Single(f => f.Contains("Quarterly report"));
            Assert.Contains("bob@example.com", html);
            Assert.Contains("Alice Example &lt;alice@example.com&gt;", html);
            Assert.Contains("<b>report</b>", html);
        }
    }

    [Fact]
    public void VCardsCarryTheContacts()
    {
        using (Ui ui = new Ui())
        {
            Export(ui, Ui.Data("sample.nsf.xml"), Combo(618));
            string card = File.ReadAllText(Written("5934").Single());
            Assert.StartsWith("BEGIN:VCARD", card);
            Assert.Contains("Carol", card);
            Assert.Contains("ORG:Example Corp", card);
        }
    }

    [Fact]
    public void TheTextFileListsTheContactsFields()
    {
        using (Ui ui = new Ui())
        {
            Export(ui, Ui.Data("sample.nsf.xml"), Combo(648));
            string text = File.ReadAllText(Written("3110").Single());
            Assert.Contains("Carol Contact", text);
            Assert.Contains("Example Corp", text);
        }
    }

    [Fact]
    public void SplitStartsANewPstOnceTheSizeIsPassed()
    {
        using (Ui ui = new Ui())
        {
            Export(ui, Mails(1, 1536 * 1024), dialog =>
            {
                Combo(456)(dialog);
                Ui.Get<CheckBox>(dialog, "chkSplit").Checked = true;
                Ui.Get<TextBox>(dialog, "txtSplitSize").Text = "1";
            });
            Assert.Equal(2, Written(".pst").Length);
        }
        // 4097 MB is past what an int holds in bytes; the size must not wrap to 1 MB.
        foreach (string pst in Written(".pst"))
        {
            File.Delete(pst);
        }
        using (Ui ui = new Ui())
        {
            Export(ui, Mails(1, 1536 * 1024), dialog =>
            {
                Combo(456)(dialog);
                Ui.Get<CheckBox>(dialog, "chkSplit").Checked = true;
                Ui.Get<TextBox>(dialog, "txtSplitSize").Text = "4097";
            });
            Assert.Single(Written(".pst"));
        }
    }

    [Fact]
    public void DemoExportsNoMoreThanThirtyMailsAView()
    {
        using (Ui ui = new Ui())
        {
            Export(ui, Mails(35), Combo(510));
            Assert.Equal(30, Written("7662").Count(f => !File.ReadAllText(f).Contains("Subject: Old")));
        }
    }

    [Fact]
    public void CancelStopsTheRunBeforeTheNextItemAndCloses()
    {
        using (Ui ui = new Ui())
        {
            Export(ui, Mails(30), Combo(510), dialog =>
            {
                Button cancel = Ui.Get<Button>(dialog, "btnCancel");
                bool clicked = false;
                Ui.Get<Label>(dialog, "MigrationStatus").TextChanged += delegate
                {
                    if (!clicked)
                    {
                        clicked = true;
                        cancel.PerformClick();
                    }
                };
            });
            Assert.Contains("Export has been stopped! All the messages were not exported.", ui.Messages);
            Assert.InRange(Written("7662").Length, 0, 2);
        }
    }

    private static string Database(string views)
    {
        string path = Ui.NewFolder() + "db.xml";
        File.WriteAllText(path, "<database>" + views + "</database>");
        return path;
    }

    [Fact]
    public void ATaskTakesNoSubjectOrDateFromTheTaskBefore()
    {
        using (Ui ui = new Ui())
        {
            Export(ui, Database("<view name=\"Tasks\"><document><item name=\"Subject\"><value>Send invoices</value></item>"
                + "<item name=\"DueDateText\" type=\"datetime\"><value>2024-05-03T17:00:00</value></item></document>"
                + "<document><item name=\"Body\"><value>No subject</value></item></document></view>"), Option("MSG"));
            Assert.Single(Written(".msg").Select(f => new MsgReader.Outlook.Storage.Message(f)), m => m.Subject == "Send invoices");
        }
    }

    [Fact]
    public void APathPast250CharactersKeepsAShortContactNameWhole()
    {
        using (Ui ui = new Ui())
        {
            // The view's folder alone takes the path close to 250 characters.
            Export(ui, Database("<view name=\"Contacts" + new string('x', 175) + "\"><document><item name=\"5152\"><value>Carol Contact</value></item></document></view>"), Option("MSG"));
            Assert.Single(Written("3072"));
        }
    }

    [Fact]
    public void EmlFilesKeepTheReceivedHeadersAndAPlainTextBody()
    {
        using (Ui ui = new Ui())
        {
            Export(ui, Database("<view name=\"Inbox\"><document><item name=\"7366\"><value>Hello</value></item><item name=\"3024\"><value>Plain words</value></item>"
                + "<item name=\"Received\"><value>from a.example by b.example</value></item></document></view>"), Combo(510));
            MimeMessage hello = MimeMessage.Load(Written("7662").Single());
            Assert.Equal("from a.example by b.example", hello.Headers[HeaderId.Received]);
            Assert.Contains("Plain words", hello.ToString());
        }
    }

    [Fact]
    public void AMessageThatCannotBeWrittenIsNotCountedAsSaved()
    {
        foreach ((int format, string ending) in new[] { (510, "7662"), (590, "7726") })
        {
            // A folder already holds the second mail's file name.
            Directory.CreateDirectory(Path.Combine(destination, "21838Inbox2040Mail 230662" + ending));
            using (Ui ui = new Ui())
            {
                Export(ui, Mails(2), Combo(format));
                BrightIdeasSoftware.FastObjectListView log = Ui.Get<BrightIdeasSoftware.FastObjectListView>(ui.Dialogs.OfType<ExportNSFOptions>().Single(), "utmSummary");
                Assert.Equal(1, log.Items.Cast<ListViewItem>().Select(i => (savingLogProgress)i.Tag).Single(r => r.loaded_message_count == 2).saved_message_count);
            }
        }
    }

    [Fact]
    public void AFolderThatCannotBeMadeStopsTheRun()
    {
        using (Ui ui = new Ui())
        {
            // A file already holds the name of the view's output folder.
            File.WriteAllText(Path.Combine(destination, "21838Inbox"), "");
            Export(ui, Mails(1), Combo(510));
            Assert.Contains("Export has been stopped! All the messages were not exported.", ui.Messages);
            Assert.DoesNotContain("Export was successful!", ui.Messages);
        }
    }
}
