/*
 * Decides whether a stored license is active by reading values from a per-user registry key,
 * decrypting and decompressing the license text, and comparing its signature with an MD5 digest
 * rebuilt from the license fields. Along the way it fills the shared product object from product
 * XML. That XML comes from the registry cache, or else from a download, or else from built-in
 * text, and SaveProductInfo writes it back. The read and both save methods use the same key path.
 * The rest opens a mail file: a dialog collects the path and options, then a background worker
 * fills the folder tree and marshals control updates to the UI thread.
 */
using System;
using System.IO;
using System.Net;
using System.Windows.Forms;
using System.Linq;
using System.Management;
using System.Security.Cryptography;
using System.Text;
using System.Xml.Linq;
using Microsoft.Win32;
using System.ComponentModel;
using BrightIdeasSoftware;
using qDx5nZQrl3oSyQkEEo;

namespace ObriDex
{
    public partial class ObriDex : System.Windows.Forms.Form
    {

        /// <summary>
        /// Returns true only when the license text decodes, its status equals the expected active
        /// value, and the stored signature matches the recomputed one. Every other path returns
        /// false, including a missing registry key. The missing-key path still loads product
        /// details, so titles and links are available without a license.
        /// </summary>
        private bool IsLicenseActive()
        {
            string xml = "";
            string productXml = "";

            ManagementObjectSearcher ObjDisk = new ManagementObjectSearcher(PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(17440));

            foreach (ManagementObject sys in ObjDisk.Get())
            {
                string serial = sys[PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(17502)].ToString();
            }


            string keyPath = Svv7M8j8Ss;
            // OpenSubKey returns null when the key does not exist, which is the first-run case
            // handled below; opening for read creates nothing.
            RegistryKey licenseKey = Registry.CurrentUser.OpenSubKey(keyPath);

            // Check the license data from registry   
            if (licenseKey == null)
            {
                // productXml was just initialised to empty, so on this path the product details
                // are always fetched.
                if (productXml == "")
                {
                    string productUrl = PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(17530) + zUt7KuoPsH;
                    byte[] data = null;
                    // Any download error is swallowed, leaving data null so the built-in fallback
                    // text is used instead of failing the check.
                    try
                    {
                        using (WebClient client = new WebClient())
                        {
                            data = client.DownloadData(productUrl);

                        }
                    }
                    catch { }


                    if (data != null)
                    {
                        // Decodes the downloaded bytes with a named encoding rather than the
                        // system default.
                        productXml = Encoding.GetEncoding(PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(17652)).GetString(data);
                    }
                    else
                    {
                        // Fallback product XML is assembled from fixed string pieces when no
                        // download succeeded.
                        productXml = PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(17680);
                        productXml += PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(17778);
                        productXml += PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(17802);
                        productXml += PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(17936);
                        productXml += PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(18008);
                        productXml += PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(18100);
                        productXml += PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(18218);
                        productXml += PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(18280);
                        productXml += PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(18388);
                        productXml += PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(18482);
                        productXml += PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(18588);
                        productXml += PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(18700);
                        productXml += PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(18828);
                        productXml += PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(18948);
                        productXml += PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(19076);
                        productXml += PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(19194);
                    }

                    // Caching the product XML creates the registry key through CreateSubKey, so
                    // the next call takes the registry path below even though no license value
                    // exists yet.
                    SaveProductInfo(productXml);

                }

                if (productXml != "")
                {
                    try
                    {
                        // A parse error, or a missing child element (Element returns null, so
                        // .Value throws), lands in the empty catch; fields assigned before the
                        // failure keep their new values.
                        XDocument doc = XDocument.Parse(productXml);

                        if (doc != null)
                        {
                            // Read product details
                            foreach (XElement element in doc.Elements(PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(19218)))
                            {
                                product.pd_title = element.Element(PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(19236)).Value.ToString();
                                product.pd_version = element.Element(PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(19256)).Value.ToString();
                                product.pd_buyurl = element.Element(PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(19280)).Value.ToString();
                                product.pd_sales = element.Element(PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(19302)).Value.ToString();
                                product.pd_support = element.Element(PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(19322)).Value.ToString();
                                product.pd_helpurl = element.Element(PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(19346)).Value.ToString();
                                product.pd_support_url = element.Element(PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(19370)).Value.ToString();
                                product.pd_about_url = element.Element(PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(19402)).Value.ToString();
                                product.pd_contact_url = element.Element(PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(19430)).Value.ToString();
                                product.pd_demo_url = element.Element(PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(19462)).Value.ToString();

                            }
                        }

                    }
                    catch { }
                }


                // Without the registry key there is no license data, so the result is false
                // whatever product info was loaded.
                return false;
            }

            // Registry object
            string[] licenseKey_valueNames = licenseKey.GetValueNames();
            // Scans every value of the key and picks two by name: the license text and the cached
            // product XML. Other values are ignored, and a missing one leaves its field unchanged.
            foreach (string valueName in licenseKey_valueNames)
            {
                object value = licenseKey.GetValue(valueName);

                if (valueName == PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(19488))
                {
                    // this.licenseKey is the form's field, not the local RegistryKey variable of
                    // the same name.
                    this.licenseKey = value.ToString();
                }

                if (valueName == PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(19504))
                {
                    productXml = value.ToString();
                }
            }


            try
            {
                xml = this.licenseKey;
                // The stored text is decrypted first, then decompressed. If either step throws,
                // xml keeps the raw stored string assigned just above, which normally fails to
                // parse later and yields false. If the field is null, xml is null.
                xml = ExportNSFOptions.DecompressString(ExportNSFOptions.DecryptString(xml));
            }
            catch
            {

            }

            // Same fetch-or-fallback as the first-run path, taken only when the registry held no
            // cached product XML.
            if (productXml == "")
            {
                string productUrl = PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(17530) + zUt7KuoPsH;
                byte[] data = null;
                try
                {
                    using (WebClient client = new WebClient())
                    {
                        data = client.DownloadData(productUrl);

                    }
                }
                catch { }


                if (data != null)
                {
                    productXml = Encoding.GetEncoding(PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(17652)).GetString(data);
                }
                else
                {
                    productXml = PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(17680);
                    productXml += PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(17778);
                    productXml += PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(17802);
                    productXml += PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(17936);
                    productXml += PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(18008);
                    productXml += PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(18100);
                    productXml += PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(18218);
                    productXml += PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(18280);
                    productXml += PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(18388);
                    productXml += PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(18482);
                    productXml += PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(18588);
                    productXml += PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(18700);
                    productXml += PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(18828);
                    productXml += PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(18948);
                    productXml += PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(19076);
                    productXml += PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(19194);
                }

                SaveProductInfo(productXml);

            }

            if (productXml != "")
            {
                try
                {
                    XDocument doc = XDocument.Parse(productXml);

                    if (doc != null)
                    {
                        // Read product details
                        foreach (XElement element in doc.Elements(PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(19218)))
                        {
                            product.pd_title = element.Element(PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(19236)).Value.ToString();
                            product.pd_version = element.Element(PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(19256)).Value.ToString();
                            product.pd_buyurl = element.Element(PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(19280)).Value.ToString();
                            product.pd_sales = element.Element(PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(19302)).Value.ToString();
                            product.pd_support = element.Element(PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(19322)).Value.ToString();
                            product.pd_helpurl = element.Element(PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(19346)).Value.ToString();
                            product.pd_support_url = element.Element(PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(19370)).Value.ToString();
                            product.pd_about_url = element.Element(PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(19402)).Value.ToString();
                            product.pd_contact_url = element.Element(PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(19430)).Value.ToString();
                            product.pd_demo_url = element.Element(PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(19462)).Value.ToString();

                        }
                    }

                }
                catch { }
            }

            // An empty xml means no license. A null xml passes this test, but the null check below
            // skips parsing, so signatureValid stays false.
            if (xml != "")
            {
                bool signatureValid = false;
                if (xml != null)
                {
                    // Read Lic from local
                    try
                    {
                        XDocument doc = XDocument.Parse(xml);

                        string expectedSignature = "";
                        if (doc != null)
                        {
                            // Unlike the product loop, this iterates the root's children, so
                            // several license elements can match; the license fields keep the
                            // values of the last one.
                            foreach (XElement element in doc.Root.Elements(PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(19530)))
                            {
                                this.license.Product = element.Element(PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(19548)).Value.ToString();
                                this.license.Plan = element.Element(PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(19566)).Value.ToString();
                                this.license.email_id = element.Element(PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(19578)).Value.ToString();
                                this.license.machine_id = element.Element(PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(19598)).Value.ToString();
                                this.license.serial_no = element.Element(PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(19622)).Value.ToString();
                                this.license.start_date = element.Element(PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(19644)).Value.ToString();
                                this.license.expire_date = element.Element(PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(19668)).Value.ToString();
                                this.license.STATUS = element.Element(PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(19694)).Value.ToString();
                                this.license.signature = element.Element(PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(19710)).Value.ToString();


                                // The signature input is a fixed marker, then product, serial,
                                // start date and expiry date, then the marker again. Plan, email,
                                // machine id and status are not part of it. For example, with
                                // product "A", serial "1", start "x" and expiry "y", the string is
                                // lowercased, hashed to 32 hex characters, and then uppercased.
                                expectedSignature = PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(19732) + this.license.Product + this.license.serial_no +
                                this.license.start_date + this.license.expire_date + PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(19732);

                                expectedSignature = expectedSignature.ToLower();
                                expectedSignature = GetMd5Hex(expectedSignature);
                                expectedSignature = expectedSignature.ToUpper();

                                if (license.STATUS == PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(19738))
                                {
                                    // Ordinal comparison is case-sensitive, so the stored
                                    // signature must be uppercase hex to match the upper-cased
                                    // digest.
                                    signatureValid = string.Equals(license.signature, expectedSignature, StringComparison.Ordinal);
                                }

                            }
                        }

                    }
                    catch
                    {

                    }
                }

                {
                    // Both conditions are needed: the last-read status must be active and a
                    // signature comparison must have succeeded.
                    if (license.STATUS == PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(19738) && signatureValid)
                    {
                        return true;
                    }


                    return false;
                }

            }

            return false;

        }

