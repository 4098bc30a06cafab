/*
 * Groups the contracts that describe a device signal: a description naming the state flag it
 * requires, a disposable descriptor that exposes the active description, a fallback name and a
 * change event, a TitleSource choice, and read-only bundles of base and numeric signal properties.
 */
using System;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.SignalDescription
{
    public interface IDeviceSignalDescription
    {
        /// <summary>
        /// Typed as the general Enum, so a flag from any enumeration can be returned.
        /// </summary>
        Enum RequiredStateFlag { get; }
    }

    public interface IDeviceSignalDescriptor : IDisposable
    {
        event EventHandler DescriptionChanged;
        string FallbackName { get; set; }
        IDeviceSignalDescription ActiveDescription { get; }
    }

    public enum TitleSource
    {
        StateFlag,
        Descriptor,
    }

    public interface IHaveDeviceSignalBaseProperties
    {
        string Title { get; }
        string SignalId { get; }
        double IntervalMs { get; }
    }

    public interface IHaveDeviceSignalNumericProperties
    {
        double Factor { get; }
        double Offset { get; }
        Utils.Unit Unit { get; }
        Utils.NumberFormat NumberFormat { get; }
        Func<double, double> SetScaledValueNaNIfOutOfRangeFunc { get; }
        double MinValue { get; }
        double MaxValue { get; }
    }
}
