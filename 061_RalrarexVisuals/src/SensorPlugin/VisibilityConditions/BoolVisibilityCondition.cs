/*
 * Decides visibility from boolean parameters: it is fulfilled when any watched parameter currently
 * equals any of the states accepted for it. One parameter can take a single state or a list of
 * states; a dictionary gives each parameter its own list. The constructors cache the initial
 * result and subscribe to every parameter's ValueChanged. After that, VisibilityChanged fires only
 * when the result flips. Dispose removes those subscriptions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Boolean;
using Ralrarex.Visuals.SensorPlugin.VisibilityConditions;
using MoreLinq;

namespace Ralrarex.Visuals.SensorPlugin.VisibilityConditions
{
    public class BoolVisibilityCondition : IVisibilityCondition
    {
        /// <summary>
        /// Left empty by the single-parameter constructors; IsFulfilled uses emptiness to choose
        /// its branch.
        /// </summary>
        private readonly Dictionary<IBooleanParameter, IEnumerable<bool>> _multipleOrConditions = new();
        private readonly IEnumerable<bool> _multipleOrStates;
        private readonly IEnumerable<IBooleanParameter> _parameters;
        /// <summary>
        /// Last reported result, used to suppress events when a change leaves visibility the same.
        /// </summary>
        private bool _oldIsFulfilled;

        public BoolVisibilityCondition(IBooleanParameter parameter, bool requiredState)
        {
            _parameters = new List<IBooleanParameter> { parameter };
            _multipleOrStates = new List<bool> { requiredState };

            _oldIsFulfilled = IsFulfilled;

            _parameters.ForEach(boolParameter =>
            {
                boolParameter.ValueChanged += Parameter_ValueChanged;
            });
        }

        public BoolVisibilityCondition(IBooleanParameter parameter, IEnumerable<bool> multipleOrStates)
        {
            _parameters = new List<IBooleanParameter> { parameter };
            _multipleOrStates = multipleOrStates;

            _oldIsFulfilled = IsFulfilled;

            _parameters.ForEach(boolParameter =>
            {
                boolParameter.ValueChanged += Parameter_ValueChanged;
            });
        }

        public BoolVisibilityCondition(Dictionary<IBooleanParameter, IEnumerable<bool>> multipleOrConditions)
        {
            _multipleOrConditions = multipleOrConditions;
            // The Keys view stays tied to the passed dictionary, so Dispose unsubscribes whatever
            // keys it holds then.
            _parameters = _multipleOrConditions.Keys;

            _oldIsFulfilled = IsFulfilled;

            _parameters.ForEach(boolParameter =>
            {
                boolParameter.ValueChanged += Parameter_ValueChanged;
            });
        }

        public bool IsFulfilled
        {
            get
            {
                // Example: {A: [true], B: [false]} with A=false and B=true matches neither entry,
                // so the result is false; setting A to true makes it true.
                if (_multipleOrConditions.Any())
                {
                    return _multipleOrConditions
                        .Select(condition => new { parameter = condition.Key, condition.Value })
                        .Where(condition => { return condition.Value.Any(state => { return condition.parameter.Value == state; }); })
                        .Select(condition => { return condition.parameter; }).Any();
                }

                // Pairs every parameter with every state; for example, value false with states
                // [true, false] matches the second pair and returns true.
                return _parameters
                        .SelectMany(
                            parameter => _multipleOrStates,
                            (parameter, requiredState) => new { parameter, requiredState })
                        .Where(b => b.parameter.Value == b.requiredState)
                        .Select(b => b.parameter).Any();
            }
        }

        public event EventHandler<VisibilityChangedEventArgs>? VisibilityChanged;

        public void Dispose()
        {
            _parameters.ForEach(boolParameter =>
            {
                boolParameter.ValueChanged -= Parameter_ValueChanged;
            });
        }

        private void Parameter_ValueChanged(object? sender, ValueChangedEventArgs<object> e)
        {
            // The result is recomputed on any parameter change and compared with the cache; the
            // event carries the new value before the cache updates.
            if (_oldIsFulfilled != IsFulfilled)
            {
                VisibilityChanged?.Invoke(this, new VisibilityChangedEventArgs(IsFulfilled));
                _oldIsFulfilled = IsFulfilled;
            }
        }
    }
}
