using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Security.Cryptography;
using System.Windows.Forms;
using Aspose.Email;
using Microsoft.Exchange.WebServices.Data;
using Microsoft.Win32;
using LoadDialogs;

namespace ObriDex
{
    public partial class ObriDex : Form
    {
        /// <summary>
        /// Closing the main form's menu ends the whole application, not just this window;
        /// mnExit_Click does the same.
        /// </summary>
        void menuItem1_Click(object sender, EventArgs e)
        {
            Application.Exit();
        }

        void mnExit_Click(object sender, EventArgs e)
        {
            Application.Exit();
        }

        /// <summary>
        /// The source dialog gets the product details, license and edition before it is shown, so
        /// it can act on the current activation state.
        /// </summary>
        void OpenFile_Click(object sender, EventArgs e)
        {
            
            SelectSourceDialog frm = new SelectSourceDialog();
            frm.StartPosition = FormStartPosition.CenterParent;
            frm.setProductDetails(pd);
            frm.SetLicense(LC);
            frm.SetSoftware(SoftwareAs);
            frm.FormClosed += delegate(object sender1, FormClosedEventArgs arg)
            {};
            frm.ShowDialog();

        }

        void UpgradeBuyToolStripMenuItem_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Nothing is exported until a database has been loaded and its folder tree built.
        /// </summary>
        void Convertbut_Click(object sender, EventArgs e)
        {
            if (NSFtreeView.Nodes.Count == 0)
            {
                return;
            }
            ExportNSFOptions frm = new ExportNSFOptions();
            frm.Owner = this;
            frm.database = db;
            frm.tempPath = treePath;
            frm.treeView = NSFtreeView;
            frm.NSFFolderList = NSFFolderList;
            frm.SoftwareAs = SoftwareAs;
            frm.ParentNode = ParentNode;
            frm.pd = pd;
            // The destination store is named after the source file without its extension, e.g.
            // "C:\mail\archive.nsf" gives "archive".
            frm.DestinationStoreName = Path.GetFileNameWithoutExtension(NSFFilepath);
            frm.StartPosition = FormStartPosition.CenterScreen;
            frm.FormClosed += delegate(object sender1, FormClosedEventArgs arg)
            {};
            frm.ShowDialog();
        }

        void EmailASupport_Click(object sender, EventArgs e)
        {
            Process.Start(pd.pd_support_url);
        }

        void OpenHelpInBrowser_Click(object sender, EventArgs e)
        {
            Process.Start(pd.pd_helpurl);
        }

        void VisitPriraTraWebpage_Click(object sender, EventArgs e)
        {
            Process.Start(pd.pd_buyurl);
        }

        void AboutPriraTraInBrowser_Click(object sender, EventArgs e)
        {
            Process.Start(pd.pd_about_url);
        }

        

        /// <summary>
        /// The toolbar button reuses the open-file handler; OpenNSF_Click is called with null
        /// sender and args, so it must not rely on either.
        /// </summary>
        void ConvertbutLook_Click(object sender, EventArgs e)
        {
            OpenNSF_Click(null, null);
        }

        void ConvertMenuItem_Click(object sender, EventArgs e)
        {
            Convertbut_Click(null, null);
        }

        void ActivateButton_Click(object sender, EventArgs e)
        {

            ActivateSoftware frm = new ActivateSoftware();
            frm.StartPosition = FormStartPosition.CenterParent;
            frm.pd = pd;
            frm.lc = LC;
            frm.FormClosed += delegate(object sender1, FormClosedEventArgs arg)
            {};
           frm.ShowDialog();
        }

        /// <summary>
        /// Uploads to the cloud mailbox. Any exception while building or showing the dialog is
        /// swallowed, so a failure here shows the user nothing.
        /// </summary>
        void Convertbut35_Click(object sender, EventArgs e)
        {

            if (NSFtreeView.Nodes.Count == 0)
            {
                return;
            }
            try
            {


                ExportToOffice365 frm = new ExportToOffice365();
                frm.Owner = this;
                frm.database = db;
                frm.tempPath = treePath;
                frm.treeView = NSFtreeView;
                frm.NSFFolderList = NSFFolderList;
                // A license whose Plan is "3.5" still opens the upload dialog, but only as DEMO,
                // after a warning. With no license object the current edition is passed through
                // unchanged.
                if (LC != null)
                {
                    if (LC.Plan == "3.5")
                    {
                        MessageBox.Show("License not valid for this version!", pd.pd_title);
                        frm.SoftwareAs = "DEMO";
                    }
                    else
                    {
                        frm.SoftwareAs = SoftwareAs;
                    }
                }
                else
                {
                    frm.SoftwareAs = SoftwareAs;
                }
                // The upload always targets this fixed Office 365 Exchange Web Services host.
                frm.SERVER = "outlook.office365.com";
                frm.ParentNode = ParentNode;
                frm.DestinationStoreName = Path.GetFileNameWithoutExtension(NSFFilepath);
                frm.StartPosition = FormStartPosition.CenterScreen;
                frm.FormClosed += delegate(object sender1, FormClosedEventArgs arg)
                {
                };
                frm.ShowDialog();
            }
            catch { }
        }

        /// <summary>
        /// Only shown in DEMO mode; licensed copies skip it silently.
        /// </summary>
        void ShowEvaluationDialog()
        {
            if (SoftwareAs == "DEMO")
            {
                EvaluationsDlg frm = new EvaluationsDlg();
                frm.Owner = this;
                frm.pd = pd;
                frm.StartPosition = FormStartPosition.CenterParent;
                frm.FormClosed += delegate(object sender1, FormClosedEventArgs arg)
                {};
                frm.ShowDialog();
            }
        }

        /// <summary>
        /// Sets the edition string ("LIC" or "DEMO") that the other dialogs read, and puts it in
        /// the title bar. Call it before any handler that passes SoftwareAs on.
        /// </summary>
        void Set_Software_Name()
        {
            if (isVersionIndependent())
            {
                try
                {
                    PdName = pd.pd_title;
                    SoftwareAs = "LIC";
                    this.Text = PdName + " ~ Version " + pd.pd_version;
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, pd.pd_title);
                }
            }
            else
            {
                try
                {
                    SoftwareAs = "DEMO";
                    PdName = pd.pd_title;
                    this.Text = PdName + " [DEMO] ~ Version " + pd.pd_version;
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, pd.pd_title);
                }
            }
        }
    }
}
