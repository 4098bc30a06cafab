/*
 * Makes every teach request on a device model first switch the teach channel selection to one
 * fixed required state, then hands the static or dynamic teach command to a TeachHelper. The
 * constructor wires that helper once. It can register the model's apply and cancel teach commands,
 * and it always registers a result check. That check refreshes the teach state parameter and
 * reports success when no error state is active.
 */
using System;
using System.Threading.Tasks;
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Visuals.SensorPlugin;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Teach.SetPoints;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Teach;

namespace Ralrarex.Plugins.Sensors.OTxxx.GroupComponents
{
    public class SscSetPointTeachHelper<T> where T : class, IDeviceModel
    {
        private readonly T _deviceModel;
        /// <summary>
        /// The channel state that SetRequiredTeachChannelState enforces before each teach call. It
        /// is typed as Enum, so any device's state enumeration can be passed.
        /// </summary>
        private readonly Enum _requiredTeachChannelState;

        private readonly TeachHelper _teachHelper;

        public SscSetPointTeachHelper(T deviceModel, Enum requiredTeachChannelState, ICoreServices coreServices, bool sendApplyAndTeachCommand = true)
        {
            _deviceModel = deviceModel;
            _requiredTeachChannelState = requiredTeachChannelState;

            _teachHelper = new TeachHelper(coreServices);
            // This runs only here, so the commands and the result check stay fixed for the
            // helper's lifetime.
            ConfigureTeachHelper(sendApplyAndTeachCommand);
        }

        public async Task TryStartDynamicTeach(IDeviceCommand startDynamicTeachCommand)
        {
            // The channel is selected before the command is sent, so the teach runs on the
            // required channel.
            SetRequiredTeachChannelState();
            await _teachHelper.TryStartDynamicTeach(startDynamicTeachCommand);
        }

        public async Task TryStopDynamicTeach(IDeviceCommand stopDynamicTeachCommand)
        {
            SetRequiredTeachChannelState();
            await _teachHelper.TryStopDynamicTeach(stopDynamicTeachCommand);
        }

        public async Task TryTeachSetPointStatic(IDeviceCommand staticTeachCommand)
        {
            SetRequiredTeachChannelState();
            await _teachHelper.TryTeachStatic(staticTeachCommand);
        }

        private void ConfigureTeachHelper(bool sendApplyAndTeachCommand)
        {
            // When false, no apply or cancel command is registered, and only the result check is
            // set.
            if (sendApplyAndTeachCommand)
            {
                _teachHelper.SetApplyTeachCommand(_deviceModel.GetCommand<ApplyTeachCommand>());
                _teachHelper.SetCancelTeachCommand(_deviceModel.GetCommand<CancelTeachCommand>());
            }

            _teachHelper.SetCheckTeachResultFunc(CheckTeachResult);
        }

        private bool CheckTeachResult()
        {
            var state = _deviceModel.GetParameter<TeachStateParameter>();
            // The parameter is refreshed first, so the error check reads the state after the
            // teach.
            state.ForceUpdate();

            return !state.ErrorStateIsActive();
        }

        private void SetRequiredTeachChannelState()
        {
            var teachChannelSelectionParameter = _deviceModel.GetParameter<TeachChannelSelectionParameter>();
            // The parameter is written only when the selection differs, which skips a redundant
            // write.
            if (!teachChannelSelectionParameter.IsStateActive(_requiredTeachChannelState))
                teachChannelSelectionParameter.SetActiveState(_requiredTeachChannelState);
        }
    }
}
