/*
 * StartObserving subscribes to received PDUs and the timer, then sends a first request; the
 * receive handler and the timer handler share only the answered flag. Dispose undoes the
 * subscriptions and disposes the timer.
 */
using Ralrarex.Common.Devices.Can;
using Ralrarex.Common.J1939.Device.Interfaces;
using Ralrarex.Common.J1939.Protocol;
using Ralrarex.Common.J1939.Protocol.Transport;
using Ralrarex.Common.Utils;
using ITimer = Ralrarex.Common.Utils.ITimer;

namespace Ralrarex.Common.J1939.Device;

/// <summary>
/// Watches one device: each timer interval it asks the device for its address claim, and when
/// nothing came from the device's address during the whole interval before, it reports the device
/// offline.
/// </summary>
public class J1939DeviceObserver : ICanDeviceObserver<J1939DeviceOfflineDetectedEventArgs>
{
    private const uint AddressClaimPgn = 0xEE00;
    private readonly IJ1939Device _device;
    private readonly ITimer _timer;
    private readonly ITransportLayer _transportLayer;
    /// <summary>
    /// Set by the receive handler and read and cleared by the timer handler; volatile so each
    /// handler sees the other's writes.
    /// </summary>
    private volatile bool _answered;

    public J1939DeviceObserver(IJ1939Device device, ITransportLayer transportLayer, ITimer timer)
    {
        _device = device;
        _transportLayer = transportLayer;
        _timer = timer;
    }

    public event EventHandler<J1939DeviceOfflineDetectedEventArgs> DeviceOfflineDetected;

    public bool ObservationEnabled { get; set; } = true;

    public void StartObserving()
    {
        // Starting as answered keeps the first tick from reporting the device offline.
        _answered = true;
        _transportLayer.PduReceived += TransportLayer_PduReceived;
        _timer.Elapsed += Timer_Elapsed;
        RequestAddressClaim();
        _timer.Start();
    }

    public void Dispose()
    {
        _timer.Stop();
        _timer.Elapsed -= Timer_Elapsed;
        _transportLayer.PduReceived -= TransportLayer_PduReceived;
        _timer.Dispose();
    }

    private void TransportLayer_PduReceived(object sender, PduReceivedEventArgs e)
    {
        // Any frame from the device's address counts as an answer, not only its address claim.
        if (e.Pdu.SourceAddress == _device.Configuration.Address)
        {
            _answered = true;
        }
    }

    private void Timer_Elapsed(object sender, ElapsedEventArgs e)
    {
        // After a report the flag stays false and no request goes out, so each later tick reports
        // again until a frame arrives.
        if (!_answered && ObservationEnabled)
        {
            DeviceOfflineDetected?.Invoke(this, new J1939DeviceOfflineDetectedEventArgs(_device));
            return;
        }

        _answered = false;
        RequestAddressClaim();
    }

    private void RequestAddressClaim()
    {
        // A Request (PDU format 0xEA) sent to the device's address from source 0 with priority 6.
        var id = Id.CreateId(0xEA, _device.Configuration.Address, 0, 6, 0, 0);
        // The requested PGN is sent least significant byte first, so 0xEE00 gives the bytes 0x00,
        // 0xEE, 0x00.
        _transportLayer.Transmit(id, new[] { (byte)(AddressClaimPgn & 0xFF), (byte)((AddressClaimPgn >> 8) & 0xFF), (byte)(AddressClaimPgn >> 16) });
    }
}
