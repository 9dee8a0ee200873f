/*
 * Holds the HTTPS decryption flag, which the version 1 upgrade sets false.
 */
namespace Fiddler.WebUi.SettingsConversion.Settings.HttpsSettings
{
    internal class HttpsSettingsV0
    {
        public bool decryptHttpsTraffic;
    }
}
