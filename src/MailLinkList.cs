/*
 * A data holder with no behaviour. Its properties carry a Notes document's list-row text, its body
 * in two forms, calendar locations, start and end with their time zones, and its attachments. Its
 * public fields carry contact details.
 */
using System.Collections.Generic;

namespace ObriDex
{
    /// <summary>
    /// One row of the mail list for a Notes document: a mail, a calendar entry or a contact.
    /// szNo is the row's 1-based position in the loaded view's list.
    /// </summary>
    public class MailLinkList
    {
        public int szNo { get; set; }
        public string szFrom { get; set; }
        public string szTo { get; set; }
        public string szCc { get; set; }
        public string szBcc { get; set; }
        public string szSubject { get; set; }
        public string szDate { get; set; }
        public string szTYPE { get; set; }
        public string szATTSTAT { get; set; }
        public string body { get; set; }
        public string plainbody { get; set; }
        public string locations { get; set; }
        public string startdate { get; set; }
        public string enddate { get; set; }
        public string startdate_timezone { get; set; }
        public string enddate_timezone { get; set; }
        /// <summary>
        /// Stays null until a caller assigns a list.
        /// </summary>
        public List<AttachmentList> List_Attachment { get; set; }

        /// <summary>
        /// These are fields, not properties, so if a list of rows is data-bound to a grid, none of
        /// them becomes a column; only the properties above do.
        /// </summary>
        public string ShortName, CompanyName, JobTitle, Department, Location, Comment, Assistant, Manager,
            Spouse, Children, OfficePhoneNumber, OfficeFAXPhoneNumber, CellPhoneNumber, PhoneNumber_6, PhoneNumber,
            HomeFAXPhoneNumber, WebSite, OfficeZIP, OfficeCountry, Zip, country, Birthday, Form, HomeAddress, FullName,
            AreaCodeFromLoc, MiscPhone1, MiscPhone2, MiscPhone3, PersPager, Anniversary, AltFullNameSort, MailDomain,
            MailSystem, NameDisplayPref, Title, Suffix, Categories, OfficeStreetAddress, OfficeCity, OfficeState,
            StreetAddress, City, State, FirstName, MiddleInitial, LastName, MailAddress, AltFullName,
            AltFullNameLanguage, InternetAddress, BusinessAddress;
    }
}
