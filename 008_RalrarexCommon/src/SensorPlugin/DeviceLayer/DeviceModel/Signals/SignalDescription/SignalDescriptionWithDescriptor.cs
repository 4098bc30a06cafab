using System;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.SignalDescription;

/// <summary>
/// A description chosen in two steps: while its state is selected, its own descriptor picks the
/// description that applies by the state of the descriptor's source parameter.
/// </summary>
public class SignalDescriptionWithDescriptor(Enum requiredStateFlag, DeviceSignalDescriptor descriptor) : DeviceLayer.IDeviceSignalDescription
{
    public Enum RequiredStateFlag { get; } = requiredStateFlag;

    public DeviceSignalDescriptor Descriptor { get; } = descriptor;

    public string Name => Selected.Name;

    public string SignalId => Selected.SignalId;

    public double IntervalMs => Selected.IntervalMs;

    private DeviceLayer.IDeviceSignalDescription Selected => Descriptor.GetSignalPropertiesFor(Descriptor.SourceSelectionParameter.ActualStateFlag);
}
