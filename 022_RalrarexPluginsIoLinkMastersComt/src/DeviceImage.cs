/*
 * Holds the cached state of one master port: the last input process data and its validity, the
 * output data, the operational state and an event.
 */
using System.Linq;
using Ralrarex.Common.Devices.IoLink;

namespace Ralrarex.Plugins.IoLinkMasters.Comtrol
{
    internal class DeviceImage
    {
        public DeviceImage()
        {
            ProcessDataIn = new byte[] { };
            // Output starts as 32 zero bytes. Input starts empty but is marked valid until the
            // first poll sets its real validity.
            ProcessDataOut = Enumerable.Repeat<byte>(0,32).ToArray();
            ProcessDataInValid = true;
            ProcessDataOutValid = false;
            OperationalState = OperationalState.Unknown;
        }

        public byte[] ProcessDataIn { get; set; }

        public bool ProcessDataInValid { get; set; }

        public byte[] ProcessDataOut { get; set; }

        public bool ProcessDataOutValid { get; set; }

        public OperationalState OperationalState { get; set; }
        public Event Event { get; set; }
    }
}
