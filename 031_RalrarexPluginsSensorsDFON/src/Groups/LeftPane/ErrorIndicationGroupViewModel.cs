/*
 * Builds a left-pane group for a DFON device model that edits display error limits, warning
 * limits, their indication settings and colors. The group is tied only to the display
 * configuration monitoring and parametrization docs. InitializeComponents reads parameters from
 * DeviceModel, subscribes to the display mode and warnings-enable parameters, and builds three
 * sections of text box, combo box and toggle components. The change handlers re-evaluate whether
 * the whole group and the warnings section are visible, and Dispose removes both subscriptions.
 * SetupRelevantParameterCollection gives the base class its own list of parameters through
 * _parameterCollection.
 */
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using System.Collections.Generic;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Plugins.Sensors.DFON.Parameters;
using Ralrarex.Plugins.Sensors.DFON.Docs.Monitoring.SubDocs;
using Ralrarex.Plugins.Sensors.DFON.Docs.Parametrization.SubDocs;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Collection;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Display;

namespace Ralrarex.Plugins.Sensors.DFON.Groups.LeftPane
{
    /// <summary>
    /// Group view model whose contents and visibility follow the display mode and warnings-enable
    /// parameters of the device model.
    /// </summary>
    public class ErrorIndicationGroupViewModel : ShowWhenAllReadGroupViewModelBase<DfonDeviceModelBase>
    {
        /// <summary>
        /// Kept as a field, unlike the other two sections, because SetWarningIndicationVisibility
        /// shows or hides it and reads its current visibility.
        /// </summary>
        private DeviceGroupSectionViewModel _deviceGroupSectionVmWarnings;
        /// <summary>
        /// Held so that SetVisibleState can read its state and Dispose can unsubscribe the handler
        /// attached in InitializeComponents.
        /// </summary>
        private DataDisplayModeParameter _displayModeParameter;
        /// <summary>
        /// Held for the same reasons: its state drives the warnings section, and its handler must
        /// be removed in Dispose.
        /// </summary>
        private VirtualWarningsEnableParameter _warningsEnableParameter;

        public ErrorIndicationGroupViewModel(IDeviceModelManager deviceModelManager) : base(deviceModelManager)
        {
        }

        public override string DisplayName => GroupTitles.ErrorIndication;

        public override int SortingIndex => 4;

        public override void Dispose()
        {
            base.Dispose();

            // The null-conditional calls cover disposal before InitializeComponents has assigned
            // these fields, when there is nothing to unsubscribe.
            _displayModeParameter?.UnsubscribeValueChanged(DisplayModeParameterOnValueChanged);
            _warningsEnableParameter?.UnsubscribeValueChanged(ParameterWarningsEnableOnValueChanged);
        }

        public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
        {
            // The item argument is ignored, so association depends only on the runtime type of the
            // doc.
            return doc is DisplayConfigurationMonitoringDocViewModel ||
                   doc is DisplayConfigurationParametrizationDocViewModel;
        }

