/*
 * Adapts a boolean device parameter to the state handler interface. State reads the parameter's
 * current value directly, and each value change of the parameter is forwarded as a StateChanged
 * event carrying that value. Dispose detaches from the parameter.
 */
using System;
using Ralrarex.Common.SensorPlugin.DeviceLayer;

namespace Ralrarex.Visuals.SensorPlugin.TeachBox.TeachButtonWithState.StateHandler
{
    public class StateBooleanHandler : IStateHandler
    {
        private readonly IBooleanParameter _boolParameter;

        public StateBooleanHandler(IBooleanParameter boolParameter)
        {
            _boolParameter = boolParameter;
            _boolParameter.ValueChanged += BoolParameter_ValueChanged;
        }

        public event EventHandler<StateChangedEventArgs> StateChanged;

        public bool State => _boolParameter.Value;

        public void Dispose()
        {
            _boolParameter.ValueChanged -= BoolParameter_ValueChanged;
        }

        private void BoolParameter_ValueChanged(object sender, Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.ValueChangedEventArgs<object> e)
        {
            // Raises the event on every notification, even if the value is unchanged, because no
            // previous value is kept.
            StateChanged?.Invoke(this, new StateChangedEventArgs(State));
        }
    }
}
