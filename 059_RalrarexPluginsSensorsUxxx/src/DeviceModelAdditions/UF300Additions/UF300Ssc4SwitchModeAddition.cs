using System.Collections.Generic;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Base.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc4.Misc;

namespace Ralrarex.Plugins.Sensors.Uxxx.DeviceModelAdditions.UF300Additions
{
    /// <summary>
    /// The switch modes of SSC4 of the UF300 models, those the SSC4 document has sliders for:
    /// limit (positive) and window, and, where the model has it, range.
    /// </summary>
    public class UF300Ssc4SwitchModeAddition : DeviceModelAdditionBase
    {
        private readonly bool _withRange;

        public UF300Ssc4SwitchModeAddition(bool withRange = false)
        {
            _withRange = withRange;
        }

        public override void AttachParameters()
        {
            var states = new List<DeviceState>
            {
                new DeviceState(0, SscSwitchModeParameterBase.States.Positive),
                new DeviceState(1, SscSwitchModeParameterBase.States.Window)
            };

            if (_withRange)
            {
                states.Add(new DeviceState(2, SscSwitchModeParameterBase.States.Range));
            }

            AttachParameter<Ssc4SwitchModeParameter>().WithOverwritingStates(states);
        }
    }
}
