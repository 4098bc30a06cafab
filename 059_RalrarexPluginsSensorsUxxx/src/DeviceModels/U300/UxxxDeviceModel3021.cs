/*
 * Describes one sensor model to the device layer by filling in two hooks of
 * UxxxExceptUF300DeviceModelBase: CreateModelAdditions supplies the model's additions, and
 * AttachParameters adds parameter setup on top of the base's. A single DistanceAddition instance
 * is created first and then shared: it is placed in the returned array and also handed to the
 * AnalogOutputAddition, so both refer to one object. AttachParameters replaces the state list of
 * the digital input mode parameter with three explicit states.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Input.Digital;
using System.Collections.Generic;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Containers;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;
using Ralrarex.Plugins.Sensors.Uxxx.Bases;
using DeviceModelAdditions = Ralrarex.Plugins.Sensors.Uxxx.DeviceModelAdditions;

namespace Ralrarex.Plugins.Sensors.Uxxx.DeviceModels.U300
{
    /// <summary>
    /// Device model for a 3021 sensor.
    /// </summary>
    /// <seealso cref="UxxxExceptUF300DeviceModelBase" />
    public sealed class UxxxDeviceModel3021 : UxxxExceptUF300DeviceModelBase
    {
        /// <summary>
        /// Same base setup as the public constructor but without an ISensor, and visible only
        /// inside this assembly.
        /// </summary>
        internal UxxxDeviceModel3021(IVariableSyncManager variableSyncManager, IDeviceCommandFactory deviceCommandFactory, IBuilderContainer builderContainer)
            : base(variableSyncManager, deviceCommandFactory, builderContainer)
        { }

        public UxxxDeviceModel3021(ISensor sensor, IVariableSyncManager variableSyncManager, IDeviceCommandFactory deviceCommandFactory, IBuilderContainer builderContainer)
            : base(sensor, variableSyncManager, deviceCommandFactory, builderContainer)
        { }

        #region Device model additions

        protected override IEnumerable<IDeviceModelAddition> CreateModelAdditions()
        {
            // Kept in a local so the same instance can be listed below and passed to
            // AnalogOutputAddition; building a second DistanceAddition there would leave the
            // analog output tied to a separate object.
            var distanceAddition = new DeviceModelAdditions.DistanceAddition(15, 530);

            return new IDeviceModelAddition[]
            {
                new DeviceModelAdditions.QualityAddition(),
                new DeviceModelAdditions.SonicConeAddition(),
                new DeviceModelAdditions.BlueLedAddition(),
                new DeviceModelAdditions.TeachAddition(),
                new DeviceModelAdditions.TeachFlagSp12Addition(),
                new DeviceModelAdditions.TemperatureSettingsAddition(),
                distanceAddition,
                new DeviceModelAdditions.AnalogOutputAddition(distanceAddition, true)
            };
        }

        #endregion

        #region Parameters

        protected override void AttachParameters()
        {
            // Runs first so the base's parameters are attached before this override adds its own
            // setup.
            base.AttachParameters();

            // Lists three states paired with the values 0, 1 and 2; the 3013 model gives only 0
            // and 1 for this same parameter, with no Synchronization entry.
            AttachParameter<DigitalInputModeParameter>()
                .WithOverwritingStates(new List<DeviceState> {
                    new DeviceState(0L, DigitalInputModeParameter.States.Pnp, null),
                    new DeviceState(1L, DigitalInputModeParameter.States.Npn, null),
                    new DeviceState(2L, DigitalInputModeParameter.States.Synchronization, null)
                });
        }

        #endregion
    }
}
