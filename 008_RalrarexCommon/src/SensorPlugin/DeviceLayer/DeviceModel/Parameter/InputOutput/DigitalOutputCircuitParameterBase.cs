using System.ComponentModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.InputOutput
{
    /// <summary>
    /// Shared circuit states for the digital outputs. Each subclass builder chooses which of these
    /// it exposes and under which device value.
    /// </summary>
    public abstract class DigitalOutputCircuitParameterBase : LongParameterDecoratorBase
    {
        public enum States
        {
            [Description("Push-Pull")]
            PushPull = 0,
            [Description("PNP")]
            Pnp = 1,
            [Description("NPN")]
            Npn = 2,
        }

        protected DigitalOutputCircuitParameterBase(LongParameter parameter) : base(parameter)
        {
        }
    }
}
