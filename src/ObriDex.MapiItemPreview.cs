/*
 * Shows one selected mail-store item in the form's preview pane. ShowMapiItem finds the message by
 * the header's number, in either the current folder's list or the shared mapiMessages list. It
 * fills the header text boxes, writes each attachment into the system temp folder and lists it
 * with an icon, then writes the body to a temp file. Contacts, appointments and tasks also get a
 * small HTML page of their own fields, and the browser loads a frameset that joins that page with
 * the body file; any other item loads the body file alone. Errors are swallowed at several levels,
 * so a failure leaves the pane partly updated instead of raising.
 */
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
		/// <summary>
		/// Does nothing for a null header. The header supplies the From, Subject and Date shown,
		/// while recipients, attachments and body come from the looked-up MapiMessage, so both must
		/// describe the same item. Each step writes fixed file names under temp folders, so each
		/// call overwrites the files of the previous preview.
		/// </summary>
		private void ShowMapiItem(ExMailHeaderClass header)
		{			
			if (header != null)
			{
				try
				{
					// szNo is used as a position in whichever list is chosen below; an index out
					// of range throws, and the outer catch ends the preview with nothing changed.
					int index = header.szNo;
					MapiMessage mapiMessage = null;

					// A folder without its own MessageList falls back to the form-wide
					// mapiMessages collection, so the same szNo is read against different lists
					// depending on the current folder.
					if (currentSourceFolder.MessageList == null)
					{
						mapiMessage = mapiMessages[index];
					}
					else
					{
						mapiMessage = currentSourceFolder.MessageList[index];
					}
					// A null entry in the chosen list skips everything, leaving the previous
					// preview on screen.
					if (mapiMessage != null)
					{
						// Each address list is built as concatenated "Name<address>;" entries; for
						// example, two To recipients give "A<a@host>;B<b@host>;". Recipients of
						// any type other than the three checked are left out.
						string to = "";
						string cc = "";
						string bcc = "";

						// A failure part way through the recipient loop is swallowed, and the
						// entries already appended are kept.
						try
						{
							foreach (MapiRecipient recipient in mapiMessage.Recipients)
							{

								if (recipient.RecipientType ==  MapiRecipientType.MAPI_TO)
								{
									to = to + recipient.DisplayName + "<" + recipient.EmailAddress + ">;";
								}
								if (recipient.RecipientType ==  MapiRecipientType.MAPI_CC)
								{
									cc = cc + recipient.DisplayName + "<" + recipient.EmailAddress + ">;";
								}
								if (recipient.RecipientType ==  MapiRecipientType.MAPI_BCC)
								{
									bcc = bcc + recipient.DisplayName + "<" + recipient.EmailAddress + ">;";
								}
							}
						}
						catch
						{
						}

						// The header fields come from the list entry rather than the message, so
						// they match what the list showed.
						fromTextBox.Text = header.szFrom;
						subjectTextBox.Text = header.szSubject;
						dateTextBox.Text = header.szDate;
						toTextBox.Text = to;
						ccTextBox.Text = cc;

						// Clearing first keeps the previous item's attachments out of the list.
						this.listAttachments_ribbon.Items.Clear();

						if (mapiMessage.Attachments.Count > 0)
						{
							foreach (MapiAttachment attachment in mapiMessage.Attachments)
							{
								try
								{
									// Both sides are resolved to full paths so that the directory
									// comparison below works on the same form.
									string systemTempPath = Path.GetFullPath(Path.GetTempPath());
									// GetFileName keeps only the last segment of the stored name,
									// so "dir\a.pdf" becomes "a.pdf" under the temp folder; two
									// attachments with the same name map to the same temp path.
									string attachmentPath = Path.GetFullPath(Path.Combine(systemTempPath, Path.GetFileName(attachment.FileName)));

									// Skips any attachment whose resolved path does not sit
									// directly in the temp folder. For a stored name of "..",
									// GetFileName returns "..", which resolves to the temp
									// folder's parent, so the directories differ and the
									// attachment is neither written nor listed. TrimEnd removes
									// the trailing separator that GetTempPath returns, so the
									// value matches GetDirectoryName's form; case is ignored.
									if (!string.Equals(Path.GetDirectoryName(attachmentPath), systemTempPath.TrimEnd(Path.DirectorySeparatorChar), StringComparison.OrdinalIgnoreCase))
									{
										continue;
									}

									// The file is written before the icon lookup, which is given
									// the path just written.
									byteArrayToFile(attachmentPath,attachment.BinaryData);

									// The list shows the stored FileName, not the trimmed temp
									// name. A failure in this or any earlier step for one
									// attachment skips only that attachment.
									listAttachments_ribbon.Items.Add(attachment.FileName, iconListManager.AddFileIcon(attachmentPath));
								}
								catch
								{
								}
							}
						}

						// GetTempPath ends with a directory separator, so plain concatenation
						// below yields a file inside the temp folder.
						string bodyPath = Path.GetTempPath();

						// The body file's extension follows the body type. HTML bodies are kept as
						// markup and plain text stays as is; any other type, such as RTF, is
						// turned into text by RtfToText. These writes have no try of their own, so
						// a write failure here ends the preview through the outer catch, after the
						// header boxes and attachments were already updated.
						if (mapiMessage.BodyType ==  BodyContentType.Html)
						{
							bodyPath += "body.tmp.html";

							File.WriteAllText(bodyPath,mapiMessage.BodyHtml);
						}
						else if (mapiMessage.BodyType ==  BodyContentType.PlainText)
						{
							bodyPath += "body.tmp.txt";

							File.WriteAllText(bodyPath,mapiMessage.Body);
						}
						else
						{
							bodyPath += "body.tmp.txt";

							File.WriteAllText(bodyPath, RtfToText(mapiMessage.BodyRtf));
						}						

						// The branches are checked in the order contact, appointment, task, each
						// on a lower-cased substring, so a class such as "IPM.Contact.Custom" also
						// takes this branch. If ToMapiMessageItem returns an object of another
						// type, the cast throws and the outer catch ends the preview without
						// changing the browser.
						if (mapiMessage.MessageClass.ToLower().Contains("ipm.contact"))
						{
							// Each non-empty contact field adds one paragraph of the form
							// "Label::value", with the value HTML-encoded; for example, a company
							// name "A&B" adds "<p>OrganizationName::A&amp;B</p>". Empty or null
							// fields add nothing, so an empty contact gives an empty page. Only
							// the display name is shown bold and without a label.
							string detailsHtml = "";
							Contact contact = new Contact();
							contact = (Contact)mapiMessage.ToMapiMessageItem();

							string displayName = contact.NameInfo.DisplayName;

							if (!string.IsNullOrEmpty(displayName))
							{
								detailsHtml = detailsHtml + "<p><strong>" + System.Net.WebUtility.HtmlEncode(displayName) + "</strong></p>";
							}

							string companyName = contact.ProfessionalInfo.CompanyName;

							if (!string.IsNullOrEmpty(companyName))
							{
								detailsHtml = detailsHtml + "<p>OrganizationName::" + System.Net.WebUtility.HtmlEncode(companyName) + "</p>";
							}

							string departmentName = contact.ProfessionalInfo.DepartmentName;

							if (!string.IsNullOrEmpty(departmentName))
							{
								detailsHtml = detailsHtml + "<p>Department::" + System.Net.WebUtility.HtmlEncode(departmentName) + "</p>";
							}

							string managerName = contact.ProfessionalInfo.ManagerName;

							if (!string.IsNullOrEmpty(managerName))
							{
								detailsHtml = detailsHtml + "<p>ManagerName::" + System.Net.WebUtility.HtmlEncode(managerName) + "</p>";
							}

							string officeLocation = contact.ProfessionalInfo.OfficeLocation;

							if (!string.IsNullOrEmpty(officeLocation))
							{
								detailsHtml = detailsHtml + "<p>OfficeLocation::" + System.Net.WebUtility.HtmlEncode(officeLocation) + "</p>";
							}

							string profession = contact.ProfessionalInfo.Profession;

							if (!string.IsNullOrEmpty(profession))
							{
								detailsHtml = detailsHtml + "<p>Profession::" + System.Net.WebUtility.HtmlEncode(profession) + "</p>";
							}

							string title = contact.ProfessionalInfo.Title;

							if (!string.IsNullOrEmpty(title))
							{
								detailsHtml = detailsHtml + "<p>Title::" + System.Net.WebUtility.HtmlEncode(title) + "</p>";
							}

							string assistant = contact.ProfessionalInfo.Assistant;

							if (!string.IsNullOrEmpty(assistant))
							{
								detailsHtml = detailsHtml + "<p>Assistant::" + System.Net.WebUtility.HtmlEncode(assistant) + "</p>";
							}

							string personalHomePage = contact.PersonalInfo.PersonalHomePage;

							if (!string.IsNullOrEmpty(personalHomePage))
							{
								detailsHtml = detailsHtml + "<p>PersonalPageURL::" + System.Net.WebUtility.HtmlEncode(personalHomePage) + "</p>";
							}

							string businessHomePage = contact.PersonalInfo.BusinessHomePage;

							if (!string.IsNullOrEmpty(businessHomePage))
							{
								detailsHtml = detailsHtml + "<p>BusinessWebPageURL::" + System.Net.WebUtility.HtmlEncode(businessHomePage) + "</p>";
							}

							string spouseName = contact.PersonalInfo.SpouseName;

							if (!string.IsNullOrEmpty(spouseName))
							{
								detailsHtml = detailsHtml + "<p>SpouseOrPartnerName::" + System.Net.WebUtility.HtmlEncode(spouseName) + "</p>";
							}

							// The home, business and other addresses each add the same eight
							// fields in the same order: full address, city, country, country code,
							// postal code, post office box, state and street. A null sub-object
							// such as HomeAddress throws when read and ends the preview through
							// the outer catch.
							string homeAddress = contact.PhysicalAddresses.HomeAddress.Address;

							if (!string.IsNullOrEmpty(homeAddress))
							{
								detailsHtml = detailsHtml + "<p>HomeAddress::" + System.Net.WebUtility.HtmlEncode(homeAddress) + "</p>";
							}

							string homeCity = contact.PhysicalAddresses.HomeAddress.City;

							if (!string.IsNullOrEmpty(homeCity))
							{
								detailsHtml = detailsHtml + "<p>HomeCity::" + System.Net.WebUtility.HtmlEncode(homeCity) + "</p>";
							}

							string homeCountry = contact.PhysicalAddresses.HomeAddress.Country;

							if (!string.IsNullOrEmpty(homeCountry))
							{
								detailsHtml = detailsHtml + "<p>HomeCountry::" + System.Net.WebUtility.HtmlEncode(homeCountry) + "</p>";
							}

							string homeCountryCode = contact.PhysicalAddresses.HomeAddress.CountryCode;

							if (!string.IsNullOrEmpty(homeCountryCode))
							{
								detailsHtml = detailsHtml + "<p>HomeCountryCode::" + System.Net.WebUtility.HtmlEncode(homeCountryCode) + "</p>";
							}

							string homePostalCode = contact.PhysicalAddresses.HomeAddress.PostalCode;

							if (!string.IsNullOrEmpty(homePostalCode))
							{
								detailsHtml = detailsHtml + "<p>HomePostCode::" + System.Net.WebUtility.HtmlEncode(homePostalCode) + "</p>";
							}

							string homePostOfficeBox = contact.PhysicalAddresses.HomeAddress.PostOfficeBox;

							if (!string.IsNullOrEmpty(homePostOfficeBox))
							{
								detailsHtml = detailsHtml + "<p>HomePostOfficeBox::" + System.Net.WebUtility.HtmlEncode(homePostOfficeBox) + "</p>";
							}

							string homeStateOrProvince = contact.PhysicalAddresses.HomeAddress.StateOrProvince;

							if (!string.IsNullOrEmpty(homeStateOrProvince))
							{
								detailsHtml = detailsHtml + "<p>HomeState::" + System.Net.WebUtility.HtmlEncode(homeStateOrProvince) + "</p>";
							}

							string homeStreet = contact.PhysicalAddresses.HomeAddress.Street;

							if (!string.IsNullOrEmpty(homeStreet))
							{
								detailsHtml = detailsHtml + "<p>HomeStreet::" + System.Net.WebUtility.HtmlEncode(homeStreet) + "</p>";
							}						

							string workAddress = contact.PhysicalAddresses.WorkAddress.Address;

							if (!string.IsNullOrEmpty(workAddress))
							{
								detailsHtml = detailsHtml + "<p>BusinessAddress::" + System.Net.WebUtility.HtmlEncode(workAddress) + "</p>";
							}

							string workCity = contact.PhysicalAddresses.WorkAddress.City;

							if (!string.IsNullOrEmpty(workCity))
							{
								detailsHtml = detailsHtml + "<p>BusinessCity::" + System.Net.WebUtility.HtmlEncode(workCity) + "</p>";
							}

							string workCountry = contact.PhysicalAddresses.WorkAddress.Country;

							if (!string.IsNullOrEmpty(workCountry))
							{
								detailsHtml = detailsHtml + "<p>BusinessCountry::" + System.Net.WebUtility.HtmlEncode(workCountry) + "</p>";
							}

							string workCountryCode = contact.PhysicalAddresses.WorkAddress.CountryCode;

							if (!string.IsNullOrEmpty(workCountryCode))
							{
								detailsHtml = detailsHtml + "<p>BusinessCountryCode::" + System.Net.WebUtility.HtmlEncode(workCountryCode) + "</p>";
							}

							string workPostalCode = contact.PhysicalAddresses.WorkAddress.PostalCode;

							if (!string.IsNullOrEmpty(workPostalCode))
							{
								detailsHtml = detailsHtml + "<p>BusinessPostCode::" + System.Net.WebUtility.HtmlEncode(workPostalCode) + "</p>";
							}

							string workPostOfficeBox = contact.PhysicalAddresses.WorkAddress.PostOfficeBox;

							if (!string.IsNullOrEmpty(workPostOfficeBox))
							{
								detailsHtml = detailsHtml + "<p>BusinessPostOfficeBox::" + System.Net.WebUtility.HtmlEncode(workPostOfficeBox) + "</p>";
							}

							string workStateOrProvince = contact.PhysicalAddresses.WorkAddress.StateOrProvince;

							if (!string.IsNullOrEmpty(workStateOrProvince))
							{
								detailsHtml = detailsHtml + "<p>BusinessState::" + System.Net.WebUtility.HtmlEncode(workStateOrProvince) + "</p>";
							}

							string workStreet = contact.PhysicalAddresses.WorkAddress.Street;

							if (!string.IsNullOrEmpty(workStreet))
							{
								detailsHtml = detailsHtml + "<p>BusinessStreet::" + System.Net.WebUtility.HtmlEncode(workStreet) + "</p>";
							}

							string otherAddress = contact.PhysicalAddresses.OtherAddress.Address;

							if (!string.IsNullOrEmpty(otherAddress))
							{
								detailsHtml = detailsHtml + "<p>OtherAddress::" + System.Net.WebUtility.HtmlEncode(otherAddress) + "</p>";
							}

							string otherCity = contact.PhysicalAddresses.OtherAddress.City;

							if (!string.IsNullOrEmpty(otherCity))
							{
								detailsHtml = detailsHtml + "<p>OtherCity::" + System.Net.WebUtility.HtmlEncode(otherCity) + "</p>";
							}

							string otherCountry = contact.PhysicalAddresses.OtherAddress.Country;

							if (!string.IsNullOrEmpty(otherCountry))
							{
								detailsHtml = detailsHtml + "<p>OtherCountry::" + System.Net.WebUtility.HtmlEncode(otherCountry) + "</p>";
							}

							string otherCountryCode = contact.PhysicalAddresses.OtherAddress.CountryCode;

							if (!string.IsNullOrEmpty(otherCountryCode))
							{
								detailsHtml = detailsHtml + "<p>OtherCountryCode::" + System.Net.WebUtility.HtmlEncode(otherCountryCode) + "</p>";
							}

							string otherPostalCode = contact.PhysicalAddresses.OtherAddress.PostalCode;

							if (!string.IsNullOrEmpty(otherPostalCode))
							{
								detailsHtml = detailsHtml + "<p>OtherPostCode::" + System.Net.WebUtility.HtmlEncode(otherPostalCode) + "</p>";
							}

							string otherPostOfficeBox = contact.PhysicalAddresses.OtherAddress.PostOfficeBox;

							if (!string.IsNullOrEmpty(otherPostOfficeBox))
							{
								detailsHtml = detailsHtml + "<p>OtherPostOfficeBox::" + System.Net.WebUtility.HtmlEncode(otherPostOfficeBox) + "</p>";
							}

							string otherStateOrProvince = contact.PhysicalAddresses.OtherAddress.StateOrProvince;

							if (!string.IsNullOrEmpty(otherStateOrProvince))
							{
								detailsHtml = detailsHtml + "<p>OtherState::" + System.Net.WebUtility.HtmlEncode(otherStateOrProvince) + "</p>";
							}

							string otherStreet = contact.PhysicalAddresses.OtherAddress.Street;

							if (!string.IsNullOrEmpty(otherStreet))
							{
								detailsHtml = detailsHtml + "<p>OtherStreet::" + System.Net.WebUtility.HtmlEncode(otherStreet) + "</p>";
							}

							// Email slots 1 to 3 each add a display name and an address when set.
							string email1DisplayName = contact.ElectronicAddresses.Email1.DisplayName;

							if (!string.IsNullOrEmpty(email1DisplayName))
							{
								detailsHtml = detailsHtml + "<p>Email1DisplayName::" + System.Net.WebUtility.HtmlEncode(email1DisplayName) + "</p>";
							}

							string email1Address = contact.ElectronicAddresses.Email1.EmailAddress;

							if (!string.IsNullOrEmpty(email1Address))
							{
								detailsHtml = detailsHtml + "<p>Email1Address::" + System.Net.WebUtility.HtmlEncode(email1Address) + "</p>";
							}

							string email2DisplayName = contact.ElectronicAddresses.Email2.DisplayName;

							if (!string.IsNullOrEmpty(email2DisplayName))
							{
								detailsHtml = detailsHtml + "<p>Email2DisplayName::" + System.Net.WebUtility.HtmlEncode(email2DisplayName) + "</p>";
							}

							string email2Address = contact.ElectronicAddresses.Email2.EmailAddress;

							if (!string.IsNullOrEmpty(email2Address))
							{
								detailsHtml = detailsHtml + "<p>Email2Address::" + System.Net.WebUtility.HtmlEncode(email2Address) + "</p>";
							}

							string email3DisplayName = contact.ElectronicAddresses.Email3.DisplayName;

							if (!string.IsNullOrEmpty(email3DisplayName))
							{
								detailsHtml = detailsHtml + "<p>Email3DisplayName::" + System.Net.WebUtility.HtmlEncode(email3DisplayName) + "</p>";
							}

							string email3Address = contact.ElectronicAddresses.Email3.EmailAddress;

							if (!string.IsNullOrEmpty(email3Address))
							{
								detailsHtml = detailsHtml + "<p>Email3Address::" + System.Net.WebUtility.HtmlEncode(email3Address) + "</p>";
							}

							string assistantTelephoneNumber = contact.Telephones.AssistantTelephoneNumber;

							if (!string.IsNullOrEmpty(assistantTelephoneNumber))
							{
								detailsHtml = detailsHtml + "<p>AssistantPhone::" + System.Net.WebUtility.HtmlEncode(assistantTelephoneNumber) + "</p>";
							}

							string business2TelephoneNumber = contact.Telephones.Business2TelephoneNumber;

							if (!string.IsNullOrEmpty(business2TelephoneNumber))
							{
								detailsHtml = detailsHtml + "<p>Business2Phone::" + System.Net.WebUtility.HtmlEncode(business2TelephoneNumber) + "</p>";
							}

							string businessTelephoneNumber = contact.Telephones.BusinessTelephoneNumber;

							if (!string.IsNullOrEmpty(businessTelephoneNumber))
							{
								detailsHtml = detailsHtml + "<p>BusinessPhone::" + System.Net.WebUtility.HtmlEncode(businessTelephoneNumber) + "</p>";
							}

							string callbackTelephoneNumber = contact.Telephones.CallbackTelephoneNumber;

							if (!string.IsNullOrEmpty(callbackTelephoneNumber))
							{
								detailsHtml = detailsHtml + "<p>CallbackPhone::" + System.Net.WebUtility.HtmlEncode(callbackTelephoneNumber) + "</p>";
							}

							// Fax numbers are read from ElectronicAddresses rather than
							// Telephones, but they are labelled as phones among the telephone
							// entries.
							string homeFaxNumber = contact.ElectronicAddresses.HomeFax.FaxNumber;

							if (!string.IsNullOrEmpty(homeFaxNumber))
							{
								detailsHtml = detailsHtml + "<p>HomeFaxPhone::" + System.Net.WebUtility.HtmlEncode(homeFaxNumber) + "</p>";
							}

							string businessFaxNumber = contact.ElectronicAddresses.BusinessFax.FaxNumber;

							if (!string.IsNullOrEmpty(businessFaxNumber))
							{
								detailsHtml = detailsHtml + "<p>BusinessFaxPhone::" + System.Net.WebUtility.HtmlEncode(businessFaxNumber) + "</p>";
							}

							string carTelephoneNumber = contact.Telephones.CarTelephoneNumber;

							if (!string.IsNullOrEmpty(carTelephoneNumber))
							{
								detailsHtml = detailsHtml + "<p>CarPhone::" + System.Net.WebUtility.HtmlEncode(carTelephoneNumber) + "</p>";
							}

							string companyMainTelephoneNumber = contact.Telephones.CompanyMainTelephoneNumber;

							if (!string.IsNullOrEmpty(companyMainTelephoneNumber))
							{
								detailsHtml = detailsHtml + "<p>CompanyPhone::" + System.Net.WebUtility.HtmlEncode(companyMainTelephoneNumber) + "</p>";
							}

							string home2TelephoneNumber = contact.Telephones.Home2TelephoneNumber;

							if (!string.IsNullOrEmpty(home2TelephoneNumber))
							{
								detailsHtml = detailsHtml + "<p>Home2Phone::" + System.Net.WebUtility.HtmlEncode(home2TelephoneNumber) + "</p>";
							}

							string homeTelephoneNumber = contact.Telephones.HomeTelephoneNumber;

							if (!string.IsNullOrEmpty(homeTelephoneNumber))
							{
								detailsHtml = detailsHtml + "<p>HomePhone::" + System.Net.WebUtility.HtmlEncode(homeTelephoneNumber) + "</p>";
							}

							string isdnNumber = contact.Telephones.IsdnNumber;

							if (!string.IsNullOrEmpty(isdnNumber))
							{
								detailsHtml = detailsHtml + "<p>ISDNPhone::" + System.Net.WebUtility.HtmlEncode(isdnNumber) + "</p>";
							}

							string mobileTelephoneNumber = contact.Telephones.MobileTelephoneNumber;

							if (!string.IsNullOrEmpty(mobileTelephoneNumber))
							{
								detailsHtml = detailsHtml + "<p>MobilePhone::" + System.Net.WebUtility.HtmlEncode(mobileTelephoneNumber) + "</p>";
							}

							string otherTelephoneNumber = contact.Telephones.OtherTelephoneNumber;

							if (!string.IsNullOrEmpty(otherTelephoneNumber))
							{
								detailsHtml = detailsHtml + "<p>OtherPhone::" + System.Net.WebUtility.HtmlEncode(otherTelephoneNumber) + "</p>";
							}

							string pagerTelephoneNumber = contact.Telephones.PagerTelephoneNumber;

							if (!string.IsNullOrEmpty(pagerTelephoneNumber))
							{
								detailsHtml = detailsHtml + "<p>PagerPhone::" + System.Net.WebUtility.HtmlEncode(pagerTelephoneNumber) + "</p>";
							}

							string primaryTelephoneNumber = contact.Telephones.PrimaryTelephoneNumber;

							if (!string.IsNullOrEmpty(primaryTelephoneNumber))
							{
								detailsHtml = detailsHtml + "<p>PrimaryPhone::" + System.Net.WebUtility.HtmlEncode(primaryTelephoneNumber) + "</p>";
							}

							string radioTelephoneNumber = contact.Telephones.RadioTelephoneNumber;

							if (!string.IsNullOrEmpty(radioTelephoneNumber))
							{
								detailsHtml = detailsHtml + "<p>RadioPhone::" + System.Net.WebUtility.HtmlEncode(radioTelephoneNumber) + "</p>";
							}

							string telexNumber = contact.Telephones.TelexNumber;

							if (!string.IsNullOrEmpty(telexNumber))
							{
								detailsHtml = detailsHtml + "<p>TelexPhone::" + System.Net.WebUtility.HtmlEncode(telexNumber) + "</p>";
							}

							string ttyTddPhoneNumber = contact.Telephones.TtyTddPhoneNumber;

							if (!string.IsNullOrEmpty(ttyTddPhoneNumber))
							{
								detailsHtml = detailsHtml + "<p>TTYTDDPhone::" + System.Net.WebUtility.HtmlEncode(ttyTddPhoneNumber) + "</p>";
							}

							string initials = contact.NameInfo.Initials;

							if (!string.IsNullOrEmpty(initials))
							{
								detailsHtml = detailsHtml + "<p>Initals::" + System.Net.WebUtility.HtmlEncode(initials) + "</p>";
							}

							string nickname = contact.NameInfo.Nickname;

							if (!string.IsNullOrEmpty(nickname))
							{
								detailsHtml = detailsHtml + "<p>NickName::" + System.Net.WebUtility.HtmlEncode(nickname) + "</p>";
							}

							// tempPath is a form field and is separate from the Path.GetTempPath()
							// used for the body; the frameset below refers to each file by the
							// path string it was written to.
							string detailsPath = tempPath + "extra.html";

							// The existing file is removed first, and StreamWriter with append set
							// to false would also replace it, so the page holds only this item's
							// fields, written as UTF-8.
							if (File.Exists(detailsPath))
							{
								File.Delete(detailsPath);
							}

							using (StreamWriter streamWriter = new StreamWriter(detailsPath, false, Encoding.UTF8))
							{
								streamWriter.Write(detailsHtml);
								streamWriter.Close();
							}

							string framesetPath = "";

							// The frameset splits the view into a top frame holding the field page
							// and a bottom frame holding the body file. Both file paths go into
							// the src attributes as raw strings.
							string framesetHtml = "<html xmlns=\"http://www.w3.org/1999/xhtml\" >";

							framesetHtml = framesetHtml + "<frameset bordercolor=\"#404040\" border=\"1\">";
							framesetHtml = framesetHtml + "<frame src=\"" + detailsPath + "\" name=\"top\" target=\"_self\"/>";
							framesetHtml = framesetHtml + "<frame src=\"" + bodyPath + "\" name=\"bottom\" target=\"_self\"/>";
							framesetHtml += "</frameset>";

							// A failure while writing the frameset is swallowed; the File.Exists
							// check below then decides whether the browser is pointed at it.
							try
							{
								framesetPath = tempPath + "body_new.tmp.html";

								if (File.Exists(framesetPath))
								{
									File.Delete(framesetPath);
								}

								using (StreamWriter streamWriter = new StreamWriter(framesetPath, false, Encoding.UTF8))
								{
									streamWriter.Write(framesetHtml);
									streamWriter.Close();
								}
							}
							catch
							{
							}

							// If the delete succeeded but the write failed, the file is missing
							// and the browser keeps its previous page. new Uri on an absolute
							// local path gives a file URI.
							if (framesetPath != "" && File.Exists(framesetPath))
							{
								browser_ribbon.Url = new Uri(framesetPath);
							}

						}
						else if (mapiMessage.MessageClass.ToLower().Contains("ipm.appointment"))
						{
							// The appointment page holds start date, end date, location and
							// subject. The date text is inserted without HtmlEncode, unlike
							// location and subject.
							string detailsHtml = "";

							Calendar calendar = new Calendar();
							calendar = (Calendar)mapiMessage.ToMapiMessageItem();

							string startDateText = calendar.StartDate.ToString();

							if (!string.IsNullOrEmpty(startDateText))
							{
								detailsHtml = detailsHtml + "<p>StartDate::" + startDateText + "</p>";
							}

							string endDateText = calendar.EndDate.ToString();

							if (!string.IsNullOrEmpty(endDateText))
							{
								detailsHtml = detailsHtml + "<p>EndDate::" + endDateText + "</p>";
							}

							if (calendar.Location != null)
							{
								string location = calendar.Location;
								if (!string.IsNullOrEmpty(location))
								{
									detailsHtml = detailsHtml + "<p>Location::" + System.Net.WebUtility.HtmlEncode(location) + "</p>";
								}
							}

							if (calendar.Subject != null)
							{
								string subject = calendar.Subject;
								if (!string.IsNullOrEmpty(subject))
								{
									detailsHtml = detailsHtml + "<p>Subject::" + System.Net.WebUtility.HtmlEncode(subject) + "</p>";
								}
							}

							// Every branch reuses the same extra.html and body_new.tmp.html names,
							// so only the most recently shown item's pages exist.
							string detailsPath = tempPath + "extra.html";

							if (File.Exists(detailsPath))
							{
								File.Delete(detailsPath);
							}

							using (StreamWriter streamWriter = new StreamWriter(detailsPath, false, Encoding.UTF8))
							{
								streamWriter.Write(detailsHtml);
								streamWriter.Close();
							}

							string framesetPath = "";

							string framesetHtml = "";

							framesetHtml = "<html xmlns=\"http://www.w3.org/1999/xhtml\" >";

							framesetHtml = framesetHtml + "<frameset bordercolor=\"#404040\" border=\"1\">";
							framesetHtml = framesetHtml + "<frame src=\"" + detailsPath + "\" name=\"top\" target=\"_self\"/>";
							framesetHtml = framesetHtml + "<frame src=\"" + bodyPath + "\" name=\"bottom\" target=\"_self\"/>";
							framesetHtml += "</frameset>";

							try
							{
								framesetPath = tempPath + "body_new.tmp.html";

								if (File.Exists(framesetPath))
								{
									File.Delete(framesetPath);
								}

								using (StreamWriter streamWriter = new StreamWriter(framesetPath, false, Encoding.UTF8))
								{
									streamWriter.Write(framesetHtml);
									streamWriter.Close();
								}
							}
							catch
							{
							}

							if (framesetPath != "" && File.Exists(framesetPath))
							{
								browser_ribbon.Url = new Uri(framesetPath);
							}
						}
						else if (mapiMessage.MessageClass.ToLower().Contains("ipm.task"))
						{
							// The task page holds start date, due date and subject and is built
							// the same way as the appointment page.
							string detailsHtml = "";

							Task task = new Task();
							task = (Task)mapiMessage.ToMapiMessageItem();

							string startDateText = task.StartDate.ToString();

							if (!string.IsNullOrEmpty(startDateText))
							{
								detailsHtml = detailsHtml + "<p>StartDate::" + startDateText + "</p>";
							}

							string dueDateText = task.DueDate.ToString();

							if (!string.IsNullOrEmpty(dueDateText))
							{
								detailsHtml = detailsHtml + "<p>DueDate::" + dueDateText + "</p>";
							}

							if (task.Subject != null)
							{
								string subject = task.Subject;
								if (!string.IsNullOrEmpty(subject))
								{
									detailsHtml = detailsHtml + "<p>Subject::" + System.Net.WebUtility.HtmlEncode(subject) + "</p>";
								}
							}

							string detailsPath = tempPath + "extra.html";

							if (File.Exists(detailsPath))
							{
								File.Delete(detailsPath);
							}

							using (StreamWriter streamWriter = new StreamWriter(detailsPath, false, Encoding.UTF8))
							{
								streamWriter.Write(detailsHtml);
								streamWriter.Close();
							}

							string framesetPath = "";

							string framesetHtml = "";

							framesetHtml = "<html xmlns=\"http://www.w3.org/1999/xhtml\" >";

							framesetHtml = framesetHtml + "<frameset bordercolor=\"#404040\" border=\"1\">";
							framesetHtml = framesetHtml + "<frame src=\"" + detailsPath + "\" name=\"top\" target=\"_self\"/>";
							framesetHtml = framesetHtml + "<frame src=\"" + bodyPath + "\" name=\"bottom\" target=\"_self\"/>";
							framesetHtml += "</frameset>";

							try
							{
								framesetPath = tempPath + "body_new.tmp.html";

								if (File.Exists(framesetPath))
								{
									File.Delete(framesetPath);
								}

								using (StreamWriter streamWriter = new StreamWriter(framesetPath, false, Encoding.UTF8))
								{
									streamWriter.Write(framesetHtml);
									streamWriter.Close();
								}
							}
							catch
							{
							}

							if (framesetPath != "" && File.Exists(framesetPath))
							{
								browser_ribbon.Url = new Uri(framesetPath);
							}
						}
						else if (bodyPath != "" && File.Exists(bodyPath))
						{
							// Items of any other class, plain mail included, show only the body
							// file, which is loaded directly as the HTML or text file written
							// above.
							browser_ribbon.Url = new Uri(bodyPath);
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
