namespace Ralrarex.Plugins.Sensors.O40.Docs
{
    using Ralrarex.Common.PluginInterfaces;
    using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
    using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.DetailedDeviceStatus;
    using Ralrarex.Visuals.SensorPlugin.Docs;
    using Ralrarex.Visuals.SensorPlugin.Docs.ElementaryComponents.DetailedDeviceStatus;
    using O40.Pages;

    /// <summary>
    /// Doc for diagnosis information of the device.
    /// </summary>
    /// <seealso cref="DeviceDocBaseViewModel{O40DeviceModelBase}" />
    public class DiagnosisDocViewModel : DeviceDocBaseViewModel<O40DeviceModelBase>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DiagnosisDocViewModel"/> class.
        /// </summary>
        /// <param name="deviceModelManager">The device model manager.</param>
        public DiagnosisDocViewModel(IDeviceModelManager deviceModelManager)
            : base(deviceModelManager)
        {
        }

        /// <inheritdoc />
        public override string DisplayName => DocTitles.Diagnosis;

        /// <inheritdoc />
        public override int SortingIndex => 2;

        /// <inheritdoc />
        public override bool IsAssociatedWithItem(IAssociableItem item)
        {
            // This doc is offered for every device page. Its sorting index of 2 places it after
            // monitoring (0) and parametrization (1).
            return item is DevicePage;
        }

        /// <inheritdoc />
        protected override void InitializeDeviceDocComponents()
        {
            // GetParameter is called without a HasParameter check, so the device model must
            // provide a detailed device state parameter for this doc to build.
            AddDeviceDocComponent(new DetailedDeviceStatusViewModel(DeviceModel.GetParameter<IDetailedDeviceStateParameter>()));
        }
    }
}
