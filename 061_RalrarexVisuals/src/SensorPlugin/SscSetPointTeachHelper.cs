/*
 * Drives set-point teaching on a device model through a TeachHelper. The constructor wires in the
 * apply and cancel commands and a result check, each only if the device model has the matching
 * command or parameter attached. Every teach call first switches the teach channel selection to
 * the state given at construction. It then hands the supplied command to the TeachHelper and
 * awaits it.
 */
using System;
using System.Threading.Tasks;
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Teaching;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Teaching.ControlByApp;

namespace Ralrarex.Visuals.SensorPlugin
{
    public class SscSetPointTeachHelper<T> where T : class, IDeviceModel
    {
        private readonly T _deviceModel;
        /// <summary>
        /// Stored as Enum, the type passed to the channel-selection parameter's IsStateActive and
        /// SetActiveState below.
        /// </summary>
        private readonly Enum _requiredTeachChannelState;
        private readonly TeachHelper _teachHelper;

        public SscSetPointTeachHelper(T deviceModel, TeachChannelSelectionParameter.States requiredTeachChannelState, ICoreServices coreServices)
        {
            _deviceModel = deviceModel;
            _requiredTeachChannelState = requiredTeachChannelState;

            _teachHelper = new TeachHelper(coreServices);

            // Runs once, so commands or parameters attached to the device model later are not
            // picked up.
            ConfigureTeachHelper();
        }

        public async Task TryStartDynamicTeach(IDeviceCommand startDynamicTeachCommand)
        {
            // The channel is selected first, so the device model is on the required channel when
            // the command runs.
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

        private void ConfigureTeachHelper()
        {
            if (_deviceModel.IsCommandAttached<IApplyTeachCommand>())
            {
                _teachHelper.SetApplyTeachCommand(_deviceModel.GetCommand<IApplyTeachCommand>());
            }

            if (_deviceModel.IsCommandAttached<ICancelTeachCommand>())
            {
                _teachHelper.SetCancelTeachCommand(_deviceModel.GetCommand<ICancelTeachCommand>());
            }

            if (_deviceModel.IsParameterAttached<ITeachStateParameter>())
            {
                _teachHelper.SetCheckTeachResultFunc(CheckTeachResult);
            }
        }

        private bool CheckTeachResult()
        {
            // Teaching counts as successful unless the Teach_ResultError state is active, so any
            // other teach state reads as success.
            return !_deviceModel.GetParameter<ITeachStateParameter>().IsStateActive(TeachStateParameter.States.Teach_ResultError);
        }

        private void SetRequiredTeachChannelState()
        {
            if (_deviceModel.IsParameterAttached<ITeachChannelSelectionParameter>())
            {
                var teachChannelSelectionParameter = _deviceModel.GetParameter<ITeachChannelSelectionParameter>();
                // Writes only when the state is not already active, avoiding a redundant parameter
                // write; if the parameter is absent, nothing is changed.
                if (!teachChannelSelectionParameter.IsStateActive(_requiredTeachChannelState))
                {
                    teachChannelSelectionParameter.SetActiveState(_requiredTeachChannelState);
                }
            }
        }
    }
}
