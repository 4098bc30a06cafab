using System.Collections.Generic;
using Ralrarex.Common.Devices.Variables;
using Ralrarex.Common.Import.IoLink;
using Ralrarex.Common.Import.IoLink.Loader.V1_1_3;
using Ralrarex.Common.Signals;

namespace Ralrarex.Common.Devices.IoLink
{
    /// <summary>
    /// What an IO-Link sensor offers once its IODD is known: variables, signals and system commands.
    /// </summary>
    public interface IIoLinkSensorIoddExtensions
    {
        Iodd Iodd { get; }
        IEnumerable<ISensorVariable> Variables { get; }
        IEnumerable<ISignal> GetSignals();
        DeviceVariantT GetDeviceVariant(string productId);
        bool IsSystemCommandSupported(SystemCommand systemCommand);
        IVariableState ExecuteSystemCommand(SystemCommand systemCommand);
    }
}
