/*
 * Wraps another IServiceLayer and writes an Info entry on the UDS log layer around each diagnostic
 * service call, then returns whatever the wrapped layer returned. Most methods follow the same
 * order: a Request entry naming the service and its key arguments, the forwarded call, then a
 * Response entry with the result. The Response entry is written only after the inner call returns,
 * so a call that throws leaves just the Request entry in the log. The timing properties and the
 * communication interface are read and written straight through to the wrapped layer, so the
 * decorator holds no state of its own beyond its two references.
 */
using Lorsavo.Common.Logging;
using Lorsavo.Common.Logging.Communication;
using Lorsavo.Sdl.SdlClientLibrary.Hardware;
using Lorsavo.Sdl.SdlClientLibrary.Logging;
using System.Collections.Generic;
using static Lorsavo.Common.Logging.Communication.LoggingHelpers;

namespace Lorsavo.Sdl.SdlClientLibrary.Uds;

public class ServiceLayerLoggingDecorator : IServiceLayer
{
	/// <summary>
	/// May be null; CreateLogEntry then writes nothing, and every method still forwards its call.
	/// </summary>
	private readonly ICommunicationLogger _logger;
	private readonly IServiceLayer _serviceLayer;

	/// <summary>
	/// Setting this changes the wrapped layer's value directly; the decorator keeps no copy of its
	/// own.
	/// </summary>
	public uint RequestTimeoutMs { get => _serviceLayer.RequestTimeoutMs; set => _serviceLayer.RequestTimeoutMs = value; }

	public uint P2ServerMs { get => _serviceLayer.P2ServerMs; set => _serviceLayer.P2ServerMs = value; }

	public ICommunicationInterface CommunicationInterface => _serviceLayer.CommunicationInterface;

	/// <summary>
	/// Neither argument is checked here; a null service layer only surfaces when a service method
	/// is called, while Dispose tolerates it.
	/// </summary>
	public ServiceLayerLoggingDecorator(IServiceLayer serviceLayer, ICommunicationLogger logger)
	{
		_serviceLayer = serviceLayer;
		_logger = logger;
	}

	public byte Start_Communication(ushort targetAddress)
	{
		CreateLogEntry("Start_Communication", Direction.Request);
		var bytes = _serviceLayer.Start_Communication(targetAddress);
		// The returned byte is logged as rxBufferSize, e.g. a result of 64 gives
		// "Start_Communication\trxBufferSize=64".
		CreateLogEntry($"Start_Communication\trxBufferSize={bytes}", Direction.Response);
		return bytes;
	}

	public ushort SessionControl(ushort targetAddress, DiagnosticSession requestedSession)
	{
		CreateLogEntry($"SessionControl\trequestedSession={requestedSession}", Direction.Request);
		var responseP2Server = _serviceLayer.SessionControl(targetAddress, requestedSession);
		// result=OK is written only once the inner call has returned; the returned P2 value is
		// logged with an ms suffix.
		CreateLogEntry($"SessionControl\trequestedSession={requestedSession}\tresult=OK\tp2Server={responseP2Server}ms", Direction.Response);
		return responseP2Server;
	}

	public byte EcuReset(ushort targetAddress)
	{
		CreateLogEntry("EcuReset", Direction.Request);
		var powerDownTime = _serviceLayer.EcuReset(targetAddress);
		// The returned value is logged with an s suffix, e.g. 5 becomes powerDownTime=5s.
		CreateLogEntry($"EcuReset\tpowerDownTime={powerDownTime}s", Direction.Response);
		return powerDownTime;
	}

	public byte EcuReset_Functional()
	{
		CreateLogEntry("EcuReset_Functional", Direction.Request);
		var powerDownTime = _serviceLayer.EcuReset_Functional();
		CreateLogEntry($"EcuReset_Functional\tpowerDownTime={powerDownTime}s", Direction.Response);
		return powerDownTime;
	}

