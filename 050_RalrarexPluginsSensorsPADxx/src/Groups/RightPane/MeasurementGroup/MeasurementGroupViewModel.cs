/*
 * Builds the measurement group for the alternative pane of PADxx device documents. It holds two
 * components. The first is a combined view model fed by the accumulated switch 1 and switch 2
 * signals. The second is a single text row for the measurement value signal. Both read their
 * signals from DeviceModel, so that model must be available when the components are initialized.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
using Ralrarex.Common.Utils;
using Ralrarex.Common.PluginInterfaces.Texts;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Visuals.SensorPlugin.Docs;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Measurement;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.Numeric;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Accumulated;

namespace Ralrarex.Plugins.Sensors.PADxx.Groups.RightPane.MeasurementGroup
{
    public class MeasurementGroupViewModel : DeviceGroupBaseViewModel<IPADxxDeviceModel>
    {
        public MeasurementGroupViewModel(
            IDeviceModelManager deviceModelManager) : base(deviceModelManager)
        {
        }

        public override string DisplayName => GroupTitles.Measurement;
        public override int SortingIndex => 0;
        /// <summary>
        /// Returning true places this group on the alternative pane rather than the default one.
        /// </summary>
        public override bool IsOnAlternativePane => true;

        public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
        {
            // Any document typed on the PADxx device model interface matches, including derived
            // document view models. The item argument plays no part in the decision.
            return doc is DeviceDocBaseViewModel<IPADxxDeviceModel>;
        }

        protected override void InitializeDeviceGroupComponents()
        {
            // The two accumulated signals are passed as a pair, so one component shows both switch
            // values side by side.
            AddComponent(
                new MeasurementValueViewModel(
                    DeviceModel.GetSignal<IAccumulatedSw1ValueSignal>(),
                    DeviceModel.GetSignal<IAccumulatedSw2ValueSignal>()));

            // boldValueText: true renders the measurement value in bold text.
            AddComponent(
                new DeviceGroupTextAndTextBlockSignalViewModel(
                    DeviceModel.GetSignal<IMeasurementValueSignal>(), boldValueText: true));            
        }
    }
}
