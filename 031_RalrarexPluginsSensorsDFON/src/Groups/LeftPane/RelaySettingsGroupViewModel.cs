/*
 * Builds a left-pane group with one section per relay, each holding a mode combo box and text
 * boxes for the set point and reset point. The group is tied to the relay settings monitoring and
 * parametrization documents. It stays visible only while the relay feature parameter reports
 * Licensed for the current sensor item. InitializeComponents subscribes to both relay mode
 * parameters and makes the point boxes read-only unless the mode is NormallyOpen or
 * NormallyClosed, re-evaluating on every mode change; Dispose removes those subscriptions. The
 * nullable fields are filled only by InitializeComponents, so the read-only helpers rely on it
 * having run first.
 */
using System.Collections.Generic;
using Ralrarex.Common.Devices;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Reset.FactorySettings;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Collection;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc1.SetPoints;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc2.SetPoints;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.PropertyInterfaces;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Plugins.Sensors.DFON.Parameters;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;

namespace Ralrarex.Plugins.Sensors.DFON.Groups.LeftPane
{
    public class RelaySettingsGroupViewModel : ShowWhenAllReadGroupViewModelBase<DfonDeviceModelBase>
    {
        /// <summary>
        /// Kept as fields so the mode-change handlers can switch the point boxes between editable
        /// and read-only after construction.
        /// </summary>
        private DeviceGroupTextAndTextBoxViewModel? _relay1ResetPointTextBoxVm;
        private DeviceGroupTextAndTextBoxViewModel? _relay1SetPointTextBoxVm;
        private DeviceGroupTextAndTextBoxViewModel? _relay2ResetPointTextBoxVm;
        private DeviceGroupTextAndTextBoxViewModel? _relay2SetPointTextBoxVm;
        /// <summary>
        /// Held so Dispose can unsubscribe from the same parameter instances that
        /// InitializeComponents subscribed to.
        /// </summary>
        private IRelayMode1Parameter? _relayMode1Parameter;
        private IRelayMode2Parameter? _relayMode2Parameter;

        public RelaySettingsGroupViewModel(IDeviceModelManager deviceModelManager) : base(deviceModelManager)
        {
        }

        public override string DisplayName => GroupTitles.RelaySettings;

        public override int SortingIndex => 1;

        public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
        {
            return doc is Docs.Monitoring.SubDocs.RelaySettingsMonitoringDocViewModel or Docs.Parametrization.SubDocs.RelaySettingsParametrizationDocViewModel;
        }

        public override void Dispose()
        {
            // Null-conditional because the fields stay null if InitializeComponents never ran.
            _relayMode1Parameter?.UnsubscribeValueChanged(OnRelay1ModeParameterChanged);
            _relayMode2Parameter?.UnsubscribeValueChanged(OnRelay2ModeParameterChanged);

            base.Dispose();
        }

        public override void UpdateCurrentItem(IItemModelContainer item)
        {
            // The base update runs first, so the visibility set below is the value that remains.
            base.UpdateCurrentItem(item);

            // False for any item whose model is not an ISensor, which hides the group for such
            // items regardless of the relay parameter.
            var isRelayFeatureEnabled = item.ItemModel is ISensor sensor && IsRelayFeatureEnabled(sensor);
            IsVisible = isRelayFeatureEnabled;
        }

        protected override void InitializeComponents()
        {
            _relayMode1Parameter = DeviceModel.GetParameter<IRelayMode1Parameter>();
            _relayMode2Parameter = DeviceModel.GetParameter<IRelayMode2Parameter>();

            _relayMode1Parameter.SubscribeValueChanged(OnRelay1ModeParameterChanged);
            _relayMode2Parameter.SubscribeValueChanged(OnRelay2ModeParameterChanged);

            var ssc1Section = AddSection(new DeviceGroupSectionViewModel("Relay 1"));
            ssc1Section.AddComponent(new DeviceGroupTextAndComboBoxViewModel(_relayMode1Parameter));
            // SetPoint1 backs the set point box and SetPoint2 backs the reset point box; relay 2
            // below follows the same pattern with the Ssc2 parameters.
            _relay1SetPointTextBoxVm = new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<ISsc1SetPoint1Parameter>());
            _relay1ResetPointTextBoxVm = new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<ISsc1SetPoint2Parameter>());
            ssc1Section.AddComponent(_relay1SetPointTextBoxVm);
            ssc1Section.AddComponent(_relay1ResetPointTextBoxVm);

