using System;

namespace uFdiUIP.Core.Log
{
    /// <summary>
    /// Where a message is meant to go: the log file (FILE), or the log file and nowhere else
    /// (FileOnly).
    /// </summary>
    public enum LogType
    {
        FILE,
        FileOnly
    }

    public interface ILogger
    {
        void Error(string message, LogType logType = LogType.FILE);

        void Debug(string message, LogType logType = LogType.FILE);

        void Exception(string message, Exception exception, LogType logType = LogType.FILE);

        /// <summary>
        /// Marks entry into a block of work, at debug level.
        /// </summary>
        void EnterBlockMessage(string message);
    }

    /// <summary>
    /// Writes through UIP's UIP.Log (NLog), whose configuration chooses the targets; both log
    /// types go the same way.
    /// </summary>
    public class Logger : ILogger
    {
        public void Error(string message, LogType logType = LogType.FILE)
        {
            global::UIP.Log.Error(message);
        }

        public void Debug(string message, LogType logType = LogType.FILE)
        {
            global::UIP.Log.Debug(message);
        }

        public void Exception(string message, Exception exception, LogType logType = LogType.FILE)
        {
            global::UIP.Log.Error(message, exception);
        }

        public void EnterBlockMessage(string message)
        {
            global::UIP.Log.Debug(message);
        }
    }
}
