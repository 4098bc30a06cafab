using System.Collections.Generic;
using System.Linq;
using System.Management;
using System.Text.RegularExpressions;

namespace Lorsavo.Common.Utils.SerialPort
{
    /// <summary>
    /// Lists the serial ports of this machine with the USB identity of the device behind each, as
    /// Windows' plug-and-play devices of the class Ports (WMI) give them.
    /// </summary>
    public class SerialPortHelper
    {
        private const string PortsClassGuid = "{4d36e978-e325-11ce-bfc1-08002be10318}";

        public IEnumerable<SerialPortInfo> GetPorts()
        {
            using var searcher = new ManagementObjectSearcher(
                $"SELECT Name, PNPDeviceID FROM Win32_PnPEntity WHERE ClassGuid = '{PortsClassGuid}'");
            return searcher.Get().OfType<ManagementObject>().Select(CreateInfo).Where(info => info != null).ToList();
        }

        /// <summary>
        /// The ports that belong to a USB device, each with the id of the device it is part of.
        /// </summary>
        public IEnumerable<SerialPortInfo> GetCompositePorts()
        {
            return GetPorts().Where(p => p.CompositeId != "").ToList();
        }

        /// <summary>
        /// The port name stands in the device's name ("USB Serial Device (COM3)"), the USB ids in
        /// its device id ("USB\VID_2FD0&amp;PID_E901&amp;MI_02\..."); an interface (MI_) of a
        /// composite device takes the composite device, its parent, as CompositeId.
        /// </summary>
        private static SerialPortInfo CreateInfo(ManagementObject device)
        {
            using (device)
            {
                var name = Regex.Match(device["Name"] as string ?? "", @"\((COM\d+)\)");
                if (!name.Success)
                    return null;

                var deviceId = device["PNPDeviceID"] as string ?? "";
                var properties = ReadProperties(device, "DEVPKEY_Device_BusReportedDeviceDesc", "DEVPKEY_Device_Parent");
                return new SerialPortInfo
                {
                    Name = name.Groups[1].Value,
                    VendorId = Regex.Match(deviceId, @"VID_([0-9A-F]{4})", RegexOptions.IgnoreCase).Groups[1].Value.ToUpperInvariant(),
                    ProductId = Regex.Match(deviceId, @"PID_([0-9A-F]{4})", RegexOptions.IgnoreCase).Groups[1].Value.ToUpperInvariant(),
                    BusDescription = properties.GetValueOrDefault("DEVPKEY_Device_BusReportedDeviceDesc", ""),
                    CompositeId = Regex.IsMatch(deviceId, @"&MI_\d+", RegexOptions.IgnoreCase) ? properties.GetValueOrDefault("DEVPKEY_Device_Parent", "") : ""
                };
            }
        }

        /// <summary>
        /// Device properties by key; a property the device does not have is left out.
        /// </summary>
        private static Dictionary<string, string> ReadProperties(ManagementObject device, params string[] keys)
        {
            var arguments = new object[] { keys, null };
            device.InvokeMethod("GetDeviceProperties", arguments);
            return ((ManagementBaseObject[])arguments[1] ?? new ManagementBaseObject[0])
                .Where(p => p.Properties.Cast<PropertyData>().Any(d => d.Name == "Data" && d.Value is string))
                .ToDictionary(p => (string)p["KeyName"], p => (string)p["Data"]);
        }
    }
}
