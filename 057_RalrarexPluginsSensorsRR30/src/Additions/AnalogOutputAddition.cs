using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Analog.Maximum;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Analog.Minimum;

namespace Ralrarex.Plugins.Sensors.RR30.Additions;

/// <summary>
/// The analog output: the process values (distances) its range maps from, limited to the window
/// the model gives, and the output values it maps onto.
/// </summary>
public class AnalogOutputAddition : DeviceModelAdditionBase
{
    private readonly long _distanceMinRangeValue;
    private readonly long _distanceMaxRangeValue;

    public AnalogOutputAddition(long distanceMinRange, long distanceMaxRange)
    {
        _distanceMinRangeValue = distanceMinRange;
        _distanceMaxRangeValue = distanceMaxRange;
    }

    public override void AttachParameters()
    {
        AttachParameter<AnalogOutputMinProcessValueParameter>()
            .WithMinLimit(_distanceMinRangeValue)
            .WithMaxLimit(_distanceMaxRangeValue);
        AttachParameter<AnalogOutputMaxProcessValueParameter>()
            .WithMinLimit(_distanceMinRangeValue)
            .WithMaxLimit(_distanceMaxRangeValue);
        AttachParameter<AnalogOutputMinValueLongParameter>();
        AttachParameter<AnalogOutputMaxValueLongParameter>();
    }
}
