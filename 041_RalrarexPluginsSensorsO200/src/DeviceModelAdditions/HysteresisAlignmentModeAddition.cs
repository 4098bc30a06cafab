using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc1.Hysteresis;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;

namespace Ralrarex.Plugins.Sensors.O200.DeviceModelAdditions;

/// <summary>
/// Adds the SSC 1 hysteresis alignment mode; a variant may also offer no alignment (device value 0,
/// which the parameter's own states leave out).
/// </summary>
public class HysteresisAlignmentModeAddition : DeviceModelAdditionBase
{
    public HysteresisAlignmentModeAddition(bool hasNoAlignment)
    {
        _hasNoAlignment = hasNoAlignment;
    }

    public override void AttachParameters()
    {
        var parameter = AttachParameter<Ssc1HysteresisAlignmentModeParameter>();

        if (_hasNoAlignment)
            parameter.WithState(new DeviceState(0, Ssc1HysteresisAlignmentModeParameter.States.None)).SortStates();
    }

    #region Private fields

    private readonly bool _hasNoAlignment;

    #endregion
}
