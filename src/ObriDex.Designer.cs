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
    using Microsoft.Exchange.WebServices.Autodiscover;
    using System.Management;
    using Paravit;
    
    public partial class ObriDex : System.Windows.Forms.Form {
        private System.ComponentModel.IContainer components;
        
        private System.Windows.Forms.MenuStrip Main_menu;
        
        private System.Windows.Forms.ToolStrip Main_Tool;
        
        private System.Windows.Forms.StatusStrip Main_Status;
        
        private System.Windows.Forms.SplitContainer Main_window;
        
        private System.Windows.Forms.SplitContainer Window_H;
        
        private System.Windows.Forms.ToolStripMenuItem FileMenu;
        
        private System.Windows.Forms.ToolStripMenuItem EditMenu;
        
        private System.Windows.Forms.TreeView treeView1;

        private System.Windows.Forms.ToolStripButton ReadNSF;

        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;

        private System.Windows.Forms.ToolStripButton WritePST;

        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;

        private System.Windows.Forms.ToolStripButton StopBut;

        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;

        private System.Windows.Forms.ToolStripButton toolStripButton2;

        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;

        private System.Windows.Forms.ToolStripButton ExitBut;

        private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem1;

        private System.Windows.Forms.ToolStripMenuItem tutrialToolStripMenuItem;

        private System.Windows.Forms.ToolStripMenuItem aboutToolStripMenuItem;

        private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem1;

        private System.Windows.Forms.ToolStripMenuItem noteToolStripMenuItem;

        private System.Windows.Forms.ToolStripMenuItem pSTToolStripMenuItem;

        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel1;

        private ImageList imageList1;

        private ImageList imageList_ribbon_folder;

        private ToolStripProgressBar Status_Progress_Bar;
        
        private FastObjectListView listView_mailer;
        
        private ListView listAttachments_ribbon;
        
        private ToolStripMenuItem toolStripMenuItem1;

        private ToolStripButton toolStripButton1;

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

        private OLVColumn receive_time;

        private OLVColumn Size;
        
        private Label label2;
        
        private Label label1;
        
        private Label label3;
        
        private Label label4;
        
        private Label label5;
        
        private TextBox textBox1;
        
        private TextBox textBox5;
        
        private TextBox textBox2;
        
        private TextBox textBox4;
        
        private TextBox textBox3;
        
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

        private List<clsFolderList> pstFolderList;

        private List<MapiMessage> mapiMessages;

        public List<ExMailHeaderClass> tempMessageHeaderList;

        private clsFolderList currentPstFolder;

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

        protected override void Dispose(bool disposing) {
            if (disposing && this.components != null) {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
