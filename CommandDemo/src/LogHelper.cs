using System;
using System.IO;

namespace LogHelper
{
    public enum LogLevel
    {
        DEBUG,
        INFO,
        WARN,
        ERROR
    }

    /// <summary>
    /// Appends one line a call (time, level, type name, message) to a dated file in the Log folder
    /// beside the program. Calls from several threads are written one at a time.
    /// </summary>
    public static class MyLogger
    {
        private static readonly object writeLock = new object();

        public static void WriteLog(LogLevel level, Type type, string message)
        {
            string folder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Log");
            string line = String.Format("{0} [{1}] {2} {3}", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff"), level, type.Name, message);
            lock (writeLock)
            {
                Directory.CreateDirectory(folder);
                File.AppendAllText(Path.Combine(folder, DateTime.Now.ToString("yyyy-MM-dd") + ".log"), line + Environment.NewLine);
            }
        }
    }
}
