using System;
using NLog;

namespace MelraDex.Core
{
    /// <summary>
    /// Application log: writes through NLog, to the targets the site's NLog configuration names.
    /// </summary>
    public static class Log
    {
        private static readonly Logger Logger = LogManager.GetLogger("MelraDex");

        /// <summary>
        /// Logs an exception as an error.
        /// </summary>
        public static void Error(Exception exception)
        {
            Logger.Error(exception, exception == null ? string.Empty : exception.Message);
        }

        /// <summary>
        /// Logs an exception as an error, with a message saying what failed.
        /// </summary>
        public static void Error(Exception exception, string message)
        {
            Logger.Error(exception, message);
        }

        /// <summary>
        /// Logs an error message.
        /// </summary>
        public static void Error(string message)
        {
            Logger.Error(message);
        }

        /// <summary>
        /// Logs a warning.
        /// </summary>
        public static void Warn(string message)
        {
            Logger.Warn(message);
        }

        /// <summary>
        /// Logs an information message.
        /// </summary>
        public static void Information(string message)
        {
            Logger.Info(message);
        }

        /// <summary>
        /// Logs a debug message.
        /// </summary>
        public static void Debug(string message)
        {
            Logger.Debug(message);
        }
    }
}
