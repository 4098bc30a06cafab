/*
 * Defines one Uxxx sensor model on top of the shared non-UF300 base class. It contributes a fixed
 * set of feature additions and attaches a digital input mode parameter and a digital output 1
 * circuit parameter, each with this model's own table mapping raw device values to states.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Input.Digital;
using System.Collections.Generic;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Containers;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Digital.Output1;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;
using Ralrarex.Plugins.Sensors.Uxxx.Bases;
using Ralrarex.Plugins.Sensors.Uxxx.DeviceModelAdditions;

namespace Ralrarex.Plugins.Sensors.Uxxx.DeviceModels.U300
{
    public sealed class UxxxDeviceModel3033 : UxxxExceptUF300DeviceModelBase
    {
        /// <summary>
        /// Same as the public constructor but takes no sensor, so only the three shared
        /// dependencies reach the base.
        /// </summary>
        internal UxxxDeviceModel3033(IVariableSyncManager variableSyncManager,
            IDeviceCommandFactory deviceCommandFactory,
            IBuilderContainer builderContainer) : base(variableSyncManager, deviceCommandFactory, builderContainer)
        {
        }

        public UxxxDeviceModel3033(ISensor sensor,
            IVariableSyncManager variableSyncManager,
            IDeviceCommandFactory deviceCommandFactory,
            IBuilderContainer builderContainer) : base(sensor, variableSyncManager, deviceCommandFactory, builderContainer)
        {
        }

        protected override IEnumerable<IDeviceModelAddition> CreateModelAdditions()
        {
            // A new array is built on each call; the level addition is given the bounds 0 and
            // 65535.
            return new IDeviceModelAddition[]
            {
                new BlueLedAddition(),
                new TeachAddition(),
                new TwoPointTeachAddition(),
                new DigitalOutput2Addition(),
                new LevelAddition(0, 65535)
            };
        }

        protected override void AttachParameters()
        {
            // Runs first so the base parameters are attached before the model-specific ones below.
            base.AttachParameters();

            // Raw device value 0 maps to Npn and 1 to Pnp.
            AttachParameter<DigitalInputModeParameter>().WithOverwritingStates(
                new List<DeviceState>
                    {
                        new DeviceState(0, DigitalInputModeParameter.States.Npn),
                        new DeviceState(1, DigitalInputModeParameter.States.Pnp)
                    }
                );

            // The numbering differs from the input: here 1 is Pnp and 2 is Npn, so raw value 1
            // means the opposite wiring type to the input's 1.
            AttachParameter<DigitalOutput1CircuitParameter>().WithOverwritingStates(
                new[]
                {
                    new DeviceState(1, DigitalOutput1CircuitParameter.States.Pnp),
                    new DeviceState(2, DigitalOutput1CircuitParameter.States.Npn)
                }
                );
        }
    }
}
