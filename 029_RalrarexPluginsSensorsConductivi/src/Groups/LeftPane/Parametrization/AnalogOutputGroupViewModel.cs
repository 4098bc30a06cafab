/*
 * Builds the left-pane analog output group for the conductivity sensor plugin, shown with the
 * input/output monitoring and parametrization docs. InitializeDeviceGroupComponents checks the
 * device model for two output additions independently. For each addition present, it adds general
 * and current-limit sections, then the range sections built by AddRangeComponents.
 * AddRangeComponents takes visibility conditions from the addition and from the measurement mode
 * parameter. It attaches them to whole sections and to single fields, so range fields depend on
 * both the range selection and the conductivity or concentration mode. Every parameter is looked
 * up through DeviceModel, which the base class supplies.
 */
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.Conductivity.DeviceModelAdditions;
using Ralrarex.Plugins.Sensors.Conductivity.Docs.Monitoring.SubDocs;
using Ralrarex.Plugins.Sensors.Conductivity.Docs.Parametrization.SubDocs;
using Ralrarex.Plugins.Sensors.Conductivity.Parameters;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
using Ralrarex.Visuals.SensorPlugin.VisibilityConditions;
using Ralrarex.Visuals.Utils;

using static Ralrarex.Plugins.Sensors.Conductivity.Parameters.ForceSelectionRangeParameter;

namespace Ralrarex.Plugins.Sensors.Conductivity.Groups.LeftPane.Parametrization
{
    /// <summary>
    /// View model for a device group describing an analog output.
    /// </summary>
    public class AnalogOutputGroupViewModel : ConductivityGroupViewModelBase
    {
        /// <inheritdoc cref="DeviceGroupViewModelBase"/>
        public AnalogOutputGroupViewModel(IDeviceModelManager deviceModelManager)
            : base(deviceModelManager)
        {
        }

        /// <inheritdoc />
        public override string DisplayName => GroupTitles.AnalogOutput;

        /// <inheritdoc />
        public override int SortingIndex => 3;

        /// <inheritdoc />
        public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
        {
            // Association depends only on the doc's type and ignores the item argument, so the
            // group appears for any item under either input/output doc.
            return doc is InputOutputMonitoringDocViewModel || doc is InputOutputParametrizationDocViewModel;
        }

        /// <inheritdoc />
        protected override void InitializeDeviceGroupComponents()
        {
            // PAC012 - Output relay
            if (DeviceModel.HasAddition<PACxxOutputAddition>())
            {
                // The PACxx and AFIx checks are independent, so a device model carrying both
                // additions gets both blocks of sections, PACxx first, each with its own "General
                // settings" section. AddComponentContainer registers the section and hands back a
                // DeviceGroupSectionViewModel that then receives the fields.
                DeviceGroupSectionViewModel generalSection = AddComponentContainer(new DeviceGroupSectionViewModel("General settings"));

                // The component type sets the editor: damping and error value get text boxes,
                // while fixed value and output source get combo boxes.
                generalSection.AddComponent(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<Parameters.IOutputDampingParameter>()));
                generalSection.AddComponent(new DeviceGroupTextAndComboBoxViewModel(DeviceModel.GetParameter<Parameters.IOutputFixedValueParameter>()));
                generalSection.AddComponent(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<Parameters.IOutputErrorValueParameter>()));
                generalSection.AddComponent(new DeviceGroupTextAndComboBoxViewModel(DeviceModel.GetParameter<Parameters.ISelectOutputSourceParameter>()));

                // PACxx uses one lower/upper current limit pair, referenced without the Parameters
                // prefix. The AFIx block below splits its limits into temperature and
                // conductivity/concentration pairs.
                DeviceGroupSectionViewModel pulseFreqSection = AddComponentContainer(new DeviceGroupSectionViewModel("Temperature current limits"));

