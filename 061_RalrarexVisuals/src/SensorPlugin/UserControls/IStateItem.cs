/*
 * State item pairing a title with an enum flag value.
 */
using System;

namespace Ralrarex.Visuals.SensorPlugin.UserControls;

public interface IStateItem {
    string Title { get; }
    Enum   Flag  { get; }
}
