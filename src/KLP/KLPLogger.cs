/*
 * Writes log lines to the console, filtered by level. Each of the five public methods passes its
 * own level to Write, which prints only when that level is at or above the configured one. The
 * default is Warning, so Trace and Debug lines are dropped until Level is lowered, for example
 * through KLPClient.SetLogger.
 */
using System;

namespace KLP
{
    /// <summary>
    /// The declared order is the filter order, because Write compares the values as numbers, from
    /// Trace as 0 up to Fatal as 4.
    /// </summary>
    public enum KLPLogLevel
    {
        Trace,
        Debug,
        Warning,
        Error,
        Fatal
    }

    /// <summary>
    /// Writes to the console what is at or above its level.
    /// </summary>
    public class KLPLogger
    {
        private KLPLogLevel level = KLPLogLevel.Warning;

        public KLPLogLevel Level
        {
            get { return this.level; }
            set { this.level = value; }
        }

        public void Trace(string message)
        {
            this.Write(KLPLogLevel.Trace, message);
        }

        public void Debug(string message)
        {
            this.Write(KLPLogLevel.Debug, message);
        }

        public void Warning(string message)
        {
            this.Write(KLPLogLevel.Warning, message);
        }

        public void Error(string message)
        {
            this.Write(KLPLogLevel.Error, message);
        }

        public void Fatal(string message)
        {
            this.Write(KLPLogLevel.Fatal, message);
        }

        private void Write(KLPLogLevel messageLevel, string message)
        {
            // With Level at Warning, a Debug line (1 < 2) is dropped and an Error line (3 >= 2) is
            // printed as "[KLP Error] message".
            if (messageLevel >= this.level)
            {
                Console.WriteLine("[KLP " + messageLevel + "] " + message);
            }
        }
    }
}
