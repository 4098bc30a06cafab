using System.Threading.Tasks;
using Ralrarex.Common.Devices.CanOpen.Variables;

namespace Ralrarex.Common.Devices.CanOpen;

/// <summary>
/// The parameter blocks of a device by the sub-indices of 1010h/1011h (CiA 301): 1 all parameters,
/// 2 communication parameters, 3 application parameters, 4 the first manufacturer-defined block.
/// A block the device lacks is null.
/// </summary>
public class DeviceStorageHandler : IDeviceStorageHandler
{
    public IParameterBlock AllParameters { get; private set; }
    public IParameterBlock CommunicationParameters { get; private set; }
    public IParameterBlock ApplicationParameters { get; private set; }
    public IParameterBlock ManufacturerParameters { get; private set; }

    public static async Task<DeviceStorageHandler> Create(ISdoService sdoService)
    {
        return new DeviceStorageHandler
        {
            AllParameters = await ParameterBlock.Create("All parameters", sdoService, 1).ConfigureAwait(false),
            CommunicationParameters = await ParameterBlock.Create("Communication parameters", sdoService, 2).ConfigureAwait(false),
            ApplicationParameters = await ParameterBlock.Create("Application parameters", sdoService, 3).ConfigureAwait(false),
            ManufacturerParameters = await ParameterBlock.Create("Manufacturer parameters", sdoService, 4).ConfigureAwait(false),
        };
    }
}
