/*
 * Restores sensor variables from recorded sync states asynchronously; IsRestoring reports a run in
 * progress, and the token allows cancellation.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Ralrarex.Common.Devices.Variables;

namespace Ralrarex.Common.Devices.IoLink;

public interface IVariableRestoreManager
{
    bool IsRestoring { get; }
    Task RestoreVariables(IDictionary<ISensorVariable, VariableSyncState> states, CancellationToken cancellationToken);
}
