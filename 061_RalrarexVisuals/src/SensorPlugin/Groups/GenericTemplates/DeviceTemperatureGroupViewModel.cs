/*
 * Builds the device temperature group for matching documents. It can add up to three sections:
 * resettable min/max values with an optional reset button, lifetime min/max values, and a
 * temperature unit selector. Each section and component appears only when the device model exposes
 * the matching parameter or command. When the model has the unit parameter plus at least one
 * resettable and one lifetime parameter, a UnitProvider collects the four numeric text blocks, and
 * the unit parameter's ValueChanged handler pushes its current unit to all of them. Dispose
 * detaches that handler before the base cleanup, and the reset button asks for confirmation in a
 * yes/no dialog before sending the reset command.
 */
using System.Threading.Tasks;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
using Ralrarex.Visuals.Utils;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Reset.ConditionData;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Temperature;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.Utils;
using Ralrarex.Visuals.Dialogs;
using System;
using System.Collections.Generic;
using System.Linq;
using Caliburn.Micro;

namespace Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates
{
    /// <inheritdoc />
    /// <param name="windowManager"> Needed to show window dialogs. </param>
    /// <param name="associatedDocTypes">
    /// Types of <see cref="IDocViewModel"/> that are associated with the current group instance.
    /// </param>
    public sealed class DeviceTemperatureGroupViewModel : DeviceGroupBaseViewModel<IDeviceModel>
    {
        /// <summary>
        /// Document view model types this group belongs to; they are matched with IsInstanceOfType,
        /// so subclasses of a listed type also match.
        /// </summary>
        private readonly IEnumerable<Type> _associatedDocTypes;
        private readonly IWindowManager _windowManager;

        /// <summary>
        /// These stay null when their parameter is missing; they are kept as fields so the unit
        /// provider built later in initialization can reach them.
        /// </summary>
        private DeviceGroupTextAndTextBlockParameterNumericViewModel _temperatureLifeTimeMaxTextBlockVm;
        private DeviceGroupTextAndTextBlockParameterNumericViewModel _temperatureLifeTimeMinTextBlockVm;
        private DeviceGroupTextAndTextBlockParameterNumericViewModel _temperatureResettableMaxTextBlockVm;
        private DeviceGroupTextAndTextBlockParameterNumericViewModel _temperatureResettableMinTextBlockVm;
        /// <summary>
        /// Set only on the path that also builds _unitProvider; a null value tells Dispose there is
        /// no handler to detach.
        /// </summary>
        private TemperatureUnitParameter _temperatureUnitParameter;
        /// <summary>
        /// Created together with _temperatureUnitParameter, so UpdateUnitOnUiControls is only
        /// reached when both are set.
        /// </summary>
        private UnitProvider _unitProvider;

        /// <summary>
        /// Initializes a new instance of the <see cref="DeviceTemperatureGroupViewModel"/> class.
        /// </summary>
        public DeviceTemperatureGroupViewModel(
            IDeviceModelManager deviceModelManager,
            IWindowManager windowManager,
            IEnumerable<Type> associatedDocTypes,
            int sortingIndex = 2) : base(deviceModelManager)
        {
            _associatedDocTypes = associatedDocTypes;
            SortingIndex = sortingIndex;
            _windowManager = windowManager;
        }

        /// <inheritdoc />
        public override string DisplayName => GroupTitles.DeviceTemperature;

        /// <inheritdoc />
        public override bool IsOnAlternativePane => false;

        /// <inheritdoc />
        public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
        {
            // The item argument is ignored; an empty type list or a null doc gives false, since
            // Type.IsInstanceOfType returns false for null.
            return _associatedDocTypes.Any(associatedDocType => associatedDocType.IsInstanceOfType(doc));
        }

        /// <inheritdoc />
        public override void Dispose()
        {
            // Null when the unit section was never built or was built without observation, in
            // which case no handler was attached.
            if (_temperatureUnitParameter != null)
            {
                _temperatureUnitParameter.ValueChanged -= TemperatureUnitParameter_ValueChanged;
            }

            base.Dispose();
        }

