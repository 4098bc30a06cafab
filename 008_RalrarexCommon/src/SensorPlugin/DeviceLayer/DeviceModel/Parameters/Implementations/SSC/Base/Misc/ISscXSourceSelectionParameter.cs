/*
 * Declares a long-valued source-selection parameter. It has a disabled check and four boolean
 * queries, one for each named source being active.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Base.Misc;

public interface ISscXSourceSelectionParameter : ILongParameter
{
    bool IsDisabled();

    bool IsSsc1SwitchCounterActive();
    bool IsSsc2SwitchCounterActive();
    bool IsPositionActive();
    bool IsSpeedActive();
}
