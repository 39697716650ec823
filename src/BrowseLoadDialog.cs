/*
 * A modal dialog that collects a source file path and a working folder before processing starts.
 * Callers read the public properties after it closes. Load resets CancelProcess to true and fills
 * the folder box with the system temp path. Only a Convert click with a chosen file sets
 * CancelProcess to false, so closing any other way reports a cancel.
 */
namespace ObriDex
{
	using System;
	using System.ComponentModel;
	using System.Drawing;
	using System.IO;
	using System.Windows.Forms;

	public class BrowseLoadDialog : Form
	{
		private IContainer components;

		private Label lblSourceFile;

		private Label lblTempFolder;

		private TextBox txtSourceFile;

		private TextBox txtTempFolder;

		private Button btnBrowseFile;

		private Button btnBrowseFolder;

		private Button btnConvert;

		private Button btnCancel;

		private Label lblNote;

		private CheckBox chkPredefinedFolders;

		public Product pd { get; set; }

		public bool CancelProcess { get; set; }

		public string EDBFilePath { get; set; }

		public string OSTFilePath { get; set; }

		public string PSTFilePath { get; set; }

		public string NSFFilePath { get; set; }

		public string MBOXFolderPath { get; set; }

		public string EMLFolderPath { get; set; }

		public string MSGFolderPath { get; set; }

		public bool showpredefinefolder { get; set; }

		public string EDBSTMPath { get; set; }

		public string TempFolderPath { get; set; }

		public string FileRecoveryType { get; set; }

		public bool advanceRecovery { get; set; }

		public BrowseLoadDialog()
		{
			InitializeComponent();
			// Load later sets this to true, so the constructor value only lasts until the form is
			// shown.
			advanceRecovery = false;
			FileRecoveryType = "";
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			ComponentResourceManager resources = new ComponentResourceManager(typeof(BrowseLoadDialog));
			lblSourceFile = new Label();
			lblTempFolder = new Label();
			txtSourceFile = new TextBox();
			txtTempFolder = new TextBox();
			lblNote = new Label();
			btnCancel = new Button();
			btnBrowseFile = new Button();
			btnBrowseFolder = new Button();
			btnConvert = new Button();
			chkPredefinedFolders = new CheckBox();
			SuspendLayout();
			lblSourceFile.AutoSize = true;
			lblSourceFile.BackColor = Color.Transparent;
			lblSourceFile.Font = new Font("", 13.25f, FontStyle.Regular, GraphicsUnit.Pixel, 0);
			lblSourceFile.Location = new Point(17, 26);
			lblSourceFile.Name = "lblSourceFile";
			lblSourceFile.Size = new Size(171, 17);
			lblSourceFile.TabIndex = 0;
			lblSourceFile.Text = "";
			lblTempFolder.AutoSize = true;
			lblTempFolder.BackColor = Color.Transparent;
			lblTempFolder.Font = new Font("", 13.25f, FontStyle.Regular, GraphicsUnit.Pixel, 0);
			lblTempFolder.Location = new Point(13, 108);
			lblTempFolder.Name = "lblTempFolder";
			lblTempFolder.Size = new Size(152, 17);
			lblTempFolder.TabIndex = 2;
			lblTempFolder.Text = "";
			txtSourceFile.Enabled = false;
			txtSourceFile.Location = new Point(16, 53);
			txtSourceFile.Multiline = true;
			txtSourceFile.Name = "txtSourceFile";
			txtSourceFile.Size = new Size(418, 26);
			txtSourceFile.TabIndex = 3;
			txtTempFolder.Enabled = false;
			txtTempFolder.Location = new Point(16, 129);
			txtTempFolder.Multiline = true;
			txtTempFolder.Name = "txtTempFolder";
			txtTempFolder.Size = new Size(418, 26);
			txtTempFolder.TabIndex = 5;
			lblNote.AutoSize = true;
			lblNote.BackColor = Color.Transparent;
			lblNote.Font = new Font("", 12.25f, FontStyle.Regular, GraphicsUnit.Pixel, 0);
			lblNote.ForeColor = Color.Olive;
			lblNote.Location = new Point(13, 158);
			lblNote.Name = "lblNote";
			lblNote.Size = new Size(219, 16);
			lblNote.TabIndex = 13;
			lblNote.Text = "";
			btnCancel.BackColor = SystemColors.ControlLight;
			btnCancel.Font = new Font("", 11.25f, FontStyle.Bold, GraphicsUnit.Pixel, 0);
			btnCancel.Location = new Point(287, 192);
			btnCancel.Name = "btnCancel";
			btnCancel.Size = new Size(96, 37);
			btnCancel.TabIndex = 10;
			btnCancel.Text = "";
			btnCancel.TextImageRelation = TextImageRelation.ImageBeforeText;
			btnCancel.UseVisualStyleBackColor = false;
			btnCancel.Click += btnCancel_Click;
			btnBrowseFile.Image = Properties.Resources.Browse;
			btnBrowseFile.Location = new Point(440, 51);
			btnBrowseFile.Name = "btnBrowseFile";
			btnBrowseFile.Size = new Size(105, 30);
			btnBrowseFile.TabIndex = 6;
			btnBrowseFile.Text = "";
			btnBrowseFile.TextImageRelation = TextImageRelation.ImageBeforeText;
			btnBrowseFile.UseVisualStyleBackColor = true;
			btnBrowseFile.Click += btnBrowseFile_Click;
			btnBrowseFolder.Image = Properties.Resources.Browse;
			btnBrowseFolder.Location = new Point(440, 129);
			btnBrowseFolder.Name = "btnBrowseFolder";
			btnBrowseFolder.Size = new Size(105, 30);
			btnBrowseFolder.TabIndex = 8;
			btnBrowseFolder.Text = "";
			btnBrowseFolder.TextImageRelation = TextImageRelation.ImageBeforeText;
			btnBrowseFolder.UseVisualStyleBackColor = true;
			btnBrowseFolder.Click += btnBrowseFolder_Click;
			btnConvert.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			btnConvert.BackColor = Color.Transparent;
			btnConvert.BackgroundImageLayout = ImageLayout.None;
			btnConvert.FlatStyle = FlatStyle.Flat;
			btnConvert.Font = new Font("", 11.25f, FontStyle.Bold, GraphicsUnit.Pixel, 0);
			btnConvert.Image = (Image)resources.GetObject("btnConvert.Image");
			btnConvert.ImageAlign = ContentAlignment.MiddleLeft;
			btnConvert.Location = new Point(139, 192);
			btnConvert.Name = "btnConvert";
			btnConvert.Size = new Size(142, 35);
			btnConvert.TabIndex = 9;
			btnConvert.Text = "";
			btnConvert.TextImageRelation = TextImageRelation.ImageBeforeText;
			btnConvert.UseVisualStyleBackColor = false;
			btnConvert.Click += btnConvert_Click;
			chkPredefinedFolders.AutoSize = true;
			chkPredefinedFolders.Location = new Point(16, 85);
			chkPredefinedFolders.Name = "chkPredefinedFolders";
			chkPredefinedFolders.Size = new Size(133, 17);
			chkPredefinedFolders.TabIndex = 54;
			chkPredefinedFolders.Text = "";
			chkPredefinedFolders.UseVisualStyleBackColor = true;
			AutoScaleDimensions = new SizeF(6f, 13f);
			AutoScaleMode = AutoScaleMode.Font;
			BackColor = SystemColors.Control;
			ClientSize = new Size(558, 246);
			Controls.Add(chkPredefinedFolders);
			Controls.Add(lblSourceFile);
			Controls.Add(btnBrowseFile);
			Controls.Add(lblNote);
			Controls.Add(txtSourceFile);
			Controls.Add(btnBrowseFolder);
			Controls.Add(txtTempFolder);
			Controls.Add(btnCancel);
			Controls.Add(lblTempFolder);
			Controls.Add(btnConvert);
			FormBorderStyle = FormBorderStyle.FixedSingle;
			Icon = (Icon)resources.GetObject("$this.Icon");
			MaximizeBox = false;
			MinimizeBox = false;
			Name = "BrowseLoadDialog";
			ShowInTaskbar = false;
			SizeGripStyle = SizeGripStyle.Show;
			StartPosition = FormStartPosition.CenterParent;
			Text = "";
			Load += BrowseLoadDialog_Load;
			ResumeLayout(false);
			PerformLayout();
		}

