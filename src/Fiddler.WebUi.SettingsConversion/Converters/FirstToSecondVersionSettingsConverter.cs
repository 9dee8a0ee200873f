/*
 * Upgrades a version 1 settings object to version 2. It copies the auto-update flag and decode
 * flag into new version 2 objects, and fills the new fields with fixed values.
 */
namespace Fiddler.WebUi.SettingsConversion.Converters
{
    using Fiddler.WebUi.SettingsConversion.Interfaces;
    using Fiddler.WebUi.SettingsConversion.Settings;
    using Fiddler.WebUi.SettingsConversion.Settings.GeneralSettings;
    using Fiddler.WebUi.SettingsConversion.Settings.NotificationsSettings;
    using Fiddler.WebUi.SettingsConversion.Settings.ToolbarSettings;

    internal class FirstToSecondVersionSettingsConverter : ISettingsConverter<ISettings, ISettings>
    {
        public uint InputSettingsVersion => 1;

        public uint OutputSettingsVersion => 2;

        public ISettings Convert(ISettings settings)
        {
            // The input must be a SettingsV1 whose general and toolbar are set. Any other type
            // yields null here, and the reads below then throw NullReferenceException.
            var v1Settings = settings as SettingsV1;

            // enableAnalytics becomes true, stream false, and the join-analytics notice counts as
            // shown. https, connections and gateway are assigned by reference, so input and output
            // share those objects.
            return new SettingsV2
            {
                general = new GeneralSettingsV1
                {
                    enableAutoUpdate = v1Settings.general.enableAutoUpdate,
                    enableAnalytics = true
                },
                https = v1Settings.https,
                connections = v1Settings.connections,
                gateway = v1Settings.gateway,
                toolbar = new ToolbarSettingsV1
                {
                    decode = v1Settings.toolbar.decode,
                    stream = false
                },
                notifications = new NotificationsSettingsV0
                {
                    isJoinAnalyticsNotificationAlreadyShown = true
                }
            };
        }
    }
}
