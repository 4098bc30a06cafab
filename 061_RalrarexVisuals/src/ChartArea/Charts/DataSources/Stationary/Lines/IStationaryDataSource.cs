/*
 * Stationary data source whose DataChanged event, typed by this namespace's own DataAddedHandler,
 * passes WPF Points. Its refresh trigger can be started and stopped.
 */
using System.Windows;
using Ralrarex.Common.SensorPlugin;

namespace Ralrarex.Visuals.ChartArea.Charts.DataSources.Stationary.Lines;

public delegate void DataAddedHandler(IStationaryDataSource sender, IEnumerable<Point> points);

public interface IStationaryDataSource : IHaveStartAndStoppableRefreshTrigger, IDisposable
{
    event DataAddedHandler DataChanged;
}
