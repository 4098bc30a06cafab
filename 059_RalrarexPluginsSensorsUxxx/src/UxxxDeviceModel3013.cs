/*
 * Builds one Uxxx device model with no distance addition. Its additions include two-point teach, a
 * second digital output and a LevelAddition with the bounds 0 and 35000. AttachParameters first
 * runs the base attachment, then adds three parameters: the digital input mode and output 1
 * circuit parameters with explicit state pairs, and the beam range distance parameter with states
 * taken from its own enum.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Input.Digital;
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
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Range;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;
using Ralrarex.Plugins.Sensors.Uxxx.DeviceModelAdditions;

namespace Ralrarex.Plugins.Sensors.Uxxx
{
    public sealed class UxxxDeviceModel3013 : UxxxDeviceModelBase
    {
        /// <summary>
        /// Overload without a sensor, internal to the assembly.
        /// </summary>
        internal UxxxDeviceModel3013(IVariableSyncManager variableSyncManager, IDeviceCommandFactory deviceCommandFactory, IBuilderContainer builderContainer)
            : base(variableSyncManager, deviceCommandFactory, builderContainer)
        {}

        public UxxxDeviceModel3013(ISensor sensor, IVariableSyncManager variableSyncManager, IDeviceCommandFactory deviceCommandFactory, IBuilderContainer builderContainer)
            : base(sensor, variableSyncManager, deviceCommandFactory, builderContainer)
        {}

        protected override IEnumerable<IDeviceModelAddition> CreateModelAdditions()
        {
            // Differs from the other models here: it has TwoPointTeachAddition instead of
            // TeachFlagSp12Addition, no quality, sonic cone or distance addition, and a
            // LevelAddition(0, 35000) in their place.
            return new IDeviceModelAddition[]
            {
                new BlueLedAddition(),
                new TeachAddition(),
                new TwoPointTeachAddition(),
                new TemperatureSettingsAddition(),
                new DigitalOutput2Addition(),
                new LevelAddition(0, 35000)
            };
        }

        /// <summary>
        /// Attaches three parameters after the base ones; each state array is built right before
        /// the parameter that uses it.
        /// </summary>
        protected override void AttachParameters()
        {
            // Runs first, so the base parameters exist before these three are attached.
            base.AttachParameters();

            // The pairs are crossed: the numeric value of Neutral maps to the Reference state, and
            // the value of Reference maps to Neutral. Putting them back into matching order would
            // swap which device value means which mode.
            var digitalMode = new[]
            { 
                new DeviceState((long)DigitalInputModeParameter.States.Neutral, DigitalInputModeParameter.States.Reference),
                new DeviceState((long)DigitalInputModeParameter.States.Reference, DigitalInputModeParameter.States.Neutral)
            };

            // WithOverwritingStates applies the crossed pairs above to the digital input mode
            // parameter.
            AttachParameter<DigitalInputModeParameter>()
                .WithOverwritingStates(digitalMode);

            // Matching pairs: the long value of each output 1 state maps to the base state of the
            // same name.
            var output1CircuitParameter = new[]
            {
                new DeviceState((long)DigitalOutput1CircuitParameter.States.NormallyOpen, 
                    DigitalOutputCircuitParameterBase.States.NormallyOpen),
                new DeviceState((long)DigitalOutput1CircuitParameter.States.NormallyClosed, 
                    DigitalOutputCircuitParameterBase.States.NormallyClosed)
            };

            AttachParameter<DigitalOutput1CircuitParameter>()
                .WithOverwritingStates(output1CircuitParameter);

            // Unlike the two parameters above, no explicit pairs are given; the states come from
            // the BeamRangeDistanceParameter.States enum type.
            AttachParameter<BeamRangeDistanceParameter>()
                .WithStates<BeamRangeDistanceParameter.States>();
        }
    }
}
