using System;
using NLog;

namespace UIP
{
    /// <summary>
    /// Application logger. Writes through NLog, whose targets the hosting control configures
    /// (FDIUIControl.LogInit); with no configuration the messages are dropped.
    /// </summary>
    public static class Log
    {
        private static readonly Logger _Logger = LogManager.GetLogger("UIP");

        public static void Debug(string message)
        {
            _Logger.Debug(message);
        }

        public static void Debug(string message, Exception exception)
        {
            _Logger.Debug(exception, message);
        }

        public static void Info(string message)
        {
            _Logger.Info(message);
        }

        public static void Error(string message)
        {
            _Logger.Error(message);
        }

        public static void Error(string message, Exception exception)
        {
            _Logger.Error(exception, message);
        }

        public static void WriteErrorMessage(string message)
        {
            Error(message);
        }

        public static void Fatal(string message)
        {
            _Logger.Fatal(message);
        }

        public static void Fatal(string message, Exception exception)
        {
            _Logger.Fatal(exception, message);
        }
    }
}
