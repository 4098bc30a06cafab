using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Ralrarex.Common.App;

namespace Ralrarex.Common.Devices
{
    /// <summary>
    /// Updates a device's firmware through the update handler and the update checker that a plugin
    /// registers for it.
    /// </summary>
    public class FirmwareUpdateManager : IFirmwareUpdateManager, IStartableComponent
    {
        private readonly IEnumerable<IFirmwareUpdateChecker> _checkers;
        private readonly IEnumerable<IFirmwareUpdateHandler> _handlers;

        public FirmwareUpdateManager(IEnumerable<IFirmwareUpdateHandler> handlers, IEnumerable<IFirmwareUpdateChecker> checkers)
        {
            _handlers = handlers;
            _checkers = checkers;
        }

        /// <summary>
        /// Nothing to start: made at start, it makes the handlers, which hear of a failed update
        /// from then on.
        /// </summary>
        public Task Start()
        {
            return Task.CompletedTask;
        }

        public bool IsDeviceUpdateable(IDevice device)
        {
            return GetHandler(device) != null;
        }

        /// <summary>
        /// Null when no checker knows the device.
        /// </summary>
        public FirmwareUpdateInfo CheckForFirmwareUpdate(IDevice device)
        {
            var checker = _checkers.FirstOrDefault(c => c.CanUpdate(device));
            return checker == null ? null : Task.Run(() => checker.IsUpdateAvailable(device)).GetAwaiter().GetResult();
        }

        /// <summary>
        /// The handler's file requester asks for the file; no file chosen, no update.
        /// </summary>
        public async Task UpdateFirmwareManual(IDevice device)
        {
            var handler = GetHandler(device) ?? throw new InvalidOperationException("The firmware of this device cannot be updated.");
            var requester = handler.UpdateFileRequester ?? throw new InvalidOperationException("No firmware file can be chosen for this device.");
            var file = requester.RequestFile();
            if (file != null)
            {
                await handler.Update(device, file.FullName);
            }
        }

        /// <summary>
        /// Updates to the newest firmware the checker found; nothing when none is newer.
        /// </summary>
        public async Task UpdateFirmwareAutomatic(IDevice device)
        {
            var update = CheckForFirmwareUpdate(device);
            if (update is { UpdateAvailable: true })
            {
                var handler = GetHandler(device) ?? throw new InvalidOperationException("The firmware of this device cannot be updated.");
                await handler.Update(device, update.File);
            }
        }

        private IFirmwareUpdateHandler GetHandler(IDevice device)
        {
            return _handlers.FirstOrDefault(h => h.CanUpdate(device));
        }
    }
}
