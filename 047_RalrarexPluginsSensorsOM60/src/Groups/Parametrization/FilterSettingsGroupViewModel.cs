/*
 * Builds the filter-settings group shown on data-acquisition documents. It has a combo box for the
 * precision-filter parameter and text boxes for median length and averaging-filter length. Both
 * text boxes depend on one visibility condition that checks whether the precision filter is in its
 * Custom state. The help tip is assigned to the whole group in the constructor, so the allocator
 * is not stored.
 */
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Filter.Precision;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Filter.Length;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Filter.Median;
using Ralrarex.Plugins.Sensors.OM60.Docs.Bases;
using Ralrarex.Visuals.HelpTip.Service;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
using Ralrarex.Visuals.SensorPlugin.VisibilityConditions;

namespace Ralrarex.Plugins.Sensors.OM60.Groups.Parametrization
{
    public class FilterSettingsGroupViewModel : DeviceGroupBaseViewModel<OM60DeviceModelBase>
    {
        public FilterSettingsGroupViewModel(IDeviceModelManager deviceModelManager, IHelpTipServiceAllocator helpTipServiceAllocator)
            : base(deviceModelManager)
        {
            helpTipServiceAllocator.Assign(this, "OM60.FilterSettings");
        }

        /// <inheritdoc cref="IDeviceGroup.DisplayName" />
        public override string DisplayName => GroupTitles.FilterSettings;

        /// <inheritdoc cref="IDeviceGroup.SortingIndex" />
        public override int SortingIndex => 2;

        public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
        {
            return doc is DataAcquisitionDocViewModelBase;
        }

        protected override void InitializeDeviceGroupComponents()
        {
            PrecisionFilterParameter precisionFilterParameter = DeviceModel.GetParameter<PrecisionFilterParameter>();
            AddComponent(new DeviceGroupTextAndComboBoxViewModel(precisionFilterParameter));

            // One condition instance is shared by both text boxes, so they show and hide together
            // whenever the precision-filter state changes to or from Custom.
            var customFilterVisibilityCondition = new StateVisibilityCondition(precisionFilterParameter, PrecisionFilterParameter.States.Custom);
            DeviceGroupTextAndTextBoxViewModel medianLengthTextBoxVm = new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<FilterMedianLengthParameter>());
            medianLengthTextBoxVm.AddVisibilityCondition(customFilterVisibilityCondition);

            DeviceGroupTextAndTextBoxViewModel averagingFilterLengthVm = new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<AverageFilterLengthParameter>());
            averagingFilterLengthVm.AddVisibilityCondition(customFilterVisibilityCondition);

            // The text boxes are added only after their visibility condition is attached, and they
            // come after the combo box that controls them.
            AddComponent(medianLengthTextBoxVm);
            AddComponent(averagingFilterLengthVm);
        }
    }
}
