// Stand-in for Aspose.Email.Mapi.MapiContact and its property sets, written from the calls in src/.
// Saves as .msg (MsgKit Contact) or as vCard 3.0 text; a .msg contact is read back through MapiMessage.FromFile.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using Kit = MsgKit;
using Reader = MsgReader.Outlook.Storage;

namespace Aspose.Email.Mapi
{
    public enum ContactSaveFormat
    {
        Msg,
        VCard
    }

    public class MapiContactNamePropertySet
    {
        /// <summary>
        /// Several members of these property sets have internal setters here, such as DisplayName,
        /// MiddleName, ManagerName and Assistant. Callers outside this assembly can only read them,
        /// whereas Aspose lets callers set them.
        /// </summary>
        public string DisplayName { get; internal set; }
        public string GivenName { get; set; }
        public string MiddleName { get; internal set; }
        public string Surname { get; set; }
        public string Initials { get; set; }
        public string Nickname { get; set; }
    }

    public class MapiContactProfessionalPropertySet
    {
        public string CompanyName { get; set; }
        public string Title { get; set; }
        public string DepartmentName { get; set; }
        public string ManagerName { get; internal set; }
        public string OfficeLocation { get; internal set; }
        public string Profession { get; internal set; }
        public string Assistant { get; internal set; }
    }

    public class MapiContactPhysicalAddress
    {
        public string Address { get; set; }
        public string Street { get; set; }
        public string City { get; set; }
        public string StateOrProvince { get; set; }
        public string PostalCode { get; set; }
        public string Country { get; set; }
        public string CountryCode { get; internal set; }
        public string PostOfficeBox { get; internal set; }
    }

    public class MapiContactPhysicalAddressPropertySet
    {
        public MapiContactPhysicalAddress HomeAddress { get; } = new MapiContactPhysicalAddress();
        public MapiContactPhysicalAddress WorkAddress { get; } = new MapiContactPhysicalAddress();
        public MapiContactPhysicalAddress OtherAddress { get; } = new MapiContactPhysicalAddress();
    }

    public class MapiContactPersonalInfoPropertySet
    {
        public string SpouseName { get; set; }
        public string[] Children { get; set; }
        public string PersonalHomePage { get; set; }
        public string BusinessHomePage { get; internal set; }
    }

    public class MapiContactTelephonePropertySet
    {
        public string AssistantTelephoneNumber { get; internal set; }
        public string BusinessTelephoneNumber { get; set; }
        public string Business2TelephoneNumber { get; set; }
        public string CallbackTelephoneNumber { get; internal set; }
        public string CarTelephoneNumber { get; set; }
        public string CompanyMainTelephoneNumber { get; internal set; }
        public string HomeTelephoneNumber { get; set; }
        public string Home2TelephoneNumber { get; internal set; }
        public string IsdnNumber { get; internal set; }
        public string MobileTelephoneNumber { get; set; }
        public string OtherTelephoneNumber { get; internal set; }
        public string PagerTelephoneNumber { get; set; }
        public string PrimaryTelephoneNumber { get; internal set; }
        public string RadioTelephoneNumber { get; internal set; }
        public string TelexNumber { get; internal set; }
        public string TtyTddPhoneNumber { get; set; }
    }

    public class MapiContactElectronicAddress
    {
        public string DisplayName { get; set; }
        public string EmailAddress { get; set; }
        public string FaxNumber { get; set; }
    }

    public class MapiContactElectronicAddressPropertySet
    {
        public MapiContactElectronicAddress BusinessFax { get; } = new MapiContactElectronicAddress();
        public MapiContactElectronicAddress HomeFax { get; } = new MapiContactElectronicAddress();
        public MapiContactElectronicAddress Email1 { get; } = new MapiContactElectronicAddress();
        public MapiContactElectronicAddress Email2 { get; } = new MapiContactElectronicAddress();
        public MapiContactElectronicAddress Email3 { get; } = new MapiContactElectronicAddress();
    }

    public class MapiContactEventPropertySet
    {
        public DateTime Birthday { get; set; }
        public DateTime WeddingAnniversary { get; set; }
    }

