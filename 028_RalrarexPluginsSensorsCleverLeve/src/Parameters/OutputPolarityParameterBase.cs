using System.Collections.Generic;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Base.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;

namespace Ralrarex.Plugins.Sensors.CleverLevel.Parameters;

/// <summary>
/// Base of the switches' output polarity, with the shared polarity states.
/// </summary>
public abstract class OutputPolarityParameterBase : PolarityParameterBase
{
    protected OutputPolarityParameterBase(LongParameter parameter) : base(parameter)
    {
    }

    /// <summary>
    /// Raw 0 is normally open and raw 1 normally closed, as the Flex models map them.
    /// </summary>
    protected static IEnumerable<DeviceState> CreateStates() =>
        new List<DeviceState>
        {
            new(0, States.NormallyOpenNo),
            new(1, States.NormallyClosedNc)
        };
}