	public byte[] SecurityAccess_RequestSeed(ushort targetAddress, byte securityLevel)
	{
		CreateLogEntry($"SecurityAccess_RequestSeed\tsecurityLevel={securityLevel}", Direction.Request);
		var seed = _serviceLayer.SecurityAccess_RequestSeed(targetAddress, securityLevel);
		// The seed bytes are logged in full as hex via ToHexString from LoggingHelpers.
		CreateLogEntry($"SecurityAccess_RequestSeed\tseed=" + ToHexString(seed), Direction.Response);
		return seed;
	}

	public void SecurityAccess_SendKey(ushort targetAddress, byte securityLevel, byte[] key)
	{
		// Only the key length is logged, never its bytes; with a null key the null-conditional
		// yields an empty value, so the entry reads key=< bytes>.
		CreateLogEntry($"SecurityAccess_SendKey\tsecurityLevel={securityLevel}\tkey=<{key?.Length} bytes>", Direction.Request);
		_serviceLayer.SecurityAccess_SendKey(targetAddress, securityLevel, key);
		CreateLogEntry($"SecurityAccess_SendKey\tsecurityLevel={securityLevel}\tresult=OK", Direction.Response);
	}

	public byte[] ReadDataByIdentifier(ushort targetAddress, ushort identifier)
	{
		// X4 pads the identifier to at least four hex digits, e.g. 0x12 logs as identifier=0x0012.
		CreateLogEntry($"ReadDataByIdentifier\tidentifier=0x{identifier:X4}", Direction.Request);
		var data = _serviceLayer.ReadDataByIdentifier(targetAddress, identifier);
		CreateLogEntry($"ReadDataByIdentifier\tidentifier=0x{identifier:X4}\tvalue={ToHexString(data)}", Direction.Response);
		return data;
	}

	public void WriteDataByIdentifier(ushort targetAddress, ushort identifier, byte[] data)
	{
		// The write data is logged in full before sending; the response entry carries only the
		// service name.
		CreateLogEntry($"WriteDataByIdentifier\tidentifier=0x{identifier:X4}\tdata={ToHexString(data)}", Direction.Request);
		_serviceLayer.WriteDataByIdentifier(targetAddress, identifier, data);
		CreateLogEntry($"WriteDataByIdentifier", Direction.Response);
	}

	public byte RoutineControl_Start(ushort targetAddress, ushort routineId, byte[] routineOptionRecord)
	{
		CreateLogEntry($"RoutineControl\tcontrolType=Start\troutineId=0x{routineId:X4}\toptions={ToHexString(routineOptionRecord)}", Direction.Request);
		var response = _serviceLayer.RoutineControl_Start(targetAddress, routineId, routineOptionRecord);
		// X2 formats the returned byte as two hex digits, e.g. 7 becomes 0x07.
		CreateLogEntry($"RoutineControl\treponse=0x{response:X2}", Direction.Response);
		return response;
	}

	public byte RoutineControl_Stop(ushort targetAddress, ushort routineId, byte[] routineOptionRecord)
	{
		CreateLogEntry($"RoutineControl\tcontrolType=Stop\troutineId=0x{routineId:X4}\toptions={ToHexString(routineOptionRecord)}", Direction.Request);
		// Only the request is logged here; the inner result is returned without a response entry.
		return _serviceLayer.RoutineControl_Stop(targetAddress, routineId, routineOptionRecord);
	}

	public byte[] RoutineControl_RequestResults(ushort targetAddress, ushort routineId)
	{
		CreateLogEntry($"RoutineControl\tcontrolType=RequestResults\troutineId=0x{routineId:X4}", Direction.Request);
		// As with RoutineControl_Stop, the returned results are passed back without a response
		// entry.
		return _serviceLayer.RoutineControl_RequestResults(targetAddress, routineId);
	}

	public byte[] ReadMemoryByAddress(ushort targetAddress, byte selector, uint address, uint size)
	{
		// Forwarded without any log entry, so memory reads do not appear in the UDS log.
		return _serviceLayer.ReadMemoryByAddress(targetAddress, selector, address, size);
	}

