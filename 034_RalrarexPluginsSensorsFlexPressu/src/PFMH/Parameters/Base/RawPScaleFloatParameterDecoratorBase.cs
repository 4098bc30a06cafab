using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;

namespace Ralrarex.Plugins.Sensors.Flex.Pressure.PFMH.Parameters.Base;

/// <summary>
/// A device reading held as a raw count of the pressure scale, as a float; a
/// <see cref="PScaleFloatParameterBase"/> that takes it as its source shows it in the selected
/// pressure unit.
/// </summary>
public abstract class RawPScaleFloatParameterDecoratorBase : FloatParameterDecoratorBase
{
    protected RawPScaleFloatParameterDecoratorBase(FloatParameter parameter) : base(parameter)
    {
    }
}
