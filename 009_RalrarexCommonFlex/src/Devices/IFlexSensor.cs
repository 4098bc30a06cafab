/*
 * Defines a connected Flex sensor: its identity values, its FlexDescription, power-cycle support,
 * measurement on demand and a check that the expected sensor is attached. Through its base
 * interfaces it also reports property changes, can suspend its change observer and is disposable.
 */
using System;
using System.ComponentModel;
using System.Threading.Tasks;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Flex.DeviceDescription;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;

namespace Ralrarex.Common.Flex.Devices
{
    /// <summary>
    /// Represents a concrete flex sensor with its description and variable information.
    /// </summary>
    public interface IFlexSensor : ISensor, IDevice, IHaveCompatibilityId, IDisposable, INotifyPropertyChanged,
        ICanSuspendChangeObserver
    {
        string Id { get; }
        uint DeviceId { get; }
        string Name { get; }
        FlexDescription Description { get; }
        bool PowerCycleSupported { get; }
        Task DoPowerCycle();
        void PerformMeasurement(Ralrarex.Common.Devices.Variables.ISensorVariable measurementVariable);
        void CheckIfCorrectSensorConnected();
    }
}
