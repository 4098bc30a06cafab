/*
 * Wraps another IFlexComApplicationLayer and forwards each call to it with the same arguments,
 * returning its result unchanged. Around every call it writes two debug entries at the Application
 * log layer: one marked as going out to the device with the arguments, before the call, and one
 * marked as coming in from the device with the result, after it. Byte values and byte-array
 * results are logged as hex strings through ToHexString. There is no try/catch, so if the wrapped
 * call throws, only the outgoing entry is written and the exception reaches the caller unchanged.
 */
using Lorsavo.Common.Logging.Communication;
using Ralrarex.Common.Flex.Utils;
using Ralrarex.Common.Logging;

// ReSharper disable once CheckNamespace
namespace Ralrarex.Common.Flex.Protocol.Application.FlexCom;

/// <summary>
/// To use this class, follow these steps:
/// <list type="number">
/// <item>Initialize the decorator with the IFlexComController implementation.</item>
/// <item>Call the relevant methods.</item>
/// <item>Access the logging.</item>
/// </list>
/// </summary>
public class FlexComApplicationLayerLoggingDecorator : IFlexComApplicationLayer
{
    /// <summary>
    /// The layer that does the real work; the decorator adds no state and no protocol logic of its
    /// own.
    /// </summary>
    private readonly IFlexComApplicationLayer _flexComApplicationLayer;
    /// <summary>
    /// Each Debug call takes the layer, a direction, an operation name and then alternating
    /// name/value pairs, e.g. "protocolVersion", 0, "timeout", 1000 for a Connect with default
    /// arguments.
    /// </summary>
    private readonly ICommunicationLogger _logger;
    
    /// <summary>
    /// Instantiates the decorator for IFlexComController.
    /// </summary>
    /// <param name="flexComApplicationLayer">IFlexComController implementation</param>
    /// <param name="logger">Singleton logger implementation</param>
    public FlexComApplicationLayerLoggingDecorator(IFlexComApplicationLayer flexComApplicationLayer,
        ICommunicationLogger logger)
    {
        _flexComApplicationLayer = flexComApplicationLayer;
        _logger = logger;
    }
    
    /// <summary>
    /// Only the wrapped layer is disposed here; the logger is not disposed.
    /// </summary>
    public void Dispose()
    {
        _flexComApplicationLayer.Dispose();
    }

    /// <summary>
    /// The defaults repeat the interface's defaults, so a caller that omits arguments sends 0 and
    /// 1000 to the wrapped layer and to the log.
    /// </summary>
    public bool Connect(int protocolVersion = 0, int timeout = 1000)
    {
        _logger.Debug(LogLayer.Application, Direction.OutToDevice, nameof(Connect), "protocolVersion", protocolVersion, "timeout", timeout);
        var result = _flexComApplicationLayer.Connect(protocolVersion, timeout);
        // The result is a plain bool, so the incoming entry records success or failure, not any
        // device bytes.
        _logger.Debug(LogLayer.Application, Direction.InFromDevice, nameof(Connect), "response", result);
        return result;
    }

    public bool StartBootloader()
    {
        _logger.Debug(LogLayer.Application, Direction.OutToDevice, nameof(StartBootloader));
        var result = _flexComApplicationLayer.StartBootloader();
        _logger.Debug(LogLayer.Application, Direction.InFromDevice, nameof(StartBootloader), "response", result);
        return result;
    }

    public bool InitiateDownload()
    {
        _logger.Debug(LogLayer.Application, Direction.OutToDevice, nameof(InitiateDownload));
        var result = _flexComApplicationLayer.InitiateDownload();
        _logger.Debug(LogLayer.Application, Direction.InFromDevice, nameof(InitiateDownload), "response", result);
        return result;
    }

    public bool TransmitPackage(byte[] packageData)
    {
        // The whole package is written as hex before it is sent, so each package adds an entry as
        // long as its data.
        _logger.Debug(LogLayer.Application, Direction.OutToDevice, nameof(TransmitPackage), "packageData", packageData.ToHexString());
        var result = _flexComApplicationLayer.TransmitPackage(packageData);
        _logger.Debug(LogLayer.Application, Direction.InFromDevice, nameof(TransmitPackage), "response", result);
        return result;
    }

