// Stand-in for Aspose.Email.Mapi.MapiCalendar and MapiTask, written from the calls in src/.
// Both save as .msg through MsgKit (Appointment, Task) and are read back through MapiMessage.FromFile.
using System;
using System.IO;
using Kit = MsgKit;
using Reader = MsgReader.Outlook.Storage;

namespace Aspose.Email.Mapi
{
    public enum TaskSaveFormat
    {
        Msg
    }

    public class MapiCalendar : IMapiMessageItem
    {
        public string Subject { get; set; }
        public string Location { get; set; }
        public string Body { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
        public string MessageClass => "IPM.Appointment";
        public MapiAttachmentCollection Attachments { get; } = new MapiAttachmentCollection();

        /// <summary>
        /// The format argument is ignored, so this stub always writes MSG bytes, while Aspose
        /// writes the format it is asked for.
        /// </summary>
        public void Save(string path, Aspose.Email.Calendar.AppointmentSaveFormat format)
        {
            File.WriteAllBytes(path, ToMsg());
        }

        internal byte[] ToMsg()
        {
            using (var a = new Kit.Appointment(new Kit.Sender("", ""), Subject ?? ""))
            {
                a.Location = Location;
                a.BodyText = Body;
                a.MeetingStart = MsgUtil.Utc(StartDate) ?? MsgUtil.Unset;
                a.MeetingEnd = MsgUtil.Utc(EndDate) ?? MsgUtil.Unset;
                MsgUtil.AddAttachments(a.Attachments, Attachments);
                return MsgUtil.Bytes(a.Save);
            }
        }

        internal static MapiCalendar FromReader(Reader.Message m, MapiMessage message)
        {
            var c = new MapiCalendar
            {
                Subject = message.Subject,
                Location = MsgUtil.NullIfEmpty(m.Appointment.Location),
                Body = message.Body,
                StartDate = MsgUtil.Local(m.Appointment.Start),
                EndDate = MsgUtil.Local(m.Appointment.End)
            };
            c.Attachments.Items.AddRange(message.Attachments.Items);
            return c;
        }
    }

    public class MapiTask : IMapiMessageItem
    {
        public string Subject { get; set; }
        public string Body { get; internal set; }
        public DateTime StartDate { get; set; }
        public DateTime DueDate { get; set; }
        public string MessageClass => "IPM.Task";
        public MapiAttachmentCollection Attachments { get; } = new MapiAttachmentCollection();

        public void Save(string path, TaskSaveFormat format)
        {
            File.WriteAllBytes(path, ToMsg());
        }

        internal byte[] ToMsg()
        {
            using (var t = new Kit.Task(new Kit.Sender("", ""), Subject ?? ""))
            {
                t.BodyText = Body;
                t.StartDate = MsgUtil.Utc(StartDate);
                t.DueDate = MsgUtil.Utc(DueDate);
                MsgUtil.AddAttachments(t.Attachments, Attachments);
                return MsgUtil.Bytes(t.Save);
            }
        }

        internal static MapiTask FromReader(Reader.Message m, MapiMessage message)
        {
            var t = new MapiTask
            {
                Subject = message.Subject,
                Body = message.Body,
                StartDate = MsgUtil.Local(m.Task.StartDate),
                DueDate = MsgUtil.Local(m.Task.DueDate)
            };
            t.Attachments.Items.AddRange(message.Attachments.Items);
            return t;
        }
    }
}
