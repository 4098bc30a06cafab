/*
 * Left-pane group for SSC 2 digital output, shown with both SSC 2 documents. It builds three
 * titled sections in order: circuit logic as radio buttons, output source as radio buttons, and
 * the overlay function as a combo box. No state or subscriptions are kept beyond what the base
 * class holds.
 */
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc2.Misc;
using Ralrarex.Plugins.Sensors.Pxxx.Docs.Monitoring.SubDocs.SSC.SubDocs;
using Ralrarex.Plugins.Sensors.Pxxx.Docs.Parametrization.SubDocs.SSC.SubDocs;
using Ralrarex.Plugins.Sensors.Pxxx.Parameters;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;

namespace Ralrarex.Plugins.Sensors.Pxxx.Groups.LeftPane
{
    public class Ssc2OutputGroupViewModel : DeviceGroupBaseViewModel<PxxxDeviceModelBase>
    {
        public Ssc2OutputGroupViewModel(IDeviceModelManager deviceModelManager)
           : base(deviceModelManager)
        {
        }

        public override string DisplayName => GroupTitles.DigitalOutput2;
        public override int SortingIndex => 7;

        public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
        {
            // Shown only beside the SSC 2 monitoring and SSC 2 parametrization documents.
            return doc is Ssc2MonitoringDocViewModel ||
               doc is Ssc2ParametrizationDocViewModel;
        }

        protected override void InitializeDeviceGroupComponents()
        {
            // Sections appear in the order added. Circuit uses the same ISsc2OutputLogicParameter
            // that Ssc2AnalogOutputGroupViewModel watches, so a change here can lock or unlock the
            // analog output group.
            var circuitSection = AddSection(new DeviceGroupSectionViewModel("Circuit"));
            circuitSection.AddComponent(new DeviceGroupRadioButtonsViewModel(DeviceModel.GetParameter<ISsc2OutputLogicParameter>()));

            var sourceSelectionSection = AddSection(new DeviceGroupSectionViewModel("Source selection"));
            sourceSelectionSection.AddComponent(new DeviceGroupRadioButtonsViewModel(DeviceModel.GetParameter<ISw2Output1FunctionParameter>()));

            var overlayFunctionSection = AddSection(new DeviceGroupSectionViewModel("Overlay function"));
            overlayFunctionSection.AddComponent(new DeviceGroupTextAndComboBoxViewModel(DeviceModel.GetParameter<ISw2Output2OverlayFunctionParameter>()));
        }
    }
}
