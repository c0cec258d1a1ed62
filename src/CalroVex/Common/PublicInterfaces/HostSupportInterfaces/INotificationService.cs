namespace CalroVex.PublicInterfaces.HostSupportInterfaces
{
    public interface INotificationService
    {
        /// <summary>
        /// Records the message in the program's log
        /// </summary>
        void LogDebugMessage(string message, bool logStackTrace = false);
    }
}
