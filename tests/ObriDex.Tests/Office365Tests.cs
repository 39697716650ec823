using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using MimeKit;
using ObriDex;
using Xunit;

/// <summary>
/// Logging in to the stand-in mailbox store and uploading the ticked views through the Office 365
/// button.
/// </summary>
public class Office365Tests
{
    private readonly string mailbox;

    public Office365Tests()
    {
        string store = Ui.NewFolder();
        Environment.SetEnvironmentVariable("EWS_MAILBOX_STORE", store);
        mailbox = Directory.CreateDirectory(store + "alice@example.com").FullName;
    }

    /// <summary>
    /// Ticks only the given view, opens the upload dialog with the Office 365 button and connects
    /// with the user and password; returns the dialog's connection text once the upload is done or
    /// the login was refused. Prepare, if given, gets the dialog before the connect click.
    /// </summary>
    private static string Upload(Ui ui, ObriDex.ObriDex form, string view, string user, string password, Action<Form> prepare = null)
    {
        TreeNode root = Ui.Get<TreeView>(form, "folderTree").Nodes[0];
        root.Checked = false;
        NsfTests.View(form, view).Checked = true;
        string connection = null;
        ui.Answer = dialog =>
        {
            Ui.Get<TextBox>(dialog, "txtUserNameA2O").Text = user;
            Ui.Get<TextBox>(dialog, "txtPassA2O").Text = password;
            prepare?.Invoke(dialog);
            Ui.Get<Button>(dialog, "cmdConnect").PerformClick();
            connection = Ui.Get<Label>(dialog, "lblConnectionStatus").Text;
            if (connection == "Connected successfully")
            {
                ui.Pump(() => Ui.Get<Label>(dialog, "lblProgress").Text == "Export to office365 is complete!");
            }
        };
        Ui.Get<ToolStripButton>(form, "Office365But").PerformClick();
        return connection;
    }

    private string[] Items(string folder, string extension)
    {
        return Directory.GetFiles(Path.Combine(mailbox, folder), "*" + extension);
    }

    [Fact]
    public void AGoodLoginConnectsAndABadOneShowsTheCodesMessageAndUploadsNothing()
    {
        using (Ui ui = new Ui())
        {
            ObriDex.ObriDex form = NsfTests.Open(ui, Ui.Data("sample.nsf.xml"), Ui.NewFolder());
            Assert.NotEqual("Connected successfully", Upload(ui, form, "Inbox", "alice@example.com", ""));
            Assert.NotEqual("Connected successfully", Upload(ui, form, "Inbox", "alice", "secret"));
            Assert.NotEqual("Connected successfully", Upload(ui, form, "Inbox", "bob@example.com", "secret"));
            Assert.Equal(new[] { "Please eneter password.", "Please eneter valid email address." }, ui.Messages.Skip(1).Take(2));
            Assert.Contains("Username or password are incorrect.", ui.Messages.Last());
            Assert.Empty(Directory.GetFileSystemEntries(mailbox));
            Assert.Equal("Connected successfully", Upload(ui, form, "Inbox", "alice@example.com", "secret"));
        }
    }

    [Fact]
    public void AMailIsUploadedAsItsMime()
    {
        using (Ui ui = new Ui())
        {
            ObriDex.ObriDex form = NsfTests.Open(ui, Ui.Data("sample.nsf.xml"), Ui.NewFolder());
            Upload(ui, form, "Inbox", "alice@example.com", "secret");
            MimeMessage[] mails = Items("21838Inbox", ".eml").Select(f => MimeMessage.Load(f)).ToArray();
            MimeMessage report = mails.Single(m => m.Subject == "Quarterly report");
            Assert.Equal(2, mails.Length);
            Assert.Equal("\"Alice Example\" <alice@example.com>", report.From.ToString());
            Assert.Equal("bob@example.com", report.To.Mailboxes.Single().Address);
            Assert.Equal("carol@example.com", report.Cc.Mailboxes.Single().Address);
            Assert.Equal("0x0E07 Integer 1", report.Headers["X-EWS-Property"]);
            Assert.Contains("report is attached.", report.HtmlBody);
            MimePart attachment = (MimePart)report.Attachments.Single();
            Assert.Equal("report.txt", attachment.FileName);
            using (MemoryStream bytes = new MemoryStream())
            {
                attachment.Content.DecodeTo(bytes);
                Assert.Equal("Revenue up 12%", System.Text.Encoding.UTF8.GetString(bytes.ToArray()));
            }
        }
        string database = Ui.NewFolder() + "db.xml";
        File.WriteAllText(database, "<database><view name=\"Notes\"><document><item name=\"Subject\"><value>Plain</value></item><item name=\"Body\"><value>Plain words</value></item></document></view></database>");
        using (Ui ui = new Ui())
        {
            ObriDex.ObriDex form = NsfTests.Open(ui, database, Ui.NewFolder());
            Upload(ui, form, "Notes", "alice@example.com", "secret");
            Assert.Contains("Plain words", MimeMessage.Load(Items("21838Notes", ".eml").Single()).ToString());
        }
    }

