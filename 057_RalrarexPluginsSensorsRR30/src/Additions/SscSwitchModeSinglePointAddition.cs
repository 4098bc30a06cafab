using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc1.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc2.Misc;

namespace Ralrarex.Plugins.Sensors.RR30.Additions;

/// <summary>
/// Offers the single point switch mode (device value 1) on SSC 1 and 2 beside the base states,
/// pulsed width (0) and window (2). Attaching a parameter the model attached hands back its
/// builder, so the state joins the model's own list.
/// </summary>
public class SscSwitchModeSinglePointAddition : DeviceModelAdditionBase
{
    public override void AttachParameters()
    {
        AttachParameter<Ssc1SwitchModeParameter>()
            .WithState(1, Ssc1SwitchModeParameter.States.SinglePoint)
            .SortStates();

        AttachParameter<Ssc2SwitchModeParameter>()
            .WithState(1, Ssc1SwitchModeParameter.States.SinglePoint)
            .SortStates();
    }
}
