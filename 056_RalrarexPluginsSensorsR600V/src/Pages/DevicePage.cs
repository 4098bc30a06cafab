/*
 * Binds the shared device page base to R600V device models and passes every constructor dependency
 * straight through.
 */
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.PluginInterfaces.Texts;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.R600V.DeviceModels.Bases;
using Ralrarex.Visuals.SensorPlugin;

namespace Ralrarex.Plugins.Sensors.R600V.Pages;

public class DevicePage : DevicePageBase<R600VDeviceModelBase>
{
    public DevicePage(
        IDeviceModelManager deviceModelManager,
        ICoreServices coreServices,
        IPluginTextProvider textProvider)
        : base(deviceModelManager, coreServices, textProvider)
    {
    }

    /// <summary>
    /// Initial title; the protected setter keeps outside code from changing it.
    /// </summary>
    public override string PageDisplayName { get; protected set; } = " R600V";
}
