/*
 * Builds the group for the first serial input/output channel. The constructor attaches the serial
 * I/O help tip to the group. Initialization adds a combo box for the channel's function selection
 * and a text box for its input delay. The class keeps no fields and observes no other parameter.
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

    public class Sio1GroupViewModel : DeviceGroupBaseViewModel<SELTETORDeviceModelBase>
    {
        public Sio1GroupViewModel(IDeviceModelManager deviceModelManager, IHelpTipServiceAllocator helpTipServiceAllocator)
            : base(deviceModelManager)
        {
            // The second channel's group uses the same help id, so both channels show the same
            // help entry.
            helpTipServiceAllocator.Assign(this, HelpIds.SerialInputOutput);
        }

        #region Public Properties

        public override string DisplayName => GroupTitles.SerialInputOutput1;

        public override int SortingIndex => 0;

        #endregion

        public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
        {
            // The group appears for analog-output documents as well as serial I/O documents; the
            // `is` checks also accept subclasses of either base.
            return doc is AnalogOutputDocViewModelBase || doc is SioDocViewModelBase;
        }

        protected override void InitializeDeviceGroupComponents()
        {
            // The function selection is added before the input delay.
            AddComponent(new DeviceGroupTextAndComboBoxViewModel(DeviceModel.GetParameter<ISio1FunctionSelectionParameter>()));
            AddComponent(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<ISio1InputDelayParameter>()));
        }
    }
}
