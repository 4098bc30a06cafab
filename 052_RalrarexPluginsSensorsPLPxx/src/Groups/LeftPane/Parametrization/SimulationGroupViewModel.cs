/*
 * Builds the simulation settings group for any doc derived from SimulationDocViewModelBase. On
 * initialization it reads parameters from the device model and lays out two sections, level
 * simulation and analog output simulation, each tagged with a help-tip key. Each section holds a
 * combo box for a simulation mode parameter followed by a text box for the simulated value. That
 * text box carries a state visibility condition built from the same mode parameter instance, which
 * ties the value field to the selected mode.
 */
using System;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Visuals.HelpTip.Service;
using Ralrarex.Plugins.Sensors.PLPxx.Docs.Bases;
using Ralrarex.Plugins.Sensors.PLPxx.Parameters;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
using Ralrarex.Visuals.SensorPlugin.VisibilityConditions;

namespace Ralrarex.Plugins.Sensors.PLPxx.Groups.LeftPane.Parametrization
{
    public class SimulationGroupViewModel : PLPxxGroupViewModelBase
{
        /// <summary>
        /// Injected allocator, used only while building components to bind each section to its
        /// help-tip key.
        /// </summary>
        private readonly IHelpTipServiceAllocator _helpTipServiceAllocator;

        public SimulationGroupViewModel(IDeviceModelManager deviceModelManager, IHelpTipServiceAllocator helpTipServiceAllocator)
            : base(deviceModelManager)
        {
            _helpTipServiceAllocator = helpTipServiceAllocator;
        }

        public override string DisplayName => GroupTitles.SimulationSettings;

        public override int SortingIndex => 0;

        public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
        {
            // The item argument is ignored, so association depends only on the doc's type.
            return doc is SimulationDocViewModelBase;
        }

        protected override void InitializeDeviceGroupComponents()
        {
            var levelSimulationSection = AddComponent(new DeviceGroupSectionViewModel("Level simulation"));
            _helpTipServiceAllocator.Assign(levelSimulationSection, "PLPxx.Simulation.LevelSimulation");

            var levelSimulation = DeviceModel.GetParameter<ILevelSimulationParameter>();
            levelSimulationSection.AddComponent(new DeviceGroupTextAndComboBoxViewModel(levelSimulation));

            // This condition lists both Value and RawValue of the level simulation parameter, so
            // either mode matches; the analog output condition below lists only Value.
            var levelSimulationValueVisibilityCondition = new StateVisibilityCondition(
                levelSimulation,
                new Enum[]
                {
                    LevelSimulationParameter.States.Value,
                    LevelSimulationParameter.States.RawValue
                });

            // AddComponent returns the added text box, so the chained AddVisibilityCondition
            // applies to the value field rather than to the section.
            levelSimulationSection
                .AddComponent(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<ILevelSimulationValueParameter>()))
                .AddVisibilityCondition(levelSimulationValueVisibilityCondition);

            var analogOutputSimulationSection = AddComponent(new DeviceGroupSectionViewModel("Analog output simulation"));
            _helpTipServiceAllocator.Assign(analogOutputSimulationSection, "PLPxx.Simulation.AnalogOutputSimulation");

            var analogOutputSimulation = DeviceModel.GetParameter<ICurrentOutputSimulationParameter>();
            analogOutputSimulationSection.AddComponent(new DeviceGroupTextAndComboBoxViewModel(analogOutputSimulation));

            // Uses the single-state form with Value only, unlike the two-state array used for
            // level simulation.
            var analogOutputSimulationValueVisibilityCondition =
                new StateVisibilityCondition(analogOutputSimulation, CurrentOutputSimulationParameter.States.Value);

            analogOutputSimulationSection
                .AddComponent(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<ICurrentOutputSimulationValueParameter>()))
                .AddVisibilityCondition(analogOutputSimulationValueVisibilityCondition);
        }
    }
}
