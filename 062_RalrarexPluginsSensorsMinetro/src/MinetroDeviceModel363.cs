/*
 * Describes one sensor model by building on the shared base model. It narrows the distance range
 * to 30–285, filters the distance signal against that range, adds two set-point teach commands and
 * binds set-point, polarity and teach parameters to device variables. Each Attach override calls
 * its base version first and then adds to it, so the base attachments stay in place. The two range
 * properties feed both the signal filter and the set-point limits, so changing them moves both
 * together.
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
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Teach.SetPoints.Static2Point.SetPoint1;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Containers;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Teach;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Distance;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Bdc;

namespace Ralrarex.Plugins.Sensors.Minetro
{
    public sealed class MinetroDeviceModel363 : MinetroDeviceModelBase
    {
        public MinetroDeviceModel363(
            ISensor sensor,
            IVariableSyncManager variableSyncManager,
            IDeviceCommandFactory deviceCommandFactory,
            IBuilderContainer builderContainer
        ) : base(sensor, variableSyncManager, deviceCommandFactory, builderContainer)
        {
        }

        /// <summary>
        /// Both bounds are read by the distance signal filter and by the set-point limits below.
        /// Since 30 and 285 are whole numbers, the later cast to long loses nothing.
        /// </summary>
        public override float DistanceMinRangeValue => 30;
        public override float DistanceMaxRangeValue => 285;

        protected override IEnumerable<IDeviceModelAddition> CreateModelAdditions()
        {
            // A single addition, labelled for teaching set point 1.
            return new IDeviceModelAddition[] { new StaticTeachSetPoint1Addition("Teach SP1") };
        }

        protected override void AttachSignals()
        {
            base.AttachSignals();
            // The filter turns any value outside the range into NaN and passes the rest unchanged.
            // The bounds are inclusive: 300 and 29 give NaN, while 30, 150 and 285 pass through as
            // they are.
            AttachSignal<DistanceSignal>()
                .WithFactor(0.1)
                .WithNaNThresholdForScaledValue(
                    x =>
                    {
                        return (x > DistanceMaxRangeValue)
                            ? double.NaN
                            : (x < DistanceMinRangeValue)
                                ? double.NaN
                                : x;
                    });
        }

        protected override void AttachCommands()
        {
            base.AttachCommands();
            // Both teach commands list the same two dependent parameters, and AttachParameters
            // binds both of them to device variables.
            AttachCommand<TeachSp1Tp1Command>()
                .WithDependentParameter<Bdc1SetPoint1Parameter>()
                .WithDependentParameter<TeachStateParameter>();

            AttachCommand<TeachSp1Tp2Command>()
                .WithDependentParameter<Bdc1SetPoint1Parameter>()
                .WithDependentParameter<TeachStateParameter>();
        }

        protected override void AttachParameters()
        {
            base.AttachParameters();

            // The limits come from the range properties cast to long, which gives 30 and 285 for
            // this model.
            AttachParameter<Bdc1SetPoint1Parameter>()
                .WithVariableId("V_BDC1_Setpoints")
                .WithMinLimit((long)this.DistanceMinRangeValue)
                .WithMaxLimit((long)this.DistanceMaxRangeValue);

            AttachParameter<BdcPolarityParameter>()
                .WithVariableId("V_BDC1_Config");

            AttachParameter<TeachChannelSelectionParameter>()
                .WithVariableId("V_TeachChannel");

            AttachParameter<TeachStateParameter>()
                .WithVariableId("V_TeachStatus");
        }
    }
}
