/*
 * Adds to a device connection the ability to connect a Flex device through a given master.
 */
using Ralrarex.Common.Devices;
using System.Threading.Tasks;

namespace Ralrarex.Common.Flex.Devices
{
    public interface IFlexDirectUsbConnection : IDeviceConnection
    {
        Task ConnectFlexDevice(IFlexMaster flexMaster);
    }
}
