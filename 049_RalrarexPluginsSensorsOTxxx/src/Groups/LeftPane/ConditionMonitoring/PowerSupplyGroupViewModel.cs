/*
 * Builds the power-supply voltage group, which appears only in the condition-monitoring document.
 * InitializeDeviceGroupComponents reads DeviceModel from the base class and adds two sections. The
 * "Resettable" section has min/max voltage readouts and a reset button. The "Lifetime" section has
 * min/max readouts and no button. Pressing the reset button opens a Yes/No confirmation through
 * the injected window manager. Only an explicit Yes sends the reset command to the device model.
 */
using Autofac;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Misc;
using Ralrarex.Common.SensorPlugin.TitleTemplates;
using Ralrarex.Common.Utils;
using Ralrarex.Plugins.Sensors.OTxxx.Docs;
using Ralrarex.Visuals.Dialogs;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
using Caliburn.Micro;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Reset.ConditionData;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.PowerSupply;
using GroupTitles = Ralrarex.Common.SensorPlugin.TitleTemplates.GroupTitles;

namespace Ralrarex.Plugins.Sensors.OTxxx.Groups.LeftPane.ConditionMonitoring
{
    public class PowerSupplyGroupViewModel : DeviceGroupBaseViewModel<OTxxxDeviceModelBase>
    {
        private readonly IWindowManager _windowManager;

        public PowerSupplyGroupViewModel(IDeviceModelManager deviceModelManager, IWindowManager windowManager) : base(deviceModelManager)
        {
            _windowManager = windowManager;
        }

        public override string DisplayName => GroupTitles.PowerSupplyVoltage;
        public override int SortingIndex => 3;

        /// <summary>
        /// The item argument is ignored, so the group is attached to every item whenever the
        /// document is a CmDocViewModel.
        /// </summary>
        public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
        {
            return doc is CmDocViewModel;
        }

        protected override void InitializeDeviceGroupComponents()
        {
            // DeviceModel is read once into a local, and every parameter lookup below uses that
            // same instance.
            OTxxxDeviceModelBase deviceModel = DeviceModel;
            // AddSection returns the section it was given, so components can be added to it after
            // it is already registered.
            DeviceGroupSectionViewModel deviceGroupSectionViewModel = this.AddSection(new DeviceGroupSectionViewModel("Resettable"));

            var resettableMinVoltageViewModel = new DeviceGroupTextAndTextBlockParameterViewModel(
                deviceModel.GetParameter<PowerSupplyResettableMinVoltageParameter>(), false);
            var resettableMaxVoltageViewModel = new DeviceGroupTextAndTextBlockParameterViewModel(
                deviceModel.GetParameter<PowerSupplyResettableMaxVoltageParameter>(), false);
            // ResetVoltageResettableData is synchronous, so the lambda runs it and then returns
            // Task.CompletedTask to fit the button's task-returning callback.
            var resetVoltageButton = new DeviceGroupButtonViewModel("Reset min./max.", () => { ResetVoltageResettableData(); return System.Threading.Tasks.Task.CompletedTask; });

            deviceGroupSectionViewModel.AddComponent(resettableMinVoltageViewModel);
            deviceGroupSectionViewModel.AddComponent(resettableMaxVoltageViewModel);
            deviceGroupSectionViewModel.AddComponent(resetVoltageButton);

            // Lifetime values get only readouts here. No command from this group touches them.
            DeviceGroupSectionViewModel sectionViewModel = AddSection(new DeviceGroupSectionViewModel("Lifetime"));
            var lifetimeMinVoltageViewModel = new DeviceGroupTextAndTextBlockParameterViewModel(
                deviceModel.GetParameter<PowerSupplyLifeTimeMinVoltageParameter>(), false);
            var lifetimeMaxVoltageViewModel = new DeviceGroupTextAndTextBlockParameterViewModel(
                deviceModel.GetParameter<PowerSupplyLifeTimeMaxVoltageParameter>(), false);

            sectionViewModel.AddComponent(lifetimeMinVoltageViewModel);
            sectionViewModel.AddComponent(lifetimeMaxVoltageViewModel);
        }

        private void ResetVoltageResettableData()
        {
            var dialogViewModel = new DialogViewModel("Attention",
                "Are you sure that you want to reset the monitored minimum/maximum values of the power supply voltage?",
                DialogSize.Small, DefaultButtons.YesAndNo);
            // The result is nullable: the dialog can return true, false or null.
            bool? result = _windowManager.ShowSelfClosingDialog(this, dialogViewModel);

            // Both false and null (no answer) skip the reset, so only a true result reaches the
            // device.
            if (result.HasValue && result.Value)
            {
                // The command is looked up by type on the device model each time the user
                // confirms, rather than being held in a field.
                DeviceModel.GetCommand<PowerSupplyVoltageResetCommand>().SendCommand();
            }
        }
    }
}
