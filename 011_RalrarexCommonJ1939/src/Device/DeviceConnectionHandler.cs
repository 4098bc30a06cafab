/*
 * Collects connect and disconnect requests for devices, each identified by a 64-bit name and a bus
 * address, and hands them out in batches. Requests may come from other threads, so both lists are
 * read and changed under _lock. Every dequeue returns only the newest request per device name and
 * removes all requests for that name. Connect batches are held back until one second has passed
 * without a new connect request, so the claims sent during a bus join settle first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralrarex.Common.Logging;
using Ralrarex.Common.Utils;

namespace Ralrarex.Common.J1939.Device;

public class DeviceConnectionHandler
{
    private static readonly ILogger Logger = Logging.Logger<DeviceConnectionHandler>.Create();
    private readonly List<DeviceJob> _devicesToConnect = [];
    private readonly List<DeviceJob> _devicesToDisconnect = [];
    private readonly object _lock = new();
    /// <summary>
    /// Starts at construction time, so no connect batch is released during the first second.
    /// </summary>
    private DateTime _lastAddressClaim = DateTime.Now;

    public void RequestDeviceDisconnect(ulong deviceName, byte address)
    {
        lock (_lock)
        {
            Logger.Debug(
                $"RequestDeviceDisconnect: {deviceName:X8} {address:X2} ");

            // A disconnect for the same name and address pair is queued only once; connect
            // requests are not de-duplicated here.
            if (_devicesToDisconnect.FirstOrDefault(job => job.Address == address && job.DeviceName == deviceName)
                is null)
            {
                _devicesToDisconnect.Add(new DeviceJob(address, deviceName, DateTime.Now));
            }
        }
    }

    public void RequestDeviceConnect(ulong deviceName, byte address)
    {
        // Each connect request restarts the one-second quiet window checked in
        // DequeueDevicesToConnect.
        _lastAddressClaim = DateTime.Now;

        lock (_lock)
        {
            Logger.Debug(
                $"RequestDeviceConnect: {deviceName:X8} {address:X2} ");
            _devicesToConnect.Add(new DeviceJob(address, deviceName, DateTime.Now));
        }
    }

    public IEnumerable<DeviceJob> DequeueDevicesToDisconnect()
    {
        lock (_lock)
        {
            // Example: name A queued at address 0x80 and later at 0x81 returns only the 0x81 job,
            // and both entries are removed.
            var devices = _devicesToDisconnect.OrderBy(d => d.DeviceName)
                .GroupBy(a => a.DeviceName)
                .Select(group => group.OrderByDescending(claim => claim.TimeStamp))
                .Select(device => device.First()).ToList();

            foreach (var device in devices)
            {
                Logger.Debug($"return disconnect: {device.DeviceName:X8} {device.Address:X2} ");
                _devicesToDisconnect.RemoveAll(claim => claim.DeviceName == device.DeviceName);
            }

            return devices;
        }
    }

    public IEnumerable<DeviceJob> DequeueDevicesToConnect()
    {
        //We need a time to get all claims that occurs at the same time during initial bus join
        if (DateTime.Now.Subtract(_lastAddressClaim).TotalMilliseconds < 1000)
        {
            return [];
        }

        if (_devicesToConnect.None())
        {
            return [];
        }

        lock (_lock)
        {
            // Only process the most recent timestamp for each device
            // All other entries will also be removed
            var devices = _devicesToConnect.OrderBy(d => d.DeviceName)
                .GroupBy(a => a.DeviceName)
                .Select(group => group.OrderByDescending(claim => claim.TimeStamp))
                .Select(device => device.First()).ToList();

            foreach (var device in devices)
            {
                Logger.Debug($"return connect: {device.DeviceName:X8} {device.Address:X2} ");
                _devicesToConnect.RemoveAll(claim => claim.DeviceName == device.DeviceName);
            }

            return devices;
        }
    }
}
