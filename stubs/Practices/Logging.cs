// Stand-in for Enterprise Library logging (no registry serves it): writes each entry through
// System.Diagnostics.Trace, so the listeners in the program's config decide where it goes.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;

namespace Microsoft.Practices.EnterpriseLibrary.Logging
{
    public class LogEntry
    {
        public LogEntry()
        {
            Categories = new List<string>();
            Severity = TraceEventType.Information;
            TimeStamp = DateTime.Now;
        }

        public int EventId { get; set; }

        public string Message { get; set; }

        public ICollection<string> Categories { get; private set; }

        public TraceEventType Severity { get; set; }

        public DateTime TimeStamp { get; set; }
    }

    public class ExceptionFormatter
    {
        /// <summary>Type, message and stack trace of the exception and each inner one.</summary>
        public string GetMessage(Exception exception)
        {
            StringBuilder message = new StringBuilder();
            for (Exception current = exception; current != null; current = current.InnerException)
            {
                if (current != exception)
                    message.AppendLine("Inner exception:");
                message.AppendLine(current.GetType().FullName + ": " + current.Message);
                message.AppendLine(current.StackTrace);
            }
            return message.ToString();
        }
    }

    public static class Logger
    {
        public static void Write(LogEntry entry)
        {
            Trace.WriteLine(string.Format("{0:yyyy-MM-dd HH:mm:ss} [{1}] {2} {3}: {4}",
                entry.TimeStamp, string.Join(", ", entry.Categories), entry.Severity, entry.EventId, entry.Message));
            Trace.Flush();
        }
    }
}
