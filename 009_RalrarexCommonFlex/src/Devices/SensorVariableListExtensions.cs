using System.Collections.Generic;
using System.Linq;
using Ralrarex.Common.Devices.Variables;

namespace Ralrarex.Common.Flex.Devices
{
    /// <summary>
    /// Finds a Flex sensor's variable by id, also among the parts of its composite variables.
    /// </summary>
    public static class SensorVariableListExtensions
    {
        /// <summary>
        /// Flex variables have no sub indices: subIndex does not narrow the search. Default when
        /// no variable of that id and type exists.
        /// </summary>
        public static T GetVariable<T>(this IEnumerable<ISensorVariable> variables, string variableId, int subIndex = 0)
            where T : ISensorVariable
        {
            return variables
                .SelectMany(v => v is CompositeSensorVariable composite ? composite.Value.Prepend(v) : new[] { v })
                .OfType<T>()
                .FirstOrDefault(v => v.Id == variableId);
        }

        /// <summary>
        /// The sensor's variables, each composite variable followed by its parts.
        /// </summary>
        public static IEnumerable<ISensorVariable> GetFlatListOfVariables(this IFlexSensor sensor)
        {
            return sensor.Variables.SelectMany(v => v is CompositeSensorVariable composite ? composite.Value.Prepend(v) : new[] { v });
        }

        /// <summary>
        /// False when the sensor has no variable of that id, also among the parts of its composites.
        /// </summary>
        public static bool TryFindVariable(this IFlexSensor sensor, string variableId, out ISensorVariable variable)
        {
            variable = sensor.GetFlatListOfVariables().FirstOrDefault(v => v.Id == variableId);
            return variable != null;
        }
    }
}
