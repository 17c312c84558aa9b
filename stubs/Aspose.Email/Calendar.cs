// Stand-in for Aspose.Email (commercial, not available here): the calendar part that the product calls.
// iCalendar (and vCard) content lines are parsed here: the served iCalendar library can't be restored for net48.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace Aspose.Email.Calendar
{
    public enum AppointmentFlags { None, Unsent }
    public enum AppointmentSaveFormat { Ics }
    public enum ReminderAction { Audio, Display, Email }

    public class AppointmentReminder
    {
        public ReminderAction Action { get; set; }
    }

    public class AppointmentReminderCollection : List<AppointmentReminder>
    {
    }

    /// <summary>
    /// One unfolded line of an iCalendar or vCard file: NAME;PARAM=VALUE:value.
    /// </summary>
    internal class ContentLine
    {
        internal string Name;
        internal string Parameters;
        internal string Value;

        internal bool HasType(string type)
        {
            return Parameters.ToUpperInvariant().Contains(type);
        }

        internal static List<ContentLine> Read(string text)
        {
            List<ContentLine> lines = new List<ContentLine>();
            foreach (string line in Regex.Replace(text, "\r?\n[ \t]", "").Split('\n'))
            {
                Match match = Regex.Match(line.TrimEnd('\r'), "^([A-Za-z0-9-]+)((?:;[^:]*)?):(.*)$");
                if (match.Success)
                {
                    lines.Add(new ContentLine
                    {
                        Name = match.Groups[1].Value.ToUpperInvariant(),
                        Parameters = match.Groups[2].Value,
                        Value = match.Groups[3].Value.Replace("\\n", "\n").Replace("\\N", "\n").Replace("\\,", ",").Replace("\\;", ";").Replace("\\\\", "\\")
                    });
                }
            }
            return lines;
        }

        internal static string Escape(string text)
        {
            return (text ?? string.Empty).Replace("\\", "\\\\").Replace(";", "\\;").Replace(",", "\\,").Replace("\r\n", "\\n").Replace("\n", "\\n");
        }
    }

    public class Appointment
    {
        public string Location { get; set; }
        public string Summary { get; set; }
        public string Description { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
        public MailAddress Organizer { get; set; }
        public MailAddressCollection Attendees { get; private set; }
        public MailAddressCollection OptionalAttendees { get; private set; } = new MailAddressCollection();
        public AppointmentReminderCollection Reminders { get; private set; } = new AppointmentReminderCollection();
        public AppointmentFlags Flags { get; set; }
        public string StartTimeZone { get; set; }
        public Recurrences.RecurrencePattern Recurrence { get; set; }

        public Appointment(string location, string summary, string description, DateTime startDate, DateTime endDate, MailAddress organizer, MailAddressCollection attendees)
        {
            Location = location;
            Summary = summary;
            Description = description;
            StartDate = startDate;
            EndDate = endDate;
            Organizer = organizer;
            Attendees = attendees ?? new MailAddressCollection();
        }

        /// <summary>
        /// Reads the first event of an iCalendar file; throws unless the file holds one.
        /// </summary>
        public static Appointment Load(string filePath)
        {
            return Parse(File.ReadAllText(filePath));
        }

        /// <summary>
        /// This stub reads only LOCATION, SUMMARY, DESCRIPTION, DTSTART, DTEND, ORGANIZER and
        /// ATTENDEE. It ignores TZID parameters, so a time without "Z" is taken as local, and it
        /// reads no RRULE into Recurrence. Aspose.Email applies the event's time zone and reads its
        /// recurrence.
        /// </summary>
        internal static Appointment Parse(string text)
        {
            List<ContentLine> lines = ContentLine.Read(text);
            int begin = lines.FindIndex(l => l.Name == "BEGIN" && l.Value.Trim().Equals("VEVENT", StringComparison.OrdinalIgnoreCase));
            if (!lines.Any(l => l.Name == "BEGIN" && l.Value.Trim().Equals("VCALENDAR", StringComparison.OrdinalIgnoreCase)) || begin < 0)
                throw new FormatException("Not an iCalendar event.");
            Func<string, string> field = name => lines.Skip(begin).TakeWhile(l => l.Name != "END").Where(l => l.Name == name).Select(l => l.Value).FirstOrDefault();
            Appointment appointment = new Appointment(field("LOCATION"), field("SUMMARY"), field("DESCRIPTION"), ParseDate(field("DTSTART")), ParseDate(field("DTEND")), null, null);
            string organizer = field("ORGANIZER");
            if (!string.IsNullOrEmpty(organizer))
                appointment.Organizer = new MailAddress(Regex.Replace(organizer, "^mailto:", "", RegexOptions.IgnoreCase), true);
            foreach (ContentLine attendee in lines.Skip(begin).Where(l => l.Name == "ATTENDEE"))
                appointment.Attendees.Add(new MailAddress(Regex.Replace(attendee.Value, "^mailto:", "", RegexOptions.IgnoreCase), true));
            return appointment;
        }

        private static DateTime ParseDate(string value)
        {
            if (string.IsNullOrEmpty(value))
                return DateTime.MinValue;
            if (value.EndsWith("Z", StringComparison.Ordinal))
                return DateTime.ParseExact(value, "yyyyMMdd'T'HHmmss'Z'", CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal).ToLocalTime();
            return DateTime.ParseExact(value, new[] { "yyyyMMdd'T'HHmmss", "yyyyMMdd" }, CultureInfo.InvariantCulture, DateTimeStyles.AssumeLocal);
        }

        private static string FormatDate(DateTime date)
        {
            return (date == DateTime.MinValue || date == DateTime.MaxValue ? date : date.ToUniversalTime()).ToString("yyyyMMdd'T'HHmmss'Z'", CultureInfo.InvariantCulture);
        }

        private string ToICalendar(string method)
        {
            StringBuilder ics = new StringBuilder();
            ics.Append("BEGIN:VCALENDAR\r\nVERSION:2.0\r\nPRODID:-//Aspose.Email stand-in//EN\r\n");
            if (method != null)
                ics.Append("METHOD:" + method + "\r\n");
            ics.Append("BEGIN:VEVENT\r\nUID:" + Guid.NewGuid() + "\r\n");
            ics.Append("DTSTART:" + FormatDate(StartDate) + "\r\nDTEND:" + FormatDate(EndDate) + "\r\n");
            ics.Append("SUMMARY:" + ContentLine.Escape(Summary) + "\r\nLOCATION:" + ContentLine.Escape(Location) + "\r\nDESCRIPTION:" + ContentLine.Escape(Description) + "\r\n");
            if (Organizer != null)
                ics.Append("ORGANIZER:mailto:" + Organizer.Address + "\r\n");
            foreach (MailAddress attendee in Attendees.Concat(OptionalAttendees))
                ics.Append("ATTENDEE:mailto:" + attendee.Address + "\r\n");
            ics.Append("END:VEVENT\r\nEND:VCALENDAR\r\n");
            return ics.ToString();
        }

        /// <summary>
        /// The appointment as a meeting request: a text/calendar view.
        /// </summary>
        public AlternateView RequestApointment()
        {
            return AlternateView.CreateAlternateViewFromString(ToICalendar("REQUEST"), null, "text/calendar");
        }

        /// <summary>
        /// This stub ignores saveFormat and writes no RRULE, VALARM or time zone, so Recurrence,
        /// Reminders and StartTimeZone are lost. Aspose.Email writes recurrence and reminders into
        /// its iCalendar output.
        /// </summary>
        public void Save(string path, AppointmentSaveFormat saveFormat)
        {
            File.WriteAllText(path, ToICalendar(null));
        }
    }
}

namespace Aspose.Email.Calendar.Recurrences
{
    public enum CalendarDay { Sunday, Monday, Tuesday, Wednesday, Thursday, Friday, Saturday }
    public enum CalendarMonth { None, January, February, March, April, May, June, July, August, September, October, November, December }
    public enum DayPosition { None, First, Second, Third, Fourth, Last }

    public abstract class RecurrencePattern
    {
        public DateTime EndDate { get; set; }
        public int Interval { get; set; }
        public int Occurs { get; set; }
        public CalendarDay WeekStart { get; set; }
    }

    public class YearlyRecurrencePattern : RecurrencePattern
    {
        public CalendarDay StartDay { get; set; }
        public CalendarMonth StartMonth { get; set; }
        public int StartOffset { get; set; }
        public DayPosition StartPosition { get; set; }
    }

    public class MonthlyRecurrencePattern : RecurrencePattern
    {
        public CalendarDay StartDay { get; set; }
        public int StartOffset { get; set; }
        public DayPosition StartPosition { get; set; }
    }

    public class WeeklyRecurrencePattern : RecurrencePattern
    {
        public CalendarDay[] StartDays { get; set; }

        public WeeklyRecurrencePattern(DateTime endDate, int interval)
        {
            EndDate = endDate;
            Interval = interval;
        }
    }

    public class DailyRecurrencePattern : RecurrencePattern
    {
        public DailyRecurrencePattern(DateTime endDate, int interval)
        {
            EndDate = endDate;
            Interval = interval;
        }
    }
}
