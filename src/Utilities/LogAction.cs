/*
 * Appends timestamped lines to a log file in the user's temp folder, deleting the whole file first
 * once it grows past 100,000 bytes. Each entry is the app domain's friendly name, the local time
 * and the text, separated by tabs. Errors while writing or deleting are swallowed, so logging
 * never interrupts the caller.
 */
namespace CalvaFen.Utilities
{
    using System;
    using System.Diagnostics;
    using System.IO;

    /// <summary>
    /// Log action class
    /// </summary>
    internal class LogAction
    {
        /// <summary>
        /// Add text to log file
        /// </summary>
        /// <param name="text">text to log</param>
        [DebuggerStepThrough]
        public static void AddToLogFile(string text)
        {
            // The size limit is checked before each write. When it is exceeded, the file is
            // deleted outright rather than trimmed, so earlier entries are lost.
            if (File.Exists(GetLogfilePath()) && new FileInfo(GetLogfilePath()).Length > 100000)
            {
                ClearLog();
            }

            try
            {
                // Passing true opens the file in append mode and creates it if it does not exist.
                using (StreamWriter objStreamWriter = new StreamWriter(GetLogfilePath(), true))
                {
                    string executingProcess = AppDomain.CurrentDomain.FriendlyName;
                    string reportingTime = DateTime.Now.ToString("dd MMM yyyy HH:mm:ss");
                    objStreamWriter.WriteLine(executingProcess + "\t" + reportingTime + "\t" + text);

                    objStreamWriter.Flush();
                    objStreamWriter.Close();
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Get the log file path
        /// </summary>
        /// <returns>the full path</returns>
        [DebuggerStepThrough]
        private static string GetLogfilePath()
        {
            return Path.GetTempPath() + "CalvaFen.log";
        }

        /// <summary>
        /// Clear the log
        /// </summary>
        [DebuggerStepThrough]
        public static void ClearLog()
        {
            // If the delete fails, the exception is swallowed and the log keeps growing until a
            // later attempt succeeds.
            try
            {
                File.Delete(GetLogfilePath());
            }
            catch
            {

            }
        }
    }
}
