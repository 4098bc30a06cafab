using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Plugins.Sensors.Flex.Pressure.PFMH.Parameters.Base;

/// <summary>
/// A device value held as a raw count of the pressure scale (10000 the cell's lower limit, 40000
/// counts its span); a <see cref="PScaleFloatParameterBase"/> that takes it as its source shows it
/// in the selected pressure unit.
/// </summary>
public abstract class RawPScaleLongParameterDecoratorBase : LongParameterDecoratorBase
{
    protected RawPScaleLongParameterDecoratorBase(LongParameter parameter) : base(parameter)
    {
    }
}
