/*
 * Builds the measurement group on the alternative pane for any OE40 device document. It holds a
 * live distance readout from MeasurementValueViewModel, followed by a text-block display of the
 * zero position. The zero-position display is conditioned on detection mode being Background or
 * Foreground.
 */
using System.CodeDom.Compiler;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Visuals.SensorPlugin.Docs;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Visuals.SensorPlugin.VisibilityConditions;
using System.Collections.Generic;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Mode;
using Ralrarex.Plugins.Sensors.OE40.Groups.RightPane.MeasurementValue;
using Ralrarex.Visuals.HelpTip.Service;

namespace Ralrarex.Plugins.Sensors.OE40.Groups.RightPane
{
    public class MeasurementGroupViewModel : DeviceGroupBaseViewModel<OE40DeviceModelBase>
    {
        #region Construction

        public MeasurementGroupViewModel(IDeviceModelManager deviceModelManager, IHelpTipServiceAllocator helpTipServiceAllocator) : base(deviceModelManager)
        {
            helpTipServiceAllocator.Assign(this, "OE40.MeasurementAndZeroPosition");
        }

        #endregion

        #region Overrides

        public override string DisplayName => GroupTitles.Measurement;

        public override int SortingIndex => 0;

        public override bool IsOnAlternativePane => true;

        public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
        {
            // The generic type argument limits the match to documents whose device model type is
            // OE40DeviceModelBase. Documents built on other device model types fail the check.
            return doc is DeviceDocBaseViewModel<OE40DeviceModelBase>;
        }

        #endregion

        #region Implementation of abstract methods in base class

        protected override void InitializeDeviceGroupComponents()
        {
            var zeroPositionParameters = new DeviceGroupTextAndTextBlockParameterNumericViewModel(DeviceModel.GetParameter<ZeroPositionFloatParameter>());
            // This overload of StateVisibilityCondition takes a list of states. The zero position
            // is conditioned on either Background or Foreground, so modes such as
            // TransparentReflector do not satisfy it.
            zeroPositionParameters
                .AddVisibilityCondition(new StateVisibilityCondition(DeviceModel.GetParameter<DetectionModeParameter>(),
                    new List<System.Enum>()
                    {
                        DetectionModeParameter.States.Background,
                        DetectionModeParameter.States.Foreground,
                    }));

            // The readout receives the device model itself and subscribes to its distance signal
            // inside its constructor. It is added before the zero-position component.
            AddComponent(new MeasurementValueViewModel(DeviceModel));

            AddComponent(zeroPositionParameters);
        }

        #endregion
    }
}
