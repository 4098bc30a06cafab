/*
 * Concrete wrapper, built directly around a LongParameter, that names the on and off states of the
 * minimum pulse duration. Enabled is 0 and Disabled is 1, so converting a bool (false = 0) to this
 * enum gives Enabled.
 */
using System.ComponentModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Base.PulseDuration;
namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Ssc
{
    public class SscMinPulseDurationEnabledParameterBase : LongParameterDecoratorBase, ISscMinPulseDurationEnabledParameter
    {
        public enum States
        {
            Enabled = 0,

            Disabled = 1,
        }

        public SscMinPulseDurationEnabledParameterBase(LongParameter parameter) : base(parameter)
        {
        }
    }
}
