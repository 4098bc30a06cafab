namespace Ralrarex.Common.Import.IoLink
{
    /// <summary>
    /// Name and Description are resolved texts, null when the text id is not found.
    /// FindIoddByProductId compares ProductId exactly.
    /// </summary>
    public class DeviceVariant
    {
        public DeviceVariant(string name, string description, string productId, string deviceSymbol)
        {
            Name = name;
            Description = description;
            ProductId = productId;
            DeviceSymbol = deviceSymbol;
        }

        public string Name { get; }
        public string Description { get; }
        public string ProductId { get; }
        public string DeviceSymbol { get; }
    }
}
