namespace RS232TermApp.Properties
{
    /// <summary>
    /// The user settings that outlive a run: the import/export file and the last connected port.
    /// </summary>
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase
    {
        public static Settings Default { get; } =
            (Settings)global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings());

        [global::System.Configuration.UserScopedSetting]
        [global::System.Configuration.DefaultSettingValue("")]
        public string ImportExportFilename
        {
            get => (string)this[nameof(ImportExportFilename)];
            set => this[nameof(ImportExportFilename)] = value;
        }

        [global::System.Configuration.UserScopedSetting]
        [global::System.Configuration.DefaultSettingValue("")]
        public string LastConnectedSerialPort
        {
            get => (string)this[nameof(LastConnectedSerialPort)];
            set => this[nameof(LastConnectedSerialPort)] = value;
        }
    }
}
