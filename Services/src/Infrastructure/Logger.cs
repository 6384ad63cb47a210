using System;
using System.IO;
using System.Text;
using Services.Definitions;
using Services.Interfaces;

namespace Services.Infrastructure
{
    /// <summary>
    /// The levels ConfigLogger takes as an int, lowest first.
    /// </summary>
    public enum LogLevel
    {
        Trace = 0,
        Debug = 1,
        Info = 2,
        Warn = 3,
        Error = 4,
        Fatal = 5
    }

    /// <summary>
    /// Appends one line per message (time, level, message) to a file. Messages under the configured
    /// level are dropped; nothing is written before ConfigLogger or while IsLogReportsEnabled is
    /// false.
    /// </summary>
    public class Logger : ILog
    {
        private static readonly object WriteLock = new object();

        private string _filePath;
        private LogLevel _level;

        public bool IsLogReportsEnabled { get; set; } = true;

        /// <summary>
        /// fileName is taken as is when useAbsolutePath is true, else under %AppData%\ + the app
        /// name. deleteOnStartup deletes the file that is already there.
        /// </summary>
        public void ConfigLogger(string fileName, int level, bool deleteOnStartup, bool useAbsolutePath)
        {
            var path = useAbsolutePath ? fileName : Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), Constants.FennoLinAppName, fileName);
            lock (WriteLock)
            {
                _filePath = Path.GetFullPath(path);
                _level = (LogLevel)level;
                Directory.CreateDirectory(Path.GetDirectoryName(_filePath));
                if (deleteOnStartup)
                {
                    File.Delete(_filePath);
                }
            }
        }

        public void Fatal(string message) { Write(LogLevel.Fatal, message, null, null); }

        public void Fatal(string message, Exception exception, params object[] args) { Write(LogLevel.Fatal, message, exception, args); }

        public void Error(string message) { Write(LogLevel.Error, message, null, null); }

        public void Error(string message, Exception exception, params object[] args) { Write(LogLevel.Error, message, exception, args); }

        public void Warn(string message) { Write(LogLevel.Warn, message, null, null); }

        public void Info(string message) { Write(LogLevel.Info, message, null, null); }

        public void Debug(string message) { Write(LogLevel.Debug, message, null, null); }

        public void Trace(string message) { Write(LogLevel.Trace, message, null, null); }

        public void Trace(string message, Exception exception, params object[] args) { Write(LogLevel.Trace, message, exception, args); }

        /// <summary>
        /// The message is formatted with args when there are any; the exception's text follows it.
        /// </summary>
        private void Write(LogLevel level, string message, Exception exception, object[] args)
        {
            if (!IsLogReportsEnabled || _filePath == null || level < _level)
            {
                return;
            }

            var line = new StringBuilder();
            line.Append(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff")).Append(" [").Append(level.ToString().ToUpperInvariant()).Append("] ");
            line.Append(args != null && args.Length > 0 ? string.Format(message, args) : message);
            if (exception != null)
            {
                line.Append(Environment.NewLine).Append(exception);
            }
            line.Append(Environment.NewLine);

            lock (WriteLock)
            {
                File.AppendAllText(_filePath, line.ToString());
            }
        }
    }
}
