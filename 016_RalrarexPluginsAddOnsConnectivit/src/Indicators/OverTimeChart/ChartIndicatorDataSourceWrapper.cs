/*
 * Gives the chart its own data-source object that passes everything through to a
 * ChartIndicatorViewModel. Its explicit interface members forward DataAdded,
 * SamplingIntervalChanged and SamplingInterval to that view model. Handlers added here are
 * attached directly to the view model's events, so a handler stays subscribed until it is removed
 * through the wrapper or the view model.
 */
using System;

using Ralrarex.Common.Signals;
using Ralrarex.Visuals.ChartArea.Charts.DataSources.OverTime;

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicators.OverTimeChart
{
    public class ChartIndicatorDataSourceWrapper : IOverTimeDataSource, IHaveSamplingInterval, IDisposable
    {
        private readonly ChartIndicatorViewModel _chartIndicatorViewModel;

        public ChartIndicatorDataSourceWrapper(ChartIndicatorViewModel chartIndicatorViewModel)
        {
            _chartIndicatorViewModel = chartIndicatorViewModel;
        }

        event EventHandler<SamplingIntervalChangedEventArgs> IHaveSamplingInterval.SamplingIntervalChanged
        {
            add
            {
                _chartIndicatorViewModel.SamplingIntervalChanged += value;
            }

            remove
            {
                _chartIndicatorViewModel.SamplingIntervalChanged -= value;
            }
        }

        event DataAddedHandler IOverTimeDataSource.DataAdded
        {
            add
            {
                _chartIndicatorViewModel.DataAdded += value;
            }

            remove
            {
                _chartIndicatorViewModel.DataAdded -= value;
            }
        }

        TimeSpan IHaveSamplingInterval.SamplingInterval
        {
            get
            {
                return _chartIndicatorViewModel.SamplingInterval;
            }
        }

        /// <summary>
        /// Does nothing: the wrapped view model is not disposed here and keeps its own lifetime.
        /// </summary>
        void IDisposable.Dispose()
        {
        }
    }
}
