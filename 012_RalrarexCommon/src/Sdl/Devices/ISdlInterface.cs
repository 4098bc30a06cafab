/*
 * Device interface that connects asynchronously to a node by its id and yields that node's sensor.
 */
using Lorsavo.Sdl.SdlClientLibrary.Uds;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Import.Sdl.Loader.V1;
using System.Threading.Tasks;

namespace Ralrarex.Common.Sdl.Devices;

public interface ISdlInterface : IConnectable, IDevice, ISubDevicesCanChange
{
    public Task<ISdlSensor> ConnectDevice(int nodeId);

}
