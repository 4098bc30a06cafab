/*
 * Extends the long-valued parameter contract with a boolean check for whether advanced switch mode
 * is enabled.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Plugins.Sensors.CleverLevel.Parameters.Interfaces;

public interface ISwitchAdvancedModeParameter : ILongParameter
{
    bool IsEnabled();
}
