/*
 * Builds the "Led setup" group for one flex device model, shown only on the local user interface
 * parametrization and monitoring documents. IsGroupAssociatedWith filters by item, device model
 * and document type, and InitializeDeviceGroupComponents adds a control only for each LED
 * parameter that the device model reports having. The green and blue LED function combo boxes both
 * take their state list from GetConditionStatesForLedFunctionParam. That method ties four of the
 * LED function's states to the switch 1 or switch 2 output function parameter being in a given
 * state.
 */
#region

using System.Collections.Generic;
using System.Linq;
using Ralrarex.Plugins.Sensors.CleverLevel.Docs.Monitoring.SubDocs;
using Ralrarex.Plugins.Sensors.CleverLevel.Docs.Parametrization.SubDocs;
using Ralrarex.Common.Flex.Devices;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Plugins.Sensors.CleverLevel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;
using Ralrarex.Visuals.SensorPlugin.VisibilityConditions;
using Ralrarex.Plugins.Sensors.CleverLevel.Parameters.Interfaces;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
using Ralrarex.Visuals.SensorPlugin.Utils;
using Ralrarex.Visuals.SensorPlugin.Groups;

#endregion

namespace Ralrarex.Plugins.Sensors.CleverLevel.Groups.LeftPane.Flex.LBFS2
{
    /// <summary>
    ///     The <see cref="LedSettingsGroupViewModel" /> details visuals for led settings
    /// </summary>
    public class LedSettingsGroupViewModel : DeviceGroupBaseViewModel<CleverLevelDeviceModelBase>
    {
        /// <inheritdoc />
        public LedSettingsGroupViewModel(IDeviceModelManager deviceModelManager)
            : base(deviceModelManager)
        {
        }

        /// <inheritdoc />
        public override string DisplayName => GroupTitles.LocalUserInterface;

        /// <inheritdoc />
        public override int SortingIndex => 0;

        /// <inheritdoc />
        public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
        {
            // Items that are not flex sensors are rejected first; the pattern also binds x for the
            // device model lookup below.
            if (!(item.ItemModel is IFlexSensor x))
            {
                return false;
            }

            // The is-check accepts CleverLevelFlexDeviceModel3014 and any subclass of it, so every
            // other flex model gets no LED group.
            if (!(DeviceModelManager.GetDeviceModelFor(x) is CleverLevelFlexDeviceModel3014))
            {
                return false;
            }

            // Either of the two local user interface documents qualifies, so the same group
            // appears in both parametrization and monitoring.
            return doc is LocalUserInterfaceParametrizationDocViewModel ||
                   doc is LocalUserInterfaceMonitoringDocViewModel;
        }

        /// <inheritdoc />
        protected override void InitializeDeviceGroupComponents()
        {
            // The section is added before any parameter check, so on a model with none of the
            // three LED parameters it stays empty.
            var ledSetup = AddSection(new DeviceGroupSectionViewModel("Led setup"));

            // Each HasParameter guard keeps GetParameter from being called for a parameter this
            // model variant lacks, and leaves that control out.
            if (DeviceModel.HasParameter<ILedErrorIndicationParameter>())
            {
                ledSetup.AddComponent(
                    new DeviceGroupTextAndToggleSwitchViewModel(
                        DeviceModel.GetParameter<ILedErrorIndicationParameter>()));
            }

            if (DeviceModel.HasParameter<IGreenLedFunctionParameter>())
            {
                // Unlike the toggle above, this combo box also gets the conditional state list, so
                // some choices depend on the switch output settings.
                ledSetup.AddComponent(
                    new DeviceGroupTextAndComboBoxWithVisibilityStatesViewModel(
                        DeviceModel.GetParameter<IGreenLedFunctionParameter>(),
                        GetConditionStatesForGreen()));
            }

            if (DeviceModel.HasParameter<IBlueLedFunctionParameter>())
            {
                ledSetup.AddComponent(
                    new DeviceGroupTextAndComboBoxWithVisibilityStatesViewModel(
                        DeviceModel.GetParameter<IBlueLedFunctionParameter>(),
                        GetConditionStatesForBlue()));
            }
        }