        /// <summary>
        /// Hashes the input bytes from Encoding.Default, the ANSI code page on .NET Framework, so
        /// non-ASCII text can hash differently under different system locales. Each of the 16
        /// digest bytes is appended with a fixed format string.
        /// </summary>
        private string GetMd5Hex(string input)
        {
            HashAlgorithm md5 = MD5.Create();
            var hash = md5.ComputeHash(Encoding.Default.GetBytes(input));
            var sb = new StringBuilder();

            for (int i = 0; i < hash.Length; i++)
            {
                sb.Append(hash[i].ToString(PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(19754)));
            }
            return sb.ToString();
        }

        /// <summary>
        /// CreateSubKey opens the key under HKCU or creates it. The value is written as a registry
        /// string under the name IsLicenseActive reads back as cached product XML.
        /// </summary>
        private void SaveProductInfo(string value)
        {
            string keyPath = Svv7M8j8Ss;
            RegistryKey key = Registry.CurrentUser.CreateSubKey(keyPath);
            key.SetValue(PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(19504), value, RegistryValueKind.String);
        }
        /// <summary>
        /// Stores the text that IsLicenseActive later decrypts and then decompresses, so the value
        /// must already be in that encoded form.
        /// </summary>
        private void SaveLicenseData(string value)
        {
            string keyPath = Svv7M8j8Ss;
            RegistryKey key = Registry.CurrentUser.CreateSubKey(keyPath);
            key.SetValue(PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(19488), value, RegistryValueKind.String);
        }

