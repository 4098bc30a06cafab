/*
 * Builds the group for the second serial input/output channel. It has the same layout as the first
 * channel's group: a function-selection combo box and an input-delay text box, both bound to this
 * channel's own parameters. The constructor attaches the shared serial I/O help tip. The class
 * keeps no fields and observes no other parameter.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Sios;
namespace Ralrarex.Plugins.Sensors.SELTETOR.Groups.LeftPane.InputOutput
{
    using Ralrarex.Common.PluginInterfaces.AddOn;
    using Ralrarex.Common.PluginInterfaces;
    using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
    using Ralrarex.Plugins.Sensors.SELTETOR.Help;
    using Ralrarex.Visuals.HelpTip.Service;
    using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
    using Ralrarex.Visuals.SensorPlugin.Groups;
    using Ralrarex.Common.Utils;
    using Ralrarex.Plugins.Sensors.SELTETOR.Docs.Bases;
    using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;

    public class Sio2GroupViewModel : DeviceGroupBaseViewModel<SELTETORDeviceModelBase>
    {
        public Sio2GroupViewModel(IDeviceModelManager deviceModelManager, IHelpTipServiceAllocator helpTipServiceAllocator)
            : base(deviceModelManager)
        {
            // The first channel's group uses this same help id.
            helpTipServiceAllocator.Assign(this, HelpIds.SerialInputOutput);
        }

        #region Public Properties

        public override string DisplayName => GroupTitles.SerialInputOutput2;

        public override int SortingIndex => 0;

        #endregion

        public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
        {
            // The same document types as the first channel's group get this group, so both
            // channels appear together.
            return doc is AnalogOutputDocViewModelBase || doc is SioDocViewModelBase;
        }

        protected override void InitializeDeviceGroupComponents()
        {
            // These parameter types are specific to the second channel, and this is the only line
            // that separates this group from the first channel's group.
            AddComponent(new DeviceGroupTextAndComboBoxViewModel(DeviceModel.GetParameter<ISio2FunctionSelectionParameter>()));
            AddComponent(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<ISio2InputDelayParameter>()));
        }
    }
}
