/*
 * Tabbed parametrization doc on the device page with sort index 1. It is the parent of the four
 * parametrization sub-docs, which test for this type in IsAssociatedWithItem.
 */
using Autofac;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.H501xx.Parameters;
using Ralrarex.Visuals.SensorPlugin.Docs;
using Ralrarex.Common.PluginInterfaces;

namespace Ralrarex.Plugins.Sensors.H501xx.Docs.Parametrization;

public class ParametrizationTabbedDocViewModel : TabbedDeviceDocViewModelBase<H501xxDeviceModelBase>
{
    #region Ctor
    public ParametrizationTabbedDocViewModel(IDeviceModelManager deviceModelManager)
        : base(deviceModelManager)
    {
        DisplayName = DocTitles.Parametrization;
    }
    #endregion Ctor

    #region Properties
    public override int SortingIndex => 1;

    #endregion Properties

    #region Methods

    /// <summary>
    /// Associates only with DevicePage items, the same as the monitoring and diagnosis docs.
    /// </summary>
    public override bool IsAssociatedWithItem(IAssociableItem item) => item is Pages.DevicePage;
    #endregion Methods
}
