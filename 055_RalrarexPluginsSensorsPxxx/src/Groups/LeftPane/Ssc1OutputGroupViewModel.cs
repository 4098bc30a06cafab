/*
 * Builds the group titled GroupTitles.DigitalOutput1 and matches it to the Ssc1 monitoring and
 * parametrization documents. It adds three titled sections, each holding one editor for an output
 * parameter. Circuit and Source selection use radio buttons, and Overlay function uses a combo box
 * row.
 */
namespace Ralrarex.Plugins.Sensors.Pxxx.Groups.LeftPane
{
    using Docs.Monitoring.SubDocs.SSC.SubDocs;
    using Docs.Parametrization.SubDocs.SSC.SubDocs;
    using Parameters;
    using Common.PluginInterfaces.AddOn;
    using Common.PluginInterfaces;
    using Common.SensorPlugin.DeviceLayer.DeviceModel;
    using Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc1.Misc;
    using Visuals.SensorPlugin.Groups;
    using Visuals.SensorPlugin.Groups.ElementaryComponents;

    public class Ssc1OutputGroupViewModel : DeviceGroupBaseViewModel<PxxxDeviceModelBase>
    {
        public Ssc1OutputGroupViewModel(IDeviceModelManager deviceModelManager)
            : base(deviceModelManager)
        {
        }

        public override string DisplayName => GroupTitles.DigitalOutput1;

        public override int SortingIndex => 6;

        /// <summary>
        /// Decided only by the runtime type of doc; item is not read, and a null doc gives false.
        /// </summary>
        public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
        {
            return doc is Ssc1MonitoringDocViewModel ||
                   doc is Ssc1ParametrizationDocViewModel;
        }

        protected override void InitializeDeviceGroupComponents()
        {
            // Each line creates a section and adds its single component to the returned section in
            // one expression, so the sections are added as Circuit, Source selection, Overlay
            // function.
            AddSection(new DeviceGroupSectionViewModel("Circuit")).AddComponent(new DeviceGroupRadioButtonsViewModel (DeviceModel.GetParameter<ISsc1OutputLogicParameter>()));

            AddSection(new DeviceGroupSectionViewModel("Source selection")).AddComponent(new DeviceGroupRadioButtonsViewModel (DeviceModel.GetParameter<ISw1Output1FunctionParameter>()));

            AddSection(new DeviceGroupSectionViewModel("Overlay function")).AddComponent(new DeviceGroupTextAndComboBoxViewModel(DeviceModel.GetParameter<ISw1Output1OverlayFunctionParameter>()));
        }
    }
}
