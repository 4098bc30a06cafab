/*
 * Drives a device reflash through IServiceLayer. Run first checks the configuration and loads the
 * image file, then puts the device into the Programming session and runs Delete (routine 0xFF00).
 * It can optionally switch the link baud rate and write an encryption seed, then streams the image
 * with RequestDownload, TransferData and RequestTransferExit. After that it restores the baud
 * rate, starts routine 0xFF01 and returns to the Default session. The concrete configuration type
 * picks the variant: FirmwareDownloadConfigurationV2 works by address range,
 * FirmwareDownloadConfigurationV3 by logical block number, and any other type throws
 * InvalidOperationException.
 */
using Lorsavo.Common.Logging.Communication;
using Lorsavo.Sdl.SdlClientLibrary.Uds;
using Lorsavo.Sdl.SdlClientLibrary.Utils;
using Lorsavo.Common.Utils.Endianness;

namespace Lorsavo.Sdl.SdlClientLibrary.FirmwareUpdate;

public class FirmwareDownload
{
    private readonly IFirmwareDownloadConfiguration _configuration;
    private readonly ICommunicationLogger _logger;
    private readonly IServiceLayer _service;
    private readonly ushort _targetAddress;
    /// <summary>
    /// Holds the whole image file. It stays null until CheckConfiguration reads it, so both
    /// download methods rely on Run calling that step first.
    /// </summary>
    private byte[] _firmwareBytes;

    public FirmwareDownload(ushort targetAddress, IServiceLayer service, IFirmwareDownloadConfiguration configuration, ICommunicationLogger logger)
    {
        _targetAddress = targetAddress;
        _service = service;
        _configuration = configuration;
        _logger = logger;
    }

    /// <summary>
    /// Step order matters. The baud-rate change brackets only Delete's follow-up transfer, so
    /// Verify and the final session change run back at 38400. Exceptions from any step propagate,
    /// and the later steps do not run. With stayInBootloader true, the return to the Default
    /// session is skipped.
    /// </summary>
    public void Run(bool stayInBootloader = false)
    {
        CheckConfiguration();

        SwitchToBootloader();

        // An unrecognised configuration type is first rejected here, after SwitchToBootloader has
        // already changed the device session.
        Delete();

        if (_configuration.ChangeBaudrate)
            ChangeBaudrate();

        if (_configuration.Encrypted)
            PrepareEncryption();

        Download();

        if (_configuration.ChangeBaudrate)
            ResetBaudrate();

        Verify();

        if (!stayInBootloader)
            SwitchToApplication();
    }

    private void Download()
    {
        if (_configuration is FirmwareDownloadConfigurationV2 fdcv2)
        {
            DownloadByAddress(fdcv2);
            return;
        }

        if (_configuration is FirmwareDownloadConfigurationV3 fdcv3)
        {
            DownloadByLogicalBlock(fdcv3);
            return;
        }

        var ex = new InvalidOperationException($"Unknown FirmwareDownloadConfiguration type: {_configuration.GetType()}");
        _logger?.Error(LogLayer.Application, Direction.Internal, "InvalidOperationException", ex);
        throw ex;
    }

    /// <summary>
    /// Fails before any device traffic. A missing file, or Encrypted set with a null Seed, is
    /// logged and throws InvalidOperationException. The file is then read fully into memory.
    /// </summary>
    private void CheckConfiguration()
    {
        if (!File.Exists(_configuration.PathToFirmwareFile))
        {
            var ex = new InvalidOperationException("File " + _configuration.PathToFirmwareFile + " does not exist.");
            _logger?.Error(LogLayer.Application, Direction.Internal, "InvalidOperationException", ex);
            throw ex;
        }

        if (_configuration.Encrypted && _configuration.Seed == null)
        {
            var ex = new InvalidOperationException("Encryption is true but seed is null");
            _logger?.Error(LogLayer.Application, Direction.Internal, "InvalidOperationException", ex);
            throw ex;
        }

        _firmwareBytes = File.ReadAllBytes(_configuration.PathToFirmwareFile);
    }

    private void Delete()
    {
        if (_configuration is FirmwareDownloadConfigurationV2 fdcv2)
        {
            DeleteByAddress(fdcv2);
            return;
        }

        if (_configuration is FirmwareDownloadConfigurationV3 fdcv3)
        {
            DeleteByLogicalBlock(fdcv3);
            return;
        }

        var ex = new InvalidOperationException($"Unknown FirmwareDownloadConfiguration type: {_configuration.GetType()}");
        _logger?.Error(LogLayer.Application, Direction.Internal, "InvalidOperationException", ex);
        throw ex;
    }

