/*
 * Forwards the text value and the length bound of a typed calculated parameter to the wrapped
 * CalculatedStringParameter, so reads, writes and dependent updates all run there.
 */
namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.String
{
    /// <summary>
    /// Base of the typed calculated text parameters.
    /// </summary>
    public abstract class CalculatedStringParameterDecoratorBase : CalculatedParameterDecoratorBase<CalculatedStringParameter>, IStringParameter
    {
        protected CalculatedStringParameterDecoratorBase(CalculatedStringParameter parameter)
            : base(parameter)
        {
        }

        public string Value
        {
            // Each read recomputes the value in the wrapped parameter; nothing is stored here.
            get => Parameter.Value;
            set => Parameter.Value = value;
        }

        public int GetMaxLength() => Parameter.GetMaxLength();
    }
}
