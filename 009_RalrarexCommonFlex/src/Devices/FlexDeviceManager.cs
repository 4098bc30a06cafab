/*
 * Connects and disconnects flex devices through their IFlexMaster, reporting progress and errors
 * through the notification service, and remembers which master each connected sensor came from.
 * ConnectDevice runs Connect, which records the sensor-to-master pair and subscribes to the
 * master's offline event. DisconnectDevice and the offline handler later remove that pair. The
 * protected dictionary is the only shared state, and subclasses can override ConnectDevice while
 * reusing Connect and CleanUpOnException.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Logging;
using Ralrarex.Common.Notifications;
using Ralrarex.Common.Services.BackgroundTasks;

namespace Ralrarex.Common.Flex.Devices;

/// <summary>
/// FlexDeviceManager
/// </summary>
public class FlexDeviceManager : IFlexDeviceManager
{
    private static readonly ILogger Logger = Logger<FlexDeviceManager>.Create();
    private readonly INotificationService _notificationService;
    /// <summary>
    /// Keys are the sensors returned by ConnectFlexDevice, and lookups depend on the sensor's
    /// equality.
    /// </summary>
    protected readonly Dictionary<IFlexSensor, IFlexMaster> _sensorMasterDictionary = new();

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="notificationService">The notification service.</param>
    public FlexDeviceManager(INotificationService notificationService)
    {
        _notificationService = notificationService;
    }

    /// <inheritdoc />
    public virtual async Task<bool> ConnectDevice(
        IFlexMaster flexMaster,
        IEnumerable<FlexDescription> deviceDescriptions,
        bool silent = false)
    {
        // This method never throws. Any failure in Connect is reported unless silent is set, a
        // disconnect is attempted, and the method returns false.
        try
        {
            await Connect(flexMaster, deviceDescriptions);
            return true;
        }
        catch (Exception ex)
        {
            if (!silent)
            {
                // The message depends on the master's state after the failure, so an offline
                // master gets the "does not respond" text.
                if (flexMaster.State == DeviceState.Offline)
                {
                    _notificationService.NotifyError(
                        "Error while connecting to device.",
                        "The specified device " + flexMaster.Identity.Name
                                                + " is offline and does not respond.");
                }
                else
                {
                    _notificationService.NotifyError(
                        "Error while connecting to device.",
                        "The specified device could not be found.\n" + ex.Message);
                }
            }

            // Cleanup errors are only logged, so they can neither hide the original failure nor
            // escape this method.
            try
            {
                await CleanUpOnException(flexMaster);
            }
            catch (Exception cleanupEx)
            {
                Logger.Warning(cleanupEx, $"Error disconnecting flex master {flexMaster} after a failed connect");
            }

            Logger.Warning(ex, $"Error connecting to flex master {flexMaster}");
        }

        return false;
    }

    /// <inheritdoc />
    public IFlexMaster GetConnectedFlexMaster(IFlexSensor sensor)
    {
        return _sensorMasterDictionary.TryGetValue(sensor, out var flexMaster) ? flexMaster : null;
    }

    /// <inheritdoc />
    public async Task<bool> DisconnectDevice(IFlexSensor sensor)
    {
        // Only sensors connected through this manager can be disconnected here; any other sensor
        // returns false without touching a master.
        if (!_sensorMasterDictionary.TryGetValue(sensor, out var flexMaster))
        {
            return false;
        }

        try
        {
            var pr = new StringProgress();
            var disconnectTask = flexMaster.DisconnectFlexDevice();
            _notificationService.Notify(disconnectTask,
                new TaskOptions("Disconnecting device...", sensor.Name ?? "", pr),
                new DisplayOptions(false, DisplayDuration.For30Seconds));

            await disconnectTask;
            // The pair is removed only after the disconnect completes, so on failure it stays and
            // a retry finds the same master. Dictionary.Remove does nothing if the offline handler
            // has already removed the entry.
            _sensorMasterDictionary.Remove(sensor);
            return true;
        }
        catch (Exception ex)
        {
            _notificationService.NotifyError(
                "Error while disconnecting the device.",
                "The device " + sensor.Identity.Name +
                " couldn't disconnected successfully.\nError Message: " + ex.Message);
        }

        return false;
    }

    /// <summary>
    /// CleanUp in case of an exception.
    /// </summary>
    /// <param name="flexMaster">The <see cref="IFlexMaster"/></param>
    protected async Task CleanUpOnException(IFlexMaster flexMaster)
    {
        await flexMaster.DisconnectFlexDevice();
    }

    /// <summary>
    /// Connects a assigned device to the server.
    /// </summary>
    /// <param name="flexMaster">The <see cref="IFlexMaster"/></param>
    /// <param name="deviceDescription">The <see cref="FlexDescription"/> items</param>
    protected async Task Connect(IFlexMaster flexMaster, IEnumerable<FlexDescription> deviceDescription)
    {
        var pr = new StringProgress();
        var connectTask = flexMaster.ConnectFlexDevice(deviceDescription);
        _notificationService.Notify(connectTask,
            new TaskOptions("Connecting device...", "This may take up to 10 seconds.", pr),
            new DisplayOptions(false, DisplayDuration.For30Seconds));
        var sensor = await connectTask;

        // TryAdd leaves an existing entry unchanged, so reconnecting an already mapped sensor
        // keeps its first master.
        _sensorMasterDictionary.TryAdd(sensor, flexMaster);
        // Removing before adding leaves one subscription of this handler per master, even when the
        // same master connects again.
        flexMaster.DeviceOfflineDetected -= FlexMasterOnDeviceOfflineDetected;
        flexMaster.DeviceOfflineDetected += FlexMasterOnDeviceOfflineDetected;
    }

    /// <summary>
    /// Notifies on every offline event, even for sensors not in the dictionary.
    /// DeviceDisconnectedEventArgs, a subclass, gets a success message, and any other args get a
    /// warning.
    /// </summary>
    protected void FlexMasterOnDeviceOfflineDetected(object sender, DeviceOfflineDetectedEventArgs e)
    {
        if (e is DeviceDisconnectedEventArgs)
        {
            _notificationService.NotifySuccess(
                "Device disconnected",
                $"Device {e.FlexSensor.Name} with id {e.FlexSensor.Id} was successfully disconnected.",
                new DisplayOptions(DisplayDuration.For10Seconds));
        }
        else
        {
            _notificationService.NotifyWarning(
                "Device removed",
                $"Device {e.FlexSensor.Name} with id {e.FlexSensor.Id} was removed because it did not respond.",
                new DisplayOptions(DisplayDuration.For10Seconds));
        }

        if (!_sensorMasterDictionary.TryGetValue(e.FlexSensor, out var flexMaster))
        {
            return;
        }

        if (flexMaster != null)
        {
            // Unsubscribing stops all further offline events from this master, including events
            // for other sensors it may have connected.
            flexMaster.DeviceOfflineDetected -= FlexMasterOnDeviceOfflineDetected;
        }

        _sensorMasterDictionary.Remove(e.FlexSensor);
    }
}
