/*
 * Builds the configuration group for switching signal channel 1 of an OGxxx device. Sections are
 * added in a fixed order, and most are tied to the device adjustment mode parameter. The
 * switch-point entry, static teach, advanced teach and polarity sections are visible only in
 * Remote mode. The potentiometer switch point and a read-only logic switch display with an "Adopt
 * local adjustment" button are visible only in Local mode. The device adjustment and time filter
 * sections carry no visibility condition. Core services and the teach box factory come from the
 * constructor and feed the teach helper and the teach assistant.
 */
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Mode;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc1.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc1.ReleaseDelay;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc1.ResponseDelay;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc1.SetPoints;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Teach;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Teach.SetPoints.Static1Point.SetPoint1;
using Ralrarex.Common.SensorPlugin.SscConfiguration;
using Ralrarex.Plugins.Sensors.OGxxx.Docs;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
using Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.SwitchingSignalChannels;
using Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.SwitchingSignalChannels.TeachBox;
using Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.SwitchingSignalChannels.TeachHelper;
using Ralrarex.Visuals.SensorPlugin.VisibilityConditions;
using System.Threading.Tasks;

namespace Ralrarex.Plugins.Sensors.OGxxx.Groups
{
    public class Ssc1ConfigurationGroupViewModel : DeviceGroupBaseViewModel<OGxxxDeviceModelBase>
    {
        private readonly ICoreServices _coreServices;
        private readonly ITeachBoxFactory _teachBoxFactory;

        public Ssc1ConfigurationGroupViewModel(IDeviceModelManager deviceModelManager, ICoreServices coreServices, ITeachBoxFactory teachBoxFactory) : base(deviceModelManager)
        {
            _coreServices = coreServices;
            _teachBoxFactory = teachBoxFactory;
        }

        public override string DisplayName => GroupTitles.SwitchingSignalChannel1;

        public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
        {
            return doc is ParametrizationDocViewModel || doc is MonitoringDocViewModel;
        }

        protected override void InitializeDeviceGroupComponents()
        {
            var helpIdSet = new SscHelpIdSet
            {
                SwitchModes = "OGxxx.SwitchingModes",
                Polarity = "OGxxx.Polarity",
                TimeFilter = "OGxxx.TimeFilter"
            };

            // SSC device adjustment
            var parameter = DeviceModel.GetParameter<DeviceAdjustmentModeParameter>();
            // The adjustment mode parameter fetched above drives this radio box and also the
            // visibility conditions of the sections below. Changing it therefore swaps which set
            // of sections is shown.
            AddSection(new DeviceGroupSectionViewModel("Device adjustment"))
                .AddComponent(new DeviceGroupRadioBoxViewModel(parameter));

            // Two sections carry the title "Switch point". This one edits SP1 directly and the
            // later one shows the potentiometer value, and each is tied to a different adjustment
            // mode.
            var section = AddSection(new DeviceGroupSectionViewModel("Switch point"));
            section.AddComponent(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<Ssc1SetPoint1Parameter>()));
            section.VisibilityCondition = new StateVisibilityCondition(parameter, DeviceAdjustmentModeParameter.DeviceAdjustmentModes.Remote);

            // Static 1 point teach functionality
            var staticTeach = AddSection(new DeviceGroupSectionViewModel("Static teach-in"));
            // The helper is bound to channel 1 through
            // TeachChannelSelectionParameter.States.Channel1, which matches the SSC1 parameters
            // used throughout this group.
            var staticTeachHelper = new SscSetPointTeachHelper<OGxxxDeviceModelBase>(DeviceModel, TeachChannelSelectionParameter.States.Channel1, _coreServices);

            // The command is fetched inside the lambda, so it is looked up on DeviceModel each
            // time the button is pressed rather than once when the group is built.
            staticTeach.AddComponent(new DeviceGroupButtonViewModel("Teach SP1 static",
                    () => staticTeachHelper.TryTeachSetPointStatic(DeviceModel.GetCommand<StaticTeachSetPoint1Command>())));
            staticTeach.VisibilityCondition = new StateVisibilityCondition(parameter, DeviceAdjustmentModeParameter.DeviceAdjustmentModes.Remote);

