using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.SensorPlugin.DeviceLayer;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.InputOutput;
using Ralrarex.Common.SensorPlugin.TitleTemplates;
using Ralrarex.Plugins.Sensors.OTxxx.Docs.Bases.InputOutput;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Digital.Output2;
using Ralrarex.Visuals.UserControls.ViewModels;
using GroupTitles = Ralrarex.Common.SensorPlugin.TitleTemplates.GroupTitles;

namespace Ralrarex.Plugins.Sensors.OTxxx.Groups.LeftPane.InputOutput
{
    /// <summary>
    /// Left-pane group for the second digital output. It has a fixed title and sorts after the
    /// first output group.
    /// </summary>
    public class DigitalOutput2GroupViewModel : DeviceGroupBaseViewModel<OTxxxDeviceModelBase>
    {
        /// <summary>
        ///     Initializes a new instance of the <see cref="DigitalOutput2GroupViewModel" /> class.
        /// </summary>
        /// <param name="deviceModelManager">A device model manager.</param>
        public DigitalOutput2GroupViewModel(IDeviceModelManager deviceModelManager)
            : base(deviceModelManager)
        {
        }

        /// <summary>
        ///     The name of the constrained group used for UI presentation.
        /// </summary>
        public override string DisplayName => GroupTitles.DigitalOutput2;

        /// <summary>
        ///     The Z-index for group sorting (appearance) within <see cref="IDocViewModel" />
        /// </summary>
        public override int SortingIndex => 2;

        /// <summary>
        ///     Determines if this <see cref="IGroupViewModel" /> should be attached to the <see cref="doc" />.
        /// </summary>
        /// <param name="item">A selected item viewmodel.</param>
        /// <param name="doc">A current active doc.</param>
        /// <returns>Is a doc associated with the group.</returns>
        public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
        {
            // Attachment depends only on the doc type. It assumes that only devices with a second
            // output offer an input/output 2 doc.
            return doc is InputOutput2DocViewModelBase;
        }

        /// <summary>
        ///     Initializes the group components.
        /// </summary>
        protected override void InitializeDeviceGroupComponents()
        {
            // Sections are optional and follow the same rule as for the first output. A section
            // appears only if its parameter is attached, so an empty group is possible.
            if (DeviceModel.IsParameterAttached<DigitalOutput2CircuitParameter>())
            {
                var circuitSection = AddSection(new DeviceGroupSectionViewModel("Circuit"));
                var circuitRadioButtonsVm =
                    new DeviceGroupRadioButtonsViewModel(DeviceModel.GetParameter<DigitalOutput2CircuitParameter>());
                circuitSection.AddComponent(circuitRadioButtonsVm);
            }

            if (DeviceModel.IsParameterAttached<DigitalOutput2SourceParameter>())
            {
                var sourceSection = AddSection(new DeviceGroupSectionViewModel("Source Selection"));
                var sourceRadioButtonsVm =
                    new DeviceGroupRadioButtonsViewModel(DeviceModel.GetParameter<DigitalOutput2SourceParameter>());
                sourceSection.AddComponent(sourceRadioButtonsVm);
            }
        }
    }
}
