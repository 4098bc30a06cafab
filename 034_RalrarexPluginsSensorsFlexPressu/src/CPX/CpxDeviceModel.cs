/*
 * Describes a CPX pressure device to the shared device-model base by registering its parameter
 * types inside the AttachParameters override. Plain device values and two switch-point groups are
 * attached, followed by two calculated parameters that name the decimals count and the lower and
 * upper range limits as their sources.
 */
using Ralrarex.Common.Devices;
using Ralrarex.Plugins.Sensors.Flex.Pressure.CPX.Parameters;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Containers;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using PressureUnitParameter = Ralrarex.Plugins.Sensors.Flex.Pressure.PBSN.Parameters.PressureUnitParameter;

namespace Ralrarex.Plugins.Sensors.Flex.Pressure.CPX {
    public class CpxDeviceModel : DeviceModelBase {
        #region constructors

        /// <summary>
        /// Adds no state of its own and passes all four collaborators unchanged to DeviceModelBase.
        /// </summary>
        public CpxDeviceModel(ISensor sensor, IVariableSyncManager variableSyncManager,
                                IDeviceCommandFactory deviceCommandFactory, IBuilderContainer builderContainer)
            : base(sensor, variableSyncManager, deviceCommandFactory, builderContainer) {
        }


        #endregion

        #region methods

        protected override void AttachParameters() {
            AttachParameter<NumberOfDecimalsParameter>();
            AttachParameter<SerialNumberParameter>();
            AttachParameter<TagParameter>();
            AttachParameter<NumberOfSwitchesParameter>();
            AttachParameter<LowerPressureRangeParameter>();
            AttachParameter<UpperPressureRangeParameter>();
            // This resolves to the PBSN namespace type through the alias at the top of the file,
            // not to a CPX type.
            AttachParameter<PressureUnitParameter>();

            // Switch point 1 takes four parameters: high pressure, low pressure, time delay and
            // relay.
            AttachParameter<SP1HighPressureParameter>();
            AttachParameter<SP1LowPressureParameter>();
            AttachParameter<SP1TimeDelayParameter>();
            AttachParameter<SP1RelayParameter>();

            // Switch point 2 has the same four parameters as switch point 1.
            AttachParameter<SP2HighPressureParameter>();
            AttachParameter<SP2LowPressureParameter>();
            AttachParameter<SP2TimeDelayParameter>();
            AttachParameter<SP2RelayParameter>();

            // The three WithSourceParameter calls name the parameters this value is computed from,
            // and all three are attached above.
            AttachParameter<CalculatedPressureRangeLimitParameter>()
                .WithSourceParameter<NumberOfDecimalsParameter>()
                .WithSourceParameter<LowerPressureRangeParameter>()
                .WithSourceParameter<UpperPressureRangeParameter>();

            // Uses the same three sources as the range limit above.
            AttachParameter<SensorTypeCalculatedStringParameter>()
                .WithSourceParameter<NumberOfDecimalsParameter>()
                .WithSourceParameter<LowerPressureRangeParameter>()
                .WithSourceParameter<UpperPressureRangeParameter>();
        }


        #endregion
    }
}
