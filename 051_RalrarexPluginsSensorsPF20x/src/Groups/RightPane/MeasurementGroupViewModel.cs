/*
 * Defines the right-pane measurement group for PF20x devices. It sits on the alternative pane at
 * sort position 0 and is shown only next to four kinds of document view model. When its device
 * components are initialized, it adds one measurement-value component built from the group's
 * device model.
 */
namespace Ralrarex.Plugins.Sensors.PF20x.Groups.RightPane
{
    #region

    using Ralrarex.Common.PluginInterfaces.AddOn;
    using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
    using Ralrarex.Plugins.Sensors.PF20x.Docs.Bases;
    using Ralrarex.Plugins.Sensors.PF20x.Docs.Parametrization.SubDocs;
    using Ralrarex.Plugins.Sensors.PF20x.Groups.RightPane.MeasurementValue;
    using Ralrarex.Visuals.SensorPlugin.Groups;
    using Ralrarex.Common.PluginInterfaces;

    #endregion

    /// <inheritdoc />
    public class MeasurementGroupViewModel : DeviceGroupBaseViewModel<IPF20xDeviceModel>
    {
        /// <inheritdoc />
        public MeasurementGroupViewModel(IDeviceModelManager deviceModelManager)
            : base(deviceModelManager)
        {
        }

        /// <inheritdoc />
        public override string DisplayName => GroupTitles.Measurement;

        /// <inheritdoc />
        public override int SortingIndex => 0;

        /// <inheritdoc />
        public override bool IsOnAlternativePane => true;

        /// <inheritdoc />
        public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
        {
            // The item argument is ignored. Association depends only on the document's runtime
            // type, so documents derived from these bases also match.
            return doc is FlowSpeedAndTemperatureDocViewModelBase || doc is Output1DocViewModelBase
                   || doc is Output2DocViewModelBase || doc is SaveAndRestoreParametersDocViewModel;
        }

        /// <inheritdoc />
        protected override void InitializeDeviceGroupComponents()
        {
            // The component is built with whatever DeviceModel holds when this initialization hook
            // runs.
            this.AddComponent(new MeasurementValueViewModel(this.DeviceModel));
        }
    }
}
