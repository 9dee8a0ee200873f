/*
 * Marks the join-analytics notification as shown; the version 2 upgrade sets it true.
 */
namespace Fiddler.WebUi.SettingsConversion.Settings.NotificationsSettings
{
    internal class NotificationsSettingsV0
    {
        public bool isJoinAnalyticsNotificationAlreadyShown;
    }
}