    private void DeleteByAddress(FirmwareDownloadConfigurationV2 v2)
    {
        // The payload is DeviceSelector followed by StartAddress and Size, each converted by
        // BigEndianConverter.
        IBitConverter converter = new BigEndianConverter();
        var routineControlData = new List<byte>();
        routineControlData.Add(v2.DeviceSelector);
        routineControlData.AddRange(converter.GetBytes(v2.StartAddress));
        routineControlData.AddRange(converter.GetBytes(v2.Size));

        // Both timeouts are raised to at least 10000 ms for this one request and then put back.
        // Larger values are kept: P2ServerMs 50 becomes 10000, while 20000 stays 20000.
        uint p2Server = _service.P2ServerMs;
        uint requestTimeout = _service.RequestTimeoutMs;
        if (_service.P2ServerMs < 10000) _service.P2ServerMs = 10000;
        if (_service.RequestTimeoutMs < 10000) _service.RequestTimeoutMs = 10000;

        _service.RoutineControl_Start(GetBootloaderAddress(), 0xFF00, routineControlData.ToArray());

        _service.P2ServerMs = p2Server;
        _service.RequestTimeoutMs = requestTimeout;
    }

    /// <summary>
    /// Sends only the one-byte LogicalBlockNumber. Unlike DeleteByAddress, it leaves the service
    /// timeouts unchanged.
    /// </summary>
    private void DeleteByLogicalBlock(FirmwareDownloadConfigurationV3 v3)
    {
        var routineControlData = new List<byte>();
        routineControlData.Add(v3.LogicalBlockNumber);

        _service.RoutineControl_Start(GetBootloaderAddress(), 0xFF00, routineControlData.ToArray());
    }

    private void Verify()
    {
        // Starts routine 0xFF01 with an empty payload at the bootloader address, after the
        // transfer has been exited.
        _service.RoutineControl_Start(GetBootloaderAddress(), 0xFF01, Array.Empty<byte>());
    }

    private void DownloadByAddress(FirmwareDownloadConfigurationV2 v2)
    {
        byte[] firmwareBinary = _firmwareBytes;

        var stopwatch = System.Diagnostics.Stopwatch.StartNew();

        // The value is 1 when Encrypted is set and 0 otherwise, and is passed to RequestDownload.
        byte compressionMethod = (byte)(_configuration.Encrypted ? 1 : 0); //no compression
        // Each TransferData block carries two bytes fewer than the value RequestDownload returns.
        // Example: a 1000-byte image with a returned 258 gives 256-byte blocks. 1000/256 is 3 with
        // remainder 232, so 4 blocks of 256, 256, 256 and 232 bytes are sent.
        uint responseBuffer = _service.RequestDownload(GetBootloaderAddress(), compressionMethod, v2.DeviceSelector, v2.StartAddress, (uint)firmwareBinary.Length) - 2;
        long numberOfDataTransferIterations = firmwareBinary.Length / responseBuffer;
        if (firmwareBinary.Length % responseBuffer != 0)
            ++numberOfDataTransferIterations;

        for (int i = 1; i <= numberOfDataTransferIterations; i++)
        {
            byte[] dataBlock = firmwareBinary.Skip((int)((i - 1) * responseBuffer)).Take((int)responseBuffer).ToArray();

            // The block counter starts at 1 and wraps through the byte cast: block 255 sends 0xFF,
            // 256 sends 0x00 and 257 sends 0x01.
            _service.TransferData_Download(GetBootloaderAddress(), (byte)(i % 0x100), dataBlock);
        }

        _service.RequestTransferExit(GetBootloaderAddress());

        stopwatch.Stop();
        _logger?.Info(LogLayer.Application, Direction.Internal, $"Download {firmwareBinary.Length} bytes: {stopwatch.ElapsedMilliseconds} ms");
    }

