using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using ObriDex;
using BrightIdeasSoftware;
using Xunit;

/// <summary>
/// Opening a Notes database, listing its views, previewing a document, Stop and the tick cascade,
/// through the main window's own handlers.
/// </summary>
public class NsfTests
{
    /// <summary>
    /// Starts the main window and opens the database as the NSF button does, answering the open
    /// dialog with the file and a temp folder; returns once the finished message shows.
    /// </summary>
    internal static ObriDex.ObriDex Open(Ui ui, string database, string tempFolder)
    {
        ObriDex.ObriDex form = new ObriDex.ObriDex();
        form.Show();
        ui.Pump(() => ui.Dialogs.Any());
        return Open(ui, form, database, tempFolder);
    }

    private static ObriDex.ObriDex Open(Ui ui, ObriDex.ObriDex form, string database, string tempFolder)
    {
        ui.Answer = dialog =>
        {
            BrowseLoadDialog open = (BrowseLoadDialog)dialog;
            open.NSFFilePath = database;
            open.TempFolderPath = tempFolder;
            Ui.Call(open, "btnConvert_Click", null, null);
        };
        int finished = ui.Messages.Count(m => m == "19762");
        Ui.Get<ToolStripButton>(form, "ReadNSF").PerformClick();
        // The message is the load's last step; the next open waits until its worker is free.
        ui.Pump(() => ui.Messages.Count(m => m == "19762") > finished && !Ui.Get<System.ComponentModel.BackgroundWorker>(form, "readWorker").IsBusy);
        return form;
    }

    internal static TreeNode View(ObriDex.ObriDex form, string name)
    {
        return Ui.Get<TreeView>(form, "folderTree").Nodes[0].Nodes.Cast<TreeNode>().Single(n => n.Text == "21838" + name);
    }

    /// <summary>Selects a view's node and waits until its listing is done.</summary>
    internal static FastObjectListView Select(Ui ui, ObriDex.ObriDex form, TreeNode node)
    {
        // The load disables the tree and enables it again when it is done.
        TreeView tree = Ui.Get<TreeView>(form, "folderTree");
        int changes = 0;
        System.EventHandler changed = delegate { changes++; };
        tree.EnabledChanged += changed;
        tree.SelectedNode = node;
        ui.Pump(() => changes == 2);
        tree.EnabledChanged -= changed;
        return Ui.Get<FastObjectListView>(form, "listView_mailer");
    }

    private static string Database(int mails, params string[] viewNames)
    {
        StringBuilder xml = new StringBuilder("<database>");
        foreach (string viewName in viewNames)
        {
            xml.Append("<view name=\"" + viewName + "\">");
            for (int i = 1; i <= mails; i++)
            {
                xml.Append("<document><item name=\"Subject\"><value>Mail " + i + "</value></item></document>");
            }
            xml.Append("</view>");
        }
        string path = Ui.NewFolder() + "db.xml";
        File.WriteAllText(path, xml.Append("</database>").ToString());
        return path;
    }

    [Fact]
    public void OpenListsTheViewsInTheTree()
    {
        using (Ui ui = new Ui())
        {
            ObriDex.ObriDex form = Open(ui, Ui.Data("sample.nsf.xml"), Ui.NewFolder());
            TreeNode root = Ui.Get<TreeView>(form, "folderTree").Nodes.Cast<TreeNode>().Single();
            Assert.Equal(Ui.Data("sample.nsf.xml"), root.Text);
            Assert.Equal(new[] { "21838Calendar2058", "21838Contacts2682", "21838Inbox", "21838Tasks" }, root.Nodes.Cast<TreeNode>().Select(n => n.Text).OrderBy(t => t).ToArray());
            Assert.True(Ui.Get<bool>(form, "isLoaded"));
        }
    }

    [Fact]
    public void EachViewListsItsDocumentsThroughItsLoader()
    {
        using (Ui ui = new Ui())
        {
            ObriDex.ObriDex form = Open(ui, Ui.Data("sample.nsf.xml"), Ui.NewFolder());
            FastObjectListView list = Select(ui, form, View(form, "Inbox"));
            MailLinkList[] mails = list.Items.Cast<ListViewItem>().Select(i => (MailLinkList)i.Tag).ToArray();
            Assert.Equal(new[] { "Quarterly report", "Lunch" }, mails.Select(m => m.szSubject));
            Assert.Equal("alice@example.com", mails[0].szFrom);
            Assert.Equal("bob@example.com", mails[0].szTo);
            Assert.Equal("Quarterly report", list.Items[0].SubItems[5].Text);

            MailLinkList entry = (MailLinkList)Select(ui, form, View(form, "Calendar2058")).Items.Cast<ListViewItem>().Single().Tag;
            Assert.Equal("Planning meeting", entry.szSubject);
            Assert.Equal("Room 4", entry.locations);

            MailLinkList contact = (MailLinkList)Select(ui, form, View(form, "Contacts2682")).Items.Cast<ListViewItem>().Single().Tag;
            Assert.Equal("Carol Contact", contact.szFrom);
            Assert.Equal("Example Corp", contact.szSubject);
        }
    }

