/*
 * Adds teach settings to the device model: the QTeachTimeOut parameter with a unit and limits, and
 * the local teach mode with its own state list.
 */
using System.Collections.Generic;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Teach;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;
using Ralrarex.Common.Utils;

namespace Ralrarex.Plugins.Sensors.Uxxx.DeviceModelAdditions
{
    public class TeachAddition : DeviceModelAdditionBase
    {
        public override void AttachParameters()
        {
            // The timeout is shown in seconds and limited to 0 through 255.
            AttachParameter<QTeachTimeOutParameter>()
                .WithUnit(Unit.Second)
                .WithMinLimit(0)
                .WithMaxLimit(255);

            AttachParameter<LocalTeachModeParameter>()
                .WithOverwritingStates(new List<DeviceState>
                {
                    new DeviceState(0, LocalTeachModeParameter.States.String),
                    new DeviceState(1, LocalTeachModeParameter.States.Static),
                });
        }
    }
}
