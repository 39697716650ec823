using System;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Aspose.Email.Mapi;
using Calendar = Aspose.Email.Mapi.MapiCalendar;
using Contact = Aspose.Email.Mapi.MapiContact;
using File = System.IO.File;
using Path = System.IO.Path;
using Task = Aspose.Email.Mapi.MapiTask;

namespace ObriDex
{
	public partial class ObriDex : Form
	{
		private void ConversionNSF(ExMailHeaderClass hst)
		{			
			string text = "";

			if (hst != null)
			{
				text = hst.szNo.ToString();

				try
				{
					int num = int.Parse(text);
					MapiMessage mapiMessage = null;

					if (currentPstFolder.MessageList == null)
					{
						mapiMessage = mapiMessages[num];
					}
					else
					{
						mapiMessage = currentPstFolder.MessageList[num];
					}
					if (mapiMessage != null)
					{
						string arg = "";
						string arg2 = "";
						string arg3 = "";

						try
						{
							foreach (MapiRecipient recipient in mapiMessage.Recipients)
							{

								if (recipient.RecipientType ==  MapiRecipientType.MAPI_TO)
								{
									arg = arg + recipient.DisplayName + "<" + recipient.EmailAddress + ">;";
								}
								if (recipient.RecipientType ==  MapiRecipientType.MAPI_CC)
								{
									arg2 = arg2 + recipient.DisplayName + "<" + recipient.EmailAddress + ">;";
								}
								if (recipient.RecipientType ==  MapiRecipientType.MAPI_BCC)
								{
									arg3 = arg3 + recipient.DisplayName + "<" + recipient.EmailAddress + ">;";
								}
							}
						}
						catch
						{
						}

						textBox1.Text = hst.szFrom;
						textBox2.Text = hst.szSubject;
						textBox3.Text = hst.szDate;
						textBox4.Text = arg;
						textBox5.Text = arg2;

						this.listAttachments_ribbon.Items.Clear();

						if (mapiMessage.Attachments.Count > 0)
						{
							foreach (MapiAttachment attachment in mapiMessage.Attachments)
							{
								try
								{
									string tempPath = Path.GetFullPath(Path.GetTempPath());
									string text2 = Path.GetFullPath(Path.Combine(tempPath, Path.GetFileName(attachment.FileName)));

									if (!string.Equals(Path.GetDirectoryName(text2), tempPath.TrimEnd(Path.DirectorySeparatorChar), StringComparison.OrdinalIgnoreCase))
									{
										continue;
									}

									byteArrayToFile(text2,attachment.BinaryData);

									listAttachments_ribbon.Items.Add(attachment.FileName, iconListManager.AddFileIcon(text2));
								}
								catch
								{
								}
							}
						}

						string text3 = Path.GetTempPath();

						if (mapiMessage.BodyType ==  BodyContentType.Html)
						{
							text3 += "body.tmp.html";

							File.WriteAllText(text3,mapiMessage.BodyHtml);
						}
						else if (mapiMessage.BodyType ==  BodyContentType.PlainText)
						{
							text3 += "body.tmp.txt";

							File.WriteAllText(text3,mapiMessage.Body);
						}
						else
						{
							text3 += "body.tmp.txt";

							File.WriteAllText(text3, RtfToText(mapiMessage.BodyRtf));
						}						

						if (mapiMessage.MessageClass.ToLower().Contains("ipm.contact"))
						{
							string arg4 = "";
							Contact contact = new Contact();
							contact = (Contact)mapiMessage.ToMapiMessageItem();

							string displayName = contact.NameInfo.DisplayName;

							if (!string.IsNullOrEmpty(displayName))
							{
								arg4 = arg4 + "<p><strong>" + System.Net.WebUtility.HtmlEncode(displayName) + "</strong></p>";
							}

							string companyName = contact.ProfessionalInfo.CompanyName;

							if (!string.IsNullOrEmpty(companyName))
							{
								arg4 = arg4 + "<p>OrganizationName::" + System.Net.WebUtility.HtmlEncode(companyName) + "</p>";
							}

							string departmentName = contact.ProfessionalInfo.DepartmentName;

							if (!string.IsNullOrEmpty(departmentName))
							{
								arg4 = arg4 + "<p>Department::" + System.Net.WebUtility.HtmlEncode(departmentName) + "</p>";
							}

							string managerName = contact.ProfessionalInfo.ManagerName;

							if (!string.IsNullOrEmpty(managerName))
							{
								arg4 = arg4 + "<p>ManagerName::" + System.Net.WebUtility.HtmlEncode(managerName) + "</p>";
							}

							string officeLocation = contact.ProfessionalInfo.OfficeLocation;

							if (!string.IsNullOrEmpty(officeLocation))
							{
								arg4 = arg4 + "<p>OfficeLocation::" + System.Net.WebUtility.HtmlEncode(officeLocation) + "</p>";
							}

							string profession = contact.ProfessionalInfo.Profession;

							if (!string.IsNullOrEmpty(profession))
							{
								arg4 = arg4 + "<p>Profession::" + System.Net.WebUtility.HtmlEncode(profession) + "</p>";
							}

							string title = contact.ProfessionalInfo.Title;

							if (!string.IsNullOrEmpty(title))
							{
								arg4 = arg4 + "<p>Title::" + System.Net.WebUtility.HtmlEncode(title) + "</p>";
							}

							string assistant = contact.ProfessionalInfo.Assistant;

							if (!string.IsNullOrEmpty(assistant))
							{
								arg4 = arg4 + "<p>Assistant::" + System.Net.WebUtility.HtmlEncode(assistant) + "</p>";
							}

							string personalHomePage = contact.PersonalInfo.PersonalHomePage;

							if (!string.IsNullOrEmpty(personalHomePage))
							{
								arg4 = arg4 + "<p>PersonalPageURL::" + System.Net.WebUtility.HtmlEncode(personalHomePage) + "</p>";
							}

							string businessHomePage = contact.PersonalInfo.BusinessHomePage;

							if (!string.IsNullOrEmpty(businessHomePage))
							{
								arg4 = arg4 + "<p>BusinessWebPageURL::" + System.Net.WebUtility.HtmlEncode(businessHomePage) + "</p>";
							}

							string spouseName = contact.PersonalInfo.SpouseName;

							if (!string.IsNullOrEmpty(spouseName))
							{
								arg4 = arg4 + "<p>SpouseOrPartnerName::" + System.Net.WebUtility.HtmlEncode(spouseName) + "</p>";
							}

							string address = contact.PhysicalAddresses.HomeAddress.Address;

							if (!string.IsNullOrEmpty(address))
							{
								arg4 = arg4 + "<p>HomeAddress::" + System.Net.WebUtility.HtmlEncode(address) + "</p>";
							}

							string city = contact.PhysicalAddresses.HomeAddress.City;

							if (!string.IsNullOrEmpty(city))
							{
								arg4 = arg4 + "<p>HomeCity::" + System.Net.WebUtility.HtmlEncode(city) + "</p>";
							}

							string country = contact.PhysicalAddresses.HomeAddress.Country;

							if (!string.IsNullOrEmpty(country))
							{
								arg4 = arg4 + "<p>HomeCountry::" + System.Net.WebUtility.HtmlEncode(country) + "</p>";
							}

							string countryCode = contact.PhysicalAddresses.HomeAddress.CountryCode;

							if (!string.IsNullOrEmpty(countryCode))
							{
								arg4 = arg4 + "<p>HomeCountryCode::" + System.Net.WebUtility.HtmlEncode(countryCode) + "</p>";
							}

							string postalCode = contact.PhysicalAddresses.HomeAddress.PostalCode;

							if (!string.IsNullOrEmpty(postalCode))
							{
								arg4 = arg4 + "<p>HomePostCode::" + System.Net.WebUtility.HtmlEncode(postalCode) + "</p>";
							}

							string postOfficeBox = contact.PhysicalAddresses.HomeAddress.PostOfficeBox;

							if (!string.IsNullOrEmpty(postOfficeBox))
							{
								arg4 = arg4 + "<p>HomePostOfficeBox::" + System.Net.WebUtility.HtmlEncode(postOfficeBox) + "</p>";
							}

							string stateOrProvince = contact.PhysicalAddresses.HomeAddress.StateOrProvince;

							if (!string.IsNullOrEmpty(stateOrProvince))
							{
								arg4 = arg4 + "<p>HomeState::" + System.Net.WebUtility.HtmlEncode(stateOrProvince) + "</p>";
							}

							string street = contact.PhysicalAddresses.HomeAddress.Street;

							if (!string.IsNullOrEmpty(street))
							{
								arg4 = arg4 + "<p>HomeStreet::" + System.Net.WebUtility.HtmlEncode(street) + "</p>";
							}						

							string address2 = contact.PhysicalAddresses.WorkAddress.Address;

							if (!string.IsNullOrEmpty(address2))
							{
								arg4 = arg4 + "<p>BusinessAddress::" + System.Net.WebUtility.HtmlEncode(address2) + "</p>";
							}

							string city2 = contact.PhysicalAddresses.WorkAddress.City;

							if (!string.IsNullOrEmpty(city2))
							{
								arg4 = arg4 + "<p>BusinessCity::" + System.Net.WebUtility.HtmlEncode(city2) + "</p>";
							}

							string country2 = contact.PhysicalAddresses.WorkAddress.Country;

							if (!string.IsNullOrEmpty(country2))
							{
								arg4 = arg4 + "<p>BusinessCountry::" + System.Net.WebUtility.HtmlEncode(country2) + "</p>";
							}

							string countryCode2 = contact.PhysicalAddresses.WorkAddress.CountryCode;

							if (!string.IsNullOrEmpty(countryCode2))
							{
								arg4 = arg4 + "<p>BusinessCountryCode::" + System.Net.WebUtility.HtmlEncode(countryCode2) + "</p>";
							}

							string postalCode2 = contact.PhysicalAddresses.WorkAddress.PostalCode;

							if (!string.IsNullOrEmpty(postalCode2))
							{
								arg4 = arg4 + "<p>BusinessPostCode::" + System.Net.WebUtility.HtmlEncode(postalCode2) + "</p>";
							}

							string postOfficeBox2 = contact.PhysicalAddresses.WorkAddress.PostOfficeBox;

							if (!string.IsNullOrEmpty(postOfficeBox2))
							{
								arg4 = arg4 + "<p>BusinessPostOfficeBox::" + System.Net.WebUtility.HtmlEncode(postOfficeBox2) + "</p>";
							}

							string stateOrProvince2 = contact.PhysicalAddresses.WorkAddress.StateOrProvince;

							if (!string.IsNullOrEmpty(stateOrProvince2))
							{
								arg4 = arg4 + "<p>BusinessState::" + System.Net.WebUtility.HtmlEncode(stateOrProvince2) + "</p>";
							}

							string street2 = contact.PhysicalAddresses.WorkAddress.Street;

							if (!string.IsNullOrEmpty(street2))
							{
								arg4 = arg4 + "<p>BusinessStreet::" + System.Net.WebUtility.HtmlEncode(street2) + "</p>";
							}

							string address3 = contact.PhysicalAddresses.OtherAddress.Address;

							if (!string.IsNullOrEmpty(address3))
							{
								arg4 = arg4 + "<p>OtherAddress::" + System.Net.WebUtility.HtmlEncode(address3) + "</p>";
							}

							string city3 = contact.PhysicalAddresses.OtherAddress.City;

							if (!string.IsNullOrEmpty(city3))
							{
								arg4 = arg4 + "<p>OtherCity::" + System.Net.WebUtility.HtmlEncode(city3) + "</p>";
							}

							string country3 = contact.PhysicalAddresses.OtherAddress.Country;

							if (!string.IsNullOrEmpty(country3))
							{
								arg4 = arg4 + "<p>OtherCountry::" + System.Net.WebUtility.HtmlEncode(country3) + "</p>";
							}

							string countryCode3 = contact.PhysicalAddresses.OtherAddress.CountryCode;

							if (!string.IsNullOrEmpty(countryCode3))
							{
								arg4 = arg4 + "<p>OtherCountryCode::" + System.Net.WebUtility.HtmlEncode(countryCode3) + "</p>";
							}

							string postalCode3 = contact.PhysicalAddresses.OtherAddress.PostalCode;

							if (!string.IsNullOrEmpty(postalCode3))
							{
								arg4 = arg4 + "<p>OtherPostCode::" + System.Net.WebUtility.HtmlEncode(postalCode3) + "</p>";
							}

							string postOfficeBox3 = contact.PhysicalAddresses.OtherAddress.PostOfficeBox;

							if (!string.IsNullOrEmpty(postOfficeBox3))
							{
								arg4 = arg4 + "<p>OtherPostOfficeBox::" + System.Net.WebUtility.HtmlEncode(postOfficeBox3) + "</p>";
							}

							string stateOrProvince3 = contact.PhysicalAddresses.OtherAddress.StateOrProvince;

							if (!string.IsNullOrEmpty(stateOrProvince3))
							{
								arg4 = arg4 + "<p>OtherState::" + System.Net.WebUtility.HtmlEncode(stateOrProvince3) + "</p>";
							}

							string street3 = contact.PhysicalAddresses.OtherAddress.Street;

							if (!string.IsNullOrEmpty(street3))
							{
								arg4 = arg4 + "<p>OtherStreet::" + System.Net.WebUtility.HtmlEncode(street3) + "</p>";
							}

							string displayName2 = contact.ElectronicAddresses.Email1.DisplayName;

							if (!string.IsNullOrEmpty(displayName2))
							{
								arg4 = arg4 + "<p>Email1DisplayName::" + System.Net.WebUtility.HtmlEncode(displayName2) + "</p>";
							}

							string emailAddress = contact.ElectronicAddresses.Email1.EmailAddress;

							if (!string.IsNullOrEmpty(emailAddress))
							{
								arg4 = arg4 + "<p>Email1Address::" + System.Net.WebUtility.HtmlEncode(emailAddress) + "</p>";
							}

							string displayName3 = contact.ElectronicAddresses.Email2.DisplayName;

							if (!string.IsNullOrEmpty(displayName3))
							{
								arg4 = arg4 + "<p>Email2DisplayName::" + System.Net.WebUtility.HtmlEncode(displayName3) + "</p>";
							}

							string emailAddress2 = contact.ElectronicAddresses.Email2.EmailAddress;

							if (!string.IsNullOrEmpty(emailAddress2))
							{
								arg4 = arg4 + "<p>Email2Address::" + System.Net.WebUtility.HtmlEncode(emailAddress2) + "</p>";
							}

							string displayName4 = contact.ElectronicAddresses.Email3.DisplayName;

							if (!string.IsNullOrEmpty(displayName4))
							{
								arg4 = arg4 + "<p>Email3DisplayName::" + System.Net.WebUtility.HtmlEncode(displayName4) + "</p>";
							}

							string emailAddress3 = contact.ElectronicAddresses.Email3.EmailAddress;

							if (!string.IsNullOrEmpty(emailAddress3))
							{
								arg4 = arg4 + "<p>Email3Address::" + System.Net.WebUtility.HtmlEncode(emailAddress3) + "</p>";
							}

							string assistantTelephoneNumber = contact.Telephones.AssistantTelephoneNumber;

							if (!string.IsNullOrEmpty(assistantTelephoneNumber))
							{
								arg4 = arg4 + "<p>AssistantPhone::" + System.Net.WebUtility.HtmlEncode(assistantTelephoneNumber) + "</p>";
							}

							string business2TelephoneNumber = contact.Telephones.Business2TelephoneNumber;

							if (!string.IsNullOrEmpty(business2TelephoneNumber))
							{
								arg4 = arg4 + "<p>Business2Phone::" + System.Net.WebUtility.HtmlEncode(business2TelephoneNumber) + "</p>";
							}

							string businessTelephoneNumber = contact.Telephones.BusinessTelephoneNumber;

							if (!string.IsNullOrEmpty(businessTelephoneNumber))
							{
								arg4 = arg4 + "<p>BusinessPhone::" + System.Net.WebUtility.HtmlEncode(businessTelephoneNumber) + "</p>";
							}

							string callbackTelephoneNumber = contact.Telephones.CallbackTelephoneNumber;

							if (!string.IsNullOrEmpty(callbackTelephoneNumber))
							{
								arg4 = arg4 + "<p>CallbackPhone::" + System.Net.WebUtility.HtmlEncode(callbackTelephoneNumber) + "</p>";
							}

							string faxNumber = contact.ElectronicAddresses.HomeFax.FaxNumber;

							if (!string.IsNullOrEmpty(faxNumber))
							{
								arg4 = arg4 + "<p>HomeFaxPhone::" + System.Net.WebUtility.HtmlEncode(faxNumber) + "</p>";
							}

							string faxNumber2 = contact.ElectronicAddresses.BusinessFax.FaxNumber;

							if (!string.IsNullOrEmpty(faxNumber2))
							{
								arg4 = arg4 + "<p>BusinessFaxPhone::" + System.Net.WebUtility.HtmlEncode(faxNumber2) + "</p>";
							}

							string carTelephoneNumber = contact.Telephones.CarTelephoneNumber;

							if (!string.IsNullOrEmpty(carTelephoneNumber))
							{
								arg4 = arg4 + "<p>CarPhone::" + System.Net.WebUtility.HtmlEncode(carTelephoneNumber) + "</p>";
							}

							string companyMainTelephoneNumber = contact.Telephones.CompanyMainTelephoneNumber;

							if (!string.IsNullOrEmpty(companyMainTelephoneNumber))
							{
								arg4 = arg4 + "<p>CompanyPhone::" + System.Net.WebUtility.HtmlEncode(companyMainTelephoneNumber) + "</p>";
							}

							string home2TelephoneNumber = contact.Telephones.Home2TelephoneNumber;

							if (!string.IsNullOrEmpty(home2TelephoneNumber))
							{
								arg4 = arg4 + "<p>Home2Phone::" + System.Net.WebUtility.HtmlEncode(home2TelephoneNumber) + "</p>";
							}

							string homeTelephoneNumber = contact.Telephones.HomeTelephoneNumber;

							if (!string.IsNullOrEmpty(homeTelephoneNumber))
							{
								arg4 = arg4 + "<p>HomePhone::" + System.Net.WebUtility.HtmlEncode(homeTelephoneNumber) + "</p>";
							}

							string isdnNumber = contact.Telephones.IsdnNumber;

							if (!string.IsNullOrEmpty(isdnNumber))
							{
								arg4 = arg4 + "<p>ISDNPhone::" + System.Net.WebUtility.HtmlEncode(isdnNumber) + "</p>";
							}

							string mobileTelephoneNumber = contact.Telephones.MobileTelephoneNumber;

							if (!string.IsNullOrEmpty(mobileTelephoneNumber))
							{
								arg4 = arg4 + "<p>MobilePhone::" + System.Net.WebUtility.HtmlEncode(mobileTelephoneNumber) + "</p>";
							}

							string otherTelephoneNumber = contact.Telephones.OtherTelephoneNumber;

							if (!string.IsNullOrEmpty(otherTelephoneNumber))
							{
								arg4 = arg4 + "<p>OtherPhone::" + System.Net.WebUtility.HtmlEncode(otherTelephoneNumber) + "</p>";
							}

							string pagerTelephoneNumber = contact.Telephones.PagerTelephoneNumber;

							if (!string.IsNullOrEmpty(pagerTelephoneNumber))
							{
								arg4 = arg4 + "<p>PagerPhone::" + System.Net.WebUtility.HtmlEncode(pagerTelephoneNumber) + "</p>";
							}

							string primaryTelephoneNumber = contact.Telephones.PrimaryTelephoneNumber;

							if (!string.IsNullOrEmpty(primaryTelephoneNumber))
							{
								arg4 = arg4 + "<p>PrimaryPhone::" + System.Net.WebUtility.HtmlEncode(primaryTelephoneNumber) + "</p>";
							}

							string radioTelephoneNumber = contact.Telephones.RadioTelephoneNumber;

							if (!string.IsNullOrEmpty(radioTelephoneNumber))
							{
								arg4 = arg4 + "<p>RadioPhone::" + System.Net.WebUtility.HtmlEncode(radioTelephoneNumber) + "</p>";
							}

							string telexNumber = contact.Telephones.TelexNumber;

							if (!string.IsNullOrEmpty(telexNumber))
							{
								arg4 = arg4 + "<p>TelexPhone::" + System.Net.WebUtility.HtmlEncode(telexNumber) + "</p>";
							}

							string ttyTddPhoneNumber = contact.Telephones.TtyTddPhoneNumber;

							if (!string.IsNullOrEmpty(ttyTddPhoneNumber))
							{
								arg4 = arg4 + "<p>TTYTDDPhone::" + System.Net.WebUtility.HtmlEncode(ttyTddPhoneNumber) + "</p>";
							}

							string initials = contact.NameInfo.Initials;

							if (!string.IsNullOrEmpty(initials))
							{
								arg4 = arg4 + "<p>Initals::" + System.Net.WebUtility.HtmlEncode(initials) + "</p>";
							}

							string nickname = contact.NameInfo.Nickname;

							if (!string.IsNullOrEmpty(nickname))
							{
								arg4 = arg4 + "<p>NickName::" + System.Net.WebUtility.HtmlEncode(nickname) + "</p>";
							}

							string text4 = tempPath + "extra.html";

							if (File.Exists(text4))
							{
								File.Delete(text4);
							}

							using (StreamWriter streamWriter = new StreamWriter(text4, false, Encoding.UTF8))
							{
								streamWriter.Write(arg4);
								streamWriter.Close();
							}

							string text5 = "";

							string text6 = "<html xmlns=\"http://www.w3.org/1999/xhtml\" >";

							text6 = text6 + "<frameset bordercolor=\"#404040\" border=\"1\">";
							text6 = text6 + "<frame src=\"" + text4 + "\" name=\"top\" target=\"_self\"/>";
							text6 = text6 + "<frame src=\"" + text3 + "\" name=\"bottom\" target=\"_self\"/>";
							text6 += "</frameset>";

							try
							{
								text5 = tempPath + "body_new.tmp.html";

								if (File.Exists(text5))
								{
									File.Delete(text5);
								}

								using (StreamWriter streamWriter2 = new StreamWriter(text5, false, Encoding.UTF8))
								{
									streamWriter2.Write(text6);
									streamWriter2.Close();
								}
							}
							catch
							{
							}

							if (text5 != "" && File.Exists(text5))
							{
								browser_ribbon.Url = new Uri(text5);
							}

						}
						else if (mapiMessage.MessageClass.ToLower().Contains("ipm.appointment"))
						{
							string text7 = "";

							Calendar calendar = new Calendar();
							calendar = (Calendar)mapiMessage.ToMapiMessageItem();

							DateTime startDate = calendar.StartDate;

							string text8 = calendar.StartDate.ToString();

							if (!string.IsNullOrEmpty(text8))
							{
								text7 = text7 + "<p>StartDate::" + text8 + "</p>";
							}

							DateTime endDate = calendar.EndDate;

							string text9 = calendar.EndDate.ToString();

							if (!string.IsNullOrEmpty(text9))
							{
								text7 = text7 + "<p>EndDate::" + text9 + "</p>";
							}

							if (calendar.Location != null)
							{
								string text10 = calendar.Location;
								if (!string.IsNullOrEmpty(text10))
								{
									text7 = text7 + "<p>Location::" + System.Net.WebUtility.HtmlEncode(text10) + "</p>";
								}
							}

							if (calendar.Subject != null)
							{
								string text11 = calendar.Subject;
								if (!string.IsNullOrEmpty(text11))
								{
									text7 = text7 + "<p>Subject::" + System.Net.WebUtility.HtmlEncode(text11) + "</p>";
								}
							}

							string text12 = tempPath + "extra.html";

							if (File.Exists(text12))
							{
								File.Delete(text12);
							}

							using (StreamWriter streamWriter3 = new StreamWriter(text12, false, Encoding.UTF8))
							{
								streamWriter3.Write(text7);
								streamWriter3.Close();
							}

							string text13 = "";

							string text14 = "";

							text14 = "<html xmlns=\"http://www.w3.org/1999/xhtml\" >";

							text14 = text14 + "<frameset bordercolor=\"#404040\" border=\"1\">";
							text14 = text14 + "<frame src=\"" + text12 + "\" name=\"top\" target=\"_self\"/>";
							text14 = text14 + "<frame src=\"" + text3 + "\" name=\"bottom\" target=\"_self\"/>";
							text14 += "</frameset>";

							try
							{
								text13 = tempPath + "body_new.tmp.html";

								if (File.Exists(text13))
								{
									File.Delete(text13);
								}

								using (StreamWriter streamWriter4 = new StreamWriter(text13, false, Encoding.UTF8))
								{
									streamWriter4.Write(text14);
									streamWriter4.Close();
								}
							}
							catch
							{
							}

							if (text13 != "" && File.Exists(text13))
							{
								browser_ribbon.Url = new Uri(text13);
							}
						}
						else if (mapiMessage.MessageClass.ToLower().Contains("ipm.task"))
						{
							string text15 = "";

							Task task = new Task();
							task = (Task)mapiMessage.ToMapiMessageItem();

							DateTime startDate2 = task.StartDate;

							string text16 = task.StartDate.ToString();

							if (!string.IsNullOrEmpty(text16))
							{
								text15 = text15 + "<p>StartDate::" + text16 + "</p>";
							}

							DateTime dueDate = task.DueDate;

							string text17 = task.DueDate.ToString();

							if (!string.IsNullOrEmpty(text17))
							{
								text15 = text15 + "<p>DueDate::" + text17 + "</p>";
							}

							if (task.Subject != null)
							{
								string text18 = task.Subject;
								if (!string.IsNullOrEmpty(text18))
								{
									text15 = text15 + "<p>Subject::" + System.Net.WebUtility.HtmlEncode(text18) + "</p>";
								}
							}

							string text19 = tempPath + "extra.html";

							if (File.Exists(text19))
							{
								File.Delete(text19);
							}

							using (StreamWriter streamWriter5 = new StreamWriter(text19, false, Encoding.UTF8))
							{
								streamWriter5.Write(text15);
								streamWriter5.Close();
							}

							string text20 = "";

							string text21 = "";

							text21 = "<html xmlns=\"http://www.w3.org/1999/xhtml\" >";

							text21 = text21 + "<frameset bordercolor=\"#404040\" border=\"1\">";
							text21 = text21 + "<frame src=\"" + text19 + "\" name=\"top\" target=\"_self\"/>";
							text21 = text21 + "<frame src=\"" + text3 + "\" name=\"bottom\" target=\"_self\"/>";
							text21 += "</frameset>";

							try
							{
								text20 = tempPath + "body_new.tmp.html";

								if (File.Exists(text20))
								{
									File.Delete(text20);
								}

								using (StreamWriter streamWriter6 = new StreamWriter(text20, false, Encoding.UTF8))
								{
									streamWriter6.Write(text21);
									streamWriter6.Close();
								}
							}
							catch
							{
							}

							if (text20 != "" && File.Exists(text20))
							{
								browser_ribbon.Url = new Uri(text20);
							}
						}
						else if (text3 != "" && File.Exists(text3))
						{
							browser_ribbon.Url = new Uri(text3);
						}						
					}
				}
				catch
				{
				}
			}
		}
	}
}