	public void WriteMemoryByAddress(ushort targetAddress, byte selector, uint address, uint size, byte[] data)
	{
		// The data bytes are not logged, only selector, address and size; X4 sets a minimum of
		// four digits, so address 0x12345 still logs all five as 0x12345.
		CreateLogEntry($"WriteMemoryByAddress\tselector={selector}\taddress=0x{address:X4}\tsize={size}", Direction.Request);
		_serviceLayer.WriteMemoryByAddress(targetAddress, selector, address, size, data);
		CreateLogEntry($"WriteMemoryByAddress\t", Direction.Response);
	}

	public uint RequestUpload(ushort targetAddress, byte dataFormatIdentifier, byte selector, uint address, uint size)
	{
		CreateLogEntry($"RequestUpload\tdataFormatIdentifier={dataFormatIdentifier}\tselector={selector}\taddress=0x{address:X4}\tsize={size}", Direction.Request);
		var blockLength = _serviceLayer.RequestUpload(targetAddress, dataFormatIdentifier, selector, address, size);
		// The returned block length is logged under the name blockSize.
		CreateLogEntry($"RequestUpload\tblockSize={blockLength}", Direction.Response);
		return blockLength;
	}

	public byte[]? TransferData_Upload(ushort targetAddress, byte blockSequenceCounter)
	{
		CreateLogEntry($"TransferData_Upload\tblockSequenceCounter={blockSequenceCounter}", Direction.Request);
		var data = _serviceLayer.TransferData_Upload(targetAddress, blockSequenceCounter);
		// The upload may return null, in which case the null-conditional leaves the byte count
		// empty.
		CreateLogEntry($"TransferData_Upload\tuploaded {data?.Length} bytes", Direction.Response);
		return data;
	}

	public uint RequestDownload(ushort targetAddress, byte dataFormatIdentifier, byte selector, uint address, uint size)
	{
		CreateLogEntry($"RequestDownload\tdataFormatIdentifier={dataFormatIdentifier}\tselector={selector}\taddress=0x{address:X4}\tsize={size}", Direction.Request);
		var maxBlockSize = _serviceLayer.RequestDownload(targetAddress, dataFormatIdentifier, selector, address, size);
		CreateLogEntry($"RequestDownload\tblockSize={maxBlockSize}", Direction.Response);
		return maxBlockSize;
	}

	public byte[] TransferData_Download(ushort targetAddress, byte blockSequenceCounter, byte[] data)
	{
		// data.Length is read without a null check, so a null data array throws here before
		// anything is forwarded.
		CreateLogEntry($"TransferData_Download\tblockSequenceCounter={blockSequenceCounter}\tsize={data.Length}", Direction.Request);
		var responseBytes = _serviceLayer.TransferData_Download(targetAddress, blockSequenceCounter, data);
		CreateLogEntry($"TransferData_Download\tresponseBytes=" + ToHexString(responseBytes), Direction.Response);
		return responseBytes;
	}
	
	public void DynamicallyDefineDataIdentifierByIdentifier(ushort targetAddress, ushort identifier, ushort sourceDataIdentifier, byte positionInSourceDataRecord, byte memorySize)
	{
		// The byte position is padded to four hex digits by X4, e.g. 3 logs as 0x0003; memorySize
		// is not logged. The response entry repeats these fields because the call returns nothing.
		CreateLogEntry($"DynamicallyDefineDataIdentifierByIdentifier\tidentifier=0x{identifier:X4}\tsourceDataIdentifier=0x{sourceDataIdentifier:X4}\tposition=0x{positionInSourceDataRecord:X4}", Direction.Request);
		_serviceLayer.DynamicallyDefineDataIdentifierByIdentifier(targetAddress, identifier, sourceDataIdentifier, positionInSourceDataRecord, memorySize);
		CreateLogEntry($"DynamicallyDefineDataIdentifierByIdentifier\tidentifier=0x{identifier:X4}\tsourceDataIdentifier=0x{sourceDataIdentifier:X4}\tposition=0x{positionInSourceDataRecord:X4}", Direction.Response);
	}

