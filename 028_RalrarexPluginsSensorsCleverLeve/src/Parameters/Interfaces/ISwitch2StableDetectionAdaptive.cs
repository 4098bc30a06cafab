
namespace Ralrarex.Plugins.Sensors.CleverLevel.Parameters.Interfaces;

/// <summary>
/// Device model key of switch 2's stable detection of the adaptive trigger.
/// </summary>
public interface ISwitch2StableDetectionAdaptive : IStableDetectionAdaptive
{
}
