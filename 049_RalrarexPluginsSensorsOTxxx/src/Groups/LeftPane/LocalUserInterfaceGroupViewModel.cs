/*
 * Builds the local user interface settings group for a device, shown only with
 * local-user-interface documents. When components are built, each optional parameter is checked
 * with IsParameterAttached before GetParameter reads it, so the group only holds sections for
 * parameters the device provides. Sections are added in a fixed order: local teach mode, qTeach
 * settings, then one shared LED section that collects every attached LED mode parameter.
 */
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Misc;
using Ralrarex.Common.SensorPlugin.TitleTemplates;
using Ralrarex.Plugins.Sensors.OTxxx.Docs.Bases;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
using Ralrarex.Visuals.HelpTip.Service;
using Ralrarex.Plugins.Sensors.OTxxx.Help;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Led;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Teach;
using GroupTitles = Ralrarex.Common.SensorPlugin.TitleTemplates.GroupTitles;

namespace Ralrarex.Plugins.Sensors.OTxxx.Groups.LeftPane
{
    public class LocalUserInterfaceGroupViewModel : DeviceGroupBaseViewModel<OTxxxDeviceModelBase>
    {
        /// <summary>
        /// Kept from construction so the qTeach section can be given its help tip when components
        /// are built.
        /// </summary>
        private readonly IHelpTipServiceAllocator _helpTipServiceAllocator;

        #region Method Definitions
        public LocalUserInterfaceGroupViewModel(IDeviceModelManager deviceModelManager,
            IHelpTipServiceAllocator helpTipServiceAllocator)
            : base(deviceModelManager)
        {
            _helpTipServiceAllocator = helpTipServiceAllocator;
        }

        #region DeviceGroupBaseVm
        public override string DisplayName => GroupTitles.LocalUserInterface;

        public override int SortingIndex => 0;

        /// <summary>
        /// Only the document type is checked and the item is ignored; the is check also accepts
        /// subclasses of LocalUserInterfaceDocViewModelBase.
        /// </summary>
        public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
        {
            return doc is LocalUserInterfaceDocViewModelBase;
        }

        protected override void InitializeDeviceGroupComponents()
        {
            if (DeviceModel.IsParameterAttached<LocalTeachModeParameter>())
            {
                AddSection(new DeviceGroupSectionViewModel("Local teach mode"))
                    .AddComponent(new DeviceGroupTextAndComboBoxViewModel(
                        "Local teach mode",
                        DeviceModel.GetParameter<LocalTeachModeParameter>()));

            }

            if (DeviceModel.IsParameterAttached<IQTeachTimeOutParameter>())
            {
                var groupVm = AddSection(new DeviceGroupSectionViewModel("qTeach settings"));

                groupVm.AddComponent(new DeviceGroupTextAndTextBoxViewModel(
                    DeviceModel.GetParameter<IQTeachTimeOutParameter>()));

                // The help tip is attached to the whole qTeach section, not to the text box inside
                // it.
                _helpTipServiceAllocator.Assign(groupVm, HelpIds.QTeachSettings);

            }

            // Shared across the four LED checks so that all attached LED parameters land in one
            // "Led settings" section; it stays null, and no LED section is added, when no LED
            // parameter is attached.
            DeviceGroupSectionViewModel ledGroupVm = null;

            if (DeviceModel.IsParameterAttached<IGreenLedModeParameter>())
            {
                ledGroupVm = AddSection(new DeviceGroupSectionViewModel("Led settings"));
                var param = DeviceModel.GetParameter<IGreenLedModeParameter>();
                ledGroupVm
                    .AddComponent(new DeviceGroupTextAndComboBoxViewModel(
                    "Green LED",
                    param));
            }

            if (DeviceModel.IsParameterAttached<IYellowLedModeParameter>())
            {
                // The first attached LED creates the section and later ones reuse it. For example,
                // with only yellow and red attached, yellow creates the section here and red is
                // appended to it, giving Yellow LED then Red LED.
                ledGroupVm = ledGroupVm ?? AddSection(new DeviceGroupSectionViewModel("Led settings"));
                var param = DeviceModel.GetParameter<IYellowLedModeParameter>();
                ledGroupVm
                    .AddComponent(new DeviceGroupTextAndComboBoxViewModel(
                    "Yellow LED",
                    param));
            }

            if (DeviceModel.IsParameterAttached<IBlueLedModeParameter>())
            {
                ledGroupVm = ledGroupVm ?? AddSection(new DeviceGroupSectionViewModel("Led settings"));
                var param = DeviceModel.GetParameter<IBlueLedModeParameter>();
                ledGroupVm
                    .AddComponent(new DeviceGroupTextAndComboBoxViewModel(
                    "Blue LED",
                    param));
            }

            if (DeviceModel.IsParameterAttached<IRedLedModeParameter>())
            {
                ledGroupVm = ledGroupVm ?? AddSection(new DeviceGroupSectionViewModel("Led settings"));

                var param = DeviceModel.GetParameter<IRedLedModeParameter>();
                ledGroupVm
                    .AddComponent(new DeviceGroupTextAndComboBoxViewModel(
                    "Red LED",
                    param));
            }

        }

        #endregion

        #endregion
    }
}
