/*
 * Builds a left-pane settings group with a toggle that switches the display passkey feature on or
 * off and a text box for the passkey itself. The group is tied only to the display configuration
 * monitoring and parametrization documents. InitializeComponents binds both controls and makes the
 * passkey box's visibility depend on the enable parameter being in its Enable state.
 * SetupRelevantParameterCollection hands the same two parameters to the base class through its
 * collection field.
 */
using System.Collections.Generic;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Collection;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Display;
using Ralrarex.Plugins.Sensors.DFON.Docs.Monitoring.SubDocs;
using Ralrarex.Plugins.Sensors.DFON.Docs.Parametrization.SubDocs;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
using Ralrarex.Visuals.SensorPlugin.VisibilityConditions;

namespace Ralrarex.Plugins.Sensors.DFON.Groups.LeftPane
{
    public class PasswordSettingsGroupViewModel : ShowWhenAllReadGroupViewModelBase<DfonDeviceModelBase>
    {
        public PasswordSettingsGroupViewModel(IDeviceModelManager deviceModelManager) : base(deviceModelManager)
        {
        }

        public override string DisplayName => GroupTitles.PasswordSettings;

        public override int SortingIndex => 5;

        public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
        {
            return doc is DisplayConfigurationMonitoringDocViewModel or DisplayConfigurationParametrizationDocViewModel;
        }

        protected override void InitializeComponents()
        {
            var passkeyEnableParameter = DeviceModel.GetParameter<IDisplayPassKeyEnableParameter>();
            // The toggle maps its on position to Enable and its off position to Disable. The same
            // parameter instance is kept so the visibility condition below reads the same source
            // the toggle writes.
            AddComponent(new DeviceGroupTextAndToggleSwitchViewModel(passkeyEnableParameter, DisplayPassKeyEnableParameter.States.Enable, DisplayPassKeyEnableParameter.States.Disable));

            var passkeyVm = AddComponent(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<IDisplayPasskeyParameter>()));

            // Visibility follows the enable parameter's Enable state, so the passkey box appears
            // only while the feature is switched on through the toggle above.
            var stateVisibilityCondition = new StateVisibilityCondition(passkeyEnableParameter, DisplayPassKeyEnableParameter.States.Enable);
            passkeyVm.AddVisibilityCondition(stateVisibilityCondition);
        }

        protected override void SetupRelevantParameterCollection()
        {
            var parameters = new List<IDeviceParameter>
            {
                DeviceModel.GetParameter<IDisplayPassKeyEnableParameter>(),
                DeviceModel.GetParameter<IDisplayPasskeyParameter>()
            };
            // Lists exactly the two parameters bound in InitializeComponents and stores them in
            // the base class's protected field.
            _parameterCollection = new ParameterCollection(parameters);
        }
    }
}
