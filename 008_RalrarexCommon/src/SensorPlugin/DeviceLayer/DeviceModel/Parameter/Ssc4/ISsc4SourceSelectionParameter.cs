/*
 * State parameter choosing the Ssc4 source: disabled, or the Ssc1 or Ssc2 switch counter.
 */
namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc4.Misc
{
    public interface ISsc4SourceSelectionParameter : IStateParameter
{
    bool IsDisabled();

    bool IsSsc1SwitchCounterActive();

    bool IsSsc2SwitchCounterActive();
}
}
