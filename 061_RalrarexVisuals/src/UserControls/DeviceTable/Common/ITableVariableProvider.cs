/*
 * Looks up sensor variables by id, with a nullable result, and lists all of them. Process data
 * variables are kept apart from the others.
 */
using System.Collections.Generic;
using Ralrarex.Common.Devices.Variables;

namespace Ralrarex.Visuals.UserControls.DeviceTable.Common
{
    public interface ITableVariableProvider
    {
        public ISensorVariable? GetVariable(string id);

        public ISensorVariable? GetProcessDataVariable(string id);

        IEnumerable<ISensorVariable> GetVariables();

        IEnumerable<ISensorVariable> GetProcessDataVariables();
    }
}
