// Stand-in for Hyena.Log: the logging front Selbevio writes to; entries go to Log.Handler, else to stderr.
using System;

namespace Hyena
{
    public enum LogPriority
    {
        Verbose,
        Debug,
        Info,
        Warning,
        Error,
        Critical,
        Fatal
    }

    public class LogEntry
    {
        public LogEntry (LogPriority priority, string tag, Exception exception, string format, object [] args)
        {
            Priority = priority;
            Tag = tag;
            MessageSubject = format;
            FormattedMessage = args == null || args.Length == 0 ? format : String.Format (format, args);
            if (exception != null)
                FormattedMessage += Environment.NewLine + exception;
        }

        public LogPriority Priority { get; private set; }
        public string Tag { get; private set; }
        public string MessageSubject { get; private set; }
        public string FormattedMessage { get; private set; }
    }

    public static class Log
    {
        public static Action<LogEntry> Handler;

        public static void Debug (string tag, string format, params object [] args)
        {
            Write (LogPriority.Debug, tag, null, format, args);
        }

        public static void Info (string tag, string format, params object [] args)
        {
            Write (LogPriority.Info, tag, null, format, args);
        }

        public static void Info (string tag, Exception e, string format, params object [] args)
        {
            Write (LogPriority.Info, tag, e, format, args);
        }

        public static void Warning (string tag, string format, params object [] args)
        {
            Write (LogPriority.Warning, tag, null, format, args);
        }

        public static void Warning (string tag, Exception e, string format, params object [] args)
        {
            Write (LogPriority.Warning, tag, e, format, args);
        }

        public static void Error (string tag, string format, params object [] args)
        {
            Write (LogPriority.Error, tag, null, format, args);
        }

        public static void Error (string tag, Exception e, string format, params object [] args)
        {
            Write (LogPriority.Error, tag, e, format, args);
        }

        static void Write (LogPriority priority, string tag, Exception e, string format, object [] args)
        {
            var entry = new LogEntry (priority, tag, e, format ?? String.Empty, args);
            var handler = Handler;
            if (handler != null)
                handler (entry);
            else
                Console.Error.WriteLine ("[{0}] {1}: {2}", entry.Priority, entry.Tag, entry.FormattedMessage);
        }
    }
}