    public class MapiContact : IMapiMessageItem
    {
        public MapiContactNamePropertySet NameInfo { get; } = new MapiContactNamePropertySet();
        public MapiContactProfessionalPropertySet ProfessionalInfo { get; } = new MapiContactProfessionalPropertySet();
        public MapiContactPhysicalAddressPropertySet PhysicalAddresses { get; } = new MapiContactPhysicalAddressPropertySet();
        public MapiContactPersonalInfoPropertySet PersonalInfo { get; } = new MapiContactPersonalInfoPropertySet();
        public MapiContactTelephonePropertySet Telephones { get; } = new MapiContactTelephonePropertySet();
        public MapiContactElectronicAddressPropertySet ElectronicAddresses { get; } = new MapiContactElectronicAddressPropertySet();
        public MapiContactEventPropertySet Events { get; } = new MapiContactEventPropertySet();
        public MapiAttachmentCollection Attachments { get; } = new MapiAttachmentCollection();
        public string Body { get; set; }
        public string MessageClass => "IPM.Contact";

        // The display name saved: the one read from a file, else given, middle and surname.
        private string FullName => NameInfo.DisplayName
            ?? string.Join(" ", new[] { NameInfo.GivenName, NameInfo.MiddleName, NameInfo.Surname }.Where(s => !string.IsNullOrEmpty(s)));

        public void Save(string path, ContactSaveFormat format)
        {
            if (format == ContactSaveFormat.VCard)
            {
                File.WriteAllText(path, ToVCard(), new UTF8Encoding(false));
            }
            else
            {
                File.WriteAllBytes(path, ToMsg());
            }
        }

