using System.Collections.Generic;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.SensorPlugin.DeviceLayer;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.PropertyProviding;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.PropertyInterfaces;
using Ralrarex.Common.SensorPlugin.TitleTemplates;
using Ralrarex.Common.Utils;
using Ralrarex.Plugins.Sensors.OTxxx.Docs;
using Ralrarex.Visuals.Dialogs;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
using Ralrarex.Visuals.Utils;
using Caliburn.Micro;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Reset.ConditionData;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Temperature;
using Ralrarex.Visuals.UserControls.ViewModels;
using GroupTitles = Ralrarex.Common.SensorPlugin.TitleTemplates.GroupTitles;
using TemperatureLifeTimeMaxParameter = Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Temperature.TemperatureLifeTimeMaxParameter;
using TemperatureLifeTimeMinParameter = Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Temperature.TemperatureLifeTimeMinParameter;

namespace Ralrarex.Plugins.Sensors.OTxxx.Groups.LeftPane.ConditionMonitoring
{
    /// <summary>
    /// Condition-monitoring group. It shows the resettable and lifetime temperature extremes in the
    /// currently selected unit, and offers a confirmed reset of the resettable pair.
    /// </summary>
    public class DeviceTemperatureGroupViewModel : DeviceGroupBaseViewModel<OTxxxDeviceModelBase>
    {
        /// <summary>
        ///     Window manager
        /// </summary>
        private readonly IWindowManager _windowManager;

        /// <summary>
        ///     LifeTime Max parameter textblock viewmodel.
        /// </summary>
        private DeviceGroupTextAndTextBlockParameterViewModel _temperatureLifeTimeMaxTextBlockVm;

        /// <summary>
        ///     LifeTime Min parameter textblock viewmodel.
        /// </summary>
        private DeviceGroupTextAndTextBlockParameterViewModel _temperatureLifeTimeMinTextBlockVm;

        /// <summary>
        ///     Resettable Max parameter textblock viewmodel.
        /// </summary>
        private DeviceGroupTextAndTextBlockParameterViewModel _temperatureResettableMaxTextBlockVm;

        /// <summary>
        ///     Resettable Min parameter textblock viewmodel.
        /// </summary>
        private DeviceGroupTextAndTextBlockParameterViewModel _temperatureResettableMinTextBlockVm;

        /// <summary>
        ///     Reference on a temperature unit parameter.
        /// </summary>
        private ITemperatureUnitParameter _temperatureUnitParameter;

        /// <summary>
        ///     Unit provider that provides <see cref="IHaveUnit" /> from a parameter to compnents.
        /// </summary>
        private UnitProvider _unitProvider;

        /// <summary>
        ///     Initializes a new instance of the <see cref="DeviceTemperatureGroupViewModel" /> class.
        /// </summary>
        /// <param name="deviceModelManager">Device model manager.</param>
        /// <param name="windowManager">The window manager.</param>
        public DeviceTemperatureGroupViewModel(IDeviceModelManager deviceModelManager, IWindowManager windowManager)
            : base(deviceModelManager)
        {
            // Used only to show the confirmation dialog before the reset command is sent.
            _windowManager = windowManager;
        }

        /// <summary>
        ///     The name of the constrained group used for UI presentation.
        /// </summary>
        public override string DisplayName => GroupTitles.DeviceTemperature;

        /// <summary>
        ///     The Z-index for group sorting (appearance) within <see cref="IDocViewModel" />
        /// </summary>
        public override int SortingIndex => 2;

        /// <summary>
        ///     Determines if this <see cref="IGroupViewModel" /> should be attached to the <see cref="doc" />.
        /// </summary>
        /// <param name="item">A selected item viewmodel.</param>
        /// <param name="doc">A current active doc.</param>
        /// <returns>Is a doc associated with the group.</returns>
        public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
        {
            return doc is CmDocViewModel;
        }

