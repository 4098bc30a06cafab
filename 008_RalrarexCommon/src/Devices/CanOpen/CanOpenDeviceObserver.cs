/*
 * Reports a device offline when a whole timer interval passes without a heartbeat from its NMT
 * service. Each tick checks the flag that heartbeats set and then clears it; since the flag starts
 * true, the first tick after StartObserving never reports. After a report it stays silent until
 * the next heartbeat. While ObservationEnabled is false, ticks still clear the flag but report
 * nothing. Dispose stops the timer and unhooks both handlers before disposing the timer.
 */
using System;
using Ralrarex.Common.Devices.Can;
using Ralrarex.Common.Utils;
using ITimer = Ralrarex.Common.Utils.ITimer;

namespace Ralrarex.Common.Devices.CanOpen;

/// <summary>
/// Watches a device's heartbeat: when no heartbeat came during a whole timer interval, it reports
/// the device offline (once, until a heartbeat comes again).
/// </summary>
public class CanOpenDeviceObserver : ICanDeviceObserver<CanOpenDeviceOfflineDetectedEventArgs>
{
    private readonly ICanOpenDevice _device;
    private readonly ITimer _timer;
    private volatile bool _heartBeatSeen = true;
    private bool _reported;

    public CanOpenDeviceObserver(ICanOpenDevice device, ITimer timer)
    {
        _device = device;
        _timer = timer;
    }

    public event EventHandler<CanOpenDeviceOfflineDetectedEventArgs> DeviceOfflineDetected;

    public bool ObservationEnabled { get; set; } = true;

    public void StartObserving()
    {
        _device.NmtService.HeartBeatReceived += NmtService_HeartBeatReceived;
        _timer.Elapsed += Timer_Elapsed;
        _timer.Start();
    }

    public void Dispose()
    {
        _timer.Stop();
        _timer.Elapsed -= Timer_Elapsed;
        _device.NmtService.HeartBeatReceived -= NmtService_HeartBeatReceived;
        _timer.Dispose();
    }

    private void NmtService_HeartBeatReceived(object sender, HeartBeatReceivedEventArgs e)
    {
        _heartBeatSeen = true;
        _reported = false;
    }

    private void Timer_Elapsed(object sender, ElapsedEventArgs e)
    {
        if (!_heartBeatSeen && ObservationEnabled && !_reported)
        {
            _reported = true;
            DeviceOfflineDetected?.Invoke(this, new CanOpenDeviceOfflineDetectedEventArgs(_device));
        }

        _heartBeatSeen = false;
    }
}
