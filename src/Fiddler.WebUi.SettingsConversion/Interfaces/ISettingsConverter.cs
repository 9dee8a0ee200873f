namespace Fiddler.WebUi.SettingsConversion.Interfaces
{
    /// <summary>
    /// Interface for converting different versions of the settings model into versions.
    /// </summary>
    /// <typeparam name="T">Input settings version.</typeparam>
    /// <typeparam name="K">Output settings version.</typeparam>
    public interface ISettingsConverter<T, K>
        where T : ISettings
        where K : ISettings
    {
        /// <summary>
        /// Gets input settings version.
        /// </summary>
        uint InputSettingsVersion { get; }

        /// <summary>
        /// Gets output settings version.
        /// </summary>
        uint OutputSettingsVersion { get; }

        /// <summary>
        /// Convert given settings.
        /// </summary>
        /// <param name="settings">The settings which should be converted.</param>
        /// <returns>Converted settings.</returns>
        K Convert(T settings);
    }
}