    [Fact]
    public void ACalendarEntryIsUploadedAsAnAppointment()
    {
        using (Ui ui = new Ui())
        {
            ObriDex.ObriDex form = NsfTests.Open(ui, Ui.Data("sample.nsf.xml"), Ui.NewFolder());
            Upload(ui, form, "Calendar2058", "alice@example.com", "secret");
            Assert.Equal("IPF.Appointment", File.ReadAllText(Path.Combine(mailbox, "21838Calendar2058", ".folderclass")).Trim());
            string appointment = File.ReadAllText(Items("21838Calendar2058", ".xml").Single());
            Assert.Contains("<Subject>Planning meeting</Subject>", appointment);
            Assert.Contains("<Location>Room 4</Location>", appointment);
            Assert.Contains("2024-03-05T10:00:00", appointment);
        }
    }

    [Fact]
    public void AContactIsUploadedWithItsNameCompanyAndAddress()
    {
        using (Ui ui = new Ui())
        {
            ObriDex.ObriDex form = NsfTests.Open(ui, Ui.Data("sample.nsf.xml"), Ui.NewFolder());
            Upload(ui, form, "Contacts2682", "alice@example.com", "secret");
            string contact = File.ReadAllText(Items("21838Contacts2682", ".xml").Single());
            Assert.Contains("<GivenName>Carol</GivenName>", contact);
            Assert.Contains("<CompanyName>Example Corp</CompanyName>", contact);
            Assert.Contains("carol@example.com", contact);
        }
    }

    [Fact]
    public void DemoUploadsNoMoreThanThirtyContactsAView()
    {
        string database = Ui.NewFolder() + "db.xml";
        File.WriteAllText(database, "<database><view name=\"Contacts2682\">" + string.Concat(Enumerable.Range(1, 31).Select(i => "<document><item name=\"FirstName\"><value>C" + i + "</value></item></document>")) + "</view></database>");
        using (Ui ui = new Ui())
        {
            ObriDex.ObriDex form = NsfTests.Open(ui, database, Ui.NewFolder());
            Upload(ui, form, "Contacts2682", "alice@example.com", "secret");
            Assert.Equal(30, Items("21838Contacts2682", ".xml").Length);
        }
    }

    [Fact]
    public void ATaskIsUploadedWithItsDates()
    {
        using (Ui ui = new Ui())
        {
            ObriDex.ObriDex form = NsfTests.Open(ui, Ui.Data("sample.nsf.xml"), Ui.NewFolder());
            Upload(ui, form, "Tasks", "alice@example.com", "secret");
            Assert.Equal("IPF.Task", File.ReadAllText(Path.Combine(mailbox, "21838Tasks", ".folderclass")).Trim());
            string task = File.ReadAllText(Items("21838Tasks", ".xml").Single());
            Assert.Contains("<Subject>Send invoices</Subject>", task);
            Assert.Contains("2024-05-03T17:00:00", task);
        }
        string database = Ui.NewFolder() + "db.xml";
        File.WriteAllText(database, "<database><view name=\"Tasks\"><document><item name=\"Subject\"><value>Pay rent</value></item><item name=\"DueDateTime\"><value>2024-06-01 09:00</value></item></document><document><item name=\"StartDateTime\"><value>2024-06-02 08:00</value></item></document></view></database>");
        using (Ui ui = new Ui())
        {
            ObriDex.ObriDex form = NsfTests.Open(ui, database, Ui.NewFolder());
            Upload(ui, form, "Tasks", "alice@example.com", "secret");
            string[] tasks = Items("21838Tasks", ".xml").Select(File.ReadAllText).ToArray();
            Assert.Single(tasks, t => t.Contains("Pay rent"));
            Assert.Single(tasks, t => t.Contains("2024-06-01T09:00:00"));
        }
    }