		private void btnCancel_Click(object sender, EventArgs e)
		{
			CancelProcess = true;
			Close();
		}

		private void btnBrowseFile_Click(object sender, EventArgs e)
		{
			OpenFileDialog openFileDialog = new OpenFileDialog();
			openFileDialog.Filter = "";
			openFileDialog.Title = "";
			if (openFileDialog.ShowDialog() == DialogResult.OK)
			{
				NSFFilePath = openFileDialog.FileName;
				txtSourceFile.Text = NSFFilePath;
			}
		}

		private void btnBrowseFolder_Click(object sender, EventArgs e)
		{
			FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog();
			if (folderBrowserDialog.ShowDialog() == DialogResult.OK)
			{
				// A separator is appended, so picking C:\Work stores C:\Work\ in the same
				// trailing-separator form that Path.GetTempPath returns.
				TempFolderPath = folderBrowserDialog.SelectedPath + Path.DirectorySeparatorChar;
				txtTempFolder.Text = TempFolderPath;
			}
		}

		private void BrowseLoadDialog_Load(object sender, EventArgs e)
		{
			CancelProcess = true;
			EDBFilePath = "";
			EDBSTMPath = "";
			TempFolderPath = "";
			// This default is used unless the user browses for another folder.
			TempFolderPath = Path.GetTempPath();
			txtTempFolder.Text = TempFolderPath;
			FileRecoveryType = "";
			advanceRecovery = true;
			lblSourceFile.Text = "";
		}

		private void btnConvert_Click(object sender, EventArgs e)
		{
			// The checkbox is read only here, so showpredefinefolder keeps its earlier value if
			// the dialog is cancelled.
			if (chkPredefinedFolders.Checked)
			{
				showpredefinefolder = true;
			}
			else
			{
				showpredefinefolder = false;
			}
			// Only the browse button sets NSFFilePath, so Convert is refused until a file is
			// chosen. pd must be set beforehand because its title is used here.
			if (NSFFilePath == "" || NSFFilePath == null)
			{
				MessageBox.Show("", pd.pd_title);
				return;
			}
			CancelProcess = false;
			Close();
		}
	}
}
