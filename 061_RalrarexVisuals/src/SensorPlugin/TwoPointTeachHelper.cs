/*
 * Teaches one of two teach points on a device model by configuring an owned TeachHelper and
 * running a static teach through it. The helper is given a result check and a failure message that
 * both read the device's TeachStateParameter. No apply or cancel command is set on the helper, so
 * its sequence is teach, two delays, then the check. After teach point 2, if the device reports
 * WaitingForApply, ApplyTeachCommand is sent here. The class has its own _teachIsInProcess flag,
 * so overlapping calls on one instance return at once.
 */
using System;
using System.Threading.Tasks;
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Teaching;

namespace Ralrarex.Visuals.SensorPlugin
{
    public class TwoPointTeachHelper
    {
        #region Fields

        private readonly TeachHelper _teachHelper;

        private bool _teachIsInProcess;

        #endregion


        #region Constructors

        public TwoPointTeachHelper(ICoreServices coreServices)
        {
            _teachHelper = new TeachHelper(coreServices);
        }

        #endregion


        #region Public Methods

        public async Task TryTeachTp(IDeviceModel deviceModel, TeachPoint tp)
        {
            if (_teachIsInProcess)
            {
                return;
            }

            _teachIsInProcess = true;

            try
            {
                // Tp1 selects TeachSp1Tp1Command and any other value selects TeachSp1Tp2Command.
                // The cast gives both branches of the conditional the common type IDeviceCommand.
                var teachCommand = tp == TeachPoint.Tp1 ? (IDeviceCommand) deviceModel.GetCommand<TeachSp1Tp1Command>() : deviceModel.GetCommand<TeachSp1Tp2Command>();

                // The check and message closures capture this call's deviceModel and tp, replacing
                // whatever an earlier call set on the shared helper.
                _teachHelper.SetCheckTeachResultFunc(() => CheckTeachResult(deviceModel));
                _teachHelper.SetSpecificTeachFailedMessageFromFunc(() => CreateFailureMessage(deviceModel, tp));

                await _teachHelper.TryTeachStatic(teachCommand);

                // This runs only after TryTeachStatic has finished its delays and check. Teach
                // point 1 never sends ApplyTeachCommand here.
                if (tp == TeachPoint.Tp2 && IsTeachWaiting(deviceModel))
                {
                    deviceModel.GetCommand<ApplyTeachCommand>().SendCommand();
                }
            }
            finally
            {
                _teachIsInProcess = false;
            }
        }

        /// <summary>
        /// Same flow, but the caller supplies the teach command; tp still selects the failure
        /// message and whether the apply step runs.
        /// </summary>
        public async Task TryTeachTp(IDeviceModel deviceModel, TeachPoint tp, IDeviceCommand command)
        {
            if (_teachIsInProcess)
            {
                return;
            }

            _teachIsInProcess = true;

            try
            {
                _teachHelper.SetCheckTeachResultFunc(() => CheckTeachResult(deviceModel));
                _teachHelper.SetSpecificTeachFailedMessageFromFunc(() => CreateFailureMessage(deviceModel, tp));

                await _teachHelper.TryTeachStatic(command);

                if (tp == TeachPoint.Tp2 && IsTeachWaiting(deviceModel))
                {
                    deviceModel.GetCommand<ApplyTeachCommand>().SendCommand();
                }
            }
            finally
            {
                _teachIsInProcess = false;
            }
        }

        #endregion


        #region Private Methods

        private bool IsTeachWaiting(IDeviceModel deviceModel)
        {
            var teachStateParameter = deviceModel.GetParameter<TeachStateParameter>();

            // ForceUpdate runs before each state test, so the test sees the parameter as it is
            // after that update.
            teachStateParameter.ForceUpdate();

            return teachStateParameter.IsStateActive(TeachStateParameter.States.WaitingForApply);
        }

        private bool CheckTeachResult(IDeviceModel deviceModel)
        {
            var teachStateParameter = deviceModel.GetParameter<TeachStateParameter>();

            teachStateParameter.ForceUpdate();

            return !teachStateParameter.IsStateActive(TeachStateParameter.States.TeachFailed);
        }

        private string CreateFailureMessage(IDeviceModel deviceModel, TeachPoint tp)
        {
            // Example: tp is Tp2 and ActualStateTitle is a non-empty title T; the result is "Teach
            // Point 2 teach failed." followed by a new line and Cause: "T". An empty title leaves
            // only the first sentence.
            var resultString = tp == TeachPoint.Tp1 ? "Teach Point 1 teach failed." : "Teach Point 2 teach failed.";

            var deviceErrorMessage = deviceModel.GetParameter<TeachStateParameter>().ActualStateTitle;

            if (!string.IsNullOrEmpty(deviceErrorMessage))
            {
                resultString += $"\nCause: \"{deviceErrorMessage}\"";
            }

            return resultString;
        }

        #endregion


        #region Enums

        public enum TeachPoint
        {
            /// <summary>
            /// Tp1 is 0 and Tp2 is 1; any value other than Tp1 is handled as the second teach
            /// point.
            /// </summary>
            Tp1 = 0,
            Tp2
        }

        #endregion
    }
}
