/*
 * Merges several named line series into one CSV table keyed by X value. GenerateDataColumns builds
 * a shared time column of distinct X values in first-seen order, and one column per series with
 * NaN wherever that series has no point at that X. CalculateChartRows transposes these columns
 * into rows, sorts the rows by time and writes NaN as an empty field. It puts a header first, made
 * of "Time (rel) [s]" followed by the series names. Exceptions are logged at debug level and
 * rethrown.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using Ralrarex.Common.Logging;
using Ralrarex.Visuals.ChartArea.Charts.Data;

namespace Ralrarex.Visuals.ChartArea.PersistentStorage;

public class CsvMultiChartStorage
{
    private const string FourDecimalsValueFormat = "0.0000";
    private static readonly ILogger Logger = Logger<CsvMultiChartStorage>.Create();

    public List<CsvChartDataRow> CalculateChartRows(Dictionary<string, ChartLineData> data, CultureInfo stringCulture)
    {
        try
        {
            var timeColumn = new List<double>();
            var dataColumns = data.ToDictionary(chartLineData => chartLineData.Key, _ => new List<double>());

            GenerateDataColumns(data, timeColumn, dataColumns);

            var dataMatrix = dataColumns.Select(dataValue => dataValue.Value).ToList();
            // The time column goes first, so index 0 of each row is its X value, which the sort
            // and the header both depend on.
            dataMatrix.Insert(0, timeColumn);

            var processedChartRows = new List<CsvChartDataRow>();
            var csvRows = new List<List<double>>();

            var rowIndex = 0;
            // Every data column is as long as the time column. With no series, the loop does not
            // run and only the header row is returned.
            while (rowIndex < dataMatrix[0].Count)
            {
                csvRows.Add(Enumerable.Range(0, dataMatrix.Count)
                    .Select(columnIndex => dataMatrix[columnIndex][rowIndex])
                    .ToList());

                ++rowIndex;
            }


            // The time column is in first-seen order across the series, so this sort puts all rows
            // into ascending X order.
            csvRows = csvRows.OrderBy(row => row[0]).ToList();


            foreach (var row in csvRows)
            {
                var recordFields = row.Select(value =>
                    double.IsNaN(value)
                        ? ""
                        : value.ToString(FourDecimalsValueFormat, stringCulture)).ToList();
                var csvRow = new CsvChartDataRow(recordFields);
                processedChartRows.Add(csvRow);
            }

            var header = dataColumns.Select(dataValue => dataValue.Key).ToList();
            header.Insert(0, "Time (rel) [s]");
            var csvHeader = new CsvChartDataRow(header);
            processedChartRows.Insert(0, csvHeader);

            return processedChartRows;
        }
        catch (Exception ex)
        {
            Logger.Debug(ex, "Error while exporting multi chart data to svn.");
            throw;
        }
    }

    private static void GenerateDataColumns(Dictionary<string, ChartLineData> data,
        List<double> timeColumn,
        Dictionary<string, List<double>> dataColumns)
    {
        // Maps each X value to its row index. When an X first appears, every column gets a NaN at
        // that row, so all columns stay the same length. Example: series A at X 0 and 1, and
        // series B at X 1 and 2, give times 0, 1, 2, with A = [a0, a1, NaN] and B = [NaN, b1, b2].
        var idxForValueDictionary = new Dictionary<double, int>();
        var currentColumnLength = 0;

        foreach (var chartLineData in data)
        {
            // Points whose Y is NaN are skipped, so they add no time row.
            foreach (var point in chartLineData.Value.GetData().ToArray().Where(point => !double.IsNaN(point.Y))
                         .ToArray())
            {
                if (idxForValueDictionary.TryAdd(point.X, currentColumnLength))
                {
                    timeColumn.Add(point.X);
                    currentColumnLength++;
                    foreach (var dataColumn in dataColumns)
                    {
                        dataColumn.Value.Add(double.NaN);
                    }
                }

                var idxForAddingPoint = idxForValueDictionary[point.X];
                // When one series has two points at the same X, the later Y overwrites the earlier
                // one.
                dataColumns[chartLineData.Key][idxForAddingPoint] = point.Y;
            }
        }
    }
}
