/*
 * Abstract model for the 580C-profile variants, built on EAM580DeviceModelBase. It swaps in its
 * own gear addition and, after the inherited parameters, attaches further ones with 580C variable
 * ids. It also adds a fixed default units-per-revolution value. A calculated units-per-revolution
 * parameter then combines operating parameters, gear settings, range values and that default.
 */
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Containers;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.CanOpen.PredefinedErrorField;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.CanOpen.Encoder;
using Ralrarex.Plugins.Sensors.EAMxxx.DeviceModelAdditions;
using System.Collections.Generic;

namespace Ralrarex.Plugins.Sensors.EAMxxx.Base
{
    /// <summary>
    /// Represents the base class for the EAMxxx models, whose profile is of type 580C.
    /// </summary>
    public abstract class EN580CDeviceModelBase : EAM580DeviceModelBase
    {
        #region Constructors

        protected EN580CDeviceModelBase(ISensor sensor,
                                        IVariableSyncManager variableSyncManager,
                                        IDeviceCommandFactory deviceCommandFactory,
                                        IBuilderContainer builderContainer)
            : base(sensor,
                   variableSyncManager,
                   deviceCommandFactory,
                   builderContainer)
        {

        }

        #endregion

        #region Methods

        /// <summary>
        /// Returns only this one gear addition, with other arguments and the "2001_Gear Factor
        /// Configuration" variable, and does not call base, so the inherited addition list is
        /// replaced.
        /// </summary>
        protected override IEnumerable<IDeviceModelAddition> CreateModelAdditions() => [new ElectronicGearAddition(1, 0, "2001_Gear Factor Configuration")];

        protected override void AttachParameters()
        {
            // The base parameters must be attached first, because the calls below come after them
            // and give these types their 580C variable ids.
            base.AttachParameters();

            //overrides inherited config parameters
            AttachParameter<SingleTurnResolutionParameter>()
                .WithVariableId("6501_Max. measuring units per revolution");
            // Each of these parameters is bound to a 580C object by its variable id string.
            AttachParameter<NumberOfDistinguishableRevolutionParameter>()
                .WithVariableId("6502_Max. measuring range in measuring units");
            // Attaches the predefined error field parameter under the "1003_Pre-defined error
            // field" variable.
            AttachParameter<PredefinedErrorFieldParameter>()
                .WithVariableId("1003_Pre-defined error field");
            AttachParameter<EncoderSupportedAlarmsParameter>()
                .WithVariableId("6504_Supported alarms");
            AttachParameter<EncoderSupportedWarningsParameter>()
                .WithVariableId("6506_Supported warnings");

            // Added directly as an item, not through the builder, with the fixed value 2097152
            // (2^21); it is then listed as a source of the calculated parameter below.
            AddItem(new DefaultUnitsPerRevolutionParameter(2097152d));

            // Draws on seven sources: operating parameters, units per revolution, the fixed
            // default, the gear switch, both gear values and total measuring range.
            AttachParameter<CalculatedActiveUnitsPerRevolutionWithElectronicGearParameter>()
                .WithSourceParameter<IOperatingParametersParameter>()
                .WithSourceParameter<IMeasuringUnitsPerRevolutionParameter>()
                .WithSourceParameter<DefaultUnitsPerRevolutionParameter>()
                .WithSourceParameter<ElectronicGearSwitchParameter>()
                .WithSourceParameter<ElectronicGearValue1Parameter>()
                .WithSourceParameter<ElectronicGearValue2Parameter>()
                .WithSourceParameter<TotalMeasuringRangeParameter>();
        }
        #endregion
    }
}
