/*
 * Groups six optional device parameters and returns them together as one list: two long X values
 * and two float Y values for a gradient, plus float start and stop values for a cut-off.
 */
using System.Collections.Generic;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Visuals.ChartArea.Charts.DataSources.Stationary.Lines;

public class GradientAndCutOffParameterSet
{
    public ILongParameter? GradientParameter1OnX { get; set; }
    public ILongParameter? GradientParameter2OnX { get; set; }
    public IFloatParameter? GradientParameter1OnY { get; set; }
    public IFloatParameter? GradientParameter2OnY { get; set; }
    public IFloatParameter? CuttingParameterStart { get; set; }
    public IFloatParameter? CuttingParameterStop { get; set; }

    public IEnumerable<IDeviceParameter> GetParameters()
    {
        // Unset properties are null, so the list always has exactly six entries but may contain
        // nulls, and callers iterating it must handle them.
        return new List<IDeviceParameter>
               {
                   GradientParameter1OnX,
                   GradientParameter2OnX,
                   GradientParameter1OnY,
                   GradientParameter2OnY,
                   CuttingParameterStart,
                   CuttingParameterStop
               };
    }
}
