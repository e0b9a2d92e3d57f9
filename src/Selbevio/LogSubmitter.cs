/*
 * Builds a plain-text report and sends it to the service's submitLog method. The report holds the
 * subject, optional details and a blank line, followed by the header, networking and log sections
 * that the platform subclass writes. The static LogSubmitter finds that subclass in
 * ImplementationContainer and does nothing, or reports failure, when none is registered.
 */
using System;
using System.Text;
using Selbevio.Modules;
using Selbevio.Net;

namespace Selbevio
{
    // Gathers a report (the platform's header, networking and log) and submits it to the service.
    public abstract class LogSubmitterBase
    {
        protected abstract string AppName { get; }
        protected abstract void AppendHeader (StringBuilder sb);
        protected abstract void AppendNetworking (StringBuilder sb);
        protected abstract void AppendLog (StringBuilder sb);

        /// <summary>
        /// Runs a property read that may throw, so one failing value cannot stop a report. A throw
        /// is recorded as its type name, for example "(SecurityException)".
        /// </summary>
        protected static string SafeProperty (Func<object> property)
        {
            try {
                var value = property ();
                return value == null ? "null" : value.ToString ();
            } catch (Exception e) {
                return "(" + e.GetType ().Name + ")";
            }
        }

        public void UnhandledException (object sender, UnhandledExceptionEventArgs args)
        {
            var e = args.ExceptionObject as Exception;
            // ExceptionObject need not be an Exception; its ToString still serves as the details.
            SubmitCrashLog (e == null ? "Unhandled exception" : e.Message, args.ExceptionObject.ToString ());
        }

        public void SubmitCrashLog (string message, string stackTrace)
        {
            // Passes no callback, so the outcome of a crash report is not observed.
            Submit ("crash", message, stackTrace, null);
        }

        public void Submit (string kind, string subject, string details, Action<bool> done)
        {
            var report = new StringBuilder ();
            report.AppendLine (subject);
            if (details != null)
                report.AppendLine (details);
            report.AppendLine ();
            AppendHeader (report);
            AppendNetworking (report);
            AppendLog (report);
            // The report is assembled before this check, so the subclass sections run even when
            // there is no session to send it through.
            if (Session.Implementation == null || Session.WebService == null) {
                if (done != null)
                    done (false);
                return;
            }
            // The answer's content is ignored by converting it to true, so success means only that
            // the service returned no error.
            Session.WebService.Call ("submitLog", SelbevioService.Args ("app", AppName, "kind", kind, "subject", subject, "log", report.ToString ()),
                o => true, result => { if (done != null) done (result.IsSuccess); });
        }
    }

    public static class LogSubmitter
    {
        static LogSubmitterBase Implementation {
            get { return ImplementationContainer<LogSubmitterBase>.Implementation; }
        }

        // A "what a terrible failure" report of a fatal log entry.
        public static void SubmitWtfLog (string subject, string message, Action<bool> done)
        {
            if (Implementation != null)
                Implementation.Submit ("wtf", subject, message, done);
        }

        // The user's own report, from the settings.
        public static void SubmitLog (Action<bool> done)
        {
            // Without an implementation, done is told of failure at once.
            if (Implementation == null)
                done (false);
            else
                Implementation.Submit ("user", "User submitted log", null, done);
        }
    }
}
