using System;

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.ChartData
{
    /// <summary>
    /// One point of the chart data: its time and the values of up to six series (a series names
    /// the member it reads, e.g. "Value1").
    /// </summary>
    public class SensorIndicationItem
    {
        public SensorIndicationItem(DateTime timeStamp, double value1, double value2, double value3, double value4, double value5, double value6)
        {
            TimeStamp = timeStamp;
            Value1 = value1;
            Value2 = value2;
            Value3 = value3;
            Value4 = value4;
            Value5 = value5;
            Value6 = value6;
        }

        public DateTime TimeStamp { get; }

        public double Value1 { get; }

        public double Value2 { get; }

        public double Value3 { get; }

        public double Value4 { get; }

        public double Value5 { get; }

        public double Value6 { get; }
    }
}