        /// <summary>
        ///     Initializes the group components.
        /// </summary>
        protected override void InitializeDeviceGroupComponents()
        {
            // Each of the four text blocks is kept in a field, because the unit provider is built
            // from them after all sections exist.
            var resettableSection = AddSection(new DeviceGroupSectionViewModel("Resettable"));
            _temperatureResettableMinTextBlockVm =
                new DeviceGroupTextAndTextBlockParameterViewModel(
                    DeviceModel.GetParameter<TemperatureResettableMinParameter>());
            _temperatureResettableMaxTextBlockVm =
                new DeviceGroupTextAndTextBlockParameterViewModel(
                    DeviceModel.GetParameter<TemperatureResettableMaxParameter>());
            // The button sends nothing by itself. The handler asks for confirmation first.
            var resetButtonVm = new DeviceGroupButtonViewModel("Reset min./max.", () => { ResetTemperatureResettableData(); return System.Threading.Tasks.Task.CompletedTask; });
            resettableSection.AddComponent(_temperatureResettableMinTextBlockVm);
            resettableSection.AddComponent(_temperatureResettableMaxTextBlockVm);
            resettableSection.AddComponent(resetButtonVm);

            var lifetimeSection = AddSection(new DeviceGroupSectionViewModel("Lifetime"));
            _temperatureLifeTimeMinTextBlockVm =
                new DeviceGroupTextAndTextBlockParameterViewModel(DeviceModel.GetParameter<TemperatureLifeTimeMinParameter>());
            _temperatureLifeTimeMaxTextBlockVm =
                new DeviceGroupTextAndTextBlockParameterViewModel(DeviceModel.GetParameter<TemperatureLifeTimeMaxParameter>());
            lifetimeSection.AddComponent(_temperatureLifeTimeMinTextBlockVm);
            lifetimeSection.AddComponent(_temperatureLifeTimeMaxTextBlockVm);

            var descriptorSection = AddSection(new DeviceGroupSectionViewModel("Unit selection"));
            var unitSelectionRadioButtonsVm =
                new DeviceGroupRadioButtonsViewModel(DeviceModel.GetParameter<TemperatureUnitParameter>());
            descriptorSection.AddComponent(unitSelectionRadioButtonsVm);

            // The provider must be created before UpdateUnitOnUiControls runs, because that method
            // dereferences _unitProvider.
            _unitProvider = new UnitProvider(new List<IComponentWithUnit>
            {
                _temperatureLifeTimeMaxTextBlockVm,
                _temperatureLifeTimeMinTextBlockVm,
                _temperatureResettableMaxTextBlockVm,
                _temperatureResettableMinTextBlockVm
            });
            // The unit radio buttons and this observation both use TemperatureUnitParameter.
            // Choosing a unit therefore raises ValueChanged, and the four text blocks update their
            // unit without being rebuilt.
            _temperatureUnitParameter = AddToObservedParameters(DeviceModel.GetParameter<TemperatureUnitParameter>(),
                TemperatureUnitParameter_ValueChanged);
            // Applies the current unit once at start-up. Without this call, the blocks would show
            // no unit until the user first changes it.
            UpdateUnitOnUiControls();
        }

        /// <summary>
        ///     Handles the value change of the <see cref="_temperatureUnitParameter" />.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="ValueChangedEventArgs{T}" /> instance containing the event data.</param>
        private void TemperatureUnitParameter_ValueChanged(object sender, ValueChangedEventArgs<object> e)
        {
            UpdateUnitOnUiControls();
        }

        /// <summary>
        /// Copies the parameter's unit to all four temperature text blocks. The cast assumes the
        /// unit parameter implements IHaveUnit, and it throws if it does not.
        /// </summary>
        private void UpdateUnitOnUiControls()
        {
            _unitProvider.SetUnit(((IHaveUnit)_temperatureUnitParameter).Unit);
        }

        /// <summary>
        ///     Resets temperature resettable max/min data.
        /// </summary>
        private void ResetTemperatureResettableData()
        {
            // The reset affects only the resettable min/max values. The lifetime extremes are not
            // part of this command.
            var message = new DialogViewModel("Attention", "Are you sure that you want to reset the monitored minimum/maximum values of the device temperature?");
            var dialogResult = _windowManager.ShowSelfClosingDialog(this, message);
            // A null result, for example when the dialog is closed without choosing, counts as
            // cancel. Only an explicit true sends the command.
            var isOk = dialogResult.HasValue && (bool)dialogResult;
            if (isOk)
            {
                // The command is fetched when it is needed, not at initialization. Its result is
                // not checked, and the displayed values refresh only through their parameters.
                var command = DeviceModel.GetCommand<DeviceTemperatureResetCommand>();
                command.SendCommand();
            }
        }
    }
}