    [Fact]
    public void PreviewShowsTheFieldsTheBodyAndTheAttachment()
    {
        using (Ui ui = new Ui())
        {
            string temp = Ui.NewFolder();
            ObriDex.ObriDex form = Open(ui, Ui.Data("sample.nsf.xml"), temp);
            FastObjectListView list = Select(ui, form, View(form, "Inbox"));
            list.Items[0].Selected = true;
            Assert.Equal("alice@example.com", Ui.Get<TextBox>(form, "fromTextBox").Text);
            Assert.Equal("Quarterly report", Ui.Get<TextBox>(form, "subjectTextBox").Text);
            Assert.Equal("bob@example.com", Ui.Get<TextBox>(form, "toTextBox").Text);
            Assert.Equal("carol@example.com", Ui.Get<TextBox>(form, "ccTextBox").Text);
            Assert.Contains("<b>report</b>", File.ReadAllText(temp + "23278"));
            Assert.Equal("report.txt", Ui.Get<ListView>(form, "listAttachments_ribbon").Items.Cast<ListViewItem>().Single().Text);
            Assert.Equal("Revenue up 12%", File.ReadAllText(Path.Combine(temp + "1", "report.txt")));
        }
    }

    [Fact]
    public void AQuotedPrintableBodyPreviewsDecoded()
    {
        string database = Ui.NewFolder() + "db.xml";
        File.WriteAllText(database, "<database><view name=\"Inbox\"><document><item name=\"Body\" type=\"mime\"><entity type=\"multipart\" subtype=\"alternative\">"
            + "<entity type=\"text\" subtype=\"html\" encoding=\"quoted-printable\">&lt;p class=3D\"x\"&gt;caf=C3=A9=\r\n au lait&lt;/p&gt;</entity></entity></item></document></view></database>");
        using (Ui ui = new Ui())
        {
            string temp = Ui.NewFolder();
            ObriDex.ObriDex form = Open(ui, database, temp);
            Select(ui, form, View(form, "Inbox")).Items[0].Selected = true;
            Assert.Contains("<p class=\"x\">café au lait</p>", File.ReadAllText(temp + "23278"));
        }
    }

    [Fact]
    public void APreviewShowsEachKindOfBodyAsWritten()
    {
        string database = Ui.NewFolder() + "db.xml";
        File.WriteAllText(database, "<database><view name=\"Inbox\"><document><item name=\"Body\" type=\"mime\"><entity type=\"multipart\" subtype=\"alternative\">"
            + "<entity type=\"text\" subtype=\"html\">&lt;p&gt;Hello, Bob&lt;/p&gt;</entity></entity></item></document>"
            + "<document><item name=\"Body\"><value>See you, Bob</value></item></document></view>"
            + "<view name=\"Calendar2058\"><document><item name=\"3024\"><value>Agenda: R&amp;D &lt;draft&gt;</value></item></document></view></database>");
        using (Ui ui = new Ui())
        {
            string temp = Ui.NewFolder();
            ObriDex.ObriDex form = Open(ui, database, temp);
            FastObjectListView list = Select(ui, form, View(form, "Inbox"));
            list.Items[0].Selected = true;
            Assert.Contains("<p>Hello, Bob</p>", File.ReadAllText(temp + "23278"));
            list.Items[1].Selected = true;
            Assert.Equal("See you, Bob", Ui.Get<RichTextBox>(form, "Log_rtf").Text);
            Select(ui, form, View(form, "Calendar2058")).Items[0].Selected = true;
            Assert.Contains("Agenda: R&amp;D &lt;draft&gt;", File.ReadAllText(temp + "23278"));
        }
    }

    [Fact]
    public void ASecondDatabaseListsAllItsViewsAfterAShortViewWasListed()
    {
        using (Ui ui = new Ui())
        {
            ObriDex.ObriDex form = Open(ui, Database(2, "Inbox"), Ui.NewFolder());
            Select(ui, form, View(form, "Inbox"));
            Open(ui, form, Database(1, "A", "B", "C", "D", "E"), Ui.NewFolder());
            Assert.Equal(new[] { "21838A", "21838B", "21838C", "21838D", "21838E" }, Ui.Get<TreeView>(form, "folderTree").Nodes[0].Nodes.Cast<TreeNode>().Select(n => n.Text));
            Assert.Equal(new[] { "19762", "19762" }, ui.Messages);
        }
    }

