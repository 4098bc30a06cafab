/*
 * Creates indicators of one declared type from construction parameters.
 */
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicator;
using System;

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Interfaces
{
    public interface ITypedIndicatorFactory
    {
        Type IndicatorType { get; }
        IIndicatorViewModel Create(IndicatorConstructionParameters parameters);
    }
}
