/*
 * Defines the EAM500 model on EncoderDeviceModelBase by extending the base signal and parameter
 * sets through two overrides. Each override calls the base first, so the base items come before
 * the ones added here. AttachSignals exposes one position signal. AttachParameters binds a
 * parameter to that same variable, adds preset and resolution settings with limits, and then adds
 * a calculated active-resolution parameter that reads from three of the items attached before it.
 */
using Autofac;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Containers;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.CanOpen.Encoder;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Encoder;
using Ralrarex.Plugins.Sensors.EAMxxx.Parameters;

namespace Ralrarex.Plugins.Sensors.EAMxxx
{
    /// <summary>
    /// Device model singleturn only for EAM500
    /// </summary>
    public sealed class EAMxxxDeviceModel500 : EncoderDeviceModelBase
    {
        public EAMxxxDeviceModel500(
            ISensor sensor,
            IVariableSyncManager variableSyncManager,
            IDeviceCommandFactory deviceCommandFactory,
            IBuilderContainer builderContainer)
            : base(sensor, variableSyncManager, deviceCommandFactory, builderContainer)
        { }

        protected override void AttachSignals()
        {
            // The base signals are attached before the extra position signal.
            base.AttachSignals();

            // The id 6020_01_Angle1 is used again by the position parameter below, so the signal
            // and the parameter refer to the same variable.
            _ = AttachSignal<PositionValueSignal>()
                .WithId("6020_01_Angle1")
                .WithTitle("Angle 1");
        }

        protected override void AttachParameters()
        {
            // The base parameters come first, so the source types needed further down can sit next
            // to the base items.
            base.AttachParameters();

            _ = AttachParameter<PositionParameter>()
                    .WithVariableId("6020_01_Angle1")
                    .WithTitle("Angle 1");

            // The upper limit 4294967295 equals 2^32 − 1.
            _ = AttachParameter<PresetParameter>()
                .WithMinLimit(0d)
                .WithMaxLimit(4294967295d)
                .WithVariableId("6003_Preset")
                .WithTitle("Preset");

            // The maximum of 16384 is below the 65536 given to DefaultUnitsPerRevolutionParameter
            // further down.
            _ = AttachParameter<MeasuringUnitsPerRevolutionParameter>()
                .WithVariableId("6001_Units per revolution")
                .WithTitle("Units per revolution")
                .WithMinLimit(0d)
                .WithMaxLimit(16384d);

            // No title or limits are set here, unlike the numeric parameters above.
            _ = AttachParameter<OperatingParametersParameter>()
                .WithVariableId("6000_Parameters");

            _ = AttachParameter<DeviceFirmwareVersionParameter>();

            _ = AttachParameter<MagnetAbsenseParameter>();

            // This item is the only one created directly with a constructor value, 65536, and it
            // is added through AddItem instead of the AttachParameter builder.
            _ = AddItem(
                new DefaultUnitsPerRevolutionParameter(65536d));

            // The three sources are named by type: the first two by interface and the last by
            // concrete class. All three are attached earlier in this method.
            _ = AttachParameter<CalculatedActiveUnitsPerRevolutionParameter>()
                .WithSourceParameter<IOperatingParametersParameter>()
                .WithSourceParameter<IMeasuringUnitsPerRevolutionParameter>()
                .WithSourceParameter<DefaultUnitsPerRevolutionParameter>();
        }
    }
}
