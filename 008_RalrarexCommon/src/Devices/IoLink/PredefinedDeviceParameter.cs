using Ralrarex.Common.PluginInterfaces.IoLinkMaster;

namespace Ralrarex.Common.Devices.IoLink
{
    /// <summary>
    /// A parameter every IO-Link device has at the index the IO-Link specification gives it.
    /// </summary>
    public class PredefinedDeviceParameter
    {
        public PredefinedDeviceParameter(int index)
        {
            Index = index;
        }

        public int Index { get; }
    }

    /// <summary>
    /// The predefined parameters of the IO-Link specification (Direct Parameter page 2 and
    /// identification) that are read by index.
    /// </summary>
    public static class PredefinedDeviceParameters
    {
        public static readonly PredefinedDeviceParameter ProductText = new PredefinedDeviceParameter(0x14);
        public static readonly PredefinedDeviceParameter HardwareRevision = new PredefinedDeviceParameter(0x16);
        public static readonly PredefinedDeviceParameter FirmwareRevision = new PredefinedDeviceParameter(0x17);
        public static readonly PredefinedDeviceParameter ApplicationSpecificTag = new PredefinedDeviceParameter(0x18);

        /// <summary>
        /// Reads the parameter's text over the port; null when the device does not hold it.
        /// </summary>
        public static string ReadPredefinedParameter(this IPortApi portApi, PredefinedDeviceParameter parameter)
        {
            return DeviceInfoReader.ReadString(portApi, parameter.Index);
        }
    }
}
