/*
 * Builds the filter-settings group for data-acquisition documents. It has a combo box for the
 * measurement mode parameter, followed by text boxes for the average and median filter lengths.
 * All components are created and configured first, then added at the end in display order. Both
 * length fields share one visibility condition on the AvgFastAfterStatic state of the measurement
 * mode, so they are conditioned together.
 */
using System.CodeDom.Compiler;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Mode;
using Ralrarex.Plugins.Sensors.OE40.Docs.Bases;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Visuals.SensorPlugin.VisibilityConditions;
using Ralrarex.Visuals.HelpTip.Service;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Filter.Length;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Filter.Median;

namespace Ralrarex.Plugins.Sensors.OE40.Groups.LeftPane.DataAcquisition
{
    public class FilterGroupViewModel : DeviceGroupBaseViewModel<OE40DeviceModelBase>
    {
        #region Construction

        public FilterGroupViewModel(IDeviceModelManager deviceModelManager, IHelpTipServiceAllocator helpTipServiceAllocator) : base(deviceModelManager)
        {
            helpTipServiceAllocator.Assign(this, "OE40.FilterSettings");
        }

        #endregion

        #region Overrides

        public override string DisplayName => GroupTitles.FilterSettings;

        /// <summary>
        /// DataAcquisitionGroupViewModel uses index 0 and is associated with the same document
        /// type, so this group has the higher index of the two.
        /// </summary>
        public override int SortingIndex => 2;

        public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
        {
            return doc is DataAcquisitionDocViewModelBase;
        }

        #endregion

        #region Implementation of abstract methods in base class

        protected override void InitializeDeviceGroupComponents()
        {
            var measurementModeParameter = DeviceModel.GetParameter<MeasurementModeParameter>();

            // The combo box edits the same measurement mode parameter that the length fields'
            // visibility condition checks.
            var averageFilterModeComponent = new DeviceGroupTextAndComboBoxViewModel(
                "Precision filter mode",
                measurementModeParameter);

            var averageFilterLengthComponent =
                new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<AverageFilterLengthParameter>());
            var medianFilterLengthComponent =
                new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<FilterMedianLengthParameter>());

            // A single condition instance is attached to both length components below, so their
            // visibility follows the same AvgFastAfterStatic test.
            var filterLengthVisibilityCondition =
                new StateVisibilityCondition(measurementModeParameter,
                    MeasurementModeParameter.States.AvgFastAfterStatic);

            averageFilterLengthComponent.AddVisibilityCondition(filterLengthVisibilityCondition);
            medianFilterLengthComponent.AddVisibilityCondition(filterLengthVisibilityCondition);

            // The mode selector is added first, then the two length fields that depend on it.
            AddComponent(averageFilterModeComponent);
            AddComponent(averageFilterLengthComponent);
            AddComponent(medianFilterLengthComponent);
        }

        #endregion
    }
}
