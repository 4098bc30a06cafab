/*
 * Describes the two-axis GIM500 variant. It combines the longitudinal and lateral slope
 * registrations of the two-axis GIM140 model with the GIM500 extras: a temperature signal, CANopen
 * error objects, and axis-mapping, axis-sign and software-id parameters. Orientation comes from
 * the axis-mapping parameter through a lookup handed to the settings object in the constructor,
 * after the base constructor has run. Each overridden hook calls the base first, then adds its own
 * registrations. Only the parameter hook registers anything without a variable id.
 */
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Containers;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.CanOpen;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.CanOpen.Inclinometer;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Inclinometer;
using Ralrarex.Plugins.Sensors.GIMxxx.DeviceModelAdditions;
using Ralrarex.Plugins.Sensors.GIMxxx.Orientation;
using System.Collections.Generic;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.CanOpen.PredefinedErrorField;

namespace Ralrarex.Plugins.Sensors.GIMxxx
{
    /// <summary>
    /// Device model of <see cref="GIM500"/> with two measuring axes.
    /// </summary>
    public sealed class GIM500DeviceModel2Dim0040 : GIMxxxDeviceModel2DimBase
    {
        /// <inheritdoc />
        public override IOrientationSettings OrientationSettings { get; }

        /// <summary>
        /// The GIM500 tells its mounting by its axis mapping.
        /// </summary>
        public GIM500DeviceModel2Dim0040(ISensor sensor, IVariableSyncManager variableSyncManager, IDeviceCommandFactory deviceCommandFactory,
            IBuilderContainer builderContainer)
            : base(sensor, variableSyncManager, deviceCommandFactory, builderContainer)
        {
            // A method group is passed rather than a fetched parameter, so the lookup happens
            // whenever the settings object calls it. It resolves to the AxisMappingParameter
            // attached at the end of AttachParameters.
            OrientationSettings = new AxisMappingParameterOrientationSettings(GetParameter<AxisMappingParameter>);
        }

        /// <inheritdoc />
        protected override IEnumerable<IDeviceModelAddition> CreateModelAdditions()
        {
            // As in the one-axis GIM500 model, the addition gets null instead of the id string the
            // GIM140 models use.
            yield return new FilterCutOffFrequencyAddition(null);
        }

        /// <inheritdoc />
        protected override void AttachSignals()
        {
            // The base signals come first, then the four slope signals: longitudinal 6010 and
            // 6110, lateral 6020 and 6120.
            base.AttachSignals();
            AttachSignal<SlopeLongitudinal16Signal>()
                .WithId("6010_Slope Long 16bit");

            AttachSignal<SlopeLongitudinal32Signal>()
                .WithId("6110_Slope Long 32bit");

            AttachSignal<SlopeLateral16Signal>()
                .WithId("6020_Slope lateral 16bit");

            AttachSignal<SlopeLateral32Signal>()
                .WithId("6120_Slope Lateral 32bit");

            // The temperature signal is added last and exists only in the GIM500 models.
            AttachSignal<DeviceTemperatureSignal>()
                .WithId("6511_Temperature");
        }

        /// <inheritdoc />
        protected override void AttachParameters()
        {
            // The base parameters come first, then the error objects, then four slope groups, then
            // three parameters without ids. The order of the slope groups matches the two-axis
            // GIM140 model.
            base.AttachParameters();

            // The error field and error count both use the 1003 prefix, and the count adds _00.
            // The error register is 1001.
            AttachParameter<PredefinedErrorFieldParameter>()
                .WithVariableId("1003_Pre-defined error field");

            AttachParameter<NumberOfErrorsParameter>()
                .WithVariableId("1003_00_Number of errors");

            AttachParameter<ErrorRegisterParameter>()
                .WithVariableId("1001_Error register");

            AttachParameter<SlopeLongitudinal16OperatingParameterParameter>()
                .WithVariableId("6011_Slope long operating parameter");

            AttachParameter<SlopeLongitudinal16PresetParameter>()
                .WithVariableId("6012_Slope long 16bit preset value");

            AttachParameter<SlopeLongitudinal16OffsetParameter>()
                .WithVariableId("6013_Slope long 16bit offset");

            AttachParameter<DifferentialSlopeLongitudinal16OffsetParameter>()
                .WithVariableId("6014_Differential slope long 16bit offset");

            // The lateral 16 bit group follows the longitudinal one with ids 6021 to 6024,
            // following signal 6020.
            AttachParameter<SlopeLateral16OperatingParameterParameter>()
                .WithVariableId("6021_Slope lateral 16bit operating parameter");

            AttachParameter<SlopeLateral16PresetParameter>()
                .WithVariableId("6022_Slope lateral 16bit preset value");

            AttachParameter<SlopeLateral16OffsetParameter>()
                .WithVariableId("6023_Slope lateral 16bit offset");

            AttachParameter<DifferentialSlopeLateral16OffsetParameter>()
                .WithVariableId("6024_Differential slope lateral 16bit offset");

            // The 32 bit groups repeat the 16 bit layout with ids one hundred higher: 6111 to 6114
            // longitudinal, 6121 to 6124 lateral.
            AttachParameter<SlopeLongitudinal32OperatingParameterParameter>()
                .WithVariableId("6111_Slope long 32bit operating parameter");

            AttachParameter<SlopeLongitudinal32PresetParameter>()
                .WithVariableId("6112_Slope long 32bit preset value");

            AttachParameter<SlopeLongitudinal32OffsetParameter>()
                .WithVariableId("6113_Slope long 32bit offset");

            AttachParameter<DifferentialSlopeLongitudinal32OffsetParameter>()
                .WithVariableId("6114_Differential slope long 32bit offset");

            AttachParameter<SlopeLateral32OperatingParameterParameter>()
                .WithVariableId("6121_Slope lateral 32bit operating parameter");

            AttachParameter<SlopeLateral32PresetParameter>()
                .WithVariableId("6122_Slope lateral 32bit preset value");

            AttachParameter<SlopeLateral32OffsetParameter>()
                .WithVariableId("6123_Slope lateral 32bit offset");

            AttachParameter<DifferentialSlopeLateral32OffsetParameter>()
                .WithVariableId("6124_Differential slope lateral 32bit offset");

            // These have no WithVariableId call. AxisMappingParameter must stay attached because
            // the orientation settings built in the constructor look it up.
            AttachParameter<AxisMappingParameter>();

            AttachParameter<AxisSignParameter>();

            AttachParameter<SoftwareIdNumberParameter>();
        }
    }
}
