using Ralrarex.Common.Import.CanOpen;

namespace Ralrarex.Common.Devices.Can;

/// <summary>
/// Remembers baud rates per channel so that later sessions can reuse them.
/// </summary>
public interface ILastUsedBaudRateService
{
    /// <summary>
    /// Tries to retrieve the last used baud rate for a given CAN Channel.
    /// </summary>
    /// <param name="canChannel">The CAN Channel to search for.</param>
    /// <param name="baudRate">If the baud rate is found, it will be returned here.</param>
    /// <returns>true if the baud rate could be found, false if not. Baud rate is unknown in that case.</returns>
    bool TryGetForChannel(ICanChannel canChannel, out BaudRate baudRate);

    /// <summary>
    /// Save the current baud rate of the given CAN Channel.
    /// </summary>
    void SetFromChannel(ICanChannel canChannel);
}
