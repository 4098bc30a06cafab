/*
 * Device model for the 353 Minetro variant, built on MinetroDeviceModelBase. It adds two
 * teach-point commands for set point 1, plus the set point, relative signal strength and teach
 * state parameters. Each override calls the base version first and then attaches its own members
 * through fluent builders.
 */
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Teach.SetPoints.Static2Point.SetPoint1;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Containers;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Teach;
using Ralrarex.Common.Utils;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Bdc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Misc;

namespace Ralrarex.Plugins.Sensors.Minetro
{
    public sealed class MinetroDeviceModel353 : MinetroDeviceModelBase
    {
        /// <summary>
        /// Model-specific maximum for relative signal strength, overriding the base class value.
        /// </summary>
        public override ushort RelativeSignalStrengthMaxValue { get; } = 30000;

        public MinetroDeviceModel353(
            ISensor sensor,
            IVariableSyncManager variableSyncManager,
            IDeviceCommandFactory deviceCommandFactory,
            IBuilderContainer builderContainer) :
            base(sensor, variableSyncManager, deviceCommandFactory, builderContainer)
        {
        }

        protected override void AttachCommands()
        {
            // Base commands are attached first; the two teach commands are added after them.
            base.AttachCommands();

            //Teach-In commands
            AttachCommand<TeachSp1Tp1Command>()
                .WithDependentParameter<Bdc1SetPoint1Parameter>()
                .WithDependentParameter<TeachStateParameter>();

            // Both teach-point commands declare the same two dependent parameters, tying each one
            // to the set point 1 and teach state parameters attached below.
            AttachCommand<TeachSp1Tp2Command>()
                .WithDependentParameter<Bdc1SetPoint1Parameter>()
                .WithDependentParameter<TeachStateParameter>();
        }

        protected override void AttachParameters()
        {
            base.AttachParameters();

            // Set point 1 of the first BDC is shown in centimeters on this model.
            AttachParameter<Bdc1SetPoint1Parameter>()
                .WithUnit(Unit.Centimeter);

            // The parameter's limits span the full unsigned 16-bit range, 0 to 65535. It is polled
            // at the one-second update interval.
            AttachParameter<RelativeSignalStrengthParameter>()
                .WithMaxLimit(65535d)
                .WithMinLimit(0d)
                .WithUpdateIntervalMs(OneSecondUpdateIntervalInMs);

            // The teach state is read from the "V_Teach-InStatus" device variable at subindex 2.
            AttachParameter<TeachStateParameter>()
                .WithVariableId("V_Teach-InStatus")
                .WithSubIndex(2);
        }
    }
}
