using System;
using System.Threading.Tasks;
using Lorsavo.FirmwareUpdate.FirmwareUpdateLibrary.UpdateProcess;

namespace Lorsavo.FirmwareUpdate.FirmwareUpdateLibrary;

/// <summary>
/// Entry point for a firmware update. Validates the update file, picks how the device enters its
/// bootloader, then runs the update on a thread-pool thread.
/// </summary>
public static class Update
{
    /// <summary>
    ///     Executes a device firmware update.
    /// </summary>
    /// <param name="updateFilePath">The path to the update file.</param>
    /// <param name="adapter">The communication adapter used to transmit and receive SDL messages via a physical communication interface.</param>
    /// <param name="securityAccessHandler">
    ///     An object that handles the security access request.
    ///     Set to null if the update process should not handle a target device whose server is authenticated against the
    ///     updater.
    /// </param>
    /// <returns>Returns an object encapsulating several update details.</returns>
    /// <exception cref="ArgumentNullException">The 'update file path' is 'null' or represents an empty string.</exception>
    /// <exception cref="ArgumentException">The update file doesn't exist.</exception>
    public static async Task<UpdateResult> Run(string updateFilePath, IAdapter adapter,
        ISecurityAccessHandler securityAccessHandler = null)
    {
        // Only null and empty are rejected here; a whitespace path falls through to the existence
        // check and fails there as ArgumentException.
        if (string.IsNullOrEmpty(updateFilePath))
        {
            throw new ArgumentNullException("updateFilePath");
        }

        if (System.IO.File.Exists(updateFilePath) == false)
        {
            throw new ArgumentException("The file \"" + updateFilePath + "\" doesn't exists.");
        }

        ServiceLayerFactory serviceLayerFactory = new ServiceLayerFactory(adapter);
        UpdateServices updateServices = new UpdateServices(serviceLayerFactory);

        // The strategy must be chosen before the runner is built, because it is assigned in the
        // runner's initializer.
        UpdateProcess.IBootLoaderEntryStrategy updateStrategy =
            GetUpdateEntryStrategy(adapter, serviceLayerFactory);

        UpdateRunner updateRunner = new UpdateRunner(updateServices, serviceLayerFactory)
        {
            Options =
            {
                UseDefaultBaudrate = true,
                SkipApplication = false
            },
            SecurityAccessHandler = securityAccessHandler,
            BootLoaderEntryStrategy = updateStrategy
        };
        // Stays null if RunUpdate throws; the exception then propagates and nothing is returned.
        UpdateResult result = null;
        try
        {
            // RunUpdate is synchronous, so it is moved off the caller's thread to keep the await
            // from blocking it.
            await Task.Run(() => result = updateRunner.RunUpdate(updateFilePath));
        }
        finally
        {
            // Disconnect runs before the factory is disposed, so the services can still reach
            // their layers while closing. Both run whether the update succeeds or fails.
            updateServices.Disconnect();
            serviceLayerFactory.Dispose();
        }

        return result;
    }

    private static IBootLoaderEntryStrategy GetUpdateEntryStrategy(IAdapter adapter, ServiceLayerFactory serviceLayerFactory)
    {

        // Adapters that can power-cycle the device use the rescue pattern. All others ask the
        // running firmware to switch sessions.
        if (adapter is IPowerCycle)
        {
            return new RescuePatternEntryStrategy(adapter);
        }

        return new SessionChangeBootloaderEntryStrategy(adapter, serviceLayerFactory, 1);
    }
}
