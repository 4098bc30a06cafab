/*
 * Builds the input-settings group for the resistance (Ohm) and potentiometer sensor classes in
 * monitoring and parametrization documents. It follows the same bind, subscribe and rebuild flow
 * as the millivolt group, except that the group is visible while either of the two states is
 * active. On first visible build, AddMvSection adds the resistance range, wire-break,
 * fast-response and offset components. It then posts AddConnectionSettingsSection to the UI thread
 * through Caliburn.Micro's Execute.OnUIThread. That section holds the connection type combo box
 * and a cable resistance box whose visibility is tied to the two-wire connection state.
 */
using System.Collections.Generic;
using Autofac;
using Caliburn.Micro;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Boolean;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Collection;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Linearisation;
using Ralrarex.Common.Utils;
using Ralrarex.Plugins.Sensors.Flex.Temperature.ConfigBus.Docs;
using Ralrarex.Plugins.Sensors.Flex.Temperature.ConfigBus.Parameters;
using Ralrarex.Plugins.Sensors.Flex.Temperature.ConfigBus.Parameters.Interfaces;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
using Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.Flex;
using Ralrarex.Visuals.SensorPlugin.VisibilityConditions;

namespace Ralrarex.Plugins.Sensors.Flex.Temperature.ConfigBus.Groups.LeftPane.Parametrization
{
    public class OhmAndPotInputGroupViewModel : ShowWhenAllReadGroupViewModelBase<FlexTopConfigBusDeviceModel>
    {
        /// <summary>
        /// Assigned in AddMvSection only when the device model has the parameter; stays null
        /// otherwise.
        /// </summary>
        private IResistanceLrvParameter   _temperatureLrvParameter;
        private IResistanceUrvParameter   _temperatureUrvParameter;
        private ISensorTypeClassParameter _typeClassParameter;

        public OhmAndPotInputGroupViewModel(IDeviceModelManager deviceModelManager) : base(deviceModelManager)
        {
        }

        public override string DisplayName => GroupTitles.InputSettings;
        public override int SortingIndex => 3;

        public override bool IsGroupAssociatedWith(IItemModelContainer item, Common.PluginInterfaces.IDocViewModel doc)
        {
            return doc is MonitoringDocViewModel || doc is ParametrizationDocViewModel;
        }

        public override void Dispose()
        {
            _typeClassParameter?.UnsubscribeValueChanged(TypeClassParameter_ValueChanged);
            base.Dispose();
        }

        protected override void InitializeDeviceGroupComponents()
        {
            if (!DeviceModel.HasParameter<ISensorTypeClassParameter>())
            {
                return;
            }

            // Detaching the old subscription before rebinding keeps a single handler per parameter
            // across repeated calls.
            _typeClassParameter?.UnsubscribeValueChanged(TypeClassParameter_ValueChanged);

            _typeClassParameter = DeviceModel.GetParameter<ISensorTypeClassParameter>();

            _typeClassParameter.SubscribeValueChanged(TypeClassParameter_ValueChanged);

            CleanUpParameters();

            SetupRelevantParameterCollection();

            // Initialize is skipped only when both states are inactive. PotMeter alone, for
            // example, is enough to continue.
            if (!_typeClassParameter.IsStateActive(SensorTypeClassParameter.States.Ohm)
                && !_typeClassParameter.IsStateActive(SensorTypeClassParameter.States.PotMeter))
            {
                return;
            }

            Initialize();
        }

        protected override void SetupRelevantParameterCollection()
        {
            // The cable resistance and connection type parameters belong to the connection
            // settings section rather than the top-level components.
            var parameterList = new List<IDeviceParameter>
            {
                DeviceModel.GetParameter<ISensorTypeRtdParameter>(),
                DeviceModel.GetParameter<ISensorTypeClassParameter>(),
                DeviceModel.GetParameter<IRtdEnableWireBreakParameter>(),
                DeviceModel.GetParameter<IEnableFastResponseParameter>(),
                DeviceModel.GetParameter<IResistanceOffsetParameter>(),
                DeviceModel.GetParameter<IResistanceLrvParameter>(),
                DeviceModel.GetParameter<IResistanceUrvParameter>(),
                DeviceModel.GetParameter<IRtdCableResistanceParameter>(),
                DeviceModel.GetParameter<IRtdConnectionTypeParameter>()
            };

            _parameterCollection = new ParameterCollection(parameterList);
        }


