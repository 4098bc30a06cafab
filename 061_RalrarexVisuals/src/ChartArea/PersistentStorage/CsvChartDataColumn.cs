/*
 * Pairs a CSV column header with its string values. ValuesCount calls Count() on each access,
 * which walks the sequence unless it is a collection.
 */
using System.Collections.Generic;
using System.Linq;

namespace Ralrarex.Visuals.ChartArea.PersistentStorage
{
    public class CsvChartDataColumn
    {
        public CsvChartDataColumn(string header, IEnumerable<string> values)
        {
            Header = header;
            Values = values;
        }

        public string Header { get; }
        public IEnumerable<string> Values { get; }
        public int ValuesCount => Values.Count();
    }
}
