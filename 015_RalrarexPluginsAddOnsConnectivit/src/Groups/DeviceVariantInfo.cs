/*
 * Immutable pair of a device variant's name and URI, set once in the constructor.
 */
using Caliburn.Micro;

namespace Ralrarex.Plugins.AddOns.Connectivity.Groups
{
    public class DeviceVariantInfo : PropertyChangedBase
    {
        public DeviceVariantInfo(string name, string uri)
        {
            Name = name;
            Uri = uri;
        }

        public string Name { get; }

        public string Uri { get; }
    }
}
