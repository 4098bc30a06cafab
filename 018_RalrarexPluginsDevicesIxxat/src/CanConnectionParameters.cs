/*
 * Holds the name and hardware id used to find a CAN device again; Clone copies both, Equals
 * requires both to match, and ToString shows the name or an empty string.
 */
using Ralrarex.Common.Devices;
using Ralrarex.Common.PluginInterfaces.IoLinkMaster;
using Newtonsoft.Json;
using System;

namespace Ralrarex.Plugins.Devices.Ixxat
{
    [Serializable]
    public class CanConnectionParameters : IDeviceConnectionParameters
    {
        public CanConnectionParameters()
        {
        }

        public string Name { get; set; }

        public string UniqueHardwareId { get; set; }

        /// <summary>
        /// Fixed to Can and left out of JSON, so only Name and UniqueHardwareId are serialized.
        /// </summary>
        [JsonIgnore]
        public ConnectionType ConnectionType => ConnectionType.Can;

        public object Clone()
        {
            return new CanConnectionParameters
            {
                Name = Name, UniqueHardwareId = UniqueHardwareId
            };
        }

        public override bool Equals(object obj)
        {
            if (obj is CanConnectionParameters other)
            {
                // The Name comparison is ordinal and needs a non-null Name on the other object, so
                // two instances without a name are never equal.
                return other.Name?.Equals(Name) == true && other.UniqueHardwareId == UniqueHardwareId;
            }

            return false;
        }

        public override string ToString()
        {
            return Name ?? string.Empty;
        }
    }
}
