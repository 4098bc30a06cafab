/*
 * Sends teach commands to a device and, for static teach and stopping a dynamic teach, follows
 * them with an optional apply command and an optional result check. A failed check may cancel the
 * teach and show a failure dialog. Callers configure these optional steps through the Set methods
 * before starting. The settings stay on the instance across calls until they are replaced. The
 * full sequence is: teach command, 1000 ms wait, apply command, 1000 ms wait, result check. While
 * one Try call runs, _teachIsInProcess makes any other Try call return without sending anything.
 */
using System;
using System.Threading.Tasks;
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.Utils;
using Ralrarex.Visuals.Dialogs;
using Caliburn.Micro;

namespace Ralrarex.Visuals.SensorPlugin
{
    public class TeachHelper
    {
        #region Fields

        private const int DefaultCheckResultDelayInMs = 1000;
        private const int DefaultTeachApplyDelayInMs = 1000;

        private readonly IWindowManager _windowManager;

        private IDeviceCommand _applyTeachCommand;
        private IDeviceCommand _cancelTeachCommand;
        private Func<bool> _checkTeachResultFunc;
        private string _specificTeachFailedMessage;
        private Func<string> _specificTeachFailedMessageFunc;
        /// <summary>
        /// Shared busy flag for all three Try methods; each clears it in a finally block, so a
        /// throwing SendCommand does not leave the helper stuck as busy.
        /// </summary>
        private bool _teachIsInProcess;

        #endregion


        #region Constructors

        public TeachHelper(ICoreServices coreServices)
        {
            _windowManager = coreServices.WindowManager;
        }

        #endregion


        #region Public Methods

        public async Task TryStartDynamicTeach(IDeviceCommand startDynamicTeachCommand)
        {
            // A null command or a teach already running makes the call a no-op.
            if (startDynamicTeachCommand == null || _teachIsInProcess)
            {
                return;
            }

            _teachIsInProcess = true;

            try
            {
                // Starting a dynamic teach only sends the command: no delays, no apply and no
                // result check.
                SendTeachCommand(startDynamicTeachCommand);
            }
            finally
            {
                _teachIsInProcess = false;
            }
        }

        public async Task TryStopDynamicTeach(IDeviceCommand stopDynamicTeachCommand)
        {
            if (stopDynamicTeachCommand == null || _teachIsInProcess)
            {
                return;
            }

            _teachIsInProcess = true;

            try
            {
                // Stopping a dynamic teach runs the same send, apply and check sequence as a
                // static teach.
                await SendTeachCommandsAndCheckTeachState(stopDynamicTeachCommand);
            }
            finally
            {
                _teachIsInProcess = false;
            }
        }

        public async Task TryTeachStatic(IDeviceCommand staticTeachCommand)
        {
            if (staticTeachCommand == null || _teachIsInProcess)
            {
                return;
            }

            _teachIsInProcess = true;

            try
            {
                await SendTeachCommandsAndCheckTeachState(staticTeachCommand);
            }
            finally
            {
                _teachIsInProcess = false;
            }
        }

        public void SetApplyTeachCommand(IDeviceCommand applyTeachCommand)
        {
            _applyTeachCommand = applyTeachCommand;
        }

        public void SetCancelTeachCommand(IDeviceCommand cancelTeachCommand)
        {
            _cancelTeachCommand = cancelTeachCommand;
        }

        public void SetCheckTeachResultFunc(Func<bool> checkTeachResultFunc)
        {
            _checkTeachResultFunc = checkTeachResultFunc;
        }

        public void SetSpecificTeachFailedMessageFromString(string teachFailedMessage)
        {
            _specificTeachFailedMessage = teachFailedMessage;
        }

        public void SetSpecificTeachFailedMessageFromFunc(Func<string> teachFailedMessageFunc)
        {
            _specificTeachFailedMessageFunc = teachFailedMessageFunc;
        }

        #endregion


        #region Private Methods

        /// <summary>
        /// Each call waits about 2000 ms in total before the result check. The apply command goes
        /// out halfway through, 1000 ms after the teach command.
        /// </summary>
        private async Task SendTeachCommandsAndCheckTeachState(IDeviceCommand teachCommand)
        {
            SendTeachCommand(teachCommand);

            await Task.Delay(DefaultTeachApplyDelayInMs);

            SendApplyTeachCommandIfDefined();

            await Task.Delay(DefaultCheckResultDelayInMs);

            CheckTeachResultIfDefined();
        }

        private void CheckTeachResultIfDefined()
        {
            if (_checkTeachResultFunc == null)
            {
                return;
            }

            // When no check function is set, the outcome is never checked, so no cancel is sent
            // and no dialog is shown.
            if (!_checkTeachResultFunc())
            {
                // Cancel is sent before the dialog, so the device is told to cancel regardless of
                // how the dialog is handled.
                SendCancelTeachCommandIfDefined();

                ShowTeachFailedDialog();
            }
        }

        private void ShowTeachFailedDialog()
        {
            string teachFailedMessage;

            // Message priority: the function set through SetSpecificTeachFailedMessageFromFunc
            // wins, then a non-empty string from SetSpecificTeachFailedMessageFromString, then the
            // built-in default text.
            if (_specificTeachFailedMessageFunc != null)
            {
                teachFailedMessage = _specificTeachFailedMessageFunc();
            }
            else if (!_specificTeachFailedMessage.IsNullOrEmpty())
            {
                teachFailedMessage = _specificTeachFailedMessage;
            }
            else
            {
                teachFailedMessage = "Teach failed. Teach Flag(s) could not be taught.";
            }

            var dialogOptions = new DialogViewModel("Attention", teachFailedMessage, DialogSize.Small, DefaultButtons.Ok);

            _windowManager.ShowDialog(dialogOptions);
        }

        private void SendCancelTeachCommandIfDefined()
        {
            _cancelTeachCommand?.SendCommand();
        }

        private void SendApplyTeachCommandIfDefined()
        {
            _applyTeachCommand?.SendCommand();
        }

        private static void SendTeachCommand(IDeviceCommand teachCommand)
        {
            teachCommand.SendCommand();
        }

        #endregion
    }
}