        internal byte[] ToMsg()
        {
            var n = NameInfo;
            var p = ProfessionalInfo;
            var i = PersonalInfo;
            var t = Telephones;
            var e = ElectronicAddresses;
            var home = PhysicalAddresses.HomeAddress;
            var work = PhysicalAddresses.WorkAddress;
            var other = PhysicalAddresses.OtherAddress;
            using (var c = new Kit.Contact(new Kit.Sender("", ""), FullName))
            {
                c.BodyText = Body;
                c.GivenName = n.GivenName;
                c.MiddleName = n.MiddleName;
                c.SurName = n.Surname;
                c.Initials = n.Initials;
                c.NickName = n.Nickname;
                c.CompanyMain = new Kit.ContactCompanyMain { Name = p.CompanyName, TelephoneNumber = t.CompanyMainTelephoneNumber };
                c.Title = p.Title;
                c.DepartmentName = p.DepartmentName;
                c.ManagerName = p.ManagerName;
                c.OfficeLocation = p.OfficeLocation;
                c.Profession = p.Profession;
                c.Assistant = new Kit.ContactAssistant { Name = p.Assistant, TelephoneNumber = t.AssistantTelephoneNumber };
                c.SpouseName = i.SpouseName;
                c.ChildrensNames = i.Children?.ToList();
                c.PersonalHomePage = i.PersonalHomePage;
                c.Business = new Kit.ContactBusiness
                {
                    Street = work.Street, City = work.City, State = work.StateOrProvince, PostalCode = work.PostalCode, Country = work.Country,
                    TelephoneNumber = t.BusinessTelephoneNumber, FaxNumber = e.BusinessFax.FaxNumber, HomePage = i.BusinessHomePage
                };
                c.Home = new Kit.ContactHome
                {
                    Street = home.Street, City = home.City, PostalCode = home.PostalCode, Country = home.Country,
                    TelephoneNumber = t.HomeTelephoneNumber, TelephoneNumber2 = t.Home2TelephoneNumber, FaxNumber = e.HomeFax.FaxNumber
                };
                c.Other = new Kit.ContactOther
                {
                    Street = other.Street, City = other.City, State = other.StateOrProvince, PostalCode = other.PostalCode, Country = other.Country,
                    TelephoneNumber = t.OtherTelephoneNumber
                };
                c.OfficeTelephoneNumber = t.Business2TelephoneNumber;
                c.CallBackTelePhoneNumber = t.CallbackTelephoneNumber;
                c.CarTelePhoneNumber = t.CarTelephoneNumber;
                c.ISDNNumber = t.IsdnNumber;
                c.MobileTelephoneNumber = t.MobileTelephoneNumber;
                c.PagerTelephoneNumber = t.PagerTelephoneNumber;
                c.PrimaryTelephoneNumber = t.PrimaryTelephoneNumber;
                c.RadioTelephoneNumber = t.RadioTelephoneNumber;
                c.TelexNumber = t.TelexNumber;
                c.TTYTDDPhoneNumber = t.TtyTddPhoneNumber;
                c.Email1 = Mail(e.Email1);
                c.Email2 = Mail(e.Email2);
                c.Email3 = Mail(e.Email3);
                c.BirthDay = MsgUtil.Utc(Events.Birthday);
                c.WeddingAnniversary = MsgUtil.Utc(Events.WeddingAnniversary);
                // MsgKit has no setter for these: the full address texts, the display name, and
                // the home state (its tag is not public in MsgKit 3.0.5).
                Add(c, Kit.NamedPropertyTags.PidLidHomeAddress, home.Address);
                Add(c, Kit.NamedPropertyTags.PidLidWorkAddress, work.Address);
                Add(c, Kit.NamedPropertyTags.PidLidOtherAddress, other.Address);
                c.AddProperty(Kit.PropertyTags.PR_DISPLAY_NAME_W, FullName);
                if (home.StateOrProvince != null)
                {
                    var tag = typeof(Kit.PropertyTags).GetProperty("PR_HOME_ADDRESS_STATE_OR_PROVINCE_W", BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
                    c.AddProperty((Kit.PropertyTags.PropertyTag)tag.GetValue(null), home.StateOrProvince);
                }
                MsgUtil.AddAttachments(c.Attachments, Attachments);
                return MsgUtil.Bytes(c.Save);
            }
        }

        private static Kit.Address Mail(MapiContactElectronicAddress a)
        {
            return a.EmailAddress == null && a.DisplayName == null ? null : new Kit.Address(a.EmailAddress ?? "", a.DisplayName ?? "");
        }

        private static void Add(Kit.Contact c, Kit.NamedPropertyTag tag, string value)
        {
            if (value != null)
            {
                c.AddProperty(tag, value);
            }
        }

        internal static MapiContact FromReader(Reader.Message m, MapiMessage message)
        {
            var k = m.Contact;
            var c = new MapiContact { Body = message.Body };
            c.Attachments.Items.AddRange(message.Attachments.Items);
            var n = c.NameInfo;
            n.DisplayName = MsgUtil.NullIfEmpty(k.DisplayName);
            n.GivenName = MsgUtil.NullIfEmpty(k.GivenName);
            n.MiddleName = MsgUtil.NullIfEmpty(k.MiddleName);
            n.Surname = MsgUtil.NullIfEmpty(k.SurName);
            n.Initials = MsgUtil.NullIfEmpty(k.Initials);
            n.Nickname = MsgUtil.StringProperty(m, "3A4F");
            var p = c.ProfessionalInfo;
            p.CompanyName = MsgUtil.NullIfEmpty(k.Company);
            p.Title = MsgUtil.NullIfEmpty(k.Function);
            p.DepartmentName = MsgUtil.NullIfEmpty(k.Department);
            p.ManagerName = MsgUtil.StringProperty(m, "3A4E");
            p.OfficeLocation = MsgUtil.StringProperty(m, "3A19");
            p.Profession = MsgUtil.NullIfEmpty(k.Profession);
            p.Assistant = MsgUtil.NullIfEmpty(k.AssistantName);
            Fill(c.PhysicalAddresses.HomeAddress, k.HomeAddress, k.HomeAddressStreet, k.HomeAddressCity, k.HomeAddressState,
                k.HomeAddressPostalCode, k.HomeAddressCountry, MsgUtil.StringProperty(m, "3A5E"));
            Fill(c.PhysicalAddresses.WorkAddress, k.WorkAddress, k.BusinessAddressStreet, k.BusinessAddressCity, k.BusinessAddressState,
                k.BusinessAddressPostalCode, k.BusinessAddressCountry, MsgUtil.StringProperty(m, "3A2B"));
            Fill(c.PhysicalAddresses.OtherAddress, k.OtherAddress, k.OtherAddressStreet, k.OtherAddressCity, k.OtherAddressState,
                k.OtherAddressPostalCode, k.OtherAddressCountry, MsgUtil.StringProperty(m, "3A64"));
            var i = c.PersonalInfo;
            i.SpouseName = MsgUtil.NullIfEmpty(k.SpouseName);
            i.Children = MsgUtil.StringProperty(m, "3A58")?.Split(new[] { ", " }, StringSplitOptions.None);
            i.PersonalHomePage = MsgUtil.StringProperty(m, "3A50");
            i.BusinessHomePage = MsgUtil.NullIfEmpty(k.BusinessHomePage);
            var t = c.Telephones;
            t.AssistantTelephoneNumber = MsgUtil.NullIfEmpty(k.AssistantTelephoneNumber);
            t.BusinessTelephoneNumber = MsgUtil.NullIfEmpty(k.BusinessTelephoneNumber);
            t.Business2TelephoneNumber = MsgUtil.NullIfEmpty(k.BusinessTelephoneNumber2);
            t.CallbackTelephoneNumber = MsgUtil.NullIfEmpty(k.CallbackTelephoneNumber);
            t.CarTelephoneNumber = MsgUtil.NullIfEmpty(k.CarTelephoneNumber);
            t.CompanyMainTelephoneNumber = MsgUtil.NullIfEmpty(k.CompanyMainTelephoneNumber);
            t.HomeTelephoneNumber = MsgUtil.NullIfEmpty(k.HomeTelephoneNumber);
            t.Home2TelephoneNumber = MsgUtil.NullIfEmpty(k.HomeTelephoneNumber2);
            t.IsdnNumber = MsgUtil.NullIfEmpty(k.ISDNNumber);
            t.MobileTelephoneNumber = MsgUtil.NullIfEmpty(k.CellularTelephoneNumber);
            t.OtherTelephoneNumber = MsgUtil.NullIfEmpty(k.OtherTelephoneNumber);
            t.PagerTelephoneNumber = MsgUtil.NullIfEmpty(k.BeeperTelephoneNumber);
            t.PrimaryTelephoneNumber = MsgUtil.NullIfEmpty(k.PrimaryTelephoneNumber);
            t.RadioTelephoneNumber = MsgUtil.NullIfEmpty(k.RadioTelephoneNumber);
            t.TelexNumber = MsgUtil.NullIfEmpty(k.TelexNumber);
            t.TtyTddPhoneNumber = MsgUtil.StringProperty(m, "3A4B");
            var e = c.ElectronicAddresses;
            e.BusinessFax.FaxNumber = MsgUtil.NullIfEmpty(k.BusinessFaxNumber);
            e.HomeFax.FaxNumber = MsgUtil.NullIfEmpty(k.HomeFaxNumber);
            e.Email1.DisplayName = MsgUtil.NullIfEmpty(k.Email1DisplayName);
            e.Email1.EmailAddress = MsgUtil.NullIfEmpty(k.Email1EmailAddress);
            e.Email2.DisplayName = MsgUtil.NullIfEmpty(k.Email2DisplayName);
            e.Email2.EmailAddress = MsgUtil.NullIfEmpty(k.Email2EmailAddress);
            e.Email3.DisplayName = MsgUtil.NullIfEmpty(k.Email3DisplayName);
            e.Email3.EmailAddress = MsgUtil.NullIfEmpty(k.Email3EmailAddress);
            c.Events.Birthday = MsgUtil.Local(k.Birthday);
            c.Events.WeddingAnniversary = MsgUtil.Local(k.WeddingAnniversary);
            return c;
        }

        private static void Fill(MapiContactPhysicalAddress a, string address, string street, string city, string state, string postalCode, string country, string box)
        {
            a.Address = MsgUtil.NullIfEmpty(address);
            a.Street = MsgUtil.NullIfEmpty(street);
            a.City = MsgUtil.NullIfEmpty(city);
            a.StateOrProvince = MsgUtil.NullIfEmpty(state);
            a.PostalCode = MsgUtil.NullIfEmpty(postalCode);
            a.Country = MsgUtil.NullIfEmpty(country);
            a.PostOfficeBox = box;
        }

        // vCard 3.0 (RFC 2426); fields with no vCard property use X- names. Lines are not folded.
        internal string ToVCard()
        {
            var n = NameInfo;
            var p = ProfessionalInfo;
            var i = PersonalInfo;
            var t = Telephones;
            var e = ElectronicAddresses;
            var sb = new StringBuilder("BEGIN:VCARD\r\nVERSION:3.0\r\n");
            sb.Append("N:" + Esc(n.Surname) + ";" + Esc(n.GivenName) + ";" + Esc(n.MiddleName) + ";;\r\n");
            sb.Append("FN:" + Esc(FullName) + "\r\n");
            if (p.CompanyName != null || p.DepartmentName != null)
            {
                sb.Append("ORG:" + Esc(p.CompanyName) + ";" + Esc(p.DepartmentName) + "\r\n");
            }
            Adr(sb, "HOME", PhysicalAddresses.HomeAddress);
            Adr(sb, "WORK", PhysicalAddresses.WorkAddress);
            Adr(sb, "X-OTHER", PhysicalAddresses.OtherAddress);
            string[] fields =
            {
                "NICKNAME", n.Nickname, "X-INITIALS", n.Initials, "TITLE", p.Title, "ROLE", p.Profession,
                "X-MANAGER", p.ManagerName, "X-ASSISTANT", p.Assistant, "X-OFFICE-LOCATION", p.OfficeLocation,
                "TEL;TYPE=WORK,VOICE", t.BusinessTelephoneNumber, "TEL;TYPE=WORK", t.Business2TelephoneNumber,
                "TEL;TYPE=HOME,VOICE", t.HomeTelephoneNumber, "TEL;TYPE=HOME", t.Home2TelephoneNumber,
                "TEL;TYPE=CELL", t.MobileTelephoneNumber, "TEL;TYPE=CAR", t.CarTelephoneNumber, "TEL;TYPE=PAGER", t.PagerTelephoneNumber,
                "TEL;TYPE=ISDN", t.IsdnNumber, "TEL;TYPE=PREF", t.PrimaryTelephoneNumber, "TEL;TYPE=VOICE", t.OtherTelephoneNumber,
                "TEL;TYPE=X-ASSISTANT", t.AssistantTelephoneNumber, "TEL;TYPE=X-CALLBACK", t.CallbackTelephoneNumber,
                "TEL;TYPE=X-COMPANY", t.CompanyMainTelephoneNumber, "TEL;TYPE=X-RADIO", t.RadioTelephoneNumber,
                "TEL;TYPE=X-TELEX", t.TelexNumber, "TEL;TYPE=X-TTYTDD", t.TtyTddPhoneNumber,
                "TEL;TYPE=WORK,FAX", e.BusinessFax.FaxNumber, "TEL;TYPE=HOME,FAX", e.HomeFax.FaxNumber,
                "EMAIL;TYPE=INTERNET", e.Email1.EmailAddress, "EMAIL;TYPE=INTERNET", e.Email2.EmailAddress, "EMAIL;TYPE=INTERNET", e.Email3.EmailAddress,
                "URL", i.PersonalHomePage, "URL;TYPE=WORK", i.BusinessHomePage, "X-SPOUSE", i.SpouseName,
                "BDAY", Day(Events.Birthday), "X-ANNIVERSARY", Day(Events.WeddingAnniversary), "NOTE", Body
            };
            for (int k = 0; k < fields.Length; k += 2)
            {
                if (!string.IsNullOrEmpty(fields[k + 1]))
                {
                    sb.Append(fields[k] + ":" + Esc(fields[k + 1]) + "\r\n");
                }
            }
            foreach (string child in i.Children ?? new string[0])
            {
                sb.Append("X-CHILD:" + Esc(child) + "\r\n");
            }
            sb.Append("END:VCARD\r\n");
            return sb.ToString();
        }

        private static void Adr(StringBuilder sb, string type, MapiContactPhysicalAddress a)
        {
            if (a.PostOfficeBox != null || a.Street != null || a.City != null || a.StateOrProvince != null || a.PostalCode != null || a.Country != null)
            {
                sb.Append("ADR;TYPE=" + type + ":" + Esc(a.PostOfficeBox) + ";;" + Esc(a.Street) + ";" + Esc(a.City) + ";"
                    + Esc(a.StateOrProvince) + ";" + Esc(a.PostalCode) + ";" + Esc(a.Country) + "\r\n");
            }
            if (a.Address != null)
            {
                sb.Append("LABEL;TYPE=" + type + ":" + Esc(a.Address) + "\r\n");
            }
        }

        private static string Day(DateTime d) => d == default(DateTime) ? null : d.ToString("yyyy-MM-dd");

        private static string Esc(string s)
        {
            return (s ?? "").Replace("\\", "\\\\").Replace(";", "\\;").Replace(",", "\\,").Replace("\r\n", "\\n").Replace("\n", "\\n").Replace("\r", "\\n");
        }
    }
}
