/*
 * Becomes fulfilled when any watched parameter has any of its listed device states active. It
 * works in one of two modes: one parameter checked against a shared list of states, or a
 * dictionary that gives each long parameter its own list. It watches every parameter's
 * ValueChanged, recomputes the result, and raises VisibilityChanged only when the result differs
 * from the last one recorded.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.PropertyInterfaces;
using MoreLinq.Extensions;

namespace Ralrarex.Visuals.SensorPlugin.VisibilityConditions;

public class StateVisibilityCondition : IVisibilityCondition
{
    /// <summary>
    /// This is empty by default, which selects the shared-list mode in IsFulfilled; only the
    /// dictionary constructor replaces it.
    /// </summary>
    private readonly Dictionary<ILongParameter, IEnumerable<Enum>> _multipleOrConditions = new();
    private readonly IEnumerable<Enum> _multipleOrStates;
    private readonly IEnumerable<IParameterWithDeviceStates> _parameters;
    private bool _oldIsFulfilled;

    public StateVisibilityCondition(IParameterWithDeviceStates parameter, Enum requiredState)
    {
        _parameters = new List<IParameterWithDeviceStates> { parameter };
        _multipleOrStates = new List<Enum> { requiredState };
        // The initial result is taken before subscribing, so the starting state never raises an
        // event.
        _oldIsFulfilled = IsFulfilled;
        _parameters.ForEach(stateParameter => stateParameter.ValueChanged += Parameter_ValueChanged);
    }

    public StateVisibilityCondition(IParameterWithDeviceStates parameter, IEnumerable<Enum> multipleOrStates)
    {
        _parameters = new List<IParameterWithDeviceStates> { parameter };
        _multipleOrStates = multipleOrStates;
        _oldIsFulfilled = IsFulfilled;
        _parameters.ForEach(stateParameter => stateParameter.ValueChanged += Parameter_ValueChanged);
    }

    public StateVisibilityCondition(Dictionary<ILongParameter, IEnumerable<Enum>> multipleOrConditions)
    {
        _multipleOrConditions = multipleOrConditions;
        // Keys is a view over the caller's dictionary, and subscriptions are made once, only for
        // the keys present now.
        _parameters = multipleOrConditions.Keys;
        _oldIsFulfilled = IsFulfilled;
        _parameters.ForEach(stateParameter => stateParameter.ValueChanged += Parameter_ValueChanged);
    }

    public event EventHandler<VisibilityChangedEventArgs> VisibilityChanged;

    public bool IsFulfilled
    {
        // In dictionary mode each parameter is checked only against its own list, so a parameter
        // with an empty list never counts. An empty dictionary falls through to the second branch,
        // which iterates no parameters and returns false. Each parameter is cast to
        // IHaveDeviceStates, and the cast throws if it does not implement that interface.
        get
        {
            // if there's conditions provided in the _multipleOrConditions, this is applied first
            if (_multipleOrConditions.Any())
                return _multipleOrConditions
                    .Select(condition => new { condition, condition.Key })
                    .Where(x => x.condition.Value.Any(y => ((IHaveDeviceStates)x.Key).IsStateActive(y)))
                    .Select(x => x.Key).Any();

            // This is a cross join of every parameter with every required state. For example, one
            // parameter with states A and B is fulfilled if either A or B is active.
            return _parameters.SelectMany(parameter => _multipleOrStates, (parameter, requiredState) => new
                    { parameter, requiredState })
                .Where(x => ((IHaveDeviceStates)x.parameter).IsStateActive(x.requiredState)).Select(x => x.parameter)
                .Any();
        }
    }

    public void Dispose()
    {
        _parameters.ForEach(boolParameter => boolParameter.ValueChanged -= Parameter_ValueChanged);
    }

    private void Parameter_ValueChanged(object? sender, ValueChangedEventArgs<object> e)
    {
        // Only a change of result fires the event, so value changes that leave the matched states
        // as they were raise nothing.
        if (_oldIsFulfilled == IsFulfilled) return;
        VisibilityChanged?.Invoke(this, new VisibilityChangedEventArgs(IsFulfilled));
        _oldIsFulfilled = IsFulfilled;
    }
}
