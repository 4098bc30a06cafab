/*
 * Builds the device-temperature group, shown only beside CmDocViewModel documents, from parameters
 * of the device model: resettable and lifetime minimum/maximum temperatures, a button that resets
 * the resettable pair, and radio buttons for the temperature unit. The four min/max text blocks
 * are kept in fields so that a UnitProvider can push the unit parameter's unit onto all of them.
 * The unit is pushed once when the group is built and again each time the unit parameter raises
 * its value-changed handler. The reset button asks for a yes/no confirmation before it sends the
 * device's temperature reset command.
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
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.PropertyProviding;
using Ralrarex.Common.SensorPlugin.TitleTemplates;
using Ralrarex.Common.Utils;
using Ralrarex.Plugins.Sensors.Uxxx.Docs;
using Ralrarex.Visuals.Dialogs;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
using Ralrarex.Visuals.Utils;
using Caliburn.Micro;
using System.Collections.Generic;

namespace Ralrarex.Plugins.Sensors.Uxxx.Groups.LeftPane.ConditionMonitoring
{
    public class DeviceTemperatureGroupViewModel : DeviceGroupBaseViewModel<UxxxDeviceModelBase>
    {
        /// <summary>
        /// Used only to show the confirmation dialog before a reset, so the reset always needs a
        /// user answer.
        /// </summary>
        private readonly IWindowManager _windowManager;

        /// <summary>
        /// The four min/max text blocks are kept as fields, not locals, because the UnitProvider
        /// built at the end of initialization needs all of them.
        /// </summary>
        private DeviceGroupTextAndTextBlockParameterViewModel _temperatureLifeTimeMaxTextBlockVm;
        private DeviceGroupTextAndTextBlockParameterViewModel _temperatureLifeTimeMinTextBlockVm;
        private DeviceGroupTextAndTextBlockParameterViewModel _temperatureResettableMaxTextBlockVm;
        private DeviceGroupTextAndTextBlockParameterViewModel _temperatureResettableMinTextBlockVm;
        /// <summary>
        /// Holds the result of AddToObservedParameters, which also receives the value-changed
        /// handler; UpdateUnitOnUiControls reads its Unit.
        /// </summary>
        private ITemperatureUnitParameter _temperatureUnitParameter;
        /// <summary>
        /// Is null until InitializeDeviceGroupComponents builds it, and UpdateUnitOnUiControls
        /// calls it without a check.
        /// </summary>
        private UnitProvider _unitProvider;

        public DeviceTemperatureGroupViewModel(IDeviceModelManager deviceModelManager, IWindowManager windowManager)
            : base(deviceModelManager)
        {
            _windowManager = windowManager;
        }

        public override string DisplayName => GroupTitles.DeviceTemperature;

        public override int SortingIndex => 2;

        /// <summary>
        /// The group is offered only when the document is a CmDocViewModel; the item is not
        /// consulted.
        /// </summary>
        public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
            => doc is CmDocViewModel;

        protected override void InitializeDeviceGroupComponents()
        {
            // The unit parameter is fetched first because the radio buttons below and the
            // UnitProvider both use the stored field.
            _temperatureUnitParameter = AddToObservedParameters(
                DeviceModel.GetParameter<TemperatureUnitParameter>(),
                TemperatureUnitParameter_ValueChanged);

            // Sections appear in the order they are added: Resettable, then Lifetime, then Unit
            // selection.
            var groupSection = AddSection(new DeviceGroupSectionViewModel("Resettable"));
            _temperatureResettableMinTextBlockVm = new DeviceGroupTextAndTextBlockParameterViewModel(DeviceModel.GetParameter<TemperatureResettableMinParameter>(), withHelpTip: false);
            _temperatureResettableMaxTextBlockVm = new DeviceGroupTextAndTextBlockParameterViewModel(DeviceModel.GetParameter<TemperatureResettableMaxParameter>(), withHelpTip: false);
            var resetTemperatureResettableDataButtonVm = new DeviceGroupButtonViewModel("Reset Min./Max.", ResetTemperatureResettableData);
            groupSection.AddComponent(_temperatureResettableMinTextBlockVm);
            groupSection.AddComponent(_temperatureResettableMaxTextBlockVm);
            groupSection.AddComponent(resetTemperatureResettableDataButtonVm);

            var groupSection2 = AddSection(new DeviceGroupSectionViewModel("Lifetime"));
            _temperatureLifeTimeMinTextBlockVm = new DeviceGroupTextAndTextBlockParameterViewModel(DeviceModel.GetParameter<TemperatureLifeTimeMinParameter>(), withHelpTip: false);
            _temperatureLifeTimeMaxTextBlockVm = new DeviceGroupTextAndTextBlockParameterViewModel(DeviceModel.GetParameter<TemperatureLifeTimeMaxParameter>(), withHelpTip: false);
            groupSection2.AddComponent(_temperatureLifeTimeMinTextBlockVm);
            groupSection2.AddComponent(_temperatureLifeTimeMaxTextBlockVm);

            var groupSection3 = AddSection(new DeviceGroupSectionViewModel("Unit selection"));
            // The radio buttons are bound to the same unit parameter whose changes are handled
            // below, so picking a unit ends in UpdateUnitOnUiControls.
            var unitRadioButtons = new DeviceGroupRadioButtonsViewModel(_temperatureUnitParameter);
            groupSection3.AddComponent(unitRadioButtons);

            // Only the four temperature text blocks are registered, so the radio buttons and the
            // reset button never receive a unit.
            _unitProvider = new UnitProvider(new List<IComponentWithUnit>()
            {
                _temperatureLifeTimeMaxTextBlockVm,
                _temperatureLifeTimeMinTextBlockVm,
                _temperatureResettableMaxTextBlockVm,
                _temperatureResettableMinTextBlockVm
            });
            // Without this call the text blocks would show no unit until the first value change of
            // the unit parameter.
            UpdateUnitOnUiControls();
        }

        private void TemperatureUnitParameter_ValueChanged(object sender, ValueChangedEventArgs<object> e)
        {
            UpdateUnitOnUiControls();
        }

        private void UpdateUnitOnUiControls()
        {
            // Copies the unit parameter's current Unit to every registered component; for example,
            // switching the radio buttons to another unit relabels all four min/max values
            // together.
            _unitProvider.SetUnit(_temperatureUnitParameter.Unit);
        }

        private void ResetTemperatureResettableData()
        {
            var dialogVM = new DialogViewModel(
                "Attention",
                "Are you sure that you want to reset the monitored minimum/maximum values of the device temperature?",
                DialogSize.Small,
                DefaultButtons.YesAndNo);

            // The dialog is owned by this view model; its result is null, true or false.
            bool? dialogResult = _windowManager.ShowSelfClosingDialog(this, dialogVM);
            // Only an explicit true continues; a null result from a closed dialog and a "No" both
            // leave the device untouched.
            if (dialogResult.HasValue && dialogResult.Value)
            {
                // Only the resettable min/max values are meant here; the lifetime values have no
                // reset button.
                DeviceModel.GetCommand<DeviceTemperatureResetCommand>().SendCommand();
            }
        }
    }
}
