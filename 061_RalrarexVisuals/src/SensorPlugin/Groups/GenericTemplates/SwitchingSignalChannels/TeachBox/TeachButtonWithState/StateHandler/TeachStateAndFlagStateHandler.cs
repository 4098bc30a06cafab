/*
 * Applies the same rule as the explicit-update teach handler, a teach flag forced to false during
 * a teach error, but recomputes automatically on each change of the teach flag. Only the flag is
 * observed. A change in the teach state parameter alone leaves State stale until the flag changes
 * again. State starts false and is not computed in the constructor.
 */
using System;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Teach;

namespace Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.SwitchingSignalChannels.TeachBox.TeachButtonWithState.StateHandler
{
    public class TeachStateAndFlagStateHandler : IStateHandler
    {
        #region Events

        public event EventHandler<StateChangedEventArgs> StateChanged;

        #endregion

        #region Properties

        public bool State
        {
            get
            {
                return _state;
            }
            
            // Raises StateChanged on every flag change, even when the result matches the previous
            // value.
            private set
            {
                _state = value;
                StateChanged?.Invoke(this, new StateChangedEventArgs(State));
            }
        }

        #endregion

        #region Fields

        private readonly ITeachFlagParameter _teachFlagParameter;
        private readonly ITeachStateParameter _teachStateParameter;

        private bool _state;

        #endregion

        #region Constructor

        public TeachStateAndFlagStateHandler(ITeachFlagParameter teachFlagParameter, ITeachStateParameter teachStateParameter)
        {
            _teachFlagParameter = teachFlagParameter;
            _teachStateParameter = teachStateParameter;

            _teachFlagParameter.ValueChanged += TeachFlagParameter_ValueChanged;
        }

        #endregion

        #region Public methods

        public void Dispose()
        {
            _teachFlagParameter.ValueChanged -= TeachFlagParameter_ValueChanged;
        }

        #endregion

        #region EventHandlers

        private void TeachFlagParameter_ValueChanged(object sender, ValueChangedEventArgs<object> e)
        {
            // Example: flag true with an active error gives false, and flag true with no error
            // gives true. A null teach state parameter counts as no error.
            State = _teachStateParameter?.ErrorStateIsActive() != true &&
                    _teachFlagParameter.Value;
        }

        #endregion
    }
}
