/*
 * Turns the chosen physical layer into a configured diagnostic client that talks through one
 * shared adapter. Callers fill in the settings object, and it is read at call time. Setup hands
 * its physical layer to the adapter once, and Build reads it again to pick the matching serial
 * transport. Every client built gets its serial port from the same adapter, so Close and Dispose
 * here act on the port source for all of them.
 */
using Lorsavo.Common;
using Lorsavo.Common.IO.SerialPorts;
using Lorsavo.Sdl.SdlClientLibrary;
using Lorsavo.Sdl.SdlClientLibrary.Uds;
using Lorsavo.FirmwareUpdate.FirmwareUpdateLibrary.UpdateFormat;
using Lorsavo.FirmwareUpdate.FirmwareUpdateLibrary;
using Lorsavo.Common.Logging.Communication;


namespace Lorsavo.FirmwareUpdate.FirmwareUpdateLibrary.UpdateProcess; 

public class ServiceLayerFactory : IDisposable
{
    private readonly IAdapter _adapter;
    public ServiceLayerSettings ServiceLayerSettings => _serviceLayerSettings;
    private readonly ServiceLayerSettings _serviceLayerSettings = new ServiceLayerSettings();
    /// <summary>
    /// Set after the first successful adapter setup, so later Setup calls do nothing even if
    /// PhysicalLayer has changed since then.
    /// </summary>
    private bool _setupCalled;
    public ServiceLayerFactory(IAdapter adapter)
    {
        _adapter = adapter;
    }

    public void Setup()
    {
        if (_setupCalled) return;
        _adapter.Setup(this.ServiceLayerSettings.PhysicalLayer);
        _setupCalled = true;
    }

    public IServiceLayer Build()
    {


        PhysicalLayer physicalLayer = ServiceLayerSettings.PhysicalLayer;
        TransportProtocol transportProtocol = ServiceLayerSettings.TransportProtocol;
        // Only the physical layer picks the branch; the transport protocol read above does not
        // affect which builder chain runs.
        switch (physicalLayer)
        {
            case PhysicalLayer.Uart:
                // The port factory ignores both of its arguments and asks the adapter for its
                // serial port each time the builder calls it.
                return SdlClientBuilder.Create()
                    .WithCustomSerialPortImplementation((_, _) => _adapter.GetSerialPort())
                    .WithOwnAddress(0xF0)
                    .WithUartTp20(string.Empty)
                    .WithRequestTimeout(1000)
                    .WithP2ServerMax(1000)
                    .AutoReOpenSerialPort()
                    .WithFullLogging()
                    .LogToConsole()
                    .LogToCallback(_serviceLayerSettings.LogCallback)
                    .Build();
            // Unlike the Uart branch, this chain sets no request timeout or P2 server maximum, so
            // the builder's own values apply.
            case PhysicalLayer.Kwp:
                return SdlClientBuilder.Create()
                    .WithCustomSerialPortImplementation((_, _) => _adapter.GetSerialPort())
                    .WithOwnAddress(0xF0)
                    .WithUartKLine(string.Empty)
                    .AutoReOpenSerialPort()
                    .WithFullLogging()
                    .LogToConsole()
                    .LogToCallback(_serviceLayerSettings.LogCallback)
                    .Build();
            default:
                // Any other enum value, including an undefined cast, ends here, so Build fails
                // before any client or port is touched.
                throw new ArgumentOutOfRangeException();
        }
    }

    public void Close()
    {
        _adapter.Close();
    }

    public void Dispose()
    {
        // Disposing the factory disposes the adapter it was given, so the factory effectively owns
        // that adapter.
        _adapter.Dispose();
    }
}

/// <summary>
/// A mutable bag read by the factory whenever Setup or Build runs; the log callback may stay null.
/// </summary>
public class ServiceLayerSettings
{
    public PhysicalLayer PhysicalLayer
    {
        get => _physicalLayer;
        set => _physicalLayer = value;
    }
    public TransportProtocol TransportProtocol
    {
        get => _transportProtocol;
        set => _transportProtocol = value;
    }

    public Action<LogEntry>? LogCallback
    {
        get => _logCallback;
        set => _logCallback = value;
    }

    private PhysicalLayer _physicalLayer;
    private TransportProtocol _transportProtocol;
    private Action<LogEntry>? _logCallback;
}
