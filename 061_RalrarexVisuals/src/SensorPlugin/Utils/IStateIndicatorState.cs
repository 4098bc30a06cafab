/*
 * Indicator state with text and color that tells whether it matches a value.
 */
using System.Windows.Media;

namespace Ralrarex.Visuals.SensorPlugin.Utils;

public interface IStateIndicatorState<in TStateValue> {
    string Text { get; }
    Color Color { get; }

    bool HasValue(TStateValue value);
}
