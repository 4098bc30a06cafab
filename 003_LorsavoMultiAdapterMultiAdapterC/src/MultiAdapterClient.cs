/*
 * Drives the adapter through an IServiceLayer by turning each call into read-data, write-data or
 * routine-control requests, all addressed to node 1. Booleans go out as one byte 0x00 or 0x01,
 * enums as their numeric value in one byte, and 16-bit numbers through _bitConverter; reads decode
 * the reply the same way. Nothing is cached, so every getter queries the device again. The static
 * Create methods build the underlying SDL client, and Dispose hands disposal down to it.
 */
using Lorsavo.Sdl.SdlClientLibrary;
using Lorsavo.Sdl.SdlClientLibrary.Uds;
using Lorsavo.Sdl.SdlClientLibrary.Utils;
using Lorsavo.Common.Utils.Endianness;
using System.Text;

namespace Lorsavo.MultiAdapter.MultiAdapterClientLibrary
{
    public class MultiAdapterClient : IMultiAdapterClient
    {
        /// <summary>
        /// Every request in this class targets this node.
        /// </summary>
        private const ushort NodeId = 0x01;
        private readonly IServiceLayer _client;
        /// <summary>
        /// All 16-bit payloads are encoded and decoded here, so writes and reads share one byte
        /// order.
        /// </summary>
        private readonly IBitConverter _bitConverter = new BigEndianConverter();

        public MultiAdapterClient(IServiceLayer client) => _client = client;

        /// <summary>
        /// The null-conditional call means disposing does not throw when the client was constructed
        /// with null.
        /// </summary>
        public void Dispose() => _client?.Dispose();

        /// <summary>
        /// Identity reads decode the reply as ASCII, so any byte above 0x7F becomes '?'.
        /// </summary>
        public string ReadProductName()
        {
            var data = _client.ReadDataByIdentifier(NodeId, 0x0101);
            return Encoding.ASCII.GetString(data);
        }

        public string ReadSoftwareVersion()
        {
            var data = _client.ReadDataByIdentifier(NodeId, 0xF181);
            return Encoding.ASCII.GetString(data);
        }

        public string ReadSerialNumber()
        {
            var data = _client.ReadDataByIdentifier(NodeId, 0xF18C);
            return Encoding.ASCII.GetString(data);
        }

        public string ReadUniqueIdentifier()
        {
            var data = _client.ReadDataByIdentifier(NodeId, DataIdentifiers.SDL_DID_MA_UID);
            return Encoding.ASCII.GetString(data);
        }

        /// <summary>
        /// The enum's numeric value is the payload, for example IOLINK sends the single byte 0x02.
        /// </summary>
        public void SetCommunicationMode(CommunicationMode communicationMode)
        {
            _client.WriteDataByIdentifier(NodeId, DataIdentifiers.SDL_DID_MA_COMMUNICATION_MODE, new byte[] { (byte)communicationMode });
        }

        public CommunicationMode GetCommunicationMode()
        {
            var data = _client.ReadDataByIdentifier(NodeId, DataIdentifiers.SDL_DID_MA_COMMUNICATION_MODE);
            // The byte is cast without a check, so a value outside the enum comes back as an
            // unnamed CommunicationMode; an empty reply throws IndexOutOfRangeException.
            return (CommunicationMode)data[0];
        }

