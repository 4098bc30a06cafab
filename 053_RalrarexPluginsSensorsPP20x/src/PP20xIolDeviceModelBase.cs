using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Containers;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Misc;
using States = Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Misc.DisplayControlValueParameter.States;

namespace Ralrarex.Plugins.Sensors.PP20x
{
    /// <summary>
    /// Base of the IO-Link models; the device gives its pressure in bar, which the views also show
    /// in pascal and psi.
    /// </summary>
    public abstract class PP20xIolDeviceModelBase : PP20xDeviceModelBase
    {
        private const double PascalPerBar = 100000;
        private const double PsiPerBar = 14.503773773;

        protected PP20xIolDeviceModelBase(
            ISensor sensor,
            IVariableSyncManager variableSyncManager,
            IDeviceCommandFactory deviceCommandFactory,
            IBuilderContainer builderContainer)
            : base(sensor, variableSyncManager, deviceCommandFactory, builderContainer)
        {
        }

        /// <summary>
        /// The display control value selects the source of the models' SSC state signals: one of
        /// the pressures P0 to P4 or the process temperature, each coded by its state's value.
        /// </summary>
        protected override void AttachParameters()
        {
            var displayControlValue = AttachParameter<DisplayControlValueParameter>();
            foreach (var state in new[] { States.PressureP0, States.PressureP1, States.PressureP2, States.PressureP3, States.PressureP4, States.ProcessTemperature })
            {
                displayControlValue.WithState((int)state, state);
            }

            base.AttachParameters();
        }

        public static double ConvertBarToPascal(double bar) => bar * PascalPerBar;

        public static double ConvertBarToPsi(double bar) => bar * PsiPerBar;
    }
}
