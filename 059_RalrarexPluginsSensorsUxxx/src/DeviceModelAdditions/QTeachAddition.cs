/*
 * Attaches two teach-related parameters to the device model when AttachParameters runs: the local
 * teach mode parameter with its own state list, then the QTeach timeout parameter.
 */
using System.Collections.Generic;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Teach;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;

namespace Ralrarex.Plugins.Sensors.Uxxx.DeviceModelAdditions;

/// <summary>
/// Represents a configuration for QTeach.
/// </summary>
public class QTeachAddition : DeviceModelAdditionBase
{
    /// <inheritdoc />
    public override void AttachParameters()
    {
        // The overwriting state list pairs raw value 0 with NormalOperation and raw value 1 with
        // LocalTeach.
        AttachParameter<LocalTeachModeParameter>()
            .WithOverwritingStates(new List<DeviceState>
            {
                new(0, LocalTeachModeParameter.States.NormalOperation),
                new(1, LocalTeachModeParameter.States.LocalTeach)
            });

        // The timeout parameter is attached as is, with no states set here.
        AttachParameter<QTeachTimeOutParameter>();
    }
}