        /// <summary>
        /// AutoResizeColumns first sizes every column to its content, then the first six are
        /// overridden with shares of the width. For example, width 900 gives unit 60, so widths are
        /// 60, 60, 60, 240, 240, 240, summing to 900. Below 15 pixels the division gives 0, so unit
        /// becomes 1. The view needs at least six columns.
        /// </summary>
        private void ResizeColumns(FastObjectListView listView)
        {
            listView.AutoResizeColumns(ColumnHeaderAutoResizeStyle.ColumnContent);
            int unit = listView.Width / 15 == 0 ? 1 : listView.Width / 15;

            listView.Columns[0].Width = unit;
            listView.Columns[1].Width = unit;
            listView.Columns[2].Width = unit;
            listView.Columns[3].Width = unit * 4;
            listView.Columns[4].Width = unit * 4;
            listView.Columns[5].Width = unit * 4;
        }

        /// <summary>
        /// Loading starts from the dialog's FormClosed handler, and only when the dialog was not
        /// cancelled.
        /// </summary>
        private void OpenNSF_Click(object sender, EventArgs e)
        {
            BrowseLoadDialog frm = new BrowseLoadDialog();
            frm.Owner = this;
            frm.pd = product;
            frm.StartPosition = FormStartPosition.CenterScreen;

            frm.FormClosed += delegate (object closedSender, FormClosedEventArgs args)
            {
                if (frm.CancelProcess)
                {
                    return;
                }
                // The old source is cleared before the new path, temp folder and folder option are
                // stored, because the worker reads these fields. RunWorkerAsync throws
                // InvalidOperationException if the worker is still busy.
                ClearSource(LoadDialogs.SelectSourceDialog.NSF);
                mailFile = frm.NSFFilePath;
                tempPath = frm.TempFolderPath;
                showPredefinedFolders = frm.showpredefinefolder;
                readWorker.RunWorkerAsync();
            };

            // ShowDialog blocks until the dialog closes; the FormClosed handler runs before it
            // returns.
            frm.ShowDialog();
        }


