namespace Ralrarex.Common.Configuration
{
    /// <summary>
    /// What a configuration file's name tells: the identity (GUID) of the configuration type and
    /// the key it was stored under; the key is null for a type's single unkeyed file.
    /// </summary>
    public class ConfigFileNameComponents
    {
        public ConfigFileNameComponents(string typeId, string key)
        {
            TypeId = typeId;
            Key = key;
        }

        public string TypeId { get; }

        public string Key { get; }
    }
}
