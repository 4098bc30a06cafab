/*
 * Wraps an IConfigBusApplicationLayer, logs each call at Debug level under the
 * ConfigBusApplicationLayer layer, and forwards the call unchanged. Calls that return a value log
 * a Request entry with their arguments before forwarding and a Response entry with the result
 * afterwards. Void calls log only the request. Byte arrays are mostly logged as hex strings via
 * ToHexString. If the inner call throws, no response entry is written and the exception passes
 * through.
 */
using Lorsavo.Common.Logging.Communication;
using Ralrarex.Common.Flex.Protocol.Application.ConfigBus;
using Ralrarex.Common.Flex.Utils;
using Ralrarex.Common.Logging;

namespace Ralrarex.Common.Flex.Protocol.Application.ConfigBus
{ 
	public class ConfigBusApplicationLayerLoggingDecorator : IConfigBusApplicationLayer
	{
		private readonly IConfigBusApplicationLayer	_configBusApplicationLayer;
		private readonly ICommunicationLogger _logger;

		public ConfigBusApplicationLayerLoggingDecorator(IConfigBusApplicationLayer configBusApplicationLayer, ICommunicationLogger logger)
		{
			_configBusApplicationLayer = configBusApplicationLayer;
			_logger = logger;
		}

		/// <summary>
		/// This also disposes the wrapped layer, so the decorator owns it. Nothing is logged.
		/// </summary>
		public void Dispose()
		{
			_configBusApplicationLayer.Dispose();
		}

		/// <summary>
		/// timeout is forwarded but not logged; only protocolVersion appears in the request entry.
		/// </summary>
		public bool Connect(int protocolVersion = 1, int timeout = 0)
		{
			_logger.Debug(LogLayer.ConfigBusApplicationLayer, Direction.Request, nameof(Connect), "protocolVersion", protocolVersion);
			var result = _configBusApplicationLayer.Connect(protocolVersion, timeout);
			_logger.Debug(LogLayer.ConfigBusApplicationLayer, Direction.Response, nameof(Connect), "response", result);
			return result;
		}

		public void SetTransferTimeout(TimeSpan timeout)
		{
			_logger.Debug(LogLayer.ConfigBusApplicationLayer, Direction.Request, nameof(SetTransferTimeout), "timeout", timeout);
			_configBusApplicationLayer.SetTransferTimeout(timeout);
		}

		/// <summary>
		/// The token isn't logged, so the request entry carries only the method name.
		/// </summary>
		public bool Connect(System.Threading.CancellationToken cancellationToken)
		{
			_logger.Debug(LogLayer.ConfigBusApplicationLayer, Direction.Request, nameof(Connect));
			var result = _configBusApplicationLayer.Connect(cancellationToken);
			_logger.Debug(LogLayer.ConfigBusApplicationLayer, Direction.Response, nameof(Connect), "response", result);
			return result;
		}

		/// <summary>
		/// Like SetTransferTimeout and FactoryReset, this logs only a request entry, so the log
		/// shows nothing about whether the call completed.
		/// </summary>
		public void Disconnect()
		{
			_logger.Debug(LogLayer.ConfigBusApplicationLayer, Direction.Request, nameof(Disconnect));
			_configBusApplicationLayer.Disconnect();
		}

		public void FactoryReset()
		{
			_logger.Debug(LogLayer.ConfigBusApplicationLayer, Direction.Request, nameof(FactoryReset));
			_configBusApplicationLayer.FactoryReset();
		}

		public bool EnterBootloader()
		{
			_logger.Debug(LogLayer.ConfigBusApplicationLayer, Direction.Request, nameof(EnterBootloader));
			var result = _configBusApplicationLayer.EnterBootloader();
			_logger.Debug(LogLayer.ConfigBusApplicationLayer, Direction.Response, nameof(EnterBootloader), "response", result);
			return result;
		}

		public byte[] InitiateBootloaderState(byte[] firmwareHeader)
		{
			// Both the header sent and the bytes returned are logged as hex strings.
			_logger.Debug(LogLayer.ConfigBusApplicationLayer, Direction.Request, nameof(InitiateBootloaderState), "firmwareHeader", firmwareHeader.ToHexString());
			var result = _configBusApplicationLayer.InitiateBootloaderState(firmwareHeader);
			_logger.Debug(LogLayer.ConfigBusApplicationLayer, Direction.Response, nameof(InitiateBootloaderState), "response", result.ToHexString());
			return result;
		}

		public bool TransmitPackage(byte[] packageData, bool transmitToBootloader = true)
		{
			// transmitToBootloader defaults to true and is logged next to the data, so calls to
			// either target can be told apart in the log.
			_logger.Debug(LogLayer.ConfigBusApplicationLayer, Direction.Request, nameof(TransmitPackage), "packageData", packageData.ToHexString(), "transmitToBootloader", transmitToBootloader);
			var result = _configBusApplicationLayer.TransmitPackage(packageData, transmitToBootloader);
			_logger.Debug(LogLayer.ConfigBusApplicationLayer, Direction.Response, nameof(TransmitPackage), "response", result);
			return result;
		}
		
		/// <summary>
		/// Unlike the reads, this method and the next three pass the raw byte array to the logger
		/// instead of a hex string. How the array appears therefore depends on the logger's
		/// formatting.
		/// </summary>
		public byte[] GetSoftwareVersion()
		{
			_logger.Debug(LogLayer.ConfigBusApplicationLayer, Direction.Request, nameof(GetSoftwareVersion));
			var result = _configBusApplicationLayer.GetSoftwareVersion();
			_logger.Debug(LogLayer.ConfigBusApplicationLayer, Direction.Response, nameof(GetSoftwareVersion), "response", result);
			return result;
		}

