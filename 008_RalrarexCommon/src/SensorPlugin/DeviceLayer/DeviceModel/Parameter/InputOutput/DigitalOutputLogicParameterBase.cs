/*
 * Holds the logic enum shared by the per-output logic parameters and passes the LongParameter
 * straight to the decorator base.
 */
using System.ComponentModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Digital
{
    public abstract class DigitalOutputLogicParameterBase : LongParameterDecoratorBase
    {
        /// <summary>
        /// The two Out members describe one output as the negation of the other. The output 1 and
        /// output 2 builders register only Normal and Inverted.
        /// </summary>
        public enum States
        {
            Normal = 0,
            Inverted = 1,
            [Description("Out 1 = not Out 0")]
            Out1NotOut0 = 2,
            [Description("Out 0 = not Out 1")]
            Out0NotOut1 = 3,
        }

        protected DigitalOutputLogicParameterBase(LongParameter parameter) : base(parameter)
        {
        }
    }
}
