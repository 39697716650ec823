using System;
using System.IO;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Reflection;
using System.Resources;
using System.Runtime.Remoting;
using Microsoft.Win32;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Security;
using System.Reflection.Emit;

namespace ObriDex
{
	public partial class ObriDex : System.Windows.Forms.Form
	{
		private void ShowItemPreview( MailLinkList e )
		{
            int i = 0;
            MailLinkList j6_Node;
            String szType = "";
            String szTemp = "";
            String _body = "";
            String _plainbody = "";

            if (treeView1.InvokeRequired)
                treeView1.Invoke(new MethodInvoker(delegate { listAttachments_ribbon.Items.Clear(); }));
            else
                listAttachments_ribbon.Items.Clear();

            if (e != null)
                i = System.Convert.ToInt32(e.szNo);
            if (i > 0)
            {
                j6_Node = (MailLinkList) mailLinkList[i - 1];
                szType = j6_Node.szTYPE;
                if (szType == qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(22764) || szType == qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(17176))
                {
                    try
                    {
                        if (j6_Node.List_Attachment.Count > 0)
                        {
                            attachmentList = j6_Node.List_Attachment;
                            foreach (AttachmentList _attachmentList in attachmentList)
                            {
                                //https://stackoverflow.com/questions/24056139/invokerequired-error-and-mechanism-to-read-data-using-api-tcp
                                if (treeView1.InvokeRequired)
                                    treeView1.Invoke(new MethodInvoker(delegate
                                        {
                                            listAttachments_ribbon.Items.Add(_attachmentList.fileName, iconListManager.AddFileIcon(_attachmentList.filepath));

                                        }));
                                else
                                    listAttachments_ribbon.Items.Add(_attachmentList.fileName, iconListManager.AddFileIcon(_attachmentList.filepath));

                            }
                        }
                    }
                    catch (Exception) { }
                    textBox1.Text = j6_Node.szFrom;
                    textBox2.Text = j6_Node.szSubject;
                    textBox3.Text = j6_Node.szDate;
                    textBox4.Text = j6_Node.szTo;
                    textBox5.Text = j6_Node.szCc;
                    _body = j6_Node.body;
                    _plainbody = j6_Node.plainbody;
                    _body = _body.Replace(qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(6776), qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(6704));
                    String tempMSGPath = tempPath + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(23278);
                    StreamWriter sw = new StreamWriter(tempMSGPath);

                    if (!string.IsNullOrEmpty(_body))
                    {
                        _body = _body.Replace(qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(7526), "");
                        _body = _body.Replace(qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(7536), "");
                        _body = _body.Replace(qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(7328), "");
                        _body = _body.Replace(qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(7546), "");
                        _body = _body.Replace(qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(7556), "");
                        _body = _body.Replace(qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(7566), qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(7576));
                        _body = _body.Replace(qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(7582), "");
                        _body = _body.Replace(qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(7592), "");
                        _body = _body.Replace(qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(7602), "");
                        _body = _body.Replace(qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(7612), "");
                        _body = _body.Replace(qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(7622), "");
                        _body = _body.Replace(qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(7632), "");
                        _body = _body.Replace(qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(7642), "");
                        _body = _body.Replace(qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(7652), "");
                        _body = _body.Replace(qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(7338) + System.Environment.NewLine, "");
                        sw.Write(_body);
                    }
                    else
                    {
                        _body = System.Net.WebUtility.HtmlEncode(_plainbody);
                        _body = _body.Replace(System.Environment.NewLine, qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(23308));
                        sw.Write(_body);
                    }
                    sw.Close();
                    if (File.Exists(tempMSGPath))
                    {
                        browser_ribbon.Url = (new System.Uri(tempMSGPath));
                        Log_rtf.Text = _plainbody;
                    }
                }
                else if (szType == qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(16278))
                {
                    szTemp += qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(23320);
                    szTemp += qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(23430);

                    szTemp = szTemp + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(23506) + System.Net.WebUtility.HtmlEncode(j6_Node.szFrom) + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(23308);
                    szTemp = szTemp + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(23536) + System.Net.WebUtility.HtmlEncode(j6_Node.szSubject) + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(23308);
                    szTemp = szTemp + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(23572) + System.Net.WebUtility.HtmlEncode(j6_Node.locations) + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(23308);
                    szTemp = szTemp + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(23610) + System.Net.WebUtility.HtmlEncode(j6_Node.startdate) + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(23308);
                    szTemp = szTemp + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(23652) + System.Net.WebUtility.HtmlEncode(j6_Node.enddate) + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(23308);
                    szTemp = szTemp + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(23690) + System.Net.WebUtility.HtmlEncode(j6_Node.body) + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(23308);

                    try
                    {
                        if (j6_Node.List_Attachment.Count > 0)
                        {
                            List<AttachmentList> attachments = j6_Node.List_Attachment;
                            foreach (AttachmentList _attachmentList in attachments)
                            {
                                listAttachments_ribbon.Items.Add(_attachmentList.fileName, iconListManager.AddFileIcon(_attachmentList.filepath));
                            }
                        }
                    }
                    catch (Exception) { }
                    textBox1.Text = j6_Node.szFrom;
                    textBox2.Text = j6_Node.szSubject;
                    textBox3.Text = j6_Node.szDate;
                    textBox4.Text = j6_Node.szTo;
                    textBox5.Text = j6_Node.szCc;

                    _body = j6_Node.body;
                    _plainbody = j6_Node.plainbody;
                    String tempICSPath = tempPath + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(23278);
                    StreamWriter sw = new StreamWriter(tempICSPath);
                    sw.Write(szTemp);
                    sw.Close();
                    if (File.Exists(tempICSPath))
                    {
                        browser_ribbon.Url = (new System.Uri(tempICSPath));
                        Log_rtf.Text = _plainbody;
                    }
                }
                else if (szType == qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(2592))
                {
                    szTemp += qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(23320);
                    szTemp += qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(23744);

                    szTemp = szTemp + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(23812) + System.Net.WebUtility.HtmlEncode(j6_Node.szFrom) + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(23308);
                    szTemp = szTemp + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(23536) + System.Net.WebUtility.HtmlEncode(j6_Node.szSubject) + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(23308);
                    szTemp = szTemp + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(23610) + System.Net.WebUtility.HtmlEncode(j6_Node.startdate) + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(23308);
                    szTemp = szTemp + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(23842) + System.Net.WebUtility.HtmlEncode(j6_Node.enddate) + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(23308);

                    try
                    {
                        if (j6_Node.List_Attachment.Count > 0)
                        {
                            List<AttachmentList> attachments = j6_Node.List_Attachment;
                            foreach (AttachmentList _attachmentList in attachments)
                            {
                                listAttachments_ribbon.Items.Add(_attachmentList.fileName, iconListManager.AddFileIcon(_attachmentList.filepath));
                            }
                        }
                    }
                    catch (Exception) { }
                    textBox1.Text = j6_Node.szFrom;
                    textBox2.Text = j6_Node.szSubject;
                    textBox3.Text = j6_Node.szDate;
                    textBox4.Text = j6_Node.szTo;
                    textBox5.Text = j6_Node.szCc;

                    _body = j6_Node.body;
                    _plainbody = j6_Node.plainbody;

                    String tempICSPath = tempPath + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(23278);
                    StreamWriter sw = new StreamWriter(tempICSPath);
                    sw.Write(szTemp);
                    sw.Close();
                    if (File.Exists(tempICSPath))
                    {
                        browser_ribbon.Url = (new System.Uri(tempICSPath));
                        Log_rtf.Text = _plainbody;
                    }
                }
                else if (szType == qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(22776) || szType == qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(17196))
                {
                    szTemp = qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(0);
                    textBox1.Text = j6_Node.szFrom;
                    textBox2.Text = j6_Node.szSubject;
                    textBox3.Text = j6_Node.szDate;
                    textBox4.Text = j6_Node.szTo;
                    textBox5.Text = j6_Node.szCc;
                    _plainbody = j6_Node.plainbody;

                    if (j6_Node.ShortName != "")
                    {
                        szTemp = szTemp + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(23880) + System.Net.WebUtility.HtmlEncode(j6_Node.ShortName) + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(23308);
                    }

                    if (j6_Node.CompanyName != "")
                    {
                        szTemp = szTemp + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(23922) + System.Net.WebUtility.HtmlEncode(j6_Node.CompanyName) + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(23308);
                    }
                    if (j6_Node.JobTitle != "")
                    {
                        szTemp = szTemp + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(23968) + System.Net.WebUtility.HtmlEncode(j6_Node.JobTitle) + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(23308);
                    }
                    if (j6_Node.Department != "")
                    {
                        szTemp = szTemp + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(24008) + System.Net.WebUtility.HtmlEncode(j6_Node.Department) + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(23308);
                    }
                    if (j6_Node.Location != "")
                    {
                        szTemp = szTemp + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(23572) + System.Net.WebUtility.HtmlEncode(j6_Node.Location) + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(23308);
                    }
                    if (j6_Node.Comment != "")
                    {
                        szTemp = szTemp + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(24050) + System.Net.WebUtility.HtmlEncode(j6_Node.Comment) + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(23308);
                    }
                    if (j6_Node.Assistant != "")
                    {
                        szTemp = szTemp + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(24086) + System.Net.WebUtility.HtmlEncode(j6_Node.Assistant) + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(23308);
                    }
                    if (j6_Node.Manager != "")
                    {
                        szTemp = szTemp + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(24126) + System.Net.WebUtility.HtmlEncode(j6_Node.Manager) + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(23308);
                    }
                    if (j6_Node.Spouse != "")
                    {
                        szTemp = szTemp + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(24162) + System.Net.WebUtility.HtmlEncode(j6_Node.Spouse) + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(23308);
                    }
                    if (j6_Node.Children != "")
                    {
                        szTemp = szTemp + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(24196) + System.Net.WebUtility.HtmlEncode(j6_Node.Children) + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(23308);
                    }
                    if (j6_Node.OfficePhoneNumber != "")
                    {
                        szTemp = szTemp + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(24234) + System.Net.WebUtility.HtmlEncode(j6_Node.OfficePhoneNumber) + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(23308);
                    }
                    if (j6_Node.OfficeFAXPhoneNumber != "")
                    {
                        szTemp = szTemp + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(24294) + System.Net.WebUtility.HtmlEncode(j6_Node.OfficeFAXPhoneNumber) + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(23308);
                    }
                    if (j6_Node.CellPhoneNumber != "")
                    {
                        szTemp = szTemp + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(24362) + System.Net.WebUtility.HtmlEncode(j6_Node.CellPhoneNumber) + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(23308);
                    }
                    if (j6_Node.PhoneNumber_6 != "")
                    {
                        szTemp = szTemp + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(24418) + System.Net.WebUtility.HtmlEncode(j6_Node.PhoneNumber_6) + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(23308);
                    }
                    if (j6_Node.PhoneNumber != "")
                    {
                        szTemp = szTemp + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(24468) + System.Net.WebUtility.HtmlEncode(j6_Node.PhoneNumber) + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(23308);
                    }
                    if (j6_Node.HomeFAXPhoneNumber != "")
                    {
                        szTemp = szTemp + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(24514) + System.Net.WebUtility.HtmlEncode(j6_Node.HomeFAXPhoneNumber) + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(23308);
                    }
                    if (j6_Node.WebSite != "")
                    {
                        szTemp = szTemp + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(24578) + System.Net.WebUtility.HtmlEncode(j6_Node.WebSite) + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(23308);
                    }
                    if (j6_Node.OfficeZIP != "")
                    {
                        szTemp = szTemp + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(24614) + System.Net.WebUtility.HtmlEncode(j6_Node.OfficeZIP) + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(23308);
                    }
                    if (j6_Node.OfficeCountry != "")
                    {
                        szTemp = szTemp + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(24656) + System.Net.WebUtility.HtmlEncode(j6_Node.OfficeCountry) + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(23308);
                    }
                    if (j6_Node.Zip != "")
                    {
                        szTemp = szTemp + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(24706) + System.Net.WebUtility.HtmlEncode(j6_Node.Zip) + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(23308);
                    }
                    if (j6_Node.country != "")
                    {
                        szTemp = szTemp + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(24706) + System.Net.WebUtility.HtmlEncode(j6_Node.country) + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(23308);
                    }
                    if (j6_Node.Birthday != "")
                    {
                        szTemp = szTemp + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(24734) + System.Net.WebUtility.HtmlEncode(j6_Node.Birthday) + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(23308);
                    }
                    if (j6_Node.Form != "")
                    {
                        szTemp = szTemp + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(24774) + System.Net.WebUtility.HtmlEncode(j6_Node.Form) + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(23308);
                    }
                    if (j6_Node.HomeAddress != "")
                    {
                        szTemp = szTemp + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(24804) + System.Net.WebUtility.HtmlEncode(j6_Node.HomeAddress) + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(23308);
                    }
                    if (j6_Node.FullName != "")
                    {
                        szTemp = szTemp + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(24850) + System.Net.WebUtility.HtmlEncode(j6_Node.FullName) + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(23308);
                    }
                    if (j6_Node.AreaCodeFromLoc != "")
                    {
                        szTemp = szTemp + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(24890) + System.Net.WebUtility.HtmlEncode(j6_Node.AreaCodeFromLoc) + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(23308);
                    }
                    if (j6_Node.MiscPhone1 != "")
                    {
                        szTemp = szTemp + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(24948) + System.Net.WebUtility.HtmlEncode(j6_Node.MiscPhone1) + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(23308);
                    }
                    if (j6_Node.MiscPhone2 != "")
                    {
                        szTemp = szTemp + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(24992) + System.Net.WebUtility.HtmlEncode(j6_Node.MiscPhone2) + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(23308);
                    }
                    if (j6_Node.MiscPhone3 != "")
                    {
                        szTemp = szTemp + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(25036) + System.Net.WebUtility.HtmlEncode(j6_Node.MiscPhone3) + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(23308);
                    }
                    if (j6_Node.PersPager != "")
                    {
                        szTemp = szTemp + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(25080) + System.Net.WebUtility.HtmlEncode(j6_Node.PersPager) + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(23308);
                    }
                    if (j6_Node.Anniversary != "")
                    {
                        szTemp = szTemp + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(25122) + System.Net.WebUtility.HtmlEncode(j6_Node.Anniversary) + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(23308);
                    }
                    if (j6_Node.AltFullNameSort != "")
                    {
                        szTemp = szTemp + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(25166) + System.Net.WebUtility.HtmlEncode(j6_Node.AltFullNameSort) + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(23308);
                    }
                    if (j6_Node.MailDomain != "")
                    {
                        szTemp = szTemp + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(25224) + System.Net.WebUtility.HtmlEncode(j6_Node.MailDomain) + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(23308);
                    }
                    if (j6_Node.MailSystem != "")
                    {
                        szTemp = szTemp + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(25268) + System.Net.WebUtility.HtmlEncode(j6_Node.MailSystem) + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(23308);
                    }
                    if (j6_Node.NameDisplayPref != "")
                    {
                        szTemp = szTemp + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(25312) + System.Net.WebUtility.HtmlEncode(j6_Node.NameDisplayPref) + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(23308);
                    }
                    if (j6_Node.Title != "")
                    {
                        szTemp = szTemp + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(25368) + System.Net.WebUtility.HtmlEncode(j6_Node.Title) + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(23308);
                    }
                    if (j6_Node.Suffix != "")
                    {
                        szTemp = szTemp + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(25400) + System.Net.WebUtility.HtmlEncode(j6_Node.Suffix) + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(23308);
                    }
                    if (j6_Node.Categories != "")
                    {
                        szTemp = szTemp + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(25434) + System.Net.WebUtility.HtmlEncode(j6_Node.Categories) + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(23308);
                    }
                    if (j6_Node.OfficeStreetAddress != "")
                    {
                        szTemp = szTemp + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(25476) + System.Net.WebUtility.HtmlEncode(j6_Node.OfficeStreetAddress) + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(23308);
                    }
                    if (j6_Node.OfficeCity != "")
                    {
                        szTemp = szTemp + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(25540) + System.Net.WebUtility.HtmlEncode(j6_Node.OfficeCity) + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(23308);
                    }
                    if (j6_Node.OfficeState != "")
                    {
                        szTemp = szTemp + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(25584) + System.Net.WebUtility.HtmlEncode(j6_Node.OfficeState) + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(23308);
                    }
                    if (j6_Node.StreetAddress != "")
                    {
                        szTemp = szTemp + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(25630) + System.Net.WebUtility.HtmlEncode(j6_Node.StreetAddress) + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(23308);
                    }
                    if (j6_Node.City != "")
                    {
                        szTemp = szTemp + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(25680) + System.Net.WebUtility.HtmlEncode(j6_Node.City) + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(23308);
                    }
                    if (j6_Node.State != "")
                    {
                        szTemp = szTemp + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(25710) + System.Net.WebUtility.HtmlEncode(j6_Node.State) + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(23308);
                    }
                    if (j6_Node.FirstName != "")
                    {
                        szTemp = szTemp + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(25742) + System.Net.WebUtility.HtmlEncode(j6_Node.FirstName) + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(23308);
                    }
                    if (j6_Node.MiddleInitial != "")
                    {
                        szTemp = szTemp + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(25784) + System.Net.WebUtility.HtmlEncode(j6_Node.MiddleInitial) + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(23308);
                    }
                    if (j6_Node.LastName != "")
                    {
                        szTemp = szTemp + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(25834) + System.Net.WebUtility.HtmlEncode(j6_Node.LastName) + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(23308);
                    }
                    if (j6_Node.MailAddress != "")
                    {
                        szTemp = szTemp + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(25874) + System.Net.WebUtility.HtmlEncode(j6_Node.MailAddress) + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(23308);
                    }
                    if (j6_Node.AltFullName != "")
                    {
                        szTemp = szTemp + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(25920) + System.Net.WebUtility.HtmlEncode(j6_Node.AltFullName) + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(23308);
                    }
                    if (j6_Node.AltFullNameLanguage != "")
                    {
                        szTemp = szTemp + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(25968) + System.Net.WebUtility.HtmlEncode(j6_Node.AltFullNameLanguage) + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(23308);
                    }
                    if (j6_Node.InternetAddress != "")
                    {
                        szTemp = szTemp + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(26034) + System.Net.WebUtility.HtmlEncode(j6_Node.InternetAddress) + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(23308);
                    }
                    if (j6_Node.BusinessAddress != "")
                    {
                        szTemp = szTemp + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(26088) + System.Net.WebUtility.HtmlEncode(j6_Node.BusinessAddress) + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(23308);
                    }


                    String tempICSPath = tempPath + qDx5nZQrl3oSyQkEEo.PMQfpWVqnlOEIHIHqT.a4RfjT6W0t(23278);
                    StreamWriter sw = new StreamWriter(tempICSPath);
                    sw.Write(szTemp);
                    sw.Close();
                    if (File.Exists(tempICSPath))
                    {
                        browser_ribbon.Url = (new System.Uri(tempICSPath));
                        Log_rtf.Text = _plainbody;
                    }
                }
            }
        }
    }
}
