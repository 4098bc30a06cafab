/*
 * Builds the Output group for a PBMX device with three sections: output signal, damping filter and
 * alarm output signal. It records five parameters in the inherited _parameterCollection.
 * Separately, it adds components, some bound to calculated variants of those parameters and some
 * to parameters outside the list. Whether the damping section and the damping time box are visible
 * depends on two boolean parameters, each wrapped in a BoolVisibilityCondition.
 */
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Collection;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Plugins.Sensors.Flex.Pressure.PBMX.Docs;
using Ralrarex.Plugins.Sensors.Flex.Pressure.PBMX.Parameters;
using Ralrarex.Visuals.SensorPlugin.VisibilityConditions;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
using System.Collections.Generic;

namespace Ralrarex.Plugins.Sensors.Flex.Pressure.PBMX.Groups.LeftPane
{
    public class OutputGroupViewModel : ShowWhenAllReadGroupViewModelBase<PbmxDeviceModel>
    {
        public OutputGroupViewModel(IDeviceModelManager deviceModelManager) : base(deviceModelManager)
        {
        }

        public override string DisplayName => "Output";
        public override int SortingIndex => 4;

        /// <summary>
        /// Matches any Docs.DocViewModelBase or subtype and ignores the item. A null doc yields
        /// false.
        /// </summary>
        public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
        {
            return doc is Docs.DocViewModelBase;
        }

        protected override void InitializeComponents()
        {
            AddGroupComponents();
        }

        protected override void SetupRelevantParameterCollection()
        {
            // The stored signal limits and damping time are listed here, whereas the components
            // below bind to their calculated counterparts.
            List<IDeviceParameter> collection = new List<IDeviceParameter>()
            {
                DeviceModel.GetParameter<NominalLowOutputSignalParameter>(),
                DeviceModel.GetParameter<NominalHighOutputSignalParameter>(),
                DeviceModel.GetParameter<LowSignalRangeLimitParameter>(),
                DeviceModel.GetParameter<UpperSignalRangeLimitParameter>(),
                DeviceModel.GetParameter<DampingTimeParameter>(),
            };

            _parameterCollection = new ParameterCollection(collection);
        }

        private void AddGroupComponents()
        {
            DeviceGroupSectionViewModel outputSignal = AddSection<DeviceGroupSectionViewModel>(
                new DeviceGroupSectionViewModel("Output signal"));

            outputSignal.AddComponent(
                new DeviceGroupTextAndTextBlockParameterNumericViewModel(
                   DeviceModel.GetParameter<NominalLowOutputSignalParameter>()));

            outputSignal.AddComponent(
                new DeviceGroupTextAndTextBlockParameterNumericViewModel(
                   DeviceModel.GetParameter<NominalHighOutputSignalParameter>()));

            // The signal range limits are editable text boxes, unlike the nominal low and high
            // signal values above, which are numeric text blocks.
            outputSignal.AddComponent(
                new DeviceGroupTextAndTextBoxViewModel(
                    DeviceModel.GetParameter<LowSignalRangeLimitCalculatedParameter>()));

            outputSignal.AddComponent(
                new DeviceGroupTextAndTextBoxViewModel(
                    DeviceModel.GetParameter<UpperSignalRangeLimitCalculatedParameter>()));

            DeviceGroupSectionViewModel dampingFilter = AddSection<DeviceGroupSectionViewModel>(
                new DeviceGroupSectionViewModel("Damping filter"));

            // The whole damping section is given a single condition, assigned through the
            // property, that ties its visibility to DampingPossibleParameter with requiredState
            // false.
            dampingFilter.VisibilityCondition =
                new BoolVisibilityCondition(
                    DeviceModel.GetParameter<DampingPossibleParameter>(), requiredState: false);

            dampingFilter.AddComponent(
                new DeviceGroupTextAndToggleSwitchViewModel(
                   descriptionText: "Filter enabled",
                   DeviceModel.GetParameter<DampingEnabledParameter>()));

            // The value returned by AddComponent is kept only so that a visibility condition can
            // be attached to this one component.
            DeviceGroupComponentBase dampingTime = dampingFilter.AddComponent(
                new DeviceGroupTextAndTextBoxViewModel(
                    DeviceModel.GetParameter<DampingTimeCalculatedParameter>()));

            // Only the damping time box gets this condition. It is based on
            // DampingEnabledParameter, the same parameter bound to the toggle switch above, again
            // with requiredState false.
            dampingTime.AddVisibilityCondition(
                new BoolVisibilityCondition(
                    DeviceModel.GetParameter<DampingEnabledParameter>(), requiredState: false));

            // The alarm output section has no visibility condition. It holds a single text box for
            // AlarmOutputParameter, which is absent from the parameter collection.
            DeviceGroupSectionViewModel alarmOutputSignal = AddSection<DeviceGroupSectionViewModel>(
                new DeviceGroupSectionViewModel("Alarm output signal"));

            alarmOutputSignal.AddComponent(
                new DeviceGroupTextAndTextBoxViewModel(
                    DeviceModel.GetParameter<AlarmOutputParameter>()));

        }
    }
}
