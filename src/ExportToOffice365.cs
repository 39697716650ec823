/*
 * Copies mail, calendar, task and contact documents from an open Notes database into an Exchange
 * mailbox over Exchange Web Services, behind a small login dialog. A click on Export Mailbox
 * checks the input and signs in on a worker thread through ConnectExchange, LoginThread and
 * LoginExchange. On success a BackgroundWorker runs exportWorker_DoWork, which sends each checked
 * folder to Export_Data. Export_Data creates the target folder through CreateFolder and then runs
 * the converter chosen from the view name. Converters build Aspose MAPI items, and CreateItem
 * hands each one to an NSF_TO_EXCHAGE overload that maps it to an EWS item and saves it into
 * TargetFolder.
 */
using Aspose.Email;
using Aspose.Email.Mapi;
using Aspose.Email.Storage.Pst;
using Domino;
using Microsoft.Exchange.WebServices.Data;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using LumiSoft.Net.Mime;
using qDx5nZQrl3oSyQkEEo;

namespace ObriDex
{
    /// <summary>
    /// Nothing is exported until the caller has set database, NSFFolderList, treeView, ParentNode,
    /// tempPath, SERVER and SoftwareAs: Load reads SERVER to pick the login mode, and the export
    /// worker reads the rest. The login thread, the export worker and the UI thread share
    /// SERVICE_EWS, TargetFolder, Target_Path and stopflag without locks. This works because
    /// cmdConnect_Click starts the worker only after ConnectExchange has seen the login thread end,
    /// and the worker runs its export steps one after another.
    /// </summary>
    public class ExportToOffice365 : Form
    {
        /// <summary>
        /// Designer container; Dispose releases it together with the components it tracks.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label lblConnectionStatus;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.GroupBox grpLogin;
        private System.Windows.Forms.Label lblExchangeVersion;
        private System.Windows.Forms.ComboBox cmbExchangeVersion;
        private System.Windows.Forms.TextBox txtUrl;
        private System.Windows.Forms.Label lblUrl;
        private System.Windows.Forms.RadioButton optWebExchange;
        private System.Windows.Forms.RadioButton optExchange;
        private System.Windows.Forms.TextBox txtPassA2O;
        private System.Windows.Forms.TextBox txtUserNameA2O;
        private System.Windows.Forms.Label label37;
        private System.Windows.Forms.Label label35;
        private System.Windows.Forms.Button cmdCancel;
        private System.Windows.Forms.Button cmdConnect;
        private System.Windows.Forms.GroupBox grpProgress;
        private System.Windows.Forms.Button cmdStopAndClose;
        private System.Windows.Forms.Label lblProgress;
        private System.Windows.Forms.ProgressBar progressBar;

        /// <summary>
        /// Cleared before every login attempt and placed between the two fixed lines of the failure
        /// message box in cmdConnect_Click.
        /// </summary>
        private string ErrorLoginMessage = "";
        /// <summary>
        /// Email, password, exchangeVersion and Exchangeurl hold copies of ConnectExchange's
        /// arguments, so that the parameterless LoginThread can read them on the login thread. Each
        /// new connect attempt overwrites all four before the thread starts.
        /// </summary>
        private string Email = "";
        private string password = "";
        private string exchangeVersion = "";
        private string Exchangeurl = "";
        /// <summary>
        /// Written on the login thread and read on the UI thread by cmdConnect_Click after
        /// ConnectExchange has seen that thread end. It is true only when the test FindFolders call
        /// in LoginExchange returned without an exception.
        /// </summary>
        private bool loggedIn;
        private string M2SERVER = "";
        /// <summary>
        /// When SoftwareAs is not "Outlook", hwp_B2M is put in front of the HTML mail body and
        /// hwp_C2M in front of plain-text mail bodies and contact bodies. With "Outlook", neither
        /// is added.
        /// </summary>
        private string hwp_B2M = "";
        private string hwp_C2M = "";
        private PersonalStorage sourcePst;
        private PersonalStorage targetPst;
        private FolderInfo targetFolderInfo;
        /// <summary>
        /// Replaced on every login attempt. LoginThread sets it to null first, and the branch of
        /// LoginExchange that SERVER picks builds a new one.
        /// </summary>
        private ExchangeService SERVICE_EWS = new ExchangeService();
        /// <summary>
        /// Destination of every save. CreateFolder sets it once per Export_Data call and each
        /// CreateItem overload reads it, so every item goes into the folder of the view being
        /// exported. It is null after a failed GetOrCreateFolder, and CreateItem then saves nothing
        /// for that view.
        /// </summary>
        private Folder TargetFolder;
        /// <summary>
        /// Caption of the validation and login-failure message boxes raised from cmdConnect_Click.
        /// </summary>
        private string messageCaption = "NSF Export";
        /// <summary>
        /// Folder path relative to the mailbox root, with backslash separators, such as
        /// Work\Archive. exportWorker_DoWork sets it just before each Export_Data call, and
        /// Export_Data hands it to CreateFolder for every kind of view.
        /// </summary>
        private string Target_Path;
        /// <summary>
        /// The export loops test this for 1: once per folder and once per row. Close in the
        /// progress group sets it.
        /// </summary>
        private int stopflag;
        private string softwareAs;
        private string server;
        private TreeView treeViewControl;
        private string TempPath;
        private string destinationStoreName;
        private string sourceOSTPath;
        private NotesDatabase notesDatabase;
        private List<FolderList> notesFolderlist;
        private TreeNode parentNode;

