/*
 * Combines two boolean parameters with AND or OR logic. Both parameters' ValueChanged events go to
 * one handler, which recomputes the result from their current values. The setter raises
 * StateChanged only when the result flips. State starts false and is not computed in the
 * constructor, so it may disagree with the parameters until the first change. Dispose unsubscribes
 * from both.
 */
using System;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Boolean;

namespace Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.SwitchingSignalChannels.TeachBox.TeachButtonWithState.StateHandler
{
    public class TwoParameterStateHandler : IStateHandler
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
            set
            {
                if (_state != value)
                {
                    _state = value;
                    StateChanged?.Invoke(this, new StateChangedEventArgs(State));
                }
            }
        }

        #endregion

        #region Fields

        private readonly Logic _logic;
        private readonly IBooleanParameter _teachParameter1;
        private readonly IBooleanParameter _teachParameter2;

        private bool _state;

        #endregion

        #region Constructor

        public TwoParameterStateHandler(IBooleanParameter teachParameter1, IBooleanParameter teachParameter2, Logic logic)
        {
            _teachParameter1 = teachParameter1;
            _teachParameter2 = teachParameter2;
            _logic = logic;

            // If the same parameter object is passed twice, the handler is subscribed twice and
            // runs twice per change. The second run produces the same result and raises nothing.
            _teachParameter1.ValueChanged += TeachParameter_ValueChanged;
            _teachParameter2.ValueChanged += TeachParameter_ValueChanged;
        }

        #endregion

        #region Public methods

        public void Dispose()
        {
            _teachParameter1.ValueChanged -= TeachParameter_ValueChanged;
            _teachParameter2.ValueChanged -= TeachParameter_ValueChanged;
        }

        #endregion

        #region Private methods

        private bool GetState()
        {
            switch (_logic)
            {
                case Logic.And:
                    // Example: values true and false give false under And and true under Or.
                    return _teachParameter1.Value && _teachParameter2.Value;
                case Logic.Or:
                    return _teachParameter1.Value || _teachParameter2.Value;
                default:
                    // The constructor does not check the Logic value, so an unknown value throws
                    // on the first parameter change, inside that parameter's event raise.
                    throw new ArgumentOutOfRangeException("_logic");
            }
        }

        #endregion

        #region EventHandlers

        private void TeachParameter_ValueChanged(object sender, ValueChangedEventArgs<object> e)
        {
            State = GetState();
        }

        #endregion
    }
}
