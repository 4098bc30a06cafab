/*
 * Builds the filter settings group shown with data acquisition docs. The group always has a moving
 * average section holding a filter length text box and a disruption section holding time and
 * distance text boxes. A beam range section with a combo box is added only when the device model
 * has a beam range distance parameter. Each section is registered with the injected help tip
 * allocator under its own key. The group attaches to any doc derived from
 * DataAcquisitionDocViewModelBase, so the parametrization subclass picks it up too.
 */
using PerturbationDistanceParameter = Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Misc.PerturbationDistanceParameter;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Filter.Length;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Time;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Range;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Temperature;
using Ralrarex.Plugins.Sensors.Uxxx.Bases;
using Ralrarex.Plugins.Sensors.Uxxx.Docs.Bases;
using Ralrarex.Plugins.Sensors.Uxxx.DeviceModelAdditions;
using Ralrarex.Plugins.Sensors.Uxxx.DeviceModelAdditions.Interfaces;
using Ralrarex.Visuals.HelpTip.Service;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
using Ralrarex.Visuals.SensorPlugin.VisibilityConditions;

namespace Ralrarex.Plugins.Sensors.Uxxx.Groups.LeftPane.DataAcquisition
{
    public class FilterSettingsGroupViewModel : DeviceGroupBaseViewModel<UxxxDeviceModelBase>
    {
        /// <summary>
        /// Used by every section helper to attach a help tip to the section it creates.
        /// </summary>
        private readonly IHelpTipServiceAllocator _helpTipServiceAllocator;


        public FilterSettingsGroupViewModel(IDeviceModelManager deviceModelManager, IHelpTipServiceAllocator helpTipServiceAllocator) : base(deviceModelManager)
        {
            _helpTipServiceAllocator = helpTipServiceAllocator;
        }


        #region Base implementations

        public override string DisplayName => GroupTitles.FilterSettings;

        public override int SortingIndex => 2;


        /// <summary>
        /// The item argument is ignored, so only the doc's type decides whether the group is
        /// attached.
        /// </summary>
        public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
        {
            return doc is DataAcquisitionDocViewModelBase;
        }


        /// <summary>
        /// Sections are added in this order: average filter, disruption filter, then beam range if
        /// present.
        /// </summary>
        protected override void InitializeDeviceGroupComponents()
        {
            InitializeAverageFilterSection();
            InitializeDisruptionFilterSection();

            // Devices without this parameter get no beam range section, so its parameter is never
            // requested from them.
            if (DeviceModel.HasParameter<IBeamRangeDistanceParameter>())
            {
                InitializeBeamRangeSection();
            }     
        }

        #endregion


        #region Helpers

        private void InitializeAverageFilterSection()
        {
            var section = AddSection(new DeviceGroupSectionViewModel("Moving average filter"));
            // The string is the help tip key for this section. Each section passes a different
            // key.
            _helpTipServiceAllocator.Assign(section, "Uxxx.MovingAverageFilter");

            var averageFilterLengthTextAndTextBox = new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<AverageFilterLengthParameter>());
            section.AddComponent(averageFilterLengthTextAndTextBox);
        }


        private void InitializeDisruptionFilterSection()
        {
            var section = AddSection(new DeviceGroupSectionViewModel("Disruption filter"));
            _helpTipServiceAllocator.Assign(section, "Uxxx.DisruptionFilter");

            var perturbationTimeTextAndTextBox = new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<PerturbationTimeParameter>());
            var perturbationDistanceParameter = DeviceModel.GetParameter<PerturbationDistanceParameter>();
            // The parameter's Title is overwritten with "Difference" before the text box view
            // model is built around it.
            perturbationDistanceParameter.Title = "Difference";
            var perturbationDistanceTextAndTextBox = new DeviceGroupTextAndTextBoxViewModel(perturbationDistanceParameter);

            // Components are added time first, then difference, which is not the order in which
            // they were created.
            section.AddComponent(perturbationTimeTextAndTextBox);
            section.AddComponent(perturbationDistanceTextAndTextBox);
        }


        private void InitializeBeamRangeSection()
        {
            var section = AddSection(new DeviceGroupSectionViewModel("Beam range settings"));
            _helpTipServiceAllocator.Assign(section, "Uxxx.BeamRangeSettings");

            var beamRangeParameter = DeviceModel.GetParameter<IBeamRangeDistanceParameter>();
            // The combo box view model takes the label "Distance" explicitly instead of the
            // parameter's own title.
            var distanceTextBox = new DeviceGroupTextAndComboBoxViewModel("Distance", beamRangeParameter);
            section.AddComponent(distanceTextBox);
        }

        #endregion
    }
}
