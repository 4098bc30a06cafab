/*
 * Single chart point with a title, X and Y values and an active flag. It raises PointChanged and
 * has a start/stop refresh trigger.
 */
using Ralrarex.Common.SensorPlugin;

namespace Ralrarex.Visuals.ChartArea.Charts.DataSources.Stationary.Points;

public interface IDataSourcePoint : IHaveStartAndStoppableRefreshTrigger, IDisposable
{
    event EventHandler<PointChangedEventArgs> PointChanged;

    string Title { get; }

    double XValue { get; }

    double YValue { get; }

    bool IsActive { get; }

    public void AddIsActiveFunc(Func<IDataSourcePoint, bool> isActiveFunc);
}