    private const string TwoItemsAView = "<database><view name=\"Inbox\"><document/><document/></view><view name=\"Calendar\"><document/><document/></view><view name=\"Tasks\"><document/><document/></view><view name=\"Contacts\"><document/><document/></view></database>";

    [Fact]
    public void AnItemTheServerRejectsIsReported()
    {
        string database = Ui.NewFolder() + "db.xml";
        File.WriteAllText(database, TwoItemsAView);
        using (Ui ui = new Ui())
        {
            ObriDex.ObriDex form = NsfTests.Open(ui, database, Ui.NewFolder());
            foreach (string view in new[] { "Inbox", "Calendar", "Tasks", "Contacts" })
            {
                // The target folder is gone from the first progress line on, so the next item is refused.
                string folder = Path.Combine(mailbox, "21838" + view);
                int shown = ui.Messages.Count;
                Upload(ui, form, view, "alice@example.com", "secret", dialog => Ui.Get<Label>(dialog, "lblProgress").TextChanged += delegate
                {
                    if (Directory.Exists(folder))
                    {
                        Directory.Delete(folder, true);
                    }
                });
                NsfTests.View(form, view).Checked = false;
                Assert.Contains("The specified folder could not be found in the store.", ui.Messages.Skip(shown));
            }
        }
    }

    [Fact]
    public void CloseDuringTheUploadStopsIt()
    {
        string database = Ui.NewFolder() + "db.xml";
        File.WriteAllText(database, TwoItemsAView);
        using (Ui ui = new Ui())
        {
            ObriDex.ObriDex form = NsfTests.Open(ui, database, Ui.NewFolder());
            foreach (string view in new[] { "Inbox", "Calendar", "Tasks", "Contacts" })
            {
                Upload(ui, form, view, "alice@example.com", "secret", dialog => Ui.Get<Label>(dialog, "lblProgress").TextChanged += delegate
                {
                    Ui.Get<Button>(dialog, "cmdStopAndClose").PerformClick();
                });
                NsfTests.View(form, view).Checked = false;
                Assert.Single(Directory.GetFiles(Path.Combine(mailbox, "21838" + view)), f => !f.EndsWith(".folderclass"));
            }
        }
    }

    [Fact]
    public void ExchangeModeLogsInWithTheUrlAndTheVersionOfTheSameName()
    {
        using (Ui ui = new Ui())
        using (ExportToOffice365 dialog = new ExportToOffice365())
        {
            Assert.Equal(Microsoft.Exchange.WebServices.Data.ExchangeVersion.Exchange2007_SP1, Ui.Call(dialog, "SwitchExchangeVersion", "Exchange2007_SP1"));
            Assert.Equal(Microsoft.Exchange.WebServices.Data.ExchangeVersion.Exchange2013, Ui.Call(dialog, "SwitchExchangeVersion", "Exchange2013"));
            dialog.SERVER = "Exchange";
            dialog.Show();
            Ui.Get<TextBox>(dialog, "txtUrl").Text = "contoso";
            Ui.Get<ComboBox>(dialog, "cmbExchangeVersion").SelectedIndex = 1;
            Ui.Get<TextBox>(dialog, "txtUserNameA2O").Text = "alice@example.com";
            Ui.Get<TextBox>(dialog, "txtPassA2O").Text = "secret";
            Ui.Get<Button>(dialog, "cmdConnect").PerformClick();
            Assert.Equal("Connected successfully", Ui.Get<Label>(dialog, "lblConnectionStatus").Text);
            Assert.Equal(new Uri("https://contoso.outlook.com/EWS/Exchange.asmx"), Ui.Get<Microsoft.Exchange.WebServices.Data.ExchangeService>(dialog, "SERVICE_EWS").Url);
        }
    }
}
