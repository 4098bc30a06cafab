/*
 * Describes one sensor model through the two hooks of UxxxExceptUF300DeviceModelBase.
 * CreateModelAdditions returns the 3005 additions plus DigitalOutput2Addition. AttachParameters
 * lets the base attach its parameters first and then replaces the state list of the digital output
 * 1 circuit parameter with two explicit states. The result mirrors 3027, with 1500 as the
 * DistanceAddition's second argument.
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
using Ralrarex.Plugins.Sensors.Uxxx.Bases;
using DeviceModelAdditions = Ralrarex.Plugins.Sensors.Uxxx.DeviceModelAdditions;

namespace Ralrarex.Plugins.Sensors.Uxxx.DeviceModels.U500
{
    /// <summary>
    /// Device model for a 3007 sensor.
    /// </summary>
    /// <seealso cref="UxxxExceptUF300DeviceModelBase" />
    public sealed class UxxxDeviceModel3007 : UxxxExceptUF300DeviceModelBase
    {
        /// <summary>
        /// Same base setup as the public constructor but without an ISensor, and visible only
        /// inside this assembly.
        /// </summary>
        internal UxxxDeviceModel3007(IVariableSyncManager variableSyncManager, IDeviceCommandFactory deviceCommandFactory, IBuilderContainer builderContainer)
            : base(variableSyncManager, deviceCommandFactory, builderContainer)
        { }

        public UxxxDeviceModel3007(ISensor sensor, IVariableSyncManager variableSyncManager, IDeviceCommandFactory deviceCommandFactory, IBuilderContainer builderContainer)
            : base(sensor, variableSyncManager, deviceCommandFactory, builderContainer)
        { }

        #region Device model additions

        /// <summary>
        /// Uses the same additions as 3027 in the order used by 3005; a new array is returned on
        /// each call.
        /// </summary>
        protected override IEnumerable<IDeviceModelAddition> CreateModelAdditions() => new IDeviceModelAddition[]
        {
            new DeviceModelAdditions.BlueLedAddition(),
            new DeviceModelAdditions.TeachAddition(),
            new DeviceModelAdditions.TeachFlagSp12Addition(),
            new DeviceModelAdditions.TemperatureSettingsAddition(),
            new DeviceModelAdditions.DistanceAddition(15, 1500),
            new DeviceModelAdditions.QualityAddition(),
            new DeviceModelAdditions.SonicConeAddition(),
            new DeviceModelAdditions.DigitalOutput2Addition(),
        };

        #endregion

        #region Parameters

        protected override void AttachParameters()
        {
            // Runs first so the base's parameters are attached before the circuit states are
            // replaced.
            base.AttachParameters();

            // Only the values 1 and 2 are listed, paired with NormallyOpen and NormallyClosed, and
            // no state is given for 0. This matches the 3027 and 3013 lists exactly.
            AttachParameter<DigitalOutput1CircuitParameter>()
                .WithOverwritingStates(new[] { new DeviceState(1L, DigitalOutputCircuitParameterBase.States.NormallyOpen, null), new DeviceState(2L, DigitalOutputCircuitParameterBase.States.NormallyClosed, null) });
        }

        #endregion
    }
}
