/*
 * Runs the firmware update for the USB master and recovers from updates that were interrupted. An
 * update goes through three steps: switch the master into DFU mode over SMI, flash the file with
 * the external dfu tool, then wait for the COM port to come back. Before flashing, the pending
 * update is written to configuration, so a crash or power loss leaves a WasNotFinished record.
 * When the factory publishes CheckForFailedFirmwareUpdateDeviceEvent, the handler looks for that
 * record and for a device already in DFU mode, asks the user, and restarts the update with the DFU
 * activation skipped.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Lorsavo.Common.Utils.SerialPort;
using Ralrarex.Common.Configuration;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.Notifications;
using Ralrarex.Common.PluginInterfaces.IoLinkMaster;
using Ralrarex.Common.Services.BackgroundTasks;
using Lorsavo.Smi.SmiClientLibrary.Application;
using Ralrarex.Visuals.Utils;
using Ralrarex.Common.Logging;
using Ralrarex.Visuals.Dialogs;
using Ralrarex.Visuals.UserControls.ViewModels;
using Caliburn.Micro;

namespace Ralrarex.Plugins.IoLinkMasters.Lorsavo
{
    /// <summary>
    /// Shares _alreadyInDfuMode and _updateProcessLogger across the update steps, so two updates
    /// must not run at the same time on one instance.
    /// </summary>
    public class FirmwareUpdateHandler : FirmwareUpdateHandlerBase
    {
        /// <summary>
        /// Negative process exit code compared against the dfu tool's exit code.
        /// </summary>
        private const int FailedToLoadDll = -1073741515;
        /// <summary>
        /// Prefix that is stripped from tool output lines before they are shown as progress.
        /// </summary>
        private const string Target00String = "Target 00: ";

        /// <summary>
        /// Format item {0} receives the COM port name from GetConfirmationDialogText.
        /// </summary>
        private const string BaseDialogMessage =
            "The IO-Link master connected to {0} will be disconnected to run the firmware update. Please make sure that\n • no device is connected to the master and\n • the master is not physically disconnected during the update process.\nAfter the update process, the connection will be re-established.";

        /// <summary>
        /// Loaded once in the constructor and changed in place; each change is written back through
        /// SetConfig.
        /// </summary>
        private readonly PreviousFirmwareUpdateInfo _previousFirmwareUpdateInfo;
        /// <summary>
        /// When true, UpdateFirmwareInternal skips ActivateDfuMode because the device is already in
        /// update mode.
        /// </summary>
        private bool _alreadyInDfuMode;
        /// <summary>
        /// Collects the dfu tool's output from the last flash so that it can be logged if the
        /// update fails.
        /// </summary>
        private readonly StringBuilder _updateProcessLogger = new StringBuilder();

        public FirmwareUpdateHandler(IEventAggregator eventAggregator, IConfigurationService configurationService,
            INotificationService notificationService, IDeviceManager deviceManager,
            IEnumerable<IDeviceFactory> deviceFactories, IWindowManager windowManager, IItemSelectorNavigator navigator)
            : base(
                eventAggregator, configurationService, notificationService, deviceManager, deviceFactories, windowManager, navigator)
        {
            _previousFirmwareUpdateInfo = _configurationService.GetConfig<PreviousFirmwareUpdateInfo>();
            UpdateFileRequester = new UpdateFileRequester();
            // Subscribing makes HandleAsync receive the failed-update events that DeviceFactory
            // publishes.
            eventAggregator.SubscribeOnBackgroundThread(this);
            _factoryDeviceName = Plugin.StaticPluginUniqueName;
            _staticPluginUniqueName = Plugin.StaticPluginUniqueName;
        }

        public override bool CanUpdate(IDevice device)
        {
            if (device?.Identity == null)
            {
                return false;
            }

            return (device as IIoLinkMaster)?.MasterInfo.Name == Plugin.StaticPluginUniqueName;
        }

        public override async Task HandleAsync(CheckForFailedFirmwareUpdateDeviceEvent message,
            CancellationToken cancellationToken)
        {
            await Handle(message);
        }

        public async Task Handle(CheckForFailedFirmwareUpdateDeviceEvent message)
        {
            // Events for other master plugins are ignored.
            if (message.DeviceName == Plugin.StaticPluginUniqueName)
            {
                await CheckForFailedUpdateDevice();
            }
        }

        protected override string GetConfirmationDialogText(IConnectable connectable)
        {
            // Throws InvalidCastException if the connectable does not use USB COM port parameters.
            var udpSocketParameters = (UsbComPortParameters)connectable.ConnectionParameters;
            return string.Format(BaseDialogMessage, udpSocketParameters.ComPort);
        }

        protected override bool CheckPrerequisites(IDevice device)
        {
            // A normal update always starts by activating DFU mode, so the flag from an earlier
            // recovery is cleared here.
            _alreadyInDfuMode = false;
            if (!(device is IIoLinkMaster handheld))
            {
                return false;
            }

            if (handheld.MasterInfo.Name != Plugin.StaticPluginUniqueName)
            {
                return false;
            }

            if (!(handheld.ConnectionParameters is UsbComPortParameters))
            {
                return false;
            }

            return true;
        }

        protected override void SetUnfinishedUpdateInfo(string firmwareFile,
            IDeviceConnectionParameters creationParameters)
        {
            // Persisted before the flash, so the record survives an application restart and
            // CheckForFailedUpdateDevice can find it later.
            _previousFirmwareUpdateInfo.ConnectionParameters = (UsbComPortParameters)creationParameters;
            _previousFirmwareUpdateInfo.FirmwareFile = firmwareFile;
            _previousFirmwareUpdateInfo.WasNotFinished = true;
            _configurationService.SetConfig(_previousFirmwareUpdateInfo);
        }

        protected override void RemoveUnfinishedUpdateInfo()
        {
            _previousFirmwareUpdateInfo.ConnectionParameters = null;
            _previousFirmwareUpdateInfo.FirmwareFile = null;
            _previousFirmwareUpdateInfo.WasNotFinished = false;
            _configurationService.SetConfig(_previousFirmwareUpdateInfo);
        }

        protected override async Task<bool> UpdateFirmwareInternal(IDeviceConnectionParameters creationParameters,
            string firmwareFile, StringProgress progress)
        {
            // Each step returns false or throws on failure. Exceptions are caught below, so the
            // method returns false and never throws.
            var comPort = ((UsbComPortParameters)creationParameters).ComPort;
            try
            {
                if (!_alreadyInDfuMode)
                {
                    if (!await ActivateDfuMode(comPort))
                    {
                        return false;
                    }
                }

                if (!await WriteFirmwareToDfuDevice(firmwareFile, progress))
                {
                    return false;
                }

                if (!await WaitForDeviceRestarted(comPort, progress))
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                // Logs whatever the dfu tool printed during the last flash, or nothing if the
                // failure happened before flashing.
                Logger.Error(ex, _updateProcessLogger.ToString());
                return false;
            }

            return true;
        }

        private async Task CheckForFailedUpdateDevice()
        {
            // Nothing to recover unless a previous update left its record behind.
            if (!_previousFirmwareUpdateInfo.WasNotFinished)
            {
                return;
            }

            // Gives up when no DFU device appears within about ten polls, or when the tool cannot
            // load its libraries.
            if (!await WaitUntilDfuDeviceFound().ConfigureAwait(false))
            {
                return;
            }

            var dontAskAgain = false;
            var messageDialog = new DialogViewModel("Failed Firmware Update",
                $"A previous firmware update on \"{_staticPluginUniqueName}\" wasn't finished successfully and left the device in a non-functional state.\nTry again?",
                DialogSize.Small, DefaultButtons.YesAndNo);
            // The extra button only sets a flag; the dialog's own result is read afterwards.
            messageDialog.DialogButtonDefinitions.Add(new DialogButtonDefinition("Don't ask again", null, null,
                () => dontAskAgain = true));
            bool? result = null;
            await Execute.OnUIThreadAsync(async () => { result = await _windowManager.ShowDialogAsync(messageDialog); });

            if (dontAskAgain)
            {
                // Don't ask again clears the stored record, so the prompt does not come back at
                // the next discovery.
                RemoveUnfinishedUpdateInfo();
            }

            // Only an explicit No or Don't ask again stops the retry here.
            if (result == false || dontAskAgain)
            {
                return;
            }

            // The device was just found in DFU mode, so UpdateFirmwareInternal must not try to
            // reach it over SMI again.
            _alreadyInDfuMode = true;
            await PrepareAndStartUpdate(_previousFirmwareUpdateInfo.FirmwareFile,
                _previousFirmwareUpdateInfo.ConnectionParameters, false);
        }

        /// <summary>
        /// Either returns true or throws; the exception is turned into a false result by
        /// UpdateFirmwareInternal.
        /// </summary>
        private async Task<bool> ActivateDfuMode(string comPort)
        {
            var master = Smi.Create(comPort, true);
            master.SMI_ActivateDfuMode();
            // The SMI connection is released before polling, because in DFU mode the master no
            // longer shows up as the same serial device.
            master.Disconnect();
            master.Dispose();
            if (!await WaitUntilDfuDeviceFound().ConfigureAwait(false))
            {
                throw new InvalidOperationException("Could not enter update mode.");
            }

            return true;
        }

        private async Task<bool> WriteFirmwareToDfuDevice(string file, IProgress<string> progress)
        {
            progress.Report("Updating device...");

            var processStartInfo = new ProcessStartInfo(GetUpdateToolPath())
            {
                Arguments = $"-f -d --fn \"{file}\" --v -e",
                UseShellExecute = false,
                RedirectStandardOutput = true,
                CreateNoWindow = true,
                WindowStyle = ProcessWindowStyle.Hidden
            };
            var process = Process.Start(processStartInfo);
            if (process == null)
            {
                throw new InvalidOperationException(
                    $"Could not start update process: {processStartInfo.FileName}\t{processStartInfo.Arguments}");
            }

            // Clearing here leaves only this run's output for the error log.
            _updateProcessLogger.Clear();
            process.OutputDataReceived += Process_OutputDataReceived;
            process.BeginOutputReadLine();
            // Waits for flashing to finish, off the calling thread.
            await Task.Run(() => process.WaitForExit());
            // Stops the asynchronous read and unhooks the handler, so output from this process
            // cannot reach a later update.
            process.CancelOutputRead();
            process.OutputDataReceived -= Process_OutputDataReceived;
            // Success is judged only by exit code 0 of the tool.
            return process.ExitCode == 0;
        }

        private void Process_OutputDataReceived(object sender, DataReceivedEventArgs e)
        {
            if (string.IsNullOrEmpty(e.Data))
            {
                return;
            }

            _updateProcessLogger.AppendLine(e.Data);
            Logger.Debug(e.Data);
            // Reports through the base class's _progress field, for example "Target 00: 45%"
            // becomes "45%"; lines without the prefix are passed on unchanged.
            _progress?.Report(e.Data.StartsWith(Target00String) ? e.Data.Substring(Target00String.Length) : e.Data);
        }

        private async Task<bool> WaitForDeviceRestarted(string comPort, IProgress<string> progress)
        {
            progress.Report("Restarting device...");
            // Throws rather than returning false, so the catch in UpdateFirmwareInternal logs the
            // tool output.
            if (!await WaitUntilComportAvailable(comPort))
            {
                throw new InvalidOperationException("Could not restart device.");
            }

            return true;
        }

        private async Task<bool> WaitUntilComportAvailable(string comPort)
        {
            var retryCounter = 0;

            // At most 10 polls, each after a one-second delay, so the port gets about ten seconds
            // to reappear.
            while (retryCounter < 10)
            {
                await Task.Delay(1000);

                var comPortNames = new SerialPortHelper().GetPorts().Select(c => c.Name);
                if (comPortNames.Contains(comPort))
                {
                    // Waits two more seconds after the port shows up before reporting success.
                    await Task.Delay(2000);
                    return true;
                }

                ++retryCounter;
            }

            return false;
        }

        private async Task<bool> WaitUntilDfuDeviceFound()
        {
            const string deviceInDfuModeString = "STM Device in DFU Mode";
            var retryCounter = 0;

            // Same budget as the COM port wait: ten tries with one second between them.
            while (retryCounter < 10)
            {
                await Task.Delay(1000);

                // Lists the DFU devices; the output is checked below for the DFU-mode text.
                var processStartInfo = new ProcessStartInfo(GetUpdateToolPath())
                {
                    Arguments = $"-l",
                    UseShellExecute = false,
                    CreateNoWindow = true,
                    WindowStyle = ProcessWindowStyle.Hidden,
                    RedirectStandardOutput = true
                };
                var process = Process.Start(processStartInfo);

                // Reading the output to the end before waiting avoids blocking on a full output
                // pipe.
                var StandardOutput = await process.StandardOutput.ReadToEndAsync();
                process.WaitForExit(2000);

                // Exit Code for failed to load C++ dll (Error: 0xC0000135), see https://stackoverflow.com/a/2019844
                if (process.ExitCode == FailedToLoadDll)
                {
                    // A missing-library error cannot be fixed by retrying, so the stored record is
                    // dropped and the user is told before giving up at once.
                    RemoveUnfinishedUpdateInfo();
                    await NotifyMissingDriversForFirmwareUpdate();
                    return false;
                }

                Logger.Debug(StandardOutput);

                // The tool's output must start with this text; a device listed further down does
                // not count.
                if (StandardOutput.StartsWith(deviceInDfuModeString))
                {
                    return true;
                }

                ++retryCounter;
            }

            return false;
        }

        private Task NotifyMissingDriversForFirmwareUpdate()
        {
            const string dialogMessage =
                "Firmware cannot be updated because required system files are missing.\nPlease disconnect USB-C master from power and reconnect in order to proceed.";
            Logger.Error(dialogMessage);
            var dialog = new DialogViewModel("Firmware update failed", dialogMessage, DialogSize.Small,
                DefaultButtons.Ok);
            return Execute.OnUIThreadAsync(() => _windowManager.ShowDialogAsync(dialog));
        }

        /// <summary>
        /// dfu.exe is expected in a "Firmware" folder next to this plugin's assembly (off Windows
        /// the program file has no ".exe"). Throws if the assembly file isn't found on disk.
        /// </summary>
        private static string GetUpdateToolPath()
        {
            var assembly = typeof(FirmwareUpdateHandler).Assembly;
            var info = new FileInfo(assembly.Location);
            if (info.Exists)
            {
                return Path.Combine(info.Directory.FullName, "Firmware", OperatingSystem.IsWindows() ? "dfu.exe" : "dfu");
            }

            throw new InvalidOperationException("Updatetool dfu.exe not found.");
        }
    }
}