        protected override void InitializeComponents()
        {
            _displayModeParameter = DeviceModel.GetParameter<DataDisplayModeParameter>();
            // Any later change of display mode re-runs SetVisibleState, which shows or hides the
            // whole group.
            _displayModeParameter.SubscribeValueChanged(DisplayModeParameterOnValueChanged);

            var deviceGroupSectionView = AddSection(new DeviceGroupSectionViewModel("Errors"));

            deviceGroupSectionView.AddComponent(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<IDisplayErrorLowLimitParameter>()));
            deviceGroupSectionView.AddComponent(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<ICalculatedDisplayErrorLowLimitParameter>()));
            deviceGroupSectionView.AddComponent(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<IDisplayErrorHighLimitParameter>()));
            deviceGroupSectionView.AddComponent(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<ICalculatedDisplayErrorHighLimitParameter>()));
            deviceGroupSectionView.AddComponent(new DeviceGroupTextAndComboBoxViewModel(DeviceModel.GetParameter<IDisplayLowErrorIndicationParameter>()));
            deviceGroupSectionView.AddComponent(new DeviceGroupTextAndComboBoxViewModel(DeviceModel.GetParameter<IDisplayHighErrorIndicationParameter>()));
            deviceGroupSectionView.AddComponent(new DeviceGroupTextAndComboBoxViewModel(DeviceModel.GetParameter<IDisplayLowErrorColorParameter>()));
            deviceGroupSectionView.AddComponent(new DeviceGroupTextAndComboBoxViewModel(DeviceModel.GetParameter<IDisplayHighErrorColorParameter>()));

            _warningsEnableParameter = DeviceModel.GetParameter<VirtualWarningsEnableParameter>();
            _warningsEnableParameter.SubscribeValueChanged(ParameterWarningsEnableOnValueChanged);
            // The toggle is bound to the Enabled and Disabled states of the parameter, and
            // switching it raises the handler subscribed just above.
            deviceGroupSectionView.AddComponent(new DeviceGroupTextAndToggleSwitchViewModel(_warningsEnableParameter, VirtualWarningsEnableParameter.States.Enabled, VirtualWarningsEnableParameter.States.Disabled));

            // Must be assigned before SetWarningIndicationVisibility runs at the end of this
            // method, because that method dereferences it.
            _deviceGroupSectionVmWarnings = AddSection(new DeviceGroupSectionViewModel("Warnings"));

            _deviceGroupSectionVmWarnings.AddComponent(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<IDisplayWarningLowLimitParameter>()));
            _deviceGroupSectionVmWarnings.AddComponent(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<ICalculatedDisplayWarningLowLimitParameter>()));
            _deviceGroupSectionVmWarnings.AddComponent(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<IDisplayWarningHighLimitParameter>()));
            _deviceGroupSectionVmWarnings.AddComponent(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<ICalculatedDisplayWarningHighLimitParameter>()));
            _deviceGroupSectionVmWarnings.AddComponent(new DeviceGroupTextAndComboBoxViewModel(DeviceModel.GetParameter<IDisplayLowWarningIndicationParameter>()));
            _deviceGroupSectionVmWarnings.AddComponent(new DeviceGroupTextAndComboBoxViewModel(DeviceModel.GetParameter<IDisplayHighWarningIndicationParameter>()));
            _deviceGroupSectionVmWarnings.AddComponent(new DeviceGroupTextAndComboBoxViewModel(DeviceModel.GetParameter<IDisplayLowWarningColorParameter>()));
            _deviceGroupSectionVmWarnings.AddComponent(new DeviceGroupTextAndComboBoxViewModel(DeviceModel.GetParameter<IDisplayHighWarningColorParameter>()));

            var deviceGroupSectionVm = AddSection(new DeviceGroupSectionViewModel("User messages"));

            // The user messages section shows the calculated low and high error indication
            // parameters as text boxes.
            deviceGroupSectionVm.AddComponent(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<DisplayLowErrorIndicationCalculatedParameter>()));
            deviceGroupSectionVm.AddComponent(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<DisplayHighErrorIndicationCalculatedParameter>()));

            // Applies the initial visibility once, after all sections exist; after this the
            // value-changed handlers keep it current.
            SetVisibleState();
            SetWarningIndicationVisibility();
        }

        protected override void SetupRelevantParameterCollection()
        {
            // Only these fourteen parameters go into the collection. The calculated limits, the
            // calculated indication parameters, the display mode and the warnings-enable parameter
            // are left out.
            var listOfParameters = new List<IDeviceParameter>()
            {
                DeviceModel.GetParameter<IDisplayErrorLowLimitParameter>(),
                DeviceModel.GetParameter<IDisplayErrorHighLimitParameter>(),
                DeviceModel.GetParameter<IDisplayLowErrorIndicationParameter>(),
                DeviceModel.GetParameter<IDisplayHighErrorIndicationParameter>(),
                DeviceModel.GetParameter<IDisplayLowErrorColorParameter>(),
                DeviceModel.GetParameter<IDisplayHighErrorColorParameter>(),
                DeviceModel.GetParameter<IDisplayWarningLowLimitParameter>(),
                DeviceModel.GetParameter<IDisplayWarningHighLimitParameter>(),
                DeviceModel.GetParameter<IDisplayLowWarningIndicationParameter>(),
                DeviceModel.GetParameter<IDisplayHighWarningIndicationParameter>(),
                DeviceModel.GetParameter<IDisplayLowWarningColorParameter>(),
                DeviceModel.GetParameter<IDisplayHighWarningColorParameter>(),
                DeviceModel.GetParameter<IDisplayLowLimitMessageParameter>(),
                DeviceModel.GetParameter<IDisplayHighLimitMessageParameter>()
            };

            _parameterCollection = new ParameterCollection(listOfParameters);
        }

        private void ParameterWarningsEnableOnValueChanged(object sender, ValueChangedEventArgs<object> e)
        {
            SetWarningIndicationVisibility();
        }

        private void SetWarningIndicationVisibility()
        {
            // The copy runs only when the warnings section is still visible and the toggle now
            // reads Disabled, which matches the step from enabled to disabled. The warning limits
            // are then overwritten with the error limits. For example, with an error high of 100,
            // an error low of 0 and a warning high of 90, disabling warnings leaves the warning
            // high at 100 and the warning low at 0.
            if (_deviceGroupSectionVmWarnings.IsVisible && _warningsEnableParameter.IsStateActive(VirtualWarningsEnableParameter.States.Disabled))
            {
                var errorHighLimitParameter = DeviceModel.GetParameter<IDisplayErrorHighLimitParameter>();
                var errorLowLimitParameter = DeviceModel.GetParameter<IDisplayErrorLowLimitParameter>();
                var warningHighLimitParameter = DeviceModel.GetParameter<IDisplayWarningHighLimitParameter>();
                var warningDownLimitParameter = DeviceModel.GetParameter<IDisplayWarningLowLimitParameter>();

                warningHighLimitParameter.Value = errorHighLimitParameter.Value;
                warningDownLimitParameter.Value = errorLowLimitParameter.Value;
            }

            // Visibility is set after the copy, so the check above still sees the section's
            // previous visibility. The section is shown only while the Enabled state is active.
            _deviceGroupSectionVmWarnings.IsVisible = _warningsEnableParameter.IsStateActive(VirtualWarningsEnableParameter.States.Enabled);
        }

        private void DisplayModeParameterOnValueChanged(object sender, ValueChangedEventArgs<object> e)
        {
            SetVisibleState();
        }

        private void SetVisibleState()
        {
            // The raw state flag is cast to the DataDisplayModeParameter.States enum. The group is
            // visible only in the DisplayConversion state, and every other display mode hides it.
            IsVisible = (DataDisplayModeParameter.States)_displayModeParameter.ActualStateFlag == DataDisplayModeParameter.States.DisplayConversion;
        }
    }
}
