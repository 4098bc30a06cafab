/*
 * Defines the device model for one two-axis inclinometer variant on top of a shared
 * two-dimensional base model. It fixes the orientation settings, contributes one filter model
 * addition, and registers signals and parameters, each bound to a string variable id. Each
 * override runs the base implementation first and then attaches its own items, so these
 * registrations come after those of the base.
 */
using System.Collections.Generic;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Containers;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.CanOpen;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.CanOpen.Inclinometer;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.CanOpen.PredefinedErrorField;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Inclinometer;
using Ralrarex.Plugins.Sensors.GIMxxx.DeviceModelAdditions;
using Ralrarex.Plugins.Sensors.GIMxxx.Orientation;

namespace Ralrarex.Plugins.Sensors.GIMxxx
{
    public sealed class GIM700DeviceModel2Dim0061 : GIMxxxDeviceModel2DimBase
    {
        /// <summary>
        /// Getter-only auto-property, so one settings object is built per model instance with
        /// horizontal orientation and returned on every read. Inside this namespace a bare
        /// `Orientation` names the `GIMxxx.Orientation` namespace, so the type must be written as
        /// `Orientation.Orientation`.
        /// </summary>
        public override IOrientationSettings OrientationSettings { get; } = new AdjustableOrientationSettings(Orientation.Orientation.Horizontal);

        /// <summary>
        /// Passes all dependencies to the base model unchanged and adds no state of its own.
        /// </summary>
        public GIM700DeviceModel2Dim0061(
            ISensor sensor, 
            IVariableSyncManager variableSyncManager, 
            IDeviceCommandFactory deviceCommandFactory,
            IBuilderContainer builderContainer) 
            : base(sensor, variableSyncManager, deviceCommandFactory, builderContainer)
         {
         }

        protected override IEnumerable<IDeviceModelAddition> CreateModelAdditions()
        {
            // Because this is an iterator, a new addition object is created on each enumeration of
            // the sequence. Its id string is the same one given to the process data upper cutoff
            // parameter in `AttachParameters`.
            yield return new FilterCutOffFrequencyAddition("2109_03_Filter cutoff");
        }

        protected override void AttachSignals()
        {
            // Skipping this call would leave out every signal the base model registers.
            base.AttachSignals();

            // Longitudinal and lateral slope are each registered in a 16- and a 32-bit form, and
            // each signal type gets its own id.
            AttachSignal<SlopeLongitudinal16Signal>()
                .WithId("6010_Slope long16");
            AttachSignal<SlopeLongitudinal32Signal>()
                .WithId("6110_Slope long32");
            AttachSignal<SlopeLateral16Signal>()
                .WithId("6020_Slope lateral16");
            AttachSignal<SlopeLateral32Signal>()
                .WithId("6120_Slope lateral32");
            AttachSignal<DeviceTemperatureSignal>()
                .WithId("6511_Device temperature");
        }

        protected override void AttachParameters()
        {
            // Skipping this call would leave out every parameter the base model registers.
            base.AttachParameters();

            // Error reporting parameters: the error field list, its count entry and the error
            // register.
            AttachParameter<PredefinedErrorFieldParameter>()
                .WithVariableId("1003_Pre-defined error field");
            AttachParameter<NumberOfErrorsParameter>()
                .WithVariableId("1003_00_Number of errors");
            AttachParameter<ErrorRegisterParameter>()
                .WithVariableId("1001_Error register");

            // The rotation filter has two cutoff parameters. The lower one is attached here and
            // the upper one further down, each with its own id.
            AttachParameter<RotationFilterLowerCutOffFrequencyParameter>()
                .WithVariableId("2108_04_Filter cutoff low");
            AttachParameter<ProcessDataFilterTypeParameter>()
                .WithVariableId("2109_01_Filter type");
            AttachParameter<ProcessDataFilterOrderParameter>()
                .WithVariableId("2109_02_Filter order");
            AttachParameter<ProcessDataFilterUpperCutOffFrequencyParameter>()
                .WithVariableId("2109_03_Filter cutoff");
            // Type and order for the acceleration filter, and for the rotation filter below, are
            // attached without `WithVariableId`. Among these filter parameters, only the cutoffs
            // and the process data type and order get an explicit id.
            AttachParameter<AccelerationFilterTypeParameter>();
            AttachParameter<AccelerationFilterOrderParameter>();
            AttachParameter<AccelerationFilterUpperCutOffFrequencyParameter>()
                .WithVariableId("2107_03_Filter cutoff");
            AttachParameter<RotationFilterTypeParameter>();
            AttachParameter<RotationFilterOrderParameter>();
            AttachParameter<RotationFilterUpperCutOffFrequencyParameter>()
                .WithVariableId("2108_03_Filter cutoff high");

            // Four parameters are attached per 16-bit slope signal, for longitudinal and then
            // lateral: operating parameter, preset value, offset and differential offset.
            AttachParameter<SlopeLongitudinal16OperatingParameterParameter>()
                .WithVariableId("6011_Slope long16 operating parameter");
            AttachParameter<SlopeLongitudinal16PresetParameter>()
                .WithVariableId("6012_Slope long16 preset value");
            AttachParameter<SlopeLongitudinal16OffsetParameter>()
                .WithVariableId("6013_Slope long16 offset");
            AttachParameter<DifferentialSlopeLongitudinal16OffsetParameter>()
                .WithVariableId("6014_Differential slope long16 offset");
            AttachParameter<SlopeLateral16OperatingParameterParameter>()
                .WithVariableId("6021_Slope lateral16 operating parameter");
            AttachParameter<SlopeLateral16PresetParameter>()
                .WithVariableId("6022_Slope lateral16 preset value");
            AttachParameter<SlopeLateral16OffsetParameter>()
                .WithVariableId("6023_Slope lateral16 offset");
            AttachParameter<DifferentialSlopeLateral16OffsetParameter>()
                .WithVariableId("6024_Differential slope lateral16 offset");

            // The same four-parameter pattern is repeated for the 32-bit longitudinal and lateral
            // slope signals.
            AttachParameter<SlopeLongitudinal32OperatingParameterParameter>()
                .WithVariableId("6111_Slope long32 operating parameter");
            AttachParameter<SlopeLongitudinal32PresetParameter>()
                .WithVariableId("6112_Slope long32 preset value");
            AttachParameter<SlopeLongitudinal32OffsetParameter>()
                .WithVariableId("6113_Slope long32 offset");
            AttachParameter<DifferentialSlopeLongitudinal32OffsetParameter>()
                .WithVariableId("6114_Differential slope long32 offset");
            AttachParameter<SlopeLateral32OperatingParameterParameter>()
                .WithVariableId("6121_Slope lateral32 operating parameter");
            AttachParameter<SlopeLateral32PresetParameter>()
                .WithVariableId("6122_Slope lateral32 preset value");
            AttachParameter<SlopeLateral32OffsetParameter>()
                .WithVariableId("6123_Slope lateral32 offset");
            AttachParameter<DifferentialSlopeLateral32OffsetParameter>()
                .WithVariableId("6124_Differential slope lateral32 offset");
        }
    }
}
