namespace Ralrarex.Common.Devices
{
    /// <summary>
    /// Base of the device identities: a display name and the unique id that tells devices apart.
    /// </summary>
    public class Identity : IIdentity
    {
        public Identity(string name, string uniqueId)
        {
            Name = name;
            UniqueId = uniqueId;
        }

        public string Name { get; }

        public string UniqueId { get; }
    }
}
