/*
 * Mutable per-port snapshot of input and output process data, input validity, operational state
 * and a single event.
 */
using System.Linq;
using Ralrarex.Common.Devices.IoLink;

namespace Ralrarex.Common.IoLink.JsonIntegration.IoLinkMasters;

public class DeviceImage
{
    public DeviceImage()
    {
        ProcessDataIn = [];
        // Output defaults to 32 zero bytes, so readers get a fixed-size zero buffer before any
        // output has been read.
        ProcessDataOut = Enumerable.Repeat<byte>(0, 32).ToArray();
        ProcessDataInValid = false;
        OperationalState = OperationalState.Unknown;
    }

    public byte[] ProcessDataIn { get; set; }

    public bool ProcessDataInValid { get; set; }
    
    public byte[] ProcessDataOut { get; set; }

    public OperationalState OperationalState { get; set; }

    public Event? Event { get; set; }
}
