/*
 * Spectrum output that FFTHandler fills, carrying Point arrays, with methods that set or clear its
 * IsActive flag.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using Ralrarex.Common.MetaData;
using Ralrarex.Common.Signals;

namespace Ralrarex.Plugins.Sensors.R600V.DeviceModels;

public class FFTSignal : Signal<Point[]>
{
    public FFTSignal(string id, string name, ISignalSource source)
        : base(id, name, source)
    {
    }

    public FFTSignal(string id, string name, ISignalSource source, IEnumerable<IMetaData> metaData)
        : base(id, name, source, metaData)
    {
    }

    public void OnNext(Point[] bins)
    {
        // Each sample is stamped with the time of emission, not the acquisition time of the source
        // samples.
        OnNextValue(new Sample<Point[]>(bins, DateTime.Now));
    }

    public void Activate()
    {
        IsActive = true;
    }

    public void Deactivate()
    {
        IsActive = false;
    }
}