        /// <summary>
        /// Sends eight separate writes in a fixed order with no rollback, so a write that throws
        /// leaves the earlier ones already applied on the device.
        /// </summary>
        public void ConfigureFlex(bool rxInvert, bool txInvert, FlexTxAmplitude txAmplitude,
            byte rxThreshold, FlexGndPin gndPin, ushort transientPeriodMs, ushort rxSuppressionUs,
            bool idleCurrentRefHigh = false)
        {
            _client.WriteDataByIdentifier(NodeId, DataIdentifiers.SDL_DID_MA_FLEX_INVERT_RX, rxInvert ? new byte[] { 0x01 } : new byte[] { 0x00 });
            _client.WriteDataByIdentifier(NodeId, DataIdentifiers.SDL_DID_MA_FLEX_INVERT_TX, txInvert ? new byte[] { 0x01 } : new byte[] { 0x00 });
            _client.WriteDataByIdentifier(NodeId, DataIdentifiers.SDL_DID_MA_FLEX_GND_PIN, new byte[] { (byte)gndPin });
            // The two timing values are ushorts and go out as two bytes each through
            // _bitConverter.
            _client.WriteDataByIdentifier(NodeId, DataIdentifiers.SDL_DID_MA_FLEX_TRANSIENT_PERIOD, _bitConverter.GetBytes(transientPeriodMs));
            _client.WriteDataByIdentifier(NodeId, DataIdentifiers.SDL_DID_MA_FLEX_RX_SUPPRESSION_FADEOUT, _bitConverter.GetBytes(rxSuppressionUs));
            _client.WriteDataByIdentifier(NodeId, DataIdentifiers.SDL_DID_MA_FLEX_TX_AMPLITUDE, new byte[] { (byte)txAmplitude });
            // The threshold byte is passed through unchanged.
            _client.WriteDataByIdentifier(NodeId, DataIdentifiers.SDL_DID_MA_FLEX_RX_THRESHOLD, new byte[] { rxThreshold });
            _client.WriteDataByIdentifier(NodeId, DataIdentifiers.SDL_DID_MA_FLEX_IDLE_CURRENT_REFERENCE, new byte[] { (byte)(idleCurrentRefHigh ? 1 : 0) });
        }

        public void SetFlexSupply(ushort txIdleMv)
        {
            _client.WriteDataByIdentifier(NodeId, DataIdentifiers.SDL_DID_MA_FLEX_TX_IDLE, _bitConverter.GetBytes(txIdleMv));
        }

        /// <summary>
        /// Three writes: output pin, then pull resistor, then the inversion flag as 0 or 1.
        /// </summary>
        public void ConfigureSingleWire(SingleWireOutputPin outputPin, SingleWirePullResistor pullResistor, bool invertCommunicationLine)
        {
            _client.WriteDataByIdentifier(NodeId, DataIdentifiers.SDL_DID_MA_SINGLEWIRE_OUTPUT_PIN, new byte[] { (byte)outputPin });
            _client.WriteDataByIdentifier(NodeId, DataIdentifiers.SDL_DID_MA_SINGLEWIRE_PULL_RESISTOR, new byte[] { (byte)pullResistor });
            _client.WriteDataByIdentifier(NodeId, DataIdentifiers.SDL_DID_MA_SWIO_INVERT_TXRX, new byte[] { (byte)(invertCommunicationLine ? 1 : 0) });
        }

        /// <summary>
        /// The RX flag is written before the TX flag, each as a single byte 0 or 1.
        /// </summary>
        public void ConfigureRS485(bool rxInvert, bool txInvert)
        {
            _client.WriteDataByIdentifier(NodeId, DataIdentifiers.SDL_DID_MA_RS485_INVERT_RX, new byte[] { (byte)(rxInvert ? 1 : 0) });
            _client.WriteDataByIdentifier(NodeId, DataIdentifiers.SDL_DID_MA_RS485_INVERT_TX, new byte[] { (byte)(txInvert ? 1 : 0) });
        }

        /// <summary>
        /// Each enum goes out as its index byte, for example Baudrate_115200, Odd and Two send
        /// 0x0C, 0x01 and 0x01.
        /// </summary>
        public void ConfigureSerialPort(UartBaudrate baudrate, UartParity parity, UartStopbits stopbits)
        {
            _client.WriteDataByIdentifier(NodeId, DataIdentifiers.SDL_DID_MA_UART_BAUDRATE, new byte[] { (byte)baudrate });
            _client.WriteDataByIdentifier(NodeId, DataIdentifiers.SDL_DID_MA_UART_PARITY, new byte[] { (byte)parity });
            _client.WriteDataByIdentifier(NodeId, DataIdentifiers.SDL_DID_MA_UART_STOPBITS, new byte[] { (byte)stopbits });
        }

