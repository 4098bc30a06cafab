/*
 * Holds one CSV record as an ordered list of field strings, written left to right.
 */
using System.Collections.Generic;

namespace Ralrarex.Visuals.ChartArea.PersistentStorage
{
    public class CsvChartDataRow
    {
        public CsvChartDataRow(List<string> values)
        {
            Values = values;
        }

        public List<string> Values { get; }
    }
}
