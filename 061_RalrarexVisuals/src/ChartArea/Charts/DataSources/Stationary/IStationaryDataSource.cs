/*
 * A disposable, startable and stoppable source that raises DataChanged with a full set of points.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using Ralrarex.Common.SensorPlugin;

namespace Ralrarex.Visuals.ChartArea.Charts.DataSources.Stationary
{
    public delegate void DataAddedHandler(IStationaryDataSource sender, IEnumerable<Point> data);

    public interface IStationaryDataSource : IHaveStartAndStoppableRefreshTrigger, IDisposable
    {
        event DataAddedHandler DataChanged;
    }
}
