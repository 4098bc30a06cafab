/*
 * Adds the filter cutoff frequency parameter to the device model when parameters are attached,
 * optionally binding it to the variable id given at construction.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.CanOpen.Inclinometer;

namespace Ralrarex.Plugins.Sensors.GIMxxx.DeviceModelAdditions;

public class FilterCutOffFrequencyAddition(string variableId = null) : DeviceModelAdditionBase
{
    private readonly string _variableId = variableId;

    public override void AttachParameters()
    {
        var builder = DeviceModel.AttachParameter<FilterCutoffFrequencyParameter>();
        // A null id leaves the builder's variable id untouched.
        if (_variableId != null)
        {
            builder.WithVariableId(_variableId);
        }
    }
}
