/*
 * Extends the IP-address parameters with a TCP port, so equality, hashing, cloning and the
 * displayed text all take both address and port into account.
 */
using System;

namespace Ralrarex.Common.Devices
{
    /// <summary>
    /// A device reached over Ethernet at an IP address and TCP port.
    /// </summary>
    [Serializable]
    public class IpAddressAndPortConnectionParameters : IpAddressConnectionParameters
    {
        public int Port { get; set; }

        public override object Clone()
        {
            return new IpAddressAndPortConnectionParameters { IpAddress = IpAddress, Port = Port };
        }

        public override bool Equals(object obj)
        {
            // The base check already requires the exact same runtime type, so this cast only runs
            // on a matching instance; equal addresses with different ports stay unequal.
            return base.Equals(obj) && ((IpAddressAndPortConnectionParameters)obj).Port == Port;
        }

        public override int GetHashCode()
        {
            return HashCode.Combine(IpAddress, Port);
        }

        public override string ToString()
        {
            return $"{IpAddress}:{Port}";
        }
    }
}
