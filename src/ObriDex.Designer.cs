namespace ObriDex {
    using System.Collections;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using System.Collections.Generic;
    using Microsoft.Exchange.WebServices.Data;
    using Aspose.Email;
    using Aspose.Email.Mapi;
    using Aspose.Email.Storage.Pst;
    using Domino;
    using System.Management;
    using BrightIdeasSoftware;
    using LumiSoft.Net.Mime;
    
    public partial class ObriDex : System.Windows.Forms.Form {
        private System.ComponentModel.IContainer components;
        
        private System.Windows.Forms.MenuStrip Main_menu;
        
        private System.Windows.Forms.ToolStrip Main_Tool;
        
        private System.Windows.Forms.StatusStrip Main_Status;
        
        private System.Windows.Forms.SplitContainer Main_window;
        
        private System.Windows.Forms.SplitContainer Window_H;
        
        private System.Windows.Forms.ToolStripMenuItem FileMenu;
        
        private System.Windows.Forms.ToolStripMenuItem EditMenu;
        
        private System.Windows.Forms.TreeView folderTree;

        private System.Windows.Forms.ToolStripButton ReadNSF;

        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;

        private System.Windows.Forms.ToolStripButton WritePST;

        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;

        private System.Windows.Forms.ToolStripButton StopBut;

        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;

        private System.Windows.Forms.ToolStripButton OpenBut;

        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;

        private System.Windows.Forms.ToolStripButton ExitBut;

        private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem1;

        private System.Windows.Forms.ToolStripMenuItem tutrialToolStripMenuItem;

        private System.Windows.Forms.ToolStripMenuItem aboutToolStripMenuItem;

        private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem1;

        private System.Windows.Forms.ToolStripMenuItem noteToolStripMenuItem;

        private System.Windows.Forms.ToolStripMenuItem pSTToolStripMenuItem;

        private System.Windows.Forms.ToolStripStatusLabel statusLabel;

        private ImageList imageList1;

        private ImageList imageList_ribbon_folder;

        private ToolStripProgressBar Status_Progress_Bar;
        
        private FastObjectListView listView_mailer;
        
        private ListView listAttachments_ribbon;
        
        private ToolStripMenuItem toolStripMenuItem1;

        private ToolStripButton Office365But;

        private ToolStripSeparator toolStripSeparator4;

        private PictureBox pictureBox1;
        
        private TabControl Mail_Viewer_Tab;
        
        private TabPage Mail_info_page;
        
        private WebBrowser browser_ribbon;
        
        private TabPage Migration_page;

        private RichTextBox Log_rtf;

        private OLVColumn From_ribbon;

        private OLVColumn To_ribbon;

        private OLVColumn Subject_ribbon;

        private OLVColumn Send_date;

        private OLVColumn Type_ribbon;

        private OLVColumn Attachment_ribbon;
        
        private Label subjectLabel;
        
        private Label fromLabel;
        
        private Label dateLabel;
        
        private Label toLabel;
        
        private Label ccLabel;
        
        private TextBox fromTextBox;
        
        private TextBox ccTextBox;
        
        private TextBox subjectTextBox;
        
        private TextBox toTextBox;
        
        private TextBox dateTextBox;
        
        private Panel panel1;

        private string sourcePath;

        private string targetPath;

        private string password;

        private string serverName;

        private string userName;

        private string mailFile;

        private string outputFolder;

        private string logPath;

        private bool isReading;

        private bool isWriting;

        private bool stopRequested;

        private string currentFolderName;

        private string currentFolderPath;

        private string selectedMailId;

        private string attachmentPath;

        private string tempPath;

        private TreeNode selectedNode;

        private bool isLoaded;

        private List<Mime> mimeList;

        private List<clsMessageHeader> messageHeaderList;

        private List<FolderList> folderList;

        private List<Mime> folderMimeList;

        private List<clsMessageHeader> folderMessageHeaderList;

        private List<AttachmentList> attachmentList;

        private List<Mime> selectedMimeList;

        private List<clsMessageHeader> selectedMessageHeaderList;

        private FolderList currentFolder;

        private MailLinkList currentMailLink;

        private string pstPath;

        private PersonalStorage personalStorage;

        private List<clsFolderList> sourceFolderList;

        private List<MapiMessage> mapiMessages;

        public List<ExMailHeaderClass> tempMessageHeaderList;

        private clsFolderList currentSourceFolder;

        private ObriDex mainForm;

        private ExMailBoxFolderTreeClass currentExFolder;

        private BackgroundWorker readWorker;

        private BackgroundWorker writeWorker;

        private bool isBusy;

        private string licenseKey;

        private string machineId;

        private string licenseFilePath;

        public static string PdName;

        private Lisense license;

        private Product product;

        private TreeNode rootNode;

        private NotesSession notesSession;

        private NotesDatabase notesDatabase;

        private List<MailLinkList> mailLinkList;

        private string exServerName;

        private List<ExMailBoxFolderTreeClass> exFolderTreeList;

        private List<ExMailBoxDetailsClass> exMailBoxDetailsList;

        private List<ExMailHeaderClass> exMailHeaderList;

        private static bool isSorting;

        private ImageList smallIconList;

        private ImageList largeIconList;

        private IconListManager iconListManager;

        private string exUserName;

        private string exPassword;

        private string exDomain;

        private static List<ExMailBoxTableList> exMailBoxTableList;

        private List<ExMailBoxTableColumnList> exMailBoxTableColumnList;

        private Hashtable columnTable;

        private static Hashtable staticColumnTable;

        private List<ExMailHeaderClass> exFilteredHeaderList;

        private List<ExSetColumnNameWithIndex> columnIndexList;

        private BackgroundWorker exWorker;

        /// <summary>
        /// The registry key, under the current user, that holds the product details and the
        /// licence data.
        /// </summary>
        private string Svv7M8j8Ss = "Software\\ObriDex";

        /// <summary>
        /// The product code appended to the product-details address.
        /// </summary>
        private string zUt7KuoPsH = "ObriDex";

        /// <summary>
        /// Lists the database's predefined folders too (the NSF open dialog's choice).
        /// </summary>
        private bool showPredefinedFolders;

        private string folderTreeMode;

        /// <summary>
        /// The edition, "LIC" or "DEMO", set by Set_Software_Name.
        /// </summary>
        private string SoftwareAs;

        /// <summary>
        /// The kind of source in the tree (SelectSourceDialog.NSF, EML, MBOX, MSG or PST).
        /// </summary>
        private string sourceType;

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.Main_menu = new MenuStrip();
            this.FileMenu = new ToolStripMenuItem();
            this.noteToolStripMenuItem = new ToolStripMenuItem();
            this.pSTToolStripMenuItem = new ToolStripMenuItem();
            this.toolStripMenuItem1 = new ToolStripMenuItem();
            this.exitToolStripMenuItem1 = new ToolStripMenuItem();
            this.EditMenu = new ToolStripMenuItem();
            this.helpToolStripMenuItem1 = new ToolStripMenuItem();
            this.tutrialToolStripMenuItem = new ToolStripMenuItem();
            this.aboutToolStripMenuItem = new ToolStripMenuItem();
            this.Main_Tool = new ToolStrip();
            this.ReadNSF = new ToolStripButton();
            this.toolStripSeparator1 = new ToolStripSeparator();
            this.WritePST = new ToolStripButton();
            this.toolStripSeparator2 = new ToolStripSeparator();
            this.Office365But = new ToolStripButton();
            this.toolStripSeparator4 = new ToolStripSeparator();
            this.StopBut = new ToolStripButton();
            this.toolStripSeparator3 = new ToolStripSeparator();
            this.OpenBut = new ToolStripButton();
            this.toolStripSeparator5 = new ToolStripSeparator();
            this.ExitBut = new ToolStripButton();
            this.Main_Status = new StatusStrip();
            this.statusLabel = new ToolStripStatusLabel();
            this.Status_Progress_Bar = new ToolStripProgressBar();
            this.Main_window = new SplitContainer();
            this.folderTree = new TreeView();
            this.imageList1 = new ImageList(this.components);
            this.imageList_ribbon_folder = new ImageList(this.components);
            this.Window_H = new SplitContainer();
            this.listView_mailer = new FastObjectListView();
            this.Attachment_ribbon = new OLVColumn();
            this.Type_ribbon = new OLVColumn();
            this.Send_date = new OLVColumn();
            this.From_ribbon = new OLVColumn();
            this.To_ribbon = new OLVColumn();
            this.Subject_ribbon = new OLVColumn();
            this.Mail_Viewer_Tab = new TabControl();
            this.Mail_info_page = new TabPage();
            this.panel1 = new Panel();
            this.pictureBox1 = new PictureBox();
            this.fromLabel = new Label();
            this.subjectLabel = new Label();
            this.dateLabel = new Label();
            this.toLabel = new Label();
            this.ccLabel = new Label();
            this.fromTextBox = new TextBox();
            this.subjectTextBox = new TextBox();
            this.dateTextBox = new TextBox();
            this.toTextBox = new TextBox();
            this.ccTextBox = new TextBox();
            this.listAttachments_ribbon = new ListView();
            this.browser_ribbon = new WebBrowser();
            this.Migration_page = new TabPage();
            this.Log_rtf = new RichTextBox();
            this.smallIconList = new ImageList(this.components);
            this.largeIconList = new ImageList(this.components);
            this.readWorker = new BackgroundWorker();
            this.SuspendLayout();
            // Main_menu: File holds the open, export and exit items; Help the help and web links.
            this.noteToolStripMenuItem.Text = "Open Lotus Notes database...";
            this.noteToolStripMenuItem.Click += new System.EventHandler(this.OpenNSF_Click);
            this.pSTToolStripMenuItem.Text = "Export...";
            this.pSTToolStripMenuItem.Click += new System.EventHandler(this.ConvertMenuItem_Click);
            this.toolStripMenuItem1.Text = "Export to Office 365...";
            this.toolStripMenuItem1.Click += new System.EventHandler(this.ExportToOffice365_Click);
            this.exitToolStripMenuItem1.Text = "Exit";
            this.exitToolStripMenuItem1.Click += new System.EventHandler(this.ExitMenuItem_Click);
            this.FileMenu.Text = "File";
            this.FileMenu.DropDownItems.Add("Open...", null, new System.EventHandler(this.OpenFile_Click));
            this.FileMenu.DropDownItems.AddRange(new ToolStripItem[] { this.noteToolStripMenuItem, this.pSTToolStripMenuItem, this.toolStripMenuItem1, this.exitToolStripMenuItem1 });
            this.EditMenu.Text = "Edit";
            this.EditMenu.DropDownItems.Add("Activate...", null, new System.EventHandler(this.ActivateButton_Click));
            this.tutrialToolStripMenuItem.Text = "Help";
            this.tutrialToolStripMenuItem.Click += new System.EventHandler(this.OpenHelpInBrowser_Click);
            this.aboutToolStripMenuItem.Text = "About";
            this.aboutToolStripMenuItem.Click += new System.EventHandler(this.AboutPriraTraInBrowser_Click);
            this.helpToolStripMenuItem1.Text = "Help";
            this.helpToolStripMenuItem1.DropDownItems.AddRange(new ToolStripItem[] { this.tutrialToolStripMenuItem, this.aboutToolStripMenuItem });
            this.helpToolStripMenuItem1.DropDownItems.Add("E-mail support", null, new System.EventHandler(this.EmailASupport_Click));
            this.helpToolStripMenuItem1.DropDownItems.Add("Visit the web page", null, new System.EventHandler(this.VisitPriraTraWebpage_Click));
            this.Main_menu.Items.AddRange(new ToolStripItem[] { this.FileMenu, this.EditMenu, this.helpToolStripMenuItem1 });
            this.Main_menu.Name = "Main_menu";
            // Main_Tool
            this.ReadNSF.Text = "NSF";
            this.ReadNSF.Click += new System.EventHandler(this.ReadNSF_Click);
            this.WritePST.Text = "Export";
            this.WritePST.Click += new System.EventHandler(this.Convertbut_Click);
            this.Office365But.Text = "Office 365";
            this.Office365But.Click += new System.EventHandler(this.ExportToOffice365_Click);
            this.StopBut.Text = "Stop";
            this.StopBut.Click += delegate { this.stopRequested = true; };
            this.OpenBut.Text = "Open";
            this.OpenBut.Click += new System.EventHandler(this.OpenFile_Click);
            this.ExitBut.Text = "Exit";
            this.ExitBut.Click += new System.EventHandler(this.mnExit_Click);
            this.Main_Tool.Items.AddRange(new ToolStripItem[] { this.ReadNSF, this.toolStripSeparator1, this.WritePST, this.toolStripSeparator2, this.Office365But, this.toolStripSeparator4, this.StopBut, this.toolStripSeparator3, this.OpenBut, this.toolStripSeparator5, this.ExitBut });
            this.Main_Tool.Name = "Main_Tool";
            // Main_Status
            this.Status_Progress_Bar.Visible = false;
            this.Main_Status.Items.AddRange(new ToolStripItem[] { this.statusLabel, this.Status_Progress_Bar });
            this.Main_Status.Name = "Main_Status";
            // folderTree: the folder tree, with check boxes for the export.
            this.folderTree.CheckBoxes = true;
            this.folderTree.Dock = DockStyle.Fill;
            this.folderTree.ImageList = this.imageList_ribbon_folder;
            this.folderTree.Name = "folderTree";
            this.folderTree.AfterCheck += new TreeViewEventHandler(this.folderTree_AfterCheck);
            this.folderTree.AfterSelect += new TreeViewEventHandler(this.folderTree_AfterSelect);
            this.folderTree.AfterSelect += new TreeViewEventHandler(this.SourceTree_AfterSelect);
            // listView_mailer: one row per mail, calendar entry or contact.
            this.Attachment_ribbon.Text = "Attachment";
            this.Attachment_ribbon.AspectName = "szATTSTAT";
            this.Type_ribbon.Text = "Type";
            this.Type_ribbon.AspectName = "szTYPE";
            this.Send_date.Text = "Date";
            this.Send_date.AspectName = "szDate";
            this.From_ribbon.Text = "From";
            this.From_ribbon.AspectName = "szFrom";
            this.To_ribbon.Text = "To";
            this.To_ribbon.AspectName = "szTo";
            this.Subject_ribbon.Text = "Subject";
            this.Subject_ribbon.AspectName = "szSubject";
            this.listView_mailer.AllColumns.AddRange(new OLVColumn[] { this.Attachment_ribbon, this.Type_ribbon, this.Send_date, this.From_ribbon, this.To_ribbon, this.Subject_ribbon });
            this.listView_mailer.Columns.AddRange(new ColumnHeader[] { this.Attachment_ribbon, this.Type_ribbon, this.Send_date, this.From_ribbon, this.To_ribbon, this.Subject_ribbon });
            this.listView_mailer.Dock = DockStyle.Fill;
            this.listView_mailer.FullRowSelect = true;
            this.listView_mailer.HideSelection = false;
            this.listView_mailer.MultiSelect = false;
            this.listView_mailer.View = View.Details;
            this.listView_mailer.Name = "listView_mailer";
            this.listView_mailer.SelectedIndexChanged += new System.EventHandler(this.MailListFOListView_SelectedIndexChanged);
            // panel1: the five header boxes of the previewed item, then its attachments.
            Label[] labels = { this.fromLabel, this.subjectLabel, this.dateLabel, this.toLabel, this.ccLabel };
            TextBox[] boxes = { this.fromTextBox, this.subjectTextBox, this.dateTextBox, this.toTextBox, this.ccTextBox };
            string[] captions = { "From:", "Subject:", "Date:", "To:", "Cc:" };
            for (int i = 0; i < labels.Length; i++)
            {
                labels[i].Text = captions[i];
                labels[i].SetBounds(4, 6 + 24 * i, 60, 20);
                boxes[i].SetBounds(68, 4 + 24 * i, 500, 20);
                boxes[i].ReadOnly = true;
                boxes[i].Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
                this.panel1.Controls.Add(labels[i]);
                this.panel1.Controls.Add(boxes[i]);
            }
            this.pictureBox1.SetBounds(576, 4, 32, 32);
            this.pictureBox1.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.listAttachments_ribbon.SetBounds(68, 124, 540, 40);
            this.listAttachments_ribbon.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.listAttachments_ribbon.View = View.List;
            this.panel1.Controls.Add(this.pictureBox1);
            this.panel1.Controls.Add(this.listAttachments_ribbon);
            this.panel1.Dock = DockStyle.Top;
            this.panel1.Height = 170;
            this.browser_ribbon.Dock = DockStyle.Fill;
            this.browser_ribbon.Name = "browser_ribbon";
            this.Mail_info_page.Text = "Mail";
            this.Mail_info_page.Controls.Add(this.browser_ribbon);
            this.Mail_info_page.Controls.Add(this.panel1);
            this.Log_rtf.Dock = DockStyle.Fill;
            this.Log_rtf.ReadOnly = true;
            this.Migration_page.Text = "Log";
            this.Migration_page.Controls.Add(this.Log_rtf);
            this.Mail_Viewer_Tab.Controls.Add(this.Mail_info_page);
            this.Mail_Viewer_Tab.Controls.Add(this.Migration_page);
            this.Mail_Viewer_Tab.Dock = DockStyle.Fill;
            // Window_H: the mail list above the preview; Main_window: the tree beside both.
            this.Window_H.Dock = DockStyle.Fill;
            this.Window_H.Orientation = Orientation.Horizontal;
            this.Window_H.Panel1.Controls.Add(this.listView_mailer);
            this.Window_H.Panel2.Controls.Add(this.Mail_Viewer_Tab);
            this.Main_window.Dock = DockStyle.Fill;
            this.Main_window.Panel1.Controls.Add(this.folderTree);
            this.Main_window.Panel2.Controls.Add(this.Window_H);
            this.readWorker.DoWork += new DoWorkEventHandler(this.LoadWorker_DoWork);
            // ObriDex
            this.ClientSize = new System.Drawing.Size(1000, 680);
            this.Controls.Add(this.Main_window);
            this.Controls.Add(this.Main_Status);
            this.Controls.Add(this.Main_Tool);
            this.Controls.Add(this.Main_menu);
            this.MainMenuStrip = this.Main_menu;
            this.Name = "ObriDex";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Load += new System.EventHandler(this.ObriDex_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        protected override void Dispose(bool disposing) {
            if (disposing && this.components != null) {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
