/*
 * One state of an indicator, matched either by equality with a fixed value or by a caller-supplied
 * predicate, together with the text and colour to show when it matches.
 */
using System;
using System.Windows.Media;
using Ralrarex.Visuals.SensorPlugin.Utils;

namespace Ralrarex.Visuals.SensorPlugin.UserControls;

public class StateIndicatorState<TStateValue> : IStateIndicatorState<TStateValue>
{
    private readonly Func<TStateValue, bool> _evalFunc;

    public StateIndicatorState(TStateValue stateValue, string text, Color color)
    {
        // For example, a state built with 3 answers HasValue(3) true and HasValue(4) false.
        _evalFunc = value => stateValue.Equals(value);
        Text = text;
        Color = color;
    }

    public StateIndicatorState(Func<TStateValue, bool> evalFunc, string text, Color color)
    {
        _evalFunc = evalFunc;
        Text = text;
        Color = color;
    }

    public string Text { get; }
    public Color Color { get; }

    public bool HasValue(TStateValue value)
    {
        return _evalFunc(value);
    }
}
