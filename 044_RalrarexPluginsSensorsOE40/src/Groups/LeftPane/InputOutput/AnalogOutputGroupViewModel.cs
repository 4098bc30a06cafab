/*
 * Builds the analog-output group for input/output documents. It contains a combo box for the
 * analog output alarm mode and a toggle switch for the output characteristic. The constructor
 * registers the help tip. InitializeDeviceGroupComponents fetches both parameters from DeviceModel
 * and adds the two components, alarm mode first.
 */
using System.CodeDom.Compiler;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Analog.Alarm;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Misc;
using Ralrarex.Plugins.Sensors.OE40.Docs.Bases;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Visuals.HelpTip.Service;

namespace Ralrarex.Plugins.Sensors.OE40.Groups.LeftPane.InputOutput
{
    public class AnalogOutputGroupViewModel : DeviceGroupBaseViewModel<OE40DeviceModelBase>
    {
        #region Construction

        public AnalogOutputGroupViewModel(IDeviceModelManager deviceModelManager, IHelpTipServiceAllocator helpTipServiceAllocator) : base(deviceModelManager)
        {
            helpTipServiceAllocator.Assign(this, "OE40.AnalogOutput");
        }

        #endregion

        #region Overrides

        public override string DisplayName => GroupTitles.AnalogOutput;

        public override int SortingIndex => 0;

        public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
        {
            // SioGroupViewModel has the same association and the same sorting index 0.
            return doc is InputOutputDocViewModelBase;
        }

        #endregion

        #region Implementation of abstract methods in base class

        protected override void InitializeDeviceGroupComponents()
        {
            var analogOut1AlarmModeComponent =
                new DeviceGroupTextAndComboBoxViewModel(
                    DeviceModel.GetParameter<AnalogOutputAlarmModeParameter>());

            var out1CharacteristicParameter = DeviceModel
                .GetParameter<OutputCharacteristicParameter>();

            // The toggle is given two states of the characteristic parameter, HighActive first and
            // LowActive second, rather than the parameter's full state list.
            var characteristicComponent = new DeviceGroupTextAndToggleSwitchViewModel(
                out1CharacteristicParameter, OutputCharacteristicParameter.States.HighActive,
                OutputCharacteristicParameter.States.LowActive);

            // The alarm mode combo box is added before the characteristic toggle, so it comes
            // first in the group.
            AddComponent(analogOut1AlarmModeComponent);
            AddComponent(characteristicComponent);
        }

        #endregion
    }
}
