/*
 * Describes a sensor model with a distance range of 60–1300. Its only changes to the base setup
 * are limits on set point 1 drawn from that range and a single IoddValidator with arguments 1, 3,
 * 0. Unlike the 363 and 511 models, it attaches no distance signal filter of its own, so in this
 * file the range is used only for the set-point limits.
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
    public sealed class MinetroDeviceModel519 : MinetroDeviceModelBase
    {
        public MinetroDeviceModel519(
            ISensor sensor,
            IVariableSyncManager variableSyncManager,
            IDeviceCommandFactory deviceCommandFactory,
            IBuilderContainer builderContainer
        ) : base(sensor, variableSyncManager, deviceCommandFactory, builderContainer)
        {
        }

        /// <summary>
        /// Both bounds are cast to long below, giving 60 and 1300 with no loss.
        /// </summary>
        public override float DistanceMinRangeValue => 60;
        public override float DistanceMaxRangeValue => 1300;

        protected override IEnumerable<IDeviceModelAddition> CreateModelAdditions()
        {
            // A single addition, labelled for teaching set point 1.
            return new IDeviceModelAddition[] { new StaticTeachSetPoint1Addition("Teach SP1") };
        }

        protected override void AttachParameters()
        {
            base.AttachParameters();

            // The limits are taken from the range properties, so changing those properties also
            // moves these limits.
            AttachParameter<Bdc1SetPoint1Parameter>()
                .WithMinLimit((long)this.DistanceMinRangeValue)
                .WithMaxLimit((long)this.DistanceMaxRangeValue);
        }

        /// <summary>
        /// This override does not call base.AttachValidators. Its arguments 1, 3, 0 differ from the
        /// 1, 1, 0 used by the other models in this document.
        /// </summary>
        protected override void AttachValidators()
        {
            base.AttachValidator(new IoddValidator(1, 3, 0));
        }
    }
}
