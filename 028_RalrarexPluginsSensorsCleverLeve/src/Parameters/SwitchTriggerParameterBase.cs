/*
 * Serves as the base for switch trigger parameters: it decorates a long parameter and marks its
 * values as percentages.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.Utils;
using Ralrarex.Plugins.Sensors.CleverLevel.Parameters.Interfaces;

namespace Ralrarex.Plugins.Sensors.CleverLevel.Parameters;

public abstract class SwitchTriggerParameterBase : LongParameterDecoratorBase, ISwitchTriggerParameter
{
    protected SwitchTriggerParameterBase(LongParameter parameter) : base(parameter)
    {
        // Set in the base constructor, so subclasses inherit the percentage unit without setting
        // it themselves.
        Unit = Unit.Percentage;
    }
}
