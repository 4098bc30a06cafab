namespace Ralrarex.Plugins.Sensors.O40.Groups.LeftPane.DataAcquisition
{
    using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
    using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Mode;
    using Ralrarex.Visuals.SensorPlugin.Groups;
    using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;

    /// <summary>
    /// Data acquisition group of the device, which is reponsible for signal processing.
    /// </summary>
    public class SignalProcessingGroupViewModel : DeviceGroupBaseViewModel<O40DeviceModelBase>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SignalProcessingGroupViewModel"/> class.
        /// </summary>
        /// <param name="deviceModelManager"> Manager for internal
        /// device state.</param>
        public SignalProcessingGroupViewModel(IDeviceModelManager deviceModelManager)
            : base(deviceModelManager)
        {
        }

        /// <inheritdoc />
        public override string DisplayName => GroupTitles.SignalProcessing;

        /// <inheritdoc />
        public override int SortingIndex => 1;

        /// <inheritdoc />
        public override bool IsGroupAssociatedWith(Common.PluginInterfaces.AddOn.IItemModelContainer item, Common.PluginInterfaces.IDocViewModel doc)
        {
            // Matching the base type attaches this group to every data acquisition doc, both the
            // monitoring and the parametrization variants.
            return doc is Docs.Bases.DataAcquisitionDocViewModelBase;
        }

        /// <inheritdoc  />
        protected override void InitializeDeviceGroupComponents()
        {
            // The measurement-mode section is created only when the device model has this
            // parameter, so devices without it show an empty group.
            if (DeviceModel.HasParameter<MeasurementModeParameter>())
            {
                var section = AddSection(new DeviceGroupSectionViewModel("Measurement mode"));
                // Each radio button stands for one choice of the measurement-mode parameter, and a
                // selection writes back to that parameter.
                var radioButtons = new DeviceGroupRadioButtonsViewModel(DeviceModel.GetParameter<MeasurementModeParameter>());
                section.AddComponent(radioButtons);
            }
        }
    }
}
