using Ralrarex.Common.Devices.Variables;

namespace Ralrarex.Common.Flex.Devices.VariableDecorators
{
    /// <summary>
    /// Wraps a sensor variable in the Flex decorator; unsigned variables keep their
    /// IUIntegerSensorVariable face.
    /// </summary>
    public class FlexSensorVariableDecoratorFactory
    {
        public ISensorVariable Create<T>(ISensorVariable<T> sensorVariable)
        {
            return sensorVariable is ISensorVariable<ulong?> unsignedVariable
                ? new FlexUIntegerVariableDecorator(unsignedVariable)
                : new FlexSensorVariableDecorator<T>(sensorVariable);
        }
    }
}
