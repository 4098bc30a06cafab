/*
 * Teach group shown only for O200DeviceModel227 devices inside switching signal channel documents.
 * Association resolves the device model through the manager from the item's IO-Link sensor. Setup
 * adds a single button when the model supports TeachReflectorPositionCommand, and pressing the
 * button sends that command on a thread-pool task.
 */
using System.Threading.Tasks;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Teach.Misc;
using Ralrarex.Common.PluginInterfaces;

namespace Ralrarex.Plugins.Sensors.O200.Groups.LeftPane.Teach
{
    public class TeachReflectorGroupViewModel : DeviceGroupBaseViewModel<O200DeviceModelBase>
    {
        #region Construction
        public TeachReflectorGroupViewModel(IDeviceModelManager deviceModelManager) : base(deviceModelManager) {}
        #endregion

        #region Overrides

        //------------------------------------------------------------------------------
        public override string DisplayName => "Teach";
        //------------------------------------------------------------------------------        
        public override int SortingIndex => 1;
        //------------------------------------------------------------------------------

        //------------------------------------------------------------------------------
        public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
        {
            // Unlike the signal processing group, association here is decided from the item's
            // model, not from the document's.
            IIoLinkSensor ioLinkSensor = item.ItemModel as IIoLinkSensor;

            if (ioLinkSensor == null)
            {
                return false;
            }
            
            var deviceModel = DeviceModelManager.GetDeviceModelFor(ioLinkSensor);
            // Both must hold: the model is O200DeviceModel227 or derived from it, and the document
            // derives from SscDocViewModelBase. A null model fails the `is` test.
            return deviceModel is O200DeviceModel227 && doc is Docs.Bases.SwitchingSignalChannels.SscDocViewModelBase;
        }

        //------------------------------------------------------------------------------
        protected override void InitializeDeviceGroupComponents()
        {
            // Without the command no button is added and the group has no components.
            if (DeviceModel.HasCommand<TeachReflectorPositionCommand>())
            {
                AddComponent(new DeviceGroupButtonViewModel("Teach reflector position", ButtonPressedTask));
            }
        }

        //------------------------------------------------------------------------------
        private Task ButtonPressedTask()
        {
            // The command is looked up on every press, before the task starts.
            var teachReflectorPositionCommand = DeviceModel.GetCommand<TeachReflectorPositionCommand>();
            // Task.Run with an async delegate returns a task that completes when
            // SendCommandAsync's task does, so the button waits for the actual send. The send
            // itself starts on the thread pool.
            return Task.Run(() => teachReflectorPositionCommand.SendCommandAsync());
        }
        #endregion
    }
}
