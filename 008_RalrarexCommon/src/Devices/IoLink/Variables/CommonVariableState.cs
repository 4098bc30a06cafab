/*
 * Immutable variable state that carries only its VariableState kind and is built through Create;
 * SensorVariable compares states by this kind alone.
 */
using Ralrarex.Common.Devices.Variables;

namespace Ralrarex.Common.Devices.IoLink.Variables
{
    public class CommonVariableState : IVariableState
    {
        private CommonVariableState(VariableState type)
        {
            Type = type;
        }

        public static CommonVariableState Create(VariableState type)
        {
            return new CommonVariableState(type);
        }

        public VariableState Type { get; }
    }
}
