/*
 * Describes a sensor model that keeps the base model's signals, commands and parameters as they
 * are. It differs only in its teach addition and in replacing the base validators with a single
 * IoddValidator.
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

namespace Ralrarex.Plugins.Sensors.Minetro
{
    public sealed class MinetroDeviceModel501 : MinetroDeviceModelBase
    {
        public MinetroDeviceModel501(
            ISensor sensor,
            IVariableSyncManager variableSyncManager,
            IDeviceCommandFactory deviceCommandFactory,
            IBuilderContainer builderContainer
        ) : base(sensor, variableSyncManager, deviceCommandFactory, builderContainer)
        {
        }

        protected override IEnumerable<IDeviceModelAddition> CreateModelAdditions()
        {
            // A single addition, labelled for teaching set point 1.
            return new IDeviceModelAddition[] { new StaticTeachSetPoint1Addition("Teach SP1") };
        }

        /// <summary>
        /// This override does not call base.AttachValidators, so the base version's validators are
        /// never attached. Only this IoddValidator, with its arguments fixed at 1, 1, 0, is
        /// attached.
        /// </summary>
        protected override void AttachValidators()
        {
            base.AttachValidator(new IoddValidator(1, 1, 0));
        }
    }
}
