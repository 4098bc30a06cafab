/*
 * Builds the display group of the left pane. It matches the display monitoring and parametrization
 * documents and fills itself with one editor row per display parameter taken from the device
 * model. Nine rows go straight into the group. Three titled sections, Warnings, Errors and User
 * messages, are then created and filled through the object each AddComponentContainer call
 * returns. Parameters that take typed input get a text box row, and the rest get a combo box row.
 */
namespace Ralrarex.Plugins.Sensors.Pxxx.Groups.LeftPane
{
    using Docs.Monitoring.SubDocs;
    using Docs.Parametrization.SubDocs;
    using Common.PluginInterfaces.AddOn;
    using Common.PluginInterfaces;
    using Common.SensorPlugin.DeviceLayer.DeviceModel;
    using Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Display;
    using Visuals.SensorPlugin.Groups;
    using Visuals.SensorPlugin.Groups.ElementaryComponents;

    /// <summary>
    /// The generic argument fixes DeviceModel, used throughout InitializeDeviceGroupComponents, to
    /// the PxxxDeviceModelBase type.
    /// </summary>
    public class DisplayGroupViewModel : DeviceGroupBaseViewModel<PxxxDeviceModelBase>
    {
        /// <summary>
        /// Only hands the manager to the base class; no rows are built here.
        /// </summary>
        public DisplayGroupViewModel(IDeviceModelManager deviceModelManager)
            : base(deviceModelManager)
        {
        }

        public override string DisplayName => GroupTitles.Display;

        /// <summary>
        /// Fixed value 4; of the groups in these files, the settings group returns 1 and the
        /// digital output group returns 6.
        /// </summary>
        public override int SortingIndex { get { return 4; } }

        /// <summary>
        /// Only the runtime type of doc decides the result. item is never read, and a null doc
        /// gives false because both is checks fail on null.
        /// </summary>
        public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
        {
            return doc is DisplaySettingsMonitoringDocViewModel ||
                   doc is DisplaySettingsParametrizationDocViewModel;
        }

        /// <summary>
        /// Rows are added in the order written: the nine top-level rows first, then each section
        /// followed by its own rows.
        /// </summary>
        protected override void InitializeDeviceGroupComponents()
        {
            AddComponent(new DeviceGroupTextAndComboBoxViewModel(DeviceModel.GetParameter<IDisplayLayoutParameter>()));
            AddComponent(new DeviceGroupTextAndComboBoxViewModel(DeviceModel.GetParameter<IDisplayLanguageParameter>()));
            AddComponent(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<IDisplayMenuTimeoutParameter>()));
            AddComponent(new DeviceGroupTextAndComboBoxViewModel(DeviceModel.GetParameter<IBacklightColorParameter>()));
            AddComponent(new DeviceGroupTextAndComboBoxViewModel(DeviceModel.GetParameter<IBacklightIntensityParameter>()));
            AddComponent(new DeviceGroupTextAndComboBoxViewModel(DeviceModel.GetParameter<IDisplayOrientationParameter>()));
            AddComponent(new DeviceGroupTextAndComboBoxViewModel(DeviceModel.GetParameter<IDisplayMaxDecimalsParameter>()));
            AddComponent(new DeviceGroupTextAndComboBoxViewModel(DeviceModel.GetParameter<IDisplayPassKeyEnableParameter>()));
            AddComponent(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<IDisplayPasskeyParameter>()));

            // AddComponentContainer returns the section, so the rows below land inside Warnings
            // instead of directly in the group.
            var warningsSection = AddComponentContainer(new DeviceGroupSectionViewModel("Warnings"));
            warningsSection.AddComponent(new DeviceGroupTextAndComboBoxViewModel(DeviceModel.GetParameter<IDisplayWarningsEnableParameter>()));
            // Both limits are typed in, while the enable flag, indications and colours are picked
            // from lists.
            warningsSection.AddComponent(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<IDisplayWarningLowLimitParameter>()));
            warningsSection.AddComponent(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<IDisplayWarningHighLimitParameter>()));
            warningsSection.AddComponent(new DeviceGroupTextAndComboBoxViewModel(DeviceModel.GetParameter<IDisplayLowWarningIndicationParameter>()));
            warningsSection.AddComponent(new DeviceGroupTextAndComboBoxViewModel(DeviceModel.GetParameter<IDisplayHighWarningIndicationParameter>()));
            warningsSection.AddComponent(new DeviceGroupTextAndComboBoxViewModel(DeviceModel.GetParameter<IDisplayLowWarningColorParameter>()));
            warningsSection.AddComponent(new DeviceGroupTextAndComboBoxViewModel(DeviceModel.GetParameter<IDisplayHighWarningColorParameter>()));

            // Errors has the same limit, indication and colour rows as Warnings but no enable row.
            var errorsSection = AddComponentContainer(new DeviceGroupSectionViewModel("Errors"));
            errorsSection.AddComponent(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<IDisplayErrorLowLimitParameter>()));
            errorsSection.AddComponent(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<IDisplayErrorHighLimitParameter>()));
            errorsSection.AddComponent(new DeviceGroupTextAndComboBoxViewModel(DeviceModel.GetParameter<IDisplayLowErrorIndicationParameter>()));
            errorsSection.AddComponent(new DeviceGroupTextAndComboBoxViewModel(DeviceModel.GetParameter<IDisplayHighErrorIndicationParameter>()));
            errorsSection.AddComponent(new DeviceGroupTextAndComboBoxViewModel(DeviceModel.GetParameter<IDisplayLowErrorColorParameter>()));
            errorsSection.AddComponent(new DeviceGroupTextAndComboBoxViewModel(DeviceModel.GetParameter<IDisplayHighErrorColorParameter>()));

            // Both message rows are text boxes, one tied to the low limit message parameter and
            // one to the high limit message parameter.
            var dUserMessagesSection = AddComponentContainer(new DeviceGroupSectionViewModel("User messages"));
            dUserMessagesSection.AddComponent(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<IDisplayLowLimitMessageParameter>()));
            dUserMessagesSection.AddComponent(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<IDisplayHighLimitMessageParameter>()));
        }
    }
}
