/*
 * Histogram of ulong bins with a read-write cyclic update period in milliseconds, a bin count, the
 * bin values, and a ValuesChanged event that carries a sequence. It also brings in the sync,
 * refresh-trigger, assignment and disposal contracts.
 */
using System;
using System.Collections.Generic;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer
{
    public interface IHistogramParameterCollection : IDeviceAssignable, ISyncable, IHaveStartAndStoppableRefreshTrigger, IDisposable
    {
        event EventHandler<DeviceModel.Parameters.ValueChangedEventArgs<IEnumerable<ulong>>> ValuesChanged;

        ulong CyclicUpdateTimeMs { get; set; }

        IEnumerable<ulong> GetBinValues();

        int GetNumberOfBins();
    }
}
