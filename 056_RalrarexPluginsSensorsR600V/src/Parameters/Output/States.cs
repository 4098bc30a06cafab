/*
 * Two smoothing methods, numbered 0 and 1, each with a readable Description label.
 */
using System.ComponentModel;

namespace Ralrarex.Plugins.Sensors.R600V.Parameters.Output;

public enum States
{
    [Description("Moving average")]
    MovingAverage = 0,
    [Description("Exponential approximation")]
    ExponentialApproximation = 1
}
