namespace Ralrarex.Common.Devices.CanOpen;

/// <summary>
/// Tag that marks one- or two-dimensional devices.
/// </summary>
public enum CanOpenDeviceTag
{
    OneDim = 0,
    TwoDim = 1,
    /// <summary>
    /// The names the type providers give them.
    /// </summary>
    Phase1 = OneDim,
    Phase2 = TwoDim
}