        protected override void InitializeComponents()
        {
            // Visibility is recomputed on every class change as the OR of the Ohm and PotMeter
            // states.
            IsVisible = _typeClassParameter.IsStateActive(SensorTypeClassParameter.States.Ohm) ||
                        _typeClassParameter.IsStateActive(SensorTypeClassParameter.States.PotMeter);

            // Components are created once. Later switches between Ohm and PotMeter only toggle
            // IsVisible and reuse them.
            if (IsVisible && DeviceGroupComponents.None())
            {
                AddMvSection();
            }
        }

        private void TypeClassParameter_ValueChanged(object sender, ValueChangedEventArgs<object> e)
        {
            // Any value change triggers a rerun, and the event arguments are not inspected.
            InitializeComponents();
        }

        /// <summary>
        /// Despite its name, this adds the resistance range fields first, then wire break, fast
        /// response and offset, each only if the device model has the parameter.
        /// </summary>
        private void AddMvSection()
        {
            if (DeviceModel.HasParameter<IResistanceLrvParameter>())
            {
                _temperatureLrvParameter = DeviceModel.GetParameter<IResistanceLrvParameter>();

                AddComponent(new DeviceGroupTextAndTextBoxViewModel(_temperatureLrvParameter));
            }

            if (DeviceModel.HasParameter<IResistanceUrvParameter>())
            {
                _temperatureUrvParameter = DeviceModel.GetParameter<IResistanceUrvParameter>();

                AddComponent(new DeviceGroupTextAndTextBoxViewModel(_temperatureUrvParameter));
            }

            if (DeviceModel.HasParameter<IRtdEnableWireBreakParameter>())
            {
                AddComponent(
                    new DeviceGroupTextAndToggleSwitchViewModel(
                        DeviceModel.GetParameter<IRtdEnableWireBreakParameter>()));
            }

            if (DeviceModel.HasParameter<IEnableFastResponseParameter>())
            {
                AddComponent(new DeviceGroupTextAndToggleSwitchViewModel(
                    DeviceModel.GetParameter<IEnableFastResponseParameter>()));
            }

            if (DeviceModel.HasParameter<IResistanceOffsetParameter>())
            {
                AddComponent(new DeviceGroupTextAndTextBoxViewModel(DeviceModel
                   .GetParameter<IResistanceOffsetParameter>()));
            }

            // Execute.OnUIThread runs the section construction on the UI thread; it is reached
            // only after the components above have been added.
            Execute.OnUIThread(AddConnectionSettingsSection);
        }

        private void AddConnectionSettingsSection()
        {
            // The section is added before the parameter check, so an empty "Connection settings"
            // section remains when either parameter is absent.
            var connection = AddSection(new DeviceGroupSectionViewModel("Connection settings"));

            // Both parameters are required. If either is missing, neither the combo box nor the
            // cable resistance box is created.
            if (!DeviceModel.HasParameter<IRtdConnectionTypeParameter>() ||
                !DeviceModel.HasParameter<IRtdCableResistanceParameter>())
            {
                return;
            }

            var connectionType = DeviceModel.GetParameter<IRtdConnectionTypeParameter>();

            connection.AddComponent(new DeviceGroupTextAndComboBoxViewModel(connectionType));

            // AddComponent returns the component, and that reference is reused both for the
            // section and for attaching the visibility condition.
            var cableResistance = AddComponent(
                new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<IRtdCableResistanceParameter>()));

            connection.AddComponent(cableResistance);

            // Ties the cable resistance box to the Wire2 state of the connection type parameter,
            // so it applies only to two-wire connections.
            var visibilityCondition = new StateVisibilityCondition(connectionType,
                                          RtdConnectionTypeParameter.States.Wire2);

            cableResistance.AddVisibilityCondition(visibilityCondition);
        }
    }
}
