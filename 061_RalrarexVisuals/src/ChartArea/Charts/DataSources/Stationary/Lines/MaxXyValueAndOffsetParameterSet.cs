/*
 * Groups the Y-maximum, X-maximum and X-offset device parameters of a line chart so they can be
 * handled together.
 */
using System.Collections.Generic;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Visuals.ChartArea.Charts.DataSources.Stationary.Lines;

public class MaxXyValueAndOffsetParameterSet
{
    public ILongParameter MaxValueParameterOnY { get; set; }

    public IFloatParameter MaxValueParameterOnX { get; set; }

    public IFloatParameter OffsetParameterOnX { get; set; }

    /// <summary>
    /// Returns the three parameters in Y max, X max, X offset order; any unset property appears as
    /// a null entry.
    /// </summary>
    public IEnumerable<IDeviceParameter> GetParameters()
    {
        return new List<IDeviceParameter>
            { MaxValueParameterOnY, MaxValueParameterOnX, OffsetParameterOnX };
    }
}
