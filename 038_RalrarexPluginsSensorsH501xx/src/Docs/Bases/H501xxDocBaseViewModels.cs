/*
 * Abstract view model bases for the input and output configuration docs, each setting its own
 * display title and sort position. Hub construction and attachment to DevicePage items come from
 * HubSimulatorDocBaseViewModel.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Visuals.SensorPlugin.Docs;

namespace Ralrarex.Plugins.Sensors.H501xx.Docs.Bases;

public abstract class InputConfigurationDocViewModelBase :
    HubSimulatorDocBaseViewModel
{
    protected InputConfigurationDocViewModelBase(IDeviceModelManager deviceModelManager)
        : base(deviceModelManager)
    {
        DisplayName = DocTitles.InputConfiguration;
    }


    /// <summary>
    /// Overrides the base value of 1, so this doc sorts after plain hub docs and before output
    /// configuration at 4.
    /// </summary>
    public override int SortingIndex => 3;
}

public abstract class OutputConfigurationDocViewModelBase :
    HubSimulatorDocBaseViewModel
{
    protected OutputConfigurationDocViewModelBase(IDeviceModelManager deviceModelManager)
        : base(deviceModelManager)
    {
        DisplayName = DocTitles.OutputConfiguration;
    }


    public override int SortingIndex => 4;
}
