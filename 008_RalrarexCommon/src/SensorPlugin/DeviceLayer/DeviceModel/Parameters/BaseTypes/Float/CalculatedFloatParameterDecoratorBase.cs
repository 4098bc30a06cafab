/*
 * Exposes the wrapped calculated float parameter's Value on top of
 * CalculatedNumericParameterDecoratorBase, which supplies every other member.
 */
namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float
{
    /// <summary>
    /// Base of the typed calculated float parameters.
    /// </summary>
    public abstract class CalculatedFloatParameterDecoratorBase : CalculatedNumericParameterDecoratorBase<CalculatedFloatParameter>, IFloatParameter
    {
        protected CalculatedFloatParameterDecoratorBase(CalculatedFloatParameter parameter)
            : base(parameter)
        {
        }

        /// <summary>
        /// Reads the scaled double narrowed to float; a written float widens back to double
        /// exactly.
        /// </summary>
        public float Value
        {
            get => Parameter.Value;
            set => Parameter.Value = value;
        }
    }
}
