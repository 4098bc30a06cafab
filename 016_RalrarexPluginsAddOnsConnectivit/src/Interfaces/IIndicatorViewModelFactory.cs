/*
 * Creates indicator view models for a content source, either of a given type or without one,
 * optionally restored from persisted data; it also maps each usable indicator type to a creator
 * for that source.
 */
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.DataSources;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicator;
using System;
using System.Collections.Generic;

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Interfaces
{
    public interface IIndicatorViewModelFactory
    {
        IIndicatorViewModel Create(Type type, ITileContentSource source, IndicatorPersistentData data = null);
        IIndicatorViewModel Create(ITileContentSource source, IndicatorPersistentData data = null);
        Dictionary<Type, Func<IIndicatorViewModel>> GetCreatorsForSource(ITileContentSource source);
    }
}
