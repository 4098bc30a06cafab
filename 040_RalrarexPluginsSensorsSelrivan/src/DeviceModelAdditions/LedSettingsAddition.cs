/*
 * Attaches LED mode parameters, picking the set by the concrete device model type: green and
 * yellow always, red and blue only on certain models.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Led;

namespace Ralrarex.Plugins.Sensors.Selrivan.DeviceModelAdditions;

public class LedSettingsAddition : DeviceModelAdditionBase
{
    public override void AttachParameters()
    {
        DeviceModel.AttachParameter<GreenLedModeParameter>();
        DeviceModel.AttachParameter<YellowLedModeParameter>();

        // Only SelrivanDeviceModel2011 gets a red LED, whose raw value 2 maps to the
        // red-flash-when-input-deactivated state.
        if (DeviceModel is SelrivanDeviceModel2011)
        {
            DeviceModel.AttachParameter<RedLedModeParameter>()
                .WithState(2, LedModeParameterBase.States.RedFlashWhenInputDeactivated);
        }

        // Blue is added for both 2011 and 2021; any other model ends up with only green and
        // yellow.
        if (DeviceModel is SelrivanDeviceModel2011 || DeviceModel is SelrivanDeviceModel2021)
        {
            DeviceModel.AttachParameter<BlueLedModeParameter>();
        }
    }
}
