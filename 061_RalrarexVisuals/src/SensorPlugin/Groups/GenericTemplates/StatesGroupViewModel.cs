/*
 * Builds the "States" group shown on the alternative pane, made of indicator rows for whatever
 * state signals and parameters a device model exposes. The constructor keeps the document types
 * the group belongs to and a sort index, and may register a help tip. IsGroupAssociatedWith uses
 * those types to decide whether a document gets this group. InitializeDeviceGroupComponents reads
 * the base class's DeviceModel and checks a fixed list of signals and parameters in order, adding
 * one row for each one present. Signal rows map the values 0 and 1 to colours; parameter rows use
 * a parameter indicator instead.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Containers;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Led;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Temperature;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.WorkingDistance;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Flow;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Output;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Quality;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.SscState;
using Ralrarex.Common.Utils;
using Ralrarex.Visuals.HelpTip.Service;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
using Ralrarex.Visuals.SensorPlugin.UserControls;
using Ralrarex.Visuals.SensorPlugin.Utils;

namespace Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates
{
    /// <summary>
    /// Apart from what the base class holds, the only state is the list of associated document
    /// types; the rows are built in InitializeDeviceGroupComponents.
    /// </summary>
    public sealed class StatesGroupViewModel : DeviceGroupBaseViewModel<IDeviceModel>
    {
        /// <summary>
        /// The document view-model types this group is attached to. The sequence is stored as
        /// passed and enumerated again on every IsGroupAssociatedWith call, so a lazily built
        /// sequence is re-evaluated each time.
        /// </summary>
        private readonly IEnumerable<Type> _associatedDocTypes;

        /// <summary>
        /// The defaults put the group at sorting index 1 with no help tip. Only helpId controls
        /// whether helpTipServiceAllocator is used.
        /// </summary>
        public StatesGroupViewModel(IDeviceModelManager deviceModelManager,
            IEnumerable<Type> associatedDocTypes,
            IHelpTipServiceAllocator helpTipServiceAllocator,
            string helpId = null,
            int sortingIndex = 1)
            : base(deviceModelManager)
        {
            _associatedDocTypes = associatedDocTypes;
            SortingIndex = sortingIndex;

            // The help tip is assigned only when helpId passes the IsNullOrEmpty check, so with
            // the default null id the allocator call is skipped.
            if (!helpId.IsNullOrEmpty())
            {
                helpTipServiceAllocator.Assign(this, helpId);
            }
        }

        public override string DisplayName => GroupTitles.States;

        /// <summary>
        /// Always true, so this group never appears on the main pane.
        /// </summary>
        public override bool IsOnAlternativePane => true;

        public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
        {
            // The item argument is ignored and only the document's runtime type matters.
            // IsInstanceOfType also matches subclasses of a listed type and returns false for a
            // null doc. An empty type list means the group is never associated.
            return _associatedDocTypes.Any(associatedDocType => associatedDocType.IsInstanceOfType(doc));
        }

        /// <summary>
        /// The blocks run in a fixed order, and that order is the row order. Each block is
        /// independent, so a model that has none of these signals or parameters produces an empty
        /// group.
        /// </summary>
        protected override void InitializeDeviceGroupComponents()
        {
            // Each block checks HasSignal before GetSignal, so only signals the model actually has
            // are fetched. Two states are added: value 0 draws InActiveColor and value 1 draws
            // ActiveColor, both with an empty label. For example, an Ssc1 state of 1 shows
            // ActiveColor.
            if (DeviceModel.HasSignal<ISsc1StateSignal>())
            {
                var signal = DeviceModel.GetSignal<ISsc1StateSignal>();
                var component = AddComponent<DeviceGroupTextAndStateIndicatorViewModel>(new DeviceGroupTextAndStateIndicatorViewModel(signal));
                component.States.Add(new StateIndicatorState<int>(0, string.Empty, SignalColors.InActiveColor));
                component.States.Add(new StateIndicatorState<int>(1, string.Empty, SignalColors.ActiveColor));
            }

            // Same 0/1 scheme as the Ssc1 row.
            if (DeviceModel.HasSignal<ISsc2StateSignal>())
            {
                var signal = DeviceModel.GetSignal<ISsc2StateSignal>();
                var component = AddComponent<DeviceGroupTextAndStateIndicatorViewModel>(new DeviceGroupTextAndStateIndicatorViewModel(signal));
                component.States.Add(new StateIndicatorState<int>(0, string.Empty, SignalColors.InActiveColor));
                component.States.Add(new StateIndicatorState<int>(1, string.Empty, SignalColors.ActiveColor));
            }

            if (DeviceModel.HasSignal<ISsc3StateSignal>())
            {
                var signal = DeviceModel.GetSignal<ISsc3StateSignal>();
                var component = AddComponent<DeviceGroupTextAndStateIndicatorViewModel>(new DeviceGroupTextAndStateIndicatorViewModel(signal));
                component.States.Add(new StateIndicatorState<int>(0, string.Empty, SignalColors.InActiveColor));
                component.States.Add(new StateIndicatorState<int>(1, string.Empty, SignalColors.ActiveColor));
            }

            if (DeviceModel.HasSignal<ISsc4StateSignal>())
            {
                var signal = DeviceModel.GetSignal<ISsc4StateSignal>();
                var component = AddComponent<DeviceGroupTextAndStateIndicatorViewModel>(new DeviceGroupTextAndStateIndicatorViewModel(signal));
                component.States.Add(new StateIndicatorState<int>(0, string.Empty, SignalColors.InActiveColor));
                component.States.Add(new StateIndicatorState<int>(1, string.Empty, SignalColors.ActiveColor));
            }

            // Unlike the Ssc rows, the binary output uses OkColor for value 1, so an active output
            // reads as good rather than just active.
            if (DeviceModel.HasSignal<IBinaryOutStateSignal>())
            {
                var signal = DeviceModel.GetSignal<IBinaryOutStateSignal>();
                var component = AddComponent<DeviceGroupTextAndStateIndicatorViewModel>(new DeviceGroupTextAndStateIndicatorViewModel(signal));
                component.States.Add(new StateIndicatorState<int>(0, string.Empty, SignalColors.InActiveColor));
                component.States.Add(new StateIndicatorState<int>(1, string.Empty, SignalColors.OkColor));
            }

            // Value 1 means the flow is flagged unstable, so it draws AlertColor; 0 stays
            // InActiveColor.
            if (DeviceModel.HasSignal<IFlowUnstableSignal>())
            {
                var signal = DeviceModel.GetSignal<IFlowUnstableSignal>();
                var component = AddComponent<DeviceGroupTextAndStateIndicatorViewModel>(new DeviceGroupTextAndStateIndicatorViewModel(signal));
                component.States.Add(new StateIndicatorState<int>(0, string.Empty, SignalColors.InActiveColor));
                component.States.Add(new StateIndicatorState<int>(1, string.Empty, SignalColors.AlertColor));
            }

            // Output 1 and Output 2 use the same inactive/active scheme as the Ssc rows.
            if (DeviceModel.HasSignal<IOutput1Signal>())
            {
                var signal = DeviceModel.GetSignal<IOutput1Signal>();
                var component = AddComponent<DeviceGroupTextAndStateIndicatorViewModel>(new DeviceGroupTextAndStateIndicatorViewModel(signal));
                component.States.Add(new StateIndicatorState<int>(0, string.Empty, SignalColors.InActiveColor));
                component.States.Add(new StateIndicatorState<int>(1, string.Empty, SignalColors.ActiveColor));
            }

            if (DeviceModel.HasSignal<IOutput2Signal>())
            {
                var signal = DeviceModel.GetSignal<IOutput2Signal>();
                var component = AddComponent<DeviceGroupTextAndStateIndicatorViewModel>(new DeviceGroupTextAndStateIndicatorViewModel(signal));
                component.States.Add(new StateIndicatorState<int>(0, string.Empty, SignalColors.InActiveColor));
                component.States.Add(new StateIndicatorState<int>(1, string.Empty, SignalColors.ActiveColor));
            }

            // The colours are reversed compared with the outputs: 0 shows OkColor and 1 shows
            // AlertColor, so a set quality bit is drawn as a fault.
            if (DeviceModel.HasSignal<IQualityBitStateSignal>())
            {
                var signal = DeviceModel.GetSignal<IQualityBitStateSignal>();
                var component = AddComponent<DeviceGroupTextAndStateIndicatorViewModel>(new DeviceGroupTextAndStateIndicatorViewModel(signal));
                component.States.Add(new StateIndicatorState<int>(0, string.Empty, SignalColors.OkColor));
                component.States.Add(new StateIndicatorState<int>(1, string.Empty, SignalColors.AlertColor));
            }

            // An alarm that is off shows InActiveColor rather than OkColor; value 1 shows
            // AlertColor.
            if (DeviceModel.HasSignal<IAlarmStateSignal>())
            {
                var signal = DeviceModel.GetSignal<IAlarmStateSignal>();
                var component = AddComponent<DeviceGroupTextAndStateIndicatorViewModel>(new DeviceGroupTextAndStateIndicatorViewModel(signal));
                component.States.Add(new StateIndicatorState<int>(0, string.Empty, SignalColors.InActiveColor));
                component.States.Add(new StateIndicatorState<int>(1, string.Empty, SignalColors.AlertColor));
            }

            // Same OK/alert mapping as the quality bit: 0 is OkColor and 1 is AlertColor.
            if (DeviceModel.HasSignal<IConditionMonitoringBitSignal>())
            {
                var signal = DeviceModel.GetSignal<IConditionMonitoringBitSignal>();
                var component = AddComponent<DeviceGroupTextAndStateIndicatorViewModel>(new DeviceGroupTextAndStateIndicatorViewModel(signal));
                component.States.Add(new StateIndicatorState<int>(0, string.Empty, SignalColors.OkColor));
                component.States.Add(new StateIndicatorState<int>(1, string.Empty, SignalColors.AlertColor));
            }

            // Parameters use a parameter indicator, and no state list is added here, so how its
            // values are shown is left to that view model.
            if (DeviceModel.HasParameter<ITemperatureMonitoringStateParameter>())
            {
                this.AddComponent<DeviceGroupTextAndParameterIndicatorViewModel>(
                    new DeviceGroupTextAndParameterIndicatorViewModel(
                        DeviceModel.GetParameter<ITemperatureMonitoringStateParameter>()));
            }

            // Added the same way as the temperature monitoring row, directly after it.
            if (DeviceModel.HasParameter<IWorkingDistanceMonitoringStateParameter>())
            {
                this.AddComponent<DeviceGroupTextAndParameterIndicatorViewModel>(
                    new DeviceGroupTextAndParameterIndicatorViewModel(
                        DeviceModel.GetParameter<IWorkingDistanceMonitoringStateParameter>()));
            }

            // Stability uses the OK/alert mapping, so 1 is drawn as AlertColor.
            if (DeviceModel.HasSignal<IStabilityStateSignal>())
            {
                var signal = DeviceModel.GetSignal<IStabilityStateSignal>();
                var component = AddComponent<DeviceGroupTextAndStateIndicatorViewModel>(new DeviceGroupTextAndStateIndicatorViewModel(signal));
                component.States.Add(new StateIndicatorState<int>(0, string.Empty, SignalColors.OkColor));
                component.States.Add(new StateIndicatorState<int>(1, string.Empty, SignalColors.AlertColor));
            }

            // The LED status parameter is checked last, so when present it is always the final
            // row.
            if (DeviceModel.HasParameter<ILedStatusParameter>())
            {
                this.AddComponent<DeviceGroupTextAndParameterIndicatorViewModel>(
                    new DeviceGroupTextAndParameterIndicatorViewModel(
                        DeviceModel.GetParameter<ILedStatusParameter>()));
            }
        }
    }
}
