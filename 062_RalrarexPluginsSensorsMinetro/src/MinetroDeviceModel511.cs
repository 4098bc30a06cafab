/*
 * Describes a sensor model with a distance range of 56–470. It filters the distance signal to NaN
 * outside that range with a factor of 0.1, limits set point 1 to the same range, and attaches one
 * IoddValidator in place of the base validators. Commands are left as the base model attaches
 * them, because AttachCommands is not overridden.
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
    public sealed class MinetroDeviceModel511 : MinetroDeviceModelBase
    {
        public MinetroDeviceModel511(
            ISensor sensor,
            IVariableSyncManager variableSyncManager,
            IDeviceCommandFactory deviceCommandFactory,
            IBuilderContainer builderContainer
        ) : base(sensor, variableSyncManager, deviceCommandFactory, builderContainer)
        {
        }

        /// <summary>
        /// Both bounds are shared by the signal filter and the set-point limits, so changing one
        /// bound moves both.
        /// </summary>
        public override float DistanceMinRangeValue => 56;
        public override float DistanceMaxRangeValue => 470;

        protected override IEnumerable<IDeviceModelAddition> CreateModelAdditions()
        {
            // A single addition, labelled for teaching set point 1.
            return new IDeviceModelAddition[] { new StaticTeachSetPoint1Addition("Teach SP1") };
        }

        protected override void AttachSignals()
        {
            base.AttachSignals();
            // This is the same range filter as in the 363 model, with the factor set after the
            // threshold instead of before it. The bounds are inclusive: 56 and 470 pass unchanged,
            // while 55 and 471 give NaN.
            AttachSignal<DistanceSignal>()
                .WithNaNThresholdForScaledValue(x =>
                {
                    return (x > DistanceMaxRangeValue)
                        ? double.NaN
                        : (x < DistanceMinRangeValue)
                            ? double.NaN
                            : x;
                })
                .WithFactor(0.1);
        }

        protected override void AttachParameters()
        {
            base.AttachParameters();

            // After the cast to long the limits are 56 and 470. The cast is exact because both
            // bounds are whole numbers.
            AttachParameter<Bdc1SetPoint1Parameter>()
                .WithMinLimit((long)this.DistanceMinRangeValue)
                .WithMaxLimit((long)this.DistanceMaxRangeValue);
        }

        /// <summary>
        /// Because base.AttachValidators is not called, IoddValidator(1, 1, 0) is the only
        /// validator this override attaches.
        /// </summary>
        protected override void AttachValidators()
        {
            base.AttachValidator(new IoddValidator(1, 1, 0));
        }
    }
}
