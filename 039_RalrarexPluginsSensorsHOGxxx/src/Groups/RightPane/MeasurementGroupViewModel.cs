/*
 * Shows the device's position, speed and direction readings as one group, and marks the position
 * or speed display as having an invalid unit when the device reports no winch while a winch-only
 * unit is selected. Activation fetches the winch parameter and the two unit parameters and
 * subscribes to their change events, and deactivation unsubscribes them. Each event reruns one
 * shared check, which writes InvalidUnit on the matching value view model.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Events;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Encoder;
using Ralrarex.Common.Utils;
using Ralrarex.Plugins.Sensors.HOGxxx.Groups.RightPane.MeasurementValue;
using Ralrarex.Plugins.Sensors.HOGxxx.Help;
using Ralrarex.Plugins.Sensors.HOGxxx.Parameters;
using Ralrarex.Plugins.Sensors.HOGxxx.Parameters.Application;
using Ralrarex.Visuals.HelpTip.Service;
using Ralrarex.Visuals.SensorPlugin.Docs;
using Ralrarex.Visuals.SensorPlugin.Groups;

namespace Ralrarex.Plugins.Sensors.HOGxxx.Groups.RightPane
{
    public class MeasurementGroupViewModel : DeviceGroupBaseViewModel<HOGxxxDeviceModelBase>
    {
        /// <summary>
        /// Speed units that count as invalid while the device's actual winch state is WithoutWinch.
        /// </summary>
        private static readonly List<Unit> OnlyWinchSpeedUnits = [Unit.MetresPerMinute, Unit.FeetPerMinute];
        /// <summary>
        /// Position units that count as invalid while the device's actual winch state is
        /// WithoutWinch.
        /// </summary>
        private static readonly List<Unit> OnlyWinchPositionUnits = [Unit.Centimeter, Unit.Inch];
        private HasWinchParameter _hasWinchParameter;
        private PositionUnitParameter _positionUnitParameter;
        private MeasurementValueViewModel _positionValueSignalViewModel;
        private SpeedUnitParameter _speedUnitParameter;
        private MeasurementValueViewModel _speedValueSignalViewModel;
        private DirectionValueViewModel _directionValueSignalViewModel;

        public MeasurementGroupViewModel(IDeviceModelManager deviceModelManager, IHelpTipServiceAllocator helpTipServiceAllocator) : base(deviceModelManager)
        {
            helpTipServiceAllocator.Assign(this, HelpIds.Measurement);
        }

        public override string DisplayName => GroupTitles.Measurement;
        public override int SortingIndex => 0;
        public override bool IsOnAlternativePane => true;

        /// <summary>
        /// Attaches the group to any document of the HOGxxx device doc type, whatever the item.
        /// </summary>
        public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
        {
            return doc is DeviceDocBaseViewModel<HOGxxxDeviceModelBase>;
        }

        protected override Task OnActivateAsync(CancellationToken cancellationToken)
        {
            // The three parameters are kept in fields because deactivation must unsubscribe from
            // the same instances, and the handlers read their current values.
            _hasWinchParameter = DeviceModel.GetParameter<HasWinchParameter>();
            _hasWinchParameter.ValueChanged += HasWinchParameter_ValueChanged;
            _positionUnitParameter = DeviceModel.GetParameter<PositionUnitParameter>();
            _positionUnitParameter.UnitChanged += PositionUnitParameter_UnitChanged;
            _speedUnitParameter = DeviceModel.GetParameter<SpeedUnitParameter>();
            _speedUnitParameter.UnitChanged += SpeedUnitParameter_UnitChanged;

            return base.OnActivateAsync(cancellationToken);
        }

        protected override Task OnDeactivateAsync(bool close, CancellationToken cancellationToken)
        {
            // Removes the handlers added in OnActivateAsync, so a deactivated group stops updating
            // its view models.
            _speedUnitParameter.UnsubscribeUnitChanged(SpeedUnitParameter_UnitChanged);
            _positionUnitParameter.UnsubscribeUnitChanged(PositionUnitParameter_UnitChanged);
            _hasWinchParameter.UnsubscribeValueChanged(HasWinchParameter_ValueChanged);

            return base.OnDeactivateAsync(close, cancellationToken);
        }

        protected override void InitializeDeviceGroupComponents()
        {
            var positionValueSignal = DeviceModel.GetSignal<PositionValueSignal>();
            var speedValueSignal = DeviceModel.GetSignal<SpeedValueSignal>();

            // Each value view model starts with the unit its signal reports; InvalidUnit is set
            // only later, by the change handlers.
            _positionValueSignalViewModel = new MeasurementValueViewModel(positionValueSignal, "Position:")
            {
                Unit = positionValueSignal.Unit
            };
            AddComponent(_positionValueSignalViewModel);

            _speedValueSignalViewModel = new MeasurementValueViewModel(speedValueSignal, "Speed:")
            {
                Unit = speedValueSignal.Unit
            };
            AddComponent(_speedValueSignalViewModel);

            // Direction comes from a parameter, not a signal, and takes no part in the unit check.
            _directionValueSignalViewModel = new DirectionValueViewModel(DeviceModel.GetParameter<IDirectionParameter>(), "Direction:");
            AddComponent(_directionValueSignalViewModel);
        }

        /// <summary>
        /// InvalidUnit becomes true only when the actual winch state equals WithoutWinch and unit
        /// is in invalidUnits, otherwise false. For example, WithoutWinch with Inch against the
        /// position list gives true, and any other winch state gives false for every unit.
        /// </summary>
        private void CheckAndSetInvalidUnit(MeasurementValueViewModel measurementValue, Unit unit, List<Unit> invalidUnits)
        {
            var hasWinch = _hasWinchParameter.ActualDeviceState.Flag.Equals(HasWinchParameter.States.WithoutWinch);
            measurementValue.InvalidUnit = hasWinch && invalidUnits.Contains(unit);
        }

        /// <summary>
        /// The winch state affects both readings, so both are rechecked against their current
        /// units.
        /// </summary>
        private void HasWinchParameter_ValueChanged(object sender, ValueChangedEventArgs<object> e)
        {
            CheckAndSetInvalidUnit(_positionValueSignalViewModel, _positionUnitParameter.Unit, OnlyWinchPositionUnits);
            CheckAndSetInvalidUnit(_speedValueSignalViewModel, _speedUnitParameter.Unit, OnlyWinchSpeedUnits);
        }

        /// <summary>
        /// Takes the new unit from the event arguments and rechecks only the position display,
        /// which must already have been created in InitializeDeviceGroupComponents.
        /// </summary>
        private void PositionUnitParameter_UnitChanged(object sender, UnitChangedEventArgs e)
        {
            CheckAndSetInvalidUnit(_positionValueSignalViewModel, e.Unit, OnlyWinchPositionUnits);
        }

        private void SpeedUnitParameter_UnitChanged(object sender, UnitChangedEventArgs e)
        {
            CheckAndSetInvalidUnit(_speedValueSignalViewModel, e.Unit, OnlyWinchSpeedUnits);
        }
    }
}
