using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;

namespace Ralrarex.Plugins.Sensors.RR30.Parameters;

/// <summary>
/// How the extended signal processing follows an object. Its variable and sub-index are chosen here, named like
/// the RR30's other variables.
/// </summary>
public class ObjectTrackingModeParameter : LongParameterDecoratorBase, IObjectTrackingModeParameter
{
    public ObjectTrackingModeParameter(LongParameter parameter) : base(parameter)
    {
    }

    public static IDeviceParameterBuilder GetBuilder()
    {
        return new LongParameterBuilder<ObjectTrackingModeParameter>
        {
            Id = "V_ObjectTracking",
            SubIndex = 1,
            Title = "Object tracking mode"
        };
    }
}
