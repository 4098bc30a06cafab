namespace Ralrarex.Common.Configuration
{
    /// <summary>
    /// Stores configuration objects in the configuration folder, one file per type and key, and
    /// moves them to and from files the user picks.
    /// </summary>
    public interface IConfigurationService
    {
        /// <summary>
        /// The stored configuration, or a new one with its [DefaultValue]s where none is stored.
        /// </summary>
        T GetConfig<T>(string key = null) where T : class, IConfigurationObject, new();

        void SetConfig<T>(T config, string key = null) where T : class, IConfigurationObject;

        bool HasConfig<T>(string key = null) where T : class, IConfigurationObject;

        /// <summary>
        /// Deletes the file the configuration was read from or last stored to.
        /// </summary>
        void RemoveConfig(IConfigurationObject config);

        /// <param name="withTypeId">True: the file names the configuration type, and a file of
        /// another type is refused.</param>
        void Export<T>(T config, string filePath, bool withTypeId = true) where T : class, IConfigurationObject;

        T Import<T>(string filePath, bool withTypeId = true) where T : class, IConfigurationObject, new();
    }
}
