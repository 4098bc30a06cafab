/*
 * Builds the operation-time device group for one device model: three labelled time readouts, a
 * reset button that asks for confirmation before sending the reset command, and, when allowed, a
 * unit selection section. A UnitProvider holding the three readouts switches their unit together.
 * It starts at seconds and then follows the device's unit parameter, whose value changes are
 * observed and mapped to a unit by matching the selected state's title. The group is offered only
 * for the document types passed in.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.SensorPlugin.DeviceLayer;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Misc;
using Ralrarex.Common.SensorPlugin.TitleTemplates;
using Ralrarex.Common.Utils;
using Ralrarex.Visuals.Dialogs;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
using Ralrarex.Visuals.Utils;
using Caliburn.Micro;

namespace Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates
{
    public class OperationTimeGroupViewModel<T> : DeviceGroupBaseViewModel<T> where T : class, IDeviceModel
    {
        private readonly IEnumerable<Type> _associatedDocTypes;
        private readonly string _lifeTimeText;
        private readonly string _powerUpText;
        private readonly string _resetButtonText;
        private readonly string _resetText;
        private readonly bool _showUnitSelection;
        private readonly IWindowManager _windowManager;

        private DeviceGroupTextAndTextBlockParameterViewModel _lifeTimeTimeTextBlockVm;
        private DeviceGroupTextAndTextBlockParameterViewModel _powerUpTimeTextBlockVm;
        private DeviceGroupTextAndTextBlockParameterViewModel _resettableTimeTextBlockVm;
        private UnitProvider _unitProvider;

        /// <summary>
        /// The texts have English defaults that callers may override. showUnitSelection turns off
        /// both the unit section and the response to unit parameter changes.
        /// </summary>
        public OperationTimeGroupViewModel(IDeviceModelManager deviceModelManager, IWindowManager windowManager, IEnumerable<Type> associatedDocTypes, int sortingIndex = 1, string powerUpText = "Since last power up", string lifeTimeText = "Lifetime",
            string resetText = "Since last reset", string resetButtonText = "Reset time", bool showUnitSelection = true) : base(deviceModelManager)
        {
            _windowManager = windowManager;
            _associatedDocTypes = associatedDocTypes;
            _powerUpText = powerUpText;
            _lifeTimeText = lifeTimeText;
            _resetText = resetText;
            _resetButtonText = resetButtonText;
            _showUnitSelection = showUnitSelection;
            SortingIndex = sortingIndex;
        }

        public override string DisplayName => GroupTitles.OperationTime;

        public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
        {
            // The match is on the exact runtime type, so a subclass of an associated document type
            // does not match.
            return _associatedDocTypes.Where(d => doc.GetType() == d).Any();
        }

        /// <inheritdoc />
        protected override void InitializeDeviceGroupComponents()
        {
            if (DeviceModel.IsParameterAttached<IOperationTimeUnitParameter>())
            {
                // Subscribes only when a unit parameter is attached; the handler refreshes the
                // readouts' unit when the device reports a new value.
                AddToObservedParameters(DeviceModel.GetParameter<IOperationTimeUnitParameter>(), OperationTimeUnitParameter_ValueChanged);
            }

            _powerUpTimeTextBlockVm = AddComponent(new DeviceGroupTextAndTextBlockParameterViewModel(_powerUpText, DeviceModel.GetParameter<IOperationTimePowerUpParameter>(), false));
            _lifeTimeTimeTextBlockVm = AddComponent(new DeviceGroupTextAndTextBlockParameterViewModel(_lifeTimeText, DeviceModel.GetParameter<IOperationTimeLifeTimeParameter>(), false));
            _resettableTimeTextBlockVm = AddComponent(new DeviceGroupTextAndTextBlockParameterViewModel(_resetText, DeviceModel.GetParameter<IOperationTimeResettableParameter>(), false));

            // Of the added components, only the reset button goes through a confirmation dialog
            // before anything is sent to the device.
            AddComponent(new DeviceGroupButtonViewModel(_resetButtonText, ResetOperationTimeResettableData));

            // The order matters: AddUnitSelection calls UpdateUnitOnUiControls, which needs
            // _unitProvider to exist already.
            AddUnitProvider();
            AddUnitSelection();
        }

        private void AddUnitProvider()
        {
            _unitProvider = new UnitProvider(new List<IComponentWithUnit> {_powerUpTimeTextBlockVm, _lifeTimeTimeTextBlockVm, _resettableTimeTextBlockVm});
            // Seconds is the starting unit; it stays in effect when no unit selection is shown or
            // no state matches.
            _unitProvider.SetUnit(Unit.Sec);
        }

        private void AddUnitSelection()
        {
            // The section is skipped when unit selection is turned off or the unit parameter is
            // not attached.
            if (!_showUnitSelection || !DeviceModel.IsParameterAttached<OperationTimeUnitParameter>())
            {
                return;
            }

            var section = AddSection(new DeviceGroupSectionViewModel("Unit selection"));
            var radioButtons = new DeviceGroupRadioButtonsViewModel(DeviceModel.GetParameter<OperationTimeUnitParameter>());
            section.AddComponent(radioButtons);

            // Applies the unit the device already reports, so the readouts do not stay at the
            // default seconds.
            UpdateUnitOnUiControls();
        }

        private void OperationTimeUnitParameter_ValueChanged(object sender, ValueChangedEventArgs<object> e)
        {
            // With unit selection off, the readouts keep the seconds set in AddUnitProvider.
            if (!_showUnitSelection)
            {
                return;
            }

            UpdateUnitOnUiControls();
        }

        private void UpdateUnitOnUiControls()
        {
            var actualState = DeviceModel.GetParameter<OperationTimeUnitParameter>().ActualDeviceState;

            // A missing device state leaves the current unit unchanged.
            if (actualState == null)
            {
                return;
            }

            // The titles are tested in this order and the first match wins: a title containing
            // "[min]" sets minutes. A title with none of the three markers keeps the previous
            // unit.
            if (actualState.Title.Contains("[s]"))
            {
                _unitProvider.SetUnit(Unit.Sec);
                return;
            }

            if (actualState.Title.Contains("[min]"))
            {
                _unitProvider.SetUnit(Unit.Min);
                return;
            }

            if (actualState.Title.Contains("[h]"))
            {
                _unitProvider.SetUnit(Unit.Hour);
            }
        }

        private void ResetOperationTimeResettableData()
        {
            var dialogVm = new DialogViewModel("Attention", "Are you sure that you want to reset the monitored value of the operation time?", DialogSize.Small,
                DefaultButtons.YesAndNo);
            // Only a true result sends the reset; false or no result leaves the device untouched.
            var dialogResult = _windowManager.ShowSelfClosingDialog(this, dialogVm);

            if (dialogResult == true)
            {
                DeviceModel.GetCommand<OperationTimeResetCommand>().SendCommand();
            }
        }
    }
}