                // No visibility condition is set on these limit fields, unlike the range sections
                // added by AddRangeComponents.
                pulseFreqSection.AddComponent(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<IOutputLowerCurrentLimitParameter>()));
                pulseFreqSection.AddComponent(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<IOutputUpperCurrentLimitParameter>()));

                // Ranges
                AddRangeComponents(DeviceModel.GetAddition<PACxxOutputAddition>());
            }

            // AFI012 - Current output
            if (DeviceModel.HasAddition<AFIxOutputAddition>())
            {
                // Unlike PACxx, the AFIx general settings have no fixed value or output source
                // entries; its combo box selects the error channel instead.
                DeviceGroupSectionViewModel generalSettingsSection = AddComponentContainer(new DeviceGroupSectionViewModel("General settings"));
                generalSettingsSection.AddComponent(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<Parameters.IOutputDampingParameter>()));
                generalSettingsSection.AddComponent(new DeviceGroupTextAndComboBoxViewModel(DeviceModel.GetParameter<Parameters.IOutputErrorChannelParameter>()));
                generalSettingsSection.AddComponent(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<Parameters.IOutputErrorValueParameter>()));

                // Temperature and conductivity/concentration limits get separate sections here,
                // and neither is given a visibility condition.
                DeviceGroupSectionViewModel temperatureCurrentSection = AddComponentContainer(new DeviceGroupSectionViewModel("Temperature current limits"));

                temperatureCurrentSection.AddComponent(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<Parameters.IOutputTempLowerCurrentLimitParameter>()));
                temperatureCurrentSection.AddComponent(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<Parameters.IOutputTempUpperCurrentLimitParameter>()));

                DeviceGroupSectionViewModel condCurrentSection = AddComponentContainer(new DeviceGroupSectionViewModel("Conductivity/concentration current limits"));

                condCurrentSection.AddComponent(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<Parameters.IOutputCondLowerCurrentLimitParameter>()));
                condCurrentSection.AddComponent(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<Parameters.IOutputCondUpperCurrentLimitParameter>()));

                // Ranges
                AddRangeComponents(DeviceModel.GetAddition<AFIxOutputAddition>());
            }
        }

        /// <summary>
        /// Add components for defining the range of the current analog outputs. 
        /// They are dependant on the selected output channel and the measurement mode.
        /// </summary>
        /// <param name="addition">the analog output device model addition.</param>
        private void AddRangeComponents(OutputAddition addition)
        {
            // TEMPERATURE DEPENDANT VIS CON

            var cond_temp_visCon = addition.GetTemperatureParametersVisibilityCondition();

            // Both conditions come from the addition itself, so PACxx and AFIx can each decide
            // when the temperature range and the cond/conc ranges appear. The same condition
            // instances are reused by every section that follows.
            var cond_conc_visCon = addition.GetConductivityConcentrationParametersVisibilityCondition(); // visibility condition for the presence of each Lrv/Urv

            // Conductivity fields depend on the measurement mode parameter being in the
            // Conductivity state. The next line wraps this condition in
            // InvertedVisibilityCondition, so a range's conductivity and concentration pairs take
            // opposite visibility for a given mode.
            var isConductivitySelectedCondition = new StateVisibilityCondition(DeviceModel.GetParameter<IMeasurementModeParameter>(), MeasurementModeParameter.States.Conductivity);
            var isConcentrationSelectedCondition = new InvertedVisibilityCondition(isConductivitySelectedCondition);

            // STATIC COMPONENTS

            DeviceGroupSectionViewModel temperatureRange = AddComponentContainer(new DeviceGroupSectionViewModel("Temperature channel"));
            // The temperature Lrv/Urv depend only on the addition's temperature condition, not on
            // the range selection or the measurement mode.
            temperatureRange.VisibilityCondition = cond_temp_visCon;  // (temperature visibility check)
            temperatureRange.AddComponent(new DeviceGroupTextAndTextBoxViewModel(addition.GetOutputTemperatureLrvParameter()));
            temperatureRange.AddComponent(new DeviceGroupTextAndTextBoxViewModel(addition.GetOutputTemperatureUrvParameter()));

            // This section has no visibility condition, so the range selector itself is not hidden
            // by mode or range.
            DeviceGroupSectionViewModel rangeSelection = AddComponentContainer(new DeviceGroupSectionViewModel("Range selection"));
            // The States values Range1 to Range4 of this forced selection parameter are the ones
            // passed to GetRangeVisCondition for the numbered sections below.
            rangeSelection.AddComponent(new DeviceGroupTextAndComboBoxViewModel(DeviceModel.GetParameter<IForceSelectionRangeParameter>()));

            // Each numbered range section combines two conditions with the And operator: the
            // addition's cond/conc condition and the condition built for its own range state. Both
            // must hold for the section to qualify.
            var inRange1Selected = GetRangeVisCondition(States.Range1);
            DeviceGroupSectionViewModel range1 = AddComponentContainer(new DeviceGroupSectionViewModel("Conductivity/concentration range 1"))
                     .WithCombinedVisibilityCondition(CombinedVisibilityCondition.Operator.And, cond_conc_visCon, inRange1Selected); // (cond/conc parameter names & range vis check)

            // Range 1 conductivity values, visible in conductivity mode
            range1.AddComponent(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<IOutputConductivityRange1LrvParameter>()))
                  .AddVisibilityCondition(isConductivitySelectedCondition);
            // Each field adds its mode condition on top of the section's combined one. A range 1
            // conductivity value therefore needs the cond/conc condition, the Range1 condition and
            // Conductivity mode together.
            range1.AddComponent(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<IOutputConductivityRange1UrvParameter>()))
                  .AddVisibilityCondition(isConductivitySelectedCondition);

            // Range 1 concentration values, visible in concentration mode
            range1.AddComponent(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<IOutputConcentrationRange1LrvParameter>()))
              .AddVisibilityCondition(isConcentrationSelectedCondition);
            // Concentration fields all share the one inverted condition instance built above
            // rather than creating one per field.
            range1.AddComponent(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<IOutputConcentrationRange1UrvParameter>()))
              .AddVisibilityCondition(isConcentrationSelectedCondition);

            // Range 2

            var inRange2Selected = GetRangeVisCondition(States.Range2);
            // Range 2 repeats the range 1 layout with its own range state. Ranges 1 and 2 are
            // added for every addition, because they come before the Ranges check.
            DeviceGroupSectionViewModel range2 = AddComponentContainer(new DeviceGroupSectionViewModel("Conductivity/concentration range 2"))
                     .WithCombinedVisibilityCondition(CombinedVisibilityCondition.Operator.And, cond_conc_visCon, inRange2Selected);

            // Range 2 conductivity values, visible in conductivity mode
            range2.AddComponent(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<IOutputConductivityRange2LrvParameter>()))
                  .AddVisibilityCondition(isConductivitySelectedCondition);
            range2.AddComponent(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<IOutputConductivityRange2UrvParameter>()))
                  .AddVisibilityCondition(isConductivitySelectedCondition);

            // Range 2 concentration values, visible in concentration mode
            range2.AddComponent(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<IOutputConcentrationRange2LrvParameter>()))
                    .AddVisibilityCondition(isConcentrationSelectedCondition);
            range2.AddComponent(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<IOutputConcentrationRange2UrvParameter>()))
                  .AddVisibilityCondition(isConcentrationSelectedCondition);

            // Additions reporting RangesEnum.OneAndTwo stop here with two range sections. Any
            // other Ranges value falls through and also gets ranges 3 and 4.
            if (addition.Ranges == OutputAddition.RangesEnum.OneAndTwo)
                return;

            // Range 3
            var inRange3Selected = GetRangeVisCondition(States.Range3);
            // The range 3 and 4 sections are appended after range 2 and reuse the same cond/conc
            // and mode conditions; only their range state and parameters differ.
            DeviceGroupSectionViewModel range3 = AddComponentContainer(new DeviceGroupSectionViewModel("Conductivity/concentration range 3"))
                     .WithCombinedVisibilityCondition(CombinedVisibilityCondition.Operator.And, cond_conc_visCon, inRange3Selected);

            // Range 3 conductivity values, visible in conductivity mode
            range3.AddComponent(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<IOutputConductivityRange3LrvParameter>()))
                  .AddVisibilityCondition(isConductivitySelectedCondition);
            range3.AddComponent(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<IOutputConductivityRange3UrvParameter>()))
                  .AddVisibilityCondition(isConductivitySelectedCondition);

            // Range 3 concentration values, visible in concentration mode
            range3.AddComponent(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<IOutputConcentrationRange3LrvParameter>()))
                .AddVisibilityCondition(isConcentrationSelectedCondition);
            range3.AddComponent(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<IOutputConcentrationRange3UrvParameter>()))
                .AddVisibilityCondition(isConcentrationSelectedCondition);

            // Range 4
            var inRange4Selected = GetRangeVisCondition(States.Range4);
            // Range 4 is the last section added, so it ends the group's component list for this
            // addition.
            DeviceGroupSectionViewModel range4 = AddComponentContainer(new DeviceGroupSectionViewModel("Conductivity/concentration range 4"))
                     .WithCombinedVisibilityCondition(CombinedVisibilityCondition.Operator.And, cond_conc_visCon, inRange4Selected);

            // Range 4 conductivity values, visible in conductivity mode
            range4.AddComponent(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<IOutputConductivityRange4LrvParameter>()))
                  .AddVisibilityCondition(isConductivitySelectedCondition);
            range4.AddComponent(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<IOutputConductivityRange4UrvParameter>()))
                  .AddVisibilityCondition(isConductivitySelectedCondition);

            // Range 4 concentration values, visible in concentration mode
            range4.AddComponent(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<IOutputConcentrationRange4LrvParameter>()))
                  .AddVisibilityCondition(isConcentrationSelectedCondition);
            // Every range's Lrv/Urv pair follows the same pattern. Adding a range means repeating
            // the section with a new range state and wiring its four parameters with the shared
            // mode conditions.
            range4.AddComponent(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<IOutputConcentrationRange4UrvParameter>()))
                  .AddVisibilityCondition(isConcentrationSelectedCondition);
        }
    }
}
