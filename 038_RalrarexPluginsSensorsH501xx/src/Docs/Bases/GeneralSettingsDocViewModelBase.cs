/*
 * Base for the general-settings docs in both the monitoring and the parametrization tab; it sets
 * the title once in the constructor and gives the doc sort index 0.
 */
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.SaveAndRestoreParameters;
using Ralrarex.Plugins.Sensors.H501xx.Parameters;
using Ralrarex.Visuals.SensorPlugin.Docs;

namespace Ralrarex.Plugins.Sensors.H501xx.Docs.Bases;

public abstract class GeneralSettingsDocViewModelBase : HubSimulatorDocBaseViewModel
{
    #region Ctor
    protected GeneralSettingsDocViewModelBase(IDeviceModelManager deviceModelManager)
        : base(deviceModelManager)
    {
        DisplayName = DocTitles.GeneralSettings;
    }
    #endregion Ctor

    #region Properties
    /// <summary>
    /// Both subclasses repeat 0 in their own overrides.
    /// </summary>
    public override int SortingIndex => 0;
    #endregion Properties
}
