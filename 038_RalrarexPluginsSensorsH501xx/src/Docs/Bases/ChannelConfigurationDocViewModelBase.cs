/*
 * Base for the two channel-configuration docs, the monitoring and the parametrization variant: the
 * constructor sets the title, and the sort index is fixed at 2.
 */
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Visuals.SensorPlugin.Docs;

namespace Ralrarex.Plugins.Sensors.H501xx.Docs.Bases;

public abstract class ChannelConfigurationDocViewModelBase : HubSimulatorDocBaseViewModel
{
    #region Ctor
    protected ChannelConfigurationDocViewModelBase(IDeviceModelManager deviceModelManager) : base(deviceModelManager)
    {
        DisplayName = DocTitles.ChannelConfiguration;
    }
    #endregion Ctor

    #region Properties
    public override int SortingIndex => 2;
    #endregion Properties
}
