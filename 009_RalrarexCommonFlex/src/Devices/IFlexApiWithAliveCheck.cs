/*
 * Starts and stops a sensor check that raises SensorDisconnected.
 */
using System;

namespace Ralrarex.Common.Flex.Devices
{
    public interface IFlexApiWithAliveCheck
    {
        event EventHandler? SensorDisconnected;
        void StartSensorCheck();
        void StopSensorCheck();
    }
}
