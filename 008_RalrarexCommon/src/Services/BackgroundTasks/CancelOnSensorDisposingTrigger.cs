using System;
using System.Threading;
using Ralrarex.Common.Devices;

namespace Ralrarex.Common.Services.BackgroundTasks
{
    /// <summary>
    /// Cancels a background task's token when its sensor is being disposed (the device is
    /// disconnected), for as long as the trigger is not disposed.
    /// </summary>
    public sealed class CancelOnSensorDisposingTrigger : IDisposable
    {
        private readonly CancellationTokenSource _cancellationTokenSource;
        private readonly ISensor _sensor;

        public CancelOnSensorDisposingTrigger(CancellationTokenSource cancellationTokenSource, ISensor sensor)
        {
            _cancellationTokenSource = cancellationTokenSource;
            _sensor = sensor;
            if (_sensor != null)
            {
                _sensor.SensorDisposingEvent += Sensor_SensorDisposingEvent;
            }
        }

        public void Dispose()
        {
            if (_sensor != null)
            {
                _sensor.SensorDisposingEvent -= Sensor_SensorDisposingEvent;
            }
        }

        private void Sensor_SensorDisposingEvent(object sender, EventArgs e)
        {
            _cancellationTokenSource.Cancel();
        }
    }
}
