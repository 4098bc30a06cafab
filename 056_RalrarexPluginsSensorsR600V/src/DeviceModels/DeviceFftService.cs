/*
 * Runs FFT tracing for an assigned sensor. AssignDevice builds an FFTHandler from four device
 * variables and the device's signals, wraps it in a FftTraceHandler, and exposes the handler's
 * point-array signals. StartTrace and StopTrace drive that trace handler. StopTrace then saves the
 * data and posts either a warning or an info notice that can open the logging folder. AssignDevice
 * must have run with a J1939 device before StartTrace or StopTrace, because both use the trace
 * handler directly.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Services.Builders;
using System.Windows;
using Ralrarex.Common.Signals;
using Ralrarex.Common.Devices.Variables;
using Ralrarex.Common.Devices;
using Ralrarex.Common.J1939.Device.Interfaces;
using Ralrarex.Common.Configuration;
using Ralrarex.Common.Tracing;
using Ralrarex.Common.Notifications;
using Ralrarex.Common.Utils;

namespace Ralrarex.Plugins.Sensors.R600V.DeviceModels;

public class DeviceFftService : IDeviceFftService
{
    private readonly INotificationService _notificationService;
    private readonly IPathConfiguration _pathConfiguration;
    private readonly ITraceManager _traceManager;
    private FFTHandler _fftHandler;
    private FftTraceHandler _fftTraceHandler;

    public DeviceFftService(ITraceManager traceManager, IPathConfiguration pathConfiguration, INotificationService notificationService)
    {
        _traceManager = traceManager;
        _pathConfiguration = pathConfiguration;
        _notificationService = notificationService;
    }

    public event EventHandler? Disposed;
    public string? Title { get; set; }
    public string? TitleToolTip { get; set; }
    public bool IsDeviceAssigned { get; private set; }
    public IEnumerable<ISignal<Point[]>>? Signals { get; private set; }
    /// <summary>
    /// Reads false while no trace handler has been created yet.
    /// </summary>
    public bool TraceRunning => _fftTraceHandler?.TraceRunning == true;

    public void UnAssignDevice()
    {
        // Only clears the flag; the handlers and Signals stay, so a later trace still works on the
        // previously assigned device.
        IsDeviceAssigned = false;
    }

    /// <summary>
    /// Only an IJ1939Device creates the handlers and signals. For any other sensor, the handlers
    /// and Signals stay as they were, so tracing needs an earlier J1939 assignment.
    /// </summary>
    public void AssignDevice(ISensor sensor)
    {
        if (sensor is IJ1939Device device)
        {
            var signalIN1Counter = device.GetVariable<ISensorVariable<long?>>(516101);
            var fftPacketsReceived = device.GetVariable<ISensorVariable<ulong?>>(517056);
            var fftCorruptPackets = device.GetVariable<ISensorVariable<ulong?>>(517200);
            var speed = device.GetVariable<ISensorVariable<long?>>(517201);
            // The four variables are fetched by numeric ID and passed with every device signal.
            _fftHandler = new FFTHandler(signalIN1Counter, fftPacketsReceived, fftCorruptPackets, speed, device.GetSignals());
            // Built over the new FFT handler so the trace records the same data that Signals
            // exposes.
            _fftTraceHandler = new FftTraceHandler(device, _fftHandler, _traceManager, _pathConfiguration);

            //Filter out only the point signals
            Signals = _fftHandler.GetSignals().ToArray().OfType<ISignal<Point[]>>();
        }
    }

    public void Dispose()
    {
        _fftTraceHandler?.Dispose();
        // Raised after the trace handler is released, and raised even when no device was ever
        // assigned.
        Disposed?.Invoke(this, EventArgs.Empty);
    }

    public void StartTrace()
    {
        _fftTraceHandler.Start();
    }

    public void StopTrace()
    {
        _fftTraceHandler.Stop();

        // When SaveData reports false, the early return makes the open-folder notice appear only
        // after a successful save.
        if (!_fftTraceHandler.SaveData())
        {
            _notificationService.NotifyWarning("Data logging failed", $"Did not receive any data to log. Make sure all parameters are set correctly and that FFT data is received.", new DisplayOptions(DisplayDuration.For5Seconds), null);
            return;
        }

        // The lambda reads LoggingDataPath when the action is clicked, not when the notice is
        // posted.
        _notificationService.NotifyInfo("FFT logging data stored", $"Logged FFT data was stored.\nClick to open the folder.", new DisplayOptions(DisplayDuration.For30Seconds), new NotificationAction(() => { SystemApps.OpenInWindowsExplorer(_fftTraceHandler.LoggingDataPath); }, "Open"));
    }

    public static IDeviceServiceBuilder GetBuilder()
    {
        // Registers this service under the title "FFT".
        return new DeviceServiceBuilder<IDeviceFftService>() { Title = "FFT" };
    }
}