    [Fact]
    public void ConvertWithoutAFileShowsTheDialogsMessageAndCancelLoadsNothing()
    {
        using (Ui ui = new Ui())
        {
            ObriDex.ObriDex form = new ObriDex.ObriDex();
            form.Show();
            ui.Pump(() => ui.Dialogs.Any());
            ui.Answer = dialog =>
            {
                Ui.Call(dialog, "btnConvert_Click", null, null);
                Ui.Call(dialog, "btnCancel_Click", null, null);
            };
            Ui.Get<ToolStripButton>(form, "ReadNSF").PerformClick();
            ui.Wait(500);
            Assert.Equal(new[] { "" }, ui.Messages);
            Assert.False(Ui.Get<System.ComponentModel.BackgroundWorker>(form, "readWorker").IsBusy);
            Assert.Empty(Ui.Get<TreeView>(form, "folderTree").Nodes);
        }
    }

    [Fact]
    public void StopHaltsALongView()
    {
        using (Ui ui = new Ui())
        {
            ObriDex.ObriDex form = Open(ui, Database(3000, "Inbox"), Ui.NewFolder());
            // Stop is clicked while the first row is listed.
            ToolStripButton stop = Ui.Get<ToolStripButton>(form, "StopBut");
            Ui.Get<ToolStripStatusLabel>(form, "statusLabel").TextChanged += delegate { stop.PerformClick(); };
            Assert.InRange(Select(ui, form, View(form, "Inbox")).GetItemCount(), 1, 2);
        }
    }

    [Fact]
    public void TickingANodeTicksItsChildren()
    {
        using (Ui ui = new Ui())
        {
            ObriDex.ObriDex form = Open(ui, Ui.Data("sample.nsf.xml"), Ui.NewFolder());
            TreeNode root = Ui.Get<TreeView>(form, "folderTree").Nodes[0];
            root.Checked = false;
            Assert.All(root.Nodes.Cast<TreeNode>(), n => Assert.False(n.Checked));
            root.Checked = true;
            Assert.All(root.Nodes.Cast<TreeNode>(), n => Assert.True(n.Checked));
        }
    }

    [Fact]
    public void ANestedViewIsFoundWhenSelected()
    {
        using (Ui ui = new Ui())
        {
            ObriDex.ObriDex form = Open(ui, Database(2, "Projects\\Alpha"), Ui.NewFolder());
            TreeNode nested = Ui.Get<TreeView>(form, "folderTree").Nodes[0].Nodes[0].Nodes.Cast<TreeNode>().Single();
            Assert.Equal("Alpha", nested.Text);
            Assert.Equal(2, Select(ui, form, nested).GetItemCount());
        }
    }

    [Fact]
    public void AViewLongerThanTheProgressBarsMaximumListsEveryRow()
    {
        using (Ui ui = new Ui())
        {
            ObriDex.ObriDex form = Open(ui, Ui.Data("sample.nsf.xml"), Ui.NewFolder());
            // An earlier, shorter load leaves a small maximum behind.
            Ui.Get<ToolStripProgressBar>(form, "Status_Progress_Bar").Maximum = 1;
            Assert.Equal(2, Select(ui, form, View(form, "Inbox")).GetItemCount());
            Assert.Equal(new[] { "19762" }, ui.Messages);
        }
    }

    [Fact]
    public void CalendarAndContactViewsLongerThanTheProgressBarsDefaultMaximumListEveryRow()
    {
        using (Ui ui = new Ui())
        {
            ObriDex.ObriDex form = Open(ui, Database(101, "Calendar2058", "Contacts2682"), Ui.NewFolder());
            Assert.Equal(101, Select(ui, form, View(form, "Calendar2058")).GetItemCount());
            Assert.Equal(101, Select(ui, form, View(form, "Contacts2682")).GetItemCount());
            Assert.Equal(new[] { "19762" }, ui.Messages);
        }
    }

    [Fact]
    public void ANewViewReplacesTheRowsAndItsPreviewShowsItsOwnDocument()
    {
        using (Ui ui = new Ui())
        {
            ObriDex.ObriDex form = Open(ui, Ui.Data("sample.nsf.xml"), Ui.NewFolder());
            Select(ui, form, View(form, "Inbox"));
            FastObjectListView list = Select(ui, form, View(form, "Calendar2058"));
            Assert.Equal(1, list.GetItemCount());
            list.Items[0].Selected = true;
            Assert.Equal("Planning meeting", Ui.Get<TextBox>(form, "subjectTextBox").Text);
        }
    }
}