        public void EnableCommunication()
        {
            _client.WriteDataByIdentifier(NodeId, DataIdentifiers.SDL_DID_MA_COMMUNICATION_EN, new byte[] { 0x01 });
        }

        public void DisableCommunication()
        {
            _client.WriteDataByIdentifier(NodeId, DataIdentifiers.SDL_DID_MA_COMMUNICATION_EN, new byte[] { 0x00 });
        }

        public void EnablePowerSupply()
        {
            _client.WriteDataByIdentifier(NodeId, DataIdentifiers.SDL_DID_MA_POWERSUPPLY_EN, new byte[] { 0x01 });
        }

        public void DisablePowerSupply()
        {
            _client.WriteDataByIdentifier(NodeId, DataIdentifiers.SDL_DID_MA_POWERSUPPLY_EN, new byte[] { 0x00 });
        }

        /// <summary>
        /// The range check guards the ushort cast: without it, 70000 would wrap to 4464 and -1 to
        /// 65535.
        /// </summary>
        public void SetPowerSupplyLevel(int voltageInMv)
        {
            if (voltageInMv < 0 || voltageInMv > UInt16.MaxValue)
            {
                throw new ArgumentException(nameof(voltageInMv));
            }
            
            _client.WriteDataByIdentifier(NodeId, DataIdentifiers.SDL_DID_MA_POWERSUPPLY_VOLTAGE, _bitConverter.GetBytes((ushort)voltageInMv));
        }

        /// <summary>
        /// Both arguments are checked before anything is written, so an invalid gapCount leaves the
        /// delay unchanged too.
        /// </summary>
        public void ConfigureInterByteGap(int delay, int gapCount)
        {
            if(delay < 0 || delay >= 100)
            {
                throw new ArgumentException(nameof(delay));
            }

            if (gapCount < 0 || gapCount >= 64)
            {
                throw new ArgumentException(nameof(gapCount));
            }

            // The delay is always written; the gap count follows only when delay is above zero.
            // For example, (0, 10) writes just the delay 0, while (5, 10) writes 5 and then 10.
            _client.WriteDataByIdentifier(NodeId, DataIdentifiers.SDL_DID_MA_COMMUNICATION_IB_DELAY, new byte[] { (byte)delay });
            if (delay > 0)
            {
                _client.WriteDataByIdentifier(NodeId, DataIdentifiers.SDL_DID_MA_COMMUNICATION_IB_GAP_COUNT, new byte[] { (byte)gapCount });
            }
        }

        /// <summary>
        /// Reads the setpoint back with the same converter SetPowerSupplyLevel used, so 5000 mV
        /// written returns 5000.
        /// </summary>
        public int GetPowerSupplyLevel()
        {
            var data = _client.ReadDataByIdentifier(NodeId, DataIdentifiers.SDL_DID_MA_POWERSUPPLY_VOLTAGE);
            return _bitConverter.ToUInt16(data, 0);
        }

        /// <summary>
        /// The measurement getters below all decode the first two bytes of the reply as an unsigned
        /// 16-bit value, widened to int.
        /// </summary>
        public int GetPowerSupplyOutputVoltage()
        {
            var data = _client.ReadDataByIdentifier(NodeId, DataIdentifiers.SDL_DID_MA_POWERSUPPLY_VOLTAGE_MEASURE);
            return _bitConverter.ToUInt16(data, 0);
        }

        public int GetSensorSupplyVoltage()
        {
            var data = _client.ReadDataByIdentifier(NodeId, DataIdentifiers.SDL_DID_MA_SENSORSUPPLY_VOLTAGE_MEASURE);
            return _bitConverter.ToUInt16(data, 0);
        }

        public int GetUsbVoltage()
        {
            var data = _client.ReadDataByIdentifier(NodeId, DataIdentifiers.SDL_DID_MA_USB_VBUS_VOLTAGE_MEASURE);
            return _bitConverter.ToUInt16(data, 0);
        }

