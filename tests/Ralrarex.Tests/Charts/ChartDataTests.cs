using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Caliburn.Micro;
using Ralrarex.Common.Notifications;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.Numeric;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Builders;
using Ralrarex.Common.Utils;
using Ralrarex.Tests.Common;
using Ralrarex.Tests.Devices;
using Ralrarex.Visuals.ChartArea.Charts.Axes;
using Ralrarex.Visuals.ChartArea.Charts.Data;
using Ralrarex.Visuals.ChartArea.Charts.DataSources.OverTime;
using Ralrarex.Visuals.ChartArea.Components;
using Ralrarex.Visuals.ChartArea.PersistentStorage;
using Xunit;

namespace Ralrarex.Tests.Charts
{
    /// <summary>
    /// The parts of a chart area that run without WPF: the data a device signal feeds in, the Y
    /// range that auto scale takes from it, the time window of the X axis and the CSV export. The
    /// chart control itself (the LanneRen stand-in) is a WPF control and does not run here.
    /// </summary>
    [Collection(AppDataCollection.Name)]
    public class ChartDataTests
    {
        [Fact]
        public void A_device_signal_feeds_its_samples_scaled_into_the_chart_and_the_auto_scaled_range_follows_them()
        {
            using var setup = new SensorOnStandIn();
            var builder = (INumericSignalBuilder)new NumericSignalBuilder<NumericSignal>().WithTitle("Distance").WithId("PD_In_SubIndex1").WithFactor(0.1);
            var signal = (INumericSignal)builder.Build(null);
            // Both lists are filled from event handlers that can run off the test thread, so each
            // is locked when written and when read.
            var signaled = new List<NumericSignaledEventArgs>();
            signal.Signaled += (s, e) => { lock (signaled) signaled.Add(e); };
            // Meters from the device, millimeters on the chart.
            using var dataSource = new NumericSignalOverTimeDataSource(signal, 1000);
            var charted = new List<OverTimeGraphData>();
            using var added = new SemaphoreSlim(0);
            // There is one Release for each DataAdded call, so each Wait below waits for one
            // batch. Each send is awaited before the next, which keeps the two samples in order.
            dataSource.DataAdded += (s, data) => { lock (charted) charted.AddRange(data); added.Release(); };

            signal.AssignDevice(setup.Sensor);
            setup.Device.SendProcessDataIn(new byte[] { 0xFF, 0x38, 0x01 });
            Assert.True(added.Wait(TimeSpan.FromSeconds(10)));
            setup.Device.SendProcessDataIn(new byte[] { 0x01, 0x2C, 0x00 });
            Assert.True(added.Wait(TimeSpan.FromSeconds(10)));

            lock (charted)
            {
                // The sequences are compared in order: every charted value must be its signaled
                // value times 1000, with the same acquisition time.
                Assert.Equal(signaled.Select(e => e.Value * 1000), charted.Select(d => d.Value));
                Assert.Equal(signaled.Select(e => e.AcquisitionTime), charted.Select(d => d.AcquisitionTime));
                // Two different values give a span above zero, so the padding checked below is not
                // the flat case.
                Assert.NotEqual(charted[0].Value, charted[1].Value);

                // As the chart over time does it: 10 % of the span added at each end.
                var min = charted.Min(d => d.Value);
                var max = charted.Max(d => d.Value);
                var range = new AutoScaleDescriptor(min, max, x => NumberFormat.Decimal.GetSmallestDisplayableValueChange(x) * 10, 10);
                // For example, with min 0 and max 100 the expected range would run from -10 to
                // 110.
                Assert.Equal(min - (max - min) / 10, range.MinRangeForLinearScale, 6);
                Assert.Equal(max + (max - min) / 10, range.MaxRangeForLinearScale, 6);
            }
        }

        [Fact]
        public void Auto_scale_widens_a_flat_or_empty_range_and_gives_none_for_no_data()
        {
            // A constant signal: the span is 0, so the range is padded to the smallest width the
            // number format shows (10 times 0.001 around 5).
            var flat = new AutoScaleDescriptor(5, 5, x => NumberFormat.Decimal.GetSmallestDisplayableValueChange(x) * 10, 10);
            Assert.Equal(4.995, flat.MinRangeForLinearScale, 9);
            Assert.Equal(5.005, flat.MaxRangeForLinearScale, 9);

            // No data yet: no range at all.
            var none = new AutoScaleDescriptor(double.NaN, double.NaN, x => 0, 10);
            Assert.True(double.IsNaN(none.MinRangeForLinearScale) && double.IsNaN(none.MaxRangeForLinearScale));
        }

