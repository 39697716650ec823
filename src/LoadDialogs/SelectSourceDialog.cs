/*
 * Shows five source options, a path box and Browse, OK and Cancel buttons in a fixed dialog.
 * Browse opens a file picker or a folder picker, depending on the checked option. OK copies the
 * checked type code and the typed path into SourceType and SourcePath, clears CancelProcess and
 * closes. It stays open instead when a source other than Notes has no path. The product, licence
 * and software name come in through setter methods, and the product's title is used as the caption
 * of message boxes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ObriDex;

namespace LoadDialogs
{
    /// <summary>
    /// Asks which kind of source to open (a Notes database, an EML folder, an MBOX file, an MSG
    /// folder or a PST file) and, except for a Notes database, its path. The choice is read from
    /// SourceType and SourcePath once the dialog closes with CancelProcess false.
    /// </summary>
    public class SelectSourceDialog : Form
    {
        /// <summary>
        /// Each option stores one of these codes in its Tag, and SourceType only ever takes one of
        /// them.
        /// </summary>
        public const string NSF = "NSF", EML = "EML", MBOX = "MBOX", MSG = "MSG", PST = "PST";

        private readonly RadioButton[] options;
        private readonly TextBox txtPath = new TextBox();
        private Product pd;
        private Lisense lc;
        private string softwareAs;

        public string SourceType { get; set; }

        public string SourcePath { get; set; }

        public bool CancelProcess { get; set; }

        public SelectSourceDialog()
        {
            // Starts true, so closing by Cancel, Escape or the title bar reports a cancel; only an
            // accepted OK sets it false.
            CancelProcess = true;
            Text = "Open";
            ClientSize = new Size(420, 230);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            string[] types = { NSF, EML, MBOX, MSG, PST };
            string[] texts = { "Lotus Notes database", "EML folder", "MBOX file", "MSG folder", "PST file" };
            options = new RadioButton[types.Length];
            for (int i = 0; i < types.Length; i++)
            {
                // Options stack 26 pixels apart from y = 12, so the fifth sits at 12 + 26 × 4 =
                // 116, above the path box at 150. The Notes option starts checked.
                options[i] = new RadioButton { Text = texts[i], Tag = types[i], Location = new Point(16, 12 + 26 * i), Width = 250, Checked = i == 0 };
                Controls.Add(options[i]);
            }
            txtPath.SetBounds(16, 150, 300, 22);
            Button btnBrowse = new Button { Text = "Browse", Location = new Point(324, 149) };
            Button btnOk = new Button { Text = "OK", Location = new Point(224, 190) };
            Button btnCancel = new Button { Text = "Cancel", Location = new Point(324, 190) };
            btnBrowse.Click += btnBrowse_Click;
            btnOk.Click += btnOk_Click;
            btnCancel.Click += delegate { Close(); };
            Controls.AddRange(new Control[] { txtPath, btnBrowse, btnOk, btnCancel });
            AcceptButton = btnOk;
            CancelButton = btnCancel;
        }

        public void setProductDetails(Product product)
        {
            // The stored product supplies the caption of the missing-path message.
            pd = product;
        }

        public void SetLicense(Lisense license)
        {
            lc = license;
        }

        public void SetSoftware(string software)
        {
            softwareAs = software;
        }

        private string SelectedType()
        {
            foreach (RadioButton option in options)
            {
                if (option.Checked)
                {
                    return (string)option.Tag;
                }
            }
            // Reached only when no option is checked, and then a Notes database is assumed.
            return NSF;
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            string type = SelectedType();
            // MBOX and PST sources are single files; every other type, Notes included, gets a
            // folder picker.
            if (type == MBOX || type == PST)
            {
                OpenFileDialog openFileDialog = new OpenFileDialog();
                if (openFileDialog.ShowDialog() == DialogResult.OK)
                {
                    txtPath.Text = openFileDialog.FileName;
                }
            }
            else
            {
                FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog();
                if (folderBrowserDialog.ShowDialog() == DialogResult.OK)
                {
                    txtPath.Text = folderBrowserDialog.SelectedPath;
                }
            }
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            SourceType = SelectedType();
            SourcePath = txtPath.Text;
            // A Notes database is chosen in the NSF open dialog that follows; every other source
            // needs its path here.
            if (SourceType != NSF && SourcePath == "")
            {
                MessageBox.Show("Choose the folder or file to open.", pd != null ? pd.pd_title : "");
                // Returning without closing keeps the dialog open, so the user can add the path
                // and press OK again.
                return;
            }
            CancelProcess = false;
            Close();
        }
    }
}
