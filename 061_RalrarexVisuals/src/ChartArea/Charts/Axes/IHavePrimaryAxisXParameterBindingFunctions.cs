/*
 * Ties the X axis offset and range to device parameters, each with a scale factor that defaults to
 * 1.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Visuals.ChartArea.Charts.Axes;

public interface IHavePrimaryAxisXParameterBindingFunctions
{
    /// <summary>
    /// The offset takes an ILongParameter, narrower than the IDeviceParameter the range binding
    /// takes.
    /// </summary>
    void BindAxisXOffsetToParameter(ILongParameter parameter, float scaleFactor = 1.0f);

    void BindAxisXRangeToParameters(IDeviceParameter minRangeParameter, IDeviceParameter maxRangeParameter,
        float scaleFactor = 1.0f);
}
