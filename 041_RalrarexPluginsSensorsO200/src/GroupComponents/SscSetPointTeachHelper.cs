/*
 * Wraps a TeachHelper for one device model so that each teach request first switches the model's
 * teach channel selection to a fixed state. The constructor wires the helper with the model's
 * apply and cancel teach commands and a teach result check. Each public method selects the channel
 * and then awaits the matching TeachHelper call with the command it is given.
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

namespace Ralrarex.Plugins.Sensors.O200.GroupComponents
{
    public class SscSetPointTeachHelper<T> where T : class, IDeviceModel
    {
        private readonly T _deviceModel;
        private readonly Enum _requiredTeachChannelState;
        private readonly TeachHelper _teachHelper;
        
        /// <summary>
        /// The helper is configured in the constructor, so it is ready before any teach call.
        /// </summary>
        public SscSetPointTeachHelper(T deviceModel, Enum requiredTeachChannelState, ICoreServices coreServices)
        {
            _deviceModel = deviceModel;
            _requiredTeachChannelState = requiredTeachChannelState;
            _teachHelper = new TeachHelper(coreServices);
            ConfigureTeachHelper();
        }
        
        public async Task TryStartDynamicTeach(IDeviceCommand startDynamicTeachCommand)
        {
            // The channel is selected before every call, so each teach uses the required channel
            // even if the selection changed since the last one.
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
            _teachHelper.SetApplyTeachCommand(_deviceModel.GetCommand<ApplyTeachCommand>());
            _teachHelper.SetCancelTeachCommand(_deviceModel.GetCommand<CancelTeachCommand>());
            _teachHelper.SetCheckTeachResultFunc(CheckTeachResult);
        }

        private bool CheckTeachResult()
        {
            // Forces a fresh read of the teach state so the check does not judge an old value. A
            // teach counts as successful when no error state is active.
            var parameter = _deviceModel.GetParameter<TeachStateParameter>();
            parameter.ForceUpdate();
            return !parameter.ErrorStateIsActive();
        }
        
        private void SetRequiredTeachChannelState()
        {
            var teachChannelSelectionParameter =
                _deviceModel.GetParameter<TeachChannelSelectionParameter>();

            // The state is written only when it is not already active, which avoids a needless
            // parameter write.
            if (!teachChannelSelectionParameter.IsStateActive(_requiredTeachChannelState))
            {
                teachChannelSelectionParameter.SetActiveState(_requiredTeachChannelState);
            }
        }
    }
}
