/*
 * Bin counts are ulong. CyclicUpdateTimeMs is read-only here but set on the builder.
 * ResetDataCommand is settable, so it can be attached after build.
 */
using System.Collections.Generic;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.PropertyInterfaces;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Histograms;

public interface IHistogramParameterSet : ICompositeParameterBase<ulong>, IHaveStartAndStoppableRefreshTrigger, IHaveUnit
{
    IEnumerable<ulong> GetBinValues();
    int CyclicUpdateTimeMs { get; }
    int GetNumberOfBins();
    IDeviceCommand ResetDataCommand { get; set; }
}