        public int GetSensorCurrent()
        {
            var data = _client.ReadDataByIdentifier(NodeId, DataIdentifiers.SDL_DID_MA_FLEX_RX_CURRENT);
            return _bitConverter.ToUInt16(data, 0);
        }
        
        public int GetProductConfig()
        {
            var data = _client.ReadDataByIdentifier(NodeId, DataIdentifiers.SDL_DID_MA_PRODUCT_CONF);
            return _bitConverter.ToUInt16(data, 0);
        }

        public int GetInterByteDelay()
        {
            var data = _client.ReadDataByIdentifier(NodeId, DataIdentifiers.SDL_DID_MA_COMMUNICATION_IB_DELAY);
            return _bitConverter.ToUInt16(data, 0);
        }

        public int GetInterByteGapCount()
        {
            var data = _client.ReadDataByIdentifier(NodeId, DataIdentifiers.SDL_DID_MA_COMMUNICATION_IB_GAP_COUNT);
            return _bitConverter.ToUInt16(data, 0);
        }

        public Error GetErrorState()
        {
            // First() throws InvalidOperationException on an empty reply; a byte outside the enum
            // is returned as an unnamed Error value.
            return (Error)_client.ReadDataByIdentifier(NodeId, DataIdentifiers.SDL_DID_MA_ERROR_STATE).First();
        }

        public void ResetErrorState()
        {
            // Writing 0x00 here is how the error state is reset.
            _client.WriteDataByIdentifier(NodeId, DataIdentifiers.SDL_DID_MA_ERROR_STATE, new byte[] { 0x00 });
        }

        /// <summary>
        /// The raw reply goes to ErrorEvent unchanged, and a reply shorter than seven bytes yields
        /// an event whose fields are all zero.
        /// </summary>
        public ErrorEvent GetErrorEvent()
        {
            var data = _client.ReadDataByIdentifier(NodeId, DataIdentifiers.SDL_DID_MA_ERROR_EVENT);
            return new ErrorEvent(data);
        }

        public void EnableDebugMode()
        {
            _client.WriteDataByIdentifier(NodeId, DataIdentifiers.SDL_DID_MA_DEBUG_MODE, new byte[] { 0x01 });
        }

        public void DisableDebugMode()
        {
            _client.WriteDataByIdentifier(NodeId, DataIdentifiers.SDL_DID_MA_DEBUG_MODE, new byte[] { 0x00 });
        }

        public bool IsDebugModeEnabled()
        {
            var data = _client.ReadDataByIdentifier(NodeId, DataIdentifiers.SDL_DID_MA_DEBUG_MODE);
            // Only exactly 0x01 counts as enabled, so any other byte returns false.
            return data.First() == 0x01;
        }

        public void Reset()
        {
            // The routine is started with an empty argument list, and no reply data is used.
            _client.RoutineControl_Start(NodeId, 0xFF11, Array.Empty<byte>());
        }

        /// <summary>
        /// Builds an SDL client on a UART K-line at 38400 baud, with full logging to the console
        /// and to the given file.
        /// </summary>
        public static IMultiAdapterClient Create(string comPort, string? logfileName = null)
        {
            var sdlClient = new SdlClientBuilder()
                .WithUartKLine(comPort, 38400)
                .WithFullLogging()
                .LogToConsole()
                .LogToFile(logfileName)
                .Build();

            return new MultiAdapterClient(sdlClient);
        }

        /// <summary>
        /// The transport and logging come entirely from the callback, which receives a fresh
        /// builder before Build is called.
        /// </summary>
        public static IMultiAdapterClient Create(string comPort, Action<SdlClientBuilder> customBuilder)
        {
            var builder = new SdlClientBuilder();
            customBuilder.Invoke(builder);
            var sdlClient = builder.Build();
            return new MultiAdapterClient(sdlClient);
        }
    }
}