        [Fact]
        public void The_log_scale_starts_at_a_power_of_ten_not_above_the_smallest_value()
        {
            // 99.6 rounds to 100, and 0.5 lies between zero and one: neither may start the axis
            // above itself.
            Assert.Equal(10, new AutoScaleDescriptor(99.6, 500, null).MinRangeForLogScale, 9);
            Assert.Equal(0.1, new AutoScaleDescriptor(0.5, 500, null).MinRangeForLogScale, 9);
        }

        [Fact]
        public void The_toolbar_offers_reset_view_for_zoom_or_scale_options_without_a_pause_option()
        {
            // Either option alone is enough to make HasViewControlOption true.
            Assert.True(new ChartToolbarViewModel { HasRectangleZoomOption = true }.HasViewControlOption);
            Assert.True(new ChartToolbarViewModel { HasGrowOnlyScaleOptionAxisY = true }.HasViewControlOption);
        }

        [Fact]
        public void The_time_window_takes_minutes_and_seconds_within_its_limits_and_keeps_the_code_range_for_no_time()
        {
            var label = new AxisLabelViewModel("Time", Unit.Second);
            // The range set by code is 45 s, shown as mm:ss, and 3599 s (59:59) is the upper
            // limit.
            label.ConfigureAsTimeLabel(45);
            Assert.Equal("00:45", label.MaxRangeText);
            Assert.Equal("max. 59:59", label.RangeLimitText);

            // The text is read as minutes:seconds, so "1:30" is 90 s, and it is written back with
            // two digits for each part.
            label.MaxRangeText = "1:30";
            Assert.Equal(90, label.MaxRangeByUser);
            Assert.Equal("01:30", label.MaxRangeText);

            label.MaxRangeText = "99:00";
            // 99 minutes exceed the limit, so the value is cut to 3599 s.
            Assert.Equal(3599, label.MaxRangeByUser);

            label.MaxRangeText = "0:02";
            // Two seconds is below the lower limit, so the value is raised to 5 s.
            Assert.Equal(5, label.MaxRangeByUser);

            // No time span in the text: the range by code (45 s) is taken.
            label.MaxRangeText = "later";
            Assert.Equal(45, label.MaxRangeByUser);
        }

        [Fact]
        public void Histogram_data_is_exported_to_csv_with_its_bins_edges_and_units()
        {
            // A Guid in the name keeps runs from sharing a file, and finally deletes the file even
            // when an assert fails.
            var path = Path.Combine(Path.GetTempPath(), $"histogram-{Guid.NewGuid():N}.csv");
            var aggregator = new EventAggregator();
            var notificationService = new NotificationService(aggregator);
            var storage = new CsvChartDataStorage(notificationService);
            var x = new ChartAxisConfig("Distance", Unit.Meter);
            var y = new ChartAxisConfig("Count", Unit.None);
            var data = new IChartData[] { new ChartHistogramBarsData(new[] { new HistogramBarData(3), new HistogramBarData(12) }) };

            try
            {
                // Three edges make two bins, so the file holds a header and two rows.
                storage.Save(x, y, new[] { 0.5, 1.5, 2.5 }, data, path);

                var lines = File.ReadAllLines(path);
                Assert.Equal(3, lines.Length);
                Assert.Contains("Distance start [Meter]", lines[0]);
                Assert.Contains("Distance end [Meter]", lines[0]);
                // An axis with no unit gets no unit in brackets in the header.
                Assert.DoesNotContain("[None]", lines[0]);
                var separator = CultureUtils.OriginalCurrentCulture.TextInfo.ListSeparator;
                // Each row splits on the original culture's list separator into four fields: the
                // bin number counting from 1, its start edge, its end edge, each with three
                // decimals, and its count.
                var first = lines[1].Split(separator);
                var second = lines[2].Split(separator);
                Assert.Equal(new[] { "1", 0.5.ToString("0.000", CultureUtils.OriginalCurrentCulture), 1.5.ToString("0.000", CultureUtils.OriginalCurrentCulture), "3" }, first);
                Assert.Equal(new[] { "2", 1.5.ToString("0.000", CultureUtils.OriginalCurrentCulture), 2.5.ToString("0.000", CultureUtils.OriginalCurrentCulture), "12" }, second);
            }
            finally
            {
                File.Delete(path);
            }
        }
    }
}
