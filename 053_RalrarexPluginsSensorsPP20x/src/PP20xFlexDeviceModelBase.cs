/*
 * Sets up the signals and parameters shared by flex PP20x models, which subclasses such as
 * PP20xFlexDeviceModel0x1F21 inherit unchanged. AttachSignals adds one measurement value signal,
 * Pressure_Read, whose unit follows PressureRangeParameter. AttachParameters attaches the range
 * and flex output type parameters, then the limit, zero level, output and alarm parameters that
 * draw their units from one of those two.
 */
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Containers;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Measurement;
using Ralrarex.Common.Utils;
using Ralrarex.Plugins.Sensors.PP20x.Parameters;

namespace Ralrarex.Plugins.Sensors.PP20x
{
    public abstract class PP20xFlexDeviceModelBase : PP20xDeviceModelBase
    {
        protected PP20xFlexDeviceModelBase(
            ISensor sensor,
            IVariableSyncManager variableSyncManager,
            IDeviceCommandFactory deviceCommandFactory,
            IBuilderContainer builderContainer)
            : base(sensor, variableSyncManager, deviceCommandFactory, builderContainer)
        {
        }

        protected override void AttachSignals()
        {
            AttachSignal<MeasurementValueSignal>()
                .WithId("Pressure_Read")
                .WithUnitProvidingParameter<PressureRangeParameter>();
        }

        protected override void AttachParameters()
        {
            // The range and output type are attached first, and the later builders name them as
            // unit providers.
            AttachParameter<PressureRangeParameter>();
            AttachParameter<FlexOutputTypeParameter>();

            // The pressure lower limit is an integer from 0 to 50000 in the unit of the selected
            // pressure range. The upper limit and the zero level below use the same bounds and
            // format.
            AttachParameter<PressureLowerLimitParameter>()
                .WithMaxLimit(50000)
                .WithMinLimit(0)
                .WithUnitProvidingParameter<PressureRangeParameter>()
                .WithNumberFormat(NumberFormat.Integer);

            AttachParameter<PressureUpperLimitParameter>()
                .WithMaxLimit(50000)
                .WithMinLimit(0)
                .WithUnitProvidingParameter<PressureRangeParameter>()
                .WithNumberFormat(NumberFormat.Integer);

            AttachParameter<ZeroPressureLevelParameter>()
                .WithMaxLimit(50000)
                .WithMinLimit(0)
                .WithUnitProvidingParameter<PressureRangeParameter>()
                .WithNumberFormat(NumberFormat.Integer);

            // The output limits set no bounds or number format here, only a unit taken from the
            // flex output type.
            AttachParameter<OutputLowerLimitParameter>()
                .WithUnitProvidingParameter<FlexOutputTypeParameter>();

            AttachParameter<OutputUpperLimitParameter>()
                .WithUnitProvidingParameter<FlexOutputTypeParameter>();

            // The alarm level uses the same 0 to 50000 integer bounds, but unlike the pressure
            // limits its unit follows the flex output type.
            AttachParameter<OutputAlarmParameter>()
                .WithMaxLimit(50000)
                .WithMinLimit(0)
                .WithUnitProvidingParameter<FlexOutputTypeParameter>()
                .WithNumberFormat(NumberFormat.Integer);

            AttachParameter<LatchingParameter>();
            AttachParameter<RefreshParameter>();
            AttachParameter<SealMaterialParameter>();
        }
    }
}
