/*
 * Builds the left-pane reset group for the diagnosis document. It keeps the core services and the
 * help tip allocator from construction. At component initialization it adds a basic reset commands
 * section only when the device model offers an IBasicResetCommand, then hands that section to the
 * help tip service.
 */
using Ralrarex.Plugins.Sensors.O500.Docs;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.SaveAndRestoreParameters;
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Reset;
using Ralrarex.Visuals.HelpTip.Service;

namespace Ralrarex.Plugins.Sensors.O500.Groups.LeftPane.Diagnosis
{
    public class ResetGroupViewModel : DeviceGroupBaseViewModel<O500DeviceModelBase>
    {
        private readonly ICoreServices _coreService;
        private readonly IHelpTipServiceAllocator _helpTipServiceAllocator;

        public override string DisplayName => GroupTitles.Diagnosis;

        public override int SortingIndex => 2;

        public ResetGroupViewModel(IDeviceModelManager deviceModelManager, ICoreServices coreService, IHelpTipServiceAllocator helpTipServiceAllocator) : base(deviceModelManager)
        {
            _coreService = coreService;
            _helpTipServiceAllocator = helpTipServiceAllocator;
        }

        public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
        {
            return doc is DiagnosisDocViewModel;
        }

        protected override void InitializeDeviceGroupComponents()
        {
            // Without any basic reset command the group gets no sections at all, and the help tip
            // allocator is never used.
            if (!DeviceModel.HasCommand<IBasicResetCommand>())
            {
                return;
            }

            // The section receives the window manager from the core services, a complete-reset
            // configuration and every IBasicResetCommand on the model, not only the first one
            // found.
            var resetSection = AddSection(new BasicResetCommandsSectionViewModel(_coreService.WindowManager, new CompleteResetSectionConfiguration(), DeviceModel.GetAllCommandsOfType<IBasicResetCommand>()));
            _helpTipServiceAllocator.AssignService(resetSection);
        }
    }
}
