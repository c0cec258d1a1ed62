/*
 * Levels given to MainAppNotify.NotifyNoDialog, where their names become the trace category.
 */
namespace CalroVex.PublicInterfaces.Utils.Enums
{
    public enum NotificationLevel
    {
        Alert,
        Information
    }
}
