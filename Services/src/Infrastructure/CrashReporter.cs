using System;
using System.Collections;
using System.Text;
using Services.Interfaces;
using SharpRaven.Data;

namespace Services.Infrastructure
{
    /// <summary>
    /// Records crash reports in the program's log, since the crash-report server can't be had.
    /// </summary>
    public static class CrashReporter
    {
        /// <summary>
        /// The program's log: the start sets it to the logger it configures. Reports made before
        /// that are dropped.
        /// </summary>
        public static ILog Log { get; set; }

        /// <summary>
        /// Writes the level, every Data entry and the exception (message and stack) to the log, as a
        /// warning for ErrorLevel.Warning and as an error otherwise.
        /// </summary>
        public static void Report(Exception ex, ErrorLevel level)
        {
            var log = Log;
            if (log == null)
            {
                return;
            }

            var text = new StringBuilder("[CrashReporter] " + level + ":");
            foreach (DictionaryEntry entry in ex.Data)
            {
                text.Append(" ").Append(entry.Key).Append("=").Append(entry.Value).Append(";");
            }
            text.Append(Environment.NewLine).Append(ex);

            if (level == ErrorLevel.Warning)
            {
                log.Warn(text.ToString());
            }
            else
            {
                log.Error(text.ToString());
            }
        }
    }
}
