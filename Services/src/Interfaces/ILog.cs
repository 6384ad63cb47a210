/*
 * Declares a levelled logging contract running from Fatal down to Trace, plus a call that sets the
 * output file, level and startup deletion, and a switch for report logging. Fatal, Error and Trace
 * also accept an exception and extra arguments.
 */
using System;

namespace Services.Interfaces
{
    public interface ILog
    {
        bool IsLogReportsEnabled { get; set; }

        void ConfigLogger(string fileName, int level, bool deleteOnStartup, bool useAbsolutePath);
        void Fatal(string message);
        void Fatal(string message, Exception exception, params object[] args);

        void Error(string message);
        void Error(string message, Exception exception, params object[] args);

        void Warn(string message);

        void Info(string message);

        void Debug(string message);

        void Trace(string message);
        void Trace(string message, Exception exception, params object[] args);
    }
}
