/*
 * Builds one Uxxx device model with a 15 to 530 distance range and a DigitalOutput2Addition. Its
 * AttachParameters override then attaches DigitalOutput1CircuitParameter with an explicit pair of
 * states. The base attachment runs first, and the constructors only forward their services to
 * UxxxDeviceModelBase.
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
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;
using Ralrarex.Plugins.Sensors.Uxxx.DeviceModelAdditions;

namespace Ralrarex.Plugins.Sensors.Uxxx
{
    public sealed class UxxxDeviceModel3027 : UxxxDeviceModelBase
    {
        /// <summary>
        /// Overload without a sensor, internal to the assembly.
        /// </summary>
        internal UxxxDeviceModel3027(IVariableSyncManager variableSyncManager, IDeviceCommandFactory deviceCommandFactory, IBuilderContainer builderContainer)
            : base(variableSyncManager, deviceCommandFactory, builderContainer)
        {}

        public UxxxDeviceModel3027(ISensor sensor, IVariableSyncManager variableSyncManager, IDeviceCommandFactory deviceCommandFactory, IBuilderContainer builderContainer)
            : base(sensor, variableSyncManager, deviceCommandFactory, builderContainer)
        {}

        protected override IEnumerable<IDeviceModelAddition> CreateModelAdditions()
        {
            // Same list as the 3025 model plus DigitalOutput2Addition at the end. The lower bound
            // is written as the integer 15 rather than 15.0.
            return new IDeviceModelAddition[]
            {
                new QualityAddition(),
                new SonicConeAddition(),
                new BlueLedAddition(),
                new TeachAddition(),
                new TeachFlagSp12Addition(),
                new TemperatureSettingsAddition(),
                new DistanceAddition(from : 15, to : 530, extended: true),
                new DigitalOutput2Addition()
            };
        }
        
        /// <summary>
        /// Attaches output 1 with explicit states after the base parameters, in the same way as the
        /// 3007 model.
        /// </summary>
        protected override void AttachParameters()
        {
            // Runs first, so the base parameters already exist when output 1 is attached.
            base.AttachParameters();

            // Maps the long value of each DigitalOutput1CircuitParameter state to the base circuit
            // state of the same name: normally open to normally open, normally closed to normally
            // closed.
            var output1CircuitParameter = new[]
            {
                new DeviceState((long)DigitalOutput1CircuitParameter.States.NormallyOpen,
                    DigitalOutputCircuitParameterBase.States.NormallyOpen),
                new DeviceState((long)DigitalOutput1CircuitParameter.States.NormallyClosed,
                    DigitalOutputCircuitParameterBase.States.NormallyClosed)
            };

            // The pairs go through WithOverwritingStates instead of states derived from the
            // parameter's type.
            AttachParameter<DigitalOutput1CircuitParameter>()
                .WithOverwritingStates(output1CircuitParameter);
        }
    }
}
