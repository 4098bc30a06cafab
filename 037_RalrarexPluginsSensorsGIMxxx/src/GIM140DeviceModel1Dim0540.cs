/*
 * Describes the single-axis GIM140 variant to the sensor plugin's device layer by overriding the
 * hooks of its one-axis base class. The constructor only forwards the sensor, sync manager,
 * command factory and builder container to the base. Orientation starts as Unknown inside an
 * adjustable settings object, while the two-axis GIM140 model fixes it to Horizontal. The
 * overrides add one filter cut-off addition and register the longitudinal slope signals and their
 * parameters, each tied to a string variable id, on top of what the base registers.
 */
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Containers;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.CanOpen.Inclinometer;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Inclinometer;
using Ralrarex.Plugins.Sensors.GIMxxx.DeviceModelAdditions;
using Ralrarex.Plugins.Sensors.GIMxxx.Orientation;
using System.Collections.Generic;

namespace Ralrarex.Plugins.Sensors.GIMxxx
{
    /// <summary>
    /// Device model of <see cref="GIM140"/> with one measuring axis.
    /// </summary>
    public sealed class GIM140DeviceModel1Dim0540 : GIMxxxDeviceModel1DimBase
    {
        /// <inheritdoc />
        public override IOrientationSettings OrientationSettings { get; }
            = new AdjustableOrientationSettings(Orientation.Orientation.Unknown);

        /// <summary>
        /// Initializes a new instance of the <see cref="GIM140DeviceModel1Dim0540"/> class.
        /// </summary>
        /// <param name="sensor"><see cref="GIM140"/> device to build a model for.</param>
        /// <param name="variableSyncManager">Variable sync manager of <paramref name="sensor"/>.</param>
        /// <param name="deviceCommandFactory">Device command factory of this model.</param>
        /// <param name="builderContainer">Builder container of this model.</param>
        public GIM140DeviceModel1Dim0540(ISensor sensor,
                                         IVariableSyncManager variableSyncManager,
                                         IDeviceCommandFactory deviceCommandFactory,
                                         IBuilderContainer builderContainer)
            : base(sensor, variableSyncManager, deviceCommandFactory, builderContainer)
        {
        }

        /// <inheritdoc />
        protected override IEnumerable<IDeviceModelAddition> CreateModelAdditions()
        {
            // Because this is an iterator, a new addition object is built each time the sequence
            // is enumerated. The string passed has the same number_name form as the signal and
            // parameter ids below.
            yield return new FilterCutOffFrequencyAddition("2603_Angle Filter cut-off frequency");
        }

        /// <inheritdoc />
        protected override void AttachSignals()
        {
            // The base signals are attached before the model-specific ones. Without this call, the
            // override would attach only the two longitudinal slopes.
            base.AttachSignals();

            // Both widths of the longitudinal slope are exposed, 16 bit under 6010 and 32 bit
            // under 6110.
            AttachSignal<SlopeLongitudinal16Signal>()
                .WithId("6010_Slope Long 16bit");

            AttachSignal<SlopeLongitudinal32Signal>()
                .WithId("6110_Slope Long 32bit");
        }

        /// <inheritdoc />
        protected override void AttachParameters()
        {
            // The base parameters come first. Each slope width then gets four parameters whose ids
            // follow its signal id: 6010 becomes 6011 to 6014, and 6110 becomes 6111 to 6114.
            base.AttachParameters();

            // The 16 bit group has four parameters in fixed order: operating parameter, preset,
            // offset, differential offset.
            AttachParameter<SlopeLongitudinal16OperatingParameterParameter>()
                .WithVariableId("6011_Slope long operating parameter");

            AttachParameter<SlopeLongitudinal16PresetParameter>()
                .WithVariableId("6012_Slope long 16bit preset value");

            AttachParameter<SlopeLongitudinal16OffsetParameter>()
                .WithVariableId("6013_Slope long 16bit offset");

            AttachParameter<DifferentialSlopeLongitudinal16OffsetParameter>()
                .WithVariableId("6014_Differential slope long 16bit offset");

            // The 32 bit group repeats the same four parameter kinds in the same order, each with
            // an id one hundred above its 16 bit counterpart.
            AttachParameter<SlopeLongitudinal32OperatingParameterParameter>()
                .WithVariableId("6111_Slope long operating parameter");

            AttachParameter<SlopeLongitudinal32PresetParameter>()
                .WithVariableId("6112_Slope long 32bit preset value");

            AttachParameter<SlopeLongitudinal32OffsetParameter>()
                .WithVariableId("6113_Slope long 32bit offset");

            AttachParameter<DifferentialSlopeLongitudinal32OffsetParameter>()
                .WithVariableId("6114_Differential slope long 32bit offset");
        }
    }
}
