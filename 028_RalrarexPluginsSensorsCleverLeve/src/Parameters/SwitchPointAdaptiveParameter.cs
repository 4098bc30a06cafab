/*
 * Declares the switch point adaptive parameter as a long parameter decorator with no members of
 * its own beyond the ISwitchPointAdaptiveParameter interface.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Plugins.Sensors.CleverLevel.Parameters.Interfaces;

namespace Ralrarex.Plugins.Sensors.CleverLevel.Parameters;

public abstract class SwitchPointAdaptiveParameter(LongParameter parameter) : LongParameterDecoratorBase(parameter), ISwitchPointAdaptiveParameter;
