/*
 * Defines a left-pane group that shows one text-and-combo-box control for the QTeachParameter of a
 * CleverLevel device model. IsGroupAssociatedWith accepts only a flex sensor item whose device
 * model is CleverLevelFlexDeviceModel0x0BC0, shown with an Ssc1 or Ssc2 document.
 * InitializeDeviceGroupComponents adds that single component.
 */
using Ralrarex.Common.Flex.Devices;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.CleverLevel.Base;
using Ralrarex.Plugins.Sensors.CleverLevel.Parameters;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;

namespace Ralrarex.Plugins.Sensors.CleverLevel.Groups.LeftPane.Flex.PL20
{
    public class QTeachGroupViewModel : DeviceGroupBaseViewModel<CleverLevelDeviceModelBase>
    {
        public QTeachGroupViewModel(IDeviceModelManager deviceModelManager) : base(deviceModelManager)
        {
        }

        public override string DisplayName => "qTeach Configuration";

        public override int SortingIndex => 1;

        public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
        {
            // A null ItemModel, or any item that is not an IFlexSensor, fails the pattern and is
            // rejected.
            if (!(item.ItemModel is IFlexSensor itemModel))
                return false;

            // Any other device model type, or a null result, fails the negated type pattern and
            // returns false.
            if (DeviceModelManager.GetDeviceModelFor(itemModel) is not CleverLevelFlexDeviceModel0x0BC0)
                return false;

            return (doc is Ssc1DocViewModelBase or Ssc2DocViewModelBase) ? true : false;
        }

        protected override void InitializeDeviceGroupComponents()
        {
            // There is no HasParameter guard, so this relies on the device model supplying
            // QTeachParameter.
            AddComponent(new DeviceGroupTextAndComboBoxViewModel(DeviceModel.GetParameter<QTeachParameter>()));
        }
    }
}