    private void DownloadByLogicalBlock(FirmwareDownloadConfigurationV3 v3)
    {
        byte[] firmwareBinary = _firmwareBytes;

        IStopwatch stopwatch = new Utils.Stopwatch();
        stopwatch.Start();

        byte compressionMethod = (byte)(_configuration.Encrypted ? 1 : 0); //no compression
        // Uses the same chunking as DownloadByAddress, with memory address 0. LogicalBlockNumber
        // goes where DownloadByAddress passes DeviceSelector, and every request goes to
        // _targetAddress.
        uint responseBuffer = _service.RequestDownload(_targetAddress, compressionMethod, v3.LogicalBlockNumber, 0, (uint)firmwareBinary.Length) - 2;
        long numberOfDataTransferIterations = firmwareBinary.Length / responseBuffer;
        if (firmwareBinary.Length % responseBuffer != 0)
            ++numberOfDataTransferIterations;

        for (int i = 1; i <= numberOfDataTransferIterations; i++)
        {
            byte[] dataBlock = firmwareBinary.Skip((int)((i - 1) * responseBuffer)).Take((int)responseBuffer).ToArray();
            _service.TransferData_Download(_targetAddress, (byte)(i % 0x100), dataBlock);
        }

        _service.RequestTransferExit(_targetAddress);

        stopwatch.Stop();
        _logger?.Info(LogLayer.Application, Direction.Internal, $"Download {firmwareBinary.Length} bytes: {stopwatch.ElapsedMilliseconds} ms");
    }

    private void SwitchToApplication()
    {
        // Requests the Default session at the bootloader address.
        _service.SessionControl(GetBootloaderAddress(), DiagnosticSession.Default);
    }

    private void PrepareEncryption()
    {
        // Writes the Seed, already checked non-null by CheckConfiguration, to identifier 0x0104
        // before the download starts.
        _service.WriteDataByIdentifier(GetBootloaderAddress(), 0x0104, _configuration.Seed);
    }

    /// <summary>
    /// The device is told first. After a 250 ms pause, the local interface switches to 115200;
    /// ResetBaudrate mirrors this back to 38400.
    /// </summary>
    private void ChangeBaudrate()
    {
        // Switch to bootloader baud rate
        _service.LinkControl_Verify(_targetAddress, 0x05);
        _service.LinkControl_Transition_Functional();
        Thread.Sleep(250);
        _service.CommunicationInterface.ChangeBaudrate(115200);
    }

    private void ResetBaudrate()
    {
        // Switch back to baud rate
        _service.LinkControl_Verify(_targetAddress, 0x03);
        _service.LinkControl_Transition_Functional();
        Thread.Sleep(250);
        _service.CommunicationInterface.ChangeBaudrate(38400);
    }

    private void SwitchToBootloader()
    {
        // Reads the session at the target address and requests Programming only when the device is
        // not already in it.
        if (ReadActiveSession() != DiagnosticSession.Programming)
        {
            _service.SessionControl(_targetAddress, DiagnosticSession.Programming);
        }

        Thread.Sleep(500); // Wait after switching to boot loader.

        var sw = new Stopwatch();
        sw.Start();
        // Polls the session at the bootloader address with no pause until it reads Programming or
        // 2 seconds pass. Read failures are logged as warnings and retried. Running out of time
        // ends the method without an exception.
        while (sw.ElapsedMilliseconds < 2000) // Try to change session for 2 second.
            try
            {
                if (ReadActiveSessionBootloader() == DiagnosticSession.Programming)
                    break;
            }
            catch (Exception ex)
            {
                _logger?.Warning(LogLayer.Application, Direction.Internal, "Could not switch to boot loader/ programming session.", ex);
            }
    }

    /// <summary>
    /// Every request after the session switch uses this address. A V2 configuration with a nonzero
    /// BootloaderAddress redirects requests there (CreateFromFolder sets 0xFC). Otherwise the
    /// target address is used, including for every V3 configuration.
    /// </summary>
    private ushort GetBootloaderAddress()
    {
        if (_configuration is FirmwareDownloadConfigurationV2 v2 && v2.BootloaderAddress != 0)
            return v2.BootloaderAddress;
        else
            return _targetAddress;
    }

    private DiagnosticSession ReadActiveSession()
    {
        // Takes the first byte of identifier 0xF186 as the session value. An empty response array
        // throws IndexOutOfRangeException.
        return (DiagnosticSession)_service.ReadDataByIdentifier(_targetAddress, 0xF186)[0];
    }

    private DiagnosticSession ReadActiveSessionBootloader()
    {
        return (DiagnosticSession)_service.ReadDataByIdentifier(GetBootloaderAddress(), 0xF186)[0];
    }
}
