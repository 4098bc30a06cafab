/*
 * Builds one Uxxx device model with a 15.0 to 1500 distance range and a DigitalOutput2Addition. It
 * also overrides AttachParameters to attach DigitalOutput1CircuitParameter with an explicit pair
 * of states. The base attachment runs first, then this model's own parameter is added on top. Both
 * constructors only forward their services to UxxxDeviceModelBase.
 */
using System.Collections.Generic;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Containers;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Digital;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Digital.Output1;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Digital.Output2;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;
using Ralrarex.Plugins.Sensors.Uxxx.DeviceModelAdditions;

namespace Ralrarex.Plugins.Sensors.Uxxx
{
    public sealed class UxxxDeviceModel3007 : UxxxDeviceModelBase
    {
        /// <summary>
        /// Overload without a sensor, internal to the assembly.
        /// </summary>
        internal UxxxDeviceModel3007(IVariableSyncManager variableSyncManager, IDeviceCommandFactory deviceCommandFactory, IBuilderContainer builderContainer)
            : base(variableSyncManager, deviceCommandFactory, builderContainer)
        {}

        public UxxxDeviceModel3007(ISensor sensor, IVariableSyncManager variableSyncManager, IDeviceCommandFactory deviceCommandFactory, IBuilderContainer builderContainer)
            : base(sensor, variableSyncManager, deviceCommandFactory, builderContainer)
        {}

        protected override IEnumerable<IDeviceModelAddition> CreateModelAdditions()
        {
            // Same features as the 3005 model, plus DigitalOutput2Addition at the end; the
            // distance addition is inline because nothing else receives it.
            return new IDeviceModelAddition[]
            {
                new BlueLedAddition(),
                new TeachAddition(),
                new TeachFlagSp12Addition(),
                new TemperatureSettingsAddition(),
                new DistanceAddition(from : 15.0, to : 1500, extended: true),
                new QualityAddition(),
                new SonicConeAddition(),
                new DigitalOutput2Addition()
            };
        }

        /// <summary>
        /// Attaches the base model's parameters first, then the output 1 circuit parameter with its
        /// states given explicitly.
        /// </summary>
        protected override void AttachParameters()
        {
            // Called first, so everything the base attaches is already present before this model's
            // own parameter is added.
            base.AttachParameters();

            // Each DeviceState pairs the numeric value of a DigitalOutput1CircuitParameter.States
            // member, cast to long, with the matching DigitalOutputCircuitParameterBase.States
            // member: normally open to normally open, normally closed to normally closed.
            var output1CircuitParameter = new[]
            {
                new DeviceState((long)DigitalOutput1CircuitParameter.States.NormallyOpen,
                    DigitalOutputCircuitParameterBase.States.NormallyOpen),
                new DeviceState((long)DigitalOutput1CircuitParameter.States.NormallyClosed,
                    DigitalOutputCircuitParameterBase.States.NormallyClosed)
            };

            // Passes the two pairs through WithOverwritingStates, so this parameter uses these
            // states instead of a set derived from its type.
            AttachParameter<DigitalOutput1CircuitParameter>()
                .WithOverwritingStates(output1CircuitParameter);
        }
    }
}
