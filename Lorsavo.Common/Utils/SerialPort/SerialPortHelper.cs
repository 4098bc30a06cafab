using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Lorsavo.Common.Utils.SerialPort
{
    /// <summary>
    /// Lists the serial ports of this machine with their USB vendor and product ids, read from
    /// the device tree under /sys/class/tty.
    /// </summary>
    public class SerialPortHelper
    {
        private const string TtyClassPath = "/sys/class/tty";

        public IEnumerable<SerialPortInfo> GetPorts()
        {
            return System.IO.Ports.SerialPort.GetPortNames().Select(CreateInfo).ToList();
        }

        /// <summary>
        /// The ports that belong to a USB device, each with the id of the device it is part of.
        /// </summary>
        public IEnumerable<SerialPortInfo> GetCompositePorts()
        {
            return GetPorts().Where(p => p.CompositeId != "").ToList();
        }

        private static SerialPortInfo CreateInfo(string portName)
        {
            var info = new SerialPortInfo { Name = portName };
            var device = Path.Combine(TtyClassPath, Path.GetFileName(portName), "device");
            if (!Directory.Exists(device))
                return info;

            // The tty's device is the USB interface; its parent directory is the USB device.
            var usbInterface = new DirectoryInfo(device).ResolveLinkTarget(true)?.FullName ?? device;
            var usbDevice = Path.GetDirectoryName(usbInterface);
            if (usbDevice == null || !File.Exists(Path.Combine(usbDevice, "idVendor")))
                return info;

            info.VendorId = ReadValue(usbDevice, "idVendor").ToUpperInvariant();
            info.ProductId = ReadValue(usbDevice, "idProduct").ToUpperInvariant();
            info.BusDescription = ReadValue(usbInterface, "interface") is { Length: > 0 } name ? name : ReadValue(usbDevice, "product");
            info.CompositeId = Path.GetFileName(usbDevice);
            return info;
        }

        private static string ReadValue(string directory, string file)
        {
            var path = Path.Combine(directory, file);
            return File.Exists(path) ? File.ReadAllText(path).Trim() : "";
        }
    }
}
