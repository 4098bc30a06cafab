/*
 * Reads a byte blob from the device on each Pulse tick, turns it into up to 128 chart points and
 * raises DataChanged with them. StartRefreshTrigger and StopRefreshTrigger only start and stop the
 * Pulse. A read that throws is dropped without raising the event.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using Ralrarex.Common.SensorPlugin;
using Ralrarex.Common.SensorPlugin.DeviceLayer;
using Ralrarex.Common.Utils;

namespace Ralrarex.Visuals.ChartArea.Charts.DataSources.Stationary
{
    public class BlobLineDataSource : IStationaryDataSource, IHaveStartAndStoppableRefreshTrigger
    {
        private readonly IBlobData _blobData;
        private readonly Pulse _refreshTrigger;
        private bool _canTriggerUpdate = true;

        public BlobLineDataSource(IBlobData blobData)
        {
            _blobData = blobData;
            // The Pulse holds TriggerUpdateAsync as its callback; Dispose disposes it.
            _refreshTrigger = new Pulse(1000, TriggerUpdateAsync);
        }

        public event DataAddedHandler DataChanged;

        public void StartRefreshTrigger()
        {
            _refreshTrigger.Start();
        }

        public void StopRefreshTrigger()
        {
            _refreshTrigger.Stop();
        }

        public void Dispose()
        {
            _refreshTrigger?.Dispose();
        }

        public async void TriggerUpdateAsync()
        {
            // The Pulse can fire again while a read is still awaited, and this flag drops ticks
            // that overlap a read. If the read throws, that tick is dropped and the flag is reset
            // so the next tick reads again.
            if (!_canTriggerUpdate)
            {
                return;
            }
            _canTriggerUpdate = false;
            try
            {
                await ReadBlobAsync();
            }
            catch (Exception)
            {
                // A failed read is skipped; the next tick reads again.
            }
            finally
            {
                _canTriggerUpdate = true;
            }
        }

        private async Task ReadBlobAsync()
        {
            byte[] data = await _blobData.ReadBlobAsync();
            DataChanged?.Invoke(this, ConvertDataToPoints(data));
        }

        /// <summary>
        /// Each pair of bytes becomes one signed 16-bit y value, with the pair's index as x. Bytes
        /// 0-1 give x 0, bytes 2-3 give x 1, and so on.
        /// </summary>
        private IEnumerable<Point> ConvertDataToPoints(byte[] data)
        {
            const int numberOfPoints = 128;
            var points = new List<Point>();
            for (var index = 0; index < numberOfPoints; index++)
            {
                int blobIndex = index * 2;
                // Stops at the last full pair. A 5-byte blob gives 2 points and an empty one gives
                // none; bytes past the first 256 are never read.
                if (blobIndex > data.Length - 2)
                {
                    return points;
                }
                // BitConverter reads the bytes in the host's order, so the pair is reversed when
                // the blob is not marked little-endian.
                double y = BitConverter.ToInt16(_blobData.IsLittleEndian ?
                                                    data.Skip(blobIndex).Take(2).ToArray() :
                                                    data.Skip(blobIndex).Take(2).Reverse().ToArray(), 0);
                points.Add(new Point(index, y));
            }
            return points;
        }
    }
}
