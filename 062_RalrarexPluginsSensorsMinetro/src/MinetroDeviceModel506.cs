/*
 * Describes a sensor model that extends the base parameters with a relative signal polled at the
 * base's one-second interval and two set points measured in seconds. Set point 1 is titled as the
 * switch-on point and set point 2 as the switch-off point. A local teach mode parameter gets its
 * raw values 0 and 1 mapped to named states with their own labels. The teach addition is labelled
 * for a background, and one IoddValidator replaces the base validators.
 */
using System.Collections.Generic;
using Ralrarex.Plugins.Sensors.Minetro.DeviceModelAdditions;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Teach.SetPoints;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Teach.SetPoints.Static2Point;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Containers;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Teach;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Distance;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Validators;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Bdc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Misc;

namespace Ralrarex.Plugins.Sensors.Minetro
{
    public sealed class MinetroDeviceModel506 : MinetroDeviceModelBase
    {
        public MinetroDeviceModel506(
            ISensor sensor,
            IVariableSyncManager variableSyncManager,
            IDeviceCommandFactory deviceCommandFactory,
            IBuilderContainer builderContainer
        ) : base(sensor, variableSyncManager, deviceCommandFactory, builderContainer)
        {
        }

        protected override IEnumerable<IDeviceModelAddition> CreateModelAdditions()
        {
            // A single addition, labelled for teaching a background.
            return new IDeviceModelAddition[] { new StaticTeachSetPoint1Addition("Teach background") };
        }

        protected override void AttachParameters()
        {
            base.AttachParameters();
            // Polled at the base model's one-second interval constant.
            AttachParameter<RelativeSignalParameter>()
                .WithUpdateIntervalMs(OneSecondUpdateIntervalInMs);

            // Here set point 1 is the switch-on point and set point 2 the switch-off point, which
            // is the reverse of the titles in the 504 model.
            AttachParameter<Bdc1SetPoint1Parameter>()
                .WithUnit(Common.Utils.Unit.Second)
                .WithTitle("Switch point on");

            AttachParameter<Bdc1SetPoint2Parameter>()
                .WithUnit(Common.Utils.Unit.Second)
                .WithTitle("Switch point off");

            // Reads sub-index 1 of V_qTeachMode. The overwriting states map raw 0 to TeachInput,
            // labelled XPert, and raw 1 to TeachKey, labelled XPress.
            AttachParameter<LocalTeachModeParameter>()
                .WithTitle("Local teach mode")
                .WithVariableId("V_qTeachMode")
                .WithSubIndex(1)
                .WithOverwritingStates(new List<DeviceState>()
                {
                    new DeviceState(0, LocalTeachModeParameter.States.TeachInput, "XPert"),
                    new DeviceState(1, LocalTeachModeParameter.States.TeachKey, "XPress")
                });
        }

        /// <summary>
        /// Since base.AttachValidators is not called, IoddValidator(1, 1, 0) is the only validator
        /// attached.
        /// </summary>
        protected override void AttachValidators()
        {
            base.AttachValidator(new IoddValidator(1, 1, 0));
        }
    }
}
