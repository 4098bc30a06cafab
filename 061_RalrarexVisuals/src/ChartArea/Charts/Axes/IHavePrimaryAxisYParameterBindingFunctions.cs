/*
 * Ties the Y axis offset and range to device parameters. Unlike the X side, the offset accepts any
 * IDeviceParameter.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;

namespace Ralrarex.Visuals.ChartArea.Charts.Axes;

public interface IHavePrimaryAxisYParameterBindingFunctions
{
    void BindAxisYOffsetToParameter(IDeviceParameter parameter, float scaleFactor = 1.0f);

    void BindAxisYRangeToParameters(IDeviceParameter minRangeParameter, IDeviceParameter maxRangeParameter,
        float scaleFactor = 1.0f);
}