        /// <inheritdoc />
        protected override void InitializeDeviceGroupComponents()
        {
            // Parameter (of type quantity) that has range, utilize parameter-related text block group view model
            if (HasResettableParameter())
            {
                var commandAndParameterSection =
                    AddSection(new DeviceGroupSectionViewModel("Resettable"));

                if (DeviceModel.HasParameter<TemperatureResettableMinParameter>())
                {
                    // autoApplyUnit is false here and for the other three text blocks; their unit
                    // is set through _unitProvider when the unit parameter is observed.
                    _temperatureResettableMinTextBlockVm = new DeviceGroupTextAndTextBlockParameterNumericViewModel(
                        DeviceModel.GetParameter<TemperatureResettableMinParameter>(), autoApplyUnit: false);
                    commandAndParameterSection.AddComponent(_temperatureResettableMinTextBlockVm);
                }

                if (DeviceModel.HasParameter<TemperatureResettableMaxParameter>())
                {
                    _temperatureResettableMaxTextBlockVm = new DeviceGroupTextAndTextBlockParameterNumericViewModel(
                        DeviceModel.GetParameter<TemperatureResettableMaxParameter>(), autoApplyUnit: false);
                    commandAndParameterSection.AddComponent(_temperatureResettableMaxTextBlockVm);
                }

                // The reset button lives only inside the resettable section, so a device with the
                // command but no resettable min or max parameter shows no button.
                if (DeviceModel.HasCommand<DeviceTemperatureResetCommand>())
                {
                    var resetButtonViewModel = new DeviceGroupButtonViewModel(
                        "Reset min./max.",
                        ResetTemperatureResettableData);

                    commandAndParameterSection.AddComponent(resetButtonViewModel);
                }
            }

            if (HasLifeTimeParameter())
            {
                var lifeTimeParameterSection = AddSection(
                    new DeviceGroupSectionViewModel(
                        "Lifetime"));

                if (DeviceModel.HasParameter<TemperatureLifeTimeMinParameter>())
                {
                    _temperatureLifeTimeMinTextBlockVm = new DeviceGroupTextAndTextBlockParameterNumericViewModel(
                        DeviceModel.GetParameter<TemperatureLifeTimeMinParameter>(), autoApplyUnit: false);
                    lifeTimeParameterSection.AddComponent(_temperatureLifeTimeMinTextBlockVm);
                }

                if (DeviceModel.HasParameter<TemperatureLifeTimeMaxParameter>())
                {
                    _temperatureLifeTimeMaxTextBlockVm = new DeviceGroupTextAndTextBlockParameterNumericViewModel(
                        DeviceModel.GetParameter<TemperatureLifeTimeMaxParameter>(), autoApplyUnit: false);
                    lifeTimeParameterSection.AddComponent(_temperatureLifeTimeMaxTextBlockVm);
                }
            }

            if (HasUnitSelectionParameter())
            {
                var unitSelectionSection = AddSection(new DeviceGroupSectionViewModel("Unit selection"));
                var unitSelectionRadioButton =
                    new DeviceGroupRadioButtonsViewModel(DeviceModel.GetParameter<TemperatureUnitParameter>());

                unitSelectionSection.AddComponent(unitSelectionRadioButton);

                // Observation and unit syncing need both a resettable and a lifetime parameter;
                // with the unit parameter alone, only the radio buttons are shown.
                if (HasResettableParameter()
                    && HasLifeTimeParameter())
                {
                    _temperatureUnitParameter =
                        AddToObservedParameters<TemperatureUnitParameter>(
                            DeviceModel.GetParameter<TemperatureUnitParameter>(),
                            TemperatureUnitParameter_ValueChanged);

                    // Gathers the four text block fields from the sections above so that a single
                    // SetUnit call reaches them together.
                    _unitProvider = new UnitProvider(new List<IComponentWithUnit>
                    {
                        _temperatureLifeTimeMaxTextBlockVm,
                        _temperatureLifeTimeMinTextBlockVm,
                        _temperatureResettableMaxTextBlockVm,
                        _temperatureResettableMinTextBlockVm
                    });

                    // Applies the current unit once right away, because the handler only runs on
                    // later value changes.
                    UpdateUnitOnUiControls();
                }
            }
        }
        private bool HasUnitSelectionParameter()
        {
            return DeviceModel.HasParameter<TemperatureUnitParameter>();
        }

        private bool HasLifeTimeParameter()
        {
            return DeviceModel.HasParameter<TemperatureLifeTimeMinParameter>()
                || DeviceModel.HasParameter<TemperatureLifeTimeMaxParameter>();
        }

        private bool HasResettableParameter()
        {
            return DeviceModel.HasParameter<TemperatureResettableMinParameter>()
                || DeviceModel.HasParameter<TemperatureResettableMaxParameter>();
        }

        /// <summary>
        /// Ignores the event payload and reads the unit afresh from the stored parameter.
        /// </summary>
        private void TemperatureUnitParameter_ValueChanged(object sender, ValueChangedEventArgs<object> e)
        {
            UpdateUnitOnUiControls();
        }

        private void UpdateUnitOnUiControls()
        {
            _unitProvider.SetUnit(_temperatureUnitParameter.Unit);
        }

        /// <summary>
        /// Runs when the reset button is pressed; the command is sent only when the dialog result
        /// is exactly true, so a No answer or any other result skips it.
        /// </summary>
        private async Task ResetTemperatureResettableData()
        {
            var dialogViewModel = new DialogViewModel(
                "Attention",
                "Are you sure that you want to reset the monitored minimum/maximum values of the device temperature?",
                DialogSize.Small,
                DefaultButtons.YesAndNo);

            var dialogResult = await _windowManager.ShowSelfClosingDialogAsync(this, dialogViewModel);

            if (dialogResult == true)
            {
                await DeviceModel.GetCommand<DeviceTemperatureResetCommand>().SendCommandAsync();
            }
        }
    }
}
