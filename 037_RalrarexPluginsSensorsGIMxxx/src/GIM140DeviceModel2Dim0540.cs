/*
 * Describes the two-axis GIM140 variant on top of the two-axis base class. It reuses the one-axis
 * GIM140 registrations and adds a lateral axis beside the longitudinal one. Orientation is a fixed
 * settings object set to Horizontal, where the one-axis GIM140 model uses adjustable settings
 * starting at Unknown. The constructor only forwards its four dependencies to the base. The
 * overrides extend the base registrations with one filter cut-off addition, four slope signals and
 * sixteen parameters, each bound to a string variable id.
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
    /// Device model of <see cref="GIM140"/> with two measuring axes.
    /// </summary>
    public sealed class GIM140DeviceModel2Dim0540 : GIMxxxDeviceModel2DimBase
    {
        /// <inheritdoc />
        public override IOrientationSettings OrientationSettings { get; }
            = new FixedOrientationSettings(Orientation.Orientation.Horizontal);

        /// <summary>
        /// Initializes a new instance of the <see cref="GIM140DeviceModel2Dim0540"/> class.
        /// </summary>
        /// <param name="sensor"><see cref="GIM140"/> device to build a model for.</param>
        /// <param name="variableSyncManager">Variable sync manager of <paramref name="sensor"/>.</param>
        /// <param name="deviceCommandFactory">Device command factory of this model.</param>
        /// <param name="builderContainer">Builder container of this model.</param>
        public GIM140DeviceModel2Dim0540(ISensor sensor,
                                         IVariableSyncManager variableSyncManager,
                                         IDeviceCommandFactory deviceCommandFactory,
                                         IBuilderContainer builderContainer)
            : base(sensor, variableSyncManager, deviceCommandFactory, builderContainer)
        {
        }

        /// <inheritdoc />
        protected override IEnumerable<IDeviceModelAddition> CreateModelAdditions()
        {
            // The iterator yields one addition, freshly built on each enumeration. It uses the
            // same string as the one-axis GIM140 model.
            yield return new FilterCutOffFrequencyAddition("2603_Angle Filter cut-off frequency");
        }

        /// <inheritdoc />
        protected override void AttachSignals()
        {
            // Calling the base first keeps the base signals ahead of the axis signals. Dropping it
            // would leave only the four slopes attached here.
            base.AttachSignals();
            // The slope signals are longitudinal 16 and 32 bit (6010, 6110) and lateral 16 and 32
            // bit (6020, 6120). In their ids, the second digit tells the axis apart and the
            // hundred step tells the width apart.
            AttachSignal<SlopeLongitudinal16Signal>()
                .WithId("6010_Slope Long 16bit");

            AttachSignal<SlopeLongitudinal32Signal>()
                .WithId("6110_Slope Long 32bit");

            AttachSignal<SlopeLateral16Signal>()
                .WithId("6020_Slope lateral 16bit");

            AttachSignal<SlopeLateral32Signal>()
                .WithId("6120_Slope Lateral 32bit");
        }

        /// <inheritdoc />
        protected override void AttachParameters()
        {
            // The base parameters come first. Then four groups of four follow, one per axis and
            // width. Each group's ids follow its signal id, so signal 6020 leads to parameters
            // 6021 to 6024.
            base.AttachParameters();

            // The longitudinal 16 bit group is identical to the one in the one-axis GIM140 model.
            AttachParameter<SlopeLongitudinal16OperatingParameterParameter>()
                .WithVariableId("6011_Slope long operating parameter");

            AttachParameter<SlopeLongitudinal16PresetParameter>()
                .WithVariableId("6012_Slope long 16bit preset value");

            AttachParameter<SlopeLongitudinal16OffsetParameter>()
                .WithVariableId("6013_Slope long 16bit offset");

            AttachParameter<DifferentialSlopeLongitudinal16OffsetParameter>()
                .WithVariableId("6014_Differential slope long 16bit offset");

            // The lateral 16 bit group mirrors the longitudinal one: operating parameter, preset,
            // offset, differential offset, with ids 6021 to 6024.
            AttachParameter<SlopeLateral16OperatingParameterParameter>()
                .WithVariableId("6021_Slope lateral operating parameter");

            AttachParameter<SlopeLateral16PresetParameter>()
                .WithVariableId("6022_Slope lateral 16bit preset value");

            AttachParameter<SlopeLateral16OffsetParameter>()
                .WithVariableId("6023_Slope lateral 16bit offset");

            AttachParameter<DifferentialSlopeLateral16OffsetParameter>()
                .WithVariableId("6024_Differential slope lateral 16bit offset");

            // The 32 bit longitudinal group uses ids one hundred above the 16 bit ones, 6111 to
            // 6114.
            AttachParameter<SlopeLongitudinal32OperatingParameterParameter>()
                .WithVariableId("6111_Slope long operating parameter");

            AttachParameter<SlopeLongitudinal32PresetParameter>()
                .WithVariableId("6112_Slope long 32bit preset value");

            AttachParameter<SlopeLongitudinal32OffsetParameter>()
                .WithVariableId("6113_Slope long 32bit offset");

            AttachParameter<DifferentialSlopeLongitudinal32OffsetParameter>()
                .WithVariableId("6114_Differential slope long 32bit offset");

            // The lateral 32 bit group closes the list with ids 6121 to 6124, one hundred above
            // lateral 16 bit.
            AttachParameter<SlopeLateral32OperatingParameterParameter>()
                .WithVariableId("6121_Slope lateral 32bit operating parameter");

            AttachParameter<SlopeLateral32PresetParameter>()
                .WithVariableId("6122_Slope lateral 32bit preset value");

            AttachParameter<SlopeLateral32OffsetParameter>()
                .WithVariableId("6123_Slope lateral 32bit offset");

            AttachParameter<DifferentialSlopeLateral32OffsetParameter>()
                .WithVariableId("6124_Differential slope lateral 32bit offset");
        }
    }
}
