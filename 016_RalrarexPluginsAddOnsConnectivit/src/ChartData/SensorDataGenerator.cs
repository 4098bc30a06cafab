/*
 * Produces synthetic six-channel sensor readings for a real-time chart. A background thread
 * launched by Start creates one point every 20 ms and puts it in a private buffer under _sync.
 * UpdateDataSource, called from elsewhere, moves the buffered points into DataSource under the
 * same lock and trims it. GenerateInitialData backfills DataSource beforehand. Every point comes
 * from CreatePoint, which shares one seeded Random, one counter and six drift offsets across all
 * its callers.
 */
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.ChartData
{
    public class SensorDataGenerator
    {
        /// <summary>
        /// Size of the rolling window: it caps both the buffer and DataSource and sets the backfill
        /// span, 1000 × 20 ms = 20 s.
        /// </summary>
        private const int InitialDataPointsCount = 1000;

        /// <summary>
        /// Loop period and timestamp spacing; CreatePoint also uses it as the exclusive upper bound
        /// of the drift step, so changing it changes that range too.
        /// </summary>
        private const int DataGenerationIntervalMilliseconds = 20;

        public RealTimeDataCollection DataSource { get; } = new RealTimeDataCollection();
        private readonly List<SensorIndicationItem> _buffer = new List<SensorIndicationItem>();
        /// <summary>
        /// Seed 1 gives every instance the same sequence; reordering the draws in CreatePoint
        /// changes every generated value.
        /// </summary>
        private readonly Random _random = new Random(1);
        private readonly object _sync = new object();

        private int _counter;

        private SensorIndicationItem CreatePoint(DateTime timeStamp)
        {
            _counter++;
            double t = timeStamp.ToOADate();
            // OADate counts days, so 20 ms is about 2.31e-7; multiplied by 250000, the phase
            // advances about 0.058 radian per point.
            t = t * 1000000 / 4;

            // The divisor is redrawn on each call (300..499, upper bound exclusive), so a step of
            // 10..19 with random sign happens only when the counter is a multiple of that draw.
            if (_counter % _random.Next(300, 2 * 250) == 0)
                _yAddition1 += _random.Next(10, DataGenerationIntervalMilliseconds) * Math.Sign(_random.NextDouble() - 0.5);
            // Outside ±30 the offset is pulled back by 10 per point rather than clamped: 25 + 19 =
            // 44 becomes 34, then 24 on the next point; the same pattern repeats for each channel.
            if (_yAddition1 < -2 * 3 * 5)
                _yAddition1 += 2 * 5;
            if (_yAddition1 > 2 * 3 * 5)
                _yAddition1 -= 2 * 5;
            double y1 = 5 * Math.Sin(2.5 * Math.Cos(t)) + 5 * 20 + (_random.NextDouble() - 0.5) * 5 + _yAddition1;

            if (_counter % _random.Next(100, 300) == 0)
                _yAddition2 += _random.Next(10, DataGenerationIntervalMilliseconds) * Math.Sign(_random.NextDouble() - 0.5);
            if (_yAddition2 < -2 * 3 * 5)
                _yAddition2 += 2 * 5;
            if (_yAddition2 > 2 * 3 * 5)
                _yAddition2 -= 2 * 5;
            double y2 = 4 * Math.Sin(2 * 3.5 * Math.Cos(t - 1.5)) + 2 * 5 * 9 + (_random.NextDouble() - 0.5) * 7 + _yAddition2;

            if (_counter % _random.Next(100, 5 * 100) == 0)
                _yAddition3 += _random.Next(10, DataGenerationIntervalMilliseconds) * Math.Sign(_random.NextDouble() - 0.5);
            if (_yAddition3 < -2 * 3 * 5)
                _yAddition3 += 2 * 5;
            if (_yAddition3 > 2 * 3 * 5)
                _yAddition3 -= 2 * 5;
            double y3 = 2 * 5 * (Math.Sin(t) + Math.Sin(t / 1.2) + Math.Sin(t / 1.5)) + 5 * 20 + _random.NextDouble() * 12 + _yAddition3;

            if (_counter % _random.Next(50, 100) == 0)
                _yAddition4 += _random.Next(10, DataGenerationIntervalMilliseconds) * Math.Sign(_random.NextDouble() - 0.5);
            if (_yAddition4 < -2 * 3 * 5)
                _yAddition4 += 2 * 5;
            if (_yAddition4 > 2 * 3 * 5)
                _yAddition4 -= 2 * 5;
            double y4 = 2 * 5 * (Math.Cos(t + 1.5) + Math.Sin(t / 1.2 + 0.5) + Math.Cos(t / 1.5 + 0.3)) + 5 * 24 + _random.NextDouble() * 15 + _yAddition4;

            if (_counter % _random.Next(300, 4 * 100) == 0)
                _yAddition5 += _random.Next(10, DataGenerationIntervalMilliseconds) * Math.Sign(_random.NextDouble() - 0.5);
            if (_yAddition5 < -2 * 3 * 5)
                _yAddition5 += 2 * 5;
            if (_yAddition5 > 2 * 3 * 5)
                _yAddition5 -= 2 * 5;
            // The cosine of a tangent stays within ±1 even where the tangent diverges, so channel
            // 5 stays near 500.
            double y5 = 15 * Math.Cos(Math.Tan(t + _random.NextDouble() / 10)) + 5 * 5 * 20 + _random.NextDouble() * 15 + _yAddition5;
            if (_counter % _random.Next(400, 10 * 100) == 0)
                _yAddition6 += _random.Next(10, DataGenerationIntervalMilliseconds) * Math.Sign(_random.NextDouble() - 0.5);
            if (_yAddition6 < -2 * 3 * 5)
                _yAddition6 += 2 * 5;
            if (_yAddition6 > 2 * 3 * 5)
                _yAddition6 -= 2 * 5;
            double y6 = 4 * 5 * Math.Sin(Math.Tan(t + 1)) + 450 + _random.NextDouble() * 9 + _yAddition6;

            return new SensorIndicationItem(timeStamp, y1, y2, y3, y4, y5, y6);
        }

        /// <summary>
        /// Builds the point outside the lock, then drops the oldest buffered point once more than
        /// 1000 are waiting.
        /// </summary>
        private void AddPoint(DateTime timeStamp)
        {
            SensorIndicationItem point = CreatePoint(timeStamp);
            lock (_sync)
            {
                _buffer.Add(point);
                if (_buffer.Count > InitialDataPointsCount)
                    _buffer.RemoveAt(0);
            }
        }

        /// <summary>
        /// Sleeps until an absolute target (previous target + 20 ms), so late wakeups do not
        /// accumulate; when behind, it skips sleeping and emits points back to back, stamped with
        /// scheduled rather than actual times.
        /// </summary>
        void GeneratingLoop()
        {
            DateTime begin = DateTime.Now;
            while (_generatingEnabled)
            {
                var nextTime = begin.AddMilliseconds(DataGenerationIntervalMilliseconds);
                var sleepTime = nextTime - DateTime.Now;
                if (sleepTime.Ticks > 0)
                    Thread.Sleep((int)sleepTime.TotalMilliseconds);
                begin = nextTime;

                AddPoint(begin);
            }
        }

        /// <summary>
        /// Creates 999 points stamped from now − 19.98 s to now − 0.02 s, because time is advanced
        /// before each point.
        /// </summary>
        internal void GenerateInitialData()
        {
            DateTime time = DateTime.Now.AddMilliseconds(-InitialDataPointsCount * DataGenerationIntervalMilliseconds);
            for (int i = 0; i < InitialDataPointsCount - 1; i++)
            {
                time = time.AddMilliseconds(DataGenerationIntervalMilliseconds);
                SensorIndicationItem point = CreatePoint(time);
                DataSource.Add(point);
            }
        }

        /// <summary>
        /// Once the count exceeds 1000, it removes as many of the oldest points as were just added,
        /// so the count holds steady: 999 + 5 = 1004, then back to 999.
        /// </summary>
        internal void UpdateDataSource()
        {
            lock (_sync)
            {
                DataSource.AddRange(_buffer);
                if (DataSource.Count > InitialDataPointsCount)
                    DataSource.RemoveRangeAt(0, _buffer.Count);
                _buffer.Clear();
            }
        }

        private Thread _generatingThread;
        private bool _generatingEnabled;

        private double _yAddition1;
        private double _yAddition2;
        private double _yAddition3;
        private double _yAddition4;
        private double _yAddition5;
        private double _yAddition6;

        /// <summary>
        /// A Thread can be started only once, so calling Start twice without Stop throws; Stop
        /// nulls the thread so the next Start builds a new one.
        /// </summary>
        internal void Start()
        {
            if (_generatingThread == null)
                _generatingThread = new Thread(GeneratingLoop) { Name = "Real-time Device Data Generating Thread" };
            _generatingEnabled = true;
            _generatingThread.Start();
        }

        /// <summary>
        /// Join waits until the loop sees the cleared flag, which can take up to about one
        /// interval.
        /// </summary>
        public void Stop()
        {
            _generatingEnabled = false;
            if (_generatingThread != null)
                _generatingThread.Join();
            _generatingThread = null;
        }
    }
}
