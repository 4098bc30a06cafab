/*
 * Delegate signature for handlers that receive a newly connected device.
 */
using Ralrarex.Common.Devices;

namespace Ralrarex.Common.Communication.Events
{
    public delegate void DeviceConnectedEventHandler(
      object sender,
      IDevice device);
}
