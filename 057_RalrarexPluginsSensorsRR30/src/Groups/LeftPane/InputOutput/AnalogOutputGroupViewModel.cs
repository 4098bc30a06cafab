/*
 * Builds the analog output group for input/output documents as one "Signal adjustment" section.
 * The section holds four text-box rows: the minimum and maximum process value parameters, then the
 * minimum and maximum value parameters. The group is associated only when the document has a
 * device model and that model reports an analog output process value configuration.
 */
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Analog.Maximum;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Analog.Minimum;
using Ralrarex.Plugins.Sensors.RR30.Docs.Bases.InputOutput;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;

namespace Ralrarex.Plugins.Sensors.RR30.Groups.LeftPane.InputOutput
{
    /// <inheritdoc />
    public class AnalogOutputGroupViewModel : DeviceGroupBaseViewModel<RR30DeviceModelBase>
    {
        /// <inheritdoc />
        public AnalogOutputGroupViewModel(IDeviceModelManager deviceModelManager)
            : base(deviceModelManager)
        {
        }

        public override int SortingIndex
        {
            // Same index as for no other input/output group here; the digital input group, which
            // matches the same document type, uses 1.
            get { return 0; }
        }

        /// <inheritdoc />
        public override string DisplayName
        {
            get { return GroupTitles.AnalogOutput; }
        }

        /// <inheritdoc />
        public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
        {
            // Three cases: a document of another type returns false; an input/output document
            // whose DeviceModel is null fails the `is { }` pattern and returns false; otherwise
            // the device model's HasAnalogOutputProcessValueConfiguration result decides. The
            // check uses the document's device model, not this group's DeviceModel property.
            return doc is InputOutputDocViewModelBase inputOutputDocViewModelBase && inputOutputDocViewModelBase.DeviceModel is { } deviceModel && deviceModel.HasAnalogOutputProcessValueConfiguration();
        }

        protected override void InitializeDeviceGroupComponents()
        {
            // Rows are added to this section rather than to the group, so they appear under the
            // "Signal adjustment" heading.
            var section = AddSection(new DeviceGroupSectionViewModel("Signal adjustment"));

            // All four parameters are fetched without HasParameter checks, unlike the optional
            // rows in the other groups.
            section.AddComponent(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<IAnalogOutputMinProcessValueParameter>()));
            section.AddComponent(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<IAnalogOutputMaxProcessValueParameter>()));
            section.AddComponent(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<IAnalogOutputMinValueLongParameter>()));
            section.AddComponent(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<IAnalogOutputMaxValueLongParameter>()));
        }
    }
}
