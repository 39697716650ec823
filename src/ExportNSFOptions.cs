/*
 * Builds a fixed-size dialog that collects export settings and shows export progress. The settings
 * are a destination folder picked through Browse, an export type from a drop-down whose first
 * entry is a placeholder prompt, a split check box with a size box, and a row of format radio
 * buttons. A virtual-mode list shows one row per folder, with counts. The caller hands in the tree
 * node, tree view, Notes database, temp path, folder list and store name through properties that
 * only store and return their backing fields.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.OleDb;
using System.Drawing;
using System.IO;
using System.Net.Mail;
using System.Threading;
using System.Windows.Forms;
using Aspose.Email.Storage.Pst;
using Domino;
using LumiSoft.Net.Mime;
using BrightIdeasSoftware;
using qDx5nZQrl3oSyQkEEo;



namespace ObriDex
{
	public partial class ExportNSFOptions : Form
	{
		public ExportNSFOptions()
		{
			// These three strings start out empty rather than null before the controls are built.
			this.defaultText = "";
			this.demoContenetText = "";
			this.demoContenetHtml = "";
			this.InitializeComponent();
		}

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

		public Product pd
		{
			get
			{
				return this.product;
			}
			set
			{
				this.product = value;
			}
		}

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

		public string tempPath
		{
			get
			{
				return this.tempFolderPath;
			}
			set
			{
				this.tempFolderPath = value;
			}
		}

		public List<FolderList> NSFFolderList
		{
			get
			{
				return this.nsfFolderList;
			}
			set
			{
				this.nsfFolderList = value;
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
		/// Frees the designer container only on an explicit Dispose, not during finalization, then
		/// lets Form release its handle and child controls.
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
		/// Layout is suspended on the group box and the form, and the list is wrapped in
		/// BeginInit/EndInit, so that everything is positioned in one pass at the end. The radio
		/// buttons are placed at x = 190 + 60 × index, so option 0 sits at 190 and option 6 at 550;
		/// with a width of 58, neighbours are 2 pixels apart.
		/// </summary>
		private void InitializeComponent()
		{
			ComponentResourceManager componentResourceManager = new ComponentResourceManager(typeof(ExportNSFOptions));
			this.txtDestinationFolder = new TextBox();
			this.txtSplitSize = new TextBox();
			this.chkSplit = new CheckBox();
			this.groupBox1 = new GroupBox();
			this.btnSelectFile = new Button();
			this.linkSelectFile = new LinkLabel();
			this.MigrationPB = new ProgressBar();
			this.MigrationStatus = new Label();
			this.folderBrowserDialog = new FolderBrowserDialog();
			this.linkSelectExportFormat = new LinkLabel();
			this.btnCancel = new Button();
			this.btnStart = new Button();
			this.selectDestinationType = new ComboBox();
			this.label13 = new Label();
			this.lblExportHistory = new Label();
			this.utmSummary = new FastObjectListView();
			this.colFolderName = new OLVColumn();
			this.colUserName = new OLVColumn();
			this.colItemCount = new OLVColumn();
			this.colStatus = new OLVColumn();
			this.lblStatus = new Label();
			this.groupBox1.SuspendLayout();
			((ISupportInitialize)this.utmSummary).BeginInit();
			base.SuspendLayout();
			this.txtDestinationFolder.Enabled = false;
			this.txtDestinationFolder.Location = new Point(11, 16);
			this.txtDestinationFolder.Multiline = true;
			this.txtDestinationFolder.Name = "txtDestinationFolder";
			this.txtDestinationFolder.Size = new Size(470, 25);
			this.txtDestinationFolder.TabIndex = 5;
			this.txtSplitSize.Location = new Point(116, 143);
			this.txtSplitSize.Name = "txtSplitSize";
			this.txtSplitSize.Size = new Size(58, 20);
			this.txtSplitSize.TabIndex = 5;
			this.txtSplitSize.TextChanged += new EventHandler(this.OnSplitSizeChanged);
			this.chkSplit.AutoSize = true;
			this.chkSplit.BackColor = Color.Transparent;
			this.chkSplit.Location = new Point(12, 146);
			this.chkSplit.Name = "chkSplit";
			this.chkSplit.Size = new Size(98, 17);
			this.chkSplit.TabIndex = 4;
			this.chkSplit.Text = "Export all entry";
			this.chkSplit.UseVisualStyleBackColor = false;
			this.groupBox1.BackColor = Color.Transparent;
			this.groupBox1.Controls.Add(this.btnSelectFile);
			this.groupBox1.Controls.Add(this.txtDestinationFolder);
			this.groupBox1.Location = new Point(13, 33);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new Size(597, 56);
			this.groupBox1.TabIndex = 12;
			this.groupBox1.TabStop = false;
			this.btnSelectFile.ImageAlign = ContentAlignment.MiddleLeft;
			this.btnSelectFile.Location = new Point(487, 16);
			this.btnSelectFile.Name = "btnSelectFile";
			this.btnSelectFile.Size = new Size(104, 27);
			this.btnSelectFile.TabIndex = 6;
			this.btnSelectFile.Text = "  Browse";
			this.btnSelectFile.TextImageRelation = TextImageRelation.ImageBeforeText;
			this.btnSelectFile.UseVisualStyleBackColor = true;
			this.btnSelectFile.Click += new EventHandler(this.OnBrowseClick);
			this.linkSelectFile.AutoSize = true;
			this.linkSelectFile.BackColor = Color.Transparent;
			this.linkSelectFile.Font = new Font("Microsoft Sans Serif", 12.25f, FontStyle.Regular, GraphicsUnit.Pixel, 0);
			this.linkSelectFile.LinkBehavior = LinkBehavior.NeverUnderline;
			this.linkSelectFile.Location = new Point(10, 13);
			this.linkSelectFile.Name = "linkSelectFile";
			this.linkSelectFile.Size = new Size(146, 16);
			this.linkSelectFile.TabIndex = 13;
			this.linkSelectFile.TabStop = true;
			this.linkSelectFile.Text = "Select NSF File";

			this.MigrationPB.Location = new Point(9, 470);
			this.MigrationPB.Name = "MigrationPB";
			this.MigrationPB.Size = new Size(595, 18);
			this.MigrationPB.TabIndex = 17;
			this.MigrationStatus.BackColor = Color.Transparent;
			this.MigrationStatus.Font = new Font("Microsoft Sans Serif", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
			this.MigrationStatus.Location = new Point(195, 443);
			this.MigrationStatus.Name = "MigrationStatus";
			this.MigrationStatus.Size = new Size(409, 21);
			this.MigrationStatus.TabIndex = 18;
			this.linkSelectExportFormat.AutoSize = true;
			this.linkSelectExportFormat.BackColor = Color.Transparent;
			this.linkSelectExportFormat.Font = new Font("Microsoft Sans Serif", 12.25f, FontStyle.Regular, GraphicsUnit.Pixel, 0);
			this.linkSelectExportFormat.LinkBehavior = LinkBehavior.NeverUnderline;
			this.linkSelectExportFormat.Location = new Point(10, 95);
			this.linkSelectExportFormat.Name = "linkSelectExportFormat";
			this.linkSelectExportFormat.Size = new Size(89, 16);
			this.linkSelectExportFormat.TabIndex = 19;
			this.linkSelectExportFormat.TabStop = true;
			this.linkSelectExportFormat.Text = "Select Format";
			this.btnCancel.ImageAlign = ContentAlignment.MiddleLeft;
			this.btnCancel.Location = new Point(341, 502);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new Size(85, 40);
			this.btnCancel.TabIndex = 15;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.TextImageRelation = TextImageRelation.ImageBeforeText;
			this.btnCancel.UseVisualStyleBackColor = true;
			this.btnCancel.Click += new EventHandler(this.OnCancelClick);
			this.btnStart.Image = Properties.Resources.ExportImage();
			this.btnStart.ImageAlign = ContentAlignment.MiddleLeft;
			this.btnStart.Location = new Point(215, 502);
			this.btnStart.Name = "btnStart";
			this.btnStart.Size = new Size(120, 40);
			this.btnStart.TabIndex = 14;
			this.btnStart.Text = PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(13592);
			this.btnStart.TextImageRelation = TextImageRelation.ImageBeforeText;
			this.btnStart.UseVisualStyleBackColor = true;
			this.btnStart.Click += new EventHandler(this.OnStartClick);
			this.selectDestinationType.DropDownStyle = ComboBoxStyle.DropDownList;
			this.selectDestinationType.FormattingEnabled = true;
			this.selectDestinationType.Items.AddRange(new object[]
			{
				"--Select Export Type from List--",
				PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(456),
				PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(482),
				PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(510),
				PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(562),
				PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(590),
				PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(618),
				PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(648)
			});
			this.selectDestinationType.Location = new Point(9, 114);
			this.selectDestinationType.Name = "selectDestinationType";
			this.selectDestinationType.Size = new Size(595, 21);
			this.selectDestinationType.TabIndex = 23;
			this.selectDestinationType.SelectedIndexChanged += new EventHandler(this.OnFormatSelectedIndexChanged);
			this.label13.AutoSize = true;
			this.label13.BackColor = Color.Transparent;
			this.label13.Font = new Font("Microsoft Sans Serif", 12.25f, FontStyle.Regular, GraphicsUnit.Pixel, 0);
			this.label13.Location = new Point(5, 445);
			this.label13.Name = "label13";
			this.label13.Size = new Size(186, 16);
			this.label13.TabIndex = 26;
			this.label13.Text = "Migration Completion Status";
			this.lblExportHistory.AutoSize = true;
			this.lblExportHistory.BackColor = Color.Transparent;
			this.lblExportHistory.Font = new Font("Microsoft Sans Serif", 9f, FontStyle.Regular, GraphicsUnit.Point, 0);
			this.lblExportHistory.Location = new Point(12, 168);
			this.lblExportHistory.Name = "lblExportHistory";
			this.lblExportHistory.Size = new Size(37, 14);
			this.lblExportHistory.TabIndex = 28;
			this.lblExportHistory.Text = "Logs :";
			OLVColumn[] columns = new OLVColumn[]
			{
				this.colFolderName,
				this.colUserName,
				this.colItemCount,
				this.colStatus
			};
			this.utmSummary.AllColumns.AddRange(columns);
			this.utmSummary.AllowColumnReorder = true;
			this.utmSummary.AllowDrop = true;
			this.utmSummary.BorderStyle = BorderStyle.FixedSingle;
			this.utmSummary.CellEditUseWholeCell = false;
			this.utmSummary.Columns.AddRange(columns);
			this.utmSummary.Cursor = Cursors.Default;
			this.utmSummary.FullRowSelect = true;
			this.utmSummary.GridLines = true;
			this.utmSummary.HeaderStyle = ColumnHeaderStyle.Nonclickable;
			this.utmSummary.HeaderUsesThemes = true;
			this.utmSummary.HeaderWordWrap = true;
			this.utmSummary.HideSelection = false;
			this.utmSummary.HighlightBackgroundColor = Color.Empty;
			this.utmSummary.HighlightForegroundColor = Color.Empty;
			this.utmSummary.IncludeColumnHeadersInCopy = true;
			this.utmSummary.Location = new Point(8, 185);
			this.utmSummary.Name = "utmSummary";
			this.utmSummary.SelectColumnsOnRightClickBehaviour = ObjectListView.ColumnSelectBehaviour.Submenu;
			this.utmSummary.ShowGroups = false;
			this.utmSummary.ShowImagesOnSubItems = true;
			this.utmSummary.Size = new Size(596, 247);
			this.utmSummary.TabIndex = 27;
			this.utmSummary.UseCompatibleStateImageBehavior = false;
			this.utmSummary.UseExplorerTheme = true;
			this.utmSummary.UseFiltering = true;
			this.utmSummary.View = View.Details;
			this.utmSummary.VirtualMode = true;
			this.colFolderName.AspectName = "folder_path";
			this.colFolderName.Text = "Folder Name";
			this.colFolderName.Width = 123;
			this.colUserName.AspectName = "mailbox_name";
			this.colUserName.FillsFreeSpace = true;
			this.colUserName.Text = "End User Name";
			this.colUserName.Width = 181;
			this.colItemCount.AspectName = "loaded_message_count";
			this.colItemCount.Text = "Item Count";
			this.colItemCount.Width = 150;
			this.colStatus.AspectName = "saved_message_count";
			this.colStatus.Text = "Export Status";
			this.colStatus.Width = 100;
			this.lblStatus.AutoSize = true;
			this.lblStatus.BackColor = Color.Transparent;
			this.lblStatus.Font = new Font("Microsoft Sans Serif", 10.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
			this.lblStatus.ForeColor = Color.Teal;
			this.lblStatus.Location = new Point(10, 513);
			this.lblStatus.Name = "lblStatus";
			this.lblStatus.Size = new Size(97, 17);
			this.lblStatus.TabIndex = 30;
			this.lblStatus.Text = "Export Status :";
			base.AutoScaleDimensions = new SizeF(6f, 13f);
			base.AutoScaleMode = AutoScaleMode.Font;
			this.BackColor = Color.Lavender;
			this.BackgroundImage = (Image)componentResourceManager.GetObject("$this.BackgroundImage");
			base.ClientSize = new Size(622, 554);
			base.Controls.Add(this.lblStatus);
			base.Controls.Add(this.lblExportHistory);
			base.Controls.Add(this.utmSummary);
			base.Controls.Add(this.label13);
			base.Controls.Add(this.selectDestinationType);
			base.Controls.Add(this.linkSelectExportFormat);
			base.Controls.Add(this.MigrationStatus);
			base.Controls.Add(this.MigrationPB);
			base.Controls.Add(this.txtSplitSize);
			base.Controls.Add(this.btnCancel);
			base.Controls.Add(this.chkSplit);
			base.Controls.Add(this.btnStart);
			base.Controls.Add(this.linkSelectFile);
			base.Controls.Add(this.groupBox1);
			// The format options beside the split box: a click sets the export mode its handler names.
			EventHandler[] formatOptions = { this.OnPstOptionChanged, this.OnLogOptionChanged, this.OnMsgOptionChanged, this.OnTextOptionChanged, this.OnVCardOptionChanged, this.OnHtmlOptionChanged, this.OnEmlxOptionChanged };
			string[] formatNames = { "PST", "Log", "MSG", "Text", "vCard", "HTML", "EMLX" };
			for (int option = 0; option < formatOptions.Length; option++)
			{
				RadioButton formatOption = new RadioButton { Text = formatNames[option], Location = new Point(190 + 60 * option, 144), Size = new Size(58, 20) };
				formatOption.Click += formatOptions[option];
				base.Controls.Add(formatOption);
			}
			base.FormBorderStyle = FormBorderStyle.FixedDialog;
			base.Icon = (Icon)componentResourceManager.GetObject("$this.Icon");
			base.MaximizeBox = false;
			base.MinimizeBox = false;
			base.Name = "NSFExportOption";
			base.SizeGripStyle = SizeGripStyle.Show;
			base.StartPosition = FormStartPosition.CenterParent;
			this.Text = "ObriDex";
			base.Load += new EventHandler(this.OnFormLoad);
			base.FormClosing += new FormClosingEventHandler(this.OnFormClosing);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			((ISupportInitialize)this.utmSummary).EndInit();
			base.ResumeLayout(false);
			base.PerformLayout();
		}

		private IContainer components;

		private TextBox txtDestinationFolder;

		private TextBox txtSplitSize;

		private CheckBox chkSplit;

		private GroupBox groupBox1;

		private LinkLabel linkSelectFile;

		private Button btnSelectFile;

		private Button btnStart;

		private Button btnCancel;

		private ProgressBar MigrationPB;

		private Label MigrationStatus;

		private FolderBrowserDialog folderBrowserDialog;

		private LinkLabel linkSelectExportFormat;

		private ComboBox selectDestinationType;

		private Label label13;

		private Label lblExportHistory;

		/// <summary>
		/// Each column reads the row property named by its AspectName: folder_path, mailbox_name,
		/// loaded_message_count or saved_message_count.
		/// </summary>
		private FastObjectListView utmSummary;

		private OLVColumn colFolderName;

		private OLVColumn colUserName;

		private OLVColumn colItemCount;

		private OLVColumn colStatus;

		private Label lblStatus;

		private string defaultText;

		private string currentPath;

		private Mime mime;

		private Thread exportThread;

		private ThreadStart exportThreadStart;

		private FolderInfo currentFolderInfo;

		private int itemCount;

		private string currentFolderName;

		private string userName;

		private int exportedCount;

		private int failedCount;

		private string logFilePath;

		private StreamWriter logWriter;

		private PersonalStorage personalStorage;

		public string demoContenetText;

		public string demoContenetHtml;

		private List<savingLogProgress> logProgressList;

		private savingLogProgress currentLogProgress;

		private TreeNode parentNode;

		private Product product;

		private TreeView treeViewControl;

		private string softwareAs;

		private NotesDatabase notesDatabase;

		private string tempFolderPath;

		private List<FolderList> nsfFolderList;

		private string destinationStoreName;

		private string outputformat;

		private int stopRequested;

		private string destinationFolder;

		private string outputFolder;

		private string pstFilePath;

		private string pstDisplayName;

		private int pstFileNumber;

		private long splitSizeBytes;

		private StreamWriter writer;
	}
}
