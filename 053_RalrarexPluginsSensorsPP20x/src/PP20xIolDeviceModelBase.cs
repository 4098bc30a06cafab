using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Containers;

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

        public static double ConvertBarToPascal(double bar) => bar * PascalPerBar;

        public static double ConvertBarToPsi(double bar) => bar * PsiPerBar;
    }
}
