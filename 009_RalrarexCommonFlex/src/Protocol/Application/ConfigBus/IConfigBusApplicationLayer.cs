using System;

namespace Ralrarex.Common.Flex.Protocol.Application.ConfigBus
{
    /// <summary>
    /// ConfigBus session with a bootloader path for firmware updates.
    /// </summary>
    public interface IConfigBusApplicationLayer : ICanConnect, IDisposable
    {
        /// <summary>
        /// How long each request of a later Connect waits for its answer; the other requests keep
        /// their own timeouts.
        /// </summary>
        void SetTransferTimeout(TimeSpan timeout);

        /// <summary>
        /// Connects as Connect() does, unless the connection is cancelled already.
        /// </summary>
        bool Connect(System.Threading.CancellationToken cancellationToken);

        void Disconnect();
        void FactoryReset();
        /// <summary>
        /// Has to run before InitiateBootloaderState and package transmission.
        /// </summary>
        bool EnterBootloader();
        byte[] InitiateBootloaderState(byte[] firmwareHeader);
        /// <summary>
        /// transmitToBootloader false sends the package to the application instead.
        /// </summary>
        bool TransmitPackage(byte[] packageData, bool transmitToBootloader = true);

        byte[] GetSoftwareVersion();
        byte[] GetHardwareVersion();
        byte[] GetSerialNumber();
        byte[] GetProductType();
        bool WriteRam(uint address, byte[] data);
        bool WriteFlash(uint address, byte[] data);
        /// <summary>
        /// A byte count limits a single read to 255 bytes.
        /// </summary>
        byte[] ReadRam(uint address, byte count);
        byte[] ReadFlash(uint address, byte count);
        byte[] ReadSlot(int slotIndex, ushort count);
        bool WriteSlot(int slotIndex, ushort count, byte[] data);
        byte[] SendCustomCommand(byte command, byte commandId, params byte[] parameters);
        byte[] GetMeasurementValue(int index, byte command);
    }
}
