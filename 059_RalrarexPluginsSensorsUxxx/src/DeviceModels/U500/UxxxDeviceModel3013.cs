/*
 * Describes one sensor model whose additions differ from the other models here. It uses
 * TwoPointTeachAddition and LevelAddition and has no Quality, SonicCone or Distance addition.
 * AttachParameters lets the base attach its parameters first, then overrides three of them. The
 * digital input mode parameter and the digital output 1 circuit parameter get explicit DeviceState
 * lists, and the beam range distance parameter gets its states through a type argument.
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
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Range;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;
using Ralrarex.Plugins.Sensors.Uxxx.Bases;
using DeviceModelAdditions = Ralrarex.Plugins.Sensors.Uxxx.DeviceModelAdditions;

namespace Ralrarex.Plugins.Sensors.Uxxx.DeviceModels.U500
{
    /// <summary>
    /// Device model for a 3013 sensor.
    /// </summary>
    /// <seealso cref="UxxxExceptUF300DeviceModelBase" />
    public sealed class UxxxDeviceModel3013 : UxxxExceptUF300DeviceModelBase
    {
        /// <summary>
        /// Same base setup as the public constructor but without an ISensor, and visible only
        /// inside this assembly.
        /// </summary>
        internal UxxxDeviceModel3013(IVariableSyncManager variableSyncManager, IDeviceCommandFactory deviceCommandFactory, IBuilderContainer builderContainer)
            : base(variableSyncManager, deviceCommandFactory, builderContainer)
        { }

        public UxxxDeviceModel3013(ISensor sensor, IVariableSyncManager variableSyncManager, IDeviceCommandFactory deviceCommandFactory, IBuilderContainer builderContainer)
            : base(sensor, variableSyncManager, deviceCommandFactory, builderContainer)
        { }

        #region Device model additions

        /// <summary>
        /// LevelAddition takes two numeric arguments here, 0 and 35000. No addition receives
        /// another addition as an argument, so everything is created inline and a new array is
        /// returned on each call.
        /// </summary>
        protected override IEnumerable<IDeviceModelAddition> CreateModelAdditions() => new IDeviceModelAddition[]
        {
            new DeviceModelAdditions.BlueLedAddition(),
            new DeviceModelAdditions.TeachAddition(),
            new DeviceModelAdditions.TwoPointTeachAddition(),
            new DeviceModelAdditions.TemperatureSettingsAddition(),
            new DeviceModelAdditions.DigitalOutput2Addition(),
            new DeviceModelAdditions.LevelAddition(0, 35000)
        };

        #endregion

        #region Parameters

        protected override void AttachParameters()
        {
            // Runs first so the base's parameters exist before the three overrides below are
            // applied.
            base.AttachParameters();

            // Gives only the values 0 and 1, paired with Pnp and Npn, whereas 3021 also lists 2
            // for Synchronization.
            AttachParameter<DigitalInputModeParameter>()
                .WithOverwritingStates(new List<DeviceState> {
                    new DeviceState(0L, DigitalInputModeParameter.States.Pnp, null),
                    new DeviceState(1L, DigitalInputModeParameter.States.Npn, null)
                });

            // Pairs the values 1 and 2 with NormallyOpen and NormallyClosed, leaving no state for
            // 0, the same as in 3027 and 3007.
            AttachParameter<DigitalOutput1CircuitParameter>()
                .WithOverwritingStates(new[] { new DeviceState(1L, DigitalOutputCircuitParameterBase.States.NormallyOpen, null), new DeviceState(2L, DigitalOutputCircuitParameterBase.States.NormallyClosed, null) });

            // Unlike the two calls above, no DeviceState list is built here; the nested
            // BeamRangeDistanceParameter.States type is passed to WithStates as its type argument
            // instead.
            AttachParameter<BeamRangeDistanceParameter>()
                .WithStates<BeamRangeDistanceParameter.States>(); 
        }

        #endregion
    }
}
