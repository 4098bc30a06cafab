/*
 * Stationary source made of individual points listed in Points. It names
 * IHaveStartAndStoppableRefreshTrigger, which it also gets through IStationaryDataSource.
 */
using Ralrarex.Common.SensorPlugin;
using Ralrarex.Visuals.ChartArea.Charts.DataSources.Stationary.Lines;

namespace Ralrarex.Visuals.ChartArea.Charts.DataSources.Stationary.Points;

public interface IPointStationaryDataSource : IStationaryDataSource, IHaveStartAndStoppableRefreshTrigger
{
    IEnumerable<IDataSourcePoint> Points { get; }
}
