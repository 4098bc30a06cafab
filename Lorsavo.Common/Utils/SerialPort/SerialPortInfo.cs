namespace Lorsavo.Common.Utils.SerialPort
{
    /// <summary>
    /// A serial port with the USB identity of the device behind it; ids are upper-case hex
    /// strings ("2FD0"), empty for ports that are not USB.
    /// </summary>
    public class SerialPortInfo
    {
        public string Name { get; set; }
        public string VendorId { get; set; } = "";
        public string ProductId { get; set; } = "";
        public string BusDescription { get; set; } = "";

        /// <summary>
        /// Same for all ports of one composite USB device.
        /// </summary>
        public string CompositeId { get; set; } = "";
    }
}
