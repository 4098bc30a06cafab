/*
 * Describes the single-axis GIM500 variant. Unlike the GIM140 models, it takes its orientation
 * from an axis-mapping parameter rather than a fixed or preset value. It also adds a temperature
 * signal, the CANopen error objects, and axis-mapping, axis-sign and software-id parameters to the
 * longitudinal slope set. The constructor forwards its dependencies to the base and then builds
 * the orientation settings around a parameter lookup. The overridden hooks extend the base
 * registrations, and the parameter that orientation depends on is registered in AttachParameters.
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
    /// Device model of <see cref="GIM500"/> with one measuring axis.
    /// </summary>
    public sealed class GIM500DeviceModel1Dim0040 : GIMxxxDeviceModel1DimBase
    {
        /// <inheritdoc />
        public override IOrientationSettings OrientationSettings { get; }

        /// <summary>
        /// The GIM500 tells its mounting by its axis mapping.
        /// </summary>
        public GIM500DeviceModel1Dim0040(ISensor sensor, IVariableSyncManager variableSyncManager, IDeviceCommandFactory deviceCommandFactory,
            IBuilderContainer builderContainer)
            : base(sensor, variableSyncManager, deviceCommandFactory, builderContainer)
        {
            // This passes the lookup method itself, not a parameter fetched now, so when the
            // lookup runs is up to the settings object. The AxisMappingParameter it finds is the
            // one attached in AttachParameters. The property is get-only and set here, after the
            // base constructor has returned.
            OrientationSettings = new AxisMappingParameterOrientationSettings(GetParameter<AxisMappingParameter>);
        }

        /// <inheritdoc />
        protected override IEnumerable<IDeviceModelAddition> CreateModelAdditions()
        {
            // Null goes in where the GIM140 models pass a variable id string. The iterator still
            // builds a new addition on each enumeration.
            yield return new FilterCutOffFrequencyAddition(null);
        }

        /// <inheritdoc />
        protected override void AttachSignals()
        {
            // The base signals come first, then the two longitudinal slope widths.
            base.AttachSignals();
            AttachSignal<SlopeLongitudinal16Signal>()
                .WithId("6010_Slope Long 16bit");

            AttachSignal<SlopeLongitudinal32Signal>()
                .WithId("6110_Slope Long 32bit");

            // The temperature signal appears only in the GIM500 models.
            AttachSignal<DeviceTemperatureSignal>()
                .WithId("6511_Temperature");
        }

        /// <inheritdoc />
        protected override void AttachParameters()
        {
            // The base parameters are attached first. The error objects follow, then the
            // longitudinal slope groups with ids 6011 to 6014 and 6111 to 6114.
            base.AttachParameters();

            // The error field and the error count share the 1003 prefix, and the count carries an
            // extra _00 part. The error register sits under 1001.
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

            AttachParameter<SlopeLongitudinal32OperatingParameterParameter>()
                .WithVariableId("6111_Slope long 32bit operating parameter");

            AttachParameter<SlopeLongitudinal32PresetParameter>()
                .WithVariableId("6112_Slope long 32bit preset value");

            AttachParameter<SlopeLongitudinal32OffsetParameter>()
                .WithVariableId("6113_Slope long 32bit offset");

            AttachParameter<DifferentialSlopeLongitudinal32OffsetParameter>()
                .WithVariableId("6114_Differential slope long 32bit offset");

            // These three are attached without WithVariableId, unlike every parameter above.
            // GetParameter<AxisMappingParameter> in the constructor's orientation settings relies
            // on the first of them being attached.
            AttachParameter<AxisMappingParameter>();

            AttachParameter<AxisSignParameter>();

            AttachParameter<SoftwareIdNumberParameter>();
        }
    }
}