	public void DynamicallyDefineDataIdentifierByMemory(ushort targetAddress, ushort identifier, byte selector, ulong memoryAddress, uint memorySize)
	{
		// The ulong memoryAddress is also formatted with X4, so larger addresses simply print more
		// digits; memorySize is not logged.
		CreateLogEntry($"DynamicallyDefineDataIdentifierByMemory\tidentifier=0x{identifier:X4}\tselector=0x{selector:X2}\tmemoryAddress=0x{memoryAddress:X4}", Direction.Request);
		_serviceLayer.DynamicallyDefineDataIdentifierByMemory(targetAddress, identifier, selector, memoryAddress, memorySize);
		CreateLogEntry($"DynamicallyDefineDataIdentifierByMemory\tidentifier=0x{identifier:X4}\tselector=0x{selector:X2}\tmemoryAddress=0x{memoryAddress:X4}", Direction.Response);

	}

	public void ClearDynamicallyDefinedDataIdentifier(ushort targetAddress, ushort identifier)
	{
		CreateLogEntry($"ClearDynamicallyDefinedDataIdentifier\tidentifier=0x{identifier:X4}", Direction.Request);
		_serviceLayer.ClearDynamicallyDefinedDataIdentifier(targetAddress, identifier);
		CreateLogEntry($"ClearDynamicallyDefinedDataIdentifier\tidentifier=0x{identifier:X4}", Direction.Response);

	}
	
	public void ClearAllDynamicallyDefinedDataIdentifiers(ushort targetAddress)
	{
		CreateLogEntry($"ClearAllDynamicallyDefinedDataIdentifiers", Direction.Request);
		_serviceLayer.ClearAllDynamicallyDefinedDataIdentifiers(targetAddress);
		CreateLogEntry($"ClearAllDynamicallyDefinedDataIdentifiers", Direction.Response);
	
	}

	public void RequestTransferExit(ushort targetAddress)
	{
		CreateLogEntry("RequestTransferExit", Direction.Request);
		_serviceLayer.RequestTransferExit(targetAddress);
		CreateLogEntry("RequestTransferExit", Direction.Response);
	}

	public void LinkControl_Verify(ushort targetAddress, byte baudrateIdentifier)
	{
		CreateLogEntry($"LinkControl_Verify\tbaudrateIdentifier={baudrateIdentifier}", Direction.Request);
		_serviceLayer.LinkControl_Verify(targetAddress, baudrateIdentifier);
		CreateLogEntry($"LinkControl_Verify", Direction.Response);
	}

	public Dictionary<ushort, bool> LinkControl_Verify_Functional(byte baudrateIdentifier)
	{
		CreateLogEntry($"LinkControl_Verify_Functional\tbaudrateIdentifier={baudrateIdentifier}", Direction.Request);
		var result = _serviceLayer.LinkControl_Verify_Functional(baudrateIdentifier);
		// The per-address verification results are returned to the caller but not written into the
		// entry.
		CreateLogEntry($"LinkControl_Verify_Functional", Direction.Response);
		return result;
	}
	
	public void LinkControl_Transition_Functional()
	{
		CreateLogEntry("LinkControl_Transition_Functional", Direction.Request);
		// Only a Request entry is written for this functional transition.
		_serviceLayer.LinkControl_Transition_Functional();
	}

	public void TesterPresent(ushort targetAddress)
	{
		CreateLogEntry("TesterPresent", Direction.Request);
		_serviceLayer.TesterPresent(targetAddress);
		CreateLogEntry("TesterPresent", Direction.Response);
	}

	public void Dispose()
	{
		// Disposes the wrapped layer only; the logger is not disposed here.
		_serviceLayer?.Dispose();
	}

	private void CreateLogEntry(string message, Direction direction)
	{
		// All entries go at Info level under LogLayer.Uds; a null logger makes this a no-op.
		_logger?.Info(LogLayer.Uds, direction, message);
	}
}
