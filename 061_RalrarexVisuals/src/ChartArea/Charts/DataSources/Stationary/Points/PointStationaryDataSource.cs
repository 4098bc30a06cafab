/*
 * Combines a set of individually refreshing points into one chart series. StartRefreshTrigger
 * starts every point and listens for its PointChanged, which only marks the data dirty; a cyclic
 * timer, by default Timer(100), then raises DataChanged at most once per tick while the set is
 * started and dirty. Dispose stops everything and disposes each point.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Ralrarex.Common.Utils;
using Ralrarex.Visuals.ChartArea.Charts.DataSources.Stationary.Lines;
using MoreLinq.Extensions;
using Timer = Ralrarex.Common.Utils.Timer;

namespace Ralrarex.Visuals.ChartArea.Charts.DataSources.Stationary.Points
{
    public class PointStationaryDataSource : IPointStationaryDataSource
    {
        private readonly ITimer _cyclicDataChangedInvokeTrigger;

        private bool _dataHasChanged;
        private bool _triggerStarted;

        public PointStationaryDataSource(IEnumerable<IDataSourcePoint> points, ITimer dataChangedInvokeTrigger = null)
        {
            Points = points;
            _cyclicDataChangedInvokeTrigger = dataChangedInvokeTrigger ?? new Timer(100);
            _cyclicDataChangedInvokeTrigger.Elapsed += CyclicDataChangedInvokeTrigger_Elapsed;
        }

        public event DataAddedHandler DataChanged;

        public IEnumerable<IDataSourcePoint> Points { get; }

        public void StartRefreshTrigger()
        {
            Points.ForEach(point => point.StartRefreshTrigger());
            Points.ForEach(point => point.PointChanged += PointValueSource_OnPointChanged);

            _triggerStarted = true;
            _cyclicDataChangedInvokeTrigger.Start();
        }

        public void StopRefreshTrigger()
        {
            Points.ForEach(point => point.StopRefreshTrigger());
            Points.ForEach(point => point.PointChanged -= PointValueSource_OnPointChanged);

            _cyclicDataChangedInvokeTrigger.Stop();
            _triggerStarted = false;
        }

        public void Dispose()
        {
            StopRefreshTrigger();
            Points.ForEach(point => point.Dispose());
        }

        private void CyclicDataChangedInvokeTrigger_Elapsed(object sender, ElapsedEventArgs e)
        {
            try
            {
                // The handler stays detached while the event is raised, so a tick arriving
                // meanwhile has no effect, and finally re-attaches it even if a subscriber throws.
                _cyclicDataChangedInvokeTrigger.Elapsed -= CyclicDataChangedInvokeTrigger_Elapsed;

                InvokeDataChangedEvent();
            }
            finally
            {
                _cyclicDataChangedInvokeTrigger.Elapsed += CyclicDataChangedInvokeTrigger_Elapsed;
            }
        }

        private void InvokeDataChangedEvent()
        {
            // StopRefreshTrigger does not clear the dirty flag, so a change seen before stopping
            // is published on the first tick after a restart.
            if (!_dataHasChanged || !_triggerStarted)
            {
                return;
            }

            // The query is deferred, so coordinates are read and sorted by X when subscribers
            // enumerate it, not at this line.
            var points = Points.Select(point => new Point(point.XValue, point.YValue)).OrderBy(point => point.X);
            DataChanged?.Invoke(this, points);
            _dataHasChanged = false;
        }

        private void PointValueSource_OnPointChanged(object sender, PointChangedEventArgs e)
        {
            _dataHasChanged = true;
        }
    }
}
