namespace Ralrarex.Common.PluginInterfaces.IoLinkMaster
{
    /// <summary>
    /// Identity data of a master as its plugin reads it; the model name is the master's name.
    /// </summary>
    public class MasterInfo : IMasterInfo
    {
        public MasterInfo(string modelName, string version, string serialNumber, string identifier, string masterType, string imageUri = null)
        {
            Name = modelName;
            Version = version;
            SerialNumber = serialNumber;
            Identifier = identifier;
            MasterType = masterType;
            ImageResourceUri = imageUri;
        }

        public string MasterType { get; }
        public string Name { get; }
        public string Version { get; }
        public string SerialNumber { get; }
        public string Identifier { get; }
        public string ImageResourceUri { get; }
    }
}
