/*
 * Defines the EAM580 RS model on EAM580DeviceModelBase and marks it as IMultiturnDevice. It
 * provides a set of model additions: device condition, safety validation, position, speed and
 * acceleration checks, and an electronic gear. After the base parameters, it binds four more
 * parameters to CANopen-style variable ids: resolution, revolution count, predefined error field
 * and error register.
 */
using Autofac;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Containers;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.CanOpen;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.CanOpen.Encoder;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.CanOpen.PredefinedErrorField;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.CanOpen.Safety;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.CanOpen.Safety.DeviceModelAdditions;
using Ralrarex.Plugins.Sensors.EAMxxx.Base;
using Ralrarex.Plugins.Sensors.EAMxxx.DeviceModelAdditions;
using System.Collections.Generic;

namespace Ralrarex.Plugins.Sensors.EAMxxx
{
    /// <summary>
    /// For EAM580 RS
    /// </summary>
    public sealed class EAMxxxDeviceModel580RS : EAM580DeviceModelBase, IMultiturnDevice
    {
        /// <summary>
        /// Only forwards its dependencies to the base constructor.
        /// </summary>
        public EAMxxxDeviceModel580RS(
            ISensor sensor,
            IVariableSyncManager variableSyncManager,
            IDeviceCommandFactory deviceCommandFactory,
            IBuilderContainer builderContainer)
            : base(sensor, variableSyncManager, deviceCommandFactory, builderContainer)
        {
        }

        /// <summary>
        /// Builds a new array on every call, so each caller gets its own set of addition instances.
        /// </summary>
        protected override IEnumerable<IDeviceModelAddition> CreateModelAdditions()
        {
            // ElectronicGearAddition is the only addition given arguments: 1, 0 and the gear
            // factor configuration variable id. What 1 and 0 mean is defined inside
            // ElectronicGearAddition.
            return new IDeviceModelAddition[]
            {
                new DeviceConditionAddition(),
                new SafetyValidationAddition(),
                new SafetyPositionAddition(),
                new SafetySpeedAddition(),
                new SafetyAccelerationAddition(),

                new ElectronicGearAddition(1, 0, "2001_Gear factor configuration")
            };
        }

        protected override void AttachParameters()
        {
            // The base parameters are attached first, then the four parameters below.
            base.AttachParameters();

            // Each parameter here is bound only by its variable id, with no title or limits,
            // unlike the parameters in the EAM500 model.
            _ = AttachParameter<SingleTurnResolutionParameter>()
                .WithVariableId("6501_Singleturn resolution Measuring step");

            _ = AttachParameter<NumberOfDistinguishableRevolutionParameter>()
                .WithVariableId("6502_Number of distinguishable revolutions");

            _ = AttachParameter<PredefinedErrorFieldParameter>()
                .WithVariableId("1003_Predefined error field");

            // The error register uses a safety-specific parameter type at id 1001, alongside the
            // predefined error field at id 1003.
            _ = AttachParameter<SafetyErrorRegisterParameter>()
                .WithVariableId("1001_Error register");
        }
    }
}
