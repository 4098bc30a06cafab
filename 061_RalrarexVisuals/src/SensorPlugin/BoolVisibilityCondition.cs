/*
 * Tracks one or more boolean device parameters and reports whether any of them currently matches
 * one of its accepted states. It raises VisibilityChanged only when that overall answer flips.
 * Each constructor fills either a shared state list or a per-parameter state map, caches the
 * initial result, then subscribes to every parameter's ValueChanged. Dispose must be called to
 * detach those handlers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Boolean;
using MoreLinq;

namespace Ralrarex.Visuals.SensorPlugin
{
    public class BoolVisibilityCondition : IVisibilityCondition, IDisposable
    {
        /// <summary>
        /// Accepted states shared by every entry in _parameters; read only when
        /// _multipleOrConditions is empty.
        /// </summary>
        private readonly IEnumerable<bool> _multipleOrStates;
        /// <summary>
        /// Per-parameter accepted states; it defaults to empty, so the two single-parameter
        /// constructors fall through to the shared-state path in IsFulfilled.
        /// </summary>
        private readonly Dictionary<BooleanParameter, IEnumerable<bool>> _multipleOrConditions = new Dictionary<BooleanParameter, IEnumerable<bool>>();
        private readonly IEnumerable<BooleanParameter> _parameters;
        /// <summary>
        /// Last known result; the change handler compares against it, so value events with no net
        /// change raise nothing.
        /// </summary>
        private bool _oldIsFulfilled;

        public BoolVisibilityCondition(BooleanParameter parameter, bool requiredState)
        {
            _parameters = new List<BooleanParameter> { parameter };
            _multipleOrStates = new List<bool> { requiredState };

            _oldIsFulfilled = IsFulfilled;

            _parameters.ForEach(boolParameter => boolParameter.ValueChanged += Parameter_ValueChanged);
        }

        public BoolVisibilityCondition(BooleanParameter parameter, IEnumerable<bool> multipleOrStates)
        {
            _parameters = new List<BooleanParameter> { parameter };
            _multipleOrStates = multipleOrStates;

            _oldIsFulfilled = IsFulfilled;

            _parameters.ForEach(boolParameter => boolParameter.ValueChanged += Parameter_ValueChanged);
        }

        public BoolVisibilityCondition(Dictionary<BooleanParameter, IEnumerable<bool>> multipleOrConditions)
        {
            _multipleOrConditions = multipleOrConditions;
            _parameters = _multipleOrConditions.Keys;

            _oldIsFulfilled = IsFulfilled;

            _parameters.ForEach(boolParameter => boolParameter.ValueChanged += Parameter_ValueChanged);
        }

        /// <inheritdoc />
        public event EventHandler<VisibilityChangedEventArgs> VisibilityChanged;

        /// <inheritdoc />
        public bool IsFulfilled
        {
            get
            {
                if (_multipleOrConditions.Any())
                {
                    // True if any parameter equals any of its own states; e.g. {A: [true], B:
                    // [false, true]} with A=false and B=true gives true through B.
                    return _multipleOrConditions.Where(x => x.Value.Any(state => x.Key.Value == state)).Select(x => x.Key).Any();
                }
                else
                {
	                // Pairs every parameter with every shared state; e.g. a parameter with states
	                // [false] is fulfilled only while its value is false.
	                return _parameters.SelectMany(parameter => _multipleOrStates, (parameter, requiredState) => new {parameter, requiredState}).Where(b => b.parameter.Value == b.requiredState).Select(b => b.parameter).Any();
                }
            }
        }

        /// <inheritdoc />
        public void Dispose()
        {
            _parameters.ForEach(boolParameter => boolParameter.ValueChanged -= Parameter_ValueChanged);
        }

        private void Parameter_ValueChanged(object sender, ValueChangedEventArgs<object> e)
        {
            if (_oldIsFulfilled != IsFulfilled)
            {
                VisibilityChanged?.Invoke(this, new VisibilityChangedEventArgs(IsFulfilled));

                _oldIsFulfilled = IsFulfilled;
            }
        }
    }
}