        /// <summary>
        /// Fetches the green parameter again rather than taking it as an argument; it is only
        /// called once HasParameter has confirmed it exists.
        /// </summary>
        private List<DeviceStateWithVisibilityCondition> GetConditionStatesForGreen()
        {
            return GetConditionStatesForLedFunctionParam(
                DeviceModel
                    .GetParameter<IGreenLedFunctionParameter>());
        }

        /// <summary>
        /// Same as the green helper but for the blue LED function parameter.
        /// </summary>
        private List<DeviceStateWithVisibilityCondition> GetConditionStatesForBlue()
        {
            return GetConditionStatesForLedFunctionParam(
                DeviceModel
                    .GetParameter<IBlueLedFunctionParameter>());
        }

        /// <summary>
        /// Returns exactly four entries in fixed order: Ssc1Active and Ssc1Inactive paired with the
        /// switch 1 condition, then Ssc2Active and Ssc2Inactive paired with the switch 2 condition.
        /// States not named here are not in the list.
        /// </summary>
        private List<DeviceStateWithVisibilityCondition> GetConditionStatesForLedFunctionParam(
            ILongParameter ledeFunctionParam)
        {
            // Both switch output function parameters are read without a HasParameter check, unlike
            // the LED parameters in InitializeDeviceGroupComponents.
            var sw1FnParameter = DeviceModel
                .GetParameter<ISwitch1OutputFunctionParameter>();
            var sw2FnParameter = DeviceModel
                .GetParameter<ISwitch2OutputFunctionParameter>();

            // One condition object per switch is shared by both of that switch's entries, so the
            // active and inactive options follow the same rule.
            var sw1Condition =
                new StateVisibilityCondition(sw1FnParameter,
                    Switch1OutputFunctionParameter.States.Ssc1State);
            var sw2Condition =
                new StateVisibilityCondition(sw2FnParameter,
                    Switch2OutputFunctionParameter.States.Ssc2State);

            var statesWithCondition = new List<DeviceStateWithVisibilityCondition>();
            // The states are materialized once so that the four First lookups below scan the same
            // list.
            var ledStates = ledeFunctionParam
                .EnumDeviceStates().ToList();
            // The type test on Flag comes before the cast, so states whose Flag has another type
            // are skipped instead of causing an InvalidCastException. First throws
            // InvalidOperationException if no state matches.
            statesWithCondition.Add(
                new DeviceStateWithVisibilityCondition(
                    ledStates.First(x =>
                        x.Flag is LedFunctionParameterBase.States &&
                        (LedFunctionParameterBase.States)x.Flag ==
                        LedFunctionParameterBase.States.Ssc1Active),
                    sw1Condition));
            statesWithCondition.Add(
                new DeviceStateWithVisibilityCondition(
                    ledStates.First(x =>
                        x.Flag is LedFunctionParameterBase.States &&
                        (LedFunctionParameterBase.States)x.Flag ==
                        LedFunctionParameterBase.States.Ssc1Inactive),
                    sw1Condition));
            statesWithCondition.Add(
                new DeviceStateWithVisibilityCondition(
                    ledStates.First(x =>
                        x.Flag is LedFunctionParameterBase.States &&
                        (LedFunctionParameterBase.States)x.Flag ==
                        LedFunctionParameterBase.States.Ssc2Active),
                    sw2Condition));
            statesWithCondition.Add(
                new DeviceStateWithVisibilityCondition(
                    ledStates.First(x =>
                        x.Flag is LedFunctionParameterBase.States &&
                        (LedFunctionParameterBase.States)x.Flag ==
                        LedFunctionParameterBase.States.Ssc2Inactive),
                    sw2Condition));

            return statesWithCondition;
        }
    }
}
