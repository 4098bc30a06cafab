/*
 * Builds the power-supply voltage group, shown only beside CmDocViewModel documents, with two
 * sections of read-only values taken from the device model. The Resettable section shows the
 * minimum and maximum supply voltage with a button that resets them. The Lifetime section shows
 * the lifetime minimum and maximum without any reset. The reset button opens a yes/no dialog
 * through the window manager and sends the device's voltage reset command only on an explicit yes.
 * Unlike the temperature group, no unit handling or observed parameters are set up, so the
 * components are created once and keep no references in fields.
 */
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.PluginInterfaces.Docking.Anchor;
using Ralrarex.Common.PluginInterfaces.ToolWindow;
using Ralrarex.Common.PluginInterfaces.ToolWindow.BaseViewModels;
using Ralrarex.Common.PluginInterfaces.Utils;
using Ralrarex.Common.SensorPlugin.DeviceLayer;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Misc;
using Ralrarex.Common.SensorPlugin.TitleTemplates;
using Ralrarex.Common.Utils;
using Ralrarex.Plugins.Sensors.Uxxx.Docs;
using Ralrarex.Visuals.Dialogs;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
using Caliburn.Micro;

namespace Ralrarex.Plugins.Sensors.Uxxx.Groups.LeftPane.ConditionMonitoring
{
    public class PowerSupplyGroupViewModel : DeviceGroupBaseViewModel<UxxxDeviceModelBase>
    {
        /// <summary>
        /// Needed only by the reset confirmation dialog.
        /// </summary>
        private readonly IWindowManager _windowManager;

        public PowerSupplyGroupViewModel(IDeviceModelManager deviceModelManager, IWindowManager windowManager)
            : base(deviceModelManager)
        {
            _windowManager = windowManager;
        }

        public override string DisplayName => GroupTitles.PowerSupplyVoltage;

        public override int SortingIndex => 3;

        /// <summary>
        /// Offered only for CmDocViewModel documents, regardless of the item.
        /// </summary>
        public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
            => doc is CmDocViewModel;

        protected override void InitializeDeviceGroupComponents()
        {
            // The base DeviceModel property is read once and reused for all four parameter
            // lookups.
            var deviceModel = DeviceModel;

            // The Resettable section comes first, so its values and reset button appear above the
            // lifetime values.
            var groupSection = AddSection(new DeviceGroupSectionViewModel("Resettable"));
            var powerSupplyMinVoltage = new DeviceGroupTextAndTextBlockParameterViewModel(deviceModel.GetParameter<PowerSupplyResettableMinVoltageParameter>(), withHelpTip: false);
            var powerSupplyMaxVoltage = new DeviceGroupTextAndTextBlockParameterViewModel(deviceModel.GetParameter<PowerSupplyResettableMaxVoltageParameter>(), withHelpTip: false);
            // The button runs ResetVoltageResettableData, which affects only the resettable
            // minimum/maximum pair.
            var resetPowerSupplyMinMaxVoltage = new DeviceGroupButtonViewModel("Reset Min./Max.", ResetVoltageResettableData);
            groupSection.AddComponent(powerSupplyMinVoltage);
            groupSection.AddComponent(powerSupplyMaxVoltage);
            groupSection.AddComponent(resetPowerSupplyMinMaxVoltage);

            // The lifetime voltages are shown without a reset button.
            var groupSection2 = AddSection(new DeviceGroupSectionViewModel("Lifetime"));
            var powerSupplyMinVoltageLt = new DeviceGroupTextAndTextBlockParameterViewModel(deviceModel.GetParameter<PowerSupplyLifeTimeMinVoltageParameter>(), withHelpTip: false);
            var powerSupplyMaxVoltageLt = new DeviceGroupTextAndTextBlockParameterViewModel(deviceModel.GetParameter<PowerSupplyLifeTimeMaxVoltageParameter>(), withHelpTip: false);
            groupSection2.AddComponent(powerSupplyMinVoltageLt);
            groupSection2.AddComponent(powerSupplyMaxVoltageLt);
        }

        /// <summary>
        /// Asks for confirmation and, on yes, sends PowerSupplyVoltageResetCommand to the device.
        /// </summary>
        private void ResetVoltageResettableData()
        {
            var dialogVM = new DialogViewModel(
                "Attention",
                "Are you sure that you want to reset the monitored minimum/maximum values of the power supply voltage?",
                DialogSize.Small,
                DefaultButtons.YesAndNo);

            // Returns null, true or false; only true continues below.
            bool? dialogResult = _windowManager.ShowSelfClosingDialog(this, dialogVM);
            if (dialogResult.HasValue && dialogResult.Value)
            {
                // A null result from closing the dialog and a "No" both skip this send.
                DeviceModel.GetCommand<PowerSupplyVoltageResetCommand>().SendCommand();
            }
        }
    }
}
