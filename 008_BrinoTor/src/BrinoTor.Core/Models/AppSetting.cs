namespace BrinoTor.Core.Models
{
    /// <summary>
    /// Persisted application setting. Retrieved by <see cref="IAppSettingService" />.
    /// </summary>
    public class AppSetting
    {
        /// <summary>
        /// Gets the app setting name.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets the app setting value.
        /// </summary>
        public string Value { get; set; }
    }
}
