/*
 * Defines the right-pane group that shows an OMxx device's exposure reserve, device state,
 * response delay and measurement rate. The constructor ties the group to a help-tip key.
 * IsGroupAssociatedWith limits the group to monitoring, parametrization and Cm documents.
 * InitializeDeviceGroupComponents reads the parameters from DeviceModel and adds one view model
 * for each row. SortingIndex returns 2, beside the process-data-out group's 1.
 */
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.ExposureReserve;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.MeasurementValues;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Misc;
using Ralrarex.Common.SensorPlugin.TitleTemplates;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.DetailedDeviceStatus;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Misc;
using GroupTitles = Ralrarex.Common.SensorPlugin.TitleTemplates.GroupTitles;
using Ralrarex.Common.Utils;
using Ralrarex.Plugins.Sensors.OMxx.Docs;
using Ralrarex.Visuals.HelpTip.Service;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;

namespace Ralrarex.Plugins.Sensors.OMxx.Groups.RightPane
{
    public class ConditionDataGroupViewModel : DeviceGroupBaseViewModel<OMxxDeviceModelBase>
    {
        public ConditionDataGroupViewModel(IDeviceModelManager deviceModelManager, IHelpTipServiceAllocator helpTipServiceAllocator) : base(deviceModelManager)
        {
            // Registers this instance under a fixed key; the allocator is not stored, so this is
            // its only use.
            helpTipServiceAllocator.Assign(this, "OMxx.MeasurementConditionValues");
        }

        #region Overrides of DeviceGroupBaseViewModel

        /// <summary>
        ///   Returns the group title.
        /// </summary>
        /// <value>The group title.</value>
        public override string DisplayName => GroupTitles.ConditionData;

        /// <summary>
        ///   Gets the sorting index set in common application settings
        /// </summary>
        /// <value>The sorting index.</value>
        public override int SortingIndex => 2;

        /// <summary>
        ///   Gets a value indicating the realization of group preferably in right or left pane.
        /// </summary>
        /// <value><c>true</c> if it should be on right pane; otherwise, <c>false</c>.</value>
        public override bool IsOnAlternativePane => true;

        public override bool IsGroupAssociatedWith(IItemModelContainer item, Ralrarex.Common.PluginInterfaces.IDocViewModel doc)
        {
            // Any other document type yields false, and the item argument is ignored.
            return doc is MonitoringDocViewModel || doc is ParametrizationDocViewModel || doc is CmDocViewModel;
        }

        protected override void InitializeDeviceGroupComponents()
        {
            // The parameter is found by its type. If GetParameter came back null, the Unit and
            // Title reads below would throw.
            ExposureReserveParameter exposureReserveParameter = DeviceModel.GetParameter<ExposureReserveParameter>();

            Unit exposureReserveParameterUnit = exposureReserveParameter.Unit;
            // The colon is appended here, so a title X is shown as "X:".
            string exposureReserveTitle = exposureReserveParameter.Title + ":";

            // The four numeric arguments are fixed here rather than read from the parameter; only
            // the title, the unit and the parameter itself come from the device model.
            var exposureReserveGaugeViewModel = new DeviceGroupTextAndStateIndicatorGaugeViewModel(0, 100, 5, 20, exposureReserveTitle, exposureReserveParameterUnit, exposureReserveParameter);
            AddComponent(exposureReserveGaugeViewModel);

            // Device state
            AddComponent(new DeviceGroupTextAndTextBlockParameterViewModel(DeviceModel.GetParameter<DeviceStateParameter>(), boldValueText: true));


            // ResponseDelay
            AddComponent(new DeviceGroupTextAndTextBlockParameterViewModel(DeviceModel.GetParameter<ResponseDelayParameter>(), boldValueText: true));

            // MeasurementRate
            AddComponent(new DeviceGroupTextAndTextBlockParameterViewModel(DeviceModel.GetParameter<MeasurementRateParameter>(), boldValueText: true));

        }

        #endregion
    }
}
