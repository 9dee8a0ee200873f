namespace Fiddler.WebUi.SettingsConversion.Settings
{
    using System;

    /// <summary>
    /// Names the schema version of a settings model.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    internal class SettingsVersionAttribute : Attribute
    {
        public SettingsVersionAttribute(uint version)
        {
            this.Version = version;
        }

        /// <summary>
        /// Gets the schema version.
        /// </summary>
        public uint Version { get; }
    }
}
