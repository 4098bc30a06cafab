/*
 * Builds the input-settings group for the millivolt sensor class and offers it in both monitoring
 * and parametrization documents. InitializeDeviceGroupComponents binds to the device's sensor type
 * class parameter, subscribes to its value changes and rebuilds the relevant parameter collection.
 * It calls Initialize only while the Mv state is active. After that, every class change reruns
 * InitializeComponents, which sets visibility and builds the components once. Dispose detaches the
 * change handler before base disposal.
 */
using System.Collections.Generic;
using Autofac;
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

namespace Ralrarex.Plugins.Sensors.Flex.Temperature.ConfigBus.Groups.LeftPane.Parametrization
{
    public class MvInputGroupViewModel : ShowWhenAllReadGroupViewModelBase<FlexTopConfigBusDeviceModel>
    {
        /// <summary>
        /// Null until InitializeDeviceGroupComponents finds the parameter; kept so the same handler
        /// can be detached on rebind and in Dispose.
        /// </summary>
        private ISensorTypeClassParameter _typeClassParameter;

        public MvInputGroupViewModel(IDeviceModelManager deviceModelManager) : base(deviceModelManager)
        {
        }

        public override string DisplayName => GroupTitles.InputSettings;
        /// <summary>
        /// Uses the same title and index as OhmAndPotInputGroupViewModel; the two groups are told
        /// apart only by which class state sets IsVisible.
        /// </summary>
        public override int SortingIndex => 3;

        public override bool IsGroupAssociatedWith(IItemModelContainer item, Common.PluginInterfaces.IDocViewModel doc)
        {
            // The item argument is ignored, so association depends on the document type alone.
            return doc is MonitoringDocViewModel || doc is ParametrizationDocViewModel;
        }

        public override void Dispose()
        {
            // The null-conditional covers devices without a class parameter, where nothing was
            // ever subscribed.
            _typeClassParameter?.UnsubscribeValueChanged(TypeClassParameter_ValueChanged);
            base.Dispose();
        }

        protected override void InitializeDeviceGroupComponents()
        {
            // Without a class parameter, the group gets no subscription, no parameter collection
            // and no components.
            if (!DeviceModel.HasParameter<ISensorTypeClassParameter>())
            {
                return;
            }

            // Detaching from the previous instance first stops repeated calls from stacking
            // handlers, which would run InitializeComponents several times per change.
            _typeClassParameter?.UnsubscribeValueChanged(TypeClassParameter_ValueChanged);

            _typeClassParameter = DeviceModel.GetParameter<ISensorTypeClassParameter>();

            _typeClassParameter.SubscribeValueChanged(TypeClassParameter_ValueChanged);

            CleanUpParameters();

            SetupRelevantParameterCollection();

            // The subscription above stays in place here, so a later switch to Mv still reaches
            // InitializeComponents through the handler.
            if (!_typeClassParameter.IsStateActive(SensorTypeClassParameter.States.Mv))
            {
                return;
            }

            Initialize();
        }

        protected override void SetupRelevantParameterCollection()
        {
            // The list also holds the RTD type and class parameters, which AddMvSection never
            // shows as components. Unlike AddMvSection, no HasParameter checks are made here.
            var parameterList = new List<IDeviceParameter>
            {
                DeviceModel.GetParameter<ISensorTypeRtdParameter>(),
                DeviceModel.GetParameter<ISensorTypeClassParameter>(),
                DeviceModel.GetParameter<IRtdEnableWireBreakParameter>(),
                DeviceModel.GetParameter<IEnableFastResponseParameter>(),
                DeviceModel.GetParameter<ISensorOffsetParameter>(),
                DeviceModel.GetParameter<IVoltageLrvParameter>(),
                DeviceModel.GetParameter<IVoltageUrvParameter>()
            };

            _parameterCollection = new ParameterCollection(parameterList);
        }

        protected override void InitializeComponents()
        {
            // This runs on every class change. Switching away from Mv hides the group but keeps
            // its components.
            IsVisible = _typeClassParameter.IsStateActive(SensorTypeClassParameter.States.Mv);

            // The None guard builds components only once. For example, Mv then Ohm then Mv builds
            // them, hides them, and shows the same ones again.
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
        /// Each component is added only when the device model has that parameter, in the order LRV,
        /// URV, wire break, fast response, offset.
        /// </summary>
        private void AddMvSection()
        {
            if (DeviceModel.HasParameter<IVoltageLrvParameter>())
            {
                AddComponent(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<IVoltageLrvParameter>()));
            }

            if (DeviceModel.HasParameter<IVoltageUrvParameter>())
            {
                AddComponent(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<IVoltageUrvParameter>()));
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

            if (DeviceModel.HasParameter<ISensorOffsetParameter>())
            {
                AddComponent(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<ISensorOffsetParameter>()));
            }
        }
    }
}
