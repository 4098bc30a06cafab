/*
 * Combines several child state handlers into one boolean using AND or OR logic. The constructor
 * subscribes to each child's StateChanged; when any child raises it, every child's current State
 * is read again and the combined result is stored. StateChanged is raised only when that result
 * flips. The children are owned here: Dispose unsubscribes from each of them and then disposes
 * each one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using MoreLinq;

namespace Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.SwitchingSignalChannels.TeachBox.TeachButtonWithState.StateHandler
{
    public class LogicalStateCollectionHandler : IStateHandler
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

        private readonly IEnumerable<IStateHandler> _stateHandlers;

        private bool _state;

        #endregion

        #region Constructor

        public LogicalStateCollectionHandler(IEnumerable<IStateHandler> stateHandlers, Logic logic)
        {
            _stateHandlers = stateHandlers;
            // The sequence is enumerated again on every evaluation and in Dispose, so it must
            // yield the same handler objects each time for the unsubscription to match.
            _stateHandlers.ForEach(handler =>
                                   {
                                       handler.StateChanged += Any_StateHandler_StateChanged;
                                   });
            // No initial value is computed here: State starts false until the first child event,
            // so with OR and two children that are already true it still reads false until one of
            // them changes.
            _logic = logic;
        }

        #endregion

        #region Public methods

        public void Dispose()
        {
            _stateHandlers.ForEach(handler =>
                                   {
                                       handler.StateChanged -= Any_StateHandler_StateChanged;
                                   });
            _stateHandlers.ForEach(handler => handler.Dispose());
        }

        #endregion

        #region EventHandlers

        protected virtual void Any_StateHandler_StateChanged(object sender, StateChangedEventArgs e)
        {
            switch (_logic)
            {
                case Logic.And:
                    // Example with And: children true and false give false; with Or the same
                    // children give true.
                    State = _stateHandlers.All(handler => handler.State);
                    break;
                case Logic.Or:
                    State = _stateHandlers.Any(handler => handler.State);
                    break;
                default:
                    // An unknown Logic value throws here, inside the child's event raise, rather
                    // than in the constructor.
                    throw new ArgumentOutOfRangeException("_logic");
            }
        }

        #endregion
    }
}