        /// <summary>
        /// Runs on the worker thread. Each UI change goes through Invoke when required, or runs
        /// inline with the same statements otherwise. Invoke is synchronous, so nsfNode is set
        /// before LoadNsfViews uses it.
        /// </summary>
        private void LoadWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            MethodInvoker disableTree = delegate
            {
                isLoaded = false;
                folderTree.Enabled = false;
                this.Status_Progress_Bar.Visible = true;
            };

            if (folderTree.InvokeRequired)
            {
                folderTree.Invoke(disableTree);
            }
            else
            {
                isLoaded = false;
                folderTree.Enabled = false;
                this.Status_Progress_Bar.Visible = true;
            }


            TreeNode nsfNode = null;
            // If the file does not exist, loading is skipped, but the tree is still re-enabled and
            // the final message still shows.
            if (File.Exists(mailFile))
            {
                MethodInvoker addRootNode = delegate
                {
                    nsfNode = folderTree.Nodes.Add(mailFile);
                    nsfNode.Checked = true;
                    rootNode = nsfNode;
                };

                if (folderTree.InvokeRequired)
                {
                    folderTree.Invoke(addRootNode);
                }
                else
                {
                    nsfNode = folderTree.Nodes.Add(mailFile);
                    nsfNode.Checked = true;
                    rootNode = nsfNode;
                }


                try
                {
                    // SetEmailLicense runs before the views load. Any exception from either call
                    // is shown in a message box, and the tree is re-enabled afterwards.
                    SetEmailLicense();              

                    LoadNsfViews(mailFile, nsfNode);

                }
                catch (Exception ex)
                {
                   MessageBox.Show(ex.Message);
                }
            }

            MethodInvoker enableTree = delegate
            {
                folderTree.Enabled = true;
                this.Status_Progress_Bar.Value = 0;
                this.statusLabel.Text = "";
                isLoaded = true;
            };

            if (folderTree.InvokeRequired)
            {
                folderTree.Invoke(enableTree);
            }
            else
            {
                folderTree.Enabled = true;
                this.Status_Progress_Bar.Value = 0;
                this.statusLabel.Text = "";
                isLoaded = true;
            }

            // The message box uses the product title as its caption and appears after every run,
            // including when nothing was loaded.
            MessageBox.Show(PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(19762), product.pd_title);
        }
    }
}
