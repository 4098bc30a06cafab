/*
 * Exports chart data to CSV files and reports the outcome through the notification service. Save
 * keeps the axis configs, X-axis major ticks, data and culture in fields, then builds columns,
 * transposes them into rows padded with empty strings, writes the file and shows an info
 * notification. On failure it shows an error notification and logs the exception. SaveMultiChart
 * builds rows with CsvMultiChartStorage on a background task, hands that task to the notification
 * service with completion and fault texts, and only logs exceptions. Both paths write through
 * WriteDataToCsv, where the header is simply the first row.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using Ralrarex.Common.Logging;
using Ralrarex.Common.Notifications;
using Ralrarex.Common.Services.BackgroundTasks;
using Ralrarex.Common.Utils;
using Ralrarex.Visuals.ChartArea.Charts.Axes;
using Ralrarex.Visuals.ChartArea.Charts.Data;
using CsvHelper;
using CsvHelper.Configuration;

namespace Ralrarex.Visuals.ChartArea.PersistentStorage
{
    public class CsvChartDataStorage : IChartDataStorage
    {
        /// <summary>
        /// Three decimals in the current culture's format: 1.23456 becomes "1.235", or "1,235" in a
        /// culture that uses a comma as the decimal separator.
        /// </summary>
        private const string DecimalValueFormat = "0.000";
        /// <summary>
        /// Whole numbers, used for bin numbers and histogram values.
        /// </summary>
        private const string HistogramValueFormat = "0";

        private static readonly ILogger Logger = Ralrarex.Common.Logging.Logger<CsvChartDataStorage>.Create();
        private readonly INotificationService _notificationService;

        /// <summary>
        /// Save sets these fields before the column builders read them, so the builders work only
        /// after Save has filled them. SaveMultiChart sets only _culture.
        /// </summary>
        private CultureInfo _culture;
        private IEnumerable<IChartData> _data;
        private double[] _majorTicksOfAxisX;
        private IChartAxisConfig _xAxisConfig;
        private IChartAxisConfig _yAxisConfig;

        public CsvChartDataStorage(INotificationService notificationService)
        {
            _notificationService = notificationService;
        }

        public void Save(IChartAxisConfig xAxisConfig,
            IChartAxisConfig yAxisConfig,
            double[] majorTicksOfAxisX,
            IEnumerable<IChartData> data,
            string filePath)
        {
            _xAxisConfig = xAxisConfig;
            _yAxisConfig = yAxisConfig;
            _majorTicksOfAxisX = majorTicksOfAxisX;
            _data = data;
            // The culture controls the number formatting and the CsvHelper configuration, so both
            // the decimal separator and the field delimiter follow it.
            _culture = CultureUtils.OriginalCurrentCulture;

            try
            {
                // The steps run in order, and the notification is only reached after the file was
                // written without an exception.
                var dataColumns = GenerateCsvDataColumns();
                var dataRows = ConvertColumnsToRows(dataColumns);
                WriteDataToCsv(dataRows, filePath);

                // The action opens the written file in its default application.
                var action = new NotificationAction(
                    () => SystemApps.TryOpenInDefaultApplication(filePath, _notificationService),
                    "Open CSV",
                    true);
                _notificationService.NotifyInfo("Chart data saved",
                    $"Click to open \"{filePath}\"",
                    new DisplayOptions(DisplayDuration.For5Seconds),
                    action);
            }
            catch (IOException ex)
            {
                // IOException is caught before the general Exception, so a locked or in-use file
                // gets the more specific message.
                var message =
                    $"Chart data could not be saved to file [{filePath}]. This could be because the file is already in use by another program.";
                HandleException(ex, message);
            }
            catch (Exception ex)
            {
                var message = $"Chart data could not be saved to file [{filePath}].";
                HandleException(ex, message);
            }
        }

        /// <summary>
        /// Unlike Save, failures here are only logged. The user is told of them through the fault
        /// text attached to the task's notification. Awaiting exportTask rethrows the task's
        /// exception, which lets the catch blocks log it.
        /// </summary>
        public async Task SaveMultiChart(Dictionary<string, ChartLineData> data, string filePath)
        {
            _culture = CultureUtils.OriginalCurrentCulture;

            try
            {
                var action = new NotificationAction(
                    () => SystemApps.TryOpenInDefaultApplication(filePath, _notificationService),
                    "Open CSV",
                    true);

                var options = new TaskOptions("Processing data for export...",
                    "For large data export can take a few seconds.",
                    null);
                options.AddCompletionInfo("Chart data saved",
                    $"Click to open \"{filePath}\"",
                    action,
                    NotificationType.Info);
                options.AddFaultedInfo("Data export failed",
                    "Make sure the file is not already opened in an other program. More information can be found in the log file",
                    null,
                    NotificationType.Error);

                // Row building and the file write run on a thread-pool thread. The data dictionary
                // and _culture are read from there.
                var exportTask = Task.Run(() =>
                {
                    var dataStorage = new CsvMultiChartStorage();
                    var dataRows = dataStorage.CalculateChartRows(data, _culture);
                    WriteDataToCsv(dataRows, filePath);
                });

                // The task goes to the notification service before it is awaited, together with
                // options that carry separate completion and fault texts.
                _notificationService.Notify(exportTask, options, new DisplayOptions(DisplayDuration.For5Seconds));
                await exportTask;
            }
            catch (IOException ex)
            {
                var message =
                    $"Chart data could not be saved to file [{filePath}]. This could be because the file is already in use by another program.";
                Logger.Warning(ex, message);
            }
            catch (Exception ex)
            {
                var message = $"Chart data could not be saved to file [{filePath}].";
                Logger.Warning(ex, message);
            }
        }

        /// <summary>
        /// Shows the given message as an error for 30 seconds with no action, and logs the
        /// exception with a fixed text.
        /// </summary>
        private void HandleException(Exception e, string notificationMessage)
        {
            _notificationService.NotifyError("Attention", notificationMessage, new DisplayOptions(DisplayDuration.For30Seconds), null);
            Logger.Warning(e, "Error in saving chart data to csv.");
        }

        /// <summary>
        /// Columns follow the order of _data: two per line series (X, Y) and four per histogram
        /// (bin number, start X, end X, value). Any other IChartData type throws
        /// ArgumentOutOfRangeException, which Save's general catch reports.
        /// </summary>
        private IEnumerable<CsvChartDataColumn> GenerateCsvDataColumns()
        {
            var columns = new List<CsvChartDataColumn>();

            foreach (var chartData in _data)
            {
                switch (chartData)
                {
                    case ChartLineData lineData:
                        var (xDataColumn, yDataColumn) = GenerateColumns(lineData);
                        columns.Add(xDataColumn);
                        columns.Add(yDataColumn);
                        continue;
                    case ChartHistogramBarsData histogramBarsData:
                        var (barColumn, startXColumn, endXColumn, yValueColumn) = GenerateColumns(histogramBarsData);
                        columns.Add(barColumn);
                        columns.Add(startXColumn);
                        columns.Add(endXColumn);
                        columns.Add(yValueColumn);
                        continue;
                    default:
                        throw new ArgumentOutOfRangeException(nameof(chartData));
                }
            }

            return columns;
        }

        private (CsvChartDataColumn axisXColumn, CsvChartDataColumn axisYColumn) GenerateColumns(
            ChartLineData data)
        {
            // Each point adds one X and one Y string, so both columns always have the same length.
            IEnumerable<Point> rawData = data.GetData();

            var xValues = new List<string>();
            var yValues = new List<string>();

            foreach (var point in rawData)
            {
                xValues.Add(point.X.ToString(DecimalValueFormat, _culture));
                yValues.Add(point.Y.ToString(DecimalValueFormat, _culture));
            }

            // A null label becomes empty, and a unit other than Unit.None is added in brackets,
            // for example "Time [s]".
            string xAxisLabel = _xAxisConfig.LabelForStoring ?? "";
            string yAxisLabel = _yAxisConfig.LabelForStoring ?? "";

            if (_xAxisConfig.UnitForStoring != Unit.None)
            {
                xAxisLabel += $" [{_xAxisConfig.UnitForStoring}]";
            }

            if (_yAxisConfig.UnitForStoring != Unit.None)
            {
                yAxisLabel += $" [{_yAxisConfig.UnitForStoring}]";
            }

            var xDataColumn = new CsvChartDataColumn(xAxisLabel, xValues);
            var yDataColumn = new CsvChartDataColumn(yAxisLabel, yValues);

            return (xDataColumn, yDataColumn);
        }

        private (CsvChartDataColumn barColumn, CsvChartDataColumn startXColumn, CsvChartDataColumn endXColumn,
            CsvChartDataColumn yValueColumn) GenerateColumns(
                ChartHistogramBarsData data)
        {
            var barData = data.GetData().ToList();
            var barColumn = new List<string>();
            var startX = new List<string>();
            var endX = new List<string>();
            var yValue = new List<string>();

            double[] relevantXAxisValues = _majorTicksOfAxisX;
            // Start and end X are filled only when there is exactly one more tick than there are
            // bars, so that ticks i and i+1 bound bar i. For example, 3 bars need 4 ticks. With
            // any other tick count, both X columns stay empty and only the bin numbers and values
            // are written.
            bool includeXAxis = relevantXAxisValues.Length == barData.Count + 1;

            int barIndex = 0;
            foreach (var histogramBarData in barData)
            {
                // Bins are numbered from 1, not from the 0-based barIndex.
                barColumn.Add((barIndex + 1).ToString(HistogramValueFormat, _culture));
                yValue.Add(histogramBarData.Value.ToString(HistogramValueFormat, _culture));

                if (includeXAxis)
                {
                    startX.Add(relevantXAxisValues[barIndex].ToString(DecimalValueFormat, _culture));
                    endX.Add(relevantXAxisValues[barIndex + 1].ToString(DecimalValueFormat, _culture));
                }

                barIndex++;
            }

            // Unlike the line case, a null X label is not replaced, but concatenating with null
            // still works and yields just " start" and " end".
            string startXAxisLabel = _xAxisConfig.LabelForStoring + " start";
            string endXAxisLabel = _xAxisConfig.LabelForStoring + " end";
            string yAxisLabel = _yAxisConfig.LabelForStoring ?? "";

            if (_xAxisConfig.UnitForStoring != Unit.None)
            {
                startXAxisLabel += $" [{_xAxisConfig.UnitForStoring}]";
                endXAxisLabel += $" [{_xAxisConfig.UnitForStoring}]";
            }

            if (_yAxisConfig.UnitForStoring != Unit.None)
            {
                yAxisLabel += $" [{_yAxisConfig.UnitForStoring}]";
            }

            var barIndexColumn = new CsvChartDataColumn("Bin #", barColumn);
            var startXDataColumn = new CsvChartDataColumn(startXAxisLabel, startX);
            var endXDataColumn = new CsvChartDataColumn(endXAxisLabel, endX);
            var yValueDataColumn = new CsvChartDataColumn(yAxisLabel, yValue);

            return (barIndexColumn, startXDataColumn, endXDataColumn, yValueDataColumn);
        }

        /// <summary>
        /// Rows are written in order with header records turned off, because the header is already
        /// the first row. The StreamWriter creates or overwrites the file, and disposing both
        /// writers flushes it.
        /// </summary>
        private void WriteDataToCsv(IEnumerable<CsvChartDataRow> rows, string filePath)
        {
            if (rows == null)
            {
                throw new ArgumentNullException(nameof(rows));
            }

            if (string.IsNullOrEmpty(filePath))
            {
                throw new ArgumentException(nameof(filePath));
            }

            using (var writer = new StreamWriter(filePath))
            {
                var csvConfig = new CsvConfiguration(_culture) { HasHeaderRecord = false };
                using (var csvWriter = new CsvHelper.CsvWriter(writer, csvConfig))
                {
                    WriteRowsInCsv(csvWriter, rows);
                }
            }
        }

        /// <summary>
        /// Transposes the columns into rows: first a header row, then one row per value index up to
        /// the longest column, with empty strings where a column is shorter. For example, columns
        /// of 3 and 5 values give 1 header row and 5 data rows, and the last two rows have an empty
        /// first field.
        /// </summary>
        private static IEnumerable<CsvChartDataRow> ConvertColumnsToRows(IEnumerable<CsvChartDataColumn> columns)
        {
            var csvRows = new List<CsvChartDataRow>();

            var header = new CsvChartDataRow(columns.Select(column => column.Header).ToList());
            csvRows.Add(header);

            // Appending 0 keeps Max from throwing when there are no columns, which leaves a result
            // with the header row only.
            var maxColumnCount = columns.Select(column => column.ValuesCount).Concat(new[] { 0 }).Max();
            for (int columnIndex = 0; columnIndex < maxColumnCount; columnIndex++)
            {
                var csvRow = new List<string>();

                foreach (var column in columns)
                {
                    if (column.ValuesCount > columnIndex)
                    {
                        // ElementAt is indexed for lists, which both column builders pass in;
                        // other sequences would be walked again for each value.
                        string value = column.Values.ElementAt(columnIndex);
                        csvRow.Add(value);
                    }
                    else
                    {
                        csvRow.Add(string.Empty);
                    }
                }

                var row = new CsvChartDataRow(csvRow);
                csvRows.Add(row);
            }

            return csvRows;
        }

        private static void WriteRowsInCsv(IWriter csvWriter, IEnumerable<CsvChartDataRow> rows)
        {
            foreach (var row in rows)
            {
                // Each value becomes one field, and NextRecord ends the line after every row.
                row.Values.ForEach(csvWriter.WriteField);
                csvWriter.NextRecord();
            }
        }
    }
}
