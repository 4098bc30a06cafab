/*
 * Typed calculated boolean parameters wrap a CalculatedBooleanParameter and pass Value straight
 * through, so reads come from its calculation and writes go to its write action.
 */
namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Boolean
{
    /// <summary>
    /// Base of the typed calculated boolean parameters.
    /// </summary>
    public abstract class CalculatedBooleanParameterDecoratorBase : CalculatedParameterDecoratorBase<CalculatedBooleanParameter>, IBooleanParameter
    {
        protected CalculatedBooleanParameterDecoratorBase(CalculatedBooleanParameter parameter)
            : base(parameter)
        {
        }

        public bool Value
        {
            get => Parameter.Value;
            set => Parameter.Value = value;
        }
    }
}
