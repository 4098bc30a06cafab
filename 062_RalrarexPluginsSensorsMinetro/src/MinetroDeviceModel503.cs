/*
 * Describes a sensor model that takes the base model's setup and relabels the set-point teach and
 * set point 1 in terms of a background position. It attaches a single IoddValidator in place of
 * the base validators, and leaves signals and commands as the base model attaches them.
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
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Validators;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Bdc;

namespace Ralrarex.Plugins.Sensors.Minetro
{
    public sealed class MinetroDeviceModel503 : MinetroDeviceModelBase
    {
        public MinetroDeviceModel503(
            ISensor sensor,
            IVariableSyncManager variableSyncManager,
            IDeviceCommandFactory deviceCommandFactory,
            IBuilderContainer builderContainer
        ) : base(sensor, variableSyncManager, deviceCommandFactory, builderContainer)
        {
        }

        protected override IEnumerable<IDeviceModelAddition> CreateModelAdditions()
        {
            // A single addition whose label speaks of the background rather than of set point 1.
            return new IDeviceModelAddition[] { new StaticTeachSetPoint1Addition("Teach background") };
        }

        protected override void AttachParameters()
        {
            base.AttachParameters();
            // Only the title is set here. This file gives the parameter no variable id, unit or
            // limits.
            AttachParameter<Bdc1SetPoint1Parameter>()
                .WithTitle("Background position");
        }

        /// <summary>
        /// Because base.AttachValidators is not called, the base version's validators are left out.
        /// The IoddValidator with arguments 1, 1, 0 is the only validator this override attaches.
        /// </summary>
        protected override void AttachValidators()
        {
            base.AttachValidator(new IoddValidator(1, 1, 0));
        }
    }
}
