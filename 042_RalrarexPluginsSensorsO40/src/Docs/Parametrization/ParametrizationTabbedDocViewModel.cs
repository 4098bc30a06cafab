namespace Ralrarex.Plugins.Sensors.O40.Docs.Parametrization
{
    using Ralrarex.Common.PluginInterfaces;
    using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
    using Ralrarex.Visuals.SensorPlugin.Docs;
    using O40.Pages;

    /// <summary>
    /// Tabbed doc for properties or basic settings of the device.
    /// </summary>
    public class ParametrizationTabbedDocViewModel : TabbedDeviceDocViewModelBase<O40DeviceModelBase>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ParametrizationTabbedDocViewModel"/> class.
        /// </summary>
        /// <param name="deviceModelManager">Manager for internal device state.</param>
        public ParametrizationTabbedDocViewModel(IDeviceModelManager deviceModelManager)
            : base(deviceModelManager)
        {
            // The display name is set in the constructor instead of being overridden as in the
            // other docs, because the tabbed base exposes it as a settable property.
            DisplayName = DocTitles.Parametrization;
        }

        /// <inheritdoc />
        public override int SortingIndex => 1;

        /// <inheritdoc />
        public override bool IsAssociatedWithItem(IAssociableItem item)
        {
            // This doc is the parent for the parametrization sub docs, which match on this type in
            // their own IsAssociatedWithItem.
            return item is DevicePage;
        }
    }
}
