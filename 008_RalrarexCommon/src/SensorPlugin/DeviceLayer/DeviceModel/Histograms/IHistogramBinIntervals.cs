/*
 * Bin interval values arrive as float in change events, but GetValues returns doubles.
 */
using System.Collections.Generic;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Histograms;

public interface IHistogramBinIntervals : ICompositeParameterBase<float>
{
    int GetNumberOfValues();
    IEnumerable<double> GetValues();
}
