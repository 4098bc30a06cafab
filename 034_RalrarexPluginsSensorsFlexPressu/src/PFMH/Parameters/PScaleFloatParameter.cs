/*
 * Wraps a calculated float parameter in the shared scaling base, passing true as its flag.
 */
using Ralrarex.Plugins.Sensors.Flex.Pressure.PFMH.Parameters.Base;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;

namespace Ralrarex.Plugins.Sensors.Flex.Pressure.PFMH.Parameters;

public class PScaleFloatParameter(CalculatedFloatParameter parameter) : PScaleFloatParameterBase(parameter, true);