        /// <summary>
        /// Only builds the controls. SERVER and the other public properties have to be set before
        /// the form is first shown, because Load reads SERVER to choose the radio button and the
        /// caption.
        /// </summary>
        public ExportToOffice365()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Standard Form disposal. The designer components are released only on the Dispose() path,
        /// not from the finalizer, and then the base Form releases its controls and window handle.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. Both radio buttons are created hidden, so the user cannot switch modes:
        /// the login mode comes from SERVER through Load. The URL and version fields start disabled
        /// and are enabled only while optExchange is unchecked. The progress group starts disabled
        /// until a login succeeds. The combo box items are the exact strings SwitchExchangeVersion
        /// compares against, so renaming one would send it to the default version.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ExportToOffice365));
            this.lblConnectionStatus = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.grpLogin = new System.Windows.Forms.GroupBox();
            this.lblExchangeVersion = new System.Windows.Forms.Label();
            this.cmbExchangeVersion = new System.Windows.Forms.ComboBox();
            this.txtUrl = new System.Windows.Forms.TextBox();
            this.lblUrl = new System.Windows.Forms.Label();
            this.optWebExchange = new System.Windows.Forms.RadioButton();
            this.optExchange = new System.Windows.Forms.RadioButton();
            this.txtPassA2O = new System.Windows.Forms.TextBox();
            this.txtUserNameA2O = new System.Windows.Forms.TextBox();
            this.label37 = new System.Windows.Forms.Label();
            this.label35 = new System.Windows.Forms.Label();
            this.cmdCancel = new System.Windows.Forms.Button();
            this.cmdConnect = new System.Windows.Forms.Button();
            this.grpProgress = new System.Windows.Forms.GroupBox();
            this.cmdStopAndClose = new System.Windows.Forms.Button();
            this.lblProgress = new System.Windows.Forms.Label();
            this.progressBar = new System.Windows.Forms.ProgressBar();
            this.grpLogin.SuspendLayout();
            this.grpProgress.SuspendLayout();
            base.SuspendLayout();
            this.lblConnectionStatus.AutoSize = true;
            this.lblConnectionStatus.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, 0);
            this.lblConnectionStatus.ForeColor = System.Drawing.Color.Green;
            this.lblConnectionStatus.Location = new System.Drawing.Point(307, 20);
            this.lblConnectionStatus.Name = "lblConnectionStatus";
            this.lblConnectionStatus.Size = new System.Drawing.Size(92, 13);
            this.lblConnectionStatus.TabIndex = 7;
            this.lblConnectionStatus.Text = "Not Connected";
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, 0);
            this.label3.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.label3.Location = new System.Drawing.Point(221, 20);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(90, 13);
            this.label3.TabIndex = 6;
            this.label3.Text = "Connection :";
            this.grpLogin.Controls.Add(this.lblExchangeVersion);
            this.grpLogin.Controls.Add(this.cmbExchangeVersion);
            this.grpLogin.Controls.Add(this.txtUrl);
            this.grpLogin.Controls.Add(this.lblUrl);
            this.grpLogin.Controls.Add(this.optWebExchange);
            this.grpLogin.Controls.Add(this.optExchange);
            this.grpLogin.Controls.Add(this.txtPassA2O);
            this.grpLogin.Controls.Add(this.txtUserNameA2O);
            this.grpLogin.Controls.Add(this.label37);
            this.grpLogin.Controls.Add(this.label35);
            this.grpLogin.Controls.Add(this.cmdCancel);
            this.grpLogin.Controls.Add(this.cmdConnect);
            this.grpLogin.Location = new System.Drawing.Point(4, 46);
            this.grpLogin.Name = "grpLogin";
            this.grpLogin.Size = new System.Drawing.Size(417, 228);
            this.grpLogin.TabIndex = 5;
            this.grpLogin.TabStop = false;
            this.grpLogin.Text = "Import Provider";
            this.lblExchangeVersion.AutoSize = true;
            this.lblExchangeVersion.Enabled = false;
            this.lblExchangeVersion.Location = new System.Drawing.Point(20, 98);
            this.lblExchangeVersion.Name = "lblExchangeVersion";
            this.lblExchangeVersion.Size = new System.Drawing.Size(93, 13);
            this.lblExchangeVersion.TabIndex = 12;
            this.lblExchangeVersion.Text = "Exchange Version :";
            this.cmbExchangeVersion.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbExchangeVersion.Enabled = false;
            this.cmbExchangeVersion.FormattingEnabled = true;
            this.cmbExchangeVersion.Items.AddRange(new object[]
            {
            "Exchange2007",
            "Exchange2007_SP1",
            "Exchange2010",
            "Exchange2010_SP1",
            "Exchange2010_SP2",
            "Exchange2013"
            });
            this.cmbExchangeVersion.Location = new System.Drawing.Point(151, 95);
            this.cmbExchangeVersion.Name = "cmbExchangeVersion";
            this.cmbExchangeVersion.Size = new System.Drawing.Size(258, 21);
            this.cmbExchangeVersion.TabIndex = 11;
            this.txtUrl.Enabled = false;
            this.txtUrl.Location = new System.Drawing.Point(151, 62);
            this.txtUrl.Name = "txtUrl";
            this.txtUrl.Size = new System.Drawing.Size(258, 20);
            this.txtUrl.TabIndex = 10;
            this.lblUrl.AutoSize = true;
            this.lblUrl.Enabled = false;
            this.lblUrl.Location = new System.Drawing.Point(20, 65);
            this.lblUrl.Name = "lblUrl";
            this.lblUrl.Size = new System.Drawing.Size(98, 13);
            this.lblUrl.TabIndex = 9;
            this.lblUrl.Text = "Exchange WebEx :";
            this.optWebExchange.AutoSize = true;
            this.optWebExchange.Location = new System.Drawing.Point(231, 29);
            this.optWebExchange.Name = "optWebExchange";
            this.optWebExchange.Size = new System.Drawing.Size(107, 17);
            this.optWebExchange.TabIndex = 7;
            this.optWebExchange.Text = "Web";
            this.optWebExchange.UseVisualStyleBackColor = true;
            this.optWebExchange.Visible = false;
            this.optWebExchange.CheckedChanged += new System.EventHandler(this.optWebExchange_CheckedChanged);
            this.optExchange.AutoSize = true;
            this.optExchange.Checked = true;
            this.optExchange.Location = new System.Drawing.Point(34, 29);
            this.optExchange.Name = "optExchange";
            this.optExchange.Size = new System.Drawing.Size(117, 17);
            this.optExchange.TabIndex = 6;
            this.optExchange.TabStop = true;
            this.optExchange.Text = "O365/M2";
            this.optExchange.UseVisualStyleBackColor = true;
            this.optExchange.Visible = false;
            this.optExchange.CheckedChanged += new System.EventHandler(this.optExchange_CheckedChanged);
            this.txtPassA2O.Location = new System.Drawing.Point(151, 158);
            this.txtPassA2O.Name = "txtPassA2O";
            this.txtPassA2O.Size = new System.Drawing.Size(258, 20);
            this.txtPassA2O.TabIndex = 5;
            this.txtPassA2O.UseSystemPasswordChar = true;
            this.txtUserNameA2O.Location = new System.Drawing.Point(151, 128);
            this.txtUserNameA2O.Name = "txtUserNameA2O";
            this.txtUserNameA2O.Size = new System.Drawing.Size(258, 20);
            this.txtUserNameA2O.TabIndex = 4;
            this.label37.AutoSize = true;
            this.label37.Location = new System.Drawing.Point(20, 161);
            this.label37.Name = "label37";
            this.label37.Size = new System.Drawing.Size(62, 13);
            this.label37.TabIndex = 3;
            this.label37.Text = "Password :";
            this.label35.AutoSize = true;
            this.label35.Location = new System.Drawing.Point(20, 131);
            this.label35.Name = "label35";
            this.label35.Size = new System.Drawing.Size(116, 13);
            this.label35.TabIndex = 2;
            this.label35.Text = "Username :";
            this.cmdCancel.Location = new System.Drawing.Point(332, 184);
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.Size = new System.Drawing.Size(77, 28);
            this.cmdCancel.TabIndex = 1;
            this.cmdCancel.Text = "Close";
            this.cmdCancel.UseVisualStyleBackColor = true;
            this.cmdCancel.Click += new System.EventHandler(this.cmdCancel_Click);
            this.cmdConnect.Location = new System.Drawing.Point(151, 184);
            this.cmdConnect.Name = "cmdConnect";
            this.cmdConnect.Size = new System.Drawing.Size(176, 28);
            this.cmdConnect.TabIndex = 0;
            this.cmdConnect.Text = "Export Mailbox";
            this.cmdConnect.UseVisualStyleBackColor = true;
            this.cmdConnect.Click += new System.EventHandler(this.cmdConnect_Click);
            this.grpProgress.Controls.Add(this.cmdStopAndClose);
            this.grpProgress.Controls.Add(this.lblProgress);
            this.grpProgress.Controls.Add(this.progressBar);
            this.grpProgress.Enabled = false;
            this.grpProgress.Location = new System.Drawing.Point(4, 279);
            this.grpProgress.Name = "grpProgress";
            this.grpProgress.Size = new System.Drawing.Size(417, 117);
            this.grpProgress.TabIndex = 8;
            this.grpProgress.TabStop = false;
            this.grpProgress.Text = "Progress";
            this.cmdStopAndClose.Location = new System.Drawing.Point(306, 75);
            this.cmdStopAndClose.Name = "cmdStopAndClose";
            this.cmdStopAndClose.Size = new System.Drawing.Size(101, 29);
            this.cmdStopAndClose.TabIndex = 2;
            this.cmdStopAndClose.Text = "Close";
            this.cmdStopAndClose.UseVisualStyleBackColor = true;
            this.cmdStopAndClose.Click += new System.EventHandler(this.cmdStopAndClose_Click);
            this.lblProgress.AutoSize = true;
            this.lblProgress.Location = new System.Drawing.Point(6, 28);
            this.lblProgress.Name = "lblProgress";
            this.lblProgress.Size = new System.Drawing.Size(52, 13);
            this.lblProgress.TabIndex = 1;
            this.lblProgress.Text = "Progress :";
            this.progressBar.Location = new System.Drawing.Point(6, 49);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(403, 20);
            this.progressBar.TabIndex = 0;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(425, 403);
            this.Controls.Add(this.grpProgress);
            this.Controls.Add(this.lblConnectionStatus);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.grpLogin);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ExportToOffice365";
            this.Text = "Export NSF to  Office365";
            this.Load += new System.EventHandler(this.ExportToOffice365_Load);
            this.grpLogin.ResumeLayout(false);
            this.grpLogin.PerformLayout();
            this.grpProgress.ResumeLayout(false);
            this.grpProgress.PerformLayout();
            base.ResumeLayout(false);
            base.PerformLayout();
        }

        /// <summary>
        /// "Outlook" lifts the 30-row cap in the calendar, task and mail converters and drops the
        /// hwp_B2M and hwp_C2M prefixes; any other value keeps both. The contact converter caps
        /// rows only when the value is exactly "DEMO". For example, a calendar view of 45 entries
        /// exports 45 rows with "Outlook" and 30 with "DEMO". A contact view of 45 entries exports
        /// 30 rows only with "DEMO".
        /// </summary>
        public string SoftwareAs
        {
            get
            {
                return this.softwareAs;
            }
            set
            {
                this.softwareAs = value;
            }
        }

        /// <summary>
        /// Only the exact value "Exchange" selects the versioned login against a host built from
        /// the URL box. Every other value uses the fixed Office 365 endpoint, including null and
        /// the "Exchange2013" set by optExchange_CheckedChanged. Load reads it once to choose the
        /// radio button and the caption, and the CheckedChanged handlers then overwrite it.
        /// </summary>
        public string SERVER
        {
            get
            {
                return this.server;
            }
            set
            {
                this.server = value;
            }
        }

        /// <summary>
        /// Tree in which folders are checked for export. exportWorker_DoWork searches its Nodes
        /// with GetNodeFromPath and exports a folder only when the node found for it is checked.
        /// </summary>
        public TreeView treeView
        {
            get
            {
                return this.treeViewControl;
            }
            set
            {
                this.treeViewControl = value;
            }
        }

        /// <summary>
        /// Prefix for scratch files, joined by plain string concatenation. Row 3's attachments go
        /// to tempPath + "3", and each mail row is staged in tempPath + "A2O.tmp". With "C:\Temp\"
        /// the row folder is "C:\Temp\3"; with "C:\Temp" it becomes the sibling "C:\Temp3".
        /// </summary>
        public string tempPath
        {
            get
            {
                return this.TempPath;
            }
            set
            {
                this.TempPath = value;
            }
        }

        public string DestinationStoreName
        {
            get
            {
                return this.destinationStoreName;
            }
            set
            {
                this.destinationStoreName = value;
            }
        }

        /// <summary>
        /// Has its own field, apart from DestinationStoreName's. Nothing in the dialog reads it.
        /// </summary>
        public string SourceOSTPath
        {
            get
            {
                return this.sourceOSTPath;
            }
            set
            {
                this.sourceOSTPath = value;
            }
        }

        /// <summary>
        /// Source database. Every converter opens its view by name from it and does nothing at all
        /// when it is null.
        /// </summary>
        public NotesDatabase database
        {
            get
            {
                return this.notesDatabase;
            }
            set
            {
                this.notesDatabase = value;
            }
        }

        /// <summary>
        /// One entry per source folder. folderpath is matched against the tree to decide whether to
        /// export and where to put the result. foldername is the view name handed to Export_Data
        /// and then to GetView.
        /// </summary>
        public List<FolderList> NSFFolderList
        {
            get
            {
                return this.notesFolderlist;
            }
            set
            {
                this.notesFolderlist = value;
            }
        }

        /// <summary>
        /// Node whose FullPath is stripped from each node's path in GetNodeFromPath, so that folder
        /// paths are compared relative to it. It must be set before an export, because
        /// GetNodeFromPath reads its FullPath for every node it visits.
        /// </summary>
        public TreeNode ParentNode
        {
            get
            {
                return this.parentNode;
            }
            set
            {
                this.parentNode = value;
            }
        }

        /// <summary>
        /// Runs the login on a worker thread and pumps the message loop every 100 ms until that
        /// thread ends, so the dialog keeps repainting. Input events are also processed during the
        /// wait. loggedIn is final only after this method returns.
        /// </summary>
        private void ConnectExchange(string Email, string password, string exchangeVersion, string ExchangeUrl)
        {
            this.Email = Email;
            this.password = password;
            this.exchangeVersion = exchangeVersion;
            this.Exchangeurl = ExchangeUrl;
            // Reset before the thread starts, so a failed attempt is never read as the success of
            // an earlier one. LoginThread swallows its exceptions, so false is also what the
            // caller sees when the login thread throws.
            this.loggedIn = false;
            this.ErrorLoginMessage = "";
            // The login runs on its own thread because FindFolders blocks until the server
            // answers. The fields set above are its only input, and loggedIn and SERVICE_EWS are
            // its output.
            System.Threading.Thread thread = new System.Threading.Thread(new ThreadStart(this.LoginThread));
            thread.Start();
            while (thread.IsAlive)
            {
                Application.DoEvents();
                // Each pass checks IsAlive before sleeping, so the end of the login thread is
                // noticed at most about 100 ms late, and not at all late if it finished before the
                // loop began.
                Thread.Sleep(100);
            }
        }

        /// <summary>
        /// Exceptions are swallowed here. A failed login just leaves loggedIn false.
        /// </summary>
        private void LoginThread()
        {
            try
            {
                this.SERVICE_EWS = null;
                this.loggedIn = this.LoginExchange(this.Email, this.password, this.Exchangeurl);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Signs in by building a service and listing the folders under the message root. Any
        /// exception from that listing counts as a failed login and is shown in a message box
        /// raised from the login thread. The return value and loggedIn always agree. The two SERVER
        /// tests are complementary, so one branch configures SERVICE_EWS.
        /// </summary>
        private bool LoginExchange(string strUserName, string strPassword, string ExchangeUrl)
        {
            this.loggedIn = false;
            try
            {
                // The fixed Office 365 endpoint, for every SERVER but "Exchange" (the caller's
                // "outlook.office365.com" too). The version and URL arguments are not used here.
                if (this.SERVER != "Exchange")
                {
                    this.SERVICE_EWS = new ExchangeService();
                    this.SERVICE_EWS.Credentials = new WebCredentials(strUserName, strPassword);
                    this.SERVICE_EWS.Url = new Uri("https://outlook.office365.com/EWS/Exchange.asmx");
                    try
                    {
                        // The listing itself is thrown away. It serves only as a call that fails
                        // on bad credentials or an unreachable endpoint, and int.MaxValue asks for
                        // all direct children in one page.
                        FolderView view = new FolderView(int.MaxValue);
                        this.SERVICE_EWS.FindFolders(WellKnownFolderName.MsgFolderRoot, view);
                        this.loggedIn = true;
                    }
                    catch (System.Exception ex2)
                    {
                        MessageBox.Show(ex2.Message);
                        this.loggedIn = false;
                    }
                }
                // Runs after the Office 365 branch has been skipped. The version comes from the
                // exchangeVersion field, but the URL comes from the ExchangeUrl argument.
                if (this.SERVER == "Exchange")
                {
                    var version = this.SwitchExchangeVersion(this.exchangeVersion);
                    this.SERVICE_EWS = new ExchangeService(version);
                    // With default credentials off, the request uses the WebCredentials set below
                    // instead of the Windows logon of the current user.
                    this.SERVICE_EWS.UseDefaultCredentials = false;
                    this.SERVICE_EWS.Credentials = new WebCredentials(strUserName, strPassword);
                    // The URL box text is used as the first part of the host, with ".outlook.com"
                    // appended. A short name gives a host under outlook.com, while a full host
                    // name typed into the box gains that suffix as well.
                    this.SERVICE_EWS.Url = new Uri("https://" + ExchangeUrl + ".outlook.com/EWS/Exchange.asmx");
                    try
                    {
                        FolderView view = new FolderView(int.MaxValue);
                        this.SERVICE_EWS.FindFolders(WellKnownFolderName.MsgFolderRoot, view);
                        this.loggedIn = true;
                    }
                    catch (System.Exception ex2)
                    {
                        MessageBox.Show(ex2.Message);
                        this.loggedIn = false;
                    }
                }
            }
            catch (System.Exception ex)
            {
                // Reached for failures while building the service, for example text in the URL box
                // that makes the Uri constructor throw.
                MessageBox.Show(ex.Message);
                this.loggedIn = false;
            }
            return this.loggedIn;
        }

        /// <summary>
        /// Maps the combo box text to the API version of the same name by exact, case-sensitive
        /// match; "Exchange2007" selects Exchange2007_SP1. Empty or unknown text falls to
        /// Exchange2010_SP1.
        /// </summary>
        private ExchangeVersion SwitchExchangeVersion(string version)
        {
            // Every branch below overwrites this initial value, so only the else branch decides
            // the fallback.
            ExchangeVersion result = ExchangeVersion.Exchange2007_SP1;
            if (version == "Exchange2007")
            {
                result = ExchangeVersion.Exchange2007_SP1;
            }
            else if (version == "Exchange2007_SP1")
            {
                result = ExchangeVersion.Exchange2007_SP1;
            }
            else if (version == "Exchange2010")
            {
                result = ExchangeVersion.Exchange2010;
            }
            else if (version == "Exchange2010_SP1")
            {
                result = ExchangeVersion.Exchange2010_SP1;
            }
            else if (version == "Exchange2010_SP2")
            {
                result = ExchangeVersion.Exchange2010_SP2;
            }
            else if (version == "Exchange2013")
            {
                result = ExchangeVersion.Exchange2013;
            }
            else
            {
                result = ExchangeVersion.Exchange2010_SP1;
            }
            return result;
        }

        /// <summary>
        /// Closes the form without touching stopflag. The button sits in grpLogin, which
        /// cmdConnect_Click disables once a login succeeds, so it cannot be clicked during an
        /// export.
        /// </summary>
        private void cmdCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// The export loops look at stopflag only before each folder and each row, so the item
        /// being converted is still saved. The flag is set nowhere else, so once stopped, this form
        /// instance cannot export again.
        /// </summary>
        private void cmdStopAndClose_Click(object sender, EventArgs e)
        {
            this.stopflag = 1;
            this.Close();
        }

        /// <summary>
        /// Both bounds are exclusive. An x equal to either StartDt or EndDt returns false, and an
        /// EndDt that is not later than StartDt makes every x return false.
        /// </summary>
        private bool IsBetween(DateTime x, DateTime StartDt, DateTime EndDt)
        {
            return StartDt < x && x < EndDt;
        }

        /// <summary>
        /// Depth-first search in tree order that returns the first node whose path, relative to
        /// ParentNode, equals path exactly, with case-sensitive string equality. For example,
        /// ParentNode path "Mail" and node path "Mail\Inbox\Work" give "Inbox\Work". The second
        /// Replace turns ParentNode itself into "", so an empty path finds it. Both Replace calls
        /// strip the text wherever it occurs, not only at the start. The method returns null when
        /// nothing matches.
        /// </summary>
        public TreeNode GetNodeFromPath(TreeNodeCollection nodes, string path)
        {
            TreeNode ret = null;
            // Read here and dereferenced for every node below, so a null ParentNode makes the
            // first comparison throw.
            TreeNode parent_node = this.ParentNode;

            foreach (TreeNode node in nodes)
            {
                // FullPath joins node texts with the tree's PathSeparator, which is a backslash
                // unless the tree sets another. The strip below assumes a backslash.
                string node_path = node.FullPath;
                node_path = node_path.Replace(parent_node.FullPath + "\\", "");
                node_path = node_path.Replace(parent_node.FullPath, "");

                if (node_path == path)
                {
                    return node;
                }
                else if (node.Nodes.Count > 0)
                {
                    // A recursive result is kept in ret and returned right after, so a match deep
                    // in an earlier subtree wins over a later sibling. A miss leaves ret null and
                    // the loop goes on to the next node.
                    ret = this.GetNodeFromPath(node.Nodes, path);
                }

                if (ret != null) return ret;
            }

            return null;
        }

        /// <summary>
        /// Decodes base64 text to bytes and reads them as UTF-8. Invalid base64 throws
        /// FormatException. Inside the multipart walk of item_convertDomino, that exception
        /// abandons the whole body of the row, so the message goes out with an empty text body. The
        /// single-part path catches it locally.
        /// </summary>
        private string DecodeBase64String(string pszStrBase64Source)
        {
            byte[] _bytBase64Str = System.Convert.FromBase64String(pszStrBase64Source);
            return System.Text.Encoding.UTF8.GetString(_bytBase64Str);
        }

        /// <summary>
        /// Builds the path an attachment is extracted to and refuses names that would not land
        /// directly in folder. Callers catch the IOException at row level. Calendar and task rows
        /// are then not saved, a contact row shows the error and is not saved, and a mail row loses
        /// its remaining attachments but is still written.
        /// </summary>
        private static string GetExtractPath(string folder, string attachmentName)
        {
            // Only the file-name part of attachmentName is kept, so "..\x.txt" and "a\b\x.txt"
            // both become x.txt inside folder.
            string name = Path.GetFileName(attachmentName);
            string filePath = folder + "\\" + name;
            string fullFolder = Path.GetFullPath(folder).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
            string fullPath = Path.GetFullPath(filePath);
            // The full path must begin with folder plus a separator. The name ".." resolves to the
            // parent of folder and "." to folder itself, so both are rejected, as is an empty name
            // such as one ending in a backslash. The comparison ignores case, as Windows paths do.
            if (string.IsNullOrEmpty(name) || !fullPath.StartsWith(fullFolder, StringComparison.OrdinalIgnoreCase))
            {
                throw new IOException("Attachment name does not resolve to a file in the extraction folder.");
            }
            return filePath;
        }

        public void Export_Data(string path)
        {
            string text = path;
            if (text.ToLower().Contains("contact"))
            {
                this.CreateFolder(this.Target_Path, "IPF.Contact");
                this.contact_convertExchage(text);
                return;
            }
            if (text.ToLower().Contains("calendar"))
            {
                this.CreateFolder(this.Target_Path, "IPF.Appointment");
                this.calendar_convertExchage(text);
                return;
            }
            if (text.ToLower().Contains("meetings"))
            {
                this.CreateFolder(this.Target_Path, "IPF.Appointment");
                this.calendar_convertExchage(text);
                return;
            }
            if (text.ToLower().Contains("tasks"))
            {
                this.CreateFolder(this.Target_Path, "IPF.Task");
                this.task_convertExchage(text);
                return;
            }
            if (text.ToLower().Contains("to do"))
            {
                this.CreateFolder(this.Target_Path, "IPF.Task");
                this.task_convertExchage(text);
                return;
            }
            if (text.ToLower().Contains("todo") || text.ToLower().Contains("tasks"))
            {
                this.CreateFolder(this.Target_Path, "IPF.Task");
                this.task_convertExchage(text);
                return;
            }
            this.CreateFolder(this.Target_Path, "IPF.Note");
            this.item_convertDomino(text);
        }

        /// <summary>
        /// Turns each row of the named view into a MapiCalendar with subject, location, start, end
        /// and file attachments, then saves it through CreateItem. Errors in one row are swallowed
        /// and the loop moves on. Only an error outside the loop, such as one while opening the
        /// view, reaches the message box. The method runs on the export worker, so every control
        /// update goes through Invoke.
        /// </summary>
        private void calendar_convertExchage(string path)
        {
            try
            {
                if (this.database != null)
                {
                    int num = 0;
                    NotesView nsfView = this.database.GetView(path);
                    NotesViewEntryCollection nsfViewEntry = nsfView.AllEntries;
                    string strStartDate = "";
                    string strEndDate = "";
                    string strSubject = "";
                    string strLocation = "";
                    string strAttachmentNames = "";
                    // num is the number of rows read. Entries past it are left out without notice,
                    // and SoftwareAs decides the cap.
                    if (this.SoftwareAs != "Outlook")
                    {
                        if (nsfViewEntry.Count > 30)
                        {
                            num = 30;
                        }
                        else
                        {
                            num = nsfViewEntry.Count;
                        }
                    }
                    else
                    {
                        num = nsfViewEntry.Count;
                    }
                    // Rows run from 1 to num inclusive, matching the 1-based numbering GetNthEntry
                    // uses.
                    int rowCount = 1;
                    while (rowCount <= num)
                    {
                        if (this.stopflag == 1)
                        {
                            return;
                        }
                        try
                        {
                            strAttachmentNames = "";
                            var entry = nsfViewEntry.GetNthEntry(rowCount);
                            var doc = entry.Document;
                            // Each field is read fresh for every row. Array_To_String gives "" for
                            // an absent item, so a row without a Location gets an empty location
                            // rather than the previous row's.
                            strLocation = Array_To_String(doc.GetItemValue("Location"));
                            strSubject = Array_To_String(doc.GetItemValue("Subject"));
                            strStartDate = Array_To_String(doc.GetItemValue("StartDateTime"));
                            strEndDate = Array_To_String(doc.GetItemValue("EndDateTime"));
                            // The cleaned subject is used only in the progress label; the
                            // appointment keeps the raw subject.
                            string subject = this.RemoveSpecialCharacters(strSubject);
                            MapiCalendar appointment = new MapiCalendar();
                            try
                            {
                                appointment.Subject = strSubject;
                                appointment.Location = strLocation;
                                try
                                {
                                    // DateTime.Parse follows the machine's current culture, so day
                                    // and month order depends on regional settings. A value that
                                    // cannot be parsed is skipped, and the library's default date
                                    // stays in place.
                                    if (strStartDate != "")
                                    {
                                        appointment.StartDate = DateTime.Parse(strStartDate);
                                    }
                                }
                                catch
                                {
                                }
                                try
                                {
                                    if (strEndDate != "")
                                    {
                                        appointment.EndDate = DateTime.Parse(strEndDate);
                                    }
                                }
                                catch
                                {
                                }
                                // Every attachment item (named by entry 3036) is extracted to a
                                // per-row folder and then read back into the attachment list. The
                                // folder uses the row number, so the same folder is reused for the
                                // same row in every view.
                                if (doc.HasEmbedded)
                                {
                                    object[] items = (object[])doc.Items;
                                    foreach (NotesItem item in items)
                                    {
                                        if (item.Name.Equals(PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(3036)))
                                        {
                                            // Only the first value of each attachment item is used
                                            // as the file name; any further values in the same
                                            // item are not read.
                                            object[] attach_fn = (object[])item.Values;
                                            strAttachmentNames = strAttachmentNames + attach_fn[0].ToString() + ";";
                                            string attachmentFolder = this.tempPath + rowCount.ToString();
                                            Directory.CreateDirectory(attachmentFolder);
                                            // If GetExtractPath throws here, the catch around this
                                            // block skips CreateItem, so the appointment is not
                                            // saved at all.
                                            string attachmentPath = GetExtractPath(attachmentFolder, attach_fn[0].ToString());
                                            var embed = doc.GetAttachment(attach_fn[0].ToString());
                                            // The file is written to disk and then read back as
                                            // bytes below, so the appointment holds its own copy.
                                            // Nothing in this method deletes the extracted file.
                                            embed.ExtractFile(attachmentPath);
                                            try
                                            {
                                                appointment.Attachments.Add(Path.GetFileName(attachmentPath), File.ReadAllBytes(attachmentPath));
                                            }
                                            catch
                                            {
                                            }
                                        }
                                    }
                                }
                                // Invoke waits until the UI thread has run the delegate, so the
                                // delegate reads rowCount before the increment at the end of the
                                // loop body.
                                this.lblProgress.Invoke(new MethodInvoker(delegate
                                {
                                    this.lblProgress.Text = "Export Processing :" + rowCount.ToString() + " : Subject :" + subject;
                                }));
                                // The label is updated before the save, so during a slow save it
                                // shows the row being saved.
                                this.CreateItem(appointment.MessageClass, appointment);
                            }
                            catch
                            {
                            }
                            // progressBar.Value must stay within Minimum..Maximum, or ProgressBar throws.
                            // Here Maximum is never raised, and any exception is dropped by the
                            // row's catch.
                            this.progressBar.Invoke(new MethodInvoker(delegate
                            {
                                this.progressBar.Value = rowCount;
                            }));
                        }
                        catch
                        {
                        }
                        rowCount++;
                    }
                }
            }
            catch (System.Exception ex)
            {
                // Shown from the worker thread; the folder loop in exportWorker_DoWork then
                // continues with the next folder.
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Same row loop, cap and progress handling as the calendar converter, producing MapiTask
        /// items with subject, start date, due date and attachments. It differs in reading fields
        /// by walking doc.Items instead of calling GetItemValue.
        /// </summary>
        private void task_convertExchage(string path)
        {
            try
            {
                if (this.database != null)
                {
                    int num = 0;
                    NotesView nsfView = this.database.GetView(path);
                    NotesViewEntryCollection nsfViewEntry = nsfView.AllEntries;
                    string strStartDate = "";
                    string strDueDate = "";
                    string strSubject = "";
                    string strAttachmentNames = "";
                    if (this.SoftwareAs != "Outlook")
                    {
                        if (nsfViewEntry.Count > 30)
                        {
                            num = 30;
                        }
                        else
                        {
                            num = nsfViewEntry.Count;
                        }
                    }
                    else
                    {
                        num = nsfViewEntry.Count;
                    }
                    int rowCount = 1;
                    while (rowCount <= num)
                    {
                        if (this.stopflag == 1)
                        {
                            return;
                        }
                        try
                        {
                            strAttachmentNames = "";
                            // Reset per row, so a document without one of these items does not
                            // keep the previous row's value.
                            strSubject = "";
                            strStartDate = "";
                            strDueDate = "";
                            var entry = nsfViewEntry.GetNthEntry(rowCount);
                            var doc = entry.Document;
                            object[] docItems = (object[])doc.Items;
                            // Names are compared exactly and case-sensitively. When several items
                            // share a name, the last one in Items wins. Text gives each item's
                            // text form, so a multi-value item arrives as one string.
                            foreach (NotesItem docItem in docItems)
                            {
                                if (docItem.Name == "Subject")
                                {
                                    strSubject = docItem.Text;
                                }
                                if (docItem.Name == "StartDateTime")
                                {
                                    strStartDate = docItem.Text;
                                }
                                if (docItem.Name == "DueDateTime")
                                {
                                    strDueDate = docItem.Text;
                                }
                            }
                            string subject = this.RemoveSpecialCharacters(strSubject);
                            MapiTask objTask = new MapiTask();
                            try
                            {
                                objTask.Subject = strSubject;
                                try
                                {
                                    // Parsed as in the calendar converter. A start or due date
                                    // that cannot be parsed is skipped, and the task keeps the
                                    // library default.
                                    if (strStartDate != "")
                                    {
                                        objTask.StartDate = DateTime.Parse(strStartDate);
                                    }
                                }
                                catch
                                {
                                }
                                try
                                {
                                    if (strDueDate != "")
                                    {
                                        objTask.DueDate = DateTime.Parse(strDueDate);
                                    }
                                }
                                catch
                                {
                                }
                                if (doc.HasEmbedded)
                                {
                                    object[] items = (object[])doc.Items;
                                    foreach (NotesItem item in items)
                                    {
                                        if (item.Name.Equals(PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(3036)))
                                        {
                                            object[] attach_fn = (object[])item.Values;
                                            strAttachmentNames = strAttachmentNames + attach_fn[0].ToString() + ";";
                                            string attachmentFolder = this.tempPath + rowCount.ToString();
                                            Directory.CreateDirectory(attachmentFolder);
                                            // If GetExtractPath throws here, CreateItem is skipped
                                            // for this task through the catch around the block.
                                            string attachmentPath = GetExtractPath(attachmentFolder, attach_fn[0].ToString());
                                            var embed = doc.GetAttachment(attach_fn[0].ToString());
                                            embed.ExtractFile(attachmentPath);
                                            try
                                            {
                                                objTask.Attachments.Add(Path.GetFileName(attachmentPath), File.ReadAllBytes(attachmentPath));
                                            }
                                            catch
                                            {
                                            }
                                        }
                                    }
                                }
                                this.lblProgress.Invoke(new MethodInvoker(delegate
                                {
                                    this.lblProgress.Text = "Export Processing :" + rowCount.ToString() + " : Subject :" + subject;
                                }));
                                // Goes through CreateItem to the MapiTask overload of
                                // NSF_TO_EXCHAGE, which copies the fields into an EWS Task.
                                this.CreateItem(objTask.MessageClass, objTask);
                            }
                            catch
                            {
                            }
                            // Maximum is never raised in this converter. A row number past it
                            // throws inside the delegate and is dropped by the row's catch, after
                            // the task has already been saved.
                            this.progressBar.Invoke(new MethodInvoker(delegate
                            {
                                this.progressBar.Value = rowCount;
                            }));
                        }
                        catch
                        {
                        }
                        rowCount++;
                    }
                }
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Builds one MapiContact per row from named Notes items, with attachments, and saves it
        /// through CreateItem. Unlike the calendar, task and mail converters, a failing row shows a
        /// message box before the loop goes on.
        /// </summary>
        private void contact_convertExchage(string path)
        {
            try
            {
                int num = 0;
                if (this.database != null)
                {
                    NotesView nsfView = this.database.GetView(path);
                    NotesViewEntryCollection nsfViewEntry = nsfView.AllEntries;
                    // The bar is widened only for views of more than 100 entries; below that, the
                    // default Maximum of 100 already covers every row. For example, 250 entries
                    // set Maximum to 250.
                    if (nsfViewEntry.Count > 100)
                    {
                        this.progressBar.Invoke(new MethodInvoker(delegate
                        {
                            this.progressBar.Maximum = nsfViewEntry.Count;
                        }));
                    }
                    // This converter compares SoftwareAs with "DEMO", while the others compare it
                    // with "Outlook".
                    if (this.SoftwareAs == "DEMO")
                    {
                        if (nsfViewEntry.Count > 30)
                        {
                            num = 30;
                        }
                        else
                        {
                            num = nsfViewEntry.Count;
                        }
                    }
                    else
                    {
                        num = nsfViewEntry.Count;
                    }
                    int rowCount = 1;
                    while (rowCount <= num)
                    {
                        if (this.stopflag == 1)
                        {
                            return;
                        }
                        // Declared outside the try, so it is reset to "" for every row even when
                        // reading the entry fails.
                        string strBody = "";
                        try
                        {
                            var entry = nsfViewEntry.GetNthEntry(rowCount);
                            string strNickname = "";
                            string strCompanyName = "";
                            string strJobTitle = "";
                            string strDepartment = "";
                            string strLocation = "";
                            string strComment = "";
                            string strSpouse = "";
                            string strChildren = "";
                            string strOfficePhone = "";
                            string strOfficeFax = "";
                            string strCellPhone = "";
                            string strOfficePhone2 = "";
                            string strHomePhone = "";
                            string strHomeFax = "";
                            string strWebSite = "";
                            string strOfficeZip = "";
                            string strOfficeCountry = "";
                            string strHomeZip = "";
                            string strHomeCountry = "";
                            string strBirthday = "";
                            string strEmailDisplayName1 = "";
                            string strPrimaryEmailAddress = "";
                            string strFirstName = "";
                            string strTtyPhone = "";
                            string strPager = "";
                            string strAnniversary = "";
                            string strMiddleInitial = "";
                            string strLastName = "";
                            string strOfficeStreet = "";
                            string strOfficeCity = "";
                            string strOfficeState = "";
                            string strHomeStreet = "";
                            string strHomeCity = "";
                            string strHomeState = "";
                            string strFullName = "";
                            string strInitials = "";
                            string strSurname = "";
                            string strHomeAddress = "";
                            string strOtherAddress = "";
                            string strOfficeAddress = "";
                            string strAttachmentNames = "";
                            var doc = entry.Document;
                            if (entry != null)
                            {
                                // All fields are read in one try. If a GetItemValue call throws,
                                // the fields after it stay "" while those already read are kept
                                // and still mapped below.
                                try
                                {
                                    strBody = Array_To_String(doc.GetItemValue("Body"));
                                    if (this.SoftwareAs != "Outlook")
                                    {
                                        // Only the Body text gets the prefix; a Comment that
                                        // becomes the body is used as it is.
                                        strBody = this.hwp_C2M + strBody;
                                    }
                                    strNickname = Array_To_String(doc.GetItemValue("NickName"));
                                    strCompanyName = Array_To_String(doc.GetItemValue("CompanyName"));
                                    strJobTitle = Array_To_String(doc.GetItemValue("JobTitle"));
                                    strDepartment = Array_To_String(doc.GetItemValue("Department"));
                                    strLocation = Array_To_String(doc.GetItemValue("Location"));
                                    strComment = Array_To_String(doc.GetItemValue("Comment"));
                                    strSpouse = Array_To_String(doc.GetItemValue("Spouse"));
                                    strChildren = Array_To_String(doc.GetItemValue("Children"));
                                    strOfficePhone = Array_To_String(doc.GetItemValue("OfficePhoneNumber"));
                                    strOfficeFax = Array_To_String(doc.GetItemValue("OfficeFAXPhoneNumber"));
                                    strCellPhone = Array_To_String(doc.GetItemValue("CellPhoneNumber"));
                                    strOfficePhone2 = Array_To_String(doc.GetItemValue("OfficePhoneNumber2"));
                                    strHomePhone = Array_To_String(doc.GetItemValue("PhoneNumber"));
                                    strHomeFax = Array_To_String(doc.GetItemValue("HomeFAXPhoneNumber"));
                                    strWebSite = Array_To_String(doc.GetItemValue("WebSite"));
                                    strOfficeZip = Array_To_String(doc.GetItemValue("OfficeZIP"));
                                    strOfficeCountry = Array_To_String(doc.GetItemValue("OfficeCountry"));
                                    strHomeZip = Array_To_String(doc.GetItemValue("Zip"));
                                    strHomeCountry = Array_To_String(doc.GetItemValue("Country"));
                                    strBirthday = Array_To_String(doc.GetItemValue("Birthday"));
                                    strEmailDisplayName1 = Array_To_String(doc.GetItemValue("EmailDisplayName1"));
                                    strPrimaryEmailAddress = Array_To_String(doc.GetItemValue("primaryemailaddress"));
                                    strFirstName = Array_To_String(doc.GetItemValue("FirstName"));
                                    strTtyPhone = Array_To_String(doc.GetItemValue("TTYPhoneNumber"));
                                    strPager = Array_To_String(doc.GetItemValue("PagerNumber"));
                                    strAnniversary = Array_To_String(doc.GetItemValue("Anniversary"));
                                    strMiddleInitial = Array_To_String(doc.GetItemValue("MiddleInitial"));
                                    strLastName = Array_To_String(doc.GetItemValue("LastName"));
                                    strOfficeStreet = Array_To_String(doc.GetItemValue("OfficeStreetAddress"));
                                    strOfficeCity = Array_To_String(doc.GetItemValue("OfficeCity"));
                                    strOfficeState = Array_To_String(doc.GetItemValue("OfficeState"));
                                    strHomeStreet = Array_To_String(doc.GetItemValue("StreetAddress"));
                                    strHomeCity = Array_To_String(doc.GetItemValue("City"));
                                    strHomeState = Array_To_String(doc.GetItemValue("State"));
                                    strFullName = Array_To_String(doc.GetItemValue("FULLNAME"));
                                    strInitials = Array_To_String(doc.GetItemValue("FMI"));
                                    strSurname = Array_To_String(doc.GetItemValue("DEPHOLDER"));
                                    strHomeAddress = Array_To_String(doc.GetItemValue("HomeAddress"));
                                    strOtherAddress = Array_To_String(doc.GetItemValue("OTHERADDRESS"));
                                    strOfficeAddress = Array_To_String(doc.GetItemValue("BusinessAddress"));
                                    strAttachmentNames = "";
                                }
                                catch (System.Exception)
                                {
                                }
                            }
                            // The progress label shows FirstName, falling back to FULLNAME, with
                            // RemoveSpecialCharacters applied.
                            string subject = strFirstName;
                            if (subject == "")
                            {
                                subject = strFullName;
                            }
                            subject = this.RemoveSpecialCharacters(subject);
                            MapiContact contact = new MapiContact();
                            // Empty strings are skipped throughout, so an absent Notes item leaves
                            // the MAPI property unset rather than blank.
                            if (strNickname != "")
                            {
                                contact.NameInfo.Nickname = strNickname;
                            }
                            if (strCompanyName != "")
                            {
                                contact.ProfessionalInfo.CompanyName = strCompanyName;
                            }
                            if (strJobTitle != "")
                            {
                                contact.ProfessionalInfo.Title = strJobTitle;
                            }
                            if (strDepartment != "")
                            {
                                contact.ProfessionalInfo.DepartmentName = strDepartment;
                            }
                            // Location goes into the home address text. HomeAddress, applied
                            // further down, replaces it when both are present.
                            if (strLocation != "")
                            {
                                contact.PhysicalAddresses.HomeAddress.Address = strLocation;
                            }
                            // Comment becomes the body unless the Body item is non-empty, because
                            // Body is applied last and replaces it.
                            if (strComment != "")
                            {
                                contact.Body = strComment;
                            }
                            if (strSpouse != "")
                            {
                                contact.PersonalInfo.SpouseName = strSpouse;
                            }
                            if (strChildren != "")
                            {
                                // Children are split on commas without trimming, so "Amy, Ben"
                                // gives "Amy" and " Ben".
                                contact.PersonalInfo.Children = strChildren.Split(new char[] { ',' });
                            }
                            if (strOfficePhone != "")
                            {
                                contact.Telephones.BusinessTelephoneNumber = strOfficePhone;
                            }
                            if (strOfficeFax != "")
                            {
                                contact.ElectronicAddresses.BusinessFax.FaxNumber = strOfficeFax;
                            }
                            if (strCellPhone != "")
                            {
                                contact.Telephones.MobileTelephoneNumber = strCellPhone;
                            }
                            if (strOfficePhone2 != "")
                            {
                                contact.Telephones.Business2TelephoneNumber = strOfficePhone2;
                            }
                            if (strHomePhone != "")
                            {
                                contact.Telephones.HomeTelephoneNumber = strHomePhone;
                            }
                            if (strHomeFax != "")
                            {
                                contact.ElectronicAddresses.HomeFax.FaxNumber = strHomeFax;
                            }
                            if (strWebSite != "")
                            {
                                contact.PersonalInfo.PersonalHomePage = strWebSite;
                            }
                            if (strOfficeZip != "")
                            {
                                contact.PhysicalAddresses.WorkAddress.PostalCode = strOfficeZip;
                            }
                            if (strOfficeCountry != "")
                            {
                                contact.PhysicalAddresses.WorkAddress.Country = strOfficeCountry;
                            }
                            if (strHomeZip != "")
                            {
                                contact.PhysicalAddresses.HomeAddress.PostalCode = strHomeZip;
                            }
                            if (strHomeCountry != "")
                            {
                                contact.PhysicalAddresses.HomeAddress.Country = strHomeCountry;
                            }
                            // A Birthday, or an Anniversary below, that cannot be parsed throws
                            // out of the row. The contact is then not saved, and the error is
                            // shown by the row's catch.
                            if (strBirthday != "")
                            {
                                contact.Events.Birthday = DateTime.Parse(strBirthday);
                            }
                            if (strEmailDisplayName1 != "")
                            {
                                contact.ElectronicAddresses.Email1.DisplayName = strEmailDisplayName1;
                            }
                            if (strPrimaryEmailAddress != "")
                            {
                                contact.ElectronicAddresses.Email1.EmailAddress = strPrimaryEmailAddress;
                            }
                            // GivenName, Initials and Surname are each set twice. FULLNAME, FMI
                            // and DEPHOLDER are applied later, so they replace FirstName,
                            // MiddleInitial and LastName when present. For example, FirstName
                            // "Ann" and FULLNAME "Ann Lee" end as GivenName "Ann Lee".
                            if (strFirstName != "")
                            {
                                contact.NameInfo.GivenName = strFirstName;
                            }
                            if (strTtyPhone != "")
                            {
                                contact.Telephones.TtyTddPhoneNumber = strTtyPhone;
                            }
                            if (strPager != "")
                            {
                                contact.Telephones.PagerTelephoneNumber = strPager;
                            }
                            if (strAnniversary != "")
                            {
                                contact.Events.WeddingAnniversary = DateTime.Parse(strAnniversary);
                            }
                            if (strMiddleInitial != "")
                            {
                                contact.NameInfo.Initials = strMiddleInitial;
                            }
                            if (strLastName != "")
                            {
                                contact.NameInfo.Surname = strLastName;
                            }
                            if (strOfficeStreet != "")
                            {
                                contact.PhysicalAddresses.WorkAddress.Street = strOfficeStreet;
                            }
                            if (strOfficeCity != "")
                            {
                                contact.PhysicalAddresses.WorkAddress.City = strOfficeCity;
                            }
                            if (strOfficeState != "")
                            {
                                contact.PhysicalAddresses.WorkAddress.StateOrProvince = strOfficeState;
                            }
                            if (strHomeStreet != "")
                            {
                                contact.PhysicalAddresses.HomeAddress.Street = strHomeStreet;
                            }
                            if (strHomeCity != "")
                            {
                                contact.PhysicalAddresses.HomeAddress.City = strHomeCity;
                            }
                            if (strHomeState != "")
                            {
                                contact.PhysicalAddresses.HomeAddress.StateOrProvince = strHomeState;
                            }
                            if (strFullName != "")
                            {
                                contact.NameInfo.GivenName = strFullName;
                            }
                            if (strInitials != "")
                            {
                                contact.NameInfo.Initials = strInitials;
                            }
                            if (strSurname != "")
                            {
                                contact.NameInfo.Surname = strSurname;
                            }
                            if (strHomeAddress != "")
                            {
                                contact.PhysicalAddresses.HomeAddress.Address = strHomeAddress;
                            }
                            if (strOtherAddress != "")
                            {
                                contact.PhysicalAddresses.OtherAddress.Address = strOtherAddress;
                            }
                            if (strOfficeAddress != "")
                            {
                                contact.PhysicalAddresses.WorkAddress.Address = strOfficeAddress;
                            }
                            // Applied last, so a non-empty Body, with its prefix, replaces Comment
                            // as the contact body.
                            if (strBody != "")
                            {
                                contact.Body = strBody;
                            }
                            if (doc.HasEmbedded)
                            {
                                object[] items = (object[])doc.Items;
                                foreach (NotesItem item in items)
                                {
                                    if (item.Name.Equals(PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(3036)))
                                    {
                                        object[] attach_fn = (object[])item.Values;
                                        strAttachmentNames = strAttachmentNames + attach_fn[0].ToString() + ";";
                                        string attachmentFolder = this.tempPath + rowCount.ToString();
                                        Directory.CreateDirectory(attachmentFolder);
                                        // A GetExtractPath failure lands in the row catch, which
                                        // shows the error, so the contact is not saved.
                                        string attachmentPath = GetExtractPath(attachmentFolder, attach_fn[0].ToString());
                                        var embed = doc.GetAttachment(attach_fn[0].ToString());
                                        embed.ExtractFile(attachmentPath);
                                        try
                                        {
                                            // Unlike the calendar and task converters, the
                                            // attachment here is added under the full extraction
                                            // path rather than just the file name.
                                            contact.Attachments.Add(attachmentPath, File.ReadAllBytes(attachmentPath));
                                        }
                                        catch
                                        {
                                        }
                                    }
                                }
                            }
                            // The contact is saved before the progress label is updated. A save
                            // failure is shown by NSF_TO_EXCHAGE.
                            this.CreateItem(contact.MessageClass, contact);
                            this.lblProgress.Invoke(new MethodInvoker(delegate
                            {
                                this.lblProgress.Text = "Export Processing :" + rowCount.ToString() + " : Subject :" + subject;
                            }));
                            this.progressBar.Invoke(new MethodInvoker(delegate
                            {
                                this.progressBar.Value = rowCount;
                            }));
                        }
                        catch (System.Exception ex)
                        {
                            // The error is shown and the loop continues with the next row; the
                            // progress bar is not moved for the failed row.
                            MessageBox.Show(ex.Message);
                        }
                        rowCount++;
                    }
                }
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Flattens a Notes item value to one string. Null gives "", a value that is not an object
        /// array ends in the catch and gives "", and an empty array gives "". One element gives its
        /// ToString, and several are joined with ';'. For example, {"a","b"} builds "a;b;", and the
        /// last ';' is cut to give "a;b".
        /// </summary>
        private static string Array_To_String(object itemValue)
        {
            string result = "";
            if (itemValue == null)
            {
                return String.Empty;
            }
            try
            {
                object[] values = (object[])itemValue;

                if (values.Count() != 0)
                {
                    if (values.Count() == 1)
                    {
                        result = values[0].ToString();
                    }
                    else
                    {
                        // The foreach casts each element to string. An array holding numbers or
                        // dates therefore throws here, and the catch returns what was joined so
                        // far, trailing ';' included and without the cleanup below.
                        foreach (string value in values)
                        {
                            result += value + ";";
                        }
                        if (result.Length > 0)
                        {
                            result = result.Substring(0, result.Length - 1);
                        }
                    }
                }
                if (!string.IsNullOrEmpty(result))
                {
                    // Line feeds and NUL characters are dropped while carriage returns stay, so a
                    // CR LF line break leaves a lone CR. In a C# literal, "\br" is a backspace
                    // character followed by r.
                    result = result.Replace("\n", "");
                    result = result.Replace("\0", "");
                    result = result.Replace("\br", "");
                }
            }
            catch
            {
            }
            return result;
        }

        /// <summary>
        /// Copies sender, recipients and subject from every MIME entity, nested ones included, into
        /// msg, then copies the main entity's Date into the delivery and submit times. When several
        /// entities carry headers, the last From and Subject win, and all their recipients are
        /// added. Each address is cleaned in place in the parsed message: '&lt;', '\' and '&gt;'
        /// leave the display name, which is then trimmed. An empty name takes the address, and an
        /// empty address takes the name.
        /// </summary>
        public void GetMessageHeader(Mime tempmime, MapiMessage msg)
        {
            MimeEntity[] mimeEntities = tempmime.MimeEntities;
            if (mimeEntities != null)
            {
                int entityCount = mimeEntities.Length;
                for (int mime_num = 0; mime_num < entityCount; mime_num++)
                {
                    // Every address in From is applied in turn, so with several senders the last
                    // one sets SenderName and SenderEmailAddress.
                    if (mimeEntities[mime_num].From != null)
                    {
                        try
                        {
                            AddressList fromarray = mimeEntities[mime_num].From;
                            for (int fromIndex = 0; fromIndex < fromarray.Count; fromIndex++)
                            {
                                if (fromarray[fromIndex] != null)
                                {
                                    try
                                    {
                                        // The cast fails for an address that is not a
                                        // MailboxAddress, such as a group, and the inner catch
                                        // skips only that one entry.
                                        MailboxAddress fromAddress = (MailboxAddress)fromarray[fromIndex];
                                        if (fromAddress != null)
                                        {
                                            fromAddress.DisplayName = fromAddress.DisplayName.Replace("<", "");
                                            fromAddress.DisplayName = fromAddress.DisplayName.Replace("\\", "");
                                            fromAddress.DisplayName = fromAddress.DisplayName.Replace(">", "");
                                            fromAddress.DisplayName = fromAddress.DisplayName.Trim();
                                            if (fromAddress.DisplayName == "")
                                            {
                                                fromAddress.DisplayName = fromAddress.EmailAddress;
                                            }
                                            if (fromAddress.EmailAddress == "")
                                            {
                                                fromAddress.EmailAddress = fromAddress.DisplayName;
                                            }
                                            // SentRepresentingName takes the same display name, so
                                            // the sender and the represented sender match.
                                            msg.SenderName = fromAddress.DisplayName;
                                            msg.SenderEmailAddress = fromAddress.EmailAddress;
                                            msg.SentRepresentingName = fromAddress.DisplayName;
                                        }
                                    }
                                    catch (System.Exception)
                                    {
                                    }
                                }
                            }
                        }
                        catch (System.Exception)
                        {
                        }
                    }
                    // Recipients are added per entity in the order CC, BCC, To, so the recipient
                    // list is grouped by type rather than by header order.
                    if (mimeEntities[mime_num].Cc != null)
                    {
                        try
                        {
                            AddressList cc = mimeEntities[mime_num].Cc;
                            for (int i = 0; i < cc.Count; i++)
                            {
                                if (cc[i] != null)
                                {
                                    try
                                    {
                                        MailboxAddress ccAddress = (MailboxAddress)cc[i];
                                        if (ccAddress != null)
                                        {
                                            ccAddress.DisplayName = ccAddress.DisplayName.Replace("<", "");
                                            ccAddress.DisplayName = ccAddress.DisplayName.Replace("\\", "");
                                            ccAddress.DisplayName = ccAddress.DisplayName.Replace(">", "");
                                            ccAddress.DisplayName = ccAddress.DisplayName.Trim();
                                            if (ccAddress.DisplayName == "")
                                            {
                                                ccAddress.DisplayName = ccAddress.EmailAddress;
                                            }
                                            if (ccAddress.EmailAddress == "")
                                            {
                                                ccAddress.EmailAddress = ccAddress.DisplayName;
                                            }
                                            msg.Recipients.Add(ccAddress.EmailAddress, ccAddress.DisplayName, MapiRecipientType.MAPI_CC);
                                        }
                                    }
                                    catch (System.Exception)
                                    {
                                    }
                                }
                            }
                        }
                        catch (System.Exception)
                        {
                        }
                    }
                    if (mimeEntities[mime_num].Bcc != null)
                    {
                        try
                        {
                            AddressList bcc = mimeEntities[mime_num].Bcc;
                            int bccIndex = 0;
                            while (bccIndex < bcc.Count)
                            {
                                if (bcc[bccIndex] != null)
                                {
                                    try
                                    {
                                        MailboxAddress bccAddress = (MailboxAddress)bcc[bccIndex];
                                        if (bccAddress != null)
                                        {
                                            bccAddress.DisplayName = bccAddress.DisplayName.Replace("<", "");
                                            bccAddress.DisplayName = bccAddress.DisplayName.Replace("\\", "");
                                            bccAddress.DisplayName = bccAddress.DisplayName.Replace(">", "");
                                            bccAddress.DisplayName = bccAddress.DisplayName.Trim();
                                            if (bccAddress.DisplayName == "")
                                            {
                                                bccAddress.DisplayName = bccAddress.EmailAddress;
                                            }
                                            if (bccAddress.EmailAddress == "")
                                            {
                                                bccAddress.EmailAddress = bccAddress.DisplayName;
                                            }
                                            msg.Recipients.Add(bccAddress.EmailAddress, bccAddress.DisplayName, MapiRecipientType.MAPI_BCC);
                                        }
                                    }
                                    catch (System.Exception)
                                    {
                                    }
                                }
                                bccIndex++;
                            }
                        }
                        catch (System.Exception)
                        {
                        }
                    }
                    if (mimeEntities[mime_num].To != null)
                    {
                        try
                        {
                            AddressList to = mimeEntities[mime_num].To;
                            for (int j = 0; j < to.Count; j++)
                            {
                                if (to[j] != null)
                                {
                                    try
                                    {
                                        MailboxAddress toAddress = (MailboxAddress)to[j];
                                        if (toAddress != null)
                                        {
                                            toAddress.DisplayName = toAddress.DisplayName.Replace("<", "");
                                            toAddress.DisplayName = toAddress.DisplayName.Replace("\\", "");
                                            toAddress.DisplayName = toAddress.DisplayName.Replace(">", "");
                                            toAddress.DisplayName = toAddress.DisplayName.Trim();
                                            if (toAddress.DisplayName == "")
                                            {
                                                toAddress.DisplayName = toAddress.EmailAddress;
                                            }
                                            if (toAddress.EmailAddress == "")
                                            {
                                                toAddress.EmailAddress = toAddress.DisplayName;
                                            }
                                            msg.Recipients.Add(toAddress.EmailAddress, toAddress.DisplayName, MapiRecipientType.MAPI_TO);
                                        }
                                    }
                                    catch (System.Exception)
                                    {
                                    }
                                }
                            }
                        }
                        catch (System.Exception)
                        {
                        }
                    }
                    // A later entity with a Subject replaces an earlier one, so the last subject
                    // found wins.
                    if (mimeEntities[mime_num].Subject != null)
                    {
                        msg.Subject = mimeEntities[mime_num].Subject;
                    }
                }
                // Both times come from the Date header, which WriteMime sets only when the Notes
                // date parsed.
                msg.DeliveryTime = tempmime.MainEntity.Date;
                msg.ClientSubmitTime = tempmime.MainEntity.Date;
            }
        }

        /// <summary>
        /// Returns null, not an empty list, for null input. In WriteMime the foreach over it then
        /// throws and is caught, so no Received headers are written.
        /// </summary>
        private List<string> getFromArray(object data)
        {
            List<string> fromArray = new List<string>();
            if (data == null)
            {
                return null;
            }
            // A value that is not an object array makes this cast throw. WriteMime's catch around
            // the call then skips the Received headers as well.
            object[] objarray = (object[])data;
            foreach (object a in objarray)
            {
                fromArray.Add(a.ToString());
            }
            return fromArray;
        }

        /// <summary>
        /// Builds a multipart/mixed MIME message from the Notes fields and writes it to mime_path,
        /// which is returned whether or not writing succeeded. Each header list, the attachment
        /// block and the body part sit in their own try, so one failing part drops only itself.
        /// Attachments are added before the body part.
        /// </summary>
        private string WriteMime(string mime_path, string headers, string body, string content_type, string attachm_strPath, string mail_from, string mail_to, string mail_cc, string mail_bcc, string mail_date, string mail_title, object received)
        {
            string attfilename = "";
            try
            {
                Mime mimeMessage = new Mime();
                MimeEntity mainEntity = mimeMessage.MainEntity;
                mainEntity.To = new AddressList();
                if (mail_to != "")
                {
                    try
                    {
                        // Lists are split on ';' and each entry on " <". "Name <addr>" gives
                        // display name "Name" and address "addr", after quotes, backslashes and
                        // angle brackets are removed. Only the first two parts are used, so
                        // anything after a second " <" in an entry is ignored. An entry without "
                        // <" is taken as the address, and its display name is copied from the
                        // address when the parser leaves it empty.
                        string[] recipients = mail_to.Split(new char[] { ';' });
                        foreach (string recipient in recipients)
                        {
                            if (recipient != "")
                            {
                                string[] parts = Regex.Split(recipient, " <");
                                int partCount = 0;
                                string displayName = "";
                                string address = "";
                                partCount = parts.Length;
                                if (partCount == 1)
                                {
                                    MailboxAddress mailbox = new MailboxAddress(recipient);
                                    if (mailbox.DisplayName == "")
                                    {
                                        mailbox.DisplayName = mailbox.EmailAddress;
                                    }
                                    mainEntity.To.Add(mailbox);
                                }
                                else
                                {
                                    if (partCount > 1)
                                    {
                                        displayName = parts[0];
                                        displayName = displayName.Replace("<", "");
                                        displayName = displayName.Replace("\\", "");
                                        displayName = displayName.Replace(">", "");
                                        displayName = displayName.Replace("\"", "");
                                        displayName = displayName.Trim();
                                        address = parts[1];
                                        address = address.Replace("'", "").Replace(">", "");
                                    }
                                    // An entry whose cleaned name equals its address is added once
                                    // by address, as in the one-part case.
                                    if (displayName == address)
                                    {
                                        MailboxAddress mailbox = new MailboxAddress(displayName);
                                        if (mailbox.DisplayName == "")
                                        {
                                            mailbox.DisplayName = mailbox.EmailAddress;
                                        }
                                        mainEntity.To.Add(mailbox);
                                    }
                                    else
                                    {
                                        mainEntity.To.Add(new MailboxAddress(displayName, address));
                                    }
                                }
                            }
                        }
                    }
                    catch
                    {
                    }
                }

                // Cc and Bcc below are parsed exactly like To. Each list is created first, so the
                // header objects exist even when the Notes field was empty.
                mainEntity.Cc = new AddressList();
                if (mail_cc != "")
                {
                    try
                    {
                        string[] recipients = mail_cc.Split(new char[] { ';' });
                        foreach (string recipient in recipients)
                        {
                            if (recipient != "")
                            {
                                string[] parts = Regex.Split(recipient, " <");
                                int partCount = 0;
                                string displayName = "";
                                string address = "";
                                partCount = parts.Length;
                                if (partCount == 1)
                                {
                                    MailboxAddress mailbox = new MailboxAddress(recipient);
                                    if (mailbox.DisplayName == "")
                                    {
                                        mailbox.DisplayName = mailbox.EmailAddress;
                                    }
                                    mainEntity.Cc.Add(mailbox);
                                }
                                else
                                {
                                    if (partCount > 1)
                                    {
                                        displayName = parts[0];
                                        displayName = displayName.Replace("<", "");
                                        displayName = displayName.Replace("\\", "");
                                        displayName = displayName.Replace(">", "");
                                        displayName = displayName.Replace("\"", "");
                                        displayName = displayName.Trim();
                                        address = parts[1];
                                        address = address.Replace("'", "").Replace(">", "");
                                    }
                                    if (displayName == address)
                                    {
                                        MailboxAddress mailbox = new MailboxAddress(displayName);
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
                    catch
                    {
                    }
                }
                mainEntity.Bcc = new AddressList();
                if (mail_bcc != "")
                {
                    try
                    {
                        string[] recipients = mail_bcc.Split(new char[] { ';' });
                        foreach (string recipient in recipients)
                        {
                            if (recipient != "")
                            {
                                string[] parts = Regex.Split(recipient, " <");
                                int partCount = 0;
                                string displayName = "";
                                string address = "";
                                partCount = parts.Length;
                                if (partCount == 1)
                                {
                                    MailboxAddress mailbox = new MailboxAddress(recipient);
                                    if (mailbox.DisplayName == "")
                                    {
                                        mailbox.DisplayName = mailbox.EmailAddress;
                                    }
                                    mainEntity.Bcc.Add(mailbox);
                                }
                                else
                                {
                                    if (partCount > 1)
                                    {
                                        displayName = parts[0];
                                        displayName = displayName.Replace("<", "");
                                        displayName = displayName.Replace("\\", "");
                                        displayName = displayName.Replace(">", "");
                                        displayName = displayName.Replace("\"", "");
                                        displayName = displayName.Trim();
                                        address = parts[1];
                                        address = address.Replace("'", "").Replace(">", "");
                                    }
                                    if (displayName == address)
                                    {
                                        MailboxAddress mailbox = new MailboxAddress(displayName);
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
                    catch
                    {
                    }
                }

                // From differs from the other lists in two ways: the list is created only when
                // mail_from is non-empty, and a one-part entry, or a name equal to its address, is
                // used for both name and address.
                if (mail_from != "")
                {
                    try
                    {
                        mainEntity.From = new AddressList();
                        string[] recipients = mail_from.Split(new char[] { ';' });
                        foreach (string recipient in recipients)
                        {
                            if (recipient != "")
                            {
                                string[] parts = Regex.Split(recipient, " <");
                                int partCount = 0;
                                partCount = parts.Length;
                                if (partCount == 1)
                                {
                                    mainEntity.From.Add(new MailboxAddress(recipient, recipient));
                                }
                                else if (partCount > 1)
                                {
                                    string displayName = parts[0];
                                    displayName = displayName.Replace("<", "");
                                    displayName = displayName.Replace("\\", "");
                                    displayName = displayName.Replace(">", "");
                                    displayName = displayName.Replace("\"", "");
                                    displayName = displayName.Trim();
                                    string address = parts[1];
                                    address = address.Replace("'", "").Replace(">", "");
                                    if (displayName == address)
                                    {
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
                    catch
                    {
                    }
                }
                if (mail_date != null && mail_date != "")
                {
                    try
                    {
                        // Parsed with the current culture; text that does not parse leaves the
                        // Date header to the library.
                        mainEntity.Date = DateTime.Parse(mail_date);
                    }
                    catch
                    {
                    }
                }
                try
                {
                    // Each Received text from the Notes document becomes its own Received header,
                    // in the order given.
                    List<string> receivedLines = this.getFromArray(received);
                    foreach (string item in receivedLines)
                    {
                        mainEntity.Header.Add("Received", item);
                    }
                }
                catch
                {
                }
                if (mail_title != null)
                {
                    mainEntity.Subject = mail_title;
                }
                try
                {
                    // The type is multipart/mixed even for a message with no attachments, so the
                    // body always travels as a child entity.
                    mainEntity.ContentType = MediaType_enum.Multipart_mixed;
                    if (attachm_strPath != "")
                    {
                        // Split on ';'. Empty pieces, such as the one after the trailing ';' that
                        // item_convertDomino appends, are skipped.
                        string[] attachmentPaths = Regex.Split(attachm_strPath, ";");
                        foreach (string attachmentPath in attachmentPaths)
                        {
                            if (attachmentPath != "")
                            {
                                attfilename = Path.GetFileName(attachmentPath);
                                MimeEntity attachmentEntity = mainEntity.ChildEntities.Add();
                                attachmentEntity.ContentType = MediaType_enum.Application_octet_stream;
                                // Types are chosen by substring of the lowercased path, not by
                                // extension. "a.jpg.txt" goes inline as an image, only paths
                                // containing "image.png" are treated as inline PNG images, and any
                                // other file goes as an octet-stream attachment.
                                if (attachmentPath.ToLower().Contains(".jpg"))
                                {
                                    attachmentEntity.ContentType = MediaType_enum.Image;
                                    attachmentEntity.ContentDisposition = ContentDisposition_enum.Inline;
                                }
                                else
                                {
                                    if (attachmentPath.ToLower().Contains("image.png"))
                                    {
                                        attachmentEntity.ContentType = MediaType_enum.Image;
                                        attachmentEntity.ContentDisposition = ContentDisposition_enum.Inline;
                                    }
                                    else if (attachmentPath.ToLower().Contains(".jpeg"))
                                    {
                                        attachmentEntity.ContentType = MediaType_enum.Image_jpeg;
                                        attachmentEntity.ContentDisposition = ContentDisposition_enum.Inline;
                                    }
                                    else if (attachmentPath.ToLower().Contains(".gif"))
                                    {
                                        attachmentEntity.ContentType = MediaType_enum.Image_gif;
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
                                }
                                // Each part is base64-encoded and carries the bare file name in
                                // Content-Disposition. DataFromFile reads the extracted file; a
                                // missing file ends the whole attachment loop through the catch
                                // below, while the body part is still added.
                                attachmentEntity.ContentTransferEncoding = ContentTransferEncoding_enum.Base64;
                                attachmentEntity.ContentDisposition_FileName = attfilename;
                                attachmentEntity.DataFromFile(attachmentPath);
                            }
                        }
                    }
                }
                catch
                {
                }
                try
                {
                    MimeEntity bodyEntity = mainEntity.ChildEntities.Add();
                    // Only "text" and "html" fill the body part; any other content_type leaves an
                    // empty child entity.
                    if (content_type == "text")
                    {
                        bodyEntity.ContentType = MediaType_enum.Text_plain;
                        bodyEntity.ContentTransferEncoding = ContentTransferEncoding_enum.QuotedPrintable;
                        bodyEntity.ContentDisposition = ContentDisposition_enum.Inline;
                        bodyEntity.DataText = body;
                    }
                    else if (content_type == "html")
                    {
                        bodyEntity.ContentType = MediaType_enum.Text_html;
                        bodyEntity.ContentTransferEncoding = ContentTransferEncoding_enum.QuotedPrintable;
                        bodyEntity.ContentDisposition = ContentDisposition_enum.Inline;
                        bodyEntity.DataText = body;
                    }
                }
                catch
                {
                }
                // A failed write is swallowed, so the caller still gets mime_path and cannot tell
                // a fresh file from one left by an earlier row.
                mimeMessage.ToFile(mime_path);
            }
            catch
            {
            }
            return mime_path;
        }

        /// <summary>
        /// Converts each mail row in three steps. The body comes from the document's Body item, and
        /// headers and attachments come from named items of the same row. Everything is then
        /// written as a MIME file by WriteMime, parsed back, and copied into a MapiMessage that
        /// CreateItem uploads. The entry is fetched separately in each of the first two steps. Row
        /// caps and progress follow the other converters.
        /// </summary>
        private void item_convertDomino(string path)
        {
            // contentType is reassigned for every row below. mimeHeaders is updated only for rows
            // whose body has a MIME entity.
            string mimeHeaders = "";
            string contentType = "html";
            try
            {
                if (this.database != null)
                {
                    int num = 0;
                    NotesView nsfView = this.database.GetView(path);
                    List<AttachmentList> attachments = new List<AttachmentList>();
                    NotesViewEntryCollection nsfViewEntry = nsfView.AllEntries;
                    // Maximum is raised only for views of more than 100 entries, as in the contact
                    // converter.
                    if (nsfViewEntry.Count > 100)
                    {
                        this.progressBar.Invoke(new MethodInvoker(delegate
                        {
                            this.progressBar.Maximum = nsfViewEntry.Count;
                        }));
                    }
                    if (this.SoftwareAs != "Outlook")
                    {
                        if (nsfViewEntry.Count > 30)
                        {
                            num = 30;
                        }
                        else
                        {
                            num = nsfViewEntry.Count;
                        }
                    }
                    else
                    {
                        num = nsfViewEntry.Count;
                    }
                    int rowCount = 1;
                    while (rowCount <= num)
                    {
                        if (this.stopflag == 1)
                        {
                            return;
                        }
                        // These four hold the HTML and plain-text body gathered for one row. They
                        // are reset for every row, so a row whose body cannot be read goes out as
                        // an empty text message.
                        string base64htmlstr = "";
                        string html_body = "";
                        string emailmsgbody = "";
                        string base64str = "";
                        try
                        {
                            var entry2 = nsfViewEntry.GetNthEntry(rowCount);
                            if (entry2 != null)
                            {
                                NotesDocument doc2 = entry2.Document;
                                // Without a Body item, both bodies stay empty and the row is sent
                                // as an empty text message.
                                NotesItem bodyItem = doc2.GetFirstItem("Body");
                                string emailbody = "";
                                if (bodyItem != null)
                                {
                                    Domino.NotesMIMEEntity item_mime = bodyItem.GetMIMEEntity();
                                    if (item_mime != null)
                                    {
                                        // mimeHeaders is taken from the top entity, whatever its
                                        // type.
                                        mimeHeaders = item_mime.Headers.ToString();
                                        // A multipart body is walked in full, and every html and
                                        // plain part is appended, so a message with several HTML
                                        // parts gets them joined in tree order.
                                        if (item_mime.ContentType.ToLower() == "multipart")
                                        {
                                            Domino.NotesMIMEEntity nextEntity = null;
                                            // Walks the MIME tree depth-first: child first, then
                                            // sibling, then the next sibling of the nearest
                                            // ancestor that has one.
                                            for (Domino.NotesMIMEEntity subEntity = item_mime.GetFirstChildEntity(); subEntity != null; subEntity = nextEntity)
                                            {
                                                // Base64 parts are decoded here as UTF-8; parts with
                                                // other encodings are used as ContentAsText returns
                                                // them.
                                                if (subEntity.Encoding == MIME_ENCODING.ENC_BASE64)
                                                {
                                                    if (subEntity.ContentSubType.ToLower() == "html")
                                                    {
                                                        html_body = subEntity.ContentAsText;
                                                        html_body = this.DecodeBase64String(html_body);
                                                        html_body = html_body.Replace("<html>", "<html>");
                                                        // Drops an opening html tag followed directly by a
                                                        // line break, which on Windows is CR LF. A tag
                                                        // followed by other text stays for the cleanup
                                                        // further down.
                                                        html_body = html_body.Replace("<html>" + Environment.NewLine, "");
                                                        emailbody += html_body;
                                                    }
                                                    else if (subEntity.ContentSubType.ToLower() == "plain")
                                                    {
                                                        html_body = subEntity.ContentAsText;
                                                        emailmsgbody += this.DecodeBase64String(html_body);
                                                    }
                                                }
                                                else if (subEntity.ContentSubType.ToLower() == "html")
                                                {
                                                    html_body = subEntity.ContentAsText;
                                                    html_body = html_body.Replace("<html>", "<html>");
                                                    html_body = html_body.Replace("<html>" + Environment.NewLine, "");
                                                    emailbody += html_body;
                                                }
                                                else if (subEntity.ContentSubType.ToLower() == "plain")
                                                {
                                                    emailmsgbody += subEntity.ContentAsText;
                                                }
                                                nextEntity = subEntity.GetFirstChildEntity();
                                                if (nextEntity == null)
                                                {
                                                    nextEntity = subEntity.GetNextSibling();
                                                    for (Domino.NotesMIMEEntity parent = subEntity.GetParentEntity(); nextEntity == null && parent != null; parent = parent.GetParentEntity())
                                                    {
                                                        nextEntity = parent.GetNextSibling();
                                                    }
                                                }
                                            }
                                        }
                                        else
                                        {
                                            // A single-part body is handled the same way, but each
                                            // branch has its own catch, so a decoding failure
                                            // leaves that body empty without ending the row.
                                            if (item_mime.Encoding == MIME_ENCODING.ENC_BASE64)
                                            {
                                                try
                                                {
                                                    if (item_mime.ContentSubType.ToLower() == "html")
                                                    {
                                                        html_body = item_mime.ContentAsText;
                                                        html_body = this.DecodeBase64String(html_body);
                                                        html_body = html_body.Replace("<html>", "<html>");
                                                        html_body = html_body.Replace("<html>\r\n", "");
                                                        emailbody += html_body;
                                                    }
                                                    else if (item_mime.ContentSubType.ToLower() == "plain")
                                                    {
                                                        html_body = item_mime.ContentAsText;
                                                        emailmsgbody += this.DecodeBase64String(html_body);
                                                    }
                                                }
                                                catch (System.Exception)
                                                {
                                                }
                                            }
                                            else
                                            {
                                                try
                                                {
                                                    if (item_mime.ContentSubType.ToLower() == "html")
                                                    {
                                                        // A single HTML part replaces emailbody rather than
                                                        // appending to it.
                                                        emailbody = item_mime.ContentAsText;
                                                    }
                                                    else if (item_mime.ContentSubType.ToLower() == "plain")
                                                    {
                                                        emailmsgbody += item_mime.ContentAsText;
                                                    }
                                                }
                                                catch (System.Exception)
                                                {
                                                }
                                            }
                                            if (emailbody == null)
                                            {
                                                emailbody = bodyItem.Text;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        try
                                        {
                                            // A body without MIME falls back to the item's text.
                                            emailmsgbody = bodyItem.Text;
                                        }
                                        catch
                                        {
                                        }
                                    }

                                    // The prefixes are added even when the body is empty, so with
                                    // a non-empty hwp_B2M a row without HTML would still be
                                    // treated as HTML below.
                                    if (this.SoftwareAs != "Outlook")
                                    {
                                        base64htmlstr = this.hwp_B2M + emailbody;
                                        base64str = this.hwp_C2M + emailmsgbody;
                                    }
                                    else
                                    {
                                        base64htmlstr = emailbody;
                                        base64str = emailmsgbody;
                                    }
                                }
                            }
                        }
                        catch (System.Exception)
                        {
                        }
                        // The entry is fetched again for the headers. This runs even when the body
                        // step failed, so the message is still built from whatever headers are
                        // found.
                        var entry = nsfViewEntry.GetNthEntry(rowCount);
                        string subject = "";
                        string strFrom = "";
                        string strSendTo = "";
                        string strCopyTo = "";
                        string strBlindCopyTo = "";
                        string strDate = "";
                        string strAttachmentPaths = "";
                        object received = null;
                        if (entry != null)
                        {
                            try
                            {
                                NotesDocument doc = entry.Document;
                                subject = Array_To_String(doc.GetItemValue("Subject"));
                                strSendTo = Array_To_String(doc.GetItemValue("SendTo"));
                                strCopyTo = Array_To_String(doc.GetItemValue("CopyTo"));
                                strBlindCopyTo = Array_To_String(doc.GetItemValue("BlindCopyTo"));
                                strFrom = Array_To_String(doc.GetItemValue("From"));
                                strDate = Array_To_String(doc.GetItemValue("PostedDate"));
                                // The Received texts are handed to WriteMime, which writes each
                                // one as a Received header.
                                received = doc.GetReceivedItemText();
                                // When PostedDate is empty, DeliveredDate is used instead.
                                if (strDate == "" || strDate == null)
                                {
                                    strDate = Array_To_String(doc.GetItemValue("DeliveredDate"));
                                }
                                try
                                {
                                    // A From value holding a quoted name before "</" is reduced to
                                    // the name. For example, "\"Ann Lee\" </O=Org>" matches with
                                    // group "Ann Lee"; the group is the text between the last two
                                    // quotes, and anything after a '<' inside it is cut. The
                                    // result has no address, so WriteMime uses it as both name and
                                    // address.
                                    if (strFrom.Contains("\"</"))
                                    {
                                        Regex quotedNamePattern = new Regex(".*\"(.*)\"");
                                        Match match = quotedNamePattern.Match(strFrom);
                                        strFrom = match.Groups[1].ToString();
                                        if (strFrom.Contains("<"))
                                        {
                                            string[] strFrom_array = Regex.Split(strFrom, "<");
                                            strFrom = strFrom_array[0];
                                        }
                                    }
                                }
                                catch
                                {
                                }
                                strAttachmentPaths = "";
                                attachments = new List<AttachmentList>();
                                if (doc.HasEmbedded)
                                {
                                    object[] items = (object[])doc.Items;
                                    foreach (NotesItem item in items)
                                    {
                                        if (item.Name.Equals(PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(3036)))
                                        {
                                            object[] attach_fn = (object[])item.Values;
                                            string fileName = attach_fn[0].ToString();
                                            string attachmentFolder = this.tempPath + rowCount.ToString();
                                            Directory.CreateDirectory(attachmentFolder);
                                            string attachmentPath = GetExtractPath(attachmentFolder, attach_fn[0].ToString());
                                            AttachmentList attachment = new AttachmentList();
                                            attachment.fileName = fileName;
                                            attachment.filepath = attachmentPath;
                                            attachments.Add(attachment);
                                            var embed = doc.GetAttachment(attach_fn[0].ToString());
                                            // The same path goes into the AttachmentList entry and
                                            // into strAttachmentPaths. WriteMime then reads the
                                            // file again from disk.
                                            embed.ExtractFile(attachmentPath);
                                            // Joined with ';' because WriteMime splits the
                                            // attachment list on ';'. A path containing ';' would
                                            // be split apart.
                                            strAttachmentPaths = strAttachmentPaths + attachmentPath + ";";
                                        }
                                    }
                                }
                            }
                            catch (System.Exception)
                            {
                            }
                        }
                        // Strips the listed tags, the marker comments and two symbols. For
                        // example, "<p>Hi</p><br><p>x" becomes "Hi<br>x". Tags not in the list,
                        // such as <body> or <div>, stay.
                        if (base64htmlstr.Length > 0)
                        {
                            contentType = "html";
                            base64htmlstr = base64htmlstr.Replace("☆", "");
                            base64htmlstr = base64htmlstr.Replace("♦", "");
                            base64htmlstr = base64htmlstr.Replace("<html>", "");
                            base64htmlstr = base64htmlstr.Replace("<hr>", "");
                            base64htmlstr = base64htmlstr.Replace("<b>", "");
                            base64htmlstr = base64htmlstr.Replace("<br><p>", "<br>");
                            base64htmlstr = base64htmlstr.Replace("<p>", "");
                            base64htmlstr = base64htmlstr.Replace("</p>", "");
                            base64htmlstr = base64htmlstr.Replace("<!---------------->", "");
                            base64htmlstr = base64htmlstr.Replace("<!-----WebCounterStart-------->", "");
                            base64htmlstr = base64htmlstr.Replace("<!-----WebCounterEnd-------->", "");
                            base64htmlstr = base64htmlstr.Replace("</body>", "");
                            base64htmlstr = base64htmlstr.Replace("</html>", "");
                            base64htmlstr = base64htmlstr.Replace("</b>", "");
                        }
                        else
                        {
                            // With no HTML, the plain-text body is sent as the text body.
                            contentType = "text";
                            base64htmlstr = base64str;
                        }
                        // WriteMime writes tempPath + "A2O.tmp" and Mime.Parse reads it back.
                        // NSF_TO_EXCHAGE then overwrites the same file with the EML copy. Rows run
                        // one after another on the worker, so these steps never overlap.
                        string tempMimeFile = this.tempPath + "A2O.tmp";
                        this.WriteMime(tempMimeFile, mimeHeaders, base64htmlstr, contentType, strAttachmentPaths, strFrom, strSendTo, strCopyTo, strBlindCopyTo, strDate, subject, received);
                        MapiMessage mssg = new MapiMessage();
                        try
                        {
                            // If WriteMime failed to write, this parses whatever the file holds from
                            // the previous row, or throws if the file does not exist yet.
                            Mime tempmime = Mime.Parse(tempMimeFile);
                            MimeEntity[] mimeEntities = tempmime.MimeEntities;
                            if (mimeEntities != null)
                            {
                                try
                                {
                                    // GetMessageHeader sets the sender and recipients, the parsed
                                    // subject replaces the Notes one for the progress label, and
                                    // the MAPI message is marked read.
                                    this.GetMessageHeader(tempmime, mssg);
                                    subject = tempmime.MainEntity.Subject;
                                    mssg.SetMessageFlags(MapiMessageFlags.MSGFLAG_READ);
                                }
                                catch
                                {
                                }
                                int attachmentCount = tempmime.Attachments.Length;
                                int i = 0;
                                while (i < attachmentCount)
                                {
                                    // Attachments without a file name are skipped. Data is tried
                                    // first, and DataEncoded, the still-encoded form, is used only
                                    // when adding Data throws.
                                    if (tempmime.Attachments[i].ContentDisposition_FileName != null)
                                    {
                                        try
                                        {
                                            mssg.Attachments.Add(tempmime.Attachments[i].ContentDisposition_FileName, tempmime.Attachments[i].Data);
                                        }
                                        catch
                                        {
                                            try
                                            {
                                                mssg.Attachments.Add(tempmime.Attachments[i].ContentDisposition_FileName, tempmime.Attachments[i].DataEncoded);
                                            }
                                            catch
                                            {
                                            }
                                        }
                                    }
                                    i++;
                                }
                                try
                                {
                                    // Body precedence: HTML first, then plain text, which is sent
                                    // as RTF when it contains "<p>". Otherwise every entity with
                                    // data is set in turn, so the last one ends up as the plain
                                    // body.
                                    if (tempmime.BodyHtml != null)
                                    {
                                        mssg.SetBodyContent(tempmime.BodyHtml, BodyContentType.Html);
                                    }
                                    else if (tempmime.BodyText != null)
                                    {
                                        if (tempmime.BodyText.Contains("<p>"))
                                        {
                                            mssg.SetBodyContent(tempmime.BodyText, BodyContentType.Rtf);
                                        }
                                        else
                                        {
                                            mssg.SetBodyContent(tempmime.BodyText, BodyContentType.PlainText);
                                        }
                                    }
                                    else
                                    {
                                        int entityCount = tempmime.MimeEntities.Length;
                                        if (entityCount > 0)
                                        {
                                            for (int mime_num = 0; mime_num < entityCount; mime_num++)
                                            {
                                                MimeEntity mime = tempmime.MimeEntities[mime_num];
                                                if (mime.Data != null)
                                                {
                                                    mssg.SetBodyContent(byteArrayToString(mime.Data), BodyContentType.PlainText);
                                                }
                                            }
                                        }
                                    }
                                }
                                catch
                                {
                                }
                            }
                        }
                        catch
                        {
                        }
                        // Runs even when parsing threw, so the message is saved with whatever mssg
                        // holds at that point.
                        this.CreateItem(mssg.MessageClass, mssg);
                        this.lblProgress.Invoke(new MethodInvoker(delegate
                        {
                            this.lblProgress.Text = "Export Processing :" + rowCount.ToString() + " : Subject :" + subject;
                        }));
                        this.progressBar.Invoke(new MethodInvoker(delegate
                        {
                            this.progressBar.Value = rowCount;
                        }));
                        rowCount++;
                    }
                }
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Keeps only lowercase ASCII letters, digits and spaces, because the class has no
        /// uppercase range and no IgnoreCase option. An 's' right after a quote or apostrophe is
        /// removed too. For example, "Hi Bob's" becomes "i ob". The converters use the result only
        /// for progress labels; the items keep their raw text.
        /// </summary>
        public string RemoveSpecialCharacters(string str)
        {
            return Regex.Replace(str, "(?:[^a-z0-9 ]|(?<=['\"])s)", "", RegexOptions.Compiled);
        }

        /// <summary>
        /// StreamReader assumes UTF-8 and switches only when the bytes begin with a byte order
        /// mark, so data in another charset without one is read as UTF-8.
        /// </summary>
        private static string byteArrayToString(byte[] bytes)
        {
            using (MemoryStream memstream = new MemoryStream(bytes))
            {
                using (System.IO.StreamReader sr = new System.IO.StreamReader(memstream))
                {
                    return sr.ReadToEnd();
                }
            }
        }

        /// <summary>
        /// BackgroundWorker body that exports the checked folders one at a time, in NSFFolderList
        /// order. Folders with no matching node or with an unchecked node are skipped. An exception
        /// ends the whole loop silently, and the completion text appears either way.
        /// </summary>
        private void exportWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                foreach (FolderList folder in this.NSFFolderList)
                {
                    if (this.stopflag == 1)
                    {
                        break;
                    }
                    // "[Drafts]/", "[Trash]/" and "Inbox\" are removed wherever they occur, so
                    // "Inbox\Work" is looked up in the tree and created in the mailbox as "Work".
                    string folderPath = folder.folderpath;
                    folderPath = folderPath.Replace("[Drafts]/", "");
                    folderPath = folderPath.Replace("[Trash]/", "");
                    folderPath = folderPath.Replace("Inbox\\", "");
                    TreeNode objTreeNode = this.GetNodeFromPath(this.treeView.Nodes, folderPath);
                    if (objTreeNode != null && objTreeNode.Checked)
                    {
                        // Set before Export_Data, which reads it when creating the folder.
                        this.Target_Path = folderPath;
                        this.Export_Data(folder.foldername);
                    }
                }
            }
            catch
            {
            }
            // Reached after the loop ends, whether it finished, was stopped or threw. DoWork runs
            // on a pool thread, so while the form is open the Invoke branch is the one taken, and
            // ExportCompleted does the same four steps on the UI thread.
            if (this.cmdCancel.InvokeRequired)
            {
                this.cmdCancel.Invoke(new MethodInvoker(this.ExportCompleted));
                return;
            }
            this.cmdCancel.Enabled = true;
            this.progressBar.Value = 0;
            this.cmdStopAndClose.Text = "Close";
            this.lblProgress.Text = "Export to office365 is complete!";
        }

        /// <summary>
        /// Walks pathToFolder from the message folder root, one backslash-separated part at a time.
        /// A child whose DisplayName equals the part exactly is reused; otherwise the folder is
        /// created. For example, "Work\Archive" with only "Work" present reuses "Work" and creates
        /// "Archive" inside it. Returns the last folder reached, or null after an error outside the
        /// per-part handling.
        /// </summary>
        private Folder GetOrCreateFolder(string pathToFolder, string folderClass)
        {
            Folder result;
            try
            {
                // Empty parts, such as those from a doubled or trailing backslash, are skipped by
                // the loop below.
                string[] pathToFolderParts = pathToFolder.Split(new char[]
                {
                    '\\'
                });
                // The listed names are mapped and an IPF.* class string is kept. Any other value
                // becomes IPF.Note.
                if (folderClass == "HOME_EMAIL" || folderClass == "MAIL")
                {
                    folderClass = "IPF.Note";
                }
                else if (folderClass == "HOME_APPT" || folderClass == "Calendar")
                {
                    folderClass = "IPF.Appointment";
                }
                else if (folderClass == "HOME_CONTACT" || folderClass == "Contact")
                {
                    folderClass = "IPF.Contact";
                }
                else if (folderClass == "HOME_TASK" || folderClass == "Tasks")
                {
                    folderClass = "IPF.Task";
                }
                else if (folderClass == "HOME_NOTE" || folderClass == "Note")
                {
                    folderClass = "IPF.StickyNote";
                }
                else if (!folderClass.StartsWith("IPF."))
                {
                    folderClass = "IPF.Note";
                }
                // Binding the root is outside the per-part try, so a failure here, such as no
                // service after a failed login, returns null.
                Folder currentFolder = Folder.Bind(this.SERVICE_EWS, WellKnownFolderName.MsgFolderRoot);
                for (int i = 0; i < pathToFolderParts.Length; i++)
                {
                    string part = pathToFolderParts[i];
                    if (!string.IsNullOrEmpty(part) && this.SERVICE_EWS != null)
                    {
                        try
                        {
                            // Each step lists all children of the current folder in one request,
                            // so the walk makes one FindFolders call per part.
                            FindFoldersResults childFolders = this.SERVICE_EWS.FindFolders(currentFolder.Id, new FolderView(int.MaxValue));
                            bool found = false;
                            foreach (Folder childFolder in childFolders)
                            {
                                // There is no break, so when several children share the name, the
                                // last one listed wins.
                                if (childFolder.DisplayName == part)
                                {
                                    found = true;
                                    currentFolder = childFolder;
                                }
                            }
                            if (!found)
                            {
                                if (folderClass == "")
                                {
                                    if (part == "MAIL")
                                    {
                                        folderClass = "IPF.Note";
                                    }
                                    else if (part == "Calendar")
                                    {
                                        folderClass = "IPF.Appointment";
                                    }
                                    else if (part == "Contact")
                                    {
                                        folderClass = "IPF.Contact";
                                    }
                                    else if (part == "Meetings & Appointments")
                                    {
                                        folderClass = "IPF.Appointment";
                                    }
                                    else if (part == "Tasks")
                                    {
                                        folderClass = "IPF.Task";
                                    }
                                    else if (part == "Note")
                                    {
                                        folderClass = "IPF.StickyNote";
                                    }
                                    else
                                    {
                                        folderClass = "IPF.Note";
                                    }
                                }
                                Folder folder = new Folder(this.SERVICE_EWS);
                                folder.DisplayName = part;
                                // Every folder created along the way gets the same class. A
                                // missing "Personal" in "Personal\Contacts", exported as contacts,
                                // also becomes an IPF.Contact folder.
                                folder.FolderClass = folderClass;
                                folder.Save(currentFolder.Id);
                                // The new folder becomes current, so the next part is looked up
                                // and created under it.
                                currentFolder = folder;
                            }
                        }
                        catch (System.Exception ex)
                        {
                            // A failed part is reported and skipped. The walk continues under the
                            // last folder that worked, so later parts can end up one level higher
                            // than in the path.
                            MessageBox.Show(ex.Message);
                        }
                    }
                }
                result = currentFolder;
            }
            catch (System.Exception ex2)
            {
                // After this, TargetFolder becomes null and CreateItem saves nothing for the view.
                MessageBox.Show(ex2.Message);
                result = null;
            }
            return result;
        }

        /// <summary>
        /// Records the folder in TargetFolder for the CreateItem calls that follow.
        /// GetOrCreateFolder reports its own errors and returns null, which leaves TargetFolder
        /// null. The Inbox fallback is used only for an exception that escapes it.
        /// </summary>
        private Folder CreateFolder(string pathToFolder, string folderClass)
        {
            Folder f = null;
            try
            {
                f = this.GetOrCreateFolder(pathToFolder, folderClass);
                this.TargetFolder = f;
                return f;
            }
            catch (System.Exception)
            {
                f = Folder.Bind(this.SERVICE_EWS, WellKnownFolderName.Inbox);
                this.TargetFolder = f;
                return f;
            }
        }

        /// <summary>
        /// Each overload forwards to the NSF_TO_EXCHAGE overload for its item type, chosen at
        /// compile time from the static type. Nothing is saved while TargetFolder is null, and
        /// exceptions are dropped.
        /// </summary>
        private void CreateItem(string folderClass, MapiMessage msg)
        {
            try
            {
                if (this.TargetFolder != null)
                {
                    this.NSF_TO_EXCHAGE(this.TargetFolder.Id, msg);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Forwards an appointment to the MapiCalendar overload, with the same TargetFolder check.
        /// </summary>
        private void CreateItem(string folderClass, MapiCalendar msg)
        {
            try
            {
                if (this.TargetFolder != null)
                {
                    this.NSF_TO_EXCHAGE(this.TargetFolder.Id, msg);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Forwards a contact to the MapiContact overload, with the same TargetFolder check.
        /// </summary>
        private void CreateItem(string folderClass, MapiContact msg)
        {
            try
            {
                if (this.TargetFolder != null)
                {
                    this.NSF_TO_EXCHAGE(this.TargetFolder.Id, msg);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Forwards a task to the MapiTask overload, with the same TargetFolder check.
        /// </summary>
        private void CreateItem(string folderClass, MapiTask msg)
        {
            try
            {
                if (this.TargetFolder != null)
                {
                    this.NSF_TO_EXCHAGE(this.TargetFolder.Id, msg);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Uploads a mail item as raw MIME. The MapiMessage is saved as EML to tempPath +
        /// "A2O.tmp", and the file is read back into a byte array. The bytes are given to an EWS
        /// EmailMessage as UTF-8 MIME content, which Save stores in fid without sending it. Save
        /// errors are shown; other errors are dropped.
        /// </summary>
        private void NSF_TO_EXCHAGE(FolderId fid, MapiMessage item)
        {
            try
            {
                string emlPath = this.tempPath + "A2O.tmp";
                // Overwrites the MIME file that WriteMime produced for the same row, which
                // item_convertDomino has already parsed.
                item.Save(emlPath, Aspose.Email.SaveOptions.DefaultEml);
                EmailMessage email = new EmailMessage(this.SERVICE_EWS);
                using (FileStream fs = new FileStream(emlPath, FileMode.Open, FileAccess.Read))
                {
                    byte[] mimeBytes = new byte[fs.Length];
                    int remaining = (int)fs.Length;
                    int offset = 0;
                    // Read may return fewer bytes than asked, so the loop keeps reading at the
                    // advancing offset until the buffer is full or the stream reports its end.
                    while (remaining > 0)
                    {
                        int bytesRead = fs.Read(mimeBytes, offset, remaining);
                        if (bytesRead == 0)
                        {
                            break;
                        }
                        offset += bytesRead;
                        remaining -= bytesRead;
                    }
                    // The bytes are passed as they are, labelled with the UTF-8 character set.
                    email.MimeContent = new Microsoft.Exchange.WebServices.Data.MimeContent("UTF-8", mimeBytes);
                }
                // Property 3591 is 0x0E07, named PidTagMessageFlags here. The value 1 is the read
                // bit, so the uploaded mail appears as read.
                ExtendedPropertyDefinition PidTagMessageFlags = new ExtendedPropertyDefinition(3591, Microsoft.Exchange.WebServices.Data.MapiPropertyType.Integer);
                email.SetExtendedProperty(PidTagMessageFlags, 1);
                try
                {
                    email.Save(fid);
                }
                catch (System.Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }
                email = null;
            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// Copies a MapiContact into an EWS Contact field by field and saves it into fid. The name
        /// fields, the professional and address fields, the e-mail entries and the phone and
        /// remaining fields each sit in their own try, so a throw skips only the rest of its group.
        /// Empty strings are skipped, leaving the EWS property unset.
        /// </summary>
        private void NSF_TO_EXCHAGE(FolderId fid, MapiContact item)
        {
            try
            {
                Contact contact = new Contact(this.SERVICE_EWS);
                MapiContact note = new MapiContact();
                PhysicalAddressEntry Work = new PhysicalAddressEntry();
                PhysicalAddressEntry Home = new PhysicalAddressEntry();
                PhysicalAddressEntry Other = new PhysicalAddressEntry();
                Microsoft.Exchange.WebServices.Data.EmailAddress emailAddress1 = new Microsoft.Exchange.WebServices.Data.EmailAddress();
                Microsoft.Exchange.WebServices.Data.EmailAddress emailAddress2 = new Microsoft.Exchange.WebServices.Data.EmailAddress();
                Microsoft.Exchange.WebServices.Data.EmailAddress emailAddress3 = new Microsoft.Exchange.WebServices.Data.EmailAddress();
                note = item;
                string DisplayName = note.NameInfo.DisplayName;
                if (!string.IsNullOrEmpty(DisplayName))
                {
                    try
                    {
                        contact.DisplayName = DisplayName;
                    }
                    catch
                    {
                    }
                }
                // DisplayName is set above only when present; the name parts here are copied even
                // when empty.
                try
                {
                    contact.GivenName = note.NameInfo.GivenName;
                    contact.MiddleName = note.NameInfo.MiddleName;
                    contact.Surname = note.NameInfo.Surname;
                    // The contact is filed as "Surname, GivenName".
                    contact.FileAsMapping = FileAsMapping.LastCommaFirst;
                }
                catch
                {
                }
                try
                {
                    string CompanyName = note.ProfessionalInfo.CompanyName;
                    if (!string.IsNullOrEmpty(CompanyName))
                    {
                        contact.CompanyName = CompanyName;
                    }
                    string Department = note.ProfessionalInfo.DepartmentName;
                    if (!string.IsNullOrEmpty(Department))
                    {
                        contact.Department = Department;
                    }
                    string ManagerName = note.ProfessionalInfo.ManagerName;
                    if (!string.IsNullOrEmpty(ManagerName))
                    {
                        contact.Manager = ManagerName;
                    }
                    string OfficeLocation = note.ProfessionalInfo.OfficeLocation;
                    if (!string.IsNullOrEmpty(OfficeLocation))
                    {
                        contact.OfficeLocation = OfficeLocation;
                    }
                    string Profession = note.ProfessionalInfo.Profession;
                    if (!string.IsNullOrEmpty(Profession))
                    {
                        contact.Profession = Profession;
                    }
                    string Title = note.ProfessionalInfo.Title;
                    if (!string.IsNullOrEmpty(Title))
                    {
                        contact.JobTitle = Title;
                    }
                    string Assistant = note.ProfessionalInfo.Assistant;
                    if (!string.IsNullOrEmpty(Assistant))
                    {
                        contact.AssistantName = Assistant;
                    }

                    string BusinessHomePage = note.PersonalInfo.BusinessHomePage;
                    if (!string.IsNullOrEmpty(BusinessHomePage))
                    {
                        contact.BusinessHomePage = BusinessHomePage;
                    }
                    string SpouseName = note.PersonalInfo.SpouseName;
                    if (!string.IsNullOrEmpty(SpouseName))
                    {
                        contact.SpouseName = SpouseName;
                    }

                    string homestreetAddress = note.PhysicalAddresses.HomeAddress.Address;
                    if (!string.IsNullOrEmpty(homestreetAddress))
                    {
                        // Street is set first from the address text and then, further down, from
                        // Street, so when a contact has both, Street wins. contact_convertExchage
                        // puts Location or HomeAddress in the address text and StreetAddress in
                        // Street.
                        Home.Street = homestreetAddress;
                    }
                    string homeCity = note.PhysicalAddresses.HomeAddress.City;
                    if (!string.IsNullOrEmpty(homeCity))
                    {
                        Home.City = homeCity;
                    }
                    string homeCountry = note.PhysicalAddresses.HomeAddress.Country;
                    if (!string.IsNullOrEmpty(homeCountry))
                    {
                        Home.CountryOrRegion = homeCountry;
                    }
                    string homecountryCode = note.PhysicalAddresses.HomeAddress.CountryCode;
                    if (!string.IsNullOrEmpty(homecountryCode))
                    {
                        // The country code is appended with no separator, so country "X" and code
                        // "Y" give "XY".
                        Home.CountryOrRegion += homecountryCode;
                    }
                    string homepostalCode = note.PhysicalAddresses.HomeAddress.PostalCode;
                    if (!string.IsNullOrEmpty(homepostalCode))
                    {
                        Home.PostalCode = homepostalCode;
                    }
                    string homestateOrProvince = note.PhysicalAddresses.HomeAddress.StateOrProvince;
                    if (!string.IsNullOrEmpty(homestateOrProvince))
                    {
                        Home.State = homestateOrProvince;
                    }
                    string homestreet = note.PhysicalAddresses.HomeAddress.Street;
                    if (!string.IsNullOrEmpty(homestreet))
                    {
                        Home.Street = homestreet;
                    }

                    string workstreetAddress = note.PhysicalAddresses.WorkAddress.Address;
                    if (!string.IsNullOrEmpty(workstreetAddress))
                    {
                        Work.Street = workstreetAddress;
                    }
                    string workCity = note.PhysicalAddresses.WorkAddress.City;
                    if (!string.IsNullOrEmpty(workCity))
                    {
                        Work.City = workCity;
                    }
                    string workCountry = note.PhysicalAddresses.WorkAddress.Country;
                    if (!string.IsNullOrEmpty(workCountry))
                    {
                        Work.CountryOrRegion = workCountry;
                    }
                    string workpostalCode = note.PhysicalAddresses.WorkAddress.PostalCode;
                    if (!string.IsNullOrEmpty(workpostalCode))
                    {
                        Work.PostalCode = workpostalCode;
                    }
                    string workstateOrProvince = note.PhysicalAddresses.WorkAddress.StateOrProvince;
                    if (!string.IsNullOrEmpty(workstateOrProvince))
                    {
                        Work.State = workstateOrProvince;
                    }
                    string workstreet = note.PhysicalAddresses.WorkAddress.Street;
                    if (!string.IsNullOrEmpty(workstreet))
                    {
                        Work.Street = workstreet;
                    }

                    string otherstreetAddress = note.PhysicalAddresses.OtherAddress.Address;
                    if (!string.IsNullOrEmpty(otherstreetAddress))
                    {
                        Other.Street = otherstreetAddress;
                    }
                    string otherCity = note.PhysicalAddresses.OtherAddress.City;
                    if (!string.IsNullOrEmpty(otherCity))
                    {
                        Other.City = otherCity;
                    }
                    string otherCountry = note.PhysicalAddresses.OtherAddress.Country;
                    if (!string.IsNullOrEmpty(otherCountry))
                    {
                        Other.CountryOrRegion = otherCountry;
                    }
                    string otherpostalCode = note.PhysicalAddresses.OtherAddress.PostalCode;
                    if (!string.IsNullOrEmpty(otherpostalCode))
                    {
                        Other.PostalCode = otherpostalCode;
                    }
                    string otherstateOrProvince = note.PhysicalAddresses.OtherAddress.StateOrProvince;
                    if (!string.IsNullOrEmpty(otherstateOrProvince))
                    {
                        Other.State = otherstateOrProvince;
                    }
                    string otherstreet = note.PhysicalAddresses.OtherAddress.Street;
                    if (!string.IsNullOrEmpty(otherstreet))
                    {
                        Other.Street = otherstreet;
                    }

                    // All three entries are assigned, including those left empty.
                    contact.PhysicalAddresses[PhysicalAddressKey.Home] = Home;
                    contact.PhysicalAddresses[PhysicalAddressKey.Business] = Work;
                    contact.PhysicalAddresses[PhysicalAddressKey.Other] = Other;
                }
                catch
                {
                }

                try
                {
                    // An e-mail slot is filled when it has a name or an address, and empty slots
                    // are left untouched. contact_convertExchage sets only Email1.
                    bool hasEmail1 = false;
                    string Email1DisplayName = note.ElectronicAddresses.Email1.DisplayName;
                    if (!string.IsNullOrEmpty(Email1DisplayName))
                    {
                        emailAddress1.Name = Email1DisplayName;
                        hasEmail1 = true;
                    }
                    string Email1Address = note.ElectronicAddresses.Email1.EmailAddress;
                    if (!string.IsNullOrEmpty(Email1Address))
                    {
                        emailAddress1.Address = Email1Address;
                        hasEmail1 = true;
                    }

                    bool hasEmail2 = false;
                    string Email2DisplayName = note.ElectronicAddresses.Email2.DisplayName;
                    if (!string.IsNullOrEmpty(Email2DisplayName))
                    {
                        emailAddress2.Name = Email2DisplayName;
                        hasEmail2 = true;
                    }
                    string Email2Address = note.ElectronicAddresses.Email2.EmailAddress;
                    if (!string.IsNullOrEmpty(Email2Address))
                    {
                        emailAddress2.Address = Email2Address;
                        hasEmail2 = true;
                    }

                    bool hasEmail3 = false;
                    string Email3DisplayName = note.ElectronicAddresses.Email3.DisplayName;
                    if (!string.IsNullOrEmpty(Email3DisplayName))
                    {
                        emailAddress3.Name = Email3DisplayName;
                        hasEmail3 = true;
                    }
                    string Email3Address = note.ElectronicAddresses.Email3.EmailAddress;
                    if (!string.IsNullOrEmpty(Email3Address))
                    {
                        emailAddress3.Address = Email3Address;
                        hasEmail3 = true;
                    }

                    if (hasEmail1)
                    {
                        contact.EmailAddresses[EmailAddressKey.EmailAddress1] = emailAddress1;
                    }
                    if (hasEmail2)
                    {
                        contact.EmailAddresses[EmailAddressKey.EmailAddress2] = emailAddress2;
                    }
                    if (hasEmail3)
                    {
                        contact.EmailAddresses[EmailAddressKey.EmailAddress3] = emailAddress3;
                    }
                }
                catch
                {
                }
                try
                {
                    string AssistantTelephoneNumber = note.Telephones.AssistantTelephoneNumber;
                    if (!string.IsNullOrEmpty(AssistantTelephoneNumber))
                    {
                        contact.PhoneNumbers[PhoneNumberKey.AssistantPhone] = AssistantTelephoneNumber;
                    }
                    string Business2TelephoneNumber = note.Telephones.Business2TelephoneNumber;
                    if (!string.IsNullOrEmpty(Business2TelephoneNumber))
                    {
                        contact.PhoneNumbers[PhoneNumberKey.BusinessPhone2] = Business2TelephoneNumber;
                    }
                    string BusinessTelephoneNumber = note.Telephones.BusinessTelephoneNumber;
                    if (!string.IsNullOrEmpty(BusinessTelephoneNumber))
                    {
                        contact.PhoneNumbers[PhoneNumberKey.BusinessPhone] = BusinessTelephoneNumber;
                    }

                    string txxCallbackTelephoneNumber = note.Telephones.CallbackTelephoneNumber;
                    if (!string.IsNullOrEmpty(txxCallbackTelephoneNumber))
                    {
                        contact.PhoneNumbers[PhoneNumberKey.Callback] = txxCallbackTelephoneNumber;
                    }
                    // Fax numbers are read from ElectronicAddresses, not Telephones, but are
                    // stored in the EWS phone list.
                    string txxHomeFax = note.ElectronicAddresses.HomeFax.FaxNumber;
                    if (!string.IsNullOrEmpty(txxHomeFax))
                    {
                        contact.PhoneNumbers[PhoneNumberKey.HomeFax] = txxHomeFax;
                    }
                    string txxBusinessFax = note.ElectronicAddresses.BusinessFax.FaxNumber;
                    if (!string.IsNullOrEmpty(txxBusinessFax))
                    {
                        contact.PhoneNumbers[PhoneNumberKey.BusinessFax] = txxBusinessFax;
                    }
                    string txxCarTelephoneNumber = note.Telephones.CarTelephoneNumber;
                    if (!string.IsNullOrEmpty(txxCarTelephoneNumber))
                    {
                        contact.PhoneNumbers[PhoneNumberKey.CarPhone] = txxCarTelephoneNumber;
                    }
                    string txxCompanyMainTelephoneNumber = note.Telephones.CompanyMainTelephoneNumber;
                    if (!string.IsNullOrEmpty(txxCompanyMainTelephoneNumber))
                    {
                        contact.PhoneNumbers[PhoneNumberKey.CompanyMainPhone] = txxCompanyMainTelephoneNumber;
                    }
                    string txxHome2TelephoneNumber = note.Telephones.Home2TelephoneNumber;
                    if (!string.IsNullOrEmpty(txxHome2TelephoneNumber))
                    {
                        contact.PhoneNumbers[PhoneNumberKey.HomePhone2] = txxHome2TelephoneNumber;
                    }
                    string txxHomeTelephoneNumber = note.Telephones.HomeTelephoneNumber;
                    if (!string.IsNullOrEmpty(txxHomeTelephoneNumber))
                    {
                        contact.PhoneNumbers[PhoneNumberKey.HomePhone] = txxHomeTelephoneNumber;
                    }
                    string txxIsdnNumber = note.Telephones.IsdnNumber;
                    if (!string.IsNullOrEmpty(txxIsdnNumber))
                    {
                        contact.PhoneNumbers[PhoneNumberKey.Isdn] = txxIsdnNumber;
                    }
                    string txxMobileTelephoneNumber = note.Telephones.MobileTelephoneNumber;
                    if (!string.IsNullOrEmpty(txxMobileTelephoneNumber))
                    {
                        contact.PhoneNumbers[PhoneNumberKey.MobilePhone] = txxMobileTelephoneNumber;
                    }
                    string txxOtherTelephoneNumber = note.Telephones.OtherTelephoneNumber;
                    if (!string.IsNullOrEmpty(txxOtherTelephoneNumber))
                    {
                        contact.PhoneNumbers[PhoneNumberKey.OtherTelephone] = txxOtherTelephoneNumber;
                    }
                    string txxPagerTelephoneNumber = note.Telephones.PagerTelephoneNumber;
                    if (!string.IsNullOrEmpty(txxPagerTelephoneNumber))
                    {
                        contact.PhoneNumbers[PhoneNumberKey.Pager] = txxPagerTelephoneNumber;
                    }
                    string txxPrimaryTelephoneNumber = note.Telephones.PrimaryTelephoneNumber;
                    if (!string.IsNullOrEmpty(txxPrimaryTelephoneNumber))
                    {
                        contact.PhoneNumbers[PhoneNumberKey.PrimaryPhone] = txxPrimaryTelephoneNumber;
                    }
                    string txxRadioTelephoneNumber = note.Telephones.RadioTelephoneNumber;
                    if (!string.IsNullOrEmpty(txxRadioTelephoneNumber))
                    {
                        contact.PhoneNumbers[PhoneNumberKey.RadioPhone] = txxRadioTelephoneNumber;
                    }
                    string txxTelexNumber = note.Telephones.TelexNumber;
                    if (!string.IsNullOrEmpty(txxTelexNumber))
                    {
                        contact.PhoneNumbers[PhoneNumberKey.Telex] = txxTelexNumber;
                    }
                    string txxTtyTddPhoneNumber = note.Telephones.TtyTddPhoneNumber;
                    if (!string.IsNullOrEmpty(txxTtyTddPhoneNumber))
                    {
                        contact.PhoneNumbers[PhoneNumberKey.TtyTddPhone] = txxTtyTddPhoneNumber;
                    }

                    string Initials = note.NameInfo.Initials;
                    if (!string.IsNullOrEmpty(Initials))
                    {
                        contact.Initials = Initials;
                    }
                    string Nickname = note.NameInfo.Nickname;
                    if (!string.IsNullOrEmpty(Nickname))
                    {
                        contact.NickName = Nickname;
                    }
                    // The body arrives as plain text here, already carrying the hwp_C2M prefix
                    // when SoftwareAs is not "Outlook".
                    string Body = note.Body;
                    if (!string.IsNullOrEmpty(Body))
                    {
                        contact.Body = Body;
                    }
                }
                catch
                {
                }

                try
                {
                    contact.Save(fid);
                }
                catch (System.Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Copies body, attachments, start, subject, location and end into an EWS Appointment and
        /// saves it into fid. A throw while copying skips the remaining fields, but the save is
        /// still attempted. A failed attachment is skipped on its own.
        /// </summary>
        private void NSF_TO_EXCHAGE(FolderId fid, MapiCalendar item)
        {
            try
            {
                Appointment appointment = new Appointment(this.SERVICE_EWS);
                MapiCalendar calendar = new MapiCalendar();
                try
                {
                    calendar = item;
                    appointment.Body = calendar.Body;
                    if (calendar.Attachments.Count > 0)
                    {
                        foreach (MapiAttachment pAttachment in calendar.Attachments)
                        {
                            try
                            {
                                // Attachments are copied as file name plus bytes.
                                appointment.Attachments.AddFileAttachment(pAttachment.FileName, pAttachment.BinaryData);
                            }
                            catch
                            {
                            }
                        }
                    }
                    // Start is set before End. A date the converter could not parse arrives as the
                    // library's default.
                    appointment.Start = calendar.StartDate;
                    appointment.Subject = calendar.Subject;
                    appointment.Location = calendar.Location;
                    appointment.End = calendar.EndDate;
                }
                catch
                {
                }
                try
                {
                    appointment.Save(fid);
                }
                catch (System.Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }
            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// Saves a plain-text post, with item class IPM.Post, holding the message's subject and
        /// body; attachments and recipients are not copied. It is called only from
        /// SaveByMessageClass.
        /// </summary>
        private void SavePostItem(FolderId fid, MapiMessage item)
        {
            try
            {
                EmailMessage message = new EmailMessage(this.SERVICE_EWS);
                try
                {
                    message.Body = new Microsoft.Exchange.WebServices.Data.MessageBody(Microsoft.Exchange.WebServices.Data.BodyType.Text, item.Body);
                    message.ItemClass = "IPM.Post";
                    message.Subject = item.Subject;
                }
                catch
                {
                }
                try
                {
                    message.Save(fid);
                }
                catch (System.Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }
            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// Converts a MapiMessage to its typed item and casts it to MapiTask. Any other item type
        /// makes the cast throw, and nothing is saved. Otherwise it saves like the MapiTask
        /// overload of NSF_TO_EXCHAGE, using the service passed in.
        /// </summary>
        private static void SaveTaskFromMessage(ExchangeService service, FolderId fid, MapiMessage item)
        {
            try
            {
                Microsoft.Exchange.WebServices.Data.Task objExchangeTask = new Microsoft.Exchange.WebServices.Data.Task(service);
                MapiTask task = new MapiTask();
                // The cast result replaces the empty MapiTask created just before.
                task = (MapiTask)item.ToMapiMessageItem();
                try
                {
                    objExchangeTask.Body = task.Body;
                    if (task.Attachments.Count > 0)
                    {
                        foreach (MapiAttachment pAttachment in task.Attachments)
                        {
                            try
                            {
                                objExchangeTask.Attachments.AddFileAttachment(pAttachment.FileName, pAttachment.BinaryData);
                            }
                            catch
                            {
                            }
                        }
                    }
                    objExchangeTask.StartDate = new DateTime?(task.StartDate);
                    objExchangeTask.Subject = task.Subject;
                    objExchangeTask.DueDate = new DateTime?(task.DueDate);
                }
                catch
                {
                }
                try
                {
                    objExchangeTask.Save(fid);
                }
                catch (System.Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }
            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// Copies body, attachments, start date, subject and due date into an EWS Task and saves it
        /// into fid. A throw while copying skips the remaining fields, but the save is still
        /// attempted.
        /// </summary>
        private void NSF_TO_EXCHAGE(FolderId fid, MapiTask item)
        {
            try
            {
                Microsoft.Exchange.WebServices.Data.Task task = new Microsoft.Exchange.WebServices.Data.Task(this.SERVICE_EWS);
                MapiTask data = new MapiTask();
                data = item;
                try
                {
                    task.Body = data.Body;
                    if (data.Attachments.Count > 0)
                    {
                        foreach (MapiAttachment Attach in data.Attachments)
                        {
                            try
                            {
                                task.Attachments.AddFileAttachment(Attach.FileName, Attach.BinaryData);
                            }
                            catch
                            {
                            }
                        }
                    }
                    // Both dates are always sent, either as the converter's parsed value or as the
                    // library default.
                    task.StartDate = new DateTime?(data.StartDate);
                    task.Subject = data.Subject;
                    task.DueDate = new DateTime?(data.DueDate);
                }
                catch
                {
                }
                try
                {
                    task.Save(fid);
                }
                catch (System.Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }
            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// Routes by class string. "IPF.Task" and "IPM.Post" become posts through SavePostItem.
        /// Every other non-null class, appointments included, goes to the MIME upload overload,
        /// since item is a MapiMessage. A null class saves nothing.
        /// </summary>
        private void SaveByMessageClass(ExchangeService service, string messageclass, FolderId fid, MapiMessage item)
        {
            try
            {
                if (messageclass != null)
                {
                    if (messageclass == "IPF.Note" || messageclass == "IPM.Note")
                    {
                        this.NSF_TO_EXCHAGE(fid, item);
                    }
                    else if (messageclass == "IPF.Task" || messageclass == "IPM.Post")
                    {
                        this.SavePostItem(fid, item);
                    }
                    else if (messageclass == "IPF.Appointment" || messageclass == "IPM.Appointment")
                    {
                        this.NSF_TO_EXCHAGE(fid, item);
                    }
                    else
                    {
                        this.NSF_TO_EXCHAGE(fid, item);
                    }
                }
            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// MailAddress accepts forms such as a display name followed by an angle-bracketed address,
        /// but its Address then differs from the input. Only a bare address with no extra text
        /// passes.
        /// </summary>
        private bool IsValidEmail(string emailAddress)
        {
            try
            {
                System.Net.Mail.MailAddress m = new System.Net.Mail.MailAddress(emailAddress);
                return m.Address == emailAddress;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Validates the fields for the mode shown and signs in. On success it locks the login
        /// group, enables the progress group and starts the export on a BackgroundWorker. The radio
        /// button decides which fields are checked, and SERVER decides which endpoint LoginExchange
        /// uses. With SERVER "Exchange", Load checks optWebExchange, so the branch that needs URL,
        /// version, username and password runs.
        /// </summary>
        private void cmdConnect_Click(object sender, EventArgs e)
        {
            if (this.optExchange.Checked)
            {
                if (string.IsNullOrEmpty(this.txtUserNameA2O.Text))
                {
                    MessageBox.Show("Please eneter username.", this.messageCaption);
                    this.txtUserNameA2O.Focus();
                    return;
                }
                if (string.IsNullOrEmpty(this.txtPassA2O.Text))
                {
                    MessageBox.Show("Please eneter password.", this.messageCaption);
                    this.txtPassA2O.Focus();
                    return;
                }
                // Only this branch requires the username to be a bare e-mail address; the Exchange
                // branch below accepts any non-empty text.
                if (!this.IsValidEmail(this.txtUserNameA2O.Text))
                {
                    MessageBox.Show("Please eneter valid email address.", this.messageCaption);
                    this.txtUserNameA2O.Focus();
                    return;
                }
                this.lblConnectionStatus.Visible = true;
                // The URL passed is empty, which the fixed Office 365 branch of LoginExchange does
                // not read.
                this.ConnectExchange(this.txtUserNameA2O.Text, this.txtPassA2O.Text, this.cmbExchangeVersion.Text, "");
                if (this.loggedIn)
                {
                    this.lblConnectionStatus.Text = "Connected successfully";
                    this.grpLogin.Enabled = false;
                    this.grpProgress.Enabled = true;
                    try
                    {
                        // A worker is created for each successful login. DoWork runs on a pool
                        // thread, so exportWorker_DoWork and the converters reach the controls
                        // through Invoke.
                        BackgroundWorker exportWorker = new System.ComponentModel.BackgroundWorker();
                        exportWorker.DoWork += new DoWorkEventHandler(this.exportWorker_DoWork);
                        exportWorker.RunWorkerAsync();
                    }
                    catch (System.Exception)
                    {
                    }
                    return;
                }
                this.lblConnectionStatus.Text = "Not Connected";
                MessageBox.Show("Username or password are incorrect.\r\n" + this.ErrorLoginMessage + "\r\nPlease check your Username/Password.", this.messageCaption);
                return;
            }
            // Exchange branch: each missing field is reported and focused in turn, and the first
            // empty one stops the click.
            if (string.IsNullOrEmpty(this.txtUrl.Text))
            {
                MessageBox.Show(this, "Please eneter Exchange Webservice Url.", "Exchange Webservice", MessageBoxButtons.OK);
                this.txtUrl.Focus();
                return;
            }
            if (string.IsNullOrEmpty(this.cmbExchangeVersion.Text))
            {
                MessageBox.Show("Please eneter Exchange Version.", this.messageCaption);
                this.cmbExchangeVersion.Focus();
                return;
            }
            if (string.IsNullOrEmpty(this.txtUserNameA2O.Text))
            {
                MessageBox.Show("Please eneter username.", this.messageCaption);
                this.txtUserNameA2O.Focus();
                return;
            }
            if (string.IsNullOrEmpty(this.txtPassA2O.Text))
            {
                MessageBox.Show("Please eneter password.", this.messageCaption);
                this.txtPassA2O.Focus();
                return;
            }
            this.ConnectExchange(this.txtUserNameA2O.Text, this.txtPassA2O.Text, this.cmbExchangeVersion.Text, this.txtUrl.Text);
            if (this.loggedIn)
            {
                this.lblConnectionStatus.Text = "Connected successfully";
                this.grpLogin.Enabled = false;
                this.grpProgress.Enabled = true;
                try
                {
                    BackgroundWorker exportWorker = new System.ComponentModel.BackgroundWorker();
                    exportWorker.DoWork += new DoWorkEventHandler(this.exportWorker_DoWork);
                    exportWorker.RunWorkerAsync();
                }
                catch (System.Exception)
                {
                }
                return;
            }
            MessageBox.Show("Username or password are incorrect.\r\n" + this.ErrorLoginMessage + "\r\nPlease check your Username/Password.", this.messageCaption);
        }

        /// <summary>
        /// CheckedChanged fires on both check and uncheck, so this also runs when optWebExchange
        /// becomes checked. It enables the URL and version controls only while optExchange is
        /// unchecked, and it sets SERVER to "Exchange2013", which LoginExchange treats as Office
        /// 365.
        /// </summary>
        private void optExchange_CheckedChanged(object sender, EventArgs e)
        {
            if (this.optExchange.Checked)
            {
                this.lblUrl.Enabled = false;
                this.txtUrl.Enabled = false;
                this.lblExchangeVersion.Enabled = false;
                this.cmbExchangeVersion.Enabled = false;
            }
            else
            {
                this.lblUrl.Enabled = true;
                this.txtUrl.Enabled = true;
                this.lblExchangeVersion.Enabled = true;
                this.cmbExchangeVersion.Enabled = true;
            }
            this.SERVER = "Exchange2013";
        }

        /// <summary>
        /// Tests optExchange rather than its own button, which gives the same result because both
        /// buttons sit in grpLogin and exclude each other. It sets SERVER to "Exchange", the value
        /// that selects the versioned login.
        /// </summary>
        private void optWebExchange_CheckedChanged(object sender, EventArgs e)
        {
            if (this.optExchange.Checked)
            {
                this.lblUrl.Enabled = false;
                this.txtUrl.Enabled = false;
                this.lblExchangeVersion.Enabled = false;
                this.cmbExchangeVersion.Enabled = false;
            }
            else
            {
                this.lblUrl.Enabled = true;
                this.txtUrl.Enabled = true;
                this.lblExchangeVersion.Enabled = true;
                this.cmbExchangeVersion.Enabled = true;
            }
            this.SERVER = "Exchange";
        }

        /// <summary>
        /// Shows the Exchange option when SERVER is "Exchange" and the Office 365 option otherwise.
        /// Checking optWebExchange raises both CheckedChanged handlers and SERVER ends as
        /// "Exchange"; optExchange is already checked, so on that path SERVER stays as set.
        /// </summary>
        private void ExportToOffice365_Load(object sender, EventArgs e)
        {
            if (this.SERVER == "Exchange")
            {
                this.optWebExchange.Checked = true;
                this.Text = "Export NSF to Exchange";
                return;
            }
            this.optExchange.Checked = true;
            this.Text = "Export NSF to office365";
        }

        /// <summary>
        /// Runs on the UI thread once the folder loop ends, by whichever route, and always shows
        /// the same completion text. The bar goes back to 0.
        /// </summary>
        private void ExportCompleted()
        {
            this.cmdCancel.Enabled = true;
            this.progressBar.Value = 0;
            this.cmdStopAndClose.Text = "Close";
            this.lblProgress.Text = "Export to office365 is complete!";
        }
    }
}
