// Stand-in for Aspose.Email (licence and save options), written from the calls in src/.
using System;
using System.IO;

namespace Aspose.Email
{
    // The stand-in accepts no licence and changes nothing: SetLicense always throws.
    public class License
    {
        public void SetLicense(Stream stream)
        {
            throw new InvalidOperationException("Aspose.Email stand-in: no licence is accepted.");
        }
    }

    public enum MailMessageSaveType
    {
        EmlxFormat,
        HtmlFormat
    }

    public class SaveOptions
    {
        internal readonly string Format;

        private SaveOptions(string format)
        {
            Format = format;
        }

        public static SaveOptions DefaultMsgUnicode => new SaveOptions("msg");

        public static SaveOptions DefaultEml => new SaveOptions("eml");

        public static SaveOptions CreateSaveOptions(MailMessageSaveType type)
        {
            return new SaveOptions(type == MailMessageSaveType.EmlxFormat ? "emlx" : "html");
        }
    }
}

namespace Aspose.Email.Calendar
{
    public enum AppointmentSaveFormat
    {
        Msg
    }
}
