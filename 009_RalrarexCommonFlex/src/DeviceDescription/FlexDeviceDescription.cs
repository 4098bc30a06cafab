using System.Collections.Generic;
using Ralrarex.Common.Flex.Devices;

namespace Ralrarex.Common.Flex.DeviceDescription
{
    /// <summary>
    /// One device description (FDD): the device, the protocol and serial settings it is reached
    /// with, its variables and its commands.
    /// </summary>
    public class FlexDeviceDescription
    {
        public string Name { get; set; }
        public ushort DeviceId { get; set; }
        public FlexProtocolType ProtocolType { get; set; }

        /// <summary>
        /// The supply voltage the device needs, in millivolts.
        /// </summary>
        public int DeviceSupplyMv { get; set; }

        public int ConnectTimeoutMs { get; set; }
        public Baudrate Baudrate { get; set; }
        public Parity Parity { get; set; }
        public StopBits StopBits { get; set; }
        public TxAmplitude TxAmplitude { get; set; }

        public List<IFlexVariable> Variables { get; set; } = new List<IFlexVariable>();
        public List<IFlexCommand> Commands { get; set; } = new List<IFlexCommand>();
    }
}
