/*
 * Per-port snapshot that MasterApi fills from polling results and reads back when callers ask for
 * process data, state or the latest event. A new image has no input data and marks it invalid. It
 * also holds 32 zero output bytes, an Inactive state and no event.
 */
using System.Linq;
using Ralrarex.Common.Devices.IoLink;

namespace Ralrarex.Plugins.IoLinkMasters.Zennetra
{
    internal class DeviceImage
    {
        public DeviceImage()
        {
            ProcessDataIn = System.Array.Empty<byte>();
            ProcessDataOut = Enumerable.Repeat((byte)0, 32).ToArray();
            ProcessDataInValid = false;
            OperationalState = OperationalState.Inactive;
        }

        public byte[] ProcessDataIn { get; set; }
        public bool ProcessDataInValid { get; set; }
        public byte[] ProcessDataOut { get; set; }
        public OperationalState OperationalState { get; set; }
        public Event? Event { get; set; }
    }
}
