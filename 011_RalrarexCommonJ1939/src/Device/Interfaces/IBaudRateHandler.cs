using Ralrarex.Common.J1939.Import;

namespace Ralrarex.Common.J1939.Device.Interfaces;

/// <summary>
/// Reads and changes the bus speed a device is set to.
/// </summary>
public interface IBaudRateHandler
{
    BaudRate? GetBaudRate();

    void SetBaudRate(BaudRate? newBaudRate);
}