            // Called at this point so that the optional advanced teach section falls between
            // static teach and polarity in the section order.
            InitializeTeachBox();

            var polaritySection = AddSection(new DeviceGroupSectionViewModel("Polarity"));
            polaritySection.AddComponent(new DeviceGroupRadioBoxViewModel(DeviceModel.GetParameter<Ssc1PolarityParameter>()));
            polaritySection.VisibilityCondition = new StateVisibilityCondition(parameter,
                DeviceAdjustmentModeParameter.DeviceAdjustmentModes.Remote);

            // SSC switch point adjustment
            var switchPointSection = AddSection(new DeviceGroupSectionViewModel("Switch point"));
            // Passes false where the condition group passes true for its numeric displays.
            switchPointSection.AddComponent(new DeviceGroupTextAndTextBlockParameterNumericViewModel(DeviceModel.GetParameter<Ssc1SetPoint1PotentiometerParameter>(), false));
            switchPointSection.VisibilityCondition = new StateVisibilityCondition(parameter, DeviceAdjustmentModeParameter.DeviceAdjustmentModes.Local);

            var localAdjustmentPolaritySection = AddSection(new DeviceGroupSectionViewModel("Polarity"));
            // The component is marked read-only, so the logic switch state is shown here but
            // cannot be edited; the button added to the same section runs
            // AdoptLocalAdjustmentCommand.
            var logicSwitchParameterViewModel = new DeviceGroupRadioBoxViewModel(DeviceModel.GetParameter<Ssc1ConfigLogicSwitchParameter>())
            {
                IsReadOnly = true
            };
            localAdjustmentPolaritySection.AddComponent(logicSwitchParameterViewModel);
            localAdjustmentPolaritySection.VisibilityCondition = new StateVisibilityCondition(parameter,
                DeviceAdjustmentModeParameter.DeviceAdjustmentModes.Local);

            // Unlike the static teach button, this command object is fetched once here and handed
            // to the button directly.
            localAdjustmentPolaritySection.AddComponent(new DeviceGroupButtonViewModel("Adopt local adjustment",
                DeviceModel.GetCommand<AdoptLocalAdjustmentCommand>()));

            var timeFilterSection = AddSection(new DeviceGroupSectionViewModel("Time filter"));
            // Both delay parameters share one section, with the release delay listed before the
            // response delay.
            timeFilterSection.AddComponent(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<Ssc1ReleaseDelayParameter>()));
            timeFilterSection.AddComponent(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<Ssc1ResponseDelayParameter>()));
        }

        private void InitializeTeachBox()
        {
            // For devices without advanced teach functions no section is added, so no button leads
            // to the teach assistant.
            if (!DeviceModel.HasAdvancedTeachFunctions())
            {
                return;
            }
            
            var section = AddSection(new DeviceGroupSectionViewModel("Advanced teach-in"));
            section.AddComponent(new DeviceGroupButtonViewModel("Open teach assistant", OpenTeachBox));
            // The parameter is looked up here through the IDeviceAdjustmentModeParameter interface
            // rather than reusing the concrete parameter from the main method, but it is compared
            // against the same Remote state.
            section.VisibilityCondition = new StateVisibilityCondition(DeviceModel.GetParameter<IDeviceAdjustmentModeParameter>(), DeviceAdjustmentModeParameter.DeviceAdjustmentModes.Remote);
        }

        private Task OpenTeachBox()
        {
            // Passes this group, the device model, the SSC1 channel type and hint texts from the
            // static CreateHintTextCollectionsForTeachBox, and returns the factory's task
            // unchanged to the button.
            return _teachBoxFactory.OpenTeachBoxFor(this, DeviceModel, SscType.Ssc1, OGxxxDeviceModelBase.CreateHintTextCollectionsForTeachBox());
        }
    }
}
