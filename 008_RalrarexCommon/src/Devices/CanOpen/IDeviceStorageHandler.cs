namespace Ralrarex.Common.Devices.CanOpen;

/// <summary>
/// Groups a device's parameters into blocks that can be stored and restored.
/// </summary>
public interface IDeviceStorageHandler
{
    /// <summary>
    /// The block of parameters that delivers all parameters that can be stored
    /// </summary>
    IParameterBlock AllParameters { get; }

    /// <summary>
    /// The block of parameters that deliver at least all communication parameters
    /// </summary>
    IParameterBlock CommunicationParameters { get; }

    /// <summary>
    /// The block of parameters that deliver at least all application parameters
    /// </summary>
    IParameterBlock ApplicationParameters { get; }

    /// <summary>
    /// The block of parameters that deliver at least all manufacturer parameters
    /// </summary>
    IParameterBlock ManufacturerParameters { get; }
}
