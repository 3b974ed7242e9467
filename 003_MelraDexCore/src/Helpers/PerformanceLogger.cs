/*
 * Times a block of work from construction to Dispose and stores the elapsed milliseconds in the
 * current request's HttpContext.Items, but only when a module named PerformanceLogging is
 * registered. Wrapping the work in a using block sets the span that is measured. When logging is
 * off, no stopwatch is created and Dispose records nothing.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.Web;

namespace MelraDex.Core.Helpers
{
    public class PerformanceLogger : IDisposable
    {
        public const string PerformanceTag = "vp_perf";
        public const char PerformanceTagSeparator = '|';

        /// <summary>
        /// This field initializer runs before the constructor body, so creating an instance needs a
        /// live HttpContext even when logging is off.
        /// </summary>
        private readonly bool _isPerformanceLoggingEnabled = HttpContext.Current.ApplicationInstance.Modules.Get("PerformanceLogging") != null;
        private readonly string _benchMarkName;
        private readonly Stopwatch _stopWatch;
        private bool _disposed;

        /// <summary>
        /// Initializes a new instance of the <see cref="PerformanceLogger"/> class.
        /// </summary>
        /// <param name="benchMarkName">Name of the bench mark.</param>
        public PerformanceLogger(string benchMarkName)
        {
            if (_isPerformanceLoggingEnabled)
            {
                _benchMarkName = benchMarkName;
                _stopWatch = Stopwatch.StartNew();
            }
        }

        public void Dispose()
        {
            if (_isPerformanceLoggingEnabled)
            {
                Dispose(true);
            }

            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            // The null check covers the logging-off case, and _disposed stops a repeated Dispose
            // from recording a second entry.
            if (_stopWatch != null && !_disposed)
            {
                if (disposing)
                {
                    //Stops time tracking
                    _stopWatch.Stop();
                    //Sends message
                    SendBenchMarkMessage();
                }

                // Indicate that the instance has been disposed.
                _disposed = true;
            }
        }

        private void SendBenchMarkMessage()
        {
            // A new Guid in each key keeps Items.Add from throwing when the same benchmark name is
            // logged twice in one request; for the name Search the key looks like
            // vp_perf_<guid>|Search.
            HttpContext.Current.Items.Add(string.Format(CultureInfo.InvariantCulture, "{0}_{1}{2}{3}", PerformanceTag, Guid.NewGuid(), PerformanceTagSeparator, _benchMarkName), _stopWatch.ElapsedMilliseconds);
        }
    }
}
