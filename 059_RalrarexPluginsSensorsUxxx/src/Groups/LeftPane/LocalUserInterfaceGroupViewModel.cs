/*
 * Builds the local user interface group with two sections. A "qTeach settings" section has a help
 * tip attached and holds a text box for the qTeach timeout parameter. An "LED settings" section
 * holds one labelled combo box per LED mode parameter. The green, yellow and blue LED parameters
 * are always bound, while red is added only when the device model has it attached.
 * IsGroupAssociatedWith looks only at the document type, so the item plays no part in whether the
 * group is shown.
 */
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.TitleTemplates;
using Ralrarex.Visuals.HelpTip.Service;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Visuals.SensorPlugin;
using Ralrarex.Common.PluginInterfaces;

namespace Ralrarex.Plugins.Sensors.Uxxx.Groups.LeftPane
{
    /// <summary>
    /// Works with UxxxDeviceModelBase device models through the generic base.
    /// </summary>
    public class LocalUserInterfaceGroupViewModel : DeviceGroupBaseViewModel<UxxxDeviceModelBase>
    {
        #region Fields
        /// <summary>
        /// Holds the allocator used to attach help ids to sections during component initialization.
        /// </summary>
        private readonly IHelpTipServiceAllocator _helpTipServiceAllocator;
        #endregion

        #region Constructors
        /// <summary>
        /// The device model manager goes only to the base class; this class keeps just the help-tip
        /// allocator.
        /// </summary>
        public LocalUserInterfaceGroupViewModel(IDeviceModelManager deviceModelManager, IHelpTipServiceAllocator helpTipServiceAllocator)
            : base(deviceModelManager)
        {
            _helpTipServiceAllocator = helpTipServiceAllocator;
        }
        #endregion

        #region Non-public methods
        protected override void InitializeDeviceGroupComponents()
        {
            // AddSection returns the section, which then receives both the help id and the
            // text-box component.
            var teachSettingsSection = AddSection(new DeviceGroupSectionViewModel("qTeach settings"));
            // The help id is assigned to the teach settings section only; the LED section gets
            // none.
            _helpTipServiceAllocator.Assign(teachSettingsSection, "Uxxx.TeachSettings");
            teachSettingsSection
                .AddComponent(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Misc.QTeachTimeOutParameter>()));

            // Components appear in the order added: green, yellow, red if attached, then blue.
            var ledSettingsSection = AddSection(new DeviceGroupSectionViewModel("LED settings"));
            ledSettingsSection
                .AddComponent(new DeviceGroupTextAndComboBoxViewModel("Green LED", DeviceModel.GetParameter<Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Led.GreenLedModeParameter>()));
            ledSettingsSection
                .AddComponent(new DeviceGroupTextAndComboBoxViewModel("Yellow LED", DeviceModel.GetParameter<Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Led.YellowLedModeParameter>()));

            // Red is the only LED parameter checked for attachment. Without it the section holds
            // three combo boxes; with it, red sits between yellow and blue.
            if (DeviceModel.IsParameterAttached<Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Led.RedLedModeParameter>())
            {
                ledSettingsSection
                    .AddComponent(new DeviceGroupTextAndComboBoxViewModel("Red LED", DeviceModel.GetParameter<Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Led.RedLedModeParameter>()));
            }

            // Blue is added after the optional red entry and without a guard, so the device model
            // must provide this parameter.
            ledSettingsSection
                .AddComponent(new DeviceGroupTextAndComboBoxViewModel("Blue LED", DeviceModel.GetParameter<Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Led.BlueLedModeParameter>()));
        }
        #endregion

        #region Public overrides
        public override string DisplayName => GroupTitles.LocalUserInterface;

        /// <summary>
        /// Set to 3.
        /// </summary>
        public override int SortingIndex => 3;

        public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
        {
            // The item is ignored, so a null item still gives true for a
            // LocalUserInterfaceDocViewModelBase document.
            return doc is Docs.Bases.LocalUserInterfaceDocViewModelBase;
        }
        #endregion
    }
}
