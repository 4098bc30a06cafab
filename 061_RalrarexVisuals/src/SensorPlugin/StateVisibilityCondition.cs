/*
 * Decides whether a visibility rule holds from the active states of device state parameters, and
 * raises VisibilityChanged only when that result flips. Each constructor stores either one
 * parameter with its required states or a map from parameters to their alternative states. It then
 * snapshots the current result and subscribes to each parameter's ValueChanged. IsFulfilled is an
 * OR over everything: it is true as soon as any parameter has any of its required states active.
 * Dispose detaches the same handlers, and after that no further events are raised.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralrarex.Common.SensorPlugin.DeviceLayer;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.PropertyInterfaces;
using MoreLinq.Extensions;

namespace Ralrarex.Visuals.SensorPlugin
{
    public class StateVisibilityCondition : IVisibilityCondition, IDisposable
    {
        #region Fields

        private readonly IEnumerable<Enum> _multipleOrStates;
        private readonly IEnumerable<IStateParameter> _parameters;

        /// <summary>
        /// Result of the last evaluation, kept so the event fires only on a true/false transition
        /// and not on every value change.
        /// </summary>
        private bool _oldIsFulfilled;
        private readonly Dictionary<IStateParameter, IEnumerable<Enum>> _multipleOrConditions = new Dictionary<IStateParameter, IEnumerable<Enum>>();

        #endregion


        #region Constructors

        public StateVisibilityCondition(IStateParameter parameter, Enum requiredState)
        {
            _parameters = new List<IStateParameter> { parameter };
            _multipleOrStates = new List<Enum> { requiredState };

            // The snapshot is taken before subscribing, so the first ValueChanged compares against
            // the state at construction time.
            _oldIsFulfilled = IsFulfilled;

            _parameters.ForEach(stateParameter => { stateParameter.ValueChanged += Parameter_ValueChanged; });
        }

        public StateVisibilityCondition(IStateParameter parameter, IEnumerable<Enum> multipleOrStates)
        {
            _parameters = new List<IStateParameter> { parameter };
            _multipleOrStates = multipleOrStates;

            _oldIsFulfilled = IsFulfilled;

            _parameters.ForEach(stateParameter => { stateParameter.ValueChanged += Parameter_ValueChanged; });
        }

        public StateVisibilityCondition(Dictionary<IStateParameter, IEnumerable<Enum>> multipleOrConditions)
        {
            _multipleOrConditions = multipleOrConditions;
            _parameters = multipleOrConditions.Keys;

            _oldIsFulfilled = IsFulfilled;

            _parameters.ForEach(stateParameter => { stateParameter.ValueChanged += Parameter_ValueChanged; });
        }

        #endregion


        #region Public Events

        public event EventHandler<VisibilityChangedEventArgs> VisibilityChanged;

        #endregion


        #region Public Properties

        public bool IsFulfilled
        {
            get
            {
                // With an empty map this branch is skipped; the map constructor's _parameters is
                // then the empty Keys collection, so the second query yields false without
                // enumerating _multipleOrStates.
                if (_multipleOrConditions.Any())
                {
                    return (from condition in _multipleOrConditions
                            let parameter = condition.Key
                            let requiredStates = condition.Value
                            where requiredStates.Any(requiredState => ((IHaveDeviceStates) parameter).IsStateActive(requiredState))
                            select parameter).Any();
                }
                return (from parameter in _parameters
                        from requiredState in _multipleOrStates
                        where ((IHaveDeviceStates) parameter).IsStateActive(requiredState)
                        select parameter).Any();
            }
        }

        #endregion


        #region Public Methods

        public void Dispose()
        {
            _parameters.ForEach(boolParameter => { boolParameter.ValueChanged -= Parameter_ValueChanged; });
        }

        #endregion


        #region Private Methods

        private void Parameter_ValueChanged(object sender, ValueChangedEventArgs<object> e)
        {
            // Example: the stored value is false and a parameter switches into a required state,
            // so IsFulfilled is now true; the event carries true and true is stored. Later changes
            // that keep it true raise nothing.
            if (_oldIsFulfilled != IsFulfilled)
            {
                VisibilityChanged?.Invoke(this, new VisibilityChangedEventArgs(IsFulfilled));
                _oldIsFulfilled = IsFulfilled;
            }
        }

        #endregion
    }
}
