/*
 * Passes a boolean parameter straight through as the state. StateChanged is forwarded on each
 * ValueChanged of that parameter and carries the parameter's current value. Dispose removes the
 * subscription.
 */
using System;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Boolean;

namespace Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.SwitchingSignalChannels.TeachBox.TeachButtonWithState.StateHandler
{
    public class TeachStateHandler : IStateHandler
    {
        #region Events

        public event EventHandler<StateChangedEventArgs> StateChanged;

        #endregion

        #region Properties

        /// <summary>
        /// No cached copy is kept, so State reflects the parameter even before any change event has
        /// occurred.
        /// </summary>
        public bool State => _teachParameter.Value;

        #endregion

        #region Fields

        private readonly IBooleanParameter _teachParameter;

        #endregion

        #region Constructor

        public TeachStateHandler(IBooleanParameter teachParameter)
        {
            _teachParameter = teachParameter;

            _teachParameter.ValueChanged += TeachParameter_ValueChanged;
        }

        #endregion

        #region IDisposable implementation

        public void Dispose()
        {
            _teachParameter.ValueChanged -= TeachParameter_ValueChanged;
        }

        #endregion

        #region EventHandlers

        private void TeachParameter_ValueChanged(object sender, ValueChangedEventArgs<object> e)
        {
            StateChanged?.Invoke(this, new StateChangedEventArgs(State));
        }

        #endregion
    }
}