            var ssc2Section = AddSection(new DeviceGroupSectionViewModel("Relay 2"));
            ssc2Section.AddComponent(new DeviceGroupTextAndComboBoxViewModel(_relayMode2Parameter));
            _relay2SetPointTextBoxVm = new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<ISsc2SetPoint1Parameter>());
            _relay2ResetPointTextBoxVm = new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<ISsc2SetPoint2Parameter>());
            ssc2Section.AddComponent(_relay2SetPointTextBoxVm);
            ssc2Section.AddComponent(_relay2ResetPointTextBoxVm);

            // Applies the read-only state for the current modes, since the handlers only react to
            // later value changes.
            SetRelay1ReadOnlyState();
            SetRelay2ReadOnlyState();
        }

        protected override void SetupRelevantParameterCollection()
        {
            // Besides the six parameters shown in the sections, the list includes the relay
            // feature parameter that decides visibility in UpdateCurrentItem.
            var parameters = new List<IDeviceParameter>
            {
                DeviceModel.GetParameter<IRelayMode1Parameter>(),
                DeviceModel.GetParameter<ISsc1SetPoint1Parameter>(),
                DeviceModel.GetParameter<ISsc1SetPoint2Parameter>(),

                DeviceModel.GetParameter<IRelayMode2Parameter>(),
                DeviceModel.GetParameter<ISsc2SetPoint1Parameter>(),
                DeviceModel.GetParameter<ISsc2SetPoint2Parameter>(),

                DeviceModel.GetParameter<IRelayFeatureEnabledParameter>()
            };
            _parameterCollection = new ParameterCollection(parameters);
        }

        /// <summary>
        /// For example, NormallyOpen returns true, so the boxes stay editable, while any other mode
        /// returns false and locks both point boxes.
        /// </summary>
        private bool SetPointsAvailable(RelayModeParameterBase.States relayMode)
        {
            return relayMode is RelayModeParameterBase.States.NormallyOpen or RelayModeParameterBase.States.NormallyClosed;
        }

        private void SetRelay1ReadOnlyState()
        {
            // The raw state flag is cast to the shared RelayModeParameterBase.States enum, so both
            // relays are judged against the same set of modes.
            var readOnly = !SetPointsAvailable((RelayModeParameterBase.States)_relayMode1Parameter.ActualStateFlag);
            _relay1SetPointTextBoxVm.IsReadOnly = readOnly;
            _relay1ResetPointTextBoxVm.IsReadOnly = readOnly;
        }

        private void SetRelay2ReadOnlyState()
        {
            var readOnly = !SetPointsAvailable((RelayModeParameterBase.States)_relayMode2Parameter.ActualStateFlag);
            _relay2SetPointTextBoxVm.IsReadOnly = readOnly;
            _relay2ResetPointTextBoxVm.IsReadOnly = readOnly;
        }

        private void OnRelay1ModeParameterChanged(object? sender, ValueChangedEventArgs<object?> e)
        {
            SetRelay1ReadOnlyState();
        }

        private void OnRelay2ModeParameterChanged(object? sender, ValueChangedEventArgs<object?> e)
        {
            SetRelay2ReadOnlyState();
        }

        private bool IsRelayFeatureEnabled(ISensor sensor)
        {
            var sscParameter = DeviceModel.GetParameter<IRelayFeatureEnabledParameter>();
            // Only the Licensed state counts as enabled; any other state makes UpdateCurrentItem
            // hide the group.
            return sscParameter.IsStateActive(RelayFeatureEnabledParameter.States.Licensed);
        }
    }
}
