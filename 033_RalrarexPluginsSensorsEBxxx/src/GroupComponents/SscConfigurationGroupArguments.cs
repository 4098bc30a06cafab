/*
 * Carries a device model, its ParameterSet and a help-id set together, so an SSC configuration
 * group can receive them as one constructor argument.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.SscConfiguration;

namespace Ralrarex.Plugins.Sensors.EBxxx.GroupComponents;

/// <summary>
/// T is constrained to IDeviceModel, so DeviceModel keeps the caller's concrete model type instead
/// of the bare interface.
/// </summary>
public class SscConfigurationGroupArguments<T> where T : IDeviceModel
{
    public SscConfigurationGroupArguments(T deviceModel, ParameterSet parameterSet, SscHelpIdSet sscHelpIdSet)
    {
        DeviceModel = deviceModel;
        ParameterSet = parameterSet;
        SscHelpIdSet = sscHelpIdSet;
    }

    public T DeviceModel { get; }

    public ParameterSet ParameterSet { get; }

    public SscHelpIdSet SscHelpIdSet { get; }
}
