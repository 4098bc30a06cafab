/*
 * Builds a device description from a CANopen device object.
 */
using Ralrarex.Common.Devices.CanOpen;

namespace Ralrarex.Common.Import.CanOpen;

public interface IDcfFactory
{
    IDeviceDescription Create( ICanOpenDevice canOpenDevice );
}
