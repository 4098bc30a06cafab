/*
 * Holds the circuit-type enum shared by the per-output circuit parameters. The class adds nothing
 * else to the LongParameter decorator and only passes the wrapped parameter to its base.
 */
using System.ComponentModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Digital
{
    public abstract class DigitalOutputCircuitParameterBase : LongParameterDecoratorBase
    {
        /// <summary>
        /// Values 0 to 12 are explicit, so their order in the list does not change them. The
        /// derived builders reference PushPull by name, so renaming that member affects both
        /// outputs.
        /// </summary>
        public enum States
        {
            [Description("Push-Pull")]
            PushPull = 0,
            [Description("PNP")]
            Pnp = 1,
            [Description("NPN")]
            Npn = 2,
            [Description("Normally open")]
            NormallyOpen = 3,
            [Description("Normally closed")]
            NormallyClosed = 4,
            [Description("Normally open and normally closed")]
            NormalyOpenAndNormalyClose = 5,
            [Description("PNP normally open")]
            PnpNo = 6,
            [Description("PNP normally closed")]
            PnpNc = 7,
            High = 8,
            Low = 9,
            Deactivated = 10,
            Type1 = 11,
            Type2 = 12,
        }

        protected DigitalOutputCircuitParameterBase(LongParameter parameter) : base(parameter)
        {
        }
    }
}
