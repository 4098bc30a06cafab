namespace Ralrarex.Plugins.Sensors.O40.Docs.Parametrization.SubDocs
{
    using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
    using Ralrarex.Visuals.SensorPlugin.Docs;

    /// <summary>
    /// Doc for save and restore parameters.
    /// </summary>
    public sealed class SaveAndRestoreParametersDocViewModel : DeviceDocBaseViewModel<O40DeviceModelBase>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SaveAndRestoreParametersDocViewModel"/> class.
        /// </summary>
        /// <param name="deviceModelManager">The device model manager.</param>
        public SaveAndRestoreParametersDocViewModel(IDeviceModelManager deviceModelManager)
            : base(deviceModelManager)
        {
            DisplayName = DocTitles.SaveAndRestoreParameters;
        }

        /// <inheritdoc />
        public override int SortingIndex => 10;

        /// <inheritdoc />
        public override bool IsAssociatedWithItem(Common.PluginInterfaces.IAssociableItem item)
        {
            // The doc appears only as a tab inside the parametrization tabbed doc, and it adds no
            // components of its own.
            return item is ParametrizationTabbedDocViewModel;
        }

        /// <inheritdoc />
        protected override void InitializeDeviceDocComponents()
        {
        }
    }
}
