namespace Fiddler.WebUi.SettingsConversion.Interfaces
{
    /// <summary>
    /// Marks a settings model of any version, as read by the settings converters.
    /// </summary>
    public interface ISettings
    {
    }
}