    public byte[] DataCollect_DC(byte bytesToRead, byte addressSpace, ushort address)
    {
        // The address is logged as a decimal number while the address space is logged in hex,
        // matching how the wrapped call receives them.
        _logger.Debug(LogLayer.Application, Direction.OutToDevice, nameof(DataCollect_DC), "bytesToRead", bytesToRead, "addressSpace", addressSpace.ToHexString(), "address", address);
        var result = _flexComApplicationLayer.DataCollect_DC(bytesToRead, addressSpace, address);
        // The logged response is the array the wrapped layer returned, so any trimming it applies
        // is already reflected here.
        _logger.Debug(LogLayer.Application, Direction.InFromDevice, nameof(DataCollect_DC), "response", result.ToHexString());
        return result;
    }

    public byte[] WriteFlash_A1(ushort address, byte[] data)
    {
        // The data array is passed to the logger as the array itself, while the response on the
        // incoming entry is converted with ToHexString.
        _logger.Debug(LogLayer.Application, Direction.OutToDevice, nameof(WriteFlash_A1), "address", address, "data", data);
        var result = _flexComApplicationLayer.WriteFlash_A1(address, data);
        _logger.Debug(LogLayer.Application, Direction.InFromDevice, nameof(WriteFlash_A1), "response", result.ToHexString());
        return result;
    }

    public byte[] ReadFlash_A2(ushort address)
    {
        _logger.Debug(LogLayer.Application, Direction.OutToDevice, nameof(ReadFlash_A2), "address", address);
        var result = _flexComApplicationLayer.ReadFlash_A2(address);
        _logger.Debug(LogLayer.Application, Direction.InFromDevice, nameof(ReadFlash_A2), "response", result.ToHexString());
        return result;
    }

    public byte[] Measure_A9()
    {
        _logger.Debug(LogLayer.Application, Direction.OutToDevice, nameof(Measure_A9));
        var result = _flexComApplicationLayer.Measure_A9();
        _logger.Debug(LogLayer.Application, Direction.InFromDevice, nameof(Measure_A9), "response", result.ToHexString());
        return result;
    }

    public byte[] SendCustomCommand(string commandId, string? commandParameter = null)
    {
        // commandParameter may be null; it is passed to the logger as is.
        _logger.Debug(LogLayer.Application, Direction.OutToDevice, nameof(SendCustomCommand), "commandId", commandId, "commandParameter", commandParameter);
        var result = _flexComApplicationLayer.SendCustomCommand(commandId, commandParameter);
        _logger.Debug(LogLayer.Application, Direction.InFromDevice, nameof(SendCustomCommand), "response", result.ToHexString());
        return result;
    }

    public byte[] ReadRam_A8(ushort address)
    {
        _logger.Debug(LogLayer.Application, Direction.OutToDevice, nameof(ReadRam_A8), "address", address);
        var result = _flexComApplicationLayer.ReadRam_A8(address);
        _logger.Debug(LogLayer.Application, Direction.InFromDevice, nameof(ReadRam_A8), "response", result.ToHexString());
        return result;
    }

    public byte[] WriteRam_A7(ushort address, byte[] data)
    {
        _logger.Debug(LogLayer.Application, Direction.OutToDevice, nameof(WriteRam_A7), "address", address, "data", data);
        var result = _flexComApplicationLayer.WriteRam_A7(address, data);
        _logger.Debug(LogLayer.Application, Direction.InFromDevice, nameof(WriteRam_A7), "response", result.ToHexString());
        return result;
    }
    
    public byte[] EnableRelayLicense()
    {
        // The outgoing entry uses this fixed text instead of nameof, so it is the only outgoing
        // name here that differs from its incoming entry, which is named EnableRelayLicense.
        _logger.Debug(LogLayer.Application, Direction.OutToDevice, "Enable Relay License");
        var result = _flexComApplicationLayer.EnableRelayLicense();
        _logger.Debug(LogLayer.Application, Direction.InFromDevice, nameof(EnableRelayLicense), "response", result.ToHexString());
        return result;
    }

    public byte[] DisableRelayLicense()
    {
        // Like the enable call, the outgoing text differs from the incoming name
        // DisableRelayLicense, so a search by method name finds only the response entry.
        _logger.Debug(LogLayer.Application, Direction.OutToDevice, "Disable Relay License");
        var result = _flexComApplicationLayer.DisableRelayLicense();
        _logger.Debug(LogLayer.Application, Direction.InFromDevice, nameof(DisableRelayLicense), "response", result.ToHexString());
        return result;
    }
}
