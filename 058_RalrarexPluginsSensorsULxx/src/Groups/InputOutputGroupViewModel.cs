/*
 * Builds the group that shows the device's digital output and external teach-in settings in the
 * monitoring and parametrization documents. When the base class calls
 * InitializeDeviceGroupComponents, two combo-box rows are bound directly to the output circuit and
 * output 2 source parameters. A radio-box row for the teach polarity parameter goes into a
 * separate "External teach-in" section. Each parameter is fetched by type from the base class's
 * typed DeviceModel.
 */
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.SensorPlugin.DeviceLayer;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.InputOutput;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Digital.Output1;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Digital.Output2;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.SscConfiguration;
using Ralrarex.Common.SensorPlugin.TitleTemplates;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
using Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.SwitchingSignalChannels.TeachBox;
using Ralrarex.Plugins.Sensors.ULxx.Docs;
using Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.SwitchingSignalChannels;
using GroupTitles = Ralrarex.Common.SensorPlugin.TitleTemplates.GroupTitles;

namespace Ralrarex.Plugins.Sensors.ULxx.Groups
{
    public class InputOutputGroupViewModel : DeviceGroupBaseViewModel<ULxxDeviceModel101015>
    {
        public InputOutputGroupViewModel(IDeviceModelManager deviceModelManager)
            : base(deviceModelManager)
        {}

        /// <summary>
        /// The title comes from the shared GroupTitles templates, not from a literal in this class.
        /// </summary>
        public override string DisplayName
        {
            get { return GroupTitles.OutputAndFilter; }
        }

        /// <summary>
        /// Fixed sorting value of 2; the other group classes in this document do not override
        /// SortingIndex.
        /// </summary>
        public override int SortingIndex => 2;

        public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
        {
            // The item argument is ignored, so the result depends only on the document type; any
            // other document, including null, gives false.
            return doc is MonitoringDocViewModel || doc is ParametrizationDocViewModel;
        }

        protected override void InitializeDeviceGroupComponents()
        {
            // Each parameter is looked up by its type on the ULxxDeviceModel101015 instance, so
            // the combo box edits that model's parameter object.
            AddComponent(new DeviceGroupTextAndComboBoxViewModel("Out 1 circuit",
                                                                 DeviceModel.GetParameter<DigitalOutput1CircuitParameter>()));

            AddComponent(new DeviceGroupTextAndComboBoxViewModel("Out 2 function",
                                                                 DeviceModel.GetParameter<DigitalOutput2SourceParameter>()));

            // AddSection returns the section so that later components can be attached to it
            // instead of to the group itself.
            var section = AddSection(new DeviceGroupSectionViewModel("External teach-in"));

            // The radio box is added to the teach-in section rather than to the group, placing it
            // under that section heading.
            section.AddComponent(new DeviceGroupRadioBoxViewModel(
                                     DeviceModel.GetParameter<InputOutput3TeachPolarityParameter>()));
        }
    }
}
