/*
 * Sends debug messages to MainAppNotify.Log under the "Debug" category, which reaches the
 * program's Trace listeners.
 */
using CalroVex.PublicInterfaces.HostSupportInterfaces;

namespace CalroVex.Utils.MainApp
{
    public class NotificationService : INotificationService
    {
        public void LogDebugMessage(string message, bool logStackTrace = false)
        {
            MainAppNotify.Log("Debug", message, logStackTrace);
        }
    }
}
