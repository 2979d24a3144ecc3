/*
 * Starts the reader: runs the main window on the UI thread, and gives every part of the program
 * one place to log its errors, the log file that LogAction keeps in the temp folder.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using CalvaFen.Utilities;

namespace CalvaFen
{
    /// <summary>
    /// The program's entry point and error log.
    /// </summary>
    internal static class Program
    {
        /// <summary>
        /// The main entry point for the application. PDFs named on the command line are opened by
        /// the main window's Load event.
        /// </summary>
        [STAThread]
        private static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new MainForm());
        }

        /// <summary>
        /// Logs an error with its event id and type.
        /// </summary>
        /// <param name="ex">the error</param>
        /// <param name="eventId">the event id, 1002 throughout the program</param>
        /// <param name="type">the event log entry type</param>
        public static void LogError(Exception ex, int eventId, EventLogEntryType type)
        {
            LogAction.AddToLogFile(type + "\t" + eventId + "\t" + ex);
        }
    }
}