		public byte[] GetHardwareVersion()
		{
			_logger.Debug(LogLayer.ConfigBusApplicationLayer, Direction.Request, nameof(GetHardwareVersion));
			var result = _configBusApplicationLayer.GetHardwareVersion();
			_logger.Debug(LogLayer.ConfigBusApplicationLayer, Direction.Response, nameof(GetHardwareVersion), "response", result);
			return result;
		}

		public byte[] GetSerialNumber()
		{
			_logger.Debug(LogLayer.ConfigBusApplicationLayer, Direction.Request, nameof(GetSerialNumber));
			var result = _configBusApplicationLayer.GetSerialNumber();
			_logger.Debug(LogLayer.ConfigBusApplicationLayer, Direction.Response, nameof(GetSerialNumber), "response", result);
			return result;
		}

		public byte[] GetProductType()
		{
			_logger.Debug(LogLayer.ConfigBusApplicationLayer, Direction.Request, nameof(GetProductType));
			var result = _configBusApplicationLayer.GetProductType();
			_logger.Debug(LogLayer.ConfigBusApplicationLayer, Direction.Response, nameof(GetProductType), "response", result);
			return result;
		}

		/// <summary>
		/// The address is logged as a plain number and only the data is hex-formatted. WriteFlash
		/// follows the same pattern.
		/// </summary>
		public bool WriteRam(uint address, byte[] data)
		{
			_logger.Debug(LogLayer.ConfigBusApplicationLayer, Direction.Request, nameof(WriteRam), "address", address, "data", data.ToHexString());
			var result = _configBusApplicationLayer.WriteRam(address, data);
			_logger.Debug(LogLayer.ConfigBusApplicationLayer, Direction.Response, nameof(WriteRam), "response", result);
			return result;
		}

		public bool WriteFlash(uint address, byte[] data)
		{
			_logger.Debug(LogLayer.ConfigBusApplicationLayer, Direction.Request, nameof(WriteFlash), "address", address, "data", data.ToHexString());
			var result = _configBusApplicationLayer.WriteFlash(address, data);
			_logger.Debug(LogLayer.ConfigBusApplicationLayer, Direction.Response, nameof(WriteFlash), "response", result);
			return result;
		}

		/// <summary>
		/// count is a byte, so one call asks for at most 255. ReadFlash has the same limit.
		/// </summary>
		public byte[] ReadRam(uint address, byte count)
		{
			_logger.Debug(LogLayer.ConfigBusApplicationLayer, Direction.Request, nameof(ReadRam), "address", address, "count", count);
			var result = _configBusApplicationLayer.ReadRam(address, count);
			_logger.Debug(LogLayer.ConfigBusApplicationLayer, Direction.Response, nameof(ReadRam), "response", result.ToHexString());
			return result;
		}

		public byte[] ReadFlash(uint address, byte count)
		{
			_logger.Debug(LogLayer.ConfigBusApplicationLayer, Direction.Request, nameof(ReadFlash), "address", address, "count", count);
			var result = _configBusApplicationLayer.ReadFlash(address, count);
			_logger.Debug(LogLayer.ConfigBusApplicationLayer, Direction.Response, nameof(ReadFlash), "response", result.ToHexString());
			return result;
		}

		/// <summary>
		/// Here count is a ushort, so it allows up to 65535, unlike the byte-sized RAM and flash
		/// reads.
		/// </summary>
		public byte[] ReadSlot(int slotIndex, ushort count)
		{
			_logger.Debug(LogLayer.ConfigBusApplicationLayer, Direction.Request, nameof(ReadSlot), "slotIndex", slotIndex, "count", count);
			var result = _configBusApplicationLayer.ReadSlot(slotIndex, count);
			_logger.Debug(LogLayer.ConfigBusApplicationLayer, Direction.Response, nameof(ReadSlot), "response", result.ToHexString());
			return result;
		}

		/// <summary>
		/// count and data are logged and forwarded separately. Nothing here checks that data.Length
		/// matches count.
		/// </summary>
		public bool WriteSlot(int slotIndex, ushort count, byte[] data)
		{
			_logger.Debug(LogLayer.ConfigBusApplicationLayer, Direction.Request, nameof(WriteSlot), "slotIndex", slotIndex, "count", count, "data", data.ToHexString());
			var result = _configBusApplicationLayer.WriteSlot(slotIndex, count, data);
			_logger.Debug(LogLayer.ConfigBusApplicationLayer, Direction.Response, nameof(WriteSlot), "response", result);
			return result;
		}

		/// <summary>
		/// params lets callers list the parameter bytes inline. command and commandId are logged as
		/// hex, like the parameters.
		/// </summary>
		public byte[] SendCustomCommand(byte command, byte commandId, params byte[] parameters)
		{
			_logger.Debug(LogLayer.ConfigBusApplicationLayer, Direction.Request, nameof(SendCustomCommand), "command", command.ToHexString(), "commandId", commandId.ToHexString(), "parameters", parameters.ToHexString());
			var result = _configBusApplicationLayer.SendCustomCommand(command, commandId, parameters);
			_logger.Debug(LogLayer.ConfigBusApplicationLayer, Direction.Response, nameof(SendCustomCommand), "response", result.ToHexString());
			return result;
		}

		/// <summary>
		/// index is logged as a number and command as hex.
		/// </summary>
		public byte[] GetMeasurementValue(int index, byte command)
		{
			_logger.Debug(LogLayer.ConfigBusApplicationLayer, Direction.Request, nameof(GetMeasurementValue), "index", index, "command", command.ToHexString());
			var result =  _configBusApplicationLayer.GetMeasurementValue(index, command);
			_logger.Debug(LogLayer.ConfigBusApplicationLayer, Direction.Response, nameof(GetMeasurementValue), "response", result.ToHexString());
			return result;
		}
	}
}
