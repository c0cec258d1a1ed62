using System;
using System.Diagnostics;
using CalroVex.PublicInterfaces.Utils.Enums;

namespace CalroVex.Utils.MainApp
{
    /// <summary>
    /// Notifications of the program, recorded in its log (the trace listeners)
    /// </summary>
    public static class MainAppNotify
    {
        /// <summary>
        /// Records the notification in the program's log, with no dialog
        /// </summary>
        public static void NotifyNoDialog(NotificationLevel level, int code, string message, Exception exception,
                                          bool logStackTrace)
        {
            Log(level.ToString(), string.Format("[0x{0:X}] {1}{2}", code, message,
                                                exception == null ? string.Empty : " " + exception), logStackTrace);
        }

        internal static void Log(string category, string message, bool logStackTrace)
        {
            Trace.WriteLine(logStackTrace ? message + Environment.NewLine + Environment.StackTrace : message,
                            category);
        }
    }
}
