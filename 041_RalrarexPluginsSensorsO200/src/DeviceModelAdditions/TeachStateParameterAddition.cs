/*
 * Configures teaching for the sensor. The teach channel selection gets a single state where device
 * value 1 selects set point 1. The teach state parameter gets a replacement state list covering
 * success, set point 1, adjusting set point 1, received response and error. When built with
 * hasSetPoint2States, states 2 and 3 for set point 2 are added on top.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Teach;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;

namespace Ralrarex.Plugins.Sensors.O200.DeviceModelAdditions;

public class TeachStateParameterAddition : DeviceModelAdditionBase
{
    #region Constructors

    public TeachStateParameterAddition(bool hasSetPoint2States = false)
    {
        _hasSetPoint2States = hasSetPoint2States;
    }

    #endregion

    #region Overrides

    public override void AttachParameters()
    {
        AttachParameter<TeachChannelSelectionParameter>()
            .WithState(new DeviceState(1,
                TeachChannelSelectionParameter.States.SetPoint1));

        // The replacement list uses values 0, 1, 4, 5 and 7, which leaves 2 and 3 free for the
        // optional set point 2 states.
        var parameter = AttachParameter<TeachStateParameter>()
            .WithOverwritingStates(new List<DeviceState>
            {
                new DeviceState(0, TeachStateParameter.States.ResponseSuccess),
                new DeviceState(1, TeachStateParameter.States.SetPoint1),
                new DeviceState(4, TeachStateParameter.States.AdjustingSetPoint1),
                new DeviceState(5, TeachStateParameter.States.ReceivedTeachResponse),
                new DeviceState(7, TeachStateParameter.States.ResponseError),
            });

        if (_hasSetPoint2States)
            parameter
                .WithState(new DeviceState(2, TeachStateParameter.States.SetPoint2))
                .WithState(new DeviceState(3, TeachStateParameter.States.AdjustingSetPoint2))
                .SortStates();
    }

    #endregion

    #region Private fields

    private readonly bool _hasSetPoint2States;

    #endregion
}
