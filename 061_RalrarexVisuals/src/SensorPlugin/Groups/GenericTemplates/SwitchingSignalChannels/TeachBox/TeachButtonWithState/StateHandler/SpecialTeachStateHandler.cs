/*
 * Derives a boolean from a teach flag, forcing it to false while the teach state parameter reports
 * an error. It subscribes to no parameter events: the value is recomputed only when
 * UpdateStateFromTeachFlagAndStateParameters is called, and it stays false until that first call.
 * Dispose has nothing to release.
 */
using System;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Teach;

namespace Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.SwitchingSignalChannels.TeachBox.TeachButtonWithState.StateHandler
{
    public class SpecialTeachStateHandler : IStateHandler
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

            // Every assignment raises StateChanged, even when the value is unchanged, so each
            // explicit update call notifies listeners.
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

        public SpecialTeachStateHandler(ITeachFlagParameter teachFlagParameter, ITeachStateParameter teachStateParameter)
        {
            _teachFlagParameter = teachFlagParameter;
            _teachStateParameter = teachStateParameter;
        }

        #endregion

        #region Public methods

        public void Dispose()
        {
        }

        public void UpdateStateFromTeachFlagAndStateParameters()
        {
            State = GetStateFromTeachFlagAndStateParameters();
        }

        #endregion

        #region Private methods

        private bool GetStateFromTeachFlagAndStateParameters()
        {
            // A null teach state parameter skips the error check, and the flag value is returned
            // as it is.
            if (_teachStateParameter?.ErrorStateIsActive() == true)
            {
                return false;
            }

            return _teachFlagParameter.Value;
        }

        #endregion
    }
}
