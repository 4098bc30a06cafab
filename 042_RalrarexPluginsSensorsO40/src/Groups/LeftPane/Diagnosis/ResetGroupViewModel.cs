namespace Ralrarex.Plugins.Sensors.O40.Groups.LeftPane.Diagnosis
{
    using Ralrarex.Common.Interfaces;
    using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
    using Ralrarex.Visuals.HelpTip.Service;
    using Ralrarex.Visuals.SensorPlugin.Groups;
    using Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.SaveAndRestoreParameters;

    /// <summary>
    /// Component group at all devices which group all restet parameters for diagnosis.
    /// </summary>
    public class ResetGroupViewModel : DeviceGroupBaseViewModel<O40DeviceModelBase>
    {
        private readonly ICoreServices _coreService;

        private readonly IHelpTipServiceAllocator _helpTipServiceAllocator;

        /// <summary>
        /// Initializes a new instance of the <see cref="ResetGroupViewModel"/> class.
        /// </summary>
        /// <param name="deviceModelManager"> Manager for internal
        /// device state.</param>
        /// <param name="coreService"> Management interface for parameters, commands, and signals of sensors.</param>
        /// <param name="helpTipServiceAllocator"> The help tip service allocator.</param>
        public ResetGroupViewModel(IDeviceModelManager deviceModelManager, ICoreServices coreService, IHelpTipServiceAllocator helpTipServiceAllocator)
            : base(deviceModelManager)
        {
            _coreService = coreService;
            _helpTipServiceAllocator = helpTipServiceAllocator;
        }

        /// <inheritdoc />
        public override string DisplayName => GroupTitles.Diagnosis;

        /// <inheritdoc />
        public override int SortingIndex => 2;

        /// <inheritdoc />
        public override bool IsGroupAssociatedWith(Common.PluginInterfaces.AddOn.IItemModelContainer item, Common.PluginInterfaces.IDocViewModel doc)
        {
            // The group is shown only on the diagnosis doc. The item argument is ignored.
            return doc is Docs.DiagnosisDocViewModel;
        }

        /// <inheritdoc />
        protected override void InitializeDeviceGroupComponents()
        {
            // Devices without a basic reset command get no section at all, and the group then
            // stays empty.
            if (!DeviceModel.HasCommand<Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Reset.IBasicResetCommand>())
            {
                return;
            }

            // All basic reset commands of the device go into one section that uses the
            // complete-reset configuration, and the window manager is passed in so the section can
            // open dialogs.
            var resetCommandsSectionViewModel = AddSection(
                new BasicResetCommandsSectionViewModel(
                _coreService.WindowManager,
                new CompleteResetSectionConfiguration(),
                DeviceModel.GetAllCommandsOfType<Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Reset.IBasicResetCommand>()));

            // The help tip service is assigned only after the section has been added, and only
            // when the section exists, because the early return skips this step.
            _helpTipServiceAllocator.AssignService(resetCommandsSectionViewModel);
        }
    }
}
